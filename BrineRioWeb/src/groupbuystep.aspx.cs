/*
 * Drives the group-buy checkout step for the logged-in user. The act parameter can select an HTML
 * fragment: delivery radio buttons, an area drop-down, or the goods price plus freight for a
 * quantity. Each fragment is written straight to the response, and the request ends there. Any
 * other act falls through to CheckCondition, which checks timing, stock, per-user limits, prior
 * participation and available funds, and sets needmoney only when all of them pass. SaveInfo then
 * stores the order when act is "save". cid, LoginID, CheckLogin and the data provider calls come
 * from outside this class.
 */
using System;
using System.Data;
using System.Web;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.Delivery;


namespace BrineRio.Web
{
    public class groupbuystep : BrineRio.Web.UI.TplPage
    {
        /// <summary>
        /// needmoney also serves as the pass flag. It is non-empty only after CheckCondition
        /// accepts the request, and the constructor calls SaveInfo only in that case.
        /// </summary>
        public string needmoney = string.Empty;
        public string id = string.Empty;
        public string count = string.Empty;
        public string groupid = string.Empty;
        public decimal grouptotalprice = 0;
        public decimal grouptotalweight = 0;
        public groupbuystep()
        {
            // Called first, before any fragment output or database write.
            CheckLogin();
            DataTable dt;
            //判断活动
            string actname = utils.BrineRioRequest("act");
            string dllname = utils.BrineRioRequest("dll");
            string query = utils.BrineRioRequest("query");
            string level = utils.BrineRioRequest("level");
            string coupon = utils.BrineRioRequest("coupon");
            id = utils.BrineRioRequest("id");
            count = utils.BrineRioRequest("count", "0", "0");

            switch (actname)
            {
                case "delivery":
                    dt = DatabaseProvider.GetInstance().GetIndexdeliverybyid(id);
                    groupid = utils.BrineRioRequest("gid");

                    OutPutDelivery(dt);
                    HttpContext.Current.Response.Write("<br>");
                    // Response.End stops the request here (in ASP.NET it aborts the thread), so
                    // the checks and saving below never run for fragment requests.
                    HttpContext.Current.Response.End();
                    break;
                case "area":
                    dt = DatabaseProvider.GetInstance().GetIndexareasearch(id, level);
                    groupid = utils.BrineRioRequest("gid");

                    OutPutArea(dt, level);
                    HttpContext.Current.Response.End();
                    break;
                case "groupbuypayment":
                    groupid = utils.BrineRioRequest("gid");
                    DataTable groupdt = DatabaseProvider.GetInstance().GetGroupPayMent(groupid);
                    // Each tier row whose Count threshold is reached by this purchase plus the
                    // existing BuyCount sets the total to ConditionPrice × count. Later matching
                    // rows overwrite earlier ones, so the last qualifying row wins. Example: count
                    // 3 and BuyCount 8 give 11 ≥ 10, so with ConditionPrice 50 the total is 150.
                    for (int GROUPi = 0; GROUPi < groupdt.Rows.Count; GROUPi++)
                    {
                        if (System.Convert.ToInt32(count) + System.Convert.ToInt32(groupdt.Rows[GROUPi]["BuyCount"].ToString()) >= System.Convert.ToInt32(groupdt.Rows[GROUPi]["Count"].ToString()))
                        {
                            // The weight is the row's Weight as stored; it is not multiplied by
                            // count.
                            grouptotalweight = decimal.Parse(groupdt.Rows[GROUPi]["Weight"].ToString());
                            grouptotalprice = decimal.Parse(groupdt.Rows[GROUPi]["ConditionPrice"].ToString()) * decimal.Parse(count);
                        }
                    }
                    // If no tier was reached, or a reached tier priced the total at 0, the total
                    // falls back to the first row's regular Price × count. An empty groupdt would
                    // throw on Rows[0].
                    if (grouptotalprice == 0)
                    {
                        grouptotalweight = decimal.Parse(groupdt.Rows[0]["Weight"].ToString());
                        grouptotalprice = decimal.Parse(groupdt.Rows[0]["Price"].ToString()) * decimal.Parse(count);
                    }
                    // dllname selects the freight calculator through DeliveryFactory, and query is
                    // passed to it unchanged. Weight, count and price are handed over as strings.
                    string cost = DeliveryFactory.GetInstance(dllname).GetFreight(grouptotalweight.ToString(), count, grouptotalprice.ToString(), query);

                    // Outputs, for example, "150 + 12 = 162", with the goods total first and the
                    // freight second.
                    HttpContext.Current.Response.Write(grouptotalprice + " + " + cost + " = " + (decimal.Parse(grouptotalprice.ToString()) + decimal.Parse(cost)).ToString());
                    // This hidden freight field is what GetInfo later reads as the order's Fee
                    // when the order is saved.
                    HttpContext.Current.Response.Write("<input type=hidden name=freight value='" + cost + "'>");
                    HttpContext.Current.Response.End();
                    break;
            }

            //检查条件
            CheckCondition();

            //保存资料
            if (needmoney != string.Empty) SaveInfo();	//条件不满足时 CheckCondition 已提示并转回团购页，不保存
        }
        // 运送方式
        private void OutPutDelivery(DataTable dt)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // groupid goes through JsArg so the onclick call receives either a bare number or
                // an encoded string literal.
                HttpContext.Current.Response.Write("<input id=\"d_" + dt.Rows[i]["id"].ToString() + "\" type=\"radio\" query=\"" + dt.Rows[i]["queryarray"].ToString() + "\" onclick=\"changedelivery(this," + JsArg(groupid) + ")\" name=\"delivery\" value=\"" + dt.Rows[i]["dllname"].ToString() + "\" /> <label for=\"d_" + dt.Rows[i]["id"].ToString() + "\">" + dt.Rows[i]["name"].ToString() + "</label> <br />");
            }
        }
        // 地区
        private void OutPutArea(DataTable dt, string level)
        {
            System.Text.StringBuilder strTemp = new System.Text.StringBuilder();
            //如果为空直接返回
            if (dt.Rows.Count == 0) return;
            // The select passes the current level and groupid to changecat; the first option uses
            // value 0 as its "please choose" entry.
            strTemp.Append("<select class=\"input7\" height=\"100\" onchange=\"changecat(this," + JsArg(level) + "," + JsArg(groupid) + ")\">");
            //添加空值
            strTemp.Append("<option value=\"0\">-请选择-</option>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strTemp.Append("<option value=\"" + dt.Rows[i]["id"].ToString() + "\">" + dt.Rows[i]["name"].ToString() + "</option>");
            }
            strTemp.Append("</select>");
            HttpContext.Current.Response.Write(strTemp.ToString());
        }

        // 脚本参数
        private static string JsArg(string value)
        {
            long n;
            // An empty or null value is returned as is. An integer is re-emitted in canonical form
            // without quotes ("007" becomes 7). Anything else becomes a double-quoted JavaScript
            // string through JavaScriptStringEncode. HtmlAttributeEncode then turns those quotes
            // into &quot; so they fit inside the double-quoted HTML attribute, and the browser
            // decodes them back before running the script.
            if (string.IsNullOrEmpty(value)) return value;
            if (long.TryParse(value, out n)) return n.ToString();
            return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(value, true));
        }

        //保存订单资料
        private void SaveInfo()
        {
            string act = utils.BrineRioRequest("act", "1");
            string count = utils.BrineRioRequest("count", "0", "1");

            // Only act=save writes anything. Other requests that pass the checks just render the
            // page.
            if (act == "save")
            {
                // The order record is inserted first, then the group's bought count is raised by
                // count, and then the deposit is handled.
                DatabaseProvider.GetInstance().InsertGroupbuy(LoginID, cid.ToString(), count, GetInfo());
                DatabaseProvider.GetInstance().UpdateGroupbuyCount(cid.ToString(), count);

                // 看冻结押金
                DataTable dt = DatabaseProvider.GetInstance().GetIndexgroupbuydetail(cid.ToString(), "needprice");
                // A needmoney value being set means CheckCondition found the group-buy record, so
                // Rows[0] exists here. A needprice of "0" freezes nothing.
                if (dt.Rows[0][0].ToString() != "0")
                {
                    DatabaseProvider.GetInstance().RecordFrozen(LoginID, dt.Rows[0][0].ToString(), "冻结团购押金");
                }

                utils.JsAlert("订购成功", BaseConfig.VirtualPath + "groupbuy.aspx?id=" + cid.ToString());
            }
        }
        //获取订单信息
        private Order GetInfo()
        {
            Order order = new Order();
            string delivery = utils.BrineRioRequest("delivery", "1");
            string freight = utils.BrineRioRequest("freight", "1", "0");
            string receiver = utils.BrineRioRequest("receiver", "1");
            string paymethod = utils.BrineRioRequest("paymethod", "1");
            string address = utils.BrineRioRequest("addr", "1");
            string post = utils.BrineRioRequest("post", "1");
            string email = utils.BrineRioRequest("email", "1");
            string tel = utils.BrineRioRequest("tel", "1");
            string mobile = utils.BrineRioRequest("mobile", "1");
            string remark = utils.BrineRioRequest("remark", "1");
            string rsex = utils.BrineRioRequest("rsex", "1");
            string issame = utils.BrineRioRequest("issame", "1");
            string sender, sendertel, sendermobile, senderemail;
            // When issame is "1", the receiver's name, phones and email are reused as the
            // sender's. Otherwise the separate sender fields are read.
            if (issame == "1")
            {
                sender = receiver;
                sendertel = tel;
                sendermobile = mobile;
                senderemail = email;
            }
            else
            {
                sender = utils.BrineRioRequest("sender", "1");
                sendertel = utils.BrineRioRequest("sendertel", "1");
                sendermobile = utils.BrineRioRequest("sendermobile", "1");
                senderemail = utils.BrineRioRequest("senderemail", "1");
            }

            order.SendName = sender;
            order.SendTel = sendertel;
            order.SendMobile = sendermobile;
            order.SendEmail = senderemail;
            order.ReceiveName = receiver;
            order.ReceiveTel = tel;
            order.ReceiveMobile = mobile;
            order.ReceivePostCode = post;
            order.ReceiveAddress = address;
            // Int32.Parse and decimal.Parse throw if rsex or freight is not numeric. freight
            // normally comes from the hidden field written by the groupbuypayment fragment.
            order.ReceiveSex = Int32.Parse(rsex);
            order.Payment = paymethod;
            order.Delivery = delivery;
            order.Fee = decimal.Parse(freight);
            order.Remark = remark;
            return order;
        }
        /// <summary>
        /// 检查团购是否满足条件
        /// </summary>
        public void CheckCondition()
        {
            string returnurl = "groupbuy.aspx?id=" + cid.ToString();
            count = utils.BrineRioRequest("count", "0", "0");
            bool isparticipated = false;

            // The checks below run in order, and only the first failing one raises an alert.
            DataTable InfoDt = DatabaseProvider.GetInstance().GetIndexgroupbuydetail(cid.ToString(), "startdate,enddate,buycount,storage,maxcount,needprice");
            DataTable groupdt = DatabaseProvider.GetInstance().GetGroupBuyLog(cid.ToString());
            // Prior participation is detected by comparing LoginID with the UserName column of
            // each log row.
            for (int i = 0; i < groupdt.Rows.Count; i++)
            {
                if (LoginID.ToString() == groupdt.Rows[i]["UserName"].ToString())
                {
                    isparticipated = true;
                    break;
                }
            }
            if (InfoDt.Rows.Count == 0)
            {
                utils.JsAlert("记录不存在或者已经被删除");
            }
            else if (DateTime.Compare(DateTime.Now, DateTime.Parse(InfoDt.Rows[0]["startdate"].ToString())) < 0)
            {
                utils.JsAlert("团购还没有开始", returnurl);
            }
            else if (DateTime.Compare(DateTime.Now, DateTime.Parse(InfoDt.Rows[0]["enddate"].ToString())) > 0)
            {
                utils.JsAlert("团购已经结束", returnurl);
            }
            else if (int.Parse(InfoDt.Rows[0]["buycount"].ToString()) + int.Parse(count) > int.Parse(InfoDt.Rows[0]["storage"].ToString()))
            {
                utils.JsAlert("团购数量达到已经结束", returnurl);
            }
            else if (int.Parse(count) + int.Parse(DatabaseProvider.GetInstance().GetIndexusergroupbuycount(cid.ToString(), LoginID)) > int.Parse(InfoDt.Rows[0]["maxcount"].ToString()))
            {
                utils.JsAlert("您购买的数量超过了限购数量", returnurl);
            }
            else if (isparticipated)
            {
                utils.JsAlert("您已经参加过此次团购！", returnurl);
            }
            else
            {
                // 查有没有金额
                string cardmoney = DatabaseProvider.GetInstance().GetIndexusercardmoney(LoginID);
                DataTable dt = DatabaseProvider.GetInstance().GetUserSearch(LoginID, "");
                string userCredit = dt.Rows[0]["Credit"].ToString();
                string frozenDeposit = dt.Rows[0]["FrozenDeposit"].ToString();

                needmoney = InfoDt.Rows[0]["needprice"].ToString();
                // Available funds are card balance + Credit − FrozenDeposit. For example, 100 + 50
                // − 30 = 120 is below a needprice of 150, so the request is rejected and needmoney
                // is cleared, which keeps SaveInfo from running.
                if (decimal.Parse(cardmoney) + decimal.Parse(userCredit) - decimal.Parse(frozenDeposit) < decimal.Parse(needmoney))
                {
                    utils.JsAlert("您的会员卡金额不足", returnurl);
                    needmoney = string.Empty;
                }
            }
        }
    }
}
