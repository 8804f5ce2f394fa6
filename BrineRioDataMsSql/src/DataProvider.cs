/*
 * Builds SQL Server statements as text from method arguments and runs them through DbHelper, which
 * returns a DataTable for reads and the ExecuteNonQuery, ExecuteString or transaction result for
 * writes. The statements cover language settings, generated HTML pages, products and articles, ads
 * and ad categories, user messages, menus, email groups and brands. Text values are wrapped in
 * single quotes after SqlText or Common.utils.CheckStr, and numeric values and id lists go through
 * SqlNumber or SqlNumberList. No instance state is read or written, so methods can be called in
 * any order, and most run a single statement. Search methods start from "WHERE 1=1" and add one
 * AND clause for each filter that is switched on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Config;
using BrineRio.Entity;
using BrineRio.Data;

namespace BrineRio.Data.MsSql
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Turns null into an empty string; for any other value it calls ToString and doubles every
        /// single quote, so "it's" becomes "it''s" and reads as one apostrophe. The result is only
        /// correct inside a quoted SQL literal, and every caller here places it between single
        /// quotes. Non-string values such as decimals or entity properties also pass through
        /// ToString here.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

                #region Web_LanguageType Table
        /// <summary>
        /// Purpose ：表Web_LanguageType的GetLanguageAll方法
        /// </summary>
        public DataTable GetLanguageAll()
        {
            // Ascending LangType gives a fixed listing order, and GetDefaultLanguage uses the same
            // order to break ties.
            string query = "SELECT * FROM Web_LanguageType ORDER BY LangType ASC";

            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// Purpose ：表Web_LanguageType的GetLanguageByLangType方法
        /// </summary>
        public DataTable GetLanguageByLangType(string langType)
        {
            // A null langType becomes '' through SqlText, so it matches only a row whose LangType
            // is the empty string.
            string query = string.Format("SELECT * FROM Web_LanguageType WHERE LangType='{0}'", SqlText(langType));
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// Purpose ：表Web_LanguageType的GetDefaultLanguage方法
        /// </summary>
        public DataTable GetDefaultLanguage()
        {
            // If several rows have isDefault=1, TOP 1 with ascending LangType picks the lowest
            // code; if none is flagged, no row is selected. string.Format is given no arguments
            // here and returns the text unchanged.
            string query = string.Format("SELECT TOP 1 * FROM Web_LanguageType WHERE isDefault=1 ORDER BY LangType ASC");
            return DbHelper.ExecuteDataTable(query);
        }

        public int SetDefaultLanguageByLangType(string langType)
        {
            // Clearing every flag first leaves at most one default after the second statement;
            // running them in the other order would wipe the flag just set. The two statements run
            // separately, so if langType matches no row, the table is left with no default.
            string query = "UPDATE Web_LanguageType SET IsDefault=0";
            DbHelper.ExecuteNonQuery(query);
            query = string.Format("UPDATE Web_LanguageType SET IsDefault=1 WHERE LangType='{0}'", SqlText(langType));

            // Only the second statement's result is returned; the result of the clearing statement
            // is discarded.
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Purpose ：表Web_LanguageType的InsertLanguage方法
        /// </summary>
        public int InsertLanguage(string langType, string langName, string templateName, decimal rate, bool isDefault)
        {
            // The placeholders are written as {4},{3} so that the Rate column gets rate (argument
            // 4) and isDefault gets the 1 or 0 (argument 3); isDefault true gives 1. Inserting a
            // new default does not clear the flag on other rows; only SetDefaultLanguageByLangType
            // does that.
            string query = string.Format("INSERT INTO Web_LanguageType (LangType,LanguageName,TemplateName,Rate,isDefault) VALUES ('{0}','{1}','{2}',{4},{3})",
                SqlText(langType), SqlText(langName), SqlText(templateName), (isDefault)?1:0, rate);
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Purpose ：表Web_LanguageType的UpdateLanguage方法
        /// </summary>
        public int UpdateLanguage(string langType, string langName, string templateName, decimal rate, bool isDefault)
        {
            // LangType is the key and is not changed; the argument mapping is the same as in
            // InsertLanguage. Setting isDefault to true here also leaves the flags on other rows
            // untouched.
            string query = string.Format("UPDATE Web_LanguageType SET LanguageName='{1}', TemplateName='{2}', Rate={4}, IsDefault={3} WHERE LangType='{0}'",
                SqlText(langType), SqlText(langName), SqlText(templateName), (isDefault) ? 1 : 0, rate);
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Purpose ：表Web_LanguageType的DeleteLanguageByLangType方法
        /// </summary>
        public int DeleteLanguageByLangType(string langType)
        {
            string query = string.Format("DELETE FROM Web_LanguageType WHERE LangType='{0}'", SqlText(langType));
            return DbHelper.ExecuteNonQuery(query);
        }

        #endregion

        #region  生成静态

        /// <summary>
        /// Purpose ：表Web_Html的Gethtml方法
        /// </summary>
        public virtual DataTable gethtml()
        {
            // Returns every row, newest id first.
            string query = @"SELECT * FROM web_html ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// Purpose ：表Web_Html的Gethtmlover方法
        /// </summary>
        public virtual DataTable gethtmlover()
        {
            // This is the pending set: rows whose isover is 0 and whose Name is NULL, so rows
            // written by InsertNewHtml (which sets Name) are excluded. gethtmlcount counts exactly
            // this set.
            string query = @"SELECT * FROM web_html WHERE isover = 0 AND [Name] IS NULL ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// Purpose ：表Web_Html的gethtmloverByName方法
        /// </summary>
        public virtual DataTable gethtmloverByName(string name)
        {
            // LOWER is applied only to the stored column and not to the argument, so callers must
            // pass name already in lowercase to get a match.
            string query = @"SELECT * FROM web_html WHERE isover = 0 AND LOWER([Name]) = '" + SqlText(name) + @"' ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// Purpose ：表Web_Html的InsertNewHtml方法
        /// </summary>
        public virtual int InsertNewHtml(string name, string dataid, string pageid)
        {
            // All three values are stored as quoted text; isover and id are not set in this
            // statement.
            string query = @"INSERT INTO web_html ([Name], DataID, PageID) VALUES ('" + SqlText(name) + @"','" + SqlText(dataid) + @"','" + SqlText(pageid) + @"')";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Purpose ：表Web_Html的InsertNewHtmlXml方法
        /// </summary>
        public virtual int InsertNewHtmlXml(string page, string url)
        {
            // Only the url and html columns are written and Name is not set, unlike InsertNewHtml;
            // gethtmlover only returns rows whose Name is NULL.
            string query = @"INSERT INTO web_html (url, html) VALUES ('" + SqlText(page) + @"','" + SqlText(url) + @"')";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Purpose ：表Web_Html的UpdateHtml方法
        /// </summary>
        public virtual int UpdateHtml(string id)
        {
            // Setting isover to 1 marks the row finished, which removes it from the results of
            // gethtmlover and gethtmlcount.
            string query = @"UPDATE web_html SET isover = 1 WHERE id =" + SqlNumber(id);
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Purpose ：表Web_Html的Gethtmlcount方法
        /// </summary>
        public virtual int gethtmlcount()
        {
            string query = @"SELECT COUNT(*) FROM web_html WHERE isover = 0 AND [Name] IS NULL";
            // COUNT(*) without GROUP BY returns exactly one row, so Rows[0][0] exists even for an
            // empty table, where it holds 0. int.Parse then converts the text form of that value.
            return int.Parse(DbHelper.ExecuteDataTable(query).Rows[0][0].ToString());
        }

        /// <summary>
        /// Purpose ：表Web_Html的Deletehtml方法
        /// </summary>
        public virtual int deletehtml()
        {
            // Has no WHERE clause, so every row in web_html is removed.
            string query = @"DELETE FROM web_html";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Purpose ：表Web_Html的GetHtmlByID方法
        /// </summary>
        public virtual DataTable GetHtmlByID(string id, string isover)
        {
            // Despite its name, id is matched as text against the Name column, and isover is
            // numeric, so "0" selects pending rows and "1" selects finished ones.
            string query = @"SELECT * FROM web_html WHERE isover = " + SqlNumber(isover) + @" AND [Name] = '" + SqlText(id) + @"' ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// Purpose ：表Web_Html的DeleteHtmlByID方法
        /// </summary>
        public virtual int DeleteHtmlByID(string id)
        {
            // Every row carrying that Name is deleted, which may be more than one.
            string query = @"DELETE FROM web_html WHERE [Name] = '" + SqlText(id) + @"'";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Purpose ：表Web_Html的GetHtmlPubCount方法
        /// </summary>
        public virtual int GetHtmlPubCount()
        {
            string query = @"SELECT COUNT(*) FROM web_html";
            // Counts all rows whatever their isover value; subtracting GetPublicCount("0") from
            // this gives the finished rows, e.g. 10 total and 4 pending leaves 6.
            return int.Parse(DbHelper.ExecuteDataTable(query).Rows[0][0].ToString());
        }

        /// <summary>
        /// Purpose ：表Web_Html的GetPublicCount方法
        /// </summary>
        public virtual int GetPublicCount(string isover)
        {
            string query = @"SELECT COUNT(*) FROM web_html WHERE isover = " + SqlNumber(isover) + " ";
            return int.Parse(DbHelper.ExecuteDataTable(query).Rows[0][0].ToString());
        }
        
        /// <summary>
        /// 依序ID查询商品
        /// </summary>
        public virtual DataTable GetProductTopCount(string topcount)
        {
            // Returns the product ids with the newest DATE first, limited to topcount rows; "5"
            // yields the five most recent.
            string query = @"SELECT TOP " + SqlNumber(topcount) + " id FROM Web_Product ORDER BY DATE DESC";
            return DbHelper.ExecuteDataTable(query); 
        }

        /// <summary>
        /// 依范围查询商品
        /// </summary>
        public virtual DataTable GetProductIDCount(string startid, string endid)
        {
            // Each bound is optional and is skipped only when the argument equals "". For example,
            // startid "10" with endid "" keeps ids of 10 and above, and both empty returns every
            // product id. A null argument is not "", so its condition is still added.
            string query = @"SELECT id FROM Web_Product WHERE 1=1";
            if (startid != "")
                query += "AND id>=" + SqlNumber(startid) + " ";
            if(endid != "")
                query += "AND id<=" + SqlNumber(endid) + " ";
            query += " ORDER BY DATE DESC";
            return DbHelper.ExecuteDataTable(query); 
        }

        /// <summary>
        /// 依分类查询商品
        /// </summary>
        public virtual DataTable GetProductIDByCategoryID(string categoryid)
        {
            // The id is wrapped in commas when searching categoryfamily and CategoryExtend, so id 3
            // matches ",3," but not ",13,".
            string query = @"SELECT id FROM web_product  WHERE CHARINDEX('," + SqlText(categoryid) + @",',categoryfamily)>0 OR CHARINDEX('," + SqlText(categoryid) + @",',CategoryExtend) > 0";
            return DbHelper.ExecuteDataTable(query);
        }


        /// <summary>
        /// 依序ID查询文章
        /// </summary>
        public virtual DataTable GetArticleTopCount(string topcount)
        {
            // Same TOP-n rule as GetProductTopCount, applied to Web_Article.
            string query = @"SELECT TOP " + SqlNumber(topcount) + " id FROM Web_Article ORDER BY DATE DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 依范围查询文章
        /// </summary>
        public virtual DataTable GetArticleIDCount(string startid, string endid)
        {
             // Same optional-bound rule as GetProductIDCount, applied to article ids.
             string query = @"SELECT id FROM Web_Article WHERE 1=1";
            if (startid != "")
                query += "AND id>=" + SqlNumber(startid) + " ";
            if (endid != "")
                query += "AND id<=" + SqlNumber(endid) + " ";
            query += " ORDER BY DATE DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 依分类查询文章
        /// </summary>
        public virtual DataTable GetArticleIDByCategoryID(string categoryid)
        {
            // Uses the same comma wrapping as the product lookup, but only categoryfamily is
            // searched; articles have no CategoryExtend check.
            string query = @"SELECT id FROM web_article WHERE CHARINDEX('," + SqlText(categoryid) + @",',categoryfamily) > 0";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 依时间查询文章
        /// </summary>
        public virtual DataTable GetArticleIDByDate(string startdate, string enddate)
        {
            // DATEDIFF(d, date, start) <= 0 holds when the article's date falls on or after the
            // start day, and DATEDIFF(d, date, end) >= 0 holds when it falls on or before the end
            // day. Whole days are compared, so the time of day does not matter. An empty argument
            // skips its bound, and with no ORDER BY the row order is left to the server.
            string query = @"SELECT id FROM Web_Article  WHERE 1=1 ";
            if (startdate != "")
                query += "AND DATEDIFF(d,date,'" + SqlText(startdate) + "') <= 0";
            if (enddate != "")
                query += "AND DATEDIFF(d,date,'" + SqlText(enddate) + "') >= 0";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 依ID查询文章分类
        /// </summary>
        public virtual DataTable GetArticleCategoryByID(string id)
        {
            // id may be a comma list; SqlNumberList turns it into the IN list.
            string query = "SELECT id FROM Web_ArticleCategory WHERE id IN(" + SqlNumberList(id) + ")";
            return DbHelper.ExecuteDataTable(query);
        }
        
        /// <summary>
        /// 更新公共生成静态页面的连接地址
        /// </summary>
        public virtual int UpdatePublicPageLink(string pageflag)
        {
            // Writes pageflag into categorycode on just the two web_page rows whose filepath
            // equals one of the two page names.
            string query = @"UPDATE web_page SET categorycode='" + SqlText(pageflag) + "' WHERE filepath='html_html_public.aspx' OR filepath='Html_Html_OneKeyPublic.aspx'";
            return DbHelper.ExecuteNonQuery(query);

        }

       #endregion

        #region   Web_AdsCategory

        /// <summary>
        /// 表Web_AdsCategory的GetAdsCateogryAll方法
        /// </summary>
        public virtual DataTable GetAdsCateogryAll()
        {
            // No ORDER BY, so the row order is left to the server.
            string query = @"SELECT * FROM Web_AdsCategory";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 表Web_AdsCategory的GetAdsCategoryById方法
        /// </summary>
        public virtual DataTable GetAdsCategoryById(string id)
        {
            string query = @"SELECT * FROM Web_AdsCategory WHERE id = " + SqlNumber(id);
            return DbHelper.ExecuteDataTable(query);
        }


        /// <summary>
        /// 表Web_AdsCategory的InsertAdsCategory方法
        /// </summary>
        public virtual int InsertAdsCategory(AdsCategory info)
        {
            // Every value, including Level and OrderID, is inserted as a quoted string, and SQL
            // Server converts the text implicitly for non-text columns.
            string query = @"INSERT INTO Web_AdsCategory (Name, HeadID, [Level], Family, OrderID, Description ) VALUES ('" + SqlText(info.Name) + @"','" + SqlText(info.HeadID) + @"','" + SqlText(info.Level) + @"','" + SqlText(info.Family) + @"','" + SqlText(info.OrderID) + @"','" + SqlText(info.Description) + @"')";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 表Web_AdsCategory的UpdateAdsCategory方法
        /// </summary>
        public virtual int UpdateAdsCategory(string id, AdsCategory info)
        {
            // Only Name, Description and HeadID change. Level, Family and OrderID keep their
            // stored values, so giving a category a new HeadID this way leaves its Level and
            // Family as they were.
            string query = 
                @"UPDATE Web_AdsCategory SET Name = '" + SqlText(info.Name) + @"'," +
                @"Description = '" + SqlText(info.Description) + @"'," + 
                @"HeadID = '" + SqlText(info.HeadID) + @"'" +
                @" WHERE id = " + SqlNumber(id) + "";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 表Web_AdsCategory的DeleteAdsCategory方法
        /// </summary>
        public virtual int DeleteAdsCategory(string ids)
        {
            // ids is a comma-separated list turned into an IN list by SqlNumberList.
            string query = @"DELETE FROM Web_AdsCategory WHERE id IN (" + SqlNumberList(ids) + ")";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 表Web_AdsCategory的GetAdsCategorySearch方法
        /// </summary>
        public virtual DataTable GetAdsCategorySearch(string name, string description, string category)
        {
            // Name and Description are matched as substrings with LIKE, and a % or _ in the search
            // text acts as a LIKE wildcard. category filters on HeadID, so it lists the children
            // of that parent. Each empty argument skips its filter.
            string query = @"SELECT * FROM Web_AdsCategory WHERE 1=1";
            if (name != "")
                query += " AND Name LIKE '%" + SqlText(name) + "%'";
            if (description != "")
                query += " AND Description LIKE '%" + SqlText(description) + "%'";
            if (category != "")
                query += " AND HeadID = " + SqlNumber(category) + "";
            query += " ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 表Web_AdsCategory的GetAdsCategoryByLevel方法
        /// </summary>
        public virtual DataTable GetAdsCategoryByLevel(string level)
        {
            // Returns every category at the given Level.
            string query = @"SELECT * FROM Web_AdsCategory WHERE [Level] = " + SqlNumber(level) + "";
            return DbHelper.ExecuteDataTable(query);
        }


        #endregion

        #region   Web_Ads



        /// <summary>
        /// 表Web_Ads的InsertAds方法
        /// </summary>
        public virtual int InsertAds(Ads info)
        {
            // Thirteen columns are inserted, all as quoted text; Hits is not set. Mark is the key
            // that the string overloads of UpdateAds, GetAdsById and DeleteAds use.
            string query = @"INSERT INTO Web_Ads (CategoryID, Name, PicWidth, PicHeight, Remark, StartDate, EndDate, IsAct, QueryArray, Mark, TemplatePath, OrderID, AdsType ) VALUES ('" + SqlText(info.CategoryID) + @"','" + SqlText(info.Name) + @"','" + SqlText(info.PicWidth) + @"','" + SqlText(info.PicHeight) + @"','" + SqlText(info.Remark) + @"','" + SqlText(info.StartDate) + @"','" + SqlText(info.EndDate) + @"','" + SqlText(info.IsAct) + @"','" + SqlText(info.QueryArray) + @"','" + SqlText(info.Mark) + @"','" + SqlText(info.TemplatePath) + @"','" + SqlText(info.OrderID) + @"','" + SqlText(info.AdsType) + @"')";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 表Web_Ads的UpdateAds方法
        /// </summary>
        public virtual int UpdateAds(string id, Ads info)
        {
            // This overload finds rows by Mark and does not change Mark, TemplatePath or OrderID;
            // every ad sharing that Mark is updated.
            string query =
                @"UPDATE Web_Ads SET CategoryID = '" + SqlText(info.CategoryID) + @"'," +
                @"Name = '" + SqlText(info.Name) + @"'," +
                @"PicWidth = '" + SqlText(info.PicWidth) + @"'," +
                @"PicHeight = '" + SqlText(info.PicHeight) + @"'," +
                @"Remark = '" + SqlText(info.Remark) + @"'," +
                @"StartDate = '" + SqlText(info.StartDate) + @"'," +
                @"EndDate = '" + SqlText(info.EndDate) + @"'," +
                @"IsAct = '" + SqlText(info.IsAct) + @"'," +
                @"QueryArray = '" + SqlText(info.QueryArray) + @"'," + 
                @"AdsType = '" + SqlText(info.AdsType) + @"'" + 
                @" WHERE Mark = '" + SqlText(id) + @"'";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 表Web_Ads的UpdateAds方法
        /// </summary>
        public virtual int UpdateAds(int id, Ads info)
        {
            // This overload finds the row by numeric ID and, unlike the string overload, also
            // rewrites Mark; TemplatePath and OrderID stay unchanged. The int is written in
            // quotes, and SQL Server converts it for the comparison with ID.
            string query =
                @"UPDATE Web_Ads SET CategoryID = '" + SqlText(info.CategoryID) + @"'," +
                @"Name = '" + SqlText(info.Name) + @"'," +
                @"PicWidth = '" + SqlText(info.PicWidth) + @"'," +
                @"PicHeight = '" + SqlText(info.PicHeight) + @"'," +
                @"Remark = '" + SqlText(info.Remark) + @"'," +
                @"StartDate = '" + SqlText(info.StartDate) + @"'," +
                @"EndDate = '" + SqlText(info.EndDate) + @"'," +
                @"IsAct = '" + SqlText(info.IsAct) + @"'," +
                @"QueryArray = '" + SqlText(info.QueryArray) + @"'," +
                @"AdsType = '" + SqlText(info.AdsType) + @"'," +
                @"Mark = '" + SqlText(info.Mark) + @"'" +
                @" WHERE ID = '" + id + @"'";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 表Web_Ads的DeleteAds方法
        /// </summary>
        public virtual int DeleteAds(string ids)
        {
            // Each comma-separated piece becomes its own Mark term; pieces are not trimmed, so "a,
            // b" yields ' b' with a leading space.
            string[] strIds = ids.Split(',');
            // 1=2 is false, so the statement starts by matching nothing and each appended OR
            // widens it. For example, "a,b" gives WHERE 1=2 OR Mark = 'a' OR Mark = 'b'. An empty
            // ids string still yields one term, Mark = ''.
            string query = "DELETE FROM Web_Ads WHERE 1=2";
            for (int i = 0; i < strIds.Length; i++)
            {
                query += " OR Mark = '" + SqlText(strIds[i]) + "'";
            }

            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 表Web_Ads的GetAdsAll方法
        /// </summary>
        public virtual DataTable GetAdsAll()
        {
            string query = @"SELECT * FROM Web_Ads ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 表Web_Ads的GetAdsByTplName方法
        /// </summary>
        public virtual DataTable GetAdsByTplName(string tplname)
        {
            // The LEFT JOIN keeps ads whose CategoryID has no matching category; for those,
            // CateName is NULL.
            string query = @"SELECT AD.*,ADC.[Name] AS CateName FROM Web_Ads AD LEFT JOIN Web_AdsCategory ADC ON ADC.ID = AD.CategoryID WHERE TemplatePath = '" + SqlText(tplname) + "' ORDER BY AD.id DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 表Web_Ads的GetAdsById方法
        /// </summary>
        public virtual DataTable GetAdsById(string id)
        {
            // The string overload looks ads up by Mark, while the int overload below looks them up
            // by ID.
            string query = @"SELECT * FROM Web_Ads WHERE Mark = '" + SqlText(id) + @"'";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 表Web_Ads的GetAdsById方法
        /// </summary>
        public virtual DataTable GetAdsById(int id)
        {
            string query = @"SELECT * FROM Web_Ads WHERE ID = '" + id + @"'";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 表Web_Ads的GetAdsSearch方法
        /// </summary>
        public virtual DataTable GetAdsSearch(string category, string name, string adstype, string isact, string path)
        {
            // TemplatePath is filtered unconditionally, so an empty path matches only ads whose
            // TemplatePath is ''. The other filters are optional: Name is matched as a substring,
            // and CategoryID, AdsType and IsAct by exact value.
            string query = @"SELECT *,ADC.[Name] AS CateName FROM Web_Ads AD LEFT JOIN Web_AdsCategory ADC ON ADC.ID = AD.CategoryID WHERE TemplatePath='" + SqlText(path) + "'";
            if (category != "")
                query += " AND AD.CategoryID = '" + SqlText(category) + "'";
            if (name != "")
                query += " AND AD.Name LIKE '%" + SqlText(name) + "%'";
            if (adstype != "")
                query += " AND AD.AdsType = '" + SqlText(adstype) + "'";
            if (isact != "")
                query += " AND AD.IsAct = '" + SqlText(isact) + "'";
            query += " ORDER BY AD.id DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 取得所有过期广告
        /// </summary>
        public virtual DataTable GetExpiredAds()
        {
            // Together with GetAds, this splits active ads at the server's current time: an
            // EndDate equal to now counts as expired. Ads with a NULL EndDate appear in neither
            // list.
            string query = @"SELECT * FROM Web_Ads WHERE EndDate <= GetDate() AND IsAct = 1 ";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 取得所有未过期且已使用状态的广告
        /// </summary>
        public virtual DataTable GetAds()
        {
            string query = @"SELECT * FROM Web_Ads WHERE EndDate > GetDate() AND IsAct = 1 ";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 设置指定广告的启用状态
        /// </summary>
        public virtual int SetAdsActive(string value, string ids)
        {
            string query = @"";
            // Blank or whitespace-only ids return 0 without running any SQL; a null ids throws at
            // Trim.
            if(ids.Trim() != "")
            {
                query = @"UPDATE Web_Ads SET IsAct = " + SqlNumber(value) + " WHERE ID IN (" + SqlNumberList(ids) + ") ";
                return DbHelper.ExecuteNonQuery(query);
            }else{
                return 0;
            }
        }

        /// <summary>
        /// 将点击数增一
        /// </summary>
        public virtual int SetUpdateHit(string strmark)
        {
            // The increment is done inside the UPDATE, so no prior read is needed. A NULL Hits
            // stays NULL, because NULL + 1 is NULL, and every ad sharing the Mark is incremented.
            string query = @"UPDATE Web_Ads SET Hits = Hits + 1 WHERE Mark = '" + SqlText(strmark) + @"' ";
            return DbHelper.ExecuteNonQuery(query);
        }

        #endregion

        #region   Web_UserMsg

        /// <summary>
        /// 表Web_UserMsg的InsertUserMsg方法
        /// </summary>
        public virtual int InsertUserMsg(UserMsg info)
        {
            // Only the four text columns are written; id, IsSendBack and date are not set in this
            // statement.
            string query = @"INSERT INTO Web_UserMsg (SendName, MsgTo, Title, Content ) VALUES ('" + SqlText(info.SendName) + @"','" + SqlText(info.MsgTo) + @"','" + SqlText(info.Title) + @"','" + SqlText(info.Content) + @"')";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 表Web_UserMsg的InsertUserMsgByLevel方法
        /// </summary>
        public virtual int InsertUserMsgByLevel(string level,UserMsg info)
        {
            string query = @"INSERT INTO Web_UserMsg (SendName, MsgTo, Title, Content ) VALUES ('" + SqlText(info.SendName) + @"','" + SqlText(info.MsgTo) + @"','" + SqlText(info.Title) + @"','" + SqlText(info.Content) + @"')";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 表Web_UserMsg的UpdateMsgIsSendBack方法
        /// </summary>
        public virtual int UpdateMsgIsSendBack(string id)
        {
            // Sets IsSendBack to 1 on the message with this id.
            string query = @"UPDATE Web_UserMsg SET IsSendBack = 1 WHERE id = " + SqlNumber(id) + "";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 表Web_UserMsg的DeleteUserMsg方法
        /// </summary>
        public virtual int DeleteUserMsg(string ids)
        {
            string query = @"DELETE FROM Web_UserMsg WHERE id IN (" + SqlNumberList(ids) + ")";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 表Web_UserMsg的GetUserMsgAll方法
        /// </summary>
        public virtual DataTable GetUserMsgAll()
        {
            string query = @"SELECT * FROM Web_UserMsg ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 表Web_UserMsg的GetUserMsgById方法
        /// </summary>
        public virtual DataTable GetUserMsgById(string id)
        {
            string query = @"SELECT * FROM Web_UserMsg WHERE id =" + SqlNumber(id) + "";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 表Web_UserMsg的GetUserMsgSearch方法
        /// </summary>
        public virtual DataTable GetUserMsgSearch(string SendName, string MsgTo, string StartDate, string EndDate, string IsSendBack, string Title)
        {
            // Each argument that is not "" adds one AND clause. The date bounds compare whole days
            // against the date column, as in GetArticleIDByDate. A null argument is not "", so its
            // filter is still added with empty text: a null SendName gives LIKE '%%', which keeps
            // every row whose SendName is not NULL.
            string query = "SELECT * FROM Web_UserMsg WHERE 1=1";
            if (SendName != "")
                query += " AND SendName LIKE '%" + SqlText(SendName) + "%'";
            if (MsgTo != "")
                query += " AND MsgTo LIKE '%" + SqlText(MsgTo) + "%'";
            if (Title != "")
                query += " AND Title LIKE '%" + SqlText(Title) + "%'";
            if (IsSendBack != "")
                query += " AND IsSendBack = '" + SqlText(IsSendBack) + "'";
            if (StartDate != "")
                query += " AND DATEDIFF(d,date,'" + SqlText(StartDate) + "') <= 0";
            if (EndDate != "")
                query += " AND DATEDIFF(d,date,'" + SqlText(EndDate) + "') >= 0";
            query += " ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        #endregion

        #region   Web_MenuCategory

        // 取所有导航栏目
        public virtual DataTable GetMenuCategoryAll()
        {
            string sqlStr = "";

            sqlStr += "SELECT * FROM Web_MenuCategory ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(sqlStr);
        }

        /// ID查询
        /// return：DataTable
        /// </summary>
        public virtual DataTable GetMenuCategorySearch(long id, string strName, int IsDel)
        {
            // An id or IsDel of -1, or an empty strName, turns that filter off. Name is an exact
            // match here, unlike the LIKE match in GetMenuSearch, and a null strName throws at
            // Length.
            string sqlStr = "";

            sqlStr += "SELECT * FROM Web_MenuCategory WHERE 1=1 ";

            if (id != -1)
            {
                sqlStr += " AND ID = " + id + " ";
            }
            if (strName.Length != 0)
            {
                sqlStr += " AND Name = '" + Common.utils.CheckStr(strName) + "' ";
            }
            if (IsDel != -1)
            {
                sqlStr += " AND IsDel = " + IsDel + " ";
            }

            sqlStr += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(sqlStr);
        }



        // 导航栏目添加
        public virtual int InsertMenuCategory(MenuCategory src)
        {
            string sqlStr = "";

            // Name, Code and Remark are quoted after CheckStr, while IsDel is appended unquoted
            // using its string form.
            sqlStr += "INSERT INTO Web_MenuCategory(Name, Code, Remark, IsDel ) VALUES ( '";
            sqlStr += Common.utils.CheckStr(src.Name) + "',  '";
            sqlStr += Common.utils.CheckStr(src.Code) + "',  '";
            sqlStr += Common.utils.CheckStr(src.Remark) + "',  ";
            sqlStr += src.IsDel + " )";

            return DbHelper.ExecuteNonQuery(sqlStr);
        }

        // 导航栏目删除
        public virtual int DeleteMenuCategory(string ids)
        {
            string strSql;
            List<string> lstSql = new List<string>();
            // Only rows already flagged IsDel = 1 are deleted; listed ids with any other IsDel
            // value are kept.
            strSql = "DELETE FROM Web_MenuCategory WHERE id IN (" + SqlNumberList(ids) + ") AND IsDel = 1";
            lstSql.Add(strSql);

            // Success returns -1 whatever number of rows was removed, and any exception from the
            // transaction call is caught and returned as 0, so callers must test for -1 rather
            // than for a positive count.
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

        // 修改导航栏目
        public virtual int UpdateMenuCategory(string ids, MenuCategory src)
        {
            string sqlStr = "";

            // All four columns are overwritten; ids is used as one id through SqlNumber.
            sqlStr += "UPDATE Web_MenuCategory SET       Name     = '" + Common.utils.CheckStr(src.Name) + "',       Code     = '" + Common.utils.CheckStr(src.Code) + "',";
            sqlStr += "       Remark   = '" + Common.utils.CheckStr(src.Remark) + "',       IsDel    =  " + src.IsDel + "";
            sqlStr += "  WHERE id = " + SqlNumber(ids) + "";

            return DbHelper.ExecuteNonQuery(sqlStr);
        }

        #endregion

        #region   Web_Menu


        /// <summary>
        /// 表Web_Menu的GetMenuAll方法
        /// </summary>        
        public virtual DataTable GetMenuAll()
        {

            string sqlStr = "";

            // The join is on category code, not id. The LEFT JOIN keeps menus whose
            // MenuCategoryCode matches no category, with CategroyName NULL, and callers read the
            // alias under that exact spelling.
            sqlStr += "SELECT A.*, B.Name As CategroyName ";
            sqlStr += "  FROM Web_Menu A LEFT JOIN Web_MenuCategory B ";
            sqlStr += "ON A.MenuCategoryCode = B.Code ";
            sqlStr += " ORDER BY A.ID DESC ";

            return DbHelper.ExecuteDataTable(sqlStr);

        }

        /// ID查询
        /// return：DataTable
        /// </summary>
        public virtual DataTable GetMenuSearch(long id, string strName, int IsDel)
        {
            // Uses the same -1 and empty-string switches as GetMenuCategorySearch, but the menu
            // Name is matched as a substring.
            string sqlStr = "";

            sqlStr += "SELECT A.*, B.Name As CategroyName ";
            sqlStr += "  FROM Web_Menu A LEFT JOIN Web_MenuCategory B ";
            sqlStr += "    ON A.MenuCategoryCode = B.Code              ";
            sqlStr += " WHERE 1=1 ";

            if (id != -1)
            {
                sqlStr += " AND A.ID = " + id + " ";
            }
            if (strName.Length != 0)
            {
                sqlStr += " AND A.Name LIKE '%" + Common.utils.CheckStr(strName) + "%' ";
            }
            if (IsDel != -1)
            {
                sqlStr += " AND A.IsDel = " + IsDel + " ";
            }

            sqlStr += " ORDER BY A.ID DESC ";

            return DbHelper.ExecuteDataTable(sqlStr);
        }

        /// <summary>
        /// 表Web_Menu的GetMenuSearch方法
        /// </summary>
        public virtual DataTable GetMenuSearch(long id, string strName, string strCategoryCode, int IsDel)
        {
            // The code filter is on B.Code, the joined side, so once a code is given, menus with
            // no matching category drop out.
            string sqlStr = "";

            sqlStr += "SELECT A.*, B.Name As CategroyName ";
            sqlStr += "  FROM Web_Menu A LEFT JOIN Web_MenuCategory B ";
            sqlStr += "    ON A.MenuCategoryCode = B.Code              ";
            sqlStr += " WHERE 1=1 ";

            if (id != -1)
            {
                sqlStr += " AND A.ID = " + id + " ";
            }
            if (strName.Length != 0)
            {
                sqlStr += " AND A.Name LIKE '%" + Common.utils.CheckStr(strName) + "%' ";
            }
            if (strCategoryCode.Length != 0)
            {
                sqlStr += " AND B.Code = '" + Common.utils.CheckStr(strCategoryCode) + "' ";
            }
            if (IsDel != -1)
            {
                sqlStr += " AND A.IsDel = " + IsDel + " ";
            }

            sqlStr += " ORDER BY A.ID DESC ";

            return DbHelper.ExecuteDataTable(sqlStr);
        }

        /// <summary>
        /// 表Web_Menu的GetMenuSearch方法
        /// </summary>
        public virtual DataTable GetMenuSearch(string strCode)
        {
            string sqlStr = "";
            // Collects the quoted codes for the IN list.
            string strTmp = "";

            sqlStr += "SELECT A.*, B.Name As CategroyName ";
            sqlStr += "  FROM Web_Menu A LEFT JOIN Web_MenuCategory B ";
            sqlStr += "    ON A.MenuCategoryCode = B.Code              ";
            sqlStr += " WHERE 1=1 ";

            // An empty strCode adds no filter, so every menu is returned.
            if (strCode.Length > 0)
            {
                // 将列出的列表转换为数据库识别的查询条件
                foreach (string tmpCode in strCode.Split(','))
                {
                    // A comma goes in front of every code after the first, so "top,foot" becomes
                    // 'top','foot' and then IN ('top','foot').
                    if (strTmp != "") strTmp += ",";
                    strTmp += "'" + Common.utils.CheckStr(tmpCode) + "'";
                }
                sqlStr += " AND A.MenuCategoryCode IN (" + strTmp + ") ";
            }

            sqlStr += " ORDER BY A.ID DESC";

            return DbHelper.ExecuteDataTable(sqlStr);
        }



        // 导航添加
        public virtual int InsertMenu(Menu src)
        {
            string sqlStr = "";

            // OrderID and IsDel go in unquoted, while the three text values are quoted after
            // CheckStr.
            sqlStr += "INSERT INTO Web_Menu(Name, Code, OrderID, MenuCategoryCode, IsDel ) VALUES ( '";
            sqlStr += Common.utils.CheckStr(src.Name) + "',  '";
            sqlStr += Common.utils.CheckStr(src.Code) + "',   ";
            sqlStr += src.OrderID + ",  '";
            sqlStr += Common.utils.CheckStr(src.MenuCategoryCode) + "',   ";
            sqlStr += src.IsDel + " )";

            return DbHelper.ExecuteNonQuery(sqlStr);
        }

        // 导航删除
        public virtual int DeleteMenu(string ids)
        {
            string strSql;
            List<string> lstSql = new List<string>();
            // Follows the same rule as DeleteMenuCategory: only rows with IsDel = 1 are deleted,
            // success returns -1, and any exception returns 0.
            strSql = "DELETE FROM Web_Menu WHERE id IN (" + SqlNumberList(ids) + ") AND IsDel = 1";
            lstSql.Add(strSql);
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

        // 修改导航
        public virtual int UpdateMenu(string ids, Menu src)
        {
            string sqlStr = "";

            // All five columns are rewritten for the single id.
            sqlStr += "UPDATE Web_Menu SET       Name             = '" + Common.utils.CheckStr(src.Name) + "',";
            sqlStr += "       Code             = '" + Common.utils.CheckStr(src.Code) + "',       OrderID          =  " + src.OrderID + ",";
            sqlStr += "       MenuCategoryCode = '" + Common.utils.CheckStr(src.MenuCategoryCode) + "',       IsDel            =  " + src.IsDel + "";
            sqlStr += "  WHERE id = " + SqlNumber(ids) + "";

            return DbHelper.ExecuteNonQuery(sqlStr);
        }

        // 根据导航编号查询导航名称
        public virtual string GetMenuNameByCode(string categorycode, string code)
        {
            // A menu is identified by its category code plus its own code, and the single name
            // column comes back through DbHelper.ExecuteString unchanged.
            string sqlStr = @"SELECT name FROM Web_Menu WHERE MenuCategoryCode='" + SqlText(categorycode) + @"' AND code='" + SqlText(code) + @"'";
            return DbHelper.ExecuteString(sqlStr);
        }
        #endregion

        /// <summary>
        /// 取得邮件组关联的会员
        /// </summary>
        /// <param name="groupid">邮件组ID</param>
        /// <returns></returns>
        public virtual DataTable GetEmailGroupUser(string groupid)
        {
            // groupid may be a comma list; rows come back with the highest groupid first.
            string query = "SELECT * FROM Web_EmailGroupUser WHERE groupid IN(" + SqlNumberList(groupid) + ") ORDER BY groupid DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 删除所用关联邮件组的会员
        /// </summary>
        /// <returns></returns>
        public virtual int DeleteEmailGroupUser(string ids)
        {
            // Despite the plural name, ids is used as a single group id, and every membership row
            // of that group is removed.
            string query = "DELETE FROM Web_EmailGroupUser WHERE GroupId=" + SqlNumber(ids);
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 插入邮件组与会员的关系
        /// </summary>
        /// <param name="groupid">邮件组ID</param>
        /// <param name="username">会员字符串</param>
        /// <returns></returns>
        public virtual int InsertEmailGroupUser(string groupid, string username)
        {
            // Writes one membership row per call, with groupid stored as quoted text; existing
            // duplicates are not checked.
            string query = " INSERT INTO Web_EmailGroupUser(groupid, username ) VALUES ('" + SqlText(groupid) + "','" + SqlText(username) + "')";
            return DbHelper.ExecuteNonQuery(query);
        }

        /// <summary>
        /// 根据邮件组id 取所有属于此邮件组的会员
        /// </summary>
        /// <param name="groupid">邮件组ID</param>
        /// <returns></returns>
        public virtual DataTable GetUserByEmailGroupID(string groupid)
        {
            // Membership rows hold user names, so users are found by matching Web_User.Name
            // against UserName in any of the listed groups. Because IN is used, a user who belongs
            // to two listed groups appears only once.
            string query = "SELECT * FROM Web_User WHERE Name IN(SELECT UserName FROM Web_EmailGroupUser WHERE groupid IN(" + SqlNumberList(groupid) + "))";
            return DbHelper.ExecuteDataTable(query);
        }

        #region Web_Brand

        /// <summary>
        /// 表Web_Brand的GetBrand方法
        /// </summary>
        public virtual DataTable GetBrand()
        {
            // Brands with the highest orderid come first.
            string query = @"SELECT * FROM Web_Brand  ORDER BY orderid DESC";
            return DbHelper.ExecuteDataTable(query);
        }

        /// <summary>
        /// 表Web_Brand的GetBrandByID方法
        /// </summary>
        public virtual DataTable GetBrandById(string id)
        {
            // Looks up one brand by its numeric ID.
            string query = @"SELECT * FROM Web_Brand WHERE ID=" + SqlNumber(id);
            return DbHelper.ExecuteDataTable(query);
        }
        #endregion

    }
}
