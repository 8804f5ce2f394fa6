/*
 * Builds SQL text for the storefront's product pages, runs it through DbHelper, and returns
 * DataTables or single values. The results cover viewed-together and linked products, images,
 * properties, fittings, filtered search results, neighbouring IDs, reviews and category facets.
 * Several methods reshape query rows into new tables whose Value column holds ready-made HTML
 * select, option, checkbox or radio markup. Search and facet methods accept ID strings joined by
 * "||" and turn them into comma lists. GetIndexlistcategory hands its rows to CountToNewTable,
 * which tallies them per child category.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using BrineRio.Common;
using BrineRio.Config;

using System.Web;

namespace BrineRio.Data.Access
{
    public partial class DataProvider : IDataProvider
    {

        #region 商品浏览记录
        /// <summary>
        /// 取得浏览过此商品的用户还浏览过的商品
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="count">数量</param>
        /// <param name="FieldList">字段列表</param>
        /// <returns></returns>
        public DataTable GetViewNextById(string id, string count, string FieldList)
        {
            // Only the empty string falls back to 10; any other value, including null, is passed
            // straight to SqlNumber.
            if (count == "")
                count = "10";

            // The inner query ranks the products viewed from this FromID by how often each was
            // recorded, with the higher ProductID winning ties. The outer query then reads
            // FieldList columns for those IDs. FieldList is spliced in verbatim, and the outer
            // SELECT has no ORDER BY, so the ranking does not fix the row order.
            string StrSql = " SELECT	"+FieldList+"	  FROM		Web_Product  WHERE		[id]  IN  (     SELECT		TOP " + SqlNumber(count) + "                 ProductID     FROM		Web_ProductView     WHERE		FromID = " + SqlNumber(id) + "     GROUP BY	ProductID, FromID     ORDER BY	COUNT(ProductID) DESC,                ProductID DESC  )";

            return DbHelper.ExecuteDataTable(StrSql);
        }
        #endregion
        #region 产品人气点击次数自动加1
        public int RecordProductHits(string id)
        {

            // The increment is computed by the database from the stored HitCount. The affected-row
            // count from DbHelper is returned unchanged.
            string strSql = "UPDATE Web_Product SET HitCount = HitCount + 1 WHERE ID = " + SqlNumber(id) + "";

            return DbHelper.ExecuteNonQuery(strSql);

        }
        #endregion
        #region 商品相关商品
        /// <summary>
        /// 相关商品
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="count">数量</param>
        /// <returns></returns>	
        public DataTable GetLinkProductById(string id, string count)
        {
            if (count == "")
                count = "5";
            // Links are followed both ways: products this one links to, plus products linking to
            // it whose link has IsSingle = 0. TOP caps the combined set, and with no ORDER BY the
            // database decides which rows survive the cap.
            string StrSql = "SELECT	TOP "+SqlNumber(count)+" * " +
                            "FROM	    web_product " +
                            "WHERE	    [id] IN(   SELECT	linkto" +
                            "    FROM	web_productlink" +
                            "    WHERE	productid = "+SqlNumber(id)+" )" +
                            "OR		id IN	(   SELECT	productid" +
                            "    FROM	web_productlink" +
                            "   WHERE	linkto = "+SqlNumber(id)+"" +
                            "    AND		IsSingle = 0)";

            return DbHelper.ExecuteDataTable(StrSql);
        }
        /// <summary>
        /// 商品图片
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="count">数量</param>
        /// <returns></returns>	
        public DataTable GetProductImg(string id, string count)
        {
            if (count == "")
                count = "5";
            // Returns up to count image rows for the product in no stated order.
            string StrSql = "SELECT	TOP " + SqlNumber(count) + " * " +
                            "FROM	    web_productimg " +
                            "WHERE	    productid = " + SqlNumber(id);

            return DbHelper.ExecuteDataTable(StrSql);
        }
        /// <summary>
        /// 文章相关商品
        /// </summary>
        /// <param name="id">文章ID</param>
        /// <param name="count">数量</param>
        /// <returns></returns>	
        public DataTable GetProductLinkArticle(string id, string count)
        {
            if (count == "")
                count = "5";
            // Products attached to the article, highest product ID first, capped at count.
            string StrSql = "SELECT	TOP " + SqlNumber(count) + " * FROM Web_Product WHERE ID IN " +
                            "(SELECT ProductID FROM	    web_articleproduct " +
                            "WHERE	    ArticleID = " + SqlNumber(id) + ") ORDER BY ID DESC";
            return DbHelper.ExecuteDataTable(StrSql);
        }
        /// <summary>
        /// 自定义属性
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="count">数量</param>
        /// <returns></returns>	
        public DataTable GetProductSelfProperty(string id, string count)
        {
            if (count == "")
                count = "5";
            // Same rows as GetProductProperty but limited by TOP count.
            string StrSql = "SELECT	TOP " + SqlNumber(count) + " * " +
                            "FROM	    web_productproperty " +
                            "WHERE	    productid = " + SqlNumber(id);

            return DbHelper.ExecuteDataTable(StrSql);
        }
        /// <summary>
        /// 商品属性
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>	
        public DataTable GetProductProperty(string id)
        {
            // Every property row of the product, with no limit.
            string StrSql = "SELECT	* " +
                            "FROM	    web_productproperty " +
                            "WHERE	    productid = " + SqlNumber(id);

            return DbHelper.ExecuteDataTable(StrSql);
        }

        /// <summary>
        /// 取得某商品所在分类及其上级分类
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>	
        public DataTable GetIndexproducttitle(string id)
        {
            // The Family of the product's category is a comma list of ancestor IDs. Wrapping both
            // the list and each candidate ID in commas makes INSTR match whole IDs only. For
            // example, Family "1,4" becomes ",1,4,", so id 4 (",4,") matches and id 14 (",14,")
            // does not. The OR adds the category itself, and rows come back in ascending Level.
            string StrSql = " SELECT		[id],           [Name],           [Level] FROM		Web_Category WHERE		  INSTR(    ',' + LTRIM(STR([id])) + ',' ,    ',' + (        SELECT		Family        FROM		Web_Category        WHERE		ID = " +
                               "         (            SELECT	categoryid            FROM	Web_Product            WHERE	[id] = " + SqlNumber(id) + "        )    ) + ',' ) > 0 OR [id] =         (            SELECT	categoryid            FROM	Web_Product            WHERE	[id] = " + SqlNumber(id) + "        ) ORDER BY [Level]";


            return DbHelper.ExecuteDataTable(StrSql);
        }
        #endregion
        #region 商品属性查询
        #region 商品属性查询(自定义属性)
        /// <summary>
        /// 商品属性查询(自定义属性)
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="fieldList">字段列表</param>
        /// <returns></returns>
        public DataTable GetIndexselfpropertysearchnew(string id, string fieldList)
        {
            // fieldList is ignored; the result is exactly that of GetIndexselfpropertysearch.
            return GetIndexselfpropertysearch(id);
        }
        #endregion
        #region 商品属性查询(自定义属性)
        /// <summary>
        /// 商品属性查询(自定义属性)
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>
        public DataTable GetIndexselfpropertysearch(string id)
        {
            // Square brackets are removed before the ID is passed to SqlNumber and spliced into
            // the query.
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            //取得数据表产品自定义
            string StrSql = "  SELECT	*"+
                            "  FROM         Web_ProductProperty"+
                            "  WHERE    ProductID = "+id;

            DataTable dtSourse = DbHelper.ExecuteDataTable(StrSql);
            
            // The output has one row per source property, with ID, Name and Value all held as
            // strings.
            DataTable dt = new DataTable("SelfPropertyTable");
            dt.Columns.Add("ID", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Value", typeof(string));
            DataRow dr;
            for (int i = 0; i < dtSourse.Rows.Count; i++)
            {
                // A property becomes a dropdown when its value contains '|' or IsInOrder is "1";
                // otherwise its value is copied as plain text. For example, Name "Color" with
                // value "Red|Blue" yields a select named selfproperty with two options. IsInOrder
                // "1" with value "Red" yields a select with one option.
                if (dtSourse.Rows[i]["value"].ToString().IndexOf('|') != -1
                    || dtSourse.Rows[i]["IsInOrder"].ToString() == "1")
                {
                    dr = dt.NewRow();
                    dr["ID"] = dtSourse.Rows[i]["ID"].ToString();
                    dr["Name"] = dtSourse.Rows[i]["Name"].ToString();
                    dr["Value"] = "<select name='selfproperty'>";

                    string[] values = (dtSourse.Rows[i]["value"].ToString().Split('|'));
                    foreach (string locValue in values)
                    {
                        // Each option's value joins property name and choice with a colon, e.g.
                        // "Color:Red", while the visible text is the choice alone.
                        dr["Value"] += "<option value='" + dtSourse.Rows[i]["Name"].ToString() + ":" + locValue + "'>" + locValue + "</option>";
                    }
                    dr["Value"] += "</select>";
                    dt.Rows.Add(dr);
                    dt.AcceptChanges();

                }
                else
                {
                    dr = dt.NewRow();
                    dr["ID"] = dtSourse.Rows[i]["ID"].ToString();
                    dr["Name"] = dtSourse.Rows[i]["Name"].ToString();
                    dr["Value"] = dtSourse.Rows[i]["Value"].ToString();
                    dt.Rows.Add(dr);
                    dt.AcceptChanges();
                }
            }
            return dt;
        }
        #endregion
        #region 商品属性查询
        /// <summary>
        /// 商品属性查询
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="fieldList">字段列表</param>
        /// <returns></returns>
        public DataTable GetIndexpropertysearchnew(string id, string fieldList)
        {
            // fieldList is ignored; the result is exactly that of GetIndexpropertysearch.
            return GetIndexpropertysearch(id);
        }
        #endregion
        #region 商品属性查询(系统属性)
        /// <summary>
        /// 商品属性查询
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>
        public DataTable GetIndexpropertysearch(string id)
        {
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            DataTable dtSourse, dtBase;
            DataTable dt = new DataTable("PropertyTable");
            dt.Columns.Add("ID", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Value", typeof(string));

            // One row per value assigned to the product, joined to the value text and its property
            // name. IsSelect marks the value that should appear preselected.
            string StrSql = " SELECT        [Name],               ptv.[Value],               ptv.[ID],               pv.IsSelect" +
                    " FROM		    ((Web_ProductValue pv INNER JOIN	Web_PropertyValue ptv ON			ptv.ID = pv.ValueID) INNER JOIN	Web_Property p ON			p.ID = ptv.propertyID) WHERE		    pv.ProductID = " + id;

            dtSourse = DbHelper.ExecuteDataTable(StrSql);

            DataRow dr;
            // id_name is a comma-framed list of property names already given a row. Searching for
            // ",Name," matches whole names only. The first pass keeps one row per distinct name,
            // taking the ID of its first value row. For example, rows Size/S, Size/M and Color/Red
            // produce two rows: Size and Color.
            string id_name = ",";
            for (int count = 0; count < dtSourse.Rows.Count; count++)
            {
                if (id_name.IndexOf("," + dtSourse.Rows[count]["Name"].ToString() + ",") == -1)
                {
                    // Any exception while adding the row is swallowed. That name then gets no row,
                    // so the second pass has nothing to attach its options to.
                    try
                    {
                        dr = dt.NewRow();
                        dr["ID"] = dtSourse.Rows[count]["ID"].ToString();
                        dr["Name"] = dtSourse.Rows[count]["Name"].ToString();
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                    catch { }
                }
                id_name += dtSourse.Rows[count]["Name"].ToString() + ",";
            }

            // The second pass appends an option to the output row with the same Name for every
            // source value. The Value cell starts as DBNull, whose ToString is empty, so the first
            // += leaves just the first option.
            for (int count = 0; count < dtSourse.Rows.Count; count++)
            {
                for (int locCount = 0; locCount < dt.Rows.Count; locCount++)
                {
                    if (dt.Rows[locCount]["Name"].ToString() ==
                        dtSourse.Rows[count]["Name"].ToString())
                    {
                        // IsSelect "1" adds the selected attribute. Each option carries the value
                        // ID as its value and the property name in a propname attribute.
                        if (dtSourse.Rows[count]["IsSelect"].ToString() == "1")
                        {
                            dt.Rows[locCount]["Value"] += "<option value='"
                            + dtSourse.Rows[count]["ID"].ToString()
                            + "' propname='" + dtSourse.Rows[count]["Name"].ToString() + "' selected>"
                            + dtSourse.Rows[count]["Value"].ToString() + "</option>";
                        }
                        else
                        {
                            dt.Rows[locCount]["Value"] += "<option value='" +
                            dtSourse.Rows[count]["ID"].ToString()
                            + "' propname='" + dtSourse.Rows[count]["Name"].ToString() + "'>"
                            + dtSourse.Rows[count]["Value"].ToString() + "</option>";
                        }
                    }

                }
            }

            // The configured VirtualPath is read once so it can be embedded in every select's
            // change handler.
            BaseConfigInfo configInfo = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig();
            //select结束标签
            for (int count = 0; count < dt.Rows.Count; count++)
            {
                // Each accumulated option list is wrapped in a select named property whose
                // onchange calls GetPriceDetail with the virtual path and product ID as string
                // arguments. Only the rows built so far are wrapped; the rows added below stay
                // plain.
                dt.Rows[count]["Value"] = "<select name='property' onchange='GetPriceDetail("+ '"' +configInfo.VirtualPath +"\"" +",\""  +id  +"\")'>" 
                        + dt.Rows[count]["Value"].ToString() + "</select>";
            }

            //取得自定义属性
            StrSql = "SELECT p.Name, pv.Value FROM Web_ProductValuePlus pv INNER JOIN	Web_Property p ON p.ID = pv.propertyID WHERE pv.ProductID = " + id;
            // Extra properties come from Web_ProductValuePlus and are added after wrapping. They
            // appear as plain Name/Value rows with an empty ID and no select markup.
            dtSourse = DbHelper.ExecuteDataTable(StrSql);
            for (int count = 0; count < dtSourse.Rows.Count; count++)
            {
                dr = dt.NewRow();
                dr["Name"] = dtSourse.Rows[count]["Name"].ToString();
                dr["Value"] = dtSourse.Rows[count]["Value"].ToString();
                dt.Rows.Add(dr);
                dt.AcceptChanges();
            }

            return dt;
        }
        #endregion
        #endregion
        #region 商品搜索
        /// <summary>
        /// 商品搜索
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetIndexebaoproductsearch(string CategoryID, string wd,
            string brandID, string startPrice, string endPrice,
            string StartNumber, string Count, string shortName)
        {
            #region 声明变量
            string strTmp, fieldsOrderby, Field = string.Empty;
            StringBuilder strSql = new StringBuilder();
            StringBuilder strWhere = new StringBuilder();
            string strorderby = string.Empty;
            Field = "*";

            #region 去除非法字符
            // Brackets are stripped from every filter. wd also has its single quotes doubled so it
            // can sit inside the LIKE literals. brandID has "||" turned into ",".
            CategoryID = CategoryID.Replace("[", "").Replace("]", "");
            wd = wd.Replace("[", "").Replace("]", "").Replace("'", "''");
            brandID = brandID.Replace("[", "").Replace("]", "").Replace("||", ",");
            startPrice = startPrice.Replace("[", "").Replace("]", "");
            endPrice = endPrice.Replace("[", "").Replace("]", "");

            #endregion

            // Sorting is fixed to OrderID descending. The three variables feed both the plain
            // query and the paging query.
            strorderby = (" OrderID DESC");
            fieldsOrderby = " OrderID";
            strTmp = " DESC";
            #endregion
            #region 拼Sql分页语句,当Count是0时查询出所有的 数据
            // An empty or "0" Count selects every matching row; otherwise TOP Count limits the
            // unpaged query.
            if (Count.Trim() == "" || Count.Trim() == "0")
                strSql.Append("SELECT " + Field + " FROM Web_Product");
            else
                strSql.Append("SELECT TOP " + SqlNumber(Count) + " " + Field+ " FROM Web_Product");
            #endregion
            #region 拼where 语句
            // The WHERE 1=1 lets every later filter begin with AND, whichever filters are present.
            strSql.Append(" WHERE 1=1");
            if (CategoryID == "")
                CategoryID = "0";

            //处理分类
            if (BrineRio.Common.utils.IsInt32(CategoryID))
            {
                // An empty CategoryID has become "0" and passes this check like any other integer.
                // A product matches when its own CategoryID equals it, or when its CategoryFamily
                // or CategoryExtend comma list contains ",ID,".
                strWhere.Append(" AND (CategoryID = " + CategoryID);
                strWhere.Append(" OR INSTR(CategoryFamily, ',"+CategoryID+",') > 0");
                strWhere.Append("OR INSTR(CategoryExtend, ',"+CategoryID+",' ) > 0)");
            }


            //处理起始价格
            if (startPrice != "" && startPrice != "0" && BrineRio.Common.utils.IsDecimal(startPrice))
            {
                // Each price bound applies only when it is non-empty, not "0" and accepted by
                // IsDecimal, and it compares against MemberPrice.
                strWhere.Append(" AND MemberPrice >= " + startPrice + "");
            }

            //处理结束价格
            if (endPrice != "" && endPrice != "0" && BrineRio.Common.utils.IsDecimal(endPrice))
            {
                strWhere.Append(" AND MemberPrice <= " + endPrice + "");
            }

            //处理关键字
            wd = wd.Trim();
            if (wd != "")
            {
                // With spaces, every word must appear in Name or Content, since the per-word
                // clauses are ANDed. For example, "red shoe" gives two such clauses. Consecutive
                // spaces yield empty words whose '%%' pattern matches any non-null text.
                if (wd.IndexOf(" ") != -1)
                {
                    string[] wds = wd.Split(' ');
                    if (wds.Length > 0)
                    {
                        strWhere.Append(" AND ( 1 = 1");
                        for (int count = 0; count < wds.Length; count++)
                        {
                            strWhere.Append(" AND ([Name] LIKE '%" + wds[count] + "%' OR Content LIKE '%" + wds[count] + "%')");
                        }

                        strWhere.Append(" )");
                    }
                }
                else
                {
                    strWhere.Append(" AND ([Name] LIKE '%" + wd + "%' OR Content LIKE '%" + wd + "%')");
                }
                strWhere.Append(" OR [Number] LIKE '%" + wd + "%'");
            }
            else
            {
                // With no keyword this clause adds no restriction.
                strWhere.Append(" AND 1=1");
            }

            //处理品牌
            if (brandID.Trim() != "")
            {
                // A blank or "0" brandID means no brand filter.
                if (brandID != "0")
                {
                    strWhere.Append(" AND BrandID = " + SqlNumber(brandID) + "");
                }
            }
            // Search results are limited to products on sale with a Storage of at least 1.
            strWhere.Append(" AND IsOnSale = 1");
            strWhere.Append(" AND Storage >= 1");
            #endregion
            #region 取得商品总数
            // The total uses the same filters without TOP or paging. It is taken before paging so
            // the page size can be clipped against it.
            int totalNum = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Product WHERE 1=1 " + strWhere.ToString()));
            #endregion

            #region 拼分页SQL
            // A StartNumber of "0" skips paging. Any other value must parse as an integer, and so
            // must Count, or int.Parse throws.
            if (StartNumber != "0")//StartNumber为0时不使用分页语句
            {
                int lastCount = int.Parse(StartNumber) + int.Parse(Count);

                //转换查询总数
                if (lastCount > totalNum)
                {
                    // The last page is shortened to what remains. For example, StartNumber 20,
                    // Count 10 and 25 matches give lastCount 30, which is over 25 by 5, so Count
                    // becomes 5.
                    Count = (int.Parse(Count) - (lastCount - totalNum)).ToString();
                }

                // A start beyond the total gives a negative count. For example, start 40, count 10
                // and total 25 give 10 - 25 = -15, which is clamped to 0.
                if (int.Parse(Count) < 0)
                    Count = "0";

                //重新构造Sql
                //重新构造分页语句（不能简单的把SELECT MH.*改成SELECT TOP，这个语句的返回结果不定）
                strSql = new StringBuilder();
                // The earlier SELECT built in strSql is discarded. The inner query takes the first
                // lastCount IDs in OrderID DESC order, the middle query keeps Count of them, and
                // the outer query reads the full rows for those IDs.
                strSql.Append(" SELECT " + Field + " FROM Web_Product WHERE ID IN (");
                strSql.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                strSql.Append(" SELECT TOP " + lastCount + " id ," + fieldsOrderby + " AS OrderID FROM Web_Product WHERE 1=1");
                strSql.Append(strWhere.ToString());
                strSql.Append(" Order BY " + fieldsOrderby + " " + strTmp + ") AS Tmp ");
                strSql.Append(" ORDER BY Tmp.OrderID " + strorderby + "");
                strSql.Append(" )");
            }
            else
            {
                strSql.Append(strWhere.ToString());
            }
            #endregion

            // This final ORDER BY is appended in both the paged and the unpaged shape.
            strSql.Append(" ORDER BY " + fieldsOrderby + " " + strTmp + "");

            DataTable dt = DbHelper.ExecuteDataTable(strSql.ToString());
            #region 增加商品总记录数
            // Every returned row carries the unpaged total in TotalNum. The string assigned is
            // converted to int by the column, and an empty result carries no total at all.
            dt.Columns.Add("TotalNum", typeof(int));
            for (int count = 0; count < dt.Rows.Count; count++)
            {
                dt.Rows[count]["TotalNum"] = totalNum.ToString();
            }
            #endregion
            return dt;
        }
        #endregion
        #region 商品配件
        /// <summary>
        /// 商品配件查询
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>
        public DataTable GetIndexfittingsearch(string id)
        {
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            // One row per fitting attached to the product, with its product details, fitting price
            // and fitting type. Tname and VALUE both alias the type name.
            string StrSql = " SELECT		P.[ID],               P.ShortName,               P.[Name] AS Pname,               F.[Price],               T.[Name] AS Tname,               T.[ID] AS TID,               T.[Name] AS [VALUE],               IsSingle," +
                    "               IsNeed,               P.[Storage] FROM		    ((Web_Fitting F INNER JOIN	Web_Product P ON			P.[ID] = F.FittingID) INNER JOIN	Web_FittingType T ON			T.[ID] = F.FittingTypeID) WHERE		    F.ProductID = " + id;


            DataTable dtSourse = DbHelper.ExecuteDataTable(StrSql);

            DataTable dt = new DataTable("PropertyTable");
            dt.Columns.Add("ID", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Value", typeof(string));
            dt.Columns.Add("TID", typeof(string));
            DataRow dr;
            // As with properties, a comma-framed list of seen type IDs keeps one output row per
            // fitting type. That row takes the ID of the type's first fitting.
            string id_name = ",";
            for (int count = 0; count < dtSourse.Rows.Count; count++)
            {
                if (id_name.IndexOf("," + dtSourse.Rows[count]["TID"].ToString() + ",") == -1)
                {
                    dr = dt.NewRow();
                    dr["ID"] = dtSourse.Rows[count]["ID"].ToString();
                    dr["Name"] = dtSourse.Rows[count]["Tname"].ToString();
                    dr["TID"] = dtSourse.Rows[count]["TID"].ToString();
                    dt.Rows.Add(dr);
                    dt.AcceptChanges();
                }
                id_name += dtSourse.Rows[count]["TID"].ToString() + ",";
            }

            string storage = string.Empty;
            for (int count = 0; count < dtSourse.Rows.Count; count++)
            {
                // The attribute text is reset for every source fitting, so disabled or checked
                // never carries over to the next input.
                storage = "";
                for (int locCount = 0; locCount < dt.Rows.Count; locCount++)
                {
                    if (dt.Rows[locCount]["TID"].ToString() ==
                        dtSourse.Rows[count]["TID"].ToString())
                    {
                        // A Storage of "0" disables that fitting's input. A disabled input is
                        // never also checked, because checked is added only while storage is still
                        // empty.
                        if (dtSourse.Rows[count]["storage"].ToString() == "0")
                            storage = "disabled";

                        // IsSingle "1" renders checkboxes; anything else renders radios. All
                        // inputs of one type share the name fitting_TID, so radios allow one
                        // choice per type.
                        if (dtSourse.Rows[count]["IsSingle"].ToString() == "1")
                        {
                            // IsNeed "1" adds checked to an in-stock fitting. Apart from that the
                            // two branches emit the same markup: an input valued with the
                            // fitting's product ID, a link to its product page showing ShortName,
                            // and +Price.
                            if (dtSourse.Rows[count]["IsNeed"].ToString() == "1")
                            {
                                if (storage == "")
                                    storage += " checked";

                                dt.Rows[locCount]["Value"] += "<input type=checkbox " + storage + " name='fitting_"
                                + dt.Rows[locCount]["TID"].ToString() + "' value='"
                            + dtSourse.Rows[count]["ID"].ToString()
                            + "'> <a href='../../product.aspx?id=" + dtSourse.Rows[count]["ID"].ToString() + "' target='_blank'>"
                            + dtSourse.Rows[count]["ShortName"].ToString() + "</a>&nbsp;&nbsp;+<span>"
                            + dtSourse.Rows[count]["Price"].ToString() + "</span><br>";
                            }
                            else
                            {
                                dt.Rows[locCount]["Value"] += "<input type=checkbox " + storage + " name='fitting_"
                                + dt.Rows[locCount]["TID"].ToString() + "' value='"
                            + dtSourse.Rows[count]["ID"].ToString()
                            + "'> <a href='../../product.aspx?id=" + dtSourse.Rows[count]["ID"].ToString() + "' target='_blank'>"
                            + dtSourse.Rows[count]["ShortName"].ToString() + "</a>&nbsp;&nbsp;+<span>"
                            + dtSourse.Rows[count]["Price"].ToString() + "</span><br>";
                            }
                        }
                        else
                        {
                            // In the radio branch, several IsNeed fittings of one type all get
                            // checked, and a browser keeps only one of them selected.
                            if (dtSourse.Rows[count]["IsNeed"].ToString() == "1")
                            {
                                if (storage == "")
                                    storage += " checked";
                                dt.Rows[locCount]["Value"] += "<input type=radio " + storage + " name='fitting_"
                                + dt.Rows[locCount]["TID"].ToString() + "' value='"
                            + dtSourse.Rows[count]["ID"].ToString()
                            + "'> <a href='../../product.aspx?id=" + dtSourse.Rows[count]["ID"].ToString() + "' target='_blank'>"
                            + dtSourse.Rows[count]["ShortName"].ToString() + "</a>&nbsp;&nbsp;+<span>"
                            + dtSourse.Rows[count]["Price"].ToString() + "</span><br>";
                            }
                            else
                            {
                                dt.Rows[locCount]["Value"] += "<input type=radio " + storage + " name='fitting_"
                                + dt.Rows[locCount]["TID"].ToString() + "' value='"
                            + dtSourse.Rows[count]["ID"].ToString()
                            + "'> <a href='../../product.aspx?id=" + dtSourse.Rows[count]["ID"].ToString() + "' target='_blank'>"
                            + dtSourse.Rows[count]["ShortName"].ToString() + "</a>&nbsp;&nbsp;+<span>"
                            + dtSourse.Rows[count]["Price"].ToString() + "</span><br>";
                            }
                        }

                    }

                }
            }
            return dt;
        }

        #endregion

        /// <summary>
        /// 取得商品浏览记录
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>		
        public DataTable GetIndexproductviewnext(string id, string FieldList)
        {
            // Callers separate columns with "$", e.g. "ID$Name" becomes "ID,Name". The
            // viewed-together list is capped at a fixed 99 products, and the outer SELECT sets no
            // order.
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            string StrSql = " SELECT	"+FieldList+"	  FROM		Web_Product  WHERE		[id]  IN  (     SELECT		TOP 99                 ProductID     FROM		Web_ProductView     WHERE		FromID = " + id + "     GROUP BY	ProductID, FromID     ORDER BY	COUNT(ProductID) DESC,                ProductID DESC  )";

            return DbHelper.ExecuteDataTable(StrSql);

        }
        /// <summary>
        /// 取得文章相关商品
        /// </summary>
        /// <param name="id">文章ID</param>
        /// <returns></returns>		
        public DataTable GetIndexarticlemall(string id, string FieldList)
        {
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            // Every product attached to the article, with no limit or order.
            string StrSql = "  SELECT	"+FieldList+" FROM	    web_product WHERE	    [id] IN (   SELECT	ProductID    FROM	    Web_ArticleProduct    WHERE	    ArticleID = " + id + "  )";

            return DbHelper.ExecuteDataTable(StrSql);

        }
        /// <summary>
        /// 取得相关商品
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>		
        public DataTable GetIndexproductlink(string id, string FieldList)
        {
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            // Unlike GetLinkProductById, reverse links count only when IsSingle = 1. The product
            // itself is excluded from the result.
            string StrSql = " SELECT	"+FieldList+" FROM	    web_product WHERE	   ( [id] IN (   SELECT	linkto    FROM	web_productlink    WHERE	productid = " + id + "  ) OR		id IN	 (   SELECT	productid    FROM	web_productlink   WHERE	linkto = " + id + "    AND		IsSingle = 1 ) ) AND id <> " + id + "";

            return DbHelper.ExecuteDataTable(StrSql);
        }
        /// <summary>
        /// 取得搭配商品
        /// </summary>
        /// <param name="id">活动ID</param>
        /// <returns></returns>		
        public DataTable GetIndexactivityproduct(string id, string FieldList)
        {
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            // At most three products of the activity, highest ProductID first.
            string StrSql = " SELECT	    TOP 3 "+FieldList+" FROM	    (Web_ActivityProduct AP INNER JOIN Web_Product P ON P.id = AP.ProductID) WHERE	    activityid = " + id + " ORDER BY    AP.ProductID DESC";

            return DbHelper.ExecuteDataTable(StrSql);
        }

        #region 取得商品评论列表
        /// <summary>
        /// 取得所有商品评论列表
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>		
        public DataTable GetIndexproductreview(string id, string FieldList)
        {
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            // The five newest approved reviews (Ispass = 1), ordered by descending review id.
            string StrSql = " SELECT	    TOP 5 "+FieldList+" FROM	    web_productreview WHERE	    productid = " + id + " AND         Ispass = 1   ORDER BY    id DESC";

            return DbHelper.ExecuteDataTable(StrSql);
        }
        #endregion
        #region 取得感言列表
        /// <summary>
        /// 取得商品感言列表
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>		
        public DataTable GetIndexproductganyan(string id, string FieldList)
        {
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            FieldList = FieldList.Replace("$", ",");
            // The five newest thanks entries for the product, with no approval filter.
            string StrSql = " SELECT	    TOP 5 "+FieldList+" FROM	    web_productThanksgiver WHERE	    productid = " + id + " ORDER BY    id DESC";

            return DbHelper.ExecuteDataTable(StrSql);
        }
        #endregion

        /// <summary>
        /// 取得上一个商品ID
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>		
        public string GetIndexpreproduct(string id)
        {
            // The previous product is the greatest ID below the given one. GetIndexnextproduct
            // mirrors this with the smallest ID above it.
            string StrSql = "SELECT TOP 1 [id] FROM Web_Product WHERE [id] < " + SqlNumber(id) + " ORDER BY id DESC";

            return DbHelper.ExecuteString(StrSql);
        }
        /// <summary>
        /// 取得下一个商品ID
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>		
        public string GetIndexnextproduct(string id)
        {
            string StrSql = "SELECT TOP 1 [id] FROM Web_Product WHERE [id] > " + SqlNumber(id) + " ORDER BY id ASC";

            return DbHelper.ExecuteString(StrSql);
        }
        #region 商品检索
        /// <summary>
        /// 取得检索属性
        /// </summary>
        /// <param name="id">分类ID</param>
        /// <param name="pid">属性ID串</param>
        /// <returns>DataTable</returns>
        public DataTable GetIndexlistproperty(string id, string pid)
        {
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            // pid arrives as IDs joined by "||"; for example, "3||7" becomes "3,7".
            pid = pid.Replace("[", "").Replace("]", "").Replace("||", ",");
            // Lists properties of the category's product type that are not yet chosen in pid and
            // that occur in Web_PropertyView for products in this category. SqlNumberList turns a
            // blank or non-numeric pid into "0".
            string StrSql = "  SELECT\t\tPP.[ID] AS PID,              PP.[Name]  FROM\t\t((Web_Category C  INNER JOIN  Web_ProductType PT  ON\t\t\tPT.[ID] = C.TypeID)  INNER JOIN\tWeb_Property PP  ON\t\t\tPP.TypeID = PT.ID)  WHERE\t\tC.[ID] = " + id + "  AND         PP.[ID] NOT IN (" + SqlNumberList(pid) + ")  AND         pp.[ID] IN   (      SELECT		PID       FROM		(Web_PropertyView PV      INNER JOIN	Web_Product P      ON			P.[ID] = PV.ProductID)      WHERE		P.CategoryID = " + id + "  )";

            return DbHelper.ExecuteDataTable(StrSql);
        }
        #endregion
        #region 商品检索
        /// <summary>
        /// 取得检索属性值
        /// </summary>
        /// <param name="id">分类ID</param>
        /// <param name="vid">属性值ID串</param>
        /// <param name="pid">属性ID串</param>
        /// <param name="wd">关键字</param>
        /// <returns>DataTable</returns>
        public DataTable GetIndexlistvalue(string id, string vid, string pid, string wd)
        {
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            vid = vid.Replace("[", "").Replace("]", "").Replace("||", ",");
            pid = pid.Replace("[", "").Replace("]", "").Replace("||", ",");
            wd = wd.Replace("[", "").Replace("]", "").Replace("'", "''");
            // vids and pids are parallel lists, with the nth value ID belonging to the nth
            // property ID.
            string[] vids = vid.Split(',');
            string[] pids = pid.Split(',');
            //取得主查询语句
            string StrSql = "   SELECT		ValueID,               [Value],                COUNT([Value]) AS [COUNT],               PID" +
                            "   FROM		Web_PropertyView" +
                            "   WHERE		ProductID     IN        (               SELECT		[ID]" +
                            "               FROM		Web_Product" +
                            "               WHERE		CategoryID = " + id +
                            "              AND 		IsOnSale = 1 " +
                            "               AND 		[Name] LIKE '%" + wd + "%'        ) " ;


            //取得自查询语句 
            if (vid != "0")
            {
                // Index 0 is skipped, so the lists are expected to begin with a placeholder. For
                // example, vid "0||5||9" with pid "0||2||4" adds filters for the pairs (5,2) and
                // (9,4). Each pair narrows the products to those having that value for that
                // property. pid must have at least as many items as vid, or the index throws.
                for (int count = 1; count < vids.Length; count++)
                {
                    StrSql += "   AND		ProductID	   IN	       (              SELECT		ProductID" +
                              "              FROM		Web_PropertyView" +
                              "              WHERE		(ValueID = " + SqlNumber(vids[count]) + " AND Pid = " + SqlNumber(pids[count]) + ")       ) ";
                }
            }
            //取得组合语句
            StrSql += "   GROUP BY	ValueID,[Value],PID";

            return DbHelper.ExecuteDataTable(StrSql);
        }
        #endregion
        #region 商品检索
        /// <summary>
        /// 取得检索分类
        /// </summary>
        /// <param name="id">分类ID</param>
        /// <param name="wd">关键字</param>
        /// <returns>DataTable</returns>
        public DataTable GetIndexlistcategory(string id, string wd)
        {
            id = SqlNumber(id.Replace("[", "").Replace("]", ""));
            wd = wd.Replace("[", "").Replace("]", "").Replace("'", "''");
            // cid keeps the bare ID for the exclusion below. id becomes "ID," to match family
            // entries, or "" for category 0.
            string cid = id;
            if (id != "0")
                id = id + ",";
            else
                id = "";
            string StrSql = " SELECT		C.* FROM		Web_Product P INNER JOIN	Web_Category C ON     	C.ID = P.CategoryID";

            if (wd != "")
            {
                StrSql += " WHERE		P.[Name] LIKE '%" + wd + "%' ";
            }
            else
            {
                StrSql += " WHERE 1 = 1";
            }

            // Products qualify when their CategoryFamily contains ",ID," and they are on sale and
            // not directly in cid itself. For example, id 4 searches for ",4,"; for category 0 the
            // search text is just ",".
            StrSql += " AND		INSTR(CategoryFamily,',"+id+"') AND		CategoryID <> "+cid+" AND		IsOnSale = 1 ";

            DataTable dt = DbHelper.ExecuteDataTable(StrSql);

            // The "ID," form, or "", is what CountToNewTable compares family items against.
            return CountToNewTable(dt,id);
        }


        #region 辅助函数
        /// <summary>
        /// 统计datatable中的所有数目并返回新的datetable
        /// </summary>
        /// <param name="dt">表格源</param>
        /// <param name="id">分类ID</param>
        /// <returns></returns>
        private DataTable CountToNewTable(DataTable dt,string id)
        {
            // Each family item is compared with a trailing comma added, so an empty id becomes ","
            // and only an empty family item can match it.
            if (id == "")
                id = ",";

            string mid = string.Empty;
 
           DataTable rdt = new DataTable();
           rdt.Columns.Add("ID", typeof(int));
           rdt.Columns.Add("Count", typeof(int));
           rdt.Columns.Add("Name", typeof(string));

           // mid is a comma list of child IDs already in rdt, so each child gets one row. It
           // starts with "0," so its first entry is still framed by commas.
           mid = "0,";
           DataRow dr;
           for (int count = 0; count < dt.Rows.Count; count++)
           {
               //将家谱以","隔开单个取出
               string[] familys = dt.Rows[count]["family"].ToString().Split(',');
               // mfamily stays "0" when the requested category is not found in this row's family;
               // such rows are not counted.
               string mfamily = string.Empty;
               mfamily = "0";
               // The loop stops two short of the end so index locCount + 1 stays in range, and
               // also skips the last item. For example, family "1,4,9," splits into
               // "1","4","9",""; with id "4," it matches at index 1 and picks child 9.
               for(int locCount = 0; locCount < familys.Length - 2; locCount++)
               {
                   if ((familys[locCount] + ",") == id)
                   {
                       mfamily = familys[locCount + 1];
                       break;
                   }
               }

               if (mfamily != "0")
               { 
                   if (mid.IndexOf("," + mfamily + ",") == -1)
                   {
                      dr = rdt.NewRow();
                      dr["ID"] = mfamily;
                       // A new child takes its name from the first row GetCategoryById returns and
                       // starts with a count of 1.
                       dr["Name"] = GetCategoryById(mfamily).Rows[0]["Name"].ToString();
                      dr["Count"] = 1;
                      rdt.Rows.Add(dr);
                      mid = mid + mfamily + ",";
                   }
                   else
                   {
                        // A child seen before has its Count raised by one, found by a linear scan
                        // of rdt.
                        for (int locCount = 0; locCount < rdt.Rows.Count; locCount++)
                        {
                            if (rdt.Rows[locCount]["ID"].ToString() == mfamily)
                            {
                                rdt.Rows[locCount]["Count"] = (int.Parse(rdt.Rows[locCount]["Count"].ToString()) + 1);
                                break;
                            }
                        }
                   }
               }
               

           }
           return rdt;
        }


        /// <summary>
        /// 确保拼入Sql的值为以","隔开的数字串,否则返回0
        /// </summary>
        /// <param name="value">值</param>
        /// <returns></returns>
        private static string SqlNumberList(string value)
        {
            // Returns the input unchanged only if every comma item parses as a long. Leading or
            // trailing spaces around an item are allowed. Null, an empty string or a single bad
            // item gives "0" for the whole list.
            if (value == null)
                return "0";
            long number;
            foreach (string item in value.Split(','))
            {
                if (!long.TryParse(item, out number))
                    return "0";
            }
            return value;
        }
        #endregion
        #endregion
    }
}
