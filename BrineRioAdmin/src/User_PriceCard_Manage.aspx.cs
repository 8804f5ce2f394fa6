/*
 * Admin page that lists price cards in a grid and lets an operator search, add, delete, or assign
 * selected cards to one member. When the request id matches exactly one user, BindData calls
 * LockThis(true), which switches the page into distribute mode, puts that user's name in
 * lblUserName and lists cards by that name. Otherwise it lists all cards and shows add and delete.
 * The hidden field CheckedIDS carries state between requests, and the delete and distribute
 * handlers read it as a comma-separated id list. Every table is passed through
 * utils.DeCodeCardPassword before it is bound.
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

    public partial class User_PriceCard_Manage : AdminPage
    {
        /// <summary>
        /// This is the same address the user-card page uses; btnAdd_Click appends ?id=PriceCard,
        /// while that page appends ?id=UserCard.
        /// </summary>
        private const string strAddPage = "User_UserCard_Operate.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The grid is bound only on the first request; on postbacks each data-changing handler
            // calls BindData itself after its update.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            long id = 0;
            try
            {
                DataTable dt = null;
                // Any failure in this block falls to the catch below, which shows the unfiltered
                // list just like the not-found branch. Failures include a missing id (ToString on
                // null throws), a non-numeric id, or a lookup error.
                try
                {
                    // Request["id"] searches form, cookie and server variables as well as the
                    // query string; the raw value is stored in CheckedIDS before it is parsed.
                    CheckedIDS.Value = Request["id"].ToString();
                    id = Convert.ToInt32(CheckedIDS.Value);
                    // The other arguments get the same -1 and empty values that btnSearch_Click
                    // sends for blank fields, so only the id narrows this lookup.
                    DataTable dtT2 = DatabaseProvider.GetInstance().GetUserSearch(id, "", "", -1, -1, "", "", "", "","","",-1);
                    // Only an exact single match enters distribute mode; zero or several rows fall
                    // back to the full list, and CheckedIDS is cleared.
                    if (dtT2.Rows.Count == 1)
                    {
                        LockThis(true);
                        lblUserName.Text = dtT2.Rows[0]["Name"].ToString().Trim();
                        // Cards are listed by the trimmed user name, which is the same label text
                        // btnDistribute_Click later assigns cards to.
                        dt = DatabaseProvider.GetInstance().GetCardSearchByUserName(lblUserName.Text);
                    }
                    else
                    {
                        dt = DatabaseProvider.GetInstance().GetCardSearch(-1, "", "", "", -1, -1, -1, -1, -1,"","");
                        LockThis(false);
                        CheckedIDS.Value = "";
                    }
                } 
                catch
                {
                    LockThis(false);
                    dt = DatabaseProvider.GetInstance().GetCardSearch(-1, "", "", "", -1, -1, -1, -1, -1,"","");
                    CheckedIDS.Value = "";                    
                }
                // This runs after whichever table either branch chose, so the grid always receives
                // decoded passwords.
                dt = utils.DeCodeCardPassword(dt);
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
            catch { }
        }

        /// <summary>
        /// true shows the member name and distribute button and hides add and delete; false does
        /// the reverse. Each branch of BindData calls it before binding.
        /// </summary>
        private void LockThis(Boolean blnFlag)
        {
            lblUserName.Visible = blnFlag;
            lblUserNameTitle.Visible = blnFlag;
            btnDistribute.Visible = blnFlag;
            btnAdd.Visible = !blnFlag;
            btnDel.Visible = !blnFlag;
        }

        /// <summary>
        /// Maps a status column key and its "0" or "1" value to a localized resource label. For
        /// example, ("SaleStatus","1") returns SaleStatus_1, while ("SaleStatus","2") breaks out
        /// and returns "". RechargeStatus reads the IsRechargeStatus_ resources.
        /// </summary>
        public string FormatState(string strKey, string strFlag)
        {
            switch (strKey)
            {
                case "IsValidate":
                    if (strFlag == "0") return Resources.Resource.IsValidate_0;
                    if (strFlag == "1") return Resources.Resource.IsValidate_1;
                    break;
                case "RechargeStatus":
                    if (strFlag == "0") return Resources.Resource.IsRechargeStatus_0;
                    if (strFlag == "1") return Resources.Resource.IsRechargeStatus_1;
                    break;
                case "SaleStatus":
                    if (strFlag == "0") return Resources.Resource.SaleStatus_0;
                    if (strFlag == "1") return Resources.Resource.SaleStatus_1;
                    break;       
                case "IsSale":
                    if (strFlag == "0") return Resources.Resource.IsSale_0;
                    if (strFlag == "1") return Resources.Resource.IsSale_1;
                    break;          
                default:
                    return "";
            }
            // Reached when a known key gets a flag other than "0" or "1".
            return "";
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // The value stays -1 when utils.IsInt32 rejects the text, so a blank or bad entry
            // drops that filter instead of throwing.
            int intDispenseOrder = -1;
            try
            {
                if (utils.IsInt32(txtDispenseOrder.Text)) intDispenseOrder = Convert.ToInt32(txtDispenseOrder.Text.ToString());
                // The four drop-down values go through Convert.ToInt32, so each list needs numeric
                // item values; if one throws, the catch leaves the grid as it was.
                DataTable dt = DatabaseProvider.GetInstance().GetCardSearch(-1, txtNumber.Text.Trim(),
                    txtAdminName.Text.Trim(), txtUserName.Text.Trim(), intDispenseOrder,
                    Convert.ToInt32(ddlIsValidate.SelectedValue), Convert.ToInt32(ddlSaleStatus.SelectedValue), 
                    Convert.ToInt32(ddlIsSale.SelectedValue), Convert.ToInt32(ddlRechargeStatus.SelectedValue),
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
            // Response.Redirect ends the current request here, so nothing after it runs.
            Response.Redirect(strAddPage + "?id=PriceCard");
        }

        //分配需要 卡号and指定会员
        protected void btnDistribute_Click(object sender, EventArgs e)
        {
            try
            {
                int number = 0;
                string ids = CheckedIDS.Value;
                // The expiry check covers the whole id list first; any nonzero result shows an
                // alert and returns before a single card is assigned.
                if (DatabaseProvider.GetInstance().CheckPriceCardEndDate(ids, "", "") != 0)
                {
                    utils.JsAlert(Resources.Resource.MsgErrThisPriceCardIsOverTime);
                    return; 
                }
                // number is the assigned count; messages are sent only when it is positive, and
                // each message insert adds to the same counter.
                number = DatabaseProvider.GetInstance().SetCardToUser(ids,lblUserName.Text);
                if (number > 0)
                {//为此次分配的优惠券  发送会员短消息
                    // A single UserMsg is reused for every card. Sender, recipient and title are
                    // set once, and only Content is rebuilt per row.
                    UserMsg msg = new UserMsg();
                    msg.SendName = LoginID;
                    msg.MsgTo = lblUserName.Text;
                    msg.Title = Resources.Resource.UserMsgPriceCardTitle;
                    // Each selected id is read back as an Int64 to fetch the card details for
                    // the message.
                    foreach (string sid in ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // A non-numeric id makes Convert.ToInt64 throw into the outer catch. Cards
                        // already messaged stay messaged, and BindData is skipped.
                        DataTable dtt = DatabaseProvider.GetInstance().GetCardSearch(Convert.ToInt64(sid.Trim()), "", "", "",-1,-1,-1,-1,-1, "", "");
                        dtt = utils.DeCodeCardPassword(dtt);//解密造口
                        foreach (DataRow rr in dtt.Rows)
                        {
                            // Content is reset from the template on each row; otherwise the
                            // placeholders would already be replaced by the previous card's
                            // values.
                            msg.Content = Resources.Resource.UserMsgPriceCardContent;
                            msg.Content = msg.Content.Replace("{Number}", rr["Number"].ToString());
                            msg.Content = msg.Content.Replace("{Password}", rr["Password"].ToString());
                            number += DatabaseProvider.GetInstance().InsertUserMsg(msg);
                        }
                    }
                }
                // Rebinding reruns the request-id lookup, so the page stays in distribute mode for
                // the same member.
                BindData();
            }
            catch { }
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                string strIDS = CheckedIDS.Value;
                // The whole comma-separated list goes to DeletePriceCard at once. A result of zero
                // or less raises an alert, but the grid is rebound either way.
                int number = DatabaseProvider.GetInstance().DeletePriceCard(strIDS);
                if (number <= 0)
                {
                    utils.JsAlert(Resources.Resource.MsgErrDeletePriceCardFail);
                }
                BindData();
            }
            catch { }
        }
    }
}
