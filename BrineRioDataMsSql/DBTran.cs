/*
 * Runs a caller's SQL through one Enterprise Library database and one connection, so that a series
 * of calls share a single transaction. Every query method first calls BeginTran, which starts a
 * transaction only if none is pending and reopens the connection if it was closed. The caller ends
 * the unit of work with Commit or RollBack. Both dispose the transaction and close the connection,
 * and the next query then starts a fresh transaction.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace BrineRio.Data.MsSql
{
  public class DBTran
  {
    private Database db = null;
    private DbConnection conn = null;
    private DbTransaction dbtr = null;

    /// <summary>
    /// Uses the default database from configuration and opens the connection at once.
    /// </summary>
    public DBTran()
    {
      db = DatabaseFactory.CreateDatabase();
      conn = (DbConnection)db.CreateConnection();
      conn.Open();
    }

    ~DBTran()
    {
      conn = null;
      db = null;
    }

    public void BeginTran()
    {
      // Repeated calls join the pending transaction instead of starting another.
      if (dbtr == null)
      {
        if (conn.State != ConnectionState.Open) conn.Open();
        dbtr = conn.BeginTransaction();
      }
    }
    public void RollBack()
    {
      if (dbtr != null)
      {
        dbtr.Rollback();
        dbtr.Dispose();
        dbtr = null;
        // The connection is closed here, so BeginTran must reopen it before the next transaction.
        conn.Close();
      }
    }
    public void Commit()
    {
      if (dbtr != null)
      {
        dbtr.Commit();
        dbtr.Dispose();
        dbtr = null;
        conn.Close();
      }
    }
    public DataTable GetTable(string sql)
    {
      try
      {
        BeginTran();
        DbCommand dbComd = db.GetSqlStringCommand(sql);
        DataSet ds = db.ExecuteDataSet(dbComd, dbtr);
        // Only the first result table is returned.
        return ds.Tables[0];
      }
      catch
      {
        throw;
      }
    }

    public int ExecSql(string sql)
    {
      try
      {
        BeginTran();
        DbCommand dbComd = db.GetSqlStringCommand(sql);
        return db.ExecuteNonQuery(dbComd, dbtr);
      }
      catch
      {
        throw;
      }
    }

    private static string QuoteField(string FieldName)
    {
      // Doubles each closing bracket so the name stays inside one bracketed identifier. Null
      // becomes empty.
      return (FieldName ?? "").Replace("]", "]]");
    }

    private static string QuoteTable(string TableName)
    {
      // Brackets each dot-separated part, so "dbo.My]T" becomes "[dbo].[My]]T]".
      string[] parts = (TableName ?? "").Split('.');
      for (int i = 0; i < parts.Length; i++)
      {
        parts[i] = "[" + QuoteField(parts[i].Trim()) + "]";
      }
      return string.Join(".", parts);
    }

    public int GetMaxID(string FieldName, string TableName)
    {
      string strsql = "SELECT MAX([" + QuoteField(FieldName) + "]) FROM " + QuoteTable(TableName);
      try
      {
        BeginTran();
        DbCommand dbComd = db.GetSqlStringCommand(strsql);
        DataSet ds = db.ExecuteDataSet(dbComd, dbtr);
        DataTable dt = ds.Tables[0];
        // MAX over no rows yields NULL, which is reported as 0.
        if (dt.Rows[0][0] == DBNull.Value)
        {
          return 0;
        }
        return int.Parse(dt.Rows[0][0].ToString());
      }
      catch
      {
        throw;
      }
    }

    public string GetMaxID(string FieldName, string TableName, string strWhere)
    {
      // strWhere is appended verbatim, so it must supply its own leading keyword, such as WHERE,
      // or be empty.
      string strsql = "SELECT MAX([" + QuoteField(FieldName) + "]) FROM " + QuoteTable(TableName) + " " + strWhere;
      try
      {
        BeginTran();
        DbCommand dbComd = db.GetSqlStringCommand(strsql);
        DataSet ds = db.ExecuteDataSet(dbComd, dbtr);
        DataTable dt = ds.Tables[0];
        if (dt.Rows[0][0] == DBNull.Value)
        {
          return "";
        }
        return dt.Rows[0][0].ToString();
      }
      catch
      {
        throw;
      }
    }
  }
}
