using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Entity;
using BrineRio.Common;

namespace BrineRio.Data.Access
{
    /// <summary>
    /// 数据接口层实现
    /// </summary>
    public partial class DataProvider : IDataProvider
    {

        #region 文章分类管理
        /// <summary>
        /// 获取文章分类列表
        /// </summary>
        /// <param name="id">文章分类ID</param>
        /// <returns></returns>
        public DataTable GetArticleCategoryByID(string id)
        {
            // id is placed unquoted inside IN(...), so the caller passes a ready list such as
            // "3,7,9". An empty string produces IN() with no values, which is not valid SQL. Only
            // the id column comes back, so the result shows which of the listed IDs exist.
            string strSqlText = "SELECT id FROM Web_ArticleCategory WHERE [id] IN(" + id + ")";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        #endregion

        #region 生成首页页面
        /// <summary>
        /// 去除首页静态页面中的标记
        /// </summary>
        /// <param name="pageflag"></param>
        /// <returns></returns>
        public int UpdatePublicPageLink(string pageflag)
        {
            // Writes the flag into categorycode of every web_page row whose filepath is one of the
            // two public page names. The return value is how many rows matched.
            var strSqlText = "UPDATE web_page SET categorycode='" + pageflag + "' WHERE filepath='html_html_public.aspx' OR filepath='Html_Html_OneKeyPublic.aspx'";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        #endregion

        #region 广告分类
        /// <summary>
        /// 获取广告分类
        /// </summary>
        /// <returns></returns>
        public DataTable GetAdsCateogryAll()
        {
            string strSqlText = "SELECT * FROM Web_AdsCategory";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetAdsCategoryById(string id)
        {
            // id is appended unquoted, so it must be a numeric id string.
            string strSqlText = "SELECT * FROM Web_AdsCategory WHERE id = " + id;
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        /// <summary>
        /// 插入广告分类
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int InsertAdsCategory(AdsCategory info)
        {
            // HeadID, Level, Family and OrderID are all written as quoted strings, so the database
            // must convert them to the column types. Family is stored exactly as the caller
            // supplies it; nothing here derives it.
            string strSqlText = "INSERT INTO Web_AdsCategory ([Name], HeadID, [Level], Family, OrderID, Description ) VALUES ('" + info.Name + "','" + info.HeadID + "','" + info.Level + "','" + info.Family + "','" + info.OrderID + "','" + info.Description + "')";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        /// <summary>
        /// 修改广告分类
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int UpdateAdsCategory(string id,AdsCategory info)
        {
            string strSqlText="";
            // Only Name, Description and HeadID change. Level, Family and OrderID keep their old
            // values even when HeadID moves the category under another parent.
            strSqlText="UPDATE Web_AdsCategory SET [Name] = '"+info.Name+"',Description = '"+info.Description+"',HeadID = '"+info.HeadID+"' WHERE id = "+id+"";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        /// <summary>
        /// 删除广告分类
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DeleteAdsCategory(string ids)
        {
            string strSqlText="";
            // ids is a comma-separated id list placed directly into IN (...).
            strSqlText="DELETE FROM Web_AdsCategory WHERE id IN ("+ids+")";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        /// <summary>
        /// 广告分类搜索
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="description">描述</param>
        /// <param name="category">分类</param>
        /// <returns></returns>
        public DataTable GetAdsCategorySearch(string name, string description, string category)
        {
            string strSqlText = "";
            // Starting with WHERE 1=1 lets each optional filter be appended with a plain AND. An
            // empty string means "no filter". A null name or description still appends, and
            // because C# concatenates null as empty text it becomes LIKE '%%'.
            strSqlText  = "SELECT * FROM Web_AdsCategory WHERE 1=1";
            if (name!=""){strSqlText+=" AND Name LIKE '%"+name+"%'";}
            if (description!=""){strSqlText+=" AND Description LIKE '%"+description+"%'";}
            // category is appended unquoted as a numeric HeadID.
            if (category!=""){strSqlText+=" AND HeadID = "+category+"";}
            strSqlText+=" ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        /// <summary>
        /// 根据广告类型获取类型
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public DataTable GetAdsCategoryByLevel(string level)
        {
            // level is appended unquoted, so it must be numeric.
            string strSqlText = "SELECT * FROM Web_AdsCategory WHERE [Level] = " + level+"";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        #endregion

        #region 广告
        /// <summary>
        /// 插入广告
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int InsertAds(Ads info)
        {
            string strSqlText = "";
            // Mark, TemplatePath and OrderID are all taken from the caller, and Hits is not set
            // here. Every value, dates included, is inserted as its string form inside quotes.
            strSqlText = "INSERT INTO Web_Ads (CategoryID, [Name], PicWidth, PicHeight, Remark, StartDate, EndDate, IsAct, QueryArray, Mark, TemplatePath, OrderID, AdsType ) VALUES ('" + info.CategoryID + "','" + info.Name + "','" + info.PicWidth + "','" + info.PicHeight + "','" + info.Remark + "','" + info.StartDate + "','" + info.EndDate + "','" + info.IsAct + "','" + info.QueryArray + "','" + info.Mark + "','" + info.TemplatePath + "','" + info.OrderID + "','" + info.AdsType + "')";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        /// <summary>
        /// 修改广告
        /// </summary>
        /// <param name="id"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public int UpdateAds(string id, Ads info)
        {
            string strSqlText = "";
            // This string overload finds the row by Mark, with the id wrapped in braces, and
            // leaves Mark, TemplatePath and OrderID unchanged.
            strSqlText = "UPDATE Web_Ads SET CategoryID = '" + info.CategoryID + "',[Name] = '" + info.Name + "',PicWidth = '" + info.PicWidth + "',PicHeight = '" + info.PicHeight + "',Remark = '" + info.Remark + "',StartDate = '" + info.StartDate + "',EndDate = '" + info.EndDate + "',IsAct = '" + info.IsAct + "',QueryArray = '" + info.QueryArray + "',AdsType = '" + info.AdsType + "' WHERE Mark = {" + id + "}";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        public int UpdateAds(int id, Ads info)
        {
            string strSqlText = "";
            // The int overload finds the row by numeric ID and also rewrites Mark. TemplatePath
            // and OrderID stay as they were.
            strSqlText = "UPDATE Web_Ads SET CategoryID = '" + info.CategoryID + "',[Name] = '" + info.Name + "',PicWidth = '" + info.PicWidth + "',PicHeight = '" + info.PicHeight + "',Remark = '" + info.Remark + "',StartDate = '" + info.StartDate + "',EndDate = '" + info.EndDate + "',IsAct = '" + info.IsAct + "',QueryArray = '" + info.QueryArray + "',AdsType = '" + info.AdsType + "',Mark = '" + info.Mark + "' WHERE ID = "+id+" ";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        /// <summary>
        /// 删除广告
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DeleteAds(string ids)
        {
            // Each comma-separated entry becomes its own Mark match, with no trimming. For
            // example, "a,b" gives WHERE 1=2 OR Mark = {a} OR Mark = {b}.
            string[] strarray = ids.Split(',');
            // The false seed 1=2 lets every entry be appended uniformly with OR. An empty ids
            // still splits into one empty entry, which gives OR Mark = {}.
            string strSqlText = "DELETE FROM Web_Ads WHERE 1=2";
            for (int i = 0; i < strarray.Length; i++)
            {
                strSqlText += " OR Mark = {" + strarray[i] + "}";
            }
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        /// <summary>
        /// 广告－全部
        /// </summary>
        /// <returns></returns>
        public DataTable GetAdsAll()
        {
            string strSqlText = "SELECT * FROM Web_Ads ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetAdsByTplName(string tplname)
        {
            // tplname must equal TemplatePath exactly. The LEFT JOIN keeps ads whose category row
            // is missing, and those ads get a null CateName.
            string strSqlText = "SELECT AD.*,ADC.[Name] AS CateName FROM Web_Ads AD LEFT JOIN Web_AdsCategory ADC ON ADC.ID = AD.CategoryID WHERE TemplatePath = '" + tplname + "' ORDER BY AD.id DESC";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        /// <summary>
		/// 查询指定Web_Ads表的记录
		/// </summary>
		/// <returns></returns>
		public DataTable GetAdsById(string id)
        {
            string strSqlText = "";
            // The string overload looks up by Mark in brace form, while the int overload below
            // looks up by the numeric ID column.
            strSqlText = "SELECT * FROM Web_Ads WHERE Mark = {" + id + "}";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetAdsById(int id)
        {
            string strSqlText = "";
            strSqlText = "SELECT * FROM Web_Ads WHERE ID = " + id + " ";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetAdsSearch(string category, string name, string adstype, string isact, string path)
        {
            string strSqlText = "";
            // TemplatePath is always filtered, even when path is empty, in which case only rows
            // with an empty TemplatePath match. The other filters are optional and are skipped
            // when given an empty string.
            strSqlText = "SELECT AD.*,ADC.[Name] AS CateName FROM Web_Ads AD LEFT JOIN Web_AdsCategory ADC ON ADC.ID = AD.CategoryID WHERE TemplatePath='" + path + "'";
            if (category != "") { strSqlText += " AND AD.CategoryID = " + category + ""; }
            if (name != "") { strSqlText += " AND AD.Name LIKE '%" + name + "%'"; }
            if (adstype != "") { strSqlText += " AND AD.AdsType = '" + adstype + "'"; }
            // isact is appended unquoted, so it must be a numeric flag such as 1 or 0.
            if (isact != "") { strSqlText += " AND AD.IsAct = " + isact + " "; }
            strSqlText += " ORDER BY AD.id DESC";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetExpiredAds()
        {
            // Returns ads that are still active but whose EndDate has passed. GetAds returns the
            // opposite side of that split among active ads. An ad with a null EndDate satisfies
            // neither comparison and so appears in neither result.
            string strSqlText = "SELECT * FROM Web_Ads WHERE EndDate <= NOW() AND IsAct = 1 ";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetAds()
        {
            string strSqlText = "SELECT * FROM Web_Ads WHERE EndDate > NOW() AND IsAct = 1 ";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public int SetAdsActive(string value,string ids)
        {
            string strSqlText = "";
            // A blank id list returns 0 without running any statement. A null ids throws on Trim.
            // value is placed unquoted, for example "0" or "1".
            if (ids.Trim() != "")
            {
                strSqlText = "UPDATE Web_Ads SET IsAct = " + value + " WHERE ID IN (" + ids + ") ";
                return DbHelper.ExecuteNonQuery(strSqlText);
            }
            else
            {
                return 0;
            }
        }
        public int SetUpdateHit(string strmark)
        {
            // Here Mark is compared as a quoted string, not in the brace form that UpdateAds,
            // DeleteAds and GetAdsById use.
            string strSqlText = "UPDATE Web_Ads SET Hits = Hits + 1 WHERE Mark = '" + strmark + "' ";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        #endregion

        #region IP地址库
        public DataTable GetBlackIP()
        {
            string strSqlText = "SELECT * FROM Web_BlackIP  ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        /// <summary>
        /// 搜索黑名单IP地址库
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="StartDate2"></param>
        /// <param name="EndDate2"></param>
        /// <returns></returns>
        public DataTable GetBlackIPSearch(string UserName, string StartDate, string EndDate, string StartDate2, string EndDate2)
        {
            string strSqlText = "SELECT * FROM Web_BlackIP WHERE 1=1";
            // The user-name filter keeps only blacklist ranges that have at least one linked
            // web_BlackIPUser row whose UserName contains the text.
            if (UserName != "") { strSqlText += " AND id IN(SELECT BlackIPId FROM web_BlackIPUser WHERE UserName LIKE '%" + UserName + "%')"; }

            // DATEDIFF('d', a, b) counts days from a to b, so a value of 0 or less keeps rows
            // whose StartTime falls on or after StartDate's day. For example, StartTime on day 10
            // and StartDate on day 8 gives -2, so the row is kept.
            if (StartDate != "") { strSqlText += " AND DATEDIFF('d',StartTime,'" + StartDate + "') <= 0"; }
            // A value of 0 or more keeps StartTime on or before EndDate's day. Together with the
            // previous filter this gives an inclusive day range on StartTime. The next two filters
            // apply the same range to endtime.
            if (EndDate != "") { strSqlText += " AND DATEDIFF('d',StartTime,'" + EndDate + "') >= 0"; }
            if (StartDate2 != "") { strSqlText += " AND DATEDIFF('d',endtime,'" + StartDate2 + "') <= 0"; }
            if (EndDate2 != "") { strSqlText += " AND DATEDIFF('d',endtime,'" + EndDate2 + "') >= 0"; }

            strSqlText += " ORDER BY id DESC";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetBlackIPById(string id)
        {
            string strSqlText = "SELECT * FROM Web_BlackIP WHERE [id]=" + id;
            return DbHelper.ExecuteDataTable(strSqlText);

        }
        public int InsertBlackIP(BlackIP info)
        {
            // This first holds the affected-row count from the insert, which decides whether the
            // new id is fetched.
            int retBlackIPId = 0;
            string strstarttime;
            // When a time's string form is empty, the bare SQL keyword null is written. Any other
            // value is wrapped in quotes. Because of this, both pieces already carry their own
            // quoting when they are joined into the INSERT.
            if (info.StartTime.ToString() != "")
            {
                strstarttime = "'" + info.StartTime.ToString() + "'";
            }
            else
            {
                strstarttime = "null";
            }
            string strendtime;
            if (info.EndTime.ToString() != "")
            {
                strendtime = "'" + info.EndTime.ToString() + "'";
            }
            else
            {
                strendtime = "null";
            }


            string strSqlText;
            strSqlText = "INSERT INTO Web_BlackIP([Start], [End], StartTime, EndTime, [Content]) VALUES ('" + info.Start + "','" + info.End + "'," + strstarttime + "," + strendtime + ",'" + info.Content + "')";
            retBlackIPId = DbHelper.ExecuteNonQuery(strSqlText);
            if (retBlackIPId > 0)
            {
                // After a successful insert this returns the value of @@IDENTITY, parsed with
                // int.Parse, which throws if the returned string is empty or not numeric. If no
                // row was inserted, it returns 0.
                strSqlText = " SELECT @@IDENTITY AS blackipid FROM Web_BlackIP";
                return int.Parse(DbHelper.ExecuteString(strSqlText));
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 编辑黑名单IP
        /// </summary>
        /// <param name="info"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public int EditBlackIP(BlackIP info, string id)
        {
            string strSqlText;
            // Unlike InsertBlackIP, StartTime and EndTime are always quoted here, with no null
            // branch.
            strSqlText = "UPDATE Web_BlackIP SET [Start] = '" + info.Start + "', [End] = '" + info.End + "',StartTime = '" + info.StartTime + "', EndTime = '" + info.EndTime + "',[Content] = '" + info.Content + "' WHERE id = " + id + "";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        /// <summary>
        /// 删除黑名单IP
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DeleteBlackIP(string ids)
        {
            // Only web_BlackIP rows are removed. The linked user rows are deleted by
            // DeleteBlackIPUser using the same id list.
            string strSqlText = "DELETE FROM web_BlackIP WHERE [id] IN(" + ids + ")";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }

        //批量删除黑名单IP后传回的对应黑名单ID进行后台处理，删除相应黑名单IP下对应的黑名单用户数据
        public int DeleteBlackIPUser(string BlackIpId)
        {
            string strSqlText = "DELETE FROM web_BlackIPUser WHERE BlackIPId IN(" + BlackIpId + ")";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        //进签IP库关联插入用户名
        public int InsertBlackIPUser(BlackIPUser info)
        {
            string strSqlText;
            // All three values are quoted, including BlackIPId and UserType.
            strSqlText = "INSERT INTO Web_BlackIPUser(BlackIPId, UserName, UserType) VALUES ('" + info.BlackIPId + "','" + info.UserName + "','" + info.UserType + "') ";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        //根据黑名单IP中的ID来查询其包含的用户名（黑名单IP关联表中）
        public DataTable GetBlackIPUserByBlackIpId(string id)
        {
            string strSqlText;
            // UserValue joins the name, a '┆' separator and UserType. STR turns the type into
            // space-padded text and LTRIM removes the padding, so name "abc" with type 2 becomes
            // "abc┆2".
            strSqlText = "SELECT BlackIPId,UserName,(UserName+'┆'+LTRIM(STR(UserType))) AS UserValue FROM Web_BlackIPUser  WHERE BlackIPId=" + id;
            return DbHelper.ExecuteDataTable(strSqlText);
        }

        /// <summary>
        /// 查找用户IP是否存在于黑名单中  
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public DataTable CheckIsBlackIP(string ip)
        {
            string strSqlText;
            // [Start] and [End] are compared with ip as text, in character order, and TOP 1
            // returns at most one matching range.
            strSqlText = "SELECT TOP 1 * FROM web_BlackIP WHERE [Start] <= '" + ip + "' AND [End] >= '" + ip + "'";
            DataTable dt = DbHelper.ExecuteDataTable(strSqlText);
            // When nothing matches, the method returns a new DataTable with no columns. Callers
            // can test Rows.Count but cannot read named columns from it.
            if (dt.Rows.Count == 0)
            {
                return new DataTable();
            }
            else
            {
                return dt;
            }
        }
        #endregion

        #region 地区联动
        public DataTable GetIndexareasearch(string id, string level)
        {
            // An empty level defaults to 1.
            if (level == "") level = "1";
            if (id == "") level = "0";
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Area WHERE HeadID = " + id + " AND [level] =" + level);
        }
        #endregion

        #region 公告
        public DataTable GetNoticeAll()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Notice ORDER BY OrderID DESC");
        }
        public DataTable GetNoticeSearch(string title, string author, string startdate, string endate)
        {
            string strSqlText = "SELECT * FROM Web_Notice WHERE 1=1";
            // This uses the same 1=1 seed and empty-means-skip rule as the other search methods.
            if (title != "") { strSqlText += " AND [title] LIKE '%" + title + "%'"; }
            if (author != "") { strSqlText += " AND author LIKE '%" + author + "%'"; }
            // These two DATEDIFF filters form an inclusive day range on the notice's date column,
            // worked the same way as in GetBlackIPSearch.
            if (startdate != "") { strSqlText += " AND DATEDIFF('d',date,'" + startdate + "') <= 0"; }
            if (endate != "") { strSqlText += " AND DATEDIFF('d',date,'" + endate + "') >= 0"; }
            // Results sort ascending by OrderID, while GetNoticeAll sorts descending.
            strSqlText += " ORDER BY OrderID";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetNoticeById(string id)
        {
            string strSqlText = "SELECT * FROM Web_Notice WHERE id = " + id;
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public int RecordNoticeHits(string id)
        {
            string strSqlText;
            strSqlText = "UPDATE Web_Notice SET Hits = Hits + 1 WHERE ID = " + id;
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        public int InsertNotice(NoticeInfo info)
        {
            string strSqlText;
            // A new notice gets the current highest orderid plus one, or 1000 if the table is
            // empty. For example, a top orderid of 1005 gives the new row 1006.
            string OrderID = "1000";
            strSqlText = "SELECT TOP 1 orderid FROM Web_Notice ORDER BY orderid DESC";
            DataTable dt = DbHelper.ExecuteDataTable(strSqlText);
            if (dt.Rows.Count != 0)
            {
                OrderID = dt.Rows[0][0].ToString();
                OrderID = (int.Parse(OrderID) + 1).ToString();
            }
            strSqlText = "INSERT INTO Web_Notice ([Title], [Content], [Author] ,OrderID ) VALUES ('" + info.Title + "','" + info.Content + "','" + info.Author + "','" + OrderID + "')";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        public int UpdateNotice(string id, NoticeInfo info)
        {
            string strSqlText;
            // Title, Content, Author and Date are rewritten. OrderID and Hits keep their values.
            strSqlText = "UPDATE Web_Notice SET [Title] = '" + info.Title + "', [Content] = '" + info.Content + "', [Author] = '" + info.Author + "', [Date] = '" + info.Date + "'  WHERE id = " + id + "";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        public int MoveNotice(string id, string direction)
        {
            return MoveData(id, direction, "Web_Notice");
        }
        public int DeleteNotice(string ids)
        {
            string strSqlText = "DELETE FROM Web_Notice WHERE id IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        #endregion

        #region 地区管理
        public DataTable GetAreaAll()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Area");
        }
        public DataTable GetAreaByLevel(string level)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Area WHERE [Level] = " + level);
        }
        public DataTable GetAreaByHeadID(string level)
        {
            // The parameter named level is compared with HeadID, not Level, so this returns the
            // direct children of that area.
            string strSqlText = "SELECT * FROM Web_Area WHERE HeadID = " + level;
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetAreaByHeadIDs(List<string> headids)
        {
            // Seeding the list with -999 keeps IN (...) valid when headids is empty. Each entry is
            // trimmed, so ["3", " 5"] gives IN (-999,3,5).
            string strSqlText = "-999";
            string strSqlTextend = "";
            foreach (string y in headids)
            {
                strSqlText = strSqlText + "," + y.Trim();
            }
            strSqlTextend = "SELECT * FROM Web_Area WHERE HeadID In (" + strSqlText + ")";
            return DbHelper.ExecuteDataTable(strSqlTextend);
        }
        public int InsertArea(Area info)
        {
            string strSqlText;
            strSqlText = "INSERT INTO Web_Area ([Name], HeadID, [Level] ) VALUES ('" + info.Name + "','" + info.HeadID + "','" + info.Level + "')";
            // Only the insert's row count is returned. The two Family updates that follow run
            // regardless of it.
            int rows = DbHelper.ExecuteNonQuery(strSqlText);
            // Family：上级的 Family 加上级 ID，顶级为 ","
            DbHelper.ExecuteNonQuery("UPDATE Web_Area AS A INNER JOIN Web_Area AS P ON A.HeadID = P.ID SET A.Family = P.Family & P.ID & ',' WHERE A.Family IS NULL");
            DbHelper.ExecuteNonQuery("UPDATE Web_Area SET Family = ',' WHERE Family IS NULL AND HeadID = 0");
            return rows;
        }
        public int UpdateArea(string id, string Name)
        {
            string strSqlText;
            // Only the name changes, so HeadID, Level and Family keep their values.
            strSqlText = "UPDATE Web_Area SET [Name] = '" + Name + "' WHERE id = " + id + "";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        public int DeleteArea(string ids)
        {
            // Only the listed rows are deleted. Areas whose HeadID points at them are left in
            // place.
            string strSqlText = "DELETE FROM Web_Area WHERE id IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        #endregion

        #region 系统信息
        /// <summary>
        /// 获取系统信息
        /// </summary>
        public DataTable GetBaseConfig()
        {
            string strSqlText;
            strSqlText = "SELECT * FROM Web_BaseConfig";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        /// <summary>
        /// 更新系统信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int UpdateBaseConfig(BaseConfig info)
        {
            return 1;
        }
        #endregion

        #region 配送方式
        public DataTable GetDeliveryAll()
        {
            string strSqlText;
            strSqlText = "SELECT * FROM Web_Delivery";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetDeliveryByDllName(string DllName)
        {
            string strSqlText;
            // DllName is the lookup key for delivery methods. The same key appears as DeliveryKey
            // in Web_DeliveryArea.
            strSqlText = "SELECT * FROM Web_Delivery WHERE DllName = '" + DllName + "'";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public int InsertDelivery(Delivery info)
        {
            string strSqlText;
            // All values are quoted, including Freight, IsCOD and IsACT.
            strSqlText = "INSERT INTO Web_Delivery ([DllName], [Name], [Description], [Freight], IsCOD, IsACT, [Version], [Author]) VALUES ('" + info.DllName + "','" + info.Name + "','" + info.Description + "','" + info.Freight + "','" + info.IsCOD + "','" + info.IsACT + "','" + info.Version + "','" + info.Author + "')";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        public int UpdateDelivery(string DllName, Delivery info)
        {
            string strSqlText;
            // Only Name, Description and Freight change. IsCOD, IsACT, Version and Author are
            // kept.
            strSqlText = "UPDATE Web_Delivery SET [Name] = '" + info.Name + "',[Description] = '" + info.Description + "',[Freight] = '" + info.Freight + "' WHERE DllName = '" + DllName + "'";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        public int DeleteDelivery(string DllName)
        {
            string strSqlText;
            strSqlText = "DELETE FROM Web_Delivery WHERE DllName = '" + DllName + "'";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        #endregion

        #region 配送区域
        public DataTable GetDeliveryAreaAll()
        {
            string strSqlText;
            strSqlText = "SELECT * FROM Web_DeliveryArea";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetDeliveryAreaByDllName(string DllName)
        {
            string strSqlText;
            // DllName is matched against DeliveryKey, so this returns the delivery areas of one
            // delivery method.
            strSqlText = "SELECT * FROM Web_DeliveryArea WHERE DeliveryKey = '" + DllName + "'";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public DataTable GetDeliveryAreaById(string id)
        {
            string strSqlText;
            strSqlText = "SELECT * FROM Web_DeliveryArea WHERE ID = " + id;
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        public int InsertDeliveryArea(DeliveryArea info, string arealist)
        {
            string strSqlText;
            int MaxID;
            // The parent row is inserted first. The id used for its area links then comes from
            // DbHelper.GetMaxID on the id column of Web_DeliveryArea, so that call must come after
            // the insert.
            strSqlText = "INSERT INTO Web_DeliveryArea ([Name], Description, DeliveryKey, QueryArray ) VALUES ('" + info.Name + "','" + info.Description + "','" + info.DeliveryKey + "','" + info.QueryArray + "')"; DbHelper.ExecuteNonQuery(strSqlText);

            MaxID = DbHelper.GetMaxID("id", "Web_DeliveryArea");

            // arealist holds comma-separated area IDs, and each one becomes a Web_DeliveryAreaList
            // row. For example, "3,8" adds two links. An empty string adds no links.
            if (arealist != "")
            {
                string[] arr = arealist.Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    InsertDeliveryAreaList(MaxID.ToString(), arr[i].ToString());
                }
            }

            // The result is 0 no matter how many rows were written, so callers cannot use it as a
            // row count.
            return 0;
        }
        public int UpdateDeliveryArea(string id, DeliveryArea info, string arealist)
        {
            string strSqlText;
            strSqlText = "UPDATE Web_DeliveryArea SET [Name] = '" + info.Name + "',Description = '" + info.Description + "',QueryArray = '" + info.QueryArray + "' WHERE id = " + id + "";
            // Order matters here: update the parent, delete every existing link for this id, then
            // insert the links from arealist. An empty arealist therefore leaves the area with no
            // links at all.
            DbHelper.ExecuteNonQuery(strSqlText);
            DeleteDeliveryAreaList(id);
            if (arealist != "")
            {
                string[] arr = arealist.Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    InsertDeliveryAreaList(id.ToString(), arr[i].ToString());
                }
            }
            return 0;
        }
        public int DeleteDeliveryArea(string ids)
        {
            // Only Web_DeliveryArea rows are removed. Their Web_DeliveryAreaList links are cleared
            // by DeleteDeliveryAreaList, which takes a single id.
            string strSqlText = "DELETE FROM Web_DeliveryArea WHERE id IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        //将允许配送区域的地区ID插入的Web_DeliveryAreaList表
        public int InsertDeliveryAreaList(string ListID, string AreaID)
        {
            string strSqlText;

            // The parameters map crosswise to the columns: AreaID goes to AreaID and ListID goes
            // to DeliveryAreaID. The order of the VALUES differs from the parameter order.
            strSqlText = "INSERT INTO Web_DeliveryAreaList (AreaID, DeliveryAreaID ) VALUES ('" + AreaID + "','" + ListID + "')";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        //允许配送的区域List
        //ListID 与Web_DeliveryArea表关联的
        public int DeleteDeliveryAreaList(string ListID)
        {
            string strSqlText;
            strSqlText = "DELETE FROM Web_DeliveryAreaList WHERE DeliveryAreaID = " + ListID + "";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        //允许配送的区域List
        //AreaID  与Web_Area地区表关联的
        public int DeleteDeliveryAreaList(string ListID, string AreaID)
        {
            string strSqlText;

            // This removes a single area link from one delivery area. The one-argument overload
            // clears all links for that delivery area.
            strSqlText = "DELETE FROM Web_DeliveryAreaList WHERE AreaID = " + AreaID + " AND DeliveryAreaID = " + ListID + "";

            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        //允许配送的地区ID ,配送方式区域ID
        //根据配送方式区域ID来查找配送区域记住所对应的地区名
        public DataTable GetDeliveryAreaList(string ListID)
        {
            string strSqlText;
            // The INNER JOIN drops links whose AreaID no longer exists in Web_Area, so only areas
            // that still exist are returned.
            strSqlText = "SELECT a.[ID],a.[Name] FROM (Web_DeliveryAreaList l INNER JOIN Web_Area a ON a.[ID] = l.AreaID) WHERE DeliveryAreaID = " + ListID + "";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        #endregion

        #region 首页公告
        /// <summary>
        /// 查询首页title和seo信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndexPageTitle()
        {
            // Returns the SEO title, keywords, description and logo from every Web_BaseConfig row.
            string strSqlText = "SELECT [seotitle],seokeywords,seodescription,[logo] FROM web_baseconfig";
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        /// <summary>
        /// 查询首页公告栏信息
        /// </summary>
        /// <param name="Count">条数</param>
        /// <param name="ShowDate">发布时间</param>
        /// <param name="SortField">排序字段</param>
        /// <param name="SortDirection">排序方式</param>
        /// <param name="StartNumber">起始数字</param>
        /// <param name="FieldList">字段列表</param>
        /// <returns></returns>
        public DataTable GetIndexnoticesearch(string Count, string ShowDate, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            string strSqlText = string.Empty;
            System.Text.StringBuilder sqlWhere = new System.Text.StringBuilder();
            System.Text.StringBuilder sqlWhere2 = new System.Text.StringBuilder();
            string orderby = string.Empty;
            string orderby2 = string.Empty;
            // Callers separate columns with '$', so "id$title$date" becomes the select list
            // id,title,date.
            FieldList = FieldList.Replace("$", ",");
            // Square brackets are stripped, so "[20]" becomes 20.
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");
            // "0" is a sentinel meaning default: OrderID for the sort field and DESC for the
            // direction.
            if (SortField.Trim() == "0") SortField = "OrderID";
            if (SortDirection.Trim() == "0") SortDirection = "DESC";
            // orderby is the reverse of SortDirection: empty, meaning ascending, when DESC was
            // asked for, and "DESC" otherwise. The middle paging query uses it to take rows from
            // the far end.
            if (string.Equals(SortDirection.Trim(), "DESC", StringComparison.OrdinalIgnoreCase)) orderby = "";
            else orderby = "DESC";
            if (StartNumber == "0") StartNumber = "0";
            // A blank or "0" Count means no TOP, so every notice is selected.
            if (Count.Trim() == "" || Count.Trim() == "0")
            {
                sqlWhere.Append("SELECT " + FieldList + " FROM Web_Notice");
            }
            else
            {
                sqlWhere.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Notice");
            }
            sqlWhere.Append(" WHERE 1=1");
            // sqlWhere2 is empty here, so totalcount is the number of rows in the whole Web_Notice
            // table. int.Parse throws if ExecuteString returns non-numeric text.
            int totalcount = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Notice WHERE 1=1 " + sqlWhere2.ToString()));
            // The paging branch emulates an offset by nesting TOP queries. For example, with Count
            // 10, StartNumber 20 and 25 notices, number is 30, which exceeds the total by 5, so
            // Count becomes 5. The inner query takes the top 30 (only 25 exist), the middle query
            // reverses them and keeps 5, and the outer query returns notices 21 to 25 in the
            // requested order.
            if (StartNumber != "0")
            {
                int number = int.Parse(StartNumber) + int.Parse(Count);
                if (number > totalcount)
                {
                    Count = (int.Parse(Count) - (number - totalcount)).ToString();
                }
                // Count goes negative when the start is past the end. For example, start 40, Count
                // 10 and 25 rows give 10 - 25 = -15, which is clamped to TOP 0.
                if (int.Parse(Count) < 0) Count = "0";
                // The earlier TOP/FieldList select is thrown away and replaced by the nested form.
                sqlWhere = new System.Text.StringBuilder();
                sqlWhere.Append(" SELECT " + FieldList + " FROM Web_Notice WHERE ID IN (");

                sqlWhere.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                // The sort field is aliased as OrderID so the middle query can order by
                // Tmp.OrderID whichever field was chosen.
                sqlWhere.Append(" SELECT TOP " + number + " id ," + SortField + " AS OrderID FROM Web_Notice WHERE 1=1");
                sqlWhere.Append(sqlWhere2.ToString());
                sqlWhere.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                sqlWhere.Append(" ORDER BY Tmp.OrderID " + orderby + "");
                sqlWhere.Append(" )");
            }
            else
            {
                sqlWhere.Append(sqlWhere2.ToString());
            }
            // The final ORDER BY is appended in both branches. In the paging branch it sorts the
            // outer SELECT over the chosen ids.
            sqlWhere.Append(" ORDER BY " + SortField + " " + SortDirection);
            DataTable dt = DbHelper.ExecuteDataTable(sqlWhere.ToString());
            // Every returned row carries the same TotalNum value, so callers can compute page
            // counts from any row. An empty result has the column but no rows.
            dt.Columns.Add("TotalNum", typeof(int));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["TotalNum"] = totalcount.ToString();
            }
            return dt;
        }
        /// <summary>
        /// 获取首页公告栏详细信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetIndexnoticedetail(string id, string FieldList)
        {
            // Brackets are stripped from id, and '$' separators in FieldList become commas, the
            // same conventions as GetIndexnoticesearch.
            id = id.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            string strSqlText = "SELECT " + FieldList + " FROM Web_Notice WHERE id = " + id;
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        #endregion

        #region 图片管理
        public DataTable GetPictureAll()
        {
            // The INNER JOIN leaves out pictures whose CategoryID has no matching
            // Web_PictureCategory row.
            return DbHelper.ExecuteDataTable("SELECT p.*,pc.[Name] AS CategoryName FROM (Web_Picture p INNER JOIN Web_PictureCategory pc ON pc.ID = p.CategoryID) ORDER BY p.[ID] DESC");
        }
        public int InsertPicture(Picture info)
        {
            string strSqlText;
            strSqlText = "INSERT INTO Web_Picture ([Name], Description, Src, CategoryID) VALUES ('" + info.Name + "','" + info.Description + "','" + info.Src + "','" + info.CategoryID + "')";
            return DbHelper.ExecuteNonQuery(strSqlText);
            
        }
        public int UpdatePicture(string id, Picture info)
        {
            string strSqlText;
            strSqlText = "UPDATE Web_Picture SET [Name] = '" + info.Name + "',Description = '" + info.Description + "',[Src] = '" + info.Src + "',CategoryID = '" + info.CategoryID + "' WHERE id = " + id + "";
            // An empty Src replaces the statement with one that leaves Src untouched, so an edit
            // without a new image keeps the stored path.
            if (info.Src == "")
            {
                strSqlText = "UPDATE Web_Picture SET [Name] = '" + info.Name + "',Description = '" + info.Description + "',CategoryID = '" + info.CategoryID + "' WHERE [id] = " + id + "";
            }
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        public int DeletePicture(string ids)
        {
            string strSqlText = "DELETE FROM Web_Picture WHERE [id] IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(strSqlText);
        }
        public DataTable GetPictureById(string id)
        {
            string strSqlText = "SELECT * FROM Web_Picture WHERE [id] =" + id;
            return DbHelper.ExecuteDataTable(strSqlText);
        }
        #endregion

        #region 图片分类
        public DataTable GetPictureCategoryAll()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_PictureCategory ORDER BY [ID] DESC");
        }
        public DataTable GetPictureCategoryById(string id)
        {
            string strSqlText = "SELECT * FROM Web_PictureCategory WHERE [id] =" + id;
            return DbHelper.ExecuteDataTable(strSqlText);
        }

        #endregion
    }
}
