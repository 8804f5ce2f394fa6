/*
 * Shows the logged-in member's collection as a paged list and lets them delete checked entries.
 * Page_Load checks the pageIndex query value, adds confirm prompts to both delete buttons and, on
 * first load, calls InitPage. InitPage counts the entries, builds page links, limits the requested
 * page to the last one and passes it to BindRepeat, which binds the repeater. BtnDelete_Click
 * reads the checked rows through Selected, keeps only IDs that belong to the member, deletes them
 * and reruns InitPage.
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
    ///
    /// 用户收藏事件处理逻辑.
    /// 用户功能模块----会员中心:会员收藏夹
    public partial class User_Collect_Manage : BrineRio.Web.UI.MemberPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or empty pageIndex counts as valid; only a present value that fails the
            // Int32 check stops the page.
            bool isInt = true;
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                if (!utils.IsInt32(Request.QueryString["pageIndex"]))
                {
                    isInt = false;
                }
            }
            if (!isInt)
            {
                // Returning here skips the confirm wiring and InitPage, so the repeater stays
                // unbound.
                utils.JsAlert(transJsContent("参数错误"));
                return;
            }
            else
            {
                // The confirm result is returned from onclick, so choosing Cancel stops the
                // postback and the click handler never runs.
                BtnDelete.Attributes.Add("onclick", "return confirm('" + this.lblDelete.Text + "')");
                BtnDelete2.Attributes.Add("onclick", "return confirm('" + this.lblDelete.Text + "?')");
                // Binding only on the first request keeps the posted checkbox states that Selected
                // reads on a delete postback.
                if (!IsPostBack)
                {
                    InitPage();
                }
            }
        }

        private void InitPage()
        {

            /* 收藏列表 */
            try
            {
                //每页显示记录数
                int pageSize = 10;
                //总记录数
                int recordCount = DatabaseProvider.GetInstance().GetUserCollectCountByUserName(this.LoginID);
                //总页数
                int totalPage = 1;
                // Rounds the page count up: 25 records give 25 / 10 + 1 = 3 pages and 20 give 2.
                // With 10 or fewer, including zero, it stays at one page.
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
                List<string> linkList = new List<string>();
                // One link per page, numbered from 1, for the pager control.
                for (int i = 0; i < totalPage; i++)
                {
                    linkList.Add("User_Collect_Manage.aspx?pageIndex=" + Convert.ToString(i + 1));
                }
                this.PageList1.PageLinkList = linkList;
                this.PageList1.RecordCount = recordCount;
                int pageIndex = 1;
                if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
                {
                    pageIndex = Convert.ToInt32(Request.QueryString["pageIndex"]);
                    // A page beyond the last one is reduced to the last page, e.g. pageIndex=7
                    // with 3 pages shows page 3.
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
            DataTable dt = DatabaseProvider.GetInstance().GetUserCollectPageByUserName(userName, pageIndex, pageSize);
            BaseConfig config = (BaseConfig)DatabaseProvider.GetInstance().ReadBaseConfig();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Rows with an empty or null Src get the configured default goods picture, so
                    // the template always has an image path.
                    if (string.IsNullOrEmpty(Convert.ToString(dt.Rows[i]["Src"])))
                    {
                        dt.Rows[i]["Src"] = config.GoodsDefaultPicture;
                    }
                }
            }
            rpUserCollect.DataSource = dt.DefaultView;
            rpUserCollect.DataBind();

        }
        protected void rpUserCollect_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no data row, so only data items are
            // inspected.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)//当是数据项或交替项时才进行
            {
                DataRowView row = (DataRowView)e.Item.DataItem;

                // An IsOnSale value of "0" hides the add-to-cart link and shows the off-sale label
                // instead.
                if (row["IsOnSale"].ToString() == "0")
                {

                    //隐藏购买链接
                    e.Item.FindControl("lnkAddCart").Visible = false;

                    //显示下架
                    e.Item.FindControl("lblDown").Visible = true;
                }

            }
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            string sqlWhere = string.Empty;
            int ownCount = DatabaseProvider.GetInstance().GetUserCollectCountByUserName(this.LoginID);
            // Loads all of the member's entries as one page sized to their count, so selected IDs
            // can be checked against them; with no entries the table is null and nothing is kept.
            DataTable dtOwn = ownCount > 0 ? DatabaseProvider.GetInstance().GetUserCollectPageByUserName(this.LoginID, 1, ownCount) : null;

            foreach (string itemID in Selected)
            {
                // Only numeric IDs found in the member's own rows are added, giving a list such as
                // "12,15," before the trailing comma is trimmed.
                if (utils.IsInt32(itemID) && dtOwn != null && dtOwn.Select("ID = " + itemID).Length > 0) sqlWhere = sqlWhere + itemID + ",";
            }
            sqlWhere = sqlWhere.TrimEnd(',');
            // When no checked ID matched, neither the delete nor the rebind happens.
            if (!string.IsNullOrEmpty(sqlWhere))
            {
                DatabaseProvider.GetInstance().DeleteUserCollect(sqlWhere);
                // Rebinding reloads the count and the current page so the deleted rows disappear.
                InitPage();
            }
        }
        public List<string> Selected
        {
            get
            {
                List<string> selected = new List<string>();
                // Collects the hidden entry ID of each checked row, trimmed and kept only if it
                // passes the Int32 check.
                foreach (RepeaterItem item in rpUserCollect.Items)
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
        public List<string> ProductSelected
        {
            get
            {
                List<string> selected = new List<string>();
                // Same walk as Selected but returns the hidden product ID of each checked row,
                // untrimmed and without a numeric check.
                foreach (RepeaterItem item in rpUserCollect.Items)
                {
                    CheckBox chk = item.FindControl("chkChoose") as CheckBox;
                    if (chk != null && chk.Checked)
                    {
                        HiddenField hidden = item.FindControl("CheckBoxProductID") as HiddenField;
                        if (hidden != null)
                        {
                            string itemID = Convert.ToString(hidden.Value);
                            selected.Add(itemID);
                        }
                    }
                }
                return selected;
            }
        }
        
    }
}
