/*
 * Backs an admin page for department records: a grid lists departments, a search narrows the list
 * by short name and deletion status, and one panel serves both adding and editing. The hidden
 * CheckedIDS field carries the selected ID or IDs into edit, both deletes and the edit submit. The
 * add and edit submits first check name and short name for duplicates through
 * IsExistNameOrShortName. They then build the entity with GetDepartment, write it, hide the panel,
 * rebind the grid and record an admin log entry. Only one of btnAddSubmit and btnEditSubmit is
 * visible at a time, and that button decides which write the shared panel performs.
 */
using BrineRio.Entity;
using System;
using System.Data;
namespace BrineRio.Admin
{
    public partial class Tool_Department_Manage : BrineRio.Web.UI.AdminPage
    {
        #region
        /// <summary>
        /// 页面启动初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Only the first request loads the full list. On postbacks only the handlers below
            // rebind the grid, and each write rebinds the full list, which drops any search
            // filter.
            if (!Page.IsPostBack)
            {
                BindData();
            }

        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // Lists every department with no filter. It is called on first load and after each
            // add, edit or delete.
            DataView dt = BrineRio.Data.DatabaseProvider.GetInstance().GetDepartmentAll().DefaultView; ;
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
            // Hides the add/edit panel before searching. The drop-down conversion runs before the
            // try, so only a failing query or bind shows the search-failure alert.
            PanelShow.Visible = false;
            string shortName = txtShortName.Text.Trim();
            int isDel = Convert.ToInt32(ddlIsDel.SelectedValue);
            try
            {
                GridViewShow.DataSource = BrineRio.Data.DatabaseProvider.GetInstance().GetDepartmentSearch(shortName, isDel).DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                BrineRio.Common.utils.JsAlert(Resources.Resource.MsgErrSearchFail);
            }
        }
        /// <summary>
        /// Maps the deletion flag for display. Exactly "0" gives the not-deleted text, and every
        /// other value, including null or empty, gives the deleted text.
        /// </summary>
        public string FormartStatus(string status)
        {
            string state = string.Empty;
            if (status == "0")
            {
                state = Resources.Resource.IsDelNo.ToString();
                return state;
            }
            else
            {
                state = Resources.Resource.IsDelYes.ToString();
                return state;
            }
        }
        /// <summary>
        /// 显示添加窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Clears both inputs so an earlier edit does not prefill the add form, then shows only
            // the add submit button.
            txtName.Text = string.Empty;
            txtShortNameAdd.Text = string.Empty;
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
            PanelShow.Visible = true;
            btnAddSubmit.Visible = false;
            btnEditSubmit.Visible = true;
            // Loads the selected department by the CheckedIDS value and fills the shared inputs
            // from its first row. btnEditSubmit later reads the same CheckedIDS value as the ID to
            // update.
            DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetDepartmentById(CheckedIDS.Value);
            txtName.Text = dt.Rows[0]["Name"].ToString();
            txtShortNameAdd.Text = dt.Rows[0]["ShortName"].ToString();
        }
        /// <summary>
        /// 删除部门 虚拟删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelStatus_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = false;
            string strIDs = CheckedIDS.Value;
            // Soft delete: hands the ID string from CheckedIDS to DeleteDepartmentStatus, then
            // rebinds the grid and logs the change under "Del".
            BrineRio.Data.DatabaseProvider.GetInstance().DeleteDepartmentStatus(strIDs);
            BindData();
            RecordAdminLog("Del", "ID={" + strIDs + "}");
        }
        /// <summary>
        /// 部门删除 真删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = false;
            string strIDs = CheckedIDS.Value;
            // Hard delete through DeleteDepartment, rebound and logged under "Disp".
            BrineRio.Data.DatabaseProvider.GetInstance().DeleteDepartment(strIDs);
            BindData();
            RecordAdminLog("Disp", "ID={" + strIDs + "}");
        }
        /// <summary>
        /// 添加部门
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            // An empty bid makes the duplicate check compare against every row, since no record is
            // being edited.
            string tip = IsExistNameOrShortName(txtName.Text.Trim(), txtShortNameAdd.Text.Trim(), string.Empty);
            if (!string.IsNullOrEmpty(tip))
            {
                BrineRio.Common.utils.JsAlert(tip);
                return;
            }
            BrineRio.Data.DatabaseProvider.GetInstance().InsertDepartment(GetDepartment());
            PanelShow.Visible = false;
            BindData();
            RecordAdminLogForAdd();
        }
        /// <summary>
        /// 部门修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            string id =CheckedIDS.Value;
            // Passing the edited ID lets the record keep its own name and short name without being
            // reported as a duplicate of itself.
            string tip = IsExistNameOrShortName(txtName.Text.Trim(), txtShortNameAdd.Text.Trim(), id);
            if (!string.IsNullOrEmpty(tip))
            {
                BrineRio.Common.utils.JsAlert(tip);
                return;
            }
            BrineRio.Data.DatabaseProvider.GetInstance().UpdateDepartment(id, GetDepartment());
            PanelShow.Visible = false;
            BindData();
            RecordAdminLog("Disp", "ID={" + id + "}");
        }
        /// <summary>
        /// 获得实体
        /// </summary>
        /// <returns></returns>
        private Department GetDepartment()
        {
            // Builds the entity from the trimmed inputs for both insert and update. Each time it
            // stamps the current time, IsDel 0 and the logged-in LoginID as creator.
            Department source = new Department();
            source.Name = txtName.Text.Trim();
            source.ShortName = txtShortNameAdd.Text.Trim();
            source.CreateDate = Convert.ToDateTime(System.DateTime.Now);
            source.IsDel = 0;
            source.Creator = LoginID;
            return source;
        }
        /// <summary>
        /// 判断是否存在部门名和代号
        /// </summary>
        /// <returns></returns>
        private string IsExistNameOrShortName(string Name, string ShortName,string bid)
        {
            // Reads all ID, Name and ShortName rows and scans them twice, once per field, stopping
            // each pass at the first match. Matches are exact, case-sensitive comparisons of the
            // stored value against the trimmed input, and in edit mode a row whose ID text equals
            // bid is skipped. Example: with rows (1, Sales, S) and (2, Ops, O), bid "1", Name
            // Sales and ShortName O, row 1's name is skipped as its own. Row 2's short name O then
            // matches, so only the short-name message is returned.
            bool flag = false;//部门名是否已存在
            bool flag2 = false;//部门代号是否已存在
            string sql = "select ID,Name,ShortName from Web_Department";
            // A null table leaves both flags false, so the method returns an empty string and the
            // caller goes on with the write.
            DataTable dt = BrineRio.Data.DbHelper.ExecuteDataTable(sql);
            if (dt != null)
            {
                foreach (DataRow dataRow in dt.Rows)
                {
                    if (string.IsNullOrEmpty(bid))//判断是新增还是编辑的情况, 如果是新增
                    {
                        if (Convert.ToString(dataRow["Name"]) == Name)//判断部门名称与数据库中是否有重复
                        {
                            flag = true;
                            break;
                        }
                    }
                    else//如果是编辑
                    {
                        if (Convert.ToString(dataRow["Name"]) == Name&&Convert.ToString(dataRow["ID"])!=bid)//判断部门名称与数据库中是否有重复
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
                        if (Convert.ToString(dataRow["ShortName"]) == ShortName)//判断部门代号与数据库中是否有重复
                        {
                            flag2 = true;
                            break;
                        }
                    }
                    else
                    {
                        if (Convert.ToString(dataRow["ShortName"]) == ShortName&&Convert.ToString(dataRow["ID"])!=bid)//判断部门代号与数据库中是否有重复
                        {
                            flag2 = true;
                            break;
                        }
                    }
                }
            }
            // Both messages can be joined into one string; an empty result means no duplicate was
            // found.
            string tip = string.Empty;
            if (flag)
            {
                tip += "  部门全称:" + Name + " 已存在！";
            }
            if (flag2)
            {
                tip += "  部门简称:" + ShortName + " 已存在！";
            }
            return tip;
        }
        #endregion
    }
}
