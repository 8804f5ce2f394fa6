/*
 * Handles a payment notification posted for an info recharge order. Page_Load first asks the
 * gateway's notify query endpoint, through Get_Http, whether the posted notify_id is genuine. It
 * then rebuilds an MD5 signature from the sorted form fields plus the security key, using
 * BubbleSort and GetMD5. Only when both checks pass does it look the order up: a known number is
 * answered at once, otherwise a remote update URL is called and the recharge is recorded. Every
 * path that finishes normally writes just "success" or "fail" and ends the response.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using BrineRio.Data;

public partial class member_CallBack_Info_EDMReturnPage_Alipay : System.Web.UI.Page
{

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
    /// <summary>
    /// Returns the MD5 of the UTF-8 bytes of s as 32 lowercase hex digits. ToString("x") drops the
    /// leading zero of small bytes, so PadLeft puts it back: byte 10 gives "a", which is padded to
    /// "0a".
    /// </summary>
    public static string GetMD5(string s)
    {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] t = md5.ComputeHash(System.Text.Encoding.GetEncoding("utf-8").GetBytes(s));
        StringBuilder sb = new StringBuilder(32);
        for (int i = 0; i < t.Length; i++)
        {
            sb.Append(t[i].ToString("x").PadLeft(2, '0'));
        }
        return sb.ToString();
    }
    /// <summary>
    /// Sorts r in place by ordinal order, so uppercase names come before lowercase ones, and
    /// returns the same array. Each pass moves the smallest of r[i..] down to index i, and a pass
    /// with no swap ends the loop early. For {"c","a","b"}, pass one gives {"a","c","b"}, pass two
    /// gives {"a","b","c"}, and pass three swaps nothing.
    /// </summary>
    public static string[] BubbleSort(string[] r)
    {
        //两两相比较先决出最终最小的一个，然后向前两两相比...
        for (int i = 0; i < r.Length; i++)
        {
            bool sorted = false; //有无排序标志
            for (int j = r.Length - 2; j >= i; j--)
            {//制作最小的浮到上面来
                if (string.CompareOrdinal(r[j + 1], r[j]) < 0)
                {//如果j+1号元素小于j号元素
                    string temp = r[j + 1];//两两换位
                    r[j + 1] = r[j];
                    r[j] = temp;
                    sorted = true;//看来有过交换就是还没排好呢
                }
            }
            if (!(sorted))
            {
                break;
            }
        }
        return r;
    }
    //返回取回来的Html
    public string Get_Http(string a_strUrl, int timeout)
    {
        // Reads the whole response body line by line and joins the lines with no separator, so a
        // body of "true" plus a line break comes back as "true". Any exception becomes a returned
        // message instead of being thrown, and that message never equals "true" for the caller.
        string strResult;
        try
        {
            HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(a_strUrl);
            // Timeout is in milliseconds; Page_Load passes 120000, which is two minutes.
            myReq.Timeout = timeout;
            HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
            Stream myStream = HttpWResp.GetResponseStream();
            StreamReader sr = new StreamReader(myStream, Encoding.Default);
            StringBuilder strBuilder = new StringBuilder();
            while (-1 != sr.Peek())
            {
                strBuilder.Append(sr.ReadLine());
            }

            strResult = strBuilder.ToString();
        }
        catch (Exception exp)
        {
            strResult = "错误：" + exp.Message;
        }
        return strResult;
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        //*使用GET方式获取支付宝的验证结果*
        string HttpResult;
        string Url_Get = "http://notify.alipay.com/trade/notify_query.do?";
        string partner1 = "YOUR_ALIPAY_PARTNER_ID";
        string key1 = "YOUR_ALIPAY_SECURITY_KEY";

        //*合成请求验证URL地址*
        Url_Get = Url_Get + "&partner=" + partner1 + "&notify_id=" + Request.Form["notify_id"];
        //*取得支付宝的验证结果，只可以是true或者false*
        HttpResult = Get_Http(Url_Get, 120000);
        //取支付宝的url返回的Html，事实上只会返回ture或false

        //*返回数组中的所有变量的名，&notify_id=1111111  &extra_common_param=add&discount=10*/
        NameValueCollection coll;
        coll = Request.Form;

        // Get names of all forms into a string array.  
        String[] requestarr = coll.AllKeys;

        //*将这些变量按a->z的顺序升序排列,这是建立在网站中的sign_type值为MD5的情况下*/
        string[] Sortedstr = BubbleSort(requestarr);

        //*把数组中的所有变量用&连接成字符串，变成"a=a1&b=b1&c=c1&...."的形式*/
        //*这个字符串用来进行对数据进行md5加密*/

        string PreSignStr = "";
        int i = 0;
        for (i = 0; i < Sortedstr.Length; i++)
        {
            // Skips sign, sign_type and any field whose value is the empty string. For a=1, b
            // empty, c=3 and sign=x, the result is "a=1&c=3".
            if ((Request.Form[Sortedstr[i]] != "") && (Sortedstr[i] != "sign") && (Sortedstr[i] != "sign_type")) //这里为了加密后sign值在最后，所有先对参数排序
            {
                if (PreSignStr == "")
                {
                    PreSignStr = Sortedstr[i] + "=" + Request.Form[Sortedstr[i]];
                }
                else
                {

                    PreSignStr = PreSignStr + "&" + Sortedstr[i] + "=" + Request.Form[Sortedstr[i]];
                }
            }
        }
        // The key is appended with no "&", so "a=1&c=3" is followed directly by the key.
        PreSignStr = PreSignStr + key1;

        //*把拼接后的字符串再与安全校验码连接后进行md5加密*/
        string mysign = GetMD5(PreSignStr);

        string sign = Request.Form["sign"];//获取支付宝反馈回来的sign结果
        string total_fee = Request.Form["price"];

        string payPalTitle = "支付宝"; 
        string infoNumer = Request.Form["body"];
        int chargeType = 1;

        // GetMD5 yields lowercase hex and the comparison is exact, so the posted sign must match
        // in case as well. HttpResult must be exactly "true".
        if ((mysign == sign) && (HttpResult == "true"))
        {
            // An existing record for the number in body counts as already handled and gets
            // "success" without the remote update being called again.
            DataTable dt = DatabaseProvider.GetInstance().SelectNumberEDMInfo(infoNumer);
            if (dt !=null && dt.Rows.Count>0)
            {
                //重复流程
                Response.Write("success");
                // Response.End stops the request by raising ThreadAbortException, so no code after
                // it runs.
                Response.End(); 
            }
            else
            {
                System.Net.WebResponse response = null;
                string webUrl = "http://sms.vendor.example/weblogin/EDMUser_Operate.aspx?EDM=UpdateCartMoney&InfoNumer=" + infoNumer + "&InfoPostType=" + payPalTitle + "&price=" + total_fee + "&Url=" + Request.Url.Authority;
                System.Net.WebRequest webRequest = System.Net.WebRequest.Create(webUrl);
                webRequest.Timeout = 50000;
                response = webRequest.GetResponse();
                // The remote reply is decoded as gb2312. Any non-empty text counts as accepted,
                // and its content is not checked.
                StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.GetEncoding("gb2312"));
                String StrDate = sr.ReadToEnd().ToString();
                if (StrDate != "")
                {
                    // A count above zero answers "success"; zero or less answers "fail".
                    int count = DatabaseProvider.GetInstance().SelectFromInfoRecharge(total_fee, payPalTitle, infoNumer,chargeType);
                    if (count > 0)
                    {
                        Response.Write("success");
                        Response.End(); 
                    }
                    else
                    {
                        Response.Write("fail");
                        Response.End(); 
                    }
                }
                else
                {
                    Response.Write("fail");
                    Response.End(); 
                }
            }
        }
        else
        {
            Response.Write("fail");
            Response.End(); 
        }
    } 
}
