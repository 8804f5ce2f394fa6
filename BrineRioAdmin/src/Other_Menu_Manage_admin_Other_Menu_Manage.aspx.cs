/*
 * Runs the admin page for menu entries. On first load it fills the two category lists and binds
 * the grid to every menu, and after that each button handler works either on the grid or on the
 * shared entry form in PanelShow. Add and edit reuse the same form fields, and btnAdd_Click and
 * btnEdit_Click decide which of the two submit buttons is visible, so the submit handler that runs
 * matches the chosen mode. Edit, edit-submit and delete all take the row ID from the CheckedIDS
 * hidden field, so it must still hold the chosen ID when the submit posts back. Both submit
 * handlers validate, build the entity through GetSource, write through DatabaseProvider, rebind
 * the grid and record an admin log entry.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data;

//---类库引入
using BrineRio.Control;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public class Other_Menu_Manage : AdminPage, IRequiresSessionState
    {
        protected ManageHeader PageHead;
        protected Label lblName;
        protected TextBox txtName;
        protected Label lblCategory;
        protected DropDownList ddlCategory;
        protected Label lblIsDel;
        protected DropDownList ddlIsDel;
        protected Button btnSearch;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected BrineRioGridView GridViewShow;
        protected Label lbl02;
        protected TextBox txtNameAdd;
        protected Sample.Web.UI.Compatibility.CustomValidator CustomValidator1;
        protected Label lbl03;
        protected TextBox txtCodeAdd;
        protected Sample.Web.UI.Compatibility.CustomValidator CustomValidator2;
        protected Label lbl04;
        protected NumberBox txtOrderIDAdd;
        protected Label lbl05;
        protected DropDownList ddlCategoryAdd;
        protected Sample.Web.UI.Compatibility.CustomValidator CustomValidator3;
        protected Label lbl06;
        protected DropDownList ddlIsDelAdd;
        protected Button btnAddSubmit;
        protected Button btnEditSubmit;
        protected HtmlInputReset iptReset;
        protected Panel PanelShow;
        protected UserControl PageBottom;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected HtmlForm form1;

        /// <summary>
        /// Lists and grid are filled only on the first request, and postbacks skip this so that the
        /// user's current selections reach the button handlers unchanged.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitComboBox();
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // BindData always shows every menu through GetMenuAll and ignores the search fields,
            // so after add, edit or delete any active search filter is dropped from the grid.
            DataView dvProduct = DatabaseProvider.GetInstance().GetMenuAll().DefaultView;
            GridViewShow.DataSource = dvProduct;
            GridViewShow.DataBind();
        }

        /// <summary>
        /// 初始化下拉列表
        /// </summary>
        private void InitComboBox()
        {
            try
            {
                //---菜单分类
                ddlCategoryAdd.Items.Clear();
                // Both category lists start with an item of value "-1", which is "please select"
                // on the form and "all" on the search bar. One item per category row follows, with
                // trimmed Name as text and trimmed Code as value, in the same order in both lists.
                ListItem item = new ListItem();
                item.Text = Resources.Resource.PleaseSelect;
                item.Value = "-1";
                item.Selected = true;
                ddlCategoryAdd.Items.Add(item);

                ddlCategory.Items.Clear();
                item = new ListItem();
                item.Text = Resources.Resource.DropdownList_ALL;
                item.Value = "-1";
                item.Selected = true;
                ddlCategory.Items.Add(item);

                DataView dvCategory = DatabaseProvider.GetInstance().GetMenuCategoryAll().DefaultView;
                
                // The loop walks the underlying table's rows, not the view, so a sort or filter
                // set on the DefaultView would not apply here.
                foreach (DataRow dr in dvCategory.Table.Rows)
                {
                    item = new ListItem();
                    item.Text = dr["Name"].ToString().Trim();
                    item.Value = dr["Code"].ToString().Trim();
                    ddlCategoryAdd.Items.Add(item);

                    // Each list gets its own ListItem objects, so marking an item selected in one
                    // list cannot also select it in the other.
                    item = new ListItem();
                    item.Text = dr["Name"].ToString().Trim();
                    item.Value = dr["Code"].ToString().Trim();
                    ddlCategory.Items.Add(item);

                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// 格式化删除状态
        /// </summary>
        /// <param name="strFlag"></param>
        /// <returns></returns>
        public string FormatDelState(string strFlag)
        {
            // Maps the stored deletable flag to display text: "0" gives CanNotDel, "1" gives
            // CanDel, and any other value, null included, gives an empty string.
            if (strFlag == "0")
                return Resources.Resource.CanNotDel;
            if (strFlag == "1")
                return Resources.Resource.CanDel;
            return "";
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            int intIsDel = Convert.ToInt32(ddlIsDel.SelectedValue);
            string strName = txtName.Text.Trim();
            string strCategoryCode = "";
            // Index 0 is the "-1" all item, which is sent as an empty category code rather than
            // "-1"; the deletable filter is sent as an int.
            if (ddlCategory.SelectedIndex > 0)
            {
                strCategoryCode = ddlCategory.SelectedValue;
            }
            // Searching hides the entry form, and a database error during the search is swallowed,
            // leaving the grid as it was.
            PanelShow.Visible = false;

            try
            {
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetMenuSearch(-1, strName, strCategoryCode, intIsDel).DefaultView;
                GridViewShow.DataBind();

            }
            catch
            {
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {

            // Switches the shared form to add mode: only btnAddSubmit is shown, and every field is
            // reset, with category on the "-1" placeholder and the deletable flag on "0".
            PanelShow.Visible = true;
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;
            txtNameAdd.Text = "";
            ddlCategoryAdd.SelectedValue="-1";
            ddlIsDelAdd.SelectedValue="0";
            txtCodeAdd.Text = "";
            txtOrderIDAdd.Value = "";
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = true;
            btnAddSubmit.Visible = false;
            btnEditSubmit.Visible = true;
            try
            {
                // Loads the menu whose ID is in CheckedIDS through the three-argument
                // GetMenuSearch and copies its first row into the form. Any exception here, such
                // as a non-numeric ID, no matching row or a stored value missing from a list, is
                // swallowed, and the panel stays open with whatever fields were set before the
                // failure.
                DataTable dt = DatabaseProvider.GetInstance().GetMenuSearch(Convert.ToInt32(CheckedIDS.Value), "", -1);
                txtCodeAdd.Text = dt.Rows[0]["Code"].ToString();
                txtNameAdd.Text = dt.Rows[0]["Name"].ToString();
                txtOrderIDAdd.Value = dt.Rows[0]["OrderId"].ToString();
                ddlIsDelAdd.SelectedValue = dt.Rows[0]["IsDel"].ToString();
                ddlCategoryAdd.SelectedValue = dt.Rows[0]["MenuCategoryCode"].ToString();
              
            }
            catch
            { }
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                PanelShow.Visible = false;
                string strId = CheckedIDS.Value;
                // The ID string from CheckedIDS goes to DeleteMenu as is. The grid is reloaded
                // before the log entry, which uses the action name "Disp", and exceptions are
                // rethrown to the caller.
                DatabaseProvider.GetInstance().DeleteMenu(strId);              
                BindData();
                //---记录日志
                RecordAdminLog("Disp", "ID={" + strId + "}");
            }
            catch
            {
                throw;
            }

        }

        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            bool b;

            // Server-side validators run first. Explicit checks then show a JavaScript alert for
            // an empty name, an empty code or the "-1" category, stopping at the first failure;
            // name and code are checked untrimmed, so a value of only spaces passes.
            b = ValidateSubmit();
            if (!b)
                return;

            //菜单名称不能为空;
            if (String.IsNullOrEmpty(txtNameAdd.Text) == true)
            {
                BrineRio.Common.utils.JsAlert("菜单名称不能为空");
                return;
            }
            //菜单代码不能为空;
            if (String.IsNullOrEmpty(txtCodeAdd.Text) == true)
            {
                BrineRio.Common.utils.JsAlert("菜单代码不能为空");
                return;
            }

            //请选择菜单类别;
            if (ddlCategoryAdd.SelectedValue == "-1")
            {
                BrineRio.Common.utils.JsAlert("请选择菜单类别");
                return;
            }

            try
            {
                // After the insert and grid reload, the new row's ID is read with
                // GetInsertID("Web_Menu") and logged. Any exception, including one from GetSource,
                // is swallowed, so a failed insert leaves the form open with no alert and no log
                // entry.
                DatabaseProvider.GetInstance().InsertMenu(GetSource());
                PanelShow.Visible = false;
                BindData();
                //---记录日志
                string str = DatabaseProvider.GetInstance().GetInsertID("Web_Menu");
                RecordAdminLog("Add", "ID={" + str + "}");
            }
            catch
            { }

        }

        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            bool b;
            b = ValidateSubmit();
            if (!b)
                return;

            //菜单名称不能为空;
            if (String.IsNullOrEmpty(txtNameAdd.Text) == true)
            {
                Common.utils.JsAlert("菜单名称不能为空");
                return;
            }

            //菜单代码不能为空;
            if (String.IsNullOrEmpty(txtCodeAdd.Text) == true)
            {
                Common.utils.JsAlert("菜单代码不能为空");
                return;
            }

            //请选择菜单类别;
            if (ddlCategoryAdd.SelectedValue == "-1")
            {
                Common.utils.JsAlert("请选择菜单类别");
                return;
            }

            // Edit targets the ID still held in CheckedIDS from btnEdit_Click. Unlike add, nothing
            // is caught here, so a failing conversion or update propagates.
            string strId = CheckedIDS.Value;
            DatabaseProvider.GetInstance().UpdateMenu(strId, GetSource());
            PanelShow.Visible = false;
            BindData();
            //---记录日志
            RecordAdminLog("Edit", "ID={" + strId + "}");
        }

        /// <summary>
        /// 获取添加/修改/删除数据源
        /// </summary>
        private BrineRio.Entity.Menu GetSource()
        {
            // Builds the entity from the shared form. The name is trimmed, the code is taken as
            // typed, and the order and deletable flag go through Convert.ToInt32, so an empty
            // order box throws FormatException.
            BrineRio.Entity.Menu menu = new BrineRio.Entity.Menu();
            menu.Name = txtNameAdd.Text.Trim();
            menu.Code = txtCodeAdd.Text;
            menu.OrderID = Convert.ToInt32(txtOrderIDAdd.Value);
            menu.MenuCategoryCode = ddlCategoryAdd.SelectedValue;
            menu.IsDel = Convert.ToInt32(ddlIsDelAdd.SelectedValue);
            return menu;
        }

        /// <summary>
        /// 服务器端验证提交
        /// </summary>
        /// <returns></returns>
        private bool ValidateSubmit()
        {
            bool bIsOk = true;

            CustomValidator valid = null;
            // Only direct children of PanelShow whose runtime type is exactly
            // System.Web.UI.WebControls.CustomValidator are run; derived types and deeper-nested
            // validators are skipped. The &= keeps running every match after a failure, and with
            // no match at all the result stays true.
            foreach (object control in PanelShow.Controls)
            {
                if (control.GetType().FullName == "System.Web.UI.WebControls.CustomValidator")
                {
                    valid = (CustomValidator)control;
                    valid.Validate();
                    bIsOk &= valid.IsValid;
                }
            }
            return bIsOk;
        }


        /// <summary>
        /// 验证DropDownList
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void ValidateDropDownList(object source, ServerValidateEventArgs args)
        {
            // A list fails validation only while its "-1" placeholder is selected.
            args.IsValid = (args.Value != "-1");

        }

        /// <summary>
        /// 验证TextBox
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void ValidateTextBox(object source, ServerValidateEventArgs args)
        {
            // A text box passes whenever its value has any length, so spaces alone count as valid.
            args.IsValid = (args.Value.Length != 0);

        }
    }
}
