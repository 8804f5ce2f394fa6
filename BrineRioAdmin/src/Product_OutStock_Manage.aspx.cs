/*
 * Lists out-stock records in a grid, highest ID first, and filters them by name, user name, two
 * date ranges and a yes/no flag. It also acts on the rows checked in the CheckedIDS hidden field.
 * Delete and the stock-log redirect pass those ids through FilterIdList, while edit forwards the
 * field as it is. The yes/no dropdown is filled in code, on the first load only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Web.UI;
using Resources;


namespace BrineRio.Admin
{
    public partial class Product_OutStock_Manage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetOutStock().DefaultView;
            dv.Sort = "ID DESC";
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();

            // The calls run in index order 0, 1, 2 and give the values -1 (all, selected), 0 (no)
            // and 1 (yes); running them on postbacks as well would add the items again.
            BindDDL(ddlIsDeal, 0, Resource.SelectAll, "-1", true);
            BindDDL(ddlIsDeal, 1, Resource.No, "0", false);
            BindDDL(ddlIsDeal, 2, Resource.Yes, "1", false);
        }
        /// <summary>
        /// Inserts at ddlindex, so each call must use an index no larger than the current item
        /// count.
        /// </summary>
        private void BindDDL(DropDownList ddl, int ddlindex, string ddlText, string ddlValue, bool ddlselectstatus)
        {
            ddl.Items.Insert(ddlindex, ddlText);
            ddl.Items[ddlindex].Value = ddlValue;
            if (ddlselectstatus) ddl.SelectedIndex = ddlindex;
        }
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            Response.Redirect("Product_OutStock_Operate.aspx?id=" + CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            string s = FilterIdList(CheckedIDS.Value);
            DatabaseProvider.GetInstance().DeleteOutStock(s);
            RecordAdminLog("Del", "ID={" + s + "}");

            this.GridViewShow.DeleteDataView(s);
            this.GridViewShow.ReBind();
        }

        protected void btnInStock_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            string ids = FilterIdList(CheckedIDS.Value);
            // Returns without a redirect when no valid id is checked or when no row comes back.
            if (ids == "") return;
            dt = DatabaseProvider.GetInstance().GetOutStockByID(ids);
            if (dt.Rows.Count == 0) return;
            // Only the first returned row's productid and Count are sent, even when several ids
            // are checked.
            Response.Redirect("Product_StockLog_Operate.aspx?productid=" + dt.Rows[0]["productid"].ToString() + "&count=" + dt.Rows[0]["Count"].ToString());
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string Name = utils.CheckStr(txtName.Text);
            string UserName = utils.CheckStr(txtUserName.Text);
            string StartDate = utils.CheckStr(txtStartDate.Text);
            string EndDate = utils.CheckStr(txtEndDate.Text);
            string SLatestDate = utils.CheckStr(txtSLatestDate.Text);
            string ELatestDate = utils.CheckStr(txtELatestDate.Text);
            // Read straight from the list: -1, 0 or 1, as set by BindDDL.
            string isdeal = ddlIsDeal.SelectedValue;

            DataView dv = DatabaseProvider.GetInstance().GetOutStockSearch(Name, UserName, StartDate, EndDate, SLatestDate, ELatestDate, isdeal).DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }
        public string FormatIsOut(string status)
        {
            string str = string.Empty;
            // "0" maps to No, and every other value, empty or null included, maps to Yes.
            if (status == "0") str = Resource.No;
            else str = Resource.Yes;
            return str;
        }

        /// <summary>
        /// Keeps the comma-separated parts that parse as a long, so "3,x, 5" gives "3,5" and null
        /// gives an empty string.
        /// </summary>
        private static string FilterIdList(string value)
        {
            List<string> ids = new List<string>();
            foreach (string part in (value ?? string.Empty).Split(','))
            {
                long id;
                if (long.TryParse(part.Trim(), out id)) ids.Add(id.ToString());
            }
            return string.Join(",", ids.ToArray());
        }
    }
}
