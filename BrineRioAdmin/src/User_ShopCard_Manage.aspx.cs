/*
 * Manages shopping cards in one of two modes, chosen by the id request value. When id matches
 * exactly one user, LockThis(true) switches to distribute mode: the user name and the distribute
 * button are shown, and the grid lists cards without the search filters. Otherwise LockThis(false)
 * shows the add, delete, lock, unlock and log buttons, and the grid is filtered by the search
 * boxes. Each action handler takes the selected ids from CheckedIDS, calls the data provider, then
 * calls BindData so the mode and the list are worked out again. Every card table passes through
 * utils.DeCodeCardPassword before it is bound.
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
using BrineRio.Entity;

namespace BrineRio.Admin
{
    /// <summary>
    /// 用户系统购物卡管理页
    /// </summary>
    public partial class User_ShopCard_Manage : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// 操作指向页地址
        /// </summary>
        const string strAddPage = "User_UserCard_Operate.aspx";

        /// <summary>
        /// 页面加载相应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定信息
        /// </summary>
        private void BindData()
        {
            // lngId stays 0 when the id cannot be read or parsed.
            long lngId = 0;
            try
            {
                #region 获取ID
                // Any failure here (no id, a non-numeric id or a failed lookup) drops to manage
                // mode and clears CheckedIDS, so control falls through to the filtered search
                // below.
                try
                {
                    // Request["id"] searches the query string, form, cookies and server variables;
                    // a null result makes ToString throw into the catch.
                    CheckedIDS.Value = Request["id"].ToString();
                    // Convert.ToInt32 limits the id to the Int32 range before it is widened to
                    // long: "42" gives 42, and a value past that range throws and leads to manage
                    // mode.
                    lngId = Convert.ToInt32(CheckedIDS.Value);
                    DataTable dt = DatabaseProvider.GetInstance().GetUserSearch(lngId, "", "", -1, -1, "", "", "", "", "", "", -1);
                    // Exactly one matching user is required; zero or several rows are treated as
                    // no user.
                    if (dt.Rows.Count == 1)
                    {
                        LockThis(true);
                        lblUserName.Text = dt.Rows[0]["Name"].ToString().Trim();
                        try
                        {
                            // In distribute mode the card search ignores the search boxes and
                            // passes -1, empty strings and zeros in the filter slots.
                            dt = DatabaseProvider.GetInstance().GetShopCardSearch(-1,"","","",-1,0,0,"","");
                            dt = utils.DeCodeCardPassword(dt);
                            GridViewShow.DataSource = dt.DefaultView;
                            GridViewShow.DataBind();
                            // Returning skips the filtered bind. If the card search throws
                            // instead, the alert runs and control continues into the filtered bind
                            // with distribute mode still set.
                            return;
                        }
                        catch
                        {
                            utils.JsAlert(Resources.Resource.MsgErrSearchFail);
                        }
                    }
                    else
                    {
                        // CheckedIDS is cleared so the request id is not kept as a card selection.
                        LockThis(false);
                        CheckedIDS.Value = "";
                    }
                }
                catch
                {
                    LockThis(false);
                    CheckedIDS.Value = "";
                }
                #endregion

                #region 绑定

                // -1 means no dispense-order filter, and it stays -1 unless the box holds an
                // Int32: "12" gives 12, while "abc" leaves -1.
                int intDispenseOrder = -1;
                try
                {
                    if (utils.IsInt32(txtDispenseOrder.Text))
                        intDispenseOrder = Convert.ToInt32(txtDispenseOrder.Text.ToString());
                    // Both drop-down values go through Convert.ToInt32, so a non-numeric selection
                    // throws into the alert below.
                    DataTable dt = DatabaseProvider.GetInstance().GetShopCardSearch(-1, txtNumber.Text.Trim(), txtAdminName.Text.Trim(), txtUserName.Text.Trim(), intDispenseOrder, Convert.ToInt32(ddlDistributeStatus.SelectedValue), Convert.ToInt32(ddlIsLock.SelectedValue), txtStart.Text.Trim(), txtEnd.Text.Trim());
                    dt = utils.DeCodeCardPassword(dt);
                    GridViewShow.DataSource = dt.DefaultView;
                    GridViewShow.DataBind();
                }
                catch
                {
                    utils.JsAlert(Resources.Resource.MsgErrSearchFail);
                }
                #endregion
            }
            catch
            {
            }
        }

        /// <summary>
        /// 锁定表格中的数据
        /// </summary>
        /// <param name="blnFlag"></param>
        private void LockThis(bool blnFlag)
        {
            // true shows the user label, its title and the distribute button and hides the five
            // management buttons; false does the reverse, so only one of the two sets is visible.
            lblUserName.Visible=blnFlag;
            lblUserNameTitle.Visible=blnFlag;
            btnDistribute.Visible=blnFlag;
            btnAdd.Visible = !blnFlag;
            btnDel.Visible = !blnFlag;
            btnLock.Visible = !blnFlag;
            btnUnLock.Visible = !blnFlag;
            btnViewLog.Visible = !blnFlag;
        }

        /// <summary>
        /// 格式化状态
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="strFlag"></param>
        /// <returns></returns>
        public string FormatState(string strKey, string strFlag)
        {
            // Only the keys DistributeStatus and IsLock with flags "0" or "1" map to resource
            // text; for example, ("IsLock", "2") or an unknown key returns "".
            switch (strKey)
            {
                case "DistributeStatus":
                    if (strFlag == "0")
                        return Resources.Resource.IsSale_0;
                    else if (strFlag == "1")
                        return Resources.Resource.IsSale_1;
                    break;
                case "IsLock":
                    if (strFlag == "0")
                        return Resources.Resource.IsLock_0;
                    else if (strFlag == "1")
                        return Resources.Resource.IsLock_1;
                    break;
            }
            return "";
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Runs the same filtered search as BindData's manage mode but leaves the mode and
            // CheckedIDS unchanged.
            int intDispenseOrder = -1;
            try
            {
                if (utils.IsInt32(txtDispenseOrder.Text))
                    intDispenseOrder = Convert.ToInt32(txtDispenseOrder.Text.ToString());
                DataTable dt = DatabaseProvider.GetInstance().GetShopCardSearch(-1, txtNumber.Text.Trim(), txtAdminName.Text.Trim(), txtUserName.Text.Trim(), intDispenseOrder, Convert.ToInt32(ddlDistributeStatus.SelectedValue), Convert.ToInt32(ddlIsLock.SelectedValue), txtStart.Text.Trim(), txtEnd.Text.Trim());
                dt = utils.DeCodeCardPassword(dt);
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
            catch { utils.JsAlert(Resources.Resource.MsgErrSearchFail); }
        }

        /// <summary>
        /// 重新绑定
        /// </summary>
        public void Bind()
        {
            // Keeps only the dispense-order filter; the status slots get -1 and the text filters
            // are empty.
            int intDispenseOrder = -1;
            try
            {
                if (utils.IsInt32(txtDispenseOrder.Text))
                    intDispenseOrder = Convert.ToInt32(txtDispenseOrder.Text.ToString());
                DataTable dt = DatabaseProvider.GetInstance().GetShopCardSearch(-1, "", "", "", intDispenseOrder, -1, -1, "", "");
                dt = utils.DeCodeCardPassword(dt);
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrSearchFail);
            }
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // The literal "ShopCard" is sent as the id value.
            Response.Redirect("User_UserCard_Operate.aspx?id="+"ShopCard");
        }

        /// <summary>
        /// 分发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDistribute_Click(object sender, EventArgs e)
        {
            try
            {
                // n first holds the result of SetShopCardToUser and then adds each message insert;
                // messages are sent only when that first result is above zero.
                int n=0;
                string strID = CheckedIDS.Value;
                DataTable dt = null;
                //检测,已经过期的卡不准分发
                if (DatabaseProvider.GetInstance().CheckShopCardEndDate(strID,"","")!=0)
                {
                    utils.JsAlert(Resources.Resource.MsgErrThisShopCardIsOverTime);
                    return;
                }
                // The recipient is the name BindData put in lblUserName in distribute mode; a
                // Label keeps its Text in view state across postbacks.
                n = DatabaseProvider.GetInstance().SetShopCardToUser(strID, lblUserName.Text);
                if (n > 0)
                {
                    // One UserMsg is reused for every message: the sender, recipient and title
                    // stay fixed, and Content is rebuilt for each card row before each
                    // InsertUserMsg call.
                    UserMsg objItem = new UserMsg();
                    objItem.SendName=base.LoginID;
                    objItem.MsgTo=lblUserName.Text;
                    objItem.Title=Resources.Resource.UserMsgShopCardTitle;
                    // Each selected card id is looked up on its own.
                    foreach (string strOneID in strID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Each id is trimmed and parsed to long. A non-numeric piece throws into
                        // the DistributeFail alert after the cards are already assigned and
                        // earlier messages inserted.
                        dt = DatabaseProvider.GetInstance().GetShopCardSearch(Convert.ToInt64(strOneID.Trim()),"");
                        dt = utils.DeCodeCardPassword(dt);
                        foreach (DataRow dr in dt.Rows)
                        {
                            objItem.Content = Resources.Resource.UserMsgShopCardContent;
                            // The placeholders are filled from the decoded row; for example, a
                            // template with "{Number}" and a row whose Number is "A100" puts
                            // "A100" in that place.
                            objItem.Content = objItem.Content.Replace("{Number}", dr["Number"].ToString());
                            objItem.Content = objItem.Content.Replace("{Password}", dr["Password"].ToString());
                            n += DatabaseProvider.GetInstance().InsertUserMsg(objItem);
                        }
                    }
                }
                // BindData works out the mode again from the request id and rebinds the list.
                BindData();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.DistributeFail);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                string strID = CheckedIDS.Value;
                int iRet = DatabaseProvider.GetInstance().DeleteShopCard(strID);
                // A result of zero or less triggers the alert, but the list is still rebound.
                if (iRet <= 0)
                {
                    utils.JsAlert(Resources.Resource.MsgErrDeleteShopCardFail);
                }
                BindData();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
            }
        }

        /// <summary>
        /// 锁定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnLock_Click(object sender, EventArgs e)
        {
            try
            {
                string strID = CheckedIDS.Value;
                // true locks the selected cards; btnUnLock_Click makes the same call with false.
                DatabaseProvider.GetInstance().LockShopCard(strID, true);
                BindData();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrLockFail);
            }
        }

        /// <summary>
        /// 解锁
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnUnLock_Click(object sender, EventArgs e)
        {
            try
            {
                string strID = CheckedIDS.Value;
                DatabaseProvider.GetInstance().LockShopCard(strID, false);
                BindData();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrUnLockFail);
            }
        }

        /// <summary>
        /// 日志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnViewLog_Click(object sender, EventArgs e)
        {
            try
            {
                string strID = CheckedIDS.Value;
                // Passing false stops Redirect from ending the response, so no
                // ThreadAbortException reaches the catch. The log page parses this id with
                // Convert.ToInt64.
                Response.Redirect("User_ShopCardLog_View.aspx?id=" + strID, false);
            }
            catch (Exception ex)
            {
                utils.ShowErrorPage(ex);
            }
        }
    }
}
