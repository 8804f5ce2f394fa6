/*
 * Holds a set of label settings as plain string properties with no behavior of its own; every
 * value, including ones whose names suggest numbers, sizes or flags, is kept as the text assigned,
 * and an unset property is null.
 */
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using BrineRio;
using BrineRio.Config;
using BrineRio.Template;

namespace BrineRio.Template.New
{
    /// <summary>
    /// Each property is an auto-implemented getter and setter, so no parsing, range checking or
    /// defaulting happens here.
    /// </summary>
    public class LabelProperties
    {
        public string Loop { get; set; }

        public string OutStyle { get; set; }

        public string LoginOutStyle { get; set; }

        /// <summary>
        /// StartIndex is text rather than an integer, so an empty or non-numeric value is accepted
        /// as is.
        /// </summary>
        public string StartIndex { get; set; }

        public string RowNum { get; set; }

        public string OutFormat { get; set; }

        public string CssName { get; set; }

        public string SortField { get; set; }

        public string SortDirection { get; set; }

        public string TitleCount { get; set; }

        public string ShortContentCount { get; set; }

        public string DateTimeFormat { get; set; }

        public string ImgWidth { get; set; }

        /// <summary>
        /// IsNewWindow is a string rather than a bool, so it can hold any text, not only true or
        /// false.
        /// </summary>
        public string IsNewWindow { get; set; }

        public string CategoryID { get; set; }

        public string ChildCategoryID { get; set; }

        public string TableWidth { get; set; }

        public string JsViewType { get; set; }

        public string JsViewSpeed { get; set; }

        public string JsViewDirection { get; set; }

        public string JsViewWidth { get; set; }

        public string JsViewHeight { get; set; }

        public string JsMoveNum { get; set; }

        public string JsViewWait { get; set; }

        public string PageStyle { get; set; }

        public string Auto { get; set; }

        public string ProductType { get; set; }

        public string ArticleType { get; set; }
    }
}
