/*
 * Member statistics report with a two-step flow. The search form (user group and sex dropdowns
 * plus a date range) is filled on first load. btnConfirm_Click then hides the form, runs
 * GetMemberReport and shows the result grid with the total member count. The result table is kept
 * in ViewState so btnExPort_Click can later filter it to the checked IDs in a second grid.
 * btnExportTrue_Click sends the table HTML posted back in hfTableContent as an Excel download.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Resources;
using System.Text;

using BrineRio.Common;
using BrineRio.Web.UI;
using BrineRio.Data;

namespace BrineRio.Admin
{
    public partial class Report_MemberCount_Count : BrineRio.Web.UI.AdminPage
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
            Common.utils.BindSelect(ddlUserGroup, dv, Resources.Resource.SelectAll, "");

            // The sex choices are the menu entries looked up by the code "Sex".
            dv = DatabaseProvider.GetInstance().GetMenuByCode("Sex").DefaultView;
            Common.utils.BindSelect(ddlUserSex, dv, Resources.Resource.SelectAll, "", "Name", "CODE");
        }


        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            search.Visible = false;
            Result.Visible = true;
            bottom.Visible = true;
            string start = txtStartDate.Text;
            string end;
            // A given end date is moved to the last second of that day (plus one day, minus one
            // second), so records on the end date itself are included. The result is formatted
            // with the culture's "G" pattern. Text that is not a date throws, and an empty end
            // date is passed on empty.
            if (txtEndDate.Text != string.Empty)
            {
                DateTime d = Convert.ToDateTime(txtEndDate.Text);
                d = d.AddDays(1).AddSeconds(-1);
                end = d.ToString("G");
            }
            else
                end = txtEndDate.Text;
            

            string strSex = ddlUserSex.SelectedValue;
            string strGroupID = ddlUserGroup.SelectedValue;
            lblSex.Text = ddlUserSex.SelectedItem.Text;
            lblUserGroupID.Text = ddlUserGroup.SelectedItem.Text;
            
            // The total member count, shown as text in lblTotalCount.
            string result = DatabaseProvider.GetInstance().GetUserCount();
            DataTable tbl;
            if (result == "0")
            {
                tbl = new DataTable();
                tbl.Columns.Add("ID");
                tbl.Columns.Add("AreaName");
                tbl.Columns.Add("TotalCount");
                tbl.Columns.Add("UserPercent");
            }
            tbl = DatabaseProvider.GetInstance().GetMemberReport(strSex, strGroupID, start, end);
            // Stored in ViewState so btnExPort_Click can reuse the table on a later postback
            // without querying again; the whole DataTable is serialized into the page.
            this.ViewState["Result"] = tbl;
            GridViewShow.DataSource = tbl.DefaultView;
            GridViewShow.DataBind();
            lblTotalCount.Text = result;
        }

        protected void btnExPort_Click(object sender, EventArgs e)
        {
            DataTable tbl = (DataTable)this.ViewState["Result"];
            DataView dv = tbl.DefaultView;
            List<string> idList = new List<string>();
            // Only entries that parse as long are kept, so " 3, x,7" gives the filter "ID
            // IN(3,7)". When no ID is valid, the filter "1 = 0" shows an empty grid instead of
            // every row.
            foreach (string id in CheckedIDS.Value.Split(','))
            {
                long n;
                if (long.TryParse(id.Trim(), out n))
                    idList.Add(n.ToString());
            }
            dv.RowFilter = idList.Count > 0 ? " ID IN(" + string.Join(",", idList.ToArray()) + ")" : "1 = 0";
            this.BrineRioGridView1.DataSource = dv;
            this.BrineRioGridView1.DataBind();
            // Switches to the selection grid and hides the full result grid.
            this.middle.Visible = true;
            this.middle1.Visible = false;

            GridViewShow.Visible = false;
            middle2.Visible = true;
        }

        protected void btnReCount_Click(object sender, EventArgs e)
        {
            Response.Redirect("Report_MemberCount_Count.aspx");
        }

        protected void btnCountSummary_Click(object sender, EventArgs e)
        {
            Response.Redirect("Report_Member_Count.aspx");
        }

        protected void btnExportTrue_Click(object sender, EventArgs e)
        {
            Response.Clear();

            // Encoding.Default is the server's system code page, not UTF-8.
            Response.ContentEncoding = System.Text.Encoding.Default;

            Response.ContentType = "Application/ms-excel";

            // The file name carries the current date as yyyyMMdd and an .xls extension, while the
            // body is the HTML text posted back in hfTableContent.
            Response.AppendHeader("Content-Disposition", "attachment;filename=\"Export_MemberReport_" + DateTime.Now.ToString("yyyyMMdd") + ".xls\"");

            // Replaces 25%-wide cells with a fixed 160px width and strips "DISPLAY: none" so
            // hidden parts appear in the file. The matches are case-sensitive, so only these
            // uppercase spellings change.
            string hfValue = hfTableContent.Value.Replace("WIDTH: 25%", "width: 160px");
            hfValue = hfValue.Replace("DISPLAY: none", "");

            Response.Write(hfValue);
            Response.Flush();
            Response.Close();
            // Ends the request so no page markup follows the file content.
            Response.End();
        }

    }
}
