/*
 * Builds SQL text for card, user score, deposit, custom-field, customer-message and
 * mail-subscription tables, runs it, and returns DataTables for searches and row counts or status
 * codes for writes. Every statement is assembled by string concatenation. Ids that arrive as
 * strings pass through ToSqlId or ToSqlIdList, which re-emit them as plain integers, and most text
 * values go through utils.CheckStr before being quoted. Single statements run through DbHelper;
 * multi-statement changes are either handed as a list to DbHelper.ExcuteTransactionSql or run
 * inside a DBTran that is committed or rolled back. Most search methods start from "WHERE 1=1" and
 * append one AND clause per supplied filter, with -1 or an empty string usually meaning no filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using BrineRio.Config;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Data.Access
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Turns one id into canonical integer text before it is concatenated into SQL. The trimmed
        /// input must parse as a 64-bit integer in invariant culture, with an optional sign;
        /// otherwise, or on null, an ArgumentException is thrown. Example: " 042 " becomes "42",
        /// "-3" stays "-3", and "4a" throws. Callers that have a try block turn that exception into
        /// a 0 result, and callers without one let it reach their caller.
        /// </summary>
        private static string ToSqlId(string id)
        {
            long n;
            if (id == null || !long.TryParse(id.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                throw new ArgumentException("id");
            // Re-formatting the parsed value, rather than returning the input, means the SQL
            // fragment holds only digits and an optional leading minus sign.
            return n.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Validates a comma-separated id list for an IN (...) clause by running each piece through
        /// ToSqlId and joining the results again. Example: "3, 7,09" becomes "3,7,9". Split keeps
        /// empty pieces, so an empty string, a doubled comma or a trailing comma produces an empty
        /// piece and throws ArgumentException; an empty IN list is never built.
        /// </summary>
        private static string ToSqlIdList(string ids)
        {
            if (ids == null)
                throw new ArgumentException("ids");
            List<string> list = new List<string>();
            foreach (string part in ids.Split(','))
                list.Add(ToSqlId(part));
            return string.Join(",", list);
        }

        #region 拖欠费服务器用户管理

        /// <summary>
        /// 续费
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="month">续费月数</param>
        public int SetUserCardDate(string id, int month)
        {
            // Extends a user card's EndDate by a number of months inside a DBTran: it reads the
            // row, computes EndDate.AddMonths(month), writes it back and commits. It returns -1
            // when this completes, including when no row has that ID (nothing is updated), and 0
            // after any exception, which is rolled back. A negative month moves the date earlier.
            DBTran tran = null;
            DataTable dt = null;
            string strSQL = "";
            DateTime dtNow = System.DateTime.Now;
            try
            {
                tran = new DBTran();

                // SELECT * is used only to read EndDate from the first matching row.
                strSQL = "SELECT * FROM Web_UserCard Where [ID] = " + ToSqlId(id) + "";
                dt = tran.GetTable(strSQL);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The extension starts from the stored end date, not from today; the initial
                    // Now value of dtNow is only kept when no row exists, and it is unused in that
                    // case. AddMonths clamps to the end of the month, so 31 January plus one month
                    // gives 28 or 29 February.
                    dtNow = Convert.ToDateTime(dt.Rows[0]["EndDate"]);
                    // The new date is concatenated using DateTime's default ToString, so its text
                    // follows the current culture's format.
                    strSQL = "UPDATE Web_UserCard SET EndDate = '" + dtNow.AddMonths(month) + "' WHERE [ID] = " + ToSqlId(id);

                    tran.ExecSql(strSQL);
                }

                tran.Commit();

                // -1 is this method's success code, not a row count.
                return -1;
            }
            catch
            {
                // An invalid id makes ToSqlId throw after tran already exists, so this rollback
                // runs and 0 is returned.
                tran.RollBack();
                return 0;
            }
        }
        #endregion

        #region 用户预存款管理

        /// <summary>
        /// 检索用户预存款记录
        /// </summary>
        /// <param name="uid">用户ID</param>
        public DataTable GetFrozenSearch(string uid)
        {
            // Lists deposit-log rows for one user, newest first. The log stores the user name
            // rather than the ID, so the join to Web_User by name lets an ID select the rows. uid
            // must be an integer string; otherwise ToSqlId throws to the caller, because this
            // method has no try block.
            string strSQL = "SELECT A.*, B.[Name] FROM (Web_FrozenLog A " +
                            " INNER JOIN Web_User B ON A.UserName = B.Name) WHERE B.ID = " + ToSqlId(uid) + " " +
                            " ORDER BY A.ID DESC ";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 设置用户预存款
        /// </summary>
        public int SetUserFrozen(FrozenLog src)
        {
            // Records a deposit change and applies it to the user as one transaction: the log
            // insert and the user update are passed together to ExcuteTransactionSql. Returns -1
            // on success and 0 on any exception.
            string strSQL = "";
            List<string> strSQLArray = new List<string>();
            try
            {
                strSQL = "INSERT INTO Web_FrozenLog( " +
                        " UserName, " +
                        " FrozenDeposit, " +
                        " [Score], " +
                        " [FrozenScore], " +
                        " [Price], " +
                        " [Causation] " +
                         " ) VALUES ( " +
                        " '" + utils.CheckStr(src.UserName) + "',  " +
                        " " + src.FrozenDeposit + ",  " +
                        " " + src.Score + ",  " +
                        " " + src.FrozenScore + ",  " +
                        " " + src.Price + ", " +
                        " '" + utils.CheckStr(src.Causation) + "' " +
                         " ) ";

                strSQLArray.Add(strSQL);

                // FrozenDeposit and FrozenScore are overwritten with the entity's values, not
                // added to, so src must carry the user's new totals. This row is matched by
                // src.Id, while the log row above is keyed by src.UserName.
                strSQL = "UPDATE Web_User SET " +
                            " FrozenDeposit = " + src.FrozenDeposit + ", " +
                            " FrozenScore   = " + src.FrozenScore + " " +
                            " WHERE [ID] = " + src.Id + " ";

                strSQLArray.Add(strSQL);

                DbHelper.ExcuteTransactionSql(strSQLArray);

                // -1 signals success, as in SetUserCardDate; callers must not read it as a row
                // count.
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region 用户积分管理

        /// <summary>
        /// 检索用户积分记录
        /// </summary>
        /// <param name="id">用户ID</param>
        /// <param name="Username">用户名</param>
        public DataTable GetUserScoreLog(Int64 id, string Username)
        {
            // Returns score-log rows newest first, joined to Web_User by name so that rows can be
            // selected by user ID. Username is read with .Length, so it must not be null; an empty
            // Username adds no name filter.
            string strSQL = "SELECT A.*  " +
                 " FROM (Web_UserScoreLog A " +
                 " INNER JOIN Web_User B ON A.Username = B.Name " +
                 ") WHERE 1 =1 {[ID]}";

            // The {[ID]} marker in the template is replaced by an ID clause, or removed when id is
            // -1. Example: id 12 yields "WHERE 1 =1 AND B.[ID] = 12".
            if (id != -1)
                strSQL = strSQL.Replace("{[ID]}", " AND B.[ID] = " + id + " ");
            else
                strSQL = strSQL.Replace("{[ID]}", "");

            if (Username.Length > 0)
                strSQL += " AND A.Username = '" + utils.CheckStr(Username) + "' ";

            strSQL += " ORDER BY A.[ID] DESC ";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 操作用户积分
        /// </summary>
        /// <param name="Username">用户名</param>
        /// <param name="IsOut">1支出 0获得</param>
        /// <param name="Sum">积分数量</param>
        /// <param name="OldScore">原始值</param>
        /// <param name="OperateType">操作类型</param>
        /// <param name="Description">操作描述</param>
        public int OperateUserScoreLog(string Username, int IsOut, int Sum, int OldScore, string OperateType, string Description)
        {
            // Changes a user's score and logs the change in one transaction, then returns whatever
            // UpdateUserGroupWithScore returns for that user. Any exception, including one from
            // that final call, makes the method return 0.
            string strSQL = "";
            List<string> strSQLArray = new List<string>();

            try
            {
                // IsOut equal to 1 subtracts and any other value adds. Example: IsOut 1 with Sum
                // 20 gives "Score = Score - 20", and IsOut 0 with Sum 20 gives "Score = Score +
                // 20". The user row is matched by name.
                strSQL = "UPDATE Web_User SET " +
                            " Score = Score" + (IsOut == 1 ? " - " : " + ") + Sum +
                            "  WHERE [Name] = '" + utils.CheckStr(Username) + "' ";

                strSQLArray.Add(strSQL);

                // OldScore is stored exactly as passed in and is not read from Web_User here, so
                // the caller must supply the score from before the change.
                strSQL = "INSERT INTO Web_UserScoreLog ( " +
                            " UserName, " +
                            " IsOut, " +
                            " OldScore, " +
                            " [Sum], " +
                            " OperateType, " +
                            " [Description] " +
                        " )VALUES( " +
                            " '" + utils.CheckStr(Username) + "', " +
                            "  " + IsOut + ", " +
                            "  " + OldScore + ", " +
                            "  " + Sum + ", " +
                            " '" + utils.CheckStr(OperateType) + "', " +
                            " '" + utils.CheckStr(Description) + "'  " +
                        " ) ";

                strSQLArray.Add(strSQL);

                // UpdateUserGroupWithScore is reached only if this transaction call returns
                // without throwing.
                DbHelper.ExcuteTransactionSql(strSQLArray);

                return this.UpdateUserGroupWithScore(Username);

            }
            catch
            {
                return 0;
            }

        }

        #endregion

        #region 公用店卡管理

        /// <summary>
        /// 检索所有店卡信息
        /// </summary>
        /// <param name="id">卡号ID</param>
        /// <param name="Number">卡号编号</param>
        /// <param name="AdminName">所属管理员</param>
        /// <param name="UserName">分配的用户</param>
        /// <param name="DispenseOrder">发放方式</param>
        /// <param name="DistributeStatus">是否分配</param>
        /// <param name="IsLock">是否锁定</param>
        /// <param name="StartDate">起始时间</param>
        /// <param name="EndDate">截止时间</param>
        public DataTable GetShopCardSearch(Int64 id, string Number, string AdminName, string UserName, 
            int DispenseOrder, int DistributeStatus, int IsLock, string StartDate, string EndDate) 
        {
            // Filtered search over shop cards, newest ID first. id, DispenseOrder,
            // DistributeStatus and IsLock use -1 for no filter. The text filters apply only when
            // non-empty, and Number, AdminName and UserName are substring LIKE matches. Every
            // string argument is read with .Length, so none may be null.
            string strSQL = "SELECT * FROM Web_ShopCard WHERE 1=1 ";

            if (id != -1)
                strSQL += " AND [ID] = " + id + " ";

            if (Number.Length > 0)
                strSQL += " AND [Number] LIKE '%" + utils.CheckStr(Number) + "%' ";

            if (AdminName.Length > 0)
                strSQL += " AND [AdminName] LIKE '%" + utils.CheckStr(AdminName) + "%' ";

            if (UserName.Length > 0)
                strSQL += " AND UserName LIKE '%" + utils.CheckStr(UserName) + "%' ";

            if (DispenseOrder != -1)
                strSQL += " AND DispenseOrder       = " + DispenseOrder + " ";

            if (DistributeStatus != -1)
                strSQL += " AND DistributeStatus = " + DistributeStatus + " ";

            if (IsLock != -1)
                strSQL += " AND IsLock = " + IsLock + " ";

            // DateDiff('d', StartDate, Date) >= 0 keeps cards whose Date falls on or after the
            // start day, and the EndDate clause mirrors it. Both bounds are therefore inclusive at
            // day granularity, so a card dated on the end day itself is kept.
            if (StartDate.Length > 0)
                strSQL += " AND DateDiff('d', '" + utils.CheckStr(StartDate) + "', Date) >= 0 ";

            if (EndDate.Length > 0)
                strSQL += " AND DateDiff('d', Date, '" + utils.CheckStr(EndDate) + "') >= 0 ";

            strSQL += " ORDER BY [ID] DESC ";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 检索某用户的某编号店卡信息
        /// </summary>
        /// <param name="id">卡号ID</param>
        /// <param name="UserName">分配的用户</param>
        public DataTable GetShopCardSearch(Int64 id, string UserName)
        {
            // Same table, filtered by exact ID and exact user name instead of substring matches;
            // -1 and an empty string skip each filter.
            string strSQL = "SELECT * FROM Web_ShopCard WHERE 1=1 ";

            if (id != -1)
                strSQL += " AND [ID] = " + id + " ";

            if (UserName.Length > 0)
                strSQL += " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            strSQL += " ORDER BY [ID] DESC ";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 检索某用户的全部点卡信息
        /// </summary>
        public DataTable GetShopCardSearch(string UserName)
        {
            // All cards carrying exactly this user name, newest first.
            string strSQL = "SELECT * FROM Web_ShopCard  WHERE UserName = '" + utils.CheckStr(UserName) + "' ";

            strSQL += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 锁定/解锁店卡
        /// </summary>
        /// <param name="ids">用,分割的ID数组</param>
        /// <param name="blnLock">操作码</param>
        public int LockShopCard(string ids, bool blnLock)
        {
            // Sets IsLock to 1 or 0 on every listed card and returns the number of rows updated. A
            // malformed id list makes ToSqlIdList throw, which is caught and reported as 0, the
            // same value as when none of the listed IDs exist.
            string strSQL = "";
            string strLock = "";

            try
            {
                if (blnLock)
                    strLock = "1";
                else
                    strLock = "0";

                strSQL = "UPDATE Web_ShopCard SET IsLock = " + strLock +
                            " WHERE [ID] IN (" + ToSqlIdList(ids) + ") ";

                // ExecuteNonQuery's count of updated rows is returned directly.
                return DbHelper.ExecuteNonQuery(strSQL);
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// 设置公共店卡的所属用户
        /// </summary>
        /// <param name="ids">用,分割的ID数组</param>
        /// <param name="uid">用户ID</param>
        public int SetShopCardToUser(string ids, string uid)
        {
            string strSQL = "";
            try
            {
                // Assigns only cards that are still undistributed and unlocked, and marks them
                // distributed in the same statement. Listed cards that are already assigned or
                // locked are left alone, so the returned count can be lower than the number of
                // IDs. The uid argument is written into the UserName column as text.
                strSQL = "UPDATE Web_ShopCard SET " +
                            "       UserName       = '" + utils.CheckStr(uid) + "', " +
                            "       DistributeStatus = 1 " +
                            " WHERE [ID] IN (" + ToSqlIdList(ids) + ") " +
                            "   AND DistributeStatus = 0 " +
                            "   AND IsLock = 0 ";

                return DbHelper.ExecuteNonQuery(strSQL);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 批量插入店卡信息
        /// </summary>
        /// <param name="CardList">店卡列表</param>
        public int InsertShopCard(List<string> CardList, ShopCard src)
        {
            // Creates one shop card per number in CardList and returns how many inserts succeeded.
            // Each row is its own statement, so a failure on one number is caught by the inner
            // catch, which skips that number; the loop continues and earlier rows stay inserted.
            int val = 0;
            string strSQL = "";

            RijndaelCipher iMyAES = new RijndaelCipher("");

            try
            {
                // GetMaxID is read once before the loop and stored as DispenseOrder for every card
                // in this batch, so all cards created by one call share that value.
                int maxid = this.GetMaxID("ShopCard");
                for (int i = 0; i < CardList.Count;i++ )
                {
                    try
                    {
                        string passkey = "";
                        string psd = "";
                        // The password is a random six-character string, upper-cased, then
                        // encrypted with a key made from the MD5 of the card's own number.
                        // Decrypting a stored password therefore needs that card's number to
                        // rebuild the key. The one cipher object is reused, with its Key replaced
                        // for each card.
                        psd = Genercard.RndString(6).ToUpper();
                        passkey = utils.MD5(utils.CheckStr(CardList[i]));
                        iMyAES.Key = passkey;
                        psd = iMyAES.Encrypt(psd);

                        // Price is written to both Price and CardPrise, so a new card starts with
                        // CardPrise equal to its price; DeleteShopCard treats a distributed card
                        // with CardPrise at or below zero as removable. src.EndDate is
                        // concatenated as-is inside quotes.
                        strSQL =  "INSERT INTO Web_ShopCard ( " +
                                "  [Number]        , " +
                                "  [Password]      , " +
                                "  [Price]         , " +
                                "  [CardPrise]     , " +
                                "  DispenseCount , " +
                                "  EndDate       , " +
                                "  DispenseOrder , " +
                                "  [AdminName]        " +
                                " ) VALUES ( " +
                                " '" + utils.CheckStr(CardList[i]) + "', " +
                                " '" + psd + "', " +
                                "  " + src.Price + ", " +
                                "  " + src.Price + ", " +
                                "  " + src.DispenseCount + ", " +
                                " '" + src.EndDate + "', " +
                                "  " + maxid + ", " +
                                " '" + utils.CheckStr(src.AdminName) + "' " +
                                "  )";

                        val += DbHelper.ExecuteNonQuery(strSQL);
                    }
                    catch
                    {
                    }

                }

                // val counts only rows whose insert returned without throwing. The outer catch
                // returns 0 and is reached when, for example, GetMaxID throws or CardList is null.
                return val;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 检查过期店卡
        /// </summary>
        /// <param name="id">卡号ID</param>
        /// <param name="Number">卡号编号</param>
        /// <param name="UserName">用户</param>
        public int CheckShopCardEndDate(string id, string Number, string UserName)
        {
            // Returns 0 if at least one card with EndDate later than now matches every supplied
            // criterion, and 1 if none does. Criteria that are blank after trimming are skipped,
            // so with all three blank the result only tells whether any unexpired card exists at
            // all. Null arguments throw on Trim and a non-numeric id throws from ToSqlId; neither
            // is caught here.
            string strSQL = "";
            DataTable dt = null;

            strSQL = "SELECT *   FROM Web_ShopCard  WHERE EndDate > NOW() ";

            if (id.Trim() != "")
                strSQL += " AND [ID] = " + ToSqlId(id) + " ";

            if (Number.Trim() != "")
                strSQL += " AND [Number] = '" + utils.CheckStr(Number.Trim()) + "' ";

            if (UserName.Trim() != "")
                strSQL += " AND UserName = '" + utils.CheckStr(UserName.Trim()) + "' ";

            dt = DbHelper.ExecuteDataTable(strSQL);

            if (dt != null && dt.Rows.Count > 0)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// 删除过期的公用店卡信息
        /// </summary>
        /// <param name="ids">用,分割的ID数组</param>
        public int DeleteShopCard(string ids)
        {
            // Deletes only those listed cards that are expired, were never distributed, or were
            // distributed and have CardPrise at or below zero. Other listed cards remain and are
            // not counted in the returned total. There is no try block, so a malformed id list
            // throws to the caller.
            string strSQL = "DELETE FROM Web_ShopCard " +
                            " WHERE [ID] IN (" + ToSqlIdList(ids) + ") " +
                            "   AND ( " +
                            "         EndDate < NOW() " +
                            "       OR DistributeStatus = 0 " +
                            "       OR (DistributeStatus <> 0 AND CardPrise <= 0) " +
                            "  )";

            return DbHelper.ExecuteNonQuery(strSQL);
        }

        #endregion

        #region 点卡管理

        /// <summary>
        /// 检索点卡
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="Number">点卡编号</param>
        /// <param name="AdminName">管理员</param>
        /// <param name="UserName">用户</param>
        /// <param name="DispenseOrder">配送方式</param>
        /// <param name="IsValidate">是否生效</param>
        /// <param name="SaleStatus">是否销售</param>
        /// <param name="IsSale">是否可售</param>
        /// <param name="RechargeStatus">是否充值</param>
        /// <param name="StartDate">起始时间</param>
        /// <param name="EndDate">截止时间</param>
        public DataTable GetCardSearch(Int64 id, string Number, string AdminName, string UserName, int DispenseOrder,
            int IsValidate, int SaleStatus, int IsSale,int RechargeStatus,string StartDate, string EndDate)
        {
            // Point-card search using the same conventions as the shop-card search: -1 skips each
            // integer filter, an empty string skips each text filter, text filters are substring
            // LIKE matches, and both date bounds are inclusive by day.
            string strSQL = "SELECT * FROM Web_Card WHERE 1=1 ";

            if (id != -1)
                strSQL += " AND [ID] = " + id + " ";

            if (Number.Length > 0)
                strSQL += " AND [Number] LIKE '%" + utils.CheckStr(Number) + "%' ";

            if (AdminName.Length > 0)
                strSQL += " AND [AdminName] LIKE '%" + utils.CheckStr(AdminName) + "%' ";

            if (UserName.Length > 0)
                strSQL += " AND UserName LIKE '%" + utils.CheckStr(UserName) + "%' ";

            if (DispenseOrder != -1)
                strSQL += " AND DispenseOrder = " + DispenseOrder + " ";

            if (IsValidate != -1)
                strSQL += " AND IsValidate = " + IsValidate + " ";

            if (SaleStatus != -1)
                strSQL += " AND SaleStatus = " + SaleStatus + " ";

            if (IsSale != -1)
                strSQL += " AND IsSale = " + IsSale + " ";

            if (RechargeStatus != -1)
                strSQL += " AND RechargeStatus = " + RechargeStatus + " ";

            if (StartDate.Length > 0)
                strSQL += " AND DateDiff('d', '" + utils.CheckStr(StartDate) + "', Date) >= 0 ";

            if (EndDate.Length > 0)
                strSQL += " AND DateDiff('d', Date, '" + utils.CheckStr(EndDate) + "') >= 0 ";

            strSQL += " ORDER BY [ID] DESC ";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 检索某用户的点卡
        /// </summary>
        /// <param name="UserName">用户名</param>
        public DataTable GetCardSearchByUserName(string UserName)
        {
            // Returns this user's cards together with every card whose SaleStatus is 0, whatever
            // user those carry, because the two conditions are joined by OR.
            string strSQL = "SELECT * FROM Web_Card  WHERE UserName = '" + utils.CheckStr(UserName) + "' " +
                            "    OR SaleStatus = 0 ";

            strSQL += " ORDER BY [ID] DESC ";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 检索点卡信息
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="Number">点卡编号</param>
        /// <param name="UserName">用户</param>
        public DataTable GetCardByName(Int64 id, string Number, string UserName)
        {
            // Number is used as a LIKE pattern with no % added here, so unlike GetCardSearch this
            // is not a substring search; UserName is an exact match.
            string strSQL = "SELECT * FROM Web_Card WHERE 1=1 ";

            if (id != -1)
                strSQL += " AND [ID] = " + id + " ";

            if (Number.Length > 0)
                strSQL += " AND [Number] LIKE '" + utils.CheckStr(Number) + "' ";

            if (UserName.Length > 0)
                strSQL += " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            strSQL += " ORDER BY [ID] DESC ";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 增加点卡
        /// </summary>
        /// <param name="CardList">点卡编号表</param>
        /// <param name="src">Entity</param>
        public int InsertPriceCard(List<string> CardList, Card src)
        {
            // Inserts one point card per number, each inside its own DBTran that is begun,
            // executed and committed, or rolled back if any step throws. The return value counts
            // inserts whose ExecSql completed.
            int val = 0;
            string strSQL = "";
            string psd = "";
            string passkey = "";

            RijndaelCipher iMyAES = new RijndaelCipher("");

            DBTran tran = null;

            try
            {
                // As with shop cards, the GetMaxID result is fetched once and stored as
                // DispenseOrder on every card of the batch.
                int maxid = this.GetMaxID("PriceCard");

                for (int i = 0; i < CardList.Count; i++)
                {
                    try
                    {
                        tran = new DBTran();

                        tran.BeginTran();

                        // Same password scheme as InsertShopCard: six random characters
                        // upper-cased, then encrypted under a key built from the MD5 of this
                        // card's number.
                        psd = Genercard.RndString(6).ToUpper();
                        passkey = utils.MD5(utils.CheckStr(CardList[i]));
                        iMyAES.Key = passkey;
                        psd = iMyAES.Encrypt(psd);

                        strSQL = "INSERT INTO Web_Card ( " +
                                "  [Number]              , " +
                                "  [Password]            , " +
                                "  [Price]               , " +
                                "  [AdminName]           , " +
                                "  EndDate             , " +
                                "  DispenseOrder       , " +
                                "  DispenseCount          " +
                                ") VALUES ( " +
                                " '" + utils.CheckStr(CardList[i]) + "', " +
                                " '" + psd + "', " +
                                "  " + src.Price + ", " +
                                " '" + utils.CheckStr(src.AdminName) + "', " +
                                " '" + src.EndDate + "', " +
                                "  " + maxid + ", " +
                                "  " + src.DispenseCount + "  )";

                        val += tran.ExecSql(strSQL);

                        tran.Commit();
                    }
                    catch
                    {
                        // Rolling back only this card's transaction leaves earlier committed cards
                        // in place; the next number gets a fresh DBTran.
                        tran.RollBack();
                    }

                }

                return val;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 分配点卡
        /// </summary>
        /// <param name="ids">用,分割的IDs数组</param>
        /// <param name="uid">用户ID</param>
        public int SetCardToUser(string ids, string uid)
        {
            string strSQL = "";
            try
            {
                // Assigns only unsold cards (SaleStatus 0) and marks them sold in the same
                // statement. Cards already sold are skipped, so the count returned may be lower
                // than the number of IDs given. Any exception, including one from a malformed
                // list, returns 0.
                strSQL = "UPDATE Web_Card SET " +
                            "       UserName   = '" + utils.CheckStr(uid) + "', " +
                            "       [SaleStatus] = 1 " +
                            " WHERE ID IN (" + ToSqlIdList(ids) + ") " +
                            "   AND SaleStatus = 0 ";

                return DbHelper.ExecuteNonQuery(strSQL);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 检查过期点卡
        /// </summary>
        /// <param name="id">卡号ID</param>
        /// <param name="Number">卡号编号</param>
        /// <param name="UserName">用户</param>
        public int CheckPriceCardEndDate(string id, string Number, string UserName)
        {
            // Same contract as CheckShopCardEndDate, but on Web_Card: 0 when at least one
            // unexpired card matches all non-blank criteria, and 1 otherwise.
            string strSQL = "";
            DataTable dt = null;

            strSQL = "SELECT * FROM Web_Card " +
                     "WHERE EndDate > NOW() ";

            if (id.Trim() != "")
                strSQL += " AND [ID] = " + ToSqlId(id) + " ";

            if (Number.Trim() != "")
                strSQL += " AND [Number] = '" + utils.CheckStr(Number.Trim()) + "' ";

            if (UserName.Trim() != "")
                strSQL += " AND [UserName] = '" + utils.CheckStr(UserName.Trim()) + "' ";

            dt = DbHelper.ExecuteDataTable(strSQL);

            if (dt != null && dt.Rows.Count > 0)
                return 0;
            else
                return 1;
        }

        /// <summary>
        /// 删除过期的点卡信息
        /// </summary>
        /// <param name="ids">用,分割的ID数组</param>
        public int DeletePriceCard(string ids)
        {
            // Removes listed cards only when they are expired, unsold, or both sold and recharged;
            // a sold card that is not recharged and not expired stays. Exceptions, including one
            // from a malformed id list, reach the caller.
            string strSQL = "DELETE FROM Web_Card " +
                            " WHERE ID IN (" + ToSqlIdList(ids) + ") " +
                            "   AND ( " +
                            "         EndDate < NOW() " +
                            "       OR SaleStatus = 0 " +
                            "       OR (SaleStatus = 1 AND RechargeStatus = 1) " +
                            "  )";

            return DbHelper.ExecuteNonQuery(strSQL);
        }

        #endregion

        #region 首页使用

        /// <summary>
        /// 获取前台注册用户总数
        /// </summary>
        public string GetUserCount()
        {
            string strSQL = "SELECT COUNT(*) FROM Web_User";

            // The count comes back as the string ExecuteString produces, not as a number.
            return DbHelper.ExecuteString(strSQL);
        }

        /// <summary>
        /// 获取当天注册的前台注册用户总数
        /// </summary>
        public string GetUserCountToday()
        {
            // A day difference of 0 counts users whose RegDate falls on the current calendar day,
            // at any time of day.
            string strSQL = "SELECT COUNT(*) FROM Web_User WHERE DATEDIFF('d',RegDate,NOW()) = 0";

            return DbHelper.ExecuteString(strSQL);
        }

        /// <summary>
        /// 获取未审核的留言总数
        /// </summary>
        public string GetUnpassGbookCount()
        {
            string strSQL = "SELECT COUNT(*) FROM Web_Gbook WHERE IsPass = 0";

            return DbHelper.ExecuteString(strSQL);
        }


        #endregion

        #region 用户登录管理
        /// <summary>
        /// 修改用户登录IP
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="IP">登录IP</param>
        public int UpdateUserLastIP(string UserName, string IP)
        {
            // The user is matched by name, and the number of rows updated is returned, so 0 means
            // no user has that name.
            string strSQL = "UPDATE Web_User SET LoginIP='" + utils.CheckStr(IP) + "' Where [Name]='" + utils.CheckStr(UserName) + "'";
            return DbHelper.ExecuteNonQuery(strSQL);
        }
        #endregion

        #region 用户资料字段管理

        /// <summary>
        /// 获取用户自定义字段列表
        /// </summary>
        public DataTable GetUserRegFields()
        {
            string strSQL = string.Empty;
            DataTable dt = new DataTable();
            strSQL = "SELECT * FROM Web_UserRegFields ORDER BY OrderID ASC";
            dt = DbHelper.ExecuteDataTable(strSQL);
            return dt;
        }

        /// <summary>
        /// 增加用户自定义字段
        /// </summary>
        /// <param name="info">用户自定义字段Entity</param>
        public int InsertNewUserRegFields(UserRegFields info)
        {
            // The keyword becomes "field_" followed by a random number from 0 to 99998, because
            // Next's upper bound is exclusive; the generator is seeded from the clock's Ticks cast
            // to int. The update method never changes this column, so the keyword is fixed once
            // the field is created.
            Random ro = new Random((int)DateTime.Now.Ticks);
            string strSQL = string.Empty;
            strSQL = "INSERT INTO Web_UserRegFields ( " +
               " FieldName, " +
               " keyword, " +
               " Description, " +
               " IsNeed, " +
               " InputType, " +
               " InputValue, " +
               " IsShow, " +
               " OrderID  " +
               ")VALUES( " +
               " '" + utils.CheckStr(info.FieldName) + "', " +
               " 'field_" + ro.Next(0, 99999) + "', " +
               " '" + utils.CheckStr(info.Description) + "', " +
               "  " + info.IsNeed + ", " +
               "  " + info.InputType + ", " +
               " '" + utils.CheckStr(info.InputValue) + "', " +
               " '" + info.IsShow + "', " +
               " '" + info.OrderID + "'  " +
               " ) ";

            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 修改用户自定义字段
        /// </summary>
        /// <param name="info">用户自定义字段Entity</param>
        public int UpdateNewUserRegFields(string id, UserRegFields info)
        {
            string strSQL = string.Empty;
            // Updates every editable column by ID. The keyword column is not in the list, so it
            // keeps the value generated at insert. id must be an integer string; otherwise ToSqlId
            // throws to the caller.
            strSQL = "UPDATE Web_UserRegFields SET " +
                " FieldName        = '" + utils.CheckStr(info.FieldName) + "', " +
                " Description    =  '" + utils.CheckStr(info.Description) + "', " +
                " IsNeed    =  '" + info.IsNeed + "', " +
                " InputType         = '" + info.InputType + "', " +
                " InputValue       =  '" + utils.CheckStr(info.InputValue) + "', " +
                " IsShow   =  '" + info.IsShow + "', " +
                " OrderID =  '" + info.OrderID + "'" +
                "  WHERE ID = " + ToSqlId(id) + " ";

            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 根据ID获得一条用户自定义字段记录
        /// </summary>
        public DataTable GetUserRegFieldById(string id)
        {
            string strSQL = string.Empty;
            // Returns the field's row, or an empty table when no field has that ID.
            strSQL = "SELECT * FROM Web_UserRegFields WHERE id = " + ToSqlId(id);
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 删除用户自定义资料字段
        /// </summary>
        /// <param name="ids">用户自定义资料字段ID，用,分割</param>
        public int DeleteUserFields(string ids)
        {
            string strSQL = string.Empty;
            // Deletes all listed fields in one statement and returns the number removed.
            strSQL = "DELETE FROM Web_UserRegFields WHERE id IN (" + ToSqlIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        #endregion

        #region 客服及商家之间留言管理

        /// <summary>
        /// 获取所有客户留言（客服留言）
        /// </summary>
        public DataTable GetTelRecord()
        {
            // All customer message rows, newest date first.
            string strSQL = "SELECT * FROM Web_TelRecord  ORDER BY date DESC";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 查询所有客户留言
        /// </summary>
        /// <param name="TelUser">客户名 模糊查询</param>
        /// <param name="Telephone">联系电话</param>
        /// <param name="StartDate">起始时间</param>
        /// <param name="EndDate">截止时间</param>
        /// <param name="TelTitle">主题</param>
        /// <param name="TelDealStatus">处理状态</param>
        public DataTable GetTelRecordSearch(string TelUser, string Telephone, string StartDate, string EndDate,
                                string TelTitle, string TelDealStatus)
        {
            // Builds a message search from optional filters. An empty string skips each text or
            // date filter, and a TelDealStatus of "4" skips the status filter; any other status
            // value must be an integer string or ToSqlId throws. Arguments are compared with "",
            // so null is not treated as empty.
            string strSQL = "SELECT * FROM Web_Telrecord WHERE 1=1";
            if (TelTitle != "")
                strSQL = strSQL + " AND [TelTitle] LIKE '%" + utils.CheckStr(TelTitle) + "%'";
            if (TelDealStatus != "4")
                strSQL = strSQL + " AND DealStatus = " + ToSqlId(TelDealStatus);
            if (TelUser != "")
                strSQL = strSQL + " AND TelUser LIKE '%" + utils.CheckStr(TelUser) + "%'";
            if (Telephone != "")
                strSQL = strSQL + " AND Telephone LIKE '%" + utils.CheckStr(Telephone) + "%'";
            if (StartDate != "")
                strSQL = strSQL + " AND DATEDIFF('d',date,'" + utils.CheckStr(StartDate) + "') <= 0";
            if (EndDate != "")
                strSQL = strSQL + " AND DATEDIFF('d',date,'" + utils.CheckStr(EndDate) + "') >= 0";
            strSQL += " ORDER BY date DESC";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 增加客户留言
        /// </summary>
        /// <param name="info">留言实体</param>
        public int InsertTelephoneRecord(TelRecord info)
        {
            // Date and DealStatus are concatenated in their default string form inside quotes,
            // while the other text fields go through CheckStr. UserName is not part of this
            // insert.
            string strSQL = "INSERT INTO Web_TelRecord (TelTitle, TelUser, [Content], Telephone, [Date],ListenUser,[Remark],[DealStatus]) VALUES ('" +
                    utils.CheckStr(info.TelTitle) + "','" + utils.CheckStr(info.TelUser) + "','" + utils.CheckStr(info.Content) + "','" + utils.CheckStr(info.Telephone) + "','" + info.Date + "','" + utils.CheckStr(info.ListenUser) + "','" + utils.CheckStr(info.Remark) + "','" + info.DealStatus + "')";
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 修改客户留言
        /// </summary>
        /// <param name="info">留言实体</param>
        /// <param name="id">ID</param>
        public int EditTelephoneRecord(TelRecord info, string id)
        {
            // Updates every column except Date by ID, including UserName, which the insert does
            // not set.
            string strSQL = "UPDATE Web_TelRecord SET TelTitle = '" + utils.CheckStr(info.TelTitle) +
                 "', TelUser = '" + utils.CheckStr(info.TelUser) + "',[Content] = '" + utils.CheckStr(info.Content) + "', [Telephone] = '" + utils.CheckStr(info.Telephone) +
                 "',ListenUser = '" + utils.CheckStr(info.ListenUser) + "',[Remark] = '" + utils.CheckStr(info.Remark) + "',DealStatus = '" + info.DealStatus +
                 "',UserName = '" + utils.CheckStr(info.UserName) + "' WHERE id = " + ToSqlId(id);
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 根据ID获取一条客户留言
        /// </summary>
        /// <param name="id">ID</param>
        public DataTable GetTelephoneRecordById(string id)
        {
            // Single message by ID; an empty table means there is none.
            string strSQL = "SELECT * FROM Web_TelRecord WHERE [id] = " + ToSqlId(id);
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 删除客户留言 
        /// </summary>
        /// <param name="ids">客户留言ID，用,分割</param>
        public int DeleteTelephoneRecor(string ids)
        {
            // Deletes every listed message in one statement and returns the number of rows
            // removed.
            string strSQL = "DELETE FROM Web_TelRecord WHERE [id] IN (" + ToSqlIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSQL);
        }
        #endregion

        #region 邮件订阅管理


        /// <summary>
        /// 取邮件订阅列表
        /// </summary>
        public DataTable GetSubscription()
        {
            // Joins each subscription to its category and to the Web_Menu entry whose Code equals
            // the subscription's Status within menu category SubscriptionStatus, giving
            // Categoryname and confirmstatus columns, with '' in place of a missing category name.
            // The WHERE clause tests d.MenuCategoryCode, so a subscription whose Status has no
            // such menu entry is left out of the results.
            string strSQL = "SELECT p.*,IIF(ISNULL(c.[name]),'',c.[name]) AS Categoryname ,IIF(ISNULL(d.[Name]),'',d.[Name]) AS confirmstatus " +
                            "FROM (Web_Subscription p " +
                            "\tLEFT JOIN Web_SubscriptionCategory c ON c.[id] =p.Subscriptioncategoryid) " +
                            "LEFT JOIN Web_Menu d " +
                            "\tON d.[Code] =p.Status " +
                            "WHERE d.MenuCategoryCode='SubscriptionStatus' " +
                            "ORDER BY p.[id] DESC";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 根据ID取邮件订阅记录
        /// </summary>
        public DataTable GetSubscriptionByID(string id)
        {
            // Same joined shape as GetSubscription, limited to the listed IDs, so id may hold one
            // ID or a comma-separated list.
            string strSQL = "SELECT p.*,IIF(ISNULL(c.[name]),'',c.[name]) AS Categoryname ,IIF(ISNULL(d.[Name]),'',d.[Name]) AS confirmstatus " +
                        "FROM (Web_Subscription p LEFT JOIN Web_SubscriptionCategory c" +
            "       ON c.[id]=p.Subscriptioncategoryid) LEFT JOIN Web_Menu d " +
            "\t      ON d.[Code]=p.Status WHERE p.id IN(" + ToSqlIdList(id) + ") AND d.MenuCategoryCode='SubscriptionStatus' " +
            "ORDER BY p.id DESC";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 增加邮件订阅
        /// </summary>
        /// <param name="info">邮件订阅Entity</param>
        public int InsertSubscription(Subscription info)
        {
            // Date and SubscriptionCategoryID are concatenated in their default string form inside
            // quotes, while Email, Status and UserName go through CheckStr.
            string strSQL = "INSERT INTO Web_Subscription([Email], [Date], SubscriptionCategoryID, [Status], UserName) VALUES ('"
                 + utils.CheckStr(info.Email) + "','" + info.Date + "','" + info.SubscriptionCategoryID + "','" + utils.CheckStr(info.Status) + "','" + utils.CheckStr(info.UserName) + "')";
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 删除邮件订阅记录
        /// </summary>
        /// <param name="ids">邮件订阅记录ID，用,分割</param>
        public int DeleteSubscription(string ids)
        {
            // Deletes all listed subscriptions and returns the number removed.
            string strSQL = "DELETE FROM web_Subscription WHERE [id] IN(" + ToSqlIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 查询邮件订阅
        /// </summary>
        /// <param name="email">邮箱</param>
        /// <param name="username">用户名 模糊查询</param>
        /// <param name="ddlcategoryid">订阅类型</param>
        /// <param name="ddlstatus">订阅状态</param>
        public DataTable GetSubscriptionSearch(string email, string username, string ddlcategoryid, string ddlstatus)
        {
            // Starts from the same joined query as GetSubscription and appends filters. An empty
            // email or username skips that substring match, a ddlcategoryid of "0" skips the
            // category filter, and a ddlstatus of "5" skips the status filter. A category value
            // other than "0" must be an integer string or ToSqlId throws.
            string strSQL = "SELECT p.*,IIF(ISNULL(c.[name]),'',c.[name]) AS Categoryname ,IIF(ISNULL(d.[Name]),'',d.[Name]) AS confirmstatus " +
                            "FROM (Web_Subscription p " +
                            "\tLEFT JOIN Web_SubscriptionCategory c ON c.id=p.Subscriptioncategoryid) " +
                            "LEFT JOIN Web_Menu d " +
                            "\tON d.[Code]=p.[Status] WHERE d.MenuCategoryCode='SubscriptionStatus' " +
                            " ";
            if (email != "")
            {
                strSQL = strSQL + " AND p.[email] like '%" + utils.CheckStr(email) + "%'";
            }
            if (username != "")
            {
                strSQL = strSQL + " AND p.username like '%" + utils.CheckStr(username) + "%'";
            }
            if (ddlcategoryid != "0")
            {
                strSQL = strSQL + " AND p.Subscriptioncategoryid=" + ToSqlId(ddlcategoryid);
            }
            if (ddlstatus != "5")
            {
                strSQL = strSQL + " AND p.status='" + utils.CheckStr(ddlstatus) + "'";
            }
            strSQL += " ORDER BY p.id desc ";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 批量修改邮件订阅状态
        /// </summary>
        /// <param name="ids">邮件订阅记录ID，用,分割</param>
        /// <param name="status">订阅状态</param>
        public int UpdateSubscriptionStatus(string ids, string status)
        {
            // Writes the same Status text to every listed subscription and returns the number of
            // rows updated.
            string strSQL = "UPDATE Web_Subscription SET [Status] = '" + utils.CheckStr(status) + "' WHERE [id] IN (" + ToSqlIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 根据邮件订阅Entity查询记录
        /// </summary>
        /// <param name="info">邮件订阅Entity</param>
        public DataTable GetSubscriptionByInfo(Subscription info)
        {
            // Finds subscriptions with exactly this email in this category; an empty table means
            // the pair is not stored. SubscriptionCategoryID is concatenated without quotes.
            string strSQL = "SELECT * FROM Web_Subscription WHERE Email = '" + utils.CheckStr(info.Email) +
                            "' AND SubscriptionCategoryID = " + info.SubscriptionCategoryID;
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 根据订阅分类ID获取订阅列表
        /// </summary>
        /// <param name="groupid">订阅分类ID</param>
        public DataTable GetSubscriptonByGroupID(string groupid)
        {
            // groupid may hold several category IDs separated by commas; each must be an integer.
            string strSQL = "SELECT * FROM Web_Subscription WHERE SubscriptionCategoryID IN( " + ToSqlIdList(groupid) + ")";
            return DbHelper.ExecuteDataTable(strSQL);
        }
        #endregion

        #region 购物车管理
        /// <summary>
        /// 直接购买加入购物车
        /// </summary>
        /// <param name="id">SKUID</param>
        /// <param name="guid">唯一ID</param>
        /// <param name="count">数量</param>
        /// <param name="username">操作者用户名</param>
        /// <param name="prop">操作者用户属性</param>
        /// <param name="propname">用户属性名称</param>
        /// <param name="isfitting">是否是配件</param>
        /// <param name="fittingproductid">配件商品ID</param>
        /// <param name="ispresent">是否是赠品</param>
        /// <param name="isscore">是否是积分兑换</param>
        public int InsertCartById(string id, string guid, string count, string username, string prop, string propname,
                                     string isfitting, string fittingproductid, string ispresent, string isscore)
        {
            // Passes an empty trueprice to the eleven-argument overload and returns its result.
            return InsertCartById(id, guid, count, username, prop, propname,
                                     isfitting, fittingproductid, ispresent, isscore, "");
        }

        /// <summary>
        /// 直接购买加入购物车
        /// </summary>
        /// <param name="id">SKUID</param>
        /// <param name="guid">唯一ID</param>
        /// <param name="count">数量</param>
        /// <param name="username">操作者用户名</param>
        /// <param name="prop">操作者用户属性</param>
        /// <param name="propname">用户属性名称</param>
        /// <param name="isfitting">是否是配件</param>
        /// <param name="fittingproductid">配件商品ID</param>
        /// <param name="ispresent">是否是赠品</param>
        /// <param name="isscore">是否是积分兑换</param>
        /// <param name="trueprice">真实价格</param>
        public int InsertCartById(string id, string guid, string count, string username, string prop, string propname,
                                     string isfitting, string fittingproductid, string ispresent, string isscore,string trueprice)
        {
            // Forwards all arguments, plus "0" as a twelfth argument, to another overload and
            // returns its result.
            return InsertCartById(id, guid, count, username, prop, propname,
                                     isfitting, fittingproductid, ispresent, isscore, trueprice,"0");
        }
        #endregion
    }
}
