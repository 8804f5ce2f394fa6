/*
 * Resolves an advertisement type name to its plugin by normalising the name, loading the matching
 * assembly and creating its Advertisement class.
 */
using System;
using System.IO;
using System.Reflection;

namespace BrineRio.Advertisement
{
	/// <summary>
	/// 按类型名（如 Text，或 bin 中 BrineRio.Advertisement.Text.dll 的路径）从网站 bin 目录载入
	/// BrineRio.Advertisement.{名}.dll，创建其中的 BrineRio.Advertisement.{名}.Advertisement
	/// </summary>
	public static class AdvertisementFactory
	{
		const string Prefix = "BrineRio.Advertisement.";

		public static IAdvertisement GetInstance(string name)
		{
			// Example: "bin/BrineRio.Advertisement.Text.dll" loses its path and extension and then
			// the prefix, leaving "Text"; both checks ignore case.
			name = (name ?? "").Trim();
			if (name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
				name = Path.GetFileNameWithoutExtension(name);
			if (name.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase))
				name = name.Substring(Prefix.Length);
			string assemblyName = Prefix + name;
			IAdvertisement ads = Assembly.Load(assemblyName).CreateInstance(assemblyName + ".Advertisement", false) as IAdvertisement;
			// A missing class, or one not implementing IAdvertisement, ends here as
			// TypeLoadException; a missing assembly already fails in Assembly.Load.
			if (ads == null)
				throw new TypeLoadException(assemblyName + ".Advertisement");
			return ads;
		}
	}
}
