// 替代 Enterprise Library Caching Application Block（任何包源都不提供该包）：
// 只有代码调用的成员（CacheFactory.GetCacheManager，CacheManager.Add/GetData/Remove/Flush），
// 数据存放在进程内的 System.Runtime.Caching.MemoryCache 中。
using System.Linq;
using System.Runtime.Caching;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
	public static class CacheFactory
	{
		static readonly CacheManager manager = new CacheManager();

		/// <summary>默认缓存管理器</summary>
		public static CacheManager GetCacheManager()
		{
			return manager;
		}
	}

	public class CacheManager
	{
		MemoryCache store = new MemoryCache("BrineRio");

		/// <summary>加入或替换一项（不过期）</summary>
		public void Add(string key, object value)
		{
			if (value == null) Remove(key);
			else store.Set(key, value, ObjectCache.InfiniteAbsoluteExpiration);
		}

		/// <summary>取一项，没有时返回 null</summary>
		public object GetData(string key)
		{
			return store.Get(key);
		}

		public void Remove(string key)
		{
			store.Remove(key);
		}

		/// <summary>清空全部缓存</summary>
		public void Flush()
		{
			foreach (string key in store.Select(kv => kv.Key).ToList()) store.Remove(key);
		}
	}
}
