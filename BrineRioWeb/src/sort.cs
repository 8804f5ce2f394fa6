/*
 * A template page with an empty constructor; its output depends wholly on the TplPage base class.
 */
using System.Web;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    /// <summary>
    /// sort 的摘要说明
    /// </summary>
    public class sort : TplPage
    {
        public sort()
        {
        }
    }
}
