/*
 * Turns the two inputs of a text advert into an optional link inside a sized div and saves it as a
 * script that writes that HTML into the page.
 */
using System;
using System.IO;
using System.Text;
using System.Web;

namespace BrineRio.Advertisement.Text
{
	/// <summary>
	/// 文字广告：一段文字加一个链接，写成 document.write 的脚本
	/// </summary>
	public class Advertisement : IAdvertisement
	{
		public string Name()
		{
			return "文字广告";
		}

		/// <summary>没有图片组，两个附加项：文字、链接</summary>
		public string GetQuery()
		{
			return "0|文字,链接";
		}

		public void CreateAdvertisement(string width, string height, string folder, string mark, string query)
		{
			string[] values = (query ?? "").Split(',');
			string text = values[0];
			string link = values.Length > 1 ? values[1].Trim() : "";

			string html = HttpUtility.HtmlEncode(text);
			if (link != "")
				html = "<a href=\"" + HttpUtility.HtmlAttributeEncode(link) + "\" target=\"_blank\">" + html + "</a>";
			string style = "";
			int w, h;
			// A width or height that isn't a positive integer, such as "" or "0", adds no style; a
			// height also hides overflow.
			if (int.TryParse(width, out w) && w > 0) style += "width:" + w + "px;";
			if (int.TryParse(height, out h) && h > 0) style += "height:" + h + "px;overflow:hidden;";
			html = "<div class=\"ads_text\"" + (style != "" ? " style=\"" + style + "\"" : "") + ">" + html + "</div>";

			Directory.CreateDirectory(folder);
			// The script file is overwritten on each call; JavaScriptStringEncode with true adds
			// the surrounding double quotes.
			File.WriteAllText(Path.Combine(folder, mark + ".js"), "document.write(" + HttpUtility.JavaScriptStringEncode(html, true) + ");\r\n", Encoding.UTF8);
		}
	}
}
