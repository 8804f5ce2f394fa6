/*
 * Shows all documents in a grid with search by name and category, and adds new documents through a
 * panel that btnAdd_Click shows and btnCancel_Click hides. Page_Load calls the base IsLogin check,
 * then on the first load fills both category dropdowns from one category table and binds every
 * document. The add submit builds an Attachment in GetInfo from the form and the uploaded file,
 * inserts it, logs the new id and redirects back to this page, which rebinds the full list. Search
 * replaces the grid's data with filtered results until the next full load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Entity;
using System.Web.SessionState;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public class Document_Document_Manage_Category : AdminPage, IRequiresSessionState
    {
        protected Label lblName;
        protected TextBox txtName;
        protected Label lblCategory;
        protected DropDownList listCategory;
        protected Button btnSearch;
        protected Button btnAdd;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected Label lblDocumentCategory;
        protected DropDownList listDocumentCategory;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator3;
        protected Label lblNameAdd;
        protected TextBox txtNameAdd;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected Label lblSrc;
        protected FileUpload fileSrc;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected Label lblDescritpion;
        protected TextBox txtDescription;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected CheckBox chkFile;
        protected Button btnAddSubmit;
        protected Button btnCancel;
        protected HtmlInputReset iptReset;
        protected Panel AddField;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected HiddenField AddVidel;
        protected UserControl Alert;
        protected HtmlForm form1;

        #region Profile、ApplicationInstance
        /// <summary>
        /// 获取调用页面的ProfileCommon实例。
        /// </summary>
        protected new DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }


        /// <summary>
        /// 为当前调用该Web窗体页的HttpApplication类的声明周期对象。
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
           // Runs on every request, including postbacks, before any binding.
           base.IsLogin();
            if (!IsPostBack)
            {
                BindData();
            }
        }

        //显示
        private void BindData()
        {
            DataTable dt = DatabaseProvider.GetInstance().GetDocumentCategoryAll();
            // Both lists start with an entry valued "". In the search list that entry means no
            // category filter. In the form list it must be changed, because GetInfo parses the
            // value with int.Parse.
            utils.BindSelect(listCategory, dt.DefaultView, Resources.Resource.SelectAll, "");
            utils.BindSelect(listDocumentCategory, dt.DefaultView, Resources.Resource.PleaseSelect, "");
            DataView dv = DatabaseProvider.GetInstance().GetDocumentAll().DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        //按条件查询
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string strName = utils.CheckStr(txtName.Text);
            string strCategory = listCategory.SelectedValue.ToString();
            // The name goes through utils.CheckStr before the query, and the category is sent as
            // the selected value.
            DataView dvSearch = DatabaseProvider.GetInstance().GetDocumentSearch(strName, strCategory).DefaultView;
            GridViewShow.DataSource = dvSearch;
            GridViewShow.DataBind();
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {

        }

        //添加submit
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            BrineRio.Entity.Attachment entry = GetInfo();
            // GetInfo has already shown an alert and ended the response for a rejected file type,
            // so this only guards the case where execution continues.
            if (entry.Src == "0XERROR") return;
            DatabaseProvider.GetInstance().InsertDocument(entry);
            // GetInsertID is asked for the last id in Web_Attachment right after the insert, so
            // that the log entry names the new document.
            RecordAdminLog("Add", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_Attachment") + "}");
            // Redirecting reloads the page as a first visit, so the panel is hidden again and the
            // grid shows the new document.
            Response.Redirect("Document_Document_Manage_Category.aspx");
        }

        //信息
        private BrineRio.Entity.Attachment GetInfo()
        {
            // Text inputs go through utils.CheckStr, and the file is uploaded under
            // UploadFile/Attachment/. A Src of "0XERROR" marks a rejected file type; the method
            // then alerts and calls Response.End, so the entry is never returned for saving.
            BrineRio.Entity.Attachment entry = new BrineRio.Entity.Attachment();
            entry.Name = utils.CheckStr(txtNameAdd.Text);
            entry.Src = utils.UploadAttachment(fileSrc, "UploadFile/Attachment/");
            entry.Description = utils.CheckStr(txtDescription.Text);
            // An unchanged placeholder selection has the value "", which int.Parse rejects with an
            // exception.
            entry.CategoryID = int.Parse(listDocumentCategory.SelectedValue);

            if (entry.Src == "0XERROR") { utils.JsAlert(Resources.Resource.UnExceptFileType); Response.End(); }

            return entry;
        }

        /// <summary>
        /// 添加按钮
        /// </summary>       
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Only shows the panel; the inputs keep whatever values they had.
            AddField.Visible = true;
        }

        //返回
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Hides the panel without clearing the inputs.
            AddField.Visible = false;
        }
    }
}
