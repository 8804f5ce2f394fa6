/*
 * Shows rows from GetBrowserList for the guid in the request, lets an admin narrow them by number,
 * name, category and date range, and deletes the rows checked in the grid. Page_Load sets guid on
 * every request, and binds the grid and the category list only on the first load. Ids for deletion
 * come from the CheckedIDS hidden field and pass through FilterIdList before use.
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
    public partial class Product_Browser_List : AdminPage
    {
        /// <summary>
        /// Not kept between requests, so Page_Load must set it before the click handlers read it.
        /// </summary>
        private string guid = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            guid = utils.BrineRioRequest("guid");
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetBrowserList(guid).DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();

            DataTable dt = DatabaseProvider.GetInstance().GetCategoryAll();
            // ChangeDDLShowType reads each item's level from the row at the same index, so the row
            // order set here becomes the list order.
            dt = utils.OrderData(dt, false, false);
            ChangeDDLShowType(ddlCategoryId, dt, 0);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string number = utils.CheckStr(txtNumber.Text);
            string name = utils.CheckStr(txtName.Text);
            string ddlcategoryid = utils.CheckStr(ddlCategoryId.SelectedValue);
            string startdate = utils.CheckStr(txtStartDate.Text);
            string enddate = utils.CheckStr(txtEndDate.Text);

            DataView dv = DatabaseProvider.GetInstance().GetBrowserListSearch(guid, number, name, ddlcategoryid, startdate, enddate).DefaultView;

            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ids = FilterIdList(CheckedIDS.Value);
            DatabaseProvider.GetInstance().DeleteBrowserList(ids);
            RecordAdminLog("Del", "ID={" + ids + "}");
            this.GridViewShow.DeleteDataView(ids);
            this.GridViewShow.ReBind();
        }

        /// <summary>
        /// Keeps the comma-separated parts that parse as a long, so " 12, abc,+7" gives "12,7";
        /// null or all-invalid input gives an empty string, and duplicates stay.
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



        private void ChangeDDLShowType(DropDownList ddl, DataTable dt, int categoryid)
        {
            ddl.DataSource = dt;
            ddl.DataTextField = "name";
            ddl.DataValueField = "id";
            ddl.DataBind();
            for (int i = 0; i < ddl.Items.Count; i++)
            {
                // A level 3 category "Tea" gets two ┉ and then a ┝, showing "┝┉┉Tea"; level 1
                // shows "┝Tea"; level 0 is unchanged.
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                {
                    for (int j = 1; j < int.Parse(dt.Rows[i]["level"].ToString()); j++)
                    {
                        ddl.Items[i].Text = "┉" + ddl.Items[i].Text;
                    }
                }
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 0)
                {
                    ddl.Items[i].Text = "┝" + ddl.Items[i].Text;
                }
                if (int.Parse(ddl.Items[i].Value) == categoryid)
                {
                    ddl.SelectedIndex = i;
                }
            }
            // Added after the loop so that item indexes still match table rows; its empty value is
            // what the search receives when no category is chosen.
            ddl.Items.Insert(0, Resource.SelectAll);
            ddl.Items[0].Value = "";
        }
    }
}
