/*
 * Builds SQL Server statements as concatenated text for article categories, articles, their
 * attachment, product and related-article links, article reviews, page templates and delivery
 * freight, and runs them through DbHelper or a DBTran transaction. Text values are passed through
 * utils.CheckStr before being placed in quotes, and most comma-separated id arguments are
 * rewritten by ToIdList, which parses each item as a long. The category tree is stored as a Family
 * string of ancestor ids wrapped in commas; category deletion and article search find descendants
 * by looking for ',id,' inside it. Each article insert and update then calls UpdateArticleCatename
 * so the stored CateName column follows Web_ArticleCategory. Writes that go through a transaction
 * return -1 on success and 0 when an exception is caught, while single ExecuteNonQuery writes
 * return that call's result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Entity;
using BrineRio.Data;
namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// 数据提供者 - SQLServer的数据库操作基础类，主要用于从数据库获取数据。
    /// </summary>
    public partial class DataProvider: IDataProvider
    {
        #region "文章类操作相关"

        #region "文章分类"

        /// <summary>
        /// 无限级文章分类操作-修改
        /// </summary>
        /// <param name="ids">文章分类编号</param>
        /// <param name="src">文章分类实体类</param>
        /// <returns>影响行数</returns>
        public virtual int UpdateArticleCategory(string ids, ArticleCategory src)
        {
            // Recomputes the category's place in the tree from its parent before saving: Family
            // becomes the parent's Family plus the parent's ID, and Level becomes one more than
            // the parent's. Example: a parent with ID 5, Family ',2,' and Level 2 gives Family
            // ',2,5,' and Level 3. The result is the ExecuteNonQuery row count.
            string strSQL = "";
            string familyStr = "";
            DataTable dtFamily;
            try
            {
                dtFamily = GetArticleCategoryAll(src.HeadID);
                // If the returned table has no rows, Rows[0] throws and control goes to the catch
                // block, which turns the category into a top-level one.
                familyStr = dtFamily.Rows[0]["Family"].ToString();
                if (familyStr.Length == 0)
                {
                    // A parent with an empty Family is itself top-level, so the child's Family
                    // holds only the HeadID wrapped in commas (HeadID 4 gives ',4,') and its Level
                    // is 1.
                    src.Family = "," + src.HeadID.ToString().Trim() + ",";
                    src.Level = 1;
                }
                else
                {
                    // Family keeps a leading and trailing comma so an ancestor can be matched as
                    // ',id,' without hitting a longer id with the same digits: searching for ',5,'
                    // does not match ',15,'.
                    src.Family = familyStr.Trim() + dtFamily.Rows[0]["ID"].ToString().Trim() + ",";
                    src.Level = Convert.ToInt32(dtFamily.Rows[0]["Level"]) + 1;
                }
            }
            catch
            {
                //没有传入HeadID，就直接设成0
                src.Level = 0;
                // Family is not reset here, so it keeps whatever value it had when the exception
                // was thrown.
                src.HeadID = 0;
            }

            strSQL = "UPDATE Web_ArticleCategory SET     ";
            strSQL += "Name        =  '" + utils.CheckStr(src.Name) + "',     ";
            strSQL += "EnglishName =  '" + utils.CheckStr(src.EnglishName) + "',     ";
            strSQL += "OrderID     =   " + src.OrderID + ",     ";
            strSQL += "[Level]     =   " + src.Level + ",     ";
            strSQL += "HeadID      =   " + src.HeadID + ",     ";
            strSQL += "Family      =  '" + utils.CheckStr(src.Family) + "',     ";
            strSQL += "SearchKey   =  '" + utils.CheckStr(src.SearchKey) + "',     ";
            strSQL += "Description =  '" + utils.CheckStr(src.Description) + "'  ";
            // ToIdList rewrites the id as plain integer text and throws FormatException for
            // non-numeric input; the comparison uses '=', so a single id is expected.
            strSQL += "WHERE ID = " + ToIdList(ids);

            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 无限级文章分类操作-删除
        /// </summary>
        /// <param name="ids">文章分类编号</param>
        /// <returns>true or false</returns>
        public virtual int DeleteArticleCategory(string ids)
        {
            // Deletes the listed categories and all their descendants, then moves articles without
            // a category to CategoryID 0, with both statements run in one transaction through
            // ExcuteTransactionSql. Returns -1 when that call completes and 0 when it throws.
            List<string> lt = new List<string>();
            string strSQL;
            string[] arrStr;
            // ToIdList runs before the try block, so a non-numeric id throws to the caller instead
            // of giving the 0 result.
            ids = ToIdList(ids);
            strSQL = "DELETE FROM Web_ArticleCategory " +
                                " WHERE ID IN(" + ids + ") ";

            arrStr = ids.Split(',');    //将编号分成数组
            foreach (string str in arrStr)  //循环找下级
            {
                // After ToIdList no item is blank unless ids was empty, in which case Split yields
                // one empty string that this check skips.
                if (str.Trim().Length != 0)
                {
                    // Each id adds an OR clause matching rows whose Family contains ',id,', which
                    // is every descendant at any depth. Example: ids '3,8' gives WHERE ID IN(3,8)
                    // OR (CHARINDEX(',3,', Family) > 0) OR (CHARINDEX(',8,', Family) > 0).
                    strSQL = strSQL + " OR (CHARINDEX(',"+str.Trim()+",', Family) > 0) ";
                }
            }
            lt.Add(strSQL);
            
            // This statement must come after the delete in the list, because its subquery sees the
            // removed categories as missing only once the delete has run; any article whose
            // CategoryID has no matching category, including ones that had none before, gets 0.
            strSQL = "UPDATE Web_Article SET CategoryID = 0 " +
                                " WHERE CategoryID NOT IN (SELECT ID FROM Web_ArticleCategory)";
		    lt.Add(strSQL);

            try
            {
                DbHelper.ExcuteTransactionSql(lt);
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region "文章"

        /// <summary>
        /// 无限级文章分类操作-检索
        /// </summary>
        /// <param name="id">文章编号</param>
        /// <param name="src">文章分类实体类</param>
        /// <returns></returns>
        public virtual DataTable GetArticleAll(long id, Article src, string strStart, string strEnd)
        {
            // Searches articles joined to their category name; WHERE 1=1 lets every optional
            // filter be appended as ' AND ...'. An id of -1 means no id filter and a null src
            // means no field filters; inside src, -1 (or '-1' for ArticlePropertyCode) and empty
            // strings mean any value. Title and Auther are read with .Length when src is given,
            // and strStart and strEnd always are, so none of these may be null.
            string strSQL = "";

            strSQL += "SELECT A.*, B.Name As CategoryName ";
            strSQL += "  FROM Web_Article A LEFT JOIN Web_ArticleCategory B ON A.CategoryID = B.ID ";
            strSQL += " WHERE 1=1 ";

            if (id != -1)
            {
                strSQL += " AND A.ID = " + id + " ";
            }

            //搜索值不为空
            if (src != null)
            {
                if (src.Title.Length > 0)
                    strSQL += " AND A.Title LIKE '%" + utils.CheckStr(src.Title) + "%' ";
                if (src.CategoryID != -1)
                    strSQL += " AND (A.CategoryID = " + src.CategoryID + " OR CHARINDEX(',"+src.CategoryID + ",', CategoryFamily) > 0)";
                if (src.ArticlePropertyCode != "-1")
                    strSQL += " AND CHARINDEX('," + utils.CheckStr(src.ArticlePropertyCode) + ",', ',' + A.ArticlePropertyCode + ',') > 0";
                if (src.Type != -1)
                    strSQL += " AND Type = " + src.Type + " ";
                if (src.Auther.Length > 0)
                    strSQL += " AND Auther LIKE '%" + utils.CheckStr(src.Auther) + "%' ";
                if (src.IsShow != -1)
                    strSQL += " AND IsShow = " + src.IsShow + " ";
                if (src.IsTop != -1)
                    strSQL += " AND IsTop = " + src.IsTop + " ";
                if (src.IsComments != -1)
                    strSQL += " AND IsComments = " + src.IsComments + " ";
            }
            //日期
            if (strStart.Length != 0)
                strSQL += " AND A.[Date] >= Convert(DateTime, '" + utils.CheckStr(strStart) + " 00:00:00') ";
            // With the start bound at 00:00:00 and the end bound at 23:59:59, both boundary days
            // are fully included; the time text is appended directly after the given string, so
            // strStart and strEnd are expected to hold only a date.
            if (strEnd.Length != 0)
                strSQL += " AND A.[Date] <= Convert(DateTime, '" + utils.CheckStr(strEnd) + " 23:59:59') ";

            // Higher OrderID comes first and, among equal OrderID values, the higher ID; an
            // article saved with the value from GetArticleTopOrder therefore sorts first.
            strSQL += " ORDER BY A.OrderID DESC, A.ID DESC";
            
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 文章信息新增
        /// </summary>
        /// <param name="info">文章实体类</param>
        /// <returns>影响行数</returns>
        public virtual int InsertArticle(Article src)
        {
            // Inserts one article row with every value written inline and returns the insert's row
            // count; the catename refresh that follows is not counted.
            int InsertAllRowsCount = 0;

            string strSQL;
            strSQL = " INSERT INTO Web_Article (" +
                        "  ShortContent        " +
                        ",  [Content]           " +
                        ",  Auther              " +
                        ",  Source              " +
                        ",  Hits                " +
                        ",  CategoryID          " +
                        ",  CategoryFamily      " +
                        ",  SrcList             " +
                        ",  IsShow              " +
                        ",  IsTop               " +
                        ",  IsComments          " +
                        ",  SearchKey           " +
                        ",  Keywords            " +
                        ",  [Description]       " +
                        ",  Title               " +
                        ",  [Type]              " +
                        ",  ArticleReview       " +
                        ",  ArticlePropertyCode " +
                        ",  OrderID             " +
                        ",  catename            " +
                        ",  Url                 " +
                        ",  IsImageArticle  " +
                        ") VALUES (" +
                        "  '" + utils.CheckStr(src.ShortContent) + "'        " +
                        ",  '" + utils.CheckStr(src.Content) + "'             " +
                        ",  '" + utils.CheckStr(src.Auther) + "'              " +
                        ",  '" + utils.CheckStr(src.Source) + "'              " +
                        ",   " + src.Hits + "                 " +
                        ",   " + src.CategoryID + "           " +
                        ",  '" + utils.CheckStr(src.CategoryFamily) + "'      " +
                        ",  '" + utils.CheckStr(src.SrcList) + "'             " +
                        ",   " + src.IsShow + "               " +
                        ",   " + src.IsTop + "                " +
                        ",   " + src.IsComments + "           " +
                        ",  '" + utils.CheckStr(src.SearchKey) + "'           " +
                        ",  '" + utils.CheckStr(src.Keywords) + "'            " +
                        ",  '" + utils.CheckStr(src.Description) + "'         " +
                        ",  '" + utils.CheckStr(src.Title) + "'               " +
                        ",   " + src.Type + "                 " +
                        ",  '" + utils.CheckStr(src.ArticleReview) + "'       " +
                        ",  '" + utils.CheckStr(src.ArticlePropertyCode) + "' " +
                        ",   " + src.OrderID + "              " +
                        ",  '" + utils.CheckStr(src.catename)+ "'            " +
                        ",  '" + utils.CheckStr(src.Url)+ "'                 " +
                        ",   " + src.IsImageArticle+ "          " +
                                                        ") ";
            // After the insert, UpdateArticleCatename(null) rewrites CateName on every article
            // from its category, so the catename value just inserted is replaced by the category's
            // name, or by '' when the category does not exist.
            InsertAllRowsCount = DbHelper.ExecuteNonQuery(strSQL);
            //-----------------------------------------更新文章分类的名称
            UpdateArticleCatename(null);
            return InsertAllRowsCount;
        }

        /// <summary>
        /// 文章信息新增
        /// </summary>
        /// <param name="info">文章实体类</param>
        /// <returns>bool</returns>
        public virtual int InsertArticle(Article src, 
            string UserGroupAttachementID, string AttachmentIDs, 
            string ProductIDs, string ArticleIDs, string IsSingle)
        {
            // Inserts the article and its attachment, product and related-article links inside one
            // DBTran transaction, so the rows are either committed together or rolled back
            // together. Returns -1 after commit and 0 after rollback; the new article's ID is not
            // returned.
            int iReturn = 0;
            string strSQL = "";

            DBTran dbConn = null;
            try
            {
                dbConn = new DBTran();
                dbConn.BeginTran();
                string tmpStr;
                strSQL = " INSERT INTO Web_Article (" +
                        "  ShortContent        " +
                        ",  [Content]           " +
                        ",  Auther              " +
                        ",  Source              " +
                        ",  Hits                " +
                        ",  CategoryID          " +
                        ",  CategoryFamily      " +
                        ",  SrcList             " +
                        ",  IsShow              " +
                        ",  IsTop               " +
                        ",  IsComments          " +
                        ",  SearchKey           " +
                        ",  Keywords            " +
                        ",  [Description]       " +
                        ",  Title               " +
                        ",  [Type]              " +
                        ",  ArticleReview       " +
                        ",  ArticlePropertyCode " +
                        ",  UserGroupAttachementID" +
                        ",  OrderID             " +
                        ",  catename            " +
                        ",  Url                 " +
                        ",  IsImageArticle  " +
                        ") VALUES (" +
                        "  '" + utils.CheckStr( src.ShortContent) + "'        " +
                        ",  '" + utils.CheckStr(src.Content) + "'             " +
                        ",  '" + utils.CheckStr(src.Auther) + "'              " +
                        ",  '" + utils.CheckStr(src.Source) + "'              " +
                        ",   " + src.Hits + "                                 " +
                        ",   " + src.CategoryID + "                           " +
                        ",  '" + utils.CheckStr(src.CategoryFamily) + "'      " +
                        ",  '" + utils.CheckStr(src.SrcList) + "'             " +
                        ",   " + src.IsShow + "                               " +
                        ",   " + src.IsTop + "                                " +
                        ",   " + src.IsComments + "                           " +
                        ",  '" + utils.CheckStr(src.SearchKey) + "'           " +
                        ",  '" + utils.CheckStr( src.Keywords) + "'            " +
                        ",  '" + utils.CheckStr( src.Description) + "'         " +
                        ",  '" + utils.CheckStr(src.Title) + "'               " +
                        ",   " + src.Type + "                                 " +
                        ",  '" + utils.CheckStr(src.ArticleReview) + "'       " +
                        ",  '" + utils.CheckStr(src.ArticlePropertyCode) + "' " +
                        ",  '" + utils.CheckStr( UserGroupAttachementID) + "'  " +
                        ",   " + src.OrderID + "                              " +
                        ",  '" + utils.CheckStr( src.catename)+ "'            " +
                        ",  '" + utils.CheckStr(src.Url)+ "'                 " +
                        ",   " + src.IsImageArticle+ "                          " +
                                                        ") ";
                // The catename refresh gets dbConn so it runs inside this transaction and is
                // undone together with the insert if a later step fails.
                dbConn.ExecSql(strSQL);
                //-----------------------------------------更新文章分类的名称
                UpdateArticleCatename(dbConn);

                // Every link row below uses the value GetMaxID reports for Web_Article's ID
                // column, read inside the same transaction right after the insert.
                iReturn = dbConn.GetMaxID("ID", "Web_Article");
                
                //写入文章附件:草箱附件
                {
                    // Existing link rows for this ID are deleted before inserting, so each list
                    // fully replaces what is stored; products and related articles below follow
                    // the same delete-then-insert pattern.
                    strSQL = "DELETE FROM Web_ArticleAttachment WHERE ArticleID = " + iReturn + " ";
                    dbConn.ExecSql(strSQL);
                    // An empty or whitespace-only list writes no rows, and inside the loop blank
                    // items from doubled or trailing commas are skipped: '4,,9,' inserts rows for
                    // 4 and 9.
                    if (AttachmentIDs.Trim() != "")
                    {
                        foreach (string tmp in AttachmentIDs.Split(','))
                        {
                            tmpStr = tmp;
                            if (tmpStr.Trim().Length == 0) continue;
                            // ToIdList on a single item gives its plain integer text (' 07'
                            // becomes '7') and throws for non-numeric input, which rolls back the
                            // whole transaction.
                            strSQL = "INSERT INTO Web_ArticleAttachment ( ArticleID, AttachmentID  ) VALUES (  " + iReturn + ", " + ToIdList(tmpStr) + "  )";
                            dbConn.ExecSql(strSQL);
                        }
                    }
                }
                //写入关联产品:草箱关联产品
                {
                    strSQL = "DELETE FROM Web_ArticleProduct WHERE ArticleID = " + iReturn + " ";
                    dbConn.ExecSql(strSQL);
                    if (ProductIDs.Trim() != "")
                    {
                        foreach (string tmp in ProductIDs.Split(','))
                        {
                            tmpStr = tmp;
                            if (tmpStr.Trim().Length == 0) continue;
                            strSQL = "INSERT INTO Web_ArticleProduct ( ArticleID, ProductID  ) VALUES (  " + iReturn + ", " + ToIdList(tmpStr) + "  )";
                            dbConn.ExecSql(strSQL);
                        }
                    }
                }
                //写入关联文章:草箱关联产品
                {
                    strSQL = "DELETE FROM Web_ArticleLink WHERE ArticleID = " + iReturn + " ";
                    dbConn.ExecSql(strSQL);
                    if (ArticleIDs.Trim() != "")
                    {
                        foreach (string tmp in ArticleIDs.Split(','))
                        {
                            tmpStr = tmp;
                            if (tmpStr.Trim().Length == 0) continue;
                            // Every related-article row gets the same IsSingle value; it also goes
                            // through ToIdList, so IsSingle must be numeric text.
                            strSQL = "INSERT INTO Web_ArticleLink ( ArticleID, LinkTo, IsSingle  ) VALUES (  " + iReturn + ", " + ToIdList(tmpStr) + ", "+ToIdList(IsSingle)+" )";
                            dbConn.ExecSql(strSQL);
                        }
                    }
                }

                dbConn.Commit();

                return -1;
            }
            catch
            {
                // An exception from the insert, any link write or the commit ends up here, and the
                // transaction's work is undone.
                dbConn.RollBack();
                return 0;
            }
        }

        /// <summary>
        /// 文章信息修改
        /// </summary>
        /// <param name="ids">文章编号字符串用','分开</param>
        /// <param name="src">文章实体类</param>
        /// <returns>true or false</returns>
        public virtual int UpdateArticle(string ids, Article src)
        {
            // Overwrites every listed column of the article from src and returns the UPDATE row
            // count; the catename refresh afterwards is not counted.
            int UpdateRawsCount = 0;
            string strSQL;
            strSQL = "UPDATE Web_Article SET" +
                "  ShortContent        = '" + utils.CheckStr(src.ShortContent) + "'        " +
                ",  [Content]           = '" + utils.CheckStr(src.Content) + "'             " +
                ",  Auther              = '" + utils.CheckStr(src.Auther) + "'              " +
                ",  Source              = '" + utils.CheckStr(src.Source) + "'              " +
                ",  Hits                =  " + src.Hits + "                                 " +
                ",  CategoryID          =  " + src.CategoryID + "                           " +
                ",  CategoryFamily      = '" + utils.CheckStr(src.CategoryFamily) + "'                      " +
                ",  SrcList             = '" + utils.CheckStr(src.SrcList) + "'             " +
                ",  IsShow              =  " + src.IsShow + "                               " +
                ",  IsTop               =  " + src.IsTop + "                                " +
                ",  IsComments          =  " + src.IsComments + "                           " +
                ",  SearchKey           = '" + utils.CheckStr(src.SearchKey) + "'           " +
                ",  Keywords            = '" + utils.CheckStr(src.Keywords) + "'            " +
                ",  [Description]       = '" + utils.CheckStr(src.Description) + "'         " +
                ",  Title               = '" + utils.CheckStr(src.Title) + "'               " +
                ",  [Type]              =  " + src.Type + "                                 " +
                ",  ArticleReview       = '" + utils.CheckStr(src.ArticleReview) + "'       " +
                ",  ArticlePropertyCode = '" + utils.CheckStr(src.ArticlePropertyCode) + "' " +
                ",  OrderID             =  " + src.OrderID + "                              " +
                ",  catename            = '" + utils.CheckStr(src.catename)+ "'            " +
                ",  Url                 = '" + utils.CheckStr(src.Url)+ "'                 " +
                ",  IsImageArticle      =  " + src.IsImageArticle+ "                          " +
                "WHERE ID = " + ToIdList(ids) + " ";
            // As in InsertArticle, the refresh that follows recomputes CateName for all articles
            // and replaces the catename value written here.
            UpdateRawsCount = DbHelper.ExecuteNonQuery(strSQL);
            //-----------------------------------------更新文章分类的名称
            UpdateArticleCatename(null);
            return UpdateRawsCount;
        }

        /// <summary>
        /// 更新文章的分类名称
        /// </summary>
        /// <param name="dbConn"></param>
        /// <returns></returns>
        public virtual int UpdateArticleCatename(DBTran dbConn)
        {
            // The correlated subquery looks up the category for each article's own CategoryID, and
            // ISNULL turns a missing category into ''. The UPDATE has no WHERE clause, so every
            // row of Web_Article is rewritten on each call.
            string strSQL = " UPDATE Web_Article SET "
                  + "         CateName = ISNULL(("
                  + "          SELECT [Name] FROM Web_ArticleCategory  "
                  + " WHERE ID = CategoryID "
                  + " ), '')";
            // With a DBTran the statement joins that transaction and is undone with it; with null
            // it runs separately through DbHelper.
            if (dbConn != null)
            {
                return dbConn.ExecSql(strSQL);
            }
            else
            {
                return DbHelper.ExecuteNonQuery(strSQL);
            }
        }

        /// <summary>
        /// 文章信息修改
        /// </summary>
        /// <param name="ids">文章编号字符串用','分开</param>
        /// <param name="src">文章实体类</param>
        /// <returns>true or false</returns>
        public virtual int UpdateArticle(string ids, 
            Article src, string UserGroupAttachementID, string AttachmentIDs, string ProductIDs, string ArticleIDs, string IsSingle)
        {
            
            // Collects the article update and all link replacements in a list and runs them in
            // list order as one transaction through ExcuteTransactionSql. Returns -1 when that
            // call completes and 0 when anything in the try throws, including ToIdList on a
            // non-numeric id.
            string strSQL = "";
            List<string> arrSQL = new List<string>();
            try
            {
                string tmpStr;
                // The normalized ids string is reused as ArticleID in every delete and insert
                // below, so it is expected to hold a single id.
                ids = ToIdList(ids);
                strSQL = "UPDATE Web_Article SET" +
                    "  ShortContent        = '" + utils.CheckStr(src.ShortContent) + "'        " +
                    ",  [Content]           = '" + utils.CheckStr(src.Content) + "'             " +
                    ",  Auther              = '" + utils.CheckStr(src.Auther) + "'              " +
                    ",  Source              = '" + utils.CheckStr(src.Source) + "'              " +
                    ",  Hits                =  " + src.Hits + "                 " +
                    ",  CategoryID          = '" + src.CategoryID + "'          " +
                    ",  CategoryFamily      = '" + utils.CheckStr(src.CategoryFamily) + "'      " +
                    ",  SrcList             = '" + utils.CheckStr(src.SrcList) + "'             " +
                    ",  IsShow              =  " + src.IsShow + "               " +
                    ",  IsTop               =  " + src.IsTop + "                " +
                    ",  IsComments          =  " + src.IsComments + "           " +
                    ",  SearchKey           = '" + utils.CheckStr(src.SearchKey) + "'           " +
                    ",  Keywords            = '" + utils.CheckStr(src.Keywords) + "'            " +
                    ",  [Description]       = '" + utils.CheckStr(src.Description) + "'         " +
                    ",  Title               = '" + utils.CheckStr(src.Title) + "'               " +
                    ",  [Type]              =  " + src.Type + "                 " +
                    ",  ArticleReview       = '" + utils.CheckStr(src.ArticleReview) + "'       " +
                    ",  ArticlePropertyCode = '" + utils.CheckStr(src.ArticlePropertyCode) + "' " +
                    ",  UserGroupAttachementID = '" + utils.CheckStr(UserGroupAttachementID) + "' " +
                    ",  OrderID             =  " + src.OrderID + "              " +
                    ",  catename            = '" + utils.CheckStr(src.catename)+ "'            " +
                    ",  Url                 = '" + utils.CheckStr(src.Url)+ "'                 " +
                    ",  IsImageArticle      =  " + src.IsImageArticle+ "          " +
                    "WHERE ID = " + ids + " ";
                arrSQL.Add(strSQL);

                //写入文章附件:草箱附件
                {
                    // Because the delete and the inserts run in the same transaction, the lists
                    // replace the stored links: an empty AttachmentIDs leaves the article with no
                    // attachments.
                    strSQL = "DELETE FROM Web_ArticleAttachment WHERE ArticleID = " + ids + " ";
                    arrSQL.Add(strSQL);

                    foreach (string tmp in AttachmentIDs.Split(','))
                    {
                        tmpStr = tmp;
                        // Split on an empty list yields one empty string, which this check skips,
                        // so no insert is queued for it.
                        if (tmpStr.Length > 0)
                        {
                            strSQL = "INSERT INTO Web_ArticleAttachment ( ArticleID, AttachmentID  ) VALUES (  " + ids + ", " + ToIdList(tmpStr) + "  )";
                            arrSQL.Add(strSQL);
                        }
                    }
                }
                //写入关联产品
                {
                    strSQL = "DELETE FROM Web_ArticleProduct WHERE ArticleID = " + ids + " ";
                    arrSQL.Add(strSQL);

                    foreach (string tmp in ProductIDs.Split(','))
                    {
                        tmpStr = tmp;
                        if (tmpStr.Length > 0)
                        {
                            strSQL = "INSERT INTO Web_ArticleProduct ( ArticleID, ProductID  ) VALUES (  " + ids + ", " + ToIdList(tmpStr) + "  )";
                            arrSQL.Add(strSQL);
                        }
                    }
                }
                //写入关联文章:草箱关联产品
                {
                    strSQL = "DELETE FROM Web_ArticleLink WHERE ArticleID = " + ids + " ";
                    arrSQL.Add(strSQL);
                    foreach (string tmp in ArticleIDs.Split(','))
                    {
                        tmpStr = tmp;
                        if (tmpStr.Length > 0)
                        {
                            // Each related-article row stores the listed id as LinkTo together
                            // with the shared IsSingle flag, both passed through ToIdList.
                            strSQL = "INSERT INTO Web_ArticleLink ( ArticleID, LinkTo, IsSingle  ) VALUES (  " + ids + ", " + ToIdList(tmpStr) + ", "+ToIdList(IsSingle)+" )";
                            arrSQL.Add(strSQL);
                        }
                    }
                }

                // The catename refresh runs after the transaction has finished and outside it,
                // unlike the insert overload, which passes its DBTran.
                DbHelper.ExcuteTransactionSql(arrSQL);
                //-----------------------------------------更新文章分类的名称
                UpdateArticleCatename(null);
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 文章信息删除
        /// </summary>
        /// <param name="ids">文章编号字符串用','分开</param>
        /// <returns>true or false</returns>
        public virtual int DeleteArticle(string ids)
        {
            // Deletes the listed articles through a one-statement transaction and returns -1 on
            // success or 0 if it throws; ToIdList runs before the try, so a non-numeric id throws
            // to the caller. No statement here touches the attachment, product or link tables.
            List<string> arrSQL = new List<string>();
            string strSQL = "DELETE FROM Web_Article  WHERE ID IN(" + ToIdList(ids) + ") ";
            arrSQL.Add(strSQL);
            try
            {
                DbHelper.ExcuteTransactionSql(arrSQL);
                return -1;
            }
            catch
            {
                return 0;
            }
        }
        
        /// <summary>
        /// 文章信息获取
        /// </summary>
        /// <param name="ArticleID">文章ID</param>
        /// <returns>true or false</returns>
        public virtual DataTable GetArticleProduct(string ArticleID)
        {
            // Returns the full product rows linked to the article through Web_ArticleProduct; the
            // inner join leaves out links whose product row does not exist.
            string strSQL = "";
            strSQL = "SELECT B.* " +
                            "FROM Web_ArticleProduct A " +
                                " INNER JOIN Web_Product B ON A.ProductID = B.ID " +
                            " WHERE A.ArticleID = " + ToIdList(ArticleID) + " ";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// Returns the linked article rows for an article, with the link's IsSingle flag as the
        /// first column; the inner join leaves out links whose target article does not exist.
        /// </summary>
        public virtual DataTable GetArticleLink(string ArticleID)
        {
            string strSQL = "";
            strSQL = "SELECT A.IsSingle AS IsSingle, " +
                            "       B.* " +
                            "  FROM Web_ArticleLink A " +
                            " INNER JOIN Web_Article B ON A.LinkTo = B.ID " +
                            " WHERE A.ArticleID = " + ToIdList(ArticleID) + " ";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 获得最大的那个顺序号+1
        /// </summary>
        /// <returns></returns>
        public virtual int GetArticleTopOrder()
        {
            // Returns the highest OrderID plus one, or 0 when there are no articles. Example: with
            // OrderIDs 3, 7 and 5 the top row holds 7 and the result is 8.
            string strSQL = "";
            strSQL = "SELECT top 1 OrderID from Web_Article order by OrderID desc";
            DataTable tmp = DbHelper.ExecuteDataTable(strSQL);
            if (tmp.Rows.Count > 0)
            {
                return Convert.ToInt32(tmp.Rows[0][0]) + 1;
            }
            else
            {
                return 0;
            }
        }

      
        #endregion

        #region "文章附件"
        
        /// <summary>
        /// Returns every attachment whose CategoryID is 13, whether or not it is linked to an
        /// article.
        /// </summary>
        public virtual DataTable GetAttachmentAll()
        {
            string strSQL = "SELECT *   FROM Web_Attachment A  WHERE A.CategoryID = 13";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// The join is inner and the article filter sits in its ON clause, so only attachments
        /// linked to article id and in category 13 are returned, each carrying the AttachmentID
        /// from its link row.
        /// </summary>
        public virtual DataTable GetAttachmentAll(long id)
        {
            string strSQL = "SELECT A.*, ISNULL(B.AttachmentID, -1) AS AttachmentID " +
                            "  FROM Web_Attachment A " +
                            "  INNER JOIN Web_ArticleAttachment B " +
                            "   ON A.ID = B.AttachmentID AND B.ArticleID = " + id + " " +
                            " WHERE A.CategoryID = 13";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        #endregion

        #region "文章回复"

        /// <summary>
        /// 文章评论信息指定信息检索
        /// </summary>
        /// <param name="id">留言编报</param>
        /// <param name="ArticleID">文章编号</param>
        /// <param name="Title">留言标题</param>
        /// <param name="UserName">留言姓名</param>
        /// <param name="Content">关联文章</param>
        /// <param name="IP">留言IP</param>
        /// <param name="ReviewStart">留言时间起</param>
        /// <param name="ReviewEnd">留言时间至</param>
        /// <param name="ReplyStart">回复时间起</param>
        /// <param name="ReplyEnd">回复时间至</param>
        /// <param name="IsPass">审核状态：1:通过，0:未通过，-1:不限</param>
        /// <param name="IsRemark">回复状态：1:已回复，0:未回复，-1:不限</param>
        /// <returns></returns>
        public virtual DataTable GetArticleReviewSearch(long id, string ArticleID, string Title, string UserName, string Content, string IP, string ReviewStart, string ReviewEnd, string ReplyStart, string ReplyEnd, int IsPass, int IsRemark)
        {
            // Searches reviews joined to their article's title. An id of -1 and an IsPass or
            // IsRemark of -1 mean no filter, and each string filter is skipped when empty, so none
            // of them may be null. Content is matched against the article title, not against the
            // review text.
            string strSQL;
            strSQL = "SELECT A.*, B.Title AS ArticleName" +
                        " FROM Web_ArticleReview A  " +
                        " INNER JOIN Web_Article B ON A.ArticleID = B.ID " +
                        " WHERE 1=1";

            if (id != -1)
                strSQL += " AND A.ID = " + id + " ";

            if (ArticleID.Length != 0)
                strSQL += " AND A.ArticleID = '" + utils.CheckStr(ArticleID) + "' ";
            if (Title.Length != 0)
                strSQL += " AND A.Title Like '%" + utils.CheckStr(Title) + "%' ";
            if (UserName.Length != 0)
                strSQL += " AND A.UserName Like '%" + utils.CheckStr(UserName) + "%' ";
            if (Content.Length != 0)
                strSQL += " AND B.Title Like '%" + utils.CheckStr(Content) + "%' ";
            if (IP.Length != 0)
                strSQL += " AND A.IP LIKE '" + utils.CheckStr(IP.Replace(".255", ".%").Replace("255.", "%.")) + "' ";

            // DateDiff(Day, A.Date, start) <= 0 holds when the review falls on or after the start
            // day, and the end test holds when it falls on or before the end day. Times of day are
            // ignored, so both bounds are inclusive; the reply bounds below work the same way on
            // RemarkDate.
            if (ReviewStart.Length != 0)
                strSQL += " AND DateDiff(Day, A.Date, '" + utils.CheckStr(ReviewStart) + "') <= 0 ";
            if (ReviewEnd.Length != 0)
                strSQL += " AND DateDiff(Day, '" + utils.CheckStr(ReviewEnd) + "', A.Date) <= 0 ";
            if (ReplyStart.Length != 0)
                strSQL += " AND DateDiff(Day, A.RemarkDate, '" + utils.CheckStr(ReplyStart) + "') <= 0 ";
            if (ReplyEnd.Length != 0)
                strSQL += " AND DateDiff(Day, '" + utils.CheckStr(ReplyEnd) + "', A.RemarkDate) <= 0 ";

            if (IsPass != -1)
                strSQL += " AND A.IsPass = " + IsPass + " ";
            if (IsRemark != -1)
                strSQL += " AND A.IsRemark = " + IsRemark + " ";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 设定留言通过
        /// </summary>
        /// <param name="ids">留言编号字符串用','分开</param>
        /// <param name="blnFlag">通过与否</param>
        /// <returns></returns>
        public virtual int SetArticleReviewPass(string ids, Boolean blnFlag)
        {
            // Sets IsPass to 1 or 0 on every listed review and returns the row count.
            string strSQL;
            strSQL = "UPDATE Web_ArticleReview " +
                    "   SET IsPass = " + (blnFlag ? "1" : "0") + " " +
                    " WHERE ID IN (" + ToIdList(ids) + ") ";
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 留言回复
        /// </summary>
        /// <param name="id">留言编号字符串用','分开</param>
        /// <param name="Remark">留言回复内容</param>
        /// <returns></returns>
        public virtual int UpdateArticleReviewRemark(string ids, string Remark)
        {
            // Stores the reply text on every listed review and marks each one as replied and
            // passed in the same statement, so replying also approves the review.
            string strSQL;
            strSQL = "UPDATE Web_ArticleReview" +
                    " SET" +
                    "   Remark = '" + utils.CheckStr(Remark) + "', " +
                    "   IsRemark = 1, Ispass = 1" +
                    " WHERE ID IN (" + ToIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        #endregion

        #endregion

        #region "模板管理"

        /// <summary>
        /// 获取模板信息
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetTemplateAll()
        {
            // Returns all template rows without filtering.
            string strSQL = "SELECT * FROM web_template";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 添加一个模板信息
        /// </summary>
        /// <returns></returns>
        public virtual int InsertTemplate(Template info)
        {
            // Each text field goes through CheckStr before it is quoted; IsAct is written as its
            // own text inside quotes without CheckStr.
            string strSQL = "INSERT INTO web_template (Name, Path, Src, Author, Number, Version, IsAct ) VALUES ('"
                            + utils.CheckStr(info.Name) + "','"
                            + utils.CheckStr(info.Path) + "','"
                            + utils.CheckStr(info.Src) + "','"
                            + utils.CheckStr(info.Author) + "','"
                            + utils.CheckStr(info.Number) + "','"
                            + utils.CheckStr(info.Version) + "','"
                            + info.IsAct + "')";
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 通过模板Id来获取模板信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual DataTable GetTemplateById(string id)
        {
            // ToIdList normalizes the id, and with '=' a single id is expected.
            string strSQL = "SELECT * FROM web_template WHERE id = " + ToIdList(id);
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 删除指定模板信息
        /// </summary>
        /// <param name="id">模板编号</param>
        /// <returns>bool</returns>
        public virtual int DeleteTemplate(string ids)
        {
            // Takes a comma-separated list; ToIdList drops blank items, so '3,,5' deletes
            // templates 3 and 5.
            string strSQL = "DELETE FROM web_template WHERE id IN (" + ToIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        
        /// <summary>
        /// 重置模板启用状态
        /// </summary>
        /// <returns></returns>
        public virtual int ResetTemplateAll()
        {
            // Clears IsAct on every template. Calling this before LoadTemplateById leaves only the
            // chosen template active; the two calls run separately, not in one transaction.
            string strSQL = "UPDATE web_template SET IsAct = 0";
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 设置模板启用状态
        /// </summary>
        /// <returns></returns>
        public virtual int LoadTemplateById(string id)
        {
            // Sets IsAct on one template without clearing the others, so ResetTemplateAll has to
            // run first for GetSelectedTemplate to see a single active row.
            string strSQL = "UPDATE web_template SET IsAct = 1 WHERE id = " + ToIdList(id);
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 获取改当前启用的模板状态
        /// </summary>
        /// <returns></returns>
        public virtual string GetSelectedTemplate()
        {
            string strSQL = "SELECT Path FROM web_template WHERE IsAct = 1";
            // Returns the Path column of the template marked active, read through
            // DbHelper.ExecuteString.
            return DbHelper.ExecuteString(strSQL);
        }

        #endregion

        #region "运费计算"
        /// <summary>
        /// 获得所有快递方式
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetIndexdeliverysearch()
        {
            string strSQL = "SELECT * FROM Web_Delivery";
            return DbHelper.ExecuteDataTable(strSQL);
        }
        /// <summary>
        /// 获得自定义快递方式
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetCustomDelivery()
        {
            // Custom delivery methods are recognized by a DllName that starts with 'CUSTOM'.
            string strSQL = "SELECT * FROM Web_Delivery WHERE DllName like 'CUSTOM%'";
            return DbHelper.ExecuteDataTable(strSQL);
        }
        

        /// <summary>
        /// 根据areaid查找出该地区物流方式的运费
        /// </summary>
        /// <param name="areaid">地区ID</param>
        /// <returns></returns>
        public virtual DataTable GetIndexdeliverybyid(string areaid)
        {
            //如果该地区已经存在物流信息则找出存在物流信息的地区id进行查找
            string strSQL = string.Empty;
            // Lists each delivery method priced for an area with its freight, COD flag and the
            // area's QueryArray, joining the area list to delivery areas and then to deliveries on
            // DllName = DeliveryKey. The area id is normalized by ToIdList and passed to
            // GetExsistAreaIdInDeliveryAreaList, and AreaID is compared with that method's result.
            strSQL = " SELECT\t\tD.DLLName," +
                     "               D.[Name]," +
                     "               D.Description," +
                     "               D.Freight," +
                     "               DA.QueryArray," +
                     "               D.IsCOD," +
                     "               DA.ID" +
                     " FROM\t\t    Web_DeliveryAreaList DAL INNER JOIN" +
                     "\tWeb_DeliveryArea DA ON\t\t\tDA.ID = DAL.DeliveryAreaID INNER JOIN" +
                     "\tWeb_Delivery D ON\t\t\tD.DllName = DA.DeliveryKey " +
                     " WHERE\t\t    AreaID = " + GetExsistAreaIdInDeliveryAreaList(ToIdList(areaid));


            return DbHelper.ExecuteDataTable(strSQL);
        }
        
        /// <summary>
        /// 根据areaid查找出该地区物流方式的运费
        /// </summary>
        /// <param name="areaid">地区ID</param>
        /// <param name="DllName">物流方式</param>
        /// <returns></returns>
        public virtual DataTable GetIndexdeliverybyid(string areaid, string DllName)
        {
            // Unlike the overload above, this compares AreaID with the normalized areaid directly,
            // adds a filter on DllName and leaves IsCOD out of the columns.
            string strSQL = " SELECT\t\tD.DLLName," +
                            "               D.[Name]," +
                            "               D.Description," +
                            "               D.Freight," +
                            "               DA.QueryArray," +
                            "               DA.ID" +
                            " FROM\t\t    Web_DeliveryAreaList DAL INNER JOIN" +
                            "\tWeb_DeliveryArea DA ON\t\t\tDA.ID = DAL.DeliveryAreaID INNER JOIN" +
                            "\tWeb_Delivery D ON\t\t\tD.DllName = DA.DeliveryKey " +
                            " WHERE\t\t    AreaID = " + ToIdList(areaid) +
                            "    AND         D.DllName = '" + utils.CheckStr(DllName) + "' ";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 将以','分隔的编号字符串规范为数字列表
        /// </summary>
        /// <param name="ids">编号字符串用','分开</param>
        /// <returns></returns>
        private static string ToIdList(string ids)
        {
            // Parses each comma-separated item as a long using the invariant culture, writes it
            // back in plain form and drops blank items. Example: ' 12, ,007,-3' becomes '12,7,-3'.
            // NumberStyles.Integer allows surrounding spaces and a leading sign but no separators,
            // so 'abc' or '1 000' throws FormatException, a value beyond the long range throws
            // OverflowException, a null ids fails at Split, and empty input returns ''.
            List<string> list = new List<string>();
            foreach (string item in ids.Split(','))
            {
                if (item.Trim().Length != 0)
                {
                    list.Add(long.Parse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                }
            }
            return string.Join(",", list.ToArray());
        }

      

        #endregion
    }
}
