/*
 * Keeps one stock in/out operation log record, with read/write properties over nine private
 * fields. The full constructor sets eight of them; trueProductID is not among its parameters, so
 * it stays 0 until TrueProductId is assigned. The timestamp is a Nullable<DateTime>, so a record
 * can carry no date at all, and its property is named in lower case, which any code binding by
 * property name must match exactly.
 */
using System;

namespace BrineRio.Entity
{
    /// <summary>
    /// 进出货操作日志
    /// </summary>
    [Serializable()]
    public class StockLog
    {
        #region 相关字段
        private string actorTypeField;
        private Int32 countField;
        /// <summary>
        /// Nullable, so an entry may have no time; the parameterless constructor leaves it null
        /// rather than DateTime.MinValue.
        /// </summary>
        private Nullable<System.DateTime> dateField;
        private Int32 iDField;
        /// <summary>
        /// Int32 flag; the class does not interpret it, so the code reading and writing logs
        /// decides which values mean outgoing stock.
        /// </summary>
        private Int32 isOutField;
        private Int32 productIDField;
        private string remarkField;
        private string userNameField;
        /// <summary>
        /// Held apart from productIDField; nothing here copies one into the other, so the two can
        /// differ.
        /// </summary>
        private Int32 trueProductID;
        #endregion

        #region 构造函数
        public StockLog()
        {
        }

        /// <summary>
        /// Sets every field except trueProductID, which keeps its default of 0.
        /// </summary>
        public StockLog(string actorType, Int32 count, Nullable<System.DateTime> date, Int32 iD, Int32 isOut, Int32 productID, string remark, string userName)
        {
            this.actorTypeField = actorType;
            this.countField = count;
            this.dateField = date;
            this.iDField = iD;
            this.isOutField = isOut;
            this.productIDField = productID;
            this.remarkField = remark;
            this.userNameField = userName;
        }
        #endregion

        #region 相关属性

        public string ActorType
        {
            get
            {
                return this.actorTypeField;
            }
            set
            {
                this.actorTypeField = value;
            }
        }
        public Int32 Count
        {
            get
            {
                return this.countField;
            }
            set
            {
                this.countField = value;
            }
        }
        /// <summary>
        /// The lower-case name matters: C# member access and reflection lookups by name are
        /// case-sensitive, so looking for Date will not find this property.
        /// </summary>
        public Nullable<System.DateTime> date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }
        public Int32 ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
            }
        }
        public Int32 IsOut
        {
            get
            {
                return this.isOutField;
            }
            set
            {
                this.isOutField = value;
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
        public string Remark
        {
            get
            {
                return this.remarkField;
            }
            set
            {
                this.remarkField = value;
            }
        }
        public string UserName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }
        public int TrueProductId
        {
            get
            {
                return this.trueProductID;
            }
            set
            {
                this.trueProductID = value;
            }
        }
        #endregion
    }
}
