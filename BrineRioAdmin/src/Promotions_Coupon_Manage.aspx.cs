/*
 * Coupon admin list that runs in one of two modes, chosen in BindData from the "id" query value.
 * If that id matches exactly one user, LockThis(true) shows the distribute controls, and the grid
 * is bound straight to that user's coupons merged with a second coupon search. Otherwise the page
 * pages the whole Web_CouponView view through the base class's BindPageData, and the search button
 * rebuilds a WHERE fragment from the filter controls. Each action button reads the ids in the
 * CheckedIDS hidden field, calls the data provider and then calls BindData again so the grid shows
 * the change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using Resources;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Promotions_Coupon_Manage : AdminPage
    {
        /// <summary>
        /// Data is bound only on the first request; postbacks are left to the button handlers,
        /// which rebind after they act.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack) 
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            long iRequestID = 0;
            DataTable dt = null;
            DataTable dtAll = null;
            try
            {
                // Any failure while reading the id falls to the catch below and selects the
                // all-coupons mode. A missing "id" makes Request["id"] null, so ToString throws,
                // and a non-numeric value makes Convert.ToInt32 throw.
                try
                {
                    //获取Request数据
                    RequestID.Value = Request["id"].ToString();
                    iRequestID = Convert.ToInt32(RequestID.Value);
                    DataTable dtRequest = DatabaseProvider.GetInstance().GetUserSearch(iRequestID, "", "", -1, -1, "", "", "", "", "", "", -1);
                    // Only a single matching user row selects user mode; zero rows or several rows
                    // fall back to the all-coupons list.
                    if (dtRequest.Rows.Count == 1)
                    {
                        LockThis(true);
                        lblUserName.Text = dtRequest.Rows[0]["Name"].ToString().Trim();
                        // The trimmed name shown in the label is also the key for the lookup here
                        // and for SetCouponToUser when coupons are distributed.
                        dt = DatabaseProvider.GetInstance().GetCouponViewByUserName(lblUserName.Text);
                        dtAll = DatabaseProvider.GetInstance().GetCouponViewSearch("", "", "", "", "", "", "", 0, -1, -1);
                        // Merge adds dtAll's rows into dt, so the grid shows the user's coupons
                        // together with the second search's rows. Whether rows found by both
                        // queries are combined depends on dt having a primary key.
                        dt.Merge(dtAll);
                    }
                    else
                    {
                        LockThis(false);
                        RequestID.Value = "";
                    }
                }
                catch
                {
                    LockThis(false);
                    RequestID.Value = "";
                }

                // An empty RequestID is the marker that the user lookup failed or was skipped.
                if (RequestID.Value == "")
                {
                    dt = DatabaseProvider.GetInstance().GetCouponViewSearch("", "", "", "", "", "", "", -1, -1, -1);
                }
                else
                {
                    // User mode binds the merged table directly, without base paging, and returns
                    // early.
                    GridViewShow.DataSource = dt.DefaultView;
                    GridViewShow.DataBind();
                    return;
                }
                string strSearch = string.Empty;
                string strFld = "*,ID AS OrderID";
                string strOrder = "ORDER BY ID DESC ";
                strSearch = "";
                // The fallback mode pages Web_CouponView with no filter, newest ID first, and
                // exposes ID a second time as OrderID.
                base.BindPageData(strFld, GridViewShow, strSearch, strOrder, "Web_CouponView");
            }
            catch
            { }
        }

        /// <summary>
        /// true shows the user name, its title and the distribute button, and hides add, delete,
        /// activate and deactivate; false does the reverse, so the two sets are never visible
        /// together.
        /// </summary>
        private void LockThis(bool blnFlag)
        {
            lblUserName.Visible = blnFlag;
            lblUserNameTitle.Visible = blnFlag;
            btnDistribute.Visible = blnFlag;
            btnAdd.Visible = !blnFlag;
            btnDel.Visible = !blnFlag;
            btnActive.Visible = !blnFlag;
            btnUnActive.Visible = !blnFlag;
        }


        /// <summary>
        /// Maps a flag column name and value to localized text. A non-integer strFlag counts as 0,
        /// so ("IsUsed", "x") returns IsUsed_0, while ("IsActive", "2") or an unknown key returns
        /// "".
        /// </summary>
        public string FormatState(string strKey,string strFlag)
        {
            int iFlag=0;
            if (utils.IsInt32(strFlag)) iFlag = Convert.ToInt32(strFlag);
            switch (strKey)
            {
                case "IsUsed":
                    if (iFlag==0) return Resource.IsUsed_0;
                    if (iFlag == 1) return Resource.IsUsed_1;
                    break;
                case "IsDistribution":
                    if (iFlag == 0) return Resource.IsDistribution_0;
                    if (iFlag == 1) return Resource.IsDistribution_1;
                    break;
                case "IsActive":
                    if (iFlag == 0) return Resource.IsActive_0;
                    if (iFlag == 1) return Resource.IsActive_1;
                    break;
                default:
                    break;

            }
            return "";


        }


        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string strSearch = string.Empty;
            string strFld = "*,ID AS OrderID";
            string strOrder = "ORDER BY ID DESC ";

 
            // Seeding with "1=1" lets every filter below simply append " AND ...", whether or not
            // an earlier filter was added.
            strSearch = "1=1";

            string strName = txtName.Text.Trim();
            string strNumber = txtNumber.Text.Trim();
            string strUserName = txtUserName.Text.Trim();
            string strStart = txtMinStart.Text.Trim();
            string strEnd = txtMaxStart.Text.Trim();
            string strStart2 = txtMinEnd.Text.Trim();
            string strEnd2 = txtMaxEnd.Text.Trim();
            // Each dropdown uses -1 to mean no filter on that flag; a non-numeric selected value
            // would throw here.
            int iIsDistribution = Convert.ToInt32(ddlIsDistribution.SelectedValue);
            int iIsUsed = Convert.ToInt32(ddlIsUsed.SelectedValue);
            int iIsActive = Convert.ToInt32(ddlIsActive.SelectedValue);


            if (strName.Length != 0)
            {
                // Wrapping the value in % makes this a substring match, and each text filter is
                // passed through utils.CheckStr first.
                strSearch = strSearch + " AND [Name] LIKE '%" + BrineRio.Common.utils.CheckStr(strName) + "%' ";
            }

            if (strNumber.Length != 0)
            {
                strSearch = strSearch + " AND Number LIKE '%" + BrineRio.Common.utils.CheckStr(strNumber) + "%' ";
            }

            if (strUserName.Length != 0)
            {
                strSearch = strSearch + " AND UserName LIKE '%" + BrineRio.Common.utils.CheckStr(strUserName) + "%' ";
            }

            if (strStart.Length != 0)
            {
                // DateDiff(DAY, StartDate, min) is min minus StartDate in days, so a StartDate one
                // day after the minimum gives -1 and passes, while one day before gives 1 and is
                // excluded.
                strSearch = strSearch + " AND DateDiff(DAY, StartDate, '" + BrineRio.Common.utils.CheckStr(strStart) + "') <= 0 ";
            }

            if (strEnd.Length != 0)
            {
                // The operands are reversed here, so this keeps StartDate on or before the maximum
                // day.
                strSearch = strSearch + " AND DateDiff(DAY, '" + BrineRio.Common.utils.CheckStr(strEnd) + "', StartDate) <= 0 ";
            }

            if (strStart2.Length != 0)
            {
                // The same pair of day-granular bounds is applied to EndDate.
                strSearch = strSearch + " AND DateDiff(DAY, EndDate, '" + BrineRio.Common.utils.CheckStr(strStart2) + "') <= 0 ";
            }

            if (strEnd2.Length != 0)
            {
                strSearch = strSearch + " AND DateDiff(DAY, '" + BrineRio.Common.utils.CheckStr(strEnd2) + "', EndDate) <= 0 ";
            }

            if (iIsDistribution != -1)
            {
                // For example, a selected value of 1 appends " AND IsDistribution = 1 ".
                strSearch = strSearch + " AND IsDistribution = " + iIsDistribution + " ";
            }

            if (iIsUsed!= -1)
            {
                strSearch = strSearch + " AND IsUsed = " + iIsUsed + " ";
            }

            if (iIsActive != -1)
            {
                strSearch = strSearch + " AND IsActive = " + iIsActive + " ";
            }


            // The result set has changed, so paging restarts at the first page.
            GridViewShow.SetViewStatePageIndex(0);

            base.BindPageData(strFld, GridViewShow, strSearch, strOrder, "Web_CouponView");
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect(PageFlow.Promotions_Coupon_Manage_AddPage);
        }

        /// <summary>
        /// Assigns the checked coupons to the user in lblUserName, then rebinds. Any exception is
        /// swallowed, and the grid is left unchanged.
        /// </summary>
        protected void btnDistribute_Click(object sender, EventArgs e)
        {
            try
            {
                string strCheckedIDS = CheckedIDS.Value;
                DatabaseProvider.GetInstance().SetCouponToUser(strCheckedIDS, lblUserName.Text);
                BindData();
            }
            catch
            {}
        }
        /// <summary>
        /// Deletes the checked coupons and rebinds; a failure leaves the page as it was.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                string strCheckedIDS = CheckedIDS.Value;
                DatabaseProvider.GetInstance().DeleteCoupon(strCheckedIDS);
                BindData();
            }
            catch
            { }
        }

        /// <summary>
        /// Sets the checked coupons active, then rebinds in whichever mode the id selects.
        /// </summary>
        protected void btnActive_Click(object sender, EventArgs e)
        {
            try
            {
                string strCheckedIDS = CheckedIDS.Value;
                DatabaseProvider.GetInstance().SetCouponActive(strCheckedIDS, true);
                BindData();
            }
            catch
            { }
        }
        /// <summary>
        /// Same as activation, but with false passed to SetCouponActive.
        /// </summary>
        protected void btnUnActive_Click(object sender, EventArgs e)
        {
            try
            {
                string strCheckedIDS = CheckedIDS.Value;
                DatabaseProvider.GetInstance().SetCouponActive(strCheckedIDS, false);
                BindData();
            }
            catch
            { }
        }
        /// <summary>
        /// The detail URL template's {0} placeholder is replaced with the raw CheckedIDS value.
        /// </summary>
        protected void btnViewDetail_Click(object sender, EventArgs e)
        {
            string strCheckedID = CheckedIDS.Value;
            Response.Redirect(PageFlow.Promotions_Coupon_Manage_DetailPage.Replace("{0}",strCheckedID));
        }
    }
}
