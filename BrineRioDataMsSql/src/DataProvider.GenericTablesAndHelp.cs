/*
 * Builds SQL text for an MS SQL database and runs it through DbHelper for many separate admin and
 * front-end tasks: approving product reviews, product property lookups, reordering rows by their
 * orderid column, existence checks, deletes, ID counters, admin-gated raw SQL, help articles and
 * categories, admin logs, phone records and a paged listing of Web_Snatch. Most methods build one
 * statement, by string concatenation, SqlParameter or both, and return either a DataTable or an
 * affected-row count from DbHelper. Several methods share the same conventions. The orderid column
 * sets display order, and the two MoveData overloads swap two rows' orderid values with a pair of
 * UPDATEs passed together to ExcuteTransactionSql. Field lists use "$" in place of "," and ids may
 * arrive wrapped in "[" and "]", which are stripped. GetMaxID is the only method that uses a
 * DBTran object, calling BeginTran first and ending with Commit or RollBack.
 */
using System;
using System.Data;
using System.Web;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Config;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;

namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// 数据访问类:DataProvider
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region Common
        #region 设置评论是否通过
        /// <summary>
        /// 设置评论是否通过
        /// </summary>
        public virtual int SetProductThanksPass(string ids, bool value, int Score)
        {
            // The three angle-bracket placeholders are filled by the string Replace calls below,
            // not by SqlParameter. The ids list goes into IN(...) after utils.CheckStr, so one
            // call can set every listed review at once.
            string strSql = "UPDATE Web_ProductThanksgiver SET " +
            " IsPass = <value>, " +
            " IsScore = <IsScore>, " +
            " Score = <Score> " +
            " WHERE ID IN(" + utils.CheckStr(ids) + ") ";
            // Examples: value=true with Score=5 gives IsPass=1, IsScore=1, Score=5. value=true
            // with Score=0 or -3 gives IsPass=1, IsScore=0, Score=0. value=false clears all three
            // columns whatever Score is.
            if (value)
            {
                strSql = strSql.Replace("<value>", "1");
                if (Score > 0)
                {
                    strSql = strSql.Replace("<IsScore>", "1");
                    strSql = strSql.Replace("<Score>", Score.ToString().Trim());
                }
                else
                {
                    strSql = strSql.Replace("<IsScore>", "0");
                    strSql = strSql.Replace("<Score>", "0");
                }
            }
            else
            {
                strSql = strSql.Replace("<value>", "0");
                strSql = strSql.Replace("<IsScore>", "0");
                strSql = strSql.Replace("<Score>", "0");
            }
            // The result is the affected-row count from ExecuteNonQuery, so 0 means no listed ID
            // matched.
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion
        #endregion

        #region 产品属性搜索
        /// <summary>
        /// 产品属性搜索
        /// </summary>
        /// <returns></returns>
        public virtual DataTable SelectProductproperty(string PropertyName, string sprice, string eprice, string skl, string ekl, string order)
        {
            // A null PropertyName becomes an empty string and single quotes are doubled, so the
            // value stays inside the quoted literal. The three-way join links each product to the
            // property value text it is tagged with, and the match on Pp.[Value] is exact.
            string strSql = "select * from web_productvalue Pd INNER JOIN web_propertyvalue Pp ON Pd.ValueID=Pp.ID INNER JOIN Web_Product P ON P.ID = ProductID Where Pp.[Value]='" + (PropertyName ?? string.Empty).Replace("'", "''") + "'";
            // Each of the four bounds is optional. An empty string skips that condition, and a
            // non-empty one passes through SqlNumber before it is appended. Price bounds filter
            // MemberPrice and the two kl bounds filter Weight, all inclusive.
            if (sprice != "")
                strSql += " AND MemberPrice >= " + SqlNumber(sprice);
            if (eprice != "")
                strSql += " AND MemberPrice <= " + SqlNumber(eprice);
            if (skl != "")
                strSql += " AND Weight >= " + SqlNumber(skl);
            if (ekl != "")
                strSql += " AND Weight <= " + SqlNumber(ekl);
            // Only the exact lowercase strings "asc" and "desc" add an ORDER BY. Any other value
            // leaves the row order up to the database.
            if (order == "asc")
            {
                strSql += " ORDER BY MemberPrice ASC";
            }
            else if (order == "desc")
            {
                strSql += " ORDER BY MemberPrice DESC";
            }

            return DbHelper.ExecuteDataTable(strSql);
        }

        #endregion

        #region 产品ID搜索
        /// <summary>
        /// 产品ID搜索
        /// </summary>
        /// <returns></returns>
        public virtual DataTable SelectProductByID(string ProductID)
        {
            // Returns one row for each property value attached to the product. Each row pairs the
            // property name (Pt.Name) and its value with the product's MemberPrice, MarketPrice,
            // Number and Weight, so those product columns repeat on every row.
            string strSql = "select  Pp.value,Pd.productID,Pt.Name,Pds.MemberPrice,Pds.MarketPrice,Pds.Number,Pds.Weight from web_productvalue Pd " +
                            " INNER JOIN web_propertyvalue Pp ON Pd.ValueID=Pp.ID" +
                            " INNER JOIN web_property Pt ON Pp.PropertyID=Pt.ID" +
                            " INNER JOIN web_product Pds ON Pd.ProductID=Pds.ID" +
                            " Where Pd.[ProductID] ='" + (ProductID ?? string.Empty).Replace("'", "''") + "'";

            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 通过orderid进行排序
        /// <summary>
        /// 通过orderid进行排序
        /// </summary>
        /// <returns></returns>
        public virtual int MoveData(string id, string direction, string tablename)
        {
            //页面回发的 id 按整数写入下面的语句(事务中的语句不带参数)
            id = int.Parse(id).ToString();
            //两行两列的数组存放要移动的信息:第一个行号是0存放当前id,是1存放交换者的id,第一列列号是0存放DB表的序号id,是1存放对应的orderid
            string[,] orderInfo = new string[2, 2];
            string sql = string.Empty;
            DataRow dr;

            //传入的数据表
            DataTable dataSql = new DataTable("SqlTable");
            // The single "sql" column holds one statement per row, and ExcuteTransactionSql
            // receives this table as a whole.
            dataSql.Columns.Add("sql", typeof(string));

            // "up" swaps the row with its neighbour that has the next larger orderid. Example:
            // rows A(3), B(5) and C(8); moving B up finds C, then sets B to 8 and C to 5.
            if (direction == "up")//上移
            {
                //获取当前id的orderid
                sql = "SELECT orderid FROM " + tablename + " WHERE id = " + id;
                orderInfo[0, 0] = id;
                // The current orderid comes back as text and is spliced as-is into the neighbour
                // query and into one of the UPDATEs below.
                orderInfo[0, 1] = DbHelper.ExecuteString(sql);

                // TOP 1 with ascending order picks the closest larger orderid, not simply any
                // larger one.
                sql = "SELECT TOP 1 * FROM " + tablename + " WHERE orderid > " + orderInfo[0, 1] + " ORDER BY orderid ASC";
                DataTable dtExint = DbHelper.ExecuteDataTable(sql);
                // When no neighbour exists, because the row already has the largest orderid,
                // nothing is updated and the method still returns 0.
                if (dtExint.Rows.Count != 0)
                {
                    orderInfo[1, 0] = dtExint.Rows[0]["id"].ToString();
                    orderInfo[1, 1] = dtExint.Rows[0]["orderid"].ToString();

                    // Both UPDATEs are keyed by id rather than orderid, so each row receives the
                    // other's old value even though the values trade places. Both statements are
                    // queued in dataSql and handed together to ExcuteTransactionSql.
                    sql = "UPDATE " + tablename + " SET orderid = " + orderInfo[1, 1] + " WHERE id = " + orderInfo[0, 0];
                    dataSql.Rows.Add(new object[] { sql });

                    sql = "UPDATE " + tablename + " SET orderid = " + orderInfo[0, 1] + " WHERE id = " + orderInfo[1, 0];
                    dataSql.Rows.Add(new object[] { sql });

                    DbHelper.ExcuteTransactionSql(dataSql);
                }

                // Returns 0 after any recognised direction, whether or not a swap happened.
                return 0;
            }
            else if (direction == "down")//下移
            {
                //获取当前id的orderid
                sql = "SELECT orderid FROM " + tablename + " WHERE id = " + id;
                orderInfo[0, 0] = id;
                orderInfo[0, 1] = DbHelper.ExecuteString(sql);

                // "down" mirrors "up": it takes the closest smaller orderid, using descending
                // order with TOP 1. Example: moving B(5) down among A(3), B(5), C(8) swaps with A,
                // giving B 3 and A 5.
                sql = "SELECT TOP 1 * FROM " + tablename + " WHERE orderid < " + orderInfo[0, 1] + " ORDER BY orderid DESC";
                DataTable dtExint = DbHelper.ExecuteDataTable(sql);
                if (dtExint.Rows.Count != 0)
                {
                    orderInfo[1, 0] = dtExint.Rows[0]["id"].ToString();
                    orderInfo[1, 1] = dtExint.Rows[0]["orderid"].ToString();

                    sql = "UPDATE " + tablename + " SET orderid = " + orderInfo[1, 1] + " WHERE id = " + orderInfo[0, 0];
                    // Rows are built here with NewRow and AcceptChanges instead of object arrays.
                    // The result is the same: one statement per row, in the order added.
                    dr = dataSql.NewRow();
                    dr["sql"] = sql;
                    dataSql.Rows.Add(dr);
                    dataSql.AcceptChanges();

                    sql = "UPDATE " + tablename + " SET orderid = " + orderInfo[0, 1] + " WHERE id = " + orderInfo[1, 0];
                    dr = dataSql.NewRow();
                    dr["sql"] = sql;
                    dataSql.Rows.Add(dr);
                    dataSql.AcceptChanges();

                    DbHelper.ExcuteTransactionSql(dataSql);
                }

                return 0;
            }
            // Any direction other than "up" or "down" returns 1 without running a query.
            return 1;
        }

        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="id"></param>
        /// <param name="direction"></param>
        /// <param name="tablename"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public virtual int MoveData(string id, string direction, string tablename, string where)
        {
            //页面回发的 id 按整数写入下面的语句(事务中的语句不带参数)
            id = int.Parse(id).ToString();
            //两行两列的数组存放要移动的信息:第一个行号是0存放当前id,是1存放交换者的id,第一列列号是0存放DB表的序号id,是1存放对应的orderid
            string[,] orderInfo = new string[2, 2];
            string sql = string.Empty;
            DataRow dr;

            //传入的数据表
            DataTable dataSql = new DataTable("SqlTable");
            dataSql.Columns.Add("sql", typeof(string));

            if (direction == "up")//上移
            {
                //获取当前id的orderid
                sql = "SELECT orderid FROM " + tablename + " WHERE " + where + " AND id = " + id;
                orderInfo[0, 0] = id;
                orderInfo[0, 1] = DbHelper.ExecuteString(sql);

                // Because of the extra condition, the closest larger orderid is searched only
                // among rows matching where. Rows outside the subset are skipped even if their
                // orderid lies in between.
                sql = "SELECT TOP 1 * FROM " + tablename + " WHERE " + where + " AND orderid > " + orderInfo[0, 1] + " ORDER BY orderid ASC";
                DataTable dtExint = DbHelper.ExecuteDataTable(sql);
                if (dtExint.Rows.Count != 0)
                {
                    orderInfo[1, 0] = dtExint.Rows[0]["id"].ToString();
                    orderInfo[1, 1] = dtExint.Rows[0]["orderid"].ToString();

                    // The UPDATEs key on id alone. Both ids were already picked inside the
                    // filtered subset, so where is not repeated here.
                    sql = "UPDATE " + tablename + " SET orderid = " + orderInfo[1, 1] + " WHERE id = " + orderInfo[0, 0];
                    dataSql.Rows.Add(new object[] { sql });

                    sql = "UPDATE " + tablename + " SET orderid = " + orderInfo[0, 1] + " WHERE id = " + orderInfo[1, 0];
                    dataSql.Rows.Add(new object[] { sql });

                    DbHelper.ExcuteTransactionSql(dataSql);
                }

                // As in the other overload, this returns 0 for either direction whether or not a
                // neighbour was found.
                return 0;
            }
            else if (direction == "down")//下移
            {
                //获取当前id的orderid
                sql = "SELECT orderid FROM " + tablename + " WHERE " + where + " AND id = " + id;
                orderInfo[0, 0] = id;
                orderInfo[0, 1] = DbHelper.ExecuteString(sql);

                // The downward search also keeps the where condition, taking the closest smaller
                // orderid within the subset.
                sql = "SELECT TOP 1 * FROM " + tablename + " WHERE " + where + " AND orderid < " + orderInfo[0, 1] + " ORDER BY orderid DESC";
                DataTable dtExint = DbHelper.ExecuteDataTable(sql);
                if (dtExint.Rows.Count != 0)
                {
                    orderInfo[1, 0] = dtExint.Rows[0]["id"].ToString();
                    orderInfo[1, 1] = dtExint.Rows[0]["orderid"].ToString();

                    sql = "UPDATE " + tablename + " SET orderid = " + orderInfo[1, 1] + " WHERE id = " + orderInfo[0, 0];
                    dr = dataSql.NewRow();
                    dr["sql"] = sql;
                    dataSql.Rows.Add(dr);
                    dataSql.AcceptChanges();

                    sql = "UPDATE " + tablename + " SET orderid = " + orderInfo[0, 1] + " WHERE id = " + orderInfo[1, 0];
                    dr = dataSql.NewRow();
                    dr["sql"] = sql;
                    dataSql.Rows.Add(dr);
                    dataSql.AcceptChanges();

                    DbHelper.ExcuteTransactionSql(dataSql);
                }

                return 0;
            }
            // An unrecognised direction returns 1 and runs nothing.
            return 1;
        }
        #endregion

        #region 通过拖动方式排序
        /// <summary>
        /// 通过拖动方式排序
        /// </summary>
        /// <returns></returns>
        public virtual int MoveDataByStr(string str, string tablename)
        {
            string strTemp = str;
            string[] intID;
            string sql;
            // str is read as four comma-separated integers: first id, its new orderid, second id,
            // its new orderid. Example: "12,3,15,7" sets row 12 to orderid 3 and row 15 to orderid
            // 7.
            intID = strTemp.Split(Convert.ToChar(","));

            // Any other number of parts, such as "12,3" or "12,3,15,7,9", returns 0 and updates
            // nothing.
            if (intID.Length != 4)
            {
                return 0;
            }

            sql = "UPDATE " + tablename + " SET orderid = @OrderID WHERE id = @ID";
            // int.Parse throws on a non-numeric part. The two UPDATEs run as separate
            // ExecuteNonQuery calls, the first call's count is discarded, and the method returns
            // the second call's count.
            DbHelper.ExecuteNonQuery(sql, new SqlParameter("@OrderID", int.Parse(intID[1])), new SqlParameter("@ID", int.Parse(intID[0])));

            return DbHelper.ExecuteNonQuery(sql, new SqlParameter("@OrderID", int.Parse(intID[3])), new SqlParameter("@ID", int.Parse(intID[2])));
        }
        #endregion

        #region 通过指定排序号进行排序--修改
        /// <summary>
        /// 修改排序号
        /// </summary>
        /// <returns></returns>
        public virtual int ChangeOrderIDUpdate(string id, string orderid, string tablename)
        {
            string sql = string.Empty;
            string oldOrderid = string.Empty;

            //获取原有的orderid
            sql = "SELECT orderid FROM " + tablename + " WHERE id = " + id;
            // Reads the current orderid of row id. This method never changes row id itself.
            DataTable dtExint = DbHelper.ExecuteDataTable(sql);
            if (dtExint.Rows.Count != 0)
            {
                // Every row that currently holds the requested orderid is given row id's old
                // orderid. Example: row 10 has orderid 4 and the target is 9, so rows with orderid
                // 9 become 4.
                oldOrderid = dtExint.Rows[0][0].ToString();
                sql = "UPDATE " + tablename + " SET orderid = " + oldOrderid + " WHERE orderid = " + orderid;
                return DbHelper.ExecuteNonQuery(sql);
            }
            // When row id does not exist, nothing is changed and 1 is returned.
            return 1;
        }
        #endregion

        #region 通过指定排序号进行排序--添加
        /// <summary>
        /// 添加排序号
        /// </summary>
        /// <returns></returns>
        public virtual int ChangeOrderIDInsert(string orderid, string tablename)
        {
            string sql = string.Empty;
            string maxOrderid = string.Empty;

            // Checks whether any row already uses the requested orderid.
            sql = "SELECT orderid FROM " + tablename + " WHERE orderid = " + orderid;
            DataTable dtExint = DbHelper.ExecuteDataTable(sql);

            if (dtExint.Rows.Count != 0)
            {
                // DbHelper.GetMaxID with a column and table (not this class's one-argument
                // GetMaxID) plus one gives a free value. Example: orderid 5 is taken and the
                // current maximum is 20, so the rows with 5 move to 21 and 5 becomes free.
                maxOrderid = (DbHelper.GetMaxID("orderid", tablename) + 1).ToString();
                sql = "UPDATE " + tablename + " SET orderid = " + maxOrderid + " WHERE orderid = " + orderid;
                return DbHelper.ExecuteNonQuery(sql);
            }
            // When the orderid is unused, nothing is updated and 1 is returned.
            return 1;
        }
        #endregion

        #region 会员中心导航
        /// <summary>
        /// 会员中心导航
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetMenuByCode(string code)
        {
            // Returns every Web_menu row for one MenuCategoryCode, sorted by Orderid ascending.
            string strSql = "SELECT * FROM Web_menu " +
                            " WHERE MenuCategoryCode='" + code + "' ORDER BY Orderid";

            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 判断是否存在

        #region 判断某个表中某个字段某个值是否存在
        /// <summary>
        /// 判断某个表中某个字段某个值是否存在
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckNameExits(string tablename, string name, string value)
        {
            // Only the value is passed as a parameter. The table and column names are joined into
            // the statement text as given.
            string strIsExists = "SELECT COUNT(*) FROM " + tablename + " WHERE " + name + " = @Value";


            // COUNT(*) is compared as the string "0". Any other count, including several
            // duplicates, returns true.
            if (DbHelper.ExecuteDataTable(strIsExists, new SqlParameter("@Value", value)).Rows[0][0].ToString() == "0")
            {
                return false;
            }
            return true;
        }
        #endregion
        #endregion

        #region 通用删除
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int DelForID(string strTable, string ids)
        {
            try
            {
                // The ids pass through SqlNumberList before being placed in IN(...). The strTable
                // name is concatenated as given.
                string sql = "DELETE FROM " + strTable + " WHERE ID IN (" + SqlNumberList(ids) + ")";
                return DbHelper.ExecuteNonQuery(sql);
            }
            catch
            {
                // Any exception gives 0, the same result as deleting no rows.
                return 0;
            }
        }
        #endregion

        #region get Table MaxID on Web_IDMaster
        /// <summary>
        /// Get Table MaxID on Web_IDMaster
        /// </summary>
        /// <param name="strKey">Web_IDMaster中的Code </param>
        /// <returns></returns>
        public virtual int GetMaxID(string strKey)
        {
            // Keeps one counter per Code in Web_IDMaster, increments it and returns the new value.
            DBTran objTran = null;
            string strSql = "";
            int iRe = 0;
            DataTable dt = null;
            try
            {
                // BeginTran comes before every GetTable and ExecSql call, so the read, the
                // increment and the re-read all run inside one transaction.
                objTran = new DBTran();
                objTran.BeginTran();

                //判断是否存在表记录
                strSql = "SELECT MaxID FROM Web_IDMaster WHERE Code = '" + strKey + "' ";
                dt = objTran.GetTable(strSql);
                // Any row count other than exactly one, whether zero or several, takes the INSERT
                // branch that starts the counter at 1. Examples: a missing key returns 1; a key at
                // 7 is updated to 8 and returns 8.
                if (dt.Rows.Count != 1)
                {
                    strSql = "INSERT INTO Web_IDMaster(MaxID, Code) Values (1, '" + strKey + "')";
                }
                else
                {
                    strSql = "UPDATE Web_IDMaster SET MaxID = MaxID + 1 WHERE Code = '" + strKey + "' ";

                }
                objTran.ExecSql(strSql);

                strSql = "SELECT MaxID FROM Web_IDMaster WHERE Code = '" + strKey + "' ";

                dt = objTran.GetTable(strSql);
                // If the re-read finds no row, iRe stays 0 and that is committed and returned.
                if (dt.Rows.Count > 0)
                {
                    iRe = Convert.ToInt32(dt.Rows[0]["MaxID"]);
                }
                objTran.Commit();
                return iRe;
            }
            catch
            {
                // Any exception rolls the transaction back and returns 0, so 0 is also the failure
                // value.
                objTran.RollBack();
                return 0;
            }
        }
        #endregion

        #region Get Insert Max ID
        /// <summary>
        /// Get Insert Max ID
        /// </summary>
        /// <param name="strTable">表名 </param>
        /// <param name="strFiled">字段</param>
        /// <returns>取MaxID出错返回-32768 </returns>
        public virtual string GetInsertID(string strTable, string strFiled)
        {
            string strSql = "";
            string re = "";
            DataTable dt = null;
            try
            {
                // An empty table or field name returns "-32768" without running a query.
                if (strTable == "" || strFiled == "")
                {
                    re = "-32768";
                }
                else
                {
                    // The table and field names are wrapped in square brackets before being
                    // concatenated.
                    strSql = "SELECT MAX([" + strFiled + "]) AS MaxID FROM [" + strTable + "]";
                    dt = DbHelper.ExecuteDataTable(strSql);

                    if (dt != null && dt.Rows.Count > 0)//取MaxID
                    {

                        // MAX over an empty table gives one row holding NULL. DBNull.ToString() is
                        // an empty string, so an empty table returns "" rather than "-32768".
                        re = dt.Rows[0]["MaxID"].ToString();
                    }
                    else
                    {
                        re = "-32768";
                    }
                }
            }
            catch
            {
                // Query failures also map to "-32768", so callers must treat that value as "no ID
                // available".
                re = "-32768";
            }
            return re;

        }

        /// <summary>
        /// Get Insert Max ID
        /// </summary>
        /// <param name="strTable">表名 </param>
        /// <returns></returns>
        public virtual string GetInsertID(string strTable)
        {
            string strSql = "";
            string re = "";
            DataTable dt = null;
            try
            {
                // Same as the two-argument overload, but the column is fixed to ID. An empty table
                // name skips the query.
                if (strTable == "")
                {
                    re = "-32768";
                }
                else
                {
                    strSql = "SELECT MAX(ID) AS MaxID FROM [" + strTable + "]";
                    dt = DbHelper.ExecuteDataTable(strSql);

                    if (dt != null && dt.Rows.Count > 0)//取MaxID
                    {

                        // As in the other overload, an empty table yields "" from the NULL
                        // maximum.
                        re = dt.Rows[0]["MaxID"].ToString();
                    }
                    else
                    {
                        re = "-32768";
                    }
                }
            }
            catch
            {
                re = "-32768";
            }
            return re;

        }

        /// <summary>
        /// Get Insert Max ID
        /// </summary>
        /// <returns></returns>
        public virtual string GetInsertID()
        {
            string strSql = "";
            string re = "";
            DataTable dt = null;
            try
            {
                // ISNULL turns a NULL @@identity, meaning no identity value has been generated in
                // the session running this statement, into -32768. This keeps the output numeric.
                strSql = "SELECT ISNULL(@@identity, -32768) AS MaxID";
                dt = DbHelper.ExecuteDataTable(strSql);
                if (dt != null && dt.Rows.Count > 0)//取MaxID
                {
                    re = dt.Rows[0]["MaxID"].ToString();
                }
                else
                {
                    re = "-32768";
                }
            }
            catch
            {
                re = "-32768";
            }
            return re;

        }
        #endregion

        #region 验证管理员密码专用
        /// <summary>
        /// 验证管理员登录返回数据
        /// </summary>
        public virtual DataTable GetTable(string uid, string pwd, string sql)
        {
            try
            {
                string strSql_CheckPwd;
                DataTable dt_CheckPwd;

                // Looks up Web_Admin by Name and Pass after both pass through utils.CheckStr. The
                // caller's sql runs only when at least one row matches.
                strSql_CheckPwd = "SELECT * FROM Web_Admin WHERE Name = '" + utils.CheckStr(uid) + "' AND Pass = '" + utils.CheckStr(pwd) + "' ";
                dt_CheckPwd = DbHelper.ExecuteDataTable(strSql_CheckPwd);

                if (dt_CheckPwd != null && dt_CheckPwd.Rows.Count > 0)
                {
                    return DbHelper.ExecuteDataTable(sql);
                }
                else
                {
                    // Null is returned both for a failed login and, in the catch below, for any
                    // exception, so callers cannot tell the two apart.
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 验证管理员登录返回执行结果
        /// </summary>
        public virtual int ExecSql(string uid, string pwd, string sql)
        {
            try
            {
                string strSql_CheckPwd;
                DataTable dt_CheckPwd;

                // Uses the same credential check as GetTable. The result codes are: -2 for no
                // matching admin, -1 for an exception, otherwise the affected-row count of sql.
                strSql_CheckPwd = "SELECT * FROM Web_Admin WHERE Name = '" + utils.CheckStr(uid) + "' AND Pass = '" + utils.CheckStr(pwd) + "' ";
                dt_CheckPwd = DbHelper.ExecuteDataTable(strSql_CheckPwd);
                if (dt_CheckPwd == null || dt_CheckPwd.Rows.Count <= 0)
                {
                    return -2;//用户名或密码错误
                }

                return DbHelper.ExecuteNonQuery(sql);
            }
            catch
            {
                return -1;
            }
        }
        #endregion

        #region 信息
        #region 获取所有信息
        /// <summary>
        /// 获取所有信息管理
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetHelp()
        {
            // The LEFT JOIN keeps articles whose category row is missing; for those, Categoryname
            // is the literal text 'ISNULL'. Rows are ordered by OrderID descending.
            string strSql = "SELECT p.*,ISNULL(c.name,'ISNULL') AS Categoryname FROM Web_Help p LEFT JOIN Web_HelpCategory c ON c.id=p.categoryid ORDER BY p.OrderID DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 删除信息
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <returns></returns>
        public virtual int DeleteHelp(string ids)
        {
            // ids is spliced directly as a comma list, for example "3,7,9".
            string strSql = "DELETE FROM web_Help WHERE id IN(" + ids + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 查询帮助
        /// <summary>
        /// 查询帮助
        /// </summary>
        public virtual DataTable GetHelpSearch(string txtTitle, string ddlCategoryID)
        {
            // WHERE 1=1 lets each optional condition below begin with AND, whether or not an
            // earlier one was added.
            string strSql = "SELECT p.*,ISNULL(c.name,'ISNULL') AS Categoryname FROM web_Help p LEFT JOIN Web_HelpCategory c ON c.id=p.categoryid WHERE 1=1 ";

            // An empty title skips the LIKE filter. A category of "0" means all categories.
            // Results sort by id descending, unlike GetHelp, which sorts by OrderID.
            if (txtTitle != "") { strSql += " AND p.title like '%" + txtTitle + "%'"; }
            if (ddlCategoryID != "0") { strSql += " AND p.categoryid=" + ddlCategoryID; }
            strSql += " ORDER BY p.id desc ";

            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 插入信息
        /// <summary>
        /// 插入信息
        /// </summary>
        /// <param name="info">实体类</param>
        /// <returns></returns>
        public virtual int InsertHelp(BrineRio.Entity.Help info)
        {
            // All eight columns are taken from the entity as SqlParameter values, including Hits.
            string sqlStr = "INSERT INTO Web_Help(Title, Content, Template, SearchKey, Description, OrderID,CategoryID,Hits) VALUES (" +
            "@Title,@Content,@Template,@SearchKey,@Description,@OrderID,@CategoryID,@Hits)";

            return DbHelper.ExecuteNonQuery(sqlStr, new SqlParameter("@Title", info.Title), new SqlParameter("@Content", info.Content), new SqlParameter("@Template", info.Template),
                new SqlParameter("@SearchKey", info.SearchKey), new SqlParameter("@Description", info.Description), new SqlParameter("@OrderID", info.OrderID),
                new SqlParameter("@CategoryID", info.CategoryID), new SqlParameter("@Hits", info.Hits));
        }
        #endregion

        #region 编辑信息
        /// <summary>
        /// 编辑信息
        /// </summary>
        /// <param name="info">实体类</param>
        /// <param name="id">编辑的那条记录的id</param>
        /// <returns></returns>
        public virtual int EditHelp(BrineRio.Entity.Help info, string id)
        {
            // Hits is not in the SET list, so editing an article keeps its count. The row id is
            // concatenated, not passed as a parameter.
            string sqlStr = "UPDATE Web_Help SET " +
            "Title = @Title, Template = @Template,Content = @Content, SearchKey = @SearchKey,Description = @Description,OrderID = @OrderID,CategoryID = @CategoryID" +
            " WHERE id = " + id;

            return DbHelper.ExecuteNonQuery(sqlStr, new SqlParameter("@Title", info.Title), new SqlParameter("@Template", info.Template), new SqlParameter("@Content", info.Content),
                new SqlParameter("@SearchKey", info.SearchKey), new SqlParameter("@Description", info.Description), new SqlParameter("@OrderID", info.OrderID),
                new SqlParameter("@CategoryID", info.CategoryID));
        }
        #endregion

        #region 获取最大排序号
        /// <summary>
        /// 获取最大排序号
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetHelpMaxOrderId()
        {
            // ISNULL makes an empty Web_Help table return one row with orderid 0 instead of NULL.
            string strSql = "SELECT ISNULL(MAX(OrderID),0) AS orderid FROM Web_Help";

            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 获取某条信息
        /// <summary>
        /// 获取某条信息
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetHelpById(string id)
        {
            // id is concatenated into the statement text.
            string strSql = "SELECT * FROM Web_Help WHERE id=" + id;

            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion
        #endregion

        #region 新闻搜索
        /// <summary>
        /// [自定义标签]新闻搜索
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetIndexhelpcategorysearch(string FieldList)
        {
            // "$" separates fields in FieldList and is turned into commas. Example: "ID$Name"
            // becomes "ID,Name". Rows sort by OrderID descending.
            FieldList = FieldList.Replace("$", ",");
            string strTble = " Web_HelpCategory ";
            //Order
            string Order = "ORDER BY OrderID DESC";
            string strSql = "SELECT " + FieldList + " FROM " + strTble + " " + Order;
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// [自定义标签]新闻详细
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexhelpcategorydetail(string id, string FieldList)
        {
            // Square brackets are removed from the id, so "[5]" becomes "5" before it is sent as
            // @ID.
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");

            string strTble = " Web_HelpCategory ";

            string strSql = "SELECT " + FieldList + " FROM " + strTble + " WHERE id = @ID";

            return DbHelper.ExecuteDataTable(strSql, new SqlParameter("@ID", id));
        }
        /// <summary>
        /// [自定义标签]新闻详细子搜索
        /// </summary>
        /// <param name="FieldList">字段列表</param>
        /// <returns></returns>
        public virtual DataTable GetIndexhelpsearch(string FieldList)
        {
            // Same "$" to comma conversion as the category search, applied to Web_Help.
            FieldList = FieldList.Replace("$", ",");
            string strTble = " Web_Help ";
            //Order
            string Order = "ORDER BY OrderID DESC";
            string strSql = "SELECT " + FieldList + " FROM " + strTble + " " + Order;
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// [自定义标签]新闻搜索
        /// </summary>
        public virtual DataTable GetIndexhelpsearchbyid(string id, string FieldList)
        {
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            string strTble = " Web_Help ";
            //Order
            string Order = "ORDER BY OrderID DESC";

            string strSql = "SELECT " + FieldList + " FROM " + strTble + " " + Order;
            // An empty id or "0" keeps the unfiltered query. Any other value restricts rows to
            // that CategoryID.
            if (id != "" && id != "0")
            {
                strSql = "SELECT " + FieldList + " FROM " + strTble + " WHERE CategoryID = @ID ORDER BY OrderID DESC";
            }
            // @ID is passed in both cases; when the unfiltered query is used, the parameter goes
            // unused.
            return DbHelper.ExecuteDataTable(strSql, new SqlParameter("@ID", id));
        }
        #endregion

        #region 文章详细子搜索
        /// <summary>
        /// [自定义标签]新闻详细子搜索
        /// </summary>
        public virtual DataTable GetIndexhelpdetail(string id, string FieldList)
        {
            // Strips the brackets from id and converts the "$" separators, then selects one
            // Web_Help row by id.
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");

            string strTble = " Web_Help ";

            string strSql = "SELECT " + FieldList + " FROM " + strTble + " WHERE id = @ID";
            return DbHelper.ExecuteDataTable(strSql, new SqlParameter("@ID", id));
        }
        #endregion

        #region 获取文章栏目信息
        /// <summary>
        /// 获取文章栏目信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual DataTable GetHelpInfoByID(string id)
        {
            StringBuilder sb = new StringBuilder();

            // The subquery finds the article's CategoryID. If no article has that ID, the subquery
            // is NULL and no category row comes back.
            sb.Append("SELECT * FROM Web_HelpCategory WHERE ID = (SELECT CategoryID FROM Web_Help WHERE ID = @ID)");

            return DbHelper.ExecuteDataTable(sb.ToString(), new SqlParameter("@ID", id));
        }
        #endregion

        #region 管理日志
        #region 相关操作
        /// <summary>
        /// 获取所有管理日志
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetAdminLog()
        {
            // The LEFT JOIN shows the admin's TrueName, or the literal text 'ISNULL' when the
            // admin row is gone.
            string strSql = "SELECT p.*,ISNULL(c.TrueName,'ISNULL') AS name FROM Web_AdminLog p LEFT JOIN Web_Admin c ON c.id=p.Adminid ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 管理日志搜索
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetAdminLogSearch(string txtName, string ip, string startdate, string enddate)
        {
            string strSql = "SELECT p.*,ISNULL(c.TrueName,'ISNULL') AS name FROM Web_AdminLog p LEFT JOIN Web_Admin c ON c.id=p.Adminid WHERE 1=1 ";

            // The name filter matches Truename through a subquery on Web_Admin, so it finds the
            // log rows of every admin whose name contains the text.
            if (txtName != "") { strSql += " AND AdminId IN (SELECT ID FROM Web_Admin WHERE Truename LIKE '%' + @Name + '%')"; }
            if (ip != "") { strSql += " AND p.ip LIKE '%' + @Ip + '%'"; }
            // DATEDIFF in days ignores time of day. The start condition keeps logs on or after the
            // start day (a difference of 0 counts), and the end condition keeps logs on or before
            // the end day.
            if (startdate != "") { strSql += " AND DATEDIFF(d,date,@StartDate) <= 0"; }
            if (enddate != "") { strSql += " AND DATEDIFF(d,date,@EndDate) >= 0"; }

            strSql += " ORDER BY p.id desc ";

            // All four parameters are always supplied, even when their conditions were not added.
            return DbHelper.ExecuteDataTable(strSql, new SqlParameter("@Name", txtName), new SqlParameter("@Ip", ip), new SqlParameter("@StartDate", startdate), new SqlParameter("@EndDate", enddate));
        }
        /// <summary>
        /// 删除选择的日志
        /// </summary>
        /// <returns></returns>
        public virtual int DeleteAdminLog(string ids)
        {
            // ids is spliced directly as a comma list.
            string strSql = "DELETE FROM web_AdminLog WHERE id in(" + ids + ")";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 按日期删除日志
        /// </summary>
        /// <returns></returns>
        public virtual int DeleteAdminLogByDate(string startdate, string enddate)
        {
            // With both dates empty, only WHERE 1=1 remains and every log row is deleted. Both
            // date bounds are inclusive by day, as in the search.
            string strSql = "DELETE FROM web_AdminLog WHERE 1=1 ";

            if (startdate != "") { strSql += " AND DATEDIFF(d,date,@StartDate) <= 0"; }
            if (enddate != "") { strSql += " AND DATEDIFF(d,date,@EndDate) >= 0"; }

            return DbHelper.ExecuteNonQuery(strSql, new SqlParameter("@StartDate", startdate), new SqlParameter("@EndDate", enddate));
        }
        /// <summary>
        /// 插入日志
        /// </summary>
        /// <returns></returns>
        public virtual int InsertAdminLog(string adminid, string type, string record, string page, string ip)
        {
            // All five values, including adminid, are written as quoted string literals. No date
            // column is set here.
            string sqlStr = "INSERT INTO Web_AdminLog" +
                            "(" +
                            "AdminID, " +
                            "Type, " +
                            "Record, " +
                            "Page, " +
                            "Ip " +
                            ") " +
                            " VALUES " +
                            "( " +
                            "'" + adminid + "'," +
                            "'" + type + "'," +
                            "'" + record + "'," +
                            "'" + page + "'," +
                            "'" + ip + "'" +
                            ")";

            return DbHelper.ExecuteNonQuery(sqlStr);
        }
        #endregion
        #endregion

        #region 电话记录
        #region 相关操作
        /// <summary>
        /// 获取所有电话记录
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetTelRecord()
        {
            // Returns all phone records, newest date first.
            string strSql = "SELECT * FROM Web_TelRecord  ORDER BY date DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 搜索相关电话记录
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetTelRecordSearch(string TelUser, string Telephone, string StartDate, string EndDate, string TelTitle, string TelDealStatus)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM Web_Telrecord WHERE 1=1");
            if (TelTitle != "") strSql.Append(" AND TelTitle LIKE '%' + @TelTitle + '%'");
            // A DealStatus of "4" means no status filter; any other value must match DealStatus
            // exactly.
            if (TelDealStatus != "4") strSql.Append(" AND DealStatus = @DealStatus");
            if (TelUser != "") strSql.Append(" AND TelUser LIKE '%' + @TelUser + '%'");
            if (Telephone != "") strSql.Append(" AND Telephone LIKE '%' + @Telephone + '%'");
            // The date bounds use day-level DATEDIFF and are inclusive, as in the admin log
            // search.
            if (StartDate != "") strSql.Append(" AND DATEDIFF(d,date,@StartDate) <= 0");
            if (EndDate != "") strSql.Append(" AND DATEDIFF(d,date,@EndDate) >= 0");
            strSql.Append(" ORDER BY date DESC");
            return DbHelper.ExecuteDataTable(strSql.ToString(), new SqlParameter("@TelTitle", TelTitle), new SqlParameter("@DealStatus", TelDealStatus), new SqlParameter("@TelUser", TelUser),
                new SqlParameter("@Telephone", Telephone), new SqlParameter("@StartDate", StartDate), new SqlParameter("@EndDate", EndDate));
        }

        /// <summary>
        /// 插入信息
        /// </summary>
        /// <param name="info">实体类</param>
        /// <returns></returns>
        public virtual int InsertTelephoneRecord(BrineRio.Entity.TelRecord info)
        {
            // All eight values come from the entity as parameters, including Date. UserName is not
            // written here.
            string sqlStr = "INSERT INTO Web_TelRecord " +
                                 "(TelTitle, " +
                                 "TelUser, " +
                                 "Content, " +
                                 "Telephone, " +
                                 "Date," +
                                 "ListenUser," +
                                 "Remark," +
                                 "DealStatus" +
                                 ") " +
                                 " VALUES " +
                                 "(@TelTitle,@TelUser,@Content,@Telephone,@Date,@ListenUser,@Remark,@DealStatus)";

            return DbHelper.ExecuteNonQuery(sqlStr, new SqlParameter("@TelTitle", info.TelTitle), new SqlParameter("@TelUser", info.TelUser), new SqlParameter("@Content", info.Content),
                new SqlParameter("@Telephone", info.Telephone), new SqlParameter("@Date", info.Date), new SqlParameter("@ListenUser", info.ListenUser),
                new SqlParameter("@Remark", info.Remark), new SqlParameter("@DealStatus", info.DealStatus));
        }

        /// <summary>
        /// 编辑电话记录
        /// </summary>
        /// <param name="info">实体类</param>
        /// <returns></returns>
        public virtual int EditTelephoneRecord(BrineRio.Entity.TelRecord info, string id)
        {
            // The update sets UserName but leaves Date unchanged. The record id is concatenated
            // into the statement text.
            string sqlStr = "UPDATE Web_TelRecord SET " +
                            "TelTitle = @TelTitle, TelUser = @TelUser,Content = @Content, Telephone = @Telephone,ListenUser = @ListenUser,Remark = @Remark,DealStatus = @DealStatus,UserName = @UserName" +
                           " WHERE id = " + id;

            return DbHelper.ExecuteNonQuery(sqlStr, new SqlParameter("@TelTitle", info.TelTitle), new SqlParameter("@TelUser", info.TelUser), new SqlParameter("@Content", info.Content),
                new SqlParameter("@Telephone", info.Telephone), new SqlParameter("@ListenUser", info.ListenUser), new SqlParameter("@Remark", info.Remark),
                new SqlParameter("@DealStatus", info.DealStatus), new SqlParameter("@UserName", info.UserName));
        }

        /// <summary>
        /// 获取某条记录
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetTelephoneRecordById(string id)
        {
            // id is concatenated into the statement text.
            string strSql = "SELECT * FROM Web_TelRecord WHERE id = " + id;
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int DeleteTelephoneRecor(string ids)
        {
            // ids is spliced directly as a comma list.
            string strSql = "DELETE FROM Web_TelRecord WHERE id IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion
        #endregion

        #region [自定义标签]点评搜索
        /// <summary>
        /// 点评搜索
        /// </summary>
        /// <param name="Count"></param>
        /// <param name="SortField"></param>
        /// <param name="SortDirection"></param>
        /// <param name="StartNumber"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexsnatchsearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            StringBuilder strPage = new StringBuilder();
            StringBuilder strWhere = new StringBuilder();
            // FieldList uses "$" as its separator, and StartNumber has its brackets removed. A
            // sort field or direction of "0" falls back to OrderID and DESC before being checked
            // by SafeFieldList and SafeSortDirection.
            FieldList = FieldList.Replace("$", ",");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");
            if (SortField.Trim() == "0")
                SortField = "OrderID";
            if (SortDirection.Trim() == "0")
                SortDirection = "DESC";
            SortField = SafeFieldList(SortField);
            SortDirection = SafeSortDirection(SortDirection);

            string tmpDirection = string.Empty;//方向
            // tmpDirection is the reverse of SortDirection: DESC gives "" (ascending), and any
            // other direction gives DESC. The inner paging query uses it to reverse the order.
            if (SortDirection.Trim().ToUpper() == "DESC")
                tmpDirection = "";
            else
                tmpDirection = "DESC";

            // An empty Count or "0" means no TOP limit on the first-page query.
            if (Count.Trim() == "" || Count.Trim() == "0")
            {
                strPage.Append("SELECT " + FieldList + " FROM Web_Snatch");
            }
            else
            {
                strPage.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Snatch");
            }

            strPage.Append(" WHERE 1=1");

            int iTotalRow, iCurRow;
            // strWhere is still empty, so the total is the count of every Web_Snatch row.
            iTotalRow = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Snatch WHERE 1=1 " + strWhere.ToString()));

            if (StartNumber != "0")
            {
                // When StartNumber is not "0", Count must be numeric or int.Parse throws. Example:
                // StartNumber=10, Count=5, total 12 gives iCurRow=15, which exceeds 12, so Count
                // becomes 5-3=2.
                iCurRow = int.Parse(StartNumber) + int.Parse(Count);
                if (iCurRow > iTotalRow)
                {
                    Count = (int.Parse(Count) - (iCurRow - iTotalRow)).ToString();
                }
                // Count is clamped at zero when the start is past the end. Example:
                // StartNumber=20, Count=5, total 12 gives 5-13=-8, so Count becomes 0 and TOP 0
                // returns no rows.
                if (int.Parse(Count) < 0)
                    Count = "0";

                // The paging query replaces the one built above. The innermost query takes the
                // first iCurRow ids in the requested order. The middle query reverses that order
                // and keeps the last Count ids, and the outer SELECT returns those rows.
                strPage = new StringBuilder();
                strPage.Append(" SELECT " + FieldList + " FROM Web_Snatch WHERE ID IN (");
                strPage.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                strPage.Append(" SELECT TOP " + iCurRow + " id ," + SortField + " AS OrderID FROM Web_Snatch WHERE 1=1");
                strPage.Append(strWhere.ToString());
                strPage.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                strPage.Append(" ORDER BY Tmp.OrderID " + tmpDirection + "");
                strPage.Append(" )");
            }
            else
            {
                strPage.Append(strWhere.ToString());
            }
            // The final ORDER BY restores the requested direction in both branches. In the paging
            // branch it sorts the outer page, not the subqueries.
            strPage.Append(" ORDER BY " + SortField + " " + SortDirection);
            DataTable dt = DbHelper.ExecuteDataTable(strPage.ToString());
            // Every returned row gets the same TotalNum, the full row count, so callers get the
            // overall total alongside the page.
            dt.Columns.Add("TotalNum", typeof(int));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["TotalNum"] = iTotalRow;
            }
            return dt;
        }
        #endregion

        #region 点评详细子搜索
        /// <summary>
        /// [自定义标签]点评详细子搜索
        /// </summary>
        public virtual DataTable GetIndexsnatchdetail(string id, string FieldList)
        {
            string strSql = string.Empty;
            // A null or empty id becomes "0", and then brackets are stripped before it is used as
            // @ID.
            if (id == "" || id == null)
                id = "0";
            // "$" in FieldList becomes "," before the field list goes into the SELECT.
            FieldList = FieldList.Replace("$", ",");
            id = id.Replace("[", "").Replace("]", "");

            string strTble = " Web_Snatch ";

            strSql = "SELECT " + FieldList + " FROM " + strTble + " WHERE id=@ID";
            return DbHelper.ExecuteDataTable(strSql, new SqlParameter("@ID", id));
        }
        #endregion
    }
}
