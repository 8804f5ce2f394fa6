/*
 * Lists the orders of one group-buy, chosen from a dropdown of all group-buys, and lets the admin
 * edit, delete or export the checked orders. On first load the requested id preselects its
 * dropdown item, and the search handler is called directly to fill the grid. Later searches and
 * deletes read the dropdown's selected value, not the query id.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BrineRio.Web.UI;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public partial class Promotions_GroupBuy_Detail : AdminPage
    {
        /// <summary>
        /// Holds the query id only during the first request, where it is used just to preselect the
        /// dropdown.
        /// </summary>
        private string strGroupBuyID = "";
        #region "页面事件"
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                strGroupBuyID = utils.BrineRioRequest("id").Trim();
                InitGroupBuy();
                btnSearch_Click(this, null);
            }
        }

        private void InitGroupBuy()
        {
            try
            {
                DropDownList ddlRPT = ddlGroupID;
                DataTable tempTable = DatabaseProvider.GetInstance().GetGroupAll();
                ListItem tempItem = new ListItem();
                ddlRPT.Items.Clear();
                foreach (DataRow dr in tempTable.Rows)
                {
                    tempItem = new ListItem();
                    // Each item's text is the group-buy date in yyyy/MM/dd form inside angle
                    // brackets, followed by its name.
                    tempItem.Text = "〈" + Convert.ToDateTime(dr["Date"]).ToString("yyyy/MM/dd") + "〉 " + dr["Name"].ToString();
                    tempItem.Value = dr["ID"].ToString().Trim();
                    // If no item matches the requested id, the dropdown falls back to its default
                    // first item.
                    if (strGroupBuyID == tempItem.Value)
                    {
                        tempItem.Selected = true;
                    }
                    ddlRPT.Items.Add(tempItem);
                }
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrInitFail);
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataTable dt = null;
            string strGroupBuyID = "";
            try
            {
                // With no group-buys there is nothing selected, so the grid is left unbound.
                if (ddlGroupID.Items.Count > 0)
                {
                    strGroupBuyID = ddlGroupID.SelectedValue;
                    dt = DatabaseProvider.GetInstance().GetOrderByGroupBuyID(strGroupBuyID);
                    GridViewShow.DataSource = dt.DefaultView;
                    // Setting the page size to the row count plus one puts every order on a single
                    // page, and keeps the size at 1 when there are no orders.
                    GridViewShow.PageSize = dt.Rows.Count + 1;
                    GridViewShow.DataBind();
                }
            }
            catch (Exception err)
            {
                utils.ShowErrorPage(err);
            }
        }

        #endregion
        #region "事件响应"
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string strID = CheckedIDS.Value;
            // The checked ID is placed into the edit page URL pattern at its {0} marker.
            Response.Redirect(Resources.PageFlow.Promotions_GroupBuy_Detail_EditPage.Replace("{0}", strID));
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                string strID = CheckedIDS.Value;
                int iRet = DatabaseProvider.GetInstance().DeleteOrderByNumber(strID);
                // Reruns the search for the currently selected group-buy, so the grid drops the
                // deleted orders.
                btnSearch_Click(btnDel, null);
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
            }
        }

        protected void btnOutput_Click(object sender, EventArgs e)
        {
            try
            {
                string strID = CheckedIDS.Value;
                // The checked IDs fill the {0} marker of the export page URL.
                Response.Redirect(Resources.PageFlow.Promotions_GroupBuy_Detail_OutputPage.Replace("{0}", strID));
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrOutputFail);
            }

        }
        #endregion
    }
}
