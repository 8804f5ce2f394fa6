/*
 * Keeps one limited-quantity snatch-sale record: fifteen private fields behind read/write
 * properties, plus a shallow Clone. It declares no constructor, so the compiler-supplied
 * parameterless one is the only way to create it, and every value must be set through properties.
 * Nothing here checks that StartDate precedes EndDate, that MinPrice is at most MaxPrice, or that
 * prices are non-negative. Unset values read as null strings, zero numbers and DateTime.MinValue
 * dates.
 */
using System;

namespace BrineRio.Entity
{
    /// <summary>
    /// 限量抢购表
    /// </summary>
    [Serializable()]
    public class Snatch
    {
        #region 相关字段②
        private string descriptionField;
        private System.DateTime endDateField;
        private decimal finalMaxPriceField;
        private decimal finalPriceField;
        private Int32 idField;
        /// <summary>
        /// Int32 flag rather than bool; the class gives no meaning to its values, so the code that
        /// reads and writes it decides which numbers mark a deleted row.
        /// </summary>
        private Int32 isDelField;
        private decimal maxPriceField;
        private decimal marketPriceField;
        private decimal minPriceField;
        private string nameField;
        private Int32 productIDField;
        private Int32 scoreField;
        private string srcDetailField;
        private string srcListField;
        private System.DateTime startDateField;
        #endregion

        #region 相关属性
        /// <summary>
        /// 克隆一个新的Snatch 对象
        /// </summary>
        /// <returns></returns>
        public Snatch Clone()
        {
            // A shallow copy is enough here: the fields are strings, decimals, Int32s and
            // DateTimes, so assigning a property on the copy cannot alter the original.
            return (Snatch)this.MemberwiseClone();
        }
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        /// <summary>
        /// Non-nullable, so an end date that was never assigned reads DateTime.MinValue, not null.
        /// </summary>
        public System.DateTime EndDate
        {
            get
            {
                return this.endDateField;
            }
            set
            {
                this.endDateField = value;
            }
        }
        /// <summary>
        /// Stored independently of MaxPrice and FinalPrice; setting one price never updates
        /// another.
        /// </summary>
        public decimal FinalMaxPrice
        {
            get
            {
                return this.finalMaxPriceField;
            }
            set
            {
                this.finalMaxPriceField = value;
            }
        }
        public decimal FinalPrice
        {
            get
            {
                return this.finalPriceField;
            }
            set
            {
                this.finalPriceField = value;
            }
        }
        public Int32 Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
        public Int32 IsDel
        {
            get
            {
                return this.isDelField;
            }
            set
            {
                this.isDelField = value;
            }
        }
        public decimal MaxPrice
        {
            get
            {
                return this.maxPriceField;
            }
            set
            {
                this.maxPriceField = value;
            }
        }
        /// <summary>
        /// Reads and writes marketPriceField. The property name and the field name differ, so code
        /// that binds by property name must use MaxketPrice, while serialized field data uses
        /// marketPriceField.
        /// </summary>
        public decimal MaxketPrice
        {
            get
            {
                return this.marketPriceField;
            }
            set
            {
                this.marketPriceField = value;
            }
        }
        public decimal MinPrice
        {
            get
            {
                return this.minPriceField;
            }
            set
            {
                this.minPriceField = value;
            }
        }
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        public Int32 ProductID
        {
            get
            {
                return this.productIDField;
            }
            set
            {
                this.productIDField = value;
            }
        }
        /// <summary>
        /// Plain Int32 with no range check.
        /// </summary>
        public Int32 Score
        {
            get
            {
                return this.scoreField;
            }
            set
            {
                this.scoreField = value;
            }
        }
        /// <summary>
        /// SrcDetail and SrcList are two separate strings; setting one does not fill the other.
        /// </summary>
        public string SrcDetail
        {
            get
            {
                return this.srcDetailField;
            }
            set
            {
                this.srcDetailField = value;
            }
        }
        public string SrcList
        {
            get
            {
                return this.srcListField;
            }
            set
            {
                this.srcListField = value;
            }
        }
        public System.DateTime StartDate
        {
            get
            {
                return this.startDateField;
            }
            set
            {
                this.startDateField = value;
            }
        }
        #endregion
    }
}
