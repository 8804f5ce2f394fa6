/*
 * Gives derived data providers the current language type, using the configured default when none
 * is set.
 */
using BrineRio.Common;
using BrineRio.Config;


namespace BrineRio.Data.MsSqlLang
{
    public abstract class DataProviderBase : BrineRio.Data.MsSql.DataProvider
    {
        internal string CurrentLanguageType {
            get 
            {
                string languageType = Language.GetCurrentLanguageType(string.Empty);
                // A null or empty lookup result is replaced, so callers receive the configured
                // default instead of a blank value.
                if (string.IsNullOrEmpty(languageType))
                {
                    languageType = LanguageConfigHelper.DefaultLanguage;
                }
                return languageType;
            }
        }
    }
}
