/*
 * Serves an add-or-edit form for a fitting type record. Page_Load reads id and typeid from the
 * query string. A nonzero id loads the record and switches the page to edit mode; otherwise the
 * single/multi radio list is built with single preselected. On the first request the type dropdown
 * is filled from product types with typeid preselected. Both buttons build a FittingType from the
 * form through GetInfo, save it, write an admin log entry and show a success message linking back
 * to this form and to the manage list.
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
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Web.UI;

    public partial class Product_FittingType_Operate : AdminPage
    {

        #region 字段控件

        public string id = string.Empty;
        public string typeid = string.Empty;

        #endregion

        #region 事件

        protected void Page_Load(object sender, EventArgs e)
        {
            this.IsLogin();
            int idValue;
            // A missing or non-integer id becomes "0", which means add mode: "abc" gives "0" and
            // "12" gives "12". typeid is kept as the raw string and falls back to "0" only when
            // absent.
            this.id = int.TryParse(Request.QueryString["id"], out idValue) ? idValue.ToString() : "0";
            this.typeid = Request.QueryString["typeid"] == null ? "0" : Request.QueryString["typeid"];
            // Controls are bound only on the first request, so on postback the user's entries are
            // not overwritten.
            if (!IsPostBack)
            {
                if (this.id != "0")
                {
                    this.BindData();
                    this.ChangeControlStatus();
                }
                else
                {
                    // BindData is not called in add mode, so the radio items are created here.
                    // Value "0" means single and "1" means multi, matching IsSingle.
                    this.rblIsSingle.Items.Insert(0, Resources.Resource.SelectBySingle);
                    this.rblIsSingle.Items[0].Value = "0";
                    this.rblIsSingle.Items.Insert(1, Resources.Resource.SelectByMulti);
                    this.rblIsSingle.Items[1].Value = "1";
                    this.rblIsSingle.Items[0].Selected = true;
                }
                DataTable dt = DatabaseProvider.GetInstance().GetProductType();
                utils.BindSelect(this.ddlFittingTypeId, dt.DefaultView, Resources.Resource.PleaseSelect, "0", typeid);
            }
        }

        #endregion
        //绑定参数类型
        private void BindData()
        {
            // Fills the form from the first row returned for this id.
            DataTable dt = DatabaseProvider.GetInstance().GetFittingTypeById(this.id);
            this.txtName.Text = dt.Rows[0]["name"].ToString();
            this.rblIsSingle.Items.Insert(0, Resources.Resource.SelectBySingle);
            this.rblIsSingle.Items[0].Value = "0";
            this.rblIsSingle.Items.Insert(1, Resources.Resource.SelectByMulti);
            this.rblIsSingle.Items[1].Value = "1";
            // A stored IsSingle of "1" selects the multi item. Any other value selects the single
            // item.
            if (dt.Rows[0]["IsSingle"].ToString() == "1")
                this.rblIsSingle.Items[1].Selected = true;
            else
                this.rblIsSingle.Items[0].Selected = true;
        }
        //改变按钮状态
        private void ChangeControlStatus()
        {
            // Edit mode hides the Add button and label and shows the Edit ones.
            this.btnAdd.Visible = false;
            this.btnEdit.Visible = true;
            this.lblAdd.Visible = false;
            this.lblEdit.Visible = true;
        }
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            DatabaseProvider.GetInstance().InsertFittingType(GetInfo());
            // The log entry records the ID that GetInsertID reports for Web_FittingType after the
            // insert.
            base.RecordAdminLog("Add", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_FittingType") + "}");
            utils.ShowSuccess(Resources.Resource.GoOnADD, "Product_FittingType_Operate.aspx?typeid=" + this.typeid, Resources.Resource.ReturnList, "Product_FittingType_Manage.aspx?id=" + this.typeid);
        }
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            DatabaseProvider.GetInstance().EditFittingType(GetInfo(), id);
            base.RecordAdminLog("Edit", "ID={" + id + "}");
            // The "continue" link keeps both typeid and id, so it reopens the same record for
            // editing.
            utils.ShowSuccess(Resources.Resource.GoOnEdit, "Product_FittingType_Operate.aspx?typeid=" + this.typeid + "&id=" + id, Resources.Resource.ReturnList, "Product_FittingType_Manage.aspx?id=" + this.typeid);
        }

        /// <summary>
        /// 通用性检测
        /// </summary>
        /// <returns></returns>
        private FittingType GetInfo()
        {
            FittingType info = new FittingType();
            info.Name = utils.CheckStr(this.txtName.Text);
            // The placeholder entry has the value "0", so it parses to a TypeID of 0.
            info.TypeID = int.Parse(this.ddlFittingTypeId.Text);
            // Reverses the mapping used in BindData: item 0 selected gives 0, and anything else
            // gives 1.
            if (this.rblIsSingle.Items[0].Selected)
                info.IsSingle = 0;
            else
                info.IsSingle = 1;
            return info;
        }
    }
}
