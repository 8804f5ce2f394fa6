/*
 * Admin page that lists, adds, edits and deletes picture categories through the DatabaseProvider
 * instance. The grid is bound from the database only on the first load. The buttons switch one
 * form panel between add mode and edit mode, and the CheckedIDS hidden field carries the selected
 * record id or ids. The add and edit submits build the record from the form, write it, log the
 * action and redirect back to this page, while delete updates the grid in place.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Xsl;

using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
	/// <summary>
	/// Picture_Category_Manage 类
	/// </summary>
	public class Picture_Category_Manage : AdminPage
	{
		protected ManageHeader ManageHeader1;
		protected LinkButton btnAdd;
		protected LinkButton btnEdit;
		protected LinkButton btnDel;
		protected BrineRio.Control.BrineRioGridView GridViewShow;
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

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// After the first request the grid keeps its postback state, and the submit handlers
			// redirect so the next load rebinds it.
			if(!IsPostBack)	{ BindData(); }
		}

		private void BindData()
		{
			DataView dv=DatabaseProvider.GetInstance().GetPictureCategoryAll().DefaultView;
			GridViewShow.DataSource=dv;
			GridViewShow.DataBind();
		}		
		
		protected void btnAdd_Click (object sender, System.EventArgs e)
		{
			// Opens the form in add mode with blank fields and hides the edit submit, so only the
			// insert path can be posted.
			AddField.Visible=true;
			btnAddSubmit.Visible=true;

			btnEditSubmit.Visible=false;

			txtName.Text="";
			txtDescription.Text="";
		}		

		protected void btnEdit_Click (object sender, System.EventArgs e)
		{
			AddField.Visible=true;
			btnAddSubmit.Visible=false;
			btnEditSubmit.Visible=true;

			// Expects the lookup to return at least one row for CheckedIDS, and fills the form
			// from the first row only.
			DataTable dt=DatabaseProvider.GetInstance().GetPictureCategoryById(CheckedIDS.Value);
			txtName.Text=dt.Rows[0]["Name"].ToString();
			txtDescription.Text=dt.Rows[0]["Description"].ToString();
		}		
		
		protected void btnDel_Click (object sender, System.EventArgs e)
		{
			string IDS=CheckedIDS.Value;
			DatabaseProvider.GetInstance().DeletePictureCategory(IDS);   

			base.RecordAdminLog("Del","ID={"+IDS+"}");

			// Removes the deleted rows from the grid's own view and rebinds it, with no new
			// database query.
			GridViewShow.DeleteDataView(IDS);
			GridViewShow.ReBind();
			AddField.Visible=false;
		}
		
		protected void btnAddSubmit_Click (object sender, System.EventArgs e)
		{						
			DatabaseProvider.GetInstance().InsertPictureCategory(this.GetInfo());

			// The insert id is read after the insert so that the log records the new row's id.
			base.RecordAdminLog("Add","ID={"+DatabaseProvider.GetInstance().GetInsertID("Web_PictureCategory")+"}");

			Response.Redirect("Picture_Category_Manage.aspx");
		}
		
		protected void btnEditSubmit_Click (object sender, System.EventArgs e)
		{			
			DatabaseProvider.GetInstance().UpdatePictureCategory(CheckedIDS.Value,this.GetInfo());				

			base.RecordAdminLog("Edit","ID={"+CheckedIDS.Value+"}");

			Response.Redirect("Picture_Category_Manage.aspx");
		}

		/// <summary>
		/// Builds a new entity from the two text boxes, each passed through utils.CheckStr. The add
		/// and edit submits both use it, so a change here affects both paths.
		/// </summary>
		private PictureCategory GetInfo()
		{
			PictureCategory m=new PictureCategory();					
	
			m.Name = utils.CheckStr(txtName.Text);
			m.Description = utils.CheckStr(txtDescription.Text);

			return m;
		}
	}
}
