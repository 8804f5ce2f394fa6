/*
 * Lists product shortcut entries in a grid and edits them through one form. btnAdd and btnEdit
 * switch between the submit and update buttons, and btnEdit loads the row named by CheckedIDS into
 * the form. The submit, update and delete handlers each call the data provider. Only when it
 * reports a positive count do they rebind the grid and reset the form.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace BrineRio.Admin
{
    using System.Web.Profile;
    using BrineRio.Entity;
    using BrineRio.Data;
    using BrineRio.Common;
    using BrineRio.Web.UI;

    /// <summary>
    /// 快捷方式管理
    /// </summary>
    public partial class Product_Shortcut_Manage : AdminPage
    {
        public string scutID = string.Empty;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                GridViewShowBindData();
            }
        }

        /// <summary>
        /// Holds the last table queried during this request; the binding method and btnEdit both
        /// overwrite it.
        /// </summary>
        private DataTable dt = null;
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void GridViewShowBindData()
        {
            // The grid gets whatever this query returns for string.Empty, while btnEdit passes the
            // checked id and reads the first row.
            dt = DatabaseProvider.GetInstance().GetProductShopCut(string.Empty);

            GridViewShow.DataSource = dt.DefaultView;
            GridViewShow.DataBind();
        }
        /// <summary>
        /// 格式化是否启用
        /// </summary>
        /// <param name="strFlag"></param>

        public string FormatIsRemarkState(string strFlag)
        {
            // Maps "0" to 未启用 and "1" to 已启用; any other value shows as blank.
            if (strFlag == "0") return "未启用"; else if (strFlag == "1") return "已启用"; else return "";
        }
        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        protected void btnEdit_Click(object sender, System.EventArgs e)
        {
            //显示更新按钮

            btnSub.Visible = false;
            // Showing only the update button sends the next submit to btnUpdate_Click instead of
            // btnSub_Click.
            btnUpdate.Visible = true;

            dt = DatabaseProvider.GetInstance().GetProductShopCut(CheckedIDS.Value);
            txtShotCut.Text = dt.Rows[0]["ShotCut"].ToString();
            rblIsDefault.SelectedValue = dt.Rows[0]["IsDefault"].ToString();
            rblIsUsed.SelectedValue = dt.Rows[0]["IsUsed"].ToString();

        }
        /// <summary>
        /// 添加按钮事件
        /// </summary>
        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            //显示添加按钮
            btnSub.Visible = true;
            btnUpdate.Visible = false;

            // Only the text is cleared; the two radio lists keep their current choices.
            txtShotCut.Text = string.Empty;

        }
        /// <summary>
        /// 添加提交
        /// </summary>
        protected void btnSub_Click(object sender, EventArgs e)
        {
            ProductShopCut entity = new ProductShopCut();
            entity.ShotCut = txtShotCut.Text.Trim();
            entity.IsDefault = rblIsDefault.SelectedValue;
            entity.IsUsed = rblIsUsed.SelectedValue;

            // A count of zero or less leaves both the user's input and the grid unchanged.
            int code = DatabaseProvider.GetInstance().AddProductShopCut(entity);
            if (code > 0)
            {
                GridViewShowBindData();
                txtShotCut.Text = "";
                // Resets both radio lists to their first item after a successful save.
                rblIsUsed.SelectedIndex = 0;
                rblIsDefault.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 修改提交
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            ProductShopCut entity = new ProductShopCut();
            entity.ShotCut = txtShotCut.Text.Trim();
            entity.IsDefault = rblIsDefault.SelectedValue;
            entity.IsUsed = rblIsUsed.SelectedValue;
            // CheckedIDS must hold a single integer, for example "7" becomes 7; a list such as
            // "3,5" makes Convert.ToInt32 throw FormatException.
            entity.ID = Convert.ToInt32(CheckedIDS.Value);
            int code = DatabaseProvider.GetInstance().UpdateProductShopCut(entity);
            if (code > 0)
            {
                GridViewShowBindData();
                txtShotCut.Text = "";
                rblIsUsed.SelectedIndex = 0;
                rblIsDefault.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 删除事件
        /// </summary>
        protected void btnDel_Click(object sender, System.EventArgs e)
        {
            // The raw CheckedIDS string is passed through, so the provider decides how one or more
            // ids are read.
            int code = DatabaseProvider.GetInstance().DelProductShopCut(CheckedIDS.Value);
            if (code > 0)
            {
                GridViewShowBindData();
                txtShotCut.Text = "";
                rblIsUsed.SelectedIndex = 0;
                rblIsDefault.SelectedIndex = 0;
            }
        }
    }
}
