/*
 * Adds or edits an express-waybill print template, chosen by whether the query string carries a
 * numeric id. The first request in edit mode loads the name, the background size, the item content
 * and the active flag. The background image value is kept in ViewState, because no control on this
 * page edits it. Saving requires a name and item content plus an integer width and height, and
 * then inserts or updates the template and logs the action.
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
    /// 快递单模板的添加与修改（修改时带 id）
    /// </summary>
    public class Order_Order_Printer_Operate : BrineRio.Web.UI.AdminPage
    {
        protected TextBox txtName;
        protected TextBox txtWidth;
        protected TextBox txtHeight;
        protected TextBox txtItemContent;
        protected CheckBox cbIsAct;
        protected Button btnSave;
        private string id = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            base.IsLogin();
            int n;
            id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
            if (!IsPostBack && id != "")
            {
                DataTable dt = DatabaseProvider.GetInstance().GetExpressTemplateById(id);
                if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "Order_Order_Printer_Manage.aspx"); return; }
                DataRow dr = dt.Rows[0];
                txtName.Text = dr["Name"].ToString();
                txtWidth.Text = dr["BackGroundWidth"].ToString();
                txtHeight.Text = dr["BackGroundHeight"].ToString();
                txtItemContent.Text = dr["ItemContent"].ToString();
                cbIsAct.Checked = dr["IsAct"].ToString() == "1";
                // The background value survives postbacks only through ViewState, so the save
                // handler can write it back unchanged.
                ViewState["BackGround"] = dr["BackGround"].ToString();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            int width, height;
            if (txtName.Text.Trim() == "" || txtItemContent.Text.Trim() == "")
            {
                utils.JsAlert("请输入名称和模板内容！");
                return;
            }
            // Width and height must be whole numbers: "300" passes, but "300px" or "29.7" shows
            // the alert and nothing is saved.
            if (!int.TryParse(txtWidth.Text.Trim(), out width) || !int.TryParse(txtHeight.Text.Trim(), out height))
            {
                utils.JsAlert("宽和高请输入数字！");
                return;
            }
            ExpressTemplate et = new ExpressTemplate();
            et.Name = txtName.Text.Trim();
            // In add mode nothing was stored, so the cast gives null and the background is saved
            // as an empty string.
            et.BackGround = ViewState["BackGround"] as string ?? "";   // 背景图不在本页修改
            et.BackGroundWidth = width;
            et.BackGroundHeight = height;
            et.ItemContent = txtItemContent.Text.Trim();
            // The checkbox maps to 1/0, matching the "1" test used when loading.
            et.IsAct = cbIsAct.Checked ? 1 : 0;
            if (id == "")
            {
                DatabaseProvider.GetInstance().InsertExpressTemplate(et);
                RecordAdminLogForAdd();
                utils.ShowSuccess(Resources.Resource.GoOnADD, "Order_Order_Printer_Operate.aspx", Resources.Resource.ReturnList, "Order_Order_Printer_Manage.aspx");
            }
            else
            {
                DatabaseProvider.GetInstance().UpdateExpressTemplate(id, et);
                RecordAdminLog("Edit", "ID={" + id + "}");
                utils.ShowSuccess(Resources.Resource.GoOnEdit, "Order_Order_Printer_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "Order_Order_Printer_Manage.aspx");
            }
        }
    }
}
