/*
 * Runs the shop's order, refund, prepaid-card, email-setting, snatch, package, greeting-card,
 * guide and coupon queries by building T-SQL strings and handing them to DbHelper. Text values are
 * quoted through EscapeSqlText or utils.CheckStr, and ID lists are reduced to digits and commas by
 * KeepSqlIdList before being spliced in. The search methods start from WHERE 1 = 1 and append one
 * AND clause per filter; -1 or an empty string means no filter for that argument.
 * CreateRefundOrder sets matching invoices to status -4, which GetInvoiceOrder then shows in place
 * of the order's own status. Guide writes pass a statement list to DbHelper.ExcuteTransactionSql
 * and return -1 when it finishes and 0 when it throws.
 */
namespace BrineRio.Data.MsSql
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using BrineRio.Common;
    using BrineRio.Entity;

    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Returns one row per invoice joined to its order, newest order date first. NewStatus is
        /// the invoice's StatusID when it is -4 (the value CreateRefundOrder writes), otherwise the
        /// order's StatusID, and that status is looked up in Web_OrderStatus for StateName with
        /// every '→' removed. The inner joins drop orders that have no invoice or whose status has
        /// no Web_OrderStatus row; the left join keeps orders whose Delivery matches no
        /// Web_Delivery.DllName, with DelivertyName set to ''.
        /// </summary>
        public virtual DataTable GetInvoiceOrder(string orderId)
        {
            string sql = @"SELECT oa.*,Replace(os.Name, '→', '') AS StateName, ISNULL(d.[Name], '') AS DelivertyName  FROM (SELECT oi.InvoiceNumber,oi.TransferOrderNumber,oi.CreationDate,o.*,  CASE oi.StatusID when -4 THEN oi.StatusID ELSE o.StatusID END AS NewStatus FROM Web_OrderInvoice oi INNER JOIN Web_Order o ON oi.OrderNumber=o.Number) oa  INNER JOIN Web_OrderStatus os ON oa.NewStatus = os.ID LEFT JOIN Web_Delivery d ON oa.Delivery = d.DllName ";
            if (!string.IsNullOrEmpty(orderId))
            {
                // A null or empty orderId adds no filter, so every invoiced order is returned;
                // otherwise only rows whose order number equals it.
                sql = sql + "where oa.number='" + EscapeSqlText(orderId) + "'";
            }
            return DbHelper.ExecuteDataTable(sql + " ORDER BY oa.date DESC ");
        }

        /// <summary>
        /// The number is "2" + yyyyMMddHHmmss + four digits, today's highest RefundNumber suffix
        /// plus one, 19 characters in all. For example, suffix "0" at 10:05:30 gives "2" + the
        /// 14-digit timestamp + "0001".
        /// </summary>
        private string GetRefundOrderNumber()
        {
            //退换货单号 =2年月日时分秒+0001 (4位流水号)
            string sql = "SELECT MAX(RIGHT(RefundNumber, 4)) FROM Web_OrderRefund WHERE DATEDIFF(d,GETDATE(),CreationDate) = 0";
            // MAX works on text here, but with every suffix four digits wide text order equals
            // numeric order, so "0010" beats "0009". DATEDIFF(d, GETDATE(), CreationDate) = 0
            // limits this to refunds created on the database server's current day.
            string maxRefundOrderNumber = DbHelper.ExecuteString(sql);
            // An empty result is treated as no refund so far today, which gives a "0001" suffix.
            if ("" == maxRefundOrderNumber)
            {
                maxRefundOrderNumber = "0";
            }
            // With "0041" as today's highest suffix, Convert.ToInt32 gives 41, plus one is 42,
            // padded to "0042". PadLeft never shortens, so a count past 9999 yields five digits.
            // The timestamp comes from the application's clock while the day filter above uses the
            // server's GETDATE().
            return ("2" + DateTime.Now.ToString("yyyyMMddHHmmss") + (Convert.ToInt32(maxRefundOrderNumber) + 1).ToString().PadLeft(4, '0'));
        }

        /// <summary>
        /// Marks the order's invoices as refunded, writes a Web_OrderRefund row and returns the new
        /// refund number. The update and the insert are two separate DbHelper calls, so if the
        /// insert throws, the invoice status has already been changed.
        /// </summary>
        public virtual string CreateRefundOrder(string orderId, string refundUsername, string transferOrderNumber, string refundDescription)
        {
            // Only invoices whose StatusID is above zero change, so invoices already at -4 or at
            // zero or below keep their status; an order with no invoice changes nothing here, yet
            // a refund row is still inserted.
            string sql = string.Format("update dbo.Web_OrderInvoice set StatusID=-4 where OrderNumber='{0}' and StatusID>0", EscapeSqlText(orderId));
            DbHelper.ExecuteNonQuery(sql);

            // The number holds only digits, which is why it goes into its literal without
            // EscapeSqlText.
            string refundOrderNumber = GetRefundOrderNumber();
            sql = string.Format("insert into dbo.Web_OrderRefund (RefundNumber,OrderNumber,TransferOrderNumber,RefundUserName,RefundDescription) values ('{0}','{1}','{2}','{3}','{4}')", refundOrderNumber, EscapeSqlText(orderId), EscapeSqlText(transferOrderNumber), EscapeSqlText(refundUsername), EscapeSqlText(refundDescription));
            DbHelper.ExecuteNonQuery(sql);
            return refundOrderNumber;
        }

        /// <summary>
        /// Every refund row for the order, newest first; an order refunded twice gives two rows.
        /// </summary>
        public virtual DataTable GetRefundOrderByOrderID(string orderId)
        {
            string sql = string.Format("select * from Web_OrderRefund where OrderNumber='{0}' order by creationdate desc",EscapeSqlText(orderId));
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Returns one row per refund joined to its order, with DelivertyName '' when no
        /// Web_Delivery row matches. A null or empty orderId returns all refunds; an order with
        /// several refunds appears once per refund.
        /// </summary>
        public virtual DataTable GetRefundOrder(string orderId)
        {
            string sql = @"SELECT oa.*, ISNULL(d.[Name], '') AS DelivertyName  FROM (SELECT orf.RefundNumber,orf.TransferOrderNumber,orf.RefundUserName,orf.RefundDescription,orf.CreationDate,o.* FROM Web_OrderRefund orf INNER JOIN Web_Order o ON orf.OrderNumber=o.Number) oa   LEFT JOIN Web_Delivery d ON oa.Delivery = d.DllName ";
            if (!string.IsNullOrEmpty(orderId))
            {
                sql = sql + "where oa.number='" + EscapeSqlText(orderId) + "'";
            }
            return DbHelper.ExecuteDataTable(sql + " ORDER BY oa.date DESC ");
        }

        /// <summary>
        /// Exact match on UserName; every card row for that user is returned.
        /// </summary>
        public virtual DataTable GetOrderUserCardByUserName(string userName)
        {
            string sql = "SELECT * FROM Web_UserCard WHERE UserName = '" + EscapeSqlText(userName) + "'";
            return DbHelper.ExecuteDataTable(sql);
        }
        public virtual DataTable GetOrderShopCardByUserName(string userName)
        {
            string sql = "SELECT * FROM Web_ShopCard WHERE UserName = '" + EscapeSqlText(userName) + "'";
            return DbHelper.ExecuteDataTable(sql);
        }
         /// <summary>
         /// Lowers the balance in the database itself, e.g. CardPrise 100 and TotlePrice 30 leave
         /// 70, on every Web_UserCard row with that UserName; no balance is read first. A negative
         /// TotlePrice is concatenated as "- -30", which adds to the balance.
         /// </summary>
         public virtual int UpdateOrderUserCardByUserName(int TotlePrice,string userName)
        {
            string sql = "UPDATE Web_UserCard SET CardPrise = CardPrise - " + TotlePrice + " WHERE UserName ='" + EscapeSqlText(userName) + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// Same subtraction as UpdateOrderUserCardByUserName, applied to Web_ShopCard rows.
        /// </summary>
        public virtual int UpdateOrderShopCardByUserName(int TotlePrice, string userName)
        {
            string sql = "UPDATE Web_ShopCard SET CardPrise = CardPrise - " + TotlePrice + " WHERE UserName ='" + EscapeSqlText(userName) + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// Sets StatusID to 1 only when both UserName and Number match, so an order number
        /// belonging to another user is left unchanged.
        /// </summary>
        public virtual int UpdateOrderByUserName(string userName,string number)
        {
            string sql = "UPDATE Web_Order SET StatusID = 1 WHERE UserName ='" + EscapeSqlText(userName) + "' AND Number = '" + EscapeSqlText(number) + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }
        
        /// <summary>
        /// id -1, CanDel -1 and an empty Name each skip their filter; a null Name throws at Length.
        /// For example id -1, Name "ord", CanDel 1 gives WHERE 1 = 1 AND Name LIKE '%ord%' AND
        /// CanDel = 1 ORDER BY ID DESC.
        /// </summary>
        public virtual DataTable GetEmailVariableTableSearch(long id, string Name,int CanDel)
        {
            string sql = "";

            sql += "SELECT * FROM Web_EmailVariableTable ";
            sql += " WHERE 1 = 1 ";
            if (id != -1)
                sql += " AND ID = " + id + " ";
            // Only quotes are doubled, so a '%' or '_' typed into Name still acts as a LIKE
            // wildcard.
            if (Name.Length != 0)
                sql += " AND Name LIKE '%" + EscapeSqlText(Name) + "%' ";
            if (CanDel != -1)
                sql += " AND CanDel = " + CanDel + " ";
            sql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(sql);
            
        }
        /// <summary>
        /// Returns only the email configuration rows flagged IsUsed = 1.
        /// </summary>
        public virtual DataTable GetEmailIsTrueSearch()
        {
            string sql = "";

            sql = "SELECT * FROM Web_EmailConfig WHERE IsUsed=1 ";

            return DbHelper.ExecuteDataTable(sql);
 
        }
        /// <summary>
        /// Returns every email sending setting row, unfiltered and in no set order.
        /// </summary>
        public virtual DataTable GetEmailIsTypeSearch() {

            string sql = "";

            sql = "SELECT * FROM Web_EmailSendSet";

            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// Rows whose CanDel is not 1 are kept even when their ID is listed, so the returned count
        /// can be lower than the number of IDs passed.
        /// </summary>
        public virtual int DeleteEmailVariableTable(string ids)
        {
            string sql = "DELETE FROM Web_EmailVariableTable " +
                         " WHERE ID IN ("+KeepSqlIdList(ids)+") " +
                         "   AND CanDel = 1 ";
            return DbHelper.ExecuteNonQuery(sql);
          
            
        }
        /// <summary>
        /// OrderID and CanDel are written as bare numbers, Name and Description as quoted text.
        /// </summary>
        public virtual int InsertEmailVariableTable(EmailVariableTable src)
        {
            string sql = "";
            sql= "INSERT INTO Web_EmailVariableTable(" +
                 "  [Name] ,  [Description] ,  OrderID ,  CanDel " +
                 ") VALUES ( " +
                 " '"+ EscapeSqlText(src.Name) +"' , '"+ EscapeSqlText(src.Description) +"' ,  "+ src.OrderID +" ,  "+ src.CanDel +" )";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// The same four values are written to every ID in the list, e.g. "4,9" gives both rows
        /// identical Name and Description.
        /// </summary>
        public virtual int UpdateEmailVariableTable(string ids, EmailVariableTable src)
        {
            string sql = "";
            sql = "UPDATE Web_EmailVariableTable SET" +
                  "  [Name]        = '"+ EscapeSqlText(src.Name) +"'" +
                  ",  [Description] = '"+ EscapeSqlText(src.Description) +"'" +
                  ",  OrderID       =  "+ src.OrderID +"" +
                  ",  CanDel        =  "+ src.CanDel +"" +
                  "  WHERE id IN ("+ KeepSqlIdList(ids) +") ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Returns variable fields with their parent table's Name as TableName, ordered by
        /// A.OrderID ascending. The inner join drops fields whose EmailVariableTableID matches no
        /// Web_EmailVariableTable row.
        /// </summary>
        public virtual DataTable GetEmailVariableFieldSearch(long id, string Name)
        {
            string sql = "";

            sql += "SELECT A.*, B.Name As TableName FROM Web_EmailVariableField A ";
            sql += " INNER JOIN Web_EmailVariableTable B ON A.EmailVariableTableID = B.ID ";
            // Name carries a table ID here, not a name, and is cut to digits and commas. The
            // condition goes into the join's ON clause because WHERE has not been written yet; for
            // an inner join this filters the same rows.
            if (Name.Length != 0)
                sql += " AND B.ID = " + KeepSqlIdList(Name) + " ";
            sql += " WHERE 1 = 1 ";
            if (id != -1)
                sql += " AND A.ID = " + id + " ";

            sql += " ORDER BY A.OrderID ASC ";

            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// As with the variable tables, only rows with CanDel = 1 are deleted.
        /// </summary>
        public virtual int DeleteEmailVariableField(string ids)
        {
            string sql = "DELETE FROM Web_EmailVariableField " +
                         " WHERE ID IN ("+KeepSqlIdList(ids)+") " +
                         "   AND CanDel = 1 ";
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// Descripation is both the entity property and the column name, spelled as it stands.
        /// </summary>
        public virtual int InsertEmailVariableField(EmailVariableField src)
        {
            string sql = "";
            sql = "INSERT INTO Web_EmailVariableField(" +
                 "  [Name] ,  Descripation ,  EmailVariableTableID,  OrderID ,  CanDel " +
                 ") VALUES ( " +
                 " '" + EscapeSqlText(src.Name) + "' , '" + EscapeSqlText(src.Descripation) + "' ,  " + src.EmailVariableTableID + ",   " + src.OrderID + " ,  " + src.CanDel + " )";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// type goes to the IsType column and isopen to IsOpen as numbers; the password text is
        /// stored as passed, with quotes doubled.
        /// </summary>
        public virtual int InsertEmailSendSet(int type,string name,int isopen,string pass)
        {
            string sql = "";
            sql = "INSERT INTO Web_EmailSendSet(" +
                 "  [IsType] ,  EmailName ,  [EmailPass] ,  IsOpen" +
                 ") VALUES ( " +
                 " " + type.ToString() + " , '" + EscapeSqlText(name) + "' , '" + EscapeSqlText(pass) + "' ,  "+ isopen.ToString() +")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Overwrites all five columns on every listed ID, including EmailVariableTableID, so a
        /// field can be moved to another table.
        /// </summary>
        public virtual int UpdateEmailVariableField(string ids, EmailVariableField src)
        {
            string sql = "";
            sql = "UPDATE Web_EmailVariableField SET" +
                  "  [Name]               = '" + EscapeSqlText(src.Name) + "'" +
                  ",  Descripation         = '" + EscapeSqlText(src.Descripation) + "'" +
                  ",  EmailVariableTableID =  " + src.EmailVariableTableID + "" +
                  ",  OrderID              =  " + src.OrderID + "" +
                  ",  CanDel               =  " + src.CanDel + "" +
                  "  WHERE id IN (" + KeepSqlIdList(ids) + ") ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// ids is a single integer row ID. pass.ToString() throws on a null pass before anything is
        /// executed.
        /// </summary>
        public virtual int UpdateEmailSendSetType(int type, string name, int isopen,int ids,string pass)
        {
            string sql = "";
            sql = "UPDATE Web_EmailSendSet SET" +
                  "  [IsType]               = " + type.ToString() + "" +
                  ",  [EmailPass]               = '" + EscapeSqlText(pass.ToString()) + "'" +
                  ",  EmailName         = '" + EscapeSqlText(name) + "'"+
                  ",  IsOpen =  " + isopen.ToString() + " WHERE id =" + ids.ToString() + " ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Uses = rather than IN, so ids must reduce to one number. Calling UpdateEmailIsActAll
        /// first and then this leaves exactly that row with IsAct = 1.
        /// </summary>
        public virtual int UpdateEmailIsAct(string ids)
        {
            string sql = "";
            sql = "UPDATE Web_EmailContent SET" +
                  "  [IsAct]               = 1" +
                  "  WHERE id =" + KeepSqlIdList(ids.ToString()) + " ";
            return DbHelper.ExecuteNonQuery(sql);
        }
 

        /// <summary>
        /// Same single-ID rule as UpdateEmailIsAct: the reduced ids string is compared with =.
        /// </summary>
        public virtual DataTable GetEmailContentSearch(string ids)
        {

            string sql = "";

            sql = "SELECT * FROM Web_EmailContent WHERE id=" + KeepSqlIdList(ids) + "";

            return DbHelper.ExecuteDataTable(sql);

        }

         

        /// <summary>
        /// Clears IsAct on every Web_EmailContent row; there is no WHERE clause.
        /// </summary>
        public virtual int UpdateEmailIsActAll()
        {
            string sql = "";
            sql = "UPDATE Web_EmailContent SET" +
                  "  [IsAct] = 0 ";
            return DbHelper.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// Returns snatch rows joined to their product's name, newest ID first; the inner join
        /// drops snatches whose ProductID has no Web_Product row. id -1 and empty Name or
        /// ProductName skip those filters, and each date bound is added only when utils.IsDateTime
        /// accepts the string.
        /// </summary>
        public virtual DataTable GetSnatchSearch(long id, string Name, string ProductName, string MinStartTime, string MaxStartTime, string MinEndTime, string MaxEndTime)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT A.*, B.[Name] As ProductName ")
                .Append(" FROM Web_Snatch A ")
                .Append(" INNER JOIN Web_Product B ON A.ProductID = B.ID ")
                .Append(" WHERE 1=1");
            if (id != -1)
            {
                sql.Append(" AND A.ID = " + id + " ");
            }
            if (Name.Length != 0)
            {
                sql.Append(" AND A.[Name] LIKE '%" + utils.CheckStr(Name) + "%' ");
            }
            if (ProductName.Length != 0)
            {
                sql.Append(" AND B.[Name] LIKE '%" + utils.CheckStr(ProductName) + "%' ");
            }
            if (utils.IsDateTime(MinStartTime))
            {
                // DateDiff(Day, StartDate, MinStartTime) <= 0 keeps rows starting on or after that
                // day: a start two days later gives -2 and stays, a start one day earlier gives 1
                // and is dropped. The Max bounds swap the arguments to keep rows on or before
                // their day, and the end-date pair works the same way on EndDate.
                sql.Append(" AND DateDiff(Day, A.StartDate, '" + utils.CheckStr(MinStartTime) + "') <=0 ");
            }
            if (utils.IsDateTime(MaxStartTime))
            {
                sql.Append(" AND DateDiff(Day, '" + utils.CheckStr(MaxStartTime) + "', A.StartDate) <=0 ");
            }
            if (utils.IsDateTime(MinEndTime))
            {
                sql.Append(" AND DateDiff(Day, A.EndDate, '" + utils.CheckStr(MinEndTime) + "')<=0 ");
            }
            if (utils.IsDateTime(MaxEndTime))
            {
                sql.Append(" AND DateDiff(Day, '" + utils.CheckStr(MaxEndTime) + "', A.EndDate)<=0 ");
            }
            sql.Append(" ORDER BY A.ID DESC ");
            return DbHelper.ExecuteDataTable(sql.ToString());
        }

        /// <summary>
        /// src.MaxketPrice is written to the MarketPrice column. StartDate and EndDate go in as
        /// whatever their ToString() yields inside quotes, so SQL Server must be able to convert
        /// that text.
        /// </summary>
        public virtual int InsertSnatch(Snatch src)
        {
            string sql = "";
            sql = "INSERT INTO Web_Snatch (" +
                  "  Name          " +
                  ",  ProductID     " +
                  ",  FinalPrice    " +
                  ",  MinPrice      " +
                  ",  MaxPrice      " +
                  ",  FinalMaxPrice " +
                  ",  MarketPrice   " +
                  ",  StartDate     " +
                  ",  EndDate       " +
                  ",  Score         " +
                  ",  Description   " +
                  ",  SrcList       " +
                  ",  SrcDetail        " +
                  ") VALUES (" +
                  "  '" + utils.CheckStr(src.Name) + "'" +
                  ",   " + src.ProductID + "" +
                  ",   " + src.FinalPrice + "" +
                  ",   " + src.MinPrice + "" +
                  ",   " + src.MaxPrice + "" +
                  ",   " + src.FinalMaxPrice + "" +
                  ",   " + src.MaxketPrice + "" +
                  ",  '" + src.StartDate.ToString() + "'" +
                  ",  '" + src.EndDate.ToString() + "'" +
                  ",   " + src.Score + "" +
                  ",  '" + utils.CheckStr(src.Description) + "'" +
                  ",  '" + utils.CheckStr(src.SrcList) + "'" +
                  ",  '" + utils.CheckStr(src.SrcDetail) + "'" +
                  "   ) ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Overwrites every column of the single row whose ID equals id, including both dates and
        /// the list and detail text.
        /// </summary>
        public virtual int UpdateSnatch(Snatch src, long id)
        {
            string sql = "";
            sql = "UPDATE Web_Snatch SET" +
                  "  Name           =  '" + utils.CheckStr(src.Name) + "'" +
                  ",  ProductID      =   " + src.ProductID + "" +
                  ",  FinalPrice     =   " + src.FinalPrice + "" +
                  ",  MinPrice       =   " + src.MinPrice + "" +
                  ",  MaxPrice       =   " + src.MaxPrice + "" +
                  ",  MarketPrice    =   " + src.MaxketPrice + "" +
                  ",  FinalMaxPrice  =   " + src.FinalMaxPrice + "" +
                  ",  StartDate      =  '" + src.StartDate.ToString() + "'" +
                  ",  EndDate        =  '" + src.EndDate.ToString() + "'" +
                  ",  Score          =   " + src.Score + "" +
                  ",  Description    =  '" + utils.CheckStr(src.Description) + "'" +
                  ",  SrcList        =  '" + utils.CheckStr(src.SrcList) + "'" +
                  ",  SrcDetail      =  '" + utils.CheckStr(src.SrcDetail) + "'" +
                  "  WHERE ID = " + id + " ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// All log rows for one snatch, in no set order.
        /// </summary>
        public virtual DataTable GetSnatchLogAll(long Snatchid)
        {
            string sql = "SELECT * FROM Web_SnatchLog WHERE SnatchID = " + Snatchid + " ";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// id -1 and an empty Name each skip their filter; results are newest ID first.
        /// </summary>
        public virtual DataTable GetProductPackageSearch(long id, string Name)
        {
            string sql = "SELECT * FROM Web_ProductPackage WHERE 1=1 ";
            if (id != -1)
            {
                sql += " AND id = " + id + " ";
            }
            if (Name.Length != 0)
            {
                sql += " AND Name LIKE '%" + utils.CheckStr(Name) + "%' ";
            }
            sql += " ORDER BY ID DESC ";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// IsDel is written as given, so the caller decides whether a new package starts out
        /// flagged.
        /// </summary>
        public virtual int InsertProductPackage(ProductPackage src)
        {
            string sql = "";
            sql = "INSERT INTO Web_ProductPackage (" +
                  "  Name        " +
                  ",  Price       " +
                  ",  FreePrice   " +
                  ",  Description " +
                  ",  IsDel       " +
                  ",  SrcList     " +
                  ",  SrcDetail      " +
                  ") VALUES (" +
                  "  '" + utils.CheckStr(src.Name) + "'" +
                  ",   " + src.Price + "" +
                  ",   " + src.FreePrice + "" +
                  ",  '" + utils.CheckStr(src.Description) + "'" +
                  ",   " + src.IsDel + "" +
                  ",  '" + utils.CheckStr(src.SrcList) + "'" +
                  ",  '" + utils.CheckStr(src.SrcDetail) + "'" +
                  "  ) ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// WHERE uses =, so ids must reduce to a single number.
        /// </summary>
        public virtual int UpdateProductPackage(ProductPackage src, string ids)
        {
            string sql = "";
            sql = "UPDATE Web_ProductPackage SET" +
                  "  Name        = '" + utils.CheckStr(src.Name) + "'"
                  + ",  Price       =  " + src.Price + ""
                  + ",  FreePrice   =  " + src.FreePrice + ""
                  + ",  Description = '" + utils.CheckStr(src.Description) + "'"
                  + ",  IsDel       =  " + src.IsDel + ""
                  + ",  SrcList     = '" + utils.CheckStr(src.SrcList) + "'"
                  + ",  SrcDetail   = '" + utils.CheckStr(src.SrcDetail) + "'"
                  + "  WHERE ID = " + KeepSqlIdList(ids) + " ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Same filter rules as GetProductPackageSearch, but Name is quoted through EscapeSqlText.
        /// </summary>
        public virtual DataTable GetGreetingCardSearch(long id, string Name)
        {
            string sql = "SELECT * FROM Web_GreetingCard WHERE 1=1 ";
            if (id != -1)
            {
                sql += " AND id = " + id + " ";
            }
            if (Name.Length != 0)
            {
                sql += " AND Name LIKE '%" + EscapeSqlText(Name) + "%' ";
            }
            sql += " ORDER BY ID DESC ";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Same column layout as a product package minus IsDel.
        /// </summary>
        public virtual int InsertGreetingCard(GreetingCard src)
        {
            string sql = "";
            sql = "INSERT INTO Web_GreetingCard (" +
                  "  Name        " +
                  ",  Price       " +
                  ",  FreePrice   " +
                  ",  Description " +
                  ",  SrcList     " +
                  ",  SrcDetail      " +
                  ") VALUES (" +
                  "  '" + utils.CheckStr(src.Name) + "'" +
                  ",   " + src.Price + "" +
                  ",   " + src.FreePrice + "" +
                  ",  '" + utils.CheckStr(src.Description) + "'" +
                  ",  '" + utils.CheckStr(src.SrcList) + "'" +
                  ",  '" + utils.CheckStr(src.SrcDetail) + "'" +
                  "  ) ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// As with UpdateProductPackage, ids must reduce to one number because WHERE uses =.
        /// </summary>
        public virtual int UpdateGreetingCard(GreetingCard src, string ids)
        {
            string sql = "";
            sql = "UPDATE Web_GreetingCard SET" +
                  "  Name        = '" + utils.CheckStr(src.Name) + "'"
                  + ",  Price       =  " + src.Price + ""
                  + ",  FreePrice   =  " + src.FreePrice + ""
                  + ",  Description = '" + utils.CheckStr(src.Description) + "'"
                  + ",  SrcList     = '" + utils.CheckStr(src.SrcList) + "'"
                  + ",  SrcDetail   = '" + utils.CheckStr(src.SrcDetail) + "'"
                  + "  WHERE ID = " + KeepSqlIdList(ids) + " ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// id -1 and an empty Name each skip their filter; newest ID first.
        /// </summary>
        public virtual DataTable GetGuideSearch(long id, string Name)
        {
            string sql = "SELECT * FROM Web_Guide WHERE 1=1 ";
            if (id != -1)
            {
                sql += " AND ID = " + id + " ";
            }
            if (Name.Length != 0)
            {
                sql += " AND [Name] LIKE '%" + utils.CheckStr(Name) + "%'";
            }
            sql += " ORDER BY ID DESC ";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Both arguments accept comma-separated ID lists; empty ones skip their filter, so two
        /// empty strings return the whole link table.
        /// </summary>
        public virtual DataTable GetGuideProductByID(string GuideId, string ProductId)
        {
            string sql = "SELECT * FROM Web_GuideProduct WHERE 1=1 ";
            if (GuideId.Length != 0)
            {
                sql += " AND GuideId IN (" + KeepSqlIdList(GuideId) + ") ";
            }
            if (ProductId.Length != 0)
            {
                sql += " AND ProductId IN (" + KeepSqlIdList(ProductId) + ") ";
            }
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Inserts the guide and links it to the listed products. Returns -1 once
        /// DbHelper.ExcuteTransactionSql completes and 0 if anything throws, for example a null
        /// ProductID at Length.
        /// </summary>
        public virtual int InsertGuide(Guide src, string ProductID)
        {
            try
            {
                string sql = "";
                List<string> sqlList = new List<string>();
                sql = " INSERT INTO Web_Guide ( [Name]" +
                    "    ,  SrcList" +
                    "   ,  SrcDetail" +
                    "   ,  SearchKey" +
                    "   ,  OrderID" +
                    "   ,  [Content]" +
                    "    ) VALUES (" +
                    "  '" + utils.CheckStr(src.Name) + "'" +
                    ",  '" + utils.CheckStr(src.SrcList) + "'" +
                    ",  '" + utils.CheckStr(src.SrcDetail) + "'" +
                    ",  '" + utils.CheckStr(src.SearchKey) + "'" +
                    ",   " + src.OrderID + "" +
                    ",  '" + utils.CheckStr(src.Content) + "'" +
                    "  ) ";
                sqlList.Add(sql);
                // @@Identity refers to the identity value just generated for the new Web_Guide
                // row, provided the statements run on the same connection.
                sql = "DELETE FROM Web_GuideProduct WHERE GuideID IN (@@Identity) ";
                sqlList.Add(sql);
                if (ProductID.Length != 0)
                {
                    // A DELETE does not change @@Identity, so this still links to the new guide;
                    // listed IDs with no Web_Product row are skipped by the SELECT.
                    sql = " INSERT INTO Web_GuideProduct (ProductID ,GuideID) "
                            + " SELECT ID AS ProductID, @@Identity AS GuideID"
                            + "   FROM Web_Product"
                            + "  WHERE ID IN (" + KeepSqlIdList(ProductID) + ") ";

                    sqlList.Add(sql);
                }

                DbHelper.ExcuteTransactionSql(sqlList);

                // -1 here means success; callers compare against -1 and 0, not a row count.
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Rewrites the listed guides, replaces all of their product links and returns -1 on
        /// success or 0 on any exception. The old links are deleted even when ProductID is empty,
        /// leaving the guide with no products.
        /// </summary>
        public virtual int UpdateGuide(Guide src, string ids, string ProductID)
        {
            try
            {
                string sql = "";
                List<string> sqlList = new List<string>();
                sql = "UPDATE Web_Guide SET" +
                      "  [Name]    = '" + utils.CheckStr(src.Name) + "'" +
                      ",  SrcList   = '" + utils.CheckStr(src.SrcList) + "'" +
                      ",  SrcDetail = '" + utils.CheckStr(src.SrcDetail) + "'" +
                      ",  SearchKey = '" + utils.CheckStr(src.SearchKey) + "'" +
                      ",  OrderID   =  " + src.OrderID + "" +
                      ",  [Content] = '" + utils.CheckStr(src.Content) + "'" +
                      "  WHERE ID IN (" + KeepSqlIdList(ids) + ") ";
                sqlList.Add(sql);
                sql = "DELETE FROM Web_GuideProduct WHERE GuideID IN (" + KeepSqlIdList(ids) + ") ";
                sqlList.Add(sql);
                if (ProductID.Length != 0)
                {
                    // Convert.ToInt32 throws when ids is not a single integer, e.g. "3,4", and the
                    // catch returns 0 before any statement is sent.
                    sql = " INSERT INTO Web_GuideProduct (ProductID ,GuideID) "
                            + " SELECT ID AS ProductID, " + Convert.ToInt32(ids) + " AS GuideID"
                            + "   FROM Web_Product"
                            + "  WHERE ID IN (" + KeepSqlIdList(ProductID) + ") ";
                    sqlList.Add(sql);
                }

                DbHelper.ExcuteTransactionSql(sqlList);

                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Removes the guides and their product links through the same statement-list call; -1 on
        /// success, 0 on any exception.
        /// </summary>
        public virtual int DeleteGuide(string ids)
        {
            try
            {
                string sql = "";
                List<string> sqlList = new List<string>();
                sql = "DELETE FROM Web_Guide WHERE ID IN (" + KeepSqlIdList(ids) + ") ";
                sqlList.Add(sql);
                sql = "DELETE FROM Web_GuideProduct WHERE GuideID IN (" + KeepSqlIdList(ids) + ") ";
                sqlList.Add(sql);

                DbHelper.ExcuteTransactionSql(sqlList);

                return -1;
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// Text filters are skipped when empty, and the flag filters when -1; IsUse filters the
        /// IsUsed column. The date bounds follow the same DateDiff rule as GetSnatchSearch but are
        /// added whenever the string is non-empty, so unparseable text reaches SQL Server.
        /// </summary>
        public virtual DataTable GetCouponViewSearch(string Name, string Number, string UserName, string MinStartDate, string MaxStartDate, string MinEndDate, string MaxEndDate, int IsDistribution, int IsUse,int IsActive)
        {
            string sql = "SELECT * FROM Web_CouponView WHERE 1=1 ";
            if (Name.Length != 0)
            {
                sql += " AND [Name] LIKE '%" + utils.CheckStr(Name) + "%' ";
            }
            if (Number.Length != 0)
            {
                sql += " AND Number LIKE '%" + utils.CheckStr(Number) + "%' ";
            }
            if (UserName.Length != 0)
            {
                sql += " AND UserName LIKE '%" + utils.CheckStr(UserName) + "%' ";
            }
            if (MinStartDate.Length != 0)
            {
                sql += " AND DateDiff(DAY, StartDate, '" + utils.CheckStr(MinStartDate) + "') <= 0 ";
            }
            if (MaxStartDate.Length != 0)
            {
                sql += " AND DateDiff(DAY, '" + utils.CheckStr(MaxStartDate) + "', StartDate) <= 0 ";
            }
            if (MinEndDate.Length != 0)
            {
                sql += " AND DateDiff(DAY, EndDate, '" + utils.CheckStr(MinEndDate) + "') <= 0 ";
            }
            if (MaxEndDate.Length != 0)
            {
                sql += " AND DateDiff(DAY, '" + utils.CheckStr(MaxEndDate) + "', EndDate) <= 0 ";
            }
            if (IsDistribution != -1)
            {
                sql += " AND IsDistribution = " + IsDistribution + " ";
            }
            if (IsUse != -1)
            {
                sql += " AND IsUsed = " + IsUse + " ";
            }
            if (IsActive != -1)
            {
                sql += " AND IsActive = " + IsActive + " ";
            }
            sql += " ORDER BY ID DESC ";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Exact match on UserName, newest ID first.
        /// </summary>
        public virtual DataTable GetCouponViewByUserName(string UserName)
        {
            string sql = "SELECT * FROM Web_CouponView WHERE UserName = '" + utils.CheckStr(UserName) + "' ";
            sql += " ORDER BY ID DESC ";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Every coupon definition, without any user assignment.
        /// </summary>
        public virtual DataTable GetCouponAll()
        {
            string sql = "SELECT * FROM Web_Coupon ORDER BY ID DESC ";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Returns one user coupon, matched on Web_UserCoupon.id, together with its coupon
        /// definition; the user-specific columns come from the user coupon row.
        /// </summary>
        public virtual DataTable GetCouponAll(string ids)
        {
            string sql = "select c.*, u.[Number], u.UserName, u.IsActive, u.IsDistribution, u.IsDel from Web_Coupon c inner join Web_UserCoupon u on c.id=u.couponid where u.id=" + KeepSqlIdList(ids) + "";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Doubling single quotes keeps the value inside a T-SQL string literal: "O'Neil" becomes
        /// "O''Neil". A null result concatenates as an empty string, so a null argument ends up as
        /// ''.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only digits and commas, so other separators vanish and adjoining digits merge: "1,
        /// 2;3" becomes "1,23". Input with no digits gives "", which leaves an empty IN () that SQL
        /// Server rejects; null returns null and concatenates as nothing.
        /// </summary>
        private static string KeepSqlIdList(string value)
        {
            if (value == null)
            {
                return null;
            }
            StringBuilder result = new StringBuilder();
            foreach (char ch in value)
            {
                if ((ch >= '0' && ch <= '9') || ch == ',')
                {
                    result.Append(ch);
                }
            }
            return result.ToString();
        }
    }
}
