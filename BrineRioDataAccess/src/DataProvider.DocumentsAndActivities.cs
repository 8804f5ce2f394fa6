/*
 * Builds SQL statements by joining strings, runs them through DbHelper, and returns a scalar read
 * as a string (ExecuteString), a DataTable (ExecuteDataTable) or the affected-row count
 * (ExecuteNonQuery). The queries serve storefront search and category counts, product reviews,
 * shipping advice, search-key tallies, prices, out-of-stock records, product counters, attachments
 * and their categories, delivery companies, activities with their coupons and gifts, email groups
 * and email settings. Several methods take an id wrapped in square brackets and a field list
 * separated by '$'. They strip the brackets and turn each '$' into a comma before placing the
 * values in the SQL. Text values pass through EscapeSqlText before being put inside quotes, and
 * some ids are first parsed with long.Parse. The queries use INSTR, NOW(), DATEDIFF('d', ...) and
 * single-argument ISNULL, so they expect a database dialect that supports those functions.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Data;
using System.Text;
using BrineRio.Entity;

namespace BrineRio.Data.Access
{
    public partial class DataProvider : IDataProvider
    {
        #region 首页搜索服务

        /// <summary>
        /// 得到商品总数
        /// </summary>
        /// <param name="id">分类编号</param>
        /// <param name="wd">过滤条件</param>
        /// <returns></returns>
        public string GetIndexsearchcount(string id, string wd)
        {
            string sql = "";
            // The constant "1=1" lets every condition added later begin with AND, whether or not
            // any other condition comes before it.
            sql = "  SELECT\t\tCOUNT(*)  FROM\t\tWeb_Product  WHERE\t\t1=1 ";

            string key = wd;
            StringBuilder builder = new StringBuilder();

            // A keyword with spaces is split into words, and every word must match Name or
            // Content. For example, "red shoe" gives " AND ( 1 = 1 AND ([Name] LIKE '%red%' OR
            // Content LIKE '%red%') AND ([Name] LIKE '%shoe%' OR Content LIKE '%shoe%') )". Two
            // spaces in a row give an empty word, and its pattern '%%' matches any non-null value.
            if (key.IndexOf(" ") != -1)
            {
                string[] keys = key.Split(' ');
                if (keys.Length > 0)
                {
                    builder.Append(" AND ( 1 = 1");
                    for (int i = 0; i < keys.Length; i++)
                    {
                        string word = EscapeSqlText(keys[i]);
                        builder.Append(" AND ([Name] LIKE '%" + word + "%' OR Content LIKE '%" + word + "%')");
                    }
                    builder.Append(" )");
                }
            }
            else
            {
                // A single keyword is tested against both Name and Content. The same escaped text
                // is used in both patterns.
                builder.Append(" AND ([Name] LIKE '%" + EscapeSqlText(key) + "%' OR Content LIKE '%" + EscapeSqlText(key) + "%')");
            }

            builder.Append(" OR [Number] LIKE '%" + EscapeSqlText(key) + "%'");

            // An id of "0" means no category filter. Any other id goes through long.Parse, which
            // turns "007" into "7" and throws FormatException for text that is not a number. The
            // CHARINDEX tests look for ",7," inside CategoryFamily or CategoryExtend, so they
            // match only where the stored list has a comma on both sides of the id.
            if (id != "0")
            {
                id = long.Parse(id).ToString();
                sql = sql + "  AND\t       (              CategoryID = " + id + "       OR\t\tCHARINDEX(',"
                    + id + ",', CategoryFamily) > 0        OR\t\tCHARINDEX(',"
                    + id + ",', CategoryExtend) > 0        )";

            }
            // convert Builder to Query
            sql = sql + " AND (1=1 " + builder.ToString() + ")";

            // These filters come after the search group, so only rows that are on sale, have
            // Storage of 1 or more and have a non-zero category are counted.
            sql += " AND IsOnSale = 1  AND Storage >= 1 AND categoryID <> 0";

            // The count comes back as a string, for example "42", and callers must parse it
            // themselves.
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 当前分类下的子分类数量
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetIndexlistcategorycount(string id)
        {
            // long.Parse normalises the id and throws on non-numeric input before the SQL is
            // built. HeadID holds the parent, so the result is the number of direct children.
            id = long.Parse(id).ToString();
            string sql = "SELECT COUNT(*) FROM Web_Category WHERE HeadID = " + id;
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 返回分类头部标题数据
        /// </summary>
        /// <param name="id">分类编号</param>
        /// <returns></returns>
        public DataTable GetIndexlisttitle(string id)
        {
            id = long.Parse(id).ToString();
            string sql;
            // The category's Family value is wrapped in commas, and each row's id, turned to text
            // by LTRIM(STR(id)), is searched for inside it with commas around it. For example, if
            // category 12 has Family "1,5", then ",1,5," contains ",1," and ",5,". The result is
            // rows 1, 5 and 12 (the category itself comes from the OR), sorted by Level from the
            // top down.
            sql = " SELECT\t\t[id],           [Name],           [Level] FROM\t\tWeb_Category WHERE\t\t  INSTR(    ',' + ("
            + "        SELECT\t\tFamily        FROM\t\tWeb_Category        WHERE\t\t[ID] = " + id + ") + ','"
            + "    ,',' + LTRIM(STR(id)) + ',' ) OR [id] = " + id + " ORDER BY [Level]";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取分类下的商品数量
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetIndexcategorycount(string id)
        {
            string sql;
            // Unlike the CHARINDEX search, this version wraps CategoryFamily and CategoryExtend in
            // commas before INSTR. So an id at the very start or end of a plain list such as "3,7"
            // still matches ",7,". Only products on sale are counted.
            sql = " SELECT COUNT(*) FROM Web_Product "
            + " WHERE (CategoryID = " + id + "  OR INSTR(',' + CategoryFamily + ',', '," + id + ",') > 0 "
            + " OR INSTR(',' + CategoryExtend + ',', '," + id + ",') > 0) "
            + " AND IsOnSale = 1";

            //增加根目录也可以进入的代码
            if (id == "0")
            {
                // The root id "0" replaces the whole query, so every product on sale is counted
                // whatever its category.
                sql = "SELECT COUNT(*) FROM Web_Product WHERE IsOnSale = 1";
            }


            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 获得商城资讯数据
        /// </summary>
        /// <param name="id">商品编号</param>
        /// <param name="FieldList"> 字段数组</param>
        /// <returns></returns>
        public DataTable GetIndexmallarticle(string id, string FieldList)
        {
            // An id such as "[15]" becomes "15" before it is parsed. A field list such as
            // "Title$AddDate" becomes "Title,AddDate" and is used as the SELECT column list.
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            string sql;
            id = long.Parse(id).ToString();
            // Articles are reached through the Web_ProductArticle link table, so only articles
            // linked to this product are returned.
            sql = " SELECT  " + FieldList + " FROM\tWeb_Article A "
            + " INNER JOIN Web_ProductArticle PA ON PA.ArticleID = A.[ID] "
            + " WHERE\tProductID = " + id;

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取得商品对比数据
        /// </summary>
        /// <param name="ids">编号集</param>
        /// <param name="FieldList">字段数组</param>
        /// <returns></returns>
        public DataTable GetIndexproductcompare(string ids, string FieldList)
        {
            ids = ids.Replace("[", "").Replace("]", "");
            // A list such as "[3$8$11]" becomes "3,8,11" here.
            ids = ids.Replace("$", ",");
            FieldList = FieldList.Replace("$", ",");

            string sql;

            // Each comma-separated piece is parsed with long.Parse and joined back together. An
            // empty piece, such as one left by a trailing '$', makes the parse throw. SavaPrice is
            // marketprice minus memberprice, for example 120 - 99 = 21.
            ids = string.Join(",", Array.ConvertAll<string, string>(ids.Split(','), delegate(string s) { return long.Parse(s).ToString(); }));
            sql = "SELECT " + FieldList + ",(marketprice-memberprice) AS SavaPrice FROM Web_Product WHERE [id] IN (" + ids + ")";
          
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取得商品评论数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <param name="ispass"></param>
        /// <returns></returns>
        public DataTable GetIndexproreviewsearch(string id, string FieldList, string ispass)
        {
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            ispass = ispass.Replace("[", "").Replace("]", "");
            id = long.Parse(id).ToString();

            string sql;
            sql = "SELECT " + FieldList + " FROM Web_ProductReview WHERE ProductID = " + id + " ORDER BY [id] DESC";

            // When ispass is "0", only reviews with ispass = 1 are returned. Any other value
            // returns all reviews for the product. Both queries list the newest review (highest
            // id) first.
            if (ispass == "0")
            {
                sql = "SELECT " + FieldList + " FROM Web_ProductReview WHERE ProductID = " + id + " AND ispass = 1 ORDER BY [id] DESC";
            }

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 录入新评论信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int InsertNewProReview(ProductReview info)
        {
            string sql;
            // Every value, numeric ones included, is written as a quoted literal after
            // EscapeSqlText. The result is the affected-row count from ExecuteNonQuery.
            sql = "INSERT INTO Web_ProductReview (  UserName,  [Title], [Content], ProductID,  [Star],  IsPass,  [IP]  ) VALUES (  '"
            + EscapeSqlText(info.UserName) + "',  '" + EscapeSqlText(info.Title) + "',  '" + EscapeSqlText(info.Content) + "',  '" + EscapeSqlText(info.ProductID) + "',  '" + EscapeSqlText(info.Star) + "',  '" + EscapeSqlText(info.IsPass) + "',  '" + EscapeSqlText(info.IP) + "'  ) ";

            return DbHelper.ExecuteNonQuery(sql);

        }
        /// <summary>
        /// 获得发货建议数据集
        /// </summary>
        /// <param name="wd"></param>
        /// <returns></returns>
        public DataTable GetIndexshippingadvice(string FieldList, string wd)
        {
            FieldList = FieldList.Replace("$", ",");
            wd = wd.Replace("[","").Replace("]","");
            // With no order number, only the advice rows flagged IsShow = 1 are listed, newest
            // first.
            string sql = "SELECT " + FieldList + " FROM Web_ShippingAdvice WHERE IsShow = 1 ORDER BY [id] DESC";

            if (wd != "")
            {
                // A non-empty order number replaces that query. It looks up advice for that order
                // only, without the IsShow filter.
                sql = "SELECT " + FieldList + " FROM Web_ShippingAdvice WHERE ordernumber = '" + EscapeSqlText(wd) + "' ORDER BY [id] DESC";
            }

           

            return DbHelper.ExecuteDataTable(sql);
        }
          /// <summary>
        /// 记录商品搜索
        /// </summary>
        /// <param name="wd"></param>
        /// <returns></returns>
        public int RecordProductSearch(string wd)
        {
            // The word is escaped once and reused in all three statements.
            string word = EscapeSqlText(wd);
            string sql = "SELECT COUNT(*) FROM Web_SearchKey WHERE [Name] = '" + word + "' AND [Type] = '0'";
            string count = DbHelper.ExecuteString(sql);
            // A count of "0" for type 0 inserts a new row with Count 1, IsShow 1 and Type 0.
            // Otherwise the existing tally goes up by one.
            if (count == "0")
            {
                sql = "INSERT INTO Web_SearchKey ([Name], [Count], IsShow, [Type]) VALUES ('" + word + "', 1, 1, 0)";
            }
            else
            {
                // The update matches on Name alone, so it increments every row with this name
                // whatever its Type.
                sql = "UPDATE Web_SearchKey SET [Count] = [Count] + 1 WHERE [Name] = '" + word + "'";
            }
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 取得商品组合属性的价格数据集
        /// </summary>
        /// <param name="propertys"></param>
        /// <param name="groupid"></param>
        /// <returns></returns>
        public DataTable GetIndexDetailPrice(string propertys,string groupid)
        {
            // Finds prices through the product-detail row whose Propertys text equals the given
            // combination, keeping only price rows with IsValid = 1. Each matching price row
            // becomes one row of the result.
            string sql = "SELECT P.Price FROM (Web_PriceDetail P "
            + "INNER JOIN Web_ProductDetail D ON D.ID = P.ProductDetailID) "
            +"WHERE D.Propertys = '"+EscapeSqlText(propertys)+"' AND IsValid = 1";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取得商品的价格
        /// </summary>
        /// <param name="productid"></param>
        /// <param name="groupid"></param>
        /// <returns></returns>
        public DataTable GetIndexProductPrice(string productid, string groupid)
        {
            // Both ids go into the SQL unquoted, so they must be numeric text. The result holds
            // the price rows for this product and member group.
            string sql = "SELECT Price FROM Web_Price WHERE ProductID = " + productid + " AND GroupID = " + groupid;

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 缺货登记表录入
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int InsertOutStock(OutStock info)
        {
            string sql;
            // The date, count and product id are all written as quoted text, in the order the
            // column list gives.
            sql = "INSERT INTO Web_OutStock(ProductID,[Count],UserName,[Date],TrueName,[Telephone],[Address],[Email],[Remark]) VALUES('"
             + EscapeSqlText(info.ProductID) + "','"
             + EscapeSqlText(info.Count) + "','"
             + EscapeSqlText(info.UserName) + "','"
             + EscapeSqlText(info.Date) + "','"
             + EscapeSqlText(info.TrueName) + "','"
             + EscapeSqlText(info.Telephone) + "','"
             + EscapeSqlText(info.Address) + "','"
             + EscapeSqlText(info.Email) + "','"
             + EscapeSqlText(info.Remark) + "') ";

            return DbHelper.ExecuteNonQuery(sql);
        }
         /// <summary>
        /// 更改商品的收藏量
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int UpdateProductCollectCount(string id)
        {
            // Adds one to the favourites counter. The return value is the affected-row count,
            // which is 0 when no product has this id.
            string sql = "UPDATE Web_Product SET CollectCount = CollectCount + 1 WHERE [ID] = " + id;
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 更改商品的评论次数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int UpdateProductReviewCount(string id)
        {
            // Adds one to the review counter in the same way as the favourites counter.
            string sql = "UPDATE Web_Product SET ReviewCount = ReviewCount + 1 WHERE [ID] = " + id;
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 更改商品的购买次数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int UpdateProductBuyCount(string id)
        {
            // Adds one to the purchase counter in the same way as the other two counters.
            string sql = "UPDATE Web_Product SET BuyCount = BuyCount + 1 WHERE [ID] = " + id;
            return DbHelper.ExecuteNonQuery(sql);
        }
            /// <summary>
        /// 取得未处理的缺货登记数
        /// </summary>
        /// <returns></returns>
        public string GetOutStockCount()
        {
            // IsDeal = 0 marks records that have not yet been handled.
            string sql = "SELECT COUNT(*) FROM Web_OutStock WHERE IsDeal = 0";
            return DbHelper.ExecuteString(sql);
        }
        /// <summary>
        /// 取得所有未通过审核的帮助评论数
        /// </summary>
        /// <returns></returns>
        public string GetUnPassArticleReviewCount()
        {
            // Counts help-article reviews still marked IsPass = 0.
            string sql = "SELECT COUNT(*) FROM Web_ArticleReview WHERE IsPass = 0";
            return DbHelper.ExecuteString(sql);
        }
        /// <summary>
        /// 根据时间获取异常订单数
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public string GetOrderCountByDate(string date)
        {
            // DATEDIFF('d', [Date], NOW()) is the number of days from the order date to now. So
            // "0" counts today's orders with StatusID 0, and "1" counts yesterday's.
            string sql = "SELECT COUNT(*) FROM Web_Order WHERE StatusID = 0 AND DATEDIFF('d',[Date],NOW()) = " + date;
            return DbHelper.ExecuteString(sql);
        }
        /// <summary>
        /// 根据时间获取异常订单金额
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public string GetOrderPriceByDate(string date)
        {
            // Adds up the Price of the same set of orders that the count above selects for the
            // given day offset.
            string sql = "SELECT SUM([Price]) FROM Web_Order WHERE StatusID = 0 AND DATEDIFF('d',[Date],NOW()) = " + date;
            return DbHelper.ExecuteString(sql);
        }
        /// <summary>
        /// 获取分类的最大级别数
        /// </summary>
        /// <returns></returns>
        public DataTable GetMaxCategoryLevel()
        {
            // Returns one row per Level value in use. For example, levels 1, 2 and 3 in the table
            // give three rows, so a caller can read the depth from the row count or the largest
            // value.
            string sql = "SELECT DISTINCT([Level]) AS [Level] FROM Web_Category";
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 获取分类的子类
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetCategoryAllChild(string id)
        {
            // The correlated subquery counts each child's own children. A ChildCount of 0 marks a
            // child with no subcategories below it.
            string sql = "SELECT [ID],[Name],[Level],keywords,(SELECT COUNT(*) FROM Web_Category WHERE HeadID = C.ID) AS ChildCount FROM Web_Category C WHERE HeadID = " + id;
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 获取商品详细页上一条商品
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetLastProduct(string id)
        {
            // Picks the largest id below the given one. The table comes back empty for the product
            // with the lowest id.
            string sql = "SELECT TOP 1 * FROM Web_Product WHERE id < " + id + " ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取商品详细页下一条商品
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetNextProduct(string id)
        {
            // Picks the smallest id above the given one. The table comes back empty for the
            // product with the highest id.
            string sql = "SELECT TOP 1 * FROM Web_Product WHERE id > " + id + " ORDER BY id ASC";
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 取得邮件信息
        /// </summary>
        /// <param name="groupid"></param>
        /// <returns></returns>
        public DataTable GetEmailGroupUser(string groupid)
        {
            // groupid goes inside IN(...), so a comma-separated list such as "2,5" selects users
            // of several groups.
            string sql = "SELECT * FROM Web_EmailGroupUser WHERE groupid IN(" + groupid + ") ORDER BY groupid DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 通过邮件组编号删除邮件组
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DeleteEmailGroupUser(string ids)
        {
            // Removes every membership row of the one group id given. The group id is compared
            // with '=', so a list is not accepted here.
            string sql = "DELETE FROM Web_EmailGroupUser WHERE GroupId=" + ids;
            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 插入邮件组用户
        /// </summary>
        /// <param name="groupid"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        public int InsertEmailGroupUser(string groupid, string username)
        {
            string sql;
            // Adds one membership row. Both values are written as quoted text.
            sql = " INSERT INTO Web_EmailGroupUser(groupid, username ) VALUES ('"
                                     + EscapeSqlText(groupid) + "','"
                                     + EscapeSqlText(username) + "')";

            return DbHelper.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 通过邮件组编号得到所有用户
        /// </summary>
        /// <param name="groupid"></param>
        /// <returns></returns>
        public DataTable GetUserByEmailGroupID(string groupid)
        {
            string sql = "";
            // Returns full user rows whose Name appears as UserName in the memberships of the
            // given group or groups.
            sql = "SELECT * FROM Web_User WHERE [Name] IN(SELECT UserName FROM Web_EmailGroupUser WHERE groupid IN(" + groupid + "))";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 读取所有软件信息集
        /// </summary>
        /// <returns>软件信息集</returns>
        public DataTable GetDocumentAll()
        {
            // The LEFT JOIN keeps attachments with no matching category. Their CategoryName is
            // null. Newest first.
            string sql = "SELECT p.*,pc.[Name] AS CategoryName FROM Web_Attachment p LEFT JOIN Web_AttachmentCategory pc ON pc.[ID] = p.CategoryID ORDER BY p.[ID] DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 新增软件
        /// </summary>
        /// <param name="info">附件实体类</param>
        /// <returns></returns>
        public int InsertDocument(BrineRio.Entity.Attachment info)
        {
            // CategoryID is written as a quoted literal, like the text fields.
            string sql = "INSERT INTO Web_Attachment ([Name], Description, [Src], CategoryID) VALUES ('"
                + EscapeSqlText(info.Name) + "','"
                + EscapeSqlText(info.Description) + "','"
                + EscapeSqlText(info.Src) + "','"
                + EscapeSqlText(info.CategoryID) + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 更新软件
        /// </summary>
        /// <param name="id">编码</param>
        /// <param name="info">附件实体类</param>
        /// <returns></returns>
        public int UpdateDocument(string id, BrineRio.Entity.Attachment info)
        {
            // Overwrites all four fields of the attachment. The id in the WHERE clause is
            // unquoted.
            string sql = "UPDATE Web_Attachment SET [Name] = '"
            + EscapeSqlText(info.Name) + "',Description = '"
            + EscapeSqlText(info.Description) + "',[Src] = '"
            + EscapeSqlText(info.Src) + "',CategoryID = '"
            + EscapeSqlText(info.CategoryID)
             + "' WHERE id = " + id;

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除软件
        /// </summary>
        /// <param name="ids">编码集</param>
        /// <returns></returns>
        public int DeleteDocument(string ids)
        {
            // ids is a comma-separated list placed inside IN (...).
            string sql = "DELETE FROM Web_Attachment WHERE [id] IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// 读取所有软件分类信息集
        /// </summary>
        /// <returns></returns>
        public DataTable GetDocumentCategoryAll()
        {
            // Lists all attachment categories with the highest id first.
            string sql = "SELECT * FROM Web_AttachmentCategory ORDER BY ID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 读取指定编号的软件分类信息集
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public DataTable GetDocumentCategoryById(string id)
        {
            string sql = "SELECT * FROM Web_AttachmentCategory WHERE [id] =" + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 新增软件分类
        /// </summary>
        /// <param name="info">附件分类实体类</param>
        /// <returns></returns>
        public int InsertDocumentCategory(BrineRio.Entity.AttachmentCategory info)
        {
            // Adds a category with its name and description, both written as quoted text.
            string sql = "INSERT INTO Web_AttachmentCategory ([Name], Description) VALUES ('"
                + EscapeSqlText(info.Name) + "','"
                + EscapeSqlText(info.Description) + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 更新软件分类
        /// </summary>
        /// <param name="id">编码</param>
        /// <param name="info">附件分类实体类</param>
        /// <returns></returns>
        public int UpdateDocumentCategory(string id, BrineRio.Entity.AttachmentCategory info)
        {
            // Overwrites the name and description of the category with this id.
            string sql = "UPDATE Web_AttachmentCategory SET [Name] = '"
            + EscapeSqlText(info.Name) + "',Description = '"
            + EscapeSqlText(info.Description) + "' WHERE id = " + id;

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除软件分类
        /// </summary>
        /// <param name="ids">编码集</param>
        /// <returns></returns>
        public int DeleteDocumentCategory(string ids)
        {
            // ids is a comma-separated list, as in DeleteDocument.
            string sql = "DELETE FROM Web_AttachmentCategory WHERE [id] IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 读取所有软件的信息集
        /// </summary>
        /// <param name="Name">软件名</param>
        /// <param name="CategoryID">分类编号</param>
        /// <returns></returns>
        public DataTable GetDocumentSearch(string Name, string CategoryID)
        {
            string sql = "SELECT a.*,c.[Name] AS CategoryName FROM Web_Attachment a LEFT JOIN Web_AttachmentCategory c ON c.[ID] = a.CategoryID WHERE 1=1";
            // An empty Name skips the name filter, and an empty CategoryID skips the category
            // filter. With both empty, every attachment is listed.
            if (Name != "") sql += " AND a.[Name] LIKE '%" + EscapeSqlText(Name) + "%'";
            if (CategoryID != "") sql += " AND a.CategoryID = " + CategoryID + "";
            sql += " ORDER BY a.id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 读取指定编号的软件信息集
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public DataTable GetDocumentById(string id)
        {
            string sql = "SELECT * FROM Web_Attachment WHERE [id] =" + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获得所有快递公司数据集
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndexdeliverysearch()
        {
            // Returns every delivery company row, with no filter or order.
            string sql = "SELECT * FROM Web_Delivery";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获得当前区域下的快递公司数据集
        /// </summary>
        /// <param name="areaid">区域编号</param>
        /// <returns></returns>
        public DataTable GetIndexdeliverybyid(string areaid)
        {
            // Goes from the area's list entries to their delivery areas, and then to the companies
            // whose DLLName equals the area's DeliveryKey. The nested parentheses group the two
            // joins in pairs. A company appears once for each area entry that links to it.
            string sql = " SELECT\t\tD.DLLName,               D.[Name],               D.Description,               D.Freight,               DA.QueryArray,               DA.[ID] "
            + " FROM\t\t    ((Web_DeliveryAreaList DAL "
            + " INNER JOIN\tWeb_DeliveryArea DA "
            + " ON\t\t\tDA.ID = DAL.DeliveryAreaID) "
            + " INNER JOIN\tWeb_Delivery D"
            + " ON\t\t\tD.DllName = DA.DeliveryKey ) "
            + " WHERE\t\t    AreaID = " + areaid;

            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 获取当前区域下的快递公司
        /// </summary>
        /// <param name="areaid"></param>
        /// <param name="DllName"></param>
        /// <returns></returns>
        public DataTable GetIndexdeliverybyid(string areaid, string DllName)
        {
            string sql;
            // Same join as the one-argument overload, narrowed to the one company whose DllName is
            // given.
            sql = " SELECT\t\tD.DLLName,               D.[Name],               D.Description,               D.Freight,               DA.QueryArray,               DA.[ID] "
        + " FROM\t\t   (( Web_DeliveryAreaList DAL "
        + " INNER JOIN\tWeb_DeliveryArea DA "
        + " ON\t\t\tDA.ID = DAL.DeliveryAreaID) "
        + " INNER JOIN\tWeb_Delivery D"
        + " ON\t\t\tD.DllName = DA.DeliveryKey ) "
        + " WHERE\t\t    AreaID = " + areaid
       + "    AND         D.DllName = '" + EscapeSqlText(DllName) + "' ";

            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 获得商品活动数据集
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetIndexproductactsearch(string id, string FieldList)
        {
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            string sql;
            // Returns activities linked to the product and currently running. Both date
            // comparisons are strict, so an activity is excluded at the exact instant it starts or
            // ends.
            sql = "  SELECT\t" + FieldList + " FROM\tweb_activity "
            + "WHERE   ID IN (SELECT ActivityID FROM Web_ActivityProduct WHERE ProductID = " + id + ") "
            + " AND     NOW() > StartDate "
            + " AND     NOW() < EndDate";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取活动搜索
        /// </summary>
        /// <param name="Count"></param>
        /// <param name="SortField"></param>
        /// <param name="SortDirection"></param>
        /// <param name="StartNumber"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetIndexactivitysearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            // builder collects the main statement, and builder2 holds extra WHERE text shared by
            // the count and paging queries. tmp will hold the sort direction opposite to
            // SortDirection.
            StringBuilder builder = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            string tmp = string.Empty;
            FieldList = FieldList.Replace("$", ",");
            Count = Count.Replace("[", "").Replace("]", "");
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");
            // "0" stands for "use the default": sort by OrderID, and sort descending.
            if (SortField.Trim() == "0") SortField = "OrderID";
            if (SortDirection.Trim() == "0") SortDirection = "DESC";
            // tmp is the reverse of SortDirection: empty (ascending) when the main sort is DESC,
            // and "DESC" otherwise. The paging query below uses it to flip the order.
            if (string.Equals(SortDirection.Trim(), "DESC", StringComparison.OrdinalIgnoreCase)) tmp = ""; else tmp = "DESC";
            if (StartNumber == "0") StartNumber = "0";
            // An empty or "0" Count selects every row. Otherwise TOP Count limits the first page.
            if (Count.Trim() == "" || Count.Trim() == "0") builder.Append("SELECT " + FieldList + " FROM Web_Activity");
            else builder.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Activity");
            builder.Append(" WHERE 1=1");
            // For a later page, the total is read first, and number becomes the last row position
            // wanted. For example, with 25 activities, StartNumber 20 and Count 10, number is 30,
            // which is more than 25, so Count shrinks to 10 - (30 - 25) = 5. A Count that is still
            // negative is set to 0.
            if (StartNumber != "0")
            {
                int count = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Activity WHERE 1=1 " + builder2.ToString()));
                int number = int.Parse(StartNumber) + int.Parse(Count);
                if (number > count)
                {
                    Count = (int.Parse(Count) - (number - count)).ToString();
                }
                if (int.Parse(Count) < 0) Count = "0";
                builder = new StringBuilder();
                // The innermost query takes the first number rows in the requested order. The
                // middle query reverses them with tmp and keeps the top Count, which are the last
                // rows of that window. In the example this is rows 21 to 25. The outer query then
                // loads those ids.
                builder.Append(" SELECT " + FieldList + " FROM Web_Activity WHERE ID IN (");
                builder.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                builder.Append(" SELECT TOP " + number + " id ," + SortField + " AS OrderID FROM Web_Activity WHERE 1=1");
                builder.Append(builder2.ToString());
                builder.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                builder.Append(" ORDER BY Tmp.OrderID " + tmp + "");
                builder.Append(" )");
            }
            else
            {
                builder.Append(builder2.ToString());
            }
            // This final ORDER BY is added in both branches. In the paging branch it puts the
            // selected page back into the requested direction.
            builder.Append(" ORDER BY " + SortField + " " + SortDirection);
            return DbHelper.ExecuteDataTable(builder.ToString());
        }

        /// <summary>
        /// 获取活动详细信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetIndexactdetail(string id, string FieldList)
        {
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            // long.Parse makes sure the id is numeric before it goes into the WHERE clause.
            id = long.Parse(id).ToString();
            string sql = "SELECT " + FieldList + " FROM Web_Activity WHERE id = " + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获得商品参与的活动
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetIndexproductactivity(string id, string FieldList)
        {
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            string sql;
            // Lists every activity linked to the product, whatever its dates, with the highest
            // OrderID first.
            sql = "SELECT " + FieldList + " FROM Web_Activity WHERE id IN (SELECT ActivityID FROM Web_ActivityProduct WHERE ProductID = " + id + ") ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获得购物车中商品参与的活动
        /// </summary>
        /// <param name="cartguid"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetIndexcartactivity(string cartguid, string FieldList)
        {
            cartguid = cartguid.Replace("[", "").Replace("]", "");
            string sql = string.Empty;
            // Selects running activities that either are not tied to products (isbindproduct = 0)
            // or are tied to a product in this cart. The whole row is selected, so FieldList does
            // not shape this result.
            sql = "SELECT * FROM Web_Activity ";
            sql += "WHERE (StartDate < NOW() AND EndDate > NOW()) ";
            sql += "AND ";
            sql += "(isbindproduct = 0 ";
            sql += "OR ID IN (SELECT ActivityID FROM Web_ActivityProduct WHERE ProductID IN (SELECT productID FROM Web_Cart WHERE GUID = '" + EscapeSqlText(cartguid) + "')) )";
            DataTable td;
            DataTable dt = DbHelper.ExecuteDataTable(sql);  //参与活动的集合
            string actgroup;  //活动的会员组
            string username = string.Empty;    //用户名
            if (dt.Rows.Count != 0)
            {
                // Clone copies only the columns. td starts empty and receives just the activities
                // that pass the member-group check.
                td = dt.Clone();
                // The cart's user name leads to that user's GroupID. An activity matches when one
                // of its group rows equals that value as text.
                username = DbHelper.ExecuteString("SELECT UserName FROM Web_Cart WHERE GUID = '" + EscapeSqlText(cartguid) + "'");   //得到用户名
                actgroup = DbHelper.ExecuteString("SELECT GroupID FROM Web_User WHERE Name = '" + EscapeSqlText(username) + "'"); //根据购物车的用户名获得此用户的用户组
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //判断用户组
                    sql = "SELECT UserGroupID FROM Web_ActivityGroup WHERE ActivityID =" + dt.Rows[i]["ID"].ToString();
                    DataTable newdt = DbHelper.ExecuteDataTable(sql);
                    // An activity with no rows in Web_ActivityGroup is open to every group and is
                    // always kept. Otherwise it is imported once for each group row that matches,
                    // so duplicate group rows would add it more than once.
                    if (newdt.Rows.Count != 0)
                    {
                        for (int j = 0; j < newdt.Rows.Count; j++)
                        {
                            if (newdt.Rows[j]["UserGroupID"].ToString() == actgroup) //对比会员组
                            {
                                td.ImportRow(dt.Rows[i]);
                            }
                        }
                    }
                    else
                    {
                        td.ImportRow(dt.Rows[i]);
                    }
                }
            }
            else
            {
                // When no activity qualifies, the empty result table is returned as it is.
                td = dt;
            }
            return td;
        }

        /// <summary>
        /// 获取活动的优惠券
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetIndexactivitycoupon(string id, string FieldList)
        {
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            // Returns the coupons linked to the activity through Web_ActivityCoupon, as whole
            // Web_Coupon rows.
            string sql = "SELECT c.* FROM Web_Coupon c INNER JOIN Web_ActivityCoupon ac ON ac.CouponID = c.ID WHERE ac.ActivityID = " + id;
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 获取活动的赠品
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param> 
        /// <returns></returns>
        public DataTable GetIndexactivitygift(string id, string FieldList)
        {
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            // Returns the full product rows of the activity's gifts, reached through
            // Web_ActivityGift.
            string sql = "SELECT p.* FROM Web_Product p INNER JOIN (SELECT * FROM Web_ActivityGift WHERE ActivityID = " + id + ") ag ON ag.ProductID = p.ID ";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获得订单参与的活动
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetIndexorderactivity(string id, string FieldList)
        {
            id = id.Replace("[", "").Replace("]", "");
            string sql = string.Empty;
            // Same rules as GetIndexcartactivity, but the products come from the order's lines in
            // Web_OrderProduct, and the id is used as the order number.
            sql = "SELECT * FROM Web_Activity ";
            sql += "WHERE (StartDate < NOW() AND EndDate > NOW()) ";
            sql += "AND ";
            sql += "(isbindproduct = 0 ";
            sql += "OR ID IN (SELECT ActivityID FROM Web_ActivityProduct WHERE ProductID IN (SELECT productID FROM Web_OrderProduct WHERE OrderNumber = '" + EscapeSqlText(id) + "')) )";
            DataTable td;
            DataTable dt = DbHelper.ExecuteDataTable(sql);  //参与活动的集合
            string actgroup;  //活动的会员组
            string username = string.Empty;    //用户名
            if (dt.Rows.Count != 0)
            {
                td = dt.Clone();
                // The user name is read from the order with this Number, and then that user's
                // GroupID is compared with each activity's groups.
                username = DbHelper.ExecuteString("SELECT UserName FROM Web_Order WHERE Number = '" + EscapeSqlText(id) + "'");      //得到用户名
                actgroup = DbHelper.ExecuteString("SELECT GroupID FROM Web_User WHERE Name = '" + EscapeSqlText(username) + "'"); //根据订单的用户名获得此用户的用户组
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //判断用户组
                    sql = "SELECT UserGroupID FROM Web_ActivityGroup WHERE ActivityID =" + dt.Rows[i]["ID"].ToString();
                    DataTable newdt = DbHelper.ExecuteDataTable(sql);
                    if (newdt.Rows.Count != 0)
                    {
                        for (int j = 0; j < newdt.Rows.Count; j++)
                        {
                            if (newdt.Rows[j]["UserGroupID"].ToString() == actgroup) //对比会员组
                            {
                                td.ImportRow(dt.Rows[i]);
                            }
                        }
                    }
                    else
                    {
                        td.ImportRow(dt.Rows[i]);
                    }
                }
            }
            else
            {
                td = dt;
            }
            return td;
        }
        /// <summary>
        /// 会员搜索 空的优惠券
        /// </summary>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetIndexusercouponnull(string id, string FieldList)
        {
            id = id.Replace("[", "").Replace("]", "");
            string sql = string.Empty;
            // Single-argument ISNULL is used as a test that UserName is null. The query returns at
            // most one unassigned, unused coupon of the given coupon id.
            sql = "SELECT TOP 1 * FROM Web_UserCoupon WHERE ISNULL(UserName) AND IsUsed = 0 AND CouponID = " + id;
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion 首页搜索服务

        #region IDataProvider 成员


        public DataTable GetEmailConfig()
        {
            // Lists every email configuration with the newest first.
            const string sql = "SELECT * FROM Web_EmailConfig  ORDER BY [id] DESC";
            return DbHelper.ExecuteDataTable(sql);
        }


        public DataTable GetEmailConfigById(string id)
        {
            // The id is unquoted, so it must be numeric text.
            string sql = "SELECT * from Web_EmailConfig WHERE [id]=" + id;
            return DbHelper.ExecuteDataTable(sql);
        }


        public DataTable GetEmailConfigDefault()
        {
            // IsUsed = 1 marks the default sending configuration. The insert and edit methods
            // below clear this flag on other rows when they save a default.
            const string sql = "SELECT * FROM Web_EmailConfig  WHERE IsUsed=1";
            return DbHelper.ExecuteDataTable(sql);
        }


        public int InsertEmailConfig(EmailConfig info)
        {
            int k = 0;
            string sql = "";
            // The flags are cleared before the insert, so the new row ends up as the only one with
            // IsUsed = 1. The count returned is that of the insert alone.
            if (info.IsUsed == 1)   //如果是默认的邮件发送信息，那必会把其它换成默认的关闭
            {
                sql = "UPDATE Web_EmailConfig SET IsUsed=0 ";
                k = DbHelper.ExecuteNonQuery(sql);
            }

            sql = "INSERT INTO Web_EmailConfig("
                + "[Smtp], "
                + "SendType, "
                + "[Port], "
                + "[Name], "
                + "LoginID, "
                + "LoginPass,"
                + "RevertEmail,"
                + "[Code],"
                + "IsDel,"
                + "IsUsed) VALUES ('"
                + EscapeSqlText(info.Smtp) + "','"
                + EscapeSqlText(info.SendType) + "','"
                + EscapeSqlText(info.Port) + "','"
                + EscapeSqlText(info.Name) + "','"
                + EscapeSqlText(info.LoginID) + "','"
                + EscapeSqlText(info.LoginPass) + "','"
                + EscapeSqlText(info.RevertEmail) + "','"
                + EscapeSqlText(info.Code) + "','"
                + EscapeSqlText(info.IsDel) + "','"
                + EscapeSqlText(info.IsUsed) + "')";


            return DbHelper.ExecuteNonQuery(sql);
        }


        public int EditEmailConfig(EmailConfig info, string id)
        {
            int k = 0;
            string sql = "";

            // Overwrites every field except IsDel on the configuration with this id.
            sql = "UPDATE Web_EmailConfig SET "
                + "[Smtp] = '" + EscapeSqlText(info.Smtp) + "',"
                + "SendType = '" + EscapeSqlText(info.SendType) + "',"
                + "[Port] = '" + EscapeSqlText(info.Port) + "',"
                + "[Name] = '" + EscapeSqlText(info.Name) + "',"
                + "LoginID = '" + EscapeSqlText(info.LoginID) + "',"
                + "LoginPass = '" + EscapeSqlText(info.LoginPass) + "',"
                + "RevertEmail = '" + EscapeSqlText(info.RevertEmail) + "',"
                + "[Code] = '" + EscapeSqlText(info.Code) + "',"
                + "IsUsed = '" + EscapeSqlText(info.IsUsed) + "' WHERE [id] = " + id + " ";


            k = DbHelper.ExecuteNonQuery(sql);

            // When no row was updated, 0 is returned and the other rows are left as they were.
            // When the edited row is the default, the IsUsed flags on all other rows are cleared,
            // and that count is returned.
            if (k > 0)
            {
                if (info.IsUsed == 1)   //如果是默认的邮件发送信息，那必会把其它换成默认的关闭
                    sql = "UPDATE Web_EmailConfig SET IsUsed=0 WHERE id <>" + id + "";
                return DbHelper.ExecuteNonQuery(sql);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 删除邮件配置
        /// </summary>
        /// <param name="ids">编码集</param>
        /// <returns></returns>
        public int DeleteEmailConfig(string ids)
        {
            // ids is a comma-separated list placed inside IN(...).
            string sql = "DELETE from web_EmailConfig WHERE [id] in(" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion
    }
}
