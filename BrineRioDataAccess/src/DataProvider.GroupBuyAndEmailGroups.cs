/*
 * Builds SQL text for the DataProvider partial class and runs it through DbHelper, covering
 * picture categories, group buys, email groups and categories, subscriptions, admin logs, units
 * and category listings. Most caller-supplied values reach the SQL through the private helpers at
 * the end of the class. Text is quote-doubled, ids and amounts are reparsed as numbers, and column
 * names and sort directions are checked, so a malformed value throws before any statement runs.
 * The group buy methods feed each other: the current tier price depends on the BuyCount that
 * GetIndexgroupbuycount reads and UpdateGroupbuyCount raises, and RecordFrozen reads the available
 * balance from GetIndexusercardmoney before freezing money in one transaction. The two paged
 * listings cut a window out of a sorted result with nested TOP queries that reverse the ordering.
 */
using System;
using System.Data;
using System.Globalization;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using System.Collections.Generic;
using System.Text;

namespace BrineRio.Data.Access
{
    /// <summary>
    /// 数据提供者
    /// </summary>
    public partial class DataProvider : IDataProvider {
        
	#region Web_PictureCategory
		/// <summary>
		/// 新增图片管理
		/// </summary>
		/// <returns>返回影响真实条数</returns>
		public int InsertPictureCategory(PictureCategory info){
					string strTemp;
			// Name and Description are embedded as quoted literals with single quotes doubled, so
			// a value such as it's is stored as it's rather than ending the literal early.
			strTemp = "INSERT INTO Web_PictureCategory ([Name], Description) VALUES ('" +                        EscapeSqlText(info.Name) + "','" +                                        EscapeSqlText(info.Description) + "')";
			return DbHelper.ExecuteNonQuery(strTemp);
		}
        

		/// <summary>
		/// 修改图片管理
		/// </summary>
		/// <param name="id">图片管理编号</param>
		/// <returns>返回影响真实条数</returns>
		public int UpdatePictureCategory(string id, PictureCategory info){
					string strTemp;
			// The id is reparsed as a whole number, so a non-numeric id throws before the UPDATE
			// is sent. Both text columns are always overwritten, even when the info values are
			// empty.
			strTemp = "UPDATE Web_PictureCategory SET [Name] = '" + EscapeSqlText(info.Name) + "',[Description] = '" + EscapeSqlText(info.Description) +                      "' WHERE [id] = " + SqlInteger(id) + "";
			return DbHelper.ExecuteNonQuery(strTemp);
		}
				

		/// <summary>
		/// 删除图片管理
		/// </summary>
		/// <param name="ids">图片管理串</param>
		public int DeletePictureCategory(string ids){
					string strTemp;
			// ids is a comma-separated list such as "3,7,9". Each item must parse as an integer,
			// so an empty string or a trailing comma throws instead of deleting nothing.
			strTemp = "DELETE FROM Web_PictureCategory WHERE [id] IN (" + SqlIntegerList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strTemp);	
		}

        /// <summary>
        /// 得到图片信息检索
        /// </summary>
        public DataTable GetPictureSearch(string Name, string CategoryID) {
            string strSql = "SELECT * FROM Web_Picture WHERE 1=1";
            // An empty Name adds no filter. A null Name passes the != "" test and becomes an empty
            // pattern, LIKE '%%'.
            if (Name != "") strSql = strSql + " AND [Name] LIKE '%" + EscapeSqlText(Name) + "%'";
            // CategoryID must be an integer or empty. An empty value leaves the category
            // unrestricted.
            if (CategoryID != "") strSql = strSql + " AND CategoryID = " + SqlInteger(CategoryID) + "";
            strSql = strSql + " ORDER BY [id] DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        #endregion



        #region datalistproducttop
        /// <summary>
        /// 得到团购展示管理
        /// </summary>
        public DataTable GetIndexgroupbuysearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList) {
            string strSql = string.Empty;
            StringBuilder strWhere = new StringBuilder();
            StringBuilder strSqlWhreValue = new StringBuilder();
            string sortdirection = string.Empty;
            string sortfield = String.Empty;
            // Callers separate fields with $ instead of commas. After the swap, each field must
            // pass the column-name check or "*".
            FieldList = SqlColumnList(FieldList.Replace("$", ","));
            // Square brackets are stripped so that a start number passed as "[20]" is read as
            // "20".
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");
            //排序信息
            if (SortField.Trim() == "0") SortField = "OrderID";
            if (SortDirection.Trim() == "0") SortDirection = "DESC";
            SortField = SqlColumn(SortField);
            SortDirection = SqlSortDirection(SortDirection);
            // sortdirection holds the opposite of SortDirection. The middle query of the paged
            // branch uses it to reverse the order and take rows from the far end. A
            // case-insensitive match means "desc" is also treated as descending.
            if (string.Equals(SortDirection.Trim(), "DESC", StringComparison.OrdinalIgnoreCase)) sortdirection = ""; else sortdirection = "DESC";
            if (StartNumber == "") StartNumber = "0";

            //查询条件（过滤条件）
            if (Count.Trim() == "" || Count.Trim() == "0") strWhere.Append("SELECT " + FieldList + " FROM Web_GroupBuy"); else strWhere.Append("SELECT TOP " + SqlInteger(Count) + " " + FieldList + " FROM Web_GroupBuy");
            strWhere.Append(" WHERE 1=1");

            //查询总数
            int allProductCount = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_GroupBuy WHERE 1=1 " + strSqlWhreValue.ToString()));

            // Paging needs StartNumber and Count to be numeric here. int.Parse throws on an empty
            // or non-numeric Count in this branch.
            if (StartNumber != "0") {
                int ct = int.Parse(StartNumber) + int.Parse(Count);
                if (ct > allProductCount) {
                    // The last page is clipped to the rows that remain. Example: StartNumber 20,
                    // Count 10, total 25 gives ct 30, which exceeds 25 by 5, so Count becomes 5.
                    Count = (int.Parse(Count) - (ct - allProductCount)).ToString();
                }
                // A start beyond the end leaves a negative count. Example: StartNumber 30, Count
                // 10, total 25 gives 10 − 15 = −5, which is raised to 0 so the TOP clause stays
                // valid.
                if (int.Parse(Count) < 0) Count = "0";
                strWhere = new StringBuilder();
                strWhere.Append(" SELECT " + FieldList + " FROM Web_GroupBuy WHERE ID IN (");
                // Count here has already gone through int.Parse or int.ToString, so it is a plain
                // number.
                strWhere.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                //子查询
                strWhere.Append(" SELECT TOP " + ct + " id ," + SortField + " AS OrderID FROM Web_GroupBuy WHERE 1=1");
                strWhere.Append(strSqlWhreValue.ToString());
                strWhere.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                // Ordering the ct rows the opposite way and taking TOP Count keeps the last Count
                // of them. Example: ct 30 and Count 5 keep rows 26–30 of the sorted list.
                strWhere.Append(" ORDER BY Tmp.OrderID " + sortdirection + "");
                strWhere.Append(" )");
            } else {
                strWhere.Append(strSqlWhreValue.ToString());
            }
            // Both branches end with the requested order. In the paged branch this re-sorts the
            // selected ids, since the IN list carries no order.
            strWhere.Append(" ORDER BY " + SortField + " " + SortDirection + "");
            DataTable dt = DbHelper.ExecuteDataTable(ConvertReplace(strWhere.ToString()));

            // Each row carries the unpaged total so a caller can work out the page count from any
            // row. Assigning the string converts it to the column's int type.
            dt.Columns.Add("TotalNum", typeof(int));
            for (int i = 0; i < dt.Rows.Count; ++i) {
                dt.Rows[i]["TotalNum"] = allProductCount.ToString();
            }

            return dt;
        }





        /// <summary>
        /// 获得团购信息详细
        /// </summary>
        public DataTable GetIndexgroupbuydetail(string id, string FieldList) {
            string strSql = string.Empty;
            // An empty or null id becomes 0. The $ separators are turned into commas so the list
            // can be checked as columns.
            if (id == "" || id == null) id = "0"; FieldList = FieldList.Replace("$", ",");
            // Square brackets are stripped so that "[15]" is read as 15 before the integer check.
            id = id.Replace("[", "").Replace("]", "");
            strSql = "SELECT " + SqlColumnList(FieldList) + " FROM Web_GroupBuy  WHERE [id]=" + SqlInteger(id);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获得团购价格详细
        /// </summary>
        public DataTable GetIndexgroupbuyprice(string id, string FieldList) {
            string strSql = string.Empty;
            if (id == "" || id == null) id = "0"; FieldList = FieldList.Replace("$", ",");
            id = id.Replace("[", "").Replace("]", "");
            // Price tiers come back lowest quantity threshold first, one row per tier of the group
            // buy.
            strSql = "SELECT " + SqlColumnList(FieldList) + " FROM Web_GroupBuyCondition WHERE GroupBuyID=" + SqlInteger(id) + " ORDER BY [Count] ASC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获得当前团购价格
        /// </summary>
        public string GetIndexgroupbuynowprice(string id) {
            // The current BuyCount is placed as a number on the left of the comparison. Among the
            // tiers whose threshold it has reached, the largest threshold sorts first. Example:
            // tiers at 10 for 90 and 50 for 80 with BuyCount 30 match only the 10 tier, giving 90.
            string strSql = "SELECT [Price] FROM Web_GroupBuyCondition WHERE " + GetIndexgroupbuycount(id) + " >= [Count] AND GroupBuyID=" + SqlInteger(id) + " ORDER BY [Count] DESC";
            DataTable dt = DbHelper.ExecuteDataTable(strSql);
            // When no tier threshold has been reached yet, the price falls back to the MemberPrice
            // of the product linked to the group buy.
            if (dt.Rows.Count == 0) {
                strSql = "SELECT MemberPrice FROM Web_Product P INNER JOIN Web_GroupBuy G ON G.ProductID = P.[ID] WHERE G.[ID] = " + SqlInteger(id) + "";
                return DbHelper.ExecuteString(strSql);
            } else {
                return dt.Rows[0][0].ToString();
            }
        }

        /// <summary>
        /// 获得当前有多少件
        /// </summary>
        public string GetIndexgroupbuycount(string id) {
            string strSql = "SELECT BuyCount FROM Web_GroupBuy WHERE [id] = " + SqlInteger(id) + "";
            // Returns BuyCount as text. GetIndexgroupbuynowprice embeds this value directly in its
            // tier comparison.
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 得到会员资金
        /// </summary>
        public string GetIndexusercardmoney(string username) {
            // The available balance is the card amount minus FrozenDeposit. A user with no card
            // row counts the card amount as 0, so the result is the negated frozen amount.
            string strSql = " SELECT \t\tIIF(ISNULL(UC.CardPrise),'0',UC.CardPrise) - U.FrozenDeposit AS CardPrise " +
                            " FROM \t\tWeb_User U " +
                            " LEFT JOIN \tWeb_UserCard UC ON \t\t\tUC.username = U.name " +
                            " WHERE \t\tU.name = '" + EscapeSqlText(username) + "'";
            DataTable dt = DbHelper.ExecuteDataTable(strSql);
            // A user name that matches no row yields "0" rather than an empty string.
            if (dt.Rows.Count == 0) {
                return "0";
            } else return dt.Rows[0]["cardprise"].ToString();
        }

        /// <summary>
        /// 得到会员当前已团多少件
        /// </summary>
        public string GetIndexusergroupbuycount(string id, string username) {
            // Sums the quantities this user has logged for one group buy. The IIF turns the NULL
            // sum of an empty set into 0.
            string strSql = "SELECT" +
                            "  IIF(ISNULL(SUM([Count])), '0',SUM([Count])) AS [Num]" +
                            " FROM" +
                            "  Web_GroupBuyLog" +
                            " WHERE" +
                            "  GroupBuyID = " + SqlInteger(id) + "" +
                            " AND" +
                            "  UserName = '" + EscapeSqlText(username) + "'";
            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 更新团购数量
        /// </summary>
        public int UpdateGroupbuyCount(string id, string count) {
            // The increment happens inside a single UPDATE, so it adds to the stored value rather
            // than overwriting it. A signed count such as "-2" passes the integer check and lowers
            // BuyCount.
            string strSql = "UPDATE Web_GroupBuy SET buycount = buycount + " + SqlInteger(count) + " WHERE [id] =" + SqlInteger(id) + "";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 插入团购记录
        /// </summary>
        public int InsertGroupbuy(string username, string groupid, string count, Order info) {
            // The sixteen column names and the sixteen values below are matched by position, so a
            // column added or moved must be added or moved in both lists. groupid and count are
            // written as quoted text rather than checked as numbers.
            string strSql = "INSERT INTO   Web_GroupBuyLog" +
                            " (               GroupBuyID," +
                            "              UserName," +
                            "               SendName," +
                            "               SendTel," +
                            "               SendMobile," +
                            "               SendEmail," +
                            "               ReceiveName," +
                            "               ReceiveTel," +
                            "               ReceiveMobile," +
                            "               ReceivePostCode," +
                            "               ReceiveAddress," +
                            "               ReceiveSex," +
                            "               Payment," +
                            "               Delivery," +
                            "               [Remark]," +
                            "               [Count]" +
                            " ) VALUES " +
                            " (               '" + EscapeSqlText(groupid) + "'," +
                            "               '" + EscapeSqlText(username) + "'," +
                            "               '" + EscapeSqlText(info.SendName) + "'," +
                            "               '" + EscapeSqlText(info.SendTel) + "'," +
                            "               '" + EscapeSqlText(info.SendMobile) + "'," +
                            "               '" + EscapeSqlText(info.SendEmail) + "'," +
                            "               '" + EscapeSqlText(info.ReceiveName) + "'," +
                            "               '" + EscapeSqlText(info.ReceiveTel) + "'," +
                            "               '" + EscapeSqlText(info.ReceiveMobile) + "'," +
                            "               '" + EscapeSqlText(info.ReceivePostCode) + "'," +
                            "               '" + EscapeSqlText(info.ReceiveAddress) + "'," +
                            "               '" + EscapeSqlText(info.ReceiveSex) + "'," +
                            "               '" + EscapeSqlText(info.Payment) + "'," +
                            "               '" + EscapeSqlText(info.Delivery) + "'," +
                            "               '" + EscapeSqlText(info.Remark) + "'," +
                            "               '" + EscapeSqlText(count) + "'" +
                            " )";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 插入冻结账目
        /// </summary>
        public int RecordFrozen(string username, string money, string remark) {
            string sql = "";
            List<string> sqllist = new List<string>();
            string score = string.Empty;
            // The current Score is copied into the freeze log. A user with no row is logged with
            // score 0.
            DataTable scoreDT = DbHelper.ExecuteDataTable("SELECT Score FROM Web_User WHERE [Name] = '" + EscapeSqlText(username) + "'");
            if (scoreDT.Rows.Count == 0) {
                score = "0";
            } else {
                score = scoreDT.Rows[0][0].ToString();
            }

            // The balance is read before the freeze is applied, so the logged Price is the
            // available amount before this deduction.
            string cardprice = GetIndexusercardmoney(username);

            // Money is parsed inside the try, so a malformed amount is caught like a database
            // failure and returns 0. The score query above runs outside the try, so its errors
            // propagate.
            try {
                //记录冻结
                sql = "INSERT INTO Web_FrozenLog(" +
                            "  UserName," +
                            "  FrozenDeposit," +
                            "[Score]," +
                            "  FrozenScore," +
                            "[Price]," +
                            "  Causation" +
                            "  ) VALUES (" +
                            "  '" + EscapeSqlText(username) + "'," +
                            "   " + SqlDecimal(money) + ",   " + score +
                            ",   0,   " + cardprice + ",  '" + EscapeSqlText(remark) + "'" +
                            "  ) ";
                // Both statements go into one list and are handed to ExcuteTransactionSql
                // together. The log row and the FrozenDeposit increase are meant to be applied as
                // a unit.
                sqllist.Add(sql);
                //扣冻结金额
                sql = "UPDATE Web_User SET FrozenDeposit = FrozenDeposit + " + SqlDecimal(money) + " WHERE [Name] = '" + EscapeSqlText(username) + "' ";
                sqllist.Add(sql);
                DbHelper.ExcuteTransactionSql(sqllist);
                // The result is -1 when the transaction call returns without throwing and 0 when
                // any exception is caught. It is not a row count.
                return -1;
            } catch {
                return 0;
            }
        }



        /// <summary>
        /// 得到全部团购信息
        /// </summary>
        public DataTable GetGroupAll() {
            string strSql = " SELECT * FROM Web_GroupBuy ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 团购记录浏览
        /// </summary>
        public int RecordGroupbuyHits(string id) {
            // Adds one to HitCount in a single statement, so concurrent views each add one. A
            // non-integer id throws before the UPDATE runs.
            string sql = "UPDATE Web_GroupBuy SET HitCount = HitCount + 1 WHERE [id] = " + SqlInteger(id) + "";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 得到团购相关信息
        /// </summary>
        public DataTable GetGroupPayMent(string id) {
            // Returns one row per price tier, with the group's price, BuyCount and product Weight
            // repeated on each row. Because both joins are inner joins, a group buy with no tiers
            // or no matching product returns no rows.
            string sql = string.Format("SELECT GB.Price,GB.BuyCount,GBC.[Count],GBC.Price AS ConditionPrice,P.Weight FROM Web_GroupBuy GB INNER JOIN Web_GroupBuyCondition GBC ON GB.ID=GBC.GroupBuyID INNER JOIN Web_Product P ON GB.ProductID=P.ID "
                + " WHERE GB.ID={0} ORDER By GBC.[Count] ASC", SqlInteger(id));
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion


        #region EmailGroup
	
		/// <summary>
		/// 获得邮件分组
		/// </summary>
		public DataTable GetEmailGroup(){
			string strSql;
			strSql = "SELECT * FROM Web_EmailGroup  ORDER BY id DESC";
			return DbHelper.ExecuteDataTable(strSql);
		}

		/// <summary>
		/// 获得邮件分组检索
		/// </summary>
		public DataTable GetEmailGroupSearch(string txtName){
			string strSql = "SELECT * FROM Web_EmailGroup WHERE 1=1 ";
			if (txtName != "") {
				// An empty search name lists every group, newest id first.
				strSql = strSql + " AND [Name] like '%" + EscapeSqlText(txtName) + "%'";
			}
			strSql = strSql + " ORDER BY id DESC ";
			return DbHelper.ExecuteDataTable(strSql);
		}
		
		/// <summary>
		/// 得到邮件分组信息
		/// </summary>
		/// <param name="id">邮件分组编号</param>
		public DataTable GetEmailGroupById(string id){
			string strSql;
			// The id must parse as an integer, so an empty id throws rather than returning an
			// empty table.
			strSql = "SELECT * FROM Web_EmailGroup WHERE [id]=" + SqlInteger(id);
			return DbHelper.ExecuteDataTable(strSql);
		}

		/// <summary>
		/// 新增邮件分组
		/// </summary>
		/// <returns>返回影响真实条数</returns>
		public int InsertEmailGroup(EmailGroup info){
			string strTemp;
			strTemp = "INSERT INTO Web_EmailGroup([Name], Description ) VALUES ('" + 
					EscapeSqlText(info.Name) + "','" + 
					EscapeSqlText(info.Description) + "')";
			return DbHelper.ExecuteNonQuery(strTemp);
		}

		/// <summary>
		/// 修改邮件分组
		/// </summary>
		/// <param name="id">邮件分组编号</param>
		/// <returns>返回影响真实条数</returns>
		public int EditEmailGroup(EmailGroup info,string id){
			string strTemp;
			strTemp = "UPDATE Web_EmailGroup SET [Name] = '" + EscapeSqlText(info.Name) +
						"', Description = '" + EscapeSqlText(info.Description) + 
						"' WHERE id = " + SqlInteger(id);
			return DbHelper.ExecuteNonQuery(strTemp);
		}
				
		/// <summary>
		/// 删除邮件分组
		/// </summary>
		/// <param name="ids">邮件分组串</param>
		/// <returns>返回影响真实条数</returns>
		public int DeleteEmailGroup(string ids) {
			string strTemp;
			// Every item in the comma-separated ids must be an integer. Whitespace around items is
			// accepted by the parse, so "1, 2" works.
			strTemp = "DELETE FROM web_EmailGroup WHERE [id] IN(" + SqlIntegerList(ids) + ")";

            return DbHelper.ExecuteNonQuery(strTemp);
		}
        #endregion
	
        #region Web_EmailCategory
	
		/// <summary>
		/// 获得邮件类别
		/// </summary>
		public DataTable GetEmailCategory(){
			string strSql;
			strSql = "SELECT * FROM Web_EmailCategory  ORDER BY id DESC";
			return DbHelper.ExecuteDataTable(strSql);
		}

		/// <summary>
		/// 获得邮件类别检索
		/// </summary>
		public DataTable GetEmailCategorySearch(string txtName){
			string strSql = "SELECT * FROM web_EmailCategory WHERE 1=1 ";
			if (txtName != "") {
				strSql = strSql + " AND [Name] like '%" + EscapeSqlText(txtName) + "%'";
			}
			strSql = strSql + " ORDER BY [id] desc ";
			return DbHelper.ExecuteDataTable(strSql);
		}
		
		/// <summary>
		/// 得到邮件类别信息
		/// </summary>
		/// <param name="id">邮件类别编号</param>
		public DataTable GetEmailCategoryById(string id){
			string strSql;
			strSql = "SELECT * FROM Web_EmailCategory WHERE [id]=" + SqlInteger(id);
			return DbHelper.ExecuteDataTable(strSql);
		}

		/// <summary>
		/// 新增邮件类别
		/// </summary>
		/// <returns>返回影响真实条数</returns>
		public int InsertEmailCategory(EmailCategory info){
			string strTemp;
			strTemp = "INSERT INTO Web_EmailCategory([Name], Description ) VALUES ('" + 
					EscapeSqlText(info.Name) + "','" + 
					EscapeSqlText(info.Description) + "')";

			return DbHelper.ExecuteNonQuery(strTemp);
		}

		/// <summary>
		/// 修改邮件类别
		/// </summary>
		/// <param name="id">邮件类别编号</param>
		/// <returns>返回影响真实条数</returns>
		public int EditEmailCategory(EmailCategory info,string id){
			string strTemp;
			strTemp = "UPDATE Web_EmailCategory SET [Name] = '" + EscapeSqlText(info.Name) +
						"', Description = '" + EscapeSqlText(info.Description) + 
						"' WHERE [id] = " + SqlInteger(id);
			return DbHelper.ExecuteNonQuery(strTemp);
		}
				
		/// <summary>
		/// 删除邮件类别
		/// </summary>
		/// <param name="ids">邮件类别串</param>
		/// <returns>返回影响真实条数</returns>
		public int DeleteEmailCategory(string ids) {
			string strTemp;
			// The extra condition means the row with id 1 is never removed, even when 1 appears in
			// ids.
			strTemp = "DELETE FROM web_EmailCategory WHERE [id] IN(" + SqlIntegerList(ids) + ") AND [id]<>1";

            return DbHelper.ExecuteNonQuery(strTemp);
		}
        #endregion
	
        #region IndexSubcategory
        /// <summary>
        /// 邮件订阅
        /// </summary>
        public DataTable GetIndexsubcategory() {
            string strSql = "";
            return DbHelper.ExecuteDataTable(strSql);
        }
	
		/// <summary>
		/// 生成新订阅用户
		/// </summary>
		public int InsertNewSubscription(Subscription info){
			string strTemp;
			// SubscriptionCategoryID is written as a quoted, escaped text value rather than being
			// checked as an integer.
			strTemp = "INSERT INTO Web_Subscription(UserName, [Email], SubscriptionCategoryID ) VALUES ('" + 
					EscapeSqlText(info.UserName) + "','" +
					EscapeSqlText(info.Email) + "','" +
					EscapeSqlText(info.SubscriptionCategoryID) + "')";
			return DbHelper.ExecuteNonQuery(strTemp);
		}
        #endregion


        #region AdminLog

        /// <summary>
        /// 获得管理员登录日志
        /// </summary>
        public DataTable GetAdminLog() {
            string strSql;
            // Log rows whose admin has been removed still appear, because of the LEFT JOIN. The
            // IIF puts the literal text ISNULL in their name column.
            strSql = "SELECT p.*,IIF(ISNULL(c.TrueName),'ISNULL',c.TrueName) AS name FROM Web_AdminLog p LEFT JOIN Web_Admin c ON c.[ID]=p.Adminid ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获得管理员登录日志检索
        /// </summary>
        public DataTable GetAdminLogSearch(string txtName, string ip, string startdate, string enddate) {
            string strSql = "SELECT p.*,IIF(ISNULL(c.TrueName),'ISNULL',c.TrueName) AS [name] FROM Web_AdminLog p LEFT JOIN Web_Admin c ON c.[ID]=p.Adminid WHERE 1=1 ";
            if (txtName != "") {
                // The name filter matches admins by partial TrueName through a subquery. A name
                // that matches no admin returns no log rows.
                strSql = strSql + " AND p.AdminId IN (SELECT ID FROM Web_Admin WHERE Truename LIKE '%" + EscapeSqlText(txtName) + "%')";
            }
            if (ip != "") {
                strSql = strSql + " AND p.[ip] LIKE '%" + EscapeSqlText(ip) + "%'";
            }
            if (startdate != "") {
                // DATEDIFF in days from the log date to the start date is at most 0 only when the
                // log falls on or after the start day. The time of day is ignored.
                strSql = strSql + " AND DATEDIFF('d',date,'" + EscapeSqlText(startdate) + "') <= 0";
            }
            if (enddate != "") {
                // The end test is the mirror image: the log date is on or before the end day. With
                // both bounds set, the range is inclusive at both ends.
                strSql = strSql + " AND DATEDIFF('d',date,'" + EscapeSqlText(enddate) + "') >= 0";
            }
            strSql = strSql + " ORDER BY p.id desc ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 删除管理员登录日志
        /// </summary>
        public int DeleteAdminLog(string ids) {
            string strTemp;
            strTemp = "DELETE FROM web_AdminLog WHERE id in(" + SqlIntegerList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strTemp);
        }

        /// <summary>
        /// 删除指定日期范围内日志
        /// </summary>
        public int DeleteAdminLogByDate(string startdate, string enddate) {
            string strTemp;
            // Each empty bound adds no condition. With both dates empty, the WHERE reduces to 1=1
            // and every log row is deleted.
            strTemp = "DELETE FROM web_AdminLog WHERE 1=1 ";
            if (startdate != "") {
                // Uses the same inclusive day comparison as GetAdminLogSearch, so a range searched
                // there deletes exactly the rows that were listed.
                strTemp = strTemp + " AND DATEDIFF('d',date,'" + EscapeSqlText(startdate) + "') <= 0";
            }
            if (enddate != "") {
                strTemp += " AND DATEDIFF('d',date,'" + EscapeSqlText(enddate) + "') >= 0";
            }
            return DbHelper.ExecuteNonQuery(strTemp);
        }

        /// <summary>
        /// 记录日志信息
        /// </summary>
        public int InsertAdminLog(string adminid, string type, string record, string page, string ip) {
            // An empty admin id is stored as 0. A null adminid throws here, because Equals is
            // called on it.
            if (adminid.Equals("")) {
                adminid = "0";
            }
            string strTemp;
            // All five values, the admin id included, are written as quoted, escaped text.
            strTemp = "INSERT INTO Web_AdminLog([AdminID], [Type], [Record], [Page], [Ip] ) VALUES ( '" +
                    EscapeSqlText(adminid) + "','" +
                    EscapeSqlText(type) + "','" +
                    EscapeSqlText(record) + "','" +
                    EscapeSqlText(page) + "','" +
                    EscapeSqlText(ip) + "')";
            return DbHelper.ExecuteNonQuery(strTemp);
        }
        #endregion


        #region Unit
        /// <summary>
        /// 获得商品单位
        /// </summary>
        public DataTable GetUnit() {
            string strSql;
            strSql = "SELECT * FROM web_unit ORDER BY [id] DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获得商品单位检索
        /// </summary>
        public DataTable GetUnitSearch(string txtName) {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// 得到商品单位信息
        /// </summary>
        /// <param name="id">商品单位编号</param>
        public DataTable GetUnitById(string id) {
            string strSql;
            // The id is reparsed as an integer, so a malformed id throws before the query runs.
            strSql = "SELECT * FROM web_unit WHERE [id]=" + SqlInteger(id);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 新增商品单位
        /// </summary>
        /// <returns>返回影响真实条数</returns>
        public int InsertUnit(Unit info) {
            string strTemp;
            strTemp = "INSERT INTO Web_Unit([Name], [Code]) VALUES ('" +
                    EscapeSqlText(info.Name) + "','" +
                    EscapeSqlText(info.Code) + "')";
            return DbHelper.ExecuteNonQuery(strTemp);
        }

        /// <summary>
        /// 修改商品单位
        /// </summary>
        /// <param name="id">商品单位编号</param>
        /// <returns>返回影响真实条数</returns>
        public int EditUnit(Unit info, string id) {
            string strTemp;
            strTemp = "UPDATE Web_Unit SET [Name] = '" + EscapeSqlText(info.Name) +
                        "', [Code] = '" + EscapeSqlText(info.Code) +
                        "' WHERE [id] = " + SqlInteger(id);
            return DbHelper.ExecuteNonQuery(strTemp);
        }

        /// <summary>
        /// 删除商品单位
        /// </summary>
        /// <param name="ids">商品单位串</param>
        /// <returns>返回影响真实条数</returns>
        public int DeleteUnit(string ids) {
            string strTemp;
            // Each comma-separated item must be an integer. An empty ids string throws instead of
            // deleting nothing.
            strTemp = "DELETE FROM web_unit WHERE [id] in(" + SqlIntegerList(ids) + ")";

            return DbHelper.ExecuteNonQuery(strTemp);
        }
        #endregion



        #region Class/AllProduct

        /// <summary>
        /// Lists the child categories under one HeadID, optionally paged by StartNumber and Count,
        /// highest OrderID first. The HeadID condition is appended to whichever builder is current.
        /// In the paged case it lands inside the innermost subquery, before the closing ORDER BY
        /// clauses are added, so the order of these appends matters.
        /// </summary>
        public DataTable GetIndexcategorysearch(string CategoryID, string Count, string ChildCategoryID, string StartNumber, string FieldList) {
            string strTemp = string.Empty;
            StringBuilder strWhere = new StringBuilder();
            FieldList = FieldList.Replace("$", ",");
            CategoryID = CategoryID.Replace("[", "").Replace("]", "");
            if (StartNumber == "") StartNumber = "0";

            FieldList = SqlColumnList(FieldList);
            // A Count of "" or "0" returns every child. Otherwise TOP limits the non-paged result.
            if (Count.Trim() == "" || Count.Trim() == "0") strWhere.Append("SELECT " + FieldList + " FROM Web_Category"); else strWhere.Append("SELECT TOP " + SqlInteger(Count) + " " + FieldList + " FROM Web_Category");
            strWhere.Append(" WHERE 1=1");

            // Paging takes the first StartNumber + Count rows by OrderID descending, keeps the
            // last Count of them, and re-sorts those. Example: StartNumber 10 and Count 5 give an
            // inner TOP 15 and a middle TOP 5, which is rows 11–15. Unlike the group buy listing,
            // Count is not clipped here.
            if (StartNumber != "0") {
                strWhere = new StringBuilder();
                strWhere.Append(" SELECT " + FieldList + " FROM Web_Category WHERE ID IN (");
                strWhere.Append(" SELECT TOP " + SqlInteger(Count) + " Tmp.id FROM (");
                strWhere.Append(" SELECT TOP " + (int.Parse(StartNumber) + int.Parse(Count)) + " id ,OrderID AS OrderID FROM Web_Category WHERE 1=1");
            }


            bool isFirst = false;

            // An empty category id means HeadID 0.
            if (CategoryID == "") CategoryID = "0";
            if (ChildCategoryID == "0" || ChildCategoryID.Trim() == "") {
                strWhere.Append(" AND HeadID = " + SqlInteger(CategoryID));
            } else {
                // A non-zero ChildCategoryID swaps the category id for the value
                // GetCategoryByIndex returns for that index. That value is checked again as an
                // integer before it is embedded.
                CategoryID = GetCategoryByIndex(SqlInteger(CategoryID), int.Parse(ChildCategoryID));
                strWhere.Append(" AND HeadID = " + SqlInteger(CategoryID));
            }


            if (StartNumber != "0") {
                // These clauses close the inner and middle queries opened when paging began. They
                // must follow the HeadID condition so that condition filters the innermost query.
                strWhere.Append(" Order BY OrderID DESC) AS Tmp ");
                strWhere.Append(" ORDER BY Tmp.OrderID");
                strWhere.Append(" )");
            }
            // Both branches end with this order. In the paged case it re-sorts the ids taken from
            // the IN list.
            strWhere.Append(" ORDER BY OrderID DESC");

            return DbHelper.ExecuteDataTable(strWhere.ToString());
        }

        /// <summary>
        /// 得到类别显示
        /// </summary>
        public DataTable GetIndexcategorysearchsecond(string CategoryID) {
            CategoryID = CategoryID.Replace("[", "").Replace("]", "");
            string strWhere = "SELECT * FROM Web_Category WHERE headid = " + SqlInteger(CategoryID) + " ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(strWhere);
        }

        /// <summary>
        /// 得到列表显示
        /// </summary>
        public DataTable GetIndexcategorysecondsearch(string CategoryID, string Count, string ChildCategoryID, string StartNumber, string FieldList) {
            // The second, third and fourth level listings all delegate with unchanged arguments,
            // so they return the same result for the same input.
            return GetIndexcategorysearch(CategoryID, Count, ChildCategoryID, StartNumber, FieldList);
        }

        /// <summary>
        /// 得到列表显示
        /// </summary>
        public DataTable GetIndexcategorythirdsearch(string CategoryID, string Count, string ChildCategoryID, string StartNumber, string FieldList) {
            return GetIndexcategorysearch(CategoryID, Count, ChildCategoryID, StartNumber, FieldList);
        }

        /// <summary>
        /// 得到列表显示
        /// </summary>
        public DataTable GetIndexcategoryfourthsearch(string CategoryID, string Count, string ChildCategoryID, string StartNumber, string FieldList) {
            return GetIndexcategorysearch(CategoryID, Count, ChildCategoryID, StartNumber, FieldList);
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        private static string EscapeSqlText(object value) {
            // Doubling each single quote keeps a value inside its SQL literal: it's becomes it''s.
            // A null value becomes an empty literal.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 将整数值规范化为SQL数字文本
        /// </summary>
        private static string SqlInteger(string value) {
            // The value is parsed as a long in the invariant culture and written back out.
            // Example: " 42 " becomes 42, "+7" becomes 7 and "-3" stays -3. Empty, null,
            // non-numeric or out-of-range input throws, so nothing but digits and a sign reaches
            // the SQL.
            return long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 将逗号分隔的整数串规范化为SQL数字列表
        /// </summary>
        private static string SqlIntegerList(string values) {
            // Each comma-separated item is checked on its own. Example: "1, 2,3" becomes 1,2,3,
            // while "1,,3" throws on the empty item.
            string[] items = values.Split(',');
            for (int i = 0; i < items.Length; i++) {
                items[i] = SqlInteger(items[i]);
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// 将金额值规范化为SQL数字文本
        /// </summary>
        private static string SqlDecimal(string value) {
            // NumberStyles.Number accepts a sign, a decimal point and thousands separators.
            // Example: "1,234.50" becomes 1234.50, keeping the scale as written.
            return decimal.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 校验字段名
        /// </summary>
        private static string SqlColumn(string name) {
            // The name is trimmed first. Only letters, digits, underscore, square brackets and dot
            // are allowed, so [Name] and P.Price pass, but "Name DESC" fails on the space.
            string value = name.Trim();
            if (value.Length == 0) throw new ArgumentException("Invalid column name.", "name");
            foreach (char c in value) {
                if (!(char.IsLetterOrDigit(c) || c == '_' || c == '[' || c == ']' || c == '.')) {
                    throw new ArgumentException("Invalid column name.", "name");
                }
            }
            return value;
        }

        /// <summary>
        /// 校验逗号分隔的字段列表
        /// </summary>
        private static string SqlColumnList(string names) {
            string[] items = names.Split(',');
            for (int i = 0; i < items.Length; i++) {
                // A bare "*" is kept as is. Any other item must pass SqlColumn, so an empty item
                // such as in "a,,b" throws.
                items[i] = items[i].Trim() == "*" ? "*" : SqlColumn(items[i]);
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// 校验排序方向
        /// </summary>
        private static string SqlSortDirection(string direction) {
            string value = direction.Trim();
            // An empty direction is accepted and leaves the database default order. ASC or DESC
            // are returned in the case the caller gave, and anything else throws.
            if (value.Length == 0
                || string.Equals(value, "ASC", StringComparison.OrdinalIgnoreCase)
                || string.Equals(value, "DESC", StringComparison.OrdinalIgnoreCase)) {
                return value;
            }
            throw new ArgumentException("Invalid sort direction.", "direction");
        }
    }
}
