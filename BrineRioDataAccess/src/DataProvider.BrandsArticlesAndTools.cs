/*
 * Builds SQL text for brands, products, articles, article categories and reviews, runs it through
 * DbHelper, and returns DataTables, strings or affected-row counts. It also holds tools that work
 * on any table: swapping or reassigning orderid values, checking whether a value exists, deleting
 * by an id list, and issuing or reading IDs. The search methods share one pattern. They clean
 * bracket-wrapped and $-separated arguments, then build one filter fragment that feeds both a
 * COUNT(*) query and the row query. When StartNumber is non-zero, they wrap the row query in a
 * nested TOP/TOP page. The brand and article searches add a TotalNum column that repeats the
 * filter's full count on every row. Quoted text values pass through EscapeSqlLiteral.
 */
namespace BrineRio.Data.Access
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Text;
	using Microsoft.Practices.EnterpriseLibrary.Data;
	using BrineRio.Common;
	using BrineRio.Config;
	using BrineRio.Data;
    using BrineRio.Entity;

    public partial class DataProvider : IDataProvider
    {
        #region Web_Brand
        /// <summary>
        /// Web_Brand查询
        /// </summary>
        public DataTable GetIndexbrandsearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList, string range)
        {
            string strSQL = string.Empty;
            StringBuilder strName = new StringBuilder();
            StringBuilder strName2 = new StringBuilder();
            string strSortDirection = string.Empty;
            string strHitCount = string.Empty;

            // FieldList arrives with $ in place of commas, so "id$Name" becomes the column list
            // "id,Name". Brackets are stripped from StartNumber and range, so "[10]" becomes "10".
            FieldList = FieldList.Replace("$", ",");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");
            range = range.Replace("[", "").Replace("]", "");

            

            // range is read as "start-stop". For example, "c-f" gives rangestart "c" and rangestop
            // "f". A value without '-' splits into one element and keeps the defaults "a" and "z".
            // This includes the empty string, which splits to a single "".
            string[] rangearr = range.Split('-');
            string rangestart = "a";
            string rangestop = "z";
            if (rangearr.Length != 1)
            {
                rangestart = rangearr[0];
                rangestop = rangearr[1];
            }

            // In this method "0" marks an unset argument. SortField then falls back to OrderID and
            // SortDirection to DESC.
            if (SortField.Trim() == "0")
                SortField = "OrderID";
            if (SortDirection.Trim() == "0")
                SortDirection = "DESC";
            // strSortDirection is the reverse of SortDirection: "DESC" gives "" (ascending) and
            // anything else gives "DESC". The paging query uses it to read its inner window
            // backwards, so the middle TOP picks the last rows of that window.
            if (string.Equals(SortDirection.Trim(), "DESC", StringComparison.OrdinalIgnoreCase))
                strSortDirection = "";
            else
                strSortDirection = "DESC";
            if (StartNumber == "0")
                StartNumber = "0";

            // With Count empty or "0" no TOP limit is applied. This first query is only used when
            // StartNumber is "0"; the paging branch replaces it entirely.
            if (Count.Trim() == "" || Count.Trim() == "0")
                strName.Append("SELECT " + FieldList + " FROM Web_Brand");
            else
                strName.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Brand");


            
            // IsShow=1 keeps only rows flagged for display. "1=1" lets every later fragment start
            // with " AND".
            strName.Append(" WHERE 1=1 AND IsShow=1");

            // The pinyin filter is added only for a narrowed range; "" or "a-z" returns all
            // letters. The first letter of pinyin must lie between rangestart and rangestop
            // inclusive, so "c-f" keeps c, d, e and f.
            if (range != "" && range != "a-z")
            {
                strName2.Append(" AND LEFT(pinyin,1) <= '" + EscapeSqlLiteral(rangestop) + "' AND LEFT(pinyin,1) >= '" + EscapeSqlLiteral(rangestart) + "'");
            }
                
            // total uses the same fragment as the row query, so it counts every matching visible
            // brand regardless of Count and StartNumber. It is used both to trim the last page and
            // to fill TotalNum.
            int total = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Brand WHERE 1=1 AND IsShow=1 " + strName2.ToString()));

            //分页功能SQL
            if (StartNumber != "0")
            {
                // end is the position just past the requested page. For example, StartNumber 10,
                // Count 10 and total 15 give end 20. Count becomes 10-(20-15)=5, and the reversed
                // middle TOP 5 picks rows 11 to 15. Without this trim, it would take the last 10
                // of the 15 rows (6 to 15) and repeat rows from the previous page.
                int end = int.Parse(StartNumber) + int.Parse(Count);
                if (end > total)
                {
                    Count = (int.Parse(Count) - (end - total)).ToString();
                }
                // A start past the end, such as StartNumber 30 with Count 10 and total 15, trims
                // Count to -15. The line below clamps it to 0.
                if (int.Parse(Count) < 0)
                    Count = "0";

                // Page query: the innermost SELECT takes the first end ids in the requested order,
                // and the middle SELECT takes the last Count of them by reading in reverse. The
                // outer SELECT fetches FieldList for those ids.
                strName = new StringBuilder();
                strName.Append(" SELECT " + FieldList + " FROM Web_Brand WHERE ID IN (");
                strName.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                // SortField is aliased as OrderID so the middle ORDER BY can use a fixed name.
                // When SortField is OrderID itself, the text reads "OrderID AS OrderID".
                strName.Append(" SELECT TOP " + end + " id ," + SortField + " AS OrderID FROM Web_Brand WHERE 1=1 AND IsShow=1");
                strName.Append(strName2.ToString());
                strName.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                strName.Append(" ORDER BY Tmp.OrderID " + strSortDirection + "");
                strName.Append(" )");
            }
            else
            {
                // Without paging, the filter fragment goes straight after the WHERE of the first
                // query.
                strName.Append(strName2.ToString());
            }

            // This ORDER BY ends both forms. In the paged form it orders the outer SELECT,
            // restoring the requested direction after the reversed middle step.
            strName.Append(" ORDER BY " + SortField + " " + SortDirection);
            DataTable dt = DbHelper.ExecuteDataTable(strName.ToString());

            // TotalNum is added after the fetch and set on each row to the full filtered count. An
            // empty result still gets the column but has no rows to carry the value.
            dt.Columns.Add("TotalNum", typeof(int));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["TotalNum"] = total.ToString();
            }
            return dt;
        }

        /// <summary>
        /// Web_Brand详细页面
        /// </summary>
        public DataTable GetIndexbranddetail(string id, string FieldList)
        {
            // The id goes through int.Parse after the brackets are stripped. "[42]" becomes "42",
            // and a non-numeric id throws FormatException before any SQL runs.
            id = int.Parse(id.Replace("[", "").Replace("]", "")).ToString();
            FieldList = FieldList.Replace("$", ",");
            String strSQL = "SELECT " + FieldList + " FROM Web_Brand WHERE id = " + id;
            return DbHelper.ExecuteDataTable(strSQL);
        }
        #endregion

        #region Web_Product
        /// <summary>
        /// Web_Product查询
        /// </summary>
        public DataTable GetIndexbrandpro(string id, string FieldList, string StartNumber, string Count, string SortField, string SortDirection)
        {
            // Lists the products of one brand; id is the BrandID after bracket stripping.
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            string strSQL = string.Empty;
            StringBuilder strName = new StringBuilder();
            StringBuilder strName2 = new StringBuilder();
            string strSortDirection = string.Empty;
            string strHitCount = string.Empty;

            FieldList = FieldList.Replace("$", ",");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");
            SortField = SortField.Replace("[", "").Replace("]", "");
            SortDirection = SortDirection.Replace("[", "").Replace("]", "");
            Count = Count.Replace("[", "").Replace("]", "").Replace("||", ",");


            // Unlike the brand search, an empty string marks an unset argument here. SortField
            // then defaults to OrderID, SortDirection to DESC and StartNumber to "0".
            if (SortField.Trim() == "")
                SortField = "OrderID";
            if (SortDirection.Trim() == "")
                SortDirection = "DESC";
            if (string.Equals(SortDirection.Trim(), "DESC", StringComparison.OrdinalIgnoreCase))
                strSortDirection = "";
            else
                strSortDirection = "DESC";
            if (StartNumber == "")
                StartNumber = "0";

            if (Count.Trim() == "" || Count.Trim() == "0")
                strName.Append("SELECT " + FieldList + " FROM Web_Product");
            else
                strName.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Product");

            strName.Append(" WHERE 1=1");
            bool gotKeyWords = false;



            // Filter fragment: products of the given brand with IsOnSale = 1. It is shared by the
            // count and the row query.
            strName2.Append(" AND BrandID = " + id);
            strName2.Append(" AND IsOnSale = 1");

            // total is only used to trim the last page here; this method adds no TotalNum column.
            int total = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Product WHERE 1=1 " + strName2.ToString()));

            //分页功能SQL
            if (StartNumber != "0")
            {
                // The same page trimming as the brand search: Count shrinks by however far end
                // passes total, and is clamped at 0.
                int end = int.Parse(StartNumber) + int.Parse(Count);
                if (end > total)
                {
                    Count = (int.Parse(Count) - (end - total)).ToString();
                }
                if (int.Parse(Count) < 0)
                    Count = "0";

                strName = new StringBuilder();
                strName.Append(" SELECT " + FieldList + " FROM Web_Product WHERE ID IN (");
                strName.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                strName.Append(" SELECT TOP " + end + " id ," + SortField + " AS OrderID FROM Web_Product WHERE 1=1");
                strName.Append(strName2.ToString());
                strName.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                strName.Append(" ORDER BY Tmp.OrderID " + strSortDirection + "");
                strName.Append(" )");
            }
            else
            {
                strName.Append(strName2.ToString());
            }

            // This ORDER BY closes both the paged and non-paged forms, as in the brand search.
            strName.Append(" ORDER BY " + SortField + " " + SortDirection);

            return DbHelper.ExecuteDataTable(strName.ToString());
        }
        #endregion

        #region Web_Article
        /// <summary>
        /// Web_Article查询
        /// </summary>
        public DataTable GetIndexarticlesearch(string CategoryID, string Count, string ShowDate, string IncludeChild, string SortField, string SortDirection, string ChildCategoryID, string IncludeExtent, string StartNumber, string FieldList, string TypeIndex)
        {
            string strSQL = string.Empty;
            StringBuilder strName = new StringBuilder();
            StringBuilder strName2 = new StringBuilder();
            string strSortDirection = string.Empty;
            string strHitCount = string.Empty;

            FieldList = FieldList.Replace("$", ",");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");
            CategoryID = CategoryID.Replace("[", "").Replace("]", "");


            // An empty SortField falls back to OrderID, and "HitCount" is mapped to the Hits
            // column.
            if (SortField.Trim() == "")
                SortField = "OrderID";
            if (SortField.ToString() == "HitCount")
            {
                SortField = "Hits";
            }
            if (SortDirection.Trim() == "")
                SortDirection = "DESC";
            if (string.Equals(SortDirection.Trim(), "DESC", StringComparison.OrdinalIgnoreCase))
                strSortDirection = "";
            else
                strSortDirection = "DESC";
            // A CategoryID of "0" (or empty) together with a ChildCategoryID of "0" adds no
            // category filter.
            if (CategoryID == "")
                CategoryID = "0";
            if (StartNumber == "")
                StartNumber = "0";

            if (Count.Trim() == "" || Count.Trim() == "0")
                strName.Append("SELECT " + FieldList + " FROM Web_Article");
            else
                strName.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Article");

            strName.Append(" WHERE 1=1");
            bool gotKeyWords = false;
            if (ShowDate != "0" && ShowDate != "")
            {
            }
            // When ChildCategoryID is a positive index, CategoryID is replaced by the id of that
            // child of CategoryID (1-based, per GetArticleCategoryByIndex). If no such child
            // exists it becomes "0".
            if (ChildCategoryID != "0" || CategoryID != "0")
            {
                if (ChildCategoryID == "0" || ChildCategoryID.Trim() == "")
                {
                }
                else
                {
                    CategoryID = GetArticleCategoryByIndex(CategoryID, int.Parse(ChildCategoryID));
                }
                // Matches articles placed directly in the category, or whose CategoryFamily
                // contains ",id,". Wrapping the id in commas makes 7 match ",1,7,12," but not
                // ",17,".
                strName2.Append(" AND (CategoryID = " + CategoryID);
                strName2.Append(" OR INSTR( CategoryFamily,',"+CategoryID+",') > 0)");
            }
            // IncludeExtent, with brackets stripped and trimmed, is a title keyword matched
            // anywhere in Title. An empty value adds no condition.
            IncludeExtent = IncludeExtent.Replace("[", "").Replace("]", "");
            string keywords = IncludeExtent.Trim();
            if (keywords != "")
            {
                strName2.Append(" AND [Title] LIKE '%" + EscapeSqlLiteral(keywords) + "%'");
            }
            strName2.Append(" AND IsShow = 1");
            // TypeIndex "1", "2", "3" and "5" each require one code in the comma-separated
            // ArticlePropertyCode. Padding the column with commas matches whole entries only, so
            // "ab,tj" becomes ",ab,tj," and contains ",tj,". "4" requires IsImageArticle = 1; any
            // other value adds nothing.
            switch (TypeIndex)
            {
                case "1":
                    strName2.Append(" AND INSTR(',' + ArticlePropertyCode + ',',',tj,' ) > 0");
                    break;

                case "2":

                    strName2.Append(" AND INSTR(',' + ArticlePropertyCode + ',',',tt,' ) > 0");
                    break;
                case "3":

                    strName2.Append(" AND INSTR(',' + ArticlePropertyCode + ',',',ld,' ) > 0");
                    break;
                case "4":

                    strName2.Append(" AND IsImageArticle = 1");
                    break;
                case "5":
                    strName2.Append(" AND INSTR(',' + ArticlePropertyCode + ',',',jh,' ) > 0");
                    break;
            }

            // Counts every article matching the fragment; this feeds page trimming and the
            // TotalNum column.
            int total = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Article WHERE 1=1 " + strName2.ToString()));

            //分页功能SQL
            if (StartNumber != "0")
            {
                int end = int.Parse(StartNumber) + int.Parse(Count);
                if (end > total)
                {
                    Count = (int.Parse(Count) - (end - total)).ToString();
                }
                if (int.Parse(Count) < 0)
                    Count = "0";

                strName = new StringBuilder();
                strName.Append(" SELECT " + FieldList + " FROM Web_Article WHERE ID IN (");
                strName.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                strName.Append(" SELECT TOP " + end + " id ," + SortField + " AS OrderID FROM Web_Article WHERE 1=1");
                strName.Append(strName2.ToString());
                strName.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                strName.Append(" ORDER BY Tmp.OrderID " + strSortDirection + "");
                strName.Append(" )");
            }
            else
            {
                strName.Append(strName2.ToString());
            }

            strName.Append(" ORDER BY " + SortField + " " + SortDirection);

            // Only this search passes its SQL through ConvertReplace before running it.
            DataTable dt = DbHelper.ExecuteDataTable(ConvertReplace(strName.ToString()));

            // As in the brand search, each returned row carries the full filtered count in
            // TotalNum.
            dt.Columns.Add("TotalNum", typeof(int));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["TotalNum"] = total.ToString();
            }
            return dt;
        }

        /// <summary>
        /// Plain text replacements on a finished query. "OrderID AS OrderID" collapses to
        /// "OrderID", and "SELECT TOP 0" becomes "SELECT TOP 1". As a result, a page whose Count
        /// was trimmed to 0 asks for one id instead of none.
        /// </summary>
        public string ConvertReplace(string dt)
        {
            dt = dt.Replace("OrderID AS OrderID", "OrderID");
            dt = dt.Replace("SELECT TOP 0", "SELECT TOP 1");
            return dt;
        }

        /// <summary>
        /// 获取文章分类下的N级分类
        /// </summary>
        /// <param name="categoryid"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetArticleCategoryByIndex(string categoryid, int index)
        {
            // Children of categoryid are rows whose headid equals it, ordered by OrderID
            // descending. index is 1-based: if the ordered children have ids 9, 4 and 6, index 2
            // returns "4".
            string sql = "SELECT id FROM Web_ArticleCategory WHERE headid = " + categoryid + " ORDER BY OrderID DESC";

            DataTable dt = DbHelper.ExecuteDataTable(sql);

            int rows = dt.Rows.Count;

            // Fewer children than index returns "0". An index of 0 or below also ends with "0",
            // because the loop never meets i = index-1.
            if (rows < index)
            {
                return "0";
            }
            else
            {
                // The loop returns the row at position index-1; reaching its end falls through to
                // "0".
                for (int i = 0; i < rows; i++)
                {
                    if (index - 1 == i)
                    {
                        return dt.Rows[i][0].ToString();
                    }
                }
                return "0";
            }
        }


        /// <summary>
        /// Web_Article详细页面
        /// </summary>
        public DataTable GetIndexarticledetail(string id, string FieldList)
        {
            string strSQL = string.Empty;
            string strAttachmentSQL = string.Empty;
            string strProductSQL = string.Empty;
            FieldList = FieldList.Replace("$", ",");
            id = id.Replace("[", "").Replace("]", "");

            // Fetches the requested fields of the article.
            strSQL = "SELECT " + FieldList + " FROM Web_Article WHERE id=" + id;
            DataTable dt = DbHelper.ExecuteDataTable(strSQL);

            // Attachments are joined to the article through Web_ArticleAttachment. Column index 3
            // of A.* is read below as the file path, so this depends on the column order of
            // Web_Attachment.
            strAttachmentSQL = "SELECT A.*, IIF(ISNULL(B.AttachmentID), -1,B.AttachmentID) AS AttachmentID " +
                "  FROM (Web_Attachment A " +
                "  INNER JOIN Web_ArticleAttachment B " +
                "   ON A.ID = B.AttachmentID) Where B.ArticleID = " + id + "";

            DataTable dtAttachment = DbHelper.ExecuteDataTable(strAttachmentSQL);
            int nAttachmentNum = dtAttachment.Rows.Count;

            // articleattachmenturl is added after the fetch and filled only on the first article
            // row. Each attachment appends one download link with a "../../" relative path
            // followed by <br>.
            dt.Columns.Add("articleattachmenturl", typeof(string));

            for (int i = 0; i < nAttachmentNum && dt.Rows.Count > 0; i++)
            {
                DataRow dr = dt.Rows[0];
                // The first append adds to DBNull, which concatenates as "", so two attachments
                // give exactly two links.
                dr["articleattachmenturl"] = dr["articleattachmenturl"] + "<a href='../../" + dtAttachment.Rows[i][3].ToString() + "'>下载</a><br>";
            }
            return dt;
        }

        /// <summary>
        /// Web_Article详细页面
        /// </summary>
        public DataTable GetIndexarticletitle(string id)
        {
            // int.Parse validates the id before it is written into the query twice.
            id = int.Parse(id).ToString();
            // Returns id, Name and Level of the article's own category and of every category whose
            // id appears in that category's Family list. Family is wrapped in commas so ",3,"
            // matches whole entries only. Rows are ordered by Level.
            string strSQL = " "
        + " SELECT "
        + "		id,"
        + "           [Name],"
        + "           [Level]"
        + " FROM "
        + "		Web_ArticleCategory"
        + " WHERE "
        + "		"
        + " INSTR( "
        + " ','" 
    + " + ("
    + "        SELECT "
    + "		Family"
    + "        FROM "
    + "		Web_ArticleCategory"
    + "        WHERE"
    + "		ID = "
    + "         (" 
    + "            SELECT"
    + "			categoryid"
    + "            FROM"
    + "			Web_Article"
    + "            WHERE"
    + "			id = "
    + id
    + "        )"
    + "    ) + ','"
    + ",','" 
    + " + LTRIM(STR(id)) + ',' "
    + " ) > 0"
    + " OR id = " 
    + "         (" 
    + "            SELECT"
    + "			categoryid"
    + "            FROM"
    + "			Web_Article"
    + "            WHERE"
    + "			id = "
    + id
    + "        )"
    + " ORDER BY [Level]";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 记录文章被浏览的次数，每次文章浏览过之后，被调用的次数增加
        /// </summary>
        /// <param name="id">文章的ID</param>
        /// <returns>成功或失败</returns>
        public int RecordArticleHits(string id)
        {
            // int.Parse validates the id. Hits grows by one, and the affected-row count is
            // returned: 0 when no article has that ID.
            string strSQL = "UPDATE Web_Article SET Hits = Hits + 1 WHERE ID = " + int.Parse(id);
            return DbHelper.ExecuteNonQuery(strSQL);
        }
        #endregion

        #region Web_ArticleCategory
        /// <summary>
        /// Web_ArticleCategory二级类别查询
        /// </summary>
        public DataTable GetIndexarticlecategorysecondsearch(string CategoryID, string Count, string ChildCategoryID, string StartNumber, string FieldList)
        {
            // Delegates with the same arguments; both names give identical results.
            return GetIndexarticlecategorysearch(CategoryID, Count, ChildCategoryID, StartNumber, FieldList);
        }

        /// <summary>
        /// Web_ArticleCategory查询
        /// </summary>
        public DataTable GetIndexarticlecategorysearch(string CategoryID, string Count, string ChildCategoryID, string StartNumber, string FieldList)
        {
            string strSQL = string.Empty;
            StringBuilder strName = new StringBuilder();

            FieldList = FieldList.Replace("$", ",");
            CategoryID = CategoryID.Replace("[", "").Replace("]", "");

            // An empty StartNumber means no paging.
            if (StartNumber == "")
                StartNumber = "0";
            // With Count empty or "0" no TOP limit is applied; the paging branch below replaces
            // this builder.
            if (Count.Trim() == "" || Count.Trim() == "0")
                strName.Append("SELECT " + FieldList + " FROM Web_ArticleCategory");
            else
                strName.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_ArticleCategory");

            strName.Append(" WHERE 1=1");


            //分页功能SQL
            if (StartNumber != "0")
            {
                // The paging branch leaves the innermost SELECT open. The HeadID condition below
                // is appended inside it, and the block further down closes it. Count is not
                // trimmed here. With StartNumber 5 and Count 5, the inner query takes 10 rows by
                // OrderID DESC and the middle keeps the 5 with the lowest OrderID, positions 6 to
                // 10.
                strName = new StringBuilder();
                strName.Append(" SELECT " + FieldList + " FROM Web_ArticleCategory WHERE ID IN (");
                strName.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                strName.Append(" SELECT TOP " + (int.Parse(StartNumber) + int.Parse(Count)) + " id ,OrderID AS OrderID FROM Web_ArticleCategory WHERE 1=1");
            }
            bool gotKeyWords = false;

            if (CategoryID == "")
                CategoryID = "0";
            // Filters to children of CategoryID or, when ChildCategoryID is an index, to children
            // of that child of CategoryID. A missing child gives HeadID = 0.
            if (ChildCategoryID == "0" || ChildCategoryID.Trim() == "")
            {
                strName.Append(" AND HeadID = " + CategoryID);
            }
            else
            {
                CategoryID = GetArticleCategoryByIndex(CategoryID, int.Parse(ChildCategoryID));
                strName.Append(" AND HeadID = " + CategoryID);
            }

            // Closes the nested page query. Its middle step orders ascending, the reverse of the
            // inner DESC.
            if (StartNumber != "0")
            {
                strName.Append(" Order BY OrderID DESC) AS Tmp ");
                strName.Append(" ORDER BY Tmp.OrderID");
                strName.Append(" )");
            }
            // The outer ORDER BY puts the result, paged or not, in OrderID descending order.
            strName.Append(" ORDER BY OrderID DESC");

            return DbHelper.ExecuteDataTable(strName.ToString());
        }

        /// <summary>
        /// Web_ArticleCategory查询
        /// </summary>
        public DataTable GetIndexarticlecategorysearchsecond(string CategoryID)
        {
            string strSQL = string.Empty;

            CategoryID = CategoryID.Replace("[", "").Replace("]", "");


            // Returns all columns of the direct children of CategoryID, highest OrderID first.
            strSQL = " SELECT * FROM Web_ArticleCategory WHERE headid = " + CategoryID + " ORDER BY OrderID DESC";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// Web_ArticleCategory查询
        /// </summary>
        public DataTable GetIndexarticlesecondcategorysearch(string CategoryID)
        {
            string strSQL = string.Empty;

            CategoryID = CategoryID.Replace("[", "").Replace("]", "");


            // Same query as GetIndexarticlecategorysearchsecond.
            strSQL = " SELECT * FROM Web_ArticleCategory WHERE headid = " + CategoryID + " ORDER BY OrderID DESC";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// Web_Article查询
        /// </summary>
        public DataTable GetLastArticle(string id)
        {
            string strSQL = string.Empty;
            // Previous article: the highest id below the given one. int.Parse validates the id,
            // and the table is empty when none exists.
            strSQL = "SELECT TOP 1 * FROM Web_Article WHERE [id] < " + int.Parse(id) + " ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// Web_Article查询
        /// </summary>
        public string GetIndexarticlelist(string id)
        {
            // Counts articles in category id or whose CategoryFamily contains ",id,". The INSTR
            // position is used directly as the condition, so any non-zero position counts as a
            // match.
            string strSQL = "SELECT COUNT(*) FROM Web_Article WHERE CategoryID = " + id + " OR INSTR( CategoryFamily,',"+id+",')";
            // An id of "0" counts every article, with no category condition.
            if (id == "0")
            {
                strSQL = "SELECT COUNT(*) FROM Web_Article";
            }
            return DbHelper.ExecuteString(strSQL);
        }

        /// <summary>
        /// Web_Article查询
        /// </summary>
        public DataTable GetNextArticle(string id)
        {
            string strSQL = string.Empty;

            // Next article: the lowest id above the given one, or an empty table when none exists.
            strSQL = "SELECT TOP 1 * FROM Web_Article WHERE [id] > " + id + " ORDER BY id ASC";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// Web_ArticleCategory详细页面
        /// </summary>
        public DataTable GetIndexarticlecategorydetail(string id, string FieldList)
        {
            string strSQL = string.Empty;

            FieldList = FieldList.Replace("$", ",");
            id = id.Replace("[", "").Replace("]", "");

            // Fetches the requested fields of one category after bracket stripping.
            strSQL = "SELECT " + FieldList + " FROM Web_ArticleCategory WHERE [id]=" + id;
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// Web_ArticleCategory详细页面
        /// </summary>
        public DataTable GetIndexarticlelisttitle(string id)
        {
            // Returns id, Name and Level of the category itself and of categories whose ",id,"
            // occurs in its Family value, ordered by Level.
            string strSQL = " "
        + " SELECT "
        + "		[id],"
        + "           [Name],"
        + "           [Level]"
        + " FROM "
        + "		Web_ArticleCategory"
        + " WHERE "
        + "		 "
        + " INSTR( "
        + "        ("
    + "        SELECT "
    + "		Family"
    + "        FROM "
    + "		Web_ArticleCategory"
    + "        WHERE"
    + "		ID = "
    + id
    + "    ),','"
            + " + LTRIM(STR(id)) + ',' "
    + " ) > 0"
    + " OR id = "
    + id
    + " ORDER BY [Level]";

            return DbHelper.ExecuteDataTable(strSQL);
        }
        #endregion

        #region Web_ArticleReview
        /// <summary>
        /// Web_ArticleReview查询
        /// </summary>
        public DataTable GetIndexarticlereviewsearch(string id, string FieldList, string ispass)
        {
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            ispass = ispass.Replace("[", "").Replace("]", "");

            string strSQL = "SELECT " + FieldList + " FROM Web_ArticleReview WHERE ArticleID = "
                + id + " ORDER BY id DESC";

            // When ispass is "0", only reviews with ispass = 1 are returned; any other value
            // returns all reviews of the article. Newest id comes first.
            if (ispass == "0")
            {
                strSQL = "SELECT " + FieldList + " FROM Web_ArticleReview WHERE ArticleID = "
                + id + " AND ispass = 1 ORDER BY id DESC";
            }

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// Web_ArticleReview主页面
        /// </summary>
        public int InsertNewArticleReview(ArticleReview info)
        {
            // Text fields go through EscapeSqlLiteral. ArticleID, Star and IsPass are also written
            // inside quotes. The return value is the affected-row count from ExecuteNonQuery.
            string strSQL = "INSERT INTO Web_ArticleReview ("
                + "  UserName,"
                + "  [Title],"
                + " [Content],"
                + " ArticleID,"
                + "  [Star],"
                + "  IsPass,"
                + "  [IP]"
                + "  ) VALUES ("
                + "  '" + EscapeSqlLiteral(info.UserName) + "',"
                + "  '" + EscapeSqlLiteral(info.Title) + "',"
                + "  '" + EscapeSqlLiteral(info.Content) + "',"
                + "  '" + info.ArticleID + "',"
                + "  '" + info.Star + "',"
                + "  '" + info.IsPass + "',"
                + "  '" + EscapeSqlLiteral(info.IP) + "'"
                +"  ) ";

            return DbHelper.ExecuteNonQuery(strSQL);
        }
        #endregion

        #region Tool

        /// <summary>
        /// 交换任意表的orderid的排序，direction可选值：up，down
        /// </summary>
        /// <param name="id">要移动的ID</param>
        /// <param name="direction">方向</param>
        /// <param name="tablename">任意表</param>
        /// <returns>is ok</returns>
        public int MoveData(string id, string direction, string tablename)
        {
            id = SqlNumber(id); // 页面回发的 id 按数字写入下面的语句(事务中的语句不带参数)
            // Row 0 holds the id and orderid of the record being moved, and row 1 those of the
            // neighbour it swaps with.
            string[,] arrOrderID = new string[2, 2];

            string strSQL = string.Empty;
            DataRow dr;

            // dtSql collects both UPDATE statements, one per row in its "sql" column, and hands
            // them to ExcuteTransactionSql in a single call.
            DataTable dtSql = new DataTable("SqlTable");
            dtSql.Columns.Add("sql", typeof(string));

            // "down" swaps with the row holding the smallest orderid above the current one. If id
            // 5 has orderid 3 and id 8 has orderid 4, id 5 gets 4 and id 8 gets 3.
            if (direction == "down")//按下去的话是orderid  大于，
            {
                strSQL = "SELECT orderid FROM " + tablename + " WHERE [id] = " + id;
                arrOrderID[0, 0] = id;
                arrOrderID[0, 1] = DbHelper.ExecuteString(strSQL);

                strSQL = "SELECT TOP 1 * FROM " + tablename + " WHERE orderid > " + arrOrderID[0, 1]
                    + " ORDER BY orderid ASC";

                DataTable dt = DbHelper.ExecuteDataTable(strSQL);
                // With no neighbour in that direction, nothing changes. The return value is 0 for
                // both a swap and no swap; only an unknown direction returns 1.
                if (dt.Rows.Count != 0)
                {
                    arrOrderID[1, 0] = dt.Rows[0]["id"].ToString();
                    arrOrderID[1, 1] = dt.Rows[0]["orderid"].ToString();
                }
                else
                    return 0; // 已在一端,没有可交换的记录


                strSQL = "UPDATE " + tablename + " SET orderid = " + arrOrderID[1, 1]
                    + " WHERE [id] = " + arrOrderID[0, 0];
                dtSql.Rows.Add(new object[] { strSQL });

                strSQL = "UPDATE " + tablename + " SET orderid = " + arrOrderID[0, 1]
                    + " WHERE [id] = " + arrOrderID[1, 0];
                dtSql.Rows.Add(new object[] { strSQL });

                DbHelper.ExcuteTransactionSql(dtSql);
                return 0;
            }
            else if (direction == "up") //按上去的话是orderid 小于
            {
                strSQL = "SELECT orderid FROM " + tablename + " WHERE [id] = " + id;
                arrOrderID[0, 0] = id;
                arrOrderID[0, 1] = DbHelper.ExecuteString(strSQL);

                // "up" mirrors "down": it swaps with the largest orderid below the current one.
                strSQL = "SELECT TOP 1 * FROM " + tablename + " WHERE orderid < " + arrOrderID[0, 1]
                    + " ORDER BY orderid DESC";

                DataTable dt = DbHelper.ExecuteDataTable(strSQL);
                if (dt.Rows.Count != 0)
                {
                    arrOrderID[1, 0] = dt.Rows[0]["id"].ToString();
                    arrOrderID[1, 1] = dt.Rows[0]["orderid"].ToString();
                }
                else
                    return 0; // 已在一端,没有可交换的记录

                strSQL = "UPDATE " + tablename + " SET orderid = " + arrOrderID[1, 1]
                    + " WHERE id = " + arrOrderID[0, 0];
                // This branch builds rows with NewRow. Either way dtSql ends up holding the two
                // updates in the same order.
                dr = dtSql.NewRow();
                dr["sql"] = strSQL;
                dtSql.Rows.Add(dr);
                dtSql.AcceptChanges();


                strSQL = "UPDATE " + tablename + " SET orderid = " + arrOrderID[0, 1]
                    + " WHERE id = " + arrOrderID[1, 0];
                dr = dtSql.NewRow();
                dr["sql"] = strSQL;
                dtSql.Rows.Add(dr);
                dtSql.AcceptChanges();

                DbHelper.ExcuteTransactionSql(dtSql);
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Fast change orderid
        /// </summary>
        public int MoveDataByStr(string str, string tablename)
        {
            string strSQL;
            string[] strArr = str.Split(',');

            // Any other number of comma-separated parts returns 0 without updating anything.
            if (strArr.Length != 4) // ID1,ORDERID1,ID2,ORDERID2
            {
                return 0;
            }
            // OleDb parameters bind by position, so each call must pass the @OrderID value before
            // the @ID value. int.Parse throws on a non-numeric part.
            strSQL = "UPDATE " + tablename + " SET orderid = @OrderID WHERE [id] = @ID";
            DbHelper.ExecuteNonQuery(strSQL, new System.Data.OleDb.OleDbParameter("@OrderID", int.Parse(strArr[1])), new System.Data.OleDb.OleDbParameter("@ID", int.Parse(strArr[0])));

            // The two updates run as separate calls, and only the second one's affected-row count
            // is returned.
            return DbHelper.ExecuteNonQuery(strSQL, new System.Data.OleDb.OleDbParameter("@OrderID", int.Parse(strArr[3])), new System.Data.OleDb.OleDbParameter("@ID", int.Parse(strArr[2])));
        }

        /// <summary>
        /// 改变任意表某个ID的orderId,之前的会被增加1
        /// </summary>
        /// <param name="id">要改变orderid的ID</param>
        /// <param name="orderid">要改成orderid的值，非）</param>
        /// <param name="tablename">任意表名</param>
        /// <returns></returns>
        public int ChangeOrderIDUpdate(string id, string orderid, string tablename)
        {
            string strSQL = string.Empty;
            string maxorderid = string.Empty;

            // Reads the current orderid of id. Every row whose orderid equals the given orderid
            // then takes that value. If id 5 has orderid 3 and orderid is "7", rows at 7 move to
            // 3.
            strSQL = "SELECT orderid FROM " + tablename + " WHERE id = " + id;
            DataTable dt = DbHelper.ExecuteDataTable(strSQL);
            if (dt.Rows.Count != 0)
            {
                maxorderid = dt.Rows[0][0].ToString();
                strSQL = "UPDATE " + tablename + " SET orderid = " + maxorderid + " WHERE orderid = " + orderid;

                return DbHelper.ExecuteNonQuery(strSQL);
            }
            else
            {
                // When id is not found nothing is updated and 1 is returned.
                return 1;
            }
        }

        /// <summary>
        /// 改变任意表某个ID的orderId, orderid 初始值为0 着的值为：最大的orderID/ int mzx
        /// </summary>
        /// <param name="orderid">要改成orderid的值，非）</param>
        /// <param name="tablename">任意表名</param>
        /// <returns></returns>
        public int ChangeOrderIDInsert(string orderid, string tablename)
        {
            string strSQL = string.Empty;
            string maxorderid = string.Empty;

            // If any row already holds orderid, those rows move to one more than the value
            // DbHelper.GetMaxID returns for the orderid column. Otherwise nothing changes and 1 is
            // returned.
            strSQL = "SELECT orderid FROM " + tablename + " WHERE orderid = " + orderid;
            DataTable dt = DbHelper.ExecuteDataTable(strSQL);
            if (dt.Rows.Count != 0)
            {
                maxorderid = (DbHelper.GetMaxID("orderid", tablename) + 1).ToString();
                strSQL = "UPDATE " + tablename + " SET orderid = " + maxorderid + " WHERE orderid = " + orderid;

                return DbHelper.ExecuteNonQuery(strSQL);
            }
            else
            {
                return 1;
            }
        }
        #endregion

        #region 通用访问数据库
        /// <summary>
        /// 获取菜单
        /// </summary>
        /// <returns></returns>
        public DataTable GetMenuByCode(string code)
        {
            // Returns menu rows for one category code in Orderid order; the code is quoted after
            // escaping.
            string strSQL = "SELECT * FROM Web_menu  WHERE MenuCategoryCode='" + EscapeSqlLiteral(code) + "' ORDER BY Orderid";
            return DbHelper.ExecuteDataTable(strSQL);
        }
        /// <summary>
        /// 检查名字是否存在
        /// </summary>  
        /// <returns></returns>
        public bool CheckNameExits(string tablename, string name, string value)
        {
            // First compares the column with the value as a quoted string. If that query throws
            // for any reason, it retries with the value parsed as an invariant-culture decimal,
            // written unquoted, e.g. "12.50". If that also fails, the result is false.
            bool tag = false;
            DBTran dbTran = new DBTran();
            string strSQL;
            DataTable dt = null;

            // Both lookups run inside one DBTran. A failed commit triggers a rollback, but the
            // result found so far is still returned.
            dbTran.BeginTran();
            try
            {
                strSQL = "SELECT COUNT(*) AS CNT FROM [" + tablename + "] WHERE [" + name + "] = '" + EscapeSqlLiteral(value) + "'";
                dt = dbTran.GetTable(strSQL);
                if (dt.Rows[0]["CNT"].ToString() == "0")
                    tag = false;
                else
                    tag = true;
            }
            catch
            {
                try
                {
                    strSQL = "SELECT COUNT(*) AS CNT FROM [" + tablename + "] WHERE [" + name + "] = " + decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
                    dt = dbTran.GetTable(strSQL);
                    if (dt.Rows[0]["CNT"].ToString() == "0")
                        tag = false;
                    else
                        tag = true;
                }
                catch
                {
                    tag = false;
                }
            }

            try
            {
                dbTran.Commit();
            }
            catch
            {
                dbTran.RollBack();
            }

            return tag;
        }

        /// <summary>
        /// 删除指定ID
        /// </summary>
        /// <param name="strTable"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DelForID(string strTable, string ids)
        {
            try
            {
                // Returns the affected-row count, or 0 when building or running the delete throws.
                string sqlStr = "DELETE FROM " + strTable + " WHERE [ID] IN (" + SqlIdList(ids) + ")";
                return DbHelper.ExecuteNonQuery(sqlStr);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取MAXID
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public int GetMaxID(string strKey)
        {
            DBTran dbTran = null;
            string strSQL = "";
            int maxID = 0;
            DataTable dt = null;
            // The escaped key is used in all three statements. In one transaction, an existing row
            // gets MaxID + 1, otherwise a row with MaxID 1 is inserted, and the stored value is
            // then read back. A new code returns 1, then 2, and so on. Any exception rolls back
            // and returns 0.
            string key = EscapeSqlLiteral(strKey);

            try
            {
                dbTran = new DBTran();
                dbTran.BeginTran();

                strSQL = "SELECT MaxID FROM Web_IDMaster WHERE [Code] = '" + key + "' ";
                dt = dbTran.GetTable(strSQL);

                if (dt.Rows.Count == 1)
                {
                    strSQL = "UPDATE Web_IDMaster SET MaxID = MaxID + 1 WHERE Code = '" + key + "' ";
                }
                else
                {
                    strSQL = "INSERT INTO Web_IDMaster(MaxID, [Code]) Values (1, '" + key + "')";
                }
                dbTran.ExecSql(strSQL);
                strSQL = "SELECT MaxID FROM Web_IDMaster WHERE [Code] = '" + key + "' ";
                dt = dbTran.GetTable(strSQL);

                if (dt.Rows.Count > 0)
                {
                    maxID = Convert.ToInt32(dt.Rows[0]["MaxID"]);
                }

                dbTran.Commit();

                return maxID;
            }
            catch
            {
                dbTran.RollBack();
                return 0;
            }
        }

        /// <summary>
        /// 根据滴啊ID获取当前的MAX(ID)
        /// </summary>
        /// <param name="strTable">表名</param>
        /// <param name="strFiled">字段名</param>
        /// <returns>MAXID,如果查询出错返回-32768</returns>
        public string GetInsertID(string strTable, string strFiled)
        {
            // An empty table or column name, no result, or any exception gives "-32768". An empty
            // table yields a NULL maximum, which comes back as "".
            string strSQL = "";
            string maxID = "";
            DataTable dt = null;

            try
            {
                if (strTable == "" || strFiled == "")
                {
                    maxID = "-32768";
                }
                else
                {
                    strSQL = "SELECT MAX([" + strFiled + "]) AS MaxID FROM [" + strTable + "]";
                    dt = DbHelper.ExecuteDataTable(strSQL);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        maxID = dt.Rows[0]["MaxID"].ToString();
                    }
                    else
                    {
                        maxID = "-32768";
                    }
                }
            }
            catch
            {
                maxID = "-32768";
            }

            return maxID;
        }

        /// <summary>
        /// 根据滴啊ID获取当前的MAX(ID)
        /// </summary>
        /// <param name="strTable">表名</param>
        /// <returns>MAXID,如果查询出错返回-32768</returns>
        public string GetInsertID(string strTable)
        {
            // Same as the two-argument overload, with the column fixed to ID.
            string strSQL = "";
            string maxID = "";
            DataTable dt = null;

            try
            {
                if (strTable == "")
                {
                    maxID = "-32768";
                }
                else
                {
                    strSQL = "SELECT MAX(ID) AS MaxID FROM [" + strTable + "]";
                    dt = DbHelper.ExecuteDataTable(strSQL);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        maxID = dt.Rows[0]["MaxID"].ToString();
                    }
                    else
                    {
                        maxID = "-32768";
                    }
                }
            }
            catch
            {
                maxID = "-32768";
            }

            return maxID;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal:
            // "O'Brien" becomes "O''Brien". A null input returns null.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
    }
}
