/*
 * Answers AJAX calls for storefront pages: on a first (non-postback) load, Page_Load reads the
 * "Command" request value, runs at most one matching handler, and then writes the shared field sb
 * as the whole response body. Each handler replaces sb with its own output. Some handlers return a
 * bare number from a DatabaseProvider call; others return HTML, or script built as a
 * document.write call. Review handlers apply the site's BuyState setting to decide who may post.
 * Because the response is written only after dispatch, a handler must finish filling sb before
 * Page_Load reaches the write.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Payment;
using BrineRio.Control;

using System.Text;

public partial class AjaxRequest : BrineRio.Web.UI.TplPage
{
    /// <summary>
    /// Starts as an empty builder, so a postback or an unrecognised command sends an empty
    /// response.
    /// </summary>
    StringBuilder sb = new StringBuilder("");
    /// <summary>
    /// Shared only with ProductType, which stores its query result here; the other handlers declare
    /// their own local tables.
    /// </summary>
    DataTable dt = null;
    string command = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //获得命令
            command = utils.BrineRioRequest("Command");
            //判断执行哪项操作
            if (command.Equals("ASKADD"))
            {
                AddProductAsk();
            }
            else if (command.ToLower().Contains("pleased"))
            {
                UpdatePleased();
            }
            else if (command.Equals("ProductReview"))
            {
                ProductReview();
            }
            else if (command.Equals("UserSendProductReview"))
            {
                AddProductReview();
            }
            else if (command.Equals("ProductViewPlease"))
            {
                ProductViewPlease();
            }
            else if (command.Equals("SendProductViewTo"))
            {
                SendProductViewTo();
            }
            else if (command.Equals("SLDateDiff"))
            {
                SnatchListDateDiff();
            }
            //获得产品规格
            else if (command.Equals("ProductType"))
                ProductType();
            // 得到迷你购物车的html
            else if (command.Equals("ShowMiniCart"))
                ShowMiniCart();
        }
        if (sb != null)
        {
            Response.Write(sb.ToString());
        }
    }

    /// <summary>
    /// 提交对评论的评论
    ///
    /// </summary>
    private void SendProductViewTo()
    {
        string content = utils.BrineRioRequest("Content");//评论的内容
        string reviewId = utils.BrineRioRequest("reviewID");//评论的iD值
        BrineRio.Entity.ProductReview reviewTo = new BrineRio.Entity.ProductReview();
        reviewTo.UserName = base.LoginID;
        reviewTo.ReviewTo = Convert.ToInt32(reviewId);
        reviewTo.Content = content;
        reviewTo.IP = utils.GetTrueIp();
        int i = DatabaseProvider.GetInstance().ProductReviewTo(reviewTo);
        // The response is just the integer returned by ProductReviewTo, written as text.
        sb = new StringBuilder(i.ToString());
    }

    /// <summary>
    /// 对评论有用或无用的
    /// </summary>
    private void ProductViewPlease()
    {
        string product = utils.BrineRioRequest("Col");//物品
        string reviewId = utils.BrineRioRequest("reviewID");//评论的iD值
        int i = 0;
        // The "Col" and "reviewID" values are passed through as raw strings, and the integer
        // result becomes the response text.
        i = DatabaseProvider.GetInstance().ProductViewPlease(product, reviewId);
        sb = new StringBuilder(i.ToString());
    }

    /// <summary>
    /// 用户发表评论
    /// </summary>
    private void AddProductReview()
    {
        string title = utils.BrineRioRequest("Title");
        string content = utils.BrineRioRequest("Content");
        string star = utils.BrineRioRequest("Star");
        string id = utils.BrineRioRequest("proID");
        // BuyState gates posting. "0" lets anyone post. Any other value requires login. "2" also
        // requires CheckUserOrder to pass. "3" also requires a positive purchase count for this
        // product. A rejection at any stage responds "0".
        string buyState = BrineRio.Data.DatabaseProvider.GetInstance().ReadBaseConfig().BuyState.Value;
        if (buyState != "0" && !IsLogin())
        {
            sb = new StringBuilder("0");
            return;
        }
        if (buyState == "2" && !DatabaseProvider.GetInstance().CheckUserOrder(LoginID))
        {
            sb = new StringBuilder("0");
            return;
        }
        if (buyState == "3")
        {
            // Parsing and re-printing the id normalises it, for example "007" becomes "7". Input
            // that is not numeric makes Convert.ToInt32 throw, and the check never runs.
            DataTable dt = DatabaseProvider.GetInstance().UserProductReview(Convert.ToInt32(id).ToString(), LoginID);
            // Posting is allowed only when the first row's first column is greater than zero. An
            // empty table is treated the same as a count of zero.
            if (!(dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0))
            {
                sb = new StringBuilder("0");
                return;
            }
        }
        BrineRio.Entity.ProductReview review = new BrineRio.Entity.ProductReview(content, System.DateTime.Now, 0, utils.GetTrueIp(), 0, 0, 0, Convert.ToInt32(id), string.Empty, System.DateTime.Now, 0, Convert.ToInt32(star), title, LoginID);
        sb = new StringBuilder();
        int i = DatabaseProvider.GetInstance().AddProductReview(review);
        sb.Append(i.ToString());
    }

    /// <summary>
    /// 得到评论列表
    /// </summary>
    private void ProductReview()
    {
        BrineRio.Entity.BaseConfig baseConfig = BrineRio.Data.DatabaseProvider.GetInstance().ReadBaseConfig();
        string buyState = baseConfig.BuyState.Value;
        string id = utils.BrineRioRequest("proID");
        int proId;
        int.TryParse(id, out proId);
        sb = new StringBuilder();
        // int.TryParse leaves proId at 0 for input that is not numeric, so the button would call
        // SendProductReview(0). The form's element ids (txttitle, the star radios,
        // txtproductreview) are presumably read by that client-side function.
        string returnValue = "标题：<input type=\"text\" id=\"txttitle\"><input style=\"margin-left:15px;\" type=\"radio\" name=\"star\" value=\"5\" checked=\"checked\">5分<input style=\"margin-left:15px;\" type=\"radio\" name=\"star\" value=\"4\">4分<input style=\"margin-left:15px;\" type=\"radio\" name=\"star\" value=\"3\">3分<input style=\"margin-left:15px;\" type=\"radio\" name=\"star\" value=\"2\">2分<input style=\"margin-left:15px;\" type=\"radio\" name=\"star\" value=\"1\">1分<br/>内容：<textarea id=\"txtproductreview\" cols=\"50\" rows=\"5\"></textarea><br /><input type=\"button\" id=\"subreview\" class=\"btn1\" onclick=\"javascript:SendProductReview(" + proId.ToString() + ")\" value=\"提交评论\" />";
        // There are no cases for "2" or any other value, so for those the response stays empty and
        // no form is shown.
        switch (buyState)
        {
            case "0":
                sb.Append(returnValue);
                break;
            case "1":
                if (IsLogin())
                {
                    sb.Append(returnValue);
                }
                else
                {
                    sb.Append("必须登录之后才能发表评论！");
                }
                break;
            case "3":
                if (!IsLogin())
                {
                    sb.Append("必须登录之后才能发表评论！");
                }
                else
                {
                    // Unlike AddProductReview, this passes the raw id string rather than the
                    // normalised integer.
                    DataTable dt = DatabaseProvider.GetInstance().UserProductReview(id, LoginID);
                    if (dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0)
                        sb.Append(returnValue);
                    else
                        sb.Append("只有购买过此商品的会员才能发表评论！");
                }
                break;
        }
    }


    /// <summary>
    /// 对评论的“有用”或“无用”的更新
    /// </summary>
    private void UpdatePleased()
    {
        string id = utils.BrineRioRequest("aID");
        sb = new StringBuilder();
        // The command string itself is the second argument, so the exact command text the client
        // sends is what UpPleased receives. The returned flag is sent back as text.
        int flag = DatabaseProvider.GetInstance().UpPleased(id, command);
        sb.Append(flag.ToString());
    }

    /// <summary>
    /// 添加产品资讯
    /// </summary>
    private void AddProductAsk()
    {
        ProductAsk productAsk = new ProductAsk();
        sb = new StringBuilder();
        productAsk.Content = utils.BrineRioRequest("AContent");
        productAsk.UserName = base.LoginID;
        productAsk.ProductID = Convert.ToInt32(utils.BrineRioRequest("APID"));
        int i = DatabaseProvider.GetInstance().AddProductASk(productAsk);
        // A result of zero or less leaves sb empty, so the client gets an empty body instead of
        // the confirmation message.
        if (i > 0)
        {
            sb
                .Append("")
                .Append("您的咨询已经提交成功！请等待工作人员的回复！")
                .Append("")
                ;
        }
    }

    /// <summary>
    /// 夺宝同天判断
    /// </summary>
    private void SnatchListDateDiff()
    {
        sb = new StringBuilder();
        DateTime now = System.DateTime.Now;
        DateTime endDate;
        // A default DateTime is DateTime.MinValue. When no row is found, now is later than it, so
        // the "ended" branch runs. This means the else branch reads dt.Rows[0] only when a row
        // exists.
        endDate = new DateTime();
        string id = utils.BrineRioRequest("sid");
        DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetIndexsnatchdetail(id, "*");
        if (dt.Rows.Count > 0)
        {
            endDate = Convert.ToDateTime(dt.Rows[0]["EndDate"]);
        }

        // The HTML is wrapped as document.write('...') so the client runs it as script. Any single
        // quote in the embedded values would end the string literal early.
        sb.Append("document.write('");
        if (now > endDate)
        {
            sb.Append("<p>")
            .Append("<img src=\"images/products/label_alarm2.gif\" align=\"absmiddle\" /><strong>该活动已经结束")
            .Append(" </strong></p>")

            ;
        }
        else
        {
            System.TimeSpan t1 = new System.TimeSpan(now.Ticks);
            System.TimeSpan t2 = new System.TimeSpan(endDate.Ticks);
            System.TimeSpan t3 = t1.Subtract(t2);
            // Duration takes the absolute value of now minus the end date. For example, 1 day, 3
            // hours and 20 minutes shows as "27小时20分钟"; seconds are dropped.
            System.TimeSpan t4 = t3.Duration();
            sb.Append("<p>结束时间：<span>" + dt.Rows[0]["EndDate"].ToString() + "</span> <br>")
            .Append("距离结束还有：<br>")
            .Append(" <img src=\"images/products/label_alarm2.gif\" align=\"absmiddle\" /><strong>")
            .Append(Convert.ToString(t4.Days * 24 + t4.Hours))
            .Append("小时")
            .Append(t4.Minutes.ToString())
            .Append("分钟")
            .Append(" </strong></p>")
            .Append("<a href=\"../../snatch.aspx?id=" + dt.Rows[0]["Id"].ToString() + "\"><img src=\"images/products/key_snatch.gif\" border=\"0\" /></a>")
            ;
        }
        sb.Append("');");
    }

    /// <summary>
    /// 获取产品的规格
    /// </summary>
    protected void ProductType()
    {
        string pid = utils.BrineRioRequest("PID");
        string pname = utils.BrineRioRequest("PNAME");

        // If HasTrueProduct is false, or the query returns no rows, sb keeps its initial empty
        // content. The pname value is read but not used.
        if (BrineRio.Data.DatabaseProvider.GetInstance().HasTrueProduct(pid))
        {

            dt = BrineRio.Data.DatabaseProvider.GetInstance().GetIndextrueproduct(pid);
            sb = new StringBuilder();
            if (dt.Rows.Count > 0)
            {
                sb.Append("<div class=\"chooseborder\" style=\"position:absolute;\" > ")
                    .Append("  <div class=\"chooselist\"> ")
                    .Append("    <h1>规格选择</h1> ")
                    ;
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row becomes one entry showing PdtDesc and Price, plus a cart link that
                    // carries the product id as id and the row's ID as trueid. The link is
                    // prefixed with BaseConfig.VirtualPath.
                    sb.Append("\t<dl> ")
                  .Append("      <dd>" + dr["PdtDesc"].ToString() + "</dd> ")
                  .Append("\t  <dd><b>￥" + dr["Price"] + "</b></dd> ")
                  .Append("\t  <dt><a href=\"" + BaseConfig.VirtualPath + "cart.aspx?act=buy&id=" + pid + "&trueid=" + dr["ID"].ToString() + "\" target=\"_blank\"><img src=\"images/cartkey.gif\" style=\"border:0;cursor:pointer;\" alt=\"放入购物车\" /></a></dt> ")
                  .Append("       <br clear=\"all\">")
                  .Append("    </dl> ")
                  ;
                }
                sb.Append("  </div> ")
                    .Append("</div> ")
                    .Append("")
                    ;
            }
        }
    }

    //返回小的购物车信息
    protected void ShowMiniCart()
    {
        // Returns the same hidden modal template on every call. The [title] and [content] markers
        // are placeholders for the caller to replace. The close button relies on a getParent
        // method on the wrapped element.
        sb = new StringBuilder();
        sb.Append("")
          .Append("<div id=\"template-modal\" style=\"display:none;\">")
          .Append("<div class=\"dialog\">")
          .Append("<div class=\"dialog-box\">")
          .Append("<div class=\"dialog-title clearfix\">")
          .Append("<div class=\"title span-auto\">[title]</div>")
          .Append("<div class=\"dialog-close-btn\" onclick='$(this).getParent(\".dialog\").remove();'>X</div>")
          .Append("</div> ")
          .Append("<div class=\"dialog-content\"> [content] </div> ")
          .Append("</div> ")
          .Append("</div>")
          .Append("</div>");
    }
    /// <summary>
    /// Hides the inherited Profile and casts the context's profile to DefaultProfile. The cast
    /// throws InvalidCastException if the configured profile is of another type.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    /// <summary>
    /// Hides the inherited member and returns the HttpApplication taken directly from the current
    /// context.
    /// </summary>
    protected new HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
}
