/*
 * Adds or edits one promotion activity from an admin form. On first load the product, gift, user
 * group and coupon pickers are filled. After that, BindData loads the activity named by the
 * integer query string "id" and preselects its saved settings. The hidden fields IsEdit and
 * CheckedIDS carry the mode and the id across postbacks. On submit, GetSource turns the form into
 * an Activity plus comma-joined id strings, and btnAddSubmit_Click inserts a new activity when
 * IsEdit is empty and otherwise updates the one whose id is in CheckedIDS.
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
using BrineRio.Control;
using BrineRio.Entity;
using BrineRio.Data;

namespace BrineRio.Admin
{
    public partial class Promotions_Activity_Operate : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// A new page object is built for each request, so this holds the id only while BindData
        /// runs on first load; postbacks read CheckedIDS instead.
        /// </summary>
        string strRequestID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included, because it sits outside the IsPostBack
            // check.
            lkReturn.NavigateUrl = Resources.PageFlow.Promotions_Activity_Operate_Return;
            if (!Page.IsPostBack)
            {
                string strVirtualPath = "";
                BrineRio.Config.BaseConfigInfo baseConfig = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig();
                strVirtualPath = baseConfig.VirtualPath;
                // The onclick handler passes the editor's control id and the configured virtual
                // path to a client script, and returns that script's result from the handler.
                btnSelectPicture.Attributes.Add("onclick", "return OpenDialogPageForFckEdit('" + txtContent.ID + "', '" + strVirtualPath + "');");
                // The Init calls must run before BindData, because BindData marks items as
                // selected in the lists these calls fill.
                InitProductList();
                InitUserGroup();
                InitCoupon();
                BindData();
            }
        }

        private void BindData()
        {
            try
            {
                IsEdit.Value = "";
                // A missing "id" makes QueryString return null, so ToString throws and the catch
                // leaves the page in add mode; a non-integer id skips the load and also stays in
                // add mode.
                strRequestID = Request.QueryString["id"].ToString();
                if (BrineRio.Common.utils.IsInt32(strRequestID))
                {
                    // Only row 0 is read; an empty result throws in the catch below, and any text
                    // boxes already set keep their values while the page shows add mode.
                    DataTable dtSource = DatabaseProvider.GetInstance().GetActivitySearch(Convert.ToInt64(strRequestID), "", -1, -1, -1, -1, -1, "", "", "", "");
                    txtName.Text = dtSource.Rows[0]["Name"].ToString();
                    imgSrcDetail.Value = dtSource.Rows[0]["SrcDetail"].ToString();
                    imgSrcList.Value = dtSource.Rows[0]["SrcList"].ToString();
                    // Dates are shown as year-month-day, so a stored start of 5 March 2021 appears
                    // as "2021-03-05".
                    txtStartDate.Text = Convert.ToDateTime(dtSource.Rows[0]["StartDate"]).ToString("yyyy-MM-dd");
                    txtEndDate.Text = Convert.ToDateTime(dtSource.Rows[0]["EndDate"]).ToString("yyyy-MM-dd");
                    txtContent.Text = dtSource.Rows[0]["Content"].ToString();
                    txtCount.Value = dtSource.Rows[0]["Count"].ToString();
                    txtScore.Value = dtSource.Rows[0]["Score"].ToString();
                    txtSpecialDate.Text = dtSource.Rows[0]["SpecialDate"].ToString();
                    txtBeginAmount.Value = dtSource.Rows[0]["BeginAmount"].ToString();
                    txtEndAmount.Value = dtSource.Rows[0]["EndAmount"].ToString();
                    DataTable dtGroupConfig = DatabaseProvider.GetInstance().GetActivityGroup(strRequestID, "");
                    // Each checkbox is checked if any group row has the same trimmed id text, so
                    // comparison is by string and not by number.
                    foreach (ListItem li in cblUserGroup.Items)
                    {
                        foreach (DataRow dr in dtGroupConfig.Rows)
                        {
                            if (li.Value.Trim() == dr["UserGroupID"].ToString().Trim())
                            {
                                li.Selected = true;
                                break;
                            }
                        }
                    }
                    // ProductIDs are joined with commas, so rows 3, 7 and 12 give "3,7,12" for the
                    // selector; no rows give an empty string.
                    string strProductConfig = "";
                    DataTable dtProductConfig = DatabaseProvider.GetInstance().GetActivityProduct(strRequestID, "");
                    foreach (DataRow dr in dtProductConfig.Rows)
                    {
                        if (strProductConfig.Length > 0)
                            strProductConfig += ",";
                        strProductConfig += dr["ProductID"].ToString();
                    }
                    sblProduct.SelectItems = strProductConfig;
                    string strGiftConfig = "";
                    DataTable dtGiftConfig = DatabaseProvider.GetInstance().GetActivityGift(strRequestID, "");
                    foreach (DataRow dr in dtGiftConfig.Rows)
                    {
                        if (strGiftConfig.Length > 0)
                            strGiftConfig += ",";
                        strGiftConfig += dr["ProductID"].ToString();
                    }
                    sblGift.SelectItems = strGiftConfig;
                    DataTable dtCouponConfig = DatabaseProvider.GetInstance().GetActivityCoupon(strRequestID);
                    foreach (ListItem li in lstCoupon.Items)
                    {
                        foreach (DataRow dr in dtCouponConfig.Rows)
                        {
                            // TextBox1 takes the value of each matching coupon as the outer loop
                            // goes on, so with several matches the last matching list item wins;
                            // GetSource reads TextBox1 and not the list selection.
                            if (li.Value.Trim() == dr["CouponID"].ToString().Trim())
                            {
                                li.Selected = true;
                                TextBox1.Text = li.Value;
                                break;
                            }
                        }
                    }
                    // Only the length of IsEdit is tested elsewhere, so any non-empty value means
                    // edit mode.
                    IsEdit.Value = "0";
                }
            }
            catch
            {
                strRequestID = "";
            }
            // On any exception above, IsEdit stays empty, so the add label shows.
            lblAdd.Visible = (IsEdit.Value.Length == 0);
            lblEdit.Visible = !(IsEdit.Value.Length == 0);
            // Stored in a hidden field so the update branch of the submit handler can find the id
            // after a postback.
            CheckedIDS.Value = strRequestID;
        }

        private void InitProductList()
        {
            DataTable dtCategory = DatabaseProvider.GetInstance().GetCategoryAll();
            DataTable dtProduct = DatabaseProvider.GetInstance().GetProductAll();
            dtCategory = BrineRio.Common.utils.OrderData(dtCategory, true, true);
            dtCategory = BrineRio.Common.utils.ResetDataName(dtCategory);
            //商品
            sblProduct.CategoryTextField = "Name";
            sblProduct.CategoryValueField = "ID";
            sblProduct.TextField = "Name";
            sblProduct.ValueField = "ID";
            sblProduct.CategoryIDField = "CategoryID";
            // The same category and product tables back both selectors, so gifts are chosen from
            // the full product list.
            sblProduct.CategorySrc = dtCategory;
            sblProduct.DataSrc = dtProduct;
            //赠送商品
            sblGift.CategoryTextField = "Name";
            sblGift.CategoryValueField = "ID";
            sblGift.TextField = "Name";
            sblGift.ValueField = "ID";
            sblGift.CategoryIDField = "CategoryID";
            sblGift.CategorySrc = dtCategory;
            sblGift.DataSrc = dtProduct;
        }

        private void InitUserGroup()
        {
            DataTable dtSource = DatabaseProvider.GetInstance().GetUserGroupAll();
            // The list is cleared first so that a repeat call does not duplicate items.
            cblUserGroup.Items.Clear();
            foreach (DataRow dr in dtSource.Rows)
            {
                ListItem li = new ListItem();
                li.Text = dr["Name"].ToString();
                li.Value = dr["ID"].ToString();
                cblUserGroup.Items.Add(li);
            }
        }

        private void InitCoupon()
        {
            DataTable dtSource = DatabaseProvider.GetInstance().GetCouponAll();
            lstCoupon.Items.Clear();
            foreach (DataRow dr in dtSource.Rows)
            {
                ListItem li = new ListItem();
                li.Text = dr["Name"].ToString();
                li.Value = dr["ID"].ToString();
                lstCoupon.Items.Add(li);
            }
        }

        /// <summary>
        /// Unparsable dates or numbers show an alert; any other exception is swallowed here, and
        /// the user gets no message.
        /// </summary>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            string strGroup = "";
            string strGift = "";
            string strProduct = "";
            string strCoupon = "";
            try
            {
                // A start date after the end date is refused, while equal dates are allowed; text
                // that cannot be parsed throws FormatException and leads to the format alert.
                if (Convert.ToDateTime(txtStartDate.Text) > Convert.ToDateTime(txtEndDate.Text))
                {
                    BrineRio.Common.utils.JsAlert("开始时间不能大于结束时间！");
                    return;
                }
                int x = 0;
                Activity objSource = GetSource(out strGroup, out strGift, out strProduct, out strCoupon);
                if (IsEdit.Value.Length == 0)
                {
                    x = DatabaseProvider.GetInstance().InsertActivity(objSource, strGroup, strGift, strProduct, strCoupon);
                    // The id reported by GetInsertID for the Web_Activity table is what goes into
                    // the admin log.
                    string strID = DatabaseProvider.GetInstance().GetInsertID("Web_Activity");
                    RecordAdminLog("Add", "ID={" + strID + "}");
                    BrineRio.Common.utils.ShowSuccess(Resources.Resource.GoOnADD, Resources.PageFlow.Promotions_Activity_Operate_AddPage, Resources.Resource.ReturnList, Resources.PageFlow.Promotions_Activity_Operate_Return);
                }
                else
                {
                    // CheckedIDS holds the id set by BindData on first load; if it is empty,
                    // Convert throws and the catch shows an alert.
                    x = DatabaseProvider.GetInstance().UpdateActivity(objSource, Convert.ToInt64(CheckedIDS.Value), strGroup, strGift, strProduct, strCoupon);
                    RecordAdminLog("Edit", "ID={" + CheckedIDS.Value + "}");
                    // "{0}" in the edit page URL is replaced with the id, so id 42 yields the edit
                    // link for activity 42.
                    BrineRio.Common.utils.ShowSuccess(Resources.Resource.GoOnEdit, Resources.PageFlow.Promotions_Activity_Operate_EditPage.Replace("{0}", CheckedIDS.Value), Resources.Resource.ReturnList, Resources.PageFlow.Promotions_Activity_Operate_Return);
                }

            }
            catch (FormatException)
            {
                BrineRio.Common.utils.JsAlert("输入格式不正确！");
            }
            catch
            {
            }
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(Resources.PageFlow.Promotions_Activity_Operate_Return);
        }

        /// <summary>
        /// 获取活动实例
        /// </summary>
        private Activity GetSource(out string strGroup, out string strGift, out string strProduct, out string strCoupon)
        {
            Activity objSource = new Activity();
            objSource.Name = txtName.Text.Trim();
            objSource.SrcList = imgSrcList.Value;
            objSource.SrcDetail = imgSrcDetail.Value;
            strGroup = "";
            foreach (ListItem li in cblUserGroup.Items)
            {
                if (li.Selected)
                {
                    if (strGroup.Length > 0)
                        strGroup += ",";
                    strGroup += li.Value;
                }
            }
            objSource.UserGroupName = strGroup;
            // A parse failure here throws past GetSource to the caller's FormatException handler.
            objSource.StartDate = Convert.ToDateTime(txtStartDate.Text);
            objSource.EndDate = Convert.ToDateTime(txtEndDate.Text);
            strProduct = sblProduct.SelectItems;
            // IsBindProduct is set only when at least one product is selected; otherwise it keeps
            // the Activity default.
            if (strProduct.Length > 0)
                objSource.IsBindProduct = 1;
            strGift = sblGift.SelectItems;
            if (strGift.Length > 0)
            {
                // Count is read, and BonusGift set, only when at least one gift is selected.
                objSource.Count = Convert.ToInt32(txtCount.Value);
                objSource.BonusGift = 1;
            }
            // The coupon comes from TextBox1, which the list's change handler or BindData fills,
            // so it holds at most one coupon id.
            strCoupon = TextBox1.Text;
            if (strCoupon.Length > 0)
                objSource.BonusCard = 1;
            // Score is always parsed, but BonusScore is set only for a value above zero; 0 or a
            // negative score leaves the flag at its default.
            objSource.Score = Convert.ToInt32(txtScore.Value);
            if (objSource.Score > 0)
            {
                objSource.BonusScore = 1;
            }
            objSource.SpecialDate = txtSpecialDate.Text.Trim();
            objSource.Content = txtContent.Text.Trim();
            // The amount bounds are passed on as the raw control values, with no parsing here.
            objSource.BeginAmount = txtBeginAmount.Value;
            objSource.EndAmount = txtEndAmount.Value;
            return objSource;
        }

        protected void lstCoupon_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the chosen coupon id into TextBox1, which GetSource reads at submit;
            // SelectedValue is an empty string when nothing is selected, which clears the coupon.
            TextBox1.Text = lstCoupon.SelectedValue;
        }
    }
}
