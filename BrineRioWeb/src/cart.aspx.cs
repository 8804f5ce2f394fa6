/*
 * Handles every shopping-cart request for the storefront, from a single page constructor that
 * reads query or form values and dispatches on the "act" value. It covers adding ordinary, bundle,
 * gift, change-sale and points-exchange items, changing counts, deleting rows, favorites, product
 * comparison and spec selection. Most branches change cart rows through DatabaseProvider and then
 * answer with an HTML fragment, a text message prefixed "error_", "errMessage:" or "errLogin:", or
 * a redirect. Response.End and Response.Redirect stop the request, so later steps run only when a
 * branch returns normally. Totals, username, LoginID and guid come from the TplPage base class.
 */
using System;
using System.Data;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.EmailSend;
using BrineRio.Web.UI;
using System.Text;

namespace BrineRio.Web
{
	/// <summary>
	/// Constructor-driven page: all work happens while the object is being built, and the public
	/// fields below are then available to the page template.
	/// </summary>
	public class cart : TplPage
	{
		public DataTable cartdt;
		/// <summary>
		/// Set by CheckedLogin when an order is submitted; InitCartById and
		/// InitBindingSaleByBindingId read their own local copies instead.
		/// </summary>
		public BaseConfig config;

        /// <summary>
        /// Filled by InitUserInfo at the end of the constructor: the member group name, and its
        /// discount shown with a "%" suffix.
        /// </summary>
        public string userlevel = string.Empty;
        public string userdiscount = string.Empty;
		/// <summary>
		/// Set to "disabled" in the constructor before any branch runs, so templates can drop it
		/// straight into an HTML attribute.
		/// </summary>
		public string disable = string.Empty;
		public string groupactivity = string.Empty;
		/// <summary>
		/// Holds the "spend N more to get a gift" message built by InitCartInfo; it stays empty
		/// when no activity applies.
		/// </summary>
		public string buyalert = string.Empty;

		#region attr

		/// <summary>
		/// Cart key copied from the base page, so anonymous carts can be matched by guid as well as
		/// by username.
		/// </summary>
		string guid;
		/// <summary>
		/// Requested action; InitCartById also reads it to decide whether stock errors are sent
		/// back as a dialog fragment.
		/// </summary>
		string act = string.Empty;
		/// <summary>
		/// Set only in the "fastbuy" branch, before InitCartById is called, because InitCartById
		/// reads it to choose between a script alert and a fragment.
		/// </summary>
		string isfastbuy = string.Empty;
		/// <summary>
		/// Hides the inherited Response with the current HttpContext response, and every write and
		/// End in this class goes through it.
		/// </summary>
		private new System.Web.HttpResponse Response = System.Web.HttpContext.Current.Response;
        #endregion

		public cart()
		{
			string path = BaseConfig.VirtualPath;
			disable = "disabled";
            // The base guid is copied before any branch runs, because every cart query below is
            // keyed on guid plus username.
            guid = base.guid;
            act = Common.utils.BrineRioRequest("act");

            // These values stay strings, and the branches below treat "0" as meaning the parameter
            // is absent (for example bindingid != "0").
            string id = Common.utils.BrineRioRequest("id", "0", "0");
            string trueid = Common.utils.BrineRioRequest("trueid", "0", "0");
            string cartid = Common.utils.BrineRioRequest("cartid", "0", "0");
            string favid = Common.utils.BrineRioRequest("favid", "0", "0");
            string count = Common.utils.BrineRioRequest("count", "0", "1");
            string prop = Common.utils.BrineRioRequest("prop");
            string propname = Common.utils.BrineRioRequest("propname");
            string fit = Common.utils.BrineRioRequest("fit");
            string snatchid = Common.utils.BrineRioRequest("snatchid", "0", "0");
            string bindingid = Common.utils.BrineRioRequest("bindingid", "0", "0");

			// A plain buy without a spec id falls back to the product's default true-product id,
			// so InitCartById always gets a spec to check stock against.
			if (act == "buy")
				if (trueid == "0")
                    trueid = DatabaseProvider.GetInstance().GetTrueIdByProductId(id);

            // Custom property text is put ahead of the selected property names, separated by <br>,
            // and showCartList later keeps that break when it encodes the text.
            string selfprop = Common.utils.BrineRioRequest("selfprop");
            if (selfprop != "")
            {
                propname = selfprop + "<br>" + propname;
            }

			// Runs before the switch, so buyalert reflects the cart total as it was before this
			// request changed anything.
			InitCartInfo();

            switch (act)
            {
                case "buy"://the commom way	普通方式购买
                    // A bundle id takes priority over the single product id; the bundle path
                    // redirects to cart.aspx itself.
                    if (bindingid != "0")
                    {
                        //执行搭配购买操作
                        InitBindingSaleByBindingId(bindingid, count, guid, username, prop, propname, fit, "0");
                    }
                    else
                    {
                        InitCartById(id, count, guid, username, prop, propname, fit, snatchid, false, trueid);
                    }
                    break;
                case "fastbuy":
                    // Fast buy takes the spec id and quantity from "goods[...]" form fields, and
                    // the spec id becomes the trueProductID passed below.
                    string goodsid = Common.utils.BrineRioRequest("goods[product_id]", "1", "0");
                    isfastbuy = Common.utils.BrineRioRequest("isfastbuy", "1", "0");
                    count = Common.utils.BrineRioRequest("goods[num]", "1", "0");
                    // A spec id that is not numeric ends the constructor early, so InitUserInfo is
                    // skipped and nothing is written.
                    if (!Common.utils.IsInt32(goodsid))
                    {
                        return;
                    }
                    // isAjax is true here, so InitCartById does not redirect; on a stock failure
                    // it has already answered with an alert or a dialog.
                    InitCartById(id, count, guid, username, prop, propname, fit, snatchid, true, goodsid);

                    // Totals are re-read after the insert or update, because the inherited values
                    // were loaded before this request changed the cart.
                    totalprice = DatabaseProvider.GetInstance().GetCartTotalPrice(guid, username);
                    totaltype = DatabaseProvider.GetInstance().GetCartTotalType(guid, username);
                    totalnum = DatabaseProvider.GetInstance().GetCartTotalNum(guid, username);
                    // "1" means go straight to checkout; otherwise a small summary dialog with the
                    // new type count, item count and total is returned.
                    if (isfastbuy == "1")
                    {
                        Response.Redirect(BaseConfig.VirtualPath + "cartstep.aspx");
                    }
                    else
                    {
                        Response.Write(@"<div class=""CartInfoItems"" style=""text-align:center;""> 目前选购商品共 <span>" + totaltype + "</span> 种 <span>" + totalnum + "</span> 件&nbsp;&nbsp;&nbsp;&nbsp;合计:<span>￥" + totalprice + @"</span> <div class='btnBar clearfix' style=""margin-top:10px; padding-left:60px;""> <a class=""actbtn btn-viewcart"" href=""../../cart.aspx"" target=""_blank"">进入购物车</a> <span class=""actbtn btn-continue"" onclick=""$(this).getParent('.dialog').remove();"" >继续购物</span> </div> </div>");
                        Response.End();
                        return;
                    }
                    break;
                case "buyAjax"://ajax More购物车
                    // On failure InitCartById has already written an "error_" message, so the
                    // response is just closed.
                    if (!InitCartById(id, count, guid, username, prop, propname, fit, snatchid, true, trueid))
                    {
                        Response.End();
                        break;
                    }
                    // The refreshed cart table is the reply to the ajax caller, and showCartList
                    // ends the response.
                    showCartList();
                    break;
                case "collect"://订制收藏
                    // CheckLogin is called here and again inside InitCollectById; the redirect to
                    // the member favorites page follows.
                    base.CheckLogin();
                    InitCollectById(id, username);
                    Response.Redirect(path + "member/index.aspx?main=User_Collect_Manage.aspx");
                    break;
                case "getFavorite":
                    showFavoriteList();
                    break;
                case "saveFavorite":
                    if (base.IsLogin())
                    {
                        // Success returns an empty body; a duplicate makes AddCollectById write
                        // "errMessage:" and end the request itself.
                        AddCollectById(id);
                        Response.End();
                    }
                    else
                    {
                        Response.Write("errMessage:请登录系统后再收藏该商品");
                        Response.End();
                    }
                    break;
                case "delFav":
                    // The favorite is deleted only when favid appears among the current login's
                    // favorites, so ids from other users' lists are ignored.
                    foreach (DataRow fr in DatabaseProvider.GetInstance().GetIndexuserfavorite(LoginID).Rows)
                        if (fr["id"].ToString() == favid)
                            DatabaseProvider.GetInstance().DeleteCollectById(favid);
                    showFavoriteList();
                    break;
                case "modify"://修改
                    // An empty cart writes an "error_" message and ends the request before
                    // UpdateCart runs.
                    DataTable modifydt = DatabaseProvider.GetInstance().GetCartByUsername(guid, username);
                    if (modifydt.Rows.Count == 0)
                    {
                        Response.Write("error_对不起，购物车为空，操作已终止。");
                        Response.End();
                    }
                    // cartid may carry a "[B]" prefix for bundle rows; on a stock or
                    // minimum-quantity failure UpdateCart has already written the message.
                    if (!UpdateCart(cartid, count))
                    {
                        Response.End();
                        break;
                    }
                    // Lowering a count can drop the cart total below a change-sale item's
                    // NeedPrice, so such items are removed before the table is redrawn.
                    DeleteChangeSaleProduct();
                    showCartList();
                    break;
                case "present"://购物换购
                    DataTable presentcart = DatabaseProvider.GetInstance().GetCartByUsername(guid, username);
                    if (presentcart.Rows.Count == 0)
                    {
                        Response.Write("error_购物车为空，不可以换购商品。");
                        Response.End();
                        break;
                    }
                    // Only one change-sale item is allowed per cart; any count other than "0"
                    // rejects the request.
                    if (DatabaseProvider.GetInstance().GetChangeSaleCount(username, guid) != "0")
                    {
                        Response.Write("error_您只能选择一件换购商品");
                        Response.End();
                        break;
                    }
                    totalprice = DatabaseProvider.GetInstance().GetCartTotalPrice(guid, username);
                    DataTable product = DatabaseProvider.GetInstance().GetProductByID(id);
                    if (product.Rows.Count != 0)
                    {
                        // The product's NeedPrice must not exceed the current cart total; for
                        // example NeedPrice 300 against a total of 250 is refused.
                        if (System.Decimal.Parse(product.Rows[0]["NeedPrice"].ToString()) > System.Decimal.Parse(totalprice))
                        {
                            Response.Write("error_您的购物总金额未满足换购条件");
                            Response.End();
                            break;
                        }
                    }
                    else
                    {
                        Response.Write("error_该商品不存在");
                        Response.End();
                        break;
                    }
                    // Same insert as the score path except for the flags: here the third flag is
                    // "1", while the score path sets the fourth.
                    DatabaseProvider.GetInstance().InsertCartById(id, guid, count, username, prop, propname, "0", "0", "1", "0");
                    showCartList();
                    break;
                case "compare"://比较
                    // Product ids are appended to the existing "cids" cookie, each one preceded by
                    // "$".
                    Response.Cookies["cids"].Value = cids + "$" + id;
                    Common.utils.JsAlert("添加对比商品成功");
                    break;

                case "score"://积分兑换商品
                    base.CheckLogin();
                    if (base.IsLogin())
                    {
                        // The points check needs the user's balance to cover this item's
                        // ChangeScore plus the ChangeScore of points items already in the cart;
                        // for example balance 500, need 200 and cart 250 gives 500 >= 450, which
                        // passes.
                        int IndexScore = DatabaseProvider.GetInstance().GetIndexuserscore(username);
                        string NeedScore = "0";
                        int SaleScore = 0;
                        string productid = string.Empty;
                        DataTable dtmodify = DatabaseProvider.GetInstance().GetCartByUsername(guid, username);
                        if (dtmodify.Rows.Count != 0)
                        {
                            for (int i = 0; i < dtmodify.Rows.Count; i++)
                            {
                                productid += dtmodify.Rows[i]["ProductID"] + ",";
                            }
                            // The comma-joined product id list has its trailing comma removed
                            // before the query; that trim is safe here because the list is only
                            // built when the cart has rows.
                            DataTable dtmodi = DatabaseProvider.GetInstance().GetProductChangeScore(productid.Substring(0, productid.Length - 1), guid, username);
                            if (dtmodi.Rows.Count != 0)
                            {
                                for (int i = 0; i < dtmodi.Rows.Count; i++)
                                {
                                    SaleScore += int.Parse(dtmodi.Rows[i]["ChangeScore"].ToString());
                                }
                            }
                        }
                        // The required score is read for cid, not for id; when no detail row comes
                        // back, NeedScore stays "0".
                        DataTable dttemp = DatabaseProvider.GetInstance().GetIndexproductdetail(cid.ToString(), "ChangeScore");
                        if (dttemp.Rows.Count != 0)
                        {
                            NeedScore = dttemp.Rows[0][0].ToString();
                        }
                        if (IndexScore >= int.Parse(NeedScore) + SaleScore)
                        {
                            InitScoreCartById(id, count, guid, username, prop, propname, fit, "1");
                            Response.Redirect(path + "cart.aspx");
                        }
                        else
                        {
                            Common.utils.JsAlert("您的积分不够", path + "product.aspx?id=" + id);
                            return;
                        }
                    }
                    break;
                case "del"://删除
                    // After a row is removed, change-sale items that no longer meet their
                    // NeedPrice are removed too.
                    DelCartById(cartid, guid, username);
                    DeleteChangeSaleProduct();
                    showCartList();
                    break;
                case "delall":
                    DelCartAll(guid, username);
                    showCartList();
                    break;
                case "delgift":
                    // Removes gift rows only and writes nothing, so processing continues to
                    // InitUserInfo.
                    DatabaseProvider.GetInstance().DeleteCartGift(guid, username);
                    break;
                case "okAll"://htwh方式确认提交订单
                    // Submit-order check: the reply is "errMessage:" for an empty cart,
                    // "errLogin:" when a login is required and missing, and an empty body when the
                    // order may go ahead.
                    if (totalnum == "0")
                    {
                        Response.Write("errMessage:购物车为空，不能提交订单。");
                        Response.End();
                    }
                    if (CheckedLogin())
                        Response.Write("errLogin:对不起，您尚未登录。正在转向登录页面，请稍候！");
                    // Reached only when the cart is not empty; the response is closed whether or
                    // not the login message was written.
                    Response.End();
                    break;
                #region 检查产品的规格
                case "getTrueProduct":
                    // Answers either with a spec-selection popup or with "trueProductId:" followed
                    // by the default spec id.
                    showTrueProduct(id);
                    break;
                #endregion

                default:
                    break;
            }
            // Reached only by branches that neither ended nor redirected the response, such as
            // "delgift", "compare" or an unknown act.
            InitUserInfo();
		}

		#region fun

		/// <summary>
		/// Renders the whole cart as a seven-column HTML table and ends the response. Bundle rows
		/// come first, and their ids are prefixed "[B]" in the client callbacks, which is how
		/// UpdateCart and DelCartById tell them apart from ordinary cart rows.
		/// </summary>
		private void showCartList()
		{
			// Called first so that the totals written in the footer row are loaded.
			base.LoadProductVariable();
			StringBuilder result = new StringBuilder();
			result.Append("<table width=\"100%\" border=\"1\" cellpadding=\"0\" cellspacing=\"0\" bordercolor=\"#AACDED\" class=\"table\">\n");
			result.Append("<tr class=\"align_center thead\">\n");
			result.Append("<td width=\"11%\" style=\"height:30px\">商品编号</td>\n");
			result.Append("<td>商品名称</td>\n");
			result.Append("<td width=\"11%\">市场价</td>\n");
			result.Append("<td width=\"11%\">会员价</td>\n");
			result.Append("<td width=\"8%\">赠送积分</td>\n");
			result.Append("<td width=\"9%\">商品数量</td>\n");
			result.Append("<td width=\"7%\">删除商品</td>\n");
			result.Append("</tr>\n");
			// Bundle rows are looked up by LoginID only, while ordinary rows below use guid plus
			// LoginID.
			DataTable dtbinding = DatabaseProvider.GetInstance().GetIndexcartbindingbyusername(LoginID);
			foreach (DataRow dr1 in dtbinding.Rows)
			{
				result.Append("<tr class=\"align_center\">\n");
				string tmpid = dr1["id"].ToString();
				result.Append("<td>--" + "" + "</td>\n");
				result.Append("<td productName=\"" + dr1["bindingname"].ToString() + "\"><div class=\"align_left\">" + dr1["bindingname"].ToString() + "<br /></div></td>\n");
				result.Append("<td>￥" + dr1["marketprice"].ToString() + "</td>\n");
				result.Append("<td><span class=\"price\">￥" + dr1["memberprice"] + "</span></td>\n");
				result.Append("<td>" + dr1["score"].ToString() + "</td>\n");
				// The "[B]" prefix on the id is what the changeBar, changeProductCount and remove
				// callbacks send back as cartid.
				result.Append("<td><a href=\"javascript:void(0)\" title=\"减一\" style=\"margin-right:2px\" onclick=\"Cart.changeBar('-','[B]" + dr1["id"].ToString() + "',this)\"><img style=\"display:inline\" src=\"../public/images/img-2.gif\" border=\"none\" /></a>\n");
				result.Append("<input name=\"count\" type=\"text\" class=\"input\" value=\"" + dr1["salecount"].ToString() + "\" size=\"3\" onkeydown=\"return isNumber(event)\" onpaste=\"return false\" onblur=\"Cart.changeProductCount('[B]" + dr1["id"].ToString() + "',this);\">\n");
				result.Append("<input type=\"hidden\" value=\"" + dr1["salecount"].ToString() + "\" id=\"hidChange[B]" + dr1["id"].ToString() + "\">\n");
				result.Append("<a href=\"javascript:void(0)\" title=\"加一\" style=\"margin-left:2px\" onclick=\"Cart.changeBar('+','[B]" + dr1["id"].ToString() + "',this)\"><img style=\"display:inline\" src=\"../public/images/img-3.gif\" border=\"none\" /></a></td>\n");
                result.Append("<td><a href=\"javascript:void(0)\" class=\"cart_size\" onclick=\"Cart.removeProductOnShoppingCart('[B]" + dr1["id"].ToString() + "',this)\">删除</a></td>\n");
				result.Append("</tr>\n");
			}

			// Each ordinary row keeps its productid and trueproductid as attributes on the first
			// cell, for use by client script.
			DataTable dt = DatabaseProvider.GetInstance().GetIndexusercart(guid, LoginID);
			foreach (DataRow dr in dt.Rows)
			{
				result.Append("<tr class=\"align_center\">\n");
				result.Append("<td id=\"" + dr["productid"] + "\" trueId=\"" + dr["trueproductid"] + "\">" + dr["number"].ToString() + "</td>\n");
				result.Append("<td productName=\"" + dr["name"].ToString() + "\"><div class=\"align_left\"> <img src=\"../public/images/img-1.gif\" align=\"absmiddle\" style=\"cursor:pointer;\" onMouseOver=\"ddrivetip('<img src=" + gettmpimg(dr["src"].ToString(), 280, 280) + ">','#ffffff')\" onMouseOut=\"hideddrivetip()\"/>　<a class=\"cart_size\" href=\"" + BaseConfig.VirtualPath + "product.aspx?id=" + dr["productid"].ToString() + "\" title=\"" + dr["name"].ToString() + "\" target=\"_blank\">" + dr["name"].ToString() + "</a>　\n");
				if (dr["propertystext"].ToString() != "")
				{
                    // The text is HTML-encoded first and the encoded <br> is then put back, so
                    // only line breaks survive in the tooltip. The result is then escaped for a
                    // JavaScript string inside an HTML attribute.
                    string ptext = System.Web.HttpUtility.HtmlEncode(dr["propertystext"].ToString()).Replace("&lt;br&gt;", "<br>");
                    result.Append("&lt;<a href=\"javascript:void(0)\" class=\"cart_size2\" onMouseOver=\"ddrivetip('" + System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(ptext)) + "','#ffffff')\" onMouseOut=\"hideddrivetip()\">" + System.Web.HttpUtility.HtmlEncode(utils.leftincart(dr["propertystext"].ToString(), 14)) + "</a>&gt;<br />\n");
				}
				result.Append("</div></td>\n");
				result.Append("<td>￥" + dr["marketprice"].ToString() + "</td>\n");
				result.Append("<td><span class=\"price\">￥" + dr["orderprice"] + "</span></td>\n");
				result.Append("<td>" + dr["score"].ToString() + "</td>\n");
				result.Append("<td>");
				// Change-sale and points rows show their count as plain text; only ordinary rows
				// get the minus and plus buttons and an editable box.
				if (Convert.ToBoolean(dr["ischangesale"]))
				{
					result.Append(dr["count"].ToString());
				}
				else
				{
					if (Convert.ToBoolean(dr["isscore"]))
					{
						result.Append(dr["count"].ToString());
					}
					else
					{
						result.Append("<a href=\"javascript:void(0)\" title=\"减一\" style=\"margin-right:2px\" onclick=\"Cart.changeBar('-','" + dr["id"].ToString() + "',this)\"><img style=\"display:inline\" src=\"../public/images/img-2.gif\" border=\"none\" /></a> \n");
                        result.Append("<input name=\"count\" type=\"text\" class=\"input\" value=\"" + dr["count"].ToString() + "\" size=\"3\" id=\"" + dr["count"].ToString() + "\"  onkeydown=\"return isNumber(event)\" onpaste=\"return false\" onblur=\"Cart.changeProductCount('" + dr["id"].ToString() + "',this);\">\n");
						result.Append("<input type=\"hidden\" value=\"" + dr["count"].ToString() + "\" id=\"hidChange" + dr["id"].ToString() + "\">\n");
						result.Append("<a href=\"javascript:void(0)\" title=\"加一\" style=\"margin-left:2px\" onclick=\"Cart.changeBar('+','" + dr["id"].ToString() + "',this)\"><img style=\"display:inline\" src=\"../public/images/img-3.gif\" border=\"none\" /></a>\n");
					}
				}
				result.Append("</td>");
				result.Append("<td><a href=\"javascript:void(0)\" class=\"cart_size\" onclick=\"Cart.removeProductOnShoppingCart('" + dr["id"].ToString() + "',this)\">删除</a></td>\n");
				result.Append("</tr>\n");
			}

			// The footer uses the totals loaded by LoadProductVariable, so it shows the cart as
			// stored at that moment.
			result.Append("<tr><td colspan=\"7\" class=\"text_right\">重量总计："+totalweight+"kg　原始金额：￥" + totalmarketprice + "元&nbsp; 积分："+totalscore+"<br />\n");
			result.Append("<span style='font-size:14px'><b>商品总金额(不含运费)：<span class='price' id='cartBottom_price'>￥" + totalprice + "</span>元</b></span></td>\n");
			result.Append("</tr>\n");
			result.Append("</table>\n");
			// Writing the StringBuilder and ending here means callers never reach their own
			// following statements.
			Response.Write(result);
			Response.End();
		}

		/// <summary>
		/// Lists the login's favorites as &lt;li&gt; items and ends the response; the delete image
		/// passes the favorite row id, which the "delFav" branch matches against favid.
		/// </summary>
		private void showFavoriteList()
		{
			StringBuilder result = new StringBuilder();
			DataTable dt = DatabaseProvider.GetInstance().GetIndexuserfavorite(LoginID);
			foreach (DataRow dr in dt.Rows)
			{
				result.Append("<li>\n");
				result.Append("<div class=\"cart_liebiao_div1\"><img src=\"" + gettmpimg(dr["Srcdetail"].ToString(), 60, 60) + "\" width='60' height='60' /><span><a target=\"_blank\" href=\"" + BaseConfig.VirtualPath + "product.aspx?id=" + dr["productid"].ToString() + "\">" + dr["name"].ToString() + "</a><br />\n");
				result.Append("<font>￥" + dr["marketprice"].ToString() + "元</font></span></div>\n");
				// The buy image carries the product id and its BuyNum so client script can add it
				// with the right quantity.
				result.Append("<div class=\"cart_liebiao_div3\" id=\"fav_" + dr["productid"].ToString() + "\"><img class=\"buy-img-btn\" id=\"" + dr["productid"].ToString() + "\" buynum=\"" + dr["BuyNum"] + "\" src=\"../public/images/img-9.gif\" style=\"cursor:pointer\"/>　<img src=\"../public/images/img-10.gif\" style=\"cursor:pointer\" onclick=\"Cart.delFav('" + dr["id"].ToString() + "',this)\"/></div>\n");
				result.Append("</li>\n");
			}
			Response.Write(result);
			Response.End();
		}

		/// <summary>
		/// Doubles single quotes for use inside SQL string literals; a null value passes through
		/// unchanged.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// A product counts as an activity gift only when the lowest activity exists, the cart
		/// total reaches its BeginAmount, and the id is one of that activity's gifts. With
		/// BeginAmount 100 and a total of 80, this returns false.
		/// </summary>
		private bool IsActivityGift(string id)
		{
			DataTable dt = DatabaseProvider.GetInstance().GetIndexactivitylow();
			if (dt == null || dt.Rows.Count == 0)
				return false;
			// An empty total is read as 0, so an uninitialised total simply fails the threshold.
			if (decimal.Parse(totalprice == "" ? "0" : totalprice) < decimal.Parse(dt.Rows[0]["BeginAmount"].ToString()))
				return false;
			foreach (DataRow gr in DatabaseProvider.GetInstance().GetIndexactivitygift(dt.Rows[0]["ID"].ToString(), "*").Rows)
				if (gr["ID"].ToString() == id)
					return true;
			return false;
		}

		/// <summary>
		/// Deletes this cart's change-sale rows whose product NeedPrice is above the sum of
		/// OrderPrice times Count over the non-change-sale rows. If no such rows exist, SUM gives
		/// NULL, the comparison is unknown, and nothing is deleted.
		/// </summary>
		private void DeleteChangeSaleProduct()
		{
			string sql = "DELETE FROM Web_Cart WHERE ID IN";
			sql += "        (SELECT c.ID FROM Web_Cart c INNER JOIN Web_Product p";
			sql += " ON p.ID = c.ProductID AND c.ischangesale = 1";
			sql += " WHERE c.guid = '" + SqlEscape(guid) + "' AND username = '" + SqlEscape(LoginID) + "'";
			// The outer filter uses LoginID, while this subquery uses username.
			sql += " AND NeedPrice > (SELECT SUM(OrderPrice * Count) FROM Web_Cart WHERE ischangesale = 0 AND guid = '" + SqlEscape(guid) + "' AND username = '" + SqlEscape(username) + "'))";
			DbHelper.ExecuteNonQuery(sql);
		}

		/// <summary>
		/// Builds buyalert when the cart total is at or below the lowest activity's BeginAmount.
		/// For example, BeginAmount 200 and total 150 give needamount 50, followed by the gift
		/// links.
		/// </summary>
		private void InitCartInfo()
		{
			string needamount = string.Empty;
			string giftname = string.Empty;
            string beginamount = string.Empty;
			DataTable dt = DatabaseProvider.GetInstance().GetIndexactivitylow();
			if (dt == null || dt.Rows.Count == 0)
			{
				return;
			}
			else
			{
				beginamount = dt.Rows[0]["BeginAmount"].ToString();
				// Normalising an empty total to "0" here also changes the inherited value that
				// later branches read.
				if (totalprice == "")
					totalprice = "0";
				// A total strictly above the threshold shows no alert; a total exactly equal to it
				// still produces one, saying 0 more is needed.
				if ((decimal.Parse(totalprice) > decimal.Parse(beginamount)))
				{
					return;
				}
				// Multiplying by 1 leaves the difference unchanged; the value is only turned into
				// text.
				needamount = ((decimal.Parse(beginamount) - decimal.Parse(totalprice)) * 1).ToString();
				DataTable dtgift = DatabaseProvider.GetInstance().GetIndexactivitygift(dt.Rows[0]["ID"].ToString(), "*");
				for (int i = 0; i < dtgift.Rows.Count; i++)
				{
					giftname += "<a href='/product.aspx?id=" + dtgift.Rows[i]["ID"].ToString() + "' target='_blank'>" + dtgift.Rows[i]["Name"].ToString() + "</a> " + dtgift.Rows[i]["MemberPrice"].ToString() + " + ";
				}

				if (dtgift.Rows.Count > 0)
				{
					// Each link ends with " + ", and dropping the last two characters removes the
					// final plus and its trailing space.
					giftname = giftname.Substring(0, giftname.Length - 2);
					buyalert = "你再挑选" + needamount + "元的产品即可获赠 " + giftname;
				}

			}
		}

		/// <summary>
		/// Looks up the member group by username; when no group is found, it shows the unregistered
		/// label with a 100% discount.
		/// </summary>
		private void InitUserInfo()
		{
			DataTable dt = DatabaseProvider.GetInstance().GetIndexusergroup(username);
			if (dt.Rows.Count != 0)
			{
				userlevel = dt.Rows[0]["Name"].ToString();
				userdiscount = dt.Rows[0]["Discount"].ToString() + "%";
			}
			else
			{
				userlevel = "未注册用户";
				userdiscount = "100%";
			}
		}

        //检查有效库存
        private bool CheckVaildCount1(string id, string count)
        {
            // Checks a bundle component's storage against a needed quantity and writes
            // "errMessage:" when it is short. The lookup assumes the product row exists.
            DataTable productTable = DatabaseProvider.GetInstance().GetIndexproductdetail(id, "name$storage");
            int store = int.Parse(productTable.Rows[0]["storage"].ToString());
            if (int.Parse(count) > store)
            {
                Response.Write("errMessage:" + productTable.Rows[0]["name"].ToString() + "只有" + productTable.Rows[0]["storage"].ToString() + "件 - 库存不足！");
                return false;
            }
            return true;
        }

		//检查有效库存
		private bool CheckVaildCount(string id, string count)
		{
			// Unlike CheckVaildCount1, the id here is a cart row id, and the check also enforces
			// the product's minimum purchase count.
			DataTable productTable = DatabaseProvider.GetInstance().GetTrueCartStorageById(id, "pc.store$p.name$p.buynum");
			int store = int.Parse(productTable.Rows[0]["store"].ToString());
			// For example, with store 10 and buynum 2, a count of 12 fails on stock and a count of
			// 1 fails on the minimum, while 2 through 10 pass.
			if (int.Parse(count) > store)
			{
				Response.Write("errMessage:" + productTable.Rows[0]["name"].ToString() + "只有" + productTable.Rows[0]["store"].ToString() + "件 - 库存不足！");
				return false;
			}
			else if (int.Parse(count) < int.Parse(productTable.Rows[0]["buynum"].ToString()))
			{
				Response.Write("errMessage:" + productTable.Rows[0]["name"].ToString() + "的起购数量为"+productTable.Rows[0]["buynum"].ToString()+"件！");
				return false;
			}
			else
			{
				return true;
			}
		}

		#region 更新购物车
		/// <summary>
		/// Sets a cart row's count, or for a "[B]" id a whole bundle's count. It returns false,
		/// leaving the message already written, when count is not an Int32 or stock checks fail.
		/// </summary>
		private bool UpdateCart(string id, string count)
		{
			//检查cart里是不是有这个产品， 有就update，没有就insert
			if (Common.utils.IsInt32(count))
			{
				if (id.StartsWith("[B]"))
				{
					id = id.Replace("[B]", "");
					DataTable dtbinding = DatabaseProvider.GetInstance().GetIndexbindingproductbybindingid(id);
					// Every component is checked before any update, so a shortage in one component
					// leaves the whole bundle unchanged; each component needs count times its
					// ProductCount, so count 3 with ProductCount 2 needs 6.
					foreach (DataRow dr1 in dtbinding.Rows)
					{
                        if (!CheckVaildCount1(dr1["ID"].ToString(), (int.Parse(count) * int.Parse(dr1["ProductCount"].ToString())).ToString()))
                        {
                            return false;
                        }
					}

					// The second pass writes the multiplied component counts and then the bundle's
					// own sale count.
					foreach (DataRow dr1 in dtbinding.Rows)
					{
						DatabaseProvider.GetInstance().UpdateCartCountByProductId(guid, dr1["ID"].ToString(), (int.Parse(count) * int.Parse(dr1["ProductCount"].ToString())).ToString());
					}
					DatabaseProvider.GetInstance().UpdateCateBindingByBindingId(id, guid, int.Parse(count));
				}
				else
				{
					// For an ordinary row the stock and minimum-quantity checks use the cart row
					// id.
					if (CheckVaildCount(id, count))
					{
						DatabaseProvider.GetInstance().UpdateCartCountById(guid, id, count);
					}
					else
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Writes a simple listing of the cart with per-row and delete-all links. The local cartdt
		/// hides the public field of the same name.
		/// </summary>
		private void Show()
		{
            DataTable cartdt = DatabaseProvider.GetInstance().GetCartByUsername(guid, username);
            for (int i = 0; i < cartdt.Rows.Count; i++)
            {
                Response.Write("<img src='" + cartdt.Rows[i]["src"] + "' width= '100'>" +
                                cartdt.Rows[i]["name"] + "---[" +
                                cartdt.Rows[i]["propertystext"] + "]---[" +
                                cartdt.Rows[i]["orderprice"] + "]---" +
                                cartdt.Rows[i]["count"] + " " +
                                "<a href='cart.aspx?act=del&id=" + cartdt.Rows[i]["id"] + "'>删除</a> <br>");
            }
			Response.Write("<a href='cart.aspx?act=delall'>全部删除</a><br><br><br>");
		}

		/// <summary>
		/// Returns the cart rows for the current guid and username, without caching them.
		/// </summary>
		public DataTable GetCart()
		{
			return DatabaseProvider.GetInstance().GetCartByUsername(guid, username);
		}

		private void DelCartAll(string guid, string username)
		{
			DatabaseProvider.GetInstance().DeleteCartAll(guid, username);
		}

		/// <summary>
		/// Removes a bundle (a "[B]" id) or a single cart row. In the single-row case, it then
		/// clears the whole cart if the rows left have no non-change-sale OrderPrice.
		/// </summary>
		private void DelCartById(string id, string guid, string username)
		{

			decimal tt = 0;
			if (id.StartsWith("[B]"))
			{
				id = id.Replace("[B]", "");
				DatabaseProvider.GetInstance().DeleteCartBindingByBindingId(id, guid, username);
			}
			else
			{
				// The row is deleted only if it belongs to this guid and username's cart.
				foreach (DataRow cr in DatabaseProvider.GetInstance().GetIndexusercart(guid, username).Rows)
					if (cr["id"].ToString() == id)
						DatabaseProvider.GetInstance().DeleteCartByCartId(id);
				// The remaining OrderPrice values of rows whose IsChangeSale text is "0" are
				// summed; any value that fails to parse counts as 0.
				DataTable dt = DatabaseProvider.GetInstance().GetIndexusercart(guid, username);
				for (int i = 0; i < dt.Rows.Count; i++)
					try
					{
						if (dt.Rows[i]["IsChangeSale"].ToString() == "0")
						{
							tt = tt + decimal.Parse(dt.Rows[i]["OrderPrice"].ToString());
						}
						else
						{
							tt = tt + 0;
						}
					}
					catch
					{
						tt = tt + 0;
					}
				// A zero sum means only change-sale or zero-priced rows remain; for example,
				// deleting the last paid item also clears a leftover change-sale item.
				if (tt == (decimal)0)
				{
					DelCartAll(guid, username);
				}
			}
		}

		/// <summary>
		/// Adds a favorite once per user and product, then, for a logged-in user, raises the
		/// product's collect count and alerts with a link back to the product page.
		/// </summary>
		private void InitCollectById(string id, string username)
		{
			base.CheckLogin();
			if (DatabaseProvider.GetInstance().GetCollectCountById(username, id) == "0")
			{
				DatabaseProvider.GetInstance().InsertCollectById(username, id);
			}
			// The collect count is raised on every call with a login, even when the favorite
			// already existed.
			if (LoginID != "")
			{
				DatabaseProvider.GetInstance().UpdateProductCollectCount(id);
				Common.utils.JsAlert("收藏成功!", BaseConfig.VirtualPath + "product.aspx?id=" + id + "");
			}
		}

		private void AddCollectById(string id)
		{
			// Inserts only when no favorite exists; a duplicate writes "errMessage:" and ends the
			// request.
			if (DatabaseProvider.GetInstance().GetCollectCountById(username, id) == "0")
				DatabaseProvider.GetInstance().InsertCollectById(username, id);
			else
			{
				Response.Write("errMessage:该商品已收藏，请选择其它商品。");
				Response.End();
			}
		}

		/// <summary>
		/// 检查用户是否需要登陆才能购买
		/// </summary>
		/// <returns></returns>
		private bool CheckedLogin()
		{
			// The configuration is re-read on each call and kept in the public config field.
			config = DatabaseProvider.GetInstance().ReadBaseConfig();
			// Returns true only when ordering requires a login (IsOrderLogin not "0") and the
			// visitor is not logged in.
			if (config.IsOrderLogin.Value == "0")
				return false;
			else
				return !IsLogin();
		}

		/// <summary>
		/// Adds or updates a points-exchange cart row. The existence check passes "1", so points
		/// rows are matched separately from ordinary rows of the same product and property.
		/// </summary>
		private void InitScoreCartById(string id, string count, string guid, string username, string prop, string propname, string fit, string isscore)
		{
			if (!DatabaseProvider.GetInstance().CheckProExits(id, guid, prop, "1", username))
			{
				DatabaseProvider.GetInstance().InsertCartById(id, guid, count, username, prop, propname, "0", "0", "0", "1");
			}
			else
			{
				DatabaseProvider.GetInstance().UpdateCartById(id, guid, count, prop, "0", "1");
			}
		}
		#region 搭配购买

		/// <summary>
		/// Adds a bundle to the cart, then recalculates member prices for this guid and redirects
		/// to cart.aspx. When the bundle is already present, its sale count is raised through
		/// UpdateCart instead.
		/// </summary>
		private void InitBindingSaleByBindingId(string bindingid, string count, string guid, string username, string prop, string propname, string fit, string snatchid)
		{
			BaseConfig config = DatabaseProvider.GetInstance().ReadBaseConfig();//读取配置
			DataTable dt1 = DatabaseProvider.GetInstance().GetIndexcartbinding(bindingid, guid, username);
			if (dt1 != null && dt1.Rows.Count > 0)
			{
				// The new count is the existing SaleCount plus the requested count, for example 2
				// + 1 = 3; a failure from UpdateCart is not checked before the redirect.
				UpdateCart("[B]" + bindingid, (int.Parse(dt1.Rows[0]["SaleCount"].ToString()) + int.Parse(count)).ToString());
			}
			else
			{
				DataTable dtbinding = DatabaseProvider.GetInstance().GetIndexbindingproductbybindingid(bindingid);
				// Each component's storage is compared with the requested bundle count; a missing
				// product row counts as 0 storage.
				foreach (DataRow dr1 in dtbinding.Rows)
				{
					string productid = dr1["id"].ToString();
					DataTable productdt = DatabaseProvider.GetInstance().GetIndexproductdetail(productid, "storage");
					int productstore = 0;
					if (productdt.Rows.Count > 0)
					{
						productstore = int.Parse(productdt.Rows[0][0].ToString());
					}
					// An out-of-stock setting of "0" sends the shopper to the stock-registration
					// page for that component. Either way the method returns without inserting or
					// redirecting.
					if (productstore < int.Parse(count))
					{
						if (config.WhenOrderOperate_OutOfStock.Value == "0")
						{
							Common.utils.JsAlert("库存不足！", BaseConfig.VirtualPath + "productreg.aspx?id=" + productid + "");
						}
						else
						{
							Common.utils.JsAlert("库存不足！");
						}
						return;
					}
				}
				DatabaseProvider.GetInstance().InsertCartBindingByBindingId(bindingid, guid, int.Parse(count), username, prop, propname, fit, snatchid, "0", "0");

			}
			DatabaseProvider.GetInstance().ReCalcMemberPrice(guid);
			Response.Redirect(BaseConfig.VirtualPath + "cart.aspx");
		}
		#endregion
		#region 普通加入购物车

		/// <summary>
		/// Adds a product spec to the cart or raises its count, along with any fittings. It returns
		/// false after reporting a stock shortage, or redirects to cart.aspx when not called from
		/// ajax.
		/// </summary>
		private bool InitCartById(string id, string count, string guid, string username, string prop, string propname, string fit, string snatchid, bool isAjax, string trueProductID)
		{
			BaseConfig config = DatabaseProvider.GetInstance().ReadBaseConfig();//读取配置
			// The lookup includes the spec id and property text, so the same product with a
			// different spec or property becomes a separate row.
			if (!DatabaseProvider.GetInstance().CheckProExits(id, guid, prop, "0", username, trueProductID))//检查cart里是不是有这个产品， 有就update，没有就insert
			{

				DataTable productdt = DatabaseProvider.GetInstance().GetIndextrueproductdetail(trueProductID);
				int productstore = 0;
				if (productdt.Rows.Count > 0)
				{
					productstore = int.Parse(productdt.Rows[0]["store"].ToString());
				}
				// A missing spec row leaves store at 0, so any positive count fails here.
				if (productstore < int.Parse(count))
				{
					if (config.WhenOrderOperate_OutOfStock.Value == "0")
					{
						// Shortages are reported three ways: a script alert for page requests and
						// quick checkout, a dialog fragment for "fastbuy", and "error_" text for
						// other ajax calls.
						if (!isAjax || isfastbuy == "1")
							Common.utils.JsAlert("库存不足！", BaseConfig.VirtualPath + "productreg.aspx?id=" + id + "");
						else if (act == "fastbuy")
                        {
                            Response.Write(@"<div class=""CartInfoItems"" style=""text-align:center;""> 商品库存不足，是否需要进行缺货登记？<div class='btnBar clearfix' style=""margin-top:10px; padding-left:60px;""> <a class=""actbtn btn-regproduct"" href=""" + BaseConfig.VirtualPath + "productreg.aspx?id=" + id + @""" target=""_blank"">缺货登记</a> <span class=""actbtn btn-continue"" onclick=""$(this).getParent('.dialog').remove();"" >继续购物</span> </div> </div>");
                            Response.End();
                        }
						else
							Response.Write("error_<script>if(confirm('库存不足……\\n\\n是否需要进行缺货登记？')){location.href='" + BaseConfig.VirtualPath + "productreg.aspx?id=" + id + "';}</script>");

					}
					else
					{
						if (!isAjax || isfastbuy == "1")
							Common.utils.JsAlert("库存不足！");
                        else if (act == "fastbuy")
						{
							Response.Write("<div class=\"CartInfoItems\" style=\"text-align:center;\"> 库存不足……<div class='btnBar clearfix' style=\"margin-top:10px; padding-left:60px;\"> <span class=\"actbtn btn-continue\" onclick=\"$(this).getParent('.dialog').remove();\" >继续购物</span> </div> </div>");
							Response.End();
						}
						else
							Response.Write("error_库存不足……");
					}
					return false;
				}
				//inert
				string price = string.Empty;
				// price is always empty at this point, so the member price is worked out whenever
				// a user is logged in; anonymous users insert with an empty price.
				if (price == "" && base.IsLogin())
				{
					string username2 = LoginID;
					productdt = DatabaseProvider.GetInstance().GetUserByName(username2);
					string groupid = productdt.Rows[0]["groupid"].ToString();

					string memberprice = string.Empty;
					productdt = DatabaseProvider.GetInstance().GetIndexProductPrice(id, trueProductID, groupid);
					if (productdt.Rows.Count != 0)
					{
						memberprice = productdt.Rows[0][0].ToString();
					}
					else
					{
						productdt = DatabaseProvider.GetInstance().GetIndextrueproductdetail(trueProductID);
						string price1 = productdt.Rows[0]["price"].ToString();
						productdt = DatabaseProvider.GetInstance().GetUserGroupById(groupid);
						string discount = productdt.Rows[0]["discount"].ToString();
						// Fallback when no group price row exists: the list price scaled by the
						// group discount percentage, for example 199.00 / 100 * 85 = 169.15.
						memberprice = System.Math.Round(decimal.Parse(price1) / 100 * decimal.Parse(discount), 2).ToString();
					}
					price = memberprice;
				}
				// A requested gift is set to 0.00 only when IsActivityGift confirms the cart
				// qualifies.
				string isgift = Common.utils.BrineRioRequest("isgift", "0", "0");
				if (isgift == "1" && IsActivityGift(id))
				{
					price = "0.00";
				}
				// A snatch row is inserted through the overload that carries snatchid, which does
				// not take the spec id.
				if (snatchid != "0")
				{
					DatabaseProvider.GetInstance().InsertCartById(id, guid, count, username, prop, propname, "0", "0", "0", "0", price, snatchid);
				}
				else//添加商品
				{
					DatabaseProvider.GetInstance().InsertCartById(id, guid, count, username, prop, propname, "0", "0", "0", "0", price, "0", string.Empty, trueProductID);
				}
				//插入配件们
				if (fit != "")
				{
					// Element 0 of the comma list is never used, so a value like ",12,15" adds
					// fittings 12 and 15.
					string[] array = fit.Split(',');
					for (int i = 1; i < array.Length; i++)
					{
                        System.Data.DataTable dtwjid = DatabaseProvider.GetInstance().GetIndexproductdetail(array[i], "storage");
                        int store = 0;
                        if (dtwjid.Rows.Count != 0)
                        {
                            store = int.Parse(dtwjid.Rows[0]["storage"].ToString());
                        }
                        // Each fitting is inserted with the main product's count, flagged "1" and
                        // linked to the parent id.
                        if (store >= int.Parse(count))
                        {
                            DatabaseProvider.GetInstance().InsertCartById(array[i], guid, count, username, prop, propname, "1", id, "0", "0");
                        }
                        else
                        {
                            if (!isAjax)
                                Common.utils.JsAlert("配件库存不足！不足配件将不被加入购物车", BaseConfig.VirtualPath + "cart.aspx");
                            else
                                Response.Write("<script>alert('配件库存不足！不足配件将不被加入购物车。');</script>");
                            // The shortfall path writes the raw storage number into the response
                            // after the alert.
                            Response.Write(store);
                            // When some stock exists, only that amount is added; for example,
                            // count 5 with storage 3 inserts 3.
                            if (store > 0)
                            {
                                DatabaseProvider.GetInstance().InsertCartById(array[i], guid, store.ToString(), username, prop, propname, "1", id, "0", "0");
                            }
                        }
                  
					}
				}

			}
			else
			{

				DataTable productdt = DatabaseProvider.GetInstance().GetIndextrueproductdetail(trueProductID);
				int productstore = 0;
				if (productdt.Rows.Count > 0)
				{
					productstore = int.Parse(productdt.Rows[0]["store"].ToString());
				}
				// The check covers the quantity already in the cart; for example, 2 in the cart
				// plus 3 requested against store 4 fails.
				int mystore = int.Parse(count) + int.Parse(DatabaseProvider.GetInstance().GetCartCountById(id, guid, prop, "0", trueProductID));
				if (productstore < mystore)
				{
					if (config.WhenOrderOperate_OutOfStock.Value == "0")
					{
						if (!isAjax || isfastbuy == "1")
							Common.utils.JsAlert("库存不足！", BaseConfig.VirtualPath + "productreg.aspx?id=" + id + "");
						else if (act == "fastbuy")
                        {
                            Response.Write(@"<div class=""CartInfoItems"" style=""text-align:center;""> 商品库存不足，是否需要进行缺货登记？<div class='btnBar clearfix' style=""margin-top:10px; padding-left:60px;""> <a class=""actbtn btn-regproduct"" href=""" + BaseConfig.VirtualPath + "productreg.aspx?id=" + id + @""" target=""_blank"">缺货登记</a> <span class=""actbtn btn-continue"" onclick=""$(this).getParent('.dialog').remove();"" >继续购物</span> </div> </div>");
                            Response.End();
                        }
						else
							Response.Write("error_<script>if(confirm('库存不足……\\n\\n是否需要进行缺货登记？')){location.href='" + BaseConfig.VirtualPath + "productreg.aspx?id=" + id + "';}</script>");
					}
					else
					{
						if (!isAjax || isfastbuy == "1")
							Common.utils.JsAlert("库存不足！");
                        else if (act == "fastbuy")
						{
							Response.Write(@"<div class=""CartInfoItems"" style=""text-align:center;""> 库存不足……<div class='btnBar clearfix' style=""margin-top:10px; padding-left:60px;""> <span class=""actbtn btn-continue"" onclick=""$(this).getParent('.dialog').remove();"" >继续购物</span> </div> </div>");
							Response.End();
						}
						else
							Response.Write("error_库存不足……");
					}
					return false;
				}

				// Only the requested count and the row keys are passed; the stock check above
				// assumed the stored count becomes the cart quantity plus this count.
				DatabaseProvider.GetInstance().UpdateCartById(id, guid, count, prop, "0", "0", trueProductID);
				//插入配件
				if (fit != "")
				{

					string[] array = fit.Split(',');
					for (int i = 1; i < array.Length; i++)
					{

						System.Data.DataTable dtwjid = DatabaseProvider.GetInstance().GetIndexproductdetail(array[i], "storage");
						int store = 0;
						if (dtwjid.Rows.Count != 0)
						{
							store = int.Parse(dtwjid.Rows[0]["storage"].ToString());
						}
						// Fittings already in the cart are raised only while the cart amount plus
						// count fits in storage; otherwise the row is set to the storage left
						// after the amount already in the cart.
						if (DatabaseProvider.GetInstance().CheckFittingExits(array[i], guid, prop, id))
						{
							int tempStore;
							int cartStore = int.Parse(DatabaseProvider.GetInstance().GetCartCountById(array[i], guid, prop, id));
							int orderStore = int.Parse(count) + cartStore;
							if (store >= orderStore)
							{
								DatabaseProvider.GetInstance().UpdateCartById(array[i], guid, count, prop, id);
							}
							else
							{
								if (!isAjax)
									Common.utils.JsAlert("配件库存不足！不足配件将不被加入购物车", BaseConfig.VirtualPath + "cart.aspx");
								else
									Response.Write("<script>alert('配件库存不足！不足配件将不被加入购物车。');</script>");
								if (store > 0)
								{
									// For example, storage 5, cart 3 and count 4 gives 7 > 5, so
									// the update passes 5 - 3 = 2.
									tempStore = store - cartStore;
									DatabaseProvider.GetInstance().UpdateCartById(array[i], guid, tempStore.ToString(), prop, id);
								}
							}
						}
						else
						{
							// New fittings follow the same rule as on the insert path: the full
							// count when storage allows, otherwise only the available storage.
							if (store >= int.Parse(count))
							{
								DatabaseProvider.GetInstance().InsertCartById(array[i], guid, count, username, prop, propname, "1", id, "0", "0");
							}
							else
							{
								if (!isAjax)
									Common.utils.JsAlert("配件库存不足！不足配件将不被加入购物车", BaseConfig.VirtualPath + "cart.aspx");
								else
                                    Response.Write("<script>alert('配件库存不足！不足配件将不被加入购物车。');</script>");
								if (store > 0)
								{
									DatabaseProvider.GetInstance().InsertCartById(array[i], guid, store.ToString(), username, prop, propname, "1", id, "0", "0");
								}
							}
						}
					}
				}

			}
			// Ajax callers get true and handle the reply themselves, while page requests are
			// redirected to the cart.
			if (!isAjax)
				Response.Redirect(BaseConfig.VirtualPath + "cart.aspx");
			return true;
		}
		#endregion
		#endregion

        /// <summary>
        /// Answers a spec request: either a hidden popup listing each spec's description, price and
        /// add-to-cart button, or "trueProductId:" followed by the default spec id for products
        /// without specs. Either way the response ends.
        /// </summary>
        private void showTrueProduct(string id)
        {
            string result = string.Empty;
            if (DatabaseProvider.GetInstance().HasTrueProduct(id))
            {
                string productName = string.Empty;
                DataTable dt = DatabaseProvider.GetInstance().GetProductByID(id);
                if (dt.Rows.Count > 0)
                {
                    productName = dt.Rows[0]["name"].ToString();
                }
                // Names longer than 23 characters are cut to 22 and get "..."; a 30-character name
                // becomes 22 characters plus the dots.
                productName = productName.Length > 23 ? productName.Substring(0, 22) + "..." : productName;
                dt = DatabaseProvider.GetInstance().GetIndextrueproduct(id);
                if (dt.Rows.Count > 0)
                {
                    result += "<div class=\"chooselist\" style=\"position:absolute;display:none;\" > ";
                    result += "<div>";
                    result += "<div class=\"chooselist-title\"><b>" + productName + "</b> <span>规格选择</span><img id=\"specCloseImg\" src=\"../public/images/close.gif\" /></div>";
                    // Each button carries both the product id and the spec's trueId, which the
                    // "buy" branch reads as id and trueid.
                    foreach (DataRow dr in dt.Rows)
                    {
                        result += "<dl> ";
                        result += "<dd>" + dr["PdtDesc"].ToString() + "</dd> ";
                        result += "<dt><b>￥" + dr["Price"] + "</b> <a class=\"buy-spec-img-btn\" href=\"javascript:void(0);\" id=\"" + id + "\" trueId=\"" + dr["id"].ToString() + "\"><img src=\"../public/images/cartkey.gif\" style=\"border:0;cursor:pointer;\" alt=\"放入购物车\" /></a></dt> ";
                        result += "<br clear=\"all\">";
                        result += "</dl> ";
                    }
                    result += "</div>";
                    result += "</div>";
                }
            }
            else
            {
                string trueId = DatabaseProvider.GetInstance().GetTrueIdByProductId(id);
                result += "trueProductId:" + trueId;
            }
            // When the product has specs but no spec rows come back, an empty body is written.
            Response.Write(result);
            Response.End();
        }
	}
}
