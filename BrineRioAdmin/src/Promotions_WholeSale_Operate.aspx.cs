/*
 * Runs the admin page that adds or edits a wholesale promotion together with its table of discount
 * tiers. On the first request it fills the user-group checklist and loads the promotion named by a
 * numeric query-string id. It also loads that promotion's tier rows into a DataTable kept in
 * ViewState["PanelView"]. The add, edit, delete and set-price handlers change that table row by
 * row, tagging each row's "_OP" column as INS, UPD or DEL and giving new rows an ID that starts
 * with "*". InitDataGridView shows every row not tagged DEL. btnAddSubmit_Click then passes the
 * whole table, the ticked user groups and the selected products to DatabaseProvider to insert or
 * update the promotion.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BrineRio.Web.UI;
using BrineRio.Entity;
using BrineRio.Control;
using BrineRio.Common;
using BrineRio.Data;
namespace BrineRio.Admin
{
    /// <summary>
    /// 后台批发促销广告添加/修改界面
    /// 实现将SQL相关信息插入到存储过程后达到对批发促销增减改操作
    /// </summary>
    public class Promotions_WholeSale_Operate : AdminPage
    {
        /// <summary>
        /// Filled only by BindData on the first request; postback handlers use the EditID hidden
        /// field instead.
        /// </summary>
        private string strRequestID = "";
        //返回页面
        const string strReturnPage = "Promotions_WholeSale_Manage.aspx";

        protected Label lblAdd;
        protected Label lblEdit;
        protected Label Label5;
        protected RadioButtonList rblIsSingle;
        protected Label Label3;
        protected Label Label1;
        protected TextBox txtName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvName;
        protected Label Label13;
        protected RadioButtonList rblIsAct;
        protected Label Label6;
        protected CheckBoxList cblUserGroup_disable;
        protected Label Label2;
        protected SelectListBox slbProduct;
        protected HtmlTableRow trProduct;
        protected Label Label15;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected Label Label18;
        protected BrineRioGridView GridViewShow;
        protected Label Label16;
        protected NumberBox txtCountSingle;
        protected Label Label17;
        protected NumberBox txtDisCountSingle;
        protected Button btnSetPriceSingle;
        protected Panel pnlSingle;
        protected DropDownList ddlTypeMuti;
        protected NumberBox txtCountMuti;
        protected Label lblCountTitle;
        protected NumberBox txtDisCountMuti;
        protected Button btnSetPriceMuti;
        protected Panel pnlMuti;
        protected Label Label12;
        protected TextBox txtContent;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator revContent;
        protected Button btnAddSubmit;
        protected HtmlInputReset iptReset;
        protected Button btnReturn;
        protected Panel PanelShow;
        protected UserControl PageBottom1;
        protected HiddenField CheckedIDS;
        /// <summary>
        /// Carries the promotion id across postbacks for the update call; in add mode BindData
        /// leaves "0" here.
        /// </summary>
        protected HiddenField EditID;
        protected HiddenField IsEdit;
        /// <summary>
        /// Records which change the tier panel's button will apply: btnAdd_Click sets "INS",
        /// btnEdit_Click sets "UPD" once a row was looked up, and btnDel_Click sets "DEL".
        /// </summary>
        protected HiddenField PanelOperate;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected HtmlForm form1;

        /// <summary>
        /// 页面加载时触发
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Order matters: InitUserGroup must fill the checklist before BindData ticks the
            // stored groups, and BindData must put the tier table into ViewState["PanelView"]
            // before InitDataGridView binds it.
            if (!(Page.IsPostBack))
            {
                ViewState["PanelView"] = null;
                //初始化会员组CheckBoxList
                InitUserGroup();
                //绑定数据库数据
                BindData();
                //获取批发的价格表
                InitDataGridView();
                //　初始化商品列表
                InitProductList();
            }
        }
        /// <summary>
        /// 绑定数据库数据
        /// </summary>
        private void BindData()
        {
            try
            {
                string ProductIDs = "";
                IsEdit.Value = "";
                try
                {
                    // With no id in the query string ToString throws on null, and the catch leaves
                    // the id empty, which means add mode.
                    strRequestID = Request.QueryString["id"].ToString();
                }
                catch
                {
                    strRequestID = "";
                }
                if ((utils.IsInt32(strRequestID)))
                {
                    DataTable dt = DatabaseProvider.GetInstance().GetWholeSaleSearch(Convert.ToInt32(strRequestID), "", "", "", "", -1, -1);
                    DataTable dtUserGroup = DatabaseProvider.GetInstance().Get_WholeSaleUserGroup(strRequestID);
                    DataTable dtWholeSaleProduct = null;

                    rblIsSingle.SelectedValue = dt.Rows[0]["IsSingle"].ToString();
                    txtName.Text = dt.Rows[0]["Name"].ToString();
                    rblIsAct.SelectedValue = dt.Rows[0]["IsAct"].ToString();
                    //绑定会员组选择框
                    string ugID = "";
                    // Each stored group id ticks the first checklist item with the same value; ids
                    // with no matching item are passed over.
                    foreach (DataRow uDr in dtUserGroup.Rows)
                    {
                        ugID = uDr["ID"].ToString();
                        foreach (ListItem li in cblUserGroup_disable.Items)
                            if (li.Value == ugID)
                            {
                                li.Selected = true;
                                break;
                            }
                    }
                    //判断批发类型
                    if ((rblIsSingle.SelectedValue == "0"))
                    {
                        // Type "0" hides the product row and loads no products; only type "1"
                        // reads the stored product list.
                        trProduct.Attributes.Add("Style", "display:none;");
                    }
                    else
                    {
                        trProduct.Attributes.Add("Style", "display:block;");
                        //　获取商品列表
                        dtWholeSaleProduct = DatabaseProvider.GetInstance().Get_WholeSaleProduct(strRequestID);
                        // Builds a comma-separated list for the SelectListBox; for example,
                        // product rows 12 and 40 give "12,40".
                        foreach (DataRow dr in dtWholeSaleProduct.Rows)
                        {
                            if ((ProductIDs.Length > 0))
                                ProductIDs = ProductIDs + ",";
                            ProductIDs = ProductIDs + dr["ProductID"].ToString().Trim();
                        }
                        slbProduct.SelectItems = ProductIDs;
                    }
                    //　获取批发简介
                    txtContent.Text = dt.Rows[0]["Description"].ToString();

                    IsEdit.Value = "0";
                }
                try
                {
                    // In add mode the empty id becomes "0" so the tier lookup still runs, and this
                    // same "0" is later copied into EditID.
                    if ((strRequestID.Length <= 0))
                        strRequestID = "0";
                    // If this lookup throws, the empty catch leaves ViewState["PanelView"] null,
                    // and the tier and submit handlers then return without doing anything.
                    DataTable _dt = DatabaseProvider.GetInstance().GetWholeSaleProject(strRequestID);
                    ViewState["PanelView"] = _dt;
                }
                catch
                {
                }
            }
            catch
            {
                strRequestID = "";
            }
            // An empty IsEdit shows the add label and any other value shows the edit label.
            lblAdd.Visible = (IsEdit.Value.Length == 0);
            lblEdit.Visible = (IsEdit.Value.Length != 0);
            EditID.Value = strRequestID;
        }
        /// <summary>
        /// 初始化会员组CheckBoxList
        /// </summary>
        private void InitUserGroup()
        {
            DataTable dt = null;
            ListItem li = null;
            //　清楚会员组控件原有数据 
            cblUserGroup_disable.Items.Clear();//会员数据
            // Clears the checklist and refills it from the user-group rows, with each item's Value
            // set to the group ID that GetSource later joins into the saved list.
            dt = DatabaseProvider.GetInstance().GetUserGroupAll();
            foreach (DataRow dr in dt.Rows)
            {
                li = new ListItem();
                li.Text = dr["Name"].ToString();
                li.Value = dr["ID"].ToString();

                cblUserGroup_disable.Items.Add(li);
            }

        }
        /// <summary>
        /// 初始化商品列表
        /// </summary>
        private void InitProductList()
        {
            //　声明表控件
            DataTable dtCategory = DatabaseProvider.GetInstance().GetCategoryAll();
            DataTable dtProducts = DatabaseProvider.GetInstance().GetProductAll();
            //　进行可选商品展示
            slbProduct.CategoryTextField = "Name";
            slbProduct.CategoryValueField = "ID";
            slbProduct.TextField = "Name";
            slbProduct.ValueField = "ID";
            slbProduct.CategoryIDField = "CategoryID";
            //　重新设置DATATABLE名称
            dtCategory = utils.ResetDataName(dtCategory);
            slbProduct.CategorySrc = dtCategory;
            slbProduct.DataSrc = dtProducts;
        }
        /// <summary>
        /// 批发类型选择改变时为表格赋值
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void rblIsSingle_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Switching the type removes every row from the tier table and hides both tier
                // panels; if no table is stored, the DefaultView access throws and the empty catch
                // skips the rest.
                DataTable whdt = (DataTable)ViewState["PanelView"];
                if (whdt != null)
                    whdt.Rows.Clear();
                ViewState["PanelView"] = whdt;
                //　绑定数据
                GridViewShow.DataSource = whdt.DefaultView;
                GridViewShow.DataBind();
                //　设置可选商品栏目的显隐
                if (rblIsSingle.SelectedValue == "1")
                {
                    trProduct.Attributes.Add("Style", "display:block;");
                }
                else
                {
                    trProduct.Attributes.Add("Style", "display:none;");
                }
                pnlSingle.Visible = false;
                pnlMuti.Visible = false;
            }
            catch
            {
            }
        }
        /// <summary>
        /// 返回按钮事件
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(strReturnPage);
        }
        /// <summary>
        /// 初始化批发列表
        /// </summary>
        private void InitDataGridView()
        {
            //　获取隐藏控件中储存的DataTable格式的批发价格表
            DataTable whdt = (DataTable)ViewState["PanelView"];
            if (whdt != null)
            {
                // Filters a copy, so DEL-tagged rows stay in the view-state table that goes to the
                // save call while the grid shows only the others; the loop runs backwards so
                // RemoveAt does not shift rows not yet checked.
                whdt = whdt.Copy();
                for (int i = whdt.Rows.Count - 1; i >= 0; i--)
                {
                    if (whdt.Rows[i]["_OP"].ToString() == "DEL")
                        whdt.Rows.RemoveAt(i);
                }
                //　绑定数据
                GridViewShow.DataSource = whdt.DefaultView;
                GridViewShow.DataBind();
            }
        }
        /// <summary>
        /// 　点击添加时执行
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            PanelOperate.Value = "INS";
            // Type "1" edits a tier as count plus discount in pnlSingle; any other type uses
            // pnlMuti, where ddlTypeMuti picks count or price; both start at zero for a new tier.
            if (rblIsSingle.SelectedValue == "1")
            {
                pnlSingle.Visible = true;
                pnlMuti.Visible = false;
                txtCountSingle.Value = "0";
                txtDisCountSingle.Value = "0";
            }
            else
            {
                pnlSingle.Visible = false;
                pnlMuti.Visible = true;
                txtCountMuti.Value = "0";
                txtDisCountMuti.Value = "0";
            }
        }
        /// <summary>
        /// 点击修改时执行
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string _selItem = CheckedIDS.Value;
            DataTable wholeSaleTable = (DataTable)ViewState["PanelView"];
            pnlSingle.Visible = true;
            try
            {
                if (wholeSaleTable == null)
                    return;
                if (rblIsSingle.SelectedValue == "1")
                {
                    pnlSingle.Visible = true;
                    pnlMuti.Visible = false;
                    foreach (DataRow wholesale in wholeSaleTable.Rows)
                    {
                        // Compares the ID column with CheckedIDS as one whole value, and the first
                        // match fills the panel.
                        if (wholesale["ID"].ToString() == _selItem)
                        {
                            txtCountSingle.Value = wholesale["Count"].ToString();
                            txtDisCountSingle.Value = wholesale["DisCount"].ToString();
                            break;
                        }
                    }
                }
                else
                {
                    pnlSingle.Visible = false;
                    pnlMuti.Visible = true;
                    foreach (DataRow wholesale in wholeSaleTable.Rows)
                    {
                        if (wholesale["ID"].ToString() == _selItem)
                        {
                            txtDisCountMuti.Value = wholesale["DisCount"].ToString();
                            // A multi tier stores either a Count or a Price: a non-empty Count
                            // selects type "1" and shows the count; otherwise it selects type "0"
                            // and txtCountMuti shows the Price value instead.
                            if (wholesale["Count"].ToString() != "")
                            {
                                ddlTypeMuti.SelectedValue = "1";
                                txtCountMuti.Value = wholesale["Count"].ToString();
                            }
                            else
                            {
                                ddlTypeMuti.SelectedValue = "0";
                                txtCountMuti.Value = wholesale["Price"].ToString();
                            }
                            break;
                        }
                    }
                }
                // btnSetPrice_Click reads "UPD" to change the selected row instead of adding a new
                // one.
                PanelOperate.Value = "UPD";
            }
            catch
            {
                pnlSingle.Visible = false;
            }
        }
        /// <summary>
        /// 点击删除时执行
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string wid = "";
            string opstr = "";
            int rindex = 0;
            int again = 0;
            DataTable wholeSaleTable = null;
            string _selItem = CheckedIDS.Value;
            // Here CheckedIDS is split on commas, so several tiers can be removed in one click.
            string[] _temparr = _selItem.Split(',');
            PanelOperate.Value = "DEL";
            wholeSaleTable = (DataTable)ViewState["PanelView"];
            if (wholeSaleTable != null)
            {
                // Walks backwards so RemoveAt does not shift rows still to be checked.
                for (rindex = wholeSaleTable.Rows.Count - 1; rindex >= 0; rindex += -1)
                {
                    wid = wholeSaleTable.Rows[rindex]["ID"].ToString();
                    opstr = wholeSaleTable.Rows[rindex]["_OP"].ToString();
                    for (again = 0; again < _temparr.Length; again++)
                    {
                        if (wid == _temparr[again])
                            break;
                    }
                    if (again < _temparr.Length)
                    {
                        // A leading "*" marks a row added on this page and never saved, so it is
                        // simply dropped; stored rows are kept and tagged DEL. For example,
                        // CheckedIDS "3,*5" tags row "3" as DEL and removes row "*5".
                        if (wholeSaleTable.Rows[rindex]["ID"].ToString().Substring(0, 1) == "*")
                            wholeSaleTable.Rows.RemoveAt(rindex);
                        else
                            wholeSaleTable.Rows[rindex]["_OP"] = "DEL";
                    }
                }
            }
            //　更新批发价格表
            InitDataGridView();
            pnlSingle.Visible = false;
        }
        /// <summary>
        /// 点击设置价格时执行
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void btnSetPrice_Click(object sender, System.EventArgs e)
        {
            DataTable whdt = null;
            string _selItem = CheckedIDS.Value.Trim();
            whdt = (DataTable)ViewState["PanelView"];
            if (whdt == null)
                return;
            if (PanelOperate.Value == "INS")
            {
                //　INS状态时点击确定,为批发价格表添增加一行数据
                string _vracid = "";
                DataRow whdr = null;
                // Example: IDs "4", "7" and "*8" give a maximum of 8, so the new row gets "*9"; an
                // empty table gives "*1". Rows tagged DEL are still in the table and still count
                // toward the maximum.
                _vracid = Convert.ToString((GetVrMaxId(whdt, "ID") + 1));
                whdr = whdt.NewRow();
                whdr["ID"] = "*" + _vracid;
                if (rblIsSingle.SelectedValue == "1")
                {
                    whdr["DisCount"] = Convert.ToDecimal(txtDisCountSingle.Value);
                    // Convert.ToUInt32 throws on negative or non-numeric text; a single-type tier
                    // keeps Count and leaves Price null.
                    whdr["Count"] = Convert.ToUInt32(txtCountSingle.Value);
                    whdr["Price"] = DBNull.Value;
                }
                else
                {
                    if (ddlTypeMuti.SelectedValue == "0")
                    {
                        whdr["DisCount"] = Convert.ToDecimal(txtDisCountMuti.Value);
                        whdr["Count"] = DBNull.Value;
                        // Type "0" treats the number in txtCountMuti as a price and leaves Count
                        // null, so the same box holds a count or a price depending on ddlTypeMuti.
                        whdr["Price"] = Convert.ToUInt32(txtCountMuti.Value);
                    }
                    else
                    {
                        whdr["DisCount"] = Convert.ToDecimal(txtDisCountMuti.Value);
                        whdr["Count"] = Convert.ToUInt32(txtCountMuti.Value);
                        whdr["Price"] = DBNull.Value;
                    }
                }
                whdr["_OP"] = "INS";
                whdt.Rows.Add(whdr);
            }
            else if (PanelOperate.Value == "UPD")
            {
                //　UPD状态时点击确定,修改一行数据，如果ID为*开头，OP状态为INS则不发生任何改变
                foreach (DataRow whdr in whdt.Rows)
                {
                    if (whdr["ID"].ToString() == _selItem)
                    {
                        if (rblIsSingle.SelectedValue == "1")
                        {
                            whdr["DisCount"] = Convert.ToDecimal(txtDisCountSingle.Value);
                            whdr["Count"] = Convert.ToUInt32(txtCountSingle.Value);
                            whdr["Price"] = DBNull.Value;
                        }
                        else
                        {
                            if (ddlTypeMuti.SelectedValue == "0")
                            {
                                whdr["DisCount"] = Convert.ToDecimal(txtDisCountMuti.Value);
                                whdr["Count"] = DBNull.Value;
                                whdr["Price"] = Convert.ToUInt32(txtCountMuti.Value);
                            }
                            else
                            {
                                whdr["DisCount"] = Convert.ToDecimal(txtDisCountMuti.Value);
                                whdr["Count"] = Convert.ToUInt32(txtCountMuti.Value);
                                whdr["Price"] = DBNull.Value;
                            }
                        }
                        // Rows whose ID starts with "*" keep their INS tag so they are still saved
                        // as new; only stored rows change to UPD.
                        if ((whdr["ID"].ToString().Substring(0, 1) != "*"))
                        {
                            whdr["_OP"] = "UPD";
                        }
                        break;
                    }
                }
            }
            // Rebinds from a filtered copy, which leaves the DEL-tagged rows out of the grid.
            InitDataGridView();
            Page.SetFocus(GridViewShow);
            pnlSingle.Visible = false;
        }
        /// <summary>
        /// 点击确定时执行
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void btnAddSubmit_Click(object sender, System.EventArgs e)
        {
            try
            {
                DataTable whdt = (DataTable)ViewState["PanelView"];
                string userGroups = "";
                string ProductIds = "";
                string editId = "";
                WholeSale whs = null;
                if (whdt == null)
                    return;
                whs = GetSource(out userGroups, out ProductIds);
                // An empty IsEdit means add mode; edit mode updates the promotion named in EditID.
                if (IsEdit.Value.Length == 0)
                {
                    DatabaseProvider.GetInstance().InsertWholeSale(whs, whdt, userGroups, ProductIds);
                    RecordAdminLogForAdd();
                    string[] arr = { Resources.Resource.GoOnADD, "Promotions_WholeSale_Operate.aspx", Resources.Resource.ReturnList, strReturnPage };
                    utils.ShowSuccess(arr);
                }
                else
                {
                    editId = EditID.Value;
                    // The tier table is passed with all its "_OP" tags, DEL rows included,
                    // together with comma-separated user-group and product id lists.
                    DatabaseProvider.GetInstance().UpdateWholeSale(whs, whdt, userGroups, ProductIds, editId);
                    RecordAdminLog("Edit", "ID={" + editId + "}");
                    // Example: an editId of 12 gives the continue link
                    // "Promotions_WholeSale_Operate.aspx?id=12".
                    string[] arr = { Resources.Resource.GoOnADD, "Promotions_WholeSale_Operate.aspx?id=" + editId, Resources.Resource.ReturnList, strReturnPage };
                    utils.ShowSuccess(arr);
                }
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }
        /// <summary>
        /// 获取批发数据
        /// </summary>
        /// <returns>返回批发数据对象</returns>
        private WholeSale GetSource(out string ug, out string ProductId)
        {
            WholeSale ws = new WholeSale();
            // Convert.ToInt32 throws if no radio item is selected, and btnAddSubmit_Click's catch
            // then shows the failure alert.
            ws.IsSingle = Convert.ToInt32(rblIsSingle.SelectedValue);
            ws.Name = txtName.Text.Trim();
            ws.IsAct = Convert.ToInt32(rblIsAct.SelectedValue);
            if (ws.IsAct == 1)
                ProductId = slbProduct.SelectItems;
            ug = "";
            // Joins the ticked group values with commas; for example, groups 2 and 5 give "2,5",
            // and no ticks give "".
            foreach (ListItem li in cblUserGroup_disable.Items)
            {
                if (li.Selected)
                {
                    if (ug.Length > 0)
                        ug += ",";
                    ug += li.Value;
                }
            }
            //　商品ID
            ProductId = slbProduct.SelectItems;
            ws.Description = txtContent.Text.Trim();
            return ws;
        }
        /// <summary>
        /// 获取最大ID号
        /// </summary>
        /// <param name="dt">datatable</param>
        /// <param name="IDFiled">ID号</param>
        /// <returns></returns>
        private long GetVrMaxId(DataTable dt, string IDFiled)
        {
            long vr = 0;
            long _tid = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // Removing "*" lets new and stored IDs compare as numbers; an ID that is still not
                // numeric makes Convert.ToInt32 throw.
                _tid = Convert.ToInt32(dr[IDFiled].ToString().Replace("*", ""));
                if ((_tid > vr))
                    vr = _tid;
            }
            return vr;
        }
    }
}
