/*
 * Handles orders, order lines, email-variable tables and fields, and article categories for the
 * DataProvider partial class. It concatenates Access SQL text and executes it through DbHelper, or
 * through a DBTran transaction where several statements must succeed or fail together. Adding a
 * product to an order reads the order's user, prices the line with GetMemberPrice on the same
 * transaction, inserts the line, and recomputes the order totals with UpdateOrderPrice before
 * committing. Orders are merged by the MergeOrderProduct overloads, which move or fold lines,
 * followed by UpdateToOrder, which rewrites the target order and deletes the source. Article
 * categories derive Family and Level from their parent row, and deleting a category also removes
 * its descendants by Family match.
 */
using System;
using System.Data;
using BrineRio.Entity;
using BrineRio.Config;
using BrineRio.Common;
using System.Collections.Generic;
using System.Globalization;

namespace BrineRio.Data.Access
{
    /// <summary>
    /// 类DataProvider 基于Access数据库的数据提供类。
    /// </summary>
    public partial class DataProvider: IDataProvider
    {
        /// <summary>
        /// Adds one unit of a product to an existing order inside one transaction and returns the
        /// number of rows inserted. It returns 0 when the product is already on the order, when the
        /// order or product row is missing, or when anything throws; in the last case the
        /// transaction is rolled back.
        /// </summary>
        public int InsertOrderProduct(string OrderNumber, string ProductID)
        {
            int intResult = 0;
            string strSql = "";
            string UserName = "";
            decimal MemberPrice = 0;
            System.Data.DataTable DT = null;
            DBTran dbConn = null;
            try
            {
                dbConn = new DBTran();
                // The transaction covers the order lookup, the insert and the price update, so a
                // failure in UpdateOrderPrice also undoes the inserted line.
                dbConn.BeginTran();
                
                //获取订单用户名
                strSql = "SELECT * FROM Web_Order WHERE [Number] = '" + utils.CheckStr(OrderNumber) + "' ";
                DT = dbConn.GetTable(strSql);
                // With no matching order, UserName stays empty, and the insert below then finds no
                // order row and adds nothing.
                if (DT != null && DT.Rows.Count > 0)
                {
                    UserName = DT.Rows[0]["Username"].ToString().Trim();
                }

                //获取用户组价
                if (UserName != "")
                    MemberPrice = GetMemberPrice(Convert.ToInt32(ProductID), UserName, dbConn);
    
                //将产品插入
                strSql = "INSERT INTO Web_OrderProduct " +
                    " (      OrderNumber, " +
                    "      UserName, " +
                    "      ProductID, " +
                    "      CategoryID, " +
                    "      [Number], " +
                    "      [Count], " +
                    "      [Name], " +
                    "      MarketPrice, " +
                    "      MemberPrice, " +
                    "      OrderPrice, " +
                    "      [Score], " +
                    "      [Weight], " +
                    "      ActivityID, " +
                    "      IsChangeSale, " +
                    "      WholeSaleID, " +
                    "      UseScore, " +
                    "      PropertysText, " +
                    "      PropertysID, " +
                    "      IsEntity, " +
                    "      GroupBuyID, " +
                    "      SnatchID, " +
                    "      [Src], " +
                    "      IsFitting, " +
                    "      FittingProductID " +
                    "	 ) " +
                    " SELECT A.[Number] AS OrderNumber,  " +
                    "        A.UserName,  " +
                    "        B.[ID] AS ProductID,  " +
                    "        B.CategoryID,  " +
                    "        B.[Number],  " +
                    "        1 AS [Count],  " +
                    "        B.[Name],  " +
                    "        B.MarketPrice,  " +
                    "        B.MemberPrice,  " +
                    "        " + (UserName == "" || MemberPrice < 0 ? "B.MemberPrice" : MemberPrice.ToString(CultureInfo.InvariantCulture)) + " AS OrderPrice,  " +
                    "        B.[Score],  " +
                    "        B.[Weight],  " +
                    "        0 AS ActivityID,  " +
                    "        0 AS IsChangeSale,  " +
                    "        0 AS WholeSaleID,  " +
                    "        0 AS UseScore,  " +
                    "        '' AS PropertysText,  " +
                    "        '' AS PropertysID,  " +
                    "        '0' AS IsEntity,  " +
                    "        0 AS GroupBuyID,  " +
                    "        0 AS SnatchID,  " +
                    "        B.SrcDetail AS Src,    " +
                    "        '0' AS IsFitting,  " +
                    "        '0' AS FittingProductID " +
                    "  FROM (Web_Order A INNER JOIN Web_Product B " +
                    "    ON B.ID = '" + utils.CheckStr(ProductID) + "' )" +
                    "      AND (B.[ID] NOT IN(" +
                    "                  SELECT ProductID FROM Web_OrderProduct " +
                    "                   WHERE OrderNumber = '" + utils.CheckStr(OrderNumber) + "')" +
                    "       ) " +
                    " WHERE A.Number = '" + utils.CheckStr(OrderNumber) + "' ";

                // The insert is a SELECT over the order joined to the product, with Count fixed at
                // 1 and the activity, wholesale, group-buy and fitting flags zeroed. OrderPrice is
                // B.MemberPrice for orders without a user or when GetMemberPrice returned its -1
                // sentinel. Otherwise the group price is written in invariant form, e.g. 88.5
                // rather than 88,5. The NOT IN subquery makes a second insert of the same product
                // into the same order add nothing.
                intResult = dbConn.ExecSql(strSql);

                // Totals are recomputed only when a line was added, and on the same DBTran, so the
                // update sees the uncommitted row.
                if (intResult > 0)
                    UpdateOrderPrice(OrderNumber, dbConn);    //更新订单价格

                dbConn.Commit();
            }
            catch
            {
                // dbConn is null only when constructing DBTran itself threw, in which case there
                // is nothing to roll back.
                if (dbConn != null) dbConn.RollBack();
                intResult = 0;
            }
            return intResult;
        }

        /// <summary>
        /// Adds UsedScore to the order's existing value rather than replacing it, so a negative
        /// amount lowers it.
        /// </summary>
        public int ChangeOrderUsedScore(string OrderNumber, string UsedScore)
        {
            string strSql;
            // The amount is parsed and re-emitted with the invariant culture; text the parser
            // rejects throws FormatException to the caller.
            strSql = "UPDATE Web_Order SET UsedScore=UsedScore+ " + decimal.Parse(UsedScore, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + " WHERE [Number]='" + utils.CheckStr(OrderNumber) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 获取产品会员价格
        /// </summary>
        /// <param name="ProductID">产品ID</param>
        /// <param name="Username">用户名</param>
        /// <param name="dbConn">数据库连接对象</param>
        private decimal GetMemberPrice(int ProductID, string Username, DBTran dbConn)
        {
            // -1 means no price was found; InsertOrderProduct treats any negative result as a
            // fallback to the product's own MemberPrice.
            decimal decPrice = -1;
            string strSql = "";    //SQL语句
            System.Data.DataTable DT = null;

            string UserName = "";
            string UserID = "";
            string GroupID = "";
            string GroupName = "";
            string disCount = "";

            try
            {
                // The user and group lookups run through DbHelper outside the caller's
                // transaction; only the final price query below uses dbConn.
                System.Data.DataTable DT_User = DbHelper.ExecuteDataTable("SELECT * FROM Web_User WHERE Name = '" + utils.CheckStr(Username) + "'");
                if (DT_User.Rows.Count != 0)
                {
                    UserName = DT_User.Rows[0]["Name"].ToString();
                    UserID = DT_User.Rows[0]["ID"].ToString();
                    GroupID = DT_User.Rows[0]["GroupID"].ToString();
                    GroupName = DbHelper.ExecuteString("SELECT Name FROM Web_UserGroup WHERE ID = " + GroupID);
                    // disCount is read as a percentage. A product with MemberPrice 200 and a group
                    // disCount of 85 gets 200 * 85 / 100 = 170 when the group has no explicit
                    // price row.
                    disCount = DbHelper.ExecuteString("SELECT disCount FROM Web_UserGroup WHERE ID = " + GroupID);
                }

                // A row in Web_Price for the user's group takes precedence over the discounted
                // member price. If the user is not found, GroupID, UserID and disCount stay empty
                // and leave gaps in the SQL text; the query then throws and the catch keeps -1.
                strSql = "SELECT A.[ID] AS ProductID, A.[Name] AS ProductName " +
                        "        ," + GroupID + " AS GroupID,   '" + utils.CheckStr(GroupName) + "' AS GroupName   " +
                        "        ," + UserID + " AS UserID,    '" + utils.CheckStr(UserName) + "' AS UserName    " +
                        "        ,IIF(ISNULL(D.[Price]), A.MemberPrice * " + disCount + " / 100,D.[Price]) AS UserPrice   " +
                        "FROM Web_Product A LEFT JOIN (SELECT ProductID, [Price] FROM Web_Price WHERE GroupID = " + GroupID + ") D ON D.ProductID = A.ID " +
                        "WHERE A.ID = " + ProductID + " ";
                // Only this query runs on the caller's transaction object.
                DT = dbConn.GetTable(strSql);
                if (DT != null && DT.Rows.Count > 0)
                {
                    // A NULL UserPrice makes Convert.ToDecimal throw, and the empty catch then
                    // returns -1. This happens when there is no group price and the product's
                    // MemberPrice is NULL.
                    decPrice = Convert.ToDecimal(DT.Rows[0]["UserPrice"]);
                }
            }
            catch
            { }

            return decPrice;
        }

        /// <summary>
        /// 获取订单详细信息
        /// </summary>
        /// <param name="OrderNumber">订单编号</param>
        /// <returns>返回表</returns>
        public System.Data.DataTable GetOrderProduct(string OrderNumber)
        {
            // TotalPrice is OrderPrice × Count per line. The LEFT JOIN keeps lines whose category
            // no longer exists, with a NULL CategoryName.
            string strSql = " SELECT A.*, " +
            "         A.OrderPrice * A.[Count] AS TotalPrice, " +
            "         B.[Name] AS CategoryName " +
            "    FROM Web_OrderProduct A  " +

            "   LEFT JOIN Web_Category B ON A.CategoryID = B.ID " +
            "   WHERE A.OrderNumber = '" + utils.CheckStr(OrderNumber) + "' ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 在首页显示订单产品
        /// </summary>
        /// <param name="OrderNumber">订单编号</param>
        /// <param name="FieldList">字段</param>
        /// <returns>返回首页显示订单产品</returns>
        public System.Data.DataTable GetIndexorderproduct(string OrderNumber, string FieldList)
        {
            OrderNumber = OrderNumber.Replace("[", "").Replace("]", "");
            // '$' in FieldList becomes the column separator, so Name$Count$OrderPrice selects
            // three columns. Square brackets are removed from the order number first.
            FieldList = FieldList.Replace("$", ",");
            string strSql;
            // TotalPrice is always appended after the requested columns.
            strSql = " SELECT " + FieldList + ", (Count * OrderPrice) AS TotalPrice FROM Web_OrderProduct WHERE OrderNumber = '" + utils.CheckStr(OrderNumber) + "' ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 在首页显示订单详情
        /// </summary>
        /// <param name="OrderNumber">订单编号</param>
        /// <param name="FieldList">字段</param>
        /// <returns>返回首页显示订单详情</returns>
        public System.Data.DataTable GetIndexorderdetail(string OrderNumber, string FieldList)
        {
            OrderNumber = OrderNumber.Replace("[", "").Replace("]", "");
            // Uses the same '$'-separated field list as GetIndexorderproduct, applied to the order
            // header row instead of its lines.
            FieldList = FieldList.Replace("$", ",");
            string strSql;
            strSql = " SELECT " + FieldList + " FROM Web_Order WHERE [Number] = '" + utils.CheckStr(OrderNumber) + "' ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获取未处理订单数
        /// </summary>
        /// <returns>返回未处理订单数</returns>
        public string GetUndoOrderCount()
        {
            // StatusID 0 is the state counted here, the same value GetNonPayOrderByUserName
            // selects.
            string strSql = "SELECT COUNT(*) FROM Web_Order WHERE StatusID = 0";

            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 根据产品ID获取产品列表
        /// </summary>
        /// <param name="ids">产品ID</param>
        /// <returns>返回产品列表</returns>
        public System.Data.DataTable GetProductByIds(string ids)
        {
            // ids is placed into the IN list exactly as given, so it has to be a comma-separated
            // list of numeric ids.
            string strSql = "SELECT * FROM Web_Product WHERE [ID] IN (-1, " + ids + ")";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 更新订单价格
        /// </summary>
        /// <param name="OrderNumber">订单编号</param>
        /// <param name="dbConn">数据库连接对象</param>
        /// <returns>返回更新订单价格</returns>
        public int UpdateOrderPrice(string OrderNumber, object dbConn)
        {
            string strSql = "";

            strSql = "UPDATE Web_Order SET " +
                        "   NewProductPrice = ( " +
                        "       SELECT SUM(IIF(ISNULL(C.OrderPrice), 0,C.OrderPrice) * IIF(ISNULL(C.[Count]), 0,C.[Count])) AS NewPrice " +
                        "         FROM Web_OrderProduct C " +
                        "        WHERE C.OrderNumber = '" + utils.CheckStr(OrderNumber) + "' " +
                        "   ), " +
                        "   Price = ( " +
                        "       SELECT (T.PaymentPrice + T.InvoicePrice + T.[Fee] + T.ProductPackagePrice + T.GreetingCardPrice + Sum(T.NewPrice)) AS [Price] " +
                        "         FROM ( " +
                        "                   SELECT A.PaymentPrice, A.InvoicePrice, A.[Fee], A.ProductPackagePrice, A.GreetingCardPrice, " +
                        "                           IIF(ISNULL(B.OrderPrice), 0,B.OrderPrice) * IIF(ISNULL(B.[Count]), 0,B.[Count]) AS NewPrice " +
                        "                     FROM Web_Order A LEFT JOIN Web_OrderProduct B " +
                        "                       ON A.[Number] = B.OrderNumber " +
                        "                    WHERE A.[Number]='" + utils.CheckStr(OrderNumber) + "' " +
                        "               ) T " +
                        "       GROUP By T.PaymentPrice, T.InvoicePrice, T.[Fee] , T.ProductPackagePrice , T.GreetingCardPrice " +
                        "   ) " +
                        "   WHERE [Number] = '" + utils.CheckStr(OrderNumber) + "' ";    //更新订单价格 
            // dbConn is typed object. A DBTran runs the update inside that transaction, so it sees
            // uncommitted lines; null runs it on its own through DbHelper. Any other non-null
            // object makes the as-cast yield null and the call throw NullReferenceException.
            if (dbConn != null)
            {
                DBTran dbNew = dbConn as DBTran;
                return dbNew.ExecSql(strSql);
            }
            else
            {
                return DbHelper.ExecuteNonQuery(strSql);
            }
        }

        /// <summary>
        /// 根据用户名获取订单详细
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <returns>返回表</returns>
        public System.Data.DataTable GetOrderByUserName(string UserName)
        {
            // Adds status, delivery and payment names, with empty strings where no match exists.
            // Delivery and payment are matched on DllName, and the newest orders come first.
            string strSql = " SELECT A.*,  " +
                "  IIF(ISNULL(B.[Name]),'',B.[Name]) AS StateName,  " +
                "  IIF(ISNULL(C.[Name]),'',C.[Name]) AS DelivertyName,  " +
                "  IIF(ISNULL(D.[Name]),'',D.[Name]) AS PayName " +
                "  FROM(( Web_Order A " +
                "  LEFT JOIN Web_OrderStatus B ON A.StatusID = B.ID) " +
                "  LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName ) " +
                "  LEFT JOIN Web_Payment D ON A.Payment = D.DllName " +
                "  WHERE UserName='" + utils.CheckStr(UserName) + "' ORDER BY A.date DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 用户订单筛选
        /// </summary>
        /// <param name="Number">订单编号</param>
        /// <param name="ReceiveName">收件人姓名</param>
        /// <param name="PriceMin">最小价格</param>
        /// <param name="PriceMax">最大价格</param>
        /// <param name="StatusID">订单状态</param>
        /// <param name="Start">开始日期</param>
        /// <param name="End">结束日期</param>
        /// <param name="UserName">用户名</param>
        /// <returns>返回筛选的订单详细</returns>      
        public System.Data.DataTable GetOrderSearchByUser(string Number, string ReceiveName, string PriceMin, string PriceMax, string StatusID, string Start, string End, string UserName)
        {
            string strSql = " SELECT A.*,  " +
                "  IIF(ISNULL(B.[Name]),'',B.[Name]) AS StateName,  " +
                "  IIF(ISNULL(C.[Name]),'',C.[Name]) AS DelivertyName,  " +
                "  IIF(ISNULL(D.[Name]),'',D.[Name]) AS PayName " +
                "  FROM ((Web_Order A " +
                "  LEFT JOIN Web_OrderStatus B ON A.StatusID = B.ID ) " +
                "  LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName)" +
                "  LEFT JOIN Web_Payment D ON A.Payment = D.Name" +
                "  WHERE UserName='" + utils.CheckStr(UserName) + "' ";
            // Each filter is skipped when its argument is empty; order number and receiver name
            // are substring matches.
            if (Number != "") strSql = strSql + " AND A.[Number] LIKE '%" + utils.CheckStr(Number) + "%'";
            if (ReceiveName != "") strSql = strSql + " AND A.ReceiveName LIKE '%" + utils.CheckStr(ReceiveName) + "%'";
            // Price bounds are inclusive and parsed with the invariant culture, so text the parser
            // rejects throws FormatException instead of being ignored.
            if (PriceMin != "") strSql = strSql + " AND A.[Price] >= " + decimal.Parse(PriceMin, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + " ";
            if (PriceMax != "") strSql = strSql + " AND A.[Price] <= " + decimal.Parse(PriceMax, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + " ";
            // ToIntegerList parses every entry, e.g. " 1, 3" becomes 1,3; a non-integer entry
            // throws before the query runs.
            if (StatusID != "") strSql = strSql + " AND A.StatusID IN(" + ToIntegerList(StatusID) + ") ";
            // DateDiff counts whole days, so both bounds are inclusive by day: an order at any
            // time on the End day has a difference of 0 and still matches.
            if (Start != "") strSql = strSql + " AND DateDiff('d', '" + utils.CheckStr(Start) + "', A.Date)>=0 ";
            if (End != "") strSql = strSql + " AND DateDiff('d', A.Date, '" + utils.CheckStr(End) + "')>=0 ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Parses each comma-separated entry as an int and writes it back in invariant form, so
        /// "007" becomes 7. An empty input or a trailing comma produces an empty entry, and
        /// int.Parse throws FormatException.
        /// </summary>
        private static string ToIntegerList(string values)
        {
            List<string> items = new List<string>();
            foreach (string item in values.Split(','))
                items.Add(int.Parse(item.Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            return string.Join(",", items.ToArray());
        }

        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <param name="ordernumber">订单号</param>
        /// <param name="remark">备注</param>
        /// <param name="status">状态编号</param>
        /// <returns>返回是否修改订单状态</returns>
        public int UpdateOrderStatus(string ordernumber, string remark, string status)
        {
            string strSql;
            // Replaces UserRemark with the new remark and writes the status as a quoted literal.
            strSql = "UPDATE Web_Order SET UserRemark='" + utils.CheckStr(remark) + "',StatusID='" + utils.CheckStr(status) + "' WHERE [Number]='" + utils.CheckStr(ordernumber) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 用户取消订单
        /// </summary>
        /// <param name="ordernum">订单号</param>
        /// <param name="remark">备注</param>
        /// <returns>返回是否取消订单</returns>
        public int CalcelOrderByUser(string ordernum, string remark)
        {
            string strSql;
            // -3 is the StatusID this method writes for a user cancellation; GetOrderStatusIndex
            // leaves negative statuses out of its list.
            strSql = "UPDATE Web_Order SET UserRemark='" + utils.CheckStr(remark) + "',StatusID=-3 WHERE [Number]='" + utils.CheckStr(ordernum) + "'";
            return DbHelper.ExecuteNonQuery(strSql);

        }

        /// <summary>
        /// 用户改变支付方式
        /// </summary>
        /// <param name="ordernumber">订单号</param>
        /// <param name="payment">支付名称</param>
        /// <returns>返回是否改变支付方式</returns>
        public int UpdatePaymentByUser(string ordernumber, string payment)
        {
            string strSql;
            strSql = "UPDATE Web_Order SET payment='" + utils.CheckStr(payment) + "' WHERE [Number]='" + utils.CheckStr(ordernumber) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }


        /// <summary>
        /// 获取多个订单的产品总重
        /// </summary>
        /// <param name="numbers">订单编号</param>
        /// <returns>返回产品总重</returns>
        public string GetProductTotalWeight(string numbers)
        {
            string strSql = "";
            // numbers sits between a single pair of quotes, so several orders must arrive already
            // joined as a','b. Each line's weight is multiplied by its Count before summing.
            strSql = "SELECT SUM([Weight]*[Count]) AS TotalWeith FROM Web_OrderProduct WHERE OrderNumber IN('" + numbers + "')";
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 检测产品是否存在
        /// </summary>
        /// <param name="PropertysID">属性</param>
        /// <param name="IsChangeSale">是否换购</param>
        /// <param name="IsFitting">是否配件</param>
        /// <param name="ProductID">产品ID</param>
        /// <param name="IsScore">是否积分</param>
        /// <param name="OrderNumber">订单编号</param>
        /// <returns>返回产品ID</returns>
        public string CheckOrderProductExist(string PropertysID, string IsChangeSale, string IsFitting, string ProductID, string IsScore, string OrderNumber)
        {
            // Each non-empty argument adds one condition, and the first matching ProductID is
            // returned; with every argument empty, any order line matches.
            string strSql = "SELECT ProductID FROM Web_OrderProduct WHERE 1=1";
            if (PropertysID != "") strSql = strSql + " AND PropertysID = '" + utils.CheckStr(PropertysID) + "' ";
            // The flags and ProductID go through ToIntegerList, so non-numeric text throws before
            // the query runs.
            if (IsChangeSale != "") strSql = strSql + " AND IsChangeSale = " + ToIntegerList(IsChangeSale) + " ";
            if (IsFitting != "") strSql = strSql + " AND IsFitting = " + ToIntegerList(IsFitting) + " ";
            if (ProductID != "") strSql = strSql + " AND ProductID = " + ToIntegerList(ProductID) + " ";
            if (OrderNumber != "") strSql = strSql + " AND OrderNumber = '" + utils.CheckStr(OrderNumber) + "' ";

            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// Moves every line of one product from fromOrder to toOrder by rewriting its OrderNumber,
        /// and returns DbHelper.ExecuteNonQuery's result.
        /// </summary>
        public int MergeOrderProduct(string ProductID, string toOrder, string fromOrder)
        {
            string strSql = "";

            // A ProductID that fails utils.IsInt32 is replaced with -1 before it reaches the
            // unquoted SQL comparison.
            if (utils.IsInt32(ProductID) == false)
                ProductID = "-1";

            strSql = "UPDATE Web_OrderProduct SET " +
            "  OrderNumber = '" + utils.CheckStr(toOrder) + "' " +
            "  WHERE ProductID = " + ProductID + " " +
            "    AND OrderNumber = '" + utils.CheckStr(fromOrder) + "' ";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 如果订单中的产品重复，那么只保留一个
        /// </summary>
        /// <param name="ProductID">产品</param>
        /// <param name="toOrder">保留到哪个订单</param>
        /// <param name="fromOrder">去掉的订单</param>
        public int MergeOrderProduct(string ProductID, string PropertysID, string IsChangeSale, string IsFitting, string IsScore, string toOrder, string fromOrder, int Count)
        {
            int intResult = 0;
            string Sql = "";

            // Empty ProductID, IsChangeSale and IsFitting become -1 so their unquoted comparisons
            // still form valid SQL.
            if (ProductID.Trim() == "") ProductID = "-1";
            if (PropertysID.Trim() == "") PropertysID = "";
            if (IsChangeSale.Trim() == "") IsChangeSale = "-1";
            if (IsFitting.Trim() == "") IsFitting = "-1";


            // First adds Count to the matching line already on toOrder, meaning the same product,
            // property set and flags. Example: toOrder holds 2 units and Count is 3, so the line
            // becomes 5. When no line on toOrder matches, nothing changes and 0 is returned.
            Sql = "UPDATE Web_OrderProduct SET " +
            " [Count] = [Count] + " + Count.ToString() + "" +
            "  WHERE ProductID = " + ProductID + "  " +
            "     AND PropertysID = '" + utils.CheckStr(PropertysID) + "' " +
            "     AND IsChangeSale = " + IsChangeSale + " " +
            "     AND IsFitting = " + IsFitting + " " +
            "      AND OrderNumber='" + utils.CheckStr(toOrder) + "' ";
            intResult = DbHelper.ExecuteNonQuery(Sql);

            if (intResult > 0)
            {
                // The source line is deleted only after the update changed a row. The delete
                // matches on ProductID alone, so every line of that product in fromOrder goes,
                // whatever its properties or flags.
                Sql = "DELETE FROM Web_OrderProduct " +
                    "  WHERE ProductID = " + ProductID + " " +
                    "    AND OrderNumber = '" + utils.CheckStr(fromOrder) + "' ";
                return DbHelper.ExecuteNonQuery(Sql);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 按照用户名查询所有未付款的订单，除了正在付款的订单
        /// </summary>
        /// <param name="UserName">用户名</param>
        public System.Data.DataTable GetNonPayOrderByUserName(string UserName)
        {
            // An empty UserName returns every StatusID 0 order across all users.
            string strSql = " SELECT * FROM Web_Order WHERE StatusID=0 ";
            if (UserName != "")
            {
                strSql += " AND UserName='" + utils.CheckStr(UserName) + "' ";
            }
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 返回多个订单产品的总价格
        /// </summary>
        /// <param name="OrderNumber">订单编号</param>
        public string GetOrderProductTotalPrice(string OrderNumber)
        {
            // Uses the same single-pair quoting as GetProductTotalWeight, so several orders must
            // be joined as a','b.
            string Sql = "SELECT SUM([Count]*OrderPrice) AS TotalPrice FROM Web_OrderProduct WHERE OrderNumber IN('" + OrderNumber + "')";
            return DbHelper.ExecuteString(Sql);
        }

        /// <summary>
        /// Folds a source order into a target order. PriceModify and InovicePrice are added to the
        /// target's existing values, while Fee, package price, card price and NewProductPrice are
        /// overwritten. Price is set to invoice + product total + fee + package + card, so invoice
        /// 5, products 100, fee 10, package 2 and card 0 give Price 117.
        /// </summary>
        public int UpdateToOrder(decimal PriceModify, decimal ProductTotalPrice, decimal NewProductPrice, decimal InovicePrice, decimal Fee, decimal decProductPackagePrice, decimal decGreetingCardPrice, string OrderNumber, string FromOrderNumber)
        {

            int intResult = 0;
            string Sql = "";
            Sql = "UPDATE Web_Order " +
                "  SET PriceModify = PriceModify+" + PriceModify + ", InvoicePrice = InvoicePrice+" + InovicePrice + ", [Fee] = " + Fee + ", " +
                "      ProductPackagePrice=" + decProductPackagePrice + ", GreetingCardPrice= " + decGreetingCardPrice + "," +
                "      [Price] = " + InovicePrice + "+" + ProductTotalPrice + "+" + Fee + "+" + decProductPackagePrice + "+" + decGreetingCardPrice + ", NewProductPrice =" + NewProductPrice + " " +
                " WHERE  [Number]='" + utils.CheckStr(OrderNumber) + "' ";
            intResult = DbHelper.ExecuteNonQuery(Sql);
            // Each step runs only when the previous one changed rows: the source order is deleted
            // after the target update, then the price-modify logs of both orders. The result is
            // the source-deletion count, or 0 when either of the first two steps affected nothing;
            // the log delete's count does not change it.
            if (intResult > 0)
            {
                Sql = "DELETE FROM Web_Order WHERE [Number]='" + utils.CheckStr(FromOrderNumber) + "' ";
                intResult = DbHelper.ExecuteNonQuery(Sql);
                if (intResult > 0)
                {
                    Sql = "DELETE FROM Web_OrderPriceModifytLog " +
                        " WHERE OrderNumber IN('" + utils.CheckStr(FromOrderNumber) + "','" + utils.CheckStr(OrderNumber) + "') ";
                    DbHelper.ExecuteNonQuery(Sql);
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
            return intResult;
        }

        /// <summary>
        /// 获取订单状态列表
        /// </summary>
        public System.Data.DataTable GetOrderStatusIndex(string IsCOD)
        {
            // Negative status ids such as the -3 cancellation are left out. IsCOD "1" orders the
            // list by IsCODOrderID; any other value orders it by OrderID.
            string strSql = "SELECT * FROM Web_OrderStatus WHERE [id]>=0 ";
            if (IsCOD == "1") strSql += "ORDER BY IsCODOrderID ";
            else strSql += "ORDER BY OrderID ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获取已出货未发货订单总数
        /// </summary>
        public string GetOrderWaitSendCount()
        {
            string strSql = "SELECT COUNT(*) FROM Web_Order WHERE StatusID = 2";

            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 按照ID获取订单状态
        /// </summary>
        public string GetOrderStatusByID(string id)
        {
            string strSql = "SELECT [name] FROM Web_OrderStatus WHERE [id]=" + id;

            string status = DbHelper.ExecuteString(strSql);
            // Every → character is removed from the stored status name before it is returned.
            status = status.Replace("→", "");
            return status;            

        }

        /// <summary>
        /// Raises the user's FrozenDeposit by Price and appends a Web_FrozenLog snapshot of the
        /// user's balances tagged FreezeMargin. Both statements go to DbHelper as one transaction
        /// list. Returns -1 when that call returns normally and 0 when it throws.
        /// </summary>
        public int FreezeMargin(string Username, decimal Price)
        {
            int intResult = 0;
            string Sql = "";
            List<string> SqlList = null;
            try
            {
                SqlList = new List<string>();

                Sql = "UPDATE Web_User " +
                "        SET FrozenDeposit = FrozenDeposit + " + Price.ToString() +
                "  WHERE [Name] = '" + utils.CheckStr(Username) + "' ";
                SqlList.Add(Sql);

                Sql = "INSERT INTO Web_FrozenLog ( " +
                "        UserName, FrozenDeposit, [Score], FrozenScore, [Price], Causation) " +
                "SELECT [Name],     FrozenDeposit, [Score], FrozenScore, [Price], 'FreezeMargin' " +
                "  FROM Web_User " +
                "  WHERE [Name] = '" + utils.CheckStr(Username) + "' ";

                // The update is listed before the insert, so when they run in that order the
                // logged FrozenDeposit already includes Price.
                SqlList.Add(Sql);

                DbHelper.ExcuteTransactionSql(SqlList);


                intResult = -1;
            }
            catch { }
            finally
            {
                SqlList = null;
                GC.Collect();
            }
            return intResult;
        }

        /// <summary>
        /// Runs the same two statements directly on the caller's DBTran, so they commit or roll
        /// back with the caller's other work. Errors are rethrown to the caller, and a normal
        /// completion returns 0.
        /// </summary>
        private int FreezeMargin(string Username, decimal Price, DBTran dbConn)
        {
            int intResult = 0;
            string Sql = "";

            try
            {
                Sql = "UPDATE Web_User " +
                "        SET FrozenDeposit = FrozenDeposit + " + Price.ToString() +
                "  WHERE [Name] = '" + utils.CheckStr(Username) + "' ";

                dbConn.ExecSql(Sql);

                Sql = "INSERT INTO Web_FrozenLog ( " +
                "        UserName, FrozenDeposit, [Score], FrozenScore, [Price], Causation " +
                "  ) " +
                "SELECT [Name],     FrozenDeposit, [Score], FrozenScore, [Price], 'FreezeMargin' " +
                "  FROM Web_User " +
                "  WHERE [Name] = '" + utils.CheckStr(Username) + "' ";

                dbConn.ExecSql(Sql);
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                GC.Collect();
            }
            return intResult;
        }


        public string GetOrderTotalByUserName(string userName)
        {
            // Sums NewProductPrice, the line totals without charges, over the user's orders with
            // StatusID 5 only.
            string Sql = "SELECT SUM(NewProductPrice) FROM Web_Order WHERE UserName = '" + utils.CheckStr(userName) + "' AND StatusID = 5";
            return DbHelper.ExecuteString(Sql);
        }

        #region 邮件替换变量管理
        /// <summary>
        /// 获取邮件变量列表
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="Name">名称</param>
        /// <param name="CanDel">是否可删除</param>
        public System.Data.DataTable GetEmailVariableTableSearch(long id, string Name, int CanDel)
        {
            // An id or CanDel of -1 applies no filter on that column and an empty Name applies no
            // name filter; a null Name throws on .Length.
            string strSql = "";
            strSql += "SELECT * FROM Web_EmailVariableTable ";
            strSql += " WHERE 1 = 1 ";
            if (id != -1)
                strSql += " AND [ID] = " + id + " ";
            if (Name.Length > 0)
                strSql += " AND [Name] LIKE '%" + utils.CheckStr(Name) + "%' ";
            if (CanDel != -1)
                strSql += " AND [CanDel] = " + CanDel + " ";
            strSql += " ORDER BY [ID] DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Rows whose CanDel is not 1 stay even when listed in ids. ids is inserted as given, so it
        /// must be a comma-separated id list.
        /// </summary>
        public int DeleteEmailVariableTable(string ids)
        {
            string Sql = "DELETE FROM Web_EmailVariableTable " +
                  " WHERE [ID] IN (" + ids + ") " +
                  "   AND CanDel = 1 ";

            return DbHelper.ExecuteNonQuery(Sql);
        }

        public int InsertEmailVariableTable(EmailVariableTable src)
        {
            string Sql = "";
            // OrderID and CanDel are appended without quotes, while Name and Description go
            // through utils.CheckStr inside quotes.
            Sql = "INSERT INTO Web_EmailVariableTable(" +
                    "  [Name] , " +
                    "  [Description] , " +
                    "  OrderID , " +
                    "  [CanDel] " +
                    ") VALUES ( " +
                    "'" + utils.CheckStr(src.Name) + "' , " +
                    "'" + utils.CheckStr(src.Description) + "' , " +
                    " " + src.OrderID + " , " +
                    " " + src.CanDel + " " +
                    ")";
            return DbHelper.ExecuteNonQuery(Sql);
        }

        public int UpdateEmailVariableTable(string ids, EmailVariableTable src)
        {
            string Sql = "";
            // ids may list several rows, and every listed row receives the same Name, Description,
            // OrderID and CanDel.
            Sql = "UPDATE Web_EmailVariableTable " +
                " SET  [Name]        = '" + utils.CheckStr(src.Name) + "', " +
                "      [Description] = '" + utils.CheckStr(src.Description) + "', " +
                "      OrderID       =  " + src.OrderID + ", " +
                "      [CanDel]        =  " + src.CanDel + " " +
                "  WHERE [id] IN (" + ids + ") ";

            return DbHelper.ExecuteNonQuery(Sql);
        }

        public System.Data.DataTable GetEmailVariableFieldSearch(long id, string Name)
        {
            string strSql = "";
            // The INNER JOIN leaves out fields whose parent table row is missing. Results come
            // back in field OrderID order, each with its table's name as TableName.
            strSql += "SELECT A.*, B.[Name] As TableName FROM (Web_EmailVariableField A ";
            strSql += " INNER JOIN Web_EmailVariableTable B ON A.EmailVariableTableID = B.ID) WHERE 1=1 ";
            if (Name.Length > 0)
            {
                // Name is compared unquoted with the table's B.[ID], so it selects the fields of
                // one variable table by that table's id. An empty Name lists the fields of all
                // tables.
                strSql += " AND B.[ID] = " + Name + " ";
            }
            if (id != -1)
            {
                strSql += " AND A.[ID] = " + id + " ";
            }
            strSql += " ORDER BY A.OrderID ASC ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        public int DeleteEmailVariableField(string ids)
        {
            // Uses the same CanDel = 1 guard as DeleteEmailVariableTable, so protected fields
            // survive.
            string Sql = "DELETE FROM Web_EmailVariableField " +
                  " WHERE [ID] IN (" + ids + ") " +
                  "   AND [CanDel] = 1 ";

            return DbHelper.ExecuteNonQuery(Sql);
        }

        public int InsertEmailVariableField(EmailVariableField src)
        {
            string Sql = "";
            // EmailVariableTableID links the field to its parent table, the column
            // GetEmailVariableFieldSearch joins on.
            Sql = "INSERT INTO Web_EmailVariableField(" +
                    "  [Name] , " +
                    "  Descripation , " +
                    "  EmailVariableTableID," +
                    "  OrderID , " +
                    "  [CanDel] " +
                    ") VALUES ( " +
                    "'" + utils.CheckStr(src.Name) + "' , " +
                    "'" + utils.CheckStr(src.Descripation) + "' , " +
                    " " + src.EmailVariableTableID + "" +
                    ",   " + src.OrderID + " , " +
                    " " + src.CanDel + " " +
                    ")";
            return DbHelper.ExecuteNonQuery(Sql);
        }

        public int UpdateEmailVariableField(string ids, EmailVariableField src)
        {
            string Sql = "";
            // Like UpdateEmailVariableTable, every id in ids gets the same values, including the
            // parent table id.
            Sql = "UPDATE Web_EmailVariableField " +
                " SET  [Name]               = '" + utils.CheckStr(src.Name) + "', " +
                "      Descripation         = '" + utils.CheckStr(src.Descripation) + "', " +
                "      EmailVariableTableID =  " + src.EmailVariableTableID + ", " +
                "      OrderID              =  " + src.OrderID + ", " +
                "      [CanDel]               =  " + src.CanDel + " " +
                "  WHERE [id] IN (" + ids + ") ";

            return DbHelper.ExecuteNonQuery(Sql);
        }
        #endregion


        /// <summary>
        /// 获取文章分类的实体
        /// </summary>
        /// <param name="id">文章分类的ID</param>
        public DataTable GetArticleCategoryAll(long id)
        {
            DataTable DT = null;
            string Sql = "";
            // Each row carries a constant Number column of 0 ahead of the category columns; an id
            // of -1 returns all categories.
            Sql = "SELECT 0 AS [Number], AC.* FROM Web_ArticleCategory AS AC ";
            if (id != -1)
                Sql += " Where AC.ID = " + id + " ";

            DT = DbHelper.ExecuteDataTable(Sql);

            return DT;
        }

        public int InsertArticleCategory(ArticleCategory src)
        {
            string Sql = "";
            string strFamily = "";

            DataTable DT = null;
            try
            {
                // Looks up the parent by HeadID. A parent with an empty Family gives the child
                // Family ,H, and Level 1. Otherwise the child's Family is the parent's Family plus
                // H and a comma, and its Level is the parent's Level + 1. Example: parent 9 with
                // Family ,7, and Level 1 gives Family ,7,9, and Level 2.
                DT = GetArticleCategoryAll(src.HeadID);
                strFamily = DT.Rows[0]["Family"].ToString();
                if (strFamily.Length == 0)
                {
                    src.Family = "," + src.HeadID.ToString().Trim() + ",";
                    src.Level = 1;
                }
                else
                {
                    src.Family = DT.Rows[0]["Family"].ToString().Trim() + src.HeadID + ",";
                    src.Level = Convert.ToInt32(DT.Rows[0]["Level"]) + 1;
                }
            }
            catch
            {
                // A missing parent row (for example HeadID 0) makes Rows[0] throw. The catch then
                // turns the category into a top-level one with Level 0 and HeadID 0, keeping
                // whatever Family src already carried.
                src.Level = 0;
                src.HeadID = 0;
            }
            // src is changed in place, so after the call the caller's object holds the derived
            // Family, Level and HeadID.
            Sql = "INSERT INTO Web_ArticleCategory " +
                "(" +
                "[Name], EnglishName, OrderID, [Level], HeadID, Family, SearchKey, Description " +
                " ) VALUES ( " +
                "  " +
                "  '" + utils.CheckStr(src.Name) + "', " +
                "  '" + utils.CheckStr(src.EnglishName) + "', " +
                "   " + src.OrderID + ", " +
                "   " + src.Level + ", " +
                "   " + src.HeadID + ", " +
                "  '" + utils.CheckStr(src.Family) + "', " +
                "  '" + utils.CheckStr(src.SearchKey) + "', " +
                "  '" + utils.CheckStr(src.Descripion) + "' " +
                " ) ";
            return DbHelper.ExecuteNonQuery(Sql);
        }

        public int UpdateArticleCategory(string ids, ArticleCategory src)
        {
            string Sql = "";
            string strFamily = "";

            DataTable DT = null;
            try
            {
                // Derives Family and Level from the new parent the same way InsertArticleCategory
                // does; descendants of this category keep their stored Family and Level.
                DT = GetArticleCategoryAll(src.HeadID);
                strFamily = DT.Rows[0]["Family"].ToString();
                if (strFamily.Length == 0)
                {
                    src.Family = "," + src.HeadID.ToString().Trim() + ",";
                    src.Level = 1;
                }
                else
                {
                    src.Family = DT.Rows[0]["Family"].ToString().Trim() + src.HeadID + ",";
                    src.Level = Convert.ToInt32(DT.Rows[0]["Level"]) + 1;
                }
            }
            catch
            {
                src.Level = 0;
                src.HeadID = 0;
            }

            // ids follows ID = unquoted, so it has to name exactly one category.
            Sql = "UPDATE Web_ArticleCategory " +
                " SET     Name        =  '" + utils.CheckStr(src.Name) + "', " +
                "     EnglishName =  '" + utils.CheckStr(src.EnglishName) + "', " +
                "     OrderID     =   " + src.OrderID + ", " +
                "     [Level]     =   " + src.Level + ", " +
                "     HeadID      =   " + src.HeadID + ", " +
                "     Family      =  '" + utils.CheckStr(src.Family) + "', " +
                "     SearchKey   =  '" + utils.CheckStr(src.SearchKey) + "', " +
                "     Description =  '" + utils.CheckStr(src.Descripion) + "'" +
                "  WHERE ID = " + ids + "";

            return DbHelper.ExecuteNonQuery(Sql);
        }

        public int DeleteArticleCategory(string ids)
        {

            List<string> SQLList = new List<string>();
            // Starts by deleting the categories listed in ids.
            string Sql = "DELETE FROM Web_ArticleCategory " +
                "  WHERE ID IN(" + ids + ") ";
            foreach (string strid in ids.Split(','))
            {
                if (strid.Trim().Length != 0)
                {
                    // Each listed id also deletes every category whose Family contains ,id,, i.e.
                    // all its descendants. Example: deleting 7 removes a category with Family
                    // ,3,7,.
                    Sql += " OR (Family LIKE '%," + utils.CheckStr(strid.Trim()) + ",%') ";
                }
            }

            SQLList.Add(Sql);

            // Runs after the delete in the same list, clearing CategoryID on any article whose
            // category no longer exists.
            Sql = "UPDATE Web_Article " +
                "   SET CategoryID = NULL " +
                "  WHERE CategoryID NOT IN (SELECT ID FROM Web_ArticleCategory)";

            SQLList.Add(Sql);

            try
            {
                DbHelper.ExcuteTransactionSql(SQLList);
                // Both statements run as one DbHelper transaction. -1 signals success, the same
                // convention as FreezeMargin, and 0 means it threw.
                return -1;
            }
            catch
            {
                return 0;
            }
        }
    }
}
