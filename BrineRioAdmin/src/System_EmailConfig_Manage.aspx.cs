/*
 * Lists email configuration rows in a grid and sends add and edit to a separate operate page,
 * passing the selected ID in the query string. Delete removes the row from the grid's bound data
 * instead of reloading from the database, and FormartStatus turns stored flags and encoding names
 * into resource texts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;

namespace BrineRio.Admin
{
    public class System_EmailConfig_Manage : BrineRio.Web.UI.AdminPage, System.Web.SessionState.IRequiresSessionState
    {
        protected ManageHeader ManageHeader1;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // IsLogin runs on every request, before the grid is bound.
            IsLogin();
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetEmailConfig().DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("System_EmailConfig_Operate.aspx");
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // CheckedIDS is appended unencoded; an empty value gives "?id=" with nothing after it.
            Response.Redirect("System_EmailConfig_Operate.aspx?id=" + CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            string id = CheckedIDS.Value;
            // The result is converted to a string but not checked, so the log entry and the grid
            // removal happen whatever the delete reported.
            string result = DatabaseProvider.GetInstance().DeleteEmailConfig(id).ToString();
            RecordAdminLog("Del", "ID={" + id + "}");
            // The row is dropped from the grid's own data and the grid rebound, rather than
            // calling BindData again.
            GridViewShow.DeleteDataView(id);
            GridViewShow.ReBind();
        }

        //格式化是否
        public string FormartStatus(string status, string formattag)
        {
            string str = string.Empty;
            // formattag "0" reads status as a used flag: "0" gives IsUsedNo, every other value
            // IsUsedYes. Any other formattag reads status as an encoding name: "utf-8" and
            // "gb2312" get their texts, and anything else, such as "big5" or an empty string,
            // falls to CodeBig5.
            if (formattag == "0")
            {
                if (status == "0")
                {
                    str = Resources.Resource.IsUsedNo.ToString();
                    return str;
                }
                else
                {
                    str = Resources.Resource.IsUsedYes.ToString();
                    return str;
                }
            }
            else
            {
                if (status == "utf-8")
                {
                    str = Resources.Resource.CodeUTF8.ToString();
                    return str;
                }
                else if (status == "gb2312")
                {
                    str = Resources.Resource.CodeGb2312.ToString();
                    return str;
                }
                else
                {
                    str = Resources.Resource.CodeBig5.ToString();
                    return str;
                }
            }
        }
    }
}
