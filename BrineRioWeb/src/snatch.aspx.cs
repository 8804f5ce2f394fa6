/*
 * Runs a bidding activity in which logged-in members spend points to place prices. The constructor
 * binds the title and path first, then dispatches on the "act" request value. joinsnatch validates
 * and records a bid, while winuser, winprice and windate each write one piece of winner
 * information and end the response. snatch_module adds static html generation and rebinding to
 * another record.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Config;
using System.IO; 
using System.Web.Caching;
using BrineRio;


namespace BrineRio.Web
{
    public class snatch : BrineRio.Web.UI.TplPage
    {


        public string listt;
        public string num;
        public string ot;
        public string procount;
        public string catcount;
        public string ptitle;
        public string cid;
        public BaseConfigInfo BaseConfig;
        public int count = 0;
        public string titlewebname = string.Empty;
        public string userName = string.Empty;

        public snatch()
        {
            titlewebname = shoptitle;
            string act = utils.BrineRioRequest("act");
            cid = base.cid.ToString();
            // BindData runs before the dispatch, so the title and path are set even when an act
            // value later ends the response.
            BindData(cid);
            this.userName = this.LoginID;
            switch (act)
            {
                case "joinsnatch":
                    RecordPrice();
                    break;
                case "winuser":
                    ShowWinUser();
                    break;
                case "winprice":
                    ShowWinPrice();
                    break;
                case "windate":
                    ShowWinDate();
                    break;
                default:
                    break;
            }
        }

        public void BindData(string id)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetIndexsnatchdetail(id, "name");
            if (dt.Rows.Count != 0)
            {
                shoptitle = dt.Rows[0]["name"] + " | " + titlewebname;
            }
            this.InitPathStr(id, "", "snatch.aspx");
        }

        private void ShowWinDate()
        {
            DataTable dt = DatabaseProvider.GetInstance().GetIndexsnatchdetail(cid.ToString(), "enddate");
            // Before enddate the winning time is hidden behind a placeholder. After it, the first
            // winner row's date is written, or a "no record" text if there is none.
            if (System.DateTime.Compare(System.DateTime.Now, System.DateTime.Parse(dt.Rows[0]["enddate"].ToString())) < 0)
            {
                OutHtml("-- : --"); return;
            }
            dt = DatabaseProvider.GetInstance().GetSnatchWinRecord(cid.ToString());
            if (dt.Rows.Count > 0)
            {
                OutHtml(dt.Rows[0]["date"].ToString());
            }
            else
            {
                OutHtml("暂无记录");
            }
        }

        private void ShowWinPrice()
        {
            // Same pattern as ShowWinDate, but writes the winning price; only the enddate column
            // decides whether it is shown.
            DataTable dt = DatabaseProvider.GetInstance().GetIndexsnatchdetail(cid.ToString(), "enddate,finalprice");
            if (System.DateTime.Compare(System.DateTime.Now, System.DateTime.Parse(dt.Rows[0]["enddate"].ToString())) < 0)
            {
                OutHtml("--"); return;
            }
            dt = DatabaseProvider.GetInstance().GetSnatchWinRecord(cid.ToString());
            if (dt.Rows.Count > 0)
            {
                OutHtml(dt.Rows[0]["price"].ToString());
            }
            else
            {
                OutHtml("暂无记录");
            }
        }

        private void ShowWinUser()
        {
            // Same pattern again, writing the winner's user name.
            DataTable dt = DatabaseProvider.GetInstance().GetIndexsnatchdetail(cid.ToString(), "startdate,enddate,finalprice");
            if (System.DateTime.Compare(System.DateTime.Now, System.DateTime.Parse(dt.Rows[0]["enddate"].ToString())) < 0)
            {
                OutHtml("--"); return;
            }
            dt = DatabaseProvider.GetInstance().GetSnatchWinRecord(cid.ToString());
            if (dt.Rows.Count > 0)
            {
                OutHtml(dt.Rows[0]["username"].ToString());
            }
            else
            {
                OutHtml("暂无记录");
            }
        }

        private void RecordPrice()
        {
            // Each check that fails shows one alert and goes no further. Points are deducted only
            // once every check has passed.
            if (!IsLogin())
            {
                utils.JsAlert("请登录！", "login.aspx");
                return;
            }
            string useScore = UserScore;
            DataTable dt = DatabaseProvider.GetInstance().GetIndexsnatchdetail(cid.ToString(), "startdate,enddate,maxprice,minprice,score");
            // First points check, made against the score column, which is the cost of one bid. For
            // example, a member holding 30 points against a cost of 50 stops here.
            if (decimal.Parse(useScore) < decimal.Parse(dt.Rows[0]["score"].ToString()))
            {
                utils.JsAlert("您的积分不够", "snatchindex.aspx");
                return;
            }

            string snatchurl = "snatch.aspx?id=" + cid.ToString();
            dt = DatabaseProvider.GetInstance().GetIndexsnatchdetail(cid.ToString(), "startdate,enddate,maxprice,minprice,score,finalmaxprice");
            // A bid is accepted from startdate up to and including enddate, because only a time
            // strictly after enddate counts as ended.
            if (System.DateTime.Compare(System.DateTime.Now, System.DateTime.Parse(dt.Rows[0]["startdate"].ToString())) < 0)
            {
                utils.JsAlert("活动还没有开始", snatchurl);
            }
            else if (System.DateTime.Compare(System.DateTime.Now, System.DateTime.Parse(dt.Rows[0]["enddate"].ToString())) > 0)
            {
                utils.JsAlert("活动已经结束", snatchurl);
            }
            else
            {
                string price = utils.BrineRioRequest("price", "0", "0.00");
                // The bid must lie in the closed range minprice to maxprice. With bounds of 10 and
                // 100, bids of 10 and 100 pass and 100.01 fails.
                if (decimal.Parse(price) > decimal.Parse(dt.Rows[0]["maxprice"].ToString()) || decimal.Parse(price) < decimal.Parse(dt.Rows[0]["minprice"].ToString()))
                {
                    utils.JsAlert("您的出价不在有效范围内", snatchurl);
                }
                else
                {
                    // A member may not repeat the same price in one activity; the returned count
                    // is compared with the string "0".
                    string recordCount = DatabaseProvider.GetInstance().GetSnatchCountById(username, price, cid.ToString());
                    if (recordCount != "0")
                    {
                        utils.JsAlert("您已经出过这个价格了", snatchurl);
                    }
                    else if (decimal.Parse(useScore) < decimal.Parse(dt.Rows[0]["score"].ToString()))
                    {
                        utils.JsAlert("您的积分不够", snatchurl);
                    }
                    else
                    {
                        // Points equal to the score column are deducted before the bid row is
                        // inserted.
                        DatabaseProvider.GetInstance().ChangeUserScore(LoginID, dt.Rows[0]["score"].ToString(), "夺宝奇兵出价扣积分");
                        // The column was requested as finalmaxprice, and DataTable falls back to a
                        // case-insensitive name match. A bid above the cap is stored at the cap:
                        // with maxprice 100, FinalMaxPrice 80 and a bid of 90, the stored price is
                        // 80. The duplicate check above was made with 90.
                        if (decimal.Parse(price) > decimal.Parse(dt.Rows[0]["FinalMaxPrice"].ToString()))
                        {
                            price = dt.Rows[0]["FinalMaxPrice"].ToString();
                        }
                        DatabaseProvider.GetInstance().InsertSnatch(LoginID, cid.ToString(), price, dt.Rows[0]["score"].ToString());
                        utils.JsAlert("出价成功", snatchurl);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the text and ends the response, so nothing after the call runs in this request.
        /// </summary>
        private void OutHtml(string html)
        {
            HttpContext.Current.Response.Write(html);
            HttpContext.Current.Response.End();
        }
    }

    /// <summary>
    /// Adds static html output to the bidding page. The base constructor has already run the act
    /// dispatch before this constructor loads the html settings for "snatch".
    /// </summary>
    public class snatch_module : snatch
    {
        public DataTable HtmlDt;

        public string pagename = string.Empty;
        public string pagetype = string.Empty;

        public snatch_module()
        {
            IDataProvider Data = DatabaseProvider.GetInstance();
            pagename = "snatch-";
            pagetype = "html";
            HtmlDt = Data.gethtmloverByName("snatch");
        }


        public static void CreateHtml(string str, string filename, string dataid, string pagetype, string htmlid, string pageid)
        {

            IDataProvider Data = DatabaseProvider.GetInstance();
            // The extension is always .html, and pagetype and pageid are not used: filename
            // "snatch-" and dataid "7" give ../../html/snatch/snatch-7.html. There is no try
            // block, so a failed write skips UpdateHtml and the exception propagates.
            File.WriteAllText(System.Web.HttpContext.Current.Server.MapPath("../../html/snatch/" + filename + dataid + ".html"), str);
            Data.UpdateHtml(htmlid);

        }
        public static string ChangeUrl(string builder, string id)
        {
            return utils.ChangeUrl(builder, id);
        }
        public void BindData(string id, string pageid)
        {
            // Page "0" is read as page 1, and cid is overwritten before the title is rebound to
            // the new id.
            if (pageid == "0") pageid = "1";
            cid = id;
            pageindex = int.Parse(pageid);
            this.BindData(id);
        }

    }
}
