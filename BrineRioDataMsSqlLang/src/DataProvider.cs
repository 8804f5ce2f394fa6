/*
 * Extends the base data provider so that content records can carry text for several languages at
 * once. On insert and edit, a clone of the incoming entity has each marked string property cut
 * down to its primary-language text and handed to the base provider. Then one row per language
 * listed in Web_LanguageType is inserted or updated in the matching <table>_Language table. The
 * columns come from config/TableColumnMapping.xml, and the per-language text comes from the entity
 * as it was received. Most read overrides set a DbHelper mode flag before delegating to the base
 * query. The order and cart methods build their own SQL against the Web_Product_Lang_TMP_ table of
 * the current language.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Web;
using System.Data.Common;
using System.Data.SqlClient;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;
using System.Reflection;
using System.Text.RegularExpressions;

namespace BrineRio.Data.MsSqlLang
{
    /// <summary>
    /// The write overrides follow one order: clone the argument, run convertEntity on the clone,
    /// call the base method with the clone, then pass the argument as received to
    /// insertLanguageHelp or updateLanguageHelp. The base table therefore gets the primary text,
    /// and the language helpers can still find every per-language marker. Swapping the two objects
    /// would leave the language rows empty or store marker strings in the base table.
    /// </summary>
    public class DataProvider : DataProviderBase
    {
        #region 订单相关
        /// <summary>
        /// Lists the lines of one order. Name is taken from the current-language product table when
        /// the product exists there and from the order row otherwise. The requested
        /// Web_OrderProduct columns and a computed TotalPrice come after it.
        /// </summary>
        public override DataTable GetIndexorderproduct(string OrderNumber, string FieldList)
        {
            // When no current language type is set, the configured default language supplies the
            // suffix of the product table name.
            string langType = Language.GetCurrentLanguageType(string.Empty);
            if (string.IsNullOrEmpty(langType))
            {
                langType = LanguageConfigHelper.DefaultLanguage;
            }
            string productTableName = "Web_Product_Lang_TMP_" + langType;
            // Square brackets are stripped from the order number, and its single quotes are
            // doubled by sqlEscape when it is placed in the WHERE clause.
            OrderNumber = OrderNumber.Replace("[", "").Replace("]", "");
            // FieldList uses $ as its separator and is wrapped in commas so whole names can be
            // matched. For example, "Name$Count$OrderPrice" becomes ",name,count,orderprice,", and
            // removing ",name," leaves ",count,orderprice,". Name is dropped because the query
            // already emits it through isnull.
            string fdl = ("," + FieldList.ToLower().Replace("$", ",") + ",").Replace(",name,", ",");

            // With the example above, quoteColumns yields "op.[count],op.[orderprice]". The left
            // join keeps order lines whose product has no row in the language table, and isnull
            // then falls back to the name stored on the order line.
            string sql = "SELECT isnull(p.[Name], op.[Name]) as [Name], " + quoteColumns("op", fdl) + ", (Count * OrderPrice) AS TotalPrice FROM Web_OrderProduct op left join " + productTableName + " p on p.id=op.productid WHERE OrderNumber = '" + sqlEscape(OrderNumber) + "'";
            return DbHelper.ExecuteDataTable(sql);
        }
        public override DataTable GetIndexorderdetail(string OrderNumber, string FieldList)
        {
            return base.GetIndexorderdetail(OrderNumber, FieldList);
        }
        #endregion

        #region 品牌相关

        public override DataTable GetIndexbrandsearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList, string range)
        {
            // ReplaceMultiMode is switched on only for the base call and back off before
            // returning, so the next query on DbHelper starts without it.
            DbHelper.ReplaceMultiMode = true;
            DataTable ret = base.GetIndexbrandsearch(Count, SortField, SortDirection, StartNumber, FieldList, range);
            DbHelper.ReplaceMultiMode = false;
            return ret;
        }

        public override DataTable GetIndexbranddetail(string id, string FieldList)
        {
            // Detail and single-list reads set DbHelper.ReplaceMode instead and return without
            // clearing it.
            DbHelper.ReplaceMode = true;
            return base.GetIndexbranddetail(id, FieldList);
        }
        #endregion

        #region 帮助相关
        public override DataTable GetIndexhelpcategorysearch(string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexhelpcategorysearch(FieldList);
        }

        public override DataTable GetIndexhelpcategorydetail(string id, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexhelpcategorydetail(id, FieldList);
        }

        public override DataTable GetIndexhelpsearch(string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexhelpsearch(FieldList);
        }

        public override DataTable GetIndexhelpsearchbyid(string id, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexhelpsearchbyid(id, FieldList);
        }
        #endregion

        #region 帮助相关

        /// <summary>
        /// The base insert returns only a count, so the highest ID in Web_Help is read back and
        /// taken as the new row's ID. It is passed to insertLanguageHelp as a one-cell table, the
        /// same shape that InsertVote gets directly from its base call.
        /// </summary>
        public override int InsertHelp(Entity.Help info)
        {
            // The clone receives convertEntity's property rewrites, so the object sent to Web_Help
            // holds primary-language text only.
            Help help = (Help)convertEntity(info.Clone());

            int result = base.InsertHelp(help);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_Help ORDER BY ID DESC");
            this.insertLanguageHelp(ret, info, "Web_Help");
            return result;
        }

        /// <summary>
        /// The base row is updated with primary text by ID. updateLanguageHelp then upserts one row
        /// per language, so a language added after the record was created gets its row on the next
        /// edit.
        /// </summary>
        public override int EditHelp(Entity.Help info, string id)
        {
            Help help = (Help)convertEntity(info.Clone());

            int result = base.EditHelp(help, id);
            this.updateLanguageHelp(id, info, "Web_Help");
            return result;
        }
        #endregion

        #region 投票相关
        /// <summary>
        /// Here the base insert returns a table whose first cell is the new ID. When that table has
        /// no rows, no language rows are written, but the empty table is still returned to the
        /// caller.
        /// </summary>
        public override DataTable InsertVote(Entity.Vote info)
        {
            Vote vote = (Vote)convertEntity(info.Clone());
            DataTable ret = base.InsertVote(vote);
            if (ret.Rows.Count > 0)
            {
                this.insertLanguageHelp(ret, info, "Web_Vote");
            }
            return ret;

        }

        /// <summary>
        /// The same clone, convert, update and upsert order as EditHelp, applied to Web_Vote.
        /// </summary>
        public override int EditVote(Entity.Vote info, string id)
        {
            Vote vote = (Vote)convertEntity(info.Clone());

            int result = base.EditVote(vote, id);
            this.updateLanguageHelp(id, info, "Web_Vote");
            return result;
        }

        #endregion

        #region 问卷相关
        /// <summary>
        /// The base vote search runs with DbHelper.ReplaceMode set.
        /// </summary>
        public override DataTable GetIndexvotesearch(string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexvotesearch(FieldList);
        }
        #endregion

        #region 问卷选项表相关
        public override DataTable GetIndexvoteoptionsearch(string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexvoteoptionsearch(FieldList);
        }
        /// <summary>
        /// int.Parse throws FormatException on a non-numeric voteid, count or orderid, before
        /// anything is written. Only Name is taken from the converted clone. The base call receives
        /// voteid, count and orderid as the original strings.
        /// </summary>
        public override int InsertVoteOptionByVoteId(string voteid, string name, string count, string orderid)
        {
            VoteOption voteoption = new VoteOption();
            voteoption.VoteID = int.Parse(voteid);
            voteoption.Name = name;
            voteoption.Count = int.Parse(count);
            voteoption.OrderID = int.Parse(orderid);
            VoteOption converted = (VoteOption)convertEntity(voteoption.Clone());

            // The base insert is given the primary-language Name only, so the marker string is not
            // stored in Web_VoteOption.
            int result = base.InsertVoteOptionByVoteId(voteid, converted.Name, count, orderid);
            DataTable dt = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_VoteOption ORDER BY ID DESC");

            // voteoption still carries the marked Name, which insertLanguageHelp splits per
            // language under the ID read back just above.
            this.insertLanguageHelp(dt, voteoption, "Web_VoteOption");
            return result;
        }

        /// <summary>
        /// VoteID is left at its default here, since only Name, Count and OrderID are filled for
        /// conversion and language extraction. The ids string goes unchanged into the language
        /// rows' ID comparison.
        /// </summary>
        public override int EditVoteOption(string ids, string name, string count, string orderid)
        {
            VoteOption voteoption = new VoteOption();
            voteoption.Name = name;
            voteoption.Count = int.Parse(count);
            voteoption.OrderID = int.Parse(orderid);
            VoteOption converted = (VoteOption)convertEntity(voteoption.Clone());

            int result = base.EditVoteOption(ids, converted.Name, count, orderid);
            this.updateLanguageHelp(ids, voteoption, "Web_VoteOption");
            return result;
        }
        #endregion

        /// <summary>
        /// Like InsertVote, the base insert returns the new ID in its first cell, and language rows
        /// are written only when that table has a row.
        /// </summary>
        public override DataTable InsertProperty(Entity.Property info)
        {
            Property property = (Property)convertEntity(info.Clone());
            DataTable ret = base.InsertProperty(property);
            if (ret.Rows.Count > 0)
            {
                this.insertLanguageHelp(ret, info, "Web_Property");
            }
            return ret;

        }

        /// <summary>
        /// Updates Web_Property with primary text, then upserts the per-language rows under the
        /// same id.
        /// </summary>
        public override int EditProperty(Entity.Property info, string id)
        {
            Property property = (Property)convertEntity(info.Clone());

            int ret = base.EditProperty(property, id);
            this.updateLanguageHelp(id, info, "Web_Property");
            return ret;
        }

        /// <summary>
        /// Adds one product line to the cart, copying name, prices, weight, number, category and
        /// image from the current-language product table. Returns the ExecuteNonQuery result, or 1
        /// without inserting anything when the product id is not found.
        /// </summary>
        public override int InsertCartById(string id, string guid, string count, string username, string prop, string propname, string isfitting, string fittingproductid, string ispresent, string isscore, string trueprice, string snatchid, string bindingId)
        {
            string langType = Language.GetCurrentLanguageType(string.Empty);
            if (string.IsNullOrEmpty(langType))
            {
                langType = LanguageConfigHelper.DefaultLanguage;
            }
            string productTableName = "Web_Product_Lang_TMP_" + langType;

            // Defaults for a plain purchase: a physical item (isentity 1), no score exchange
            // (changeScore 0) and a score of 0 until it is read from the product.
            string isentity = "1";
            string changeScore = "0";
            string score = "0";
            propname = utils.CheckStr(propname);
            // The fitting join matches only when this product is listed as a fitting of
            // fittingproductid. Otherwise F.Price is DBNull, and its ToString gives an empty
            // string.
            string strSql = "SELECT P.Name, P.MarketPrice, P.MemberPrice, P.Weight, P.Number, P.CategoryID, P.SrcDetail, P.PresentPrice, F.Price, P.ChangeScore, P.Score, P.IsVirtual FROM " + productTableName + " P LEFT JOIN Web_Fitting F ON F.FittingID = P.ID AND F.ProductID = '" + sqlEscape(fittingproductid) + "' WHERE P.id = '" + sqlEscape(id) + "'";
            DataTable dt = DbHelper.ExecuteDataTable(strSql); //根据ID查询出相关数据

            if (dt.Rows.Count > 0)
            {

                // Looks up a price for the chosen property combination string. An empty result
                // falls back to the member price just below.
                string strCheck = "SELECT Price FROM Web_PriceDetail pd INNER JOIN Web_ProductDetail prod ON prod.ID = pd.ProductDetailID WHERE Propertys = '" + sqlEscape(prop) + "' ";
                string price = DbHelper.ExecuteString(strCheck);  //通过sql检测所读属性组
                string resultName = utils.CheckStr(dt.Rows[0]["Name"].ToString());
                score = dt.Rows[0]["Score"].ToString();

                if (price == "")
                    price = dt.Rows[0]["MemberPrice"].ToString();//得到商品的会员价格
                // The price checks run in order and the last matching one wins. For example, with
                // ispresent "1" and isfitting "1", price ends as the fitting Price and the name
                // becomes "X(change)(fitting)".
                if (ispresent == "1")
                {
                    resultName += "(change)";
                    price = dt.Rows[0]["PresentPrice"].ToString();
                }
                if (isfitting == "1")
                {
                    resultName += "(fitting)";
                    price = dt.Rows[0]["Price"].ToString();
                }
                // A score exchange zeroes the cash price and the earned score, and records the
                // product's ChangeScore as the score spent.
                if (isscore == "1")
                {
                    resultName += "(scorechange)";
                    price = "0.00";
                    score = "0";
                    changeScore = dt.Rows[0]["ChangeScore"].ToString();
                }
                if (snatchid != "0")
                {
                    resultName += "(snatch)";
                }
                // A non-empty, non-"0" trueprice overrides every earlier choice, including the
                // 0.00 of a score exchange. For example, isscore "1" with trueprice "12" stores an
                // OrderPrice of 12.
                if (trueprice != "" && trueprice != "0")
                {
                    price = trueprice;
                }
                // Virtual products are stored with isentity "0"; every other value of IsVirtual
                // keeps the physical default.
                if (dt.Rows[0]["IsVirtual"].ToString() == "1")
                {
                    isentity = "0";
                }
                
                // The two INSERT statements differ only in the BindingID column. dt.Rows[0][1] to
                // [6] are read by position as MarketPrice, MemberPrice, Weight, Number, CategoryID
                // and SrcDetail, the last stored as Src, so the SELECT column order above must be
                // kept.
                if (string.IsNullOrEmpty(bindingId))
                {
                    strSql = " INSERT INTO Web_Cart "
                    + " ( productid, guid, count, username, Name, MarketPrice, MemberPrice, Weight, Number, CategoryID, Src, propertysText, propertysid, OrderPrice, IsFitting, FittingProductID, IsChangeSale, IsScore, UseScore, snatchid, Score, isentity)"
                    + " VALUES"
                    + " ( '" + sqlEscape(id) + "','" + sqlEscape(guid) + "','" + sqlEscape(count) + "','" + sqlEscape(username) + "','" + resultName + "',"
                    + "'" + dt.Rows[0][1].ToString() + "','" + dt.Rows[0][2].ToString() + "','" + dt.Rows[0][3].ToString() + "',"
                    + " '" + dt.Rows[0][4].ToString() + "','" + dt.Rows[0][5].ToString() + "','" + dt.Rows[0][6].ToString() + "', '" + propname + "', '" + sqlEscape(prop) + "', '" + sqlEscape(price) + "', '" + sqlEscape(isfitting) + "', '" + sqlEscape(fittingproductid) + "', '" + sqlEscape(ispresent) + "', '" + sqlEscape(isscore) + "',  '" + changeScore + "', '" + sqlEscape(snatchid) + "', '" + score + "', '" + isentity + "')";
                }
                else
                {
                    strSql = " INSERT INTO Web_Cart "
                    + " ( productid, guid, BindingID, count, username, Name, MarketPrice, MemberPrice, Weight, Number, CategoryID, Src, propertysText, propertysid, OrderPrice, IsFitting, FittingProductID, IsChangeSale, IsScore, UseScore, snatchid, Score, isentity)"
                    + " VALUES"
                    + " ( '" + sqlEscape(id) + "','" + sqlEscape(guid) + "','" + sqlEscape(bindingId) + "','" + sqlEscape(count) + "','" + sqlEscape(username) + "','" + resultName + "',"
                    + "'" + dt.Rows[0][1].ToString() + "','" + dt.Rows[0][2].ToString() + "','" + dt.Rows[0][3].ToString() + "',"
                    + " '" + dt.Rows[0][4].ToString() + "','" + dt.Rows[0][5].ToString() + "','" + dt.Rows[0][6].ToString() + "', '" + propname + "', '" + sqlEscape(prop) + "', '" + sqlEscape(price) + "', '" + sqlEscape(isfitting) + "', '" + sqlEscape(fittingproductid) + "', '" + sqlEscape(ispresent) + "', '" + sqlEscape(isscore) + "',  '" + changeScore + "', '" + sqlEscape(snatchid) + "', '" + score + "', '" + isentity + "')";
                }
                return DbHelper.ExecuteNonQuery(strSql);
            }
            else
            {
                // An unknown product id also reports 1, so callers cannot tell it apart from a
                // single inserted row by the return value alone.
                return 1;
            }
        }

        /// <summary>
        /// The base package query runs with DbHelper.ReplaceMode set.
        /// </summary>
        public override DataTable GetIndexproductpackage(string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexproductpackage(FieldList);
        }

        /// <summary>
        /// The highest ID in Web_Info after the base insert is taken as the new row's ID for the
        /// language rows.
        /// </summary>
        public override int InsertInfo(Entity.Info info)
        {
            Info i = (Info)convertEntity(info.Clone());

            int result = base.InsertInfo(i);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_Info ORDER BY ID DESC");
            this.insertLanguageHelp(ret, info, "Web_Info");
            return result;
        }

        public override int EditInfo(Entity.Info info, string id)
        {
            Info i = (Info)convertEntity(info.Clone());
            int result = base.EditInfo(i, id);
            this.updateLanguageHelp(id, info, "Web_Info");
            return result;
        }

        /// <summary>
        /// The same pattern for notices: convert, insert, read back the highest Web_Notice ID, then
        /// write one language row per language.
        /// </summary>
        public override int InsertNotice(Entity.NoticeInfo info)
        {
            NoticeInfo i = (NoticeInfo)convertEntity(info.Clone());
            int result = base.InsertNotice(i);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_Notice ORDER BY ID DESC");
            this.insertLanguageHelp(ret, info, "Web_Notice");
            return result;
        }

        /// <summary>
        /// Note the argument order: id comes first here, while most edit overrides in this class
        /// take the entity first.
        /// </summary>
        public override int UpdateNotice(string id, Entity.NoticeInfo info)
        {
            NoticeInfo i = (NoticeInfo)convertEntity(info.Clone());
            int result = base.UpdateNotice(id, i);
            this.updateLanguageHelp(id, info, "Web_Notice");
            return result;
        }
        /// <summary>
        /// The notice search brackets its base call with ReplaceMultiMode on and then off, like the
        /// other paged searches.
        /// </summary>
        public override DataTable GetIndexnoticesearch(string Count, string ShowDate, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            DbHelper.ReplaceMultiMode = true;
            DataTable ret = base.GetIndexnoticesearch(Count, ShowDate, SortField, SortDirection, StartNumber, FieldList);
            DbHelper.ReplaceMultiMode = false;
            return ret;
        }
        /// <summary>
        /// The snatch search uses the same on and off bracket around the base call.
        /// </summary>
        public override DataTable GetIndexsnatchsearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            DbHelper.ReplaceMultiMode = true;

            DataTable ret = base.GetIndexsnatchsearch(Count, SortField, SortDirection, StartNumber, FieldList);

            DbHelper.ReplaceMultiMode = false;
            return ret;
        }

        public override DataTable GetIndexsnatchdetail(string id, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexsnatchdetail(id, FieldList);
        }

        public override DataTable GetIndexactivitysearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            DbHelper.ReplaceMultiMode = true;
            DataTable ret = base.GetIndexactivitysearch(Count, SortField, SortDirection, StartNumber, FieldList);
            DbHelper.ReplaceMultiMode = false;
            return ret;
        }

        public override DataTable GetIndexactdetail(string id, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexactdetail(id, FieldList);
        }

        /// <summary>
        /// The group-buy search uses the same on and off bracket around the base call.
        /// </summary>
        public override DataTable GetIndexgroupbuysearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            DbHelper.ReplaceMultiMode = true;
            DataTable ret = base.GetIndexgroupbuysearch(Count, SortField, SortDirection, StartNumber, FieldList);
            DbHelper.ReplaceMultiMode = false;
            return ret;
        }

        public override DataTable GetIndexgroupbuydetail(string id, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexgroupbuydetail(id, FieldList);
        }

        public override DataTable GetIndeximglinksearch(string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndeximglinksearch(FieldList);
        }

        public override DataTable GetIndexwordlinksearch(string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexwordlinksearch(FieldList);
        }

        public override DataTable GetIndexproductdetail(string id, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexproductdetail(id, FieldList);
        }

        /// <summary>
        /// All twenty filter arguments pass straight through to the base search; only the DbHelper
        /// mode is added around the call.
        /// </summary>
        public override DataTable GetIndexproductsearch(string CategoryID, string Count, string ShowDate, string IncludeChild, string SortField, string SortDirection, string ChildCategoryID, string IncludeExtent, string StartNumber, string FieldList, string TypeIndex, string Word, string vid, string pid, string BrandName, string BrandChildID, string guideChildID, string startPrice, string endPrice, string shortName)
        {
            DbHelper.ReplaceMultiMode = true;
            DataTable ret = base.GetIndexproductsearch(CategoryID, Count, ShowDate, IncludeChild, SortField, SortDirection, ChildCategoryID, IncludeExtent, StartNumber, FieldList, TypeIndex, Word, vid, pid, BrandName, BrandChildID, guideChildID, startPrice, endPrice, shortName);
            DbHelper.ReplaceMultiMode = false;
            return ret;
        }

        public override DataTable GetIndexcategorydetail(string id, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexcategorydetail(id, FieldList);
        }

        /// <summary>
        /// Returns the chain of categories above a product's category, plus that category itself,
        /// for a title or breadcrumb. The first SELECT matches every category whose id is in the
        /// product category's comma-separated family list, and the UNION ALL adds the product's own
        /// category.
        /// </summary>
        public override DataTable GetIndexproducttitle(string id)
        {
            // Commas are added around both the id and the family list so only whole ids match. For
            // example, family "1,5" becomes ",1,5,", which contains ",5," but not ",15,". The {0}
            // placeholder appears twice and is filled with the same escaped id.
            string sql = @"select c.id, c.[Name], c.[Level] from Web_Category c, 
  (select c.id, c.[Name], c.[family], c.[Level] from Web_Category c inner join Web_Product p on p.categoryid=c.id where p.id='{0}') t 
where charindex(','+cast(c.id as varchar)+',', ','+t.[family]+',') > 0  
union all 
select c.id, c.[Name], c.[Level] from Web_Category c inner join Web_Product p on p.categoryid=c.id where p.id='{0}'
";
            // This query reads Web_Category directly rather than a language table, and sets
            // ReplaceMode before running.
            DbHelper.ReplaceMode = true;
            return DbHelper.ExecuteDataTable(string.Format(sql, sqlEscape(id)));
        }

        public override DataTable GetIndexcategorysearch(string CategoryID, string Count, string ChildCategoryID, string StartNumber, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexcategorysearch(CategoryID, Count, ChildCategoryID, StartNumber, FieldList);
        }

        public override DataTable GetIndexproductlink(string id, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexproductlink(id, FieldList);
        }

        public override DataTable GetIndexselfpropertysearch(string id)
        {
            return base.GetIndexselfpropertysearch(id);
        }

        public override DataTable GetIndexpropertysearch(string id)
        {
            return base.GetIndexpropertysearch(id);
        }

        /// <summary>
        /// The highest Web_Snatch ID after the base insert keys the language rows.
        /// </summary>
        public override int InsertSnatch(Snatch src)
        {
            Snatch snatch = (Snatch)convertEntity(src.Clone());

            int result = base.InsertSnatch(snatch);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_Snatch ORDER BY ID DESC");
            this.insertLanguageHelp(ret, src, "Web_Snatch");
            return result;
        }

        /// <summary>
        /// The numeric id is converted to text because the language helper compares ID as a quoted
        /// string.
        /// </summary>
        public override int UpdateSnatch(Snatch src, long id)
        {
            Snatch snatch = (Snatch)convertEntity(src.Clone());

            int ret = base.UpdateSnatch(snatch, id);
            this.updateLanguageHelp(id.ToString(), src, "Web_Snatch");
            return ret;
        }

        /// <summary>
        /// UserGroup and ProduceID pass to the base insert unchanged; only the coupon entity goes
        /// through convertEntity.
        /// </summary>
        public override int InsertCoupon(string UserGroup, string ProduceID, CouponView src)
        {
            CouponView cv = (CouponView)convertEntity(src.Clone());

            int result = base.InsertCoupon(UserGroup, ProduceID, cv);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_Coupon ORDER BY ID DESC");
            this.insertLanguageHelp(ret, src, "Web_Coupon");
            return result;
        }

        /// <summary>
        /// The dt argument is handed to the base insert untouched; only src is converted and split
        /// per language.
        /// </summary>
        public override int InsertGroupBuy(GroupBuy src, DataTable dt)
        {
            GroupBuy cv = (GroupBuy)convertEntity(src.Clone());

            int result = base.InsertGroupBuy(cv, dt);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_GroupBuy ORDER BY ID DESC");
            this.insertLanguageHelp(ret, src, "Web_GroupBuy");
            return result;
        }

        /// <summary>
        /// The base update receives the converted clone and dt; the language rows are upserted from
        /// src under id.
        /// </summary>
        public override int UpdateGroupBuy(GroupBuy src, DataTable dt, string id)
        {
            GroupBuy cv = (GroupBuy)convertEntity(src.Clone());

            int result = base.UpdateGroupBuy(cv, dt, id);
            this.updateLanguageHelp(id, src, "Web_GroupBuy");
            return result;
        }

        /// <summary>
        /// The highest Web_ProductPackage ID after the base insert keys the language rows.
        /// </summary>
        public override int InsertProductPackage(ProductPackage src)
        {
            ProductPackage cv = (ProductPackage)convertEntity(src.Clone());

            int result = base.InsertProductPackage(cv);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_ProductPackage ORDER BY ID DESC");
            this.insertLanguageHelp(ret, src, "Web_ProductPackage");
            return result;
        }

        public override int UpdateProductPackage(ProductPackage src, string id)
        {
            ProductPackage cv = (ProductPackage)convertEntity(src.Clone());

            int result = base.UpdateProductPackage(cv, id);
            this.updateLanguageHelp(id, src, "Web_ProductPackage");
            return result;
        }

        /// <summary>
        /// The highest Web_GreetingCard ID after the base insert keys the language rows.
        /// </summary>
        public override int InsertGreetingCard(GreetingCard src)
        {
            GreetingCard cv = (GreetingCard)convertEntity(src.Clone());

            int result = base.InsertGreetingCard(cv);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_GreetingCard ORDER BY ID DESC");
            this.insertLanguageHelp(ret, src, "Web_GreetingCard");
            return result;
        }

        public override int UpdateGreetingCard(GreetingCard src, string id)
        {
            GreetingCard cv = (GreetingCard)convertEntity(src.Clone());

            int result = base.UpdateGreetingCard(cv, id);
            this.updateLanguageHelp(id, src, "Web_GreetingCard");
            return result;
        }

        /// <summary>
        /// ProductID passes through to the base insert; the language rows are keyed by the highest
        /// Web_Guide ID.
        /// </summary>
        public override int InsertGuide(Guide src, string ProductID)
        {
            Guide cv = (Guide)convertEntity(src.Clone());

            int result = base.InsertGuide(cv, ProductID);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_Guide ORDER BY ID DESC");
            this.insertLanguageHelp(ret, src, "Web_Guide");
            return result;
        }

        /// <summary>
        /// ids goes both to the base update and, as a single string, to the language rows' ID
        /// comparison.
        /// </summary>
        public override int UpdateGuide(Guide src, string ids, string ProductID)
        {
            Guide cv = (Guide)convertEntity(src.Clone());

            int result = base.UpdateGuide(cv, ids, ProductID);
            this.updateLanguageHelp(ids, src, "Web_Guide");
            return result;
        }

        /// <summary>
        /// The four string arguments pass to the base insert unchanged; only the Activity entity is
        /// converted.
        /// </summary>
        public override int InsertActivity(Activity src, string strGroup, string strGift, string strProduct, string strCoupon)
        {
            Activity cv = (Activity)convertEntity(src.Clone());

            int result = base.InsertActivity(cv, strGroup, strGift, strProduct, strCoupon);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_Activity ORDER BY ID DESC");
            this.insertLanguageHelp(ret, src, "Web_Activity");
            return result;
        }

        /// <summary>
        /// The long id is turned into text for the language upsert, as in UpdateSnatch.
        /// </summary>
        public override int UpdateActivity(Activity src, long id, string strGroup, string strGift, string strProduct, string strCoupon)
        {
            Activity cv = (Activity)convertEntity(src.Clone());

            int result = base.UpdateActivity(cv, id, strGroup, strGift, strProduct, strCoupon);
            this.updateLanguageHelp(id.ToString(), src, "Web_Activity");
            return result;
        }

        /// <summary>
        /// Both GetCouponAll overloads and GetCouponProduct set ReplaceMode before delegating.
        /// </summary>
        public override DataTable GetCouponAll()
        {
            DbHelper.ReplaceMode = true;
            return base.GetCouponAll();
        }

        public override DataTable GetCouponProduct(string CouponID)
        {
            DbHelper.ReplaceMode = true;
            return base.GetCouponProduct(CouponID);
        }

        public override DataTable GetCouponAll(string id)
        {
            DbHelper.ReplaceMode = true;
            return base.GetCouponAll(id);
        }


        /// <summary>
        /// 插入语言包信息
        /// </summary>
        /// <param name="ret">数据</param>
        /// <param name="iObj">对象</param>
        /// <param name="tab">表名</param>
        private void insertLanguageHelp(DataTable ret, Object iObj, string tab)
        {
            // Every language type in Web_LanguageType gets its own row, so the number of inserts
            // equals the number of configured languages.
            DataTable langType = DbHelper.ExecuteDataTable("SELECT LangType FROM Web_LanguageType");

            XmlDocument xe = new XmlDocument();
            // The mapping file is resolved through HttpContext.Current, so this helper only works
            // while a web request is in progress.
            xe.Load(HttpContext.Current.Server.MapPath(BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "/config/TableColumnMapping.xml"));
            foreach (DataRow dr in langType.Rows)
            {
                // Selects the columns marked multi='1' under the table entry for tab that is
                // itself marked multi='1'. With no match, only ID and LangType are inserted.
                XmlNodeList xn = xe.SelectNodes("//table[@name='" + tab + "' and @multi='1']/column[@multi='1']");
                string sql = "INSERT INTO " + tab + "_Language";
                string idkey = "ID,";
                // The new ID is the first cell of the first row of ret and is written unquoted, so
                // ret must hold at least one row.
                string idval = ret.Rows[0][0].ToString() + ",";
                foreach (XmlNode x in xn)
                {
                    idkey += x.Attributes["name"].Value + ",";
                    // Each mapped column name must equal a public property name of iObj with a
                    // non-null value, because GetProperty and ToString are called without checks.
                    // The stored text is that language's segment, or an empty string when no
                    // marker for the language is found.
                    idval += "'" + sqlEscape(getRegexLanguage(dr[0].ToString(), iObj.GetType().GetProperty(x.Attributes["name"].Value).GetValue(iObj, null).ToString())) + "',";
                }
                idkey += "LangType";
                idval += "'" + dr[0].ToString() + "'";
                // For columns Name and Content and language "en", this builds INSERT INTO
                // tab_Language(ID,Name,Content,LangType) VALUES (id,'...','...','en').
                sql = sql + "(" + idkey + ") VALUES (" + idval + ")";
                DbHelper.ExecuteNonQuery(sql);
            }


        }

        /// <summary>
        /// 更新语言包信息
        /// </summary>
        /// <param name="uid">更新ID</param>
        /// <param name="uObj">更新对象</param>
        /// <param name="tab">表名</param>
        private void updateLanguageHelp(string uid, object uObj, string tab)
        {
            // Same language list and mapping lookup as insertLanguageHelp, with the same need for
            // a current web request.
            DataTable langType = DbHelper.ExecuteDataTable("SELECT LangType FROM Web_LanguageType");

            XmlDocument xe = new XmlDocument();
            xe.Load(HttpContext.Current.Server.MapPath(BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "/config/TableColumnMapping.xml"));
            foreach (DataRow dr in langType.Rows)
            {
                XmlNodeList xn = xe.SelectNodes("//table[@name='" + tab + "' and @multi='1']/column[@multi='1']");
                string sql = string.Empty;
                // Looks for an existing language row with this ID and language. An empty result
                // means none exists yet.
                string ret = DbHelper.ExecuteString("SELECT ID FROM " + tab + "_Language WHERE LangType='" + dr[0].ToString() + "' AND ID='" + sqlEscape(uid) + "'");
                // A missing row is inserted rather than updated, so records created before a
                // language was added gain that language on edit.
                if (ret.Length <= 0)
                {
                    sql = "INSERT INTO " + tab + "_Language";
                    string idkey = "ID,";
                    // Unlike the insert helper, the ID is quoted here because uid arrives as a
                    // string.
                    string idval = "'" + sqlEscape(uid) + "',";
                    foreach (XmlNode x in xn)
                    {
                        idkey += x.Attributes["name"].Value + ",";
                        idval += "'" + sqlEscape(getRegexLanguage(dr[0].ToString(), uObj.GetType().GetProperty(x.Attributes["name"].Value).GetValue(uObj, null).ToString())) + "',";
                    }
                    idkey += "LangType";
                    idval += "'" + dr[0].ToString() + "'";
                    sql = sql + "(" + idkey + ") VALUES (" + idval + ")";
                }
                else
                {
                    // Builds "col='value'," pairs for each mapped column. The trailing comma is
                    // removed before the WHERE clause is appended.
                    sql = "UPDATE " + tab + "_Language SET ";
                    string idval = string.Empty;
                    foreach (XmlNode x in xn)
                    {
                        idval += x.Attributes["name"].Value + "=";
                        idval += "'" + sqlEscape(getRegexLanguage(dr[0].ToString(), uObj.GetType().GetProperty(x.Attributes["name"].Value).GetValue(uObj, null).ToString())) + "',";
                    }
                    string id = " WHERE LangType='" + dr[0].ToString() + "' AND ID='" + sqlEscape(uid) + "'";
                    // For example, "Name='Sale',Content='Text'," loses its final comma and becomes
                    // the SET list for this LangType and ID.
                    sql = sql + idval.Remove(idval.Length - 1) + id;
                }
                DbHelper.ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原字符串</param>
        /// <returns>转义后的字符串</returns>
        private static string sqlEscape(string value)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal. For
            // example, O'Brien becomes O''Brien. A null value is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 将逗号分隔的字段列表转为带表别名的列名
        /// </summary>
        /// <param name="alias">表别名</param>
        /// <param name="fields">逗号分隔的字段列表</param>
        /// <returns>列名列表</returns>
        private static string quoteColumns(string alias, string fields)
        {
            // Splits on commas, trims each name, skips empty pieces, prefixes the alias and
            // brackets the name, doubling any ']' inside it. For example, ",count,orderprice,"
            // with alias "op" gives "op.[count],op.[orderprice]".
            List<string> cols = new List<string>();
            foreach (string f in fields.Split(','))
            {
                string name = f.Trim();
                if (name.Length > 0)
                {
                    cols.Add(alias + ".[" + name.Replace("]", "]]") + "]");
                }
            }
            return string.Join(",", cols.ToArray());
        }

        /// <summary>
        /// 替换主语言
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private object getRegexPrimary(object o)
        {
            // Only values whose runtime type is exactly string are examined; numbers, dates and
            // null are returned as they are.
            if (o != null && o.GetType() == typeof(string))
            {
                string str = (string)o;
                if (str.IndexOf("_&&_The_Primary=") != -1)
                {
                    // Returns just the text after "_&&_The_Primary=" up to the next comma,
                    // ignoring case. For example, "_&&_The_Primary=Sale,_&&_The_fr=Solde" yields
                    // "Sale". A string without the marker is returned unchanged.
                    string strRegex = @"_&&_The_Primary=(?<domain>[^,]+)";
                    Regex r = new Regex(strRegex, RegexOptions.IgnoreCase);
                    Match m = r.Match(str);
                    return m.Groups["domain"].Value;
                }
                else
                    return o;
            }
            else
                return o;
        }

        /// <summary>
        /// 得到语言网站新信息
        /// </summary>
        /// <param name="pattern">语言标签</param>
        /// <param name="str">修改前的字符串</param>
        /// <returns>修改后的字符串</returns>
        private string getRegexLanguage(string pattern, string str)
        {
            // pattern is a language type value from Web_LanguageType. With "fr" and
            // "_&&_The_Primary=Sale,_&&_The_fr=Solde", the result is "Solde". When there is no
            // match, the group value is an empty string, and a captured segment can never contain
            // a comma.
            string strRegex = @"_&&_The_" + pattern + "=(?<domain>[^,]+)";
            Regex r = new Regex(strRegex, RegexOptions.IgnoreCase);
            Match m = r.Match(str);
            return m.Groups["domain"].Value;
        }

        /// <summary>
        /// 转换实体类型
        /// </summary>
        /// <param name="o">实体</param>
        /// <returns>转换后实体</returns>
        private object convertEntity(object o)
        {
            // Rewrites every public property of o in place through getRegexPrimary, so each
            // property must have a setter, or SetValue throws. Non-string values are written back
            // unchanged.
            System.Reflection.PropertyInfo[] pis = o.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo pi in pis)
            {
                pi.SetValue(o, getRegexPrimary(pi.GetValue(o, null)), null);
            }
            return o;
        }

        #region 导购相关

        /// <summary>
        /// The guide search brackets its base call with ReplaceMultiMode on and then off.
        /// </summary>
        public override DataTable GetIndexguidesearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            DbHelper.ReplaceMultiMode = true;
            DataTable ret = base.GetIndexguidesearch(Count, SortField, SortDirection, StartNumber, FieldList);
         
            DbHelper.ReplaceMultiMode = false;
            return ret;
        }

        public override DataTable GetIndexguidedetail(string id, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexguidedetail(id, FieldList);
        }
        #endregion

        #region 时间单位相关

        /// <summary>
        /// The highest Web_Unit ID after the base insert keys the language rows.
        /// </summary>
        public override int InsertUnit(Entity.Unit info)
        {
            Unit unit = (Unit)convertEntity(info.Clone());

            int result = base.InsertUnit(unit);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_Unit ORDER BY ID DESC");
            this.insertLanguageHelp(ret, info, "Web_Unit");
            return result;
        }

        /// <summary>
        /// Updates Web_Unit with primary text, then upserts the per-language rows under id.
        /// </summary>
        public override int EditUnit(Entity.Unit info, string id)
        {
            Unit unit = (Unit)convertEntity(info.Clone());

            int result = base.EditUnit(unit, id);
            this.updateLanguageHelp(id, info, "Web_Unit");
            return result;
        }
        #endregion

        #region 文章相关
        /// <summary>
        /// Unlike the product and guide searches, the article search sets ReplaceMode, not
        /// ReplaceMultiMode, and leaves it set.
        /// </summary>
        public override DataTable GetIndexarticlesearch(string CategoryID, string Count, string ShowDate, string IncludeChild, string SortField, string SortDirection, string ChildCategoryID, string IncludeExtent, string StartNumber, string FieldList, string TypeIndex)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexarticlesearch(CategoryID, Count, ShowDate, IncludeChild, SortField, SortDirection, ChildCategoryID, IncludeExtent, StartNumber, FieldList, TypeIndex);
        }
        #endregion

        /// <summary>
        /// Activities for a cart are read with ReplaceMultiMode on only for the base call.
        /// </summary>
        public override DataTable GetIndexcartactivity(string cartguid, string FieldList)
        {
            DbHelper.ReplaceMultiMode = true;
            DataTable ret = base.GetIndexcartactivity(cartguid, FieldList);
            DbHelper.ReplaceMultiMode = false;
            return ret;
        }

        public override DataTable GetIndexactivitygift(string id, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexactivitygift(id, FieldList);
        }

        public override DataTable GetIndexactivitycoupon(string id, string FieldList)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexactivitycoupon(id, FieldList);
        }

        /// <summary>
        /// The highest Web_FittingType ID after the base insert keys the language rows.
        /// </summary>
        public override int InsertFittingType(Entity.FittingType info)
        {
            FittingType fittingtype = (FittingType)convertEntity(info.Clone());

            int result = base.InsertFittingType(fittingtype);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_FittingType ORDER BY ID DESC");
            this.insertLanguageHelp(ret, info, "Web_FittingType");
            return result;
        }

        public override int EditFittingType(Entity.FittingType info, string id)
        {
            FittingType fittingType = (FittingType)convertEntity(info.Clone());

            int result = base.EditFittingType(fittingType, id);
            this.updateLanguageHelp(id, info, "Web_FittingType");
            return result;
        }
        #region 产品相关
        /// <summary>
        /// The base product insert returns the new ID in its first cell. Language rows are written
        /// only when a row came back.
        /// </summary>
        public override DataTable InsertProduct(Entity.Product info)
        {
            Product product = (Product)convertEntity(info.Clone());
            DataTable ret = base.InsertProduct(product);
            if (ret.Rows.Count > 0)
            {
                this.insertLanguageHelp(ret, info, "Web_Product");
            }
            return ret;
        }

        /// <summary>
        /// Updates Web_Product with primary text, then upserts the per-language rows under id.
        /// </summary>
        public override int EditProduct(Entity.Product info, string id)
        {
            Product product = (Product)convertEntity(info.Clone());
            int ret = base.EditProduct(product, id);
            this.updateLanguageHelp(id, info, "Web_Product");

          
            return ret;
        }
        #endregion

        #region 栏目

        /// <summary>
        /// The same returned-ID pattern as InsertProduct, applied to Web_Category.
        /// </summary>
        public override DataTable InsertCategory(Category info)
        {
            Category category = (Category)convertEntity(info.Clone());
            DataTable ret = base.InsertCategory(category);
            if (ret.Rows.Count > 0)
            {
                this.insertLanguageHelp(ret, info, "Web_Category");
            }
            return ret;
        }

        public override int EditCategory(Category info, string id)
        {
            Category category = (Category)convertEntity(info.Clone());

            int ret = base.EditCategory(category, id);
            this.updateLanguageHelp(id, info, "Web_Category");
       

            return ret;
        }
        #endregion

        #region 属性
        /// <summary>
        /// The highest Web_ProductProperty ID after the base insert keys the language rows.
        /// </summary>
        public override int InsertPropertyByProductId(ProductProperty info)
        {
            ProductProperty productProperty = (ProductProperty)convertEntity(info.Clone());

            int ret = base.InsertPropertyByProductId(productProperty);
            DataTable dt = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_ProductProperty ORDER BY ID DESC");

            this.insertLanguageHelp(dt, info, "Web_ProductProperty");
            return ret;
        }

        public override int EditPropertyByProductId(ProductProperty info, string id)
        {
            ProductProperty productProperty = (ProductProperty)convertEntity(info.Clone());

            int ret = base.EditPropertyByProductId(productProperty, id);
            this.updateLanguageHelp(id, info, "Web_ProductProperty");
            return ret;
        }
        #endregion

        /// <summary>
        /// The admin product search sets ReplaceMode before the base query; the filter strings pass
        /// through unchanged.
        /// </summary>
        public override DataTable GetProductSearch(string Name, string Number, string Categoryid, string StartPrice, string EndPrice, string IsOnSale, string Brand, string Type, string IsNew, string IsRecommond, string IsSpecialOffer, string IsHot)
        {
            DbHelper.ReplaceMode = true;
            return base.GetProductSearch(Name, Number, Categoryid, StartPrice, EndPrice, IsOnSale, Brand, Type, IsNew, IsRecommond, IsSpecialOffer, IsHot);
        }

        /// <summary>
        /// The count and the page query for reviewable products both set ReplaceMode before
        /// delegating.
        /// </summary>
        public override int GetNeedReviewProductCountByUserName(string UserName)
        {
            DbHelper.ReplaceMode = true;
            return base.GetNeedReviewProductCountByUserName(UserName);
        }

        public override DataTable GetNeedReviewProductPageByUserName(string UserName, int pageIndex, int pageSize)
        {
            DbHelper.ReplaceMode = true;
            return base.GetNeedReviewProductPageByUserName(UserName, pageIndex, pageSize);
        }

        

        /// <summary>
        /// The coupon search brackets its base call with ReplaceMultiMode on and then off.
        /// </summary>
        public override DataTable GetIndexcouponsearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            DbHelper.ReplaceMultiMode = true;
            DataTable ret = base.GetIndexcouponsearch(Count, SortField, SortDirection, StartNumber, FieldList);
          
            DbHelper.ReplaceMultiMode = false;
            return ret;
        }


        #region 文章
        /// <summary>
        /// The highest Web_ArticleCategory ID after the base insert keys the language rows.
        /// </summary>
        public override int InsertArticleCategory(ArticleCategory src)
        {
            ArticleCategory ac = (ArticleCategory)convertEntity(src.Clone());

            int result = base.InsertArticleCategory(ac);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_ArticleCategory ORDER BY ID DESC");
            this.insertLanguageHelp(ret, src, "Web_ArticleCategory");
            return result;
        }

        public override int UpdateArticleCategory(string id, ArticleCategory src)
        {
            ArticleCategory ac = (ArticleCategory)convertEntity(src.Clone());

            int result = base.UpdateArticleCategory(id, ac);
            this.updateLanguageHelp(id, src, "Web_ArticleCategory");
            return result;
        }

        /// <summary>
        /// The attachment, product and article id lists pass to the base insert unchanged. The
        /// highest Web_Article ID afterwards keys the language rows.
        /// </summary>
        public override int InsertArticle(Article src, string UserGroupAttachementID, string AttachmentIDs, string ProductIDs, string ArticleIDs, string IsSingle)
        {
            Article ac = (Article)convertEntity(src.Clone());

            int result = base.InsertArticle(ac, UserGroupAttachementID, AttachmentIDs, ProductIDs, ArticleIDs, IsSingle);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_Article ORDER BY ID DESC");
            this.insertLanguageHelp(ret, src, "Web_Article");
            return result;
        }

        /// <summary>
        /// ids goes to both the base update and the language upsert as one string.
        /// </summary>
        public override int UpdateArticle(string ids, Article src, string UserGroupAttachementID, string AttachmentIDs, string ProductIDs, string ArticleIDs, string IsSingle)
        {
            Article ac = (Article)convertEntity(src.Clone());

            int result = base.UpdateArticle(ids, ac, UserGroupAttachementID, AttachmentIDs, ProductIDs, ArticleIDs, IsSingle);
            this.updateLanguageHelp(ids, src, "Web_Article");
            return result;
        }
        #endregion



        /// <summary>
        /// The same returned-ID pattern as InsertProduct, applied to Web_Brand.
        /// </summary>
        public override DataTable InsertBrand(Entity.Brand info)
        {
            Brand brand = (Brand)convertEntity(info.Clone());
            DataTable ret = base.InsertBrand(brand);
            if (ret.Rows.Count > 0)
            {
                this.insertLanguageHelp(ret, info, "Web_Brand");
            }
            return ret;

        }

        public override int EditBrand(Entity.Brand info, string id)
        {
            Brand brand = (Brand)convertEntity(info.Clone());

            int result = base.EditBrand(brand, id);
            this.updateLanguageHelp(id, info, "Web_Brand");
            return result;
        }
        #region  帮助分类表
        /// <summary>
        /// The highest Web_HelpCategory ID after the base insert keys the language rows.
        /// </summary>
        public override int InsertHelpCategory(Entity.HelpCategory info)
        {
            HelpCategory help = (HelpCategory)convertEntity(info.Clone());

            int result = base.InsertHelpCategory(help);
            DataTable ret = DbHelper.ExecuteDataTable("SELECT TOP 1 ID FROM Web_HelpCategory ORDER BY ID DESC");
            this.insertLanguageHelp(ret, info, "Web_HelpCategory");
            return result;
        }

        public override int EditHelpCategory(Entity.HelpCategory info, string id)
        {
            HelpCategory help = (HelpCategory)convertEntity(info.Clone());

            int result = base.EditHelpCategory(help, id);
            this.updateLanguageHelp(id, info, "Web_HelpCategory");
            return result;
        }
        #endregion

        /// <summary>
        /// The user's coupons are read with ReplaceMode set.
        /// </summary>
        public override DataTable GetIndexusercoupon(string username)
        {
            DbHelper.ReplaceMode = true;
            return base.GetIndexusercoupon(username);
        }
    }
}
