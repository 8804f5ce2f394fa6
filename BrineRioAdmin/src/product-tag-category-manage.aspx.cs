/*
 * Manages the label categories kept as child elements of the info root in Label/sort.xml inside
 * the currently selected template folder. Page_Load resolves that folder on every request, before
 * any click handler runs, and binds the grid only on the first load. The add, delete and
 * edit-submit handlers each load the XML from disk, change it, save it and redirect back here, so
 * the grid is always rebuilt from the saved file. A category is identified only by its text, which
 * moves between the grid and the handlers through the comma-separated CheckedIDS value.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Xml;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Web.UI;
using BrineRio.Control;

namespace BrineRio.Admin
{
    public partial class Template_Lable_Category_Manage : AdminPage
    {
        /// <summary>
        /// Name of the selected template folder; set in Page_Load on every request, postbacks
        /// included, because each handler builds the sort.xml path from it.
        /// </summary>
        private string path = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {

            IsLogin();
            //取得当前模板的名称
            this.path = DatabaseProvider.GetInstance().GetSelectedTemplate();

            if (!IsPostBack)
            {
                //绑定页面内容
                BindData();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            string xmlpath = Server.MapPath("../template/" + path + "/Label/sort.xml");
            DataTable tplTable = new DataTable("TplTable");
            tplTable.Columns.Add("Name", typeof(string));
            XmlDocument xmlDoc = new XmlDocument();
            string selectNode = @"info";
            xmlDoc.Load(xmlpath);
            XmlNode xmlNode = xmlDoc.SelectSingleNode(selectNode);
            // Walks the children from last to first, so the newest category (appended at the end
            // by btnAddSubmit) is listed first; children A, B, C become rows C, B, A. The info
            // root must exist, otherwise xmlNode is null and this loop throws.
            for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
            {
                DataRow newRow = tplTable.NewRow();
                newRow["Name"] = xmlNode.ChildNodes[xmlNode.ChildNodes.Count - i - 1].InnerText;
                tplTable.Rows.Add(newRow);
                tplTable.AcceptChanges();
            }
            DataView view = tplTable.DefaultView;
            GridViewShow.DataSource = view;
            GridViewShow.DataBind();
        }

        /// <summary>
        /// 点击添加按钮执行的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            AddField.Visible = true;
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;
            txtName.Text = "";
        }

        /// <summary>
        /// 删除按钮执行的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string xmlpath = Server.MapPath("../template/" + path + "/Label/sort.xml");
            XmlDocument xmlDoc = new XmlDocument();
            string selectNode = @"info";
            xmlDoc.Load(xmlpath);
            XmlNode xmlNode = xmlDoc.SelectSingleNode(selectNode);
            // CheckedIDS holds the selected category names joined by commas; for example,
            // "News,Sales" yields two names to remove.
            string[] deleteLabelss = this.CheckedIDS.Value.Split(',');
            foreach (string deleteLabel in deleteLabelss)
            {
                foreach (XmlNode node in xmlNode)
                {
                    // A node is removed only when its whole inner text equals a selected name
                    // exactly, case included.
                    if (deleteLabel == node.InnerText)
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }
            }
            xmlDoc.Save(xmlpath);
            // The redirect reloads the page as a fresh GET, so BindData runs again against the
            // file just saved.
            Response.Redirect("Template_Lable_Category_Manage.aspx");
        }
        /// <summary>
        /// 点击管理按钮执行的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnManage_Click(object sender, EventArgs e)
        {
            // Sends the raw selection text, which may be several comma-joined names, as the id
            // query value.
            Response.Redirect("Template_Picture_Manage.aspx?id=" + this.CheckedIDS.Value);
        }
        /// <summary>
        /// 添加该图片种类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            string xmlpath = Server.MapPath("../template/" + path + "/Label/sort.xml");
            XmlDocument xmlDoc = new XmlDocument();
            string selectNode = @"info";
            xmlDoc.Load(xmlpath);
            XmlNode xmlNode = xmlDoc.SelectSingleNode(selectNode);
            // The name is not checked for duplicates or emptiness; the new element goes to the end
            // of the list and so shows first in the reversed grid.
            XmlElement newCate = xmlDoc.CreateElement("cate");
            newCate.InnerText = txtName.Text;
            xmlNode.AppendChild(newCate);
            xmlDoc.Save(xmlpath);
            Response.Redirect("Template_Lable_Category_Manage.aspx");
        }
        /// <summary>
        /// 指定分类的修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Pre-fills the text box with the selected name; CheckedIDS must still hold this old
            // name when btnEditSubmit_Click posts, because it is the lookup key there.
            txtName.Text = this.CheckedIDS.Value;
            btnEditSubmit.Visible = true;
            btnAddSubmit.Visible = false;
            AddField.Visible = true;
        }

        /// <summary>
        /// 提交修改内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            string xmlpath = Server.MapPath("../template/" + path + "/Label/sort.xml");
            XmlDocument xmlDoc = new XmlDocument();
            string selectNode = @"info";
            xmlDoc.Load(xmlpath);
            XmlNode xmlNode = xmlDoc.SelectSingleNode(selectNode);

            // Every child whose text equals the old name is renamed, so duplicate categories
            // change together.
            foreach (XmlNode node in xmlNode)
            {
                if (this.CheckedIDS.Value == node.InnerText)
                {
                    node.InnerText = txtName.Text;
                }
            }
            xmlDoc.Save(xmlpath);
            Response.Redirect("Template_Lable_Category_Manage.aspx");
        }

        /// <summary>
        /// Builds a PictureCategory whose Name is the text box value after it passes through
        /// utils.CheckStr.
        /// </summary>
        private PictureCategory GetInfo()
        {
            PictureCategory info = new PictureCategory();

            //验证分类名
            info.Name = utils.CheckStr(txtName.Text);
            return info;
        }
    }
}
