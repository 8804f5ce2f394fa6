/*
 * Builds Access-dialect SQL text (IIF, ISNULL, #date# literals) and runs it through DbHelper for
 * three jobs: reading site configuration, producing order statistics and reports, and maintaining
 * help categories. Configuration reads load BaseConfig.xml from the virtual path given by
 * BaseConfigInfoProvider, select nodes under strRoot plus a key, and pass stored values through
 * utils.DecodeBase64. When a read fails they return empty values instead of throwing. Report and
 * help-category queries start from a WHERE 1=1 base and append optional filters. Before it is
 * concatenated, text goes through SafeSql, name lists through ToNameList, dates through
 * ToDateLiteral and id lists through ToIdList.
 */
using System;
using System.Data;
using System.Globalization;
using System.Xml;
using BrineRio.Config.Provider;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Entity;


namespace BrineRio.Data.Access
{
	/// <summary>
	/// 数据提供接口：常用数据类型
	/// </summary>
	public partial class DataProvider : IDataProvider
	{

		#region 网站配置

        /// <summary>
        /// Both configuration readers overwrite this field with the config path before loading, so
        /// it only ever holds the path of the most recent read.
        /// </summary>
        private string strFilePath = "";///获取文件路径

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value">原始值</param>
		/// <returns>转义后的值</returns>
		private static string SafeSql(string value)
		{
			// Doubles each single quote so the value can sit inside a '...' literal, e.g. O'Neil
			// becomes O''Neil. Null stays null, which string concatenation at the callers turns
			// into nothing, giving ''.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 将以逗号分隔的名称组转为SQL字符串列表
		/// </summary>
		/// <param name="names">名称组</param>
		/// <returns>SQL字符串列表</returns>
		private static string ToNameList(string names)
		{
			// A null or empty input gives one empty part, so the result is '' (a single
			// empty-string literal) rather than an empty list.
			string[] parts = (names ?? "").Split(',');
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i].Trim();
				// A part already wrapped in quotes is unwrapped and its doubled quotes collapsed
				// first, so pre-quoted input is not escaped twice: 'a''b' becomes a'b here and
				// 'a''b' again below.
				if (part.Length >= 2 && part[0] == '\'' && part[part.Length - 1] == '\'')
				{
					part = part.Substring(1, part.Length - 2).Replace("''", "'");
				}
				// Every part is trimmed and requoted; e.g. the input " tom , 'ann' " becomes
				// 'tom','ann'.
				parts[i] = "'" + SafeSql(part) + "'";
			}
			return string.Join(",", parts);
		}

		/// <summary>
		/// 将日期字符串转为SQL日期值
		/// </summary>
		/// <param name="value">日期字符串</param>
		/// <returns>日期值</returns>
		private static string ToDateLiteral(string value)
		{
			// DateTime.Parse reads the input with the server's current culture and throws
			// FormatException for text it cannot parse, which reaches the report caller. The
			// output is always the invariant yyyy-MM-dd HH:mm:ss form, which callers wrap in #
			// delimiters.
			return DateTime.Parse(value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 读取指定结点内容
		/// </summary>
		/// <param name="Key">结点名称</param>
		/// <returns>读取出的内容</returns>
        public string ReadInnerXML(string Key)
        {

            // Any failure returns an empty string, so callers cannot tell a missing key from an
            // empty value. Failures include a missing file, no current HttpContext, a node that is
            // not found (InnerXml on null) or a decoding error.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // The path is rebuilt and the file reloaded from disk on every call; nothing is
                // cached between reads.
                strFilePath = BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "BaseConfig.xml";
                xmlDoc.Load(System.Web.HttpContext.Current.Server.MapPath(strFilePath));
                // The XPath is strRoot joined directly to Key. InnerXml keeps any markup inside
                // the node, and that text is what gets decoded.
                string myStr = xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key).InnerXml;
                myStr = utils.DecodeBase64(myStr);
                return myStr;
            }
            catch
            {
                return "";
            }
        }
		/// <summary>
		/// 根据节点名称获取选项值
		/// </summary>
		/// <param name="xmlDoc">XmlDocument</param>
		/// <param name="Key">Key</param>
		/// <returns></returns>
		private BaseConfigNode ReadMutiNode(XmlDocument xmlDoc,string Key) 
		{
			// Unlike the public overload, this one reads from a document the caller has already
			// loaded and never touches the file itself.
			string treeNode =strRoot+Key;
			BaseConfigNode node = new BaseConfigNode();
			XmlNode xmlNode =xmlDoc.DocumentElement;
			// The Status options are selected before the try, so an XPath error here reaches the
			// caller; only the SelectedIndex read is guarded.
			XmlNodeList nodeList = xmlNode.SelectNodes(treeNode+"/Status");
			try
			{
				node.Name =Key;
				node.Value =xmlNode.SelectSingleNode(treeNode+"/SelectedIndex").InnerText;
				node.Value =utils.DecodeBase64(node.Value );
			}
			catch
			{
                // A missing SelectedIndex leaves Value empty but still lets the options be
                // collected below.
                node.Value = "";
			}
			foreach( XmlNode xmlnode in nodeList)
			{
				string Text=xmlnode.InnerText;
				// A Status element without a value attribute throws NullReferenceException here,
				// outside the try, so it propagates to the caller.
				string Value=xmlnode.Attributes["value"].Value;
				node.Items.Add(Text,Value);
			}
			
			return node;
		}

		/// <summary>
		/// 读取指定结点的Xml配置文件,主要用于网站基础配置文件的选项值的修改读取.
		/// </summary>
		/// <param name="Key">结点名称</param>
		/// <returns>指定结点的项值</returns>
		public BaseConfigNode ReadMutiNode(string Key) 
		{
            string value = "";
            string text = "";
			string treeNode =strRoot+Key;
			XmlDocument xmlDoc =  new XmlDocument();
            BaseConfigNode node = new BaseConfigNode();
            // Loading, the SelectedIndex read and the option loop share one try. Any failure,
            // including a Status element missing its value attribute, resets Value to empty. Name
            // and any options added before the failure remain on the returned node.
            try
            {
             // Same path construction as ReadInnerXML, so this reloads the file on every call.
             strFilePath = BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "BaseConfig.xml";
                xmlDoc.Load(System.Web.HttpContext.Current.Server.MapPath(strFilePath));
                XmlNode xmlNode = xmlDoc.DocumentElement;
                node.Name = Key;
                node.Value = xmlNode.SelectSingleNode(treeNode + "/SelectedIndex").InnerText;
                node.Value = utils.DecodeBase64(node.Value);
                XmlNodeList nodeList = xmlNode.SelectNodes(treeNode + "/Status");
				foreach( XmlNode xmlnode in nodeList)
				{
					text=xmlnode.InnerText;
					value=xmlnode.Attributes["value"].Value;
					node.Items.Add(text,value);
				} 
			}
			catch
			{
                node.Value = "";

			}
            return node;

			
		}

		#endregion

		#region 订单统计

		/// <summary>
		/// 订单总人数
		/// </summary>
		/// <returns>数目</returns>
        public string GetOrderUserCount()
        {
            // Counts distinct non-empty user names rather than orders, so a member with several
            // orders counts once and orders without a user name are left out.
            string strSql = "SELECT COUNT(*) FROM (SELECT DISTINCT UserName FROM Web_Order WHERE Username<>'')";
            return DbHelper.ExecuteString(strSql);
        }

		/// <summary>
		/// 订单总数
		/// </summary>
		/// <param name="IsMember">身份</param>
		/// <returns>数目</returns>
		public string GetOrderCount(string isMember)
		{
			string strSql = "SELECT COUNT(*) FROM Web_Order WHERE 1=1 ";
			// "0" keeps orders that have a user name and "1" keeps orders with an empty one. Any
			// other value, null included, counts all orders.
			if (isMember == "0")
			{
				strSql += " AND UserName<>''";
			}
			if (isMember == "1")
			{
				strSql += " AND UserName=''";
			}
			return DbHelper.ExecuteString(strSql);
		}
		/// <summary>
		/// 订单总数
		/// </summary>
		/// <param name="UserName">用户名字符串，,可以为空</param>
		/// <param name="OrderStatus">订单状态</param>
		/// <returns>数目</returns>
		public string GetOrderCount(string userName, string orderStatus)
		{
			string strSql = "SELECT COUNT(*) FROM Web_Order WHERE 1=1 ";
			// An empty userName skips the user filter. A null one is not equal to "" and adds
			// userName='' after SafeSql, matching orders with an empty name.
			if (userName!="")
			{
				strSql = strSql + " AND userName='" + SafeSql(userName) + "'";
			}
			// The status filter is always appended, so orderStatus has to yield at least one id
			// for the IN list.
			strSql = strSql + " AND StatusID IN(" + ToIdList(orderStatus) + ")";
			return DbHelper.ExecuteString(strSql);
		}

		/// <summary>
		/// 总金额
		/// </summary>
		/// <param name="IsMember">身份</param>
		/// <returns></returns>
		public string CountOrderMoney(string isMember)
		{
			// Uses the same isMember mapping as GetOrderCount. With no matching orders the SUM is
			// NULL rather than 0.
			string strSql = "SELECT SUM([Price]) FROM Web_Order WHERE 1=1 ";
			if (isMember == "0")
			{
				strSql += " AND UserName<>''";
			}
			if (isMember == "1")
			{
				strSql += " AND UserName=''";
			}
			return DbHelper.ExecuteString(strSql);
		}
		/// <summary>
		/// 订单报表
		/// </summary>
		/// <param name="CategoryID">栏目ID</param>
		/// <param name="ProductID">产品ID</param>
		/// <param name="AreaID">地区ID</param>
		/// <param name="UserID">会员ID</param>
		/// <param name="StatusID">订单状态</param>
		/// <param name="StartDate">开始时间</param>
		/// <param name="EndDate">结束时间</param>
		/// <returns>数据集</returns>
		public DataTable GetReport(string CategoryID, string ProductID, string AreaID, string UserID, string StatusID, string StartDate, string EndDate)
		{
			// Starts from Web_Product and left-joins order lines, orders, users and areas, so with
			// no filters unsold products still appear, their totals forced to 0 by IIF(ISNULL()).
			// A filter on a p, c, e or f column rejects rows whose joined values are NULL, which
			// removes those unsold products from the result.
			string strSql = "SELECT IIF(ISNULL(SUM(p.[count])),0,SUM(p.[count])) AS TotalCount, IIF(ISNULL(SUM(p.OrderPrice)),0,SUM(p.OrderPrice)) AS TotalPrice,d.[id],d.[name],f.[name] FROM Web_Product d LEFT JOIN  Web_OrderProduct p 		ON d.[id]=p.productid LEFT JOIN Web_Order c  		ON p.OrderNumber=c.number  LEFT JOIN Web_User e 		ON e.[name]=c.username LEFT JOIN Web_Area f 		ON f.[id]=e.areaid WHERE	1=1 ";

			if (CategoryID !="")
			{
				strSql += "AND d.categoryid IN(" + ToIdList(CategoryID) + ") " ;
			}

			if (ProductID !="")
			{
				strSql += "AND d.[ID] IN(" + ToIdList(ProductID) + ") " ;
			}
			if (AreaID != "")
			{
				strSql += "AND f.[ID] IN(" + ToIdList(AreaID) + ") " ;
			}
			if (UserID != "")
			{
				// This filter matches user names against e.[name], so the list goes through
				// ToNameList rather than ToIdList.
				strSql += "AND e.[name] IN(" + ToNameList(UserID) + ") " ;
			}			
			if (StatusID != "")
			{
				strSql += "AND c.statusid IN(" + ToIdList(StatusID) + ") " ;
			}
			if (StartDate != "") 
			{
                // Both date bounds are inclusive and compare the order-line date. An end date
                // given without a time parses as midnight, so lines later on that day fall outside
                // the range.
                strSql += "AND p.[Date] >= #" + ToDateLiteral(StartDate) + "# ";
			}
			if (EndDate != "") 
			{
                strSql += "AND p.[Date] <= #" + ToDateLiteral(EndDate) + "# ";
			}
			// Grouping includes the area name, so a product bought by users in two areas yields
			// two rows.
			strSql += "GROUP BY d.id,d.name,f.name";
			return DbHelper.ExecuteDataTable (strSql);
		}
		/// <summary>
		/// 会员购买报表
		/// </summary>
		/// <param name="UserID">会员ID</param>
		/// <param name="UserSex">性别</param>
		/// <param name="UserGroup">会员组</param>
		/// <param name="AreaID">地区ID</param>
		/// <param name="StartDate">开始时间</param>
		/// <param name="EndDate">结束时间</param>
		/// <returns>数据集</returns>
		public DataTable GetReport( string UserID, string UserSex, string UserGroup, string AreaID, string StartDate, string EndDate)
		{
			// Users are left-joined to their orders, so users with no orders still appear with
			// TotalCount 0. COUNT(d.[number]) counts only matched orders.
			string strSql = "SELECT IIF(ISNULL(COUNT(d.[number])),0,Count(d.[number])) AS TotalCount, IIF(ISNULL(SUM(d.[Price])),0,SUM(d.[Price])) AS TotalPrice,c.[name] as UserId,c.[ID] FROM (Web_User c LEFT JOIN Web_Order d 		ON c.[name]=d.username )LEFT JOIN Web_Area e 		ON e.[id]=c.areaid WHERE	1=1 ";

			if (UserID !="")
			{
				// Unlike the product report, UserID here is a substring match on the user name.
				strSql += "AND c.[name] LIKE '%" + SafeSql(UserID) + "%' " ;
			}
			
			if (UserGroup !="")
			{
				strSql += "AND c.GroupID IN(" + ToIdList(UserGroup) + ") " ;
			}
			if (UserSex != "")
			{
				strSql += "AND c.Sex IN(" + ToIdList(UserSex) + ") " ;
			}
			if (AreaID != "")
			{
				strSql += "AND c.AreaID IN(" + ToIdList(AreaID) + ") " ;
			}
			
			if (StartDate != "") 
			{
				// A date bound rejects NULL order dates, so once a bound is set, users with no
				// orders drop out of the result.
				strSql += "AND d.[Date] >= #" + ToDateLiteral(StartDate) + "# ";
			}
			if (EndDate != "") 
			{
				strSql += "AND d.[Date] <= #" + ToDateLiteral(EndDate) + "# ";
			}
			strSql += "GROUP BY c.[id],c.[Name]";
			return DbHelper.ExecuteDataTable (strSql);
		}
		/// <summary>
		/// 会员统计报表
		/// </summary>
		/// <param name="UserSex">性别</param>
		/// <param name="UserGroup">会员组</param>
		/// <param name="StartDate">开始时间</param>
		/// <param name="EndDate">结束时间</param>
		/// <returns>数据集</returns>
		public DataTable GetMemberReport(string UserSex, string UserGroup,string StartDate, string EndDate)
		{
			// UserPercent divides by the count of all users, ignoring the filters, so with filters
			// each row is a share of the whole user base. Example: 30 filtered users in an area
			// out of 200 users overall gives 15. The INNER JOIN leaves out users whose AreaID
			// matches no area.
			string strSql = "SELECT COUNT(*) AS TotalCount,COUNT(*) * 100 / (SELECT COUNT(*) AS TotalUser FROM Web_User) AS UserPercent,c.name AS AreaName,c.[ID] FROM (Web_Area c  INNER JOIN Web_user e  		ON e.areaid =c.[id] )WHERE	1=1 ";
			
			if (UserGroup !="")
			{
				strSql += "AND e.GroupID IN(" + ToIdList(UserGroup) + ") " ;
			}
			if (UserSex != "")
			{
				strSql += "AND e.Sex IN(" + ToIdList(UserSex) + ") " ;
			}
			
			if (StartDate != "") 
			{
				// The date range applies to RegDate, so the report counts users who registered
				// inside the period.
				strSql += "AND e.RegDate >= #" + ToDateLiteral(StartDate) + "# ";
			}
			if (EndDate != "") 
			{
				strSql += "AND e.RegDate <= #" + ToDateLiteral(EndDate) + "# ";
			}
			strSql += "GROUP BY c.[Name],c.[id]";
			return DbHelper.ExecuteDataTable (strSql);
		}
		#endregion

		#region 帮助分类

		/// <summary>
		/// 获得帮助分类
		/// </summary>
		/// <returns>数据集</returns>
		public DataTable GetHelpCategory()
		{
			// Highest OrderID first, the same ordering used by GetHelpCategorySearch.
			string strSql = "SELECT * FROM Web_HelpCategory ORDER BY OrderID DESC";
			return DbHelper.ExecuteDataTable(strSql);
		}
		/// <summary>
		/// 获得帮助分类
		/// </summary>
		/// <param name="txtName">搜索的名称关键词</param>
		/// <returns>数据集</returns>
		public DataTable GetHelpCategorySearch(string txtName)
		{
			string strSql = "SELECT * FROM Web_HelpCategory WHERE 1=1";
			if (txtName != "")
				strSql += " AND [Name] LIKE '%" + SafeSql(txtName) + "%'";
			strSql += " ORDER BY OrderID DESC";
			return DbHelper.ExecuteDataTable(strSql);
		}
		/// <summary>
		/// 删除帮助分类
		/// </summary>
		/// <param name="ids">帮助分类编号组</param>
		/// <returns>操作是否成功</returns>
		public int DeleteHelpCategory(string ids)
		{
			// Only the listed rows are removed; categories that point to them through HeadID or
			// Family are not touched here.
			string strSql = "DELETE FROM Web_HelpCategory WHERE id IN (" + ToIdList(ids) + ")";
			return DbHelper.ExecuteNonQuery(strSql);
		}
		/// <summary>
		/// 获得帮助分类
		/// </summary>
		/// <param name="id">帮助分类编号</param>
		/// <returns>数据集</returns>
		public DataTable GetHelpCategoryById(string id)
		{
			// Returns an empty table when no category has this id.
			string strSql = "SELECT * FROM Web_HelpCategory WHERE 1=1 AND [id]=" + ToIdList(id);
			return DbHelper.ExecuteDataTable(strSql);
		}
		/// <summary>
		/// 添加帮助分类
		/// </summary>
		/// <param name="info">帮助分类实体</param>
		/// <returns>操作是否成功</returns>
		public int InsertHelpCategory(HelpCategory info)
		{
			// Numeric fields are converted with Convert.ToString and written as quoted literals,
			// the same way as the text fields.
			string strSql = "INSERT INTO Web_HelpCategory ([Name], [Template], SeoKeywords, SeoDescription, OrderID,[Level],[Family],HeadID) VALUES ('" + SafeSql(info.Name) + "','" + SafeSql(info.Template) + "','" + SafeSql(info.SeoKeywords) + "','" + SafeSql(info.SeoDescription) + "','" + SafeSql(Convert.ToString(info.OrderID)) + "','" + SafeSql(Convert.ToString(info.Level)) + "','" + SafeSql(Convert.ToString(info.Family)) + "','" + SafeSql(Convert.ToString(info.HeadID)) + "')";
			return DbHelper.ExecuteNonQuery(strSql);
		}
		/// <summary>
		/// 修改帮助分类
		/// </summary>
		/// <param name="info">帮助分类实体</param>
		/// <param name="id">帮助分类编号</param>
		/// <returns>操作是否成功</returns>
		public int EditHelpCategory(HelpCategory info, string id)
		{
			// Sets the same fields as InsertHelpCategory, built over several appends, and the
			// WHERE selects the row by the id from ToIdList.
			string strSql = "UPDATE Web_HelpCategory SET [Name] = '" + SafeSql(info.Name) + "', [Template] = '" + SafeSql(info.Template) + "'";
			strSql += ",SeoKeywords = '" + SafeSql(info.SeoKeywords) + "', SeoDescription = '" + SafeSql(info.SeoDescription) + "'";
			strSql += ",OrderID = '" + SafeSql(Convert.ToString(info.OrderID)) + "',[Level] = '" + SafeSql(Convert.ToString(info.Level)) + "',HeadID = '" + SafeSql(Convert.ToString(info.HeadID)) + "',[Family] = '" + SafeSql(Convert.ToString(info.Family)) + "'";
			strSql += " WHERE [id] = " + ToIdList(id);
			return DbHelper.ExecuteNonQuery(strSql);
		}
		/// <summary>
		/// 获得最大的排序编号
		/// </summary>
		/// <returns></returns>
		public DataTable GetHelpCategoryMaxOrderId()
		{
            // IIF(ISNULL()) turns the NULL MAX of an empty table into 0, so the result always has
            // one row with an orderid column.
            string strSql = "SELECT IIF(ISNULL(MAX(OrderID)),0,MAX(OrderID)) AS orderid FROM Web_HelpCategory";
			return DbHelper.ExecuteDataTable(strSql);
		}
		#endregion
	}
}
