/*
 * Serves a group-buy detail page and three small query answers. The "act" request value picks the
 * answer: current price, current count or status text is written and the response is ended. For
 * any other value the hit is recorded, and the page title and path are bound to the record given
 * by base.cid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Web
{
    public class groupbuy : BrineRio.Web.UI.TplPage
    {
        public string cid = string.Empty;
        public string titlewebname = string.Empty;
        public groupbuy()
        {
            titlewebname = shoptitle;
            cid = base.cid.ToString();
            string act = utils.BrineRioRequest("act");
            // Response.End inside OutHtml stops the request, so for these three values neither
            // RecordView nor BindData runs.
            switch (act)
            {
                case "nowprice":
                    OutHtml(DatabaseProvider.GetInstance().GetIndexgroupbuynowprice(cid.ToString()));
                    break;
                case "nowcount":
                    OutHtml(DatabaseProvider.GetInstance().GetIndexgroupbuycount(cid.ToString()));
                    break;
                case "groupstatus":
                    CheckStatus();
                    break;
                default:
                    break;
            }
            this.RecordView();
            this.BindData(cid);
        }

        private void RecordView()
        {
            DatabaseProvider.GetInstance().RecordGroupbuyHits(cid);
        }

        private void CheckStatus()
        {
            DataTable dt = DatabaseProvider.GetInstance().GetIndexgroupbuydetail(cid.ToString(), "startdate,enddate");
            // If now is before startdate the text means "not started". If now is at or after
            // enddate it means "ended". Anything in between means "in progress".
            if (System.DateTime.Compare(System.DateTime.Now, System.DateTime.Parse(dt.Rows[0]["startdate"].ToString())) < 0)
            {
                OutHtml("团购还没有开始");
            }
            else if (!(System.DateTime.Compare(System.DateTime.Now, System.DateTime.Parse(dt.Rows[0]["enddate"].ToString())) < 0))
            {
                OutHtml("团购已经结束");
            }
            else
                OutHtml("团购进行中");
        }

        private void OutHtml(string html)
        {
            HttpContext.Current.Response.Write(html);
            HttpContext.Current.Response.End();
        }
        public void BindData(string id)
        {
            // Only the name column is requested; with no row the site title stays unchanged.
            DataTable dt = DatabaseProvider.GetInstance().GetIndexgroupbuydetail(id, "name");
            if (dt.Rows.Count != 0)
            {
                shoptitle = dt.Rows[0]["name"] + " | " + titlewebname;
            }
            this.InitPathStr(id, "", "groupbuy.aspx");
        }

    }
}
