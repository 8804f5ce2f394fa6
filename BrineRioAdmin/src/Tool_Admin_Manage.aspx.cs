/*
 * Code-behind for an admin-account management page: it lists accounts in a grid, filters them by
 * search fields, and lets the user add, edit, mark-delete or delete accounts through a shared edit
 * panel. The hidden field CheckedIDS carries the selected account ID or IDs into every edit and
 * delete handler. The add and edit handlers both build the record with GetSource and then rebind
 * the grid with BindData. IsExistNumber and IsExistName check a value for duplicates by scanning
 * every Web_Admin row in memory.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;
using BrineRio.Entity;

namespace BrineRio.Admin
{
    public partial class Tool_Admin_Manage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including postbacks, so the search name box gets focus unless
            // a later handler (add or edit) points ActiveControl at txtName instead.
            ActiveControl.ControlID = txtAdminName.ID;

            // The department lists are filled only on the first request and then kept across
            // postbacks by view state. Filling them again on each postback would add duplicate
            // items.
            if (!IsPostBack)
            {
                //读取数据
                InitDept();
                //绑定数据
                BindData();

            
            }
        }


        /// <summary>
        /// 绑定数据源
        /// </summary>
        private void BindData()
        {
            //取数据集
            DataView dv = DatabaseProvider.GetInstance().GetAdminAll().DefaultView;
            // Binds the unfiltered list of all admins, which is what the grid shows on first load
            // and after every add, edit or delete.
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        /// <summary>
        /// 读取部门列表
        /// </summary>
        private void InitDept()
        {
            DataView dv = DatabaseProvider.GetInstance().GetDepartmentAll().DefaultView;

            // Goes straight to the underlying table rows, so any sort or filter on the view is
            // ignored.
            foreach (DataRow dr in dv.Table.Rows)
            {

                // Each department gets two separate ListItem objects, one per dropdown. If both
                // lists held the same ListItem, selecting it in one list would also mark it
                // Selected in the other.
                ListItem itm = new ListItem();
                itm.Text = dr["Name"].ToString().Trim();
                itm.Value = dr["ID"].ToString().Trim();
                ddlDept.Items.Add(itm);

                itm = new ListItem();
                itm.Text = dr["Name"].ToString().Trim();
                itm.Value = dr["ID"].ToString().Trim();
                ddlDeptAdd.Items.Add(itm);
            }

        }

        /// <summary>
        /// 搜索按钮的Click事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Hides the edit panel so an unfinished add or edit form is dropped when a new search
            // runs.
            PanelShow.Visible = false;
            
            //接收搜索参数
            string strName = txtAdminName.Text.Trim();
            // These conversions sit outside the try block, so a dropdown value that is not numeric
            // throws instead of showing the search-failed alert.
            int intDeptID = Convert.ToInt32(ddlDept.SelectedValue);
            int intIsDel = Convert.ToInt32(ddlIsDel.SelectedValue);
            int intIsLock = Convert.ToInt32(ddlIsLock.SelectedValue);

            // The ID argument of -1 is the same slot btnEdit_Click fills with a real ID. Here it
            // is left at -1 so the other four values drive the search.
            try
            {
                //使用搜索方法取数据
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetAdminSearch(-1, strName, intDeptID, intIsDel, intIsLock).DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                //提示用户操作失败
                utils.JsAlert(Resources.Resource.MsgErrSearchFail);
            }
        }

        /// <summary>
        /// 把性别的Flag值，转换为文字内容
        /// </summary>
        /// <param name="strFlag">Flag值</param>
        /// <returns>文字内容</returns>
        public string FormatSex(string strFlag)
        {
            // Any value other than "1" or "2", including null or an empty string, falls through to
            // Sex_0.
            if (strFlag == "1")
                return Resources.Resource.Sex_1;
            else if (strFlag == "2")
                return Resources.Resource.Sex_2;
            else
                return Resources.Resource.Sex_0;
        }

        /// <summary>
        /// 把锁定状态的Flag值，转换为文字内容
        /// </summary>
        /// <param name="strFlag">Flag值</param>
        /// <returns>文字内容</returns>
        public string FormatLockState(string strFlag)
        {
            // Unlike FormatSex, an unknown value here gives an empty string rather than a default
            // label.
            if (strFlag == "0")
                return Resources.Resource.IsLock_0;
            else if (strFlag == "1")
                return Resources.Resource.IsLock_1;
            else
                return "";
        }

        /// <summary>
        /// 把删除状态的Flag值，转换为文字内容
        /// </summary>
        /// <param name="strFlag">Flag值</param>
        /// <returns>文字内容</returns>
        public string FormatDelState(string strFlag)
        {
            if (strFlag == "0")
                return Resources.Resource.IsDel_0;
            else if (strFlag == "1")
                return Resources.Resource.IsDel_1;
            else
                return "";
        }


        #region 操作按钮




        /// <summary>
        /// 添加按钮事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Turns the shared panel into add mode: only the add submit button shows and the
            // last-login labels are hidden. The input boxes are not cleared, so any values left
            // from an earlier edit stay in them.
            PanelShow.Visible = true;
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;
            lblLoginDate.Visible = false;
            lblLoginDateAdd.Visible = false;
            ActiveControl.ControlID = txtName.ID;

        }

        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = true;
            btnAddSubmit.Visible = false;
            btnEditSubmit.Visible = true;
            lblLoginDate.Visible = true;
            lblLoginDateAdd.Visible = true;
            ActiveControl.ControlID = txtName.ID;
            try
            {

                // Convert.ToInt64 needs a single ID. When several IDs are checked, for example
                // "3,5", it throws, and the catch below shows the NoData alert. A search that
                // returns no rows fails at Rows[0] and ends in the same alert.
                DataTable dt = DatabaseProvider.GetInstance().GetAdminSearch(Convert.ToInt64(CheckedIDS.Value), "", -1, -1, -1);

                txtName.Text = dt.Rows[0]["Name"].ToString();
                // Both password boxes are blanked, so GetSource sets Pass to "" unless the user
                // types the password twice.
                txtPass01.Text = "";
                txtPass02.Text = "";
                txtTrueName.Text = dt.Rows[0]["TrueName"].ToString();
                // Setting SelectedValue to a value that is not in the list throws, which also ends
                // in the NoData alert.
                ddlSex.SelectedValue = dt.Rows[0]["Sex"].ToString().Trim();
                ddlDeptAdd.SelectedValue = dt.Rows[0]["DeptId"].ToString().Trim();
                txtAge.Value = dt.Rows[0]["Age"].ToString();
                txtNo.Text = dt.Rows[0]["No"].ToString();
                txtEmail.Text = dt.Rows[0]["Email"].ToString();
                txtTel.Text = dt.Rows[0]["Tel"].ToString();
                ddlIsLockAdd.SelectedValue = dt.Rows[0]["IsLock"].ToString().Trim();

                lblLoginDateAdd.Text = dt.Rows[0]["LoginDate"].ToString().Trim();


            }
            catch
            {

                //提示用户操作失败
                utils.JsAlert(Resources.Resource.NoData);
            }



        }

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        protected void btnDelStatus_Click(object sender, EventArgs e)
        {
            try
            {
                PanelShow.Visible = false;

                string ids = CheckedIDS.Value;
                // The log entry is written before DeleteAdminStatus runs, so it is recorded even
                // if that call then throws.
                RecordAdminLog("Del", "ID={" + ids + "}");

                DatabaseProvider.GetInstance().DeleteAdminStatus(ids);

                BindData();

            }
            catch
            {
                //提示用户操作失败
                utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
            }

        }

        protected void btnDel_Click(object sender, EventArgs e)
        {            
            try
            {
                PanelShow.Visible = false;

                string ids = CheckedIDS.Value;

                // Refuses the whole batch if any checked ID, after trimming, matches ID. For
                // example, with ID "12" and "5, 12" checked, nothing is deleted.
                foreach (string strVal in ids.Split(','))
                {
                    if (strVal.Trim() == ID)
                    {
                        utils.JsAlert(Resources.Resource.CanntDeleteCurrentUser);
                        return;
                    }
                }


                int intCnt = DatabaseProvider.GetInstance().DeleteAdmin(ids);


                BindData();

                // Unlike btnDelStatus_Click, logging happens only after the delete and only when
                // it reports a nonzero count.
                if (intCnt != 0)
                {
                    RecordAdminLog("Disp", "ID={" + ids + "}");
                }
            }
            catch
            {
                //提示用户操作失败
                utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
            }
        }


        #endregion 操作按钮


        /// <summary>
        /// 添加按钮的Click事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            BrineRio.Entity.Admin addEntity = null;
            try
            {
                // Passing string.Empty as the excluded ID makes IsExistNumber treat any row with
                // the same number as a clash, which is the rule for new records.
                string ExistNumber = IsExistNumber(txtNo.Text.Trim(), string.Empty);
                if (!string.IsNullOrEmpty(ExistNumber))
                {
                    utils.JsAlert(ExistNumber);
                    return;
                }

                // GetSource is called inside the try block, so a non-numeric age lands in the
                // insert-failed alert. The name and email checks below use the trimmed values it
                // builds.
                addEntity = GetSource();

                if (DatabaseProvider.GetInstance().CheckNameExits("Web_Admin", "Name", addEntity.Name))
                {
                    utils.JsAlert(Resources.Resource.UserIsExist);
                    return;
                }

                if (DatabaseProvider.GetInstance().CheckNameExits("Web_Admin", "Email", addEntity.Email))
                {
                    utils.JsAlert(Resources.Resource.EmailIsExist);
                    return;
                }


                DatabaseProvider.GetInstance().InsertAdmin(addEntity);
                // The panel is hidden and the grid rebound only after InsertAdmin returns. If the
                // insert throws, the form stays open and keeps its values.
                PanelShow.Visible = false;
                BindData();

                RecordAdminLogForAdd();

            }
            catch
            {

                //提示用户操作失败
                utils.JsAlert(Resources.Resource.MsgErrInsertFail);
            }
        }

        /// <summary>
        /// 编辑按钮的Click事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            string ids = CheckedIDS.Value;
            // Passing the edited record's ID excludes that record from the duplicate checks, so
            // keeping its own number or name unchanged does not count as a clash.
            string ExistNumber = IsExistNumber(txtNo.Text.Trim(), ids);
            if (!string.IsNullOrEmpty(ExistNumber))
            {
                utils.JsAlert(ExistNumber);
                return;
            }

            string ExistName = IsExistName(txtName.Text.Trim(),ids);
            if (!string.IsNullOrEmpty(ExistName))
            {
                utils.JsAlert(ExistName);
                return;
            }
            // This handler has no try block, so an exception from GetSource or UpdateAdmin is not
            // turned into an alert.
            DatabaseProvider.GetInstance().UpdateAdmin(ids, GetSource());
            PanelShow.Visible = false;
            BindData();

            RecordAdminLog("Edit", "ID={" + ids + "}");
        }

        private string IsExistNumber(string Number, string bid)
        {
            bool flag = false;
            // Loads every row and compares in memory, so the cost grows with the size of the
            // table.
            string strSqlString = "select ID,Number from Web_Admin";
            DataTable dt = BrineRio.Data.DbHelper.ExecuteDataTable(strSqlString);            
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // With no bid, any row with an equal Number sets the flag. With a bid, a row
                    // is skipped when its ID string equals bid exactly. For example, with bid "7",
                    // a row with ID 7 and the same number is ignored, while a row with ID 9 sets
                    // the flag.
                    if (string.IsNullOrEmpty(bid))
                    {
                        if (Convert.ToString(dr["Number"]) == Number)
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        if (Convert.ToString(dr["Number"]) == Number && Convert.ToString(dr["ID"]) != bid)
                        {
                            flag = true;
                        }  
                    }                                      
                }
            }
            string strNameRequired = string.Empty;
            // Returns an empty string when no clash is found. Callers treat any non-empty result
            // as the alert text.
            if (flag)
            {
                strNameRequired += "  工号:" + Number + " 已存在！";
            }
            return strNameRequired;
        }

        private string IsExistName(string Name, string bid)
        {
            bool flag = false;
            string strSqlString = "select ID,Name from Web_Admin";
            DataTable dt = BrineRio.Data.DbHelper.ExecuteDataTable(strSqlString);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Uses the same exclusion rule as IsExistNumber, but compares the Name column
                    // with exact, case-sensitive string equality.
                    if (string.IsNullOrEmpty(bid))
                    {
                        if (Convert.ToString(dr["Name"]) == Name)
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        if (Convert.ToString(dr["Name"]) == Name && Convert.ToString(dr["ID"]) != bid)
                        {
                            flag = true;
                        }
                    }
                }
            }
            string strNameRequired = string.Empty;
            if (flag)
            {
                strNameRequired += "  工号:" + Name + " 已存在！";
            }
            return strNameRequired;
        }

        private BrineRio.Entity.Admin GetSource()
        {
            BrineRio.Entity.Admin entity = new BrineRio.Entity.Admin();
            entity.Name = txtName.Text.Trim();

            // A password hash is produced only when both boxes are filled and match. The first box
            // is trimmed before MD5. A blank or mismatched pair yields Pass = "".
            if (txtPass01.Text != "" && txtPass02.Text != "")
            {
                if (txtPass01.Text == txtPass02.Text)
                {
                    entity.Pass = utils.MD5(txtPass01.Text.Trim());
                }
                else
                {
                    entity.Pass = "";
                }
            }
            else
            {
                entity.Pass = "";
            }
            entity.TrueName = txtTrueName.Text.Trim();
            entity.Sex = Convert.ToInt32(ddlSex.SelectedValue);
            entity.DeptID = Convert.ToInt32(ddlDeptAdd.SelectedValue);
            // Throws FormatException when the age is empty or not numeric. Callers rely on their
            // own handling for this.
            entity.Age = Convert.ToInt32(txtAge.Value);
            entity.Number = txtNo.Text.Trim();
            entity.Email = txtEmail.Text.Trim();
            entity.Tel =txtTel.Text.Trim();
            entity.IsLock = Convert.ToInt32(ddlIsLockAdd.SelectedValue);
            // The creator is always set to the current login, on both insert and update.
            entity.Creator = LoginID;
            return entity;
        }
    }
}
