/*
 * Lists group-buy records in a grid and acts on the record whose ID the client puts in the
 * CheckedIDS hidden field. The search reads six filter boxes. The edit, detail and buy-log buttons
 * redirect to page templates with the ID in place of {0}. Delete removes the Web_GroupBuy row and
 * reloads the grid, and force-end ends the group buy and reports the count it returns.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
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
    using BrineRio.Entity;

    #region Promotions_GroupBuy_Manage
    public partial class Promotions_GroupBuy_Manage : AdminPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            try
            {

                // An ID of -1 with every filter empty is the same call a blank search makes, so
                // the first grid shows the same rows as searching with no criteria.
                DataTable dtGroup = DatabaseProvider.GetInstance().GetGroupBuySearch(-1, "", "", "", "", "", "");
                GridViewShow.DataSource = dtGroup.DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                BrineRio.Common.utils.JsAlert(Resources.Resource.MsgErrInitFail);
            }

        }
        #region 按钮事件

        // 查询
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // The six trimmed filter boxes go to GetGroupBuySearch in the order product name,
            // name, then the two start and end pairs.
            DataView dv = DatabaseProvider.GetInstance().GetGroupBuySearch(-1, txtProductName.Text.Trim(), txtName.Text.Trim(), txtStart01.Text.Trim(), txtEnd01.Text.Trim(), txtStart02.Text.Trim(), txtEnd02.Text.Trim()).DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        // 添加
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect(PageFlow.Promotions_GroupBuy_Manage_AddPage);
        }

        // 修改
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string strGroupBuyID = CheckedIDS.Value;
            // CheckedIDS must hold one numeric ID here; an empty or comma-joined value shows an
            // alert and stops.
            long lngGroupBuyID;
            if (!long.TryParse(strGroupBuyID, out lngGroupBuyID))
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
                return;
            }
            DataTable dtGroup = DatabaseProvider.GetInstance().GetGroupBuySearch(lngGroupBuyID, "", "", "", "", "", "");
            //已有订单不允许修改
            if(dtGroup!=null&&(dtGroup.Rows.Count>0))
            {
                // A group buy whose OrderCount is above zero cannot be edited; when no row comes
                // back, the redirect still goes ahead.
                if (Convert.ToInt32(dtGroup.Rows[0]["OrderCount"])>0)
                {
                    utils.JsAlert(Resources.Resource.ThisGroupBuyCanNotEdit);
                    return;
                }
            }

            Response.Redirect(PageFlow.Promotions_GroupBuy_Manage_EditPage.Replace("{0}", strGroupBuyID));
        }

        // 删除
        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                string strGroupBuyID = CheckedIDS.Value;
                // The raw hidden-field value goes to DelForID. Afterwards BindData reloads the
                // grid unfiltered, so any search criteria on screen no longer apply to it.
                DatabaseProvider.GetInstance().DelForID("Web_GroupBuy", strGroupBuyID);
                BindData();
            }
            catch
            {
                BrineRio.Common.utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
            }
        }

        // 查看详情
        protected void btnDetail_Click(object sender, EventArgs e)
        {
            string strGroupBuyID = CheckedIDS.Value;
            // Unlike edit, the ID is not parsed here and goes into the {0} slot as it stands.
            Response.Redirect(PageFlow.Promotions_GroupBuy_Manage_DetailPage.Replace("{0}", strGroupBuyID));
        }

        //查看购买記錄
        protected void btnViewBuyLog_Click(object sender, EventArgs e)
        {
            string strGroupBuyID = CheckedIDS.Value;
            Response.Redirect(PageFlow.Promotions_GroupBuy_Manage_ViewBuyLogPage.Replace("{0}", strGroupBuyID));
        }

        //强制结束团购
        protected void btnSetEnd_Click(object sender, EventArgs e)
        {

            string strGroupBuyID = CheckedIDS.Value;
            try
            {
                // The returned count picks the message: below zero an error, zero a success with
                // no orders, and above zero a success whose {0} becomes the count, so 3 shows the
                // text with 3 in it. The grid is then refreshed with the current search filters.
                int SuccessCount = DatabaseProvider.GetInstance().SetGroupBuyEnding(strGroupBuyID);
                if (SuccessCount < 0)
                    utils.JsAlert(Resources.Resource.CreateGroupBuyError);

                else if (SuccessCount == 0)
                    utils.JsAlert(Resources.Resource.CreateGroupBuyNoOrderSuccess);

                else
                    utils.JsAlert(Resources.Resource.CreateGroupBuyOrderSuccess.Replace("{0}", SuccessCount.ToString()));


                //重新绑定
                btnSearch_Click(btnSetEnd, null);
            }
            catch (Exception)
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }
        #endregion
    }
    #endregion

}
