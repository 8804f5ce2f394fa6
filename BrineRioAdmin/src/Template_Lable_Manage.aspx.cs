/*
 * Manages the label files of the current template. Every Page_Load sets path from the selected
 * template before any click handler runs, and every folder and XML lookup is built from it.
 * BindData lists the .html files of the Label folder newest first, looking up each file's category
 * in label.xml, and fills a template drop-down and a category drop-down, the latter from sort.xml.
 * Search rebuilds the list for the template chosen in the drop-down and filters it by name and
 * category. Delete, Add, Edit and the move buttons act on the comma-separated names held in the
 * CheckedIDS hidden field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Profile;
using System.Web.Security.AntiXss;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Xml;
using BrineRio.Common;
using BrineRio.Data;
using Resources;

namespace BrineRio.Admin
{
    public partial class Template_Lable_Manage : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Current template folder name, shared by all folder and XML paths below.
        /// </summary>
        string path = string.Empty;

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            // Set on every request, including postbacks, so click handlers see it too.
            path = DatabaseProvider.GetInstance().GetSelectedTemplate();
            if (!IsPostBack)
            {
                BindData();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            DirectoryInfo Dir = new DirectoryInfo(Server.MapPath("../template/" + path + "/Label"));
            DataTable Tpl = new DataTable("TplTable");
            Tpl.Columns.Add("Name", typeof(string));
            Tpl.Columns.Add("Size", typeof(int));
            Tpl.Columns.Add("ModifyDate", typeof(DateTime));
            Tpl.Columns.Add("Category", typeof(string));
            if (Dir.Exists)
            {
                FileSystemInfo[] Fs = Dir.GetFileSystemInfos();
                for (int i = 0; i < Fs.Length; i++)
                {
                    if (Fs[i] as FileInfo != null)
                    {
                        FileInfo File = Fs[i] as FileInfo;
                        // Only files whose extension is ".html", in any letter case, are listed.
                        if (File.Extension.ToLower() == ".html")
                        {
                            DataRow newRow = Tpl.NewRow();

                            // Names are lowercased here but not in btnSearch_Click, so the same
                            // file can appear in different case.
                            newRow["Name"] = Fs[i].Name.Replace(".html", "").ToLower();
                            newRow["Size"] = File.Length;
                            // Reloads label.xml once for each listed file, matching on the full
                            // file name with extension.
                            newRow["Category"] = GetCategoryByFileName(File.Name);
                            newRow["ModifyDate"] = Fs[i].LastWriteTime;

                            Tpl.Rows.Add(newRow);
                            Tpl.AcceptChanges();
                        }
                    }
                }
            }
            DataView dv = Tpl.DefaultView;
            // Newest files come first. When the folder is missing the table has its columns but
            // no rows.
            dv.Sort = " ModifyDate DESC";
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
            //下拉框绑定
            dv = DatabaseProvider.GetInstance().GetTemplateAll().DefaultView;
            // ddlCategory's selected value is later used by btnSearch_Click as a template folder
            // name.
            utils.BindSelect(ddlCategory, dv, Resource.PleaseSelect, "", "Name", "Path", path);
            //分类下拉框绑定
            dv = GetXMLCategory();
            utils.BindSelect(ddlXMLCategory, dv, Resource.PleaseSelect, "", "Name", "Name", path);
        }
        /// <summary>
        /// 读取XML分类并添加至DataView
        /// </summary>
        /// <returns></returns>
        private DataView GetXMLCategory()
        {
            DataTable Tpl = new DataTable("TplTable");
            Tpl.Columns.Add("Name", typeof(string));
            // A missing sort.xml gives an empty view that still has its Name column.
            string xmlFilePath = Server.MapPath("../template/" + path + "/Label/sort.xml");
            if (!System.IO.File.Exists(xmlFilePath))
                return Tpl.DefaultView;
            //实例化对象
            XmlDocument File = new XmlDocument();
            string XPath = "info";
            //加载XML文件内容
            File.Load(xmlFilePath);
            //定位父节点
            XmlNode N_s = File.SelectSingleNode(XPath);
            for (int i = 0; i < N_s.ChildNodes.Count; i++)
            {
                DataRow newRow = Tpl.NewRow();

                newRow["Name"] = N_s.ChildNodes[i].InnerText;

                Tpl.Rows.Add(newRow);
                Tpl.AcceptChanges();
            }
            return Tpl.DefaultView;

        }
        /// <summary>
        /// 通过文件名希望的XML文件分类
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private string GetCategoryByFileName(string p)
        {
            string xmlFilePath = Server.MapPath("../template/" + path + "/Label/label.xml");
            //实例化对象
            XmlDocument File = new XmlDocument();
            string XPath = "info";
            //加载XML文件内容
            File.Load(xmlFilePath);
            //定位父节点
            XmlNode myNode = File.SelectSingleNode(XPath);
            for (int i = 0; i < myNode.ChildNodes.Count; i++)
            {
                // Exact, case-sensitive match against the full name such as "news.html"; the first
                // matching entry wins, and no match gives an empty category.
                if (myNode.ChildNodes[i].Attributes["filename"].Value == p)
                {
                    return myNode.ChildNodes[i].Attributes["category"].Value;
                }
            }

            return "";
        }
        /// <summary>
        /// 增加一个节点
        /// </summary>

        private void InsertNewXml(string filename, string category)
        {
            // Appends a label element with both attributes under info and saves label.xml; nothing
            // checks for an existing entry, so repeated calls add duplicates, and lookups then use
            // the first.
            string xmlFilePath = Server.MapPath("../template/" + path + "/Label/label.xml");
            //实例化对象
            XmlDocument File = new XmlDocument();
            string XPath = "info";
            //加载XML文件内容
            File.Load(xmlFilePath);
            //定位父节点
            XmlNode myNode = File.SelectSingleNode(XPath);

            //创建一个新的节点
            XmlElement newNode = File.CreateElement("label");//label
            newNode.SetAttribute("filename", filename);
            newNode.SetAttribute("category", category);

            //把节点挂接到当前节点上面
            myNode.AppendChild(newNode);

            //保存当前的操作，直接保存回文件
            File.Save(xmlFilePath);

        }
        /// <summary>
        /// 控制上移下移按钮
        /// </summary>
        /// <param name="commond"></param>
        private void HiddenMoveButton(string commond)
        {
        }
        /// <summary>
        /// 代互换数据
        /// </summary>
        /// <param name="direct"></param>
        private void SaveOrderChange(string direct)
        {
            // The selected ID is kept in view state so the row can be checked again after the grid
            // is rebound.
            this.ViewState["CheckedID"] = this.CheckedIDS.Value;
            DatabaseProvider.GetInstance().MoveData(this.CheckedIDS.Value, direct, "Web_Notice");

            // The page index from the hidden field is restored before rebinding; a non-numeric
            // value makes Int32.Parse throw.
            GridViewShow.PageIndex = Int32.Parse(this.PageIndex.Value);
            BindData();
            //页脚
            this.MaxPageIndex.Value = (GridViewShow.PageCount - 1).ToString();
            //页面跳转后选择
            if (this.ViewState["CheckedID"] != null)
            {
                for (int i = 0; i < GridViewShow.Rows.Count; i++)
                {
                    // Every row on the current page whose second cell equals the stored ID gets
                    // its checkbox ticked.
                    if (GridViewShow.Rows[i].Cells[1].Text == this.ViewState["CheckedID"].ToString())
                    {
                        HtmlInputCheckBox cbxID = (HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
                        cbxID.Checked = true;
                    }
                }
            }
        }
        /// <summary>
        /// 绑定格式化
        /// </summary>
        private void FormatSortStatus()
        {
            // Stores a default sort of OrderID ascending in view state.
            this.ViewState["SortExpression"] = "OrderID";
            this.ViewState["Sort"] = "ASC";
        }
        /// <summary>
        /// 日期验证
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        string IsDate(string str)
        {

            // Returns the input unchanged if DateTime.Parse accepts it under the current culture;
            // otherwise, null included, it returns an empty string.
            try
            {
                DateTime.Parse(str);
                return str;
            }
            catch
            {
                return "";
            }

        }
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            btnAdd.Enabled = true;
            string SelectedDir = ddlCategory.SelectedValue;
            // Lists the template picked in the drop-down rather than path, yet categories still
            // come from path's label.xml via GetCategoryByFileName.
            DirectoryInfo Dir = new DirectoryInfo(Server.MapPath("../template/" + SelectedDir + "/label"));
            DataTable Tpl = new DataTable("TplTable");
            Tpl.Columns.Add("Name", typeof(string));
            Tpl.Columns.Add("Size", typeof(int));
            Tpl.Columns.Add("ModifyDate", typeof(DateTime));
            Tpl.Columns.Add("Category", typeof(string));
            if (Dir.Exists)
            {
                FileSystemInfo[] Fs = Dir.GetFileSystemInfos();
                for (int i = 0; i < Fs.Length; i++)
                {
                    if (Fs[i] as FileInfo != null)
                    {
                        FileInfo File = Fs[i] as FileInfo;
                        if (File.Extension.ToLower() == ".html")
                        {
                            DataRow newRow = Tpl.NewRow();

                            newRow["Name"] = Fs[i].Name.Replace(".html", "");
                            newRow["Size"] = File.Length;
                            newRow["Category"] = GetCategoryByFileName(File.Name);
                            newRow["ModifyDate"] = Fs[i].LastWriteTime;

                            Tpl.Rows.Add(newRow);
                            Tpl.AcceptChanges();
                        }
                    }
                }
            }
            DataView dv = Tpl.DefaultView;
            dv.Sort = " ModifyDate DESC";
            // An always-true base lets each optional condition be appended with " AND".
            dv.RowFilter = "1 = 1";
            if (txtName.Text.Trim() != "")
                dv.RowFilter += " AND Name LIKE '%" + EscapeLikeValue(txtName.Text.Trim()) + "%'";
            if (ddlXMLCategory.SelectedValue != "")
                dv.RowFilter += " AND Category = '" + ddlXMLCategory.SelectedValue.Replace("'", "''") + "'";
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();//绑定数据
        }
        /// <summary>
        /// 转义过滤条件中的LIKE值
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            // Wraps the DataView wildcard and bracket characters in brackets and doubles single
            // quotes; e.g. "a'b*" becomes "a''b[*]".
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
                    sb.Append('[').Append(ch).Append(']');
                else if (ch == '\'')
                    sb.Append("''");
                else
                    sb.Append(ch);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 标签添加
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Template_Lable_Operate.aspx");
        }
        /// <summary>
        /// 标签编辑
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Passes the raw hidden-field value, which is empty if nothing is checked.
            Response.Redirect("Template_Lable_Operate.aspx?id=" + CheckedIDS.Value);
        }
        /// <summary>
        /// 标签删除
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string strCheckID = CheckedIDS.Value;
            string[] str = strCheckID.Split(',');
            // The trailing separator makes the prefix check reject sibling folders such as
            // "Label2".
            string labelDir = Path.GetFullPath(Server.MapPath("../Template/" + path + "/Label/"));
            if (!labelDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                labelDir += Path.DirectorySeparatorChar;
            for (int i = 0; i < str.Length; i++)
            {
                string path1 = Path.GetFullPath(Server.MapPath("../Template/" + path + "/Label/" + str[i] + ".html"));
                // Any name whose resolved path leaves the Label folder, for instance through "..",
                // is skipped.
                if (!path1.StartsWith(labelDir, StringComparison.OrdinalIgnoreCase))
                    continue;
                // Names with no matching file are ignored silently.
                if (File.Exists(path1))
                    File.Delete(path1);
            }
            // Rebuilds the list from path, which drops any search filter that was applied.
            BindData();
        }
        /// <summary>
        /// 上移
        /// </summary>
        protected void btnUp_Click(object sender, EventArgs e)
        {
            // The direction strings "up" and "down" are passed through to MoveData.
            SaveOrderChange("up");
        }
        /// <summary>
        /// 下移
        /// </summary>
        protected void btnDown_Click(object sender, EventArgs e)
        {
            SaveOrderChange("down");
        }
    }
}
