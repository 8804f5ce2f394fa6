/*
 * Compiles an HTML template page into an ASP.NET page whose OnInit builds its output in
 * templateBuilder. CreateTpl inlines {web_name} labels, runs the optional tag converter, and then
 * ToAspx splits the text at <#..#> markers. Tag turns those markers into C# block code, Text
 * separates quoted literals from the {expression} code that Expression finds, and Code rewrites
 * the expression syntax. Paths are mapped through HttpContext.Current, so a live request is
 * needed.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace BrineRio.Template
{
	///	<summary>
	///	模板生成类：把 TplPath/TplName/page/name.html 生成为 AspxPath/TplName/name.aspx。
	///	标签先经 ConvertTemplateFactory 转换，转换后的引擎标记再变成往 templateBuilder 里追加内容的代码：
	///	<#loop 数组,参数 条数#>..<#/loop#>、<#if 条件#>..<#else#>..<#/if#>、<#for 循环#>..<#/for#>、
	///	<#cs#>代码<#/cs#>、{表达式}（表达式里 {..} 取值、数组[字段] 取当前行、||"文字"|| 是字符串）、[$syspath]
	/// </summary>
	public class XTemplate
	{
		public string TplPath { get; set; }		//模板根目录，如 ../template
		public string TplName { get; set; }		//当前模板目录名
		public string AspxPath { get; set; }	//生成目录，如 ../temp
		public string HtmlPath { get; set; }
		public string WebUrl { get; set; }		//站点虚拟路径，[$syspath] 换成它
		public int CacheTime { get; set; }
		public string ViewMode { get; set; }

		/// <summary>
		/// 生成一个页面；模板文件不存在时什么也不做
		/// </summary>
		public void CreateTpl(string name)
		{
			HttpServerUtility server = HttpContext.Current.Server;
			string source = server.MapPath(TplPath + "/" + TplName + "/page/" + name + ".html");
			if (!File.Exists(source))
			{
				return;
			}
			// Labels are inlined before conversion, so tags inside them are converted the same way
			// as the page's own tags.
			string content = Include(File.ReadAllText(source, Encoding.UTF8), 1);
			IConvertTemplate convert = ConvertTemplateFactory.GetInstance();
			if (convert != null)
			{
				content = convert.ConvertTag(content, TplName, TplPath);
			}
			string folder = server.MapPath(AspxPath + "/" + TplName);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, name + ".aspx"), ToAspx(PageClass(name), content, false), Encoding.UTF8);
			//有 名称_module 类的页面再生成静态发布页 名称_module.aspx（店面以 名称.aspx?adminact=module 请求它）
			Type module = Type.GetType("BrineRio.Web." + name + "_module, BrineRio.Web", false, true);
			// Found case-insensitively; the module page inherits this class and loops over its
			// publishing rows.
			if (module != null)
			{
				File.WriteAllText(Path.Combine(folder, name + "_module.aspx"), ToAspx(module.FullName, content, true), Encoding.UTF8);
			}
		}

		//页面里的 {web_名称} 引入 label/名称.html，最多嵌套三层；文件不存在时原样保留
		private string Include(string content, int depth)
		{
			// The page is depth 1, its labels depth 2, theirs 3 and theirs 4. A depth-4 label is
			// inlined with its own {web_..} tags left as text, which also stops a label that
			// includes itself.
			if (depth > 3)
			{
				return content;
			}
			return Regex.Replace(content, @"\{web_([^\{\:\}]*)\}", delegate(Match m)
			{
				string file = HttpContext.Current.Server.MapPath(TplPath + "/" + TplName + "/label/" + m.Groups[1].Value + ".html");
				return File.Exists(file) ? Include(File.ReadAllText(file, Encoding.UTF8), depth + 1) : m.Value;
			});
		}

		//页面类：BrineRio.Web 里同名的类，没有时用 TplPage
		private static string PageClass(string name)
		{
			// For example, cartstep3_bank looks up staticpage; the lookup ignores case.
			Type type = Type.GetType("BrineRio.Web." + (name.StartsWith("cartstep3_") ? "staticpage" : name) + ", BrineRio.Web", false, true);	//银行汇款/在线支付/货到付款结果页用通用的 staticpage
			// A type with the same name that is not a Page also falls back to TplPage.
			return type != null && typeof(System.Web.UI.Page).IsAssignableFrom(type) ? type.FullName : "BrineRio.Web.UI.TplPage";
		}

		//module 为真时：对 HtmlDt 里每条待发布记录 BindData 后生成一次，CreateHtml 写成静态页
		private string ToAspx(string pageClass, string content, bool module)
		{
			StringBuilder code = new StringBuilder();
			int pos = 0;
			// <#cs#> is tried first so that its code is not split as markers; Singleline lets
			// blocks span several lines.
			foreach (Match m in Regex.Matches(content, @"<#cs#>(.*?)<#/cs#>|<#(.*?)#>", RegexOptions.Singleline))
			{
				Text(code, content.Substring(pos, m.Index - pos));
				code.Append(m.Groups[1].Success ? Code(m.Groups[1].Value) + "\r\n" : Tag(m.Groups[2].Value.Trim(), m.Value));
				pos = m.Index + m.Length;
			}
			Text(code, content.Substring(pos));

			// The generated code uses members that the base class must supply: templateBuilder and
			// getTable, and in module mode also HtmlDt, BindData, ChangeUrl, CreateHtml, pagename
			// and pagetype, which the *_module classes declare. Each row gets a fresh
			// templateBuilder.
			return "<%@ Page Language=\"C#\" Inherits=\"" + pageClass + "\" %>\r\n"
				+ "<%@ Import Namespace=\"System.Data\" %>\r\n"
				+ "<script runat=\"server\">\r\n"
				+ "protected override void OnInit(EventArgs e)\r\n{\r\n"
				+ "base.OnInit(e);\r\n"
				+ (module ? "foreach (DataRow html_row in HtmlDt.Rows)\r\n{\r\nstring html_id = html_row[\"DataID\"].ToString(), html_page = html_row[\"PageID\"].ToString();\r\n"
					+ "templateBuilder = new System.Text.StringBuilder();\r\nBindData(html_id, html_page);\r\n" + code
					+ "CreateHtml(ChangeUrl(templateBuilder.ToString(), html_id), pagename, html_id, pagetype, html_row[\"id\"].ToString(), html_page);\r\n}\r\n"
					: code + "Response.Write(" + (string.Compare(ViewMode, "rewrite", true) == 0 ? "BrineRio.Template.XTemplate.Rewrite(templateBuilder.ToString())" : "templateBuilder.ToString()") + ");\r\n")
				+ "}\r\n</script>\r\n";
		}

		//伪静态模式：连接 名称.aspx?id=N 换成静态模式的地址去掉 html/，如 product/product-1.html，主机再把它映射回 product.aspx?id=1；
		//其后的其它参数（&sort=..）改用 ? 接上
		public static string Rewrite(string html)
		{
			string id = HttpContext.Current.Request.QueryString["id"] ?? "0";
			// For example, html/product/product-1.html&amp;sort=2 becomes
			// product/product-1.html?sort=2; an address with no & after it gets no ?.
			return Regex.Replace(BrineRio.Common.utils.ChangeUrl(html, id, @"\w+"), @"\bhtml/(\w+/\w+-\d+(?:_page-\d+)?\.html)(&(?:amp;)?)?", delegate(Match m)
			{
				return m.Groups[1].Value + (m.Groups[2].Success ? "?" : "");
			});
		}

		//引擎标记；<#loop 数组 条数#> 不带参数时用 getTable(数组)（购物车 usercart 就这样取）
		private string Tag(string tag, string source)
		{
			// For example, "loop news,hot 5" gives the array news, the parameter hot and the count
			// 5, and a count written as ["+x+"] is unwrapped to x. Rows bind to news_member and
			// the counter is news__loop__id. A count of 0 or less means no limit, and a null table
			// loops zero times.
			Match m = Regex.Match(tag, @"^loop\s+(\w+)(?:,(.*?))?\s+(\S+)$", RegexOptions.Singleline);
			if (m.Success)
			{
				string array = m.Groups[1].Value;
				string count = Regex.Replace(m.Groups[3].Value, @"^\[""\+(.*)\+""\]$", "$1");
				return "{int " + array + "__loop__id = 0;\r\n"
					+ "foreach (DataRow " + array + "_member in (" + (m.Groups[2].Success ? "getTable(\"" + array + "\", \"" + m.Groups[2].Value + "\")" : "getTable(\"" + array + "\")") + " ?? new DataTable()).Rows)\r\n{\r\n"
					+ array + "__loop__id++;\r\n"
					+ "if ((" + count + ") > 0 && " + array + "__loop__id > (" + count + ")) break;\r\n";
			}
			if (tag == "/loop") return "}}\r\n";
			if (tag == "else") return "} else {\r\n";
			if (tag == "/if" || tag == "/for") return "}\r\n";
			m = Regex.Match(tag, @"^(if|for)\b(.*)$", RegexOptions.Singleline);
			if (m.Success) return m.Groups[1].Value + " (" + Code(m.Groups[2].Value) + ") {\r\n";
			// Markers that are not recognised, such as "iffy" (which \b keeps from matching if),
			// are written to the output as literal text.
			return Append(Quote(source));
		}

		//HTML 文本：找出其中的 {表达式}，其余原样输出
		private void Text(StringBuilder code, string text)
		{
			StringBuilder literal = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				int end = text[i] == '{' ? Expression(text, i) : -1;
				if (end == -1)
				{
					literal.Append(text[i]);
					continue;
				}
				code.Append(Append(Quote(literal.ToString().Replace("[$syspath]", WebUrl))));
				literal.Length = 0;
				string expr = Code(text.Substring(i + 1, end - i - 1));
				// Braces nested in an expression become parentheses, innermost first: {a+{b}}
				// yields a+(b).
				while (Regex.IsMatch(expr, @"\{[^\{\}]*\}"))
				{
					expr = Regex.Replace(expr, @"\{([^\{\}]*)\}", "($1)");
				}
				code.Append(Append(expr));
				i = end;
			}
			code.Append(Append(Quote(literal.ToString().Replace("[$syspath]", WebUrl))));
		}

		//从 start 处的 { 起，是表达式时返回配对的 } 的位置，否则 -1。
		//表达式由字母数字 _ . , ( ) [ ] + - * / % 、字符串和嵌套的 {..} 组成；CSS、脚本里的 {..} 不符合
		private static int Expression(string text, int start)
		{
			int i = start + 1;
			// The expression must start with a letter, _ or (, and must not start with web_, so "{
			// color" and a leftover "{web_x}" stay as text.
			if (i >= text.Length || !(char.IsLetter(text[i]) || text[i] == '_' || text[i] == '(') || string.Compare(text, i, "web_", 0, 4) == 0)
			{
				return -1;
			}
			for (; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '}')
				{
					return i;
				}
				if (c == '{')
				{
					i = Expression(text, i);
				}
				else if (c == '"')
				{
					i = text.IndexOf('"', i + 1);
				}
				else if (string.Compare(text, i, "||\"", 0, 3) == 0)
				{
					// Lands on the final | of "||, so the loop resumes just after it.
					i = text.IndexOf("\"||", i + 3);
					i = i == -1 ? -1 : i + 2;
				}
				else if (!(char.IsLetterOrDigit(c) || "_.,()[]+-*/%$".IndexOf(c) != -1))
				{
					return -1;
				}
				if (i == -1)
				{
					return -1;
				}
			}
			return -1;
		}

		//表达式、条件和代码：数组[字段] 是循环当前行的字段，||"文字"|| 是字符串
		private string Code(string expr)
		{
			expr = Regex.Replace(expr, @"\|\|("".*?"")\|\|", "$1", RegexOptions.Singleline);
			expr = expr.Replace("[$syspath]", Quote(WebUrl));
			// For example, news[title] becomes news_member["title"].ToString(), which is the row
			// variable that Tag generates for <#loop news ..#>.
			return Regex.Replace(expr, @"\b([A-Za-z_]\w*)\[([A-Za-z_]\w*)\]", "$1_member[\"$2\"].ToString()");
		}

		private static string Append(string value)
		{
			return value == "\"\"" ? "" : "templateBuilder.Append(" + value + ");\r\n";
		}

		//C# 字符串；</script 拆开，免得结束服务器脚本块
		private static string Quote(string text)
		{
			text = (text ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
			return "\"" + Regex.Replace(text, "</(script)", "<\\u002F$1", RegexOptions.IgnoreCase) + "\"";
		}
	}
}
