using System;
using System.Data;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Admin
{
	/// <summary>
	/// 编辑页（帮助、帮助分类、链接、公告、搜索关键字、邮件内容、邮件组、邮件组成员）调用的数据库方法。
	/// 各数据库实现（MsSql、Access 的 DataProvider）都有这些公开方法，但 IDataProvider 还没有列出；
	/// 列出后删去本文件即可，页面的写法不变（实例方法优先于扩展方法）。
	/// </summary>
	internal static class DataProviderMembers
	{
		static object Call(IDataProvider db, string name, params object[] args)
		{
			Type[] types = Array.ConvertAll(args, a => a.GetType());
			return db.GetType().GetMethod(name, types).Invoke(db, args);
		}

		public static DataTable GetHelpById(this IDataProvider db, string id) { return (DataTable)Call(db, "GetHelpById", id); }
		public static int InsertHelp(this IDataProvider db, Help info) { return (int)Call(db, "InsertHelp", info); }
		public static int EditHelp(this IDataProvider db, Help info, string id) { return (int)Call(db, "EditHelp", info, id); }
		public static DataTable GetHelpCategoryById(this IDataProvider db, string id) { return (DataTable)Call(db, "GetHelpCategoryById", id); }
		public static int InsertHelpCategory(this IDataProvider db, HelpCategory info) { return (int)Call(db, "InsertHelpCategory", info); }
		public static int EditHelpCategory(this IDataProvider db, HelpCategory info, string id) { return (int)Call(db, "EditHelpCategory", info, id); }
		public static DataTable GetLinkById(this IDataProvider db, string id) { return (DataTable)Call(db, "GetLinkById", id); }
		public static int InsertLink(this IDataProvider db, Link info) { return (int)Call(db, "InsertLink", info); }
		public static int EditLink(this IDataProvider db, Link info, string id) { return (int)Call(db, "EditLink", info, id); }
		public static DataTable GetNoticeById(this IDataProvider db, string id) { return (DataTable)Call(db, "GetNoticeById", id); }
		public static int InsertNotice(this IDataProvider db, NoticeInfo info) { return (int)Call(db, "InsertNotice", info); }
		public static int UpdateNotice(this IDataProvider db, string id, NoticeInfo info) { return (int)Call(db, "UpdateNotice", id, info); }
		public static DataTable GetSearchKeyById(this IDataProvider db, string id) { return (DataTable)Call(db, "GetSearchKeyById", id); }
		public static int InsertSearchKey(this IDataProvider db, SearchKey info) { return (int)Call(db, "InsertSearchKey", info); }
		public static int EditSearchKey(this IDataProvider db, SearchKey info, string id) { return (int)Call(db, "EditSearchKey", info, id); }
		public static int InsertEmailContent(this IDataProvider db, EmailContent info) { return (int)Call(db, "InsertEmailContent", info); }
		public static int EditEmailContent(this IDataProvider db, EmailContent info, string id) { return (int)Call(db, "EditEmailContent", info, id); }
		public static DataTable GetEmailGroupById(this IDataProvider db, string id) { return (DataTable)Call(db, "GetEmailGroupById", id); }
		public static int InsertEmailGroup(this IDataProvider db, EmailGroup info) { return (int)Call(db, "InsertEmailGroup", info); }
		public static int EditEmailGroup(this IDataProvider db, EmailGroup info, string id) { return (int)Call(db, "EditEmailGroup", info, id); }
		public static DataTable GetEmailGroupUser(this IDataProvider db, string groupid) { return (DataTable)Call(db, "GetEmailGroupUser", groupid); }
		public static int InsertEmailGroupUser(this IDataProvider db, string groupid, string username) { return (int)Call(db, "InsertEmailGroupUser", groupid, username); }
		public static int DeleteEmailGroupUser(this IDataProvider db, string groupid) { return (int)Call(db, "DeleteEmailGroupUser", groupid); }
	}
}
