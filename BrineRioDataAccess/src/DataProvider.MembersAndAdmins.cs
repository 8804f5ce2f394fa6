/*
 * Builds SQL text by string concatenation and runs it through DbHelper to read and change member
 * data and back-office data. The member data covers messages, member groups, orders, member and
 * shop cards, and extra registration fields. The back-office data covers departments,
 * administrators, page menus and page or control permissions. Most methods assemble one statement
 * and return DbHelper's DataTable, scalar text or affected-row count as is; a few turn a count
 * into a bool, and two return -1 or 0 for a batch. Text values go through utils.CheckStr inside
 * quotes, while ids and id lists go through SafeNumber and are placed unquoted. No state is shared
 * between calls, so the multi-step methods (UpdateUserGroup, InsertShopCardLog, DeleteDepartment,
 * DeleteAdmin, GetPageRole) run their steps in sequence within a single call.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Entity;

namespace BrineRio.Data.Access
{
    public partial class DataProvider : IDataProvider
    {

        /// <summary>
        /// 只允许数字列表进入SQL
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SafeNumber(string value)
        {
            // Null or empty input is returned unchanged without scanning.
            if (string.IsNullOrEmpty(value))
                return value;
            for (int i = 0; i < value.Length; i++)
            {
                char ch = value[i];
                // A character passes if it is a digit, comma, space or dot, or a minus sign in the
                // first position only. For example, "3, 7,12" and "-5" pass, while "5-" and "1;2"
                // fail.
                bool ok = (ch >= '0' && ch <= '9') || ch == ',' || ch == ' ' || ch == '.' || (ch == '-' && i == 0);
                // A single bad character replaces the whole value with "0" rather than being
                // stripped, so "12a" becomes "0", not "12".
                if (!ok)
                    return "0";
            }
            // Every character passed, so the original text, spaces included, is returned for use
            // as a number or an IN list.
            return value;
        }

        /// <summary>
        /// 获取首页最新消息
        /// </summary>
        /// <param name="username">会员名称</param>
        /// <returns></returns>
        public string GetIndexmessagecount(string username)
        {
            // Counts unread messages (isread = 0) addressed to the member and returns the count as
            // text, for example "3".
            string sql = "SELECT COUNT(*) FROM Web_UserMsg WHERE MsgTo = '" + utils.CheckStr(username) + "' AND isread = 0";
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 修改消息状态
        /// </summary>
        /// <param name="username">会员名称</param>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public int UpdateMessageStatus(string id,string username)
        {
            // Both the id and the recipient must match, so an id belonging to another member's
            // message changes no rows and the method returns 0.
            string sql = "UPDATE Web_UserMsg SET isread = 1 WHERE [id] = "+SafeNumber(id)+" AND MsgTo = '" + utils.CheckStr(username) + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 获取发件箱信息
        /// </summary>
        /// <param name="username">会员名称</param>
        /// <returns></returns>
        public DataTable GetSendMessage(string username)
        {
            // Sent messages, highest id first, including rows flagged IsDel; GetIndexSendMessage
            // is the variant that drops them.
            string sql = "SELECT * FROM Web_UserMsg WHERE SendName = '" + utils.CheckStr(username) + "' ORDER BY [id] DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取发件箱信息
        /// </summary>
        /// <param name="username">会员名称</param>
        /// <returns></returns>
        public DataTable GetIndexSendMessage(string username)
        {
            string sql = "SELECT * FROM Web_UserMsg WHERE SendName = '" + utils.CheckStr(username) + "' AND IsDel = 0 ORDER BY [id] DESC";
            return DbHelper.ExecuteDataTable(sql);
        }


        /// <summary>
        /// 获取收件箱信息
        /// </summary>
        /// <param name="username">会员名称</param>
        /// <returns></returns>
        public DataTable GetReceiveMessage(string username)
        {
            // Received messages, highest id first, including soft-deleted rows;
            // GetIndexReceiveMessage is the variant that hides the IsDel = 1 rows set by
            // DeleteIndexUserMsg.
            string sql = "SELECT * FROM Web_UserMsg WHERE MsgTo = '" + utils.CheckStr(username) + "' ORDER BY [id] DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取个人中心收件箱信息
        /// </summary>
        /// <param name="username">会员名称</param>
        /// <returns></returns>
        public DataTable GetIndexReceiveMessage(string username)
        {
            // Hides messages that DeleteIndexUserMsg has flagged with IsDel = 1 for this
            // recipient.
            string sql = "SELECT * FROM Web_UserMsg WHERE MsgTo = '" + utils.CheckStr(username) + "' AND IsDel = 0 ORDER BY [id] DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取会员组网站信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetUserGroupInfo(string username)
        {
            // {username} is a placeholder filled in below, and WHERE 1=1 lets the optional
            // condition begin with AND.
            string sql = "SELECT G.* FROM (Web_UserGroup G INNER JOIN Web_User U ON U.GroupID = G.[ID]) WHERE 1=1 {username}";
            // A non-empty name restricts the result to that member's group. An empty name removes
            // the placeholder and returns one group row per joined member, so groups repeat. A
            // null name throws on .Length.
            if (username.Length > 0)
                sql = sql.Replace("{username}", " AND U.[Name] = '" + utils.CheckStr(username) + "' ");
            else
                sql = sql.Replace("{username}", "");
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 显示会员信息
        /// </summary>
        /// <param name="username">会员名称</param>
        /// <returns></returns>
        public DataTable GetIndexusergroup(string username)
        {
            // Returns one row per member with that name, holding all columns of the member's
            // group. There is no row if the name is unknown or its GroupID matches no group.
            string sql = "SELECT G.* FROM (Web_UserGroup G INNER JOIN Web_User U ON U.GroupID = G.[ID]) WHERE U.[Name] = '" + utils.CheckStr(username) + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 检查用户订单
        /// </summary>
        /// <param name="username">会员名称</param>
        /// <returns></returns>
        public bool CheckUserOrder(string username)
        {
            // Counts this member's orders whose StatusID is 5.
            string sql = "SELECT COUNT(*) FROM Web_Order WHERE username = '" + utils.CheckStr(username) + "' AND StatusID = 5";
            string status = DbHelper.ExecuteString(sql);
            // Any text other than "0" counts as true, so a count of "2" gives true.
            if (status != "0")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 根据会员名称与产品ID判断会员是否可以评论
        /// </summary>
        /// <param name="username"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CheckUserOrderProduct(string username,string id)
        {
            // Order lines are joined to their order by order number, so a line counts only when
            // the member has this product id in an order whose StatusID is 5.
            string sql = "SELECT COUNT(*) FROM (Web_OrderProduct OP INNER JOIN Web_Order O ON O.[Number] = OP.OrderNumber) WHERE OP.username = '" + utils.CheckStr(username) + "' AND O.StatusID = 5 AND OP.ProductID = " + SafeNumber(id);
            string status = DbHelper.ExecuteString(sql);
            if (status != "0")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="username"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DeleteIndexUserMsg(string ids, string username)
        {
            // Soft delete: rows stay in the table with IsDel = 1, and only messages addressed to
            // this member are touched. ids is a comma list such as "4,9,12"; any other character
            // makes SafeNumber send "0".
            string sql = "UPDATE Web_UserMsg SET IsDel = 1 WHERE id IN(" + SafeNumber(ids) + ") AND MsgTo = '" + utils.CheckStr(username) + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 获取默认会员组
        /// </summary>
        /// <returns></returns>
        public DataTable GetDefaultUserGroup()
        {
            // Every group flagged IsDefault = 1; the query does not limit how many rows come back.
            string sql = "SELECT * FROM Web_UserGroup WHERE IsDefault = 1";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 更换会员组
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public int UpdateUserGroup(string username)
        {
            // Moves a member to the group whose MinScore is the highest one not above the member's
            // Score. Returns 0 when no member or group is found or the group id is not positive;
            // otherwise returns the update's row count.
            string usergroup = "0";
            string sql = "SELECT Score FROM Web_User WHERE [Name] = '" + utils.CheckStr(username) + "'";
            string score = DbHelper.ExecuteString(sql);
            // An empty result means no member row with that name was found, and nothing is
            // changed.
            if (score == "")
            {
                return 0;
            }
            // The score text is placed unquoted on the left of the comparison. For example, a
            // Score of 120 with groups at MinScore 0, 100 and 200 selects the MinScore 100 group,
            // because 100 is the largest value not above 120.
            sql = "SELECT TOP 1 ID FROM Web_UserGroup WHERE " + score + " >= MinScore ORDER BY MinScore DESC";
            usergroup = DbHelper.ExecuteString(sql);
            // An empty result means every group's MinScore exceeds the score, so the member keeps
            // its current group.
            if (usergroup == "")
            {
                return 0;
            }
            // int.Parse throws FormatException if the returned id is not an integer, and only a
            // positive id is written.
            if (int.Parse(usergroup) > 0)
            {
                sql = "UPDATE Web_User SET GroupID = (" + usergroup + ") WHERE [Name] = '" + utils.CheckStr(username) + "'";
                return DbHelper.ExecuteNonQuery(sql);
            }

            return 0;
        }

        /// <summary>
        /// 更新会员卡信息
        /// </summary>
        /// <param name="number"></param>
        /// <param name="modifynum"></param>
        /// <returns></returns>
        public int UpdateUserCardInfo(string number, string modifynum)
        {
            // Subtracts modifynum from CardPrise of the card with this number. A value SafeNumber
            // rejects becomes 0, so nothing is subtracted; a leading minus such as "-10" adds 10
            // instead.
            string sql = "UPDATE Web_UserCard SET CardPrise = CardPrise - " + SafeNumber(modifynum) + " WHERE [Number] = '" + utils.CheckStr(number) + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// 更新购物卡信息
        /// </summary>
        /// <param name="number"></param>
        /// <param name="modifynum"></param>
        /// <returns></returns>
        public int UpdateShopCardInfo(string number, string modifynum)
        {
            // Same subtraction as UpdateUserCardInfo, applied to Web_ShopCard.
            string sql = "UPDATE Web_ShopCard SET CardPrise = CardPrise - " + SafeNumber(modifynum) + " WHERE [Number] = '" + utils.CheckStr(number) + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 插入会员卡记录
        /// </summary>
        /// <returns></returns>
        public int InsertUserCardLog(string number, string modifynum ,string ordernumber ,string username)
        {

            // Logs one member-card movement; the amount is written as a quoted string into Price,
            // leaving the conversion to the database column.
            string sql = "INSERT INTO Web_UserCardLog (" +
                    "  [Number]        ," +
                    "  OrderNumber      ," +
                    "  [Price]      ," +
                    "  UserName        " +
                    ") VALUES (" +
                    "  '" + utils.CheckStr(number) + "'," +
                    "  '" + utils.CheckStr(ordernumber) + "'," +
                    "  '" + utils.CheckStr(modifynum) + "'," +
                    "  '" + utils.CheckStr(username) + "'" +
                    "   )";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 按照卡号密码
        /// </summary>
        /// <returns></returns>
        public DataTable GetShopCardByNamePass(string cardnumber, string password)
        {
            // Returns all columns of the shop card with this number.
            string sql = "SELECT * FROM Web_ShopCard WHERE [Number] = '" + utils.CheckStr(cardnumber) + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 插入购物卡记录
        /// </summary>
        /// <returns></returns>
        public int InsertShopCardLog(string number, string modifynum, string ordernumber, string username)
        {
            // Counts the existing log rows for this card. The new row's Order is that count plus
            // one, so a card with 3 logs gets Order 4 and a first log gets 1.
            string order = DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_ShopCardLog WHERE [Number] = '" + utils.CheckStr(number) + "'");
            // int.Parse throws if the count text is not an integer.
            int ord = int.Parse(order) + 1;
            string sql = "INSERT INTO Web_ShopCardLog (" +
                    "  [Number]        ," +
                    "  OrderNumber      ," +
                    "  [Price ]      ," +
                    "  [Order]      ," +
                    "  UserName        " +
                    ") VALUES (" +
                    "  '" + utils.CheckStr(number) + "'," +
                    "  '" + utils.CheckStr(ordernumber) + "'," +
                    "  '" + utils.CheckStr(modifynum) + "'," +
                    "  '" + ord + "',"+
                    "  '" + utils.CheckStr(username) + "'" +
                    "   )";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 插入新注册会员自动生成的会员卡
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public int InsertNewRegUserCard(string username, ref string number, ref string password)
        {
            string strrnd = "";
            string encryptpassword = "";

            RijndaelCipher rijndael = new RijndaelCipher("");

            // A six-character random string, upper-cased, becomes the card password and is handed
            // back to the caller in plain form through the ref parameter.
            password = Genercard.RndString(6).ToUpper();
            // GetCard is asked for one card number and its first element is used; this number is
            // also returned through ref.
            number = Genercard.GetCard(1, "", "", "", "")[0];
            // The cipher key is the MD5 of the card number, so the same key can be rebuilt from
            // the number whenever the stored password is decrypted.
            strrnd = utils.MD5(number);
            rijndael.Key = strrnd;
            encryptpassword = rijndael.Encrypt(password);

            // Fixed values are written: Price and CardPrise 0, DispenseCount 1, DispenseOrder -1
            // and DistributeStatus 1. EndDate is ten years from now, written through DateTime's
            // current-culture text, so the database must accept that format.
            string sql = "INSERT INTO Web_UserCard (" +
                    "  [Number]        ," +
                    "  [Password]      ," +
                    "  UserName      ," +
                    "  [Price]         ," +
                    "  [CardPrise]     ," +
                    "  [DispenseCount] ," +
                    "  EndDate       ," +
                    "  [DispenseOrder] ," +
                    "  DistributeStatus, AdminName        " +
                    ") VALUES (" +
                    "  '" + number + "'," +
                    "  '" + encryptpassword + "'," +
                    "  '" + utils.CheckStr(username) + "'," +
                    "   0," +
                    "   0," +
                    "   1,"+
                    "  '"+System.DateTime.Now.AddYears(10)+"'," +
                    "   -1," +
                    "   1 , " + 
                    "  '系统自动'" +
                    "   )";

            // number and password are already assigned before the insert runs, so the caller sees
            // them even if the insert fails.
            return DbHelper.ExecuteNonQuery(sql);
        }

        public DataTable GetIndexmenucontent(string key)
        {
            // Menu entries for one category code, highest OrderID first.
            string sql = "SELECT * FROM Web_Menu WHERE MenuCategoryCode = '" + utils.CheckStr(key) + "' ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 更改最近登录时间与登录总次数
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public int UpdateUserLoginStatus(string username)
        {
            // NOW() is evaluated by the database rather than this server's clock, and LoginTimes
            // is incremented in the same statement without a prior read.
            string sql = "UPDATE Web_User SET LoginDate = NOW(),LoginTimes = LoginTimes + 1 WHERE [Name] = '" + utils.CheckStr(username) + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }

        public DataTable GetIndexuserregfields()
        {
            // Visible registration fields in ascending OrderID; UpdateUserFieldsShowStatus flips
            // the IsShow flag used here.
            string sql = "SELECT * FROM Web_UserRegFields WHERE IsShow = 1 ORDER BY OrderID ASC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 添加会员信息列表
        /// </summary>
        /// <param name="UserName">会员名</param>
        /// <param name="FieldList">会员信息集合</param>
        /// <returns></returns>
        public int InsertNewUserFields(string UserName, string FieldList)
        {
            // Stores all of a member's extra fields as one text value in a single row keyed by
            // username; FieldList is placed as given.
            string sql = "INSERT INTO Web_UserFields (username, fields) VALUES ('" + utils.CheckStr(UserName) + "','" + FieldList + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 修改会员额外字段信息
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public int UpdateUserFieldsByUserName(string UserName, string FieldList)
        {
            // Updates every Web_UserFields row for that username and returns 0 when the member has
            // none, a case CheckUserFieldExits can detect beforehand.
            string sql = "UPDATE Web_UserFields SET fields = '" + FieldList + "' WHERE username = '" + utils.CheckStr(UserName) + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// 根据会员名获取会员额外信息列表
        /// </summary>
        /// <param name="userName">会员名</param>
        /// <returns></returns>
        public DataTable GetUserFieldsByUserName(string userName)
        {
            string sql = "SELECT * FROM Web_UserFields WHERE username = '" + utils.CheckStr(userName) + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// True when at least one Web_UserFields row exists for the name; any count text other than
        /// "0" counts as true.
        /// </summary>
        public bool CheckUserFieldExits(string userName)
        {
            string sql = "SELECT COUNT(*) FROM Web_UserFields WHERE username = '" + utils.CheckStr(userName) + "'";
            string IsExits = string.Empty;
            IsExits = DbHelper.ExecuteString(sql);
            if (IsExits == "0") { return false; }
            else { return true; }

        }

        /// <summary>
        /// 显示隐藏标签
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int UpdateUserFieldsShowStatus(string ids)
        {
            // 1 - IsShow toggles between 0 and 1 in one statement, so calling twice restores the
            // original value. Rows with IsNeed = 2 are never toggled, and only one id is matched
            // because it is compared with =.
            string sql = "UPDATE Web_UserRegFields SET IsShow = 1 - IsShow WHERE id = " + SafeNumber(ids) + " AND IsNeed <> 2";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 取得大类的系统权限
        /// </summary>
        /// <returns></returns>
        public DataTable GetPageFirst()
        {
            // Top-level pages are the rows with SecondID = 0 and ThirdID = 0.
            string sql = "SELECT * FROM Web_Page WHERE SecondID = 0 AND ThirdID = 0 ORDER BY FirstID, SecondID, OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取得后台大类页面
        /// </summary>
        /// <returns></returns>
        public DataTable GetPageFrist(string AdminID)
        {
            DataTable dt = null;
            // Reads from the admin page-role view, filtered to top-level MenuPage rows for the
            // administrator whose [Name] equals AdminID.
            string sql = "SELECT * FROM Web_AdminPageRoleView  WHERE SecondID = 0    AND ThirdID = 0    AND [Name] = '" + utils.CheckStr(AdminID) + "'    AND CategoryCode = 'MenuPage'  ORDER BY FirstID, SecondID, OrderID";
            dt = DbHelper.ExecuteDataTable(sql);
            return dt;

        }

        /// <summary>
        /// 取得后台所有分类
        /// </summary>
        /// <returns></returns>
        public DataTable GetFirstPageWithLeft(string AdminID)
        {
            DataTable dt = null;
            // DISTINCT over these few columns keeps one row per distinct combination, and rows are
            // ordered by OrderID before FirstID, unlike GetPageFrist.
            string sql = "SELECT DISTINCT PageID,PageName,FirstID,OrderID FROM Web_AdminPageRoleView  WHERE SecondID = 0    AND ThirdID = 0    AND [Name] = '" + utils.CheckStr(AdminID) + "'    AND CategoryCode = 'MenuPage'  ORDER BY OrderID, FirstID";
            dt = DbHelper.ExecuteDataTable(sql);
            return dt;

        }

        /// <summary>
        /// 取得后台大类页面(只需要菜单)
        /// </summary>
        /// <returns></returns>
        public DataTable GetMenuPageFirst()
        {
            // All top-level MenuPage pages, with no permission filter.
            string sql = "SELECT * FROM Web_Page  WHERE SecondID = 0 AND ThirdID = 0 AND CategoryCode = 'MenuPage'  ORDER BY FirstID, SecondID, OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据ID取得所包含的小类
        /// </summary>
        /// <returns></returns>
        public DataTable GetPageSecond(string id)
        {
            // A second-level page belongs to a top-level page by sharing its FirstID, and has a
            // non-zero SecondID and ThirdID = 0.
            string sql = "SELECT * FROM Web_Page WHERE FirstID = " + SafeNumber(id) + " AND SecondID <> 0 AND ThirdID = 0 ORDER BY SecondID, OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Every second-level MenuPage row the named administrator has in the view, across all
        /// top-level pages.
        /// </summary>
        public DataTable GetPageSecondByName(string AdminId)
        {
            string sql = "SELECT * FROM Web_AdminPageRoleView  WHERE SecondID <> 0    AND ThirdID = 0    AND [Name] = '" + utils.CheckStr(AdminId) + "'    AND CategoryCode = 'MenuPage'  ORDER BY SecondID, OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取得二级页面
        /// </summary>
        /// <returns></returns>
        public DataTable GetPageSecond(string id, string AdminId)
        {
            // Same filter as GetPageSecond(id), but through the permission view for one
            // administrator name.
            string sql = "SELECT * FROM Web_AdminPageRoleView  WHERE FirstID = " + SafeNumber(id) + "    AND SecondID <> 0    AND ThirdID = 0    AND [Name] = '" + utils.CheckStr(AdminId) + "'    AND CategoryCode = 'MenuPage'  ORDER BY SecondID, OrderID";
            return DbHelper.ExecuteDataTable(sql);

        }

        /// <summary>
        /// 取得所有二级页面
        /// </summary>
        /// <returns></returns>
        public DataTable GetSecondPageWithLeft(string id, string AdminID)
        {
            // Second-level counterpart of GetFirstPageWithLeft: DISTINCT over the listed columns
            // plus OrderID-first ordering, with FilePath included.
            string sql = "SELECT DISTINCT PageID,PageName,FirstID,SecondID,OrderID,FilePath FROM Web_AdminPageRoleView  WHERE FirstID = " + SafeNumber(id) + "    AND SecondID <> 0    AND ThirdID = 0    AND [Name] = '" + utils.CheckStr(AdminID) + "'    AND CategoryCode = 'MenuPage'  ORDER BY OrderID, SecondID";
            return DbHelper.ExecuteDataTable(sql);

        }

        /// <summary>
        /// 取得后台所有二级菜单
        /// </summary>
        /// <returns></returns>
        public DataTable GetMenuPageSecond(string id)
        {
            // Second-level MenuPage pages under one FirstID, with no permission filter.
            string sql = "SELECT * FROM Web_Page  WHERE FirstID = " + SafeNumber(id) + "    AND SecondID <> 0    AND ThirdID = 0    AND CategoryCode = 'MenuPage'  ORDER BY SecondID, OrderID";
            return DbHelper.ExecuteDataTable(sql);

        }

        /// <summary>
        /// 取得管理员对页面的权限
        /// </summary>
        /// <returns></returns>
        public bool GetPageRole(string PageName, string AdminID)
        {
            DataTable dt = null;
            try
            {

                // Step one: A is the requested page by file path, and B is any top-level page
                // (SecondID = 0) sharing its FirstID. Rows appear only if the administrator holds
                // a role with power on that top-level page.
                string strSql = "SELECT B.[ID] AS PageID, B.[Name] AS PageName,B.FilePath,        D.*, E.[ID] AS AdminID, E.[Name] AS AdminName   FROM ((((Web_Page A  INNER JOIN Web_Page B ON A.FirstID = B.FirstID  ) INNER JOIN Web_PagePower C ON B.ID = C.PageID)  INNER JOIN Web_AdminRole D ON C.RoleID = D.RoleID)  INNER JOIN Web_Admin E ON D.AdminID = E.ID ) WHERE B.SecondID = 0 AND A.FilePath = '" + utils.CheckStr(PageName) + "' AND E.Name = '" + utils.CheckStr(AdminID) + "' ";
                dt = DbHelper.ExecuteDataTable(strSql);

                // Without a permission on the parent section, the check ends with false before the
                // page itself is tested.
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Step two: the administrator must also hold a role with power on the page
                    // whose FilePath matches, so access needs both the section and the page.
                    strSql = " SELECT A.[ID] AS PageID, A.[Name] AS PageName,A.FilePath,        C.*, D.[ID] AS AdminID, D.[Name] AS AdminName   FROM (((Web_Page A  INNER JOIN Web_PagePower B ON A.ID = B.PageID ) INNER JOIN Web_AdminRole C ON B.RoleID = C.RoleID ) INNER JOIN Web_Admin D ON C.AdminID = D.ID  ) WHERE A.FilePath = '" + utils.CheckStr(PageName) + "' AND D.[Name] = '" + utils.CheckStr(AdminID) + "' ";
                    dt = DbHelper.ExecuteDataTable(strSql);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;

                    }
                }
                else
                {
                    return false;


                }
            }
            catch (Exception e)
            {

                // Any exception from either query is reported as no permission.
                return false;

            }

        }

        public DataTable GetPageControlRole(string PageName, string AdminID)
        {
            // The joins run from control to its page, to control powers, to roles, to admin-role
            // links and finally to the administrator. The result has one row per control and
            // granting role on the named page.
            string sql = " SELECT A.[ID] AS PageControlID ,  A.[NAME] AS ControlName ,  B.[ID] AS PageID ,  B.[NAME] AS PageName ,  B.FILEPATH AS FilePath ,  C.* ,  F.[ID] AS AdminID ,  F.[NAME] AS [Name]  FROM (((((Web_PageControl A  INNER JOIN Web_Page B ON A.PageID = B.ID ) INNER JOIN Web_PageControlPower C ON A.ID = C.PageControlID ) INNER JOIN Web_Role D ON C.RoleID = D.ID ) INNER JOIN Web_AdminRole E ON D.ID = E.RoleID ) INNER JOIN Web_Admin F ON E.AdminID = F.ID ) WHERE B.FilePath = '" + utils.CheckStr(PageName) + "' AND F.[Name] = '" + utils.CheckStr(AdminID) + "'";
            return DbHelper.ExecuteDataTable(sql);

        }

        /// <summary>
        /// 取出所有部门
        /// </summary>
        /// <returns></returns>
        public DataTable GetDepartmentAll()
        {
            // All departments, including those flagged IsDel, highest id first.
            string sql = "SELECT [ID], [Name], ShortName, CreateDate, IsDel, [Creator]   FROM Web_Department  ORDER BY ID DESC ";


            return DbHelper.ExecuteDataTable(sql);

        }

        /// <summary>
        /// 根据条件取出
        /// </summary>
        /// <param name="shortName"></param>
        /// <returns></returns>
        public DataTable GetDepartmentSearch(string shortName, int isDel)
        {
            string sql = "SELECT [ID], [Name], ShortName, [CreateDate], IsDel, [Creator]   FROM Web_Department where 1=1 ";

            // An empty shortName adds no filter; otherwise a LIKE substring match is added.
            if (shortName != string.Empty)
            {
                sql = sql + " AND ShortName LIKE '%" + utils.CheckStr(shortName) + "%' ";
            }
            // Only 0 or 1 filters on IsDel; any other value, for example -1, returns both.
            if (isDel == 0 || isDel == 1)
            {
                sql = sql + " AND isDel=" + isDel + " ";
            }
            sql = sql + " ORDER BY ID DESC ";
            return DbHelper.ExecuteDataTable(sql);
        }


        /// <summary>
        /// 逻辑删除 部门
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int DeleteDepartmentStatus(string id)
        {
            // Soft delete of a comma list of ids. The value goes through CheckStr and then
            // SafeNumber, so any non-numeric character still turns the list into "0".
            string sql = "UPDATE Web_Department SET IsDel = 1  WHERE [id]  IN( " + SafeNumber(utils.CheckStr(id)) + ")";

            return DbHelper.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// 物理删除 部门
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DeleteDepartment(string ids)
        {
            string sql = "";
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

            // Administrators in these departments are moved to DeptID 0 before the departments are
            // deleted, so no admin row is left pointing at a removed department.
            sql = "UPDATE Web_Admin SET        DeptID = 0 WHERE DeptID IN (" + SafeNumber(utils.CheckStr(ids)) + ")";
            list.Add(sql);
            sql = "DELETE FROM Web_Department WHERE [id] IN (" + SafeNumber(utils.CheckStr(ids)) + ")";
            list.Add(sql);
            try
            {
                // Both statements are handed to ExcuteTransactionSql together, in list order.
                DbHelper.ExcuteTransactionSql(list);

                // Success is reported as -1 and any exception as 0, not as a row count.
                return -1;
            }
            catch
            {
                return 0;

            }


        }


        /// <summary>
        /// 增加部门
        /// </summary>
        /// <param name="department"></param>
        /// <returns></returns>
        public int InsertDepartment(Department department)
        {
            // Name, ShortName and Creator are quoted after CheckStr, CreateDate is quoted as its
            // ToString text, and IsDel is written unquoted.
            string sql = "INSERT INTO Web_Department(" +
            "        [Name],        ShortName,        CreateDate,        IsDel,       [Creator]" +
            "  ) VALUES (" +
            "  '" + utils.CheckStr(department.Name) + "'," +
            "  '" + utils.CheckStr(department.ShortName) + "'," +
            "  '" + department.CreateDate + "'," +
            "  " + department.IsDel + "," +
            "  '" + utils.CheckStr(department.Creator) + "' " +
            ")";

            return DbHelper.ExecuteNonQuery(sql);
        }

        public DataTable GetDepartmentById(string id)
        {
            // Matches by id through SafeNumber, so a rejected id is queried as 0.
            string sql = "SELECT * FROM Web_Department WHERE id =" + SafeNumber(id);
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 编辑部门
        /// </summary>
        /// <param name="department"></param>
        /// <returns></returns>
        public int UpdateDepartment(string id, Department department)
        {

            // Only Name and ShortName change; CreateDate, IsDel and Creator keep their stored
            // values.
            string sql = "UPDATE Web_Department SET        [Name] = '" + utils.CheckStr(department.Name) + "',        ShortName = '" + utils.CheckStr(department.ShortName) + "'" +
              "  WHERE id = " + SafeNumber(id) + "";
            return DbHelper.ExecuteNonQuery(sql);
        }

        #region 管理员
        /// <summary>
        /// 取出所有用户
        /// </summary>
        /// <returns></returns>
        public DataTable GetAdminAll()
        {
            string sql = "";
            // The LEFT JOIN keeps administrators whose DeptID matches no department, such as 0
            // after DeleteDepartment, with null department columns; Number is exposed as [No].
            sql = sql + "SELECT A.[ID], A.[Name], A.[Pass], A.DeptID, A.AddDate, A.LoginDate, A.LoginIP, A.TrueName, ";
            sql = sql + "       A.[Number] AS [No], A.[Sex], A.[Age], A.[Email], A.[Tel], A.IsLock, A.IsDel, A.[Creator], ";
            sql = sql + "       B.[Name] AS DeptName, B.ShortName, B.[CreateDate], B.IsDel AS B_IsDel, B.Creator AS B_Creator ";
            sql = sql + "  FROM Web_Admin AS A LEFT JOIN ";
            sql = sql + "       Web_Department AS B ON A.DeptID = B.[ID] ";
            sql = sql + " ORDER BY A.ID DESC";
            return DbHelper.ExecuteDataTable(sql);

        }

        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="id"></param>
        /// <param name="strName"></param>
        /// <param name="DeptId"></param>
        /// <param name="IsDel"></param>
        /// <param name="IsLock"></param>
        /// <returns></returns>
        public DataTable GetAdminSearch(long id, string strName, int DeptId, int IsDel, int IsLock)
        {
            string sql = "";
            sql = sql + "SELECT A.ID, A.[Name], A.[Pass], A.DeptID, A.AddDate, A.LoginDate, A.LoginIP, A.TrueName, ";
            sql = sql + "       A.[Number] As [No], A.[Sex], A.[Age], A.[Email], A.Tel, A.IsLock, A.IsDel, A.Creator, ";
            sql = sql + "       B.[Name] AS DeptName, B.ShortName, B.CreateDate, B.IsDel AS B_IsDel, B.Creator AS B_Creator ";
            sql = sql + "  FROM Web_Admin AS A LEFT JOIN ";
            // WHERE 1 = 1 lets each optional filter below start with AND.
            sql = sql + "       Web_Department AS B ON A.DeptID = B.[ID] WHERE 1 = 1";

            // -1 means no filter for id, DeptId, IsLock and IsDel. For example, (-1, "li", 3, -1,
            // 0) adds Name LIKE '%li%', DeptID = 3 and IsLock = 0, leaving id and IsDel open.
            if (id != -1)
            {
                sql = sql + " AND A.[ID] = " + id + " ";
            }
            // An empty strName adds no filter, while a null one throws on .Length.
            if (strName.Length != 0)
            {
                sql = sql + " AND A.[Name] LIKE '%" + utils.CheckStr(strName) + "%' ";
            }
            if (DeptId != -1)
            {
                sql = sql + " AND A.DeptID = " + DeptId + " ";
            }
            if (IsLock != -1)
            {
                sql = sql + " AND A.IsLock = " + IsLock + " ";
            }
            if (IsDel != -1)
            {
                sql = sql + " AND A.IsDel = " + IsDel + " ";
            }

            sql = sql + " ORDER BY A.[ID] DESC ";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取出指定用户
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public DataTable GetAdminByName(string uid)
        {
            // Matches on the login name column, not on the numeric ID.
            string sql = "SELECT * FROM Web_Admin  WHERE [Name] = '" + utils.CheckStr(uid) + "' ";

            return DbHelper.ExecuteDataTable(sql);

        }

        /// <summary>
        /// 增加用户
        /// </summary>
        /// <param name="admin"></param>
        /// <returns></returns>
        public int InsertAdmin(Admin admin)
        {
            // Text fields are quoted after CheckStr, while DeptID, Sex, Age, IsLock and IsDel are
            // concatenated unquoted through their ToString values.
            string sql = "INSERT INTO Web_Admin" +
            "([Name], [Pass], DeptID, TrueName, [Number], [Sex], [Age], [Email], [Tel], IsLock, IsDel, [Creator] " +
            ") VALUES (" +
            "'" + utils.CheckStr(admin.Name) + "', " +
            "'" + utils.CheckStr(admin.Pass) + "', " +
            " " + admin.DeptID + ", " +
            "'" + utils.CheckStr(admin.TrueName) + "', " +
            "'" + utils.CheckStr(admin.Number) + "', " +
            " " + admin.Sex + ",  " +
            " " + admin.Age + ", " +
            "'" + utils.CheckStr(admin.Email) + "', " +
            "'" + utils.CheckStr(admin.Tel) + "',  " +
            " " + admin.IsLock + ",  " +
            " " + admin.IsDel + ", " +
            "'" + utils.CheckStr(admin.Creator) + "' " +

           ")";

            return DbHelper.ExecuteNonQuery(sql);

        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DeleteAdmin(string ids)
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            // Role links are deleted before the administrators themselves. The administrator with
            // the smallest ID is excluded from both statements, so it is never removed here.
            list.Add("DELETE FROM Web_AdminRole WHERE AdminID IN (" + SafeNumber(ids) + ") AND AdminID NOT IN (SELECT MIN([ID]) FROM Web_Admin)");
            list.Add("DELETE FROM Web_Admin WHERE [ID] IN (" + SafeNumber(ids) + ") AND [ID] NOT IN (SELECT MIN([ID]) FROM Web_Admin)");
            try
            {
                // Both deletes run through ExcuteTransactionSql together; -1 means success and any
                // exception gives 0.
                DbHelper.ExcuteTransactionSql(list);

                return -1;
            }
            catch (Exception e)
            {
                return 0;
            }

        }


        /// <summary>
        /// 逻辑删除  用户
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DeleteAdminStatus(string ids)
        {
            // Soft delete; the [ID] > 1 condition leaves ID 1 and lower untouched.
            string sql = "UPDATE Web_Admin SET IsDel = 1 WHERE [ID] IN (" + SafeNumber(ids) + ") AND [ID] > 1";

            return DbHelper.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// 编辑用户
        /// </summary>
        /// <param name="admin"></param>
        /// <returns></returns>
        public int UpdateAdmin(string ids, Admin admin)
        {
            // <_Password> is a placeholder replaced below, and every other listed column is always
            // overwritten from admin.
            string sql = "UPDATE Web_Admin SET       [Name]     = '" + utils.CheckStr(admin.Name) + "',       <_Password>       DeptID   =  " + admin.DeptID + ",       TrueName = '" + utils.CheckStr(admin.TrueName) + "',       [Number]   = '" + utils.CheckStr(admin.Number) + "',       [Sex]      =  " + admin.Sex + ",       [Age]      =  " + admin.Age + ",       [Email]    = '" + utils.CheckStr(admin.Email) + "',       [Tel]      = '" + utils.CheckStr(admin.Tel) + "',       IsLock   =  " + admin.IsLock + ",       IsDel    =  " + admin.IsDel + ",       [Creator]  = '" + utils.CheckStr(admin.Creator) + "'" +
              "  WHERE id = " + SafeNumber(ids) + "";

            // An empty Pass removes the placeholder so the stored password is kept. Otherwise the
            // placeholder becomes a [Pass] assignment ending in a comma, so the DeptID assignment
            // follows correctly. A null Pass throws.
            if (admin.Pass.Length == 0)
                sql = sql.Replace("<_Password>", "");
            else
                sql = sql.Replace("<_Password>", "[Pass] = '" + utils.CheckStr(admin.Pass) + "', ");
            return DbHelper.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <param name="Uid"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        public int ChangeAdminPassword(string Uid, string Password)
        {

            // Sets the password for the administrator with this login name and returns the number
            // of rows changed, 0 if the name is unknown.
            string sql = "UPDATE Web_Admin SET  [Pass] = '" + utils.CheckStr(Password) + "'  WHERE [Name] = '" + utils.CheckStr(Uid) + "' ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion

        #region 页面

        /// <summary>
        /// 取得所有系统页面信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetPageAll()
        {
            // Because the WHERE clause tests B.MenuCategoryCode, pages whose CategoryCode matches
            // no PageCategory menu row are left out despite the LEFT JOIN.
            string sql = "SELECT A.*, B.[Name] AS CategoryName FROM Web_Page A  LEFT JOIN Web_Menu B          ON A.CategoryCode = B.[Code]         WHERE B.MenuCategoryCode = 'PageCategory'  ORDER BY A.FirstID, A.SecondID, A.OrderID";
            return DbHelper.ExecuteDataTable(sql);

        }

        /// <summary>
        /// 取得页面根据条件
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FirstID"></param>
        /// <param name="SecondID"></param>
        /// <param name="IsDel"></param>
        /// <param name="strName"></param>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        public DataTable GetPageSearch(long id, int FirstID, int SecondID, int IsDel, string strName, string strFilePath)
        {
            string sql = "";
            sql = sql + "SELECT A.*, B.[Name] AS CategoryName FROM Web_Page A  LEFT JOIN Web_Menu B          ON A.CategoryCode = B.[Code]         WHERE B.MenuCategoryCode = 'PageCategory' ";

            // -1 leaves id, FirstID, SecondID and IsDel unfiltered, and empty name or path strings
            // add no LIKE filter.
            if (id != -1)
            {
                sql = sql + " AND A.[ID] = " + id + " ";
            }
            if (FirstID != -1)
            {
                sql = sql + " AND A.FirstID = " + FirstID + " ";
            }
            if (SecondID != -1)
            {
                sql = sql + " AND A.SecondID = " + SecondID + " ";
            }
            if (IsDel != -1)
            {
                sql = sql + " AND A.IsDel = " + IsDel + " ";
            }
            if (strName.Length != 0)
            {
                sql = sql + " AND A.[Name] LIKE '%" + utils.CheckStr(strName) + "%' ";
            }
            if (strFilePath.Length != 0)
            {
                sql = sql + " AND A.FilePath LIKE '%" + utils.CheckStr(strFilePath) + "%' ";
            }
            sql = sql + " ORDER BY A.FirstID, A.SecondID, A.OrderID";
            return DbHelper.ExecuteDataTable(sql);

        }


        /// <summary>
        /// 取得父级ID
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        public DataTable GetPageID(string strFilePath)
        {
            try
            {
                // B is the top-level page sharing A's FirstID with an empty FilePath, so
                // FatherName is the section name for the page at strFilePath. There is no row if
                // either side is missing.
                string sql = "SELECT A.[Name]    As [Name]      ,        A.FirstID As FirstID   ,        B.[Name]    As FatherName    FROM (Web_Page A INNER JOIN Web_Page B ON        A.FirstID = B.FirstID  ) WHERE A.FilePath = '" + utils.CheckStr(strFilePath) + "' AND B.FilePath = '' AND B.SecondID = 0";
                return DbHelper.ExecuteDataTable(sql);
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
