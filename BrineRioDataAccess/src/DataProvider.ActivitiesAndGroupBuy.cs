/*
 * Builds SQL text for promotional activities and group buys and runs it through DbHelper,
 * returning DataTables for searches and -1 (success) or 0 (failure) for writes. Search methods
 * start from WHERE 1=1 and add one AND clause per filter; -1 or an empty string means "no filter".
 * Writes first insert or update the main row, then rebuild its link rows or price-condition rows
 * as a list of statements handed to DbHelper.ExcuteTransactionSql in one call. Inserts learn the
 * new key from DbHelper.GetMaxID, so the main INSERT must succeed before any child statement is
 * built. Two private helpers shape input before it is concatenated: SafeIdList filters ID lists
 * and SqlText doubles single quotes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.Security;

using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Entity;

namespace BrineRio.Data.Access
{
    /// <summary>
    /// 数据访问提供类
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region Activity

        /// <summary>
        /// 获取活动表的数据
        /// </summary>
        /// <param name="id">活动表的索引</param>
        /// <returns>活动表数据 DATATABLE</returns>
        public DataTable GetActivitySearch(
            long id,
            string Name,
            int IsBindProduct,
            int IsFinish,
            int BonusGift,
            int BonusCard,
            int BonusScore,
            string MinStart,
            string MaxStart,
            string MinEnd,
            string MaxEnd)
        {
            // WHERE 1=1 is always true, so every optional filter below can begin with AND whether
            // or not an earlier one was added.
            string strSQL = "SELECT * FROM Web_Activity WHERE 1=1 ";
            // Each numeric filter uses -1 to mean "not set". For example, IsFinish = 0 adds "AND
            // IsFinish = 0", while IsFinish = -1 adds nothing.
            strSQL += (id != -1 ? " AND [ID] = " + id + " " : "");
            // Name and the four date strings are read through .Length, so they must not be null.
            // Pass an empty string to skip one of these filters.
            strSQL += (Name.Length > 0 ? " AND [Name] LIKE '%" + utils.CheckStr(Name) + "%' " : "");
            strSQL += (IsBindProduct != -1 ? " AND IsBindProduct = " + IsBindProduct + " " : "");
            strSQL += (IsFinish != -1 ? " AND IsFinish = " + IsFinish + " " : "");
            strSQL += (BonusGift != -1 ? " AND BonusGift = " + BonusGift + " " : "");
            strSQL += (BonusCard != -1 ? " AND BonusCard = " + BonusCard + " " : "");
            strSQL += (BonusScore != -1 ? " AND BonusScore = " + BonusScore + " " : "");
            // DateDiff('d', x, y) counts days from x to y. This clause keeps a row when StartDate
            // is on or after MinStart. For example, a StartDate three days after MinStart gives
            // -3, which passes "<= 0".
            strSQL += (MinStart.Length > 0 ? " AND DateDiff('d', StartDate, '" + SqlText(MinStart) + "') <=0" : "");
            // The arguments are reversed here, so StartDate must be on or before MaxStart. The two
            // EndDate clauses below form the same pair of bounds for EndDate.
            strSQL += (MaxStart.Length > 0 ? " AND DateDiff('d', '" + SqlText(MaxStart) + "', StartDate) <=0" : "");
            strSQL += (MinEnd.Length > 0 ? " AND DateDiff('d', EndDate, '" + SqlText(MinEnd) + "') <=0" : "");
            strSQL += (MaxEnd.Length > 0 ? " AND DateDiff('d', '" + SqlText(MaxEnd) + "', EndDate) <=0" : "");
            // Newest activities come first because rows are sorted by ID in descending order.
            strSQL += " ORDER BY [ID] DESC ";
                
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 插入一个新的活动
        /// </summary>
        /// <param name="src">活动的Entity</param>
        /// <param name="strGroup">活动的会员组</param>
        /// <param name="strProduct">活动的商品</param>
        /// <param name="strCoupon">活动的红包</param>
        /// <returns>成功返回-1,失败返回0</returns>
        public int InsertActivity(Activity src, string strGroup, string strGift, string strProduct, string strCoupon)
        {
            string strSQL = "";
            string strMaxID = "";
            List<string> listSQL = new List<string>();

            try
            {
                // String fields go through utils.CheckStr. Numeric fields are concatenated as they
                // are. The two dates are wrapped in # delimiters, while UpdateActivity wraps them
                // in quotes.
                strSQL = "INSERT INTO Web_Activity ("
                        + "  [Name]          "
                        + ",  [Content]     "
                        + ",  StartDate     "
                        + ",  EndDate       "
                        + ",  SrcList       "
                        + ",  SrcDetail     "
                        + ",  IsBindProduct "
                        + ",  [Count]         "
                        + ",  SpecialDate   "
                        + ",  UserGroupName "
                        + ",  [Score]         "
                        + ",  BonusGift     "
                        + ",  BonusCard     "
                        + ",  BonusScore    "
                        + ",  IsFinish         "
                        + ") VALUES ("
                        + "  '" + utils.CheckStr(src.Name) + "'"
                        + ",  '" + utils.CheckStr(src.Content) + "'"
                        + ",  #" + src.StartDate.ToString() + "#"
                        + ",  #" + src.EndDate.ToString() + "#"
                        + ",  '" + utils.CheckStr(src.SrcList) + "'"
                        + ",  '" + utils.CheckStr(src.SrcDetail) + "'"
                        + ",   " + src.IsBindProduct
                        + " ,   " + src.Count
                        + " ,  '" + utils.CheckStr(src.SpecialDate) + "'"
                        + ",  '" + utils.CheckStr(src.UserGroupName) + "'"
                        + ",   " + src.Score
                        + " ,   " + src.BonusGift
                        + " ,   " + src.BonusCard
                        + " ,   " + src.BonusScore
                        + " ,   " + src.IsFinish
                        + "    ) ";
                // A result of zero or fewer affected rows is turned into an exception, so the
                // outer catch returns 0 and no link statements are built.
                if (DbHelper.ExecuteNonQuery(strSQL) <= 0)
                    throw new Exception("插入失败!");
                // The new activity is taken to be the row with the largest ID in Web_Activity.
                // That value becomes the ActivityID for every link row below.
                strMaxID = DbHelper.GetMaxID("ID","Web_Activity").ToString();

                try
                {
                    // Each link table follows the same pattern: delete existing rows for the
                    // activity, then insert rows only when the list is non-empty. The statements
                    // are only collected here and run later.
                    strSQL = "DELETE FROM Web_ActivityGroup WHERE ActivityID IN (" + strMaxID + ") ";
                    listSQL.Add(strSQL);
                    if (strGroup.Length != 0)
                    {
                        // INSERT … SELECT copies IDs from Web_UserGroup, so listed IDs with no
                        // matching group are silently skipped. For example, "1,2,99" with no group
                        // 99 yields two link rows.
                        strSQL = " INSERT INTO Web_ActivityGroup (UserGroupID ,ActivityID) "
                               + " SELECT [ID] AS UserGroupID, " + strMaxID + " AS ActivityID "
                               + "   FROM Web_UserGroup  "
                               + "  WHERE [ID] IN (" + SafeIdList(strGroup) + ") ";
                        listSQL.Add(strSQL);
                    }

                    strSQL = "DELETE FROM Web_ActivityProduct WHERE ActivityID IN (" + strMaxID + ") ";
                    listSQL.Add(strSQL);
                    if (strProduct.Length != 0)
                    {
                        strSQL = " INSERT INTO Web_ActivityProduct (ProductID ,ActivityID) "
                               + " SELECT [ID] AS ProductID, " + strMaxID + " AS ActivityID "
                               + "   FROM Web_Product  "
                               + "  WHERE ID IN (" + SafeIdList(strProduct) + ") ";
                        listSQL.Add(strSQL);
                    }

                    strSQL = "DELETE FROM Web_ActivityGift WHERE ActivityID IN (" + strMaxID + ") ";
                    listSQL.Add(strSQL);
                    if (strGift.Length != 0)
                    {
                        // Gifts are stored as product IDs. Like the product links, they are
                        // selected from Web_Product but written to Web_ActivityGift.
                        strSQL = " INSERT INTO Web_ActivityGift (ProductID ,ActivityID) "
                               + " SELECT [ID] AS ProductID, " + strMaxID + " AS ActivityID "
                               + "   FROM Web_Product  "
                               + "  WHERE ID IN (" + SafeIdList(strGift) + ") ";
                        listSQL.Add(strSQL);
                    }

                    strSQL = "DELETE FROM Web_ActivityCoupon WHERE ActivityID IN (" + strMaxID + ") ";
                    listSQL.Add(strSQL);
                    if (strCoupon.Length != 0)
                    {
                        strSQL = " INSERT INTO Web_ActivityCoupon (CouponID ,ActivityID) "
                               + " SELECT [ID] AS CouponID, " + strMaxID + " AS ActivityID "
                               + "   FROM Web_Coupon  "
                               + "  WHERE ID IN (" + SafeIdList(strCoupon) + ") ";
                        listSQL.Add(strSQL);
                    }

                    // All eight or fewer collected statements go to DbHelper in a single call,
                    // after every statement has been built.
                    DbHelper.ExcuteTransactionSql(listSQL);
                }
                catch
                {
                    // By this point the Web_Activity row from the first INSERT has already been
                    // written. A failure in the link batch still reports 0.
                    return 0;
                }
                // -1 means success in this class's write methods, and 0 means failure.
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 更新活动
        /// </summary>
        /// <param name="src">活动的Entity</param>
        /// <param name="id">需更新的编号</param>
        /// <param name="strGroup">活动的会员组</param>
        /// <param name="strProduct">活动的商品</param>
        /// <param name="strCoupon">活动的红包</param>
        /// <returns>是否成功更新</returns>
        public int UpdateActivity(Activity src, long id, string strGroup, string strGift, string strProduct, string strCoupon)
        {
            string strSQL = "";
            // The numeric id is turned into text once and reused in every link statement. Because
            // it is a long, it needs no filtering.
            string strIDin = id.ToString();
            List<string> listSQL = new List<string>();

            try
            {
                // Dates are quoted here, unlike the # delimiters in InsertActivity. The WHERE
                // clause uses IN with a single id.
                strSQL = "UPDATE Web_Activity SET "
                        + "  [Name]          = '" + utils.CheckStr(src.Name) + "'"
                        + ",  [Content]     = '" + utils.CheckStr(src.Content) + "'"
                        + ",  StartDate     = '" + src.StartDate.ToString() + "'"
                        + ",  EndDate       = '" + src.EndDate.ToString() + "'"
                        + ",  SrcList       = '" + utils.CheckStr(src.SrcList) + "'"
                        + ",  SrcDetail     = '" + utils.CheckStr(src.SrcDetail) + "'"
                        + ",  IsBindProduct =  " + src.IsBindProduct
                        + " ,  [Count]         =  " + src.Count
                        + " ,  SpecialDate   = '" + utils.CheckStr(src.SpecialDate) + "'"
                        + ",  UserGroupName = '" + utils.CheckStr(src.UserGroupName) + "'"
                        + ",  [Score]         =  " + src.Score
                        + " ,  BonusGift     =  " + src.BonusGift
                        + " ,  BonusCard     =  " + src.BonusCard
                        + " ,  BonusScore    =  " + src.BonusScore
                        + " ,  IsFinish      =  " + src.IsFinish
                        + "    WHERE ID IN (" + id + ") ";
                // If no row matches the id, the update counts as a failure and the link tables are
                // left untouched.
                if (DbHelper.ExecuteNonQuery(strSQL) <= 0)
                {
                    throw new Exception("修改失败!");
                }

                try
                {
                    // Link rows are replaced wholesale. Existing rows for the activity are deleted
                    // even when the new list is empty, which clears that kind of link.
                    strSQL = "DELETE FROM Web_ActivityGroup WHERE ActivityID IN (" + strIDin + ") ";
                    listSQL.Add(strSQL);
                    if (strGroup.Length != 0)
                    {
                        strSQL = " INSERT INTO Web_ActivityGroup (UserGroupID ,ActivityID) "
                               + " SELECT [ID] AS UserGroupID, " + strIDin + " AS ActivityID "
                               + "   FROM Web_UserGroup  "
                               + "  WHERE ID IN (" + SafeIdList(strGroup) + ") ";
                        listSQL.Add(strSQL);
                    }

                    strSQL = "DELETE FROM Web_ActivityProduct WHERE ActivityID IN (" + strIDin + ") ";
                    listSQL.Add(strSQL);
                    if (strProduct.Length != 0)
                    {
                        strSQL = " INSERT INTO Web_ActivityProduct (ProductID ,ActivityID) "
                               + " SELECT [ID] AS ProductID, " + strIDin + " AS ActivityID "
                               + "   FROM Web_Product  "
                               + "  WHERE ID IN (" + SafeIdList(strProduct) + ") ";
                        listSQL.Add(strSQL);
                    }

                    strSQL = "DELETE FROM Web_ActivityGift WHERE ActivityID IN (" + strIDin + ") ";
                    listSQL.Add(strSQL);
                    if (strGift.Length != 0)
                    {
                        strSQL = " INSERT INTO Web_ActivityGift (ProductID ,ActivityID) "
                               + " SELECT [ID] AS ProductID, " + strIDin + " AS ActivityID "
                               + "   FROM Web_Product  "
                               + "  WHERE ID IN (" + SafeIdList(strGift) + ") ";
                        listSQL.Add(strSQL);
                    }

                    strSQL = "DELETE FROM Web_ActivityCoupon WHERE ActivityID IN (" + strIDin + ") ";
                    listSQL.Add(strSQL);
                    if (strCoupon.Length != 0)
                    {
                        strSQL = " INSERT INTO Web_ActivityCoupon (CouponID ,ActivityID) "
                               + " SELECT [ID] AS CouponID, " + strIDin + " AS ActivityID "
                               + "   FROM Web_Coupon  "
                               + "  WHERE ID IN (" + SafeIdList(strCoupon) + ") ";
                        listSQL.Add(strSQL);
                    }

                    DbHelper.ExcuteTransactionSql(listSQL);
                }
                catch
                {
                    // As in InsertActivity, this 0 can follow a successful update of the
                    // Web_Activity row itself.
                    return 0;
                }
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 关闭活动
        /// </summary>
        /// <param name="id">活动ID</param>
        /// <returns>受影响的行数</returns>
        public int UpdateIsCloseActivity(string id)
        {
            // The id argument may be a comma-separated list, so several activities are closed in
            // one statement. The method returns the affected row count from DbHelper, not -1/0.
            string strSQL = "Update Web_Activity Set IsFinish=1 WHERE [ID] IN(" + SafeIdList(id) + ") ";
            return DbHelper.ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// 活动对应会员组
        /// </summary>
        /// <param name="ActivityID"></param>
        /// <param name="GroupID"></param>
        /// <returns></returns>
        public DataTable GetActivityGroup(string ActivityID, string GroupID)
        {
            // The link lookups below share one shape. An empty argument drops that filter, and a
            // non-empty one is filtered by SafeIdList and compared with "=", so it should hold a
            // single number.
            string strSQL = "SELECT * FROM Web_ActivityGroup WHERE 1=1 ";
            if (ActivityID != "")
                strSQL = strSQL + " AND ActivityID = " + SafeIdList(ActivityID) + " ";
            if (GroupID != "")
                strSQL = strSQL + " AND UserGroupID = " + SafeIdList(GroupID) + " ";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 活动对应商品
        /// </summary>
        /// <param name="ActivityID"></param>
        /// <param name="ProductID"></param>
        /// <returns></returns>
        public DataTable GetActivityProduct(string ActivityID, string ProductID)
        {
            // Same pattern as GetActivityGroup, applied to the activity/product link table.
            string strSQL = "SELECT * FROM Web_ActivityProduct WHERE 1=1 ";
            if (ActivityID != "")
                strSQL = strSQL + " AND ActivityID = " + SafeIdList(ActivityID) + " ";
            if (ProductID != "")
                strSQL = strSQL + " AND ProductID = " + SafeIdList(ProductID) + " ";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 活动对应赠品
        /// </summary>
        /// <param name="ActivityID"></param>
        /// <param name="GiftID"></param>
        /// <returns></returns>
        public DataTable GetActivityGift(string ActivityID, string GiftID)
        {
            // Gift links store the gift's product ID in the ProductID column, so GiftID is
            // compared against ProductID.
            string strSQL = "SELECT * FROM Web_ActivityGift WHERE 1=1 ";
            if (ActivityID != "")
                strSQL = strSQL + " AND ActivityID = " + SafeIdList(ActivityID) + " ";
            if (GiftID != "")
                strSQL = strSQL + " AND ProductID = " + SafeIdList(GiftID) + " ";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 活动对应优惠券
        /// </summary>
        /// <param name="ActivityID"></param>
        /// <returns></returns>
        public DataTable GetActivityCoupon(string ActivityID)
        {
            // Only an activity filter exists here. An empty ActivityID returns every coupon link.
            string strSQL = "SELECT * FROM Web_ActivityCoupon WHERE 1=1 ";
            if (ActivityID != "")
                strSQL = strSQL + " AND ActivityID = " + SafeIdList(ActivityID) + " ";
            return DbHelper.ExecuteDataTable(strSQL);
        }

        #endregion

        #region GroupBuy

        /// <summary>
        /// 获取组购商品列表
        /// </summary>
        /// <param name="id">索引</param>
        /// <param name="ProductName">商品名称</param>
        /// <param name="ProductID">商品ID</param>
        /// <param name="Name">组购名称</param>
        /// <param name="MinStartDate">最小开始日期</param>
        /// <param name="MaxStartDate">最大开始日期</param>
        /// <param name="MinEndDate">最小结束日期</param>
        /// <param name="MaxEndDate">最大结束日期</param>
        /// <returns>商品列表</returns>
        public DataTable GetGroupBuySearch(long id, string ProductName, string ProductID, string Name, string MinStartDate, string MaxStartDate, string MinEndDate, string MaxEndDate)
        {
            string strSQL = "";
            DataTable dtReturnValue = null;

            // OrderCount is taken directly from the BuyCount column here, not counted from orders.
            // Only rows with IsShowPro = 1 are returned.
            strSQL += " SELECT A.*, "
                  + "        B.[Name] As ProductName, "
                  + "        A.BuyCount As OrderCount "
                  + "  FROM (Web_GroupBuy A "
                  + " LEFT JOIN Web_Product B ON A.ProductID = B.ID ) "
                  + "WHERE A.IsShowPro = 1 "
                + "{ProductName}";

            if (id != -1)
                strSQL += " AND A.[ID] = " + id + " ";

            // This filter is added even when ProductName is empty. '%%' then matches any non-null
            // name, so rows whose LEFT JOIN finds no product (null B.[Name]) are left out.
            strSQL = strSQL.Replace("{ProductName}"," AND B.[Name] LIKE '%" + utils.CheckStr(ProductName) + "%' ");

            if (Name.Length > 0)
                strSQL = strSQL + " AND A.[Name] LIKE '%" + utils.CheckStr(Name) + "%' ";

            // The date bounds work as in GetActivitySearch: each pair keeps StartDate or EndDate
            // on or after the Min value and on or before the Max value.
            if (MinStartDate.Length != 0)
                strSQL = strSQL + " AND DateDiff('d', A.StartDate, '" + SqlText(MinStartDate) + "') <= 0 ";

            if (MaxStartDate.Length != 0)
                strSQL = strSQL + " AND DateDiff('d', '" + SqlText(MaxStartDate) + "', A.StartDate) <= 0 ";

            if (MinEndDate.Length != 0)
                strSQL = strSQL + " AND DateDiff('d', A.EndDate, '" + SqlText(MinEndDate) + "') <= 0 ";

            if (MaxEndDate.Length != 0)
                strSQL = strSQL + " AND DateDiff('d', '" + SqlText(MaxEndDate) + "', A.EndDate) <= 0 ";

            strSQL = strSQL + " ORDER BY A.ID DESC ";

            dtReturnValue = DbHelper.ExecuteDataTable(strSQL);

            return dtReturnValue;
        }

        /// <summary>
        /// 获取组购商品列表
        /// </summary>
        /// <param name="id">索引</param>
        /// <param name="ProductName">商品名称</param>
        /// <param name="Name">组购名称</param>
        /// <param name="MinStartDate">最小开始日期</param>
        /// <param name="MaxStartDate">最大开始日期</param>
        /// <param name="MinEndDate">最小结束日期</param>
        /// <param name="MaxEndDate">最大结束日期</param>
        /// <returns>商品列表</returns>
        public DataTable GetGroupBuySearch(long id, string ProductName, string Name, string MinStartDate, string MaxStartDate, string MinEndDate, string MaxEndDate)
        {
            string strSQL = "";
            DataTable dtReturnValue = null;

            // Every filter is a placeholder that must be replaced below, either with a clause or
            // with an empty string. Any placeholder left in would reach the database as literal
            // braces.
            strSQL += "SELECT A.[ID], "
                    + "       A.[Name], "
                    + "       B.[ID] AS ProductID, "
                    + "       B.[Name] As ProductName, "
                    + "       A.SrcList, "
                    + "       A.StartDate, "
                    + "       A.EndDate, "
                    + "       A.NeedPrice, "
                    + "       A.[Price], "
                    + "       A.[Storage], "
                    + "       A.[MaxCount], "
                    + "       Count(C.Number) As OrderCount "
                    + "   FROM (Web_GroupBuy A "
                    + "  INNER JOIN Web_Product B ON A.ProductID = B.ID ) "
                    + "  LEFT JOIN Web_Order C ON A.ID = C.GroupBuyID "
                    + "  WHERE 1 = 1 "
                    + "{ProductName} {ID} {Name} {MinStartDate} {MaxStartDate} {MinEndDate} {MaxEndDate} "
                    + " GROUP BY A.[ID], A.[Name], A.SrcList, A.StartDate, A.EndDate, "
                    + "          A.NeedPrice, A.[Price], A.Storage, A.MaxCount, B.[ID], B.[Name] "
                    + " ORDER BY A.ID DESC, A.[Name], A.SrcList, A.StartDate, A.EndDate, "
                    + "          A.NeedPrice, A.[Price], A.[Storage], A.MaxCount, B.[ID], B.[Name] ";


            if (id != -1)
                strSQL = strSQL.Replace("{ID}" , " AND A.ID = " + id + " ");
            else
                strSQL = strSQL.Replace("{ID}", "");

            // The emptiness test trims ProductName, but the untrimmed text goes into the LIKE
            // pattern. A name of only spaces therefore adds no filter.
            if (ProductName.Trim().Length>0)
                strSQL = strSQL.Replace("{ProductName}", " AND B.[Name] LIKE '%" + utils.CheckStr(ProductName) + "%' ");
            else
                strSQL = strSQL.Replace("{ProductName}", "");

            if (Name.Length > 0)
                strSQL = strSQL.Replace("{Name}", " AND A.[Name] LIKE '%" + utils.CheckStr(Name) + "%' ");
            else
                strSQL = strSQL.Replace("{Name}", "");

            if (MinStartDate.Length != 0)
                strSQL = strSQL.Replace("{MinStartDate}", " AND DateDiff('d', A.StartDate, '" + SqlText(MinStartDate) + "') <= 0 ");
            else
                strSQL = strSQL.Replace("{MinStartDate}", "");

            if (MaxStartDate.Length != 0)
                strSQL = strSQL.Replace("{MaxStartDate}", " AND DateDiff('d', '" + SqlText(MaxStartDate) + "', A.StartDate) <= 0 ");
            else
                strSQL = strSQL.Replace("{MaxStartDate}", "");

            if (MinEndDate.Length != 0)
                strSQL = strSQL.Replace("{MinEndDate}", " AND DateDiff('d', A.EndDate, '" + SqlText(MinEndDate) + "') <= 0 ");
            else
                strSQL = strSQL.Replace("{MinEndDate}", "");

            if (MaxEndDate.Length != 0)
                strSQL = strSQL.Replace("{MaxEndDate}", " AND DateDiff('d', '" + SqlText(MaxEndDate) + "', A.EndDate) <= 0 ");
            else
                strSQL = strSQL.Replace("{MaxEndDate}", "");

            // At this point all seven placeholders have been replaced with either a clause or an
            // empty string.
            dtReturnValue = DbHelper.ExecuteDataTable(strSQL);

            return dtReturnValue;
        }

        /// <summary>
        /// 获取一个组购的记录
        /// </summary>
        /// <param name="GroupBuyID">组购编号</param>
        /// <returns>组购记录</returns>
        public DataTable GetGroupBuyLog(string GroupBuyID)
        {
            // SafeIdList keeps only digits, commas and minus signs, so an argument like "12abc"
            // becomes GroupBuyID = 12.
            string strSQL = "SELECT * FROM Web_GroupBuyLog WHERE GroupBuyID = " + SafeIdList(GroupBuyID);

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 获取组购价格条件
        /// </summary>
        /// <param name="id">组购编号</param>
        /// <returns>组购记录</returns>
        public DataTable GetGroupBuyCondition(string id)
        {
            // The column shape (text ID, Count, Price, and an empty _OP) matches what
            // UpdateGroupCondition reads. A caller can set _OP to INS, UPD or DEL on rows of this
            // table and pass it back. Rows with GroupBuyID -1 are returned along with the
            // requested ones.
            string strSQL = "SELECT cstr(ID) AS [ID], [Count], [Price], '' AS _OP "
                          + " FROM Web_GroupBuyCondition "
                          + " WHERE GroupBuyID IN (-1, " + SafeIdList(id) + ") ";

            return DbHelper.ExecuteDataTable(strSQL);
        }

        /// <summary>
        /// 插入一个新的组购
        /// </summary>
        /// <param name="src">组购Entity</param>
        /// <param name="dt">价格条件</param>
        /// <returns>成功返回-1,失败返回0</returns>
        public int InsertGroupBuy(GroupBuy src, DataTable dt)
        {
            string strSQL = "";
            string strMaxID = "";

            try
            {
                // Numeric fields are concatenated as they are, and text fields go through
                // utils.CheckStr. Both dates are quoted.
                strSQL = "INSERT INTO Web_GroupBuy ("
                       + "  ProductID,"
                       + "  [Price],"
                       + "  NeedPrice,"
                       + "  [Storage],"
                       + "  [Score],"
                       + "  [Content],"
                       + "  StartDate,"
                       + "  EndDate,"
                       + "  MaxCount,"
                       + "  SrcDetail,"
                       + "  SrcList,"
                       + "  [Name],"
                       + "  MarketPrice,"
                       + "  IsShowPro"
                       + "  ) VALUES ("
                       + "   " + src.ProductID + ","
                       + "   " + src.Price + ","
                       + "   " + src.NeedPrice + ","
                       + "   " + src.Storage + ","
                       + "   " + src.Score + ","
                       + "  '" + utils.CheckStr(src.Content) + "',"
                       + "  '" + src.StartDate.ToString() + "',"
                       + "  '" + src.EndDate.ToString() + "',"
                       + "   " + src.MaxCount + ","
                       + "  '" + utils.CheckStr(src.SrcDetail) + "',"
                       + "  '" + utils.CheckStr(src.SrcList) + "',"
                       + "  '" + utils.CheckStr(src.Name) + "',"
                       + "   " + src.MarketPrice+ ","
                       + "   " + src.IsShowPro + ""
                       + "  ) ";

                // Zero or fewer affected rows becomes an exception, which the catch turns into 0
                // before any price conditions are written.
                if (DbHelper.ExecuteNonQuery(strSQL) <= 0)
                    throw new Exception("插入失败!");

                // The new group buy is assumed to be the row with the largest ID in Web_GroupBuy.
                // That key is given to every inserted or updated condition row.
                strMaxID = DbHelper.GetMaxID("ID","Web_GroupBuy").ToString() ;

                // The method's result is UpdateGroupCondition's result (-1 or 0). If that step
                // fails, the Web_GroupBuy row from the INSERT stays written.
                return UpdateGroupCondition(strMaxID, dt);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 更新组购
        /// </summary>
        /// <param name="src">组购Entity</param>
        /// <param name="id">需更新的编号</param>
        /// <returns>是否成功更新</returns>
        public int UpdateGroupBuy(GroupBuy src, DataTable dt, string id)
        {
            string strSQL = "";

            try
            {
                // Every update also sets IsOrder back to 0, whatever it was before.
                strSQL = "UPDATE Web_GroupBuy SET "
                   + "  ProductID   =  " + src.ProductID + ","
                   + "  [Price]       =  " + src.Price + ","
                   + "  NeedPrice   =  " + src.NeedPrice + ","
                   + "  [Storage]     =  " + src.Storage + ","
                   + "  [Score]       =  " + src.Score + ","
                   + "  [Content]   = '" + utils.CheckStr(src.Content) + "',"
                   + "  StartDate   = '" + src.StartDate.ToString() + "',"
                   + "  EndDate     = '" + src.EndDate.ToString() + "',"
                   + "  MaxCount    =  " + src.MaxCount + ","
                   + "  SrcDetail   = '" + utils.CheckStr(src.SrcDetail) + "',"
                   + "  SrcList     = '" + utils.CheckStr(src.SrcList) + "',"
                   + "  [Name]      = '" + utils.CheckStr(src.Name) + "',"
                   + "  MarketPrice =  " + src.MarketPrice + ","
                   + "  IsOrder     = 0,"
                   + "  IsShowPro   =  " + src.IsShowPro + ""
                   + "  WHERE ID IN (" + SafeIdList(id) + ") ";

                // Unlike UpdateActivity, only a negative count fails here. An update that matches
                // no row still goes on to rewrite the price conditions.
                if (DbHelper.ExecuteNonQuery(strSQL) < 0)
                    throw new Exception("更新失败!");


                // The raw id string is passed on and filtered again by SafeIdList inside
                // UpdateGroupCondition.
                return UpdateGroupCondition(id,dt);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 更新组购价格条件
        /// </summary>
        /// <param name="newid">索引</param>
        /// <param name="dt">提交的表</param>
        /// <returns>是否成功更新</returns>
        private int UpdateGroupCondition(string newid,DataTable dt)
        {
            string strSQL = "";
            string strOP = "";
            string rowId = "";

            try
            {
                // All statements are built before any are executed. A conversion error on any row
                // jumps to the catch, so nothing from this table is written.
                List<string> listSQL = new List<string>();
                // dt must be non-null and have _OP, ID, Price and Count columns. A missing column
                // or a null table throws, which leads to 0.
                foreach (DataRow dr in dt.Rows)
                {
                    strOP = dr["_OP"].ToString();
                    rowId = dr["ID"].ToString();
                    strSQL = "";

                    switch (strOP)
                    {
                        // INS adds a condition for newid. Count goes through Convert.ToInt32, so
                        // text like "2.5" throws a FormatException.
                        case "INS":
                            strSQL = " INSERT INTO Web_GroupBuyCondition ("
                                     + "  GroupBuyID, [Price], [Count]"
                                     + "  ) VALUES ("
                                     + "  " + SafeIdList(newid) + ","
                                     + "  " + Convert.ToDecimal(dr["Price"].ToString()) + ","
                                     + "  " + Convert.ToInt32(dr["Count"].ToString()) + ""
                                     + "  ) ";
                            break;
                        // UPD rewrites an existing condition, found by its own ID, and also moves
                        // it to newid. That is how conditions loaded under another group buy
                        // become attached to this one.
                        case "UPD":
                            strSQL = " UPDATE Web_GroupBuyCondition SET "
                                     + "   GroupBuyID = " + SafeIdList(newid) + ","
                                     + "   [Price]      = " + Convert.ToDecimal(dr["Price"].ToString()) + ","
                                     + "   [Count]    = " + Convert.ToDecimal(dr["Count"].ToString()) + ""
                                     + "  WHERE ID = " + Convert.ToInt32(dr["ID"].ToString()) + " ";
                            break;
                        // DEL removes a condition by its ID alone, without checking which group
                        // buy it belongs to.
                        case "DEL":
                            strSQL = " DELETE FROM Web_GroupBuyCondition "
                                     + " WHERE ID = " + Convert.ToInt32(dr["ID"].ToString());
                            break;
                    }
                    // Rows whose _OP is not INS, UPD or DEL, including the empty _OP that
                    // GetGroupBuyCondition returns, leave strSQL empty and are skipped.
                    if (strSQL != "")
                        listSQL.Add(strSQL);
                }

                // The collected statements are run in one call to DbHelper. The list is empty when
                // no row carried an operation.
                DbHelper.ExcuteTransactionSql(listSQL);

                return -1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        /// <summary>
        /// 过滤编号列表,只保留数字、逗号和单个负号
        /// </summary>
        /// <param name="ids">编号列表</param>
        /// <returns>过滤后的编号列表</returns>
        private static string SafeIdList(string ids)
        {
            // A null list comes back as null, and concatenating null into the SQL text adds
            // nothing.
            if (ids == null)
                return ids;
            StringBuilder sb = new StringBuilder();
            // last remembers the most recently kept character, starting as a space, so a '-' is
            // dropped only when it directly follows another kept '-'.
            char last = ' ';
            foreach (char ch in ids)
            {
                // Everything except digits, commas and the permitted '-' is discarded. For
                // example, "1, 2" becomes "1,2", "1--2" becomes "1-2", and "1 2" becomes "12"
                // because the space is dropped and the digits join.
                if ((ch >= '0' && ch <= '9') || ch == ',' || (ch == '-' && last != '-'))
                {
                    sb.Append(ch);
                    last = ch;
                }
            }
            // The result may be empty when the input contained none of the kept characters. The
            // callers concatenate it as it is.
            return sb.ToString();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="text">文本</param>
        /// <returns>转义后的文本</returns>
        private static string SqlText(string text)
        {
            // Null is returned unchanged.
            if (text == null)
                return text;
            // Each single quote is doubled so it stays inside the quoted SQL literal. For example,
            // "O'K" becomes "O''K".
            return text.Replace("'", "''");
        }
    }
}
