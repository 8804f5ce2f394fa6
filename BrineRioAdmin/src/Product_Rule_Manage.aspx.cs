/*
 * Lists the rules of the category named in the query string and lets an admin add, edit or delete
 * them. The grid is bound on first load and rebound after each change. The Add and Edit buttons
 * reveal one shared form panel and choose which submit button it shows. Selected row ids arrive in
 * the CheckedIDS hidden field, and every change is written to the admin log. Fields are recomputed
 * on each request, so state between postbacks lives only in controls.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using BrineRio.Common;
    using BrineRio.Control;
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Web.UI;

    public partial class Product_Rule_Manage : AdminPage
    {
        #region 字段
        public string categoryid = string.Empty;
        public string id = string.Empty;
        #endregion

        #region 页面Load
        protected void Page_Load(object sender, EventArgs e)
        {
            this.IsLogin();
            // This runs on postbacks as well, so Getinfo always sees the current category; when
            // the parameter is missing, "0" is used.
            categoryid = Request.QueryString["categoryid"] == null ? "0" : Request.QueryString["categoryid"];
            if (!IsPostBack)
            {
                // Binding only on first load keeps the grid from being rebound on every postback.
                BindData();
            }
        }
        #endregion

        #region 绑定数据
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetRule(this.categoryid).DefaultView;
            this.GridViewShow.DataSource = dv;
            this.GridViewShow.DataBind();
        }
        #endregion

        #region 增删改事件
        /// <summary>
        /// 增加事件
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Only one submit button is visible at a time, so the shared form posts to either the
            // add handler or the edit handler.
            ShowADD.Visible = true;
            this.btnAddT.Visible = true;
            this.btnEditT.Visible = false;
        }
        /// <summary>
        /// 编辑事件
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            ShowADD.Visible = true;
            this.btnAddT.Visible = false;
            this.btnEditT.Visible = true;
            // The form is filled from Rows[0], so the lookup must return at least one row for the
            // selected id.
            this.id = this.CheckedIDS.Value;
            DataTable dt = DatabaseProvider.GetInstance().GetRuleById(id);
            this.txtName.Text = dt.Rows[0]["name"].ToString();
            this.txtCode.Text = dt.Rows[0]["value"].ToString();
        }
        /// <summary>
        /// 删除事件
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            ShowADD.Visible = false;
            string ids = CheckedIDS.Value;
            // The raw CheckedIDS string goes unchanged to both DeleteRule and the log entry.
            DatabaseProvider.GetInstance().DeleteRule(ids);
            base.RecordAdminLog("Del", "ID={" + ids + "}");
            BindData();
        }
        #endregion

        #region 表单事件
        /// <summary>
        /// 增加
        /// </summary>
        protected void btnAddT_Click(object sender, EventArgs e)
        {
            // The name is checked before the value; the first duplicate shows its alert and
            // returns without inserting.
            bool check = DatabaseProvider.GetInstance().CheckNameExits("web_Rule", "name", this.txtName.Text);
            if (check)
            {
                utils.JsAlert(Resources.Resource.NameCannotRepeat);
                return;
            }
            check = DatabaseProvider.GetInstance().CheckNameExits("web_Rule", "value", this.txtCode.Text);
            if (check)
            {
                utils.JsAlert(Resources.Resource.NumberCannotRepeat);
                return;
            }
            DatabaseProvider.GetInstance().InsertRule(this.Getinfo());
            // The logged id is read after the insert, with GetInsertID on Web_Rule.
            base.RecordAdminLog("Add", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_Rule") + "}");
            BindData();
            this.txtName.Text = "";
            this.txtCode.Text = "";
        }
        /// <summary>
        /// 编辑
        /// </summary>
        protected void btnEditT_Click(object sender, EventArgs e)
        {
            // The id is read again from CheckedIDS, because the value set in btnEdit_Click does
            // not survive the postback.
            id = this.CheckedIDS.Value;
            DatabaseProvider.GetInstance().EditRule(this.Getinfo(), id);
            base.RecordAdminLog("Edit", "ID={" + id + "}");
            BindData();
            this.txtName.Text = "";
            this.txtCode.Text = "";
            ShowADD.Visible = false;
        }
        #endregion

        /// <summary>
        /// 通用性检测
        /// </summary>
        /// <returns></returns>
        private BrineRio.Entity.Rule Getinfo()
        {
            BrineRio.Entity.Rule info = new BrineRio.Entity.Rule();
            info.Name = this.txtName.Text;
            // int.Parse throws if the query string holds a non-numeric category.
            info.Categoryid = int.Parse(this.categoryid);
            info.Value = this.txtCode.Text;
            return info;
        }
    }
}
