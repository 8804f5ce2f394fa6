/*
 * Lists the signed-in member's score purchase log ten rows per page and lets the member delete
 * checked rows. Page_Load rejects a non-integer pageIndex with an alert; on the first request
 * InitPage counts the member's rows, builds one link per page, clamps the requested page and calls
 * BindRepeat to fill the repeater. On a delete postback, BtnDelete_Click takes the checked ids
 * from Selected. It keeps only the ids found among the member's own rows, deletes them in one
 * DelForID call and reloads the same URL.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using BrineRio.Common;
using BrineRio.Data;
using System.Collections.Generic;
using BrineRio.Entity;
namespace BrineRio.NewMember
{
public class User_ScoreBuyLog_View : BrineRio.Web.UI.MemberPage
{
    protected Repeater rpShopCardList;
    protected PageList PageList1;
    protected Label lblParam;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Page.Request.QueryString["Number"]))
        {
            ViewState["Number"] = Page.Request.QueryString["Number"].Replace("'", "''");
        }

        bool isVali = true;
        // A missing pageIndex is valid and means page 1.
        if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
        {
            if (!utils.IsInt32(Request.QueryString["pageIndex"]))
            {
                isVali = false;
            }
        }
        if (!isVali)
        {
            utils.JsAlert(base.transJsContent(lblParam.Text));
        }
        else
        {
            if (!IsPostBack)
            {
                //绑定列表
                InitPage();
            }

        }
    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    private void InitPage()
    {
        try
        {
            int intPageSize = 10;
            int count = DatabaseProvider.GetInstance().GetUserScoreBuyLogCountByUserName(LoginID);
            int intPageCount = 1;
            // Page count is a ceiling division with a minimum of one. For example, 25 rows give 25
            // / 10 + 1 = 3 pages, 30 rows give 3, and 0 to 10 rows keep 1.
            if (count > intPageSize)
            {
                if ((count % intPageSize) == 0)
                {
                    intPageCount = count / intPageSize;
                }
                else
                {
                    intPageCount = count / intPageSize + 1;
                }
            }
            List<string> pageLinkList = new List<string>();
            for (int i = 0; i < intPageCount; i++)
            {
                // Page numbers in the links are one-based, from 1 up to intPageCount.
                pageLinkList.Add("User_ScoreBuyLog_View.aspx?pageIndex=" + Convert.ToString(i + 1));
            }

            PageList1.PageLinkList = pageLinkList;
            PageList1.RecordCount = count;
            int intPageIndex = 1;
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                // Page_Load has already checked that the value parses as Int32. A page past the
                // end is pulled back, so pageIndex=7 with 3 pages shows page 3, while 0 or
                // negative values are not changed here.
                intPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"]);

                if (intPageIndex > intPageCount)
                {
                    intPageIndex = intPageCount;
                }
            }
            PageList1.PageIndex = intPageIndex;
            //绑定分页列表
            BindRepeat(LoginID, intPageIndex, intPageSize);
        }
        catch
        {
        }
    }

    /// <summary>
    /// /// 绑定分页列表
    /// </summary>
    /// <param name="userName"></param>
    private void BindRepeat(string userName, int pageIndex, int pageSize)
    {
        // If the query returns null, the repeater is not bound and shows no rows.
        DataTable dtShopCardList = DatabaseProvider.GetInstance().GetUserScoreBuyLogPageByUserName(userName, pageIndex, pageSize);
        if (dtShopCardList != null)
        {
            rpShopCardList.DataSource = dtShopCardList.DefaultView;
            rpShopCardList.DataBind();
        }
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender">sener</param>
    /// <param name="e">e</param>
    protected void BtnDelete_Click(object sender, EventArgs e)
    {
        string idStr = string.Empty;
        // Fetches every row the member owns as a single page whose size equals the count. With
        // zero rows dtOwn stays null, and no id passes the check below.
        int ownCount = DatabaseProvider.GetInstance().GetUserScoreBuyLogCountByUserName(this.LoginID);
        DataTable dtOwn = ownCount > 0 ? DatabaseProvider.GetInstance().GetUserScoreBuyLogPageByUserName(this.LoginID, 1, ownCount) : null;
        foreach (string str in Selected)
        {
            // The IsInt32 test runs before the text is placed into the DataTable.Select filter.
            // Ids that are not among the member's own rows are dropped.
            if (utils.IsInt32(str) && dtOwn != null && dtOwn.Select("ID = " + str).Length > 0)
            {
                idStr += str + ",";
            }
        }

        // Removes the trailing separator, so "4,9," becomes "4,9".
        idStr = idStr.TrimEnd(',');

        if (!string.IsNullOrEmpty(idStr))
        {
            DatabaseProvider.GetInstance().DelForID("Web_UserScoreBuyLog", idStr);
            // Redirecting to the current URL reloads the list at the same pageIndex, showing the
            // remaining rows.
            Response.Redirect(Request.Url.AbsoluteUri);
        }
    }

    /// <summary>
    /// Reads the posted checkbox state from the repeater's current items. Items without a chkChoose
    /// checkbox or a CheckBoxID hidden field are skipped, and an empty list means nothing was
    /// checked.
    /// </summary>
    public List<string> Selected
    {
        get
        {
            List<string> list = new List<string>();
            foreach (RepeaterItem ri in rpShopCardList.Items)
            {
                CheckBox cb = ri.FindControl("chkChoose") as CheckBox;
                if (cb != null && cb.Checked)
                {
                    HiddenField hide = ri.FindControl("CheckBoxID") as HiddenField;

                    if (hide != null)
                    {
                        string ss = Convert.ToString(hide.Value);
                        list.Add(ss);
                    }
                }
            }

            return list;
        }
    }
}
}
