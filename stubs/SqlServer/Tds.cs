// TDS 7.4 server side of the SQL Server stand-in (see Program.cs): what Mono's managed SqlClient sends
// (PRELOGIN without encryption, LOGIN7, SQL batches, RPC sp_executesql, transaction manager requests,
// attention) and the tokens it reads back (LOGINACK, ENVCHANGE, COLMETADATA, ROW, DONE*, RETURNSTATUS, ERROR).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
	public sealed class Session
	{
		static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS
		readonly TcpClient client; readonly Stream stream; readonly string dataDir;
		Engine engine; string loginDb; int packetSize = 4096;
		MemoryStream reply = new MemoryStream();

		public Session(TcpClient c, string dir) { client = c; stream = c.GetStream(); dataDir = dir; }

		public void Run()
		{
			try
			{
				byte type, status; byte[] msg;
				while ((msg = Read(out type, out status)) != null)
				{
					if ((status & 0x18) != 0 && engine != null) engine.Reset(loginDb);
					switch (type)
					{
						case 0x12: Prelogin(); break;
						case 0x10: Login(msg); break;
						case 0x01: Batch(msg); break;
						case 0x03: Rpc(msg); break;
						case 0x0E: TransactionManager(msg); break;
						case 0x06: Done(0xFD, 0x20, 0, 0); break;
						default: Error(new TsqlError("Unsupported TDS message " + type, 50000)); Done(0xFD, 2, 0, 0); break;
					}
					Send();
				}
			}
			catch (IOException) { }
			catch (Exception e) { Console.Error.WriteLine(e); }
			finally { if (engine != null) engine.Dispose(); client.Close(); }
		}

		// ---------- packets ----------
		byte[] Read(out byte type, out byte status)
		{
			var body = new MemoryStream(); var h = new byte[8]; type = 0; status = 0; bool first = true;
			while (true)
			{
				if (!Fill(h)) return null;
				if (first) { type = h[0]; status = h[1]; first = false; }
				var b = new byte[(h[2] << 8 | h[3]) - 8];
				if (!Fill(b)) return null;
				body.Write(b, 0, b.Length);
				if ((h[1] & 1) != 0) return body.ToArray();
			}
		}

		bool Fill(byte[] b)
		{
			for (int n = 0, r; n < b.Length; n += r) if ((r = stream.Read(b, n, b.Length - n)) <= 0) return false;
			return true;
		}

		void Send()
		{
			byte[] d = reply.ToArray(); reply = new MemoryStream(); int max = packetSize - 8, id = 1;
			for (int p = 0; p == 0 || p < d.Length; p += max)
			{
				int n = Math.Min(max, d.Length - p);
				// Every reply packet carries SPID 51, for every connection, whereas SQL Server
				// gives each session its own SPID.
				stream.Write(new byte[] { 4, (byte)(p + n >= d.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, (byte)id++, 0 }, 0, 8);
				stream.Write(d, p, n);
				if (n == 0) break;
			}
			stream.Flush();
		}

		void B(params byte[] b) { reply.Write(b, 0, b.Length); }
		void U16(int v) { B((byte)v, (byte)(v >> 8)); }
		void U32(long v) { B((byte)v, (byte)(v >> 8), (byte)(v >> 16), (byte)(v >> 24)); }
		void U64(long v) { U32(v); U32(v >> 32); }
		void Uni(string s) { B(Encoding.Unicode.GetBytes(s)); }
		void BVar(string s) { B((byte)s.Length); Uni(s); }
		void UsVar(string s) { U16(s.Length); Uni(s); }

		// ---------- login ----------
		void Prelogin()
		{
			// VERSION, ENCRYPTION (2 = not supported), INSTOPT, MARS, terminator; then their data
			B(0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF);
			// The PRELOGIN answer offers no encryption, so the session stays plain TCP; SQL Server
			// can negotiate TLS here.
			B(9, 0, 5, 0x77, 0, 0, 2, 0, 0);
		}

		void Login(byte[] m)
		{
			// Only the packet size and the database are read from LOGIN7; the user name and
			// password are never checked and every login is accepted, unlike SQL Server, which
			// rejects bad credentials.
			packetSize = Math.Max(512, Math.Min(32767, BitConverter.ToInt32(m, 8)));
			int off = BitConverter.ToUInt16(m, 68), len = BitConverter.ToUInt16(m, 70);
			loginDb = len > 0 ? Encoding.Unicode.GetString(m, off, len * 2) : "master";
			try { engine = new Engine(dataDir, loginDb); }
			catch (Exception e) { Error(new TsqlError("Cannot open database \"" + loginDb + "\" requested by the login. " + e.Message, 4060)); Done(0xFD, 2, 0, 0); return; }
			EnvDb(engine.Db, "master");
			B(0xE3); U16(8); B(7, 5); B(Collation); B(0);
			string ps = packetSize.ToString(CultureInfo.InvariantCulture);
			B(0xE3); U16(3 + 2 * ps.Length + 2 * 4); B(4); BVar(ps); BVar("4096");
			const string prog = "Microsoft SQL Server";
			B(0xAD); U16(1 + 4 + 1 + 2 * prog.Length + 4); B(1, 0x74, 0, 0, 4); BVar(prog); B(9, 0, 5, 0x77);
			Done(0xFD, 0, 0, 0);
		}

		void EnvDb(string n, string old) { B(0xE3); U16(3 + 2 * n.Length + 2 * old.Length); B(1); BVar(n); BVar(old); }

		// ---------- requests ----------
		static int SkipHeaders(byte[] m) { return m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0; }

		void Batch(byte[] m)
		{
			int p = SkipHeaders(m);
			string sql = Encoding.Unicode.GetString(m, p, m.Length - p);
			Execute(() => engine.Batch(sql, new Ctx()), false, sql);
		}

		void Rpc(byte[] m)
		{
			int p = SkipHeaders(m);
			int nl = BitConverter.ToUInt16(m, p); p += 2;
			string name;
			// Only procedure id 10 gets a name; the other well-known ids, such as sp_prepare or
			// sp_prepexec, become "proc#" names, while SQL Server runs each of them.
			if (nl == 0xFFFF) { int id = BitConverter.ToUInt16(m, p); p += 2; name = id == 10 ? "sp_executesql" : "proc#" + id; }
			else { name = Encoding.Unicode.GetString(m, p, nl * 2); p += nl * 2; }
			p += 2; // option flags
			var args = new List<KeyValuePair<string, object>>();
			while (p < m.Length && m[p] != 0x80 && m[p] != 0xFF)
			{
				int l = m[p++]; string pn = Encoding.Unicode.GetString(m, p, l * 2); p += l * 2 + 1;
				object v = Value(m, ref p);
				// String parameters that look like dates are rewritten in ISO form before
				// execution, whereas SQL Server passes string parameters through unchanged.
				if (v is string && Regex.IsMatch((string)v, @"^\d{1,4}[-/.]\d{1,2}[-/.]\d{1,4}( \d{1,2}:\d\d(:\d\d(\.\d+)?)?( ?[AP]M)?)?$"))
				{
					DateTime d; if (Fn.TryDate(v, out d)) v = Fn.Iso(d);
				}
				args.Add(new KeyValuePair<string, object>(pn.Length > 0 ? pn : null, v));
			}
			Execute(() => engine.Invoke(name, args, new Ctx()), true, name + " " + string.Join(", ", args.Select(a => a.Key + "=" + a.Value)));
		}

		void TransactionManager(byte[] m)
		{
			int p = SkipHeaders(m), req = BitConverter.ToUInt16(m, p);
			Execute(() =>
			{
				// Only begin, commit and rollback requests act; any other request type, such as a
				// save point, just gets a DONE with no effect, unlike SQL Server.
				if (req == 5) engine.Begin();
				else if (req == 7 && engine.TranId != 0) engine.Commit();
				else if (req == 8 && engine.TranId != 0) engine.Rollback();
			}, false, "transaction request " + req);
		}

		void Execute(Action a, bool rpc, string what)
		{
			TsqlError err = null;
			try { a(); }
			catch (TsqlError e) { err = e; }
			catch (Exception e) { err = new TsqlError(e.Message, 50000); }
			if (err != null) Console.Error.WriteLine("error " + err.Number + ": " + err.Message + "\n  in: " + what.Trim());
			foreach (var ev in engine.Out)
			{
				var rs = ev as Rowset; var d = ev as Done; var env = ev as EnvChange;
				if (rs != null) Rows(rs);
				else if (d != null) Done(d.InProc ? 0xFF : 0xFD, d.HasCount ? 0x11 : 0x01, d.Cmd, d.Count);
				else if (env.Type == 1) EnvDb(env.NewDb, env.OldDb);
				else { B(0xE3); U16(11); B(env.Type); if (env.Type == 8) { B(8); U64(env.Tran); B(0); } else { B(0, 8); U64(env.Tran); } }
			}
			engine.Out.Clear();
			if (err != null) { Error(err); Done(rpc ? 0xFF : 0xFD, 0x03, 0, 0); }
			if (rpc) { B(0x79); U32(err != null ? -6 : 0); }
			Done(rpc ? 0xFE : 0xFD, err != null ? 2 : 0, 0, 0);
		}

		void Done(int token, int status, int cmd, long count) { B((byte)token); U16(status); U16(cmd); U64(count); }

		void Error(TsqlError e)
		{
			string msg = e.Message.Length > 4000 ? e.Message.Substring(0, 4000) : e.Message, srv = "STANDIN";
			B(0xAA); U16(4 + 1 + 1 + 2 + 2 * msg.Length + 1 + 2 * srv.Length + 1 + 4);
			U32(e.Number); B(1, 16); UsVar(msg); BVar(srv); B(0); U32(1);
		}

		// ---------- parameter values ----------
		static object Value(byte[] m, ref int p)
		{
			byte t = m[p++]; int len;
			switch (t)
			{
				case 0x30: return (long)m[p++];
				case 0x32: return (long)m[p++];
				case 0x34: p += 2; return (long)BitConverter.ToInt16(m, p - 2);
				case 0x38: p += 4; return (long)BitConverter.ToInt32(m, p - 4);
				case 0x7F: p += 8; return BitConverter.ToInt64(m, p - 8);
				case 0x3B: p += 4; return (double)BitConverter.ToSingle(m, p - 4);
				case 0x3E: p += 8; return BitConverter.ToDouble(m, p - 8);
				case 0x3D: case 0x3A: case 0x3C: case 0x7A:
					len = t == 0x3D || t == 0x3C ? 8 : 4; p += len; return Fixed(t, m, p - len, len);
				case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
					p++; len = m[p++]; p += len; return len == 0 ? null : Fixed(t, m, p - len, len);
				case 0x6A: case 0x6C:
					int scale = m[p + 2]; p += 3; len = m[p++]; p += len;
					if (len == 0) return null;
					var mag = new BigInteger(m.Skip(p - len + 1).Take(len - 1).Concat(new byte[] { 0 }).ToArray());
					// Decimal and numeric parameters become doubles here, so digits past double
					// precision are lost, whereas SQL Server keeps them exact.
					return (double)(m[p - len] == 0 ? -mag : mag) / Math.Pow(10, scale);
				case 0x28: len = m[p++]; p += len; return len == 0 ? null : Fn.Iso(new DateTime(1, 1, 1).AddDays(m[p - 3] | m[p - 2] << 8 | m[p - 1] << 16));
				case 0x29: case 0x2A: case 0x2B:
					int sc = m[p++]; len = m[p++]; p += len;
					if (len == 0) return null;
					int tl = sc <= 2 ? 3 : sc <= 4 ? 4 : 5; long ticks = 0;
					for (int i = tl - 1; i >= 0; i--) ticks = ticks << 8 | m[p - len + i];
					var time = TimeSpan.FromTicks(ticks * (long)Math.Pow(10, 7 - sc));
					if (t == 0x29) return time.ToString();
					int q = p - len + tl;
					return Fn.Iso(new DateTime(1, 1, 1).AddDays(m[q] | m[q + 1] << 8 | m[q + 2] << 16) + time);
				case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
					{
						int max = BitConverter.ToUInt16(m, p); p += 2;
						bool chr = t != 0xA5 && t != 0xAD, uni = t == 0xE7 || t == 0xEF;
						if (chr) p += 5;
						byte[] data;
						if (max == 0xFFFF)
						{
							long total = BitConverter.ToInt64(m, p); p += 8;
							if (total == -1) return null;
							var ms = new MemoryStream();
							for (int c; (c = BitConverter.ToInt32(m, p)) != 0; p += c) { p += 4; ms.Write(m, p, c); }
							p += 4; data = ms.ToArray();
						}
						else
						{
							len = BitConverter.ToUInt16(m, p); p += 2;
							if (len == 0xFFFF) return null;
							data = m.Skip(p).Take(len).ToArray(); p += len;
						}
						// Non-Unicode text is decoded as Latin-1 whatever the collation, whereas
						// SQL Server uses the collation's code page.
						return !chr ? (object)data : uni ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
					}
				case 0x63: case 0x23: case 0x22:
					{
						p += 4; if (t != 0x22) p += 5;
						len = BitConverter.ToInt32(m, p); p += 4;
						if (len < 0) return null;
						p += len;
						return t == 0x63 ? Encoding.Unicode.GetString(m, p - len, len) : t == 0x23 ? (object)Encoding.Latin1.GetString(m, p - len, len) : m.Skip(p - len).Take(len).ToArray();
					}
			}
			// Types not listed above, such as xml or table-valued parameters, are refused with an
			// error, while SQL Server accepts them.
			throw new TsqlError("Parameter type 0x" + t.ToString("X2") + " is not supported by this server.");
		}

		static object Fixed(byte t, byte[] m, int p, int len)
		{
			switch (t)
			{
				case 0x26: return len == 1 ? m[p] : len == 2 ? BitConverter.ToInt16(m, p) : len == 4 ? (long)BitConverter.ToInt32(m, p) : BitConverter.ToInt64(m, p);
				case 0x68: return (long)m[p];
				case 0x6D: return len == 4 ? BitConverter.ToSingle(m, p) : BitConverter.ToDouble(m, p);
				case 0x24: return new Guid(m.Skip(p).Take(16).ToArray()).ToString().ToUpperInvariant();
				case 0x6E: case 0x3C: case 0x7A:
					return (len == 4 ? BitConverter.ToInt32(m, p) : (long)BitConverter.ToInt32(m, p) << 32 | BitConverter.ToUInt32(m, p + 4)) / 10000.0;
			}
			// datetime / smalldatetime
			if (len == 4) return Fn.Iso(new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, p)).AddMinutes(BitConverter.ToUInt16(m, p + 2)));
			return Fn.Iso(new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, p)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, p + 4) * 10 / 3.0)));
		}

		// ---------- result sets ----------
		/// <summary>TDS type of a result column: from the declared type when every value fits it, else from the values.</summary>
		static string Pick(string decl, List<object[]> rows, int i)
		{
			// Column types are chosen from the values as well as from the declaration, so the same
			// query can report different types for different data; SQL Server reports one type
			// whatever the rows hold.
			var vals = rows.Select(r => r[i]).Where(v => v != null).ToList();
			string d = (decl ?? "").ToLowerInvariant().Replace("[", "").Replace("]", "");
			var m = Fn.TypeRx.Match(d);
			string t = m.Groups[1].Value, a = m.Groups[3].Value;
			bool num = vals.All(v => v is long || v is double || v is string && (((string)v).Trim().Length == 0 || Fn.Num(v) != null));
			bool huge = num && vals.Any(v => Fn.Num(v) is double && Math.Abs((double)Fn.Num(v)) > 1e20);
			bool ints = num && vals.All(v => !(v is double) && !(v is string && Fn.Num(v) is double));
			long big = ints && vals.Count > 0 ? vals.Max(v => Math.Abs(Convert.ToInt64(Fn.Num(v is string && ((string)v).Trim().Length == 0 ? 0L : v) ?? 0L))) : 0;
			if (t == "int" || t == "integer" || t == "smallint" || t == "tinyint" || t == "bigint")
			{
				if (ints) return big > int.MaxValue || t == "bigint" ? "i8" : t == "smallint" ? "i2" : t == "tinyint" ? "i1" : "i4";
				if (num) return "f8";
			}
			else if (t == "bit" && (num || vals.All(v => v is string && Regex.IsMatch((string)v, "^(true|false)$", RegexOptions.IgnoreCase)))) return "bit";
			else if (t.Contains("money") && num && !huge) return "money";
			else if ((t == "decimal" || t == "numeric") && num && !huge) return "dec" + (a.Length > 0 ? a : "18") + "," + (m.Groups[5].Success ? m.Groups[5].Value : "0");
			else if ((t == "float" || t == "real" || t == "double") && num) return "f8";
			else if (t.Contains("date") || t.Contains("time"))
			{
				DateTime x;
				if (vals.All(v => v is string && Fn.TryDate(v, out x))) return "dt";
			}
			else if (t.Contains("char") || t.Contains("text") || t == "uniqueidentifier" || t == "sysname") return Long(vals) || a == "max" || t.Contains("text") ? "nvmax" : "nv";
			else if ((t.Contains("binary") || t == "image" || t == "blob") && vals.All(v => v is byte[])) return "bin";
			// no declared type (an expression) or values that do not fit it: the values decide
			if (vals.Count == 0) return "nv";
			if (vals.All(v => v is long)) return big > int.MaxValue ? "i8" : "i4";
			if (vals.All(v => v is long || v is double)) // decimal arithmetic in SQL Server: at least 2 decimals, more when the values need them
				return vals.Any(v => Math.Abs(Convert.ToDouble(v)) > 1e20) ? "f8" : "dec38," + vals.Max(v => Enumerable.Range(2, 5).FirstOrDefault(k => Math.Abs(Math.Round(Convert.ToDouble(v), k) - Convert.ToDouble(v)) < 1e-9, 6));
			if (vals.All(v => v is string && Regex.IsMatch((string)v, @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$"))) return "dt";
			if (vals.All(v => v is byte[])) return "bin";
			return Long(vals) ? "nvmax" : "nv";
		}

		static bool Long(List<object> vals) { return vals.Any(v => v is string && ((string)v).Length > 4000 || v is byte[]); }

		void Rows(Rowset rs)
		{
			int n = rs.Names.Length;
			var types = new string[n];
			B(0x81); U16(n);
			for (int i = 0; i < n; i++)
			{
				string t = types[i] = Pick(rs.Decls[i], rs.Rows, i);
				// Every column is sent with user type 0 and the same flags, whereas SQL Server
				// reports each column's own nullability and flags.
				U32(0); U16(0x0009);
				switch (t)
				{
					case "i1": B(0x26, 1); break;
					case "i2": B(0x26, 2); break;
					case "i4": B(0x26, 4); break;
					case "i8": B(0x26, 8); break;
					case "bit": B(0x68, 1); break;
					case "f8": B(0x6D, 8); break;
					case "money": B(0x6E, 8); break;
					case "dt": B(0x6F, 8); break;
					// Every non-max text column is described with an 8000-byte length whatever its
					// declared length, unlike SQL Server.
					case "nv": B(0xE7); U16(8000); B(Collation); break;
					case "nvmax": B(0xE7); U16(0xFFFF); B(Collation); break;
					// Binary columns are always described as varbinary(max), even when declared
					// with a fixed length.
					case "bin": B(0xA5); U16(0xFFFF); break;
					default:
						var ps = t.Substring(3).Split(',');
						B(0x6A, 17, (byte)Math.Min(38, int.Parse(ps[0])), byte.Parse(ps[1])); break;
				}
				BVar(rs.Names[i]);
			}
			foreach (var row in rs.Rows)
			{
				B(0xD1);
				for (int i = 0; i < n; i++) Cell(types[i], row[i]);
			}
		}

		void Cell(string t, object v)
		{
			bool nul = v == null;
			if (!nul && v is string && t != "nv" && t != "nvmax" && t != "dt")
				v = Tsql.Eq(((string)v).Trim(), "true") ? 1L : Tsql.Eq(((string)v).Trim(), "false") ? 0L : ((string)v).Trim().Length == 0 ? 0L : Fn.Num(v);
			switch (t)
			{
				case "i1": if (nul) B(0); else B(1, (byte)Convert.ToInt64(Math.Truncate(Convert.ToDouble(v)))); return;
				case "i2": if (nul) B(0); else { B(2); U16((int)Convert.ToInt64(Math.Truncate(Convert.ToDouble(v)))); } return;
				case "i4": if (nul) B(0); else { B(4); U32(v is long ? (long)v : (long)Math.Truncate(Convert.ToDouble(v))); } return;
				case "i8": if (nul) B(0); else { B(8); U64(v is long ? (long)v : (long)Math.Truncate(Convert.ToDouble(v))); } return;
				case "bit": if (nul) B(0); else B(1, (byte)(Convert.ToDouble(v) != 0 ? 1 : 0)); return;
				case "f8": if (nul) B(0); else { B(8); B(BitConverter.GetBytes(Convert.ToDouble(v))); } return;
				case "money":
					if (nul) { B(0); return; }
					long mv = (long)Math.Round(Convert.ToDecimal(v) * 10000m);
					B(8); U32(mv >> 32); U32(mv & 0xFFFFFFFF); return;
				case "dt":
					if (nul) { B(0); return; }
					DateTime d = Fn.Date(v);
					long ms300 = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
					int days = (d.Date - new DateTime(1900, 1, 1)).Days;
					if (ms300 >= 25920000) { ms300 = 0; days++; }
					B(8); U32(days); U32(ms300); return;
				case "nv":
					if (nul) { U16(0xFFFF); return; }
					string s = Str(v); U16(2 * s.Length); Uni(s); return;
				case "nvmax": case "bin":
					if (nul) { U64(-1); return; }
					byte[] data = t == "bin" ? (byte[])v : Encoding.Unicode.GetBytes(Str(v));
					U64(data.Length); if (data.Length > 0) { U32(data.Length); B(data); } U32(0); return;
				default:
					if (nul) { B(0); return; }
					int scale = int.Parse(t.Split(',')[1]);
					decimal dv = Math.Round(Convert.ToDecimal(v), scale, MidpointRounding.AwayFromZero);
					var mag = new BigInteger(Math.Abs(dv) * (decimal)Math.Pow(10, scale));
					var bytes = mag.ToByteArray(); Array.Resize(ref bytes, 16);
					B(17, (byte)(dv < 0 ? 0 : 1)); B(bytes); return;
			}
		}

		static string Str(object v)
		{
			if (v is string) return (string)v;
			if (v is double) return ((double)v).ToString("R", CultureInfo.InvariantCulture);
			if (v is byte[]) return BitConverter.ToString((byte[])v).Replace("-", "");
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}
	}
}
