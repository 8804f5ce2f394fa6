/*
 * Declares a TplPage-derived page with an empty constructor and no own members.
 */
using System.Web;
using System.Web.Security;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.EmailSend;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
	public class register2 : TplPage
	{
        public register2()
        {}
    }
}
