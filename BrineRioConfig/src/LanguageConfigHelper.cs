/*
 * Exposes the configured default language, read on each access from BaseConfigInfoProvider's
 * cached config.
 */
using System;
using BrineRio.Config.Provider;

namespace BrineRio.Config
{
	/// <summary>
	/// 多语言配置
	/// </summary>
	public static class LanguageConfigHelper
	{
		/// <summary>默认语言：BrineRio.Config 中的 DefaultLanguage</summary>
		public static string DefaultLanguage
		{
			get { return BaseConfigInfoProvider.GetRealBaseConfig().DefaultLanguage; }
		}
	}
}
