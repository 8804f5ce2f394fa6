/*
 * Base class for storefront template pages. Its constructor reads the site configuration and stops
 * the request when the install lock file is missing or the client IP is blacklisted. It then
 * decodes the login cookie into `username` and parses the common query parameters. After that it
 * fills the shared header, cart and breadcrumb fields, refreshes the member's score and group, and
 * finally appends the title suffix. Derived pages and templates read these public fields and call
 * the helpers: `getTable` calls a `DatabaseProvider` method named "GetIndex" plus a table name by
 * reflection, and the other helpers format dates and images and build links. Login state is kept
 * in cookies encrypted with the machineKey decryption key.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using System.Reflection;
using BrineRio.Entity;
using System.Xml;

using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Control;


namespace  BrineRio.Web.UI
{

	/// <summary>
	/// TplPage 的摘要说明
	/// </summary>
	/// 
	public abstract class TplPage :  System.Web.UI.Page
	{
		//不缩进：Mono 在多行文本框的换行后按缩进写入制表符，每保存一次内容前就多一个
		protected override HtmlTextWriter CreateHtmlTextWriter(System.IO.TextWriter tw)
		{
			// An empty tab string makes every indent step write nothing, so nested markup is
			// emitted with no leading tab characters at all.
			return new HtmlTextWriter(tw, string.Empty);
		}

		/// <summary>
		/// Assigned first in the constructor; `CheckInstall`, the breadcrumb builder, the URL
		/// helpers and the cache paths all read `VirtualPath` or `TemplatePath` from it, so nothing
		/// can run before it is set.
		/// </summary>
		public BaseConfigInfo BaseConfig=null;   	
		public StringBuilder templateBuilder = new StringBuilder();

		//基本信息
		public string shoptitle="";	
		public string title="";		//自定义 
		public string keywords="";  //自定义 
		public string description="";//自定义
		public string logo="";		
		public string logourl="";		
		public string copyright="";		
		public string icp="";		
		public string getserviceqq="";		
		public string fsitecount="";		
		public string weburl="";		
		public string scorepercent="";	
		public string jscontent="";		
		public string webname="";//每个页面都取到
		public string kft = "";//客服通
		public string kftbutton = "";

		/// <summary>
		/// Set by `LoadUserInfo` to available score (score minus `FrozenScore`); stays empty when
		/// nobody is logged in or no user row is found.
		/// </summary>
		public string userscore = "";	

		/// <summary>
		/// Cart totals, filled only for certain `act` values in `LoadPublicVariable` or by
		/// `LoadProductVariable`; only `totalprice` and `totalnum` are turned from "" into "0", the
		/// others keep whatever the provider returned.
		/// </summary>
		public string totalmarketprice = "";
		public string totalprice = "";
		public string username = "";
		public string guid = "";
		public string totalnum = "";
		public string totaltype = "";
		public string totalweight = "";
		public string totalscore = "";

		public string startprice;
		public string endprice;
		public string floatad = "";
		
		/// <summary>
		/// `pageindex` comes from the "page" parameter; `pagecount` is only recomputed by
		/// `getpagecount`, which needs `pagetotal` to be set by the derived page first.
		/// </summary>
		public int pageindex = 1;  //默认开始页码
		public int pagecount = 1;	//默认总页数
		public int pagetotal = 1;  //总记录条数
		public int pagenum = 20;  //每页记录数

		/// <summary>
		/// Raw keyword from the request; `InitPathStr` escapes its own copy, so this field keeps
		/// the unescaped text.
		/// </summary>
		public string wd = "";  //关键词
		/// <summary>
		/// Taken from the "id" query parameter; 0 when the parameter is absent or not an integer.
		/// </summary>
		public int cid = 0;   //当前分类

		public int count = 0;
		public string ot = "";

		public string sortfield = "";  //当前字段
		public string sortdirect = "";  //当前排序
		public string ids = ""; //当前属性
		public string cids = ""; //当前属性
		/// <summary>
		/// Breadcrumb HTML written by `InitPathStr`; stays empty when no branch matches or the
		/// looked-up record is missing.
		/// </summary>
		public string pathstr = ""; //当前路径


		/// <summary>
		/// URL-encoded current address with the template folder removed; `CheckLogin` passes it to
		/// the login page as the return URL.
		/// </summary>
		public string pagenow = "";
		public string tmppage = "";
		public string pid = "";
		public string vid = "";
		public string r = "";
		public string brandid = "";// 品牌ID
		public string shortname;
		
		/// <summary>
		/// When non-empty, the `CookieLoginID` setter gives the login cookie a 20-year expiry;
		/// otherwise the cookie has no expiry set here.
		/// </summary>
		protected string isAutoLogin = String.Empty;
		/// <summary>
		/// Backing store for the overridden `ID` property; `m_username` backs `UserName`, which is
		/// separate from the public `username` field.
		/// </summary>
		private string m_id = String.Empty;
		private string m_username = String.Empty;
		/// <summary>
		/// Overwritten with `CookieKey` on every encode and decode, so it always holds the current
		/// machineKey value.
		/// </summary>
		private string SelfKey = String.Empty;

		/// <summary>
		/// 获取当前显示的语言种类
		/// </summary>
		public string CurrentLanguageType
		{
			// Uses the language chosen for the current request and falls back to the configured
			// default when that comes back null or empty.
			get
			{
				string curlang = Common.Language.GetCurrentLanguageType(string.Empty);
				if (string.IsNullOrEmpty(curlang))
				{
					curlang = LanguageConfigHelper.DefaultLanguage;
				}
				return curlang;
			}
		}

		/// <summary>
		/// 当前货币汇率
		/// </summary>
		public decimal currencyrate
		{
			get
			{
				return Currency.CurrentRate;
			}
		}

		/// <summary>
		/// 按当前汇率换算金额
		/// </summary>
		public string CalcCurrency(string money)
		{
			// Parses the amount and multiplies it by the current rate, formatting it to two
			// decimals; e.g. "12.5" at rate 6.8 gives "85.00". Any unparsable input, including
			// null, yields "0.00".
			decimal amount;
			if (decimal.TryParse(money, out amount))
			{
				return (amount * Currency.CurrentRate).ToString("F2");
			}
			else
			{
				return "0.00";
			}
		}




		public TplPage()
		{

			// Steps run in a fixed order: config, install check, IP block, login name, parameters,
			// site variables, breadcrumb, return URL, score, group. Later steps read fields set by
			// earlier ones.
			BaseConfig = BaseConfigInfoProvider.GetRealBaseConfig();

			//检查是否有安装文件

			CheckInstall();



			//检查IP黑名单
			DataTable dt = DatabaseProvider.GetInstance().CheckIsBlackIP(utils.GetTrueIp());
			if (dt.Rows.Count != 0)
			{
				HttpContext.Current.Response.Write(dt.Rows[0]["content"].ToString());
				HttpContext.Current.Response.End();
				return;
			}

	
		
			// Must come before `LoadPublicVariable` and `updateUserGroup`, which use `username`
			// for cart totals and group updates; it is "" for visitors.
			username  = LoginID;
			

			//保证基本参数的正确
			
			try{pageindex = HttpContext.Current.Request.QueryString["page"] == null ? 1:Int32.Parse(HttpContext.Current.Request.QueryString["page"]);}catch{pageindex = 1 ;}
			// Both assignments share one `try`, so a bad "id" value also resets `cids` to "0" even
			// when the cookie is present.
			try{cid = HttpContext.Current.Request.QueryString["id"] == null ? 0:Int32.Parse(HttpContext.Current.Request.QueryString["id"]);cids = HttpContext.Current.Request.Cookies["cids"] == null ? "0":HttpContext.Current.Request.Cookies["cids"].Value;}catch{cid=0;cids="0";}

			
			wd = utils.BrineRioRequest("wd");
			pid = utils.BrineRioRequest("pid","0","0");
			vid = utils.BrineRioRequest("vid","0","0");
			r = utils.BrineRioRequest("r","0","a-z");
			ids = utils.BrineRioRequest("ids","0","0");

			startprice = utils.BrineRioRequest("startprice","0","0");
			endprice = utils.BrineRioRequest("endprice","0","0");
			shortname = utils.BrineRioRequest("brandtype","0","");
			brandid = utils.BrineRioRequest("brandid");
			
			// 获取当前页面存储信息 标题,关键词等等
			LoadPublicVariable(HttpContext.Current.Request.Path.ToString());
			//获取当前页面信息,先简单实现
			string inputpage =  Regex.Match(HttpContext.Current.Request.Path.ToLower(),@".*?/([^./]*).aspx(.*)").Groups[1].ToString()+".aspx";
	
			/*****
			商品：product.aspx
			商品分类：category.aspx
			品牌：brand.aspx
			分类商品列表：list.aspx 
			品牌商品列表: branddetail.aspx
			优惠卷列表：coupon.aspx
			团购商品列表： groupbuylist.aspx
			两类：help.aspx / helplist.aspx
			两类: article.aspx / articlelist.aspx
			**/

			InitPathStr(cid.ToString(),wd,inputpage);

			// For example, ".../temp/default/list.aspx?id=3" becomes ".../list.aspx?id=3", which
			// is then URL-encoded so it can be passed as a single query value.
			pagenow = System.Web.HttpUtility.UrlEncode(HttpContext.Current.Request.Url.ToString().Replace("temp/"+BaseConfig.TemplatePath+"/",""));

			// Both calls do nothing unless `IsLogin()` is true; group changes are written in the
			// same request in which the score is read.
			LoadUserInfo();

			updateUserGroup();

			shoptitle+=" - Powered by BrineRio";	////控制所有页面标题后面都是这个
			
		}
	
	   private void CheckInstall()
		{
			// Presence of `install/install.lock` under the virtual root marks a finished install;
			// without it the visitor is redirected to the setup warning page and the response
			// ends.
			string strInstall = HttpContext.Current.Server.MapPath(BaseConfig.VirtualPath + "install/install.lock");
			if (!File.Exists(strInstall))
			{
				HttpContext.Current.Response.Redirect("../../install/warning/warning_setup.aspx");
				HttpContext.Current.Response.End();
			}
			return;
		}


		/// <summary>
		/// Reads the whole response body as UTF-8; any failure, from connecting through reading,
		/// returns "" instead of throwing.
		/// </summary>
		private string GetWebResponse(string url)
		{
			string result;
			

			StreamReader sr = null;
			StreamWriter sw = null;
			Encoding encoding = Encoding.GetEncoding("utf-8");


			WebRequest wReq = null;
			WebResponse wResp = null;

			wReq = WebRequest.Create(url);

			try
			{
				wResp = wReq.GetResponse();
				sr = new StreamReader(wResp.GetResponseStream(),encoding);
				result = sr.ReadToEnd();

			}catch (Exception) 				// 发生异常
			{
				result = "";
			}
			return result;
		}
		//XOR算法，从string中取出一位，与key中的一位进行异或运算
		//string中位置为index
		private int EncodeChar(int asc, int index, string key)
		{
			int PKLen = key.Length;
			string tmp = key.Substring(index % PKLen, 1);
			int p = char.Parse(tmp);
			return asc ^ p; //异或在C#里就是^号 
		}

		/// <summary>
		/// Seeded from the current tick count cast to int; `Next(1111, 9999)` returns a value from
		/// 1111 to 9998 because the upper bound is exclusive.
		/// </summary>
		private string GetRandomStr()
		{
			Random rd = new Random((int)DateTime.Now.Ticks);
			return rd.Next(1111, 9999).ToString();
		}

		//加载用户信息
		private void LoadUserInfo()
		{
			//默认有登录状态时
			if (IsLogin())
			{
				// Available score is score minus frozen score, e.g. 500 and 120 give "380";
				// non-numeric column values make `Convert.ToInt32` throw.
				DataTable dt = DatabaseProvider.GetInstance().GetIndexuserinfo(LoginID);

				if (dt.Rows.Count > 0)
				{
					int tscore = Convert.ToInt32(dt.Rows[0]["score"].ToString()) - Convert.ToInt32(dt.Rows[0]["FrozenScore"].ToString());
					userscore = tscore.ToString();
				}
			}
		}

		//更新用户当前分组
		private void updateUserGroup()
		{
			//默认有登录状态时
			if (IsLogin())
			{
				//查询用户的分组，并且分组的接受积分大于0
				//检查用户组是否是自动的
				string UserID;
				// Reads the member's current `GroupID` by name; `Rows[0]` is indexed directly, so
				// a name with no matching user row throws here.
				DataTable dtID = DbHelper.ExecuteDataTable("SELECT TOP 1 GroupID FROM Web_User WHERE Name = '"+utils.CheckStr(username)+"'");

				DataTable dt =  DatabaseProvider.GetInstance().GetUserGroupById(dtID.Rows[0][0].ToString());

				if (dt.Rows.Count > 0)
				{
					// A `MinScore` of "-1" leaves the member's group untouched; any other value
					// lets the member's order total decide the group.
					if (dt.Rows[0]["MinScore"].ToString() != "-1")
					{
						//如果不是，可以能升级（会员关系是合格的，但并不代表可以升级，还需按编码排序查询可以升级的用户组）
						//先检查看用户订单是否满足分组条件
						//空计算一下就自动升级了
						string strTotal =  DatabaseProvider.GetInstance().GetOrderTotalByUserName(username);	

						// A member with no orders gets a total of "0", so the lookup below still
						// runs and can pick the lowest group.
						if (strTotal == null || strTotal == "")
						{
							strTotal = "0";
						}

						// The first returned row's `ID` becomes the new group; despite its name,
						// `UserID` holds a group ID.
						DataTable dt2 = DatabaseProvider.GetInstance().GetUserGroupName(strTotal);

						if (dt2.Rows.Count > 0)
						{
							UserID = dt2.Rows[0]["ID"].ToString();

							if (username != null)
								DatabaseProvider.GetInstance().UpdateUserGroup(username,UserID);
						}
					}
				}
				else
				{
					//如果发生错误(0分会员不存在时，或数据错误)，就调整到默认会员0分
					try
					{
						// Reached when the current group row is not found; the member is moved to
						// the default group, and any failure in that lookup or update is ignored.
						DatabaseProvider.GetInstance().UpdateUserGroup(username, DatabaseProvider.GetInstance().GetDefaultUserGroup().Rows[0][0].ToString());
						
					}
					catch
					{
						//用户又弄了个最低的分组		
					}
				}
			}


		}

		

		//就是把URL做为一个字符串调出来
		public string geturl(string queryname)
		{
			// Returns the current URL ending in "queryname=" so a template can append a value. For
			// "?id=3&page=2" with "page", "&page=2" is removed, giving "?id=3&page=". For
			// "?page=2&id=3", "?page=2&" becomes "?", giving "?id=3&page=". A lone "?page=2"
			// becomes "?page=".
			string thispageurl = HttpContext.Current.Request.Url.ToString();

			if (thispageurl.ToLower().IndexOf(queryname + "=") == -1)
			{
				if (thispageurl.IndexOf("?") == -1)
				{
					thispageurl = thispageurl + "?" + queryname + "=";
				}
				else
				{
					thispageurl = thispageurl + "&" + queryname + "=";
				}
			}
			else
			{
				if (thispageurl.IndexOf("?" + queryname + "=") == -1)
				{
					thispageurl = Regex.Replace(thispageurl, "\\&" + queryname + "\\=[^\\&]*", "") + "&" + queryname + "=";
				}
				else
				{
					if (thispageurl.IndexOf("&") != -1)
						thispageurl = Regex.Replace(thispageurl, "\\?" + queryname + "\\=[^\\&]*&", "?") + "&" + queryname + "=";
					else
						thispageurl = Regex.Replace(thispageurl, "\\?" + queryname + "\\=[^\\&]*", "") + "?" + queryname + "=";
				}
			}
			// The whole URL is lower-cased before the template folder is stripped, so the returned
			// link is always lower case.
			thispageurl = thispageurl.ToLower().Replace("temp/"+ BaseConfig.TemplatePath.ToLower() + "/", "");
			string originalwd = Regex.Match(thispageurl, "wd\\=([^\\&]*)",RegexOptions.IgnoreCase).Groups[1].ToString();

			// Decoding and then re-encoding the keyword makes an already-encoded "wd" value come
			// out encoded once rather than twice.
			thispageurl = Regex.Replace(thispageurl, "wd\\=([^\\&]*)", "wd=" + HttpContext.Current.Server.UrlEncode(System.Web.HttpContext.Current.Server.UrlDecode(originalwd)) + "");
			return thispageurl;
		}

		private string GetHtmlPageInfo(string url)
		{
			string htmlurl = string.Empty;

			// Appends the current category id as an extra "&id=" parameter, so the input URL must
			// already contain a "?".
			htmlurl = url + "&id=" + cid;

			return htmlurl;
		}


		public void verifyVersion()
		{
		}

		//取得当前搜索页的总页数		
		public void getpagecount()
		{
			// Page count is a ceiling division: 45 records at 20 per page gives 45 % 20 = 5, so 2
			// + 1 = 3 pages, while 40 records gives 2. A "num" of 0 throws
			// `DivideByZeroException`, and non-numeric text throws from `Int32.Parse`.
			pagenum = Int32.Parse(utils.BrineRioRequest("num","0","20"));
			if ((pagetotal % pagenum) != 0)
			{
				pagecount = pagetotal / pagenum + 1;
			}
			else
			{
				pagecount = pagetotal / pagenum;
			}
		}

		public void getpagecount(int count)
		{
			// Same ceiling division with a page size supplied by the caller; `pagenum` is
			// overwritten with it, so later code sees this size.
			pagenum = count;
			if ((pagetotal % pagenum) != 0)
			{
				pagecount = pagetotal / pagenum + 1;
			}
			else
			{
				pagecount = pagetotal / pagenum;
			}
		}

		//自动生成面包屑导航
		public void InitPathStr(string id,string key,string url) //cid  wd inputpage
		{
			// Pages are told apart by substring search on the page name, so branch order decides
			// the match; "articlelist.aspx" and "helplist.aspx" are tested before the plain
			// "list.aspx" branch.
			string ptitle = (HttpContext.Current.Request.QueryString["ptitle"] == null) ? "" : System.Web.HttpContext.Current.Request.QueryString["ptitle"];

			//添加页面路径,针对单一字段添加标题用,参考products.aspx的路径
			DataTable dtable;
			string title;
			int PageCategoryID;
			// Single quotes in `key` are doubled; the list branch URL-encodes this doubled form in
			// its links.
			key = key.Replace("'", "''");

			//页面效果  首页 > 类别 > 标题
			if (url.ToLower().IndexOf("product.aspx") != -1 || url.ToLower().IndexOf("productreview.aspx") != -1 || url.ToLower().IndexOf("productask.aspx") != -1)
			{
				//最后的title
				dtable = DatabaseProvider.GetInstance().GetIndexproductdetail(id,"name");
				// An unknown product id returns early and leaves `pathstr` empty; otherwise the
				// category rows are appended in the order the provider returns them.
				if (dtable.Rows.Count == 0)
				{
					return;
				}
				title = dtable.Rows[0]["name"].ToString();
				//从类别表反向取类别,组合 所有类别数据表
				dtable = DatabaseProvider.GetInstance().GetIndexproducttitle(id);
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> ";
				for (PageCategoryID = 0; PageCategoryID < dtable.Rows.Count; PageCategoryID++)
				{
					pathstr = pathstr + " &gt; <a href=\"" + BaseConfig.VirtualPath + "list.aspx?id=" + dtable.Rows[PageCategoryID]["id"].ToString() + "\">" + dtable.Rows[PageCategoryID]["name"].ToString() + "</a>";
				}

				pathstr = pathstr + " &gt; " + title ;

			}
			else if (url.ToLower().IndexOf("articlelist.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "articleindex.aspx\">文章首页</a>";

				//所有类别数据表
				dtable = DatabaseProvider.GetInstance().GetIndexarticlelisttitle(id);
				for (PageCategoryID = 0; PageCategoryID < dtable.Rows.Count; PageCategoryID++)
				{
					pathstr = pathstr + " &gt; <a href=\"" + BaseConfig.VirtualPath + "articlelist.aspx?id=" + dtable.Rows[PageCategoryID]["id"].ToString() + "\">" + dtable.Rows[PageCategoryID]["name"].ToString() + "</a>";
				}


			}
			else if (url.ToLower().IndexOf("helplist.aspx") != -1 )
			{
				dtable = DatabaseProvider.GetInstance().GetIndexhelpcategorydetail(id,"name");
				if (dtable.Rows.Count != 0)
				{
					title = dtable.Rows[0][0].ToString();

					pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "helpindex.aspx\">帮助中心</a>";

					pathstr = pathstr + " &gt; " + title + "</a>";
				}

			}
			else if (url.ToLower().IndexOf("category.aspx") != -1 )
			{
				dtable = DatabaseProvider.GetInstance().GetIndexcategorydetail(id,"name");
				if (dtable.Rows.Count != 0)
				{
					title = dtable.Rows[0][0].ToString();

					pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "mallindex.aspx\">购物首页</a>";

					pathstr = pathstr + " &gt; " + title + "</a>";
				}
			}
			else if (url.ToLower().IndexOf("list.aspx") != -1 )
			{
				//key查询显示所有类，当没有关键词时，才显示所有类别
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a>";

				// Without a keyword the category links are plain ids; with one, each link carries
				// the keyword so the search stays applied while moving between categories.
				if (key == "")
				{
					pathstr = pathstr + " > <a href=\"" + BaseConfig.VirtualPath + "list.aspx\">所有类别</a>";
				}
				else
				{
					pathstr = pathstr + " > <a href=\"" + BaseConfig.VirtualPath + "list.aspx?wd=" + System.Web.HttpUtility.UrlEncode(key) + "\">所有类别</a>";
				}
				//所有类别数据表
				dtable = DatabaseProvider.GetInstance().GetIndexlisttitle(id);
				for (PageCategoryID = 0; PageCategoryID < dtable.Rows.Count; PageCategoryID++)
				{
					if (key == "")
					{
						pathstr = pathstr + " &gt; <a href=\"" + BaseConfig.VirtualPath + "list.aspx?id=" + dtable.Rows[PageCategoryID]["id"].ToString() + "\">" + dtable.Rows[PageCategoryID]["name"].ToString() + "</a>";
					}
					else
					{
						pathstr = pathstr + " &gt; <a href=\"" + BaseConfig.VirtualPath + "list.aspx?id=" + dtable.Rows[PageCategoryID]["id"].ToString() + "&wd=" + System.Web.HttpUtility.UrlEncode(key) + "\">" + dtable.Rows[PageCategoryID]["name"].ToString() + "</a>";
					}

				}

				// The "ptitle" parameter is HTML-encoded and appended directly after the last
				// link, with no separator added.
				pathstr += System.Web.HttpUtility.HtmlEncode(ptitle);	//添加同级属性

			}
			else if (url.ToLower().IndexOf("guideindex.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 商品导购";
			}
			else if (url.ToLower().IndexOf("guide.aspx") != -1 )
			{
				dtable = DatabaseProvider.GetInstance().GetIndexguidedetail(id,"name");
				if (dtable.Rows.Count != 0)
				{
					title = dtable.Rows[0][0].ToString();

					pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "guideindex.aspx\">商品导购</a> > " + title + "";

				}
			}
			else if (url.ToLower().IndexOf("activityindex.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "activityindex.aspx\">商品活动</a>";
			}
			else if (url.ToLower().IndexOf("act.aspx") != -1 )
			{
				dtable = DatabaseProvider.GetInstance().GetIndexactdetail(id,"name");
				if (dtable.Rows.Count != 0)
				{
					title = dtable.Rows[0][0].ToString();
					pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "activityindex.aspx\">商品活动</a> > " + title + "";

				}
			}
			else if (url.ToLower().IndexOf("brand.aspx") != -1 )
			{
				dtable = DatabaseProvider.GetInstance().GetIndexbranddetail(id,"name");
				if (dtable.Rows.Count != 0)
				{
					title = dtable.Rows[0][0].ToString();

					pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "brandindex.aspx\">品牌首页</a> > " + title + "";

				}
			}
			else if (url.ToLower().IndexOf("content.aspx") != -1 )
			{
				// On content pages a non-empty `wd` field replaces the id for the lookup; this
				// reads the field, not the quote-escaped `key` parameter.
				if (wd != "")
				{
					id = wd;
				}


				dtable = DatabaseProvider.GetInstance().GetIndexinfodetail(id,"title");
				if (dtable.Rows.Count != 0)
				{
					title = dtable.Rows[0][0].ToString();
					pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > " + title ;

				}
			}
			else if (url.ToLower().IndexOf("brandindex.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 品牌首页";
			}
			else if (url.ToLower().IndexOf("couponindex.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 优惠卷";
			}
			else if (url.ToLower().IndexOf("scoreindex.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 兑换专区";
			}
			else if (url.ToLower().IndexOf("groupbuyindex.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 团购首页";
			}
			else if (url.ToLower().IndexOf("message.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 我要留言";
			}
			else if (url.ToLower().IndexOf("shippingadvice.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 发货通知";
			}
			else if (url.ToLower().IndexOf("mallindex.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 购物首页";
			}
			else if (url.ToLower().IndexOf("activityindex.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 活动首页";
			}
			else if (url.ToLower().IndexOf("articleindex.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 文章首页";
			}
			else if (url.ToLower().IndexOf("helpindex.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 帮助中心";
			}
			else if (url.ToLower().IndexOf("noticelist.aspx") != -1 )
			{
				pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > 公告列表";
			}
			else if (url.ToLower().IndexOf("article.aspx") != -1 )
			{
				dtable = DatabaseProvider.GetInstance().GetIndexarticledetail(id,"title");
				if (dtable.Rows.Count != 0)
				{
					title = dtable.Rows[0][0].ToString();

					dtable = DatabaseProvider.GetInstance().GetIndexarticletitle(id);
					pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "articleindex.aspx\">文章首页</a>";
					for (PageCategoryID = 0; PageCategoryID < dtable.Rows.Count; PageCategoryID++)
					{
						pathstr = pathstr + " &gt; <a href=\"" + BaseConfig.VirtualPath + "articlelist.aspx?id=" + dtable.Rows[PageCategoryID]["id"].ToString() + "\">" + dtable.Rows[PageCategoryID]["name"].ToString() + "</a>";
					}
					pathstr = pathstr + " &gt; " + title + "";
				}


			}
				//公告
			else if (url.ToLower().IndexOf("notice.aspx") != -1 )
			{
				dtable = DatabaseProvider.GetInstance().GetIndexnoticedetail(id,"title");

				if (dtable.Rows.Count != 0)
				{
					title = dtable.Rows[0][0].ToString();
					pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "noticelist.aspx\">公告列表</a>";
					pathstr = pathstr + " &gt; " + title + "";
				}
			}
				//团购
			else if (url.ToLower().IndexOf("groupbuy.aspx") != -1 )
			{
				dtable = DatabaseProvider.GetInstance().GetIndexgroupbuydetail(id,"name");
				if (dtable.Rows.Count != 0)
				{
					title = dtable.Rows[0][0].ToString();
				
					pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "groupbuyindex.aspx\">团购首页</a>";

					pathstr = pathstr + " &gt; " + title;

				}
			}
			else if (url.ToLower().IndexOf("snatch.aspx") != -1)
			{
				dtable = DatabaseProvider.GetInstance().GetIndexsnatchdetail(id, "name");
				if (dtable.Rows.Count != 0)
				{
					title = dtable.Rows[0][0].ToString();

					pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "snatchindex.aspx\">夺宝奇兵</a>";

					pathstr = pathstr + " &gt; " + title;

				}
			}
			else if (url.ToLower().IndexOf("help.aspx") != -1 )
			{
				dtable = DatabaseProvider.GetInstance().GetIndexhelpdetail(id,"categoryid,title");
				if (dtable.Rows.Count != 0)
				{
					string categoryid = dtable.Rows[0][0].ToString();
					string helptitle = dtable.Rows[0][1].ToString();

					// The help category row is indexed directly, so a help item whose category no
					// longer exists throws here.
					title = DatabaseProvider.GetInstance().GetIndexhelpcategorydetail(categoryid,"name").Rows[0][0].ToString();

					pathstr = "<a href=\"" + BaseConfig.VirtualPath + "index.aspx\">首页</a> > <a href=\"" + BaseConfig.VirtualPath + "helpindex.aspx\">帮助中心</a>";

					pathstr = pathstr + " &gt; <a href='" + BaseConfig.VirtualPath + "helplist.aspx?id=" + categoryid + "'>" + title + "</a> &gt; " + helptitle;

				}
			}
		}

		/// <summary>
		/// A count of 0 returns the text unchanged; longer text is cut and gets "..", e.g. "abcdef"
		/// with 3 gives "abc..". A negative count makes `Substring` throw.
		/// </summary>
		public static string left(string str, int count)
		{
			if (count == 0)
			{
				return str;
			}

			//效方这里多一个.
			if (str.Length > count)
			{
				str = str.Substring(0, count) + "..";
			}

			return str;

		}

		public static string LeftNoHTML(string str, int count)
		{
			 // Tags are removed with a simple `<...>` pattern before truncation, so the count
			 // applies to the visible text only.
			 str = TplPage.left(Regex.Replace(str, "<[^>]*>", string.Empty),count);
			 return str;
		}

		public static string GetOnlineLinkCode(string toolType, string toolNumber)
		{
			string Html = string.Empty;
			// Maps a tool code ("qq", "msn", "ww", "skype", "myt") to its chat link; an unknown
			// code returns "".
			switch (toolType)
			{
				case ("qq"):
					Html = "tencent://message/?uin=" + toolNumber + "&Site=&Menu=yes";
					break;

				case ("msn"):
					Html = "msnim:chat?contact=" + toolNumber + "";
					break;
				case ("ww"):
					Html = "http://amos1.taobao.com/msg.ww?v=2&uid=" + toolNumber + "&s=1";
					break;
				case ("skype"):
					Html = "callto://" + toolNumber + "";
					break;
				case ("myt"):
					Html = "http://scs1.sh1.china.alibaba.com/msg.atc?v=1&amp;uid=" + toolNumber + "";
					break;
			}

			return Html;
		}

		public static string GetOnlineCode(string toolType, string toolNumber)
		{
			string Html = string.Empty;
			string LinkCode = GetOnlineLinkCode(toolType, toolNumber);
			string ImageCode = GetOnlineImageCode(toolType, toolNumber);
			// Wraps the status image in a link that opens in a new window; an unknown tool code
			// yields an anchor whose `href` and `src` are both empty.
			Html = "<a href='" + LinkCode + "' target='_blank'><img src='" + ImageCode + "' border='0'></a>";
			return Html;

		}

		public static string GetOnlineImageCode(string toolType, string toolNumber)
		{
			string Html = string.Empty;
			switch (toolType)
			{
				case ("qq"):
					Html = "http://wpa.qq.com/pa?p=1:" + toolNumber + ":1";
					break;
				case ("msn"):
					Html = "Images/QQ/style5on.gif";
					break;
				case ("ww"):
					Html = "http://amos1.taobao.com/online.ww?v=2&uid=" + toolNumber + "&s=1";
					break;
				case ("skype"):
					Html = "http://goodies.skype.com/graphics/skypeme_btn_small_green.gif";
					break;
				case ("myt"):
					Html = "http://scs1.sh1.china.alibaba.com/online.atc?v=1&amp;uid=" + toolNumber + "&s=102";
					break;
			}

			return Html;
		}

		public static string ConvertDate(string date)
		{
		   // Parsed with the current culture; text that cannot be parsed throws `FormatException`.
		   return DateTime.Parse(date).ToShortDateString();
		}

		public static string GetTypeImg(string strType)
		{
			string imgHtml=string.Empty;
			// Expects at least four comma-separated flags in the order new, recommended,
			// favourite, hot; "1,0,0,1" yields two icons, and fewer than four parts throws
			// `IndexOutOfRangeException`.
			string[] arrType = strType.Split(',');
			string IsNew= arrType[0];
			string IsCommend= arrType[1];
			string IsFavorate= arrType[2];
			string IsHot= arrType[3];
			if(IsNew =="1")
			{
				imgHtml +="<img src='images/icon/newicon.gif'> ";
			}
			if(IsCommend=="1")
			{
				imgHtml +="<img src='images/icon/commendicon.gif'> ";
			}
			if(IsFavorate=="1")
			{
				imgHtml +="<img src='images/icon/favoricon.gif'> ";
			}
			if(IsHot=="1")
			{
				imgHtml +="<img src='images/icon/hoticon.gif'> ";

			}
			return imgHtml;
		}
		public static string ConvertDate(string date, string format)
		{
			DateTime dateobject = DateTime.Parse(date);
			string temp = string.Empty;

			// "0" or an empty format falls back to the culture's short date.
			if (format == "0" || format == "")
			{
				 temp = dateobject.ToShortDateString();

				return temp;
			}

			// Two-character tokens are replaced before their one-character forms so "MM" is not
			// consumed by "M". For month 3, day 7, hour 8 and minute 5, the format "MM/DD hh:mm"
			// gives "03/07 08:05", and "YY02" gives the last two digits of the year.
			temp = format.Replace("YY02", dateobject.Year.ToString().Substring(2, 2));
			temp = temp.Replace("YY04", dateobject.Year.ToString());
			temp = temp.Replace("MM", AddZERO(dateobject.Month.ToString()));
			temp = temp.Replace("DD", AddZERO(dateobject.Day.ToString()));
			temp = temp.Replace("M", dateobject.Month.ToString());
			temp = temp.Replace("D", dateobject.Day.ToString());

			temp = temp.Replace("hh", AddZERO(dateobject.Hour.ToString()));
			temp = temp.Replace("mm", AddZERO(dateobject.Minute.ToString()));
			temp = temp.Replace("ss", AddZERO(dateobject.Second.ToString()));

			return temp;
		}

		public static string AddZERO(string str)
		{
			// Pads a single character to two: "7" becomes "07", while "12" and "" are returned
			// unchanged.
			if (str.Length == 1)
				str = "0" + str;
			return str;
		}

		//旧的img处理方法
		public static string gettmpimg(string img, int width, int height)
		{
			string defaultimgurl = string.Empty;

			defaultimgurl = "../../UploadFile/default.jpg";

			// Any image path containing "http", in any case, is treated as external; its file is
			// never checked, and the size suffix is inserted before the last extension, e.g.
			// ".../p.jpg" with 300 and 200 gives ".../p_300-200.jpg".
			if (img.ToLower().IndexOf("http") != -1)//是外网
			{
				//返回默认图片
				if (img.Trim() == "" || img.IndexOf(".") == -1)
				{
					return img;
				}

				//处理图片接在后面 _300-200
				string[] temppath1 = img.Split('.');

				string tempimgstr = string.Empty;

				if (width == 0 && height == 0)
				{
					tempimgstr = img;
				}
				else
				{
					tempimgstr = img.Replace("." + temppath1[temppath1.Length - 1], "") + "_" + width + "-" + height + "." + temppath1[temppath1.Length - 1];
				}

				//不管处理图片是否存在直接返回
				return tempimgstr;

			}
			else
			{
				//返回默认图片
				if (img.Trim() == "" || img.IndexOf(".") == -1)
				{
					return defaultimgurl;
				}
			}

			//处理图片接在后面 _300-200
			string[] temppath = img.Split('.');

			string newimgstr = string.Empty;

			if (width == 0 && height == 0)
			{
				newimgstr = img;
			}
			else
			{
				// Local paths use the text before the first dot and the segment after it, so
				// "UploadFile/p.jpg" with 300 and 200 becomes "UploadFile/p_300-200.jpg".
				newimgstr = temppath[0] + "_" + width + "-" + height + "." + temppath[1];
			}

			//检查是否存在当前图片，不然返回原图实时缩略
			if (System.IO.File.Exists(System.Web.HttpContext.Current.Server.MapPath("../../" + newimgstr)))
			{
				return "../../" + newimgstr;
			}
			else if (System.IO.File.Exists(System.Web.HttpContext.Current.Server.MapPath("../../" + img)))
			{
				return "../../" + img;
			}

			//返回默认图片
			return defaultimgurl;
		}
		

		//以下为文件缓存部分
		//一条语句
		public DataTable getTable(string tablename)
		{
			CacheManager cachemanager = CacheFactory.GetCacheManager();
			DataTable dtable = null;

			string cacheKey = string.Empty;

			Type[] types;
			// For the cart table the provider method receives two string arguments, the visitor
			// cookie and the login name, split back out of "guid,username". Every other table name
			// calls a method with no arguments.
			if (tablename.ToLower() == "usercart")
			{
				cacheKey = HttpContext.Current.Request.Cookies["guid"] == null ? "" : HttpContext.Current.Request.Cookies["guid"].Value;

				cacheKey = cacheKey + "," + username;
			}

			object[] pars = (tablename.ToLower() == "usercart") ? cacheKey.Split(',') : null;

			try
			{
				Type[] types1 = new Type[2];
				types1[0] = typeof(string);
				types1[1] = typeof(string);
				types = types1;
				//通过DatabaseProvider实例，访问数据对象
				object obj = DatabaseProvider.GetInstance();
				Type mytype = obj.GetType();
				// Resolves the `DatabaseProvider` method named "GetIndex" plus the table name; a
				// missing or overloaded name, a bad argument count or a failing query all land in
				// the catch and return an empty table.
				MethodInfo myMethod = mytype.GetMethod("GetIndex" + tablename);

				dtable = (DataTable)myMethod.Invoke(obj, pars);

				// This overload only writes the result to the cache under "tablename_key"; it does
				// not read from the cache.
				cachemanager.Add(tablename + "_" + cacheKey, dtable);
				return dtable;
			}
			catch
			{
				return new DataTable();
			}

		}


		//上面重载函数，可以指定IS_CACHE用还是不用ConfigHelper取得.
		public DataTable getTable(string tablename, string query)
		{
			CacheManager cachemanager = CacheFactory.GetCacheManager();
			DataTable dtable = null;

			///操作顺序:
			/// 一.querystring-位置固定
			/// 二.customqueytr firstid,count 不需要缓存
			///======

			if (query.Length > 7)
			{
				// A query ending in "NOCACHE", in any case, is split on commas after that suffix
				// is removed, e.g. "5,10NOCACHE" gives arguments "5" and "10". This path has no
				// `try`, so errors propagate. A query that is exactly "NOCACHE" is not long enough
				// and falls through.
				if (query.Substring(query.Length - 7, 7).ToUpper() == "NOCACHE")
				{
					string querystr1 = query.Substring(0, query.Length - 7);

					object[] pars1 =  querystr1.Split(',');
					//通过DatabaseProvider实例，访问数据对象
					object obj1 = DatabaseProvider.GetInstance();
					Type mytype1 = obj1.GetType();
					MethodInfo myMethod1 = mytype1.GetMethod("GetIndex" + tablename);

					dtable = (DataTable)myMethod1.Invoke(obj1, pars1);

					return dtable;
				}
			}

			string datacachepath = string.Empty;
			string datacachepath1 = string.Empty;
			string datacachepathfile = string.Empty;

			datacachepath = System.Web.HttpContext.Current.Server.MapPath(BaseConfig.VirtualPath + "template/datacache/");

			//每个模板的缓存目录不同

			datacachepath1 = System.Web.HttpContext.Current.Server.MapPath(BaseConfig.VirtualPath + "template/datacache/") + BaseConfig.TemplatePath + "/";

			//每个缓存文件不同

			datacachepathfile = datacachepath1 + BrineRio.Common.utils.MD5(tablename + "_" + query) + ".xml";

			try
			{
				// Folder creation failures, such as missing write permission, are ignored so the
				// query itself can still run.
				if (!Directory.Exists(datacachepath))
				{
					Directory.CreateDirectory(datacachepath);
				}

				if (!Directory.Exists(datacachepath1))
				{
					Directory.CreateDirectory(datacachepath1);
				}
			}
			catch
			{
			}


			bool usecache = false;
			string querystr = query;
			object[] pars = querystr.Split(',');

			try
			{
				//通过DatabaseProvider实例，访问数据对象
				object obj = DatabaseProvider.GetInstance();
				Type mytype = obj.GetType();
				MethodInfo myMethod = mytype.GetMethod("GetIndex" + tablename);

				// On any failure `dtable` stays null, so unlike the one-argument overload, callers
				// of this overload can receive null.
				dtable = (DataTable)myMethod.Invoke(obj, pars);
			}
			catch (Exception)
			{
			}

			return dtable;

		}



		//获取指定字段表数据
		public  DataTable getTable(string tablename, int query)
		{
			CacheManager cachemanager = CacheFactory.GetCacheManager();
			DataTable dtable = null;
			// The integer is passed as the only string argument; there is no `try` here, so a
			// missing method or a failing query throws to the caller.
			object[] pars = new object[] { query.ToString() };
			//通过DatabaseProvider实例，访问数据对象
			object obj = DatabaseProvider.GetInstance();
			Type mytype = obj.GetType();
			MethodInfo myMethod = mytype.GetMethod("GetIndex" + tablename);

			dtable = (DataTable)myMethod.Invoke(obj, pars);
			cachemanager.Add(tablename+"_" + query, dtable);
			return dtable;
		}



		private void LoadPublicVariable(string pagename)
		{
			//读取站点基本信息
			BaseConfig BaseConfigInfo = DatabaseProvider.GetInstance().ReadBaseConfig();

			// A closed site redirects every template page to `close.aspx` and ends the response
			// before any other variables are loaded.
			if (BaseConfigInfo.IsClose.Value == "1")
			{
				HttpContext.Current.Response.Redirect(BaseConfig.VirtualPath + "close.aspx");
				HttpContext.Current.Response.End();
			}
			else
			{
				kft = GetKft();
				kftbutton = GetKftButton();

				// The logo setting is stored relative to the site root, so the virtual path is
				// prefixed here.
				logo = BaseConfig.VirtualPath + BaseConfigInfo.Logo;
				logourl = BaseConfigInfo.LogoUrl;
				shoptitle = BaseConfigInfo.WebTitle;
				keywords = BaseConfigInfo.SiteKeywords;
				description = BaseConfigInfo.SiteDescption;
				copyright = BaseConfigInfo.SiteCopyRight;

				icp = BaseConfigInfo.ICPCard_Number;
				jscontent = BaseConfigInfo.JsContent;
				webname = BaseConfigInfo.WebName;//每个页面都取到

				guid = HttpContext.Current.Request.Cookies["guid"] == null ? "" : System.Web.HttpContext.Current.Request.Cookies["guid"].Value;

				if (string.IsNullOrEmpty(guid))
				{
					string thispageurl = string.Empty;
					const string pattern = @"http://(?<domain>[^\/]*)";
					thispageurl = HttpContext.Current.Request.Url.ToString();
					Regex regEx1 = new Regex(pattern, RegexOptions.IgnoreCase);
					Match m = regEx1.Match(thispageurl);
					string domain = m.Groups["domain"].Value;

					guid = Guid.NewGuid().ToString();

					if (!(thispageurl.ToLower().IndexOf("http://localhost") != -1 || thispageurl.ToLower().IndexOf("http://127.0.0.1") != -1))
					{
						HttpContext.Current.Response.Cookies["guid"].Domain = domain.ToLower().Replace("www.", "");
					}

					HttpContext.Current.Response.Cookies["guid"].Value = guid;
					HttpContext.Current.Response.Cookies["guid"].Expires = DateTime.Now.AddYears(20);
				}

				// The identifier is passed through `utils.CheckStr` before it is used in the cart
				// queries below.
				guid = utils.CheckStr(guid);

				string act = utils.BrineRioRequest("act");

				// Cart totals are loaded only for these cart actions, which keeps the extra
				// queries off ordinary page views.
				if (act == "buyAjax" || act == "modify" || act == "present" || act == "fastbuy")
				{
					totalmarketprice = DatabaseProvider.GetInstance().GetCartTotalMarketPrice(guid, username);
					totalprice = DatabaseProvider.GetInstance().GetCartTotalPrice(guid, username);
					totalprice = (totalprice == "") ? "0" : totalprice;
					totalnum = DatabaseProvider.GetInstance().GetCartTotalNum(guid, username);
					totalnum = (totalnum == "") ? "0" : totalnum;
					totalscore = DatabaseProvider.GetInstance().GetCartTotalScore(guid, username);
					totaltype = DatabaseProvider.GetInstance().GetCartTotalType(guid, username);
					totalweight = DatabaseProvider.GetInstance().GetCartTotalWeight(guid, username);
				}

				scorepercent = BaseConfigInfo.ScoreToPricePrecent;
				// A non-numeric "num" value makes `Int32.Parse` throw, and nothing in this method
				// catches it.
				pagenum = Int32.Parse(utils.BrineRioRequest("num","0","20"));
				
			}

		}

		/// <summary>
		/// Loads the same cart totals without checking `act`; it relies on `guid` and `username`
		/// having been set by the constructor.
		/// </summary>
		protected void LoadProductVariable()
		{
			
				totalmarketprice = DatabaseProvider.GetInstance().GetCartTotalMarketPrice(guid, username);
				totalprice = DatabaseProvider.GetInstance().GetCartTotalPrice(guid, username);
				totalprice = (totalprice == "") ? "0" : totalprice;
				totalnum = DatabaseProvider.GetInstance().GetCartTotalNum(guid, username);
				totalnum = (totalnum == "") ? "0" : totalnum;
				totalscore = DatabaseProvider.GetInstance().GetCartTotalScore(guid, username);
				totaltype = DatabaseProvider.GetInstance().GetCartTotalType(guid, username);
				totalweight = DatabaseProvider.GetInstance().GetCartTotalWeight(guid, username);
			

		}

		/// <summary>
		///  kft.cinfig  key$style$enabled
		/// </summary>
		/// <returns></returns>
		private string GetKft()
		{

			// The kft.config file is read on every call and split on "$". The script is returned
			// only when the third part is "1"; a missing file or fewer than three parts throws.
			string path = Server.MapPath(BaseConfig.VirtualPath + "kft.config");
			string strRead;
			strRead = File.ReadAllText(path, System.Text.Encoding.UTF8);

			string[] splited = strRead.Split('$');

			string strreturn;
			strreturn = "<script>document.write(\"<scr\"+\"ipt language='javascript' src='http://kf.web08.net/kf.php?arg=" + splited[0] + "&style=" + splited[1] + "&keyword=\" + escape(document.referrer) + \"'></scr\"+\"ipt>\");</script>";

			if (splited[2] != "1")
			{
				strreturn = "";
			}


			return strreturn;
		}



		/// <summary>
		///  kft.cinfig  key$style$enabled
		/// </summary>
		/// <returns></returns>
		private string GetKftButton()
		{
			string thispageurl = string.Empty;
			const string pattern = @"http://(?<domain>[^\/]*)";

			//这个标签是从其它页copy过来的.
			string _v5shopflag = utils.BrineRioRequest("v5shopflag");

			thispageurl = HttpContext.Current.Request.Url.ToString();
			Regex regEx1 = new Regex(pattern, RegexOptions.IgnoreCase);
			Match m = regEx1.Match(thispageurl);
			string domain = m.Groups["domain"].Value;



			string path = Server.MapPath(BaseConfig.VirtualPath + "kft.config");
			string strRead;
			strRead = File.ReadAllText(path, System.Text.Encoding.UTF8);

			string[] splited = strRead.Split('$');

			//小的nr.

			string btnContent = "<script>";
			// Builds script that writes a clickable image into the page; the escaped quotes have
			// to survive both the C# string and the JavaScript string literal.
			btnContent += "var w_url=\"<a style='cursor:pointer' " + "onclick=\\\"window.open('http://kf.web08.net/company.php?arg=" + splited[0] + "&style=" + splited[1]
				+ "','_blank','height=473,width=703,fullscreen=3,top=200,left=200,status=yes,toolbar=no,m " + "enubar=no,resizable=no,scrollbars=no,location=no,titlebar=no,fullscreen=no');\\\">"
				 + "<img src=\\\"http://kf.web08.net/kfimg.php?arg=" + splited[0] + "&style=" + splited[1] + "&on_img=http://" + domain + "" + BaseConfig.VirtualPath + "images/kft/online.gif" + "&off_img=http://" + domain + "" + BaseConfig.VirtualPath + "images/kft/offline.gif\\\" border=\\\"0\\\">";

			btnContent += "</a>\";";
			btnContent += "document.write(w_url);";
			btnContent += "</script>";

			// The third config part must be "1", the same enable flag `GetKft` uses; otherwise no
			// button markup is emitted.
			if (splited[2] != "1")
			{
				btnContent = "";
			}


			return btnContent;
		}

		//前台调用,各种logo函数.

		public string shoplogo(string query)
		{
			string[] strs = query.Split(',');
			int width = 0;
			int height = 0;

			// Only a "width,height" pair is parsed; any other number of parts leaves both at 0,
			// and non-numeric parts make `Int32.Parse` throw.
			if (strs.Length == 2)
			{
				width = Int32.Parse(strs[0]);
				height = Int32.Parse(strs[1]);
			}
			return GetLogo(weburl + logo, width, height);
		}

		public string shoplogo(int width, int height)
		{
			return GetLogo(weburl + logo, width, height);
		}


		public string GetLogo(string url, int width, int height)
		{
			string strReturn = string.Empty;

			// Wraps the given image URL in a link to the site's `index.aspx`.
			strReturn = "<a href='" + weburl + BaseConfig.VirtualPath + "index.aspx'><img src='" + url + "' border='0'></a>";
			return strReturn;
		}

		public string LeftPart(string str)
		{
			string[] splited = str.Split('$');

			// Text before the first "$"; the whole string when there is none.
			return splited[0];
		}

		public string RightPart(string str)
		{
			string[] splited = str.Split('$');

			// Text between the first and second "$"; input without a "$" throws
			// `IndexOutOfRangeException`.
			return splited[1];
		}


		/// <summary>
		/// 打开新窗口
		/// </summary>
		/// <param name="IsBlank">是否打开窗口，1为是，0为否</param>
		public string OpenMode(int IsBlank)
		{
			if (IsBlank == 1)
			{
				return " target='_blank'";
			}
			else
			{
				return "";
			}
		}
		 


		/// <summary>
		/// 检查登录
		/// 目标需要跳回源地址
		/// </summary>
		public void CheckLogin()
		{
			if (!IsLogin())
			{
				// `pagenow` is already URL-encoded, so it can be appended as the "url" value as it
				// is; the response ends after the redirect.
				HttpContext.Current.Response.Redirect(BaseConfig.VirtualPath + "login.aspx?url=" + pagenow);
				HttpContext.Current.Response.End();
			}
			else
			{

			}

		}

		/// <summary>
		/// 检查登录
		/// </summary>
		/// <returns></returns>
		public bool IsLogin()
		{
			// Logged in means the login cookie is present and its decrypted value has a non-empty
			// name before the first "|".
			if (CookieLoginID.Equals("") )
			{
				return false;
			}
			else
			{
				return LoginID != "";
			}
		}
		

		public void Login(string LoginID)
		{
		   // Both cookies store the encrypted text "id|current time"; set `isAutoLogin` before
		   // calling, because the main cookie's lifetime depends on it, while the temp cookie
		   // always lasts 20 years.
		   CookieLoginID = EncodeCookie(LoginID + "|" + DateTime.Now.ToString());

			CookieLoginIDTemp = EncodeCookie(LoginID + "|" + DateTime.Now.ToString());	//1.0.6.6增加修改用户名之后 存储COOKIE USERNAME
		}

		
		/// <summary>
		/// 登录 Cookie 的密钥：本站 machineKey 的 decryptionKey（start.sh 首次启动时随机生成，不在代码里）
		/// </summary>
		public static string CookieKey
		{
			// Read from configuration on every access, so the encrypt and decrypt calls always use
			// the current machineKey section.
			get { return ((System.Web.Configuration.MachineKeySection)System.Web.Configuration.WebConfigurationManager.GetSection("system.web/machineKey")).DecryptionKey; }
		}

		private string DecodeCookie(string str)
		{
			SelfKey = CookieKey;
			return EncrpytFactory.CreateInstance(SelfKey).Decrypt(str);
		}

		private string EncodeCookie(string LoginID)
		{
			SelfKey = CookieKey;
			return EncrpytFactory.CreateInstance(SelfKey).Encrypt(LoginID);
		}

	
		public string CookieLoginID
		{
			get
			{
				// Returns the raw encrypted cookie text, or "" when the cookie is absent.
				return HttpContext.Current.Request.Cookies["BrineRioUser"] == null ? "" : HttpContext.Current.Request.Cookies["BrineRioUser"].Value;
			}
			set
			{
				string thispageurl = string.Empty;
				const string pattern = @"http://(?<domain>[^\/]*)";
				thispageurl = HttpContext.Current.Request.Url.ToString();
				Regex regEx1 = new Regex(pattern, RegexOptions.IgnoreCase);
				Match m = regEx1.Match(thispageurl);
				string domain = m.Groups["domain"].Value;
				HttpContext.Current.Response.Cookies["BrineRioUser"].Value = value;
				if (!(thispageurl.ToLower().IndexOf("http://localhost") != -1 || thispageurl.ToLower().IndexOf("http://127.0.0.1") != -1))
				{
					HttpContext.Current.Response.Cookies["BrineRioUser"].Domain = domain.Replace("www.", "");
				}

				if (isAutoLogin.Length > 0) HttpContext.Current.Response.Cookies["BrineRioUser"].Expires = DateTime.Now.AddYears(20);

			}
		}


		public string CookieLoginIDTemp
		{
			get
			{
				string CookieValue = HttpContext.Current.Request.Cookies["BrineRioUserTemp"] == null ? "" : HttpContext.Current.Request.Cookies["BrineRioUserTemp"].Value;

				if (CookieValue == "")
				{
					return "";
				}

				// Returns the name part before "|" of the decrypted temp cookie, or "" when the
				// cookie is absent.
				string[] splited = DecodeCookie(CookieValue).Split('|');


				return splited[0];
			}
			set
			{
				string thispageurl = string.Empty;
				const string pattern = @"http://(?<domain>[^\/]*)";
				thispageurl = HttpContext.Current.Request.Url.ToString();
				Regex regEx1 = new Regex(pattern, RegexOptions.IgnoreCase);
				Match m = regEx1.Match(thispageurl);
				string domain = m.Groups["domain"].Value;

				HttpContext.Current.Response.Cookies["BrineRioUserTemp"].Value = value;

				if (!(thispageurl.ToLower().IndexOf("http://localhost") != -1 || thispageurl.ToLower().IndexOf("http://127.0.0.1") != -1))
				{
					HttpContext.Current.Response.Cookies["BrineRioUserTemp"].Domain = domain.Replace("www.", "");
				}

				HttpContext.Current.Response.Cookies["BrineRioUserTemp"].Expires = DateTime.Now.AddYears(20);
			}
		}


		public string UserScore
		{
			get
			{
				if (!IsLogin())
				{
					return "0";
				}
				else
				{
					// Reads the score fresh from the database on each access, unlike the
					// `userscore` field, which is loaded once with frozen points subtracted.
					return DatabaseProvider.GetInstance().GetIndexuserscore(LoginID).ToString();
				}

			}

		}


		public string UserName
		{
			get
			{
				return m_username;
			}
			set
			{
				m_username = value;
			}
		}

		/// <summary>
		/// Setting the page's `ID` only stores the value in `m_id`.
		/// </summary>
		public override string ID
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id = value;
			}
		}


		public string LoginID
		{
			get
			{
				if (CookieLoginID.Equals(""))
				{
					return "";
				}
				else
				{
					// Decrypts the cookie on each read and returns the text before the first "|",
					// e.g. "user1|<time>" gives "user1".
					string[] splited = DecodeCookie(CookieLoginID).Split('|');

					return splited[0];
				}
			}
		}

		/// <summary>
		/// 订单是否属于当前会员
		/// </summary>
		protected bool IsOwnOrder(DataTable dt)
		{
			// Null or empty tables give false; otherwise the first row's `UserName` must equal the
			// login name, ignoring case.
			return dt != null && dt.Rows.Count > 0
				&& string.Equals(Convert.ToString(dt.Rows[0]["UserName"]), this.LoginID, StringComparison.OrdinalIgnoreCase);
		}

		public string LastActDate
		{
			get
			{
				// Returns the time part written by `Login`, i.e. the text after the first "|" of
				// the decrypted cookie.
				string[] splited = DecodeCookie(CookieLoginID).Split('|');
				return splited[1];
			}
		}


		#region Member MultiLang 2010-04-14
		/// <summary>
		/// 会员中心翻译 根据选择语言
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public string transJsContent(string content)
		{
			// Translation happens only when multi-language mode is "1"; otherwise the content is
			// returned unchanged.
			if (BaseConfigInfoProvider.GetRealBaseConfig().MultiLang == "1")//判断是不否启用多语言
			{
				string strPage = string.Empty;//页面

				Regex r = new Regex("/(\\w+.aspx)");
				Match m = r.Match(Request.Url.AbsoluteUri);

				if (m.Success) //取出页面的文件名
				{
					strPage = m.Groups[1].Value;
				}

				//根据Cookies或者浏览器判断Current选择的语言类型
				//然后选择XML文件

				string strCurrent = "en";
				string strResoureFile = string.Empty;

				strCurrent = Common.Language.GetCurrentLanguageType(string.Empty);

				if (strCurrent == string.Empty)
				{
					strCurrent = LanguageConfigHelper.DefaultLanguage;
				}

				if (strCurrent.Length > 0)
				{
					// Only "en" and "cn" have a resource file; any other language leaves the path
					// empty, the existence check fails and an exception is thrown.
					if (strCurrent.ToLower() == "en")
						strResoureFile = "../config/Lang/MembertransferEn.xml";
					else if (strCurrent.ToLower() == "cn")
						strResoureFile = "../config/Lang/MembertransferCn.xml";

					if (!(System.IO.File.Exists(Server.MapPath(strResoureFile))))
						throw new Exception("XML File Not Exist");
					else
					{
						XmlDocument xmlReource = new XmlDocument();
						// A null resolver stops the loader from fetching any external resources
						// referenced by the XML file.
						xmlReource.XmlResolver = null;
						xmlReource.Load(Server.MapPath(strResoureFile));

						// Looks up the entry for this page by file name; the first child whose
						// "key" attribute equals the content supplies the replacement, and content
						// with no match comes back unchanged.
						XmlNode xmlPageNode = xmlReource.SelectSingleNode("//page[@name='" + strPage + "']");
						if (xmlPageNode != null)
						{
							//如果当前传入的字符串在字典中存在进行替换

							foreach (XmlNode xn in xmlPageNode.ChildNodes)
							{

								if (content == xn.Attributes["key"].Value)
								{
									content = xn.Attributes["value"].Value;
									break;
								}
							}
						}
					}
				}
			}

			return content;

		}

		#endregion

	}
}
