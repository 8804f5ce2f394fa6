/*
 * An admin page that lists email variable fields in a grid, filters them by their parent table,
 * and adds, edits or deletes them through one input panel. On first load it fills both table
 * dropdowns and binds the unfiltered list. btnAdd and btnEdit open the panel and show just one of
 * the two submit buttons, and both submit handlers build the record through GetSource. The
 * selected record IDs travel in the CheckedIDS value, which edit, delete and edit-submit read.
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
using System.Web.Caching;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
#endregion

namespace BrineRio.Admin
{
	public partial class Email_EmailVariableField_Manage:BrineRio.Web.UI.AdminPage
	{

		protected void Page_Load(object sender, System.EventArgs e)
		{			
			// IsLogin runs on every request, postbacks included, before any data access.
			base.IsLogin();
			// Dropdowns and grid are filled only on the first request; on postback they keep their
			// view-state contents, so the user's selection is not reset.
			if(!this.IsPostBack)
			{
				this.InitTables() ;
				this.BindData();
			}
		}

		private void InitTables()
		{
			try
			{
				DataTable dtTable = null ;
				ListItem item = null ;
				
				// Clearing first keeps items from doubling if this runs again.
				this.ddlTableName.Items.Clear() ;
				this.ddlTableIDAdd.Items.Clear() ;
				dtTable = DatabaseProvider.GetInstance().GetEmailVariableTableSearch( -1,"",-1 );
				foreach(DataRow dr in dtTable.Rows)
				{
					// Each row yields two separate ListItem objects, one per dropdown, so the two
					// lists do not share an item.
					item = new ListItem() ;
					item.Text = dr["Name"].ToString() ;
					item.Value = dr["ID"].ToString() ;
					this.ddlTableIDAdd.Items.Add(item) ;

					item = new ListItem() ;
					item.Text = dr["Name"].ToString() ;
					item.Value = dr["ID"].ToString() ;
					this.ddlTableName.Items.Add(item) ;
				}				
			}
			catch
			{
			}
		}

		private void BindData()
		{
			// The search arguments here are -1 and an empty string; the search button passes the
			// chosen table ID instead.
			DataView dv = DatabaseProvider.GetInstance().GetEmailVariableFieldSearch(-1,"").DefaultView;
			GridViewShow.DataSource = dv;
			GridViewShow.DataBind();
		}

		protected void btnSearch_Click(object sender, System.EventArgs e)
		{	
			PanelShow.Visible=false;
			try
			{
				this.GridViewShow.DataSource= DatabaseProvider.GetInstance().GetEmailVariableFieldSearch(-1,this.ddlTableName.SelectedValue).DefaultView;
				this.GridViewShow.DataBind();
			}
			catch
			{
			}
		}

		public string FormatCanDel(string strFlag)
		{
			// Flag "0" gives the cannot-delete text and "1" the can-delete text; any other value,
			// null included, gives an empty string.
			if (strFlag == "0") return Resources.Resource.CanNotDel;
			else if (strFlag == "1") return Resources.Resource.CanDel;
			return "";
		}

		protected void btnAdd_Click(object sender, System.EventArgs e)
		{
			this.PanelShow.Visible = true ;
			this.btnAddSubmit.Visible = true ;
			this.btnEditSubmit.Visible = false ;
		}

		protected void btnEdit_Click(object sender, System.EventArgs e)
		{
			this.PanelShow.Visible = true ;
			this.btnAddSubmit.Visible = false ;
			this.btnEditSubmit.Visible = true ;
			try
			{				
				// Convert.ToInt64 throws when CheckedIDS is empty or not a single number; the
				// catch then leaves the panel open with whatever values it held.
				DataTable dt = DatabaseProvider.GetInstance().GetEmailVariableFieldSearch(Convert.ToInt64(this.CheckedIDS.Value),""); 
				if(dt.Rows.Count > 0)
				{
					this.txtNameAdd.Text = dt.Rows[0]["Name"].ToString() ;
					this.txtDescriptionAdd.Text = dt.Rows[0]["Descripation"].ToString() ;
					// A table ID missing from the dropdown makes this assignment throw, and the
					// order and delete-flag fields below are then left unfilled.
					this.ddlTableIDAdd.SelectedValue = dt.Rows[0]["EmailVariableTableID"].ToString() ;
					this.txtOrderIDAdd.Value = dt.Rows[0]["OrderID"].ToString() ;
					this.ddlCanDelAdd.SelectedValue = dt.Rows[0]["CanDel"].ToString() ;
				}
			}
			catch
			{
			}
		}

		protected void btnDel_Click(object sender, System.EventArgs e)
		{
			try
			{
				PanelShow.Visible=false;

				string IDS = this.CheckedIDS.Value;
				// The whole CheckedIDS string goes to the delete call, so it may name several
				// records.
				DatabaseProvider.GetInstance().DeleteEmailVariableField(IDS);

				this.BindData();				

				this.RecordAdminLog("Del","ID={"+IDS+"}");  //记录日志
			}
			catch
			{
			}
		}

		protected void btnAddSubmit_Click(object sender, System.EventArgs e)
		{			
			try
			{
				DatabaseProvider.GetInstance().InsertEmailVariableField(this.GetSource()) ;
				this.PanelShow.Visible = false ;

				this.BindData();	
				
				this.RecordAdminLogForAdd();//记录日志
			}
			catch
			{
			}
		}

		protected void btnEditSubmit_Click(object sender, System.EventArgs e)
		{
			string IDS = this.CheckedIDS.Value ;
			// This handler has no try/catch, so an error from GetSource or the update reaches the
			// page.
			DatabaseProvider.GetInstance().UpdateEmailVariableField(IDS,this.GetSource()) ;
			this.PanelShow.Visible = false ;
			
			this.RecordAdminLog("Edit","ID={"+IDS+"}");  //记录日志
			this.BindData();			
		}
		protected void btnTableAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect(Resources.PageFlow.Email_EmailVariableField_Manage_TablePage);
			
		}

		#region GetSource
		private EmailVariableField GetSource()
		{
			EmailVariableField field = new EmailVariableField();
			field.Name = this.txtNameAdd.Text.Trim() ;
			field.Descripation = this.txtDescriptionAdd.Text.Trim() ;
			field.EmailVariableTableID = Convert.ToInt32(this.ddlTableIDAdd.SelectedValue);
			// Convert.ToInt32 throws on non-numeric text, an empty box included; in btnAddSubmit
			// the catch hides this and nothing is inserted.
			field.OrderID = Convert.ToInt32(this.txtOrderIDAdd.Value) ;
			field.CanDel = Convert.ToInt32(this.ddlCanDelAdd.SelectedValue) ;

			return field;
		}
		#endregion

	}

}
