/*
 * Shows one article review belonging to the signed-in member, read-only. Page_Load rejects a
 * non-empty "id" query value that is not a 32-bit integer with a localized alert, and on the first
 * request calls InitPage. InitPage looks the review up by id and fills the labels only when the
 * row's UserName matches LoginID, ignoring case. The hidden labels lblParam, lblPass, lblNoPass,
 * lblReview and lblNoReview hold message text that the code copies from, not values it shows. The
 * return button goes back to the manage page.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
namespace BrineRio.NewMember
{
    public class User_ArticleReview_View : BrineRio.Web.UI.MemberPage
    {
        const string strReturnPage = "User_ArticleReview_Manage.aspx";
        protected Label lblUserName;
        protected Label lblTitle;
        protected BrineRio.Control.LevelCtrl lcStar;
        protected Label lblDate;
        protected Label lblContent;
        protected Label lblIsPass;
        protected Label lblIsRemark;
        protected Label lblRemarkDate;
        protected Label lblRemark;
        protected Label lblIP;
        protected Button btnReturn;
        protected Label lblParam;
        protected Label lblPass;
        protected Label lblNoPass;
        protected Label lblNoReview;
        protected Label lblReview;

        protected void Page_Load(object sender, EventArgs e)
        {

            // An absent or empty id leaves isVali true, so the request reaches InitPage, which
            // copes with the missing value there.
            bool isVali = true;
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                if (!utils.IsInt32(Request.QueryString["id"]))
                {
                    isVali = false;
                }
            }
            if (!isVali)
            {
                utils.JsAlert(base.transJsContent(lblParam.Text));
            }
            else
            {
                // Only the first request queries the database; a postback from the return button
                // skips it.
                if (!IsPostBack)
                {
                    InitPage();
                }
            }
        }

        private void InitPage()
        {
            string id = "";
            try
            {
                // When "id" is missing, the indexer returns null and ToString throws; the empty
                // catch below swallows it and the labels stay blank.
                id = this.Page.Request.QueryString["id"].ToString();

                if (utils.IsInt32(id))
                {
                    // Only the id criterion is supplied; the other search arguments are passed as
                    // empty strings and -1.
                    DataTable dt = DatabaseProvider.GetInstance().GetArticleReviewSearch(Convert.ToInt32(id), "", "", "", "", "", "", "", "", "", -1, -1);
                    // If there is no row or another member owns it, no label is filled and no
                    // message is shown.
                    if (dt != null && dt.Rows.Count > 0 && string.Equals(dt.Rows[0]["UserName"].ToString(), LoginID, StringComparison.OrdinalIgnoreCase))
                    {
                        DataRow dr = dt.Rows[0];
                        this.lblUserName.Text = dr["UserName"].ToString();
                        // Title and Content are HTML-encoded before display; the other columns are
                        // assigned as they come.
                        this.lblTitle.Text = Server.HtmlEncode(dr["Title"].ToString());

                        // A Star value that does not parse, including DBNull, which gives "" from
                        // ToString, shows as 0.
                        if (utils.IsInt32(dr["Star"].ToString())) this.lcStar.Value = Convert.ToInt32(dr["Star"].ToString()); else this.lcStar.Value = 0;

                        this.lblDate.Text = dr["Date"].ToString();
                        this.lblContent.Text = Server.HtmlEncode(dr["Content"].ToString());

                        // A flag counts as set only when its text is exactly "1"; "0", empty or
                        // any other value picks the negative message.
                        if (dr["IsPass"].ToString() == "1") this.lblIsPass.Text = base.transJsContent(lblPass.Text); else this.lblIsPass.Text = base.transJsContent(lblNoPass.Text);
                        if (dr["IsRemark"].ToString() == "1") this.lblIsRemark.Text = base.transJsContent(lblReview.Text); else this.lblIsRemark.Text = base.transJsContent(lblNoReview.Text);
                        this.lblRemarkDate.Text = dr["RemarkDate"].ToString();
                        this.lblRemark.Text = dr["Remark"].ToString();
                        this.lblIP.Text = dr["IP"].ToString();

                    }
                }
            }
            catch
            {
            }
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            this.Response.Redirect(strReturnPage);
        }
    }


}
