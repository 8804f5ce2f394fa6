/*
 * Adds or edits a delivery (sender) address, chosen by whether the query string carries a positive
 * id. In edit mode the first request fills the text boxes and keeps the record's AreaId in
 * ViewState, because no control on this page holds the area. Saving requires a name, a sender and
 * an address, builds an ExpressDly entity, and reads the area back from ViewState. It then inserts
 * when id is 0 or updates that id, and logs the action.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Admin
{
    /// <summary>
    /// 发货地址的添加与修改（修改时带 id）
    /// </summary>
    public class Order_Order_Dly_Operate : BrineRio.Web.UI.AdminPage
    {
        protected TextBox txtDlyName;
        protected TextBox txtSendName;
        protected TextBox txtZipCode;
        protected TextBox txtAddress;
        protected TextBox txtMobile;
        protected TextBox txtPhone;
        protected TextBox txtRemark;
        protected CheckBox cbIsDefault;
        protected Button btnSave;
        /// <summary>
        /// Keeps 0 when the query string is missing or not a number, which makes the save handler
        /// add a new record.
        /// </summary>
        private int id = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            base.IsLogin();
            // Only a positive id loads a record here, while the save handler branches on id == 0.
            int.TryParse(Request.QueryString["id"], out id);
            if (!IsPostBack && id > 0)
            {
                DataTable dt = DatabaseProvider.GetInstance().GetDlyByID(id);
                if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "Order_Order_Dly_Manage.aspx"); return; }
                DataRow dr = dt.Rows[0];
                txtDlyName.Text = dr["DlyName"].ToString();
                txtSendName.Text = dr["SendName"].ToString();
                txtZipCode.Text = dr["ZipCode"].ToString();
                txtAddress.Text = dr["Address"].ToString();
                txtMobile.Text = dr["Mobile"].ToString();
                txtPhone.Text = dr["Phone"].ToString();
                txtRemark.Text = dr["Remark"].ToString();
                cbIsDefault.Checked = dr["IsDefault"].ToString() == "1";
                // The AreaId is carried across postbacks so that an edit keeps the stored area
                // unchanged; a database null becomes "".
                ViewState["AreaId"] = dr["AreaId"].ToString();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Zip code, mobile, phone and remark may be left empty.
            if (txtDlyName.Text.Trim() == "" || txtSendName.Text.Trim() == "" || txtAddress.Text.Trim() == "")
            {
                utils.JsAlert("请输入名称、发货人和地址！");
                return;
            }
            ExpressDly info = new ExpressDly();
            info.DlyName = txtDlyName.Text.Trim();
            info.SendName = txtSendName.Text.Trim();
            int area;
            // In add mode ViewState has no AreaId, so "as string" yields null, TryParse fails and
            // the area is 0; a stored "12" gives 12.
            info.AreaId = int.TryParse(ViewState["AreaId"] as string, out area) ? area : 0;   // 地区不在本页修改
            info.ZipCode = txtZipCode.Text.Trim();
            info.Address = txtAddress.Text.Trim();
            info.Mobile = txtMobile.Text.Trim();
            info.Phone = txtPhone.Text.Trim();
            info.Remark = txtRemark.Text.Trim();
            info.IsDefault = cbIsDefault.Checked ? 1 : 0;
            if (id == 0)
            {
                DatabaseProvider.GetInstance().InsertDly(info);
                RecordAdminLogForAdd();
                utils.ShowSuccess(Resources.Resource.GoOnADD, "Order_Order_Dly_Operate.aspx", Resources.Resource.ReturnList, "Order_Order_Dly_Manage.aspx");
            }
            else
            {
                // The argument order here is id first, then the entity.
                DatabaseProvider.GetInstance().UpdateDly(id, info);
                RecordAdminLog("Edit", "ID={" + id + "}");
                utils.ShowSuccess(Resources.Resource.GoOnEdit, "Order_Order_Dly_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "Order_Order_Dly_Manage.aspx");
            }
        }
    }
}
