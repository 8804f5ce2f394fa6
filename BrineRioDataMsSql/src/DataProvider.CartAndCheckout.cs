/*
 * Builds SQL text for the shopping cart, orders, favorites, saved addresses and per-user order
 * preferences, puts BaseConfigs.GetTablePrefix in front of every table name, and runs the text
 * through DbHelper. A cart row is found by guid (the cart key) and/or username. Most read methods
 * use username when it is non-empty, and otherwise use guid with username = '' for a cart with no
 * member. A row with a non-null, nonzero bindingid belongs to a bundle recorded in CartBinding.
 * GetCartByUsername and several lookups skip those rows, while the two total-price methods add
 * each bundle's price separately. InsertOrderProduct, UpdateOrderProductCount and
 * UpdateOrderProductStorage all read the cart, so they only see items while the cart rows still
 * exist.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;

using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using BrineRio.Data;

using BrineRio.Entity;
using BrineRio.Config;
using BrineRio.Common;

namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// Microsoft SQL Server数据库操作类
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region 购物车

        /// <summary>
        /// 更新购物车
        /// </summary>
        public virtual int UpdateCartById(string id,string guid, string count, string prop, string fittingproductid, string isscore)
        {
            // Adds to the stored quantity instead of replacing it: a row holding count 2 with
            // count "3" becomes 5. int.Parse throws FormatException when id or count is not an
            // integer. Only rows outside a bundle are touched. The value from
            // DbHelper.ExecuteNonQuery is returned unchanged, so 0 tells the caller that no
            // matching row existed.
            string strSql = "UPDATE "+BaseConfigs.GetTablePrefix +"Cart SET count = count + " + int.Parse(count) + " WHERE (bindingid IS NULL OR bindingid = 0) and productid = " + int.Parse(id) + " AND guid = '" + guid + "' AND propertysid = '" + utils.CheckStr(prop) + "' AND fittingproductid = " + fittingproductid + " AND isscore = " + isscore + "";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 更新购物车
        /// </summary>
        public virtual int UpdateCartById(string id, string guid, string count, string prop, string fittingproductid, string isscore,string trueproductid)
        {
            // Matches the row by trueproductid instead of by property and fitting. It only touches
            // rows that are not bought with points (isscore = 0) and not in a bundle. The
            // increment works the same way as in the other overload.
            string strSql = "UPDATE " + BaseConfigs.GetTablePrefix + "Cart SET count = count + " + int.Parse(count) + " WHERE (bindingid IS NULL OR bindingid = 0) and productid = " + int.Parse(id) + " AND guid = '" + guid + "' AND trueproductid = '" + utils.CheckStr(trueproductid) + "' AND isscore = 0";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 检查购物车商品是否已经添加
        /// </summary>
        public virtual bool CheckProExits(string id, string guid, string prop,string username)
        {
            // COUNT(*) comes back as a string, and only the exact text "0" means absent. Only
            // unbundled rows bought with money are counted. username is compared exactly, so a
            // cart with no member must pass an empty username to match.
            string strSql = "SELECT COUNT(*) FROM " + BaseConfigs.GetTablePrefix + "Cart WHERE (bindingid IS NULL OR bindingid = 0) and productid = " + int.Parse(id) + " AND guid = '" + guid + "' AND propertysid = '" + utils.CheckStr(prop) + "' AND isscore =  0 AND username = '" + username + "'";
            if (DbHelper.ExecuteString(strSql) == "0")
                return false;
            else
                return true;
        }


        /// <summary>
        /// 检查购物车商品是否已经添加
        /// </summary>
        public virtual bool CheckProExits(string id, string guid, string prop, string isscore,string username,string trueproductid)
        {
            // Unlike the first overload, this one has no bindingid filter, so a bundled row for
            // the same product and trueproductid also counts as already added.
            string strSql = "SELECT COUNT(*) FROM " + BaseConfigs.GetTablePrefix + "Cart WHERE productid = " + int.Parse(id) + " AND guid = '" + guid + "' AND trueproductid = '" + utils.CheckStr(trueproductid) + "' AND isscore =  0 AND username = '" + username + "'";
            
            if (DbHelper.ExecuteString(strSql) == "0")
                return false;
            else
                return true;
        }

        /// <summary>
        /// 检查购物车商品是否已经添加
        /// </summary>
        public virtual bool CheckProExits(string id, string guid, string prop, string isscore, string username)
        {
            // isscore comes from the caller here, so this overload can check rows bought with
            // points as well as with money. It matches on propertysid and does not check
            // bindingid.
            string strSql = "SELECT COUNT(*) FROM " + BaseConfigs.GetTablePrefix + "Cart WHERE productid = " + int.Parse(id) + " AND guid = '" + guid + "' AND propertysid = '" + utils.CheckStr(prop) + "' AND isscore = " + isscore + " AND username = '" + username + "'";
            if (DbHelper.ExecuteString(strSql) == "0")
                return false;
            else
                return true;
        }

        #region -----------------------------购物车处理------------------------------

        /// <summary>
        /// 清除购物车商品by id
        /// </summary>
        public virtual int DeleteCartById(string id, string guid,string username)
        {
            // Deletes every row of this product in the cart, whatever its property, fitting or
            // bundle values are. With two variants of product 7 in the cart, both rows go.
            string strSql = "DELETE FROM " + BaseConfigs.GetTablePrefix + "Cart WHERE productid = " + int.Parse(id) + " AND guid = '" + guid + "' AND username = '" + username + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 删除购物车赠送商品
        /// </summary>
        public virtual int DeleteCartGift(string guid, string username)
        {
            // Gift rows are recognised only by OrderPrice equal to '0'. Any row priced at zero for
            // another reason is deleted too.
            string strSql = "DELETE FROM " + BaseConfigs.GetTablePrefix + "Cart WHERE orderprice = '0' AND guid = '" + guid + "' AND username = '" + username + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 删除购物车商品by id
        /// </summary>
        public virtual int DeleteCartByCartId(string id)
        {
            // Removes the cart row with this id together with every row whose FittingProductID
            // equals the same id. id is put into the SQL as is, so it must be numeric text.
            string strSql = "DELETE FROM " + BaseConfigs.GetTablePrefix + "Cart WHERE id = " + id + " OR FittingProductID = " + id + "";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 清除购物车
        /// </summary>
        public virtual int DeleteCartAll(string guid,string username)
        {
            // Cart rows are matched by both guid and username.
            string strSql = "DELETE FROM " + BaseConfigs.GetTablePrefix + "Cart WHERE guid = '" + guid + "' AND username = '" + username + "'";
            // The count from this first delete is discarded. The method returns only the
            // CartBinding delete count, so a caller cannot learn from the result how many items
            // were removed.
            DbHelper.ExecuteNonQuery(strSql);
            // CartBinding rows are keyed only by cartguid, so every bundle record of the guid is
            // removed whatever the username. The two deletes run as separate statements.
            strSql = "delete from " + BaseConfigs.GetTablePrefix + "CartBinding where cartguid='" + guid + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 销售品组中所有商品分摊的价格重新按比例计算，会员的会员价确定后这个操作才有用
        /// </summary>
        public virtual void ReCalcMemberPrice(string guid)
        {
            // Spreads each bundle's CartBinding.OrderPrice over its cart rows in proportion to
            // quantity. The new row price is bundle price × row Count ÷ the total Count of all
            // rows with that bindingid and guid. Example: a bundle priced 90 with rows of count 1
            // and 2 (total 3) gives 90×1/3 = 30 and 90×2/3 = 60. Only bundles of the given guid
            // are updated, and the statement's row count is not returned.
            string strSql = "update " + BaseConfigs.GetTablePrefix + "Cart set OrderPrice=cb.OrderPrice * c.[Count] / ts.total "
                    + " from " + BaseConfigs.GetTablePrefix + "CartBinding cb inner join " + BaseConfigs.GetTablePrefix + "Cart c on c.BindingID=cb.BindingID AND c.GUID=cb.CartGuid "
                    + "  inner join (select bindingid, username, guid, sum(count) as total from " + BaseConfigs.GetTablePrefix + "Cart where bindingid is not null group by bindingid, username, guid) ts "
                    + "  on cb.bindingid=ts.bindingid and cb.cartguid=ts.guid "
                    + "where cb.CartGuid='" + guid + "'";
            DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Returns the unbundled cart rows plus two computed columns: Scores (Count × Score) and
        /// TotalPrice (Count × OrderPrice). A row of count 3 at price 20 shows TotalPrice 60.
        /// </summary>
        public virtual DataTable GetCartByUsername(string guid, string username)
        {
            string strSql = "SELECT *,(Count * Score) AS Scores, (Count * OrderPrice) AS TotalPrice FROM " + BaseConfigs.GetTablePrefix + "Cart WHERE (bindingid IS NULL OR bindingid = 0)";
            if (!string.IsNullOrEmpty(username))
            {
                // For a member, guid is ignored, so rows stored under any guid of that username
                // are returned.
                strSql += " AND username = '" + username + "'";
            }
            else
            {
                // With no username, only rows of this guid that have no owner are returned. A
                // member's rows under the same guid are left out.
                strSql += " AND guid = '" + guid + "' AND username = ''";
            }
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 取出购物车
        /// </summary>
        public virtual DataTable GetCart(String strWhere)
        {
            // strWhere is inserted verbatim as the WHERE clause. An empty string returns the whole
            // Cart table, and null throws NullReferenceException at .Length. CategoryName is
            // always an empty string in the result.
            string strSql = "SELECT *, (Count * OrderPrice) AS TotalPrice, '' AS CategoryName FROM " + BaseConfigs.GetTablePrefix + "Cart ";
            if (strWhere.Length > 0)
                strSql += " WHERE " + strWhere + " ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 删除非当前SESSIONID的购物车信息
        /// </summary>
        public virtual int DeleteOldCartByUsername(string guid, string username)
        {
            // Keeps the member's rows under the current guid and removes the member's rows under
            // every other guid.
            string strSql = "DELETE FROM " + BaseConfigs.GetTablePrefix + "Cart WHERE guid <> '" + guid + "' AND username = '" + username + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 更新购物车
        /// </summary>
        public virtual int UpdateOldCartByUsername(string guid, string username)
        {
            //因为如果会员用不同的GUID登录时，会把原来的购物车内容覆盖掉。
            //第一步：先删除表中有相同记录的ProductId和Number为原来Guid的记录
            DataTable dt = DbHelper.ExecuteDataTable("SELECT * FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE Guid='" + guid + "' AND UserName=''");
            // For each ownerless row in this guid, deletes the member's row in the same guid that
            // has the same ProductId and Number. This keeps the reassignment below from leaving
            // two rows for one item. Example: an ownerless row and a member row, both product 5
            // with Number 'A', leave only the ownerless row, which then becomes the member's.
            foreach (DataRow dr in dt.Rows)
            {
                DbHelper.ExecuteNonQuery("DELETE FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE Guid='" + dr["Guid"] + "' AND UserName='" + username  + "' AND ProductId=" + dr["ProductId"] + " AND Number='" + dr["Number"] + "'");
            }
            //第二步：把当前Guid的记录归属到该会员
            string strSql = "UPDATE "+BaseConfigs.GetTablePrefix +"Cart SET username = '" + username + "' WHERE guid = '" + guid + "'";
            // Every row under this guid is given this username, including rows that already had a
            // different owner. The return value counts only these reassigned rows, not the deletes
            // made above.
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Moves all of the member's rows, from any guid, onto this guid. After that, guid-keyed
        /// methods such as ReCalcMemberPrice, DeleteCartAll and InsertOrderProduct see the whole
        /// member cart.
        /// </summary>
        public virtual int UpdateCartGuidByUsername(string guid, string username)
        {
            string strSql = "UPDATE "+BaseConfigs.GetTablePrefix +"Cart SET guid = '" + guid + "' WHERE username = '" + username + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Uses the same filter as GetCartByUsername, so bundled rows are left out here as well.
        /// </summary>
        public virtual DataTable GetIndexusercart(string guid, string username)
        {
            return GetCartByUsername(guid, username);
        }
        
        /// <summary>
        /// The comma join with Product is an inner join, so a favorite whose ProductID has no
        /// Product row is not returned.
        /// </summary>
        public virtual DataTable GetIndexuserfavorite(string username)
        {
            string strSql = "SELECT A.*,B.Srcdetail,B.Name,B.MarketPrice,B.BuyNum FROM "+BaseConfigs.GetTablePrefix +"UserCollect A,"+BaseConfigs.GetTablePrefix +"Product B WHERE A.ProductID=B.ID AND A.UserName='" + username + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 更新商品价格
        /// </summary>
        public virtual int UpdateCartPrice(string pid, string price)
        {
            // pid is compared with the cart row's id column, not with a product id. price goes
            // into the SQL unquoted, so it must be numeric text.
            string strSql = "UPDATE "+BaseConfigs.GetTablePrefix +"Cart SET OrderPrice = " + price + " WHERE id = " + pid;
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 更新购物车
        /// </summary>
        public virtual int UpdateCartCountByProductId(string guid, string productId, string count)
        {
            // Sets an absolute quantity on every row of this product in the guid, across all
            // variants and owners. For one row only, use UpdateCartCountById.
            string strSql = "UPDATE "+BaseConfigs.GetTablePrefix +"Cart SET count = " + count + " WHERE ProductID = " + productId + " AND guid = '" + guid + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 更新购物车
        /// </summary>
        public virtual int UpdateCartCountById(string guid, string id, string count)
        {
            // Targets one cart row by its id. The guid condition means an id from another cart
            // changes nothing and returns 0.
            string strSql = "UPDATE "+BaseConfigs.GetTablePrefix +"Cart SET count = " + count + " WHERE id = " + id + " AND guid = '" + guid + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 取得购物车商品的总大市场价
        /// </summary>
        public virtual string GetCartTotalMarketPrice(string guid, string username)
        {
            // Adds two parts. The first is Count × MarketPrice over unbundled rows of this user
            // and guid. The second is BindingSale.MarketPrice once per CartBinding row that has at
            // least one cart row for this user and guid. Example: 2×50 plus a bundle of 120 gives
            // 220. ISNULL turns an empty result into '0'. {0} is username and {1} is guid.
            string strSql = string.Format("select ISNULL(SUM(MarketPrice), '0') as MarketPrice from (select SUM(Count * MarketPrice) as MarketPrice from "+BaseConfigs.GetTablePrefix +"Cart where username='{0}' AND guid = '" + guid + "' and (bindingid IS NULL OR bindingid = 0) union all select b.MarketPrice from "+BaseConfigs.GetTablePrefix +"CartBinding cb INNER JOIN "+BaseConfigs.GetTablePrefix +"BindingSale b ON b.id = cb.BindingID where exists (select top 1 * from " + BaseConfigs.GetTablePrefix + "Cart c where c.BindingID=cb.BindingID AND c.GUID=cb.CartGuid and c.UserName='{0}' and c.guid='{1}')) t", username, guid);
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 取得购物车商品的总计
        /// </summary>
        public virtual string GetCartTotalPrice(string guid, string username)
        {
            // Same two-part sum as GetCartTotalMarketPrice, except that a bundle contributes
            // CartBinding.OrderPrice, the price recorded for this cart. BindingSale is joined only
            // to require that the bundle still exists.
            string strSql = string.Format("select ISNULL(SUM(OrderPrice), '0') as OrderPrice from (select SUM(Count * OrderPrice) as OrderPrice from "+BaseConfigs.GetTablePrefix +"Cart where username='{0}' AND guid = '" + guid + "' and (bindingid IS NULL OR bindingid = 0) union all select cb.OrderPrice from "+BaseConfigs.GetTablePrefix +"CartBinding cb INNER JOIN "+BaseConfigs.GetTablePrefix +"BindingSale b ON b.id = cb.BindingID where exists (select top 1 * from " + BaseConfigs.GetTablePrefix + "Cart c where c.BindingID=cb.BindingID AND c.GUID=cb.CartGuid and c.UserName='{0}' and c.guid='{1}')) t", username, guid);
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 检查配件是否已经添加
        /// </summary>
        public virtual bool CheckFittingExits(string id, string guid, string prop, string fittingproductid)
        {
            // Both ids are parsed, so non-integer text throws. Neither username nor isscore is
            // checked, so a matching row of any owner in the guid counts.
            string strSql = "SELECT COUNT(*) FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE productid = " + int.Parse(id) + " AND guid = '" + guid + "' AND propertysid = '" + utils.CheckStr(prop) + "' AND fittingproductid = " + int.Parse(fittingproductid) + "";
            if (DbHelper.ExecuteString(strSql) == "0")
                return false;
            else
                return true;
        }

        /// <summary>
        /// 取得购物车商品的总重量
        /// </summary>
        public virtual string GetCartTotalWeight(string guid, string username)
        {
            // WHERE 1=1 lets either branch start with AND. This total includes bundled rows,
            // unlike GetCartByUsername. ISNULL returns '0' for an empty cart.
            string strSql = "SELECT ISNULL(SUM(Count * Weight), '0') FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE 1=1 ";
            if(!string.IsNullOrEmpty(username))
                strSql += " AND username = '" + username + "'";
            else
                strSql += " AND guid = '" + guid + "' AND username = ''";
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 取得购物车商品的数量
        /// </summary>
        public virtual string GetCartTotalNum(string guid, string username)
        {
            // Starts empty and is then replaced by one of two complete queries. Both branches use
            // the same member/guid scoping as the other totals.
            string szSql = string.Empty;
            if (string.IsNullOrEmpty(username))
                szSql = "SELECT ISNULL(SUM(Count), '0') FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE guid = '" + guid + "' AND username = ''";
            else
                szSql = "SELECT ISNULL(SUM(Count), '0') FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE username = '" + username + "'";
            // Sums quantities over all rows, bundled ones included. Rows of count 3 and 1 give
            // "4".
            return DbHelper.ExecuteString(szSql);
        }

        /// <summary>
        /// 取得购物车商品的类型数
        /// </summary>
        public virtual string GetCartTotalType(string guid, string username)
        {
            // Counts rows, not quantities. The same two rows of count 3 and 1 give "2".
            string szSql = "SELECT COUNT(*) FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE 1=1 ";
            if(!string.IsNullOrEmpty(username))
                szSql += " AND username = '" + username + "'";
            else
                szSql += " AND guid = '" + guid + "' AND username = ''";
            return DbHelper.ExecuteString(szSql);
        }

        /// <summary>
        /// 取得购物车商品的积分
        /// </summary>
        public virtual string GetCartTotalScore(string guid, string username)
        {
            // This query has no ISNULL, so an empty cart yields SQL NULL rather than '0'. The
            // string that comes back then depends on DbHelper.ExecuteString.
            string szSql = "SELECT SUM(Count * Score) AS Score FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE 1=1 ";
            if (!string.IsNullOrEmpty(username))
                szSql += " AND username = '" + username + "'";
            else
                szSql += " AND guid = '" + guid + "' AND username = ''";
            return DbHelper.ExecuteString(szSql);
        }

        /// <summary>
        /// 取得今日订单总数
        /// </summary>
        public virtual string GetOrderCountToday()
        {
            // Takes the largest last-four-character suffix of order Numbers dated on the server's
            // current day, as DATEDIFF in days equals 0. MAX compares the suffixes as text, so
            // '0012' beats '0007' only because the suffixes have the same width.
            string strSql = "SELECT MAX(RIGHT(Number, 4)) FROM "+BaseConfigs.GetTablePrefix +"Order WHERE DATEDIFF(d,GETDATE(),Date) = 0";
            string maxOrderCount = DbHelper.ExecuteString(strSql);

            // Only an empty string is turned into "0". Any other result, including a non-numeric
            // suffix, is returned as is.
            if(maxOrderCount == "")
                return "0";
            else
                return maxOrderCount;
        }

        /// <summary>
        /// 添加新订单
        /// </summary>
        public virtual int InsertNewOrder(Order info)
        {
            // Every value, numeric fields included, is written as a quoted literal and left to SQL
            // Server to convert to the column type. Number, ReceiveSex and the price and score
            // fields go in as their ToString text, while the free-text fields pass through
            // utils.CheckStr.
            string strSql = "INSERT INTO "+BaseConfigs.GetTablePrefix +"Order ("
                + " Number, "
                + " UserName, "
                + " SendName, "
                + " SendTel, "
                + " SendMobile, "
                + " SendEmail, "
                + " ReceiveName, "
                + " ReceiveTel, "
                + " ReceivePostCode, "
                + " ReceiveArea, "
                + " ReceiveAddress, "
                + " ReceiveSex, "
                + " ReceiveMobile, "
                + " Payment, "
                + " Delivery, "
                + " Remark, "
                + " ProductPackageID, "
                + " GreetingCardID, "
                + " GreetingCardInfomation, "
                + " IsInvoice, "
                + " InvoiceHead, "
                + " InvoicePrice, "
                + " Fee, "
                + " ProductPackagePrice, "
                + " GreetingCardPrice, "
                + " Price, "
                + " Building, "
                + " UsedScore,"
                + " CouponNumber,"
                + " CouponTradePrice,"
                + " NewProductPrice,"
                + " OldProductPrice,"
                + " OriginalPrice,"
                + " ScoreTradePrice,"
                + " ProviderExtend,"
                + " Score, "
                + " PriceModify"
                + " ) "
                + " VALUES ("
                + " '" + info.Number + "', "
                + " '" + utils.CheckStr(info.UserName) + "', "
                + " '" + utils.CheckStr(info.SendName) + "', "
                + " '" + utils.CheckStr(info.SendTel) + "', "
                + " '" + utils.CheckStr(info.SendMobile) + "', "
                + " '" + utils.CheckStr(info.SendEmail) + "', "
                + " '" + utils.CheckStr(info.ReceiveName) + "', "
                + " '" + utils.CheckStr(info.ReceiveTel) + "', "
                + " '" + utils.CheckStr(info.ReceivePostCode) + "', "
                + " '" + utils.CheckStr(info.ReceiveArea) + "', "
                + " '" + utils.CheckStr(info.ReceiveAddress) + "', "
                + " '" + info.ReceiveSex + "', "
                + " '" + utils.CheckStr(info.ReceiveMobile) + "', "
                + " '" + utils.CheckStr(info.Payment) + "', "
                + " '" + utils.CheckStr(info.Delivery) + "', "
                + " '" + utils.CheckStr(info.Remark) + "', "
                + " '" + info.ProductPackageID + "', "
                + " '" + info.GreetingCardID + "', "
                + " '" + BrineRio.Common.utils.CheckStr(info.GreetingCardInfomation) + "',  "
                + " '" + info.IsInvoice + "', "
                + " '" + utils.CheckStr(info.InvoiceHead) + "', "
                + " '" + info.InvoicePrice + "', "
                + " '" + info.Fee + "',"
                + " '" + info.ProductPackagePrice + "',"
                + " '" + info.GreetingCardPrice + "',"
                + " '" + info.Price + "',"
                + " '" + utils.CheckStr(info.Building) + "',"
                + " '" + info.UsedScore + "',"
                + " '" + utils.CheckStr(info.CouponNumber) + "',"
                + " '" + info.CouponTradePrice + "',"
                + " '" + info.NewProductPrice + "',"
                + " '" + info.OldProductPrice + "',"
                + " '" + info.OriginalPrice + "',"
                + " '" + info.ScoreTradePrice + "',"
                + " '" + info.ProviderExtend + "',"
                + " '" + info.Score + "',"
                + " '" + info.PriceModify + "')";
            // Returns the insert count. No order id is returned, so the caller keeps info.Number
            // to link the products.
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 添加订单商品
        /// </summary>
        public virtual int InsertOrderProduct(String ordernumber, string username, string guid)
        {
            // One INSERT…SELECT copies every cart row of this guid and username into OrderProduct
            // and stamps each copy with ordernumber. Bundled rows are copied too, with the price
            // ReCalcMemberPrice left on them. It must run before the cart is deleted, or no
            // products are copied. A cart with no member passes username ''.
            string strSql = " INSERT INTO\t"+BaseConfigs.GetTablePrefix +"OrderProduct ( "
                + "\t               OrderNumber, "
                + "\t               UserName, "
                + "\t               ProductID, "
                + "\t               CategoryID, "
                + "\t               Number, "
                + "\t               [Count], "
                + "\t               [Name], "
                + "\t               MarketPrice, "
                + "\t               MemberPrice, "
                + "\t               OrderPrice, "
                + "\t               Score, "
                + "\t               Weight, "
                + "\t               ActivityID, "
                + "\t               IsChangeSale, "
                + "\t               WholeSaleID, "
                + "\t               UseScore, "
                + "\t               PropertysText, "
                + "\t               PropertysID, "
                + "\t               IsEntity, "
                + "\t               GroupBuyID, "
                + "\t               SnatchID, "
                + "\t               Src, "
                + "\t               IsFitting, "
                + "\t               FittingProductID,"
                + "\t               TrueProductId "
                + "\t   ) SELECT "
                + "\t		  '" + ordernumber + "' AS OrderNumber, "
                + "\t                '" + username + "' AS UserName, "
                + "\t                ProductID, "
                + "\t                CategoryID, "
                + "\t                Number, "
                + "\t                [Count], "
                + "\t                [Name], "
                + "\t                MarketPrice, "
                + "\t                MemberPrice, "
                + "\t                OrderPrice, "
                + "\t                Score, "
                + "\t                Weight, "
                + "\t                ActivityID, "
                + "\t                IsChangeSale, "
                + "\t                WholeSaleID, "
                + "\t                UseScore, "
                + "\t                PropertysText, "
                + "\t                PropertysID, "
                + "\t                IsEntity, "
                + "\t                GroupBuyID, "
                + "\t                SnatchID, "
                + "\t                Src, "
                + "\t                IsFitting, "
                + "\t                FittingProductID,"
                + "\t                TrueProductId "
                + "\t FROM"
                + "\t\t    "+BaseConfigs.GetTablePrefix +"Cart "
                + "\t WHERE "
                + "\t        guid = '" + guid + "' "
                + "\t AND"
                + "\t\t\tusername = '" + username + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 取得首页礼品包装
        /// </summary>
        public virtual DataTable GetIndexproductpackage(string FieldList)
        {
            // '$' stands for a comma in the caller's field list, so "ID$Name$Price" becomes
            // "ID,Name,Price". The list is then used as the SELECT column list exactly as given.
            FieldList = FieldList.Replace("$", ",");
            string strSql = " SELECT  " + FieldList + " FROM\t"+BaseConfigs.GetTablePrefix +"ProductPackage";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 取得首页祝福卡
        /// </summary>
        public virtual DataTable GetIndexgreetingcard(string FieldList)
        {
            // Same '$'-to-comma field list handling as GetIndexproductpackage, read from
            // GreetingCard.
            FieldList = FieldList.Replace("$", ",");
            string strSql = " SELECT  " + FieldList + " FROM\t"+BaseConfigs.GetTablePrefix +"GreetingCard";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 添加收藏by id
        /// </summary>
        public virtual int InsertCollectById(string username, string id)
        {
            // Nothing here checks for an existing entry. GetCollectCountById reports whether the
            // product is already a favorite.
            string sql = "INSERT INTO "+BaseConfigs.GetTablePrefix +"UserCollect (UserName, ProductID) VALUES ('" + username + "','" + utils.CheckStr(id) + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        public virtual int DeleteCollectById(string id)
        {
            // id is the UserCollect row id, not a product id. int.Parse throws on non-integer
            // text.
            string sql = "DELETE FROM "+BaseConfigs.GetTablePrefix +"UserCollect WHERE ID=" + int.Parse(id);
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 取得收藏商品数by id
        /// </summary>
        public virtual string GetCollectCountById(string username, string id)
        {
            // Returns the match count as a string. "0" means the product is not yet in the user's
            // favorites.
            string strSql = "SELECT COUNT(*) FROM "+BaseConfigs.GetTablePrefix +"UserCollect WHERE UserName = '" + username + "' AND ProductID = '" + id + "'";
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 更新商品的购买数量
        /// </summary>
        public virtual int UpdateOrderProductCount(string username, string guid)
        {
            string strSql = "";
            // Reads the cart through DatabaseProvider.GetInstance().GetCartByUsername, so bundled
            // rows are not counted in BuyCount.
            DataTable dtCart = DatabaseProvider.GetInstance().GetCartByUsername(guid, username);
            for (int i = 0; i < dtCart.Rows.Count; i++)
            {
                // Runs one UPDATE per cart row. Two rows for the same product raise its BuyCount
                // twice, once by each row's Count.
                strSql = "UPDATE "+BaseConfigs.GetTablePrefix +"Product SET BuyCount = BuyCount + " + dtCart.Rows[i]["Count"].ToString() + " WHERE ID = " + dtCart.Rows[i]["productid"].ToString();
                DbHelper.ExecuteNonQuery(strSql);
            }
            // Returns 1 whether or not any row existed or any update matched.
            return 1;
        }

        /// <summary>
        /// 更新商品的库存
        /// </summary>
        public virtual int UpdateOrderProductStorage(string username, string guid)
        {
            string strSql = "";
            // Uses the same cart read as UpdateOrderProductCount, so bundled rows are not deducted
            // from stock either.
            DataTable dtCart = DatabaseProvider.GetInstance().GetCartByUsername(guid, username);
            for (int i = 0; i < dtCart.Rows.Count; i++)
            {
                // Lowers Storage by each row's Count. A stock log entry of type OUTSTOCK with that
                // count, product id and username is written for each row, so the log has one entry
                // per cart row rather than per product.
                strSql = "UPDATE "+BaseConfigs.GetTablePrefix +"Product SET Storage = Storage - " + dtCart.Rows[i]["Count"].ToString() + " WHERE ID = " + dtCart.Rows[i]["productid"].ToString();
                DbHelper.ExecuteNonQuery(strSql);
                //日志
                InsertStockLog(new StockLog("", int.Parse(dtCart.Rows[i]["Count"].ToString()), DateTime.Now, 0, (int)APP.StockType.OUTSTOCK, int.Parse(dtCart.Rows[i]["productid"].ToString()), "", username));
            }
            
            // Always returns 1.
            return 1;
        }

        /// <summary>
        /// 取得购物车单件商品数量
        /// </summary>
        public virtual string GetCartCountById(string id, string guid, string prop, string fittingproductid)
        {
            // Reads the stored quantity of one variant in bought-with-money rows. There is no
            // username filter, so any owner's row in the guid can match.
            string strSql = "SELECT count FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE productid = " + int.Parse(id) + " AND guid = '" + guid + "' AND propertysid = '" + utils.CheckStr(prop) + "' AND fittingproductid = " + int.Parse(fittingproductid) + " AND isscore = 0";
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 取得购物车单件商品数量
        /// </summary>
        public virtual string GetCartCountById(string id, string guid, string prop, string fittingproductid,string trueproductid)
        {
            // Adds trueproductid, parsed and compared as a number, to the other overload's match.
            string strSql = "SELECT count FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE productid = " + int.Parse(id) + " AND guid = '" + guid + "' AND propertysid = '" + utils.CheckStr(prop) + "' AND fittingproductid = " + int.Parse(fittingproductid) + " AND isscore = 0 AND trueproductid = " + int.Parse(trueproductid);
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 获取购物车中商品的库存by id
        /// </summary>
        public virtual DataTable GetCartStorageById(string id, string FieldList)
        {
            // The FieldList uses '$' for commas, and its columns can refer to the aliases P
            // (Product) and C (Cart). id is the cart row id, not a product id.
            FieldList = FieldList.Replace("$", ",");

            string strSql = "SELECT " + FieldList + " FROM "+BaseConfigs.GetTablePrefix +"Product P INNER JOIN "+BaseConfigs.GetTablePrefix +"Cart C ON C.ProductID = P.id WHERE C.id = " + id;
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获取购物车中商品的库存by id（新）
        /// </summary>
        public virtual DataTable GetTrueCartStorageById(string id, string FieldList)
        {
            FieldList = FieldList.Replace("$", ",");

            // Joins the cart row both to its TrueProduct (alias PC) and to its Product (alias P),
            // so FieldList can mix columns from PC, C and P.
            string strSql = "SELECT " + FieldList + " FROM " + BaseConfigs.GetTablePrefix + "TrueProduct PC INNER JOIN " + BaseConfigs.GetTablePrefix + "Cart C ON C.TrueProductID = PC.id INNER JOIN " + BaseConfigs.GetTablePrefix + "Product P ON P.ID = C.ProductID WHERE C.id = " + id;
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 取得购物车中有易损商品的数量
        /// </summary>
        public virtual string GetChangeSaleCount(string username, string guid)
        {
            // Counts rows flagged ischangesale = 1, not their quantities. The member/guid scoping
            // is the same as for the totals.
            string strSql = "SELECT COUNT(*) FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE ischangesale = 1";
            if(!string.IsNullOrEmpty(username))
                strSql += " AND username = '" + username + "'";
            else
                strSql += " AND guid = '" + guid + "' AND username = ''";
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 取得购物车中非虚拟商品的数量
        /// </summary>
        public virtual string GetCartNotVirtualCount(string username, string guid)
        {
            // Counts rows with isentity = 1. A result of "0" means every row in the cart is
            // non-entity.
            string strSql = "SELECT COUNT(*) FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE isentity = 1";
            if (!string.IsNullOrEmpty(username))
                strSql += " AND username = '" + username + "'";
            else
                strSql += " AND guid = '" + guid + "' AND username = ''";
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 根据订单编号选择订单的商品
        /// </summary>
        public virtual DataTable GetProductByOrderNumber(string orderNumber)
        {
            // The order number goes through utils.CheckStr before being quoted. All columns of
            // each OrderProduct row are returned.
            string strSql = "SELECT * FROM "+BaseConfigs.GetTablePrefix +"OrderProduct WHERE OrderNumber = '" + utils.CheckStr(orderNumber) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 取得购物车商品是否使用积分
        /// </summary>
        public virtual string GetCartTruePrice(string username, string guid)
        {
            // Counts rows bought with points (isScore = 1). Any result other than "0" means at
            // least one such row is in the cart.
            string strSql = "SELECT COUNT(*) FROM "+BaseConfigs.GetTablePrefix +"Cart WHERE isScore = 1";
            if(!string.IsNullOrEmpty(username))
                strSql += " AND username = '" + username + "'";
            else
                strSql += " AND guid = '" + guid + "' AND username = ''";

            return DbHelper.ExecuteString(strSql);
        }

        #endregion

        #region -----------------------------用户帐户地址信息-----------------------

        /// <summary>
        /// 选择用户地址信息
        /// </summary>
        public DataTable GetUserCurrentAddr(string username)
        {
            // Returns every saved address row for the user. It does not pick one.
            string strSql = "SELECT * FROM "+BaseConfigs.GetTablePrefix +"UserCurrentAddr WHERE UserName = '" + username + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 保存常用地址
        /// </summary>
        public int InsertUserCurAddr(UserCurrentAddr src)
        {
            // Starts empty and is then replaced by the full INSERT.
            string strSql = "";
            strSql = " INSERT INTO "+BaseConfigs.GetTablePrefix +"UserCurrentAddr ("
                + "  UserName,"
                + "  Name,"
                + "  NickName,"
                + "  Email,"
                + "  AreaName,"
                + "  Address,"
                + "  PostCode,"
                + "  Tel,"
                + "  Moblie "
                + "  ) VALUES ("
                + "  '" + utils.CheckStr(src.UserName) + "', "
                + "  '" + utils.CheckStr(src.Name) + "', "
                + "  '" + utils.CheckStr(src.NickName) + "', "
                + "  '" + utils.CheckStr(src.Email) + "', "
                + "  '" + utils.CheckStr(src.AreaName) + "', "
                + "  '" + utils.CheckStr(src.Address) + "', "
                + "  '" + utils.CheckStr(src.PostCode) + "', "
                + "  '" + utils.CheckStr(src.Tel) + "', "
                + "  '" + utils.CheckStr(src.Moblie) + "'  ) ";
            // Always inserts a new row without looking for an existing one.
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 更新用户常用地址
        /// </summary>
        public int UpdateUserCurAddr(UserCurrentAddr src)
        {
            string strSql = "";
            // Updates by UserName alone, so every saved address of that user gets the same values.
            // It returns 0 when the user has no row, which is how a caller can tell that
            // InsertUserCurAddr is needed.
            strSql = " UPDATE "+BaseConfigs.GetTablePrefix +"UserCurrentAddr SET "
                + "  Name      = '" + utils.CheckStr(src.Name) + "', "
                + "  NickName  = '" + utils.CheckStr(src.NickName) + "', "
                + "  Email     = '" + utils.CheckStr(src.Email) + "', "
                + "  AreaName   = '" + utils.CheckStr(src.AreaName) + "', "
                + "  Address   = '" + utils.CheckStr(src.Address) + "', "
                + "  PostCode  = '" + utils.CheckStr(src.PostCode) + "', "
                + "  Tel       = '" + utils.CheckStr(src.Tel) + "', "
                + "  Moblie    = '" + utils.CheckStr(src.Moblie) + "' "
                + "  WHERE UserName = '" + utils.CheckStr(src.UserName) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region ---------------------购物车订单信息---------------------------------

        /// <summary>
        /// 取得用户的订单表
        /// </summary>
        public DataTable GetUserOrderInfo(string username)
        {
            // The LEFT JOINs keep the user's row even when delivery, payment, package or card has
            // no match. Missing package or card names read '未选择'. Delivery and payment are linked
            // through their DllName, and delivery areas through DeliveryKey.
            string strSql = "SELECT A.*,B.[Name] AS DlyName,DA.QueryArray,C.[Name] AS PayName,ISNULL(D.[Name],'未选择') AS PackageName,ISNULL(E.[Name],'未选择') AS GreetingName FROM "+BaseConfigs.GetTablePrefix +"UserOrderInfo A";
            strSql += " LEFT JOIN "+BaseConfigs.GetTablePrefix +"Delivery B ON A.Delivery=B.DllName";
            strSql += " LEFT JOIN "+BaseConfigs.GetTablePrefix +"DeliveryArea DA ON B.DllName=DA.DeliveryKey";
            strSql += " LEFT JOIN "+BaseConfigs.GetTablePrefix +"Payment C ON A.Payment=C.DllName ";
            strSql += " LEFT JOIN "+BaseConfigs.GetTablePrefix +"ProductPackage D ON A.PackageId=D.Id";
            strSql += " LEFT JOIN "+BaseConfigs.GetTablePrefix +"GreetingCard E ON A.GreetingId=E.Id";
            strSql += " WHERE UserName='" + username + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 添加订单
        /// </summary>
        public int InsertUserOrderInfo(UserOrderInfo info)
        {
            string strSql = "";
            // Which columns are written depends on the first non-null group. Delivery chooses
            // delivery, payment and fee. Otherwise InvoiceHead chooses the invoice fields.
            // Otherwise the package and greeting fields are written. Each call creates a new row,
            // so one call saves only one group of choices.
            if (info.Delivery != null)
            {
                // An empty Fee is stored as "0". The update path writes Fee unchanged.
                if (info.Fee == "") info.Fee = "0";
                strSql = "INSERT INTO "+BaseConfigs.GetTablePrefix +"UserOrderInfo (UserName,Delivery,Payment,Fee) VALUES ('" + info.UserName + "','" + info.Delivery + "','" + info.Payment + "','" + info.Fee + "')";
            }
            else
            {
                if (info.InvoiceHead != null)
                {
                    // IsInvoice is placed unquoted, so it must be numeric text.
                    strSql = "INSERT INTO "+BaseConfigs.GetTablePrefix +"UserOrderInfo (UserName,IsInvoice,InvoiceHead,InvoicePrice) VALUES ('" + info.UserName + "'," + info.IsInvoice + ",'" + info.InvoiceHead + "','" + info.InvoicePrice + "')";
                }
                else
                {
                    // IsPackage, PackageId, IsGreeting and GreetingId are placed unquoted, so each
                    // must be numeric text.
                    strSql = "INSERT INTO "+BaseConfigs.GetTablePrefix +"UserOrderInfo (UserName,IsPackage,PackageId,IsGreeting,GreetingId,GtRemark) VALUES ('" + info.UserName + "'," + info.IsPackage + "," + info.PackageId + "," + info.IsGreeting + "," + info.GreetingId + ",'" + utils.CheckStr(info.GtRemark) + "')";
                }
            }
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 更新订单
        /// </summary>
        public int UpdateUserOrderInfo(UserOrderInfo info)
        {
            string strSql = "";
            // Follows the same three-way choice as the insert and updates every row of the user.
            // Columns of the other two groups stay as they were.
            if (info.Delivery != null)
                strSql = "UPDATE "+BaseConfigs.GetTablePrefix +"UserOrderInfo SET Delivery='" + info.Delivery + "',Payment='" + info.Payment + "',Fee='" + info.Fee + "' WHERE UserName='" + info.UserName + "'";
            else
            {
                if (info.InvoiceHead != null)
                    strSql = "UPDATE "+BaseConfigs.GetTablePrefix +"UserOrderInfo SET IsInvoice=" + info.IsInvoice + ",InvoiceHead='" + info.InvoiceHead + "',InvoicePrice='" + info.InvoicePrice + "' WHERE UserName='" + info.UserName + "'";
                else
                    strSql = "UPDATE "+BaseConfigs.GetTablePrefix +"UserOrderInfo SET IsPackage=" + info.IsPackage + ",PackageId=" + info.PackageId + ",IsGreeting=" + info.IsGreeting + ",GreetingId=" + info.GreetingId + ",GtRemark='" + info.GtRemark + "' WHERE UserName='" + info.UserName + "'";
            }
            return DbHelper.ExecuteNonQuery(strSql);
        }

        #endregion

        #endregion
    }
}
