/*
 * Runs a sales report filtered by user id, sex, group, city and date range, then lets the admin
 * narrow it to chosen rows and download them as an Excel file. The page moves through three views
 * by toggling panel visibility: the search form, the full result grid, and a selection grid ready
 * for export. The full result table is kept in ViewState, so the narrowing step can filter it
 * without another query; that step therefore depends on a search having run on this page. The
 * download writes HTML posted back in hfTableContent, not the grids themselves.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Report_Sale_Count : AdminPage
    {
        public string jsstr = "GetContent();";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetUserGroupAll().DefaultView;
            // Each dropdown gets a leading select-all item with an empty value, so an untouched
            // filter passes "" to GetReport.
            utils.BindSelect(this.ddlUserGroup, dv, Resources.Resource.SelectAll, "");
            dv = DatabaseProvider.GetInstance().GetAreaAll().DefaultView;
            utils.BindSelect(this.ddlCity, dv, Resources.Resource.SelectAll, "");
            dv = DatabaseProvider.GetInstance().GetMenuByCode("Sex").DefaultView;
            utils.BindSelect(this.ddlUserSex, dv, Resources.Resource.SelectAll, "", "Name", "CODE");
        }

        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            search.Visible = false;
            Result.Visible = true;
            bottom.Visible = true;
            string startdate = this.txtStartDate.Text;
            // Adding 1439 minutes (23h59m) makes a plain date entry cover the whole day; an empty
            // end date stays empty.
            string enddate = this.txtEndDate.Text == string.Empty ? this.txtEndDate.Text : Convert.ToDateTime(this.txtEndDate.Text).AddMinutes(1439).ToString("G");
            string userAddress = ddlCity.SelectedValue;
            string userId = txtUserID.Text;
            string userSex = ddlUserSex.SelectedValue;
            string userGroup = ddlUserGroup.SelectedValue;
            // These labels repeat the chosen filter texts on the result view.
            lblSex.Text = ddlUserSex.SelectedItem.Text;
            lblUserCity.Text = ddlCity.SelectedItem.Text;
            lblUserGroupID.Text = ddlUserGroup.SelectedItem.Text;

            DataTable dtReport = DatabaseProvider.GetInstance().GetReport(userId, userSex, userGroup, userAddress, startdate, enddate);
            // ViewState stores the table in the page itself, so it survives the postback that
            // btnExPort_Click needs.
            ViewState["Result"] = dtReport;

            this.GridViewShow.DataSource = dtReport.DefaultView;
            this.GridViewShow.DataBind();

            decimal decaa = 0;
            for (int i = 0; i < dtReport.Rows.Count; i++)
            {
                // Every TotalPrice must parse as a decimal: rows of 12.50 and 7.50 give a total of
                // 20.00.
                decaa += decimal.Parse(dtReport.Rows[i]["TotalPrice"].ToString());
            }
            lblTotalPrice.Text = decaa.ToString();
        }

        protected void btnExPort_Click(object sender, EventArgs e)
        {
            // This relies on btnConfirm_Click having stored "Result"; otherwise the cast yields
            // null.
            DataTable dt = (DataTable)ViewState["Result"];
            DataView dv = dt.DefaultView;
            // With no selection the filter "1 = 0" matches nothing, so the grid is empty and the
            // total is 0; ids "3,7" give " ID IN(3,7)".
            dv.RowFilter = string.IsNullOrEmpty(this.CheckedIDS.Value.Trim()) ? "1 = 0" : " ID IN("+this.CheckedIDS.Value+")";
            decimal decaa = 0;
            for (int i = 0; i < dv.Count; i++)
            {
                decaa += decimal.Parse(dv[i]["TotalPrice"].ToString());
            }
            // The total is recomputed over the selected rows only.
            lblTotalPrice.Text = decaa.ToString();
            this.BrineRioGridView1.DataSource = dv;
            this.BrineRioGridView1.DataBind();
            // These switches hide the full grid and show the selection grid with its export
            // button.
            middle.Visible = true;
            middle1.Visible = false;
            GridViewShow.Visible = false;
            middle2.Visible = true;
        }

        protected void btnReCount_Click(object sender, EventArgs e)
        {
            // Redirecting reloads the page as a fresh request, which brings back the search form.
            Response.Redirect("Report_Sale_Count.aspx");
        }

        protected void btnExportTrue_Click(object sender, EventArgs e)
        {
            Response.Clear();
            // The server's default encoding is used for the file here.
            Response.ContentEncoding = System.Text.Encoding.Default;
            Response.ContentType = "Application/ms-excel";
            Response.AppendHeader("Content-Disposition", "attachment;filename=\"Export_MemberReport_" + DateTime.Now.ToString("yyyyMMdd") + ".xls\"");
            // Replace is case-sensitive, so only these exact uppercase spellings are rewritten,
            // and hidden parts become visible in the file.
            string tableExport = this.hfTableContent.Value.Replace("WIDTH: 25%", "width: 160px");
           
            tableExport = tableExport.Replace("DISPLAY: none", "");
            Response.Write(tableExport);
            Response.Flush();
            Response.Close();
            // Ending the response keeps the page's own markup out of the download.
            Response.End();            
        }
    }
}
