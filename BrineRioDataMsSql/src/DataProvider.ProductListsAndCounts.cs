/*
 * Builds SQL Server statements for storefront product pages and a few admin counters by joining
 * caller-supplied ids, field lists and keywords into query text, then passes that text to DbHelper
 * to get a DataTable, a single value as a string, or an affected-row count. Id arguments are
 * usually stripped of square brackets and then filtered through ToSqlNumber. Text arguments go
 * through ToSqlText, and a '$' in a field list becomes a column separator. GetIndexfittingsearch
 * goes further and turns fitting rows into one row per fitting type, holding ready-made HTML
 * inputs. None of these methods keeps fields of its own in this file.
 */
using System;
using System.Text;
using System.Data;
using BrineRio.Config;
using System.Web;

namespace BrineRio.Data.MsSql
{
    public partial class DataProvider:IDataProvider
    {

        #region 产品搭配套餐
        /// <summary>
        /// Returns one row per fitting type offered with product id. ID holds the fitting product
        /// of the first row seen for that type, Name and TID hold the type's name and id, and Value
        /// holds the concatenated HTML inputs for every fitting of that type.
        /// </summary>
        public virtual DataTable GetIndexfittingsearch(string id)
        {
            // Brackets go first, and then everything except digits, commas and allowed minus signs
            // is dropped, so "[12]" becomes "12".
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            //WEB_FITTING		web_fittingtype		web_product        
            string sql = @" SELECT
		P.ID,
               P.Name,
               P.ShortName,
               P.[Name] AS Pname,
               F.Price,
               T.[Name] AS Tname,
               T.ID AS TID,
               T.[Name] AS [VALUE],
               IsSingle,
               IsNeed,
               P.Storage
FROM
		    Web_Fitting F
INNER JOIN
		Web_Product P
ON
			P.ID = F.FittingID
INNER JOIN
		Web_FittingType T
ON
			T.ID = F.FittingTypeID
WHERE
		    F.ProductID = " + id + "";

            DataTable dtsource = DbHelper.ExecuteDataTable(sql);
            // The result table is built by hand, and all four columns default to string type, so
            // every value is copied in with ToString().
            DataTable dtback = new DataTable("PropertyTable");
            dtback.Columns.Add("ID");
            dtback.Columns.Add("Name");
            dtback.Columns.Add("Value");
            dtback.Columns.Add("TID");
            DataRow dr;

            // The list begins with a comma and gets one after each TID, so each id is wrapped in
            // commas. With ",3,17," searching ",7," finds nothing, and type 7 is not mistaken for
            // 17.
            string tidlist = ",";
            for (int i = 0; i < dtsource.Rows.Count; i++)
            {
                // Only the first source row of each TID creates a result row. Later rows of the
                // same type just add markup to it in the second loop.
                if (tidlist.IndexOf("," + dtsource.Rows[i]["TID"].ToString() + ",") == -1)
                {
                    dr = dtback.NewRow();
                    dr["ID"] = dtsource.Rows[i]["ID"].ToString();
                    dr["Name"] = dtsource.Rows[i]["Tname"].ToString();
                    dr["TID"] = dtsource.Rows[i]["TID"].ToString();
                    dtback.Rows.Add(dr);
                    dtback.AcceptChanges();
                }
                // The TID is appended even when it was already present; repeats only lengthen the
                // string and do not change the IndexOf test.
                tidlist = tidlist + dtsource.Rows[i]["TID"].ToString() + ",";
            }

            string str = string.Empty;
            for (int i = 0; i < dtsource.Rows.Count; i++)
            {
                // The flag is reset for each fitting, so a "disabled" or "checked" set for one
                // product never spills onto the next.
                str = "";//防止首次进入判断值不为空
                for (int j = 0; j < dtback.Rows.Count; j++)
                {

                    // Result TIDs are unique, so each source row matches at most one result row
                    // and adds its markup there exactly once.
                    if (dtback.Rows[j]["TID"].ToString() == dtsource.Rows[i]["TID"].ToString())
                    {
                        // Only a Storage text of exactly "0" disables the input. Because str is
                        // then no longer empty, a required but out-of-stock fitting is shown
                        // disabled and not checked.
                        if (dtsource.Rows[i]["storage"].ToString() == "0")//判断库存是否大于0,如果不大于0则是默认按钮不能选。
                            str = "disabled";

                        // IsSingle "1" renders checkboxes and any other value renders radio
                        // buttons. All inputs of one type share the name fitting_<TID>, so the
                        // submitted form groups choices per type.
                        if (dtsource.Rows[i]["IsSingle"].ToString() == "1")
                        {
                            if (dtsource.Rows[i]["IsNeed"].ToString() == "1")
                            {
                                // Only a required fitting that is not disabled gets pre-checked.
                                if (str == "")
                                    str += " checked";
                                // Value starts as DBNull, whose ToString() is empty, so the first
                                // append yields just this markup. Each input carries the fitting
                                // product id as its value, a link to that product, its name and
                                // the added price.
                                dtback.Rows[j]["Value"] = dtback.Rows[j]["Value"] + "<input type=checkbox " + str + " name='fitting_" + dtback.Rows[j]["TID"].ToString() + "' value='" + dtsource.Rows[i]["ID"].ToString() + "'> <a href='../../product.aspx?id=" + dtsource.Rows[i]["ID"].ToString() + "' target='_blank'>" + dtsource.Rows[i]["Name"].ToString() + "</a>&nbsp;&nbsp;+<span>" + dtsource.Rows[i]["Price"].ToString() + "</span><br>";
                            }
                            else
                            {
                                // Optional fittings use the same markup, with str either empty or
                                // "disabled".
                                dtback.Rows[j]["Value"] = dtback.Rows[j]["Value"] + "<input type=checkbox " + str + " name='fitting_" + dtback.Rows[j]["TID"].ToString() + "' value='" + dtsource.Rows[i]["ID"].ToString() + "'> <a href='../../product.aspx?id=" + dtsource.Rows[i]["ID"].ToString() + "' target='_blank'>" + dtsource.Rows[i]["Name"].ToString() + "</a>&nbsp;&nbsp;+<span>" + dtsource.Rows[i]["Price"].ToString() + "</span><br>";
                            }
                        }
                        else
                        {
                            if (dtsource.Rows[i]["IsNeed"].ToString() == "1")
                            {
                                if (str == "")
                                    str += " checked";
                                dtback.Rows[j]["Value"] = dtback.Rows[j]["Value"] + "<input type=radio " + str + " name='fitting_" + dtback.Rows[j]["TID"].ToString() + "' value='" + dtsource.Rows[i]["ID"].ToString() + "'> <a href='../../product.aspx?id=" + dtsource.Rows[i]["ID"].ToString() + "' target='_blank'>" + dtsource.Rows[i]["Name"].ToString() + "</a>&nbsp;&nbsp;+<span>" + dtsource.Rows[i]["Price"].ToString() + "</span><br>";
                            }
                            else
                            {
                                dtback.Rows[j]["Value"] = dtback.Rows[j]["Value"] + "<input type=radio " + str + " name='fitting_" + dtback.Rows[j]["TID"].ToString() + "' value='" + dtsource.Rows[i]["ID"].ToString() + "'> <a href='../../product.aspx?id=" + dtsource.Rows[i]["ID"].ToString() + "' target='_blank'>" + dtsource.Rows[i]["Name"].ToString() + "</a>&nbsp;&nbsp;+<span>" + dtsource.Rows[i]["Price"].ToString() + "</span><br>";
                            }
                        }
                    }
                }
            }


            return dtback;
        }
        #endregion

        #region product浏览记录
        /// <summary>
        /// Gets products that were viewed starting from product id: the 99 ProductIDs with the most
        /// Web_ProductView rows for that FromID. The outer SELECT has no ORDER BY, so that ranking
        /// is not carried into the result order.
        /// </summary>
        public virtual DataTable GetIndexproductviewnext(string id, string FieldList)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            // A list such as "ID$Name$Price" becomes "ID,Name,Price" and is placed straight into
            // the SELECT clause.
            FieldList = FieldList.Replace("$", ",");

            string sql = " SELECT	" + FieldList + "	  FROM		Web_Product  WHERE		id  IN  (     SELECT		TOP 99                 ProductID     FROM		Web_ProductView     WHERE		FromID = " + id + "     GROUP BY	ProductID, FromID     ORDER BY	COUNT(ProductID) DESC,                ProductID DESC  )";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 文章推荐商品
        /// <summary>
        /// Lists the products attached to article id through Web_ArticleProduct, returning the
        /// requested columns.
        /// </summary>
        public virtual DataTable GetIndexarticlemall(string id, string FieldList)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            string sql = @"  SELECT	" + FieldList + @" FROM	    web_product WHERE	    id IN (   SELECT	ProductID    FROM	    Web_ArticleProduct    WHERE	    ArticleID = " + id + "  )";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 搭配套餐
        /// <summary>
        /// Returns up to eight full Web_Product rows in random order. They come from the union of
        /// products that appeared in the same orders as product id, excluding itself, and up to
        /// eight recommended products other than id.
        /// </summary>
        public virtual DataTable GetIndexproductorder(string id, string FieldList)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");

            // ORDER BY NEWID() shuffles the candidates on every call before TOP 8 cuts them, and
            // UNION removes ids found by both branches.
            string sql = "  SELECT TOP 8 * FROM Web_Product  WHERE ID IN  (SELECT ProductID AS ID FROM Web_OrderProduct WHERE OrderNumber IN (SELECT DISTINCT OrderNumber FROM Web_OrderProduct WHERE ProductID = " + id + ") AND ProductID <> " + id + " UNION  SELECT TOP 8 ID FROM Web_Product WHERE ID <> " + id + " AND IsRecommond = 1) ORDER BY NEWID() DESC";

            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 相关商品
        /// <summary>
        /// Related products are those product id links to, plus those that link to id with IsSingle
        /// = 1, with id itself excluded and results ordered by OrderID descending. A link without
        /// IsSingle = 1 therefore shows only on the linking product's page.
        /// </summary>
        public virtual DataTable GetIndexproductlink(string id, string FieldList)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            string sql = " SELECT " + FieldList + " FROM Web_Product WHERE ID IN ((SELECT	ID  FROM	    web_product WHERE	   ( id IN (   SELECT	linkto    FROM	web_productlink    WHERE	productid = " + id + "  ) OR		id IN	 (   SELECT	productid    FROM	web_productlink   WHERE	linkto = " + id + "    AND		IsSingle = 1 ) ) AND id <> " + id + ") ) Order BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 产品活动
        /// <summary>
        /// Takes three products of activity id, highest ProductID first, from the join of activity
        /// rows and products.
        /// </summary>
        public virtual DataTable GetIndexactivityproduct(string id, string FieldList)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");

            string sql = @" SELECT	    TOP 3 " + FieldList + " FROM	    Web_ActivityProduct AP INNER JOIN Web_Product P ON P.id = AP.ProductID WHERE	    activityid = " + id + @" ORDER BY    AP.ProductID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 产品评论
        public virtual DataTable GetIndexproductreview(string id, string FieldList)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            // Only the exact string "*" is expanded. Any other list is used as given after the '$'
            // swap.
            if (FieldList.Equals("*"))
            {
                // The counters are wrapped in ISNULL so reviews with no votes report 0 instead of
                // NULL.
                FieldList = @" [ID]
                              ,[ProductID]
                              ,[Date]
                              ,[UserName]
                              ,[Star]
                              ,[Title]
                              ,[Content]
                              ,[IP]
                              ,[Remark]
                              ,[RemarkDate]
                              ,[IsRemark]
                              ,[IsPass]
                              ,[IsDel]
                              ,[ReviewTo]
                              ,isnull([reviewcount],0) AS reviewcount
                              ,isnull([goodcount],0) AS goodcount
                              ,isnull([badcount],0) AS badcount
                                ";
            }
            else
            {
                FieldList = FieldList.Replace("$", ",");
            }
            // Only approved reviews of the product are returned, newest id first.
            string sql = " SELECT	    " + FieldList + " FROM	    web_productreview WHERE	    productid = " + id + @" AND         Ispass = 1   ORDER BY    id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 产品咨询
        /// <summary>
        /// Returns questions on the product that have a reply (isremark = 1) and are not deleted,
        /// newest first.
        /// </summary>
        public virtual DataTable GetIndexproductask(string id)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            string sql = " SELECT	    * FROM	    web_productask WHERE	    productid = " + id + @" AND         isremark = 1   AND         IsDel = 0 ORDER BY    id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 产品回复
        public virtual DataTable GetIndexproductreviewto(string id)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            // Replies to a review are listed oldest first, so they read in conversation order.
            string sql = " SELECT	    * FROM	    Web_ProductReviewReply WHERE	    ReplyTo = " + id + @" AND         Ispass = 1   ORDER BY    id ASC";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 首页产品评论浏览
        public virtual DataTable GetIndexproductreviewindex(string FieldList)
        {
            FieldList = FieldList.Replace("$", ",");
            // This covers approved reviews across all products, with no TOP limit, newest first.
            string sql = " SELECT	    " + FieldList + " FROM	    web_productreview WHERE	    Ispass = 1   ORDER BY    id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 产品感言
        public virtual DataTable GetIndexproductganyan(string id, string FieldList)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            // Gets the five newest thanks entries for the product.
            string sql = " SELECT	    TOP 5 " + FieldList + " FROM	    web_productThanksgiver WHERE	    productid = " + id + @" ORDER BY    id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        public virtual string GetIndexpreproduct(string id)
        {
            // The previous product is the one with the largest id below the given id.
            string sql = "SELECT TOP 1 id FROM Web_Product WHERE id < " + ToSqlNumber(id) + " ORDER BY id DESC";
            return DbHelper.ExecuteString(sql);
        }
        public virtual string GetIndexnextproduct(string id)
        {
            // The next product is the one with the smallest id above the given id.
            string sql = "SELECT TOP 1 id FROM Web_Product WHERE id > " + ToSqlNumber(id) + " ORDER BY id ASC";
            return DbHelper.ExecuteString(sql);
        }

        #endregion

        #region 属性检索
        public virtual DataTable GetIndexlistproperty(string id, string pid)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            // Selected property ids arrive joined by "||": "[3]||[5]" loses its brackets, becomes
            // "3,5" and yields NOT IN (3,5).
            pid = ToSqlNumber(pid.Replace("[", "").Replace("]", "").Replace("||", ","));
            // Offers properties used by any product in category id that are not already chosen.
            string sql = @"  SELECT		PP.ID AS PID,              PP.[Name]  FROM		Web_Property PP  WHERE		PP.ID NOT IN (" + pid + @")  AND         pp.ID IN   (      SELECT		PID       FROM		Web_PropertyView PV      INNER JOIN		Web_Product P      ON			P.ID = PV.ProductID      WHERE		P.CategoryID = " + id + "  )";
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// Returns each property value with its product count for the category filter page,
        /// narrowed by keyword and by the values already chosen.
        /// </summary>
        public virtual DataTable GetIndexlistvalue(string id, string vid, string pid, string wd)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            vid = ToSqlNumber(vid.Replace("[", "").Replace("]", "").Replace("||", ","));
            pid = ToSqlNumber(pid.Replace("[", "").Replace("]", "").Replace("||", ","));
            wd = ToSqlText(wd.Replace("[", "").Replace("]", ""));

            // vid and pid are parallel lists: entry i of vid is a value of property entry i of
            // pid. pid must have at least as many entries as vid, or txtPid[i] throws
            // IndexOutOfRangeException.
            string[] txt = vid.Split(',');
            string[] txtPid = pid.Split(',');

            // The base set is on-sale products in the category whose name contains wd. An empty wd
            // gives LIKE '%%', which matches any non-null name.
            string sql = @"   SELECT		ValueID,               [Value],                COUNT([Value]) AS [COUNT],               PID   FROM		Web_PropertyView   WHERE		ProductID     IN        (               SELECT		ID               FROM		Web_Product               WHERE		CategoryID = " + id + @"              AND 		IsOnSale = 1               AND 		[Name] LIKE '%" + wd + @"%'        ) ";

            //判断是否有搜索值，如果有则加入搜索值
            if (vid != "0")
            {
                // The loop starts at index 1, so the first entry of each list is never used as a
                // filter.
                for (int i = 1; i < txt.Length; i++)
                {
                    // Each chosen value adds its own IN condition, so a product must carry all
                    // chosen values. With vid "0,12,15" and pid "0,3,4", it must have value 12 of
                    // property 3 and value 15 of property 4.
                    sql += @"   AND		ProductID	   IN	       (              SELECT		ProductID              FROM		Web_PropertyView              WHERE		(ValueID = " + txt[i] + " AND Pid = " + txtPid[i] + @")       ) ";
                }
            }

            // Grouping by value and property makes COUNT the number of matching property rows per
            // value.
            sql += "   GROUP BY	ValueID,[Value],PID";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 类目检索
        public virtual DataTable GetIndexlistcategory(string id, string wd)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            wd = ToSqlText(wd.Replace("[", "").Replace("]", ""));
            string tid = id;
            // For category 5, id becomes "5," so the searches below look for ",5,". For 0 it
            // becomes empty and the search key is a lone comma.
            if (id != "0")
            {
                id += ",";
            }
            else
            {
                id = "";
            }
            string chlid;

            // The expression returns the id of the child of the selected category that lies on
            // each product's path. With CategoryFamily ",1,5,9," and id "5,", RIGHT keeps the "9,"
            // after ",5,", CategoryID 12 makes "9,12,", and LEFT up to the first comma gives "9".
            // For a product sitting directly in a child, with family ",1,5," and CategoryID 9, the
            // right part is empty and the result is "9". For id 0 it yields the top-level
            // ancestor.
            chlid = "   LEFT(" +       //返回左字符串剔除头部的逗号   
                                        "   RIGHT(" +      //将当前节点旗下相同字符去除返回剩余右字符串     
                                        "       CategoryFamily," + //该表中的CategoryFamily字段    
                                        "       LEN(CategoryFamily) " +       //获取左字符串长度 
                                        "       - " +
                                        "       CHARINDEX( " +       //寻找字符串起始位置    
                                        "           ',"+id+"'," +    //找前后为逗号的字符
                                        "           CategoryFamily " +
                                        "       ) " +
                                        "       +1 " +        //去除"匹配左字符串"的第一个字符 
                                        "       -LEN(',"+id+"') " +          //去除"匹配左字符串"的后一个字符
                                        "   ) + LTRIM(RTRIM(STR(CategoryID))) + ','," +   //添加当前节点ID    
                                        "   CHARINDEX( " +       //寻找逗号位置 
                                        "       ','," +  //该处的逗号   
                                        "       RIGHT( " +      //将左字符串剩余字符进行逗号主键匹配   
                                        "           CategoryFamily, " +   //该字段 
                                        "           LEN(CategoryFamily)  " +        //获取右字符串长度 
                                        "           - " +
                                        "           CHARINDEX(  " +       //寻找字符串起始位置 
		                                "                ',"+id+"'," +    //找前后为逗号的字符
                                        "               CategoryFamily " +     
                                        "           ) " +
                                        "           +1 " +        //去除"匹配右字符串"的第一个字符 
                                        "           - " +
                                        "           LEN(',"+id+"') " +       //去除"匹配右字符串"的后一个字符
                                        "       ) + LTRIM(RTRIM(STR(CategoryID))) + ',' " +    //添加当前节点ID  
                                        "   )-1 " +       //获取最后一个逗号的位置  
                                        ")";

            // Counts matching products per child category and joins that child id to Web_Category
            // for its name. The "(1=1 " opened here is closed after the keyword conditions are
            // appended.
            string sql = "   SELECT		" + chlid + " AS ID,             COUNT(" + chlid + ") AS [Count],            C.[Name]  FROM		Web_Product P  INNER JOIN	Web_Category C  ON			C.ID = " + chlid + " WHERE		1=1 AND (1=1 ";  //读取产品表里的CategoryFamily下面的子编号加入到"COUNT(2,3,34)"中，读取类目表里相应编号的名称
            string[] arrwd;
            StringBuilder strwd = new StringBuilder();
            // With a space present, every word must appear in the name or the first 1000
            // characters of Content. Consecutive spaces produce empty words that match anything.
            if (wd.IndexOf(" ") != -1)
            {
                arrwd = wd.Split(' ');
                if (arrwd.Length > 0)
                {
                    strwd.Append(" AND ( 1 = 1");
                    for (int i = 0; i < arrwd.Length; i++)
                    {
                        strwd.Append(" AND (P.[Name] LIKE '%" + arrwd[i] + "%' OR CAST(P.Content AS NVARCHAR(1000)) LIKE '%" + arrwd[i] + "%')");
                    }
                    strwd.Append(" )");
                }
            }
            else
            {
                strwd.Append(" AND (P.[Name] LIKE '%" + wd + "%' OR CAST(P.Content AS NVARCHAR(1000)) LIKE '%" + wd + "%')");
            }
            // Since AND binds tighter than OR, a product number containing the whole search text
            // is enough on its own. The enclosing parenthesis keeps that OR away from the category
            // and stock filters.
            strwd.Append(" OR P.[Number] LIKE '%" + wd + "%'");
            sql = sql + strwd.ToString() + ")";//调用搜索变量
            // The family must contain ",id,". The selected category itself and category 0 are
            // excluded, and the product must be on sale with at least one unit in stock.
            sql = sql + "   " +
                "AND\t\t" +
                "CHARINDEX(',"+id+"', CategoryFamily) > 0  AND\t\t" +
                "CategoryID <> " + tid + "" +
                " AND\t\t" +
                "IsOnSale = 1  AND Storage >= 1 AND categoryID <> 0 GROUP\t\tBY " + chlid + ",C.[Name]";
            return DbHelper.ExecuteDataTable(sql);
        }

        #endregion

        #region  商品搜索
        /// <summary>
        /// Counts on-sale, in-stock search hits with the same keyword rules as the category facet.
        /// Here id is not stripped of brackets, and "0" means any category.
        /// </summary>
        public virtual string GetIndexsearchcount(string id, string wd)
        {
            id = ToSqlNumber(id);
            wd = ToSqlText(wd);
            string sql = "  SELECT\t\tCOUNT(*)  FROM\t\tWeb_Product  WHERE\t\t1=1 ";
            #region 长尾词搜索
            string[] arrWd;
            StringBuilder strWd = new StringBuilder();
            if (wd.IndexOf(" ") != -1)
            {
                arrWd = wd.Split(' ');
                if (arrWd.Length > 0)
                {
                    strWd.Append(" AND ( 1 = 1");
                    for (int i = 0; i < arrWd.Length; i++)
                    {
                        strWd.Append(" AND ([Name] LIKE '%" + arrWd[i] + "%' OR CAST(Content AS NVARCHAR(1000)) LIKE '%" + arrWd[i] + "%')");
                    }
                    strWd.Append(" )");
                }
            }
            else
            {
                strWd.Append(" AND ([Name] LIKE '%" + wd + "%' OR CAST(Content AS NVARCHAR(1000)) LIKE '%" + wd + "%')");
            }
            strWd.Append(" OR [Number] LIKE '%" + wd + "%'");
            #endregion

            if (id != "0")
            {
                // A product matches if it sits in the category, has it in its family path, or
                // lists it among its extra categories. The commas around the id keep 5 from
                // matching 15.
                sql = sql + "  AND	       (              CategoryID = " + id + "       OR		CHARINDEX(',"+id+",', CategoryFamily) > 0        OR		CHARINDEX(',"+id+",', CategoryExtend) > 0        )";
            }
            // The keyword block is wrapped in "(1=1 ...)" so its trailing OR on Number stays
            // inside.
            sql = sql + @" AND (1=1 " + strWd.ToString() + ")";
            sql = sql + "  AND IsOnSale = 1  AND Storage >= 1 AND categoryID <> 0";
            return DbHelper.ExecuteString(sql);
        }
        #endregion

        #region 品牌下分类
        public virtual string GetIndexlistcategorycount(string id)
        {
            // Counts the categories whose HeadID is the given id, which are its direct children.
            string sql = "SELECT COUNT(*) FROM Web_Category WHERE HeadID = " + ToSqlNumber(id) + "";
            return DbHelper.ExecuteString(sql);
        }
        #endregion

        #region 检索栏目导航
        public virtual DataTable GetIndexlisttitle(string id)
        {
            id = ToSqlNumber(id);
            // Builds the breadcrumb: the category and every ancestor listed in its Family,
            // shallowest Level first. Both sides are wrapped in commas, so with Family "1,5" only
            // ids 1 and 5 match.
            string sql = @" SELECT		id,           [Name],           [Level] FROM		Web_Category WHERE		  CHARINDEX(    ',' + LTRIM(STR(id)) + ',',    ',' + (        SELECT		Family        FROM		Web_Category        WHERE		ID = " + id + @"    ) + ',' ) > 0 OR id = " + id + " ORDER BY [Level]";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 替换橱窗下的ProductList

        /// <summary>
        /// Counts on-sale products in category id, its descendants or its extra categories.
        /// </summary>
        public virtual string GetIndexcategorycount(string id)
        {
            id = ToSqlNumber(id);
            string sql = @" SELECT COUNT(*) FROM Web_Product  WHERE (CategoryID = " + id + @"  OR CHARINDEX('," + id + @",', CategoryFamily) > 0  OR CHARINDEX('," + id + @",', CategoryExtend) > 0)  AND IsOnSale = 1";
            // For id 0 the category query is replaced by a count of every on-sale product.
            if (id == "0")
            {
                sql = "SELECT COUNT(*) FROM Web_Product WHERE IsOnSale = 1";
            }
            return DbHelper.ExecuteString(sql);
        }
        #endregion
        #region 替换MallArticle文章
        public virtual DataTable GetIndexmallarticle(string id, string FieldList)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            // Lists the articles linked to product id through Web_ProductArticle.
            string sql = " SELECT  " + FieldList + " FROM	Web_Article A INNER JOIN Web_ProductArticle PA ON PA.ArticleID = A.ID WHERE	ProductID = " + id + "";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion
        #region 产品比较
        /// <summary>
        /// 读取商品比较信息
        /// </summary>
        public virtual DataTable GetIndexproductcompare(string ids, string FieldList)
        {
            ids = ids.Replace("[", "").Replace("]", "");
            // "[3]$[7]" becomes "3$7" and then "3,7", which is the IN list of compared products.
            ids = ToSqlNumber(ids.Replace("$", ","));
            FieldList = FieldList.Replace("$", ","); ;

            // A computed SavaPrice column, marketprice minus memberprice, is added after the
            // requested fields.
            string sql = @"SELECT " + FieldList + ",(marketprice-memberprice) AS SavaPrice FROM Web_Product WHERE id IN (" + ids + ")";

            return DbHelper.ExecuteDataTable(sql);
        }


        #endregion
        #region 商品留言搜索
        public virtual DataTable GetIndexproreviewsearch(string id, string FieldList, string ispass)
        {
            id = ToSqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            ispass = ispass.Replace("[", "").Replace("]", "");
            string sql = "SELECT " + FieldList + " FROM Web_ProductReview WHERE ProductID = " + id + " ORDER BY goodcount DESC";//默认综合排序
            // An ispass of "0" keeps only approved reviews. Any other value returns all reviews of
            // the product. Both branches sort by goodcount, highest first.
            if (ispass == "0")//选择写了商品评价的
            {
                sql = "SELECT " + FieldList + " FROM Web_ProductReview WHERE ProductID = " + id + " AND ispass = 1 ORDER BY goodcount DESC";
            }
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 提交商品评论

        public virtual int InsertNewProReview(BrineRio.Entity.ProductReview info)
        {
            // Every value is sent as a quoted text literal, including ProductID, Star and IsPass,
            // so numeric columns get them through SQL Server's implicit conversion.
            string sql = "INSERT INTO Web_ProductReview (  UserName,  Title, Content, ProductID,  Star,  IsPass,  IP  ) VALUES (  '" + ToSqlText(info.UserName) + "',  '" + ToSqlText(info.Title) + "',  '" + ToSqlText(info.Content) + "',  '" + ToSqlText(info.ProductID) + "',  '" + ToSqlText(info.Star) + "',  '" + ToSqlText(info.IsPass) + "',  '" + ToSqlText(info.IP) + "'  ) ";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion        
        #region 顾客配送建议
        public virtual DataTable GetIndexshippingadvice(string FieldList, string wd)
        {
            FieldList = FieldList.Replace("$", ",");
            wd = ToSqlText(wd.Replace("[", "").Replace("]", ""));
            string sql = "SELECT " + FieldList + " FROM Web_ShippingAdvice WHERE IsShow = 1 ORDER BY id DESC";//默认显示全部配送建议
            // With an order number, the result is that order's advice whether or not IsShow is
            // set. Without one, it is all advice marked for display.
            if (wd != "")//根据单号查询
            {
                sql = "SELECT " + FieldList + " FROM Web_ShippingAdvice WHERE ordernumber = '" + wd + "' ORDER BY id DESC";
            }
            return DbHelper.ExecuteDataTable(sql);

        }
        #endregion
        #region 记录产品搜索        
        /// <summary>       /// 记录产品搜索        /// </summary>   
        public virtual int RecordProductSearch(string wd)
        {
            wd = ToSqlText(wd);
            // Searches are counted per text. The first search inserts a row with Count 1, IsShow 1
            // and Type 0, and later searches increment Count on rows with that Name.
            string sql = "SELECT COUNT(*) FROM Web_SearchKey WHERE [Name] = '" + wd + @"' AND [Type] = 0";//产品搜索类型为0
            string count = DbHelper.ExecuteString(sql);
            if (count == "0")
            {
                sql = "INSERT INTO Web_SearchKey (Name, Count, IsShow, Type) VALUES ('" + wd + @"', 1, 1, 0)";//产品搜索类型为0
            }
            else
            {
                sql = "UPDATE Web_SearchKey SET Count = Count + 1 WHERE [Name] = '" + wd + @"'";
            }
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion
        #region 读取产品细节
        public virtual DataTable GetIndexDetailPrice(string propertys, string groupid)
        {
            // The price of one property combination is looked up only among valid price rows, and
            // the groupid argument fills the ProductID condition.
            string sql = "SELECT P.Price FROM Web_PriceDetail P INNER JOIN Web_ProductDetail D ON D.ID = P.ProductDetailID WHERE D.Propertys = '" + ToSqlText(propertys) + "' AND IsValid = 1 AND ProductID = " + ToSqlNumber(groupid);
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable GetIndexProductPrice(string productid, string trueProductId, string groupid)
        {
            // trueProductId is parsed directly, so a non-numeric value throws FormatException and
            // null throws ArgumentNullException before any query runs.
            string sql = "SELECT Price FROM Web_Price WHERE ProductID = " + ToSqlNumber(productid) + " AND TrueProductId=" + int.Parse(trueProductId) + " AND GroupID = " + ToSqlNumber(groupid) + "";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion
        #region 库房提示
        public virtual int InsertOutStock(BrineRio.Entity.OutStock info)
        {
            // The sign-up is stored as text values, with info.Date going into LatestDate.
            string sql = "INSERT INTO Web_OutStock(ProductID,Count,UserName,LatestDate,TrueName,Telephone,Address,Email,Remark) VALUES('" + ToSqlText(info.ProductID) + "','" + ToSqlText(info.Count) + "','" + ToSqlText(info.UserName) + "','" + ToSqlText(info.Date) + "','" + ToSqlText(info.TrueName) + "','" + ToSqlText(info.Telephone) + "','" + ToSqlText(info.Address) + "','" + ToSqlText(info.Email) + "','" + ToSqlText(info.Remark) + "') ";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion
        #region 更新商品收藏数
        public virtual int UpdateProductCollectCount(string id)
        {
            // Adds one to the product's CollectCount. Rows with an unmatched id are unchanged, and
            // the returned count is then 0.
            string sql = "UPDATE Web_Product SET CollectCount = CollectCount + 1 WHERE ID = " + ToSqlNumber(id) + "";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion
        #region 更新评论数
        public virtual int UpdateProductReviewCount(string id)
        {
            id = ToSqlNumber(id);
            // Recomputes both counters from approved reviews. With stars 5, 4 and 4 it stores SUM
            // 13 divided by COUNT 3. With no approved reviews, SUM is NULL, so NULL/0 stays NULL
            // and ISNULL stores 0.
            string sql = "UPDATE Web_Product SET ReviewCount = (SELECT COUNT(*) FROM Web_ProductReview WHERE IsPass=1 AND ProductId=" + id + "),StarCount=(SELECT ISNULL(SUM(Star)/COUNT(*),0) FROM Web_ProductReview WHERE IsPass=1 AND ProductId=" + id + ") WHERE ID=" + id + "";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion
        #region 更新商品销售数
        public virtual int UpdateProductBuyCount(string id)
        {
            // Adds one to BuyCount for the given product.
            string sql = "UPDATE Web_Product SET BuyCount = BuyCount + 1 WHERE ID = " + ToSqlNumber(id) + "";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion
        #region 搜索可用变量
        /// <summary>
        /// 获取未处理的库房提示数量
        /// </summary>
        public virtual string GetOutStockCount()
        {
            // Counts stock-notice requests still marked as not dealt with.
            string sql = "SELECT COUNT(*) FROM Web_OutStock WHERE IsDeal = 0";
            return DbHelper.ExecuteString(sql);
        }
        /// <summary>
        /// 获取未处理的文章评论数量
        /// </summary>
        public virtual string GetUnPassArticleReviewCount()
        {
            // The inner join counts only unapproved reviews whose article still exists.
            string sql = "SELECT COUNT(*) FROM Web_ArticleReview AR INNER JOIN Web_Article A ON A.ID = AR.ArticleID WHERE AR.IsPass = 0";
            return DbHelper.ExecuteString(sql);
        }
        /// <summary>
        /// 获取各个日期段的订单数量
        /// </summary>
        public virtual string GetOrderCountByDate(string date)
        {
            // date is a number of days back: "0" is today and "1" is yesterday, since DATEDIFF(d)
            // counts calendar-day boundaries. Only orders with StatusID 0 count.
            string sql = "SELECT COUNT(*) FROM Web_Order WHERE StatusID = 0 AND DATEDIFF(d,[Date],GETDATE()) = " + ToSqlNumber(date);
            return DbHelper.ExecuteString(sql);
        }

        /// <summary>
        /// 获取各个时间段的订单总额
        /// </summary>
        public virtual string GetOrderPriceByDate(string date)
        {
            // Sums Price over the same day and status filter. With no matching orders, SUM returns
            // NULL.
            string sql = "SELECT SUM(Price) FROM Web_Order WHERE StatusID = 0 AND DATEDIFF(d,[Date],GETDATE()) = " + ToSqlNumber(date);
            return DbHelper.ExecuteString(sql);
        }
        #endregion
        #region 分类管理
        public virtual DataTable GetMaxCategoryLevel()
        {
            // Returns each category depth in use once.
            string sql = "SELECT DISTINCT([Level]) AS [Level] FROM Web_Category";
            return DbHelper.ExecuteDataTable(sql);
        }
        public virtual DataTable GetCategoryAllChild(string id)
        {
            // Lists direct children of a category with a count of their own children, so a tree
            // view can tell which nodes expand.
            string sql = "SELECT ID,[Name],[Level],keywords,(SELECT COUNT(*) FROM Web_Category WHERE HeadID = C.ID) AS ChildCount FROM Web_Category C WHERE HeadID = " + ToSqlNumber(id) + " ORDER BY orderID DESC, ID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 产品相关
        public virtual DataTable GetLastProduct(string id)
        {
            // Returns the whole previous product row, unlike GetIndexpreproduct, which returns
            // only its id.
            string sql = "SELECT TOP 1 * FROM Web_Product WHERE id < " + ToSqlNumber(id) + " ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        public virtual DataTable GetNextProduct(string id)
        {
            string sql = "SELECT TOP 1 * FROM Web_Product WHERE id > " + ToSqlNumber(id) + " ORDER BY id ASC";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual string GetIndexproductreviewcount(string id)
        {
            // Counts approved, undeleted top-level reviews; rows with a non-zero ReviewTo are left
            // out.
            string sql = "SELECT COUNT(*) FROM Web_ProductReview WHERE ProductID = " + ToSqlNumber(id) + " AND ReviewTo = 0 AND IsPass = 1 AND IsDel = 0";
            return DbHelper.ExecuteString(sql);
        }
        #endregion

        #region SQL值处理
        /// <summary>
        /// Null becomes an empty string, and each single quote is doubled so the value stays inside
        /// a quoted literal: it's becomes it''s.
        /// </summary>
        private static string ToSqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Keeps digits and commas, plus a minus sign only at the start or right after a comma.
        /// "-3,-4x" gives "-3,-4", "5-2" gives "52", "1.5" gives "15", and null or text without
        /// digits gives "".
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            if (value == null)
                return "";
            StringBuilder number = new StringBuilder();
            foreach (char ch in value)
            {
                if (ch >= '0' && ch <= '9')
                    number.Append(ch);
                else if (ch == ',')
                    number.Append(ch);
                else if (ch == '-' && (number.Length == 0 || number[number.Length - 1] == ','))
                    number.Append(ch);
            }
            return number.ToString();
        }
        #endregion

    }
}
