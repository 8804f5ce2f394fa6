/*
 * Places a new order from the shopper's cart, or shows the payment details of an existing order,
 * all from the page constructor. When the request carries an orderid, the page loads that order's
 * price and payment method and builds the pay string through the payment factory. Without an
 * orderid, it checks that the cart is not empty and meets the minimum price, then fills the
 * shipping, invoice, package, card, score and coupon fields either from the posted form or from
 * the member's saved address and order info. It then adds the extras to the goods total, subtracts
 * score money and coupon, and calls CreateNewOrder. CreateNewOrder adds activity gifts to the
 * cart, writes the order and its products, freezes score, marks the coupon, empties the cart and
 * replies with this page's URL carrying the new order number. Values pass between these steps as
 * string fields and are parsed to numbers where arithmetic or the Order needs them.
 */
using System;
using System.Data;
using System.Web;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Payment;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    public class cartend : CartPage
    {
        /// <summary>
        /// Prices, ids and yes/no flags are all kept as text, and "0" marks none or no. Arithmetic
        /// parses them with decimal.Parse or int.Parse, so each field must hold a number by the
        /// time it is used.
        /// </summary>
        public string usedmoney = string.Empty;
        public string newtotalprice = string.Empty;
        public string oldtotalprice = string.Empty;
        public string modifyprice = string.Empty;
        public string delivery = string.Empty;
        public string freight = string.Empty;
        public string receiver = string.Empty;
        public string coupon = string.Empty;
        public string couponprice = string.Empty;
        public string isinvoice = string.Empty;
        public string invoiceprice = string.Empty;
        public string invoicehead = string.Empty;
        public string package = string.Empty;
        public string packagename = string.Empty;
        public string packageprice = string.Empty;
        public string isneedpackage = string.Empty;
        public string greetingcard = string.Empty;
        public string greetingcardname = string.Empty;
        public string greetingcardprice = string.Empty;
        public string isneedgreetingcard = string.Empty;
        public string greetingcardcontent = string.Empty;
        public string paymethod = string.Empty;
        public string area = string.Empty;
        public string addr = string.Empty;
        public string post = string.Empty;
        public string email = string.Empty;
        public string tel = string.Empty;
        public string mobile = string.Empty;
        public string remark = string.Empty;
        public string building = string.Empty;
        public string issame = string.Empty;
        public string sender = string.Empty;
        public string sendertel = string.Empty;
        public string sendermobile = string.Empty;
        public string senderemail = string.Empty;
        public string sex = string.Empty;
        public string ordernumber = string.Empty;
        public string usedscore = string.Empty;
        public string deliveryname = string.Empty;
        public string paymentname = string.Empty;
        public string providerextend = string.Empty;
        public string orderid = string.Empty;
        public string orderprice = string.Empty;
        public string payname = string.Empty;
        public string paystr = string.Empty;
        /// <summary>
        /// Taken from the current request when the page object is built, and used to write the
        /// plain-text reply and end the request.
        /// </summary>
        private HttpResponse __response = HttpContext.Current.Response;
        public cartend()
        {
            // A non-empty orderid means the order already exists, so only its payment details are
            // loaded. An empty one means a new order is placed from the cart.
            orderid = utils.BrineRioRequest("orderid");
            if (orderid.Length > 0)
            {
                DataTable order = DatabaseProvider.GetInstance().GetOrderByNumber(orderid);
                if (order.Rows.Count > 0)
                {
                    orderprice = order.Rows[0]["price"].ToString();
                    // This local shadows the payname field. It holds the order's stored payment
                    // key, while the field gets the display Name column below.
                    string payname = order.Rows[0]["Payment"].ToString();
                    DataTable payment = DatabaseProvider.GetInstance().GetPaymentByName(payname);
                    if (payment.Rows.Count != 0)
                    {
                        // If the lookup, the factory or GetPayStr throws, the exception is dropped
                        // and paystr and the payname field stay empty.
                        try
                        {
                            string QueryArray = payment.Rows[0]["QueryArray"].ToString();
                            paystr = PaymentFactory.GetInstance(payname).GetPayStr(orderid, orderprice, QueryArray);
                            this.payname = payment.Rows[0]["Name"].ToString();
                        }
                        catch { }
                    }
                }
            }
            else
            {
                // validScore is compared with totaltype in AllCartIsScore, which lets a cart paid
                // wholly with score skip the minimum-price rule.
                string validScore = DatabaseProvider.GetInstance().GetCartTruePrice(username, guid);
                string form = utils.BrineRioRequest("login");
                // Replies with text starting with errMessage: and stops the request through
                // Response.End, so no order is created for an empty cart.
                if (totalnum == "0" || totalprice == "")
                {
                    __response.Write("errMessage:购物车为空，订单提交失败！");
                    __response.End();
                }
                else if (decimal.Parse(totalprice) < decimal.Parse(config.Ticket_MinPrice) && config.Ticket_MinPrice != "0" && !AllCartIsScore(validScore))
                {
                    __response.Write("errMessage:购买金额必须大于" + config.Ticket_MinPrice + "才能下单");
                    __response.End();
                }
                else
                {
                    if (HttpContext.Current.Request.Cookies["BrineRioUnionID"] != null)
                    {
                        providerextend = utils.CheckStr(
                            HttpUtility.UrlDecode(HttpContext.Current.Request.Cookies["BrineRioUnionID"].Value)
                            );
                    }

                    // login=yes selects initField, which reads the member's saved details and
                    // allows score use; any other value reads everything from the form. Either one
                    // must run before the totals below, since it fills freight, invoiceprice,
                    // greetingcardprice, packageprice, usedmoney and couponprice.
                    if (form == "yes")
                        initField();
                    else
                        initFieldForm();


                    //购物车页面的原价格
                    oldtotalprice = totalprice;


                    // totalprice now includes the extras, while oldtotalprice keeps goods only.
                    // Example: goods 100 + freight 10 + invoice 5 + card 0 + package 3 = 118.
                    totalprice = (decimal.Parse(totalprice) + decimal.Parse(freight) + decimal.Parse(invoiceprice) + decimal.Parse(greetingcardprice) + decimal.Parse(packageprice)).ToString();

                    // Score money applies only to a logged-in member. initFieldForm sets usedmoney
                    // to "0", so on that path only the coupon changes the price. Example: total
                    // 118, usedmoney 8, coupon 20 gives modifyprice 28 and newtotalprice 90.
                    if (IsLogin())
                    {

                        //计算不使用积分的优惠券使用效果
                        //修改价格
                        modifyprice = (decimal.Parse(usedmoney) + decimal.Parse(couponprice)).ToString();

                        //订单价格
                        newtotalprice = (decimal.Parse(totalprice) - decimal.Parse(usedmoney) - decimal.Parse(couponprice)).ToString();

                    }
                    else
                    {
                        modifyprice = decimal.Parse(couponprice).ToString();
                        newtotalprice = (decimal.Parse(totalprice) - decimal.Parse(couponprice)).ToString();
                    }


                    // A discount larger than the total gives no negative order price: 15 − 20 = −5
                    // becomes "0".
                    if (decimal.Parse(newtotalprice) < 0)
                        newtotalprice = "0";

                    // Runs only after a field initializer and the totals, because it reads all
                    // these fields to build the order.
                    CreateNewOrder();
                }
            }
        }

        /// <summary>
        /// True only when the two strings are exactly equal; no numeric comparison is made.
        /// </summary>
        private bool AllCartIsScore(string scoreCount)
        {
            if (scoreCount == totaltype)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //如果是form中直接提交，跳过cookie
        private void initFieldForm()
        {
            // The form path uses no score, so usedscore and usedmoney are fixed at "0". Freight
            // starts at "0" and stays so when no delivery rule matches or the freight lookup
            // throws.
            usedscore = "0";
            usedmoney = "0";
            couponprice = CouponPrice();
            delivery = utils.BrineRioRequest("delivery", "1");
            freight = "0";
            paymethod = utils.BrineRioRequest("paymethod", "1");
            // Joins the four area levels as nation,province,city,county. This string is stored as
            // ReceiveArea and is also searched for the freight area below.
            area = utils.BrineRioRequest("area_nation", "1") + "," + utils.BrineRioRequest("area_province", "1") + "," + utils.BrineRioRequest("area_city", "1") + "," + utils.BrineRioRequest("area_county", "1");
            receiver = utils.BrineRioRequest("txtName", "1");
            sex = utils.BrineRioRequest("rsex", "1", "0");
            addr = utils.BrineRioRequest("txtAddress", "1");
            post = utils.BrineRioRequest("txtPostCode", "1");
            email = utils.BrineRioRequest("txtEmail", "1");
            tel = utils.BrineRioRequest("txtTel", "1");
            mobile = utils.BrineRioRequest("txtMoblie", "1");
            remark = utils.BrineRioRequest("txtRemark", "1");

            package = utils.BrineRioRequest("productpackage", "1", "0");
            greetingcard = utils.BrineRioRequest("greetingcard", "1", "0");
            greetingcardcontent = utils.BrineRioRequest("greetingcardcontent", "1", "0");

            DataTable dt = null;
            // The chosen delivery must exist, since the Name of its first row is read without a
            // row check.
            if (delivery.Length > 0)
            {
                dt = DatabaseProvider.GetInstance().GetDeliveryByDllName(delivery);
                deliveryname = dt.Rows[0]["Name"].ToString();
                //运费按所选配送方式在收货地区（选到的最后一级）的参数算出，不取表单中的 feeValue
                string areaid = "0";
                // Picks the last level that is neither "-1" nor empty. Example: "1,12,-1,-1" gives
                // "12"; when every level is "-1" the id stays "0".
                foreach (string a in area.Split(',')) if (a != "-1" && a != "") areaid = a;
                try
                {
                    // Only rows for the chosen delivery count, and if several match, the last
                    // one's freight wins. Delivery keys containing CUSTOM share the Custom
                    // calculator. Freight is figured on weight, count and the goods price before
                    // the extras are added.
                    foreach (DataRow dr in DatabaseProvider.GetInstance().GetIndexdeliverybyid(areaid).Rows)
                        if (dr["DllName"].ToString() == delivery)
                            freight = BrineRio.Delivery.DeliveryFactory.GetInstance(delivery.Contains("CUSTOM") ? "Custom" : delivery).GetFreight(totalweight, totalnum, totalprice, dr["QueryArray"].ToString());
                }
                catch { }
            }


            // The payment's display name comes from the first row found for the chosen payment
            // key.
            dt = DatabaseProvider.GetInstance().GetPaymentByName(paymethod);
            paymentname = dt.Rows[0]["Name"].ToString();

            isinvoice = utils.BrineRioRequest("IsInvoice", "1", "0");
            // Invoice cost is OrderTax percent of the goods total, e.g. 200 × 5 / 100 = 10. A
            // non-decimal OrderTax gives "0", and the cost is zeroed again below when no invoice
            // is asked for.
            invoiceprice = utils.IsDecimal(config.OrderTax) ? (decimal.Parse(totalprice) * decimal.Parse(config.OrderTax) / 100).ToString() : "0";
            invoicehead = utils.BrineRioRequest("InvoiceHead", "1");

            // Package and card count as wanted whenever this two-argument read is not "0"; their
            // ids come from the separate reads above.
            isneedpackage = utils.BrineRioRequest("productpackage", "1") != "0" ? "1" : "0";
            isneedgreetingcard = utils.BrineRioRequest("greetingcard", "1") != "0" ? "1" : "0";

            // Coupon numbers joined by commas are stored with dashes. This same string is passed
            // to UpdateUserCouponUsed after the order is written.
            if (couponprice != "0")
                coupon = utils.BrineRioRequest("coupon", "1", "0").Replace(",", "-");
            else
                coupon = "未使用优惠券";


            // On this path the sender details always equal the receiver's.
            issame = "1";
            sender = receiver; ;
            sendertel = tel;
            sendermobile = mobile;
            senderemail = email;

            if (isinvoice == "0")
            {
                this.invoiceprice = "0";
                this.invoicehead = "";

            }

            // Defaults for no package or card; the lookups below overwrite them when an item is
            // found.
            this.packageprice = "0";
            this.greetingcardprice = "0";
            this.packagename = "未选择";
            this.greetingcardname = "未选择";
            DataTable prod;
            // The price is zeroed when the goods total reaches the item's FreePrice. Example:
            // Price 5 and FreePrice 100 give 0 for goods of 120 and 5 for goods of 80.
            if (isneedpackage == "1")
            {
                prod = DatabaseProvider.GetInstance().GetProductPackageSearch(long.Parse(package), "");
                if (prod.Rows.Count != 0)
                {
                    packagename = prod.Rows[0]["Name"].ToString();
                    packageprice = prod.Rows[0]["Price"].ToString();
                    if (decimal.Parse(totalprice) >= decimal.Parse(prod.Rows[0]["FreePrice"].ToString()))
                    {
                        packageprice = "0";
                    }
                }

            }
            else
            {
                package = "0";
            }

            if (isneedgreetingcard == "1")
            {
                prod = DatabaseProvider.GetInstance().GetGreetingCardSearch(long.Parse(greetingcard), "");
                if (prod.Rows.Count != 0)
                {
                    greetingcardname = prod.Rows[0]["Name"].ToString();
                    greetingcardprice = prod.Rows[0]["Price"].ToString();
                    if (decimal.Parse(totalprice) >= decimal.Parse(prod.Rows[0]["FreePrice"].ToString()))
                    {
                        greetingcardprice = "0";
                    }
                }
            }
            else
            {
                // A card that is not wanted gets id "0" so GetInfo can parse it as an int; the
                // package gets the same treatment above.
                greetingcard = "0";
            }

        }

        private void initField()
        {

            // The score entry defaults to "0", and an empty value is forced to "0" so the
            // int.Parse below gets a number.
            usedscore = utils.BrineRioRequest("usedscore", "1", "0");
            if (usedscore == "") usedscore = "0";

            //抵用积分以会员可用积分为限，抵用金额按积分换钱比例由积分算出，不取表单中的 usedmoney
            usedscore = Math.Max(0, Math.Min(int.Parse(usedscore), DatabaseProvider.GetInstance().GetIndexuserscore(username))).ToString();
            // The line above clamps the score between 0 and the member's available score, e.g. 500
            // asked with 300 held gives 300, and −20 gives 0. The money is that score divided by
            // ScoreToPricePrecent, rounded to two places: 250 / 100 gives 2.50.
            usedmoney = usedscore == "0" ? "0" : Math.Round(decimal.Parse(usedscore) / decimal.Parse(config.ScoreToPricePrecent), 2).ToString();
            // The coupon value is read after the score, and both are subtracted from the same
            // total in the constructor.
            couponprice = CouponPrice();

            if (couponprice != "0")
                coupon = utils.BrineRioRequest("coupon", "1", "0").Replace(",", "-");
            else
                coupon = "未使用优惠券";

            remark = utils.BrineRioRequest("orderRemark", "1");

            #region 取出帐户中信息

            // Only the first row of each lookup is used; with no rows the fields keep their empty
            // defaults.
            DataTable userOrderAddr = DatabaseProvider.GetInstance().GetUserCurrentAddr(username);
            DataRow tmpOrderAddr;
            if (userOrderAddr.Rows.Count > 0)
            {
                tmpOrderAddr = userOrderAddr.Rows[0];
                receiver = tmpOrderAddr["Name"].ToString();
                area = tmpOrderAddr["AreaName"].ToString();
                addr = tmpOrderAddr["Address"].ToString();
                post = tmpOrderAddr["PostCode"].ToString();
                email = tmpOrderAddr["Email"].ToString();
                tel = tmpOrderAddr["Tel"].ToString();
                mobile = tmpOrderAddr["Moblie"].ToString();
                sex = tmpOrderAddr["NickName"].ToString();

            }

            DataTable userOrderInfo = DatabaseProvider.GetInstance().GetUserOrderInfo(username);
            if (userOrderInfo.Rows.Count > 0)
            {
                tmpOrderAddr = userOrderInfo.Rows[0];
                // Payment, delivery, fee, names, package, card and invoice choices are copied as
                // saved. Only the package and card prices are recalculated below; freight and
                // invoice price are not.
                paymethod = tmpOrderAddr["Payment"].ToString();
                delivery = tmpOrderAddr["Delivery"].ToString();
                freight = tmpOrderAddr["Fee"].ToString();

                deliveryname = tmpOrderAddr["DlyName"].ToString();
                paymentname = tmpOrderAddr["PayName"].ToString();

                package = tmpOrderAddr["PackageId"].ToString();
                packagename = tmpOrderAddr["PackageName"].ToString();

                greetingcard = tmpOrderAddr["GreetingId"].ToString();
                greetingcardname = tmpOrderAddr["GreetingName"].ToString();
                greetingcardcontent = tmpOrderAddr["GtRemark"].ToString();


                isneedpackage = tmpOrderAddr["IsPackage"].ToString();
                isneedgreetingcard = tmpOrderAddr["IsGreeting"].ToString();
                isinvoice = tmpOrderAddr["IsInvoice"].ToString();
                invoiceprice = tmpOrderAddr["InvoicePrice"].ToString();
                invoicehead = tmpOrderAddr["InvoiceHead"].ToString();
                issame = "1";
                sender = receiver; ;
                sendertel = tel;
                sendermobile = mobile;
                senderemail = email;
            }
            #endregion

            // Package and card prices start at "0" and are set only from the current tables, using
            // the same FreePrice rule as the form path.
            packageprice = "0";
            greetingcardprice = "0";


            DataTable tmp;
            if (isneedpackage == "1")
            {
                tmp = DatabaseProvider.GetInstance().GetProductPackageSearch(long.Parse(package), "");
                if (tmp.Rows.Count != 0)
                {

                    packageprice = tmp.Rows[0]["Price"].ToString();
                    if (decimal.Parse(totalprice) >= decimal.Parse(tmp.Rows[0]["FreePrice"].ToString()))
                    {
                        packageprice = "0";
                    }
                }

            }
            else
            {
                package = "0";
            }

            if (isneedgreetingcard == "1")
            {
                tmp = DatabaseProvider.GetInstance().GetGreetingCardSearch(long.Parse(greetingcard), "");
                if (tmp.Rows.Count != 0)
                {
                    greetingcardprice = tmp.Rows[0]["Price"].ToString();
                    if (decimal.Parse(totalprice) >= decimal.Parse(tmp.Rows[0]["FreePrice"].ToString()))
                    {
                        greetingcardprice = "0";
                    }
                }

            }
            else
            {
                greetingcard = "0";
            }





            // Even when a saved invoice price exists, a no-invoice choice clears both the price
            // and the head.
            if (isinvoice == "0")
            {
                this.invoiceprice = "0";
                this.invoicehead = "";

            }

        }

        private void CreateNewOrder()
        {
            // The number is made first because the gifts, order rows, score freeze, coupon update
            // and reply all carry it.
            ordernumber = GetOrderNumber();


            //增加满活动赠品
            CreateActivityPresent(ordernumber);

            // Gifts are put in the cart before this, so both InsertOrderProduct and GetInfo's
            // score loop see them.
            DatabaseProvider.GetInstance().InsertNewOrder(GetInfo());

            // Copies the cart lines into the order. The cart must still be full here, since
            // DeleteCartAll runs only at the end.
            DatabaseProvider.GetInstance().InsertOrderProduct(ordernumber, username, guid);
            DatabaseProvider.GetInstance().UpdateOrderProductCount(username, guid);
            // With ByStockTiming set to "0", stock is updated when the order is placed.
            if (config.ByStockTiming.Value == "0")
            {
                DatabaseProvider.GetInstance().UpdateOrderProductStorage(username, guid);
            }
            #region 计算订单积分

            // Free lines are those whose OrderPrice text is exactly "0.00". Their ids are joined
            // with commas, and the trailing comma is cut before the lookup. Each product found
            // adds ChangeScore × CountScore, e.g. 200 × 2 = 400.
            int Tmpscore = 0;
            string productids = string.Empty;
            DataTable userOrderProductInfo = DatabaseProvider.GetInstance().GetCartByUsername(guid, username);
            if (userOrderProductInfo.Rows.Count != 0)
            {

                for (int i = 0; i < userOrderProductInfo.Rows.Count; i++)
                {
                    if (userOrderProductInfo.Rows[i]["OrderPrice"].ToString() == "0.00")
                        productids = productids + userOrderProductInfo.Rows[i]["ProductID"] + ",";
                }


                if (productids != "")
                {
                    DataTable DtIndexProd = DatabaseProvider.GetInstance().GetProductChangeScore(productids.Substring(0, productids.Length - 1), guid, username);

                    if (DtIndexProd.Rows.Count != 0)
                    {
                        for (int i = 0; i < DtIndexProd.Rows.Count; i++)
                        {
                            decimal tmpScore = decimal.Parse(DtIndexProd.Rows[i]["ChangeScore"].ToString()) * decimal.Parse(DtIndexProd.Rows[i]["CountScore"].ToString());
                            Tmpscore += int.Parse(tmpScore.ToString());
                        }
                    }
                }
            }

            // usedscore now sums the score spent on the price and the score spent on exchanged
            // items, e.g. 300 + 400 = 700.
            usedscore = Convert.ToString(int.Parse(usedscore) + int.Parse(Tmpscore.ToString()));
            #endregion

            #region 更新用户积分
            // Guests and orders that use no score skip the freeze. The order's used score is
            // written here because GetInfo stores 0.
            if ((username != "") && (usedscore != "0"))
            {
                DatabaseProvider.GetInstance().FrozenUserScoreOrder(username, usedscore, "订单积分抵用(" + ordernumber + ")-冻结" + usedscore + "分");
                DatabaseProvider.GetInstance().ChangeOrderUsedScore(ordernumber, usedscore);
            }

            //更新优惠券使用状态
            if (couponprice != "0")
            {
                // Marks the dash-joined coupon string as used by this order.
                DatabaseProvider.GetInstance().UpdateUserCouponUsed(this.coupon, this.ordernumber);
            }

            #endregion
            // The cart is emptied only after every step that reads it has run.
            DatabaseProvider.GetInstance().DeleteCartAll(guid, username);

            // With WhenOrderOperate_Finish set to "0", an order mail is sent with the order number
            // and the code "5".
            if (config.WhenOrderOperate_Finish.Value == "0")
                EmailSend.MailSend.GetInstance("Order").ProcessMailContent(new string[] { ordernumber, "5" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());

            // On success the reply is this page's URL with the new order number. Loading it with
            // that orderid takes the payment branch at the top of the constructor.
            __response.Write(BaseConfig.VirtualPath + "cartend.aspx?orderid=" + ordernumber);
            __response.End();

        }

        private void CreateActivityPresent(string ordernumber)
        {



            // Every gift row of every activity found for this cart guid is added to the cart,
            // labelled (活动赠送), before the order is written.
            DataTable dtByProID = DatabaseProvider.GetInstance().GetIndexcartactivity(guid, "");
            for (int i = 0; i < dtByProID.Rows.Count; i++)
            {

                DataTable dt2 = DatabaseProvider.GetInstance().GetIndexactivitygift(dtByProID.Rows[i]["id"].ToString(), "");

                for (int j = 0; j < dt2.Rows.Count; j++)
                {
                    DatabaseProvider.GetInstance().InsertCartById(dt2.Rows[j]["ID"].ToString(), guid, "1", username, "0", "(活动赠送)", "0", "0", "0", "0", "0.00", "0");
                }
            }
        }

        private void SendVritualCard()
        {
            DataTable dtSend = DatabaseProvider.GetInstance().GetCartByUsername(guid, LoginID);
            for (int i = 0; i < dtSend.Rows.Count; i++)
            {
                for (int j = 0; j < int.Parse(dtSend.Rows[i]["count"].ToString()); j++)
                {
                    SendVritualCardByProductID(dtSend.Rows[i]["ProductID"].ToString(), LoginID);
                }
            }
        }

        private void SendVritualCardByProductID(string id, string username)
        {
            UserMsg msg = GetMsgInfo(id, username);
            if (msg != null)
            {
                DatabaseProvider.GetInstance().UpdateVirtualCardStatus(GetVirtualInfo(ordernumber, msg.ID.ToString()));
                DatabaseProvider.GetInstance().InsertUserMsg(msg);

                EmailSend.MailSend.GetInstance("VirtualCard").ProcessMailContent(new string[] { msg.ID.ToString(), "10" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
            }
        }


        private VirtualCard GetVirtualInfo(string ordernumber, string vid)
        {
            VirtualCard info = new VirtualCard();
            info.ID = int.Parse(vid);
            info.OrderNumber = ordernumber;
            info.IsSold = 1;
            info.SoldDate = DateTime.Now;
            return info;
        }
        private UserMsg GetMsgInfo(string id, string username)
        {
            DataTable card = DatabaseProvider.GetInstance().GetVirtualCardUnSold(id);
            if (card.Rows.Count == 0)
                return null;
            else
            {
                string SelfKey = card.Rows[0]["privatekey"].ToString();
                string cardnumber = DecodeCard(SelfKey, card.Rows[0]["number"].ToString());
                string cardpassword = DecodeCard(SelfKey, card.Rows[0]["password"].ToString());
                string content = MakeContent(cardnumber, cardpassword);
                UserMsg info = new UserMsg();
                info.Title = "您购买的卡号和密码-单号：" + ordernumber;
                info.Content = content;
                info.SendName = "系统自动";
                info.MsgTo = username;
                info.ID = int.Parse(card.Rows[0]["id"].ToString());
                return info;
            }
        }

        private string DecodeCard(string SelfKey, string number)
        {
            return EncrpytFactory.CreateInstance(SelfKey).Decrypt(number);
        }

        private string MakeContent(string cardnumber, string cardpassword)
        {
            return "您购买的卡号是：" + cardnumber + "， 您的密码是：" + cardpassword;
        }




        /// <summary>
        /// Builds the number from yyMMddHHmm (10 digits), a random 0000–9998 padded to 4, and
        /// today's order count plus one padded to 4. The result is 18 characters while today's
        /// count stays below 9999. Example: random 37 gives 0037, and 41 orders today gives 0042.
        /// </summary>
        private string GetOrderNumber()
        {
            string ordernumber = string.Empty;
            ordernumber = DateTime.Now.ToString("yyMMddHHmm");
            // Seeded from the clock ticks, truncated to int without overflow checking.
            Random r = new Random(unchecked((int)DateTime.Now.Ticks));

            ordernumber = ordernumber + r.Next(0, 9999).ToString().PadLeft(4, '0');
            ordernumber = ordernumber + (int.Parse(DatabaseProvider.GetInstance().GetOrderCountToday()) + 1).ToString().PadLeft(4, '0');

            return ordernumber;
        }

        private Order GetInfo()
        {
            // Maps the page fields into an Order, so every numeric field must already hold
            // parseable text.
            Order order = new Order();

            #region 初始化
            order.Number = ordernumber;
            order.UserName = LoginID;

            order.SendName = sender;
            order.SendTel = sendertel;
            order.SendMobile = sendermobile;
            order.SendEmail = senderemail;

            order.ReceiveName = receiver;
            order.ReceiveArea = area;
            order.ReceiveAddress = addr;
            order.ReceivePostCode = post;
            order.ReceiveTel = tel;
            order.ReceiveMobile = mobile;
            order.ReceiveSex = int.Parse(sex);


            order.Payment = paymethod;
            order.Delivery = delivery;
            order.Remark = remark;
            order.ProductPackageID = int.Parse(package);
            order.ProductPackagePrice = decimal.Parse(packageprice);
            order.GreetingCardID = int.Parse(greetingcard);
            order.GreetingCardPrice = decimal.Parse(greetingcardprice);
            order.GreetingCardInfomation = greetingcardcontent;
            order.Fee = decimal.Parse(freight);
            order.Price = decimal.Parse(newtotalprice);
            // Stored as a negative adjustment: a discount of 28 gives −28.
            order.PriceModify = 0 - decimal.Parse(modifyprice);
            order.IsInvoice = int.Parse(isinvoice);

            order.InvoiceHead = invoicehead;
            order.InvoicePrice = decimal.Parse(invoiceprice);
            order.Building = building;
            // Left at 0 here; CreateNewOrder writes the used score afterwards with
            // ChangeOrderUsedScore.
            order.UsedScore = 0;

            order.CouponNumber = coupon;
            order.CouponTradePrice = decimal.Parse(couponprice);
            // Both product prices hold the goods-only total, while OriginalPrice holds the total
            // with freight, invoice, card and package.
            order.NewProductPrice = decimal.Parse(oldtotalprice);
            order.OldProductPrice = decimal.Parse(oldtotalprice);
            order.OriginalPrice = decimal.Parse(totalprice);
            order.ScoreTradePrice = decimal.Parse(usedmoney);
            order.ProviderExtend = providerextend;
            #endregion

            #region 计算订单积分
            int score = 0;//计算的积分
            int presentCount = 0;//不计算积分的数量

            DataTable dt2 = null;
            DataTable cart2 = DatabaseProvider.GetInstance().GetIndexusercart(guid, LoginID);

            // The order score is score × count over the cart lines plus score × salecount over the
            // bound items looked up by LoginID. Example: lines of 10×3 and 5×2 plus one bound 4×1
            // give 44.
            for (int j = 0; j < cart2.Rows.Count; j++)
            {
                score += int.Parse(cart2.Rows[j]["score"].ToString()) * int.Parse(cart2.Rows[j]["count"].ToString());
                dt2 = DatabaseProvider.GetInstance().GetIndexproductdetail(cart2.Rows[j]["productid"].ToString(), "ispresent");
                if (dt2.Rows[0]["ispresent"].ToString() == "1")
                {
                    presentCount += int.Parse(cart2.Rows[j]["count"].ToString());
                }
            }
            cart2 = DatabaseProvider.GetInstance().GetIndexcartbindingbyusername(LoginID);


            for (int j = 0; j < cart2.Rows.Count; j++)
            {
                score += int.Parse(cart2.Rows[j]["score"].ToString()) * int.Parse(cart2.Rows[j]["salecount"].ToString());
            }

            order.Score = score;

            #endregion
            return order;
        }
    }
}
