/*
 * Adds a product type, or renames one when the query string carries a numeric id. On the first
 * request Page_Load fills the name box from the type list. Page_Load sets the id again on the save
 * postback, so btnSave_Click knows whether to insert or edit.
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
	/// 商品类型的添加与修改（修改时带 id），从 Product_ProductType_Manage 进入
	/// </summary>
	public class Product_ProductType_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtName;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack && id != "")
			{
				// The id is an integer string at this point, so it can go straight into the
				// DataTable.Select filter; an unknown id gives no rows.
				DataRow[] rows = DatabaseProvider.GetInstance().GetProductType().Select("ID = " + id);
				if (rows.Length == 0) { utils.ShowFail(Resources.Resource.ReturnList, "Product_ProductType_Manage.aspx"); return; }
				txtName.Text = rows[0]["Name"].ToString();
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtName.Text.Trim() == "")
			{
				utils.JsAlert("请输入类型名称！");
				return;
			}
			ProductType info = new ProductType();
			info.Name = txtName.Text.Trim();
			if (id == "")
			{
				// 新类型排在最后（列表按 OrderID 顺序）
				info.OrderId = DbHelper.GetMaxID("OrderID", "Web_ProductType") + 1;
				DatabaseProvider.GetInstance().InsertProductType(info);
				// The new row's ID is looked up after the insert only so it can be written into
				// the admin log.
				RecordAdminLog("Add", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_ProductType") + "}");
				utils.ShowSuccess(Resources.Resource.GoOnADD, "Product_ProductType_Operate.aspx", Resources.Resource.ReturnList, "Product_ProductType_Manage.aspx");
			}
			else
			{
				DatabaseProvider.GetInstance().EditProductType(info, id);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "Product_ProductType_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "Product_ProductType_Manage.aspx");
			}
		}
	}
}
