/*
 * Serves front-end template tags and the admin back end on SQL Server: paged article and notice
 * lists, article details, breadcrumbs and reviews, area lookups, brands and their categories,
 * delivery methods and areas, e-mail categories, and order price changes. Most methods build T-SQL
 * by concatenation, passing numbers through NumList and text through SqlText before calling
 * DbHelper; the e-mail category insert and edit use SqlParameter instead. The article and notice
 * searches share one paging scheme: a COUNT with the same filter supplies TotalNum, and nested TOP
 * queries pick the requested window. Delivery areas keep their member areas in
 * Web_DeliveryAreaList, which SetDeliveryAreaList rewrites after each insert or update.
 * UpdateOrderPrice pairs the price change with a log row in one DBTran transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using BrineRio.Common;
using BrineRio.Entity;

namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// 文章、公告、地区、品牌、配送区域、邮件类别、订单改价
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region [自定义标签]文章
        /// <summary>
        /// [自定义标签]文章搜索（分页时加 TotalNum 列）
        /// </summary>
        public virtual DataTable GetIndexarticlesearch(string CategoryID, string Count, string ShowDate, string IncludeChild, string SortField, string SortDirection, string ChildCategoryID, string IncludeExtent, string StartNumber, string FieldList, string TypeIndex)
        {
            // The current ReplaceMode is read before any query and assigned back just before the
            // main query runs, after the count query has executed.
            bool replaceMode = DbHelper.ReplaceMode;   // 多语言：计数查询之后的主查询也要替换
            StringBuilder strPage = new StringBuilder();
            StringBuilder strWhere = new StringBuilder();
            // FieldList uses $ as its separator, so "id$Title$Hits" becomes "id,Title,Hits".
            FieldList = FieldList.Replace("$", ",");
            StartNumber = NumList(StartNumber.Replace("[", "").Replace("]", ""));
            CategoryID = NumList(CategoryID.Replace("[", "").Replace("]", ""));
            Count = NumList(Count.Replace("[", "").Replace("]", ""));
            if (SortField.Trim() == "" || SortField.Trim() == "0")
                SortField = "OrderID";
            // "HitCount" is accepted as an alias for the Hits column.
            if (SortField == "HitCount")
                SortField = "Hits";
            SortField = SqlName(SortField);
            // Anything other than exactly "ASC" sorts descending.
            if (SortDirection.Trim() != "ASC")
                SortDirection = "DESC";
            // tmpDirection is the opposite order, used by the paging query to flip the window. An
            // empty string means ascending.
            string tmpDirection = SortDirection == "DESC" ? "" : "DESC";

            // Count "0" means no TOP limit. This text is discarded and rebuilt when StartNumber is
            // set.
            if (Count == "0")
                strPage.Append("SELECT " + FieldList + " FROM Web_Article WHERE 1=1");
            else
                strPage.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Article WHERE 1=1");

            // A numeric ChildCategoryID swaps CategoryID for that child of the category. When the
            // child does not exist, CategoryID becomes "0" and the category filter below is
            // dropped, so all categories match.
            if (ChildCategoryID != "0" && ChildCategoryID.Trim() != "" && utils.IsInt32(ChildCategoryID))
                CategoryID = GetArticleCategoryByIndex(CategoryID, int.Parse(ChildCategoryID));
            if (CategoryID != "0")
                strWhere.Append(" AND (CategoryID = " + CategoryID + " OR CHARINDEX('," + CategoryID + ",', CategoryFamily) > 0)");
            string keywords = IncludeExtent.Replace("[", "").Replace("]", "").Trim();
            if (keywords != "")
                strWhere.Append(" AND [Title] LIKE '%" + SqlText(keywords) + "%'");
            strWhere.Append(" AND IsShow = 1");
            // Codes 1, 2, 3 and 5 look for a fixed code in ArticlePropertyCode, with commas added
            // on both sides so only whole codes match. Code 4 keeps image articles, and any other
            // value adds no filter.
            switch (TypeIndex)
            {
                case "1": strWhere.Append(" AND CHARINDEX(',tj,', ',' + ArticlePropertyCode + ',') > 0"); break;
                case "2": strWhere.Append(" AND CHARINDEX(',tt,', ',' + ArticlePropertyCode + ',') > 0"); break;
                case "3": strWhere.Append(" AND CHARINDEX(',ld,', ',' + ArticlePropertyCode + ',') > 0"); break;
                case "4": strWhere.Append(" AND IsImageArticle = 1"); break;
                case "5": strWhere.Append(" AND CHARINDEX(',jh,', ',' + ArticlePropertyCode + ',') > 0"); break;
            }

            // Counts with the same filter as the listing, so TotalNum is the number of matching
            // articles, not the page size.
            int iTotalRow = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Article WHERE 1=1 " + strWhere.ToString()));
            // StartNumber is the number of matching rows to skip. Example: StartNumber 20, Count
            // 10 and 25 matches give iCurRow 30, which exceeds 25, so Count becomes 10 - 5 = 5.
            // The inner query takes the first 30 rows (25 exist), the middle query takes the last
            // 5 of those in reversed order (rows 21 to 25), and the outer query restores the
            // requested order. With StartNumber 30, Count drops to -5 and is clamped to 0.
            if (StartNumber != "0")
            {
                int iCurRow = int.Parse(StartNumber) + int.Parse(Count);
                if (iCurRow > iTotalRow)
                    Count = (int.Parse(Count) - (iCurRow - iTotalRow)).ToString();
                if (int.Parse(Count) < 0)
                    Count = "0";
                strPage = new StringBuilder();
                strPage.Append(" SELECT " + FieldList + " FROM Web_Article WHERE ID IN (");
                // With paging, a Count of "0" becomes TOP 0 and returns no rows, unlike the
                // unpaged case.
                strPage.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                // Only ids pass through the nested queries. The sort column is aliased OrderID so
                // the middle query can flip on it whatever SortField is.
                strPage.Append(" SELECT TOP " + iCurRow + " id ," + SortField + " AS OrderID FROM Web_Article WHERE 1=1");
                strPage.Append(strWhere.ToString());
                strPage.Append(" ORDER BY " + SortField + " " + SortDirection + ") AS Tmp ");
                strPage.Append(" ORDER BY Tmp.OrderID " + tmpDirection + " )");
            }
            else
            {
                strPage.Append(strWhere.ToString());
            }
            // Appended in both branches so the final rows come back in the requested order.
            strPage.Append(" ORDER BY " + SortField + " " + SortDirection);
            DbHelper.ReplaceMode = replaceMode;
            DataTable dt = DbHelper.ExecuteDataTable(strPage.ToString());
            // TotalNum is added as a new column and set on every returned row.
            dt.Columns.Add("TotalNum", typeof(int));
            for (int i = 0; i < dt.Rows.Count; i++)
                dt.Rows[i]["TotalNum"] = iTotalRow;
            return dt;
        }

        /// <summary>
        /// 第 index 个下级文章分类的编号，没有时为 "0"
        /// </summary>
        private string GetArticleCategoryByIndex(string categoryid, int index)
        {
            // Children are ordered by OrderID descending, and index is 1-based. With three
            // children, index 2 returns the second row's id, while 0 or 4 returns "0".
            DataTable dt = DbHelper.ExecuteDataTable("SELECT id FROM Web_ArticleCategory WHERE HeadID = " + NumList(categoryid) + " ORDER BY OrderID DESC");
            return index >= 1 && index <= dt.Rows.Count ? dt.Rows[index - 1][0].ToString() : "0";
        }

        /// <summary>
        /// 文章详细（加 articleattachmenturl 列：附件下载链接）
        /// </summary>
        public virtual DataTable GetIndexarticledetail(string id, string FieldList)
        {
            id = NumList(id.Replace("[", "").Replace("]", ""));
            // FieldList uses $ as its separator, as in the search methods.
            DataTable dt = DbHelper.ExecuteDataTable("SELECT " + FieldList.Replace("$", ",") + " FROM Web_Article WHERE id = " + id);
            DataTable dtAttachment = DbHelper.ExecuteDataTable("SELECT A.* FROM Web_Attachment A INNER JOIN Web_ArticleAttachment B ON A.ID = B.AttachmentID WHERE B.ArticleID = " + id);
            if (!dt.Columns.Contains("articleattachmenturl"))
                dt.Columns.Add("articleattachmenturl", typeof(string));
            // The loop does nothing when the article row is missing. Each attachment appends a
            // download link ending in <br> to the first row. The first append starts from DBNull,
            // whose text is empty, so two attachments yield exactly two links.
            for (int i = 0; i < dtAttachment.Rows.Count && dt.Rows.Count > 0; i++)
                dt.Rows[0]["articleattachmenturl"] = dt.Rows[0]["articleattachmenturl"] + "<a href='../../" + dtAttachment.Rows[i]["Src"].ToString() + "'>下载</a><br>";
            return dt;
        }

        /// <summary>
        /// 文章所在分类及其各级上级，按级别排
        /// </summary>
        public virtual DataTable GetIndexarticletitle(string id)
        {
            // Subquery for the article's category id, inserted twice below.
            string cate = "(SELECT CategoryID FROM Web_Article WHERE id = " + NumList(id) + ")";
            // STR pads numbers on the left, so LTRIM is needed before the id is wrapped in commas.
            // The category's Family is wrapped too: "1,4" becomes ",1,4," and matches categories 1
            // and 4, while a NULL Family becomes ",," and matches none. The OR adds the article's
            // own category.
            string sql = "SELECT id, [Name], [Level] FROM Web_ArticleCategory WHERE CHARINDEX(',' + LTRIM(STR(id)) + ',', ',' + ISNULL((SELECT Family FROM Web_ArticleCategory WHERE ID = "
                + cate + "), '') + ',') > 0 OR id = " + cate + " ORDER BY [Level]";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 文章分类及其各级上级，按级别排
        /// </summary>
        public virtual DataTable GetIndexarticlelisttitle(string id)
        {
            id = NumList(id);
            // Same breadcrumb lookup for a category id given directly. Here Family is searched as
            // stored, without added commas.
            string sql = "SELECT [id], [Name], [Level] FROM Web_ArticleCategory WHERE CHARINDEX(',' + LTRIM(STR(id)) + ',', ISNULL((SELECT Family FROM Web_ArticleCategory WHERE ID = "
                + id + "), '')) > 0 OR id = " + id + " ORDER BY [Level]";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable GetIndexarticlecategorydetail(string id, string FieldList)
        {
            return DbHelper.ExecuteDataTable("SELECT " + FieldList.Replace("$", ",") + " FROM Web_ArticleCategory WHERE [id] = " + NumList(id.Replace("[", "").Replace("]", "")));
        }

        /// <summary>
        /// 分类（含下级）中的文章数，"0" 为全部文章数
        /// </summary>
        public virtual string GetIndexarticlelist(string id)
        {
            id = NumList(id);
            // "0" counts all articles. Neither branch filters on IsShow.
            if (id == "0")
                return DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Article");
            return DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Article WHERE CategoryID = " + id + " OR CHARINDEX('," + id + ",', CategoryFamily) > 0");
        }

        public virtual int RecordArticleHits(string id)
        {
            // The increment runs as a single statement. Returns the rows affected, 0 when the id
            // matches no article.
            return DbHelper.ExecuteNonQuery("UPDATE Web_Article SET Hits = Hits + 1 WHERE ID = " + NumList(id));
        }

        /// <summary>
        /// 上一篇
        /// </summary>
        public virtual DataTable GetLastArticle(string id)
        {
            // Neighbours are found by id alone, ignoring category and IsShow.
            return DbHelper.ExecuteDataTable("SELECT TOP 1 * FROM Web_Article WHERE [id] < " + NumList(id) + " ORDER BY id DESC");
        }

        /// <summary>
        /// 下一篇
        /// </summary>
        public virtual DataTable GetNextArticle(string id)
        {
            return DbHelper.ExecuteDataTable("SELECT TOP 1 * FROM Web_Article WHERE [id] > " + NumList(id) + " ORDER BY id ASC");
        }

        public virtual int InsertNewArticleReview(ArticleReview info)
        {
            // New reviews get IsRemark 0 and the server's GETDATE() as Date.
            string sql = "INSERT INTO Web_ArticleReview (UserName, [Title], [Content], ArticleID, [Star], IsPass, [IP], ReviewTo, IsRemark, [Date]) VALUES ('"
                + SqlText(info.UserName) + "', '" + SqlText(info.Title) + "', '" + SqlText(info.Content) + "', " + info.ArticleID + ", " + info.Star + ", "
                + info.IsPass + ", '" + SqlText(info.IP) + "', " + info.ReviewTo + ", 0, GETDATE())";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 会员的文章评论，分页（ArticleName 为文章标题）
        /// </summary>
        public virtual DataTable GetArticleReviewPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // @Condition is plain text replaced into both subqueries below, not a SQL parameter.
            // An empty UserName lists every member's reviews.
            string strCondition = UserName != "" ? " AND UserName = '" + SqlText(UserName) + "' " : "";
            // Skips the newest (pageIndex - 1) * pageSize ids and takes the next pageSize.
            // pageIndex 3 with size 10 skips 20 and returns reviews 21 to 30 by descending id;
            // pageIndex 1 makes the skipped set TOP 0, which is empty. The LEFT JOIN keeps reviews
            // whose article is gone, with ArticleName null.
            string strSQL = "SELECT A.*, B.Title AS ArticleName FROM Web_ArticleReview A LEFT JOIN Web_Article B ON B.ID = A.ArticleID"
                + " INNER JOIN (SELECT TOP " + pageSize + " ID FROM Web_ArticleReview WHERE 1=1 @Condition"
                + " AND ID NOT IN (SELECT TOP " + ((pageIndex - 1) * pageSize) + " ID FROM Web_ArticleReview WHERE 1=1 @Condition ORDER BY ID DESC)"
                + " ORDER BY ID DESC) AS pageTable ON pageTable.ID = A.ID ORDER BY A.ID DESC";
            return DbHelper.ExecuteDataTable(strSQL.Replace("@Condition", strCondition));
        }

        public virtual int GetArticleReviewCountByUserName(string UserName)
        {
            string strSQL = "SELECT COUNT(ID) FROM Web_ArticleReview WHERE 1=1";
            if (UserName != "")
                strSQL += " AND UserName = '" + SqlText(UserName) + "'";
            // Uses the same filter as the page query, so the count matches the paging.
            return Convert.ToInt32(DbHelper.ExecuteString(strSQL));
        }
        #endregion

        #region [自定义标签]公告
        /// <summary>
        /// [自定义标签]公告搜索（加 TotalNum 列）
        /// </summary>
        public virtual DataTable GetIndexnoticesearch(string Count, string ShowDate, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            StringBuilder strPage = new StringBuilder();
            FieldList = FieldList.Replace("$", ",");
            StartNumber = NumList(StartNumber.Replace("[", "").Replace("]", ""));
            Count = NumList(Count.Replace("[", "").Replace("]", ""));
            if (SortField.Trim() == "" || SortField.Trim() == "0")
                SortField = "OrderID";
            SortField = SqlName(SortField.Trim());
            if (SortDirection.Trim() != "ASC")
                SortDirection = "DESC";
            string tmpDirection = SortDirection == "DESC" ? "" : "DESC";
            // The filter is empty, so the count and the listing cover every notice.
            string strWhere = "";

            int iTotalRow = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Notice WHERE 1=1" + strWhere));
            // Same window arithmetic as GetIndexarticlesearch: StartNumber rows are skipped, and
            // Count is trimmed to what remains and clamped at 0.
            if (StartNumber != "0")
            {
                int iCurRow = int.Parse(StartNumber) + int.Parse(Count);
                if (iCurRow > iTotalRow)
                    Count = (int.Parse(Count) - (iCurRow - iTotalRow)).ToString();
                if (int.Parse(Count) < 0)
                    Count = "0";
                strPage.Append(" SELECT " + FieldList + " FROM Web_Notice WHERE ID IN (");
                strPage.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                strPage.Append(" SELECT TOP " + iCurRow + " id ," + SortField + " AS OrderID FROM Web_Notice WHERE 1=1" + strWhere);
                strPage.Append(" ORDER BY " + SortField + " " + SortDirection + ") AS Tmp ");
                strPage.Append(" ORDER BY Tmp.OrderID " + tmpDirection + " )");
            }
            else
            {
                // Without paging, a Count of "0" drops the TOP clause.
                strPage.Append("SELECT " + (Count == "0" ? "" : "TOP " + Count + " ") + FieldList + " FROM Web_Notice WHERE 1=1" + strWhere);
            }
            strPage.Append(" ORDER BY " + SortField + " " + SortDirection);
            DataTable dt = DbHelper.ExecuteDataTable(strPage.ToString());
            dt.Columns.Add("TotalNum", typeof(int));
            for (int i = 0; i < dt.Rows.Count; i++)
                dt.Rows[i]["TotalNum"] = iTotalRow;
            return dt;
        }

        public virtual DataTable GetIndexnoticedetail(string id, string FieldList)
        {
            return DbHelper.ExecuteDataTable("SELECT " + FieldList.Replace("$", ",") + " FROM Web_Notice WHERE id = " + NumList(id.Replace("[", "").Replace("]", "")));
        }
        #endregion

        #region 地区联动
        /// <summary>
        /// 某地区的下级地区（指定级别）
        /// </summary>
        public virtual DataTable GetIndexareasearch(string id, string level)
        {
            // An empty level defaults to level 1.
            if (level == "") level = "1";
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Area WHERE HeadID = " + NumList(id) + " AND [Level] = " + NumList(level) + " ORDER BY OrderID, ID");
        }

        /// <summary>
        /// 某级别的地区，headid 不为空时只取其下级
        /// </summary>
        public virtual DataTable GetIndexarealevel(string headid, string level)
        {
            string sql = "SELECT ID, [Name] FROM Web_Area WHERE [Level] = " + NumList(level);
            // Without a headid, every area of the level is returned.
            if (headid != "")
                sql += " AND HeadID = " + NumList(headid);
            return DbHelper.ExecuteDataTable(sql + " ORDER BY OrderID, ID");
        }
        #endregion

        #region 品牌
        /// <summary>
        /// 添加品牌，返回新品牌编号（id 列）
        /// </summary>
        public virtual DataTable InsertBrand(Brand info)
        {
            string sql = "INSERT INTO Web_Brand ([Name], Pinyin, [Company], [Website], OrderID, Content, SrcList, SrcDetail, Description, IsShow, Keywords, Title) VALUES ('"
                + SqlText(info.Name) + "', '" + SqlText(info.Pinyin) + "', '" + SqlText(info.Company) + "', '" + SqlText(info.Website) + "', " + info.OrderID + ", '"
                + SqlText(info.Content) + "', '" + SqlText(info.SrcList) + "', '" + SqlText(info.SrcDetail) + "', '" + SqlText(info.Description) + "', " + info.IsShow + ", '"
                + SqlText(info.Keywords) + "', '" + SqlText(info.Title) + "')";
            // The identity select runs in the same batch as the insert, so the returned table's id
            // column holds the new brand's number.
            sql += " SELECT @@IDENTITY AS id";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 修改品牌，同时改商品中的品牌名
        /// </summary>
        public virtual int EditBrand(Brand info, string id)
        {
            id = NumList(id);
            string sql = "UPDATE Web_Brand SET [Name] = '" + SqlText(info.Name) + "', Pinyin = '" + SqlText(info.Pinyin) + "', [Company] = '" + SqlText(info.Company)
                + "', [Website] = '" + SqlText(info.Website) + "', OrderID = " + info.OrderID + ", Content = '" + SqlText(info.Content) + "', SrcList = '" + SqlText(info.SrcList)
                + "', SrcDetail = '" + SqlText(info.SrcDetail) + "', Description = '" + SqlText(info.Description) + "', IsShow = " + info.IsShow + ", Keywords = '"
                + SqlText(info.Keywords) + "', Title = '" + SqlText(info.Title) + "' WHERE id = " + id;
            // If no brand row was updated, products are left alone and 0 is returned. Otherwise
            // the result is the number of products whose BrandName was rewritten, which can also
            // be 0.
            if (DbHelper.ExecuteNonQuery(sql) <= 0)
                return 0;
            return DbHelper.ExecuteNonQuery("UPDATE Web_Product SET BrandName = '" + SqlText(info.Name) + "' WHERE BrandID = " + id);
        }

        public virtual int InsertBrandCategory(string brandid, string categoryid)
        {
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_BrandCategory (BrandID, CategoryID) VALUES (" + NumList(brandid) + ", " + NumList(categoryid) + ")");
        }

        /// <summary>
        /// flag 为 "0" 时按品牌编号删，否则按分类编号删
        /// </summary>
        public virtual int DeleteBrandCategory(string id, string flag)
        {
            // Any flag other than "0" selects the CategoryID column.
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_BrandCategory WHERE " + (flag == "0" ? "BrandID" : "CategoryID") + " IN (" + NumList(id) + ")");
        }

        /// <summary>
        /// flag 为 "brand" 时取品牌的顶级分类，否则取分类的品牌（name 为分类名或品牌名）
        /// </summary>
        public virtual DataTable GetBrandCategoryByBrandId(string id, string flag)
        {
            string sql;
            // The brand case keeps only top-level categories (HeadID = 0). The INNER JOINs drop
            // link rows whose category or brand no longer exists.
            if (flag == "brand")
                sql = "SELECT P.*, ISNULL(C.[Name], '') AS name FROM Web_BrandCategory P INNER JOIN Web_Category C ON P.CategoryID = C.ID WHERE C.HeadID = 0 AND P.BrandID = " + NumList(id);
            else
                sql = "SELECT P.*, ISNULL(C.[Name], '') AS name FROM Web_BrandCategory P INNER JOIN Web_Brand C ON P.BrandID = C.ID WHERE P.CategoryID = " + NumList(id);
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 配送方式、配送区域
        public virtual int DeleteDelivery(string DllName)
        {
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_Delivery WHERE DllName = '" + SqlText(DllName) + "'");
        }

        /// <summary>
        /// 切换配送方式是否支持货到付款
        /// </summary>
        public virtual void SetCodDelivery(string DllName)
        {
            // Flips the flag: 0 becomes 1, 1 becomes 0, and NULL is treated as 0 and becomes 1.
            DbHelper.ExecuteNonQuery("UPDATE Web_Delivery SET IsCOD = 1 - ISNULL(IsCOD, 0) WHERE DllName = '" + SqlText(DllName) + "'");
        }

        public virtual DataTable GetDeliveryAreaByDllName(string DllName)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_DeliveryArea WHERE DeliveryKey = '" + SqlText(DllName) + "' ORDER BY ID");
        }

        public virtual DataTable GetDeliveryAreaById(string id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_DeliveryArea WHERE ID = " + NumList(id));
        }

        /// <summary>
        /// 配送区域所含的地区
        /// </summary>
        public virtual DataTable GetDeliveryAreaList(string ListID)
        {
            return DbHelper.ExecuteDataTable("SELECT A.[ID], A.[Name] FROM Web_DeliveryAreaList L INNER JOIN Web_Area A ON A.[ID] = L.AreaID WHERE L.DeliveryAreaID = " + NumList(ListID));
        }

        /// <summary>
        /// 配送区域的地区改为 arealist（逗号分隔的地区编号）
        /// </summary>
        private void SetDeliveryAreaList(string id, string arealist)
        {
            List<string> sqls = new List<string>();
            // Existing area rows are deleted first, so the list is replaced, not merged. An empty
            // arealist leaves the delivery area with no areas.
            sqls.Add("DELETE FROM Web_DeliveryAreaList WHERE DeliveryAreaID = " + id);
            if (arealist != "")
            {
                // Each id becomes one insert, so "3,7" adds two rows.
                foreach (string area in NumList(arealist).Split(','))
                    sqls.Add("INSERT INTO Web_DeliveryAreaList (DeliveryAreaID, AreaID) VALUES (" + id + ", " + area + ")");
            }
            // The delete and the inserts are passed together to ExcuteTransactionSql.
            DbHelper.ExcuteTransactionSql(sqls);
        }

        public virtual int InsertDeliveryArea(DeliveryArea info, string arealist)
        {
            string sql = "INSERT INTO Web_DeliveryArea ([Name], Description, DeliveryKey, QueryArray, OrderID) VALUES ('" + SqlText(info.Name) + "', '" + SqlText(info.Description)
                + "', '" + SqlText(info.DeliveryKey) + "', '" + SqlText(info.QueryArray) + "', " + info.OrderID + ")";
            sql += " SELECT @@IDENTITY AS ID";
            // Rows[0][0] is the new identity from the batch. The method returns 0 once the area
            // list is written.
            SetDeliveryAreaList(DbHelper.ExecuteDataTable(sql).Rows[0][0].ToString(), arealist);
            return 0;
        }

        public virtual int UpdateDeliveryArea(string id, DeliveryArea info, string arealist)
        {
            id = NumList(id);
            // An update leaves DeliveryKey and OrderID unchanged.
            DbHelper.ExecuteNonQuery("UPDATE Web_DeliveryArea SET [Name] = '" + SqlText(info.Name) + "', Description = '" + SqlText(info.Description) + "', QueryArray = '"
                + SqlText(info.QueryArray) + "' WHERE ID = " + id);
            SetDeliveryAreaList(id, arealist);
            return 0;
        }

        public virtual int DeleteDeliveryArea(string ids)
        {
            ids = NumList(ids);
            // Area list rows are deleted first, then the delivery areas. The result counts only
            // the delivery areas removed.
            DbHelper.ExecuteNonQuery("DELETE FROM Web_DeliveryAreaList WHERE DeliveryAreaID IN (" + ids + ")");
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_DeliveryArea WHERE ID IN (" + ids + ")");
        }
        #endregion

        #region 邮件类别、订阅类别
        public virtual DataTable GetEmailCategory()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_EmailCategory ORDER BY id DESC");
        }

        public virtual DataTable GetEmailCategorySearch(string txtName)
        {
            string sql = "SELECT * FROM Web_EmailCategory WHERE 1=1";
            if (txtName != "")
                sql += " AND [Name] LIKE '%" + SqlText(txtName) + "%'";
            return DbHelper.ExecuteDataTable(sql + " ORDER BY [id] DESC");
        }

        public virtual int InsertEmailCategory(EmailCategory info)
        {
            // Values go in as SqlParameter objects. A null Name or Description is stored as an
            // empty string.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_EmailCategory ([name], [Description]) VALUES (@Name, @Description)",
                new System.Data.SqlClient.SqlParameter("@Name", info.Name ?? ""), new System.Data.SqlClient.SqlParameter("@Description", info.Description ?? ""));
        }

        public virtual int EditEmailCategory(EmailCategory info, string id)
        {
            // @Id comes from int.Parse, which throws on a non-numeric id.
            return DbHelper.ExecuteNonQuery("UPDATE Web_EmailCategory SET [name] = @Name, [Description] = @Description WHERE [id] = @Id",
                new System.Data.SqlClient.SqlParameter("@Name", info.Name ?? ""), new System.Data.SqlClient.SqlParameter("@Description", info.Description ?? ""),
                new System.Data.SqlClient.SqlParameter("@Id", int.Parse(id)));
        }

        /// <summary>
        /// 删除邮件类别，编号为 1 的类别不删
        /// </summary>
        public virtual int DeleteEmailCategory(string ids)
        {
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_EmailCategory WHERE [id] IN (" + NumList(ids) + ") AND [id] <> 1");
        }

        public virtual DataTable GetSubscriptionCategory()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_SubscriptionCategory ORDER BY id DESC");
        }
        #endregion

        #region 订单改价
        /// <summary>
        /// 修改订单价格并记录日志；成功返回 -1，失败返回 0
        /// </summary>
        public virtual int UpdateOrderPrice(string OrderNumber, decimal price, string remark, string adminName)
        {
            DBTran conn = null;
            try
            {
                conn = new DBTran();
                conn.BeginTran();
                // Zero rows updated means no order has that number. Throwing sends control to the
                // catch, which rolls back and returns 0.
                if (conn.ExecSql("UPDATE Web_Order SET [Price] = " + Dec(price) + " WHERE Number = '" + SqlText(OrderNumber) + "'") <= 0)
                    throw new ArgumentOutOfRangeException("OrderNumber");
                // The log keeps the order number, the new price, the client IP from
                // utils.GetTrueIp and the remark, stamped with GETDATE().
                conn.ExecSql("INSERT INTO Web_OrderPriceModifytLog (OrderNumber, ModifyPrice, [IP], [Remark], [Date]) VALUES ('" + SqlText(OrderNumber) + "', " + Dec(price)
                    + ", '" + SqlText(utils.GetTrueIp()) + "', '" + SqlText(remark) + "', GETDATE())");
                conn.Commit();
                return -1;
            }
            catch
            {
                // conn is null only when creating the DBTran failed, in which case there is
                // nothing to roll back. Any exception, including one from Commit, ends with 0.
                if (conn != null)
                    conn.RollBack();
                return 0;
            }
        }

        public virtual DataTable GetOrderPriceModifytLog(string OrderNumber)
        {
            string sql = "SELECT * FROM Web_OrderPriceModifytLog WHERE 1=1";
            // An empty order number lists all logs, newest first.
            if (OrderNumber != "")
                sql += " AND OrderNumber = '" + SqlText(OrderNumber) + "'";
            return DbHelper.ExecuteDataTable(sql + " ORDER BY ID DESC");
        }
        #endregion
    }
}
