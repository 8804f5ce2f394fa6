/*
 * Builds SQL text for coupons, promotional activities and group buys, runs it through DbHelper,
 * and returns DataTables, affected-row counts or status codes. Comma-separated id strings pass
 * through FormatIdList first, which rewrites each entry as a plain integer and throws
 * ArgumentException on anything else. Inserts of a coupon type, an activity or a group buy follow
 * the same sequence. The main row is written first, its new key is read with DbHelper.GetMaxID,
 * and then child rows that point at that key are written. The multi-step write methods queue those
 * child statements in a list for DbHelper.ExcuteTransactionSql and return -1 when they finish, or
 * 0 when an exception is caught.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Common;
using BrineRio.Entity;
using System.Data.Common;
using BrineRio.Config;
using System.Data.SqlClient;
using System.Globalization;

namespace BrineRio.Data.MsSql
{
    public partial class DataProvider : IDataProvider
    {
        //将逗号分隔的编号整理为整数列表
        private static string FormatIdList(string ids)
        {
            // Splits on commas and drops empty pieces, then trims each piece and parses it as a
            // long with the invariant culture. For example, " 3, 12,,7 " yields "3,12,7", and a
            // null or empty input yields an empty string.
            List<string> list = new List<string>();
            foreach (string part in (ids ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                long value;
                // NumberStyles.Integer accepts a leading sign, so "+5" becomes "5" and "-5" stays
                // "-5". Letters, decimals or a value outside the range of long make TryParse fail,
                // and the whole list is rejected with ArgumentException.
                if (!long.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                    throw new ArgumentException("ids");
                list.Add(value.ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", list.ToArray());
        }

        #region 优惠卷
        //利用多个优惠码ID返回所有的优惠码
        public virtual DataTable GetCouponAll(string ids, string username)
        {
            // Joins each issued coupon row (Web_UserCoupon) to its coupon type (Web_Coupon). The
            // id list is matched against the Web_UserCoupon ID, not the coupon type ID, and a row
            // is kept only when it also belongs to the given user name.
            string strSql="select c.*, u.[Number], u.UserName, u.IsActive, u.IsDistribution, u.IsDel from Web_Coupon c inner join Web_UserCoupon u on c.id=u.couponid where u.id IN ("+FormatIdList(ids)+") AND UserName = '"+utils.CheckStr(username)+"'";
            return DbHelper.ExecuteDataTable(strSql);
        }
        //返回优惠码中的组别详细
        public virtual System.Data.DataTable GetCouponGroup(string CouponID)
        {
            // Returns the Web_UserGroup rows linked to the coupon type through Web_CouponGroup. A
            // non-numeric CouponID throws ArgumentException from FormatIdList before any query
            // runs.
            string strSql = "SELECT B.* FROM Web_CouponGroup A " +
                            " INNER JOIN Web_UserGroup B ON A.GroupID = B.ID " +
                            " WHERE A.CouponID = " + FormatIdList(CouponID);
            return DbHelper.ExecuteDataTable(strSql);
        }
        //返回优惠码中的产品详细
        public virtual System.Data.DataTable GetCouponProduct(string CouponID)
        {
            // Same shape as GetCouponGroup, but resolves Web_CouponProduct links to full
            // Web_Product rows.
            string strSql = "SELECT B.* FROM Web_CouponProduct A " +
                            " INNER JOIN Web_Product B ON A.ProductID = B.ID " +
                            " WHERE A.CouponID = " + FormatIdList(CouponID);
            return DbHelper.ExecuteDataTable(strSql);
        }

        //返回某用户的优惠码内容
        public virtual DataTable GetCouponByName(string UserName)
        {
            // Returns only coupons that are not deleted, are active, and whose type's date window
            // contains the current server time, newest Date first. Both date bounds are exclusive,
            // so a coupon starting exactly now is not yet listed.
            string strSql = "SELECT A.*, B.Name, B.MinusPrice As MinusPrice, B.StartDate, B.EndDate " +
                            "  FROM Web_UserCoupon A " +
                            " INNER JOIN Web_Coupon B ON A.CouponID = B.ID " +
                            " WHERE A.Username = '" + utils.CheckStr(UserName) + "' " +
                            "   AND A.IsDel = 0 AND A.IsActive = 1 AND (StartDate < GETDATE() AND EndDate > GETDATE()) ORDER BY Date DESC";
            return DbHelper.ExecuteDataTable(strSql);

        }

        //用户中心用的优惠卷方法
        /// <summary>
        /// 分页获取用户优惠卷
        /// </summary>
        /// <param name="UserName">当前登陆用户</param>
        /// <param name="pageIndex">当前页</param>
        /// <param name="pageSize">页大小</param>
        public virtual DataTable GetUserCouponPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            // An empty UserName adds no user filter, so the page then covers every user's coupons.
            string strWhere = string.Empty;
            if (UserName != "")
                strWhere += " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            // Pages by exclusion: the inner query takes the first pageSize ids, newest first, that
            // are not among the first (pageIndex - 1) * pageSize ids under the same filter. With
            // pageIndex 3 and pageSize 10 it skips 20 ids and keeps the next 10; pageIndex 1 gives
            // TOP 0, so nothing is skipped. The outer join then brings back the full coupon and
            // type columns for the chosen ids.
            string strSql = @"SELECT A.*, B.Name, B.MinusPrice As MinusPrice, B.StartDate, B.EndDate 
                               FROM Web_UserCoupon A  
                            INNER JOIN Web_Coupon B ON A.CouponID = B.ID
                            INNER JOIN
                            (
                             SELECT TOP " + Convert.ToString(pageSize) + @" A.Id 
                             FROM Web_UserCoupon A  INNER JOIN Web_Coupon B ON A.CouponID = B.ID
                             WHERE A.IsDel = 0 AND A.IsActive = 1 AND (StartDate < GETDATE() AND EndDate > GETDATE()) @Condition
                             AND A.ID NOT IN 
                                   (
                                    SELECT TOP " + Convert.ToString((pageIndex - 1) * pageSize) + @" A.Id FROM Web_UserCoupon A  
                                    INNER JOIN Web_Coupon B ON A.CouponID = B.ID
                                    WHERE A.IsDel = 0 AND A.IsActive = 1 AND (StartDate < GETDATE() AND EndDate > GETDATE()) @Condition   ORDER BY A.Id DESC
                                   )
                              ORDER BY A.Id DESC";
            // Closes and aliases the derived table; joining on pageTable.Id limits the outer rows
            // to the ids of the current page.
            strSql += " )  AS pageTable ON pageTable.Id=A.Id ";
            // Replace fills both @Condition markers, so the skipped set and the taken set are
            // filtered the same way. The marker is plain text replacement, not a command
            // parameter.
            strSql = strSql.Replace("@Condition", strWhere);
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// Counts rows with the same filter as GetUserCouponPageByUserName, so a caller can derive
        /// the page count; for example, 23 rows at page size 10 give 3 pages.
        /// </summary>
        public virtual int GetUserCouponCountByUserName(string UserName)
        {
            string strSql = @"SELECT COUNT(A.Id) AS NUM
                               FROM Web_UserCoupon A  INNER JOIN Web_Coupon B ON A.CouponID = B.ID
                             WHERE A.IsDel = 0 AND A.IsActive = 1 AND (StartDate < GETDATE() AND EndDate > GETDATE()) ";

            if (UserName != "")
                strSql += " AND UserName = '" + utils.CheckStr(UserName) + "' ";

            // ExecuteString hands back the scalar as text, which Convert.ToInt32 turns into the
            // count.
            return Convert.ToInt32(DbHelper.ExecuteString(strSql));
        }
        //删除用户优惠券
        public virtual int DeleteUserCoupon(string ids)
        {
            // Soft delete: rows stay in Web_UserCoupon with IsDel = 1, and GetCouponByName and the
            // paging queries filter them out. Returns the affected-row count.
            string sql = "UPDATE Web_UserCoupon SET IsDel = 1 WHERE ID IN (" + FormatIdList(ids) + ") ";
            return DbHelper.ExecuteNonQuery(sql);
            
        }
        //为用户派优惠码
        public virtual int SetCouponToUser(string ids,string UserName)
        {
            // The IsDistribution = 0 condition leaves coupons that were already handed out
            // untouched, so the returned count can be smaller than the number of ids. Each
            // assigned row gets the user name, the current server time as Date, and IsDistribution
            // = 1.
            string sql = "UPDATE Web_UserCoupon "+
                              "SET  UserName = '"+ utils.CheckStr(UserName) +"', "+
                              " [Date] = GETDATE(), "+
                              " IsDistribution = 1 "+
                              " WHERE IsDistribution = 0 "+
                              "   AND ID IN (" + FormatIdList(ids) + ") ";
                return DbHelper.ExecuteNonQuery(sql);
            
        }
        //删除优惠卷
        public virtual int DeleteCoupon(string ids)
        {
            try
            { 
                // The statements are queued and handed to ExcuteTransactionSql in the order they
                // are added. That order matters, because each cleanup statement depends on rows
                // removed by the one before it.
                string sql = "";
                List<string> lstSql = new List<string>();

                // Issued coupon rows are removed first; the next statement then removes coupon
                // types that no remaining issued coupon refers to.
                sql = "DELETE FROM Web_UserCoupon WHERE ID IN (" + FormatIdList(ids) + ") ";
                lstSql.Add(sql);
                
                //COUPON为0，COUPONGROUP COUPONPRODUCT清空
                sql = "DELETE FROM Web_Coupon WHERE ID NOT IN(SELECT CouponID FROM Web_UserCoupon)";
                lstSql.Add(sql);

                sql = "DELETE FROM Web_CouponGroup WHERE CouponID NOT IN(SELECT CouponID FROM Web_Coupon)";
                lstSql.Add(sql);

                sql = "DELETE FROM Web_CouponProduct WHERE CouponID NOT IN(SELECT CouponID FROM Web_Coupon)";
                lstSql.Add(sql);
           
                DbHelper.ExcuteTransactionSql(lstSql);
                // -1 signals completion. The catch below returns 0 for any exception, including
                // ArgumentException from FormatIdList.
                return -1;
            }
            catch
            {
                return 0;
            }
        }
        //设置优惠卷激活状态
        public virtual int SetCouponActive(string ids, bool blnFlag)
        {
            // The flag is written as 1 or 0 into IsActive, the column that GetCouponByName and the
            // paging queries require to be 1.
            string sFlag = blnFlag ? "1" : "0";
            string sql = "UPDATE Web_UserCoupon SET IsActive = " + sFlag + 
                         " WHERE ID IN (" + FormatIdList(ids) + ") ";
            // Returns the affected-row count; ids that match no row add nothing to it.
            return DbHelper.ExecuteNonQuery(sql);
       
        }
        
        //生成优惠卷
        public virtual int InsertCoupon(string UserGroup, string ProduceID, CouponView src)
        {


            try
            {
                string sql="";
                List<string> lstSql = new List<string>();
                int IDGet=-1;
                // The coupon type row is written by its own ExecuteNonQuery call, outside the
                // statement list run at the end. StartDate and EndDate go in as the text their
                // ToString produces.
                sql = "INSERT INTO Web_Coupon "+
                                      "( "+
                                      "  Name, "+
                                      "  Src, "+
                                      "  NeedPrice, "+
                                      "  MinusPrice, "+
                                      "  StartDate, "+
                                      "  EndDate, "+
                                      "  Count "+
                                      " ) VALUES ( " +
                                      " '" + utils.CheckStr(src.Name) + "' , " +
                                      " '" + utils.CheckStr(src.Src) + "' ,  " +
                                      "  "+ src.NeedPrice +" ,  "+
                                      "  "+ src.MinusPrice +" , " +
                                      " '" + src.StartDate.ToString() +"' ,"+
                                      " '" + src.EndDate.ToString() + "' ,  "+
                                      "  "+src.Count+"  "+
                                      " ) ";

                // Zero affected rows throws, which the catch turns into a return value of 0.
                if(DbHelper.ExecuteNonQuery(sql)>0)
                  {}
                else
                {
                    throw new Exception("没有成功添加优惠卷类型！");
                }

                // The new coupon type's key is taken as the largest ID in Web_Coupon after the
                // insert, and every child row below uses it.
                IDGet=DbHelper.GetMaxID("ID", "Web_Coupon");



                //根据数量插入具体的优惠卷
                for (int i = 0; i < src.Count; i++)
                {
                    // Number takes 19 characters of a new GUID's text starting at index 4. That
                    // gives four groups of four hex digits joined by dashes, such as
                    // "abcd-1234-5678-9abc".
                    sql = "INSERT INTO Web_UserCoupon ( "+
                          "  CouponID, Number, "+
                          "  IsActive "+
                          " ) VALUES ( "+
                          " '"+IDGet+"' , '" + Guid.NewGuid().ToString().Substring(4, 19) + "', "+
                          "  "+src.IsActive+"  "+
                          " ) ";
                       
                    lstSql.Add(sql);
                }
                //写组
                if (UserGroup.Length > 0)
                {
                    sql = "INSERT INTO Web_CouponGroup(GroupID ,CouponID) " +
                                "SELECT ID AS GroupID, " + IDGet + "  " +
                              "  FROM Web_UserGroup " +
                               " WHERE ID IN (" + FormatIdList(UserGroup) + ") ";
                    lstSql.Add(sql);
                }

                //写产品
                if (ProduceID.Length > 0)
                {
                    sql = "INSERT INTO Web_CouponProduct(ProductID ,CouponID) " +
                                "SELECT ID AS ProduceID, " + IDGet + "  " +
                              "  FROM Web_Product " +
                               " WHERE ID IN (" + FormatIdList(ProduceID) + ") ";
                    lstSql.Add(sql);
                }



                // The issued coupons and the group and product links are handed over as one list
                // of statements.
                DbHelper.ExcuteTransactionSql(lstSql);
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region 活动
        /// <summary>
        /// 活动搜索
        /// </summary>
        /// <param name="id">活动编号</param>
        /// <param name="Name">活动名称</param>
        /// <param name="IsBindProduct">是否绑定商品</param>
        /// <param name="IsFinish">是否已关闭</param>
        /// <param name="BonusGift">是否赠品</param>
        /// <param name="BonusCard">是否为返现</param>
        /// <param name="BonusScore">是否为积分</param>
        /// <param name="MinStart">开始时间开始</param>
        /// <param name="MaxStart">开始时间结束</param>
        /// <param name="MinEnd">结束时间开始</param>
        /// <param name="MaxEnd">结束时间结束</param>
        public virtual DataTable GetActivitySearch(long id, string Name, int IsBindProduct, int IsFinish, int BonusGift, int BonusCard, int BonusScore, string MinStart, string MaxStart, string MinEnd, string MaxEnd)
        {
            // WHERE 1=1 lets every optional filter start with AND. Integer filters are skipped
            // when they are -1, and string filters when they are empty.
            string strSql = "SELECT * FROM Web_Activity WHERE 1=1 ";
            if (id != -1)
                strSql += " AND ID = " + id + " ";
            // Name matches anywhere inside the activity name.
            if (Name.Length >0)
                strSql += " AND Name LIKE '%" + utils.CheckStr(Name) + "%' ";
            if (IsBindProduct != -1)
                strSql += " AND IsBindProduct = " + IsBindProduct + " ";
            if (IsFinish != -1)
                strSql += " AND IsFinish = " + IsFinish + " ";
            if (BonusGift != -1)
                strSql += " AND BonusGift = " + BonusGift + " ";
            if (BonusCard != -1)
                strSql += " AND BonusCard = " + BonusCard + " ";
            if (BonusScore != -1)
                strSql += " AND BonusScore = " + BonusScore + " ";
            // DateDiff(DAY, a, b) counts day boundaries from a to b, so here it is MinStart minus
            // StartDate, kept when 0 or less; StartDate must therefore fall on or after MinStart's
            // day. For example, a start two days later gives -2 and stays, while a start one day
            // earlier gives 1 and is dropped.
            if (MinStart.Length > 0)
                strSql += " AND DateDiff(DAY, StartDate, '" + utils.CheckStr(MinStart) + "') <=0";
            // The mirror of the previous filter: StartDate minus MaxStart must be 0 or less, so
            // StartDate falls on or before MaxStart's day. The same pair of rules applies to
            // EndDate below.
            if (MaxStart.Length > 0)
                strSql += " AND DateDiff(DAY, '" + utils.CheckStr(MaxStart) + "', StartDate) <=0";
            if (MinEnd.Length > 0)
                strSql += " AND DateDiff(DAY, EndDate, '" + utils.CheckStr(MinEnd) + "') <=0";
            if (MaxEnd.Length > 0)
                strSql += " AND DateDiff(DAY, '" + utils.CheckStr(MaxEnd) + "', EndDate) <=0";
            strSql += " ORDER BY ID DESC ";
            return DbHelper.ExecuteDataTable(strSql);


        }
        /// <summary>
        /// 添加活动
        /// </summary>
        public virtual int InsertActivity(Activity src, string strGroup, string strGift, string strProduct, string strCoupon)
        {
            string strSql = "";
            string ID = "";
            List<string> lstSql = new List<string>();
            try
            {
                // The activity row is written first by its own call, because the link statements
                // below need its key.
                strSql = @"INSERT INTO Web_Activity (  Name          ,  [Content]     ,  StartDate     ,  EndDate       ,  SrcList       ,  SrcDetail     ,  IsBindProduct ,  Count         ,  SpecialDate   ,  UserGroupName ,  Score         ,  BonusGift     ,  BonusCard     ,  BonusScore    ,  IsFinish      ,  BeginAmount   ,  EndAmount        ) VALUES (  '" + utils.CheckStr(src.Name) + @"',  '" + utils.CheckStr(src.Content) + @"',  '" + src.StartDate.ToString() + 
@"',  '" + src.EndDate.ToString() + @"',  '" + utils.CheckStr(src.SrcList) + @"',  '" + utils.CheckStr(src.SrcDetail) + 
@"',   " + src.IsBindProduct + @" ,   " + src.Count + @" ,  '" + utils.CheckStr(src.SpecialDate) + @"',  '" +	utils.CheckStr(src.UserGroupName) + 
@"',   " + src.Score + @" ,   " + src.BonusGift + @" ,   " + src.BonusCard + @" ,   " + src.BonusScore + @" ,   " + src.IsFinish +
@" ,   " + src.BeginAmount + @" ,   " + src.EndAmount + @"  ) ";
                if (DbHelper.ExecuteNonQuery(strSql) > 0) { }
                else
                    throw new Exception("插入失败!");
            
                // The new key is the largest ID in Web_Activity after the insert. The four id
                // lists are normalized here inside the outer try, so a bad id returns 0 with the
                // activity row already written.
                ID = DbHelper.GetMaxID("ID", "Web_Activity").ToString();
                strGroup = FormatIdList(strGroup);
                strProduct = FormatIdList(strProduct);
                strGift = FormatIdList(strGift);
                strCoupon = FormatIdList(strCoupon);
            try
            {
                // Each link table is cleared for this activity before the optional re-insert, so
                // the batch leaves exactly the lists given; an empty list leaves no links of that
                // kind.
                strSql = "DELETE FROM Web_ActivityGroup WHERE ActivityID IN (" + ID + ") ";
                lstSql.Add(strSql);
                if (strGroup.Length > 0)
                {
                    // INSERT ... SELECT copies only ids found in Web_UserGroup, so unknown group
                    // ids add nothing.
                    strSql = @" INSERT INTO Web_ActivityGroup ([UserGroupID] ,[ActivityID]) " +
                            " SELECT ID AS UserGroupID, " + ID + " AS ActivityID" +
                                "   FROM Web_UserGroup " +
                                "   WHERE ID IN (" + utils.CheckStr(strGroup) + ") ";

                    lstSql.Add(strSql);
                }

                strSql = "DELETE FROM Web_ActivityProduct WHERE ActivityID IN (" + ID + ") ";
                lstSql.Add(strSql);
                if (strProduct.Length > 0)
                {
                    // Product links take their ids from Web_Product.
                    strSql = @" INSERT INTO Web_ActivityProduct ([ProductID] ,[ActivityID]) " +
                                " SELECT ID AS ProductID, " + ID + " AS ActivityID" +
                                    "   FROM Web_Product " +
                                    "   WHERE ID IN (" + utils.CheckStr(strProduct) + ") ";
                
                    lstSql.Add(strSql);
                }

                strSql = "DELETE FROM Web_ActivityGift WHERE ActivityID IN (" + ID + ") ";
                lstSql.Add(strSql);
                if (strGift.Length > 0)
                {
                    // Gifts are also product ids checked against Web_Product, but they are stored
                    // in Web_ActivityGift.
                    strSql = @" INSERT INTO Web_ActivityGift ([ProductID] ,[ActivityID]) " +
                                " SELECT ID AS ProductID, " + ID + " AS ActivityID" +
                                    "   FROM Web_Product " +
                                    "   WHERE ID IN (" + utils.CheckStr(strGift) + ") ";

                    lstSql.Add(strSql);
                }

                strSql = "DELETE FROM Web_ActivityCoupon WHERE ActivityID IN (" + ID + ") ";
                lstSql.Add(strSql);
                if (strCoupon.Length > 0)
                {
                    // Coupon links are checked against coupon type ids in Web_Coupon.
                    strSql = @" INSERT INTO Web_ActivityCoupon ([CouponID] ,[ActivityID]) " +
                                " SELECT ID AS CouponID, " + ID + " AS ActivityID" +
                                    "   FROM Web_Coupon " +
                                    "   WHERE ID IN (" + utils.CheckStr(strCoupon) + ") ";

                    lstSql.Add(strSql);
                }

                // The deletes and inserts are handed over in the order queued. An exception here
                // is caught by the inner catch, which returns 0.
                DbHelper.ExcuteTransactionSql(lstSql);
                return -1;
            }
            catch
            {
                return 0;
            }
           
            }
            catch
            {
                return 0;
            }

        }
        /// <summary>
        /// 编辑活动
        /// </summary>
        public virtual int UpdateActivity(Activity src, long id, string strGroup, string strGift, string strProduct, string strCoupon)
        {
            string strSql = "";
            // id is a long, so the text placed in every WHERE clause below is a plain number.
            string ID = id.ToString();
            List<string> lstSql = new List<string>();              
            try
            {
                // Every listed column is overwritten from src; WHERE ID IN with a single number
                // matches that one activity.
                strSql = @"UPDATE Web_Activity SET 
 Name          = '" + utils.CheckStr(src.Name) + @"',
           [Content]     = '" + utils.CheckStr(src.Content) + @"',
           StartDate     = '" + src.StartDate.ToString() + @"',
           EndDate       = '" + src.EndDate.ToString() + @"',
           SrcList       = '" + utils.CheckStr(src.SrcList) + @"',
           SrcDetail     = '" + utils.CheckStr(src.SrcDetail) + @"',
           IsBindProduct =  " + src.IsBindProduct + @" ,
           Count         =  " + src.Count + @" ,
           SpecialDate   = '" + utils.CheckStr(src.SpecialDate) + @"',
           UserGroupName = '" + utils.CheckStr(src.UserGroupName) + @"',
           Score         =  " + src.Score + @" ,
           BonusGift     =  " + src.BonusGift + @" ,
           BonusCard     =  " + src.BonusCard + @" ,
           BonusScore    =  " + src.BonusScore + @" ,
           IsFinish      =  " + src.IsFinish + @" ,
           BeginAmount      =  " + src.BeginAmount + @" ,
           EndAmount      =  " + src.EndAmount + @"  
           WHERE ID IN (" + id + @") ";      
                // No affected row, for example because the id is not in Web_Activity, throws and
                // returns 0 before any link table is touched.
                if (DbHelper.ExecuteNonQuery(strSql) > 0){ }
                else
                    throw new Exception("修改失败!");

                // Normalized only after the update succeeds, so a bad id in any list returns 0
                // with the activity's own columns already changed.
                strGroup = FormatIdList(strGroup);
                strProduct = FormatIdList(strProduct);
                strGift = FormatIdList(strGift);
                strCoupon = FormatIdList(strCoupon);

            try
            {
                // Links are replaced, not merged: every group, product, gift and coupon link for
                // this activity is deleted, and only the ids now given are inserted again.
                strSql = "DELETE FROM Web_ActivityGroup WHERE ActivityID IN (" + ID + ") ";
                lstSql.Add(strSql);
                if (strGroup.Length > 0)
                {
                    strSql = @" INSERT INTO Web_ActivityGroup ([UserGroupID] ,[ActivityID]) " +
                                " SELECT ID AS UserGroupID, " + ID + " AS ActivityID" +
                                    "   FROM Web_UserGroup " +
                                    "   WHERE ID IN (" + utils.CheckStr(strGroup) + ") ";
                    lstSql.Add(strSql);
                }

                strSql = "DELETE FROM Web_ActivityProduct WHERE ActivityID IN (" + ID + ") ";
                lstSql.Add(strSql);
                if (strProduct.Length > 0)
                {
                    strSql = @" INSERT INTO Web_ActivityProduct ([ProductID] ,[ActivityID]) " +
                                " SELECT ID AS ProductID, " + ID + " AS ActivityID" +
                                    "   FROM Web_Product " +
                                    "   WHERE ID IN (" + utils.CheckStr(strProduct) + ") ";
                    lstSql.Add(strSql);
                }

                strSql = "DELETE FROM Web_ActivityGift WHERE ActivityID IN (" + ID + ") ";
                lstSql.Add(strSql);
                if (strGift.Length > 0)
                {
                    strSql = @" INSERT INTO Web_ActivityGift ([ProductID] ,[ActivityID]) " +
                                " SELECT ID AS ProductID, " + ID + " AS ActivityID" +
                                    "   FROM Web_Product " +
                                    "   WHERE ID IN (" + utils.CheckStr(strGift) + ") ";
                    lstSql.Add(strSql);
                }

                strSql = "DELETE FROM Web_ActivityCoupon WHERE ActivityID IN (" + ID + ") ";
                lstSql.Add(strSql);
                if (strCoupon.Length > 0)
                {
                    strSql = @" INSERT INTO Web_ActivityCoupon ([CouponID] ,[ActivityID]) " +
                                " SELECT ID AS CouponID, " + ID + " AS ActivityID" +
                                    "   FROM Web_Coupon " +
                                    "   WHERE ID IN (" + utils.CheckStr(strCoupon) + ") ";

                    lstSql.Add(strSql);
                }

                // Same batch shape as InsertActivity, returning -1 once the list has been handed
                // over.
                DbHelper.ExcuteTransactionSql(lstSql);
                return -1;
            }
            catch
            {
                return 0;
            }

            }
            catch
            {
                return 0;
            }

        }
        /// <summary>
        /// 是否关闭活动
        /// </summary>
        /// <param name="id">活动编号</param>
        public virtual int UpdateIsCloseActivity(string id)
        {
            // Sets IsFinish = 1 for every listed activity and returns the affected-row count.
            string strSql = "Update Web_Activity Set IsFinish=1 WHERE ID IN(" + FormatIdList(id) + ") ";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 获取活动的会员组
        /// </summary>
        /// <param name="ActivityID">活动编号</param>
        /// <param name="GroupID">会员组编号</param>
        public virtual DataTable GetActivityGroup(string ActivityID, string GroupID)
        {
            // An empty ActivityID or GroupID skips that filter; with both empty, every
            // Web_ActivityGroup row is returned.
            string strSql = "SELECT * FROM Web_ActivityGroup WHERE 1=1 ";
            if (ActivityID != "")
                strSql += " AND ActivityID = " + FormatIdList(ActivityID) + " ";
            if (GroupID != "")
                strSql += " AND UserGroupID = " + FormatIdList(GroupID) + " ";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 获取活动的产品
        /// </summary>
        /// <param name="ActivityID">活动编号</param>
        /// <param name="ProductID">产品编号</param>
        public virtual DataTable GetActivityProduct(string ActivityID, string ProductID)
        {
            // Same pattern for product links: an empty argument drops its condition.
            string strSql = "SELECT * FROM Web_ActivityProduct WHERE 1=1 ";
            if (ActivityID != "")
                strSql += " AND ActivityID = " + FormatIdList(ActivityID) + " ";
            if (ProductID != "")
                strSql += " AND ProductID = " + FormatIdList(ProductID) + " ";
            return DbHelper.ExecuteDataTable(strSql);
           
        }
        /// <summary>
        /// 获取活动的赠品
        /// </summary>
        /// <param name="ActivityID">活动编号</param>
        /// <param name="GiftID">赠品编号</param>
        public virtual DataTable GetActivityGift(string ActivityID, string GiftID)
        {
            // Gift links are filtered on the ProductID column, which holds the gift's product id.
            string strSql = "SELECT * FROM Web_ActivityGift WHERE 1=1 ";
            if (ActivityID != "")
                strSql += " AND ActivityID = " + FormatIdList(ActivityID) + " ";
            if (GiftID != "")
                strSql += " AND ProductID = " + FormatIdList(GiftID) + " ";
            return DbHelper.ExecuteDataTable(strSql);
        
        }
        /// <summary>
        /// 获取活动的优惠券
        /// </summary>
        /// <param name="ActivityID">活动编号</param>
        public virtual DataTable GetActivityCoupon(string ActivityID)
        {
            // With an empty ActivityID, every Web_ActivityCoupon row is returned.
            string strSql = "SELECT * FROM Web_ActivityCoupon WHERE 1=1 ";
            if (ActivityID != "")
                strSql += " AND ActivityID = " + FormatIdList(ActivityID) + " ";
            return DbHelper.ExecuteDataTable(strSql);
           
        }
        #endregion


        #region 团购
        /// <summary>
        /// 查询不带规格的团购
        /// </summary>
        public virtual DataTable GetGroupBuySearch(long id, string ProductName, string ProductID, string Name, string MinStartDate, string MaxStartDate, string MinEndDate, string MaxEndDate)
        {
            string strSql = "";
            DataTable DT = null;
            // The {ProductName} marker sits in the INNER JOIN condition, so a group buy whose
            // product name does not match is left out. Only rows with IsShowPro = 1 are returned,
            // and OrderCount here is the BuyCount column stored on the group buy itself.
            strSql += @" SELECT A.*, 
                                B.Name As ProductName,
                                A.BuyCount As OrderCount
                          FROM Web_GroupBuy A 
                         INNER JOIN Web_Product B ON A.ProductID = B.ID {ProductName}
                         WHERE A.IsShowPro = 1 ";

            if (id != -1)
                strSql += " AND A.ID = " + id + " ";

            // Unlike the other filters, the product-name condition is added whether or not
            // ProductName is empty.
            strSql = strSql.Replace("{ProductName}", " AND B.[Name] LIKE '%" + utils.CheckStr(ProductName) + "%' ");

            // The name and date filters follow the same DateDiff rules as GetActivitySearch,
            // applied to the group buy's StartDate and EndDate.
            if (Name.Length > 0)
                strSql += " AND A.[Name] LIKE '%" + utils.CheckStr(Name) + "%' ";

            if (MinStartDate.Length != 0)
                strSql += " AND DateDiff(DAY, A.StartDate, '" + utils.CheckStr(MinStartDate) + "') <= 0 ";
            if (MaxStartDate.Length != 0)
                strSql += " AND DateDiff(DAY, '" + utils.CheckStr(MaxStartDate) + "', A.StartDate) <= 0 ";
            if (MinEndDate.Length != 0)
                strSql += " AND DateDiff(DAY, A.EndDate, '" + utils.CheckStr(MinEndDate) + "') <= 0 ";
            if (MaxEndDate.Length != 0)
                strSql += " AND DateDiff(DAY, '" + utils.CheckStr(MaxEndDate) + "', A.EndDate) <= 0 ";
            strSql += " ORDER BY A.ID DESC ";

            DT = DbHelper.ExecuteDataTable(strSql);
            return DT;
        }
        /// <summary>
        /// 搜索团购
        /// </summary>
        public virtual DataTable GetGroupBuySearch(long id, string ProductName, string Name, string MinStartDate, string MaxStartDate, string MinEndDate, string MaxEndDate)
        {
            string strSql="";
            DataTable DT = null;
            // Here OrderCount is computed: Count(C.Number) counts the joined Web_Order rows for
            // each group buy. COUNT skips nulls, so a group buy with no orders gets 0 through the
            // LEFT JOIN. The GROUP BY lists every selected non-aggregate column, as SQL Server
            // requires alongside an aggregate.
            strSql += @"SELECT A.ID, 
                               A.Name,
                               B.ID AS ProductID,
                               B.Name As ProductName,
                               A.SrcList, 
                               A.StartDate,
                               A.EndDate, 
                               A.NeedPrice, 
                               A.Price, 
                               A.Storage,
                               A.MaxCount,
                               Count(C.Number) As OrderCount
                          FROM Web_GroupBuy A 
                          LEFT JOIN Web_Product B ON A.ProductID = B.ID {ProductName}
                          LEFT JOIN Web_Order C ON A.ID = C.GroupBuyID 
                         WHERE 1 = 1 {ID} {Name} {ProductName} {MinStartDate}
                           {MaxStartDate} {MinEndDate} {MaxEndDate} 
                         GROUP BY A.ID, A.Name, A.SrcList, A.StartDate, A.EndDate, 
                          A.NeedPrice, A.Price, A.Storage, A.MaxCount, B.ID, B.Name
                         ORDER BY A.ID DESC, A.Name, A.SrcList, A.StartDate, A.EndDate, 
                          A.NeedPrice, A.Price, A.Storage, A.MaxCount, B.ID, B.Name ";

            // Every marker is replaced with either a condition or an empty string, so no brace
            // text reaches the server.
            if (id != -1)
                strSql = strSql.Replace("{ID}", " AND A.ID = " + id + " ");
            else
                strSql = strSql.Replace("{ID}", "");

            // {ProductName} appears twice, in the LEFT JOIN condition and in WHERE, and Replace
            // fills both. The LEFT JOIN leaves B.Name null for a product that does not match, and
            // the WHERE copy then drops that group buy. A whitespace-only ProductName counts as
            // empty because of Trim, while Name below is not trimmed.
            if (ProductName.Trim().Length > 0)
                strSql = strSql.Replace("{ProductName}", " AND B.[Name] LIKE '%" + utils.CheckStr(ProductName) + "%' ");
            else
                strSql = strSql.Replace("{ProductName}", "");

            if (Name.Length > 0)
                strSql = strSql.Replace("{Name}", " AND A.[Name] LIKE '%" + utils.CheckStr(Name) + "%' ");
            else
                strSql = strSql.Replace("{Name}", "");


            if (MinStartDate.Length != 0)
                strSql = strSql.Replace("{MinStartDate}", " AND DateDiff(DAY, A.StartDate, '" + utils.CheckStr(MinStartDate) + "') <= 0 ");
            else
                strSql = strSql.Replace("{MinStartDate}", "");

            if (MaxStartDate.Length != 0)
                strSql = strSql.Replace("{MaxStartDate}", " AND DateDiff(DAY, '" + utils.CheckStr(MaxStartDate) + "', A.StartDate) <= 0 ");
            else
                strSql = strSql.Replace("{MaxStartDate}", "");

            if (MinEndDate.Length != 0)
                strSql = strSql.Replace("{MinEndDate}", " AND DateDiff(DAY, A.EndDate, '" + utils.CheckStr(MinEndDate) + "') <= 0 ");
            else
                strSql = strSql.Replace("{MinEndDate}", "");

            if (MaxEndDate.Length != 0)
                strSql = strSql.Replace("{MaxEndDate}", " AND DateDiff(DAY, '" + utils.CheckStr(MaxEndDate) + "', A.EndDate) <= 0 ");
            else
                strSql = strSql.Replace("{MaxEndDate}", "");

            DT = DbHelper.ExecuteDataTable(strSql);
            return DT;
        }

        //检索一条
        public virtual DataTable GetGroupBuyLog(string GroupBuyID)
        {
            // GroupBuyID is compared with a single normalized number.
            string strSql = "SELECT * FROM Web_GroupBuyLog WHERE GroupBuyID = " + FormatIdList(GroupBuyID);
            return DbHelper.ExecuteDataTable(strSql);
        }

        //检索带编辑属性
        public virtual DataTable GetGroupBuyCondition(string id)
        {
            //这样写是为了供新增使用
            string strSql = "SELECT Convert(nvarchar(20), ID) AS ID, [Count], Price, '' AS _OP " +
                            " FROM Web_GroupBuyCondition " +
                            " WHERE GroupBuyID IN (-1, " + FormatIdList(id) + ") ";
            // Rows carry ID as nvarchar(20) text, Count, Price and a constant empty _OP column.
            // Conditions are matched by group buy id, with -1 placed in the IN list next to the
            // given ids.
            return DbHelper.ExecuteDataTable(strSql);
        }


        /// <summary>
        /// Writes the group buy row, reads its key as the largest ID in Web_GroupBuy, then passes
        /// that key and the DataTable to UpdateGroupCondition and returns its result. If the insert
        /// affects no row, or any exception occurs in these steps, the method returns 0.
        /// </summary>
        public virtual int InsertGroupBuy(GroupBuy src, DataTable dt)
        {
            string strSql = "";
            string ID = "";
            try
            {

                //商品
                strSql = @"INSERT INTO Web_GroupBuy 
 (  ProductID,
 Price,
 NeedPrice,
 Storage,
 Score,
           [Content],
           StartDate,
           EndDate,
           MaxCount,
           SrcDetail,
           SrcList,
           [Name],
           MarketPrice,
           IsShowPro
               
     ) VALUES (   " + src.ProductID + ",   " + src.Price + ",   " + 
           src.NeedPrice + ",   " + src.Storage + ",   " + src.Score + ",  '" + 
           utils.CheckStr(src.Content) + @"',  '" + src.StartDate.ToString() + @"',  '" + 
           src.EndDate.ToString() + @"',   " + src.MaxCount + ",  '" +
utils.CheckStr(src.SrcDetail) + @"',  '" + utils.CheckStr(src.SrcList) + @"',  '" + 
utils.CheckStr(src.Name) + @"',   " + src.MarketPrice + @",   " + src.IsShowPro + @"  ) ";
                if (DbHelper.ExecuteNonQuery(strSql) > 0){ }
                else
                    throw new Exception("插入失败!");

                // The key is read right after the insert and handed to UpdateGroupCondition as
                // text.
                ID = DbHelper.GetMaxID("ID", "Web_GroupBuy").ToString();

                return UpdateGroupCondition(ID, dt);


            }
            catch
            {
                return 0;
            }
        }
        #endregion
    }
}
