/*
 * Shows one guestbook message posted by the signed-in member, together with the stored remark and
 * its date. Page_Load alerts on a non-integer "id" and otherwise runs InitPage on the first
 * request. InitPage reads the id through utils.BrineRioRequest, queries by it, and fills the
 * fields when the row's UserName matches LoginID, ignoring case. If there is no row, the row
 * belongs to another member, or the id is not an integer, it alerts and redirects to the manage
 * page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using BrineRio.Common;
using BrineRio.Data;
namespace BrineRio.NewMember
{
public class User_Gbook_View : BrineRio.Web.UI.MemberPage
{
    private const string strReturnPage = "User_Gbook_Manage.aspx";
    protected Label txtTitle;
    protected Label txtMenuName;
    protected TextBox txtContent;
    protected Label txtTelphone;
    protected Label lblRemark;
    protected Label lblRemarkDate;
    protected Label txtEmail;
    protected Button btnEdit;
    protected Label lblParam;
    protected Label lblNoMessage;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing id passes this check; InitPage's IsInt32 test then sends the request to the
        // else branch with the parameter message.
        bool isVali = true;
        if (!string.IsNullOrEmpty(Request.QueryString["id"]))
        {
            if (!utils.IsInt32(Request.QueryString["id"]))
            {
                isVali = false;
            }
        }
        if (!isVali)
        {
            utils.JsAlert(base.transJsContent(lblParam.Text));
        }
        else
        {
            if (!IsPostBack)
            {
                //初始化页面
                InitPage();
            }
        }
    }

    private void InitPage()
    {
        string Id = utils.BrineRioRequest("id");

        if (utils.IsInt32(Id))
        {
             // The id goes to the query as Int64; only the id criterion is set, with empty strings
             // and -1 for the rest.
             DataTable dtGbook = DatabaseProvider.GetInstance().GetGbookSearch(Convert.ToInt64( Id),"","","",-1,-1,"","");
            // The ownership test ignores case, so the stored name and LoginID need only match
            // letter for letter.
            if (dtGbook != null && dtGbook.Rows.Count >0 && string.Equals(dtGbook.Rows[0]["UserName"].ToString(), LoginID, StringComparison.OrdinalIgnoreCase))
            {

                txtTitle.Text = dtGbook.Rows[0]["Title"].ToString();
                txtMenuName.Text = dtGbook.Rows[0]["MenuName"].ToString();
                txtContent.Text = dtGbook.Rows[0]["Content"].ToString();
                txtTelphone.Text = dtGbook.Rows[0]["Telephone"].ToString();
                txtEmail.Text = dtGbook.Rows[0]["Email"].ToString();
                lblRemark.Text = dtGbook.Rows[0]["Remark"].ToString();
                // A DBNull remark date shows as empty text; any other value is converted and
                // formatted as yyyy-MM-dd.
                lblRemarkDate.Text = Convert.IsDBNull(dtGbook.Rows[0]["RemarkDate"]) ? "" : Convert.ToDateTime(dtGbook.Rows[0]["RemarkDate"]).ToString("yyyy-MM-dd");
            }
            else
            {
                utils.JsAlert(base.transJsContent(lblNoMessage.Text));
                // Response.Redirect with a single argument ends the response, so nothing after
                // this call runs for the request.
                Response.Redirect(strReturnPage);
            }
           
        }
        else
        {
            utils.JsAlert(lblParam.Text);
            Response.Redirect(strReturnPage);
        }

        
    }
    /// <summary>
    /// The button only navigates back to the manage page; nothing on the form is saved.
    /// </summary>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        Response.Redirect(strReturnPage);
    }
}
}
