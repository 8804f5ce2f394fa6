// One session's database work for the SQL Server stand-in (see Program.cs): the SQLite file of the current
// database, the SQL Server catalog as views over SQLite's own, and a small interpreter for T-SQL batches
// (IF/WHILE/BEGIN..END, DECLARE/SET variables, EXEC, stored procedures and scalar functions kept in __objects).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
	/// <summary>A result set.</summary>
	public sealed class Rowset { public string[] Names, Decls; public List<object[]> Rows = new List<object[]>(); public bool InProc; }
	/// <summary>End of a statement: TDS command code and row count.</summary>
	public sealed class Done { public int Cmd; public long Count; public bool HasCount, InProc; }
	/// <summary>ENVCHANGE: 1 database, 8 begin, 9 commit, 10 rollback transaction.</summary>
	public sealed class EnvChange { public byte Type; public string NewDb, OldDb; public long Tran; }

	public sealed class Ctx
	{
		public Dictionary<string, object> Vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		public Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public bool InProc, Discard, Returned, Break;
		public object Ret;
	}

	public sealed class Engine : IDisposable
	{
		public static string Version = "Microsoft SQL Server 2005 - 9.00 (stand-in over SQLite " + raw.sqlite3_libversion().utf8_to_string() + ")";
		readonly string dir;
		SqliteConnection conn;
		public string Db;
		public List<object> Out = new List<object>();
		public bool NoCount;
		int trancount; long tranId;
		public long TranId { get { return trancount > 0 ? tranId : 0; } }

		public Engine(string dataDir, string db) { dir = dataDir; Use(string.IsNullOrEmpty(db) ? "master" : db); }

		public void Dispose() { if (conn != null) conn.Dispose(); }

		// ---------- database and catalog ----------
		public void Use(string db)
		{
			if (trancount > 0) throw new TsqlError("USE cannot be used inside a transaction.", 574);
			string file = Regex.Replace(db.ToLowerInvariant(), "[^a-z0-9_.-]", "_");
			if (file.Trim('.').Length == 0) throw new TsqlError("Database '" + db + "' does not exist.", 911);
			// Any database name opens its SQLite file and creates it when missing, so USE of an
			// unknown database succeeds here, where SQL Server fails with error 911. Only a name
			// that is empty once dots are trimmed gets 911.
			var c = new SqliteConnection("Data Source=" + Path.Combine(dir, file + ".db") + ";Pooling=False");
			c.Open();
			Fn.Register(c, () => Version);
			c.CreateFunction("db_name", () => Db);
			if (conn != null) conn.Dispose();
			conn = c; Db = db;
			Sql("PRAGMA journal_mode=WAL; PRAGMA busy_timeout=15000; PRAGMA legacy_alter_table=ON; CREATE TABLE IF NOT EXISTS __objects (name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT, crdate TEXT, body TEXT);" + Catalog, null);
			foreach (var f in Sql("SELECT name FROM __objects WHERE type = 'FN'", null).Rows) Udf((string)f[0]);
		}

		const string Filter = " m.name NOT LIKE 'sqlite!_%' ESCAPE '!' AND m.name NOT LIKE '!_!_%' ESCAPE '!'";
		/// <summary>
		/// sysdatabases and sys_databases list only master, whatever files exist. The
		/// computed-column, full-text, XML-collection and sysproperties views are always empty.
		/// Identity columns report seed 1 and increment 1 whatever the table declared, unlike SQL
		/// Server's catalog.
		/// </summary>
		static readonly string Catalog = @"
CREATE TEMP VIEW IF NOT EXISTS sysobjects AS
 SELECT m.rowid AS id, m.name COLLATE NOCASE AS name, (CASE m.type WHEN 'table' THEN 'U' ELSE 'V' END) COLLATE NOCASE AS xtype,
  (CASE m.type WHEN 'table' THEN 'U' ELSE 'V' END) COLLATE NOCASE AS type, 0 AS parent_obj, 0 AS status, 1 AS uid, o.crdate AS crdate
 FROM main.sqlite_master m LEFT JOIN main.__objects o ON o.name = m.name WHERE m.type IN ('table', 'view') AND" + Filter + @"
 UNION ALL SELECT 1000000 + m.rowid, 'PK_' || m.name, 'PK', 'PK', m.rowid, 0, 1, NULL FROM main.sqlite_master m
 WHERE m.type = 'table' AND" + Filter + @" AND (EXISTS (SELECT 1 FROM pragma_table_info(m.name) p WHERE p.pk > 0)
  OR EXISTS (SELECT 1 FROM main.sqlite_master i WHERE i.type = 'index' AND i.tbl_name = m.name AND i.name LIKE 'PK!_%' ESCAPE '!'))
 UNION ALL SELECT 2000000 + o.rowid, o.name, o.type, o.type, 0, 0, 1, o.crdate FROM main.__objects o WHERE o.type IN ('P', 'FN');
CREATE TEMP VIEW IF NOT EXISTS sys_objects AS SELECT id AS object_id, name, type, xtype, parent_obj AS parent_object_id, crdate AS create_date, crdate, id FROM sysobjects;
CREATE TEMP VIEW IF NOT EXISTS sys_all_objects AS SELECT * FROM sys_objects;
CREATE TEMP VIEW IF NOT EXISTS sys_sysobjects AS SELECT * FROM sysobjects;
CREATE TEMP VIEW IF NOT EXISTS sys_tables AS SELECT * FROM sys_objects WHERE type = 'U';
CREATE TEMP VIEW IF NOT EXISTS syscolumns AS
 SELECT m.rowid AS id, p.name COLLATE NOCASE AS name, p.cid + 1 AS colid, p.cid + 1 AS colorder, tsql_coltype(p.type, 'id') AS xtype,
  tsql_coltype(p.type, 'id') AS xusertype, tsql_coltype(p.type, 'len') AS length, tsql_coltype(p.type, 'prec') AS prec,
  tsql_coltype(p.type, 'scale') AS scale, 1 - p.""notnull"" AS isnullable, (CASE WHEN p.dflt_value IS NULL THEN 0 ELSE m.rowid * 1000 + p.cid + 1 END) AS cdefault,
  (CASE WHEN p.pk = 1 AND p.type = 'INTEGER' AND m.sql LIKE '%AUTOINCREMENT%' THEN 128 ELSE 0 END) AS status, p.dflt_value AS dflt, m.name AS tbl
 FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table', 'view') AND" + Filter + @";
CREATE TEMP TABLE IF NOT EXISTS __bit (v bit PRIMARY KEY); INSERT OR IGNORE INTO __bit VALUES (0), (1);
CREATE TEMP VIEW IF NOT EXISTS sys_columns AS SELECT c.id AS object_id, c.name, c.colid AS column_id, c.xtype AS user_type_id, c.xtype AS system_type_id,
 c.length AS max_length, c.prec AS precision, c.scale, n.v AS is_nullable, i.v AS is_identity, 0 AS is_computed, 0 AS rule_object_id,
 0 AS default_object_id, 0 AS xml_collection_id FROM syscolumns c JOIN __bit n ON n.v = c.isnullable JOIN __bit i ON i.v = (c.status = 128); -- bit columns, as SQL Server's
CREATE TEMP VIEW IF NOT EXISTS systypes AS SELECT column1 AS xtype, column1 AS xusertype, column2 COLLATE NOCASE AS name FROM (VALUES (127,'bigint'),(52,'smallint'),
 (48,'tinyint'),(56,'int'),(104,'bit'),(60,'money'),(122,'smallmoney'),(106,'decimal'),(108,'numeric'),(62,'float'),(59,'real'),(61,'datetime'),(58,'smalldatetime'),
 (40,'date'),(231,'nvarchar'),(239,'nchar'),(167,'varchar'),(175,'char'),(99,'ntext'),(35,'text'),(34,'image'),(165,'varbinary'),(36,'uniqueidentifier'));
CREATE TEMP VIEW IF NOT EXISTS sys_types AS SELECT xtype AS user_type_id, xtype AS system_type_id, name FROM systypes;
CREATE TEMP VIEW IF NOT EXISTS syscomments AS SELECT cdefault AS id, 1 AS colid, '(' || dflt || ')' AS text FROM syscolumns WHERE cdefault <> 0;
CREATE TEMP VIEW IF NOT EXISTS sys_default_constraints AS SELECT cdefault AS object_id, 'DF_' || tbl || '_' || name AS name, id AS parent_object_id,
 colid AS parent_column_id, '(' || dflt || ')' AS definition, 'D' AS type FROM syscolumns WHERE cdefault <> 0;
CREATE TEMP VIEW IF NOT EXISTS sys_identity_columns AS SELECT id AS object_id, colid AS column_id, name, 1 AS seed_value, 1 AS increment_value FROM syscolumns WHERE status = 128;
CREATE TEMP VIEW IF NOT EXISTS sys_computed_columns AS SELECT 0 AS object_id, 0 AS column_id, '' AS definition WHERE 0;
CREATE TEMP VIEW IF NOT EXISTS sys_fulltext_index_columns AS SELECT 0 AS object_id, 0 AS column_id WHERE 0;
CREATE TEMP VIEW IF NOT EXISTS sys_xml_schema_collections AS SELECT 0 AS xml_collection_id, '' AS name WHERE 0;
CREATE TEMP VIEW IF NOT EXISTS sysproperties AS SELECT 0 AS id, 0 AS smallid, 0 AS type, '' AS name, '' AS value WHERE 0;
CREATE TEMP VIEW IF NOT EXISTS sysdatabases AS SELECT 1 AS dbid, 'master' AS name;
CREATE TEMP VIEW IF NOT EXISTS sys_databases AS SELECT 1 AS database_id, 'master' AS name;";

		// ---------- running SQLite ----------
		/// <summary>Runs SQLite text (one or more statements); returns the last statement's rows and changes.</summary>
		public Rowset Sql(string sql, Ctx ctx) { long ch; return Sql(sql, ctx, out ch); }

		public Rowset Sql(string sql, Ctx ctx, out long changes)
		{
			sqlite3 db = conn.Handle; Rowset r = null; changes = 0;
			while (sql != null && sql.Trim().Length > 0)
			{
				sqlite3_stmt st; string tail;
				if (raw.sqlite3_prepare_v2(db, sql, out st, out tail) != raw.SQLITE_OK) throw Err(db);
				if (st == null || st.IsInvalid) break;
				try
				{
					for (int i = 1, n = raw.sqlite3_bind_parameter_count(st); i <= n; i++)
					{
						string name = raw.sqlite3_bind_parameter_name(st, i).utf8_to_string(); object v;
						if (ctx == null || name == null || !ctx.Vars.TryGetValue(name, out v)) throw new TsqlError("Must declare the scalar variable \"" + name + "\".", 137);
						if (v is bool) v = (bool)v ? 1L : 0L;
						if (v is DateTime) v = Fn.Iso((DateTime)v);
						if (v is decimal || v is float) v = Convert.ToDouble(v);
						if (v is int || v is short || v is byte) v = Convert.ToInt64(v);
						if (v == null || v is DBNull) raw.sqlite3_bind_null(st, i);
						else if (v is long) raw.sqlite3_bind_int64(st, i, (long)v);
						else if (v is double) raw.sqlite3_bind_double(st, i, (double)v);
						else if (v is byte[]) raw.sqlite3_bind_blob(st, i, (byte[])v);
						else raw.sqlite3_bind_text(st, i, v.ToString());
					}
					int cols = raw.sqlite3_column_count(st), rc;
					var rs = new Rowset { Names = new string[cols], Decls = new string[cols] };
					for (int i = 0; i < cols; i++)
					{
						string name = raw.sqlite3_column_name(st, i).utf8_to_string() ?? "";
						bool plain = raw.sqlite3_column_origin_name(st, i).utf8_to_string() != null || Regex.IsMatch(name, @"^[\p{L}_@#][\p{L}\p{N}_@#$]*$");
						rs.Names[i] = plain ? name : "";
						rs.Decls[i] = raw.sqlite3_column_decltype(st, i).utf8_to_string();
					}
					while ((rc = raw.sqlite3_step(st)) == raw.SQLITE_ROW)
					{
						var row = new object[cols];
						for (int i = 0; i < cols; i++)
							switch (raw.sqlite3_column_type(st, i))
							{
								case raw.SQLITE_INTEGER: row[i] = raw.sqlite3_column_int64(st, i); break;
								case raw.SQLITE_FLOAT: row[i] = raw.sqlite3_column_double(st, i); break;
								case raw.SQLITE_TEXT: row[i] = raw.sqlite3_column_text(st, i).utf8_to_string(); break;
								case raw.SQLITE_BLOB: row[i] = raw.sqlite3_column_blob(st, i).ToArray(); break;
							}
						rs.Rows.Add(row);
					}
					if (rc != raw.SQLITE_DONE) throw Err(db);
					changes = cols == 0 ? raw.sqlite3_changes(db) : 0;
					if (cols > 0) r = rs;
				}
				finally { raw.sqlite3_finalize(st); }
				sql = tail;
			}
			return r;
		}

		static TsqlError Err(sqlite3 db)
		{
			string m = raw.sqlite3_errmsg(db).utf8_to_string() ?? "error";
			Match x;
			if ((x = Regex.Match(m, "^no such table: (?:main\\.)?(.*)$")).Success) return new TsqlError("Invalid object name '" + x.Groups[1].Value + "'.", 208);
			if ((x = Regex.Match(m, "^(?:no such column: |table \\S+ has no column named )(.*)$")).Success) return new TsqlError("Invalid column name '" + x.Groups[1].Value + "'.", 207);
			if ((x = Regex.Match(m, "^no such function: (.*)$")).Success) return new TsqlError("'" + x.Groups[1].Value + "' is not a recognized built-in function name.", 195);
			if (m == "incomplete input") return new TsqlError("Incorrect syntax near the end of the statement.", 102);
			if ((x = Regex.Match(m, "^near \"(.*)\": syntax error$")).Success) return new TsqlError("Incorrect syntax near '" + x.Groups[1].Value + "'.", 102);
			if ((x = Regex.Match(m, "^(?:table|view|index) \\[?(.*?)\\]? already exists$")).Success) return new TsqlError("There is already an object named '" + x.Groups[1].Value + "' in the database.", 2714);
			if ((x = Regex.Match(m, "^UNIQUE constraint failed: (\\w+)\\.")).Success) return new TsqlError("Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key in object 'dbo." + x.Groups[1].Value + "'.", 2627);
			if ((x = Regex.Match(m, "^NOT NULL constraint failed: (\\w+)\\.(\\w+)")).Success) return new TsqlError("Cannot insert the value NULL into column '" + x.Groups[2].Value + "', table '" + x.Groups[1].Value + "'; column does not allow nulls.", 515);
			// A SQLite message with no mapping keeps SQLite's wording and number 50000, rather
			// than the message and number SQL Server would raise.
			return new TsqlError(m, m.StartsWith("Conversion failed when converting date") ? 241 : m.StartsWith("Conversion failed") ? 245 : 50000);
		}

		object Scalar(string sqliteExpr, Ctx ctx)
		{
			var r = Sql("SELECT " + sqliteExpr, ctx);
			return r == null || r.Rows.Count == 0 ? null : r.Rows[0][0];
		}

		object Eval(List<Token> expr, Ctx ctx) { return Scalar(Tsql.Sql(Tsql.Level(expr)), ctx); }

		bool Truth(List<Token> cond, Ctx ctx) { return Convert.ToInt64(Scalar("CASE WHEN " + Tsql.Sql(Tsql.Level(cond)) + " THEN 1 ELSE 0 END", ctx) ?? 0L) == 1; }

		List<KeyValuePair<string, bool>> Columns(string table)
		{
			var r = Sql("SELECT p.name, p.pk = 1 AND p.type = 'INTEGER' AND m.sql LIKE '%AUTOINCREMENT%', p.type FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table' AND m.name = " + Tsql.Lit(table) + " COLLATE NOCASE", null);
			return r == null || r.Rows.Count == 0 ? null : r.Rows.Select(x => new KeyValuePair<string, bool>((string)x[0], (long)x[1] == 1)).ToList();
		}

		// ---------- batches ----------
		public void Batch(string text, Ctx ctx) { Run(Tsql.Statements(Tsql.Parse(text)), ctx); }

		void Run(List<Statement> sts, Ctx ctx)
		{
			foreach (var st in sts) { Exec(st, ctx); if (ctx.Returned || ctx.Break) break; }
		}

		void Exec(Statement st, Ctx ctx)
		{
			switch (st.Kind)
			{
				case 'b': Run(st.Body, ctx); break;
				case 'i': if (Truth(st.Tokens, ctx)) Exec(st.Then, ctx); else if (st.Else != null) Exec(st.Else, ctx); break;
				case 'w':
					for (int guard = 0; !ctx.Returned && Truth(st.Tokens, ctx); guard++)
					{
						// SQL Server has no iteration limit, but here a loop whose condition still
						// holds after about a million passes fails.
						if (guard > 1000000) throw new TsqlError("WHILE loop did not end.");
						Exec(st.Then, ctx);
						if (ctx.Break) { ctx.Break = false; break; }
					}
					break;
				default: Simple(st.Tokens, ctx); break;
			}
		}

		void Emit(Rowset r, Ctx ctx)
		{
			if (ctx.Discard) return;
			r.InProc = ctx.InProc; Out.Add(r);
			Out.Add(new Done { Cmd = 0xC1, Count = r.Rows.Count, HasCount = !NoCount, InProc = ctx.InProc });
		}

		void Count(int cmd, long n, Ctx ctx) { if (!ctx.Discard) Out.Add(new Done { Cmd = cmd, Count = n, HasCount = !NoCount, InProc = ctx.InProc }); }

		void Simple(List<Token> t, Ctx ctx)
		{
			long ch;
			switch (t[0].Upper)
			{
				case "SELECT": case "WITH": Select(t, ctx); return;
				case "INSERT": Sql(Tsql.Dml(t, Columns), ctx, out ch); Count(0xC3, ch, ctx); return;
				case "UPDATE": Sql(Tsql.Dml(t, Columns), ctx, out ch); Count(0xC5, ch, ctx); return;
				case "DELETE": Sql(Tsql.Dml(t, Columns), ctx, out ch); Count(0xC4, ch, ctx); return;
				case "CREATE": Create(t, ctx); return;
				case "ALTER": Alter(t, ctx); return;
				case "DROP": Drop(t, ctx); return;
				case "TRUNCATE":
					string tn = Tsql.Level(t).Last().Text;
					Sql("DELETE FROM " + Tsql.QuoteName(tn) + "; DELETE FROM sqlite_sequence WHERE name = " + Tsql.Lit(tn), ctx); return;
				case "SET": Set(t, ctx); return;
				case "DECLARE": Declare(t, ctx); return;
				case "USE":
					string old = Db; Use(t[1].Text);
					Out.Add(new EnvChange { Type = 1, NewDb = Db, OldDb = old }); return;
				case "BEGIN": Begin(); return;
				case "COMMIT": Commit(); return;
				case "ROLLBACK": Rollback(); return;
				case "EXEC": case "EXECUTE": ExecProc(t.Skip(1).ToList(), ctx); return;
				// PRINT only evaluates its expression and sends the client no informational
				// message, unlike SQL Server.
				case "PRINT": Eval(t.Skip(1).ToList(), ctx); return;
				case "RETURN": if (t.Count > 1) ctx.Ret = Eval(t.Skip(1).ToList(), ctx); ctx.Returned = true; return;
				case "BREAK": ctx.Break = true; return;
				// CONTINUE does nothing here, so the rest of the loop body still runs, whereas SQL
				// Server jumps back to the WHILE condition.
				case "CONTINUE": return;
			}
			ExecProc(t, ctx);
		}

		void Select(List<Token> t, Ctx ctx)
		{
			t = t.ToList();
			var assign = new List<string>();
			for (int i = 1; i + 1 < t.Count; i++)
				if (t[i].Kind == 'v' && t[i + 1].Is("=") && (t[i - 1].IsWord("SELECT") || t[i - 1].Is(",") || i >= 2 && t[i - 2].IsWord("TOP")) && (assign.Count > 0 || t[i - 1].IsWord("SELECT") || i >= 2 && t[i - 2].IsWord("TOP")))
				{ assign.Add(t[i].Text); t.RemoveRange(i, 2); }
			var r = Sql(Tsql.Dml(t, Columns), ctx);
			if (assign.Count == 0) { if (r != null) Emit(r, ctx); return; }
			if (r != null && r.Rows.Count > 0)
				for (int i = 0; i < assign.Count; i++) SetVar(ctx, assign[i], r.Rows[r.Rows.Count - 1][i]);
		}

		void SetVar(Ctx ctx, string name, object v)
		{
			string type;
			if (!ctx.Vars.ContainsKey(name)) throw new TsqlError("Must declare the scalar variable \"" + name + "\".", 137);
			ctx.Vars[name] = ctx.Types.TryGetValue(name, out type) && v != null ? Fn.ConvertTo(new[] { type, v }) : v;
		}

		void Set(List<Token> t, Ctx ctx)
		{
			if (t.Count > 2 && t[1].Kind == 'v' && t[2].Is("=")) SetVar(ctx, t[1].Text, Eval(t.Skip(3).ToList(), ctx));
			else if (t.Count > 2 && t[1].IsWord("NOCOUNT")) NoCount = t[2].IsWord("ON");
		}

		void Declare(List<Token> t, Ctx ctx)
		{
			foreach (var d in Tsql.Split(t.Skip(1).ToList()))
			{
				if (d.Count < 2 || d[0].Kind != 'v') throw new TsqlError("Incorrect syntax near 'DECLARE'.", 102);
				int eq = d.FindIndex(x => x.Is("="));
				var type = d.Skip(1).Take((eq < 0 ? d.Count : eq) - 1).Where(x => !x.IsWord("AS")).ToList();
				ctx.Vars[d[0].Text] = null; ctx.Types[d[0].Text] = Tsql.Sql(type);
				if (eq > 0) SetVar(ctx, d[0].Text, Eval(d.Skip(eq + 1).ToList(), ctx));
			}
		}

		// ---------- DDL ----------
		void Create(List<Token> t, Ctx ctx)
		{
			string kind = t.Count > 1 ? t[1].Upper : "";
			if (kind == "TABLE")
			{
				string table, sql = Tsql.CreateTable(t, out table);
				Sql(sql, ctx);
				Sql("INSERT OR REPLACE INTO __objects (name, type, crdate) VALUES (" + Tsql.Lit(table) + ", 'U', getdate())", ctx);
				Triggers(table);
			}
			else if (kind == "VIEW")
			{
				int a = t.FindIndex(x => x.IsWord("AS"));
				var o = Tsql.Level(t.Take(a).ToList());
				Sql("CREATE VIEW " + Tsql.QuoteName(o.Last().Text) + " AS " + Tsql.Dml(t.Skip(a + 1).ToList(), Columns), ctx);
			}
			else if (kind == "PROC" || kind == "PROCEDURE" || kind == "FUNCTION")
			{
				string name = Tsql.Level(t.Skip(2).Take(3).ToList())[0].Text;
				Sql("INSERT OR REPLACE INTO __objects (name, type, crdate, body) VALUES (" + Tsql.Lit(name) + ", '" + (kind == "FUNCTION" ? "FN" : "P") + "', getdate(), " + Tsql.Lit(Tsql.Sql(t)) + ")", ctx);
				if (kind == "FUNCTION") Udf(name);
			}
			else if (kind == "DATABASE") { }
			else if (t.Any(x => x.IsWord("INDEX")))
			{
				var o = Tsql.Level(t);
				int i = o.FindIndex(x => x.IsWord("INDEX")), on = o.FindIndex(x => x.IsWord("ON"));
				Sql("CREATE " + (o.Take(i).Any(x => x.IsWord("UNIQUE")) ? "UNIQUE " : "") + "INDEX IF NOT EXISTS " + Tsql.QuoteName(o[i + 1].Text) + " ON " + Tsql.QuoteName(o[on + 1].Text) + " " + IndexCols(o[on + 2]), ctx);
			}
			else throw new TsqlError("CREATE " + kind + " is not supported by this server.", 156);
		}

		static string IndexCols(Token g) { return "(" + string.Join(", ", Tsql.Split(g.Items).Select(c => Tsql.QuoteName(c[0].Text) + (c.Count > 1 && c[1].IsWord("DESC") ? " DESC" : ""))) + ")"; }

		void Alter(List<Token> t, Ctx ctx)
		{
			string kind = t.Count > 1 ? t[1].Upper : "";
			// ALTER of a view, procedure or function is done as drop then create, so a procedure's
			// crdate and catalog id change, whereas SQL Server keeps create_date on ALTER.
			if (kind != "TABLE") { Drop(new List<Token> { Tsql.Word("DROP"), t[1] }.Concat(t.Skip(2).Take(3)).ToList(), ctx, true); t[0] = Tsql.Word("CREATE"); Create(t, ctx); return; }
			var o = Tsql.Level(t);
			string table = o[2].Text; var rest = o.Skip(3).ToList();
			if (rest.Count > 1 && rest[0].IsWord("ADD") && rest[1].IsWord("CONSTRAINT"))
			{
				int df = rest.FindIndex(x => x.IsWord("DEFAULT")), fr = rest.FindIndex(x => x.IsWord("FOR")), pk = rest.FindIndex(x => x.IsWord("PRIMARY") || x.IsWord("UNIQUE"));
				if (df > 0 && fr > df) SetDefault(table, rest[fr + 1].Text, Tsql.Sql(rest.Skip(df + 1).Take(fr - df - 1)));
				else if (pk > 0) Sql("CREATE UNIQUE INDEX " + Tsql.QuoteName(rest[2].Text) + " ON " + Tsql.QuoteName(table) + " " + IndexCols(rest.First(x => x.Kind == 'g')), ctx);
			}
			else if (rest.Count > 1 && rest[0].IsWord("ADD"))
			{
				foreach (var def in Tsql.Split(rest.Skip(rest[1].IsWord("COLUMN") ? 2 : 1).ToList()))
				{
					string tmp, sql = Tsql.CreateTable(new List<Token> { Tsql.Word("CREATE"), Tsql.Word("TABLE"), Tsql.Word("x"), new Token('g', null, def) }, out tmp);
					Sql("ALTER TABLE " + Tsql.QuoteName(table) + " ADD COLUMN " + sql.Substring(sql.IndexOf('(') + 1, sql.Length - sql.IndexOf('(') - 2), ctx);
				}
				Triggers(table);
			}
			else if (rest.Count > 2 && rest[0].IsWord("DROP") && rest[1].IsWord("CONSTRAINT")) Sql("DROP INDEX IF EXISTS " + Tsql.QuoteName(rest[2].Text), ctx);
			else if (rest.Count > 2 && rest[0].IsWord("DROP")) { Sql("ALTER TABLE " + Tsql.QuoteName(table) + " DROP COLUMN " + Tsql.QuoteName(rest.Last().Text), ctx); Triggers(table); }
			// ALTER COLUMN: SQLite columns take any value; the declared type stays as created
		}

		/// <summary>ALTER TABLE .. ADD CONSTRAINT .. DEFAULT x FOR col: edits the column's DEFAULT in the stored CREATE TABLE.</summary>
		void SetDefault(string table, string col, string expr)
		{
			var r = Sql("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = " + Tsql.Lit(table) + " COLLATE NOCASE", null);
			if (r == null || r.Rows.Count == 0) throw new TsqlError("Invalid object name '" + table + "'.", 208);
			var o = Tsql.Parse((string)r.Rows[0][0]);
			var g = o.First(x => x.Kind == 'g');
			var defs = Tsql.Split(g.Items);
			var d = defs.FirstOrDefault(x => x.Count > 0 && Tsql.Eq(x[0].Text, col));
			if (d == null) throw new TsqlError("Invalid column name '" + col + "'.", 207);
			int k = d.FindIndex(x => x.IsWord("DEFAULT"));
			if (k >= 0) d.RemoveRange(k, 2);
			d.Add(Tsql.Word("DEFAULT")); d.Add(Tsql.Raw("(" + expr + ")"));
			g.Items = defs.SelectMany((x, i) => i == 0 ? x : new[] { new Token('o', ",") }.Concat(x)).ToList();
			long ver = (long)Sql("PRAGMA schema_version", null).Rows[0][0];
			Sql("PRAGMA writable_schema = ON; UPDATE sqlite_master SET sql = " + Tsql.Lit(Tsql.Sql(o)) + " WHERE type = 'table' AND name = " + Tsql.Lit(table) + " COLLATE NOCASE; PRAGMA schema_version = " + (ver + 1) + "; PRAGMA writable_schema = OFF;", null);
		}

		void Drop(List<Token> t, Ctx ctx, bool quiet = false)
		{
			string kind = t[1].Upper;
			var o = Tsql.Level(t.Skip(2).ToList());
			bool ifx = quiet || o.Count > 1 && o[0].IsWord("IF") && o[1].IsWord("EXISTS");
			var names = Tsql.Split(o.Skip(ifx && o.Count > 1 && o[0].IsWord("IF") ? 2 : 0).ToList()).Select(x => x.Last().Text).ToList();
			foreach (var n in names)
			{
				if (kind == "TABLE" || kind == "VIEW" || kind == "INDEX")
					Sql("DROP " + kind + (ifx ? " IF EXISTS " : " ") + Tsql.QuoteName(n), ctx);
				else if (kind == "PROC" || kind == "PROCEDURE" || kind == "FUNCTION")
				{
					if (Sql("SELECT name FROM __objects WHERE name = " + Tsql.Lit(n), ctx).Rows.Count == 0 && !ifx)
						throw new TsqlError("Cannot drop the " + kind.ToLowerInvariant() + " '" + n + "', because it does not exist or you do not have permission.", 3701);
				}
				Sql("DELETE FROM __objects WHERE name = " + Tsql.Lit(n), ctx);
			}
		}

		/// <summary>Triggers that store what SQL Server would: datetimes as ISO text, numbers as numbers.</summary>
		void Triggers(string table, bool create = true)
		{
			foreach (var tr in Sql("SELECT name FROM sqlite_master WHERE type = 'trigger' AND tbl_name = " + Tsql.Lit(table) + " COLLATE NOCASE AND name LIKE '!_!_fix!_%' ESCAPE '!'", null).Rows)
				Sql("DROP TRIGGER " + Tsql.QuoteName((string)tr[0]), null);
			if (!create) return;
			var cols = Sql("SELECT name, type FROM pragma_table_info(" + Tsql.Lit(table) + ")", null).Rows
				.Select(x => new { n = Tsql.QuoteName((string)x[0]), k = Kind((string)x[1]) }).Where(x => x.k != null).ToList();
			if (cols.Count == 0) return;
			string set = string.Join(", ", cols.Select(c => c.n + " = tsql_fix('" + c.k + "', NEW." + c.n + ")"));
			string when = string.Join(" OR ", cols.Select(c => "typeof(NEW." + c.n + ") = 'text'" + (c.k == "d" ?
				" AND NEW." + c.n + " NOT GLOB '[0-9][0-9][0-9][0-9]-[0-1][0-9]-[0-3][0-9] [0-2][0-9]:[0-5][0-9]:[0-5][0-9].[0-9][0-9][0-9]' OR typeof(NEW." + c.n + ") IN ('integer', 'real')" :
				c.k[0] == 'n' ? " OR typeof(NEW." + c.n + ") = 'real' AND NEW." + c.n + " <> round(NEW." + c.n + ", " + c.k.Substring(1) + ")" :
				c.k == "i" ? " OR typeof(NEW." + c.n + ") = 'real'" : "")));
			string body = " WHEN " + when + " BEGIN UPDATE " + Tsql.QuoteName(table) + " SET " + set + " WHERE rowid = NEW.rowid; END;";
			Sql("CREATE TRIGGER " + Tsql.QuoteName("__fix_i_" + table) + " AFTER INSERT ON " + Tsql.QuoteName(table) + body +
				"CREATE TRIGGER " + Tsql.QuoteName("__fix_u_" + table) + " AFTER UPDATE OF " + string.Join(", ", cols.Select(c => c.n)) + " ON " + Tsql.QuoteName(table) + body, null);
		}

		static string Kind(string decl)
		{
			string t = ((string)Fn.ColType(decl, "name"));
			if (decl == "INTEGER") return null;
			if (t.Contains("date")) return "d";
			if (t.EndsWith("int")) return Regex.IsMatch(decl ?? "", "int", RegexOptions.IgnoreCase) ? "i" : null;
			if (t == "bit") return "b";
			if (t.Contains("money") || t == "decimal" || t == "numeric") return "n" + Fn.ColType(decl, "scale"); // rounded to the scale
			if (t == "float" || t == "real") return "f";
			return null;
		}

		// ---------- transactions ----------
		/// <summary>Takes the write lock at once (waiting up to the busy timeout, as SQL Server waits for its locks): a deferred
		/// transaction that has read cannot write once another connection has committed (WAL: "database is locked").</summary>
		public void Begin()
		{
			if (trancount++ == 0) { Sql("BEGIN IMMEDIATE", null); tranId++; Out.Add(new EnvChange { Type = 8, Tran = tranId }); }
		}

		public void Commit()
		{
			if (trancount == 0) throw new TsqlError("The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3902);
			if (--trancount == 0) { Sql("COMMIT", null); Out.Add(new EnvChange { Type = 9, Tran = tranId }); }
		}

		public void Rollback()
		{
			if (trancount == 0) throw new TsqlError("The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3903);
			trancount = 0;
			if (raw.sqlite3_get_autocommit(conn.Handle) == 0) Sql("ROLLBACK", null);
			Out.Add(new EnvChange { Type = 10, Tran = tranId });
		}

		/// <summary>Connection reset from the client's pool.</summary>
		public void Reset(string loginDb)
		{
			if (trancount > 0) { trancount = 0; if (raw.sqlite3_get_autocommit(conn.Handle) == 0) Sql("ROLLBACK", null); }
			NoCount = false;
			if (!Tsql.Eq(Db, loginDb)) { string old = Db; Use(loginDb); Out.Add(new EnvChange { Type = 1, NewDb = Db, OldDb = old }); }
		}

		// ---------- procedures and functions ----------
		void ExecProc(List<Token> t, Ctx ctx)
		{
			if (t.Count > 0 && t[0].Kind == 'g') { Batch(Convert.ToString(Eval(t[0].Items, ctx)), new Ctx { InProc = ctx.InProc, Discard = ctx.Discard }); return; }
			if (t.Count > 2 && t[0].Kind == 'v' && t[1].Is("=")) t = t.Skip(2).ToList();
			int k = 1; while (k + 1 < t.Count && t[k].Is(".") && t[k + 1].Name) k += 2;
			string name = t[k - 1].Text;
			var args = new List<KeyValuePair<string, object>>();
			if (k < t.Count)
				foreach (var a in Tsql.Split(t.Skip(k).ToList()))
				{
					if (a.Count == 0) continue;
					bool named = a.Count > 2 && a[0].Kind == 'v' && a[1].Is("=");
					var e = a.Skip(named ? 2 : 0).Where(x => !x.IsWord("OUTPUT") && !x.IsWord("OUT")).ToList();
					args.Add(new KeyValuePair<string, object>(named ? a[0].Text : null, e.Count == 1 && e[0].IsWord("DEFAULT") ? DBNull.Value : Eval(e, ctx)));
				}
			Invoke(name, args, ctx);
		}

		/// <summary>Runs a procedure by name (from EXEC or an RPC request).</summary>
		public void Invoke(string name, List<KeyValuePair<string, object>> args, Ctx ctx)
		{
			if (Tsql.Eq(name, "sp_rename")) { Rename(Convert.ToString(args[0].Value), Convert.ToString(args[1].Value), args.Count > 2 ? Convert.ToString(args[2].Value) : "OBJECT"); return; }
			if (Tsql.Eq(name, "sp_executesql"))
			{
				var c = new Ctx { InProc = true, Discard = ctx.Discard };
				foreach (var a in args.Skip(2)) c.Vars[a.Key] = a.Value;
				Batch(Convert.ToString(args[0].Value), c); return;
			}
			var r = Sql("SELECT body FROM __objects WHERE type = 'P' AND name = " + Tsql.Lit(name), ctx);
			if (r == null || r.Rows.Count == 0) throw new TsqlError("Could not find stored procedure '" + name + "'.", 2812);
			Call(Tsql.Parse((string)r.Rows[0][0]), args, new Ctx { InProc = true, Discard = ctx.Discard });
		}

		void Rename(string from, string to, string kind)
		{
			if (Tsql.Eq(kind, "COLUMN"))
			{
				var p = from.Split('.');
				string tbl = Fn.ObjName(p[p.Length - 2]), col = p[p.Length - 1].Trim('[', ']');
				Sql("ALTER TABLE " + Tsql.QuoteName(tbl) + " RENAME COLUMN " + Tsql.QuoteName(col) + " TO " + Tsql.QuoteName(Fn.ObjName(to)), null);
				Triggers(tbl); return;
			}
			from = Fn.ObjName(from); to = Fn.ObjName(to);
			Triggers(from, false); // views keep naming the old table, as in SQL Server
			Sql("ALTER TABLE " + Tsql.QuoteName(from) + " RENAME TO " + Tsql.QuoteName(to) + "; UPDATE __objects SET name = " + Tsql.Lit(to) + " WHERE name = " + Tsql.Lit(from), null);
			Triggers(to);
		}

		/// <summary>Runs a stored CREATE PROCEDURE/FUNCTION text with the given arguments; returns what RETURN gave.</summary>
		object Call(List<Token> t, List<KeyValuePair<string, object>> args, Ctx c)
		{
			bool fn = t[1].IsWord("FUNCTION");
			int p = 2; while (p < t.Count && (t[p].Name || t[p].Is("."))) p++;
			int end = t.FindIndex(p, x => x.IsWord(fn ? "RETURNS" : "AS"));
			var head = t.Skip(p).Take(end - p).ToList();
			if (head.Count == 1 && head[0].Kind == 'g') head = head[0].Items;
			var prms = Tsql.Split(head).Where(x => x.Count > 0 && x[0].Kind == 'v').ToList();
			for (int i = 0; i < prms.Count; i++)
			{
				var d = prms[i]; string name = d[0].Text;
				int eq = d.FindIndex(x => x.Is("="));
				var named = args.FirstOrDefault(a => Tsql.Eq(a.Key, name));
				bool given = named.Key != null || i < args.Count && args[i].Key == null;
				object v = named.Key != null ? named.Value : given ? args[i].Value : null;
				c.Vars[name] = null; c.Types[name] = Tsql.Sql(d.Skip(1).Take((eq < 0 ? d.Count : eq) - 1).Where(x => !x.IsWord("AS") && !x.IsWord("OUTPUT") && !x.IsWord("OUT")));
				if ((!given || v is DBNull) && eq > 0) v = Eval(d.Skip(eq + 1).ToList(), c);
				else if (!given) throw new TsqlError("Procedure or function expects parameter '" + name + "', which was not supplied.", 201);
				SetVar(c, name, v is DBNull ? null : v);
			}
			int asAt = t.FindIndex(end, x => x.IsWord("AS"));
			bool nocount = NoCount;
			try { Run(Tsql.Statements(t.Skip(asAt + 1).ToList()), c); } finally { NoCount = nocount; }
			return c.Ret;
		}

		void Udf(string name)
		{
			var body = Tsql.Parse((string)Sql("SELECT body FROM __objects WHERE type = 'FN' AND name = " + Tsql.Lit(name), null).Rows[0][0]);
			conn.CreateFunction<object>(name, a => Call(body, a.Select(x => new KeyValuePair<string, object>(null, x is DBNull ? null : x)).ToList(), new Ctx { Discard = true }));
		}
	}
}
