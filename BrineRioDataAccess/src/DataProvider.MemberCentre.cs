/*
 * Builds Jet SQL text for the member centre and runs it through DbHelper: paged lists with their
 * totals, login by name, email or card number, the auto-login guid, addresses, favourites,
 * coupons, card and score logs, and site messages. List screens pair a Get...Page method with a
 * Get...Count method. Each pair builds its filter from the same where-fragment helper (UserWhere,
 * CardWhere, MessageWhere) or from a repeated inline condition. Every fragment starts with AND so
 * it can follow WHERE 1=1 directly. Paging goes through GetTablePage, or through inline queries
 * that append PageIn's condition and sort by ID descending.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BrineRio.Common;
using BrineRio.Entity;

namespace BrineRio.Data.Access
{
    /// <summary>
    /// 会员中心：各列表的分页与总数、登录、地址、收藏、卡、消息（Jet SQL）
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region 分页共用
        /// <summary>
        /// 按用户名过滤（用户名为空时不过滤）
        /// </summary>
        private static string UserWhere(string UserName)
        {
            // An empty user name gives an empty fragment, so the caller gets rows for all users.
            // Otherwise the name goes through EscapeSqlText and is placed between quotes. Null is
            // not equal to "", so a null name takes the filtering branch.
            return UserName != "" ? " AND UserName = '" + EscapeSqlText(UserName) + "' " : "";
        }

        /// <summary>
        /// 单表分页，按 ID 倒序
        /// </summary>
        private static DataTable GetTablePage(string table, string where, int pageIndex, int pageSize)
        {
            // table is inserted as raw SQL text, and where must begin with AND. PageIn receives
            // the outer key A.ID, the inner column ID, the same table and the same filter, and its
            // condition limits the rows to the requested page. The outer ORDER BY puts the newest
            // IDs first.
            return DbHelper.ExecuteDataTable("SELECT A.* FROM " + table + " A WHERE 1=1 " + PageIn("A.ID", "ID", table, where, pageIndex, pageSize) + " ORDER BY A.ID DESC");
        }

        /// <summary>
        /// 单表记录数
        /// </summary>
        private static int GetTableCount(string table, string where)
        {
            // Counts non-null IDs under the where fragment the matching page method uses.
            // ExecuteString returns text that Convert.ToInt32 parses; for example "12" becomes 12.
            return Convert.ToInt32(DbHelper.ExecuteString("SELECT COUNT(ID) AS NUM FROM " + table + " WHERE 1 = 1 " + where));
        }
        #endregion

        #region 登录与会员
        /// <summary>
        /// 用户名、邮箱或会员卡号加密码登录；成功时 username 改为用户名并返回 "1"
        /// </summary>
        public string CheckUserLoginEmailOrCard(ref string username, string password)
        {
            // Both inputs are escaped once and reused in all three alternatives. The LEFT JOIN
            // keeps users without a card, so a name or email match still works for them. A user
            // with several cards can produce several rows.
            string name = EscapeSqlText(username), pass = EscapeSqlText(password);
            string sqlstr = "SELECT u.[Name] FROM Web_User u LEFT JOIN Web_UserCard uc ON uc.UserName = u.[Name]"
                + " WHERE (u.[Name] = '" + name + "' AND u.[Password] = '" + pass + "')"
                + " OR (u.Email = '" + name + "' AND u.[Password] = '" + pass + "')"
                + " OR (uc.[Number] = '" + name + "' AND u.[Password] = '" + pass + "')";
            DataTable dt = DbHelper.ExecuteDataTable(sqlstr);
            // When nothing matches, the method returns "0" and username keeps the caller's input.
            if (dt.Rows.Count == 0)
                return "0";
            // Only the first row is read, and the caller's variable is replaced with that account
            // name. A login typed as an email or card number therefore ends with the stored user
            // name.
            username = dt.Rows[0]["Name"].ToString();
            return "1";
        }

        /// <summary>
        /// 自动登录：guid 只留给这个用户
        /// </summary>
        public void UpdateUserGuid(string name, string guid)
        {
            // Both updates run in one transaction list, in this order: the guid is first cleared
            // from any user holding it, then set on the named user. Reversing the order would
            // clear the guid just given to this user.
            List<string> sqlList = new List<string>();
            sqlList.Add("UPDATE Web_User SET [Guid] = null WHERE [Guid] = '" + utils.CheckStr(guid) + "'");
            sqlList.Add("UPDATE Web_User SET [Guid] = '" + utils.CheckStr(guid) + "' WHERE [Name] = '" + utils.CheckStr(name) + "'");
            DbHelper.ExcuteTransactionSql(sqlList);
        }

        /// <summary>
        /// 获取用户组名称
        /// </summary>
        public DataTable GetUserGradeName(string UserName)
        {
            // The INNER JOIN means an unknown user, or one whose GroupID matches no group, gives
            // an empty table.
            return DbHelper.ExecuteDataTable("SELECT G.[Name] FROM Web_UserGroup G INNER JOIN Web_User U ON G.ID = U.GroupID WHERE U.[Name] = '" + utils.CheckStr(UserName) + "'");
        }
        #endregion

        #region 订单、评论与留言
        /// <summary>
        /// 会员已完成订单中的商品（去重）
        /// </summary>
        private static string NeedReviewProducts(string UserName, string more)
        {
            // Returns SQL text, not data: the distinct product IDs from this user's orders whose
            // StatusID is 5. The join with Web_Product drops products that no longer exist. more
            // is appended raw and must begin with AND. The count passes B.IsReview = 0, and the
            // page passes an empty string.
            return "SELECT DISTINCT ProductID FROM (Web_Order A INNER JOIN Web_OrderProduct B ON B.OrderNumber = A.[Number]) INNER JOIN Web_Product C ON B.ProductID = C.ID"
                + " WHERE A.UserName = '" + EscapeSqlText(UserName) + "' AND StatusID = 5" + more;
        }

        /// <summary>
        /// 获取需要评论的商品
        /// </summary>
        public DataTable GetNeedReviewProductPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // The distinct-ID subquery is wrapped as a derived table named Dt and handed to PageIn
            // as its source, with ProductID as the inner column. Only those products' details come
            // back, newest ID first.
            return DbHelper.ExecuteDataTable("SELECT A.ID, A.[Name], A.ShortName, A.MarketPrice, A.MemberPrice, A.SrcDetail FROM Web_Product A WHERE 1=1 "
                + PageIn("A.ID", "ProductID", "(" + NeedReviewProducts(UserName, "") + ") AS Dt", "", pageIndex, pageSize) + " ORDER BY A.ID DESC");
        }

        /// <summary>
        /// 获取需要评论的商品总数
        /// </summary>
        public int GetNeedReviewProductCountByUserName(string UserName)
        {
            // Wraps the subquery with the extra B.IsReview = 0 condition, so only products with an
            // order line whose IsReview is 0 are counted.
            return Convert.ToInt32(DbHelper.ExecuteString("SELECT COUNT(ProductID) AS NUM FROM (" + NeedReviewProducts(UserName, " AND B.IsReview = 0") + ") AS DtRow"));
        }

        /// <summary>
        /// 获取商品评论总数
        /// </summary>
        public int GetProductReviewCountByProductId(string ProductID)
        {
            // Counts only reviews that are passed and not deleted. ProductID arrives as a string
            // and goes through SqlNumber before it enters the SQL.
            return GetTableCount("Web_ProductReview", " AND IsPass = 1 AND IsDel = 0 AND ProductID = " + SqlNumber(ProductID));
        }

        /// <summary>
        /// 获取客户评论
        /// </summary>
        public DataTable GetProductReviewPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // The paging filter on Web_ProductReview keeps undeleted reviews of the user. The LEFT
            // JOIN keeps a review whose product row is gone, and its ProductName is then null.
            return DbHelper.ExecuteDataTable("SELECT A.*, B.[Name] AS ProductName FROM Web_ProductReview A LEFT JOIN Web_Product B ON B.ID = A.ProductID WHERE 1=1 "
                + PageIn("A.ID", "ID", "Web_ProductReview", " AND IsDel = 0 " + UserWhere(UserName), pageIndex, pageSize) + " ORDER BY A.ID DESC");
        }

        /// <summary>
        /// 客户商品评论总数
        /// </summary>
        public int GetProductReviewCountByUserName(string UserName)
        {
            // Uses the same filter as the page query: undeleted reviews, for every user when
            // UserName is empty.
            return GetTableCount("Web_ProductReview", " AND IsDel = 0 " + UserWhere(UserName));
        }

        /// <summary>
        /// 会员的文章评论，分页（ArticleName 为文章标题）
        /// </summary>
        public DataTable GetArticleReviewPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // The LEFT JOIN keeps reviews whose article row is gone; ArticleName is null for them.
            // The only filter is the user.
            return DbHelper.ExecuteDataTable("SELECT A.*, B.Title AS ArticleName FROM Web_ArticleReview A LEFT JOIN Web_Article B ON B.ID = A.ArticleID WHERE 1=1 "
                + PageIn("A.ID", "ID", "Web_ArticleReview", UserWhere(UserName), pageIndex, pageSize) + " ORDER BY A.ID DESC");
        }

        /// <summary>
        /// Total for GetArticleReviewPageByUserName with the same UserWhere filter; an empty
        /// UserName counts every article review.
        /// </summary>
        public int GetArticleReviewCountByUserName(string UserName)
        {
            return GetTableCount("Web_ArticleReview", UserWhere(UserName));
        }

        /// <summary>
        /// 会员留言，分页（MenuName 为留言类型）
        /// </summary>
        public DataTable GetGBookPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // The subquery narrows Web_Menu to category 'lylx' before the LEFT JOIN. MenuName
            // therefore comes only from that category and is null when MenuID has no match there.
            return DbHelper.ExecuteDataTable("SELECT A.*, B.[Name] AS MenuName FROM Web_GBook A LEFT JOIN (SELECT Code, [Name] FROM Web_Menu WHERE MenuCategoryCode = 'lylx') B ON A.MenuID = B.Code WHERE 1=1 "
                + PageIn("A.ID", "ID", "Web_GBook", UserWhere(UserName), pageIndex, pageSize) + " ORDER BY A.ID DESC");
        }

        /// <summary>
        /// 个人留言数,根据用户名
        /// </summary>
        public int GetGBookCountByUserName(string UserName)
        {
            // Same filter as GetGBookPageByUserName.
            return GetTableCount("Web_GBook", UserWhere(UserName));
        }
        #endregion

        #region 地址与收藏
        /// <summary>
        /// 通过地址编号和用户名来查询地址
        /// </summary>
        public DataTable GetUserAddressById(long id, string username)
        {
            // id is a long, so it enters the SQL as a number. Because of the user-name condition,
            // an address ID owned by another user gives an empty table.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_UserAddress WHERE ID = " + id + " AND UserName = '" + EscapeSqlText(username) + "'");
        }

        /// <summary>
        /// Addresses of one user, or of every user when UserName is empty, with the newest ID
        /// first.
        /// </summary>
        public DataTable GetUserAddressPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            return GetTablePage("Web_UserAddress", UserWhere(UserName), pageIndex, pageSize);
        }

        public int GetUserAddressCountByUserName(string UserName)
        {
            return GetTableCount("Web_UserAddress", UserWhere(UserName));
        }

        /// <summary>
        /// 会员收藏的商品，分页
        /// </summary>
        public DataTable GetUserCollectPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // The INNER JOIN drops favourites whose product no longer exists. Src, MemberPrice and
            // IsOnSale are read from the product row.
            return DbHelper.ExecuteDataTable("SELECT A.*, B.[Name] AS ProductName, B.SrcDetail AS Src, B.MemberPrice, B.IsOnSale FROM Web_UserCollect A INNER JOIN Web_Product B ON A.ProductID = B.ID WHERE 1=1 "
                + PageIn("A.ID", "ID", "Web_UserCollect", UserWhere(UserName), pageIndex, pageSize) + " ORDER BY A.ID DESC");
        }

        /// <summary>
        /// Counts over the same inner join as the page query, so favourites of removed products are
        /// left out of the total too. The user filter is written with the A. prefix because two
        /// tables are joined.
        /// </summary>
        public int GetUserCollectCountByUserName(string UserName)
        {
            string sql = "SELECT COUNT(*) AS NUM FROM Web_UserCollect A INNER JOIN Web_Product B ON A.ProductID = B.ID WHERE 1=1 ";
            if (UserName != "")
                sql += " AND A.UserName = '" + EscapeSqlText(UserName) + "' ";
            return Convert.ToInt32(DbHelper.ExecuteString(sql));
        }

        /// <summary>
        /// 删除用户收藏
        /// </summary>
        public int DeleteUserCollect(string ids)
        {
            // ids is a list of record IDs passed through NumList for the IN clause. No user
            // condition is added. Returns the number of rows deleted.
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_UserCollect WHERE ID IN (" + NumList(ids) + ")");
        }
        #endregion

        #region 优惠券、购物卡、会员卡、充值卡、积分
        /// <summary>
        /// 分页获取用户可用的优惠券
        /// </summary>
        public DataTable GetUserCouponPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // from is a join, so PageIn gets the join text as its table and A.ID as both outer key
            // and inner column.
            const string from = "Web_UserCoupon A INNER JOIN Web_Coupon B ON A.CouponID = B.ID";
            // Lists only coupons that are undeleted and active, and whose coupon period holds the
            // current time: Now() must lie strictly between StartDate and EndDate.
            string where = " AND A.IsDel = 0 AND A.IsActive = 1 AND (B.StartDate < Now() AND B.EndDate > Now()) " + (UserName != "" ? " AND A.UserName = '" + EscapeSqlText(UserName) + "' " : "");
            return DbHelper.ExecuteDataTable("SELECT A.*, B.[Name], B.MinusPrice, B.StartDate, B.EndDate FROM " + from + " WHERE 1=1 "
                + PageIn("A.ID", "A.ID", from, where, pageIndex, pageSize) + " ORDER BY A.ID DESC");
        }

        public int GetUserCouponCountByUserName(string UserName)
        {
            // Repeats the page query's join and filters, so the total covers the same coupons as
            // the list.
            string strSql = "SELECT COUNT(A.ID) AS NUM FROM Web_UserCoupon A INNER JOIN Web_Coupon B ON A.CouponID = B.ID WHERE A.IsDel = 0 AND A.IsActive = 1 AND (B.StartDate < Now() AND B.EndDate > Now()) ";
            if (UserName != "")
                strSql += " AND A.UserName = '" + EscapeSqlText(UserName) + "' ";
            return Convert.ToInt32(DbHelper.ExecuteString(strSql));
        }

        /// <summary>
        /// 按用户名和卡号过滤
        /// </summary>
        private static string CardWhere(string UserName, string Number)
        {
            // Adds an optional card-number filter to the user filter. When both are empty, the
            // result is an empty fragment and every row of the table qualifies.
            return UserWhere(UserName) + (Number != "" ? " AND [Number] = '" + EscapeSqlText(Number) + "' " : "");
        }

        /// <summary>
        /// 分页取得用户购物卡记录信息
        /// </summary>
        public DataTable GetShopCardLogPageByUserName(string UserName, string Number, int pageIndex, int pageSize)
        {
            // Log rows of the user's shop cards, narrowed to one card when Number is non-empty.
            return GetTablePage("Web_ShopCardLog", CardWhere(UserName, Number), pageIndex, pageSize);
        }

        public int GetShopCardLogCountByUserName(string UserName, string Number)
        {
            return GetTableCount("Web_ShopCardLog", CardWhere(UserName, Number));
        }

        /// <summary>
        /// 取得用户会员卡充值信息
        /// </summary>
        public DataTable GetUserCardLogPageByUserName(string UserName, string Number, int pageIndex, int pageSize)
        {
            // Same as the shop card log, but on Web_UserCardLog.
            return GetTablePage("Web_UserCardLog", CardWhere(UserName, Number), pageIndex, pageSize);
        }

        public int GetUserCardLogCountByUserName(string UserName, string Number)
        {
            return GetTableCount("Web_UserCardLog", CardWhere(UserName, Number));
        }

        public DataTable GetShopCardPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            return GetTablePage("Web_ShopCard", UserWhere(UserName), pageIndex, pageSize);
        }

        public int GetShopCardCountByUserName(string UserName)
        {
            return GetTableCount("Web_ShopCard", UserWhere(UserName));
        }

        /// <summary>
        /// 充值卡，分页（status 不为空时按充值状态过滤）
        /// </summary>
        public DataTable GetWebCardPageByUserName(string UserName, string Number, int pageIndex, int pageSize, string status)
        {
            // status is a numeric recharge state passed through SqlNumber. A null or empty status
            // lists every state.
            string where = UserWhere(UserName);
            if (!string.IsNullOrEmpty(status))
                where += " AND RechargeStatus = " + SqlNumber(status);
            return GetTablePage("Web_Card", where, pageIndex, pageSize);
        }

        public int GetWebCardCountByUserName(string UserName, string Number)
        {
            // Filters by user and, when Number is non-empty, by card number.
            return GetTableCount("Web_Card", CardWhere(UserName, Number));
        }

        /// <summary>
        /// 查询会员卡是否存在
        /// </summary>
        public DataTable GetUserCardByUserName(string Number)
        {
            // Looks up by card number only. An empty table means no card has that number.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_UserCard WHERE [Number] = '" + utils.CheckStr(Number) + "' ");
        }

        /// <summary>
        ///  查询用户是否绑定过会员卡
        /// </summary>
        public DataTable GetUserCardByUser(string UserName)
        {
            // Returns any card bound to this user. An empty table means the user has none.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_UserCard WHERE UserName = '" + utils.CheckStr(UserName) + "' ");
        }

        /// <summary>
        /// 绑定会员卡
        /// </summary>
        public int SetUserCardToUserName(string Number, string UserName)
        {
            // Writes the new owner onto the card with that number. Returns the rows updated, which
            // is 0 when no card has the number.
            return DbHelper.ExecuteNonQuery("UPDATE Web_UserCard SET UserName = '" + EscapeSqlText(UserName) + "' WHERE [Number] = '" + utils.CheckStr(Number) + "' ");
        }

        public DataTable GetUserScoreBuyLogPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            return GetTablePage("Web_UserScoreBuyLog", UserWhere(UserName), pageIndex, pageSize);
        }

        public int GetUserScoreBuyLogCountByUserName(string UserName)
        {
            return GetTableCount("Web_UserScoreBuyLog", UserWhere(UserName));
        }

        public DataTable GetUserScoreLogPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            return GetTablePage("Web_UserScoreLog", UserWhere(UserName), pageIndex, pageSize);
        }

        public int GetUserScoreLogCountByUserName(string UserName)
        {
            return GetTableCount("Web_UserScoreLog", UserWhere(UserName));
        }
        #endregion

        #region 站内消息
        /// <summary>
        /// 获取用户收到的消息
        /// </summary>
        public DataTable GetMessageById(string id, string username)
        {
            // The MsgTo condition returns the message only to its recipient. id goes through
            // SqlNumber.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_UserMsg WHERE ID = " + SqlNumber(id) + " AND MsgTo = '" + EscapeSqlText(username) + "'");
        }

        /// <summary>
        /// 获取用户收到或发出的消息
        /// </summary>
        public DataTable GetMessageBySendId(string id, string username)
        {
            // The escaped name is used for both the recipient match and the sender match, so
            // either party gets the row.
            username = EscapeSqlText(username);
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_UserMsg WHERE ID = " + SqlNumber(id) + " AND (MsgTo = '" + username + "' OR SendName = '" + username + "')");
        }

        /// <summary>
        /// 按发件人、收件人、已读过滤未删除的消息
        /// </summary>
        private static string MessageWhere(string SendName, string MsgTo, string IsRead)
        {
            // Starts with IsDel = 0, so deleted messages never appear. Each of the three filters
            // is added only when it is non-empty. With all three empty, every undeleted message
            // qualifies. IsRead is treated as a number.
            string strWhere = " AND IsDel = 0 ";
            if (SendName != "") strWhere += " AND SendName = '" + EscapeSqlText(SendName) + "' ";
            if (IsRead != "") strWhere += " AND IsRead = " + SqlNumber(IsRead) + " ";
            if (MsgTo != "") strWhere += " AND MsgTo = '" + EscapeSqlText(MsgTo) + "' ";
            return strWhere;
        }

        /// <summary>
        /// 获取指定用户分页发出消息
        /// </summary>
        public DataTable GetIndexSendMessagePageBySendName(string SendName, string MsgTo, string IsRead, int pageIndex, int pageSize)
        {
            // SendName, MsgTo and IsRead all narrow the same list, so one method serves sent and
            // received views, depending on which name is given.
            return GetTablePage("Web_UserMsg", MessageWhere(SendName, MsgTo, IsRead), pageIndex, pageSize);
        }

        /// <summary>
        /// 获取指定用户发出消息总数
        /// </summary>
        public int GetIndexSendMessageCountBySendName(string SendName, string MsgTo, string IsRead)
        {
            // Uses the same MessageWhere fragment, so the total matches the pages.
            return GetTableCount("Web_UserMsg", MessageWhere(SendName, MsgTo, IsRead));
        }
        #endregion
    }
}
