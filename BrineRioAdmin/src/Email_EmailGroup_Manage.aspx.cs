/*
 * Admin page that lists email groups in a grid and lets the user search them by name, add, edit
 * and delete groups, or add users to a group. Page_Load checks the login on every request. It
 * binds the full list only on the first request. The edit, delete and add-user actions all read
 * the selected IDs from the CheckedIDS hidden field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
namespace BrineRio.Admin
{
    public class Email_EmailGroup_Manage : BrineRio.Web.UI.AdminPage
    {
        protected HtmlHead Head1;
        protected ManageHeader ManageHeader1;
        protected Label lblName;
        protected TextBox txtName;
        protected Button btnSearch;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected LinkButton btnAddUser;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The login check runs before any binding, on postbacks as well.
            IsLogin();
            // Binding only on the first load. Handlers that change what is shown, such as search
            // and delete, do their own rebinding.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            // This is the unfiltered list. After a delete, BindData replaces any search results
            // with it.
            DataView dv = DatabaseProvider.GetInstance().GetEmailGroup().DefaultView;
            this.GridViewShow.DataSource = dv;
            this.GridViewShow.DataBind();
        }


        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("Email_EmailGroup_Operate.aspx");
        }

        protected void btnEdit_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("Email_EmailGroup_Operate.aspx?id=" +this.CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, System.EventArgs e)
        {
            // The hidden field's value is passed on unchanged as the ID list.
            string Ids = this.CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteEmailGroup(Ids);
            //记录日志
            RecordAdminLog("Del", "ID={" + Ids + "}");

            //重新绑定数据
            BindData();
        }

        protected void btnSearch_Click(object sender, System.EventArgs e)
        {
            // The name goes through utils.CheckStr before it is searched.
            string Name = utils.CheckStr(this.txtName.Text); 

            DataView dv = DatabaseProvider.GetInstance().GetEmailGroupSearch(Name).DefaultView;
            this.GridViewShow.DataSource = dv;
            this.GridViewShow.DataBind();
        }

        protected void btnAddUser_Click(object sender, System.EventArgs e)
        {
            // Uses the same selected ID value as edit, but opens the group-user page.
            Response.Redirect("Email_EmailGroupUser_Operate.aspx?id=" + this.CheckedIDS.Value);
        }

    }
}
