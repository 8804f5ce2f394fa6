/*
 * Keeps one deserialized BaseConfigInfo in a static field. It rereads the file whenever the file's
 * last-write time differs from the one stored at the last load, or when the cache was cleared. All
 * access goes through one lock.
 */
using System;
using System.IO;
using System.Web;
using System.Xml;
using System.Xml.Serialization;

namespace BrineRio.Config.Provider
{
	/// <summary>
	/// 读取站点根目录的 BrineRio.Config 并缓存
	/// </summary>
	public static class BaseConfigInfoProvider
	{
		static readonly object locker = new object();
		static BaseConfigInfo config;
		static DateTime fileTime;

		/// <summary>站点根目录的物理路径</summary>
		public static string RootPath
		{
			// Outside ASP.NET hosting AppDomainAppPath is null, so the program's base directory is
			// used.
			get { return HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory; }
		}

		/// <summary>配置文件路径</summary>
		public static string ConfigFile
		{
			get { return Path.Combine(RootPath, "BrineRio.Config"); }
		}

		/// <summary>
		/// 取得基础配置；文件改动后（或 ResetConfig 之后）重新读取
		/// </summary>
		public static BaseConfigInfo GetRealBaseConfig()
		{
			lock (locker)
			{
				string file = ConfigFile;
				DateTime time = File.GetLastWriteTime(file);
				// The file time is checked on every call, so an edited file is picked up without a
				// restart.
				if (config == null || time != fileTime)
				{
					// A null XmlResolver keeps the reader from fetching external resources while
					// parsing.
					using (XmlReader reader = XmlReader.Create(file, new XmlReaderSettings { XmlResolver = null }))
						config = (BaseConfigInfo)new XmlSerializer(typeof(BaseConfigInfo)).Deserialize(reader);
					fileTime = time;
				}
				return config;
			}
		}

		/// <summary>丢弃缓存</summary>
		public static void Reset()
		{
			lock (locker) config = null;
		}
	}
}
