/*
 * Reads and writes the Jet tables behind a product's true products, its specifications and spec
 * values, per-group member prices, fittings, linked products and articles, and custom properties.
 * A true-product row whose PdtSpec is NULL or empty serves as the product's default. Methods build
 * SQL text by concatenation and hand it to DbHelper; the only shared state is the column list and
 * select text declared as fields. True products are tied to specifications through Con_ProductSpec
 * and to member prices through Web_Price, so DeleteTrueProduct clears both before the rows
 * themselves. UpdateTrueProduct(TrueProduct) reuses InsertTrueProduct or the id-based update, and
 * UpdateProductStorage rolls true-product stock up into Web_Product.Storage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using BrineRio.Common;
using BrineRio.Entity;

namespace BrineRio.Data.Access
{
    /// <summary>
    /// 货品、规格、会员价、配件、关联商品与文章、商品属性（Jet SQL）
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region 货品
        /// <summary>
        /// 商品是否有规格货品（不含默认货品）
        /// </summary>
        public bool HasTrueProduct(string productId)
        {
            // Counts the product's true products whose PdtSpec is not empty and compares the
            // returned string with "0". A NULL PdtSpec also fails the <> '' test, so a product
            // with only a default row returns false.
            return DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_TrueProduct WHERE ProductID = " + NumList(productId) + " AND PdtSpec <> ''") != "0";
        }

        /// <summary>
        /// Returns every true product of one product, the default row included, in ID order.
        /// </summary>
        public DataTable GetTrueProduct(string productId)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_TrueProduct WHERE ProductID = " + NumList(productId) + " ORDER BY ID");
        }

        /// <summary>
        /// Shared select text for GetTrueProductByID and the multi-filter GetTrueProductSearch,
        /// which append their own WHERE. The Jet IIF builds the display Name from the product name
        /// plus PdtDesc: "Shirt" and "Red XL" give "Shirt Red XL", while an empty or NULL PdtDesc
        /// leaves just "Shirt". pName keeps the bare product name.
        /// </summary>
        private const string TrueProductSelect = "SELECT T.ID, T.ProductID, T.BarCode, T.Price, T.Cost, T.MarketPrice, T.Weight, T.Store, T.StorePlace, T.PdtSpec, T.PdtDesc,"
            + " P.[Name] & IIF(T.PdtDesc IS NULL OR T.PdtDesc = '', '', ' ' & T.PdtDesc) AS [Name], P.[Name] AS pName, P.[Number], P.CategoryID, P.CategoryName,"
            + " P.Score, P.IsChangedBuy, P.IsVirtual, P.SrcDetail, P.MemberPrice FROM Web_TrueProduct T INNER JOIN Web_Product P ON P.ID = T.ProductID";

        /// <summary>
        /// 货品及其商品信息（pName 为商品名）
        /// </summary>
        public DataTable GetTrueProductByID(string id)
        {
            // The NumList result goes into an IN list, so a comma-separated id string returns
            // several true products at once.
            return DbHelper.ExecuteDataTable(TrueProductSelect + " WHERE T.ID IN (" + NumList(id) + ")");
        }

        /// <summary>
        /// 根据指定货品编号串得到货品及商品
        /// </summary>
        public DataTable GetTrueProductByIds(string ids)
        {
            // Unlike GetTrueProductByID, this returns all product columns plus only PdtDesc from
            // the true product, and the literal -1 is always part of the IN list.
            return DbHelper.ExecuteDataTable("SELECT t.PdtDesc, p.* FROM Web_TrueProduct t INNER JOIN Web_Product p ON p.ID = t.ProductID WHERE t.ID IN (-1, " + NumList(ids) + ")");
        }

        /// <summary>
        /// 按名称搜货品：newname 为显示名，newid 为 "商品编号|货品编号"
        /// </summary>
        public DataTable GetTrueProductSearch(string name)
        {
            // newid joins the two ids with a bar, so product 12 and true product 30 give "12|30".
            // Rows are ordered by the product's OrderID descending, then by true product.
            string sql = "SELECT P.[Name] & IIF(T.PdtDesc IS NULL OR T.PdtDesc = '', '', ' ' & T.PdtDesc) AS newname,"
                + " T.ProductID & '|' & T.ID AS newid FROM Web_TrueProduct T INNER JOIN Web_Product P ON P.ID = T.ProductID"
                + " WHERE P.[Name] LIKE '%" + EscapeSqlText(name) + "%' ORDER BY P.OrderID DESC, T.ID";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 货品搜索，条件同 GetProductSearch（价格按货品价格）
        /// </summary>
        public DataTable GetTrueProductSearch(string Name, string Number, string Categoryid, string StartPrice, string EndPrice, string IsOnSale, string Brand, string Type, string IsNew, string IsRecommond, string IsSpecialOffer, string IsHot)
        {
            // Starts with WHERE 1=1 so each optional filter below can be appended as " AND ..."
            // without tracking whether it is the first one.
            StringBuilder sql = new StringBuilder(TrueProductSelect + " WHERE 1=1");
            // An empty string for any argument leaves that filter out, so a call with every
            // argument empty returns all true products.
            if (Name != "") sql.Append(" AND P.[Name] LIKE '%" + EscapeSqlText(Name) + "%'");
            // The Number text matches either the product number or the true product's bar code.
            if (Number != "") sql.Append(" AND (P.[Number] LIKE '%" + EscapeSqlText(Number) + "%' OR T.BarCode LIKE '%" + EscapeSqlText(Number) + "%')");
            // "0" is treated like empty. Otherwise the category matches directly or through
            // CategoryFamily, where the id is wrapped in commas so that 5 matches ",1,5," but not
            // ",15,".
            if (Categoryid != "" && Categoryid != "0")
                sql.Append(" AND (P.CategoryID = " + NumList(Categoryid) + " OR INSTR(P.CategoryFamily, '," + NumList(Categoryid) + ",') > 0)");
            // Price bounds apply to T.Price, the true product's own price.
            if (StartPrice != "") sql.Append(" AND T.Price >= " + SqlNumber(StartPrice));
            if (EndPrice != "") sql.Append(" AND T.Price <= " + SqlNumber(EndPrice));
            // Each pair is a Web_Product column name and the argument tested against it. Brand is
            // tested against BrandID and Type against IsVirtual.
            string[,] flags = { { "IsOnSale", IsOnSale }, { "BrandID", Brand }, { "IsVirtual", Type }, { "IsNew", IsNew }, { "IsRecommond", IsRecommond }, { "IsSpecialOffer", IsSpecialOffer }, { "IsHot", IsHot } };
            for (int i = 0; i < flags.GetLength(0); i++)
            {
                if (flags[i, 1] != "")
                    sql.Append(" AND P." + flags[i, 0] + " = " + NumList(flags[i, 1]));
            }
            sql.Append(" ORDER BY P.OrderID DESC, T.ID");
            return DbHelper.ExecuteDataTable(sql.ToString());
        }

        /// <summary>
        /// Column names in the same order as the values produced by TrueProductValues.
        /// InsertTrueProduct and UpdateTrueProduct pair the two arrays by index, so a column added
        /// to one must be added at the same position in the other.
        /// </summary>
        private static readonly string[] TrueProductColumns = { "BarCode", "Price", "Cost", "MarketPrice", "Weight", "Store", "StorePlace", "PdtSpec", "PdtDesc" };

        private static string[] TrueProductValues(TrueProduct tp)
        {
            // Text fields are escaped and wrapped in single quotes, decimals go through Dec, and
            // Store is written as its integer text.
            return new string[] { "'" + EscapeSqlText(tp.Barcode) + "'", Dec(tp.Price), Dec(tp.Cost), Dec(tp.MarketPrice), Dec(tp.Weight), tp.Store.ToString(),
                "'" + EscapeSqlText(tp.StorePlace) + "'", "'" + EscapeSqlText(tp.PdtSpec) + "'", "'" + EscapeSqlText(tp.PdtDesc) + "'" };
        }

        /// <summary>
        /// 添加货品，返回新货品编号（ID 列）
        /// </summary>
        public DataTable InsertTrueProduct(TrueProduct tp)
        {
            // ProductID is written unquoted ahead of the shared columns. New rows start with IsDel
            // 0, IsOnSale 1 and both timestamps set to Now().
            string sql = "INSERT INTO Web_TrueProduct (ProductID, " + string.Join(", ", TrueProductColumns) + ", IsDel, IsOnSale, UpdateTime, LastModify) VALUES ("
                + tp.ProductID + ", " + string.Join(", ", TrueProductValues(tp)) + ", 0, 1, Now(), Now())";
            // Returns the new identity through InsertAndGetId as a table whose column is named ID.
            return InsertAndGetId(sql, "ID");
        }

        public void UpdateTrueProduct(int id, TrueProduct tp)
        {
            string[] values = TrueProductValues(tp);
            StringBuilder sets = new StringBuilder();
            // Builds "BarCode = '...', Price = ..., " with a trailing comma and space that the
            // LastModify assignment closes off. UpdateTime is left unchanged.
            for (int i = 0; i < TrueProductColumns.Length; i++)
                sets.Append(TrueProductColumns[i] + " = " + values[i] + ", ");
            // id is an int, so it is appended without further conversion.
            DbHelper.ExecuteNonQuery("UPDATE Web_TrueProduct SET " + sets + "LastModify = Now() WHERE ID = " + id);
        }

        /// <summary>
        /// 修改商品的默认货品（无规格的那条），没有时添加；返回货品编号（ID 列）
        /// </summary>
        public DataTable UpdateTrueProduct(TrueProduct tp)
        {
            // The default true product is the lowest-ID row of the product whose PdtSpec is NULL
            // or empty.
            string id = DbHelper.ExecuteString("SELECT TOP 1 ID FROM Web_TrueProduct WHERE ProductID = " + tp.ProductID + " AND (PdtSpec IS NULL OR PdtSpec = '') ORDER BY ID");
            // An empty result string means the product has no default row yet, so one is inserted
            // instead.
            if (id == "")
                return InsertTrueProduct(tp);
            UpdateTrueProduct(int.Parse(id), tp);
            // Wraps the existing id in a one-row table with an ID column, the same shape
            // InsertTrueProduct returns, so callers can read both paths alike.
            return DbHelper.ExecuteDataTable("SELECT " + id + " AS ID");
        }

        /// <summary>
        /// 删除货品（逗号分隔的货品编号）及其规格、价格
        /// </summary>
        public void DeleteTrueProduct(string ids)
        {
            ids = NumList(ids);
            // Spec links and member prices that reference the true products are deleted first,
            // then the rows themselves. All three statements are passed as one list to
            // ExcuteTransactionSql.
            DbHelper.ExcuteTransactionSql(new List<string> {
                "DELETE FROM Con_ProductSpec WHERE TrueProductID IN (" + ids + ")",
                "DELETE FROM Web_Price WHERE TrueProductId IN (" + ids + ")",
                "DELETE FROM Web_TrueProduct WHERE ID IN (" + ids + ")" });
        }

        /// <summary>
        /// 删除商品（逗号分隔的商品编号）的全部货品及其规格
        /// </summary>
        public void DeleteTrueProducts(string productIds)
        {
            productIds = NumList(productIds);
            // Removes the products' spec links first, then their true products, both selected by
            // product id.
            DbHelper.ExcuteTransactionSql(new List<string> {
                "DELETE FROM Con_ProductSpec WHERE ProductID IN (" + productIds + ")",
                "DELETE FROM Web_TrueProduct WHERE ProductID IN (" + productIds + ")" });
        }

        /// <summary>
        /// 商品库存改为其货品库存之和（Jet 的 UPDATE 不能带合计子查询，先取和）
        /// </summary>
        public void UpdateProductStorage(string productId)
        {
            productId = NumList(productId);
            // SUM over a product with no true products yields no value, which comes back as an
            // empty string and is written as 0 below.
            string store = DbHelper.ExecuteString("SELECT SUM(Store) FROM Web_TrueProduct WHERE ProductID = " + productId);
            DbHelper.ExecuteNonQuery("UPDATE Web_Product SET Storage = " + (store == "" ? "0" : store) + " WHERE ID = " + productId);
        }

        public DataTable GetIndextrueproduct(string id)
        {
            // Template-tag arguments may arrive wrapped in brackets, so "[12]" becomes "12" before
            // use.
            id = id.Replace("[", "").Replace("]", "");
            // The product's BuyNum is added to every true-product row.
            return DbHelper.ExecuteDataTable("SELECT T.*, P.BuyNum FROM Web_TrueProduct T INNER JOIN Web_Product P ON P.ID = T.ProductID WHERE T.ProductID = " + SqlNumber(id));
        }

        public DataTable GetIndextrueproductdetail(string id)
        {
            id = id.Replace("[", "").Replace("]", "");
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_TrueProduct WHERE ID = " + SqlNumber(id));
        }

        public string GetTrueIdByProductId(string productId)
        {
            // int.Parse throws on a non-numeric productId. The query has no ORDER BY, so when the
            // product has several true products, which ID comes back is not fixed.
            return DbHelper.ExecuteString("SELECT TOP 1 ID FROM Web_TrueProduct WHERE ProductID = " + int.Parse(productId));
        }
        #endregion

        #region 规格与规格值
        public DataTable GetSpecification()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Specification ORDER BY OrderID");
        }

        public int InsertSpecification(Specification info)
        {
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_Specification ([Name], Remark, ShowType, OrderID) VALUES ('" + utils.CheckStr(info.Name) + "', '" + utils.CheckStr(info.Remark) + "', " + info.ShowType + ", " + info.OrderId + ")");
        }

        public int DeleteSpecification(string ids)
        {
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_Specification WHERE ID IN (" + ToSqlIdList(ids) + ")");
        }

        public DataTable GetSpecificationById(string id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Specification WHERE ID = " + ToSqlId(id));
        }

        /// <summary>
        /// 得到排名最大的序号
        /// </summary>
        public DataTable GetSpecificationMaxOrderId()
        {
            // IIF with ISNULL turns the NULL that MAX gives on an empty table into 0.
            return DbHelper.ExecuteDataTable("SELECT IIF(ISNULL(MAX(S.OrderID)), 0, MAX(S.OrderID)) AS orderid FROM Web_Specification S");
        }

        /// <summary>
        /// 得到Id最大的那个序号
        /// </summary>
        public DataTable GetSpecificationMaxId()
        {
            // Same NULL-to-0 handling as above, applied to the largest ID.
            return DbHelper.ExecuteDataTable("SELECT IIF(ISNULL(MAX(S.ID)), 0, MAX(S.ID)) AS ID FROM Web_Specification S");
        }

        public int EditSpecification(Specification info, string id)
        {
            // Returns the affected row count, which is 0 when the id matches no specification.
            return DbHelper.ExecuteNonQuery("UPDATE Web_Specification SET [Name] = '" + utils.CheckStr(info.Name) + "', Remark = '" + utils.CheckStr(info.Remark) + "', ShowType = '" + info.ShowType + "', OrderID = '" + info.OrderId + "' WHERE ID = " + ToSqlId(id));
        }

        public DataTable GetSpecValueBySpecId(string specId)
        {
            // Values are ordered by OrderId, then by ID when orders are equal.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_SpecValue WHERE SpecID = " + NumList(specId) + " ORDER BY OrderId, ID");
        }

        public DataTable GetSpecValueById(string id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_SpecValue WHERE ID = " + NumList(id));
        }

        public DataTable GetSpecValueMaxId(int specId)
        {
            // There is no IIF guard here, so the ID column is NULL when the specification has no
            // values.
            return DbHelper.ExecuteDataTable("SELECT MAX(S.ID) AS ID FROM Web_SpecValue S WHERE S.SpecID = " + specId);
        }

        /// <summary>
        /// 添加规格值（文字已由页面转义）
        /// </summary>
        public void InsertSpecValue(SpecValue info)
        {
            // The SpecValues text is stored in both the Value and the SpecValues columns.
            DbHelper.ExecuteNonQuery("INSERT INTO Web_SpecValue (SpecID, [Value], SpecValues, Src, OrderId) VALUES (" + info.SpecID + ", '" + info.SpecValues + "', '" + info.SpecValues + "', '" + info.Src + "', " + info.OrderId + ")");
        }

        public void EditSpecValue(SpecValue info, string id)
        {
            // Rewrites Value, SpecValues and Src. OrderId keeps its stored value.
            DbHelper.ExecuteNonQuery("UPDATE Web_SpecValue SET [Value] = '" + info.SpecValues + "', SpecValues = '" + info.SpecValues + "', Src = '" + info.Src + "' WHERE ID = " + NumList(id));
        }

        /// <summary>
        /// 删除规格（逗号分隔的规格编号）的全部规格值
        /// </summary>
        public void DeleteSpecValue(string specIds)
        {
            // Takes specification ids, not value ids. DeleteOneSpecValue below removes a single
            // value by its own id.
            DbHelper.ExecuteNonQuery("DELETE FROM Web_SpecValue WHERE SpecID IN (" + NumList(specIds) + ")");
        }

        public void DeleteOneSpecValue(string id)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM Web_SpecValue WHERE ID = " + NumList(id));
        }

        public DataTable GetNameBySpecId(string specValueId)
        {
            // The argument is a spec value id. The join returns that value together with its
            // specification's ID and Name.
            return DbHelper.ExecuteDataTable("SELECT s.ID, s.[Name], [Value], Src FROM Web_SpecValue sv, Web_Specification s WHERE sv.SpecID = s.ID AND sv.ID = " + int.Parse(specValueId));
        }

        public int InsertConProductSpec(ProductSpec info)
        {
            // Each row ties one true product to one spec value of one specification. The value
            // text is copied into Con_ProductSpec alongside SpecValueID.
            return DbHelper.ExecuteNonQuery("INSERT INTO Con_ProductSpec (ProductID, SpecID, TrueProductID, SpecValueID, SpecValue) VALUES ("
                + info.ProductID + "," + info.SpecID + "," + info.TrueProductID + "," + info.SpecValueID + ",'" + EscapeSqlText(info.SpecValue) + "')");
        }

        public DataTable GetConProductSpec(string productId)
        {
            // GROUP BY collapses the link rows of all the product's true products to one row per
            // specification used.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Specification WHERE ID IN (SELECT SpecID FROM Con_ProductSpec WHERE ProductID = " + int.Parse(productId) + " GROUP BY SpecID)");
        }

        public DataTable GetConProductSpecValue(string productId, string specid)
        {
            // Lists each distinct spec value the product uses under one specification, with the
            // Src taken from Web_SpecValue.
            return DbHelper.ExecuteDataTable("SELECT SpecValueID, SpecValue, Src FROM Con_ProductSpec s, Web_SpecValue sv WHERE s.SpecValueID = sv.ID AND ProductID = " + int.Parse(productId)
                + " AND s.SpecID = " + int.Parse(specid) + " GROUP BY SpecValueID, SpecValue, Src");
        }

        public int InsertConSpecImg(SpecValueImg info)
        {
            return DbHelper.ExecuteNonQuery("INSERT INTO Con_SpecValueImg (ProductImgID, SpecValueID, ProductID) VALUES (" + info.ProductImgID + "," + info.SpecValueID + "," + info.ProductID + ")");
        }

        public DataTable GetConSpecImg(string productId, string specValueId)
        {
            // Joins the link rows to Web_ProductImg so each result carries the image Src.
            return DbHelper.ExecuteDataTable("SELECT c.*, p.Src FROM Con_SpecValueImg c, Web_ProductImg p WHERE c.ProductImgID = p.ID AND c.ProductID = " + int.Parse(productId) + " AND SpecValueID = " + int.Parse(specValueId));
        }

        public int DeleteConSpecImg(string productId)
        {
            // Removes all spec-image links of the product and returns the number removed.
            return DbHelper.ExecuteNonQuery("DELETE FROM Con_SpecValueImg WHERE ProductID = " + int.Parse(productId));
        }
        #endregion

        #region 会员价
        public int InsertPrice(Price info)
        {
            // Price, GroupID and ProductID are written as quoted text, while TrueProductID is
            // written bare.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_Price (Price, GroupID, ProductID, TrueProductID) VALUES ('"
                + EscapeSqlText(info._Price) + "','" + EscapeSqlText(info.GroupID) + "','" + EscapeSqlText(info.ProductID) + "'," + info.TrueProductID + ")");
        }

        public int DeletePriceByProductId(string productId)
        {
            // Takes a comma-separated list and removes every member price of those products,
            // across all their true products.
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_Price WHERE ProductID IN (" + NumList(productId) + ")");
        }

        /// <summary>
        /// 各会员组及其在此商品上的价格（没有时为空串）
        /// </summary>
        public DataTable GetPriceByProductId(string productId)
        {
            // The LEFT JOIN lists every user group. Groups without a price get "", and c.Price &
            // '' turns stored prices into text, so the column is a string either way. Prices are
            // matched by ProductID alone, so a group with rows for several true products appears
            // once per such row.
            return DbHelper.ExecuteDataTable("SELECT p.*, IIF(ISNULL(c.Price), '', c.Price & '') AS price FROM Web_UserGroup p LEFT JOIN (SELECT GroupID, Price FROM Web_Price WHERE ProductID = "
                + int.Parse(productId) + ") c ON c.GroupID = p.ID");
        }

        public DataTable GetPriceByTrueProductID(string productId, string trueProductId)
        {
            // int.Parse on either argument throws FormatException on non-numeric text.
            return DbHelper.ExecuteDataTable("SELECT GroupID, Price FROM Web_Price WHERE ProductID = " + int.Parse(productId) + " AND TrueProductID = " + int.Parse(trueProductId));
        }

        public DataTable GetIndexProductPrice(string productid, string trueProductId, string groupid)
        {
            // An empty table means no member price is stored for that group on that true product.
            return DbHelper.ExecuteDataTable("SELECT Price FROM Web_Price WHERE ProductID = " + SqlNumber(productid) + " AND TrueProductID = " + int.Parse(trueProductId) + " AND GroupID = " + SqlNumber(groupid));
        }
        #endregion

        #region 配件、关联商品、关联文章
        /// <summary>
        /// 商品的配件；name、value 两列空着，由页面填写
        /// </summary>
        public DataTable GetFittingByProductId(string productId)
        {
            // Jet needs the first join in parentheses to chain a second one. Both are LEFT JOINs,
            // so a fitting whose product or type row is missing still appears with null names. The
            // blank name and value columns are added for the page to fill.
            string sql = "SELECT F.FittingID, F.FittingTypeID, F.Price, F.IsNeed, P.[Name] AS productname, T.[Name] AS typename, '' AS [name], '' AS [value]"
                + " FROM (Web_Fitting F LEFT JOIN Web_Product P ON P.ID = F.FittingID) LEFT JOIN Web_FittingType T ON T.ID = F.FittingTypeID"
                + " WHERE F.ProductID = " + NumList(productId) + " ORDER BY F.OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        public void DeleteFittingByProductId(string productId)
        {
            // Removes every fitting of the product. InsertProductFitting adds rows back one at a
            // time.
            DbHelper.ExecuteNonQuery("DELETE FROM Web_Fitting WHERE ProductID = " + NumList(productId));
        }

        public void InsertProductFitting(Fitting info)
        {
            // All values are written unquoted, with Price formatted through Dec.
            DbHelper.ExecuteNonQuery("INSERT INTO Web_Fitting (ProductID, FittingID, FittingTypeID, Price, IsNeed, OrderID) VALUES (" + info.ProductID + ", " + info.FittingID + ", "
                + info.FittingTypeID + ", " + Dec(info.Price) + ", " + info.IsNeed + ", " + info.OrderID + ")");
        }

        public DataTable GetProductLinkByProductId(string productId)
        {
            // The LEFT JOIN keeps links whose target product no longer exists, with productname
            // null.
            string sql = "SELECT L.LinkTo, L.IsSingle, P.[Name] AS productname, '' AS [name], '' AS [value] FROM web_productlink L LEFT JOIN Web_Product P ON P.ID = L.LinkTo"
                + " WHERE L.ProductID = " + NumList(productId) + " ORDER BY L.OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        public void DeleteProductLinkByProductId(string productId)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM web_productlink WHERE ProductID = " + NumList(productId));
        }

        public void InsertProductLink(ProductLink info)
        {
            DbHelper.ExecuteNonQuery("INSERT INTO web_productlink (ProductID, LinkTo, IsSingle, OrderID) VALUES (" + info.ProductID + ", " + info.LinkTo + ", " + info.IsSingle + ", " + info.OrderID + ")");
        }

        public DataTable GetProductArticleByProductId(string productId)
        {
            // Same shape as the fitting and link queries: id, display title and two blank columns,
            // ordered by OrderID.
            string sql = "SELECT PA.ArticleID AS articleid, A.Title AS articlename, '' AS [name], '' AS [value] FROM Web_ProductArticle PA LEFT JOIN Web_Article A ON A.ID = PA.ArticleID"
                + " WHERE PA.ProductID = " + NumList(productId) + " ORDER BY PA.OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        public void DeleteProductArticleByProductId(string productId)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductArticle WHERE ProductID = " + NumList(productId));
        }

        public void InsertProductArticle(ProductArticle info)
        {
            DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductArticle (ProductID, ArticleID, OrderID) VALUES (" + info.ProductID + ", " + info.ArticleID + ", " + info.OrderID + ")");
        }

        /// <summary>
        /// 按标题和文章分类（含下级）搜文章
        /// </summary>
        public DataTable GetArticleSearch(string title, string categoryid)
        {
            // An empty title gives LIKE '%%', which matches every article with a non-null title.
            string sql = "SELECT ID, Title FROM Web_Article WHERE Title LIKE '%" + EscapeSqlText(title) + "%'";
            // Category matching works as in GetTrueProductSearch, with the id wrapped in commas
            // inside CategoryFamily. An empty categoryid means any category.
            if (categoryid != "")
                sql += " AND (CategoryID = " + NumList(categoryid) + " OR INSTR(CategoryFamily, '," + NumList(categoryid) + ",') > 0)";
            return DbHelper.ExecuteDataTable(sql + " ORDER BY ID DESC");
        }
        #endregion

        #region 商品属性
        public DataTable GetProductValueByProductID(string productId)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_ProductValue WHERE ProductID = " + NumList(productId));
        }

        public void DeleteProductValue(string productId)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductValue WHERE ProductID = " + NumList(productId));
        }

        public void InsertProductValue(ProductValue info)
        {
            DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductValue (ProductID, ValueID, IsSelect) VALUES (" + info.ProductID + ", " + info.ValueID + ", " + info.IsSelect + ")");
        }

        public DataTable GetPropertyByProductId(string productId)
        {
            // Properties come back in ID order.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_ProductProperty WHERE ProductID = " + NumList(productId) + " ORDER BY ID");
        }

        public int InsertPropertyByProductId(ProductProperty info)
        {
            // Returns the affected row count.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductProperty (ProductID, [Name], [Value], IsInOrder) VALUES (" + info.ProductID + ", '" + EscapeSqlText(info.Name) + "', '" + EscapeSqlText(info.Value) + "', " + info.IsInOrder + ")");
        }

        /// <summary>
        /// 添加商品时保存页面暂存的自定义属性（Name、Value 两列）
        /// </summary>
        public void InsertPropertyByProductId(DataTable dt, string productId)
        {
            // A null table is ignored, and a table with no rows inserts nothing.
            if (dt == null)
                return;
            foreach (DataRow dr in dt.Rows)
            {
                ProductProperty pp = new ProductProperty();
                // Parsed again for every row. A productId that is not a single number makes
                // int.Parse throw on the first row.
                pp.ProductID = int.Parse(NumList(productId));
                pp.Name = dr["Name"].ToString();
                // Only Name and Value are copied from the row. IsInOrder keeps whatever default
                // ProductProperty gives it.
                pp.Value = dr["Value"].ToString();
                // Each row is inserted by its own statement, so an exception part way leaves the
                // earlier rows written.
                InsertPropertyByProductId(pp);
            }
        }

        public int EditPropertyByProductId(ProductProperty info, string id)
        {
            // Returns the affected row count for the one property id.
            return DbHelper.ExecuteNonQuery("UPDATE Web_ProductProperty SET [Name] = '" + EscapeSqlText(info.Name) + "', [Value] = '" + EscapeSqlText(info.Value) + "', IsInOrder = " + info.IsInOrder + " WHERE ID = " + NumList(id));
        }
        #endregion
    }
}
