/*
 * Lists wholesale promotions with search, add, edit and delete. On first load it fills the
 * user-group filter and binds the grid with fixed arguments. Search instead passes the name,
 * description, date text and the two dropdown values. Add and edit go to the same operate page,
 * and edit passes the checked IDs as its id. Delete validates the comma-separated IDs, then
 * removes rows from the Web_WholeSale table and rebinds.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BrineRio.Web.UI;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public partial class Promotions_WholeSale_Manage : AdminPage
    {
        /// <summary>
        /// Both constants name the same page; the edit link differs only by the appended id query
        /// value.
        /// </summary>
        private const string strAddPage = "Promotions_WholeSale_Operate.aspx";
        private const string strEditPage = "Promotions_WholeSale_Operate.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitUserGroup();
                BindData();
            }
        }

        private void BindData()
        {
            // Any failure while loading the list becomes an init-failure alert rather than an
            // error page.
            try
            {
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetWholeSaleSearch(-1, "", "", "", "", -1, -1).DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrInitFail);
            }
        }

        /// <summary>
        /// The first item has value -1, is preselected and uses the all-items resource text. Its
        /// value is passed to the search as the user-group argument unless another group is picked.
        /// </summary>
        private void InitUserGroup()
        {
            DataTable dtGroups = null;
            ListItem item = new ListItem();
            // Clearing first keeps the list from collecting duplicate items if the method is
            // called again.
            ddlUserGroup.Items.Clear();
            item.Text = Resources.Resource.DropdownList_ALL;
            item.Value = "-1";
            item.Selected = true;
            ddlUserGroup.Items.Add(item);

            dtGroups = DatabaseProvider.GetInstance().GetUserGroupAll();
            foreach (DataRow dr in dtGroups.Rows)
            {
                item = new ListItem();
                item.Text = dr["Name"].ToString();
                item.Value = dr["ID"].ToString();
                ddlUserGroup.Items.Add(item);
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // A non-numeric dropdown value makes Convert.ToInt32 throw, which lands in the
                // search-failure alert.
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetWholeSaleSearch(-1, txtName.Text.Trim(), txtDescription.Text.Trim(), txtStartDate.Text,
                                                        txtEndDate.Text, Convert.ToInt32(ddlIsAct.SelectedValue), Convert.ToInt32(ddlUserGroup.SelectedValue)).DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrSearchFail);
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect(strAddPage);
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            Response.Redirect(strEditPage + "?id=" + CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                string strIDS = CheckedIDS.Value;
                // An invalid list throws, so the delete is skipped and the catch shows the
                // delete-failure alert.
                if (!IsIDList(strIDS))
                    throw new ArgumentException("ids");
                DatabaseProvider.GetInstance().DelForID("Web_WholeSale", strIDS);
                BindData();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
            }
        }

        /// <summary>
        /// Returns true only for a non-empty string whose every comma-separated piece, once
        /// trimmed, passes utils.IsInt32. For example, "2, 5" is checked as "2" and "5".
        /// </summary>
        private static bool IsIDList(string strIDS)
        {
            if (string.IsNullOrEmpty(strIDS))
                return false;
            foreach (string strID in strIDS.Split(','))
            {
                if (!utils.IsInt32(strID.Trim()))
                    return false;
            }
            return true;
        }
    }
}
