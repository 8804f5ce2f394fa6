/*
 * Reads and writes rows for group buys, wholesale schemes, units, notices, areas, the site base
 * configuration and delivery methods by building SQL text and running it through DbHelper or a
 * DBTran transaction. Saving a group buy or a wholesale scheme writes the header row first. It
 * then passes the key and a DataTable of child rows, each tagged "INS", "UPD" or "DEL" in its _OP
 * column, to a private helper that queues one statement per row and runs the whole list through
 * ExcuteTransactionSql. SetGroupBuyEnding closes a group buy and turns each of its log entries
 * into an order and an order line inside one DBTran. The save paths return -1 after the batch runs
 * and 0 when any step throws; the simple CRUD methods return ExecuteNonQuery's row count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Entity;

namespace BrineRio.Data.MsSql {
    public partial class DataProvider : IDataProvider {
        #region Web_GroupBuy

        // 修改拼购
        public virtual int UpdateGroupBuy(GroupBuy src, DataTable dt, string id) {
            // Returns 0 if anything throws, otherwise whatever UpdateGroupCondition returns (-1
            // once its batch has run), never a row count.
            string sql = "";

            try {
                // IsOrder is put back to 0 on every edit, and SetGroupBuyEnding only closes rows
                // with IsOrder = 0, so an edited group buy can be ended again. Text fields pass
                // through utils.CheckStr; numbers and dates are joined with ToString.
                sql = " UPDATE Web_GroupBuy SET " +
                        "  ProductID   =  " + src.ProductID + "," +
                        "  Price       =  " + src.Price + "," +
                        "  NeedPrice   =  " + src.NeedPrice + "," +
                        "  Storage     =  " + src.Storage + "," +
                        "  Score       =  " + src.Score + "," +
                        "  [Content]   = '" + utils.CheckStr(src.Content) + "'," +
                        "  StartDate   = '" + src.StartDate.ToString() + "'," +
                        "  EndDate     = '" + src.EndDate.ToString() + "'," +
                        "  MaxCount    =  " + src.MaxCount + "," +
                        "  SrcDetail   = '" + utils.CheckStr(src.SrcDetail) + "'," +
                        "  SrcList     = '" + utils.CheckStr(src.SrcList) + "'," +
                        "  [Name]      = '" + utils.CheckStr(src.Name) + "'," +
                        "  MarketPrice =  " + src.MarketPrice + "," +
                        "  IsOrder     = 0," +
                        "  IsShowPro   =  " + src.IsShowPro + "  " +
                        " WHERE ID IN (" + id + ") ";

                // Matching zero rows returns 0, which is not below zero, so an unknown ID is not
                // treated as a failure. Only a negative result throws, and the catch below turns
                // that into 0.
                if (DbHelper.ExecuteNonQuery(sql) < 0)
                    throw new Exception("更新失败!");

                // The tier rows are saved in a separate batch that runs after this header update;
                // the header update is not part of that batch.
                return UpdateGroupCondition(id, dt);
            }
            catch {
                return 0;
            }
        }

        // 批购数量管理
        private int UpdateGroupCondition(string newid, DataTable dt) {
            // Builds one statement per row of dt according to its _OP tag and runs them together.
            // Returns -1 after ExcuteTransactionSql, or 0 if a row's value conversion or the batch
            // throws.
            string sql = "";
            string OP = "";
            string id = "";

            try {                
                List<string> VecSql = new List<string>();

                // dt needs the _OP, ID, Price and Count columns; a missing column or a non-numeric
                // cell throws and the method returns 0.
                foreach (DataRow dr in dt.Rows) {
                    OP = dr["_OP"].ToString();
                    id = dr["ID"].ToString();
                    sql = "";

                    switch (OP) {
                        // New tiers are linked to newid. Price and Count are converted first, so
                        // bad input fails here rather than in SQL.
                        case "INS":
                            sql = " INSERT INTO Web_GroupBuyCondition " +
                                    "(  GroupBuyID, Price, [Count]  ) VALUES (  " +
                                    newid + ", " +
                                    Convert.ToDecimal(dr["Price"].ToString()) + ", " +
                                    Convert.ToInt32(dr["Count"].ToString()) + "  ) ";
                            break;

                        // An update also rewrites GroupBuyID, which moves the tier to newid
                        // whatever it belonged to before.
                        case "UPD":
                            sql = " UPDATE Web_GroupBuyCondition SET " +
                                    "   GroupBuyID = " + newid + "," +
                                    "   Price      = " + Convert.ToDecimal(dr["Price"].ToString()) + "," +
                                    "   [Count]    = " + Convert.ToDecimal(dr["Count"].ToString()) + "  " +
                                    "  WHERE ID = " + Convert.ToInt32(dr["ID"].ToString()) + " ";
                            break;

                        case "DEL":
                            sql = " DELETE FROM Web_GroupBuyCondition " +
                                    " WHERE ID = " + Convert.ToInt32(dr["ID"].ToString());
                            break;
                    }

                    // A row with any other tag, such as an empty one, leaves sql empty and adds
                    // nothing.
                    if (sql != "")
                        VecSql.Add(sql);
                }


                // Every statement is built before any runs, so a conversion error in a later row
                // stops all the rows, earlier ones included, from being written.
                DbHelper.ExcuteTransactionSql(VecSql);

                // -1 marks success here, so callers must not read it as a row count.
                return -1;

            }
            catch
            {
                return 0;
            }
        }

        // 拼购结束
        public virtual int SetGroupBuyEnding(string id) {
            // rows ends up as the number of orders created. It is 0 when the group buy was already
            // closed or does not exist, and -1 after a rollback.
            int rows = 0;

            string sql = "";
            string SN = "";

            DBTran DBTran = null;

            int Count = 0;
            int MinCount = 0;

            decimal Price = 0;
            decimal Amount = 0;
            decimal TotalPrice = 0;

            DataTable dtGroupBuy = null;
            DataTable dtPrice = null;
            DataTable dtGroupBuyLog = null;
            DataTable dtProduct = null;

            try {
                // Each statement below that goes through DBTran commits or rolls back with the
                // close of the group buy.
                DBTran = new DBTran();
                DBTran.BeginTran();

                // The IsOrder = 0 condition makes closing happen once. A second call updates no
                // row, so rows stays 0 and the transaction commits with nothing else done.
                sql = "UPDATE Web_GroupBuy " +
                        "SET EndDate = GetDate(), IsOrder = 1 " +
                        "WHERE IsOrder = 0 " +
                        "AND ID = " + id;
                rows = DBTran.ExecSql(sql);

                if (rows > 0) {
                    // From here on rows is reused as the order counter.
                    rows = 0;

                    sql = "SELECT * FROM Web_GroupBuy WHERE ID = " + id;
                    dtGroupBuy = DBTran.GetTable(sql);

                    sql = "SELECT * FROM Web_GroupBuyLog WHERE GroupBuyID = " + id;
                    dtGroupBuyLog = DBTran.GetTable(sql);

                    Count = 0;
                    // 数量
                    foreach (DataRow dr in dtGroupBuyLog.Rows) {
                        Count += Convert.ToInt32(dr["Count"]);
                    }

                    sql = "SELECT Min([Count]) AS MinCount FROM Web_GroupBuyCondition WHERE GroupBuyID = " + id;
                    dtPrice = DBTran.GetTable(sql);
                    // MIN over a group buy with no condition rows returns NULL. Converting that
                    // throws, so such a group buy cannot be ended and the call rolls back and
                    // returns -1.
                    MinCount = Convert.ToInt32(dtPrice.Rows[0]["MinCount"]);

                    // 生成订单及明细
                    foreach (DataRow dr in dtGroupBuyLog.Rows) {
                        // Picks the tier with the largest Count that does not exceed this buyer's
                        // quantity. Example: with tiers at 10 and 50, a buyer of 30 gets the
                        // Count-10 tier's price, and a buyer of 5 matches no tier and falls back
                        // to the group buy's own Price.
                        sql = "SELECT Top 1 * FROM Web_GroupBuyCondition " +
                                "WHERE GroupBuyID = " + id + "  " +
                                "  AND [Count] <= " + dr["Count"] + " " +
                                "ORDER BY [Count] DESC";
                        dtPrice = DBTran.GetTable(sql);

                        if (dtPrice.Rows.Count == 0) {
                            Price = Convert.ToDecimal(dtGroupBuy.Rows[0]["Price"]);
                        }
                        else {
                            Price = Convert.ToDecimal(dtPrice.Rows[0]["Price"]);
                        }


                        //获取支付方式，取得接口中文名称
                        DataTable tPayment = PaymentByName(dr["Payment"].ToString());

                        // Assumes PaymentByName returns at least one row. A non-empty DLLName
                        // replaces Payment in this in-memory log row only, which is the value
                        // later sent as @Payment.
                        if (tPayment.Rows[0]["DLLName"].ToString() != "") {
                            dr["Payment"] = tPayment.Rows[0]["DLLName"].ToString();
                        }


                        // 获取产品信息
                        sql = "SELECT * FROM Web_Product WHERE ID = " + dtGroupBuy.Rows[0]["ProductID"].ToString();
                        // The product is the same for every log entry, but it is re-read on each
                        // pass of the loop.
                        dtProduct = DBTran.GetTable(sql);

                        // Example: Count 3 at Price 25.5 gives Amount 76.5, and Fee 10 gives
                        // TotalPrice 86.5. Fee goes through Convert.ToInt32, so a fee of 10.5
                        // would count as 10, because the conversion rounds to even.
                        Amount = (decimal)Convert.ToInt32(dr["Count"]) * Price;
                        TotalPrice = Amount + (decimal)Convert.ToInt32(dr["Fee"]); 

                        // 订单号
                        SN = "";

                        // The order number is 18 digits: ten from the current time down to the
                        // minute, four random digits, then a four-digit sequence for the day.
                        SN = DateTime.Now.ToString("yyMMddHHmm");

                        // Random is reseeded from the tick count for each order. Next(0, 9999)
                        // yields 0 to 9998, which is padded to four digits.
                        Random r = new Random((int)DateTime.Now.Ticks);
                        SN += r.Next(0, 9999).ToString().PadLeft(4, '0');
                        r = null;

                        // Takes the highest last-four-digits of today's order numbers, with
                        // DATEDIFF equal to 0 meaning dated today, and 0 when there are none.
                        // Example: if the highest is 0007, this order ends in 0008. The Count
                        // variable is reused to hold it.
                        sql = "SELECT ISNULL(MAX(RIGHT(Number, 4)), 0) AS Num " +
                                "FROM Web_Order " +
                                "WHERE DATEDIFF(d,GETDATE(),Date) = 0 ";
                                
                        Count = int.Parse(DBTran.GetTable(sql).Rows[0]["Num"].ToString());
                        SN += (Count + 1).ToString().PadLeft(4, '0');


                        // 订单主表增加数据
                        sql = "INSERT INTO Web_Order " +
                                "(  Number          ," +
                                "  Username        ," +
                                "  SendName        ," +
                                "  SendTel         ," +
                                "  SendMobile      ," +
                                "  SendEmail       ," +
                                "  ReceiveName     ," +
                                "  ReceiveTel      ," +
                                "  ReceivePostCode ," +
                                "  ReceiveAddress  ," +
                                "  ReceiveDate     ," +
                                "  ReceiveSex      ," +
                                "  Payment         ," +
                                "  Delivery        ," +
                                "  Fee             ," +
                                "  Price           ," +
                                "  Score           ," +
                                "  Date            ," +
                                "  GroupBuyID      ," +
                                "  OriginalPrice   ," +
                                "  NewProductPrice ," +
                                "  OldProductPrice ," +
                                "  IsOut," +
                                "  Remark            ) VALUES (  '" + SN + "'                   ,  " +
                                    "@UserName        ,  " +
                                    "@SendName        ,  " +
                                    "@SendTel         ,  " +
                                    "@SendMobile      ,  " +
                                    "@SendEmail       ,  " +
                                    "@ReceiveName     ,  " +
                                    "@ReceiveTel      ,  " +
                                    "@ReceivePostCode ,  " +
                                    "@ReceiveAddress  ,  " +
                                    "@ReceiveDate     ,  " +
                                    "@ReceiveSex      ,  " +
                                    "@Payment         ,  " +
                                    "@Delivery        ,   " +
                                    dr["Fee"].ToString() + "              ,   " +
                                    TotalPrice.ToString() + "          ,   " +
                                    dtGroupBuy.Rows[0]["Score"].ToString() + "          ,   GetDate()                                 ,   " +
                                    id + "                                ,   " +
                                    TotalPrice.ToString() + "          ,   " +
                                    Amount.ToString() + "        ,   " +
                                    Amount.ToString() + "        ,   0, " +
                                    "@Remark          ) ";
                        // The 14 buyer fields are sent as SqlParameter values taken from the log
                        // row, and each name must exist as a column there. Price and OriginalPrice
                        // receive TotalPrice, and NewProductPrice and OldProductPrice receive
                        // Amount.
                        List<DbParameter> parameters = new List<DbParameter>();
                        foreach (string column in new string[] { "UserName", "SendName", "SendTel", "SendMobile", "SendEmail", "ReceiveName", "ReceiveTel", "ReceivePostCode", "ReceiveAddress", "ReceiveDate", "ReceiveSex", "Payment", "Delivery", "Remark" })
                            parameters.Add(new SqlParameter("@" + column, dr[column].ToString()));
                        DBTran.ExecSql(sql, parameters.ToArray());



                        // 订单明细表增加数据
                        string TrueProductId = GetTrueIdByProductId (dtProduct.Rows[0]["ID"].ToString());
                        

                        // The line links to the order through SN. OrderPrice holds the tier unit
                        // Price, and IsEntity is 0 when the product's IsVirtual is "1" and 1
                        // otherwise.
                        sql = "INSERT INTO Web_OrderProduct " +
                                "(  OrderNumber      ," +
                                "  ProductID        ," +
                                "  UserName         ," +
                                "  CategoryID       ," +
                                "  Number           ," +
                                "  [Count]          ," +
                                "  [Name]           ," +
                                "  MarketPrice      ," +
                                "  MemberPrice      ," +
                                "  OrderPrice       ," +
                                "  Score            ," +
                                "  Weight           ," +
                                "  IsEntity         ," +
                                "  GroupBuyID       ," +
                                "  Src              ," +
                                "  Date             ," +
                                "  TrueProductId       ) VALUES (  '" + SN + "'                             ,   " +
                                dtProduct.Rows[0]["ID"].ToString() + "          ,  " +
                                "@UserName                  ,   " +
                                dtProduct.Rows[0]["CategoryID"].ToString() + "  ,  " +
                                "@Number     ,   " +
                                dr["Count"].ToString() + "                      ,  " +
                                "@Name       ,   " +
                                dtProduct.Rows[0]["MarketPrice"].ToString() + " ,   " +
                                dtProduct.Rows[0]["MemberPrice"].ToString() + " ,   " +
                                Price.ToString() + "                    ,   " +
                                dtGroupBuy.Rows[0]["Score"].ToString() + "      ,   " +
                                dtProduct.Rows[0]["Weight"].ToString() + "      ,   " +
                                (dtProduct.Rows[0]["IsVirtual"].ToString() == "1" ? "0" : "1") + " ,  '" +
                                id + "' ,  " +
                                "@Src  ,  GetDate(), "+TrueProductId+") ";
                        DBTran.ExecSql(sql, new SqlParameter("@UserName", dr["UserName"].ToString()), new SqlParameter("@Number", dtProduct.Rows[0]["Number"].ToString()),
                            new SqlParameter("@Name", dtProduct.Rows[0]["Name"].ToString()), new SqlParameter("@Src", dtProduct.Rows[0]["SrcDetail"].ToString()));

                        // One increment per log entry, so the result equals the number of orders
                        // inserted.
                        rows++;
                    }
                }

                // The commit also runs when the UPDATE matched nothing, in which case nothing has
                // changed.
                DBTran.Commit();
            }
            catch {
                // Any exception undoes the close and every order already inserted in this call.
                rows = -1;
                DBTran.RollBack();
            }
            finally {
                dtPrice = null;
                dtGroupBuy = null;
                DBTran = null;

                GC.Collect();
            }

            return rows;
        }


        // 批发方案搜索
        public virtual DataTable GetWholeSaleSearch(long id, string Name, string Description, string StartDate, string EndDate, int IsAct, int UserGroupID) {
            // Returns one row per scheme, with UserGroupList holding its group names joined by
            // commas, or null if the query throws. id -1, empty strings, dates that are not valid,
            // IsAct -1 and UserGroupID -1 each mean "no filter".
            DataTable dt = null;

            try {
                string sql = "";
                // The INNER JOINs drop schemes that have no Web_WholeSaleUserGroup rows.
                // {B.UserGroupID} and {C.ID} are placeholders inside the ON clauses that are
                // filled or removed further down.
                sql = "SELECT A.*, ISNULL(c.Name, '') AS " + utils.CheckStr("UserGroupList") + " " +
                        "FROM Web_WholeSale A " +
                        "INNER JOIN Web_WholeSaleUserGroup B ON A.ID = B.WholeSaleID {B.UserGroupID} " +
                        "INNER JOIN Web_UserGroup C ON B.UserGroupID = C.ID {C.ID} " +
                        "WHERE 1=1 ";

                if (id != -1) {
                    sql = sql + " AND A.ID = " + id + " ";
                }

                if (Name.Length > 0)
                    sql = sql + " AND A.[Name] LIKE '%" + utils.CheckStr(Name) + "%' ";

                if (Description.Length > 0)
                    sql = sql + " AND A.[Description] LIKE '%" + utils.CheckStr(Description) + "%' ";

                // DateDiff(Day, A.Date, StartDate) <= 0 keeps schemes dated on or after StartDate,
                // and the EndDate test keeps those on or before EndDate.
                if (utils.IsDateTime(StartDate))
                    sql = sql + " AND DateDiff(Day, A.Date, '" + StartDate + "') <= 0 ";

                if (utils.IsDateTime(EndDate))
                    sql = sql + " AND DateDiff(Day, '" + EndDate + "', A.Date) <= 0 ";

                if (IsAct != -1)
                    sql = sql + " AND A.IsAct = " + IsAct.ToString() + " ";

                // Because the group filter sits in the join condition, only that group's rows
                // join. A matching scheme's UserGroupList then shows just that group's name.
                if (UserGroupID != -1) {
                    sql = sql.Replace("{B.UserGroupID}", " AND B.UserGroupID = " + UserGroupID.ToString() + " ");
                    sql = sql.Replace("{C.ID}", " AND B.UserGroupID = " + UserGroupID.ToString() + " ");
                }
                else {
                    sql = sql.Replace("{B.UserGroupID}", "");
                    sql = sql.Replace("{C.ID}", "");
                }

                // Sorting by A.ID places all rows of one scheme next to each other, which the
                // merge loop below depends on.
                sql = sql + " ORDER BY A.ID DESC ";

                dt = DbHelper.ExecuteDataTable(sql);


                // Walks upward, folding each row into the one above when the IDs match and then
                // removing it. Going bottom-up keeps unvisited indexes valid. Example:
                // (5,"VIP"),(5,"Gold"),(4,"VIP") becomes (5,"VIP,Gold"),(4,"VIP").
                for (int i = dt.Rows.Count - 1; i > 0; i--) {
                    if (dt.Rows[i]["ID"].ToString() == dt.Rows[i - 1]["ID"].ToString()) {
                        // Blank names are skipped, and a comma is added only when the row above
                        // already has text.
                        if (dt.Rows[i]["UserGroupList"].ToString().Trim() != "") {
                            if (dt.Rows[i - 1]["UserGroupList"].ToString().Trim() != "") {
                                dt.Rows[i - 1]["UserGroupList"] += ",";
                            }

                            dt.Rows[i - 1]["UserGroupList"] += dt.Rows[i]["UserGroupList"].ToString().Trim();
                        }

                        dt.Rows.RemoveAt(i);
                    }
                }
            }
            catch {
            }

            // If the loop throws partway, the table is returned partly merged.
            return dt;
        }


        // 方案明细
        public virtual DataTable GetWholeSaleProject(string id) {
            // ID is cast to text and a blank _OP column is added so the grid can be edited, tagged
            // and passed back to UpdateWholeSaleCondition. Rows left untagged produce no
            // statement.
            string sql = "SELECT CONVERT(varchar(20), ID) AS ID, " +
                            "       WholeSaleID, " +
                            "       Price, " + 
                            "       Count, " +
                            "       Discount, " +
                            "       '' AS _OP " +
                            "  FROM Web_WholeSaleProject " +
                            " WHERE WholeSaleID = " + id;

            return DbHelper.ExecuteDataTable(sql);
        }


        // 方案会员组
        public virtual DataTable Get_WholeSaleUserGroup(string id) {
            // id is placed after -1 inside the IN list, so a comma-separated set of scheme IDs can
            // be given. A group shared by several of them appears once per scheme.
            string sql = "SELECT B.* " +
                            "  FROM Web_WholeSaleUserGroup A " +
                            " INNER JOIN Web_UserGroup B ON A.UserGroupID = B.ID " +
                            "WHERE A.WholeSaleID IN (-1, " + id + ") ";
            return DbHelper.ExecuteDataTable(sql);
        }

        // 方案商品
        public virtual DataTable Get_WholeSaleProduct(string id) {
            // id is spliced in unquoted, so it must be numeric text.
            string sql = "SELECT * FROM Web_WholeSaleProduct " +
                            " WHERE WholeSaleID = " + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        // 批发方案－增加
        public virtual int InsertWholeSale(WholeSale src, DataTable dt, string UserGroup, string ProductId) {
            // Returns 0 if the insert affects no rows or anything throws, otherwise
            // UpdateWholeSaleCondition's -1 or 0.
            string sql = "";
            string id = "";

            try {
                sql = "INSERT INTO Web_WholeSale " +
                        "(  [Name],  [Description],  IsSingle,  IsAct  ) VALUES (  '" +
                        utils.CheckStr(src.Name) + "',  '" +
                        utils.CheckStr(src.Description) + "',   " +
                        src.IsSingle + ",   " +
                        src.IsAct + "  ) ";

                if (DbHelper.ExecuteNonQuery(sql) <= 0)
                    throw new Exception("插入失败!");

                // The new scheme's key is taken as the current maximum ID of Web_WholeSale, read
                // right after the insert.
                id = DbHelper.GetMaxID("ID", "Web_WholeSale").ToString();

                return UpdateWholeSaleCondition(id, dt, UserGroup, ProductId);
            }
            catch {
                return 0;
            }
        }


        // 更新批发方案
        public virtual int UpdateWholeSale(WholeSale src, DataTable dt, string UserGroup, string ProductId, string id) {
            // As in UpdateGroupBuy, matching zero rows is not a failure; only a negative count
            // throws and becomes 0.
            string sql = "";

            try {
                sql = "UPDATE Web_WholeSale " +
                        "SET  [Name]        = '" + utils.CheckStr(src.Name) + "'," +
                        "  [Description] = '" + utils.CheckStr(src.Description) + "'," +
                        "  IsSingle      =  " + src.IsSingle + "," +
                        "  IsAct         =  " + src.IsAct + "  " +
                        "WHERE ID IN (" + id + ") ";

                if (DbHelper.ExecuteNonQuery(sql) < 0)
                    throw new Exception("更新失败!");

                return UpdateWholeSaleCondition(id, dt, UserGroup, ProductId);
            }
            catch {
                return 0;
            }
        }


        // 批发方案－方案明细 增删改
        private int UpdateWholeSaleCondition(string newid, DataTable dt, string UserGroup, string ProductId) {
            // Queues three groups of statements in order: tier rows by _OP, a full replacement of
            // the scheme's user groups, and a full replacement of its products. It then runs them
            // all in one ExcuteTransactionSql call and returns -1, or 0 if any step throws.
            string sql = "";
            string OP = "";
            string id = "";

            try {
                List<string> VecSql = new List<string>();

                try {
                    foreach (DataRow dr in dt.Rows) {
                        OP = dr["_OP"].ToString();
                        id = dr["ID"].ToString();
                        sql = "";

                        switch (OP) {
                            case "INS":
                                sql = " INSERT INTO Web_WholeSaleProject " +
                                        "        (  WholeSaleID, Price, [Count], Discount  ) VALUES (  " +
                                        newid + ", ";

                                // Price and Count may be DBNull and become SQL NULL, but DisCount
                                // must hold a number. Looking up "DisCount" finds the Discount
                                // column because DataRow name lookup falls back to a
                                // case-insensitive match.
                                if (dr["Price"] == System.DBNull.Value) {
                                    sql += " NULL, ";
                                }
                                else {
                                    sql += " " + Convert.ToDecimal(dr["Price"].ToString() )+ ", ";
                                }

                                if (dr["Count"] == System.DBNull.Value)
                                    sql += " NULL, ";
                                else
                                    sql += " " + Convert.ToInt32(dr["Count"].ToString()) + ", ";



                                sql += " " + Convert.ToDecimal(dr["DisCount"].ToString()) + " ";

                                sql += " ) ";
                               
                                break;

                            case "UPD":
                                sql = " UPDATE Web_WholeSaleProject SET ";

                                // An update writes all three values on each call, so a DBNull cell
                                // clears that column.
                                if (dr["Price"] == System.DBNull.Value) {
                                    sql += " Price = NULL, ";
                                }
                                else {
                                    sql += " Price = " + Convert.ToDecimal(dr["Price"].ToString()) + ", ";
                                }

                                if (dr["Count"] == System.DBNull.Value)
                                    sql += " [Count] = NULL, ";
                                else
                                    sql += " [Count] = " + Convert.ToInt32(dr["Count"].ToString()) + ", ";

                                sql += "  DisCount    = " + Convert.ToDecimal(dr["DisCount"].ToString()) + " ";
                                sql += " WHERE ID = " + Convert.ToInt32(dr["ID"].ToString()) + " ";

                                break;

                            case "DEL":
                                sql = " DELETE FROM Web_WholeSaleProject " +
                                        " WHERE ID = " + Convert.ToInt32(dr["ID"].ToString());
                                break;
                        }

                        if (sql != "")
                            VecSql.Add(sql);
                    }
                }
                catch {
                    return 0;
                }

                try {
                    // The delete always runs. With an empty UserGroup the scheme ends up with no
                    // groups, and GetWholeSaleSearch's inner join then no longer returns it.
                    sql = "DELETE FROM Web_WholeSaleUserGroup " +
                            " WHERE WholeSaleID = " + newid + " ";

                    VecSql.Add(sql);

                    if (UserGroup.Length > 0) {
                        // Selecting from Web_UserGroup means an ID that matches no group inserts
                        // nothing rather than failing.
                        sql = " INSERT INTO Web_WholeSaleUserGroup " +
                                "       (WholeSaleID, UserGroupID) " +
                                " SELECT " + newid + " AS WholeSaleID, " +
                                "        ID AS UserGroupID " +
                                "   FROM Web_UserGroup " +
                                "  WHERE ID IN (" + utils.CheckStr(UserGroup) + ") ";

                        VecSql.Add(sql);
                    }
                }
                catch {
                    return 0;
                }

                try {
                    // Products are replaced the same way. An empty ProductId leaves the scheme
                    // with no products.
                    sql = "DELETE FROM Web_WholeSaleProduct " +
                            " WHERE WholeSaleID = " + newid + " ";

                    VecSql.Add(sql);

                    if (ProductId.Length > 0) {
                        sql = " INSERT INTO Web_WholeSaleProduct " +
                               "       (WholeSaleID, ProductID) " +
                               " SELECT " + newid + " AS WholeSaleID, " +
                               "        ID AS ProductID " +
                               "   FROM Web_Product " +
                               "  WHERE ID IN (" + utils.CheckStr(ProductId) + ") ";

                        VecSql.Add(sql);
                    }
                }
                catch {
                    return 0;
                }

                // All queued statements run here in the order they were added.
                DbHelper.ExcuteTransactionSql(VecSql);

                return -1;
            }
            catch {
                return 0;
            }
        }

        #endregion


        #region Unit
        public virtual DataTable GetUnit()
        {
            // Newest units first, by descending id.
            string sql = "select * from web_unit order by id desc";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据单位名称搜索单位
        /// </summary>
        /// <param name="txtName">单位名称</param>
        public virtual DataTable GetUnitSearch(string txtName)
        { 
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// 根据ID查询单位
        /// </summary>
        public virtual DataTable GetUnitById(string id)
        {
            // id is spliced in unquoted, so it must be numeric text.
            string sql = "select * from web_unit where id=" + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 新增单位
        /// </summary>
        /// <param name="info">单位对象</param>
        public virtual int InsertUnit(Unit info)
        {
            // Returns the number of rows inserted.
            string sql = "INSERT INTO Web_Unit(" +
                "Name, Code)" +
                " VALUES ('" + info.Name + "','" + info.Code + "')";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 修改单位
        /// </summary>
        /// <param name="info">单位对象</param>
        /// <param name="id">单位ID</param>
        public virtual int EditUnit(Unit info, string id)
        {
            string sql = "UPDATE Web_Unit SET Name = '" + info.Name + "'," +
                "Code = '" + info.Code + "'" +
                " WHERE id = " + id;

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除单位
        /// </summary>
        /// <param name="ids">单位ID</param>
        public virtual int DeleteUnit(string ids)
        {
            // ids is a comma-separated list, and the result is the number of units deleted.
            string sql = "delete from web_unit where id in("+ids+")";

            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion
        #region Notice 公告

        //==================公告====Web_Notice=========
        /// <summary>
        /// 获取所有公告
        /// </summary>
        public virtual DataTable GetNoticeAll()
        {

            // Highest OrderID first.
            string sql = "SELECT * "
                + "FROM Web_Notice ORDER BY OrderID DESC";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据条件搜索公告
        /// </summary>
        public virtual DataTable GetNoticeSearch(string title, string author, string startdate, string endate)
        {
            // An empty string for any argument skips that filter.
            string sql = "SELECT * "
                + "FROM Web_Notice WHERE 1=1";

            if (title != "")
                sql += " AND title LIKE '%" + title + "%'";

            if (author != "")
                sql += " AND author LIKE '%" + author + "%'";

            // A start date keeps notices dated on or after it, and an end date keeps those on or
            // before it. Results here sort by ascending OrderID, unlike GetNoticeAll.
            if (startdate != "")
                sql += " AND DATEDIFF(d,date,'" + startdate + "') <= 0";

            if (endate != "")
                sql += " AND DATEDIFF(d,date,'" + endate + "') >= 0";

            sql += " ORDER BY OrderID";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据公告ID查询公告
        /// </summary>
        /// <param name="id">公告ID</param>
        public virtual DataTable GetNoticeById(string id)
        {
            string sql = "SELECT * FROM Web_Notice WHERE id = " + id;

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 记录点击数
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>成功更新的行数</returns>
        public virtual int RecordNoticeHits(string id)
        {
            // Returns 0 when no notice has that id.
            string sql = "UPDATE Web_Notice SET Hits = Hits + 1 WHERE ID = " + id;

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 新增公告
        /// </summary>
        /// <param name="info">公告对象</param>
        /// <returns>成功插入的行数</returns>
        public virtual int InsertNotice(NoticeInfo info)
        {
            // A new notice gets the highest existing OrderID plus one, or 1000 in an empty table.
            // Example: with a highest of 1005, the new notice gets 1006.
            string orderId = "1000";
            string sql_orderid = "SELECT TOP 1 orderid FROM Web_Notice ORDER BY orderid DESC";
            DataTable dt = DbHelper.ExecuteDataTable(sql_orderid);
            if (dt.Rows.Count != 0)
            {
                orderId = dt.Rows[0][0].ToString();
                orderId = (int.Parse(orderId) + 1).ToString();
            }
            string sql = "INSERT INTO Web_Notice ("
                + "Title, Content, Author ,OrderID"
                + ") VALUES ('"
                + info.Title + "','"
                + info.Content + "','"
                + info.Author + "','"
                + orderId + "'"
                + ")";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 修改公告
        /// </summary>
        /// <param name="id">公告ID</param>
        /// <param name="info">公告对象</param>
        /// <returns>成功修改的行数</returns>
        public virtual int UpdateNotice(string id, NoticeInfo info)
        {
            // Unlike InsertNotice, this also writes Date from info.Date.
            string sql = "UPDATE Web_Notice SET "
                + "Title = '" + info.Title + "', "
                + "Content = '" + info.Content + "', "
                + "Author = '" + info.Author + "', "
                + "Date = '" + info.Date + "'"
                + " WHERE id = " + id;

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 移动公告表数据
        /// </summary>
        public virtual int MoveNotice(string id, string direction)
        {
            // The table name tells MoveData which table to reorder.
            return MoveData(id, direction, "Web_Notice");
        }

        /// <summary>
        /// 删除公告
        /// </summary>
        /// <param name="ids">公告ID</param>
        /// <returns>成功删除的行数</returns>
        public virtual int DeleteNotice(string ids)
        {
            // ids is a comma-separated list.
            string sql = "DELETE FROM Web_Notice WHERE id IN (" + ids + ")";

            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion

        #region Area 地区

        /// <summary>
        /// 查询所有地区
        /// </summary>
        public virtual DataTable GetAreaAll()
        {
            string sql = "SELECT * FROM Web_Area";

            return DbHelper.ExecuteDataTable(sql);
        }


        /// <summary>
        /// level is spliced in unquoted, so it must be numeric text.
        /// </summary>
        public virtual DataTable GetAreaByLevel(string level)
        {
            string sql = "SELECT * FROM Web_Area WHERE [Level] = " + level;

            return DbHelper.ExecuteDataTable(sql);
        }


        /// <summary>
        /// The argument is compared with HeadID, so this returns the direct children of the given
        /// area.
        /// </summary>
        public virtual DataTable GetAreaByHeadID(string level)
        {
            string sql = "SELECT * FROM Web_Area WHERE HeadID = " + level;

            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable GetAreaByID(int id)
        {
            string sql = "SELECT * FROM Web_Area WHERE ID = " + id;

            return DbHelper.ExecuteDataTable(sql);
        }


        /// <summary>
        /// The -999 seed keeps the IN list from being empty. Example: [" 1", "2 "] gives
        /// "-999,1,2".
        /// </summary>
        public virtual DataTable GetAreaByHeadIDs(List<string> headids)
        {
            string _headids = "-999";

            foreach (string s in headids)
            {
                _headids += "," + s.Trim();
            }

            string sql = "SELECT * FROM Web_Area WHERE HeadID In (" + _headids + ")";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 新增地区
        /// </summary>
        public virtual int InsertArea(Area info)
        {
            // HeadID and Level are written as quoted strings, which SQL Server converts to the
            // column types.
            string sql = "INSERT INTO Web_Area ("
                + "Name, HeadID, [Level] "
                + ") VALUES ('"
                + info.Name + "','"
                + info.HeadID + "','"
                + info.Level + "')";

            // Only the insert's count is returned; the Family update's result is ignored. Example:
            // a child of area 3 whose Family is ",1," gets ",1,3,".
            int rows = DbHelper.ExecuteNonQuery(sql);
            // Family：上级的 Family 加上级 ID，顶级为 ","
            DbHelper.ExecuteNonQuery("UPDATE Web_Area SET Family = ISNULL((SELECT P.Family + CAST(P.ID AS nvarchar(20)) + ',' FROM Web_Area P WHERE P.ID = Web_Area.HeadID), ',') WHERE Family IS NULL");
            return rows;
        }

        /// <summary>
        /// 修改地区
        /// </summary>
        public virtual int UpdateArea(string id, string Name)
        {
            // Only the name changes; HeadID, Level and Family stay as they were.
            string sql = "UPDATE Web_Area SET Name = '" + Name + "' WHERE id = " + id;

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除地区
        /// </summary>
        public virtual int DeleteArea(string ids)
        {
            // ids is a comma-separated list.
            string sql = "DELETE FROM Web_Area WHERE id IN (" + ids + ")";

            return DbHelper.ExecuteNonQuery(sql);
        }


        #endregion

        #region 系统_网站基本配置

        /// <summary>
        /// 获取网站基本配置
        /// </summary>
        public virtual DataTable GetBaseConfig()
        {
            // Returns every row of Web_BaseConfig.
            string sql = "SELECT * FROM Web_BaseConfig";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 更新网站基本配置
        /// </summary>
        public virtual int UpdateBaseConfig(BaseConfig info)
        {
            return 1;
        }

        #endregion

        #region 系统_管理员配送方式配置

        /// <summary>
        /// 获取所有配送方式
        /// </summary>
        public virtual DataTable GetDeliveryAll()
        {
            // Returns every delivery method, active or not.
            string sql = "SELECT * FROM Web_Delivery";

            return DbHelper.ExecuteDataTable(sql);
        }


        /// <summary>
        /// DllName is the text key used to look up a single delivery method.
        /// </summary>
        public virtual DataTable GetDeliveryByDllName(string DllName)
        {
            string sql = "SELECT * FROM Web_Delivery WHERE DllName = '" + DllName + "'";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 新增配送方式
        /// </summary>
        /// <param name="info">配送方式对象</param>
        public virtual int InsertDelivery(Delivery info)
        {
            // Every value, including Freight, IsCOD and IsACT, is written as a quoted string.
            string sql = "INSERT INTO Web_Delivery "
                + "(DllName, Name, Description, Freight, IsCOD, IsACT, Version, Author,Expand) "
                + "VALUES ('"
                + info.DllName + "','"
                + info.Name + "','"
                + info.Description + "','"
                + info.Freight + "','"
                + info.IsCOD + "','"
                + info.IsACT + "','"
                + info.Version + "','"
                + info.Author + "','"
                + info.Expand + "')";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 修改配送方式
        /// </summary>
        /// <param name="DllName">dll名</param>
        /// <param name="info">配送方式对象</param>
        public virtual int UpdateDelivery(string DllName, Delivery info)
        {
            // DllName, Version, Author and IsACT are left as they were. IsCOD is written unquoted.
            string sql = "UPDATE Web_Delivery SET Name = '" + info.Name + "',"
                + "Description = '" + info.Description + "',"
                + "Freight = '" + info.Freight + "',"
                + "Expand = '" + info.Expand + "',"
                + "IsCOD = " + info.IsCOD + " WHERE DllName = '"
                + DllName + "'";

            return DbHelper.ExecuteNonQuery(sql);
        }


        #endregion


    }
}
