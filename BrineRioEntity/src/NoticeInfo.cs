/*
 * Carries one site notice as private fields behind get/set properties, with a parameterless
 * constructor, a twelve-argument constructor and a shallow Clone. Callers either build an empty
 * instance and set properties one by one, or fill every field at once; neither path checks values,
 * so null text and any integer in Hits, ID, IsShow or OrderID are kept unchanged.
 */
using System;
using System.Xml.Serialization;

namespace BrineRio.Entity
{
    #region	网站公告
    public class NoticeInfo
    {
        #region 默认构造方法
        /// <summary>
        /// Leaves strings null, integers zero and Date at DateTime.MinValue until properties are
        /// set; XmlSerializer, whose namespace is imported, can only create types that have a
        /// public parameterless constructor like this one.
        /// </summary>
        public NoticeInfo() { }
        /// <summary>
        /// MemberwiseClone copies each field into a new object; the fields are strings, ints and a
        /// DateTime, and strings are immutable, so setting a property on the copy never alters the
        /// original.
        /// </summary>
        public NoticeInfo Clone()
        {
            return (NoticeInfo)this.MemberwiseClone();
        }
        #endregion
        #region 所有成员属性
        private string authorField;
        /// <summary>
        /// 作者
        /// </summary>
        public string Author
        {
            get { return authorField; }
            set { authorField = value; }
        }
        private string contentField;
        /// <summary>
        /// 公告内容
        /// </summary>
        public string Content
        {
            get { return contentField; }
            set { contentField = value; }
        }
        /// <summary>
        /// DateTime is a value type, so Date always holds a value and cannot mark a notice as
        /// undated; an unset date reads as DateTime.MinValue.
        /// </summary>
        private DateTime dateField;
        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime Date
        {
            get { return dateField; }
            set { dateField = value; }
        }
        private string descriptionField;
        /// <summary>
        /// 功能介绍
        /// </summary>
        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }
        private int hitsField;
        /// <summary>
        /// 阅读次数
        /// </summary>
        public int Hits
        {
            get { return hitsField; }
            set { hitsField = value; }
        }
        private int iDField;
        /// <summary>
        /// ID号
        /// </summary>
        public int ID
        {
            get { return iDField; }
            set { iDField = value; }
        }
        private int isShowField;
        /// <summary>
        /// 是否显示
        /// </summary>
        public int IsShow
        {
            get { return isShowField; }
            set { isShowField = value; }
        }
        private int orderIDField;
        /// <summary>
        /// 排序ID值(小到大)
        /// </summary>
        public int OrderID
        {
            get { return orderIDField; }
            set { orderIDField = value; }
        }
        private string seoDescriptionField;
        /// <summary>
        /// SEO引擎DESCRIPTION
        /// </summary>
        public string SeoDescription
        {
            get { return seoDescriptionField; }
            set { seoDescriptionField = value; }
        }
        private string seoKeywordsField;
        /// <summary>
        /// SEO引擎Keywords
        /// </summary>
        public string SeoKeywords
        {
            get { return seoKeywordsField; }
            set { seoKeywordsField = value; }
        }
        private string seoTitleField;
        /// <summary>
        /// SEO引擎TITLE
        /// </summary>
        public string SeoTitle
        {
            get { return seoTitleField; }
            set { seoTitleField = value; }
        }
        private string titleField;
        /// <summary>
        /// 公告标题
        /// </summary>
        public string Title
        {
            get { return titleField; }
            set { titleField = value; }
        }
        #endregion
        #region 全参数构造方法
        /// <summary>
        /// Assigns the backing fields directly rather than through the properties, so any logic
        /// later added to a setter would not run here; seven of the twelve parameters are strings,
        /// so misordered string arguments compile without error.
        /// </summary>
        public NoticeInfo(string author, string content, DateTime date, string description, int hits, int iD, int isShow, int orderID, string seoDescription, string seoKeywords, string seoTitle, string title)
        {
            this.authorField = author;
            this.contentField = content;
            this.dateField = date;
            this.descriptionField = description;
            this.hitsField = hits;
            this.iDField = iD;
            this.isShowField = isShow;
            this.orderIDField = orderID;
            this.seoDescriptionField = seoDescription;
            this.seoKeywordsField = seoKeywords;
            this.seoTitleField = seoTitle;
            this.titleField = title;
        }
        #endregion
    }
    #endregion
}
