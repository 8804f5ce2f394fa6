/*
 * Shortcuts to common settings: a fixed table prefix, the virtual path read through
 * BaseConfigInfoProvider's cache, and a way to drop that cache.
 */
using System;
using BrineRio.Config.Provider;

namespace BrineRio.Config
{
	/// <summary>
	/// 基础配置的常用项
	/// </summary>
	public static class BaseConfigs
	{
		/// <summary>数据表前缀（全部表名为 Web_xxx）</summary>
		public static string GetTablePrefix
		{
			// A constant, not read from the config file.
			get { return "Web_"; }
		}

		/// <summary>站点虚拟路径</summary>
		public static string GetVirtualPath
		{
			get { return BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath; }
		}

		/// <summary>丢弃缓存的配置，下次读取时重新载入 BrineRio.Config</summary>
		public static void ResetConfig()
		{
			BaseConfigInfoProvider.Reset();
		}
	}
}
