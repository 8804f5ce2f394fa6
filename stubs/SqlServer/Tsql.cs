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

	/// <summary>A token or a parenthesised group. K: w word, q [quoted] name, s string, n number, v @variable, o operator, g group, r raw SQLite text.</summary>
	public sealed class N
	{
		public char K; public string T; public List<N> G;
		public N(char k, string t, List<N> g = null) { K = k; T = t; G = g; }
		public bool Is(string op) { return K == 'o' && T == op; }
		public bool W(string w) { return K == 'w' && string.Equals(T, w, StringComparison.OrdinalIgnoreCase); }
		public string U { get { return K == 'w' ? T.ToUpperInvariant() : ""; } }
		public bool Name { get { return K == 'w' || K == 'q'; } }
		public override string ToString() { return Tsql.S(this); }
	}

	/// <summary>A statement of a batch: plain, IF/WHILE or BEGIN..END block.</summary>
	public sealed class St
	{
		public char Kind; // s simple, i if, w while, b block
		public List<N> T; public St Then, Else; public List<St> Body;
	}

	public static class Tsql
	{
		public static N Raw(string t) { return new N('r', t); }
		public static N Word(string t) { return new N('w', t); }

		// ---------- tokenizer ----------
		static bool WordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$'; }

		public static List<N> Parse(string s)
		{
			var flat = new List<N>();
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
					flat.Add(new N(c == '\'' ? 's' : 'q', sb.ToString())); i = j + 1; continue;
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
					flat.Add(new N('n', s.Substring(i, j - i))); i = j; continue;
				}
				if (c == '@' || WordChar(c))
				{
					int j = i + 1;
					if (c == '@' && j < n && s[j] == '@') j++;
					while (j < n && WordChar(s[j])) j++;
					flat.Add(new N(c == '@' ? 'v' : 'w', s.Substring(i, j - i))); i = j; continue;
				}
				string two = i + 1 < n ? s.Substring(i, 2) : "";
				if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||") { flat.Add(new N('o', two)); i += 2; continue; }
				flat.Add(new N('o', c.ToString())); i++;
			}
			// nest parentheses
			var stack = new Stack<List<N>>(); var cur = new List<N>();
			foreach (var t in flat)
			{
				if (t.Is("(")) { stack.Push(cur); cur = new List<N>(); }
				else if (t.Is(")"))
				{
					if (stack.Count == 0) throw new TsqlError("Incorrect syntax near ')'.", 102);
					var g = new N('g', null, cur); cur = stack.Pop(); cur.Add(g);
				}
				else cur.Add(t);
			}
			if (stack.Count > 0) throw new TsqlError("Incorrect syntax near '('.", 102);
			return cur;
		}

		// ---------- output ----------
		public static string S(N x)
		{
			switch (x.K)
			{
				case 'q': return x.T.Contains("]") ? "\"" + x.T.Replace("\"", "\"\"") + "\"" : "[" + x.T + "]";
				case 's': return "'" + x.T.Replace("'", "''") + "'";
				case 'g': return "(" + S(x.G) + ")";
				default: return x.T;
			}
		}

		public static string S(IEnumerable<N> xs)
		{
			var sb = new StringBuilder(); N prev = null;
			foreach (var x in xs)
			{
				if (prev != null && !x.Is(".") && !prev.Is(".") && !(x.K == 'g' && prev.K == 'w') && !x.Is(",")) sb.Append(' ');
				sb.Append(S(x)); prev = x;
			}
			return sb.ToString();
		}

		public static string Q(string name) { return "[" + name.Replace("]", "") + "]"; }
		public static string Lit(string s) { return "'" + s.Replace("'", "''") + "'"; }

		public static List<List<N>> Split(List<N> xs, string sep = ",")
		{
			var r = new List<List<N>> { new List<N>() };
			foreach (var x in xs) { if (x.Is(sep)) r.Add(new List<N>()); else r[r.Count - 1].Add(x); }
			return r;
		}

		// ---------- statements ----------
		static readonly HashSet<string> Starters = new HashSet<string> { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "IF", "WHILE", "EXEC", "EXECUTE", "USE", "TRUNCATE", "DECLARE", "PRINT", "RETURN", "BEGIN", "COMMIT", "ROLLBACK", "SET", "GO", "BREAK", "CONTINUE" };

		public static List<St> Statements(List<N> xs)
		{
			var r = new List<St>(); int p = 0;
			while (p < xs.Count)
			{
				if (xs[p].Is(";") || xs[p].W("GO")) { p++; continue; }
				r.Add(Statement(xs, ref p));
			}
			return r;
		}

		static bool Tran(List<N> xs, int p) { return p + 1 < xs.Count && (xs[p + 1].W("TRAN") || xs[p + 1].W("TRANSACTION")); }

		static St Statement(List<N> xs, ref int p)
		{
			var w = xs[p].U;
			if (w == "BEGIN" && !Tran(xs, p))
			{
				var b = new St { Kind = 'b', Body = new List<St>() }; p++;
				while (p < xs.Count && !xs[p].W("END"))
				{
					if (xs[p].Is(";")) { p++; continue; }
					b.Body.Add(Statement(xs, ref p));
				}
				p++; return b;
			}
			if (w == "IF" || w == "WHILE")
			{
				int s = ++p;
				while (p < xs.Count && !(p > s && xs[p].K == 'w' && Starters.Contains(xs[p].U))) p++;
				var st = new St { Kind = w == "IF" ? 'i' : 'w', T = xs.GetRange(s, p - s) };
				if (p >= xs.Count) throw new TsqlError("Incorrect syntax near the end of the batch.", 102);
				st.Then = Statement(xs, ref p);
				while (p < xs.Count && xs[p].Is(";")) p++;
				if (w == "IF" && p < xs.Count && xs[p].W("ELSE")) { p++; st.Else = Statement(xs, ref p); }
				return st;
			}
			int start = p;
			if ((w == "CREATE" || w == "ALTER") && p + 1 < xs.Count && Regex.IsMatch(xs[p + 1].U, "^(PROC|PROCEDURE|FUNCTION|VIEW|TRIGGER)$"))
				p = xs.Count;
			else
			{
				int cases = 0; p++;
				for (; p < xs.Count; p++)
				{
					var x = xs[p];
					if (x.Is(";")) break;
					if (x.W("CASE")) cases++;
					else if (x.W("END")) { if (cases > 0) cases--; else break; }
					else if (x.W("ELSE") && cases == 0) break;
					else if (x.K == 'w' && StartsNew(xs, start, p)) break;
				}
			}
			return new St { Kind = 's', T = xs.GetRange(start, p - start) };
		}

		static bool StartsNew(List<N> xs, int start, int p)
		{
			string w = xs[p].U, first = xs[start].U, prev = xs[p - 1].U;
			if (!Starters.Contains(w) || first == "BEGIN" && (w == "TRAN" || w == "TRANSACTION")) return false;
			if ((prev == "ON" || prev == "FOR" || prev == "INSTEAD" || prev == "OF") && (w == "DELETE" || w == "UPDATE" || w == "INSERT")) return false;
			bool seen(string k) { for (int i = start + 1; i < p; i++) if (xs[i].W(k)) return true; return false; }
			switch (w)
			{
				case "SELECT":
					if (prev == "UNION" || prev == "ALL" || prev == "EXCEPT" || prev == "INTERSECT") return false;
					if (first == "INSERT" && !seen("VALUES") && !seen("SELECT")) return false;
					return true;
				case "SET": return !(first == "UPDATE" && !seen("SET")) && prev != "DELETE" && prev != "UPDATE";
				case "DROP": case "ALTER": // ALTER TABLE t ALTER COLUMN / DROP COLUMN|CONSTRAINT
					return !(first == "ALTER" && p + 1 < xs.Count && (xs[p + 1].W("COLUMN") || xs[p + 1].W("CONSTRAINT")));
				case "IF": return !(prev == "TABLE" || prev == "VIEW" || prev == "INDEX" || prev == "PROCEDURE" || prev == "PROC" || prev == "FUNCTION");
				case "COMMIT": case "ROLLBACK": return true;
				default: return true;
			}
		}

		// ---------- expression-level rewrites ----------
		static readonly HashSet<string> Kw = new HashSet<string> { "SELECT", "WHERE", "AND", "OR", "NOT", "WHEN", "THEN", "ELSE", "ON", "SET", "BY", "RETURN", "IN", "LIKE", "IS", "AS", "VALUES", "HAVING", "DISTINCT", "TOP", "CASE", "BETWEEN", "EXISTS", "FROM", "JOIN", "PRINT", "IF", "WHILE", "ALL", "ANY", "SOME", "UNION", "INTO", "TABLE", "EXEC", "EXECUTE", "USING", "OVER" };
		static bool IsKw(N x) { return x.K == 'w' && Kw.Contains(x.U); }
		static bool OperandEnd(N x) { return x.K == 'q' || x.K == 's' || x.K == 'n' || x.K == 'v' || x.K == 'g' || x.K == 'r' || x.K == 'w' && !IsKw(x); }
		static readonly HashSet<string> Hints = new HashSet<string> { "NOLOCK", "HOLDLOCK", "TABLOCK", "TABLOCKX", "ROWLOCK", "UPDLOCK", "PAGLOCK", "READPAST", "XLOCK", "READUNCOMMITTED", "READCOMMITTED", "SERIALIZABLE", "REPEATABLEREAD" };

		/// <summary>Rewrites one level (and, first, every group inside it) from T-SQL into SQLite.</summary>
		public static List<N> Level(List<N> xs)
		{
			xs = xs.Select(x => x.K == 'g' ? new N('g', null, Level(x.G)) : x).ToList();
			var o = new List<N>();
			for (int i = 0; i < xs.Count; i++)
			{
				var x = xs[i]; var nx = i + 1 < xs.Count ? xs[i + 1] : null;
				if (x.Name && string.Equals(x.T, "dbo", StringComparison.OrdinalIgnoreCase) && nx != null && nx.Is(".")) { i++; continue; }
				if (x.W("sys") && nx != null && nx.Is(".") && i + 2 < xs.Count) { o.Add(Word("sys_" + xs[i + 2].T)); i += 2; continue; }
				if (x.K == 'v' && x.T.StartsWith("@@"))
				{
					switch (x.T.ToUpperInvariant())
					{
						case "@@IDENTITY": o.Add(Raw("last_insert_rowid()")); continue;
						case "@@ROWCOUNT": o.Add(Raw("changes()")); continue;
						case "@@VERSION": o.Add(Raw("tsql_version()")); continue;
						case "@@ERROR": case "@@TRANCOUNT": case "@@NESTLEVEL": o.Add(Raw("0")); continue;
						case "@@SPID": o.Add(Raw("51")); continue;
					}
				}
				if (x.K == 'w' && nx != null && nx.K == 'g') { var f = Func(x, nx); if (f != null) { o.Add(f); i++; continue; } }
				if (x.W("WITH") && nx != null && nx.K == 'g' && nx.G.Count > 0 && nx.G.All(h => h.Is(",") || Hints.Contains(h.U))) { i++; continue; }
				if (x.K == 'g' && x.G.Count > 0 && x.G.All(h => h.Is(",") || Hints.Contains(h.U))) continue;
				if (x.W("COLLATE") && nx != null) { o.Add(x); o.Add(Word("NOCASE")); i++; continue; }
				o.Add(x);
			}
			Top(o); Alias(o); Plus(o); Dates(o);
			return o;
		}

		/// <summary>SELECT a.[Id] -> SELECT a.[Id] AS [Id]: result columns are named as the query writes them, as in SQL Server.</summary>
		static void Alias(List<N> o)
		{
			for (int i = o.Count - 1; i >= 0; i--)
			{
				if (!o[i].W("SELECT")) continue;
				int j = i + 1;
				if (j < o.Count && (o[j].W("DISTINCT") || o[j].W("ALL"))) j++;
				int e = j;
				while (e < o.Count && !Regex.IsMatch(o[e].U, "^(FROM|INTO|WHERE|UNION|EXCEPT|INTERSECT|ORDER|GROUP|HAVING)$")) e++;
				for (int b = e - 1, a = e - 1; a >= j - 1; a--)
				{
					if (a >= j && !o[a].Is(",")) continue;
					int n = b - a;
					if (n == 1 && o[b].Name && !o[b].W("NULL") || n == 3 && o[a + 1].Name && o[a + 2].Is(".") && o[b].Name)
						o.InsertRange(b + 1, new[] { Word("AS"), new N('q', o[b].T) });
					b = a - 1;
				}
			}
		}

		static N Func(N f, N g)
		{
			var a = Split(g.G);
			switch (f.U)
			{
				case "ISNULL": return Raw("ifnull" + S(g));
				case "SCOPE_IDENTITY": return Raw("last_insert_rowid()");
				case "LEFT": case "RIGHT": return Raw("tsql_" + f.U.ToLowerInvariant() + S(g));
				case "CONVERT":
					return Raw("tsql_convert(" + Lit(S(a[0])) + ", " + string.Join(", ", a.Skip(1).Select(S)) + ")");
				case "CAST":
					int k = g.G.FindLastIndex(t => t.W("AS"));
					if (k < 0) return null;
					string type = S(g.G.Skip(k + 1)), e = S(g.G.Take(k));
					if (Regex.IsMatch(type, "^(datetime|smalldatetime|date|datetime2)", RegexOptions.IgnoreCase)) return Raw("tsql_convert('datetime', " + e + ")");
					if (Regex.IsMatch(type, "^(n?varchar|n?char|n?text)", RegexOptions.IgnoreCase)) return Raw("CAST(" + e + " AS TEXT)");
					return null;
				case "DATEDIFF": case "DATEADD": case "DATEPART": case "DATENAME":
					if (g.G.Count > 0 && g.G[0].K == 'w') g.G[0] = new N('s', g.G[0].T);
					return Raw(f.T + S(g));
				case "OBJECT_ID": return Raw("(SELECT id FROM sysobjects WHERE name = tsql_objname(" + S(a[0]) + "))");
				case "IDENT_CURRENT": return Raw("(SELECT seq FROM sqlite_sequence WHERE name = tsql_objname(" + S(a[0]) + "))");
				case "OBJECTPROPERTY":
					string p = a.Count > 1 && a[1].Count == 1 ? a[1][0].T.ToUpperInvariant() : "";
					string xt = p == "ISVIEW" ? "V" : p == "ISPROCEDURE" ? "P" : p == "ISTABLE" || p == "ISUSERTABLE" ? "U" : "?";
					return Raw("(CASE WHEN (" + S(a[0]) + ") IN (SELECT id FROM sysobjects WHERE xtype = '" + xt + "') THEN 1 ELSE 0 END)"); // argument stays in the outer scope
				case "COLUMNPROPERTY":
					if (a.Count < 3) return null;
					string cp = a[2].Count == 1 ? a[2][0].T.ToUpperInvariant() : "";
					string col = cp == "PRECISION" ? "prec" : cp == "SCALE" ? "scale" : cp == "ISIDENTITY" ? "(status = 128)" : cp == "ALLOWSNULL" ? "isnullable" : "NULL";
					return Raw("(SELECT " + col + " FROM syscolumns WHERE id = (" + S(a[0]) + ") AND name = (" + S(a[1]) + "))");
			}
			return null;
		}

		/// <summary>SELECT [DISTINCT] TOP n|(expr) ... -> SELECT ... LIMIT n (at the end of that SELECT).</summary>
		static void Top(List<N> o)
		{
			for (int i = 0; i < o.Count; i++)
			{
				if (!o[i].W("SELECT")) continue;
				int j = i + 1;
				if (j < o.Count && (o[j].W("DISTINCT") || o[j].W("ALL"))) j++;
				if (j + 1 >= o.Count || !o[j].W("TOP")) continue;
				var lim = o[j + 1]; int rm = 2;
				if (lim.Is("-")) throw new TsqlError("A TOP N value may not be negative.", 1060);
				bool pct = j + 2 < o.Count && o[j + 2].W("PERCENT");
				if (pct) rm++;
				if (j + rm + 1 < o.Count && o[j + rm].W("WITH") && o[j + rm + 1].W("TIES")) rm += 2;
				o.RemoveRange(j, rm);
				if (pct) continue;
				int e = j;
				while (e < o.Count && !(o[e].W("UNION") || o[e].W("EXCEPT") || o[e].W("INTERSECT"))) e++;
				bool part = e < o.Count || i > 0 && (o[i - 1].W("UNION") || o[i - 1].W("ALL") || o[i - 1].W("EXCEPT") || o[i - 1].W("INTERSECT"));
				if (!part) { o.InsertRange(e, new[] { Word("LIMIT"), lim }); continue; }
				var r = Raw("SELECT * FROM (" + S(o.GetRange(i, e - i)) + " LIMIT " + S(lim) + ")"); // TOP of one part of a UNION
				o.RemoveRange(i, e - i); o.Insert(i, r);
			}
		}

		static int PrimStart(List<N> o, int j)
		{
			if (o[j].W("END"))
			{
				for (int k = j, d = 0; k >= 0; k--)
				{
					if (o[k].W("END")) d++;
					else if (o[k].W("CASE") && --d == 0) return k;
				}
				return j;
			}
			int p = j;
			if (o[p].K == 'g' && p > 0 && o[p - 1].K == 'w' && !IsKw(o[p - 1])) p--;
			while (p >= 2 && o[p - 1].Is(".") && o[p - 2].Name) p -= 2;
			return p;
		}

		static int TermStart(List<N> o, int j)
		{
			int k = PrimStart(o, j);
			while (k >= 2 && (o[k - 1].Is("*") || o[k - 1].Is("/") || o[k - 1].Is("%")) && OperandEnd(o[k - 2])) k = PrimStart(o, k - 2);
			return k;
		}

		static int PrimEnd(List<N> o, int j)
		{
			if ((o[j].Is("-") || o[j].Is("+") || o[j].Is("~")) && j + 1 < o.Count) return PrimEnd(o, j + 1);
			if (o[j].W("CASE"))
			{
				for (int k = j, d = 0; k < o.Count; k++)
				{
					if (o[k].W("CASE")) d++;
					else if (o[k].W("END") && --d == 0) return k;
				}
				return o.Count - 1;
			}
			int p = j;
			while (p + 2 < o.Count && o[p + 1].Is(".")) p += 2;
			if (p + 1 < o.Count && o[p + 1].K == 'g' && o[p].K == 'w' && !IsKw(o[p])) p++;
			return p;
		}

		static int TermEnd(List<N> o, int j)
		{
			int k = PrimEnd(o, j);
			while (k + 2 < o.Count && (o[k + 1].Is("*") || o[k + 1].Is("/") || o[k + 1].Is("%"))) k = PrimEnd(o, k + 2);
			return k;
		}

		/// <summary>a + b: string concatenation or addition, decided per row by tsql_add (SQL Server decides by type).</summary>
		static void Plus(List<N> o)
		{
			for (int i = 1; i < o.Count; i++)
			{
				if (!o[i].Is("+") || !OperandEnd(o[i - 1]) || i + 1 >= o.Count) continue;
				int s = TermStart(o, i - 1);
				while (s >= 2 && o[s - 1].Is("-") && OperandEnd(o[s - 2])) s = TermStart(o, s - 2);
				if (s >= 1 && o[s - 1].Is("-") && (s == 1 || !OperandEnd(o[s - 2]))) s--; // unary minus of the first term
				int e = TermEnd(o, s);
				string acc = S(o.GetRange(s, e - s + 1));
				int p = e + 1;
				while (p + 1 < o.Count && (o[p].Is("+") || o[p].Is("-")))
				{
					int te = TermEnd(o, p + 1);
					string t = S(o.GetRange(p + 1, te - p));
					acc = o[p].Is("+") ? "tsql_add(" + acc + ", " + t + ")" : "(" + acc + " - " + t + ")";
					p = te + 1;
				}
				o.RemoveRange(s, p - s); o.Insert(s, Raw(acc)); i = s;
			}
		}

		static readonly Regex DateLit = new Regex(@"^(\d{4}[-/]\d{1,2}[-/]\d{1,2}|\d{1,2}/\d{1,2}/\d{4})( \d{1,2}:\d{1,2}(:\d{1,2}(\.\d{1,3})?)?( ?[AP]M)?)?$");
		static bool Cmp(N x) { return x.K == 'o' && (x.T == "=" || x.T == "<" || x.T == ">" || x.T == "<=" || x.T == ">=" || x.T == "<>" || x.T == "!="); }

		/// <summary>'2009-1-1' next to a comparison is compared as a datetime: written the way datetimes are stored.</summary>
		static void Dates(List<N> o)
		{
			for (int i = 0; i < o.Count; i++)
			{
				if (o[i].K != 's' || !DateLit.IsMatch(o[i].T)) continue;
				bool near = i > 0 && Cmp(o[i - 1]) || i + 1 < o.Count && Cmp(o[i + 1]) || i > 0 && o[i - 1].W("BETWEEN") || i > 2 && o[i - 1].W("AND") && o[i - 3].W("BETWEEN");
				DateTime d;
				if (near && Fn.TryDate(o[i].T, out d)) o[i] = new N('s', Fn.Iso(d));
			}
		}

		// ---------- statement-level rewrites ----------
		/// <summary>Translates a DML/SELECT statement. cols(table) gives (name, isIdentity) of a table's columns, or null.</summary>
		public static string Dml(List<N> t, Func<string, List<KeyValuePair<string, bool>>> cols)
		{
			var o = Level(t);
			if (o.Count > 1 && o[0].W("DELETE") && !o[1].W("FROM")) o.Insert(1, Word("FROM"));
			if (o.Count > 1 && o[0].W("INSERT") && !o[1].W("INTO")) o.Insert(1, Word("INTO"));
			if (o.Count > 3 && o[0].W("INSERT") && o[2].Name && o[3].W("VALUES") && o.Count > 4 && o[4].K == 'g')
			{
				var c = cols(o[2].T);
				int nv = Split(o[4].G).Count;
				if (c != null && c.Any(p => p.Value) && nv == c.Count - 1)
					o.Insert(3, new N('g', null, Interleave(c.Where(p => !p.Value).Select(p => new N('q', p.Key)).ToList()).ToList()));
			}
			if (o.Count > 2 && o[0].W("UPDATE")) return UpdateFrom(o);
			return S(o);
		}

		static IEnumerable<N> Interleave(List<N> names)
		{
			for (int i = 0; i < names.Count; i++) { if (i > 0) yield return new N('o', ","); yield return names[i]; }
		}

		/// <summary>UPDATE a SET .. FROM T a JOIN U b ON .. WHERE .. -> UPDATE T AS a SET .. FROM U b WHERE (on) AND (..).</summary>
		static string UpdateFrom(List<N> o)
		{
			int iSet = o.FindIndex(x => x.W("SET")), iFrom = o.FindIndex(iSet + 1, x => x.W("FROM"));
			if (iSet < 0 || iFrom < 0) return S(o);
			int iWhere = o.FindIndex(iFrom, x => x.W("WHERE")); if (iWhere < 0) iWhere = o.Count;
			string target = o[1].T;
			var set = o.GetRange(iSet + 1, iFrom - iSet - 1);
			for (int i = 0; i + 3 < set.Count; i++)
				if ((i == 0 || set[i - 1].Is(",")) && set[i].Name && set[i + 1].Is(".") && set[i + 3].Is("=")) set.RemoveRange(i, 2);
			// FROM items: join words, table nodes, ON condition
			var items = new List<(List<N> join, List<N> tab, List<N> on)>();
			var cur = (join: new List<N>(), tab: new List<N>(), on: (List<N>)null);
			foreach (var x in o.GetRange(iFrom + 1, iWhere - iFrom - 1))
			{
				bool jw = x.K == 'w' && Regex.IsMatch(x.U, "^(INNER|LEFT|RIGHT|FULL|OUTER|CROSS|JOIN)$");
				if ((jw || x.Is(",")) && (cur.tab.Count > 0)) { items.Add(cur); cur = (new List<N>(), new List<N>(), null); }
				if (jw || x.Is(",")) cur.join.Add(x);
				else if (x.W("ON")) cur.on = new List<N>();
				else if (cur.on != null) cur.on.Add(x);
				else cur.tab.Add(x);
			}
			items.Add(cur);
			int k = items.FindIndex(it => it.tab.Count > 0 && it.tab[0].Name && (Eq(it.tab[0].T, target) || Eq(it.tab[it.tab.Count - 1].T, target)));
			var conds = new List<string>();
			string head = "UPDATE " + S(o[1]);
			if (k >= 0)
			{
				var it = items[k];
				head = "UPDATE " + S(it.tab[0]) + (it.tab.Count > 1 ? " AS " + S(it.tab[it.tab.Count - 1]) : "");
				if (it.on != null) conds.Add("(" + S(it.on) + ")");
				items.RemoveAt(k);
				if (k == 0 && items.Count > 0)
				{
					if (items[0].on != null) conds.Add("(" + S(items[0].on) + ")");
					items[0] = (new List<N>(), items[0].tab, null);
				}
			}
			if (iWhere < o.Count) conds.Add("(" + S(o.GetRange(iWhere + 1, o.Count - iWhere - 1)) + ")");
			var sb = new StringBuilder(head + " SET " + S(set));
			if (items.Count > 0) sb.Append(" FROM " + string.Join(" ", items.Select(it => S(it.join.Concat(it.tab)) + (it.on != null ? " ON " + S(it.on) : ""))));
			if (conds.Count > 0) sb.Append(" WHERE " + string.Join(" AND ", conds));
			return sb.ToString();
		}

		public static bool Eq(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

		/// <summary>CREATE TABLE in T-SQL -> SQLite. Returns the table name and the SQL.</summary>
		public static string CreateTable(List<N> t, out string table)
		{
			var o = Level(t);
			int gi = o.FindIndex(x => x.K == 'g');
			if (gi < 3) throw new TsqlError("Incorrect syntax near 'TABLE'.", 102);
			table = o[gi - 1].T;
			var defs = Split(o[gi].G);
			string ident = null;
			foreach (var d in defs)
				if (d.Count > 1 && !IsConstraint(d[0]) && d.Any(x => x.W("IDENTITY"))) ident = d[0].T;
			var outDefs = new List<string>();
			foreach (var d in defs)
			{
				if (d.Count == 0) continue;
				if (IsConstraint(d[0]))
				{
					int pk = d.FindIndex(x => x.W("PRIMARY")), uq = d.FindIndex(x => x.W("UNIQUE"));
					var g = d.FirstOrDefault(x => x.K == 'g');
					if (g == null || pk < 0 && uq < 0) continue;
					var names = Split(g.G).Select(c => c[0].T).ToList();
					if (pk >= 0 && ident != null && names.Count == 1 && Eq(names[0], ident)) continue;
					outDefs.Add((pk >= 0 && ident == null ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", names.Select(Q)) + ")");
					continue;
				}
				string col = d[0].T;
				if (Eq(col, ident)) { outDefs.Add(Q(col) + " INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL"); continue; }
				int p = 1;
				string type = d.Count > 1 && d[1].Name && !IsColWord(d[1]) ? d[p++].T.ToLowerInvariant() : "nvarchar";
				if (Regex.IsMatch(type, "^(money|smallmoney|decimal|numeric)$")) type += " REAL"; // money arithmetic stays non-integer, as in SQL Server
				if (p < d.Count && d[p].K == 'g') type += S(d[p++]);
				var sb = new StringBuilder(Q(col) + " " + type);
				if (Fn.IsText(type)) sb.Append(" COLLATE NOCASE");
				for (; p < d.Count; p++)
				{
					if (d[p].W("NOT") && p + 1 < d.Count && d[p + 1].W("NULL")) { sb.Append(" NOT NULL"); p++; }
					else if (d[p].W("DEFAULT") && p + 1 < d.Count)
					{
						int e = p + 1;
						if (d[e].Is("-") && e + 1 < d.Count) e++;
						if (d[e].K == 'w' && e + 1 < d.Count && d[e + 1].K == 'g') e++;
						sb.Append(" DEFAULT (" + S(d.GetRange(p + 1, e - p)) + ")"); p = e;
					}
					else if (d[p].W("PRIMARY")) sb.Append(" PRIMARY KEY");
					else if (d[p].W("UNIQUE")) sb.Append(" UNIQUE");
				}
				outDefs.Add(sb.ToString());
			}
			return "CREATE TABLE " + Q(table) + " (" + string.Join(", ", outDefs) + ")";
		}

		static bool IsConstraint(N x) { return x.W("CONSTRAINT") || x.W("PRIMARY") || x.W("UNIQUE") || x.W("FOREIGN") || x.W("CHECK") || x.W("INDEX"); }
		static bool IsColWord(N x) { return x.K == 'w' && Regex.IsMatch(x.U, "^(NOT|NULL|DEFAULT|IDENTITY|PRIMARY|UNIQUE|CONSTRAINT|COLLATE)$"); }
	}
}
