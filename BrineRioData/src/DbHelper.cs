/*
 * Runs SQL against the default Enterprise Library database. When a per-thread language flag is
 * set, it rewrites SELECT statements so multi-language tables read from per-language views, which
 * are created on demand. Every execute call except the transaction batch passes its SQL through
 * Prepare, which renames tables and then makes sure each referenced `_Lang_TMP_` view exists. The
 * table-to-column map is loaded once from config/TableColumnMapping.xml and shared. Created view
 * names are cached in langViews under a lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using BrineRio.Common;
using BrineRio.Config;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace BrineRio.Data
{
	/// <summary>
	/// 数据库操作帮助类（连接为 Web.config 的默认连接）
	/// </summary>
	public static class DbHelper
	{
		/// <summary>
		/// Thread-static, so the flag set by one request never affects queries run on other
		/// threads; the flag must be set on the thread that runs the query.
		/// </summary>
		[ThreadStatic] private static bool replaceMode;
		/// <summary>
		/// Unlike replaceMode, Prepare never clears this, so it stays on for the thread until set
		/// back to false.
		/// </summary>
		[ThreadStatic] private static bool replaceMultiMode;

		/// <summary>
		/// 为 true 时，下一条查询里的多语言表换成当前语言的视图（用过一次即复位）
		/// </summary>
		public static bool ReplaceMode
		{
			get { return replaceMode; }
			set { replaceMode = value; }
		}

		/// <summary>
		/// 为 true 时，此后每条查询里的多语言表都换成当前语言的视图，直到设回 false
		/// </summary>
		public static bool ReplaceMultiMode
		{
			get { return replaceMultiMode; }
			set { replaceMultiMode = value; }
		}

		/// <summary>
		/// 执行查询，返回第一个结果表
		/// </summary>
		public static DataTable ExecuteDataTable(string sql)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DataSet ds = db.ExecuteDataSet(db.GetSqlStringCommand(Prepare(sql, true)));
			// A statement with no result set yields an empty table instead of throwing.
			return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
		}

		/// <summary>
		/// 执行带参数的查询，返回第一个结果表
		/// </summary>
		public static DataTable ExecuteDataTable(string sql, params DbParameter[] parameters)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand cmd = db.GetSqlStringCommand(Prepare(sql, true));
			cmd.Parameters.AddRange(parameters);
			DataSet ds = db.ExecuteDataSet(cmd);
			return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
		}

		/// <summary>
		/// 执行修改语句，返回受影响的行数
		/// </summary>
		public static int ExecuteNonQuery(string sql)
		{
			Database db = DatabaseFactory.CreateDatabase();
			return db.ExecuteNonQuery(db.GetSqlStringCommand(Prepare(sql, false)));
		}

		/// <summary>
		/// 执行带参数的修改语句，返回受影响的行数
		/// </summary>
		public static int ExecuteNonQuery(string sql, params DbParameter[] parameters)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand cmd = db.GetSqlStringCommand(Prepare(sql, false));
			cmd.Parameters.AddRange(parameters);
			return db.ExecuteNonQuery(cmd);
		}

		/// <summary>
		/// 执行查询，返回第一行第一列的文本（没有时为空串）
		/// </summary>
		public static string ExecuteString(string sql)
		{
			DataTable dt = ExecuteDataTable(sql);
			// No rows, no columns and NULL all collapse to "", which GetMaxID reads as 0.
			if (dt.Rows.Count == 0 || dt.Columns.Count == 0 || dt.Rows[0][0] == DBNull.Value)
				return "";
			return dt.Rows[0][0].ToString();
		}

		/// <summary>
		/// 在一个事务中依次执行多条语句，出错时回滚并抛出
		/// </summary>
		public static void ExcuteTransactionSql(List<string> sqlList)
		{
			Database db = DatabaseFactory.CreateDatabase();
			using (DbConnection conn = db.CreateConnection())
			{
				conn.Open();
				DbTransaction tran = conn.BeginTransaction();
				try
				{
					foreach (string sql in sqlList)
					{
						// Blank entries are skipped. These statements bypass Prepare, so no
						// language rewriting or view creation happens here.
						if (!string.IsNullOrEmpty(sql) && sql.Trim().Length > 0)
							db.ExecuteNonQuery(db.GetSqlStringCommand(sql), tran);
					}
					tran.Commit();
				}
				catch
				{
					// Rollback then rethrow, so none of the statements persist and the caller sees
					// the original exception.
					tran.Rollback();
					throw;
				}
			}
		}

		/// <summary>
		/// 在一个事务中执行表中每行第一列的语句
		/// </summary>
		public static void ExcuteTransactionSql(DataTable dtSql)
		{
			List<string> sqlList = new List<string>();
			foreach (DataRow dr in dtSql.Rows)
				sqlList.Add(dr[0].ToString());
			ExcuteTransactionSql(sqlList);
		}

		/// <summary>
		/// 取某列的最大值（没有记录时为 0）
		/// </summary>
		public static int GetMaxID(string FieldName, string TableName)
		{
			return GetMaxID(FieldName, TableName, "");
		}

		/// <summary>
		/// 按条件（如 " WHERE FirstID = 1"）取某列的最大值（没有记录时为 0）
		/// </summary>
		public static int GetMaxID(string FieldName, string TableName, string strWhere)
		{
			string max = ExecuteString("SELECT MAX([" + FieldName + "]) FROM " + TableName + " " + strWhere);
			// Parsed as decimal first because MAX may come back as text like "12.0"; a value
			// outside the int range throws.
			return max == "" ? 0 : Convert.ToInt32(decimal.Parse(max));
		}

		#region 多语言
		// 多语言表：表名 -> 多语言列，取自 config/TableColumnMapping.xml
		private static Dictionary<string, List<string>> langTables;
		private static readonly Dictionary<string, bool> langViews = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// Splits a view name at the first `_Lang_TMP_`, e.g. "Web_News_Lang_TMP_en" gives table
		/// "Web_News" and language "en".
		/// </summary>
		private static readonly Regex viewName = new Regex(@"\b(\w+?)_Lang_TMP_(\w+)\b", RegexOptions.IgnoreCase);

		/// <summary>
		/// 语言替换模式下把 SELECT 查询里的多语言表名换成当前语言的视图名，并确保语句用到的语言视图存在
		/// </summary>
		private static string Prepare(string sql, bool query)
		{
			if (query && (replaceMode || replaceMultiMode) && sql.TrimStart().StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
			{
				// The one-shot flag is cleared before rewriting, even if no table name matches.
				replaceMode = false;
				// Non-word characters are stripped so the code is usable in a view name and in
				// EnsureView's quoted literal.
				string lang = Regex.Replace(CurrentLanguage(), @"\W", "");
				// The lookarounds skip longer identifiers, quoted text and @ or # names. An
				// already rewritten "X_Lang_TMP_cn" is left as is because "_" follows X.
				foreach (string table in LangTables.Keys)
					sql = Regex.Replace(sql, @"(?<![\w'@#])" + table + @"(?![\w'])", table + "_Lang_TMP_" + lang, RegexOptions.IgnoreCase);
			}
			// Checked for every statement, including writes that name a view directly.
			if (sql.IndexOf("_Lang_TMP_", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				foreach (Match m in viewName.Matches(sql))
					EnsureView(m.Groups[1].Value, m.Groups[2].Value);
			}
			return sql;
		}

		private static string CurrentLanguage()
		{
			string lang = Language.GetCurrentLanguageType(string.Empty);
			return string.IsNullOrEmpty(lang) ? LanguageConfigHelper.DefaultLanguage : lang;
		}

		/// <summary>
		/// 建立视图 表名_Lang_TMP_语言：多语言列取 表名_Language 中该语言的值，没有时取原表的值
		/// </summary>
		private static void EnsureView(string table, string lang)
		{
			string name = table + "_Lang_TMP_" + lang;
			List<string> multi;
			lock (langViews)
			{
				// Known views and unmapped tables return early. The lock is released before the
				// slow schema read and CREATE VIEW.
				if (langViews.ContainsKey(name) || !LangTables.TryGetValue(table, out multi))
					return;
			}
			Database db = DatabaseFactory.CreateDatabase();
			// TOP 0 fetches only the column list.
			DataTable schema = db.ExecuteDataSet(db.GetSqlStringCommand("SELECT TOP 0 * FROM [" + table + "]")).Tables[0];
			StringBuilder sb = new StringBuilder("CREATE VIEW [" + name + "] AS SELECT ");
			for (int i = 0; i < schema.Columns.Count; i++)
			{
				string c = "[" + schema.Columns[i].ColumnName + "]";
				bool isMulti = multi.Exists(m => string.Equals(m, schema.Columns[i].ColumnName, StringComparison.OrdinalIgnoreCase));
				// Translated values win unless NULL or empty, e.g. l.[Title] '' with t.[Title]
				// 'Hello' gives 'Hello'.
				sb.Append(i > 0 ? ", " : "").Append(isMulti ? "ISNULL(NULLIF(l." + c + ", ''), t." + c + ") AS " + c : "t." + c);
			}
			// LEFT JOIN keeps base rows that have no translation row.
			sb.Append(" FROM [" + table + "] t LEFT JOIN [" + table + "_Language] l ON l.ID = t.ID AND l.LangType = '" + lang + "'");
			try
			{
				// Any DbException is taken to mean the view exists, and the name is still recorded
				// below.
				db.ExecuteNonQuery(db.GetSqlStringCommand(sb.ToString()));
			}
			catch (DbException)
			{
				// 视图已存在
			}
			lock (langViews)
				langViews[name] = true;
		}

		private static Dictionary<string, List<string>> LangTables
		{
			get
			{
				// A missing mapping file yields an empty map, so no table is ever rewritten.
				if (langTables == null)
				{
					Dictionary<string, List<string>> tables = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
					// AppDomainAppPath is null outside ASP.NET, hence the fallback.
					string file = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "config/TableColumnMapping.xml");
					if (File.Exists(file))
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(file);
						// A table marked multi='1' with no marked columns is still rewritten, but
						// its view copies every column unchanged.
						foreach (XmlElement t in doc.SelectNodes("//table[@multi='1']"))
						{
							List<string> columns = new List<string>();
							foreach (XmlElement c in t.SelectNodes("column[@multi='1']"))
								columns.Add(c.GetAttribute("name"));
							tables[t.GetAttribute("name")] = columns;
						}
					}
					// Published only once fully built, so readers never see a partly filled map.
					langTables = tables;
				}
				return langTables;
			}
		}
		#endregion
	}
}
