/*
 * Jet SQL access for orders and the back office. It covers editing and searching orders, changing
 * an order's price with a log row, crediting a referrer's score, deducting card balances, express
 * templates and sender addresses, invoice and refund records, delivery and payment statistics,
 * stock logs, out-of-stock registrations, shipping notices and browse history. Most methods build
 * one SQL string and run it through DbHelper. Multi-statement changes go through
 * DbHelper.ExcuteTransactionSql, or, in UpdateOrderPrice, through a DBTran with explicit commit
 * and rollback. Invoice and refund numbers come from GetDayNumber, which reads today's largest
 * four-digit suffix before the row is inserted. UserOrderSelect supplies the status, delivery and
 * payment names for the user order lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BrineRio.Common;
using BrineRio.Entity;

namespace BrineRio.Data.Access
{
    /// <summary>
    /// 订单、发货退货单、配送支付统计、库存缺货与发货通知（Jet SQL）
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region 订单
        /// <summary>
        /// id is the order Number, not a numeric ID. Only receiver contact and address fields are
        /// rewritten, each through utils.CheckStr. Returns the number of rows updated.
        /// </summary>
        public int UpdateOrderBasicInfo(string id, BrineRio.Entity.Order od)
        {
            string strSql = "UPDATE Web_Order SET ReceiveName = '" + utils.CheckStr(od.ReceiveName) + "', ReceiveTel = '" + utils.CheckStr(od.ReceiveTel)
                + "', ReceiveMobile = '" + utils.CheckStr(od.ReceiveMobile) + "', SendEmail = '" + utils.CheckStr(od.SendEmail) + "', ReceiveAddress = '" + utils.CheckStr(od.ReceiveAddress)
                + "', ReceivePostCode = '" + utils.CheckStr(od.ReceivePostCode) + "', Building = '" + utils.CheckStr(od.Building) + "' WHERE [Number] = '" + utils.CheckStr(id) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 按订单号串取订单（导出用），没填邮箱的取会员邮箱
        /// </summary>
        public DataTable GetOrderByNumber(string Number, string export)
        {
            // Number holds one or more order numbers, turned into a quoted IN list by
            // ToSqlQuotedList.
            DataTable dt = DbHelper.ExecuteDataTable("SELECT * FROM Web_Order WHERE [Number] IN (" + ToSqlQuotedList(Number) + ")");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A row with an empty SendEmail and a non-empty UserName gets the member's Email,
                // at the cost of one extra query per such row. The change is made in the DataTable
                // only and is not written back. If no user row exists, Rows[0] throws
                // IndexOutOfRangeException.
                if (dt.Rows[i]["SendEmail"].ToString().Equals(string.Empty) && !dt.Rows[i]["UserName"].ToString().Equals(string.Empty))
                    dt.Rows[i]["SendEmail"] = DbHelper.ExecuteDataTable("SELECT Email FROM Web_User WHERE [Name] = '" + EscapeSqlText(dt.Rows[i]["UserName"]) + "'").Rows[0]["Email"];
            }
            return dt;
        }

        public int DeleteOrderByNumber2(string Number)
        {
            // Deletes only orders whose StatusID is 0 or below. Quotes are removed from Number,
            // not escaped. Returns 0 when the order does not exist or has a positive status.
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_Order WHERE [Number] = '" + Number.Replace("'", "") + "' AND (StatusID <= 0)");
        }

        /// <summary>
        /// Shared head of the user order queries. The three LEFT JOINs look up the status, delivery
        /// and payment names, matching Delivery and Payment on DllName. IIF(ISNULL(...)) turns a
        /// missing name into ''. The trailing WHERE 1=1 lets the paging condition follow.
        /// </summary>
        private const string UserOrderSelect = "SELECT A.*, IIF(ISNULL(B.[Name]), '', B.[Name]) AS StateName, IIF(ISNULL(C.[Name]), '', C.[Name]) AS DelivertyName, IIF(ISNULL(D.[Name]), '', D.[Name]) AS PayName"
            + " FROM ((Web_Order AS A LEFT JOIN Web_OrderStatus B ON A.StatusID = B.ID) LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName) LEFT JOIN Web_Payment D ON A.Payment = D.DllName WHERE 1=1 ";

        /// <summary>
        /// 分页获取用户订单
        /// </summary>
        public DataTable GetOrderPageByUserName(string UserName, string OrderStatus, int pageIndex, int pageSize)
        {
            // The user filter is always added. An empty UserName therefore matches only orders
            // stored with an empty user name, not every order. Pages are keyed on the order Number
            // and sorted by date, newest first.
            string strWhere = " AND UserName = '" + EscapeSqlText(UserName) + "' ";
            if (OrderStatus != "") strWhere += " AND StatusID = " + SqlNumber(OrderStatus) + " ";
            return DbHelper.ExecuteDataTable(UserOrderSelect + PageIn("A.[Number]", "[Number]", "Web_Order", strWhere, pageIndex, pageSize) + " ORDER BY A.[Date] DESC");
        }

        /// <summary>
        /// 获取用户订单总数
        /// </summary>
        public int GetOrderCountByUserName(string UserName, string OrderStatus)
        {
            // Same user and status filter as GetOrderPageByUserName. OrderStatus passes through
            // SqlNumber.
            string strSql = "SELECT COUNT(*) AS NUM FROM Web_Order WHERE UserName = '" + EscapeSqlText(UserName) + "' ";
            if (OrderStatus != "") strSql += " AND StatusID = " + SqlNumber(OrderStatus) + " ";
            return Convert.ToInt32(DbHelper.ExecuteString(strSql));
        }

        /// <summary>
        /// 用户订单的搜索条件（订单号、商品名、状态、下单日期）
        /// </summary>
        private string SearchOrderWhere(string UserName, string OrderNumber, string ProductName, string OrderStatus, string StartTime, string EndTime)
        {
            // Each optional filter is added only when its argument is non-empty. OrderNumber is a
            // substring match. ProductName keeps orders having at least one line whose name
            // contains the text.
            string strWhere = " AND A.UserName = '" + EscapeSqlText(UserName) + "' ";
            if (OrderNumber != "") strWhere += " AND A.[Number] LIKE '%" + EscapeSqlText(OrderNumber) + "%' ";
            if (OrderStatus != "") strWhere += " AND A.StatusID = " + SqlNumber(OrderStatus) + " ";
            if (ProductName != "") strWhere += " AND A.[Number] IN (SELECT OrderNumber FROM Web_OrderProduct WHERE [Name] LIKE '%" + EscapeSqlText(ProductName) + "%') ";
            // Both date tests compare whole days. A start day keeps orders on or after it, and an
            // end day keeps orders on or before it. With both set to the same day, only that day's
            // orders pass.
            if (StartTime != "") strWhere += " AND DATEDIFF('d', '" + EscapeSqlText(StartTime) + "', A.[Date]) >= 0 ";
            if (EndTime != "") strWhere += " AND DATEDIFF('d', A.[Date], '" + EscapeSqlText(EndTime) + "') >= 0 ";
            return strWhere;
        }

        /// <summary>
        /// 条件搜索分页获取用户订单
        /// </summary>
        public DataTable GetSearchOrderPageByUserName(string UserName, string OrderNumber, string ProductName, string OrderStatus, string StartTime, string EndTime, int pageIndex, int pageSize)
        {
            string strWhere = SearchOrderWhere(UserName, OrderNumber, ProductName, OrderStatus, StartTime, EndTime);
            // The fragment uses the A. alias, so PageIn gets 'Web_Order A' as its table and
            // A.[Number] as the inner column. Results sort by order number, descending.
            return DbHelper.ExecuteDataTable(UserOrderSelect + PageIn("A.[Number]", "A.[Number]", "Web_Order A", strWhere, pageIndex, pageSize) + " ORDER BY A.[Number] DESC");
        }

        /// <summary>
        /// 条件搜索获取用户订单总数
        /// </summary>
        public int GetSearchOrderCountByUserName(string UserName, string OrderNumber, string ProductName, string OrderStatus, string StartTime, string EndTime)
        {
            // Counts with the same fragment the search page uses.
            string strSql = "SELECT COUNT(A.[Number]) AS NUM FROM Web_Order A WHERE 1=1 " + SearchOrderWhere(UserName, OrderNumber, ProductName, OrderStatus, StartTime, EndTime);
            return Convert.ToInt32(DbHelper.ExecuteString(strSql));
        }

        public DataTable SearchOrder(string keywords, string searchtype)
        {
            // keywords is escaped once and matched as a substring of user name, sender name and
            // order number. An empty value matches every order where any of those fields is
            // non-null.
            keywords = EscapeSqlText(keywords);
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Order WHERE (UserName LIKE '%" + keywords + "%') OR (SendName LIKE '%" + keywords + "%') OR ([Number] LIKE '%" + keywords + "%')");
        }

        /// <summary>
        /// 修改订单价格并记录日志；成功返回 -1，失败返回 0
        /// </summary>
        public int UpdateOrderPrice(string OrderNumber, decimal price, string remark, string adminName)
        {
            // conn stays null if the DBTran constructor throws, which is why the catch checks it
            // before rolling back.
            DBTran conn = null;
            try
            {
                conn = new DBTran();
                conn.BeginTran();
                // Zero rows updated means there is no such order. The throw sends control to the
                // catch, which rolls back and returns 0 without writing the log.
                if (conn.ExecSql("UPDATE Web_Order SET [Price] = " + Dec(price) + " WHERE [Number] = '" + EscapeSqlText(OrderNumber) + "'") <= 0)
                    throw new ArgumentOutOfRangeException("OrderNumber");
                // The log row stores the new price, the client IP from utils.GetTrueIp and the
                // remark. It is written in the same transaction as the price, so both are
                // committed together or neither is.
                conn.ExecSql("INSERT INTO Web_OrderPriceModifytLog (OrderNumber, ModifyPrice, [IP], [Remark], [Date]) VALUES ('" + EscapeSqlText(OrderNumber) + "', " + Dec(price)
                    + ", '" + EscapeSqlText(utils.GetTrueIp()) + "', '" + EscapeSqlText(remark) + "', Now())");
                conn.Commit();
                return -1;
            }
            catch
            {
                if (conn != null)
                    conn.RollBack();
                return 0;
            }
        }

        /// <summary>
        /// 推荐人按订单商品金额和当前积分比例得积分，并记积分日志（MsSql 版为存储过程 AddCommendUserScore）
        /// </summary>
        public object AddCommendUserScore(string orderID, string username, string type, string content)
        {
            // commend holds the referrer of username, with its Name and current Score, found
            // through a self-join on CommendUser. A user without a referrer gives no row.
            DataTable commend = DbHelper.ExecuteDataTable("SELECT C.[Name], C.Score FROM Web_User U INNER JOIN Web_User C ON C.[Name] = U.CommendUser WHERE U.[Name] = '" + EscapeSqlText(username) + "'");
            // rate multiplies the order's NewProductPrice by the ScoreRate of the rule with the
            // smallest GradeIndex among rules that have not expired (ExpireDate null or later than
            // now). TOP 1 keeps a single row if several rules share that GradeIndex.
            DataTable rate = DbHelper.ExecuteDataTable("SELECT TOP 1 O.NewProductPrice * R.ScoreRate FROM Web_Order O, Web_ScoreRole R WHERE O.[Number] = '" + EscapeSqlText(orderID)
                + "' AND R.GradeIndex = (SELECT MIN(GradeIndex) FROM Web_ScoreRole WHERE ExpireDate IS NULL OR ExpireDate > Now())");
            // Returns 0 and writes nothing when there is no referrer, no matching order or rule,
            // or the product of the two values is null.
            if (commend.Rows.Count == 0 || rate.Rows.Count == 0 || rate.Rows[0][0] == DBNull.Value)
                return 0;
            // The cast truncates toward zero. For example, 150.80 × 0.1 = 15.08 gives 15 points.
            int sum = (int)Convert.ToDecimal(rate.Rows[0][0]);
            string name = EscapeSqlText(commend.Rows[0]["Name"]);
            List<string> sqls = new List<string>();
            // OldScore is the referrer's score read at the start of this method, and Sum is the
            // points just computed; IsOut 0 marks an addition.
            sqls.Add("INSERT INTO Web_UserScoreLog (UserName, IsOut, OldScore, [Sum], OperateType, Description) VALUES ('" + name + "', 0, " + Convert.ToInt32(commend.Rows[0]["Score"]) + ", " + sum
                + ", '" + EscapeSqlText(type) + "', '" + EscapeSqlText(content) + "')");
            sqls.Add("UPDATE Web_User SET Score = Score + " + sum + " WHERE [Name] = '" + name + "'");
            // The log insert and the score update run as one transaction list. The method returns
            // 2 only on this credited path.
            DbHelper.ExcuteTransactionSql(sqls);
            return 2;
        }
        #endregion

        #region 会员卡与购物卡支付
        public DataTable GetOrderUserCardByUserName(string userName)
        {
            // Every member card bound to the user name.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_UserCard WHERE UserName = '" + EscapeSqlText(userName) + "'");
        }

        public DataTable GetOrderShopCardByUserName(string userName)
        {
            // Every shop card bound to the user name.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_ShopCard WHERE UserName = '" + EscapeSqlText(userName) + "'");
        }

        /// <summary>
        /// 从会员卡余额中扣除 TotlePrice，没有卡时返回 0
        /// </summary>
        public int UpdateOrderUserCardByUserName(int TotlePrice, string userName)
        {
            // The subtraction is done in SQL on every card row with that user name. Returns the
            // rows updated.
            return DbHelper.ExecuteNonQuery("UPDATE Web_UserCard SET CardPrise = CardPrise - " + TotlePrice + " WHERE UserName = '" + EscapeSqlText(userName) + "'");
        }

        /// <summary>
        /// 从购物卡余额中扣除 TotlePrice，没有卡时返回 0
        /// </summary>
        public int UpdateOrderShopCardByUserName(int TotlePrice, string userName)
        {
            // Same as UpdateOrderUserCardByUserName, but on Web_ShopCard.
            return DbHelper.ExecuteNonQuery("UPDATE Web_ShopCard SET CardPrise = CardPrise - " + TotlePrice + " WHERE UserName = '" + EscapeSqlText(userName) + "'");
        }

        /// <summary>
        /// 用户名与订单号都相符时把订单置为状态 1
        /// </summary>
        public int UpdateOrderByUserName(string userName, string number)
        {
            // Both conditions must hold, so an order number belonging to another user updates
            // nothing and returns 0.
            return DbHelper.ExecuteNonQuery("UPDATE Web_Order SET StatusID = 1 WHERE UserName = '" + EscapeSqlText(userName) + "' AND [Number] = '" + EscapeSqlText(number) + "'");
        }
        #endregion

        #region 快递单模版、发货地、发货单与退货单
        public DataTable GetExpressTemplate()
        {
            // Every express template, newest ID first.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Express ORDER BY ID DESC");
        }

        public DataTable GetExpressTemplateById(string id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Express WHERE ID = " + SqlNumber(id));
        }

        public int DelExpressTemplate(string id)
        {
            // id may hold several IDs; NumList turns them into the IN list.
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_Express WHERE ID IN (" + NumList(id) + ")");
        }

        /// <summary>
        /// 添加快递单模版（背景图不在添加时写入）
        /// </summary>
        public int InsertExpressTemplate(ExpressTemplate et)
        {
            // Width, height and IsAct are appended as unquoted values. Name and ItemContent are
            // escaped and quoted.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_Express ([Name], BackGroundWidth, BackGroundHeight, ItemContent, IsAct) VALUES ('"
                + EscapeSqlText(et.Name) + "', " + et.BackGroundWidth + ", " + et.BackGroundHeight + ", '" + EscapeSqlText(et.ItemContent) + "', " + et.IsAct + ")");
        }

        public int UpdateExpressTemplate(string id, ExpressTemplate et)
        {
            // Unlike the insert, this also writes BackGround. id goes through SqlNumber.
            return DbHelper.ExecuteNonQuery("UPDATE Web_Express SET [Name] = '" + EscapeSqlText(et.Name) + "', BackGround = '" + EscapeSqlText(et.BackGround)
                + "', BackGroundWidth = " + et.BackGroundWidth + ", BackGroundHeight = " + et.BackGroundHeight + ", ItemContent = '" + EscapeSqlText(et.ItemContent)
                + "', IsAct = " + et.IsAct + " WHERE ID = " + SqlNumber(id));
        }

        public DataTable GetDlyAll()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_ExpressDly ORDER BY ID DESC");
        }

        public DataTable GetDlyByID(int id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_ExpressDly WHERE ID = " + id);
        }

        public DataTable GetDlyDefault()
        {
            // Returns every sender address marked as default, newest first, so callers get all of
            // them if more than one is marked.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_ExpressDly WHERE IsDefault = 1 ORDER BY ID DESC");
        }

        public int DeleteDly(string ids)
        {
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_ExpressDly WHERE ID IN (" + NumList(ids) + ")");
        }

        public int InsertDly(ExpressDly info)
        {
            // AreaId and IsDefault are appended as unquoted values. The text fields are escaped
            // and quoted.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_ExpressDly (DlyName, SendName, AreaId, ZipCode, Address, Mobile, Phone, Remark, IsDefault) VALUES ('"
                + EscapeSqlText(info.DlyName) + "', '" + EscapeSqlText(info.SendName) + "', " + info.AreaId + ", '" + EscapeSqlText(info.ZipCode) + "', '"
                + EscapeSqlText(info.Address) + "', '" + EscapeSqlText(info.Mobile) + "', '" + EscapeSqlText(info.Phone) + "', '" + EscapeSqlText(info.Remark) + "', " + info.IsDefault + ")");
        }

        public int UpdateDly(int id, ExpressDly info)
        {
            // Rewrites every field of the sender address, including IsDefault.
            return DbHelper.ExecuteNonQuery("UPDATE Web_ExpressDly SET DlyName = '" + EscapeSqlText(info.DlyName) + "', SendName = '" + EscapeSqlText(info.SendName)
                + "', AreaId = " + info.AreaId + ", ZipCode = '" + EscapeSqlText(info.ZipCode) + "', Address = '" + EscapeSqlText(info.Address)
                + "', Mobile = '" + EscapeSqlText(info.Mobile) + "', Phone = '" + EscapeSqlText(info.Phone) + "', Remark = '" + EscapeSqlText(info.Remark)
                + "', IsDefault = " + info.IsDefault + " WHERE ID = " + id);
        }

        /// <summary>
        /// 当日单号流水：前缀 + 年月日时分秒 + 4 位序号（当日最大序号加 step）
        /// </summary>
        private static string GetDayNumber(string prefix, string table, string column, int step)
        {
            // Takes MAX over the last four characters of the column, as text, for rows whose
            // CreationDate falls today. Text comparison orders like numbers while every suffix has
            // four digits. An empty result means no row exists today.
            string max = DbHelper.ExecuteString("SELECT MAX(RIGHT(" + column + ", 4)) FROM " + table + " WHERE DATEDIFF('d', Now(), CreationDate) = 0");
            // With no row today, the suffix is 0 whatever step is. Otherwise it is the largest
            // suffix plus step. For example, a largest suffix of 0007 with step 1 gives 8.
            max = max == "" ? "0" : Convert.ToString(int.Parse(max) + step);
            // The suffix is left-padded to four digits, so 8 becomes 0008 and follows the prefix
            // and the current time to the second.
            return prefix + DateTime.Now.ToString("yyyyMMddHHmmss") + max.PadLeft(4, '0');
        }

        /// <summary>
        /// 生成发货单，返回发货单号
        /// </summary>
        public string CreateInvoiceOrder(string orderId, string transferOrderNumber, int status)
        {
            // Prefix 1 and step 1 make invoice numbers. The number is computed in a separate query
            // before the insert.
            string invoiceOrderId = GetDayNumber("1", "Web_OrderInvoice", "InvoiceNumber", 1);
            DbHelper.ExecuteNonQuery("INSERT INTO Web_OrderInvoice (InvoiceNumber, OrderNumber, TransferOrderNumber, StatusID) VALUES ('" + invoiceOrderId + "', '" + EscapeSqlText(orderId) + "', '"
                + EscapeSqlText(transferOrderNumber) + "', " + status + ")");
            return invoiceOrderId;
        }

        /// <summary>
        /// 订单最新的发货单（可指定发货单号）
        /// </summary>
        public DataTable GetInvoiceOrderByOrderIDAndInvoiceID(string orderId, string invoiceOrderId)
        {
            // The ORDER BY makes TOP 1 pick the highest StatusID and, among equal statuses, the
            // newest. An invoice set to -4 therefore comes after active ones.
            string sql = "SELECT TOP 1 * FROM Web_OrderInvoice WHERE OrderNumber = '" + EscapeSqlText(orderId) + "'";
            if (!string.IsNullOrEmpty(invoiceOrderId))
                sql += " AND InvoiceNumber = '" + EscapeSqlText(invoiceOrderId) + "'";
            return DbHelper.ExecuteDataTable(sql + " ORDER BY StatusID DESC, CreationDate DESC");
        }

        /// <summary>
        /// 订单的有效发货单置为已退货（-4），再记一条退货单；返回退货单号
        /// </summary>
        public string CreateRefundOrder(string orderId, string refundUsername, string transferOrderNumber, string refundDescription)
        {
            // Every invoice of the order with StatusID above 0 becomes -4 before the refund row is
            // written. The update and the insert run as separate statements.
            DbHelper.ExecuteNonQuery("UPDATE Web_OrderInvoice SET StatusID = -4 WHERE OrderNumber = '" + EscapeSqlText(orderId) + "' AND StatusID > 0");
            // Prefix 2 makes refund numbers. With step 0, the suffix repeats today's largest
            // refund suffix, or is 0 for the first refund of the day.
            string refundOrderNumber = GetDayNumber("2", "Web_OrderRefund", "RefundNumber", 0);
            DbHelper.ExecuteNonQuery("INSERT INTO Web_OrderRefund (RefundNumber, OrderNumber, TransferOrderNumber, RefundUserName, RefundDescription) VALUES ('" + refundOrderNumber + "', '"
                + EscapeSqlText(orderId) + "', '" + EscapeSqlText(transferOrderNumber) + "', '" + EscapeSqlText(refundUsername) + "', '" + EscapeSqlText(refundDescription) + "')");
            return refundOrderNumber;
        }

        public DataTable GetRefundOrderByOrderID(string orderId)
        {
            // All refunds of the order, newest first.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_OrderRefund WHERE OrderNumber = '" + EscapeSqlText(orderId) + "' ORDER BY CreationDate DESC");
        }

        /// <summary>
        /// 退货单及其订单，orderId 为空时取全部
        /// </summary>
        public DataTable GetRefundOrder(string orderId)
        {
            // The inner join keeps only refunds whose order still exists. The LEFT JOIN then adds
            // the delivery name, '' when none matches.
            string sql = "SELECT oa.*, IIF(ISNULL(d.[Name]), '', d.[Name]) AS DelivertyName FROM (SELECT orf.RefundNumber, orf.TransferOrderNumber, orf.RefundUserName, orf.RefundDescription, orf.CreationDate, o.*"
                + " FROM Web_OrderRefund orf INNER JOIN Web_Order o ON orf.OrderNumber = o.[Number]) AS oa LEFT JOIN Web_Delivery d ON oa.Delivery = d.DllName ";
            if (!string.IsNullOrEmpty(orderId))
                sql += "WHERE oa.[Number] = '" + EscapeSqlText(orderId) + "'";
            return DbHelper.ExecuteDataTable(sql + " ORDER BY oa.[Date] DESC ");
        }
        #endregion

        #region 配送方式与统计报表
        /// <summary>
        /// 获得自定义快递方式
        /// </summary>
        public DataTable GetCustomDelivery()
        {
            // Custom delivery methods are the rows whose DllName starts with CUSTOM.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Delivery WHERE DllName LIKE 'CUSTOM%'");
        }

        public int UpdateDeliveryAreaQuery(string dllName, string query)
        {
            // Stores query as text in QueryArray for the rows whose DeliveryKey equals dllName.
            // Returns the rows updated.
            return DbHelper.ExecuteNonQuery("UPDATE Web_DeliveryArea SET QueryArray = '" + EscapeSqlText(query) + "' WHERE DeliveryKey = '" + EscapeSqlText(dllName) + "'");
        }

        /// <summary>
        /// 切换配送方式是否支持货到付款
        /// </summary>
        public void SetCodDelivery(string DllName)
        {
            // A null IsCOD counts as 0, so 1 minus the value turns 0 into 1 and 1 into 0.
            DbHelper.ExecuteNonQuery("UPDATE Web_Delivery SET IsCOD = 1 - IIF(ISNULL(IsCOD), 0, IsCOD) WHERE DllName = '" + EscapeSqlText(DllName) + "'");
        }

        public DataTable GetDelivery()
        {
            // Reads the delivery view sorted by its Num column. GetDeliverySum totals Num over the
            // same view.
            return DbHelper.ExecuteDataTable("SELECT Num, [Name], Delivery FROM Web_DeliveryView ORDER BY Num DESC");
        }

        public DataTable GetDeliverySum()
        {
            return DbHelper.ExecuteDataTable("SELECT SUM(Num) AS [Sum] FROM Web_DeliveryView");
        }

        public DataTable GetPayment()
        {
            // Same shape as GetDelivery, but over the payment view. GetPaymentSum totals its Num.
            return DbHelper.ExecuteDataTable("SELECT Num, [Name], Payment FROM Web_PaymentView ORDER BY Num DESC");
        }

        public DataTable GetPaymentSum()
        {
            return DbHelper.ExecuteDataTable("SELECT SUM(Num) AS [Sum] FROM Web_PaymentView");
        }

        public DataTable GetUserName()
        {
            // For each user name: number of orders and summed Price, most orders first.
            return DbHelper.ExecuteDataTable("SELECT COUNT(V.UserName) AS Num, V.UserName, SUM(V.Price) AS Price FROM Web_OrderView V GROUP BY V.UserName ORDER BY COUNT(V.UserName) DESC");
        }

        public DataTable GetProduct()
        {
            // Groups order lines by product name, not ID, so products sharing a name are counted
            // together.
            return DbHelper.ExecuteDataTable("SELECT COUNT(P.[Name]) AS Num, P.[Name], SUM(P.OrderPrice) AS OrderPrice FROM Web_OrderProduct P GROUP BY P.[Name] ORDER BY COUNT(P.[Name]) DESC");
        }

        public DataTable GetProductNum()
        {
            // Orders the names by order lines per HitCount, highest first. The LEFT JOIN leaves
            // HitCount null for names with no matching product.
            return DbHelper.ExecuteDataTable("SELECT A.Num, A.[Name], B.HitCount FROM (SELECT COUNT([Name]) AS Num, [Name] FROM Web_OrderProduct GROUP BY [Name]) AS A"
                + " LEFT JOIN Web_Product AS B ON B.[Name] = A.[Name] ORDER BY A.Num / B.HitCount DESC");
        }

        /// <summary>
        /// 某月的订单总额（年份为空时取今年）
        /// </summary>
        public DataTable GetOrderTime(string Year, string Month)
        {
            // A null or empty Year becomes the current year. Month is used as given.
            if (Year == null || Year.Length < 1)
                Year = DateTime.Now.Year.ToString();
            // DATEDIFF('m', Date, Year-Month-01) = 0 picks orders in that calendar month; for
            // example, Month "3" builds the text Year-3-01. SUM over no rows is null, and IIF
            // turns that into 0.
            return DbHelper.ExecuteDataTable("SELECT IIF(ISNULL(SUM(V.Price)), 0, SUM(V.Price)) AS Price FROM Web_OrderView V WHERE DATEDIFF('m', V.[Date], '" + EscapeSqlText(Year + "-" + Month) + "-01') = 0");
        }

        public DataTable GetOrderPriceDate(string Year, string Month)
        {
            if (Year == null || Year.Length < 1)
                Year = DateTime.Now.Year.ToString();
            // Lists each order's Price with its date formatted as yyyy-mm-dd, using the same month
            // test as GetOrderTime.
            return DbHelper.ExecuteDataTable("SELECT V.Price, Format(IIF(ISNULL(V.[Date]), Now(), V.[Date]), 'yyyy-mm-dd') AS [DATE] FROM Web_OrderView V WHERE DATEDIFF('m', V.[Date], '"
                + EscapeSqlText(Year + "-" + Month) + "-01') = 0");
        }

        public DataTable GetOrderProductTime(string Year)
        {
            if (Year == null || Year.Length < 1)
                Year = DateTime.Now.Year.ToString();
            // Year goes through int.Parse, so non-numeric text throws before any query runs.
            return DbHelper.ExecuteDataTable("SELECT IIF(ISNULL(SUM(V.Price)), 0, SUM(V.Price)) AS Price FROM Web_OrderView V WHERE YEAR(V.[Date]) = " + int.Parse(Year));
        }

        public DataTable GetOrderProductPriceDate(string Year)
        {
            if (Year == null || Year.Length < 1)
                Year = DateTime.Now.Year.ToString();
            // Per-order prices and dates within the given or current year.
            return DbHelper.ExecuteDataTable("SELECT V.Price, Format(IIF(ISNULL(V.[Date]), Now(), V.[Date]), 'yyyy-mm-dd') AS [DATE] FROM Web_OrderView V WHERE YEAR(V.[Date]) = " + int.Parse(Year));
        }
        #endregion

        #region 库存记录与缺货登记
        public DataTable GetStockLog()
        {
            // The LEFT JOINs keep log rows whose product or goods row is gone; ProductName becomes
            // '' and PdtDesc null.
            return DbHelper.ExecuteDataTable("SELECT p.*, IIF(ISNULL(c.[Name]), '', c.[Name]) AS ProductName, t.PdtDesc FROM (Web_StockLog p LEFT JOIN Web_Product c ON p.ProductID = c.ID)"
                + " LEFT JOIN Web_TrueProduct t ON p.TrueProductId = t.ID ORDER BY p.ID DESC");
        }

        /// <summary>
        /// 记一条出入库，改货品库存，返回商品库存
        /// </summary>
        public int InsertStockLog(StockLog info)
        {
            // The log insert and the stock change run as one transaction list, in this order.
            List<string> sqls = new List<string>();
            // Every value except TrueProductId is written as quoted, escaped text, numeric fields
            // included.
            sqls.Add("INSERT INTO Web_StockLog (ProductID, [Count], IsOut, UserName, [date], TrueProductId) VALUES ('" + EscapeSqlText(info.ProductID) + "','" + EscapeSqlText(info.Count) + "','"
                + EscapeSqlText(info.IsOut) + "','" + EscapeSqlText(info.UserName) + "','" + EscapeSqlText(info.date) + "'," + info.TrueProductId + ")");
            // IsOut 1 subtracts Count from the goods row's Store, and any other value adds it. For
            // example, IsOut 1 with Count 5 turns Store 20 into 15.
            sqls.Add("UPDATE Web_TrueProduct SET Store = Store " + (info.IsOut == 1 ? "-" : "+") + " " + info.Count + " WHERE ID = " + info.TrueProductId);
            DbHelper.ExcuteTransactionSql(sqls);
            // Returns Storage read from Web_Product after the transaction. This method itself does
            // not update that column.
            return int.Parse(DbHelper.ExecuteString("SELECT Storage FROM Web_Product WHERE ID = " + info.ProductID));
        }

        public DataTable GetStockLogSearch(string productname, string startdate, string enddate, string isout)
        {
            string strSql = "SELECT p.*, IIF(ISNULL(c.[Name]), '', c.[Name]) AS ProductName, t.PdtDesc FROM (Web_StockLog p LEFT JOIN Web_Product c ON p.ProductID = c.ID)"
                + " LEFT JOIN Web_TrueProduct t ON p.TrueProductId = t.ID WHERE 1=1 ";
            // Each filter is added only when its argument is non-empty. Product names are matched
            // as substrings through a subquery on Web_Product.
            if (productname != "") strSql += " AND p.ProductID IN (SELECT ID FROM Web_Product WHERE [Name] LIKE '%" + EscapeSqlText(productname) + "%')";
            // A start day keeps rows on or after that day, and an end day keeps rows on or before
            // it, comparing whole days.
            if (startdate != "") strSql += " AND DATEDIFF('d', p.[date], '" + EscapeSqlText(startdate) + "') <= 0";
            if (enddate != "") strSql += " AND DATEDIFF('d', p.[date], '" + EscapeSqlText(enddate) + "') >= 0";
            // "-1" means any direction. Any other value goes through int.Parse, so non-numeric
            // text throws.
            if (isout != "-1") strSql += " AND p.IsOut = " + int.Parse(isout);
            return DbHelper.ExecuteDataTable(strSql + " ORDER BY p.ID DESC");
        }

        public int DeleteStockLog(string ids)
        {
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_StockLog WHERE ID IN (" + NumList(ids) + ")");
        }

        /// <summary>
        /// Ends with WHERE 1=1, so callers can append AND conditions or PageIn's condition.
        /// </summary>
        private const string OutStockSelect = "SELECT p.*, IIF(ISNULL(c.[Name]), '', c.[Name]) AS ProductName FROM Web_OutStock p LEFT JOIN Web_Product c ON p.ProductID = c.ID WHERE 1=1 ";

        public DataTable GetOutStock()
        {
            return DbHelper.ExecuteDataTable(OutStockSelect);
        }

        public DataTable GetOutStockPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // An empty UserName lists every registration, newest ID first.
            string strCondition = UserName != "" ? " AND UserName = '" + EscapeSqlText(UserName) + "' " : "";
            return DbHelper.ExecuteDataTable(OutStockSelect + PageIn("p.ID", "ID", "Web_OutStock", strCondition, pageIndex, pageSize) + " ORDER BY p.ID DESC");
        }

        public int GetOutStockCountByUserName(string UserName)
        {
            string strSql = "SELECT COUNT(ID) AS NUM FROM Web_OutStock WHERE 1 = 1 ";
            if (UserName != "") strSql += " AND UserName = '" + EscapeSqlText(UserName) + "' ";
            return Convert.ToInt32(DbHelper.ExecuteString(strSql));
        }

        public DataTable GetOutStockSearch(string productname, string username, string startdate, string enddate, string slatestdate, string elatestdate, string isdeal)
        {
            string strSql = OutStockSelect;
            if (productname != "") strSql += " AND p.ProductID IN (SELECT ID FROM Web_Product WHERE [Name] LIKE '%" + EscapeSqlText(productname) + "%')";
            // The username argument is matched as a substring of TrueName.
            if (username != "") strSql += " AND p.TrueName LIKE '%" + EscapeSqlText(username) + "%'";
            if (startdate != "") strSql += " AND DATEDIFF('d', p.[date], '" + EscapeSqlText(startdate) + "') <= 0";
            if (enddate != "") strSql += " AND DATEDIFF('d', p.[date], '" + EscapeSqlText(enddate) + "') >= 0";
            // The LatestDate bounds work like the date bounds above: whole days, inclusive.
            if (slatestdate != "") strSql += " AND DATEDIFF('d', p.LatestDate, '" + EscapeSqlText(slatestdate) + "') <= 0";
            if (elatestdate != "") strSql += " AND DATEDIFF('d', p.LatestDate, '" + EscapeSqlText(elatestdate) + "') >= 0";
            // "-1" skips the IsDeal filter. Other values go through int.Parse.
            if (isdeal != "-1") strSql += " AND p.IsDeal = " + int.Parse(isdeal);
            return DbHelper.ExecuteDataTable(strSql);
        }

        public int DeleteOutStock(string ids)
        {
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_OutStock WHERE ID IN (" + NumList(ids) + ")");
        }

        public DataTable GetOutStockByID(string id)
        {
            // id goes through int.Parse, so non-numeric text throws.
            return DbHelper.ExecuteDataTable(OutStockSelect + " AND p.ID = " + int.Parse(id));
        }

        /// <summary>
        /// A null DealDate is stored as DBNull, and a null DealName or DealRemark as an empty
        /// string. Returns the rows updated.
        /// </summary>
        public int EditOutStock(OutStock info, string id)
        {
            // OleDb 按位置取参数；日期用 OleDbType.Date（Jet 不收带毫秒的 DBTimeStamp）
            return DbHelper.ExecuteNonQuery("UPDATE Web_OutStock SET IsDeal = ?, DealDate = ?, DealName = ?, DealRemark = ? WHERE ID = " + int.Parse(id),
                new System.Data.OleDb.OleDbParameter("@IsDeal", info.IsDeal), new System.Data.OleDb.OleDbParameter("@DealDate", System.Data.OleDb.OleDbType.Date) { Value = (object)info.DealDate ?? DBNull.Value },
                new System.Data.OleDb.OleDbParameter("@DealName", info.DealName ?? ""), new System.Data.OleDb.OleDbParameter("@DealRemark", info.DealRemark ?? ""));
        }
        #endregion

        #region 发货通知与浏览记录
        public DataTable GetShippingAdviceSearch(string UserName, string TrueName, string OrderNumber, string IsRead, string IsShow, string StartDate, string EndDate)
        {
            string strSql = "SELECT * FROM Web_ShippingAdvice WHERE 1 = 1 ";
            // Text filters are substring matches. IsRead and IsShow go through int.Parse when
            // non-empty. The date bounds compare whole days against SendDate, inclusive.
            if (UserName != "") strSql += " AND UserName LIKE '%" + EscapeSqlText(UserName) + "%' ";
            if (TrueName != "") strSql += " AND TrueName LIKE '%" + EscapeSqlText(TrueName) + "%' ";
            if (OrderNumber != "") strSql += " AND OrderNumber LIKE '%" + EscapeSqlText(OrderNumber) + "%' ";
            if (IsRead != "") strSql += " AND IsRead = " + int.Parse(IsRead) + " ";
            if (IsShow != "") strSql += " AND IsShow = " + int.Parse(IsShow) + " ";
            if (StartDate != "") strSql += " AND DATEDIFF('d', SendDate, '" + EscapeSqlText(StartDate) + "') <= 0";
            if (EndDate != "") strSql += " AND DATEDIFF('d', SendDate, '" + EscapeSqlText(EndDate) + "') >= 0";
            return DbHelper.ExecuteDataTable(strSql);
        }

        public DataTable GetShippingAdviceByID(string id)
        {
            // Email comes from the linked order's SendEmail. It is '' when no order matches or the
            // field is null.
            return DbHelper.ExecuteDataTable("SELECT p.*, IIF(ISNULL(c.SendEmail), '', c.SendEmail) AS Email FROM Web_ShippingAdvice p LEFT JOIN Web_Order c ON c.[Number] = p.OrderNumber WHERE p.ID = " + int.Parse(id));
        }

        public int InsertShippingAdvice(ShippingAdvice info)
        {
            // Every value, flags and dates included, is written as escaped, quoted text.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_ShippingAdvice (OrderNumber, UserName, TrueName, ExpressNumber, ExpressCompany, SendDate, IsShow, IsRead, Remark, AddTime) VALUES ('"
                + EscapeSqlText(info.OrderNumber) + "','" + EscapeSqlText(info.UserName) + "','" + EscapeSqlText(info.TrueName) + "','" + EscapeSqlText(info.ExpressNumber) + "','" + EscapeSqlText(info.ExpressCompany) + "','"
                + EscapeSqlText(info.SendDate) + "','" + EscapeSqlText(info.IsShow) + "','" + EscapeSqlText(info.IsRead) + "','" + EscapeSqlText(info.Remark) + "','" + EscapeSqlText(info.AddTime) + "')");
        }

        public int EditShippingAdvice(ShippingAdvice info, string id)
        {
            // AddTime is not changed here. The other fields are all rewritten from info.
            return DbHelper.ExecuteNonQuery("UPDATE Web_ShippingAdvice SET OrderNumber = '" + EscapeSqlText(info.OrderNumber) + "', UserName = '" + EscapeSqlText(info.UserName) + "', TrueName = '" + EscapeSqlText(info.TrueName)
                + "', ExpressNumber = '" + EscapeSqlText(info.ExpressNumber) + "', ExpressCompany = '" + EscapeSqlText(info.ExpressCompany) + "', SendDate = '" + EscapeSqlText(info.SendDate)
                + "', IsShow = '" + EscapeSqlText(info.IsShow) + "', IsRead = '" + EscapeSqlText(info.IsRead) + "', Remark = '" + EscapeSqlText(info.Remark) + "' WHERE ID = " + int.Parse(id));
        }

        /// <summary>
        /// The string ends inside an open quote, so each caller appends the escaped user name and
        /// the closing quote.
        /// </summary>
        private const string BrowserListSelect = "SELECT a.*, b.[Number], b.[Name], b.CategoryName FROM Web_ProductView a, Web_Product b WHERE a.ProductID = b.ID AND a.UserName = '";

        public DataTable GetBrowserList(string username)
        {
            return DbHelper.ExecuteDataTable(BrowserListSelect + EscapeSqlText(username) + "'");
        }

        public DataTable GetBrowserListSearch(string username, string number, string name, string cid, string stime, string etime)
        {
            string strSql = BrowserListSelect + EscapeSqlText(username) + "'";
            // number and name are substring matches. cid goes through int.Parse. The times go
            // through SqlDate and are wrapped in #, the Jet date-literal delimiter.
            if (number.Length > 0) strSql += " AND b.[Number] LIKE '%" + EscapeSqlText(number) + "%'";
            if (name.Length > 0) strSql += " AND b.[Name] LIKE '%" + EscapeSqlText(name) + "%'";
            if (cid.Length > 0) strSql += " AND CategoryID = " + int.Parse(cid);
            if (stime.Length > 0) strSql += " AND a.[Date] >= #" + SqlDate(stime) + "#";
            if (etime.Length > 0) strSql += " AND a.[Date] <= #" + SqlDate(etime) + "#";
            return DbHelper.ExecuteDataTable(strSql);
        }

        public int DeleteBrowserList(string ids)
        {
            // Deletes browse records by ID, with no user condition.
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductView WHERE ID IN (" + NumList(ids) + ")");
        }
        #endregion
    }
}
