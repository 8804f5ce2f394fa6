/*
 * Builds SQL Server statements as strings for guestbook messages, user coupon cards, user
 * addresses, balance freezes, score changes, merchant top-up cards and online shopping cards, and
 * runs them through DbHelper or a DBTran transaction. Each search method starts from a "WHERE 1=1"
 * base and appends one "AND" clause per filter that is set; -1 or an empty string switches a
 * filter off. The paging methods share one template that is filled with a condition string.
 * Comma-joined ID lists pass through FilterIdList before they reach an IN clause. Write methods
 * report success as -1 or as an affected-row count, and many of them turn any exception into 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// 类-SqlServer
    /// 此类接口默认实现为Sqlserver
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// 只保留ID组合字符串中的数字、逗号和空格
        /// </summary>
        /// <param name="ids">以逗号连接的ID</param>
        private static string FilterIdList(string ids)
        {
            // A null list yields an empty string, so callers get text back instead of an exception
            // from the loop.
            if (ids == null)
                return "";

            // Builds the result one character at a time so that the original order of the kept
            // characters stays the same.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char ch in ids)
            {
                // Characters that are not allowed are dropped, not treated as separators, so the
                // digits on either side join up: "12, 7;x9" becomes "12, 79". This matters for any
                // caller that splits on something other than commas.
                if ((ch >= '0' && ch <= '9') || ch == ',' || ch == ' ')
                    sb.Append(ch);
            }
            // The result is placed directly inside "IN (...)" or after "ID =" by the callers
            // below, so its shape decides the shape of the statement.
            return sb.ToString();
        }

        #region 用户留言
        /// <summary>
        /// 留言搜索
        /// 返回：留言列表,失败：null
        /// </summary>
        /// <param name="id">留言ID,-1为全部</param>
        /// <param name="Title">标题</param>
        /// <param name="MenuID">留言类型ID</param>
        /// <param name="UserName">用户名</param>
        /// <param name="IsRemark">是否已回复,-1不选择</param>
        /// <param name="IsPass">是否已审核,-1不选择</param>
        /// <param name="MinDate">最小留言时间</param>
        /// <param name="MaxDate">最大留言时间</param>
        public virtual DataTable GetGbookSearch(long id, string Title, string MenuID, string UserName, int IsRemark, int IsPass, string MinDate, string MaxDate)
        {
            // The query text grows by concatenation: the base SELECT first, then optional filters,
            // then ORDER BY. The ORDER BY must come last for the statement to be valid.
            string strSql = "";
            // The LEFT JOIN keeps messages whose MenuID has no menu row in the given category;
            // MenuName is then null. "1 = 1" lets every later filter begin with AND, whether or
            // not an earlier one was added.
            strSql = @"SELECT 
                            A.*, 
                            B.Name As MenuName
                        FROM 
                            Web_GBook A
                        LEFT JOIN Web_Menu B ON A.MenuID = B.Code
                            AND B.MenuCategoryCode = 'lylx'
                        WHERE 
                            1 = 1 ";

            // -1 means "any ID". Any other value, including 0, adds an exact match.
            if (id != -1)
                strSql = strSql + " AND A.ID = " + id + " ";

            // A non-empty title becomes a substring match, with % on both sides. An empty string
            // adds no filter.
            if (Title.Length > 0)
                strSql = strSql + " AND A.Title LIKE '%" + utils.CheckStr(Title) + "%' ";

            // The message type is matched exactly against MenuID, unlike the LIKE filters around
            // it.
            if (MenuID.Length > 0)
                strSql = strSql + " AND A.MenuID = '" + utils.CheckStr(MenuID) + "' ";

            if (UserName.Length > 0)
                strSql = strSql + " AND A.UserName LIKE '%" + utils.CheckStr(UserName) + "%' ";

            // IsRemark and IsPass use -1 as "do not filter". Other values, usually 0 or 1, are
            // inserted as numbers.
            if (IsRemark != -1)
                strSql = strSql + " AND A.IsRemark = " + IsRemark + " ";

            if (IsPass != -1)
                strSql = strSql + " AND A.IsPass = " + IsPass + " ";

            // DATEDIFF by DAY compares calendar days only. A MinDate of a given day keeps messages
            // from any time on that day or later.
            if (MinDate.Length > 0)
                strSql = strSql + " AND DATEDIFF(DAY, '" + utils.CheckStr(MinDate) + "', A.Date) >= 0 ";

            // The arguments run the other way here, so MaxDate includes the whole of its day. A
            // message at 23:59 on the MaxDate day still matches.
            if (MaxDate.Length > 0)
                strSql = strSql + " AND DATEDIFF(DAY, A.Date, '" + utils.CheckStr(MaxDate) + "') >= 0 ";

            // Newest rows come first, assuming IDs rise with insertion.
            strSql += " ORDER BY A.ID DESC ";

            // The string is run as-is. What happens on a database error depends on
            // DbHelper.ExecuteDataTable.
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 页面数据感应,根据用户名
        /// 类型：DataTable,成功：留言列表,失败：null
        /// </summary>
        /// <param name="UserName">用户名</param>
        public virtual DataTable GetGBookPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // The user-name condition is built once and later put into both the outer and inner
            // selects. An empty name gives an empty condition, so all messages are paged.
            string SQLString_Condition = string.Empty;

            if (UserName != "")
                SQLString_Condition += " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            string txtSql;
            // Paging skips the newest (pageIndex-1)*pageSize IDs and takes the next pageSize. For
            // pageIndex 3 and pageSize 10, the inner TOP 20 IDs are excluded and TOP 10 of the
            // rest are joined back to the full rows with their menu names. For pageIndex 1 the
            // inner TOP is 0, so nothing is excluded.
            txtSql = @"SELECT A.* , B.Name As MenuName
                            FROM Web_GBook A
                           LEFT JOIN Web_Menu B ON (A.MenuID = B.Code  AND B.MenuCategoryCode='lylx')
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" ID FROM Web_GBook 
                        WHERE 1=1  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize) + @" ID from Web_GBook 
                                    WHERE  1=1 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";
            // Closes the derived table. Joining on Id limits the full rows to the IDs picked for
            // the page.
            txtSql += " )  AS pageTable ON pageTable.Id=A.Id ";
            // Replace puts the condition into every "@Condition" marker. The skipped set and the
            // page set then use the same filter, which the NOT IN arithmetic needs to stay
            // consistent.
            txtSql = txtSql.Replace("@Condition", SQLString_Condition);//把条件字符串填充到SQL
            return DbHelper.ExecuteDataTable(txtSql);
        }

        /// <summary>
        /// 个人留言数,根据用户名
        /// 类型：int,成功：用户个人留言数,失败：0
        /// </summary>
        /// <param name="UserName">用户名</param>
        public virtual int GetGBookCountByUserName(string UserName)
        {

            // Counts with the same user-name rule as the paging query, so the count and the pages
            // describe the same set of rows. This lets callers work out the number of pages.
            string strSql = @"SELECT COUNT(Id) AS NUM
                            FROM Web_GBook 
                            WHERE 1 = 1 ";

            if (UserName != "")
                strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            // ExecuteString returns the scalar as text, and Convert.ToInt32 turns it into the
            // count.
            return Convert.ToInt32(DbHelper.ExecuteString(strSql));
        }

        /// <summary>
        /// 删除留言
        /// 类型：int,成功：-1,失败：0
        /// </summary>
        /// <param name="ids">以逗号连接的Id</param>
        public virtual int DeleteGBook(string ids)
        {
            // The single DELETE goes into a list because ExcuteTransactionSql takes a batch of
            // statements.
            string strSql = "";
            System.Collections.Generic.List<string> SqlList = new System.Collections.Generic.List<string>();

            try
            {
                // Only digits, commas and spaces from ids reach the IN list, through FilterIdList.
                strSql = "DELETE FROM Web_GBook Where ID IN (" + FilterIdList(ids) + ") ";
                SqlList.Add(strSql);

                DbHelper.ExcuteTransactionSql(SqlList);

                // -1 signals success, regardless of how many rows were deleted, even none.
                return -1;
            }
            catch
            {
                // Any exception from building or running the delete becomes 0. The exception
                // itself is not passed on.
                return 0;
            }
        }

        /// <summary>
        /// 管理员回复，一次只能添加一条
        /// 返回：影响的记录数
        /// </summary>
        /// <param name="id">回复ID</param>
        /// <param name="RemarkInfo">回复内容</param>
        public virtual int GBookRemark(long id, string RemarkInfo)
        {
            string strSql = "";

            // Replaces any earlier reply text, stamps RemarkDate with the database server's
            // current time and marks the message as replied. Only the one row with this id is
            // touched.
            strSql = @"UPDATE Web_GBook SET " +
                   "        Remark      = '" + utils.CheckStr(RemarkInfo) + "', " +
                   "        RemarkDate  = getdate(), " +
                   "        IsRemark    = 1 " +
                   " WHERE ID = " + id + " ";

            // Returns the affected-row count: 1 when the ID exists, 0 when it does not.
            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 设置留言审核状态
        /// 返回：影响的记录数
        /// </summary>
        /// <param name="blnFlag">是否审核通过</param>
        /// <param name="ids">审核ID组,以逗号分隔</param>
        public virtual int SetGBookIsPass(bool blnFlag, string ids)
        {
            string blnPassInt = "";
            string strSql = "";

            // Turns the flag into the literal 1 or 0 that is written into IsPass.
            if (blnFlag)
                blnPassInt = "1";
            else
                blnPassInt = "0";

            // Every ID in the filtered list gets the same pass state in one statement. The return
            // value is the number of rows changed.
            strSql = "UPDATE Web_Gbook Set IsPass = " + blnPassInt + " WHERE ID IN(" + FilterIdList(ids) + ") ";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion
        #region 用户优惠卡
        /// <summary>
        /// 查找用户优惠卡，有多个判断以 "AND" 进行判断，此为管理员功能
        /// 返回：成功记录集，失败Null
        /// </summary>
        /// <param name="id">优惠卡ID,-1为全部</param>
        /// <param name="Number">卡号</param>
        /// <param name="AdminName">操作员</param>
        /// <param name="UserName">用户名</param>
        /// <param name="DispenseOrder">派卡方式</param>
        /// <param name="DistributeStatus">派卡状态</param>
        /// <param name="IsLock">是否锁定</param>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        public virtual DataTable GetUserCardSearch(long id, string Number, string AdminName, string UserName, int DispenseOrder, int DistributeStatus, int IsLock, string StartDate, string EndDate)
        {
            // Admin search over all user cards. Each filter is joined with AND, and -1 or an empty
            // string leaves that filter out.
            string strSql = "SELECT * FROM Web_UserCard WHERE 1=1 ";

            if (id != -1)
                strSql = strSql + " AND ID = " + id + " ";

            // Card number, operator and user name are substring matches, so a partial number finds
            // every card that contains it.
            if (Number.Length > 0)
                strSql = strSql + " AND Number LIKE '%" + utils.CheckStr(Number) + "%' ";

            if (AdminName.Length > 0)
                strSql = strSql + " AND AdminName Like '%" + utils.CheckStr(AdminName) + "%' ";

            if (UserName.Length > 0)
                strSql = strSql + " AND UserName Like '%" + utils.CheckStr(UserName) + "%' ";

            // DispenseOrder, DistributeStatus and IsLock are exact numeric matches that are
            // skipped on -1.
            if (DispenseOrder != -1)
                strSql = strSql + " AND DispenseOrder       = " + DispenseOrder + " ";

            if (DistributeStatus != -1)
                strSql = strSql + " AND DistributeStatus = " + DistributeStatus + " ";

            if (IsLock != -1)
                strSql = strSql + " AND IsLock = " + IsLock + " ";

            // Start and end dates include their whole days, using the same DateDiff-by-day pattern
            // as the guestbook search.
            if (StartDate.Length > 0)
                strSql = strSql + " AND DateDiff(Day, '" + utils.CheckStr(StartDate) + "', Date) >= 0 ";

            if (EndDate.Length > 0)
                strSql = strSql + " AND DateDiff(Day, Date, '" + utils.CheckStr(EndDate) + "') >= 0 ";

            strSql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 查找用户优惠卡，此为UserCenter功能
        /// 返回：成功记录集，失败Null
        /// </summary>
        /// <param name="id">优惠卡ID,-1为全部</param>
        /// <param name="Number">卡号</param>
        /// <param name="UserName">用户名</param>
        public virtual DataTable GetUserCardSearch(long id, string Number, string UserName)
        {
            // User-center search: rows with IsDel other than 0 are always hidden, whatever the
            // other arguments are.
            string strSql = "SELECT * FROM Web_UserCard WHERE IsDel = 0 ";

            if (id != -1)
                strSql = strSql + " AND ID = " + id + " ";

            // LIKE without added wildcards works as an exact match unless Number itself contains
            // pattern characters such as % or _.
            if (Number.Length > 0)
                strSql = strSql + " AND Number LIKE '" + utils.CheckStr(Number) + "' ";

            // The user name is matched exactly here, while the admin overload uses a substring
            // match. No ORDER BY is added, so the row order is whatever the database returns.
            if (UserName.Length > 0)
                strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 冻结用户优惠卡
        /// 返回：影响的记录数，失败0
        /// </summary>
        /// <param name="ids">优惠卡ID组合，以逗号分隔</param>
        /// <param name="blnLock">是否锁定</param>
        public virtual int LockUserCard(string ids, bool blnLock)
        {
            string strSql = "";
            string lock_String = "";

            try
            {
                // Turns the lock flag into 1 or 0 for the IsLock column.
                if (blnLock)
                    lock_String = "1";
                else
                    lock_String = "0";

                // Locks or unlocks every listed card in one UPDATE and returns the number of rows
                // changed.
                strSql = "UPDATE Web_UserCard SET IsLock = " + lock_String + " WHERE ID IN (" + FilterIdList(ids) + ") ";

                return DbHelper.ExecuteNonQuery(strSql);
            }
            catch
            {
                // An exception is reported as 0, the same value as a valid list that matched no
                // rows.
                return 0;
            }
        }

        /// <summary>
        /// 派发用户优惠卡
        /// 返回：影响的记录数，用户已有优惠卡或失败返回0
        /// </summary>
        /// <param name="ids">优惠卡ID</param>
        /// <param name="uid">派发用户名</param>
        /// <param name="DistributeName">派发角色</param>
        public virtual int SetUserCardToUser(string ids, string uid, string DistributeName)
        {
            string SqlString = "";

            try
            {
                // A user who already holds any card row, locked, deleted or not, blocks the whole
                // hand-out.
                SqlString = "SELECT ID FROM Web_UserCard WHERE UserName = '" + utils.CheckStr(uid) + "' ";
                DataTable dt = DbHelper.ExecuteDataTable(SqlString);
                // Returns 0 early; the UPDATE below is never sent.
                if (dt.Rows.Count > 0)
                    return 0;

                // Only cards that are still undistributed (DistributeStatus 0) and unlocked are
                // assigned. Cards in ids that fail either test are silently left alone, so the
                // returned count can be smaller than the number of IDs.
                SqlString = @"UPDATE Web_UserCard SET " +
                      "        UserName       = '" + utils.CheckStr(uid) + "', " +
                      "        DistributeName = '" + utils.CheckStr(DistributeName) + "', " +
                      "        DistributeStatus = 1 " +
                      " WHERE ID IN (" + FilterIdList(ids) + ") " +
                      "    AND DistributeStatus = 0 " +
                      "    AND IsLock = 0 ";

                // The result is the number of cards actually assigned to the user.
                return DbHelper.ExecuteNonQuery(SqlString);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 添加用户优惠卡(批量)
        /// 返回：成功记录条数，失败0
        /// </summary>
        /// <param name="CardList">批量生成的优惠卡号列表</param>
        /// <param name="src">实体</param>
        public virtual int InsertUserCard(System.Collections.Generic.List<string> CardList, UserCard src)
        {
            // Counts how many INSERTs reported affected rows, so it equals the number of cards
            // stored.
            int iBatchReuslt = 0;
            string strSql = "";
            // One cipher object is reused for the whole batch; its Key is reset for each card
            // below.
            RijndaelCipher coder = new RijndaelCipher("");//生成加密类

            try
            {
                // Read once before the loop, so every card in this batch gets the same value in
                // its DispenseOrder column.
                int Id = GetMaxID("UserCard");

                // Cards are processed in list order, one INSERT each, without a surrounding
                // transaction. Earlier cards stay stored if a later one fails.
                for (int i = 0; i < CardList.Count; i++)
                {
                    try
                    {
                        string strCardKey = "";
                        string strCardPassword = "";

                        // Each card gets its own random six-character password, upper-cased before
                        // it is encrypted.
                        strCardPassword = Genercard.RndString(6).ToUpper();

                        //Rijndael算法
                        strCardKey = utils.MD5(utils.CheckStr(CardList[i]));//MD5的密钥

                        coder.Key = strCardKey;
                        // Only the encrypted form of the password is written to the table.
                        strCardPassword = coder.Encrypt(strCardPassword);

                        // Price, CardPrise, DispenseCount, EndDate and AdminName come from src and
                        // are the same for every card in the batch. The numeric values are written
                        // unquoted, and EndDate is written as the text its ToString produces.
                        strSql = "INSERT INTO Web_UserCard (" +
                                  "  Number        ," +
                                  "  Password      ," +
                                  "  Price         ," +
                                  "  CardPrise     ," +
                                  "  DispenseCount ," +
                                  "  EndDate       ," +
                                  "  DispenseOrder ," +
                                  "  AdminName        " +
                                  ") VALUES (" +
                                  "  '" + utils.CheckStr(CardList[i]) + "', " +
                                  "  '" + strCardPassword + "', " +
                                  "   " + src.Price + ", " +
                                  "   " + src.CardPrise + ", " +
                                  "   " + src.DispenseCount + ", " +
                                  "  '" + src.EndDate + "', " +
                                  "   " + Id + ", " +
                                  "  '" + utils.CheckStr(src.AdminName) + "' " +
                                  "  )";

                        // Adds the affected-row count of this INSERT. If the INSERT throws, the
                        // empty catch skips the card, and the total counts only the cards that
                        // succeeded.
                        iBatchReuslt += DbHelper.ExecuteNonQuery(strSql);
                    }
                    catch
                    { }
                }

                // For an empty CardList the loop never runs and the result is 0.
                return iBatchReuslt;
            }
            catch
            {
                // Reached only if something outside the per-card try throws, for example GetMaxID.
                // Nothing has been inserted at that point.
                return 0;
            }
        }
        #endregion
        #region 用户地址
        /// <summary>
        /// 用户地址列表
        /// 返回：地址列表，失败：Null
        /// </summary>
        /// <param name="UserName">用户名</param>
        public virtual DataTable GetUserAddressByName(string UserName)
        {
            // Returns every address of one user, newest first. There is no paging here; the paging
            // method below handles that.
            string strSql = "SELECT * FROM Web_UserAddress " +
                            " WHERE UserName = '" + utils.CheckStr(UserName) + "' " +
                            " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 页面数据感应,根据用户名
        /// 类型：DataTable,成功：用户地址列表,失败：null
        /// </summary>
        /// <param name="UserName">用户名</param>
        public virtual DataTable GetUserAddressPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // Same paging scheme as the guestbook: an optional exact user-name condition is put
            // into both the skip subquery and the page subquery.
            string SQLString_Condition = string.Empty;

            if (UserName != "")
                SQLString_Condition += " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            string txtSql;
            // For pageIndex 2 and pageSize 5, the newest 5 address IDs are skipped and the next 5
            // are returned. There is no menu join here, only the address columns.
            txtSql = @"SELECT A.* 
                            FROM Web_UserAddress A
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" ID FROM Web_UserAddress 
                        WHERE 1=1  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize) + @" ID from Web_UserAddress 
                                    WHERE  1=1 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";
            // Ends the derived table. Its IDs choose which full address rows are returned.
            txtSql += " )  AS pageTable ON pageTable.Id=A.Id ";
            // Fills both "@Condition" markers at once, so the skip and page sets use the same
            // filter.
            txtSql = txtSql.Replace("@Condition", SQLString_Condition);//把条件字符串填充到SQL
            return DbHelper.ExecuteDataTable(txtSql);
        }

        /// <summary>
        /// 个人地址数,根据用户名
        /// 类型：int,成功：用户个人地址数,失败：0
        /// </summary>
        /// <param name="UserName">用户名</param>
        public virtual int GetUserAddressCountByUserName(string UserName)
        {

            // The count uses the same filter as the paging method, so callers can work out the
            // page count from it.
            string strSql = @"SELECT COUNT(Id) AS NUM
                            FROM Web_UserAddress 
                            WHERE 1 = 1  ";

            if (UserName != "")
                strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            // Converts the scalar text returned by ExecuteString to an int.
            return Convert.ToInt32(DbHelper.ExecuteString(strSql));
        }
        #endregion
        #region 用户使用卡片时间修改
        /// <summary>
        /// 用户使用卡片时间修改
        /// 返回：成功-1，失败0
        /// </summary>
        /// <param name="id">优惠卡ID</param>
        /// <param name="month">增加（负数为减少）的月数</param>
        public virtual int SetUserCardDate(string id, int month)
        {
            // t starts as null and is created inside the try. The SELECT and UPDATE run in the
            // same DBTran, so the date that is read and the date that is written belong to one
            // transaction.
            DBTran t = null;
            DataTable dt = null;
            string strSql = "";
            // Starting value only; it is overwritten from the row before it is used.
            DateTime EndDate = DateTime.Now;

            try
            {
                t = new DBTran();

                // id is filtered to digits, commas and spaces and is then compared with "=", so it
                // is expected to hold one ID.
                strSql = "SELECT * FROM Web_UserCard Where ID = " + FilterIdList(id) + "";
                dt = t.GetTable(strSql);

                // If no card matches, no update is sent, but the transaction is still committed
                // and the method still returns -1.
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The new end date is the stored EndDate moved by month months. AddMonths
                    // clamps to the end of the month, so 31 January plus one month lands on the
                    // last day of February. A negative month moves the date back.
                    EndDate = Convert.ToDateTime(dt.Rows[0]["EndDate"]);
                    // The date is written as the text produced by DateTime's default ToString,
                    // inside quotes, for the database to parse.
                    strSql = "UPDATE Web_UserCard SET EndDate = '" + EndDate.AddMonths(month) + "' " +
                          " WHERE ID = " + FilterIdList(id);
                    t.ExecSql(strSql);
                }

                // The commit makes the read and the update final together.
                t.Commit();
                return -1;
            }
            catch
            {
                // Rolls back what the transaction did and reports 0.
                t.RollBack();
                return 0;
            }
        }
        #endregion
        #region 用户余额历史
        /// <summary>
        /// 余额历史搜索
        /// 返回：余额历史列表,失败：null
        /// </summary>
        /// <param name="uid">用户ID</param>
        public virtual DataTable GetFrozenSearch(string uid)
        {
            // Lists the freeze log of one user, newest first, linked through the user name.
            string strSql = "";

            // The INNER JOIN requires both that the log's UserName equals the user's Name and that
            // the user has the filtered ID. Logs that match no such user are left out, and B.Name
            // is added to each row.
            strSql = @"SELECT
                            A.*,
                            B.Name
                        FROM
                            Web_FrozenLog A
                        INNER JOIN Web_User B ON (A.UserName = B.Name AND B.ID = " + FilterIdList(uid) + @")
                        ORDER BY A.ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 设置用户积分冻结
        /// 返回：成功-1，失败0
        /// </summary>
        /// <param name="src">实体</param>
        public virtual int SetUserFrozen(FrozenLog src)
        {
            string strSql = "";
            System.Collections.Generic.List<string> SqlList = new System.Collections.Generic.List<string>();

            try
            {
                // The log row records the amounts and the reason for this freeze. It is queued
                // first and sent in the same batch as the user update.
                strSql = @"INSERT INTO Web_FrozenLog(" +
                         "  UserName," +
                         "  FrozenDeposit," +
                         "  Score," +
                         "  FrozenScore," +
                         "  Price," +
                         "  Causation" +
                         ") VALUES (" +
                         "  '" + utils.CheckStr(src.UserName) + "', " +
                         "   " + src.FrozenDeposit + ", " +
                         "   " + src.Score + ", " +
                         "   " + src.FrozenScore + ", " +
                         "   " + src.Price + ", " +
                         "  '" + utils.CheckStr(src.Causation) + "' " +
                         " ) ";

                SqlList.Add(strSql);

                // Overwrites the user's FrozenDeposit and FrozenScore with the values from src; it
                // does not add them. The row is chosen by src.Id, while the log above uses
                // src.UserName.
                strSql = "UPDATE Web_User SET " +
                         "  FrozenDeposit = " + src.FrozenDeposit + ", " +
                         "  FrozenScore   = " + src.FrozenScore + "  " +
                         "  WHERE ID = " + src.Id + " ";

                SqlList.Add(strSql);

                // Both statements go to ExcuteTransactionSql together, so the log insert and the
                // user update are submitted as one batch.
                DbHelper.ExcuteTransactionSql(SqlList);

                // -1 signals success. Any exception, including one from the transaction, returns 0
                // through the catch.
                return -1;
            }
            catch
            {
                // Callers cannot tell a failure before the database call from one inside it; both
                // give 0.
                return 0;
            }
        }
        #endregion
        #region 用户积分管理
        /// <summary>
        /// 用户积分搜索
        /// 返回：积分管理列表,失败：null
        /// </summary>
        /// <param name="id">用户ID,-1为全部</param>
        /// <param name="Username">用户名</param>
        public virtual DataTable GetUserScoreLog(long id, string Username)
        {
            string strSql = "";

            // The {ID} marker sits inside the JOIN's ON clause, not in WHERE. Because the join is
            // INNER, a user ID there still limits the result to that user's logs.
            strSql = @"SELECT
                            A.*
                        FROM 
                            Web_UserScoreLog A
                        INNER JOIN Web_User B ON A.Username = B.Name {ID}
                        WHERE 1 =1 ";

            // With id -1 the marker is removed and logs of every user with a matching name are
            // returned. Otherwise it becomes "AND B.ID = id".
            if (id != -1)
                strSql = strSql.Replace("{ID}", " AND B.ID = " + id + " ");
            else
                strSql = strSql.Replace("{ID}", "");

            // An optional exact user-name filter is applied to the log table itself.
            if (Username.Length > 0)
                strSql = strSql + " AND A.Username = '" + utils.CheckStr(Username) + "' ";

            // Newest log entries come first, assuming IDs rise with insertion.
            strSql += " ORDER BY A.ID DESC ";

            // Only the log columns (A.*) are returned; the joined user columns are not selected.
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 操作积分
        /// 返回：以操作成功记录数为准
        /// </summary>
        /// <param name="OldScore">原始积分</param>
        /// <param name="IsOut">是否减少，0为增加，1为减少</param>
        /// <param name="Sum">增加/减少数量</param>
        /// <param name="Username">操作用户名</param>
        /// <param name="OperateType">操作类型</param>
        /// <param name="Description">操作描述</param>
        public virtual int OperateUserScoreLog(string Username, int IsOut, int Sum, int OldScore, string OperateType, string Description)
        {
            string strSql = "";
            System.Collections.Generic.List<string> SqlList = new System.Collections.Generic.List<string>();

            try
            {
                // IsOut equal to 1 subtracts and any other value adds. IsOut 1 with Sum 5 gives
                // "Score = Score - 5". The change is made relative to the stored Score, not to
                // OldScore.
                strSql = "UPDATE Web_User SET " +
                          "  Score = Score" + (IsOut == 1 ? " - " : " + ") +
                          Sum +
                          "  WHERE Name = '" + utils.CheckStr(Username) + "' ";
                SqlList.Add(strSql);

                // The log keeps OldScore as passed by the caller, together with the direction, the
                // amount, the type and the description.
                strSql = "INSERT INTO Web_UserScoreLog (" +
                         "  UserName," +
                         "  IsOut," +
                         "  OldScore," +
                         "  Sum," +
                         "  OperateType," +
                         "  Description" +
                         ")" +
                         "VALUES(" +
                         "  '" + utils.CheckStr(Username) + "', " +
                         "   " + IsOut + ", " +
                         "   " + OldScore + ", " +
                         "   " + Sum + ", " +
                         "  '" + utils.CheckStr(OperateType) + "'," +
                         "  '" + utils.CheckStr(Description) + "'" +
                         "   ) ";

                SqlList.Add(strSql);

                // The score update and the log insert are sent as one batch; the update is first
                // in the list.
                DbHelper.ExcuteTransactionSql(SqlList);
                // After the batch, the user's group is recalculated from the new score. The result
                // of UpdateUserGroupWithScore becomes this method's return value.
                return UpdateUserGroupWithScore(Username);
            }
            catch
            {
                // Any exception, from the batch or from the group update, returns 0.
                return 0;
            }
        }
        #endregion

        #region 商家充值卡
        /// <summary>
        /// 商家充值卡
        /// 返回：成功记录集，失败Null
        /// </summary>
        /// <param name="id">商家充值卡ID,-1为全部</param>
        /// <param name="Number">卡号</param>
        /// <param name="AdminName">操作员</param>
        /// <param name="UserName">用户名</param>
        /// <param name="DispenseOrder">派卡方式</param>
        /// <param name="DistributeStatus">派卡状态</param>
        /// <param name="IsLock">是否锁定</param>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        public virtual DataTable GetShopCardSearch(long id, string Number, string AdminName, string UserName, int DispenseOrder, int DistributeStatus, int IsLock, string StartDate, string EndDate)
        {
            // Admin search over merchant top-up cards. It uses the same filter rules as the
            // user-card search: substring text fields, -1 to switch off numeric filters, and
            // whole-day date bounds.
            string strSql = "SELECT * FROM Web_ShopCard WHERE 1=1 ";

            if (id != -1)
                strSql = strSql + " AND ID = " + id + " ";

            if (Number.Length > 0)
                strSql = strSql + " AND Number LIKE '%" + utils.CheckStr(Number) + "%' ";

            if (AdminName.Length > 0)
                strSql = strSql + " AND AdminName LIKE '%" + utils.CheckStr(AdminName) + "%' ";

            if (UserName.Length > 0)
                strSql = strSql + " AND UserName LIKE '%" + utils.CheckStr(UserName) + "%' ";

            // DispenseOrder, DistributeStatus and IsLock are added only when they are not -1.
            if (DispenseOrder != -1)
                strSql = strSql + " AND DispenseOrder       = " + DispenseOrder + " ";

            if (DistributeStatus != -1)
                strSql = strSql + " AND DistributeStatus = " + DistributeStatus + " ";

            if (IsLock != -1)
                strSql = strSql + " AND IsLock = " + IsLock + " ";

            // The date bounds include the whole day at each end, as in the other searches.
            if (StartDate.Length > 0)
                strSql = strSql + " AND DateDiff(Day, '" + utils.CheckStr(StartDate) + "', Date) >= 0 ";

            if (EndDate.Length > 0)
                strSql = strSql + " AND DateDiff(Day, Date, '" + utils.CheckStr(EndDate) + "') >= 0 ";

            strSql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }


        /// <summary>
        /// Pages a user's merchant cards with the same skip-then-take scheme. An empty user name
        /// pages every card.
        /// </summary>
        public virtual DataTable GetShopCardPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // The condition is empty unless a user name is given. It is put into both subqueries
            // through the marker.
            string SQLString_Condition = string.Empty;

            if (UserName != "")
                SQLString_Condition += " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            string txtSql;
            // For pageIndex 1 the inner TOP 0 excludes nothing and the newest pageSize cards are
            // taken.
            txtSql = @"SELECT A.* 
                            FROM Web_ShopCard A
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" ID FROM Web_ShopCard 
                        WHERE 1=1  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize) + @" ID from Web_ShopCard 
                                    WHERE  1=1 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";
            // Closes the derived table that chooses the page's IDs.
            txtSql += " )  AS pageTable ON pageTable.Id=A.Id ";
            // Both markers are replaced in one call, so both subqueries use the same filter.
            txtSql = txtSql.Replace("@Condition", SQLString_Condition);//把条件字符串填充到SQL
            return DbHelper.ExecuteDataTable(txtSql);
        }

        /// <summary>
        /// 个人充值卡数,根据用户名
        /// 类型：int,成功：用户个人充值卡数,失败：0
        /// </summary>
        /// <param name="UserName">用户名</param>
        public virtual int GetShopCardCountByUserName(string UserName)
        {

            // Counts with the same user-name rule as GetShopCardPageByUserName, to support page
            // counts.
            string strSql = @"SELECT COUNT(Id) AS NUM
                            FROM Web_ShopCard 
                            WHERE 1 = 1 ";

            if (UserName != "")
                strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            // The scalar text is converted to an int.
            return Convert.ToInt32(DbHelper.ExecuteString(strSql));
        }
        /// <summary>
        /// 查找商家充值卡，此为UserCenter功能
        /// 返回：成功记录集，失败Null
        /// </summary>
        /// <param name="id">商家充值卡ID,-1为全部</param>
        /// <param name="UserName">用户名</param>
        public virtual DataTable GetShopCardSearch(long id, string UserName)
        {
            // Like the admin search, but the user name is matched exactly. id -1 returns the
            // user's cards, or every card when the name is empty too.
            string strSql = "SELECT * FROM Web_ShopCard WHERE 1=1 ";

            if (id != -1)
                strSql = strSql + " AND ID = " + id + " ";

            if (UserName.Length > 0)
                strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            strSql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 查找商家充值卡
        /// 返回：成功记录集，失败Null
        /// </summary>
        /// <param name="UserName">用户名</param>
        public virtual DataTable GetShopCardSearch(string UserName)
        {
            // Returns only cards whose UserName equals the given name exactly, newest first.
            string strSql = "SELECT * FROM Web_ShopCard " +
                            " WHERE UserName = '" + utils.CheckStr(UserName) + "' ";

            strSql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 冻结商家充值卡
        /// 返回：影响的记录数，失败0
        /// </summary>
        /// <param name="ids">商家充值卡ID组合，以逗号分隔</param>
        /// <param name="blnLock">是否锁定</param>
        public virtual int LockShopCard(string ids, bool blnLock)
        {
            string strSql = "";
            string lock_String = "";

            try
            {
                // Turns the flag into 1 or 0 for IsLock.
                if (blnLock)
                    lock_String = "1";
                else
                    lock_String = "0";

                // One UPDATE for every listed card; it returns the number of rows changed.
                strSql = "UPDATE Web_ShopCard SET IsLock = " + lock_String + " WHERE ID IN (" + FilterIdList(ids) + ") ";

                return DbHelper.ExecuteNonQuery(strSql);
            }
            catch
            {
                // Exceptions are reported as 0, the same as when no rows match.
                return 0;
            }
        }

        /// <summary>
        /// 派发商家充值卡
        /// 返回：影响的记录数，失败0
        /// </summary>
        /// <param name="ids">商家充值卡ID组合，以逗号分隔</param>
        /// <param name="uid">派发用户名</param>
        public virtual int SetShopCardToUser(string ids, string uid)
        {
            string strSql = "";

            try
            {
                // Assigns only cards that are undistributed and unlocked. Unlike the user-card
                // version, this one does not first check whether the user already holds a card.
                // The count returned can be smaller than the number of IDs given.
                strSql = @"UPDATE Web_ShopCard SET " +
                         "        UserName       = '" + utils.CheckStr(uid) + "', " +
                         "        DistributeStatus = 1 " +
                         " WHERE ID IN (" + FilterIdList(ids) + ")" +
                         "    AND DistributeStatus = 0 " +
                         "    AND IsLock = 0 ";

                return DbHelper.ExecuteNonQuery(strSql);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 添加商家充值卡(批量)
        /// 返回：成功记录条数，失败0
        /// </summary>
        /// <param name="CardList">批量生成的商家充值卡卡号列表</param>
        /// <param name="src">实体</param>
        public virtual int InsertShopCard(System.Collections.Generic.List<string> CardList, ShopCard src)
        {
            // Counts the rows actually inserted across the batch.
            int iBatchReuslt = 0;
            string strSql = "";
            // One cipher object is used for the whole batch; its key changes for each card.
            RijndaelCipher coder = new RijndaelCipher("");//生成加密类

            try
            {
                // Read once, so every card in the batch shares the value written to DispenseOrder.
                int Id = GetMaxID("ShopCard");

                for (int i = 0; i < CardList.Count; i++)
                {
                    try
                    {
                        string strCardKey = "";
                        string strCardPassword = "";

                        // Each card gets its own random six-character upper-case password before
                        // it is encrypted.
                        strCardPassword = Genercard.RndString(6).ToUpper();

                        //Rijndael算法
                        strCardKey = utils.MD5(utils.CheckStr(CardList[i]));//MD5的密钥

                        coder.Key = strCardKey;
                        strCardPassword = coder.Encrypt(strCardPassword);

                        // Every row shares the amount, count, end date and operator taken from
                        // src. Only the number and the encrypted password differ from card to
                        // card.
                        strSql = "INSERT INTO Web_ShopCard (" +
                                  "  Number        ," +
                                  "  Password      ," +
                                  "  Price         ," +
                                  "  CardPrise     ," +
                                  "  DispenseCount ," +
                                  "  EndDate       ," +
                                  "  DispenseOrder ," +
                                  "  AdminName        " +
                                  ") VALUES (" +
                                  "  '" + utils.CheckStr(CardList[i]) + "', " +
                                  "  '" + strCardPassword + "', " +
                                  "   " + src.Price + ", " +
                                  "   " + src.Price + ", " +
                                  "   " + src.DispenseCount + ", " +
                                  "  '" + src.EndDate + "', " +
                                  "   " + Id + ", " +
                                  "  '" + utils.CheckStr(src.AdminName) + "' " +
                                  "  )";

                        // A failing INSERT is skipped by the empty catch. Earlier rows stay in the
                        // table because the inserts are not grouped in a transaction.
                        iBatchReuslt += DbHelper.ExecuteNonQuery(strSql);
                    }
                    catch
                    { }
                }

                // An empty CardList returns 0 without touching the database.
                return iBatchReuslt;
            }
            catch
            {
                // Reached only when something outside the per-card try fails, for example
                // GetMaxID.
                return 0;
            }
        }

        /// <summary>
        /// 检测是否存在有效期内的商家充值卡,检测条件为商家充值卡ID、卡号、用户名,为空的条件不参与检测
        /// 返回：存在0，不存在1
        /// </summary>
        /// <param name="id">商家充值卡ID</param>
        /// <param name="Number">卡号</param>
        /// <param name="UserName">用户名</param>
        public virtual int CheckShopCardEndDate(string id, string Number, string UserName)
        {
            // Returns 0 when at least one card matches, which is the reverse of a usual true/false
            // meaning.
            string strSql = "";
            DataTable dt = null;

            // Only cards whose EndDate is later than the server's current time are considered.
            strSql = @"SELECT *
                       FROM Web_ShopCard 
                       WHERE EndDate > GetDate() ";

            // Each criterion is trimmed, and a blank one is left out. With all three blank, the
            // check asks whether any unexpired card exists at all.
            if (id.Trim() != "")
                strSql = strSql + " AND ID IN (" + FilterIdList(id.Trim()) + ") ";

            if (Number.Trim() != "")
                strSql = strSql + " AND Number = '" + utils.CheckStr(Number.Trim()) + "' ";

            if (UserName.Trim() != "")
                strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName.Trim()) + "' ";

            // The query runs without a try, so exceptions from DbHelper reach the caller.
            dt = DbHelper.ExecuteDataTable(strSql);

            // A null table counts as "none found" and gives 1.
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
        /// 删除商家充值卡，条件为已过期、未派发或余额为零的卡
        /// </summary>
        /// <param name="ids">商家充值卡ID</param>
        public virtual int DeleteShopCard(string ids)
        {
            // Deletes only listed cards that are expired, not yet distributed, or distributed with
            // CardPrise at or below zero. A listed card that is distributed, unexpired and has a
            // positive CardPrise is kept.
            string strSql = "DELETE FROM Web_ShopCard" +
                            " WHERE ID IN (" + FilterIdList(ids) + ")" +
                            "    AND (" +
                            "         EndDate < GetDate() " +
                            "       OR DistributeStatus = 0 " +
                            "       OR (DistributeStatus <> 0 AND CardPrise <= 0)" +
                            "   )";
            // Returns the number of cards deleted, which can be fewer than the number of IDs
            // given.
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion
        #region 网上购物卡管理
        /// <summary>
        /// 查找会员购卡,管理员功能
        /// 返回：成功记录集，失败Null
        /// </summary>
        /// <param name="id">会员购卡ID,-1为全部</param>
        /// <param name="Number">卡号</param>
        /// <param name="AdminName">操作员</param>
        /// <param name="UserName">用户名</param>
        /// <param name="DispenseOrder">派卡方式</param>
        /// <param name="IsValidate">是否已充值</param>
        /// <param name="SaleStatus">售卡状态</param>
        /// <param name="IsSale">是否已售卡</param>
        /// <param name="RechargeStatus">充值状态</param>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        public virtual DataTable GetCardSearch(long id, string Number, string AdminName, string UserName, int DispenseOrder, int IsValidate, int SaleStatus, int IsSale, int RechargeStatus, string StartDate, string EndDate)
        {
            // Admin search over online shopping cards. Each filter is an AND clause that is
            // skipped on -1 or an empty string.
            string strSql = "";

            strSql = "SELECT * " +
                       " FROM Web_Card " +
                       "   WHERE 1=1 ";

            if (id != -1)
                strSql = strSql + " AND ID = " + id + " ";

            // Number, operator and user name are substring matches.
            if (Number.Length > 0)
                strSql = strSql + " AND Number LIKE '%" + utils.CheckStr(Number) + "%' ";

            if (AdminName.Length > 0)
                strSql = strSql + " AND AdminName LIKE '%" + utils.CheckStr(AdminName) + "%' ";

            if (UserName.Length > 0)
                strSql = strSql + " AND UserName LIKE '%" + utils.CheckStr(UserName) + "%' ";

            // The five status-style filters are exact numeric matches, each switched off by -1.
            if (DispenseOrder != -1)
                strSql = strSql + " AND DispenseOrder = " + DispenseOrder + " ";

            if (IsValidate != -1)
                strSql = strSql + " AND IsValidate = " + IsValidate + " ";

            if (SaleStatus != -1)
                strSql = strSql + " AND SaleStatus = " + SaleStatus + " ";

            if (IsSale != -1)
                strSql = strSql + " AND IsSale = " + IsSale + " ";

            if (RechargeStatus != -1)
                strSql = strSql + " AND RechargeStatus = " + RechargeStatus + " ";

            // Start and end dates include their whole days through DateDiff by day.
            if (StartDate.Length > 0)
                strSql = strSql + " AND DateDiff(Day, '" + utils.CheckStr(StartDate) + "', Date) >= 0 ";

            if (EndDate.Length > 0)
                strSql = strSql + " AND DateDiff(Day, Date, '" + utils.CheckStr(EndDate) + "') >= 0 ";

            strSql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 查找会员未使用充值卡，前台提交充值用
        /// 返回：成功记录集，失败Null
        /// </summary>
        /// <param name="UserName">用户名</param>
        public virtual DataTable GetCardSearchByUserName(string UserName)
        {
            // The OR returns the user's own cards plus every card with SaleStatus 0, whoever they
            // belong to.
            string strSql = "SELECT * FROM Web_Card " +
                            " WHERE UserName = '" + utils.CheckStr(UserName) + "' " +
                            "    OR SaleStatus = 0 ";

            strSql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 根据卡号及用户名选择购卡列表
        /// 返回：成功记录集，失败Null
        /// </summary>
        /// <param name="id">会员购卡ID,-1为全部</param>
        /// <param name="Number">卡号</param>
        /// <param name="UserName">用户名</param>
        public virtual DataTable GetCardByName(long id, string Number, string UserName)
        {
            string strSql = "";

            // Cards are looked up by optional ID, card number and user name, newest first.
            strSql = "SELECT * " +
                       " FROM Web_Card " +
                       "   WHERE 1=1 ";

            if (id != -1)
                strSql = strSql + " AND ID = " + id + " ";

            // Number goes into LIKE without wildcards, so it matches exactly unless it contains
            // pattern characters.
            if (Number.Length > 0)
                strSql = strSql + " AND Number LIKE '" + utils.CheckStr(Number) + "' ";

            if (UserName.Length > 0)
                strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            strSql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }


        /// <summary>
        /// 页面数据感应,根据用户名和充值状态,充值页面使用
        /// 类型：DataTable,成功：用户充值卡列表,失败：null
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="Number">卡号</param>
        /// <param name="status">充值状态</param>
        public virtual DataTable GetWebCardPageByUserName(string UserName, string Number, int pageIndex, int pageSize, string status)
        {
            // The condition can combine an exact user name, an exact card number and a recharge
            // status. The same text is put into both subqueries.
            string SQLString_Condition = string.Empty;

            if (UserName != "")
                SQLString_Condition += " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            if (Number.Length > 0)
                SQLString_Condition += " AND Number = '" + utils.CheckStr(Number) + "' ";

            // A null or empty status adds no filter. Otherwise the status passes through
            // FilterIdList, so only digits, commas and spaces reach the SQL.
            if (status != null && !status.Equals(string.Empty))
            {
                SQLString_Condition += "AND RechargeStatus = " + FilterIdList(status);
            }

            string txtSql;
            // Pages the matching cards newest first. For pageIndex 2 and pageSize 20, the 20
            // newest matches are skipped and the next 20 are returned.
            txtSql = @"SELECT A.* 
                            FROM Web_Card A
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" ID FROM Web_Card 
                        WHERE 1=1  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize) + @" ID from Web_Card 
                                    WHERE  1=1 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";
            // Closes the derived table; its IDs choose the full rows for the page.
            txtSql += " )  AS pageTable ON pageTable.Id=A.Id ";
            // Both "@Condition" markers get the same filter, so the skipped and returned sets stay
            // consistent.
            txtSql = txtSql.Replace("@Condition", SQLString_Condition);//把条件字符串填充到SQL
            return DbHelper.ExecuteDataTable(txtSql);
        }

        /// <summary>
        /// 个人充值卡数,根据用户名和卡号,充值页面使用
        /// 类型：int,成功：用户个人充值卡数,失败：0
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="Number">卡号</param>
        public virtual int GetWebCardCountByUserName(string UserName, string Number)
        {

            // Counts with the user-name and card-number filters, but without the recharge-status
            // filter that the paging method can apply. The count can therefore include more cards
            // than the filtered pages show.
            string strSql = @"SELECT COUNT(Id) AS NUM
                            FROM Web_Card 
                            WHERE 1 = 1 ";

            if (UserName != "")
                strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            if (Number.Length > 0)
                strSql = strSql + " AND Number = '" + utils.CheckStr(Number) + "' ";

            // The scalar text from ExecuteString is converted to an int.
            return Convert.ToInt32(DbHelper.ExecuteString(strSql));
        }
        #endregion
    }
}
