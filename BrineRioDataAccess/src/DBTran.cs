/*
 * Wraps one database connection from the Enterprise Library default database and runs SQL text on
 * it inside a single, lazily started transaction. The constructor opens the connection. BeginTran,
 * GetTable, ExecSql and both GetMaxID overloads start the transaction if none is active, so
 * statements run through one instance share it. Commit or RollBack ends the transaction and closes
 * the connection, and Dispose disposes any transaction still held and closes the connection. The
 * expected order is: construct, run statements, Commit or RollBack, then Dispose.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace BrineRio.Data.Access
{
	/// <summary>
    /// 专门用于数据库事务的类
	/// 主要是支持不同数据库的不同实现，最好直接用SqlClient、OleDb等ADO.NET名称空间进行开发
	/// </summary>
	public class DBTran : IDisposable
	{
        /// <summary>
        /// Default database object, used both to build commands and to execute them with the
        /// transaction.
        /// </summary>
        private Database db = null;
        private DbConnection conn = null;
        /// <summary>
        /// Active transaction; a null value is how each method decides to start a new one.
        /// </summary>
        private DbTransaction dbtr = null;

		/// <summary>
		/// 构造函数
		/// </summary>
		public DBTran()
		{
            // With no name given, CreateDatabase uses the configured default database.
            db = DatabaseFactory.CreateDatabase();
			conn = db.CreateConnection();
			conn.Open();
		}
		
		/// <summary>
		/// 析构函数
		/// </summary>
		~DBTran()
		{
			conn = null;
            db = null;
		}

		/// <summary>
		/// 释放事务和连接
		/// </summary>
		public void Dispose()
		{
			if( dbtr != null)
			{
				// A transaction reaching this point was neither committed nor rolled back through
				// this class.
				dbtr.Dispose();
				dbtr = null;
			}
			if( conn != null)
			{
				conn.Close();
			}
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// 开始一个事务
		/// </summary>
		public void BeginTran()
		{
			// A second call while a transaction is active does nothing, so transactions are not
			// nested.
			if( dbtr == null)
			{
				dbtr = conn.BeginTransaction();
			}
		}

		/// <summary>
		/// 回滚一个事务
		/// </summary>
		public void RollBack()
		{
			if( dbtr != null)
			{
				dbtr.Rollback();
				dbtr.Dispose();
				dbtr = null;
				// The connection is closed as well, so this instance's database work ends here.
				conn.Close();
			}
		}

		/// <summary>
		/// 提交一个事务
		/// </summary>
		public void Commit()
		{
			if( dbtr != null)
			{
				dbtr.Commit();
				dbtr.Dispose();
				dbtr = null;
				conn.Close();
			}
		}

		/// <summary>
		/// 获取查询表
		/// </summary>
		/// <param name="sql">sql查询语句</param>
		/// <returns>查询后得到的数据表</returns>
		public DataTable GetTable(string sql)
		{
			try
			{
				if( dbtr == null)
				{
					dbtr = conn.BeginTransaction();
				}
                DbCommand cmd = db.GetSqlStringCommand(sql);
                // Only the first table of the result is returned, so later result sets in a batch
                // are dropped.
                return db.ExecuteDataSet(cmd, dbtr).Tables[0];
			}
			catch
			{
				throw;
			}
		}
		
		/// <summary>
		/// 执行语句
		/// </summary>
		/// <param name="sql">sql语句</param>
		/// <returns>语句执行成功返回1</returns>
		public int ExecSql(string sql)
		{
			try
			{
				if( dbtr == null)
				{
					dbtr = conn.BeginTransaction();
				}
                DbCommand cmd = db.GetSqlStringCommand(sql);
                // Returns the provider's affected-row count; for example, an UPDATE touching 3
                // rows returns 3.
                return db.ExecuteNonQuery(cmd, dbtr);
			}
			catch
			{
				throw;
			}
		}

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        /// <param name="FieldName">希望得到首行列名</param>
        /// <param name="TableName">表格名称</param>
        /// <returns>返回MaxID数值</returns>
		public int GetMaxID(string FieldName , string TableName)
		{
			// FieldName is bracketed but TableName is inserted as is. For example, ("Id",
			// "Orders") gives SELECT MAX([Id]) FROM Orders.
			string strSql="SELECT MAX([" + FieldName + "]) FROM " + TableName;
			try
			{
				if( dbtr == null)
				{
					dbtr = conn.BeginTransaction();
				}
                DbCommand cmd = db.GetSqlStringCommand(strSql);
                DataTable dt = db.ExecuteDataSet(cmd, dbtr).Tables[0];
                // MAX over no rows yields NULL, reported as 0. Otherwise the text form is parsed,
                // so a non-integer maximum throws.
                if (dt.Rows[0][0] == System.DBNull.Value)
                    return 0;
                else
                    return int.Parse(dt.Rows[0][0].ToString());
			}
			catch
			{
				throw;
			}
		}

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        /// <param name="FieldName">希望得到首行列名</param>
        /// <param name="TableName">表格名称</param>
        /// <param name="strWhere">SQL语句查询条件</param>
        /// <returns>返回MaxID数值</returns>
        public string GetMaxID(string FieldName, string TableName, string strWhere)
        {
            // strWhere follows a single space, so it must carry its own WHERE keyword, e.g. "WHERE
            // Type=1".
            string strSql = "SELECT MAX([" + FieldName + "]) FROM " + TableName + " " + strWhere;
            try
            {
                if (dbtr == null)
                {
                    dbtr = conn.BeginTransaction();
                }
                DbCommand cmd = db.GetSqlStringCommand(strSql);
                DataTable dt = db.ExecuteDataSet(cmd, dbtr).Tables[0];
                // A NULL maximum gives an empty string, and other values come back as text, so
                // non-numeric columns work too.
                if (dt.Rows[0][0] == System.DBNull.Value)
                    return "";
                else
                    return dt.Rows[0][0].ToString();
            }
            catch
            {
                throw;
            }
        }
	}
}
