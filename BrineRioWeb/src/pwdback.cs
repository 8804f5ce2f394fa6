using System.Web;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    /// <summary>
    /// pwdback 的摘要说明
    /// </summary>
    public class pwdback : TplPage
    {
        /// <summary>
        /// All behaviour comes from TplPage; this constructor adds nothing.
        /// </summary>
        public pwdback()
        {
        }
    }
}
