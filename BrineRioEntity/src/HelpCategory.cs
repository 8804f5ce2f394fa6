/*
 * Keeps one help category record as a plain data object: twelve private fields, each exposed
 * unchanged through a read/write property, plus a full-argument constructor and a shallow Clone.
 * No property validates or transforms its value, so whatever a caller assigns is returned as is.
 * Because the class is marked [Serializable], runtime formatters write the private fields
 * directly, so renaming a field changes the serialized shape even when the property names stay the
 * same.
 */
using System;

namespace BrineRio.Entity
{
    /// <summary>
    /// 帮助类别
    /// </summary>
    [Serializable()]
    public class HelpCategory
    {
        #region 相关字段
        private string descriptionField;
        private string familyField;
        /// <summary>
        /// No code here relates headIDField, levelField and iDField to each other, so any rule
        /// linking them must be kept by the code that fills the object.
        /// </summary>
        private Int32 headIDField;
        private Int32 iDField;
        private Int32 levelField;
        private string nameField;
        private Int32 orderIDField;
        private string searchKeyField;
        /// <summary>
        /// The three SEO strings are stored separately, with no length or format check, and setting
        /// one never fills another.
        /// </summary>
        private string seoDescriptionField;
        private string seoKeywordsField;
        private string seoTitleField;
        private string templateField;
        #endregion

        #region 相关属性
        /// <summary>
        /// 克隆一个新的HelpCategory 对象
        /// </summary>
        /// <returns></returns>
        public HelpCategory Clone()
        {
            // MemberwiseClone copies every field value; the fields are only strings and Int32
            // values, and each setter replaces a whole reference, so assigning a property on the
            // copy leaves the original unchanged.
            return (HelpCategory)this.MemberwiseClone();
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Leaves every string null and every Int32 0, for objects that are filled through the
        /// properties afterwards.
        /// </summary>
        public HelpCategory()
        {
        }
        
        /// <summary>
        /// Arguments are stored in field declaration order, which is alphabetical by name; callers
        /// pass twelve positional values, many of them strings, so swapping two string or two Int32
        /// arguments compiles and silently stores each under the other's property.
        /// </summary>
        public HelpCategory(string description, string family, Int32 headID, Int32 iD, Int32 level, string name, Int32 orderID, string searchKey, string seoDescription, string seoKeywords, string seoTitle, string template)
        {
            this.descriptionField = description;
            this.familyField = family;
            this.headIDField = headID;
            this.iDField = iD;
            this.levelField = level;
            this.nameField = name;
            this.orderIDField = orderID;
            this.searchKeyField = searchKey;
            this.seoDescriptionField = seoDescription;
            this.seoKeywordsField = seoKeywords;
            this.seoTitleField = seoTitle;
            this.templateField = template;
        }        
        #endregion

        #region 相关属性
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
        public string Family
        {
            get
            {
                return this.familyField;
            }
            set
            {
                this.familyField = value;
            }
        }
        public Int32 HeadID
        {
            get
            {
                return this.headIDField;
            }
            set
            {
                this.headIDField = value;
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
        public Int32 Level
        {
            get
            {
                return this.levelField;
            }
            set
            {
                this.levelField = value;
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
        /// <summary>
        /// Plain integer with no range check; any sorting by this value happens outside this class.
        /// </summary>
        public Int32 OrderID
        {
            get
            {
                return this.orderIDField;
            }
            set
            {
                this.orderIDField = value;
            }
        }
        public string SearchKey
        {
            get
            {
                return this.searchKeyField;
            }
            set
            {
                this.searchKeyField = value;
            }
        }
        public string SeoDescription
        {
            get
            {
                return this.seoDescriptionField;
            }
            set
            {
                this.seoDescriptionField = value;
            }
        }
        public string SeoKeywords
        {
            get
            {
                return this.seoKeywordsField;
            }
            set
            {
                this.seoKeywordsField = value;
            }
        }
        public string SeoTitle
        {
            get
            {
                return this.seoTitleField;
            }
            set
            {
                this.seoTitleField = value;
            }
        }
        /// <summary>
        /// Stores a string only; this class does not link it to any Template object.
        /// </summary>
        public string Template
        {
            get
            {
                return this.templateField;
            }
            set
            {
                this.templateField = value;
            }
        }
        #endregion
    }
}
