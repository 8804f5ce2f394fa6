/*
 * Builds SQL text and runs it through DbHelper to read and change coupon subscription categories,
 * search keywords, snatch records, product packages, greeting cards, shopping guides with their
 * product links, and coupons with their per-user copies. Reads return a DataTable from
 * DbHelper.ExecuteDataTable, and single writes return DbHelper.ExecuteNonQuery's count. Numeric ID
 * lists pass through CheckIdList before they are spliced in, and free text passes through
 * utils.CheckStr. Guide and coupon writes that touch several tables collect their statements in
 * order, hand them to DbHelper.ExcuteTransactionSql, catch any exception, and report -1 for
 * success and 0 for failure.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Common;

namespace BrineRio.Data.Access
{
    /// <summary>
    /// 数据层实现类
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// 过滤编号列表，仅保留数字、逗号和空格
        /// </summary>
        private static string CheckIdList(string value)
        {
            // A null input returns null rather than an empty string, so callers that concatenate
            // the result still get an empty fragment, because C# string concatenation treats null
            // as empty.
            if (value == null)
                return null;

            // Characters are copied one by one, so the input's order is kept and nothing is
            // reformatted. For example, "12,a34 " becomes "12,34 " and "abc" becomes "".
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                // Only ASCII digits, commas and spaces are kept. Signs, decimal points and other
                // separators are dropped, so a value such as "-5" becomes "5".
                if ((ch >= '0' && ch <= '9') || ch == ',' || ch == ' ')
                    sb.Append(ch);
            }
            // The result may be empty, and it may still contain spaces or doubled commas, because
            // nothing here trims or validates its shape.
            return sb.ToString();
        }

        #region 优惠卷订阅



        #region 编辑优惠卷订阅分类

        /// <summary>
        /// 编辑优惠卷订阅分类
        /// </summary>
        /// <param name="info">优惠卷订阅分类实体</param>
        /// <param name="id">优惠卷订阅分类Id</param>
        public int EditSubscriptionCategory(BrineRio.Entity.SubscriptionCategory info, string id)
        {
            // Updates one category row. The id is reduced to digits, commas and spaces, and the
            // two text fields pass through utils.CheckStr before they are quoted.
            string sql = "UPDATE Web_SubscriptionCategory SET [Name] = '" + utils.CheckStr(info.Name) + "', Description = '" + utils.CheckStr(info.Description) + "' WHERE id = " + CheckIdList(id);
            // Returns the number of rows affected, which is 0 when no row has that id.
            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion

        #region 删除优惠卷订阅分类

        /// <summary>
        /// 删除优惠卷订阅分类
        /// </summary>
        /// <param name="ids">优惠卷订阅分类Id</param>
        public int DeleteSubscriptionCategory(string ids)
        {
            // ids is a comma-separated list placed inside IN(...), so "3,7" deletes both rows in
            // one statement.
            string sql = "DELETE FROM web_SubscriptionCategory WHERE [id] IN(" + CheckIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion

        #region 查询优惠卷订阅分类

        /// <summary>
        /// 查询优惠卷订阅分类
        /// </summary>
        public DataTable GetIndexsubscriptioncategory()
        {
            // Returns every column of every category without ordering, so the row order is
            // whatever the database yields.
            string sql = "SELECT * FROM Web_SubscriptionCategory";
            return DbHelper.ExecuteDataTable(sql);
        }

        #endregion

        #endregion

        #region 搜索关键字

        #region 检索搜索关键字

        /// <summary>
        /// 检索搜索关键字
        /// </summary>    
        public DataTable GetSearchKey()
        {
            // The WHERE test on c.MenuCategoryCode keeps only keywords whose type code matches a
            // menu row in the SearchType category. TypeName is that menu's name, or the literal
            // text 'ISNULL' when the joined name is null. The newest id comes first.
            string sql = "SELECT p.*, IIF(ISNULL(c.[name]),'ISNULL',c.[name]) AS TypeName "
                + " FROM Web_SearchKey p LEFT JOIN Web_Menu c ON c.[code]=p.[type] WHERE c.MenuCategoryCode='SearchType' "
            + " ORDER BY p.id DESC";

            return DbHelper.ExecuteDataTable(sql);
        }

        #endregion

        #region 根据搜索关键字ID查询

        /// <summary>
        /// 根据搜索关键字ID查询
        /// </summary>
        /// <param name="id">搜索关键字id</param>
        public DataTable GetSearchKeyById(string id)
        {
            // Expects a single id. A list such as "1,2" would not form a valid equality test.
            string sql = "SELECT * FROM Web_SearchKey WHERE [id]=" + CheckIdList(id);

            return DbHelper.ExecuteDataTable(sql);
        }

        #endregion

        #region 添加搜索关键字

        /// <summary>
        /// 添加搜索关键字
        /// </summary>
        /// <param name="info">搜索关键字实体</param>
        public int InsertSearchKey(BrineRio.Entity.SearchKey info)
        {
            // Count, IsShow and IsDel are inserted as quoted literals built from their .NET
            // ToString values, so the database must convert them to the column types.
            string sql = "INSERT INTO Web_SearchKey("
                + "[Name], [Count], [Type], IsShow, IsDel"
                + ") VALUES ('" + utils.CheckStr(info.Name) + "','" + info.Count + "','" + utils.CheckStr(info.Type) + "','" + info.IsShow + "','" + info.IsDel + "')";

            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion

        #region 编辑搜索关键字

        /// <summary>
        /// 编辑搜索关键字
        /// </summary>
        /// <param name="info">搜索关键字实体</param>
        /// <param name="id">搜索关键字id</param>
        public int EditSearchKey(BrineRio.Entity.SearchKey info, string id)
        {
            // Sets Name, Count, IsShow and IsDel only. Type is not among the columns set, so an
            // edited keyword keeps its stored type.
            string sql = "UPDATE Web_SearchKey SET [Name] = '" + utils.CheckStr(info.Name) + "', [Count] = '" + info.Count + "',IsShow = '" + info.IsShow + "', IsDel = '" + info.IsDel + "' WHERE id = " + CheckIdList(id);

            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion

        #region 删除搜索关键字

        /// <summary>
        /// 删除搜索关键字
        /// </summary>
        /// <param name="ids">搜索关键字id</param>
        public int DeleteSearchKey(string ids)
        {
            // Removes the keyword rows outright rather than setting IsDel, for every id in the
            // comma-separated list.
            string sql = "DELETE FROM web_SearchKey WHERE id IN(" + CheckIdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion

        #region 搜索指定条件的搜索关键字

        /// <summary>
        /// 搜索指定条件的搜索关键字
        /// </summary>
        public DataTable GetSearchKeySearch(string txtname, string txtcount, string ddltype, string ddlisshow)
        {
            // Starts from the same join and SearchType filter as GetSearchKey, then appends one
            // AND clause for each criterion that is supplied.
            string sql = "SELECT p.*, IIF(ISNULL(c.[name]),'ISNULL',c.[name]) AS TypeName FROM Web_SearchKey p LEFT JOIN Web_Menu c ON c.[code]=p.[type] WHERE c.MenuCategoryCode='SearchType' ";
            // An empty name adds no filter. Otherwise the name matches as a substring anywhere in
            // p.[Name].
            if (txtname != "")
            {
                sql += " AND p.[Name] like '%" + utils.CheckStr(txtname) + "%'";
            }
            // A non-empty count is reduced by CheckIdList and compared for equality, so "1 2"
            // would yield an invalid comparison rather than a filter.
            if (txtcount != "")
            {
                sql += " AND p.[Count]=" + CheckIdList(txtcount);
            }
            // For the type and IsShow dropdowns, the value "2" adds no filter. Any other value is
            // compared exactly against the column.
            if (ddltype != "2")
            {
                sql += " AND p.[Type]='" + utils.CheckStr(ddltype) + "'";
            }
            if (ddlisshow != "2")
            {
                // IsShow is compared as a bare number, so "0" or "1" from the dropdown becomes
                // p.Isshow=0 or p.Isshow=1.
                sql += " AND p.Isshow=" + CheckIdList(ddlisshow);
            }
            sql += " ORDER BY p.id DESC ";

            return DbHelper.ExecuteDataTable(sql);

        }

        #endregion    

        #region 批量更改搜索关键字状态

        /// <summary>
        /// 批量更改搜索关键字状态
        /// </summary>
        /// <param name="ids">搜索关键字id</param>
        /// <param name="isshow">搜索关键字状态</param>
        public int UpdateSeachKeyIsShow(string ids, string isshow)
        {
            // Applies one IsShow value to every id in the list and returns how many rows changed.
            string sql = "UPDATE Web_SearchKey SET IsShow = '" + utils.CheckStr(isshow) + "'  WHERE [id] IN( " + CheckIdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion

        #region 查询相关性搜索关键字

        /// <summary>
        /// 查询相关性搜索关键字
        /// </summary>
        public DataTable GetIndexkeysearch(string type)
        {
            // [Name] is selected a second time as EncodeName so that the loop below can replace
            // that copy with a URL-encoded form while keeping Name as it was. Only rows with
            // IsShow=1 of the given type are returned, with the highest Count first.
            string sql = "SELECT [ID],[Name],[Count],IsShow,[Type],IsDel,[Name] As EncodeName FROM Web_SearchKey "
                        + " WHERE  IsShow=1 AND type = '" + utils.CheckStr(type) + "' ORDER BY [Count] DESC";
            DataTable table = DbHelper.ExecuteDataTable(sql);
            // The loop edits the DataTable in memory after the query, so the encoded value is
            // never written back to the database.
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // HttpUtility.UrlEncode turns spaces into '+' and non-ASCII characters into %XX
                // UTF-8 escapes, so "a b" becomes "a+b".
                table.Rows[i]["EncodeName"] = HttpUtility.UrlEncode(table.Rows[i]["EncodeName"].ToString());
            }
            return table;
        }

        #endregion

        #endregion

        #region 秒杀管理

        /// <summary>
        /// 检索秒杀信息
        /// </summary>
        public DataTable GetSnatchSearch(long id, string Name, string ProductName,
            string MinStartTime, string MaxStartTime, string MinEndTime, string MaxEndTime)
        {
            // The <ProductName> marker sits right after WHERE 1=1 and must be replaced below
            // before the text runs. WHERE 1=1 lets every later filter start with AND.
            string sql = "SELECT A.*, B.[Name] As ProductName   FROM (Web_Snatch A "
                + " LEFT JOIN Web_Product B     ON A.ProductID = B.ID )  WHERE 1=1 <ProductName>";

            // An id of -1 means no id filter. Any other value is compared exactly.
            if (id != -1)
                sql += " AND A.ID = " + id + " ";

            if (Name.Length != 0)
                sql += " AND A.[Name] LIKE '%" + utils.CheckStr(Name) + "%' ";

            // The product-name filter goes in place of the marker, whether or not it is used.
            // Because this is a text replacement, it works even though other clauses have already
            // been appended after the marker.
            if (ProductName.Length != 0)
                sql = sql.Replace("<ProductName>", " AND B.[Name] LIKE '%" + utils.CheckStr(ProductName) + "%' ");
            else
                sql = sql.Replace("<ProductName>", "");


            // A date bound is applied only when utils.IsDateTime accepts the text. DateDiff('d',
            // A.StartDate, Min) is Min minus StartDate in days, so "<= 0" keeps records that start
            // on or after the minimum day.
            if (utils.IsDateTime(MinStartTime))
                sql += " AND DateDiff('d', A.StartDate, '" + utils.CheckStr(MinStartTime) + "') <=0 ";

            // The arguments are reversed here: StartDate minus Max must be <= 0, so the record
            // starts on or before the maximum day.
            if (utils.IsDateTime(MaxStartTime))
                sql += " AND DateDiff('d', '" + utils.CheckStr(MaxStartTime) + "', A.StartDate) <=0 ";

            // The same day-level comparison as for the start bounds: EndDate is on or after
            // MinEndTime.
            if (utils.IsDateTime(MinEndTime))
                sql += " AND DateDiff('d', A.EndDate, '" + utils.CheckStr(MinEndTime) + "')<=0 ";

            // EndDate is on or before MaxEndTime, compared by whole days.
            if (utils.IsDateTime(MaxEndTime))
                sql += " AND DateDiff('d', '" + utils.CheckStr(MaxEndTime) + "', A.EndDate)<=0 ";


            sql += " ORDER BY A.ID DESC ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 添加秒杀信息
        /// </summary>
        public int InsertSnatch(BrineRio.Entity.Snatch src)
        {
            // Numeric fields are spliced in from their .NET ToString values. The dates are wrapped
            // in # characters, which mark date literals in the Access SQL dialect this text uses,
            // so DateTime.ToString's current-culture format must be one the database can parse.
            // MarketPrice takes its value from src.MaxketPrice.
            string sql = "INSERT INTO Web_Snatch ("
                        + "  [Name]          ,  ProductID     ,  FinalPrice    ,  MinPrice      ,  MaxPrice      ,  FinalMaxPrice "
                        + " ,  MarketPrice   ,  StartDate     ,  EndDate       ,  [Score]       ,  Description   "
                        + " ,  SrcList       ,  SrcDetail        "
                        + " ) VALUES ("
                        + "  '" + utils.CheckStr(src.Name) + "',   " + src.ProductID + ",   " + src.FinalPrice + ",   " + src.MinPrice + ",   " + src.MaxPrice + ",   " + src.FinalMaxPrice
                        + ",   " + src.MaxketPrice + ",  #" + src.StartDate.ToString() + "#,  #" + src.EndDate.ToString() + "#,   " + src.Score + ",  '" + utils.CheckStr(src.Description) + "'"
                        + ",  '" + utils.CheckStr(src.SrcList) + "',  '" + utils.CheckStr(src.SrcDetail) + "'  "
                        + " ) ";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 更新秒杀信息
        /// </summary>
        public int UpdateSnatch(BrineRio.Entity.Snatch src, long id)
        {
            // Rewrites every editable column of the one record whose numeric ID matches. Dates and
            // prices are formatted the same way as in InsertSnatch.
            string sql = "UPDATE Web_Snatch SET "
                        + "  [Name]           =  '" + utils.CheckStr(src.Name) + "',  ProductID      =   " + src.ProductID + ",  FinalPrice     =   " + src.FinalPrice
                        + ",  MinPrice       =   " + src.MinPrice + ",  MaxPrice       =   " + src.MaxPrice + ",  MarketPrice    =   " + src.MaxketPrice + ",  FinalMaxPrice  =   " + src.FinalMaxPrice
                        + ",  StartDate      =  #" + src.StartDate.ToString() + "#,  EndDate        =  #" + src.EndDate.ToString() + "#"
                        + ",  [Score]        =   " + src.Score + ",  Description    =  '" + utils.CheckStr(src.Description) + "',  SrcList        =  '" + utils.CheckStr(src.SrcList) + "' "
                        + ",  SrcDetail      =  '" + utils.CheckStr(src.SrcDetail) + "'  "
                        + " WHERE ID = " + id + " ";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 获取秒杀所有日志
        /// </summary>
        public DataTable GetSnatchLogAll(long Snatchid)
        {
            // Returns all log rows for one snatch record, without ordering.
            string sql = "SELECT * FROM Web_SnatchLog WHERE SnatchID = " + Snatchid + " ";

            return DbHelper.ExecuteDataTable(sql);
        }

        #endregion

        #region 产品包管理

        /// <summary>
        /// 检索产品包信息
        /// </summary>
        public DataTable GetProductPackageSearch(long id, string Name)
        {
            // An id of -1 and an empty Name each leave their filter out, so calling with (-1, "")
            // lists every package with the newest ID first.
            string sql = "SELECT * FROM Web_ProductPackage WHERE 1=1 ";

            if (id != -1)
                sql += " AND [id] = " + id + " ";

            if (Name.Length != 0)
                sql += " AND [Name] LIKE '%" + utils.CheckStr(Name) + "%' ";

            sql += " ORDER BY [ID] DESC ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 添加信息
        /// </summary>
        public int InsertProductPackage(BrineRio.Entity.ProductPackage src)
        {
            // Price, FreePrice and IsDel are written unquoted from their .NET ToString values, so
            // they must format as numbers the database accepts.
            string sql = "INSERT INTO Web_ProductPackage ("
                        + "  [Name]        ,  [Price]       ,  FreePrice   ,  Description ,  IsDel       "
                        + " ,  SrcList     ,  SrcDetail      "
                        + " ) VALUES ("
                        + "  '" + utils.CheckStr(src.Name) + "',   " + src.Price + ",   " + src.FreePrice + ",  '" + utils.CheckStr(src.Description) + "',   " + src.IsDel + ""
                        + ",  '" + utils.CheckStr(src.SrcList) + "',  '" + utils.CheckStr(src.SrcDetail) + "'  "
                        + " ) ";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        public int UpdateProductPackage(BrineRio.Entity.ProductPackage src, string ids)
        {
            // Although the parameter is named ids, it is used in an equality test, so only a
            // single ID matches.
            string sql = "UPDATE Web_ProductPackage SET "
                        + "  [Name]        = '" + utils.CheckStr(src.Name) + "',  [Price]       =  " + src.Price + ",  FreePrice   =  " + src.FreePrice + ""
                        + ",  Description = '" + utils.CheckStr(src.Description) + "',  IsDel       =  " + src.IsDel + ""
                        + ",  SrcList     = '" + utils.CheckStr(src.SrcList) + "',  SrcDetail   = '" + utils.CheckStr(src.SrcDetail) + "'  "
                        + " WHERE [ID] = " + CheckIdList(ids) + " ";

            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion

        #region 贺卡管理

        /// <summary>
        /// 检索贺卡信息
        /// </summary>
        public DataTable GetGreetingCardSearch(long id, string Name)
        {
            // Uses the same -1 and empty-name rules as GetProductPackageSearch, on the
            // greeting-card table.
            string sql = "SELECT * FROM Web_GreetingCard WHERE 1=1 ";

            if (id != -1)
                sql += " AND [id] = " + id + " ";

            if (Name.Length != 0)
                sql += " AND [Name] LIKE '%" + utils.CheckStr(Name) + "%' ";

            sql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 添加信息
        /// </summary>
        public int InsertGreetingCard(BrineRio.Entity.GreetingCard src)
        {
            // The columns match the product package insert, except that there is no IsDel column.
            string sql = "INSERT INTO Web_GreetingCard ("
                        + "  [Name]        ,  [Price]       ,  FreePrice   ,  Description "
                        + " ,  SrcList     ,  SrcDetail      "
                        + " ) VALUES ("
                        + "  '" + utils.CheckStr(src.Name) + "',   " + src.Price + ",   " + src.FreePrice + ",  '" + utils.CheckStr(src.Description) + "'"
                        + ",  '" + utils.CheckStr(src.SrcList) + "',  '" + utils.CheckStr(src.SrcDetail) + "'  "
                        + " ) ";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        public int UpdateGreetingCard(BrineRio.Entity.GreetingCard src, string ids)
        {
            // Updates one card by ID. As in UpdateProductPackage, a list of IDs would not form a
            // valid equality test.
            string sql = "UPDATE Web_GreetingCard SET "
                        + "  [Name]        = '" + utils.CheckStr(src.Name) + "',  [Price]       =  " + src.Price + ",  FreePrice   =  " + src.FreePrice + ""
                        + ",  Description = '" + utils.CheckStr(src.Description) + "'"
                        + ",  SrcList     = '" + utils.CheckStr(src.SrcList) + "',  SrcDetail   = '" + utils.CheckStr(src.SrcDetail) + "'  "
                        + " WHERE [ID] = " + CheckIdList(ids) + " ";

            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion

        #region 购物指南管理

        /// <summary>
        /// 检索指南信息
        /// </summary>
        public DataTable GetGuideSearch(long id, string Name)
        {
            // An id of -1 and an empty Name each skip their filter. The results are ordered with
            // the newest guide first.
            string sql = "SELECT * FROM Web_Guide WHERE 1=1 ";

            if (id != -1)
                sql += " AND [ID] = " + id + " ";

            if (Name.Length != 0)
                sql += " AND [Name] LIKE '%" + utils.CheckStr(Name) + "%'";

            sql += " ORDER BY [ID] DESC ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据指南或产品检索信息
        /// </summary>
        public DataTable GetGuideProductByID(string GuideId, string ProductId)
        {
            // Either argument may be a comma-separated ID list. Both empty returns every
            // guide-product link, and both given returns links matching both lists.
            string sql = "SELECT * FROM Web_GuideProduct WHERE 1=1 ";

            if (GuideId.Length != 0)
                sql += " AND GuideId IN (" + CheckIdList(GuideId) + ") ";

            if (ProductId.Length != 0)
                sql += " AND ProductId IN (" + CheckIdList(ProductId) + ") ";


            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 添加信息
        /// </summary>
        public int InsertGuide(BrineRio.Entity.Guide src, string ProductID)
        {
            // Returns -1 when all steps finish and 0 if any step throws. Statements already
            // executed before the throw are not undone here.
            try
            {
                string sql = "";

                // 添加指南信息
                sql = " INSERT INTO Web_Guide ( [Name]    ,  SrcList   ,  SrcDetail ,  SearchKey ,  OrderID   ,  [Content]    ) VALUES ("
                            + "  '" + utils.CheckStr(src.Name) + "',  '" + utils.CheckStr(src.SrcList) + "',  '" + utils.CheckStr(src.SrcDetail) + "',  '" + utils.CheckStr(src.SearchKey) + "'"
                            + ",   " + src.OrderID + ",  '" + utils.CheckStr(src.Content) + "'  "
                            + " ) ";

                // The guide row is inserted on its own so that its new identity can be read back
                // in the next step.
                DbHelper.ExecuteNonQuery(sql);

                // @@Identity yields the last identity value generated. The code assumes it belongs
                // to the insert just made, and int.Parse throws if the text is not an integer,
                // which sends control to the catch.
                sql = "SELECT @@Identity";
                String lngID = DbHelper.ExecuteString(sql);
                int ID = int.Parse(lngID);

                // 删除历史产品信息
                sql = "DELETE FROM Web_GuideProduct WHERE GuideID IN (" + ID + ") ";
                // A brand-new ID should have no links yet. This delete clears any that happen to
                // exist, so the insert below starts from an empty set.
                DbHelper.ExecuteNonQuery(sql);
                // 添加产品信息
                if (ProductID.Length != 0)
                {
                    // INSERT ... SELECT draws IDs from Web_Product, so a link is created only for
                    // listed IDs that exist there. For example, "4,9" links to products 4 and 9 if
                    // both rows exist.
                    sql = " INSERT INTO Web_GuideProduct (ProductID ,GuideID) "
                                + " SELECT [ID] AS ProductID, " + ID + " AS GuideID    FROM Web_Product  "
                                + " WHERE [ID] IN (" + CheckIdList(ProductID) + ") ";

                    DbHelper.ExecuteNonQuery(sql);
                }

                // -1 signals success here and 0 signals failure, not a row count.
                return -1;
            }
            catch
            {
                // Every exception, including a parse failure of the identity, is swallowed and
                // reported only as 0.
                return 0;
            }

        }

        /// <summary>
        /// 更新信息
        /// </summary>
        public int UpdateGuide(BrineRio.Entity.Guide src, string ids, string ProductID)
        {
            // Builds all statements first and runs them together at the end, so a failure while
            // building, such as the Convert below, leaves the database untouched.
            try
            {
                string sql = "";
                // The statements run in list order: update the guide, remove its old links, then
                // add the new ones. Reversing the last two would delete the fresh links.
                List<string> sqlList = new List<string>();

                sql = "UPDATE Web_Guide SET "
                                + "  [Name]    = '" + utils.CheckStr(src.Name) + "',  SrcList   = '" + utils.CheckStr(src.SrcList) + "',  SrcDetail = '" + utils.CheckStr(src.SrcDetail) + "'"
                                + ",  SearchKey = '" + utils.CheckStr(src.SearchKey) + "',  OrderID   =  " + src.OrderID + "" 
                                + ",  [Content] = '" + utils.CheckStr(src.Content) + "'  "
                                + " WHERE [ID] IN (" + CheckIdList(ids) + ") ";
                sqlList.Add(sql);

                // 删除历史产品信息
                sql = "DELETE FROM Web_GuideProduct WHERE GuideID IN (" + CheckIdList(ids) + ") ";
                sqlList.Add(sql);
                // 添加产品信息
                if (ProductID.Length != 0)
                {
                    // Convert.ToInt32(ids) requires ids to be a single integer whenever products
                    // are given. "3" works, but "3,4" throws a FormatException and the method
                    // returns 0.
                    sql = " INSERT INTO Web_GuideProduct (ProductID ,GuideID) "
                                + " SELECT [ID] AS ProductID, " + Convert.ToInt32(ids) + " AS GuideID    FROM Web_Product  "
                                + " WHERE [ID] IN (" + CheckIdList(ProductID) + ") ";
                    sqlList.Add(sql);
                }

                // The update, link removal and link insertion are passed as one ordered list to
                // DbHelper.ExcuteTransactionSql.
                DbHelper.ExcuteTransactionSql(sqlList);

                // The same -1 success and 0 failure convention as InsertGuide.
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        public int DeleteGuide(string ids)
        {
            // Deletes the guides and their product links together. An empty list still runs both
            // statements with an empty IN().
            try
            {
                string sql = "";
                List<string> sqlList = new List<string>();

                // The guide rows are removed first, and then the link rows that refer to the same
                // IDs.
                sql = "DELETE FROM Web_Guide "
                    + " WHERE [ID] IN (" + CheckIdList(ids) + ") ";
                sqlList.Add(sql);

                sql = "DELETE FROM Web_GuideProduct "
                    + " WHERE GuideID IN (" + CheckIdList(ids) + ") ";
                sqlList.Add(sql);

                // Both deletes are passed as one ordered list to DbHelper.ExcuteTransactionSql.
                DbHelper.ExcuteTransactionSql(sqlList);

                return -1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region 优惠劵管理

        /// <summary>
        /// 检索优惠卷信息
        /// </summary>
        public DataTable GetCouponViewSearch(string Name, string Number, string UserName,
            string MinStartDate, string MaxStartDate, string MinEndDate, string MaxEndDate,
            int IsDistribution, int IsUse, int IsActive)
        {
            // Reads from the Web_CouponView view. Each text criterion that is non-empty adds a
            // substring match, and each integer flag other than -1 adds an exact match.
            string sql = "SELECT * FROM Web_CouponView WHERE 1=1 ";

            if (Name.Length != 0)
                sql += " AND [Name] LIKE '%" + utils.CheckStr(Name) + "%' ";

            if (Number.Length != 0)
                sql += " AND [Number] LIKE '%" + utils.CheckStr(Number) + "%' ";

            if (UserName.Length != 0)
                sql += " AND UserName LIKE '%" + utils.CheckStr(UserName) + "%' ";


            // Unlike GetSnatchSearch, the date bounds are checked only for being non-empty, not
            // with utils.IsDateTime. The DateDiff direction gives StartDate on or after
            // MinStartDate, counted in whole days.
            if (MinStartDate.Length != 0)
                sql += " AND DateDiff('d', StartDate, '" + utils.CheckStr(MinStartDate) + "') <= 0 ";

            if (MaxStartDate.Length != 0)
                sql += " AND DateDiff('d', '" + utils.CheckStr(MaxStartDate) + "', StartDate) <= 0 ";

            if (MinEndDate.Length != 0)
                sql += " AND DateDiff('d', EndDate, '" + utils.CheckStr(MinEndDate) + "') <= 0 ";

            if (MaxEndDate.Length != 0)
                sql += " AND DateDiff('d', '" + utils.CheckStr(MaxEndDate) + "', EndDate) <= 0 ";


            // For the three flags, -1 means no filter. IsUse is compared against the view's IsUsed
            // column.
            if (IsDistribution != -1)
                sql += " AND IsDistribution = " + IsDistribution + " ";

            if (IsUse != -1)
                sql += " AND IsUsed = " + IsUse + " ";

            if (IsActive != -1)
                sql += " AND IsActive = " + IsActive + " ";


            sql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 检索未使用未过期的优惠卷信息
        /// </summary>
        public DataTable GetCouponViewByUserName(string UserName)
        {
            // The subquery collects the ids of view rows whose UserName differs from the given
            // name, and the outer query excludes them. A row with a null UserName never satisfies
            // <> in SQL, so it is not excluded, and such rows are returned along with the user's
            // own.
            string sql = "SELECT * FROM Web_CouponView "
                        + " WHERE  id NOT IN (SELECT id FROM Web_CouponView WHERE UserName <> '" + utils.CheckStr(UserName) + "') ";


            sql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 检索类型信息
        /// </summary>
        public DataTable GetCouponAll()
        {
            // Lists every coupon type, with the newest ID first.
            string sql = "SELECT * FROM Web_Coupon ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据优惠卷检索类型信息
        /// </summary>
        public DataTable GetCouponAll(string ids)
        {
            // The ids parameter is one Web_UserCoupon ID. The subquery maps it to its CouponId,
            // and the join counts every user coupon of that type. For example, a type with 50
            // issued copies yields one row with Count = 50. The subquery must return a single
            // value, so a list of IDs does not fit.
            string sql = "SELECT a.[Id], a.[Name], a.Src, a.NeedPrice, a.MinusPrice, a.StartDate, a.EndDate, a.IsDel, a.OrderID, COUNT(b.[id]) AS [Count]  "
                    + " FROM (Web_Coupon a INNER JOIN Web_UserCoupon b ON a.Id = b.CouponId ) "
                    + "  WHERE a.[ID] = (SELECT CouponId FROM Web_UserCoupon WHERE ID = " + CheckIdList(ids) + ") "
                    + " GROUP BY a.[Id], a.[Name], a.Src, a.NeedPrice, a.MinusPrice, a.StartDate, a.EndDate, a.[Count], a.IsDel, a.OrderID ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 检索类型绑定的会员组信息
        /// </summary>
        public DataTable GetCouponGroup(string CouponID)
        {
            // Returns the user-group rows linked to one coupon type through Web_CouponGroup.
            string sql = "SELECT B.* FROM (Web_CouponGroup A "
                        + " INNER JOIN Web_UserGroup B ON A.GroupID = B.ID ) WHERE A.CouponID = " + CheckIdList(CouponID);

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 检索类型绑定的产品信息
        /// </summary>
        public DataTable GetCouponProduct(string CouponID)
        {
            // Returns the product rows linked to one coupon type through Web_CouponProduct.
            string sql = "SELECT B.* FROM (Web_CouponProduct A "
                        + " INNER JOIN Web_Product B ON A.ProductID = B.ID ) WHERE A.CouponID = " + CheckIdList(CouponID);

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据用户名检索优惠券信息
        /// </summary>
        public DataTable GetCouponByName(string UserName)
        {
            // Keeps the user's coupons that are not deleted and are active, and whose type's
            // validity window contains the database's current time. Both ends are strict, so a
            // coupon is not valid at the exact instant of StartDate or EndDate.
            string sql = "SELECT A.*, B.[Name], B.MinusPrice As MinusPrice, B.StartDate, B.EndDate "
                        + "  FROM (Web_UserCoupon A "
                        + " INNER JOIN Web_Coupon B ON A.CouponID = B.ID ) WHERE A.Username = '" + utils.CheckStr(UserName) + "' "
                        + "   AND A.IsDel = 0 AND A.IsActive = 1 AND (StartDate < NOW() AND EndDate > NOW()"
                        + ")";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 删除优惠卷信息
        /// </summary>
        public int DeleteUserCoupon(string ids)
        {
            // This is a soft delete: rows stay in Web_UserCoupon with IsDel = 1, unlike
            // DeleteCoupon, which removes them.
            string sql = "UPDATE Web_UserCoupon SET IsDel = 1 WHERE ID IN (" + CheckIdList(ids) + ") ";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 优惠卷分派会员
        /// </summary>
        public int SetCouponToUser(string ids, string UserName)
        {
            // The ids parameter is matched against the coupon's Number text, not its ID.
            // IsDistribution = 0 in the WHERE clause means an already assigned coupon is left
            // alone, and the method then returns 0.
            string sql = "UPDATE Web_UserCoupon SET "
                        + "  UserName = '" + utils.CheckStr(UserName) + "',  IsDistribution = 1 "
                        + " WHERE IsDistribution = 0 "
                        + "   AND Number = '" + utils.CheckStr(ids) + "' ";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        public int DeleteCoupon(string ids)
        {
            // Returns -1 on success and 0 if any statement throws.
            try
            {

                string sql = "";
                List<string> sqlList = new List<string>();

                // The ids are Web_UserCoupon IDs. Deleting them comes first because the next
                // statements work out which types and links are now orphaned.
                sql = "DELETE FROM Web_UserCoupon WHERE ID IN (" + CheckIdList(ids) + ") ";
                sqlList.Add(sql);

                // Deletes any coupon type left with no user coupons, including types that had none
                // before this call.
                sql = "DELETE FROM Web_Coupon WHERE ID NOT IN(SELECT CouponID FROM Web_UserCoupon)";
                sqlList.Add(sql);

                // Each cleanup depends on the previous one: group links are removed only after
                // their coupon type is gone.
                sql = "DELETE FROM Web_CouponGroup WHERE CouponID NOT IN(SELECT ID FROM Web_Coupon)";
                sqlList.Add(sql);

                // Product links are cleaned up the same way, so this statement must also run after
                // the type deletion.
                sql = "DELETE FROM Web_CouponProduct WHERE CouponID NOT IN(SELECT ID FROM Web_Coupon)";
                sqlList.Add(sql);

                // All four statements are passed in this order as one list to
                // DbHelper.ExcuteTransactionSql.
                DbHelper.ExcuteTransactionSql(sqlList);

                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 设置优惠卷
        /// </summary>
        public int SetCouponActive(string ids, bool blnFlag)
        {
            // Maps the bool to the 1 or 0 written into IsActive.
            string flag = blnFlag ? "1" : "0";

            // Sets the same flag on every user coupon in the list and returns the number of rows
            // changed.
            string sql = "UPDATE Web_UserCoupon SET IsActive = " + flag + " WHERE ID IN (" + CheckIdList(ids) + ") ";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 添加信息
        /// </summary>
        public int InsertCoupon(string UserGroup, string ProduceID, BrineRio.Entity.CouponView src)
        {
            // The coupon type is written at once so that its ID can be read. The per-user coupons
            // and the group and product links are then batched and run together at the end.
            try
            {
                string sql = "";
                List<string> sqlList = new List<string>();

                // 添加优惠卷信息
                sql = "INSERT INTO Web_Coupon ( "
                                + " [Name] "
                                + " ,  [Src] "
                                + " ,  NeedPrice "
                                + " ,  MinusPrice "
                                + " ,  StartDate "
                                + " ,  EndDate "
                                + " ,  [Count] "
                                + "  ) VALUES ("
                                + "  '" + utils.CheckStr(src.Name) + "' "
                                + " ,  '" + utils.CheckStr(src.Src) + "' "
                                + " ,   " + src.NeedPrice + " "
                                + " ,   " + src.MinusPrice + " "
                                + " ,  '" + src.StartDate.ToString() + "' "
                                + " ,  '" + src.EndDate.ToString() + "' "
                                + " ,   " + src.Count + " "
                                + "  ) ";

                // When no row is inserted, the thrown exception is caught below and the method
                // returns 0 before any user coupons are built.
                if (DbHelper.ExecuteNonQuery(sql) <= 0)
                    throw new Exception("没有成功添加优惠卷类型！");

                // Takes the largest ID in Web_Coupon as the new type's ID, on the assumption that
                // the row just inserted holds the maximum.
                int lngCouponID = DbHelper.GetMaxID("ID", "Web_Coupon"); //获取优惠卷ID

                // 根据优惠劵类型会员组 添加到优惠卷中
                string Number = "";
                // Creates src.Count user coupons, all undistributed. A Count of 0 or less creates
                // none, though the type row stays inserted.
                for (int i = 0; i < src.Count; i++)
                {
                    // Guid.ToString() gives the 36-character hyphenated form. Substring(4, 19)
                    // keeps characters 4 to 22, so "0f8fad5b-d9cb-469f-a165-70867728950e" yields
                    // "ad5b-d9cb-469f-a165" as the coupon Number.
                    Number = Guid.NewGuid().ToString();
                    Number = Number.Substring(4, 19);
                    sql = "INSERT INTO Web_UserCoupon ( "
                        + "  CouponID "
                        + " ,   [Number] "
                        + " ,   IsActive "
                        + "  ) VALUES ("
                        + "  '" + lngCouponID + "' "
                        + " ,  '" + Number + "' "
                        + " ,   " + src.IsActive + " "
                        + "  ) ";
                    sqlList.Add(sql);
                }

                // 添加优惠卷用户组
                if (UserGroup.Length > 0)
                {
                    // Links the new type to the listed user groups. INSERT ... SELECT from
                    // Web_UserGroup keeps only IDs that exist there.
                    sql = "INSERT INTO Web_CouponGroup(GroupID ,CouponID) "
                                + " SELECT ID AS GroupID, " + lngCouponID + "  "
                                + " FROM Web_UserGroup  WHERE ID IN (" + CheckIdList(UserGroup) + ") ";


                    sqlList.Add(sql);
                }

                // 添加优惠卷产品类
                if (ProduceID.Length > 0)
                {
                    // Links the new type to the listed products. IDs missing from Web_Product are
                    // skipped by the SELECT.
                    sql = "INSERT INTO Web_CouponProduct(ProductID ,CouponID) "
                                + " SELECT ID AS ProduceID, " + lngCouponID + "  "
                                + " FROM Web_Product  WHERE ID IN (" + CheckIdList(ProduceID) + ") ";

                    sqlList.Add(sql);
                }

                // The user coupons and links are run together as one ordered list. The type row
                // inserted earlier is not part of this list.
                DbHelper.ExcuteTransactionSql(sqlList);

                // The same -1 success and 0 failure convention used by the guide methods.
                return -1;
            }
            catch
            {
                return 0;
            }


        }

        #endregion
    }
}
