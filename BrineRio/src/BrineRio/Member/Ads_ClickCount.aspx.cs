/*
 * Counts a click on an ad link and forwards the visitor. It reads the link's mark and a
 * Base64-encoded target URI from the request and keeps that target only if it is a site-relative
 * path or is listed for that ad. Any other target is replaced by the site's virtual root. It then
 * records a hit for the mark and redirects.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

namespace BrineRio.Member
{
    /// <summary>
    /// 连接计数
    /// </summary>
    public partial class Advertisement_Ads_ClickCount : TplPage
    {
        string strMark = "";   // 连接对应的 Mark 标志
        string strUri = "";    // 存放连接对应的目标资源的  URI 地址 

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            //---获取请求地址。
            this.strMark = utils.BrineRioRequest("mark");

            // 重定向页面地址
            strUri = utils.BrineRioRequest("uri");
            strUri = utils.DecodeBase64(strUri);

            // 只转向本站地址或该广告所存的连接，其余转向首页
            DataRow[] ads = DatabaseProvider.GetInstance().GetAdsAll().Select("Mark = '" + strMark.Replace("'", "''") + "'");
            // "/list.aspx" passes the relative-path test, but "//host" and "/\host" fail it. A
            // target that fails must exactly equal one comma-separated QueryArray entry of the
            // first ad whose Mark matches.
            if (!(strUri.StartsWith("/") && !strUri.StartsWith("//") && !strUri.StartsWith("/\\")) && (ads.Length == 0 || Array.IndexOf(ads[0]["QueryArray"].ToString().Split(','), strUri) < 0))
                strUri = BaseConfigs.GetVirtualPath;

            //---更新点击数。
            DatabaseProvider.GetInstance().SetUpdateHit(strMark);

            //---实现重定向。
            Response.Redirect(strUri);
        } //End Page_Load

    }
}
