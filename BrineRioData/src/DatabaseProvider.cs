/*
 * Picks the data layer at run time. On first use it maps the configured Dbtype to an assembly
 * name, loads BrineRio.Data.{suffix} and creates its DataProvider. It then returns that one
 * instance for the rest of the process.
 */
using System.Reflection;
using BrineRio.Config.Provider;

namespace BrineRio.Data
{
	/// <summary>
	/// 按 BrineRio.Config 的 Dbtype（MsSql、MsSqlLang、Access）从 bin 目录载入数据库实现，
	/// 创建它的 DataProvider 并缓存
	/// </summary>
	public class DatabaseProvider
	{
		private static IDataProvider instance = null;
		private static readonly object lockHelper = new object();

		/// <summary>
		/// 取得当前数据库实现
		/// </summary>
		public static IDataProvider GetInstance()
		{
			if (instance == null)
			{
				lock (lockHelper)
				{
					// Checked again inside the lock so two first requests create only one
					// instance; a later Dbtype change or ResetConfig doesn't replace it.
					if (instance == null)
					{
						string name = "BrineRio.Data." + AssemblySuffix(BaseConfigInfoProvider.GetRealBaseConfig().Dbtype);
						Assembly assembly = Assembly.Load(name);
						instance = (IDataProvider)assembly.CreateInstance(name + ".DataProvider", false);
						if (instance == null)
							throw new System.TypeLoadException(name + ".DataProvider");
					}
				}
			}
			return instance;
		}

		private static string AssemblySuffix(string dbtype)
		{
			// Case and surrounding spaces are ignored; an empty, null or unknown type falls back
			// to MsSql, e.g. " ACCESS " gives Access.
			switch ((dbtype ?? "").Trim().ToLower())
			{
				case "access": return "Access";
				case "mssqllang": return "MsSqlLang";
				default: return "MsSql";
			}
		}
	}
}
