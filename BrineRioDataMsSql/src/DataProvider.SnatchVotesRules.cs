/*
 * Builds SQL statements by string concatenation and runs them through DbHelper, covering snatch
 * bidding, group buying, bulk-email content, votes, rules and coupons. Text values are wrapped in
 * quotes after EscapeSql doubles any single quote. Field lists and sort direction pass regex
 * checks that throw ArgumentException, and some ids go through SafeIdList before they are
 * appended. Many list methods take a "$"-separated field list and turn the "$" into commas. Some
 * methods chain others: the group-buy price query embeds the current buy count, freezing a deposit
 * reads the card balance first, and the vote listing pulls every option row and filters it in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text.RegularExpressions;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Config;

namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// 数据提供中心
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(object value)
        {
            // Convert.ToString on a null object gives an empty string, so null becomes ''. Each
            // quote is doubled, so O'Brien becomes O''Brien, which T-SQL reads back as one quote
            // inside a quoted literal.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// 校验以逗号分隔的字段列表
        /// </summary>
        private static string SafeFieldList(string fields)
        {
            // Each comma-separated piece must be either "*" or a run of word characters, dots and
            // square brackets, with whitespace allowed around it. "id, [Name]" passes, but
            // "COUNT(*)" and "id," (an empty last piece) throw. A null argument fails on Split.
            foreach (string field in fields.Split(','))
            {
                if (!Regex.IsMatch(field, @"^\s*(\*|[\w\.\[\]]+)\s*$"))
                    throw new ArgumentException("fields");
            }
            // Returns the input unchanged, so callers keep their own spacing and brackets.
            return fields;
        }

        /// <summary>
        /// The direction may be ASC, DESC (in any letter case), empty or whitespace only, because
        /// the group is optional. The value is returned unchanged, so an empty direction leaves SQL
        /// Server's default ascending order in place.
        /// </summary>
        private static string SafeSortDirection(string direction)
        {
            if (!Regex.IsMatch(direction, @"^\s*(ASC|DESC)?\s*$", RegexOptions.IgnoreCase))
                throw new ArgumentException("SortDirection");
            return direction;
        }

        #region 夺宝奇兵
        public virtual DataTable GetIndexsnatchprice(string id, string FieldList)
        {
            string SqlString = string.Empty;
            // A missing id is turned into "0", which selects the ten newest log rows from all
            // snatches instead of one snatch's rows.
            if (id == "" || id == null) id = "0";
            FieldList = FieldList.Replace("$", ",");
            // Square brackets are stripped before SafeIdList, so an id sent as "[12]" is compared
            // and used as 12.
            id = id.Replace("[", "").Replace("]", "");
            FieldList = SafeFieldList(FieldList);
            id = SafeIdList(id);
            // The "0" test runs on the value after SafeIdList, so it sees the same text that would
            // be appended to the query.
            if (id == "0")
            {
                SqlString = "SELECT TOP 10 " + FieldList + " FROM Web_SnatchLog ORDER BY id DESC";
            }
            else
            {
                SqlString = "SELECT " + FieldList + " FROM Web_SnatchLog WHERE SnatchID=" + id + " ORDER BY id DESC";
            }
            return DbHelper.ExecuteDataTable(SqlString);
        }

        public virtual DataTable GetIndexusersnatchprice(string id, string FieldList, string username)
        {
            string SqlString = string.Empty;
            // As in GetIndexsnatchprice, an empty or null id becomes "0", which here means all of
            // this user's bids across every snatch.
            if (id == "" || id == null) id = "0";
            FieldList = FieldList.Replace("$", ",");
            id = id.Replace("[", "").Replace("]", "");
            username = username.Replace("[", "").Replace("]", "");
            //取得时间类型为20
            if (FieldList.Equals("*"))
            {
                // SQL Server style 20 renders Date as yyyy-mm-dd hh:mi:ss text, so callers get a
                // fixed-format string rather than a datetime value.
                FieldList = " [Id]\r\n                              ,[SnatchID]\r\n                              ,[UserName]\r\n                              ,[Count]\r\n                              ,CONVERT(NVARCHAR(20),[Date],20) AS Date\r\n                              ,[Price]\r\n                              ,[Score]\r\n                              ,[Email]";
            }

            if (id == "0")
            {
                SqlString = "SELECT " + FieldList + " FROM Web_SnatchLog WHERE username = '" + EscapeSql(username) + "' ORDER BY id DESC";
            }
            else
            {
                SqlString = "SELECT " + FieldList + " FROM Web_SnatchLog WHERE SnatchID=" + id + " AND username = '" + EscapeSql(username) + "' ORDER BY id DESC";
            }
            return DbHelper.ExecuteDataTable(SqlString);
        }

        public virtual int InsertSnatch(string username, string id, string price, string score)
        {
            // If no user row is found, the bid is still inserted with an empty email.
            DataTable dt = GetUserByName(username);
            string email = string.Empty;
            if (dt.Rows.Count != 0)
            {
                email = dt.Rows[0]["email"].ToString();
            }
            // The snatch id, price and score are sent as quoted literals, so SQL Server converts
            // them to the column types. Text that is not numeric fails at execution rather than
            // here.
            string SqlString = "INSERT INTO Web_SnatchLog (username, snatchid, price, score, email) VALUES ('" + EscapeSql(username) + "','" + EscapeSql(id) + "','" + EscapeSql(price) + "','" + EscapeSql(score) + "','" + EscapeSql(email) + "')";
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        public virtual string GetSnatchCountById(string username, string price, string id)
        {
            // Counts how many log rows this user has at exactly this price in this snatch. The
            // result comes back as text from ExecuteString.
            string SqlString = "SELECT COUNT(*) FROM Web_SnatchLog WHERE username = '" + EscapeSql(username) + "' AND price = '" + EscapeSql(price) + "' AND snatchid = '" + EscapeSql(id) + "'";
            return DbHelper.ExecuteString(SqlString);
        }

        public virtual DataTable GetSnatchWinRecord(string id)
        {
            id = SafeIdList(id);
            // Finds the lowest price that only one bid in this snatch used. For example, with
            // prices 1, 1, 2 and 3 the subquery keeps 2 and 3, and ORDER BY Price ASC with TOP 1
            // returns the row at 2. The outer SnatchID filter keeps rows from other snatches with
            // the same price out. If every price is shared, the table is empty.
            string SqlString = "SELECT        top 1 * FROM\t\t    Web_SnatchLog WHERE\t\t    Price  IN  (       SELECT\tPrice      FROM\t\tWeb_SnatchLog      WHERE\t\tSnatchID = " + id
                             + "     GROUP BY\tPrice      HAVING\tCOUNT(Price) = 1  )  AND\t\t\tSnatchID = " + id
                             + " ORDER BY\t    Price ASC";
            return DbHelper.ExecuteDataTable(SqlString);
        }

        public virtual DataTable GetListSnatch()
        {
            string SqlString = "SELECT * FROM Web_Snatch";
            return DbHelper.ExecuteDataTable(SqlString);
        }

        public virtual DataTable GetWinSnatch(string id)
        {
            // Applies the same lowest-unique-price rule but joins Web_Snatch for Name and EndDate.
            // It only returns a row once EndDate is before the server's GETDATE(), so before the
            // end the result is empty.
            string SqlString = "SELECT        top 1 L.*,N.EndDate,N.Name FROM\t\t    Web_SnatchLog L INNER JOIN Web_Snatch N ON L.SnatchID=N.ID WHERE\t\t    Price IN ( SELECT\tPrice FROM\t\tWeb_SnatchLog WHERE\t\tSnatchID = " + id
                             + " GROUP BY\tPrice HAVING\tCOUNT(Price) = 1  ) AND\t\t\tSnatchID = " + id
                             + "  AND EndDate < Getdate()ORDER BY\t    Price ASC";
            return DbHelper.ExecuteDataTable(SqlString);
        }
        #endregion

        #region 团购
        /// <summary>
        /// 按查询参数搜索团购
        /// </summary>
        /// <param name="Count">条数</param>
        /// <param name="SortField">排序字段</param>
        /// <param name="SortDirection">排序方向</param>
        /// <param name="StartNumber">起始记录</param>
        /// <param name="FieldList">输出字段列表</param>
        /// <returns></returns>
        public virtual DataTable GetIndexgroupbuysearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            string SqlString = string.Empty;
            StringBuilder strSql = new StringBuilder();
            StringBuilder searchContent = new StringBuilder();
            string OrderbyWay = string.Empty;
            string DescOrAsc = string.Empty;
            FieldList = FieldList.Replace("$", ",");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");

            #region 排序参数
            // The literal "0" acts as a "use default" marker for both the sort field and the
            // direction.
            if (SortField.Trim() == "0") SortField = "OrderID";
            if (SortDirection.Trim() == "0") SortDirection = "DESC";
            // OrderbyWay holds the opposite of the requested direction. The paging subquery uses
            // it to reverse the first endNum rows so that TOP Count picks the tail of that window.
            if (SortDirection.Trim().ToUpper() == "DESC")
                OrderbyWay = "";
            else
                OrderbyWay = "DESC";

            if (StartNumber == "0") StartNumber = "0";
            #endregion

            #region 构造SQL语句
            //输出的字段
            FieldList = SafeFieldList(FieldList);
            SortField = SafeFieldList(SortField);
            SortDirection = SafeSortDirection(SortDirection);
            // An empty or "0" Count means no TOP clause. Any other text goes through int.Parse, so
            // non-numeric text throws FormatException here.
            if (Count.Trim() == "" || Count.Trim() == "0")
                strSql.Append("SELECT " + FieldList + " FROM Web_GroupBuy");
            else
                strSql.Append("SELECT TOP " + int.Parse(Count) + " " + FieldList + " FROM Web_GroupBuy");

            // WHERE 1=1 lets search filters be appended with a leading AND. searchContent is empty
            // in this method, so totalNum counts every group-buy row.
            strSql.Append(" WHERE 1=1");

            //统计总数
            int totalNum = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_GroupBuy WHERE 1=1 "
                                             + searchContent.ToString()));
            // This is the paging branch. With StartNumber 20, Count 10 and totalNum 25, endNum is
            // 30, so Count shrinks to 10 - 5 = 5. The inner query takes the first 30 ids in sort
            // order (only 25 exist), the reversed TOP 5 keeps rows 21 to 25, and the outer query
            // selects those ids. With a start past the end, for example 40, Count becomes -15 and
            // is clamped to 0, giving an empty page.
            if (StartNumber != "0")
            {
                // Count is parsed again here, so an empty Count combined with a nonzero
                // StartNumber throws FormatException.
                int endNum = int.Parse(StartNumber) + int.Parse(Count);

                if (endNum > totalNum)
                {
                    Count = ((Int32.Parse(Count)) - (endNum - totalNum)).ToString();
                }
                if (Int32.Parse(Count) < 0)
                    Count = "0";
                strSql = new StringBuilder();
                strSql.Append(" SELECT " + FieldList + " FROM Web_GroupBuy WHERE ID IN (");
                strSql.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                // The sort column is aliased as OrderID so that the reversing ORDER BY in the
                // middle query can refer to it whatever SortField is.
                strSql.Append(" SELECT TOP " + endNum + " id ," + SortField + " AS OrderID FROM Web_GroupBuy WHERE 1=1");
                strSql.Append(searchContent.ToString());
                strSql.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                strSql.Append(" ORDER BY Tmp.OrderID " + OrderbyWay + "");
                strSql.Append(" )");
            }
            else
            {
                strSql.Append(searchContent.ToString());
            }

            // This final ORDER BY applies in both branches; in the paging branch it restores the
            // requested order on the outer select of the chosen ids.
            strSql.Append(" ORDER BY " + SortField + " " + SortDirection);

            #endregion
            //取得数据
            DataTable dt = DbHelper.ExecuteDataTable(strSql.ToString());
            // Every returned row carries the unpaged total, so a caller can work out page counts
            // from any row. An empty page carries no total at all.
            dt.Columns.Add("TotalNum", Type.GetType("System.Int32"));//新加一列，用于保存，字段的条数
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["TotalNum"] = totalNum.ToString();
            }
            return dt;
        }

        /// <summary>
        /// 根据id取得团购信息列表
        /// </summary>
        /// <param name="id">团购ID</param>
        /// <param name="FieldList">输出字段列表</param>
        /// <returns>DataTable</returns>
        public virtual DataTable GetIndexgroupbuydetail(string id, string FieldList)
        {
            string SqlString = string.Empty;
            // A missing id is replaced with "0", then brackets are stripped and SafeIdList is
            // applied while the query is built.
            if (id == "" || id == null) id = "0";
            FieldList = FieldList.Replace("$", ",");
            id = id.Replace("[", "").Replace("]", "");
            SqlString = "SELECT " + FieldList + " FROM Web_GroupBuy WHERE id=" + SafeIdList(id);
            return DbHelper.ExecuteDataTable(SqlString);
        }

        /// <summary>
        /// 根据id取得团购优惠信息
        /// </summary>
        /// <param name="id">团购ID</param>
        /// <param name="FieldList">输出字段列表</param>
        /// <returns>DataTable</returns>
        public virtual DataTable GetIndexgroupbuyprice(string id, string FieldList)
        {
            string SqlString = string.Empty;
            if (id == "" || id == null) id = "0";
            FieldList = FieldList.Replace("$", ",");
            id = id.Replace("[", "").Replace("]", "");
            // Discount tiers for one group buy, ordered by their quantity threshold from low to
            // high.
            SqlString = "SELECT " + FieldList + " FROM Web_GroupBuyCondition WHERE GroupBuyID=" + id + " ORDER BY [Count] ASC";
            return DbHelper.ExecuteDataTable(SqlString);
        }

        /// <summary>
        /// 根据团购商品购买数量取得价格
        /// </summary>
        /// <param name="id">团购ID</param>
        /// <returns></returns>
        public virtual string GetIndexgroupbuynowprice(string id)
        {
            // The current buy count is fetched first and placed as a number on the left of the
            // comparison. This keeps tiers whose threshold is at most that count, with the highest
            // threshold first. Example: tiers 10→90 and 50→80 with BuyCount 30 keep only the 10
            // tier, so the price is 90.
            string SqlString = "SELECT Price FROM Web_GroupBuyCondition WHERE " + GetIndexgroupbuycount(id) + " >= [Count] AND GroupBuyID=" + id + " ORDER BY [Count] DESC";
            DataTable dt = DbHelper.ExecuteDataTable(SqlString);
            // No tier reached yet, so the price falls back to the product's MemberPrice through
            // the group buy's ProductID.
            if (dt.Rows.Count == 0)
            {
                SqlString = "SELECT MemberPrice FROM Web_Product P INNER JOIN Web_GroupBuy G ON G.ProductID = P.ID WHERE G.ID = " + id;
                return DbHelper.ExecuteString(SqlString);
            }
            else
            {
                return dt.Rows[0][0].ToString();
            }
        }

        /// <summary>
        /// 根据团购ID取得团购当前数量
        /// </summary>
        /// <param name="id">团购ID</param>
        /// <returns></returns>
        public virtual string GetIndexgroupbuycount(string id)
        {
            string SqlString = "SELECT BuyCount FROM Web_GroupBuy WHERE id = " + id;
            // Returns BuyCount as text; GetIndexgroupbuynowprice embeds this text directly in its
            // SQL.
            return DbHelper.ExecuteString(SqlString);
        }

        /// <summary>
        /// 团购处理部分
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public virtual string GetIndexusercardmoney(string username)
        {
            // The available balance is the card amount minus the user's frozen deposit. Because of
            // the LEFT JOIN, a user without a card row has the card amount treated as 0 through
            // ISNULL, which can give a negative result.
            string SqlString = " SELECT       (ISNULL(UC.CardPrise,'0') - U.FrozenDeposit) AS CardPrise  FROM\t\t    Web_User U LEFT JOIN\t    Web_UserCard UC ON\t\t\tUC.username = U.name WHERE\t\t    U.name = '" + EscapeSql(username) + "'";
            DataTable dt = DbHelper.ExecuteDataTable(SqlString);
            // An unknown user name yields no row, and "0" is returned instead of an empty value.
            if (dt.Rows.Count == 0)
            {
                return "0";
            }
            else return dt.Rows[0]["cardprise"].ToString();
        }

        public virtual string GetIndexusergroupbuycount(string id, string username)
        {
            // Sums the quantities this user has logged for one group buy. ISNULL turns the NULL
            // sum of zero rows into 0.
            string SqlString = "SELECT\tISNULL(SUM([Count]), '0') AS Num FROM\t\tWeb_GroupBuyLog WHERE\t\tGroupBuyID = " + id
                             + " AND\t\tUserName = '" + EscapeSql(username) + "'";

            return DbHelper.ExecuteString(SqlString);
        }

        /// <summary>
        /// 更改团购数量
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public virtual int UpdateGroupbuyCount(string id, string count)
        {
            // int.Parse runs before the SQL is built, so a non-numeric count throws without
            // touching the table. The increment happens in one UPDATE statement, so concurrent
            // calls add up rather than overwrite each other.
            string SqlString = "UPDATE Web_GroupBuy SET buycount = buycount + " + int.Parse(count) + " WHERE id =" + SafeIdList(id);
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        /// <summary>
        /// 团购
        /// </summary>
        /// <param name="username"></param>
        /// <param name="groupid"></param>
        /// <param name="count"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public virtual int InsertGroupbuy(string username, string groupid, string count, BrineRio.Entity.Order info)
        {
            // Every order field is quoted through EscapeSql except Fee. Fee is appended through
            // its own ToString, so its text form has to be a numeric literal SQL Server accepts.
            string SqlString = "INSERT INTO   Web_GroupBuyLog (               GroupBuyID,              UserName,               SendName,               SendTel,               SendMobile,               SendEmail,               ReceiveName,               ReceiveTel,               ReceiveMobile,               ReceivePostCode,               ReceiveAddress,               ReceiveSex,               Payment,               Delivery,               Fee,               Remark,               [Count]  ) VALUES (               '"
                + EscapeSql(groupid) + "',               '"
                + EscapeSql(username) + "',               '"
                + EscapeSql(info.SendName) + "',               '"
                + EscapeSql(info.SendTel) + "',               '"
                + EscapeSql(info.SendMobile) + "',               '"
                + EscapeSql(info.SendEmail) + "',               '"
                + EscapeSql(info.ReceiveName) + "',               '"
                + EscapeSql(info.ReceiveTel) + "',               '"
                + EscapeSql(info.ReceiveMobile) + "',               '"
                + EscapeSql(info.ReceivePostCode) + "',               '"
                + EscapeSql(info.ReceiveAddress) + "',               '"
                + EscapeSql(info.ReceiveSex) + "',               '"
                + EscapeSql(info.Payment) + "',               '"
                + EscapeSql(info.Delivery) + "',               "
                + info.Fee + ",               '"
                + EscapeSql(info.Remark) + "',               '"
                + EscapeSql(count) + "'  )";
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        /// <summary>
        /// 预付款
        /// </summary>
        /// <param name="username"></param>
        /// <param name="money"></param>
        /// <param name="remark"></param>
        /// <returns></returns>
        public virtual int RecordFrozen(string username, string money, string remark)
        {
            string SqlString = "";
            List<string> SqlArray = new List<string>();
            string score = string.Empty;
            // If the user is missing, score defaults to "0", and the freeze still proceeds against
            // an UPDATE that matches no row.
            DataTable dt = DbHelper.ExecuteDataTable("SELECT Score FROM Web_User WHERE [Name] = '" + EscapeSql(username) + "'");
            if (dt.Rows.Count == 0)
            {
                score = "0";
            }
            else
            {
                score = dt.Rows[0][0].ToString();
            }

            // The balance is read before the freeze, so the log's Price column records the balance
            // as it was before this deposit is held. This read and the score read sit outside the
            // try, so their exceptions reach the caller.
            string cardmoney = GetIndexusercardmoney(username);

            try
            {

                // Parsing with the invariant culture and NumberStyles.Number accepts a sign and
                // thousands separators, then rewrites the value in invariant form, for example
                // "1,234.50" becomes 1234.50. Text that does not parse throws and lands in the
                // catch.
                money = decimal.Parse(money, NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                SqlString = "INSERT INTO Web_FrozenLog(  UserName,  FrozenDeposit, Score,  FrozenScore,  Price,  Causation  ) VALUES (  '"
                          + EscapeSql(username) + "',   "
                          + money + ",   "
                          + score + ",   0,   "
                          + cardmoney + ",  '"
                          + EscapeSql(remark) + "'  ) ";
                SqlArray.Add(SqlString);

                SqlString = "UPDATE Web_User SET FrozenDeposit = FrozenDeposit + " + money + " WHERE [Name] = '" + EscapeSql(username) + "' ";
                SqlArray.Add(SqlString);

                // The log insert and the deposit increase are sent together through
                // ExcuteTransactionSql, in that order.
                DbHelper.ExcuteTransactionSql(SqlArray);
                // Success is reported as -1, and any exception from the parse or the transaction
                // call is reported as 0.
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        public virtual DataTable GetGroupAll()
        {
            string SqlString = " SELECT * FROM Web_GroupBuy ";
            return DbHelper.ExecuteDataTable(SqlString);
        }

        public virtual int RecordGroupbuyHits(string id)
        {
            // Adds one view to the group buy's hit counter in a single UPDATE.
            string SqlString = "UPDATE Web_GroupBuy SET HitCount = HitCount + 1 WHERE id = " + SafeIdList(id);
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        public virtual DataTable GetGroupPayMent(string id)
        {
            // The LEFT JOIN keeps a group buy without tiers as one row, with Count 0 and
            // ConditionPrice equal to its own Price. The INNER JOIN on Web_Product drops the group
            // buy entirely if its product row is missing. Rows come back in ascending tier order.
            string SqlString = "SELECT GB.Price,GB.BuyCount,ISNULL(GBC.[Count],0) AS [Count],ISNULL(GBC.Price,GB.Price) AS ConditionPrice,P.Weight FROM Web_GroupBuy GB LEFT JOIN Web_GroupBuyCondition GBC ON GB.ID=GBC.GroupBuyID INNER JOIN Web_Product P ON GB.ProductID=P.ID  WHERE GB.ID='" + EscapeSql(id) + "' ORDER By GBC.[Count] ASC";
            return DbHelper.ExecuteDataTable(SqlString);
        }
        #endregion

        #region 邮件群发
        public virtual DataTable GetEmailContent()
        {
            // Content with no matching category gets the literal text ISNULL as its category name,
            // not an empty value. The newest content comes first.
            string SqlString = "SELECT p.*,ISNULL(c.name,'ISNULL') AS Categoryname FROM Web_EmailContent p LEFT JOIN Web_EmailCategory c ON c.id=p.EmailCategoryID ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(SqlString);
        }
        public virtual DataTable GetEmailContentSearch(string txttitle, string ddlcategoryid)
        {
            string SqlString = "SELECT p.*,ISNULL(c.name,'ISNULL') AS Categoryname FROM web_EmailContent p LEFT JOIN Web_EmailCategory c ON c.id=p.EmailCategoryID WHERE 1=1 ";
            // An empty title skips the LIKE filter. Because only quotes are escaped, % or _ typed
            // into the title still act as wildcards inside the pattern.
            if (txttitle != "")
            {
                SqlString += " AND p.Title like '%" + EscapeSql(txttitle) + "%'";
            }
            // A category id of "0" means every category, so no filter is added.
            if (ddlcategoryid != "0")
            {
                SqlString += " AND p.EmailCategoryid=" + ddlcategoryid;
            }
            SqlString += " ORDER BY p.id desc ";
            return DbHelper.ExecuteDataTable(SqlString);
        }
        public virtual DataTable GetEmailContentById(string id)
        {
            string SqlString = "SELECT * FROM Web_EmailContent WHERE id=" + id;
            return DbHelper.ExecuteDataTable(SqlString);
        }
        public virtual int InsertEmailContent(BrineRio.Entity.EmailContent info)
        {
            // The category id and active flag are sent as quoted text and converted by SQL Server
            // to the column types.
            string SqlString = "INSERT INTO Web_EmailContent(Title, Description, Content,EmailCategoryID,IsAct) VALUES ('" + EscapeSql(info.Title) + "','" + EscapeSql(info.Description) + "','" + EscapeSql(info.Content) + "','" + EscapeSql(info.EmailCategoryID) + "','" + EscapeSql(info.IsAct) + "')";
            return DbHelper.ExecuteNonQuery(SqlString);
        }
        public virtual int EditEmailContent(BrineRio.Entity.EmailContent info, string id)
        {
            string SqlString = "UPDATE Web_EmailContent SET Title = '" + EscapeSql(info.Title) + "', Content = '" + EscapeSql(info.Content) + "', Description = '" + EscapeSql(info.Description) + "',IsAct = '" + EscapeSql(info.IsAct) + "',EmailCategoryID = '" + EscapeSql(info.EmailCategoryID) + "' WHERE id = " + id;
            return DbHelper.ExecuteNonQuery(SqlString);
        }
        public virtual int DeleteEmailContent(string ids)
        {
            // The comma-separated id list goes through SafeIdList before being placed inside IN
            // (...).
            string SqlString = "DELETE FROM web_EmailContent WHERE id IN (" + SafeIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        #endregion

        #region 投票管理

        public virtual DataTable GetVote()
        {
            string SqlString = "SELECT * FROM Web_Vote  ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(SqlString);
        }
        public virtual DataTable GetVoteSearch(string txtName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual DataTable GetVoteById(string id)
        {
            string SqlString = "SELECT * FROM Web_Vote WHERE id=" + id;
            return DbHelper.ExecuteDataTable(SqlString);
        }
        public virtual int EditVote(BrineRio.Entity.Vote info, string id)
        {
            string SqlString = "UPDATE Web_Vote SET Title = '" + EscapeSql(info.Title) + "', StartDate = '" + EscapeSql(info.StartDate) + "',EndDate = '" + EscapeSql(info.EndDate) + "', IsRadio = '" + EscapeSql(info.IsRadio) + "' WHERE id = " + id;
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        public virtual int DeleteVote(string ids)
        {
            // Both DELETE statements go out as one batch: first the votes, then their options
            // matched by Voteid.
            string SqlString = "DELETE FROM web_Vote WHERE id IN(" + ids + ") ";
            SqlString += "DELETE FROM web_VoteOption WHERE Voteid IN(" + ids + ")";
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        public virtual DataTable GetVoteMaxOrderId()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual DataTable InsertVote(BrineRio.Entity.Vote info)
        {
            string SqlString = "INSERT INTO Web_Vote(Title, StartDate, EndDate, Count, IsRadio) VALUES ('" + EscapeSql(info.Title) + "','" + EscapeSql(info.StartDate) + "','" + EscapeSql(info.EndDate) + "','" + EscapeSql(info.Count) + "','" + EscapeSql(info.IsRadio) + "')";
            // SELECT @@IDENTITY in the same batch returns the new vote's identity as the VoteId
            // column, which callers need as the voteid for InsertVoteOptionByVoteId.
            SqlString += " SELECT @@IDENTITY AS 'VoteId'";
            return DbHelper.ExecuteDataTable(SqlString);
        }

        public virtual int InsertVoteOptionByVoteId(string voteid, string name, string count, string orderid)
        {
            string SqlString = "INSERT INTO Web_VoteOption(Name, VoteId, Count, OrderId ) VALUES ('" + EscapeSql(name) + "','" + EscapeSql(voteid) + "','" + EscapeSql(count) + "','" + EscapeSql(orderid) + "')";
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        public virtual DataTable GetVoteOptionByVoteId(string voteid)
        {
            // Options come back ordered by their OrderId, which is the order the front end numbers
            // them.
            string SqlString = "SELECT * FROM Web_VoteOption WHERE VoteId=" + voteid + "  ORDER BY Orderid";
            return DbHelper.ExecuteDataTable(SqlString);
        }

        public virtual DataTable GetVoteOptionById(string id)
        {
            string SqlString = "SELECT * FROM Web_VoteOption WHERE id=" + id;
            return DbHelper.ExecuteDataTable(SqlString);
        }

        public virtual int DeleteVoteOption(string ids)
        {
            string SqlString = "DELETE FROM web_VoteOption WHERE Id IN(" + ids + ")";
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        public virtual int EditVoteOption(string ids, string name, string count, string orderid)
        {
            // Despite its name, ids is compared with =, so it must be a single option id.
            string SqlString = "UPDATE Web_VoteOption SET Name = '" + EscapeSql(name) + "', Count = '" + EscapeSql(count) + "',OrderId = '" + EscapeSql(orderid) + "'  WHERE id = " + ids;
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        public virtual DataTable GetIndexvotedetail(string id)
        {
            // Brackets are stripped so an id sent as "[5]" becomes 5.
            id = id.Replace("[", "").Replace("]", "");
            string SqlString = "SELECT * FROM Web_Vote WHERE id = " + id;
            return DbHelper.ExecuteDataTable(SqlString);
        }

        public virtual DataTable GetIndexvotesearch(string FieldList)
        {
            FieldList = FieldList.Replace("$", ",");
            // Only votes whose StartDate is before the current time and whose EndDate is after it
            // are returned. isradio is always appended to the field list because the loop below
            // reads it, so FieldList must not be empty.
            string SqlString = "SELECT " + FieldList + ",isradio FROM Web_Vote WHERE StartDate < GETDATE() AND EndDate > GETDATE() ORDER BY id DESC";
            DataTable dt = DbHelper.ExecuteDataTable(SqlString);
            // votecontent holds a ready-to-render HTML fragment of the vote's options for each
            // vote row.
            dt.Columns.Add("votecontent", typeof(string));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string votetype = string.Empty;
                // An isradio value of "1" renders single-choice radio buttons; any other value
                // renders checkboxes.
                if (dt.Rows[i]["isradio"].ToString() == "1")
                {
                    votetype = "radio";
                }
                else
                {
                    votetype = "checkbox";
                }
                // All options are fetched again for each vote row and filtered in memory, so the
                // work grows with votes times options.
                DataTable dtv = DatabaseProvider.GetInstance().GetIndexvoteoptionsearch("*");

                for (int j = 0; j < dtv.Rows.Count; j++)
                {
                    if (dtv.Rows[j]["voteid"].ToString() == dt.Rows[i]["id"].ToString())
                    {
                        // The cell starts as DBNull, and DBNull converts to an empty string in
                        // concatenation, so the first option starts the fragment cleanly. Each
                        // option becomes an input named "pid" with id "vote_" plus the option id,
                        // followed by its order number and a label bound to that id.
                        dt.Rows[i]["votecontent"] = dt.Rows[i]["votecontent"] + "<input type=\"" + votetype + "\" name=\"pid\" id=\"vote_" + dtv.Rows[j]["id"].ToString() + "\" value=\"" + dtv.Rows[j]["id"].ToString() + "\" />" + dtv.Rows[j]["orderid"].ToString() + ". <label for=\"vote_" + dtv.Rows[j]["id"].ToString() + "\">" + dtv.Rows[j]["name"].ToString() + "</label> <br>";
                    }
                }
            }

            return dt;
        }

        public virtual DataTable GetIndexvoteoptionsearch(string FieldList)
        {
            FieldList = FieldList.Replace("$", ",");
            string SqlString = "SELECT " + FieldList + " FROM Web_VoteOption ORDER BY ORDERID ASC";
            return DbHelper.ExecuteDataTable(SqlString);
        }

        /// <summary>
        /// 更改投票选项数量
        /// </summary>
        /// <param name="voteid"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual int UpdateVoteCount(string voteid, string id)
        {
            // The option is only counted when its id belongs to the given vote, so a mismatched
            // pair updates no rows and returns 0.
            string SqlString = "UPDATE Web_VoteOption SET [Count] = [Count] + 1 WHERE voteid = " + SafeIdList(voteid) + " AND [id] = " + SafeIdList(id);
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        /// <summary>
        /// 更改投票总数
        /// </summary>
        /// <param name="voteid"></param>
        /// <returns></returns>
        public virtual int UpdateVoteTotalCount(string voteid)
        {
            // The vote's total is kept in a separate statement from UpdateVoteCount, so each
            // counter changes only when its own method is called.
            string SqlString = "UPDATE Web_Vote SET [Count] = [Count] + 1 WHERE [id] = " + SafeIdList(voteid);
            return DbHelper.ExecuteNonQuery(SqlString);
        }
        #endregion

        #region 文章管理
        public virtual DataTable GetRule(string categoryid)
        {
            // Rules are filtered by category. The LEFT JOIN gives an empty categoryname when the
            // category row is missing.
            string SqlString = "SELECT p.*, ISNULL(c.name,'') AS categoryname FROM Web_Rule p LEFT JOIN web_rulecategory c ON p.categoryid=c.id WHERE categoryid=" + categoryid;
            return DbHelper.ExecuteDataTable(SqlString);
        }

        public virtual DataTable GetRuleSearch(string txtName)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        public virtual DataTable GetRuleById(string id)
        {
            string SqlString = "SELECT * FROM Web_Rule WHERE id=" + id;
            return DbHelper.ExecuteDataTable(SqlString);
        }
        public virtual int InsertRule(BrineRio.Entity.Rule info)
        {
            string SqlString = "INSERT INTO Web_Rule(Name, Categoryid, Value) VALUES ('" + EscapeSql(info.Name) + "','" + EscapeSql(info.Categoryid) + "','" + EscapeSql(info.Value) + "')";
            return DbHelper.ExecuteNonQuery(SqlString);
        }
        public virtual int EditRule(BrineRio.Entity.Rule info, string id)
        {
            // Only Name and Value are updated; the rule's category stays as it was.
            string SqlString = "UPDATE Web_Rule SET Name = '" + EscapeSql(info.Name) + "', Value = '" + EscapeSql(info.Value) + "'  WHERE id = " + id;
            return DbHelper.ExecuteNonQuery(SqlString);
        }
        public virtual int DeleteRule(string ids)
        {
            string SqlString = "DELETE FROM web_rule WHERE id in(" + ids + ")";
            return DbHelper.ExecuteNonQuery(SqlString);
        }
        public virtual DataTable GetRuleMaxOrderId()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual DataTable GetRuleCategory()
        {
            string SqlString = "SELECT * FROM Web_RuleCategory";
            return DbHelper.ExecuteDataTable(SqlString);
        }
        public virtual DataTable GetRuleCategoryById(string id)
        {
            string SqlString = "SELECT * FROM web_rulecategory WHERE id=" + id;
            return DbHelper.ExecuteDataTable(SqlString);
        }
        public virtual int InsertRuleCategory(BrineRio.Entity.RuleCategory info)
        {
            string SqlString = "INSERT INTO Web_RuleCategory(Name, Level) VALUES ('" + EscapeSql(info.Name) + "','" + EscapeSql(info.Level) + "')";
            return DbHelper.ExecuteNonQuery(SqlString);
        }
        public virtual int EditRuleCategory(BrineRio.Entity.RuleCategory info, string id)
        {
            string SqlString = "UPDATE Web_RuleCategory SET Name = '" + EscapeSql(info.Name) + "'  WHERE id = " + id;
            return DbHelper.ExecuteNonQuery(SqlString);
        }
        public virtual int DeleteRuleCategory(string ids)
        {
            // Rules in the listed categories are deleted before the categories themselves, in one
            // batch.
            string SqlString = "DELETE FROM web_rule WHERE categoryid in(" + ids + ")";
            SqlString += " DELETE FROM web_rulecategory where id in(" + ids + ")";
            return DbHelper.ExecuteNonQuery(SqlString);
        }

        #endregion

        #region 优惠券
        public virtual DataTable GetIndexcouponsearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            string SqlString = string.Empty;
            StringBuilder strSql = new StringBuilder();
            StringBuilder searchContent = new StringBuilder();
            string OrderbyWay = string.Empty;
            string DescOrAsc = string.Empty;
            FieldList = FieldList.Replace("$", ",");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");

            #region 排序参数
            // Coupon paging works like the group-buy search, but the default sort field is ID and
            // no TotalNum column is added.
            if (SortField.Trim() == "0") SortField = "ID";
            if (SortDirection.Trim() == "0") SortDirection = "DESC";
            if (SortDirection.Trim().ToUpper() == "DESC")
                OrderbyWay = "";
            else
                OrderbyWay = "DESC";

            if (StartNumber == "0") StartNumber = "0";
            #endregion

            #region 构造SQL语句
            //输出的字段
            if (Count.Trim() == "" || Count.Trim() == "0")
                strSql.Append("SELECT " + FieldList + " FROM Web_Coupon");
            else
                strSql.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Coupon");

            strSql.Append(" WHERE 1=1");

            //没有删除的、没有使用，并且正在使用


            searchContent.Append(" AND ID IN (SELECT CouponID FROM Web_UserCoupon WHERE ISACTIVE = 1 AND IsUsed = 0) ");

            // totalNum is only queried when paging, and it counts the filtered coupons rather than
            // the whole table.
            if (StartNumber != "0")
            {
                //统计总数
                int totalNum = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Coupon WHERE 1=1 "
                                             + searchContent.ToString()));
                // With StartNumber 10, Count 5 and 12 eligible coupons, endNum is 15, Count
                // becomes 2, and the page holds coupons 11 and 12.
                int endNum = int.Parse(StartNumber) + int.Parse(Count);

                if (endNum > totalNum)
                {
                    Count = ((Int32.Parse(Count)) - (endNum - totalNum)).ToString();
                }
                if (Int32.Parse(Count) < 0)
                    Count = "0";
                strSql = new StringBuilder();
                strSql.Append(" SELECT " + FieldList + " FROM Web_Coupon WHERE ID IN (");
                strSql.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                strSql.Append(" SELECT TOP " + endNum + " id ," + SortField + " AS OrderID FROM Web_Coupon WHERE 1=1");
                strSql.Append(searchContent.ToString());
                strSql.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                strSql.Append(" ORDER BY Tmp.OrderID " + OrderbyWay + "");
                strSql.Append(" )");
            }
            else
            {
                strSql.Append(searchContent.ToString());
            }

            strSql.Append(" ORDER BY " + SortField + " " + SortDirection);

            #endregion
            //取得数据
            return DbHelper.ExecuteDataTable(strSql.ToString());
        }

        public virtual DataTable GetIndexcoupongroup(string coupon)
        {
            // The coupon number is resolved to a CouponID only while its coupon's start and end
            // dates span the current time. An unknown or expired number makes the subquery NULL,
            // so the result is empty. The = comparison expects the number to match at most one
            // row, and SQL Server raises an error if more than one row matches.
            string SqlString = "SELECT * FROM Web_CouponGroup WHERE CouponID = (SELECT CouponID FROM Web_UserCoupon UC INNER JOIN\tWeb_Coupon C ON C.ID = UC.CouponID WHERE UC.Number = '" + EscapeSql(coupon) + "' AND C.StartDate < GETDATE() AND C.EndDate > GETDATE())";
            return DbHelper.ExecuteDataTable(SqlString);
        }

        public virtual DataTable GetIndexcouponproduct(string coupon)
        {
            // Same lookup by coupon number but with no date check, so products of an expired
            // coupon are still returned.
            string SqlString = "SELECT * FROM Web_CouponProduct WHERE CouponID = (SELECT CouponID FROM Web_UserCoupon WHERE Number = '" + EscapeSql(coupon) + "')";
            return DbHelper.ExecuteDataTable(SqlString);
        }

        #endregion
    }
}
