/*
 * Supplies SQL Server reads and writes for product reviews and questions, order, delivery and
 * payment statistics, shortcut phrases, guides, coupons, user scores, the guestbook, login checks
 * and user messages, as one part of the partial DataProvider. Each method builds one SQL string,
 * sometimes with SqlParameter values, and hands it to DbHelper. It returns a scalar as a string,
 * an affected-row count or a DataTable. Text values pass through SqlText and numeric ids through
 * SqlNumber or SqlNumberList before they are joined into the SQL. A few methods chain several
 * calls: GetProductAsk runs a second query to fill NextID, the score methods read the current
 * score before they update and log it, and FrozenUserScoreOrder reads the available score and card
 * money before it submits two statements through ExcuteTransactionSql.
 */
namespace BrineRio.Data.MsSql
{
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using BrineRio.Data;
    using BrineRio.Entity;

    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Counts Web_ProductReview rows whose ReviewTo equals id and that are passed and not
        /// deleted. The count comes back as the string from ExecuteString. id is joined into the
        /// SQL as written, so anything other than a number makes the statement invalid.
        /// </summary>
        public virtual string GetReviewCount(string id)
        {
            string exp = "SELECT COUNT(*) FROM Web_ProductReview WHERE ReviewTo = " + id + " AND IsPass = 1 AND IsDel = 0";
            return DbHelper.ExecuteString(exp);
        }

        /// <summary>
        /// Counts the questions for one ProductID that have been answered (IsRemark = 1) and are
        /// not deleted. The result is returned as a string.
        /// </summary>
        public virtual string GetProductAskCount(string id)
        {
            string exp = "SELECT COUNT(*) FROM Web_ProductAsk WHERE ProductID = " + id + " AND IsRemark = 1 AND IsDel = 0";
            return DbHelper.ExecuteString(exp);
        }

        /// <summary>
        /// 点击评论有用 +1
        /// </summary>
        /// <returns></returns>
        public virtual int AddProductReivewGoodCount(string id)
        {
            // Returns the affected-row count, which is 0 when no review has that ID.
            string exp = "UPDATE Web_ProductReview SET goodcount = goodcount + 1 WHERE ID = " + id + "";

            return DbHelper.ExecuteNonQuery(exp);
        }

        /// <summary>
        /// 点击评论没用 +1
        /// </summary>
        /// <returns></returns>
        public virtual int AddProductReivewBadCount(string id)
        {
            // isnull(badcount,0) treats a NULL counter as 0, so the first click on a review whose
            // counter was never set stores 1.
            string exp = "UPDATE Web_ProductReview SET badcount = isnull(badcount,0) + 1 WHERE ID = " + id + "";

            return DbHelper.ExecuteNonQuery(exp);
        }


        /// <summary>
        /// Returns the delivery rows with the largest Num first. What Num counts is set by the view
        /// definition.
        /// </summary>
        public virtual DataTable GetDelivery()
        {
            string exp = @"  SELECT Num,Name,Delivery FROM Web_DeliveryView ORDER BY Num DESC";

            return DbHelper.ExecuteDataTable(exp);
        }
        /// <summary>
        /// Returns a single-row table with one column named Sum. If the view has no rows, SQL SUM
        /// yields NULL, so the cell is DBNull.
        /// </summary>
        public virtual DataTable GetDeliverySum()
        {
            string exp = @"  SELECT Sum(Num) AS Sum FROM Web_DeliveryView";
            return DbHelper.ExecuteDataTable(exp);
        }

        /// <summary>
        /// Same shape as GetDelivery, read from the payment view.
        /// </summary>
        public virtual DataTable GetPayment()
        {
            string exp = @"  SELECT Num,Name,Payment FROM Web_PaymentView ORDER BY Num DESC";

            return DbHelper.ExecuteDataTable(exp);
        }
        /// <summary>
        /// Single-row total of Num over the payment view. The cell is DBNull when the view is
        /// empty.
        /// </summary>
        public virtual DataTable GetPaymentSum()
        {
            string exp = @"  SELECT Sum(Num) AS Sum FROM Web_PaymentView";
            return DbHelper.ExecuteDataTable(exp);
        }


        public virtual DataTable GetUserName()
        {
            // Num uses Count(UserName), which skips NULLs, so orders with no user name fall into
            // one group whose Num is 0. Price totals the prices of each user's orders.
            string exp = "SELECT Count(UserName) AS Num,UserName,Sum(Price) AS Price FROM Web_OrderView  GROUP BY UserName ORDER BY Num DESC";

            return DbHelper.ExecuteDataTable(exp);
        }

        public virtual DataTable GetProduct()
        {
            // Num is the number of order lines that carry each product name. OrderPrice is the sum
            // of those lines.
            string exp = "SELECT Count(Name) AS Num,Name,Sum(OrderPrice) AS OrderPrice"
            + " FROM Web_OrderProduct GROUP BY Name  ORDER BY Num DESC";

            return DbHelper.ExecuteDataTable(exp);
        }
        public virtual DataTable GetProductNum()
        {
            // Ranks product names by order lines per hit. For example, 10 order lines and 200 hits
            // give 0.05. The LEFT JOIN keeps names that have no matching Web_Product row; their
            // HitCount and ratio are NULL, and these sort last under DESC in SQL Server. If
            // several products share a name, that name appears once per match.
            string exp = "SELECT Num,a.Name,HitCount FROM ("
            + " SELECT Count(Name) AS Num,Name"
            + " FROM Web_OrderProduct GROUP BY Name ) AS A"
            + " LEFT JOIN Web_Product AS B ON B.Name = A.Name "
            + " ORDER BY CAST(CAST(Num AS FLOAT)/CAST(HitCount AS FLOAT) AS FLOAT) DESC";
            return DbHelper.ExecuteDataTable(exp);
        }

        public virtual DataTable GetOrderTime(string Year, string Month)
        {
            // A null or empty Year falls back to the current year. Month has no default and is
            // used as passed.
            if (Year == null || Year.Length < 1)
            {
                Year = DateTime.Now.Year.ToString();
            }
            // @Date is the text Year-Month-01. DATEDIFF(m, date, @Date) = 0 keeps orders in that
            // same calendar month. ISNULL turns an empty month into 0 instead of NULL.
            string exp = "SELECT ISNULL(Sum(Price),0) AS Price FROM Web_OrderView WHERE DATEDIFF(m,date,@Date) = 0";
            return DbHelper.ExecuteDataTable(exp, new SqlParameter("@Date", Year + "-" + Month + "-01"));
        }

        public virtual DataTable GetOrderPriceDate(string Year, string Month)
        {
            if (Year == null || Year.Length < 1)
            {
                Year = DateTime.Now.Year.ToString();
            }
            // Returns each order's price in the chosen month. Its date is formatted with style 23,
            // which gives yyyy-mm-dd text.
            string exp = " SELECT PRICE,CONVERT(NVARCHAR(10),ISNULL(DATE,GETDATE()),23) AS DATE"
            + " FROM Web_OrderView WHERE DATEDIFF(m,date,@Date) = 0";
            return DbHelper.ExecuteDataTable(exp, new SqlParameter("@Date", Year + "-" + Month + "-01"));
        }

        public virtual DataTable GetOrderProductTime(string Year)
        {
            if (Year == null || Year.Length < 1)
            {
                Year = DateTime.Now.Year.ToString();
            }
            // Passes the bare year string as @Year, which SQL Server converts to a date in that
            // year. DATEDIFF(yyyy, ...) = 0 keeps orders from the same calendar year, and ISNULL
            // returns 0 when there are none.
            string exp = "SELECT ISNULL(Sum(Price),0) AS Price FROM Web_OrderView WHERE DATEDIFF(yyyy,date,@Year) = 0";

            return DbHelper.ExecuteDataTable(exp, new SqlParameter("@Year", Year));
        }

        public virtual DataTable GetOrderProductPriceDate(string Year)
        {
            if (Year == null || Year.Length < 1)
            {
                Year = DateTime.Now.Year.ToString();
            }
            // Lists the price and yyyy-mm-dd date of every order in the chosen year, using the
            // same year filter as GetOrderProductTime.
            string exp = " SELECT PRICE,CONVERT(NVARCHAR(10),ISNULL(DATE,GETDATE()),23) AS DATE"
            + " FROM Web_OrderView WHERE DATEDIFF(yyyy,date,@Year) = 0";
            return DbHelper.ExecuteDataTable(exp, new SqlParameter("@Year", Year));
        }

        public virtual DataTable GetProductAsk(string proID, string askID)//-> 不分页
        {
            // Passes empty strings for user name, reply status and both time bounds, so only the
            // product and question ids filter the result.
            return GetProductAsk(proID, askID, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        public virtual DataTable GetProductAsk(string proID, string askID, string username, string isRemark, string begintime, string endtime)
        {
            // Selects questions with their product short name. Every row gets NextID = 0 as a
            // placeholder. The WHERE clause always starts with IsDel = 0. Id filters and the other
            // filters are kept in separate strings because the NextID lookup reuses only the
            // second group. None of the string arguments may be null, since Equals is called on
            // each one.
            DataTable data = null;

            StringBuilder sb = new StringBuilder();
            string ProductAsk_Order = " ORDER BY a.ID DESC";
            string ProductAsk_Where = " WHERE a.IsDel = 0";
            // Holds the question-id and product-id conditions. The NextID query leaves these out.
            string ProductAsk_where = string.Empty;
            // Holds the user-name, reply-status and date conditions. The NextID query reuses
            // these.
            string ProductAsk_would = string.Empty;

            sb.Append(@"  SELECT ")
              .Append(@" a.[ID]")
              .Append(",a.[Type]")
              .Append(",a.[ProductID]")
              .Append(",a.[Date]")
              .Append(",a.[UserName]")
              .Append(",a.[Content]")
              .Append(",a.[IP]")
              .Append(",a.[Remark]")
              .Append(",a.[RemarkDate]")
              .Append(",a.[IsRemark]")
              .Append(",isnull(a.[IsDel],0) AS IsDel")
              .Append(",p.[ShortName] AS ProductName")
              .Append(",0 AS NextID")
              .Append(" FROM Web_ProductAsk a")
              .Append(" LEFT JOIN Web_Product p ON a.ProductID = p.ID");
            if (!askID.Equals(string.Empty))
            {
                ProductAsk_where += " AND a.ID = " + SqlNumber(askID);
            }
            if (!proID.Equals(string.Empty))
            {
                ProductAsk_where += " AND a.ProductID = " + SqlNumber(proID);
            }
            if (!username.Equals(string.Empty))
            {
                ProductAsk_would += " AND a.UserName = '" + SqlText(username) + "'";
            }
            // An empty value or "-1" both mean that no reply-status filter is applied.
            if (!isRemark.Equals(string.Empty) && !isRemark.Equals("-1"))
            {
                ProductAsk_would += " AND a.isRemark = " + SqlNumber(isRemark);
            }
            // Both date bounds are strict, so a question dated exactly at begintime or endtime is
            // excluded.
            if (!begintime.Equals(string.Empty))
            {
                ProductAsk_would += " AND a.Date > '" + SqlText(begintime) + "'";
            }
            if (!endtime.Equals(string.Empty))
            {
                ProductAsk_would += " AND a.Date < '" + SqlText(endtime) + "'";
            }
            // The pieces must be joined in this order, because each condition starts with AND and
            // the ORDER BY must come last.
            sb.Append(ProductAsk_Where + ProductAsk_where + ProductAsk_would + ProductAsk_Order);

            data = DbHelper.ExecuteDataTable(sb.ToString());

            // Runs only when one specific question was asked for and found. It then looks for the
            // next question with a lower ID that matches the same user, status and date filters,
            // from any product. For example, if questions 12, 9 and 5 match and askID is 12,
            // NextID becomes 9. If there is none, NextID stays 0.
            if (!askID.Equals(string.Empty) && data.Rows.Count == 1)
            {
                sb = new StringBuilder();

                sb.Append("SELECT top 1 isnull(a.ID,0) AS ID FROM Web_ProductAsk a")
                    .Append(ProductAsk_Where + ProductAsk_would + " AND A.ID < " + SqlNumber(askID) + ProductAsk_Order);

                DataTable nextID = DbHelper.ExecuteDataTable(sb.ToString());
                if (nextID.Rows.Count != 0)
                {
                    // Writes the neighbour's ID into the in-memory row only; the database is not
                    // changed.
                    data.Rows[0]["NextID"] = nextID.Rows[0]["ID"];
                }
            }

            return data;
        }//主页显示

        public virtual int EiditProductAsk(ProductAsk ask)
        {
            StringBuilder sb = new StringBuilder();
            int iRow = 0;

            // Stores the reply text, stamps RemarkDate with the server time, and marks the
            // question answered. The row is chosen by ask.ID. The return value is the affected-row
            // count.
            sb.Append(@" UPDATE [Web_ProductAsk]")
              .Append(@"   SET [Remark] = '" + SqlText(ask.Remark) + "'")
              .Append(@"      ,[RemarkDate] = getdate()")
              .Append(@"      ,[IsRemark] = 1 ")
              .Append(@" WHERE ID = " + ask.ID.ToString());

            iRow = DbHelper.ExecuteNonQuery(sb.ToString());
            return iRow;
        }//主页编辑 回复完成

        public virtual int DeletedProductAsk(string askIDs)
        {
            // Soft delete: the rows stay in the table with IsDel = 1, and GetProductAsk then
            // leaves them out. askIDs is a comma-separated list formatted by SqlNumberList.
            string exp = "UPDATE Web_ProductAsk set IsDel = 1 WHERE ID IN (" + SqlNumberList(askIDs) + ")";
            return DbHelper.ExecuteNonQuery(exp);
        }//主页删除

        public virtual int AddProductASk(ProductAsk ask)
        {
            int iRow = 0;

            StringBuilder sb = new StringBuilder();
            // Inserts a new question with an empty Type and both vote counters set to 0. Columns
            // not listed here, such as Date, IP, IsRemark and IsDel, take whatever the table
            // defines for them.
            sb.Append(@" INSERT INTO [Web_ProductAsk]")
              .Append(@"([Type]")
              .Append(",[ProductID]")
              .Append(",[UserName]")
              .Append(",[Content]")
              .Append(",[Pleased]")
              .Append(",[Displeased]")
              .Append(")VALUES ")
              .Append(@"(''")
              .Append("," + ask.ProductID.ToString())
              .Append(",'" + SqlText(ask.UserName) + "'")
              .Append(",'" + SqlText(ask.Content) + "'")
              .Append(",0")
              .Append(",0")
              .Append(")");
            iRow = DbHelper.ExecuteNonQuery(sb.ToString());
            return iRow;
        }//前台 咨询

        public virtual int UpPleased(string aID, string col)
        {
            int iRow = 0;
            // A column name cannot be sent as a SqlParameter, so col is checked case-insensitively
            // against the two counter names before it is joined into the SQL. Any other value
            // throws ArgumentException. A non-numeric aID makes int.Parse throw FormatException
            // before any SQL runs.
            if (!col.Equals("Pleased", StringComparison.OrdinalIgnoreCase) && !col.Equals("Displeased", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid column name.", "col");
            StringBuilder sb = new StringBuilder();
            sb.Append(" UPDATE Web_ProductAsk SET " + col + " = " + col + " + 1 WHERE ID = @ID");
            iRow = DbHelper.ExecuteNonQuery(sb.ToString(), new SqlParameter("@ID", int.Parse(aID)));
            return iRow;
        }//更新 咨询是否有用

        public virtual DataTable UserProductReview(string proID, string userName)
        {
            StringBuilder sb = new StringBuilder();
            // Counts this user's order lines for the product whose parent order has StatusID 5.
            // The result is a one-cell table, and callers read the count from it.
            sb.Append(@" SELECT COUNT(1) FROM Web_OrderProduct P")
              .Append(@" INNER JOIN Web_Order O ON P.OrderNumber = o.Number")
              .Append(@" WHERE P.UserName = '" + SqlText(userName) + "'")
              .Append(@" AND P.ProductID = " + proID)
              .Append(@" AND O.StatusID = 5")
              .Append(@"");
            return DbHelper.ExecuteDataTable(sb.ToString());
        }//判断是否已购买+++

        public virtual int AddProductReview(ProductReview review)
        {
            int iRow = 0;
            StringBuilder sb = new StringBuilder();

            // Inserts a review dated with the server time. Star is written as a number and the
            // text fields as quoted strings. IsPass, IsDel and the vote counters are left to the
            // table's own values.
            sb.Append(" INSERT INTO [Web_ProductReview]")
              .Append("([ProductID]")
              .Append(",[Date]")
              .Append(",[UserName]")
              .Append(",[Star]")
              .Append(",[Title]")
              .Append(",[Content]")
              .Append(",[IP]")
              .Append(")VALUES ")
              .Append("(" + review.ProductID.ToString())
              .Append(",getdate()")
              .Append(",'" + SqlText(review.UserName) + "'")
              .Append("," + review.Star.ToString())
              .Append(",'" + SqlText(review.Title) + "'")
              .Append(",'" + SqlText(review.Content) + "'")
              .Append(",'" + SqlText(review.IP) + "'")
              .Append(")");
            iRow = DbHelper.ExecuteNonQuery(sb.ToString());
            return iRow;
        }//添加评论

        public virtual int ProductViewPlease(string colname, string reviewID)
        {
            int iRow = 0;
            // Uses the same whitelist guard as UpPleased, here for GoodCount and BadCount. isnull
            // makes the first vote on a NULL counter store 1. reviewID must parse as an int, or
            // FormatException is thrown.
            if (!colname.Equals("GoodCount", StringComparison.OrdinalIgnoreCase) && !colname.Equals("BadCount", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid column name.", "colname");
            StringBuilder sb = new StringBuilder();
            sb.Append("update Web_ProductReview set " + colname + " = isnull(" + colname + ",0) + 1 where ID = @ID");
            iRow = DbHelper.ExecuteNonQuery(sb.ToString(), new SqlParameter("@ID", int.Parse(reviewID)));
            return iRow;
        }//赞和踩

        public virtual int ProductReviewTo(ProductReview review)
        {
            int iRow = 0;
            StringBuilder sb = new StringBuilder();
            // review.ReviewTo names the review being answered and is stored in ReplyTo. The
            // reply's Date is the server time.
            sb.Append(" INSERT INTO [Web_ProductReviewReply]")
              .Append("           ([ReplyTo]")
              .Append("           ,[UserName]")
              .Append("           ,[Content]")
              .Append("           ,[Date]")
              .Append("           ,[IP]")
              .Append(")VALUES")
              .Append("(" + review.ReviewTo.ToString())
              .Append(",'" + SqlText(review.UserName) + "'")
              .Append(",'" + SqlText(review.Content) + "'")
              .Append(",GETDATE()")
              .Append(",'" + SqlText(review.IP) + "')");
            iRow = DbHelper.ExecuteNonQuery(sb.ToString());
            return iRow;
        }//主页 回复

        /// <summary>
        /// 主页查询评论回复
        /// </summary>
        /// <param name="RID">评论回复</param>
        /// <returns></returns>
        public virtual DataTable GetIndexProductReviewReply(string RID)
        {
            DataTable data = null;

            StringBuilder sb = new StringBuilder();
            // The inner joins drop any reply whose review or product row is missing.
            sb.Append(@"  SELECT RR.[ID],RR.UserName,RR.Content,RR.Date,RR.IsPass,RR.IsDel")
              .Append(",R.Title,R.ProductID,P.Name AS ProductName")
              .Append(" FROM Web_ProductReviewReply RR")
              .Append(" INNER JOIN Web_ProductReview R ON R.ID = RR.[ReplyTo]")
              .Append(" INNER JOIN Web_Product P ON R.ProductID = P.ID")
              .Append(" WHERE RR.IsDel = 0");

            // RID is optional. When it is null or empty, every undeleted reply is returned.
            if (RID != null && !RID.Equals(string.Empty))
            {
                sb.Append(@"AND R.ID = " + RID);
            }
            // Returns the newest replies first.
            sb.Append(@" ORDER BY RR.ID DESC");

            data = DbHelper.ExecuteDataTable(sb.ToString());

            return data;
        }

        public virtual int DelProductReviewReply(string ids)
        {
            // ids is a comma-separated list of reply ids. For each one, the parent review id is
            // read from ReplyTo and an update is run on that review's reviewcount. After that, all
            // listed replies are soft-deleted in one statement, and only that final statement's
            // count is returned.
            String[] idarr = ids.Split(',');

            StringBuilder sb = new StringBuilder();
            string rids = string.Empty;
            foreach (string id in idarr)
            {
                rids = DbHelper.ExecuteString("SELECT ReplyTo FROM Web_ProductReviewReply WHERE ID = " + id);
                if (!sb.Equals("0"))
                {
                    DbHelper.ExecuteNonQuery("UPDATE Web_ProductReview SET [reviewcount] = [reviewcount] + 1 WHERE ID = " + rids);
                }
            }

            sb.Append("UPDATE Web_ProductReviewReply SET IsDel = 1 WHERE ID in (" + ids + ");");
            return DbHelper.ExecuteNonQuery(sb.ToString());
        }//删除 评论回复

        public virtual DataTable GetProductShopCut(string scutID)
        {
            DataTable data = null;

            StringBuilder sb = new StringBuilder();

            // scutID chooses the filter. The exact, case-sensitive text "USED" returns rows with
            // IsUsed = 1. An empty string returns every row. Any other value is matched against
            // ID.
            sb.Append(" SELECT * FROM Web_ProductShotCut");

            if (scutID.Equals("USED"))
            {
                sb.Append(" WHERE IsUsed = 1");
            }
            else
            {
                if (!scutID.Equals(string.Empty))
                {
                    sb.Append(" WHERE ID = " + scutID);
                }
            }
            data = DbHelper.ExecuteDataTable(sb.ToString());
            return data;
        }

        public virtual int AddProductShopCut(ProductShopCut scut)
        {
            int iRow = 0;

            StringBuilder sb = new StringBuilder();
            // ShotCut is quoted as text. IsUsed and IsDefault are joined as they stand, so they
            // must already be text that SQL Server accepts as a value.
            sb.Append(" INSERT INTO [Web_ProductShotCut]")
              .Append("([ShotCut]")
              .Append(",[IsUsed]")
              .Append(",[IsDefault]")
              .Append(")VALUES")
              .Append("('" + SqlText(scut.ShotCut) + "'")
              .Append("," + scut.IsUsed)
              .Append("," + scut.IsDefault)
              .Append(")");

            iRow = DbHelper.ExecuteNonQuery(sb.ToString());

            return iRow;
        }

        public virtual int UpdateProductShopCut(ProductShopCut scut)
        {
            int iRow = 0;

            StringBuilder sb = new StringBuilder();

            // When this row becomes the default, the batch first clears IsDefault on every row. If
            // the batch succeeds, the updated row is then the only default. Both statements go
            // through a single ExecuteNonQuery call.
            if (scut.IsDefault.Equals("1"))
            {
                sb.Append(" UPDATE [Web_ProductShotCut] SET [IsDefault] = 0;");
            }

            sb.Append(" UPDATE [Web_ProductShotCut]")
              .Append("   SET [ShotCut] = '" + SqlText(scut.ShotCut) + "'")
              .Append("      ,[Date] = getdate()")
              .Append("      ,[IsUsed] = " + scut.IsUsed)
              .Append("      ,[IsDefault] = " + scut.IsDefault)
              .Append(" WHERE ID=" + scut.ID.ToString())
              .Append("");

            iRow = DbHelper.ExecuteNonQuery(sb.ToString());
            return iRow;
        }

        public virtual int DelProductShopCut(string id)
        {
            // Hard delete. id may be a single id or a comma-separated list.
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductShotCut WHERE ID in (" + id + ")");
        }

        public virtual DataTable GetIndexProductCategory(string id)
        {
            StringBuilder sb = new StringBuilder();
            // Returns the categories whose HeadID equals id and whose IsShow is 0.
            sb.Append("SELECT * FROM Web_Category WHERE HeadID=" + id + " AND IsShow = 0");
            return DbHelper.ExecuteDataTable(sb.ToString());
        }

        public virtual DataTable GetIndexguidesearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            // Returns one page of Web_Guide rows plus a TotalNum column. FieldList uses $ between
            // column names. A SortField or SortDirection of "0" selects the default, OrderID DESC.
            // rowsorder1 holds the opposite direction, which the paging subquery uses to take the
            // tail of the first StartNumber + Count rows. sb2 holds extra conditions and is empty
            // here, so the count covers the whole table.
            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            string rowsorder1 = string.Empty;

            FieldList = FieldList.Replace("$", ",");
            // Square brackets are removed from Count and StartNumber before they are parsed or
            // joined into the SQL.
            Count = Count.Replace("[", "").Replace("]", "");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");

            if (SortField.Trim() == "0") SortField = "OrderID";
            if (SortDirection.Trim() == "0") SortDirection = "DESC";

            if (SortDirection.Trim().ToUpper() == "DESC")
                rowsorder1 = "";
            else
                rowsorder1 = "DESC";

            int MaxNum = 0;

            if (Count.Trim() == "" || Count.Trim() == "0")
                sb.Append("SELECT " + FieldList + " FROM Web_Guide");
            else
                sb.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Guide");

            sb.Append(" WHERE 1=1");

            // The total is counted before paging, so TotalNum reports every matching row, not only
            // the page size.
            MaxNum = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Guide WHERE 1=1 " + sb2.ToString()));

            if (StartNumber != "0")
            {
                int tmpint = 0;
                // tmpint is the position where the requested page ends. For example, StartNumber
                // 20 and Count 10 give 30. If MaxNum is 25, Count shrinks to 10 - 5 = 5. The
                // innermost query takes the first 25 rows, the middle one takes the last 5 of them
                // (rows 21 to 25), and the outer query reloads those ids in the requested order.
                tmpint = int.Parse(StartNumber) + int.Parse(Count);

                if (tmpint > MaxNum)
                {
                    Count = (int.Parse(Count) - (tmpint - MaxNum)).ToString();
                }
                // When StartNumber is already past the end, Count goes negative and is clamped to
                // 0. For example, StartNumber 30, Count 10 and MaxNum 25 give -5. TOP 0 then
                // returns an empty table.
                if (int.Parse(Count) < 0) Count = "0";

                sb = new StringBuilder();
                sb.Append(" SELECT " + FieldList + " FROM Web_Guide WHERE ID IN (");
                sb.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                sb.Append(" SELECT TOP " + tmpint + " id ," + SortField + " AS OrderID FROM Web_Guide WHERE 1=1");
                sb.Append(sb2.ToString());
                sb.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                sb.Append(" ORDER BY Tmp.OrderID " + rowsorder1 + "");
                sb.Append(" )");
            }
            else
            {
                sb.Append(sb2.ToString());
            }

            sb.Append(" ORDER BY " + SortField + " " + SortDirection);
            DataTable relt = DbHelper.ExecuteDataTable(sb.ToString());

            // Adds TotalNum as an int column and sets it to the same total on every row. The
            // string value is converted by the DataTable.
            relt.Columns.Add("TotalNum", typeof(int));
            for (int i = 0; i < relt.Rows.Count; i++)
            {
                relt.Rows[i]["TotalNum"] = MaxNum.ToString();
            }
            return relt;
        }

        public virtual DataTable GetIndexguidepro(string id, string FieldList)
        {
            // Uses the guide paging template for Web_Product, with the sort, start and count set
            // locally. With these values, the query returns every product linked to guide id
            // through Web_GuideProduct, ordered by OrderID descending. FieldList uses $ between
            // column names.
            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            string rowsorder1 = string.Empty;

            FieldList = FieldList.Replace("$", ",");
            id = id.Replace("[", "").Replace("]", "");
			
            string SortField="OrderID";
            string SortDirection="DESC";
            string StartNumber="0";
            string Count="";
            
            if(SortField.Trim()=="0") SortField = "OrderID";
            if(SortDirection.Trim()=="0") SortDirection = "DESC";
            
            if(SortDirection.Trim().ToUpper()=="DESC")
                rowsorder1="";
            else
                rowsorder1="DESC";
            
            int MaxNum=0;
            
            if(Count.Trim()=="" || Count.Trim()=="0")
                sb.Append("SELECT "+FieldList+" FROM Web_Product");
            else
                sb.Append("SELECT TOP "+Count+" "+FieldList+" FROM Web_Product");
            
            sb.Append(" WHERE 1=1");
            
			// Restricts the results to the product ids listed for this guide in Web_GuideProduct.
			sb2.Append(" AND id IN (SELECT productid FROM Web_GuideProduct WHERE GuideID = " + id + ") ");

            if(StartNumber!="0")
            {
                MaxNum=int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Product WHERE 1=1 " + sb2.ToString()));
                int tmpint=0;
                tmpint=int.Parse(StartNumber)+int.Parse(Count);

                if(tmpint>MaxNum)
                {   
                    Count=(int.Parse(Count)-(tmpint-MaxNum)).ToString();
                }
                if(int.Parse(Count)<0) Count="0";

                sb = new StringBuilder();
                sb.Append(" SELECT "+FieldList+" FROM Web_Product WHERE ID IN (");
                sb.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                sb.Append(" SELECT TOP "+tmpint+" id ,"+ SortField+" AS OrderID FROM Web_Product WHERE 1=1");
                sb.Append(sb2.ToString());
                sb.Append(" Order BY " + SortField + " "+SortDirection+") AS Tmp ");
                sb.Append(" ORDER BY Tmp.OrderID "+rowsorder1+"");
                sb.Append(" )");
            }
            else
            {
                sb.Append(sb2.ToString());
            }
            
            sb.Append(" ORDER BY " + SortField + " "+SortDirection+"");
            return DbHelper.ExecuteDataTable(sb.ToString());
        }
		
        public virtual DataTable GetIndexguidedetail(string id, string FieldList)
        {
			string sqlExec = string.Empty;
            // Returns the requested columns of the one guide whose id matches. Square brackets are
            // removed from id first.
            FieldList = FieldList.Replace("$", ",");
            id = id.Replace("[", "").Replace("]", "");

            sqlExec = "SELECT " + FieldList + " FROM Web_Guide WHERE id=" + id;

            return DbHelper.ExecuteDataTable(sqlExec);
        }

        public virtual DataTable GetIndexuseraddress(string username)
        {
            // Removes square brackets from the name before quoting, then returns all address rows
            // for that user.
            username = username.Replace("[", "").Replace("]", "");
            string sqlExec = "SELECT * FROM Web_UserAddress WHERE UserName = '" + SqlText(username) + "'";

            return DbHelper.ExecuteDataTable(sqlExec);
        }

        public virtual DataTable GetIndexuserinfo(string username)
        {
            // Returns the whole Web_User row or rows whose Name matches username.
            string sqlExec = "SELECT * FROM Web_User WHERE Name = '" + SqlText(username) + "'";

            return DbHelper.ExecuteDataTable(sqlExec);
        }

        public virtual string GetIndexcheckcoupon(string number, string username, string money)
        {
            // Finds the coupon with this number that belongs to the user, whose NeedPrice does not
            // exceed money, and that is unused and active. money is parsed as a decimal, which
            // throws FormatException on bad input, and is sent as a parameter.
            string sqlExec = ""
                + " SELECT\t\t    MinusPrice"
                + " FROM\t\t    Web_UserCoupon UC"
                + " INNER JOIN\t    Web_Coupon C ON"
                + "\t\t\t    C.ID = UC.CouponID"
                + " WHERE\t\t    Number = '" + SqlText(number) + "' "
                + " AND\t\t\tUC.UserName = '" + SqlText(username) + "' "
                + " AND\t\t\tNeedPrice <= @Money"
                + " AND            IsUsed = 0 "
                + " AND            IsActive = 1";

            DataTable relt = DbHelper.ExecuteDataTable(sqlExec, new SqlParameter("@Money", decimal.Parse(money)));

            // The text "none" means that no coupon qualifies. For example, a coupon with NeedPrice
            // 100 checked against money "80" returns "none". Otherwise the first row's MinusPrice
            // is returned as text.
            if (relt.Rows.Count == 0)
                return "none";
            else
                return relt.Rows[0][0].ToString();
        }

        public virtual DataTable GetIndexusercoupon(string username)
        {
            username = username.Replace("[", "").Replace("]", "");
            // Lists the user's coupons that are unused, active and not deleted, together with each
            // coupon's Name.
            string sqlExec = ""
                + " SELECT\t\t    C.Name, UC.*"
                + " FROM\t\t    Web_UserCoupon UC"
                + " INNER JOIN\t    Web_Coupon C ON"
                + "\t\t\t    C.ID = UC.CouponID"
                + " WHERE\t\t    UserName = '" + SqlText(username) + "' "
                + " AND            IsUsed = 0 "
                + " AND            IsActive = 1"
                + " AND UC.IsDel = 0";

            return DbHelper.ExecuteDataTable(sqlExec);
        }

        public virtual int GetIndexuserscore(string username)
        {
            // The usable score is Score minus FrozenScore; for example, 500 and 120 give 380.
            string sqlExec = "SELECT (Score - FrozenScore) AS NewScore FROM Web_User WHERE Name = '" + SqlText(username) + "'";

            string temp = DbHelper.ExecuteString(sqlExec).ToString();

            // An empty result from ExecuteString is read as 0, so the method returns 0 instead of
            // failing in int.Parse.
            if (temp == "")
            {
                temp = "0";
            }

            return int.Parse(temp);
        }

        public virtual int AddUserScore(string username, string score, string type, string content)
        {
            // Reads the score before the change so it can be logged. A user with no row is logged
            // with an old score of 0. The update and the log insert then run as two separate
            // calls.
            string oldScore = string.Empty;

            DataTable data = DbHelper.ExecuteDataTable("SELECT Score FROM Web_User WHERE [Name] = '" + SqlText(username) + "'");

            if (data.Rows.Count == 0)
            {
                oldScore = "0";
            }
            else
            {
                oldScore = data.Rows[0][0].ToString();
            }

            string sqlExec;

            sqlExec = "UPDATE Web_User SET Score = Score + @Score WHERE [Name] = '" + SqlText(username) + "'";
            // score is parsed as an int here and sent as a parameter. A non-integer throws before
            // the update, so no log row is written.
            DbHelper.ExecuteNonQuery(sqlExec, new SqlParameter("@Score", int.Parse(score)));

            // IsOut 0 marks this log entry as an addition. ChangeUserScore writes 1 for
            // deductions.
            sqlExec = "INSERT INTO Web_UserScoreLog (UserName, IsOut, OldScore, Sum, OperateType, Description) VALUES ('"
                + SqlText(username) + "',0,'" + SqlText(oldScore) + "','" + SqlText(score) + "','" + SqlText(type) + "','" + SqlText(content) + "')";

            return DbHelper.ExecuteNonQuery(sqlExec);
        }

        public virtual object AddCommendUserScore(string orderID, string username, string type, string content)
        {
            // Runs the stored procedure AddCommendUserScore with four N'' string arguments.
            // string.Format fills {0} to {3} from the array in order. The int from ExecuteNonQuery
            // is returned boxed as object.
            string sql = "AddCommendUserScore N'{0}', N'{1}', N'{2}', N'{3}'";
            object[] o = { SqlText(orderID), SqlText(username), SqlText(type), SqlText(content) };

            return DbHelper.ExecuteNonQuery(string.Format(sql, o));

        }

        public virtual bool HasScoreRoleModule()
        {
            // Looks in sysobjects for a user table (xtype 'U') named Web_ScoreRole. The method
            // returns true only when the count string is exactly "1".
            string tableIsExsitSQL = "select COUNT(1) from dbo.sysobjects where xtype='U' and name='Web_ScoreRole'";

            return "1".Equals(DbHelper.ExecuteString(tableIsExsitSQL));
        }


        public virtual int FrozenUserScoreOrder(string username, string score, string content)
        {
            string sqlExec = "";
            System.Collections.Generic.List<string> SQLStringList = new System.Collections.Generic.List<string>();
            // Both values are read before the try block, so any exception in these lookups reaches
            // the caller instead of producing 0.
            string userScore = GetIndexuserscore(username).ToString();
            string cardMoney = GetIndexusercardmoney(username);
            try
            {
                // The log row records the user's current usable score, the amount being frozen and
                // the card money. FrozenDeposit is fixed at '0'.
                sqlExec = "INSERT INTO Web_FrozenLog("
               + "  UserName,"
               + "  FrozenDeposit,"
               + " Score,"
               + "  FrozenScore,"
               + "  Price,"
               + "  Causation"
               + "  ) VALUES ("
               + "  '" + SqlText(username) + "',"
               + "  '0', "
               + "  " + userScore + ", "
               + "  " + score + ", "
               + "  " + cardMoney + ","
               + "  '" + SqlText(content) + "'"
               + "  ) ";
                SQLStringList.Add(sqlExec);


                //更改用户的冻结积分
                sqlExec = "UPDATE Web_User SET"
               + "  FrozenScore = FrozenScore + " + score
               + " , ScoreUsed=ScoreUsed +" + score + " "
               + " WHERE [Name] = '" + SqlText(username) + "' ";
                SQLStringList.Add(sqlExec);

                // Both statements are submitted together as one list. The method returns -1 when
                // this completes, and 0 when anything in the try block throws.
                DbHelper.ExcuteTransactionSql(SQLStringList);
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        //插入用户积分改变日志
        public virtual int ChangeUserScore(string username, string score, string content)
        {
            // Deduction counterpart of AddUserScore. It reads the old score (0 if the user is
            // missing), subtracts score, and logs with IsOut 1. Here content fills both the
            // OperateType and the Description columns.
            string oldScore = string.Empty;

            DataTable data = DbHelper.ExecuteDataTable("SELECT Score FROM Web_User WHERE [Name] = '" + SqlText(username) + "'");

            if (data.Rows.Count == 0)
            {
                oldScore = "0";
            }
            else
            {
                oldScore = data.Rows[0][0].ToString();
            }

            string sqlExec;

            sqlExec = "UPDATE Web_User SET Score = Score - " + score + " WHERE [Name] = '" + SqlText(username) + "'";
            DbHelper.ExecuteNonQuery(sqlExec);

            sqlExec = "INSERT INTO Web_UserScoreLog (UserName, IsOut, OldScore, Sum, OperateType, Description) VALUES ('"
            + SqlText(username) + "',1,'" + SqlText(oldScore) + "','" + SqlText(score) + "','" + SqlText(content) + "','" + SqlText(content) + "')";

            return DbHelper.ExecuteNonQuery(sqlExec);
        }

        public virtual DataTable GetIndexgbooksearch(string FieldList)
        {
            // FieldList uses $ between column names. Only passed guestbook entries are returned,
            // newest first.
            FieldList = FieldList.Replace("$", ",");
			string sqlExec = "SELECT " + FieldList + " FROM Web_Gbook WHERE ispass = 1 ORDER BY id DESC";

            return DbHelper.ExecuteDataTable(sqlExec);
        }

        public virtual int InsertNewGbook(Gbook info, string ip)
        {
            // Every value, IsPass and MenuID included, is sent as quoted text, and SQL Server
            // converts each one to its column's type. The return value is the affected-row count.
            string sqlExec = "INSERT INTO Web_Gbook ("

            + "  UserName,"
            + "  Title,"
            + " Content,"
            + "  Telephone,"
            + "  Email,"
            + "  IsPass,"
            + "  MenuID,"
            + "  IP"
            + "  ) VALUES ("
            + "  '" + SqlText(info.UserName) + "',"
            + "  '" + SqlText(info.Title) + "',"
            + "  '" + SqlText(info.Content) + "',"
            + "  '" + SqlText(info.Telephone) + "',"
            + "  '" + SqlText(info.Email) + "',"
            + "  '" + SqlText(info.IsPass) + "',"	
            + "  '" + SqlText(info.MenuID) + "',"
            + "  '" + SqlText(ip) + "'"
            + "  ) ";
			
            return DbHelper.ExecuteNonQuery(sqlExec);
        }

        public virtual string GetUserQuestion(string username, string question, string answer)
        {
            // Returns as a string the number of users whose name, security question and answer all
            // match, so "0" means no match.
            string sqlExec = "SELECT COUNT(*) FROM Web_User WHERE [name] = '" + SqlText(username) + "' "
                + "AND question = '" + SqlText(question) + "' AND answer = '" + SqlText(answer) + "'";

            return DbHelper.ExecuteString(sqlExec);
        }

        public virtual string CheckUserLogin(string username, string password)
        {
            // Returns as a string the number of users with this name whose password column equals
            // the given value. Callers compare this count text.
            string sqlExec = "SELECT COUNT(*) FROM Web_User WHERE [name] = '"+SqlText(username)+"' "
                + "AND password = '" + SqlText(password) + "'";

            return DbHelper.ExecuteString(sqlExec);
        }

        public virtual string GetIndexmessagecount(string username)
        {
            // Counts messages addressed to the user that are unread and not deleted.
            string sqlExec = "SELECT COUNT(*) FROM Web_UserMsg WHERE MsgTo = '" + SqlText(username) + "' AND isread = 0 AND isdel = 0";

            return DbHelper.ExecuteString(sqlExec);
        }

        public virtual int UpdateMessageStatus(string id, string username)
        {
            // Only a message addressed to username is marked read, so an id that belongs to
            // another recipient updates nothing and returns 0. A non-numeric id makes int.Parse
            // throw.
            string sqlExec = "UPDATE Web_UserMsg SET isread = 1 WHERE id = @ID AND MsgTo = '" + SqlText(username) + "'";

            return DbHelper.ExecuteNonQuery(sqlExec, new SqlParameter("@ID", int.Parse(id)));
        }

        public virtual DataTable GetSendMessage(string username)
        {
            // Returns every message the user has sent, deleted ones included, newest first.
            string sqlExec = "SELECT * FROM Web_UserMsg WHERE SendName = '" + SqlText(username) + "' ORDER BY id DESC";

            return DbHelper.ExecuteDataTable(sqlExec);
        }

        public virtual DataTable GetIndexSendMessage(string username)
        {
            // Same as GetSendMessage, but deleted messages are left out.
            string sqlExec = "SELECT * FROM Web_UserMsg WHERE SendName = '" + SqlText(username) + "' AND IsDel = 0 ORDER BY id DESC";

            return DbHelper.ExecuteDataTable(sqlExec);
        }
    }
}
