/*
 * Records a card payment result and returns the buyer to the order. DateBinding reads successcode,
 * refNo and amt from the request. When successcode is "0", it stores a row through UpdatePayResult
 * and writes a script that loads the order status page on the host found by GetNowUrl.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security; 
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Text.RegularExpressions;
using BrineRio.Entity;
using BrineRio.Data;

public partial class member_CallBack_ReturnPage_AsiaPay : System.Web.UI.Page
{
    private string src = "";
    private string prc = "";
    private string ord = "";
    private string holder = "";

    private string successcode = "";
    private string refNo = "";
    private string payRef = "";
    private string amt = "";
    private string cur = "";

    private string remark = "";

    private string authid = "";
    private string payerAuth = "";

    private string sourcelp = "";
    private string ipCountry = "";

    private string payMethod = "";
    private string cardlssuingCountry = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    public void DateBinding()
    {
        successcode = Request["successcode"];
        refNo = Request["refNo"];
        amt = Request["amt"];
        // A missing successcode makes Trim throw NullReferenceException. Any code other than "0"
        // writes nothing at all.
        if (successcode.Trim().Equals("0"))
        {
            UpdatePayResult(refNo, "传款易在线支付", amt, successcode);
            Response.Write("<script language=\"javascript\" type=\"text/javascript\">window.location.href='http://" + GetNowUrl() + "/member/memberOrderStatus_Operate.aspx?OrderNumber=" + refNo + "'</script>");
        }
    }

    public  string GetNowUrl()
    {
        string url = string.Empty;
        string str = @"http://(?<domain>[^\/]*)";
        url = HttpContext.Current.Request.Url.ToString();
        Regex re = new Regex(str, RegexOptions.IgnoreCase);


        Match m = re.Match(url);
        string domain = m.Groups["domain"].Value;

        return domain;
    }

    private void UpdatePayResult(string orderID, string dllName, string total, string value)
    {
        // Each value is placed inside single quotes after SqlEscape. The row goes into
        // Web_PayResult with the order id, gateway label, amount and result code.
        StringBuilder strSql = new StringBuilder();
        strSql
            .Append(" INSERT INTO")
            .Append("[Web_PayResult]")
            .Append("([OrderID]")
            .Append(",[DllName]")
            .Append(",[TotalPrice]")
            .Append(",[Value])")
             .Append("VALUES")
            .Append("('" + SqlEscape(orderID) + "'")
            .Append(",'" + SqlEscape(dllName) + "'")
            .Append(",'" + SqlEscape(total) + "'")
            .Append(",'" + SqlEscape(value) + "'")
            .Append(")");
        DbHelper.ExecuteNonQuery(strSql.ToString());
        
    }

    private static string SqlEscape(string text)
    {
        // Doubles each single quote so the value stays one SQL literal: ab'c becomes ab''c. Null
        // stays null and is then concatenated as an empty literal.
        return text == null ? null : text.Replace("'", "''");
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }

}
