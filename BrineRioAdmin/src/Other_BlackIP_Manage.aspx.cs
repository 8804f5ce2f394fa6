/*
 * Lists blocked IP entries in a grid for a logged-in administrator and filters them by IP and two
 * date ranges. Adding and editing happen on the separate operate page. The grid is filled from the
 * data provider on first load, after a delete and on each search. Selected row ids travel in the
 * CheckedIDS hidden field: edit passes them as the id query value, and delete passes them to the
 * provider and to the admin log.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Other_BlackIP_Manage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The login check runs on every request, postbacks included, before any data is read.
            IsLogin();
            // Button handlers rebind the grid themselves, so loading here only on the first
            // request avoids an extra query that they would overwrite.
            if (!IsPostBack)
            {
                BindData();
            }
        }
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetBlackIP().DefaultView;
            this.GridViewShow.DataSource = dv;
            this.GridViewShow.DataBind();
        }
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Other_BlackIP_Operate.aspx");
        }
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The hidden field's value is appended as it stands, so with nothing selected the id
            // value is empty.
            Response.Redirect("Other_BlackIP_Operate.aspx?id=" + this.CheckedIDS.Value);
        }
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string strIds = this.CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteBlackIP(strIds);
            RecordAdminLog("Del", "ID={" + strIds + "}");
            // Rebinding with the full list drops any search filter that was showing.
            BindData();
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Only the IP text passes through utils.CheckStr; the four date boxes go to the search
            // as raw strings, empty when left blank.
            string strIp = utils.CheckStr(this.txtUserName.Text);
            string strStartDate = this.txtStartDate.Text;
            string strEndDate = this.txtEndDate.Text;
            string strSetStartDate = this.txtStartDate2.Text;
            string strSetEndDate = this.txtEndDate2.Text;
            DataView dv = DatabaseProvider.GetInstance().GetBlackIPSearch(strIp, strStartDate, strEndDate, strSetStartDate, strSetEndDate).DefaultView;
            this.GridViewShow.DataSource = dv;
            this.GridViewShow.DataBind();
        }
    }
}
