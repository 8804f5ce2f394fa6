/*
 * Manages page-control records: listing, searching by page, adding, editing, and two kinds of
 * deletion. On first load, InitPageName fills the filter and the editor page lists from the page
 * table, and BindData shows all controls. The add and edit buttons share one editor panel,
 * PanelShow. They switch which submit button is visible, and CheckedIDS carries the grid selection
 * that edit, the deletes and the edit-submit act on. GetSource builds a PageControl entity from
 * the editor fields for both insert and update, after ValidateSubmit has run the panel's custom
 * validators.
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
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public partial class Tool_PageControl_Manage : BrineRio.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Lists and grid are built only on the first GET; postbacks keep them through view
            // state.
            if (!IsPostBack)
            {
                InitPageName();
                BindData();
            }
        }

        /// <summary>
        ///  数据库绑定
        /// </summary>
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetPageControlAll().DefaultView;

            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();

        }

        /// <summary>
        /// 页面绑定
        /// </summary>
        private void InitPageName()
        {
            DataView dv = DatabaseProvider.GetInstance().GetPageAll().DefaultView;
            foreach (DataRow drTemp in dv.Table.Rows)
            {

                // Skips rows whose FilePath is exactly an empty string; a DBNull or whitespace
                // value is still listed.
                if ("".Equals(drTemp["FilePath"]))
                {
                    continue;
                }

                // Separate ListItem instances keep each list's selection independent.
                ListItem liTemp = new ListItem();
                liTemp.Text = drTemp["Name"].ToString().Trim();
                liTemp.Value = drTemp["ID"].ToString().Trim();
                ddlPageName.Items.Add(liTemp);

                liTemp = new ListItem();
                liTemp.Text = drTemp["Name"].ToString().Trim();
                liTemp.Value = drTemp["ID"].ToString().Trim();
                ddlPageNameAdd.Items.Add(liTemp);
            }
        }



        /// <summary>
        /// 页面状态格式化
        /// </summary>
        /// <param name="strFlag"></param>
        /// <returns></returns>
        public string FormatDelState(string strFlag)
        {
            // Maps "0" and "1" to resource text; any other value shows as empty.
            if (strFlag == "0")
                return Resources.Resource.IsDel_0;
            else if (strFlag == "1")
                return Resources.Resource.IsDel_1;
            else
                return "";
        }

        /// <summary>
        /// 通过页面添加时增加文件名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageNameAdd_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Choosing the "-1" placeholder leaves the file label as it was.
                if (ddlPageNameAdd.SelectedValue == "-1")
                    return;

                // Only the page ID is a real filter here; the other arguments are passed as -1 or
                // empty.
                DataTable dtTemp =  DatabaseProvider.GetInstance().GetPageSearch(Convert.ToInt32(ddlPageNameAdd.SelectedValue), -1, -1, -1, "", "").Copy();
                if (dtTemp.Rows.Count > 0)
                {
                    lblFileName.Text = dtTemp.Rows[0]["FilePath"].ToString();
                }
                else
                {
                    lblFileName.Text = "";
                }
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrSearchFail);
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = false;
            int pageId = -1;

            // A non-numeric selection leaves pageId at -1 before the search is called.
            string pageName = ddlPageName.SelectedValue;
            try
            {
                if (utils.IsInt32(pageName)) pageId = Convert.ToInt32(pageName);
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetPageControlSearch(-1,pageId).DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrSearchFail);
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = true;
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;

            // Resets the editor; setting SelectedValue assumes both lists contain a "-1" entry.
            ddlPageNameAdd.SelectedValue = "-1";
            lblFileName.Text = "";
            ddlTypeAdd.SelectedValue = "-1";
            txtNameAdd.Text = "";
            txtControlIDAdd.Text = "";
            txtDescAdd.Text = "";
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = true;
            btnAddSubmit.Visible = false;
            btnEditSubmit.Visible = true;
            try
            {
                // CheckedIDS is parsed as one Int64. A list of several IDs or an empty value
                // throws, and the catch shows the update-failed alert. With no matching row,
                // Rows[0] throws the same way.
                DataTable dt = DatabaseProvider.GetInstance().GetPageControlSearch(Convert.ToInt64(CheckedIDS.Value), -1);
                ddlPageNameAdd.SelectedValue = dt.Rows[0]["PageId"].ToString();
                lblFileName.Text = dt.Rows[0]["FilePath"].ToString();
                ddlTypeAdd.SelectedValue = dt.Rows[0]["Type"].ToString();
                txtNameAdd.Text = dt.Rows[0]["Name"].ToString();
                txtControlIDAdd.Text = dt.Rows[0]["ControlID"].ToString();
                txtDescAdd.Text = dt.Rows[0]["Description"].ToString();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrUpdateFail);
            }
        }

        protected void btnDelStatus_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = false;

            try
            {
                // The raw hidden-field value is passed to the data layer and also written into the
                // log text.
                string s_Dels = CheckedIDS.Value;
                DatabaseProvider.GetInstance().DeletePageControlStatus(s_Dels);
                BindData();
                // Logged after BindData, so an exception in either step skips the log entry.
                RecordAdminLog("Del", "ID={" + s_Dels + "}");
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
            }
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = false;

            try
            {
                string s_Dels = CheckedIDS.Value;
                DatabaseProvider.GetInstance().DeletePageControl(s_Dels);
                BindData();
                // This path logs under "Disp"; the status delete above logs under "Del".
                RecordAdminLog("Disp", "ID={" + s_Dels + "}");
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
            }
        }

        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            // Explicit placeholder checks give a specific message before the validators run.
            if (ddlPageNameAdd.SelectedValue == "-1")
            {
                utils.JsAlert("请选择页面名称");
                return;
            }

            if (ddlTypeAdd.SelectedValue == "-1")
            {
                utils.JsAlert("请选择控件类型");
                return;
            }

            if (!ValidateSubmit()) return;

            try
            {
                // Any exception from the insert, rebind or log is swallowed, and the panel stays
                // open with no message.
                DatabaseProvider.GetInstance().InsertPageControl(GetSource());
                PanelShow.Visible = false;
                BindData();
                RecordAdminLogForAdd();
            }
            catch { }
        }

        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            // Unlike add, there is no explicit "-1" check or try; a failure in the update or
            // GetSource propagates.
            if (!ValidateSubmit()) return;

            string s_Dels = CheckedIDS.Value;
            DatabaseProvider.GetInstance().UpdatePageControl(s_Dels, GetSource());
            PanelShow.Visible = false;
            BindData();
            RecordAdminLog("Edit", "ID={" + s_Dels + "}");
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <returns></returns>
        private PageControl GetSource()
        {
            PageControl pc = new PageControl();

            pc.Name = txtNameAdd.Text.Trim();
            // Throws on a non-numeric value; the add path has already rejected "-1", and the edit
            // path relies on the validators.
            pc.PageID = Convert.ToInt32(ddlPageNameAdd.SelectedValue);
            pc.ControlID = txtControlIDAdd.Text.Trim();
            pc.Type = ddlTypeAdd.SelectedValue;
            pc.Description = txtDescAdd.Text.Trim();

            return pc;
        }

        /// <summary>
        /// 验证
        /// </summary>
        /// <returns></returns>
        private bool ValidateSubmit()
        {
            bool IsPageValid = true;
            CustomValidator vd = null;
            // Only direct children of PanelShow whose runtime type's full name matches exactly are
            // validated. All matches run, even after one fails.
            foreach (System.Web.UI.Control ct in PanelShow.Controls)
            {
                if (ct.GetType().FullName == "System.Web.UI.WebControls.CustomValidator")
                {
                    vd = (CustomValidator)ct;
                    vd.Validate();
                    IsPageValid = IsPageValid && vd.IsValid;
                }
            }
            return IsPageValid;
        }

        /// <summary>
        /// 验证数据  -1是默认值
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void ValidateDropDownList(object source, ServerValidateEventArgs args)
        {
            // Any value other than the "-1" placeholder passes.
            args.IsValid = (args.Value != "-1");
        }

        /// <summary>
        /// 验证文本框  不能为空
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void ValidateTextBox(object source, ServerValidateEventArgs args)
        {
            // Only an empty string fails; whitespace passes.
            args.IsValid = args.Value.Length != 0;
        }

    }
}
