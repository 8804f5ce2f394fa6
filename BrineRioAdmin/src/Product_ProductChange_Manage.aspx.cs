/*
 * Lists the Web_Product rows flagged IsChangedBuy=1 in a paged grid, and lets an admin filter,
 * reorder, delete, edit or return selected products to normal sale. On the first request Page_Load
 * binds the grid and the category drop-down. Every button handler acts on the ids stored in the
 * CheckedIDS hidden field. Search builds its WHERE text with category syntax chosen by the
 * database type that AccessLoad reads from the config file.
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
    using BrineRio.Common;
    using BrineRio.Control;
    using BrineRio.Data;
    using BrineRio.Entity;

    public class Product_ProductChange_Manage : BrineRio.Web.UI.AdminPage, System.Web.SessionState.IRequiresSessionState
    {
        protected System.Web.UI.WebControls.LinkButton btnAdd;
        protected System.Web.UI.WebControls.LinkButton btnChangeNormalProduct;

        protected System.Web.Profile.DefaultProfile Profile => ((System.Web.Profile.DefaultProfile)(this.Context.Profile));

        protected System.Web.HttpApplication ApplicationInstance => this.Context.ApplicationInstance;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The login check runs on every request, postbacks included, before any binding.
            base.IsLogin();

            // Binding happens only on first load; on postback the controls keep their view state
            // and each handler rebinds what it changes.
            if (!base.IsPostBack)
            {
                this.BindData();
            }
        }

        private void BindData()
        {
            string sqlWhere = string.Empty;
            // This field list and the ORDER BY are repeated in btnSearch_Click, so both places
            // must change together.
            string fields = "ID,Name,Storage,MemberPrice,CategoryId,CategoryName,ReviewCount,BuyCount,CollectCount,HitCount,IsOnSale";

            fields += ",IsVirtual,IsRecommond,IsSpecialOffer,IsNew,IsHot,OrderID,Number,SrcDetail,NeedPrice";
            string orderby = "ORDER BY OrderID DESC";

            // The same change-buy filter is passed to MoveData in SaveOrderChange and appended in
            // btnSearch_Click.
            sqlWhere = " IsChangedBuy=1";

            this.BindPageData(fields, this.GridViewShow, sqlWhere, orderby, "Web_Product");

            DataTable dt = DatabaseProvider.GetInstance().GetCategoryAll();

            dt = utils.OrderData(dt, false, false);

            // Passing 0 selects no category unless a category has id 0.
            this.ChangeDDLShowType(this.ddlCategoryId, dt, 0);
        }

        /// <summary>
        /// 一级分类绑定
        /// </summary>
        private void BindDDL(DropDownList ddl, int ddlindex, string ddlText, string ddlValue, bool ddlselectstatus)
        {
            ddl.Items.Insert(ddlindex, ddlText);
            ddl.Items[ddlindex].Value = ddlValue;
            if (ddlselectstatus)
                ddl.SelectedIndex = ddlindex;
        }

        /// <summary>
        /// 用程序的方式处理显示的格式
        /// </summary>
        private void ChangeDDLShowType(DropDownList ddl, DataTable dt, int categoryid)
        {
            ddl.DataSource = dt;
            ddl.DataTextField = "name";
            ddl.DataValueField = "id";
            ddl.DataBind();

            // Index i addresses both the list items and the table rows, because DataBind created
            // one item per row in the same order. For example, a level-3 row gets two "┉" from the
            // inner loop and then "┝", giving "┝┉┉Name". A level-1 row becomes "┝Name", and a
            // level-0 row is unchanged.
            for (int i = 0; i < ddl.Items.Count; i++)
            {
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                    for (int j = 1; j < int.Parse(dt.Rows[i]["level"].ToString()); j++)
                        ddl.Items[i].Text = "┉" + ddl.Items[i].Text;
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 0)
                    ddl.Items[i].Text = "┝" + ddl.Items[i].Text;
                if (int.Parse(ddl.Items[i].Value) == categoryid)
                     ddl.SelectedIndex = i;
            }
            // The placeholder is inserted after the loop so it does not shift the row indexes. Its
            // empty value makes the TryParse in btnSearch_Click fail, so no category filter is
            // added.
            ddl.Items.Insert(0, Resources.Resource.PleaseSelect);
            ddl.Items[0].Value = "";
        }

        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("Product_Product_Operate.aspx?act=change");
        }

        protected void btnEdit_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("Product_Product_Operate.aspx?act=change&id=" + this.CheckedIDS.Value);
        }


        protected void btnDel_Click(object sender, System.EventArgs e)
        {
            string CheckedIDS = this.CheckedIDS.Value;
            // The rows are deleted in the database and then removed from the grid's data view
            // before ReBind, so the page updates without querying again.
            DatabaseProvider.GetInstance().DeleteProduct(CheckedIDS);
            GridViewShow.DeleteDataView(CheckedIDS);
            GridViewShow.ReBind();
        }

        protected void btnUp_Click(object sender, System.EventArgs e)
        {
            this.SaveOrderChange("up");
        }

        protected void btnDown_Click(object sender, System.EventArgs e)
        {
            this.SaveOrderChange("down");
        }

        private void SaveOrderChange(string direct)
        {
            // The selected id is kept in ViewState so the same row can be re-checked after
            // BindData recreates the grid rows.
            this.ViewState["CheckedID"] = this.CheckedIDS.Value;

            // The move is limited to IsChangedBuy=1 rows, so products swap order only within this
            // list.
            DatabaseProvider.GetInstance().MoveData(this.CheckedIDS.Value, direct, "Web_Product", "IsChangedBuy=1");
            // The page index is set before BindData so the grid stays on the page the admin was
            // viewing.
            this.GridViewShow.PageIndex = int.Parse(PageIndex.Value);
            this.BindData();
            // Stores the zero-based last page; for example, 5 pages gives "4".
            this.MaxPageIndex.Value = (this.GridViewShow.PageCount - 1).ToString();

            if (this.ViewState["CheckedID"] != null)
            {
                for (int i = 0; i < this.GridViewShow.Rows.Count; i++)
                {
                    HtmlInputCheckBox ids_checkbox = ((HtmlInputCheckBox)this.GridViewShow.Rows[i].FindControl("CheckBoxID"));
                    if (ids_checkbox.Value == this.ViewState["CheckedID"].ToString())
                        ids_checkbox.Checked = true;
                }
            }
        }

        protected void btnSearch_Click(object sender, System.EventArgs e)
        {

            string name = utils.CheckStr(this.txtName.Text);
            string number = utils.CheckStr(this.txtNumber.Text);
            int categoryValue;
            // A non-numeric selection such as the empty placeholder yields an empty string. A
            // numeric one is re-formatted with the invariant culture.
            string categoryid = int.TryParse(this.ddlCategoryId.SelectedValue, out categoryValue)
                ? categoryValue.ToString(System.Globalization.CultureInfo.InvariantCulture)
                : string.Empty;

            string sqlWhere = string.Empty;
            string DBType = string.Empty;
            DBType = AccessLoad();

            sqlWhere = "1=1";
            // When both boxes hold the same text, one OR clause searches either column instead of
            // requiring a match in both.
            if (name != "" && number != "" && name == number)
                sqlWhere += " AND (Name LIKE '%" + name + "%' OR Number LIKE '%" + name + "%')";
            else
            {
                if (name != "")
                    sqlWhere += " AND Name LIKE '%" + name + "%'";
                if (number != "")
                    sqlWhere += " AND Number LIKE '%" + number + "%'";
            }
            // A product matches the category if it is its own CategoryID or if ",id" appears in
            // CategoryFamily. For id 7 the search text is ",7". A DBType other than Access or
            // MsSql adds no category condition.
            if (DBType == "Access")
            {
                if (categoryid != "" && categoryid != "0")
                    sqlWhere += " AND (CategoryID = " + categoryid + " OR INSTR(CategoryFamily ,',"+ categoryid +"') > 0)";
            }
            if (DBType == "MsSql")
            {
                if (categoryid != "" && categoryid != "0")
                    sqlWhere += " AND (CategoryID = '" + categoryid + "' OR CHARINDEX('," + categoryid + "', CategoryFamily) > 0)";
            }
            string sqlWhere1 = string.Empty;

            string fields = "ID,Name,Storage,MemberPrice,CategoryId,CategoryName,ReviewCount,BuyCount,CollectCount,HitCount,IsOnSale";

            fields += ",IsVirtual,IsRecommond,IsSpecialOffer,IsNew,IsHot,OrderID,Number,SrcDetail,NeedPrice";
            string orderby = "ORDER BY OrderID DESC";

            sqlWhere1 = sqlWhere + " AND IsChangedBuy=1";

            // Resets to the first page so the new result set is not shown from the old page
            // position.
            this.GridViewShow.SetViewStatePageIndex(0);

            this.BindPageData(fields, this.GridViewShow, sqlWhere1, orderby, "Web_Product");
        }

        protected void btnChangeNormalProduct_Click(object sender, System.EventArgs e)
        {
            string CheckedIDS = this.CheckedIDS.Value;
            // Three separate updates clear the change-buy flag and set PresentPrice and NeedPrice
            // to 0 for the same ids.
            DatabaseProvider.GetInstance().UpdateProductPropertyByID(CheckedIDS, "0", "IsChangedBuy");
            DatabaseProvider.GetInstance().UpdateProductPropertyByID(CheckedIDS, "0", "PresentPrice");
            DatabaseProvider.GetInstance().UpdateProductPropertyByID(CheckedIDS, "0", "NeedPrice");

            // The log entry records the affected ids wrapped in braces.
            this.RecordAdminLog("Edit", "ID={" + CheckedIDS + "}");

            // This path rebinds from the full product table filtered in memory, not through
            // BindPageData with paging.
            DataView source = DatabaseProvider.GetInstance().GetProductAll().DefaultView;
            source.RowFilter = "IsChangedBuy=1";
            this.GridViewShow.DataSource = source;
            this.GridViewShow.DataBind();
        }
        private string AccessLoad()
        {
            // The config file is one directory above the page, and the database type is the text
            // of its BaseConfigInfo/Dbtype node. If that node is missing, xNode is null and
            // reading InnerText throws.
            string path = this.Server.MapPath("../BrineRio.Config");
            System.Xml.XmlDocument Doc = new System.Xml.XmlDocument();
            Doc.Load(path);

            System.Xml.XmlNode xNode = null;

            xNode = Doc.SelectSingleNode("BaseConfigInfo/Dbtype");

            string DBType = xNode.InnerText;

            return DBType;
        }

        protected HtmlHead Head1;
        protected ManageHeader ManageHeader1;
        protected Label lblName;
        protected TextBox txtName;
        protected Label lblNumber;
        protected TextBox txtNumber;
        protected Label lblCategoryId;
        protected DropDownList ddlCategoryId;
        protected Button btnSearch;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected LinkButton btnUp;
        protected LinkButton btnDown;
        protected NewBrineRioGridView GridViewShow;
        /// <summary>
        /// Holds the selected ids as a string set in the browser. The edit, delete, move and change
        /// handlers each read it.
        /// </summary>
        protected HiddenField CheckedIDS;
        /// <summary>
        /// Holds the current page number, which SaveOrderChange parses as an int.
        /// </summary>
        protected HiddenField PageIndex;
        /// <summary>
        /// Set to the last page index after a reorder.
        /// </summary>
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom1;
        protected HtmlForm form1;
    }
}
