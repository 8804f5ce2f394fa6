/*
 * Shows one shipping advice to the member who owns it. Page_Load reads the id from the request and
 * loads the row through DatabaseProvider. It checks that the row's UserName equals the logged-in
 * member, then fills the labels with HTML-encoded values.
 */
using System;
using System.Data;
using BrineRio.Common;
using BrineRio.Data;

namespace BrineRio.NewMember
{
    /// <summary>
    /// 查看发货单（订单明细页的“查看发货单”按钮打开，带发货单 id），只给订单的会员看
    /// </summary>
    public partial class User_ShippingAdvice_Operate_Dialog : BrineRio.Web.UI.MemberPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = utils.BrineRioRequest("id");
            DataTable dt = utils.IsInt32(id) ? DatabaseProvider.GetInstance().GetShippingAdviceByID(id) : null;
            // A non-integer id, no row, and a row owned by another member all get the same alert.
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0]["UserName"].ToString() != LoginID)
            {
                utils.JsAlert("发货单不存在");
                return;
            }
            DataRow dr = dt.Rows[0];
            lblOrderNumber.Text = Server.HtmlEncode(dr["OrderNumber"].ToString());
            lblTrueName.Text = Server.HtmlEncode(dr["TrueName"].ToString());
            lblExpressCompany.Text = Server.HtmlEncode(dr["ExpressCompany"].ToString());
            lblExpressNumber.Text = Server.HtmlEncode(dr["ExpressNumber"].ToString());
            // SendDate is formatted only when the column holds a DateTime; any other value, such
            // as DBNull, leaves the label empty.
            lblSendDate.Text = dr["SendDate"] is DateTime ? ((DateTime)dr["SendDate"]).ToString("yyyy-MM-dd") : "";
            lblRemark.Text = Server.HtmlEncode(dr["Remark"].ToString());
        }
    }
}
