/*
 * Serves product pages from SQL Server. It reads products, bundle sales and their products,
 * brands, images, properties, category trails and view-based suggestions, and it writes view
 * records and hit counts. Each method builds one SQL string and runs it through
 * DbHelper.ExecuteDataTable or ExecuteNonQuery. Most numeric ids go through ToSqlInteger first, so
 * a non-integer id throws before any query runs, while user names and brand text are embedded as
 * quoted literals. GetIndexproductdetail routes each row's video columns through VideoPlayer to
 * get embed markup, and GetIndexpropertysearch turns its query results into select markup. These
 * methods keep no state of their own between calls.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;
namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// SQL Server的数据访问扩展类
    /// </summary>
    public partial class DataProvider : IDataProvider
	{
        #region Cus & Other Method
        /// <summary>
        /// 播放视频
        /// </summary>
        /// <param name="Videourl">视频地址</param>
        /// <param name="xWidth">宽度</param>
        /// <param name="yHeight">高度</param>
        /// <returns></returns>
        public virtual string VideoPlayer(string Videourl, string xWidth, string yHeight)
        {
            // Builds an HTML object/embed fragment for a media url by picking a template from the
            // url's ending. Endings are checked case-insensitively in the order .rm, .wma, .avi,
            // .mpg, .wmv, and every other ending falls to the last, general template. The width
            // and height strings are pasted into the markup unchanged, so callers pass them
            // already formatted, e.g. "320" and "240". model collects the markup and is returned
            // as built.
            string model = string.Empty;
            string rtspurl = string.Empty;
            // An empty url returns the empty string, which GetIndexproductdetail then stores for
            // rows whose VideoUrl is empty or DBNull. A null url passes this test and reaches
            // EndsWith below, which throws NullReferenceException.
            if (Videourl == string.Empty || Videourl == "")
            {
                return model;
            }
            else
            {
                // Only the very end of the text is compared, so "clip.RM" matches here, while
                // "clip.rm?x=1" matches none of the branches and gets the general template.
                if (Videourl.EndsWith(".rm", StringComparison.OrdinalIgnoreCase))
                {
                    rtspurl = Videourl.ToLower().Replace("http", "rtsp");
                    // The element id takes a number from 0 to 999 from a fresh Random, so two
                    // players on one page usually get different ids but can collide.
                    model += "<OBJECT ID=\"video" + new Random().Next(1000) + "\" CLASSID=\"clsid:CFCDAA03-8BE4-11cf-B84B-0020AFBBCCFA\" height=\"" + yHeight + "\" width=\"" + xWidth + "\">\n";
                    model += "<param name=\"_ExtentX\" value=\"9313\">\n";
                    model += "<param name=\"_ExtentY\" value=\"7620\">\n";
                    model += "<param name=\"AUTOSTART\" value=\"0\">\n";
                    model += "<param name=\"SHUFFLE\" value=\"0\">\n";
                    model += "<param name=\"PREFETCH\" value=\"0\">\n";
                    model += "<param name=\"NOLABELS\" value=\"0\">\n";
                    model += "<param name=\"SRC\" value=\"" + rtspurl + "\">\n";
                    model += "<param name=\"CONTROLS\" value=\"ImageWindow\">\n";
                    model += "<param name=\"CONSOLE\" value=\"Clip1\">\n";
                    model += "<param name=\"LOOP\" value=\"0\">\n";
                    model += "<param name=\"NUMLOOP\" value=\"0\">\n";
                    model += "<param name=\"CENTER\" value=\"0\">\n";
                    model += "<param name=\"MAINTAINASPECT\" value=\"0\">\n";
                    model += "<param name=\"BACKGROUNDCOLOR\" value=\"#000000\">\n";
                    model += "<embed SRC type=\"audio/x-pn-realaudio-plugin\" CONSOLE=\"Clip1\" CONTROLS=\"ImageWindow\" ";
                    model += "  height=\"" + yHeight + "\" width=\"" + xWidth + "\" autostat=\"false\">\n";
                    model += "</OBJECT>\n";
                }
                else if (Videourl.EndsWith(".wma", StringComparison.OrdinalIgnoreCase))
                {
                    // This template sets no width or height. The file name is written as "../../"
                    // plus the url, so "media/a.wma" becomes "../../media/a.wma" and is resolved
                    // relative to the page.
                    model += "<object classid=\"clsid:22D6F312-B0F6-11D0-94AB-0080C74C7E95\" id=\"MediaPlayer1\" >\n";
                    model += "<param name=\"Filename\" value=\"../../" + Videourl + "\">\n";
                    model += "<param name=\"PlayCount\" value=\"1\">\n";
                    model += "<param name=\"AutoStart\" value=\"0\">\n";
                    model += "<param name=\"ClickToPlay\" value=\"1\">\n";
                    model += "<param name=\"DisplaySize\" value=\"0\">\n";
                    model += "<param name=\"EnableFullScreen Controls\" value=\"1\">\n";
                    model += "<param name=\"ShowAudio Controls\" value=\"1\">\n";
                    model += "<param name=\"EnableContext Menu\" value=\"1\">\n";
                    model += "<param name=\"ShowDisplay\" value=\"1\">\n";
                    model += "</object>\n";
                }
                else if (Videourl.EndsWith(".avi", StringComparison.OrdinalIgnoreCase))
                {
                    // The url appears three times here: in the object's FileName param and in the
                    // embed's filename and src. The embed also reuses xWidth and yHeight as its
                    // movie window size.
                    model += "<object id=\"video\" width=\"" + xWidth + "\" height=\"" + yHeight + "\" border=\"0\" classid=\"clsid:CFCDAA03-8BE4-11cf-B84B-0020AFBBCCFA\">\n";
                    model += "<param name=\"ShowDisplay\" value=\"0\">\n";
                    model += "<param name=\"ShowControls\" value=\"1\">\n";
                    model += "<param name=\"AutoStart\" value=\"1\">\n";
                    model += "<param name=\"AutoRewind\" value=\"0\">\n";
                    model += "<param name=\"PlayCount\" value=\"0\">\n";
                    model += "<param name=\"Appearance value=\"0 value=\"\">\n";
                    model += "<param name=\"BorderStyle value=\"0 value=\"\">\n";
                    model += "<param name=\"MovieWindowHeight\" value=\"240\">\n";
                    model += "<param name=\"MovieWindowWidth\" value=\"320\">\n";
                    model += "<param name=\"FileName\" value=\"" + Videourl + "\">\n";
                    model += "<embed width=\"" + xWidth + "\" height=\"" + yHeight + "\" border=\"0\" showdisplay=\"0\" showcontrols=\"1\" autostart=\"1\" autorewind=\"0\" playcount=\"0\" moviewindowheight=\"" + yHeight + "\" moviewindowwidth=\"" + xWidth + "\" filename=\"" + Videourl + "\"\" src=\"" + Videourl + "\">\n";
                    model += "</embed>\n";
                    model += "</object>\n";
                }
                else if (Videourl.EndsWith(".mpg", StringComparison.OrdinalIgnoreCase))
                {
                    // The size comes from the arguments, and the url is given as a ref-typed
                    // Filename param; this template has no embed element.
                    model += "<object classid=\"clsid:05589FA1-C356-11CE-BF01-00AA0055595A\" id=\"ActiveMovie1\" width=\"" + xWidth + "\" height=\"" + yHeight + "\">\n";
                    model += "<param name=\"Appearance\" value=\"0\">\n";
                    model += "<param name=\"AutoStart\" value=\"-1\">\n";
                    model += "<param name=\"AllowChangeDisplayMode\" value=\"-1\">\n";
                    model += "<param name=\"AllowHideDisplay\" value=\"0\">\n";
                    model += "<param name=\"AllowHideControls\" value=\"-1\">\n";
                    model += "<param name=\"AutoRewind\" value=\"-1\">\n";
                    model += "<param name=\"Balance\" value=\"0\">\n";
                    model += "<param name=\"CurrentPosition\" value=\"0\">\n";
                    model += "<param name=\"DisplayBackColor\" value=\"0\">\n";
                    model += "<param name=\"DisplayForeColor\" value=\"16777215\">\n";
                    model += "<param name=\"DisplayMode\" value=\"0\">\n";
                    model += "<param name=\"Enabled\" value=\"-1\">\n";
                    model += "<param name=\"EnableContextMenu\" value=\"-1\">\n";
                    model += "<param name=\"EnablePositionControls\" value=\"-1\">\n";
                    model += "<param name=\"EnableSelectionControls\" value=\"0\">\n";
                    model += "<param name=\"EnableTracker\" value=\"-1\">\n";
                    model += "<param name=\"Filename\" value=\"" + Videourl + "\" valuetype=\"ref\">\n";
                    model += "<param name=\"FullScreenMode\" value=\"0\">\n";
                    model += "<param name=\"MovieWindowSize\" value=\"0\">\n";
                    model += "<param name=\"PlayCount\" value=\"1\">\n";
                    model += "<param name=\"Rate\" value=\"1\">\n";
                    model += "<param name=\"SelectionStart\" value=\"-1\">\n";
                    model += "<param name=\"SelectionEnd\" value=\"-1\">\n";
                    model += "<param name=\"ShowControls\" value=\"-1\">\n";
                    model += "<param name=\"ShowDisplay\" value=\"-1\">\n";
                    model += "<param name=\"ShowPositionControls\" value=\"0\">\n";
                    model += "<param name=\"ShowTracker\" value=\"-1\">\n";
                    model += "<param name=\"Volume\" value=\"-480\">\n";
                    model += "</object>\n";
                }
                else if (Videourl.EndsWith(".wmv", StringComparison.OrdinalIgnoreCase))
                {
                    // As in the .wma branch, the file name is prefixed with "../../", but this
                    // template does use xWidth and yHeight.
                    model += "<object id=\"NSPlay\" width=\"" + xWidth + "\" height=\"" + yHeight + "\" classid=\"CLSID:22d6f312-b0f6-11d0-94ab-0080c74c7e95\" codebase=\"http://activex.microsoft.com/activex/controls/mplayer/en/nsmp2inf.cab#Version=6,4,5,715\" standby=\"Loading Microsoft Windows Media Player components...\" type=\"application/x-oleobject\" align=\"right\" hspace=\"5\">\n";
                    model += "<param name=\"AutoRewind\" value=1>\n";
                    model += "<param name=\"FileName\" value=\"../../" + Videourl + "\">\n";
                    model += "<param name=\"ShowControls\" value=\"1\">\n";
                    model += "<param name=\"ShowPositionControls\" value=\"0\">\n";
                    model += "<param name=\"ShowAudioControls\" value=\"1\">\n";
                    model += "<param name=\"ShowTracker\" value=\"0\">\n";
                    model += "<param name=\"ShowDisplay\" value=\"0\">\n";
                    model += "<param name=\"ShowStatusBar\" value=\"0\">\n";
                    model += "<param name=\"ShowGotoBar\" value=\"0\">\n";
                    model += "<param name=\"ShowCaptioning\" value=\"0\">\n";
                    model += "<param name=\"AutoStart\" value=1>\n";
                    model += "<param name=\"Volume\" value=\"-2500\">\n";
                    model += "<param name=\"AnimationAtStart\" value=\"0\">\n";
                    model += "<param name=\"TransparentAtStart\" value=\"0\">\n";
                    model += "<param name=\"AllowChangeDisplaySize\" value=\"0\">\n";
                    model += "<param name=\"AllowScan\" value=\"0\">\n";
                    model += "<param name=\"EnableContextMenu\" value=\"0\">\n";
                    model += "<param name=\"ClickToPlay\" value=\"0\">\n";
                    model += "</object>\n";
                }
                else
                {
                    // Any url not matched above, such as "a.mp4" or "a.mp3", lands here, with the
                    // url written into the Filename param as given.
                    model += "<object classid=clsid:22D6F312-B0F6-11D0-94AB-0080C74C7E95 codebase=\"http://activex.microsoft.com/activex/controls/mplayer/en/nsmp2inf.cab#Version=6,1,5,217\"id=MediaPlayer type=application/x-oleobject width=\"" + xWidth + "\" height=\"" + yHeight + "\" standby=\"Loading Microsoft Windows Media Player components...\" VIEWASTEXT align=MIDDLE>\n";
                    model += "<param name=AudioStream value=-1>\n";
                    model += "<param name=AutoSize value=0>\n";
                    model += "<param name=AutoStart value=1>\n";
                    model += "<param name=AnimationAtStart value=0>\n";
                    model += "<param name=AllowScan value=-1>\n";
                    model += "<param name=AllowChangeDisplaySize value=0>\n";
                    model += "<param name=AutoRewind value=0>\n";
                    model += "<param name=Balance value=0>\n";
                    model += "<param name=BaseURL value=\"\">\n";
                    model += "<param name=BufferingTime value=5>\n";
                    model += "<param name=CaptioningID value=\"\">\n";
                    model += "<param name=ClickToPlay value=0>\n";
                    model += "<param name=CursorType value=32512>\n";
                    model += "<param name=CurrentPosition value=-1>\n";
                    model += "<param name=CurrentMarker value=0>\n";
                    model += "<param name=DefaultFrame value=1>\n";
                    model += "<param name=DisplayBackColor value=0>\n";
                    model += "<param name=DisplayForeColor value=16777215>\n";
                    model += "<param name=DisplayMode value=0>\n";
                    model += "<param name=DisplaySize value=0>\n";
                    model += "<param name=Enabled value=-1>\n";
                    model += "<param name=EnableContextMenu value=-1>\n";
                    model += "<param name=EnablePositionControls value=0>\n";
                    model += "<param name=EnableFullScreenControls value=0>\n";
                    model += "<param name=EnableTracker value=1>\n";
                    model += "<param name=Filename value=\"" + Videourl + "\">\n";
                    model += "<param name=InvokeURLs value=-1>\n";
                    model += "<param name=Language value=-1>\n";
                    model += "<param name=Mute value=0>\n";
                    model += "<param name=PlayCount value=1>\n";
                    model += "<param name=PreviewMode value=0>\n";
                    model += "<param name=Rate value=1>\n";
                    model += "<param name=SAMILang value=\"\">\n";
                    model += "<param name=SAMIStyle value=\"\">\n";
                    model += "<param name=SAMIFileName value=\"\">\n";
                    model += "<param name=SelectionStart value=0>\n";
                    model += "<param name=SelectionEnd value=true>\n";
                    model += "<param name=SendOpenStateChangeEvents value=-1>\n";
                    model += "<param name=SendWarningEvents value=-1>\n";
                    model += "<param name=SendErrorEvents value=-1>\n";
                    model += "<param name=SendKeyboardEvents value=0>\n";
                    model += "<param name=SendMouseClickEvents value=0>\n";
                    model += "<param name=SendMouseMoveEvents value=0>\n";
                    model += "<param name=SendPlayStateChangeEvents value=-1>\n";
                    model += "<param name=ShowCaptioning value=0>\n";
                    model += "<param name=ShowControls value=1>\n";
                    model += "<param name=ShowAudioControls value=1>\n";
                    model += "<param name=ShowDisplay value=1>\n";
                    model += "<param name=ShowGotoBar value=1>\n";
                    model += "<param name=ShowPositionControls value=1>\n";
                    model += "<param name=ShowStatusBar value=1>\n";
                    model += "<param name=ShowTracker value=1>\n";
                    model += "<param name=TransparentAtStart value=0>\n";
                    model += "<param name=VideoBorderWidth value=0>\n";
                    model += "<param name=VideoBorderColor value=0>\n";
                    model += "<param name=VideoBorder3D value=0>\n";
                    model += "<param name=Volume value=-1070>\n";
                    model += "<param name=WindowlessVideo value=1>\n";
                    model += "</object>\n";
                }
            }
            return model;
        }
        /// <summary>
        /// 获取首页共享商品详细信息
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="FieldList">字段列表</param>
        /// <returns></returns>
        public virtual DataTable GetIndexproductdetail(string id, string FieldList)
        {
            // Loads one Web_Product row with the caller's columns plus the three video columns. It
            // then replaces each row's VideoUrl with the markup from VideoPlayer, so the page can
            // output it directly.
            string strSql = string.Empty;
            // A null or empty id becomes "0", which selects the product with id 0 if there is one
            // and otherwise yields an empty table.
            if (id == "" || id == null) id = "0";
            // Columns arrive with "$" as the separator, so "Name$Price" becomes "Name,Price".
            // FieldList must not be null, or Replace throws, and the text goes into the SELECT
            // list as given.
            FieldList = FieldList.Replace("$", ",");
            // Square brackets are removed anywhere in the id, so "[12]" becomes "12" before
            // ToSqlInteger parses it. Any other non-digit text throws FormatException and no query
            // runs.
            id = ToSqlInteger(id.Replace("[", "").Replace("]", ""));
            // VideoUrl, VideoHeight and VideoWidth are appended after the caller's columns because
            // the loop below reads all three by name.
            strSql = "SELECT " + FieldList + ",VideoUrl,VideoHeight,VideoWidth  FROM Web_Product WHERE id=" + id;
            DataTable dt = DbHelper.ExecuteDataTable(strSql);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // VideoWidth is passed as xWidth and VideoHeight as yHeight. A DBNull VideoUrl
                // reads as "" and leaves an empty string in the column.
                dt.Rows[i]["VideoUrl"] = VideoPlayer(dt.Rows[i]["VideoUrl"].ToString(), dt.Rows[i]["VideoWidth"].ToString(), dt.Rows[i]["VideoHeight"].ToString());
            }
            return dt;
        }
        /// <summary>
        /// 根据优惠活动ID获取优惠活动信息
        /// </summary>
        /// <param name="bindingId"></param>
        /// <returns></returns>
        public virtual DataTable GetBindingSaleByBindingId(string bindingId)
        {
            // This lookup does not remove brackets, so "[5]" throws FormatException. It returns
            // the row whatever its IsDel or IsOnSale values are.
            string sql = "select * from Web_BindingSale where id=" + ToSqlInteger(bindingId);
            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 获取首页优惠活动对应商品信息
        /// </summary>
        /// <param name="bindingid">优惠活动ID</param>
        /// <returns></returns>
        public virtual DataTable GetIndexbindingproductbybindingid(string bindingid)
        {
            // Lists the products of one sale with their bundle quantity. giftprice is the sale's
            // market price minus its member price, e.g. 120 - 95 = 25, repeated on each row. The
            // inner joins drop any bundle entry whose product or TrueProductID has no matching
            // row, and no IsDel or IsOnSale filter applies.
            bindingid = ToSqlInteger(bindingid.Replace("[", "").Replace("]", ""));
            string strSql = "select p.*, bp.ProductCount,(b.marketprice - b.memberprice) AS giftprice,PdtDesc from Web_BindingSale b inner join Web_Binding_Product bp on bp.bindingid=b.id inner join Web_Product p on p.id=bp.productid INNER JOIN Web_TrueProduct TP ON TP.ID = bp.TrueProductID where b.id=" + bindingid;
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 获取首页当前商品对应的优惠信息
        /// </summary>
        /// <param name="productid">商品ID</param>
        /// <returns></returns>
        public virtual DataTable GetIndexbindingsalesearch(string productid)
        {
            // Returns each on-sale, not-deleted sale that contains the product, one row per
            // matching bundle entry. Trim removes brackets only at the ends, so "[7]" gives "7",
            // while "7]8" is left as it is and throws in ToSqlInteger.
            string strSql = "select b.ID as bindingid,b.BindingName,b.[Content],b.MarketPrice,b.MemberPrice,b.Score,(b.marketprice - b.memberprice) AS giftprice from dbo.Web_BindingSale b inner join dbo.Web_Binding_Product bx on b.ID=bx.BindingID where b.IsOnSale=1 and b.IsDel=0 AND bx.ProductID=" + ToSqlInteger(productid.Trim('[',']'));
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 获取首页当前商品对应的优惠详细列表
        /// </summary>
        /// <param name="productid">商品ID</param>
        /// <returns></returns>
        public virtual DataTable GetIndexbindingsaledetailsearch(string productid)
        {
            // bx picks the on-sale, not-deleted sales that contain the product, and bp then lists
            // every entry of those sales. For product 7 in sale 3 holding products 7 and 9, the
            // result has two rows, one for each product, with the sale's name, content, prices and
            // score repeated on both.
            string strSql = "select b.BindingName,b.[Content],b.MarketPrice,b.MemberPrice,b.Score,bp.*, p.* "
                     + "from dbo.Web_Binding_Product bp "
                     + "inner join dbo.Web_Binding_Product bx on bp.BindingID=bx.BindingID "
                     + "inner join dbo.Web_BindingSale b on b.ID=bp.BindingID "
                     + "inner join dbo.Web_Product p on p.ID=bp.ProductID "
                     + "where bx.ProductID=" + ToSqlInteger(productid.Trim('[',']'))
                     + " and b.IsOnSale=1 and b.IsDel=0 ";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 获取首页所有的优惠活动列表
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetIndexbindingsearch()
        {
            // Returns every sale not marked deleted, whether or not it is on sale. The highest
            // OrderID comes first, and the higher id breaks ties.
            string strSql = "SELECT *,(marketprice - memberprice) AS giftprice FROM Web_BindingSale WHERE isDel = 0 ORDER BY OrderID DESC, id DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 获取首页优惠活动详细信息
        /// </summary>
        /// <param name="productid">优惠活动ID</param>
        /// <returns></returns>
        public virtual DataTable GetIndexbindingdetail(string productid)
        {
            // The value is matched against Web_BindingSale.id. A deleted or missing sale gives an
            // empty table.
            productid = ToSqlInteger(productid.Replace("[", "").Replace("]", ""));
            string strSql = "SELECT * FROM Web_BindingSale WHERE isDel = 0 AND id = " + productid;
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 获取优惠活动，对应商品产品图片
        /// </summary>
        /// <param name="id">优惠活动ID</param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndeximgsearch(string id, string FieldList)
        {
            // Uses the same "$"-to-comma field list rule as GetIndexproductdetail. Rows are the
            // images whose productid equals id, and isDefault DESC puts images flagged 1 ahead of
            // those flagged 0.
            string strSql = string.Empty;
            FieldList = FieldList.Replace("$", ",");
            id = ToSqlInteger(id.Replace("[", "").Replace("]", ""));
            strSql = "SELECT " + FieldList + " FROM Web_ProductImg WHERE productid=" + id + " ORDER BY isDefault DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 获取用户浏览记录
        /// </summary>
        /// <param name="guid">用户名</param>
        /// <param name="count">查询总数</param>
        /// <returns></returns>
        public virtual DataTable GetIndexproductview(string guid, string count)
        {
            // Returns one product row for each recorded view by the user, highest view id first,
            // so a product viewed three times can fill three of the TOP count slots.
            string strSql = string.Empty;
            // The user text is embedded as a quoted literal, so single quotes are doubled, e.g.
            // "o'neil" becomes "o''neil". A null guid throws here.
            guid = guid.Replace("[", "").Replace("]", "").Replace("'", "''");
            strSql = "SELECT TOP " + ToSqlInteger(count) + " P.* FROM Web_Product P INNER JOIN Web_ProductView PV ON PV.productid = P.ID WHERE PV.UserName='" + guid + "' ORDER BY PV.ID DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 获取所有品牌列表
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetBrandAll()
        {
            // Sorted by OrderID ascending, whereas GetBrandSearch sorts its matches descending.
            string strSql = "SELECT * FROM Web_Brand ORDER BY OrderID";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 获取品牌列表
        /// </summary>
        /// <param name="brandname">品牌名称</param>
        /// <returns></returns>
        public virtual DataTable GetBrandSearch(string brandname)
        {
            // A null name becomes empty, which gives LIKE '%%', and that matches every brand with
            // a non-null name.
            brandname = (brandname ?? string.Empty).Replace("'", "''");
            string strSql = "SELECT * FROM Web_Brand WHERE name LIKE '%" + brandname + "%' ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 保存商品浏览记录
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="fromid">上级ID</param>
        /// <param name="productid">商品ID</param>
        /// <returns></returns>
        public virtual int RecordProductView(string username, string fromid, string productid)
        {
            // Each value is written as a quoted literal, with nulls turned into empty text and
            // single quotes doubled. The return value is ExecuteNonQuery's affected-row count,
            // which is 1 after a successful insert. The FromID written here is what
            // GetViewNextById later searches on.
            productid = (productid ?? string.Empty).Replace("'", "''");
            fromid = (fromid ?? string.Empty).Replace("'", "''");
            username = (username ?? string.Empty).Replace("'", "''");
            string strSql = "INSERT INTO Web_ProductView (ProductID, FromID, UserName ) VALUES ('" + productid + "','" + fromid + "','" + username + "')";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 浏览该商品的还浏览了？
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetViewNextById(string id, string count,string FieldList)
        {
            // Finds the products most often viewed from product id. The inner query groups the
            // Web_ProductView rows with FromID = id by ProductID, ranks the groups by view count
            // and then by higher ProductID, and keeps the first count. For example, with count 2
            // and views of 8, 8, 9, 9 and 4, products 9 and 8 are kept and 4 is dropped. The outer
            // IN does not carry that ranking into the order of the returned rows.
            id = ToSqlInteger(id);
            // An empty count defaults to 10. A null count is not "", so it reaches ToSqlInteger,
            // which throws. FieldList is used here as given, with no "$" conversion.
            if (count != "") count = ToSqlInteger(count);
            if (count == "") count = "10"; 
            string strSql = " SELECT"
                 + "	" + FieldList + ""
                 + "	  FROM"
                 + "		Web_Product "
                 + "  WHERE"
                 + "		id "
                 + "  IN "
                 + "  ("
                 + "     SELECT"
                 + "		TOP " + count + ""
                 + "                 ProductID "
                 + "     FROM"
                 + "		Web_ProductView "
                 + "     WHERE"
                 + "		FromID = " + id + ""
                 + "     GROUP BY"
                 + "	ProductID, FromID "
                 + "     ORDER BY"
                 + "	COUNT(ProductID) DESC,"
                 + "                ProductID DESC "
                 + " )";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 记录商品点击次数
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>
        public virtual int RecordProductHits(string id)
        {
            // The increment happens in the database, and the result is 0 when no product has that
            // id. A NULL HitCount stays NULL, because NULL + 1 is NULL.
            string strSql = "UPDATE Web_Product SET HitCount = HitCount + 1 WHERE ID = "+ToSqlInteger(id)+"";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        
        /// <summary>
        /// 相关商品列表
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="count">查询总数</param>
        /// <returns></returns>
        public virtual DataTable GetLinkProductById(string id, string count)
        {
            // Collects related products from both link directions: those that product id links to,
            // and those linking to id where IsSingle is 0. With links 5→8 (IsSingle 1) and 3→5
            // (IsSingle 0), id 5 returns 8 and 3, while id 8 gets nothing from the first link. TOP
            // has no ORDER BY, so which rows survive past count is not fixed. count defaults to 5
            // when empty.
            id = ToSqlInteger(id);
            if (count != "") count = ToSqlInteger(count);
            if (count == "") count = "5"; 
            string strSql = "SELECT"
                 + "	TOP " + count + " "
                 + "	*"
                 + "FROM"
                 + "	    web_product"
                 + " WHERE"
                 + "	    id IN"
                 + "	("
                 + "   SELECT"
                 + "	linkto"
                 + "    FROM"
                 + "	web_productlink"
                 + "    WHERE"
                 + "	productid = "+id+""
                 + " )"
                 + "OR"
                 + "		id IN"
                 + "	("
                 + "   SELECT"
                 + "	productid"
                 + "    FROM"
                 + "	web_productlink"
                 + "   WHERE"
                 + "	linkto = " + id + ""
                 + "    AND"
                 + "		IsSingle = 0"
                 + ")";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 相关商品的产品图片列表
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="count">查询总数</param>
        /// <returns></returns>
        public virtual DataTable GetProductImg(string id, string count)
        {
            // Returns up to count images of the product, 5 when count is empty. There is no ORDER
            // BY, so unlike GetIndeximgsearch the default image is not put first.
            id = ToSqlInteger(id);
            if (count != "") count = ToSqlInteger(count);
            if (count == "") count = "5"; 
            string strSql = "SELECT"
                 + "	TOP " + count + " "
                 + "	*"
                 + "FROM"
                 + "	    web_productimg"
                 + " WHERE"
                 + "	    productid = " + id + "";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 相关文章关联的商品列表
        /// </summary>
        /// <param name="id">文章ID</param>
        /// <param name="count">查询总数</param>
        /// <returns></returns>
        public virtual DataTable GetProductLinkArticle(string id, string count)
        {
            // Returns the products attached to article id through web_articleproduct, highest
            // product id first, at most count rows, 5 when count is empty.
            id = ToSqlInteger(id);
            if (count != "") count = ToSqlInteger(count);
            if (count == "") count = "5"; 
            string strSql = "SELECT"
                 + "	TOP " + count + " * "
                 + "FROM Web_Product "
                 + "WHERE ID IN (SELECT ProductID FROM"
                 + "	    web_articleproduct"
                 + " WHERE"
                 + "	    ArticleID = " + id + ") "
                 + "ORDER BY ID DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 相关商品详细选项列表
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="count">查询总数</param>
        /// <returns></returns>
        public virtual DataTable GetProductSelfProperty(string id, string count)
        {
            // Reads the same table as GetProductProperty but caps the row count, 5 by default,
            // with no defined order.
            id = ToSqlInteger(id);
            if (count != "") count = ToSqlInteger(count);
            if (count == "") count = "5";
            string strSql = "SELECT"
                 + "	TOP " + count + " "
                 + "	*"
                 + "FROM"
                 + "	    web_productproperty"
                 + " WHERE"
                 + "	    productid = " + id + "";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 相关商品属性列表
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>
        public virtual DataTable GetProductProperty(string id)
        {
            // Returns all web_productproperty rows of the product, with no limit.
            id = ToSqlInteger(id);
            string strSql = "SELECT"
                 + "	*"
                 + "FROM"
                 + "	    web_productproperty"
                 + " WHERE"
                 + "	    productid = " + id + "";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 获取首页商品简略标题显示
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>
        public virtual DataTable GetIndexproducttitle(string id)
        {
            // Builds a category trail for a product: the product's own category plus every
            // category whose id occurs in that category's comma-separated Family text, ordered by
            // Level. Both sides are wrapped in commas, so id 4 matches in ",1,4," but not in
            // ",14,". For example, category 12 with Family "1,4" yields rows 1, 4 and 12.
            // LTRIM(STR(id)) turns the integer id into text without STR's left padding.
            id = ToSqlInteger(id);
            string strSql = " SELECT"
                 + "		id,"
                 + "           [Name],"
                 + "           [Level]"
                 + " FROM"
                 + "		Web_Category"
                 + " WHERE"
                 + "		"
                 + "  CHARINDEX("
                 + "    ',' + LTRIM(STR(id)) + ',' ,"
                 + "    ',' + "
                 + "     ("
                 + "        SELECT"
                 + "		Family"
                 + "        FROM"
                 + "		Web_Category"
                 + "        WHERE"
                 + "		ID = "
                 + "         ("
                 + "            SELECT"
                 + "	            categoryid"
                 + "            FROM"
                 + "	            Web_Product"
                 + "            WHERE"
                 + "	            id = " + id
                 + "        )"
                 + "    ) + ',' "
                 + "  ) > 0 OR id = "
                 + "        ("
                 + "            SELECT"
                 + "	            categoryid"
                 + "            FROM"
                 + "	            Web_Product"
                 + "            WHERE"
                 + "	            id = " + id
                 + "        ) ORDER BY [Level]";
            return DbHelper.ExecuteDataTable(strSql);
        }
        /// <summary>
        /// 获取首页新选项搜索
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="fieldList"></param>
        /// <returns></returns>
        public virtual DataTable GetIndexselfpropertysearchnew(string id, string fieldList)
        { 
            // Delegates to GetIndexselfpropertysearch; fieldList is not read.
            return GetIndexselfpropertysearch(id); 
        }
        /// <summary>
        /// 获取首页可填写选项搜索
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>
        public virtual DataTable GetIndexselfpropertysearch(string id)
        {
            // Copies ID, Name and Value of each Web_ProductProperty row of the product into a new
            // three-column table of strings. Callers see no other columns of the source. Brackets
            // are removed from id first, as in GetIndexproductdetail.
            id = ToSqlInteger(id.Replace("[", "").Replace("]", ""));
            string strSql = "  SELECT"
                 + "	*"
                 + "  FROM"
                 + "	Web_ProductProperty"
                 + "  WHERE"
                 + "	ProductID = " + id + "";
            // Each source row yields exactly one output row, in the order the query returned them.
            DataTable tempSelfDataTable = DbHelper.ExecuteDataTable(strSql);
            DataTable SelfPropertyTable = new DataTable("SelfPropertyTable");
            SelfPropertyTable.Columns.Add("ID");
            SelfPropertyTable.Columns.Add("Name");
            SelfPropertyTable.Columns.Add("Value");
            for (int i = 0; i < tempSelfDataTable.Rows.Count; i++)
            {
                if (tempSelfDataTable.Rows[i]["value"].ToString().IndexOf('|') != -1 || tempSelfDataTable.Rows[i]["IsInOrder"].ToString() == "1")
                {
                    DataRow newSelfPropertyRow = SelfPropertyTable.NewRow();
                    newSelfPropertyRow["ID"] = tempSelfDataTable.Rows[i]["ID"].ToString();
                    newSelfPropertyRow["Name"] = tempSelfDataTable.Rows[i]["Name"].ToString();
                    newSelfPropertyRow["Value"] = tempSelfDataTable.Rows[i]["value"].ToString();
                    SelfPropertyTable.Rows.Add(newSelfPropertyRow);
                    // AcceptChanges after each add marks the row Unchanged, so the returned table
                    // reports no pending inserts.
                    SelfPropertyTable.AcceptChanges();
                }
                else
                {
                    DataRow newSelfPropertyRow = SelfPropertyTable.NewRow();
                    newSelfPropertyRow["ID"] = tempSelfDataTable.Rows[i]["ID"].ToString();
                    newSelfPropertyRow["Name"] = tempSelfDataTable.Rows[i]["Name"].ToString();
                    newSelfPropertyRow["Value"] = tempSelfDataTable.Rows[i]["Value"].ToString();
                    SelfPropertyTable.Rows.Add(newSelfPropertyRow);
                    SelfPropertyTable.AcceptChanges();
                }
            }
            return SelfPropertyTable;
        }
        /// <summary>
        /// 获取首页新属性筛选
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <param name="fieldList">字段列表</param>
        /// <returns></returns>
        public virtual DataTable GetIndexpropertysearchnew(string id, string fieldList)
        { 
            // Delegates to GetIndexpropertysearch; fieldList is not read.
            return GetIndexpropertysearch(id); 
        }

        /// <summary>
        /// 获取首页属性筛选
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>
        public virtual DataTable GetIndexpropertysearch(string id)
        {
            // Turns the product's property values into one row per property name holding select
            // markup, then appends plain name/value rows. The first query returns one row per
            // value with its property name, value text, value ID and IsSelect. Rows are ordered by
            // the property's OrderID descending, which fixes the order of the selects.
            id = ToSqlInteger(id.Replace("[", "").Replace("]", ""));
            string strSql = " SELECT"
                 + "        [Name],"
                 + "              ptv.[Value],"
                 + "              ptv.ID,"
                 + "              pv.IsSelect"
                 + " FROM"
                 + "	    Web_ProductValue pv"
                 + " INNER JOIN"
                 + "	Web_PropertyValue ptv ON"
                 + "			ptv.ID = pv.ValueID"
                 + " INNER JOIN"
                 + "	Web_Property p ON"
                 + "			p.ID = ptv.propertyID"
                 + " WHERE"
                 + "		    ProductID = " + id + " ORDER BY p.OrderID DESC";
            DataTable tempDataTable = DbHelper.ExecuteDataTable(strSql);

            string ValueStrSql = "select propertys from Web_ProductDetail where productid=" + id + " and isvalid=1 ";
            DataTable tempValueDataTable = DbHelper.ExecuteDataTable(ValueStrSql);
            DataTable PropertyTable = new DataTable("PropertyTable");
            PropertyTable.Columns.Add("ID");
            PropertyTable.Columns.Add("Name");
            PropertyTable.Columns.Add("Value");
            PropertyTable.Columns.Add("Title");
            PropertyTable.Columns.Add("Count");
            // newNameFlag is a comma-wrapped list of the names already seen, so a row is added
            // only for the first value of each name, and that row carries the value's ID. With
            // rows Color/11, Color/12 and Size/20, the flag grows to ",Color,Color,Size,", and the
            // table gets Color with ID 11 and Size with ID 20.
            string newNameFlag = ",";
            for (int i = 0; i < tempDataTable.Rows.Count; i++)
            {
                if (newNameFlag.IndexOf("," + tempDataTable.Rows[i]["Name"].ToString() + ",") == -1)
                {
                    DataRow newPropertyRow = PropertyTable.NewRow();
                    newPropertyRow["ID"] = tempDataTable.Rows[i]["ID"].ToString();
                    newPropertyRow["Name"] = tempDataTable.Rows[i]["Name"].ToString();
                    PropertyTable.Rows.Add(newPropertyRow);
                    PropertyTable.AcceptChanges();
                }
                newNameFlag = newNameFlag + tempDataTable.Rows[i]["Name"].ToString() + ",";
            }
            // In this second pass, each value is appended as an option to its property's row,
            // Title ends up holding the last value text, and Count gains one "@" per value, so
            // Color reaches "@@" and Size "@". The columns start as DBNull, which concatenates as
            // "", so the first append needs no special case.
            for (int i = 0; i < tempDataTable.Rows.Count; i++)
            {
                for (int j = 0; j < PropertyTable.Rows.Count; j++)
                {
                    if (PropertyTable.Rows[j]["Name"].ToString() == tempDataTable.Rows[i]["Name"].ToString())
                    {
                        // An option is marked selected when its IsSelect reads "1". Its value
                        // attribute holds the value ID, and propname holds the property name.
                        if (tempDataTable.Rows[i]["IsSelect"].ToString() == "1")
                        {
                            PropertyTable.Rows[j]["Value"] = PropertyTable.Rows[j]["Value"] + "<option value='" + tempDataTable.Rows[i]["ID"].ToString() + "' propname='" + tempDataTable.Rows[i]["Name"].ToString() + "' selected>" + tempDataTable.Rows[i]["Value"].ToString() + "</option>";
                        }
                        else
                        {
                            PropertyTable.Rows[j]["Value"] = PropertyTable.Rows[j]["Value"] + "<option value='" + tempDataTable.Rows[i]["ID"].ToString() + "' propname='" + tempDataTable.Rows[i]["Name"].ToString() + "'>" + tempDataTable.Rows[i]["Value"].ToString() + "</option>";
                        }
                        PropertyTable.Rows[j]["Title"] = tempDataTable.Rows[i]["Value"].ToString();
                        PropertyTable.Rows[j]["Count"] = PropertyTable.Rows[j]["Count"] + "@";
                    }
                }
            }
            // Config is read once before the loop. Its VirtualPath and the product id are passed
            // to the GetPriceDetail script call when any select changes.
            BaseConfigInfo baseConfig = BaseConfigInfoProvider.GetRealBaseConfig();
            for (int i = 0; i < PropertyTable.Rows.Count; i++)
            {
                // A property with exactly one value shows its text as plain Title and keeps its
                // select hidden, so the form still carries a "property" field for it. Properties
                // with two or more values get a visible select.
                if (PropertyTable.Rows[i]["Count"].ToString().Length == 1)
                {
                    PropertyTable.Rows[i]["Value"] = PropertyTable.Rows[i]["Title"].ToString()+"<span style='display:none'><select name='property' onchange='GetPriceDetail(\""
                         + baseConfig.VirtualPath + "\",\"" + id + "\")'>" + PropertyTable.Rows[i]["Value"].ToString() + "</select></span>";
                }
                else
                {
                    PropertyTable.Rows[i]["Value"] = "<select name='property' onchange='GetPriceDetail(\""
                        + baseConfig.VirtualPath + "\",\"" + id + "\")'>" + PropertyTable.Rows[i]["Value"].ToString() + "</select>";
                }
            }

            // Extra properties from Web_ProductValuePlus are added after the select rows as plain
            // rows with only Name and Value, so their ID, Title and Count stay DBNull.
            strSql = "SELECT p.Name, pv.Value FROM Web_ProductValuePlus pv INNER JOIN"
                 + "	Web_Property p ON p.ID = pv.propertyID WHERE ProductID = " + id;
            tempDataTable = DbHelper.ExecuteDataTable(strSql);

            for (int i = 0; i < tempDataTable.Rows.Count; i++)
            {
                DataRow newPropertyRow = PropertyTable.NewRow();
                newPropertyRow["Name"] = tempDataTable.Rows[i]["Name"].ToString();
                newPropertyRow["Value"] = tempDataTable.Rows[i]["Value"].ToString();
                PropertyTable.Rows.Add(newPropertyRow);
                PropertyTable.AcceptChanges();
            }

            return PropertyTable;
        }

        /// <summary>
        /// 将整数字符串规范化后用于SQL语句
        /// </summary>
        /// <param name="value">整数字符串</param>
        /// <returns></returns>
        private static string ToSqlInteger(string value)
        {
            // Parses with the invariant culture and NumberStyles.Integer, so surrounding white
            // space and a leading sign are accepted, and the result is rewritten as plain digits:
            // " 0042 " becomes "42", "+7" becomes "7", and "-3" stays "-3". Text that is not an
            // integer throws FormatException, a value outside the long range throws
            // OverflowException, and null throws ArgumentNullException, each before the caller
            // builds its SQL.
            return long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
