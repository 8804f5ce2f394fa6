/*
 * Builds SQL text by string concatenation and runs it through DbHelper to search and update
 * product reviews, product thanksgiver entries, help articles, help categories and coupons. It
 * also loads and saves the site settings kept in BaseConfig.xml. Search methods follow one
 * pattern: a base query ending in "WHERE 1=1", then one " AND ..." clause for each filter whose
 * value is not the "skip" value (-1, empty string or "0"). The public index methods take a
 * "$"-separated column list and check it against the table's real columns through CheckFieldList
 * before it goes into SELECT. The config methods share the instance fields strFilePath and
 * strRoot: the first names the file to load, and the second prefixes every XPath key, with each
 * stored value run through utils.EncodeBase64/DecodeBase64.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;

using BrineRio.Data;
using System.Data.Common;
using BrineRio.Config.Provider;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Config;

namespace BrineRio.Data.Access {
    public partial class DataProvider : IDataProvider {

        #region ProductReviewInfo

        /// <summary>
        /// Returns reviews joined to their product name, newest ID first. id, IsPass and IsRemark
        /// use -1 to mean "no filter", and the string filters are skipped when empty. The strings
        /// must not be null, because .Length is read on each one. Each appended clause ends in a
        /// space, and the "&lt;Product&gt;" placeholder leaves "WHERE 1=1 " with a trailing space,
        /// so the final "ORDER BY" can be added without a leading space.
        /// </summary>
        public DataTable GetProductReviewSearch(long id, string Title, string Username, string Product, int IsPass, int IsRemark, string StartDate, string EndDate) {
            // ProductName falls back to '' through IIF/ISNULL. The INNER JOIN still drops reviews
            // whose ProductID has no matching product.
            string strSQLString = "SELECT A.*, IIF(ISNULL(B.[Name]), '',B.[Name]) AS ProductName  FROM (Web_ProductReview A  INNER JOIN Web_Product B ON A.ProductID = B.ID )  WHERE 1=1 <Product>";
            if (Product.Length > 0) {
                // The product filter goes through the placeholder inside the base string rather
                // than being appended, so it sits right after "WHERE 1=1".
                strSQLString = strSQLString.Replace("<Product>", " AND B.[Name] LIKE '%" + utils.CheckStr(Product) + "%' ");
            }
            else {
                strSQLString = strSQLString.Replace("<Product>", "");
            }

            if (id != -1) {
                strSQLString = strSQLString + " AND A.[ID] = " + id + " ";
            }

            if (Title.Length > 0) {
                strSQLString = strSQLString + " AND A.[Title] LIKE '%" + utils.CheckStr(Title) + "%' ";
            }

            if (Username.Length > 0) {
                strSQLString = strSQLString + " AND A.Username LIKE '%" + utils.CheckStr(Username) + "%' ";
            }

            if (IsPass != -1) {
                strSQLString = strSQLString + " AND A.IsPass = " + IsPass + " ";
            }

            if (IsRemark != -1) {
                strSQLString = strSQLString + " AND A.IsRemark = " + IsRemark + " ";
            }

            if (StartDate.Length > 0) {
                // DateDiff('d', A.Date, StartDate) <= 0 keeps rows whose date falls on or after
                // the start day. For example, a review dated the 5th with StartDate the 3rd gives
                // -2 and is kept.
                strSQLString = strSQLString + " AND DateDiff('d', A.[Date], '" + utils.CheckStr(StartDate) + "') <= 0 ";
            }

            if (EndDate.Length > 0) {
                // This is the mirror test: DateDiff('d', EndDate, A.Date) <= 0 keeps reviews dated
                // on or before the end day, whatever the time of day.
                strSQLString = strSQLString + " AND DateDiff('d', '" + utils.CheckStr(EndDate) + "', A.[Date]) <= 0 ";
            }
            strSQLString = strSQLString + "ORDER BY A.id DESC";
            return DbHelper.ExecuteDataTable(strSQLString);
        }

        /// <summary>
        /// Sets IsPass to 1 (true) or 0 (false) for every review whose ID is in the list built by
        /// ToIdList. Returns the affected-row count from DbHelper.ExecuteNonQuery.
        /// </summary>
        public int SetProductReviewPass(string ids, Boolean value) {
            string strSQLString = "UPDATE Web_ProductReview SET  IsPass = <IsPass> WHERE [ID] IN (" + ToIdList(ids) + ") ";
            if (value) {
                strSQLString = strSQLString.Replace("<IsPass>", "1");
            }
            else {
                strSQLString = strSQLString.Replace("<IsPass>", "0");
            }
            return DbHelper.ExecuteNonQuery(strSQLString);
        }

        /// <summary>
        /// Saving a remark also marks each listed review as remarked and passed, and stamps
        /// RemarkDate with the database's NOW(). Replying to a review therefore publishes it as
        /// well.
        /// </summary>
        public int UpdateProductReviewRemark(string ids, string Remark) {
            string strSQLString = "UPDATE Web_ProductReview" +
            "  SET [Remark] = '" + utils.CheckStr(Remark) + "'" +
            ",  IsRemark = 1" +
            ",IsPass =1" +
            ", RemarkDate= NOW() " +
            "  WHERE [ID] IN (" + ToIdList(ids) + ") ";
            return DbHelper.ExecuteNonQuery(strSQLString);
        }

        /// <summary>
        /// Returns the number of reviews still waiting for approval (IsPass = 0), as the string
        /// DbHelper.ExecuteString gives back.
        /// </summary>
        public string GetUnPassReviewCount() {
            string strSQLString = "SELECT COUNT(*) FROM Web_ProductReview WHERE IsPass = 0";
            return DbHelper.ExecuteString(strSQLString);
        }

        #endregion

        #region ProductThanksgiverInfo

        /// <summary>
        /// Same filter scheme as the review search: -1 skips the id, IsReCommand and IsPass
        /// filters, and an empty string skips a text filter. This query has no ORDER BY, so row
        /// order is whatever the database returns.
        /// </summary>
        public DataTable GetProductThanksgiverSearch(long id, string ProductName, string Username, int IsReCommand, int IsPass) {
            string strSQLString = "SELECT A.*, B.[Name] AS ProductName  FROM (Web_ProductThanksgiver A  INNER JOIN Web_Product B ON A.ProductID = B.ID )  WHERE 1=1 <ProductName> ";

            if (ProductName.Length > 0) {
                strSQLString = strSQLString.Replace("<ProductName>", " AND B.[Name] LIKE '%" + utils.CheckStr(ProductName) + "%' ");
            }
            else {
                strSQLString = strSQLString.Replace("<ProductName>", "");
            }

            if (id != -1) {
                strSQLString = strSQLString + " AND A.[ID] = " + id + " ";
            }

            if (Username.Length > 0) {
                strSQLString = strSQLString + " AND A.Username LIKE '%" + utils.CheckStr(Username) + "%' ";
            }

            if (IsReCommand != -1) {
                // The parameter is IsReCommand but the column is spelled IsRecommand; a change to
                // either spelling must keep the SQL column name.
                strSQLString = strSQLString + " AND A.IsRecommand = " + IsReCommand + " ";
            }

            if (IsPass != -1) {
                strSQLString = strSQLString + " AND A.IsPass = " + IsPass + " ";
            }

            return DbHelper.ExecuteDataTable(strSQLString);
        }

        /// <summary>
        /// Sets IsRecommand to 1 or 0 for all listed IDs and returns the affected-row count.
        /// </summary>
        public int SetProductThanksRecommand(string ids, Boolean value) {
            string strSQLString = "UPDATE Web_ProductThanksgiver SET  IsRecommand = <value> WHERE ID IN(" + ToIdList(ids) + ") ";
            if (value) {
                strSQLString = strSQLString.Replace("<value>", "1");
            }
            else {
                strSQLString = strSQLString.Replace("<value>", "0");
            }
            return DbHelper.ExecuteNonQuery(strSQLString);
        }

        /// <summary>
        /// Approving can award a score at the same time. With value=true and Score=5, the row gets
        /// IsPass=1, IsScore=1, Score=5. With value=true and Score=0 or below, it gets IsPass=1 and
        /// zeros for the score. With value=false, all three are zeroed whatever Score holds.
        /// </summary>
        public int SetProductThanksPass(string ids, Boolean value, int Score) {
            string strSQLString = "UPDATE Web_ProductThanksgiver " +
            "SET  IsPass = <value>, " +
            " IsScore = <IsScore>, " +
            " [Score] = <Score> " +
            " WHERE ID IN(" + ToIdList(ids) + ") ";

            if (value) {
                strSQLString = strSQLString.Replace("<value>", "1");
                if (Score > 0) {
                    strSQLString = strSQLString.Replace("<IsScore>", "1");
                    // Score.ToString() is culture-formatted, but for an int it produces plain
                    // digits, for example "5".
                    strSQLString = strSQLString.Replace("<Score>", Score.ToString().Trim());
                }
                else {
                    strSQLString = strSQLString.Replace("<IsScore>", "0");
                    strSQLString = strSQLString.Replace("<Score>", "0");
                }
            }
            else {
                strSQLString = strSQLString.Replace("<value>", "0");
                strSQLString = strSQLString.Replace("<IsScore>", "0");
                strSQLString = strSQLString.Replace("<Score>", "0");
            }
            return DbHelper.ExecuteNonQuery(strSQLString);
        }

        #endregion

        #region HelpInfo

        /// <summary>
        /// Lists every help article with its category name, highest OrderID first. The LEFT JOIN
        /// keeps articles with no category, and for those Categoryname is the literal text 'ISNULL'
        /// rather than a database null.
        /// </summary>
        public DataTable GetHelp() {
            string strSQLString = "SELECT p.*,IIF(ISNULL(c.[name]),'ISNULL',c.[name]) AS Categoryname FROM Web_Help p LEFT JOIN Web_HelpCategory c ON c.id=p.categoryid" +
            " ORDER BY p.OrderID DESC";
            return DbHelper.ExecuteDataTable(strSQLString);
        }

        /// <summary>
        /// Deletes every help row whose id is in the list from ToIdList and returns how many were
        /// removed.
        /// </summary>
        public int DeleteHelp(string ids) {
            string strSQLString;
            strSQLString = "DELETE FROM web_Help WHERE id IN(" + ToIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSQLString);
        }

        /// <summary>
        /// An empty title or category "0" means no filter. Any other category must parse as a long,
        /// or long.Parse throws FormatException before a query runs. For example, "12" adds " AND
        /// p.categoryid=12". Results are ordered by id, not OrderID.
        /// </summary>
        public DataTable GetHelpSearch(string txtTitle, string ddlCategoryID) {
            string strSQLString = "SELECT p.*,IIF(ISNULL(c.[name]),'ISNULL',c.[name]) AS Categoryname FROM web_Help p LEFT JOIN Web_HelpCategory c ON c.id=p.categoryid WHERE 1=1 ";

            if (txtTitle != "") {
                strSQLString = strSQLString + " AND p.title like '%" + utils.CheckStr(txtTitle) + "%'";
            }
            if (ddlCategoryID != "0") {
                strSQLString = strSQLString + " AND p.categoryid=" + long.Parse(ddlCategoryID);
            }
            strSQLString = strSQLString + " ORDER BY p.id desc ";
            return DbHelper.ExecuteDataTable(strSQLString);
        }

        /// <summary>
        /// Hits is inserted from info, so a new article starts with whatever count the caller put
        /// in it. Numeric fields are written inside single quotes like the text fields.
        /// </summary>
        public int InsertHelp(Help info) {
            string strSQLString = "INSERT INTO Web_Help(" +
            "[Title], [Content], [Template], SearchKey, Description, OrderID,CategoryID,[Hits]) " +
            "VALUES ('" + utils.CheckStr(info.Title) + "','" + utils.CheckStr(info.Content) + "','" + utils.CheckStr(info.Template) + "','" +
            utils.CheckStr(info.SearchKey) + "','" + utils.CheckStr(info.Description) + "','" + info.OrderID + "','" +
            info.CategoryID + "','" + info.Hits + "')";
            return DbHelper.ExecuteNonQuery(strSQLString);
        }

        /// <summary>
        /// Updates every editable field except Hits, so the view count survives an edit. id must
        /// parse as a long, or FormatException is thrown before the update.
        /// </summary>
        public int EditHelp(Help info, string id) {
            string strSQLString;
            strSQLString = "UPDATE Web_Help SET [Title] = '" + utils.CheckStr(info.Title) + "', [Template] = '" + utils.CheckStr(info.Template) + "',[Content] = '" + utils.CheckStr(info.Content) + "', SearchKey = '" + utils.CheckStr(info.SearchKey) + "',Description = '" + utils.CheckStr(info.Description) + "',OrderID = '" + info.OrderID + "',CategoryID = '" + info.CategoryID + "' " +
            "WHERE [id] = " + long.Parse(id);
            return DbHelper.ExecuteNonQuery(strSQLString);
        }

        /// <summary>
        /// Returns one row with one column, orderid. IIF/ISNULL turns the null MAX of an empty
        /// table into 0.
        /// </summary>
        public DataTable GetHelpMaxOrderId() {
            string strSQLString = "SELECT IIF(ISNULL(MAX(OrderID)),0,MAX(OrderID)) AS orderid FROM Web_Help";
            return DbHelper.ExecuteDataTable(strSQLString);
        }

        public DataTable GetHelpById(string id) {
            string strSQLString;
            strSQLString = "SELECT * FROM Web_Help WHERE id=" + long.Parse(id);
            return DbHelper.ExecuteDataTable(strSQLString);
        }
        #endregion

        #region IndexInfo

        /// <summary>
        /// Callers separate columns with "$". It is turned into "," and each name is checked
        /// against Web_HelpCategory before being placed in the SELECT.
        /// </summary>
        public DataTable GetIndexhelpcategorysearch(string FieldList) {
            FieldList = CheckFieldList(FieldList.Replace("$", ","), "Web_HelpCategory");
            string strSQLString = "SELECT " + FieldList + " FROM Web_HelpCategory ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(strSQLString);
        }

        public DataTable GetIndexhelpcategorydetail(string id, string FieldList) {
            // Square brackets are removed so an id passed as "[7]" parses as 7. Anything else that
            // is not numeric makes long.Parse throw.
            id = id.Replace("[", "").Replace("]", "");
            FieldList = CheckFieldList(FieldList.Replace("$", ","), "Web_HelpCategory");
            string strSQLString = "SELECT " + FieldList + " FROM Web_HelpCategory WHERE [id] = " + long.Parse(id);
            return DbHelper.ExecuteDataTable(strSQLString);
        }

        public DataTable GetIndexhelpsearch(string FieldList) {
            FieldList = CheckFieldList(FieldList.Replace("$", ","), "Web_Help");
            string strSQLString = "SELECT " + FieldList + " FROM Web_Help ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(strSQLString);
        }

        /// <summary>
        /// An empty id or "0" returns every help article. Any other value filters on CategoryID,
        /// not on the article id.
        /// </summary>
        public DataTable GetIndexhelpsearchbyid(string id, string FieldList) {
            id = id.Replace("[", "").Replace("]", "");
            FieldList = CheckFieldList(FieldList.Replace("$", ","), "Web_Help");
            string strSQLString = "SELECT " + FieldList + " FROM Web_Help ORDER BY OrderID DESC";
            if (id != "" && id != "0") {
                strSQLString = "SELECT " + FieldList + " FROM Web_Help WHERE CategoryID = " + long.Parse(id) + " ORDER BY OrderID DESC";
            }
            return DbHelper.ExecuteDataTable(strSQLString);
        }

        /// <summary>
        /// Returns at most one article, the one with this id, using the same bracket stripping and
        /// column checks as the other index methods.
        /// </summary>
        public DataTable GetIndexhelpdetail(string id, string FieldList) {
            id = id.Replace("[", "").Replace("]", "");
            FieldList = CheckFieldList(FieldList.Replace("$", ","), "Web_Help");
            string strSQLString = "SELECT " + FieldList + " FROM Web_Help WHERE [id] = " + long.Parse(id);
            return DbHelper.ExecuteDataTable(strSQLString);
        }



        /// <summary>
        /// Returns coupons that have an active, unused user coupon, with optional TOP count, sort
        /// and paging. "0" for SortField or SortDirection selects ID and DESC. Count "" or "0"
        /// means no TOP limit when StartNumber is "0". When paging is used, both StartNumber and
        /// Count must be integer strings, or int.Parse throws.
        /// </summary>
        public DataTable GetIndexcouponsearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList) {
            System.Text.StringBuilder strTop = new System.Text.StringBuilder();
            System.Text.StringBuilder strWhere = new System.Text.StringBuilder();

            string Direction = string.Empty;

            FieldList = CheckFieldList(FieldList.Replace("$", ","), "Web_Coupon");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");
            if (SortField.Trim() == "0") SortField = "ID";
            if (SortDirection.Trim() == "0") SortDirection = "DESC";
            // SortField is checked like a column list, so it must be one real Web_Coupon column
            // (or "*"). Direction expressions such as "ID DESC" are rejected here.
            SortField = CheckFieldList(SortField, "Web_Coupon");
            if (!string.Equals(SortDirection.Trim(), "ASC", StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(SortDirection.Trim(), "DESC", StringComparison.OrdinalIgnoreCase)) {
                throw new ArgumentException("SortDirection");
            }

            // Direction holds the opposite of SortDirection, used to reverse the inner page
            // window. DESC gives "" (the default ascending order), and ASC in any letter case
            // gives "DESC".
            if (string.Equals(SortDirection.Trim(), "DESC", StringComparison.OrdinalIgnoreCase)) Direction = ""; else Direction = "DESC";

            if (Count.Trim() == "" || Count.Trim() == "0") strTop.Append("SELECT " + FieldList + " FROM Web_Coupon");
            else strTop.Append("SELECT TOP " + int.Parse(Count) + " " + FieldList + " FROM Web_Coupon");
            strTop.Append(" WHERE 1=1");

            // This filter is shared by the total count and both query shapes, so they all see the
            // same set of coupons.
            strWhere.Append(" AND ID IN (SELECT CouponID FROM Web_UserCoupon WHERE ISACTIVE = 1 AND IsUsed = 0) ");

            if (StartNumber != "0") {
                // Paging example: StartNumber=20, Count=10, 25 matching coupons. DataNum=30 is
                // over the total by 5, so Count shrinks to 5. The inner query takes the top 30 ids
                // in the requested order, then the top 5 of those in reverse order (the last
                // five). The outer query fetches those rows and sorts them back in the requested
                // order.
                int Total = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Coupon WHERE 1=1 " + strWhere.ToString()));
                int DataNum = int.Parse(StartNumber) + int.Parse(Count);
                if (DataNum > Total) {
                    Count = (int.Parse(Count) - (DataNum - Total)).ToString();
                }
                // If StartNumber is already past the end, for example 30 with Count 10 and 25
                // coupons, Count becomes -5 and is clamped to "0", so TOP 0 returns no rows.
                if (int.Parse(Count) < 0) Count = "0";

                strTop = new System.Text.StringBuilder();
                strTop.Append(" SELECT " + FieldList + " FROM Web_Coupon WHERE [ID] IN (");
                strTop.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                // The inner TOP uses DataNum as computed before Count was shrunk, so the window
                // still ends at StartNumber+Count rows.
                strTop.Append(" SELECT TOP " + DataNum + " id ," + SortField + " AS OrderID FROM Web_Coupon WHERE 1=1");
                strTop.Append(strWhere.ToString());
                strTop.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                strTop.Append(" ORDER BY Tmp.OrderID " + Direction + "");
                strTop.Append(" )");
            }
            else {
                strTop.Append(strWhere.ToString());
            }
            // Both branches end with the requested ORDER BY. In the paged branch it follows the
            // closing parenthesis of the IN subquery and orders the outer rows.
            strTop.Append(" ORDER BY " + SortField + " " + SortDirection);
            return DbHelper.ExecuteDataTable(strTop.ToString());
        }

        /// <summary>
        /// Looks up the coupon number in Web_UserCoupon and returns the group rows of its coupon,
        /// but only while NOW() is strictly between the coupon's StartDate and EndDate. An unknown
        /// or out-of-date number gives an empty table.
        /// </summary>
        public DataTable GetIndexcoupongroup(string coupon) {
            string SQLString = "SELECT * FROM Web_CouponGroup WHERE CouponID = (SELECT CouponID FROM Web_UserCoupon UC INNER JOIN\tWeb_Coupon C ON C.[ID] = UC.CouponID WHERE UC.Number = '" + utils.CheckStr(coupon) + "' AND C.StartDate < NOW() AND C.EndDate > NOW())";
            return DbHelper.ExecuteDataTable(SQLString);
        }
        /// <summary>
        /// Same lookup from coupon number to CouponID, without the date or used checks, returning
        /// the coupon's product rows.
        /// </summary>
        public DataTable GetIndexcouponproduct(string coupon) {
            string SQLString = "SELECT * FROM Web_CouponProduct WHERE CouponID = (SELECT CouponID FROM Web_UserCoupon WHERE [Number] = '" + utils.CheckStr(coupon) + "')";
            return DbHelper.ExecuteDataTable(SQLString);
        }
        /// <summary>
        /// Returns the NeedPrice of the coupon behind this user coupon number, as the string that
        /// DbHelper.ExecuteString gives back.
        /// </summary>
        public string GetIndexcouponneednum(string coupon) {
            string SQLString = "SELECT NeedPrice FROM Web_Coupon WHERE [ID] = (SELECT CouponID FROM Web_UserCoupon WHERE [Number] = '" + utils.CheckStr(coupon) + "')";
            return DbHelper.ExecuteString(SQLString);
        }
        /// <summary>
        /// The count is 0 when no user coupon with this number is unused and inside its coupon's
        /// date range. Callers can therefore treat a non-zero result as "this number can be
        /// redeemed now".
        /// </summary>
        public string GetIndexcouponcount(string coupon) {
            string SQLString = "SELECT COUNT(*) FROM Web_Coupon WHERE [ID] = (SELECT CouponID FROM (Web_UserCoupon UC INNER JOIN\tWeb_Coupon C ON C.ID = UC.CouponID) WHERE UC.Number = '" + utils.CheckStr(coupon) + "' AND UC.IsUsed = 0 AND C.StartDate < NOW() AND C.EndDate > NOW())";
            return DbHelper.ExecuteString(SQLString);
        }

        /// <summary>
        /// Marks the user coupon as used and records the order number on it. Returns the
        /// affected-row count, which is 0 when the number matches nothing.
        /// </summary>
        public int UpdateUserCouponUsed(string couponnumber, string ordernumber) {
            string SQLString = "UPDATE Web_UserCoupon SET IsUsed = 1,OrderNumber = '" + utils.CheckStr(ordernumber) + "' WHERE [Number] = '" + utils.CheckStr(couponnumber) + "' ";
            return DbHelper.ExecuteNonQuery(SQLString);
        }

        /// <summary>
        /// Runs "SELECT * ... WHERE 1=0", which returns no rows but does return the table's column
        /// schema, and checks each comma-separated name against it. One pair of surrounding
        /// brackets is allowed, and "*" passes. The string is returned unchanged, brackets
        /// included; any unknown name, empty entry or qualified name such as "A.ID" throws
        /// ArgumentException. Each call costs one extra database round trip.
        /// </summary>
        private string CheckFieldList(string FieldList, string Table) {
            DataTable schema = DbHelper.ExecuteDataTable("SELECT * FROM " + Table + " WHERE 1=0");
            foreach (string field in FieldList.Split(',')) {
                string name = field.Trim().TrimStart('[').TrimEnd(']');
                if (name != "*" && !schema.Columns.Contains(name)) {
                    throw new ArgumentException("FieldList");
                }
            }
            return FieldList;
        }



        #endregion

        #region BaseConfig

        /// <summary>
        /// Sets the shared strFilePath field, then loads the file through Server.MapPath, which
        /// needs a current HttpContext. If loading fails, utils.ShowErrorPage is called and a
        /// BaseConfig with unset fields is still returned. Single and InnerXml reads turn a missing
        /// node into "" by themselves, so one missing key does not stop the rest.
        /// </summary>
        public BaseConfig ReadBaseConfig() {
            strFilePath = BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "BaseConfig.xml";
            BaseConfig BaseConfigInfo = new BaseConfig();
            try {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(HttpContext.Current.Server.MapPath(strFilePath));
                //读取网站基本信息
                BaseConfigInfo.WebName = ReadSingleNode(xmlDoc, "WebName");
                BaseConfigInfo.WebUrl = ReadSingleNode(xmlDoc, "WebUrl");
                BaseConfigInfo.WebTitle = ReadSingleNode(xmlDoc, "WebTitle");
                BaseConfigInfo.Logo = ReadSingleNode(xmlDoc, "Logo");
                BaseConfigInfo.LogoUrl = ReadSingleNode(xmlDoc, "LogoUrl");
                BaseConfigInfo.SiteKeywords = ReadSingleNode(xmlDoc, "SiteKeywords");
                BaseConfigInfo.SiteDescption = ReadSingleNode(xmlDoc, "SiteDescption");
                // SiteCopyRight, Protocol and CloseRegContent are read as InnerXml, not InnerText,
                // so any markup stored in those nodes comes back as markup; they are written the
                // same way in WriteBaseConfig.
                BaseConfigInfo.SiteCopyRight = ReadInnerXML(xmlDoc, "SiteCopyRight");
                BaseConfigInfo.Protocol = ReadInnerXML(xmlDoc, "Protocol");
                // Choice-type settings go through ReadMutiNode and are stored as BaseConfigNode
                // values, matching the "/SelectedIndex" child that WriteMutiNode writes.
                BaseConfigInfo.Language = ReadMutiNode(xmlDoc, "Language");
                BaseConfigInfo.IsClose = ReadMutiNode(xmlDoc, "IsClose");
                BaseConfigInfo.CloseContent = ReadSingleNode(xmlDoc, "CloseContent");
                //读取ICP备案
                BaseConfigInfo.ICPCard_Number = ReadSingleNode(xmlDoc, "ICPCard/Number");
                BaseConfigInfo.ICPCard_File = ReadSingleNode(xmlDoc, "ICPCard/File");
                //订单确认前必需登录
                BaseConfigInfo.IsOrderLogin = ReadMutiNode(xmlDoc, "IsOrderLogin");
                //启用商品评论
                BaseConfigInfo.IsReviewCheck = ReadMutiNode(xmlDoc, "IsReviewCheck");
                //启用帮助评论
                BaseConfigInfo.IsArticleReviewCheck = ReadMutiNode(xmlDoc, "IsArticleReviewCheck");
                //启用预定留言
                BaseConfigInfo.IsNetbookCheck = ReadMutiNode(xmlDoc, "IsNetbookCheck");
                //订单积分
                BaseConfigInfo.OrderPrice_IsOrderScore = ReadMutiNode(xmlDoc, "OrderPrice/IsOrderScore");
                BaseConfigInfo.OrderPrice_OrderPrice = ReadSingleNode(xmlDoc, "OrderPrice/OrderPrice");
                //积分转换
                BaseConfigInfo.ScoreToPrice = ReadMutiNode(xmlDoc, "ScoreToPrice");
                //介绍人积分
                BaseConfigInfo.IntroducerBonus = ReadSingleNode(xmlDoc, "IntroducerBonus");
                BaseConfigInfo.ScoreToPricePrecent = ReadSingleNode(xmlDoc, "ScoreToPricePrecent");
                //注册积分奖励
                BaseConfigInfo.RegBonus = ReadSingleNode(xmlDoc, "RegBonus");
                //订单税
                BaseConfigInfo.OrderTax = ReadSingleNode(xmlDoc, "OrderTax");
                BaseConfigInfo.GoodsDefaultPicture = ReadSingleNode(xmlDoc, "GoodsDefaultPicture");
                BaseConfigInfo.ConsumptionScoreName = ReadSingleNode(xmlDoc, "ConsumptionScoreName");
                BaseConfigInfo.BuyCardName = ReadSingleNode(xmlDoc, "BuyCardName");
                BaseConfigInfo.JsContent = ReadSingleNode(xmlDoc, "JsContent");
                BaseConfigInfo.WelcomeText = ReadSingleNode(xmlDoc, "WelcomeText");
                //限制上传文件大小
                BaseConfigInfo.UploadFileSize = ReadMutiNode(xmlDoc, "UploadFileSize");
                //启用伪化URL
                BaseConfigInfo.ReWriteState = ReadMutiNode(xmlDoc, "ReWriteState");
                //购买状态
                BaseConfigInfo.BuyState = ReadMutiNode(xmlDoc, "BuyState");
                //安全认证码
                BaseConfigInfo.SafeCode_Enable = ReadMutiNode(xmlDoc, "SafeCode/Enable");
                BaseConfigInfo.SafeCode_Number = ReadSingleNode(xmlDoc, "SafeCode/Number");
                BaseConfigInfo.SafeCode_ProductReview = ReadMutiNode(xmlDoc, "SafeCode/ProductReview");
                BaseConfigInfo.SafeCode_ArticleReview = ReadMutiNode(xmlDoc, "SafeCode/ArticleReview");
                BaseConfigInfo.SafeCode_Message = ReadMutiNode(xmlDoc, "SafeCode/Message");
                BaseConfigInfo.SafeCode_Login = ReadMutiNode(xmlDoc, "SafeCode/Login");
                BaseConfigInfo.SafeCode_Reg = ReadMutiNode(xmlDoc, "SafeCode/Reg");
                BaseConfigInfo.CanOutOfStock = ReadMutiNode(xmlDoc, "CanOutOfStock");
                BaseConfigInfo.CanSafeCart = ReadMutiNode(xmlDoc, "CanSafeCart");
                BaseConfigInfo.CanReg = ReadMutiNode(xmlDoc, "CanReg");
                BaseConfigInfo.CloseRegContent = ReadInnerXML(xmlDoc, "CloseRegContent");
                BaseConfigInfo.SendEMail = ReadMutiNode(xmlDoc, "SendEMail");
                BaseConfigInfo.ReturnAfterReg = ReadMutiNode(xmlDoc, "ReturnAfterReg");
                BaseConfigInfo.CanGetCard = ReadMutiNode(xmlDoc, "CanGetCard");
                BaseConfigInfo.CanGetTickets = ReadMutiNode(xmlDoc, "CanGetTickets");
                BaseConfigInfo.UseSorce_Flag = ReadMutiNode(xmlDoc, "UseSorce/Flag");
                BaseConfigInfo.UseSorce_MinPrice = ReadSingleNode(xmlDoc, "UseSorce/MinPrice");
                BaseConfigInfo.UseSorce_Precent = ReadSingleNode(xmlDoc, "UseSorce/Precent");
                BaseConfigInfo.WhenOrderOperate_OutOfStock = ReadMutiNode(xmlDoc, "WhenOrderOperate/OutOfStock");
                BaseConfigInfo.WhenOrderOperate_Finish = ReadMutiNode(xmlDoc, "WhenOrderOperate/Finish");
                BaseConfigInfo.WhenOrderOperate_ConfimOK = ReadMutiNode(xmlDoc, "WhenOrderOperate/ConfimOK");
                BaseConfigInfo.WhenOrderOperate_Shipments = ReadMutiNode(xmlDoc, "WhenOrderOperate/Shipments");
                BaseConfigInfo.WhenOrderOperate_Cancel = ReadMutiNode(xmlDoc, "WhenOrderOperate/Cancel");
                BaseConfigInfo.WhenOrderOperate_SetInvalid = ReadMutiNode(xmlDoc, "WhenOrderOperate/SetInvalid");
                BaseConfigInfo.Ticket_MinPrice = ReadSingleNode(xmlDoc, "Ticket/MinPrice");
                BaseConfigInfo.ByStockTiming = ReadMutiNode(xmlDoc, "ByStockTiming");
                BaseConfigInfo.Imagewidth = ReadSingleNode(xmlDoc, "Imageinfo/ImageWidth");
                BaseConfigInfo.ImageHeigth = ReadSingleNode(xmlDoc, "Imageinfo/Imageheigth");
                BaseConfigInfo.ImageName = ReadSingleNode(xmlDoc, "Imageinfo/Imagename");
                BaseConfigInfo.ImageWatermarkWidth = ReadSingleNode(xmlDoc, "Imageinfo/ImageWatermarkWidth");
                BaseConfigInfo.ImageWatermarkheight = ReadSingleNode(xmlDoc, "Imageinfo/ImageWatermarkheight");
                BaseConfigInfo.ImageDegree = ReadSingleNode(xmlDoc, "Imageinfo/Imagedegree");
                BaseConfigInfo.ImageColor = ReadSingleNode(xmlDoc, "Imageinfo/ImageColor");
                BaseConfigInfo.ImageType = ReadMutiNode(xmlDoc, "Imageinfo/Type");
                BaseConfigInfo.WritingImageWidth = ReadSingleNode(xmlDoc, "Writinginfo/WritingImageWidth");
                BaseConfigInfo.WritingImageheigth = ReadSingleNode(xmlDoc, "Writinginfo/WritingImageheigth");
                BaseConfigInfo.WritingImagename = ReadSingleNode(xmlDoc, "Writinginfo/WritingImagename");
                BaseConfigInfo.WritingText = ReadSingleNode(xmlDoc, "Writinginfo/Text");
                BaseConfigInfo.WritingFontSize = ReadSingleNode(xmlDoc, "Writinginfo/FontSize");
                BaseConfigInfo.WritingImageColor = ReadSingleNode(xmlDoc, "Writinginfo/WritingImageColor");
                BaseConfigInfo.WritingType = ReadMutiNode(xmlDoc, "Writinginfo/WritingType");
                BaseConfigInfo.Writingfont = ReadSingleNode(xmlDoc, "Writinginfo/Writingfont");
            }
            catch (Exception ex) {
                utils.ShowErrorPage(ex);
            }
            return BaseConfigInfo;
        }
        /// <summary>
        /// Returns -1 after the file is saved and 0 if loading or saving throws. Each Write helper
        /// swallows its own errors, so -1 does not prove every key was written; a key whose node is
        /// missing is silently skipped. The MapPath call sits outside the try, so a missing
        /// HttpContext throws to the caller instead of returning 0.
        /// </summary>
        public int WriteBaseConfig(BaseConfig src) {
            string xmlPath = "";
            strFilePath = BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "BaseConfig.xml";
            xmlPath = HttpContext.Current.Server.MapPath(strFilePath);
            try {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlPath);
                //写入网站基本信息
                WriteSingleNode(xmlDoc, "WebName", src.WebName);
                WriteSingleNode(xmlDoc, "WebUrl", src.WebUrl);
                WriteSingleNode(xmlDoc, "WebTitle", src.WebTitle);
                WriteSingleNode(xmlDoc, "Logo", src.Logo);
                WriteSingleNode(xmlDoc, "LogoUrl", src.LogoUrl);
                WriteSingleNode(xmlDoc, "SiteKeywords", src.SiteKeywords);
                WriteSingleNode(xmlDoc, "SiteDescption", src.SiteDescption);
                WriteInnerXML(xmlDoc, "SiteCopyRight", src.SiteCopyRight);
                WriteInnerXML(xmlDoc, "Protocol", src.Protocol);
                WriteMutiNode(xmlDoc, "Language", src.Language);
                WriteMutiNode(xmlDoc, "IsClose", src.IsClose);
                WriteSingleNode(xmlDoc, "CloseContent", src.CloseContent);
                //写入网站ICP备案信息
                WriteSingleNode(xmlDoc, "ICPCard/Number", src.ICPCard_Number);
                WriteSingleNode(xmlDoc, "ICPCard/File", src.ICPCard_File);
                //订单确认前必需登录
                WriteMutiNode(xmlDoc, "IsOrderLogin", src.IsOrderLogin);
                //启用商品评论
                WriteMutiNode(xmlDoc, "IsReviewCheck", src.IsReviewCheck);
                //启用帮助评论
                WriteMutiNode(xmlDoc, "IsArticleReviewCheck", src.IsArticleReviewCheck);
                //启用预定留言
                WriteMutiNode(xmlDoc, "IsNetbookCheck", src.IsNetbookCheck);

                //订货积分
                WriteMutiNode(xmlDoc, "OrderPrice/IsOrderScore", src.OrderPrice_IsOrderScore);
                WriteSingleNode(xmlDoc, "OrderPrice/OrderPrice", src.OrderPrice_OrderPrice);
                //积分转换
                WriteMutiNode(xmlDoc, "ScoreToPrice", src.ScoreToPrice);
                //介绍人积分
                WriteSingleNode(xmlDoc, "IntroducerBonus", src.IntroducerBonus);
                //积分兑换比率
                WriteSingleNode(xmlDoc, "ScoreToPricePrecent", src.ScoreToPricePrecent);
                //注册积分奖励
                WriteSingleNode(xmlDoc, "RegBonus", src.RegBonus);
                //订单税
                WriteSingleNode(xmlDoc, "OrderTax", src.OrderTax);
                WriteSingleNode(xmlDoc, "GoodsDefaultPicture", src.GoodsDefaultPicture);
                WriteSingleNode(xmlDoc, "ConsumptionScoreName", src.ConsumptionScoreName);
                WriteSingleNode(xmlDoc, "BuyCardName", src.BuyCardName);
                WriteSingleNode(xmlDoc, "JsContent", src.JsContent);
                WriteSingleNode(xmlDoc, "WelcomeText", src.WelcomeText);
                //限制上传文件大小
                WriteMutiNode(xmlDoc, "UploadFileSize", src.UploadFileSize);
                WriteMutiNode(xmlDoc, "ReWriteState", src.ReWriteState);
                //购买状态
                WriteMutiNode(xmlDoc, "BuyState", src.BuyState);


                //安全认证码
                WriteMutiNode(xmlDoc, "SafeCode/Enable", src.SafeCode_Enable);
                WriteSingleNode(xmlDoc, "SafeCode/Number", src.SafeCode_Number);
                WriteMutiNode(xmlDoc, "SafeCode/ProductReview", src.SafeCode_ProductReview);
                WriteMutiNode(xmlDoc, "SafeCode/ArticleReview", src.SafeCode_ArticleReview);
                WriteMutiNode(xmlDoc, "SafeCode/Message", src.SafeCode_Message);
                WriteMutiNode(xmlDoc, "SafeCode/Login", src.SafeCode_Login);
                WriteMutiNode(xmlDoc, "SafeCode/Reg", src.SafeCode_Reg);
                WriteMutiNode(xmlDoc, "CanOutOfStock", src.CanOutOfStock);
                WriteMutiNode(xmlDoc, "CanReg", src.CanReg);
                WriteInnerXML(xmlDoc, "CloseRegContent", src.CloseRegContent);
                WriteMutiNode(xmlDoc, "SendEMail", src.SendEMail);
                WriteMutiNode(xmlDoc, "ReturnAfterReg", src.ReturnAfterReg);
                WriteMutiNode(xmlDoc, "CanGetCard", src.CanGetCard);
                // Write order differs from ReadBaseConfig here (CanSafeCart comes after
                // CanGetCard), which has no effect because every value is located by its own
                // XPath.
                WriteMutiNode(xmlDoc, "CanSafeCart", src.CanSafeCart);
                WriteMutiNode(xmlDoc, "CanGetTickets", src.CanGetTickets);
                WriteMutiNode(xmlDoc, "UseSorce/Flag", src.UseSorce_Flag);
                WriteSingleNode(xmlDoc, "UseSorce/MinPrice", src.UseSorce_MinPrice);
                WriteSingleNode(xmlDoc, "UseSorce/Precent", src.UseSorce_Precent);
                WriteMutiNode(xmlDoc, "WhenOrderOperate/OutOfStock", src.WhenOrderOperate_OutOfStock);
                WriteMutiNode(xmlDoc, "WhenOrderOperate/Finish", src.WhenOrderOperate_Finish);
                WriteMutiNode(xmlDoc, "WhenOrderOperate/ConfimOK", src.WhenOrderOperate_ConfimOK);
                WriteMutiNode(xmlDoc, "WhenOrderOperate/Shipments", src.WhenOrderOperate_Shipments);
                WriteMutiNode(xmlDoc, "WhenOrderOperate/Cancel", src.WhenOrderOperate_Cancel);
                WriteMutiNode(xmlDoc, "WhenOrderOperate/SetInvalid", src.WhenOrderOperate_SetInvalid);
                WriteSingleNode(xmlDoc, "Ticket/MinPrice", src.Ticket_MinPrice);
                WriteMutiNode(xmlDoc, "ByStockTiming", src.ByStockTiming);


                WriteSingleNode(xmlDoc, "Imageinfo/ImageWidth", src.Imagewidth);
                WriteSingleNode(xmlDoc, "Imageinfo/Imageheigth", src.ImageHeigth);
                WriteSingleNode(xmlDoc, "Imageinfo/Imagename", src.ImageName);
                WriteSingleNode(xmlDoc, "Imageinfo/ImageWatermarkWidth", src.ImageWatermarkWidth);
                WriteSingleNode(xmlDoc, "Imageinfo/ImageWatermarkheight", src.ImageWatermarkheight);
                WriteSingleNode(xmlDoc, "Imageinfo/Imagedegree", src.ImageDegree);
                WriteSingleNode(xmlDoc, "Imageinfo/ImageColor", src.ImageColor);
                WriteMutiNode(xmlDoc, "Imageinfo/Type", src.ImageType);
                WriteSingleNode(xmlDoc, "Writinginfo/WritingImageWidth", src.WritingImageWidth);
                WriteSingleNode(xmlDoc, "Writinginfo/WritingImageheigth", src.WritingImageheigth);
                WriteSingleNode(xmlDoc, "Writinginfo/WritingImagename", src.WritingImagename);
                WriteSingleNode(xmlDoc, "Writinginfo/Text", src.WritingText);
                WriteSingleNode(xmlDoc, "Writinginfo/FontSize", src.WritingFontSize);
                WriteSingleNode(xmlDoc, "Writinginfo/WritingImageColor", src.WritingImageColor);
                WriteMutiNode(xmlDoc, "Writinginfo/WritingType", src.WritingType);
                WriteSingleNode(xmlDoc, "Writinginfo/Writingfont", src.Writingfont);
                // Save overwrites the file in place with the whole in-memory document, so nodes
                // not touched above keep their loaded content.
                xmlDoc.Save(xmlPath);
                return -1;
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Finds strRoot + Key under the document element and replaces its text with the encoded
        /// value. SelectSingleNode returns null for a missing node, and the NullReferenceException
        /// that follows is swallowed, so nothing is written and no error is reported.
        /// </summary>
        public void WriteSingleNode(XmlDocument xmlDoc, string Key, string Value) {
            try {
                xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key).InnerText = utils.EncodeBase64(Value);
            }
            catch {
            }
        }
        /// <summary>
        /// Assigning InnerXml parses the string as markup. If the encoded value is not a
        /// well-formed fragment, an XmlException is thrown and swallowed, and the node keeps its
        /// old content.
        /// </summary>
        private void WriteInnerXML(XmlDocument xmlDoc, string Key, string Value) {
            try {
                xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key).InnerXml = utils.EncodeBase64(Value);
            }
            catch {
            }
        }
        /// <summary>
        /// Only src.Value is stored, in the node's "SelectedIndex" child. Any other data the
        /// BaseConfigNode carries is not written back. A null src ends in a swallowed exception.
        /// </summary>
        private void WriteMutiNode(XmlDocument xmlDoc, string Key, BaseConfigNode src) {
            try {
                xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key + "/SelectedIndex").InnerText = utils.EncodeBase64(src.Value);
            }
            catch {
            }
        }
        /// <summary>
        /// Reads and decodes the text of one node of an already loaded document. A missing node or
        /// a failed decode both return "", so callers cannot tell an empty setting from an absent
        /// one.
        /// </summary>
        private string ReadSingleNode(XmlDocument xmlDoc, string Key) {
            try {
                string strTemp = xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key).InnerText;
                strTemp = utils.DecodeBase64(strTemp);
                return strTemp;
            }
            catch {
                return "";
            }
        }
        /// <summary>
        /// Loads BaseConfig.xml again on every call, and overwrites the shared strFilePath field
        /// just as ReadBaseConfig does. It is meant for reading one key without building a whole
        /// BaseConfig. Any failure, including no current HttpContext, returns "".
        /// </summary>
        public string ReadSingleNode(string Key) {
            try {
                XmlDocument xmlDoc = new XmlDocument();
                strFilePath = BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "BaseConfig.xml";
                xmlDoc.Load(HttpContext.Current.Server.MapPath(strFilePath));
                string strTemp = xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key).InnerText;
                strTemp = utils.DecodeBase64(strTemp);
                return strTemp;
            }
            catch {
                return "";
            }
        }

        /// <summary>
        /// InnerXml returns the node's content as markup, so characters such as &amp; come back in
        /// escaped form (&amp;amp;) before being passed to utils.DecodeBase64. A missing node
        /// returns "".
        /// </summary>
        private string ReadInnerXML(XmlDocument xmlDoc, string Key) {
            try {
                string strTemp = xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key).InnerXml;
                strTemp = utils.DecodeBase64(strTemp);
                return strTemp;
            }
            catch {
                return "";
            }
        }
        #endregion

    }
}
