/*
 * Jet SQL for the cart (Web_Cart), bundles placed in a cart (Web_CartBinding), bundle definitions
 * (Web_BindingSale, Web_Binding_Product), favourites, saved addresses and checkout choices
 * (Web_UserOrderInfo). Methods build SQL by concatenation, pass values through helpers such as
 * SqlNumber, CartGuid and EscapeSqlText, and run it via DbHelper. A bundle in a cart is one
 * Web_CartBinding row plus one Web_Cart row per product carrying its BindingID.
 * InsertCartBindingByBindingId adds the products through InsertCartById,
 * DeleteCartBindingByBindingId removes them with DeleteCartById, and ReCalcMemberPrice spreads the
 * bundle price over those rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BrineRio.Common;
using BrineRio.Entity;

namespace BrineRio.Data.Access
{
    /// <summary>
    /// 购物车、搭售活动、收藏与结算信息（Jet SQL）
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region 购物车
        /// <summary>
        /// 会员表单加入商品，返回影响的记录数（商品已删时返回 1）
        /// </summary>
        public int InsertCartById(string id, string guid, string count, string username, string prop, string propname, string isfitting, string fittingproductid, string ispresent, string isscore, string trueprice, string snatchid, string bindingId, string trueproductid)
        {
            // Cart rows default to physical goods with no score; isentity becomes 0 for virtual
            // products, and the score fields change only for score exchange below.
            string isentity = "1";
            string ChangeScore = "0";
            string Score = "0";
            propname = utils.CheckStr(propname);
            //配件价格只取 fittingproductid 这件商品的配件行
            string sql = "SELECT P.[Name], P.MarketPrice, P.MemberPrice, P.Weight, P.[Number], P.CategoryID, P.SrcDetail, P.PresentPrice, F.Price, P.ChangeScore, P.Score, P.IsVirtual FROM Web_Product P"
                + " LEFT JOIN (SELECT FittingID, Price FROM Web_Fitting WHERE ProductID = " + NumList(fittingproductid) + ") F ON F.FittingID = P.ID WHERE P.ID = " + SqlNumber(id);
            DataTable pinfo = DbHelper.ExecuteDataTable(sql);
            if (pinfo.Rows.Count == 0)
                return 1;//表示商品已被删除，所以返回1

            string name = utils.CheckStr(pinfo.Rows[0]["Name"].ToString());
            // Columns are read by position in the SELECT above: 1 to 3 are MarketPrice,
            // MemberPrice and Weight, 4 is Number, 5 is CategoryID and 6 is SrcDetail. Changing
            // that column order changes what is stored.
            string Number = pinfo.Rows[0][4].ToString();
            // The price starts as the caller's trueprice and each flag below overwrites it, so the
            // last set flag wins; e.g. isfitting 1 with isscore 1 gives 0.00 and a name ending in
            // both suffixes.
            string price = trueprice;
            Score = pinfo.Rows[0]["Score"].ToString();
            if (ispresent == "1")
            {
                name += "(换购)";
                price = pinfo.Rows[0]["PresentPrice"].ToString();
            }
            if (isfitting == "1")
            {
                name += "(配件)";
                // F.Price comes from a LEFT JOIN and is empty when the product isn't a fitting of
                // fittingproductid; an empty price is later filled from the Web_TrueProduct row.
                price = pinfo.Rows[0]["Price"].ToString();
            }
            if (isscore == "1")
            {
                // Score exchange stores no price and no earned score; the product's ChangeScore
                // goes into UseScore.
                name += "(积分换购)";
                price = "0.00";
                Score = "0";
                ChangeScore = pinfo.Rows[0]["ChangeScore"].ToString();
            }
            if (snatchid != "0")
                name += "(夺宝奇兵)";
            if (pinfo.Rows[0]["IsVirtual"].ToString() == "1")
                isentity = "0";

            // These stay empty unless a Web_TrueProduct row is found, and are then written as
            // empty text in the plain insert.
            string weight = string.Empty;
            string memberprice = string.Empty;
            string marketprice = string.Empty;
            //没给货品编号时取商品的货品；有货品时用货品的描述、条码、重量和价格
            if (trueproductid.Length == 0) trueproductid = GetTrueIdByProductId(id);
            if (trueproductid.Length > 0)
            {
                DataTable ttruepro = DbHelper.ExecuteDataTable("SELECT * FROM Web_TrueProduct WHERE ID = " + SqlNumber(trueproductid));
                if (ttruepro.Rows.Count != 0)
                {
                    propname = utils.CheckStr(ttruepro.Rows[0]["PdtDesc"].ToString());
                    Number = ttruepro.Rows[0]["BarCode"].ToString();
                    weight = ttruepro.Rows[0]["weight"].ToString();
                    // Only an empty price is replaced, so a price chosen by the caller or set by a
                    // flag is kept.
                    if (price.Length == 0) price = ttruepro.Rows[0]["Price"].ToString();
                    marketprice = ttruepro.Rows[0]["MarketPrice"].ToString();
                    memberprice = ttruepro.Rows[0]["Price"].ToString();
                }
            }

            // Plain rows record trueproductid; bundle rows record BindingID instead and take their
            // price fields from the product row.
            if (String.IsNullOrEmpty(bindingId))
            {
                sql = "INSERT INTO Web_Cart (productid, [guid], [count], username, [Name], MarketPrice, MemberPrice, [Weight], [Number], CategoryID, Src, propertysText, propertysid, OrderPrice, IsFitting, FittingProductID, IsChangeSale, IsScore, UseScore, snatchid, [Score], isentity, trueproductid)"
                    + " VALUES ('" + EscapeSqlText(id) + "'," + CartGuid(guid) + ",'" + EscapeSqlText(count) + "','" + EscapeSqlText(username) + "','" + name + "','" + EscapeSqlText(marketprice) + "','" + EscapeSqlText(memberprice) + "','" + EscapeSqlText(weight) + "','" + EscapeSqlText(Number) + "','" + EscapeSqlText(pinfo.Rows[0][5]) + "','" + EscapeSqlText(pinfo.Rows[0][6])
                    + "','" + propname + "','" + EscapeSqlText(prop) + "','" + EscapeSqlText(price) + "','" + EscapeSqlText(isfitting) + "','" + EscapeSqlText(fittingproductid) + "','" + EscapeSqlText(ispresent) + "','" + EscapeSqlText(isscore) + "','" + EscapeSqlText(ChangeScore) + "','" + EscapeSqlText(snatchid) + "','" + EscapeSqlText(Score) + "','" + isentity + "','" + EscapeSqlText(trueproductid) + "')";
            }
            else
            {
                //搭售的商品取商品本身的价格、重量和编码，不记货品
                sql = "INSERT INTO Web_Cart (productid, [guid], BindingID, [count], username, [Name], MarketPrice, MemberPrice, [Weight], [Number], CategoryID, Src, propertysText, propertysid, OrderPrice, IsFitting, FittingProductID, IsChangeSale, IsScore, UseScore, snatchid, [Score], isentity)"
                    + " VALUES ('" + EscapeSqlText(id) + "'," + CartGuid(guid) + ",'" + EscapeSqlText(bindingId) + "','" + EscapeSqlText(count) + "','" + EscapeSqlText(username) + "','" + name + "','" + EscapeSqlText(pinfo.Rows[0][1]) + "','" + EscapeSqlText(pinfo.Rows[0][2]) + "','" + EscapeSqlText(pinfo.Rows[0][3]) + "','" + EscapeSqlText(pinfo.Rows[0][4]) + "','" + EscapeSqlText(pinfo.Rows[0][5]) + "','" + EscapeSqlText(pinfo.Rows[0][6])
                    + "','" + propname + "','" + EscapeSqlText(prop) + "','" + EscapeSqlText(price) + "','" + EscapeSqlText(isfitting) + "','" + EscapeSqlText(fittingproductid) + "','" + EscapeSqlText(ispresent) + "','" + EscapeSqlText(isscore) + "','" + EscapeSqlText(ChangeScore) + "','" + EscapeSqlText(snatchid) + "','" + EscapeSqlText(Score) + "','" + isentity + "')";
            }
            // Returns the affected row count, normally 1.
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 更新购物车（非搭售、非积分换购的同一货品加数量）
        /// </summary>
        public int UpdateCartById(string id, string guid, string count, string prop, string fittingproductid, string isscore, string trueproductid)
        {
            // Adds count to the existing quantity of matching rows; only rows outside a bundle and
            // not bought with score match, and a 0 result means no such row.
            string strSql = "UPDATE Web_Cart SET [count] = [count] + " + SqlNumber(count) + " WHERE (BindingID IS NULL OR BindingID = 0) AND productid = " + SqlNumber(id)
                + " AND [guid] = " + CartGuid(guid) + " AND trueproductid = " + NumList(trueproductid) + " AND isscore = 0";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 检查购物车商品是否已经添加
        /// </summary>
        public bool CheckProExits(string id, string guid, string prop, string isscore, string username, string trueproductid)
        {
            // This overload matches on trueproductid, while the next one matches on propertysid
            // and the given isscore instead; both read COUNT(*) as text and treat anything but "0"
            // as present.
            string strSql = "SELECT COUNT(*) FROM Web_Cart WHERE productid = " + SqlNumber(id) + " AND [guid] = " + CartGuid(guid) + " AND trueproductid = " + NumList(trueproductid)
                + " AND isscore = 0 AND username = '" + EscapeSqlText(username) + "'";
            return DbHelper.ExecuteString(strSql) != "0";
        }

        /// <summary>
        /// 检查购物车商品是否已经添加
        /// </summary>
        public bool CheckProExits(string id, string guid, string prop, string isscore, string username)
        {
            string strSql = "SELECT COUNT(*) FROM Web_Cart WHERE productid = " + SqlNumber(id) + " AND [guid] = " + CartGuid(guid) + " AND propertysid = '" + EscapeSqlText(prop)
                + "' AND isscore = " + SqlNumber(isscore) + " AND username = '" + EscapeSqlText(username) + "'";
            return DbHelper.ExecuteString(strSql) != "0";
        }

        /// <summary>
        /// 删除购物车赠送商品
        /// </summary>
        public int DeleteCartGift(string guid, string username)
        {
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_Cart WHERE OrderPrice = 0 AND [guid] = " + CartGuid(guid) + " AND username = '" + EscapeSqlText(username) + "'");
        }

        /// <summary>
        /// 销售品组中所有商品分摊的价格重新按比例计算（Jet 的 UPDATE 不能联合计子查询，逐行改）
        /// </summary>
        public void ReCalcMemberPrice(string guid)
        {
            // For every cart row in a bundle of this cart, reads the bundle's OrderPrice and the
            // summed Count of all rows of that bundle in the same cart.
            DataTable dt = DbHelper.ExecuteDataTable("SELECT c.ID, c.[Count], cb.OrderPrice, (SELECT SUM(t.[Count]) FROM Web_Cart t WHERE t.BindingID = c.BindingID AND t.[guid] = c.[guid]) AS total"
                + " FROM Web_CartBinding cb INNER JOIN Web_Cart c ON (c.BindingID = cb.BindingID AND c.[guid] = cb.CartGuid) WHERE cb.CartGuid = " + CartGuid(guid));
            List<string> sqls = new List<string>();
            // Each row gets a share by count: a bundle price of 90 with rows of count 1 and 2
            // (total 3) gives 30 and 60.
            foreach (DataRow dr in dt.Rows)
                sqls.Add("UPDATE Web_Cart SET OrderPrice = " + Dec(Convert.ToDecimal(dr["OrderPrice"]) * Convert.ToDecimal(dr["Count"]) / Convert.ToDecimal(dr["total"])) + " WHERE ID = " + dr["ID"]);
            // The updates are sent together through ExcuteTransactionSql; an empty list is passed
            // when the cart holds no bundle.
            DbHelper.ExcuteTransactionSql(sqls);
        }

        public int UpdateCartGuidByUsername(string guid, string username)
        {
            // Moves every row of the user into this cart guid, whichever cart the rows were in
            // before.
            return DbHelper.ExecuteNonQuery("UPDATE Web_Cart SET [guid] = " + CartGuid(guid) + " WHERE username = '" + EscapeSqlText(username) + "'");
        }

        /// <summary>
        /// 更新商品价格
        /// </summary>
        public int UpdateCartPrice(string pid, string price)
        {
            // pid is a Web_Cart row ID, not a product ID.
            return DbHelper.ExecuteNonQuery("UPDATE Web_Cart SET OrderPrice = " + SqlNumber(price) + " WHERE ID = " + SqlNumber(pid));
        }

        /// <summary>
        /// 更新购物车商品数量
        /// </summary>
        public int UpdateCartCountByProductId(string guid, string productId, string count)
        {
            // Sets rather than adds the quantity on every row of that product in the cart,
            // whatever its true product, bundle or score flag.
            return DbHelper.ExecuteNonQuery("UPDATE Web_Cart SET [count] = " + SqlNumber(count) + " WHERE ProductID = " + SqlNumber(productId) + " AND [guid] = " + CartGuid(guid));
        }

        /// <summary>
        /// 取得购物车商品的总市场价（单件商品加搭售活动）
        /// </summary>
        public string GetCartTotalMarketPrice(string guid, string username)
        {
            username = EscapeSqlText(username);
            string g = CartGuid(guid);
            // The first part sums Count × MarketPrice over rows outside bundles. The second adds
            // each bundle's MarketPrice once for every Web_CartBinding row that still has a cart
            // row of this user and guid. Example: 2 × 50 and 1 × 30 plus a bundle at 120 give 250.
            string strSql = "SELECT SUM(t.Total) FROM (SELECT SUM([Count] * MarketPrice) AS Total FROM Web_Cart WHERE username = '" + username + "' AND [guid] = " + g + " AND (BindingID IS NULL OR BindingID = 0)"
                + " UNION ALL SELECT b.MarketPrice FROM Web_CartBinding cb INNER JOIN Web_BindingSale b ON b.ID = cb.BindingID WHERE EXISTS (SELECT TOP 1 * FROM Web_Cart c WHERE c.BindingID = cb.BindingID"
                + " AND c.[guid] = cb.CartGuid AND c.UserName = '" + username + "' AND c.[guid] = " + g + ")) AS t";
            string total = DbHelper.ExecuteString(strSql);
            // An empty result becomes "0".
            return total == "" ? "0" : total;
        }

        /// <summary>
        /// 取得购物车商品的积分
        /// </summary>
        public string GetCartTotalScore(string guid, string username)
        {
            string szSql = "SELECT SUM([Count] * [Score]) FROM Web_Cart WHERE 1=1 ";
            // A member's score spans all of the member's rows in any cart, while a guest's covers
            // only rows of this guid with an empty username; unlike the market total, an empty
            // result is returned as is.
            if (!string.IsNullOrEmpty(username))
                szSql += " AND username = '" + EscapeSqlText(username) + "'";
            else
                szSql += " AND [guid] = " + CartGuid(guid) + " AND username = ''";
            return DbHelper.ExecuteString(szSql);
        }

        /// <summary>
        /// 取得购物车单件商品数量
        /// </summary>
        public string GetCartCountById(string id, string guid, string prop, string fittingproductid, string trueproductid)
        {
            // Matches like UpdateCartById but also on propertysid and fittingproductid, and
            // returns the count column as text.
            string strSql = "SELECT [count] FROM Web_Cart WHERE productid = " + SqlNumber(id) + " AND [guid] = " + CartGuid(guid) + " AND propertysid = '" + EscapeSqlText(prop)
                + "' AND fittingproductid = " + NumList(fittingproductid) + " AND isscore = 0 AND trueproductid = " + NumList(trueproductid);
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 获取购物车中商品的库存by id（新）
        /// </summary>
        public DataTable GetTrueCartStorageById(string id, string FieldList)
        {
            // FieldList writes commas as $, e.g. "P.[Name]$PC.ID" selects P.[Name],PC.ID. The
            // aliases are PC for Web_TrueProduct, C for Web_Cart and P for Web_Product, and id is
            // a cart row ID.
            FieldList = FieldList.Replace("$", ",");
            return DbHelper.ExecuteDataTable("SELECT " + FieldList + " FROM (Web_TrueProduct PC INNER JOIN Web_Cart C ON C.TrueProductID = PC.ID) INNER JOIN Web_Product P ON P.ID = C.ProductID WHERE C.ID = " + SqlNumber(id));
        }
        #endregion

        #region 购物车中的搭售
        /// <summary>
        /// 获取首页优惠活动对应商品信息
        /// </summary>
        public DataTable GetIndexbindingproductbybindingid(string bindingid)
        {
            // Brackets are removed before conversion, e.g. "[12]" gives 12. The inner join on
            // Web_TrueProduct leaves out bundle products with no such row; giftprice is the
            // bundle's market price minus its member price.
            bindingid = ToSqlInteger(bindingid.Replace("[", "").Replace("]", ""));
            string strSql = "SELECT p.*, bp.ProductCount, (b.MarketPrice - b.MemberPrice) AS giftprice, PdtDesc FROM ((Web_BindingSale b INNER JOIN Web_Binding_Product bp ON bp.BindingID = b.ID)"
                + " INNER JOIN Web_Product p ON p.ID = bp.ProductID) INNER JOIN Web_TrueProduct TP ON TP.ID = bp.TrueProductID WHERE b.ID = " + bindingid;
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 会员所属的购物车绑定商品
        /// </summary>
        public DataTable GetIndexcartbindingbyusername(string username)
        {
            // Returns bundles for which at least one cart row with the same guid belongs to the
            // user.
            username = username.Replace("[", "").Replace("]", "");
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_CartBinding cb INNER JOIN Web_BindingSale b ON b.ID = cb.BindingID WHERE EXISTS (SELECT TOP 1 * FROM Web_Cart c WHERE c.BindingID = cb.BindingID AND c.[guid] = cb.CartGuid AND c.UserName = '"
                + EscapeSqlText(username) + "')");
        }

        /// <summary>
        /// 会员所属的购物车绑定商品
        /// </summary>
        public DataTable GetIndexcartbinding(string bindingid, string guid, string username)
        {
            // Same as the method above, limited to one bundle in one cart.
            username = username.Replace("[", "").Replace("]", "");
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_CartBinding cb INNER JOIN Web_BindingSale b ON b.ID = cb.BindingID WHERE cb.BindingID = " + SqlNumber(bindingid) + " AND cb.CartGuid = " + CartGuid(guid)
                + " AND EXISTS (SELECT TOP 1 * FROM Web_Cart c WHERE c.BindingID = cb.BindingID AND c.[guid] = cb.CartGuid AND c.UserName = '" + EscapeSqlText(username) + "')");
        }

        /// <summary>
        /// 更新购物车绑定商品（单价和积分取自搭售活动）
        /// </summary>
        public int UpdateCateBindingByBindingId(string bidningid, string guid, int count)
        {
            // Recomputes the bundle line from Web_BindingSale: count 3 at MemberPrice 40 sets
            // OrderPrice 120. Only Web_CartBinding changes; the bundle's Web_Cart rows keep their
            // counts.
            return DbHelper.ExecuteNonQuery("UPDATE Web_CartBinding cb INNER JOIN Web_BindingSale b ON b.ID = cb.BindingID SET cb.SaleCount = " + count + ", cb.OrderPrice = " + count + " * b.MemberPrice, cb.Score = "
                + count + " * b.Score WHERE cb.BindingID = " + SqlNumber(bidningid) + " AND cb.CartGuid = " + CartGuid(guid));
        }

        /// <summary>
        /// 增加绑定购物车：活动中的每件商品加入购物车，再记一条活动行
        /// </summary>
        public int InsertCartBindingByBindingId(string bindingId, string guid, int count, string username, string prop, string propname, string isfitting, string fittingproductid, string ispresent, string isscore)
        {
            DataTable prinfo = GetIndexbindingproductbybindingid(bindingId);
            DataTable bsinfo = DbHelper.ExecuteDataTable("SELECT * FROM Web_BindingSale WHERE ID = " + ToSqlInteger(bindingId));
            // Returns 0 when the bundle or its product list is missing; the Web_BindingSale read
            // doesn't check IsDel.
            if (prinfo.Rows.Count == 0 || bsinfo.Rows.Count == 0)
                return 0;
            // Each product goes in with count × ProductCount (count 2 and ProductCount 3 give 6),
            // no caller price and the bundle id, so InsertCartById takes the bundle branch and
            // prices the row from its Web_TrueProduct lookup.
            foreach (DataRow pr in prinfo.Rows)
                InsertCartById(pr["ID"].ToString(), guid, (count * int.Parse(pr["ProductCount"].ToString())).ToString(), username, prop, propname, isfitting, fittingproductid, ispresent, isscore, string.Empty, "0", bindingId, string.Empty);
            // The bundle line stores MemberPrice × count and Score × count; the method returns
            // this insert's row count.
            string sql = "INSERT INTO Web_CartBinding (BindingID, CartGuid, BindingName, SaleCount, OrderPrice, Score) VALUES (" + ToSqlInteger(bindingId) + ", " + CartGuid(guid) + ", '"
                + EscapeSqlText(bsinfo.Rows[0]["BindingName"]) + "', " + count + ", " + Dec(decimal.Parse(bsinfo.Rows[0]["MemberPrice"].ToString()) * count) + ", " + int.Parse(bsinfo.Rows[0]["Score"].ToString()) * count + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除绑定商品：先删活动中的各商品，再删活动行
        /// </summary>
        public int DeleteCartBindingByBindingId(string bindingid, string guid, string username)
        {
            DataTable prinfo = GetIndexbindingproductbybindingid(bindingid);
            // With no product rows nothing is deleted, not even the Web_CartBinding row, and 0 is
            // returned.
            if (prinfo.Rows.Count == 0)
                return 0;
            foreach (DataRow pr in prinfo.Rows)
                DeleteCartById(pr["ID"].ToString(), guid, username);
            // Returns how many bundle lines were removed.
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_CartBinding WHERE BindingID = " + SqlNumber(bindingid) + " AND CartGuid = " + CartGuid(guid));
        }

        /// <summary>
        /// 取购物车中最低级别的活动
        /// </summary>
        public DataTable GetIndexactivitylow()
        {
            // Among activities whose dates strictly enclose now and whose BeginAmount is above 0,
            // returns the one with the smallest BeginAmount, or an empty table when there is none.
            return DbHelper.ExecuteDataTable("SELECT TOP 1 * FROM Web_Activity WHERE BeginAmount > 0 AND (StartDate < Now() AND EndDate > Now()) ORDER BY BeginAmount ASC");
        }
        #endregion

        #region 搭售活动维护
        /// <summary>
        /// 插入一个活动搭售信息，返回新编号
        /// </summary>
        public int InsertBindingSale(string bindingName, string content, string contentDetail, decimal marketPrice, decimal memberPrice, bool isSale, string orderId, string unit, int score)
        {
            // isSale is stored as 1 or 0; text goes through EscapeSqlText and numbers through Dec
            // and SqlNumber.
            string sql = "INSERT INTO Web_BindingSale (BindingName, [Content], ContentDetail, MarketPrice, MemberPrice, IsOnSale, OrderID, Unit, Score) VALUES ('" + EscapeSqlText(bindingName) + "', '"
                + EscapeSqlText(content) + "', '" + EscapeSqlText(contentDetail) + "', " + Dec(marketPrice) + ", " + Dec(memberPrice) + ", " + (isSale ? 1 : 0) + ", " + SqlNumber(orderId) + ", '" + EscapeSqlText(unit) + "', " + score + ")";
            // The first cell of InsertAndGetId's table is taken as the new ID; 0 when no row comes
            // back.
            DataTable dt = InsertAndGetId(sql, "lastInsert");
            return (dt != null && dt.Rows.Count > 0) ? Convert.ToInt32(dt.Rows[0][0]) : 0;
        }

        /// <summary>
        /// 插入一个绑定商品关系
        /// </summary>
        public int InsertBindingProduct(int bindingId, int productId, int count, int trueproductid)
        {
            // All values are ints and are written unquoted.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_Binding_Product (BindingID, ProductID, ProductCount, TrueProductID) VALUES (" + bindingId + ", " + productId + ", " + count + ", " + trueproductid + ")");
        }

        /// <summary>
        /// 删除绑定关系
        /// </summary>
        public int DeleteBindingProductByBindingIDAndProductID(int bindingId, int productId)
        {
            // Removes every row of that product in the bundle, whatever its TrueProductID.
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_Binding_Product WHERE BindingID = " + bindingId + " AND ProductID = " + productId);
        }

        /// <summary>
        /// 根据搭售活动获取绑定商品信息
        /// </summary>
        public DataTable GetAllBindingProductByBindingID(int bindingId)
        {
            // & joins text in Jet: ProductName reads like "Name (PdtDesc)" and NewID like "15|42",
            // the product ID followed by the true product ID.
            return DbHelper.ExecuteDataTable("SELECT bp.*, (P.[Name] & ' (' & TP.PdtDesc & ')') AS ProductName, (P.ID & '|' & TP.ID) AS NewID"
                + " FROM (Web_Binding_Product bp INNER JOIN Web_Product P ON P.ID = bp.ProductID) INNER JOIN Web_TrueProduct TP ON TP.ID = bp.TrueProductID WHERE bp.BindingID = " + bindingId);
        }

        /// <summary>
        /// 根据活动编号获取活动
        /// </summary>
        public DataTable GetBindingSaleByBindingID(int bindingId)
        {
            // Bundles with IsDel = 1 are left out here and in GetAllBindingSale.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_BindingSale WHERE IsDel = 0 AND ID = " + bindingId);
        }

        /// <summary>
        /// 获取所有的绑定关系
        /// </summary>
        public DataTable GetAllBindingSale()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_BindingSale WHERE IsDel = 0");
        }

        /// <summary>
        /// 删除绑定信息
        /// </summary>
        public int DeleteBindingSaleByBindingID(string bindingId)
        {
            // Soft delete: bindingId may list several IDs, e.g. "3,5,8", and the
            // Web_Binding_Product rows stay.
            return DbHelper.ExecuteNonQuery("UPDATE Web_BindingSale SET IsDel = 1 WHERE ID IN (" + NumList(bindingId) + ")");
        }

        /// <summary>
        /// 更新活动映射信息
        /// </summary>
        public int UpdateBindingSale(int bindingId, string bindingName, string content, string contentDetail, decimal marketPrice, decimal memberPrice, bool isSale, string orderId, string unit, int score)
        {
            // Overwrites every field of the bundle, with the same conversions as
            // InsertBindingSale.
            string sql = "UPDATE Web_BindingSale SET BindingName = '" + EscapeSqlText(bindingName) + "', [Content] = '" + EscapeSqlText(content) + "', MarketPrice = " + Dec(marketPrice) + ", MemberPrice = " + Dec(memberPrice)
                + ", IsOnSale = " + (isSale ? 1 : 0) + ", Unit = '" + EscapeSqlText(unit) + "', Score = " + score + ", ContentDetail = '" + EscapeSqlText(contentDetail) + "', OrderID = " + SqlNumber(orderId) + " WHERE ID = " + bindingId;
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 收藏、常用地址与结算信息
        public DataTable GetIndexuserfavorite(string username)
        {
            // Implicit inner join, so favourites whose product row is gone aren't returned.
            return DbHelper.ExecuteDataTable("SELECT A.*, B.Srcdetail, B.[Name], B.MarketPrice, B.BuyNum FROM Web_UserCollect A, Web_Product B WHERE A.ProductID = B.ID AND A.UserName = '" + EscapeSqlText(username) + "'");
        }

        public int DeleteCollectById(string id)
        {
            // int.Parse throws FormatException when id isn't an integer.
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_UserCollect WHERE ID = " + int.Parse(id));
        }

        /// <summary>
        /// 选择用户地址信息
        /// </summary>
        public DataTable GetUserCurrentAddr(string username)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_UserCurrentAddr WHERE UserName = '" + EscapeSqlText(username) + "'");
        }

        /// <summary>
        /// 保存常用地址
        /// </summary>
        public int InsertUserCurAddr(UserCurrentAddr src)
        {
            string strSql = "INSERT INTO Web_UserCurrentAddr (UserName, [Name], NickName, Email, AreaName, Address, PostCode, Tel, Moblie) VALUES ('"
                + utils.CheckStr(src.UserName) + "', '" + utils.CheckStr(src.Name) + "', '" + utils.CheckStr(src.NickName) + "', '" + utils.CheckStr(src.Email) + "', '"
                + utils.CheckStr(src.AreaName) + "', '" + utils.CheckStr(src.Address) + "', '" + utils.CheckStr(src.PostCode) + "', '" + utils.CheckStr(src.Tel) + "', '" + utils.CheckStr(src.Moblie) + "')";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 更新用户常用地址
        /// </summary>
        public int UpdateUserCurAddr(UserCurrentAddr src)
        {
            // UserName is the key: every address row of that user is overwritten with these
            // values.
            string strSql = "UPDATE Web_UserCurrentAddr SET [Name] = '" + utils.CheckStr(src.Name) + "', NickName = '" + utils.CheckStr(src.NickName) + "', Email = '" + utils.CheckStr(src.Email)
                + "', AreaName = '" + utils.CheckStr(src.AreaName) + "', Address = '" + utils.CheckStr(src.Address) + "', PostCode = '" + utils.CheckStr(src.PostCode)
                + "', Tel = '" + utils.CheckStr(src.Tel) + "', Moblie = '" + utils.CheckStr(src.Moblie) + "' WHERE UserName = '" + utils.CheckStr(src.UserName) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 取得用户的结算信息（配送、支付、包装、贺卡名称）
        /// </summary>
        public DataTable GetUserOrderInfo(string username)
        {
            // The LEFT JOINs keep the row when delivery, payment, package or card is missing. Jet
            // needs the nested parentheses for several joins, and IIF(ISNULL(...)) puts a fixed
            // placeholder text in PackageName and GreetingName.
            string strSql = "SELECT A.*, B.[Name] AS DlyName, DA.QueryArray, C.[Name] AS PayName, IIF(ISNULL(D.[Name]), '未选择', D.[Name]) AS PackageName, IIF(ISNULL(E.[Name]), '未选择', E.[Name]) AS GreetingName"
                + " FROM ((((Web_UserOrderInfo A LEFT JOIN Web_Delivery B ON A.Delivery = B.DllName) LEFT JOIN Web_DeliveryArea DA ON B.DllName = DA.DeliveryKey)"
                + " LEFT JOIN Web_Payment C ON A.Payment = C.DllName) LEFT JOIN Web_ProductPackage D ON A.PackageId = D.ID) LEFT JOIN Web_GreetingCard E ON A.GreetingId = E.ID"
                + " WHERE A.UserName = '" + EscapeSqlText(username) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 添加结算信息（配送支付、发票或包装贺卡三者之一）
        /// </summary>
        public int InsertUserOrderInfo(UserOrderInfo info)
        {
            string strSql;
            // Which columns are written depends on the first non-null field: Delivery, then
            // InvoiceHead, else package and card. For example, with Delivery and InvoiceHead both
            // set only delivery, payment and fee are written.
            if (info.Delivery != null)
            {
                // An empty fee is stored as 0.
                if (info.Fee == "") info.Fee = "0";
                strSql = "INSERT INTO Web_UserOrderInfo (UserName, Delivery, Payment, Fee) VALUES ('" + EscapeSqlText(info.UserName) + "','" + EscapeSqlText(info.Delivery) + "','" + EscapeSqlText(info.Payment) + "','" + EscapeSqlText(info.Fee) + "')";
            }
            else if (info.InvoiceHead != null)
                strSql = "INSERT INTO Web_UserOrderInfo (UserName, IsInvoice, InvoiceHead, InvoicePrice) VALUES ('" + EscapeSqlText(info.UserName) + "'," + info.IsInvoice + ",'" + EscapeSqlText(info.InvoiceHead) + "','" + EscapeSqlText(info.InvoicePrice) + "')";
            else
                strSql = "INSERT INTO Web_UserOrderInfo (UserName, IsPackage, PackageId, IsGreeting, GreetingId, GtRemark) VALUES ('" + EscapeSqlText(info.UserName) + "'," + info.IsPackage + "," + info.PackageId + ","
                    + info.IsGreeting + "," + info.GreetingId + ",'" + EscapeSqlText(info.GtRemark) + "')";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 更新结算信息
        /// </summary>
        public int UpdateUserOrderInfo(UserOrderInfo info)
        {
            string strSql;
            string where = " WHERE UserName = '" + EscapeSqlText(info.UserName) + "'";
            // Chooses columns the same way as InsertUserOrderInfo; here an empty Fee is written as
            // empty text.
            if (info.Delivery != null)
                strSql = "UPDATE Web_UserOrderInfo SET Delivery = '" + EscapeSqlText(info.Delivery) + "', Payment = '" + EscapeSqlText(info.Payment) + "', Fee = '" + EscapeSqlText(info.Fee) + "'" + where;
            else if (info.InvoiceHead != null)
                strSql = "UPDATE Web_UserOrderInfo SET IsInvoice = " + info.IsInvoice + ", InvoiceHead = '" + EscapeSqlText(info.InvoiceHead) + "', InvoicePrice = '" + EscapeSqlText(info.InvoicePrice) + "'" + where;
            else
                strSql = "UPDATE Web_UserOrderInfo SET IsPackage = " + info.IsPackage + ", PackageId = " + info.PackageId + ", IsGreeting = " + info.IsGreeting + ", GreetingId = " + info.GreetingId
                    + ", GtRemark = '" + EscapeSqlText(info.GtRemark) + "'" + where;
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 清除用户购物车中的配送方式及所需费用
        /// </summary>
        public int ClearUserOrderInfo(string username)
        {
            // Clears only delivery and fee; payment and the other choices stay.
            return DbHelper.ExecuteNonQuery("UPDATE Web_UserOrderInfo SET Delivery = '', Fee = 0 WHERE UserName = '" + EscapeSqlText(username) + "'");
        }

        /// <summary>
        /// 更新用户订单配送费用信息
        /// </summary>
        public int UpdateUserOrderFee(string username, string fee)
        {
            return DbHelper.ExecuteNonQuery("UPDATE Web_UserOrderInfo SET Fee = '" + EscapeSqlText(fee) + "' WHERE UserName = '" + EscapeSqlText(username) + "'");
        }

        /// <summary>
        /// 更新用户订单发票信息
        /// </summary>
        public int UpdateUserOrderInvPrice(string username, string price)
        {
            return DbHelper.ExecuteNonQuery("UPDATE Web_UserOrderInfo SET InvoicePrice = '" + EscapeSqlText(price) + "' WHERE UserName = '" + EscapeSqlText(username) + "'");
        }

        /// <summary>
        /// 支付方式（未登录时不含会员卡支付）
        /// </summary>
        public DataTable GetIndexpaymentsearch(string isLogin)
        {
            string cmdText = "SELECT * FROM Web_Payment";
            // Only "0" removes the UserCard payment; any other value, null included, returns all
            // methods.
            if (isLogin == "0") cmdText += " WHERE DllName <> 'UserCard' ";
            return DbHelper.ExecuteDataTable(cmdText);
        }
        #endregion
    }
}
