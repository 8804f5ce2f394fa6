/*
 * Builds and runs the SQL Server statements behind the back-office product editor. It covers
 * categories with their level and ancestor chain, product and fitting types, products and their
 * images, per-spec items in Web_TrueProduct, spec values, and each product's fittings, links,
 * articles, values and custom properties. Most incoming id strings pass through NumList, and
 * caller-supplied table or column names pass through SqlName. Product and spec-item writes build
 * their insert and update statements from one shared column/value list, so the two stay aligned.
 * Category saves call SetCategoryFamily first, which rewrites HeadID, Level and Family on the
 * object passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using BrineRio.Common;
using BrineRio.Entity;

namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// 商品、分类、货品、规格值及商品关联数据（后台商品编辑页所用）
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region SQL值处理
        /// <summary>
        /// 逗号分隔的编号串只留整数项，没有时为 "0"：" 3,a,5," 变为 "3,5"
        /// </summary>
        private static string NumList(string ids)
        {
            // Each comma-separated token is trimmed and parsed as a long, then written back in
            // invariant form, so "007" becomes "7" and "+5" becomes "5". Tokens that fail to parse
            // are dropped, including empty ones from doubled or trailing commas. Duplicates are
            // kept, so "3,3" stays "3,3".
            List<string> list = new List<string>();
            foreach (string item in (ids ?? "").Split(','))
            {
                long n;
                if (long.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                    list.Add(n.ToString(CultureInfo.InvariantCulture));
            }
            // The "0" fallback keeps "IN (...)" and "= ..." syntactically valid when the input is
            // null, empty or all invalid. Such queries then match only rows whose column equals 0.
            return list.Count == 0 ? "0" : string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 金额、重量等写入 SQL 的数值
        /// </summary>
        private static string Dec(decimal value)
        {
            // Invariant culture always writes '.' as the decimal separator, so 12.5 stays "12.5"
            // even under a culture that would print "12,5".
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 表名、列名只允许字母、数字和下划线
        /// </summary>
        private static string SqlName(string name)
        {
            // The first character must be a letter or underscore and the rest letters, digits or
            // underscores. "Web_Product" passes, while null, "", "dbo.Web_Product" or "a b" throw
            // ArgumentException. Because ']' cannot pass the pattern, the bracket quoting added
            // below cannot be closed early.
            if (name == null || !Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$"))
                throw new ArgumentException("Invalid name.", "name");
            return "[" + name + "]";
        }
        #endregion

        #region 商品分类
        public virtual DataTable GetCategoryAll()
        {
            // Highest OrderID comes first; among equal OrderID values the newest ID wins.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Category ORDER BY OrderID DESC, ID DESC");
        }

        /// <summary>
        /// 按编号取分类，编号可为逗号分隔的多个
        /// </summary>
        public virtual DataTable GetCategoryById(string id)
        {
            // Several ids select several rows, e.g. "3,x,5" becomes IN (3,5).
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Category WHERE ID IN (" + NumList(id) + ") ORDER BY OrderID DESC, ID DESC");
        }

        /// <summary>
        /// 下级分类数，"0" 表示末级分类
        /// </summary>
        public virtual string CheckIsLastClass(string id)
        {
            // The count comes back as a string, so callers compare it with "0" rather than with a
            // number.
            return DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Category WHERE HeadID = " + NumList(id));
        }

        /// <summary>
        /// 分类及其各级上级，按级别从顶级排起
        /// </summary>
        public virtual DataTable GetProductCategory(string id)
        {
            // The id is normalised once because it is spliced into the query twice.
            id = NumList(id);
            // Family stores the ancestors as ",1,5,", and each row's ID is wrapped as ",5," before
            // CHARINDEX, so 5 never matches inside 15. For category 9 with Family ",1,5," the rows
            // are 1, 5 and 9, ordered by Level 0, 1, 2. A NULL Family becomes '' and matches
            // nothing, which leaves only the category itself.
            string sql = "SELECT ID, [Name], [Level] FROM Web_Category WHERE ID = " + id
                + " OR CHARINDEX(',' + CAST(ID AS varchar) + ',', ISNULL((SELECT Family FROM Web_Category WHERE ID = " + id + "), '')) > 0 ORDER BY [Level]";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 由上级分类算出级别和上级串（顶级为 0 级、上级串为空；下级为 ",1,5,"）
        /// </summary>
        private void SetCategoryFamily(Category info)
        {
            // The lookup runs even for a top-level category; its result is then ignored by the
            // branch below.
            DataTable dt = DbHelper.ExecuteDataTable("SELECT Family, [Level] FROM Web_Category WHERE ID = " + info.HeadID);
            // A parent id of 0, or one with no row, turns the category into a top-level one. The
            // caller's HeadID is reset to 0 as well.
            if (info.HeadID == 0 || dt.Rows.Count == 0)
            {
                info.HeadID = 0;
                info.Level = 0;
                info.Family = "";
            }
            else
            {
                string family = dt.Rows[0]["Family"].ToString();
                // A top-level parent 1 with empty Family gives "," + 1 + "," = ",1,". A parent 5
                // with Family ",1," gives ",1,5,". The leading and trailing commas are what the
                // CHARINDEX searches rely on.
                info.Family = (family.Length == 0 ? "," : family) + info.HeadID + ",";
                // The level is one more than the parent's, so a child of a level-1 category is
                // level 2.
                info.Level = Convert.ToInt32(dt.Rows[0]["Level"]) + 1;
            }
        }

        /// <summary>
        /// 添加分类，返回新分类编号（id 列）
        /// </summary>
        public virtual DataTable InsertCategory(Category info)
        {
            // Must run before the SQL is built, since it sets the HeadID, Level and Family that
            // the statement writes.
            SetCategoryFamily(info);
            string sql = "INSERT INTO Web_Category ([Name], HeadID, [Level], Family, OrderID, TypeID, IsShow, SrcList, SrcDetail, Keywords, Description, Title) VALUES ('"
                + info.Name + "', " + info.HeadID + ", " + info.Level + ", '" + info.Family + "', " + info.OrderID + ", " + info.TypeID + ", " + info.IsShow + ", '"
                + info.SrcList + "', '" + info.SrcDetail + "', '" + info.Keywords + "', '" + info.Description + "', '" + info.Title + "')";
            // @@IDENTITY is read in the same batch, so the returned one-row table holds the new
            // category ID in column id.
            sql += " SELECT @@IDENTITY AS id";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Only the row with the given ID is rewritten. The Family and Level stored on its
        /// subcategories are left as they are.
        /// </summary>
        public virtual int EditCategory(Category info, string id)
        {
            // Recomputes Level and Family from the possibly changed HeadID before they are
            // written.
            SetCategoryFamily(info);
            string sql = "UPDATE Web_Category SET [Name] = '" + info.Name + "', HeadID = " + info.HeadID + ", [Level] = " + info.Level + ", Family = '" + info.Family
                + "', OrderID = " + info.OrderID + ", TypeID = " + info.TypeID + ", IsShow = " + info.IsShow + ", SrcList = '" + info.SrcList + "', SrcDetail = '" + info.SrcDetail
                + "', Keywords = '" + info.Keywords + "', Description = '" + info.Description + "', Title = '" + info.Title + "' WHERE ID = " + NumList(id);
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 商品类型、配件类型
        public virtual DataTable GetProductType()
        {
            // Types are listed by ascending OrderID, unlike categories, which are listed
            // descending.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_ProductType ORDER BY OrderID, ID");
        }

        public virtual void DeleteProductType(string ids)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductType WHERE ID IN (" + NumList(ids) + ")");
        }

        public virtual int InsertProductType(ProductType info)
        {
            // The values go in as SqlParameters; the result is the count returned by
            // DbHelper.ExecuteNonQuery.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductType ([Name], OrderID) VALUES (@Name, @OrderID)",
                new System.Data.SqlClient.SqlParameter("@Name", info.Name), new System.Data.SqlClient.SqlParameter("@OrderID", info.OrderId));
        }

        public virtual int EditProductType(ProductType info, string id)
        {
            // Only the name changes; OrderID keeps its stored value.
            return DbHelper.ExecuteNonQuery("UPDATE Web_ProductType SET [Name] = @Name WHERE ID = " + NumList(id),
                new System.Data.SqlClient.SqlParameter("@Name", info.Name));
        }

        public virtual DataTable GetFittingTypeById(string id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_FittingType WHERE ID = " + NumList(id));
        }

        /// <summary>
        /// 按商品类型取配件类型，类型为空时取全部
        /// </summary>
        public virtual DataTable GetFittingTypeByTypeId(string typeid)
        {
            string sql = "SELECT * FROM Web_FittingType";
            // A null or empty typeid returns every fitting type. A non-empty but non-numeric one
            // becomes TypeID = 0 through NumList.
            if (!string.IsNullOrEmpty(typeid))
                sql += " WHERE TypeID = " + NumList(typeid);
            return DbHelper.ExecuteDataTable(sql + " ORDER BY ID DESC");
        }

        public virtual int InsertFittingType(FittingType info)
        {
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_FittingType ([Name], TypeID, IsSingle) VALUES ('" + info.Name + "', " + info.TypeID + ", " + info.IsSingle + ")");
        }

        public virtual int EditFittingType(FittingType info, string id)
        {
            return DbHelper.ExecuteNonQuery("UPDATE Web_FittingType SET [Name] = '" + info.Name + "', TypeID = " + info.TypeID + ", IsSingle = " + info.IsSingle + " WHERE ID = " + NumList(id));
        }
        #endregion

        #region 商品
        /// <summary>
        /// 按编号取商品，编号可为逗号分隔的多个
        /// </summary>
        public virtual DataTable GetProductByID(string id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Product WHERE ID IN (" + NumList(id) + ")");
        }

        /// <summary>
        /// 商品的各列（文字已由页面转义），插入与修改共用
        /// </summary>
        private static string[,] ProductColumns(Product p)
        {
            // Each row pairs a column name with a ready SQL literal: text is wrapped in quotes,
            // integers use ToString and decimals use Dec. InsertProduct and EditProduct both walk
            // this list in order, so a column added here is written by both. Only the SrcDetail,
            // SrcList, Provider, Remark, SearchKey and Extend values go through SqlText.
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
                { "SrcDetail", "'" + SqlText(p.SrcDetail) + "'" }, { "SrcList", "'" + SqlText(p.SrcList) + "'" },
                { "SeoTitle", "'" + p.SeoTitle + "'" }, { "SeoKeywords", "'" + p.SeoKeywords + "'" }, { "SeoDescription", "'" + p.SeoDescription + "'" },
                { "VideoUrl", "'" + p.VideoUrl + "'" }, { "VideoName", "'" + p.VideoName + "'" }, { "VideoWidth", p.VideoWidth.ToString() },
                { "VideoHeight", p.VideoHeight.ToString() }, { "Tags", "'" + p.Tags + "'" }, { "IsOnSale", p.IsOnSale.ToString() },
                { "IsRecommond", p.IsRecommond.ToString() }, { "IsNew", p.IsNew.ToString() }, { "IsHot", p.IsHot.ToString() },
                { "IsSpecialOffer", p.IsSpecialOffer.ToString() }, { "IsVirtual", p.IsVirtual.ToString() }, { "IsChanged", p.IsChanged.ToString() },
                { "IsChangedBuy", p.IsChangedBuy.ToString() }, { "IsPresent", p.IsPresent.ToString() }, { "IsAutoCount", p.IsAutoCount.ToString() },
                { "Provider", "'" + SqlText(p.Provider) + "'" }, { "Remark", "'" + SqlText(p.Remark) + "'" }, { "SearchKey", "'" + SqlText(p.SearchKey) + "'" },
                { "Extend", "'" + SqlText(p.Extend) + "'" }, { "ShopID", p.ShopID.ToString() }
            };
        }

        /// <summary>
        /// 添加商品，返回新商品编号（ProductId 列）
        /// </summary>
        public virtual DataTable InsertProduct(Product info)
        {
            string[,] cols = ProductColumns(info);
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            // Builds the column list and value list in parallel. Each entry ends in ", ", which
            // the fixed columns that follow continue.
            for (int i = 0; i < cols.GetLength(0); i++)
            {
                names.Append("[" + cols[i, 0] + "], ");
                values.Append(cols[i, 1] + ", ");
            }
            // Columns not in ProductColumns get fixed starting values: IsDel and all counters are
            // 0, both dates are server time, and GUID is taken from info.
            string sql = "INSERT INTO Web_Product (" + names + "IsDel, BuyCount, CollectCount, ReviewCount, GoodReview, BadReview, GoodPercent, StarCount, [Date], ModifyDate, GUID) VALUES ("
                + values + "0, 0, 0, 0, 0, 0, 0, 0, GETDATE(), GETDATE(), '" + info.GUID.ToString() + "')";
            // Returns the new product ID in a one-row table, column ProductId.
            sql += " SELECT @@IDENTITY AS ProductId";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual int EditProduct(Product info, string id)
        {
            string[,] cols = ProductColumns(info);
            StringBuilder sets = new StringBuilder();
            // Sets the same columns as InsertProduct. Date, GUID, IsDel and the counters keep
            // their stored values.
            for (int i = 0; i < cols.GetLength(0); i++)
                sets.Append("[" + cols[i, 0] + "] = " + cols[i, 1] + ", ");
            // ModifyDate closes the SET list, which absorbs the trailing ", " from the loop.
            return DbHelper.ExecuteNonQuery("UPDATE Web_Product SET " + sets + "ModifyDate = GETDATE() WHERE ID = " + NumList(id));
        }

        /// <summary>
        /// 删除商品及其价格、属性、图片、配件、关联和规格记录（货品由 DeleteTrueProducts 删）
        /// </summary>
        public virtual void DeleteProduct(string ids)
        {
            ids = NumList(ids);
            List<string> sqls = new List<string>();
            // Child rows are deleted table by table before the product row itself, all keyed on
            // ProductID. The whole list goes to DbHelper.ExcuteTransactionSql in this order.
            foreach (string table in new string[] { "Web_Price", "Web_ProductValue", "Web_ProductProperty", "Web_ProductImg", "Web_Fitting", "web_productlink", "Web_ProductArticle", "Con_ProductSpec", "Con_SpecValueImg" })
                sqls.Add("DELETE FROM " + table + " WHERE ProductID IN (" + ids + ")");
            sqls.Add("DELETE FROM Web_Product WHERE ID IN (" + ids + ")");
            DbHelper.ExcuteTransactionSql(sqls);
        }

        /// <summary>
        /// 设置商品的某个属性（如 IsHot、ChangeScore）
        /// </summary>
        public virtual void UpdateProductPropertyByID(string ids, string value, string field)
        {
            // The column name is checked by SqlName. The value is always written as quoted text,
            // so for a numeric column such as IsHot SQL Server converts '1' implicitly.
            DbHelper.ExecuteNonQuery("UPDATE Web_Product SET " + SqlName(field) + " = '" + SqlText(value) + "' WHERE ID IN (" + NumList(ids) + ")");
        }

        /// <summary>
        /// 批量修改：setSql 为页面拼好的 "列='值',..."；无规格商品的默认货品随之取商品的销售价、市场价、重量（同 UpdateTrueProduct）
        /// </summary>
        public virtual void EditProductByMulti(string setSql, string ids)
        {
            // setSql is spliced in as given and must not end with a comma.
            DbHelper.ExecuteNonQuery("UPDATE Web_Product SET " + setSql + " WHERE ID IN (" + NumList(ids) + ")");
            // Runs after the product update so that each product's default spec item (PdtSpec NULL
            // or empty) copies the MemberPrice, MarketPrice and Weight just written.
            DbHelper.ExecuteNonQuery("UPDATE T SET Price = P.MemberPrice, MarketPrice = P.MarketPrice, Weight = P.Weight, LastModify = GETDATE() FROM Web_TrueProduct T INNER JOIN Web_Product P ON P.ID = T.ProductID WHERE P.ID IN (" + NumList(ids) + ") AND ISNULL(T.PdtSpec, '') = ''");
        }

        /// <summary>
        /// 批量修改时取商品：有编号串时按编号，否则按商品编码串（"A1,B2"，已转义）
        /// </summary>
        public virtual DataTable GetProductByMultiEdit(string fieldList, string ids, string numbers, string edittype)
        {
            // A non-empty ids always wins, even when every token is invalid, which gives ID IN
            // (0). Otherwise "A1,B2" becomes Number IN ('A1','B2').
            string where = ids.Length > 0 ? "ID IN (" + NumList(ids) + ")" : "Number IN ('" + numbers.Replace(",", "','") + "')";
            // A trailing comma in the field list is removed, so "ID,Name," becomes "ID,Name".
            return DbHelper.ExecuteDataTable("SELECT " + fieldList.TrimEnd(',') + " FROM Web_Product WHERE " + where + " ORDER BY OrderID DESC");
        }

        /// <summary>
        /// 以 prefix 开头的商品编码中，前缀之后的最大序号
        /// </summary>
        public virtual string GetProductNumByNumber(string prefix, int length, string id)
        {
            // SUBSTRING takes up to 50 characters starting after the first length characters. For
            // prefix "SP", length 2 and codes SP0007 and SP0012, the result is "0012". MAX
            // compares these suffixes as text, not as numbers.
            string sql = "SELECT MAX(SUBSTRING(Number, " + (length + 1) + ", 50)) FROM Web_Product WHERE Number LIKE '" + SqlText(prefix) + "%'";
            // An id of "0" or an invalid id adds no exclusion; otherwise the product with that ID
            // is left out of the search.
            if (NumList(id) != "0")
                sql += " AND ID <> " + NumList(id);
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 商品标签：取各商品 Tags 列中的标签（逗号或空格分隔），去重
        /// </summary>
        public virtual DataTable GetTagsAll()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("id", typeof(int));
            dt.Columns.Add("Name", typeof(string));
            List<string> tags = new List<string>();
            // Rows are read in ID order, so each tag is listed where it first appears.
            foreach (DataRow dr in DbHelper.ExecuteDataTable("SELECT Tags FROM Web_Product WHERE Tags <> '' ORDER BY ID").Rows)
            {
                // Splits on ASCII comma, full-width comma, space and '|'; empty pieces are
                // skipped.
                foreach (string tag in dr[0].ToString().Split(new char[] { ',', '，', ' ', '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // The duplicate check is case-sensitive. Each new tag's id is its 1-based
                    // position, so "a,b" then "b c" gives (1,a), (2,b), (3,c).
                    if (!tags.Contains(tag))
                    {
                        tags.Add(tag);
                        dt.Rows.Add(tags.Count, tag);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 通用：按列取表记录，值可为逗号分隔的多个编号
        /// </summary>
        public virtual DataTable GetTabRecordById(string table, string field, string value)
        {
            // Both names are checked by SqlName; the values are reduced to integers by NumList.
            return DbHelper.ExecuteDataTable("SELECT * FROM " + SqlName(table) + " WHERE " + SqlName(field) + " IN (" + NumList(value) + ")");
        }

        public virtual void DeleteTabRecordById(string table, string ids)
        {
            // The table named must have an ID column.
            DbHelper.ExecuteNonQuery("DELETE FROM " + SqlName(table) + " WHERE ID IN (" + NumList(ids) + ")");
        }

        public virtual DataTable GetProductSearch(string Name, string Number, string Categoryid, string StartPrice, string EndPrice, string IsOnSale, string Brand, string Type, string IsNew, string IsRecommond, string IsSpecialOffer, string IsHot)
        {
            // Calls the longer overload with empty strings for its last two filters.
            return GetProductSearch(Name, Number, Categoryid, StartPrice, EndPrice, IsOnSale, Brand, Type, IsNew, IsRecommond, IsSpecialOffer, IsHot, "", "");
        }

        /// <summary>
        /// 同上，IsChanged 不为空时只取积分兑换商品
        /// </summary>
        public virtual DataTable GetProductSearch(string Name, string Number, string Categoryid, string StartPrice, string EndPrice, string IsOnSale, string Brand, string Type, string IsNew, string IsRecommond, string IsSpecialOffer, string IsHot, string IsChanged)
        {
            DataTable dt = GetProductSearch(Name, Number, Categoryid, StartPrice, EndPrice, IsOnSale, Brand, Type, IsNew, IsRecommond, IsSpecialOffer, IsHot, "", "");
            // Only exactly "" skips filtering. A null IsChanged goes through NumList and filters
            // on IsChanged = 0.
            if (IsChanged == "")
                return dt;
            DataView dv = dt.DefaultView;
            // Filtering happens in memory on the fetched rows. With "1" the filter is "IsChanged =
            // 1", and ToTable copies the matching rows into a new table.
            dv.RowFilter = "IsChanged = " + NumList(IsChanged);
            return dv.ToTable();
        }
        #endregion

        #region 商品图片
        public virtual DataTable GetProductImgSrcList(string ids)
        {
            return DbHelper.ExecuteDataTable("SELECT Src FROM Web_ProductImg WHERE ProductID IN (" + NumList(ids) + ")");
        }

        public virtual DataTable GetMultiPic(int productId)
        {
            // OrderID here is the position stored by InsertMultiPic.
            return DbHelper.ExecuteDataTable("SELECT ID, Src, IsDefault FROM Web_ProductImg WHERE ProductID = " + productId + " ORDER BY OrderID, ID");
        }

        /// <summary>
        /// 把图片（图片选择框已插入，商品号为 0）归到商品下，按提交顺序排
        /// </summary>
        public virtual void InsertMultiPic(int productId, string imgIds)
        {
            List<string> sqls = new List<string>();
            // Each image gets its list position as OrderID, so "12,7,9" stores 12→0, 7→1, 9→2. An
            // empty list becomes "0", which gives one update aimed at ID 0.
            string[] ids = NumList(imgIds).Split(',');
            for (int i = 0; i < ids.Length; i++)
                sqls.Add("UPDATE Web_ProductImg SET ProductID = " + productId + ", OrderID = " + i + " WHERE ID = " + ids[i]);
            DbHelper.ExcuteTransactionSql(sqls);
        }

        /// <summary>
        /// 删掉商品中不在列表里的图片，再把列表中的图片归到商品下
        /// </summary>
        public virtual void UpdateMultiPic(int productId, string imgIds)
        {
            // The delete must run before InsertMultiPic re-links the kept images. An empty or
            // all-invalid list becomes NOT IN (0), which removes every image of the product.
            DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductImg WHERE ProductID = " + productId + " AND ID NOT IN (" + NumList(imgIds) + ")");
            InsertMultiPic(productId, imgIds);
        }

        public virtual void SetProductDefaultPic(int productId, int imgId)
        {
            // One statement sets the chosen image to 1 and every other image of the product to 0.
            // An imgId that is not among the product's images leaves them all at 0.
            DbHelper.ExecuteNonQuery("UPDATE Web_ProductImg SET IsDefault = CASE WHEN ID = " + imgId + " THEN 1 ELSE 0 END WHERE ProductID = " + productId);
        }

        /// <summary>
        /// 默认图片：{ 编号, 路径 }，没有时为空数组
        /// </summary>
        public virtual string[] GetProductDefaultPic(int productId)
        {
            DataTable dt = DbHelper.ExecuteDataTable("SELECT TOP 1 ID, Src FROM Web_ProductImg WHERE ProductID = " + productId + " AND IsDefault = 1");
            if (dt.Rows.Count == 0)
                return new string[0];
            // The array holds the image ID first and its path second.
            return new string[] { dt.Rows[0]["ID"].ToString(), dt.Rows[0]["Src"].ToString() };
        }
        #endregion

        #region 货品（规格商品）
        /// <summary>
        /// 商品是否有规格货品（不含默认货品）
        /// </summary>
        public virtual bool HasTrueProduct(string productId)
        {
            // Default items have NULL or empty PdtSpec, so only rows with a spec are counted.
            return DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_TrueProduct WHERE ProductID = " + NumList(productId) + " AND ISNULL(PdtSpec, '') <> ''") != "0";
        }

        public virtual DataTable GetTrueProduct(string productId)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_TrueProduct WHERE ProductID = " + NumList(productId) + " ORDER BY ID");
        }

        /// <summary>
        /// Shared by the spec-item reads below. Name appends PdtDesc after a space, so "Shirt" with
        /// "Red XL" gives "Shirt Red XL" and an empty desc gives just "Shirt". The INNER JOIN
        /// leaves out items whose product row is absent.
        /// </summary>
        private const string TrueProductSelect = "SELECT T.ID, T.ProductID, T.BarCode, T.Price, T.Cost, T.MarketPrice, T.Weight, T.Store, T.StorePlace, T.PdtSpec, T.PdtDesc,"
            + " P.Name + CASE WHEN ISNULL(T.PdtDesc, '') = '' THEN '' ELSE ' ' + T.PdtDesc END AS Name, P.Name AS pName, P.Number, P.CategoryID, P.CategoryName,"
            + " P.Score, P.IsChangedBuy, P.IsVirtual, P.SrcDetail, P.MemberPrice FROM Web_TrueProduct T INNER JOIN Web_Product P ON P.ID = T.ProductID";

        /// <summary>
        /// 货品及其商品信息（pName 为商品名）
        /// </summary>
        public virtual DataTable GetTrueProductByID(string id)
        {
            return DbHelper.ExecuteDataTable(TrueProductSelect + " WHERE T.ID IN (" + NumList(id) + ")");
        }

        /// <summary>
        /// 按名称搜货品：newname 为显示名，newid 为 "商品编号|货品编号"
        /// </summary>
        public virtual DataTable GetTrueProductSearch(string name)
        {
            // newname is built the same way as Name in TrueProductSelect, and newid reads like
            // "12|34" for product 12, item 34.
            string sql = "SELECT P.Name + CASE WHEN ISNULL(T.PdtDesc, '') = '' THEN '' ELSE ' ' + T.PdtDesc END AS newname,"
                + " CAST(T.ProductID AS varchar) + '|' + CAST(T.ID AS varchar) AS newid FROM Web_TrueProduct T INNER JOIN Web_Product P ON P.ID = T.ProductID"
                + " WHERE P.Name LIKE '%" + SqlText(name) + "%' ORDER BY P.OrderID DESC, T.ID";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 货品搜索，条件同 GetProductSearch（价格按货品价格）
        /// </summary>
        public virtual DataTable GetTrueProductSearch(string Name, string Number, string Categoryid, string StartPrice, string EndPrice, string IsOnSale, string Brand, string Type, string IsNew, string IsRecommond, string IsSpecialOffer, string IsHot)
        {
            // "WHERE 1=1" lets every optional filter below start with AND.
            StringBuilder sql = new StringBuilder(TrueProductSelect + " WHERE 1=1");
            if (Name != "") sql.Append(" AND P.Name LIKE '%" + SqlText(Name) + "%'");
            // The number text is matched against both the product code and the item barcode.
            if (Number != "") sql.Append(" AND (P.Number LIKE '%" + SqlText(Number) + "%' OR T.BarCode LIKE '%" + SqlText(Number) + "%')");
            if (Categoryid != "" && Categoryid != "0")
                sql.Append(" AND (P.CategoryID = " + NumList(Categoryid) + " OR CHARINDEX('," + NumList(Categoryid) + ",', P.CategoryFamily) > 0)");
            // Price bounds apply to the item's own Price, not the product's.
            if (StartPrice != "") sql.Append(" AND T.Price >= " + SqlNumber(StartPrice));
            if (EndPrice != "") sql.Append(" AND T.Price <= " + SqlNumber(EndPrice));
            // Each pair maps a filter argument to a product column. Type filters IsVirtual and
            // Brand filters BrandID.
            string[,] flags = { { "IsOnSale", IsOnSale }, { "BrandID", Brand }, { "IsVirtual", Type }, { "IsNew", IsNew }, { "IsRecommond", IsRecommond }, { "IsSpecialOffer", IsSpecialOffer }, { "IsHot", IsHot } };
            for (int i = 0; i < flags.GetLength(0); i++)
            {
                // An empty value skips the filter; any other value is reduced to an integer by
                // NumList.
                if (flags[i, 1] != "")
                    sql.Append(" AND P." + flags[i, 0] + " = " + NumList(flags[i, 1]));
            }
            sql.Append(" ORDER BY P.OrderID DESC, T.ID");
            return DbHelper.ExecuteDataTable(sql.ToString());
        }

        /// <summary>
        /// The order must match TrueProductValues, because UpdateTrueProduct pairs the two arrays
        /// by index.
        /// </summary>
        private static readonly string[] TrueProductColumns = { "BarCode", "Price", "Cost", "MarketPrice", "Weight", "Store", "StorePlace", "PdtSpec", "PdtDesc" };

        private static string[] TrueProductValues(TrueProduct tp)
        {
            return new string[] { "'" + SqlText(tp.Barcode) + "'", Dec(tp.Price), Dec(tp.Cost), Dec(tp.MarketPrice), Dec(tp.Weight), tp.Store.ToString(),
                "'" + SqlText(tp.StorePlace) + "'", "'" + SqlText(tp.PdtSpec) + "'", "'" + SqlText(tp.PdtDesc) + "'" };
        }

        /// <summary>
        /// 添加货品，返回新货品编号（ID 列）
        /// </summary>
        public virtual DataTable InsertTrueProduct(TrueProduct tp)
        {
            // New items start with IsDel 0 and IsOnSale 1, and both timestamps are set to server
            // time.
            string sql = "INSERT INTO Web_TrueProduct (ProductID, " + string.Join(", ", TrueProductColumns) + ", IsDel, IsOnSale, UpdateTime, LastModify) VALUES ("
                + tp.ProductID + ", " + string.Join(", ", TrueProductValues(tp)) + ", 0, 1, GETDATE(), GETDATE())";
            sql += " SELECT @@IDENTITY AS ID";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual void UpdateTrueProduct(int id, TrueProduct tp)
        {
            string[] values = TrueProductValues(tp);
            StringBuilder sets = new StringBuilder();
            for (int i = 0; i < TrueProductColumns.Length; i++)
                sets.Append(TrueProductColumns[i] + " = " + values[i] + ", ");
            DbHelper.ExecuteNonQuery("UPDATE Web_TrueProduct SET " + sets + "LastModify = GETDATE() WHERE ID = " + id);
        }

        /// <summary>
        /// 修改商品的默认货品（无规格的那条），没有时添加；返回货品编号（ID 列）
        /// </summary>
        public virtual DataTable UpdateTrueProduct(TrueProduct tp)
        {
            // The default item is the lowest-ID row of the product with a NULL or empty PdtSpec.
            // An empty result string is treated as none, and a new one is inserted.
            string id = DbHelper.ExecuteString("SELECT TOP 1 ID FROM Web_TrueProduct WHERE ProductID = " + tp.ProductID + " AND ISNULL(PdtSpec, '') = '' ORDER BY ID");
            if (id == "")
                return InsertTrueProduct(tp);
            UpdateTrueProduct(int.Parse(id), tp);
            // Returns a one-row table with an ID column, the same shape InsertTrueProduct returns.
            return DbHelper.ExecuteDataTable("SELECT " + id + " AS ID");
        }

        /// <summary>
        /// 删除货品（逗号分隔的货品编号）及其规格、价格
        /// </summary>
        public virtual void DeleteTrueProduct(string ids)
        {
            ids = NumList(ids);
            // Spec links and prices are deleted before the items they reference.
            DbHelper.ExcuteTransactionSql(new List<string> {
                "DELETE FROM Con_ProductSpec WHERE TrueProductID IN (" + ids + ")",
                "DELETE FROM Web_Price WHERE TrueProductId IN (" + ids + ")",
                "DELETE FROM Web_TrueProduct WHERE ID IN (" + ids + ")" });
        }

        /// <summary>
        /// 删除商品（逗号分隔的商品编号）的全部货品及其规格
        /// </summary>
        public virtual void DeleteTrueProducts(string productIds)
        {
            productIds = NumList(productIds);
            // Removes the spec links and then every item of the listed products, default items
            // included.
            DbHelper.ExcuteTransactionSql(new List<string> {
                "DELETE FROM Con_ProductSpec WHERE ProductID IN (" + productIds + ")",
                "DELETE FROM Web_TrueProduct WHERE ProductID IN (" + productIds + ")" });
        }

        /// <summary>
        /// 商品库存改为其货品库存之和
        /// </summary>
        public virtual void UpdateProductStorage(string productId)
        {
            productId = NumList(productId);
            // Assumes a single product id. The sum includes the default item, and ISNULL gives 0
            // when the product has no items.
            DbHelper.ExecuteNonQuery("UPDATE Web_Product SET Storage = (SELECT ISNULL(SUM(Store), 0) FROM Web_TrueProduct WHERE ProductID = " + productId + ") WHERE ID = " + productId);
        }
        #endregion

        #region 规格值
        public virtual DataTable GetSpecValueBySpecId(string specId)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_SpecValue WHERE SpecID = " + NumList(specId) + " ORDER BY OrderId, ID");
        }

        public virtual DataTable GetSpecValueById(string id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_SpecValue WHERE ID = " + NumList(id));
        }

        public virtual DataTable GetSpecValueMaxId(int specId)
        {
            // With no values for the spec, MAX returns NULL, so the single row holds DBNull.
            return DbHelper.ExecuteDataTable("SELECT MAX(ID) AS ID FROM Web_SpecValue WHERE SpecID = " + specId);
        }

        /// <summary>
        /// 添加规格值（文字已由页面转义）
        /// </summary>
        public virtual void InsertSpecValue(SpecValue info)
        {
            // SpecValues is written into both the Value and the SpecValues columns.
            DbHelper.ExecuteNonQuery("INSERT INTO Web_SpecValue (SpecID, [Value], SpecValues, Src, OrderId) VALUES (" + info.SpecID + ", '" + info.SpecValues + "', '" + info.SpecValues + "', '" + info.Src + "', " + info.OrderId + ")");
        }

        public virtual void EditSpecValue(SpecValue info, string id)
        {
            // OrderId is not touched on edit.
            DbHelper.ExecuteNonQuery("UPDATE Web_SpecValue SET [Value] = '" + info.SpecValues + "', SpecValues = '" + info.SpecValues + "', Src = '" + info.Src + "' WHERE ID = " + NumList(id));
        }

        /// <summary>
        /// 删除规格（逗号分隔的规格编号）的全部规格值
        /// </summary>
        public virtual void DeleteSpecValue(string specIds)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM Web_SpecValue WHERE SpecID IN (" + NumList(specIds) + ")");
        }

        public virtual void DeleteOneSpecValue(string id)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM Web_SpecValue WHERE ID = " + NumList(id));
        }
        #endregion

        #region 商品的配件、关联商品、相关文章、属性值、自定义属性
        /// <summary>
        /// 商品的配件；name、value 两列空着，由页面填写
        /// </summary>
        public virtual DataTable GetFittingByProductId(string productId)
        {
            // LEFT JOINs keep fittings whose product or type row is missing; their names come back
            // NULL.
            string sql = "SELECT F.FittingID, F.FittingTypeID, F.Price, F.IsNeed, P.[Name] AS productname, T.[Name] AS typename, '' AS name, '' AS value"
                + " FROM Web_Fitting F LEFT JOIN Web_Product P ON P.ID = F.FittingID LEFT JOIN Web_FittingType T ON T.ID = F.FittingTypeID"
                + " WHERE F.ProductID = " + NumList(productId) + " ORDER BY F.OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual void DeleteFittingByProductId(string productId)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM Web_Fitting WHERE ProductID = " + NumList(productId));
        }

        public virtual void InsertProductFitting(Fitting info)
        {
            DbHelper.ExecuteNonQuery("INSERT INTO Web_Fitting (ProductID, FittingID, FittingTypeID, Price, IsNeed, OrderID) VALUES (" + info.ProductID + ", " + info.FittingID + ", "
                + info.FittingTypeID + ", " + Dec(info.Price) + ", " + info.IsNeed + ", " + info.OrderID + ")");
        }

        public virtual DataTable GetProductLinkByProductId(string productId)
        {
            // LEFT JOIN keeps links whose target product is missing, with a NULL productname.
            string sql = "SELECT L.LinkTo, L.IsSingle, P.[Name] AS productname, '' AS name, '' AS value FROM web_productlink L LEFT JOIN Web_Product P ON P.ID = L.LinkTo"
                + " WHERE L.ProductID = " + NumList(productId) + " ORDER BY L.OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual void DeleteProductLinkByProductId(string productId)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM web_productlink WHERE ProductID = " + NumList(productId));
        }

        public virtual void InsertProductLink(ProductLink info)
        {
            DbHelper.ExecuteNonQuery("INSERT INTO web_productlink (ProductID, LinkTo, IsSingle, OrderID) VALUES (" + info.ProductID + ", " + info.LinkTo + ", " + info.IsSingle + ", " + info.OrderID + ")");
        }

        public virtual DataTable GetProductArticleByProductId(string productId)
        {
            // Column aliases are lower-case, and a missing article gives a NULL articlename.
            string sql = "SELECT PA.ArticleID AS articleid, A.Title AS articlename, '' AS name, '' AS value FROM Web_ProductArticle PA LEFT JOIN Web_Article A ON A.ID = PA.ArticleID"
                + " WHERE PA.ProductID = " + NumList(productId) + " ORDER BY PA.OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual void DeleteProductArticleByProductId(string productId)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductArticle WHERE ProductID = " + NumList(productId));
        }

        public virtual void InsertProductArticle(ProductArticle info)
        {
            DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductArticle (ProductID, ArticleID, OrderID) VALUES (" + info.ProductID + ", " + info.ArticleID + ", " + info.OrderID + ")");
        }

        /// <summary>
        /// 按标题和文章分类（含下级）搜文章
        /// </summary>
        public virtual DataTable GetArticleSearch(string title, string categoryid)
        {
            // An empty title matches every article. An empty categoryid skips the category filter;
            // otherwise descendants match through CategoryFamily.
            string sql = "SELECT ID, Title FROM Web_Article WHERE Title LIKE '%" + SqlText(title) + "%'";
            if (categoryid != "")
                sql += " AND (CategoryID = " + NumList(categoryid) + " OR CHARINDEX('," + NumList(categoryid) + ",', CategoryFamily) > 0)";
            return DbHelper.ExecuteDataTable(sql + " ORDER BY ID DESC");
        }

        public virtual DataTable GetProductValueByProductID(string productId)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_ProductValue WHERE ProductID = " + NumList(productId));
        }

        public virtual void DeleteProductValue(string productId)
        {
            DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductValue WHERE ProductID = " + NumList(productId));
        }

        public virtual void InsertProductValue(ProductValue info)
        {
            DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductValue (ProductID, ValueID, IsSelect) VALUES (" + info.ProductID + ", " + info.ValueID + ", " + info.IsSelect + ")");
        }

        public virtual DataTable GetPropertyByProductId(string productId)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_ProductProperty WHERE ProductID = " + NumList(productId) + " ORDER BY ID");
        }

        public virtual int InsertPropertyByProductId(ProductProperty info)
        {
            // Name and Value go through SqlText; the result is the row count from
            // DbHelper.ExecuteNonQuery.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductProperty (ProductID, [Name], [Value], IsInOrder) VALUES (" + info.ProductID + ", '" + SqlText(info.Name) + "', '" + SqlText(info.Value) + "', " + info.IsInOrder + ")");
        }

        /// <summary>
        /// 添加商品时保存页面暂存的自定义属性（Name、Value 两列）
        /// </summary>
        public virtual void InsertPropertyByProductId(DataTable dt, string productId)
        {
            // A null table means no properties were staged, so nothing is written.
            if (dt == null)
                return;
            foreach (DataRow dr in dt.Rows)
            {
                ProductProperty pp = new ProductProperty();
                // An invalid id parses as 0. "3,5" makes int.Parse throw FormatException, and an
                // id beyond the int range throws OverflowException.
                pp.ProductID = int.Parse(NumList(productId));
                pp.Name = dr["Name"].ToString();
                pp.Value = dr["Value"].ToString();
                InsertPropertyByProductId(pp);
            }
        }

        public virtual int EditPropertyByProductId(ProductProperty info, string id)
        {
            // Updates the name, value and IsInOrder of one property row, identified by its own ID
            // rather than the product's.
            return DbHelper.ExecuteNonQuery("UPDATE Web_ProductProperty SET [Name] = '" + SqlText(info.Name) + "', [Value] = '" + SqlText(info.Value) + "', IsInOrder = " + info.IsInOrder + " WHERE ID = " + NumList(id));
        }
        #endregion
    }
}
