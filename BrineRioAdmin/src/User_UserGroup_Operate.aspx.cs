/*
 * Drives the admin form that adds or edits one member level (user group) with its name, discount,
 * icons, minimum spend and two flags. On first load, BindData reads an "id" query value. If that
 * value is an integer with a matching row, it fills the form for editing. Otherwise it proposes
 * the next free ID for adding. Two hidden fields carry the result across postbacks: IsEdit holds
 * the mode and CheckedIDS holds the edited ID. On submit, the page validates the form, checks for
 * duplicates only when adding, builds a UserGroup through GetSource, and then inserts or updates
 * it and writes an admin log entry.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Entity;
using BrineRio.Common;
using Resources;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class User_UserGroup_Operate : AdminPage
    {
        /// <summary>
        /// Holds the raw "id" query value for BindData; a new page instance starts it empty on
        /// every request, so postbacks read the ID from CheckedIDS instead.
        /// </summary>
        string strRequestID = "";

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding runs only on the first GET, so a postback keeps the values the user typed,
            // along with the IsEdit and CheckedIDS state.
            if (!IsPostBack)
                BindData();
        }
        //绑定数据
        #region BindData()
        private void BindData()
        {
            bool isAdd = true;
            try
            {
                IsEdit.Value = "";
                // When "id" is absent, calling ToString on null throws, and the catch below turns
                // the page into add mode.
                strRequestID = base.Request.QueryString["id"].ToString();
                if (utils.IsInt32(strRequestID)) //编辑
                {
                    // If no row matches, reading Rows[0] throws before anything is filled, which
                    // also falls through to add mode.
                    DataTable dt = DatabaseProvider.GetInstance().GetUserGroupById(strRequestID);
                    txtID.Value = dt.Rows[0]["ID"].ToString();
                    txtName.Text = dt.Rows[0]["Name"].ToString();
                    txtDiscount.Value = dt.Rows[0]["Discount"].ToString();
                   
                   // A MinScore of -1 means no minimum spend; only a value of 0 or more shows the
                   // amount box and selects RadioButton1.
                   if (Convert.ToInt32(dt.Rows[0]["MinScore"].ToString()) >= 0)
                   {
                       txtMinMoney.Visible =true;
                       txtMinMoney.Text = dt.Rows[0]["MinScore"].ToString();
                       RadioButton1.Checked = true;
                       RadioButton2.Checked = false;
                       
                   }
                   txtICO.Value = dt.Rows[0]["Ico"].ToString();
                   txtSrc.Value = dt.Rows[0]["Src"].ToString();
                   rblIsDefault.Text = dt.Rows[0]["IsDefault"].ToString();
                   rblIsShowPrice.Text = dt.Rows[0]["IsShowPrice"].ToString();              
                   // IsEdit is set as the last step, so any exception above leaves it empty and
                   // the page in add mode.
                   IsEdit.Value = "1"; //当前操作为编辑
                }
            }
            catch (Exception ex)
            {
                strRequestID = "";
            }

            isAdd = (IsEdit.Value.Length == 0); //判断当前操作,真值为“添加”或"假值为编辑" 

            if (isAdd)
            {
                // Proposes the next ID from the table's current maximum; for example, a maximum of
                // 7 pre-fills 8.
                int maxID = DbHelper.GetMaxID("id", "Web_UserGroup");             
                maxID++;
                txtID.Value = maxID.ToString();
            }

            txtID.Enabled = isAdd; //如果不是添加则ID不能编辑
            lblAdd.Visible = isAdd;
            lblEdit.Visible = !isAdd;

            // In edit mode this holds the queried ID, which the update later targets; after a
            // failure it is empty.
            CheckedIDS.Value = strRequestID;
        }
        #endregion


        /// <summary>
        /// 取消添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            base.Response.Redirect("User_UserGroup_Manage.aspx");
        }

        /// <summary>
        /// 取消添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            base.Response.Redirect(Request.UrlReferrer.AbsoluteUri);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            if (!ValidateSubmit())//如果没有通过验证
                return;//返回

            //检查数据的有效性
            if ((Convert.ToInt32(txtDiscount.Value.ToString()) < 0) || (Convert.ToInt32(txtDiscount.Value.ToString()) > 100))
            {
                utils.JsAlert("注意！等级折扣应在1到100之间");
                return;
            }
            //如果是添加条目，检查ID是否重复
            if (IsEdit.Value.Length == 0)
            {
                string id = this.txtID.Value;

                DataTable dt = Data.DatabaseProvider.GetInstance().GetUserGroupById(id);
                if (dt.Rows.Count > 0)   //ID号已存在，提示重新输入
                {
                    utils.JsAlert("ID号已存在！");
                    return;
                }
                else
                {
                    //如果消费额相同返回
                    if (Data.DatabaseProvider.GetInstance().CheckNameExits("Web_UserGroup", "MinScore", txtMinMoney.Text)==true && txtMinMoney.Visible==true)
                    {
                        utils.JsAlert("消费金额不能重复！");
                        return;
                    }
                    //如果名称相同则提示
                    if (Data.DatabaseProvider.GetInstance().CheckNameExits("Web_UserGroup", "[Name]", txtName.Text))
                    {
                        utils.JsAlert("会员等级名称已存在！");
                        return;
                    }

                   
                    //添加
                    Data.DatabaseProvider.GetInstance().InsertUserGroup(GetSource());
                    RecordAdminLogForAdd();

                    utils.ShowSuccess(new String[] { Resource.GoOnADD, "User_UserGroup_Operate.aspx", Resource.ReturnList, "User_UserGroup_Manage.aspx" });
                }
            }
            else
            {
                // Edits target the ID captured at load time in CheckedIDS, because txtID is
                // disabled in edit mode.
                string id = this.CheckedIDS.Value; //日常编辑获取ID
                //修改
                Data.DatabaseProvider.GetInstance().UpdateUserGroup(GetSource(), id);
                RecordAdminLog("Edit", "ID={" + id + "}");

                // Offers a link back to this page for the same ID, so the user can continue
                // editing it.
                utils.ShowSuccess(new String[] { Resource.GoOnEdit, "User_UserGroup_Operate.aspx?id={0}".Replace("{0}", id), Resource.ReturnList, "User_UserGroup_Manage.aspx" });
            }
        }
        /// <summary>
        /// 获取数据源
        /// </summary>
        /// <returns></returns>
        private UserGroup GetSource()
        {
            UserGroup UserGroup = new BrineRio.Entity.UserGroup();
            UserGroup.ID = Convert.ToInt32(txtID.Value);
            UserGroup.Name = txtName.Text.Trim();
            UserGroup.Ico = txtICO.Value.Trim();
            UserGroup.Discount = Convert.ToInt32(txtDiscount.Value);
            UserGroup.Src = txtSrc.Value.Trim();
            // A hidden amount box stores the -1 sentinel that BindData reads back as "no minimum
            // spend".
            if (txtMinMoney.Visible == false)
            {
                UserGroup.MinScore = -1;
            }
            else
            {
                UserGroup.MinScore = Convert.ToInt32(txtMinMoney.Text);

            }
            UserGroup.IsDefault = Convert.ToInt32(rblIsDefault.SelectedValue);
            UserGroup.IsShowPrice= Convert.ToInt32(rblIsShowPrice.SelectedValue);
            return UserGroup;
        }

        /// <summary>
        /// 验证页面提交，返回Bool值
        /// </summary>
        /// <returns></returns>
        private bool ValidateSubmit()
        {
            bool IsValid = true;

            CustomValidator ctl = null;
            // Only direct children of PanelShow whose exact type is CustomValidator are checked,
            // so nested or derived validators are skipped.
            foreach (System.Web.UI.Control ctl1 in PanelShow.Controls)
            {
                if (ctl1.GetType().FullName == "System.Web.UI.WebControls.CustomValidator")
                {
                    ctl = (CustomValidator)ctl1;
                    ctl.Validate();
                    // Uses &= instead of returning early, so every validator runs and shows its
                    // own message even after one fails.
                    IsValid &= ctl.IsValid;
                }
            }

            return IsValid;
        }

        protected void TextBoxValidate(object source, ServerValidateEventArgs args)
        {
            // Rejects values that are empty or contain only whitespace.
            args.IsValid = args.Value.Trim().Length > 0;
        }

        protected void NumberBoxValidate(object source, ServerValidateEventArgs args)
        {
            args.IsValid = true;
            // Passes only text that utils.IsInt32 accepts.
            if (!utils.IsInt32(args.Value))
            {
                args.IsValid = false;
            }
        }

        protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Showing the box makes GetSource save the typed amount as MinScore.
            txtMinMoney.Visible = true;
        }

        protected void RadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // Hiding the box makes GetSource save -1, and the duplicate-amount check is skipped.
            txtMinMoney.Visible = false;
        }

    }
}
