/*
 * Greeting-card admin list that fills its grid from GetGreetingCardSearch, filtered by the name in
 * txtName. Add and edit both redirect to the same operate page, and edit appends the checked id as
 * "?id=". Delete removes rows from Web_GreetingCard by the checked ids and rebinds. Each failure
 * shows a localized message through utils.JsAlert instead of raising an error.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using Resources;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Promotions_GreetingCard_Manage : AdminPage
    {
        /// <summary>
        /// Add and edit share one page; only the id query value that edit appends tells them apart.
        /// </summary>
        private const string strAddPage = "Promotions_GreetingCard_Operate.aspx";
        private const string strEditPage = "Promotions_GreetingCard_Operate.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            try
            {
                // BindData uses the current text box value, so a rebind after a delete keeps the
                // active name filter.
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetGreetingCardSearch(-1, txtName.Text.Trim()).DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                utils.JsAlert(Resource.MsgErrInitFail);
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string strSearch = string.Empty;
            strSearch = txtName.Text.Trim();
            // Single quotes are doubled before searching, so "it's" becomes "it''s".
            strSearch = strSearch.Replace("'", "''");
            try
            {
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetGreetingCardSearch(-1, strSearch).DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                utils.JsAlert(Resource.MsgErrSearchFail);
            }
        }


        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect(strAddPage);
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // CheckedIDS is passed through as is, so the operate page receives whatever the client
            // placed in it.
            Response.Redirect(strEditPage + "?id=" + CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {

            try
            {
                string strCheckedIDS = CheckedIDS.Value;
                // Deletion goes through the generic DelForID with the table name, and the grid is
                // rebound only if it succeeds.
                DatabaseProvider.GetInstance().DelForID("Web_GreetingCard", strCheckedIDS);
                BindData();
            }
            catch
            {
                utils.JsAlert(Resource.MsgErrDeleteFail);
            }
        }
    }
}
