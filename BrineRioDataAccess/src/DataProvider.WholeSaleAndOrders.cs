/*
 * Reads and writes the shop's group-buy closing, wholesale schemes, orders and cart lines by
 * building SQL text and running it through DbHelper or a DBTran transaction. Closing a group buy,
 * in SetGroupBuyEnding, turns each buyer log row into an order plus one order-product line inside
 * one transaction. Wholesale saves insert or update the scheme header first, then hand the rule,
 * user-group and product changes to UpdateWholeSaleCondition, which sends them as one batch. Cart
 * edits change Web_OrderProduct rows and then call UpdateOrderPrice on the same transaction, so
 * line totals and the order price commit or roll back together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;

using BrineRio.Config;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Data;
// 微软企业库
using Microsoft.Practices.EnterpriseLibrary.Data;
namespace BrineRio.Data.Access
{
	public partial class DataProvider : IDataProvider
	{
        #region 团购逻辑 流程
        /// <summary>
        /// Closes group buy id and creates the buyers' orders; returns the number of orders
        /// created, 0 when nothing was closed, or -1 after a rollback on any exception.
        /// </summary>
        public int SetGroupBuyEnding(string id)
        {
            int RetVal = 0;//大于0成功

            string SQL = "";
            string MemberID = "";
            DBTran dbt = null;

            int MinCount = 0;
            int Count = 0;
            string OrderNumber = "";

            decimal UnitPrice = 0;
            decimal OrderPrice = 0;
            decimal TotalPrice = 0;

            DataTable dtGroupBuy = null;            
            DataTable dtMinCount = null;

            DataTable dtBuys = null;
            DataTable dtPrice = null;
            DataTable dtProduct = null;

            try
            {
                dbt = new DBTran();
                dbt.BeginTran();

                // Parsing to long makes a non-numeric id throw, which lands in the catch and
                // returns -1; the parsed value is what every later query embeds.
                id = long.Parse(id.Trim()).ToString();
                
                //1,更新团购，设置成结束
                SQL = "UPDATE Web_GroupBuy SET EndDate = NOW(), IsOrder = 1 WHERE IsOrder = 0 AND ID = " + id;
                // The IsOrder = 0 guard lets a group buy close only once: a second call matches no
                // row, skips the whole block, commits nothing and returns 0.
                RetVal = dbt.ExecSql(SQL);

                if (RetVal > 0)//成功关闭一个团购活动
                {
                    // RetVal is reset here so that from now on it counts the orders created rather
                    // than the rows updated.
                    RetVal = 0;

                    //读取团购表（先读取，最下面读产品表的时候再访问同一行效率会更好）
                    SQL = "SELECT * FROM Web_GroupBuy WHERE ID = " + id;
                    // The group-buy row supplies the fallback Price, the ProductID and the Score
                    // used for every buyer below.
                    dtGroupBuy = dbt.GetTable(SQL);

                    //2,遍历团购人，更新团购单
                    SQL = "SELECT * FROM Web_GroupBuyLog WHERE GroupBuyID = " + id;
                    dtBuys = dbt.GetTable(SQL);

                    //数量Count
                    Count = 0;
                    // Count becomes the total quantity across all buyers; the price lookup below
                    // uses each buyer's own Count instead.
                    foreach (DataRow rowBuys in dtBuys.Rows)
                    {
                        Count += Convert.ToInt32(rowBuys["Count"]);
                    }
                    //读取方案数量下限
                    SQL = "SELECT Min([Count]) AS MinCount FROM Web_GroupBuyCondition WHERE GroupBuyID = " + id;
                    dtMinCount = dbt.GetTable(SQL);
                    MinCount = Convert.ToInt32(dtMinCount.Rows[0]["MinCount"]);

                    //商品在此团购下的价格（根据数量）遍历
                    foreach (DataRow rowBuys in dtBuys.Rows)
                    {
                        //!团购下的购物车商品的价格
                        SQL = "SELECT Top 1 * FROM Web_GroupBuyCondition " +
                            " WHERE GroupBuyID = " + id +
                            "   AND [Count] <= " + rowBuys["Count"] +
                            " ORDER BY [Count] DESC";
                        // Picks the highest tier whose Count the buyer's own quantity reaches.
                        // With tiers 1→100, 5→90 and 10→80, a buyer with Count 7 gets the 5 tier
                        // and pays 90.
                        dtPrice = dbt.GetTable(SQL);

                        //最终达成的价格（不合团购要求或异常则使用原价）
                        if (dtPrice.Rows.Count == 0)
                        {
                            // No tier is low enough for this buyer's quantity, so the buyer pays
                            // the group buy's own Price.
                            UnitPrice = Convert.ToDecimal(dtGroupBuy.Rows[0]["Price"]);
                        }
                        else
                        {
                            UnitPrice = Convert.ToDecimal(dtPrice.Rows[0]["Price"]);
                        }

                        //支付类型
                        DataTable dtPayment = PaymentByName(rowBuys["Payment"].ToString());
                        // If PaymentByName returns no rows, Rows[0] throws here and the whole
                        // closing is rolled back.
                        if (dtPayment.Rows[0]["DLLName"].ToString() != "")
                        {
                            // The log row's Payment is overwritten in memory only, so the order
                            // below stores the DLLName rather than the payment name.
                            rowBuys["Payment"] = dtPayment.Rows[0]["DLLName"].ToString();
                        }

                        // Example: Count 3 at UnitPrice 90 gives OrderPrice 270; a Fee of 10 then
                        // gives TotalPrice 280.
                        OrderPrice = Convert.ToInt32(rowBuys["Count"]) * UnitPrice;//最终此产品价格
                        // Fee passes through Convert.ToInt32, so a fractional fee is rounded to a
                        // whole number before it is added.
                        TotalPrice = OrderPrice + Convert.ToInt32(rowBuys["Fee"]);//含运费订单价

                        #region 订单编号

                        OrderNumber = "";
                        // The order number is 18 characters: 10 digits of the current time, 4
                        // random digits, then a 4-digit daily counter.
                        OrderNumber = DateTime.Now.ToString("yyMMddHHmm");
                        Random rdn = new Random((int)DateTime.Now.Ticks);
                        OrderNumber += rdn.Next(0, 9999).ToString().PadLeft(4, '0');
                        rdn = null;

                        // Takes the largest last-4-digit suffix among today's orders, with 0 when
                        // there are none, so a highest suffix of 0041 yields a counter of 0042.
                        SQL = "SELECT IIF(ISNULL(MAX(RIGHT([Number], 4))), 0,MAX(RIGHT([Number], 4))) AS Num FROM Web_Order WHERE DATEDIFF('d',NOW(),Date) = 0 ";
                        DataTable dt1 = dbt.GetTable(SQL);
                        MemberID = dt1.Rows[0]["Num"].ToString();
                        // MemberID here holds that suffix text, so it must parse as an int or the
                        // closing rolls back.
                        OrderNumber += (int.Parse(MemberID) + 1).ToString().PadLeft(4, '0');
                        #endregion

                        //3,生成此人团购单
                        SQL = " INSERT INTO Web_Order (" +
                            "  [Number]          " +
                            ", UserName        " +
                            ", SendName        " +
                            ", SendTel         " +
                            ", SendMobile      " +
                            ", SendEmail       " +
                            ", ReceiveName     " +
                            ", ReceiveTel      " +
                            ", ReceivePostCode " +
                            ", ReceiveAddress  " +
                            ", ReceiveDate     " +
                            ", ReceiveSex      " +
                            ", Payment         " +
                            ", Delivery        " +
                            ", Fee             " +
                            ", [Price]           " +
                            ", [Date]            " +
                            ", GroupBuyID      " +
                            ", OriginalPrice   " +
                            ", NewProductPrice " +
                            ", OldProductPrice " +
                            ", IsOut             " +
                            ") VALUES (" +
                            " '" + OrderNumber + "' " +
                            ", '" + utils.CheckStr(rowBuys["UserName"].ToString()) + "'" +
                            ", '" + utils.CheckStr(rowBuys["SendName"].ToString()) + "'" +
                            ", '" + utils.CheckStr(rowBuys["SendTel"].ToString()) + "' " +
                            ", '" + utils.CheckStr(rowBuys["SendMobile"].ToString()) + "'" +
                            ", '" + utils.CheckStr(rowBuys["SendEmail"].ToString()) + "' " +
                            ", '" + utils.CheckStr(rowBuys["ReceiveName"].ToString()) + "'" +
                            ", '" + utils.CheckStr(rowBuys["ReceiveTel"].ToString()) + "'" +
                            ", '" + utils.CheckStr(rowBuys["ReceivePostCode"].ToString()) + "'" +
                            ", '" + utils.CheckStr(rowBuys["ReceiveAddress"].ToString()) + "'" +
                            ", '" + utils.CheckStr(rowBuys["ReceiveDate"].ToString()) + "'" +
                            ", '" + utils.CheckStr(rowBuys["ReceiveSex"].ToString()) + "'" +
                            ", '" + utils.CheckStr(rowBuys["Payment"].ToString()) + "'" +
                            ", '" + utils.CheckStr(rowBuys["Delivery"].ToString()) + "'" +
                            ",  " + rowBuys["Fee"] + "  " +
                            ",  " + TotalPrice.ToString() + "  " +
                            ",  NOW()                                 " +
                            ",  " + id + "                                " +
                            ",  " + TotalPrice.ToString() + "  " +
                            ",  " + OrderPrice.ToString() + "  " +
                            ",  " + OrderPrice.ToString() + "  " +
                            ",  0 " +
                            ") ";
                        // Price and OriginalPrice both receive TotalPrice, which includes the fee.
                        // NewProductPrice and OldProductPrice both receive OrderPrice, which does
                        // not. IsOut starts at 0.
                        dbt.ExecSql(SQL);

                        //4,生成此人团购单配套产品
                        //读取产品表
                        SQL = "SELECT * FROM Web_Product WHERE [ID] = " + dtGroupBuy.Rows[0]["ProductID"];
                        // The same product row is read again for every buyer, because it comes
                        // from the single group-buy row.
                        dtProduct = dbt.GetTable(SQL);

                        // OrderPrice on the line is the per-unit tier price, not the line total,
                        // and the line's Count is the buyer's quantity.
                        SQL = " INSERT INTO Web_OrderProduct (" +
                            "  OrderNumber      " +//1
                            ", ProductID        " +//2
                            ", UserName         " +//3
                            ", CategoryID       " +//4
                            ", [Number]           " +//5
                            ", [Count]          " +//6
                            ", [Name]           " +//7
                            ", MarketPrice      " +//8
                            ", MemberPrice      " +//9
                            ", OrderPrice       " +//10
                            ", [Score]            " +//11
                            ", Weight           " +//12
                            ", IsEntity         " +//13
                            ", GroupBuyID       " +//14
                            ", Src              " +//15
                            ", [Date]                " +//16
                            ") VALUES (" +
                            " '" + OrderNumber + "' " +
                            ",  " + dtProduct.Rows[0]["ID"] + "  " +
                            ", '" + utils.CheckStr(rowBuys["UserName"].ToString()) + "' " +
                            ",  " + dtProduct.Rows[0]["CategoryID"] + "  " +
                            ", '" + utils.CheckStr(dtProduct.Rows[0]["Number"].ToString()) + "' " +
                            ",  " + rowBuys["Count"] + "                      " +
                            ", '" + utils.CheckStr(dtProduct.Rows[0]["Name"].ToString()) + "'   " +
                            ",  " + dtProduct.Rows[0]["MarketPrice"] + "  " +
                            ",  " + dtProduct.Rows[0]["MemberPrice"] + "  " +
                            ",  " + UnitPrice + "                    " +
                            ",  " + dtGroupBuy.Rows[0]["Score"] + "    " +
                            ",  " + dtProduct.Rows[0]["Weight"] + "    " +
                            ",  " + (dtProduct.Rows[0]["IsVirtual"].ToString() == "1" ? "0" : "1") + " " +
                            ", '" + id + "'  " +
                            ", '" + utils.CheckStr(dtProduct.Rows[0]["SrcDetail"].ToString()) + "'  " +
                            ",  NOW() " +
                            ") ";
                        // IsEntity above is 0 when the product's IsVirtual is "1" and 1 otherwise.
                        dbt.ExecSql(SQL);

                        // Only orders that reach this point are counted; a failure in any buyer
                        // throws, rolls back every order and returns -1.
                        RetVal++;
                    }
                }


                // Commit also runs when the UPDATE matched nothing; in that case there is nothing
                // to keep.
                dbt.Commit();
            }
            catch
            {
                // This covers a bad id, a missing condition, product or payment row, and any SQL
                // failure alike.
                RetVal = -1;
                dbt.RollBack();
            }
            finally
            {
                dtMinCount = null;
                dtGroupBuy = null;
                dbt = null;
                GC.Collect();
            }

            return RetVal;
        }
        #endregion

        #region WholeSale类
        /// <summary>
		/// 获取所有批发方案，可按条件筛选
		/// </summary>
		/// <param name="IsAct">1，立即生成活动，0不生成</param>
		/// <returns>DataTable</returns>
        public DataTable GetWholeSaleSearch(long id, string Name, string Description,
            string StartDate, string EndDate, int IsAct, int UserGroupID)
		{
            // dt stays null if the query throws, because the empty catch below swallows the error;
            // callers then receive null.
            DataTable dt = null;

			try
			{
				string sSQL = "";
				// The {B.UserGroupID} and {C.ID} markers inside the join conditions are
				// placeholders that are replaced further down before the query runs.
				sSQL = "SELECT A.*, IIF(ISNULL(c.[Name]), '',c.[Name]) AS " + utils.CheckStr("UserGroupList") + " " +
                    " FROM ((Web_WholeSale A " +
                    "  INNER JOIN Web_WholeSaleUserGroup B ON A.ID = B.WholeSaleID {B.UserGroupID}) " +
                    "  INNER JOIN Web_UserGroup C ON B.UserGroupID = C.ID {C.ID}) " +
                    " WHERE 1=1 ";
                //按条件查询，无条件返回ALL
                if (id != -1)
                {
                    // Passing -1, an empty string, a non-date or -1 for any filter skips that
                    // filter, so calling with no real filters returns every scheme.
                    sSQL += " AND A.ID = " + id + " ";
                }
                if (Name.Length > 0)
                {
                    sSQL += " AND A.[Name] LIKE '%" + utils.CheckStr(Name) + "%' ";
                }
                if (Description.Length > 0)
                {
                    sSQL += " AND A.[Description] LIKE '%" + utils.CheckStr(Description) + "%' ";
                }
                if (utils.IsDateTime(StartDate))
                {
                    // DateDiff('d', A.Date, StartDate) <= 0 keeps schemes dated on or after
                    // StartDate's day.
                    sSQL += " AND DateDiff('d', A.Date, '" + StartDate + "') <= 0 ";
                }
                if (utils.IsDateTime(EndDate))
                {
                    // DateDiff('d', EndDate, A.Date) <= 0 keeps schemes dated on or before
                    // EndDate's day.
                    sSQL += " AND DateDiff('d', '" + EndDate + "', A.Date) <= 0 ";
                }
                if (IsAct != -1)
                {
                    sSQL += " AND A.IsAct = " + IsAct + " ";
                }
                if (UserGroupID != -1)
                {
                    // With a group id, both join conditions get the same B.UserGroupID test, so
                    // only links to that group survive. UserGroupList then shows just that group,
                    // not every group on the scheme.
                    sSQL = sSQL.Replace("{B.UserGroupID}", " AND B.UserGroupID = " + UserGroupID + " ");
                    sSQL = sSQL.Replace("{C.ID}", " AND B.UserGroupID = " + UserGroupID + " ");
                }
                else
                {
                    // Without a group filter, the markers are removed so the joins keep every
                    // group link.
                    sSQL = sSQL.Replace("{B.UserGroupID}", "");
                    sSQL = sSQL.Replace("{C.ID}", "");
                }
                sSQL += " ORDER BY A.ID DESC ";

				// Each scheme comes back once per linked user group, and a scheme with no group
				// link does not appear at all because both joins are inner.
				dt = DbHelper.ExecuteDataTable(sSQL);

                //重构会员列表，让显示一个批发方案一行
                //1个批发方案可适用多个会员组，所以出现多行数据，合在一行
                for (int i = dt.Rows.Count - 1; i > 0; i--)//后往前遍历
                {
                    // ORDER BY A.ID puts a scheme's rows next to each other. Walking from the end
                    // folds row i into row i-1, so rows A, B, C for one ID become a single row
                    // listing A,B,C.
                    if (dt.Rows[i]["ID"].ToString() == dt.Rows[i - 1]["ID"].ToString())
                    {
                        if (dt.Rows[i]["UserGroupList"].ToString().Trim() != "")
                        {
                            if (dt.Rows[i - 1]["UserGroupList"].ToString().Trim() != "")
                            {
                                dt.Rows[i - 1]["UserGroupList"] = dt.Rows[i - 1]["UserGroupList"] + ",";
                            }
                            dt.Rows[i - 1]["UserGroupList"] = dt.Rows[i - 1]["UserGroupList"] + dt.Rows[i]["UserGroupList"].ToString().Trim();
                        }
                        // Removing row i during a backward walk leaves the indexes still to be
                        // visited unchanged.
                        dt.Rows.RemoveAt(i);
                    }
                }
			}
			catch{}
			return dt;
		}

        /// <summary>
        /// 获取批发规则（根据WholeSaleID，即批发方案的ID）
        /// </summary>
        /// <param name="id">批发方案的ID</param>
        /// <returns>DataTable</returns>
        public DataTable GetWholeSaleProject(string id)
        {
            // Returns ID as text and adds an empty _OP column, the column UpdateWholeSaleCondition
            // switches on to decide whether a row is inserted, updated or deleted.
            string SQL = "SELECT CONVERT(varchar(20), [ID]) AS [ID], " +
                "       WholeSaleID, " +
                "       [Price], " +
                "       [Count], " +
                "       Discount, " +
                "       '' AS _OP " +
                "  FROM Web_WholeSaleProject " +
                " WHERE WholeSaleID = " + long.Parse(id.Trim()).ToString();

            return DbHelper.ExecuteDataTable(SQL);
        }

        /// <summary>
        /// 获取批发方案的适用会员组
        /// </summary>
        /// <param name="id">批发方案的ID，全部则为“-1”</param>
        /// <returns>DataTable</returns>
        public DataTable Get_WholeSaleUserGroup(string id)
        {
            // -1 is always part of the IN list, so groups linked under WholeSaleID -1 come back
            // with whatever ids are passed in.
            string SQL = "SELECT B.*   " +
                " FROM (Web_WholeSaleUserGroup A " +
                " INNER JOIN Web_UserGroup B ON A.UserGroupID = B.ID) " +
                "WHERE A.WholeSaleID IN (-1, " + ToSqlIdList(id) + ") ";

            return DbHelper.ExecuteDataTable(SQL);
        }

        /// <summary>
        /// 获取批发方案的适用产品
        /// </summary>
        /// <param name="id">批发方案的ID</param>
        /// <returns>DataTable</returns>
        public DataTable Get_WholeSaleProduct(string id)
        {
            // id is parsed as a long, so a non-numeric or multi-id value throws out of this
            // method.
            string SQL = "SELECT * " +
                " FROM Web_WholeSaleProduct " +
                " WHERE WholeSaleID = " + long.Parse(id.Trim()).ToString();

            return DbHelper.ExecuteDataTable(SQL);
        }



        /// <summary>
        /// 批发方案，插入功能
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dt"></param>
        /// <param name="UserGroup"></param>
        /// <param name="ProductId"></param>
        /// <returns></returns>
        public int InsertWholeSale(WholeSale src, DataTable dt, string UserGroup, string ProductId)
        {
            string SQL = "";
            string id = "";

            try
            {
                //先插入总表
                SQL = "INSERT INTO Web_WholeSale (" +
                    "  [Name]," +
                    "  [Description]," +
                    "  IsSingle," +
                    "  IsAct " +
                    ") VALUES (" +
                    "  '" + utils.CheckStr(src.Name) + "'," +
                    "  '" + utils.CheckStr(src.Description) + "'," +
                    "   " + src.IsSingle + "," +
                    "   " + src.IsAct + " " +
                    "  ) ";
                // Zero affected rows is treated as a failure and turned into the 0 return.
                if (DbHelper.ExecuteNonQuery(SQL) <= 0) throw new Exception("插入失败!");

                // The highest ID in Web_WholeSale is taken as the new scheme's ID and used for
                // every rule, group and product link.
                id = DbHelper.GetMaxID("ID", "Web_WholeSale").ToString();

                return UpdateWholeSaleCondition(id, dt, UserGroup, ProductId);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 批发方案，修改功能
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dt"></param>
        /// <param name="UserGroup"></param>
        /// <param name="ProductId"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public int UpdateWholeSale(WholeSale src, DataTable dt, string UserGroup, string ProductId, string id)
        {
            string SQL = "";

            try
            {
                //先更新总表
                SQL = "UPDATE Web_WholeSale SET " +
                    "  [Name]        = '" + utils.CheckStr(src.Name) + "'," +
                    "  [Description] = '" + utils.CheckStr(src.Description) + "'," +
                    "  IsSingle      =  " + src.IsSingle + "," +
                    "  IsAct         =  " + src.IsAct + "  " +
                    "  WHERE ID IN (" + ToSqlIdList(id) + ") ";
                // Only a negative count fails here, so an update that matched no row still goes on
                // to rewrite the conditions.
                if (DbHelper.ExecuteNonQuery(SQL) < 0) throw new Exception("更新失败!");

                return UpdateWholeSaleCondition(id, dt, UserGroup, ProductId);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Turns the edited rule table plus the group and product id lists into one statement list
        /// and submits it as a single batch. Returns -1 once submitted, or 0 if any step throws, in
        /// which case nothing from the list has been sent.
        /// </summary>
        private int UpdateWholeSaleCondition(string newid, DataTable dt, string UserGroup, string ProductId)
        {
            string SQL = "";
            string op = "";
            string rowId = "";

            try
            {
                // newid must be a single number, otherwise this throws and returns 0 before any
                // statement is built.
                newid = long.Parse(newid.Trim()).ToString();

                //批发规则集合
                List<string> arrSQL = new List<string>();
                //foreach生成SQL
                try
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        // Rows whose _OP is not INS, UPD or DEL, including the empty _OP given by
                        // GetWholeSaleProject, produce no statement and are left as they are.
                        op = row["_OP"].ToString();
                        rowId = row["ID"].ToString();
                        
                        SQL = "";

                        switch (op)
                        {
                            case "INS":
                                // New rules are bound to newid, while UPD and DEL below address
                                // rows by their own ID only.
                                SQL = " INSERT INTO Web_WholeSaleProject ( " +
                                        "        WholeSaleID, [Price], [Count], Discount" +
                                        "  ) VALUES ( " +
                                        "  " + newid + ", ";
                                // A DBNull Price or Count is written as SQL NULL; DisCount has no
                                // such check, so a null there throws and the whole save returns 0.
                                if (row["Price"] == System.DBNull.Value)
                                {
                                    SQL += " NULL, ";
                                }
                                else
                                {
                                    SQL += " " + Convert.ToDecimal(row["Price"].ToString()) + ", ";
                                }
                                if (row["Count"] == System.DBNull.Value) SQL += " NULL, ";
                                else SQL += " " + Convert.ToInt32(row["Count"].ToString()) + ", ";
                                SQL += " " + Convert.ToDecimal(row["DisCount"].ToString()) + " ";
                                SQL += " ) ";
                                break;
                            case "UPD":
                                SQL = " UPDATE Web_WholeSaleProject SET ";
                                if (row["Price"] == System.DBNull.Value)
                                {
                                    SQL += " Price = NULL, ";
                                }
                                else
                                {
                                    SQL += " [Price] = " + Convert.ToDecimal(row["Price"].ToString()) + ", ";
                                }
                                if (row["Count"] == System.DBNull.Value) SQL += " [Count] = NULL, ";
                                else SQL += " [Count] = " + Convert.ToInt32(row["Count"].ToString()) + ", ";
                                SQL += "  DisCount    = " + Convert.ToDecimal(row["DisCount"].ToString()) + " ";
                                SQL += " WHERE ID = " + Convert.ToInt32(row["ID"].ToString()) + " ";
                                break;
                            case "DEL":
                                SQL = " DELETE FROM Web_WholeSaleProject " +
                                    " WHERE [ID] = " + Convert.ToInt32(row["ID"].ToString());
                                break;
                        }
                        if (SQL != "") arrSQL.Add(SQL);
                    }
                }
                catch { return 0; }

                //会员组集合
                try
                {
                    // Group links are replaced rather than diffed: every existing link is deleted,
                    // then the listed groups are inserted, so an empty UserGroup clears all links.
                    SQL = "DELETE FROM Web_WholeSaleUserGroup " +
                        " WHERE WholeSaleID = " + newid + " ";
                    arrSQL.Add(SQL);

                    if (UserGroup.Length > 0)
                    {
                        // Selecting from Web_UserGroup inserts only ids that exist there; listed
                        // ids with no matching group are dropped silently.
                        SQL = " INSERT INTO Web_WholeSaleUserGroup " +
                                "       (WholeSaleID, UserGroupID) " +
                                " SELECT " + newid + " AS WholeSaleID , " +
                                "        [ID] AS UserGroupID " +
                                "   FROM Web_UserGroup " +
                                "  WHERE [ID] IN (" + ToSqlIdList(UserGroup) + ") ";
                        arrSQL.Add(SQL);
                    }
                }
                catch { return 0; }

                //产品集合
                try
                {
                    // Product links follow the same delete-then-insert rule, and an empty
                    // ProductId leaves the scheme with no products.
                    SQL = "DELETE FROM Web_WholeSaleProduct " +
                        " WHERE WholeSaleID = " + newid + " ";
                    arrSQL.Add(SQL);

                    if (ProductId.Length > 0)
                    {
                        // As with groups, only ids found in Web_Product are linked.
                        SQL = " INSERT INTO Web_WholeSaleProduct " +
                                "       (WholeSaleID, ProductID) " +
                                " SELECT " + newid + " AS WholeSaleID , " +
                                "        [ID] AS ProductID " +
                                "   FROM Web_Product " +
                                "  WHERE [ID] IN (" + ToSqlIdList(ProductId) + ") ";
                        arrSQL.Add(SQL);
                    }
                }
                catch { return 0; }

                //事务提交
                DbHelper.ExcuteTransactionSql(arrSQL);

                return -1;
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// Turns a comma-separated list into SQL string literals. Each item is trimmed, loses one
        /// leading and one trailing quote, has inner quotes doubled and is wrapped again, so "a1,
        /// 'b2', o'k" becomes 'a1','b2','o''k'.
        /// </summary>
        private static string ToSqlQuotedList(string values)
        {
            List<string> list = new List<string>();
            foreach (string item in values.Split(','))
            {
                string value = item.Trim();
                if (value.StartsWith("'")) value = value.Substring(1);
                if (value.EndsWith("'")) value = value.Substring(0, value.Length - 1);
                list.Add("'" + value.Replace("'", "''") + "'");
            }
            return string.Join(",", list.ToArray());
        }
		#endregion WholeSale结束

		#region Oreder类
		/// <summary>
		/// 获取所有订单
		/// </summary>
		/// <returns>DataTable</returns>
		public DataTable GetOrder()
		{
			// The inner join drops orders whose StatusID has no Web_OrderStatus row; the left join
			// keeps orders whose Delivery matches no Web_Delivery DllName, showing an empty
			// DelivertyName.
			string SQL = " SELECT A.*, " +
				" B.[Name] AS StateName, " +
                " IIF(ISNULL(C.[Name]), '',C.[Name]) AS DelivertyName " +
				" FROM (Web_Order A " +
				" INNER JOIN Web_OrderStatus B ON A.StatusID = B.ID) " +
                " LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName " +
				" ORDER BY date DESC";

			return this.Replace(DbHelper.ExecuteDataTable(SQL),"StateName","→","");
		}

		/// <summary>
		/// 清空购物车
		/// </summary>
		/// <returns></returns>
		public int ClearCart(string OrderNumber)
		{
			int RetVal = 0;
			string SQL = "";

			DBTran dbt = null;
			try
			{
                // GroupBuyID <= 0 keeps group-buy lines, so those stay in the cart and in the
                // recalculated price.
                SQL = "DELETE FROM Web_OrderProduct WHERE GroupBuyID <= 0 AND OrderNumber ='" + utils.CheckStr(OrderNumber) + "' ";
				dbt = new DBTran();
				dbt.BeginTran();
				RetVal = dbt.ExecSql(SQL);

				if(RetVal > 0)
				{
					// UpdateOrderPrice receives dbt so the new total commits or rolls back
					// together with the deletion.
					UpdateOrderPrice(OrderNumber,dbt);
				}

				dbt.Commit();
			}
			catch
			{
				RetVal = 0;
				dbt.RollBack();
			}
			return RetVal;
		}
		
		/// <summary>
		/// 删除购物车中一种商品
		/// </summary>
		/// <param name="OrderNumber"></param>
		/// <param name="ids"></param>
		/// <returns></returns>
		public int DeleteCartProduct(string OrderNumber,string ids)
		{
			int RetVal = 0;
			string SQL = "";

			DBTran dbt = null;
			try
			{
				dbt = new DBTran();
				dbt.BeginTran();

				SQL = "DELETE FROM Web_OrderProduct " +
					" WHERE OrderNumber ='" + utils.CheckStr(OrderNumber) + "' " +
					"   AND [ID] IN (" + ToSqlIdList(ids) + ") " +
                    "   AND GroupBuyID <= 0 ";

				RetVal = dbt.ExecSql(SQL);

				if(RetVal  > 0)
				{
					UpdateOrderPrice(OrderNumber,dbt);
				}
				
				dbt.Commit();
			}
			catch
			{
				RetVal = 0;
				dbt.RollBack();
			}
			return RetVal;
		}
		
		/// <summary>
		/// 更新购物车中商品数量
		/// </summary>
		/// <param name="ProductCounts"></param>
		/// <returns></returns>
		public int UpdateCartProduct(string OrderNumber,List<int> ProductCounts)
		{
			int RetVal = 0;
			string SQL = "";

			DBTran dbt = null;
			try
			{
				dbt = new DBTran();
				dbt.BeginTran();
				
				for(int i=0;i<ProductCounts.Count;i+=2)
				{
                    SQL = "UPDATE Web_OrderProduct SET " +
						"  [Count] = " + ProductCounts[i + 1] + "" +
						"  WHERE OrderNumber = '" + utils.CheckStr(OrderNumber) + "'" +
						"    AND [Count] <> " + ProductCounts[i + 1] + "" +
						"    AND ID = " + ProductCounts[i] + " ";
					RetVal += dbt.ExecSql(SQL);
				}
				if(RetVal > 0)
				{
					UpdateOrderPrice(OrderNumber,dbt);
				}

				dbt.Commit();
			}
			catch
			{
				RetVal = 0;
				dbt.RollBack();
			}
			return RetVal;
		}


		/// <summary>
		/// 获取订单
		/// </summary>
		/// <returns>DataTable</returns>
		public DataTable GetOrder(string Number, string UserName, string SendName, string ReceiveName, 
            string ReceivePostCode, string SendMobile, string ReceiveTel, string SendEmail, string PriceMin, 
            string PriceMax, string Delivery, string Payment, int StatusID, string Start, string End, string ReceiveAddress)
		{
            string SQL = " SELECT A.*, " +
                "B.[Name] AS StateName, " +
                "IIF(ISNULL(C.[Name]), '',C.[Name]) AS DelivertyName " +
                " FROM (Web_Order A " +
                " INNER JOIN Web_OrderStatus B ON A.StatusID = B.ID ) " +
                " LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName " +
				" WHERE 1 = 1";

			// An empty string skips its filter. UserName, Delivery, Payment and StatusID match
			// exactly; the other text fields match anywhere inside the column.
			if(Number.Length > 0)SQL += " AND A.[Number] LIKE '%" + utils.CheckStr(Number) + "%'";
			if(UserName.Length > 0) SQL += " AND A.UserName = '" + utils.CheckStr(UserName) + "'";
			if(SendName.Length > 0)SQL += " AND A.SendName LIKE '%" + utils.CheckStr(SendName) + "%'";
			if(ReceiveName.Length > 0)SQL += " AND A.ReceiveName LIKE '%" + utils.CheckStr(ReceiveName) + "%'";
			if(ReceivePostCode.Length > 0)SQL += " AND A.ReceivePostCode LIKE '%" + utils.CheckStr(ReceivePostCode) + "%'"; 
			if(SendMobile.Length > 0)SQL += " AND A.SendMobile LIKE '%" + utils.CheckStr(SendMobile) + "%'";
			if(ReceiveTel.Length > 0)SQL += " AND A.ReceiveTel LIKE '%" + utils.CheckStr(ReceiveTel) + "%'";
			if(SendEmail.Length > 0)SQL += " AND A.SendEmail LIKE '%" + utils.CheckStr(SendEmail) + "%'";
			// Prices are parsed and printed with the invariant culture, so "1,234.5" becomes
			// 1234.5 in the SQL; text that is not a number throws out of this method.
			if(PriceMin.Length > 0)SQL += " AND A.[Price] >= " + decimal.Parse(PriceMin.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + " ";
			if(PriceMax.Length > 0)SQL += " AND A.[Price] <= " + decimal.Parse(PriceMax.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + " ";
			if(Delivery.Length > 0)SQL += " AND A.Delivery = '" + utils.CheckStr(Delivery) + "'";
			if(Payment.Length > 0)SQL += " AND A.Payment = '" + utils.CheckStr(Payment) + "' ";
			if(StatusID != -1)SQL += " AND A.StatusID = " + StatusID + " ";
            // Start and End each cover whole days: an order dated any time on the End day still
            // passes the End test.
            if (Start.Length > 0) SQL += " AND DateDiff('d', '" + utils.CheckStr(Start) + "', A.Date)>=0 ";
            if (End.Length > 0) SQL += " AND DateDiff('d', A.Date, '" + utils.CheckStr(End) + "')>=0 ";
			if(ReceiveAddress.Length > 0)SQL += " AND A.ReceiveAddress LIKE '%" + utils.CheckStr(ReceiveAddress) + "%'";
			SQL += " ORDER BY A.[Date] DESC";

			return this.Replace(DbHelper.ExecuteDataTable(SQL),"StateName","→","");
		}

		/// <summary>
		/// 获取订单
		/// </summary>
		/// <returns>DataTable</returns>
		public DataTable GetOrderByNumber(string Number)
		{
			string SQL = "";
			
			// Number can hold several comma-separated order numbers, which ToSqlQuotedList turns
			// into quoted literals.
			SQL = " SELECT * FROM Web_Order  WHERE [Number] IN (" + ToSqlQuotedList(Number) + ") ";
				
			return DbHelper.ExecuteDataTable(SQL);
		}


        /// <summary>
        /// 获取订单 根据团购ID
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetOrderByGroupBuyID(string GroupBuyID)
        {
            string SQL = " SELECT A.*, " +
                "B.[Name] AS StateName, " +
                "IIF(ISNULL(C.[Name]), '',C.[Name]) AS DelivertyName " +
                " FROM (Web_Order A " +
                " INNER JOIN Web_OrderStatus B ON A.StatusID = B.ID ) " +
                " LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName " +
                " WHERE 1 = 1";

            // An empty GroupBuyID returns every order; otherwise it must parse as a long.
            if (GroupBuyID.Length > 0) SQL += " AND A.GroupBuyID = " + long.Parse(GroupBuyID.Trim()).ToString() + " ";

            return this.Replace(DbHelper.ExecuteDataTable(SQL), "StateName", "→", "");
        }

		/// <summary>
		/// 获取支付方式
		/// </summary>
		/// <returns></returns>
		public DataTable GetPaymentAll()
		{			
			string SQL = "SELECT * " +
				" FROM Web_Payment " +
				" ORDER BY OrderID DESC";	
			
			return DbHelper.ExecuteDataTable(SQL);
		}
		
		/// <summary>
		/// 获取订单状态
		/// </summary>
		/// <returns></returns>
		public DataTable GetOrderStatesAll(string IsCOD)
		{			
			string SQL = "SELECT * FROM Web_OrderStatus ";
				// IsCOD "1" sorts statuses by IsCODOrderID; any other value, null included, sorts
				// by OrderID.
				if(IsCOD == "1")SQL += "ORDER BY IsCODOrderID ";
				else SQL += "ORDER BY OrderID ";
			return DbHelper.ExecuteDataTable(SQL);
		}
		
		/// <summary>
		/// 获取订单编号
		/// </summary>
		/// <returns></returns>
		public string GetOrderNumber()
		{
			string model = string.Empty;
			model = DateTime.Now.ToString("yyMMddHHmm");
			Random rdn = new Random((int)DateTime.Now.Ticks);
			model += rdn.Next(0, 9999).ToString().PadLeft(4, '0');
            model += (int.Parse(GetOrderCountToday()) + 1).ToString().PadLeft(4, '0');
			return model;
		}

		/// <summary>
		/// 取消订单
		/// </summary>
		/// <param name="Number"></param>
		/// <returns></returns>
		public int DeleteOrderByNumber(string Number)
		{
			// Only orders whose StatusID is negative or exactly 5 are deleted; any other listed
			// number is left in place and is not counted in the result.
			string SQL = "DELETE FROM Web_Order " +
                " WHERE [Number] IN (" + ToSqlQuotedList(Number) + ")"
                + " AND (StatusID < 0 OR StatusID = 5)";

			return DbHelper.ExecuteNonQuery(SQL);
		}

		/// <summary>
		/// 加入购物车商品
		/// </summary>
		/// <param name="OrderNumber"></param>
		/// <param name="src"></param>
		/// <returns></returns>
		public int InsertOrderProduct(string OrderNumber,Cart src)
		{
			string SQL;
			SQL = " INSERT INTO Web_OrderProduct (" +
				"      OrderNumber," +
				"      UserName," +
				"      ProductID," +
				"      CategoryID," +
				"      [Number]," +
				"      [Count]," +
				"      [Name]," +
				"      MarketPrice," +
				"      MemberPrice," +
				"      OrderPrice," +
				"      [Score]," +
				"      [Weight]," +
				"      ActivityID," +
				"      IsChangeSale," +
				"      WholeSaleID," +
				"      UseScore," +
				"      PropertysText," +
				"      PropertysID," +
				"      IsEntity," +
				"      GroupBuyID," +
				"      SnatchID," +
				"      [Src]," +
                "      IsFitting," +
                "      FittingProductID	" +
				" ) VALUES (" +
				"      '" + utils.CheckStr(OrderNumber) + "'," +
				"      '" + utils.CheckStr(src.UserName) + "'," +
				"       " + src.ProductID + "," +	
				"       " + src.CategoryID + "," +	
				"      '" + utils.CheckStr(src.Number) + "'," +	
				"       " + src.Count + "," +	
				"      '" + utils.CheckStr(src.Name) + "'," +	
				"       " + src.MarketPrice + "," +	
				"       " + src.MemberPrice + "," +	
				"       " + src.OrderPrice + "," +	
				"       " + src.Score + "," +	
				"       " + src.Weight + "," +	
				"       " + src.ActivityID + "," +	
				"       " + src.IsChangeSale + "," +	
				"       " + src.WholeSaleID + "," +	
				"       " + src.UseScore + "," +	
				"      '" + utils.CheckStr(src.PropertysText) + "'," +	
				"      '" + utils.CheckStr(src.PropertysID) + "'," +	
				"       " + src.IsEntity + "," +	
				"       " + src.GroupBuyID + "," +	
				"       " + src.SnatchID + "," +	
				"      '" + utils.CheckStr(src.Src) + "'," +
                "       " + src.IsFitting + "," +
                "       " + src.FittingProductID + "" +
				"  )";
			return DbHelper.ExecuteNonQuery(SQL);
		}

        #endregion
    }
}
