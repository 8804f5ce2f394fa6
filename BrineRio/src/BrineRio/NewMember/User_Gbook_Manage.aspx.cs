/*
 * Shows the logged-in member's guestbook entries ten per page and deletes the entries the member
 * ticks. Page_Load checks the optional pageIndex query value and binds the list on the first
 * request. InitPage counts the member's entries, builds the page links and picks the page.
 * BindRepeat then fills the repeater and stores the rendered entry IDs in ViewState. On a delete
 * postback, Selected keeps only ticked IDs found in that stored list, and BtnDelete_Click deletes
 * them and reloads the page.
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
namespace BrineRio.NewMember
{
public class User_Gbook_Manage : BrineRio.Web.UI.MemberPage
{
    protected Button BtnDelete2;
    protected Repeater rpGbookList;
    protected Button BtnDelete;
    protected PageList PageList1;
    protected Label lblParam;
    protected Label lblDelete;
    protected Label lblYes;
    protected Label lblNO;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both delete buttons show a browser confirm with the lblDelete text, and the postback
        // goes ahead only if the user accepts it.
        BtnDelete.Attributes.Add("onclick", "return confirm('" + lblDelete.Text + "')");
        BtnDelete2.Attributes.Add("onclick", "return confirm('" + lblDelete.Text + "')");
        // A pageIndex that is present but not a 32-bit integer shows the lblParam alert, and
        // nothing is bound.
        bool isVali = true;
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
            // Only the first request binds the list, because postbacks such as a delete must read
            // the checkboxes the repeater restored.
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
            // With 25 entries, 25 % 10 is 5, so there are 25 / 10 + 1 = 3 pages; with 0 to 10
            // entries intPageCount stays 1.
            int intPageSize = 10;
            int count = DatabaseProvider.GetInstance().GetGBookCountByUserName(LoginID);
            int intPageCount = 1;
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
            // Builds one link per page, numbered from 1, so 3 pages give pageIndex=1, 2 and 3.
            List<string> pageLinkList = new List<string>();
            for (int i = 0; i < intPageCount; i++)
            {
                pageLinkList.Add("User_Gbook_Manage.aspx?pageIndex=" + Convert.ToString(i + 1));
            }

            PageList1.PageLinkList = pageLinkList;
            PageList1.RecordCount = count;
            int intPageIndex = 1;
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                // Only a value above the page count is clamped, so 7 with 3 pages becomes 3; any
                // exception in this block is caught and nothing is bound.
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
        DataTable dtGbookList = DatabaseProvider.GetInstance().GetGBookPageByUserName( userName, pageIndex, pageSize); ;
        if (dtGbookList != null)
        {
            rpGbookList.DataSource = dtGbookList.DefaultView;
            rpGbookList.DataBind();
            // Records the ID of every rendered row so that Selected can later reject IDs that were
            // not shown to this member.
            List<string> ownIds = new List<string>();
            foreach (RepeaterItem ri in rpGbookList.Items)
            {
                HiddenField hide = ri.FindControl("CheckBoxID") as HiddenField;
                if (hide != null)
                {
                    ownIds.Add(Convert.ToString(hide.Value));
                }
            }
            ViewState["OwnGbookIDs"] = ownIds;
        }
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender">sener</param>
    /// <param name="e">e</param>
    protected void BtnDelete_Click(object sender, EventArgs e)
    {
        // Non-numeric IDs are dropped; with "3" and "7" selected, idStr becomes "3,7," and then
        // "3,7" after trimming.
        string idStr = string.Empty;
        foreach (string str in Selected)
        {
            if (utils.IsInt32(str))
            {
                idStr += str + ",";
            }
        }

        idStr = idStr.TrimEnd(',');

        if (!string.IsNullOrEmpty(idStr))
        {
            DatabaseProvider.GetInstance().DelForID("Web_Gbook", idStr);
            // Redirecting to the same URL gives a fresh GET request, so InitPage runs again and
            // rebinds the shortened list.
            Response.Redirect(Request.Url.AbsoluteUri);
        }
    }

    public List<string> Selected
    {
        get
        {
            List<string> list = new List<string>();
            // An ID counts only if its row's box is checked and the ID is in the list BindRepeat
            // stored; if ViewState holds no list, nothing is returned.
            List<string> ownIds = ViewState["OwnGbookIDs"] as List<string>;
            foreach (RepeaterItem ri in rpGbookList.Items)
            {
                CheckBox cb = ri.FindControl("chkChoose") as CheckBox;
                if (cb != null && cb.Checked)
                {
                    HiddenField hide = ri.FindControl("CheckBoxID") as HiddenField;

                    if (hide != null && ownIds != null && ownIds.Contains(Convert.ToString(hide.Value)))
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
