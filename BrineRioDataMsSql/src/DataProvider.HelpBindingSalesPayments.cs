/*
 * Builds T-SQL text by string concatenation and runs it through DbHelper, returning DataTables,
 * scalar strings or affected-row counts. Three private helpers at the top shape caller strings
 * before they are spliced in: one doubles single quotes for quoted literals, one reparses a value
 * as a 64-bit integer, and one applies that to each item of a comma list. The public methods cover
 * promotional activities for products, carts and orders, online help buttons, help categories,
 * email logs, bundled sales, score grades and payment plugins. The cart and order activity lookups
 * share one filter: running by date, unbound or bound to a contained product, inside the amount
 * range, and open to the buyer's user group.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Globalization;
using BrineRio.Data;
using BrineRio.Config;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Entity;

namespace BrineRio.Data.MsSql
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Doubles every single quote so the result can sit between quotes in a T-SQL string
        /// literal; for example O'Neil becomes O''Neil. A null input returns null, and C# string
        /// concatenation renders that as nothing, which gives an empty literal.
        /// </summary>
        private static string EscapeSqlQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Trims the text, parses it as a long with invariant culture, and prints it back, so only
        /// a plain integer is spliced into SQL: " 007 " becomes "7" and "-3" stays "-3". Empty or
        /// non-numeric text throws FormatException and out-of-range text throws OverflowException.
        /// Calling Trim on null throws before the parse runs.
        /// </summary>
        private static string ToIntegerLiteral(string value)
        {
            return long.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Splits on commas, normalizes each piece with ToIntegerLiteral, and joins the pieces
        /// back, so "1, 2,3" becomes "1,2,3". A trailing comma leaves an empty piece that makes the
        /// parse throw, so the whole list is rejected before any SQL is built.
        /// </summary>
        private static string ToIntegerListLiteral(string values)
        {
            return string.Join(",", Array.ConvertAll(values.Split(','), ToIntegerLiteral));
        }

        /// <summary>
        /// Walks up the area tree until it reaches an area listed in Web_DeliveryAreaList, and
        /// returns that area's ID in the form the call received it. If 12 is not listed but its
        /// HeadID 3 is, the result is "3". A missing Web_Area row returns "0". Any exception thrown
        /// inside the recursive branch is caught and also returns "0".
        /// </summary>
        public string GetExsistAreaIdInDeliveryAreaList(string AreaId)
        {
            string query = "SELECT COUNT(*) AS NUM FROM [Web_DeliveryAreaList] WHERE AreaID = " + ToIntegerLiteral(AreaId);
            // The count comes back as text from ExecuteString and is converted to int before it is
            // tested.
            int num = Convert.ToInt32(DbHelper.ExecuteString(query));
            if (num > 0)
            {
                return AreaId;
            }
            else
            {
                DataTable AreaTable = DbHelper.ExecuteDataTable("SELECT [ID],[HeadID] FROM [Web_Area] WHERE ID =" + ToIntegerLiteral(AreaId));
                if (AreaTable != null && AreaTable.Rows.Count > 0)
                {
                    try
                    {
                        // Convert.ToString turns a DBNull HeadID into an empty string. That string
                        // fails ToIntegerLiteral in the recursive call, the catch below takes it,
                        // and the walk ends with "0".
                        string HeadId = Convert.ToString(AreaTable.Rows[0]["HeadID"]);
                        return GetExsistAreaIdInDeliveryAreaList(HeadId);
                    }
                    catch
                    {
                        return "0";
                    }
                }
                else
                {
                    return "0";
                }
            }
        }

        /// <summary>
        /// Stores the query text in QueryArray on the Web_DeliveryArea row whose DeliveryKey equals
        /// dllName. Both values pass through quote doubling. Returns the number of affected rows,
        /// which is 0 when no row has that key.
        /// </summary>
        public virtual int UpdateDeliveryAreaQuery(string dllName, string query)
        {
            string sqlCommand = "update Web_DeliveryArea set QueryArray = '" + EscapeSqlQuotes(query) + "' where DeliveryKey = '" + EscapeSqlQuotes(dllName) + "'";
            return DbHelper.ExecuteNonQuery(sqlCommand);
        }

        #region 订单使用

        /// <summary>
        /// 获取活动操作项
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexproductactsearch(string id, string FieldList)
        {
            // Square brackets are stripped before the integer parse, so "[15]" is accepted as 15.
            id = ToIntegerLiteral(id.Replace("[", "").Replace("]", ""));
            // Field lists arrive with $ as the separator and are turned into SQL commas, so
            // "ID$Name" becomes "ID,Name".
            FieldList = FieldList.Replace("$", ",");
            StringBuilder builder = new StringBuilder();
            // The star shorthand expands to an explicit column list so that StartDate and EndDate
            // come back as text in CONVERT style 102 (yyyy.mm.dd), which fits exactly in
            // NVARCHAR(10), rather than as datetimes.
            if (FieldList.Equals("*"))
            {
                FieldList = @"
                             [ID]
                            ,[Name]
                            ,[Content]
                            ,CONVERT(NVARCHAR(10),StartDate,102) AS StartDate
                            ,CONVERT(NVARCHAR(10),EndDate,102) AS EndDate
                            ,[SrcList]
                            ,[SrcDetail]
                            ,[IsBindProduct]
                            ,[IsAct]
                            ,[Count]
                            ,[SpecialDate]
                            ,[UserGroupName]
                            ,[Score]
                            ,[BonusGift]
                            ,[BonusCard]
                            ,[BonusScore]
                            ,Date
                            ,[IsFinish]
                            ,[OrderID]
                            ,[beginamount]
                            ,[endamount]";
            }

            // Keeps activities linked to the product or bound to no product at all, and only those
            // running now. StartDate must have passed and EndDate plus one day must lie ahead, so
            // an EndDate of today at midnight keeps the activity live until the end of today.
            builder.Append(" SELECT " + FieldList)
                   .Append(" FROM	web_activity")
                   .Append(" WHERE (ID IN (SELECT ActivityID FROM Web_ActivityProduct WHERE ProductID = ").Append(id).Append(") OR IsBindProduct = 0)")
                   .Append(" AND GETDATE() > StartDate ")
                   .Append(" AND GETDATE() < DATEADD(day, 1, EndDate)");
            DataTable dt = DbHelper.ExecuteDataTable(builder.ToString());


            // UserGroupName holds a comma list of Web_UserGroup IDs. Each row's list is replaced
            // in place by the matching group names joined with commas, in the order the lookup
            // returns them, and an empty value becomes a fixed label instead. This issues one
            // extra query per returned row.
            foreach (DataRow row in dt.Rows)
            {
                if (row["UserGroupName"].ToString() == "")
                {
                    row["UserGroupName"] = "全部会员";
                }
                else
                {
                    DataTable Ngroup = DbHelper.ExecuteDataTable("SELECT * FROM Web_UserGroup WHERE ID in( " + row["UserGroupName"].ToString() + ")");
                    // The column is cleared before names are appended, so a list whose IDs match
                    // no group ends up as an empty string.
                    row["UserGroupName"] = string.Empty;

                    //group字段转化为用户组
                    for (int i = 0; i < Ngroup.Rows.Count; i++)
                    {
                        row["UserGroupName"] += Ngroup.Rows[i]["Name"].ToString();
                        // The comma goes between names and never after the last one.
                        if (i < Ngroup.Rows.Count - 1)
                        {
                            row["UserGroupName"] += ",";
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 获取活动列表
        /// </summary>
        /// <param name="Count"></param>
        /// <param name="SortField"></param>
        /// <param name="SortDirection"></param>
        /// <param name="StartNumber"></param>
        public virtual DataTable GetIndexactivitysearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            // Returns one page of Web_Activity rows in FieldList columns: Count rows after the
            // first StartNumber rows, sorted by SortField and SortDirection.
            string result = string.Empty;
            StringBuilder sbquery = new StringBuilder();
            StringBuilder sbwhere = new StringBuilder();
            string desc = string.Empty;
            string asc = string.Empty;

            FieldList = FieldList.Replace("$", ",");
            // Count and StartNumber may arrive wrapped in square brackets, which are removed
            // before they are tested or parsed.
            Count = Count.Replace("[", "").Replace("]", "");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");
            // A "0" sort field or direction selects the default, OrderID descending. Both values
            // are then passed through SafeFieldList and SafeSortDirection before they reach the
            // ORDER BY clauses.
            if (SortField.Trim() == "0") SortField = "OrderID";
            if (SortDirection.Trim() == "0") SortDirection = "DESC";
            SortField = SafeFieldList(SortField);
            SortDirection = SafeSortDirection(SortDirection);

            //order by 反向
            if (SortDirection.Trim().ToUpper() == "DESC")
                desc = "";
            else desc = "DESC";


            if (StartNumber == "0") StartNumber = "0";

            //替换分页数
            if (Count.Trim() == "" || Count.Trim() == "0")
            {
                // An empty or "0" Count omits TOP, so every row is selected.
                sbquery.Append(@"SELECT " + FieldList + @" FROM Web_Activity");
            }
            else
            {
                // int.Parse throws here when Count is not a number.
                sbquery.Append(@"SELECT TOP " + int.Parse(Count) + @" " + FieldList + @" FROM Web_Activity");

            }

            // WHERE 1=1 lets later conditions begin with AND. sbwhere receives nothing in this
            // method, so no extra condition is ever added.
            sbquery.Append(@" WHERE 1=1");

            //排除空的头条量 StartNumber != "0"
            if (StartNumber != "0")
            {
                // Paging path, which needs a numeric Count. The total row count trims the page so
                // it stops at the end: with 25 rows, StartNumber 20 and Count 10, tmpcount is 30
                // and Count shrinks to 10 - (30 - 25) = 5, so the last five rows come back.
                int listNum = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Activity WHERE 1=1 " + sbwhere.ToString()));
                int tmpcount = int.Parse(StartNumber) + int.Parse(Count);
                if (tmpcount > listNum)
                {
                    Count = (int.Parse(Count) - (tmpcount - listNum)).ToString();
                }

                // When StartNumber is already past the end, Count goes negative and is clamped to
                // 0, which gives TOP 0 and an empty table.
                if (int.Parse(Count) < 0) Count = "0";

                // The builder is replaced, which discards the TOP query built above.
                sbquery = new StringBuilder();
                sbquery.Append(@" SELECT " + FieldList + " FROM Web_Activity WHERE ID IN (");
                sbquery.Append(@" SELECT TOP " + Count + " Tmp.id FROM (");
                // The innermost query takes the first tmpcount rows in the requested order and
                // aliases the sort value as OrderID. The middle query reads them in reverse
                // through desc, which holds the opposite direction, and keeps TOP Count, which are
                // the last rows of that window. The outer query fetches FieldList for those IDs.
                sbquery.Append(@" SELECT TOP " + tmpcount + " id ," + SortField + " AS OrderID FROM Web_Activity WHERE 1=1");
                sbquery.Append(sbwhere.ToString());
                sbquery.Append(@" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                sbquery.Append(@" ORDER BY Tmp.OrderID " + desc + "");
                sbquery.Append(@" )");

            }
            else
            {
                sbquery.Append(sbwhere.ToString());
            }
            // The final ORDER BY restores the requested order, because an IN list carries none. On
            // the non-paging path it orders the plain TOP query.
            sbquery.Append(@" ORDER BY " + SortField + " " + SortDirection);

            return DbHelper.ExecuteDataTable(sbquery.ToString());
        }

        /// <summary>
        /// 获取优惠明细列表
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexactdetail(string id, string FieldList)
        {
            // Returns the FieldList columns of the one activity with this ID. The ID is
            // bracket-stripped and reparsed, so "[7]" and " 7 " both select activity 7.
            id = ToIntegerLiteral(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            string sqlCommand = "SELECT " + FieldList + " FROM Web_Activity WHERE id = " + id;
            return DbHelper.ExecuteDataTable(sqlCommand);
        }

        /// <summary>
        /// 商品共享的活动
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexproductactivity(string id, string FieldList)
        {
            // Returns only activities linked to the product through Web_ActivityProduct, with the
            // highest OrderID first. Neither unbound activities nor the running-date window are
            // applied here, unlike GetIndexproductactsearch.
            id = ToIntegerLiteral(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            string sqlCommand = "SELECT " + FieldList + " FROM Web_Activity WHERE id IN (SELECT ActivityID FROM Web_ActivityProduct WHERE ProductID = " + id + ") ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sqlCommand);
        }

        /// <summary>
        /// 购物车共享的活动
        /// </summary>
        /// <param name="cartguid"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexcartactivity(string cartguid, string FieldList)
        {
            // Returns the activities a cart qualifies for: running now, bound to no product or to
            // a product in the cart, cart total inside the activity's amount range, and open to
            // the cart owner's user group. The guid is bracket-stripped, and it is quote-escaped
            // each time it is spliced into SQL.
            cartguid = cartguid.Replace("[", "").Replace("]", "");
            string cmdText = string.Empty;
            string beginprice;
            string endprice = String.Empty;

            //满足购物车总金额所享受的活动
            string actiamount = DbHelper.ExecuteString("SELECT SUM(OrderPrice*Count) FROM Web_Cart WHERE Guid='" + EscapeSqlQuotes(cartguid) + "'");
            // The cart total is SUM(OrderPrice*Count) over the cart's rows. An empty result
            // becomes "0" so that the decimal comparisons below can parse it.
            if (actiamount.Length <= 0) { actiamount = "0"; }
            //活动还要考虑会员组

            cmdText = "SELECT * FROM Web_Activity ";
            // Running means StartDate has passed and EndDate plus one day is still ahead, so the
            // final day counts in full.
            cmdText += "WHERE (StartDate < GETDATE() AND DATEADD(day, 1, EndDate) > GETDATE()) ";
            cmdText += "AND ";
            cmdText += "(isbindproduct = 0 ";
            // A product-bound activity qualifies when any product in this cart is linked to it.
            cmdText += "OR ID IN (SELECT ActivityID FROM Web_ActivityProduct WHERE ProductID IN (SELECT productID FROM Web_Cart WHERE GUID = '" + EscapeSqlQuotes(cartguid) + "')) )";
            DataTable temdt, dd;
            DataTable tempdt = DbHelper.ExecuteDataTable(cmdText);
            string GroupId;
            string UserName = string.Empty;
            // With no candidate activities the empty result is returned as it is. Otherwise dd
            // starts as an empty copy of the schema and receives each row that passes the filters.
            if (tempdt.Rows.Count != 0)
            {
                dd = tempdt.Clone();
                // The cart's UserName selects the Web_User row whose GroupID is later compared
                // with each activity's allowed groups.
                UserName = DbHelper.ExecuteString("SELECT UserName FROM Web_Cart WHERE GUID = '" + EscapeSqlQuotes(cartguid) + "'");
                GroupId = DbHelper.ExecuteString("SELECT GroupID FROM Web_User WHERE Name = '" + EscapeSqlQuotes(UserName) + "'");
                for (int i = 0; i < tempdt.Rows.Count; i++)
                {
                    // An empty bound becomes "0.00", and "0.00" means no bound on that side. The
                    // test compares text, so a bound counts as absent only when it is empty or
                    // exactly "0.00". With a total of 150, beginamount 100 and endamount 0.00
                    // pass, while beginamount 200 is skipped.
                    beginprice = tempdt.Rows[i]["beginamount"].ToString();
                    if (beginprice.Length <= 0) { beginprice = "0.00"; }
                    endprice = tempdt.Rows[i]["endamount"].ToString();
                    if (endprice.Length <= 0) { endprice = "0.00"; }

                    if (beginprice != "0.00" && decimal.Parse(actiamount) < decimal.Parse(beginprice))
                        continue;

                    if (endprice != "0.00" && decimal.Parse(actiamount) > decimal.Parse(endprice))
                        continue;

                    // Rows in Web_ActivityGroup limit an activity to the listed user groups. An
                    // activity with no rows there is open to every user.
                    cmdText = "SELECT UserGroupID FROM Web_ActivityGroup WHERE ActivityID =" + tempdt.Rows[i]["ID"].ToString();
                    temdt = DbHelper.ExecuteDataTable(cmdText);
                    if (temdt.Rows.Count != 0)
                    {
                        for (int j = 0; j < temdt.Rows.Count; j++)
                        {
                            // Group IDs are compared as text with the user's GroupID, and a match
                            // copies the activity row into dd.
                            if (temdt.Rows[j]["UserGroupID"].ToString() == GroupId)
                            {
                                dd.ImportRow(tempdt.Rows[i]);
                            }
                        }
                    }
                    else
                    {
                        dd.ImportRow(tempdt.Rows[i]);
                    }
                }
            }
            else
            {
                dd = tempdt;
            }
            return dd;
        }



        /// <summary>
        /// 获取优惠券
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns>返回DataTable</returns>
        public virtual DataTable GetIndexactivitycoupon(string id, string FieldList)
        {
            id = ToIntegerLiteral(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            string sqlCommand = @"SELECT c.* FROM Web_Coupon c
                                  INNER JOIN Web_ActivityCoupon ac ON ac.CouponID = c.ID
                                  WHERE ac.ActivityID = " + id;
            return DbHelper.ExecuteDataTable(sqlCommand);
        }

        /// <summary>
        /// 获取活动的赠品
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexactivitygift(string id, string FieldList)
        {
            id = ToIntegerLiteral(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            string sqlCommand = "SELECT p.* FROM Web_Product p" +
                              " INNER JOIN Web_ActivityGift ag ON ag.ProductID = p.ID AND ActivityID = " + id + "";
            return DbHelper.ExecuteDataTable(sqlCommand);
        }


        /// <summary>
        /// 订单满足的活动
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexorderactivity(string id, string FieldList)
        {
            // Applies the same filtering as GetIndexcartactivity, but keyed by the order Number in
            // id. The total is the order's NewProductPrice, the products come from
            // Web_OrderProduct, and the user comes from Web_Order.
            id = id.Replace("[", "").Replace("]", "");
            string cmdText = string.Empty;
            string beginprice;
            string endprice = String.Empty;
            //满足订单总金额所享受的活动
            string actiamount = DbHelper.ExecuteString("SELECT NewProductPrice FROM Web_Order WHERE Number = '" + EscapeSqlQuotes(id) + "'");
            //活动还要考虑会员组

            cmdText = "SELECT * FROM Web_Activity ";
            cmdText += "WHERE (StartDate < GETDATE() AND DATEADD(day, 1, EndDate) > GETDATE()) ";
            cmdText += "AND ";
            cmdText += "(isbindproduct = 0 ";
            cmdText += "OR ID IN (SELECT ActivityID FROM Web_ActivityProduct WHERE ProductID IN (SELECT productID FROM Web_OrderProduct WHERE OrderNumber = '" + EscapeSqlQuotes(id) + "')) )";
            DataTable temdt, dd;
            DataTable tempdt = DbHelper.ExecuteDataTable(cmdText);
            string GroupId;
            string UserName = string.Empty;
            if (tempdt.Rows.Count != 0)
            {
                dd = tempdt.Clone();
                UserName = DbHelper.ExecuteString("SELECT UserName FROM Web_Order WHERE Number = '" + EscapeSqlQuotes(id) + "'");
                GroupId = DbHelper.ExecuteString("SELECT GroupID FROM Web_User WHERE Name = '" + EscapeSqlQuotes(UserName) + "'");
                for (int i = 0; i < tempdt.Rows.Count; i++)
                {
                    beginprice = tempdt.Rows[i]["beginamount"].ToString();
                    if (beginprice.Length <= 0) { beginprice = "0.00"; }
                    endprice = tempdt.Rows[i]["endamount"].ToString();
                    if (endprice.Length <= 0) { endprice = "0.00"; }

                    // actiamount is parsed only when a bound applies. It is used exactly as read
                    // from NewProductPrice, with no fallback to "0".
                    if (beginprice != "0.00" && decimal.Parse(actiamount) < decimal.Parse(beginprice))
                        continue;

                    if (endprice != "0.00" && decimal.Parse(actiamount) > decimal.Parse(endprice))
                        continue;

                    // Group restriction works as in the cart version: no Web_ActivityGroup rows
                    // means the activity is open to all groups.
                    cmdText = "SELECT UserGroupID FROM Web_ActivityGroup WHERE ActivityID =" + tempdt.Rows[i]["ID"].ToString();
                    temdt = DbHelper.ExecuteDataTable(cmdText);
                    if (temdt.Rows.Count != 0)
                    {
                        for (int j = 0; j < temdt.Rows.Count; j++)
                        {
                            if (temdt.Rows[j]["UserGroupID"].ToString() == GroupId)
                            {
                                dd.ImportRow(tempdt.Rows[i]);
                            }
                        }
                    }
                    else
                    {
                        dd.ImportRow(tempdt.Rows[i]);
                    }
                }
            }
            else
            {
                dd = tempdt;
            }
            return dd;
        }
        /// <summary>
        /// 优惠券可用
        /// </summary>
        /// <param name="id">优惠券id</param>
        /// <param name="FieldList">字段</param>
        /// <returns></returns>
        public virtual DataTable GetIndexusercouponnull(string id, string FieldList)
        {
            // Returns at most one unused coupon of this CouponID that is not yet assigned, meaning
            // UserName is NULL or empty. There is no ORDER BY, so which matching row comes back is
            // not fixed.
            id = ToIntegerLiteral(id.Replace("[", "").Replace("]", ""));
            string sqlCommand = string.Empty;
            sqlCommand = "SELECT TOP 1 * FROM Web_UserCoupon WHERE (UserName IS NULL OR UserName = '') AND IsUsed = 0 AND CouponID = " + id;
            return DbHelper.ExecuteDataTable(sqlCommand);
        }


        /// <summary>
        /// 取购物车中最低级别的活动
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetIndexactivitylow()
        {
            string sqlCommand = string.Empty;
            // Picks the running activity with the smallest positive BeginAmount, which is the
            // lowest spending threshold. Activities whose BeginAmount is NULL or 0 are ignored.
            sqlCommand = "SELECT TOP 1 * FROM Web_Activity WHERE BeginAmount > 0 AND (StartDate < GETDATE() AND DATEADD(day, 1, EndDate) > GETDATE()) ORDER BY BeginAmount ASC";
            return DbHelper.ExecuteDataTable(sqlCommand);
        }

        #endregion

        #region 在线帮助

        #region 网站首页在线帮助按钮代码
        /// <summary>
        /// 获取在线帮助按钮
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetOnlineTool()
        {
            string sqlCommand = string.Empty;
            // Lists all help buttons with the Web_Menu name whose Code matches ToolType, highest
            // OrderID first. The LEFT JOIN keeps buttons with no menu entry, and ISNULL gives
            // those an empty ToolName.
            sqlCommand = "SELECT p.*,ISNULL(c.name,'') AS ToolName FROM Web_OnlineTool p LEFT JOIN Web_Menu c ON c.Code=p.ToolType  ORDER BY p.OrderID DESC";
            return DbHelper.ExecuteDataTable(sqlCommand);
        }


        /// <summary>
        /// 获取在线帮助按钮
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetIndexonlinetool()
        {
            string sqlCommand = string.Empty;
            // Works like GetOnlineTool but returns only buttons with IsAct = 1.
            sqlCommand = "SELECT p.*,ISNULL(c.name,'') AS ToolName FROM Web_OnlineTool p LEFT JOIN Web_Menu c ON c.Code=p.ToolType WHERE p.IsAct = 1 ORDER BY p.OrderID DESC";
            return DbHelper.ExecuteDataTable(sqlCommand);
        }
        #endregion

        #region 在线帮助方法
        /// <summary>
        /// 通过ID取得在线帮助按钮信息
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public virtual DataTable GetOnlineToolById(string id)
        {
            // The id is reparsed as an integer before it is formatted in, so a non-numeric id
            // throws.
            string sqlCommand = string.Format("SELECT * FROM Web_OnlineTool WHERE id={0}", ToIntegerLiteral(id));
            return DbHelper.ExecuteDataTable(sqlCommand);
        }

        /// <summary>
        /// 添加在线帮助按钮分类
        /// </summary>
        /// <param name="info">OnlineTool对象</param>
        /// <returns></returns>
        public virtual int InsertOnlineTool(OnlineTool info)
        {
            // Each value, IsAct and OrderID included, is placed inside quotes, and SQL Server
            // converts those text literals to the column types on insert.
            string sql = "INSERT INTO Web_OnlineTool(Name, ToolNumber, ToolType, IsAct, OrderID) VALUES ('"
                + info.Name + "','"
                + info.ToolNumber + "','"
                + info.ToolType + "','"
                + info.IsAct + "','"
                + info.OrderID + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 修改在线帮助按钮
        /// </summary>
        /// <param name="info">OnlineTool类对象</param>
        /// <returns></returns>
        public virtual int EditOnlineTool(OnlineTool info, string id)
        {
            // Overwrites all five editable columns of one button. The id is reparsed first, so a
            // non-numeric id throws before any SQL runs.
            string cmdText = "UPDATE Web_OnlineTool SET Name = '" + info.Name
                + "', ToolNumber = '" + info.ToolNumber
                + "',ToolType = '" + info.ToolType
                + "', IsAct = '" + info.IsAct
                + "',OrderID = '" + info.OrderID
                + "' WHERE id = " + ToIntegerLiteral(id);
            return DbHelper.ExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// 删除在线帮助
        /// </summary>
        /// <param name="ids">ids</param>
        public virtual int DeleteOnlineTool(string ids)
        {
            // Deletes every button whose ID appears in the comma list. One bad item makes
            // ToIntegerListLiteral throw, and then nothing is deleted.
            string cmdText = "DELETE FROM Web_OnlineTool WHERE id in(" + ToIntegerListLiteral(ids) + ")";
            return DbHelper.ExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// 获取最大在线帮助按钮ID
        /// </summary>
        /// <returns></returns>
        public virtual string GetOnlineToolMaxOrderId()
        {
            // ISNULL makes an empty table report 0 instead of NULL, so the returned string is
            // always a number.
            string sqlCommand = "SELECT ISNULL(MAX(OrderID),0) AS orderid FROM Web_OnlineTool";
            return DbHelper.ExecuteString(sqlCommand);
        }

        /// <summary>
        /// 根据条件搜索在线帮助按钮
        /// </summary>
        /// <param name="FieldList">需要查询的字段</param>
        /// <returns></returns>
        public virtual DataTable GetIndexonlinesearch(string FieldList)
        {
            FieldList = FieldList.Replace("$", ",");
            // Returns the requested $-separated columns of every button, highest OrderID first.
            string sqlCommand = "SELECT " + FieldList + " FROM Web_OnlineTool ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sqlCommand);
        }
        #endregion

        #endregion
        #region 帮助分类

        public virtual DataTable GetHelpCategory()
        {
            string sqlCommand = "SELECT * FROM Web_HelpCategory ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sqlCommand);
        }

        public virtual DataTable GetHelpCategorySearch(string txtName)
        {
            string sqlCommand = "SELECT * FROM Web_HelpCategory WHERE 1=1";

            // An empty name skips the filter and returns every category; otherwise Name must
            // contain the text. A null name also adds the filter, as '%%', which matches every
            // non-null Name. The LIKE wildcards % and _ keep their meaning inside txtName.
            if (txtName != "") sqlCommand = sqlCommand + " AND Name LIKE '%" + EscapeSqlQuotes(txtName) + "%'";
            sqlCommand += " ORDER BY OrderID DESC";

            return DbHelper.ExecuteDataTable(sqlCommand);
        }

        public virtual int DeleteHelpCategory(string ids)
        {
            // Deletes the categories listed in the comma list. Any item that is not an integer
            // throws before the statement runs.
            string sqlCommand = "DELETE FROM Web_HelpCategory WHERE id IN (" + ToIntegerListLiteral(ids) + ")";
            return DbHelper.ExecuteNonQuery(sqlCommand);
        }

        public virtual DataTable GetHelpCategoryById(string id)
        {
            string sqlCommand = "SELECT * FROM Web_HelpCategory WHERE 1=1 AND id=" + ToIntegerLiteral(id);
            return DbHelper.ExecuteDataTable(sqlCommand);
        }

        public virtual int InsertHelpCategory(BrineRio.Entity.HelpCategory info)
        {
            // Inserts the eight values in column order, each one inside quotes.
            string sql = "INSERT INTO Web_HelpCategory (Name, Template, SeoKeywords, SeoDescription, OrderID,Level,Family,HeadID) VALUES ('"
                + info.Name + "','"
                + info.Template + "','"
                + info.SeoKeywords + "','"
                + info.SeoDescription + "','"
                + info.OrderID + "','"
                + info.Level + "','"
                + info.Family + "','"
                + info.HeadID + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        public virtual int EditHelpCategory(BrineRio.Entity.HelpCategory info, string id)
        {
            // Overwrites all eight columns of the category in one statement, including Level,
            // HeadID and Family.
            string cmdText = "UPDATE Web_HelpCategory SET Name = '" + info.Name
                + "', Template = '" + info.Template
                + "',SeoKeywords = '" + info.SeoKeywords
                + "', SeoDescription = '" + info.SeoDescription
               + "',OrderID = '" + info.OrderID
               + "',Level = '" + info.Level
               + "',HeadID = '" + info.HeadID
               + "',Family = '" + info.Family
                + "' WHERE id = " + id;
            return DbHelper.ExecuteNonQuery(cmdText);
        }

        public virtual DataTable GetHelpCategoryMaxOrderId()
        {
            // Returns a one-row, one-column table named orderid that holds 0 when there are no
            // categories. GetOnlineToolMaxOrderId returns the same kind of value as a string
            // instead.
            string sqlCommand = "SELECT ISNULL(MAX(OrderID),0) AS orderid FROM Web_HelpCategory";
            return DbHelper.ExecuteDataTable(sqlCommand);
        }

        #endregion

        #region 邮件发送log

        public virtual DataTable GetEmailLog()
        {
            // Lists every email log, newest id first.
            string sqlCommand = "SELECT * FROM Web_EmailLog ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(sqlCommand);
        }

        public virtual DataTable GetEmailLogSearch(string txtTitle, string txtName, string txtEmail, string txtStartDate, string txtEndDate, string ddlSendStatus, string ddlSendType)
        {
            // Each filter is added only when its input is set, and "4" in ddlSendStatus or
            // ddlSendType means any value.
            string sqlCommand = "SELECT * FROM Web_EmailLog  WHERE 1=1";

            if (txtTitle != "") sqlCommand = sqlCommand + " AND EmailTitle LIKE '%" + EscapeSqlQuotes(txtTitle) + "%'";
            if (txtName != "") sqlCommand = sqlCommand + " AND SendObject LIKE '%" + EscapeSqlQuotes(txtName) + "%'";
            if (txtEmail != "") sqlCommand = sqlCommand + " AND SendObjectEmail LIKE '%" + EscapeSqlQuotes(txtEmail) + "%'";
            // SendStatus is reparsed as an integer, so any value other than "4" must be numeric.
            if (ddlSendStatus != "4") sqlCommand = sqlCommand + " AND SendStatus = " + ToIntegerLiteral(ddlSendStatus);
            // SendType is matched as a substring with LIKE rather than compared for equality.
            if (ddlSendType != "4") sqlCommand = sqlCommand + " AND SendType LIKE '%" + EscapeSqlQuotes(ddlSendType) + "%'";
            // DATEDIFF(d, date, start) <= 0 keeps logs on or after the start day, and the end
            // filter's >= 0 keeps logs on or before the end day. Both compare whole calendar days,
            // so a log at 23:59 on the end date is included.
            if (txtStartDate != "") sqlCommand = sqlCommand + " AND DATEDIFF(d,date,'" + EscapeSqlQuotes(txtStartDate) + "') <= 0";
            if (txtEndDate != "") sqlCommand = sqlCommand + " AND DATEDIFF(d,date,'" + EscapeSqlQuotes(txtEndDate) + "') >= 0";

            sqlCommand += " ORDER BY id DESC";

            return DbHelper.ExecuteDataTable(sqlCommand);
        }

        public virtual DataTable GetEmailLogById(string id)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual int EditEmailLog(BrineRio.Entity.EmailLog info, string id)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual int DeleteEmailLog(string ids)
        {
            // Deletes the log rows whose id appears in the comma list ids.
            string sqlCommand = "DELETE FROM web_EmailLog WHERE id IN(" + ids + ")";
            return DbHelper.ExecuteNonQuery(sqlCommand);
        }

        public virtual DataTable GetEmailLogMaxOrderId()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual int InsertEmailLog(BrineRio.Entity.EmailLog info)
        {
            // All nine values are spliced into the VALUES list in column order, each inside
            // quotes.
            string sql = "INSERT INTO Web_EmailLog(UserName, SendCategory, EmailTitle, EmailContent, SendObject, SendObjectEmail, Date, SendType,SendStatus) VALUES ('"
                 + info.UserName + "','"
                 + info.SendCategory + "','"
                 + info.EmailTitle + "','"
                 + info.EmailContent + "','"
                 + info.SendObject + "','"
                 + info.SendObjectEmail + "','"
                 + info.Date + "','"
                 + info.SendType + "','"
                 + info.SendStatus + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 购物车搭售商品
        /// <summary>
        /// 插入一个活动搭售信息
        /// </summary>
        /// <param name="bindingName"></param>
        /// <param name="content"></param>
        /// <param name="contentDetail"></param>
        /// <param name="marketPrice"></param>
        /// <param name="memberPrice"></param>
        /// <param name="isSale"></param>
        /// <param name="orderId"></param>
        /// <param name="unit"></param>
        /// <param name="score"></param>
        /// <returns></returns>
        public virtual int InsertBindingSale(string bindingName, string content, string contentDetail, decimal marketPrice, decimal memberPrice, bool isSale, string orderId, string unit, int score)
        {
            // The format placeholders run out of order: {7} fills ContentDetail and {8} fills
            // OrderID, which match the last two arguments. The batch ends with SELECT @@IDENTITY,
            // so the insert also returns the new bundle's ID. isSale is written as 1 or 0.
            string strSql = "insert into dbo.Web_BindingSale (BindingName,[Content],ContentDetail,MarketPrice,MemberPrice,IsOnSale,OrderID,Unit,Score) values ('{0}','{1}','{7}',{2},{3},{4},{8},'{5}',{6})  select @@IDENTITY as lastInsert";
            string strCurrentSql = string.Format(strSql, EscapeSqlQuotes(bindingName), EscapeSqlQuotes(content), marketPrice,
                memberPrice, isSale ? 1 : 0, EscapeSqlQuotes(unit), score, EscapeSqlQuotes(contentDetail), ToIntegerLiteral(orderId));
            DataTable dt = DbHelper.ExecuteDataTable(strCurrentSql);
            // Returns the new ID, or 0 when no table or no row comes back. Convert.ToInt32 handles
            // the numeric type that @@IDENTITY yields.
            return (dt != null && dt.Rows.Count > 0) ? Convert.ToInt32(dt.Rows[0][0]) : 0;
        }

        /// <summary>
        /// 插入一个绑定商品关系
        /// </summary>
        /// <param name="bindingId"></param>
        /// <param name="productId"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public virtual int InsertBindingProduct(int bindingId, int productId, int count, int trueproductid)
        {
            // Links a product and its variant (TrueProductID) to a bundle with a quantity. All
            // four values are ints and are formatted straight into the VALUES list.
            string strSql = "insert into dbo.Web_Binding_Product (BindingID,ProductID,ProductCount,TrueProductID) values ({0},{1},{2},{3})";
            string strCurrentSql = string.Format(strSql, bindingId, productId, count, trueproductid);
            return DbHelper.ExecuteNonQuery(strCurrentSql);
        }

        /// <summary>
        /// 删除绑定关系
        /// </summary>
        /// <param name="bindingId"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        public virtual int DeleteBindingProductByBindingIDAndProductID(int bindingId, int productId)
        {
            // Removes every link row that has both this bundle ID and this product ID.
            string strSql = string.Format("delete from Web_Binding_Product where BindingID={0} and ProductID={1}", bindingId, productId);
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 删除绑定关系
        /// </summary>
        /// <param name="bindingId"></param>
        /// <returns></returns>
        public virtual int DeleteBindingProductByBindingID(int bindingId)
        {
            // Removes all product links of the bundle. The Web_BindingSale row itself is left in
            // place.
            string strSql = string.Format("delete from Web_Binding_Product where BindingID={0}", bindingId);
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 根据搭售活动获取绑定商品信息
        /// </summary>
        /// <param name="bindingId"></param>
        /// <returns></returns>
        public virtual DataTable GetAllBindingProductByBindingID(int bindingId)
        {
            // Each link row gains ProductName, which is the product name plus the variant
            // description in parentheses, and NewID, which is the product and variant IDs joined
            // by a bar, such as 15|42. STR right-pads numbers to width 10, so LTRIM/RTRIM remove
            // the spaces. The inner joins drop links whose product or variant row is missing.
            string strSql = string.Format(
                "select bp.*, (P.Name + ' (' +  TP.PdtDesc + ')') AS ProductName, (LTRIM(RTRIM(STR(P.ID))) + '|' + LTRIM(RTRIM(STR(TP.ID)))) AS NewID " +
                "from dbo.Web_Binding_Product bp " +
                "inner join dbo.Web_Product p on p.ID=bp.ProductID " +
                "INNER JOIN Web_TrueProduct TP ON TP.ID = bp.TrueProductID " +
                "where bp.BindingID={0}", bindingId);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 根据活动编号获取活动映射商品
        /// </summary>
        /// <param name="bindingId"></param>
        /// <returns></returns>
        public virtual DataTable GetBindingSaleByBindingID(int bindingId)
        {
            // IsDel=0 hides soft-deleted bundles, so a deleted ID returns an empty table.
            string strSql = string.Format("select * from Web_BindingSale where IsDel=0 and ID={0}", bindingId);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获取所有的绑定关系
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetAllBindingSale()
        {
            // Returns every bundle not marked deleted.
            string strSql = string.Format("select * from Web_BindingSale where IsDel=0");
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 删除绑定信息
        /// </summary>
        /// <param name="bindingId"></param>
        /// <returns></returns>
        public virtual int DeleteBindingSaleByBindingID(string bindingId)
        {
            // Soft delete: sets IsDel to 1 for each ID in the comma list. The rows stay but drop
            // out of the two reads above, and their links in Web_Binding_Product are kept.
            string strSql = string.Format("update Web_BindingSale set IsDel=1 where id IN ({0})", bindingId);
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 更新活动映射信息
        /// </summary>
        /// <param name="bindingId"></param>
        /// <param name="bindingName"></param>
        /// <param name="content"></param>
        /// <param name="contentDetail"></param>
        /// <param name="marketPrice"></param>
        /// <param name="memberPrice"></param>
        /// <param name="isSale"></param>
        /// <param name="orderId"></param>
        /// <param name="unit"></param>
        /// <param name="score"></param>
        /// <returns></returns>
        public virtual int UpdateBindingSale(int bindingId, string bindingName, string content, string contentDetail, decimal marketPrice, decimal memberPrice, bool isSale, string orderId, string unit, int score)
        {
            // Here {7} is the bundle id in the WHERE clause, {8} is ContentDetail and {9} is
            // OrderID. MarketPrice and MemberPrice are written as quoted text, unlike in the
            // insert.
            string strSql = "update dbo.Web_BindingSale set BindingName='{0}',[Content]='{1}',MarketPrice='{2}',MemberPrice='{3}',IsOnSale={4},Unit='{5}',Score={6}, ContentDetail='{8}', OrderID={9} where id={7}";
            string strCurrentSql = string.Format(strSql, EscapeSqlQuotes(bindingName), EscapeSqlQuotes(content), marketPrice, memberPrice,
            isSale ? 1 : 0, EscapeSqlQuotes(unit), score, bindingId, EscapeSqlQuotes(contentDetail), ToIntegerLiteral(orderId));
            return DbHelper.ExecuteNonQuery(strCurrentSql);
        }
        #endregion

        #region 积分档位
        /// <summary>
        /// 添加积分档位
        /// </summary>
        /// <param name="gradeIndex"></param>
        /// <param name="gradeName"></param>
        /// <param name="rate"></param>
        /// <param name="expireDate"></param>
        /// <returns></returns>
        public virtual int InsertScoreRole(int gradeIndex, string gradeName, decimal rate, DateTime? expireDate)
        {
            // {4} adds the ExpireDate column name and {3} its quoted value only when expireDate
            // has a value. A null date leaves the column out of the insert entirely.
            string strSql = "insert into dbo.Web_ScoreRole (GradeIndex,GradeName,ScoreRate{4}) values({0}, '{1}', {2}{3})";
            string strCurrentSql = string.Format(strSql, gradeIndex, EscapeSqlQuotes(gradeName), rate,
                expireDate.HasValue ? string.Format(", '{0}'", expireDate) : string.Empty,
                expireDate.HasValue ? ",ExpireDate" : string.Empty);
            return DbHelper.ExecuteNonQuery(strCurrentSql);
        }

        /// <summary>
        /// 修改积分档位
        /// </summary>
        /// <param name="oldGradeIndex"></param>
        /// <param name="gradeIndex"></param>
        /// <param name="gradeName"></param>
        /// <param name="rate"></param>
        /// <param name="expireDate"></param>
        /// <returns></returns>
        public virtual int UpdateScoreRole(int oldGradeIndex, int gradeIndex, string gradeName, decimal rate, DateTime? expireDate)
        {
            // GradeIndex acts as the key: the row found by oldGradeIndex is renumbered to
            // gradeIndex. With no expireDate the ExpireDate column is not touched, so this method
            // cannot clear a date that is already set.
            string strSql = "update dbo.Web_ScoreRole set GradeIndex={1}, GradeName='{2}', ScoreRate={3}{4} where GradeIndex={0}";
            string strCurrentSql = string.Format(strSql, oldGradeIndex, gradeIndex, EscapeSqlQuotes(gradeName), rate,
                expireDate.HasValue ? string.Format(" ,ExpireDate='{0}'", expireDate) : string.Empty);
            return DbHelper.ExecuteNonQuery(strCurrentSql);
        }

        /// <summary>
        /// 读取所有积分等级
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetScoreRoleAll()
        {
            // Returns only grades that never expire or that expire in the future.
            string strSql = "SELECT * FROM dbo.Web_ScoreRole where ExpireDate IS NULL or ExpireDate>GetDate()";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 删除积分等级
        /// </summary>
        /// <param name="gradeIndex"></param>
        /// <returns></returns>
        public virtual int DeleteScoreRoleByGradeIndex(int gradeIndex)
        {
            // Deletes every row with this GradeIndex, whether or not it has expired.
            string strSql = string.Format("delete from dbo.Web_ScoreRole where GradeIndex={0}", gradeIndex);
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 根据传入的等级查询当前等级和最近一个等级
        /// </summary>
        /// <param name="grade"></param>
        /// <returns></returns>
        public virtual DataTable GetScoreRoleByGrade(int grade)
        {
            // Finds the nearest live grade at or above the given index. With live grades 1, 3 and
            // 5, grade 2 returns grade 3, grade 5 returns grade 5, and grade 6 returns an empty
            // table.
            string strSql = string.Format("select top 1 * from Web_ScoreRole where GradeIndex>={0} and (ExpireDate IS NULL or ExpireDate>GetDate()) order by GradeIndex asc", grade);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 根据传入的等级查询是否存在此等级
        /// </summary>
        /// <param name="gradeIndex"></param>
        /// <returns></returns>
        public virtual DataTable GetScoreRoleByGradeIndex(int gradeIndex)
        {
            // Looks for an exact match among live grades only, so an expired grade with this index
            // is not found.
            string strSql = string.Format("select * from Web_ScoreRole where GradeIndex={0} and (ExpireDate IS NULL or ExpireDate>GetDate())", gradeIndex);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 通过等级名称查询
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual DataTable GetScoreRoleSearch(string name)
        {
            // Returns live grades whose name contains the text, ordered by GradeIndex.
            string strSql = string.Format("SELECT * FROM Web_ScoreRole WHERE (ExpireDate IS NULL or ExpireDate>GetDate()) and GradeName like '%{0}%' ORDER BY GradeIndex", EscapeSqlQuotes(name));
            return DbHelper.ExecuteDataTable(strSql);
        }

        #endregion

        #region 支付方式管理

        /// <summary>
        /// 支付方式维护
        /// </summary>
        /// <param name="isLogin"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexpaymentsearch(string isLogin)
        {
            string cmdText = "SELECT * FROM Web_Payment";
            // When isLogin is "0" the UserCard plugin is excluded. Any other value, null included,
            // returns every payment.
            if (isLogin == "0") cmdText = cmdText + " WHERE DllName != 'UserCard' ";
            return DbHelper.ExecuteDataTable(cmdText);
        }

        /// <summary>
        /// 删除支付插件
        /// </summary>
        /// <param name="dllname"></param>
        /// <returns></returns>
        public virtual int DeletePayment(string dllname)
        {
            // Deletes every payment row whose dllname matches the given name.
            string cmdText = "DELETE FROM Web_Payment WHERE dllname = '" + EscapeSqlQuotes(dllname) + "'";
            return DbHelper.ExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// 增加安装插件
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public virtual int InsertPayment(Payment info)
        {
            // Inserts the seven plugin values in column order, each one inside quotes.
            string sql = "INSERT INTO Web_Payment (DllName, Name, Description, DefaultDescription, IsACT, Version, Author) VALUES ('"
                        + info.DllName + "','"
                        + info.Name + "','"
                        + info.Description + "','"
                        + info.DefaultDescription + "','"
                        + info.IsAct + "','"
                        + info.Version + "','"
                        + info.Author + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 根据dllname获取响应的实体信息
        /// </summary>
        /// <param name="dllname"></param>
        /// <returns></returns>
        public virtual DataTable GetPaymentByName(string dllname)
        {
            // Returns the payment rows whose dllname matches the given name.
            string cmdText = "SELECT * FROM Web_Payment WHERE dllname = '" + EscapeSqlQuotes(dllname) + "'";
            return DbHelper.ExecuteDataTable(cmdText);
        }

        /// <summary>
        /// 编辑支付插件
        /// </summary>
        /// <param name="dllname"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public virtual int UpdatePayment(string dllname, Payment info)
        {
            // Changes only Name, Description and QueryArray. DllName identifies the row, and every
            // other column keeps its value.
            string sql = "UPDATE Web_Payment SET Name = '" + EscapeSqlQuotes(info.Name)
                        + "',Description = '" + EscapeSqlQuotes(info.Description) + "',QueryArray = '" + EscapeSqlQuotes(info.QueryArray) + "'  WHERE DllName = '" + EscapeSqlQuotes(dllname) + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 编辑状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual DataTable PaymentByName(string id)
        {
            // Looks rows up by the id column, not by name, comparing it with a quoted literal.
            string cmdText = "SELECT * FROM Web_Payment WHERE [id] = '" + EscapeSqlQuotes(id) + "'";
            return DbHelper.ExecuteDataTable(cmdText);
        }
        #endregion
    }
}
