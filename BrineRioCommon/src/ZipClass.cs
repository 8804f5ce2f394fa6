/*
 * Packs a directory tree into a new zip archive, walking it recursively.
 */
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
		/// password：调用处都传空串，zip 不加密。符号链接的目录（模板里 Page、Label 等大小写别名）不打包。
		/// </summary>
		public static void Zip(string folder, string zipFile, string password)
		{
			if (File.Exists(zipFile)) File.Delete(zipFile);
			// Creates the target's folder so ZipFile.Open can write the new file.
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(zipFile)));
			using (ZipArchive zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
				Add(zip, new DirectoryInfo(folder), "");
		}

		/// <summary>
		/// Entry names join folder names with forward slashes, e.g. Page/index.htm; a subfolder
		/// with no files anywhere below it adds no entry.
		/// </summary>
		static void Add(ZipArchive zip, DirectoryInfo dir, string prefix)
		{
			foreach (FileInfo f in dir.GetFiles())
				zip.CreateEntryFromFile(f.FullName, prefix + f.Name, CompressionLevel.Optimal);
			foreach (DirectoryInfo d in dir.GetDirectories())
				if ((d.Attributes & FileAttributes.ReparsePoint) == 0) Add(zip, d, prefix + d.Name + "/");
		}
	}
}
