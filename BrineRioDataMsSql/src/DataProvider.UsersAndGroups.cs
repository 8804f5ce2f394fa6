/*
 * Data-access methods for members, member cards, prepaid cards, score logs, coupons, group buys
 * and member groups. Each method builds a SQL Server statement as text and runs it through
 * DbHelper or a DBTran transaction. Read methods return a DataTable or a count. Write methods
 * return a row count or a status code; several return -1 on success and 0 on failure. Changes that
 * span several statements either collect them in a list for DbHelper.ExcuteTransactionSql or open
 * a DBTran and commit or roll back. Numeric text from callers is reparsed by ToId or ToNumber,
 * most text values pass through utils.CheckStr before quoting, and group or score changes end by
 * returning UpdateUserGroupWithScore, which here returns -1 without touching the database.
 */
#region 命名空间
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;

using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
#endregion

namespace BrineRio.Data.MsSql
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Returns true only when the query runs, returns a non-null table and finds no unlocked
        /// (IsLock = 0) card matching the supplied filters. It returns false when a matching
        /// unlocked card exists and also on any exception, so callers cannot tell those two cases
        /// apart. For example, with id "", Number "A1" and UserName "", only the Number filter is
        /// added.
        /// </summary>
        public virtual bool CheckUserCardIsLock(string id, string Number, string UserName)
        {
            string strSql = "";
            DataTable tab = null;
            try
            {
                strSql = "SELECT * FROM Web_UserCard WHERE IsLock = 0 ";
                // Each filter is added only when its argument is non-empty after trimming, so
                // three empty arguments match any unlocked card. A non-numeric id makes ToId
                // throw, and the catch returns false.
                if (id.Trim() != "")
                    strSql = strSql + " AND ID = " + ToId(id) + " ";
                if (Number.Trim() != "")
                    strSql = strSql + " AND Number = '" + utils.CheckStr(Number.Trim()) + "' ";
                if (UserName.Trim() != "")
                    strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName.Trim()) + "' ";
                tab = DbHelper.ExecuteDataTable(strSql);
                // A null table from DbHelper also falls through to false.
                if (tab != null && tab.Rows.Count <= 0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 将会员积分转换为预存款
        /// </summary>
        /// <param name="username">会员用户名</param>
        /// <param name="Score">积分数量</param>
        /// <param name="Precent">百分比</param>
        /// <returns></returns>
        public virtual int SetScoreToPrice(string username, int Score, int OldScore, int Precent)
        {
            // Converts Score points into card balance at Score / Precent using integer division.
            // For example, Score 250 and Precent 100 credit 2 while deducting all 250 points.
            // Precent 0 throws DivideByZeroException while the SQL is still being built, so
            // nothing runs and 0 is returned. OldScore is taken from the caller, is not read from
            // the database, and is only written to the log.
            string strSql = "";
            List<string> sqlList = new List<string>();
            try
            {
                // The statements are queued in this order and run together in one transaction
                // call, so the score deduction, the card credit and both log rows commit together.
                strSql = "UPDATE Web_User SET " +
                         "       Score     = Score - " + Score + "," +
                         "       ScoreUsed = ScoreUsed + " + Score + "  WHERE Name = '" + utils.CheckStr(username) + "' ";
                sqlList.Add(strSql);

                // Score / Precent is int division, so any remainder below one unit of balance is
                // dropped from the credit.
                strSql = "UPDATE Web_UserCard SET " +
                         "       CardPrise = CardPrise + " + (Score / Precent).ToString() + "  WHERE UserName = '" + utils.CheckStr(username) + "' ";
                sqlList.Add(strSql);

                // The score log records the deduction with IsOut = 1, the caller-supplied
                // OldScore, and Sum equal to the points removed.
                strSql = "INSERT Web_UserScoreLog " +
                         "(" +
                         "  UserName, " +
                         "  IsOut, " +
                         "  OldScore, " +
                         "  Sum, " +
                         "  OperateType, " +
                         "  Description " +
                         ") " +
                         "VALUES " +
                         "(" +
                         "  '" + utils.CheckStr(username) + "', " +
                         "  1, " +
                         "  " + OldScore + ", " +
                         "  " + Score + ", " +
                         "  '会员积分兑换预存款。', " +
                         "  '会员中心-用户操作' " +
                         ") ";
                sqlList.Add(strSql);

                // The buy log repeats the same integer quotient as the Price, so it matches the
                // amount added to CardPrise.
                strSql = "INSERT Web_UserScoreBuyLog " +
                         "(" +
                         "  UserName, " +
                         "  Score, " +
                         "  Price " +
                         ") " +
                         "VALUES " +
                         "(" +
                         "  '" + utils.CheckStr(username) + "', " +
                         "  " + Score + ", " +
                         "  " + (Score / Precent) + " " +
                         ") ";
                sqlList.Add(strSql);

                DbHelper.ExcuteTransactionSql(sqlList);
                // On success, this returns whatever UpdateUserGroupWithScore returns, which is
                // currently -1.
                return UpdateUserGroupWithScore(username);
            }
            catch
            {
                return 0;
            }
        }

        #region 积分购物车
        /// <summary>
        /// Returns every score-purchase row for the exact user name, with no ordering.
        /// </summary>
        public virtual DataTable GetScoreBuyLog(string Username)
        {
            string strSql = "SELECT * FROM Web_UserScoreBuyLog WHERE UserName = '" + utils.CheckStr(Username) + "' ";
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 积分日志
        /// <summary>
        /// Pages newest-first by ID. The inner query takes the top pageSize IDs that are not among
        /// the first (pageIndex - 1) * pageSize IDs, and the join brings back the full rows. For
        /// example, pageIndex 3 and pageSize 10 skip the top 20 IDs and return ranks 21 to 30.
        /// pageIndex 1 gives TOP 0, so nothing is skipped.
        /// </summary>
        public virtual DataTable GetUserScoreBuyLogPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            string sqlCondition = string.Empty;
            // An empty user name leaves the condition blank. The same condition goes into both the
            // page query and the skip subquery, so both rank the same set of rows.
            if (UserName != "") sqlCondition = sqlCondition + " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            string sql;
            sql = @"SELECT A.* 
                             FROM Web_UserScoreBuyLog A
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" ID FROM Web_UserScoreBuyLog 
                        WHERE 1=1  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize) + @" ID from Web_UserScoreBuyLog 
                                    WHERE  1=1 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";
            // This outer query has no ORDER BY, so the order of rows in the returned table is not
            // set by the statement.
            sql += " )  AS pageTable ON pageTable.Id=A.Id ";

            // Both @Condition markers are replaced as plain text; they are not SQL parameters.
            sql = sql.Replace("@Condition", sqlCondition);
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Total row count for the pager. An empty user name counts every row, and the scalar text
        /// is converted with Convert.ToInt32.
        /// </summary>
        public virtual int GetUserScoreBuyLogCountByUserName(string UserName)
        {
            string sql = @"SELECT COUNT(Id) AS NUM
                            FROM Web_UserScoreBuyLog 
                            WHERE 1 = 1 ";

            if (UserName != "") sql = sql + " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            return Convert.ToInt32(DbHelper.ExecuteString(sql));
        }

        /// <summary>
        /// Uses the same TOP/NOT IN paging as GetUserScoreBuyLogPageByUserName, but on
        /// Web_UserScoreLog and with a final ORDER BY ID DESC on the outer result.
        /// </summary>
        public virtual DataTable GetUserScoreLogPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            string sqlCondition = string.Empty;
            if (UserName != "") sqlCondition = sqlCondition + " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            string sql;
            sql = @"SELECT A.* 
                             FROM Web_UserScoreLog A
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" ID FROM Web_UserScoreLog 
                        WHERE 1=1  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize) + @" ID from Web_UserScoreLog 
                                    WHERE  1=1 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";
            sql += " )  AS pageTable ON pageTable.Id=A.Id ORDER BY ID DESC";

            sql = sql.Replace("@Condition", sqlCondition);
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Row count that matches GetUserScoreLogPageByUserName. An empty name counts all rows.
        /// </summary>
        public virtual int GetUserScoreLogCountByUserName(string UserName)
        {
            string sql = @"SELECT COUNT(Id) AS NUM
                            FROM Web_UserScoreLog 
                            WHERE 1 = 1 ";

            if (UserName != "") sql = sql + " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            return Convert.ToInt32(DbHelper.ExecuteString(sql));
        }
        #endregion

        /// <summary>
        /// 激活预存款卡
        /// </summary>
        /// <param name="PriceCardNumber"></param>
        /// <param name="Price"></param>
        /// <param name="UserCardNumber"></param>
        /// <returns></returns>
        public virtual int SetPriceCardToUserCard(string PriceCardNumber, decimal Price, string UserCardNumber)
        {
            // Redeems a prepaid card into a member card inside one DBTran. It returns -1 after
            // commit and 0 when the prepaid card cannot be claimed or an exception occurs.
            DBTran DBT = new DBTran();
            string strSql = "";

            try
            {
                DBT.BeginTran();

                // The RechargeStatus = 0 condition means only an unused card is updated. An
                // unknown number or an already-recharged card affects zero rows.
                strSql = "UPDATE Web_Card SET " +
                         "        RechargeStatus = 1," +
                         "        RechargeDate = GetDate()" +
                         "  WHERE Number = '" + utils.CheckStr(PriceCardNumber) + "' " +
                         "   AND RechargeStatus = 0 ";
                int Err;
                Err = DBT.ExecSql(strSql);
                // Rolling back here on zero affected rows keeps a card from being redeemed twice
                // and skips the credit step.
                if (Err <= 0) { DBT.RollBack(); return 0; }

                // The row count of this update is not checked before commit. The prepaid card
                // stays marked as recharged even if no member card has UserCardNumber.
                strSql = "UPDATE Web_UserCard SET " +
                         "        CardPrise = CardPrise + " + Price.ToString() + "" +
                         "  WHERE Number = '" + utils.CheckStr(UserCardNumber) + "' ";
                DBT.ExecSql(strSql);

                DBT.Commit();
                return -1;
            }
            catch
            {
                DBT.RollBack();
                return 0;
            }
            finally
            {
                // The finally block runs on every path. It drops the reference and forces a
                // garbage collection after commit or rollback.
                DBT = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// 检测序列号卡
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int CheckPriceCard(string ids)
        {
            // Returns 1 when a card with this Id exists and is already recharged (RechargeStatus =
            // 1). It returns 0 when the card is unused, missing, or the table is null. The Id is
            // compared as a quoted string.
            string strSql = "SELECT *" +
                          "  FROM Web_Card" +
                          " WHERE        RechargeStatus = 1" +
                          "    AND Id = '" + utils.CheckStr(ids) + "'";
            DataTable dt = DbHelper.ExecuteDataTable(strSql);
            if (dt != null && dt.Rows.Count > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns 1 when any Web_Card row has this Number and 0 otherwise. Status and dates are
        /// not examined.
        /// </summary>
        public virtual int CheckPriceCardDate(string ids)
        {
            string strSql = "SELECT *" +
                          "  FROM Web_Card" +
                          " WHERE        1 = 1" +
                          "    AND Number = '" + utils.CheckStr(ids) + "'";
            DataTable dt = DbHelper.ExecuteDataTable(strSql);
            if (dt != null && dt.Rows.Count > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Assigns a coupon to a user only while it is active and not yet distributed. The return
        /// is the affected row count, so a repeat call for the same Number, or an inactive or
        /// unknown coupon, gives 0.
        /// </summary>
        public virtual int BindCouponUser(string Number, string Username)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" UPDATE Web_UserCoupon SET IsDistribution=1")
                .Append(",UserName = '" + utils.CheckStr(Username) + "'")
                .Append(" WHERE")
                .Append(" IsActive = 1 ")
                .Append(" AND IsDistribution = 0 ")
                .Append(" AND Number = '" + utils.CheckStr(Number) + "' ")
                .Append(""); 
            return DbHelper.ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// Lists group buys with their product, with one row per matching group-buy log entry. An
        /// id of -1 means no ID filter and an empty Username means no user filter. With a user
        /// filter, rows that have no log entry drop out because C.Username is null for them.
        /// </summary>
        public virtual DataTable GetGroupBuyByUsername(long id, string Username)
        {
            string strSql = "";
            strSql = "SELECT B.ID AS ProductID, B.Name As ProductName, C.UserName AS UserName," +
                     "       A.*" +
                     "  FROM Web_GroupBuy A" +
                     " INNER JOIN Web_Product B ON A.ProductID = B.ID" +
                     "  LEFT JOIN Web_GroupBuyLog C ON A.ID = C.GroupBuyID" +
                     " WHERE 1 = 1 ";
            if (id != -1) strSql = strSql + " AND A.ID = " + id + " ";
            if (Username != "") strSql = strSql + " AND C.Username = '" + utils.CheckStr(Username) + "' ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 取消订阅
        /// </summary>
        /// <param name="id"></param>
        /// <param name="Username"></param>
        /// <returns></returns>
        public virtual int CancelGroupBuy(long id, string Username)
        {
            // Cancels a user's group-buy entry inside one DBTran. It deletes the user's log rows,
            // recounts BuyCount, then releases NeedPrice from the user's FrozenDeposit. It returns
            // 1 after commit and -1 after rollback.
            int Err = 0;
            string strSql = "";
            decimal SumPrice = 0;

            DBTran DBT = null;
            DataTable tab = null;
            try
            {
                DBT = new DBTran();

                strSql = "DELETE FROM Web_GroupBuyLog " +
                         " WHERE GroupBuyID = " + id + "" +
                         "   AND Username = '" + utils.CheckStr(Username) + "' ";
                // The row counts stored in Err are overwritten and not checked. The result is 1
                // whenever no exception occurs, even if no log row was deleted.
                Err = DBT.ExecSql(strSql);

                // BuyCount is recomputed from the remaining log rows, not decremented. ISNULL
                // makes it 0 when no rows remain.
                strSql = "UPDATE Web_GroupBuy SET " +
                         "       BuyCount = (" +
                         "          SELECT ISNULL(SUM(Count), 0) AS SumCount" +
                         "             FROM Web_GroupBuyLog" +
                         "            WHERE GroupBuyID = " + id +
                         "       ) " +
                         " WHERE ID = " + id + " ";
                Err = DBT.ExecSql(strSql);

                strSql = "SELECT ISNULL(NeedPrice, 0) AS Price" +
                         "  FROM Web_GroupBuy " +
                         " WHERE ID = " + id + " ";
                tab = DBT.GetTable(strSql);
                // If the group buy ID does not exist, Rows[0] throws, which leads to rollback and
                // -1. A null NeedPrice reads as 0.
                SumPrice = Convert.ToDecimal(tab.Rows[0]["Price"]);
                // One NeedPrice is subtracted, whatever Count the deleted log rows held.
                strSql = " UPDATE Web_User SET " +
                         "        FrozenDeposit = FrozenDeposit - " + SumPrice + "" +
                         "  WHERE [Name] = '" + utils.CheckStr(Username) + "' ";
                Err = DBT.ExecSql(strSql);

                DBT.Commit();


                Err = 1;
            }
            catch
            {
                Err = -1;
                DBT.RollBack();
            }
            return Err;
        }

        /// <summary>
        /// 自动登录
        /// </summary>
        /// <param name="name"></param>
        /// <param name="guid"></param>
        public virtual void UpdateUserGuid(string name, string guid)
        {
            // Clearing the guid from whoever holds it before assigning it to this user means that,
            // through this method, at most one user carries a given guid. In the reverse order,
            // the clear would also wipe the new assignment. Both statements run in one
            // transaction.
            List<string> sqlList = new List<string>();
            string strSql = "UPDATE Web_User SET Guid=null WHERE Guid='" + utils.CheckStr(guid) + "'";
            sqlList.Add(strSql);
            strSql = "UPDATE Web_User SET Guid='" + utils.CheckStr(guid) + "' where Name='" + utils.CheckStr(name) + "'";
            sqlList.Add(strSql);
            DbHelper.ExcuteTransactionSql(sqlList);
        }
        #region 会员管理

        /// <summary>
        /// 获取所有会员信息
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetUserAll()
        {
            // All members, newest ID first.
            string strSql = "SELECT * FROM Web_User ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获取用户组名称
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public virtual DataTable GetUserGradeName(string UserName)
        {
            // Returns an empty table when the user does not exist or their GroupID matches no
            // group.
            string strSql = "SELECT G.[Name] FROM Web_UserGroup G INNER JOIN Web_User U ON G.ID=U.GroupID Where U.Name='" + utils.CheckStr(UserName) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获取会员信息，会员管理专用
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetUserManageAll()
        {
            // dbo.GetAreaByID is a database function that turns AreaID into an area name. The left
            // joins keep users with no card or group, giving null CardPrise or GroupName. A user
            // with several Web_UserCard rows appears once per card.
            string strSql = "SELECT A.*, dbo.GetAreaByID(A.AreaID) AS AreaName," +
                            "       B.CardPrise AS CardPrise," +
                            "       C.Name AS GroupName" +
                            "  FROM Web_User A" +
                            "  LEFT JOIN Web_UserCard B ON A.Name = B.UserName" +
                            "  LEFT JOIN Web_UserGroup C ON A.GroupID = C.ID" +
                            " ORDER BY A.id DESC ";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 会员组管理时查数据
        /// </summary>
        /// <param name="GroupID">会员组编号</param>
        /// <param name="Key">查询关键字</param>
        /// <returns></returns>
        public virtual DataTable GetUserSearch(string Key, string GroupID)
        {
            // Key is a substring match on Name. GroupID is a comma list passed through ToIdList
            // into an IN clause. Both are skipped when empty.
            string strSql = "SELECT * FROM Web_User WHERE 1=1";
            if (Key != "") strSql = strSql + " AND Name LIKE '%" + utils.CheckStr(Key) + "%'";
            if (GroupID != "") strSql = strSql + " AND GroupID IN( " + ToIdList(GroupID) + ")";
            strSql = strSql + " ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 查询用户信息
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetUserSearch(
           long id, string Name, string AreaName,
           int Sex, int GroupID,
           string MinScore, string MaxScore,
           string MinRegDate, string MaxRegDate,
           string MinCredit, string MaxCredit, int IsLock
           )
        {
            // Every filter is optional. The int arguments use -1 to mean "any" and the string
            // arguments use empty text. For example, MinScore "100" and MaxScore "500" add A.Score
            // >= 100 AND A.Score <= 500. A non-numeric score or credit makes ToNumber throw, and
            // with no catch here the exception reaches the caller.
            string strSql = "SELECT A.*, dbo.GetAreaByID(A.AreaID) AS AreaName," +
                            "       B.CardPrise AS CardPrise," +
                            "       C.Name AS GroupName" +
                            "  FROM Web_User A" +
                            "  LEFT JOIN Web_UserCard B ON A.Name = B.UserName" +
                            "  LEFT JOIN Web_UserGroup C ON A.GroupID = C.ID" +
                            " WHERE 1 = 1 ";

            if (id != -1) strSql = strSql + " AND A.ID = " + id + " ";
            if (Name.Length != 0) strSql = strSql + " AND A.Name LIKE '%" + utils.CheckStr(Name) + "%'";
            if (AreaName.Length != 0) strSql = strSql + " AND dbo.GetAreaByID(A.AreaID) LIKE '%" + utils.CheckStr(AreaName) + "%' ";
            if (Sex != -1) strSql = strSql + " AND A.Sex = " + Sex + " ";
            if (GroupID != -1) strSql = strSql + " AND A.GroupID = " + GroupID + " ";
            if (MinScore.Length != 0) strSql = strSql + " AND A.Score >= " + ToNumber(MinScore) + " ";
            if (MaxScore.Length != 0) strSql = strSql + " AND A.Score <= " + ToNumber(MaxScore) + " ";
            // The lower date bound is inclusive and the upper bound is exclusive. To include a
            // whole last day, pass the following day as MaxRegDate.
            if (MinRegDate.Length != 0) strSql = strSql + " AND A.RegDate >= Convert(DateTime, '" + utils.CheckStr(MinRegDate) + "') ";
            if (MaxRegDate.Length != 0) strSql = strSql + " AND A.RegDate < Convert(DateTime, '" + utils.CheckStr(MaxRegDate) + "') ";
            if (MinCredit.Length != 0) strSql = strSql + " AND A.Credit >= " + ToNumber(MinCredit) + " ";
            if (MaxCredit.Length != 0) strSql = strSql + " AND A.Credit <= " + ToNumber(MaxCredit) + " ";
            if (IsLock != -1) strSql = strSql + " AND A.IsLock = " + IsLock + " ";
            strSql = strSql + " ORDER BY A.ID DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 批量删除会员。
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int DeleteUser(string ids)
        {
            // Deletes members by an ID list in one transaction and returns -1 on success or 0 on
            // any exception. Cards, Web_Card rows and shop cards owned by those names are deleted,
            // and their orders are kept with UserName blanked.
            string strSql = "";
            List<string> sqlList = new List<string>();
            try
            {
                ids = ToIdList(ids);
                // The dependent statements find user names through a subquery on Web_User, so they
                // must run before the Web_User delete. Otherwise the subqueries would match
                // nothing.
                strSql = "DELETE FROM Web_UserCard WHERE UserName IN (SELECT [Name] FROM Web_User WHERE ID IN ( " + ids + "))";
                sqlList.Add(strSql);

                strSql = "DELETE FROM Web_Card WHERE UserName IN (SELECT [Name] FROM Web_User WHERE ID IN ( " + ids + "))";
                sqlList.Add(strSql);

                strSql = "DELETE FROM Web_ShopCard WHERE UserName IN (SELECT [Name] FROM Web_User WHERE ID IN ( " + ids + "))";
                sqlList.Add(strSql);

                strSql = "UPDATE Web_Order SET UserName = '' WHERE UserName IN (SELECT [Name] FROM Web_User WHERE ID IN ( " + ids + "))";
                sqlList.Add(strSql);

                strSql = "DELETE FROM Web_User WHERE ID IN (" + ids + ") ";
                sqlList.Add(strSql);

                DbHelper.ExcuteTransactionSql(sqlList);
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 批量锁定或解锁会员
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int LockUser(string ids, bool blnLock)
        {
            // Sets IsLock to 1 or 0 for every ID in the list. It returns the affected row count,
            // or 0 when ToIdList or the query throws.
            string strSql = "";
            string bit = "";
            try
            {
                ids = ToIdList(ids);
                if (blnLock) bit = "1";
                else bit = "0";

                strSql = "UPDATE Web_User SET IsLock = " + bit + " WHERE ID IN (" + ids + ") ";
                return DbHelper.ExecuteNonQuery(strSql);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 插入会员资料
        /// </summary>
        /// <param name="src">Web_User实体类</param>
        /// <returns>成功返回-1，不成功返回0</returns>
        public virtual int InsertUser(BrineRio.Entity.User src)
        {
            // Inserts one member inside a DBTran, storing utils.MD5 of the password. Returns -1
            // after commit and 0 after rollback. GroupID and Score are taken from src as given.
            string strSql = "";
            DBTran DBT = null;
            DataTable tab = null;
            try
            {
                DBT = new DBTran();
                DBT.BeginTran();
                strSql = "INSERT INTO Web_User(" +
                          "  Name        , Password    , Score, " +
                          "  Email       , Sex         , IdentityCard    ," +
                          "  PostCode    , AreaID      , Address    , IsLock      ," +
                          "  GroupID     , BirthDay    ," +
                          "  QQ          , Telephone   ," +
                          "  Phone       , TrueName    , " +
                          "  CommendUser , Credit      , Answer       , Question" +
                          " ) " +
                          "VALUES " +
                          "(" +
                          "  '" + utils.CheckStr(src.Name) + "', " +
                          "  '" + utils.MD5(src.Password) + "',  " +
                          "   " + src.Score + ", " +
                          "  '" + utils.CheckStr(src.Email) + "', " +
                          "  '" + src.Sex + "', " +
                          "  '" + utils.CheckStr(src.IdentityCard) + "', " +
                          "  '" + utils.CheckStr(src.PostCode) + "',  " +
                          "   " + src.AreaID + ", " +
                          "  '" + utils.CheckStr(src.Address) + "',  " +
                          "   " + src.IsLock + ",  " +
                          "   " + src.GroupID + ", " +
                          "  '" + utils.CheckStr(src.BirthDay) + "', " +
                          "  '" + utils.CheckStr(src.QQ) + "', " +
                          "  '" + utils.CheckStr(src.Telephone) + "', " +
                          "  '" + utils.CheckStr(src.Phone) + "', " +
                          "  '" + utils.CheckStr(src.TrueName) + "', " +
                          "  '" + utils.CheckStr(src.CommendUser) + "',  " +
                          "   " + src.Credit + ", " +
                          "  '" + utils.CheckStr(src.Answer) + "', " +
                          "  '" + utils.CheckStr(src.Question) + "'" +
                          ") ";
                DBT.ExecSql(strSql);
                DBT.Commit();

                return -1;
            }
            catch (Exception ex)
            {
                DBT.RollBack();
                return 0;
            }
        }

        /// <summary>
        /// 插入会员资料性
        /// </summary>
        /// <param name="src">Web_User实体类</param>
        /// <returns>成功返回-1，不成功返回0</returns>
        public virtual int InsertUserWithUserCard(BrineRio.Entity.User src, out BrineRio.Entity.Card card)
        {
            // Registers a member and creates their member card in one DBTran. The default group
            // decides the starting GroupID and Score, overriding src. Returns -1 after commit and
            // 0 after rollback. Unlike InsertUser, Answer and Question are not written.
            string strSql = "";
            DBTran DBT = null;
            DataTable tab = null;
            try
            {
                DBT = new DBTran();
                DBT.BeginTran();

                strSql = "SELECT * FROM Web_UserGroup Where IsDefault = 1 ";
                tab = DBT.GetTable(strSql);
                if (tab != null & tab.Rows.Count > 0)
                {
                    // When several groups are flagged default, the first returned row wins. The
                    // new member starts with that group's MinScore as their score. With no default
                    // group, both values become 0.
                    src.GroupID = Convert.ToInt32(tab.Rows[0]["ID"]);
                    src.Score = Convert.ToInt32(tab.Rows[0]["MinScore"]);
                }
                else
                {
                    src.GroupID = 0;
                    src.Score = 0;
                }

                // src was changed above, so the caller's User object now holds the chosen GroupID
                // and Score.
                strSql = "INSERT INTO Web_User(" +
                         "  Name        , Password    , Score, " +
                         "  Email       , Sex         , IdentityCard    ," +
                         "  PostCode    , AreaID      , Address    , IsLock      ," +
                         "  GroupID     , BirthDay    ," +
                         "  QQ          , Telephone   ," +
                         "  Phone       , TrueName    , " +
                         "  CommendUser , Credit " +
                         " ) " +
                         "VALUES " +
                         "(" +
                         "  '" + utils.CheckStr(src.Name) + "', " +
                         "  '" + utils.CheckStr(utils.MD5(src.Password)) + "',  " +
                         "   " + src.Score + ", " +
                         "  '" + utils.CheckStr(src.Email) + "', " +
                         "  '" + src.Sex + "', " +
                         "  '" + utils.CheckStr(src.IdentityCard) + "', " +
                         "  '" + utils.CheckStr(src.PostCode) + "',  " +
                         "   " + src.AreaID + ", " +
                         "  '" + utils.CheckStr(src.Address) + "',  " +
                         "   " + src.IsLock + ",  " +
                         "   " + src.GroupID + ", " +
                         "  '" + utils.CheckStr(src.BirthDay) + "', " +
                         "  '" + utils.CheckStr(src.QQ) + "', " +
                         "  '" + utils.CheckStr(src.Telephone) + "', " +
                         "  '" + utils.CheckStr(src.Phone) + "', " +
                         "  '" + utils.CheckStr(src.TrueName) + "', " +
                         "  '" + utils.CheckStr(src.CommendUser) + "',  " +
                         "   " + src.Credit + " " +
                         ") ";
                DBT.ExecSql(strSql);

                card = new Card();
                // Genercard.GetCard returns a collection, and only its first number is used for
                // the card.
                card.Number = Genercard.GetCard(1, "", "", "", "")[0];
                card.Password = Genercard.RndString(10);
                card.DispenseCount = 1; //发卡次数为1次，不存入操作员
                // The card expires ten years from the moment of registration.
                card.EndDate = DateTime.Now.AddYears(10);
                card.UserName = src.Name;
                card.AdminName = "系统帐号-前台注册";

                // DispenseOrder is fixed at 0, and AdminName marks the card as issued by front-end
                // registration.
                strSql = "INSERT INTO Web_UserCard (" +
                         "  Number        ," +
                         "  UserName      ," +
                         "  Password      ," +
                         "  DispenseCount ," +
                         "  EndDate       ," +
                         "  DispenseOrder ," +
                         "  AdminName        " +
                         ") VALUES (" +
                         "  '" + utils.CheckStr(card.Number) + "'," +
                         "  '" + utils.CheckStr(card.UserName) + "'," +
                         "  '" + utils.CheckStr(card.Password) + "'," +
                         "   " + card.DispenseCount + "," +
                         "  '" + card.EndDate + "'," +
                         "   0," +
                         "  '" + utils.CheckStr(card.AdminName) + "'" +
                         "   )";
                DBT.ExecSql(strSql);

                DBT.Commit();
                return -1;
            }
            catch (Exception ex)
            {
                DBT.RollBack();
                // An out parameter must be set on every path, so a failed registration hands back
                // an empty Card.
                card = new Card();
                return 0;
            }
        }

        /// <summary>
        /// 更新会员资料
        /// </summary>
        /// <param name="src"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual int UpdateUser(BrineRio.Entity.User src, string id)
        {
            // Updates a member by ID. The <Password> marker is replaced by a hashed Password
            // assignment with its trailing comma when src.Password is non-empty, or removed
            // entirely so the stored password stays. Score and CommendUser are not changed.
            // Returns the affected row count. A non-numeric id throws from ToId and is not caught
            // here.
            string strSql = "";
            strSql = "UPDATE Web_User SET " +
                     "        Name          = '" + utils.CheckStr(src.Name) + "'," +
                     "        <Password> " +
                     "        Email         = '" + utils.CheckStr(src.Email) + "'" +
                     "       ,Sex           = '" + src.Sex + "'" +
                     "       ,IdentityCard  = '" + utils.CheckStr(src.IdentityCard) + "'" +
                     "       ,PostCode      = '" + utils.CheckStr(src.PostCode) + "'" +
                     "       ,AreaID        =  " + src.AreaID + "" +
                     "       ,Address       = '" + utils.CheckStr(src.Address) + "'" +
                     "       ,IsLock        =  " + src.IsLock + "" +
                     "       ,GroupID       =  " + src.GroupID + "" +
                     "       ,BirthDay      = '" + utils.CheckStr(src.BirthDay) + "'" +
                     "       ,QQ            = '" + utils.CheckStr(src.QQ) + "'" +
                     "       ,Telephone     = '" + utils.CheckStr(src.Telephone) + "'" +
                     "       ,Phone         = '" + utils.CheckStr(src.Phone) + "'" +
                     "       ,TrueName      = '" + utils.CheckStr(src.TrueName) + "'" +
                     "       ,Credit        =  " + src.Credit + "" +
                     " WHERE ID = " + ToId(id);

            if (src.Password.Length != 0)
            {
                strSql = strSql.Replace("<Password>", " Password = '" + utils.CheckStr(utils.MD5(src.Password)) + "', ");
            }
            else
            {
                strSql = strSql.Replace("<Password>", "");
            }

            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion 会员

        #region 会员组管理
        /// <summary>
        /// 删除会员组
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int DeleteUserGroup(string ids)
        {
            string strSql = "";
            List<string> sqlList = new List<string>();
            try
            {
                // ID 0 and the default group are never deleted, even if listed. Returns -1 via
                // UpdateUserGroupWithScore when at least one row went, and otherwise 0 (nothing
                // matched, or an exception).
                strSql = "DELETE FROM Web_UserGroup WHERE ID IN (" + ToIdList(ids) + ") AND ID <> 0 AND IsDefault <> 1";
                int Err = DbHelper.ExecuteNonQuery(strSql);
                if (Err > 0) return UpdateUserGroupWithScore("");
                return Err;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 插入会员组
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public virtual int InsertUserGroup(BrineRio.Entity.UserGroup src)
        {
            string strSql = "";
            List<string> sqlList = new List<string>();
            try
            {
                // When the new group is default, all existing default flags are cleared first in
                // the same transaction. The order matters: clearing afterward would also clear the
                // new group.
                if (src.IsDefault == 1)
                {
                    strSql = "UPDATE Web_UserGroup SET IsDefault = 0 ";
                    sqlList.Add(strSql);
                }

                // ID is supplied by the caller and quoted as text.
                strSql = "INSERT INTO Web_UserGroup(" +
                         "  ID        ," +
                         "  Name        ," +
                         "  Discount    ," +
                         "  MinScore    ," +
                         "  Ico         ," +
                         "  Level       ," +
                         "  IsDefault   ," +
                         "  Src   ," +
                         "  IsShowPrice  " +
                         ") " +
                         "VALUES " +
                         "(" +
                         "  '" + src.ID + "' ," +
                         "   '" + utils.CheckStr(src.Name) + "' ," +
                         "   " + src.Discount + " ," +
                         "   " + src.MinScore + " ," +
                         "   '" + utils.CheckStr(src.Ico) + "' ," +
                         "   " + src.Level + " ," +
                         "   " + src.IsDefault + " ," +
                         "  '" + utils.CheckStr(src.Src) + "' ," +
                         "   " + src.IsShowPrice + " " +
                         ") ";
                sqlList.Add(strSql);

                DbHelper.ExcuteTransactionSql(sqlList);
                return UpdateUserGroupWithScore("");
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// 更新会员组
        /// </summary>
        /// <param name="src"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual int UpdateUserGroup(BrineRio.Entity.UserGroup src, string id)
        {
            string strSql = "";
            List<string> sqlList = new List<string>();
            try
            {
                // As in InsertUserGroup, clearing every default flag before the update leaves the
                // updated group as the only default. When IsDefault is 0, other groups keep their
                // flags.
                if (src.IsDefault == 1)
                {
                    strSql = "UPDATE Web_UserGroup SET IsDefault = 0 ";
                    sqlList.Add(strSql);
                }

                strSql = "UPDATE Web_UserGroup SET " +
                         "  Name        = '" + utils.CheckStr(src.Name) + "'," +
                         "  Discount    =  " + src.Discount + "," +
                         "  MinScore    =  " + src.MinScore + "," +
                         "  Ico         = '" + utils.CheckStr(src.Ico) + "'," +
                         "  Level       =  " + src.Level + "," +
                         "  IsDefault   =  " + src.IsDefault + "," +
                         "  Src         = '" + utils.CheckStr(src.Src) + "'," +
                         "  IsShowPrice =  " + src.IsShowPrice + "" +
                         "  WHERE ID = " + ToId(id) + " ";
                sqlList.Add(strSql);

                DbHelper.ExcuteTransactionSql(sqlList);
                return UpdateUserGroupWithScore("");
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// 根据会员积分更新会员组
        /// </summary>
        /// <returns></returns>
        public virtual int UpdateUserGroupWithScore(string username)
        {
            // Returns -1 without querying or updating anything. SetScoreToPrice and the group
            // methods pass this value back to their callers as their success result.
            return -1;
        }

        /// <summary>
        /// 获取会员组资料
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetUserGroupAll()
        {
            string strSql = "SELECT * FROM Web_UserGroup ORDER BY ID ";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// Returns one group by numeric ID. A non-numeric id throws from ToId.
        /// </summary>
        public virtual DataTable GetUserGroupById(string id)
        {
            string strSql = "SELECT * FROM Web_UserGroup  WHERE ID = " + ToId(id);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获取会员积分为负的会员组
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetUserGroup()
        {
            // Only groups whose MinScore is below zero. GetUserGroupName skips these groups.
            string strSql = "SELECT * FROM Web_UserGroup WHERE MinScore< 0 ORDER BY ID";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 返回用户组ID
        /// </summary>
        /// <param name="GroupName">用户组名称</param>
        /// <returns></returns>
        public virtual DataTable GetUserGroupID(string GroupName)
        {
            // Looks up by exact name. Returns an empty table when no group has it, or several rows
            // if names repeat.
            string strSql = "SELECT [ID] FROM Web_UserGroup WHERE [Name]='" + utils.CheckStr(GroupName) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获取用户组名称
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetUserGroupName(string PriceUsed)
        {
            // Picks the highest group whose MinScore does not exceed PriceUsed, ignoring negative
            // thresholds. For example, with groups at 0, 500 and 2000, a PriceUsed of "800"
            // selects the 500 group. A value below every non-negative MinScore returns an empty
            // table.
            string strSql = "SELECT TOP 1 * FROM Web_UserGroup WHERE  " + ToNumber(PriceUsed) + " >= MinScore AND MinScore >= 0 ORDER BY MinScore DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        //取得最低的会员组名
        public virtual string GetUserGroupName()
        {
            // The name of the group with the smallest non-negative MinScore, as returned by
            // DbHelper.ExecuteString.
            string strSql = "SELECT TOP 1 [Name] FROM Web_UserGroup WHERE MinScore >= 0 ORDER BY MinScore";
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 客户消费累计达到一定程度时，更新客户等级
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="GroupID">等级ID</param>
        /// <returns></returns>
        public virtual int UpdateUserGroup(string username, string GroupID)
        {
            string sqlState;
            // Sets GroupID directly, without checking that the group exists. Returns the affected
            // row count, so an unknown username gives 0.
            sqlState = @"Update Web_User Set GroupID=" + ToId(GroupID) + " WHERE [Name]='" + utils.CheckStr(username) + "'";
            return DbHelper.ExecuteNonQuery(sqlState);
        }
        #endregion

        /// <summary>
        /// Reparses caller text as a long in the invariant culture and returns its canonical
        /// digits, so only a plain integer reaches the SQL. For example, " 42 " becomes "42" and
        /// "+7" becomes "7". "abc" or "" throw FormatException, values beyond the range of long
        /// throw OverflowException, and null fails on Trim.
        /// </summary>
        private static string ToId(string id)
        {
            return long.Parse(id.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses with NumberStyles.Float, which allows a decimal point, a sign and an exponent but
        /// no thousands separators. For example, "1.5e2" becomes "150" and "12.50" becomes "12.50",
        /// while "1,000" throws FormatException.
        /// </summary>
        private static string ToNumber(string value)
        {
            return decimal.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    }
}
