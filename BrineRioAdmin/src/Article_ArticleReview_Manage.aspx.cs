/*
 * Lists the reviews of one article in a grid for administrators and lets them filter, approve,
 * reject, delete or open the selected reviews. The article id is read from the request on the
 * first load and carried across postbacks in view state, so every later query is limited to that
 * article. BindData and btnSearch_Click both query through DatabaseProvider, taking the pass state
 * from the request's isPass value when present and otherwise from ddlIsPass. The action buttons
 * read the selected ids from the CheckedIDS hidden field, run the change, log it and rebind the
 * grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Data.SqlClient;
using BrineRio.Web.UI;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;

//点评list管理
namespace BrineRio.Admin
{
    public class Article_ArticleReview_Manage : AdminPage, IRequiresSessionState
    {
        protected ManageHeader PageHead;
        protected Label lblAdminName;
        protected TextBox txtTitle;
        protected Label Label1;
        protected TextBox txtUsername;
        protected Label Label2;
        protected TextBox txtContent;
        protected Label Label3;
        protected BrineRio.Control.IpBox txtIp;
        protected Label Label4;
        protected TextBox txtReviewStart;
        protected TextBox txtReviewEnd;
        protected Label Label5;
        protected DropDownList ddlIsPass;
        protected Label Label7;
        protected TextBox txtReplyStart;
        protected TextBox txtReplyEnd;
        protected Label Label6;
        protected DropDownList ddlIsRemark;
        protected Button btnSearch;
        protected LinkButton btnView;
        protected LinkButton btnEdit;
        protected LinkButton btnPass;
        protected LinkButton btnUnPass;
        protected LinkButton btnDel;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected UserControl PageBottom;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected HtmlForm form1;

        /// <summary>
        /// A new page instance is built for each request, so this field starts empty every time and
        /// Page_Load must refill it before any click handler runs; in the page lifecycle, Page_Load
        /// runs before postback events.
        /// </summary>
        private string strArticleID="";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                strArticleID = utils.BrineRioRequest("ArticleID");
                // The field is lost at the end of the request, so the id is kept in view state for
                // the postbacks that follow.
                ViewState["ArticleID"] = strArticleID;
                BindData();
            }
            else
            {
                // If the view state entry is missing, the queries run with an empty article id.
                strArticleID = ViewState["ArticleID"] == null ? "" : (string)ViewState["ArticleID"];
            }
        }

        private void BindData()
        {
            string strPass = string.Empty;
            // A value in the request takes precedence over the dropdown, so a link carrying isPass
            // fixes the pass filter even when the user changes ddlIsPass.
            strPass = utils.BrineRioRequest("isPass");
            if (strPass == "")
            {
                strPass = ddlIsPass.SelectedValue;
            }

            try
            {
                // Only the article id and pass state filter this query, because the text and date
                // filters are passed empty. A non-numeric pass value makes int.Parse throw, and
                // the catch below then leaves the grid unbound.
                DataTable dt = DatabaseProvider.GetInstance().GetArticleReviewSearch(-1, strArticleID, "", "", "", "",
                   "", "", "", "", int.Parse(strPass), -1);
                // Puts higher IDs first, and this takes effect because the grid is bound to
                // DefaultView below.
                dt.DefaultView.Sort = "ID Desc";

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A review whose IsRemark is "0" gets its RemarkDate cleared in the bound
                    // table, so the grid shows no reply date for it.
                    if (dt.Rows[i]["IsRemark"].ToString() == "0")
                    {
                        dt.Rows[i]["RemarkDate"] = DBNull.Value;
                    }
                }

                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {}
        }


        /// <summary>
        /// Maps "0" and "1" to resource texts and any other number to "". Convert.ToInt32 turns a
        /// null string into 0, but non-numeric text throws.
        /// </summary>
        public string FormatIsPassState(string strFlag)
        {
            int isPass = Convert.ToInt32(strFlag);
            if (isPass == 0) return Resources.Resource.IsPass_0;
            if (isPass == 1) return Resources.Resource.IsPass_1;
            return "";
        }

        /// <summary>
        /// Uses the same mapping as FormatIsPassState, applied to the remark flag and its resource
        /// texts.
        /// </summary>
        public string FormatIsRemarkState(string strFlag)
        {
            int isPass = Convert.ToInt32(strFlag);
            if (isPass == 0) return Resources.Resource.IsRemark_0;
            if (isPass == 1) return Resources.Resource.IsRemark_1;
            return "";
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string strPass = string.Empty;
            strPass = utils.BrineRioRequest("isPass");
            if (strPass == "")
            {
                strPass = ddlIsPass.SelectedValue;
            }
            try
            {
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetArticleReviewSearch(-1, strArticleID, txtTitle.Text.Trim(), txtUsername.Text.Trim(), txtContent.Text.Trim(),
                    txtIp.IP.Trim()=="0.0.0.0"? "" :txtIp.IP.Trim(), txtReviewStart.Text.Trim(), txtReviewEnd.Text.Trim(),txtReplyStart.Text.Trim(), txtReplyEnd.Text.Trim(),
                    Convert.ToInt32(strPass), Convert.ToInt32(ddlIsRemark.SelectedValue)).DefaultView;

                GridViewShow.DataBind();
            }
            catch
            {}
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // Sends the raw CheckedIDS string with the table name. If the delete throws, the
                // rebind and the log entry are both skipped.
                DatabaseProvider.GetInstance().DelForID("Web_ArticleReview", CheckedIDS.Value);
                BindData();
                RecordAdminLog("Del", "ID={" + CheckedIDS.Value + "}");
            }
            catch
            {
            }
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // Edit and View both go to the same remark page, with the selected ids substituted
                // for "{0}" in the configured URL.
                Response.Redirect(Resources.PageFlow.Article_ArticleReview_Manage_RemarkPage.Replace("{0}", CheckedIDS.Value));
            }
            catch
            {}
        }

        protected void btnPass_Click(object sender, EventArgs e)
        {
            try
            {
                // Marks the selected reviews as passed. The log entry is written before the
                // rebind, so a binding failure does not lose it.
                DatabaseProvider.GetInstance().SetArticleReviewPass(CheckedIDS.Value, true);
                RecordAdminLog("Pass", "ID={" + CheckedIDS.Value + "}");
                BindData();
            }
            catch
            { }
        }

        protected void btnUnPass_Click(object sender, EventArgs e)
        {
            try
            {
                // Works like btnPass_Click, but passes false to clear the pass state.
                DatabaseProvider.GetInstance().SetArticleReviewPass(CheckedIDS.Value, false);
                RecordAdminLog("UnPass", "ID={" + CheckedIDS.Value + "}");
                BindData();
            }
            catch
            { }
        }

        protected void btnView_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect(Resources.PageFlow.Article_ArticleReview_Manage_RemarkPage.Replace("{0}", CheckedIDS.Value));
            }
            catch
            {}
        }

        protected new DefaultProfile Profile
        {
            get
            {
                // Casts the context profile to DefaultProfile; the `new` modifier hides the base
                // page's Profile member.
                return (DefaultProfile)this.Context.Profile;
            }
        }

        protected new HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

    }
}
