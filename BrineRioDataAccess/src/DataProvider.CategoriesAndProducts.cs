/*
 * Builds Jet SQL text for the category tree, product and fitting types, products and product
 * images, runs it through DbHelper, and returns DataTables, row counts, strings or nothing. Every
 * numeric id list is passed through NumList before it is spliced into an IN or = clause, so text
 * with no integers becomes "0". Inserts that need the new key go through InsertAndGetId, which
 * runs the INSERT and SELECT @@IDENTITY on one open connection. Category writes call
 * SetCategoryFamily first so Level and Family follow HeadID, and product insert and edit share one
 * column list from ProductColumns. Several-statement deletes, reorders and image reassignments are
 * built as lists for DbHelper.ExcuteTransactionSql.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Common;
using BrineRio.Entity;

namespace BrineRio.Data.Access
{
    /// <summary>
    /// 商品分类、类型、商品及后台商品编辑所用数据（Jet SQL）
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region Jet 共用
        /// <summary>
        /// 逗号分隔的编号串只留整数项，没有时为 "0"：" 3,a,5," 变为 "3,5"
        /// </summary>
        private static string NumList(string ids)
        {
            // Keeps the integer items in their original order; duplicates are kept, so "3,3" stays
            // "3,3".
            List<string> list = new List<string>();
            // A null list becomes "", whose Split yields a single empty item that fails to parse,
            // which leads to the "0" result.
            foreach (string item in (ids ?? "").Split(','))
            {
                long n;
                // NumberStyles.Integer allows surrounding spaces and a leading sign, so " -4 "
                // survives as "-4"; items too large for a long fail to parse and are dropped;
                // re-formatting turns "007" into "7".
                if (long.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                    list.Add(n.ToString(CultureInfo.InvariantCulture));
            }
            // Returning "0" means an IN (...) list or an "= " comparison never gets an empty
            // operand.
            return list.Count == 0 ? "0" : string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 金额、重量等写入 SQL 的数值
        /// </summary>
        private static string Dec(decimal value)
        {
            // Invariant culture always gives "." as the decimal point, so 12.5 is written "12.5"
            // even under a culture that would write "12,5" and split one value into two in a
            // VALUES list.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 购物车 guid 列（Jet 的 GUID 类型）的字面值 {....}
        /// </summary>
        private static string CartGuid(string guid)
        {
            Guid g;
            // If parsing fails, g keeps the default Guid value, so the result still has the braced
            // form the GUID column literal needs.
            Guid.TryParse((guid ?? "").Trim(), out g);
            // Guid.ToString() with no format gives the hyphenated 36-character form, wrapped here
            // in braces.
            return "{" + g.ToString() + "}";
        }

        /// <summary>
        /// 分页条件：outerKey 在按 key 倒序的第 pageIndex 页里（Jet 不认 TOP 0，第一页不加 NOT IN）
        /// </summary>
        private static string PageIn(string outerKey, string key, string from, string where, int pageIndex, int pageSize)
        {
            // The where text is appended after "WHERE 1=1 ", so it must be empty or begin with "
            // AND ".
            string sql = " AND " + outerKey + " IN (SELECT TOP " + pageSize + " " + key + " FROM " + from + " WHERE 1=1 " + where;
            // Example: pageIndex 3 and pageSize 10 excludes the top 20 keys and takes the next 10,
            // i.e. the 21st to 30th keys in descending order; pageIndex 1 or below skips the
            // exclusion.
            if (pageIndex > 1)
                sql += " AND " + key + " NOT IN (SELECT TOP " + ((pageIndex - 1) * pageSize) + " " + key + " FROM " + from + " WHERE 1=1 " + where + " ORDER BY " + key + " DESC)";
            return sql + " ORDER BY " + key + " DESC)";
        }

        /// <summary>
        /// 插入一行并在同一连接上读回自增编号（Jet 的 @@IDENTITY 只对本连接有效）
        /// </summary>
        private static DataTable InsertAndGetId(string sql, string column)
        {
            // Uses the default database from the Enterprise Library configuration rather than
            // going through DbHelper, so it can hold its own connection open for both statements.
            Database db = DatabaseFactory.CreateDatabase();
            using (DbConnection conn = db.CreateConnection())
            {
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                // The same command object is reused for the identity query, keeping both
                // statements on the connection that did the insert.
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                // The alias names the single result column, e.g. "id" for categories and
                // "ProductId" for products, so callers read the new key by that name.
                cmd.CommandText = "SELECT @@IDENTITY AS " + column;
                DataTable dt = new DataTable();
                // The reader is loaded fully into the table before the connection is disposed, so
                // the returned one-row table stays usable.
                using (DbDataReader reader = cmd.ExecuteReader())
                    dt.Load(reader);
                return dt;
            }
        }
        #endregion

        #region 商品分类
        public DataTable GetCategoryAll()
        {
            // Higher OrderID comes first; MoveData's "up" swaps with the nearest larger orderid,
            // which matches this descending display.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Category ORDER BY OrderID DESC, ID DESC");
        }

        /// <summary>
        /// 按编号取分类，编号可为逗号分隔的多个
        /// </summary>
        public DataTable GetCategoryById(string id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Category WHERE ID IN (" + NumList(id) + ") ORDER BY OrderID DESC, ID DESC");
        }

        /// <summary>
        /// 下级分类数，"0" 表示末级分类
        /// </summary>
        public string CheckIsLastClass(string id)
        {
            // Counts categories whose HeadID equals the given id; with an id that has no integers
            // it becomes HeadID = 0, counting the top-level categories.
            return DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Category WHERE HeadID = " + NumList(id));
        }

        /// <summary>
        /// 分类及其各级上级，按级别从顶级排起
        /// </summary>
        public DataTable GetProductCategory(string id)
        {
            id = NumList(id);
            // Family holds the ancestor ids wrapped in commas, such as ",1,5,".
            string family = DbHelper.ExecuteString("SELECT Family FROM Web_Category WHERE ID = " + id);
            string sql = "SELECT ID, [Name], [Level] FROM Web_Category WHERE ID = " + id
                + " OR INSTR('" + EscapeSqlText(family) + "', ',' & ID & ',') > 0 ORDER BY [Level]";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 由上级分类算出级别和上级串（顶级为 0 级、上级串为空；下级为 ",1,5,"）
        /// </summary>
        private void SetCategoryFamily(Category info)
        {
            // Runs even when HeadID is 0; that case and a HeadID with no matching row are both
            // treated as top level.
            DataTable dt = DbHelper.ExecuteDataTable("SELECT Family, [Level] FROM Web_Category WHERE ID = " + info.HeadID);
            if (info.HeadID == 0 || dt.Rows.Count == 0)
            {
                // Resetting HeadID means a parent id that no longer exists is stored as 0 rather
                // than as a dangling reference.
                info.HeadID = 0;
                info.Level = 0;
                info.Family = "";
            }
            else
            {
                string family = dt.Rows[0]["Family"].ToString();
                // Example: a parent 5 whose Family is ",1," gives ",1,5,"; a top-level parent 1
                // with empty Family gives "," + "1" + "," = ",1,".
                info.Family = (family.Length == 0 ? "," : family) + info.HeadID + ",";
                // One level below the parent, so a child of a level-1 category gets level 2.
                info.Level = Convert.ToInt32(dt.Rows[0]["Level"]) + 1;
            }
        }

        /// <summary>
        /// 添加分类，返回新分类编号（id 列）
        /// </summary>
        public DataTable InsertCategory(Category info)
        {
            // Must run before the SQL is built, because it overwrites HeadID, Level and Family on
            // info, and those values go into the INSERT.
            SetCategoryFamily(info);
            string sql = "INSERT INTO Web_Category ([Name], HeadID, [Level], Family, OrderID, TypeID, IsShow, SrcList, SrcDetail, Keywords, Description, Title) VALUES ('"
                + info.Name + "', " + info.HeadID + ", " + info.Level + ", '" + info.Family + "', " + info.OrderID + ", " + info.TypeID + ", " + info.IsShow + ", '"
                + info.SrcList + "', '" + info.SrcDetail + "', '" + info.Keywords + "', '" + info.Description + "', '" + info.Title + "')";
            return InsertAndGetId(sql, "id");
        }

        public int EditCategory(Category info, string id)
        {
            // Recomputes Level and Family for this row from its new HeadID before the UPDATE text
            // reads them.
            SetCategoryFamily(info);
            string sql = "UPDATE Web_Category SET [Name] = '" + info.Name + "', HeadID = " + info.HeadID + ", [Level] = " + info.Level + ", Family = '" + info.Family
                + "', OrderID = " + info.OrderID + ", TypeID = " + info.TypeID + ", IsShow = " + info.IsShow + ", SrcList = '" + info.SrcList + "', SrcDetail = '" + info.SrcDetail
                + "', Keywords = '" + info.Keywords + "', Description = '" + info.Description + "', Title = '" + info.Title + "' WHERE ID = " + NumList(id);
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 商品类型与配件类型
        public DataTable GetProductType()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_ProductType ORDER BY OrderID, ID");
        }

        public void DeleteProductType(string ids)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductType WHERE ID IN (" + NumList(ids) + ")");
        }

        public int InsertProductType(ProductType info)
        {
            // OleDb 按位置取参数
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductType ([Name], OrderID) VALUES (?, ?)",
                new System.Data.OleDb.OleDbParameter("@Name", info.Name), new System.Data.OleDb.OleDbParameter("@OrderID", info.OrderId));
        }

        public int EditProductType(ProductType info, string id)
        {
            // Only the name is changed here; OrderID keeps its stored value.
            return DbHelper.ExecuteNonQuery("UPDATE Web_ProductType SET [Name] = ? WHERE ID = " + NumList(id),
                new System.Data.OleDb.OleDbParameter("@Name", info.Name));
        }

        public DataTable GetFittingTypeById(string id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_FittingType WHERE ID = " + NumList(id));
        }

        /// <summary>
        /// 按商品类型取配件类型，类型为空时取全部
        /// </summary>
        public DataTable GetFittingTypeByTypeId(string typeid)
        {
            string sql = "SELECT * FROM Web_FittingType";
            // Null or "" returns every fitting type; a non-numeric value such as "x" becomes
            // TypeID = 0.
            if (!string.IsNullOrEmpty(typeid))
                sql += " WHERE TypeID = " + NumList(typeid);
            return DbHelper.ExecuteDataTable(sql + " ORDER BY ID DESC");
        }

        public int InsertFittingType(FittingType info)
        {
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_FittingType ([Name], TypeID, IsSingle) VALUES ('" + info.Name + "', " + info.TypeID + ", " + info.IsSingle + ")");
        }

        public int EditFittingType(FittingType info, string id)
        {
            return DbHelper.ExecuteNonQuery("UPDATE Web_FittingType SET [Name] = '" + info.Name + "', TypeID = " + info.TypeID + ", IsSingle = " + info.IsSingle + " WHERE ID = " + NumList(id));
        }
        #endregion

        #region 商品
        /// <summary>
        /// 按编号取商品，编号可为逗号分隔的多个
        /// </summary>
        public DataTable GetProductByID(string id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Product WHERE ID IN (" + NumList(id) + ")");
        }

        /// <summary>
        /// 商品的各列（文字已由页面转义），插入与修改共用
        /// </summary>
        private static string[,] ProductColumns(Product p)
        {
            // Each row is { column name, SQL literal }; InsertProduct and EditProduct both walk
            // this array, so adding a row here changes both statements. Decimals go through Dec
            // for an invariant decimal point; other numbers use ToString.
            return new string[,] {
                { "Name", "'" + p.Name + "'" }, { "ShortName", "'" + p.ShortName + "'" }, { "Number", "'" + p.Number + "'" },
                { "CategoryID", p.CategoryID.ToString() }, { "CategoryFamily", "'" + p.CategoryFamily + "'" }, { "CategoryName", "'" + p.CategoryName + "'" },
                { "CategoryExtend", "'" + p.CategoryExtend + "'" }, { "BrandID", p.BrandID.ToString() }, { "BrandName", "'" + p.BrandName + "'" },
                { "TypeID", p.TypeID.ToString() }, { "MarketPrice", Dec(p.MarketPrice) }, { "MemberPrice", Dec(p.MemberPrice) },
                { "CostPrice", Dec(p.CostPrice) }, { "PresentPrice", Dec(p.PresentPrice) }, { "NeedPrice", Dec(p.NeedPrice) },
                { "Weight", Dec(p.Weight) }, { "Storage", p.Storage.ToString() }, { "Unit", "'" + p.Unit + "'" },
                { "AlertCount", p.AlertCount.ToString() }, { "IsAlert", p.IsAlert.ToString() }, { "OrderID", p.OrderID.ToString() },
                { "HitCount", p.HitCount.ToString() }, { "Score", p.Score.ToString() }, { "ChangeScore", p.ChangeScore.ToString() },
                { "BuyNum", p.BuyNum.ToString() }, { "ShortContent", "'" + p.ShortContent + "'" }, { "Content", "'" + p.Content + "'" },
                { "SrcDetail", "'" + EscapeSqlText(p.SrcDetail) + "'" }, { "SrcList", "'" + EscapeSqlText(p.SrcList) + "'" },
                { "SeoTitle", "'" + p.SeoTitle + "'" }, { "SeoKeywords", "'" + p.SeoKeywords + "'" }, { "SeoDescription", "'" + p.SeoDescription + "'" },
                { "VideoUrl", "'" + p.VideoUrl + "'" }, { "VideoName", "'" + p.VideoName + "'" }, { "VideoWidth", p.VideoWidth.ToString() },
                { "VideoHeight", p.VideoHeight.ToString() }, { "Tags", "'" + p.Tags + "'" }, { "IsOnSale", p.IsOnSale.ToString() },
                { "IsRecommond", p.IsRecommond.ToString() }, { "IsNew", p.IsNew.ToString() }, { "IsHot", p.IsHot.ToString() },
                { "IsSpecialOffer", p.IsSpecialOffer.ToString() }, { "IsVirtual", p.IsVirtual.ToString() }, { "IsChanged", p.IsChanged.ToString() },
                { "IsChangedBuy", p.IsChangedBuy.ToString() }, { "IsPresent", p.IsPresent.ToString() }, { "IsAutoCount", p.IsAutoCount.ToString() },
                { "Provider", "'" + EscapeSqlText(p.Provider) + "'" }, { "Remark", "'" + EscapeSqlText(p.Remark) + "'" }, { "SearchKey", "'" + EscapeSqlText(p.SearchKey) + "'" },
                { "Extend", "'" + EscapeSqlText(p.Extend) + "'" }, { "ShopID", p.ShopID.ToString() }
            };
        }

        /// <summary>
        /// 添加商品，返回新商品编号（ProductId 列）
        /// </summary>
        public DataTable InsertProduct(Product info)
        {
            string[,] cols = ProductColumns(info);
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            // Each pass leaves a trailing ", " on both builders, which the fixed columns that
            // follow continue.
            for (int i = 0; i < cols.GetLength(0); i++)
            {
                names.Append("[" + cols[i, 0] + "], ");
                values.Append(cols[i, 1] + ", ");
            }
            // Counters and review figures start at 0, and Date and ModifyDate both take the
            // database's Now().
            string sql = "INSERT INTO Web_Product (" + names + "IsDel, BuyCount, CollectCount, ReviewCount, GoodReview, BadReview, GoodPercent, StarCount, [Date], ModifyDate, [GUID]) VALUES ("
                + values + "0, 0, 0, 0, 0, 0, 0, 0, Now(), Now(), '" + info.GUID.ToString() + "')";
            // The new key is read back as the ProductId column of a one-row table.
            return InsertAndGetId(sql, "ProductId");
        }

        public int EditProduct(Product info, string id)
        {
            string[,] cols = ProductColumns(info);
            StringBuilder sets = new StringBuilder();
            // The trailing ", " left by the last pair is closed by the ModifyDate assignment;
            // IsDel, counters, Date and GUID are not touched on edit.
            for (int i = 0; i < cols.GetLength(0); i++)
                sets.Append("[" + cols[i, 0] + "] = " + cols[i, 1] + ", ");
            return DbHelper.ExecuteNonQuery("UPDATE Web_Product SET " + sets + "ModifyDate = Now() WHERE ID = " + NumList(id));
        }

        /// <summary>
        /// 删除商品及其价格、属性、图片、配件、关联和规格记录（货品由 DeleteTrueProducts 删）
        /// </summary>
        public void DeleteProduct(string ids)
        {
            ids = NumList(ids);
            List<string> sqls = new List<string>();
            // Rows in these tables are matched by ProductID and deleted before the product row
            // itself, all in one list of statements.
            foreach (string table in new string[] { "Web_Price", "Web_ProductValue", "Web_ProductProperty", "Web_ProductImg", "Web_Fitting", "web_productlink", "Web_ProductArticle", "Con_ProductSpec", "Con_SpecValueImg" })
                sqls.Add("DELETE FROM " + table + " WHERE ProductID IN (" + ids + ")");
            sqls.Add("DELETE FROM Web_Product WHERE ID IN (" + ids + ")");
            DbHelper.ExcuteTransactionSql(sqls);
        }

        /// <summary>
        /// 设置商品的某个属性（如 IsHot、ChangeScore）
        /// </summary>
        public void UpdateProductPropertyByID(string ids, string value, string field)
        {
            // The value is always written as a quoted text literal, e.g. field IsHot and value "1"
            // give [IsHot] = '1'.
            DbHelper.ExecuteNonQuery("UPDATE Web_Product SET [" + SqlColumn(field) + "] = '" + EscapeSqlText(value) + "' WHERE ID IN (" + NumList(ids) + ")");
        }

        /// <summary>
        /// 批量修改：setSql 为页面拼好的 "列='值',..."；无规格商品的默认货品随之取商品的销售价、市场价、重量（同 UpdateTrueProduct）
        /// </summary>
        public void EditProductByMulti(string setSql, string ids)
        {
            // The two statements must run in this order: the second copies MemberPrice,
            // MarketPrice and Weight from the product rows as updated by the first.
            DbHelper.ExecuteNonQuery("UPDATE Web_Product SET " + setSql + " WHERE ID IN (" + NumList(ids) + ")");
            // Only true products with a null or empty PdtSpec are updated, so true products of
            // products with specifications keep their own prices.
            DbHelper.ExecuteNonQuery("UPDATE Web_TrueProduct AS T INNER JOIN Web_Product AS P ON P.ID = T.ProductID SET T.Price = P.MemberPrice, T.MarketPrice = P.MarketPrice, T.Weight = P.Weight, T.LastModify = Now() WHERE P.ID IN (" + NumList(ids) + ") AND (T.PdtSpec IS NULL OR T.PdtSpec = '')");
        }

        /// <summary>
        /// 批量修改时取商品：有编号串时按编号，否则按商品编码串（"A1,B2"，已转义）
        /// </summary>
        public DataTable GetProductByMultiEdit(string fieldList, string ids, string numbers, string edittype)
        {
            // ids must not be null, since its Length is read; example: numbers "A1,B2" becomes
            // [Number] IN ('A1','B2').
            string where = ids.Length > 0 ? "ID IN (" + NumList(ids) + ")" : "[Number] IN ('" + numbers.Replace(",", "','") + "')";
            // A trailing comma on the field list is trimmed, so "ID,Name," selects "ID,Name".
            return DbHelper.ExecuteDataTable("SELECT " + fieldList.TrimEnd(',') + " FROM Web_Product WHERE " + where + " ORDER BY OrderID DESC");
        }

        /// <summary>
        /// 以 prefix 开头的商品编码中，前缀之后的最大序号
        /// </summary>
        public string GetProductNumByNumber(string prefix, int length, string id)
        {
            // MID is 1-based, so length + 1 starts right after the prefix; example: prefix "SP",
            // length 2, numbers SP001 and SP017 give "001" and "017", and MAX over the text
            // returns "017".
            string sql = "SELECT MAX(MID([Number], " + (length + 1) + ", 50)) FROM Web_Product WHERE [Number] LIKE '" + EscapeSqlText(prefix) + "%'";
            // An id with no integers gives "0", and no row is excluded; otherwise the given
            // product is left out of the maximum.
            if (NumList(id) != "0")
                sql += " AND ID <> " + NumList(id);
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 商品标签：取各商品 Tags 列中的标签（逗号或空格分隔），去重
        /// </summary>
        public DataTable GetTagsAll()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("id", typeof(int));
            dt.Columns.Add("Name", typeof(string));
            List<string> tags = new List<string>();
            foreach (DataRow dr in DbHelper.ExecuteDataTable("SELECT Tags FROM Web_Product WHERE Tags <> '' ORDER BY ID").Rows)
            {
                // Splits on ASCII comma, full-width comma, space and pipe, dropping empty pieces.
                foreach (string tag in dr[0].ToString().Split(new char[] { ',', '，', ' ', '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Comparison is exact and case-sensitive, so "Tea" and "tea" become two tags.
                    if (!tags.Contains(tag))
                    {
                        tags.Add(tag);
                        // The id is the tag's 1-based order of first appearance, scanning products
                        // by ID; example: rows "a,b" and "b c" give (1,a), (2,b), (3,c).
                        dt.Rows.Add(tags.Count, tag);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 通用：按列取表记录，值可为逗号分隔的多个编号
        /// </summary>
        public DataTable GetTabRecordById(string table, string field, string value)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM " + SqlColumn(table) + " WHERE " + SqlColumn(field) + " IN (" + NumList(value) + ")");
        }

        public void DeleteTabRecordById(string table, string ids)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM " + SqlColumn(table) + " WHERE ID IN (" + NumList(ids) + ")");
        }

        public DataTable GetRecordByTabName(string tabname)
        {
            // The Web_ prefix is added here, so callers pass "Product" to read Web_Product.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_" + SqlColumn(tabname) + " ");
        }

        public DataTable GetProductSearch(string Name, string Number, string Categoryid, string StartPrice, string EndPrice, string IsOnSale, string Brand, string Type, string IsNew, string IsRecommond, string IsSpecialOffer, string IsHot)
        {
            // Forwards to the fourteen-argument overload with its last two arguments empty.
            return GetProductSearch(Name, Number, Categoryid, StartPrice, EndPrice, IsOnSale, Brand, Type, IsNew, IsRecommond, IsSpecialOffer, IsHot, "", "");
        }

        /// <summary>
        /// 同上，IsChanged 不为空时只取积分兑换商品
        /// </summary>
        public DataTable GetProductSearch(string Name, string Number, string Categoryid, string StartPrice, string EndPrice, string IsOnSale, string Brand, string Type, string IsNew, string IsRecommond, string IsSpecialOffer, string IsHot, string IsChanged)
        {
            // Runs the full search first and then filters in memory, so the database query is the
            // same as without IsChanged.
            DataTable dt = GetProductSearch(Name, Number, Categoryid, StartPrice, EndPrice, IsOnSale, Brand, Type, IsNew, IsRecommond, IsSpecialOffer, IsHot, "", "");
            // Only "" skips the filter; a null IsChanged becomes NumList's "0" and keeps rows with
            // IsChanged = 0.
            if (IsChanged == "")
                return dt;
            DataView dv = dt.DefaultView;
            dv.RowFilter = "IsChanged = " + NumList(IsChanged);
            // ToTable copies the rows that pass RowFilter into a new table.
            return dv.ToTable();
        }

        /// <summary>
        /// 产品属性搜索
        /// </summary>
        public DataTable SelectProductproperty(string PropertyName, string sprice, string eprice, string skl, string ekl, string order)
        {
            // Jet requires the nested parentheses when more than two tables are joined.
            string strSql = "SELECT * FROM (web_productvalue Pd INNER JOIN web_propertyvalue Pp ON Pd.ValueID = Pp.ID) INNER JOIN Web_Product P ON P.ID = Pd.ProductID WHERE Pp.[Value] = '" + EscapeSqlText(PropertyName) + "'";
            // Each range bound is added only when given; skl and ekl bound Weight, while sprice
            // and eprice bound MemberPrice.
            if (sprice != "") strSql += " AND MemberPrice >= " + SqlNumber(sprice);
            if (eprice != "") strSql += " AND MemberPrice <= " + SqlNumber(eprice);
            if (skl != "") strSql += " AND Weight >= " + SqlNumber(skl);
            if (ekl != "") strSql += " AND Weight <= " + SqlNumber(ekl);
            // Any order value other than "asc" or "desc" leaves the result unordered.
            if (order == "asc")
                strSql += " ORDER BY MemberPrice ASC";
            else if (order == "desc")
                strSql += " ORDER BY MemberPrice DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 产品ID搜索
        /// </summary>
        public DataTable SelectProductByID(string ProductID)
        {
            // Returns one row per property value of the product, with the property name and the
            // product's prices, number and weight repeated on each row.
            string strSql = "SELECT Pp.[Value], Pd.ProductID, Pt.[Name], Pds.MemberPrice, Pds.MarketPrice, Pds.[Number], Pds.Weight FROM ((web_productvalue Pd"
                + " INNER JOIN web_propertyvalue Pp ON Pd.ValueID = Pp.ID) INNER JOIN web_property Pt ON Pp.PropertyID = Pt.ID)"
                + " INNER JOIN web_product Pds ON Pd.ProductID = Pds.ID WHERE Pd.ProductID = " + SqlNumber(ProductID);
            return DbHelper.ExecuteDataTable(strSql);
        }

        public DataTable GetProductChangeScore(string id, string giud, string username)
        {
            // Joins the product to its cart lines for this cart guid and user; CountScore is the
            // quantity in the cart, and only IsChanged = 1 products are returned.
            string strSql = "SELECT P.*, C.[Count] AS CountScore FROM Web_Product P INNER JOIN Web_Cart C ON P.ID = C.ProductID WHERE IsChanged = 1 AND P.ID IN (" + NumList(id)
                + ") AND C.[guid] = " + CartGuid(giud) + " AND C.UserName = '" + EscapeSqlText(username) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 排序：与相邻记录交换 orderid（direction 为 up 或 down）
        /// </summary>
        public int MoveData(string id, string direction, string tablename, string where)
        {
            // 1 is returned only for an unknown direction; 0 is returned even when no neighbour
            // exists and nothing is swapped.
            if (direction != "up" && direction != "down")
                return 1;
            id = SqlNumber(id);
            string orderid = DbHelper.ExecuteString("SELECT orderid FROM " + tablename + " WHERE " + where + " AND id = " + id);
            // Example: rows A orderid 3, B 5, C 8; moving B up finds C (smallest orderid above 5),
            // so B gets 8 and C gets 5. A neighbour with an equal orderid is neither above nor
            // below and is skipped.
            string sql = direction == "up"
                ? "SELECT TOP 1 * FROM " + tablename + " WHERE " + where + " AND orderid > " + orderid + " ORDER BY orderid ASC"
                : "SELECT TOP 1 * FROM " + tablename + " WHERE " + where + " AND orderid < " + orderid + " ORDER BY orderid DESC";
            // tablename and where are spliced in as given, so where must be a full condition such
            // as "1=1".
            DataTable dtExint = DbHelper.ExecuteDataTable(sql);
            if (dtExint.Rows.Count != 0)
            {
                List<string> sqls = new List<string>();
                // The two swapped updates go in one list, so both rows change together.
                sqls.Add("UPDATE " + tablename + " SET orderid = " + dtExint.Rows[0]["orderid"] + " WHERE id = " + id);
                sqls.Add("UPDATE " + tablename + " SET orderid = " + orderid + " WHERE id = " + dtExint.Rows[0]["id"]);
                DbHelper.ExcuteTransactionSql(sqls);
            }
            return 0;
        }
        #endregion

        #region 商品图片
        public DataTable GetProductImgSrcList(string ids)
        {
            return DbHelper.ExecuteDataTable("SELECT Src FROM Web_ProductImg WHERE ProductID IN (" + NumList(ids) + ")");
        }

        public DataTable GetMultiPic(int productId)
        {
            // Ordered by OrderID as set by InsertMultiPic, with ID breaking ties.
            return DbHelper.ExecuteDataTable("SELECT ID, Src, IsDefault FROM Web_ProductImg WHERE ProductID = " + productId + " ORDER BY OrderID, ID");
        }

        /// <summary>
        /// 把图片（图片选择框已插入，商品号为 0）归到商品下，按提交顺序排
        /// </summary>
        public void InsertMultiPic(int productId, string imgIds)
        {
            List<string> sqls = new List<string>();
            // The images must already exist, as rows with product 0; this only reassigns them.
            string[] ids = NumList(imgIds).Split(',');
            for (int i = 0; i < ids.Length; i++)
                sqls.Add("UPDATE Web_ProductImg SET ProductID = " + productId + ", OrderID = " + i + " WHERE ID = " + ids[i]);
            DbHelper.ExcuteTransactionSql(sqls);
        }

        /// <summary>
        /// 删掉商品中不在列表里的图片，再把列表中的图片归到商品下
        /// </summary>
        public void UpdateMultiPic(int productId, string imgIds)
        {
            // Delete runs before reassigning; an empty or non-numeric list becomes NOT IN (0),
            // removing every image of the product whose ID is not 0.
            DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductImg WHERE ProductID = " + productId + " AND ID NOT IN (" + NumList(imgIds) + ")");
            InsertMultiPic(productId, imgIds);
        }

        public void SetProductDefaultPic(int productId, int imgId)
        {
            // One statement sets 1 on the chosen image and 0 on every other image of the product;
            // an imgId that isn't among them leaves all at 0.
            DbHelper.ExecuteNonQuery("UPDATE Web_ProductImg SET IsDefault = IIF(ID = " + imgId + ", 1, 0) WHERE ProductID = " + productId);
        }

        /// <summary>
        /// 默认图片：{ 编号, 路径 }，没有时为空数组
        /// </summary>
        public string[] GetProductDefaultPic(int productId)
        {
            // TOP 1 returns at most one row even if several images are flagged, and with no ORDER
            // BY which one is not fixed.
            DataTable dt = DbHelper.ExecuteDataTable("SELECT TOP 1 ID, Src FROM Web_ProductImg WHERE ProductID = " + productId + " AND IsDefault = 1");
            if (dt.Rows.Count == 0)
                return new string[0];
            return new string[] { dt.Rows[0]["ID"].ToString(), dt.Rows[0]["Src"].ToString() };
        }
        #endregion
    }
}
