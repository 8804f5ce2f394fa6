/*
 * Lists Web_Snatch records in a grid and sends the user to the add, edit or detail pages. The
 * first load fills the grid by calling GetSnatchSearch with -1 and every text filter empty. Search
 * calls it again with the name, product name and two start/end text pairs. Edit and Detail put the
 * selected ids from CheckedIDS into their PageFlow URL. Delete first checks the ids, then removes
 * those rows and reloads the unfiltered list.
 */
#region using
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BrineRio.Web.UI;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Control;
using BrineRio.Config.Provider;
using Sample.Web.UI.Compatibility;
#endregion

namespace BrineRio.Admin
{
	public class Promotions_IndianaJones_Manage : AdminPage
	{
		protected ManageHeader PageHead;
		protected System.Web.UI.WebControls.Label lblAdminName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtStart01;
		protected System.Web.UI.WebControls.TextBox txtEnd01;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtProductName;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtStart02;
		protected System.Web.UI.WebControls.TextBox txtEnd02;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.LinkButton btnAdd;
		protected System.Web.UI.WebControls.LinkButton btnEdit;
		protected System.Web.UI.WebControls.LinkButton btnDel;
		protected System.Web.UI.WebControls.LinkButton btnDetail;
		protected BrineRio.Control.BrineRioGridView GridViewShow;
		protected System.Web.UI.WebControls.HiddenField CheckedIDS;
		protected System.Web.UI.WebControls.HiddenField PageIndex;
		protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
		protected System.Web.UI.UserControl Alert;
		protected System.Web.UI.UserControl PageBottom1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				BindData();
			}
		}

		#region 自定义方法
		private void BindData()
		{
			try
			{
				// This is the same search that btnSearch_Click runs, with all filters left empty.
				this.GridViewShow.DataSource =
					DatabaseProvider.GetInstance().GetSnatchSearch(
						-1, "", "", "", "", "", ""
					).DefaultView;
				this.GridViewShow.DataBind();
			}
			catch
			{
				utils.JsAlert(Resources.Resource.MsgErrInitFail);
			}
		}

		/// <summary>
		/// Returns true for null or empty input, and for a comma list whose non-blank trimmed items
		/// all pass IsInt32. So "4, 8" passes and "4;8" fails.
		/// </summary>
		private static bool IsIDList(string ids)
		{
			if (string.IsNullOrEmpty(ids)) return true;
			foreach (string id in ids.Split(','))
			{
				string item = id.Trim();
				if (item.Length > 0 && !utils.IsInt32(item)) return false;
			}
			return true;
		}

        #endregion

        #region 检索
        protected void btnSearch_Click(object sender, EventArgs e)
		{

			try
			{
				// Both name boxes are trimmed, but the four range boxes are passed exactly as
				// typed.
				this.GridViewShow.DataSource =
					DatabaseProvider.GetInstance().GetSnatchSearch(
						-1, txtName.Text.Trim(), txtProductName.Text.Trim(),
						txtStart01.Text, txtEnd01.Text, txtStart02.Text, txtEnd02.Text
					).DefaultView;
				this.GridViewShow.DataBind();
			}
			catch
			{
				utils.JsAlert(Resources.Resource.MsgErrSearchFail);
			}
		}
		#endregion

		#region 新增，删除，修改及详细
		protected void btnAdd_Click(object sender, EventArgs e)
		{
            Response.Redirect(Resources.PageFlow.Promotions_IndianaJones_Manage_AddPage);
		}

		protected void btnEdit_Click(object sender, System.EventArgs e)
		{
			string strTableIDs = this.CheckedIDS.Value;
			// String.Replace swaps every "{0}" in the template for the raw CheckedIDS value.
			Response.Redirect(
				Resources.PageFlow.Promotions_IndianaJones_Manage_EditPage.Replace("{0}", strTableIDs)
			);
		}

		protected void btnDel_Click(object sender, EventArgs e)
		{
			try
			{
				string strTableIDs = this.CheckedIDS.Value;
				if (!IsIDList(strTableIDs))
				{
					utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
					return;
				}
				// After the delete, BindData reloads the unfiltered list, so any search filters in
				// force are dropped.
				DatabaseProvider.GetInstance().DelForID("Web_Snatch", strTableIDs);
				BindData();
			}
			catch
			{
				utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
			}
		}

		protected void btnDetail_Click(object sender, System.EventArgs e)
		{
			string strTableIDs = this.CheckedIDS.Value;
			// This works like edit: every "{0}" in the detail template is replaced by the selected
			// ids.
			Response.Redirect(
				Resources.PageFlow.Promotions_IndianaJones_Manage_DetailPage.Replace("{0}", strTableIDs)
			);
		}

		#endregion
	}
}
