/*
 * Holds the database calls behind the shopping cart, order creation, favourites, brands and their
 * category links, and the "snatch" listings and bid logs, each method building its own SQL text
 * and running it through DbHelper. A cart is identified by a guid plus a username, and almost
 * every cart query filters on both, so rows added under one guid are only seen again with that
 * same guid. The checkout path runs in a fixed order: InsertCartById fills Web_Cart,
 * InsertNewOrder writes the order header, InsertOrderProduct copies the cart rows into
 * Web_OrderProduct, and UpdateOrderProductCount and UpdateOrderProductStorage read the same cart
 * to adjust product counters and stock. Brand edits also touch Web_Product and Web_BrandCategory,
 * so those tables change together.
 */
using System;
using System.Text;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Data;

namespace BrineRio.Data.Access
{
    public partial class DataProvider : IDataProvider
    {
        #region 购物车操作

        /// <summary>
        /// 添加商品至购物车
        /// </summary>
        /// <param name="id">商品编号</param>
        /// <param name="guid">guid</param>
        /// <param name="count">购买数量</param>
        /// <param name="username">用户名</param>
        /// <param name="prop">属性</param>
        /// <param name="propname">属性名</param>
        /// <param name="fittingproductid">配件编号</param>
        /// <param name="isfitting">配件标志</param>
        /// <param name="ispresent">加价换购标志</param>
        /// <param name="isscore">积分换购标志</param>
        /// <param name="trueprice">换购价格</param>
        /// <param name="snatchid">夺宝奇兵编号</param>
        /// <returns></returns>
        public int InsertCartById(string id, string guid, string count, string username, string prop, string propname, string isfitting, string fittingproductid, string ispresent, string isscore, string trueprice, string snatchid)
        {
            // Non-virtual products are stored with isentity "1", which GetCartNotVirtualCount
            // later counts as physical items that take stock.
            string isentity = "1"; //是否实体商品，是否占库存
            // For points-exchange items this becomes the product's ChangeScore, the points the row
            // costs; every other row stores "0".
            string useScore = "0"; //是否积分换购商品(如果是，数值为积分换购总额，否则为0)
            // Starts at "0" but is replaced by the product's Score once the product is found, and
            // reset to "0" for points-exchange rows so they earn no points.
            string productScore = "0";
            // The first seven selected columns must stay in this order (Name, MarketPrice,
            // MemberPrice, Weight, Number, CategoryID, SrcDetail), because the INSERT below reads
            // them by position 0 to 6; the left join adds the fitting Price, which is null when
            // the product has no fitting row.
            string sql = " SELECT P.Name, P.MarketPrice, P.MemberPrice, P.Weight, P.Number, P.CategoryID, P.SrcDetail, P.PresentPrice, F.Price, P.ChangeScore, P.Score, P.IsVirtual FROM Web_Product P "
                       + " LEFT JOIN Web_Fitting F ON F.FittingID = P.ID "//从配件表中获取价格
                       + " WHERE P.id = " + id;
            // A single product row is expected; only row 0 is used from here on.
            DataTable dt = DbHelper.ExecuteDataTable(sql);
            // When no product matches id nothing is inserted and the method still returns 1.
            if (dt.Rows.Count != 0)
            {
                // Looks up a price by the property string prop alone.
                string sqlPrice = "SELECT [Price] FROM (Web_PriceDetail pd INNER JOIN Web_ProductDetail prod ON prod.ID = pd.ProductDetailID ) WHERE Propertys = '" + prop + "' ";
                // When this yields an empty string, the product's MemberPrice is used below.
                string orderprice = DbHelper.ExecuteString(sqlPrice);
                // The points earned per unit come from the product's Score and are later
                // multiplied by Count in GetCartByUsername.
                productScore = dt.Rows[0]["Score"].ToString();
                // Price precedence follows statement order, so a later override wins: property
                // price or MemberPrice, then PresentPrice, then fitting Price, then 0.00 for
                // points exchange, and finally trueprice; for example isfitting "1" with trueprice
                // "15" stores 15.
                if (orderprice == "")
                    orderprice = dt.Rows[0]["MemberPrice"].ToString();
                // The name suffixes are written back into the DataTable row so that column 0 in
                // the INSERT picks them up; several flags stack, e.g. "Name(配件)(夺宝奇兵)".
                if (ispresent == "1")//如果是加价换购
                {
                    dt.Rows[0]["Name"] = dt.Rows[0]["Name"].ToString() + "(换购)";
                    orderprice = dt.Rows[0]["PresentPrice"].ToString();
                }
                // A fitting is priced from Web_Fitting.Price, which is an empty value when the
                // left join found no fitting row.
                if (isfitting == "1")//如果是配件
                {
                    dt.Rows[0]["Name"] = dt.Rows[0]["Name"].ToString() + "(配件)";
                    orderprice = dt.Rows[0]["Price"].ToString();
                }
                // A points-exchange row costs no money and earns no points; its cost is recorded
                // in UseScore instead.
                if (isscore == "1")//如果是积分换购商品
                {
                    dt.Rows[0]["Name"] = dt.Rows[0]["Name"].ToString() + "(积分换购)";
                    orderprice = "0.00";
                    productScore = "0";
                    useScore = dt.Rows[0]["ChangeScore"].ToString();
                }
                // Any snatchid other than "0" only changes the displayed name here; the id itself
                // is stored in the snatchid column.
                if (snatchid != "0")
                {
                    dt.Rows[0]["Name"] = dt.Rows[0]["Name"].ToString() + "(夺宝奇兵)";
                }
                // A non-empty, non-zero trueprice replaces whatever price was chosen above,
                // including the 0.00 of a points-exchange row.
                if (trueprice != "" && trueprice != "0")
                {
                    orderprice = trueprice;
                }
                // IsVirtual is compared as text, so only a value whose string form is exactly "1"
                // marks the row as not taking stock.
                if (dt.Rows[0]["IsVirtual"].ToString() == "1") //如果是虚拟商品，不占库存
                {
                    isentity = "0";
                }
                // Every value is written as a quoted string literal; propname goes to
                // propertysText and prop to propertysid, the column the duplicate checks match on.
                sql = " INSERT INTO Web_Cart "
                                     + " ( productid, [guid], [count], username, [Name], MarketPrice, MemberPrice, [Weight], [Number], CategoryID, Src, propertysText, propertysid, OrderPrice, IsFitting, FittingProductID, IsChangeSale, IsScore, UseScore, snatchid, [Score], isentity) "
                                     + " VALUES ( '" + id + "','" + guid + "','" + count + "','" + username + "','" + dt.Rows[0][0] + "','" + dt.Rows[0][1] + "', '" + dt.Rows[0][2] + "', '" + dt.Rows[0][3] + "', '" + dt.Rows[0][4] + "', '" + dt.Rows[0][5] + "','" + dt.Rows[0][6] + "', '" + propname + "', '" + prop + "', '" + orderprice + "', '" + isfitting + "', '" + fittingproductid + "', '" + ispresent + "', '" + isscore + "',  '" + useScore + "', '" + snatchid + "', '" + productScore + "', '" + isentity + "')";

                // Returns the row count from DbHelper.ExecuteNonQuery, normally 1 for the inserted
                // cart row.
                return DbHelper.ExecuteNonQuery(sql);
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// 更新重复数据--原始方法
        /// </summary>
        /// <param name="id">商品编号</param>
        /// <param name="guid"></param>
        /// <param name="count">购买数量</param>
        /// <param name="prop">属性</param>
        /// <param name="fittingproductid">配件编号</param>
        /// <returns></returns>
        public int UpdateCartById(string id, string guid, string count, string prop, string fittingproductid)
        {
            // Adds count to the existing quantity instead of replacing it, and only touches rows
            // with isscore = 0; the guid is wrapped in braces as a GUID literal, the same form
            // most cart queries here use.
            string sql = "UPDATE Web_Cart SET [count] = [count] + " + count + " WHERE productid = " + id + " AND [guid] = {" + guid
                + "} AND propertysid = '" + prop + "' AND fittingproductid = " + fittingproductid + " AND isscore = 0";

            // Returns the number of matched cart rows, 0 when no such line exists.
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 更新重复数据
        /// </summary>
        /// <param name="id">商品编号</param>
        /// <param name="guid"></param>
        /// <param name="count">购买数量</param>
        /// <param name="prop">属性</param>
        /// <param name="fittingproductid">配件编号</param>
        /// <param name="isscore">积分换购</param>
        /// <returns></returns>
        public int UpdateCartById(string id, string guid, string count, string prop, string fittingproductid, string isscore)
        {
            // Same as the overload above except that isscore is supplied, so points-exchange lines
            // can be merged separately from paid lines for the same product and property.
            string sql = "UPDATE Web_Cart SET [count] = [count] + " + count + " WHERE productid = " + id + " AND [guid] = {" + guid
                + "} AND propertysid = '" + prop + "' AND fittingproductid = " + fittingproductid + " AND isscore = " + isscore + "";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 检查购物车中是否存在相应的商品
        /// </summary>
        /// <param name="id">商品编号</param>
        /// <param name="guid"></param>
        /// <param name="prop">属性</param>
        /// <returns></returns>
        public bool CheckProExits(string id, string guid, string prop)
        {
            // Matches paid lines only (isscore = 0) and ignores fittingproductid, unlike
            // CheckFittingExits.
            string sql = "SELECT COUNT(*) FROM Web_Cart WHERE productid = " + id + " AND [guid] = {" + guid + "} AND propertysid = '" + prop + "' AND isscore =  0";

            // Any count other than the string "0" counts as present, so two matching rows also
            // return true.
            if (DbHelper.ExecuteString(sql) == "0")
                return false;
            else
                return true;
        }
        /// <summary>
        /// 检查购物车中是否存在相应的商品
        /// </summary>
        /// <param name="id">商品编号</param>
        /// <param name="guid"></param>
        /// <param name="prop">属性</param>
        /// <param name="isscore"></param>
        /// <returns></returns>
        public bool CheckProExits(string id, string guid, string prop, string isscore)
        {
            // The isscore value is placed unquoted into the SQL, so it must be a bare number such
            // as 0 or 1.
            string sql = "SELECT COUNT(*) FROM Web_Cart WHERE productid = " + id + " AND [guid] = {" + guid + "} AND propertysid = '" + prop + "' AND isscore = " + isscore + "";

            if (DbHelper.ExecuteString(sql) == "0")
                return false;
            else
                return true;
        }

        /// <summary>
        /// 删除购物车商品
        /// </summary>
        /// <param name="id">商品编号</param>
        /// <param name="guid">guid</param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public int DeleteCartById(string id, string guid, string username)
        {
            // Removes every line for this product in the cart, whatever its properties or flags,
            // but only where the username also matches.
            string sql = "DELETE FROM Web_Cart WHERE productid = " + id + " AND [guid] = {" + guid + "} AND username = '" + username + "'";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除购物车商品
        /// </summary>
        /// <param name="id">购物车编号</param>
        /// <returns></returns>
        public int DeleteCartByCartId(string id)
        {
            // Deletes the cart row with this id and also every row whose FittingProductID equals
            // the same id.
            string sql = "DELETE FROM Web_Cart WHERE [id] = " + id + " OR FittingProductID = " + id;

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        ///删除购物车商品
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public int DeleteCartAll(string guid, string username)
        {
            // Empties the cart identified by guid and username; rows with the same guid under
            // another username stay.
            string sql = "DELETE FROM Web_Cart WHERE [guid] = {" + guid + "} AND username = '" + username + "'";

            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 读取购物车
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public DataTable GetCartByUsername(string guid, string username)
        {
            // Adds two computed columns per row: Scores = Count * Score (points earned) and
            // TotalPrice = Count * OrderPrice; for Count 3 and OrderPrice 12.50 TotalPrice is
            // 37.50.
            string sql = "SELECT *,([Count] * [Score]) AS Scores, ([Count] * OrderPrice) AS TotalPrice FROM Web_Cart WHERE [guid] = {" + guid + "} AND username = '" + username + "'";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 读取购物车商品
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <returns></returns>
        public DataTable GetCart(string strWhere)
        {
            // CategoryName is returned as an empty column so callers can fill it in; TotalPrice is
            // Count * OrderPrice per row.
            string sql = "SELECT *, (Count * OrderPrice) AS TotalPrice, '' AS CategoryName FROM Web_Cart ";
            // An empty strWhere returns every cart row of every user; otherwise the text is
            // appended after WHERE as given.
            if (strWhere.Length > 0)
                sql += " WHERE " + strWhere + " ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 删除该用户其余的guid缓存内容
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public int DeleteOldCartByUsername(string guid, string username)
        {
            // Keeps only the cart for the given guid; this query compares guid as quoted text
            // rather than with the brace form used elsewhere.
            string sql = "DELETE FROM Web_Cart WHERE [guid] <> '" + guid + "' AND username = '" + username + "'";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 注册时合并用户未添加的购物车数据
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public int UpdateOldCartByUsername(string guid, string username)
        {
            // Moves every row of the guid's cart under username, whatever name those rows had
            // before.
            string sql = "UPDATE Web_Cart SET username = '" + username + "' WHERE [guid] = {" + guid + "}";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 读取用户的购物车商品
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public DataTable GetIndexusercart(string guid, string username)
        {
            // Same rows and computed columns as GetCartByUsername.
            return GetCartByUsername(guid, username);
        }

        /// <summary>
        /// 编辑指定商品数量
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="id">商品编号</param>
        /// <param name="count">数量</param>
        /// <returns></returns>
        public int UpdateCartCountById(string guid,string id, string count)
        {
            // Sets the quantity outright (unlike UpdateCartById, which adds) and selects the row
            // by its cart id, checked against the guid.
            string sql = "UPDATE Web_Cart SET [count] = " + count + " WHERE [id] = " + id + " AND [guid] = {" + guid + "}";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 获取购物车总金额
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public string GetCartTotalPrice(string guid, string username)
        {
            // Returns the sum of Count * OrderPrice as text; for an empty cart the SQL SUM is
            // NULL, and no "0" fallback is applied here as GetOrderCountToday does.
            string sql = "SELECT SUM(Count * OrderPrice) FROM Web_Cart WHERE [guid] = {" + guid + "} AND username = '" + username + "'";

            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 购物车中是否存在相应的商品
        /// </summary>
        /// <param name="id">商品编号</param>
        /// <param name="guid"></param>
        /// <param name="prop">属性</param>
        /// <param name="fittingproductid">配件编号</param>
        /// <returns></returns>
        public bool CheckFittingExits(string id, string guid, string prop, string fittingproductid)
        {
            // Matches on fittingproductid as well as product, guid and property, and does not
            // filter on isscore.
            string sql = "SELECT COUNT(*) FROM Web_Cart WHERE productid = " + id + " AND [guid] = {" + guid + "} AND propertysid = '" + prop + "' AND fittingproductid = " + fittingproductid + "";

            if (DbHelper.ExecuteString(sql) == "0")
                return false;
            else
                return true;
        }

        /// <summary>
        /// 获取购物车总重量
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public string GetCartTotalWeight(string guid, string username)
        {
            // Total weight is Count * Weight summed over the cart, using the Weight copied into
            // the cart row when it was added.
            string sql = "SELECT SUM(Count * Weight) FROM Web_Cart WHERE [guid] = {" + guid + "} AND username = '" + username + "'";

            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 获取购物车总数量
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public string GetCartTotalNum(string guid, string username)
        {
            // Total units across all lines; two lines with counts 2 and 3 give "5".
            string sql = "SELECT SUM(Count) FROM Web_Cart WHERE [guid] = {" + guid + "} AND username = '" + username + "'";

            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 获取购物车类别数
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public string GetCartTotalType(string guid, string username)
        {
            // Counts cart lines, not units: the same two lines give "2".
            string sql = "SELECT COUNT(*) FROM Web_Cart WHERE [guid] = {" + guid + "} AND username = '" + username + "'";

            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 获取订单当天最值
        /// </summary>
        /// <returns></returns>
        public string GetOrderCountToday()
        {
            // Takes the last four characters of each order Number dated today and returns the
            // largest; with suffixes "0007" and "0012" the result is "0012", which compares
            // correctly as text only while all suffixes have four digits.
            string sql = "SELECT MAX(RIGHT(Number, 4)) FROM Web_Order WHERE DATEDIFF('d',NOW(),Date) = 0";

            string num = DbHelper.ExecuteString(sql);

            // When no order exists today the query yields an empty string, which is turned into
            // "0".
            if (num == "")
                return "0";
            else
                return num;
        }

        /// <summary>
        /// 插入新订单
        /// </summary>
        /// <param name="info">订单信息</param>
        /// <returns></returns>
        public int InsertNewOrder(Order info)
        {
            // Text fields pass through utils.CheckStr before quoting, while Number, ReceiveSex,
            // ids, flags and prices are quoted as they are.
            string sql = "INSERT INTO Web_Order "
                                     + " ( [Number],  UserName,  SendName,  SendTel,  SendMobile, SendEmail, ReceiveName, ReceiveTel, ReceivePostCode, ReceiveAddress, ReceiveSex, ReceiveMobile, [Payment], Delivery, [Remark], ProductPackageID, GreetingCardID, GreetingCardInfomation,  IsInvoice, InvoiceHead, InvoicePrice, [Fee], ProductPackagePrice, GreetingCardPrice, [Price], Building,UsedScore,CouponNumber,CouponTradePrice,NewProductPrice,OldProductPrice,OriginalPrice,ScoreTradePrice, PriceModify) "
                                     + " VALUES ( '" + info.Number + "', '" + utils.CheckStr(info.UserName) + "', '" + utils.CheckStr(info.SendName) + "', '" + utils.CheckStr(info.SendTel) + "', '" + utils.CheckStr(info.SendMobile) + "', '" + utils.CheckStr(info.SendEmail) + "', '" + utils.CheckStr(info.ReceiveName) + "', '" + utils.CheckStr(info.ReceiveTel) + "', '" + utils.CheckStr(info.ReceivePostCode) + "', '" + utils.CheckStr(info.ReceiveAddress) + "', '" + info.ReceiveSex + "', '" + utils.CheckStr(info.ReceiveMobile) + "', '" + utils.CheckStr(info.Payment) + "', '" + utils.CheckStr(info.Delivery) + "', '" + utils.CheckStr(info.Remark) + "', '" + info.ProductPackageID + "', '" + info.GreetingCardID + "', '" + utils.CheckStr(info.GreetingCardInfomation) + "',  '" + info.IsInvoice + "', '" + utils.CheckStr(info.InvoiceHead) + "', '" + info.InvoicePrice + "','" + info.Fee + "','" + info.ProductPackagePrice + "','" + info.GreetingCardPrice + "','" + info.Price + "','" + utils.CheckStr(info.Building) + "','" + info.UsedScore + "','" + utils.CheckStr(info.CouponNumber) + "','" + info.CouponTradePrice + "','" + info.NewProductPrice + "','" + info.OldProductPrice + "','" + info.OriginalPrice + "','" + info.ScoreTradePrice + "','" + info.PriceModify + "' )";

            // Returns the affected row count, normally 1.
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 添加订单商品
        /// </summary>
        /// <param name="ordernumber">订单编号</param>
        /// <param name="username">用户名</param>
        /// <param name="guid"></param>
        public int InsertOrderProduct(string ordernumber, string username, string guid)
        {
            // INSERT ... SELECT copies every cart row for this guid and username into
            // Web_OrderProduct in one statement, stamping each with ordernumber and username; the
            // column lists on both sides must stay in the same order.
            string sql = " INSERT INTO		Web_OrderProduct ( "
                       + "               OrderNumber,               UserName,               ProductID,               CategoryID,               [Number],               [Count],               [Name],               MarketPrice,               MemberPrice,               OrderPrice,               [Score],               [Weight],               ActivityID,               IsChangeSale,               WholeSaleID,               UseScore,               PropertysText,               PropertysID,               IsEntity,               GroupBuyID,               SnatchID,               [Src],               IsFitting,               FittingProductID      "
                       + " ) SELECT		  '" + ordernumber + "' AS OrderNumber,"
                       + "                 '" + username + "' AS UserName,"
                       + "                 ProductID,                 CategoryID,                 [Number],                 [Count],                 [Name],                 MarketPrice,                 MemberPrice,                 OrderPrice,                 [Score],                 [Weight],                 ActivityID,                 IsChangeSale,                 WholeSaleID,                 UseScore,                 PropertysText,                 PropertysID,                 IsEntity,                 GroupBuyID,                 SnatchID,                 [Src],                 IsFitting,                 FittingProductID "
                       + "  FROM		    Web_Cart "
                       + "  WHERE        [guid] = {" + guid + "} "
                       + "  AND			username = '" + username + "'";

            // Returns the number of copied lines; the cart rows themselves are left in place.
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 商品包装列表
        /// </summary>
        /// <param name="FieldList">$=,(</param>
        /// <returns></returns>
        public DataTable GetIndexproductpackage(string FieldList)
        {
            //$=,(
            FieldList = FieldList.Replace("$", ",");
            // FieldList uses "$" as its separator, so "id$name$price" becomes "id,name,price"
            // before it is placed after SELECT.
            string sql = " SELECT  " + FieldList + " FROM	Web_ProductPackage";

            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 贺卡列表
        /// </summary>
        /// <param name="FieldList">$=,(</param>
        /// <returns></returns>
        public DataTable GetIndexgreetingcard(string FieldList)
        {
            //$=,(
            FieldList = FieldList.Replace("$", ",");
            // Same "$"-to-comma field list handling as GetIndexproductpackage, reading
            // Web_GreetingCard instead.
            string sql = " SELECT  " + FieldList + " FROM	Web_GreetingCard";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 添加商品至收藏夹
        /// </summary>
        /// <param name="username"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public int InsertCollectById(string username, string id)
        {
            // Adds a favourite with no duplicate check; GetCollectCountById is the lookup for
            // whether the product is already saved.
            string sql = "INSERT INTO Web_UserCollect (UserName, ProductID) VALUES ('" + username + "','" + id + "')";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 检查商品是否已被添加至收藏夹
        /// </summary>
        /// <param name="username"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetCollectCountById(string username, string id)
        {
            // Returns the count as text; "0" means the product is not yet in this user's
            // favourites.
            string sql = "SELECT COUNT(*) FROM Web_UserCollect WHERE UserName = '" + username + "' AND ProductID = " + id + " ";

            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 购物车更新商品购买数量
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public int UpdateOrderProductCount(string username, string guid)
        {
            // Reused for one UPDATE statement per cart row.
            string sql = "";

            // The cart is read with guid first and username second, the reverse of this method's
            // own parameter order.
            DataTable dt = DatabaseProvider.GetInstance().GetCartByUsername(guid, username);
            // One UPDATE per cart line: a product that appears in two lines with counts 2 and 1
            // gets BuyCount raised by 3 in total.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sql = "UPDATE Web_Product SET BuyCount = BuyCount + " + dt.Rows[i]["Count"].ToString() + " WHERE ID = " + dt.Rows[i]["productid"].ToString();
                DbHelper.ExecuteNonQuery(sql);
            }
            // Always returns 1, including for an empty cart where no update runs.
            return 1;
        }

        /// <summary>
        /// 购物车更新商品购买数量并扣除库存
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public int UpdateOrderProductStorage(string username, string guid)
        {
            string sql = "";

            // Reads the same cart rows as UpdateOrderProductCount, so both must run before the
            // cart is cleared.
            DataTable dt = DatabaseProvider.GetInstance().GetCartByUsername(guid,username);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Stock goes down by the line's Count; a product in two lines is reduced twice.
                sql = "UPDATE Web_Product SET Storage = Storage - " + dt.Rows[i]["Count"].ToString() + " WHERE ID = " + dt.Rows[i]["productid"].ToString();
                DbHelper.ExecuteNonQuery(sql);
                // Each decrement is also logged as a StockLog carrying the quantity, the current
                // time, the product id and the username; Count and productid must parse as
                // integers here.
                InsertStockLog(new StockLog("", int.Parse(dt.Rows[i]["Count"].ToString()), DateTime.Now, 0, 1, int.Parse(dt.Rows[i]["productid"].ToString()), "", username));
            }
            return 1;
        }

        /// <summary>
        /// 获取购物车指定商品数量
        /// </summary>
        /// <param name="id">商品编号</param>
        /// <param name="guid"></param>
        /// <param name="prop">属性</param>
        /// <param name="fittingproductid">配件编号</param>
        /// <returns></returns>
        public string GetCartCountById(string id, string guid, string prop, string fittingproductid)
        {
            // Returns the quantity of the paid (isscore = 0) line for this product, property and
            // fitting.
            string sql = "SELECT count FROM Web_Cart WHERE productid = " + id + " AND [guid] = {" + guid + "} AND propertysid = '" + prop + "' AND fittingproductid = " + fittingproductid + " AND isscore = 0";

            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 购物车商品编号获取库存
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList">$=,(</param>
        /// <returns></returns>
        public DataTable GetCartStorageById(string id, string FieldList)
        {
            // id here is a cart row id, not a product id; the join fetches the chosen product
            // columns, such as stock, for the product in that cart row.
            FieldList = FieldList.Replace("$", ",");
            string sql = "SELECT " + FieldList + " FROM (Web_Product P INNER JOIN Web_Cart C ON C.ProductID = P.id) WHERE C.id = " + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 查询购物车中改价换购商品的数目
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="guid">guid</param>
        /// <returns>商品数目</returns>
        public string GetChangeSaleCount(string username, string guid)
        {
            // Counts lines flagged ischangesale = 1, the IsChangeSale value InsertCartById stores
            // from its ispresent argument.
            string sql = "SELECT COUNT(*) FROM Web_Cart WHERE [guid] = {" + guid + "} AND UserName = '"
                + username + "' AND ischangesale = 1";
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 查询购物车中实体商品的数目
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="guid">guid</param>
        /// <returns>实体商品数目</returns>
        public string GetCartNotVirtualCount(string username, string guid)
        {
            // Counts lines stored with isentity = 1, which InsertCartById sets for products whose
            // IsVirtual is not "1".
            string sql = "SELECT COUNT(*) FROM Web_Cart WHERE [guid] = {" + guid + "} AND UserName = '"
                + username + "' AND isentity = 1";
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// DataTable:获取某订单下所有的商品
        /// </summary>
        /// <param name="orderNumber">订单编号</param>
        /// <returns>DataTable</returns>
        public DataTable GetProductByOrderNumber(string orderNumber)
        {
            // Returns the lines copied from the cart by InsertOrderProduct for this order.
            string sql = "SELECT * FROM Web_OrderProduct WHERE OrderNumber = '" + orderNumber + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 查询购物车中积分换购商品的数目
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="guid">guid</param>
        /// <returns>积分换购商品数目</returns>
        public string GetCartTruePrice(string username, string guid)
        {
            // Despite the name, this returns the number of points-exchange lines (isScore = 1),
            // with the guid compared as quoted text.
            string sql = "SELECT COUNT(*) FROM Web_Cart WHERE guid = '"
                 + guid + "' AND username = '" + username + "' AND isScore = 1";
            return DbHelper.ExecuteString(sql);
        }

        #endregion

        /// <summary>
        /// DataTable:获取所有首页品牌列表
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetBrand()
        {
            // Highest orderid first.
            string sql = "SELECT * FROM Web_Brand  ORDER BY orderid DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// DataTable:根据编号获取品牌
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetBrandById(string id)
        {
            // id is placed unquoted, so it must be numeric.
            string sql = "SELECT * FROM Web_Brand WHERE ID=" + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Inserts a brand and returns a table holding the new id, or null when the insert affected
        /// no row.
        /// </summary>
        public DataTable InsertBrand(Brand info)
        {
            // Holds the insert's affected row count.
            int r = 0;
            // Every value, including OrderID and IsShow, is written as a quoted string.
            string sql = "INSERT INTO Web_Brand([Name], Pinyin, [Company], [Website], OrderID,Content,SrcList,SrcDetail,Description,IsShow,Keywords) VALUES ('" + info.Name + "','" + info.Pinyin + "','" + info.Company + "','" + info.Website + "','" + info.OrderID + "','" + info.Content + "','" + info.SrcList + "','" + info.SrcDetail + "','" + info.Description + "','" + info.IsShow + "','" + info.Keywords + "');";

            r=DbHelper.ExecuteNonQuery(sql);

            if (r > 0)
            {
                // @@IDENTITY gives the last identity value generated on this connection; with FROM
                // Web_Brand the value is repeated once per brand row, so the new id is in every
                // row, including the first.
                sql = " SELECT @@IDENTITY AS id FROM Web_Brand";
                return DbHelper.ExecuteDataTable(sql);
            }
            else
            {
                // Callers must handle a null result.
                return null;
            }


        }

        /// <summary>
        /// Updates a brand and pushes the new name to its products.
        /// </summary>
        public int EditBrand(Brand info,string id)
        {
            int r=0;
            // Every column is rewritten from info, so fields left empty in info overwrite stored
            // values.
            string sql = "UPDATE Web_Brand SET [Name] = '" + info.Name + "', Pinyin = '" + info.Pinyin + "',[Company] = '" + info.Company + "', [Website] = '" + info.Website + "',OrderID = '" + info.OrderID + "',Content='" + info.Content + "',SrcList = '" + info.SrcList + "',SrcDetail = '" + info.SrcDetail + "',Description = '" + info.Description + "',IsShow = '" + info.IsShow + "',Keywords = '" + info.Keywords + "' WHERE id = " + id + " ";

            r = DbHelper.ExecuteNonQuery(sql);

            // The product update runs only when the brand row was found, and its row count is what
            // the method returns: a brand with no products gives 0 even though it was updated.
            if (r > 0)
            {
                //修改品牌名，防止修改后新添加主观商品时下拉不一致
                sql = "UPDATE Web_Product SET BrandName='" + info.Name + "' WHERE BrandID=" + id;
                return DbHelper.ExecuteNonQuery(sql);
            }
            else
            {
               // 0 means no brand matched id.
               return 0;
            }

        }

        /// <summary>
        /// ids is a comma-separated list placed inside IN(...), e.g. "3,7".
        /// </summary>
        public int DeleteBrand(string ids)
        {
            int r = 0;
            //删除该品牌下的商品类别
            string sql = "DELETE FROM web_BrandCategory WHERE brandid IN(" + ids + ")";
            // The brand-category links go first; r is the number of links removed.
            r=DbHelper.ExecuteNonQuery(sql);
            // Brands are deleted only when at least one link was removed, so a brand with no
            // category links is left in place and 0 is returned.
            if (r > 0)
            {
                sql = "DELETE FROM web_Brand WHERE [id] IN(" + ids + ")";
                return DbHelper.ExecuteNonQuery(sql);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns one row with column orderid: the largest OrderID, or 0 when the table is empty.
        /// </summary>
        public DataTable GetBrandMaxOrderId()
        {
            // IIF and ISNULL turn the NULL that MAX gives on an empty table into 0.
            string sql = "SELECT IIF(ISNULL(MAX(OrderID)),0,MAX(OrderID)) AS orderid FROM Web_Brand";
            return DbHelper.ExecuteDataTable(sql);
        }


        /// <summary>
        /// 根据品牌ID，或类别ID删除数据
        /// </summary>
        public int DeleteBrandCategory(string id,string flag)
        {
            // Filled by one of the two branches below.
            string sql = "";
            // flag "0" treats id as brand ids; any other value treats it as category ids; either
            // way id may be a comma list.
            if (flag == "0")
            {
                sql = "DELETE FROM web_BrandCategory WHERE brandid IN(" + id + ")";
            }
            else
            {
                sql = "DELETE FROM web_BrandCategory WHERE categoryid IN(" + id + ")";
            }
            // Returns the number of links deleted.
            return DbHelper.ExecuteNonQuery(sql);

        }

        /// <summary>
        /// Adds one brand-category link with no duplicate check.
        /// </summary>
        public int InsertBrandCategory(string brandid,string categoryid)
        {
            string sql = " INSERT INTO Web_BrandCategory(BrandID, CategoryID) VALUES ('" + brandid + "','" + categoryid + "') ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 根据品牌ID，或类别ID获取品牌与类别的关联列表
        /// </summary>
        public DataTable GetBrandCategoryByBrandId(string id,string flag)
        {
            // Filled by one of the two branches below.
            string sql = "";

            // flag "brand" returns the categories linked to brand id, limited to top-level
            // categories (headid = 0); any other flag returns the brands linked to category id.
            if (flag == "brand")//品牌与类别管理时要取出的是类别
            {
                // The category name is exposed as column name, with a null name turned into an
                // empty string.
                sql = "SELECT P.*,IIF(ISNULL(c.name),'',c.name) AS name FROM (Web_brandcategory p INNER JOIN web_category c ON P.categoryid=c.id) WHERE headid=0 AND brandid= " + id;
            }
            else//类别与品牌管理时要取出的是品牌
            {
                // The alias c here refers to web_brand, so name is the brand's name.
                sql = "SELECT P.*,IIF(ISNULL(c.name),'',c.name) AS name FROM (Web_brandcategory p INNER JOIN web_brand c ON P.brandid=c.id) WHERE categoryid= " + id;
            }
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 夺宝奇兵列表
        /// </summary>
        /// <param name="Count"></param>
        /// <param name="SortField"></param>
        /// <param name="SortDirection"></param>
        /// <param name="StartNumber"></param>
        /// <param name="FieldList">$=,(</param>
        /// <returns></returns>
        public DataTable GetIndexsnatchsearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            //夺宝奇兵分页列表
            string sql = string.Empty;
            // Builds the main query; it is replaced entirely when a start offset is given.
            StringBuilder sbSql = new StringBuilder();
            // Extra WHERE conditions; the same text is appended to both the count query and the
            // page query so that both see the same filter.
            StringBuilder builder = new StringBuilder();
            // Holds the reverse of SortDirection for the middle query of the paging scheme.
            string SortDU = string.Empty;
            // FieldList uses "$" in place of commas.
            FieldList = FieldList.Replace("$", ",");

            // Square brackets are stripped from StartNumber, so "[20]" becomes "20".
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");

            // "0" is the sentinel for "use the default": sort by OrderID, descending.
            if (SortField.Trim() == "0") SortField = "OrderID";
            if (SortDirection.Trim() == "0") SortDirection = "DESC";
            // DESC maps to "" (ascending) and anything else to DESC, e.g. SortDirection "ASC"
            // gives SortDU "DESC".
            if (string.Equals(SortDirection.Trim(), "DESC", StringComparison.OrdinalIgnoreCase)) SortDU = ""; else SortDU = "DESC";
            if (StartNumber == "0") StartNumber = "0";

            // An empty or "0" Count returns all rows; otherwise TOP limits the result.
            if (Count.Trim() == "" || Count.Trim() == "0")
                sbSql.Append("SELECT " + FieldList + " FROM Web_Snatch");
            else
                sbSql.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Snatch");
            // WHERE 1=1 lets conditions from builder be appended with AND.
            sbSql.Append(" WHERE 1=1");

            // totalCount counts every matching row regardless of paging, and is attached to each
            // returned row.
            int totalCount;
            //得到总数量
            totalCount = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Snatch WHERE 1=1 " + builder.ToString()));

            // Paging uses nested TOP queries: take the first S = StartNumber + Count ids in the
            // requested order, keep the last Count of them by sorting the other way, then fetch
            // those rows; this branch needs Count to parse as an integer.
            if (StartNumber != "0")
            {
                // Example: StartNumber 20, Count 10, totalCount 25 gives S = 30.
                int S = int.Parse(StartNumber) + int.Parse(Count);
                // When the page runs past the end, Count shrinks: 10 - (30 - 25) = 5, so only rows
                // 21 to 25 are taken.
                if (S > totalCount)
                {
                    Count = (int.Parse(Count) - (S - totalCount)).ToString();
                }

                // A start beyond the total would make Count negative; it is clamped to 0 so TOP
                // gets a valid value.
                if (int.Parse(Count) < 0) Count = "0";
                sbSql = new StringBuilder();
                sbSql.Append(" SELECT " + FieldList + " FROM Web_Snatch WHERE ID IN (");
                sbSql.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                // The sort field is aliased as OrderID so the middle query can reorder by
                // Tmp.OrderID whatever SortField is.
                sbSql.Append(" SELECT TOP " + S + " id ," + SortField + " AS OrderID FROM Web_Snatch WHERE 1=1");
                sbSql.Append(builder.ToString());
                sbSql.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                // Ordering by SortDU, the reverse direction, makes TOP Count pick the tail of the
                // first S rows.
                sbSql.Append(" ORDER BY Tmp.OrderID " + SortDU + "");
                sbSql.Append(" )");
            }
            else
            {
                // Without an offset the filter goes straight after WHERE 1=1 of the simple query.
                sbSql.Append(builder.ToString());
            }

            // The final ORDER BY restores the requested direction, since IN (...) does not keep
            // the inner order.
            sbSql.Append(" ORDER BY " + SortField + " " + SortDirection);

            // The SQL passes through ConvertReplace before it runs.
            DataTable tab = DbHelper.ExecuteDataTable(ConvertReplace(sbSql.ToString()));
            // Adds TotalNum so callers get the full row count alongside one page of data.
            tab.Columns.Add("TotalNum", typeof(int));
            for (int i = 0; i < tab.Rows.Count; i++)
            {
                // Each row carries the same total, e.g. 25 in the example above.
                tab.Rows[i]["TotalNum"] = totalCount.ToString();
            }

            // An empty result has the TotalNum column but no rows to carry it.
            return tab;
        }

        /// <summary>
        /// 夺宝奇兵详细
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="FieldList">$=,(</param>
        /// <returns>返回表实例</returns>
        public DataTable GetIndexsnatchdetail(string id,string FieldList)
        {
            // Set below once id and FieldList are prepared.
            string sql = string.Empty;
            // A missing id falls back to "0", which matches no row if ids start at 1.
            if (id == "" || id == null) id = "0";
            FieldList = FieldList.Replace("$", ",");
            // Brackets are stripped, so "[5]" becomes "5" before it is placed unquoted in the SQL.
            id = id.Replace("[", "").Replace("]", "");

            // FieldList has "$" turned into commas above.
            sql = "SELECT " + FieldList + " FROM Web_Snatch WHERE id=" + id;

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 夺宝奇兵披露出价记录
        /// </summary>
        /// <param name="id">夺宝奇兵编号</param>
        /// <param name="FieldList">字段列表</param>
        /// <returns>DataTable</returns>
        public DataTable GetIndexsnatchprice(string id, string FieldList)
        {
            // Set by one of the two branches below.
            string sql = string.Empty;
            // Null or empty id becomes "0", which selects the site-wide listing below.
            if (id == "" || id == null) id = "0";
            FieldList = FieldList.Replace("$", ",");
            // Brackets are stripped from id as in GetIndexsnatchdetail.
            id = id.Replace("[", "").Replace("]", "");
            // id "0" means no specific item: the ten latest log entries across all items are
            // returned.
            if (id == "0")
            { 
                // Newest first by log id, limited to ten.
                sql = "SELECT TOP 10 " + FieldList + " FROM Web_SnatchLog ORDER BY id DESC"; 
            }
            else
            {
                // All log entries for one item, newest first, with no limit.
                sql = "SELECT " + FieldList + " FROM Web_SnatchLog WHERE SnatchID=" + id + " ORDER BY id DESC";
            }
            
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 夺宝奇兵会员出价记录
        /// </summary>
        /// <param name="id">夺宝奇兵编号</param>
        /// <param name="FieldList">字段列表</param>
        /// <param name="username">用户名</param>
        /// <returns>DataTable</returns>
        public DataTable GetIndexusersnatchprice(string id, string FieldList, string username)
        {
            // Set by one of the two branches below.
            string sql = string.Empty;
            // Null or empty id becomes "0", meaning all items.
            if (id == "" || id == null) id = "0";
            FieldList = FieldList.Replace("$", ",");
            id = id.Replace("[", "").Replace("]", "");
            // Brackets are stripped from username as well as id before both are placed into the
            // SQL.
            username = username.Replace("[", "").Replace("]", "");
            // id "0" returns every log entry of this user across all items.
            if (id == "0")
            {
                // Newest first by log id, with no row limit.
                sql = "SELECT " + FieldList + " FROM Web_SnatchLog WHERE username = '" + username + "' ORDER BY id DESC";
            }
            else
            {
                // Restricts to one item and one user, newest first.
                sql = "SELECT " + FieldList + " FROM Web_SnatchLog WHERE SnatchID=" + id + " AND username = '" + username + "' ORDER BY id DESC";
            }

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 记录夺宝奇兵信息
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="id">编号</param>
        /// <param name="price">扣减金额</param>
        /// <param name="score">扣减积分</param>
        /// <returns>int受影响行数</returns>
        public int InsertSnatch(string username, string id, string price, string score)
        {
            // The user's email is copied into the log row; when no user is found the email is
            // stored as an empty string.
            DataTable dt = GetUserByName(username);
            // Stays empty unless the user lookup finds a row.
            string Email = string.Empty;
            if (dt.Rows.Count != 0)
            {
                // Only the first matching user row is used.
                Email = dt.Rows[0]["email"].ToString();
            }
            // Records the price and score of the bid; nothing is deducted from the user's balance
            // here.
            string sql = "INSERT INTO Web_SnatchLog (username, snatchid, [price], [score], [email]) VALUES ('" + username + "','" + id + "','" + price + "','" + score + "','" + Email + "')";

            // Returns the inserted row count, normally 1.
            return DbHelper.ExecuteNonQuery(sql);
        }

    }
}
