/*
 * Lists the logged-in member's cards from the Web_Card table ten per page, and lets the member
 * delete ticked cards or go on to change the price of one card. Page_Load checks the pageIndex
 * query value before InitPage counts the member's cards, builds the page links for PageList1 and
 * binds the chosen page through BindRepeat. Both button handlers read the ticked rows through
 * Selected, which rebuilds its list from the repeater's posted controls on each access. Deletion
 * is limited to IDs found among the member's own cards, and a successful delete redirects to the
 * same URL to reload the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Sql;
using System.Data.SqlClient;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using System.Collections.Generic;
namespace BrineRio.NewMember
{
    public partial class User_PriceCard_Manage : BrineRio.Web.UI.MemberPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both delete buttons ask the browser for confirmation with the label's text;
            // cancelling the dialog returns false and stops the postback.
            BtnDelete.Attributes.Add("onclick", "return confirm('" + this.lblDelete.Text + "')");
            BtnDelete2.Attributes.Add("onclick", "return confirm('" + this.lblDelete.Text + "')");
            bool isInt = true;
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                if (!utils.IsInt32(Request.QueryString["pageIndex"]))
                {
                    isInt = false;
                }
            }
            // A non-integer pageIndex shows the parameter alert and leaves the list unbound; the
            // return only ends Page_Load, so on a postback the click handler still runs after it.
            if (!isInt)
            {
                utils.JsAlert(transJsContent(lblParam.Text));
                return;
            }
            else
            {
                // Binding happens on the first request only; on postbacks the repeater items come
                // back from view state, and those restored items are what Selected reads.
                if (!IsPostBack)
                {
                    InitPage();
                }
            }
        }
        /// <summary>
        /// Database errors anywhere in here are caught by the empty catch, leaving the list and
        /// pager empty with no message.
        /// </summary>
        private void InitPage()
        {
            /* 积分卡列表 */
            try
            {
                //每页显示记录数
                int pageSize = 10;
                //总记录数
                int recordCount = DatabaseProvider.GetInstance().GetWebCardCountByUserName(this.LoginID, "");
                //总页数
                int totalPage = 1;
                // Ceiling division with a minimum of one page: 25 records give 25 / 10 + 1 = 3
                // pages, 20 give 2, and 0 give 1.
                if (recordCount > pageSize)
                {
                    if (recordCount % pageSize == 0)
                    {
                        totalPage = recordCount / pageSize;
                    }
                    else
                    {
                        totalPage = recordCount / pageSize + 1;
                    }
                }

                // Links are numbered from 1, so the i-th link carries pageIndex i + 1.
                List<string> linkList = new List<string>();
                for (int i = 0; i < totalPage; i++)
                {
                    linkList.Add("User_PriceCard_Manage.aspx?pageIndex=" + Convert.ToString(i + 1));
                }

                this.PageList1.PageLinkList = linkList;
                this.PageList1.RecordCount = recordCount;

                int pageIndex = 1;
                if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
                {
                    pageIndex = Convert.ToInt32(Request.QueryString["pageIndex"]);
                    // Only values above the last page are pulled back; 7 with 3 pages becomes 3.
                    if (pageIndex > totalPage)
                    {
                        pageIndex = totalPage;
                    }
                }
                this.PageList1.PageIndex = pageIndex;
                BindRepeat(this.LoginID, pageIndex, pageSize);
   
            }
            catch
            {
            }
            
        }
        private void BindRepeat(string userName, int pageIndex, int pageSize)
        {

            // The trailing argument here is "1", while the ownership lookup in BtnDelete_Click
            // passes an empty string in that place.
            DataTable dt = DatabaseProvider.GetInstance().GetWebCardPageByUserName(userName, "", pageIndex, pageSize, "1");
            // A null table leaves the repeater as it was; a non-null one goes through
            // utils.DeCodeCardPassword, and the returned table is bound.
            if (dt != null)
            {
                dt = utils.DeCodeCardPassword(dt);
                rpShopCardList.DataSource = dt.DefaultView;
                rpShopCardList.DataBind();



            }

        }

        /// <summary>
        /// Loads every card the member owns as one page of size ownCount, then keeps only the
        /// selected IDs that appear in it, giving a list such as "3,7" for DelForID.
        /// </summary>
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            string sqlWhere = string.Empty;
            int ownCount = DatabaseProvider.GetInstance().GetWebCardCountByUserName(this.LoginID, "");
            // With no cards, dtOwn stays null, no ID passes the check and nothing is deleted.
            DataTable dtOwn = ownCount > 0 ? DatabaseProvider.GetInstance().GetWebCardPageByUserName(this.LoginID, "", 1, ownCount, string.Empty) : null;

            foreach (string itemID in Selected)
            {
                // DataTable.Select takes a filter expression, so only IDs that parse as integers
                // are put into it.
                if (utils.IsInt32(itemID) && dtOwn != null && dtOwn.Select("ID = " + itemID).Length > 0) sqlWhere = sqlWhere + itemID + ",";
            }

            sqlWhere = sqlWhere.TrimEnd(',');

            // When no ID matched, there is no delete and no redirect, and the page simply renders
            // again.
            if (!string.IsNullOrEmpty(sqlWhere))
            {
                DatabaseProvider.GetInstance().DelForID("Web_Card", sqlWhere);
                // The redirect reloads the list with a fresh GET and keeps the current pageIndex.
                Response.Redirect(Request.Url.AbsoluteUri);
            }
        }
        /// <summary>
        /// Built anew on every access, so two reads in one handler walk the repeater twice; rows
        /// without the checkbox or the hidden ID field are skipped, and IDs are trimmed and must
        /// parse as integers.
        /// </summary>
        public List<string> Selected
        {
            get
            {
                List<string> selected = new List<string>();
                foreach (RepeaterItem item in rpShopCardList.Items)
                {
                    CheckBox chk = item.FindControl("chkChoose") as CheckBox;
                    if (chk != null && chk.Checked)
                    {
                        HiddenField hidden = item.FindControl("CheckBoxID") as HiddenField;
                        if (hidden != null)
                        {
                            string itemID = Convert.ToString(hidden.Value).Trim();
                            if (utils.IsInt32(itemID))
                            {
                                selected.Add(itemID);
                            }
                        }
                    }
                }
                return selected;
            }
        }
        /// <summary>
        /// Exactly one card must be ticked, and the member must have a user card that is not
        /// locked. CheckPriceCard must also return 0 for the chosen card before the redirect to
        /// User_ChangeCard_Operate.aspx.
        /// </summary>
        protected void btnChangePrice_Click(object sender, EventArgs e)
        {
            if (Selected.Count == 1)
            {
                string id = Selected[0];
                DataTable dt = DatabaseProvider.GetInstance().GetUserCardByUser(LoginID);
                if (dt == null || dt.Rows.Count == 0)
                {
                    utils.JsAlert(transJsContent(lblUserNoWork.Text));
                    return;
                }
                //判断用户卡是否被冻结
                if (DatabaseProvider.GetInstance().CheckUserCardIsLock("", "", LoginID))
                {
                    utils.JsAlert(transJsContent(lblCardLock.Text));
                    return;
                }
                if (DatabaseProvider.GetInstance().CheckPriceCard(id) != 0)//价格卡已充值过时
                {
                    utils.JsAlert(transJsContent(lblCartHave.Text));
                    return;
                }
                Response.Redirect("User_ChangeCard_Operate.aspx?id=" + id);
            }
            else
            {
                utils.JsAlert(transJsContent(lblChoice.Text));
                return;
            }

        }
        /// <summary>
        /// Maps "1" and "0" to the two recharge-state resource strings and anything else to an
        /// empty string; DBNull turns into an empty string, while a null argument throws.
        /// </summary>
        public string FormatState(object strFlag)
        {
            if (strFlag.ToString() == "1")
                return Resources.Resource.IsRechargeStatus_1;
            else if (strFlag.ToString() == "0")
                return Resources.Resource.IsRechargeStatus_0;
            else
                return "";
        }
    }
}
