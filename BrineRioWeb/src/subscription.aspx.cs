/*
 * Handles subscribe and unsubscribe requests. The "act" value "insert" adds a subscription when no
 * matching record exists, and "delete" removes the first matching one. Each outcome is reported
 * with an alert. Matches are looked up with a Subscription built from the username, email and
 * category id in the request.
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
using BrineRio.Entity;

namespace BrineRio.Web
{
    public class subscription : BrineRio.Web.UI.TplPage
    {
        public subscription()
        {
            string act = utils.BrineRioRequest("act", "1");
            if (act == "insert")
            {
                RecordInfo();
            }
            if (act == "delete")
            {
                DeleteInfo();
            }

        }

        private void DeleteInfo()
        {
            DataTable _dt = DatabaseProvider.GetInstance().GetSubscriptionByInfo(GetInfo());
            if (_dt.Rows.Count != 0)
            {
                // Only the first matching row's id is deleted, even if several rows match.
                DatabaseProvider.GetInstance().DeleteSubscription(_dt.Rows[0]["id"].ToString());
                utils.JsAlert("退订成功！");
            }
            else
            {
                utils.JsAlert("没有关于该信息的任何订阅记录！");
            }
        }

        private void RecordInfo()
        {
            DataTable _dt = DatabaseProvider.GetInstance().GetSubscriptionByInfo(GetInfo());
            if (_dt.Rows.Count == 0)
            {
                // GetInfo runs again here, so the inserted object is a new one whose Date is taken
                // a moment after the lookup's.
                DatabaseProvider.GetInstance().InsertSubscription(GetInfo());
                utils.JsAlert("订阅成功！");
            }
            else
            {
                utils.JsAlert("已有该信息的订阅记录，请不要重复添加！");
            }
        }

        private Subscription GetInfo()
        {
            string username = utils.BrineRioRequest("username", "1");
            string email = utils.BrineRioRequest("email", "1");
            string subscriptioncategoryid = utils.BrineRioRequest("subscriptioncategoryid", "1");
            Subscription subscription = new Subscription();
            subscription.UserName = username;
            subscription.Email = email;
            // A category id that is not an integer makes int.Parse throw.
            subscription.SubscriptionCategoryID = int.Parse(subscriptioncategoryid);
            subscription.Date = System.DateTime.Now;
            // New subscriptions start with Status 0 and the current server time.
            subscription.Status = 0;
            return subscription;
        }
    }
}
