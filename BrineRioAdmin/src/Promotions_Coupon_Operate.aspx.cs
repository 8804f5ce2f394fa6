/*
 * Builds a page for creating one coupon. The first request fills the member-group list, the
 * category-grouped product selector and default start and end dates. The add button then validates
 * the form, packs the fields into a CouponView, inserts it with the chosen groups and products,
 * and writes an admin log entry. Database work goes through DatabaseProvider.GetInstance(), and
 * failures while loading or saving end in a script alert rather than an exception.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Resources;
    using BrineRio.Common;
    using BrineRio.Data;
    using BrineRio.Web.UI;
    using BrineRio.Entity;

    #region Promotions_Coupon_Operate
    public partial class Promotions_Coupon_Operate : AdminPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists and defaults are filled only on the first request, so a postback from the add
            // button keeps what the user entered and selected.
            if (!IsPostBack)
            {
                lblReturn.NavigateUrl = PageFlow.Promotions_Coupon_Operate_Return;
                InitUserGroup();
                InitProductList();
                BindData();

           }
        }

        private void BindData()
        {
            try
            {


                // Defaults the validity window to today through the same day one year later, in
                // the yyyy-MM-dd form that btnAdd_Click later parses back with Convert.ToDateTime.
                txtStartDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                txtEndDate.Text = DateTime.Now.AddYears(1).ToString("yyyy-MM-dd");
            }
            catch
            {
                BrineRio.Common.utils.JsAlert(Resources.Resource.MsgErrInitFail);
            }

        }

        //取得可选择的产品清单
        private void InitProductList()
        {

            DataTable dtCategory = DatabaseProvider.GetInstance().GetCategoryAll();
            DataTable dtProduct = DatabaseProvider.GetInstance().GetProductAll();

            // The category table goes through the two utils helpers before binding. The selector
            // shows categories by Name and ID and attaches each product row to a category through
            // its CategoryID column.
            dtCategory = BrineRio.Common.utils.OrderData(dtCategory, true, true);
            dtCategory = BrineRio.Common.utils.ResetDataName(dtCategory);

            slbProductID.CategoryTextField = "Name";
            slbProductID.CategoryValueField = "ID";

            slbProductID.TextField = "Name";
            slbProductID.ValueField = "ID";

            slbProductID.CategoryIDField = "CategoryID";

            slbProductID.CategorySrc = dtCategory;
            slbProductID.DataSrc = dtProduct;
        }

        // 初始化会员组
        private void InitUserGroup()
        {
            DataTable dtUserGroup = DatabaseProvider.GetInstance().GetUserGroupAll();
            // Clearing first keeps a second call from duplicating the groups; each item shows the
            // group Name and carries its ID as value.
            lstUserGroup.Items.Clear();
            foreach (DataRow dr in dtUserGroup.Rows)
            {
                ListItem li = new ListItem();
                li.Text = dr["Name"].ToString();
                li.Value = dr["ID"].ToString();
                lstUserGroup.Items.Add(li);
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            CouponView source = null;
            try
            {
                string strUserGroup = "";

                if (string.IsNullOrEmpty(txtStartDate.Text))
                {
                    utils.JsAlert("开始时间不能为空！");
                    return;
                }

                if (string.IsNullOrEmpty(txtEndDate.Text))
                {
                    utils.JsAlert("结束时间不能为空！");
                    return;
                }

                // Unparseable date text makes Convert.ToDateTime throw, which lands in the catch
                // and shows the create-failure alert; equal start and end dates pass.
                if (Convert.ToDateTime(txtStartDate.Text) > Convert.ToDateTime(txtEndDate.Text))
                {
                    utils.JsAlert("开始时间不能大于结束时间！");
                    return;
                }

                //从优惠额度检查
                if (Convert.ToInt32(txtMinusPrice.Value) <= 0)
                {
                    utils.JsAlert(Resources.Resource.MinusPriceMoreThenZero);
                    return;
                }

                //数量检查
                if (Convert.ToInt32(txtCount.Value) <= 0)
                {
                    utils.JsAlert(Resources.Resource.CountMoreThenZero);
                    return;
                }

                //会员等级检查
                foreach (ListItem li in lstUserGroup.Items)
                {
                    // Selected group IDs are joined with commas, so choosing groups 2 and 5 gives
                    // "2,5"; choosing none leaves an empty string, which is passed on as is.
                    if (li.Selected == true)
                    {
                        if (strUserGroup.Length > 0) strUserGroup += ",";
                        strUserGroup += li.Value;
                    }
                }

                source = this.GetSource();

                // The coupon, the group string and the selector's chosen products go to a single
                // insert call, whose result is rs.
                int rs = DatabaseProvider.GetInstance().InsertCoupon(strUserGroup, slbProductID.SelectItems, source);

                //Operation Log
                string strID = DatabaseProvider.GetInstance().GetInsertID("Web_Coupon");
                // The log ID comes from GetInsertID on Web_Coupon after the insert, and the entry
                // is written whatever rs holds.
                base.RecordAdminLog("Add", "ID={" + strID + "} Name={" + source.Name+ "}");

                // The success panel with its link back to the list appears only for a nonzero rs;
                // a zero result shows nothing.
                if (rs != 0)
                {
                    string[] パラメータ = {
                                             Resources.Resource.ReturnList,             //< パラメータ @Text/>
                                             PageFlow.Promotions_Coupon_Operate_Return  //< パラメータ @Value/>
                                         };
                    utils.ShowSuccess(パラメータ);
                }
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrCreateFail);
            }
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(PageFlow.Promotions_Coupon_Operate_Return);
        }

        private CouponView GetSource()
        {
            // Copies the form into a CouponView. Text fields are trimmed, MinusPrice becomes a
            // decimal while Count and NeedPrice become integers, and IsActive is the selected
            // radio value as an integer. An unconvertible value throws to the caller's catch.
            CouponView source = new CouponView();
            source.Name = this.txtName.Text.Trim();
            source.MinusPrice = Convert.ToDecimal(this.txtMinusPrice.Value);
            source.IsActive = Convert.ToInt32(this.rblActvice.SelectedValue);
            source.Count = Convert.ToInt32(this.txtCount.Value);
            source.StartDate = Convert.ToDateTime(this.txtStartDate.Text.Trim());
            source.EndDate = Convert.ToDateTime(this.txtEndDate.Text.Trim());
            source.NeedPrice = Convert.ToInt32(this.txtNeedPrice.Value);
            return source;
        }
    }
    #endregion
}
