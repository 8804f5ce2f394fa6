/*
 * Looks up the grade name of the logged-in member and stores it in UserGradeName. Fixed Chinese
 * texts are used for a grade that is not found and for a visitor without a login cookie.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;


namespace BrineRio.Web
{
    public class js_usergradename :BrineRio.Web.UI.TplPage
    {
        public string UserGradeName=string.Empty;

        public js_usergradename()
        {
            if (CookieLoginID != "")
            {
                // The cookie value only decides whether to look anything up; the query itself uses
                // LoginID.
                DataTable dt = DatabaseProvider.GetInstance().GetUserGradeName(LoginID);
                if (dt != null && dt.Rows.Count > 0)
                {
                    UserGradeName = dt.Rows[0]["Name"].ToString();
                }
                else
                {
                    UserGradeName = "会员等级不存在";
                }
            }
            else
            {
                UserGradeName = "未登录会员";
            }
        }
    }
}
