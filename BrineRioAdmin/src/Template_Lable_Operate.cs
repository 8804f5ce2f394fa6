/*
 * Creates and edits label templates, stored as HTML files under the Label folder of the currently
 * selected site template. It keeps label.xml, which maps each label file name to a category, in
 * step with those files. The categories for the drop-down come from sort.xml in the same folder.
 * An id query value selects edit mode: BindData loads the file into the editor, builds ButtonStr
 * from the {Web:...} tokens found in it and selects the file's category. btnAdd_Click and
 * btnEdit_Click write the editor text through ChangeStr as UTF-8 and then add or update the
 * label.xml entry.
 */
namespace BrineRio.Admin
{
	using System;
	using System.Data;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Xml;
	using BrineRio.Common;
	using BrineRio.Config;
	using BrineRio.Config.Provider;
	using Resources;
	using BrineRio.Entity;

	using BrineRio.Data;

	public class Template_Lable_Operate : BrineRio.Web.UI.AdminPage, IRequiresSessionState
	{
        protected System.Web.UI.WebControls.Label lblTitleAdd;
        protected System.Web.UI.WebControls.Label lblTitleEdit;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lblcategory;
        protected System.Web.UI.WebControls.DropDownList ddlXMLCategory;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Label lblInsert;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label lblList;
        protected System.Web.UI.WebControls.Label lblcontent;
        protected BrineRio.Control.FCKeditor fckcontent;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.Button btnEdit;
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button2;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// File name of the label being edited, without .html; "0" marks add mode.
        /// </summary>
        public string id= string.Empty;
		public string path=string.Empty;
        /// <summary>
        /// HTML for one insert button per {Web:...} token, built by BindData.
        /// </summary>
        public string ButtonStr = string.Empty;
        public string BaseConfigPath = string.Empty;

	    protected new System.Web.Profile.DefaultProfile Profile
	    {
		    get
		    {
		        return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
		    }
	    }
	    protected System.Web.HttpApplication ApplicationInstance
	    {
		    get
		    {
		        return this.Context.ApplicationInstance;
		    }
	    }
        #region Page_Load
        /// <summary>
		/// 页面加载,初始化页面数据绑定
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, EventArgs e)
		{
            // The config's virtual path is stored in BaseConfigPath on every request.
            BaseConfigInfo baseConfigInfo = BaseConfigInfoProvider.GetRealBaseConfig();//取得配置实体
            BaseConfigPath =  baseConfigInfo.VirtualPath;
            IsLogin();
            id = Request.QueryString["id"] == null ? "0" : Template_Page_Operate.SafeName(Request.QueryString["id"]);
            path = (Request.QueryString["path"] == null ? "" : Request.QueryString["path"]);
            // The folder used by every file path below is the template the database reports as
            // selected, replacing the query value read on the previous line.
            path =  BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate(); 
            if (!IsPostBack) 
            {
                System.Data.DataView dataView = GetXMLCategory();
                utils.BindSelect(ddlXMLCategory, dataView, Resources.Resource.PleaseSelect, "", "Name", "Name", "");
                // Edit mode loads the file and switches the visible buttons and title; add mode
                // leaves the form as rendered.
                if (id != "0")
                {
                    BindData();
                    ChangeControlStatus();
                }
                else
                {
                    FormatStatus();
                }
            }
        }
        private void FormatStatus()
        { }

        /// <summary>
        /// Switches the form to edit mode: the edit button and title replace the add ones.
        /// </summary>
        private void ChangeControlStatus()
        {
            btnAdd.Visible = false;
            btnEdit.Visible = true;
            lblTitleAdd.Visible = false;
            lblTitleEdit.Visible = true;
        }
        private void BindData()
        {
            // Throws if no file for id exists in the selected template's Label folder.
            string txt = System.IO.File.ReadAllText(Server.MapPath("../template/" + path + "/Label/" + id + ".html"));
            fckcontent.Text = txt;
            txtTitle.Text = id;

            //取分类
            Regex r = new Regex(@"\{Web\:([^\{\}]*)\}");
            // Each {Web:...} token without nested braces becomes a button numbered from 1. A file
            // with "{Web:A}" and "{Web:B}" gets buttons 标签1 and 标签2 followed by a " | " separator;
            // a file with no tokens gets no separator.
            int num = 0;
            foreach (System.Text.RegularExpressions.Match m in r.Matches(txt))
            {
                num++;
                this.ButtonStr = this.ButtonStr + "<input class=\"button\" onClick=\"SelectLabel('" + m.Groups[0].ToString() + "');\" type=\"button\" value=\"标签" + num.ToString() + "\" /> ";
            }

            if (num != 0)
                ButtonStr += " | ";

            // label.xml stores names with the .html suffix, so the suffix is added before the
            // lookup.
            string category = GetCategoryByFileName(id + ".html");
            ddlXMLCategory.SelectedIndex=utils.GetSelectedIndex (ddlXMLCategory, category);
        }
        /// <summary>
        /// Walks the children of the root info element and returns the category of the first child
        /// whose filename attribute equals p, or "" when none matches; a child without a filename
        /// attribute throws.
        /// </summary>
        private string GetCategoryByFileName(string p)
        {
            string fileName = Server.MapPath("../template/"+path+"/Label/label.xml");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            string xpath = "info";
            xmlDoc.Load(fileName);
            XmlNode xmlNode = xmlDoc.SelectSingleNode(xpath);
            for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
            {
                if (xmlNode.ChildNodes[i].Attributes["filename"].Value == p)
                {
                    return xmlNode.ChildNodes[i].Attributes["category"].Value;
                }
            }
            return "";
        }
        #endregion

        #region 取列表
        /// <summary>
        /// Creates one row per child of sort.xml's root info element, with its inner text as Name;
        /// that column serves as both text and value of the drop-down.
        /// </summary>
        private System.Data.DataView GetXMLCategory()
        {
            System.Data.DataTable dt = new DataTable("TplTable");
            dt.Columns.Add("Name", typeof(string));

            string fileName = Server.MapPath("../template/" + path + "/Label/sort.xml");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            string xpath = "info";
            xmlDoc.Load(fileName);
            XmlNode xmlNode = xmlDoc.SelectSingleNode(xpath);

            for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dr["Name"] = xmlNode.ChildNodes[i].InnerText;
                dt.Rows.Add(dr);
                dt.AcceptChanges();
            }
            return dt.DefaultView;
        }
        #endregion

        #region 添加标签数据
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // The file name is the title after Template_Page_Operate.SafeName with its dots
            // removed, so a title that SafeName returns as "news.top" is written as newstop.html.
            string txt = Server.MapPath("../template/" + path + "/Label/" + Template_Page_Operate.SafeName(txtTitle.Text).Replace(".", "") + ".html");
            // An existing file blocks the add, and nothing is written to disk or to label.xml.
            if (System.IO.File.Exists(txt))
            {
                utils.JsAlert("该名称已存在，请使用其他的名字");
                return;
            }
            System.IO.File.WriteAllText(txt, ChangeStr(fckcontent.Text), System.Text.Encoding.UTF8);
            // The label.xml entry uses the raw title text plus .html.
            InsertNewXml(txtTitle.Text + ".html",ddlXMLCategory.SelectedValue);
            utils.ShowSuccess(Resources.Resource.GoOnADD, "Template_Lable_Operate.aspx", Resources.Resource.ReturnList, "Template_Lable_Manage.aspx");
        }
        /// <summary>
        /// Appends a label element with filename and category attributes under the root info
        /// element and saves label.xml; it does not check for an existing entry.
        /// </summary>
        private void InsertNewXml(string filename,string category)
        {
            string fileName = Server.MapPath("../template/" + path + "/Label/label.xml");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            string xpath = "info";
            xmlDoc.Load(fileName);
            XmlNode xmlNode = xmlDoc.SelectSingleNode(xpath);
            XmlElement xmlElement = xmlDoc.CreateElement("label");
            xmlElement.SetAttribute("filename", filename);
            xmlElement.SetAttribute("category", category);
            xmlNode.AppendChild(xmlElement);
            xmlDoc.Save(fileName);
        }
        #endregion

        #region 修改内容
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // txt is the target path built from the current title; id1 is the path of the file
            // loaded for editing.
            string txt = Server.MapPath("../template/" + path + "/Label/" + Template_Page_Operate.SafeName(txtTitle.Text).Replace(".", "") + ".html");
            string id1 = Server.MapPath("../template/" + path + "/Label/" + id + ".html");
            // Another existing file with the target name blocks the save; when the title is
            // unchanged the two paths are equal and the file is overwritten.
            if (System.IO.File.Exists(txt) && txt!=id1)
            {
                utils.JsAlert("该名称已存在，请使用其他的名字");
                return;
            }
            else
            {
                if (txt == id1)
                {
                    System.IO.File.WriteAllText(txt, ChangeStr(fckcontent.Text), System.Text.Encoding.UTF8);
                }
                else
                {
                    // A changed title writes the new file first and only then deletes the old one,
                    // so a failed write leaves the old file in place.
                    System.IO.File.WriteAllText(txt, ChangeStr(fckcontent.Text), System.Text.Encoding.UTF8);
                    //删除旧模板文件
                    if (System.IO.File.Exists(id1))
                        System.IO.File.Delete(id1);
                }
            }

            //修改或插入XML文件数据
            string filePath = Server.MapPath("../template/" + path + "/Label/label.xml");
            XmlDocument dom = new XmlDocument();
            dom.XmlResolver = null;
            dom.Load(filePath);
            
            // Any exception from the lookup, update or save is caught, so the success message
            // still shows.
            try
            {
                // The lookup uses the current title. An existing entry gets the selected category;
                // otherwise a new entry is added only when the category's SelectedIndex is above
                // 0.
                XmlNode xmlNode = dom.SelectSingleNode("info/label[@filename='" + txtTitle.Text + ".html']");
                if (xmlNode != null)
                {
                    xmlNode.Attributes["category"].Value = ddlXMLCategory.SelectedValue;
                    dom.Save(filePath);
                }
                else
                {
                    if (ddlXMLCategory.SelectedIndex > 0)
                    {
                        InsertNewXml(txtTitle.Text + ".html", ddlXMLCategory.SelectedValue);
                    }
                    
                }
            }
            catch
            { }

            utils.ShowSuccess(Resources.Resource.GoOnEdit, "Template_Lable_Operate.aspx?id=" + HttpUtility.UrlEncode(id), Resources.Resource.ReturnList, "Template_Lable_Manage.aspx");
        }


        /// <summary>
        /// Rewrites the editor text before saving, in this order: doubled apostrophes become one,
        /// &amp;lt;# and #&amp;gt; become &lt;# and #&gt; on their own lines, and &amp;quot;
        /// becomes a double quote. For example, "&amp;lt;#x#&amp;gt;" becomes
        /// "\r\n&lt;#x#&gt;\r\n".
        /// </summary>
        private string ChangeStr(string content)
        {
            content = content.Replace("''", "'");
            content = content.Replace("&lt;#", "\r\n<#");
            content = content.Replace("#&gt;", "#>\r\n");
            content = content.Replace("&quot;", "\"");
            return content;
        }
        #endregion

        #region 获取基本信息
        /// <summary>
        /// 获取基本信息
        /// </summary>
        /// <returns></returns>
        private NoticeInfo GetInfo()
        {
            NoticeInfo info = new NoticeInfo();
            return info;
        }
        #endregion
    }
}
