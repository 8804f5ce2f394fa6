/*
 * Adds or edits a link entry with a name, an address, two type choices, an image source and a sort
 * order. Page_Load copies the stored values into the form on the first request that has a numeric
 * id. btnSave_Click rebuilds the whole record from the form, inserting it when there is no id and
 * editing it otherwise.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Admin
{
	/// <summary>
	/// 友情链接的添加与修改（修改时带 id）
	/// </summary>
	public class System_Link_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtName;
		protected TextBox txtHref;
		protected RadioButtonList rblType;
		protected RadioButtonList rblImgType;
		protected TextBox txtSrc;
		protected TextBox txtOrderID;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack && id != "")
			{
				DataTable dt = DatabaseProvider.GetInstance().GetLinkById(id);
				if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "System_Link_Manage.aspx"); return; }
				txtName.Text = dt.Rows[0]["Name"].ToString();
				txtHref.Text = dt.Rows[0]["Href"].ToString();
				rblType.SelectedValue = dt.Rows[0]["Type"].ToString();
				rblImgType.SelectedValue = dt.Rows[0]["ImgType"].ToString();
				txtSrc.Text = dt.Rows[0]["Src"].ToString();
				txtOrderID.Text = dt.Rows[0]["OrderID"].ToString();
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtName.Text.Trim() == "" || txtHref.Text.Trim() == "")
			{
				utils.JsAlert("请输入名称和网址！");
				return;
			}
			Link info = new Link();
			info.Name = txtName.Text.Trim();
			info.Href = txtHref.Text.Trim();
			// int.Parse needs a selected item with an integer value in each radio list; TryParse
			// is used only for the order box, which is typed by hand.
			info.Type = int.Parse(rblType.SelectedValue);
			info.ImgType = int.Parse(rblImgType.SelectedValue);
			info.Src = txtSrc.Text.Trim();
			// Description and Remark are not on this form, so they are written as empty strings on
			// both add and edit.
			info.Description = "";
			info.Remark = "";
			int order;
			info.OrderID = int.TryParse(txtOrderID.Text, out order) ? order : 0;
			if (id == "")
			{
				DatabaseProvider.GetInstance().InsertLink(info);
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "System_Link_Operate.aspx", Resources.Resource.ReturnList, "System_Link_Manage.aspx");
			}
			else
			{
				DatabaseProvider.GetInstance().EditLink(info, id);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "System_Link_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "System_Link_Manage.aspx");
			}
		}
	}
}
