/*
 * Backs an admin page for role records, with a grid, a search by name and deletion status, and one
 * panel shared by add and edit. Duplicates are checked in layers. The two CustomValidator handlers
 * run through ValidateSubmit before either submit, add then also asks CheckRoleByName, and edit
 * also runs IsExistNameOrShortName over all rows. CheckedIDS carries the selected ID into edit,
 * both deletes, the edit submit and both validators. Each handler except the first-load bind and
 * add wraps its work in try/catch; some show an alert on failure and others ignore the error.
 */
using System;
using System.Data;
using System.Web.UI;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public partial class Tool_Role_Manage : BrineRio.Web.UI.AdminPage
    {
        #region
        /// <summary>
        /// 页面启动初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {


            // Binds the full list only on the first request; afterwards each write handler rebinds
            // it.
            if (!IsPostBack)
            {
                BindData();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {

            DataView dt = null;
            dt = BrineRio.Data.DatabaseProvider.GetInstance().GetRoleAll().DefaultView;


            GridViewShow.DataSource = dt;
            GridViewShow.DataBind();
        }
        /// <summary>
        /// 查找事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string searchName = "";
            int searchIsDel = 0;
            try
            {
                searchName = txtRoleName.Text.Trim();
                searchIsDel = Convert.ToInt32(ddlIsDel.SelectedValue);


                // Passes -1 in the first position together with the trimmed name and the status
                // from the drop-down. Any failure in reading, converting or querying shows the
                // search-failure alert.
                GridViewShow.DataSource = BrineRio.Data.DatabaseProvider.GetInstance().GetRoleSearch(-1, searchName, searchIsDel).DefaultView;
                GridViewShow.DataBind();


            }
            catch
            {
                BrineRio.Common.utils.JsAlert(Resources.Resource.MsgErrSearchFail);
            }
        }
        /// <summary>
        /// 格式化状态名称
        /// </summary>
        public string FormatDelState(string strFlag)
        {
            // Only "0" and "1" have display text; any other flag, including null, shows as empty.
            if (strFlag == "0") return Resources.Resource.IsDel_0;
            if (strFlag == "1") return Resources.Resource.IsDel_1;
            return "";
        }
        /// <summary>
        /// 显示添加窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Shows the shared panel in add mode, and the inputs keep whatever they held before.
            PanelShow.Visible = true;
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;
        }
        /// <summary>
        /// 显示编辑窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            DataTable dt = null;

            // The panel is shown before the lookup so that the catch below can hide it again if
            // CheckedIDS is not a number or no row comes back.
            PanelShow.Visible = true;
            btnAddSubmit.Visible = false;
            btnEditSubmit.Visible = true;

            try
            {

                // Looks up the selected role by its Int64 ID, with an empty name and -1 in the
                // status position, then fills both inputs from the first row.
                dt = BrineRio.Data.DatabaseProvider.GetInstance().GetRoleSearch(Convert.ToInt64(CheckedIDS.Value), "", -1);
                txtNameAdd.Text = dt.Rows[0]["Name"].ToString();
                txtShortAdd.Text = dt.Rows[0]["Short"].ToString();
            }
            catch
            {
                PanelShow.Visible = false;
                BrineRio.Common.utils.JsAlert("请选择一条有效的权限组记录！");
            }

        }
        /// <summary>
        /// 删除权限组 虚拟删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelStatus_Click(object sender, EventArgs e)
        {
            try
            {
                // Soft delete of the IDs in CheckedIDS, logged under "Del". An exception here is
                // caught and nothing is shown.
                string strIDs = CheckedIDS.Value;
                BrineRio.Data.DatabaseProvider.GetInstance().DeleteRoleStatus(strIDs);
                BindData();
                RecordAdminLog("Del", "ID={" + strIDs + "}");
            }
            catch { }

        }
        /// <summary>
        /// 权限组删除 真删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // Hard delete logged under "Disp". If DeleteRole throws, the rebind and log are
                // skipped and the delete-failure alert is shown instead.
                string strIDs = CheckedIDS.Value;
                BrineRio.Data.DatabaseProvider.GetInstance().DeleteRole(strIDs);
                BindData();
                RecordAdminLog("Disp", "ID={" + strIDs + "}");
            }
            catch
            {
                BrineRio.Common.utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
            }

        }
        /// <summary>
        /// 添加权限组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {

            // Runs all custom validators in the panel first. Any failing one stops the add and
            // leaves its message on the page.
            if (!ValidateSubmit())
                return;


            try
            {
                BrineRio.Entity.Role objRole = GetSource();
                // A false result from CheckRoleByName stops the insert with a duplicate alert. Any
                // exception in this block ends the handler without a message.
                if (!BrineRio.Data.DatabaseProvider.GetInstance().CheckRoleByName(objRole))
                {
                    BrineRio.Common.utils.JsAlert("权限组代号或者权限组名称重复~！");
                    return;
                }

                BrineRio.Data.DatabaseProvider.GetInstance().InsertRole(objRole);
                PanelShow.Visible = false;
                BindData();
                RecordAdminLogForAdd();
            }
            catch { }

        }
        /// <summary>
        /// 权限组修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            if (!ValidateSubmit())
            { return; }
            try
            {
                // The edited role's ID comes from CheckedIDS and is passed as bid, so the role's
                // own row is not counted as a duplicate.
                string strIDs = CheckedIDS.Value;

                BrineRio.Entity.Role objRole = GetSource();
                //修改时,权限组名称与权限组代号都可以单外修改,目的是:修改权限组名称时与原来的名称不能一样,如果一样就不用修改了,目的是权限组代号
                string tip = IsExistNameOrShortName(txtNameAdd.Text.Trim(), txtShortAdd.Text.Trim(),strIDs);
                if (!string.IsNullOrEmpty(tip))
                {
                    BrineRio.Common.utils.JsAlert(tip);
                    return;
                }
                // The update goes out only when the validators and the row scan both pass; an
                // exception anywhere shows the update-failure alert.
                BrineRio.Data.DatabaseProvider.GetInstance().UpdateRole(strIDs, objRole);
                BindData();
                PanelShow.Visible = false;
                RecordAdminLog("Edit", "ID={" + strIDs + "}");
            }
            catch
            {
                BrineRio.Common.utils.JsAlert(Resources.Resource.MsgErrUpdateFail);
            }

        }
        /// <summary>
        /// 获得实体类
        /// </summary>
        /// <returns></returns>
        private BrineRio.Entity.Role GetSource()
        {
            // Copies the inputs untrimmed, while IsExistNameOrShortName receives trimmed text
            // during edit. Leading or trailing spaces therefore reach the database but not that
            // check.
            BrineRio.Entity.Role source = new BrineRio.Entity.Role();
            source.Name = txtNameAdd.Text;
            source.Short = txtShortAdd.Text;
            source.Creator = LoginID;
            return source;
        }

        /// <summary>
        /// 提交前验证
        /// </summary>
        /// <returns></returns>
        private bool ValidateSubmit()
        {
            // Runs every CustomValidator that is a direct child of PanelShow. Nested validators,
            // or ones of a derived type, are not matched, because the test compares the exact full
            // type name. The &= operator still evaluates each one, so all messages are set even
            // after one fails. A panel with no validators returns true.
            bool ret = true;
            System.Web.UI.WebControls.CustomValidator cv = null;
            foreach (System.Web.UI.Control c in PanelShow.Controls)
            {
                if (c.GetType().FullName == "System.Web.UI.WebControls.CustomValidator")
                {
                    cv = (System.Web.UI.WebControls.CustomValidator)c;
                    cv.Validate();
                    ret &= cv.IsValid;
                }
            }
            return ret;
        }
        /// <summary>
        /// 验证权限组代号是否存在
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void cvShortAdd_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            BrineRio.Entity.Role objRole = new BrineRio.Entity.Role();
            System.Web.UI.WebControls.CustomValidator cvline = (System.Web.UI.WebControls.CustomValidator)source;

            args.IsValid = true;
            cvline.Text = "*";

            // An empty value fails with the must-input text and skips the database check.
            if (args.Value.Length == 0)
            {
                args.IsValid = false;
                cvline.Text = Resources.Resource.MustInput;
                return;
            }
            // Sends the selected ID, or -1 when CheckedIDS is not an Int32, along with the code
            // and an empty name. A nonzero result from CheckRoleRecord marks the code as taken.
            if (utils.IsInt32(CheckedIDS.Value))
            {
                objRole.ID = System.Convert.ToInt32(CheckedIDS.Value);
            }
            else
            {
                objRole.ID = -1;
            }
            objRole.Short = args.Value;
            objRole.Name = "";
            if (BrineRio.Data.DatabaseProvider.GetInstance().CheckRoleRecord(objRole) != 0)
            {
                args.IsValid = false;
                cvline.Text = Resources.Resource.RoleCodeIsExits;
            }
        }
        /// <summary>
        /// 验证权限组名称是否存在
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void cvNameAdd_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            BrineRio.Entity.Role objRole = new BrineRio.Entity.Role();
            System.Web.UI.WebControls.CustomValidator cvline = (System.Web.UI.WebControls.CustomValidator)source;

            args.IsValid = true;
            // Resets the marker to empty, whereas the code validator resets it to "*".
            cvline.Text = "";

            if (args.Value.Length == 0)
            {
                args.IsValid = false;
                cvline.Text = Resources.Resource.MustInput;
                return;
            }
            if (utils.IsInt32(CheckedIDS.Value))
            {
                objRole.ID = System.Convert.ToInt32(CheckedIDS.Value);
            }
            else
            {
                objRole.ID = -1;
            }
            // Mirrors the code check with the fields swapped: the name is sent and the code is
            // left empty.
            objRole.Short = "";
            objRole.Name = args.Value;
            if (BrineRio.Data.DatabaseProvider.GetInstance().CheckRoleRecord(objRole) != 0)
            {
                args.IsValid = false;
                cvline.Text = Resources.Resource.RoleNameIsExits;
            }
        }
        /// <summary>
        /// 判断是否存在权限组名和权限组代号
        /// </summary>
        /// <returns></returns>
        private string IsExistNameOrShortName(string Name, string ShortName, string bid)
        {
            // Uses the same two-pass scan as the department page, but over Web_Role and its Short
            // column. Matches are exact, the first hit stops each pass, and in edit mode the row
            // whose ID text equals bid is ignored. Example: with bid "3", Name Admin, ShortName A
            // and rows (3, Admin, A) and (4, Guest, A), the name pass skips row 3 and the code
            // pass hits row 4. Only the code message is returned.
            bool flag = false;//权限组名称是否已存在
            bool flag2 = false;//权限组代号是否已存在
            string sql = "select ID,Name,Short from Web_Role";
            // A null table yields an empty message, so the edit goes ahead.
            DataTable dt= BrineRio.Data.DbHelper.ExecuteDataTable(sql);
            if (dt != null)
            {
                foreach(DataRow dataRow in dt.Rows)
                {
                    if (string.IsNullOrEmpty(bid))//判断是新增还是编辑的情况, 如果是新增
                    {
                        if(Convert.ToString(dataRow["Name"])==Name)//判断权限组名称与数据库中是否有重复
                        {
                            flag = true;
                            break;
                        }
                    }
                    else//如果是编辑
                    {
                        if (Convert.ToString(dataRow["Name"]) == Name&&Convert.ToString(dataRow["ID"])!=bid)//判断权限组名称与数据库中是否有重复
                        {
                            flag = true;
                            break;
                        }
                    }
                }
            }
            if (dt != null)
            {
                foreach (DataRow dataRow in dt.Rows)
                {
                    if (string.IsNullOrEmpty(bid))//判断是新增还是编辑的情况, 如果是新增
                    {
                        if (Convert.ToString(dataRow["Short"]) == ShortName)//判断权限组代号与数据库中是否有重复
                        {
                            flag2 = true;
                            break;
                        }
                    }
                    else
                    {
                        if (Convert.ToString(dataRow["Short"]) == ShortName&&Convert.ToString(dataRow["ID"])!=bid)//判断权限组代号与数据库中是否有重复
                        {
                            flag2 = true;
                            break;
                        }
                    }
                }
            }
            // Returns an empty string when neither field repeats; otherwise it returns one message
            // or both joined.
            string tip = string.Empty;
            if (flag)
            {
                tip +=" 权限组名称 :" + Name + " 已存在！";
            }
            if (flag2)
            {
                tip += "  权限组代号:" + ShortName + " 已存在！";
            }
            return tip;
        }
        #endregion
    }
}
