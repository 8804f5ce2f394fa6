/*
 * A template page with no logic of its own; what it renders comes from the TplPage base.
 */
using System.Web;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity ;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    /// <summary>
    /// js_snatchprice 的摘要说明
    /// </summary>
    public class js_snatchprice : TplPage
    {

        public js_snatchprice()
        {
        }
    }
}
