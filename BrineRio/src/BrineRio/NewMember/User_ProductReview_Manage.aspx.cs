/*
 * Lists the logged-in member's product reviews ten per page, with one link per page for PageList1
 * and the current page taken from pageIndex in the query string. Selected collects the hidden ids
 * of checked repeater rows, and BtnDelete_Click joins them into a comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;


using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

namespace BrineRio.NewMember
{
    /// <summary>
    /// 评论信息管理
    /// </summary>
    public partial class User_ProductReview_Manage : MemberPage
    {
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #region 页面载入
        protected void Page_Load(object sender, EventArgs e)
        {
            bool isParamCorrect = true;
            // A missing pageIndex is allowed; a value that is not an Int32 shows an alert and the
            // list is not bound.
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                if (!utils.IsInt32(Request.QueryString["pageIndex"]))
                {
                    isParamCorrect = false;
                }
            }
            if (!isParamCorrect)
            {
                utils.JsAlert(transJsContent(lblParam.Text));
            }
            else if (!IsPostBack)
            {
                InitPage();
            }
        }

        #region 页面初始化
        private void InitPage()
        {
            // Any exception is swallowed, leaving the repeater empty.
            try
            {
                int pSize = 10;
                int recordCount = DatabaseProvider.GetInstance().GetProductReviewCountByUserName(LoginID);
                int pageCount = 1; ;
                // Rounds up: 25 reviews with pSize 10 gives 25 / 10 + 1 = 3 pages, while 10 or
                // fewer, including none, stays at 1.
                if (recordCount > pSize)
                {
                    pageCount = (recordCount % pSize == 0) ? recordCount / pSize : (recordCount / pSize + 1);
                }

                List<string> pageLinkList = new List<string>();
                for (int i = 0; i < pageCount; i++)
                {
                    // Page links are 1-based, so the first link carries pageIndex=1.
                    pageLinkList.Add("User_ProductReview_Manage.aspx?pageIndex=" + Convert.ToString(i + 1));
                }
                this.PageList1.PageLinkList = pageLinkList;
                this.PageList1.RecordCount = recordCount;

                int pIndex = 1;
                if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
                {
                    pIndex = Convert.ToInt32(Request.QueryString["pageIndex"]);
                    // Only the upper bound is clamped, e.g. pageIndex=7 with 3 pages shows page 3;
                    // 0 or negative values pass through unchanged.
                    if (pIndex > pageCount)
                    {
                        pIndex = pageCount;
                    }
                }
                this.PageList1.PageIndex = pIndex;

                BindRepeat(LoginID, pIndex, pSize);
            }
            catch
            { }
        }
        private void BindRepeat(string userName, int pageIndex, int pageSize)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetProductReviewPageByUserName(userName, pageIndex, pageSize);
            // A null table leaves the repeater unbound instead of throwing.
            if (dt != null)
            {
                this.rpProductReviewList.DataSource = dt.DefaultView;
                this.rpProductReviewList.DataBind();
            }
        }
        #endregion

        #region BtnDelete_Click 删除产品评论信息
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            string deleteIDs = string.Empty;
            foreach (string check in Selected)
            {
                // Each id is followed by a comma, e.g. "5" and "9" give "5,9,", and TrimEnd then
                // yields "5,9"; with nothing checked, the string stays empty.
                deleteIDs = deleteIDs + check + ",";
            }
            deleteIDs = deleteIDs.TrimEnd(',');
            if (!string.IsNullOrEmpty(deleteIDs))
            {
            }
        }
        #endregion


        #region Selected 得到选择项
        /// <summary>
        /// 得到选择的项目
        /// </summary>
        public List<string> Selected
        {
            // Reads the chkChoose check box and the CheckBoxID hidden field in each item, skipping
            // items that lack either; on a postback, these items come from the repeater's state
            // because binding happens only on first load.
            get
            {
                List<string> selectList = new List<string>();
                foreach (RepeaterItem ri in this.rpProductReviewList.Items)
                {
                    CheckBox chkDel = ri.FindControl("chkChoose") as CheckBox;
                    if (chkDel != null && chkDel.Checked)
                    {
                        HiddenField hfID = ri.FindControl("CheckBoxID") as HiddenField;
                        if (hfID != null)
                        {
                            string ID = Convert.ToString(hfID.Value);
                            selectList.Add(ID);
                        }
                    }
                }
                return selectList;
            }
        }
        #endregion

        #endregion
    }
}
