/*
 * Shows the logged-in member's name and member card next to the price card named by the id query
 * value, and on confirmation moves that price card's value onto the member card. Page_Load checks
 * id. InitPage fills the labels on the first request and stores id in ViewState. On postback,
 * btnOK_Click reads those labels and the stored id back, so it depends on InitPage having run
 * first.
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
    public partial class User_ChangeCard_Operate : MemberPage
    {
        private const string strReturnPage = "User_PriceCard_Manage.aspx";
                     
        protected void Page_Load(object sender, EventArgs e)
        {
            bool ismath = true;
            // A missing or empty id passes this check; only a non-empty value that utils.IsInt32
            // rejects shows the alert built from lblParam.
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                if (!utils.IsInt32(Request.QueryString["id"]))
                {
                    ismath = false;
                }
            }
            if (!ismath)
            {
                utils.JsAlert(transJsContent(lblParam.Text));
            }
            else
            {
                if (!IsPostBack)
                    InitPage();
            }
        }

        private void InitPage()
        {
            string strID = "";
            try
            {
                    // When id is absent this ToString call throws, and the catch below leaves the
                    // page with empty labels.
                    strID = Request.QueryString["id"].ToString();

                    // Kept in ViewState so btnOK_Click can reload the same price card on postback.
                    ViewState["strRequestID"] = strID;

                    DataTable dt = DatabaseProvider.GetInstance().GetUserByName(base.LoginID);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        this.lblUserName.Text = dt.Rows[0]["TrueName"].ToString();

                    }

                    // Only the first row of the member's card search is shown; its Number becomes
                    // the target card in btnOK_Click.
                    DataTable dt1 = DatabaseProvider.GetInstance().GetUserCardSearch(-1, "",this.LoginID);
                    if (dt1 != null && dt1.Rows.Count > 0)
                    {
                        DataRow dr = dt1.Rows[0];
                        this.lblUserCard.Text = dr["Number"].ToString();
                        this.lblCardPrice.Text = dr["CardPrise"].ToString();
                    }

                    DataTable dts = DatabaseProvider.GetInstance().GetCardByName(Convert.ToInt32(strID), "", "");
                    if (dts != null && dts.Rows.Count > 0)
                    {
                        this.lblPriceCardPrice.Text = dts.Rows[0]["Price"].ToString();
                        this.lblNumber.Text = dts.Rows[0]["Number"].ToString();
                    }
            }
            catch 
            {
                return;
            }
            
        }        

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(strReturnPage);
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string number = this.lblNumber.Text;
                string pwd = this.txtPassword.Text;
                string usercard = this.lblUserCard.Text;

                DataTable dts = DatabaseProvider.GetInstance().GetCardByName(Convert.ToInt32(ViewState["strRequestID"]), "", "");

                // The typed password is compared as plain text with the Password column after the
                // table passes through utils.DeCodeCardPassword.
                dts = utils.DeCodeCardPassword(dts);
                if (dts != null && dts.Rows.Count > 0)
                {

                    if (pwd != dts.Rows[0]["Password"].ToString())
                    {
                        utils.JsAlert(Resources.Resource.ErrPriceCardPassword);
                        return;
                    }

                    // The amount comes from the freshly loaded Price column, not from the text
                    // shown in lblPriceCardPrice.
                    DatabaseProvider.GetInstance().SetPriceCardToUserCard(number, Convert.ToDecimal(dts.Rows[0]["Price"]), usercard);

                }
                // Also reached when no price card row was found, so the member returns to the list
                // with nothing transferred.
                Response.Redirect(strReturnPage);
            }
            catch 
            {
                return;
            }
        }
    }

}
