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
		static string defaultName;

		/// <summary>按默认连接创建数据库对象</summary>
		public static Database CreateDatabase()
		{
			if (defaultName == null) defaultName = ReadDefaultName();
			ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[defaultName];
			if (cs == null) throw new ConfigurationErrorsException("缺少连接字符串 " + defaultName);
			string provider = string.IsNullOrEmpty(cs.ProviderName) ? "System.Data.SqlClient" : cs.ProviderName;
			return new Database(cs.ConnectionString, DbProviderFactories.GetFactory(provider));
		}

		// dataConfiguration 节在配置里是 IgnoreSection，所以直接读配置文件本身
		static string ReadDefaultName()
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
				XmlNode n = doc.SelectSingleNode("/configuration/dataConfiguration/@defaultDatabase");
				if (n != null && n.Value.Length > 0) return n.Value;
			}
			catch (Exception) { }
			return "DefaultString";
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
