/*
 * Works out the visitor's language code from the query string, then a cookie, then a default, and
 * stores a valid query value in that cookie.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;

namespace BrineRio.Common
{
	/// <summary>
	/// 当前语言
	/// </summary>
	public static class Language
	{
		/// <summary>
		/// 当前语言类型（LangType）：地址栏 lang 参数（同时记入 Cookie LangType），
		/// 否则取 Cookie LangType，都没有时返回 defaultValue。
		/// 语言类型会拼进表名，只接受字母、数字、- 和 _
		/// </summary>
		public static string GetCurrentLanguageType(string defaultValue)
		{
			HttpContext context = HttpContext.Current;
			// Outside a web request there is nothing to read, so the default is returned.
			if (context == null) return defaultValue;
			string lang = context.Request.QueryString["lang"];
			if (Valid(lang))
			{
				context.Response.Cookies["LangType"].Value = lang;
				context.Response.Cookies["LangType"].Expires = DateTime.Now.AddYears(1);
				return lang;
			}
			HttpCookie cookie = context.Request.Cookies["LangType"];
			return cookie != null && Valid(cookie.Value) ? cookie.Value : defaultValue;
		}

		static bool Valid(string lang)
		{
			// Example: "en-us" passes, while "en us" or a 21-character code fails, so the cookie
			// or the default is used.
			return !string.IsNullOrEmpty(lang) && Regex.IsMatch(lang, "^[A-Za-z0-9_-]{1,20}$");
		}
	}
}
