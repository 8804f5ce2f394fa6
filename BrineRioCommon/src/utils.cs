/*
 * Static helpers shared by the site's pages, grouped by region: reading the request, string
 * handling, message pages, binding controls and DataTables, cookie serialization, and file saving.
 * Most members read the live request through Context, so they must run on a request thread. The
 * message methods write script or a whole page into the response, and ShowMessage finishes the
 * request. The DataTable helpers either build a new table (OrderData, OnlyAndMin) or change the
 * given one in place and return it. Saved files go under RootPath, and callers get back a
 * site-relative path with no leading slash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;
using System.Xml.Serialization;
using BrineRio.Entity;
using BrineRio.Config.Provider;

namespace BrineRio.Common
{
	/// <summary>
	/// 公共方法：请求读取、字符串处理、提示页、控件绑定、序列化、文件上传与缩略图
	/// </summary>
	public static class utils
	{
		/// <summary>
		/// HttpContext.Current is read on every access, so it is null outside a request; only
		/// ShowErrorPage(string) and MakeThumbnail check for that.
		/// </summary>
		static HttpContext Context { get { return HttpContext.Current; } }

		/// <summary>站点根目录的物理路径</summary>
		static string RootPath { get { return BaseConfigInfoProvider.RootPath; } }

		#region 请求
		/// <summary>读取请求参数（表单或地址栏），没有时返回空串</summary>
		public static string BrineRioRequest(string name)
		{
			// The combined indexer looks in the query string, form, cookies and server variables,
			// in that order; a missing name gives "".
			return (Context.Request[name] ?? "").Trim();
		}

		/// <summary>
		/// 读取请求参数：type 为 "1" 读表单，"0" 读地址栏；
		/// type 为其它值时两处都读，并把 type 当作默认值
		/// </summary>
		public static string BrineRioRequest(string name, string type)
		{
			// Only "1" and "0" select a single source; any other type is treated as the default,
			// e.g. BrineRioRequest("page", "5") returns "5" when page is absent or blank.
			if (type == "1" || type == "0")
				return BrineRioRequest(name, type, "");
			string value = BrineRioRequest(name);
			return value == "" ? type : value;
		}

		/// <summary>读取请求参数：type 为 "1" 读表单，"0" 读地址栏；没有值时返回 defaultValue</summary>
		public static string BrineRioRequest(string name, string type, string defaultValue)
		{
			HttpRequest request = Context.Request;
			// A type other than "1" or "0" reaching this overload falls back to the combined
			// indexer.
			string value = type == "1" ? request.Form[name] : type == "0" ? request.QueryString[name] : request[name];
			value = (value ?? "").Trim();
			// After trimming, a value of only spaces counts as missing and yields defaultValue.
			return value == "" ? defaultValue : value;
		}

		/// <summary>
		/// 验证码图片（member/VerifyImg.aspx）给这个访客的验证码：存在服务器上，以 VerifyCodeArticle Cookie 里的随机键取出，
		/// 取一次即作废；没有时返回 null（不等于任何输入）
		/// </summary>
		public static string GetVerifyCode()
		{
			HttpCookie cookie = Context.Request.Cookies["VerifyCodeArticle"];
			// Cache.Remove returns the entry and deletes it in one step, so a second call with the
			// same cookie gets null.
			return cookie == null ? null : HttpRuntime.Cache.Remove("VerifyCodeArticle" + cookie.Value) as string;
		}

		/// <summary>客户端真实 IP（先看代理转发头）</summary>
		public static string GetTrueIp()
		{
			HttpRequest request = Context.Request;
			string ip = request.ServerVariables["HTTP_X_FORWARDED_FOR"];
			if (!string.IsNullOrEmpty(ip))
				ip = ip.Split(',')[0].Trim();
			// A header value with characters other than hex digits, dots and colons, or longer
			// than 45, is dropped in favour of the socket address.
			if (string.IsNullOrEmpty(ip) || !Regex.IsMatch(ip, @"^[0-9a-fA-F.:]{2,45}$"))
				ip = request.UserHostAddress ?? "";
			return ip;
		}

		/// <summary>当前站点地址，如 http://www.abc.com:8080（末尾不带 /）</summary>
		public static string GetTrueUrl()
		{
			// GetLeftPart(Authority) keeps the scheme, host and any non-default port, and drops
			// the path and query.
			return Context.Request.Url.GetLeftPart(UriPartial.Authority);
		}

		/// <summary>当前页面所在的虚拟目录，以 / 结尾，如 /weblogin/</summary>
		public static string GetTrueVirtualPath()
		{
			string path = Context.Request.Path;
			// For a request path /weblogin/a.aspx this returns "/weblogin/".
			return path.Substring(0, path.LastIndexOf('/') + 1);
		}

		/// <summary>当前页面文件名，如 Product_Product_Manage.aspx</summary>
		public static string GetWebPageName()
		{
			return Path.GetFileName(Context.Request.Path);
		}

		/// <summary>站点虚拟路径</summary>
		public static string vPath
		{
			get { return BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath; }
		}

		/// <summary>
		/// 生成静态页时替换连接：xxx.aspx?id=N 改为 html/xxx/xxx-N.html，
		/// 带 page=P 时改为 html/xxx/xxx-N_page-P.html；id 为当前页数据编号，
		/// 用于只带 page 参数的翻页连接。只换 kinds 里的页面（一键发布写出静态页的那些），
		/// 其它页面（商品评论、到货通知、团购等）不发布，保留 .aspx 地址；伪静态模式传 \w+，全部换。
		/// 发布时 geturl 从发布请求 xxx_module.aspx?adminact=module 取地址，翻页连接换成静态页，带其它参数（排序）的连接改回动态页 xxx.aspx?参数&amp;id=N
		/// </summary>
		public static string ChangeUrl(string builder, string id, string kinds = "product|category|list|brand|article|articlelist|help|helplist|act|guide|snatch|notice")
		{
			// Publish links are turned back into page links first: with id "12",
			// product_module.aspx?adminact=module&page=3 becomes product.aspx?id=12&page=3, while
			// ...&sort=2 becomes product.aspx?sort=2&id=12, which the next two patterns leave
			// dynamic because it starts with sort= rather than id= or page=.
			builder = Regex.Replace(builder, @"(\w+)_module\.aspx\?adminact=module&(?:amp;)?(\w+)=(\w*)", m => m.Groups[1].Value + ".aspx?" + (m.Groups[2].Value.ToLower() == "page" ? "id=" + id + "&page=" + m.Groups[3].Value : m.Groups[2].Value + "=" + m.Groups[3].Value + "&id=" + id), RegexOptions.IgnoreCase);
			// kinds is placed into the pattern unescaped, so it works as a regex alternation;
			// product.aspx?id=12&page=3 becomes html/product/product-12_page-3.html.
			builder = Regex.Replace(builder, @"\b(" + kinds + @")\.aspx\?id=(\d+)(?:&(?:amp;)?page=(\d+))?", m => HtmlUrl(m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value), RegexOptions.IgnoreCase);
			// Links with only a page number take the caller's id: list.aspx?page=2 with id "7"
			// becomes html/list/list-7_page-2.html.
			return Regex.Replace(builder, @"\b(" + kinds + @")\.aspx\?page=(\d+)", m => HtmlUrl(m.Groups[1].Value, id, m.Groups[2].Value), RegexOptions.IgnoreCase);
		}

		static string HtmlUrl(string page, string id, string pageid)
		{
			page = page.ToLower();
			// helplist pages share the help directory, so helplist.aspx?id=3 maps to
			// html/help/helplist-3.html.
			string dir = page == "about" ? "article" : page == "mallindex" ? "ms" : page == "helplist" ? "help" : page;
			// Page 1 and an absent page both get no suffix, so they point at the same file.
			return "html/" + dir + "/" + page + "-" + id + (pageid == "" || pageid == "1" ? "" : "_page-" + pageid) + ".html";
		}
		#endregion

		#region 字符串
		/// <summary>SQL 文本转义：单引号变成两个单引号</summary>
		public static string CheckStr(string str)
		{
			// Only single quotes are doubled, so the result still has to go inside a quoted SQL
			// literal.
			return str == null ? "" : str.Replace("'", "''");
		}

		public static string CheckStr(int i)
		{
			return i.ToString();
		}

		/// <summary>去掉 HTML 标记与空白，只留文字</summary>
		public static string ClearTag(string html)
		{
			if (string.IsNullOrEmpty(html)) return "";
			// Tags are stripped before entities are decoded, so an encoded &lt;b&gt; comes out as
			// the literal text <b>; the non-breaking spaces that &nbsp; decodes to become plain
			// spaces so Trim removes them.
			return HttpUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")).Replace('\u00a0', ' ').Trim();
		}

		/// <summary>去掉脚本：script/iframe 等标记、on 事件属性和 javascript: 连接</summary>
		public static string wipeScript(string html)
		{
			if (string.IsNullOrEmpty(html)) return "";
			RegexOptions o = RegexOptions.IgnoreCase | RegexOptions.Singleline;
			// Paired elements go first, together with their content; the next pass removes any
			// leftover opening or closing tags from a wider list.
			html = Regex.Replace(html, @"<(script|iframe|frameset|object|style)[^>]*>.*?</\1\s*>", "", o);
			html = Regex.Replace(html, @"<(/?)(script|iframe|frame|frameset|object|embed|applet|meta|link|style)[^>]*>", "", o);
			// Event attributes are removed whether their value is double-quoted, single-quoted or
			// bare.
			html = Regex.Replace(html, @"\son\w+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]*)", "", o);
			// The script scheme prefixes are removed anywhere in the text, not only inside
			// attributes.
			return Regex.Replace(html, @"(javascript|vbscript)\s*:", "", o);
		}

		/// <summary>取左边 length 个字符</summary>
		public static string left(string str, int length)
		{
			if (str == null) return "";
			return str.Length > length ? str.Substring(0, length) : str;
		}

		/// <summary>购物车中的长文字：超过 length 个字符时截断并加 ...</summary>
		public static string leftincart(string str, int length)
		{
			if (str == null) return "";
			// The "..." is appended beyond length, so a cut string is length + 3 characters long.
			return str.Length > length ? str.Substring(0, length) + "..." : str;
		}

		/// <summary>null / DBNull 变为空串</summary>
		public static string IsNull(object o)
		{
			return o == null || o == DBNull.Value ? "" : o.ToString();
		}

		/// <summary>MD5：32 位大写十六进制（UTF-8）</summary>
		public static string MD5(string str)
		{
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
				return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""))).Replace("-", "");
		}

		public static string EncodeBase64(string str)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(str ?? ""));
		}

		/// <summary>Base64 解码，不是合法 Base64 时返回原串</summary>
		public static string DecodeBase64(string str)
		{
			// Only FormatException is caught; well-formed Base64 whose bytes are not valid UTF-8
			// decodes with replacement characters rather than returning the input.
			try { return Encoding.UTF8.GetString(Convert.FromBase64String(str ?? "")); }
			catch (FormatException) { return str; }
		}

		public static bool IsInt32(string str)
		{
			int i;
			// TryParse uses the current culture; "12.5", "" and values beyond the Int32 range all
			// give false.
			return int.TryParse(str, out i);
		}

		public static bool IsDecimal(string str)
		{
			decimal d;
			return decimal.TryParse(str, out d);
		}

		public static bool IsDateTime(string str)
		{
			DateTime d;
			return DateTime.TryParse(str, out d);
		}
		#endregion

		#region 提示与跳转
		static string JsText(string str)
		{
			// The encoded text fits inside the single-quoted literals written by both JsAlert
			// overloads.
			return HttpUtility.JavaScriptStringEncode(str ?? "");
		}

		/// <summary>弹出提示框</summary>
		public static void JsAlert(string msg)
		{
			Context.Response.Write("<script type=\"text/javascript\">alert('" + JsText(msg) + "');</script>");
		}

		/// <summary>弹出提示框后转到 url</summary>
		public static void JsAlert(string msg, string url)
		{
			Context.Response.Write("<script type=\"text/javascript\">alert('" + JsText(msg) + "');window.location.href='" + JsText(url) + "';</script>");
		}

		/// <summary>
		/// 清空已输出的内容，输出一个提示页并完成请求，之后页面的输出不再发送。
		/// 不用 Response.End：调用者常在 try { } catch { 失败提示 } 里调用，中止线程会运行其 catch
		/// </summary>
		static void ShowMessage(string title, string msg, string[] links)
		{
			HttpResponse response = Context.Response;
			StringBuilder sb = new StringBuilder();
			sb.Append("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>" + title + "</title></head>");
			sb.Append("<body><div style=\"margin:60px auto;width:480px;padding:20px;border:1px solid #ccc;font-size:14px\">");
			sb.Append("<h3>" + title + "</h3>");
			if (!string.IsNullOrEmpty(msg))
				sb.Append("<pre style=\"white-space:pre-wrap\">" + HttpUtility.HtmlEncode(msg) + "</pre>");
			// links is read as text/url pairs; an odd last element is ignored, and a pair with
			// empty text is skipped.
			for (int i = 0; links != null && i + 1 < links.Length; i += 2)
				if (links[i] != "")
					sb.Append("<a href=\"" + HttpUtility.HtmlAttributeEncode(links[i + 1]) + "\">" + HttpUtility.HtmlEncode(links[i]) + "</a>&nbsp;&nbsp;");
			// The back link appears only when there is no complete pair at all; pairs that are all
			// empty show no link.
			if (links == null || links.Length < 2)
				sb.Append("<a href=\"javascript:history.back()\">返回</a>");
			sb.Append("</div></body></html>");
			// Clear discards the page output buffered so far, so the message page is the whole
			// response.
			response.Clear();
			response.ContentType = "text/html";
			response.Write(sb.ToString());
			response.Flush();
			// SuppressContent stops anything the page writes afterwards from being sent, and
			// CompleteRequest skips to the end of the pipeline.
			response.SuppressContent = true;
			Context.ApplicationInstance.CompleteRequest();
		}

		/// <summary>出错提示页（结束请求时的 ThreadAbortException 不算错误）</summary>
		public static void ShowErrorPage(Exception ex)
		{
			// Response.Redirect(url) and Response.End throw ThreadAbortException; callers such as
			// the view-log button wrap a redirect in a catch that comes here, and this return
			// keeps a normal redirect from showing an error page.
			if (ex is ThreadAbortException) return;
			ShowErrorPage(ex.ToString());
		}

		public static void ShowErrorPage(string msg)
		{
			// Outside a request the message is raised as an exception instead of being rendered.
			if (Context == null) throw new Exception(msg);
			ShowMessage("出错了", msg, null);
			// Unlike the success and failure pages, this also ends the response, so page code
			// after the call does not run.
			Context.Response.End();
		}

		/// <summary>操作成功：一个连接</summary>
		public static void ShowSuccess(string text, string url)
		{
			ShowSuccess(new string[] { text, url });
		}

		/// <summary>操作成功：两个连接</summary>
		public static void ShowSuccess(string text1, string url1, string text2, string url2)
		{
			ShowSuccess(new string[] { text1, url1, text2, url2 });
		}

		/// <summary>操作成功：links 为 文字,地址,文字,地址...</summary>
		public static void ShowSuccess(string[] links)
		{
			ShowMessage("操作成功！", null, links);
		}

		public static void ShowFail(string text, string url)
		{
			ShowFail(new string[] { text, url }, null);
		}

		public static void ShowFail(string[] links)
		{
			ShowFail(links, null);
		}

		/// <summary>操作失败：msg 为原因，links 为 文字,地址...</summary>
		public static void ShowFail(string[] links, string msg)
		{
			ShowMessage("操作失败！", msg, links);
		}
		#endregion

		#region 控件与数据
		/// <summary>绑定下拉框：首项 text/value，字段 Name/ID</summary>
		public static void BindSelect(DropDownList ddl, DataView dv, string text, string value)
		{
			BindSelect(ddl, dv, text, value, "Name", "ID", null);
		}

		/// <summary>绑定下拉框并选中 selected（字段 Name/ID）</summary>
		public static void BindSelect(DropDownList ddl, DataView dv, string text, string value, string selected)
		{
			BindSelect(ddl, dv, text, value, "Name", "ID", selected);
		}

		public static void BindSelect(DropDownList ddl, DataView dv, string text, string value, string textField, string valueField)
		{
			BindSelect(ddl, dv, text, value, textField, valueField, null);
		}

		/// <summary>绑定下拉框：首项 text/value，显示 textField，取值 valueField，选中 selected</summary>
		public static void BindSelect(DropDownList ddl, DataView dv, string text, string value, string textField, string valueField, string selected)
		{
			// The fixed first item is always added, even when dv is null or a field name is empty.
			ddl.Items.Clear();
			ddl.Items.Add(new ListItem(text, value));
			if (dv != null && textField != "" && valueField != "")
				foreach (DataRowView row in dv)
					ddl.Items.Add(new ListItem(row[textField].ToString(), row[valueField].ToString()));
			// A selected value not found in the list still clears the selection, so the first item
			// is shown.
			if (selected != null)
			{
				ddl.ClearSelection();
				ListItem item = ddl.Items.FindByValue(selected);
				if (item != null) item.Selected = true;
			}
		}

		/// <summary>值为 value 的项的序号，没有时为 0</summary>
		public static int GetSelectedIndex(DropDownList ddl, string value)
		{
			ListItem item = ddl.Items.FindByValue(value);
			// A value that is missing and a match on the first item both give 0.
			return item == null ? 0 : ddl.Items.IndexOf(item);
		}

		/// <summary>
		/// 树形数据排序：按 HeadID 把子项排在父项之后，同级按 OrderID（rootAsc 管顶级，childAsc 管下级；
		/// false 为从大到小），并补上 level 列（顶级为 0）。没有 HeadID 列时只按 OrderID 排
		/// </summary>
		public static DataTable OrderData(DataTable dt, bool rootAsc, bool childAsc)
		{
			if (dt == null) return null;
			// Clone copies the schema without rows, and a level column is added when the source
			// has none.
			DataTable result = dt.Clone();
			if (!result.Columns.Contains("level")) result.Columns.Add("level", typeof(int));
			bool hasOrder = dt.Columns.Contains("OrderID"), hasId = dt.Columns.Contains("ID");
			Func<IEnumerable<DataRow>, bool, IEnumerable<DataRow>> sort = (rows, asc) =>
			{
				if (!hasOrder) return rows;
				// OrderID is compared as a number and ID breaks ties in the same direction; rows
				// whose values are not numeric count as 0.
				var o = asc ? rows.OrderBy(r => Num(r["OrderID"])) : rows.OrderByDescending(r => Num(r["OrderID"]));
				return hasId ? (asc ? o.ThenBy(r => Num(r["ID"])) : o.ThenByDescending(r => Num(r["ID"]))) : o;
			};
			List<DataRow> all = dt.Rows.Cast<DataRow>().ToList();
			// Without both HeadID and ID there is no tree, so every row is sorted once and gets
			// level 0.
			if (!dt.Columns.Contains("HeadID") || !hasId)
			{
				foreach (DataRow r in sort(all, rootAsc)) AddRow(result, r, 0);
				return result;
			}
			HashSet<string> ids = new HashSet<string>(all.Select(r => r["ID"].ToString()));
			ILookup<string, DataRow> children = all.ToLookup(r => r["HeadID"].ToString());
			Action<DataRow, int> walk = null;
			walk = (r, level) =>
			{
				AddRow(result, r, level);
				foreach (DataRow c in sort(children[r["ID"].ToString()], childAsc)) walk(c, level + 1);
			};
			// Rows whose HeadID names no row in the table, such as 0, are roots. Example: IDs 1
			// and 2 with HeadID 0 and OrderID 2 and 1, and ID 3 under 1, come out as 2 (level 0),
			// 1 (level 0), 3 (level 1). Rows in a loop with no root, such as 1 under 2 and 2 under
			// 1, are never reached and are dropped.
			foreach (DataRow r in sort(all.Where(r => !ids.Contains(r["HeadID"].ToString()) || r["HeadID"].ToString() == r["ID"].ToString()), rootAsc)) walk(r, 0);
			return result;
		}

		static decimal Num(object o)
		{
			decimal d;
			// null, DBNull and unparsable text all become 0.
			return decimal.TryParse(IsNull(o), out d) ? d : 0;
		}

		static void AddRow(DataTable result, DataRow r, int level)
		{
			DataRow row = result.NewRow();
			foreach (DataColumn c in r.Table.Columns) row[c.ColumnName] = r[c];
			// A non-null level already in the source row is kept; the computed depth fills only
			// the gaps.
			if (!r.Table.Columns.Contains("level") || r["level"] == DBNull.Value) row["level"] = level;
			result.Rows.Add(row);
		}

		/// <summary>
		/// 夺宝奇兵：取出价唯一且最低的那条记录（column 为价格列，空时为 Price）
		/// </summary>
		public static DataTable OnlyAndMin(DataTable dt, string column)
		{
			if (string.IsNullOrEmpty(column)) column = "Price";
			DataTable result = dt.Clone();
			// Prices are grouped numerically, groups with more than one bidder are dropped, and
			// the lowest remaining price wins: for 1, 1, 2, 3 the row priced 2 is returned. When
			// every price is shared, the result is an empty table.
			DataRow best = dt.Rows.Cast<DataRow>().GroupBy(r => Num(r[column])).Where(g => g.Count() == 1)
				.OrderBy(g => g.Key).Select(g => g.First()).FirstOrDefault();
			if (best != null) result.ImportRow(best);
			return result;
		}

		/// <summary>按 Level 列在 Name 前加树形符号（┉ 与 ┝）</summary>
		public static DataTable ResetDataName(DataTable dt)
		{
			if (dt == null || !dt.Columns.Contains("Name") || !dt.Columns.Contains("Level")) return dt;
			foreach (DataRow row in dt.Rows)
			{
				int level = (int)Num(row["Level"]);
				// Level 1 gets "┝" and level 3 gets "┉┉┝"; level 0 and below stay unprefixed. The
				// rows are changed in place.
				string prefix = level > 0 ? new string('┉', level - 1) + "┝" : "";
				row["Name"] = prefix + row["Name"];
			}
			return dt;
		}

		/// <summary>卡密码解密：Password 列用 MD5(Number) 作密钥解密</summary>
		public static DataTable DeCodeCardPassword(DataTable dt)
		{
			if (dt == null || !dt.Columns.Contains("Password") || !dt.Columns.Contains("Number")) return dt;
			RijndaelCipher cipher = new RijndaelCipher("");
			foreach (DataRow row in dt.Rows)
			{
				// Each row's key is the MD5 of its card number after CheckStr, so the Number
				// column must hold the same value that was used when the password was stored.
				cipher.Key = MD5(CheckStr(row["Number"].ToString()));
				// Password is overwritten in place, so the caller's table and the returned table
				// are the same object.
				row["Password"] = cipher.Decrypt(row["Password"].ToString());
			}
			return dt;
		}

		/// <summary>
		/// 读取管理日志的关键字对照文件（XML，元素 &lt;item key="Add"&gt;添加&lt;/item&gt;，或 value 属性）
		/// </summary>
		public static Hashtable GetAdminLog(string file)
		{
			Hashtable ht = new Hashtable();
			if (!File.Exists(file)) return ht;
			XmlDocument doc = new XmlDocument();
			// With no resolver, the file cannot pull in external entities or DTDs while loading.
			doc.XmlResolver = null;
			doc.Load(file);
			foreach (XmlElement e in doc.SelectNodes("//*[@key]"))
				ht[e.GetAttribute("key")] = e.HasAttribute("value") ? e.GetAttribute("value") : e.InnerText;
			return ht;
		}
		#endregion

		#region 序列化
		/// <summary>订单序列化为文本（放入 Cookie）：XML 压缩后 Base64</summary>
		public static string Serialize(Order order)
		{
			return Pack("O", typeof(Order), order);
		}

		public static string Serialize(List<Cart> carts)
		{
			return Pack("C", typeof(List<Cart>), carts);
		}

		/// <summary>还原 Serialize 的结果（Order 或 List&lt;Cart&gt;），无法还原时返回 null</summary>
		public static object Deserialize(string str)
		{
			try
			{
				// The one-letter tag written by Pack picks the type; any failure, including null
				// input, bad Base64 or XML that does not fit the type, ends in the catch and gives
				// null.
				Type type = str.StartsWith("O") ? typeof(Order) : str.StartsWith("C") ? typeof(List<Cart>) : null;
				if (type == null) return null;
				using (Stream zip = new DeflateStream(new MemoryStream(Convert.FromBase64String(str.Substring(1))), CompressionMode.Decompress))
				using (XmlReader reader = XmlReader.Create(zip, new XmlReaderSettings { XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit }))
					return new XmlSerializer(type).Deserialize(reader);
			}
			catch
			{
				return null;
			}
		}

		static string Pack(string tag, Type type, object o)
		{
			MemoryStream ms = new MemoryStream();
			// The deflate stream has to be disposed before ToArray so its last block is written
			// into ms; ToArray still works after ms is closed.
			using (DeflateStream zip = new DeflateStream(ms, CompressionMode.Compress))
				new XmlSerializer(type).Serialize(zip, o);
			return tag + Convert.ToBase64String(ms.ToArray());
		}
		#endregion

		#region 文件
		/// <summary>目录（含子目录）中全部文件的字节数</summary>
		public static long FolderSize(string path)
		{
			DirectoryInfo di = new DirectoryInfo(path);
			// A directory that does not exist counts as 0 bytes.
			return di.Exists ? di.GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : 0;
		}

		/// <summary>新文件名：时间加随机数，保留扩展名</summary>
		static string NewFileName(string fileName)
		{
			// A 17-digit timestamp to the millisecond, then Genercard.RndNum(4), then the
			// lowercased extension.
			return DateTime.Now.ToString("yyyyMMddHHmmssfff") + Genercard.RndNum(4) + Path.GetExtension(fileName).ToLower();
		}

		/// <summary>保存上传文件到站点下的 dir 目录，返回站点相对路径（如 UploadFile/Attachment/xxx.doc）</summary>
		static string SaveFile(HttpPostedFile file, string dir, string name)
		{
			if (file == null || file.ContentLength == 0) return "";
			// The directory is normalised, so "\UploadFile\Pic" becomes "UploadFile/Pic/", and it
			// is created when missing.
			dir = dir.Replace('\\', '/').TrimStart('/');
			if (dir != "" && !dir.EndsWith("/")) dir += "/";
			Directory.CreateDirectory(Path.Combine(RootPath, dir));
			file.SaveAs(Path.Combine(RootPath, dir + name));
			return dir + name;
		}

		/// <summary>服务器会执行的文件类型（ASP.NET 的处理程序），不能作为附件上传</summary>
		const string RunTypes = "|.aspx|.ashx|.asmx|.soap|.rem|.svc|.xoml|.xamlx|";

		/// <summary>上传附件，返回站点相对路径；没有文件时返回空串，服务器会执行的文件类型返回 "0XERROR"</summary>
		public static string UploadAttachment(FileUpload file, string dir)
		{
			// The extension is wrapped in bars before the lookup so that a partial name like ".as"
			// cannot match ".aspx"; a.ASPX gives "0XERROR".
			if (file.HasFile && RunTypes.Contains("|" + Path.GetExtension(file.FileName).ToLower() + "|")) return "0XERROR";
			return file.HasFile ? SaveFile(file.PostedFile, dir, NewFileName(file.FileName)) : "";
		}

		/// <summary>
		/// 上传图片（取 Filedata 项，没有时取第一个文件）到站点下的 dir 目录，返回站点相对路径。
		/// level 为调用页面相对站点根的层数，这里直接按站点根保存，不再用到
		/// </summary>
		public static string UploadPicture(HttpFileCollection files, string dir, int level)
		{
			// The item named Filedata is preferred, so other files in the same post are ignored
			// when it is present.
			HttpPostedFile file = files["Filedata"] ?? (files.Count > 0 ? files[0] : null);
			return file == null ? "" : SaveFile(file, dir, NewFileName(file.FileName));
		}

		/// <summary>上传模板图片，保持原文件名</summary>
		public static void UploadPictureTpl(FileUpload file, string dir)
		{
			if (file.HasFile) SaveFile(file.PostedFile, dir, Path.GetFileName(file.FileName));
		}

		/// <summary>上传模板图片，替换原图 oldName（为空时同上）</summary>
		public static void UploadPictureTpl(FileUpload file, string dir, string oldName)
		{
			if (!file.HasFile) return;
			// Only the file-name part of oldName is used, so the replacement is always written
			// into dir.
			SaveFile(file.PostedFile, dir, string.IsNullOrEmpty(oldName) ? Path.GetFileName(file.FileName) : Path.GetFileName(oldName));
		}

		/// <summary>
		/// 生成缩略图。路径相对当前页面（可用 MapPath 的路径）；mode：Cut 裁剪到 width*height，
		/// W 指定宽，H 指定高，其它为拉伸到 width*height
		/// </summary>
		public static void MakeThumbnail(string srcPath, string destPath, int width, int height, string mode)
		{
			string src = Context != null ? Context.Server.MapPath(srcPath) : srcPath;
			string dest = Context != null ? Context.Server.MapPath(destPath) : destPath;
			using (System.Drawing.Image img = System.Drawing.Image.FromFile(src))
			{
				int x = 0, y = 0, w = img.Width, h = img.Height;
				switch (mode)
				{
					// W and H keep the aspect ratio: 800x600 with width 200 gives height 150.
					case "W": height = img.Height * width / img.Width; break;
					case "H": width = img.Width * height / img.Height; break;
					case "Cut":
						// Cut takes the centred part of the source that matches the target ratio:
						// 800x600 to 200x200 gives w = 600 and x = 100.
						if ((double)w / h > (double)width / height) { w = img.Height * width / height; x = (img.Width - w) / 2; }
						else { h = img.Width * height / width; y = (img.Height - h) / 2; }
						break;
				}
				// The bitmap is at least 1x1, and the white fill shows through transparent source
				// pixels.
				using (Bitmap bmp = new Bitmap(Math.Max(width, 1), Math.Max(height, 1)))
				{
					using (Graphics g = Graphics.FromImage(bmp))
					{
						g.InterpolationMode = InterpolationMode.HighQualityBicubic;
						g.SmoothingMode = SmoothingMode.HighQuality;
						g.Clear(Color.White);
						g.DrawImage(img, new Rectangle(0, 0, width, height), new Rectangle(x, y, w, h), GraphicsUnit.Pixel);
					}
					// GIF sources are saved as GIF and everything else as JPEG, whatever extension
					// destPath has.
					bmp.Save(dest, img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif) ? System.Drawing.Imaging.ImageFormat.Gif : System.Drawing.Imaging.ImageFormat.Jpeg);
				}
			}
		}

		/// <summary>
		/// 图片地址（带站点虚拟路径）：width*height 大于 0 时取 名称_宽-高 的缩略图，-1 时取 名称_tmp 小图，
		/// 0 时取原图；缩略图不存在时用原图
		/// </summary>
		public static string gettmpimg(string src, int width, int height)
		{
			// Absolute http or https addresses are returned unchanged.
			if (string.IsNullOrEmpty(src) || src.StartsWith("http://") || src.StartsWith("https://")) return src ?? "";
			string path = src.TrimStart('/');
			string vpath = BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath;
			// A leading virtual path is removed before the thumbnail name is built: with "/shop/",
			// /shop/UploadFile/a.jpg becomes UploadFile/a.jpg.
			if (vpath.Length > 1 && path.StartsWith(vpath.TrimStart('/'), StringComparison.OrdinalIgnoreCase))
				path = path.Substring(vpath.Length - 1);
			string ext = Path.GetExtension(path);
			string name = path.Substring(0, path.Length - ext.Length);
			// With width 100 and height 80 this gives UploadFile/a_100-80.jpg. A positive width
			// with height 0 falls through to the original.
			string thumb = width > 0 && height > 0 ? name + "_" + width + "-" + height + ext : width < 0 ? name + "_tmp" + ext : path;
			// The thumbnail is checked on disk under RootPath, and the original path is used when
			// it is absent.
			return vpath + (File.Exists(Path.Combine(RootPath, thumb)) ? thumb : path);
		}
		#endregion
	}
}
