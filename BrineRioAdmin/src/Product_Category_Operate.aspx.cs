/*
 * Serves an admin form that creates or edits one product category and the brands linked to it.
 * Page_Load reads the "id" query value, using "0" when it is absent. A nonzero id loads the stored
 * category into the fields and switches the page to edit mode. "0" leaves it in add mode with only
 * the product type list filled. Brands move between the two list boxes on postbacks, and the
 * chosen list is saved only while the parent text reads "一级分类". GetInfo builds the Category entity
 * that both save handlers pass to the data provider.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace BrineRio.Admin
{
    using System.Web.Profile;
    using BrineRio.Control;
    using BrineRio.Common;
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Web.UI;

    /// <summary>
    /// 产品分类添加及编辑
    /// </summary>
    public partial class Product_Category_Operate : AdminPage
    {
        /// <summary>
        /// Category id as text, where "0" means a new category; it is set on every request,
        /// postbacks included, so btnEdit_Click can use it.
        /// </summary>
        public string id = string.Empty;
        /// <summary>
        /// Filled only by BindData from the row's HeadId; a page instance is new per request, so it
        /// is empty again on postbacks.
        /// </summary>
        public string headid = string.Empty;
        protected void Page_Load(object sender, System.EventArgs e)
        {

            // Runs before the IsPostBack check so that the add and edit handlers also see the id
            // on postback.
            id = (Request.QueryString["id"] == null) ? "0" : Request.QueryString["id"];

            if (!IsPostBack)
            {
                // For example, "?id=12" binds category 12 and shows the edit controls, while no id
                // gives "0" and a blank add form.
                if (id != "0")
                {
                    BindData();
                    ChangeControlStatus();
                }
                else
                {
                    DataView dvType = DatabaseProvider.GetInstance().GetProductType().DefaultView;
                    // The PleaseSelect prompt carries value "0", which GetInfo parses to a TypeID
                    // of 0 if nothing else is picked.
                    utils.BindSelect(ddlProductType, dvType, Resources.Resource.PleaseSelect, "0");
                }
                // Every brand is offered in both modes, but only on the first request.
                DataView dvBrand = DatabaseProvider.GetInstance().GetBrandAll().DefaultView;
                lbNonSelectBrand.DataSource = dvBrand;
                lbNonSelectBrand.DataTextField = "name";
                // Values are brand ids; the selected list uses "brandid", and btnAddBrand copies
                // Value across, so both lists hold brand ids.
                lbNonSelectBrand.DataValueField = "id";
                lbNonSelectBrand.DataBind();
            }
        }

        //数据绑定
        private void BindData()
        {
            // If no row matches, ShowFail points the user back to the category list instead of
            // filling the form.
            DataTable dt = DatabaseProvider.GetInstance().GetCategoryById(id);
            if (dt.Rows.Count != 0)
            {
                headid = dt.Rows[0]["HeadId"].ToString();
                // A HeadId that matches no category is shown as "一级分类", the text that the save and
                // brand handlers test for.
                DataTable dtCurCategory = DatabaseProvider.GetInstance().GetCategoryById(dt.Rows[0]["HeadId"].ToString());
                txtName.Text = dt.Rows[0]["name"].ToString();
                if (dtCurCategory.Rows.Count == 0)
                {
                    txtHeadID.Text = "一级分类";
                }
                else
                {
                    txtHeadID.Text = dtCurCategory.Rows[0]["name"].ToString();
                }
                // Only the hidden field keeps the numeric parent id, because txtHeadID shows a
                // name; GetInfo parses this value with int.Parse.
                hftxtHeadID.Value = dt.Rows[0]["HeadId"].ToString();
                txtSrcList.Text = dt.Rows[0]["SrcList"].ToString();
                txtSrcDetail.Text = dt.Rows[0]["SrcDetail"].ToString();
                txtKeywords.Text = dt.Rows[0]["Keywords"].ToString();
                txtDescription.Text = dt.Rows[0]["Description"].ToString();
                txtOrderId.Text = dt.Rows[0]["OrderId"].ToString();
                // Any IsShow value other than "0" checks the box; GetInfo writes it back as 1 or
                // 0.
                if (dt.Rows[0]["IsShow"].ToString() == "0") cbIsShow.Checked = false; else cbIsShow.Checked = true;

                DataView dvType = DatabaseProvider.GetInstance().GetProductType().DefaultView;
                // Unlike add mode, the stored TypeId is preselected here.
                utils.BindSelect(ddlProductType, dvType, Resources.Resource.PleaseSelect, "0", dt.Rows[0]["TypeId"].ToString());

                // Takes the category id together with "category" and returns the brands already
                // linked, shown by "name" and keyed by "brandid".
                DataView dvCBrand = DatabaseProvider.GetInstance().GetBrandCategoryByBrandId(id, "category").DefaultView;
                lbSelectBrand.DataSource = dvCBrand;
                lbSelectBrand.DataTextField = "name";
                lbSelectBrand.DataValueField = "brandid";
                lbSelectBrand.DataBind();

            }
            else
            {
                utils.ShowFail(Resources.Resource.ReturnList, "Product_Category_Manage.aspx");
            }
        }

        //改变控件状态
        private void ChangeControlStatus()
        {
            btnAdd.Visible = false;
            btnEdit.Visible = true;
            lblAdd.Visible = false;
            lblEdit.Visible = true;
        }
        //添加产品分类
        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            // The insert returns a table whose first row "id" is the new category id, which the
            // brand links and the log entry need.
            DataTable dtinsert = DatabaseProvider.GetInstance().InsertCategory(GetInfo());
            string insertid = dtinsert.Rows[0]["id"].ToString();
            //插入每一个分类与品牌对应关系
            if (txtHeadID.Text == "一级分类")
            {
                // Every item in the selected list is saved, whether highlighted or not.
                for (int i = 0; i < lbSelectBrand.Items.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertBrandCategory(lbSelectBrand.Items[i].Value, insertid);
                }
            }
            RecordAdminLog("Add", "ID={" + insertid + "}");

            utils.ShowSuccess(Resources.Resource.GoOnADD, "Product_Category_Operate.aspx", Resources.Resource.ReturnList, "Product_Category_Manage.aspx");
        }

        //修改产品分类
        protected void btnEdit_Click(object sender, System.EventArgs e)
        {
            // The old brand links are deleted before being reinserted, so the stored set matches
            // the list box; if the parent text is not "一级分类", the links are removed and none are
            // added back.
            DatabaseProvider.GetInstance().EditCategory(GetInfo(), id);
            DatabaseProvider.GetInstance().DeleteBrandCategory(id, "1");
            //插入每一个分类与品牌对应关系
            if (txtHeadID.Text == "一级分类")
            {
                for (int i = 0; i < lbSelectBrand.Items.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertBrandCategory(lbSelectBrand.Items[i].Value, id);
                }
            }
            RecordAdminLog("Edit", "ID={" + id + "}");
            utils.ShowSuccess(Resources.Resource.GoOnEdit, "Product_Category_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "Product_Category_Manage.aspx");
        }


        /// <summary>
        /// Copies highlighted brands into the selected list, but refuses with an alert unless the
        /// category's parent text is "一级分类".
        /// </summary>
        protected void btnAddBrand_Click(object sender, EventArgs e)
        {
            if (txtHeadID.Text != "一级分类")
            {
                utils.JsAlert(Resources.Resource.CanNotSelectBrand);
            }
            else
            {
                for (int i = 0; i < lbNonSelectBrand.Items.Count; i++)
                {
                    // CheckBrand blocks a brand whose name is already in the selected list, so
                    // repeated clicks add no duplicates.
                    if ((lbNonSelectBrand.Items[i].Selected) && CheckBrand(lbNonSelectBrand.Items[i].Text))
                    {
                        ListItem li = new ListItem();
                        li.Text = lbNonSelectBrand.Items[i].Text;
                        li.Value = lbNonSelectBrand.Items[i].Value;
                        lbSelectBrand.Items.Add(li);
                    }
                }
            }
        }

        protected void btnDelBrand_Click(object sender, EventArgs e)
        {
            int selectCount = lbSelectBrand.Items.Count;
            if (selectCount != -1)
            {
                // Walks backwards so that removing an item does not shift the items still to be
                // visited.
                for (int i = lbSelectBrand.Items.Count - 1; i >= 0; i--)
                {
                    if (lbSelectBrand.Items[i].Selected)
                    {
                        lbSelectBrand.Items.Remove(lbSelectBrand.Items[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when no selected item has the same trimmed text; the match is by display
        /// name, not by brand id.
        /// </summary>
        private bool CheckBrand(string textname)
        {
            bool Selected = true;
            for (int i = 0; i < lbSelectBrand.Items.Count; i++)
            {
                if (lbSelectBrand.Items[i].Text.Trim().Trim() == textname.Trim().Trim())
                {
                    Selected = false;
                    break;
                }
            }
            return Selected;
        }
        //取得产品分类信息
        private Category GetInfo()
        {
            Category info = new Category();

            info.Name = utils.CheckStr(txtName.Text);
            // int.Parse throws FormatException if a value is empty or not numeric; the same holds
            // for the order and type fields below.
            info.HeadID = int.Parse(hftxtHeadID.Value);
            info.SrcDetail = utils.CheckStr(txtSrcDetail.Text);
            info.SrcList = utils.CheckStr(txtSrcList.Text);
            info.OrderID = int.Parse(txtOrderId.Text);
            info.Keywords = utils.CheckStr(txtKeywords.Text);
            info.Description = utils.CheckStr(txtDescription.Text);
            info.TypeID = int.Parse(ddlProductType.SelectedValue.ToString());
            if (cbIsShow.Checked) info.IsShow = 1; else info.IsShow = 0;
            return info;
        }
        protected void txtHeadId_TextChanged(object sender, System.EventArgs e)
        {
        }
    }
}
