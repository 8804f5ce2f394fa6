/*
 * Shows one coupon read-only, identified by the id query value. BindData fills labels and text
 * boxes from the first row of GetCouponAll. It then uses that row's ID to load the user groups and
 * products tied to the coupon. Any exception along the way shows an init-failure alert instead of
 * the details.
 */
using System;
using System.Data;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Promotions_Coupon_View : AdminPage
    {
        /// <summary>
        /// Set only on the first request; the value is not kept across postbacks.
        /// </summary>
        private string id = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                lblReturn.NavigateUrl = Resources.PageFlow.Promotions_Coupon_Operate_Return;
                this.id = utils.BrineRioRequest("id");
                BindData();
            }
        }

        private void BindData()
        {
            try
            {
                DataTable dt = DatabaseProvider.GetInstance().GetCouponAll(this.id);
                if (dt != null && dt.Rows.Count > 0)
                {
                    lblNumber.Text = dt.Rows[0]["Number"].ToString();
                    lblUserName.Text = dt.Rows[0]["UserName"].ToString();
                    // Any IsActive value other than 1 shows as disabled. A DBNull value throws and
                    // lands in the catch below.
                    lblIsActived.Text = Convert.ToInt32(dt.Rows[0]["IsActive"]) == 1 ? "启用" : "禁用";
                    lblIsDistribution.Text = Convert.ToInt32(dt.Rows[0]["IsDistribution"]) == 1 ? "已分配" : "未分配";
                    txtName.Text = dt.Rows[0]["Name"].ToString();
                    txtMinusPrice.Text = dt.Rows[0]["MinusPrice"].ToString();
                    txtCount.Text = dt.Rows[0]["Count"].ToString();
                    // Both dates are joined in their default string form, as "start - end".
                    txtDateFormTo.Text = dt.Rows[0]["StartDate"] + " - " + dt.Rows[0]["EndDate"];

                    // The group and product lookups key on the row's own ID rather than on the raw
                    // requested id.
                    string sCID = dt.Rows[0]["ID"].ToString();

                    DataTable dt2 = DatabaseProvider.GetInstance().GetCouponGroup(sCID);
                    foreach (DataRow dr in dt2.Rows)
                    {
                        // The separator is added only before the second and later names, so groups
                        // A and B show as "A, B".
                        if (lstUserGroup.Text != "")
                            lstUserGroup.Text += ", ";
                        lstUserGroup.Text += dr["Name"].ToString();
                    }

                    txtNeedPrice.Text = dt.Rows[0]["NeedPrice"].ToString();

                    DataTable dtPrd = DatabaseProvider.GetInstance().GetCouponProduct(sCID);
                    if (dtPrd != null && dt.Rows.Count > 0)
                    {
                        lstProduct.DataSource = dtPrd.DefaultView;
                        lstProduct.DataTextField = "Name";
                        lstProduct.DataValueField = "ID";
                        lstProduct.DataBind();
                    }
                }
                else
                {
                    utils.JsAlert(Resources.Resource.NoData);
                }
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrInitFail);
            }
        }
    }
}
