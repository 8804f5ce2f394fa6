/*
 * Page whose only work is building its path string for shippingadvice.aspx, with id "0", through
 * InitPathStr.
 */
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Payment;

namespace BrineRio.Web
{
    public class shippingadvice : BrineRio.Web.UI.TplPage
    {
        public shippingadvice()
        {
            InitPathStr("0", "", "shippingadvice.aspx");
        }

    }
}
