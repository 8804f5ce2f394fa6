/*
 * Runs SQL through one shared database transaction, using the default Enterprise Library database.
 * The constructor opens a connection. Each query method calls BeginTran first, so consecutive
 * calls join the same transaction until Commit or RollBack ends it and closes the connection. A
 * later call reopens the connection and starts a new transaction, and Dispose releases whatever is
 * still held.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// 此类用于执行各种需要事务的SQL命令
    /// </summary>
    public class DBTran : IDisposable
    {
        #region 变量区
        Database db = null;
        DbConnection conn = null;
        /// <summary>
        /// Null means no transaction is in progress; BeginTran, Commit and RollBack all test this
        /// field.
        /// </summary>
        DbTransaction dbtr = null;
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public DBTran()
        {
            // With no name given, CreateDatabase uses the default database from configuration.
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
            // Dispose never commits, so work not passed to Commit is not committed here.
            if (dbtr != null)
            {
                dbtr.Dispose();
                dbtr = null;
            }
            if (conn != null)
            {
                conn.Close();
                conn = null;
            }
            // Resources are already released, so the finalizer does not need to run.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 开始一个需要事务的数据库操作
        /// </summary>
        public virtual void BeginTran()
        {
            // Repeated calls reuse the existing transaction, which lets several commands share it.
            if (dbtr == null)
            {
                // Commit and RollBack close the connection, so it is reopened here before a new
                // transaction starts.
                if (conn.State != ConnectionState.Open) conn.Open();
                dbtr = conn.BeginTransaction();
            }
        }
        /// <summary>
        /// 事务回滚
        /// </summary>
        public virtual void RollBack()
        {
            if (dbtr != null)
            {
                dbtr.Rollback();
                dbtr.Dispose();
                dbtr = null;
                // The connection stays closed until the next BeginTran reopens it.
                conn.Close();
            }
        }
        /// <summary>
        /// 提交事务
        /// </summary>
        public virtual void Commit()
        {
            if (dbtr != null)
            {
                dbtr.Commit();
                dbtr.Dispose();
                dbtr = null;
                conn.Close();
            }
        }
        /// <summary>
        /// 执行SQL查询语句
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public virtual DataTable GetTable(string sql)
        {
            try
            {
                BeginTran();
                DbCommand dc = db.GetSqlStringCommand(sql);
                // Only the first result set is returned; any further ones are dropped.
                return db.ExecuteDataSet(dc, dbtr).Tables[0];
            }
            catch
            {
                // The exception is rethrown unchanged and the transaction stays open, so the
                // caller still has to call RollBack.
                throw;
            }
        }
        /// <summary>
        /// 执行修改SQL语句
        /// </summary>
        public virtual int ExecSql(string sql)
        {
            try
            {
                BeginTran();
                DbCommand dc = db.GetSqlStringCommand(sql);
                return db.ExecuteNonQuery(dc, dbtr);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 执行带参数的修改SQL语句
        /// </summary>
        public virtual int ExecSql(string sql, params DbParameter[] parameters)
        {
            BeginTran();
            DbCommand dc = db.GetSqlStringCommand(sql);
            // The parameters are bound to this command, which then runs inside the shared
            // transaction.
            dc.Parameters.AddRange(parameters);
            return db.ExecuteNonQuery(dc, dbtr);
        }
        /// <summary>
        /// 获取最大ID值
        /// </summary>
        public virtual int GetMaxID(string FieldName, string TableName)
        {
            // Only the field name is put in brackets; the table name is inserted exactly as given.
            string strSql = "SELECT MAX([" + FieldName + "]) FROM " + TableName;
            try
            {
                BeginTran();
                DbCommand dc = db.GetSqlStringCommand(strSql);
                DataTable dt = db.ExecuteDataSet(dc, dbtr).Tables[0];
                // MAX over no rows yields NULL, which maps to 0. A stored maximum of 41 parses to
                // 41.
                if (dt.Rows[0][0] == DBNull.Value)
                    return 0;
                return int.Parse(dt.Rows[0][0].ToString());
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 获取最大ID值
        /// </summary>
        /// <param name="FieldName">要获得的最大ID所在列</param>
        public virtual string GetMaxID(string FieldName, string TableName, string strWhere)
        {
            // strWhere follows a single space, so it must supply its own WHERE keyword.
            string strSql = "SELECT MAX([" + FieldName + "]) FROM " + TableName + " " + strWhere;
            try
            {
                BeginTran();
                DbCommand dc = db.GetSqlStringCommand(strSql);
                DataTable dt = db.ExecuteDataSet(dc, dbtr).Tables[0];
                if (dt.Rows[0][0] == DBNull.Value)
                    return "";
                return dt.Rows[0][0].ToString();
            }
            catch
            {
                throw;
            }
        }
    }
}
