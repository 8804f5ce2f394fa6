using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>The shop as the start command runs it, on a fresh copy of web/ and free ports.</summary>
public sealed class Site : IDisposable
{
	public static readonly string Top = FindTop();
	public readonly string Web, Run, Url;
	public readonly int SqlPort;
	readonly Process proc;

	public Site()
	{
		// capitals in the path: the template engine lower-cases only the part below the site root
		var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BrineRio-" + Guid.NewGuid().ToString("n")[..12])).FullName;
		Web = Path.Combine(dir, "web");
		Run = Path.Combine(dir, "run");
		Sh($"cp -a '{Top}/web' '{Web}'");
		// the login page's debug captcha (0000) answers only on a site compiled for debugging
		Sh($"sed -i 's/compilation debug=\"false\"/compilation debug=\"true\"/' '{Web}/config/WebSite.config'");
		SqlPort = FreePort();
		var psi = new ProcessStartInfo("setsid", new[] { "bash", Path.Combine(Top, "start.sh") }) { RedirectStandardOutput = true };
		psi.Environment["BRINERIO_WEB"] = Web;
		psi.Environment["BRINERIO_RUN"] = Run;
		psi.Environment["BRINERIO_HTTP_PORT"] = FreePort().ToString();
		psi.Environment["BRINERIO_FCGI_PORT"] = FreePort().ToString();
		psi.Environment["BRINERIO_SQL_PORT"] = SqlPort.ToString();
		proc = Process.Start(psi);
		string line;
		while ((line = proc.StandardOutput.ReadLine()) != null && !line.StartsWith("shop: ")) { }
		Assert.NotNull(line);
		Url = line.Substring(6);
		installed = new Lazy<List<string>>(RunInstaller);
	}

	public Browser NewBrowser() => new Browser(Url);

	public const string AdminName = "admin", AdminPass = "admin888";
	public string Database => $"127.0.0.1,{SqlPort}";

	/// <summary>The pages the installer showed, step by step; the site is installed (with example data) once.</summary>
	public IReadOnlyList<string> Installed => installed.Value;
	readonly Lazy<List<string>> installed;

	List<string> RunInstaller()
	{
		var b = NewBrowser();
		var pages = new List<string> { b.Get("install/index.aspx") };
		pages.Add(b.Post("NextStep"));
		pages.Add(b.Post("NextStep_6"));
		pages.Add(b.Post("NextStep_2"));
		pages.Add(b.Post("TestConnect", ("TextBox1", $"127.0.0.1,{FreePort()}")));
		pages.Add(b.Post("TestConnect", ("TextBox1", Database)));
		pages.Add(b.Post("NextStep_3", ("rblInstallData", "2")));
		pages.Add(b.Post("NextStep_4", ("txtAdminName", AdminName), ("txtAdminPass", AdminPass), ("txtAdminEmail", "admin@example.com")));
		pages.Add(b.Post("NextStep_7", ("tbPhone", "13800000000"), ("tbQQ", "10000")));
		return pages;
	}

	/// <summary>A browser signed in to the back office (the login page's debug captcha is 0000 on a debug site).</summary>
	public Browser Admin(string name = AdminName, string pass = AdminPass)
	{
		_ = Installed;
		var b = NewBrowser();
		b.Get("weblogin/Login.aspx?isdebug=1");
		b.Post(null, ("username", name), ("password", pass), ("verifycode", "0000"), ("ImgButton.x", "5"), ("ImgButton.y", "5"));
		return b;
	}

	/// <summary>The scripts a page links through WebResource.axd are served, and together define every function that the
	/// controls' markup calls (SelectListBox_*, ImageBox*, AreaBox_*).</summary>
	public void ControlScripts(string html)
	{
		using var http = new HttpClient { BaseAddress = new Uri(Url) };
		string scripts = string.Concat(Regex.Matches(html, "src=\"(/WebResource\\.axd[^\"]+)\"").Select(m => http.GetStringAsync(WebUtility.HtmlDecode(m.Groups[1].Value)).Result));
		foreach (Match m in Regex.Matches(html, "on\\w+=\"(?:return )?((?:SelectListBox|ImageBox|AreaBox)\\w*)\\("))
			Assert.Contains("function " + m.Groups[1].Value + "(", scripts);
	}

	/// <summary>Runs SQL through the SQL Server stand-in, as the shop does: the first column of each row.</summary>
	public List<string> Sql(string sql)
	{
		using var c = new System.Data.SqlClient.SqlConnection($"Data Source={Database};Initial Catalog=BrineRio;User ID=sa;Password=sa;Encrypt=false;Pooling=false");
		c.Open();
		using var cmd = new System.Data.SqlClient.SqlCommand(sql, c);
		using var r = cmd.ExecuteReader();
		var rows = new List<string>();
		while (r.Read()) rows.Add(r.IsDBNull(0) ? null : Convert.ToString(r.GetValue(0)));
		return rows;
	}

	public void Dispose()
	{
		try { Sh($"kill -TERM -- -{proc.Id}"); proc.WaitForExit(10000); } catch { }
	}

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public static string Sh(string cmd)
	{
		var p = Process.Start(new ProcessStartInfo("bash", new[] { "-c", cmd }) { RedirectStandardOutput = true });
		string o = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return o;
	}

	static string FindTop()
	{
		var d = new DirectoryInfo(AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(d.FullName, "start.sh"))) d = d.Parent;
		return d.FullName;
	}
}

/// <summary>A visitor with cookies: GET a page, then post its form back the way a browser does.</summary>
public sealed class Browser
{
	readonly HttpClient http;
	public string Html { get; private set; }
	public Uri Address { get; private set; }

	public Browser(string url)
	{
		http = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = false }) { BaseAddress = new Uri(url), Timeout = TimeSpan.FromMinutes(3) };
		// a browser's name: ASP.NET then renders the validators' client script, as a visitor sees them
		http.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Safari/537.36");
	}

	public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

	(string name, string fileName, byte[] data)[] files = [];

	/// <summary>Files for the next Post, as a browser's file inputs send them.</summary>
	public Browser Attach(params (string fileInputId, string fileName, byte[] data)[] files) { this.files = files; return this; }

	/// <summary>Posts the page's form in document order: its hidden and filled fields, then the given values (a name given
	/// more than once posts each, as a multiple select does), and the button pressed.</summary>
	public string Post(string button, params (string name, string value)[] values) =>
		PostForm(Forms().FirstOrDefault(f => button != null && f.Contains($"name=\"{Field(button)}\"")) ?? Forms().FirstOrDefault() ?? Html, button, values);

	/// <summary>Posts the form with this id (one a script submits, no button).</summary>
	public string Submit(string formId, params (string name, string value)[] values) =>
		PostForm(Forms().First(f => Regex.IsMatch(f, $"^<form[^>]*id=\"{formId}\"")), null, values);

	/// <summary>Posts just these values to a page, as the storefront's scripts do.</summary>
	public string PostTo(string url, params (string name, string value)[] values) => PostForm($"<form action=\"{url}\"></form>", null, values);

	IEnumerable<string> Forms() => Regex.Matches(Html, "<form.*?</form>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Select(m => m.Value);

	string PostForm(string html, string button, (string name, string value)[] values)
	{
		var form = new List<KeyValuePair<string, string>>();
		const RegexOptions o = RegexOptions.IgnoreCase | RegexOptions.Singleline;
		foreach (Match m in Regex.Matches(html, "<input[^>]*>|<select(.*?)</select>|<textarea([^>]*)>(.*?)</textarea>", o))
		{
			string name = Attr(m.Value, "name"), type = Attr(m.Value, "type")?.ToLower() ?? "text";
			if (name == null) continue;
			if (m.Value.StartsWith("<select", StringComparison.OrdinalIgnoreCase))
			{
				var opts = Regex.Matches(m.Value, "<option[^>]*>", o).Select(x => x.Value).ToList();
				var chosen = opts.Where(x => Regex.IsMatch(x, "\\sselected", o)).ToList();
				foreach (var opt in chosen.Count > 0 ? chosen : opts.Take(Regex.IsMatch(m.Value, "<select[^>]*multiple", o) ? 0 : 1))
					form.Add(new(name, WebUtility.HtmlDecode(Attr(opt, "value") ?? "")));
			}
			else if (m.Value.StartsWith("<textarea", StringComparison.OrdinalIgnoreCase))
				form.Add(new(name, WebUtility.HtmlDecode(Regex.Replace(m.Groups[3].Value, "^\r?\n", ""))));
			else if (type is not ("submit" or "button" or "image" or "file" or "reset")
				&& (type is not ("checkbox" or "radio") || Regex.IsMatch(m.Value, "\\schecked(\\s|=|/|>)", o)))
				form.Add(new(name, WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type is "checkbox" or "radio" ? "on" : ""))));
		}
		foreach (var group in values.GroupBy(v => Field(v.name)))
		{
			int at = form.FindIndex(f => f.Key == group.Key);
			form.RemoveAll(f => f.Key == group.Key);
			form.InsertRange(at < 0 ? form.Count : at, group.Select(v => new KeyValuePair<string, string>(group.Key, v.value)));
		}
		if (button != null) form.Add(new(Field(button), Regex.Match(Html, $"name=\"{Regex.Escape(Field(button))}\"[^>]*value=\"([^\"]*)\"").Groups[1].Value));
		var action = WebUtility.HtmlDecode(Attr(Regex.Match(html, "<form[^>]*>", RegexOptions.IgnoreCase).Value, "action") ?? "");
		HttpContent content = new FormUrlEncodedContent(form);
		if (files.Length > 0)
		{
			var multi = new MultipartFormDataContent();
			foreach (var f in form) multi.Add(new StringContent(f.Value), f.Key);
			foreach (var (name, fileName, data) in files) multi.Add(new ByteArrayContent(data), Field(name), fileName);
			content = multi;
		}
		files = [];
		return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Address, action)) { Content = content });
	}

	/// <summary>The posted name of a control given by its ID (ctl00$X$Name for IDs inside containers).</summary>
	string Field(string id)
	{
		if (id.Contains('$')) return id;
		var m = Regex.Match(Html, $"name=\"([^\"]*\\$)?{Regex.Escape(id)}\"");
		return m.Success ? m.Groups[1].Value + id : id;
	}

	// cookies by name, as one site's browser keeps them (the shop sets Domain and far-off expiry dates)
	readonly Dictionary<string, string> cookies = new();

	/// <summary>Keeps a cookie that another request of this visitor's was given (an image the page loads).</summary>
	public void SetCookie(string name, string value) => cookies[name] = value;

	string Send(HttpRequestMessage req)
	{
		HttpResponseMessage res;
		while (true)
		{
			if (cookies.Count > 0) req.Headers.Add("Cookie", string.Join("; ", cookies.Select(c => c.Key + "=" + c.Value)));
			if (Address != null) req.Headers.Referrer = Address;	// as a browser following the site's links (admin pages want one)
			res = http.Send(req);
			foreach (var c in res.Headers.TryGetValues("Set-Cookie", out var set) ? set : [])
			{
				var pair = c.Split(';')[0].Split('=', 2);
				if (Regex.IsMatch(c, @"expires=[^;]*19\d\d", RegexOptions.IgnoreCase)) cookies.Remove(pair[0]); else cookies[pair[0]] = pair[1];
			}
			if ((int)res.StatusCode is < 300 or > 399 || res.Headers.Location == null) break;
			req = new HttpRequestMessage(HttpMethod.Get, new Uri(req.RequestUri.IsAbsoluteUri ? req.RequestUri : new Uri(http.BaseAddress, req.RequestUri), res.Headers.Location));
		}
		Address = req.RequestUri.IsAbsoluteUri ? req.RequestUri : new Uri(http.BaseAddress, req.RequestUri);
		Html = res.Content.ReadAsStringAsync().Result;
		if ((int)res.StatusCode >= 500)
		{
			var text = Regex.Replace(Regex.Replace(Html, "<style.*?</style>|<script.*?</script>|<[^>]+>", " ", RegexOptions.Singleline), "\\s+", " ");
			throw new HttpRequestException($"{(int)res.StatusCode} {req.RequestUri}: {text[..Math.Min(1500, text.Length)]}");
		}
		return Html;
	}

	static string Attr(string tag, string name)
	{
		var m = Regex.Match(tag, $"\\s{name}\\s*=\\s*(\"([^\"]*)\"|'([^']*)')", RegexOptions.IgnoreCase);
		return m.Success ? m.Groups[2].Success && m.Groups[2].Length > 0 || m.Groups[1].Value.StartsWith("\"") ? m.Groups[2].Value : m.Groups[3].Value : null;
	}
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }
