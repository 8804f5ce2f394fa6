/*
 * Runs the checkout page of the shopping cart. The constructor reads the "act" request value and
 * either prepares page state or answers one AJAX-style step by writing an HTML or text fragment
 * and ending the response. On a plain page load, calculateMoney first writes freight and invoice
 * charges into the user's cached order row. loadUserSavedInfo then reads that row and the current
 * consignee address into the protected fields and flags that every later step depends on. Each
 * save step (address, delivery and payment, package and card, invoice) inserts or updates the
 * cached row, and a matching show step reads it back to render a summary. Prices are kept as
 * decimal text; totalprice becomes the sum of all charges while orderprice keeps the goods-only
 * amount.
 */
using System;
using System.Data;
using BrineRio.Delivery;
using System.Web;
using BrineRio.Common;
using System.Text;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Config;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
/// <summary>
/// Checkout page built on CartPage, whose username, guid, LoginID, totalprice, totalweight,
/// totalnum and config members it uses. All of its work happens in the constructor, which ends the
/// response for every named step.
/// </summary>
public class cartstep : BrineRio.Web.UI.CartPage
{
    private string act = string.Empty;
    /// <summary>
    /// Cap on the points the order may use, as text. It is "0" when the order is below the
    /// configured minimum and is filled only on a plain page load.
    /// </summary>
    protected string maxscore = string.Empty;
    /// <summary>
    /// Message shown beside the points box, followed by a hidden input that carries maxscore.
    /// </summary>
    protected string scorecontent = string.Empty;
	/// <summary>
	/// Freight, invoice, package and card charges are stored as decimal strings. The "0" defaults
	/// let loadUserSavedInfo add them into totalprice with decimal.Parse even when nothing has been
	/// saved.
	/// </summary>
	protected string feeprice = "0";
	protected string invoiceprice = "0";
	protected string packageprice = "0";
	protected string greetingprice = "0";
    /// <summary>
    /// Goods-only amount, copied from totalprice before the charges are added. The invoice tax and
    /// the freight recalculated in savePayAndDly are both based on it.
    /// </summary>
    protected string orderprice = "0";
    /// <summary>
    /// Only the value "1" is ever tested. It marks a cart with no non-virtual items, which hides
    /// the delivery choice and forces freight to zero.
    /// </summary>
    protected string isvirtual = "wode";
    protected bool hasDelivery = false;				//是否已经保存了配送方式
	protected bool hasInvoice = false;				//是否已经保存了发票信息
	protected bool hasPackage = false;				//是否已经保存了包装信息
    protected bool hasCurrentAddr = false;          //是否已经保存了当前收货人信息
    protected bool hasOrderInfo = false;            //是否已经保存了当前订单信息
    /// <summary>
    /// Stays null when the user has no current address. showPdForm reads its AreaName to choose the
    /// delivery area.
    /// </summary>
    protected DataRow drCurAddr_member = null;      //存储当前账户的收货信息
	/// <summary>
	/// Stays null when no order row is cached. The form builders check for null before reading
	/// saved choices from it.
	/// </summary>
	protected DataRow drOrderInfo_member = null;	//存储当前账户的订单缓存信息
    /// <summary>
    /// Response captured when the page object is built, and every step writes through it.
    /// HttpResponse.End aborts the request thread, so code after an End call does not run.
    /// </summary>
    HttpResponse __response = HttpContext.Current.Response;

    public cartstep()
    {
        // The step to perform. An empty value means a full page load.
        string act = utils.BrineRioRequest("act");

        // The count comes back as text. Exactly "0" non-virtual items makes the whole cart count
        // as virtual.
        if (DatabaseProvider.GetInstance().GetCartNotVirtualCount(username, guid) == "0")
        {
            isvirtual = "1";
        }

        //第一步：默认要执行的代码
        if (act.Length <= 0)    //只有购物车进入时需要计算总价
        {
            // Runs before loadUserSavedInfo, so the fee and invoice price written here are read
            // back in the same request. At this point totalprice still holds only the goods
            // amount.
            calculateMoney();   //计算运费、发票费用
        }

        // Must run before the switch. The save steps choose between insert and update from
        // hasCurrentAddr and hasOrderInfo, and the show steps read the price fields filled here.
        loadUserSavedInfo();    //加载已保存的收货人、配送信息

        //第二步：根据关键字调用不同的操作
		string _id=utils.BrineRioRequest("id"); 
        // These request values are used only by the coupon and getArea steps.
        string couponstr = utils.BrineRioRequest("coupon");
        string _areaId = utils.BrineRioRequest("areaId");
        string level = utils.BrineRioRequest("level");
		DataTable dt;

        // Every named case ends the response, either directly or inside the show method it calls.
        // The points calculation below therefore runs only for an empty or unrecognised act.
        switch (act)
        {
            case "getArea":		    //查询地区
                // Loads the areas under the given parent for the given level. OutPutArea writes
                // them as a name-to-id object.
                dt =DatabaseProvider.GetInstance().GetIndexareasearch(_areaId,level);
                OutPutArea(dt,level);
                HttpContext.Current.Response.End();
                break;
            case "getDelivery":     //查询配送
                // OutPutArea and OutPutDelivery only write, so the response is ended here by the
                // caller.
                OutPutDelivery();
                HttpContext.Current.Response.End();
                break;
            case "saveCurrentAddr"://保存收货人资料
                // Saves and then shows the address. showAddressInfo re-reads the stored row so the
                // reply reflects what was persisted, and it also clears the cached order details.
                saveCurrentAddr();
                showAddressInfo();
                break;
            case "getCurrentAddr":
                // false renders the whole form, including the list of saved addresses and the
                // submit button.
                showAddressForm(false);
                break;
            case "changeCurrentAddr":
                // true renders only the inner input table, filled from the address whose id is in
                // the request.
                showAddressForm(true);
                break;
            case "getPayAndDly":		//获取配送及支付方式
                showPdForm();
                break;
			case "savePayAndDly":		//保存配送及支付方式
				savePayAndDly();
				showPdInfo();
				break;
			case "calcFee":				//计算运费
				showCalcFee();
				break;
			case "getPackage":			//获取商品包装及祝福贺卡
				showPackageForm();
				break;
			case "savePackage":			//保存商品包装及祝福贺卡
				savePackage();
				showPackageInfo();
				break;
			case "getInvoice":			//获取发票信息
                showInvoiceForm();
				break;
			case "saveInvoice":			//保存发票信息
                saveInvoice();
                showInvoiceInfo();
				break;
            case "coupon":
                // A reply of "none", in any letter case, rejects the code at once. Any other reply
                // is sent only when CouponCanUsed also passes; otherwise that method's reason text
                // is sent instead.
                string ret = DatabaseProvider.GetInstance().GetIndexcheckcoupon(couponstr, username,"999999999");
                if (ret.ToLower() == "none")
                {
                    __response.Write("none");
                    __response.End();
                }
                else
                {
                    string strcoupon = string.Empty;
                    if (CouponCanUsed(couponstr,ref strcoupon ))
                    {
                        __response.Write(ret);
                        __response.End();
                    }
                    else {
                        __response.Write(strcoupon);
                        __response.End();
                    }
                }
                break;
            case "getPriceInfo":
                showPriceInfo();
                break;
			case "submitCheck":
                showCheckInfo();
                break;
            default:
                break;
        }
        // totalprice here already includes the charges added by loadUserSavedInfo. Example: a
        // minimum of 100 and a total of 250 passes; with UseSorce_Precent 20 and
        // ScoreToPricePrecent 10, 250 / 100 * 20 * 10 = 500 points, rounded to a whole number.
        if (decimal.Parse(config.UseSorce_MinPrice) > decimal.Parse(totalprice))
        {
            maxscore = "0";
            scorecontent = "您的订单必须满" + config.UseSorce_MinPrice + "才可以使用积分! <a href='" + BaseConfig.VirtualPath + "index.aspx'>[继续购物]</a>";
        }
        else
        {
            maxscore = Math.Round(decimal.Parse(totalprice) / 100 * int.Parse(config.UseSorce_Precent) * int.Parse(config.ScoreToPricePrecent), 0).ToString();
            scorecontent = "您的订单最多可以使用" + maxscore + "积分来抵换货款!";

        }
        // The hidden input with id maxscore carries the cap into the page, so it can be read by
        // element id.
        scorecontent = scorecontent + "<input type=hidden value='" + maxscore + "' id='maxscore'>";
    }

    /// <summary>
    /// 计算运费、发票费用
    /// </summary>
    void calculateMoney()
    {
        // Uses only the first cached order row. Nothing is recalculated when the user has no row.
        DataTable dt_product = DatabaseProvider.GetInstance().GetUserOrderInfo(username);

        if (dt_product.Rows.Count > 0)
        {
            DataRow dr_product = dt_product.Rows[0];

            // A saved delivery name selects the freight calculator. Any name containing CUSTOM is
            // served by the single Custom implementation.
            if (dr_product["Delivery"].ToString().Length > 0)   //计算运费
            {
                string dllname = dr_product["Delivery"].ToString();
                if (dllname.Contains("CUSTOM"))
                {
                    dllname = "Custom";
                }
                // GetFreight receives weight, item count, goods total and the saved QueryArray
                // text. It returns the fee as a string, which is stored unchanged.
                string thisFee = DeliveryFactory.GetInstance(dllname).GetFreight(totalweight, totalnum, totalprice, dr_product["QueryArray"].ToString());
                // Virtual carts still get a stored fee, but it is always zero.
                if (isvirtual == "1") thisFee = "0";
                DatabaseProvider.GetInstance().UpdateUserOrderFee(username, thisFee);
            }

            if (Convert.ToBoolean(dr_product["IsInvoice"]))  //计算发票费用
            {
                string invPrice = "0";
                // OrderTax is a percentage of the goods total: 200 at 6 gives 200 * 6 / 100 = 12.
                // A non-numeric setting gives 0.
                if (utils.IsDecimal(config.OrderTax)) invPrice = (decimal.Parse(totalprice) * decimal.Parse(config.OrderTax) / 100).ToString();
                else invPrice = "0";

                DatabaseProvider.GetInstance().UpdateUserOrderInvPrice(username, invPrice);
            }
        }
    }

    /// <summary>
    /// 加载已保存的收货人、配送信息
    /// </summary>
    private void loadUserSavedInfo()
    {
        // Both lookups use only the first row returned. An empty table leaves the matching flag
        // false and the member row null.
        DataTable dt_addr = DatabaseProvider.GetInstance().GetUserCurrentAddr(username);
        DataTable dt_order = DatabaseProvider.GetInstance().GetUserOrderInfo(username);

        if (dt_addr.Rows.Count > 0)
        {
            hasCurrentAddr = true;
            drCurAddr_member = dt_addr.Rows[0];
        }

        if (dt_order.Rows.Count > 0)
        {
            hasOrderInfo = true;

            DataRow dr_order = dt_order.Rows[0];
            drOrderInfo_member = dr_order;
            // A saved delivery or payment counts as a saved delivery step. Only then is the stored
            // fee copied into feeprice; otherwise freight stays "0".
            if (dr_order["Delivery"].ToString().Length > 0 || dr_order["Payment"].ToString().Length > 0)
            {
                feeprice = dr_order["fee"].ToString();
                hasDelivery = true;             //判断是否已经保存了配送方式
            }
            if (dr_order["InvoiceHead"].ToString().Length > 0) hasInvoice = true;       //判断是否已经保存了开票信息
            if (dr_order["PackageId"].ToString().Length > 0) hasPackage = true;          //判断是否已经保存了包装信息
            // The stored invoice price counts only while the order is flagged for an invoice.
            if (Convert.ToBoolean(dr_order["IsInvoice"])) invoiceprice = dr_order["InvoicePrice"].ToString();  //计算开票金额

            // Empty ids become "0", so long.Parse below never receives an empty string.
            string packageId = dr_order["PackageId"].ToString().Length > 0 ? dr_order["PackageId"].ToString() : "0";
            string greetingId = dr_order["GreetingId"].ToString().Length > 0 ? dr_order["GreetingId"].ToString() : "0";
            if (Convert.ToBoolean(dr_order["IsPackage"]))
            {
                // The package price applies unless totalprice, still goods-only here, reaches the
                // package's FreePrice. With price 5 and FreePrice 100, a 120 order pays 0 and an
                // 80 order pays 5. A package id with no row leaves the charge at 0.
                DataTable temp = DatabaseProvider.GetInstance().GetProductPackageSearch(long.Parse(packageId), "");
                if (temp.Rows.Count != 0)
                {
                    packageprice = temp.Rows[0]["Price"].ToString();//计算包装费
                    if (decimal.Parse(totalprice) >= decimal.Parse(temp.Rows[0]["FreePrice"].ToString()))//根据免费金额判断是否收取包装费
                        packageprice = "0";
                }
            }

            if (Convert.ToBoolean(dr_order["IsGreeting"]))
            {
                // Greeting cards follow the same rule as packages: price, waived at or above
                // FreePrice, and 0 when the id has no row.
                DataTable temp = DatabaseProvider.GetInstance().GetGreetingCardSearch(long.Parse(greetingId), "");
                if (temp.Rows.Count != 0)
                {
                    greetingprice = temp.Rows[0]["Price"].ToString(); //计算贺卡费
                    if (decimal.Parse(totalprice) >= decimal.Parse(temp.Rows[0]["FreePrice"].ToString()))//根据免费金额判断是否收取贺卡费
                        greetingprice = "0";
                }
            }
        }

        // orderprice keeps the goods amount before totalprice becomes the sum of all charges.
        // Example: 200 + fee 10 + invoice 12 + package 5 + card 0 = 227.
        orderprice = totalprice;
        totalprice = (decimal.Parse(totalprice) + decimal.Parse(feeprice) + decimal.Parse(invoiceprice) + decimal.Parse(packageprice) + decimal.Parse(greetingprice)).ToString();

        // For a visitor who is not logged in, invoiceprice is replaced by the tax on orderprice.
        // This happens after totalprice has been summed, so only the displayed invoice figure
        // changes.
        if (!IsLogin())
        {
            if (utils.IsDecimal(config.OrderTax)) invoiceprice = (decimal.Parse(orderprice) * decimal.Parse(config.OrderTax) / 100).ToString();
            else invoiceprice = "0";
        }
    }

	/// <summary>
	/// 显示收货人信息表单
	/// </summary>
	private void showAddressForm(bool isChange)
	{
		// Starts from the current consignee. When isChange is set, it is replaced by the saved
		// address whose id comes from the request, looked up together with CookieLoginIDTemp.
		DataTable dt_cur = DatabaseProvider.GetInstance().GetUserCurrentAddr(username);
		if (isChange) dt_cur = DatabaseProvider.GetInstance().GetUserAddressById(Convert.ToInt32(utils.BrineRioRequest("id")), CookieLoginIDTemp);

		DataTable dt_area = null;
		StringBuilder sb = new StringBuilder();
		string[] strlist = null;
		if (!isChange)  //如果不是修改当前收货人信息，展示form的头部
		{
			// The form posts back to this page with act=saveCurrentAddr, so the save and the
			// summary reply come from the same constructor switch.
			sb.Append("<form action='" + BaseConfig.VirtualPath + "cartstep.aspx?act=saveCurrentAddr' id='addrForm' name='addrForm' method='post'>\n");
			sb.Append("<div class='o_write'>\n");
			sb.Append("<h1><b>收货人信息</b>&nbsp;<a href='javascript:void(0)' onclick='CartOrder.closeForm_Address()'>[关闭]</a> <span><a href='" + BaseConfig.VirtualPath + "member/User_Address_Manage.aspx' target='_blank' style='color:#FF6600;'>[管理收货人地址]</a></span> </h1>\n");
			sb.Append("<div class='middle'>\n");
			sb.Append("<div class='cydz'>\n");
			sb.Append("<ul id='addrList'>\n");
			// Lists every address-book entry as a radio button numbered from 1. The entry id is
			// the radio's value, and clicking calls CartOrder.changeForm_Address with that radio.
			DataTable dt_addr = DatabaseProvider.GetInstance().GetUserAddressByName(username);
			for (int i = 0; i < dt_addr.Rows.Count; i++)
			{
				DataRow dr_addr = dt_addr.Rows[i];
				sb.Append("<li><span>\n");
				sb.Append("<input id='addr_" + (i + 1) + "' type='radio' name='rbtnAddr' onclick='CartOrder.changeForm_Address(this);' value='" + dr_addr["id"].ToString() + "'/>\n");
				sb.Append("<label for='addr_" + (i + 1) + "'><strong>常用地址" + (i + 1) + "</strong></label>\n");
				sb.Append("</span> <br />\n");
				sb.Append(dr_addr["Name"].ToString() + "&nbsp;" + dr_addr["Address"].ToString());
				sb.Append("</li>\n");
			}
			sb.Append("</ul>\n");
			sb.Append("</div>\n");

			// This div stays open so the table below sits inside it. The isChange reply returns
			// just that table, which matches the div's contents.
			sb.Append("<div id='consignee_addr'>\n");
		}

		// With no address row, no input table is rendered at all, only the list and the buttons.
		if (dt_cur.Rows.Count > 0)
		{
			DataRow dr_cur = dt_cur.Rows[0];
			string selected = "selected";
			// AreaName holds four comma-separated area ids in nation, province, city, county
			// order, the format saveCurrentAddr writes. "-1" marks a level that was not chosen.
			strlist = dr_cur["AreaName"].ToString().Split(',');

			sb.Append("<table width='100%' border='0' cellspacing='0'>\n");
			sb.Append("<tr>\n");
			sb.Append("<td width='85' align='right' valign='middle'><font color='red'>*</font>收货人姓名：</td>\n");
			sb.Append("<td align='left' valign='middle'><input name='txtName' type='text' id='txtName' value='" + dr_cur["name"].ToString() + "' maxlength='20' /><span/></td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td width='85' align='right' valign='middle'>称　　呼：</td>\n");
			sb.Append("<td align='left' valign='middle'>\n");
			// NickName chooses the title radio: 1, 2 and 0 each check one button, and any other
			// number checks none.
			sb.Append("<input type='radio' name='rsex' id='rsex1' value='1' " + (Convert.ToInt32(dr_cur["NickName"]) == 1 ? "checked" : "") + "/><label for='rsex1'>先生</label> \n");
			sb.Append("<input type='radio' name='rsex' id='rsex2' value='2' " + (Convert.ToInt32(dr_cur["NickName"]) == 2 ? "checked" : "") + "/><label for='rsex2'>女士</label> \n");
			sb.Append("<input  type='radio' name='rsex' id='rsex3' value='0' " + (Convert.ToInt32(dr_cur["NickName"]) == 0 ? "checked" : "") + "/><label for='rsex3'>保密</label> \n");
			sb.Append("</td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right' valign='middle'><font color='red'>*</font>省　　份：</td>\n");
			sb.Append("<td align='left' valign='middle'><span id='consignee_arae'>\n");
			// Fewer than four parts means no area selects are rendered, leaving the province cell
			// empty.
			if (strlist.Length >= 4)
			{
				sb.Append("<select name='area_nation' id='area_nation' onchange='CartOrder.changeNation()'>\n");
				sb.Append("<option value='-1'>请选择</option>\n");
				// Options are loaded only for levels that have a value. A "-1" level keeps just
				// the placeholder, and from the province level down it is also hidden with
				// display:none.
				if (!(strlist[0] == "-1"))
				{
					dt_area = DatabaseProvider.GetInstance().GetIndexarealevel("", "1");
					foreach (DataRow dr in dt_area.Rows)
					{
						sb.Append("<option value='" + dr["id"].ToString() + "' " + (strlist[0] == dr["id"].ToString() ? selected : "") + " >" + dr["name"].ToString() + "</option>\n");
					}
				}
				sb.Append("</select>\n");

				sb.Append("<select name='area_province' id='area_province' onchange='CartOrder.changeProvince()' " + (strlist[1] == "-1" ? "style='display:none'" : "") + ">\n");
				sb.Append("<option value='-1'>请选择</option>\n");
				if (!(strlist[1] == "-1"))
				{
					// Provinces are loaded as all level-2 areas with no parent filter. Cities
					// below are filtered by the chosen province id, and counties by the chosen
					// city id.
					dt_area = DatabaseProvider.GetInstance().GetIndexarealevel("", "2");
					foreach (DataRow dr in dt_area.Rows)
					{
						sb.Append("<option value='" + dr["id"].ToString() + "' " + (strlist[1] == dr["id"].ToString() ? selected : "") + " >" + dr["name"].ToString() + "</option>\n");
					}
				}
				sb.Append("</select>\n");

				sb.Append("<select name='area_city' id='area_city' onchange='CartOrder.changeCity()' " + (strlist[2] == "-1" ? "style='display:none'" : "") + ">\n");
				sb.Append("<option value='-1'>请选择</option>\n");
				if (!(strlist[2] == "-1"))
				{
					dt_area = DatabaseProvider.GetInstance().GetIndexarealevel(strlist[1], "3");
					foreach (DataRow dr in dt_area.Rows)
					{
						sb.Append("<option value='" + dr["id"].ToString() + "' " + (strlist[2] == dr["id"].ToString() ? selected : "") + " >" + dr["name"].ToString() + "</option>\n");
					}
				}
				sb.Append("</select>\n");

				sb.Append("<select name='area_county' id='area_county' onchange='CartOrder.changeCounty()' " + (strlist[3] == "-1" ? "style='display:none'" : "") + ">\n");
				sb.Append("<option value='-1'>请选择</option>\n");
				if (!(strlist[3] == "-1"))
				{
					dt_area = DatabaseProvider.GetInstance().GetIndexarealevel(strlist[2], "4");
					foreach (DataRow dr in dt_area.Rows)
					{
						sb.Append("<option value='" + dr["id"].ToString() + "' " + (strlist[3] == dr["id"].ToString() ? selected : "") + " >" + dr["name"].ToString() + "</option>\n");
					}
				}
				sb.Append("</select>\n");
			}
			sb.Append("</span></td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right' valign='middle'><font color='red'>*</font>地　　址：</td>\n");
			// tempAddr keeps the address as loaded, next to the editable copy in txtAddress.
			sb.Append("<td align='left' valign='middle'><input type='hidden' id='tempAddr' value='" + dr_cur["Address"].ToString() + "' /><input name='txtAddress' type='text' id='txtAddress' style='width:327px' value='" + dr_cur["Address"].ToString() + "' maxlength='50' /></td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right' valign='middle'>邮政编码：</td>\n");
			sb.Append("<td align='left' valign='middle'><input name='txtPostCode' type='text' id='txtPostCode' style='width:77px' value='" + dr_cur["PostCode"].ToString() + "' />\n");
			sb.Append("<font color='#000000' style='margin-left:75px'>有助于快速确定送货地址</font> </td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right' valign='middle'>固定电话：</td>\n");
			sb.Append("<td align='left' valign='middle'><input name='txtTel' type='text' id='txtTel' value='" + dr_cur["Tel"].ToString() + "' />\n");
			sb.Append("&nbsp;<font color='#000000'>固话与手机至少填写一项，如021-12345678</font> </td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right' valign='middle'>手机号码：</td>\n");
			sb.Append("<td align='left' valign='middle'><input name='txtMoblie' type='text' id='txtMoblie' value='" + dr_cur["Moblie"].ToString() + "' />\n");
			sb.Append("&nbsp;<font color='#000000'>填写手机号便于接收发货通知短信及送货前确认</font></td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right' valign='middle'>电子邮件：</td>\n");
			sb.Append("<td align='left' valign='middle'><input name='txtEmail' type='text' id='txtEmail' value='" + dr_cur["Email"].ToString() + "' />\n");
			sb.Append("&nbsp;<font color='#000000'>用来接收订单提醒邮件，便于您及时了解订单状态</font></td>\n");
			sb.Append("</tr>\n");
			sb.Append("</table>\n");
		}

		if (!isChange)  //如果不是修改当前收货人信息，展示form的底部
		{
			sb.Append("</div>\n");
			sb.Append("</div>\n");
			sb.Append("<div class='footer'>\n");
			sb.Append("<input id='btnSaveAddress' name='button' type='submit' class='anniu' value='保存收货人信息' />\n");
			sb.Append("</div>\n");
			sb.Append("</div>\n");
			sb.Append("</form>\n");
		}

		// Ending here means the constructor's remaining code does not run for this step.
		__response.Write(sb.ToString());
		__response.End();
	}

	/// <summary>
	/// 保存收货人信息
	/// </summary>
	private void saveCurrentAddr()
	{
		try
		{
			UserCurrentAddr curAddr = new UserCurrentAddr();
			curAddr.Name = utils.BrineRioRequest("txtName", "1");
			curAddr.NickName = utils.BrineRioRequest("rsex", "1");
			// Joins the four area selects into the comma list that showAddressForm and showPdForm
			// split. An untouched select contributes its "-1" placeholder.
			string _arealist = utils.BrineRioRequest("area_nation", "1") + "," + utils.BrineRioRequest("area_province", "1") + "," +
				utils.BrineRioRequest("area_city", "1") + "," + utils.BrineRioRequest("area_county", "1");
			curAddr.AreaName = _arealist;
			curAddr.Address = utils.BrineRioRequest("txtAddress", "1");
			curAddr.PostCode = utils.BrineRioRequest("txtPostCode", "1");
			curAddr.Tel = utils.BrineRioRequest("txtTel", "1");
			curAddr.Moblie = utils.BrineRioRequest("txtMoblie", "1");
			curAddr.Email = utils.BrineRioRequest("txtEmail", "1");
			curAddr.UserName = username;

			// The same posted values are copied into an address-book entry.
			UserAddress address = new UserAddress();
			address.Name = curAddr.Name;
			address.NickName = curAddr.NickName;
			address.AreaName = curAddr.AreaName;
			address.Address = curAddr.Address;
			address.PostCode = curAddr.PostCode;
			address.Tel = curAddr.Tel;
			address.Moblie = curAddr.Moblie;
			address.Email = curAddr.Email;
			address.UserName = username;

			// hasCurrentAddr was set by loadUserSavedInfo earlier in this request. A first save
			// inserts both the current address and an address-book copy; a later save only updates
			// the current address.
			if (!hasCurrentAddr)
			{
				DatabaseProvider.GetInstance().InsertUserCurAddr(curAddr);
				DatabaseProvider.GetInstance().InsertUserAddress(address);	//将当前收货人信息保存至DBO.USERADDRESS
			}
			else DatabaseProvider.GetInstance().UpdateUserCurAddr(curAddr);
		}
		catch
		{
			// Any failure writes a reply starting with error_, the prefix every failing step in
			// this page uses. Ending here keeps showAddressInfo from running.
			__response.Write("error_保存收货地址失败，请联系管理员！");
			__response.End();
		}
	}

	/// <summary>
	/// 获取收货信息之后显示
	/// </summary>
	private void showAddressInfo()
	{
        // Re-read from the database, so the summary shows what was actually stored.
        DataTable dt_userCurrentAddr = DatabaseProvider.GetInstance().GetUserCurrentAddr(username);

		StringBuilder sb = new StringBuilder();
		string[] arealist = null;

		sb.Append("<div class='o_show'>\n");
		sb.Append("<h1><b>收货人信息</b>&nbsp;<a id='linkConsignee' onClick='CartOrder.showForm_Address()' href='javascript:void(0)'>[修改]</a> </h1>\n");
		sb.Append("<div class='middle'>\n");
		sb.Append("<table>\n");
		sb.Append("<tbody>\n");
		if (dt_userCurrentAddr.Rows.Count > 0)
		{
			DataRow dr_userCurrentAddr = dt_userCurrentAddr.Rows[0];
			arealist = dr_userCurrentAddr["AreaName"].ToString().Split(',');
			sb.Append("<tr>\n");
			sb.Append("<td style='width: 80px' align='right'>收货人姓名：</td>\n");
			sb.Append("<td>" + dr_userCurrentAddr["name"].ToString() + "</td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right'>称 呼：</td>\n");
			string _value4 = "";
			// Titles map 1 and 2 to the two forms of address. Anything else, including 0, shows as
			// undisclosed.
			if (dr_userCurrentAddr["nickname"].ToString() == "1")
			{
				_value4 = "先生";
			}
			else if (dr_userCurrentAddr["nickname"].ToString() == "2")
			{
				_value4 = "女士";
			}
			else
			{
				_value4 = "保密";
			}
			sb.Append("<td>" + _value4 + "</td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right'> 地 址：</td>\n");
			sb.Append("<td>" + dr_userCurrentAddr["address"].ToString() + "</td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right'>邮 编：</td>\n");
			sb.Append("<td>" + dr_userCurrentAddr["postcode"].ToString() + "</td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right'> 固定电话：</td>\n");
			sb.Append("<td>" + dr_userCurrentAddr["tel"].ToString() + "</td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right'>手机号码：</td>\n");
			sb.Append("<td>" + dr_userCurrentAddr["moblie"].ToString() + "</td>\n");
			sb.Append("</tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td align='right'>电子邮件：</td>\n");
			sb.Append("<td>" + dr_userCurrentAddr["email"].ToString() + "</td>\n");
			sb.Append("</tr>\n");
		}
		sb.Append("</tbody>\n");
		sb.Append("</table>\n");
		sb.Append("</div>\n");
		sb.Append("</div>\n");

		// Saving a consignee clears the user's cached order details, so delivery, payment and the
		// other steps must be chosen again. showPdForm's isRefresh notice covers that case.
		DatabaseProvider.GetInstance().ClearUserOrderInfo(username); //清空该用户的最新缓存的订单信息
		__response.Write(sb.ToString());
		__response.End();
	}

	/// <summary>
	/// 显示配送/支付方式选择
	/// </summary>
	private void showPdForm()
	{
        // Any non-empty isRefresh value counts as true and skips the address check below.
        bool isRefresh = utils.BrineRioRequest("isRefresh").Length > 0 ? true : false;
        if (!isRefresh)//isrefresh 为true 是改变了收货人缩引发的配送，支付信息表单需要重填的情况，放开该判断可使此功能失效
        {
            // Without a saved consignee there is no area to pick delivery methods from, so an
            // error_ reply is sent and the response ends.
            if (!hasCurrentAddr)
            {
                __response.Write("error_请先维护收货人信息");
                __response.End();
            }
        }

		string _checked = "checked";
		StringBuilder sb = new StringBuilder();

        sb.Append("<form action='" + BaseConfig.VirtualPath + "cartstep.aspx?act=savePayAndDly' id='pdForm' name='pdForm' method='post'>\n");
        sb.Append("<div class='o_write'>\n");
        if (isRefresh)
        {
            sb.Append("<div class='paymentErrorMsg'>由于您更改了收货人信息，请重新填写配送方式和支付方式！</div>");
        }
		sb.Append("<h1><b>支付方式及配送方式</b>&nbsp;<a href='javascript:void(0)' onclick='CartOrder.closeForm_PayAndDly()'>[关闭]</a></h1>\n");

		//第一部分：选择配送方式
        if (isvirtual == "1")
        {
            // Virtual carts post a hidden, pre-checked empty delivery and a zero fee, so the saved
            // form still carries both fields.
            sb.Append("<input type='radio' name='delivery' value='' checked style='display:none'/>");
            sb.Append("<input type='hidden' name='feeValue' value='0' />");
        }
        else
        {
            sb.Append("<div class='middle'>\n");
            sb.Append("<h1><b>配送方式</b></h1>\n");
            sb.Append("<ul>\n");
            // The deepest chosen area level decides which delivery methods are offered.
            // "1,12,130,-1" gives 130, "1,12,-1,-1" gives 12, and "1,-1,-1,-1" gives 1.
            string[] dr_strlist = drCurAddr_member["AreaName"].ToString().Split(',');
            string nextarea = "0";
            if (dr_strlist.Length > 0)
            {
                if (dr_strlist[3] == "-1")
                {
                    if (dr_strlist[2] == "-1")
                    {
                        if (dr_strlist[1] == "-1")
                        {
                            nextarea = dr_strlist[0];
                        }
                        else
                            nextarea = dr_strlist[1];
                    }
                    else
                        nextarea = dr_strlist[2];
                }
                else
                    nextarea = dr_strlist[3];
            }
            // The saved delivery preselects a radio and the saved fee fills the fee box. With no
            // order row, the fee shows as 0.00.
            string deliveryname = drOrderInfo_member != null ? drOrderInfo_member["Delivery"].ToString() : "";
            string fee = drOrderInfo_member != null ? drOrderInfo_member["fee"].ToString() : "0.00";

            DataTable dt_del = DatabaseProvider.GetInstance().GetIndexdeliverybyid(nextarea);
            if (dt_del.Rows.Count > 0)
            {
                foreach (DataRow dr_del in dt_del.Rows)
                {
                    sb.Append("<li>\n");
                    // Each option carries its COD flag, name and query text as attributes, with
                    // its dllname as the posted value. The option matching the saved delivery is
                    // checked.
                    sb.Append("<input iscod='" + dr_del["isCOD"].ToString() + "' alt='" + dr_del["name"].ToString() + "' id='d_" + dr_del["id"].ToString() +
                        "' type='radio' query='" + dr_del["queryarray"].ToString() + "' onclick='CartOrder.ChangeDly(this)' name='delivery' value='" + dr_del["dllname"].ToString() + "' " + (dr_del["dllname"].ToString() == deliveryname ? _checked : "") + " />");
                    sb.Append("<label for='d_" + dr_del["id"].ToString() + "'>" + dr_del["name"].ToString() + "</label>\n");
                    sb.Append("</li>\n");
                }
            }
            else sb.Append("<li style='color:#cc0000'>&nbsp;您所在的地区没有配送方式，请联系商城管理员。</li>");


            sb.Append("</ul>\n");

            // feeValue is posted with the form. showCalcFee replies with the same hidden input
            // plus a number, matching what this element holds.
            sb.Append("<span style='padding-left:4px;height:30px;line-height:30px;'>运费： ￥<font id='showFee'><input type='hidden' name='feeValue' value='" + fee + "' />" + fee + "</font>元</span>\n");
            sb.Append("</div>\n");
        }
		//第二部分：选择支付方式
		sb.Append("<div class='middle'>\n");
		sb.Append("<h1><b>支付方式</b></h1>\n");
		sb.Append("<table width='100%' border='0' cellpadding='5' cellspacing='0' class='carttr'>\n");
		string paymentname = drOrderInfo_member != null ? drOrderInfo_member["Payment"].ToString() : "";

		//采取现在支付操作的支付方式，如财付通等等（TYPE=1）
		DataTable dt_pay_1 = DatabaseProvider.GetInstance().GetIndexpaymentsearch("1");
		foreach (DataRow dr_pay_1 in dt_pay_1.Rows)
		{
			sb.Append("<tr>\n");
			sb.Append("<td width='30%' align='left' valign='top'><input id='p_" + dr_pay_1["id"].ToString() + "' name='paymethod' type='radio' value='" + dr_pay_1["dllname"].ToString() + "'" + (dr_pay_1["dllname"].ToString() == paymentname ? _checked : "") + ">\n");
			sb.Append("<font color='#000000'>\n");
			sb.Append("<label for='p_" + dr_pay_1["id"].ToString() + "'><font color='#11ACA0'>" + dr_pay_1["name"].ToString() + "</font></label>\n");
			sb.Append("</font>\n");
			sb.Append("<font color='#11ACA0'>\n");
			sb.Append("<label for='p_" + dr_pay_1["id"].ToString() + "'></label>\n");
			sb.Append("</font>\n");
			sb.Append("<label for='p_" + dr_pay_1["id"].ToString() + "'></label></td>\n");
			sb.Append("<td width='70%' align='left' valign='middle'><font color='#999999'>" + dr_pay_1["description"].ToString() + "</font></td>\n");
			sb.Append("</tr>\n");
		}
		sb.Append("</table>");
		sb.Append("</div>\n");

		sb.Append("<div class='footer'>\n");
		sb.Append("<input id='btnSavePayAndDly' name='button' type='submit' class='anniu' value='保存配送及支付方式' />\n");
		sb.Append("</div>\n");
		sb.Append("</div>\n");
        sb.Append("</form>\n");
        
		__response.Write(sb.ToString());
		__response.End();
	}

	/// <summary>
	/// 保存配送及支付方式
	/// </summary>
	private void savePayAndDly()
	{
		try
		{
			UserOrderInfo userOrderInfo = new UserOrderInfo();
			userOrderInfo.Delivery = utils.BrineRioRequest("delivery", "1");
			// Fee is stored as 0 first, then recalculated below from the row just saved.
			userOrderInfo.Fee = "0";
			userOrderInfo.Payment = utils.BrineRioRequest("paymethod", "1");
			userOrderInfo.UserName = username;
			// hasOrderInfo reflects the state before this request's save. The first save of any
			// step inserts the cached row, and later saves update it.
			if (!hasOrderInfo) DatabaseProvider.GetInstance().InsertUserOrderInfo(userOrderInfo);
			else DatabaseProvider.GetInstance().UpdateUserOrderInfo(userOrderInfo);

			DataTable dt_saved = DatabaseProvider.GetInstance().GetUserOrderInfo(username);
			// Freight is recalculated only for non-virtual carts with a saved delivery. It uses
			// orderprice, the goods amount, because totalprice already includes the charges by
			// now. A name such as CUSTOM2 uses the Custom calculator.
			if (isvirtual != "1" && dt_saved.Rows.Count > 0 && dt_saved.Rows[0]["Delivery"].ToString().Length > 0)
			{
				string dllname = dt_saved.Rows[0]["Delivery"].ToString();
				if (dllname.Contains("CUSTOM"))
				{
					dllname = "Custom";
				}
				string thisFee = DeliveryFactory.GetInstance(dllname).GetFreight(totalweight, totalnum, orderprice, dt_saved.Rows[0]["QueryArray"].ToString());
				DatabaseProvider.GetInstance().UpdateUserOrderFee(username, thisFee);
			}
		}
		catch
		{
			// Any failure in saving or recalculating replies with error_ and ends, so showPdInfo
			// is not reached.
			__response.Write("error_保存配送及支付方式失败，请联系管理员！");
			__response.End();
		}
	}

	/// <summary>
	/// 显示已保存的配送及支付方式
	/// </summary>
	private void showPdInfo()
	{
        DataTable dt_order = DatabaseProvider.GetInstance().GetUserOrderInfo(username);
		StringBuilder sb = new StringBuilder();
		sb.Append("<div class='o_show'>\n");
		sb.Append("<h1><b>配送及支付方式</b>&nbsp;<a id='linkPayAndDly' onClick='CartOrder.showForm_PayAndDly()' href='javascript:void(0)'>[修改]</a> </h1>\n");
		sb.Append("<div class='middle'>\n");
		sb.Append("<table>\n");
		sb.Append("<tbody>\n");
		if (dt_order.Rows.Count > 0)
		{
			DataRow dr_order = dt_order.Rows[0];
            if (isvirtual != "1")
            {
                sb.Append("<tr>\n");
                sb.Append("<td style='text-align: right'> 配送方式：</td>\n");
                // Empty delivery or payment names display as a "none" placeholder.
                sb.Append("<td>" + (dr_order["dlyname"].ToString().Length == 0 ? "无" : dr_order["dlyname"].ToString()) + "</td>\n");
                sb.Append("</tr>\n");
            }
            sb.Append("<tr>\n");
			sb.Append("<tr>\n");
			sb.Append("<td style='width: 80px; text-align: right'> 支付方式：</td>\n");
			sb.Append("<td>" + (dr_order["payname"].ToString().Length == 0 ? "无" : dr_order["payname"].ToString()) + "</td>\n");
			sb.Append("</tr>\n");
			sb.Append("<td style='text-align: right'> 运 费：</td>\n");
			sb.Append("<td>￥" + dr_order["fee"].ToString() + "元</td>\n");
			sb.Append("</tr>\n");
            // && binds tighter than ||. The isPayAndDly marker is emitted when both delivery and
            // payment are saved, or for any virtual cart.
            if (dr_order["delivery"].ToString().Length > 0 && dr_order["payment"].ToString().Length > 0 || isvirtual == "1") sb.Append("<input type='hidden' id='isPayAndDly' value='1' />\n");
        }

		sb.Append("</tbody>\n");
		sb.Append("</table>\n");
		sb.Append("</div>\n");
		sb.Append("</div>\n");
		__response.Write(sb.ToString());
		__response.End();
	}

	/// <summary>
	/// 显示运费计算结果
	/// </summary>
	private void showCalcFee()
	{
		try
		{
			string thisFee = "0";
            // The calculator name and query text come from the request, not from the saved order,
            // so a fee can be shown before anything is saved.
            string dllname = utils.BrineRioRequest("dllname");
            if (dllname.Contains("CUSTOM"))
            {
                dllname = "Custom";
            }
            // Example: a fee of "8.5" is written as the hidden value 8.5 and displayed as 8.50.
            thisFee = DeliveryFactory.GetInstance(dllname).GetFreight(totalweight, totalnum, totalprice, utils.BrineRioRequest("query"));
            __response.Write("<input type='hidden' name='feeValue' value='" + thisFee + "' />");
            __response.Write(decimal.Parse(thisFee).ToString("F2"));
			__response.End();
		}
		catch (Exception e) when (!(e is System.Threading.ThreadAbortException))	//Response.End 的中止不算出错，免得运费写两遍
		{
			// Any other failure, such as an unknown calculator name or a non-numeric fee, shows
			// 0.00.
			__response.Write("0.00");
			__response.End();
		}
	}

	/// <summary>
	/// 显示商品包装及祝福贺卡
	/// </summary>
	private void showPackageForm()
	{

		DataTable dt;
		string _checked;
		StringBuilder sb = new StringBuilder();

		sb.Append("<form action='" + BaseConfig.VirtualPath + "cartstep.aspx?act=savePackage' id='packageForm' name='packageForm' method='post'>\n");
		sb.Append("<div class='o_write'>\n");
		sb.Append("<h1><b>包装方式及祝福贺卡</b>&nbsp;<a href='javascript:void(0)' onclick='CartOrder.closeForm_Package()'>[关闭]</a></h1>\n");
		sb.Append("<div class='middle'>\n");
		sb.Append("<h1><b>选择包装方式</b></h1>\n");
		sb.Append("<table border='0' cellspacing='0' cellpadding='3'>\n");
		sb.Append("<tr>\n");
		sb.Append("<td width='23%' align='center'><img src='../public/images/cart/box.jpg'/></td>\n");
		sb.Append("<td width='77%'><table width='100%' border='0' class='carttr'>\n");

		//循环出包装方式
		dt = DatabaseProvider.GetInstance().GetIndexproductpackage("id$name$description$price$freeprice$srclist");
		foreach (DataRow dr in dt.Rows)
		{
			sb.Append("<tr>\n");
			sb.Append("<td width='30%' align='left' valign='middle'>");
			// A package radio is checked when its id equals the saved PackageId. With no order
			// row, none of these is checked.
			sb.Append("<input id='k_" + dr["id"].ToString() + "' name='productpackage' type='radio' text='" + dr["name"].ToString() + "' value='" + dr["id"].ToString() + "' " + (drOrderInfo_member != null ? (drOrderInfo_member["PackageId"].ToString() == dr["id"].ToString() ? "checked" : "") : "") + ">\n");
			sb.Append("<label for='k_" + dr["id"].ToString() + "'><font color='#11ACA0'>" + dr["name"].ToString() + "</FONT></label></td>\n");
			sb.Append("<td width='70%' align='left' valign='middle'>&nbsp;&nbsp;&nbsp;&nbsp; <b style='color:#000000'>￥" + dr["price"].ToString() + "</b> &nbsp;&nbsp;|&nbsp;&nbsp;\n");
			sb.Append("满" + dr["freeprice"].ToString() + "免费\n");
			sb.Append("&nbsp;&nbsp;|&nbsp;&nbsp; <img alt='" + dr["description"].ToString() + "' src='" + BaseConfig.VirtualPath + dr["srclist"].ToString() + "' width='50' align='absmiddle' border='0' /> </td>\n");
			sb.Append("</tr>\n");
		}

		_checked = "";									//是否已经选择包装
		if (drOrderInfo_member != null)
		{
			// The "none" option is checked when no order row exists or IsPackage is stored as "0".
			// Its value "0" is what savePackage reads as no package.
			if (drOrderInfo_member["IsPackage"].ToString() == "0") _checked = "checked";
		}
		else _checked = "checked";
		sb.Append("<tr><td colspan='2' align='left' valign='middle'><input id='p_none' name='productpackage' type='radio' value='0' " + _checked + "><label for='p_none'><font color='#11ACA0'> 不选择任何包装</font></label></td></tr>\n");

		sb.Append("</table></td>\n");
		sb.Append("</tr>\n");
		sb.Append("</table>\n");
		sb.Append("<h1><b>选择祝福贺卡</b></h1>\n");
		sb.Append("<table border='0' cellspacing='0' cellpadding='3'>\n");
		sb.Append("<tr>\n");
		sb.Append("<td width='23%' align='center'><img src='../public/images/cart/card.jpg'/></td>\n");
		sb.Append("<td width='77%'><table width='100%' border='0' class='carttr'>\n");

		//循环出祝福贺卡
		dt = DatabaseProvider.GetInstance().GetIndexgreetingcard("id$name$description$price$freeprice$srclist");
		foreach (DataRow dr in dt.Rows)
		{
			sb.Append("<tr>\n");
			sb.Append("<td width='30%' align='left' valign='middle'>");
			// Greeting card radios use the same rule as packages, matched against the saved
			// GreetingId.
			sb.Append("<input id='g_" + dr["id"].ToString() + "' name='greetingcard' type='radio' text='" + dr["name"].ToString() + "' value='" + dr["id"].ToString() + "' " + (drOrderInfo_member != null ? (drOrderInfo_member["GreetingId"].ToString() == dr["id"].ToString() ? "checked" : "") : "") + ">\n");
			sb.Append("<label for='g_" + dr["id"].ToString() + "'><font color='#11ACA0'>" + dr["name"].ToString() + "</FONT></label></td>\n");
			sb.Append("<td width='70%' align='left' valign='middle'>&nbsp;&nbsp;&nbsp;&nbsp; <b style='color:#000000'>￥" + dr["price"].ToString() + "</b> &nbsp;&nbsp;|&nbsp;&nbsp;\n");
			sb.Append("满" + dr["freeprice"].ToString() + "免费\n");
			sb.Append("&nbsp;&nbsp;|&nbsp;&nbsp; <img alt='" + dr["description"].ToString() + "' src='" + BaseConfig.VirtualPath + dr["srclist"].ToString() + "' width='50' align='absmiddle' border='0' /> </td>\n");
			sb.Append("</tr>\n");
		}

		_checked = "";									//是否已经选择贺卡
		if (drOrderInfo_member != null)
		{
			// The "none" card option is checked when no order row exists or IsGreeting is stored
			// as "0".
			if (drOrderInfo_member["IsGreeting"].ToString() == "0") _checked = "checked";
		}
		else _checked = "checked";
		sb.Append("<tr><td colspan='2' align='left' valign='middle'><input id='g_none' name='greetingcard' type='radio' value='0' " + _checked + "><label for='g_none'><font color='#11ACA0'> 不选择任何贺卡</font></label></td></tr>\n");
		sb.Append("<tr>\n");
		sb.Append("<td width='15%' align='left' valign='middle'>贺卡内容：</td>\n");
		// The saved greeting text is put back into the textarea so it can be edited.
		sb.Append("<td width='85%' align='left' valign='middle'><textarea name='greetingcardcontent' cols='40' rows='5'>" + (drOrderInfo_member != null ? drOrderInfo_member["GtRemark"].ToString() : "") + "</textarea>\n");
		sb.Append("</td>\n");
		sb.Append("</tr>\n");
		sb.Append("</table></td>\n");
		sb.Append("</tr>\n");
		sb.Append("</table>\n");
		sb.Append("</div>\n");

		sb.Append("<div class='footer'>\n");
		sb.Append("<input id='btnSavePackage' name='button' type='submit' class='anniu' value='保存商品包装及祝福贺卡'/>\n");
		sb.Append("</div>\n");

		sb.Append("</div>\n");
        sb.Append("</form>\n");
        
		__response.Write(sb.ToString());
		__response.End();
	}

	/// <summary>
	/// 保存商品包装及祝福贺卡
	/// </summary>
	private void savePackage()
	{
		try
		{
			UserOrderInfo userOrderInfo = new UserOrderInfo();
			//是否包装
			userOrderInfo.IsPackage = utils.BrineRioRequest("productpackage", "1") != "0" ? 1 : 0;
			userOrderInfo.PackageId = int.Parse(utils.BrineRioRequest("productpackage", "1"));
			//是否需要贺卡
			userOrderInfo.IsGreeting = utils.BrineRioRequest("greetingcard", "1") != "0" ? 1 : 0;
			// The card choice follows the same "0" rule and the same parse-failure path as the
			// package.
			userOrderInfo.GreetingId = int.Parse(utils.BrineRioRequest("greetingcard", "1"));
			userOrderInfo.GtRemark = utils.BrineRioRequest("greetingcardcontent", "1");
			userOrderInfo.UserName = username;

			if (!hasOrderInfo) DatabaseProvider.GetInstance().InsertUserOrderInfo(userOrderInfo);
			else DatabaseProvider.GetInstance().UpdateUserOrderInfo(userOrderInfo);
		}
		catch
		{
			__response.Write("error_保存包装及贺卡失败，请联系管理员！");
			__response.End();
		}
	}

	/// <summary>
	/// 显示包装信息
	/// </summary>
	private void showPackageInfo()
	{

		DataTable dt_order = DatabaseProvider.GetInstance().GetUserOrderInfo(username);
		StringBuilder sb = new StringBuilder();

		sb.Append("<div class='o_show'>\n");
		sb.Append("<h1><b>包装方式及祝福贺卡</b>&nbsp;<a id='linkPackage' onClick='CartOrder.showForm_Package()' href='javascript:void(0)'>[修改]</a> </h1>\n");
		sb.Append("<div class='middle'>\n");
		sb.Append("<table>\n");
		sb.Append("<tbody>\n");
		if (dt_order.Rows.Count > 0)
		{
			DataRow dr_order = dt_order.Rows[0];
			sb.Append("<tr>\n");
			sb.Append("<td style='width: 90px; text-align: right'> 是否需要包装：</td>\n");
			// The package and card names are shown only when the matching flag is set.
			sb.Append("<td>" + (Convert.ToBoolean(dr_order["IsPackage"]) ? "是" : "否") + "</td>\n");
			sb.Append("</tr>\n");
			if (Convert.ToBoolean(dr_order["IsPackage"]))
			{
				sb.Append("<tr>\n");
				sb.Append("<td style='width: 80px; text-align: right'> 包装方式：</td>\n");
				sb.Append("<td>" + dr_order["PackageName"].ToString() + "</td>\n");
				sb.Append("</tr>\n");
			}
			sb.Append("<tr>\n");
			sb.Append("<td style='width: 90px; text-align: right'> 是否需要贺卡：</td>\n");
			sb.Append("<td>" + (Convert.ToBoolean(dr_order["IsGreeting"]) ? "是" : "否") + "</td>\n");
			sb.Append("</tr>\n");
			if (Convert.ToBoolean(dr_order["IsGreeting"]))
			{
				sb.Append("<tr>\n");
				sb.Append("<td style='width: 80px; text-align: right'> 祝福贺卡：</td>\n");
				sb.Append("<td>" + dr_order["GreetingName"].ToString() + "</td>\n");
				sb.Append("</tr>\n");
			}
		}

		sb.Append("</tbody>\n");
		sb.Append("</table>\n");
		sb.Append("</div>\n");
		sb.Append("</div>\n");
		__response.Write(sb.ToString());
		__response.End();
	}

	/// <summary>
	/// 显示发票选择/修改
	/// </summary>
	private void showInvoiceForm()
	{

		StringBuilder sb = new StringBuilder();

		sb.Append("<form action='" + BaseConfig.VirtualPath + "cartstep.aspx?act=saveInvoice' id='invoiceForm' name='invoiceForm' method='post'>\n");
		sb.Append("<div class='o_write'>\n");
		sb.Append("<h1><b>发票信息</b>&nbsp;<a href='javascript:void(0)' onclick='CartOrder.closeForm_Invoice()'>[关闭]</a></h1>\n");
		sb.Append("<div class='middle'>\n");
		sb.Append("<table width='100%' border='0' cellspacing='0' cellpadding='0'>\n");
		sb.Append("<tr>\n");
		sb.Append("<td height='30' align='left'>　是否需要发票：\n");
		// The checkbox reflects the saved IsInvoice. With no order row, it starts unchecked.
		sb.Append("<input type='checkbox' name='IsInvoice' value='1' " + (drOrderInfo_member != null ? (Convert.ToBoolean(drOrderInfo_member["IsInvoice"]) ? "checked" : "") : "") + "/></td>\n");
		sb.Append("</tr>\n");
		sb.Append("<tr>\n");
		sb.Append("<td height='30' align='left'>　发票抬头：\n");
		sb.Append("<input name='InvoiceHead' type='text' size='60' value='" + (drOrderInfo_member != null ? drOrderInfo_member["InvoiceHead"].ToString() : "") + "'/>\n");

		string _InvoicePrice = "0";
		bool _IsInvoice = false;
		// hasInvoice only means a head is saved. The saved price is reused only when the invoice
		// flag is also on.
		if (hasInvoice) _IsInvoice = Convert.ToBoolean(drOrderInfo_member["IsInvoice"]);
		if (hasInvoice && _IsInvoice)
		{
			_InvoicePrice = drOrderInfo_member["InvoicePrice"].ToString();
		}
		else
		{
			// Otherwise the tax is estimated from orderprice: 150 at OrderTax 6 gives 9, and a
			// non-numeric setting gives 0.
			if (utils.IsDecimal(config.OrderTax)) _InvoicePrice = (decimal.Parse(orderprice) * decimal.Parse(config.OrderTax) / 100).ToString(); else _InvoicePrice = "0";
		}
		// saveInvoice recomputes the price itself; it does not read this hidden value.
		sb.Append("<input name='InvoicePrice' type='hidden' value='" + _InvoicePrice + "' />\n");

		sb.Append("</td>\n");
		sb.Append("</tr>\n");
		sb.Append("<tr>\n");
		sb.Append("<td height='30' align='left'>　开票需要增加的金额： " + _InvoicePrice + " </td>\n");
		sb.Append("</tr>\n");
		sb.Append("</table>\n");
		sb.Append("</div>\n");

		sb.Append("<div class='footer'>\n");
		sb.Append("<input id='btnSaveInvoice' name='button' type='submit' class='anniu' value='保存发票信息' onclick='CartOrder.savePart_Invoice();'/>\n");
		sb.Append("</div>\n");
		sb.Append("</div>\n");
        sb.Append("</form>\n");

        __response.Write(sb.ToString());
		__response.End();
	}

	/// <summary>
	/// 保存发票信息
	/// </summary>
	private void saveInvoice()
	{
		try
		{
			UserOrderInfo userOrderInfo = new UserOrderInfo();
			// The posted value is parsed as an integer. A non-numeric value makes int.Parse throw,
			// and the catch reports it.
			userOrderInfo.IsInvoice = int.Parse(utils.BrineRioRequest("IsInvoice", "1", "0"));
			userOrderInfo.InvoiceHead = utils.BrineRioRequest("InvoiceHead", "1");
			if (!(userOrderInfo.InvoiceHead.Length > 0)) userOrderInfo.IsInvoice = 0;	//当抬头为空时，不保存发票信息
			// The price is 0 without an invoice. Otherwise it is orderprice * OrderTax / 100, or 0
			// when OrderTax is not a number.
			if (userOrderInfo.IsInvoice == 0) userOrderInfo.InvoicePrice = "0";
			else if (utils.IsDecimal(config.OrderTax)) userOrderInfo.InvoicePrice = (decimal.Parse(orderprice) * decimal.Parse(config.OrderTax) / 100).ToString();
			else userOrderInfo.InvoicePrice = "0";
			userOrderInfo.UserName = username;
			if (!hasOrderInfo) DatabaseProvider.GetInstance().InsertUserOrderInfo(userOrderInfo);
			else DatabaseProvider.GetInstance().UpdateUserOrderInfo(userOrderInfo);
		}
		catch
		{
			__response.Write("error_保存发票信息失败，请联系管理员！");
			__response.End();
		}
	}

	/// <summary>
	/// 获取发票信息之后显示
	/// </summary>
	private void showInvoiceInfo()
	{

		DataTable dt_order = DatabaseProvider.GetInstance().GetUserOrderInfo(username);
		StringBuilder sb = new StringBuilder();
		sb.Append("<div class='o_show'>\n");
		sb.Append("<h1><b>发票信息</b>&nbsp;<a id='linkInvoice' onClick='CartOrder.showForm_Invoice()' href='javascript:void(0)'>[修改]</a> </h1>\n");
		sb.Append("<div class='middle'>\n");
		sb.Append("<table>\n");
		sb.Append("<tbody>\n");
		if (dt_order.Rows.Count > 0)
		{
			DataRow dr_order = dt_order.Rows[0];
			sb.Append("<tr>\n");
			sb.Append("<td style='width: 90px; text-align: right'> 是否需要发票：</td>\n");
			sb.Append("<td>" + (Convert.ToBoolean(dr_order["IsInvoice"]) ? "是" : "否") + "</td>\n");
			sb.Append("</tr>\n");
			// The head and price are shown only while the saved row is flagged for an invoice.
			if (Convert.ToBoolean(dr_order["IsInvoice"]))
			{
				sb.Append("<tr>\n");
				sb.Append("<td style='text-align: right'> 发票抬头：</td>\n");
				sb.Append("<td>" + dr_order["InvoiceHead"].ToString() + "</td>\n");
				sb.Append("</tr>\n");
				sb.Append("<tr>\n");
				sb.Append("<td style='text-align: right'> 开票金额：</td>\n");
				sb.Append("<td>￥" + dr_order["InvoicePrice"].ToString() + "元</td>\n");
				sb.Append("</tr>\n");
			}
		}

		sb.Append("</tbody>\n");
		sb.Append("</table>\n");
		sb.Append("</div>\n");
		sb.Append("</div>\n");
		__response.Write(sb.ToString());
		__response.End();
	}

	/// <summary>
	/// 显示商品金额及运费、发票、包装、贺卡等费用明细
	/// </summary>
	private void showPriceInfo()
	{
		string info_price;
		// The reply is the breakdown text, then "||", then the total, for example "...||227". All
		// figures come from loadUserSavedInfo in this request.
		info_price = "商品金额：" + orderprice + "元 + 运费：" + feeprice + "元 + 发票：" + invoiceprice + "元";
        // The package and card parts are added only when the saved row flags them.
        if (drOrderInfo_member != null && Convert.ToBoolean(drOrderInfo_member["IsPackage"]))
            info_price += " + 包装费：" + packageprice + "元";
        if (drOrderInfo_member != null && Convert.ToBoolean(drOrderInfo_member["IsGreeting"]))
            info_price += "+ 贺卡费：" + greetingprice + "元";
		__response.Write(info_price + "||" + totalprice.ToString());
		__response.End();
	}


    /// <summary>
    /// Checks a coupon in this order: member group, minimum amount, required products, then usable
    /// period. The first failure returns false with its reason in errmsg, and passing all four
    /// returns true.
    /// </summary>
    private bool CouponCanUsed(string coupon,ref string errmsg)
    {
        errmsg = "该优惠券不满足使用条件";
        DataTable dtcou = DatabaseProvider.GetInstance().GetIndexcoupongroup(coupon);
        // The user is looked up by LoginID, and only the first row's GroupID is compared.
        DataTable dtuser=DatabaseProvider.GetInstance().GetUserByName(LoginID);
        bool found = false;
        // A coupon with no group rows is open to every group. Otherwise one matching GroupID is
        // enough.
        if (dtcou.Rows.Count == 0)
        {
            found = true;
        }
        else
        {
            for (int i = 0; i < dtcou.Rows.Count; i++)
            {
                if (dtcou.Rows[i]["GroupID"].ToString() == dtuser.Rows[0]["GroupID"].ToString()) {
                    found = true;    
                }
            }
        }
        if (!found)
        {
            errmsg = "该优惠券不满足使用条件 （您所在的会员组无法使用该优惠券）";
            return false;
        }

        // The minimum is compared with totalprice, including charges. A needprice of 100 against a
        // total of 90 fails.
        string needprice = DatabaseProvider.GetInstance().GetIndexcouponneednum(coupon);
        if (decimal.Parse(needprice) > decimal.Parse(totalprice))
        {
            errmsg = "该优惠券不满足使用条件 （您的订单总金额必须达到" + needprice + "才能使用该优惠券）";
            return false;
        }

        dtcou = DatabaseProvider.GetInstance().GetIndexcouponproduct(coupon);
        DataTable dtcart = DatabaseProvider.GetInstance().GetIndexusercart(guid, username);
        found = false;
        // No product rows means no product restriction. Otherwise any one coupon product found in
        // the cart is enough.
        if (dtcou.Rows.Count == 0)
        {
            found = true;
        }
        else {
            for (int i = 0; i < dtcou.Rows.Count; i++)
            {

                for (int k = 0; k < dtcart.Rows.Count; k++)
                {
                    if (dtcou.Rows[i]["ProductID"].ToString() == dtcart.Rows[k]["ProductID"].ToString())
                    {
                        found = true;
                    }

                }
            }
        }
        if (!found)
        {
            errmsg = "该优惠券不满足使用条件 （您必须购买指定的商品才可以使用该优惠券）";
            return false;
        }

        string _count = DatabaseProvider.GetInstance().GetIndexcouponcount(coupon);
        // A count of exactly "0" is read as outside the usable period.
        if (_count == "0")
        {
            errmsg = "该优惠券可用时间未到或已经超过，无法使用";
            return false;
        }
        return true;
    }
    private void showCheckInfo()
    {
        // Writes "True" or "False". hasDelivery becomes true once a delivery or payment has been
        // saved.
        __response.Write(hasDelivery.ToString());
        __response.End();
    }

	#region   显示地区和运费

	/// <summary>
	/// Writes the areas as a name-to-id object: rows (A,1) and (B,2) give {"A":1,"B":2}, and an
	/// empty table gives {}. Ids are written unquoted.
	/// </summary>
	private void OutPutArea(DataTable dt, string level)  //输出所有地区
	{
		StringBuilder _s = new StringBuilder();
        string _string = string.Empty;
		_s.Append("{");
		for (int i = 0; i < dt.Rows.Count; i++)
		{
			_s.Append("\"" + dt.Rows[i]["name"].ToString() + "\":" + dt.Rows[i]["id"].ToString() + ",");
		}

		// The trailing comma is trimmed only when at least one row was appended.
		if (dt.Rows.Count > 0) _string = _s.ToString().Substring(0, _s.Length - 1);
		else _string = _s.ToString();
		_string += "}";
		__response.Write(_string);
	}

	/// <summary>
	/// Lists the delivery methods for the areaId in the request, using the same radio markup as
	/// showPdForm but with none preselected. The caller ends the response.
	/// </summary>
	private void OutPutDelivery()
	{
		DataTable thisDt = DatabaseProvider.GetInstance().GetIndexdeliverybyid(utils.BrineRioRequest("areaId"));
		StringBuilder sb = new StringBuilder();
		if (thisDt.Rows.Count > 0)
		{
			foreach (DataRow dr in thisDt.Rows)
			{
				sb.Append("<li>\n");
				sb.Append("<input iscod='" + dr["isCOD"].ToString() + "' alt='" + dr["name"].ToString() + "' id='d_" + dr["id"].ToString() +
					"' type='radio' query='" + dr["queryarray"].ToString() + "' onclick='CartOrder.ChangeDly(this)' name='delivery' value='" + dr["dllname"].ToString() + "'/>");
				sb.Append("<label for='d_" + dr["id"].ToString() + "'>" + dr["name"].ToString() + "</label>\n");
				sb.Append("</li>\n");
			}
		}
		else sb.Append("<li style='color:#cc0000'>&nbsp;您所在的地区没有配送方式，请联系商城管理员。</li>");

		__response.Write(sb);
	}

	#endregion



}
}
