/*
 * Supplies the exchange rate for the current language by reading the language table once into a
 * static cache and looking up its Rate column by language type; ResetRate drops the cache so the
 * next read reloads it.
 */
using System;
using System.Data;
using System.Web;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Web.UI
{
    public static class Currency
    {
        static DataTable s_Rate = null;
        internal static DataTable LanguageTable
        {
            get
            {
                if (Currency.s_Rate == null)
                {
                    Currency.s_Rate = DatabaseProvider.GetInstance().GetLanguageAll();
                }
                return Currency.s_Rate;
            }
        }

        public static decimal CurrentRate
        {
            get
            {
                string currentlanguage = Language.GetCurrentLanguageType("");
                if (string.IsNullOrEmpty(currentlanguage))
                {
                    currentlanguage = LanguageConfigHelper.DefaultLanguage;
                }
                return GetRateByLangType(currentlanguage);
            }
        }

        public static void ResetRate()
        {
            Currency.s_Rate = null;
        }

        public static decimal GetRateByLangType(string langType)
        {
            // Single quotes are doubled for the Select filter, so o'x becomes LangType='o''x';
            // null is searched as an empty string.
            DataRow[] drs = LanguageTable.Select(string.Format("LangType='{0}'", (langType ?? string.Empty).Replace("'", "''")));
            if (drs == null || drs.Length <= 0)
            {
                // An unknown language gives a rate of 1, which leaves amounts unchanged.
                return 1;
            }
            return Convert.ToDecimal(drs[0]["Rate"]);
        }
    }
}
