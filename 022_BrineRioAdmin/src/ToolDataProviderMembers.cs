using System;
using System.Data;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Admin
{
	/// <summary>
	/// 编辑页（站内消息、在线客服、IP黑名单、投票、电话记录）调用的数据库方法。
	/// 各数据库实现（MsSql、Access 的 DataProvider）都有这些公开方法，但 IDataProvider 还没有列出；
	/// 列出后删去本文件即可，页面的写法不变（实例方法优先于扩展方法）。
	/// </summary>
	internal static class ToolDataProviderMembers
	{
		static object Call(IDataProvider db, string name, params object[] args)
		{
			Type[] types = Array.ConvertAll(args, a => a.GetType());
			return db.GetType().GetMethod(name, types).Invoke(db, args);
		}

		public static DataTable GetUserMsgById(this IDataProvider db, string id) { return (DataTable)Call(db, "GetUserMsgById", id); }
		public static DataTable GetOnlineToolById(this IDataProvider db, string id) { return (DataTable)Call(db, "GetOnlineToolById", id); }
		public static int InsertOnlineTool(this IDataProvider db, OnlineTool info) { return (int)Call(db, "InsertOnlineTool", info); }
		public static int EditOnlineTool(this IDataProvider db, OnlineTool info, string id) { return (int)Call(db, "EditOnlineTool", info, id); }
		public static string GetOnlineToolMaxOrderId(this IDataProvider db) { return (string)Call(db, "GetOnlineToolMaxOrderId"); }
		public static DataTable GetBlackIPById(this IDataProvider db, string id) { return (DataTable)Call(db, "GetBlackIPById", id); }
		public static int InsertBlackIP(this IDataProvider db, BlackIP info) { return (int)Call(db, "InsertBlackIP", info); }
		public static int EditBlackIP(this IDataProvider db, BlackIP info, string id) { return (int)Call(db, "EditBlackIP", info, id); }
		public static DataTable GetVoteById(this IDataProvider db, string id) { return (DataTable)Call(db, "GetVoteById", id); }
		public static DataTable InsertVote(this IDataProvider db, Vote info) { return (DataTable)Call(db, "InsertVote", info); }
		public static int EditVote(this IDataProvider db, Vote info, string id) { return (int)Call(db, "EditVote", info, id); }
		public static DataTable GetVoteOptionByVoteId(this IDataProvider db, string voteid) { return (DataTable)Call(db, "GetVoteOptionByVoteId", voteid); }
		public static int InsertVoteOptionByVoteId(this IDataProvider db, string voteid, string name, string count, string orderid) { return (int)Call(db, "InsertVoteOptionByVoteId", voteid, name, count, orderid); }
		public static int EditVoteOption(this IDataProvider db, string id, string name, string count, string orderid) { return (int)Call(db, "EditVoteOption", id, name, count, orderid); }
		public static int DeleteVoteOption(this IDataProvider db, string ids) { return (int)Call(db, "DeleteVoteOption", ids); }
		public static DataTable GetTelephoneRecordById(this IDataProvider db, string id) { return (DataTable)Call(db, "GetTelephoneRecordById", id); }
		public static int InsertTelephoneRecord(this IDataProvider db, TelRecord info) { return (int)Call(db, "InsertTelephoneRecord", info); }
		public static int EditTelephoneRecord(this IDataProvider db, TelRecord info, string id) { return (int)Call(db, "EditTelephoneRecord", info, id); }
	}
}
