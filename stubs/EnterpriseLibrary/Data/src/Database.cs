// 替代 Enterprise Library Data Access Application Block（任何包源都不提供该包）：只有代码
// （DBTran、登录页、BrineRio.Data 的 DbHelper）调用的成员（DatabaseFactory.CreateDatabase，Database 的
// CreateConnection/GetSqlStringCommand/ExecuteDataSet/ExecuteNonQuery），建立在普通 ADO.NET 之上：
// 提供程序名和连接字符串取自配置文件中 dataConfiguration/@defaultDatabase 指名的连接（没有时为 "DefaultString"）。
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Xml;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
	public static class DatabaseFactory
	{
		static DateTime readAt;
		static string connectionString, providerName;

		/// <summary>按默认连接创建数据库对象</summary>
		public static Database CreateDatabase()
		{
			Read();
			// This stub always returns a plain Database over the provider factory, whereas
			// Enterprise Library returns a provider-specific subclass, such as SqlDatabase for
			// System.Data.SqlClient.
			return new Database(connectionString, DbProviderFactories.GetFactory(providerName));
		}

		// 直接读配置文件本身（dataConfiguration 节是 IgnoreSection），文件改动后重读：安装程序和数据库还原会改写连接字符串
		static void Read()
		{
			string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			DateTime at = System.IO.File.GetLastWriteTimeUtc(file);
			if (connectionString != null && at == readAt) return;
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			XmlNode n = doc.SelectSingleNode("/configuration/dataConfiguration/@defaultDatabase");
			string name = n != null && n.Value.Length > 0 ? n.Value : "DefaultString";
			XmlElement cs = doc.SelectSingleNode("/configuration/connectionStrings/add[@name='" + name + "']") as XmlElement;
			if (cs == null) throw new ConfigurationErrorsException("缺少连接字符串 " + name);
			providerName = cs.GetAttribute("providerName").Length > 0 ? cs.GetAttribute("providerName") : "System.Data.SqlClient";
			connectionString = cs.GetAttribute("connectionString");
			readAt = at;
		}
	}

	public class Database
	{
		readonly string connectionString;
		readonly DbProviderFactory factory;

		public Database(string connectionString, DbProviderFactory factory)
		{
			this.connectionString = connectionString;
			this.factory = factory;
		}

		/// <summary>新的（未打开的）连接</summary>
		public DbConnection CreateConnection()
		{
			DbConnection conn = factory.CreateConnection();
			conn.ConnectionString = connectionString;
			return conn;
		}

		public DbCommand GetSqlStringCommand(string query)
		{
			DbCommand cmd = factory.CreateCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = query;
			return cmd;
		}

		/// <summary>打开一个连接执行查询，完后关闭</summary>
		public DataSet ExecuteDataSet(DbCommand command)
		{
			using (DbConnection conn = CreateConnection())
			{
				command.Connection = conn;
				return Fill(command);
			}
		}

		/// <summary>在事务的连接上执行查询</summary>
		public DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction)
		{
			command.Connection = transaction.Connection;
			command.Transaction = transaction;
			return Fill(command);
		}

		DataSet Fill(DbCommand command)
		{
			DataSet ds = new DataSet();
			DbDataAdapter da = factory.CreateDataAdapter();
			da.SelectCommand = command;
			da.Fill(ds);
			return ds;
		}

		/// <summary>打开一个连接执行，完后关闭</summary>
		public int ExecuteNonQuery(DbCommand command)
		{
			using (DbConnection conn = CreateConnection())
			{
				conn.Open();
				command.Connection = conn;
				return command.ExecuteNonQuery();
			}
		}

		public int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
		{
			command.Connection = transaction.Connection;
			command.Transaction = transaction;
			return command.ExecuteNonQuery();
		}
	}
}
