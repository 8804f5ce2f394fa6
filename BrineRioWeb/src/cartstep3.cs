/*
 * Builds the checkout confirmation and, when asked, the order itself, all inside the constructor
 * of a CartPage subclass. A non-POST request is sent back to cart.aspx. A POST reads the checkout
 * form and works out freight, invoice tax, score and coupon deductions, and package and
 * greeting-card charges into public string fields. When act is neworder, CreateNewOrder turns
 * those fields into an Order through GetInfo, writes it and its side records, clears the cart and
 * redirects. The price fields must therefore be filled before CreateNewOrder runs. Gift products
 * are put into the cart before the order is written, and the cart is cleared afterwards.
 */
using System;
using System.Data;
using System.Web;
using BrineRio.Web.UI;
using BrineRio.Data ;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Config;
using BrineRio.Config.Provider;

namespace BrineRio.Web
{
    /// <summary>
    /// cartstep3 的摘要说明
    /// </summary>
    public class cartstep3 : CartPage
    {
        /// <summary>
        /// 积分抵用的金额（按积分换钱比例由抵用积分算出）
        /// </summary>
        public string usedmoney = string.Empty;
        /// <summary>
        /// 显示折扣后价格，就是需要付款的价格
        /// </summary>
        public string newtotalprice = string.Empty;
        /// <summary>
        /// 显示折扣前的价格
        /// </summary>
        public string oldtotalprice = string.Empty;
        /// <summary>
        /// HTML built by CreateHiddenField: one hidden input per posted form key, with the name and
        /// value HTML-encoded.
        /// </summary>
        public string hiddenField = string.Empty;
        /// <summary>
        /// Total deduction, score money plus coupon; GetInfo stores its negation as PriceModify.
        /// </summary>
        public string modifyprice = string.Empty;

        /// <summary>
        /// Posted delivery DLL name; it selects the delivery row by DllName and the freight
        /// calculator, and becomes Order.Delivery.
        /// </summary>
        public string delivery = string.Empty;
        /// <summary>
        /// Starts as "0" and changes only when a delivery row for the posted area matches and the
        /// freight calculation does not throw.
        /// </summary>
        public string freight = string.Empty;
        public string receiver = string.Empty;
        /// <summary>
        /// Coupon number with commas turned into hyphens when couponprice is not "0", otherwise
        /// fixed text; saved as CouponNumber and passed to UpdateUserCouponUsed.
        /// </summary>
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
        /// <summary>
        /// Payment name; "Bank" and "COD" each lead to their own follow-up page after ordering, and
        /// any other value leads to cartstep3_2.aspx.
        /// </summary>
        public string paymethod = string.Empty;

        public string addr = string.Empty;
        public string post = string.Empty;
        public string email = string.Empty;
        public string tel = string.Empty;
        public string mobile = string.Empty;
        public string remark = string.Empty;
        public string building = string.Empty;

        /// <summary>
        /// "1" copies the receiver's name, tel, mobile and email into the sender fields instead of
        /// reading the sender inputs.
        /// </summary>
        public string issame = string.Empty;
        public string sender = string.Empty;
        public string sendertel = string.Empty;
        public string sendermobile = string.Empty;
        public string senderemail = string.Empty;
        public string sex = string.Empty;

        /// <summary>
        /// Empty until CreateNewOrder fills it; GetMsgInfo puts it into the message title.
        /// </summary>
        public string ordernumber = string.Empty;
        /// <summary>
        /// Clamped to the member's available score, then raised in CreateNewOrder by the product
        /// exchange score before being frozen.
        /// </summary>
        public string usedscore = string.Empty;

        public string deliveryname = string.Empty;
        public string paymentname = string.Empty;

        /// <summary>
        /// URL-decoded, CheckStr-filtered value of the BrineRioUnionID cookie, empty when there is
        /// no cookie; saved as Order.ProviderExtend.
        /// </summary>
        public string providerextend = string.Empty;

        public cartstep3()
        {
            //生成订单之后不允许刷新

            if (HttpContext.Current.Request.HttpMethod != "POST")
            {

                BaseConfigInfo bsc = BaseConfigInfoProvider.GetRealBaseConfig();

                // Any non-POST request, a plain reload included, goes back to the cart; End stops
                // the rest of the request.
                HttpContext.Current.Response.Redirect(bsc.VirtualPath + "cart.aspx");
                HttpContext.Current.Response.End();
            }
            else
            {
               
                    if (HttpContext.Current.Request.Cookies["BrineRioUnionID"] != null)
                    {
                        providerextend = utils.CheckStr(HttpUtility.UrlDecode(HttpContext.Current.Request.Cookies["BrineRioUnionID"].Value));
                    }
               

                // Replaced below by the result of CouponPrice(), so the posted couponprice is not
                // what gets charged.
                couponprice = utils.BrineRioRequest("couponprice", "1", "0");
                delivery = utils.BrineRioRequest("delivery", "1");
                freight = "0";
                receiver = utils.BrineRioRequest("receiver", "1");
                paymethod = utils.BrineRioRequest("paymethod", "1");
                addr = utils.BrineRioRequest("addr", "1");
                post = utils.BrineRioRequest("post", "1");
                email = utils.BrineRioRequest("email", "1");
                building = utils.BrineRioRequest("building", "1");
                tel = utils.BrineRioRequest("tel", "1");
                mobile = utils.BrineRioRequest("mobile", "1");
                remark = utils.BrineRioRequest("remark", "1");
                package = utils.BrineRioRequest("productpackage", "1", "0");
                greetingcard = utils.BrineRioRequest("greetingcard", "1", "0");
                greetingcardcontent = utils.BrineRioRequest("greetingcardcontent", "1", "0");
                sex = utils.BrineRioRequest("rsex", "1", "0");

                // Display names come from the delivery and payment tables; with no matching row
                // they stay empty.
                DataTable dtd = DatabaseProvider.GetInstance().GetDeliveryByDllName(delivery);
                if (dtd.Rows.Count != 0) deliveryname = dtd.Rows[0]["Name"].ToString();

                dtd = DatabaseProvider.GetInstance().GetPaymentByName(paymethod);
                if (dtd.Rows.Count != 0) paymentname = dtd.Rows[0]["Name"].ToString();

                //运费按所选配送方式在收货地区的参数算出（同 cartstep1 的 act=payment），不取表单中的 freight
                try
                {
                    // If several rows match the delivery DllName, the last one sets the freight;
                    // any exception is swallowed and leaves freight at its last value.
                    foreach (DataRow dr in DatabaseProvider.GetInstance().GetIndexdeliverybyid(utils.BrineRioRequest("area", "1")).Rows)
                        if (dr["DllName"].ToString() == delivery)
                            freight = BrineRio.Delivery.DeliveryFactory.GetInstance(delivery).GetFreight(totalweight, totalnum, totalprice, dr["QueryArray"].ToString());
                }
                catch { }
               
                isinvoice = utils.BrineRioRequest("isinvoice", "1", "0");
                // Tax on the goods total: a total of 200 with OrderTax 6 gives 200 * 6 / 100 = 12.
                // It is reset to "0" below when no invoice is asked for.
                invoiceprice = utils.IsDecimal(config.OrderTax) ? (decimal.Parse(totalprice) * decimal.Parse(config.OrderTax) / 100).ToString() : "0";
                invoicehead = utils.BrineRioRequest("invoicehead", "1");

                isneedpackage = utils.BrineRioRequest("needpackage", "1", "0");
                isneedgreetingcard = utils.BrineRioRequest("needcard", "1", "0");
                usedscore = utils.BrineRioRequest("usedscore", "1", "0");

                // Score the member can spend; it is the upper bound for the deduction.
                int uscore = DatabaseProvider.GetInstance().GetIndexuserscore(username);
                if (usedscore == "")
                {
                    usedscore = "0";
                }
                //抵用积分以会员可用积分为限，抵用金额按积分换钱比例由积分算出，不取表单中的 usedmoney
                usedscore = Math.Max(0, Math.Min(int.Parse(usedscore), uscore)).ToString();
                // Score divided by ScoreToPricePrecent, rounded to two places: 300 with a ratio of
                // 100 gives 3. A score of "0" skips the division, so the ratio is not parsed.
                usedmoney = usedscore == "0" ? "0" : Math.Round(decimal.Parse(usedscore) / decimal.Parse(config.ScoreToPricePrecent), 2).ToString();

                couponprice = CouponPrice();

                // This is a string comparison, so a coupon price of "0.00" counts as used.
                if (couponprice != "0")
                {
                    coupon = utils.BrineRioRequest("coupon", "1", "0").Replace(",", "-");
                }
                else
                {
                    coupon = "未使用优惠券";
                }


                issame = utils.BrineRioRequest("issame", "1");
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

                // With no invoice, the tax worked out above and the invoice title are both
                // dropped.
                if (isinvoice == "0")
                {
                    invoiceprice = "0";
                    invoicehead = "";
                }
                // Defaults that stay in place unless a chosen package or card row is found.
                packageprice = "0";
                greetingcardprice = "0";
                packagename = "未选择";
                greetingcardname = "未选择";

                if (isneedpackage == "1")
                {
                    // The posted package id must parse as a long; if no row is found, the default
                    // name and a price of "0" remain.
                    DataTable dt = DatabaseProvider.GetInstance().GetProductPackageSearch(long.Parse(package),"");
                    if (dt.Rows.Count != 0)
                    {
                        packagename = dt.Rows[0]["Name"].ToString();
                        packageprice = dt.Rows[0]["Price"].ToString();

                        //免费门槛
                        if (decimal.Parse(this.totalprice) >= decimal.Parse(dt.Rows[0]["FreePrice"].ToString()) && dt.Rows[0]["FreePrice"].ToString() != "0.00")
                        {
                            // Goods total 150 with FreePrice 100 makes the package free; a
                            // FreePrice of "0.00" never waives it.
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
                    DataTable dt = DatabaseProvider.GetInstance().GetGreetingCardSearch(long.Parse(greetingcard), "");
                    if (dt.Rows.Count != 0)
                    {
                        greetingcardname = dt.Rows[0]["Name"].ToString();
                        // Same pricing rule as the package: free once the goods total reaches a
                        // non-"0.00" FreePrice.
                        greetingcardprice = dt.Rows[0]["Price"].ToString();
                        //免费门槛
                        if (decimal.Parse(this.totalprice) >= decimal.Parse(dt.Rows[0]["FreePrice"].ToString()) && dt.Rows[0]["FreePrice"].ToString() != "0.00")
                        {
                            greetingcardprice = "0";
                        }
                    }
                }
                else
                {
                    // Set to "0" so GetInfo stores card id 0 when no card is wanted.
                    greetingcard = "0";
                }





                // Goods-only total, kept before the extras are added; GetInfo saves it as both the
                // old and new product price.
                this.oldtotalprice = this.totalprice;

                // Gross total: goods 200 + freight 10 + tax 12 + card 5 + package 0 = 227. GetInfo
                // saves it as OriginalPrice.
                this.totalprice = ((decimal.Parse(this.totalprice) + decimal.Parse(freight)) + decimal.Parse(invoiceprice) + decimal.Parse(greetingcardprice) + decimal.Parse(packageprice)).ToString();

                this.modifyprice = ((decimal.Parse(usedmoney) + decimal.Parse(couponprice))).ToString();
                // Payable amount: 227 - 3 score money - 20 coupon = 204, with modifyprice 23. A
                // negative result is clamped to "0".
                this.newtotalprice = (decimal.Parse(totalprice) - decimal.Parse(usedmoney) - decimal.Parse(couponprice)).ToString();
                if (decimal.Parse(newtotalprice) < 0)
                    newtotalprice = "0";



                // Without act=neworder nothing is written; the page only gets the computed figures
                // and the hidden fields.
                if (utils.BrineRioRequest("act", "1") == "neworder")
                {
                    this.CreateNewOrder();
                }
                // After an order, CreateNewOrder's Response.Redirect ends the response, so in
                // practice this runs on the summary path.
                this.CreateHiddenField();
            }
        }

        /// <summary>
        /// Re-emits every posted form key as a hidden input, so a resubmitted confirmation form
        /// carries the same checkout data. Values go through BrineRioRequest rather than the raw
        /// form.
        /// </summary>
        private void CreateHiddenField()
        {

            foreach (string s in HttpContext.Current.Request.Form)
            {

                hiddenField += "<input type=hidden name=\"" + HttpUtility.HtmlEncode(s) + "\" value=\"" + HttpUtility.HtmlEncode(utils.BrineRioRequest(s, "1")) + "\">";
            }
        }

        /// <summary>
        /// Order of steps: number the order, add activity gifts to the cart, insert the order and
        /// its products, update counts and stock, freeze score, mark the coupon used, clear the
        /// cart, then email, save the address and redirect.
        /// </summary>
        private void CreateNewOrder()
        {
            //生成订单号
            this.ordernumber = GetOrderNumber();
            // 生成活动赠送商品
            CreateActivityPresent(ordernumber);

            //生成订单记录
            DatabaseProvider.GetInstance().InsertNewOrder(this.GetInfo());
            //计算订单产品明细中的销售点积分
            DatabaseProvider.GetInstance().InsertOrderProduct(ordernumber, username, guid);
            //扣除订单使用的产品数量
            DatabaseProvider.GetInstance().UpdateOrderProductCount(username, guid);

            // Only when ByStockTiming is "0" is storage reduced at order time; any other value
            // skips it here.
            if (config.ByStockTiming.Value == "0")
            {
                DatabaseProvider.GetInstance().UpdateOrderProductStorage(username, guid);
            }

            int productscore = 0;
            string productid = string.Empty;
            // Collects cart product ids as "12,15," and trims the trailing comma before looking up
            // exchange scores.
            DataTable dtc = DatabaseProvider.GetInstance().GetCartByUsername(guid, username);
            if (dtc.Rows.Count != 0)
            {
                for (int i = 0; i < dtc.Rows.Count; i++)
                {
                    productid = productid + dtc.Rows[i]["ProductID"] + ",";

                }

                DataTable dt = DatabaseProvider.GetInstance().GetProductChangeScore(productid.Substring(0, productid.Length - 1),guid,username);
                if (dt.Rows.Count != 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                   
                      
                        // Each row adds ChangeScore times CountScore, for example 50 * 2 = 100.
                        decimal res = decimal.Parse(dt.Rows[i]["ChangeScore"].ToString()) * decimal.Parse(dt.Rows[i]["CountScore"].ToString());
                        productscore += int.Parse(res.ToString());


                    }
                }

                   
            }


            // Frozen score is the deduction plus the exchange score: 300 + 100 = 400.
            this.usedscore = Convert.ToString(Int32.Parse(usedscore) + Int32.Parse(productscore.ToString()));
            // Guests (empty username) and a zero total skip freezing, and the order's used score
            // is left as GetInfo set it.
            if (username != "" && this.usedscore != "0")
            {
                DatabaseProvider.GetInstance().FrozenUserScoreOrder(username, this.usedscore, "订单积分抵用(" + this.ordernumber + ")-冻结" + this.usedscore + "分");
                // 更改订单中的积分
                DatabaseProvider.GetInstance().ChangeOrderUsedScore(ordernumber, this.usedscore);
            }


            // The coupon is only marked used when the coupon price string is not "0".
            if (couponprice != "0")
            {
                DatabaseProvider.GetInstance().UpdateUserCouponUsed(coupon, this.ordernumber);
            }

            //清空用户现在的购物车，不要写到后面，因为还有赠送的礼品
            DatabaseProvider.GetInstance().DeleteCartAll(guid, username);

            // 4.发送Email
            if (config.WhenOrderOperate_Finish.Value == "0")
            {
                // Order mail built from the "Order" provider, given the order number and "5" with
                // the default email config.
                EmailSend.ISendProvider em = EmailSend.MailSend.GetInstance("Order");
                em.ProcessMailContent(new string[] { this.ordernumber, "5" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
            }

            // 5.保存到常用地址 不填写不生成
            if (utils.BrineRioRequest("addressflag", "1", "0") == "1")
            {

                // Saves only the receiver's name, address, post code, tel, mobile and email;
                // building and sex are not copied.
                UserAddress ua = new UserAddress();

                ua.Name = this.receiver;
                ua.Address = this.addr;
                ua.PostCode = this.post;
                ua.Tel = this.tel;
                ua.Moblie = this.mobile;
                ua.Email = this.email;

                ua.UserName = this.username;

                DatabaseProvider.GetInstance().InsertUserAddress(ua);
            }


            // A non-empty direct value sends the buyer to a payment page carrying newtotalprice;
            // otherwise they go to the order detail page.
            string direct = utils.BrineRioRequest("direct", "1", "");

            string reurl = string.Empty;
            
            if (direct != "") 
            {
                if (paymethod == "Bank")
                {
                    reurl = BaseConfig.VirtualPath + "cartstep3_1.aspx?dllname=" + paymethod + "&id=" + ordernumber + "&price=" + this.newtotalprice;
                }
                else if (paymethod == "COD")
                {
                    reurl = BaseConfig.VirtualPath + "cartstep3_3.aspx?dllname=" + paymethod + "&id=" + ordernumber + "&price=" + this.newtotalprice;
                }
                else
                {
                    reurl = BaseConfig.VirtualPath + "cartstep3_2.aspx?dllname=" + paymethod + "&pay=" + paymethod + "&id=" + ordernumber + "&price=" + this.newtotalprice;
                } 

                HttpContext.Current.Response.Redirect(reurl);
            }
            else
              HttpContext.Current.Response.Redirect(BaseConfig.VirtualPath + "orderdetail.aspx?id=" + ordernumber);
        }

        /// <summary>
        /// For each activity that applies to this cart's guid, inserts each of its gift products
        /// into the cart with the fixed arguments shown, so they are in the cart when the order is
        /// written.
        /// </summary>
        private void CreateActivityPresent(string ordernumber)
        {
            //产品活动赠送处理
            DataTable dt = DatabaseProvider.GetInstance().GetIndexcartactivity(guid, "");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                //把活动赠送礼品插入购物车
                DataTable gift = DatabaseProvider.GetInstance().GetIndexactivitygift(dt.Rows[i]["id"].ToString(),"");
                for (int j = 0; j < gift.Rows.Count; j++)
                {
                    DatabaseProvider.GetInstance().InsertCartById(gift.Rows[j]["ID"].ToString(), guid, "1", username, "0", "(活动赠送)", "0", "0", "0", "0", "0.00", "0");
                }
            }
           
        }

        /// <summary>
        /// Sends one virtual card per unit: a cart row with count 3 calls
        /// SendVritualCardByProductID three times, using LoginID.
        /// </summary>
        private void SendVritualCard()
        {
            DataTable dt = new DataTable();

            dt = DatabaseProvider.GetInstance().GetCartByUsername(guid, this.LoginID);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < int.Parse(dt.Rows[i]["count"].ToString()); j++)
                {
                    this.SendVritualCardByProductID(dt.Rows[i]["ProductID"].ToString(), this.LoginID);
                }
            }


        }

        /// <summary>
        /// Only when an unsold card exists: marks it sold against ordernumber, stores the message,
        /// then mails through the "VirtualCard" provider using the card id.
        /// </summary>
        private void SendVritualCardByProductID(string id, string username)
        {

            UserMsg sender = this.GetMsgInfo(id, username);
            if (sender != null)
            {
                DatabaseProvider.GetInstance().UpdateVirtualCardStatus(this.GetVirtualInfo(ordernumber, sender.ID.ToString()));
                DatabaseProvider.GetInstance().InsertUserMsg(sender);

                EmailSend.ISendProvider em = EmailSend.MailSend.GetInstance("VirtualCard");
                em.ProcessMailContent(new string[] { sender.ID.ToString(), "10" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
            }

        }

        /// <summary>
        /// Update record flagging the card sold (IsSold 1) to this order at the current time.
        /// </summary>
        private VirtualCard GetVirtualInfo(string ordernumber, string vid)
        {
            VirtualCard sender = new VirtualCard();
            sender.ID = int.Parse(vid);
            sender.OrderNumber = ordernumber;
            sender.IsSold = 1;
            sender.SoldDate = DateTime.Now;
            return sender;
        }


        /// <summary>
        /// Takes the first unsold card row for the product and decrypts its number and password
        /// with that row's privatekey. The message ID is set to the card id, which the caller
        /// reuses to mark the card sold.
        /// </summary>
        private UserMsg GetMsgInfo(string id, string username)
        {
            DataTable dtVirtulCard = DatabaseProvider.GetInstance().GetVirtualCardUnSold(id);
            if (dtVirtulCard.Rows.Count == 0)
            {
                return null;
            }

            string key = dtVirtulCard.Rows[0]["privatekey"].ToString();
            string cardnumber = this.DecodeCard(key, dtVirtulCard.Rows[0]["number"].ToString());
            string cardpassword = this.DecodeCard(key, dtVirtulCard.Rows[0]["password"].ToString());
            string content = this.MakeContent(cardnumber, cardpassword);
            UserMsg sender = new UserMsg();
            sender.Title = "您购买的卡号和密码-单号：" + ordernumber;
            sender.Content = content;
            sender.SendName = "系统自动";
            sender.MsgTo = username;

            sender.ID = int.Parse(dtVirtulCard.Rows[0]["id"].ToString());

            return sender;
        }

        #region 加密解密
        /// <summary>
        /// Decrypts with whatever instance EncrpytFactory.CreateInstance returns for the row's key.
        /// </summary>
        private string DecodeCard(string SelfKey, string number)
        {
            return EncrpytFactory.CreateInstance(SelfKey).Decrypt(number);
        }

        private string MakeContent(string cardnumber, string cardpassword)
        {
            return "您购买的卡号是：" + cardnumber + "， 您的密码是：" + cardpassword;
        } 
        #endregion

        /// <summary>
        /// yyMMddHHmm, then a random 0000 to 9998 (the upper bound of Next is exclusive), then
        /// today's order count plus one, padded: random 42 and count 17 give "...00420018". PadLeft
        /// never truncates, so a count past 9999 lengthens the number.
        /// </summary>
        private string GetOrderNumber()
        {
            string no = string.Empty;
            no = System.DateTime.Now.ToString("yyMMddHHmm");
            // 生产随机号码   
            System.Random objran = new Random((int)System.DateTime.Now.Ticks);
            no += objran.Next(0, 9999).ToString().PadLeft(4, '0');
            no += (Int32.Parse(DatabaseProvider.GetInstance().GetOrderCountToday()) + 1).ToString().PadLeft(4, '0');
            return no;
        }

        /// <summary>
        /// Maps the computed fields into an Order; sex, package and greetingcard must be integer
        /// strings, and the price fields must be decimal strings.
        /// </summary>
        private Order GetInfo()
        {


            Order sender = new Order();
            sender.Number = this.ordernumber;
            sender.UserName = this.LoginID;
            sender.SendName = this.sender;
            sender.SendTel = this.sendertel;
            sender.SendMobile = this.sendermobile;
            sender.SendEmail = this.senderemail;
            sender.ReceiveName = this.receiver;
            sender.ReceiveAddress = this.addr;
            sender.ReceivePostCode = this.post;
            sender.ReceiveTel = this.tel;
            sender.ReceiveMobile = this.mobile;
            sender.ReceiveSex = Int32.Parse(this.sex);

            sender.Payment = paymethod;
            sender.Delivery = delivery;
            sender.Remark = this.remark;
            sender.ProductPackageID = int.Parse(this.package);
            sender.ProductPackagePrice = decimal.Parse(this.packageprice);
            sender.GreetingCardID = int.Parse(this.greetingcard);
            sender.GreetingCardPrice = decimal.Parse(this.greetingcardprice);
            sender.GreetingCardInfomation = this.greetingcardcontent;
            sender.Fee = decimal.Parse(this.freight);
            sender.Price = decimal.Parse(this.newtotalprice);
            // Stored as a negative: modifyprice 23 becomes -23.
            sender.PriceModify = 0 - decimal.Parse(this.modifyprice);
            sender.IsInvoice = Int32.Parse(this.isinvoice);
            sender.InvoiceHead = this.invoicehead;
            sender.InvoicePrice = decimal.Parse(this.invoiceprice);
          
            sender.Building = this.building;
            // Left at 0 here; CreateNewOrder sets the real value after insertion through
            // ChangeOrderUsedScore.
            sender.UsedScore = 0;
            sender.CouponNumber = coupon;
            sender.CouponTradePrice = decimal.Parse(this.couponprice);
            sender.NewProductPrice = decimal.Parse(this.oldtotalprice);
            sender.OldProductPrice = decimal.Parse(this.oldtotalprice);
            sender.OriginalPrice = decimal.Parse(this.totalprice);
            sender.ScoreTradePrice = decimal.Parse(this.usedmoney);

            sender.ProviderExtend = providerextend;
            //消费赠送积分


            int score = 0;

            int presentProductCount = 0;

            // Bonus score is score times count for each cart row; presentProductCount adds the
            // counts of rows whose product is flagged ispresent "1".
            DataTable dti = DatabaseProvider.GetInstance().GetIndexusercart(guid, this.LoginID);
            DataTable dtip = null;
            for (int i = 0; i < dti.Rows.Count; i++)
            {

                score += int.Parse(dti.Rows[i]["score"].ToString()) * int.Parse(dti.Rows[i]["count"].ToString());
                dtip = DatabaseProvider.GetInstance().GetIndexproductdetail(dti.Rows[i]["productid"].ToString(), "ispresent");
                if (dtip.Rows[0]["ispresent"].ToString() == "1")
                {
                    presentProductCount += int.Parse(dti.Rows[i]["count"].ToString());
                }
            }
            //捆绑销售的积分


            dti = DatabaseProvider.GetInstance().GetIndexcartbindingbyusername(this.LoginID);
            // Bundle-sale rows add score times salecount: cart 10 * 2 plus bundle 5 * 3 gives 35.
            for (int i = 0; i < dti.Rows.Count; i++)
            {

                score += int.Parse(dti.Rows[i]["score"].ToString()) * int.Parse(dti.Rows[i]["salecount"].ToString());
            }

            sender.Score = score;

            return sender;
        }
    }
}
