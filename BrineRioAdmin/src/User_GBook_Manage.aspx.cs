/*
 * Admin page that lists guestbook entries in a grid, narrows them with search fields, and marks
 * entries passed or unpassed, edits them or deletes them. On the first request it fills the
 * category dropdown and binds the unfiltered list. The search button rebinds the grid using the
 * filter values. Action buttons read the chosen ids from the CheckedIDS hidden field, hand them to
 * the data provider, then rebind the unfiltered list. FormatState turns flag strings into resource
 * text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;

namespace BrineRio.Admin
{
    public partial class User_GBook_Manage : BrineRio.Web.UI.AdminPage
    {

        /// <summary>
        /// Target page for editing; btnEdit_Click appends the selected ids to it as the id query
        /// parameter.
        /// </summary>
        private const string strEditPage = "User_Gbook_Operate.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Skipped on postback because InitMenuID clears the dropdown, which would reset the
            // user's category choice before the search handler reads it.
            if (!this.Page.IsPostBack)
            {
                InitMenuID();
                this.BindData();
            }
        }

        private void BindData()
        {
            try
            {
                // Arguments follow the order used in btnSearch_Click: id, title, menu code, user
                // name, IsRemark, IsPass, start, end; here every one is -1 or an empty string.
                DataTable table = DatabaseProvider.GetInstance().GetGbookSearch( -1, "", "", "", -1, -1, "", "");
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // Rows whose MenuName is empty get a fixed label instead of a blank cell;
                    // btnSearch_Click repeats this step.
                    if (table.Rows[i]["MenuName"].ToString() == "")
                        table.Rows[i]["MenuName"] = "全部";
                }
                GridViewShow.DataSource = table.DefaultView;
                GridViewShow.DataBind();
            }
            catch
            { }
        }

        private void InitMenuID()
        {
            try
            {
                ListItem li = new ListItem();
                li.Text = Resources.Resource.DropdownList_ALL;
                // A single space, which the Trim in btnSearch_Click turns into an empty menu
                // filter.
                li.Value = " ";
                ddlMenuID.Items.Clear();
                ddlMenuID.Items.Add(li);
                // Categories come from the menu group coded "lylx"; each row's Name is shown and
                // its Code is the value sent as the menu filter.
                DataTable table = DatabaseProvider.GetInstance().GetMenuByCode("lylx");
                foreach (DataRow dr in table.Rows)
                {
                    li = new ListItem();
                    li.Text = dr["Name"].ToString();
                    li.Value = dr["Code"].ToString();
                    ddlMenuID.Items.Add(li);
                }
            }
            catch { }
        }

        /// <summary>
        /// Only the keys "IsRemark" and "IsPass" with flags "0" or "1" give resource text, e.g.
        /// ("IsPass", "1") gives IsPass_1; any other key or flag gives an empty string.
        /// </summary>
        public string FormatState(string strKey, string strFlag)
        {
            string strRetText = "";
            switch (strKey)
            {
                case "IsRemark":
                    if (strFlag == "0")
                        strRetText = Resources.Resource.IsRemark_0;
                    else
                        if (strFlag == "1")
                            strRetText = Resources.Resource.IsRemark_1;
                        else
                            strRetText = "";
                    break;
                case "IsPass":
                    if (strFlag == "0")
                        strRetText = Resources.Resource.IsPass_0;
                    else
                        if (strFlag == "1")
                            strRetText = Resources.Resource.IsPass_1;
                        else
                            strRetText = "";
                    break;
                default:
                    strRetText = "";
                    break;

            }

            return strRetText;
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Both flag dropdown values go through Convert.ToInt32, so they must hold
                // integers; a non-numeric value throws, and the catch skips the rebind.
                DataTable table = DatabaseProvider.GetInstance().GetGbookSearch( -1, txtTitle.Text.Trim(), ddlMenuID.SelectedValue.Trim(), txtUserName.Text.Trim(), Convert.ToInt32(ddlIsRemark.SelectedValue), Convert.ToInt32(ddlIsPass.SelectedValue), txtStart.Text.Trim(), txtEnd.Text.Trim());
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    if (table.Rows[i]["MenuName"].ToString() == "")
                        table.Rows[i]["MenuName"] = "全部";
                }
                GridViewShow.DataSource = table.DefaultView;
                GridViewShow.DataBind();
            }
            catch { }
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // CheckedIDS is passed on unchanged, so the edit page receives whatever ids were
            // ticked.
            Response.Redirect(strEditPage + "?id=" + this.CheckedIDS.Value );
        }

        protected void btnSetPass_Click(object sender, EventArgs e)
        {
            string strIDs = this.CheckedIDS.Value;            
            // After marking the entries passed, BindData reloads the unfiltered list, so an active
            // search filter is not reapplied.
            DatabaseProvider.GetInstance().SetGBookIsPass(true, strIDs);
            BindData();
        }

        protected void btnSetUnPass_Click(object sender, EventArgs e)
        {
            string strIDs = this.CheckedIDS.Value;            
            // Same as btnSetPass_Click but with false.
            DatabaseProvider.GetInstance().SetGBookIsPass(false, strIDs);
            BindData();
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                string strID = this.CheckedIDS.Value;                
                // The whole CheckedIDS value goes to DeleteGBook, and the list is then reloaded
                // unfiltered.
                DatabaseProvider.GetInstance().DeleteGBook(strID);
                BindData();
            }
            catch { }
        }
    }
}
