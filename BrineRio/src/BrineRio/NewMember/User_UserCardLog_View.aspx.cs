/*
 * Shows the logged-in member's card log as a paged list and lets them delete entries they select.
 * Page_Load checks the pageIndex query value. On first load, InitPage counts the member's rows,
 * builds one link per page for PageList1, limits the requested page to the last page and binds
 * that page through BindRepeat. On a delete postback, BtnDelete_Click reads the checked row IDs
 * through Selected, keeps only IDs found among the member's own rows, deletes them in one call and
 * reloads the same URL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.NewMember
{
    public partial class User_UserCardLog_View : MemberPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["Number"]))
            {
                ViewState["Number"] = Request.QueryString["Number"].Replace("'", "''");
            }

            bool ismath = true;
            // A pageIndex that is present but not a valid Int32 blocks the normal path, so
            // Convert.ToInt32 in InitPage only ever sees integer text.
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                if (!utils.IsInt32(Request.QueryString["pageIndex"]))
                {
                    ismath = false;
                }
            }
            if (!ismath)
            {
                // On a bad pageIndex the page shows the label's text as a script alert, and
                // InitPage is skipped, so nothing is bound.
                utils.JsAlert(transJsContent(lblParam.Text));
            }
            else
            {
                // InitPage runs only on the first request; postbacks such as the delete button
                // rely on the repeater items restored from the earlier render.
                if (!IsPostBack)
                    InitPage();
            }
        }

        private void InitPage()
        {
            // Any exception while counting, paging or binding is swallowed, leaving the list
            // unbound rather than showing an error.
            try
            {
                //查询分页              
                
                    int pageSize = 10;
                    int recordCount = DatabaseProvider.GetInstance().GetUserCardLogCountByUserName(this.LoginID, "");

                    //计算总页数
                    int pageCount = 1;
                    // Ceiling division with a minimum of one page: 25 records give 25 % 10 = 5, so
                    // 2 + 1 = 3 pages, while 0 or 10 records give 1 page.
                    if (recordCount > pageSize)
                    {
                        if (recordCount % pageSize == 0)
                            pageCount = recordCount / pageSize;
                        else
                            pageCount = (recordCount / pageSize) + 1;
                    }

                    //生成分页的HTML语句，并赋值
                    List<string> linkList = new List<string>();
                    for (int i = 0; i < pageCount; i++)
                    {
                        linkList.Add("User_UserCardLog_View.aspx?pageIndex=" + Convert.ToString(i + 1));
                    }
                    this.PageList1.PageLinkList = linkList;
                    this.PageList1.RecordCount = recordCount;

                    //获取URL传递的需要访问的页码
                    int pageIndex = 1;
                    if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
                    {
                        pageIndex = Convert.ToInt32(Request.QueryString["pageIndex"]);
                        // Values above the last page are lowered to it; with 3 pages, pageIndex=9
                        // shows page 3.
                        if (pageIndex > pageCount)
                            pageIndex = pageCount;
                    }

                    this.PageList1.PageIndex = pageIndex;

                    //绑定数据
                    BindRepeat(base.LoginID, pageIndex, pageSize);

            }
            catch 
            {
                return;
            }
        }

        private void BindRepeat(string userName, int pageIndex, int pageSize)
        {

            DataTable dtShopCardList = DatabaseProvider.GetInstance().GetUserCardLogPageByUserName(userName,"", pageIndex, pageSize);
            if (dtShopCardList != null)
            {
         
                this.rpShopCardList.DataSource = dtShopCardList.DefaultView;
                this.rpShopCardList.DataBind();
            }
        }




        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            string delID = string.Empty;
            int ownCount = DatabaseProvider.GetInstance().GetUserCardLogCountByUserName(this.LoginID, "");
            // Fetches all of the member's rows as a single page of size ownCount, so the ownership
            // check below sees every row; with no rows it stays null and nothing can be deleted.
            DataTable dtOwn = ownCount > 0 ? DatabaseProvider.GetInstance().GetUserCardLogPageByUserName(this.LoginID, "", 1, ownCount) : null;
            foreach (string id in this.Selected)
            {
                // The ID is used in the filter text only after it passes the Int32 check, and it
                // is kept only if it matches one of this member's own rows.
                if (utils.IsInt32(id) && dtOwn != null && dtOwn.Select("ID = " + id).Length > 0) delID += id + ",";
            }
            delID = delID.TrimEnd(',');
            if (!string.IsNullOrEmpty(delID))
            {
                DatabaseProvider.GetInstance().DelForID("Web_UserCardLog", delID);
                // Redirecting to the same URL issues a fresh GET, so InitPage rebinds the list
                // without the deleted rows.
                Response.Redirect(Request.Url.AbsoluteUri);
            }
        }

        /// <summary>
        /// Collects the hidden ID of every checked repeater row, skipping rows without the expected
        /// controls and values that are not integers.
        /// </summary>
        public List<string> Selected
        {
            get
            {
                List<string> list = new List<string>();
                foreach (RepeaterItem item in this.rpShopCardList.Items)
                {
                    CheckBox chkObj = item.FindControl("chkChoose") as CheckBox;
                    if (chkObj != null)
                    {
                        if (chkObj.Checked)
                        {
                            //有选择
                            HiddenField boxID = item.FindControl("CheckBoxID") as HiddenField;
                            if (boxID != null)
                            {
                                string what = Convert.ToString(boxID.Value);
                                if (utils.IsInt32(what))
                                    list.Add(what);
                            }
                        }
                    }

                }
                return list;

            }
        }
    }
}
