/*
 * Builds and runs the SQL Server statements behind orders, order lines, order pricing, member
 * deposits, express waybill templates, shipping origins and dispatch invoices. Each statement is
 * assembled as text: string values go through SqlText or SqlTextList, and numeric values go
 * through SqlNumber or SqlNumberList, before DbHelper or a DBTran runs it. InsertOrderProduct
 * opens a DBTran and reads the order's owner on it. It then inserts one line and hands the same
 * DBTran to UpdateOrderPrice, so the totals are recomputed inside the commit. The user order lists
 * page with TOP / NOT IN, and each has a count method that applies the same filters. Dispatch
 * invoice numbers are derived from the highest sequence already written for the current day.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;

namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// 数据容器类
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region 通用

        /// <summary>
        /// 由产品编号把产品添加到订单中
        /// </summary>
        /// <param name="OrderNumber"></param>
        /// <param name="ProductID"></param>
        /// <returns></returns>
        public virtual int InsertOrderProduct(string OrderNumber, string ProductID)
        {
            // Holds the number of rows the INSERT reports. It is reset to 0 whenever anything in
            // the try block throws.
            int iResult = 0;
            string strSql = "";
            string UserName = "";
            decimal MemberPrice = 0;
            DataTable dt;
            // Declared outside the try block so the catch can roll back. It is still null there
            // only if the DBTran constructor itself threw.
            DBTran dbConn = null;
            try
            {
                dbConn = new DBTran();
                dbConn.BeginTran();
                // Reads the order only to learn which user owns it.
                strSql = "SELECT * FROM Web_Order WHERE Number = '" + SqlText(OrderNumber) + "' ";
                dt = dbConn.GetTable(strSql);
                // If no order has this number, UserName stays empty and the member price lookup is
                // skipped. The INSERT below also joins Web_Order on the same number, so it inserts
                // nothing and the method returns 0.
                if (dt != null && dt.Rows.Count > 0)
                {
                    UserName = dt.Rows[0]["Username"].ToString().Trim();
                }
                // Runs on the open transaction. Convert.ToInt32 throws on a non-numeric ProductID,
                // which sends control to the catch, rolls back and returns 0.
                if (UserName != "") MemberPrice = this.GetMemberPrice(System.Convert.ToInt32(ProductID), UserName, dbConn);

                // INSERT ... SELECT copies the name, market price, weight and description from the
                // Web_TrueProduct row T, and the category, number, score and source from its
                // parent Web_Product P. Count is fixed at 1, MemberPrice and OrderPrice both take
                // T.Price, and the promotion fields are set to 0.
                strSql = "INSERT INTO Web_OrderProduct " +
                         " (       OrderNumber,      UserName,      ProductID,      CategoryID,      Number,      [Count],      [Name],      MarketPrice,      MemberPrice,      OrderPrice,      Score,      Weight,      ActivityID,      IsChangeSale,      WholeSaleID,      UseScore,      PropertysText,      PropertysID,      IsEntity,      GroupBuyID,      SnatchID,      Src,      IsFitting,      FittingProductID,      TrueProductId	 ) " +
                         " SELECT A.Number AS OrderNumber, " +
                         "        A.UserName, " +
                         "        P.ID AS ProductID, " +
                         "        P.CategoryID, " +
                         "        P.Number, " +
                         "        1 AS [Count], " +
                         "        T.[Name], " +
                         "        T.MarketPrice, " +
                         "        T.Price, " +
                         "        T.Price, " +
                         "        P.Score, " +
                         "        T.Weight, " +
                         "        0 AS ActivityID, " +
                         "        0 AS IsChangeSale, " +
                         "        0 AS WholeSaleID, " +
                         "        0 AS UseScore, " +
                         "        T.PdtDesc, " +
                         "        '' AS PropertysID, " +
                         "        '0' AS IsEntity, " +
                         "        0 AS GroupBuyID, " +
                         "        0 AS SnatchID, " +
                         "        P.SrcDetail AS Src, " +
                         "        '0' AS IsFitting, " +
                         "        '0' AS FittingProductID, ";

                // ProductID is a Web_TrueProduct ID: it fills the TrueProductId column and selects
                // T. The NOT IN subquery skips a variant already on this order, so calling twice
                // with the same ID inserts 0 rows the second time. SqlNumber throws
                // FormatException on non-numeric input, which is caught below.
                strSql += SqlNumber(ProductID) +
                         " FROM Web_Order A INNER JOIN Web_TrueProduct T " +
                         "    ON T.ID = '" + SqlNumber(ProductID) + "'" +
                         "    INNER JOIN Web_Product P ON T.ProductID = P.ID " +
                         "    AND (T.ID NOT IN( " +
                         "        SELECT TrueProductID FROM Web_OrderProduct " +
                         "        WHERE OrderNumber = '" + SqlText(OrderNumber) + "'" +
                         "    ) " +
                         " ) WHERE A.Number = '" + SqlText(OrderNumber) + "' ";

                // 1 when the line was added. 0 when the order or the variant does not exist, or
                // when the variant is already on the order.
                iResult = dbConn.ExecSql(strSql);

                // Recomputes the totals only when a row went in. Passing dbConn keeps the UPDATE
                // in the same transaction, so its SUM already sees the uncommitted line.
                if (iResult > 0) this.UpdateOrderPrice(OrderNumber, dbConn);
                dbConn.Commit();
            }
            catch
            {
                // Rolls back the insert together with the price update. Because iResult is forced
                // to 0, a failure returns the same result as a duplicate.
                if (dbConn != null) dbConn.RollBack();
                iResult = 0;
            }
            return iResult;
        }

        /// <summary>
        /// 获取指定用户、指定产品在指定会员组的价格
        /// </summary>
        /// <param name="ProductID"></param>
        /// <param name="Username"></param>
        /// <returns>成功返回具体价格，未找到返回-1</returns>
        private decimal GetMemberPrice(int ProductID, string Username, DBTran dbConn)
        {
            // -1 is the result when no row matches. Any exception is swallowed and also gives -1.
            decimal decResult = -1;
            string strSql = "";
            DataTable dt = null;
            try
            {
                // Pairs the product with every user group, keeps only the group of the named user,
                // and takes that group's Web_Price price if one exists. Otherwise the price is
                // MemberPrice * DisCount / 100; for example MemberPrice 200 with DisCount 90 gives
                // 180. The name is escaped with utils.CheckStr, not SqlText.
                strSql = "SELECT A.ID AS ProductID, A.Name AS ProductName " +
                         "        ,B.ID AS GroupID,   B.Name AS GroupName   " +
                         "        ,C.ID AS UserID,    C.Name AS UserName    " +
                         "        ,ISNULL(D.Price, A.MemberPrice * B.DisCount / 100) AS UserPrice " +
                         "   FROM (Web_Product A CROSS JOIN Web_UserGroup B)  " +
                         "  INNER JOIN Web_User C ON B.ID = C.GroupID   " +
                         "  LEFT JOIN Web_Price D ON A.ID = D.ProductID AND B.ID = D.GroupID " +
                         "  WHERE A.ID = " + ProductID.ToString() + 
                         "    AND C.Name = '" + utils.CheckStr(Username) + "' ";
                dt = dbConn.GetTable(strSql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Only the first returned row is used.
                    decResult = System.Convert.ToDecimal(dt.Rows[0]["UserPrice"]);
                }
            }
            catch { }
            return decResult;
        }

        /// <summary>
        /// 修改订单已用积分
        /// </summary>
        /// <param name="OrderNumber"></param>
        /// <param name="UsedScore"></param>
        /// <returns></returns>
        public virtual int ChangeOrderUsedScore(string OrderNumber, string UsedScore)
        {
            // Adds to the stored value rather than replacing it, so a negative UsedScore lowers
            // it. An empty or non-numeric UsedScore makes SqlNumber throw, and nothing here
            // catches it.
            string strSql = "UPDATE Web_Order SET UsedScore=UsedScore+ " + SqlNumber(UsedScore) + " WHERE Number='" + SqlText(OrderNumber) + "'";

            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 获得指定订单中产品列表
        /// </summary>
        /// <param name="OrderNumber"></param>
        /// <returns></returns>
        public virtual DataTable GetOrderProduct(string OrderNumber)
        {
            // TotalPrice is computed per line as OrderPrice * Count. The left joins keep lines
            // whose category or product row is missing, and Unit comes from the joined
            // Web_Product.
            string strSql = "  SELECT A.*, " +
                            "         A.OrderPrice * A.Count AS TotalPrice, " +
                            "         B.Name AS CategoryName, Unit" +
                            "   FROM Web_OrderProduct A " +
                            "   LEFT JOIN Web_Category B ON A.CategoryID = B.ID " +
                            "   LEFT JOIN Web_Product C ON C.ID = A.ProductID" +
                            "   WHERE A.OrderNumber = '" + utils.CheckStr(OrderNumber) + "' ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 按条件获得产品数据表
        /// </summary>
        /// <param name="OrderNumber"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexorderproduct(string OrderNumber, string FieldList)
        {
            // Square brackets are removed from the order number before it is escaped. In
            // FieldList, '$' separates fields; it becomes ',' before SqlFieldList runs, and that
            // result is placed straight into the SELECT list.
            OrderNumber = OrderNumber.Replace("[", "").Replace("]", "");
            FieldList = SqlFieldList(FieldList.Replace("$", ","));
            // TotalPrice is always appended after the caller's columns.
            string strSql = " SELECT " + FieldList + ", (Count * OrderPrice) AS TotalPrice " +
                            " FROM Web_OrderProduct WHERE OrderNumber = '" + SqlText(OrderNumber) + "' ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 按条件获得订单细节数据表
        /// </summary>
        /// <param name="OrderNumber"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexorderdetail(string OrderNumber, string FieldList)
        {
            // Same cleaning as GetIndexorderproduct, but it reads Web_OrderView, where the order
            // key column is Number.
            OrderNumber = OrderNumber.Replace("[", "").Replace("]", "");
            FieldList = SqlFieldList(FieldList.Replace("$", ","));
            string strSql = " SELECT " + FieldList +
                            " FROM Web_OrderView WHERE Number = '" + SqlText(OrderNumber) + "' ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 用户等待审核订单数量
        /// </summary>
        /// <returns></returns>
        public virtual string GetUndoOrderCount()
        {
            // Counts orders with StatusID 0 and returns the count as text from ExecuteString.
            string strSql = "SELECT COUNT(*) FROM Web_Order WHERE StatusID = 0";

            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 根据指定产品Ids得到产品表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual DataTable GetProductByIds(string ids)
        {
            // -1 is simply the first literal in the IN list. SqlNumberList still throws on an
            // empty or non-numeric item; for example, "3,,5" fails on the empty middle item.
            string strSql = "SELECT * FROM Web_Product WHERE ID IN (-1, " + SqlNumberList(ids) + ")";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 根据指定产品Ids得到产品表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual DataTable GetTrueProductByIds(string ids)
        {
            // The ids are Web_TrueProduct IDs. Each row carries the variant's PdtDesc followed by
            // every column of its parent product.
            string strSql = "SELECT t.PdtDesc,p.* FROM Web_TrueProduct t INNER JOIN Web_Product p ON p.ID = t.ProductID WHERE t.ID IN (-1, " + SqlNumberList(ids) + ")";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 修改订单价格
        /// </summary>
        /// <param name="OrderNumber"></param>
        /// <returns></returns>
        public virtual int UpdateOrderPrice(string OrderNumber, object dbConn)
        {
            string strSql = "";
            strSql = "UPDATE Web_Order SET " +
                    "   NewProductPrice = (" +
                    "       SELECT SUM(ISNULL(C.OrderPrice, 0) * ISNULL(C.[Count], 0)) AS NewPrice " +
                    "        FROM Web_OrderProduct C " +
                    "       WHERE C.OrderNumber = '" + SqlText(OrderNumber) + "'" +
                    "   )," +
                    "   Price = (" +
                    "       SELECT (T.PaymentPrice + T.InvoicePrice + T.Fee + T.ProductPackagePrice + T.GreetingCardPrice + Sum(T.NewPrice)) AS Price " +
                    "        FROM (" +
                    "                   SELECT A.PaymentPrice, A.InvoicePrice, A.Fee, A.ProductPackagePrice, A.GreetingCardPrice, " +
                    "                           ISNULL(B.OrderPrice, 0) * ISNULL(B.[Count], 0) AS NewPrice" +
                    "                    FROM Web_Order A LEFT JOIN Web_OrderProduct B " +
                    "                      ON A.Number = B.OrderNumber " +
                    "                    WHERE A.Number='" + SqlText(OrderNumber) + "'" +
                    "               ) T" +
                    "       GROUP By T.PaymentPrice, T.InvoicePrice, T.Fee , T.ProductPackagePrice , T.GreetingCardPrice " +
                    "   )" +
                    "   WHERE Number = '" + SqlText(OrderNumber) + "' ";

            // dbConn is typed object. When it is not null it must be a DBTran, because the 'as'
            // cast gives null for any other type and the call then throws. When it is null, the
            // UPDATE runs on its own through DbHelper.
            if (dbConn != null)
            {
                DBTran dbConn1 = dbConn as DBTran;
                return dbConn1.ExecSql(strSql);
            }
            else 
            {
                return DbHelper.ExecuteNonQuery(strSql);
            }
        }

        /// <summary>
        /// 获取用户订单
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public virtual DataTable GetOrderByUserName(string UserName)
        {
            // Status, delivery and payment names come from left joins on ID and on DllName; a
            // missing match becomes ''. Orders are sorted newest first.
            string strSql = " SELECT A.*, " +
                            "  ISNULL(B.Name,'') AS StateName, " +
                            "  ISNULL(C.Name,'') AS DelivertyName, " +
                            "  ISNULL(D.Name,'') AS PayName " +
                            "  FROM Web_Order A " +
                            "  LEFT JOIN Web_OrderStatus B ON A.StatusID = B.ID " +
                            "  LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName " +
                            "  LEFT JOIN Web_Payment D ON A.Payment = D.DllName " +
                            "  WHERE UserName='" + SqlText(UserName) + "' ORDER BY A.date DESC";
            return DbHelper.ExecuteDataTable(strSql);

        }

        /// <summary>
        /// 分页获取用户订单
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public virtual DataTable GetOrderPageByUserName(string UserName, string OrderStatus, int pageIndex, int pageSize)
        {
            string strWhere = string.Empty;

            // Each condition begins with AND so it can follow the 'WHERE 1=1' in the template. An
            // empty OrderStatus means every status is included.
            strWhere += " AND UserName = '" + SqlText(UserName) + "' ";          
            if (OrderStatus != "") strWhere += " AND StatusID = " + SqlNumber(OrderStatus) + " ";

            // Paging takes the first pageSize order numbers that are not among the first
            // (pageIndex-1)*pageSize numbers, both sorted by Number descending. For example,
            // pageIndex 3 with pageSize 10 skips 20 and returns the next 10. For pageIndex 1 the
            // inner TOP is 0. pageIndex must be at least 1, or the inner TOP goes negative and SQL
            // Server rejects it.
            string strSql = @"SELECT A.*,
                                ISNULL(B.Name,'') AS StateName,
                                ISNULL(C.Name,'') AS DelivertyName,
                                ISNULL(D.Name,'') AS PayName
                             FROM Web_Order AS A
                             LEFT JOIN Web_OrderStatus B ON A.StatusID = B.ID 
                             LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName 
                             LEFT JOIN Web_Payment D ON A.Payment = D.DllName 
                            INNER JOIN
                            (
                             SELECT TOP " + System.Convert.ToString(pageSize) + @" Number FROM Web_Order 
                        WHERE 1=1  @Condition
                            AND Number NOT IN 
                                   (
                                    SELECT TOP " + System.Convert.ToString((pageIndex-1) * pageSize) + @" Number from Web_Order 
                                    WHERE  1=1 @Condition   ORDER BY Number DESC
                                   )
                         ORDER BY Number DESC";

            // The page is chosen by Number descending, but the rows returned are then sorted by
            // Date descending.
            strSql = strSql + " )  AS pageTable ON pageTable.Number=A.Number ORDER BY Date DESC";

                         
            // @Condition is a text placeholder, not a SQL parameter. Replacing it puts the same
            // filter into both the page set and the skipped set, which keeps the two consistent.
            strSql = strSql.Replace("@Condition", strWhere);
                         
            return DbHelper.ExecuteDataTable(strSql);

        }

        /// <summary>
        /// 获取用户订单总数
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public virtual int GetOrderCountByUserName(string UserName, string OrderStatus)
        {
            // Uses the same username and status filters as GetOrderPageByUserName. The left joins
            // do not change the count; only the inner join to the filtered numbers limits it.
            string strSql = @"SELECT  COUNT(*) AS NUM
                             FROM Web_Order AS A
                            LEFT JOIN Web_OrderStatus B ON A.StatusID = B.ID 
                            LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName 
                            LEFT JOIN Web_Payment D ON A.Payment = D.DllName 
                            INNER JOIN
                            (
	                            SELECT  Number
	                            FROM Web_Order  WHERE 1=1 ";

            strSql = strSql + " AND UserName = '" + SqlText(UserName) + "' ";
            if (OrderStatus != "") strSql = strSql + " AND StatusID = " + SqlNumber(OrderStatus) + " ";

            strSql = strSql+" )  AS pageTable ON pageTable.Number=A.Number";

            // COUNT always returns one row, and its text is parsed with Convert.ToInt32.
            return System.Convert.ToInt32(DbHelper.ExecuteString(strSql));

        }

        /// <summary>
        /// 条件搜索分页获取用户订单
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public virtual DataTable GetSearchOrderPageByUserName(string UserName, string OrderNumber, string ProductName, string OrderStatus, string StartTime, string EndTime, int pageIndex, int pageSize)
        {
            string strWhere = string.Empty;
            string strOrder = string.Empty;

            // Order number and product name match as substrings. The product filter keeps orders
            // that have any line whose Name contains the text.
            strWhere += " AND A.UserName = '" + SqlText(UserName) + "' ";
            if (OrderNumber != "") strWhere += " AND A.Number LIKE '%" + SqlText(OrderNumber) + "%' ";
            if (OrderStatus != "") strWhere += " AND A.StatusID = " + SqlNumber(OrderStatus) + " ";
            if (ProductName != "") strWhere += "AND A.Number IN( SELECT OrderNumber FROM Web_OrderProduct WHERE  1=1 AND Name LIKE '%" + SqlText(ProductName) + "%') ";
            // DateDiff(Day, ...) compares calendar days, so an order dated on the StartTime day
            // gives 0 and is kept. EndTime is inclusive in the same way.
            if (StartTime != "") strWhere += " AND DateDiff(Day, '" + SqlText(StartTime) + "', A.Date)>=0 ";
            if (EndTime != "") strWhere += " AND DateDiff(Day, A.Date, '" + SqlText(EndTime) + "')>=0 ";

            // The '--' lines sit inside a verbatim string that contains real newlines, so SQL
            // Server treats only that single line as a comment. Paging works as in
            // GetOrderPageByUserName, with the same pageIndex ≥ 1 requirement.
            string strSql = @"SELECT A.*,
                                        ISNULL(B.Name,'') AS StateName,
                                        ISNULL(C.Name,'') AS DelivertyName,
                                        ISNULL(D.Name,'') AS PayName
                                         FROM Web_Order AS A
                                        LEFT JOIN Web_OrderStatus B ON A.StatusID = B.ID 
                                        LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName 
                                        LEFT JOIN Web_Payment D ON A.Payment = D.DllName 
                            INNER JOIN
                            (
                             SELECT TOP " + System.Convert.ToString(pageSize) + @" A.Number FROM Web_Order  A
                         --INNER JOIN Web_OrderProduct B ON A.Number=B.OrderNumber 
                        WHERE 1=1 @Condition
                            AND A.Number NOT IN 
                                   (
                                    SELECT TOP " + System.Convert.ToString((pageIndex - 1) * pageSize) + @" A.Number from Web_Order A
                                    --INNER JOIN Web_OrderProduct B ON A.Number=B.OrderNumber 
                                    WHERE  1=1 @Condition   ORDER BY A.Number DESC
                                   )
                         ORDER BY A.Number DESC";

            // No outer ORDER BY is added here, so SQL Server does not guarantee the order of the
            // returned rows.
            strSql = strSql + " )  AS pageTable ON pageTable.Number=A.Number ";

            strSql = strSql.Replace("@Condition", strWhere);
            return DbHelper.ExecuteDataTable(strSql);

        }

        /// <summary>
        /// 条件搜索获取用户订单总数
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public virtual int GetSearchOrderCountByUserName(string UserName, string OrderNumber, string ProductName, string OrderStatus, string StartTime, string EndTime)
        {
            // Applies exactly the filters of GetSearchOrderPageByUserName, so the result can be
            // used as that list's total.
            string strSql = @"SELECT  COUNT(A.Number) AS NUM
                              FROM Web_Order  A
                             -- INNER JOIN Web_OrderProduct B ON A.Number=B.OrderNumber  
                              WHERE 1=1 ";

            strSql = strSql + " AND A.UserName = '" + SqlText(UserName) + "' ";
            if (OrderNumber != "") strSql = strSql + " AND A.Number LIKE '%" + SqlText(OrderNumber) + "%' ";
            if (OrderStatus != "") strSql = strSql + " AND A.StatusID = " + SqlNumber(OrderStatus) + " ";
            if (ProductName != "") strSql = strSql + "AND A.Number IN( SELECT OrderNumber FROM Web_OrderProduct WHERE  1=1 AND Name LIKE '%" + SqlText(ProductName) + "%') ";
            if (StartTime != "") strSql = strSql + " AND DateDiff(Day, '" + SqlText(StartTime) + "', A.Date)>=0 ";
            if (EndTime != "") strSql = strSql + " AND DateDiff(Day, A.Date, '" + SqlText(EndTime) + "')>=0 ";

            return System.Convert.ToInt32(DbHelper.ExecuteString(strSql));

        }

        /// <summary>
        /// 查询用户订单
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetOrderSearchByUser
        (
            string Number, string ReceiveName, string PriceMin, string PriceMax,
            string StatusID, string Start, string End, string UserName
        )
        {
            // Unpaged search over a user's orders. StatusID accepts a comma list through
            // SqlNumberList, and both the price bounds and the day bounds are inclusive.
            string strSql = " SELECT A.*, " +
                            "  ISNULL(B.Name,'') AS StateName, " +
                            "  ISNULL(C.Name,'') AS DelivertyName, " +
                            "  ISNULL(D.Name,'') AS PayName " +
                            "  FROM Web_Order A " +
                            "  LEFT JOIN Web_OrderStatus B ON A.StatusID = B.ID " +
                            "  LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName " +
                            "  LEFT JOIN Web_Payment D ON A.Payment = D.DllName " +
                            "  WHERE UserName='" + SqlText(UserName) + "' ";
            if (Number != "")
                strSql += " AND A.Number LIKE '%" + SqlText(Number) + "%'";
            if (ReceiveName != "")
                strSql += " AND A.ReceiveName LIKE '%" + SqlText(ReceiveName) + "%'";
            if (PriceMin != "")
                strSql += " AND A.Price >= " + SqlNumber(PriceMin) + " ";
            if (PriceMax != "")
                strSql += " AND A.Price <= " + SqlNumber(PriceMax) + " ";
            if (StatusID != "")
                strSql += " AND A.StatusID IN(" + SqlNumberList(StatusID) + ") ";
            if (Start != "")
                strSql += " AND DateDiff(Day, '" + SqlText(Start) + "', A.Date)>=0 ";
            if (End != "")
                strSql += " AND DateDiff(Day, A.Date, '" + SqlText(End) + "')>=0 ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <param name="ordernumber"></param>
        /// <param name="remark"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public virtual int UpdateOrderStatus(string ordernumber, string remark, string status)
        {
            // Overwrites UserRemark. StatusID is written as a quoted literal.
            string strSql = "UPDATE Web_Order SET UserRemark='" + SqlText(remark) + "',StatusID='" + SqlText(status) + "' WHERE Number='" + SqlText(ordernumber) + "'";

            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 用户取消订单
        /// </summary>
        /// <param name="ordernum"></param>
        /// <param name="remark"></param>
        /// <returns></returns>
        public virtual int CalcelOrderByUser(string ordernum, string remark)
        {
            // Sets the fixed status -3 and overwrites UserRemark with the given remark.
            string strSql = "UPDATE Web_Order SET UserRemark='" + SqlText(remark) + "',StatusID=-3 WHERE Number='" + SqlText(ordernum) + "'";

            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 用户更改支付方式
        /// </summary>
        /// <param name="ordernumber"></param>
        /// <param name="payment"></param>
        /// <returns></returns>
        public virtual int UpdatePaymentByUser(string ordernumber, string payment)
        {
            // The payment column is what the order list queries match against Web_Payment.DllName.
            string strSql = "UPDATE Web_Order SET payment='" + SqlText(payment) + "' WHERE Number='" + SqlText(ordernumber) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 获得指定订单内产品的总重量
        /// </summary>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public virtual string GetProductTotalWeight(string numbers)
        {
            // numbers may be a comma list. For example, "A1, 'B2'" becomes 'A1','B2' through
            // SqlTextList.
            string strSql = "SELECT SUM(Weight*Count) AS TotalWeith FROM Web_OrderProduct WHERE OrderNumber IN(" + SqlTextList(numbers) + ")";

            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 检查订单中是否包括某个产品
        /// </summary>
        /// <param name="PropertysID"></param>
        /// <param name="IsChangeSale"></param>
        /// <param name="IsFitting"></param>
        /// <param name="ProductID"></param>
        /// <param name="IsScore"></param>
        /// <param name="OrderNumber"></param>
        /// <returns></returns>
        public virtual string CheckOrderProductExist(string PropertysID, string IsChangeSale, string IsFitting, string ProductID, string IsScore, string OrderNumber)
        {
            // 'WHERE 1=1' lets each optional filter start with AND. When every filter is empty,
            // any order line matches.
            string strSql = "SELECT ProductID FROM Web_OrderProduct WHERE 1=1";
            if (PropertysID != "")
            {
                strSql += " AND PropertysID='" + SqlText(PropertysID) + "'";
            }
            if (IsChangeSale != "")
            {
                strSql += " AND IsChangeSale='" + SqlText(IsChangeSale) + "'";
            }
            if (IsFitting != "")
            {
                strSql += " AND IsFitting='" + SqlText(IsFitting) + "'";
            }
            if (ProductID != "")
            {
                strSql += " AND ProductID='" + SqlText(ProductID) + "'";
            }
            if (OrderNumber != "")
            {
                strSql += " AND OrderNumber='" + SqlText(OrderNumber) + "'";
            }
            return DbHelper.ExecuteString(strSql);

        }

        /// <summary>
        /// 合并产品
        /// </summary>
        /// <param name="toOrder"></param>
        /// <param name="fromOrder"></param>
        /// <returns></returns>
        public virtual int MergeOrderProduct(string ProductID, string toOrder, string fromOrder)
        {
            // Moves every line of the product from fromOrder to toOrder, whatever its properties.
            string strSql = "UPDATE Web_OrderProduct  SET OrderNumber='" + SqlText(toOrder) + "' WHERE ProductID='" + SqlText(ProductID) + "' AND OrderNumber='" + SqlText(fromOrder) + "'";

            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Sends two statements in one batch. The first adds Count to the toOrder line that matches
        /// the product, properties, change-sale and fitting flags. The second deletes every line of
        /// that product from fromOrder, without filtering on properties.
        /// </summary>
        public virtual int MergeOrderProduct(
            string ProductID, string PropertysID,
            string IsChangeSale, string IsFitting, string IsScore,
            string toOrder, string fromOrder, int Count)
        {
            string strSql = "UPDATE Web_OrderProduct " +
                            " SET Count=Count+" + Count + 
                            " WHERE ProductID='" + SqlText(ProductID) + 
                            "' AND PropertysID='" + SqlText(PropertysID) + 
                            "'  AND IsChangeSale='" + SqlText(IsChangeSale) + 
                            "'  AND IsFitting='" + SqlText(IsFitting) + 
                            "'  AND OrderNumber='" + SqlText(toOrder) + "' ";
            strSql += "DELETE FROM Web_OrderProduct WHERE ProductID='" + SqlText(ProductID) + "' AND OrderNumber='" + SqlText(fromOrder) + "' ";

            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 获取用户相应状态订单表
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public virtual DataTable GetNonPayOrderByUserName(string UserName)
        {
            // StatusID 0 only. An empty UserName returns the matching orders of all users.
            string strSql = " SELECT * FROM Web_Order WHERE StatusID=0 ";
            if (UserName != "")
            {
                strSql += " AND UserName='" + SqlText(UserName) + "' ";
            }
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获得指定订单内产品的总价格
        /// </summary>
        /// <param name="OrderNumber"></param>
        /// <returns></returns>
        public virtual string GetOrderProductTotalPrice(string OrderNumber)
        {
            // Accepts a comma list of order numbers, handled the same way as in
            // GetProductTotalWeight.
            string strSql = "SELECT SUM(Count*OrderPrice) AS TotalPrice FROM Web_OrderProduct WHERE OrderNumber IN(" + SqlTextList(OrderNumber) + ")";
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 合并订单价格
        /// </summary>
        /// <param name="PriceModify"></param>
        /// <param name="ProductTotalPrice"></param>
        /// <param name="NewProductPrice"></param>
        /// <param name="InovicePrice"></param>
        /// <param name="Fee"></param>
        /// <param name="decProductPackagePrice"></param>
        /// <param name="decGreetingCardPrice"></param>
        /// <param name="OrderNumber"></param>
        /// <param name="FromOrderNumber"></param>
        /// <returns></returns>
        public virtual int UpdateToOrder(decimal PriceModify, decimal ProductTotalPrice, decimal NewProductPrice, 
            decimal InovicePrice, decimal Fee,  decimal decProductPackagePrice, decimal decGreetingCardPrice, 
            string OrderNumber, string FromOrderNumber)
        {
            // PriceModify and InvoicePrice are increased; Fee, package, card and NewProductPrice
            // are replaced. On the right-hand side SQL Server reads pre-update values, so Price
            // equals the new InvoicePrice and new PriceModify plus the other amounts. Example: old
            // InvoicePrice 5 with argument 3, old PriceModify -2 with argument 1, NewProductPrice
            // 100 and Fee 10 give Price 8 + 100 + 10 - 1 = 117.
            string strSql = "UPDATE Web_Order " +
                            " SET PriceModify = PriceModify+" + PriceModify +
                            ", InvoicePrice = InvoicePrice+" + InovicePrice +
                            ", Fee = " + Fee +
                            ", ProductPackagePrice=" + decProductPackagePrice +
                            ", GreetingCardPrice =" + decGreetingCardPrice +
                            ",NewProductPrice=" + NewProductPrice +
                            ",Price = InvoicePrice+" + InovicePrice + "+" + NewProductPrice + "+" + Fee + "+" + 
                                        decProductPackagePrice + " +" + decGreetingCardPrice + " + PriceModify+" + PriceModify + 
                            " WHERE  Number='" + SqlText(OrderNumber) + "' ";

            // Only the source order's Web_Order row is deleted here; its Web_OrderProduct lines
            // are not touched.
            strSql+="DELETE FROM Web_Order WHERE Number='" + SqlText(FromOrderNumber) + "' ";

            // Clears the price modification log of both the source and the target order.
            strSql += "DELETE FROM Web_OrderPriceModifytLog WHERE OrderNumber IN('" + SqlText(FromOrderNumber) + "','" + SqlText(OrderNumber) + "') "; 

            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 获取订单状态表
        /// </summary>
        /// <param name="IsCOD">0为普通和货到付款用不同顺序排序,1为所有的都用货到付款排序</param>
        /// <returns></returns>
        public virtual DataTable GetOrderStatusIndex(string IsCOD)
        {
            // id>=0 leaves out negative statuses, such as the -3 set by CalcelOrderByUser. IsCOD
            // "1" sorts by IsCODOrderID; any other value sorts by OrderID.
            string strSql = "SELECT * FROM Web_OrderStatus WHERE id>=0 ";
            if (IsCOD == "1") strSql += "ORDER BY IsCODOrderID "; else strSql += "ORDER BY OrderID ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 得到应该发货的订单数量
        /// </summary>
        /// <returns></returns>
        public virtual string GetOrderWaitSendCount()
        {
            // Counts orders whose StatusID is 2.
            string strSql = "SELECT COUNT(*) FROM Web_Order WHERE StatusID = 2";

            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 根据ID获取状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual string GetOrderStatusByID(string id)
        {
            // The '→' characters are removed from the returned status name.
            string strSql = "SELECT REPLACE(name,'→','') FROM Web_OrderStatus WHERE id=" + SqlNumber(id);
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 冻结保证金
        /// </summary>
        /// <param name="Username"></param>
        /// <param name="Price"></param>
        /// <returns></returns>
        public virtual int FreezeMargin(string Username, decimal Price)
        {
            // The method returns -1 after the batch runs, and 0 if any exception was swallowed.
            int iResult = 0;
            string strSql = "";

            List<string> sql = null;

            try
            {
                sql = new List<string>();

                //修改会员账户
                strSql = "UPDATE Web_User SET " +
                        "       FrozenDeposit = FrozenDeposit + " + Price.ToString() +
                        "  WHERE [Name] = '" + SqlText(Username) + "' ";

                sql.Add(strSql);

                //生成日志数据
                strSql = "INSERT INTO Web_FrozenLog (" +
                        "        UserName, FrozenDeposit, Score, FrozenScore, Price, Causation" +
                        ") SELECT Name,     FrozenDeposit, Score, FrozenScore, Price, 'FreezeMargin'  " +
                        "  FROM Web_User " +
                        "  WHERE Name = '" + SqlText(Username) + "' ";
                sql.Add(strSql);

                DbHelper.ExcuteTransactionSql(sql);

                iResult = -1;
            }
            catch
            {

            }
            finally 
            {
                sql = null;
                // Runs on every call, whether the batch succeeded or not.
                GC.Collect();
            }

            return iResult;
        }

        /// <summary>
        /// 冻结保证金
        /// </summary>
        /// <param name="Username"></param>
        /// <param name="Price"></param>
        /// <param name="dbConn"></param>
        /// <returns></returns>
        private int FreezeMargin(string Username, decimal Price, DBTran dbConn)
        {
            // This overload works on the caller's transaction and rethrows, so the caller decides
            // whether to roll back. It always returns 0.
            int iResult = 0;
            string strSql = "";

            try
            {
                //修改会员账户
                strSql = "UPDATE Web_User SET " +
                        "       FrozenDeposit = FrozenDeposit + " + Price.ToString() +
                        "  WHERE [Name] = '" + SqlText(Username) + "' ";

                // The UPDATE goes first so that the log row below reads the new FrozenDeposit.
                dbConn.ExecSql(strSql);

                //生成日志数据
                strSql = "INSERT INTO Web_FrozenLog (" +
                        "        UserName, FrozenDeposit, Score, FrozenScore, Price, Causation " +
                        " ) SELECT Name,     FrozenDeposit, Score, FrozenScore, Price, 'FreezeMargin'  " +
                        "  FROM Web_User " +
                        "  WHERE Name = '" + SqlText(Username) + "' ";

                dbConn.ExecSql(strSql);
            }
            catch (Exception ex) 
            {
                throw ex;
            }
            finally 
            {
                GC.Collect();
            }

            return iResult;
        }

        /// <summary>
        /// 获取用户订单总金额
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public virtual string GetOrderTotalByUserName(string userName)
        {
            // Sums NewProductPrice over the user's orders with StatusID 5.
            string strSql = "SELECT SUM(NewProductPrice) FROM Web_Order WHERE UserName = '" + SqlText(userName) + "' AND StatusID = 5";

            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal; for example,
        /// it's becomes it''s. null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Parses with the invariant culture and NumberStyles.Number, which allows a sign,
        /// thousands separators and a decimal point, then writes the number back out. For example,
        /// " 1,200.50 " becomes "1200.50". null or empty input throws FormatException, and a value
        /// outside the decimal range throws OverflowException.
        /// </summary>
        private static string SqlNumber(object value)
        {
            string text = System.Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            return decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        private static string SqlNumberList(string value)
        {
            // Splits on commas, trims each item, strips surrounding single quotes and normalizes
            // it as a number. For example, "1, '2',3" becomes "1,2,3". An empty input yields one
            // empty item, which throws.
            string[] items = (value ?? string.Empty).Split(',');
            for (int i = 0; i < items.Length; i++) items[i] = SqlNumber(items[i].Trim().Trim('\''));
            return string.Join(",", items);
        }

        private static string SqlTextList(string value)
        {
            // Re-quotes each item after trimming and stripping quotes. For example, "a, 'b'"
            // becomes 'a','b'. An empty input yields a single ''.
            string[] items = (value ?? string.Empty).Split(',');
            for (int i = 0; i < items.Length; i++) items[i] = "'" + SqlText(items[i].Trim().Trim('\'')) + "'";
            return string.Join(",", items);
        }

        #region 订单面单设置
        /// <summary>
        /// 获取全部模版
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetExpressTemplate()
        {
            // Returns all templates, newest id first.
            string sql = "select * from Web_Express order by id desc";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取单个快递单面单模版
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual DataTable GetExpressTemplateById(string id)
        {
            string sql = "select * from Web_Express where id=" + SqlNumber(id);

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 添加快递单面单
        /// </summary>
        /// <param name="et"></param>
        /// <returns></returns>
        public virtual int InsertExpressTemplate(ExpressTemplate et)
        {
            // The insert does not write BackGround, while UpdateExpressTemplate sets it. Sizes and
            // IsAct must be numeric, or SqlNumber throws.
            string sql = "INSERT INTO Web_Express (Name, BackGroundWidth, BackGroundHeight ,ItemContent ,IsAct ) VALUES ('" + SqlText(et.Name) + "'," + SqlNumber(et.BackGroundWidth) + "," + SqlNumber(et.BackGroundHeight) + ",'" + SqlText(et.ItemContent) + "'," + SqlNumber(et.IsAct) + ")";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 修改快递单面单
        /// </summary>
        /// <param name="id"></param>
        /// <param name="et"></param>
        /// <returns></returns>
        public virtual int UpdateExpressTemplate(string id, ExpressTemplate et)
        {
            string sql = "UPDATE Web_Express SET Name = '" + SqlText(et.Name) + "', BackGround = '" + SqlText(et.BackGround) + "', BackGroundWidth = " + SqlNumber(et.BackGroundWidth) + ", BackGroundHeight = " + SqlNumber(et.BackGroundHeight) + ", ItemContent = '" + SqlText(et.ItemContent) + "', IsAct = " + SqlNumber(et.IsAct) + " WHERE id = " + SqlNumber(id);

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除快递单面单
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual int DelExpressTemplate(string id)
        {
            // id may be a comma list of numeric IDs, so one call can delete several templates.
            string sql = "DELETE FROM Web_Express WHERE id IN (" + SqlNumberList(id) + ")";

            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 商家发货地

        /// <summary>
        /// 获取所有发货地
        /// </summary>
        public DataTable GetDlyAll()
        {
            string strSql = "SELECT * FROM Web_ExpressDly ORDER BY ID DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 通过ID获取发货地
        /// </summary>
        /// <param name="id">发货地ID</param>
        public DataTable GetDlyByID(int id)
        {
            // id is an int, so it is concatenated without further conversion.
            string strSql = "SELECT * FROM Web_ExpressDly WHERE ID=" + id;
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获取默认
        /// </summary>
        public DataTable GetDlyDefault()
        {
            // More than one row can be flagged as default. The highest ID comes first.
            string strSql = "SELECT * FROM Web_ExpressDly WHERE IsDefault=1 ORDER BY ID DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="info"></param>
        public int InsertDly(ExpressDly info)
        {
            // AreaId and IsDefault must be numeric. Every other field is written as an escaped
            // text literal.
            string strSql = "INSERT INTO Web_ExpressDly " +
                            "(DlyName,SendName,AreaId,ZipCode,Address,Mobile,Phone,Remark,IsDefault) VALUES (" +
                            "'" + SqlText(info.DlyName) + "','" +
                            SqlText(info.SendName) + "'," +
                            SqlNumber(info.AreaId) + ",'" +
                            SqlText(info.ZipCode) + "','" +
                            SqlText(info.Address) + "','" +
                            SqlText(info.Mobile) + "','" +
                            SqlText(info.Phone) + "','" +
                            SqlText(info.Remark) + "'," +
                            SqlNumber(info.IsDefault) + " )";

            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 通过ID编辑
        /// </summary>
        public int UpdateDly(int id, ExpressDly info)
        {
            string strSql = "UPDATE Web_ExpressDly " +
                            "SET DlyName='" + SqlText(info.DlyName) +
                            "',SendName='" + SqlText(info.SendName) +
                            "',AreaId=" + SqlNumber(info.AreaId) +
                            ",ZipCode='" + SqlText(info.ZipCode) + "'," +
                            "Address='" + SqlText(info.Address) +
                            "',Mobile='" + SqlText(info.Mobile) +
                            "',Phone='" + SqlText(info.Phone) +
                            "',Remark='" + SqlText(info.Remark) +
                            "',IsDefault=" + SqlNumber(info.IsDefault) + " WHERE ID=" + id;

            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 通过ID删除
        /// </summary>
        /// <param name="ids">ID值字符串</param>
        public int DeleteDly(string ids)
        {
            // Unlike DelExpressTemplate, the IDs are sent as quoted text; for example, "3,4"
            // becomes '3','4', and SQL Server converts them when comparing with ID.
            string strSql = "DELETE FROM Web_ExpressDly WHERE ID IN (" + SqlTextList(ids) + ")";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 发票发货单提货单
        /// <summary>
        /// 获取发货单号
        /// </summary>
        /// <returns></returns>
        private string GetInvoiceOrderNumber() {
            // Selects invoices created on today's calendar day and takes the highest of their last
            // four characters. Since every suffix is zero-padded to four digits, the text maximum
            // is the same as the numeric maximum.
            string sql = "SELECT MAX(RIGHT(InvoiceNumber, 4)) FROM Web_OrderInvoice WHERE DATEDIFF(d,GETDATE(),CreationDate) = 0";
            string newOrderNumber = DbHelper.ExecuteString(sql);

            // No invoice today yet, so the sequence starts at 0.
            if (newOrderNumber == "")
            {
                newOrderNumber = "0";
            }
            else
            {
                // Moves on to the next sequence number; for example, "0007" becomes 8.
                newOrderNumber = System.Convert.ToString(System.Int32.Parse(newOrderNumber) + 1);
            }

            // Result is '1', then the current time to the second in yyyyMMddHHmmss form, then the
            // sequence padded to four digits; for example, sequence 8 ends in 0008.
            return "1" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + newOrderNumber.PadLeft(4, '0');
        }

        /// <summary>
        /// 生成发货单
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="transferOrderNumber"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public virtual string CreateInvoiceOrder(string orderId, string transferOrderNumber, int status) {
            // The number is generated before the insert, and no transaction connects the two
            // steps.
            string invoiceOrderId = GetInvoiceOrderNumber();
            string sql = string.Empty;

            // status is an int and goes into the statement as a plain number. CreationDate is not
            // supplied by this INSERT.
            sql = string.Format("insert into dbo.Web_OrderInvoice (InvoiceNumber,OrderNumber,TransferOrderNumber,StatusID) values ('{0}','{1}','{2}',{3})", SqlText(invoiceOrderId), SqlText(orderId), SqlText(transferOrderNumber),status);

            // The affected row count is ignored, so the generated number is returned in every
            // case.
            DbHelper.ExecuteNonQuery(sql);

            return invoiceOrderId;
        }

        /// <summary>
        /// 根据订单表ID获取发货单
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="invoiceOrderId"></param>
        /// <returns></returns>
        public virtual DataTable GetInvoiceOrderByOrderIDAndInvoiceID(string orderId, string invoiceOrderId)
        {
            string sql = string.Empty;

            // If invoiceOrderId is empty, this returns the order's invoice with the highest
            // StatusID, newest first. Otherwise it also has to match that invoice number. At most
            // one row comes back.
            sql = string.Format("select top 1 * from dbo.Web_OrderInvoice where OrderNumber='{0}'{1} order by StatusID desc, CreationDate DESC", SqlText(orderId), (string.IsNullOrEmpty(invoiceOrderId) ? string.Empty : string.Format(" and InvoiceNumber='{0}'", SqlText(invoiceOrderId))));

            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion
        #endregion
    }
}
