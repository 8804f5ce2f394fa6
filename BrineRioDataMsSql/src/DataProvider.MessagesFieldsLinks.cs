/*
 * Builds SQL Server statements as plain strings for site messages, user groups, order checks, user
 * and shop cards, registration fields, login, menus and links, and runs each one through DbHelper.
 * Each method returns a DataTable, an affected-row count, or a flag or number read from a single
 * scalar string. Numeric fragments and ID lists pass through SqlNumber, and text values pass
 * through SqlText before being wrapped in single quotes. Caller-chosen column lists pass through
 * SqlFieldList. The methods share no state besides DbHelper, so they can be called in any order;
 * only InsertShopCardLog runs two statements, counting before it inserts.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
namespace BrineRio.Data.MsSql
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// 只保留数字、逗号和小数点，首位可为负号
        /// </summary>
        private static string SqlNumber(string value)
        {
            // Null and empty input come back unchanged rather than being filtered.
            if (string.IsNullOrEmpty(value))
                return value;
            StringBuilder sb = new StringBuilder();
            // A character is kept only if it is a digit, a comma or a dot, or a minus sign at
            // index 0; anything else is dropped rather than rejected. So "-12,3a.4" becomes
            // "-12,3.4" and "1-2" becomes "12". Because commas survive, the result can serve as an
            // IN list such as "3,5,8".
            for (int i = 0; i < value.Length; i++)
            {
                char ch = value[i];
                if ((ch >= '0' && ch <= '9') || ch == ',' || ch == '.' || (ch == '-' && i == 0))
                    sb.Append(ch);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 将以$或逗号分隔的字段列表转换为带方括号的列名列表
        /// </summary>
        private static string SqlFieldList(string value)
        {
            // Both '$' and ',' separate names, so "Name$ [Src] ,ID" splits into three parts that
            // end up as "[Name],[Src],[ID]".
            string[] parts = value.Split(new char[] { '$', ',' });
            for (int i = 0; i < parts.Length; i++)
            {
                string name = parts[i].Trim();
                // A lone "*" passes through without brackets so that SELECT * still works.
                if (name == "*")
                {
                    parts[i] = name;
                    continue;
                }
                // Brackets are stripped only when something lies between them; "[]" keeps its
                // brackets and is then rejected by the character check.
                if (name.Length > 2 && name[0] == '[' && name[name.Length - 1] == ']')
                    name = name.Substring(1, name.Length - 2);
                // An empty part, as from "Name,,ID" or a trailing separator, throws
                // ArgumentException naming FieldList.
                if (name.Length == 0)
                    throw new ArgumentException("Invalid field list.", "FieldList");
                foreach (char ch in name)
                {
                    // Only letters, digits and underscores are allowed; a space, dot or dash
                    // inside a name throws instead of being removed.
                    if (!char.IsLetterOrDigit(ch) && ch != '_')
                        throw new ArgumentException("Invalid field list.", "FieldList");
                }
                // Every name is wrapped in brackets again here, so brackets the caller already
                // supplied are never doubled.
                parts[i] = "[" + name + "]";
            }
            return string.Join(",", parts);
        }
        #region User:用户相关操作
        /// <summary>
        /// 获取用户留言
        /// </summary>
        /// <param name="username">当前登录人</param>
        /// <param name="id">留言ID</param>
        public virtual DataTable GetMessageById(string id, string username)
        {
            // The ID filter and the recipient filter together return a message only when it was
            // sent to this user; any other ID yields an empty table.
            string sqlStr = "SELECT * FROM Web_UserMsg WHERE ID = " + SqlNumber(id) + " AND MsgTo = '" + SqlText(username) + "'";
            return DbHelper.ExecuteDataTable(sqlStr);
        }
        /// <summary>
        /// 获取用户留言
        /// </summary>
        public virtual DataTable GetMessageBySendId(string id, string username)
        {
            // Unlike GetMessageById, a row also matches when the user is the sender, so both ends
            // of a conversation can open it.
            string sqlStr = "SELECT * FROM Web_UserMsg WHERE ID = " + SqlNumber(id) + " AND (MsgTo = '" + SqlText(username) + "' or SendName = '" + SqlText(username) + "')";
            return DbHelper.ExecuteDataTable(sqlStr);
        }
        /// <summary>
        /// 获取指定用户分页发出消息
        /// </summary>
        public virtual DataTable GetIndexSendMessagePageBySendName(string SendName, string MsgTo, string IsRead, int pageIndex, int pageSize)
        {
            // Each filter is added only when its argument is non-empty, and IsDel = 0 is always
            // appended, so soft-deleted messages never appear.
            String strWhere = string.Empty;
            if (SendName != "")
                strWhere = strWhere + " AND SendName = '" + SqlText(SendName) + "' ";
            if (IsRead != "")
                strWhere = strWhere + " AND IsRead = '" + SqlText(IsRead) + "' ";
            if (MsgTo != "")
                strWhere = strWhere + " AND MsgTo = '" + SqlText(MsgTo) + "' ";
            strWhere = strWhere + " AND IsDel = 0";
            // Paging uses TOP with NOT IN: the inner query takes the (pageIndex - 1) * pageSize
            // newest IDs to skip, and the middle query takes the next pageSize IDs. For pageIndex
            // 3 and pageSize 10 it skips the 20 newest and returns the 21st to 30th by descending
            // ID. For pageIndex 1 the inner TOP is 0, so nothing is skipped.
            string sqlStr = @"SELECT A.* 
                            FROM Web_UserMsg A
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" ID FROM Web_UserMsg 
                        WHERE 1=1  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize)
                            + @" ID from Web_UserMsg 
                                    WHERE  1=1 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";
            // The page's IDs are joined back to Web_UserMsg to fetch full rows; the outer select
            // has no ORDER BY of its own.
            sqlStr += " )  AS pageTable ON pageTable.Id=A.Id ";
            // @Condition is plain text replaced in both places, not a SQL parameter, so the
            // skipped ID set and the taken ID set use identical filters.
            sqlStr = sqlStr.Replace("@Condition", strWhere);
            return DbHelper.ExecuteDataTable(sqlStr);
        }
        /// <summary>
        /// 获取指定用户发出消息总数
        /// </summary>
        public virtual int GetIndexSendMessageCountBySendName(string SendName, string MsgTo, string IsRead)
        {
            // Uses the same filters as GetIndexSendMessagePageBySendName, including IsDel = 0, so
            // the total matches the rows that paging walks through.
            String strWhere = @"SELECT COUNT(ID) AS NUM
                            FROM Web_UserMsg 
                            WHERE IsDel = 0  ";

            if (SendName != "")
                strWhere = strWhere + " AND SendName = '" + SqlText(SendName) + "' ";
            if (IsRead != "")
                strWhere = strWhere + " AND IsRead = '" + SqlText(IsRead) + "' ";
            if (MsgTo != "")
                strWhere = strWhere + " AND MsgTo = '" + SqlText(MsgTo) + "' ";
            // The scalar comes back as a string, and Convert.ToInt32 turns it into the count; a
            // non-numeric string throws FormatException.
            return Convert.ToInt32(DbHelper.ExecuteString(strWhere));
        }
        /// <summary>
        /// 获取用户接收的消息
        /// </summary>
        /// <param name="username">当前登录的用户名</param>
        public virtual DataTable GetReceiveMessage(string username)
        {
            // Returns every message addressed to the user, deleted or not, newest ID first.
            string sqlStr = "SELECT * FROM Web_UserMsg WHERE MsgTo = '" + SqlText(username) + "' ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(sqlStr);
        }
        /// <summary>
        /// 获取用户接收的消息
        /// </summary>
        /// <param name="username">当前登录的用户名</param>
        public virtual DataTable GetIndexReceiveMessage(string username)
        {
            // Same as GetReceiveMessage, but hides soft-deleted rows whose IsDel is 1.
            string sqlStr = "SELECT * FROM Web_UserMsg WHERE MsgTo = '" + SqlText(username) + "' AND IsDel = 0 ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(sqlStr);
        }
        /// <summary>
        /// 获取用户组对象
        /// </summary>
        /// <returns>用户组对象表</returns>
        public virtual DataTable GetUserGroupInfo(string username)
        {
            // The name filter sits in the inner join's condition, which returns the same rows as a
            // WHERE clause would: the named user's group, or no rows when the name is unknown.
            string sqlStr = "SELECT G.* FROM Web_UserGroup G INNER JOIN Web_User U ON U.GroupID = G.ID AND U.Name = '" + SqlText(username) + "'";

            return DbHelper.ExecuteDataTable(sqlStr);
        }
        /// <summary>
        /// 获得用户组信息
        /// </summary>
        public virtual DataTable GetIndexusergroup(string username)
        {
            // Square brackets are removed from the name before SqlText runs, so "[bob]" looks up
            // "bob".
            username = username.Replace("[", "").Replace("]", "");
            string sqlstr = "SELECT G.* FROM Web_UserGroup G INNER JOIN Web_User U ON U.GroupID = G.ID WHERE U.Name = '" + SqlText(username) + "'";
            return DbHelper.ExecuteDataTable(sqlstr);
        }

        /// <summary>
        /// 检查用户是否有已经完结的订单 status = 5完结档
        /// </summary>
        public virtual bool CheckUserOrder(string username)
        {
            // Any result other than the string "0" returns true, so a single order with StatusID 5
            // is enough.
            string sqlstr = "SELECT COUNT(*) FROM Web_Order WHERE username = '" + SqlText(username) + "' AND StatusID = 5";
            string result = DbHelper.ExecuteString(sqlstr);
            if (result != "0")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 检查购买记录
        /// </summary>
        public virtual bool CheckUserOrderProduct(string username, string id)
        {
            // The join to Web_Order is what restricts matches to products on this user's orders
            // with StatusID 5; id is placed unquoted, so it goes through SqlNumber.
            string sqlstr = "SELECT COUNT(*) FROM Web_OrderProduct OP INNER JOIN Web_Order O ON O.Number = OP.OrderNumber WHERE OP.username = '" + SqlText(username) + "' AND O.StatusID = 5 AND OP.ProductID = " + SqlNumber(id);
            string result = DbHelper.ExecuteString(sqlstr);
            if (result != "0")
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 删除站内短消息
        /// </summary>
        /// <param name="ids">消息id字符串，多个用，隔开</param>
        /// <param name="username">用户名</param>
        public virtual int DeleteIndexUserMsg(string ids, string username)
        {
            // This is a soft delete: rows are flagged IsDel = 1 and stay in the table. An ids
            // value such as "3,5,8" keeps its commas through SqlNumber and forms the IN list.
            string sqlstr = "UPDATE Web_UserMsg SET IsDel = 1 WHERE id IN(" + SqlNumber(ids) + ") ";
            // With an empty username no recipient filter is added, so the listed messages are
            // flagged whoever they were sent to. Otherwise only messages sent to that user change,
            // and the returned count shows how many did.
            if (username != "")
                sqlstr = sqlstr + " AND MsgTo = '" + SqlText(username) + "' ";

            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        /// <summary>
        /// 获取默认的用户组信息
        /// </summary>
        public virtual DataTable GetDefaultUserGroup()
        {
            // Returns every row with IsDefault = 1, not just the first.
            string sqlstr = "SELECT * FROM Web_UserGroup WHERE IsDefault = 1";

            return DbHelper.ExecuteDataTable(sqlstr);
        }
        /// <summary>
        /// 升级会员组
        /// </summary>
        /// <param name="username">用户名</param>
        public virtual int UpdateUserGroup(string username)
        {

            // The correlated subquery picks the group with the highest MinScore not above the
            // user's Score. With MinScore values 0, 100 and 200 and a Score of 150, GroupID
            // becomes the group at 100. If no MinScore is low enough, the subquery is empty and
            // GroupID is set to NULL.
            string sqlstr = "UPDATE Web_User SET GroupID = (SELECT TOP 1 ID FROM Web_UserGroup WHERE Web_User.Score >= MinScore ORDER BY MinScore DESC) WHERE [Name] = '" + SqlText(username) + "'";

            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        /// <summary>
        /// 更新用户实卡信息
        /// </summary>
        /// <param name="number">卡号</param>
        /// <param name="modifynum">变化金额</param>
        public virtual int UpdateUserCardInfo(string number, string modifynum)
        {
            // modifynum is subtracted from the balance, so "30" lowers CardPrise by 30, while
            // "-30" raises it by 30 because the leading minus survives SqlNumber.
            string sqlstr = @"UPDATE Web_UserCard SET CardPrise = CardPrise - " + SqlNumber(modifynum)
                               + " WHERE Number = '" + SqlText(number) + "'";

            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        /// <summary>
        /// 更新购物卡的信息
        /// </summary>
        /// <param name="number">卡号</param>
        /// <param name="modifynum">变化金额</param>
        public virtual int UpdateShopCardInfo(string number, string modifynum)
        {
            // Same arithmetic as UpdateUserCardInfo, applied to Web_ShopCard.
            string sqlstr = @"UPDATE Web_ShopCard SET CardPrise = CardPrise - " + SqlNumber(modifynum)
                               + " WHERE Number = '" + SqlText(number) + "'";

            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        /// <summary>
        /// 记录用户实卡使用日志
        /// </summary>
        public virtual int InsertUserCardLog(string number, string modifynum, string ordernumber, string username)
        {
            // The amount goes through SqlText and is quoted, not through SqlNumber as in the
            // balance update, so Price receives the text the caller passed; ordernumber ties the
            // log row to its order.
            string sqlstr = @"INSERT INTO Web_UserCardLog (
	                                                                              Number        ,
	                                                              OrderNumber      ,
	                                                              Price      ,
	                                                              UserName        
                                                            ) VALUES (
	                                                            '" + SqlText(number) + @"',
	                                                            '" + SqlText(ordernumber) + @"',
	                                                            '" + SqlText(modifynum) + @"',
	                                                            '" + SqlText(username) + @"'
	                                                             )";

            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        /// <summary>
        /// 根据购物卡号获得信息
        /// </summary>
        public virtual DataTable GetShopCardByNamePass(string cardnumber, string password)
        {
            // Looks up the card by number and returns all columns of the matching row.
            string sqlstr = "SELECT * FROM Web_ShopCard WHERE Number = '" + SqlText(cardnumber) + "'";

            return DbHelper.ExecuteDataTable(sqlstr);
        }
        /// <summary>
        /// 记录购物卡使用日志
        /// </summary>
        public virtual int InsertShopCardLog(string number, string modifynum, string ordernumber, string username)
        {
            // The [Order] value is the count of earlier log rows for this card plus one, so a card
            // with two logged uses gets 3; int.Parse throws if the count is not numeric.
            string result = DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_ShopCardLog WHERE Number = '" + SqlText(number) + "'");
            int num = int.Parse(result) + 1;
            // The count statement has to run before this insert because its result fills [Order].
            string sqlstr = @"INSERT INTO Web_ShopCardLog (
	                                                                              Number        ,
	                                                              OrderNumber      ,
	                                                              Price      ,
                                                                [Order]      ,
	                                                              UserName        
                                                            ) VALUES (
	                                                            '" + SqlText(number) + @"',
	                                                            '" + SqlText(ordernumber) + @"',
	                                                            '" + SqlText(modifynum) + @"',
	                                                            '" + num + @"',
	                                                            '" + SqlText(username) + @"'
	                                                             )";

            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        /// <summary>
        /// 为新注册的用户添加充值卡
        /// </summary>
        public virtual int InsertNewRegUserCard(string username, ref string number, ref string password)
        {
            // Order matters here: the card number must exist before its MD5 becomes the cipher
            // key, and the plain password must exist before it is encrypted. Number and password
            // go back to the caller in plain form through the ref parameters, while only the
            // encrypted password is stored.
            string md5password = "";
            string enpassword = "";
            BrineRio.Common.RijndaelCipher en = new BrineRio.Common.RijndaelCipher("");
            // A random six-character string, upper-cased, becomes the card password.
            password = BrineRio.Common.Genercard.RndString(6).ToUpper();
            // GetCard returns an array, and only its first element is used as the card number.
            number = BrineRio.Common.Genercard.GetCard(1, "", "", "", "")[0];
            md5password = BrineRio.Common.utils.MD5(number);
            // The key set here replaces the one given to the constructor, so each card's password
            // is encrypted with a key derived from that card's own number.
            en.Key = md5password;
            enpassword = en.Encrypt(password);
            // The card starts with Price and CardPrise at 0 and an end date ten years from now,
            // and is recorded as created automatically by the system ('系统自动').
            string sqlstr = @"INSERT INTO Web_UserCard (
	                                            Number        ,
	                                            Password      ,
	                                            UserName      ,
	                                            Price         ,
	                                            CardPrise     ,
	                                            DispenseCount ,
	                                            EndDate       ,
	                                            DispenseOrder ,
	                                            DistributeStatus,AdminName        
                                            ) VALUES (
	                                            '" + SqlText(number) + @"',
	                                            '" + SqlText(enpassword) + @"',
	                                            '" + SqlText(username) + @"', 
	                                             0, 
	                                             0, 
	                                             1,
	                                            '" + DateTime.Now.AddYears(10) + @"', -1,
	                                             1,'系统自动'
	                                             )";
            // number and password are already assigned when this runs, even if the insert affects
            // no rows.
            return DbHelper.ExecuteNonQuery(sqlstr);
        }

        #endregion
        #region Index:模板相关操作
        public virtual DataTable GetIndexmenucontent(string key)
        {
            // Returns the menu entries of one category, highest OrderID first.
            string sqlstr = "SELECT * FROM Web_Menu WHERE MenuCategoryCode = '" + SqlText(key) + "' ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sqlstr);
        }
        #endregion
        #region Index:用户登录的相关操作
        /// <summary>
        /// 更新用户登录状态信息
        /// </summary>
        public virtual int UpdateUserLoginStatus(string username)
        {
            // GETDATE() stamps the database server's clock, not the web server's, and LoginTimes
            // grows by one on each call.
            string sqlstr = @"UPDATE Web_User SET LoginDate = GETDATE(),LoginTimes = LoginTimes + 1 WHERE [Name] = '" + SqlText(username) + "'";
            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        #endregion
        #region Member(Fields):用户注册的相关操作
        public virtual DataTable GetIndexuserregfields()
        {
            // Only fields with IsShow = 1 are listed, in ascending OrderID.
            string sqlstr = "SELECT * FROM Web_UserRegFields WHERE IsShow = 1 ORDER BY OrderID ASC";

            return DbHelper.ExecuteDataTable(sqlstr);
        }
        public virtual int InsertNewUserFields(string UserName, string FieldList)
        {
            // The whole field list is stored as one string in the fields column, keyed by
            // username.
            string sqlstr = "INSERT INTO Web_UserFields (username, fields) VALUES ('" + SqlText(UserName) + "','" + FieldList + "')";

            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        public virtual int UpdateUserFieldsByUserName(string UserName, string FieldList)
        {
            // Affects 0 rows when the user has no Web_UserFields row yet; CheckUserFieldExits can
            // detect that case so that InsertNewUserFields is used instead.
            string sqlstr = "UPDATE Web_UserFields SET fields = '" + FieldList + "' WHERE username = '" + SqlText(UserName) + "'";

            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        public virtual DataTable GetUserFieldsByUserName(string userName)
        {
            string sqlstr = "SELECT * FROM Web_UserFields WHERE username = '" + SqlText(userName) + "'";

            return DbHelper.ExecuteDataTable(sqlstr);
        }
        public virtual bool CheckUserFieldExits(string userName)
        {
            // Only the exact string "0" means absent; any other result returns true.
            string sqlstr = "SELECT COUNT(*) FROM Web_UserFields WHERE username = '" + SqlText(userName) + "'";
            string result = string.Empty;
            result = DbHelper.ExecuteString(sqlstr);
            if (result == "0")
            {
                return false;
            }
            return true;
        }
        public virtual int UpdateUserFieldsShowStatus(string ids)
        {
            // 1 - IsShow flips 1 to 0 and 0 to 1, and rows with IsNeed = 2 are never toggled. ids
            // is compared with =, so it matches a single ID.
            string sqlstr = "UPDATE Web_UserRegFields SET IsShow = 1 - IsShow WHERE id = " + SqlNumber(ids) + " AND IsNeed <> 2";
            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        public virtual string CheckUserLoginEmailOrCard(ref string username, string password)
        {
            // The login value may be an account name, an e-mail address or a user-card number,
            // each checked against the same password. The LEFT JOIN keeps users without a card, so
            // name and e-mail logins still match.
            string sqlstr = @"SELECT       u.[Name]
                            FROM        Web_User u
                            LEFT JOIN   Web_UserCard uc
                            ON          uc.UserName = u.[Name]
                            WHERE (u.[name] = '" + SqlText(username) + "' AND u.password = '" + SqlText(password) + "')"
                            + " OR (u.[email] = '" + SqlText(username) + "' AND u.password = '" + SqlText(password) + "') "
                            + " OR (uc.Number = '" + SqlText(username) + "' AND u.password = '" + SqlText(password) + "') ";
            DataTable dt = new DataTable();

            dt = DbHelper.ExecuteDataTable(sqlstr);
            // No matching row means the login failed, reported as the string "0".
            if (dt.Rows.Count == 0)
            {
                return "0";
            }
            // On success the ref username is overwritten with the account name from the first row,
            // so an e-mail or card-number login hands the real name back. "1" signals success.
            username = dt.Rows[0]["Name"].ToString();
            return "1";
        }
        #region Link:链接的相关操作
        /// <summary>
        /// 获取链接信息
        /// </summary>
        public virtual DataTable GetLink()
        {
            // Returns all links, highest OrderID first.
            string sqlstr = "SELECT * FROM Web_Link  ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sqlstr);
        }
        /// <summary>
        /// 链接搜索
        /// </summary>
        public virtual DataTable GetLinkSearch(string txtName, string ddlLinkTypeId)
        {
            // WHERE 1=1 lets each optional filter start with AND.
            string sqlstr = "SELECT * FROM web_Link  WHERE 1=1 ";
            // An empty name adds no filter; otherwise the text may appear anywhere in the link
            // name.
            if (txtName != "")
            {
                sqlstr += " AND name LIKE '%" + SqlText(txtName) + "%'";
            }
            // "2" means no type filter; any other value is cleaned by SqlNumber and must equal
            // Type.
            if (ddlLinkTypeId != "2")
            {
                sqlstr += " AND Type=" + SqlNumber(ddlLinkTypeId);
            }
            sqlstr += " ORDER BY OrderID desc ";
            return DbHelper.ExecuteDataTable(sqlstr);
        }
        /// <summary>
        /// 根据id获取链接信息
        /// </summary>
        public virtual DataTable GetLinkById(string id)
        {
            // id goes unquoted into the filter, so SqlNumber first strips everything except
            // digits, commas, dots and a leading minus.
            string sqlstr = "SELECT * from Web_Link WHERE id=" + SqlNumber(id);
            return DbHelper.ExecuteDataTable(sqlstr);
        }
        /// <summary>
        /// 插入新的链接信息
        /// </summary>
        public virtual int InsertLink(BrineRio.Entity.Link info)
        {
            // Name, Href, Src, Description and Remark go through SqlText, while Type, ImgType and
            // OrderID are written from their string form inside quotes.
            string sqlstr = "INSERT INTO Web_Link(Name, Type, Href, ImgType, Src,Description,Remark,OrderID) VALUES ('" + SqlText(info.Name) +
                            "','" + info.Type + "','" + SqlText(info.Href) + "','" + info.ImgType + "','" + SqlText(info.Src) + "','"
                            + SqlText(info.Description) + "','" + SqlText(info.Remark) + "','" + info.OrderID + "')";
            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        /// <summary>
        /// 修改链接信息
        /// </summary>
        public virtual int EditLink(BrineRio.Entity.Link info, string id)
        {
            // Uses the same column handling as InsertLink; only the row with this id changes.
            string sqlstr = "UPDATE Web_Link SET Name = '" + SqlText(info.Name) + "', Type = '" + info.Type + "',Href = '" + SqlText(info.Href) + "', ImgType = '" + info.ImgType + "',Src = '" + SqlText(info.Src)
                      + "',Description = '" + SqlText(info.Description) + "',Remark = '" + SqlText(info.Remark) + "',OrderID = '" + info.OrderID + "' WHERE id = " + SqlNumber(id);
            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        /// <summary>
        /// 删除链接信息
        /// </summary>
        public virtual int DeleteLink(string ids)
        {
            // Unlike DeleteIndexUserMsg, this removes rows outright; an ids value such as "2,7"
            // forms the IN list.
            string sqlstr = "DELETE from web_Link WHERE id in(" + SqlNumber(ids) + ")";
            return DbHelper.ExecuteNonQuery(sqlstr);
        }
        /// <summary>
        /// 获取链接最大排序id
        /// </summary>
        public virtual DataTable GetLinkMaxOrderId()
        {
            // ISNULL turns the MAX of an empty table into 0, so the single returned row always
            // holds a number in column orderid.
            string sqlstr = "SELECT ISNULL(MAX(OrderID),0) AS orderid FROM Web_Link";
            return DbHelper.ExecuteDataTable(sqlstr);
        }
        #endregion
        /// <summary>
        /// 得到友情链接图片
        /// </summary>
        /// <param name="FieldList">字段列表</param>
        public virtual DataTable GetIndeximglinksearch(string FieldList)
        {
            // SqlFieldList throws ArgumentException for any name that is not made of letters,
            // digits or underscores, so bad input raises an exception before any query runs.
            FieldList = SqlFieldList(FieldList);
            // Only rows with Type = 1 are returned; GetIndexwordlinksearch is the Type = 0
            // counterpart.
            string sqlstr = "SELECT " + FieldList + " from Web_Link WHERE Type = 1 ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sqlstr);
        }
        /// <summary>
        /// 得到友情链接文字
        /// </summary>
        /// <param name="FieldList">字段列表</param>
        public virtual DataTable GetIndexwordlinksearch(string FieldList)
        {
            // Validated the same way as in GetIndeximglinksearch before being placed into the
            // SELECT.
            FieldList = SqlFieldList(FieldList);
            string sqlstr = "SELECT " + FieldList + " from Web_Link WHERE Type = 0 ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sqlstr);
        }
        #endregion
    }
}
