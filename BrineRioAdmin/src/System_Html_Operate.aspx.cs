/*
 * Drives static publishing of the site in two clicks. The first button counts pending pages. When
 * the lists hold both published and unpublished entries, it treats the last run as unfinished and
 * offers to continue. Otherwise it shows the total of unpublished list and product entries and
 * relabels the second button to start. The second button generates the home page through
 * HtmlProvider, then sends requests to the site's own list, category and product pages with
 * adminact=module without waiting for replies; a static callback closes each response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using BrineRio.Template;
using System.Net;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public class System_Html_Operate : BrineRio.Web.UI.AdminPage
    {
        protected HtmlHead Head1;
        protected Label lblTitleAdd;
        protected Label Status;
        protected Button CreateBtn;
        protected Button CancelBtn;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 开始发布操作页
        /// </summary>
        protected void CreateBtn_Click(object sender, EventArgs e)
        {
            // The button text doubles as state: once it is relabelled to continue, a click here
            // only updates the status message.
            if (CreateBtn.Text == "继续发布")
            {
                Status.Text = "继续上次的发布，正在统计页面数量...";
            }
            else
            {
                System.Data.DataTable dt = DatabaseProvider.GetInstance().GetHtmlByID("list", "1"); ;//获取已发布列表
                System.Data.DataTable dt2 = DatabaseProvider.GetInstance().GetHtmlByID("list", "0");//获取未发布列表
                // Published and unpublished rows both present means an earlier run stopped
                // partway; only the unpublished list count is reported then.
                if (dt.Rows.Count != 0 && dt2.Rows.Count != 0)
                {
                    System.Data.DataTable dt3 = DatabaseProvider.GetInstance().GetHtmlByID("list", "0");
                    Status.Text = "统计完毕，系统检测上次的发布未结束，需要发布的页面数量为" + dt3.Rows.Count.ToString() + "张，是否继续发布？";
                    CreateBtn.Text = "继续发布";
                    CancelBtn.Visible = true;
                }
                else
                {
                    // Adds unpublished list rows to unpublished product rows, e.g. 12 + 30 gives
                    // 42 in the message.
                    int icount = DatabaseProvider.GetInstance().GetHtmlByID("list", "0").Rows.Count + DatabaseProvider.GetInstance().GetHtmlByID("product", "0").Rows.Count;
                    Status.Text = "总共要发布" + icount.ToString() + "条内容，请点击开始发布按钮开始发布您的网站...";
                    CreateBtn.Visible = false;
                    CancelBtn.Text = "开始发布";
                    CancelBtn.Visible = true;
                }
            }
        }

        //开始发布
        protected void CancelBtn_Click(object sender, EventArgs e)
        {
            CreateBtn.Visible = true;
            CancelBtn.Visible = false;

            //首页
            HtmlProvider htmlProduct = new HtmlProvider();
            // Slashes are stripped from the configured path and one trailing slash is added, so
            // "/site/" becomes "site/", which the request URLs below place after the host and a
            // "/".
            htmlProduct.VirtualPath = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath.Replace("/", "") + "/";//本站的虚拟目录
            htmlProduct.Tpl = "default/";
            htmlProduct.Create();

            //新闻频道
            HttpWebRequest hwrq = (HttpWebRequest)WebRequest.Create(Request.Url.GetLeftPart(UriPartial.Authority) + "/" + htmlProduct.VirtualPath + "list.aspx?adminact=module");
            // Sent asynchronously; the handler returns without waiting, and RespCallback receives
            // this request object as AsyncState.
            IAsyncResult iasy = hwrq.BeginGetResponse(RespCallback, hwrq);
            //文章频道
            hwrq = (HttpWebRequest)WebRequest.Create(Request.Url.GetLeftPart(UriPartial.Authority) + "/" + htmlProduct.VirtualPath + "category.aspx?adminact=module");
            iasy = hwrq.BeginGetResponse(RespCallback, hwrq);
            //产品频道
            hwrq = (HttpWebRequest)WebRequest.Create(Request.Url.GetLeftPart(UriPartial.Authority) + "/" + htmlProduct.VirtualPath + "product.aspx?adminact=module");
            iasy = hwrq.BeginGetResponse(RespCallback, hwrq);
        }
        //回调函数
        static void RespCallback(IAsyncResult ar)
        {
            // Closing the response frees the connection; a WebException from a failed request is
            // swallowed so the callback does not throw it.
            try { ((WebRequest)ar.AsyncState).EndGetResponse(ar).Close(); } catch (WebException) { }//关闭应答，放出连接
        }
        //取得生成的页码
        public int getpagecount(int pagetotal, int pagenum)
        {
            int pagecount = 1;
            if (pagetotal % pagenum != 0)
            {
                pagecount = pagetotal / pagenum + 1;
            }
            else
            {
                pagecount = pagetotal / pagenum;
            }
            return pagecount;
        }
    }
}
