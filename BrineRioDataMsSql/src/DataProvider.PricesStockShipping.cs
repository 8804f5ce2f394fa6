/*
 * Builds SQL Server statements by string concatenation and runs them through DbHelper. The
 * statements cover product specifications and spec images, group prices, product detail variants
 * and their prices, stock logs, out-of-stock requests, shipping advices, browse and favorite
 * lists, email settings and article categories. Each call returns a DataTable, an affected-row
 * count, or a scalar parsed from DbHelper.ExecuteString. Text values go through SqlText or
 * utils.CheckStr inside quotes, single ids through int.Parse, and comma-separated id lists through
 * the private IdList helper, so a malformed number throws before any SQL runs. Several methods
 * send multi-statement batches whose statement order matters.
 */
#region Using
using System;
using System.Data;
using BrineRio.Common;
using BrineRio.Entity;
#endregion
namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// 数据提供程序，实现数据接口
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Adds one row linking a product to a specification value, with its TrueProductID. The
        /// numeric ids are written unquoted and only SpecValue is quoted after SqlText. Returns the
        /// affected-row count from DbHelper.
        /// </summary>
        public int InsertConProductSpec(ProductSpec info)
        {
            string strSql = "INSERT INTO Con_ProductSpec (ProductID,SpecID,TrueProductID,SpecValueID,SpecValue) VALUES(" +
                            info.ProductID + "," +
                            info.SpecID + "," +
                            info.TrueProductID + "," +
                            info.SpecValueID + ",'" +
                            SqlText(info.SpecValue) + "')";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Returns the Web_Specification rows for the specifications this product uses. The inner
        /// GROUP BY reduces the product's many Con_ProductSpec rows to one SpecID each, so a
        /// specification used by several variants appears once. A productId that is not an integer
        /// makes int.Parse throw.
        /// </summary>
        public DataTable GetConProductSpec(string productId)
        {
            string strSql = "SELECT * FROM Web_Specification WHERE ID IN (SELECT SpecID FROM Con_ProductSpec WHERE ProductID=" + int.Parse(productId) + " GROUP BY SpecID)";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// For one product and one specification, lists each distinct value id, its text and the
        /// Src of the matching Web_SpecValue row. Grouping on all three columns collapses the
        /// repeated rows that several variants sharing a value would produce.
        /// </summary>
        public DataTable GetConProductSpecValue(string productId, string specid)
        {
            string strSql = "SELECT SpecValueID,SpecValue,Src FROM Con_ProductSpec s,Web_SpecValue sv WHERE s.SpecValueId=sv.Id AND ProductID=" + int.Parse(productId) + " AND s.SpecId=" + int.Parse(specid) + " GROUP BY SpecValueID,SpecValue,Src";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Records that a product image belongs to a specification value of a product. All three
        /// ids are written as bare numbers.
        /// </summary>
        public int InsertConSpecImg(SpecValueImg info)
        {
            string strSql = "INSERT INTO Con_SpecValueImg (ProductImgID,SpecValueID,ProductID) VALUES(" +
                            info.ProductImgID + "," +
                            info.SpecValueID + "," +
                            info.ProductID + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Joins the spec-value/image links with Web_ProductImg to add each image's Src, restricted
        /// to one product and one specification value.
        /// </summary>
        public DataTable GetConSpecImg(string productId, string specValueId)
        {
            string strSql = "SELECT c.*,p.Src FROM Con_SpecValueImg c,Web_ProductImg p WHERE c.ProductImgID = p.ID AND c.ProductID=" + int.Parse(productId) + " and SpecValueID =" + int.Parse(specValueId);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Removes every spec-value image link of the product in one statement, whatever
        /// specification value it belongs to.
        /// </summary>
        public int DeleteConSpecImg(string productId)
        {
            string strSql = "DELETE FROM Con_SpecValueImg WHERE ProductID=" + int.Parse(productId);
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Writes one group price row. The first three values are placed in quotes after SqlText,
        /// while TrueProductID is appended as a bare number.
        /// </summary>
        public virtual int InsertPrice(Price info)
        {
            string strSql = "INSERT INTO Web_Price(Price,GroupID,ProductID,TrueProductID) VALUES('" +
                            SqlText(info._Price) + "','" + SqlText(info.GroupID) + "','" + SqlText(info.ProductID) + "'," + info.TrueProductID + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Rewrites Price, GroupID and ProductID on every Web_Price row whose TrueProductID equals
        /// trueId. The values are written unquoted, so they must be numeric text for the statement
        /// to parse.
        /// </summary>
        public int UpdatePrice(int trueId, Price info)
        {
            string strSql = "UPDATE Web_Price SET Price = " + info._Price +
                      ", GroupID = " + info.GroupID +
                      ",ProductID = " + info.ProductID +
                      " WHERE TrueProductID = " + trueId;
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Accepts one id or a comma-separated list such as "3,5" and deletes every price row of
        /// those products.
        /// </summary>
        public virtual int DeletePriceByProductId(string productId)
        {
            string strSql = "DELETE FROM Web_Price WHERE productId in(" + IdList(productId) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Returns every Web_UserGroup row with a price column for the given product. The LEFT JOIN
        /// keeps groups that have no price row, and ISNULL over the NVARCHAR conversion turns their
        /// missing price into an empty string rather than NULL.
        /// </summary>
        public virtual DataTable GetPriceByProductId(string productId)
        {
            string strSql = "SELECT p.*,ISNULL(CONVERT(NVARCHAR(20), c.price),'') AS price FROM Web_UserGroup p LEFT JOIN Web_Price c ON c.GroupId=p.id AND c.productId=" + int.Parse(productId) + "";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Returns the group id and price of each Web_Price row for one product and one of its true
        /// products.
        /// </summary>
        public DataTable GetPriceByTrueProductID(string productId, string trueProductId)
        {
            string strSql = "SELECT GroupId,Price FROM Web_Price WHERE ProductID=" + int.Parse(productId) + " AND TrueProductId=" + int.Parse(trueProductId);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Looks up one specification value together with the id and name of the specification it
        /// belongs to, so a caller holding only a value id can show both.
        /// </summary>
        public DataTable GetNameBySpecId(string specValueId)
        {
            string strSql = "SELECT s.ID,s.[Name],[Value],Src FROM Web_SpecValue sv,Web_Specification s WHERE sv.SpecID=s.Id AND sv.ID=" + int.Parse(specValueId);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Returns the Id of one Web_TrueProduct row of the product, as text from
        /// DbHelper.ExecuteString.
        /// </summary>
        public string GetTrueIdByProductId(string productId)
        {
            string strSql = "SELECT TOP 1 Id FROM Web_TrueProduct WHERE ProductId=" + int.Parse(productId);
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// Deletes product details of one or more products in one batch. The price details go first
        /// because their subquery finds detail ids through Web_ProductDetail; deleting the details
        /// first would leave that subquery empty and the price rows behind. Product values are
        /// removed last. Each IdList call re-validates the same list.
        /// </summary>
        public virtual int DeleteProductDetailByProductID(string productid)
        {
            string strSql = "DELETE FROM Web_PriceDetail WHERE ProductDetailID IN(SELECT ID FROM Web_ProductDetail WHERE productid IN(" + IdList(productid) + ")) ";
            strSql += "DELETE FROM Web_ProductDetail WHERE productid IN(" + IdList(productid) + ") ";
            strSql += "DELETE FROM Web_ProductValue WHERE productid IN(" + IdList(productid) + ") ";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        public virtual int InsertProductDetail(ProductDetail info)
        {
            string strSql = "INSERT INTO Web_ProductDetail(ProductID,Number,Propertys,IsDefault,IsValid,Storage) VALUES('" +
                            SqlText(info.ProductID) + "','" + SqlText(info.Number) + "','" + SqlText(info.Propertys) + "','" + SqlText(info.IsDefault) + "','" + SqlText(info.IsValid) + "','" + SqlText(info.Storage) + "') ";
            strSql += "SELECT @@IDENTITY AS ProductDetailID FROM Web_ProductDetail";
            return int.Parse(DbHelper.ExecuteString(strSql));
        }

        /// <summary>
        /// Adds the price of one product detail for one user group, with every value quoted after
        /// SqlText.
        /// </summary>
        public virtual int InsertPriceDetail(PriceDetail info)
        {
            string strSql = "INSERT INTO Web_PriceDetail(ProductDetailID,GroupID,Price) VALUES('" +
                            SqlText(info.ProductDetailID) + "','" + SqlText(info.GroupID) + "','" + SqlText(info.Price) + "') ";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Lists the details of one product in ascending id order. Each row is joined only with its
        /// price row for GroupId -1 and shows it as productdetailprice; ltrim(str(...)) turns the
        /// price into text, and ISNULL gives an empty string where no such row exists.
        /// </summary>
        public virtual DataTable GetProductDetailByProductID(string productid)
        {
            string strSql = "SELECT p.*,ISNULL(ltrim(str(c.price)),'') AS productdetailprice FROM Web_ProductDetail p LEFT JOIN Web_PriceDetail c ON p.id=c.productdetailid AND c.Groupid=-1 WHERE productid=" + int.Parse(productid) + " ORDER BY p.ID ASC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Returns price rows of one product detail. A usergroupid of exactly "0" selects only the
        /// GroupId -1 rows. Any other value, even an unknown group, returns all rows except GroupId
        /// -1, so the result is not narrowed to that one group.
        /// </summary>
        public virtual DataTable GetProductDetailPrice(string productdetailid, string usergroupid)
        {
            string strSql = "SELECT * FROM Web_PriceDetail WHERE productdetailid=" + int.Parse(productdetailid);
            if (usergroupid != "0")
            {
                strSql = strSql + " AND GroupId <> -1";
            }
            else
            {
                strSql = strSql + " AND GroupId = -1";
            }
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Lists all stock log entries, newest id first, with the product name (empty when the
        /// product row is missing) and the true product's PdtDesc via left joins.
        /// </summary>
        public virtual DataTable GetStockLog()
        {
            string strSql = "SELECT p.*,ISNULL(c.name,'') AS ProductName,t.PdtDesc FROM Web_StockLog p LEFT JOIN Web_Product c ON p.productid = c.id LEFT JOIN Web_TrueProduct t ON p.TrueProductId = t.id ORDER BY p.id DESC ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Runs one batch and returns the product's Storage after it. The batch logs the movement
        /// and changes the true product's Store by Count: it subtracts when IsOut is 1 and adds for
        /// any other IsOut. It then recomputes Storage and selects it. Example: Store 10, Count 3,
        /// IsOut 1 gives Store 7; if that is the product's only true product, Storage becomes 7 and
        /// 7 is returned.
        /// </summary>
        public virtual int InsertStockLog(StockLog info)
        {
            string strSql = "INSERT INTO Web_StockLog(ProductID,Count,IsOut,UserName,date,TrueProductId) VALUES('" +
                            SqlText(info.ProductID) + "','" + SqlText(info.Count) + "','" + SqlText(info.IsOut) + "','" + SqlText(info.UserName) + "','" + SqlText(info.date) + "'," + info.TrueProductId + ");";
            if (info.IsOut == 1)
            {
                strSql += "UPDATE Web_TrueProduct SET Store=Store-" + info.Count + " WHERE ID=" + info.TrueProductId + ";";
            }
            else
            {
                strSql += "UPDATE Web_TrueProduct SET Store=Store+" + info.Count + " WHERE ID=" + info.TrueProductId + ";";
            }
            //下单时（没有货品）只记日志：商品库存已在下单时扣去，货品库存在发货时扣
            if (info.TrueProductId != 0)
                strSql += "UPDATE Web_Product SET Storage=(SELECT ISNULL(SUM(Store),0) FROM Web_TrueProduct WHERE ProductID=" + info.ProductID + ") WHERE id=" + info.ProductID + ";";
            strSql = strSql + "SELECT Storage FROM Web_Product WHERE id=" + info.ProductID;
            return int.Parse(DbHelper.ExecuteString(strSql));
        }

        /// <summary>
        /// Builds the stock log search from optional filters. An empty productname, startdate or
        /// enddate and an isout of "-1" each skip their condition; any other isout must parse as an
        /// integer. The leading WHERE 1=1 lets every filter start with AND.
        /// </summary>
        public virtual DataTable GetStockLogSearch(string productname, string startdate, string enddate, string isout)
        {
            string strSql = "SELECT p.*,ISNULL(c.name,'') AS ProductName,t.PdtDesc FROM Web_StockLog p LEFT JOIN Web_Product c ON p.productid = c.id LEFT JOIN Web_TrueProduct t ON p.TrueProductId = t.id WHERE 1=1 ";
            if (productname != "") strSql = strSql + " AND p.productid IN(SELECT id FROM Web_Product WHERE name LIKE '%" + SqlText(productname) + "%')";
            // DATEDIFF in days against the start date is zero or negative when the log date falls
            // on that day or later. The matching test against the end date keeps entries up to and
            // including the end day, whatever their time of day.
            if (startdate != "") strSql = strSql + " AND DATEDIFF(d,p.date,'" + SqlText(startdate) + "') <= 0";
            if (enddate != "") strSql = strSql + " AND DATEDIFF(d,p.date,'" + SqlText(enddate) + "') >= 0";
            if (isout != "-1") strSql = strSql + " AND p.IsOut=" + int.Parse(isout);
            strSql += " ORDER BY p.ID DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Deletes the stock log rows whose ids are in the comma-separated list. Stock amounts
        /// changed by those entries are not restored here.
        /// </summary>
        public virtual int DeleteStockLog(string ids)
        {
            string strSql = "DELETE FROM Web_StockLog WHERE id IN(" + IdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Returns all out-of-stock requests with the product name, which is empty when no product
        /// matches.
        /// </summary>
        public virtual DataTable GetOutStock()
        {
            string strSql = "SELECT p.*,ISNULL(name,'') AS ProductName FROM Web_OutStock p LEFT JOIN Web_Product c ON p.productid = c.id ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Same as GetOutStock, limited to the requests of one user name and matched exactly.
        /// </summary>
        public virtual DataTable GetOutStockByName(string name)
        {
            string strSql = "SELECT p.*,ISNULL(name,'') AS ProductName FROM Web_OutStock p LEFT JOIN Web_Product c ON p.productid = c.id WHERE p.UserName='" + utils.CheckStr(name) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// Returns one page of out-of-stock requests, newest id first, with pageIndex starting at
        /// 1. The inner query takes the top pageSize ids that are not among the top
        /// (pageIndex-1)*pageSize ids. Example: pageIndex 3 and pageSize 20 skip 40 ids and return
        /// the next 20. GetOutStockCountByUserName applies the same user filter for the total
        /// count.
        /// </summary>
        public virtual DataTable GetOutStockPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            string strCondition = string.Empty;
            // An empty UserName leaves the condition empty, so the page covers all users.
            if (UserName != "") strCondition = strCondition + " AND UserName = '" + SqlText(UserName) + "' ";
            string strSql = @"SELECT A.* ,ISNULL(name,'') AS ProductName
                             FROM Web_OutStock A
                             LEFT JOIN Web_Product c ON A.productid = c.id 
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" ID FROM Web_OutStock 
                        WHERE 1=1  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize) + @" ID from Web_OutStock 
                                    WHERE  1=1 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";
            strSql += " )  AS pageTable ON pageTable.Id=A.Id ";
            // @Condition here is plain text replaced in both inner queries, not a SQL parameter.
            // The skipped ids and the page ids therefore both use the same user filter; filtering
            // only one of them would make pages skip or repeat rows.
            strSql = strSql.Replace("@Condition", strCondition);
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// Counts the out-of-stock requests of one user, or of all users when UserName is empty.
        /// The scalar comes back as text and is converted to int.
        /// </summary>
        public virtual int GetOutStockCountByUserName(string UserName)
        {
            string strSql = @"SELECT COUNT(Id) AS NUM
                            FROM Web_OutStock 
                            WHERE 1 = 1 ";
            if (UserName != "") strSql = strSql + " AND UserName = '" + SqlText(UserName) + "' ";
            return Convert.ToInt32(DbHelper.ExecuteString(strSql));
        }
        /// <summary>
        /// Filters out-of-stock requests on optional criteria. Product and customer names use LIKE
        /// substring matches, and the request date and LatestDate ranges include whole days as in
        /// GetStockLogSearch. isdeal "-1" skips the IsDeal filter; other values must parse as
        /// integers. Unlike the stock log search, no ORDER BY is added.
        /// </summary>
        public virtual DataTable GetOutStockSearch(string productname, string username, string startdate, string enddate, string slatestdate, string elatestdate, string isdeal)
        {
            string strSql = "SELECT p.*,ISNULL(name,'') AS ProductName FROM Web_OutStock p LEFT JOIN Web_Product c ON p.productid = c.id WHERE 1=1 ";
            if (productname != "") strSql = strSql + " AND p.productid IN(SELECT id FROM Web_Product WHERE name LIKE '%" + SqlText(productname) + "%')";
            if (username != "") strSql = strSql + " AND p.TrueName LIKE '%" + SqlText(username) + "%'";
            if (startdate != "") strSql = strSql + " AND DATEDIFF(d,p.date,'" + SqlText(startdate) + "') <= 0";
            if (enddate != "") strSql = strSql + " AND DATEDIFF(d,p.date,'" + SqlText(enddate) + "') >= 0";
            if (slatestdate != "") strSql = strSql + " AND DATEDIFF(d,p.LatestDate,'" + SqlText(slatestdate) + "') <= 0";
            if (elatestdate != "") strSql = strSql + " AND DATEDIFF(d,p.LatestDate,'" + SqlText(elatestdate) + "') >= 0";
            if (isdeal != "-1") strSql = strSql + " AND p.IsDeal=" + int.Parse(isdeal);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Deletes the out-of-stock requests in the comma-separated id list.
        /// </summary>
        public virtual int DeleteOutStock(string ids)
        {
            string strSql = "DELETE FROM Web_OutStock WHERE id IN(" + IdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Returns the one out-of-stock request with this id, with its product name, or an empty
        /// table if none matches.
        /// </summary>
        public virtual DataTable GetOutStockByID(string id)
        {
            string strSql = "SELECT p.*,ISNULL(name,'') AS ProductName FROM Web_OutStock p LEFT JOIN Web_Product c ON p.productid = c.id WHERE p.id=" + int.Parse(id);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Records how a request was handled by setting its deal flag, date, handler name and
        /// remark. The other columns stay untouched.
        /// </summary>
        public virtual int EditOutStock(OutStock info, string id)
        {
            string strSql = "UPDATE Web_OutStock SET IsDeal = '" + SqlText(info.IsDeal) +
                            "', DealDate = '" + SqlText(info.DealDate) + "', DealName = '" + SqlText(info.DealName) +
                            "', DealRemark = '" + SqlText(info.DealRemark) + "' WHERE id = " + int.Parse(id);
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Lists all shipping advices with the newest id first.
        /// </summary>
        public virtual DataTable GetShippingAdvice()
        {
            string strSql = "SELECT * FROM Web_ShippingAdvice ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Searches shipping advices with optional filters, each skipped when its argument is an
        /// empty string. Name and order number match as substrings. IsRead and IsShow must parse as
        /// integers when given. The send date range includes both end days, using DATEDIFF in days.
        /// </summary>
        public virtual DataTable GetShippingAdviceSearch(string UserName, string TrueName, string OrderNumber, string IsRead, string IsShow, string StartDate, string EndDate)
        {
            string strSql = "SELECT * FROM Web_ShippingAdvice WHERE 1 = 1 ";
            if (UserName != "") strSql = strSql + " AND UserName LIKE '%" + SqlText(UserName) + "%' ";
            if (TrueName != "") strSql = strSql + " AND TrueName LIKE '%" + SqlText(TrueName) + "%' ";
            if (OrderNumber != "") strSql = strSql + " AND OrderNumber LIKE '%" + SqlText(OrderNumber) + "%' ";
            if (IsRead != "") strSql = strSql + " AND IsRead = " + int.Parse(IsRead) + " ";
            if (IsShow != "") strSql = strSql + " AND IsShow = " + int.Parse(IsShow) + " ";
            if (StartDate != "") strSql = strSql + " AND DATEDIFF(d, senddate, '" + SqlText(StartDate) + "') <= 0";
            if (EndDate != "") strSql = strSql + " AND DATEDIFF(d, senddate, '" + SqlText(EndDate) + "') >= 0";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Deletes the shipping advices in the comma-separated id list.
        /// </summary>
        public virtual int DeleteShippingAdvice(string ids)
        {
            string strSql = "DELETE FROM Web_ShippingAdvice WHERE id IN(" + IdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Returns one shipping advice with the send email of the order whose number matches its
        /// order number. The LEFT JOIN gives an empty Email when no order matches.
        /// </summary>
        public virtual DataTable GetShippingAdviceByID(string id)
        {
            string strSql = "SELECT p.*,ISNULL(c.sendemail,'') AS Email FROM Web_ShippingAdvice p LEFT JOIN Web_Order c ON c.number=p.ordernumber WHERE p.id=" + int.Parse(id);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Finds orders whose user name, sender name or order number contains the keywords. An
        /// empty keyword becomes '%%', which matches every row where any of the three columns is
        /// not NULL.
        /// </summary>
        public virtual DataTable SearchOrder(string keywords, string searchtype)
        {
            string strSql = "SELECT * FROM Web_Order WHERE (UserName LIKE '%" + SqlText(keywords) + "%') OR (SendName LIKE '%" + SqlText(keywords) + "%') OR (Number LIKE '%" + SqlText(keywords) + "%')";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Inserts one shipping advice with every field quoted after SqlText, including the flags
        /// and both times.
        /// </summary>
        public virtual int InsertShippingAdvice(ShippingAdvice info)
        {
            string strSql = "INSERT INTO Web_ShippingAdvice(OrderNumber,UserName,TrueName,ExpressNumber,ExpressCompany,SendDate,IsShow,IsRead,Remark,AddTime) VALUES('" +
                            SqlText(info.OrderNumber) + "','" + SqlText(info.UserName) + "','" + SqlText(info.TrueName) + "','" + SqlText(info.ExpressNumber) + "','" + SqlText(info.ExpressCompany) + "','" + SqlText(info.SendDate) + "','" +
                            SqlText(info.IsShow) + "','" + SqlText(info.IsRead) + "','" + SqlText(info.Remark) + "','" + SqlText(info.AddTime) + "') ";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Overwrites every editable shipping advice field of one row. AddTime is not part of the
        /// update, so the creation time stays as inserted.
        /// </summary>
        public virtual int EditShippingAdvice(ShippingAdvice info, string id)
        {
            string strSql = "UPDATE Web_ShippingAdvice SET OrderNumber    ='" + SqlText(info.OrderNumber) +
                            "',UserName       ='" + SqlText(info.UserName) + "',TrueName       ='" + SqlText(info.TrueName) +
                            "',ExpressNumber  ='" + SqlText(info.ExpressNumber) + "',ExpressCompany ='" + SqlText(info.ExpressCompany) +
                            "',SendDate       ='" + SqlText(info.SendDate) + "',IsShow         ='" + SqlText(info.IsShow) +
                            "',IsRead         ='" + SqlText(info.IsRead) + "',Remark         ='" + SqlText(info.Remark) +
                            "' WHERE id=" + int.Parse(id);
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Sets one column to a value on every row of a table whose id is in the list. Table name,
        /// column and value are written into the SQL exactly as given.
        /// </summary>
        public virtual int UpdateTableRecold(string TableName, string nameField, string valueFiled, string ids)
        {
            string strSql = "UPDATE " + TableName + " SET " + nameField + " = " + valueFiled + " WHERE id IN(" + IdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Returns every shipping advice of one user, matched on the exact user name.
        /// </summary>
        public virtual DataTable GetShippingAdviceByUserName(string username)
        {
            string strSql = "SELECT * FROM Web_ShippingAdvice WHERE username='" + SqlText(username) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Does the same update as UpdateTableRecold: it assigns valueField to nameField on the
        /// rows whose ids IdList accepts from id.
        /// </summary>
        public virtual int EditTableRecordByID(string tableName, string nameField, string valueField, string id)
        {
            string strSql = "UPDATE " + tableName + " SET " + nameField + "=" + valueField + " WHERE id IN(" + IdList(id) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Reads every row of the table named Web_ followed by tabname.
        /// </summary>
        public virtual DataTable GetRecordByTabName(string tabname)
        {
            string strSql = "SELECT * FROM Web_" + tabname + " ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Returns cart lines of the listed products that have IsChanged set to 1, for one cart
        /// guid and user. Each row carries the cart Count as CountScore, and a product appears once
        /// per matching cart line.
        /// </summary>
        public virtual DataTable GetProductChangeScore(string id, string giud, string username)
        {
            string strSql = "SELECT P.*,C.[Count] AS CountScore FROM Web_Product P INNER JOIN Web_Cart C ON P.[ID]=C.ProductID WHERE IsChanged=1 AND  P.ID IN(" + IdList(id) + ") AND C.[guid]='" + SqlText(giud) + "' AND C.UserName='" + SqlText(username) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Counts products with alerting turned on whose Storage is at or below their AlertCount,
        /// returned as text.
        /// </summary>
        public virtual string GetProductAlert()
        {
            string strSql = "SELECT COUNT(*) FROM Web_Product WHERE Storage <= AlertCount AND IsAlert = 1";
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// Returns all products whose categoryid equals the parsed id.
        /// </summary>
        public virtual DataTable GetProductByCategoryID(string categoryid)
        {
            string strSql = "SELECT * FROM Web_Product WHERE categoryid = " + int.Parse(categoryid);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Lists a user's viewed products joined with the product's number, name and category name.
        /// </summary>
        public virtual DataTable GetBrowserList(string username)
        {
            string strSql = "SELECT a.*,b.Number,b.Name,b.CategoryName FROM Web_ProductView a,Web_Product b WHERE a.ProductId=b.ID AND a.UserName='" + SqlText(username) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Adds optional filters to GetBrowserList: number and name match as substrings, cid must
        /// parse as an integer, and stime and etime bound a.Date inclusively as text literals. An
        /// empty string skips a filter. A null argument throws on its Length check.
        /// </summary>
        public virtual DataTable GetBrowserListSearch(string username, string number, string name, string cid, string stime, string etime)
        {
            string strSql = "SELECT a.*,b.Number,b.Name,b.CategoryName FROM Web_ProductView a,Web_Product b WHERE a.ProductId=b.ID AND a.UserName='" + SqlText(username) + "'";
            if (number.Length > 0)
            {
                strSql = strSql + " AND Number like '%" + SqlText(number) + "%'";
            }
            if (name.Length > 0)
            {
                strSql = strSql + " AND Name like '%" + SqlText(name) + "%'";
            }
            if (cid.Length > 0)
            {
                strSql = strSql + " AND CategoryID=" + int.Parse(cid);
            }
            if (stime.Length > 0)
            {
                strSql = strSql + " AND a.Date >='" + SqlText(stime) + "'";
            }
            if (etime.Length > 0)
            {
                strSql = strSql + " AND a.Date <='" + SqlText(etime) + "'";
            }
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Deletes viewed-product rows in the comma-separated id list.
        /// </summary>
        public virtual int DeleteBrowserList(string ids)
        {
            string strSql = "DELETE FROM Web_ProductView WHERE id IN (" + IdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Lists a user's favorite products joined with the product's number, name and category
        /// name.
        /// </summary>
        public virtual DataTable GetFavoriteList(string username)
        {
            string strSql = "SELECT a.*,b.Number,b.Name,b.CategoryName FROM Web_UserCollect a,Web_Product b WHERE a.ProductId=b.ID AND a.UserName='" + SqlText(username) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Same filters and rules as GetBrowserListSearch, applied to the favorites table
        /// Web_UserCollect.
        /// </summary>
        public virtual DataTable GetFavoriteListSearch(string username, string number, string name, string cid, string stime, string etime)
        {
            string strSql = "SELECT a.*,b.Number,b.Name,b.CategoryName FROM Web_UserCollect a,Web_Product b WHERE a.ProductId=b.ID AND a.UserName='" + SqlText(username) + "'";
            if (number.Length > 0)
            {
                strSql = strSql + " AND Number like '%" + SqlText(number) + "%'";
            }
            if (name.Length > 0)
            {
                strSql = strSql + " AND Name like '%" + SqlText(name) + "%'";
            }
            if (cid.Length > 0)
            {
                strSql = strSql + " AND CategoryID=" + int.Parse(cid);
            }
            if (stime.Length > 0)
            {
                strSql = strSql + " AND a.Date >='" + SqlText(stime) + "'";
            }
            if (etime.Length > 0)
            {
                strSql = strSql + " AND a.Date <='" + SqlText(etime) + "'";
            }
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Deletes favorite rows in the comma-separated id list.
        /// </summary>
        public virtual int DeleteFavoriteList(string ids)
        {
            string strSql = "DELETE FROM Web_UserCollect WHERE id IN (" + IdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Lists all email settings with the newest id first.
        /// </summary>
        public virtual DataTable GetEmailConfig()
        {
            string strSql = "SELECT * FROM Web_EmailConfig  ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        public virtual DataTable GetEmailConfigSearch(string txtName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns the email setting with this id.
        /// </summary>
        public virtual DataTable GetEmailConfigById(string id)
        {
            string strSql = "SELECT * from Web_EmailConfig WHERE id=" + int.Parse(id);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Returns the setting rows marked IsUsed=1. InsertEmailConfig and EditEmailConfig keep
        /// this to one row when they mark a setting as used.
        /// </summary>
        public virtual DataTable GetEmailConfigDefault()
        {
            string strSql = "SELECT * FROM Web_EmailConfig  WHERE IsUsed=1";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// When the new setting is marked as used, the batch first clears IsUsed on all existing
        /// rows and then inserts. The new row is then the only one in use, and the clear cannot
        /// touch it because it does not exist yet.
        /// </summary>
        public virtual int InsertEmailConfig(EmailConfig info)
        {
            string strSqltemp = "";
            if (info.IsUsed == 1) strSqltemp = "UPDATE Web_EmailConfig SET IsUsed=0 ";
            string strSql = strSqltemp + "INSERT INTO Web_EmailConfig(Smtp, SendType, Port, Name, LoginID, LoginPass,RevertEmail,Code,IsDel,IsUsed) VALUES ('" +
                        SqlText(info.Smtp) + "','" + SqlText(info.SendType) + "','" + SqlText(info.Port) + "','" + SqlText(info.Name) + "','" + SqlText(info.LoginID) + "','" +
                        SqlText(info.LoginPass) + "','" + SqlText(info.RevertEmail) + "','" + SqlText(info.Code) + "','" + SqlText(info.IsDel) + "','" + SqlText(info.IsUsed) + "')";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Updates the setting and, when it is marked as used, clears IsUsed on every other row.
        /// The id &lt;&gt; filter is what lets this run after the update without undoing it. IsDel
        /// is not part of the update.
        /// </summary>
        public virtual int EditEmailConfig(EmailConfig info, string id)
        {
            string strSql = "UPDATE Web_EmailConfig SET Smtp = '" + SqlText(info.Smtp) +
                            "',SendType = '" + SqlText(info.SendType) + "',Port = '" + SqlText(info.Port) + "',Name = '" + SqlText(info.Name) +
                            "',LoginID = '" + SqlText(info.LoginID) + "',LoginPass = '" + SqlText(info.LoginPass) + "',RevertEmail = '" + SqlText(info.RevertEmail) +
                            "',Code = '" + SqlText(info.Code) + "',IsUsed = '" + SqlText(info.IsUsed) + "' WHERE id = " + int.Parse(id) + " ";
            if (info.IsUsed == 1) strSql = strSql + "UPDATE Web_EmailConfig SET IsUsed=0 WHERE id <>" + int.Parse(id) + "";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Deletes exactly one setting: ids must be a single integer, and a list such as "1,2"
        /// makes int.Parse throw.
        /// </summary>
        public virtual int DeleteEmailConfig(string ids)
        {
            string strSql = "DELETE FROM Web_EmailConfig WHERE (Id = " + int.Parse(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        public virtual DataTable GetEmailConfigMaxOrderId()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns article categories with Number, the count of product links of articles in each
        /// category. The RIGHT OUTER JOIN keeps categories without such links, and COUNT(P.ID)
        /// gives 0 for them. An id of -1 returns all categories. Because AC.* is selected, the
        /// GROUP BY must name every Web_ArticleCategory column, so a new column must be added there
        /// too.
        /// </summary>
        public virtual DataTable GetArticleCategoryAll(long id)
        {
            string strSql = "SELECT COUNT(P.ID) AS Number, AC.*   FROM Web_ArticleProduct AS AP INNER JOIN " +
                        "       Web_Product AS P ON AP.ProductID = P.ID INNER JOIN " +
                        "       Web_Article AS A ON AP.ArticleID = A.ID RIGHT OUTER JOIN " +
                        "       Web_ArticleCategory AS AC ON A.CategoryID = AC.ID ";
            if (id != -1) strSql = strSql + " Where AC.ID = " + id + " ";
            strSql += " GROUP BY AC.ID, AC.Name, AC.OrderID, AC.[Level], AC.HeadID, AC.Family, AC.SearchKey, AC.Description, AC.EnglishName ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Derives Family and Level from the parent row found through
        /// GetArticleCategoryAll(HeadID). If the parent's Family is empty, Family is ",HeadID," at
        /// level 1. Otherwise the head id is appended. Example: parent 4 with Family ",1," and
        /// Level 1 gives ",1,4," and Level 2. If the lookup throws, for example when no parent row
        /// exists, the category is saved at level 0 under head 0, keeping src.Family as given.
        /// </summary>
        public virtual int InsertArticleCategory(ArticleCategory src)
        {
            string strTemp = "";
            try
            {
                DataTable dt = GetArticleCategoryAll(src.HeadID);
                strTemp = dt.Rows[0]["Family"].ToString();
                if (strTemp.Length == 0)
                {
                    src.Family = "," + src.HeadID.ToString().Trim() + ",";
                    src.Level = 1;
                }
                else
                {
                    src.Family = dt.Rows[0]["Family"].ToString().Trim() + src.HeadID + ",";
                    src.Level = Convert.ToInt32(dt.Rows[0]["Level"]) + 1;
                }
            }
            catch
            {
                src.Level = 0;
                src.HeadID = 0;
            }

            string strSql = "INSERT INTO Web_ArticleCategory (Name, EnglishName, OrderID, [Level], HeadID, Family, SearchKey, Description  ) VALUES (  '" +
                          utils.CheckStr(src.Name) + "',  '" + utils.CheckStr(src.EnglishName) + "',   " + src.OrderID + ",   " + src.Level + ",   " + src.HeadID +
                          ",  '" + utils.CheckStr(src.Family) + "',  '" + utils.CheckStr(src.SearchKey) + "',  '" + utils.CheckStr(src.Description) + "' ) ";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Turns a comma-separated id string into a normalized list for IN clauses. Each part is
        /// trimmed and parsed as an int, then written back, so " 3, 05 ,7" becomes "3,5,7". An
        /// empty string or empty part such as "3,,5" throws FormatException. A value outside the
        /// int range throws OverflowException before any query is built.
        /// </summary>
        private static string IdList(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = int.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }
    }
}
