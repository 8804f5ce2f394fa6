/*
 * Renders a pager whose page URLs, current page and record count are set by the host page and kept
 * in ViewState across postbacks. Before rendering, it builds LinkUrl as HTML list items, one per
 * URL, and puts the current page number in the text box. When the confirm button is clicked, it
 * raises ButtonOnClick, parses the typed page number and redirects to that page's URL. Invalid
 * input instead produces a script alert with lblCount's text, translated through a per-language
 * XML file when multi-language mode is on.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;

namespace BrineRio.NewMember
{
    public class PageList : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.TextBox txtPage;
        protected System.Web.UI.WebControls.Button btnComfirmPage;
        protected System.Web.UI.WebControls.Label lblCount;

        #region 页面属性
        //页面分页
        public delegate void ButtonOnClickHandler();
        /// <summary>
        /// Raised before the typed page number is read, so subscribers run even when the input
        /// turns out to be invalid and no redirect follows.
        /// </summary>
        public event ButtonOnClickHandler ButtonOnClick;

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }
        }
        /// <summary>
        /// Runs on postbacks as well, so the links are rebuilt from the values restored from
        /// ViewState.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            if (PageLinkList != null)
                BindPageLink(PageIndex);

            base.OnPreRender(e);
        }

        protected void btnComfirmPage_Click(object sender, EventArgs e)
        {
            //保存用户所做的更改
            if (ButtonOnClick != null)
            {
                ButtonOnClick();
            }

            // Worked example with 5 links: "3" redirects to PageLinkList[2], "0" or "-4" become 1,
            // and "9" goes to the last link.
            int iPageIndex = 1;
            try
            {
                iPageIndex = Convert.ToInt32(txtPage.Text.Trim());
            }
            catch
            {
                // Non-numeric or overflowing input stops here with an alert and no redirect.
                BrineRio.Common.utils.JsAlert(transJsContent(lblCount.Text));
                return;
            }

            if (iPageIndex < 1)
                iPageIndex = 1;

            // Page numbers are 1-based while list indexes are 0-based; both branches need
            // PageLinkList to be set and non-empty.
            if (iPageIndex <= PageLinkList.Count)
            {
                Response.Redirect(PageLinkList[iPageIndex - 1]);
            }
            else Response.Redirect(PageLinkList[PageLinkList.Count - 1]);

        }


        #region 页面属性
        /// <summary>
        /// The ViewState entry wins over the field, so a list set on an earlier request is returned
        /// after a postback; the field is used only when ViewState holds nothing.
        /// </summary>
        public List<string> PageLinkList
        {
            get
            {
                if (ViewState["PageLinkList"] != null)
                {
                    mPageLinkList = (List<string>)ViewState["PageLinkList"];
                }
                return mPageLinkList;
            }
            set
            {
                ViewState["PageLinkList"] = value;
                mPageLinkList = value;
            }
        }

        public int PageIndex
        {
            get
            {
                if (ViewState["PageIndex"] != null)
                {
                    mPageIndex = Convert.ToInt32(ViewState["PageIndex"]);
                }
                return mPageIndex;
            }
            set
            {
                ViewState["PageIndex"] = value;
                mPageIndex = value;
            }
        }

        public int RecordCount
        {
            get
            {
                if (ViewState["RecordCount"] != null)
                {
                    mRecordCount = Convert.ToInt32(ViewState["RecordCount"]);
                }
                return mRecordCount;
            }
            set
            {
                ViewState["RecordCount"] = value;
                mRecordCount = value;
            }
        }
        #endregion

        #region 变量区

        private List<string> mPageLinkList;
        private int mPageIndex;

        /// <summary>
        /// HTML fragment that BindPageLink appends to rather than replaces.
        /// </summary>
        public string LinkUrl;

        public int mRecordCount;
        #endregion
        /// <summary>
        /// 绑定页码链接
        /// </summary>
        /// <param name="nowPageIndex">当前页码</param>

        private void BindPageLink(int nowPageIndex)
        {
            //页码集合
            for (int i = 0; i < PageLinkList.Count; i++)
            {
                // The current page's item gets id 'un_2' and the others get no id; for example,
                // nowPageIndex 2 with three links marks only the second item.
                if (nowPageIndex == i + 1)
                {
                    LinkUrl += "<li id='un_2'><a href='" + PageLinkList[i] + "'>" + Convert.ToString((i + 1)) + "</a></li>";
                }
                else
                {
                    LinkUrl += "<li ><a href='" + PageLinkList[i] + "'>" + Convert.ToString((i + 1)) + "</a></li>";
                }
                // Done inside the loop, so with an empty link list the text box is left unchanged.
                txtPage.Text = PageIndex.ToString();
            }
        }

        #region 多语言支持
        /// <summary>
        /// Returns content unchanged unless MultiLang is "1" and the XML entry for this page has a
        /// child whose key attribute equals content.
        /// </summary>
        public string transJsContent(string content)
        {

            if (BaseConfigInfoProvider.GetRealBaseConfig().MultiLang == "1")
            {
                String pageName = String.Empty;
                // Captures the first name.aspx segment of the URL; if there is none, pageName
                // stays empty.
                Regex r = new Regex("/(\\w+.aspx)");
                Match m = r.Match(Request.Url.AbsoluteUri);
                if (m.Success)
                {
                    pageName = m.Groups[1].Value;
                }
                //获取要取出的语言项	
                string lang = "en";
                string strFile = String.Empty;

                lang = Common.Language.GetCurrentLanguageType(String.Empty);
                if (lang == String.Empty)
                {
                    lang = LanguageConfigHelper.DefaultLanguage;
                }

                if (lang.Length > 0)
                {
                    // Only "en" and "cn" choose a file; any other language code leaves strFile
                    // empty.
                    if (lang.ToLower() == "en")
                        strFile = "../config/Lang/MembertransferEn.xml";
                    else if (lang.ToLower() == "cn")
                        strFile = "../config/Lang/MembertransferCn.xml";
                 

                    // A missing language file raises an exception instead of falling back to the
                    // untranslated text.
                    if (!System.IO.File.Exists(Server.MapPath(strFile)))
                        throw new Exception("XML File Not Exist");
                    XmlDocument xml = new XmlDocument();
                    xml.Load(Server.MapPath(strFile));
                    XmlNode xn = xml.SelectSingleNode("//page[@name='" + pageName + "']");
                    if (xn != null)
                    {
                        foreach (XmlNode nd in xn.ChildNodes)
                        {
                            // The first child whose key matches supplies the replacement value,
                            // and the search stops there.
                            if (content == nd.Attributes["key"].Value)
                            {
                                content = nd.Attributes["value"].Value;
                                break;
                            }
                        }
                    }
                }
            }
            return content;
        }
        #endregion

    }
}
