/*
 * Shows one article review's title and content read-only and lets an administrator edit its
 * remark. BindData loads the review by the id in the query string on first load and keeps that id
 * in the CheckedIDS hidden field. The submit handler updates only the remark for that id, logs it
 * and returns to the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Resources;
using BrineRio.Common;

using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public class Article_ArticleReview_Operate : AdminPage, System.Web.SessionState.IRequiresSessionState
    {
        protected Label lblAdd;
        protected HyperLink lkReturn;
        protected Label Label1;
        protected Label lblTitle;
        protected Label Label2;
        protected Label lblContent;
        protected Label Label3;
        protected TextBox txtRemark;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator revRemark;
        protected Button btnAddSubmit;
        protected HtmlInputReset iptReset;
        protected Button btnReturn;
        protected Panel PanelShow;
        protected UserControl PageBottom1;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected HtmlForm form1;

        string strRequestID = "";//ArticleReview编号

        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        /// <summary>
        ///  页面首次加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            lkReturn.NavigateUrl = PageFlow.Article_ArticleReview_Operate_Return;
            // Binding only on the first load keeps the remark the user typed when the submit
            // postback arrives.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 要修改的评论信息绑定
        /// </summary>
        private void BindData()
        {
            DataTable theDataTable = null;
            try
            {
                // A missing id throws here, and the catch leaves CheckedIDS empty; an id with no
                // matching review fails on Rows[0] the same way.
                strRequestID = Request.QueryString["id"].ToString();
                if (utils.IsInt32(strRequestID))
                {
                    // Searches by id with every other filter argument blank or -1 and takes the
                    // first row as the review.
                    theDataTable = DatabaseProvider.GetInstance().GetArticleReviewSearch(Convert.ToInt64(strRequestID), "", "", "", "", "", "", "", "","", -1, -1);
                    lblTitle.Text = theDataTable.Rows[0]["Title"].ToString();
                    lblContent.Text = theDataTable.Rows[0]["Content"].ToString();
                    txtRemark.Text = theDataTable.Rows[0]["Remark"].ToString();
                }
            }
            catch
            {
                strRequestID = "";
            }             

            CheckedIDS.Value = strRequestID;
        }

        /// <summary>
        /// 点击修改按钮，修改回复信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // If the update throws, for example with an empty CheckedIDS, the remark error
                // alert is shown and the method stops before logging.
                DatabaseProvider.GetInstance().UpdateArticleReviewRemark(CheckedIDS.Value.Trim(),txtRemark.Text.Trim());
            }
            catch
            {
                utils.JsAlert(Resource.ArticleRemarkError);
                return;
            }

            try
            {
                // Reached only after the remark update succeeded.
                RecordAdminLog("Add", "ID={" + CheckedIDS.Value.Trim() + "}");
                // Response.Redirect ends the response by throwing ThreadAbortException; the empty
                // catch also swallows any failure from RecordAdminLog, in which case the redirect
                // is never reached.
                Response.Redirect(PageFlow.Article_ArticleReview_Operate_Return);
            }
            catch { }
        }
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            Response.Redirect(PageFlow.Article_ArticleReview_Operate_Return);
        }
    }
}
