/*
 * Builds SQL text by joining literal clauses with caller values and runs it through DbHelper or a
 * DBTran transaction to read and write articles, their attachment, product and linked-article
 * rows, article reviews, guestbook entries, and member coupons and scores. Numeric ids, amounts
 * and dates pass through the private helpers SqlIdList, SqlNumber and SqlDate at the bottom of the
 * file, which throw FormatException on bad input before the statement that needs them is built.
 * Multi-table writes either run inside a DBTran opened here or are collected into a list handed to
 * DbHelper.ExcuteTransactionSql, and those methods report -1 for success and 0 for any caught
 * exception. Member score code treats Score minus FrozenScore as the usable balance, so freezing
 * raises FrozenScore and leaves Score untouched.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BrineRio.Entity;
using BrineRio.Common;

namespace BrineRio.Data.Access
{
	public partial class DataProvider:IDataProvider
	{
        #region 前台文章列表
        /// <summary>
        /// 根据文章编号得到文章记录 
        /// </summary>
        /// <param name="id">文章编号</param>
        /// <returns>文章记录</returns>
        public DataTable GetArticleAll(long id, Article src, string strStart, string strEnd)
        {
            // Each argument doubles as an on/off filter: id -1, a null src, a field of -1 or "-1",
            // or an empty string leaves that condition out, so GetArticleAll(-1, null, "", "")
            // returns every article with its category name.
            string strSql = "";

            strSql += "SELECT A.*, B.[Name] As CategoryName ";
            strSql += "  FROM Web_Article A LEFT JOIN Web_ArticleCategory B ON A.CategoryID = B.ID ";
            // The always-true 1=1 lets every optional filter below start with AND, whichever of
            // them are present.
            strSql += " WHERE 1=1 ";

            if (id != -1)
            {
                strSql += " AND A.ID = " + id + " ";
            }

            if (src != null)
            {
                // When src is given, Title and Auther must be non-null, because .Length on a null
                // string throws NullReferenceException before any query runs.
                if (src.Title.Length > 0)
                {
                    strSql += " AND A.Title LIKE '%" + utils.CheckStr(src.Title) + "%' ";
                }
                if (src.CategoryID != -1)
                {
                    // Matches the article's own category or any article whose CategoryFamily
                    // contains the id wrapped in commas; with CategoryID 7, a family of ",3,7,"
                    // matches through INSTR, while the comma wrapping keeps 17 or 70 from
                    // matching.
                    strSql += " AND (A.CategoryID = " + src.CategoryID + " OR INSTR(CategoryFamily,'," + src.CategoryID + ",' ) > 0)";
                }
                if (src.ArticlePropertyCode != "-1")
                {
                    // The stored code list is wrapped in commas before searching, so a stored
                    // "a,b" becomes ",a,b," and a filter of "b" matches on ",b," without also
                    // matching a code like "bb".
                    strSql += " AND INSTR(',' + A.ArticlePropertyCode + ',','," + utils.CheckStr(src.ArticlePropertyCode) + ",' ) > 0";
                }
                if (src.Type != -1)
                {
                    strSql += " AND Type = " + src.Type + " ";
                }
                if (src.Auther.Length > 0)
                {
                    strSql += " AND Auther LIKE '%" + utils.CheckStr(src.Auther) + "%' ";
                }
                if (src.IsShow != -1)
                {
                    strSql += " AND IsShow = " + src.IsShow + " ";
                }
                if (src.IsTop != -1)
                {
                    strSql += " AND IsTop = " + src.IsTop + " ";
                }
                if (src.IsComments != -1)
                {
                    strSql += " AND IsComments = " + src.IsComments + " ";
                }
            }

            // strStart and strEnd must be non-null; an empty one skips its bound. Otherwise
            // SqlDate rewrites it into a fixed yyyy-MM-dd HH:mm:ss form (throwing FormatException
            // if it cannot be parsed), and the # marks delimit it as a date literal.
            if (strStart.Length != 0)
            {
                strSql += " AND A.[Date] >= #" + SqlDate(strStart) + "# ";
            }
            if (strEnd.Length != 0)
            {
                strSql += " AND A.[Date] <= #" + SqlDate(strEnd) + "# ";
            }
            // Higher OrderID values come first, and among equal OrderID values the larger ID comes
            // first.
            strSql += " ORDER BY A.OrderID DESC, A.ID DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }

        #region 文章管理

        /// <summary>
        /// 增加一个文章数据
        /// </summary>
        /// <param name="src">文章数据</param>
        /// <returns>处理记录数</returns>
        public int InsertArticle(Article src)
        {
            // The column list and the VALUES list must stay in the same order, 22 entries each;
            // text values are quoted and passed through utils.CheckStr, while numeric properties
            // are concatenated bare.
            string strSql = " INSERT INTO Web_Article ("
                          + "  ShortContent        "
                          + ",  [Content]           "
                          + ",  Auther              "
                          + ",  Source              "
                          + ",  Hits                "
                          + ",  CategoryID          "
                          + ",  CategoryFamily      "
                          + ",  SrcList             "
                          + ",  IsShow              "
                          + ",  IsTop               "
                          + ",  IsComments          "
                          + ",  SearchKey           "
                          + ",  Keywords            "
                          + ",  [Description]       "
                          + ",  Title               "
                          + ",  [Type]              "
                          + ",  ArticleReview       "
                          + ",  ArticlePropertyCode "
                          + ",  OrderID             "
                          + ",  catename            "
                          + ",  Url                 "
                          + ",  IsImageArticle  "
                          + ") VALUES ("
                          + "  '" + utils.CheckStr(src.ShortContent) + "'        "
                          + ",  '" + utils.CheckStr(src.Content) + "'             "
                          + ",  '" + utils.CheckStr(src.Auther) + "'              "
                          + ",  '" + utils.CheckStr(src.Source) + "'              "
                          + ",   " + src.Hits + "                 "
                          + ",   " + src.CategoryID + "           "
                          + ",  '" + utils.CheckStr(src.CategoryFamily) + "'      "
                          + ",  '" + utils.CheckStr(src.SrcList) + "'             "
                          + ",   " + src.IsShow + "               "
                          + ",   " + src.IsTop + "                "
                          + ",   " + src.IsComments + "           "
                          + ",  '" + utils.CheckStr(src.SearchKey) + "'           "
                          + ",  '" + utils.CheckStr(src.Keywords) + "'            "
                          + ",  '" + utils.CheckStr(src.Description) + "'         "
                          + ",  '" + utils.CheckStr(src.Title) + "'               "
                          + ",   " + src.Type + "                 "
                          + ",  '" + utils.CheckStr(src.ArticleReview) + "'       "
                          + ",  '" + utils.CheckStr(src.ArticlePropertyCode)
                          + "' ,   " + src.OrderID + "              "
                          + ",  '" + utils.CheckStr(src.catename) + "'            "
                          + ",  '" + utils.CheckStr(src.Url) + "'                 "
                          + ",   " + src.IsImageArticle + "             "
                          + " ) ";
            // Returns whatever DbHelper.ExecuteNonQuery reports for the single insert; no related
            // rows are written by this overload.
            return DbHelper.ExecuteNonQuery(strSql);
        }


        /// <summary>
        /// 增加一个文章数据
        /// </summary>
        /// <param name="src">文章数据</param>
        /// <param name="UserGroupAttachementID">会员附件权限</param>
        /// <param name="AttachmentIDs">附件ID列表</param>
        /// <param name="ProductIDs">相关商品ID列表</param>
        /// <param name="ArticleIDs">相关文章ID列表</param>
        /// <param name="IsSingle">是否相互关联</param>
        /// <returns>是否成功</returns>
        public int InsertArticle(Article src, string UserGroupAttachementID, string AttachmentIDs, string ProductIDs, string ArticleIDs, string IsSingle)
        {
            // Writes the article and its attachment, product and link rows in one DBTran
            // transaction, returning -1 after Commit or 0 after RollBack; no exception leaves this
            // method from inside the try block.
            int ArticleID = 0;
            string strSql = "";
            DBTran dbHelper = null;

            try
            {
                dbHelper = new DBTran();

                // Every ExecSql call from here up to Commit uses this transaction, so a failure in
                // any child insert undoes the article insert as well.
                dbHelper.BeginTran();

                strSql = " INSERT INTO Web_Article ("
                          + "  ShortContent        "
                          + ",  [Content]           "
                          + ",  Auther              "
                          + ",  Source              "
                          + ",  Hits                "
                          + ",  CategoryID          "
                          + ",  CategoryFamily      "
                          + ",  SrcList             "
                          + ",  IsShow              "
                          + ",  IsTop               "
                          + ",  IsComments          "
                          + ",  SearchKey           "
                          + ",  Keywords            "
                          + ",  [Description]       "
                          + ",  Title               "
                          + ",  [Type]              "
                          + ",  ArticleReview       "
                          + ",  ArticlePropertyCode "
                          + ",  UserGroupAttachementID"
                          + ",  OrderID             "
                          + ",  catename            "
                          + ",  Url                 "
                          + ",  IsImageArticle  "
                          + ") VALUES ("
                          + "  '" + utils.CheckStr(src.ShortContent) + "'        "
                          + ",  '" + utils.CheckStr(src.Content) + "'             "
                          + ",  '" + utils.CheckStr(src.Auther) + "'              "
                          + ",  '" + utils.CheckStr(src.Source) + "'              "
                          + ",   " + src.Hits + "                                 "
                          + ",   " + src.CategoryID + "                           "
                          + ",  '" + utils.CheckStr(src.CategoryFamily) + "'      "
                          + ",  '" + utils.CheckStr(src.SrcList) + "'             "
                          + ",   " + src.IsShow + "                               "
                          + ",   " + src.IsTop + "                                "
                          + ",   " + src.IsComments + "                           "
                          + ",  '" + utils.CheckStr(src.SearchKey) + "'           "
                          + ",  '" + utils.CheckStr(src.Keywords) + "'            "
                          + ",  '" + utils.CheckStr(src.Description) + "'         "
                          + ",  '" + utils.CheckStr(src.Title) + "'               "
                          + ",   " + src.Type + "                                 "
                          + ",  '" + utils.CheckStr(src.ArticleReview) + "'       "
                          + ",  '" + utils.CheckStr(src.ArticlePropertyCode)
                          + "' ,  '" + utils.CheckStr(UserGroupAttachementID) + "'  "
                          + ",   " + src.OrderID + "                              "
                          + ",  '" + utils.CheckStr(src.catename) + "'            "
                          + ",  '" + utils.CheckStr(src.Url) + "'                 "
                          + ",   " + src.IsImageArticle + "                          "
                          + " ) ";

                dbHelper.ExecSql(strSql);

                // The new article's ID is read back with GetMaxID on Web_Article inside the same
                // transaction, and every child row below is keyed to that value.
                ArticleID = dbHelper.GetMaxID("ID", "Web_Article");

                // 先删除附件
                strSql = "DELETE FROM Web_ArticleAttachment WHERE ArticleID = " + ArticleID + " ";
                // Each child table is cleared for this ArticleID before its rows are inserted, the
                // same delete-then-insert sequence that UpdateArticle uses.
                dbHelper.ExecSql(strSql);

                // 保存附件信息
                if (AttachmentIDs.Trim() != "")
                {
                    // A blank or whitespace-only list skips the inserts, but an empty part inside
                    // a list, such as "3,,5", reaches SqlIdList, throws FormatException and rolls
                    // back the whole article.
                    foreach (string strTmp in AttachmentIDs.Split(','))
                    {
                        strSql = "INSERT INTO Web_ArticleAttachment ( ArticleID, AttachmentID  ) VALUES (  " + ArticleID + ", " + SqlIdList(strTmp) + "  )";
                        dbHelper.ExecSql(strSql);
                    }
                }

                // 先删除相关商品
                strSql = "DELETE FROM Web_ArticleProduct WHERE ArticleID = " + ArticleID + " ";
                dbHelper.ExecSql(strSql);

                // 保存相关商品信息
                if (ProductIDs.Trim() != "")
                {
                    foreach (string strTmp in ProductIDs.Split(','))
                    {
                        strSql = "INSERT INTO Web_ArticleProduct ( ArticleID, ProductID  ) VALUES (  " + ArticleID + ", " + SqlIdList(strTmp) + "  )";
                        dbHelper.ExecSql(strSql);
                    }
                }

                // 先删除相关文章
                strSql = "DELETE FROM Web_ArticleLink WHERE ArticleID = " + ArticleID + " ";
                dbHelper.ExecSql(strSql);

                // 保存相关文章信息
                if (ArticleIDs.Trim() != "")
                {
                    foreach (string strTmp in ArticleIDs.Split(','))
                    {
                        // IsSingle is applied unchanged to every link row and must parse as a
                        // number through SqlNumber; otherwise the transaction rolls back.
                        strSql = "INSERT INTO Web_ArticleLink ( ArticleID, LinkTo, IsSingle  ) VALUES (  " + ArticleID + ", " + SqlIdList(strTmp) + ", " + SqlNumber(IsSingle) + " )";
                        dbHelper.ExecSql(strSql);
                    }
                }

                // Commit runs only after all statements have succeeded, so the -1 return always
                // means the article and all its child rows were saved.
                dbHelper.Commit();

                return (-1);
            }
            catch (Exception)
            {
                // The exception is discarded after RollBack; callers see only the 0 and get no
                // detail about which statement failed.
                dbHelper.RollBack();

                return (0);
            }

        }

        /// <summary>
        /// 更新一个文章数据
        /// </summary>
        /// <param name="src">文章数据</param>
        /// <returns>处理记录数</returns>
        public int UpdateArticle(string ids, Article src)
        {
            // ids goes through SqlIdList while the string is being built, so a non-numeric id
            // throws FormatException to the caller before anything is executed; this overload has
            // no catch.
            string strSql = "UPDATE Web_Article SET "
                          + "  ShortContent        = '" + utils.CheckStr(src.ShortContent) + "'        "
                          + ",  [Content]           = '" + utils.CheckStr(src.Content) + "'             "
                          + ",  Auther              = '" + utils.CheckStr(src.Auther) + "'              "
                          + ",  Source              = '" + utils.CheckStr(src.Source) + "'              "
                          + ",  Hits                =  " + src.Hits + "                                 "
                          + ",  CategoryID          =  " + src.CategoryID + "                           "
                          + ",  CategoryFamily      = '" + SqlText(src.CategoryFamily) + "'                      "
                          + ",  SrcList             = '" + utils.CheckStr(src.SrcList) + "'             "
                          + ",  IsShow              =  " + src.IsShow + "                               "
                          + ",  IsTop               =  " + src.IsTop + "                                "
                          + ",  IsComments          =  " + src.IsComments + "                           "
                          + ",  SearchKey           = '" + utils.CheckStr(src.SearchKey) + "'           "
                          + ",  Keywords            = '" + utils.CheckStr(src.Keywords) + "'            "
                          + ",  [Description]       = '" + utils.CheckStr(src.Description) + "'         "
                          + ",  Title               = '" + utils.CheckStr(src.Title) + "'               "
                          + ",  [Type]              =  " + src.Type + "                                 "
                          + ",  ArticleReview       = '" + utils.CheckStr(src.ArticleReview) + "'       "
                          + ",  ArticlePropertyCode = '" + utils.CheckStr(src.ArticlePropertyCode)
                          + "' ,  OrderID             =  " + src.OrderID + "                              "
                          + ",  catename            = '" + utils.CheckStr(src.catename) + "'            "
                          + ",  Url                 = '" + utils.CheckStr(src.Url) + "'                 "
                          + ",  IsImageArticle      =  " + src.IsImageArticle + "                          "
                          + "WHERE ID = " + SqlIdList(ids) + " ";

            // The return value is whatever DbHelper.ExecuteNonQuery reports for this one UPDATE.
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 更新一个文章数据
        /// </summary>
        /// <param name="src">文章数据</param>
        /// <param name="UserGroupAttachementID">会员附件权限</param>
        /// <param name="AttachmentIDs">附件ID列表</param>
        /// <param name="ProductIDs">相关商品ID列表</param>
        /// <param name="ArticleIDs">相关文章ID列表</param>
        /// <param name="IsSingle">是否相互关联</param>
        /// <returns>是否成功</returns>
        public int UpdateArticle(string ids, Article src, string UserGroupAttachementID, string AttachmentIDs, string ProductIDs, string ArticleIDs, string IsSingle)
        {
            // Builds the article UPDATE plus delete-then-insert statements for the three child
            // tables into sqlArr, then hands the whole list to DbHelper.ExcuteTransactionSql in
            // one call.
            string strSql = "";
            System.Collections.Generic.List<string> sqlArr = new System.Collections.Generic.List<string>();

            try
            {
                // ids is parsed once up front. A bad value throws here, before any statement has
                // been sent, and the catch turns it into 0.
                string idValue = SqlIdList(ids);

                strSql = "UPDATE Web_Article SET "
                          + "  ShortContent        = '" + SqlText(src.ShortContent) + "'        "
                          + ",  [Content]           = '" + SqlText(src.Content) + "'             "
                          + ",  Auther              = '" + SqlText(src.Auther) + "'              "
                          + ",  Source              = '" + SqlText(src.Source) + "'              "
                          + ",  Hits                =  " + src.Hits + "                 "
                          + ",  CategoryID          = '" + src.CategoryID + "'          "
                          + ",  CategoryFamily      = '" + SqlText(src.CategoryFamily) + "'      "
                          + ",  SrcList             = '" + SqlText(src.SrcList) + "'             "
                          + ",  IsShow              =  " + src.IsShow + "               "
                          + ",  IsTop               =  " + src.IsTop + "                "
                          + ",  IsComments          =  " + src.IsComments + "           "
                          + ",  SearchKey           = '" + SqlText(src.SearchKey) + "'           "
                          + ",  Keywords            = '" + SqlText(src.Keywords) + "'            "
                          + ",  [Description]       = '" + SqlText(src.Description) + "'         "
                          + ",  Title               = '" + SqlText(src.Title) + "'               "
                          + ",  [Type]              =  " + src.Type + "                 "
                          + ",  ArticleReview       = '" + SqlText(src.ArticleReview) + "'       "
                          + ",  ArticlePropertyCode = '" + SqlText(src.ArticlePropertyCode)
                          + "' ,  UserGroupAttachementID = '" + SqlText(UserGroupAttachementID) + "' "
                          + ",  OrderID             =  " + src.OrderID + "              "
                          + ",  catename            = '" + SqlText(src.catename) + "'            "
                          + ",  Url                 = '" + SqlText(src.Url) + "'                 "
                          + ",  IsImageArticle      =  " + src.IsImageArticle + "          "
                          + "WHERE ID = " + idValue + " ";

                // List order matters: the UPDATE comes first and each DELETE precedes its INSERTs,
                // so the child rows end up replaced rather than added to.
                sqlArr.Add(strSql);

                // 先删除附件
                strSql = "DELETE FROM Web_ArticleAttachment WHERE ArticleID = " + idValue + " ";
                sqlArr.Add(strSql);

                // 保存附件信息
                foreach (string strTmp in AttachmentIDs.Split(','))
                {
                    // Empty parts are skipped, so an empty AttachmentIDs only deletes the existing
                    // attachment links; a whitespace part such as " " still reaches SqlIdList and
                    // throws.
                    if (strTmp.Length > 0)
                    {
                        strSql = "INSERT INTO Web_ArticleAttachment ( ArticleID, AttachmentID  ) VALUES (  " + idValue + ", " + SqlIdList(strTmp) + "  )";
                        sqlArr.Add(strSql);
                    }
                }

                // 先删除相关商品
                strSql = "DELETE FROM Web_ArticleProduct WHERE ArticleID = " + idValue + " ";
                sqlArr.Add(strSql);

                // 保存相关商品信息
                foreach (string strTmp in ProductIDs.Split(','))
                {
                    if (strTmp.Length > 0)
                    {
                        strSql = "INSERT INTO Web_ArticleProduct ( ArticleID, ProductID  ) VALUES (  " + idValue + ", " + SqlIdList(strTmp) + "  )";
                        sqlArr.Add(strSql);
                    }
                }

                // 先删除相关文章
                strSql = "DELETE FROM Web_ArticleLink WHERE ArticleID = " + idValue + " ";
                sqlArr.Add(strSql);

                // 保存相关文章信息
                foreach (string strTmp in ArticleIDs.Split(','))
                {
                    if (strTmp.Length > 0)
                    {
                        // Every new link row gets the same IsSingle value, and a non-numeric
                        // IsSingle throws FormatException, which the catch turns into 0.
                        strSql = "INSERT INTO Web_ArticleLink ( ArticleID, LinkTo, IsSingle  ) VALUES (  " + idValue + ", " + SqlIdList(strTmp) + ", " + SqlNumber(IsSingle) + " )";
                        sqlArr.Add(strSql);
                    }
                }

                // No statement runs before this call, so any exception raised while the list was
                // being built leaves the database untouched.
                DbHelper.ExcuteTransactionSql(sqlArr);

                // -1 signals success and 0 failure, matching the other list-based writers in this
                // file.
                return(-1);
            }
            catch (Exception)
            {
                return(0);
            }
        }


		/// <summary>
		/// 更新所有文章数据的栏目名称
		/// </summary>
		/// <returns>处理记录数</returns>
		public int UpdateArticleCatename(DBTran dbConn)
		{
			// The correlated subquery copies each row's category name into CateName for every
			// article; ISNULL substitutes the empty string when no category row matches
			// CategoryID.
			string	strSql = " UPDATE Web_Article "
				+ "SET         CateName = ISNULL((" 
				+ "          SELECT [Name] FROM Web_ArticleCategory  " 
				+ " WHERE ID = CategoryID " 
				+ " ), '')";

			// Passing a DBTran runs the update inside that caller's open transaction; passing null
			// runs it on its own through DbHelper.
			if ( dbConn != null )
			{
				return(dbConn.ExecSql(strSql));
			}
			else
			{
				return(DbHelper.ExecuteNonQuery(strSql));
			}
		}

        /// <summary>
        /// 删除指定的多个文章数据和相关数据
        /// </summary>
        /// <param name="ids">文章编号</param>
        /// <returns>是否成功</returns>
        public int DeleteArticle(string ids)
        {
            System.Collections.Generic.List<string> sqlArr = new System.Collections.Generic.List<string>();

            try
            {
                // ids may be a comma list such as "3,7", giving IN(3,7). A malformed list throws
                // inside the try and returns 0, and only Web_Article rows are deleted by the
                // statement built here.
                string strSql = "DELETE FROM Web_Article  WHERE ID IN(" + SqlIdList(ids) + ") ";
                sqlArr.Add(strSql);

                DbHelper.ExcuteTransactionSql(sqlArr);

                return(-1);
            }
            catch
            {
                return(0);
            }
        }

        /// <summary>
        /// 根据文章编号得到文章相关商品记录 
        /// </summary>
        /// <param name="ArticleID">文章编号</param>
        /// <returns>文章相关商品记录</returns>
        public DataTable GetArticleProduct(string ArticleID)
        {
            string strSql = "";

            // Only the product columns (B.*) are returned for the products linked to the article;
            // the link rows themselves are not selected.
            strSql = "SELECT B.* FROM Web_ArticleProduct A  INNER JOIN Web_Product B ON A.ProductID = B.ID "
                   + " WHERE A.ArticleID = " + SqlIdList(ArticleID) + " ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 根据文章编号得到相关文章记录 
        /// </summary>
        /// <param name="ArticleID">文章编号</param>
        /// <returns>相关文章记录</returns>
        public DataTable GetArticleLink(string ArticleID)
        {
            string strSql = "";

            // Each row carries the link's IsSingle value followed by every column of the linked
            // article.
            strSql = "SELECT A.IsSingle AS IsSingle, "
                   + "       B.*   FROM Web_ArticleLink A  INNER JOIN Web_Article B ON A.LinkTo = B.ID "
                   + " WHERE A.ArticleID = " + SqlIdList(ArticleID) + " ";

            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 文章附件管理
        /// <summary>
        /// 得到所有附件的记录 
        /// </summary>
        /// <returns>附件的记录</returns>
        public DataTable GetAttachmentAll()
        {
            // Only attachments with CategoryID 13 are returned; the per-article overload below
            // uses the same filter.
            string strSql = "SELECT *   FROM Web_Attachment A  WHERE A.CategoryID = 13";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 得到指定文章的附件记录 
        /// </summary>
        /// <returns>附件的记录</returns>
        public DataTable GetAttachmentAll(long id)
        {
            // The inner join keeps only attachments linked to the given article, and the IIF
            // returns -1 in place of a null AttachmentID.
            string strSql = "SELECT A.*, IIF(ISNULL(B.AttachmentID), -1,B.AttachmentID) AS AttachmentID "
                          + "  FROM (Web_Attachment A  "
                          + "  INNER JOIN Web_ArticleAttachment B "
                          + "   ON A.ID = B.AttachmentID)"
                          + " WHERE A.CategoryID = 13 "
                          + " AND B.ArticleID = " + id + " ";

            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 文章评论管理

        /// <summary>
        ///  根据文章评论编号得到文章评论记录 
        /// </summary>
        /// <param name="id">文章评论编号</param>
        /// <returns>文章评论记录</returns>
        public DataTable GetArticleReviewSearch(long id, string ArticleID, string Title, string UserName, string Content, string IP, string ReviewStart, string ReviewEnd, string ReplyStart, string ReplyEnd, int IsPass, int IsRemark)
        {
            // id -1, an empty string or IsPass/IsRemark of -1 leaves that filter out. Every string
            // argument must be non-null, because .Length is read on each one.
            string strSql = "SELECT A.*, B.[Title] AS ArticleName FROM ("
                + "Web_ArticleReview A  INNER JOIN Web_Article B ON A.ArticleID = B.ID)"
                + " WHERE 1=1";

            if (id != -1) strSql += " AND A.ID = " + id + " ";
            if (ArticleID.Length != 0) strSql += " AND A.ArticleID = " + SqlIdList(ArticleID) + " ";
            if (Title.Length != 0) strSql += " AND A.Title Like '%" + SqlText(Title) + "%' ";
            if (UserName.Length != 0) strSql += " AND A.UserName Like '%" + SqlText(UserName) + "%' ";
            // The Content argument is matched against the article title B.Title, not against the
            // review text.
            if (Content.Length != 0) strSql += " AND B.Title Like '%" + SqlText(Content) + "%' ";
            if (IP.Length != 0) strSql += " AND A.IP LIKE '" + SqlText(IP.Replace(".255", ".%").Replace("255.", "%.")) + "' ";
            // DateDiff counts whole days, so a review dated on the start day passes (difference 0)
            // and the end bound below likewise includes the whole end day, whatever the time of
            // day.
            if (ReviewStart.Length != 0) strSql += " AND DateDiff('d', A.Date, '" + SqlText(ReviewStart) + "') <= 0 ";
            if (ReviewEnd.Length != 0) strSql += " AND DateDiff('d', '" + SqlText(ReviewEnd) + "', A.Date) <= 0 ";
            if (ReplyStart.Length != 0) strSql += " AND DateDiff('d', A.RemarkDate, '" + SqlText(ReplyStart) + "') <= 0 ";
            if (ReplyEnd.Length != 0) strSql += " AND DateDiff('d', '" + SqlText(ReplyEnd) + "', A.RemarkDate) <= 0 ";
            if (IsPass != -1) strSql += " AND A.IsPass = " + IsPass + " ";
            if (IsRemark != -1) strSql += " AND A.IsRemark = " + IsRemark + " ";

            return DbHelper.ExecuteDataTable(strSql);
        }


        /// <summary>
        /// 设定文章评论为审核通过或不通过
        /// </summary>
        /// <param name="ids">文章评论编号</param>
        /// <param name="blnFlag">是否通过</param>
        /// <returns>是否成功</returns>
        public int SetArticleReviewPass(string ids, bool blnFlag)
        {
            // true sets IsPass to 1 and false sets it to 0 for every review id in the comma list.
            string strSql = "UPDATE Web_ArticleReview "
                          + "   SET IsPass = " + (blnFlag ? "1" : "0")
                          + "  WHERE ID IN (" + SqlIdList(ids) + ") ";

            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 回复文章评论
        /// </summary>
        /// <param name="ids">文章评论编号</param>
        /// <param name="Remark">回复</param>
        /// <returns>是否成功</returns>
        public int UpdateArticleReviewRemark(string ids, string Remark)
        {
            // Saving a reply also sets IsRemark and IsPass to 1, so replying to a review approves
            // it as well.
            string strSql = "UPDATE Web_ArticleReview "
                          + "   SET   Remark = '" + SqlText(Remark) + "', "
                          + "   IsRemark = 1, IsPass = 1"
                          + "  WHERE ID IN (" + SqlIdList(ids) + ") ";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #endregion

        #region 前台 - 会员模块


        public DataTable GetIndexuseraddress(string username)
        {
            // Returns every address row whose UserName matches the argument exactly.
            string strSql = "SELECT * FROM Web_UserAddress WHERE UserName = '" + SqlText(username) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        public DataTable GetIndexuserinfo(string username)
        {
            // Returns the full user row or rows matching on [Name].
            string strSql = "SELECT * FROM Web_User WHERE [Name] = '" + SqlText(username) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        public string GetIndexcheckcoupon(string number, string username, string money)
        {
            // A coupon applies only if its number and owner match, it is unused and active, and
            // its NeedPrice is at most money; with money "150", NeedPrice 100 matches and 200 does
            // not. A non-numeric money value throws FormatException from SqlNumber.
            string strSql = " SELECT " +
                            "    MinusPrice FROM " +
                            "   (Web_UserCoupon UC INNER JOIN " +
                            "    Web_Coupon C ON " +
                            "    C.ID = UC.CouponID) WHERE " +
                            "    [Number] = '" + utils.CheckStr(number) + "'  AND " +
                            "    UserName = '" + SqlText(username) + "'  AND " +
                            "    NeedPrice <= " + SqlNumber(money) + " AND " +
                            "    IsUsed = 0  AND " +
                            "    IsActive = 1";
            DataTable dt = DbHelper.ExecuteDataTable(strSql);
            // "none" is the not-found result. Otherwise the first row's MinusPrice is returned as
            // text; with several matches, the query has no ORDER BY to decide which row is first.
            if (dt.Rows.Count == 0)
                return "none";
            else
                return dt.Rows[0][0].ToString();
        }

        public DataTable GetIndexusercoupon(string username)
        {
            // Square brackets are removed from the name before it is used, so "[bob]" searches for
            // "bob".
            username = username.Replace("[", "");
            username = username.Replace("]", "");
            string strSql = " SELECT " +
                            "    C.[Name], UC.* FROM " +
                            "   (Web_UserCoupon UC INNER JOIN " +
                            "    Web_Coupon C ON " +
                            "    C.ID = UC.CouponID) WHERE " +
                            "    UserName = '" + SqlText(username) + "'  AND " +
                            "    IsUsed = 0  AND " +
                            "    IsActive = 1";
            return DbHelper.ExecuteDataTable(strSql);
        }

        public int GetIndexuserscore(string username)
        {
            // Returns usable points, Score minus FrozenScore; with Score 120 and FrozenScore 20
            // the result is 100.
            string strSql = "SELECT ([Score] - FrozenScore) AS NewScore FROM Web_User WHERE [Name] = '" + SqlText(username) + "'";
            string newscore = DbHelper.ExecuteString(strSql).ToString();
            // An empty result is treated as 0 points. Any non-integer text makes int.Parse throw
            // FormatException.
            if (newscore == "")
            {
                newscore = "0";
            }
            return int.Parse(newscore);
        }

        public int AddUserScore(string username, string score, string type, string content)
        {
            string strOldScore = string.Empty;
            // The score before the change is read first so that it can be logged; an unknown user
            // logs an old score of "0".
            DataTable dt = DbHelper.ExecuteDataTable("SELECT Score FROM Web_User WHERE [Name] = '" + SqlText(username) + "'");
            if (dt.Rows.Count == 0)
            {
                strOldScore = "0";
            }
            else
            {
                strOldScore = dt.Rows[0][0].ToString();
            }

            // SqlNumber runs after the read but before any write, so a non-numeric score throws
            // without changing the database.
            string strSql = "UPDATE Web_User SET Score = Score + " + SqlNumber(score) + " WHERE [Name] = '" + SqlText(username) + "'";
            DbHelper.ExecuteNonQuery(strSql);

            // IsOut 0 marks the entry as points added. The update above and this insert are
            // separate statements, and the method returns the count reported for this insert.
            strSql = "INSERT INTO Web_UserScoreLog (UserName, IsOut, OldScore, [Sum], [OperateType], [Description]) "
                   + "VALUES ('" + SqlText(username) + "',0,'" + SqlText(strOldScore) + "','" + SqlText(score) + "','" + SqlText(type) + "','" + SqlText(content) + "')";

            return DbHelper.ExecuteNonQuery(strSql);
        }

        public int FrozenUserScoreOrder(string username, string score, string content)
        {
            string strSql = "";
            System.Collections.Generic.List<string> sqlArr = new System.Collections.Generic.List<string>();

            // Both balances are read before the try block, so failures here reach the caller
            // instead of becoming 0; the logged Score is the usable balance (Score minus
            // FrozenScore), not the raw Score.
            string strOldScore = GetIndexuserscore(username).ToString();
            string strOldCardMoney = GetIndexusercardmoney(username);

            try
            {
                // The log records the usable score, the amount being frozen, the value from
                // GetIndexusercardmoney inserted unquoted as Price, and the reason; FrozenDeposit
                // is always '0' here.
                strSql = "INSERT INTO Web_FrozenLog("
                         + "  UserName,  "
                         + "  FrozenDeposit, "
                         + "  [Score],  "
                         + "  FrozenScore,  "
                         + "  [Price],  "
                         + "  [Causation]  "
                         + ") VALUES ("
                         + "  '" + SqlText(username) + "',  "
                         + "  '0',   "
                         + "  " + strOldScore + ",   "
                         + "  " + SqlNumber(score) + ",   "
                         + "  " + strOldCardMoney + ",  "
                         + "  '" + SqlText(content) + "'  "
                         + ") ";
                sqlArr.Add(strSql);

                // Only FrozenScore grows: with Score 120, FrozenScore 20 and a freeze of 30,
                // FrozenScore becomes 50 and GetIndexuserscore then returns 70.
                strSql = "UPDATE Web_User SET " +
                         "  FrozenScore = FrozenScore + " + SqlNumber(score) + "  " +
                         "  WHERE [Name] = '" + SqlText(username) + "' ";
                sqlArr.Add(strSql);

                // The log insert and the FrozenScore update go through ExcuteTransactionSql
                // together; any exception they raise returns 0.
                DbHelper.ExcuteTransactionSql(sqlArr);

                return (-1);
            }
            catch (Exception)
            {
                return (0);
            }
        }

        public int ChangeUserScore(string username, string score, string content)
        {
            string strOldScore = string.Empty;
            DataTable dt = DbHelper.ExecuteDataTable("SELECT Score FROM Web_User WHERE [Name] = '" + SqlText(username) + "'");
            if (dt.Rows.Count == 0)
            {
                strOldScore = "0";
            }
            else
            {
                strOldScore = dt.Rows[0][0].ToString();
            }

            // Mirrors AddUserScore with a subtraction; SqlNumber throws on a non-numeric score
            // before the update runs.
            string strSql = "UPDATE Web_User SET Score = Score - " + SqlNumber(score) + " WHERE [Name] = '" + SqlText(username) + "'";
            DbHelper.ExecuteNonQuery(strSql);

            // IsOut 1 marks the entry as points spent, and content is written to both OperateType
            // and Description.
            strSql = "INSERT INTO Web_UserScoreLog (UserName, IsOut, OldScore, [Sum], OperateType, [Description]) "
                   + "VALUES ('" + SqlText(username) + "',1,'" + SqlText(strOldScore) + "','" + SqlText(score) + "','" + SqlText(content) + "','" + SqlText(content) + "')";

            return DbHelper.ExecuteNonQuery(strSql);
        }

        public DataTable GetIndexgbooksearch(string FieldList)
        {
            // Callers separate field names with $, which becomes the SELECT list, so "id$Title"
            // selects "id,Title"; only rows with ispass = 1 are returned, newest id first.
            FieldList = FieldList.Replace("$", ",");
            string strSql = "SELECT " + FieldList + " FROM Web_Gbook WHERE ispass = 1 ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        public int InsertNewGbook(Gbook info, string ip)
        {
            // IsPass and MenuID are inserted as quoted literals, unlike the numeric fields
            // elsewhere in this file.
            string strSql = " INSERT INTO Web_Gbook ("
                          + "  UserName,  "
                          + "  [Title], "
                          + "  [Content],  "
                          + "  Telephone,  "
                          + "  [Email],  "
                          + "  IsPass,  "
                          + "  MenuID,  "
                          + "  [IP]  "
                          + ") VALUES ("
                          + "  '" + utils.CheckStr(info.UserName) + "',  "
                          + "  '" + utils.CheckStr(info.Title) + "',  "
                          + "  '" + utils.CheckStr(info.Content) + "',  "
                          + "  '" + utils.CheckStr(info.Telephone) + "',  "
                          + "  '" + utils.CheckStr(info.Email) + "',  "
                          + "  '" + info.IsPass + "',  "
                          + "  '" + info.MenuID + "',  "
                          + "  '" + utils.CheckStr(ip) + "'  "
                          + ") ";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        public string GetUserQuestion(string username, string question, string answer)
        {
            string strSql = "SELECT COUNT(*) FROM Web_User WHERE [name] = '"
                          + utils.CheckStr(username) + "' AND [question] = '"
                          + utils.CheckStr(question) + "' AND answer = '" + utils.CheckStr(answer) + "'";

            // Returns the COUNT(*) result as text, so "0" means the name, question and answer did
            // not all match one row.
            return DbHelper.ExecuteString(strSql);
        }

        public string CheckUserLogin(string username, string password)
        {
            string strSql = "SELECT COUNT(*) FROM Web_User WHERE [name] = '"
                          + utils.CheckStr(username) + "' AND [password] = '"
                          + utils.CheckStr(password) + "'";
            // Returns the COUNT(*) of users matching both name and password, as text.
            return DbHelper.ExecuteString(strSql);
        }
        #endregion

        /// <summary>
        /// Accepts invariant-culture numbers with optional sign, decimal point and thousands
        /// separators and returns them in canonical form, so " 1,000 " becomes "1000" and "12.50"
        /// stays "12.50". Null, "abc" or exponent forms such as "1e3" throw FormatException.
        /// </summary>
        private static string SqlNumber(string value)
        {
            decimal number;
            if (value == null || !decimal.TryParse(value.Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number))
                throw new FormatException();
            return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each comma-separated part must parse as a long after trimming, so " 3, 7,12" becomes
        /// "3,7,12". An empty string or an empty part such as "3,,7" throws FormatException, and
        /// negative ids like "-1" are accepted.
        /// </summary>
        private static string SqlIdList(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                long id;
                if (!long.TryParse(parts[i].Trim(), out id))
                    throw new FormatException();
                parts[i] = id.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// Parses with the invariant culture and re-emits the value with a fixed year-month-day and
        /// 24-hour time layout; unparseable text throws FormatException, and a null value throws
        /// NullReferenceException at Trim.
        /// </summary>
        private static string SqlDate(string value)
        {
            DateTime date = DateTime.Parse(value.Trim(), System.Globalization.CultureInfo.InvariantCulture);
            return date.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
