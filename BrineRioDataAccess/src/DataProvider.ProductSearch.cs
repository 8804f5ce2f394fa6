/*
 * Builds SQL text for searches over the product, category, image and brand tables, runs it through
 * DbHelper and returns DataTables; it also renders embedded media-player markup and inserts
 * product-view rows. GetIndexproductsearch takes string parameters, strips brackets, turns "||"
 * into commas and checks each value with IsInteger, IsColumnName or IsFieldList. It then collects
 * every filter in one WHERE fragment, which it uses twice: once for a COUNT(*) and once for either
 * a plain TOP query or a nested TOP window that skips StartNumber rows. GetIndexproductdetail
 * passes each row's video columns to VideoPlayer. GetPageData and ChangeOrderBy use the same
 * nested-TOP paging for any table. Text values are put inside quotes with single quotes doubled by
 * EscapeQuotedValue.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BrineRio.Data.Access
{
	/// <summary>
	/// 数据持久化类
	/// </summary>
	public partial class DataProvider : IDataProvider
	{

		/// <summary>
		/// 获取首页产品数据库数据
		/// </summary>
		/// <param name="CategoryID">类目ID</param>
		/// <param name="Count">产品个数</param>
		/// <param name="ShowDate">上新几天</param>
		/// <param name="SortField">排序字段</param>
		/// <param name="SortDirection">排序方式</param> 
		/// <param name="ChildCategoryID">子类数</param>
		/// <param name="IncludeExtent">是否包含扩展</param>
		/// <param name="StartNumber">起始位置</param>
		/// <param name="FieldList">字段列表</param>
		/// <param name="TypeIndex">筛选类型</param>
		/// <param name="Word">筛选关健字</param>
		/// <param name="vid">扩展属性</param>
		/// <param name="pid">扩展属性对应的PID</param>
		/// <param name="BrandName">扩展属性</param>
		/// <param name="BrandChildID">品牌子活动</param>
		/// <param name="guideChildID">导购子栏目</param>
		/// <param name="startPrice">最小价格</param>
		/// <param name="endPrice">最大价格</param>
		/// <param name="shortName">短名称</param>
		/// <returns>DataTable</returns>
		public DataTable GetIndexproductsearch(string CategoryID,string Count,string ShowDate,string IncludeChild,string SortField, string SortDirection, string ChildCategoryID, string IncludeExtent, string StartNumber, string FieldList, string TypeIndex, string Word, string vid, string pid, string BrandName, string BrandChildID, string guideChildID, string startPrice, string endPrice, string shortName)
		{
			// selectCommand holds the SELECT head, while whereSql collects only the " AND ..."
			// clauses, so the same filter text can later go into the count query, the plain query
			// and the paging subquery.
			System.Text.StringBuilder selectCommand = new System.Text.StringBuilder(500);
			System.Text.StringBuilder whereSql = new System.Text.StringBuilder();
			// Holds the reverse of the requested sort direction, which the middle level of the
			// paging query needs; it is set after SortDirection is settled.
			string rePlaceOrderBy = string.Empty;

			// Callers separate fields with "$", which is turned into commas here. If any entry is
			// neither "*" nor a plain column name, the whole list falls back to "*", so
			// "Name$Price" becomes "Name,Price" but "Name$Price desc" becomes "*".
			FieldList = FieldList.Replace("$",",");
			if(!IsFieldList(FieldList)) FieldList = "*";

			#region 初始SP传来的值

			// Square brackets are removed from every incoming value before any check, so a value
			// like "[12]" is validated and used as "12".
			StartNumber = StartNumber.Replace("[","").Replace("]","");
			CategoryID = CategoryID.Replace("[","").Replace("]","");
			Word = Word.Replace("[","").Replace("]","");
			SortField = SortField.Replace("[","").Replace("]","");
			BrandName = BrandName.Replace("[","").Replace("]","");
			SortDirection = SortDirection.Replace("[","").Replace("]","");
			// These values use "||" as their list separator; it becomes a comma so the later
			// Split(',') works, e.g. "0||12||5" becomes "0,12,5".
			vid = vid.Replace("[","").Replace("]","").Replace("||",",");
			pid = pid.Replace("[","").Replace("]","").Replace("||",",");
			Count = Count.Replace("[","").Replace("]","").Replace("||",",");
			BrandChildID = BrandChildID.Replace("[","").Replace("]","").Replace("||",",");
			guideChildID = guideChildID.Replace("[","").Replace("]","").Replace("||",",");
			startPrice = startPrice.Replace("[","").Replace("]","").Replace("||",",");    
			endPrice = endPrice.Replace("[","").Replace("]","").Replace("||",",");
			shortName = shortName.Replace("[","").Replace("]","").Replace("||",",");

			// SortField is placed into ORDER BY and the inner select list, so it must pass
			// IsColumnName; anything else, including an empty value or one with a space such as
			// "Price DESC", becomes OrderID.
			SortField = SortField.Trim();
			if(!IsColumnName(SortField)) SortField = "OrderID";
            // An empty direction, or any value that isn't ASC or DESC when ignoring case, becomes
            // DESC; a valid value is kept as it was typed, spaces included.
            if(SortDirection.Trim() == "") SortDirection = "DESC";
			else if(!SortDirection.Trim().Equals("ASC", StringComparison.OrdinalIgnoreCase) && !SortDirection.Trim().Equals("DESC", StringComparison.OrdinalIgnoreCase)) SortDirection = "DESC";
			
			// DESC maps to an empty string (the engine's default ascending order) and ASC maps to
			// "DESC", so the paging query can read the inner window backwards.
			if(SortDirection.Trim().Equals("DESC", StringComparison.OrdinalIgnoreCase)) rePlaceOrderBy = "";
			else rePlaceOrderBy = "DESC";
			// Non-integer or empty CategoryID and StartNumber become "0". An empty Count stays
			// empty, meaning no row limit, while a non-integer Count becomes "0".
			if(CategoryID == "" || !IsInteger(CategoryID)) CategoryID = "0";
			if(StartNumber == "" || !IsInteger(StartNumber)) StartNumber = "0";
			if(Count.Trim() != "" && !IsInteger(Count)) Count = "0";
			
			#endregion 初始SP传来的值

			#region SQL语句组合

			#region 选出显示的字段
			// An empty or "0" Count gives no TOP; Count "10" with fields "Name,Price" gives
			// "SELECT TOP 10 Name,Price FROM Web_Product".
			if( Count.Trim() == "" || Count.Trim() == "0" ) selectCommand.Append("SELECT " + FieldList +" FROM Web_Product");
			else selectCommand.Append("SELECT TOP "+Count+" " + FieldList + " FROM Web_Product");
			#endregion
			
			#region 基本信息处理

			// The always-true "1=1" lets every later clause start with AND, whichever of them are
			// added.
			selectCommand.Append(" WHERE 1=1"); //最开始处理

			#region 按日期

				// ShowDate N keeps products whose Date lies at most N days before now; "0", empty
				// or non-integer values add no date filter.
				if(ShowDate != "0" && ShowDate != "" && IsInteger(ShowDate)){//本页为首页时要用
					whereSql.Append(" AND DATEDIFF('day', Date, NOW()) <= " + ShowDate + " ");
				}
			
			#endregion 按日期

			#region 按类目查找

				// The category filter applies when either ID is non-zero. With a child index, that
				// child replaces CategoryID; e.g. CategoryID "5" and ChildCategoryID "2" look up
				// the second child of 5.
				if(ChildCategoryID != "0" || CategoryID != "0")
				{
					if(ChildCategoryID == "0" || ChildCategoryID.Trim() == "")
					{
						whereSql.Append(" AND (CategoryID = " + CategoryID);
					}
					else
					{
						// int.Parse throws FormatException when ChildCategoryID is not an integer.
						// GetCategoryByIndex returns "0" when the category has fewer children than
						// the index.
						CategoryID = GetCategoryByIndex(CategoryID,int.Parse(ChildCategoryID));
                        whereSql.Append(" AND (CategoryID = " + CategoryID);
					}
					// The ID is wrapped in commas so it matches only a whole entry of the
					// comma-framed list, e.g. ",17," is found in ",3,17,40," but not in ",117,".
					whereSql.Append(" OR INSTR(CategoryFamily, ',"+CategoryID+",') > 0");    //此算法中的CategoryFamily字段前后都加有半角逗号
					whereSql.Append(" OR INSTR(CategoryExtend, ',"+CategoryID+",' ) > 0)");      
				}
			
			#endregion 按类目查找

			#region 按关键字查找

			// The keyword is trimmed and its single quotes doubled before it is embedded in the
			// LIKE patterns.
			Word = Word.Trim();
			Word = EscapeQuotedValue(Word);
			// The clause is "AND (1=1 AND (words...) OR [Number] LIKE '%Word%')". Because AND
			// binds before OR, a row passes when all words match Name or Content, or when the
			// whole keyword matches Number.
			if(Word != "")
			{
				whereSql.Append(" AND (1=1");
				if(Word.IndexOf(" ") != -1)//空格来区分
				{
					// "red shoe" yields two tokens, each required in Name or Content. Consecutive
					// spaces produce empty tokens whose pattern '%%' places no limit on non-null
					// values.
					string[] tempProAuthor = Word.Split(' ');
					if(tempProAuthor.Length > 0)
					{
						whereSql.Append(" AND ( 1 = 1");
						for(int i = 0; i < tempProAuthor.Length; i++)
						{
							whereSql.Append(" AND ([Name] LIKE '%" + tempProAuthor[i] + "%' OR [Content] LIKE '%" + tempProAuthor[i] + "%')");
						}
						whereSql.Append(" )");
					}
				}
				else
				{
					whereSql.Append(" AND ([Name] LIKE '%" + Word + "%' OR [Content] LIKE '%" + Word + "%')");
				}
				whereSql.Append(" OR [Number] LIKE '%" + Word + "%')");//按商品编号的关健字
			}
			else
			{
				// With no keyword an always-true clause is added, so the fragment keeps its shape.
				whereSql.Append(" AND 1=1");
			}
			
			#endregion 按关键字查找

			#region 品牌

			// A numeric BrandName filters on BrandID after int.Parse normalises it (e.g. "007"
			// becomes "7"), and "0" means no brand filter. Text that fails int.Parse, including
			// numbers too large for int, lands in the catch and is matched exactly against
			// BrandName.
			if( BrandName.Trim() != "" )
			{
				try
				{
					BrandName = int.Parse(BrandName).ToString();

					if( BrandName != "0")
					{
						whereSql.Append(" AND BrandID = " + BrandName + "");
					}
				}
				catch
				{
					whereSql.Append(" AND BrandName = '" + EscapeQuotedValue(BrandName) + "'");
				}
			}

			#endregion 品牌

			#region 产品基本属性

			// These two conditions are always present: only on-sale products whose categoryID is
			// non-zero are returned.
			whereSql.Append(" AND IsOnSale = 1"); //已上架

            whereSql.Append(" AND categoryID <> 0");
			
			// TypeIndex picks one flag or stock condition; "7", empty, or any value not listed
			// adds nothing.
			switch(TypeIndex)
			{
				case "1":
					whereSql.Append(" AND IsRecommond = 1");
					break;
				case "2":
					whereSql.Append(" AND IsHot = 1");
					break;
				case "3":
					whereSql.Append(" AND IsSpecialOffer = 1");
					break;
				case "4":
					whereSql.Append(" AND IsNew = 1");
					break;
				case "5":
					whereSql.Append(" AND IsChangedBuy = 1");
					break;
				case "6":
					whereSql.Append(" AND IsChanged = 1");
					break;
				case "8":
					whereSql.Append(" AND [Storage] = 0");
					break;
				case "9":
					whereSql.Append(" AND [Storage] > 0");
					break;
			}
			


			#endregion 产品基本属性

			#region 处理扩展属性

			// When vid is not "0", each vid/pid pair adds its own IN subquery, so a product must
			// have all listed property values. The loop starts at index 1, so the first entry of
			// each list is not used: vid "0,12,5" with pid "0,3,4" filters on (12,3) and (5,4). A
			// pid list shorter than vid throws IndexOutOfRangeException.
			if( vid !="0" )
			{
				string[] vids = vid.Split(',');
				string[] pids = pid.Split(',');

				for(int i = 1; i < vids.Length; i++)
				{
					// Pairs where either side is not an integer are skipped, so they never reach
					// the SQL text.
					if(!IsInteger(vids[i]) || !IsInteger(pids[i])) continue;
					whereSql.Append(" AND [ID] IN");
					whereSql.Append(" (");
					whereSql.Append("      SELECT ProductID FROM Web_PropertyView WHERE (ValueID = " + vids[i] + " AND Pid = " + pids[i] + ")");
					whereSql.Append(" )");
				}
			}


			#endregion 处理扩展属性	

			#region 处理品牌、导购子活动

			// A non-zero integer BrandChildID keeps only products linked to that activity in
			// Web_ActivityProduct.
			if( BrandChildID != "0" && BrandChildID !="" && IsInteger(BrandChildID) )
			{
				whereSql.Append(" AND [ID] IN ");
				whereSql.Append(" (");
				whereSql.Append("      SELECT ProductID FROM Web_ActivityProduct WHERE ActivityID = " + BrandChildID + "");
				whereSql.Append(" )");
			}

			// A non-zero integer guideChildID keeps only products listed under that guide in
			// Web_GuideProduct.
			if( guideChildID != "0" && guideChildID !="" && IsInteger(guideChildID) )
			{
				whereSql.Append(" AND [ID] IN ");
				whereSql.Append(" (");
				whereSql.Append("      SELECT ProductID FROM Web_GuideProduct WHERE GuideID = " + guideChildID + "");
				whereSql.Append(" )");
			}

			#endregion 处理品牌、导购子活动	

			#region 前台会员折扣价格

			//最小价格
			if(startPrice != "" && startPrice != "0" && BrineRio.Common.utils.IsDecimal(startPrice))
			{
				// Both price bounds are inclusive and compare MemberPrice. An empty value, "0", or
				// one rejected by IsDecimal adds no bound.
				whereSql.Append(" AND MemberPrice >= " + startPrice + "");
			}

			//最大价格
			if(endPrice != "" && endPrice != "0" && BrineRio.Common.utils.IsDecimal(endPrice))
			{
				whereSql.Append(" AND MemberPrice <= " + endPrice + "");
			}

			#endregion 前台会员折扣价格

			#region 处理短名称

			// shortName must match exactly after its quotes are doubled; an empty value adds no
			// filter.
			if(shortName != "")
			{
				whereSql.Append(" AND shortName = '" + EscapeQuotedValue(shortName) + "'");
			}

			#endregion 处理短名称

			// The count uses the same filters but no TOP or paging, so it is the full number of
			// matches. It later becomes TotalNum on every returned row. int.Parse throws if the
			// result is not numeric.
			int totalNum = int.Parse(DbHelper.ExecuteString(string.Concat("SELECT COUNT(*) FROM Web_Product WHERE 1=1 ", whereSql.ToString()))); //计算满足条件的记录总数

		    #endregion 基本信息处理

		    #region 处理起始位置

			// Paging example with StartNumber 20, Count 10 and 25 matches: endnumber is 30, which
			// is over 25, so Count shrinks to 10 - 5 = 5. The inner query takes the first 30 ids
			// in the requested order, the middle takes the last 5 of those by reading them
			// backwards, and the outer selects those rows in full.
			if( StartNumber !="0" ) {

				// With no Count the window runs to the end of the matches, so StartNumber 20 of 25
				// returns the final 5 rows.
				if(Count.Trim() == "") Count = totalNum.ToString();
				int endnumber = int.Parse(StartNumber) + int.Parse(Count);

				if(endnumber > totalNum)
				{
					int tempCount = int.Parse(Count) - (endnumber - totalNum);
					Count = tempCount.ToString();
				}
				// A start past the end goes negative: StartNumber 40, Count 10 and 25 matches give
				// 10 - 25 = -15, which is clamped to 0, so TOP 0 returns no rows.
				if(int.Parse(Count) < 0) Count = "0";

				// The paged query replaces the head built earlier, so that TOP Count prefix is not
				// used in this branch.
				selectCommand = new System.Text.StringBuilder();
				selectCommand.Append(" SELECT " + FieldList + " FROM Web_Product WHERE [ID] IN (");
				selectCommand.Append(" SELECT TOP "+Count+" Tmp.id FROM (");
				// The sort column is aliased as OrderID so the middle level can order by
				// Tmp.OrderID whatever SortField is.
				selectCommand.Append(" SELECT TOP "+endnumber+" [id] ," + SortField + " AS OrderID FROM Web_Product WHERE 1=1" );
				selectCommand.Append(whereSql.ToString());
				selectCommand.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp " );
				// The middle level sorts in the opposite direction to the inner one, so its TOP
				// Count picks the tail of the inner window.
				selectCommand.Append(" ORDER BY Tmp.OrderID " + rePlaceOrderBy + "");
				selectCommand.Append(" )");

			}  else {

				// Without a start offset the filters are simply appended to the TOP/plain head.
				selectCommand.Append(whereSql.ToString());

			}

			#endregion 处理起始位置

			// This ORDER BY is appended in both branches; in the paged branch it restores the
			// requested order, because the IN subquery gives the rows no order of its own.
			selectCommand.Append(" ORDER BY " + SortField + " " + SortDirection + "");
			
			#endregion
			
			// Only this final query goes through ConvertReplace; the count query above is sent
			// unchanged.
			DataTable dt = DbHelper.ExecuteDataTable(ConvertReplace(selectCommand.ToString()));

		    #region 加入中间变量
			
			// Every row gets the same pre-paging total, so a caller can compute page counts from
			// any row; an empty result carries no total.
			dt.Columns.Add("TotalNum",typeof(int));    //加入总数  
			for(int i = 0; i< dt.Rows.Count;i++)      
			{
				dt.Rows[i]["TotalNum"] = totalNum.ToString();
			}

		    #endregion 加入中间变量
			
			return dt;
		}

		/// <summary>
		/// 获取首页类目数据库数据
		/// </summary>
		/// <param name="id">类目ID</param>
		/// <param name="FieldList">字段列表</param>
		/// <returns>DataTable</returns>
		public DataTable GetIndexcategorydetail(string id, string FieldList)
		{
			string selectSQL = string.Empty;

			// A null or empty id becomes "0" before any string call on it.
			if(id == "" || id == null) id = "0";		//类目ID

			FieldList = FieldList.Replace("$",","); 
			if(!IsFieldList(FieldList)) FieldList = "*";

			id = id.Replace("[","").Replace("]","");
			long idValue;
			// An id that is not a whole number after bracket removal becomes "0", so the query
			// then only finds a category whose id is 0.
			if(!long.TryParse(id, out idValue)) id = "0";
			selectSQL = "SELECT " + FieldList + " FROM Web_Category WHERE [id]="+id;

			return DbHelper.ExecuteDataTable(selectSQL);
		}


		#region 通用

		#region 获取数据列表
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		/// <param name="pageNum">页数</param>
		/// <param name="pageCount">每页ddl选中的条数</param>
		/// <param name="where">条件表达式</param>
		/// <param name="orderBy">排序表达式</param>
		/// <param name="fieldList">返回的列表</param>
		/// <param name="tableName">产生数据的表名</param>
		/// <param name="totalNum">总数(此为引用参数)</param>
		/// <returns></returns>
		public DataTable GetPageData(int pageNum, int pageCount, string where, string orderBy, string fieldList, string tableName,ref int totalNum)
		{
			// pageNum counts from 1 and endnumber marks the last row of that page. orderBy must be
			// a full "ORDER BY ..." clause and where a bare condition, because both are pasted
			// into the SQL as given.
			string selectCommand = string.Empty;
			string selectTotal = string.Empty;

			int endnumber = 0;

			endnumber = pageCount * pageNum;

			// An empty field list selects all columns.
			if(fieldList == "")
			{
				fieldList = "*";
			}

			// The caller's condition is wrapped in parentheses so an OR inside it stays grouped
			// under the AND.
			if(where != "")
			{
				where = "AND (" + where + ")";
			}

			selectTotal = "SELECT COUNT(*) FROM " + tableName + " WHERE 1=1 " + where;

			// The total is passed back through the ref parameter before the page query runs.
			totalNum = int.Parse(DbHelper.ExecuteString(selectTotal));
			// On a partial last page the page size shrinks to the remaining rows. E.g. pageNum 3,
			// pageCount 10 and 25 rows give endnumber 30, so pageCount becomes 5 and rows 21–25
			// come back. When endnumber passes the total by pageCount or more, pageCount is left
			// unchanged.
			if(endnumber > totalNum && endnumber - totalNum < pageCount) pageCount -= endnumber - totalNum;

			// Three levels: the inner takes the first endnumber rows in orderBy order, the middle
			// keeps the last pageCount of them by sorting with ChangeOrderBy's reversed clause,
			// and the outer puts the page back into orderBy order.
			selectCommand = " SELECT * FROM (SELECT TOP " + pageCount + " * FROM "
				+ "(     SELECT TOP " + endnumber + " " + fieldList
				+ " FROM " + tableName + " WHERE 1=1 " + where + "   " + orderBy + ")     "
				+ ChangeOrderBy(orderBy) + ") " + orderBy + "";
			return DbHelper.ExecuteDataTable(selectCommand);

		}

		/// <summary>
		/// 纠正orderBy
		/// </summary>
		/// <param name="orderBy"></param>
		/// <returns></returns>
		private string ChangeOrderBy(string orderBy)
		{
			// The whole clause is uppercased. If it contains DESC, every DESC becomes ASC;
			// otherwise every ASC becomes DESC. E.g. "ORDER BY OrderID DESC" returns "ORDER BY
			// ORDERID ASC".
			if(orderBy.ToUpper().IndexOf("DESC") != -1)
			{
				orderBy = orderBy.ToUpper().Replace("DESC","ASC"); 
			}
			else
			{
				orderBy = orderBy.ToUpper().Replace("ASC","DESC"); 
			}

			return orderBy;
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string EscapeQuotedValue(string value)
		{
			// Doubles each single quote so a value fits inside a quoted SQL literal, e.g. O'Neil
			// becomes O''Neil. A null value comes back as null.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 判断是否为整数
		/// </summary>
		private static bool IsInteger(string value)
		{
			// Accepts anything long.TryParse accepts with its default style, so leading or
			// trailing white space and a leading sign pass. Null, empty, decimal or out-of-range
			// text fails.
			long number;
			return long.TryParse(value, out number);
		}

		/// <summary>
		/// 判断是否为字段名
		/// </summary>
		private static bool IsColumnName(string value)
		{
			// Only letters, digits (in char.IsLetterOrDigit's Unicode sense), '_', '.', '[' and
			// ']' are allowed; null, empty text or any space or operator fails.
			if(value == null || value.Length == 0) return false;
			foreach(char c in value)
			{
				if(!char.IsLetterOrDigit(c) && c != '_' && c != '.' && c != '[' && c != ']') return false;
			}
			return true;
		}

		/// <summary>
		/// 判断是否为字段列表
		/// </summary>
		private static bool IsFieldList(string value)
		{
			// Each comma-separated entry is trimmed and must be "*" or pass IsColumnName. An empty
			// string, or an empty entry as in "Name,,Price", fails, so callers fall back to "*".
			if(value == null) return false;
			foreach(string field in value.Split(','))
			{
				string name = field.Trim();
				if(name != "*" && !IsColumnName(name)) return false;
			}
			return true;
		}

		#endregion

		#region 获取某个ID下的第selindex的ID

		/// <summary>
		/// 获取某个ID下的第selindex的ID
		/// </summary>
		/// <param name="categoryid">类目ID</param>
		/// <param name="index">位置</param>
		/// <returns></returns>
		private string GetCategoryByIndex(string categoryid, int index)
		{
			// Children are rows whose headid is categoryid, in descending OrderID. The caller only
			// passes an ID that has already passed IsInteger.
			string selectCommand = "SELECT id FROM Web_Category WHERE headid = " + categoryid + " ORDER BY OrderID DESC";


			DataTable dt = DbHelper.ExecuteDataTable(selectCommand);

			int count = dt.Rows.Count;

			// index is 1-based: with children [17, 9, 4], index 2 returns "9". An index above the
			// child count returns "0", and an index of 0 or below matches no row and also ends
			// with "0".
			if(count < index)
			{
				return "0";  
			}
			for(int i = 0; i < count;i++)
			{
				if(index - 1 == i)
				{
					return dt.Rows[i][0].ToString();
				}
			}
			return "0";
		}

		#endregion

		#endregion

		#region 单产品管理

		/// <summary>
		/// 获取产品表所有数据
		/// </summary>
		/// <returns></returns>
		public DataTable GetProductAll()
		{
			// Returns every product, highest OrderID first.
			string selectCommand = "SELECT * FROM Web_Product ORDER BY OrderID DESC";
			return DbHelper.ExecuteDataTable(selectCommand);
		}

        public DataTable GetIndexproductall()
        {
            // Returns the first 20 products in ascending OrderID.
            string selectCommand = "SELECT TOP 20 * FROM Web_Product ORDER BY OrderID";
            return DbHelper.ExecuteDataTable(selectCommand);
        }

		/// <summary>
		/// 查询符合条件的单产品的全部信息
		/// </summary>
		/// <param name="Name">产品名称</param>
		/// <param name="Number">产品编号</param>
		/// <param name="Categoryid">所属类目</param>
		/// <param name="StartPrice">开始价格</param>
		/// <param name="EndPrice">结束价格</param>
		/// <param name="IsOnSale">上架</param>
		/// <param name="Brand">品牌</param> 
		/// <param name="Type">商品类型</param>
		/// <param name="IsNew">是不是新品</param>
		/// <param name="IsRecommond">是不是推荐</param>
		/// <param name="IsSpecialOffer">是不是特价</param>
		/// <param name="IsHot">是不是热销</param>
		/// <param name="StartDate">开始日期</param>
		/// <param name="EndDate">结束日期</param>
		/// <returns></returns>
		public DataTable GetProductSearch(string Name,string Number,string Categoryid,string StartPrice,
			string EndPrice,
			string IsOnSale,string Brand,string Type,string IsNew,string IsRecommond,
			string IsSpecialOffer,string IsHot,string StartDate,string EndDate)
		{
			// Unlike GetIndexproductsearch, this search applies no on-sale or category defaults;
			// each filter is added only when its parameter is given and passes its check.
			string selectCommand="SELECT * FROM Web_Product "
				+ " WHERE 1=1 ";
			// When Name and Number are the same non-empty text, the two checks become one OR, so a
			// single search box can match either column; otherwise each given value must match its
			// own column.
			if(Name != "" && Number != "" && Name == Number)
			{
				selectCommand = selectCommand + " AND ([Name] LIKE '%" + EscapeQuotedValue(Name) + "%' OR [Number] LIKE '%" + EscapeQuotedValue(Name) + "%')";
			}
			else
			{
				if(Name != "") selectCommand = selectCommand + " AND [Name] LIKE '%" + EscapeQuotedValue(Name) + "%'";

				if(Number != "") selectCommand = selectCommand + " AND [Number] LIKE '%" + EscapeQuotedValue(Number) + "%'";
			}
			

			// The category matches the product's own CategoryID or the comma-framed CategoryFamily
			// list; CategoryExtend is not searched here.
			if(Categoryid != "" && Categoryid != "0" && IsInteger(Categoryid))
			{
				selectCommand = selectCommand + " AND (CategoryID = " + Categoryid + " OR INSTR(CategoryFamily, ',"+ EscapeQuotedValue(Categoryid) +",') > 0)";
			}

			// These price bounds are strict (> and <), unlike the inclusive ones in
			// GetIndexproductsearch.
			if(StartPrice != "" && BrineRio.Common.utils.IsDecimal(StartPrice)) selectCommand = selectCommand + " AND MemberPrice > " + StartPrice + "";

			if(EndPrice != "" && BrineRio.Common.utils.IsDecimal(EndPrice)) selectCommand = selectCommand + " AND MemberPrice < " + EndPrice + "";

			// Each flag filter is added only when its value is an integer, so the value is
			// compared to the column directly; Type is compared to IsVirtual.
			if(IsOnSale != "" && IsInteger(IsOnSale)) selectCommand = selectCommand + " AND IsOnSale = " + IsOnSale + "";

			if(Brand != "" && IsInteger(Brand)) selectCommand = selectCommand + " AND BrandID = " + Brand + "";

			if(Type != "" && IsInteger(Type)) selectCommand = selectCommand + " AND IsVirtual = " + Type + "";

			if(IsNew != "" && IsInteger(IsNew)) selectCommand = selectCommand + " AND IsNew = " + IsNew + "";

			if(IsRecommond != "" && IsInteger(IsRecommond)) selectCommand = selectCommand + " AND IsRecommond = " + IsRecommond + "";

			if(IsSpecialOffer != "" && IsInteger(IsSpecialOffer)) selectCommand = selectCommand + " AND IsSpecialOffer = " + IsSpecialOffer + "";

			if(IsHot != "" && IsInteger(IsHot)) selectCommand = selectCommand + " AND IsHot = " + IsHot + "";

			// The day difference from date to StartDate being at most 0 keeps products dated on or
			// after StartDate; the EndDate test keeps those on or before EndDate, both at day
			// granularity.
			if(StartDate != "") selectCommand = selectCommand + "AND DATEDIFF('d',date,'" + EscapeQuotedValue(StartDate) + "') <= 0"; 

			if(EndDate != "") selectCommand = selectCommand + "AND DATEDIFF('d',date,'" + EscapeQuotedValue(EndDate) + "') >= 0";

			selectCommand = selectCommand + " ORDER BY OrderID DESC";

			return DbHelper.ExecuteDataTable(selectCommand);


		}

		#endregion

		#region 视频文件
		/// <summary>
		/// 播放视频
		/// </summary>
		/// <param name="Videourl">地址</param>
		/// <param name="xWidth">宽</param>
		/// <param name="yHeight">高</param>
		/// <returns></returns>
		public string VideoPlayer(string Videourl,string xWidth,string yHeight)
		{
			// Returns an empty string when there is no URL; otherwise the case-insensitive file
			// extension picks one of several object blocks, with any other extension handled by
			// the last one.
			string VideoString = string.Empty;
			string PlayerVideourl = string.Empty;

			if(Videourl == string.Empty || Videourl == "")
			{
				return VideoString;
			}
			else
			{
				if (Videourl.EndsWith(".rm", StringComparison.OrdinalIgnoreCase))
				{
					// For RealMedia the whole URL is lowercased and "http" is replaced with "rtsp"
					// before it goes into SRC.
					PlayerVideourl = Videourl.ToLower().Replace("http","rtsp");
					// A fresh Random gives the object id a suffix from 0 to 999, so two players on
					// one page usually get different ids. Width and height are inserted exactly as
					// given.
					VideoString = VideoString + "<OBJECT ID=\"video" + new System.Random().Next(1000).ToString() + "\" CLASSID=\"clsid:CFCDAA03-8BE4-11cf-B84B-0020AFBBCCFA\" height=\"" + yHeight + "\" width=\"" + xWidth + "\">\n";
					VideoString = VideoString + "<param name=\"_ExtentX\" value=\"9313\">\n";
					VideoString = VideoString + "<param name=\"_ExtentY\" value=\"7620\">\n";
					VideoString = VideoString + "<param name=\"AUTOSTART\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"SHUFFLE\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"PREFETCH\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"NOLABELS\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"SRC\" value=\"" + PlayerVideourl + "\">\n";
					VideoString = VideoString + "<param name=\"CONTROLS\" value=\"ImageWindow\">\n";
					VideoString = VideoString + "<param name=\"CONSOLE\" value=\"Clip1\">\n";
					VideoString = VideoString + "<param name=\"LOOP\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"NUMLOOP\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"CENTER\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"MAINTAINASPECT\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"BACKGROUNDCOLOR\" value=\"#000000\">\n";
					VideoString = VideoString + "<embed SRC type=\"audio/x-pn-realaudio-plugin\" CONSOLE=\"Clip1\" CONTROLS=\"ImageWindow\" ";
					VideoString = VideoString + "  height=\"" + yHeight + "\" width=\"" + xWidth + "\" autostat=\"false\">\n";
					VideoString = VideoString + "</OBJECT>\n";
				}
				else if (Videourl.EndsWith(".wma", StringComparison.OrdinalIgnoreCase))
				{
					VideoString = VideoString + "<object classid=\"clsid:22D6F312-B0F6-11D0-94AB-0080C74C7E95\" id=\"MediaPlayer1\" >\n";
					// The .wma block adds no width or height, and it prefixes the URL with
					// "../../", as the .wmv block also does.
					VideoString = VideoString + "<param name=\"Filename\" value=\"../../" + Videourl + "\">\n";
					VideoString = VideoString + "<param name=\"PlayCount\" value=\"1\">\n";
					VideoString = VideoString + "<param name=\"AutoStart\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"ClickToPlay\" value=\"1\">\n";
					VideoString = VideoString + "<param name=\"DisplaySize\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"EnableFullScreen Controls\" value=\"1\">\n";
					VideoString = VideoString + "<param name=\"ShowAudio Controls\" value=\"1\">\n";
					VideoString = VideoString + "<param name=\"EnableContext Menu\" value=\"1\">\n";
					VideoString = VideoString + "<param name=\"ShowDisplay\" value=\"1\">\n";
					VideoString = VideoString + "</object>\n";
				}
				else if (Videourl.EndsWith(".avi", StringComparison.OrdinalIgnoreCase))
				{
					VideoString = VideoString + "<object id=\"video\" width=\"" + xWidth + "\" height=\"" + yHeight + "\" border=\"0\" classid=\"clsid:CFCDAA03-8BE4-11cf-B84B-0020AFBBCCFA\">\n";
					VideoString = VideoString + "<param name=\"ShowDisplay\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"ShowControls\" value=\"1\">\n";
					VideoString = VideoString + "<param name=\"AutoStart\" value=\"1\">\n";
					VideoString = VideoString + "<param name=\"AutoRewind\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"PlayCount\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"Appearance value=\"0 value=\"\">\n";
					VideoString = VideoString + "<param name=\"BorderStyle value=\"0 value=\"\">\n";
					VideoString = VideoString + "<param name=\"MovieWindowHeight\" value=\"240\">\n";
					VideoString = VideoString + "<param name=\"MovieWindowWidth\" value=\"320\">\n";
					VideoString = VideoString + "<param name=\"FileName\" value=\"" + Videourl + "\">\n";
					// The embed element repeats the size and file name so the same settings apply
					// when the object element is not used.
					VideoString = VideoString + "<embed width=\"" + xWidth + "\" height=\"" + yHeight + "\" border=\"0\" showdisplay=\"0\" showcontrols=\"1\" autostart=\"1\" autorewind=\"0\" playcount=\"0\" moviewindowheight=\"" + yHeight + "\" moviewindowwidth=\"" + xWidth + "\" filename=\"" + Videourl + "\"\" src=\"" + Videourl + "\">\n";
					VideoString = VideoString + "</embed>\n";
					VideoString = VideoString + "</object>\n";
				}
				else if (Videourl.EndsWith(".mpg", StringComparison.OrdinalIgnoreCase))
				{
					VideoString = VideoString + "<object classid=\"clsid:05589FA1-C356-11CE-BF01-00AA0055595A\" id=\"ActiveMovie1\" width=\"" + xWidth + "\" height=\"" + yHeight + "\">\n";
					VideoString = VideoString + "<param name=\"Appearance\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"AutoStart\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"AllowChangeDisplayMode\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"AllowHideDisplay\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"AllowHideControls\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"AutoRewind\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"Balance\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"CurrentPosition\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"DisplayBackColor\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"DisplayForeColor\" value=\"16777215\">\n";
					VideoString = VideoString + "<param name=\"DisplayMode\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"Enabled\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"EnableContextMenu\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"EnablePositionControls\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"EnableSelectionControls\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"EnableTracker\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"Filename\" value=\"" + Videourl + "\" valuetype=\"ref\">\n";
					VideoString = VideoString + "<param name=\"FullScreenMode\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"MovieWindowSize\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"PlayCount\" value=\"1\">\n";
					VideoString = VideoString + "<param name=\"Rate\" value=\"1\">\n";
					VideoString = VideoString + "<param name=\"SelectionStart\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"SelectionEnd\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"ShowControls\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"ShowDisplay\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"ShowPositionControls\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"ShowTracker\" value=\"-1\">\n";
					VideoString = VideoString + "<param name=\"Volume\" value=\"-480\">\n";
					VideoString = VideoString + "</object>\n";
				}
				else if (Videourl.EndsWith(".wmv", StringComparison.OrdinalIgnoreCase))
				{
					VideoString = VideoString + "<object id=\"NSPlay\" width=\"" + xWidth + "\" height=\"" + yHeight + "\" classid=\"CLSID:22d6f312-b0f6-11d0-94ab-0080c74c7e95\" codebase=\"http://activex.microsoft.com/activex/controls/mplayer/en/nsmp2inf.cab#Version=6,4,5,715\" standby=\"Loading Microsoft Windows Media Player components...\" type=\"application/x-oleobject\" align=\"right\" hspace=\"5\">\n";
					VideoString = VideoString + "<param name=\"AutoRewind\" value=1>\n";
					VideoString = VideoString + "<param name=\"FileName\" value=\"../../" + Videourl + "\">\n";
					VideoString = VideoString + "<param name=\"ShowControls\" value=\"1\">\n";
					VideoString = VideoString + "<param name=\"ShowPositionControls\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"ShowAudioControls\" value=\"1\">\n";
					VideoString = VideoString + "<param name=\"ShowTracker\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"ShowDisplay\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"ShowStatusBar\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"ShowGotoBar\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"ShowCaptioning\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"AutoStart\" value=1>\n";
					VideoString = VideoString + "<param name=\"Volume\" value=\"-2500\">\n";
					VideoString = VideoString + "<param name=\"AnimationAtStart\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"TransparentAtStart\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"AllowChangeDisplaySize\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"AllowScan\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"EnableContextMenu\" value=\"0\">\n";
					VideoString = VideoString + "<param name=\"ClickToPlay\" value=\"0\">\n";
					VideoString = VideoString + "</object>\n";
				}
				else
				{
					// Any extension not matched above falls through to this generic block, which
					// uses the URL as given.
					VideoString = VideoString + "<object classid=clsid:22D6F312-B0F6-11D0-94AB-0080C74C7E95 codebase=\"http://activex.microsoft.com/activex/controls/mplayer/en/nsmp2inf.cab#Version=6,1,5,217\"id=MediaPlayer type=application/x-oleobject width=\"" + xWidth + "\" height=\"" + yHeight + "\" standby=\"Loading Microsoft Windows Media Player components...\" VIEWASTEXT align=MIDDLE>\n";
					VideoString = VideoString + "<param name=AudioStream value=-1>\n";
					VideoString = VideoString + "<param name=AutoSize value=0>\n";
					VideoString = VideoString + "<param name=AutoStart value=1>\n";
					VideoString = VideoString + "<param name=AnimationAtStart value=0>\n";
					VideoString = VideoString + "<param name=AllowScan value=-1>\n";
					VideoString = VideoString + "<param name=AllowChangeDisplaySize value=0>\n";
					VideoString = VideoString + "<param name=AutoRewind value=0>\n";
					VideoString = VideoString + "<param name=Balance value=0>\n";
					VideoString = VideoString + "<param name=BaseURL value=\"\">\n";
					VideoString = VideoString + "<param name=BufferingTime value=5>\n";
					VideoString = VideoString + "<param name=CaptioningID value=\"\">\n";
					VideoString = VideoString + "<param name=ClickToPlay value=0>\n";
					VideoString = VideoString + "<param name=CursorType value=32512>\n";
					VideoString = VideoString + "<param name=CurrentPosition value=-1>\n";
					VideoString = VideoString + "<param name=CurrentMarker value=0>\n";
					VideoString = VideoString + "<param name=DefaultFrame value=1>\n";
					VideoString = VideoString + "<param name=DisplayBackColor value=0>\n";
					VideoString = VideoString + "<param name=DisplayForeColor value=16777215>\n";
					VideoString = VideoString + "<param name=DisplayMode value=0>\n";
					VideoString = VideoString + "<param name=DisplaySize value=0>\n";
					VideoString = VideoString + "<param name=Enabled value=-1>\n";
					VideoString = VideoString + "<param name=EnableContextMenu value=-1>\n";
					VideoString = VideoString + "<param name=EnablePositionControls value=0>\n";
					VideoString = VideoString + "<param name=EnableFullScreenControls value=0>\n";
					VideoString = VideoString + "<param name=EnableTracker value=1>\n";
					VideoString = VideoString + "<param name=Filename value=\"" + Videourl + "\">\n";
					VideoString = VideoString + "<param name=InvokeURLs value=-1>\n";
					VideoString = VideoString + "<param name=Language value=-1>\n";
					VideoString = VideoString + "<param name=Mute value=0>\n";
					VideoString = VideoString + "<param name=PlayCount value=1>\n";
					VideoString = VideoString + "<param name=PreviewMode value=0>\n";
					VideoString = VideoString + "<param name=Rate value=1>\n";
					VideoString = VideoString + "<param name=SAMILang value=\"\">\n";
					VideoString = VideoString + "<param name=SAMIStyle value=\"\">\n";
					VideoString = VideoString + "<param name=SAMIFileName value=\"\">\n";
					VideoString = VideoString + "<param name=SelectionStart value=0>\n";
					VideoString = VideoString + "<param name=SelectionEnd value=true>\n";
					VideoString = VideoString + "<param name=SendOpenStateChangeEvents value=-1>\n";
					VideoString = VideoString + "<param name=SendWarningEvents value=-1>\n";
					VideoString = VideoString + "<param name=SendErrorEvents value=-1>\n";
					VideoString = VideoString + "<param name=SendKeyboardEvents value=0>\n";
					VideoString = VideoString + "<param name=SendMouseClickEvents value=0>\n";
					VideoString = VideoString + "<param name=SendMouseMoveEvents value=0>\n";
					VideoString = VideoString + "<param name=SendPlayStateChangeEvents value=-1>\n";
					VideoString = VideoString + "<param name=ShowCaptioning value=0>\n";
					VideoString = VideoString + "<param name=ShowControls value=1>\n";
					VideoString = VideoString + "<param name=ShowAudioControls value=1>\n";
					VideoString = VideoString + "<param name=ShowDisplay value=1>\n";
					VideoString = VideoString + "<param name=ShowGotoBar value=1>\n";
					VideoString = VideoString + "<param name=ShowPositionControls value=1>\n";
					VideoString = VideoString + "<param name=ShowStatusBar value=1>\n";
					VideoString = VideoString + "<param name=ShowTracker value=1>\n";
					VideoString = VideoString + "<param name=TransparentAtStart value=0>\n";
					VideoString = VideoString + "<param name=VideoBorderWidth value=0>\n";
					VideoString = VideoString + "<param name=VideoBorderColor value=0>\n";
					VideoString = VideoString + "<param name=VideoBorder3D value=0>\n";
					VideoString = VideoString + "<param name=Volume value=-1070>\n";
					VideoString = VideoString + "<param name=WindowlessVideo value=1>\n";
					VideoString = VideoString + "</object>\n";
				}
				return VideoString;
			}
			
		}
		#endregion

		#region 产品详细信息

		/// <summary>
		/// 获取首页产品详细数据,并生成视频播放代码
		/// </summary>
		/// <param name="id">产品ID</param>
		/// <param name="FieldList">字段列表</param>
		/// <returns>DataTable</returns>
		public DataTable GetIndexproductdetail(string id, string FieldList)
		{
			string selectSQL = string.Empty;

			if(id == "" || id == null) id = "0";		//产品ID

			// The field list and id get the same normalisation as in GetIndexcategorydetail; a
			// non-numeric id becomes "0".
			FieldList = FieldList.Replace("$",",");
			if(!IsFieldList(FieldList)) FieldList = "*";

			id = id.Replace("[","").Replace("]","");
			long idValue;
			if(!long.TryParse(id, out idValue)) id = "0";
			// The three video columns are always appended to the select list so the loop below can
			// read them, whatever FieldList holds.
			selectSQL = "SELECT " + FieldList + ",VideoUrl,VideoHeight,VideoWidth  FROM Web_Product WHERE id="+id;

			DataTable dt = DbHelper.ExecuteDataTable(selectSQL);

			for(int i = 0; i < dt.Rows.Count; i++)
			{
				// Each row's VideoUrl is replaced with the player markup built from its own width
				// and height, so callers receive HTML in that column; an empty URL becomes an
				// empty string.
				dt.Rows[i]["VideoUrl"] = VideoPlayer(dt.Rows[i]["VideoUrl"].ToString(), dt.Rows[i]["VideoWidth"].ToString(), dt.Rows[i]["VideoHeight"].ToString());
			}

			return dt;
		}

		#endregion

		#region 图片表数据库访问
		public DataTable GetIndeximgsearch(string id, string FieldList)
		{
			string selectSQL = string.Empty;

			FieldList = FieldList.Replace("$",",");
			if(!IsFieldList(FieldList)) FieldList = "*";

			id = id.Replace("[","").Replace("]","");
			long idValue;
			if(!long.TryParse(id, out idValue)) id = "0";
			// Returns all image rows for one product; a non-numeric id becomes "0".
			selectSQL = "SELECT " + FieldList + " FROM Web_ProductImg WHERE productid="+id;

			return DbHelper.ExecuteDataTable(selectSQL);
		}
		
		#endregion

		#region 品牌表数据库访问

		/// <summary>
		/// 返回全部品牌内容
		/// </summary>
		/// <returns></returns>
		public DataTable GetBrandAll()
		{
			// Returns all brands in ascending OrderID.
			string selectCommand = "SELECT * FROM Web_Brand ORDER BY OrderID";
			return DbHelper.ExecuteDataTable(selectCommand);
		}


		/// <summary>
		/// 按名搜索品牌
		/// </summary>
		/// <returns></returns>
		public DataTable GetBrandSearch(string brandname)
		{
			// Matches any brand whose name contains the text, highest OrderID first. A null
			// argument stays null, and C# string concatenation treats it as empty, giving '%%'.
			string selectCommand = "SELECT * FROM Web_Brand WHERE [name] LIKE '%" + EscapeQuotedValue(brandname) + "%' ORDER BY OrderID DESC";
			return DbHelper.ExecuteDataTable(selectCommand);
		}

		#endregion

		#region 会员信息

		#region 产品浏览信息

		/// <summary>
		/// 记录浏览产品信息
		/// </summary>
		/// <param name="username">用户名</param>
		/// <param name="fromid">来路</param>
		/// <param name="productid">产品ID</param>
		/// <returns>影响的行数</returns>
		public int RecordProductView(string username,string fromid,string productid)
		{
			// All three values are inserted as quoted, quote-doubled text, including productid.
			string selectCommand = "INSERT INTO Web_ProductView (ProductID, FromID, UserName ) VALUES ('" + EscapeQuotedValue(productid) + "','" + EscapeQuotedValue(fromid) + "','" + EscapeQuotedValue(username) + "')";
			return DbHelper.ExecuteNonQuery(selectCommand);
		}

		#endregion 产品浏览信息

		#endregion 会员信息
	}
}
