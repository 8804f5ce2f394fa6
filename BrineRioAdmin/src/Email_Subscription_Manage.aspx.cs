/*
 * Manages mail subscriptions for logged-in admins: it lists them with category and status filters,
 * runs searches, and changes the rows checked in CheckedIDS. Confirm sends a mail through the
 * Subscription send provider for each checked row whose status is 0, then sets every checked row
 * to status 1. Cancel sets status 2, and delete removes the rows. Each action writes an admin log
 * entry with the id list and rebinds the unfiltered grid and both drop-downs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.EmailSend;

namespace BrineRio.Admin
{
    #region 订阅管理 Subscription
    /// <summary>
    /// 邮件订阅后台管理页面
    /// </summary>
    public partial class Email_Subscription_Manage : BrineRio.Web.UI.AdminPage
    {
        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            base.IsLogin();

            if (!this.IsPostBack)
            {
                this.BindData();
            }
        }
        #endregion

        #region BindData
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetSubscription().DefaultView;

            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();

            
            dv = DatabaseProvider.GetInstance().GetSubscriptionCategory().DefaultView;
            // The all-categories choice uses value 0, which btnSearch passes on as the category
            // id.
            utils.BindSelect(ddlCategoryID, dv, Resources.Resource.SelectAll, "0");

            dv = DatabaseProvider.GetInstance().GetMenuByCode("SubscriptionStatus").DefaultView;
            // Status choices come from the SubscriptionStatus menu, with the name column as text
            // and code as value; the all-choice uses '5', which search passes on as the status.
            utils.BindSelect(ddlStatus, dv, Resources.Resource.SelectAll, "5", "name", "code");
        }
        #endregion

        #region btnConfirm_Click
        /// <summary>
        /// 确认订阅的邮箱地址以及发送确认邮件
        /// </summary>
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            // One query loads every checked row, so the status can be tested per row before the
            // bulk update below.
            DataTable dt=DatabaseProvider.GetInstance().GetSubscriptionByID(CheckedIDS.Value);
            for (int i = 0; i < dt.Rows.Count; i++)
            {               
                //状态检查
                if (dt.Rows[i]["status"].ToString() == "0")
                {
                    ISendProvider sendMail = MailSend.GetInstance("Subscription");
                    // The parameters are the subscription id followed by '9', handed with the
                    // default mail config to ProcessMailContent.
                    string[] param = { dt.Rows[i]["id"].ToString(), "9" };

                    sendMail.ProcessMailContent(param,DatabaseProvider.GetInstance().GetEmailConfigDefault());
                }
            }

            // Status 1 is set for all checked ids, including rows that were not at status 0 and so
            // got no mail.
            DatabaseProvider.GetInstance().UpdateSubscriptionStatus(CheckedIDS.Value, "1");
            this.RecordAdminLog("Confirm", "ID={" + CheckedIDS.Value + "}");  //记录日志
            BindData();
        }
        #endregion

        #region btnCancel_Click
        /// <summary>
        /// 取消订阅
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel changes only the status to 2 and sends no mail.
            DatabaseProvider.GetInstance().UpdateSubscriptionStatus(CheckedIDS.Value, "2");
            this.RecordAdminLog("Cancel", "ID={" + CheckedIDS.Value + "}");  //记录日志
            BindData();
        }
        #endregion

        #region btnDel_Click
        /// <summary>
        /// 删除不合适的订阅信息
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string IDS = CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteSubscription(IDS);
            this.RecordAdminLog("Del", "ID={" + IDS + "}");  //记录日志
            BindData();

        }
        #endregion

        #region btnSearch_Click
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string email = utils.CheckStr(txtEmail.Text);
            string userName = utils.CheckStr(txtUserName.Text);
            string categoryId = ddlCategoryID.SelectedValue.ToString();
            string status = ddlStatus.SelectedValue.ToString();

            DataView dv=DatabaseProvider.GetInstance().GetSubscriptionSearch( email, userName, categoryId, status).DefaultView;

            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }
        #endregion
    }
    #endregion

}
