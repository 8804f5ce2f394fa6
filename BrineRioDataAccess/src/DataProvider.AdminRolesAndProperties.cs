/*
 * Builds SQL text by concatenation and runs it through DbHelper to maintain an admin back office:
 * pages, page controls, roles, role grants on admins and pages, per-control enable and visible
 * flags, page help, admin desktops, login stamps, and product properties with their values. Every
 * ID list that arrives as a string passes through the private IdList helper, which reparses each
 * element as a long before it is spliced into the SQL. Most grant updates delete a role's or
 * admin's existing rows and then reinsert the chosen set, queued in that order for
 * DbHelper.ExcuteTransactionSql. Search methods treat -1 or an empty string as "no filter" and
 * start from WHERE 1=1 so each optional condition can be appended with AND.
 */
using System;
using System.Data;
using System.Globalization;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Data.Access
{
    public partial class DataProvider : IDataProvider
    {
        #region Page管理模块

        /// <summary>
        /// 新增一个页面模块记录
        /// </summary>
        /// <param name="src">业务实体类</param>
        /// <returns>新增操作结果</returns>
        public int InsertPage(Page src)
        {
            string sqlString = "";

            // The three ID columns form a menu path. A zero FirstID means a new top-level entry,
            // so a fresh FirstID is allocated and the lower levels are reset to 0. For example, if
            // the largest FirstID is 6, the page gets 7,0,0.
            if (src.FirstID == 0)
            {
                src.FirstID = DbHelper.GetMaxID("FirstID", "Web_Page") + 1;
                src.SecondID = 0;
                src.ThirdID = 0;
            }
            else if (src.SecondID == 0)
            {
                // FirstID is given but SecondID is not, so the next SecondID is allocated under
                // that FirstID only. Example: FirstID 3 whose children reach SecondID 4 gives
                // 3,5,0. When all three IDs are non-zero, none of these branches runs and the IDs
                // are stored as supplied; CheckIdCombo can test that triple beforehand.
                src.SecondID  = DbHelper.GetMaxID("SecondID", "Web_Page",  " WHERE FirstID = " + src.FirstID ) + 1;
                src.ThirdID = 0;
            }
            else if (src.ThirdID == 0)
            {
                // Third-level allocation looks only at siblings that share both FirstID and
                // SecondID. For example, 3,5 with ThirdIDs up to 2 becomes 3,5,3.
                src.ThirdID = DbHelper.GetMaxID("ThirdID", "Web_Page", " WHERE FirstID = " + src.FirstID + " AND SecondID = " + src.SecondID) + 1;
            }
                 
            // Text columns are wrapped in quotes after CheckStr. OrderID, IsDel and the three
            // level IDs are concatenated directly in their default string form.
            sqlString = "INSERT INTO Web_Page( "
                      + "[Name] ,[Ico] ,OrderID ,CategoryCode, IsDel ,"
                      + "FirstID ,SecondID ,ThirdID ,Description ,FilePath ) "
                      + "VALUES ( '" + utils.CheckStr(src.Name) + "' , '" + utils.CheckStr(src.Ico) + "' ,  "
                      + src.OrderID + " , '" + utils.CheckStr(src.CategoryCode) + "' ,  "
                      + src.IsDel + " ,  " + src.FirstID +   " ,  " + src.SecondID +  " ,  " + src.ThirdID + " , '" + utils.CheckStr(src.Description) + "' , '" + utils.CheckStr(src.FilePath) + "' )";

            // The allocated level IDs are written back into src, so the caller can read them after
            // the call. The return value is whatever ExecuteNonQuery reports, not the new row's
            // ID.
            return DbHelper.ExecuteNonQuery(sqlString); 
        }

        /// <summary>
        /// 根据传入的记录ID字符串(多条记录用逗号分隔)删除相应的记录
        /// </summary>
        /// <param name="ids">记录ID字符串，多个ID串用逗号分隔</param>
        /// <returns>删除操作受影响的行数</returns>
        public int DeletePage(string ids)
        {
            // Rows are physically removed. IdList throws ArgumentException before any SQL runs if
            // ids is empty or holds a non-integer part.
            string sqlString = "DELETE FROM Web_Page WHERE [id] IN (" + IdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 根据传入的记录ID字符串(多条记录用逗号分隔)将相应记录的状态置为已删除
        /// </summary>
        /// <param name="ids">记录ID字符串，多个ID串用逗号分隔</param>
        /// <returns>更新操作受影响的行数</returns>
        public int DeletePageStatus(string ids)
        {
            // Soft delete: the rows stay in Web_Page with IsDel set to 1. Readers that should hide
            // them have to filter on IsDel themselves.
            string sqlString = "UPDATE Web_Page SET IsDel = 1 WHERE ID IN (" + IdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 修改一个页面模块
        /// </summary>
        /// <param name="ids">记录ID字符串(多条记录只允许一条)</param>
        /// <param name="src">业务实体类</param>
        /// <returns>更新操作结果</returns>
        public int UpdatePage(string ids, Page src)
        {
            string sqlString = "";

            // ids must hold one ID, because the IdList output follows "=" rather than sitting
            // inside IN(...). A list such as "4,5" would produce "id = 4,5". Every column is
            // overwritten, so src must carry the full record, including all three level IDs and
            // IsDel.
            sqlString = "UPDATE Web_Page SET       [Name]         = '" + utils.CheckStr(src.Name) + "'" +
                        ",       [Ico]          = '" + utils.CheckStr(src.Ico) + "'" +
                        ",       OrderID      =  " + src.OrderID + "" +
                        ",       CategoryCode = '" + utils.CheckStr(src.CategoryCode) + "'" +
                        ",       IsDel        =  " + src.IsDel + "" +
                        ",       FirstID      =  " + src.FirstID + "" +
                        ",       SecondID     =  " + src.SecondID + "" +
                        ",       ThirdID      =  " + src.ThirdID + "" +
                        ",       Description  = '" + utils.CheckStr(src.Description) + "'" +
                        ",       FilePath     = '" + utils.CheckStr(src.FilePath) + "' " +
                        " WHERE id = " + IdList(ids);
            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 判断菜单是否存在相同的组合
        /// </summary>
        /// <param name="src">业务实体类型</param>
        /// <returns>符合条件记录的数量</returns>
        public int CheckIdCombo(Page src)
        {
            try
            {
                // Counts the rows with exactly this FirstID/SecondID/ThirdID triple, so any result
                // above zero means the menu position is already taken. The catch only rethrows, so
                // database errors reach the caller unchanged.
                string strSql = "SELECT * FROM Web_Page " + " WHERE FirstID  = " + src.FirstID +
                                 "   AND SecondID = " + src.SecondID +
                                 "   AND ThirdID  = " + src.ThirdID;
                DataTable dtNew = new DataTable();
                dtNew = DbHelper.ExecuteDataTable(strSql);
                return dtNew.Rows.Count;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region PageControl管理模块

        /// <summary>
        /// 查询页面所有控件
        /// </summary>
        /// <returns>页面所有记录</returns>
        public DataTable GetPageControlAll()
        {
            // The inner join leaves out any control whose PageID matches no page. The page's Name
            // is aliased PageName so it does not collide with the control's own Name column in the
            // DataTable.
            string sqlString = "SELECT A.[ID], B.[Name] AS PageName, B.FilePath As FilePath, A.[Name], A.PageID," +
                               "        A.ControlID, A.Type, A.Description, A.IsDel " +
                               "  FROM (Web_Page AS B INNER JOIN        Web_PageControl AS A ON B.ID = A.PageID ) ORDER BY A.[ID] DESC ";
            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 根据页面模块，按条件查询页面模块控件
        /// </summary>
        /// <param name="id">控件ID</param>
        /// <param name="PageId">页面ID</param>
        /// <returns>所有控件</returns>
        public DataTable GetPageControlSearch(long id, int PageId)
        {
            string sqlString = "";

            sqlString = "SELECT A.[ID], B.[Name] AS PageName, B.FilePath As FilePath, A.[Name], A.PageID," +
                        "        A.ControlID, A.[Type], A.Description, A.IsDel " +
                        "  FROM (Web_Page AS B INNER JOIN        Web_PageControl AS A ON B.[ID] = A.PageID) ";
            // WHERE 1=1 lets each optional filter below start with AND, whether or not an earlier
            // filter was added.
            sqlString += " WHERE 1=1 ";

            // -1 means "any" for both arguments. Passing -1 for both returns every control joined
            // to its page, newest ID first.
            if (id != -1)
            {
                sqlString = sqlString + " AND A.[ID] = " + id + " ";
            }
            if (PageId != -1)
            {
                sqlString = sqlString + " AND A.PageId = " + PageId + " ";
            }
            sqlString = sqlString + " ORDER BY A.ID DESC";

            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 新增一个页面控件
        /// </summary>
        /// <param name="src">业务实体类</param>
        /// <returns>新增操作结果</returns>
        public int InsertPageControl(PageControl src)
        {
            string sqlString = "";

            // IsDel is not in the column list, so a new control takes that column's default.
            sqlString = "INSERT INTO Web_PageControl(" +
                        "[Name], PageID, ControlID, [Type], Description ) " +
                        "VALUES ( '" + utils.CheckStr(src.Name) + "',   " + src.PageID + ",  '" +
                        utils.CheckStr(src.ControlID) + "',  '" + utils.CheckStr(src.Type) + "',  '" + 
                        utils.CheckStr(src.Description) + "' )";

            return DbHelper.ExecuteNonQuery(sqlString); 
        }

        /// <summary>
        /// 根据传入的记录ID字符串(多条记录用逗号分隔)删除相应的记录
        /// </summary>
        /// <param name="ids">记录ID字符串，多个ID串用逗号分隔</param>
        /// <returns>删除操作受影响的行数</returns>
        public int DeletePageControl(string ids)
        {
            string sqlString = "DELETE FROM Web_PageControl WHERE [id] IN (" + IdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 根据传入的记录ID字符串(多条记录用逗号分隔)将相应记录的状态置为已删除
        /// </summary>
        /// <param name="ids">记录ID字符串，多个ID串用逗号分隔</param>
        /// <returns>更新操作受影响的行数</returns>
        public int DeletePageControlStatus(string ids)
        {
            // Soft delete, as for pages: the rows remain with IsDel set to 1.
            string sqlString = "UPDATE Web_PageControl SET IsDel = 1 WHERE [ID] IN (" + IdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(sqlString);
        }
        /// <summary>
        /// 修改一个页面控件
        /// </summary>
        /// <param name="id">记录ID</param>
        /// <param name="src">业务实体类</param>
        /// <returns>更新操作结果</returns>
        public int UpdatePageControl(string id, PageControl src)
        {
            string sqlString = "";

            // As with UpdatePage, id must be a single ID because it follows "=". IsDel is not
            // updated, so a control flagged as deleted stays flagged after an edit.
            sqlString = "UPDATE Web_PageControl SET        [Name]        = '" + utils.CheckStr(src.Name) + "'" +
                        ",        PageID      =  " + src.PageID + "" +
                        ",        ControlID   = '" + utils.CheckStr(src.ControlID) + "'" +
                        ",        [Type]      = '" + utils.CheckStr(src.Type) + "'" +
                        ",        Description = '" + utils.CheckStr(src.Description) + "' " +
                        " WHERE id = " + IdList(id);

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        #endregion

        #region Role管理模块

        /// <summary>
        /// 查询所有角色
        /// </summary>
        /// <returns>所有角色</returns>
        public DataTable GetRoleAll()
        {
            string sqlString = "SELECT * FROM Web_Role ORDER BY ID DESC";
            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 根据角色名称和状态查询角色
        /// </summary>
        /// <param name="id">角色ID</param>
        /// <param name="strName">角色名称</param>
        /// <param name="IsDel">删除状态</param>
        /// <returns>符合条件的所有角色</returns>
        public DataTable GetRoleSearch(long id, string strName, int IsDel)
        {
            string sqlString = "";

            sqlString += "SELECT * FROM Web_Role ";
            sqlString += " WHERE 1 = 1 ";

            // An id of -1, an empty strName and an IsDel of -1 each drop their own filter. strName
            // must not be null because its Length is read. The name filter is a substring match,
            // so "admin" finds "Sysadmin".
            if (id != -1)
            {
                sqlString = sqlString + " AND [ID] = " + id + " ";
            }
            if (strName.Length != 0)
            {
                sqlString = sqlString + " AND [Name] LIKE '%" + utils.CheckStr(strName) + "%' ";
            }
            if (IsDel != -1)
            {
                sqlString = sqlString + " AND IsDel = " + IsDel + " ";
            }

            sqlString += " ORDER BY [ID] DESC ";

            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 新增一个角色记录
        /// </summary>
        /// <param name="src">业务实体类</param>
        /// <returns>新增操作结果</returns>
        public int InsertRole(Role src)
        {
            string sqlString = "";

            // Creator is written only here; UpdateRole does not touch it afterwards.
            sqlString = "INSERT INTO Web_Role( " +
                        "[Name], [Short], [Creator], IsDel ) " +
                        "VALUES ( '" + utils.CheckStr(src.Name) + "' , '" + utils.CheckStr(src.Short) + "' , '" + utils.CheckStr(src.Creator) + "' ,  " +
                        src.IsDel + " )";

            return DbHelper.ExecuteNonQuery(sqlString); 
        }

        /// <summary>
        /// 根据传入的记录ID字符串(多条记录用逗号分隔)删除相应的记录
        /// </summary>
        /// <param name="ids">记录ID字符串，多个ID串用逗号分隔</param>
        /// <returns>删除操作受影响的行数</returns>
        public int DeleteRole(string ids)
        {
            // The extra condition keeps the role with the smallest ID. With ids "1,5" and a lowest
            // role ID of 1, only role 5 is deleted and the count is 1. Grant rows in Web_AdminRole
            // and Web_PagePower are not touched by this statement.
            string sqlString = "DELETE FROM Web_Role WHERE [id] IN (" + IdList(ids) + ") " +
                               "AND [ID] NOT IN (SELECT MIN([ID]) FROM Web_Role) ";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 根据传入的记录ID字符串(多条记录用逗号分隔)将相应记录的状态置为已删除
        /// </summary>
        /// <param name="ids">记录ID字符串，多个ID串用逗号分隔</param>
        /// <returns>更新操作受影响的行数</returns>
        public int DeleteRoleStatus(string ids)
        {
            // Uses the same guard as DeleteRole: the lowest-ID role is never flagged IsDel, even
            // when it is listed in ids.
            string sqlString = "UPDATE Web_Role SET IsDel = 1 " +
                               "WHERE ID IN (" + IdList(ids) + ") " +
                               " AND [ID] NOT IN (SELECT MIN([ID]) FROM Web_Role) ";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 修改一个角色记录
        /// </summary>
        /// <param name="ids">记录ID字符串(多条记录只允许一条)</param>
        /// <param name="src">业务实体类</param>
        /// <returns>更新操作结果</returns>
        public int UpdateRole(string ids, Role src)
        {
            string sqlString = "";

            // ids must be a single ID because it follows "=". Creator is left as first inserted.
            sqlString = "UPDATE Web_Role SET" +
                        "       [Name]    = '" + utils.CheckStr(src.Name) + "'" +
                        ",       [Short]   = '" + utils.CheckStr(src.Short) + "'" +
                        ",       IsDel   =  " + src.IsDel + "" +
                        "  WHERE id = " + IdList(ids);

            return DbHelper.ExecuteNonQuery(sqlString); 
        }

        /// <summary>
        /// 检查是否已经有记录
        /// </summary>
        /// <param name="src">角色名称</param>
        /// <returns>符合条件记录的数量</returns>
        public int CheckRoleRecord(Role src)
        {
            // Excluding src.ID means the role being edited is not counted as a clash with itself.
            string sqlString = "SELECT * FROM Web_Role WHERE id <> " + src.ID + " ";
            try
            {
                // Each non-empty field adds an AND condition, so when both Short and Name are
                // given, a match needs both to be equal. If both are empty, every other role is
                // counted. A null Short or Name throws NullReferenceException, which the catch
                // rethrows.
                if (src.Short.Length != 0)
                    sqlString += " AND [Short] = '" + utils.CheckStr(src.Short) + "' ";

                if (src.Name.Length != 0)
                    sqlString += " AND [Name] = '" + utils.CheckStr(src.Name) + "' ";

                DataTable dtNew = new DataTable();

                dtNew = DbHelper.ExecuteDataTable(sqlString);
                return dtNew.Rows.Count;
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Admin管理模块

        /// <summary>
        /// 根据管理员名和部门ID和状态查询管理员
        /// </summary>
        /// <param name="id">管理员ID</param>
        /// <param name="strTrueName">管理员真实姓名</param>
        /// <param name="DeptId">部门ID-1：全部，0：搜索</param>
        /// <returns>符合条件的所有管理员</returns>
        public DataTable GetAdminSearch(long id, string strTrueName, int DeptId)
        {
            string sqlString = "";

            sqlString += "SELECT A.[ID], A.[Name], A.[Pass], A.DeptID, A.AddDate, A.LoginDate, A.LoginIP, A.TrueName, ";
            sqlString += "       A.[Number] As [No], A.[Sex], A.[Age], A.[Email], A.[Tel], A.IsLock, A.IsDel, A.[Creator], ";
            sqlString += "       B.[Name] AS DeptName, B.ShortName, B.CreateDate, B.IsDel AS B_IsDel, B.Creator AS B_Creator ";
            // The inner join drops admins whose DeptID matches no department. Department columns
            // whose names clash with admin columns are aliased (B_IsDel, B_Creator) so both sets
            // survive in the DataTable.
            sqlString += "  FROM (Web_Admin AS A INNER JOIN ";
            sqlString += "       Web_Department AS B ON A.DeptID = B.ID) WHERE 1=1";

            if (id != -1)
            {
                sqlString = sqlString + " AND A.[ID] = " + id + " ";
            }
            // strTrueName must be non-null because its Length is read. An empty string skips the
            // filter, and any other value is matched as a substring of TrueName.
            if (strTrueName.Length != 0)
            {
                sqlString = sqlString + " AND A.TrueName LIKE '%" + utils.CheckStr(strTrueName) + "%' ";
            }
            if (DeptId != -1)
            {
                sqlString = sqlString + " AND A.DeptID = " + DeptId + " ";
            }

            sqlString += " ORDER BY A.[ID] DESC ";

            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 根据传入的记录ID字符串(多条记录用逗号分隔)修改相应管理员的所属部门
        /// </summary>
        /// <param name="ids">记录ID字符串，多个ID串用逗号分隔</param>
        /// <param name="DeptId">部门ID</param>
        /// <returns>更新操作受影响的行数</returns>
        public int UpdateAdminDept(string ids, int DeptId)
        {
            // Moves every listed admin to DeptId in one statement. DeptId is used as given. An
            // admin whose DeptID matches no Web_Department row no longer appears in
            // GetAdminSearch, because that query uses an inner join.
            string sqlString = "UPDATE Web_Admin SET DeptId = " + DeptId + 
                               " WHERE [id] In (" + IdList(ids) + ") ";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        #endregion

        #region AdminRole管理模块

        /// <summary>
        /// 查询所有管理员角色分配信息
        /// </summary>
        /// <returns>所有管理员角色分配信息</returns>
        public DataTable GetAdminRoleAll()
        {
            // An assignment appears only if both its role and its admin still exist. There is no
            // ORDER BY, so row order is whatever the database returns.
            string sqlString = "SELECT A.RoleID As RoleID, " +
                               "       A.AdminID as AdminID, " +
                               "       B.[Name] As RoleName, " +
                               "       C.[Name] As [Name], " +
                               "       C.TrueName As TrueName " +
                               "  FROM ((Web_AdminRole A " +
                               " INNER JOIN Web_Role B ON A.RoleID = B.ID) " +
                               " INNER JOIN Web_Admin C ON A.AdminID = C.ID) ";
            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 按条件查询管理员角色分配信息
        /// </summary>
        /// <param name="TrueName">管理员真实姓名</param>
        /// <param name="RoleId">角色ID</param>
        /// <param name="AdminId">管理员ID</param>
        /// <returns>符合条件的所有管理员角色分配信息</returns>
        public DataTable GetAdminRoleSearch(string TrueName, int RoleId, int AdminId)
        {
            string sqlString = "";

            sqlString = "SELECT A.RoleID As RoleID, " +
                        "       A.AdminID as AdminID, " +
                        "       B.[Name] As RoleName, " +
                        "       C.[Name] As [Name], " +
                        "       C.TrueName As TrueName " +
                        "  FROM ((Web_AdminRole A ";
            sqlString += " INNER JOIN Web_Role B ON A.RoleID = B.ID )";
            sqlString += " INNER JOIN Web_Admin C ON A.AdminID = C.ID ) WHERE 1=1";

            // RoleId and AdminId use -1 for "any", and TrueName uses an empty string; the three
            // filters can be combined freely.
            if (RoleId != -1)
            {
                sqlString = sqlString + " AND A.RoleId = " + RoleId + " ";
            }
            if (TrueName != "")
            {
                sqlString = sqlString + " AND C.TrueName LIKE '%" + utils.CheckStr(TrueName) + "%' ";
            }
            if (AdminId != -1)
            {
                sqlString = sqlString + " AND C.[ID] = " + AdminId + " ";
            }

            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 保存角色授权信息 
        /// </summary>
        /// <param name="AdminId">用户ID.</param>
        /// <param name="ids">授权角色列表</param>
        /// <returns>关联操作结果</returns>
        public int UpdateAdminRole(int AdminId, string ids)
        {
            string strSql = "";

            List<string> sqlList = new List<string>();

            // Replaces an admin's role set wholesale. The delete of all current rows is queued
            // before the insert, so afterwards the admin holds exactly the roles in ids that exist
            // in Web_Role. Example: holding roles 2 and 3 with ids "3,4" leaves rows for 3 and 4.
            // Both statements go to ExcuteTransactionSql as one list.
            try
            {
                // 删除该管理员已经分配的角色
                strSql = "DELETE FROM Web_AdminRole WHERE AdminId IN (" + AdminId + ")";
                sqlList.Add(strSql);

                // 重新分配新的角色
                strSql = "INSERT INTO Web_AdminRole (RoleID, AdminID) " +
                         "SELECT [ID]              AS RoleID,        " +
                         AdminId + " AS AdminID   FROM Web_Role " +
                         " WHERE [ID] IN (" + IdList(ids) + ") ";
                // The queued INSERT ... SELECT copies only IDs found in Web_Role, so role IDs
                // missing from that table are dropped without error.
                sqlList.Add(strSql);

                DbHelper.ExcuteTransactionSql(sqlList);

                // Success is reported as -1 and any exception as 0, so callers must not read the
                // result as a row count. An IdList error is thrown before ExcuteTransactionSql is
                // reached, so in that case nothing has run.
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region PagePower管理模块
        /// <summary>
        /// 查询所有模块权限信息
        /// </summary>
        /// <returns>所有模块权限信息</returns>
        public DataTable GetPagePowerAll()
        {
            // A grant is listed only if both its role and its page still exist. Column aliases
            // give RoleName and PageName so the two Name columns do not collide.
            string sqlString = "SELECT A.[ID] As [ID], " +
                               "       A.PageID AS PageID, " +
                               "       A.RoleID AS RoleID, " +
                               "       B.[Name] As RoleName, " +
                               "       C.[Name] As PageName, " +
                               "       C.FilePath As FilePath " +
                               "  FROM ((Web_PagePower A " +
                               " INNER JOIN Web_Role B ON A.RoleID = B.ID ) INNER JOIN Web_Page C ON A.PageId = C.ID )";
            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 按条件查询所有模块权限信息数据表
        /// </summary>
        /// <param name="ID">权限ID</param>
        /// <param name="RoleId">角色ID</param>
        /// <returns>所有符合条件的模块权限信息</returns>
        public DataTable GetPagePowerSearch(long ID, int RoleId)
        {
            string sqlString = "SELECT A.[ID] As ID, " +
                               "       A.PageID AS PageID, " +
                               "       A.RoleID AS RoleID, " +
                               "       B.[Name] AS RoleName, " +
                               "       C.[Name] AS PageName, " +
                               "       C.FilePath As FilePath " +
                               "  FROM ((Web_PagePower A ";
            sqlString += " INNER JOIN Web_Role B ON A.RoleID = B.ID )";
            sqlString += " INNER JOIN Web_Page C ON A.PageId = C.ID)  WHERE 1=1";

            if (RoleId != -1)
            {
                sqlString = sqlString + " AND A.RoleId = " + RoleId + " ";
            }
            // Despite its name, the ID argument filters on C.[ID], which is the page's ID. The
            // result is therefore the grants for one page, optionally narrowed to one role.
            if (ID != -1)
            {
                sqlString = sqlString + " AND C.[ID] = " + ID + " ";
            }

            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 保存角色授权信息
        /// </summary>
        /// <param name="RoleId">角色ID.</param>
        /// <param name="ids">授权模块列表</param>
        /// <returns>关联操作结果</returns>
        public int UpdatePagePower(int RoleId, string ids)
        {
            string strSql = "";

            List<string> sqlList = new List<string>();

            // This method uses the same delete-then-insert pattern as UpdateAdminRole, with pages
            // in place of roles. The INSERT ... SELECT keeps only IDs that exist in Web_Page.
            try
            {
                // 删除该角色已经分配的权限
                strSql = "DELETE FROM Web_PagePower WHERE RoleId IN (" + RoleId + ")";
                sqlList.Add(strSql);

                // 重新分配新的权限
                strSql = "INSERT INTO Web_PagePower (RoleID, PageID) " + 
                         " SELECT " + RoleId + " AS RoleID, [ID] AS PageID " +
                         "   FROM Web_Page " +
                         "  WHERE [ID] IN (" + IdList(ids) + ") ";
                sqlList.Add(strSql);

                DbHelper.ExcuteTransactionSql(sqlList);

                return -1;
            }
            catch
            {
                // Unlike UpdateAdminRole, failures are rethrown rather than mapped to 0. Success
                // still returns -1.
                throw;
            }
        }

        /// <summary>
        /// 根据传入的权限记录ID字符串(多条记录用逗号分隔)删除相应权限记录
        /// </summary>
        /// <param name="ids">权限记录ID字符串，多个ID串用逗号分隔</param>
        /// <returns>删除操作受影响的行数</returns>
        public int DeletePagePower(string ids)
        {
            string sqlString = "DELETE FROM Web_PagePower WHERE [id] IN (" + IdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 根据角色ID查询该角色的全部模块权限数据表
        /// </summary>
        /// <param name="RoleId">角色id</param>
        /// <returns>模块权限数据表</returns>
        public DataTable GetPageByRoleId(int RoleId)
        {
            string sqlString = "SELECT A.[ID] AS [ID], A.[Name] AS [Name] " +
                               "  FROM (Web_Page A " +
                               " INNER JOIN Web_PagePower B ON " +
                               "       A.ID = B.PageId ) WHERE 1=1";
            // The inner join yields a page once per matching Web_PagePower row. With RoleId -1, a
            // page granted to three roles appears three times.
            if (RoleId != -1)
            {
                sqlString = sqlString + " AND B.RoleId = " + RoleId + " ";
            }
            
            return DbHelper.ExecuteDataTable(sqlString);
        }
        #endregion

        #region PageControlPower管理模块

        /// <summary>
        /// 查询页面模块控件权限数据表
        /// </summary>
        /// <param name="RoleId">角色ID</param>
        /// <param name="PageId">页面ID</param>
        /// <returns>控件权限数据表</returns>
        public DataTable GetPageControlPower(int RoleId, int PageId)
        {
            string sqlString = "";

            // For each control on a page the role is granted, this returns the enable and visible
            // flags, defaulting each to 1 when no Web_PageControlPower row joins. This matches
            // UpdatePageControlPower, which stores rows only for controls that are not both
            // enabled and visible. If the role has no Web_PagePower row for PageId, the result is
            // empty.
            sqlString = "SELECT B.ControlID AS ControlID, " +
                        "       B.[Name] AS ControlName, " +
                        "       B.[ID] AS ID, " +
                        "       B.Description AS Description, " +
                        "       IIF(ISNULL(C.IsEnable), 1,C.IsEnable) AS EnableValue, " +
                        "       IIF(ISNULL(C.IsVisible), 1,C.IsVisible) AS VisibleValue " + 
                        "  FROM (Web_PagePower AS A " + 
                        " INNER JOIN Web_PageControl AS B ON A.PageID = B.PageID ) " + 
                        " LEFT JOIN Web_PageControlPower AS C ON B.ID = C.PageControlID " + 
                        " WHERE A.RoleID = " + RoleId +
                        "    AND A.PageID = " + PageId + "  ";
            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 修改角色模块的控件权限
        /// </summary>
        /// <param name="RoleId">角色ID</param>
        /// <param name="PageId">页面ID</param>
        /// <param name="src">GridView列表</param>
        /// <returns>增，删，改操作后得受影响的总行数</returns>
        public int UpdatePageControlPower(int RoleId, int PageId, GridView src)
        {
            // Rebuilds one role's control permissions for one page from the grid. The delete of
            // the existing rows for RoleId and PageId is queued first, then one insert for each
            // row that is not fully enabled and visible. Nothing executes until the whole grid has
            // been read.
            List<string> sqlList = new List<string>();

            CheckBox chkBox = null;

            string strSql = "";
            string IsEnable = "";
            string IsVisible = "";

            try
            {
                strSql = "DELETE FROM Web_PageControlPower " + 
                         " WHERE RoleId = " + RoleId +
                         "    AND PageId = " + PageId + " ";
                sqlList.Add(strSql);

                foreach (GridViewRow row in src.Rows)
                {
                    // Each grid row must contain CheckBox controls with the IDs IsEnable and
                    // IsVisible. If one is missing, FindControl returns null, reading Checked
                    // throws, and the method returns 0 with no statement executed.
                    chkBox = (CheckBox)row.FindControl("IsEnable");
                    if (chkBox.Checked)
                        IsEnable = "1";
                    else
                        IsEnable = "0";

                    chkBox = (CheckBox)row.FindControl("IsVisible");
                    if (chkBox.Checked)
                        IsVisible = "1";
                    else
                        IsVisible = "0";

                    // A control that is both enabled and visible gets no row, because
                    // GetPageControlPower reports 1/1 when the row is absent. For example, a
                    // control that is enabled but hidden produces an insert with IsVisible 0 and
                    // IsEnable 1.
                    if (IsEnable == "1" && IsVisible == "1")
                    { }
                    else
                    {
                        // 插入记录数据
                        strSql = "INSERT INTO Web_PageControlPower " +
                                 "       (PageControlID, RoleID, PageID, IsVisible, IsEnable, ControlID, [Type]) " +
                                 "SELECT ID AS PageControlID, " +
                                 "       " + RoleId + " AS RoleID, " +
                                 "       " + PageId + " AS PageID, " +
                                 "       " + IsVisible + ", " +
                                 "       " + IsEnable + ", " +
                                 "       ControlID, " +
                                 "       [Type] " +
                                 "  FROM Web_PageControl " + 
                                 " WHERE [ID] = " + IdList(row.Cells[0].Text) + " ";

                        // The control ID comes from the text of the row's first cell, normalised
                        // by IdList. A non-numeric cell throws, is caught, and the method returns
                        // 0 before any statement runs.
                        sqlList.Add(strSql);
                    }
                }
                DbHelper.ExcuteTransactionSql(sqlList);
                // Uses the same result convention as UpdateAdminRole: -1 for success, 0 when
                // anything throws.
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region PageHelp管理模块

        /// <summary>
        /// 根据页面ID查询帮助内容
        /// </summary>
        /// <param name="ids">页面ID</param>
        /// <returns>页面帮助内容</returns>
        public DataTable GetPageHelpSearch(long ids)
        {
            // The left join keeps the page even when it has no help. In that case ID falls back to
            // -1, and Language and Content fall back to a single space. A page with help in
            // several languages returns one row per help entry.
            string sqlString = "SELECT A.[Name], " +
                               "       IIF(ISNULL(B.[ID]), -1,B.[ID]) AS [ID], " +
                               "       IIF(ISNULL(B.[Language]), ' ',B.[Language]) AS [Language], " +
                               "       IIF(ISNULL(B.[Content]), ' ',B.[Content]) AS [Content] " + 
                               " FROM Web_Page A " + 
                               "  LEFT JOIN Web_PageHelp B ON A.[ID] = B.PageId " + 
                               " WHERE A.ID = " + ids;
            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 根据页面Name查询帮助内容
        /// </summary>
        /// <param name="pagename">页面文件路径</param>
        /// <returns>页面帮助内容</returns>
        public DataTable GetPageHelpByPageName(string pagename)
        {
            // Has the same shape as GetPageHelpSearch, but is keyed on the page's FilePath. A path
            // that matches no page returns an empty table, not a fallback row.
            string sqlString = " SELECT A.[Name], " +
                               "       IIF(ISNULL(B.[ID]), -1,B.[ID]) AS [ID], " +
                               "       IIF(ISNULL(B.[Language]), ' ',B.[Language]) AS [Language], " +
                               "       IIF(ISNULL(B.[Content]), ' ',B.[Content]) AS [Content] " +  
                               " FROM Web_Page A " + 
                               " LEFT JOIN Web_PageHelp B ON A.[ID] = B.PageId " +
                               " WHERE A.FilePath = '" + utils.CheckStr(pagename) + "'";
            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 修改页面帮助信息
        /// </summary>
        /// <param name="ids">页面帮助主键ID</param>
        /// <param name="PageId">页面ID</param>
        /// <param name="Language">帮助页面语言</param>
        /// <param name="Content">页面内容</param>
        /// <returns>操作结果</returns>
        public int UpdatePageHelp(long ids, string PageId, string Language, string Content)
        {
            string strSql = "";
            List<string> sqlList = new List<string>();

            try
            {
                // The existing help row with ID ids is removed first. A new row is inserted only
                // when Content is non-empty, so saving empty content simply clears the help. The
                // insert does not supply an ID column, so the new row's ID is not ids.
                strSql = "DELETE FROM Web_PageHelp WHERE [ID] = " + ids;
                // These statements run one at a time, not through ExcuteTransactionSql. If the
                // insert throws after the delete has succeeded, the old help is already gone and
                // the method returns 0. A null Content or PageId also ends in 0, after the delete.
                DbHelper.ExecuteNonQuery(strSql);
                if (Content.Length > 0)
                {
                    strSql = "INSERT INTO Web_PageHelp (" +
                             "       PageID, [Language], [Content] ) Values (" +
                             "        " + IdList(PageId) + "," +
                             "       '" + utils.CheckStr(Language) + "'," +
                             "       '" + utils.CheckStr(Content) + "' ) ";
                    DbHelper.ExecuteNonQuery(strSql);
                }
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region AdminDesktop相关操作
        /// <summary>
        /// 根据用户名查询该用户办公桌数据数据表
        /// </summary>
        /// <param name="AdminId">用户名</param>
        /// <returns>办公桌数据表</returns>
        public DataTable GetAdminDesktopByName(string AdminId)
        {
            // Rows are keyed by the admin's login name, stored in AdminName, even though the
            // parameter is called AdminId.
            string sqlString = "SELECT * FROM Web_AdminDesktop WHERE AdminName = '" + utils.CheckStr(AdminId) + "'";

            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 根据用户名查询该用户办公桌数据数据表
        /// </summary>
        /// <param name="AdminId">用户名</param>
        /// <returns>办公桌数据表</returns>
        public DataTable GetAdminDesktop(string AdminId)
        {
            // A desktop entry survives the inner joins only if its page has at least one
            // Web_PagePower row that links to an admin-role assignment of an existing admin. GROUP
            // BY on name and path collapses the duplicate rows that the joins produce when several
            // grants match.
            string sqlString = " SELECT B.[Name], B.FilePath" + 
                               " FROM ((((Web_AdminDesktop A " +
                               " INNER JOIN Web_Page B ON A.PageID = B.[ID]) " + 
                               " INNER JOIN Web_PagePower C ON B.ID = C.PageID) " + 
                               " INNER JOIN Web_AdminRole D ON C.RoleID = D.RoleID) " + 
                               " INNER JOIN Web_Admin E ON D.AdminID = E.[ID])" +
                               " WHERE AdminName = '" + utils.CheckStr(AdminId) + "' GROUP BY b.[Name], b.FilePath";

            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 根据用户名删除该用户办公桌数据表记录
        /// </summary>
        /// <param name="AdminId">用户名</param>
        /// <returns>删除操作受影响的行数</returns>
        public int DeleteAdminDesktop(string AdminId)
        {
            // Removes all desktop entries for the name. A desktop can be replaced by calling this
            // and then InsertNewAdminDesktop once for each page.
            string sqlString = "DELETE FROM Web_AdminDesktop WHERE AdminName = '" + utils.CheckStr(AdminId) + "'";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 根据用户名和页面ID向该用户办公桌数据表新增一条记录
        /// </summary>
        /// <param name="AdminId">用户名</param>
        /// <param name="PageID">页面ID</param>
        /// <returns>新增操作受影响的行数</returns>
        public int InsertNewAdminDesktop(string AdminId, string PageID)
        {
            // PageID goes in as quoted text through CheckStr, not through IdList.
            string sqlString = "INSERT INTO Web_AdminDesktop (AdminName, PageID) VALUES ('" + utils.CheckStr(AdminId) + "', '" + utils.CheckStr(PageID) + "')";

            return DbHelper.ExecuteNonQuery(sqlString); 
        }
        #endregion

        #region Admin登录信息相关操作

        /// <summary>
        /// 根据管理员名修改该管理员的登录次数+1及最后登录时间
        /// </summary>
        /// <param name="AdminId">管理员名</param>
        /// <param name="IP">登录IP</param>
        /// <returns>更新操作受影响的行数</returns>
        public int UpdateAdminLoginInfo(string AdminId, string IP)
        {
            // Increments LoginTimes and overwrites LoginIP and LoginDate with the current login,
            // where NOW() is the database clock. Every admin row with this Name is updated. To
            // keep the previous values, call UpdateAdminLastLoginInfo before this method.
            string sqlString = "UPDATE Web_Admin SET LoginTimes = LoginTimes + 1, LoginIP = '" + utils.CheckStr(IP) + 
                               "', LoginDate = NOW() WHERE [Name] = '" + utils.CheckStr(AdminId) + "'";
            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 根据管理员名修改该管理员的上次登录时间
        /// </summary>
        /// <param name="AdminId">管理员名</param>
        /// <returns>更新操作受影响的行数</returns>
        public int UpdateAdminLastLoginInfo(string AdminId)
        {
            // Copies the current LoginIP and LoginDate into the Last* columns. If it runs after
            // UpdateAdminLoginInfo, it copies the new login rather than the previous one.
            string sqlString = "UPDATE Web_Admin Set LastLoginIP = LoginIP, LastLoginDate = LoginDate WHERE [Name] = '" + utils.CheckStr(AdminId) + "'";
            return DbHelper.ExecuteNonQuery(sqlString);
        }
        #endregion

        /// <summary>
        /// 检查在角色表中是否已近有同名或者同简称的记录
        /// </summary>
        /// <param name="src">角色名称</param>
        /// <returns>true,false</returns>
        public bool CheckRoleByName(Role src)
        {
            // Returns true when no role has this Name or this Short. Because of the OR, a match on
            // either field counts, unlike CheckRoleRecord, which ANDs them and skips the role's
            // own ID. For an existing role this therefore returns false, since the role matches
            // itself.
            string sqlString = "SELECT COUNT(*) FROM Web_Role WHERE Name = '" + utils.CheckStr(src.Name) + "' OR Short = '" + utils.CheckStr(src.Short) + "'";
            if (DbHelper.ExecuteString(sqlString) == "0")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Class属性相关操作

        /// <summary>
        /// 根据类型获取属性表
        /// </summary>
        /// <param name="typeid">商品类型ID</param>
        /// <returns>属性表</returns>
        public DataTable GetPropertyByTypeId(string typeid)
        {
            // Returns one row per property of the type, with the type's name appended as TypeName.
            // A TypeID with no Web_ProductType row gives an empty TypeName instead of dropping the
            // property.
            string sqlString = "SELECT p.*, IIF(ISNULL(c.[name]),'',c.[name]) AS TypeName FROM web_property p LEFT JOIN Web_ProductType c ON p.typeid=c.id WHERE p.typeid=" + IdList(typeid) + "";
            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 根据属性ID获取属性值表
        /// </summary>
        /// <param name="typeid">属性ID</param>
        /// <returns>属性值表</returns>
        public DataTable GetPropertyValueByPropertyID(string typeid)
        {
            string sqlString = "SELECT * FROM web_propertyvalue WHERE PropertyID=" + IdList(typeid);
            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 根据属性ID获取属性的值
        /// </summary>
        /// <param name="id">属性ID</param>
        /// <returns>属性的值</returns>
        public string GetPropertyValueByInput(string id)
        {
            // Reads the Value column of the Web_Property row itself, not the entries in
            // Web_PropertyValue.
            string sqlString = "SELECT value FROM web_property WHERE ID=" + IdList(id);
            return DbHelper.ExecuteString(sqlString);
        }

        /// <summary>
        /// 添加属性
        /// </summary>
        /// <param name="info">属性实体</param>
        public DataTable InsertProperty(Property info)
        {
            int flag = 0;

            // Every field is sent as a quoted literal, including TypeID, OrderID and the flags.
            // Only Name and Value pass through CheckStr.
            string sqlString = "INSERT INTO Web_Property([Name], TypeID, IsSearch, OrderID, IsSelect,[Value],InputType) VALUES ('" +
                        utils.CheckStr(info.Name) + "','" + info.TypeID + "','" + info.IsSearch + "','" + info.OrderID + "','" + info.IsSelect + "','" + utils.CheckStr(info.Value) + "','" + info.InputType + "')";

            flag = DbHelper.ExecuteNonQuery(sqlString);

            // After an insert that reports affected rows, the new property's ID is read as MAX(ID)
            // in a separate query. It comes back as a one-row table whose column is named
            // propertyid. If no row was inserted, the method returns null instead of a table.
            if (flag > 0)
            {
                sqlString = " SELECT MAX(ID) AS propertyid FROM Web_Property";
                return DbHelper.ExecuteDataTable(sqlString);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 添加属性值
        /// </summary>
        /// <param name="info">属性值实体</param>
        public int InsertPropertyValue(PropertyValue info)
        {
            // PropertyID is sent as a quoted literal without IdList, so it is not reparsed as an
            // integer.
            string sqlString = "INSERT INTO Web_PropertyValue(PropertyID, [Value]) VALUES ('" +
                        info.PropertyID + "','" + utils.CheckStr(info.Value) + "') ";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 根据ID获取属性表
        /// </summary>
        /// <param name="id">属性ID</param>
        /// <returns>属性表</returns>
        public DataTable GetPropertyById(string id)
        {
            string sqlString = "SELECT * FROM web_property WHERE [ID]=" + IdList(id);
            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 修改属性值
        /// </summary>
        /// <param name="info">属性值实体</param>
        /// <param name="id">属性值ID</param>
        /// <returns>更新操作受影响的行数</returns>
        public int EditPropertyValue(PropertyValue info, string id)
        {
            // id must be a single ID because it follows "=". Only the Value column changes.
            string sqlString = "UPDATE Web_PropertyValue SET [Value] = '" + utils.CheckStr(info.Value) +
                               "'  WHERE id = " + IdList(id);
            return DbHelper.ExecuteNonQuery(sqlString);
        }


        /// <summary>
        /// 根据ID获取属性值表
        /// </summary>
        /// <param name="id">属性值ID字符串，多个ID用逗号分隔</param>
        /// <returns>属性值表</returns>
        public DataTable GetPropertyValueById(string id)
        {
            // Unlike the other property lookups, this one accepts a list: "4,9" becomes IN(4,9).
            // Each value row carries its property's name as [name], which is empty when the
            // property row is missing.
            string sqlString = "SELECT p.*, IIF(ISNULL(c.[name]),'',c.[name]) AS [name] FROM web_propertyvalue p LEFT JOIN web_property c ON c.id=p.propertyid WHERE p.id in(" + IdList(id) + ")";
            return DbHelper.ExecuteDataTable(sqlString);
        }

        /// <summary>
        /// 根据Id,删除属性值
        /// </summary>
        public int DeletePropertyValue(string ids)
        {
            string sqlString = "DELETE FROM web_propertyvalue WHERE [id] IN(" + IdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 修改属性
        /// </summary>
        /// <param name="info">属性实体</param>
        /// <param name="id">属性ID</param>
        /// <returns>更新操作受影响的行数</returns>
        public int EditProperty(Property info, string id)
        {
            string sqlString = "UPDATE Web_Property SET [Name] = '" + utils.CheckStr(info.Name) +
                               "', TypeID = '" + info.TypeID + "',IsSearch = '" + info.IsSearch + "', OrderID = '" + info.OrderID +
                               "',IsSelect = '" + info.IsSelect + "',[Value] = '" + utils.CheckStr(info.Value) + "',InputType = '" + info.InputType + "' WHERE [id] = " + IdList(id);

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// 根据Id,删除属性
        /// </summary>
        public int DeleteProperty(string ids)
        {
            int flag = 0;
            // Values are deleted before their properties, and the two counts are summed. For
            // example, two properties holding three values between them return 5. The statements
            // run separately, so if the second one fails, the values are already gone.
            string seleteString = "DELETE FROM web_propertyvalue WHERE propertyid IN(" + IdList(ids) + ")";

            flag = DbHelper.ExecuteNonQuery(seleteString);

            string sqlString = " DELETE FROM web_property WHERE [id] IN(" + IdList(ids) + ")";

            flag += DbHelper.ExecuteNonQuery(sqlString);

            return flag;
        }

        /// <summary>
        ///  属性值-产品-管理
        /// </summary>
        /// <param name="productid">产品ID字符串，多个ID用逗号分隔</param>
        /// <returns>删除操作受影响的行数</returns>
        public int DeletePorpertyValuePlus(string productid)
        {
            // Removes every stored property value for the listed products in one statement,
            // typically before fresh values are written with InsertProperyValuePlus.
            string sqlString = "DELETE FROM Web_ProductValuePlus WHERE productid IN(" + IdList(productid) + ")";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// Stores the value of one property for one product. All three arguments go in as quoted
        /// text through CheckStr; none passes through IdList.
        /// </summary>
        public int InsertProperyValuePlus(string propertyid, string productid, string values)
        {
            string sqlString = "INSERT INTO Web_ProductValuePlus(PropertyID, productid, [Value]) VALUES ('" +
                               utils.CheckStr(propertyid) + "','" + utils.CheckStr(productid) + "','" + utils.CheckStr(values) + "') ";

            return DbHelper.ExecuteNonQuery(sqlString);
        }

        /// <summary>
        /// Looks up the value one product holds for one property. Each ID must be a single integer,
        /// because each IdList result follows "=".
        /// </summary>
        public string GetPropertyValuePlus(string productid, string propertyid)
        {
            string sqlString = "SELECT [value] FROM web_productvalueplus WHERE productid=" + IdList(productid) + " AND propertyid=" + IdList(propertyid);
            return DbHelper.ExecuteString(sqlString);
        }


        #endregion

        /// <summary>
        /// 将逗号分隔的ID字符串规范为整数列表
        /// </summary>
        /// <param name="ids">记录ID字符串，多个ID串用逗号分隔</param>
        /// <returns>整数ID列表</returns>
        private static string IdList(string ids)
        {
            // Null is rejected before Split is called, so callers get ArgumentNullException naming
            // ids.
            if (ids == null)
                throw new ArgumentNullException("ids");

            // An empty string splits into one empty part, and a trailing comma adds an empty part,
            // so both cases fail the parse below and throw.
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                long value;
                // Each part is trimmed and parsed as a long using the invariant culture. A leading
                // sign is allowed, so "-1" passes. "1.5", "1e3" or a value beyond the range of
                // long throws ArgumentException before any SQL is built.
                if (!long.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                    throw new ArgumentException("ID list must contain integers separated by commas.", "ids");
                // Rewriting each part from the parsed number normalises it: " 3, 07 ,12" becomes
                // "3,7,12". Only digits, a minus sign and commas reach the SQL text.
                parts[i] = value.ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }
    }
}
