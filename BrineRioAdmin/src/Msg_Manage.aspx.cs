/*
 * Lists user messages in a grid for admins and lets them filter the list by sender, recipient,
 * date range and title. Adding and editing are handed off to the Others_Msg_Operate page. Edit and
 * delete act on whatever the CheckedIDS hidden field holds when the button posts back, and delete
 * also writes an admin log entry and rebinds.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Control;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

using Resources;

namespace BrineRio.Admin
{
    /// <summary>
    /// 淇℃伅绠＄悊
    /// </summary>
    public partial class Others_Msg_Manage : AdminPage
    {

        #region Property
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        #endregion

        #region Page_Load
        /// <summary>
        /// Binds the full message list on every request, postbacks included; because this runs
        /// before click handlers, a search click then replaces that binding with the filtered rows.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void BindData()
        {
            DataView dv= DatabaseProvider.GetInstance().GetUserMsgAll().DefaultView;
            
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }


        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string sendname=txtSendName.Text;
            string msgTo=txtMsgTo.Text;
            string StartDate = txtStartDate.Text;
            string EndDate = txtEndDate.Text;
            string title = txtTitle.Text;
            // The fifth argument is always an empty string; the text box values go through
            // unchanged, so empty boxes are sent as empty strings.
            DataView dv = DatabaseProvider.GetInstance().GetUserMsgSearch(sendname,msgTo,StartDate,EndDate,"",title).DefaultView;

            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Others_Msg_Operate.aspx");
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            
            Response.Redirect("Others_Msg_Operate.aspx?id=" + CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            string str = CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteUserMsg(str);
            // The log detail wraps the raw hidden-field value in braces, e.g. a value of 5 is
            // logged as ID={5}.
            RecordAdminLog("Del", "ID={" + str + "}");
            BindData();
        }


        #endregion

    }
}
