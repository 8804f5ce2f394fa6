/*
 * Provides a site data provider whose only member, Test, does no database work.
 */
namespace BrineRio.Data.MsSql
{
    #region SiteDataProvider
    /// <summary>
    /// SiteDataProvider
    /// </summary>
    public class SiteDataProvider : ISiteDataProvider
    {
        #region test
        /// <summary>
        /// 测试方法，返回0
        /// </summary>
        public virtual int Test()
        {
            // Returns 0 without side effects.
            return 0;
        }
        #endregion
    }
    #endregion
}
