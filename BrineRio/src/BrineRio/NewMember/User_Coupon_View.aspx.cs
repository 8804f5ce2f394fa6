/*
 * Shows the details of one coupon chosen by the id query value: its name, discount, date range,
 * applicable member groups and applicable products. Page_Load alerts on a non-integer id and, on
 * the first request, stores the id in the id field before calling BindData. BindData reads the
 * coupon row with the cookie login ID, then loads group names and products by the coupon's own ID.
 * btnReturn_Click redirects to a fixed resource URL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.NewMember
{
    public class User_Coupon_View : BrineRio.Web.UI.MemberPage
    {
        protected Label txtName;
        protected Label txtMinusPrice;
        protected Label txtDateFormTo;
        protected Label lstUserGroup;
        protected Label txtNeedPrice;
        protected Label txtProductContext;
        protected Repeater lstProduct;
        protected Button btnReturn;
        protected Label lblParama;
        protected Label lblOnComFirm;

        /// <summary>
        /// Set only on the first request, just before BindData reads it; postbacks leave it empty.
        /// </summary>
        string id = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            bool blHaveParam = true;
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                if (!utils.IsInt32(Request.QueryString["id"]))
                {
                    blHaveParam = false;
                }
            }

            if (!blHaveParam)
            {
                utils.JsAlert(transJsContent(this.lblParama.Text));
            }
            else if (!IsPostBack)
            {
                id = utils.BrineRioRequest("id");
                BindData();
            }
        }

        /// <summary>
        /// 绑定优惠券
        /// </summary>
        private void BindData()
        {
            // CookieLoginIDTemp is passed along with the id. An empty or null result leads to the
            // not-found alert.
            DataTable dtCoupon = DatabaseProvider.GetInstance().GetCouponAll(id,CookieLoginIDTemp);
            if (dtCoupon != null && dtCoupon.Rows.Count > 0)
            {
                this.txtName.Text = dtCoupon.Rows[0]["Name"].ToString();
                this.txtMinusPrice.Text = dtCoupon.Rows[0]["MinusPrice"].ToString();
                this.txtDateFormTo.Text = dtCoupon.Rows[0]["StartDate"].ToString() + " - " + dtCoupon.Rows[0]["EndDate"].ToString();
                ///适用会员
                string strCouponID = dtCoupon.Rows[0]["ID"].ToString();
                // The ID read from the returned row, not the query value, keys the group and
                // product lookups.
                DataTable dtCouponGroup = DatabaseProvider.GetInstance().GetCouponGroup(strCouponID);
                foreach (DataRow dr in dtCouponGroup.Rows)
                {
                    // Group names are joined with ", ", so groups A and B show as "A, B". When
                    // there are no group rows, the label shows the lblOnComFirm text.
                    if (this.lstUserGroup.Text != "")
                        this.lstUserGroup.Text += ", ";

                    this.lstUserGroup.Text += dr["Name"].ToString();
                }
                if (dtCouponGroup.Rows.Count == 0)
                {
                    this.lstUserGroup.Text = lblOnComFirm.Text;
                }
                this.txtNeedPrice.Text = dtCoupon.Rows[0]["NeedPrice"].ToString();

                ///适用商品
                DataTable dtCouponProduct = DatabaseProvider.GetInstance().GetCouponProduct(strCouponID);
                // The product repeater is bound with the product table when that table is not
                // null.
                if (dtCouponProduct != null & dtCoupon.Rows.Count > 0)
                {
                    this.lstProduct.DataSource = dtCouponProduct.DefaultView;
                    this.lstProduct.DataBind();
                }
                // When no products are attached, txtProductContext shows the same lblOnComFirm
                // text as the empty group case.
                if (dtCouponProduct.Rows.Count == 0)
                {
                    this.txtProductContext.Text = lblOnComFirm.Text;
                }
            }
            else
            {
                utils.JsAlert(transJsContent("该记录不存在或者已经被删除。"));
            }
        }

        /// <summary>
        /// 返回上一页
        /// </summary>
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // The return target comes from the PageFlow resource.
            Response.Redirect(Resources.PageFlow.User_Coupon_View_Return);
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
    }
}
