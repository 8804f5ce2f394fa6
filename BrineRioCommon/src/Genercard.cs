/*
 * Makes random card codes from a shared cryptographic generator. Rnd(max) turns four random bytes
 * into an index, and Rnd(length, chars) picks that many characters with it. GetCard joins two
 * 4-character prefixes with an 8-digit serial that steps through the batch.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace BrineRio.Common
{
	/// <summary>生成卡号、卡密码</summary>
	public static class Genercard
	{
		static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();

		/// <summary>0 到 max-1 之间的随机数</summary>
		static int Rnd(int max)
		{
			byte[] b = new byte[4];
			// The generator is shared by all callers, so access is locked; max must be above 0 or
			// the modulo divides by zero.
			lock (rng) rng.GetBytes(b);
			return (int)(BitConverter.ToUInt32(b, 0) % (uint)max);
		}

		static string Rnd(int length, string chars)
		{
			StringBuilder sb = new StringBuilder(length);
			for (int i = 0; i < length; i++) sb.Append(chars[Rnd(chars.Length)]);
			return sb.ToString();
		}

		/// <summary>length 位随机数字</summary>
		public static string RndNum(int length)
		{
			return Rnd(length, "0123456789");
		}

		/// <summary>length 位随机字母与数字</summary>
		public static string RndString(int length)
		{
			return Rnd(length, "abcdefghijklmnopqrstuvwxyz0123456789");
		}

		/// <summary>
		/// 批量生成卡号：卡号 = 前缀1(4 位) + 前缀2(4 位) + 8 位流水号；流水号从 start 起，每张加 step。
		/// 参数为空时：前缀取随机数，start 取随机数，step 为 1
		/// </summary>
		public static List<string> GetCard(int count, string prefix1, string prefix2, string start, string step)
		{
			List<string> list = new List<string>();
			if (string.IsNullOrEmpty(prefix1)) prefix1 = RndNum(4);
			if (string.IsNullOrEmpty(prefix2)) prefix2 = RndNum(4);
			long no, add;
			// A non-numeric start picks 0 to 89,999,999. Example: prefixes "1001" and "2002",
			// start "5", step "10", count 2 give 1001200200000005 and 1001200200000015.
			if (!long.TryParse(start, out no)) no = Rnd(90000000);
			if (!long.TryParse(step, out add) || add < 1) add = 1;
			for (int i = 0; i < count; i++, no += add)
				list.Add(prefix1 + prefix2 + no.ToString().PadLeft(8, '0'));
			return list;
		}
	}
}
