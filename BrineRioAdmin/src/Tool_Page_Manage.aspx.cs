/*
 * Manages page records: it lists and filters them and adds, edits and deletes them. Records sit in
 * up to three menu levels (FirstID, SecondID, ThirdID), and in both the search area and the
 * add/edit panel a first-level choice refills the matching second-level list. PanelShow is shared
 * by add and edit; whichever submit button is visible sets the mode, and the CheckedIDS hidden
 * field carries the grid selection to edit and delete. A save runs the panel's custom validators,
 * then checks name and OrderID uniqueness, and only then builds the entity with GetSource. After
 * each change the dropdowns and grid are rebuilt so new or removed first-level entries appear at
 * once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Web.UI;
using BrineRio.Entity;
using BrineRio.Control;

namespace BrineRio.Admin
{
    /// <summary>
    /// 模块管理界面
    /// </summary>
    public class Tool_Page_Manage : AdminPage
    {
        protected ManageHeader PageHead;
        protected Label lblFirstID;
        protected DropDownList ddlFirstID;
        protected Label lblSecondID;
        protected DropDownList ddlSecondID;
        protected Label lblIsDel;
        protected DropDownList ddlIsDel;
        protected Label lblName;
        protected TextBox txtName;
        protected Label lblFilePath;
        protected TextBox txtFilePath;
        protected Label Label1;
        protected Button btnSearch;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDelStatus;
        protected LinkButton btnDel;
        protected BrineRioGridView GridViewShow;
        protected Label lblFirstIDAdd;
        protected DropDownList ddlFirstIDAdd;
        protected Label lblSecondIDAdd;
        protected DropDownList ddlSecondIDAdd;
        protected TextBox txtThirdID;
        /// <summary>
        /// Hidden while the add panel's first-level choice is 0, i.e. the record is itself a
        /// top-level entry.
        /// </summary>
        protected HtmlTableRow trSecondID;
        protected Label lblCategoryCode;
        protected DropDownList ddlCategoryCode;
        protected Label lblIcoAdd;
        protected TextBox txtIcoAdd;
        protected Label lblNameAdd;
        protected TextBox txtNameAdd;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator7;
        protected Label lblDescriptionAdd;
        protected TextBox txtDescriptionAdd;
        protected Label lblFilePathAdd;
        protected TextBox txtFilePathAdd;
        protected NumberBox txtOrderIDAdd;
        protected Button btnAddSubmit;
        protected Button btnEditSubmit;
        protected HtmlInputReset iptReset;
        protected Panel PanelShow;
        protected UserControl PageBottom;
        /// <summary>
        /// Holds the selection from the grid; edit converts it to a single Int64, while both delete
        /// handlers pass the raw string through.
        /// </summary>
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists and grid are filled only on the first request; later handlers rebind them
            // themselves.
            if (!IsPostBack)
            {
                InitDropDownList();
                BindData();
            }
        }

        #region 数据绑定及验证

        /// <summary>
        /// 绑定数据表格
        /// </summary>
        private void BindData()
        {
            // Shows every record, highest ID first, with no filter; a search replaces this until
            // the next call.
            DataView dv = DatabaseProvider.GetInstance().GetPageAll().DefaultView;
            dv.Sort = "ID DESC";
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        /// <summary>
        /// 绑定DropDownList列表
        /// </summary>
        private void InitDropDownList()
        {
            try
            {
                // The search list starts with -1 meaning "all", the add list with 0 meaning "top
                // level", and both then get the same first-level rows.
                ListItem li = new ListItem();
                DataTable dt = DatabaseProvider.GetInstance().GetPageFirst();
                ddlFirstID.Items.Clear();
                li.Text = Resources.Resource.DropdownList_ALL;
                li.Value = "-1";
                ddlFirstID.Items.Add(li);

                // Each list gets its own ListItem objects, because Selected is stored on the item
                // and a shared item would tie the two lists' selections together.
                li = new ListItem();
                li.Text = Resources.Resource.FirstMenu;
                li.Value = "0";
                ddlFirstIDAdd.Items.Clear();
                ddlFirstIDAdd.Items.Add(li);
                foreach (DataRow dr in dt.Rows)
                {

                    li = new ListItem();
                    li.Text = dr["Name"].ToString();
                    li.Value = dr["FirstID"].ToString();
                    ddlFirstID.Items.Add(li);

                    li = new ListItem();
                    li.Text = dr["Name"].ToString();
                    li.Value = dr["FirstID"].ToString();
                    ddlFirstIDAdd.Items.Add(li);

                }
                //增加页面分类列表
                dt = DatabaseProvider.GetInstance().GetMenuByCode("PageCategory");
                ddlCategoryCode.Items.Clear();
                ddlCategoryCode.DataSource = dt.DefaultView;
                ddlCategoryCode.DataTextField = "Name";
                ddlCategoryCode.DataValueField = "Code";
                ddlCategoryCode.DataBind();
            }
            catch
            { }
        }

        /// <summary>
        /// 绑定二级菜单列表
        /// </summary>
        protected void ddlFirstID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Hides the add/edit panel so changing the search filter does not leave it open.
            PanelShow.Visible = false;
            try
            {
                ListItem li = new ListItem();
                string firstID = ddlFirstID.SelectedValue.Trim();
                DataTable dt = DatabaseProvider.GetInstance().GetPageSecond(firstID);

                // Rebuilt with "all" (-1) first so a stale second-level value from another first
                // level cannot stay selected.
                ddlSecondID.Items.Clear();
                li.Text = Resources.Resource.DropdownList_ALL;
                li.Value = "-1";
                ddlSecondID.Items.Add(li);
                foreach (DataRow dr in dt.Rows)
                {
                    li = new ListItem();
                    li.Text = dr["Name"].ToString();
                    li.Value = dr["SecondID"].ToString();
                    ddlSecondID.Items.Add(li);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 绑定二级菜单列表
        /// </summary>
        protected void ddlFirstIDAdd_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ListItem li = new ListItem();
                string firstID = ddlFirstIDAdd.SelectedValue.Trim();

                // In the add panel 0 means "none at this level": with first level 0 the list keeps
                // only its 0 item and the second-level row is hidden.
                ddlSecondIDAdd.Items.Clear();
                li.Text = Resources.Resource.SecondMenu;
                li.Value = "0";
                ddlSecondIDAdd.Items.Add(li);
                if (firstID != "0")
                {
                    DataTable dt = DatabaseProvider.GetInstance().GetPageSecond(firstID);
                    trSecondID.Visible = true;
                    foreach (DataRow dr in dt.Rows)
                    {
                        li = new ListItem();
                        li.Text = dr["Name"].ToString();
                        li.Value = dr["SecondID"].ToString();
                        ddlSecondIDAdd.Items.Add(li);
                    }
                }
                else
                {
                    trSecondID.Visible = false;
                }

            }
            catch
            { }
        }
        /// <summary>
        /// 查询
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // -1 is kept as "no filter" whenever a dropdown value is not an Int32.
            int intFirstID = -1;
            int intSecondID = -1;
            int IsDel = System.Convert.ToInt32(ddlIsDel.SelectedValue);
            string strName = txtName.Text;
            string strFilePath = txtFilePath.Text;

            PanelShow.Visible = false;

            try
            {
                if (utils.IsInt32(ddlFirstID.SelectedValue))
                {
                    intFirstID = System.Convert.ToInt32(ddlFirstID.SelectedValue);
                }
                if (utils.IsInt32(ddlSecondID.SelectedValue))
                {
                    intSecondID = System.Convert.ToInt32(ddlSecondID.SelectedValue);
                }
                // The first argument is the record ID, which btnEdit_Click fills with the
                // selection; here -1 leaves it open like the other filters.
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetPageSearch(-1, intFirstID, intSecondID, IsDel, strName, strFilePath).DefaultView;
                GridViewShow.DataBind();
            }
            catch { utils.JsAlert(Resources.Resource.MsgErrSearchFail); }
        }
        /// <summary>
        /// 改变删除标记格式
        /// </summary>
        public string FormatDelState(string strFlag)
        {
            // Only the texts "0" and "1" map to labels; any other value, including empty, shows
            // nothing.
            if (strFlag == "0") return Resources.Resource.IsDel_0;
            if (strFlag == "1") return Resources.Resource.IsDel_1;
            return "";
        }

        #endregion

        #region 增删改 事件

        /// <summary>
        /// 添加链接
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Only switches the panel to add mode and unlocks the level lists; fields keep
            // whatever they last held.
            PanelShow.Visible = true;
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;
            CanChangeDir(true);
        }
        /// <summary>
        /// 修改链接
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = true;
            btnAddSubmit.Visible = false;
            btnEditSubmit.Visible = true;
            try
            {
                CanChangeDir(true);//自动打开不能修改目录
                // If CheckedIDS is empty or not a single number, or no row comes back, this throws
                // and the update-failure alert is shown.
                DataTable dt = DatabaseProvider.GetInstance().GetPageSearch(System.Convert.ToInt64(CheckedIDS.Value), -1, -1, -1, "", "");
                ddlFirstIDAdd.SelectedValue = dt.Rows[0]["FirstID"].ToString();
                // The second-level list must be rebuilt for the record's first level before its
                // SecondID is selected, or that value would not be among its items.
                ddlFirstIDAdd_SelectedIndexChanged(ddlFirstIDAdd, null);
                ddlSecondIDAdd.SelectedValue = dt.Rows[0]["SecondID"].ToString();
                txtThirdID.Text = dt.Rows[0]["ThirdID"].ToString();
                txtIcoAdd.Text = dt.Rows[0]["Ico"].ToString();
                txtNameAdd.Text = dt.Rows[0]["Name"].ToString();
                txtDescriptionAdd.Text = dt.Rows[0]["Description"].ToString();
                txtFilePathAdd.Text = dt.Rows[0]["FilePath"].ToString();
                txtOrderIDAdd.Value = dt.Rows[0]["OrderID"].ToString();
                ddlCategoryCode.SelectedValue = dt.Rows[0]["CategoryCode"].ToString();

                // Locked after loading, so an edited record stays at its menu position; only the
                // two level lists are affected.
                CanChangeDir(false);
            }
            catch { utils.JsAlert(Resources.Resource.MsgErrUpdateFail); }
        }

        /// <summary>
        /// 删除并隐藏链接
        /// </summary>
        protected void btnDelStatus_Click(object sender, EventArgs e)
        {
            try
            {
                PanelShow.Visible = false;

                string strID = CheckedIDS.Value;
                // Uses the raw selection string, unlike edit, which needs a single number.
                DatabaseProvider.GetInstance().DeletePageStatus(strID);
                RecordAdminLog("Del", "ID={" + strID + "}");
                // Lists are rebuilt as well as the grid, because a removed record may have been a
                // first-level entry shown in the dropdowns.
                InitDropDownList();
                BindData();
            }
            catch { utils.JsAlert(Resources.Resource.MsgErrDeleteFail); }
        }
        /// <summary>
        /// 删除链接
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                PanelShow.Visible = false;

                string strID = CheckedIDS.Value;
                DatabaseProvider.GetInstance().DeletePage(strID);
                InitDropDownList();
                BindData();

                // Here the log is written after the rebuild, so an exception while rebuilding
                // skips the log even though the delete call has already run.
                RecordAdminLog("Disp", "ID={" + strID + "}");
            }
            catch { utils.JsAlert(Resources.Resource.MsgErrDeleteFail); }
        }
        /// <summary>
        /// 控制能否改变目录(一二级菜单、文件目录)
        /// </summary>
        protected void CanChangeDir(bool blnFlag)
        {
            // Locks or unlocks only the first- and second-level lists; the third-level box and
            // file path stay editable.
            ddlFirstIDAdd.Enabled = blnFlag;
            ddlSecondIDAdd.Enabled = blnFlag;
        }
        /// <summary>
        /// 提交添加
        /// </summary>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            // Order matters: validators first, then name, then OrderID; the first failure shows
            // its message and nothing is inserted.
            if (!ValidateSubmit())
                return;

            try
            {
                //检测名称唯一性
                string msg = IsExistName(txtNameAdd.Text.Trim(), string.Empty);
                if (!string.IsNullOrEmpty(msg))
                {
                    utils.JsAlert(msg);
                    return;
                }
                //检测OrderID唯一性
                msg = IsExistOrderID(txtOrderIDAdd.Value.Trim(), string.Empty);
                if (!string.IsNullOrEmpty(msg))
                {
                    utils.JsAlert(msg);
                    return;
                }

                // After the insert the panel closes and lists and grid are rebuilt so the new
                // record shows at once.
                DatabaseProvider.GetInstance().InsertPage(this.GetSource());
                PanelShow.Visible = false;
                InitDropDownList();
                BindData();

                RecordAdminLogForAdd();
            }
            catch { utils.JsAlert(Resources.Resource.MsgErrInsertFail); }

        }

        /// <summary>
        /// 检测Name唯一性
        /// </summary>
        private string IsExistName(string Name, string bid)
        {
            // Loads ID and Name of every Web_Page row and compares in memory with exact,
            // case-sensitive equality. In edit mode a match on the record's own ID is ignored,
            // e.g. saving record 7 with its unchanged name passes. A null table counts as no rows.
            // It returns an empty string when the name is free, otherwise a message, and callers
            // test only IsNullOrEmpty.
            bool IsExist = false;

            //检测Name记录
            string str = "select ID,Name from Web_Page";
            DataTable dt = DbHelper.ExecuteDataTable(str);
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    if (string.IsNullOrEmpty(bid))
                    {
                        if (System.Convert.ToString(row["Name"]) == Name)
                        {
                            IsExist = true;
                            break;
                        }
                    }
                    else
                    {
                        //修改操作 名称相同 但ID不同
                        if ((System.Convert.ToString(row["Name"]) == Name) && (System.Convert.ToString(row["ID"]) != bid))
                        {
                            IsExist = true;
                            break;
                        }
                    }
                }
            }

            string msg = string.Empty;
            if (IsExist)
            {
                msg = msg + " 页面名称 :" + Name + " 已存在！";
            }
            return msg;
        }

        /// <summary>
        /// 检测OrderID唯一性
        /// </summary>
        private string IsExistOrderID(string OrderID, string bid)
        {
            // Same scheme as IsExistName, but the stored OrderID is compared as text, so input
            // "05" does not match a stored 5 because that row converts to "5".
            bool IsExist = false;

            //检测OrderID记录
            string str = "select ID,OrderID from Web_Page";
            DataTable dt = DbHelper.ExecuteDataTable(str);
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    if (string.IsNullOrEmpty(bid))
                    {
                        if (System.Convert.ToString(row["OrderID"]) == OrderID)
                        {
                            IsExist = true;
                            break;
                        }
                    }
                    else
                    {
                        //修改操作 序号相同 但ID不同
                        if ((System.Convert.ToString(row["OrderID"]) == OrderID) && (System.Convert.ToString(row["ID"]) != bid))
                        {
                            IsExist = true;
                            break;
                        }
                    }

                }
            }

            string msg = string.Empty;
            if (IsExist)
            {
                msg = msg + " 页面序号 :" + OrderID + " 已存在！";
            }
            return msg;
        }

        /// <summary>
        /// 提交修改
        /// </summary>
        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            // The ID is the one btnEdit_Click loaded; it is passed as bid so the record's own name
            // and order number do not count as clashes.
            string strID = CheckedIDS.Value;

            if (!ValidateSubmit())
                return;

            try
            {
                //检测名称唯一性
                string msg = IsExistName(txtNameAdd.Text.Trim(), strID);
                if (!string.IsNullOrEmpty(msg))
                {
                    utils.JsAlert(msg);
                    return;
                }

                //检测OrderID唯一性
                msg = IsExistOrderID(txtOrderIDAdd.Value.Trim(), strID);
                if (!string.IsNullOrEmpty(msg))
                {
                    utils.JsAlert(msg);
                    return;
                }

                // Updates by the raw CheckedIDS string with values freshly read from the panel.
                DatabaseProvider.GetInstance().UpdatePage(strID, this.GetSource());
                PanelShow.Visible = false;

                InitDropDownList();
                BindData();

                RecordAdminLog("Edit", "ID={" + strID + "}");
            }
            catch { utils.JsAlert(Resources.Resource.MsgErrUpdateFail); }
        }

        /// <summary>
        /// 从面板控件获取数据源
        /// </summary>

        private BrineRio.Entity.Page GetSource()
        {
            // Builds the entity from the panel; it does not touch the database.
            BrineRio.Entity.Page myPage = new BrineRio.Entity.Page();

            myPage.FirstID = System.Convert.ToInt32(ddlFirstIDAdd.SelectedValue);
            // SecondID is read only below a real first level, and ThirdID only below a real second
            // level, e.g. FirstID 3, SecondID 12 and third box "4" give 3/12/4, while FirstID 3
            // with SecondID 0 never reads the third box.
            if (myPage.FirstID != 0)
            {
                myPage.SecondID = System.Convert.ToInt32(ddlSecondIDAdd.SelectedValue);
            }
            if (myPage.SecondID != 0)
            {
                // An empty or non-numeric third-level box throws here, which the calling submit
                // handler turns into its failure alert.
                myPage.ThirdID = System.Convert.ToInt32(txtThirdID.Text);
            }
            myPage.Ico = txtIcoAdd.Text.Trim();
            myPage.Name = txtNameAdd.Text.Trim();
            myPage.Description = txtDescriptionAdd.Text.Trim();
            myPage.FilePath = txtFilePathAdd.Text.Trim();
            myPage.CategoryCode = ddlCategoryCode.SelectedValue;

            // OrderID is assigned only when the text parses; ValidateNumberBox normally rejects
            // other input before this runs.
            if (utils.IsInt32(txtOrderIDAdd.Value))
            {
                myPage.OrderID = System.Convert.ToInt32(txtOrderIDAdd.Value.Trim());
            }

            return myPage;
        }

        /// <summary>
        /// 验证面板控件表单
        /// </summary>
        /// <returns></returns>
        private bool ValidateSubmit()
        {
            // Only direct children of PanelShow whose exact type is CustomValidator are run;
            // nested or derived validators are skipped.
            bool blnFlag = true;
            CustomValidator customValidator = null;
            foreach (object item in PanelShow.Controls)
            {
                if (item.GetType().FullName == "System.Web.UI.WebControls.CustomValidator")
                {
                    customValidator = (CustomValidator)item;
                    customValidator.Validate();
                    // &= keeps the loop going after a failure, so every validator runs and shows
                    // its own message.
                    blnFlag &= customValidator.IsValid;
                }
            }
            return blnFlag;
        }
        /// <summary>
        /// 验证TextBox文本框
        /// </summary>
        protected void ValidateTextBox(object source, ServerValidateEventArgs args)
        {
            // Only zero length fails; a value of spaces counts as input.
            args.IsValid = (args.Value.Length == 0) ? false : true;
        }
        /// <summary>
        /// 验证NumberBox文本框
        /// </summary>
        protected void ValidateNumberBox(object source, ServerValidateEventArgs args)
        {
            try
            {
                // The validator's text is switched to the specific reason: empty input gets
                // MustInput, a non-Int32 value such as "12a" gets IsInt32, and valid input clears
                // it.
                CustomValidator cv = (CustomValidator)source;
                if (args.Value.Length == 0)
                {
                    cv.Text = Resources.Resource.MustInput;
                    args.IsValid = false;
                }
                else if (!utils.IsInt32(args.Value))
                {
                    cv.Text = Resources.Resource.IsInt32;
                    args.IsValid = false;
                }
                else
                {
                    cv.Text = "";
                    args.IsValid = true;
                }
            }
            catch
            { }
        }
        #endregion



    }

}
