// Stands in for the Tenpay (财付通) payment gateway's SDK classes (namespace tenpay), which no package
// registry serves. Only the members that tenpay, BrineRio's member_CallBack_ReturnPage_TenpayNew*.cs and
// BrineRio.Payment.TenpayNew call, written from those callers.
// Signing: the parameters with a non-empty value, "sign" left out, sorted by name (ordinal), joined as
// name=value&name=value, then "&key=<key>" appended; sign = upper-case hex MD5 of the UTF-8 bytes.
// The gateway address is the appSetting "TenpayGateUrl" (a stand-in gateway can be named there).
using System;
using System.Collections;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace tenpay
{
	/// <summary>交易状态（notice 的 status 参数）</summary>
	public enum TenpayTradeState
	{
		WaitPay = 1, WaitHandle = 2, Success = 3, Delivered = 4, Finished = 5,
		Refunded = 6, Fail = 7, Refunding = 8, PayException = 9, RecverInfoFail = 10
	}

	public class TenpayUtil
	{
		static readonly Random random = new Random();

		/// <summary>length 位随机数字</summary>
		public static string BuildRandomStr(int length)
		{
			StringBuilder sb = new StringBuilder();
			lock (random)
				for (int i = 0; i < length; i++) sb.Append((char)('0' + random.Next(10)));
			return sb.ToString();
		}

		/// <summary>按上面的规则计算签名</summary>
		public static string CreateSign(Hashtable parameters, string key)
		{
			ArrayList names = new ArrayList(parameters.Keys);
			names.Sort(StringComparer.Ordinal);
			StringBuilder sb = new StringBuilder();
			foreach (string name in names)
			{
				string value = parameters[name] as string;
				if (name == "sign" || string.IsNullOrEmpty(value)) continue;
				sb.Append(name).Append('=').Append(value).Append('&');
			}
			sb.Append("key=").Append(key);
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
				return BitConverter.ToString(hash).Replace("-", "");
			}
		}

		/// <summary>name=urlencode(value)&...，按名称排序</summary>
		public static string BuildQuery(Hashtable parameters)
		{
			ArrayList names = new ArrayList(parameters.Keys);
			names.Sort(StringComparer.Ordinal);
			StringBuilder sb = new StringBuilder();
			foreach (string name in names)
			{
				if (sb.Length > 0) sb.Append('&');
				sb.Append(name).Append('=').Append(HttpUtility.UrlEncode((string)parameters[name] ?? "", Encoding.UTF8));
			}
			return sb.ToString();
		}
	}

	/// <summary>组装带签名的支付请求</summary>
	public class MediPayRequest
	{
		readonly HttpContext context;
		readonly Hashtable parameters = new Hashtable();
		string key = "";

		public MediPayRequest(HttpContext context)
		{
			this.context = context;
		}

		public void setKey(string key) { this.key = key ?? ""; }

		public void init() { parameters.Clear(); }

		public void setParameter(string name, string value) { parameters[name] = value ?? ""; }

		public string getGateUrl()
		{
			string url = ConfigurationManager.AppSettings["TenpayGateUrl"];
			return string.IsNullOrEmpty(url) ? "https://www.tenpay.com/cgi-bin/med/show_opentrans.cgi" : url;
		}

		/// <summary>所有参数（含签名），用于生成表单</summary>
		public Hashtable getAllParameters()
		{
			parameters["sign"] = TenpayUtil.CreateSign(parameters, key);
			return parameters;
		}

		/// <summary>网关地址加上带签名的参数</summary>
		public string getRequestURL()
		{
			return getGateUrl() + "?" + TenpayUtil.BuildQuery(getAllParameters());
		}
	}

	/// <summary>读取网关的应答（通知或返回），校验签名</summary>
	public class MediPayResponse
	{
		readonly HttpContext context;
		readonly Hashtable parameters = new Hashtable();
		string key = "";

		public MediPayResponse(HttpContext context)
		{
			this.context = context;
			foreach (string name in context.Request.QueryString.AllKeys)
				if (name != null) parameters[name] = context.Request.QueryString[name];
			foreach (string name in context.Request.Form.AllKeys)
				if (name != null) parameters[name] = context.Request.Form[name];
		}

		public void setKey(string key) { this.key = key ?? ""; }

		public string getParameter(string name) { return parameters[name] as string ?? ""; }

		public bool isTenpaySign()
		{
			string sign = getParameter("sign");
			return sign != "" && string.Equals(sign, TenpayUtil.CreateSign(parameters, key), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// 回应网关：有 show_url 参数时把买家带到 show_url（带上原有的已签名参数），否则只输出 success
		/// </summary>
		public void doShow()
		{
			string showUrl = getParameter("show_url");
			if (showUrl == "")
			{
				context.Response.Write("success");
				return;
			}
			string url = HttpUtility.HtmlAttributeEncode(showUrl + (showUrl.IndexOf('?') < 0 ? "?" : "&") + TenpayUtil.BuildQuery(parameters));
			context.Response.Write("<html><head><meta http-equiv=\"refresh\" content=\"0;url=" + url + "\"></head><body>success</body></html>");
		}
	}
}
