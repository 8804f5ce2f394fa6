/*
 * Shows the purchase log of one group buy, picked from a drop-down list of all group buys. On
 * first load the id query value preselects the matching entry, and each search queries the log for
 * the selected ID.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Resources;
    using BrineRio.Common;
    using BrineRio.Data;
    using BrineRio.Web.UI;

    #region Promotions_GroupBuy_ViewBuyLog
    public partial class Promotions_GroupBuy_ViewBuyLog : AdminPage
    {
        /// <summary>
        /// Set only on the first request from the id query value. A new page object serves each
        /// postback, so there it stays empty, and only InitGroupBuy reads it.
        /// </summary>
        private string strGroupBuyID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                strGroupBuyID = utils.BrineRioRequest("id").Trim();
                InitGroupBuy();

                btnSearch_Click(this, e);
            }
        }


        // 初始化单品团购
        private void InitGroupBuy()
        {
            try
            {
                DropDownList ddl = ddlGroupID;
                DataTable CateList = DatabaseProvider.GetInstance().GetGroupAll();
                ListItem li = new ListItem();

                ddl.Items.Clear();
                foreach (DataRow dr in CateList.Rows)
                {
                    li = new ListItem();
                    // Items read as the date in yyyy/MM/dd between corner brackets followed by the
                    // name, and carry the trimmed ID so it can match the trimmed query value.
                    li.Text = "〈" + System.Convert.ToDateTime(dr["Date"]).ToString("yyyy/MM/dd") + "〉 " + dr["Name"].ToString();
                    li.Value = dr["ID"].ToString().Trim();

                    if (this.strGroupBuyID == li.Value)
                    {
                        li.Selected = true;
                    }

                    ddl.Items.Add(li);
                }
            }
            catch
            {
                BrineRio.Common.utils.JsAlert(Resources.Resource.MsgErrInitFail);
            }
        }


        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataTable dt = null;
            try
            {
                // An empty list skips the query and leaves the grid unbound; with no preselected
                // match, the list's first item supplies SelectedValue.
                if (ddlGroupID.Items.Count > 0)
                {
                    dt = DatabaseProvider.GetInstance().GetGroupBuyLog(ddlGroupID.SelectedValue);

                    GridViewShow.DataSource = dt.DefaultView;
                    GridViewShow.DataBind();
                }
            }
            catch(Exception ex)
            {
                utils.ShowErrorPage(ex);
            }
        }
    }
    #endregion

}
