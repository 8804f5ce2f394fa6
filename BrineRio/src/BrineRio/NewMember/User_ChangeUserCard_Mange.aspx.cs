/*
 * Lets a member attach a member card to their login by typing its number and password. btnOK_Click
 * loads the card by number, checks both values and binds the card, then returns to the card list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;


namespace BrineRio.NewMember
{
    public partial class User_ChangeUserCard_Mange : MemberPage
    {
        private const string strReturnPage = "User_UserCard_Manage.aspx";
        protected void Page_Load(object sender, EventArgs e)
        {
         }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            string number = this.txtNumber.Text;
            string pwd = this.txtPassword.Text;

            // If no row comes back, nothing is bound and the click still ends in the redirect
            // below.
            DataTable dt = DatabaseProvider.GetInstance().GetUserCardByUserName(number);

            dt = utils.DeCodeCardPassword(dt);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Number and password must match exactly as typed, with no trimming or case
                // folding.
                if (number != dt.Rows[0]["Number"].ToString())
                {
                    utils.JsAlert(transJsContent("无效的会员卡！"));
                    return;
                }

                if (pwd != dt.Rows[0]["Password"].ToString())
                {
                    utils.JsAlert(transJsContent(lblUser.Text));
                    return;
                }

                DatabaseProvider.GetInstance().SetUserCardToUserName(number,this.LoginID);
            }


            Response.Redirect(strReturnPage);

        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(strReturnPage);
        }
    }
}
