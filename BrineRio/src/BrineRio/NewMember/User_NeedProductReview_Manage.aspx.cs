/*
 * Lists the products of the logged-in member that are awaiting review, eight per page, with each
 * product's review count. Page_Load checks the optional pageIndex query value and, on the first
 * request only, InitPage counts the products, builds one link per page and clamps the requested
 * page. BindRepeat fetches that page, adds a ReviewCount to each row and binds the repeater.
 * Selected returns the hidden IDs of the checked rows.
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
public class User_NeedProductReview_Manage : BrineRio.Web.UI.MemberPage
{
    protected Repeater rpProductReviewList;
    protected PageList PageList1;
    protected Label lblParam;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A pageIndex that is present but not an integer shows the lblParam alert instead of
        // binding.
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
            // With 20 products, 20 % 8 is 4, so there are 20 / 8 + 1 = 3 pages; 8 or fewer give a
            // single page.
            int intPageSize = 8;
            int count = DatabaseProvider.GetInstance().GetNeedReviewProductCountByUserName(LoginID);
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
            List<string> pageLinkList = new List<string>();
            for (int i = 0; i < intPageCount; i++)
            {
                pageLinkList.Add("User_NeedProductReview_Manage.aspx?pageIndex=" + Convert.ToString(i + 1));
            }

            PageList1.PageLinkList = pageLinkList;
            PageList1.RecordCount = count;
            int intPageIndex = 1;
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                intPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"]);

                // Only an index above the last page is reduced, so 5 with 3 pages becomes 3.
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
        DataTable dtProductReviewList = DatabaseProvider.GetInstance().GetNeedReviewProductPageByUserName(userName, pageIndex, pageSize);
        // The added column has no type, so it holds each count as a string for display.
        dtProductReviewList.Columns.Add(new DataColumn("ReviewCount"));
        if (dtProductReviewList != null)
        {
            // Runs one count query per row, keyed by that row's Id, so a full page of 8 products
            // makes 8 extra database calls.
            for (int i = 0; i < dtProductReviewList.Rows.Count; i++)
            {
                //获取改产品的所有评价。
                dtProductReviewList.Rows[i]["ReviewCount"] = Convert.ToString(DatabaseProvider.GetInstance().GetProductReviewCountByProductId(Convert.ToString(dtProductReviewList.Rows[i]["Id"])));
            }
            
            rpProductReviewList.DataSource = dtProductReviewList.DefaultView;
            rpProductReviewList.DataBind();
        }


    }

    public List<string> Selected
    {
        get
        {
            // Unlike the guestbook page, no ViewState list is checked here: every checked row with
            // a hidden ID field is returned.
            List<string> list = new List<string>();
            foreach (RepeaterItem ri in rpProductReviewList.Items)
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
