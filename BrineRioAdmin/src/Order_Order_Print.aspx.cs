/*
 * Builds a printable order sheet by filling a template, read from the PrintTemplate setting, with
 * one order's data and writing the resulting HTML straight to the response. Page_Load takes the
 * order number from the "id" request value, and DataView replaces placeholders in turn for the
 * customer, status, package, greeting card, product rows, totals and printer. The repeated block
 * between {$OrderLoop} and {$End OrderLoop} is expanded once per ordered product. An exception
 * that reaches Page_Load shows a failure message linking back to the order list instead of the
 * sheet.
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
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Order_Order_Print : AdminPage
    {
        private string OrderNumber = "";     //获取订单ID  
        /// <summary>
        /// Field initializer, so the template is read each time the page object is created, and
        /// each Replace after that rewrites s.
        /// </summary>
        private string s = DatabaseProvider.GetInstance().ReadSingleNode("PrintTemplate");
        const int PageCount = 20;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                try{
                    // Single quotes are stripped from the id. A missing id throws on Replace and
                    // lands in the catch below.
                    OrderNumber = this.Page.Request["id"].Replace("'", "");
                    // Fills every {$OrderNumber} with the HTML-encoded value before DataView runs.
                    s = s.Replace("{$OrderNumber}", HttpUtility.HtmlEncode(OrderNumber));
                    DataView();
                    Response.Write(s);
                }
                catch{
                    utils.ShowFail(new string[] { Resources.Resource.ReturnList, "Order_Order_Manage.aspx" }, Resources.Resource.NoActiveOrder);
                }
            }

        }

        #region 绑定数据
        private void DataView()
        {
            // Running total of the Count column over all product rows, written later as
            // {$ProductCnt}.
            int intCount = 0;
            DataTable dt = DatabaseProvider.GetInstance().GetOrderByNumber(this.OrderNumber);
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                s = s.Replace("{$OrderNumber}", OrderNumber);
                s = s.Replace("{$UserName}", HttpUtility.HtmlEncode(dr["UserName"].ToString()));

                #region 订单状态
                try
                {
                    // Scans all states and uses the first one whose ID equals the order's
                    // StatusID, with "→" removed from its name. If none matches or the lookup
                    // throws, {$StatusName} stays in the output.
                    DataTable drTbl = DatabaseProvider.GetInstance().GetOrderStatesAll("");
                    foreach (DataRow drIO in drTbl.Rows)
                    {
                        if (drIO["ID"].ToString() == dr["StatusID"].ToString())
                        {
                            s = s.Replace("{$StatusName}", drIO["Name"].ToString().Replace("→", ""));
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                catch { }
                #endregion

                s = s.Replace("{$ReceivePostCode}", HttpUtility.HtmlEncode(dr["ReceivePostCode"].ToString()));
                s = s.Replace("{$ReceiveName}", HttpUtility.HtmlEncode(dr["ReceiveName"].ToString()));
                s = s.Replace("{$ReceiveTel}", HttpUtility.HtmlEncode(dr["ReceiveTel"].ToString()));
                s = s.Replace("{$ReceiveMobile}", HttpUtility.HtmlEncode(dr["ReceiveMobile"].ToString()));
                s = s.Replace("{$ReceiveAddress}", HttpUtility.HtmlEncode(dr["ReceiveAddress"].ToString()));
                s = s.Replace("{$Building}", HttpUtility.HtmlEncode(dr["Building"].ToString()));


                #region 绑定订单包装
                try
                {
                    // A null ID, or a lookup that returns no row, throws here, and the catch
                    // leaves {$PackageName} empty. The same happens for the greeting card below.
                    DataTable dtPackage = DatabaseProvider.GetInstance().GetProductPackageSearch(Convert.ToInt64(dr["ProductPackageID"]),"");
                    s = s.Replace("{$PackageName}", dtPackage.Rows[0]["Name"].ToString());
                }
                catch
                {
                    s = s.Replace("{$PackageName}", "");
                }
                #endregion

                #region 绑定订单贺卡
                try
                {
                    DataTable dtGreeting = DatabaseProvider.GetInstance().GetGreetingCardSearch(Convert.ToInt64(dr["GreetingCardID"]),"");
                    s = s.Replace("{$GreetingName}", dtGreeting.Rows[0]["Name"].ToString());
                }
                catch
                {
                    s = s.Replace("{$GreetingName}", "");
                }
                #endregion

                #region 获取订单商品列表
                DataTable dtShow = DatabaseProvider.GetInstance().GetOrderProduct(this.OrderNumber);
                string strCopy = "";
                string tempS = "";
                string ss = "";
                // With no product rows this loop never runs and strCopy stays empty, so the final
                // block replace only matches if the two markers touch.
                for (int i = 0; i < dtShow.Rows.Count; i++)
                {
                    #region 订单内容列表
                    // The markers are found again on each pass, but s does not change inside the
                    // loop, so strCopy is the same body every time. 12 is the length of
                    // "{$OrderLoop}", so with begin 100 and end 150 the body is characters 112 to
                    // 149. ss restarts from that body for each row.
                    int begin = s.IndexOf("{$OrderLoop}");
                    int end = s.IndexOf("{$End OrderLoop}");
                    if (begin != -1)
                    {
                        strCopy = s.Substring(begin + 12, end - begin - 12);
                        ss = strCopy;
                    }
                    if (i < dtShow.Rows.Count)
                    {
                        #region 模板绑定
                        DataRow drData = dtShow.Rows[i];
                        // The image path gets "../" in front and a _tmp suffix before known
                        // extensions, so "img/a.jpg" becomes "../img/a_tmp.jpg".
                        string src = "../" + drData["Src"].ToString();
                        src = src.Replace(".gif", "_tmp.gif");
                        src = src.Replace(".png", "_tmp.png");
                        src = src.Replace(".jpg", "_tmp.jpg");
                        src = src.Replace(".jpeg", "_tmp.jpeg");
                        intCount += Convert.ToInt32(drData["Count"]);
                        ss = ss.Replace("{$Number}", drData["Number"].ToString());
                        if (src.Trim() != "")
                        {
                            ss = ss.Replace("{$tmp}", src);
                        }
                        ss = ss.Replace("{$OrderName}", drData["Name"].ToString());
                        ss = ss.Replace("{$PropertysText}", drData["PropertysText"].ToString());
                        ss = ss.Replace("{$OrderPrice}", drData["OrderPrice"].ToString());
                        ss = ss.Replace("{$Count}", drData["Count"].ToString());
                        // Line total is OrderPrice times Count, so 12.50 and 3 give 37.50.
                        ss = ss.Replace("{$AllPrice}", Convert.ToString(Convert.ToDecimal(drData["OrderPrice"]) * Convert.ToInt32(drData["Count"])));
                        ss = ss.Replace("{$PropertysText}", drData["PropertysText"].ToString());

                        #endregion
                        tempS += ss;
                    }

                    #endregion
                }
                // Swaps the whole marked block, markers included, for the filled rows joined in
                // order.
                this.s = s.Replace("{$OrderLoop}" + strCopy + "{$End OrderLoop}", tempS);
                #endregion

                #region 价格相关
                s = s.Replace("{$ProductCnt}", intCount.ToString());
                // The money fields are written with plain ToString, so their format follows the
                // server culture and they are not HTML-encoded.
                s = s.Replace("{$NewProductPrice}", dr["NewProductPrice"].ToString());
                s = s.Replace("{$InvoicePrice}", dr["InvoicePrice"].ToString());
                s = s.Replace("{$Fee}", dr["Fee"].ToString());
                s = s.Replace("{$PaymentPrice}", dr["PaymentPrice"].ToString());
                s = s.Replace("{$ProductPackagePrice}", dr["ProductPackagePrice"].ToString());
                s = s.Replace("{$GreetingCardPrice}", dr["GreetingCardPrice"].ToString());
                s = s.Replace("{$Price}", dr["Price"].ToString());
                s = s.Replace("{$Remark}", HttpUtility.HtmlEncode(dr["Remark"].ToString()));
                #endregion

                #region 管理员备注
                s = s.Replace("{$AdminRemark}", dr["AdminRemark"].ToString());
                #endregion

                #region 打印日期,打印人
                // The print time uses the server's local clock and culture, and the printer is the
                // LoginID of the signed-in admin.
                s = s.Replace("{$PrintTime}", DateTime.Now.ToString());
                s = s.Replace("{$PrintMan}", this.LoginID);
                #endregion
            }

        }
        #endregion


    }
}
