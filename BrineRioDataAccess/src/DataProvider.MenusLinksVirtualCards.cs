/*
 * Data-access methods of DataProvider for user messages, front-end menu categories and menus,
 * links, email content, virtual cards, online tools, a static-HTML work table, and product and
 * article id lookups. Each method builds its SQL text by joining its arguments into the statement,
 * passing many text values through utils.CheckStr first. It then hands the text to DbHelper and
 * returns the DataTable, string or int that DbHelper gives back. Optional filters start from WHERE
 * 1=1, and an empty string, -1, or a fixed code such as "0" or "2" leaves a filter out. The
 * virtual-card writes keep Web_Product.[Storage] tied to the card rows, and the web_html methods
 * read rows and flag them through an isover column.
 */
using System;
using System.Collections.Generic;
using BrineRio.Data;
using BrineRio.Entity;
using System.Data;
using System.Data.SqlClient;
using BrineRio.Common;

namespace BrineRio.Data.Access
{
    public partial class DataProvider: IDataProvider
    {


 
        #region 插入用户留言
        public int InsertUserMsg(UserMsg info)
        {
              // Builds one INSERT for the four text columns, each passed through utils.CheckStr
              // and wrapped in single quotes. Columns not listed, such as IsSendBack and date,
              // take whatever value the table supplies. The int returned is
              // DbHelper.ExecuteNonQuery's result.
              string sql = "INSERT INTO Web_UserMsg (SendName, [MsgTo], [Title], [Content] ) VALUES ('" +
                            utils.CheckStr(info.SendName) + "','" +
                            utils.CheckStr(info.MsgTo) + "','" +
                            utils.CheckStr(info.Title) + "','" +
                            utils.CheckStr(info.Content) + "')";
            
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 根据等级插入用户留言
        public int InsertUserMsgByLevel(string level, UserMsg info)
        {
            // Writes the same four columns from info as InsertUserMsg, so the row it produces
            // matches that method's row.
            string sql = "INSERT INTO Web_UserMsg (SendName, [MsgTo], [Title], [Content] ) VALUES ('" +
                          utils.CheckStr(info.SendName) + "','" +
                          utils.CheckStr(info.MsgTo) + "','" +
                          utils.CheckStr(info.Title) + "','" +
                          utils.CheckStr(info.Content) + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 更改回复状态
        public int UpdateMsgIsSendBack(string id)
        {

            // Marks one message as answered by setting IsSendBack to 1. The id text forms the
            // WHERE clause directly, so it must be a numeric id; an id that matches no row leaves
            // the table unchanged.
            string sql = "UPDATE Web_UserMsg SET IsSendBack = 1 WHERE [id] = " + id + "";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 删除用户留言
        public int DeleteUserMsg(string ids)
        {
            // ids is a comma list such as "3,7" that ToSqlIntegerList turns into the IN list, so
            // several messages are removed by one DELETE.
            string sql = "DELETE FROM Web_UserMsg WHERE [id] IN (" + ToSqlIntegerList(ids) + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 读取用户留言（全部）
        public DataTable GetUserMsgAll()
        {
            // Newest first: ORDER BY [id] DESC puts the highest id at the top of the table.
            string sql = "SELECT * FROM Web_UserMsg ORDER BY [id] DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 根据id返回用户留言
        public DataTable GetUserMsgById(string id)
        {
            string sql = "SELECT * FROM Web_UserMsg WHERE [id] =" + ToSqlInteger(id);
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 搜索取得用户留言
        public DataTable GetUserMsgSearch(string SendName, string MsgTo, string StartDate, string EndDate, string IsSendBack, string Title)
        {
            // WHERE 1=1 lets each optional filter below be appended with a leading AND, whichever
            // of them are present. An empty string for a parameter leaves its filter out.
            string sql = "SELECT * FROM Web_UserMsg WHERE 1=1";
            if (SendName != "")
                sql += " AND SendName LIKE '%" + utils.CheckStr(SendName) + "%'";
            if (MsgTo != "")
                sql += " AND [MsgTo] LIKE '%" + utils.CheckStr(MsgTo) + "%'";
            if (Title != "")
                sql += " AND [Title] LIKE '%" + utils.CheckStr(Title) + "%'";
            // IsSendBack is compared as a quoted value, so it is used the same way as the text
            // filters above it.
            if (IsSendBack != "")
                sql += " AND IsSendBack = '" + utils.CheckStr(IsSendBack) + "'";
            // DATEDIFF('d', date, StartDate) is StartDate minus the row's date in days, so <= 0
            // keeps rows on or after StartDate. A row two days after StartDate gives -2 and stays.
            if (StartDate != "")
                sql += " AND DATEDIFF('d',date,'" + utils.CheckStr(StartDate) + "') <= 0";
            // With EndDate the difference must be >= 0, which keeps rows on or before EndDate;
            // together the two filters give a day range that includes both ends.
            if (EndDate != "")
                sql += " AND DATEDIFF('d',date,'" + utils.CheckStr(EndDate) + "') >= 0";
            sql += " ORDER BY [id] DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        //***前台菜单分类操作开始***

        #region 前台菜单分类-获得全部
        /// <summary>
        /// 前台菜单分类-获得全部
        /// </summary>
        public DataTable GetMenuCategoryAll()
        {
            string strSql = "";
            strSql += "SELECT * FROM Web_MenuCategory ORDER BY [ID] DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 前台菜单分类-查询
        /// <summary>
        /// 前台菜单分类-查询
        /// </summary>
        public DataTable GetMenuCategorySearch(long id, string strName, int IsDel)
        {
            string strSql = "";
            strSql += "SELECT * FROM Web_MenuCategory WHERE 1=1 ";
            // -1 is the no-filter value for id and IsDel. Any other value, including 0, becomes an
            // equality test.
            if (id != -1)
            {
                strSql = strSql + " AND [ID] = " + id + " ";
            }
            // strName must not be null because its Length is read. An empty name skips the filter.
            // Unlike GetMenuSearch, the name is matched exactly, not with LIKE.
            if (strName.Length > 0)
            {
                strSql = strSql + " AND [Name] = '" + utils.CheckStr(strName) + "' ";
            }
            if (IsDel != -1)
            {
                strSql = strSql + " AND IsDel = " + IsDel + " ";
            }
            strSql += " ORDER BY [ID] DESC ";
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 前台菜单分类-插入
        /// <summary>
        /// 前台菜单分类-插入
        /// </summary>
        public int InsertMenuCategory(MenuCategory src)
        {
            string strSql = "";
            // IsDel is written unquoted as a number, while Name, Code and Remark go inside quotes
            // after utils.CheckStr.
            strSql += "INSERT INTO Web_MenuCategory("
                      + "[Name], [Code], [Remark], IsDel "
                      + ") VALUES ( '"
                      + utils.CheckStr(src.Name) + "',  '"
                      + utils.CheckStr(src.Code) + "',  '"
                      + utils.CheckStr(src.Remark) + "',  "
                      + src.IsDel + " )";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 前台菜单分类-删除
        /// <summary>
        /// 前台菜单分类-删除
        /// </summary>
        public int DeleteMenuCategory(string ids)
        {
            List<string> lstSql = new List<string>();
            // Only rows whose IsDel is 1 are removed, so a category must already carry that flag
            // (UpdateMenuCategory writes IsDel) before this deletes it. ids is a comma list placed
            // into IN after utils.CheckStr.
            lstSql.Add("DELETE FROM Web_MenuCategory WHERE [id] IN (" + utils.CheckStr(ids)
                + ") AND IsDel = 1");
            // Success is reported as -1, and any exception from ExcuteTransactionSql is caught and
            // reported as 0. The number of rows deleted is not returned.
            try
            {
                DbHelper.ExcuteTransactionSql(lstSql);
                return -1;
            }
            catch
            {
                return 0;
            }
        }
        #endregion

        #region 前台菜单分类-更新
        /// <summary>
        /// 前台菜单分类-更新
        /// </summary>
        public int UpdateMenuCategory(string ids, MenuCategory src)
        {
            string strSql = "";
            // Overwrites all four columns of the row whose id equals ids, so src must carry every
            // field, not only the changed ones.
            strSql += "UPDATE Web_MenuCategory SET " +
                      "       [Name]     = '"
                      + utils.CheckStr(src.Name) + "'," +
                      "       [Code]     = '"
                      + utils.CheckStr(src.Code) + "'," +
                      "       [Remark]   = '"
                      + utils.CheckStr(src.Remark) + "'," +
                      "       IsDel    =  " + src.IsDel + " " +
                      " WHERE [id] = " + utils.CheckStr(ids);
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        //***前台菜单分类操作结束***


        //***前台菜单操作开始***

        #region  前台菜单-获得全部
        /// <summary>
        /// 前台菜单-获得全部
        /// </summary>
        public DataTable GetMenuAll()
        {
            string strSql = "";
            // The LEFT JOIN on MenuCategoryCode = Code keeps menus whose category code has no
            // match; for those menus CategroyName is null. CategroyName is the column name readers
            // of this table get.
            strSql += "SELECT A.*, B.Name As CategroyName " +
                      "  FROM Web_Menu A LEFT JOIN Web_MenuCategory B " +
                      "    ON A.MenuCategoryCode = B.Code " +
                      " ORDER BY A.ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 前台菜单-查询
        /// <summary>
        /// 前台菜单-查询
        /// </summary>
        public DataTable GetMenuSearch(long id, string strName, int IsDel)
        {
            string strSql = "";
            strSql += "SELECT A.*, B.Name As CategroyName " +
                      "  FROM Web_Menu A LEFT JOIN Web_MenuCategory B " +
                      "    ON A.MenuCategoryCode = B.Code " +
                      " WHERE 1=1 ";
            if (id != -1)
            {
                strSql = strSql + " AND A.ID = " + id + " ";
            }
            if (strName.Length > 0)
            {
                // The -1 sentinels work as in the category search, but the name is a LIKE '%...%'
                // substring match, so "ab" finds "xaby".
                strSql = strSql + " AND A.Name LIKE '%" + utils.CheckStr(strName) + "%' ";
            }
            if (IsDel != -1)
            {
                strSql = strSql + " AND A.IsDel = " + IsDel + " ";
            }
            strSql += " ORDER BY A.ID DESC ";

            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 前台菜单-查询
        /// <summary>
        /// 前台菜单-查询
        /// </summary>
        public DataTable GetMenuSearch(long id, string strName, string strCategoryCode, int IsDel)
        {
            string strSql = "";
            strSql += "SELECT A.*, B.Name As CategroyName " +
                      "  FROM Web_Menu A LEFT JOIN Web_MenuCategory B " +
                      "    ON A.MenuCategoryCode = B.Code " +
                      " WHERE 1=1 ";
            if (id != -1)
            {
                strSql = strSql + " AND A.ID = " + id + " ";
            }
            if (strName.Length > 0)
            {
                strSql = strSql + " AND A.Name LIKE '%" + utils.CheckStr(strName) + "%' ";
            }
            if (strCategoryCode.Length > 0)
            {
                // This filters on B.Code, the joined category. When a category code is given, a
                // menu whose MenuCategoryCode has no matching category drops out, because its
                // B.Code is null.
                strSql = strSql + " AND B.Code = '" + utils.CheckStr(strCategoryCode) + "' ";
            }
            if (IsDel != -1)
	        {
                strSql = strSql + " AND A.IsDel = " + IsDel + " ";
            }
            strSql += " ORDER BY A.ID DESC ";
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 前台菜单-根据多个code查询
        /// <summary>
        /// 前台菜单-根据多个code查询
        /// </summary>
        public DataTable GetMenuSearch(string strCode)
        {
            string strSql = "";
            strSql += "SELECT A.*, B.Name As CategroyName " +
                      "  FROM Web_Menu A LEFT JOIN Web_MenuCategory B " +
                      "    ON A.MenuCategoryCode = B.Code " +
                      " WHERE 1=1 ";
            // strCode is a comma list of category codes, and each piece is quoted separately, so
            // "top,foot" yields IN ('top','foot'). An empty strCode skips the filter and returns
            // every menu.
            if (strCode.Length > 0)
            {
                string strSqlIN = "";
                foreach (string tmp in strCode.Split(','))
                {
                    // A comma goes in before every piece except the first, which is recognised by
                    // strSqlIN still being empty.
                    if (strSqlIN != "") strSqlIN += ",";
                    strSqlIN = strSqlIN + "'" +utils.CheckStr(tmp) + "'";
                }
                strSql = strSql + " AND A.MenuCategoryCode IN (" + strSqlIN + ") ";
            }

            strSql += " ORDER BY A.ID DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 前台菜单-插入
        /// <summary>
        /// 前台菜单-插入
        /// </summary>
        public int InsertMenu(Menu src)
        {
            string strSql = "";
            // OrderID and IsDel go in unquoted as numbers; the three text fields pass through
            // utils.CheckStr.
            strSql += "INSERT INTO Web_Menu(" +
                      "Name, Code, OrderID, MenuCategoryCode, IsDel " +
                      ") VALUES ( '" +
                      utils.CheckStr(src.Name) + "',  '" +
                      utils.CheckStr(src.Code) + "',   " +
                      src.OrderID + ",  '" +
                      utils.CheckStr(src.MenuCategoryCode) + "',   " +
                      src.IsDel + " )";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 前台菜单-删除
        /// <summary>
        /// 前台菜单-删除
        /// </summary>
        public int DeleteMenu(string ids)
        {
            List<string> lstSql = new List<string>();
            // Follows DeleteMenuCategory: only IsDel = 1 rows are removed, and the result is -1 on
            // success or 0 when the transaction throws.
            lstSql.Add("DELETE FROM Web_Menu WHERE id IN (" + utils.CheckStr(ids) + ") AND IsDel = 1");
            try
            {
                DbHelper.ExcuteTransactionSql(lstSql);
                return -1;
            }
            catch
            {
                return 0;
            }
        }
        #endregion

        #region 前台菜单-更新
        /// <summary>
        /// 前台菜单-更新
        /// </summary>
        public int UpdateMenu(string ids, Menu src)
        {
            string strSql = "";
            // Every column is overwritten from src. The ids text forms the WHERE value directly,
            // so it must be a single numeric id.
            strSql += "UPDATE Web_Menu SET " +
                      "       [Name]             = '" + utils.CheckStr(src.Name) + "'," +
                      "       [Code]             = '" + utils.CheckStr(src.Code) + "'," +
                      "       [OrderID]          =  " + src.OrderID +
                      "," +
                      "       MenuCategoryCode = '" + utils.CheckStr(src.MenuCategoryCode) + "'," +
                      "       IsDel            =  " + src.IsDel + " " +
                      "  WHERE id = " + ids;
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 前台菜单-根据Code查询Name
        /// <summary>
        /// 前台菜单-根据Code查询Name
        /// </summary>
        public string GetMenuNameByCode(string categorycode, string code)
        {
            // Both the category code and the menu code must match, so the same menu code is told
            // apart by its category.
            string strSql = "SELECT [name] FROM Web_Menu WHERE MenuCategoryCode='" + utils.CheckStr(categorycode) + "' AND [code]='" + utils.CheckStr(code) + "'";
            return DbHelper.ExecuteString(strSql);
        }
        #endregion

        //***前台菜单操作结束***

        //***友情链接操作开始***
        /// <summary>
        /// 友情链接-取得全部
        /// </summary>
        public DataTable GetLink()
        {
            // Links are ordered by OrderID, largest first; GetLinkMaxOrderId takes the maximum of
            // this same column.
            string strsql = "SELECT * FROM Web_Link  ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 友情链接-通过名称，类型搜索
        /// </summary>
        public DataTable GetLinkSearch(string txtName, string ddlLinkTypeId)
        {
            string strsql = "SELECT * FROM web_Link  WHERE 1=1 ";
            if (txtName != "")
            {
                strsql += " AND [name] LIKE '%" + utils.CheckStr(txtName) + "%'";
            }
            // "2" stands for all link types. Any other ddlLinkTypeId is appended unquoted as a
            // Type filter; the home-page queries below read Type 1 and Type 0.
            if (ddlLinkTypeId != "2")
            {
                strsql += " AND [Type]=" + ddlLinkTypeId;
            }
            strsql += " ORDER BY OrderID desc ";
            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 友情链接-通过id完全搜索
        /// </summary>
        public DataTable GetLinkById(string id)
        {
            string strsql = "SELECT * from Web_Link WHERE id=" + id;
            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 友情链接-添加
        /// </summary>
        public int InsertLink(Link info)
        {
            // Every value, including the numeric Type, ImgType and OrderID, is written inside
            // single quotes. Only the free-text fields pass through utils.CheckStr.
            string strsql = "INSERT INTO Web_Link([Name], [Type], [Href], ImgType, [Src],Description,[Remark],OrderID) VALUES ('"
                               + utils.CheckStr(info.Name) + "','"
                               + info.Type + "','"
                               + utils.CheckStr(info.Href) + "','"
                               + info.ImgType + "','"
                               + utils.CheckStr(info.Src) + "','"
                               + utils.CheckStr(info.Description) + "','"
                               + utils.CheckStr(info.Remark) + "','"
                               + info.OrderID + "')";

            return DbHelper.ExecuteNonQuery(strsql);
        }

        /// <summary>
        /// 友情链接-修改
        /// </summary>
        public int EditLink(Link info, string id)
        {
            // Overwrites all eight link columns of the row whose id equals the id argument, with
            // the same quoting as InsertLink.
            string strsql = "UPDATE Web_Link SET [Name] = '" + utils.CheckStr(info.Name) + "', [Type] = '" + info.Type +
                            "',[Href] = '" + utils.CheckStr(info.Href) + "', ImgType = '" + info.ImgType + "',[Src] = '" + utils.CheckStr(info.Src) +
                            "',Description = '" + utils.CheckStr(info.Description) + "',[Remark] = '" + utils.CheckStr(info.Remark) + "',OrderID = '" +
                            info.OrderID + "' WHERE [id] = " + id;

            return DbHelper.ExecuteNonQuery(strsql);
        }

        /// <summary>
        /// 友情链接-批量删除
        /// </summary>
        public int DeleteLink(string ids)
        {
            // ids is a comma list such as "4,9" placed into IN, so all the listed links are
            // removed by one statement.
            string strSql = "DELETE from web_Link WHERE id in(" + ids + ")";

            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 友情链接-获得最大顺序
        /// </summary>
        public DataTable GetLinkMaxOrderId()
        {
            // When Web_Link is empty, MAX(OrderID) is null and IIF(ISNULL(...)) returns 0 instead;
            // with OrderIDs 3 and 8 it returns 8. The one-row result has a single column named
            // orderid.
            string strsql = "SELECT IIF(ISNULL(MAX(OrderID)),0,MAX(OrderID)) AS orderid FROM Web_Link";
            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 友情链接-首页调用-图片
        /// </summary>
        /// <param name="FieldList">需要返回的列表名，列表名与列表名直接用$连接 。例如："$$$$$"</param>
        public DataTable GetIndeximglinksearch(string FieldList)
        {
            // FieldList names columns separated by $, and each $ becomes a comma: "Name$Src$Href"
            // selects Name,Src,Href. Only Type 1 rows are read here.
            FieldList = FieldList.Replace("$", ",");
            string strsql = "SELECT " + FieldList + " from Web_Link WHERE [Type] = 1 ORDER BY OrderID DESC";

            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 友情链接-首页调用-文字
        /// </summary>
        /// <param name="FieldList">需要返回的列表名，列表名与列表名直接用$连接 。例如："$$$$$"</param>
        public DataTable GetIndexwordlinksearch(string FieldList)
        {
            // Uses the same $-to-comma conversion as the image variant, but selects Type 0 rows.
            FieldList = FieldList.Replace("$", ",");
            string strsql = "SELECT " + FieldList + " from Web_Link WHERE [Type] = 0 ORDER BY OrderID DESC";

            return DbHelper.ExecuteDataTable(strsql);
        }

        //***友情链接操作结束***
        //**邮件管理开始**
        #region EmailContent
        /// <summary>
        /// 邮件内容-取得全部
        /// </summary>
        public DataTable GetEmailContent()
        {
            // The LEFT JOIN keeps content with no matching category. For those rows IIF turns the
            // null name into the literal text 'ISNULL', so Categoryname is never null.
            string strsql = "SELECT p.*,IIF(ISNULL(c.[name]),'ISNULL',c.[name]) AS Categoryname " +
                            "FROM Web_EmailContent p LEFT JOIN Web_EmailCategory c ON c.[id]=p.EmailCategoryID ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(strsql);
        }
        /// <summary>
        /// 邮件内容-搜索内容
        /// </summary>
        public DataTable GetEmailContentSearch(string txttitle, string ddlcategoryid)
        {
            string strsql = "SELECT p.*,IIF(ISNULL(c.[name]),'ISNULL',c.[name]) AS Categoryname " +
                            " FROM web_EmailContent p LEFT JOIN Web_EmailCategory c ON c.[id]=p.EmailCategoryID  WHERE 1=1 ";
            if (txttitle != "")
            {
                strsql += " AND p.[Title] like '%" + utils.CheckStr(txttitle) + "%'";
            }
            // "0" stands for all categories; any other category id goes through ToSqlInteger
            // before it is compared.
            if (ddlcategoryid != "0")
            {
                strsql += " AND p.EmailCategoryid=" + ToSqlInteger(ddlcategoryid);
            }
            strsql += " ORDER BY p.id desc ";
            return DbHelper.ExecuteDataTable(strsql);
        }
        /// <summary>
        /// 邮件内容-通过id搜索
        /// </summary>
        public DataTable GetEmailContentById(string id)
        {
            string strsql = "SELECT * FROM Web_EmailContent WHERE id=" + id;
            return DbHelper.ExecuteDataTable(strsql);
        }
        /// <summary>
        /// 邮件内容-添加
        /// </summary>
        public int InsertEmailContent(EmailContent info)
        {
            // EmailCategoryID and IsAct are written inside quotes like the text fields; only the
            // text fields pass through utils.CheckStr.
            string strsql = "INSERT INTO Web_EmailContent([Title], Description, [Content],EmailCategoryID,IsAct) VALUES ('"
                               + utils.CheckStr(info.Title) + "','"
                               + utils.CheckStr(info.Description) + "','"
                               + utils.CheckStr(info.Content) + "','"
                               + info.EmailCategoryID + "','"                              
                               + info.IsAct + "')";

            return DbHelper.ExecuteNonQuery(strsql);
        }
        /// <summary>
        /// 邮件内容-修改
        /// </summary>
        public int EditEmailContent(EmailContent info, string id)
        {
            // Rewrites Title, Content, Description, IsAct and EmailCategoryID of the row whose id
            // equals the id argument.
            string strsql = "UPDATE Web_EmailContent SET [Title] = '" + utils.CheckStr(info.Title) 
                            + "', [Content] = '" + utils.CheckStr(info.Content)
                            + "', Description = '" + utils.CheckStr(info.Description) +
                            "',IsAct = '" + info.IsAct  +
                            "',EmailCategoryID = '" + info.EmailCategoryID  +
                            "' WHERE id = " + id;

            return DbHelper.ExecuteNonQuery(strsql);
        }
        /// <summary>
        /// 邮件内容-批量删除
        /// </summary>
        public int DeleteEmailContent(string ids)
        {
            string strSql = "DELETE FROM web_EmailContent WHERE [id] IN(" + ids + ")";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion
        //**邮件管理结束**

        //**虚拟卡管理开始**
        /// <summary>
        /// 虚拟卡-取得全部
        /// </summary>
        public DataTable GetVirtualCard(string productid)
        {
            // An empty productid lists the cards of every product; otherwise productid is appended
            // unquoted as a numeric filter. The LEFT JOIN keeps cards whose product row is
            // missing, giving them an empty productname and a null isvirtual.
            string strSql = "SELECT p.*,IIF(ISNULL(c.[name]),'',c.[name]) AS productname, c.isvirtual FROM Web_VirtualCard p " +
                            "LEFT JOIN web_product c ON c.[id]=p.productid WHERE 1=1 ";
            if (productid != "")
            {
                strSql += " AND p.productid=" + productid;
            }
            strSql += " ORDER BY p.id DESC";  
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 虚拟卡-取得某产品未售出的数据集
        /// </summary>
        public DataTable GetVirtualCardUnSold(string productid)
        {
            string strSql = "SELECT p.*,IIF(ISNULL(c.[name]),'',c.[name]) AS productname, c.isvirtual FROM Web_VirtualCard p " +
                            "LEFT JOIN web_product c ON c.[id]=p.productid WHERE 1=1 AND p.IsSold = 0";
            // productid is required here: unlike GetVirtualCard, nothing checks it for emptiness
            // before the filter is appended. Only cards with IsSold = 0 are returned.
            strSql += " AND p.productid=" + productid;
            strSql += " ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 虚拟卡-通过id返回数据
        /// </summary>
        public DataTable GetVirtualCardById(string id)
        {
            string strSql = "SELECT * FROM Web_VirtualCard WHERE id=" + id;

            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 虚拟卡-添加
        /// </summary>
        public int InsertVirtualCard(VirtualCard info)
        {
            int c = 0;
            // Every value, including ProductID and IsSold, is written inside single quotes.
            string sql = "INSERT INTO web_virtualcard(ProductID,[Number],[Password],IsSold,PrivateKey,[Date]) VALUES('" + info.ProductID + "','" + info.Number + "','" + info.Password + "','" +
                        info.IsSold + "','" + info.PrivateKey + "','" + info.Date + "') ";

            c= DbHelper.ExecuteNonQuery(sql);
            // The product's Storage is raised by one only when the insert reports a result above
            // zero. The method then returns the second UPDATE's result, or 0 when the insert
            // reported none.
            if (c > 0)
            {
                sql = "UPDATE Web_Product SET [Storage]=[Storage] + 1 WHERE [id]=" + info.ProductID;
                return DbHelper.ExecuteNonQuery(sql);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 虚拟卡-修改操作
        /// </summary>
        public int EditVirtualCard(VirtualCard info, string id)
        {
            int i = 0;

            // Rewrites ProductID, Number, Password and PrivateKey. The sale fields are left
            // untouched here; UpdateVirtualCardStatus sets them.
            string strSql = "UPDATE Web_VirtualCard SET ProductID='" + info.ProductID + "',[Number]='" + info.Number + "',[Password]='" +
                        info.Password + "',PrivateKey='" + info.PrivateKey + "' WHERE id=" + id + " ";

            i=DbHelper.ExecuteNonQuery(strSql);
            if (i > 0)
            {
                // ProductID can move a card to another product, so adjusting one product's count
                // would not be enough. Storage is recomputed for every IsVirtual = 1 product as
                // its number of unsold cards; a product with 5 cards, 2 of them sold, gets Storage
                // 3.
                strSql = "UPDATE	Web_Product SET	[Storage] = (SELECT COUNT(*) FROM	Web_VirtualCard	WHERE ProductID = Web_Product.[ID] AND IsSold=0) WHERE IsVirtual = 1";
                return DbHelper.ExecuteNonQuery(strSql);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 虚拟卡-批量删除操作
        /// </summary>
        public int DeleteVirtualCard(string ids)
        {
            int c = 0;

            // Only unsold cards (issold=0) are removed, and sold ids in the list stay in place. If
            // none of the listed cards is unsold, nothing is deleted and 0 is returned.
            string strSql = "DELETE FROM web_virtualcard WHERE [ID] IN(" + ids + ") AND issold=0 ";

            c= DbHelper.ExecuteNonQuery(strSql);

            if (c > 0)
            {
                // After any deletion, Storage is rebuilt for every virtual product from the count
                // of its unsold cards, the same recount EditVirtualCard uses.
                strSql = "UPDATE	Web_Product SET	[Storage] = (SELECT COUNT(*) FROM	Web_VirtualCard	WHERE ProductID = Web_Product.ID AND IsSold=0) WHERE IsVirtual = 1";

                return DbHelper.ExecuteNonQuery(strSql);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 虚拟卡-搜索
        /// </summary>
        public DataTable GetVirtualCardSearch(string cardnum, string ordernum, string productname)
        {
            string strSql = "SELECT p.*,IIF(ISNULL(c.[name]),'',c.[name]) AS productname " +
                            "FROM Web_VirtualCard p LEFT JOIN web_product c ON c.id=p.productid WHERE 1=1 ";
            // ordernum and productname are optional substring filters. productname is matched
            // against Web_Product names through a subquery that yields product ids.
            if (ordernum != "")
            {
                strSql += " AND p.OrderNumber LIKE '%" + ordernum + "%'";
            }
            if (productname != "")
            {
                strSql += " AND p.productid IN(SELECT id FROM Web_Product WHERE [Name] LIKE '%" + productname + "%')";
            }
            strSql += " ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 虚拟卡-更改状态
        /// </summary>
        public int UpdateVirtualCardStatus(VirtualCard info)
        {

            // Records a sale by setting OrderNumber, SoldDate and IsSold on the card whose id is
            // info.ID.
            string strSql = "UPDATE Web_VirtualCard SET [OrderNumber]='" + info.OrderNumber + "',SoldDate='" +
                            info.SoldDate + "',IsSold='" + info.IsSold + "' WHERE id=" + info.ID;
            return DbHelper.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 虚拟卡-通过ID返回数据集用于发送邮件
        /// </summary>
        public DataTable GetVirtualByIDForMail(string id)
        {
            // The card is joined to its order through OrderNumber = Web_Order.[number] and to its
            // product through id. Both joins are LEFT, so a card with no matching order still
            // returns one row, with null BuyDate, Email and TrueName.
            string strSql = "SELECT p.*,c.[date] AS BuyDate,e.[Name] AS ProductName,c.sendemail AS [Email],c.sendname AS TrueName " +
                            "FROM Web_VirtualCard p LEFT JOIN Web_Order c " +
                            "   ON p.ordernumber = c.[number] " +
                            "  LEFT JOIN Web_Product e " +
                            "   ON p.productid=e.[id] " +
                            "WHERE p.id=" + id;

            return DbHelper.ExecuteDataTable(strSql);
        }

        //**虚拟卡管理结束**

        //**在线工具开始**

        /// <summary>
        /// 在线工具-返回全部数据集
        /// </summary>
        public DataTable GetOnlineTool()
        {
            // ToolType holds a Web_Menu code, and the tool's display name comes from that menu
            // row. A tool with no matching menu shows '0' as ToolName.
            string strsql = "SELECT p.*,IIF(ISNULL(c.[name]),'0',c.[name]) AS ToolName FROM Web_OnlineTool p LEFT JOIN Web_Menu c ON c.[Code]=p.ToolType  ORDER BY p.OrderID DESC";

            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 在线工具-为前台提供返回全部数据集
        /// </summary>
        public DataTable GetIndexonlinetool()
        {
            // Front-end variant: only IsAct = 1 tools are returned, and an unmatched ToolType
            // gives an empty ToolName instead of '0'.
            string strsql = "SELECT p.*,IIF(ISNULL(c.[name]),'',c.[name]) AS ToolName FROM Web_OnlineTool p LEFT JOIN Web_Menu c ON c.[Code]=p.ToolType WHERE p.IsAct = 1 ORDER BY p.OrderID DESC";

            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 在线工具-通过id返回数据集
        /// </summary>
        public DataTable GetOnlineToolById(string id)
        {
            string strsql = "SELECT * FROM Web_OnlineTool WHERE [id]=" + id;
            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 在线工具-添加
        /// </summary>
        public int InsertOnlineTool(OnlineTool info)
        {
            // All five values are written inside single quotes.
            string strsql = "INSERT INTO Web_OnlineTool([Name], ToolNumber, ToolType, IsAct, OrderID) VALUES ('"
                               + info.Name + "','"
                               + info.ToolNumber + "','"
                               + info.ToolType + "','"
                               + info.IsAct + "','"
                               + info.OrderID + "')";

            return DbHelper.ExecuteNonQuery(strsql);
        }

        /// <summary>
        /// 在线工具-修改
        /// </summary>
        public int EditOnlineTool(OnlineTool info, string id)
        {
            string strsql = "UPDATE Web_OnlineTool SET [Name] = '" + info.Name + "', ToolNumber = '" + info.ToolNumber +
                            "',ToolType = '" + info.ToolType + "', IsAct = '" + info.IsAct + "',OrderID = '" +
                            info.OrderID + "' WHERE [id] = " + id;

            return DbHelper.ExecuteNonQuery(strsql);
        }

        /// <summary>
        /// 在线工具-批量删除
        /// </summary>
        public int DeleteOnlineTool(string ids)
        {
            string strsql = "DELETE FROM Web_OnlineTool WHERE [id] in(" + ids + ")";

            return DbHelper.ExecuteNonQuery(strsql);
        }

        /// <summary>
        /// 在线工具-获得最大顺序
        /// </summary>
        public string GetOnlineToolMaxOrderId()
        {
            // Returns the largest OrderID as a string through ExecuteString. An empty table gives
            // 0, because IIF replaces the null MAX.
            string strSql = "SELECT IIF(ISNULL(MAX(OrderID)),0,MAX(OrderID))  AS orderid FROM Web_OnlineTool";

            return DbHelper.ExecuteString(strSql);
        }

        /// <summary>
        /// 在线工具-首页调用
        /// </summary>
        /// <param name="FieldList">需要返回的列表名，列表名与列表名直接用$连接 。例如："$$$$$"</param>
        public DataTable GetIndexonlinesearch(string FieldList)
        {
            // $ separates column names as in the link methods. Every tool is returned, active or
            // not, largest OrderID first.
            FieldList = FieldList.Replace("$", ",");
            string strsql = "SELECT " + FieldList + " FROM Web_OnlineTool ORDER BY OrderID DESC";

            return DbHelper.ExecuteDataTable(strsql);
        }

        //**在线工具结束**
        //生产静态html开始
        #region
        /// <summary>
        /// 返回全部数据
        /// </summary>
        public DataTable gethtml()
        {
            // web_html works as a list of pending work: rows with isover = 0 are pending, and
            // UpdateHtml sets them to 1.
            return DbHelper.ExecuteDataTable("SELECT * FROM web_html ORDER BY id DESC");
        }

        /// <summary>
        /// 返回未处理的数据
        /// </summary>
        public DataTable gethtmlover()
        { 
            // Returns pending rows whose Name is null, the same set that gethtmlcount counts.
            return DbHelper.ExecuteDataTable("SELECT * FROM web_html WHERE isover = 0 AND [Name] IS NULL ORDER BY id DESC");
        }
        /// <summary>
        /// 通过名称返回未处理的数据
        /// </summary>
        public DataTable gethtmloverByName(string name)
        {
            // Returns pending rows of one Name; name is placed inside quotes.
            return DbHelper.ExecuteDataTable("SELECT * FROM web_html WHERE isover = 0 AND [Name] = '" + name + "' ORDER BY id DESC");
        }

        /// <summary>
        /// 生成更新后的HTML索引
        /// </summary>
        /// <param name="name">类型</param>
        /// <param name="dataid">数据ID</param>
        /// <param name="pageid">扩展参数</param>
        public int InsertNewHtml(string name, string dataid, string pageid)
        {
            // Adds an entry keyed by Name (the page type), DataID and PageID. isover is not
            // written, so the gethtml queries see whatever value the table gives it.
            string strsql = "INSERT INTO web_html ([Name], DataID, PageID) VALUES ('"
                                    + name +
                                    "','" + dataid +
                                    "','" + pageid + "')";
            return DbHelper.ExecuteNonQuery(strsql);
        }

        /// <summary>
        /// 生成更新后的HTML索引
        /// </summary>
        public int InsertNewHtmlXml(string page, string url)
        {
            string strsql = "INSERT INTO web_html (url, html) VALUES ('"
                                    + page +
                                    "','" + url + "')";
            return DbHelper.ExecuteNonQuery(strsql);
        }

        public int UpdateHtml(string id)
        {
            // Marks one row done by setting isover = 1, so the pending queries stop returning it.
            string strsql = "UPDATE web_html SET isover = 1 WHERE [id] =" + id;
            return DbHelper.ExecuteNonQuery(strsql);
        }

        public int gethtmlcount()
        {
            string strsql = "SELECT COUNT(*) FROM web_html WHERE isover = 0 AND [Name] IS NULL";
            // COUNT(*) always yields exactly one row, so Rows[0][0] exists; its text is parsed
            // back to an int.
            return int.Parse(DbHelper.ExecuteDataTable(strsql).Rows[0][0].ToString());
        }

        public int deletehtml()
        {
            // No WHERE clause: pending and finished rows are cleared alike.
            string strsql = "DELETE FROM web_html";
            return DbHelper.ExecuteNonQuery(strsql);
        }

        /// <summary>
        /// 处理更新HTML数据的更新问题
        /// </summary>
        public DataTable GetHtmlByID(string id, string isover)
        {
            // The id argument is compared with the Name column, not with the id column. isover is
            // placed unquoted, so it must be a number string.
            string strsql = "SELECT * FROM web_html WHERE isover = "+isover+" AND [Name] = '" + id +"' ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(strsql);
        }

        public int DeleteHtmlByID(string id)
        {
            // Deletes every row whose Name equals id, whatever its isover value.
            string strsql = "DELETE FROM web_html WHERE [Name] = '" + id + "'";
            return DbHelper.ExecuteNonQuery(strsql);
        }

        public int GetHtmlPubCount()
        {
            string strsql = "SELECT COUNT(*) FROM web_html";
            return int.Parse(DbHelper.ExecuteDataTable(strsql).Rows[0][0].ToString());
        }

        public int GetPublicCount(string isover)
        {
            // Counts rows with the given isover regardless of Name, unlike gethtmlcount, which
            // also requires Name IS NULL.
            string strsql = "SELECT COUNT(*) FROM web_html WHERE isover = " + isover + " ";
            return int.Parse(DbHelper.ExecuteDataTable(strsql).Rows[0][0].ToString());
        }
        #endregion
        //生产静态html结束


        //引用function文件夹的数据操作，为减轻function文件夹页面的主方法负荷而设立的方法开始

        #region Product(产品)

        /// <summary>
        /// 取得产品根据某个值倒序排列的前多少个的产品ID
        /// </summary>
        public DataTable GetProductTopCount(string topcount)
        {
            // topcount becomes the n of TOP n, so it must be a whole-number string. The result
            // holds only the ids of the n products with the latest DATE.
            string strsql = "SELECT TOP " + topcount + " id FROM Web_Product ORDER BY DATE DESC";

            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 取得产品ID为某个范围的数值
        /// </summary>
        public DataTable GetProductIDCount(string startid, string endid)
        {
            // Both bounds include their end and each is optional: "10" and "" give ids 10 and up,
            // and two empty bounds return every product id, latest DATE first.
            string strsql = "SELECT [id] FROM Web_Product WHERE 1=1 ";
            if (startid != "")
                strsql += "AND [id]>=" + startid + " ";
            if (endid != "")
                strsql += "AND [id]<=" + endid + " ";
            strsql += " ORDER BY DATE DESC";

            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 取得产品ID根据产品所在分类
        /// </summary>
        public DataTable GetProductIDByCategoryID(string categoryid)
        {
            // The id is searched with commas on both sides, so a categoryfamily of ",1,15,"
            // matches categoryid 15 but not 5. A product also counts when the id appears the same
            // way in CategoryExtend.
            string strsql = "SELECT [id] FROM web_product  WHERE INSTR(categoryfamily,',"+ categoryid + ",')>0 OR INSTR(CategoryExtend,'," + categoryid + ",') > 0";

            return DbHelper.ExecuteDataTable(strsql);
        }


        #endregion Product

        #region Article(文章)

        /// <summary>
        /// 取得文章根据某个值倒序排列的前多少个的文章ID
        /// </summary>
        public DataTable GetArticleTopCount(string topcount)
        {
            string strsql = "SELECT TOP " + topcount + " [id] FROM Web_Article ORDER BY DATE DESC";

            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 取得文章ID为某个范围的数值
        /// </summary>
        public DataTable GetArticleIDCount(string startid, string endid)
        {
            // Uses the same optional inclusive id range as GetProductIDCount, applied to articles.
            string strsql = "SELECT [id] FROM Web_Article WHERE 1=1 ";
            if (startid != "")
                strsql += "AND [id]>=" + startid + " ";
            if (endid != "")
                strsql += "AND [id]<=" + endid + " ";
            strsql += " ORDER BY DATE DESC";

            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 取得文章ID根据文章所在分类
        /// </summary>
        public DataTable GetArticleIDByCategoryID(string categoryid)
        {
            // Uses the same comma-wrapped INSTR test as products, but checks categoryfamily only.
            string strsql = "SELECT [id] FROM web_article WHERE INSTR(categoryfamily,'," + categoryid + ",') > 0";

            return DbHelper.ExecuteDataTable(strsql);
        }

        /// <summary>
        /// 取得文章ID根据日期的范围
        /// </summary>
        public DataTable GetArticleIDByDate(string startdate, string enddate)
        {
            string strsql = "SELECT [id] FROM Web_Article  WHERE 1=1 ";
            // Uses the same day-based DATEDIFF range as GetUserMsgSearch, inclusive at both ends.
            // No ORDER BY is added, so the database decides the row order, and two empty dates
            // return every article id.
            if (startdate != "")
                strsql += "AND DATEDIFF('d',date,'" + utils.CheckStr(startdate) + "') <= 0";
            if (enddate != "")
                strsql += " AND DATEDIFF('d',date,'" + utils.CheckStr(enddate) + "') >= 0";

            return DbHelper.ExecuteDataTable(strsql);
        }


        #endregion Article
        //引用function文件夹的数据操作，为减轻function文件夹页面的主方法负荷而设立的方法结束

    }
}
