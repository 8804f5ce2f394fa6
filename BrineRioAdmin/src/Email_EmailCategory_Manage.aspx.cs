/*
 * Lists e-mail categories in a grid for logged-in admins and lets them search by name, open the
 * operate page to add or edit, and delete the checked rows. The selection travels in the
 * CheckedIDS hidden field: edit passes it as the id query value, and delete hands it to the data
 * layer, logs it and rebinds.
 */
#region Using Directives
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
#endregion

using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;

namespace BrineRio.Admin
{
	public partial class Email_EmailCategory_Manage: BrineRio.Web.UI.AdminPage
	{
		#region Page_Load
		protected void Page_Load(object sender, System.EventArgs e)
		{
			base.IsLogin();
			if(!this.IsPostBack)
			{
				// The grid is filled only on the first load; delete and search rebind it
				// themselves, and add and edit leave the page.
				this.BindData();
			}
		}
		#endregion

		#region BindData
		private void BindData()
		{
			DataView dv = DatabaseProvider.GetInstance().GetEmailCategory().DefaultView;

			this.GridViewShow.DataSource = dv;
			this.GridViewShow.DataBind();			
		}
		#endregion

		#region btnAdd_Click
		protected void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Email_EmailCategory_Operate.aspx");
		}
		#endregion

		#region btnEdit_Click
		protected void btnEdit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Email_EmailCategory_Operate.aspx?id=" + this.CheckedIDS.Value);
		}
		#endregion

		#region btnDel_Click
		protected void btnDel_Click(object sender, System.EventArgs e)
		{
			string IDS = this.CheckedIDS.Value;
			DatabaseProvider.GetInstance().DeleteEmailCategory(IDS);			
			
			// This runs only after the delete call returns, so a delete that throws leaves no log
			// entry.
			this.RecordAdminLog("Del","ID={"+IDS+"}");  //记录日志
			
			// Rebinding reloads the full list, so any name filter from an earlier search is
			// dropped.
			this.BindData();				
		}
		#endregion

		#region btnSearch_Click
		protected void btnSearch_Click(object sender, System.EventArgs e)
		{	
			string Name = utils.CheckStr(this.txtName.Text);

			DataView dv = DatabaseProvider.GetInstance().GetEmailCategorySearch(Name).DefaultView;

			GridViewShow.DataSource = dv;
			GridViewShow.DataBind();	
		}
		#endregion
	}

}
