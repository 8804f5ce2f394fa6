/*
 * Provides SQL Server reads and writes for email groups, IP blacklist ranges and their users,
 * email subscriptions, product properties and per-product property values, the picture library,
 * product reviews and review replies, and thanksgiving letters. Each method builds one complete
 * T-SQL string by concatenating its arguments into the text and hands it to DbHelper. DbHelper
 * returns a DataTable, an affected-row count, or a single value as a string. Apart from DbHelper
 * the methods share no state. The review-approval methods are the only multi-statement sequences:
 * they read each review's parent id and adjust that parent's counter before flipping the approval
 * flag. The two paging queries expect pageIndex to start at 1.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

using BrineRio.Common;

using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// MsSql数据访问类
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region 电子邮件模板

        /// <summary>
        /// 获取电子邮件群组
        /// </summary>
        /// <returns>电子邮件群组一览</returns>
        public virtual DataTable GetEmailGroup()
        {
            // Returns every group with no filter, largest id first.
            string sql = "SELECT * FROM Web_EmailGroup  ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        ///获取查询后的电子邮件群组
        /// </summary>
        /// <param name="txtName"></param>
        /// <returns></returns>
        public virtual DataTable GetEmailGroupSearch(string txtName)
        {
            // The constant WHERE 1=1 lets each optional filter below be appended with a leading
            // AND, whether or not an earlier filter was added.
            string sql = "SELECT * FROM web_EmailGroup WHERE 1=1 ";
            if (txtName != "")
            {
                // Wrapping the text in % makes this a substring match, so "sale" matches "Summer
                // sale list". An empty txtName adds no filter and returns all groups.
                sql += " AND Name like '%" + txtName + "%'";
            }

            sql += " ORDER BY id desc ";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据id获取邮件分组
        /// </summary>
        /// <param name="id">邮件主键</param>
        /// <returns>邮件分组一览</returns>
        public virtual DataTable GetEmailGroupById(string id)
        {
            // The id is spliced in without quotes, so it must be numeric text such as "12" for the
            // statement to parse.
            string sql = "SELECT * FROM Web_EmailGroup WHERE id=" + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 新增电子邮件群组
        /// </summary>
        /// <param name="info">电子邮件群组信息</param>
        /// <returns>返回影响的行数</returns>
        public virtual int InsertEmailGroup(EmailGroup info)
        {
            // Both values go inside single quotes. The return value is the affected-row count from
            // DbHelper.ExecuteNonQuery, 1 for a successful insert.
            string sql = "INSERT INTO Web_EmailGroup("
                       + "Name, "
                       + "Description "
                       + ") "
                       + "VALUES ('"
                       + info.Name + "','"
                       + info.Description
                       + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 编辑指定的电子邮件群组
        /// </summary>
        /// <param name="info">电子邮件群组信息</param>
        /// <param name="id">编辑目标的的ID</param>
        /// <returns>返回影响的行数</returns>
        public virtual int EditEmailGroup(EmailGroup info, string id)
        {
            // Overwrites both Name and Description of the single row whose id matches. The id is
            // appended unquoted, as in the other id lookups.
            string sql = "UPDATE Web_EmailGroup SET "
                       + "Name = '" + info.Name + "', "
                       + "Description = '" + info.Description + "' "
                       + "WHERE id = " + id ;
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除指定的电子邮件群组
        /// </summary>
        /// <param name="ids">目标ID集合</param>
        /// <returns>返回影响的行数</returns>
        public virtual int DeleteEmailGroup(string ids)
        {
            // ids is a comma-separated list placed inside IN(...), so "3,5,9" deletes three
            // groups. Subscriptions are not touched here.
            string sql = "DELETE FROM web_EmailGroup WHERE id IN(" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion

        #region 黑名单管理

        /// <summary>
        /// 获取黑名单列表
        /// </summary>
        /// <returns>黑名单列表一览</returns>
        public virtual DataTable GetBlackIP()
        {
            // Lists all blacklist ranges, newest id first.
            string sql = "SELECT * FROM Web_BlackIP  ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取黑名单列表(查询)
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetBlackIPSearch(string UserName, string StartDate, string EndDate, string StartDate2, string EndDate2)
        {
            // Each non-empty argument adds one AND condition. With all five empty, every blacklist
            // row is returned.
            string sql = "SELECT * FROM Web_BlackIP WHERE 1=1";
            // Matches ranges through the user table: an entry qualifies if any of its
            // Web_BlackIPUser rows has a UserName containing the text.
            if (UserName != "") sql += " AND id IN(SELECT BlackIPId FROM web_BlackIPUser WHERE UserName LIKE '%" + UserName + "%')";
            // DATEDIFF(d, StartTime, StartDate) is the day count from StartTime to StartDate, so
            // <= 0 keeps rows whose StartTime falls on or after StartDate. For example, a
            // StartTime three days after StartDate gives -3 and passes.
            if (StartDate != "") sql += " AND DATEDIFF(d,StartTime,'" + StartDate + "') <= 0";
            // With >= 0 the condition keeps rows whose StartTime falls on or before EndDate. Used
            // with the line above, it forms an inclusive day range on StartTime.
            if (EndDate != "") sql += " AND DATEDIFF(d,StartTime,'" + EndDate + "') >= 0";
            // Does the same on-or-after and on-or-before check as the StartTime pair, but applies
            // it to EndTime using StartDate2 and EndDate2.
            if (StartDate2 != "") sql += " AND DATEDIFF(d,endtime,'" + StartDate2 + "') <= 0";
            if (EndDate2 != "") sql += " AND DATEDIFF(d,endtime,'" + EndDate2 + "') >= 0";

            sql += " ORDER BY id DESC";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据ID 获取黑名单
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>黑名单列表</returns>
        public virtual DataTable GetBlackIPById(string id)
        {
            // Returns zero or one row for a numeric id.
            string sql = "SELECT * FROM Web_BlackIP WHERE id=" + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 插入黑名单
        /// </summary>
        /// <param name="info">黑名单信息</param>
        /// <returns>黑名单ID</returns>
        public virtual int InsertBlackIP(BlackIP info)
        {
            // Each time is turned into either a quoted literal or the bare word null. When the
            // value's text form is empty, the column receives SQL NULL instead of an empty string.
            string StartTime;
            if (info.StartTime.ToString() != "") StartTime = "'" + info.StartTime.ToString() + "'";
            else StartTime = "null";
            string EndTime;
            if (info.EndTime.ToString() != "") EndTime = "'" + info.EndTime.ToString() + "'";
            else EndTime = "null";

            // END is a reserved word in T-SQL, so the column is written as [End] to be accepted as
            // a name.
            string sql = "INSERT INTO Web_BlackIP("
                       + "Start, "
                       + "[End], StartTime, EndTime,[Content]) "
                       + "VALUES ('"
                       + info.Start + "','"
                       + info.End + "',"
                       + StartTime + ","
                       + EndTime + ",'"
                       + info.Content + "')";

            // The appended SELECT runs in the same batch. @@IDENTITY then holds the id generated
            // by the insert. Selecting it FROM Web_BlackIP yields that same value on each row of
            // the table.
            sql += " SELECT @@IDENTITY AS blackipid FROM Web_BlackIP";

            // Int32.Parse turns the returned text into the new id. It throws if the text is not an
            // integer.
            return Int32.Parse(DbHelper.ExecuteString(sql));
        }

        /// <summary>
        /// 修改黑名单
        /// </summary>
        /// <param name="info">黑名单信息</param>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public virtual int EditBlackIP(BlackIP info, string id)
        {
            // Unlike InsertBlackIP, both times here are always written as quoted text, with no
            // null branch.
            string sql = "UPDATE Web_BlackIP SET "
                       + "Start = '" + info.Start + "', "
                       + "[End] = '" + info.End + "',"
                       + "StartTime = '" + info.StartTime + "', "
                       + "EndTime = '" + info.EndTime + "',"
                       + "[Content] = '" + info.Content + "' "
                       + " WHERE id = " + id;
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除黑名单
        /// </summary>
        /// <param name="ids">id集合</param>
        /// <returns>返回影响行数</returns>
        public virtual int DeleteBlackIP(string ids)
        {
            // Only the range rows are removed. Their rows in Web_BlackIPUser are deleted
            // separately by DeleteBlackIPUser, which takes the same list of blacklist ids.
            string sql = "DELETE FROM web_BlackIP WHERE id IN(" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除黑名单用户
        /// </summary>
        /// <param name="BlackIpId">黑名单ID集合</param>
        /// <returns></returns>
        public virtual int DeleteBlackIPUser(string BlackIpId)
        {
            // The argument is matched against BlackIPId, not the user row id. For example, "4,6"
            // clears every user attached to blacklist entries 4 and 6.
            string sql = "DELETE FROM web_BlackIPUser WHERE BlackIPId IN(" + BlackIpId + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 黑名单添加用户
        /// </summary>
        /// <param name="info">黑名单用户实体</param>
        /// <returns></returns>
        public virtual int InsertBlackIPUser(BlackIPUser info)
        {
            // All three values, including the numeric ids and type, are written as quoted text.
            string sql = "INSERT INTO Web_BlackIPUser(BlackIPId, UserName,UserType) VALUES ('"
                       + info.BlackIPId + "','"
                       + info.UserName + "','"
                       + info.UserType + "') ";
            return DbHelper.ExecuteNonQuery(sql); ;
        }

        /// <summary>
        /// 根据黑名单ID获取用户信息
        /// </summary>
        /// <param name="id">黑名单ID</param>
        /// <returns>DataTable</returns>
        public virtual DataTable GetBlackIPUserByBlackIpId(string id)
        {
            // UserValue combines the name, a separator character and the type. STR right-pads the
            // number to ten characters and LTRIM removes the leading spaces, so user "u1" with
            // type 2 gives "u1┆2".
            string sql = "SELECT BlackIPId,UserName,(UserName+'┆'+LTRIM(STR(UserType))) AS UserValue FROM Web_BlackIPUser "
                       + " WHERE BlackIPId=" + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 验证是否是黑名ip
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public virtual DataTable CheckIsBlackIP(string ip)
        {
            // The ip is compared against the Start and End columns as a quoted literal. TOP 1
            // returns at most one matching range even when several ranges cover it.
            string sql = "SELECT TOP 1 * FROM web_BlackIP WHERE [Start] <= '" + ip + "' AND [End] >= '" + ip + "'";

            DataTable dataTable = DbHelper.ExecuteDataTable(sql);
            // When nothing matches, a fresh DataTable with no columns is returned instead of the
            // empty result. Either way the caller sees zero rows, and any row means the ip lies in
            // a blacklisted range.
            if (dataTable.Rows.Count == 0)
            {
                return new DataTable();
            }
            else
            {
                return dataTable;
            }

        }

        #endregion

        #region 邮件订阅

        /// <summary>
        /// 获取邮件订阅一览
        /// </summary>
        /// <returns>邮件订阅一览</returns>
        public virtual DataTable GetSubscription()
        {
            // Left joins keep subscriptions that have no matching category or status entry. ISNULL
            // turns the missing names into empty strings. The status name is looked up in Web_Menu
            // rows of category SubscriptionStatus whose Code equals the subscription's Status.
            string sql = "SELECT p.*,ISNULL(c.name,'') AS Categoryname ,ISNULL(d.Name,'') AS confirmstatus FROM Web_Subscription p "
                       + "\tLEFT JOIN Web_SubscriptionCategory c ON c.id=p.Subscriptioncategoryid LEFT JOIN Web_Menu d "
                       + "\tON d.Code=p.Status and d.MenuCategoryCode='SubscriptionStatus' ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取邮件订阅一览
        /// </summary>
        /// <returns>邮件订阅一览</returns>
        public virtual DataTable GetSubscriptionByID(string id)
        {
            // Despite the singular name, id goes inside IN(...), so a list like "2,8" returns both
            // subscriptions with the same joined columns as GetSubscription.
            string sql = "SELECT p.*,ISNULL(c.name,'') AS Categoryname ,ISNULL(d.Name,'') AS confirmstatus FROM Web_Subscription p LEFT JOIN Web_SubscriptionCategory c       ON c.id=p.Subscriptioncategoryid LEFT JOIN Web_Menu d \t      ON d.Code=p.Status AND d.MenuCategoryCode='SubscriptionStatus' WHERE p.id IN(" + id + ") ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 新增邮件订阅
        /// </summary>
        /// <param name="info">邮件订阅信息</param>
        /// <returns>返回影响的行数</returns>
        public virtual int InsertSubscription(Subscription info)
        {
            // Every field, including Date and the category id, is written through its string form
            // inside quotes.
            string sql = "INSERT INTO Web_Subscription("
                       + "Email, "
                       + "Date, "
                       + "SubscriptionCategoryID, "
                       + "[Status], "
                       + "UserName "
                       + ") "
                       + "VALUES ('"
                       + info.Email + "','"
                       + info.Date + "','"
                       + info.SubscriptionCategoryID + "','"
                       + info.Status + "','"
                       + info.UserName + "')";
            // Returns the affected-row count.
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除指定的邮件订阅
        /// </summary>
        /// <param name="ids">目标ID集合</param>
        /// <returns>返回影响的行数</returns>
        public virtual int DeleteSubscription(string ids)
        {
            // Deletes the listed subscriptions by id; ids uses the same comma-separated format as
            // the other delete methods.
            string sql = "DELETE FROM web_Subscription WHERE id IN(" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 获取查询的邮件订阅
        /// </summary>
        /// <param name="email">电子邮件</param>
        /// <param name="username">会员名</param>
        /// <param name="ddlcategoryid">所属的群组ID</param>
        /// <param name="ddlstatus">状态</param>
        /// <returns></returns>
        public virtual DataTable GetSubscriptionSearch(string email, string username, string ddlcategoryid, string ddlstatus)
        {
            // Uses the same select and joins as GetSubscription, followed by optional filters.
            string sql = "SELECT p.*,ISNULL(c.name,'') AS Categoryname ,ISNULL(d.Name,'') AS confirmstatus FROM Web_Subscription p "
                       + "\tLEFT JOIN Web_SubscriptionCategory c ON c.id=p.Subscriptioncategoryid LEFT JOIN Web_Menu d "
                       + "\tON d.Code=p.Status and d.MenuCategoryCode='SubscriptionStatus' WHERE 1=1 ";
            if (email != "")
            {
                sql += " AND p.email like '%" + email + "%'";
            }
            if (username != "")
            {
                sql += " AND p.username like '%" + username + "%'";
            }
            // The value "0" for the category, as sent from the drop-down, means no category
            // filter. Any other value is compared unquoted as a number.
            if (ddlcategoryid != "0")
            {
                sql += " AND p.Subscriptioncategoryid=" + ddlcategoryid;
            }
            // The value "5" for status means no status filter. Any other value is compared with
            // p.status.
            if (ddlstatus != "5")
            {
                sql += " AND p.status=" + ddlstatus;
            }
            sql += " ORDER BY p.id desc ";
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 更改状态(通过)
        /// </summary>
        /// <param name="ids">ID的值</param>
        /// <param name="status">状态的值</param>
        /// <returns>返回影响的行数</returns>
        public virtual int UpdateSubscriptionStatus(string ids, string status)
        {
            // Sets the same status text on every id in the list. The status is quoted, while the
            // ids are not.
            string sql = "UPDATE Web_Subscription SET "
                       + "[Status] = '" + status + "' "
                       + "WHERE id IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 获取查询的邮件订阅
        /// </summary>
        /// <param name="info">邮件订阅的信息</param>
        /// <returns></returns>
        public virtual DataTable GetSubscriptionByInfo(Subscription info)
        {
            // Finds rows with the same email in the same category. A caller can check for an
            // existing subscription this way before calling InsertSubscription.
            string sql = "SELECT * FROM Web_Subscription WHERE Email = '" + info.Email + "' AND SubscriptionCategoryID = " + info.SubscriptionCategoryID;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据群组ID获取邮件订阅
        /// </summary>
        /// <param name="groupid">群组ID</param>
        /// <returns></returns>
        public virtual DataTable GetSubscriptonByGroupID(string groupid)
        {
            // groupid may list several categories, such as "1,3", and every subscription in any of
            // them is returned.
            string sql = "SELECT * FROM Web_Subscription WHERE SubscriptionCategoryID IN( " + groupid + ")";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 商品属性管理

        /// <summary>
        /// 根据类别获取商品属性
        /// </summary>
        /// <param name="typeid">Web_ProductType商品类型ID</param>
        /// <returns>返回商品属性一览</returns>
        public virtual DataTable GetPropertyByTypeId(string typeid)
        {
            // Left-joining the product type keeps properties whose type row is missing, with
            // TypeName set to an empty string. Higher OrderID values come first.
            string sql = "SELECT p.*, ISNULL(c.name,'') AS TypeName FROM web_property p LEFT JOIN Web_ProductType c ON p.typeid=c.id WHERE p.typeid=" + typeid + " ORDER BY p.OrderID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据商品属性ID获取商品属性值
        /// </summary>
        /// <param name="typeid">Web_Property的ID</param>
        /// <returns>返回商品属性值</returns>
        public virtual DataTable GetPropertyValueByPropertyID(string typeid)
        {
            // Although the parameter is named typeid, it is compared with PropertyID, so it holds
            // a Web_Property id.
            string sql = "SELECT * FROM web_propertyvalue WHERE PropertyID=" + typeid;
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        ///获取属性值
        /// </summary>
        /// <param name="id">ID的集合</param>
        /// <returns>返回商品属性值</returns>
        public virtual string GetPropertyValueByInput(string id)
        {
            // Returns the Value column of one property as a single string through
            // DbHelper.ExecuteString.
            string sql = "SELECT value FROM web_property WHERE ID=" + id;
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 新增商品属性
        /// </summary>
        /// <param name="info">商品属性信息</param>
        /// <returns>返回影响的行数</returns>
        public virtual DataTable InsertProperty(Property info)
        {
            // All seven values, including the flags and OrderID, are written as quoted text.
            string sql = "INSERT INTO Web_Property("
                       + "Name, "
                       + "TypeID, "
                       + "IsSearch, "
                       + "OrderID, "
                       + "IsSelect,"
                       + "Value,"
                       + "InputType "
                       + ") "
                       + "VALUES ('"
                       + info.Name + "','"
                       + info.TypeID + "','"
                       + info.IsSearch + "','"
                       + info.OrderID + "','"
                       + info.IsSelect + "','"
                       + info.Value + "','"
                       + info.InputType + "')";

            // The same-batch SELECT exposes the new identity as propertyid. The DataTable that is
            // returned holds that value, not a row count.
            sql += " SELECT @@IDENTITY AS propertyid FROM Web_Property";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 新增商品属性值
        /// </summary>
        /// <param name="info">商品属性值信息</param>
        /// <returns>返回影响的行数</returns>
        public virtual int InsertPropertyValue(PropertyValue info)
        {
            // Adds one allowed value under the given property.
            string sql = "INSERT INTO Web_PropertyValue("
                       + "PropertyID, "
                       + "Value "
                       + ") "
                       + "VALUES ('"
                       + info.PropertyID + "','"
                       + info.Value + "') ";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 获取指定的商品属性
        /// </summary>
        /// <param name="id">指定的ID</param>
        /// <returns>返回商品属性信息</returns>
        public virtual DataTable GetPropertyById(string id)
        {
            // Selects a single property by id. The ORDER BY has no effect on a one-row result.
            string sql = "SELECT * FROM web_property WHERE ID=" + id + " ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 编辑指定的商品属性值
        /// </summary>
        /// <param name="info">商品属性值信息</param>
        /// <param name="id">编辑目标的的ID</param>
        /// <returns>返回影响的行数</returns>
        public virtual int EditPropertyValue(PropertyValue info, string id)
        {
            // Only the Value column changes; the PropertyID link stays the same.
            string sql = "UPDATE Web_PropertyValue SET "
                       + "Value = '" + info.Value + "'  "
                       + "WHERE id = " + id;
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 获取指定的商品属性值
        /// </summary>
        /// <param name="id">指定的ID</param>
        /// <returns>返回商品属性值</returns>
        public virtual DataTable GetPropertyValueById(string id)
        {
            // id may be a list. Each value row comes back with its parent property's name,
            // returned as name through a left join, and an empty string if the parent is missing.
            string sql = "SELECT p.*, ISNULL(c.name,'') AS name FROM web_propertyvalue p LEFT JOIN web_property c ON c.id=p.propertyid WHERE p.id in(" + id + ") ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 删除指定的商品属性值
        /// </summary>
        /// <param name="ids">目标ID集合</param>
        /// <returns>返回影响的行数</returns>
        public virtual int DeletePropertyValue(string ids)
        {
            // Deletes the listed value rows by id. The parent properties in Web_Property stay in
            // place.
            string sql = "DELETE FROM web_propertyvalue WHERE id IN(" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 编辑指定的商品属性
        /// </summary>
        /// <param name="info">商品属性信息</param>
        /// <param name="id">编辑目标的的ID</param>
        /// <returns>返回影响的行数</returns>
        public virtual int EditProperty(Property info, string id)
        {
            // Rewrites every editable column of the property, so callers must supply all fields,
            // not just the changed ones.
            string sql = "UPDATE Web_Property SET "
                       + "Name = '" + info.Name + "', "
                       + "TypeID = '" + info.TypeID + "',"
                       + "IsSearch = '" + info.IsSearch + "', "
                       + "OrderID = '" + info.OrderID + "',"
                       + "IsSelect = '" + info.IsSelect + "',"
                       + "Value = '" + info.Value + "',"
                       + "InputType = '" + info.InputType + "' "
                       + "WHERE id = " + id;
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除指定的商品属性(删除属性及其属性值)
        /// </summary>
        /// <param name="ids">目标ID集合</param>
        /// <returns>返回影响的行数</returns>
        public virtual int DeleteProperty(string ids)
        {
            // Two DELETE statements run in one batch. Values are deleted before their properties,
            // so no value row is left pointing at a removed property.
            string sql = "DELETE FROM web_propertyvalue WHERE propertyid IN(" + ids + ")"
                       + " DELETE FROM web_property WHERE id IN(" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除特殊的商品属性值
        /// </summary>
        /// <param name="productid">目标商品ID集合</param>
        /// <returns>返回影响的行数</returns>
        public virtual int DeletePorpertyValuePlus(string productid)
        {
            // Clears every Web_ProductValuePlus row for the listed products, across all
            // properties. Callers can then re-add values with InsertProperyValuePlus.
            string sql = "DELETE FROM Web_ProductValuePlus WHERE productid IN(" + productid + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 新增特殊的商品属性值
        /// </summary>
        /// <param name="propertyid">特殊属性ID</param>
        /// <param name="productid">特殊的商品ID</param>
        /// <param name="values">属性值</param>
        /// <returns>返回影响的行数</returns>
        public virtual int InsertProperyValuePlus(string propertyid, string productid, string values)
        {
            // Stores one per-product value for one property. The same property and product pair
            // can be inserted again, because nothing here removes an earlier row.
            string sql = "INSERT INTO Web_ProductValuePlus("
                       + "PropertyID, "
                       + "productid, "
                       + "Value "
                       + ") "
                       + "VALUES ('"
                       + propertyid + "','"
                       + productid + "','"
                       + values + "') ";
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 获取指定商品特殊的属性
        /// </summary>
        /// <param name="productid">特殊的商品ID</param>
        /// <param name="propertyid">特殊的商品属性ID</param>
        /// <returns></returns>
        public virtual string GetPropertyValuePlus(string productid, string propertyid)
        {
            // Reads the per-product value for one property as a single string. Both ids are
            // spliced in unquoted.
            string sql = "SELECT value FROM web_productvalueplus WHERE productid=" + productid + " AND propertyid=" + propertyid;
            return DbHelper.ExecuteString(sql);
        }
        #endregion 商品属性

        #region 商品图片管理

        /// <summary>
        /// 获取图片库的图片(全部)
        /// </summary>
        /// <returns>返回图片库的图片一览</returns>
        public virtual DataTable GetPictureAll()
        {
            // The inner join leaves out pictures whose CategoryID has no row in
            // Web_PictureCategory.
            string sql = "SELECT p.*,pc.Name AS CategoryName FROM Web_Picture p "
                       + "INNER JOIN Web_PictureCategory pc ON pc.ID = p.CategoryID "
                       + "ORDER BY p.ID DESC";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 新增图片库图片
        /// </summary>
        /// <param name="info">图片库信息</param>
        /// <returns>返回影响的行数</returns>
        public virtual int InsertPicture(Picture info)
        {
            // CategoryID is written as quoted text along with the text fields.
            string sql = "INSERT INTO Web_Picture "
                       + "(Name, "
                       + "Description, "
                       + "Src, "
                       + "CategoryID "
                       + ") "
                       + "VALUES ('"
                       + info.Name + "','"
                       + info.Description + "','"
                       + info.Src + "','"
                       + info.CategoryID + "'"
                       + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 编辑指定的图片库图片
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="info">图片库信息</param>
        /// <returns>返回影响的行数</returns>
        public virtual int UpdatePicture(string id, Picture info)
        {
            // This full statement also replaces Src.
            string sql = "UPDATE Web_Picture SET "
                       + "Name = '" + info.Name + "',"
                       + "Description = '" + info.Description + "',"
                       + "Src = '" + info.Src + "',"
                       + "CategoryID = '" + info.CategoryID + "' "
                       + "WHERE id = " + id;
            // An empty Src means no new file was given. The statement is rebuilt without Src so
            // the stored path is kept.
            if (info.Src == "")
            {
                sql = "UPDATE Web_Picture SET "
                    + "Name = '" + info.Name + "',"
                    + "Description = '" + info.Description + "',"
                    + "CategoryID = '" + info.CategoryID + "' "
                    + "WHERE id = " + id;
            }

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除指定的图片库图片
        /// </summary>
        /// <param name="ids">ID集合</param>
        /// <returns>返回影响的行数</returns>
        public virtual int DeletePicture(string ids)
        {
            // Deletes the listed pictures by id. The category rows and any stored files are left
            // unchanged.
            string sql = "DELETE FROM Web_Picture WHERE id IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 获取指定的图片库图片
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>返回图片库图片信息</returns>
        public virtual DataTable GetPictureById(string id)
        {
            // Returns zero or one row.
            string sql = "SELECT * FROM Web_Picture WHERE id =" + id;
            return DbHelper.ExecuteDataTable(sql);
        }



        /// <summary>
        /// 获取图片库一览
        /// </summary>
        /// <returns>返回图片库一览</returns>
        public virtual DataTable GetPictureCategoryAll()
        {
            // Lists every picture category, newest id first.
            string sql = "SELECT * FROM Web_PictureCategory ORDER BY ID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取指定的图片库
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>返回图片库信息</returns>
        public virtual DataTable GetPictureCategoryById(string id)
        {
            // Returns zero or one category.
            string sql = "SELECT * FROM Web_PictureCategory WHERE id =" + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 新增图片库
        /// </summary>
        /// <param name="info">图片库信息</param>
        /// <returns>返回影响的行数</returns>
        public virtual int InsertPictureCategory(PictureCategory info)
        {
            // Both values are quoted.
            string sql = "INSERT INTO Web_PictureCategory "
                       + "(Name, Description) "
                       + "VALUES ('"
                       + info.Name + "','"
                       + info.Description + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 编辑指定的图片库
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="info">图片库信息</param>
        /// <returns>返回影响的行数</returns>
        public virtual int UpdatePictureCategory(string id, PictureCategory info)
        {
            // Overwrites the Name and Description of one category.
            string sql = "UPDATE Web_PictureCategory SET "
                       + "Name = '" + info.Name + "',"
                       + "Description = '" + info.Description + "' "
                       + "WHERE id = " + id;
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除指定的图片库
        /// </summary>
        /// <param name="ids">ID集合</param>
        /// <returns>返回影响的行数</returns>
        public virtual int DeletePictureCategory(string ids)
        {
            // Only the category rows are removed. Pictures pointing to them then disappear from
            // GetPictureAll because of its inner join.
            string sql = "DELETE FROM Web_PictureCategory WHERE id IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 图片搜索
        /// </summary>
        /// <param name="Name">图片名称</param>
        /// <param name="CategoryID">分类ID</param>
        /// <returns></returns>
        public virtual DataTable GetPictureSearch(string Name, string CategoryID)
        {
            // Unlike GetPictureAll, this query has no category join, so pictures are returned
            // regardless of whether their category exists.
            string sql = "SELECT * FROM Web_Picture WHERE 1=1";
            if (Name != "") sql += " AND Name LIKE '%" + Name + "%'";
            // An empty CategoryID means any category. Otherwise the value is compared unquoted.
            if (CategoryID != "") sql += " AND CategoryID = " + CategoryID + "";
            sql += " ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        // ------------------------------商品评论管理--------------------------

        #region 商品评论查询

        /// <summary>
        /// 获取查询后的商品评论列表
        /// </summary>
        /// <param name="id">商品评论ID(-1:全部)</param>
        /// <param name="Title">商品评论标题</param>
        /// <param name="Username">会员名</param>
        /// <param name="Product">商品名称</param>
        /// <param name="IsPass">是否通过</param>
        /// <param name="IsRemark">管理员是否备注</param>
        /// <param name="StartDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <returns>返回商品评论列表</returns>
        public virtual DataTable GetProductReviewSearch(long id, string Title, string Username, string Product, int IsPass, int IsRemark,  string StartDate, string EndDate)
        {
            // The <Product> marker sits in the ON clause of the left join and is filled in or
            // removed below before the statement runs.
            string strSQL = "SELECT A.*,"  
                            + "ISNULL(B.Name, '') AS ProductName " 
                            + " FROM Web_ProductReview A " 
                            + " LEFT JOIN Web_Product B ON A.ProductID = B.ID <Product> " 
                            +" WHERE 1=1 ";


            // A product name turns the marker into an extra LIKE condition on B.Name after passing
            // through utils.CheckStr. An empty name removes the marker entirely.
            if (Product.Length > 0)
                strSQL = strSQL.Replace("<Product>", " AND B.Name LIKE '%" + utils.CheckStr(Product) + "%' ");
            else
                strSQL = strSQL.Replace("<Product>", "");

            // -1 for id means all reviews. Any other value restricts the result to that single
            // review.
            if (id != -1)
                strSQL += " AND A.ID = " + id + " ";

            if (Title.Length > 0)
                strSQL += " AND A.Title LIKE '%" + utils.CheckStr(Title) + "%' ";

            if (Username.Length > 0)
                strSQL += " AND A.Username LIKE '%" + utils.CheckStr(Username) + "%' ";

            // IsPass and IsRemark also use -1 to mean no filter. Other values are compared
            // directly with the columns.
            if (IsPass != -1)
                strSQL += " AND A.IsPass = " + IsPass + " ";

            if (IsRemark != -1)
                strSQL += " AND A.IsRemark = " + IsRemark + " ";
     

            // A review passes this check when A.Date falls on or after StartDate, compared in
            // whole days.
            if (StartDate.Length != 0)
                strSQL += " AND DateDiff(DAY, A.Date, '" + utils.CheckStr(StartDate) + "') <= 0 ";

            // DateDiff from EndDate to A.Date is <= 0 when A.Date is on or before EndDate.
            // Together with the line above, this makes an inclusive day range.
            if (EndDate.Length != 0)
                strSQL += " AND DateDiff(DAY, '" + utils.CheckStr(EndDate) + "', A.Date) <= 0 ";

            // There is no leading space here, but every condition above ends with a space, so the
            // final text still separates correctly.
            strSQL += "ORDER BY A.id DESC";

            return DbHelper.ExecuteDataTable(strSQL);
        }


        /// <summary>
        /// 获取需要评论的商品
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual DataTable GetNeedReviewProductPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            //获取动态的查询条件
            string strCondition = string.Empty;
            // The condition is a subquery listing each distinct product in that user's orders with
            // StatusID 5. It is textually substituted into both @Condition spots below.
            if (UserName != "")
                strCondition = strCondition + @"SELECT DISTINCT ProductID
		                         FROM [Web_Order] A
		                         INNER JOIN Web_OrderProduct B ON B.OrderNumber=A.Number
		                         INNER JOIN Web_Product C ON B.ProductID=C.ID
		                         WHERE A.UserName='" + UserName + "' AND StatusID=5";


            // Paging uses TOP and NOT IN. The inner TOP skips (pageIndex - 1) * pageSize products,
            // and the outer TOP takes the next pageSize, both ordered by ProductID descending.
            // With pageIndex 3 and pageSize 10, the first 20 are skipped and rows 21 to 30 are
            // returned. With pageIndex 1, the skip is TOP 0.
            string strSQL = "SELECT A.ID,A.Name,A.ShortName,A.MarketPrice,A.MemberPrice,A.SrcDetail"
                          + @"  FROM Web_Product A
                            INNER JOIN
                            (
                             SELECT TOP "
                            + Convert.ToString(pageSize)
                            + " ProductID FROM( @Condition )  AS Dt "
                            + @" WHERE 1=1  "
                            + "  AND ProductID NOT IN "
                                   + @"(
                                    SELECT TOP "
                                    + Convert.ToString((pageIndex - 1) * pageSize)
                                    + @" ProductID 
                                    FROM( @Condition )  AS Dt ORDER BY ProductID DESC
                                   )
                         ORDER BY ProductID DESC";
            // Joining back to Web_Product on the paged ids supplies the name, prices and image
            // path for each product on the page.
            strSQL += " )  AS pageTable ON pageTable.ProductID=A.Id ";
            // @Condition is plain text replaced here, not a SQL parameter, so every occurrence is
            // swapped for the subquery before execution.
            strSQL = strSQL.Replace("@Condition", strCondition);

            return DbHelper.ExecuteDataTable(strSQL);

        }

        /// <summary>
        /// 获取需要评论的商品总数
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public virtual int GetNeedReviewProductCountByUserName(string UserName)
        {
            // Counts the distinct products in the user's StatusID 5 orders. This count also
            // requires B.IsReview = 0, a condition the paged query above does not apply.
            string strSQL = @"	SELECT COUNT(ProductID) AS NUM
	                        FROM
	                        (
		                         SELECT DISTINCT ProductID
		                         FROM [Web_Order] A
		                         INNER JOIN Web_OrderProduct B ON B.OrderNumber=A.Number
		                         INNER JOIN Web_Product C ON B.ProductID=C.ID
		                         WHERE A.UserName='" + UserName + "' AND StatusID=5 AND B.IsReview=0 "
                            + @") AS DtRow ";

            // The count comes back as text and is converted with Convert.ToInt32.
            return Convert.ToInt32( DbHelper.ExecuteString(strSQL));
        }


        /// <summary>
        /// 获取商品评论总数
        /// </summary>
        /// <param name="ProductID"></param>
        /// <returns></returns>
        public virtual int GetProductReviewCountByProductId(string ProductID)
        {
            // Only reviews with IsPass = 1 and IsDel = 0 are counted.
            string strSQL = @"	SELECT COUNT(ID) AS NUM
                              FROM [Web_ProductReview]
                            WHERE IsPass=1 AND IsDel=0 ";
            // The product id is appended unquoted after the fixed conditions.
            strSQL = strSQL + " AND ProductID = " + ProductID + " ";
            return Convert.ToInt32(DbHelper.ExecuteString(strSQL));
        }

        /// <summary>
        /// 获取客户评论
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual DataTable GetProductReviewPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            //获取动态的查询条件
            string strCondition = string.Empty;
            // An empty UserName leaves the condition blank, so the paging then covers reviews by
            // all users.
            if (UserName != "")
                strCondition = strCondition + @" AND UserName = '" + UserName + "' ";


            // The paging scheme is the same as for products: skip (pageIndex - 1) * pageSize ids,
            // then take pageSize, both ordered by ID descending and limited to IsDel = 0. The left
            // join adds the product name.
            string strSQL = @"SELECT A.* ,B.Name AS ProductName
                            FROM Web_ProductReview A
                            LEFT JOIN Web_Product B ON B.ID=A.ProductID
                            INNER JOIN
                            (
                             SELECT TOP "
                            + Convert.ToString(pageSize)
                            + @" ID FROM Web_ProductReview 
                        WHERE IsDel = 0  @Condition
                            AND ID NOT IN 
                                   (
                                    SELECT TOP "
                                    + Convert.ToString((pageIndex - 1) * pageSize)
                                    + @" ID from Web_ProductReview 
                                    WHERE  IsDel = 0 @Condition   ORDER BY ID DESC
                                   )
                         ORDER BY ID DESC";
            strSQL += " )  AS pageTable ON pageTable.Id=A.Id ";
            // The user condition is placed in both the outer and the skip subquery, so the skipped
            // and returned sets come from the same filtered list.
            strSQL = strSQL.Replace("@Condition", strCondition);


            return DbHelper.ExecuteDataTable(strSQL);
        }


        /// <summary>
        /// 客户商品评论总数
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public virtual int GetProductReviewCountByUserName(string UserName)
        {
            // Counts undeleted reviews, optionally for one user. This matches the filter used by
            // GetProductReviewPageByUserName, so the two can drive a pager together.
            string strSQL = @"SELECT COUNT(Id) AS NUM
                            FROM Web_ProductReview 
                            WHERE IsDel = 0  ";
            if (UserName != "")
                strSQL = strSQL + " AND UserName = '" + UserName + "' ";
            return Convert.ToInt32(DbHelper.ExecuteString(strSQL));
        }

        /// <summary>
        /// 批准/取消批准商品评论信息
        /// </summary>
        /// <param name="ids">商品评论IDS,1，2，3</param>
        /// <param name="value">批准(True )/取消(False)</param>
        /// <returns>返回影响的行数</returns>
        public virtual int SetProductReviewPass(string ids, bool value)
        {


            // The <IsPass> marker is replaced with 1 or 0 below, depending on value.
            string sql = "UPDATE Web_ProductReview SET " + " IsPass = <IsPass> WHERE ID IN (" + ids + ") ";

            string sReviewToID = string.Empty;
            // Only approval touches the parent counters. Revoking approval sets IsPass to 0
            // without changing any reviewcount.
            if (value)
            {
                sql = sql.Replace("<IsPass>", "1");

                // ids is split on commas, so "5,9" checks reviews 5 and 9 one by one.
                string[] aryId = ids.Split(',');
                foreach (string str in aryId)
                {
                    // ReviewTo holds the id of the review this one answers. A value of "0" marks a
                    // top-level review, which has no parent to update.
                    sReviewToID = DbHelper.ExecuteString("SELECT ReviewTo FROM Web_ProductReview WHERE ID = " + str);
                    if (!sReviewToID.Equals("0"))
                    {
                        //为父评论的该字段（统计用，比如是否评论过）
                        DbHelper.ExecuteNonQuery("UPDATE Web_ProductReview SET [reviewcount] = [reviewcount] + 1 WHERE ID = " + sReviewToID);
                    }
                }
            }
            else
                sql = sql.Replace("<IsPass>", "0");
            // The flag update runs last, and its affected-row count is what the method returns.
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        ///批准/取消批准评论回复信息
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int SetProductReviewReplyPass(string ids, bool value)
        {
            // This works like SetProductReviewPass, but on Web_ProductReviewReply, and it updates
            // counters for both approving and revoking.
            string sql = "UPDATE Web_ProductReviewReply SET " + " IsPass = <IsPass> WHERE ID IN (" + ids + ") ";

            string sReviewToID = string.Empty;
            string[] aryId = ids.Split(',');
            foreach (string str in aryId)
            {
                // The IsPass <> filter restricts the lookup to replies whose flag is about to
                // change. This lookup must run before the final UPDATE, because afterwards no
                // reply would differ from the target value.
                sReviewToID = DbHelper.ExecuteString("SELECT [ReplyTo] FROM Web_ProductReviewReply WHERE ID = " + str + " AND IsPass <> " + (value ? "1" : "0"));
                // A non-"0" ReplyTo is treated as the id of the parent review whose counter is
                // adjusted.
                if (!sReviewToID.Equals("0"))
                {
                    //为父评论的该字段（统计用，比如是否评论过）
                    DbHelper.ExecuteNonQuery("UPDATE Web_ProductReview SET [reviewcount] = ISNULL([reviewcount],0) " + (value ? "+" : "-") + " 1 WHERE ID = " + sReviewToID);
                }
            }

            // Sets the new flag on every listed reply and returns the number of affected rows.
            sql = sql.Replace("<IsPass>", value ? "1" : "0");
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 根据评论来获得是针对哪些产品做的评论
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public string GetReviewProducts(string ids)
        {
            // Collects the distinct product ids behind the given reviews into a comma-separated
            // string.
            string sIds = "";
            // ids passes through utils.CheckStr before being spliced into IN(...).
            DataTable dt = DbHelper.ExecuteDataTable("SELECT DISTINCT ProductID FROM Web_ProductReview WHERE ID IN (" + utils.CheckStr(ids) + ")");
            foreach (DataRow drId in dt.Rows)
            {
                // Each id is followed by a comma. For products 3 and 8 the loop builds "3,8,", and
                // the trailing comma is cut off before returning "3,8". No rows gives an empty
                // string.
                sIds += drId[0].ToString() + ",";
            }
            //去掉最后的，
            return sIds.Length > 0 ? sIds.Substring(0, sIds.Length - 1) : sIds;
        }

        /// <summary>
        /// 管理员备注
        /// </summary>
        /// <param name="Remark">评论备注信息</param>
        /// <returns>返回影响的行数</returns>
        public virtual int UpdateProductReviewRemark(string ids, string Remark)
        {
            // Saving a remark also sets IsRemark and IsPass to 1 and stamps RemarkDate with the
            // server time from GETDATE(), so remarked reviews become approved as well.
            string sql = "UPDATE Web_ProductReview " +
                        " SET Remark = '" + utils.CheckStr(Remark) + "', " +
                        " IsRemark = " + "1," +
                        "IsPass=1, " +
                        " RemarkDate= GETDATE() " +
                        " WHERE ID IN (" + utils.CheckStr(ids) + ") ";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        // ---------------------评论管理-------------------------
        #region 评论查询

        /// <summary>
        /// 获取待审核的评论数量
        /// </summary>
        /// <returns>返回评论数量</returns>
        public virtual string GetUnPassReviewCount()
        {
            // Counts reviews still pending, with IsPass = 0, across all products including deleted
            // ones. The count is returned as text.
            string sql = "SELECT COUNT(*) FROM Web_ProductReview WHERE IsPass = 0";
            return DbHelper.ExecuteString(sql);
        }


        #endregion

        #region 商品感谢信查询

        /// <summary>
        /// 获取查询后的商品感谢信列表
        /// </summary>
        /// <param name="ProductName">商品名称</param>
        /// <param name="Username">会员名</param>
        /// <param name="IsReCommand">是否推荐（-1:全部，1:推荐，2:未推荐）</param>
        /// <param name="IsPass">是否通过（-1:全部，1:通过,2:未通过）</param>
        /// <returns>返回商品感谢信列表</returns>
        public virtual DataTable GetProductThanksgiverSearch(long id, string ProductName, string Username, int IsReCommand, int IsPass)
        {
            // The <ProductName> marker sits in the ON clause of an inner join. Because it is an
            // inner join, a name condition there drops any letter whose product does not match.
            string sql = "SELECT A.*, "
                       + "B.Name AS ProductName "
                       + " FROM Web_ProductThanksgiver A "
                       + " INNER JOIN Web_Product B ON A.ProductID = B.ID <ProductName> "
                       + " WHERE 1=1 ";

            // A non-empty ProductName becomes a LIKE condition after utils.CheckStr; an empty one
            // removes the marker.
            if (ProductName.Length > 0)
                sql = sql.Replace("<ProductName>", " AND B.Name LIKE '%" + utils.CheckStr(ProductName) + "%' ");
            else
                sql = sql.Replace("<ProductName>", "");

            // -1 means no id filter. Other values select that one letter.
            if (id != -1)
                sql += " AND A.ID = " + id + " ";

            if (Username.Length > 0)
                sql += " AND A.Username LIKE '%" + utils.CheckStr(Username) + "%' ";

            // IsReCommand and IsPass compare their integer directly with the column, unless they
            // are -1. The query has no ORDER BY, so row order is left to the server.
            if (IsReCommand != -1)
                sql += " AND A.IsRecommand = " + IsReCommand + " ";

            if (IsPass != -1)
                sql += " AND A.IsPass = " + IsPass + " ";

            return DbHelper.ExecuteDataTable(sql);
        }

        #endregion

        #region 商品感谢信批量操作
        /// <summary>
        ///设置商品感谢信为推荐或者非推荐
        /// </summary>
        /// <param name="ids">商品感谢信IDS==多个ID,以逗号分隔</param>
        /// <param name="value">推荐(true) /非推荐(false)</param>
        /// <returns>返回影响行数</returns>
        public virtual int SetProductThanksRecommand(string ids, bool value)
        {
            // The <value> marker becomes 1 or 0 below and is applied to every id in the
            // comma-separated list.
            string sql = "UPDATE Web_ProductThanksgiver SET "
                       + " IsRecommand = <value> "

                       + " WHERE ID IN(" + ids + ") ";
            // true writes 1 and false writes 0 into IsRecommand; the number of updated letters is
            // returned.
            if (value)
                sql = sql.Replace("<value>", "1");
            else
                sql = sql.Replace("<value>", "0");

            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion
    }
}
