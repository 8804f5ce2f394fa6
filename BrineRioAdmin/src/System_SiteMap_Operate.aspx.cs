/*
 * Generates an XML sitemap file from a rule file and database records. On first load the six
 * action dropdowns are filled from the Refer menu. Clicking create calls CreateSitemap, which
 * writes the urlset header, lets AspxToHtml build the url entries and writes the result as UTF-8
 * to sitemaptmp.xml one folder above the page. AspxToHtml reads maprole.xml, picks each rule's URL
 * template for the configured view mode through GetNodeNumeric, and takes changefreq and priority
 * from the page's dropdowns through GetRefer. The outcome, a link or the exception text, is shown
 * in lblShowResult.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;
using System.Xml;
using BrineRio.Config;
using BrineRio.Common;
using BrineRio.Data;
using System.Web;
using BrineRio.Entity;

namespace BrineRio.Admin
{
    public class System_SiteMap_Operate : BrineRio.Web.UI.AdminPage
    {
        protected HtmlHead Head1;
        protected Label lblAdd;
        protected Label lblIndex;
        protected DropDownList ddlIndex;
        protected DropDownList ddlIndexAction;
        protected Label lblCategory;
        protected DropDownList ddlCategory;
        protected DropDownList ddlCategoryAction;
        protected Label Label1;
        protected DropDownList ddlProduct;
        protected DropDownList ddlProductAction;
        protected Label Label2;
        protected DropDownList ddlArticleCategory;
        protected DropDownList ddlArticleCategoryAction;
        protected Label Label3;
        protected DropDownList ddlArticle;
        protected DropDownList ddlArticleAction;
        protected Label Label4;
        protected DropDownList ddlOther;
        protected DropDownList ddlOtherAction;
        protected Button btnCreate;
        protected Label Label5;
        protected Label lblShowResult;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        /// <summary>
        /// Physical path of the output file, set again on every load so CreateSitemap can write to
        /// it on the postback.
        /// </summary>
        string sitemappath="";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            sitemappath = Server.MapPath("../sitemaptmp.xml");
            base.IsLogin();
            if (!this.IsPostBack)
            {
                DataView dv = DatabaseProvider.GetInstance().GetMenuByCode("Refer").DefaultView;
                // All six action lists bind the same Refer menu; the last argument differs per
                // section (always, hourly, daily, weekly), matching sitemap changefreq words.
                utils.BindSelect(this.ddlIndexAction, dv, "请选择", "", "name", "code", "always");
                utils.BindSelect(this.ddlCategoryAction, dv, "请选择", "", "name", "code", "hourly");
                utils.BindSelect(this.ddlProductAction, dv, "请选择", "", "name", "code", "daily");
                utils.BindSelect(this.ddlArticleCategoryAction, dv, "请选择", "", "name", "code", "daily");
                utils.BindSelect(this.ddlArticleAction, dv, "请选择", "", "name", "code", "daily");
                utils.BindSelect(this.ddlOtherAction, dv, "请选择", "", "name", "code", "weekly");
            }

        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            string result = CreateSitemap();
            // WebUrl is joined directly to the file name, so it must end with a slash for the link
            // to be valid.
            string url = DatabaseProvider.GetInstance().ReadSingleNode("WebUrl");
            // CreateSitemap returns the literal "Success" or the full exception text, and anything
            // else is shown as the failure description.
            if (result == "Success")
            {
                this.lblShowResult.Text = "站点地图生成成功，点击浏览{url}".Replace("{url}", "<a href=\"" + url + "sitemaptmp.xml\" target=_blank>" + url + "sitemaptmp.xml</a>");
            }
            else
            {
                this.lblShowResult.Text = "站点地图生成失败，失败描述：{error.description}".Replace("{error.description}", result);
            }
            // The log entry is written whether generation succeeded or failed.
            base.RecordAdminLog("Edit", "");
            this.lblShowResult.Visible = true;
        }
        private string CreateSitemap()
        {
            string content = "";
            string url = DatabaseProvider.GetInstance().ReadSingleNode("WebUrl");
            try
            {
                content = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n";
                content += "<urlset xmlns=\"http://www.sitemaps.org/schemas/sitemap/0.9\">\n\n";
                BaseConfigInfo Config = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig();
                string VirtualPath = Config.VirtualPath;
                // Compared in lowercase here, so any casing of HTML adds the html/ segment to
                // every loc URL.
                if (Config.ViewMode.ToLower() == "html")
                {
                    url += Config.ViewMode.ToLower() + "/";
                }
                content += AspxToHtml(url);
                content += "</urlset>";
                // WriteAllText replaces any earlier file; an exception from here or from
                // AspxToHtml is caught below and returned as text.
                System.IO.File.WriteAllText(sitemappath, content, Encoding.UTF8);
                return "Success";
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }


        }

        public string AspxToHtml(string url)
        {
            BaseConfigInfo Config = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig();
            string VirtualPath = Config.VirtualPath;
            //判断采取的地址模式
            int numeric = GetNodeNumeric(Config.ViewMode);
            // maprole.xml is read from the html folder under the virtual path; a missing or
            // malformed file throws out to CreateSitemap's catch.
            string path = HttpContext.Current.Server.MapPath("/" + VirtualPath + "html/");
            DateTime dt = DateTime.Now;
            // The T in the format is a literal, giving ISO-style local time with a fixed +08:00
            // offset appended rather than the server's own offset.
            string time = dt.ToString("yyyy-MM-ddTHH:mm") + "+08:00";
            string content = "";

            XmlDocument xml = new XmlDocument();
            xml.Load(path + "maprole.xml");
            // ChildNodes[1] takes the second top-level node, so the file is expected to begin with
            // an XML declaration before the root element.
            XmlNode xmlnode = xml.ChildNodes[1];
            { //需要根据角色配置文件进行改变进行处理的除首页外的页面
                for (int i = 0; i < xmlnode.ChildNodes.Count; i++)
                {
                    // Child 4 of each rule names its section, and GetRefer turns it into
                    // "changefreq,priority". For example, action daily and priority 0.5 give
                    // "daily,0.5", so refer[0] is daily and refer[1] is 0.5.
                    string[] refer = GetRefer(xmlnode.ChildNodes[i].ChildNodes[4].InnerText).Split(',');
                    // Child 0 is either none, for a fixed URL written once, or a comma-separated
                    // argument list for GetRecordByTabName, which yields one URL per returned row.
                    if (xmlnode.ChildNodes[i].ChildNodes[0].InnerText == "none")
                    {
                        // numeric picks child 1, 2 or 3 as the URL template for the current view
                        // mode.
                        content += "\t<url>\n\t<loc>" + url + xmlnode.ChildNodes[i].ChildNodes[numeric].InnerText.ToString() + "</loc>\n\t<lastmod>" + time + "</lastmod>\n\t<changefreq>" + refer[0] + "</changefreq>\n\t<priority>" + refer[1] + "</priority>\n\t</url>\n\n";
                    }
                    else
                    { //需要处理的类型
                        try
                        {
                            IDataProvider dp = DatabaseProvider.GetInstance();
                            Type tp = dp.GetType();
                            // The method is found by name through reflection. If it is missing,
                            // returns no table, or the argument count does not match, the
                            // exception is caught, the rule's argument text is written to the
                            // response and the rule is skipped.
                            System.Reflection.MethodInfo mi = tp.GetMethod("GetRecordByTabName");
                            string[] result = xmlnode.ChildNodes[i].ChildNodes[0].InnerText.Split(',');//输入参数
                            DataTable dt1 = (DataTable)mi.Invoke(dp, result);
                            for (int j = 0; j < dt1.Rows.Count; j++)
                            {
                                content += "\t<url>\n\t<loc>" + url + xmlnode.ChildNodes[i].ChildNodes[numeric].InnerText.ToString() + "</loc>\n\t<lastmod>" + time + "</lastmod>\n\t<changefreq>" + refer[0] + "</changefreq>\n\t<priority>" + refer[1] + "</priority>\n\t</url>\n\n";
                                // Replace runs over the whole content built so far. With rows id 5
                                // and 7, the first template gets 5; the second template is then
                                // appended and gets 7, since the first no longer holds {id}.
                                content = content.Replace("{id}", dt1.Rows[j]["id"].ToString());
                                try
                                {
                                    // A table without a ByName column throws here; the error is
                                    // ignored and {wd} stays in the URL.
                                    content = content.Replace("{wd}", dt1.Rows[j]["ByName"].ToString());
                                }
                                catch
                                { }
                            }
                        }
                        catch
                        { Response.Write(xmlnode.ChildNodes[i].ChildNodes[0].InnerText + "  "); }
                    }

                }
            }
            // Returns url entries only; the caller adds the urlset wrapper.
            return content;

        }

        //根据设置获取节点
        public int GetNodeNumeric(string viewMode)
        {
            // Exact, case-sensitive match: only "HTML" and "Rewrite" select children 3 and 2, and
            // any other mode, including "html", falls back to child 1.
            if (viewMode == "HTML")
                return 3;
            else if (viewMode == "Rewrite")
                return 2;
            else
                return 1;
        }

        /// <summary>
        /// 获得角色定义的处理方式
        /// </summary>
        /// <param name="strRefer"></param>
        /// <returns></returns>
        public string GetRefer(string strRefer)
        {
            // Joins the section's action dropdown value and its other dropdown value with a comma,
            // the action value first.
            switch (strRefer)
            {
                case "index":
                    return ddlIndexAction.SelectedValue + "," + ddlIndex.SelectedValue;
                case "category":
                    return ddlCategoryAction.SelectedValue + "," + ddlCategory.SelectedValue;
                case "product":
                    return ddlProductAction.SelectedValue + "," + ddlProduct.SelectedValue;
                case "article":
                    return ddlArticleAction.SelectedValue + "," + ddlArticle.SelectedValue;
                case "articlecategory":
                    return ddlArticleCategoryAction.SelectedValue + "," + ddlArticleCategory.SelectedValue;
                case "other":
                    return ddlOtherAction.SelectedValue + "," + ddlOther.SelectedValue;
            }
            // Unknown sections return a lone comma, so the caller's Split still yields two
            // elements and refer[1] does not fail.
            return ",";
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
    }
}
