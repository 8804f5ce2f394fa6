// T-SQL -> SQLite: tokenizer, statement splitter and the rewrites of the SQL Server stand-in (see Program.cs).
// Text is tokenized first (string literals, [names], comments stay intact), parentheses become nested groups,
// and every rewrite works on that tree, so nothing inside a literal is ever touched.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
	public class TsqlError : Exception
	{
		public readonly int Number;
		public TsqlError(string msg, int number = 50000) : base(msg) { Number = number; }
	}

	/// <summary>A token or a parenthesised group. Kind: w word, q [quoted] name, s string, n number, v @variable, o operator, g group, r raw SQLite text.</summary>
	public sealed class Token
	{
		public char Kind; public string Text; public List<Token> Items;
		public Token(char kind, string text, List<Token> items = null) { Kind = kind; Text = text; Items = items; }
		public bool Is(string op) { return Kind == 'o' && Text == op; }
		public bool IsWord(string w) { return Kind == 'w' && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase); }
		public string Upper { get { return Kind == 'w' ? Text.ToUpperInvariant() : ""; } }
		public bool Name { get { return Kind == 'w' || Kind == 'q'; } }
		public override string ToString() { return Tsql.Sql(this); }
	}

	/// <summary>A statement of a batch: plain, IF/WHILE or BEGIN..END block.</summary>
	public sealed class Statement
	{
		public char Kind; // s simple, i if, w while, b block
		public List<Token> Tokens; public Statement Then, Else; public List<Statement> Body;
	}

	public static class Tsql
	{
		public static Token Raw(string t) { return new Token('r', t); }
		public static Token Word(string t) { return new Token('w', t); }

		// ---------- tokenizer ----------
		static bool WordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$'; }

		public static List<Token> Parse(string s)
		{
			var flat = new List<Token>();
			int i = 0, n = s.Length;
			while (i < n)
			{
				char c = s[i];
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
				if (c == '/' && i + 1 < n && s[i + 1] == '*')
				{
					int d = 0;
					do
					{
						if (i + 1 < n && s[i] == '/' && s[i + 1] == '*') { d++; i += 2; }
						else if (i + 1 < n && s[i] == '*' && s[i + 1] == '/') { d--; i += 2; }
						else i++;
					} while (d > 0 && i < n);
					continue;
				}
				if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
				if (c == '\'' || c == '[' || c == '"')
				{
					char close = c == '[' ? ']' : c;
					var sb = new StringBuilder(); int j = i + 1;
					while (true)
					{
						if (j >= n) throw new TsqlError(c == '\'' ? "Unclosed quotation mark after the character string '" + sb + "'." : "Unclosed identifier " + sb, 105);
						if (s[j] == close) { if (j + 1 < n && s[j + 1] == close) { sb.Append(close); j += 2; continue; } break; }
						sb.Append(s[j++]);
					}
					flat.Add(new Token(c == '\'' ? 's' : 'q', sb.ToString())); i = j + 1; continue;
				}
				if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
				{
					int j = i;
					if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X')) { j += 2; while (j < n && Uri.IsHexDigit(s[j])) j++; }
					else
					{
						while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
						if (j < n && (s[j] == 'e' || s[j] == 'E') && j + 1 < n && (char.IsDigit(s[j + 1]) || s[j + 1] == '-' || s[j + 1] == '+')) { j += 2; while (j < n && char.IsDigit(s[j])) j++; }
					}
					flat.Add(new Token('n', s.Substring(i, j - i))); i = j; continue;
				}
				if (c == '@' || WordChar(c))
				{
					int j = i + 1;
					if (c == '@' && j < n && s[j] == '@') j++;
					while (j < n && WordChar(s[j])) j++;
					flat.Add(new Token(c == '@' ? 'v' : 'w', s.Substring(i, j - i))); i = j; continue;
				}
				string two = i + 1 < n ? s.Substring(i, 2) : "";
				if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||") { flat.Add(new Token('o', two)); i += 2; continue; }
				flat.Add(new Token('o', c.ToString())); i++;
			}
			// nest parentheses
			var stack = new Stack<List<Token>>(); var cur = new List<Token>();
			foreach (var t in flat)
			{
				if (t.Is("(")) { stack.Push(cur); cur = new List<Token>(); }
				else if (t.Is(")"))
				{
					if (stack.Count == 0) throw new TsqlError("Incorrect syntax near ')'.", 102);
					var g = new Token('g', null, cur); cur = stack.Pop(); cur.Add(g);
				}
				else cur.Add(t);
			}
			if (stack.Count > 0) throw new TsqlError("Incorrect syntax near '('.", 102);
			return cur;
		}

		// ---------- output ----------
		public static string Sql(Token x)
		{
			switch (x.Kind)
			{
				case 'q': return x.Text.Contains("]") ? "\"" + x.Text.Replace("\"", "\"\"") + "\"" : "[" + x.Text + "]";
				case 's': return "'" + x.Text.Replace("'", "''") + "'";
				case 'g': return "(" + Sql(x.Items) + ")";
				default: return x.Text;
			}
		}

		public static string Sql(IEnumerable<Token> xs)
		{
			var sb = new StringBuilder(); Token prev = null;
			foreach (var x in xs)
			{
				if (prev != null && !x.Is(".") && !prev.Is(".") && !(x.Kind == 'g' && prev.Kind == 'w') && !x.Is(",")) sb.Append(' ');
				sb.Append(Sql(x)); prev = x;
			}
			return sb.ToString();
		}

		public static string QuoteName(string name) { return "[" + name.Replace("]", "") + "]"; }
		public static string Lit(string s) { return "'" + s.Replace("'", "''") + "'"; }

		public static List<List<Token>> Split(List<Token> xs, string sep = ",")
		{
			var r = new List<List<Token>> { new List<Token>() };
			foreach (var x in xs) { if (x.Is(sep)) r.Add(new List<Token>()); else r[r.Count - 1].Add(x); }
			return r;
		}

		// ---------- statements ----------
		static readonly HashSet<string> Starters = new HashSet<string> { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "IF", "WHILE", "EXEC", "EXECUTE", "USE", "TRUNCATE", "DECLARE", "PRINT", "RETURN", "BEGIN", "COMMIT", "ROLLBACK", "SET", "GO", "BREAK", "CONTINUE" };

		public static List<Statement> Statements(List<Token> xs)
		{
			var r = new List<Statement>(); int p = 0;
			while (p < xs.Count)
			{
				if (xs[p].Is(";") || xs[p].IsWord("GO")) { p++; continue; }
				r.Add(Statement(xs, ref p));
			}
			return r;
		}

		static bool Tran(List<Token> xs, int p) { return p + 1 < xs.Count && (xs[p + 1].IsWord("TRAN") || xs[p + 1].IsWord("TRANSACTION")); }

		static Statement Statement(List<Token> xs, ref int p)
		{
			var w = xs[p].Upper;
			if (w == "BEGIN" && !Tran(xs, p))
			{
				var b = new Statement { Kind = 'b', Body = new List<Statement>() }; p++;
				while (p < xs.Count && !xs[p].IsWord("END"))
				{
					if (xs[p].Is(";")) { p++; continue; }
					b.Body.Add(Statement(xs, ref p));
				}
				p++; return b;
			}
			if (w == "IF" || w == "WHILE")
			{
				int s = ++p;
				while (p < xs.Count && !(p > s && xs[p].Kind == 'w' && Starters.Contains(xs[p].Upper))) p++;
				var st = new Statement { Kind = w == "IF" ? 'i' : 'w', Tokens = xs.GetRange(s, p - s) };
				if (p >= xs.Count) throw new TsqlError("Incorrect syntax near the end of the batch.", 102);
				st.Then = Statement(xs, ref p);
				while (p < xs.Count && xs[p].Is(";")) p++;
				if (w == "IF" && p < xs.Count && xs[p].IsWord("ELSE")) { p++; st.Else = Statement(xs, ref p); }
				return st;
			}
			int start = p;
			if ((w == "CREATE" || w == "ALTER") && p + 1 < xs.Count && Regex.IsMatch(xs[p + 1].Upper, "^(PROC|PROCEDURE|FUNCTION|VIEW|TRIGGER)$"))
				p = xs.Count;
			else
			{
				int cases = 0; p++;
				for (; p < xs.Count; p++)
				{
					var x = xs[p];
					if (x.Is(";")) break;
					if (x.IsWord("CASE")) cases++;
					else if (x.IsWord("END")) { if (cases > 0) cases--; else break; }
					else if (x.IsWord("ELSE") && cases == 0) break;
					else if (x.Kind == 'w' && StartsNew(xs, start, p)) break;
				}
			}
			return new Statement { Kind = 's', Tokens = xs.GetRange(start, p - start) };
		}

		static bool StartsNew(List<Token> xs, int start, int p)
		{
			string w = xs[p].Upper, first = xs[start].Upper, prev = xs[p - 1].Upper;
			if (!Starters.Contains(w) || first == "BEGIN" && (w == "TRAN" || w == "TRANSACTION")) return false;
			if ((prev == "ON" || prev == "FOR" || prev == "INSTEAD" || prev == "OF") && (w == "DELETE" || w == "UPDATE" || w == "INSERT")) return false;
			bool seen(string k) { for (int i = start + 1; i < p; i++) if (xs[i].IsWord(k)) return true; return false; }
			switch (w)
			{
				case "SELECT":
					if (prev == "UNION" || prev == "ALL" || prev == "EXCEPT" || prev == "INTERSECT") return false;
					if (first == "INSERT" && !seen("VALUES") && !seen("SELECT")) return false;
					return true;
				case "SET": return !(first == "UPDATE" && !seen("SET")) && prev != "DELETE" && prev != "UPDATE";
				case "DROP": case "ALTER": // ALTER TABLE t ALTER COLUMN / DROP COLUMN|CONSTRAINT
					return !(first == "ALTER" && p + 1 < xs.Count && (xs[p + 1].IsWord("COLUMN") || xs[p + 1].IsWord("CONSTRAINT")));
				case "IF": return !(prev == "TABLE" || prev == "VIEW" || prev == "INDEX" || prev == "PROCEDURE" || prev == "PROC" || prev == "FUNCTION");
				case "COMMIT": case "ROLLBACK": return true;
				default: return true;
			}
		}

		// ---------- expression-level rewrites ----------
		static readonly HashSet<string> Kw = new HashSet<string> { "SELECT", "WHERE", "AND", "OR", "NOT", "WHEN", "THEN", "ELSE", "ON", "SET", "BY", "RETURN", "IN", "LIKE", "IS", "AS", "VALUES", "HAVING", "DISTINCT", "TOP", "CASE", "BETWEEN", "EXISTS", "FROM", "JOIN", "PRINT", "IF", "WHILE", "ALL", "ANY", "SOME", "UNION", "INTO", "TABLE", "EXEC", "EXECUTE", "USING", "OVER" };
		static bool IsKw(Token x) { return x.Kind == 'w' && Kw.Contains(x.Upper); }
		static bool OperandEnd(Token x) { return x.Kind == 'q' || x.Kind == 's' || x.Kind == 'n' || x.Kind == 'v' || x.Kind == 'g' || x.Kind == 'r' || x.Kind == 'w' && !IsKw(x); }
		static readonly HashSet<string> Hints = new HashSet<string> { "NOLOCK", "HOLDLOCK", "TABLOCK", "TABLOCKX", "ROWLOCK", "UPDLOCK", "PAGLOCK", "READPAST", "XLOCK", "READUNCOMMITTED", "READCOMMITTED", "SERIALIZABLE", "REPEATABLEREAD" };

		/// <summary>Rewrites one level (and, first, every group inside it) from T-SQL into SQLite.</summary>
		public static List<Token> Level(List<Token> xs)
		{
			xs = xs.Select(x => x.Kind == 'g' ? new Token('g', null, Level(x.Items)) : x).ToList();
			var o = new List<Token>();
			for (int i = 0; i < xs.Count; i++)
			{
				var x = xs[i]; var nx = i + 1 < xs.Count ? xs[i + 1] : null;
				if (x.Name && string.Equals(x.Text, "dbo", StringComparison.OrdinalIgnoreCase) && nx != null && nx.Is(".")) { i++; continue; }
				if (x.IsWord("sys") && nx != null && nx.Is(".") && i + 2 < xs.Count) { o.Add(Word("sys_" + xs[i + 2].Text)); i += 2; continue; }
				if (x.Kind == 'v' && x.Text.StartsWith("@@"))
				{
					switch (x.Text.ToUpperInvariant())
					{
						case "@@IDENTITY": o.Add(Raw("last_insert_rowid()")); continue;
						case "@@ROWCOUNT": o.Add(Raw("changes()")); continue;
						case "@@VERSION": o.Add(Raw("tsql_version()")); continue;
						// @@ERROR, @@TRANCOUNT and @@NESTLEVEL always become 0 here. In SQL Server
						// they report the last statement's error number, the count of open
						// transactions and the current nesting level of procedure calls.
						case "@@ERROR": case "@@TRANCOUNT": case "@@NESTLEVEL": o.Add(Raw("0")); continue;
						// @@SPID is always 51 here, whereas SQL Server returns the current
						// session's own id.
						case "@@SPID": o.Add(Raw("51")); continue;
					}
				}
				if (x.Kind == 'w' && nx != null && nx.Kind == 'g') { var f = Func(x, nx); if (f != null) { o.Add(f); i++; continue; } }
				// Table hints after WITH are dropped and take no effect here. In SQL Server, hints
				// such as NOLOCK or UPDLOCK change how the table is locked and read.
				if (x.IsWord("WITH") && nx != null && nx.Kind == 'g' && nx.Items.Count > 0 && nx.Items.All(h => h.Is(",") || Hints.Contains(h.Upper))) { i++; continue; }
				if (x.Kind == 'g' && x.Items.Count > 0 && x.Items.All(h => h.Is(",") || Hints.Contains(h.Upper))) continue;
				// Whatever collation name follows COLLATE is replaced by NOCASE. In SQL Server the
				// named collation decides case, accent and sort rules, so a case-sensitive
				// collation compares differently there.
				if (x.IsWord("COLLATE") && nx != null) { o.Add(x); o.Add(Word("NOCASE")); i++; continue; }
				o.Add(x);
			}
			Top(o); Alias(o); Plus(o); Dates(o);
			return o;
		}

		/// <summary>SELECT a.[Id] -> SELECT a.[Id] AS [Id]: result columns are named as the query writes them, as in SQL Server.</summary>
		static void Alias(List<Token> o)
		{
			for (int i = o.Count - 1; i >= 0; i--)
			{
				if (!o[i].IsWord("SELECT")) continue;
				int j = i + 1;
				if (j < o.Count && (o[j].IsWord("DISTINCT") || o[j].IsWord("ALL"))) j++;
				int e = j;
				while (e < o.Count && !Regex.IsMatch(o[e].Upper, "^(FROM|INTO|WHERE|UNION|EXCEPT|INTERSECT|ORDER|GROUP|HAVING)$")) e++;
				for (int b = e - 1, a = e - 1; a >= j - 1; a--)
				{
					if (a >= j && !o[a].Is(",")) continue;
					int n = b - a;
					if (n == 1 && o[b].Name && !o[b].IsWord("NULL") || n == 3 && o[a + 1].Name && o[a + 2].Is(".") && o[b].Name)
						o.InsertRange(b + 1, new[] { Word("AS"), new Token('q', o[b].Text) });
					b = a - 1;
				}
			}
		}

		static Token Func(Token f, Token g)
		{
			var a = Split(g.Items);
			switch (f.Upper)
			{
				case "ISNULL": return Raw("ifnull" + Sql(g));
				// SCOPE_IDENTITY maps to the same call as @@IDENTITY here. In SQL Server,
				// SCOPE_IDENTITY ignores identity values that triggers insert, while @@IDENTITY
				// does not.
				case "SCOPE_IDENTITY": return Raw("last_insert_rowid()");
				case "LEFT": case "RIGHT": return Raw("tsql_" + f.Upper.ToLowerInvariant() + Sql(g));
				case "CONVERT":
					return Raw("tsql_convert(" + Lit(Sql(a[0])) + ", " + string.Join(", ", a.Skip(1).Select(Sql)) + ")");
				case "CAST":
					int k = g.Items.FindLastIndex(t => t.IsWord("AS"));
					if (k < 0) return null;
					string type = Sql(g.Items.Skip(k + 1)), e = Sql(g.Items.Take(k));
					if (Regex.IsMatch(type, "^(datetime|smalldatetime|date|datetime2)", RegexOptions.IgnoreCase)) return Raw("tsql_convert('datetime', " + e + ")");
					if (Regex.IsMatch(type, "^(n?varchar|n?char|n?text)", RegexOptions.IgnoreCase)) return Raw("CAST(" + e + " AS TEXT)");
					return null;
				case "DATEDIFF": case "DATEADD": case "DATEPART": case "DATENAME":
					if (g.Items.Count > 0 && g.Items[0].Kind == 'w') g.Items[0] = new Token('s', g.Items[0].Text);
					return Raw(f.Text + Sql(g));
				case "OBJECT_ID": return Raw("(SELECT id FROM sysobjects WHERE name = tsql_objname(" + Sql(a[0]) + "))");
				case "IDENT_CURRENT": return Raw("(SELECT seq FROM sqlite_sequence WHERE name = tsql_objname(" + Sql(a[0]) + "))");
				case "OBJECTPROPERTY":
					string p = a.Count > 1 && a[1].Count == 1 ? a[1][0].Text.ToUpperInvariant() : "";
					// Only IsView, IsProcedure, IsTable and IsUserTable are known here; any other
					// property name gives xtype '?' and so 0. SQL Server answers each property it
					// defines.
					string xt = p == "ISVIEW" ? "V" : p == "ISPROCEDURE" ? "P" : p == "ISTABLE" || p == "ISUSERTABLE" ? "U" : "?";
					return Raw("(CASE WHEN (" + Sql(a[0]) + ") IN (SELECT id FROM sysobjects WHERE xtype = '" + xt + "') THEN 1 ELSE 0 END)"); // argument stays in the outer scope
				case "COLUMNPROPERTY":
					if (a.Count < 3) return null;
					string cp = a[2].Count == 1 ? a[2][0].Text.ToUpperInvariant() : "";
					string col = cp == "PRECISION" ? "prec" : cp == "SCALE" ? "scale" : cp == "ISIDENTITY" ? "(status = 128)" : cp == "ALLOWSNULL" ? "isnullable" : "NULL";
					return Raw("(SELECT " + col + " FROM syscolumns WHERE id = (" + Sql(a[0]) + ") AND name = (" + Sql(a[1]) + "))");
			}
			return null;
		}

		/// <summary>SELECT [DISTINCT] TOP n|(expr) ... -> SELECT ... LIMIT n (at the end of that SELECT).</summary>
		static void Top(List<Token> o)
		{
			for (int i = 0; i < o.Count; i++)
			{
				if (!o[i].IsWord("SELECT")) continue;
				int j = i + 1;
				if (j < o.Count && (o[j].IsWord("DISTINCT") || o[j].IsWord("ALL"))) j++;
				if (j + 1 >= o.Count || !o[j].IsWord("TOP")) continue;
				var lim = o[j + 1]; int rm = 2;
				if (lim.Is("-")) throw new TsqlError("A TOP N value may not be negative.", 1060);
				bool pct = j + 2 < o.Count && o[j + 2].IsWord("PERCENT");
				if (pct) rm++;
				// WITH TIES is removed and a plain LIMIT n is applied. In SQL Server, rows that
				// tie with the last returned row on the ORDER BY columns are also returned.
				if (j + rm + 1 < o.Count && o[j + rm].IsWord("WITH") && o[j + rm + 1].IsWord("TIES")) rm += 2;
				o.RemoveRange(j, rm);
				// TOP n PERCENT is removed with no LIMIT added, so every row comes back. SQL
				// Server returns only that percentage of the rows.
				if (pct) continue;
				int e = j;
				while (e < o.Count && !(o[e].IsWord("UNION") || o[e].IsWord("EXCEPT") || o[e].IsWord("INTERSECT"))) e++;
				bool part = e < o.Count || i > 0 && (o[i - 1].IsWord("UNION") || o[i - 1].IsWord("ALL") || o[i - 1].IsWord("EXCEPT") || o[i - 1].IsWord("INTERSECT"));
				if (!part) { o.InsertRange(e, new[] { Word("LIMIT"), lim }); continue; }
				var r = Raw("SELECT * FROM (" + Sql(o.GetRange(i, e - i)) + " LIMIT " + Sql(lim) + ")"); // TOP of one part of a UNION
				o.RemoveRange(i, e - i); o.Insert(i, r);
			}
		}

		static int PrimStart(List<Token> o, int j)
		{
			if (o[j].IsWord("END"))
			{
				for (int k = j, d = 0; k >= 0; k--)
				{
					if (o[k].IsWord("END")) d++;
					else if (o[k].IsWord("CASE") && --d == 0) return k;
				}
				return j;
			}
			int p = j;
			if (o[p].Kind == 'g' && p > 0 && o[p - 1].Kind == 'w' && !IsKw(o[p - 1])) p--;
			while (p >= 2 && o[p - 1].Is(".") && o[p - 2].Name) p -= 2;
			return p;
		}

		static int TermStart(List<Token> o, int j)
		{
			int k = PrimStart(o, j);
			while (k >= 2 && (o[k - 1].Is("*") || o[k - 1].Is("/") || o[k - 1].Is("%")) && OperandEnd(o[k - 2])) k = PrimStart(o, k - 2);
			return k;
		}

		static int PrimEnd(List<Token> o, int j)
		{
			if ((o[j].Is("-") || o[j].Is("+") || o[j].Is("~")) && j + 1 < o.Count) return PrimEnd(o, j + 1);
			if (o[j].IsWord("CASE"))
			{
				for (int k = j, d = 0; k < o.Count; k++)
				{
					if (o[k].IsWord("CASE")) d++;
					else if (o[k].IsWord("END") && --d == 0) return k;
				}
				return o.Count - 1;
			}
			int p = j;
			while (p + 2 < o.Count && o[p + 1].Is(".")) p += 2;
			if (p + 1 < o.Count && o[p + 1].Kind == 'g' && o[p].Kind == 'w' && !IsKw(o[p])) p++;
			return p;
		}

		static int TermEnd(List<Token> o, int j)
		{
			int k = PrimEnd(o, j);
			while (k + 2 < o.Count && (o[k + 1].Is("*") || o[k + 1].Is("/") || o[k + 1].Is("%"))) k = PrimEnd(o, k + 2);
			return k;
		}

		/// <summary>a + b: string concatenation or addition, decided per row by tsql_add (SQL Server decides by type).</summary>
		static void Plus(List<Token> o)
		{
			for (int i = 1; i < o.Count; i++)
			{
				if (!o[i].Is("+") || !OperandEnd(o[i - 1]) || i + 1 >= o.Count) continue;
				int s = TermStart(o, i - 1);
				while (s >= 2 && o[s - 1].Is("-") && OperandEnd(o[s - 2])) s = TermStart(o, s - 2);
				if (s >= 1 && o[s - 1].Is("-") && (s == 1 || !OperandEnd(o[s - 2]))) s--; // unary minus of the first term
				int e = TermEnd(o, s);
				string acc = Sql(o.GetRange(s, e - s + 1));
				int p = e + 1;
				while (p + 1 < o.Count && (o[p].Is("+") || o[p].Is("-")))
				{
					int te = TermEnd(o, p + 1);
					string t = Sql(o.GetRange(p + 1, te - p));
					acc = o[p].Is("+") ? "tsql_add(" + acc + ", " + t + ")" : "(" + acc + " - " + t + ")";
					p = te + 1;
				}
				o.RemoveRange(s, p - s); o.Insert(s, Raw(acc)); i = s;
			}
		}

		static readonly Regex DateLit = new Regex(@"^(\d{4}[-/]\d{1,2}[-/]\d{1,2}|\d{1,2}/\d{1,2}/\d{4})( \d{1,2}:\d{1,2}(:\d{1,2}(\.\d{1,3})?)?( ?[AP]M)?)?$");
		static bool Cmp(Token x) { return x.Kind == 'o' && (x.Text == "=" || x.Text == "<" || x.Text == ">" || x.Text == "<=" || x.Text == ">=" || x.Text == "<>" || x.Text == "!="); }

		/// <summary>'2009-1-1' next to a comparison is compared as a datetime: written the way datetimes are stored.</summary>
		static void Dates(List<Token> o)
		{
			for (int i = 0; i < o.Count; i++)
			{
				if (o[i].Kind != 's' || !DateLit.IsMatch(o[i].Text)) continue;
				bool near = i > 0 && Cmp(o[i - 1]) || i + 1 < o.Count && Cmp(o[i + 1]) || i > 0 && o[i - 1].IsWord("BETWEEN") || i > 2 && o[i - 1].IsWord("AND") && o[i - 3].IsWord("BETWEEN");
				DateTime d;
				if (near && Fn.TryDate(o[i].Text, out d)) o[i] = new Token('s', Fn.Iso(d));
			}
		}

		// ---------- statement-level rewrites ----------
		/// <summary>Translates a DML/SELECT statement. cols(table) gives (name, isIdentity) of a table's columns, or null.</summary>
		public static string Dml(List<Token> t, Func<string, List<KeyValuePair<string, bool>>> cols)
		{
			var o = Level(t);
			if (o.Count > 1 && o[0].IsWord("DELETE") && !o[1].IsWord("FROM")) o.Insert(1, Word("FROM"));
			if (o.Count > 1 && o[0].IsWord("INSERT") && !o[1].IsWord("INTO")) o.Insert(1, Word("INTO"));
			if (o.Count > 3 && o[0].IsWord("INSERT") && o[2].Name && o[3].IsWord("VALUES") && o.Count > 4 && o[4].Kind == 'g')
			{
				var c = cols(o[2].Text);
				int nv = Split(o[4].Items).Count;
				if (c != null && c.Any(p => p.Value) && nv == c.Count - 1)
					o.Insert(3, new Token('g', null, Interleave(c.Where(p => !p.Value).Select(p => new Token('q', p.Key)).ToList()).ToList()));
			}
			if (o.Count > 2 && o[0].IsWord("UPDATE")) return UpdateFrom(o);
			return Sql(o);
		}

		static IEnumerable<Token> Interleave(List<Token> names)
		{
			for (int i = 0; i < names.Count; i++) { if (i > 0) yield return new Token('o', ","); yield return names[i]; }
		}

		/// <summary>UPDATE a SET .. FROM T a JOIN U b ON .. WHERE .. -> UPDATE T AS a SET .. FROM U b WHERE (on) AND (..).</summary>
		static string UpdateFrom(List<Token> o)
		{
			int iSet = o.FindIndex(x => x.IsWord("SET")), iFrom = o.FindIndex(iSet + 1, x => x.IsWord("FROM"));
			if (iSet < 0 || iFrom < 0) return Sql(o);
			int iWhere = o.FindIndex(iFrom, x => x.IsWord("WHERE")); if (iWhere < 0) iWhere = o.Count;
			string target = o[1].Text;
			var set = o.GetRange(iSet + 1, iFrom - iSet - 1);
			for (int i = 0; i + 3 < set.Count; i++)
				if ((i == 0 || set[i - 1].Is(",")) && set[i].Name && set[i + 1].Is(".") && set[i + 3].Is("=")) set.RemoveRange(i, 2);
			// FROM items: join words, table nodes, ON condition
			var items = new List<(List<Token> join, List<Token> tab, List<Token> on)>();
			var cur = (join: new List<Token>(), tab: new List<Token>(), on: (List<Token>)null);
			foreach (var x in o.GetRange(iFrom + 1, iWhere - iFrom - 1))
			{
				bool jw = x.Kind == 'w' && Regex.IsMatch(x.Upper, "^(INNER|LEFT|RIGHT|FULL|OUTER|CROSS|JOIN)$");
				if ((jw || x.Is(",")) && (cur.tab.Count > 0)) { items.Add(cur); cur = (new List<Token>(), new List<Token>(), null); }
				if (jw || x.Is(",")) cur.join.Add(x);
				else if (x.IsWord("ON")) cur.on = new List<Token>();
				else if (cur.on != null) cur.on.Add(x);
				else cur.tab.Add(x);
			}
			items.Add(cur);
			int k = items.FindIndex(it => it.tab.Count > 0 && it.tab[0].Name && (Eq(it.tab[0].Text, target) || Eq(it.tab[it.tab.Count - 1].Text, target)));
			var conds = new List<string>();
			string head = "UPDATE " + Sql(o[1]);
			if (k >= 0)
			{
				var it = items[k];
				head = "UPDATE " + Sql(it.tab[0]) + (it.tab.Count > 1 ? " AS " + Sql(it.tab[it.tab.Count - 1]) : "");
				if (it.on != null) conds.Add("(" + Sql(it.on) + ")");
				items.RemoveAt(k);
				if (k == 0 && items.Count > 0)
				{
					if (items[0].on != null) conds.Add("(" + Sql(items[0].on) + ")");
					items[0] = (new List<Token>(), items[0].tab, null);
				}
			}
			if (iWhere < o.Count) conds.Add("(" + Sql(o.GetRange(iWhere + 1, o.Count - iWhere - 1)) + ")");
			var sb = new StringBuilder(head + " SET " + Sql(set));
			if (items.Count > 0) sb.Append(" FROM " + string.Join(" ", items.Select(it => Sql(it.join.Concat(it.tab)) + (it.on != null ? " ON " + Sql(it.on) : ""))));
			if (conds.Count > 0) sb.Append(" WHERE " + string.Join(" AND ", conds));
			return sb.ToString();
		}

		public static bool Eq(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

		/// <summary>CREATE TABLE in T-SQL -> SQLite. Returns the table name and the SQL.</summary>
		public static string CreateTable(List<Token> t, out string table)
		{
			var o = Level(t);
			int gi = o.FindIndex(x => x.Kind == 'g');
			if (gi < 3) throw new TsqlError("Incorrect syntax near 'TABLE'.", 102);
			table = o[gi - 1].Text;
			var defs = Split(o[gi].Items);
			string ident = null;
			foreach (var d in defs)
				if (d.Count > 1 && !IsConstraint(d[0]) && d.Any(x => x.IsWord("IDENTITY"))) ident = d[0].Text;
			var outDefs = new List<string>();
			foreach (var d in defs)
			{
				if (d.Count == 0) continue;
				if (IsConstraint(d[0]))
				{
					int pk = d.FindIndex(x => x.IsWord("PRIMARY")), uq = d.FindIndex(x => x.IsWord("UNIQUE"));
					var g = d.FirstOrDefault(x => x.Kind == 'g');
					// CHECK, FOREIGN KEY and INDEX definitions, and constraints with no column
					// list, are dropped, so nothing enforces them. SQL Server enforces CHECK and
					// FOREIGN KEY constraints on every insert and update.
					if (g == null || pk < 0 && uq < 0) continue;
					var names = Split(g.Items).Select(c => c[0].Text).ToList();
					if (pk >= 0 && ident != null && names.Count == 1 && Eq(names[0], ident)) continue;
					outDefs.Add((pk >= 0 && ident == null ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", names.Select(QuoteName)) + ")");
					continue;
				}
				string col = d[0].Text;
				if (Eq(col, ident)) { outDefs.Add(QuoteName(col) + " INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL"); continue; }
				int p = 1;
				string type = d.Count > 1 && d[1].Name && !IsColWord(d[1]) ? d[p++].Text.ToLowerInvariant() : "nvarchar";
				// money, smallmoney, decimal and numeric columns are stored with REAL affinity,
				// which is binary floating point. In SQL Server these types are exact fixed-point,
				// and money keeps four decimal places, so sums and rounding can differ.
				if (Regex.IsMatch(type, "^(money|smallmoney|decimal|numeric)$")) type += " REAL"; // money arithmetic stays non-integer, as in SQL Server
				if (p < d.Count && d[p].Kind == 'g') type += Sql(d[p++]);
				var sb = new StringBuilder(QuoteName(col) + " " + type);
				if (Fn.IsText(type)) sb.Append(" COLLATE NOCASE");
				for (; p < d.Count; p++)
				{
					if (d[p].IsWord("NOT") && p + 1 < d.Count && d[p + 1].IsWord("NULL")) { sb.Append(" NOT NULL"); p++; }
					else if (d[p].IsWord("DEFAULT") && p + 1 < d.Count)
					{
						int e = p + 1;
						if (d[e].Is("-") && e + 1 < d.Count) e++;
						if (d[e].Kind == 'w' && e + 1 < d.Count && d[e + 1].Kind == 'g') e++;
						sb.Append(" DEFAULT (" + Sql(d.GetRange(p + 1, e - p)) + ")"); p = e;
					}
					else if (d[p].IsWord("PRIMARY")) sb.Append(" PRIMARY KEY");
					else if (d[p].IsWord("UNIQUE")) sb.Append(" UNIQUE");
				}
				outDefs.Add(sb.ToString());
			}
			return "CREATE TABLE " + QuoteName(table) + " (" + string.Join(", ", outDefs) + ")";
		}

		static bool IsConstraint(Token x) { return x.IsWord("CONSTRAINT") || x.IsWord("PRIMARY") || x.IsWord("UNIQUE") || x.IsWord("FOREIGN") || x.IsWord("CHECK") || x.IsWord("INDEX"); }
		static bool IsColWord(Token x) { return x.Kind == 'w' && Regex.IsMatch(x.Upper, "^(NOT|NULL|DEFAULT|IDENTITY|PRIMARY|UNIQUE|CONSTRAINT|COLLATE)$"); }
	}
}
