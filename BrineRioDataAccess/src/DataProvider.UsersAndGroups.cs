/*
 * Data-access methods for group-buy cancellation, members, member groups, guestbook messages,
 * member account cards and delivery addresses. Each builds Jet/Access SQL text and runs it through
 * DbHelper, or through a DBTran where a read must feed later writes in the same transaction.
 * Member groups are tied to score: InsertUserGroup, UpdateUserGroup(UserGroup, string) and a
 * DeleteUserGroup that removed something all finish by calling UpdateUserGroupWithScore, which
 * reassigns every member's GroupID from the current thresholds. ID lists and numeric text
 * parameters pass through ToIdList or ToNumber, which re-format parsed numbers and throw on
 * anything else. Return conventions differ: row counts, -1 on completion and 0 on a caught
 * exception, or CancelGroupBuy's 1 and -1.
 */
namespace BrineRio.Data.Access
{
    #region 引用

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.Globalization;

    using BrineRio.Common;
    using BrineRio.Config;
    using BrineRio.Entity;

    #endregion

    /// <summary>
    /// 数据访问类DataProvider。
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region 退出团购

        /// <summary>
        /// 退出团购
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="Username">操作用户</param>
        /// <returns>正数:成功, 负数:失败</returns>
        public int CancelGroupBuy(long id, string Username)
        {
            // Runs four statements in one DBTran so the log removal, the recount and the deposit
            // release commit together or roll back together. The intermediate intResult values are
            // overwritten, and the method returns 1 after Commit or -1 after RollBack, never a row
            // count.
            int intResult = 0;
            string strSql = "";
            decimal decPrice = 0.00M;
            DBTran tran = null;
            DataTable dt  = null;

            try {
                tran = new DBTran();
                tran.BeginTran();
                
                // Removes every log row this user has for the group buy, so a user with several
                // rows loses all of them at once.
                strSql = "DELETE FROM Web_GroupBuyLog " + 
                         " WHERE GroupBuyID = " + id + 
                         "   AND Username = '" + utils.CheckStr(Username) +"' ";
                intResult = tran.ExecSql(strSql);
                
                // Recounts BuyCount from the remaining log rows instead of subtracting, so the
                // column stays consistent with the log. SUM over no rows yields NULL in Jet SQL,
                // and the IIF/ISNULL turns that into 0: deleting the only buyer's 3-unit row sets
                // BuyCount to 0 rather than NULL.
                strSql = "UPDATE Web_GroupBuy SET " +
                        "       BuyCount = ( " +
                        "          SELECT IIF(ISNULL(SUM([Count])), 0,SUM([Count])) AS SumCount " +
                        "             FROM Web_GroupBuyLog " +
                        "            WHERE GroupBuyID = " + id +
                        "        ) " + 
                        " WHERE [ID] = " + id + " ";
                intResult = tran.ExecSql(strSql);
                
                // Reads NeedPrice inside the same transaction and maps NULL to 0. If no group buy
                // has this id, Rows[0] throws, the catch rolls back the delete and update already
                // executed, and -1 is returned.
                strSql = "SELECT IIF(ISNULL(NeedPrice), 0,NeedPrice) AS [Price] " +
                         "  FROM Web_GroupBuy " +
                         " WHERE [ID] = " + id + " ";
                dt = tran.GetTable(strSql);
                decPrice = Convert.ToDecimal(dt.Rows[0]["Price"]);

                // Releases the group-buy price from the user's FrozenDeposit. With NeedPrice 50
                // and FrozenDeposit 120 the column becomes 70.
                strSql = " UPDATE Web_User SET " +
                         "        FrozenDeposit = FrozenDeposit - " + decPrice.ToString() + 
                         "   WHERE [Name] = '" + utils.CheckStr(Username) + "' ";                
                intResult = tran.ExecSql(strSql);

                tran.Commit();
                intResult = 1;
            }
            catch
            {
                intResult = -1;
                tran.RollBack();
            }

            return intResult;
        }
        #endregion

        #region User

        /// <summary>
        /// 获取用户全部信息
        /// </summary>
        /// <returns>返回用户全部信息</returns>
        public DataTable GetUserAll(){
            // Returns every column of every member, newest ID first, with no filter or paging, so
            // the whole table is loaded into memory.
            string strSql = "SELECT * FROM Web_User ORDER BY [id] DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获取用户(含帐户细节及组别详细)全部信息
        /// </summary>
        /// <returns>返回用户(含帐户细节及组别详细)全部信息</returns>
        public DataTable GetUserManageAll() 
        {
            // Same joined shape as the filtered GetUserSearch overload below. The nested
            // parentheses are the form Jet/Access SQL requires when chaining more than two joined
            // tables. Because Web_UserCard is joined by user name, a member with several cards
            // yields one row per card. A member with no card, group or area still appears, with
            // NULL in those columns.
            string strSql = "SELECT A.*, D.[Name] AS AreaName, " +
                 "       B.CardPrise AS CardPrise, " +
                 "       C.[Name] AS GroupName " +
                 "  FROM ((Web_User A " +
                 "  LEFT JOIN Web_UserCard B ON A.[Name] = B.UserName) " +     
                 "  LEFT JOIN Web_UserGroup C ON A.GroupID = C.[ID]) " +
                 "  LEFT JOIN Web_Area D ON A.AreaID = D.ID " +
                 " ORDER BY A.[id] DESC ";
             return DbHelper.ExecuteDataTable(strSql);                 
        }
      
        /// <summary>
        /// 按姓名及组别查询用户
        /// </summary>
        /// <param name="Key">用户姓名</param>
        /// <param name="GroupID">组别</param>
        /// <returns>返回查询结果</returns>
        public DataTable GetUserSearch(string Key, string GroupID)
        {
            // WHERE 1=1 lets each optional condition be appended with a leading AND. An empty Key
            // or GroupID means that field is not filtered.
            string strSql = "SELECT * FROM Web_User WHERE 1=1";

            if (Key != "")
                strSql += " AND [Name] LIKE '%" + utils.CheckStr(Key) + "%'";
            // GroupID may be a comma list such as "2, 5", which ToIdList turns into IN(2,5). A
            // non-numeric entry throws FormatException out of this method, since nothing here
            // catches it.
            if (GroupID != "")
                strSql += " AND GroupID IN( " + ToIdList(GroupID) + ")";

            strSql += " ORDER BY [id] DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 用户综合查询
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="Name">用户名</param>
        /// <param name="AreaName">地区名</param>
        /// <param name="Sex">性别</param>
        /// <param name="GroupID">会员等级</param>
        /// <param name="MinScore">最小积分</param>
        /// <param name="MaxScore">最大积分</param>
        /// <param name="MinRegDate">最开始注册日期</param>
        /// <param name="MaxRegDate">最后注册日期</param>
        /// <param name="MinCredit">最低信用度</param>
        /// <param name="MaxCredit">最高信用度</param>
        /// <param name="IsLock">是否锁定</param>
        /// <returns>返回用户综合查询结果</returns>
        public DataTable GetUserSearch(long id, 
                                        string Name, 
                                        string AreaName, 
                                        int Sex, 
                                        int GroupID, 
                                        string MinScore, 
                                        string MaxScore, 
                                        string MinRegDate, 
                                        string MaxRegDate, 
                                        string MinCredit,
                                        string MaxCredit, 
                                        int IsLock) 
        {
            DataTable dt = null;
            // Filters use sentinels: -1 on the numeric parameters and an empty string on the text
            // ones skip the condition. Text parameters must not be null because their Length is
            // read. Score and credit bounds go through ToNumber, so "1,000" becomes 1000 and
            // non-numeric text throws out of the method.
            string strSql = "SELECT A.*, D.[Name] AS AreaName, " +
                     "       B.CardPrise AS CardPrise, " +
                     "       C.[Name] AS GroupName " +
                     "  FROM ((Web_User A " +
                     "  LEFT JOIN Web_UserCard B ON A.[Name] = B.UserName) " +     
                     "  LEFT JOIN Web_UserGroup C ON A.GroupID = C.[ID]) " +
                     "  LEFT JOIN Web_Area D ON A.AreaID = D.ID " +
                     " WHERE 1 = 1 ";

            if (id != -1)
                strSql += " AND A.[ID] = " + id + " ";
            if (Name.Length !=0 )
                strSql += " AND A.[Name] LIKE '%" + utils.CheckStr(Name) + "%'";
            if (AreaName.Length != 0)
                strSql += " AND D.[Name] LIKE '%" + utils.CheckStr(AreaName) + "%'";
            if (Sex != -1)
                strSql += " AND A.[Sex] = " + Sex + " ";
            if (GroupID != -1)
                strSql += " AND A.GroupID = " + GroupID + " ";
            if (MinScore.Length != 0 )
                strSql += " AND A.[Score] >= " + ToNumber(MinScore) + " ";
            if (MaxScore.Length != 0 )
                strSql += " AND A.[Score] <= " + ToNumber(MaxScore) + " ";
            // Dates are embedded as Jet #...# literals. MinRegDate is inclusive and MaxRegDate
            // exclusive, so passing the day after the last wanted day includes that whole last
            // day.
            if (MinRegDate.Length != 0 )
                strSql += " AND A.RegDate >=  #" + utils.CheckStr(MinRegDate) + "# ";
            if (MaxRegDate.Length != 0 )
                strSql += " AND A.RegDate <  #" + utils.CheckStr(MaxRegDate) + "#  ";
            if (MinCredit.Length != 0 )
                strSql += " AND A.[Credit] >= " + ToNumber(MinCredit) + " ";
            if (MaxCredit.Length != 0 )
                strSql += " AND A.[Credit] <= " + ToNumber(MaxCredit) + " ";
            if (IsLock != -1)
                strSql += " AND A.IsLock = " + IsLock + " ";

            strSql += " ORDER BY A.ID DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 删除指定的会员
        /// </summary>
        /// <param name="ids">会员ids以逗号分割</param>
        /// <returns>正数生动成功，零生动失败，负数生动部分成功</returns>
        public int DeleteUser(string ids)
        {
            string strSql = "";
            List<string> list = new List<string>();
            try
            {
                // ToIdList runs inside the try, so a malformed list such as "3,x" returns 0 before
                // any statement is built.
                ids = ToIdList(ids);
                // Dependent rows are found through a subquery on Web_User by name, so these
                // statements must run before the final DELETE of Web_User; once the users are gone
                // the subqueries would match nothing. Orders are kept but detached by blanking
                // UserName.
                strSql = "DELETE FROM Web_UserCard WHERE UserName IN (SELECT [Name] FROM Web_User WHERE [ID] IN ( " + ids + "))";
                list.Add(strSql);
                strSql = "DELETE FROM Web_Card WHERE UserName IN (SELECT [Name] FROM Web_User WHERE [ID] IN ( " + ids + "))";
                list.Add(strSql);
                strSql = "DELETE FROM Web_ShopCard WHERE UserName IN (SELECT [Name] FROM Web_User WHERE [ID] IN ( " + ids + "))";
                list.Add(strSql);
                strSql = "UPDATE Web_Order SET UserName = '' WHERE UserName IN (SELECT [Name] FROM Web_User WHERE [ID] IN ( " + ids + "))";
                list.Add(strSql);
                strSql = "DELETE FROM Web_User WHERE [ID] IN (" + ids + ") ";
                list.Add(strSql);
                // The five statements go to DbHelper.ExcuteTransactionSql as one list. The method
                // returns -1 when that call completes and 0 when anything throws, without
                // reporting row counts.
                DbHelper.ExcuteTransactionSql(list);

                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 锁定或解锁用户
        /// </summary>
        /// <param name="ids">会员ids以逗号分割</param>
        /// <param name="blnLock">是否锁定</param>
        /// <returns>正数生动成功，零生动失败，负数生动部分成功</returns>
        public int LockUser(string ids, bool blnLock)
        {
            // Maps the flag to 1 or 0 and returns the number of members updated. A malformed ID
            // list or a database error is caught and also yields 0, so 0 does not separate "no
            // matching ID" from failure.
            string strSql = "";
            string strLock = "";

            try
            {
                if (blnLock)
                    strLock = "1";
                else
                    strLock = "0";

                strSql = "UPDATE Web_User SET IsLock = " + strLock + " WHERE [ID] IN (" + ToIdList(ids) + ") ";

                return DbHelper.ExecuteNonQuery(strSql);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 提交用户注册操作;
        /// </summary>
        /// <param name="src">要注册的用户信息;</param>
        /// <returns>返回程序消息ID</returns>
        public int InsertUser(User src) 
        {
            // Inserts one member row inside a DBTran, storing the password through utils.MD5
            // rather than as given. Sex and PostCode are written as quoted text, while Score,
            // AreaID, IsLock, GroupID and Credit are written unquoted as numbers. GroupID and
            // Score are taken from src as passed, unlike InsertUserWithUserCard. Returns -1 after
            // Commit and 0 after RollBack.
            string strSql = "";
            DBTran tran = null;
            DataTable dt = null;

            try
            {
                tran = new DBTran();

                tran.BeginTran();
                strSql = "INSERT INTO Web_User(" +
                        " [Name] " +
                        ", [Password] " +
                        ", [Score] " +                      
                        ", [Email] " +
                        ", [Sex] " +
                        ", IdentityCard " +
                        ", [PostCode] " +
                        ", AreaID " +
                        ", Address " +
                        ", IsLock " +
                        ", GroupID " +
                        ", BirthDay " +
                        ", QQ " +
                        ", Telephone " +
                        ", [Phone] " +
                        ", TrueName " +
                        ", CommendUser " +
                        ", Credit " +
                        ", Answer " +
                        ", Question " +
                        ") VALUES ( '" +
                        utils.CheckStr(src.Name) + "',  '" +
                        utils.MD5(src.Password) + "',   " +
                        src.Score + ",  '" +
                        utils.CheckStr(src.Email) + "',  '" +
                        src.Sex + "',  '" +
                        utils.CheckStr(src.IdentityCard) + "',  '" +
                        src.PostCode + "',   " +
                        src.AreaID + ",  '" +
                        utils.CheckStr(src.Address) + "',   " +
                        src.IsLock + ",   " +
                        src.GroupID + ",  '" +
                        utils.CheckStr(src.BirthDay) + "',  '" +
                        utils.CheckStr(src.QQ) + "',  '" +
                        utils.CheckStr(src.Telephone) + "',  '" +
                        utils.CheckStr(src.Phone) + "',  '" +
                        utils.CheckStr(src.TrueName) + "',  '" +
                        utils.CheckStr(src.CommendUser) + "',   " +
                        src.Credit + " , '" +
                        utils.CheckStr(src.Answer) + "',  '" +
                        utils.CheckStr(src.Question) + "' ) ";

                tran.ExecSql(strSql);
                tran.Commit();

                return -1;
            }
            catch
            {
                tran.RollBack();
                return 0;
            }         
        }

        /// <summary>
        /// 提交用户注册注册操作;(自动生成用户帐号)
        /// </summary>
        /// <param name="src">要注册的用户信息;</param>
        /// <param name="card">返回生成的帐号的信息;</param>
        /// <returns>返回程序消息ID</returns>
        public int InsertUserWithUserCard(User src, out Card card)
        {
            // Creates the member and a personal account card in one transaction, so a failure in
            // either insert rolls back both. Returns -1 with the generated card on success and 0
            // with an empty card on failure.
            string strSql = "";
            DBTran tran = null;
            DataTable dt = null;

            try
            {
                tran = new DBTran();

                tran.BeginTran();

                //注册用户时按照最下级别取积分信息和编号的信息
                strSql = "SELECT * FROM Web_UserGroup Where IsDefault = 1 ";
                dt = tran.GetTable(strSql);
                // The first default group's ID and MinScore overwrite src.GroupID and src.Score,
                // so any values the caller set are ignored. With no default group both become 0,
                // and if several groups are flagged default only the first returned row is used.
                if (dt != null && dt.Rows.Count > 0)
                {
                    src.GroupID = Convert.ToInt32(dt.Rows[0]["ID"]);
                    src.Score = Convert.ToInt32(dt.Rows[0]["MinScore"]);
                }
                else
                {
                    src.GroupID = 0;
                    src.Score = 0;
                }

                strSql = "INSERT INTO Web_User(" +
                        " [Name] " +
                        ", [Password] " +
                        ", [Score] " +                     
                        ", [Email] " +
                        ", [Sex] " +
                        ", IdentityCard " +
                        ", [PostCode] " +
                        ", AreaID " +
                        ", Address " +
                        ", IsLock " +
                        ", GroupID " +
                        ", BirthDay " +
                        ", [QQ] " +
                        ", Telephone " +
                        ", [Phone] " +
                        ", TrueName " +
                        ", CommendUser " +
                        ", [Credit] " +
                        ") VALUES ( '" +
                        utils.CheckStr(src.Name) + "',  '" +
                        utils.CheckStr(utils.MD5(src.Password)) + "',   " +
                        src.Score + ",  '" +
                        utils.CheckStr(src.Email) + "',  '" +
                        src.Sex + "',  '" +
                        utils.CheckStr(src.IdentityCard) + "',  '" +
                        src.PostCode + "',   " +
                        src.AreaID + ",  '" +
                        utils.CheckStr(src.Address) + "',   " +
                        src.IsLock + ",   " +
                        src.GroupID + ",  '" +
                        utils.CheckStr(src.BirthDay) + "',  '" +
                        utils.CheckStr(src.QQ) + "',  '" +
                        utils.CheckStr(src.Telephone) + "',  '" +
                        utils.CheckStr(src.Phone) + "',  '" +
                        utils.CheckStr(src.TrueName) + "',  '" +
                        utils.CheckStr(src.CommendUser) + "',   " +
                        src.Credit +
                        " ) ";

                tran.ExecSql(strSql);

                // The card number is the first element of Genercard.GetCard(1, ...) and the
                // password a 10-character Genercard.RndString. The card gets one dispense, an end
                // date ten years from now, and DispenseOrder 0 in the insert below.
                card = new Card();
                card.Number = Genercard.GetCard(1, "", "", "", "")[0];
                card.Password = Genercard.RndString(10);
                card.DispenseCount = 1;
                card.EndDate = DateTime.Now.AddYears(10);
                card.UserName = src.Name;
                card.AdminName = "系统帐号-前台注册";

                strSql = "INSERT INTO Web_UserCard (" +
                         "  [Number] " +
                         "  , UserName " +
                         "  , [Password] " +
                         "  , DispenseCount " +
                         "  , EndDate " +
                         "  , DispenseOrder " +
                         "  , [AdminName] " +
                         "  ) VALUES (  '" +
                         utils.CheckStr(card.Number) + "',  '" +
                         utils.CheckStr(card.UserName) + "',  '" +
                         utils.CheckStr(card.Password) + "',   " +
                         card.DispenseCount + ",  '" +
                         card.EndDate + "',   0,  '" +
                         utils.CheckStr(card.AdminName) + "'   )";

                tran.ExecSql(strSql);

                tran.Commit();

                return -1;
            }
            catch
            {
                // The out parameter must be assigned on every path, so after rolling back the
                // failure branch hands back a new, empty Card.
                tran.RollBack();
                card = new Card();
                return 0;
            }
        }

        /// <summary>
        /// 更新指定会员信息
        /// </summary>
        /// <param name="src">修改后的会员信息</param>
        /// <param name="id">会员ids以逗号分割</param>
        /// <returns>正数生动成功，零生动失败，负数生动部分成功</returns>
        public int UpdateUser(User src, string id)
        {
            string strSql = "";

            // Builds the SET list with a <Password> placeholder after the Name assignment. The
            // placeholder is later replaced by a complete "[Password] = ..., " clause including
            // its trailing comma, or removed entirely, so the comma-separated list stays valid
            // either way. Only one ID is used, parsed with ToNumber.
            strSql = "UPDATE Web_User SET " +
                     " [Name]          = '" + utils.CheckStr(src.Name) + "', " +
                     "<Password>" +
                     " [Email]         = '" + utils.CheckStr(src.Email) + "', " +
                     " [Sex]           = '" + src.Sex + "', " +
                     " IdentityCard  = '" + utils.CheckStr(src.IdentityCard) + "', " +
                     " [PostCode]      = '" + src.PostCode + "', " +
                     " [AreaID]        =  " + src.AreaID + ", " +
                     " Address       = '" + utils.CheckStr(src.Address) + "', " +
                     " IsLock        =  " + src.IsLock + ", " +
                     " GroupID         =" + src.GroupID + ", " +
                     "BirthDay      = '" + utils.CheckStr(src.BirthDay) + "', " +
                     " [QQ]            = '" + utils.CheckStr(src.QQ) + "', " +
                     " [Telephone]     = '" + utils.CheckStr(src.Telephone) + "', " +
                     " [Phone]         = '" + utils.CheckStr(src.Phone) + "', " +
                     " TrueName      = '" + utils.CheckStr(src.TrueName) + "', " +
                     " [Credit]        =  " + src.Credit + " " +
                     "WHERE [ID] = " + ToNumber(id);


            // A non-empty Password replaces the stored value with utils.MD5 of the new one; an
            // empty Password leaves the stored value unchanged. Password must not be null since
            // its Length is read. There is no try/catch, so parse and database errors reach the
            // caller; on success the affected row count is returned.
            if (src.Password.Length != 0)
            {
                strSql = strSql.Replace("<Password>", " [Password] = '" + utils.CheckStr(utils.MD5(src.Password)) + "', ");
            }
            else
            {
                strSql = strSql.Replace("<Password>", "");

            }

            return DbHelper.ExecuteNonQuery(strSql);
        }

        #endregion

        #region UserGroup

        /// <summary>
        /// 删除指定的组别
        /// </summary>
        /// <param name="ids">会员ids以逗号分割</param>
        /// <returns>正数生动成功，零生动失败，负数生动部分成功</returns>
        public int DeleteUserGroup(string ids)
        {
            string sqlString = "";
            List<string> list = new List<string>();
            try
            {
                // The extra conditions keep group 0 and the default group from being deleted even
                // when their IDs are in the list.
                sqlString = "DELETE FROM Web_UserGroup WHERE [ID] IN (" + ToIdList(ids) + ") AND [ID] <> 0 AND IsDefault <> 1";

                int result = DbHelper.ExecuteNonQuery(sqlString);
                // All members are regrouped only when at least one group was removed, and the
                // return value is then that method's -1 or 0. If nothing was deleted the row count
                // 0 is returned, and exceptions also give 0.
                if (result > 0)
                    return UpdateUserGroupWithScore("");
                else
                    return result;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 添加统一组别后更新会员组别
        /// </summary>
        /// <param name="src">插入信息</param>
        /// <returns>正数生动成功，零生动失败，负数生动部分成功</returns>
        public int InsertUserGroup(UserGroup src)
        {
            string sqlString = "";
            List<string> list = new List<string>();
            try
            {
                //添加新组时:如果指定为缺省组,将其它组设为非缺省
                if (src.IsDefault == 1)
                {
                    // Queued before the INSERT so the reset cannot touch the new row; the new
                    // group therefore ends up as the only default.
                    sqlString = "UPDATE Web_UserGroup SET IsDefault = 0 ";
                    list.Add(sqlString);
                }               

                // The ID is supplied by the caller rather than generated, and it is written as a
                // quoted value.
                sqlString = "INSERT INTO Web_UserGroup(" +
                         "  [ID] " +
                         "  , [Name] " +
                         "  , [Discount] " +
                         "  , [MinScore] " +
                         "  , [Ico] " +
                         "  , [Level] " +
                         "  , IsDefault " +
                         "  , IsShowPrice " +
                         "  ) VALUES ( '" +
                         src.ID + "',  '" +
                         utils.CheckStr(src.Name) + "',   " +
                         src.Discount + ",   " +
                         src.MinScore + ",  '" +
                         utils.CheckStr(src.Ico) + "',   " +
                         src.Level + ",   " +
                         src.IsDefault + ",   " +
                         src.IsShowPrice + " ) ";

                list.Add(sqlString);
                DbHelper.ExcuteTransactionSql(list);

                // After the group table changes, every member's GroupID is recomputed from score,
                // and that method's -1 or 0 becomes the return value.
                return UpdateUserGroupWithScore("");
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 更新统一组别后更新会员组别
        /// </summary>
        /// <param name="src">更新信息</param>
        /// <param name="id">更新部分的ID</param>
        /// <returns>返回更新数量, 负数:失败, 正数:成功</returns>
        public int UpdateUserGroup(UserGroup src, string id)
        {
            string sqlString = "";
            List<string> list = new List<string>();
            try
            {
                //如果指定为缺省组,将其它组设为非缺省
                if (src.IsDefault == 1)
                {
                    // The reset must precede the UPDATE in the list; in the reverse order it would
                    // also clear the IsDefault just set on this group.
                    sqlString = "UPDATE Web_UserGroup SET IsDefault = 0 ";
                    list.Add(sqlString);
                }               

                // The ID is parsed by ToNumber inside the try, so a non-numeric id returns 0
                // without running anything.
                sqlString = "UPDATE Web_UserGroup SET " + 
                            "  [Name]        = '" + utils.CheckStr(src.Name) + "', " + 
                            "  [Discount]    =  " + src.Discount + "," + 
                            "  [MinScore]    =  " + src.MinScore + "," +
                            "  [Ico]        = '" + utils.CheckStr(src.Ico) + "'," +
                            "  [Level]       =  " + src.Level + "," +
                            "  IsDefault   =  " + src.IsDefault + "," +
                            "  IsShowPrice =  " + src.IsShowPrice + 
                            "  WHERE [ID] = " + ToNumber(id) + " ";

                list.Add(sqlString);
                DbHelper.ExcuteTransactionSql(list);

                // Regrouping runs even when the UPDATE matched no group row.
                return UpdateUserGroupWithScore("");
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 根据会员积分更新会员他组别
        /// </summary>
        /// <param name="username">会员用户名如果为空表示更新所有会员</param>
        /// <returns>返回更新数量, 负数:失败, 正数:成功</returns>
        public int UpdateUserGroupWithScore(string username)
        {
            try
            {
                List<string> list = new List<string>();
                string strSql = "";

                // An empty username selects every member; otherwise only the member with exactly
                // that name is selected.
                strSql = "SELECT * FROM Web_User WHERE 1=1";
                if (username.Length > 0)
                    strSql = strSql + " AND [Name] = '" + utils.CheckStr(utils.CheckStr(username)) + "' ";

                DataTable dt = DbHelper.ExecuteDataTable(strSql);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Groups are ordered by MinScore descending, so the first threshold a score
                    // reaches is the highest one available to it.
                    strSql = "SELECT * FROM Web_UserGroup ORDER BY MinScore DESC ";
                    DataTable dtGroup = DbHelper.ExecuteDataTable(strSql);

                    int groupid;
                    foreach (DataRow row in dt.Rows)
                    {
                        // Reset for each member so that a member who reaches no threshold gets
                        // GroupID 0. Example: with thresholds 1000 (ID 3), 100 (ID 2) and 0 (ID
                        // 1), a score of 250 skips ID 3 and stops at ID 2, and a score of -5
                        // matches none and gets 0.
                        groupid = 0;
                        foreach (DataRow rowgroup in dtGroup.Rows)
                        {
                            if (Convert.ToInt32(row["Score"]) >= Convert.ToInt32(rowgroup["MinScore"]))
                            {
                                groupid = Convert.ToInt32(rowgroup["ID"]);
                                break;
                            }
                        }                      

                        // One UPDATE per member is queued and all are sent together. With no
                        // matching members nothing is executed and -1 is still returned. A NULL
                        // Score or MinScore makes Convert.ToInt32 throw, which returns 0 with no
                        // updates sent.
                        strSql = "UPDATE Web_User SET " +
                            "       GroupID = " + groupid + 
                            "  WHERE ID = " + row["ID"].ToString() + " ";
                        list.Add(strSql);
                    }
                    DbHelper.ExcuteTransactionSql(list);
                }

                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 得到所有组别。
        /// </summary>
        /// <returns>返回组别列表</returns>
        public DataTable GetUserGroupAll()
        {
            string strSql = "SELECT * FROM Web_UserGroup ORDER BY [ID] ";
            return DbHelper.ExecuteDataTable(strSql);
        }




        /// <summary>
        /// 按ID得到相应组别信息。
        /// </summary>
        /// <param name="id">组别ID</param>
        /// <returns>返回ID的组别信息</returns>
        public DataTable GetUserGroupById(string id)
        {
            string strSql = "";
            // ToNumber throws on a non-numeric id, and nothing here catches it.
            strSql = "SELECT * FROM Web_UserGroup  WHERE [ID] = " + ToNumber(id);
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion
        #region GBook

        /// <summary>
        /// 留言多条件查询
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="Title">标题</param>
        /// <param name="MenuID">留言类型</param>
        /// <param name="UserName">发表人</param>
        /// <param name="IsRemark">是否回复  -1 全部  1 是　0 否</param>
        /// <param name="IsPass">是否审核  -1 全部  1 是　0 否</param>
        /// <param name="MinDate">开始日期</param>
        /// <param name="MaxDate">结束日期</param>
        /// <returns>返回查询结果</returns>
        public DataTable GetGbookSearch(long id, 
                                        string Title, 
                                        string MenuID, 
                                        string UserName, 
                                        int IsRemark, 
                                        int IsPass, 
                                        string MinDate, 
                                        string MaxDate)
        {
            string strSql = "";

            // The derived table limits Web_Menu to one category code before joining, so MenuName
            // comes only from that category. A message whose MenuID has no entry there still
            // appears, with a NULL MenuName.
            strSql = "SELECT A.*, C.[Name] As [MenuName] " + 
                     "  FROM Web_GBook A " +
                     " LEFT JOIN (SELECT * FROM  Web_Menu B WHERE B.MenuCategoryCode = 'lylx') AS C ON A.MenuID = C.[Code] " +
                     "  WHERE 1 = 1 ";

            // Same sentinel rule as the member search: -1 for the ID, IsRemark and IsPass, and an
            // empty string for the text filters, skip the condition.
            if (id != -1)
                strSql += " AND A.[ID] = " + id + " ";
            if (Title.Length != 0)
                strSql += " AND A.[Title] LIKE '%" + utils.CheckStr(Title) + "%' ";
            // MenuID is matched exactly, while Title and UserName use LIKE with wildcards on both
            // sides.
            if (MenuID.Length > 0)
                strSql += " AND A.MenuID = '" + utils.CheckStr(MenuID) + "' ";
            if (UserName.Length != 0)
                strSql += " AND A.UserName LIKE '%" + utils.CheckStr(UserName) + "%' ";
            if (IsRemark != -1)
                strSql += " AND A.IsRemark = " + IsRemark + " ";
            if (IsPass != -1)
                strSql += " AND A.IsPass = " + IsPass + " ";
            // DATEDIFF('d', ...) counts calendar-day boundaries, so both bounds are inclusive
            // whole days: a message posted late on the MaxDate day gives 0 and is kept.
            if (MinDate.Length != 0)
                strSql += " AND DATEDIFF('d', '" + utils.CheckStr(MinDate) + "', A.Date) >= 0 ";
            if (MaxDate.Length != 0)
                strSql += " AND DATEDIFF('d', A.Date, '" + utils.CheckStr(MaxDate) + "') >= 0 ";

            strSql += " ORDER BY A.ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 删除留言
        /// </summary>
        /// <param name="ids">ID字符串(1,2,3,4)</param>
        /// <returns>返回执行结果</returns>
        public int DeleteGBook(string ids)
        {
            string strSql = "";
            List<string> list = new List<string>();
            try
            {
                // A single DELETE is wrapped in a list for ExcuteTransactionSql. The method
                // returns -1 when it completes and 0 if the ID list fails to parse or the call
                // throws.
                strSql = "DELETE FROM Web_GBook Where [ID] IN (" + ToIdList(ids) + ") ";
                list.Add(strSql);

                DbHelper.ExcuteTransactionSql(list);

                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 提交留言回复操作
        /// </summary>
        /// <param name="id">留言ID</param>
        /// <param name="RemarkInfo">回复内容</param>
        /// <returns>正数:成功, 负数:失败(失败有异常不能回复留言)</returns>
        public int GBookRemark(long id, string RemarkInfo)
        {
            string strSql = "";
            // Sets the reply, stamps RemarkDate with the database's NOW() and sets IsRemark.
            // Returns the affected row count, so 0 means no message had that ID; nothing is caught
            // here.
            strSql = "UPDATE Web_GBook SET        [Remark]      = '" + utils.CheckStr(RemarkInfo) + "', " +
                     "       [RemarkDate]  = NOW(),        IsRemark    = 1  WHERE ID = " + id + " ";

            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 用于留言审核
        /// </summary>
        /// <param name="blnFlag">审核标识:true:通过审核;fales:取消审核</param>
        /// <param name="ids">ID</param>
        /// <returns>负数:失败, 正数:成功</returns>
        public int SetGBookIsPass(bool blnFlag, string ids)
        {
            string strFlag = "", strSql = "";

            if (blnFlag == true)
                strFlag = "1";
            else
                strFlag = "0";

            // Returns the number of messages updated. Nothing is caught, so a malformed ID list
            // throws FormatException to the caller.
            strSql = "UPDATE Web_Gbook Set IsPass = " + strFlag + " WHERE [ID] IN(" + ToIdList(ids) + ") ";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 注册新会员时

        /// <summary>
        /// 取得所有组
        /// </summary>
        public DataTable GetUserGroup()
        {
            // Only groups with a negative MinScore are returned; the score-based lookups below
            // exclude them with MinScore >= 0.
            string strSql = "SELECT * FROM Web_UserGroup WHERE MinScore< 0 ORDER BY ID";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 取得组名
        /// </summary>
        public DataTable GetUserGroupName(string PriceUsed)
        {
            // Picks the highest non-negative threshold not above the given value: with thresholds
            // 0, 100 and 1000, a value of "250" returns the 100 group. A value below every
            // threshold gives an empty table, and non-numeric text throws from ToNumber.
            string strSql = "SELECT TOP 1 * FROM Web_UserGroup WHERE  " + ToNumber(PriceUsed) + " >= MinScore AND MinScore >= 0 ORDER BY MinScore DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 取得组ID
        /// </summary>
        public DataTable GetUserGroupID(string GroupName)
        {
            // Exact-name match: duplicate names return several rows and an unknown name returns an
            // empty table.
            string strSql = "SELECT [ID] FROM Web_UserGroup WHERE [Name]='" + utils.CheckStr(GroupName) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }


        /// <summary>
        /// 取得新会员默认组名
        /// </summary>
        /// <returns>返回默认组名</returns>
        public string GetUserGroupName()
        {
            // Returns the name of the non-negative group with the lowest MinScore, or whatever
            // DbHelper.ExecuteString yields when no such group exists.
            string strSql = "SELECT TOP 1 [Name] FROM Web_UserGroup WHERE MinScore >= 0 ORDER BY MinScore";
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 按步骤更新
        /// </summary>
        /// <param name="username">会员用户名</param>
        /// <param name="GroupID">组别ID</param>
        public int UpdateUserGroup(string username, string GroupID)
        {
            string strSql;
            // Sets GroupID directly without consulting Score; a later UpdateUserGroupWithScore
            // call recomputes it from score. Returns the affected row count.
            strSql = "Update Web_User Set GroupID=" + ToNumber(GroupID) + " WHERE [Name]='" + utils.CheckStr(username) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region UserCard

        /// <summary>
        /// 得到帐号全部信息
        /// </summary>
        /// <returns>返回帐号数据表</returns>
        public DataTable GetUserCardSearch(long id, 
                                           string Number, 
                                           string AdminName, 
                                           string UserName, 
                                           int DispenseOrder, 
                                           int DistributeStatus, 
                                           int IsLock, 
                                           string StartDate, 
                                           string EndDate)
        {
            // Uses -1 sentinels for id, DispenseOrder, DistributeStatus and IsLock, and empty
            // strings for the text filters. Number, AdminName and UserName are substring matches,
            // and the date range is inclusive by whole day on the Date column. Unlike the
            // three-argument overload, cards with IsDel set are included.
            string strSql = "SELECT * FROM Web_UserCard WHERE 1=1 ";

            if (id != -1)
                strSql += " AND [ID] = " + id + " ";
            if (Number.Length > 0)
                strSql += " AND [Number] LIKE '%" + utils.CheckStr(Number) + "%' ";
            if (AdminName.Length > 0)
                strSql += " AND [AdminName] Like '%" + utils.CheckStr(AdminName) + "%' ";
            if (UserName.Length > 0)
                strSql += " AND UserName Like '%" + utils.CheckStr(UserName) + "%' ";
            if (DispenseOrder != -1)
                strSql += " AND DispenseOrder       = " + DispenseOrder + " ";
            if (DistributeStatus != -1)
                strSql += " AND DistributeStatus = " + DistributeStatus + " ";
            if (IsLock != -1)
                strSql += " AND IsLock = " + IsLock + " ";
            if (StartDate.Length > 0)
                strSql += " AND DateDiff('d', '" + utils.CheckStr(StartDate) + "', Date) >= 0 ";
            if (EndDate.Length > 0)
                strSql += " AND DateDiff('d', Date, '" + utils.CheckStr(EndDate) + "') >= 0 ";

            strSql += " ORDER BY [ID] DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 依据编号取得帐号信息及充值消费信息
        /// </summary>
        /// <param name="Number">帐号</param>
        /// <returns>返回查询数据表</returns>
        public DataTable GetUserCardSearch(long id, string Number, string UserName)
        {
            // Only cards with IsDel = 0 are returned. Number uses LIKE with no % added, so unlike
            // the other overload it compares against the whole value. UserName is exact, and with
            // no ORDER BY the row order is whatever the database returns.
            string strSql = "SELECT * FROM Web_UserCard WHERE IsDel = 0 ";

            if (id != -1)
                strSql += " AND [ID] = " + id + " ";
            if (Number.Length > 0)
                strSql += " AND [Number] LIKE '" + utils.CheckStr(Number) + "' ";
            if (UserName.Length > 0)
                strSql += " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 锁定或解锁帐号
        /// </summary>
        /// <param name="ids">会员ids以逗号分割</param>
        /// <param name="blnLock">是否锁定</param>
        /// <returns>正数生动成功，零生动失败，负数生动部分成功</returns>
        public int LockUserCard(string ids, bool blnLock)
        {
            string strSql = "";
            string strLock = "";

            try
            {
                if (blnLock)
                    strLock = "1";
                else
                    strLock = "0";

                // Same rule as LockUser but on Web_UserCard: the affected row count is returned,
                // and 0 covers both no match and caught errors.
                strSql = "UPDATE Web_UserCard SET IsLock = " + strLock + " WHERE [ID] IN (" + ToIdList(ids) + ") ";

                return DbHelper.ExecuteNonQuery(strSql);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 把卡号分配给会员
        /// </summary>
        /// <param name="ids">卡号</param>
        /// <param name="uid">会员Name</param>
        /// <param name="DistributeName">分配人用户名</param>
        /// <returns>正数：成功， 0：未影响任何数据</returns>
        public int SetUserCardToUser(string ids, string uid, string DistributeName)
        {
            string strSql = "";
            //判断用户是否存在
            try
            {
                // A member who already holds any card, whatever its status, gets 0 and nothing is
                // changed.
                strSql = "SELECT [ID] FROM Web_UserCard WHERE UserName = '" + utils.CheckStr(uid) + "' ";
                DataTable dt = DbHelper.ExecuteDataTable(strSql);
                if (dt.Rows.Count > 0)
                    return 0;

                // The card is claimed only while undistributed and unlocked, so a card that is
                // already distributed, locked or unknown gives 0 affected rows. ids holds a single
                // card ID parsed by ToNumber.
                strSql = "UPDATE Web_UserCard SET " +
                        " [UserName]       = '" + utils.CheckStr(uid) + "', " +
                        "       DistributeName = '" + utils.CheckStr(DistributeName) + "', " +
                        "       DistributeStatus = 1 " +
                        " WHERE [ID] = " + ToNumber(ids) + " " +
                       "   AND DistributeStatus = 0 " +
                       "   AND IsLock = 0 ";
                return DbHelper.ExecuteNonQuery(strSql);

            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 批量增加帐号;
        /// </summary>
        /// <param name="CardList">卡号数组</param>
        /// <param name="src">充值卡数组</param>
        /// <returns>成功:返回影响的行数,失败或未影响任何数据:0;</returns>
        public int InsertUserCard(List<string> CardList, UserCard src) {
            int intResult = 0;
            string strSql = "";
            RijndaelCipher objAES = new RijndaelCipher("");

            try {
                // GetMaxID is read once before the loop and written as DispenseOrder for every
                // card, so all cards inserted by one call share that value.
                int max_id = GetMaxID("UserCard");
                for (int i = 0; i < CardList.Count; i++) {
                    try {
                        string strMD5Key = "";
                        string strCardPass = "";

                        // Each card gets a six-character uppercased random password, encrypted
                        // with RijndaelCipher keyed by utils.MD5 of the card number. Decrypting a
                        // stored password therefore needs the matching card number.
                        strCardPass = Genercard.RndString(6).ToUpper();
                        strMD5Key = utils.MD5(utils.CheckStr(CardList[i]));

                        objAES.Key = strMD5Key;
                        strCardPass = objAES.Encrypt(strCardPass);
                        strSql = "INSERT INTO Web_UserCard (" +
                                 "  [Number] " +
                                 "  , [Password] " +
                                 "  , [Price] " +
                                 "  , [CardPrise] " +
                                 "  , [DispenseCount] " +
                                 "  , EndDate " +
                                 "  , DispenseOrder " +
                                 "  , [AdminName] " +
                                 "  ) VALUES (  '" +
                                 utils.CheckStr(CardList[i]) + "',  '" +
                                 strCardPass + "',   " +
                                 src.Price + ",   " +
                                 src.CardPrise + ",   " +
                                 src.DispenseCount + ",  '" +
                                 src.EndDate + "',   " +
                                 max_id + ",  '" +
                                 utils.CheckStr(src.AdminName) + "'   )";

                        // Each insert has its own try, so a failing card is skipped and the rest
                        // continue. The result is the sum of affected rows: five numbers with one
                        // throwing return 4. Only an exception outside the loop returns 0.
                        intResult = intResult + DbHelper.ExecuteNonQuery(strSql);
                    }
                    catch {}
                }
                return intResult;
            }
            catch {
                return 0;
            }
        }
        #endregion

        #region UserAddress

        /// <summary>
        /// 获取会员收货地址
        /// </summary>
        /// <param name="UserName">会员用户名</param>
        /// <returns>返回会员收货地址</returns>
        public DataTable GetUserAddressByName(string UserName)
        {
            string strSql = "";

            // Exact user-name match, newest address first.
            strSql = "SELECT * FROM Web_UserAddress " + 
                       " WHERE UserName = '" + utils.CheckStr(UserName) +"' " + 
                       " ORDER BY ID DESC ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        #endregion

        /// <summary>
        /// Normalises a comma-separated ID list by parsing each trimmed entry as a long in the
        /// invariant culture and joining them back: " 3, 7 ,12" becomes "3,7,12". An empty entry
        /// (as in "" or "3,,7"), non-numeric text or a value beyond long range throws. Callers
        /// either catch that into 0 or let it propagate.
        /// </summary>
        private static string ToIdList(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = long.Parse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            return string.Join(",", parts);
        }

        private static string ToNumber(string value)
        {
            // Parses one decimal with NumberStyles.Number in the invariant culture, which allows
            // surrounding spaces, a sign, a '.' decimal point and ',' thousands separators, then
            // prints it back invariantly: " 1,200.50" becomes "1200.50". Empty or non-numeric text
            // throws FormatException.
            return decimal.Parse(value.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    }
}
