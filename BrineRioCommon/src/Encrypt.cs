/*
 * String encryption used through the IEncryptKey interface. EncrpytFactory builds a Rijndael_ for
 * a key text, and Rijndael_ hands each call to a RijndaelCipher, which derives the AES key and IV
 * from that text every time. Encrypt returns Base64 text and Decrypt reverses it, giving an empty
 * string instead of throwing on bad input.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BrineRio.Common
{
	/// <summary>加密接口</summary>
	public interface IEncryptKey
	{
		string Encrypt(string str);
		string Decrypt(string str);
	}

	/// <summary>加密工厂：按密钥取得加密类</summary>
	public static class EncrpytFactory
	{
		public static Rijndael_ CreateInstance(string key)
		{
			// A new object per call; nothing is cached between keys.
			return new Rijndael_(key);
		}
	}

	/// <summary>
	/// Rijndael（AES）加密，用于 Cookie 中的登录名、订单号等；结果为 Base64
	/// </summary>
	public class Rijndael_ : IEncryptKey
	{
		readonly RijndaelCipher cipher;

		public Rijndael_(string key)
		{
			cipher = new RijndaelCipher(key);
		}

		public string Encrypt(string str)
		{
			return cipher.Encrypt(str);
		}

		/// <summary>解密，密文无效时返回空串</summary>
		public string Decrypt(string str)
		{
			return cipher.Decrypt(str);
		}
	}

	/// <summary>
	/// Rijndael（AES-256，CBC）加解密：密钥为 Key 的 SHA256，向量取 Key 的 MD5；结果为 Base64
	/// </summary>
	public class RijndaelCipher
	{
		public RijndaelCipher(string key)
		{
			Key = key;
		}

		/// <summary>密钥文本（任意长度）</summary>
		public string Key { get; set; }

		/// <summary>
		/// Built per call from the current Key, so changing Key affects the next Encrypt or
		/// Decrypt; a null Key is hashed as empty text. The 32-byte SHA256 digest makes a 256-bit
		/// key and the 16-byte MD5 digest fills the 128-bit block IV.
		/// </summary>
		ICryptoTransform Create(bool encrypt)
		{
			byte[] key = Encoding.UTF8.GetBytes(Key ?? "");
			using (Rijndael r = Rijndael.Create())
			using (SHA256 sha = SHA256.Create())
			using (MD5 md5 = MD5.Create())
			{
				r.Key = sha.ComputeHash(key);
				r.IV = md5.ComputeHash(key);
				return encrypt ? r.CreateEncryptor() : r.CreateDecryptor();
			}
		}

		public string Encrypt(string str)
		{
			byte[] data = Encoding.UTF8.GetBytes(str ?? "");
			// Null or empty input still yields one padded 16-byte block, that is 24 Base64
			// characters.
			using (ICryptoTransform t = Create(true))
				return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
		}

		/// <summary>解密，密文为空或无效时返回空串</summary>
		public string Decrypt(string str)
		{
			if (string.IsNullOrEmpty(str)) return "";
			// Bad Base64 and a CryptographicException during decryption, e.g. from bad padding,
			// both end in the catch below and give "".
			try
			{
				byte[] data = Convert.FromBase64String(str);
				using (ICryptoTransform t = Create(false))
					return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
			}
			catch (Exception e) when (e is FormatException || e is CryptographicException)
			{
				return "";
			}
		}
	}
}
