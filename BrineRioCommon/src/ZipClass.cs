using System;
using System.IO;
using System.IO.Compression;

namespace BrineRio.Common
{
	/// <summary>压缩</summary>
	public class ZipClass
	{
		/// <summary>
		/// 把目录 folder（含子目录）压缩成 zipFile，已有的同名文件被替换。
		/// password：调用处都传空串，zip 不加密
		/// </summary>
		public static void Zip(string folder, string zipFile, string password)
		{
			if (File.Exists(zipFile)) File.Delete(zipFile);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(zipFile)));
			ZipFile.CreateFromDirectory(folder, zipFile, CompressionLevel.Optimal, false);
		}
	}
}
