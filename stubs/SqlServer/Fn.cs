// The T-SQL built-in functions that SQLite lacks, registered as SQLite functions of the SQL Server stand-in
// (see Program.cs), plus the datetime/number rules they share. Datetimes are kept as text 'yyyy-MM-dd HH:mm:ss.fff'.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
	public static class Fn
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		static readonly DateTime Base = new DateTime(1900, 1, 1);
		static readonly string[] Formats = { "yyyy-M-d H:m:s.FFFFFFF", "yyyy-M-d H:m:s", "yyyy-M-d H:m", "yyyy-M-d", "yyyy/M/d H:m:s.FFFFFFF", "yyyy/M/d H:m:s", "yyyy/M/d H:m", "yyyy/M/d",
			"yyyy", "yyyyMMdd", "yyyyMMdd H:m:s", "yyyy-M-dTH:m:s.FFFFFFF", "yyyy-M-dTH:m:s", "yyyy.M.d", "yyyy年M月d日", "yyyy年M月d日 H:m:s", "M/d/yyyy h:m:s tt", "M/d/yyyy H:m:s", "M/d/yyyy" };

		/// <summary>A declared type: name, (length or precision, scale); " REAL" after money/decimal only sets SQLite's affinity.</summary>
		public static readonly Regex TypeRx = new Regex(@"^\s*\[?(\w+)\]?(?:\s+real)?\s*(\(\s*(\w+)\s*(,\s*(\d+))?\s*\))?");

		/// <summary>
		/// Datetimes keep whole milliseconds, while SQL Server's datetime rounds them to steps of
		/// 0, 3 or 7 thousandths. A value of .001 therefore stays .001 here but reads back as .000
		/// there.
		/// </summary>
		public static string Iso(DateTime d) { return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv); }

		public static bool TryDate(object v, out DateTime d)
		{
			d = Base;
			if (v == null || v is DBNull) return false;
			if (v is long || v is double) { d = Base.AddDays(Convert.ToDouble(v)); return true; }
			string s = v.ToString().Trim();
			if (s.Length == 0) return true; // '' is 1900-01-01 in SQL Server
			return DateTime.TryParseExact(s, Formats, Inv, DateTimeStyles.AllowWhiteSpaces, out d) || DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d);
		}

		public static DateTime Date(object v)
		{
			DateTime d;
			if (!TryDate(v, out d)) throw new TsqlError("Conversion failed when converting date and/or time from character string.", 241);
			return d;
		}

		static bool Null(object v) { return v == null || v is DBNull; }

		public static bool IsText(string type) { return Regex.IsMatch(type, "^(n?varchar|n?char|n?text|sysname|xml|uniqueidentifier)", RegexOptions.IgnoreCase); }

		/// <summary>A value as a number (long or double), or null when it is not one.</summary>
		public static object Num(object v)
		{
			if (v is long || v is double) return v;
			string s = v as string; if (s == null) return null;
			s = s.Trim();
			long l; double d;
			if (long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out l)) return l;
			if (double.TryParse(s, NumberStyles.Float, Inv, out d)) return d;
			return null;
		}

		static string Txt(object v)
		{
			if (v is double) return ((double)v).ToString("0.###############", Inv);
			return Convert.ToString(v, Inv);
		}

		public static object Add(object a, object b)
		{
			if (Null(a) || Null(b)) return null;
			if (a is string && b is string) return (string)a + (string)b;
			object x = Num(a), y = Num(b);
			if (x == null || y == null)
			{
				if (a is string || b is string) return Txt(a) + Txt(b);
				throw new TsqlError("Operand type clash.", 206);
			}
			if (x is long && y is long) { try { return checked((long)x + (long)y); } catch (OverflowException) { } }
			return Convert.ToDouble(x) + Convert.ToDouble(y);
		}

		static string Part(object p)
		{
			switch (Txt(p).Trim('\'', ' ').ToLowerInvariant())
			{
				case "year": case "yy": case "yyyy": return "y";
				case "quarter": case "qq": case "q": return "q";
				case "month": case "mm": case "m": return "m";
				case "dayofyear": case "dy": case "y": return "dy";
				case "day": case "dd": case "d": return "d";
				case "week": case "wk": case "ww": return "w";
				case "weekday": case "dw": case "w": return "dw";
				case "hour": case "hh": case "h": return "h";
				case "minute": case "mi": case "n": return "n";
				case "second": case "ss": case "s": return "s";
				case "millisecond": case "ms": return "ms";
			}
			throw new TsqlError("'" + Txt(p) + "' is not a recognized datediff option.", 155);
		}

		public static object DateDiff(object p, object a, object b)
		{
			if (Null(a) || Null(b)) return null;
			DateTime x = Date(a), y = Date(b);
			switch (Part(p))
			{
				case "y": return (long)(y.Year - x.Year);
				case "q": return (long)((y.Year * 4 + (y.Month - 1) / 3) - (x.Year * 4 + (x.Month - 1) / 3));
				case "m": return (long)((y.Year * 12 + y.Month) - (x.Year * 12 + x.Month));
				case "w": return (long)Math.Floor((y.Date.AddDays(-(int)y.DayOfWeek) - x.Date.AddDays(-(int)x.DayOfWeek)).TotalDays / 7);
				case "h": return (long)((y.Date.AddHours(y.Hour) - x.Date.AddHours(x.Hour)).TotalHours);
				case "n": return (long)((Trunc(y, TimeSpan.TicksPerMinute) - Trunc(x, TimeSpan.TicksPerMinute)).TotalMinutes);
				case "s": return (long)((Trunc(y, TimeSpan.TicksPerSecond) - Trunc(x, TimeSpan.TicksPerSecond)).TotalSeconds);
				case "ms": return (long)(y - x).TotalMilliseconds;
				default: return (long)(y.Date - x.Date).TotalDays;
			}
		}

		static DateTime Trunc(DateTime d, long ticks) { return new DateTime(d.Ticks - d.Ticks % ticks); }

		public static object DateAdd(object p, object n, object d)
		{
			if (Null(n) || Null(d)) return null;
			DateTime x = Date(d); double k = Convert.ToDouble(Num(n) ?? 0L);
			switch (Part(p))
			{
				case "y": return Iso(x.AddYears((int)k));
				case "q": return Iso(x.AddMonths(3 * (int)k));
				case "m": return Iso(x.AddMonths((int)k));
				case "w": return Iso(x.AddDays(7 * (int)k));
				case "h": return Iso(x.AddHours((int)k));
				case "n": return Iso(x.AddMinutes((int)k));
				case "s": return Iso(x.AddSeconds((int)k));
				case "ms": return Iso(x.AddMilliseconds(k));
				default: return Iso(x.AddDays((int)k));
			}
		}

		public static object DatePart(object p, object d)
		{
			if (Null(d)) return null;
			DateTime x = Date(d);
			switch (Part(p))
			{
				case "y": return (long)x.Year;
				case "q": return (long)((x.Month - 1) / 3 + 1);
				case "m": return (long)x.Month;
				case "dy": return (long)x.DayOfYear;
				case "w": return (long)((x.DayOfYear + (int)new DateTime(x.Year, 1, 1).DayOfWeek - 1) / 7 + 1);
				// Weekdays count from Sunday = 1, which matches SQL Server only under its default
				// DATEFIRST of 7; no DATEFIRST setting is consulted here.
				case "dw": return (long)x.DayOfWeek + 1;
				case "h": return (long)x.Hour;
				case "n": return (long)x.Minute;
				case "s": return (long)x.Second;
				case "ms": return (long)x.Millisecond;
				default: return (long)x.Day;
			}
		}

		/// <summary>STR(x [, length [, decimals]]): right aligned, '*' when it does not fit.</summary>
		public static object Str(object[] a)
		{
			if (a.Length == 0 || Null(a[0])) return null;
			int len = a.Length > 1 ? Convert.ToInt32(Num(a[1]) ?? 10L) : 10, dec = a.Length > 2 ? Convert.ToInt32(Num(a[2]) ?? 0L) : 0;
			double v = Convert.ToDouble(Num(a[0]) ?? throw new TsqlError("Error converting data type varchar to float.", 8114));
			string s = Math.Round(v, Math.Min(dec, 16), MidpointRounding.AwayFromZero).ToString("F" + Math.Min(dec, 16), Inv);
			return s.Length > len ? new string('*', len) : s.PadLeft(len);
		}

		/// <summary>CONVERT(type, value [, style]) and CAST(value AS datetime).</summary>
		public static object ConvertTo(object[] a)
		{
			string type = Txt(a[0]).ToLowerInvariant().Replace(" ", "");
			object v = a.Length > 1 ? a[1] : null;
			int style = a.Length > 2 && !Null(a[2]) ? Convert.ToInt32(Num(a[2]) ?? 0L) : -1;
			if (Null(v)) return null;
			var m = Regex.Match(type, @"^\[?(\w+)\]?(\((\w+)(,(\d+))?\))?");
			string t = m.Groups[1].Value, len = m.Groups[3].Value;
			if (t.Contains("date")) return Iso(Date(v));
			if (IsText(t))
			{
				string s;
				DateTime d;
				if (v is string && Regex.IsMatch((string)v, @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$") && TryDate(v, out d))
					s = DateStyle(d, style);
				else s = Txt(v);
				int n;
				if (int.TryParse(len, out n) && s.Length > n) s = s.Substring(0, n);
				else if (len.Length == 0 && !t.EndsWith("text") && s.Length > 30) s = s.Substring(0, 30);
				return s;
			}
			object x = Num(v is string && ((string)v).Trim().Length == 0 ? (object)0L : v);
			if (x == null)
			{
				if (t == "bit" && v is string) { if (Tsql.Eq((string)v, "true")) return 1L; if (Tsql.Eq((string)v, "false")) return 0L; }
				throw new TsqlError("Conversion failed when converting the varchar value '" + Txt(v) + "' to data type " + t + ".", 245);
			}
			if (t.EndsWith("int")) return x is long ? x : (long)Math.Truncate((double)x);
			if (t == "bit") return Convert.ToDouble(x) != 0 ? 1L : 0L;
			if ((t == "decimal" || t == "numeric") && m.Groups[5].Success) return Math.Round(Convert.ToDouble(x), int.Parse(m.Groups[5].Value), MidpointRounding.AwayFromZero);
			// Decimal, numeric and money results are doubles, not exact decimals, so values past
			// about 15 significant digits lose precision that SQL Server keeps.
			if (t == "decimal" || t == "numeric") return Math.Round(Convert.ToDouble(x), MidpointRounding.AwayFromZero);
			if (t.Contains("money")) return Math.Round(Convert.ToDouble(x), 4);
			return Convert.ToDouble(x);
		}

		static string DateStyle(DateTime d, int style)
		{
			switch (style % 100)
			{
				case 1: return d.ToString(style > 100 ? "MM/dd/yyyy" : "MM/dd/yy", Inv);
				case 2: return d.ToString(style > 100 ? "yyyy.MM.dd" : "yy.MM.dd", Inv);
				case 3: return d.ToString(style > 100 ? "dd/MM/yyyy" : "dd/MM/yy", Inv);
				case 8: return d.ToString("HH:mm:ss", Inv);
				case 11: return d.ToString(style > 100 ? "yyyy/MM/dd" : "yy/MM/dd", Inv);
				case 12: return d.ToString(style > 100 ? "yyyyMMdd" : "yyMMdd", Inv);
				case 20: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
				case 21: case 25: return Iso(d);
				case 23: return d.ToString("yyyy-MM-dd", Inv);
				case 26: return d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
				default: return d.ToString("MMM d yyyy h:mmtt", Inv).Replace(" " + d.Day + " ", (d.Day < 10 ? "  " : " ") + d.Day + " ");
			}
		}

		/// <summary>What the column triggers store: datetimes as ISO text, '' as 0 in number columns; bad values fail as in SQL Server.</summary>
		public static object Fix(string kind, object v)
		{
			if (kind == "d" && !Null(v)) return Iso(Date(v is string ? ((string)v).Trim() : v));
			if (kind[0] == 'n' && v is double) return Math.Round((double)v, int.Parse(kind.Substring(1)), MidpointRounding.AwayFromZero);
			if (kind == "i" && v is double) return (long)Math.Truncate((double)v);
			if (Null(v) || !(v is string)) return v;
			string s = ((string)v).Trim();
			if (s.Length == 0) return 0L;
			if (kind == "b" && (Tsql.Eq(s, "true") || Tsql.Eq(s, "false"))) return Tsql.Eq(s, "true") ? 1L : 0L;
			object x = Num(s);
			if (x == null) throw new TsqlError("Conversion failed when converting the varchar value '" + s + "' to data type " + (kind == "i" ? "int" : "numeric") + ".", 245);
			if (kind == "i") return x is long ? x : (long)Math.Truncate((double)x);
			if (kind == "b") return Convert.ToDouble(x) != 0 ? 1L : 0L;
			return kind[0] == 'n' && x is double ? Fix(kind, x) : x;
		}

		/// <summary>Parts of a declared column type for the catalog views: name, id, len, prec, scale.</summary>
		public static object ColType(string decl, string what)
		{
			var m = TypeRx.Match((decl ?? "").ToLowerInvariant());
			string t = m.Groups[1].Value, a = m.Groups[3].Value;
			if (t == "integer" || t == "") t = "int";
			int n; bool max = a == "max"; int.TryParse(a, out n);
			int[] info; // id, len, prec, scale
			switch (t)
			{
				case "bigint": info = new[] { 127, 8, 19, 0 }; break;
				case "smallint": info = new[] { 52, 2, 5, 0 }; break;
				case "tinyint": info = new[] { 48, 1, 3, 0 }; break;
				case "bit": info = new[] { 104, 1, 1, 0 }; break;
				case "money": info = new[] { 60, 8, 19, 4 }; break;
				case "smallmoney": info = new[] { 122, 4, 10, 4 }; break;
				case "decimal": case "numeric": int p = n > 0 ? n : 18; info = new[] { t == "decimal" ? 106 : 108, p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17, p, int.TryParse(m.Groups[5].Value, out n) ? n : 0 }; break;
				case "float": info = new[] { 62, 8, 53, 0 }; break;
				case "real": info = new[] { 59, 4, 24, 0 }; break;
				case "datetime": info = new[] { 61, 8, 23, 3 }; break;
				case "smalldatetime": info = new[] { 58, 4, 16, 0 }; break;
				case "date": info = new[] { 40, 3, 10, 0 }; break;
				case "nvarchar": info = new[] { 231, max ? -1 : 2 * (n > 0 ? n : 1), 0, 0 }; break;
				case "nchar": info = new[] { 239, 2 * (n > 0 ? n : 1), 0, 0 }; break;
				case "varchar": info = new[] { 167, max ? -1 : n > 0 ? n : 1, 0, 0 }; break;
				case "char": info = new[] { 175, n > 0 ? n : 1, 0, 0 }; break;
				case "ntext": info = new[] { 99, 16, 0, 0 }; break;
				case "text": info = new[] { 35, 16, 0, 0 }; break;
				case "image": info = new[] { 34, 16, 0, 0 }; break;
				case "varbinary": info = new[] { 165, max ? -1 : n, 0, 0 }; break;
				case "uniqueidentifier": info = new[] { 36, 16, 0, 0 }; break;
				default: info = new[] { 56, 4, 10, 0 }; if (t != "int") t = "int"; break;
			}
			switch (what)
			{
				case "name": return t;
				case "id": return (long)info[0];
				case "len": return (long)info[1];
				case "prec": return (long)info[2];
				default: return (long)info[3];
			}
		}

		/// <summary>'[dbo].[Web_X]' / 'dbo.Web_X' -> 'Web_X'.</summary>
		public static string ObjName(object v)
		{
			if (Null(v)) return null;
			string s = Txt(v); int i = s.LastIndexOf('.');
			if (i >= 0) s = s.Substring(i + 1);
			return s.Trim().Trim('[', ']', '"');
		}

		public static void Register(SqliteConnection c, Func<string> version)
		{
			c.CreateFunction("getdate", () => Iso(DateTime.Now));
			c.CreateFunction("getutcdate", () => Iso(DateTime.UtcNow));
			c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
			c.CreateFunction("tsql_version", version);
			c.CreateFunction<object>("len", a => Null(a[0]) ? null : (object)(long)Txt(a[0]).TrimEnd(' ').Length, true);
			// Every string counts two bytes per character and every number eight bytes, whereas
			// SQL Server gives one byte per varchar character and four bytes for an int.
			c.CreateFunction<object>("datalength", a => Null(a[0]) ? null : (object)(long)(a[0] is string ? 2 * ((string)a[0]).Length : a[0] is byte[] ? ((byte[])a[0]).Length : 8), true);
			c.CreateFunction<object>("charindex", a =>
			{
				if (Null(a[0]) || Null(a[1])) return null;
				int start = a.Length > 2 && !Null(a[2]) ? Math.Max(1, Convert.ToInt32(Num(a[2]) ?? 1L)) : 1;
				string h = Txt(a[1]);
				return start > h.Length ? 0L : (long)(h.IndexOf(Txt(a[0]), start - 1, StringComparison.OrdinalIgnoreCase) + 1);
			}, true);
			c.CreateFunction<object>("str", Str, true);
			c.CreateFunction<object>("tsql_left", a => Null(a[0]) || Null(a[1]) ? null : (object)new string(Txt(a[0]).Take(Convert.ToInt32(Num(a[1]))).ToArray()), true);
			c.CreateFunction<object>("tsql_right", a =>
			{
				if (Null(a[0]) || Null(a[1])) return null;
				string s = Txt(a[0]); int n = Math.Min(s.Length, Convert.ToInt32(Num(a[1])));
				return s.Substring(s.Length - n);
			}, true);
			c.CreateFunction<object>("space", a => new string(' ', Convert.ToInt32(Num(a[0]) ?? 0L)), true);
			c.CreateFunction<object>("replicate", a => Null(a[0]) ? null : string.Concat(Enumerable.Repeat(Txt(a[0]), Convert.ToInt32(Num(a[1]) ?? 0L))), true);
			// Only text that parses as a plain integer or floating-point number counts. SQL
			// Server's ISNUMERIC also accepts forms such as '$1' or '.', which give 0 here.
			c.CreateFunction<object>("isnumeric", a => !Null(a[0]) && Num(a[0]) != null ? 1L : 0L, true);
			c.CreateFunction<object>("datediff", a => DateDiff(a[0], a[1], a[2]), true);
			c.CreateFunction<object>("dateadd", a => DateAdd(a[0], a[1], a[2]), true);
			c.CreateFunction<object>("datepart", a => DatePart(a[0], a[1]), true);
			// Only month gives a name. For weekday and every other part this returns the number as
			// text, whereas SQL Server's DATENAME(weekday, ...) gives the day's name.
			c.CreateFunction<object>("datename", a => Null(a[1]) ? null : Part(a[0]) == "m" ? Date(a[1]).ToString("MMMM", Inv) : Txt(DatePart(a[0], a[1])), true);
			c.CreateFunction<object>("year", a => DatePart("year", a[0]), true);
			c.CreateFunction<object>("month", a => DatePart("month", a[0]), true);
			c.CreateFunction<object>("day", a => DatePart("day", a[0]), true);
			c.CreateFunction<object>("tsql_convert", ConvertTo, true);
			c.CreateFunction<object>("tsql_add", a => Add(a[0], a[1]), true);
			c.CreateFunction<object>("tsql_fix", a => Fix(Txt(a[0]), a[1]), true);
			c.CreateFunction<object>("tsql_objname", a => ObjName(a[0]), true);
			c.CreateFunction<object>("tsql_coltype", a => ColType(Txt(a[0]), Txt(a[1])), true);
		}
	}
}
