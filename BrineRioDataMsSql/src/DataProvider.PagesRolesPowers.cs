/*
 * Reads and writes the SQL Server tables behind an admin site's page menu, page controls, roles,
 * administrators, permissions, page help, desktops, login data, site search, global settings and
 * search keywords. Each method builds one SQL string, or a short list of them, by concatenation
 * and hands it to DbHelper; text values go through utils.CheckStr before being quoted, and
 * comma-separated ID strings go through ToSqlIdList. Permissions link in a chain: administrators
 * get roles in Web_AdminRole, roles get pages in Web_PagePower, and Web_PageControlPower stores
 * per-control overrides that GetPageControlPower reads back with enabled and visible as defaults.
 * Replacement updates queue a DELETE and then INSERTs and run them together through
 * DbHelper.ExcuteTransactionSql.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using BrineRio.Common;
using System.Web.UI.WebControls;

namespace BrineRio.Data.MsSql
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// 将由"," 隔开的ID 字符串转换为整数列表
        /// </summary>
        private static string ToSqlIdList(string ids)
        {
            // A null input is treated as an empty string. An empty string still yields one empty
            // part, which fails to parse, so a null or empty list throws instead of producing an
            // empty IN ().
            string[] parts = (ids ?? string.Empty).Split(',');
            // Each part is rebuilt from the parsed number, so only digits and an optional leading
            // sign reach the SQL. For example, " 3, 17 ,-2" becomes "3,17,-2". Duplicates are
            // kept.
            List<string> list = new List<string>(parts.Length);
            foreach (string part in parts)
            {
                long value;
                // A part that is blank, non-numeric or outside the long range, such as the middle
                // of "1,,2" or "1,a", fails the whole call. The list is never partly converted.
                if (!long.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                    throw new ArgumentException("Invalid ID list.", "ids");
                list.Add(value.ToString(CultureInfo.InvariantCulture));
            }
            // Several methods also use this to normalise a single ID placed after "id =". A plain
            // "42" comes back as "42" there.
            return string.Join(",", list.ToArray());
        }

        #region 页面信息
        /// <summary>
        /// 获取一级、二级菜单ID
        /// </summary>
        /// <param name="strFilePath">页面名</param>
        public virtual DataTable GetPageID(string strFilePath)
        {
            try
            {
                // The self-join finds the top-level menu row for the page's FirstID, identified by
                // an empty FilePath and SecondID 0, and returns its name as FatherName. If no such
                // parent row exists, the inner join drops the page and the table comes back empty.
                string strSql = "SELECT A.Name    As Name      , " +
                                "       A.FirstID As FirstID   , " +
                                "       B.Name    As FatherName " +
                                "   FROM Web_Page A INNER JOIN Web_Page B ON " +
                                "        A.FirstID = B.FirstID AND B.FilePath = '' AND B.SecondID = 0 " +
                                " WHERE A.FilePath = '" + utils.CheckStr(strFilePath) + "'";

                return DbHelper.ExecuteDataTable(strSql);
            }
            catch
            {
                // The catch only rethrows, so callers see the original exception unchanged.
                throw;
            }
        }
        /// <summary>
        /// 添加页面
        /// </summary>
        public virtual int InsertPage(Entity.Page src)
        {
            string strSql = "";
            // The page's place in the three-level menu comes from whichever of FirstID, SecondID
            // and ThirdID is the first zero. That level gets the next free number within its
            // parent, and any lower levels are set to zero. The assigned values are written back
            // into src, so the caller can read them after the insert.
            if (src.FirstID == 0)
            {
                // A FirstID of 0 makes a new top-level entry. If the largest FirstID in the table
                // is 4, the new page gets 5, 0, 0.
                src.FirstID = DbHelper.GetMaxID("FirstID", "Web_Page") + 1;
                src.SecondID = 0;
                src.ThirdID = 0;
            }
            else
                if (src.SecondID == 0)
                {
                    // With FirstID 5 given and SecondID 0, the page becomes a second-level entry.
                    // If pages 5/1 and 5/2 exist, it gets 5, 3, 0.
                    src.SecondID = DbHelper.GetMaxID("SecondID", "Web_Page", " WHERE FirstID = " + src.FirstID) + 1;
                    src.ThirdID = 0;
                }
                else
                    if (src.ThirdID == 0)
                        src.ThirdID = DbHelper.GetMaxID("ThirdID", "Web_Page", " WHERE FirstID = " + src.FirstID + " AND SecondID = " + src.SecondID) + 1;
            strSql = "INSERT INTO Web_Page( " +
                           "Name ," +
                           "Ico ," +
                           "OrderID ," +
                           "CategoryCode, " +
                           "IsDel ," +
                           "FirstID ," +
                           "SecondID ," +
                           "ThirdID ," +
                           "Description ," +
                           "FilePath " +
                           ") VALUES ( " +
                           "'" + utils.CheckStr(src.Name) + "' , " +
                           "'" + utils.CheckStr(src.Ico) + "' ,  " +
                           src.OrderID + " , " +
                           "'" + utils.CheckStr(src.CategoryCode) + "' ,  " +
                           src.IsDel + " ,  " +
                           src.FirstID + " ,  " +
                           src.SecondID + " ,  " +
                           src.ThirdID + " , " +
                           "'" + utils.CheckStr(src.Description) + "' , " +
                           "'" + utils.CheckStr(src.FilePath) + "' " +
                           ")";

            // Returns whatever DbHelper.ExecuteNonQuery reports for the single INSERT.
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 删除页面记录
        /// </summary>
        /// <param name="ids">ID 由"," 隔开组成的字符串</param>
        public virtual int DeletePage(string ids)
        {
            // Removes the rows outright. DeletePageStatus keeps them and only flags them.
            string strSql = "DELETE FROM Web_Page WHERE id IN (" + ToSqlIdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 删除页面记录 状态改变
        /// </summary>
        /// <param name="ids">ID 由"," 隔开组成的字符串</param>
        public virtual int DeletePageStatus(string ids)
        {
            // Soft delete: the rows stay in the table with IsDel set to 1, and reads that filter
            // on IsDel can hide them.
            string strSql = "UPDATE Web_Page SET IsDel = 1 WHERE ID IN (" + ToSqlIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 更新菜单实体
        /// </summary>
        public virtual int UpdatePage(string ids, Entity.Page src)
        {
            string strSql = "";

            // Every column is overwritten, including the three menu-level IDs. Unlike InsertPage,
            // no level number is recalculated here, so src must already carry the final FirstID,
            // SecondID and ThirdID.
            strSql = "UPDATE Web_Page SET " +
                     "       Name         = '" + utils.CheckStr(src.Name) + "'," +
                     "       Ico          = '" + utils.CheckStr(src.Ico) + "'," +
                     "       OrderID      =  " + src.OrderID + "," +
                     "       CategoryCode = '" + utils.CheckStr(src.CategoryCode) + "'," +
                     "       IsDel        =  " + src.IsDel + "," +
                     "       FirstID      =  " + src.FirstID + "," +
                     "       SecondID     =  " + src.SecondID + "," +
                     "       ThirdID      =  " + src.ThirdID + "," +
                     "       Description  = '" + utils.CheckStr(src.Description) + "'," +
                     "       FilePath     = '" + utils.CheckStr(src.FilePath) + "' " +
                     " WHERE id = " + ToSqlIdList(ids);

            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 检查用户填写的页面ID是否可用，是否已存在
        /// </summary>
        public virtual int CheckIdCombo(Entity.Page src)
        {
            try
            {
                // Matches all three levels exactly, so 5/3/0 and 5/3/1 count as different
                // combinations.
                string strSql = "SELECT * FROM Web_Page " +
                                " WHERE FirstID  = " + src.FirstID +
                                "   AND SecondID = " + src.SecondID +
                                "   AND ThirdID  = " + src.ThirdID;
                DataTable dt = new DataTable();
                dt = DbHelper.ExecuteDataTable(strSql);

                // Returns the number of pages already using this combination. Zero means it is
                // free.
                return dt.Rows.Count;
            }
            catch
            {
                throw;
            }
        }

        #endregion
        #region 页面控件
        /// <summary>
        /// 获取全部控件
        /// </summary>
        public virtual DataTable GetPageControlAll()
        {
            // The inner join leaves out any control whose PageID has no matching page. Newest
            // controls come first.
            string strSql = "SELECT A.ID, B.Name AS PageName, B.FilePath As FilePath, A.Name, A.PageID, " +
                            "       A.ControlID, A.Type, A.Description, A.IsDel " +
                            "   FROM Web_Page AS B INNER JOIN " +
                            "        Web_PageControl AS A ON B.ID = A.PageID " +
                            "ORDER BY A.ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 按照条件检索功能
        /// </summary>
        public virtual DataTable GetPageControlSearch(long id, int PageId)
        {
            string strSql = "";
            strSql = "SELECT A.ID, B.Name AS PageName, B.FilePath As FilePath, A.Name, A.PageID, " +
                     "       A.ControlID, A.Type, A.Description, A.IsDel " +
                     "   FROM Web_Page AS B INNER JOIN " +
                     "        Web_PageControl AS A ON B.ID = A.PageID ";
            // "WHERE 1=1" lets each optional filter below start with AND whether or not an earlier
            // one was added.
            strSql = strSql + " WHERE 1=1 ";

            // A value of -1 means "no filter" for both id and PageId.
            if (id != -1)
                strSql = strSql + " AND A.ID = " + id + " ";
             
            if (PageId != -1)
                strSql = strSql + " AND A.PageId = " + PageId + " ";


            strSql = strSql + " ORDER BY A.ID DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 添加页面控件
        /// </summary>
        public virtual int InsertPageControl(Entity.PageControl src)
        {
            string strSql = "";
            // IsDel is not in the column list, so a new control takes whatever value the table
            // supplies for that column.
            strSql = "INSERT INTO Web_PageControl" +
                "(Name, PageID, ControlID, [Type], Description ) " +
                " VALUES ( " +
                  "'" + utils.CheckStr(src.Name) + "',  " +
                  src.PageID + "," +
                  " '" + utils.CheckStr(src.ControlID) + "'," +
                  " '" + utils.CheckStr(src.Type) + "', " +
                  " '" + utils.CheckStr(src.Description) + "' " +
                  ")";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 删除页面控件记录
        /// </summary>
        /// <param name="ids">ID 由"," 隔开组成的字符串</param>
        public virtual int DeletePageControl(string ids)
        {
            // Hard delete. DeletePageControlStatus is the flag-only alternative.
            string strSql = "DELETE FROM Web_PageControl WHERE id IN (" + ToSqlIdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 删除页面控件记录 状态改变
        /// </summary>
        /// <param name="ids">ID 由"," 隔开组成的字符串</param>
        public virtual int DeletePageControlStatus(string ids)
        {
            string strSql = "UPDATE Web_PageControl SET IsDel = 1 WHERE ID IN (" + ToSqlIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 更新页面控件实体
        /// </summary>
        public virtual int UpdatePageControl(string id, Entity.PageControl src)
        {
            string strSql = "";
            // Rewrites every editable column of one control row, matched by its ID.
            strSql = "UPDATE Web_PageControl SET " +
                     "       Name        = '" + utils.CheckStr(src.Name) + "'," +
                     "       PageID      =  " + src.PageID + "," +
                     "       ControlID   = '" + utils.CheckStr(src.ControlID) + "'," +
                     "       [Type]      = '" + utils.CheckStr(src.Type) + "'," +
                     "       Description = '" + utils.CheckStr(src.Description) + "'" +

                     " WHERE id = " + ToSqlIdList(id);

            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion
        #region 权限管理
        /// <summary>
        /// 组数据
        /// </summary>
        public virtual DataTable GetRoleAll()
        {
            string strSql = "SELECT * FROM Web_Role ORDER BY ID DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 按照条件检索功能
        /// </summary>
        public virtual DataTable GetRoleSearch(long id, string strName, int IsDel)
        {

            string strSql = "";
            strSql = "";
            strSql = strSql + "SELECT * FROM Web_Role ";
            strSql = strSql + " WHERE 1 = 1 ";

            // As in the other search methods, -1 for id or IsDel and an empty strName mean "no
            // filter". strName must not be null, because its Length is read.
            if (id != -1)
                strSql = strSql + " AND ID = " + id + " ";

            if (strName.Length != 0)
            {
                // The name is matched as a substring, so "adm" finds "Admin" and "SubAdmin".
                strSql = strSql + " AND Name LIKE '%" + utils.CheckStr(strName) + "%' ";
            }

            if (IsDel != -1)
                strSql = strSql + " AND IsDel = " + IsDel + " ";

            strSql = strSql + " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 添加记录
        /// </summary>
        public virtual int InsertRole(Entity.Role src)
        {
            string strSql = "";
            // Creator is written only here. UpdateRole leaves it unchanged.
            strSql = "INSERT INTO Web_Role" +
                     "( Name, Short, Creator, IsDel ) " +
                     " VALUES ( " +
                     "'" + utils.CheckStr(src.Name) + "' , " +
                     "'" + utils.CheckStr(src.Short) + "' , " +
                     "'" + utils.CheckStr(src.Creator) + "' ,  " +
                     src.IsDel + " )";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="ids">ID 由"," 隔开组成的字符串</param>
        public virtual int DeleteRole(string ids)
        {
            // The role with the smallest ID is excluded, so neither this method nor
            // DeleteRoleStatus can remove it. If ids is "1,4" and 1 is the lowest ID, only role 4
            // is deleted.
            string strSql = "DELETE FROM Web_Role WHERE id IN (" + ToSqlIdList(ids) + ") AND ID NOT IN (SELECT MIN(ID) FROM Web_Role) ";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 删除记录：状态改变
        /// </summary>
        /// <param name="ids">ID 由"," 隔开组成的字符串</param>
        public virtual int DeleteRoleStatus(string ids)
        {
            // Same guard on the lowest-ID role as DeleteRole, applied to the IsDel flag instead of
            // removing the row.
            string strSql = "UPDATE Web_Role SET IsDel = 1 WHERE ID IN (" + ToSqlIdList(ids) + ")  AND ID NOT IN (SELECT MIN(ID) FROM Web_Role) ";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        public virtual int UpdateRole(string ids, Entity.Role src)
        {
            string strSql = "";

            // Only Name, Short and IsDel change; Creator and ID keep their stored values.
            strSql = "UPDATE Web_Role SET " +
                     "       Name    = '" + utils.CheckStr(src.Name) + "'," +
                     "       Short   = '" + utils.CheckStr(src.Short) + "'," +
                     "       IsDel   =  " + src.IsDel +
                     "  WHERE id = " + ToSqlIdList(ids);

            return DbHelper.ExecuteNonQuery(strSql);

        }
        /// <summary>
        /// 检查是否存在相同记录
        /// </summary>
        public virtual int CheckRoleRecord(Entity.Role src)
        {
            // The record's own ID is excluded, so an edit that keeps the same Name and Short does
            // not count as a clash with itself.
            string strSql = "SELECT * FROM Web_Role WHERE id <> " + src.ID + " ";
            try
            {
                // When both Short and Name are given, a row must match both to be counted. When
                // both are empty, every other role is counted. A null Short or Name throws inside
                // the try, and the catch passes the exception on.
                if (src.Short.Length != 0)
                    strSql = strSql + " AND Short = '" + utils.CheckStr(src.Short) + "' ";
                if (src.Name.Length != 0)
                    strSql = strSql + " AND Name = '" + utils.CheckStr(src.Name) + "' ";

                DataTable dt = new DataTable();
                dt = DbHelper.ExecuteDataTable(strSql);

                // A count above zero means another role already uses these values.
                return dt.Rows.Count;
            }
            catch
            {
                throw;
            }

        }
        #endregion
        #region 管理员操作
        /// <summary>
        /// 按照条件检索功能
        /// </summary>
        public virtual DataTable GetAdminSearch(long id, string strTrueName, int DeptId)
        {

            string strSql = "";
            strSql = "";
            strSql = strSql + "SELECT A.ID, A.Name, A.Pass, A.DeptID, A.AddDate, A.LoginDate, A.LoginIP, A.TrueName, ";
            strSql = strSql + "       A.Number As No, A.Sex, A.Age, A.Email, A.Tel, A.IsLock, A.IsDel, A.Creator, ";
            strSql = strSql + "       B.Name AS DeptName, B.ShortName, B.CreateDate, B.IsDel AS B_IsDel, B.Creator AS B_Creator ";
            // There is no WHERE clause. The optional filters below are appended to the join's ON
            // condition, which for an inner join removes non-matching administrators just as WHERE
            // would.
            strSql = strSql + "  FROM Web_Admin AS A INNER JOIN ";
            strSql = strSql + "       Web_Department AS B ON A.DeptID = B.ID ";
            // id and DeptId use -1 for "no filter". strTrueName must be non-null, and an empty
            // strTrueName skips the name filter.
            if (id != -1)
                strSql = strSql + " AND A.ID = " + id + " ";

            if (strTrueName.Length != 0)
            {
                strSql = strSql + " AND A.TrueName LIKE '%" + utils.CheckStr(strTrueName) + "%' ";
            }

            if (DeptId != -1)
                strSql = strSql + " AND A.DeptID = " + DeptId + " ";


            strSql = strSql + " ORDER BY A.ID DESC ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        public virtual int UpdateAdminDept(string ids, int DeptId)
        {
            // Moves every listed administrator to one department in a single statement.
            string strSql = "UPDATE Web_Admin SET DeptId = " + DeptId + " WHERE id In (" + ToSqlIdList(ids) + ") ";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 组数据
        /// </summary>
        public virtual DataTable GetAdminRoleAll()
        {
            // Lists one row per administrator-role link, with the role name and the
            // administrator's login and real name.
            string strSql = "SELECT A.RoleID As RoleID, " +
                            "       A.AdminID as AdminID, " +
                            "       B.Name As RoleName, " +
                            "       C.Name As Name, " +
                            "       C.TrueName As TrueName " +
                            "  FROM Web_AdminRole A " +
                            " INNER JOIN Web_Role B ON A.RoleID = B.ID " +
                            " INNER JOIN Web_Admin C ON A.AdminID = C.ID ";

            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 按照条件检索功能
        /// </summary>
        public virtual DataTable GetAdminRoleSearch(string TrueName, int RoleId, int AdminId)
        {
            string strSql = "SELECT A.RoleID As RoleID, " +
                            "       A.AdminID as AdminID, " +
                            "       B.Name As RoleName, " +
                            "       C.Name As Name, " +
                            "       C.TrueName As TrueName " +
                            "  FROM Web_AdminRole A ";
            strSql = strSql + " INNER JOIN Web_Role B ON A.RoleID = B.ID ";
            // The RoleId and later the TrueName and AdminId filters are attached to the join
            // conditions rather than a WHERE. With inner joins this still drops every link that
            // fails a filter; -1 and "" disable them.
            if (RoleId != -1)
                strSql = strSql + " AND A.RoleId = " + RoleId + " ";

            strSql = strSql + " INNER JOIN Web_Admin C ON A.AdminID = C.ID ";

            if (TrueName != "")
            {
                strSql = strSql + " AND C.TrueName LIKE '%" + utils.CheckStr(TrueName) + "%' ";
            }
            if (AdminId != -1)
                strSql = strSql + " AND C.ID = " + AdminId + " ";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        public virtual int UpdateAdminRole( int AdminId, string ids)
        {
            string strSql = "";
            List<string> lstSql = new List<string>();
            try
            {
                // Replaces the administrator's full role set. All existing links are removed
                // first, then the new ones are inserted in the same batch.
                strSql = "DELETE FROM Web_AdminRole WHERE AdminId IN (" + AdminId + ")";
                lstSql.Add(strSql);

                // Selecting from Web_Role means only IDs that exist as roles are linked. For
                // AdminId 7 and ids "2,5,9" where role 9 does not exist, two rows are inserted:
                // (2,7) and (5,7).
                strSql = "INSERT INTO Web_AdminRole (RoleID, AdminID) " +
                         "SELECT ID              AS RoleID," +
                         "       " + AdminId + " AS AdminID " +
                         "  FROM Web_Role " +
                         " WHERE ID IN (" + ToSqlIdList(ids) + ") ";
                lstSql.Add(strSql);

                DbHelper.ExcuteTransactionSql(lstSql);
                // -1 signals success and 0 signals failure. That includes a malformed ids string,
                // which throws from ToSqlIdList before anything runs.
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion
        #region 页面权限操作
        /// <summary>
        /// 组数据
        /// </summary>
        public virtual DataTable GetPagePowerAll()
        {
            // One row per role-page grant, with the role name and the page's name and file path.
            string strSql = "SELECT A.ID As ID, " +
                            "       A.PageID AS PageID, " +
                            "       A.RoleID AS RoleID, " +
                            "       B.Name As RoleName, " +
                            "       C.Name As PageName, " +
                            "       C.FilePath As FilePath " +
                            "  FROM Web_PagePower A " +
                            " INNER JOIN Web_Role B ON A.RoleID = B.ID " +
                            " INNER JOIN Web_Page C ON A.PageId = C.ID ";

            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 按照条件检索功能
        /// </summary>
        public virtual DataTable GetPagePowerSearch(long ID, int RoleId)
        {
            string strSql = "SELECT A.ID As ID, " +
                            "       A.PageID AS PageID, " +
                            "       A.RoleID AS RoleID, " +
                            "       B.Name AS RoleName, " +
                            "       C.Name AS PageName, " +
                            "       C.FilePath As FilePath " +
                            "  FROM Web_PagePower A ";
            // RoleId filters inside the role join, and -1 keeps all roles. ID filters on the
            // page's ID (C.ID), not on the Web_PagePower row's own ID.
            strSql = strSql + " INNER JOIN Web_Role B ON A.RoleID = B.ID ";

            if (RoleId != -1)
                strSql = strSql + " AND A.RoleId = " + RoleId + " ";

            strSql = strSql + " INNER JOIN Web_Page C ON A.PageId = C.ID ";

            if (ID != -1)
                strSql = strSql + " WHERE C.ID = " + ID + " ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        public virtual int UpdatePagePower( int RoleId, string ids)
        {
            string strSql = "";
            List<string> lstSql = new List<string>();
            try
            {
                // Same replace pattern as UpdateAdminRole, keyed by role. Existing page grants for
                // RoleId are deleted, and only IDs found in Web_Page are re-inserted.
                strSql = "DELETE FROM Web_PagePower WHERE RoleId IN (" + RoleId + ")";
                lstSql.Add(strSql);

                strSql = "INSERT INTO Web_PagePower (RoleID, PageID) " +
                         "SELECT " + RoleId + " AS RoleID, ID AS PageID " +
                         "  FROM Web_Page " +
                         " WHERE ID IN (" + ToSqlIdList(ids) + ") ";
                lstSql.Add(strSql);

                DbHelper.ExcuteTransactionSql(lstSql);
                // Returns -1 on success. Unlike UpdateAdminRole, a failure is rethrown rather than
                // turned into 0.
                return -1;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="ids">ID 由"," 隔开组成的字符串</param>
        public virtual int DeletePagePower(string ids)
        {
            // Deletes grant rows by their own IDs, not by page or role.
            string strSql = "DELETE FROM Web_PagePower WHERE id IN (" + ToSqlIdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 得到角色下的页面
        /// </summary>
        public virtual DataTable GetPageByRoleId(int RoleId)
        {
            string strSql = "SELECT A.ID AS ID, A.Name AS Name " +
                            "  FROM Web_Page A " +
                            " INNER JOIN Web_PagePower B ON " +
                            "        A.ID = B.PageId ";
            // With -1, every page granted to any role is returned. A page granted to several roles
            // then appears once per grant.
            if (RoleId != -1)
                strSql = strSql + " AND B.RoleId = " + RoleId + " ";


            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 得到页面控件的权限
        /// </summary>
        public virtual DataTable GetPageControlPower(int RoleId, int PageId)
        {
            string strSql = "";

            // The LEFT JOIN keeps every control of the page even when it has no override row.
            // ISNULL then reports 1 for both flags, so "no row" means enabled and visible. This
            // matches UpdatePageControlPower, which stores only controls that differ from that
            // default.
            strSql = "SELECT B.ControlID AS ControlID, " +
                     "       B.Name AS ControlName, " +
                     "       B.ID AS ID, " +
                     "       B.Description AS Description, " +
                     "       ISNULL(C.IsEnable, 1) AS EnableValue, " +
                     "       ISNULL(C.IsVisible, 1) AS VisibleValue " +
                     "  FROM Web_PagePower AS A " +
                     " INNER JOIN Web_PageControl AS B ON A.PageID = B.PageID " +
                     "  LEFT JOIN Web_PageControlPower AS C ON A.PageID = B.PageID AND B.ID = C.PageControlID " +
                     " WHERE A.RoleID = " + RoleId + "" +
                     "    AND A.PageID = " + PageId + " ";

            return DbHelper.ExecuteDataTable(strSql);
        }
       
        /// <summary>
        /// 修改能控件的状态
        /// </summary>
        public virtual int UpdatePageControlPower(int RoleId, int PageId, GridView src)
        {
            List<string> lstSql = new List<string>();
            CheckBox ck = null;
            string strSql = "";
            string IsEnable = "";
            string IsVisible = "";
            try
            {
                // All overrides for this role and page are cleared before the grid's current state
                // is written back.
                strSql = "DELETE FROM Web_PageControlPower " +
                         " WHERE RoleId = " + RoleId + "" +
                         "    AND PageId = " + PageId + " ";
                lstSql.Add(strSql);

                // Each grid row must contain CheckBox controls with the IDs "IsEnable" and
                // "IsVisible" and carry the control's numeric ID as the text of its first cell. A
                // missing checkbox or a non-numeric cell throws, the catch returns 0, and nothing
                // is executed.
                foreach (GridViewRow dr in src.Rows)
                {
                    ck = (CheckBox)dr.FindControl("IsEnable");

                    if (ck.Checked)
                        IsEnable = "1";
                    else
                        IsEnable = "0";

                    ck = (CheckBox)dr.FindControl("IsVisible");

                    if (ck.Checked)
                        IsVisible = "1";
                    else
                        IsVisible = "0";

                    // Rows that are both enabled and visible are skipped, because the read side
                    // already treats a missing row as 1/1. Only restricted controls get a row; for
                    // example, enabled but hidden stores IsVisible 0 and IsEnable 1.
                    if (IsEnable == "1" && IsVisible == "1")
                       continue;
                   

                    // ControlID and Type are copied from the control's own Web_PageControl row, so
                    // the override row carries them without further joins.
                    strSql = "INSERT INTO Web_PageControlPower " +
                             "       (PageControlID, RoleID, PageID, IsVisible, IsEnable, ControlID, Type) " +
                             "SELECT ID AS PageControlID, " +
                             "       " + RoleId + " AS RoleID, " +
                             "       " + PageId + " AS PageID, " +
                             "       " + IsVisible + ", " +
                             "       " + IsEnable + ", " +
                             "       ControlID, " +
                             "       Type " +
                             "  FROM Web_PageControl" +
                             " WHERE ID = " + ToSqlIdList(dr.Cells[0].Text) + " ";

                    lstSql.Add(strSql);
                }
                DbHelper.ExcuteTransactionSql(lstSql);
                // -1 signals success and 0 signals any failure, matching UpdateAdminRole.
                return -1;
            }
            catch
            {
                return 0;
            }

        }
        #endregion
        #region 页面帮助

        /// <summary>
        /// 根据菜单ID获取对应帮助的数据
        /// </summary>
        public virtual DataTable GetPageHelpSearch(long ids)
        {
            // A page with no help yields one row with ID -1 and blank Language and Content. A page
            // with help in several languages yields one row per help record.
            string strSql = "SELECT A.Name, " +
                            "       ISNULL(B.ID, -1) AS ID, " +
                            "       ISNULL(B.Language, ' ') AS Language, " +
                            "       ISNULL(B.Content, ' ') AS Content " +
                            "  FROM Web_Page A " +
                            "  LEFT JOIN Web_PageHelp B ON A.ID = B.PageId " +
                            " WHERE A.ID = " + ids;

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 根据菜单名获取对应帮助的数据
        /// </summary>
        public virtual DataTable GetPageHelpByPageName(string pagename)
        {
            // Same result shape as GetPageHelpSearch, but the page is found by its FilePath.
            string strSql = " SELECT A.Name, " +
                            "        ISNULL(B.ID, -1) AS ID, " +
                            "        ISNULL(B.Language, ' ') AS Language, " +
                            "        ISNULL(B.Content, ' ') AS Content " +
                            "  FROM Web_Page A " +
                            "  LEFT JOIN Web_PageHelp B ON A.ID = B.PageId " +
                            " WHERE A.FilePath = '" + utils.CheckStr(pagename) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }
    
        /// <summary>
        /// 修改记录
        /// </summary>
        public virtual int UpdatePageHelp(long ids, string PageId, string Language, string Content)
        {
            string strSql = "";
            List<string> lstSql = new List<string>();

            try
            {
                // ids is the help record's ID. Passing the -1 that the search methods return for
                // "no help" deletes nothing.
                strSql = "DELETE FROM Web_PageHelp WHERE ID = " + ids;
                lstSql.Add(strSql);

                // An empty Content leaves only the DELETE in the batch, so saving blank text
                // removes the help entry. Content must not be null.
                if (Content.Length > 0)
                {
                    strSql = "INSERT INTO Web_PageHelp ( " +
                             "       PageID, Language, Content " +
                             ") Values ( " +
                             "       " + ToSqlIdList(PageId) + ", " +
                             "       '" + utils.CheckStr(Language) + "', " +
                             "       '" + utils.CheckStr(Content) + "' " +
                             ") ";
                    lstSql.Add(strSql);
                }
                DbHelper.ExcuteTransactionSql(lstSql);
                // -1 signals success and 0 signals failure, as in the other batch updates.
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion
        #region 桌面操作
        /// <summary>
        /// GetAdminDesktop
        /// </summary>
        public virtual DataTable GetAdminDesktopByName(string AdminId)
        {
            // Returns the stored desktop rows for one administrator login name, whether or not the
            // pages are still permitted.
            string strSql = "SELECT * FROM Web_AdminDesktop WHERE AdminName = '" + utils.CheckStr(AdminId) + "'";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// GetAdminDesktop
        /// </summary>
        public virtual DataTable GetAdminDesktop(string AdminId)
        {
            // Only desktop pages that the administrator can still reach through a role's page
            // grants are kept. GROUP BY merges duplicates that arise when several roles grant the
            // same page.
            string strSql = " SELECT B.Name, B.FilePath " +
                            " FROM Web_AdminDesktop A " +
                            " INNER JOIN Web_Page B ON A.PageID = B.ID " +
                            " INNER JOIN Web_PagePower C ON B.ID = C.PageID " +
                            " INNER JOIN Web_AdminRole D ON C.RoleID = D.RoleID " +
                            " INNER JOIN Web_Admin E ON D.AdminID = E.ID AND A.AdminName = E.Name" +
                            " WHERE AdminName = '" + utils.CheckStr(AdminId) + "' GROUP BY b.[Name], b.FilePath";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// DeleteAdminDesktop
        /// </summary>
        public virtual int DeleteAdminDesktop(string AdminId)
        {
            // Removes every desktop entry for the login name.
            string strSql = "DELETE FROM Web_AdminDesktop WHERE AdminName = '" + utils.CheckStr(AdminId) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// InsertNewAdminDesktop
        /// </summary>
        public virtual int InsertNewAdminDesktop(string AdminId, string PageID)
        {
            // Adds one entry per call and does not check for an existing one. Calling
            // DeleteAdminDesktop first keeps the same page from being stored twice.
            string strSql = "INSERT INTO Web_AdminDesktop (AdminName, PageID) VALUES ('" + utils.CheckStr(AdminId) + "', '" + utils.CheckStr(PageID) + "')";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion
        #region 登陆操作
        /// <summary>
        /// UpdateAdminLoginInfo
        /// </summary>
        public virtual int UpdateAdminLoginInfo(string AdminId, string IP)
        {
            // Increments the login counter and stores the IP and the database server's current
            // time (GetDate()).
            string strSql = "UPDATE Web_Admin SET LoginTimes = LoginTimes + 1, LoginIP = '" + utils.CheckStr(IP) + "', LoginDate = GetDate() WHERE [Name] = '" + utils.CheckStr(AdminId) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// UpdateAdminLastLoginInfo
        /// </summary>
        public virtual int UpdateAdminLastLoginInfo(string AdminId)
        {
            // Copies the current login IP and date into the Last fields. To keep the previous
            // login, this must run before UpdateAdminLoginInfo overwrites those values.
            string strSql = "UPDATE Web_Admin Set LastLoginIP = LoginIP, LastLoginDate = LoginDate WHERE [Name] = '" + utils.CheckStr(AdminId) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// CheckRoleByName
        /// </summary>
        public virtual bool CheckRoleByName(Entity.Role src)
        {
            // A role clashes if either its Name or its Short matches an existing role; both are
            // checked in one OR condition.
            string strSql = "SELECT COUNT(*) FROM Web_Role WHERE Name = '" + utils.CheckStr(src.Name) + "' OR Short = '" + utils.CheckStr(src.Short) + "'";
            // Returns true only when the count comes back as the string "0", meaning neither value
            // is in use.
            if (DbHelper.ExecuteString(strSql) == "0")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 全站搜索
        public virtual DataTable GetWebPageByTag(string tag)
        {
            DataTable dt;
            StringBuilder strSql = new StringBuilder();
           // The search text is split on single spaces, and empty pieces from repeated spaces are
           // skipped below. tag must not be null.
           string[] arr= tag.Split(' ');
            // Only pages with a non-empty FilePath are returned. Help content comes from a LEFT
            // JOIN, so a page with several help rows appears once per row, and a page without help
            // gets an empty Content.
            strSql.Append(" SELECT p.ID,p.Name,ISNULL(p.FilePath,'') AS FilePath,ISNULL(h.Content,'') AS Content FROM Web_Page p ").
               Append(" LEFT JOIN Web_PageHelp h ON P.ID = h.PageID").
               Append(" WHERE FilePath is not null and FilePath <> ''");

            // Each word adds its own AND condition, so every word must appear in the page name.
            // For "user role", "User role list" matches but "User list" does not.
            for (int i = 0; i < arr.Length; i++)
            {
                if (!arr[i].ToString().Equals(String.Empty))
                {
                    strSql.Append(" AND (").
                    Append(" Name LIKE '%" + utils.CheckStr(arr[i].ToString()) + "%' ").
                    Append(")");
                }
            }

            strSql.Append(" AND FilePath <> ''");
            dt = DbHelper.ExecuteDataTable(strSql.ToString());
            return dt;
        }
        #endregion

        #region 全局设置
        /// <summary>
        /// 得到全局设置
        /// </summary>
        public virtual DataTable GetSpecification()
        {
            // Returns all global settings in their display order.
            string strSql = "select * from Web_Specification order by OrderID";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 添加全局设置
        /// </summary>
        public virtual int InsertSpecification(Entity.Specification info)
        {
            string strSql;
            // OrderId is written as given. GetSpecificationMaxOrderId can supply the current
            // highest value for callers that need the next position.
            strSql = "insert into Web_Specification(Name,Remark,ShowType,OrderID) values" +
                                                 "('" + utils.CheckStr(info.Name) + "','" + utils.CheckStr(info.Remark) + "'," + info.ShowType + "," + info.OrderId + ")";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 删除全局设置
        /// </summary>
        /// <param name="ids">ID 由"," 隔开组成的字符串</param>
        public virtual int DeleteSpecification(string ids)
        {
            // Deletes one or more settings by ID.
            string strSql = "DELETE FROM Web_Specification WHERE id in (" + ToSqlIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 根据全局设置Id 查找出该条记录
        /// </summary>
        public virtual DataTable GetSpecificationById(string id)
        {
            string strSql = "SELECT * FROM Web_Specification WHERE id=" + ToSqlIdList(id);
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 得到排名最大的序号
        /// </summary>
        public virtual DataTable GetSpecificationMaxOrderId()
        {
            // ISNULL makes an empty table report 0 instead of NULL, so a caller adding 1 gets 1
            // for the first setting.
            string strSql = "SELECT ISNULL(MAX(OrderID),0) AS orderid FROM Web_Specification";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 得到Id最大的那个序号
        /// </summary>
        public virtual DataTable GetSpecificationMaxId()
        {
            // Same as above for the highest ID: 0 when the table is empty.
            string strSql = "SELECT ISNULL(MAX(ID),0) AS ID FROM Web_Specification";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 修改全局设置
        /// </summary>
        public virtual int EditSpecification(Entity.Specification info, string id)
        {
            string strSql;
            // ShowType and OrderId are written inside quotes, leaving SQL Server to convert them
            // to the column types.
            strSql = "UPDATE Web_Specification SET Name = '" + utils.CheckStr(info.Name) + "', Remark = '" + utils.CheckStr(info.Remark) + "', ShowType = '" + info.ShowType + "', OrderID = '" + info.OrderId + "' WHERE id = " + ToSqlIdList(id);
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 热词搜索
        /// <summary>
        /// 取出所有记录并且取出相关的类型名
        /// </summary>
        public virtual DataTable GetSearchKey()
        {
            // Each keyword is joined to the menu entry whose code equals its Type within the
            // "SearchType" category. Keywords without a matching entry get the literal text
            // 'ISNULL' as TypeName.
            string strSql = "SELECT p.*, ISNULL(c.name,'ISNULL') AS TypeName FROM Web_SearchKey p LEFT JOIN Web_Menu c ON c.code=p.type AND c.MenuCategoryCode='SearchType'  ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 根据id找出热词
        /// </summary>
        public virtual DataTable GetSearchKeyById(string id)
        {
            string strSql = "SELECT * FROM Web_SearchKey WHERE id=" + ToSqlIdList(id);
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 添加热词
        /// </summary>
        public virtual int InsertSearchKey(Entity.SearchKey info)
        {
            string strSql;
            // The numeric fields are written as quoted text, leaving SQL Server to convert them to
            // the column types.
            strSql = "INSERT INTO Web_SearchKey(Name, Count, Type, IsShow, IsDel) VALUES ('" + utils.CheckStr(info.Name) + "','" + info.Count + "','" + utils.CheckStr(info.Type) + "','" + info.IsShow + "','" + info.IsDel + "')";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 修改热词
        /// </summary>
        public virtual int EditSearchKey(Entity.SearchKey info, string id)
        {
            string strSql;
            // Type is not in the SET list, so editing a keyword never changes its category.
            strSql = "UPDATE Web_SearchKey SET Name = '" + utils.CheckStr(info.Name) + "', Count = '" + info.Count + "',IsShow = '" + info.IsShow + "', IsDel = '" + info.IsDel + "' WHERE id = " + ToSqlIdList(id);
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 删除热词
        /// </summary>
        public virtual int DeleteSearchKey(string ids)
        {
            // Hard delete of one or more keywords by ID.
            string strSql = "DELETE FROM web_SearchKey WHERE id IN(" + ToSqlIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion  
    }
}
