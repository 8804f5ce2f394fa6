/*
 * Admin page for user cards: it lists, searches, adds, deletes, locks, unlocks and re-dates them,
 * opens a card's log, and assigns selected cards to one member. As on the price-card page, a
 * request id matching exactly one user switches the page into distribute mode; here that id is
 * kept in RequestID. CheckedIDS carries the comma-separated selection that the action handlers
 * read. Page_Load fills the expiry-type list before the first bind, and each data-changing handler
 * calls BindData afterwards.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using BrineRio.Common;
    using BrineRio.Control;
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Web.UI;

    public partial class User_UserCard_Manage : AdminPage
    {
        /// <summary>
        /// This is the same address as on the price-card page; btnAdd_Click sends ?id=UserCard.
        /// </summary>
        private const string strAddPage = "User_UserCard_Operate.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // This must run before the date panel is used, because btnSetUserCardDate_Click
                // reads its selected value.
                InitUserCardOverTime();
                BindData();
            }
        }

        private void InitUserCardOverTime()
        {
            try
            {
                // Each row's Name becomes the item text and its Code the value.
                // btnSetUserCardDate_Click parses that Code with Convert.ToInt32, so the codes
                // under this menu must be numeric.
                DataTable dt = DatabaseProvider.GetInstance().GetMenuByCode("UserCardOverTime");
                // Clearing first keeps a repeated call from duplicating items.
                ddlChangeDateType.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    ListItem li = new ListItem("");
                    li.Text = dr["Name"].ToString();
                    li.Value = dr["Code"].ToString();
                    ddlChangeDateType.Items.Add(li);
                }
            }
            catch { }
        }

        private void BindData()
        {
            long id = 0;
            try
            {
                DataTable dt=null;
                try
                {
                    // A missing or non-numeric id throws to the catch below, which lists every
                    // card and clears RequestID.
                    RequestID.Value = Request["id"].ToString();
                    id = Convert.ToInt32(RequestID.Value);
                    DataTable dtT2 = DatabaseProvider.GetInstance().GetUserSearch(id, "", "", -1, -1, "", "", "", "", "", "",-1);                    
                    if (dtT2.Rows.Count == 1)
                    {                        
                        LockThis(true);
                        lblUserName.Text = dtT2.Rows[0]["Name"].ToString().Trim();
                        // If the member already has a card in Web_UserCard, the search box is
                        // prefilled with the name and distribute is hidden again after LockThis
                        // showed it. Only that member's cards are listed.
                        if (DatabaseProvider.GetInstance().CheckNameExits("Web_UserCard", "UserName", lblUserName.Text))
                        { //如果已存在这个会员的活动卡 则默认显示
                            txtUserName.Text = lblUserName.Text;
                            btnDistribute.Visible = false;//存在则禁用 分配功能 
                            dt = DatabaseProvider.GetInstance().GetUserCardSearch(-1, "", "", txtUserName.Text, -1, -1, -1,"","");
                            dt = utils.DeCodeCardPassword(dt);//解密造口
                        }
                        else
                        {
                            // The sixth argument, which btnSearch_Click fills from
                            // ddlDistributeStatus, is 0 here instead of -1, so the list is
                            // narrowed by that status.
                            dt = DatabaseProvider.GetInstance().GetUserCardSearch(-1, "", "", "", -1, 0, -1,"","");
                            dt = utils.DeCodeCardPassword(dt);//解密造口
                        }
                    }
                    else
                    {
                        // Zero or several matches fall back to the unfiltered list with the normal
                        // buttons.
                        LockThis(false);
                        RequestID.Value = "";
                        dt = DatabaseProvider.GetInstance().GetUserCardSearch(-1, "", "", "", -1, -1, -1,"","");
                        dt = utils.DeCodeCardPassword(dt);//解密造口
                    }
                }
                catch 
                {
                    LockThis(false);
                    RequestID.Value = "";
                    dt = DatabaseProvider.GetInstance().GetUserCardSearch(-1, "", "", "", -1, -1, -1,"","");
                    dt = utils.DeCodeCardPassword(dt);//解密造口
                }
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {}
        }

        /// <summary>
        /// true shows the member name and distribute button and hides add, delete, lock, unlock and
        /// log; false reverses all eight.
        /// </summary>
        private void LockThis(Boolean blnFlag)
        {
            lblUserName.Visible = blnFlag;
            lblUserNameTitle.Visible = blnFlag;
            btnDistribute.Visible = blnFlag;
            btnAdd.Visible = !blnFlag;
            btnDel.Visible = !blnFlag;
            btnLock.Visible = !blnFlag;
            btnUnLock.Visible = !blnFlag;
            btnViewLog.Visible = !blnFlag;
        }

        /// <summary>
        /// Works the same way as the price-card page: a value other than "0" or "1", or an unknown
        /// key, gives "".
        /// </summary>
        public string FormatState(string strKey, string strFlag)
        {
            switch (strKey)
            {
                case "DistributeStatus":
                    if (strFlag == "0") return Resources.Resource.DistributeStatus_0;
                    if (strFlag == "1") return Resources.Resource.DistributeStatus_1;
                    break;
                case "IsLock":
                    if (strFlag == "0") return Resources.Resource.IsLock_0;
                    if (strFlag == "1") return Resources.Resource.IsLock_1;
                    break;             
                default:
                    return "";
            }
            return "";
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            int intDispenseOrder = -1;
            try
            {
                // The value stays -1 when utils.IsInt32 rejects the text, which drops the
                // dispense-order filter.
                if (utils.IsInt32(txtDispenseOrder.Text)) intDispenseOrder = Convert.ToInt32(txtDispenseOrder.Text.ToString());
                DataTable dt = DatabaseProvider.GetInstance().GetUserCardSearch(-1, txtNumber.Text.Trim(),
                    txtAdminName.Text.Trim(), txtUserName.Text.Trim(), intDispenseOrder,
                    Convert.ToInt32(ddlDistributeStatus.SelectedValue), Convert.ToInt32(ddlIsLock.SelectedValue), 
                    txtStart.Text.Trim(), txtEnd.Text.Trim());
                dt = utils.DeCodeCardPassword(dt);
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect(strAddPage + "?id=UserCard");
        }

        protected void btnDistribute_Click(object sender, EventArgs e)
        {
            try
            {
                string ids = CheckedIDS.Value;
                // The third argument is passed empty. The returned count decides whether messages
                // go out at all.
                int number = DatabaseProvider.GetInstance().SetUserCardToUser(ids, lblUserName.Text, "");
                DataTable dtt=null;
                if (number > 0)
                {//为此次分配的优惠券  发送会员短消息
                    UserMsg msg = new UserMsg();
                    msg.SendName =LoginID;
                    msg.MsgTo = lblUserName.Text;
                    msg.Title = Resources.Resource.UserMsgUserCardTitle;
                    // Split keeps empty entries, so a trailing comma yields "" and Convert.ToInt64
                    // throws. The catch then shows the operation-failed alert, although earlier
                    // cards may already be assigned and messaged.
                    foreach (string strID in ids.Split(','))
                    {
                        dtt = DatabaseProvider.GetInstance().GetUserCardSearch(Convert.ToInt64(strID), "", "");
                        dtt = utils.DeCodeCardPassword(dtt);//解密造口
                        foreach (DataRow rr in dtt.Rows)
                        {
                            // Content is rebuilt from the template for every row, so each card's
                            // number and password replace fresh placeholders.
                            msg.Content = Resources.Resource.UserMsgUserCardContent;
                            msg.Content = msg.Content.Replace("{Number}", rr["Number"].ToString());
                            msg.Content = msg.Content.Replace("{Password}", rr["Password"].ToString());
                            number += DatabaseProvider.GetInstance().InsertUserMsg(msg);
                        }
                    }
                }
                BindData();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                string strISDel = string.Empty;
                string strIDS = CheckedIDS.Value;
                char[] charArray = new char[1];
                charArray[0] = ',';
                // Each id is checked on its own. A card with a non-blank UserName is skipped and
                // collected in strISDel, and any other id is deleted. For example, "3,7" where
                // card 7 is assigned deletes 3 and leaves strISDel as "7,".
                string[] ArrIDS = strIDS.Split(charArray);
                foreach (string strID in ArrIDS)
                {
                    // An empty or non-numeric id throws into the delete-failed alert; ids deleted
                    // before it stay deleted.
                    DataTable dt = DatabaseProvider.GetInstance().GetUserCardSearch(Convert.ToInt32(strID), "", "");
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        if (dt.Rows[0]["UserName"].ToString().Trim() != "")
                        {
                            strISDel += strID + ",";
                            continue;
                        }
                    }
                    // This also runs when the lookup returns no rows.
                    DatabaseProvider.GetInstance().DelForID("Web_UserCard", strID);
                }


                // Rebinding comes before the alert so the grid already reflects the deletions. The
                // alert is given this page's address without an id.
                BindData();
                if (!string.IsNullOrEmpty(strISDel))
                {
                    // TrimEnd drops the trailing comma, so "7," is shown as "7".
                    strISDel = strISDel.TrimEnd(charArray);
                    utils.JsAlert("编号:" + strISDel + " 已分配! 不可以删除！", "User_UserCard_Manage.aspx");
                }
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
            }
        }
        


        protected void btnLock_Click(object sender, EventArgs e)
        {
            try
            {
                string strIDS = CheckedIDS.Value;
                // LockUserCard gets the whole comma-separated list; true locks the cards, and
                // btnUnLock_Click passes false to unlock them.
                DatabaseProvider.GetInstance().LockUserCard(strIDS, true);
                BindData();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrLockFail);
            }
        }

        protected void btnUnLock_Click(object sender, EventArgs e)
        {
            try
            {
                string strIDS = CheckedIDS.Value;
                DatabaseProvider.GetInstance().LockUserCard(strIDS, false);
                BindData();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrUnLockFail);
            }
        }

        protected void btnViewLog_Click(object sender, EventArgs e)
        {
            try
            {
                string strIDS = CheckedIDS.Value;
                // CheckedIDS is passed unchanged, and the log page parses it as a single Int64, so
                // it loads only when exactly one card is selected.
                Response.Redirect("User_UserCardLog_View.aspx?id=" + strIDS);
            }
            catch (Exception ex)
            {
                utils.ShowErrorPage(ex);
            }
        }

        protected void btnSetUserDate_Click(object sender, EventArgs e)
        {
            // This only reveals the panel; btnSetUserCardDate_Click applies the change and hides
            // the panel on success.
            pnlSetUserCardDate.Visible = true;
        }

        protected void btnSetUserCardDate_Click(object sender, EventArgs e)
        {
            try
            {
                string ids = CheckedIDS.Value;
                // The selected Code loaded by InitUserCardOverTime is applied to every selected
                // id.
                int typeTime = Convert.ToInt32(ddlChangeDateType.SelectedValue);
                DatabaseProvider.GetInstance().SetUserCardDate(ids, typeTime);
                BindData();
                // The panel is hidden only after a successful update; on failure it stays open
                // behind the alert.
                pnlSetUserCardDate.Visible = false;
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }
    }
}
