/*
 * A template page whose behaviour comes entirely from TplPage.
 */
using System.Web;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    /// <summary>
    /// noticelist 的摘要说明
    /// </summary>
    public class noticelist : TplPage
    {
        public noticelist()
        {
        }
    }
}
