/*
 * Builds T-SQL text by joining caller strings into the statement and runs it through DbHelper, or
 * through a DBTran for the two address writes. It covers coupons, brand and product listings,
 * order counts and sales reports, member profile and address updates, favourites, guestbook
 * entries, and shop card logs and cards. Three private helpers prepare input before it is spliced
 * in: SqlQuote doubles single quotes, NumericList re-parses each comma-separated item as a long,
 * and QuotedList quotes each item. The paged lists skip earlier rows with a TOP/NOT IN subquery
 * ordered by ID descending. Each page method has a count method, and the two agree only when they
 * are given the same filter arguments.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using BrineRio.Config;
using BrineRio.Entity;
using BrineRio.Common;

namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// 商品类的数据接口实现类。供商品类使用
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlQuote(string value)
        {
            // Doubling each quote keeps the value inside a single-quoted T-SQL literal, so O'Neil
            // becomes O''Neil. Null is returned as null, and C# concatenation turns null into
            // nothing, so the literal becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 将逗号分隔的编号列表规范为数字列表
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string NumericList(string value)
        {
            // Each item is trimmed, parsed as a long and written back, so " 3, 07" becomes "3,7".
            // An empty string, an empty item such as the tail of "1,2," or any non-number makes
            // long.Parse throw before a query is built. Callers that may pass "" must check for it
            // first, as the report methods do.
            string[] parts = value.Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = long.Parse(parts[i].Trim()).ToString();
            return string.Join(",", parts);
        }

        /// <summary>
        /// 将逗号分隔的名称列表规范为带引号的字符串列表
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string QuotedList(string value)
        {
            // Each item is trimmed, stripped of surrounding single quotes and then quoted through
            // SqlQuote, so "bob, 'ann'" becomes "'bob','ann'". An empty item becomes '' and
            // matches an empty name.
            string[] parts = value.Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = "'" + SqlQuote(parts[i].Trim().Trim('\'')) + "'";
            return string.Join(",", parts);
        }

        /// <summary>
        /// coupon使用后代金券返回的金额
        /// </summary>
        /// <param name="coupon"></param>
        /// <returns></returns>
        public virtual string GetIndexcouponneednum(string coupon)
        {
            // The subquery maps the user coupon number to its CouponID, and the outer query reads
            // that coupon's NeedPrice. An unknown number makes the subquery NULL, so no row is
            // returned. If more than one user coupon row carries the number, SQL Server rejects
            // "=" because it needs a single value.
            string sql = "SELECT NeedPrice FROM Web_Coupon WHERE ID = (SELECT CouponID FROM Web_UserCoupon WHERE Number = '" + SqlQuote(coupon) + "')";
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 是否有可用的代金券
        /// </summary>
        /// <param name="coupon">代金卷号</param>
        /// <returns></returns>
        public virtual string GetIndexcouponcount(string coupon)
        {
            // The inner query keeps the user coupon only if it is unused and the current time lies
            // strictly between StartDate and EndDate. A NULL IsUsed counts as unused. The outer
            // COUNT is 0 for an unknown, used or out-of-date number, and otherwise counts the
            // coupon rows with that ID.
            string sql = "SELECT COUNT(*) FROM Web_Coupon WHERE ID = (SELECT CouponID FROM Web_UserCoupon UC INNER JOIN\tWeb_Coupon C ON C.ID = UC.CouponID WHERE UC.Number = '" + SqlQuote(coupon) + "' AND ISNULL(UC.IsUsed,0) = 0 AND C.StartDate < GETDATE() AND C.EndDate > GETDATE())";
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 从指定订单中使用代金券
        /// </summary>
        /// <param name="couponnumber">代金卷号</param>
        /// <param name="ordernumber">订单号</param>
        /// <returns></returns>
        public virtual int UpdateUserCouponUsed(string couponnumber, string ordernumber)
        {
            // Marks every user coupon row with this number as used and stores the order number on
            // it. Usability is not checked here, so that check belongs to GetIndexcouponcount
            // before this call. Returns the affected row count, which is 0 for an unknown number.
            string sql = "UPDATE Web_UserCoupon SET IsUsed = 1,OrderNumber = '" + SqlQuote(ordernumber) + "' WHERE Number = '" + SqlQuote(couponnumber) + "' ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 从类别Web_Brand中检索信息。仅前端首页使用
        /// </summary>
        /// <param name="Count">返回的记录数</param>
        /// <param name="SortField">排序的字段名称</param>
        /// <param name="SortDirection">排序方式</param>
        /// <param name="StartNumber">从多少条记录开始返回</param>
        /// <param name="FieldList">字符列表</param>
        /// <param name="range">品牌查询范围。如果不限制范围，则传入NOLIMIT</param>
        /// <returns>检索结果的DataTable</returns>
        public virtual DataTable GetIndexbrandsearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList, string range)
        {
            // sb holds the SELECT that is returned. sb_next holds the extra WHERE filter, which is
            // shared by the total-count query and the data query so that both cover the same rows.
            StringBuilder sb = new StringBuilder();
            StringBuilder sb_next = new StringBuilder();
            string setsortdirect = string.Empty;
            // FieldList uses "$" between columns, so "id$name$[content]" becomes
            // "id,name,[content]". The whole list is then lowercased, so only "[content]" is
            // replaced, and it becomes a Content column cut to a short prefix.
            FieldList = FieldList.Replace("$", ",");
            FieldList = FieldList.ToLower().Replace("[content]", "SUBSTRING(Content,0,200) AS Content");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");
            range = range.Replace("[", "").Replace("]", "");
            string ranger = range;
            // A range such as "b-f" gives min "b" and max "f". A value without a dash, such as
            // NOLIMIT, keeps min "a" and max "z".
            string[] rangeArray = ranger.Split('-');
            string min = "a";
            string max = "z";
            if (rangeArray.Length != 1)
            {
                min = rangeArray[0];
                max = rangeArray[1];
            }

            // The value "0" means no choice was made, so the query falls back to OrderID DESC.
            if (SortField.Trim() == "0")
                SortField = "OrderID";
            if (SortDirection.Trim() == "0")
                SortDirection = "DESC";

            // setsortdirect is the opposite of SortDirection: an empty string (ascending) when
            // DESC is asked for, and DESC otherwise. Only the paging branch uses it, to reverse
            // the inner window.
            if (SortDirection.Trim().ToUpper() == "DESC")
                setsortdirect = "";
            else
                setsortdirect = "DESC";
            if (StartNumber == "0")
                StartNumber = "0";

            // An empty or "0" Count drops TOP, which returns every matching row when StartNumber
            // is "0".
            if (Count.Trim() == ""||Count.Trim() == "0")
            {
                sb.Append("SELECT " + FieldList + " FROM Web_Brand");
            }
            else
            {
                sb.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Brand");
            }

            sb.Append(" WHERE 1=1 AND IsShow=1");
            // The pinyin filter is added whenever range is neither empty nor "a-z". NOLIMIT, for
            // example, still adds the a-to-z bounds taken from the defaults.
            if (range != "" && range != "a-z")
            {
                sb_next.Append(" AND LEFT(pinyin,1) <= '" + SqlQuote(max) + "' AND LEFT(pinyin,1) >= '" + SqlQuote(min) + "'");
            }
            //取总件数
            int TotalRecord = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Brand WHERE 1=1 AND IsShow=1 " + sb_next.ToString()));

            // This is the paging branch. Count must be numeric here, or int.Parse throws. Example:
            // StartNumber 20, Count 10, TotalRecord 25 give StartAndCount 30, which is 5 too many,
            // so Count becomes 5. StartNumber 30 with Count 10 gives 10 - 15 = -5, which is
            // clamped to 0, so TOP 0 returns nothing.
            if (StartNumber != "0")
            {

                int StartAndCount = int.Parse(StartNumber) + int.Parse(Count);
                if (StartAndCount > TotalRecord)
                {
                    //超出则减去超出部分
                    Count = (int.Parse(Count)
                                - (StartAndCount - TotalRecord)).ToString();
                }
                //这里如果传来的参数是负数 则默认为0
                if (int.Parse(Count) < 0)
                    Count = "0";
                //开始取数据
                sb = new StringBuilder();
                // The outer SELECT fetches the requested columns only for the IDs that the nested
                // window picks. The trailing ORDER BY added after this block restores the
                // requested order.
                sb.Append(" SELECT " + FieldList + " FROM Web_Brand WHERE ID IN (");
                sb.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                // Takes the first Start+Count rows in the requested order, with the sort column
                // exposed as OrderID so the next step can reverse it.
                sb.Append(" SELECT TOP " + StartAndCount + " id ," + SortField + " AS OrderID FROM Web_Brand WHERE 1=1 AND IsShow=1");
                sb.Append(sb_next.ToString());
                sb.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                // Reversing that window and taking the top Count rows yields rows Start+1 to
                // Start+Count. With Start 20 and Count 5 over 25 rows, these are rows 21 to 25.
                sb.Append(" ORDER BY Tmp.OrderID " + setsortdirect + "");
                sb.Append(" )");
            }
            else
            {
                // Without paging, the pinyin filter is appended straight onto the simple SELECT
                // built above.
                sb.Append(sb_next.ToString());
            }

            // This ORDER BY is appended in both branches. In the paging branch it sorts the outer
            // ID IN result.
            sb.Append(" ORDER BY " + SortField + " " + SortDirection);
            DataTable myDR = DbHelper.ExecuteDataTable(sb.ToString());

            // TotalNum is added after the fetch and filled with the same total on every row. An
            // empty result therefore carries no total.
            myDR.Columns.Add("TotalNum", typeof(int));

            for (int j = 0; j < myDR.Rows.Count; j++)
            {
                myDR.Rows[j]["TotalNum"] = (TotalRecord).ToString();
            }
            return myDR;
        }

        /// <summary>
        /// 取得指定品牌的详细信息
        /// </summary>
        /// <param name="id">品牌编号</param>
        /// <param name="FieldList">字符列表</param>
        /// <returns>检索结果的DataTable</returns>
        public virtual DataTable GetIndexbranddetail(string id, string FieldList)
        {
            // Brackets are stripped before parsing, so "[15]" becomes 15. A non-number throws
            // FormatException before the query runs.
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            // FieldList uses "$" as its column separator here too, and it is spliced in as given.
            string sql = "SELECT " + FieldList + " FROM Web_Brand WHERE id = " + long.Parse(id.Trim());
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 列出分类下的品牌数
        /// </summary>
        /// <param name="id">分类编号</param>
        /// <returns></returns>
        public virtual DataTable GetIndexlistbrand(string id)
        {
            // The id is wrapped in commas inside CHARINDEX, so it matches a whole element of a
            // comma-delimited CategoryFamily. For example, 5 matches ",1,5,9," but not ",15,",
            // which relies on the column starting and ending with a comma. The result has one row
            // per brand with its product count, and no on-sale filter is applied.
            id = id.Replace("[", "").Replace("]", "");
            string sql = "SELECT brandid,brandname,COUNT(brandid) AS count " +
                          " FROM Web_Product " +
                          " WHERE CHARINDEX('," + SqlQuote(id) + ",', CategoryFamily) > 0 " +
                          " GROUP BY brandid,brandname ";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 列出品牌下的商品数 
        /// </summary>
        /// <param name="id">品牌编号</param>
        /// <param name="FieldList">字段,传入EMPTY时</param>
        /// <param name="StartNumber">从多少条记录开始返回</param>
        /// <param name="Count">返回的记录数</param>
        /// <param name="SortField">排序的字段名称</param>
        /// <param name="SortDirection">排序的方式 desc asc</param>
        /// <returns></returns> 
        public virtual DataTable GetIndexbrandpro(string id, string FieldList, string StartNumber, string Count, string SortField, string SortDirection)
        {
            // Uses the same paging scheme as GetIndexbrandsearch, except that defaults are
            // triggered by empty strings rather than "0" and no TotalNum column is added.
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            StringBuilder sb = new StringBuilder();
            StringBuilder sb_next = new StringBuilder();
            string setsortdirect = string.Empty;

            FieldList = FieldList.Replace("$", ",");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");
            SortField = SortField.Replace("[", "").Replace("]", "");
            SortDirection = SortDirection.Replace("[", "").Replace("]", "");
            // Brackets are stripped and "||" becomes ",". In the paging branch Count must still
            // parse as a single integer.
            Count = Count.Replace("[", "").Replace("]", "").Replace("||", ",");

            if (SortField.Trim() == "")
                SortField = "OrderID";
            if (SortDirection.Trim() == "")
                SortDirection = "DESC";

            if (SortDirection.Trim().ToUpper() == "DESC")
                setsortdirect = "";
            else
                setsortdirect = "DESC";
            if (StartNumber == "")
                StartNumber = "0";

            if (Count.Trim() == "" || Count.Trim() == "0")
            {
                sb.Append("SELECT " + FieldList + " FROM Web_Product");
            }
            else
            {
                sb.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Product");
            }


            sb.Append(" WHERE 1=1");

            // The brand id is parsed as a long, so a non-number throws. Only products with
            // IsOnSale = 1 are counted or listed.
            sb_next.Append(" AND BrandID = " + long.Parse(id.Trim()));

            sb_next.Append(" AND IsOnSale = 1");

            // Here the total is used only to shrink Count near the end. For example, Start 10 and
            // Count 10 over 12 products leave Count 2.
            int TotalRecord = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Product WHERE 1=1 " + sb_next.ToString()));
            if (StartNumber != "0")
            {
                // This branch has the same preconditions as the brand version: StartNumber and
                // Count must parse as integers, and a negative Count is clamped to 0.
                int StartAndCount = int.Parse(StartNumber) + int.Parse(Count);
                if (StartAndCount > TotalRecord)
                {
                    //超出则减去超出部分
                    Count = (int.Parse(Count)
                                - (StartAndCount - TotalRecord)).ToString();
                }
                //这里如果传来的参数是负数 则默认为0
                if (int.Parse(Count) < 0)
                    Count = "0";
                //开始取数据
                sb = new StringBuilder();
                sb.Append(" SELECT " + FieldList + " FROM Web_Product WHERE ID IN (");
                sb.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                sb.Append(" SELECT TOP " + StartAndCount + " id ," + SortField + " AS OrderID FROM Web_Product WHERE 1=1");
                sb.Append(sb_next.ToString());
                sb.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                sb.Append(" ORDER BY Tmp.OrderID " + setsortdirect + "");
                sb.Append(" )");

            }
            else
            {
                sb.Append(sb_next.ToString());
            }

            sb.Append(" ORDER BY " + SortField + " " + SortDirection);
            return DbHelper.ExecuteDataTable(sb.ToString());
        }

        /// <summary>
        /// 获取定单用户个人数量
        /// </summary>
        /// <returns></returns>
        public virtual string GetOrderUserCount()
        {
            // Counts distinct order user names. Empty and NULL user names are left out, because
            // "<>" is not true for NULL.
            string sql = "SELECT COUNT(DISTINCT(Username)) FROM Web_Order WHERE Username<>''";
            return DbHelper.ExecuteString(sql);
        }
        /// <summary>
        /// 获取定单数量
        /// </summary>
        /// <param name="isMember">会员LOGO</param>
        /// <returns></returns>
        public virtual string GetOrderCount(string isMember)
        {
            string sql = "SELECT COUNT(*) FROM Web_Order WHERE 1=1 ";
            // An isMember of "0" counts orders with a non-empty user name, and "1" counts orders
            // with an empty one. Any other value adds no filter and counts all orders, including
            // those with a NULL UserName.
            if (isMember == "0")
            {
                sql += " AND UserName<>''";
            }
            if (isMember == "1")
            {
                sql += " AND UserName=''";
            }
            return DbHelper.ExecuteString(sql);
        }
        /// <summary>
        /// 获取定单数量
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="orderStatus">定单状态</param>
        /// <returns></returns>
        public virtual string GetOrderCount(string userName, string orderStatus)
        {
            string sql = "SELECT COUNT(*) FROM Web_Order WHERE 1=1 ";
            // An empty userName counts orders for all users. orderStatus has no such guard, so it
            // must hold at least one number or NumericList throws.
            if (userName != "")
            {
                sql += " AND userName='" + SqlQuote(userName) + "'";
            }
            sql += " AND StatusID IN(" + NumericList(orderStatus) + ")";
            return DbHelper.ExecuteString(sql);
        }
        /// <summary>
        /// 统计定单总金额
        /// </summary>
        /// <param name="isMember">会员LOGO</param>
        public virtual string CountOrderMoney(string isMember)
        {
            // Uses the same isMember mapping as GetOrderCount. SUM over no matching rows gives
            // NULL rather than 0.
            string sql = "SELECT SUM(Price) FROM Web_Order WHERE 1=1 ";
            if (isMember == "0")
            {
                sql += " AND UserName<>''";
            }
            if (isMember == "1")
            {
                sql += " AND UserName=''";
            }
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 从统计信息表中取得统计数字
        /// </summary>
        /// <returns>统计信息的DataTable</returns>
        public virtual DataTable GetReport(string CategoryID, string ProductID, string AreaID, string UserID, string StatusID, string StartDate, string EndDate)
        {
            // Starts from Web_Product and LEFT JOINs sales, so an unfiltered report lists every
            // product, with zero totals through ISNULL. Grouping by product and area name can put
            // the same product on several rows, one per buyer area. Filters on the joined tables
            // sit in WHERE, so area, user, status or date filters drop products without matching
            // sales.
            string sql = @"SELECT ISNULL(SUM(p.count),0) AS TotalCount, ISNULL(SUM(p.OrderPrice),0) AS TotalPrice,d.id,d.name,f.name FROM Web_Product d LEFT JOIN  Web_OrderProduct p 
		ON d.id=p.productid LEFT JOIN Web_Order c  
		ON p.OrderNumber=c.number  LEFT JOIN Web_User e 
		ON e.name=c.username LEFT JOIN Web_Area f 
		ON f.id=e.areaid WHERE	1=1 ";
            if (CategoryID != "")
            {
                sql += "AND d.categoryid IN(" + NumericList(CategoryID) + ") ";
            }
            if (ProductID != "")
            {
                sql += "AND d.ID IN(" + NumericList(ProductID) + ") ";
            }
            if (AreaID != "")
            {
                sql += "AND f.ID IN(" + NumericList(AreaID) + ") ";
            }
            if (UserID != "")
            {
                // UserID is a comma list of user names, which QuotedList turns into a quoted IN
                // list.
                sql += "AND e.name IN(" + QuotedList(UserID) + ") ";
            }
            if (StatusID != "")
            {
                sql += "AND c.statusid IN(" + NumericList(StatusID) + ") ";
            }
            if (StartDate != "")
            {
                // The dates are sent as quoted text, so they must be in a form SQL Server can
                // convert when comparing with p.Date.
                sql += "AND p.Date >= '" + SqlQuote(StartDate) + "' ";
            }
            if (EndDate != "")
            {
                sql += "AND p.Date <= '" + SqlQuote(EndDate) + "' ";
            }
            sql += "GROUP BY d.id,d.name,f.name";
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 按地区
        /// </summary>
        /// <returns>统计信息的DataTable</returns>
        public virtual DataTable GetReport(string UserID, string UserSex, string UserGroup, string AreaID, string StartDate, string EndDate)
        {
            // Produces one row per user. COUNT(d.number) counts only joined orders, so a user
            // without orders shows 0. A date filter on d in WHERE removes users who have no orders
            // in the range.
            string sql = @"SELECT ISNULL(COUNT(d.number),0) AS TotalCount, ISNULL(SUM(d.Price),0) AS TotalPrice,c.name as UserId,c.ID FROM Web_User c LEFT JOIN Web_Order d 
		ON c.name=d.username LEFT JOIN Web_Area e 
		ON e.id=c.areaid WHERE	1=1 ";
            if (UserID != "")
            {
                // Matches any user name that contains the text, not only exact names.
                sql += "AND c.name LIKE '%" + SqlQuote(UserID) + "%' ";
            }
            if (UserGroup != "")
            {
                sql += "AND c.GroupID IN(" + NumericList(UserGroup) + ") ";
            }
            if (UserSex != "")
            {
                sql += "AND c.Sex IN(" + NumericList(UserSex) + ") ";
            }
            if (AreaID != "")
            {
                sql += "AND c.AreaID IN(" + NumericList(AreaID) + ") ";
            }
            if (StartDate != "")
            {
                sql += "AND d.Date >= '" + SqlQuote(StartDate) + "' ";
            }
            if (EndDate != "")
            {
                sql += "AND d.Date <= '" + SqlQuote(EndDate) + "' ";
            }
            sql += "GROUP BY c.id,c.Name";
            return DbHelper.ExecuteDataTable(sql);
        }
        public virtual DataTable GetMemberReport(string UserSex, string UserGroup, string StartDate, string EndDate)
        {
            // RIGHT JOIN keeps every user and groups them by area. Users whose area is missing
            // fall into a NULL group, which gets a fixed label and ID 0. The percentage uses
            // integer division and str's default width: 7 of 30 users gives 700 / 30 = 23, which
            // is padded to ten characters before "%". The denominator counts all users, so
            // filtered percentages need not add up to 100.
            string sql = @"SELECT ISNULL(COUNT(*),0) AS TotalCount,str(ISNULL(COUNT(*),0)*100 / (SELECT COUNT(*) AS TotalUser FROM Web_User))+'%' AS UserPercent,CASE WHEN c.name IS NULL THEN '其他地区' ELSE c.name END AS AreaName,CASE WHEN c.ID IS NULL THEN 0 ELSE c.ID END AS ID FROM Web_Area c  RIGHT JOIN Web_user e  
		ON e.areaid =c.id WHERE	1=1 ";
            if (UserGroup != "")
            {
                sql += "AND e.GroupID IN(" + NumericList(UserGroup) + ") ";
            }
            if (UserSex != "")
            {
                sql += "AND e.Sex IN(" + NumericList(UserSex) + ") ";
            }
            if (StartDate != "")
            {
                sql += "AND e.RegDate >= '" + SqlQuote(StartDate) + "' ";
            }
            if (EndDate != "")
            {
                sql += "AND e.RegDate <= '" + SqlQuote(EndDate) + "' ";
            }
            sql += "GROUP BY c.Name,c.id";
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 根据名称查询会员信息
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public virtual DataTable GetUserByName(string Name)
        {
            // The INNER JOIN returns nothing for a user whose GroupID has no group row. AreaName
            // comes from the database function dbo.GetAreaByID.
            string sql = " SELECT A.*,        " +
                 "        B.[Name] AS GroupName,        " +
                 "        B.Discount AS Discount, dbo.GetAreaByID(A.AreaID) AS AreaName " +
                 "  FROM Web_User A " +
                 " INNER JOIN Web_UserGroup B ON A.GroupID = B.ID " +
                 " WHERE A.[Name] = '" + utils.CheckStr(Name) + "' ";
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 修改会员密码
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        public virtual int UpdateUserPass(string Name, string Password)
        {
            // The password text is stored through utils.CheckStr, with no hashing in this method.
            // Every row with this name is updated, and the affected row count is returned, which
            // is 0 for an unknown name.
            string sql = " UPDATE Web_User SET " +
                        "        Password = '" + utils.CheckStr(Password) + "' " +
                        " WHERE [Name] = '" + utils.CheckStr(Name) + "' ";
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 修改会员密码提示问题答案和问题
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Answer"></param>
        /// <param name="Question"></param>
        /// <returns></returns>
        public virtual int UpdateUserAnswer(string Name, string Answer, string Question)
        {
            // Answer and Question are overwritten together for every row with this name, and the
            // affected row count is returned.
            string sql = " UPDATE Web_User SET " +
                        "        Answer = '" + utils.CheckStr(Answer) + "' ," +
                        "       Question = '" + utils.CheckStr(Question) + "' " +
                        " WHERE [Name] = '" + utils.CheckStr(Name) + "' ";
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 修改会员其它信息
        /// </summary>
        /// <param name="src"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        public virtual int UpdateUserByName(User src, string Name)
        {
            string sql = "";
            // Sex, AreaID and PostCode are joined in without quotes, so their text form must be a
            // SQL numeric literal or the statement fails. Every other field is quoted through
            // utils.CheckStr.
            sql =
                        "UPDATE Web_User SET " +
                        " Email         = '" + utils.CheckStr(src.Email) + "'," +
                        " Sex           =  " + src.Sex + "," +
                        " BirthDay      = '" + utils.CheckStr(src.BirthDay) + "'," +
                        " IdentityCard  = '" + utils.CheckStr(src.IdentityCard) + "'," +
                        " TrueName      = '" + utils.CheckStr(src.TrueName) + "'," +
                        " AreaID        =  " + src.AreaID + "," +
                        " Address       = '" + utils.CheckStr(src.Address) + "'," +
                        " PostCode      =  " + src.PostCode + "," +
                        " Telephone     = '" + utils.CheckStr(src.Telephone) + "'," +
                        " Phone         = '" + utils.CheckStr(src.Phone) + "'," +
                        " QQ            = '" + utils.CheckStr(src.QQ) + "'" +
                        " WHERE [Name]  = '" + utils.CheckStr(Name) + "' ";
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 通过地址编号来查询地址
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual DataTable GetUserAddressById(long id)
        {
            // id is a long, so the concatenated text is always a plain number.
            string sql = "SELECT * FROM Web_UserAddress " +
                        " WHERE ID = " + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 通过地址编号和用户名来查询地址
        /// </summary>
        /// <param name="id"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        public virtual DataTable GetUserAddressById(long id, string username)
        {
            // Adding UserName means an ID that belongs to another user returns an empty table.
            string sql = "SELECT * FROM Web_UserAddress " +
                        " WHERE ID = " + id + " AND UserName = '" + SqlQuote(username) + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 编辑会员地址
        /// </summary>
        /// <param name="src"></param>
        /// <param name="id"></param>
        public virtual int UpdateUserAddress(UserAddress src, long id)
        {
            // Runs inside a DBTran. It returns -1 after a commit and 0 after a rollback, not a row
            // count, so callers test for -1. An ID that matches no row still returns -1.
            string sql = "";
            DBTran dbTran = null;
            try
            {
                dbTran = new DBTran();
                sql =
                            " UPDATE Web_UserAddress SET " +
                            "  UserName  = '" + utils.CheckStr(src.UserName) + "'," +
                            "  Name      = '" + utils.CheckStr(src.Name) + "'," +
                            "  NickName  = '" + utils.CheckStr(src.NickName) + "'," +
                            "  Email     = '" + utils.CheckStr(src.Email) + "'," +
                            "  Address   = '" + utils.CheckStr(src.Address) + "'," +
                            "  PostCode  = '" + utils.CheckStr(src.PostCode) + "'," +
                            "  Tel       = '" + utils.CheckStr(src.Tel) + "'," +
                            "  Moblie    = '" + utils.CheckStr(src.Moblie) + "'," +
                            "  AreaName    = '" + utils.CheckStr(src.AreaName) + "'" +
                            "  WHERE ID = " + id;
                dbTran.ExecSql(sql);
                dbTran.Commit();   //提交
                return -1;
            }
            catch (Exception e)
            {
                dbTran.RollBack();   //回滚
                // Passes the full exception text to utils.ShowErrorPage before returning 0.
                utils.ShowErrorPage("执行SQL语句时出错，下面为具体错误信息：\r\n" + e.ToString());
                return 0;
            }
        }

        /// <summary>
        /// 用户添加地址提交
        /// </summary>
        /// <param name="src"></param>
        public virtual int InsertUserAddress(UserAddress src)
        {
            // Uses the same -1 on commit and 0 on rollback convention as UpdateUserAddress.
            string sql = "";
            DBTran dbTran = null;
            try
            {
                dbTran = new DBTran();
                sql =
              " INSERT INTO Web_UserAddress (" +
              "  UserName," +
              "  Name," +
              "  NickName," +
              "  Email," +
              "  Address," +
              "  PostCode," +
              "  Tel," +
              "  Moblie" +
              ", AreaName" +
              "  ) VALUES (" +
              "  '" + utils.CheckStr(src.UserName) + "'," +
              "  '" + utils.CheckStr(src.Name) + "'," +
              "  '" + utils.CheckStr(src.NickName) + "'," +
              "  '" + utils.CheckStr(src.Email) + "'," +
              "  '" + utils.CheckStr(src.Address) + "'," +
              "  '" + utils.CheckStr(src.PostCode) + "'," +
              "  '" + utils.CheckStr(src.Tel) + "'," +
              "  '" + utils.CheckStr(src.Moblie) + "'" +
              ", '" + utils.CheckStr(src.AreaName) + "'" +
              "  ) ";
                dbTran.ExecSql(sql);
                dbTran.Commit();   //提交
                return -1;
            }
            catch (Exception e)
            {
                dbTran.RollBack();   //回滚
                utils.ShowErrorPage("执行SQL语句时出错，下面为具体错误信息：\r\n" + e.ToString());
                return 0;
            }
        }

        #region 会员收藏夹

        /// <summary>
        /// 取会员收藏夹信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="ProductName"></param>
        /// <param name="UserName"></param>
        public virtual DataTable GetUserCollect(long id, string ProductName, string UserName)
        {
            // The {ProductName} placeholder sits in the INNER JOIN's ON clause. The name filter
            // therefore joins the condition itself, which for an inner join has the same effect as
            // a WHERE filter. Passing -1 as id, or an empty ProductName or UserName, skips that
            // filter.
            string sql = " SELECT A.*, B.Name AS ProductName, B.SrcDetail As Src, B.MemberPrice "
                       + "   FROM Web_UserCollect A "
                       + "  INNER JOIN Web_Product B ON A.ProductID = B.ID {ProductName}"
                       + "  WHERE 1=1";
            if (id != -1)
                sql += " AND A.ID = " + id + " ";
            if (ProductName.Length > 0)
                sql = sql.Replace("{ProductName}", " AND B.[Name] LIKE '%" + utils.CheckStr(ProductName) + "%' ");
            else
                sql = sql.Replace("{ProductName}", "");
            if (UserName.Length > 0)
                sql += " AND A.UserName = '" + utils.CheckStr(UserName) + "' ";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取相应member的collect
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <returns></returns>
        public virtual DataTable GetUserCollectPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            //取得查询条件
            string conStr = string.Empty;
            // conStr replaces both @Condition markers. The page and the excluded earlier IDs then
            // come from the same user's rows. The marker is plain text, not a SQL parameter.
            if (UserName != "")
                conStr += " AND UserName = '" + SqlQuote(UserName) + "' ";

            // Example: pageIndex 3 and pageSize 10 exclude the 20 highest IDs and take the next
            // 10. With pageIndex 1 the exclusion is TOP 0, so nothing is skipped. pageIndex must
            // be at least 1, because 0 gives a negative TOP, which SQL Server rejects.
            string sql = @"SELECT A.*, B.Name AS ProductName, B.SrcDetail As Src, B.MemberPrice,B.IsOnSale
                            FROM Web_UserCollect A
                            INNER JOIN Web_Product B ON A.ProductID = B.ID 
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" ID FROM Web_UserCollect 
                        WHERE 1=1  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize) + @" ID from Web_UserCollect 
                                    WHERE  1=1 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";

            // Closes the derived table and joins it back to fetch the full rows and product
            // columns. The outer SELECT adds no ORDER BY of its own.
            sql += " )  AS pageTable ON pageTable.Id=A.Id ";
            sql = sql.Replace("@Condition", conStr);
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取相应member的collect
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <returns></returns>
        public virtual int GetUserCollectCountByUserName(string UserName)
        {
            // The join with Web_Product means favourites whose product row no longer exists are
            // not counted, which matches the inner join in the page query.
            string sql = @"SELECT COUNT(*) AS NUM
                            FROM Web_UserCollect A
                            INNER JOIN Web_Product B ON A.ProductID = B.ID 
                            WHERE 1=1 ";
            if (UserName != "")
                sql += " AND A.UserName = '" + SqlQuote(UserName) + "' ";

            return Convert.ToInt32(DbHelper.ExecuteString(sql));
        }

        /// <summary>
        /// 删除用户收藏
        /// </summary>
        /// <param name="ids"></param>
        public virtual int DeleteUserCollect(string ids)
        {
            string sql = string.Empty;
            // ids must be a non-empty comma list of numbers, or NumericList throws before anything
            // is deleted. Returns the number of rows deleted.
            sql = "DELETE FROM Web_UserCollect WHERE id IN (" + NumericList(ids) + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion
        #region 留言
        /// <summary>
        /// MenuID is written as a quoted literal like the text fields. Returns the number of rows
        /// inserted.
        /// </summary>
        public virtual int InsertGbook(Gbook src)
        {
            string sql = "";
            sql =
              " INSERT INTO Web_GBook (" +
              "  UserName," +
              "  Title," +
              "  [Content]," +
              "  MenuID," +
              "  Email," +
              "  Telephone," +
              "  IP" +
              "  ) VALUES (" +
              "  '" + utils.CheckStr(src.UserName) + "'," +
              "  '" + utils.CheckStr(src.Title) + "'," +
              "  '" + utils.CheckStr(src.Content) + "'," +
              "  '" + utils.CheckStr(src.MenuID) + "'," +
              "  '" + utils.CheckStr(src.Email) + "'," +
              "  '" + utils.CheckStr(src.Telephone) + "'," +
              "  '" + utils.CheckStr(src.IP) + "'" +
              "  ) ";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 会员购物卡记录信息

        #region "取得会员购物卡记录信息"

        /// <summary>
        /// 取得会员购物卡记录信息
        /// </summary>
        /// <param name="UserName">UserName</param>
        /// <param name="Number">Number</param>
        public virtual DataTable GetShopCardLog(string UserName, string Number)
        {
            // An empty UserName or Number skips that filter, so passing both empty returns every
            // log row.
            string sql = @"SELECT * FROM Web_ShopCardLog WHERE 1=1";
            if (UserName.Length > 0)
                sql += " AND UserName = '" + utils.CheckStr(UserName) + "' ";
            if (Number.Length > 0)
                sql += " AND Number = '" + utils.CheckStr(Number) + "' ";

            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 分页获得一个用户购物卡记录信息
        /// <summary>
        /// 分页取得用户购物卡记录信息
        /// </summary>
        /// <param name="UserName">UserName</param>
        /// <param name="Number">Number</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="pageSize">每页记录数</param>
        public virtual DataTable GetShopCardLogPageByUserName(string UserName, string Number, int pageIndex, int pageSize)
        {
            //取得查询条件
            string conStr = string.Empty;
            // Uses the same TOP/NOT IN paging as the favourites page, with the same rule that
            // pageIndex is at least 1. Both filters are substituted into both @Condition markers.
            if (UserName != "")
                conStr += " AND UserName = '" + SqlQuote(UserName) + "' ";
            if (Number != "")
                conStr += " AND Number = '" + SqlQuote(Number) + "' ";

            string sql = @"SELECT A.* 
                             FROM Web_ShopCardLog A
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" ID FROM Web_ShopCardLog 
                        WHERE 1=1  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize) + @" ID from Web_ShopCardLog 
                                    WHERE  1=1 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";

            sql += " )  AS pageTable ON pageTable.Id=A.Id ";
            sql = sql.Replace("@Condition", conStr);
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取得用户购物卡记录的行数
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Number"></param> 
        public virtual int GetShopCardLogCountByUserName(string UserName, string Number)
        {
            // The count matches GetShopCardLogPageByUserName's pages when it is given the same
            // UserName and Number. An empty value skips that filter.
            string sql = @"SELECT COUNT(Id) AS NUM
                            FROM Web_ShopCardLog 
                            WHERE 1 = 1 ";
            if (UserName != "")
                sql += " AND UserName = '" + SqlQuote(UserName) + "' ";
            if (Number.Length > 0)
                sql += " AND Number = '" + utils.CheckStr(Number) + "' ";

            return Convert.ToInt32(DbHelper.ExecuteString(sql));
        }
        #endregion

        /// <summary>
        /// 取得会员购物卡使用记录
        /// </summary>
        /// <param name="id">ID</param>
        public virtual DataTable GetShopCardLogById(string id)
        {
            // The id is trimmed and parsed as a long, so a non-number throws before the query.
            string sql = "SELECT * FROM Web_ShopCardLog WHERE id=" + long.Parse(id.Trim());
            return DbHelper.ExecuteDataTable(sql);
        }

        #endregion

        #region 购物卡操作
        /// <summary>
        /// 取得会员会员卡信息
        /// </summary>
        /// <param name="Number">Number</param>
        /// <param name="UserName">UserName</param>
        public virtual DataTable GetUserCardLog(string Number, string UserName)
        {
            // An empty Number or UserName skips that filter, and both empty returns the whole
            // table.
            string sql = @" SELECT * FROM Web_UserCardLog WHERE 1=1 ";
            if (Number.Length > 0)
                sql += " AND Number = '" + utils.CheckStr(Number) + "' ";
            if (UserName.Length > 0)
                sql += " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            return DbHelper.ExecuteDataTable(sql);
        }

        #region 分页获得一个用户购物卡记录信息
        /// <summary>
        /// 取得用户购物卡充值信息
        /// </summary>
        /// <param name="UserName">UserName</param>
        /// <param name="Number">Number</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="pageSize">每页记录数</param>
        public virtual DataTable GetUserCardLogPageByUserName(string UserName, string Number, int pageIndex, int pageSize)
        {
            //取得查询条件
            string conStr = string.Empty;
            // Uses the same paging as the shop card log page, applied to Web_UserCardLog.
            if (UserName != "")
                conStr += " AND UserName = '" + SqlQuote(UserName) + "' ";
            if (Number != "")
                conStr += " AND Number = '" + SqlQuote(Number) + "' ";

            string sql = @"SELECT A.* 
                             FROM Web_UserCardLog A
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" ID FROM Web_UserCardLog 
                        WHERE 1=1  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize) + @" ID from Web_UserCardLog 
                                    WHERE  1=1 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";

            sql += " )  AS pageTable ON pageTable.Id=A.Id ";
            sql = sql.Replace("@Condition", conStr);
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取得用户购物卡充值的行数
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Number"></param> 
        public virtual int GetUserCardLogCountByUserName(string UserName, string Number)
        {
            // The count matches GetUserCardLogPageByUserName when it is given the same arguments.
            string sql = @"SELECT COUNT(Id) AS NUM
                            FROM Web_UserCardLog 
                            WHERE 1 = 1 ";
            if (UserName != "")
                sql += " AND UserName = '" + SqlQuote(UserName) + "' ";
            if (Number.Length > 0)
                sql += " AND Number = '" + utils.CheckStr(Number) + "' ";

            return Convert.ToInt32(DbHelper.ExecuteString(sql));
        }
        #endregion

        /// <summary>
        /// 修改会员购物卡密码
        /// </summary>
        /// <param name="Number"></param>
        /// <param name="Password"></param>
        public virtual int UserCardChangePass(string Number, string Password)
        {
            string sql = "";
            string str = "";//密钥
            string info = "";//加密卡密码
            // The key is utils.MD5 of the card number, so each card's password is encrypted under
            // a key derived from its own number. Reading it back needs that same number. The
            // encrypted text is quoted through SqlQuote before the update, which returns the
            // affected row count.
            RijndaelCipher r = new RijndaelCipher("");
            str = utils.MD5(Number);
            r.Key = str;
            info = r.Encrypt(Password);
            sql = " UPDATE Web_UserCard SET " +
                        "        Password = '" + SqlQuote(info) + "' " +
                        "  WHERE Number = '" + utils.CheckStr(Number) + "' ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 查询购物卡是否存在
        /// </summary>
        /// <param name="Number"></param>
        public virtual DataTable GetUserCardByUserName(string Number)
        {
            // An empty table means no card with this number exists.
            string sql = " SELECT * FROM Web_UserCard WHERE Number = '"
                         + utils.CheckStr(Number) + "' ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        ///  查询用户是否绑定过购物卡
        /// </summary>
        /// <param name="UserName"></param>
        public virtual DataTable GetUserCardByUser(string UserName)
        {
            // An empty table means the user has no bound card, and more than one row means several
            // cards carry the name.
            string sql = " SELECT * FROM Web_UserCard WHERE UserName = '"
                         + utils.CheckStr(UserName) + "' ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 绑定购物卡
        /// </summary>
        /// <param name="Number"></param>
        /// <param name="UserName"></param>
        public virtual int SetUserCardToUserName(string Number, string UserName)
        {
            string sql = "";
            // UserName is set whatever the card's current owner is. Any check that the card or
            // user is free has to happen before this call. Returns the affected row count, which
            // is 0 for an unknown number.
            sql = " UPDATE Web_UserCard SET " +
                        "        UserName = '" + SqlQuote(UserName) + "' " +
                        "  WHERE Number = '" + utils.CheckStr(Number) + "' ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion
    }
}
