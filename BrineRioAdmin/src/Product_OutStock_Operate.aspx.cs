/*
 * Shows one out-of-stock registration and lets an admin record whether it has been handled.
 * Page_Load runs on every request, including the save postback, so it re-reads the id and the
 * record before btnSave_Click uses that id. The labels are filled only on the first request, and
 * btnSave_Click writes the handled flag, the remark, the current admin and the current time back
 * to that record.
 */
using System;
using System.Data;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Admin
{
	/// <summary>
	/// 缺货登记的查看与处理（带 id），从 Product_OutStock_Manage 的编辑进入
	/// </summary>
	public partial class Product_OutStock_Operate : BrineRio.Web.UI.AdminPage
	{
		private const string strReturnPage = "Product_OutStock_Manage.aspx";
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			// Rewriting the parsed number normalises the id, so "007" becomes "7", and anything
			// that is not a single integer becomes "" and never reaches the query.
			int n;
			// 列表里勾选了多条时 id 不是一个数字
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			DataTable dt = id == "" ? null : DatabaseProvider.GetInstance().GetOutStockByID(id);
			if (dt == null || dt.Rows.Count == 0)
			{
				utils.ShowFail(new string[] { Resources.Resource.ReturnList, strReturnPage }, "请选择一条缺货登记！");
				return;
			}
			if (!IsPostBack)
			{
				DataRow dr = dt.Rows[0];
				lblProductName.Text = Server.HtmlEncode(dr["ProductName"].ToString());
				lblCount.Text = dr["Count"].ToString();
				lblUserName.Text = Server.HtmlEncode(dr["UserName"].ToString());
				lblTrueName.Text = Server.HtmlEncode(dr["TrueName"].ToString());
				lblTelephone.Text = Server.HtmlEncode(dr["Telephone"].ToString());
				lblEmail.Text = Server.HtmlEncode(dr["Email"].ToString());
				lblAddress.Text = Server.HtmlEncode(dr["Address"].ToString());
				// A null date comes back as DBNull rather than DateTime, so the label stays empty
				// instead of failing the cast.
				lblLatestDate.Text = dr["LatestDate"] is DateTime ? ((DateTime)dr["LatestDate"]).ToString("yyyy-MM-dd") : "";
				lblRemark.Text = Server.HtmlEncode(dr["Remark"].ToString());
				lblDeal.Text = dr["DealName"].ToString() + " " + dr["DealDate"].ToString();
				cbIsDeal.Checked = dr["IsDeal"].ToString() == "1";
				txtDealRemark.Text = dr["DealRemark"].ToString();
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			OutStock info = new OutStock();
			info.IsDeal = cbIsDeal.Checked ? 1 : 0;
			info.DealDate = DateTime.Now;
			info.DealName = LoginID;
			info.DealRemark = txtDealRemark.Text.Trim();
			DatabaseProvider.GetInstance().EditOutStock(info, id);
			RecordAdminLog("Edit", "ID={" + id + "}");
			utils.ShowSuccess(Resources.Resource.GoOnEdit, "Product_OutStock_Operate.aspx?id=" + id, Resources.Resource.ReturnList, strReturnPage);
		}
	}
}
