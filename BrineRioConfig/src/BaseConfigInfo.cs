using System;
using System.Xml.Serialization;

namespace BrineRio.Config
{
	/// <summary>
	/// 站点根目录 BrineRio.Config 文件（根节点 BaseConfigInfo）的内容
	/// </summary>
	[Serializable]
	[XmlRoot("BaseConfigInfo")]
	public class BaseConfigInfo
	{
		/// <summary>站点虚拟路径，以 / 结尾</summary>
		public string VirtualPath { get; set; } = "/";
		/// <summary>数据库类型：MsSql 或 Access</summary>
		public string Dbtype { get; set; } = "MsSql";
		/// <summary>后台目录名</summary>
		public string Language { get; set; } = "weblogin";
		/// <summary>页面模式：aspx / html</summary>
		public string ViewMode { get; set; } = "aspx";
		/// <summary>缓存时间</summary>
		public string CacheTime { get; set; } = "0";
		/// <summary>当前模板目录</summary>
		public string TemplatePath { get; set; } = "default";
		/// <summary>是否启用多语言：1 启用</summary>
		public string MultiLang { get; set; } = "0";
		/// <summary>默认语言（LangType），没有选择语言时使用</summary>
		public string DefaultLanguage { get; set; } = "cn";
	}
}
