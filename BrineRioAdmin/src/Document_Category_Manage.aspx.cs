/*
 * Lists document categories in a grid and handles adding, editing and deleting them on the same
 * page. Add and Edit show the AddField panel and choose which submit button appears. The selected
 * category id travels in the CheckedIDS hidden field, which Edit, Delete and the edit submit all
 * read. Both submit handlers save, log and redirect to this page, so the grid is reloaded by a
 * fresh GET rather than rebound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Resources;
using BrineRio.Common;

using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public class Document_Category_Manage : AdminPage, System.Web.SessionState.IRequiresSessionState
    {
        protected HtmlHead Head1;
        protected ManageHeader ManageHeader1;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected Label lblName;
        protected TextBox txtName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Label lblDescritpion;
        protected TextBox txtDescription;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected Button btnAddSubmit;
        protected Button btnEditSubmit;
        protected HtmlInputReset iptReset;
        protected Panel AddField;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The grid is bound only on the first load; afterwards it is refreshed by a redirect
            // or by ReBind after a delete.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            DataView myDataView = DatabaseProvider.GetInstance().GetDocumentCategoryAll().DefaultView;
            GridViewShow.DataSource = myDataView;
            GridViewShow.DataBind();
        }

        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Clears the fields so values left from an earlier edit are not saved as a new
            // category.
            AddField.Visible = true;
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;
            txtName.Text = "";
            txtDescription.Text = "";
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            AddField.Visible = true;
            btnAddSubmit.Visible = false;
            btnEditSubmit.Visible = true;
            // Expects CheckedIDS to hold one existing id; with no matching row, Rows[0] throws and
            // nothing here catches it.
            DataTable dtTemp = DatabaseProvider.GetInstance().GetDocumentCategoryById(CheckedIDS.Value);
            txtName.Text = dtTemp.Rows[0]["Name"].ToString();
            txtDescription.Text = dtTemp.Rows[0]["Description"].ToString();
        }

        protected void btnDel_Click(object sender, System.EventArgs e)
        {
            string id = CheckedIDS.Value;
            // The id is passed as posted, without any check in this handler.
            DatabaseProvider.GetInstance().DeleteDocumentCategory(id);
            RecordAdminLog("Edit", "ID={" + id + "}");
            // Removes the row from the grid's current view and rebinds instead of querying the
            // database again.
            GridViewShow.DeleteDataView(id);
            GridViewShow.ReBind();
        }

        protected void btnAddSubmit_Click(object sender, System.EventArgs e)
        {
            DatabaseProvider.GetInstance().InsertDocumentCategory(GetInfo());
            // The new id is fetched from Web_AttachmentCategory right after the insert and used
            // only for the log entry.
            RecordAdminLog("Add", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_AttachmentCategory") + "}");
            // Redirecting reloads the page as a GET, which hides the form again and rebinds the
            // grid.
            Response.Redirect("Document_Category_Manage.aspx");
        }

        protected void btnEditSubmit_Click(object sender, System.EventArgs e)
        {
            // Updates the category whose id is in CheckedIDS, the one Edit loaded into the form.
            DatabaseProvider.GetInstance().UpdateDocumentCategory(CheckedIDS.Value, GetInfo());
            RecordAdminLog("Edit", "ID={" + CheckedIDS.Value + "}");
            Response.Redirect("Document_Category_Manage.aspx");
        }

        private AttachmentCategory GetInfo()
        {
            AttachmentCategory model = new AttachmentCategory();
            // Both texts pass through utils.CheckStr before they are stored.
            model.Name = utils.CheckStr(txtName.Text);
            model.Description = utils.CheckStr(txtDescription.Text);
            return model;
        }
    }
}
