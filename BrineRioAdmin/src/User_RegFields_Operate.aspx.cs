/*
 * Add/edit page for one registration field. On first load with a numeric id it copies the stored
 * row into the form and keeps the id in the IsEdit hidden field. On submit it builds a
 * UserRegFields entity from the form, then either inserts it or updates the row whose id IsEdit
 * holds, logs the action and returns to User_RegFields_Manage.aspx. IsEdit is the only state
 * carried from load to save, so an empty value always means insert.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using BrineRio.Common;
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Web.UI;

    /// <summary>
    /// 注册字段的添加和编辑（从 User_RegFields_Manage.aspx 进入，id 为空时添加）
    /// </summary>
    public partial class User_RegFields_Operate : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && utils.IsInt32(Request.QueryString["id"]))
            {
                DataTable dt = DatabaseProvider.GetInstance().GetUserRegFieldById(Request.QueryString["id"]);
                // An id with no matching row leaves IsEdit empty, so the form opens blank and
                // saving inserts a new field.
                if (dt.Rows.Count > 0)
                {
                    IsEdit.Value = Request.QueryString["id"];
                    txtFieldName.Text = dt.Rows[0]["FieldName"].ToString();
                    txtDescription.Text = dt.Rows[0]["Description"].ToString();
                    // Each stored value has to match an item value of its drop-down list.
                    ddlIsNeed.SelectedValue = dt.Rows[0]["IsNeed"].ToString();
                    ddlInputType.SelectedValue = dt.Rows[0]["InputType"].ToString();
                    txtInputValue.Text = dt.Rows[0]["InputValue"].ToString();
                    ddlIsShow.SelectedValue = dt.Rows[0]["IsShow"].ToString();
                    txtOrderID.Value = dt.Rows[0]["OrderID"].ToString();
                }
            }
        }

        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            if (txtFieldName.Text.Trim().Length == 0)
            {
                utils.JsAlert("请输入字段名称！");
                return;
            }
            UserRegFields info = new UserRegFields();
            info.FieldName = txtFieldName.Text.Trim();
            info.Description = txtDescription.Text.Trim();
            info.IsNeed = Convert.ToInt32(ddlIsNeed.SelectedValue);
            info.InputType = Convert.ToInt32(ddlInputType.SelectedValue);
            info.InputValue = txtInputValue.Text.Trim();
            info.IsShow = Convert.ToInt32(ddlIsShow.SelectedValue);
            // A blank or non-integer order number is saved as 0, e.g. "abc" or "1.5" both give 0.
            info.OrderID = utils.IsInt32(txtOrderID.Value) ? Convert.ToInt32(txtOrderID.Value) : 0;

            if (IsEdit.Value.Length == 0)
            {
                DatabaseProvider.GetInstance().InsertNewUserRegFields(info);
                RecordAdminLogForAdd();
            }
            else
            {
                DatabaseProvider.GetInstance().UpdateNewUserRegFields(IsEdit.Value, info);
                RecordAdminLog("Edit", "ID={" + IsEdit.Value + "}");
            }
            Response.Redirect("User_RegFields_Manage.aspx");
        }
    }
}
