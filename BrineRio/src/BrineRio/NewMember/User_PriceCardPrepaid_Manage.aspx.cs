/*
 * Lists the logged-in member's cards page by page, lets the member delete checked cards, and sends
 * one checked card on to a change page. Page_Load rejects a non-integer pageIndex first, and only
 * on the first request InitPage counts the cards, builds the pager links and binds the requested
 * page through BindRepeat. The Selected property reads the checked rows back from the repeater and
 * feeds both button handlers. Deletion re-reads the member's own cards and passes on only ids
 * found among them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Entity;


namespace BrineRio.NewMember
{
    public class User_PriceCardNotUsed_Manage : BrineRio.Web.UI.MemberPage
    {
        protected Button BtnDelete2;
        protected LinkButton btnAdd;
        protected Repeater rpShopCardList;
        protected Button BtnDelete;
        protected PageList PageList1;
        protected Label lblParam;
        protected Label lblDelete;
        protected Label lblUserNoWork;
        protected Label lblCardLock;
        protected Label lblCartHave;
        protected Label lblChoice;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The confirm call returns false when the member cancels, which stops the button from
            // posting back.
            BtnDelete.Attributes.Add("onclick", "return confirm('" + lblDelete.Text + "')");
            BtnDelete2.Attributes.Add("onclick", "return confirm('" + lblDelete.Text + "')");

            bool result = true;
            // A missing or empty pageIndex passes this check and later means page 1; only a
            // present, non-integer value fails.
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                if (!utils.IsInt32(Request.QueryString["pageIndex"]))
                {
                    result = false;
                }
            }
            if (!result)
            {
                // Returning here skips InitPage, so after a bad pageIndex the list and pager stay
                // unbound.
                utils.JsAlert(transJsContent(lblParam.Text));
                return;
            }

            // Binding happens only on the first request; postbacks are left to the button
            // handlers.
            if (!IsPostBack)
            {
                InitPage();
            }
        }


        /// <summary>
        /// 初始化页面控件信息
        /// 
        /// </summary>
        private void InitPage()
        {

            // Any exception is swallowed, so the page renders with whatever pager values were set
            // before the failure.
            try
            {
                int pageSize = 10;

                int count = DatabaseProvider.GetInstance().GetWebCardCountByUserName(LoginID, "");

                int maxPage = 1;
                // This is ceiling division: 25 cards give 25 / 10 + 1 = 3 pages, 20 cards give
                // exactly 2, and 0 to 10 cards stay at 1 page.
                if (count > pageSize)
                {
                    if (count % pageSize == 0)
                    {
                        maxPage = count / pageSize;
                    }
                    else
                    {
                        maxPage = count / pageSize + 1;
                    }
                }

                //设置分页的地址
                List<string> urlList = new List<string>();
                for (int i = 0; i < maxPage; i++)
                {
                    // Page numbers in the links are 1-based, matching how pageIndex is read below.
                    urlList.Add("User_PriceCardNotUsed_Manage.aspx?pageIndex=" + Convert.ToString(i + 1));
                }
                PageList1.PageLinkList = urlList;
                PageList1.RecordCount = count;

                int index = 1;
                if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
                {
                    index = Convert.ToInt32(Request.QueryString["pageIndex"]);
                    // Only the upper bound is clamped: pageIndex=7 with 3 pages shows page 3.
                    if (index > maxPage)
                    {
                        index = maxPage;
                    }
                }
                PageList1.PageIndex = index;


                BindRepeat(LoginID, index, pageSize);
            }
            catch
            {
            }
        }


        /// <summary>
        /// 初始化显示数据
        /// </summary>
        private void BindRepeat(string userName, int pageIndex, int pageSize)
        {

            DataTable dt = DatabaseProvider.GetInstance().GetWebCardPageByUserName(userName, "", pageIndex, pageSize,"0");
            // A null table leaves the repeater unbound.
            if (dt != null)
            {
                dt = utils.DeCodeCardPassword(dt);
                rpShopCardList.DataSource = dt.DefaultView;
                rpShopCardList.DataBind();

            }

        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            string ids = string.Empty;
            int ownCount = DatabaseProvider.GetInstance().GetWebCardCountByUserName(this.LoginID, "");
            // All of the member's cards are fetched as one page whose size equals the count, so
            // the row filter below can test ownership. With no cards the table is null, and no id
            // passes.
            DataTable dtOwn = ownCount > 0 ? DatabaseProvider.GetInstance().GetWebCardPageByUserName(this.LoginID, "", 1, ownCount, string.Empty) : null;
            foreach (string selected in Selected)
            {
                // An id is kept only if it is an integer and matches an ID row of the member's own
                // cards. For example, if 5 and 9 are checked and the member owns only 5, ids
                // becomes "5,".
                if (utils.IsInt32(selected) && dtOwn != null && dtOwn.Select("ID = " + selected).Length > 0) ids = ids + selected + ",";
            }
            // Removing the trailing comma turns "5,9," into "5,9" for DelForID.
            ids = ids.TrimEnd(',');
            if (!string.IsNullOrEmpty(ids))
            {
                DatabaseProvider.GetInstance().DelForID("Web_Card", ids);
                // Redirecting to the same URL reloads the list with the same pageIndex query.
                Response.Redirect(Request.Url.AbsoluteUri);
            }
        }

        public List<string> Selected
        {
            get
            {
                // A new list is built on every access, so btnChangePrice reads the checkboxes
                // twice.
                List<string> ids = new List<string>();

                foreach (RepeaterItem Item in rpShopCardList.Items)
                {
                    CheckBox cbChoice = Item.FindControl("chkChoose") as CheckBox;
                    if (cbChoice != null && cbChoice.Checked)
                    {
                        // Rows without the hidden ID field, or whose value is not an integer, are
                        // skipped.
                        HiddenField hdfield = Item.FindControl("CheckBoxID") as HiddenField;
                        if (hdfield != null)
                        {
                            string id = Convert.ToString(hdfield.Value).Trim();
                            if (utils.IsInt32(id))
                            {
                                ids.Add(id);
                            }
                        }
                    }
                }
                return ids;
            }
        }

        protected void btnChangePrice_Click(object sender, EventArgs e)
        {
            // 是否从列表中选择了一个
            if (Selected.Count == 1)
            {
                string id = Selected[0];
                //判断此卡是否被使用
                DataTable dt = DatabaseProvider.GetInstance().GetUserCardByUser(LoginID);
                // Three checks run in order, each showing its own label as an alert: the member
                // must have a user card record, that card must not be locked, and the chosen card
                // must not have been recharged. Only when all three pass does the page redirect.
                if (dt == null || dt.Rows.Count == 0)
                {
                    utils.JsAlert(transJsContent(lblUserNoWork.Text));
                }
                else
                {
                    if (DatabaseProvider.GetInstance().CheckUserCardIsLock("", "", LoginID))
                    {
                        utils.JsAlert(transJsContent(lblCardLock.Text));
                    }
                    else
                    {
                        //看此卡是否充值过
                        if (DatabaseProvider.GetInstance().CheckPriceCard(id) != 0)
                        {
                            utils.JsAlert(transJsContent(lblCartHave.Text));
                        }
                        else
                            Response.Redirect("User_ChangeCard_Operate.aspx?id=" + id);
                    }
                }
            }
            else
            {
                // Reached when no card or more than one card is checked.
                utils.JsAlert(transJsContent(lblChoice.Text));
            }
        }
        /// <summary>
        /// 设置有效状态
        /// </summary>
        /// <param name="strFlag"></param>
        /// <returns></returns>
        public string FormatState(object strFlag)
        {
            // Only "1" and "0" map to resource strings; any other value shows as empty text.
            if (strFlag.ToString() == "1")
                return Resources.Resource.IsRechargeStatus_1;
            else if (strFlag.ToString() == "0")
                return Resources.Resource.IsRechargeStatus_0;
            else
                return "";
        }
    }
}
