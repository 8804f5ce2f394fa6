/*
 * Serves an admin form that creates or edits one group-buy promotion together with its price
 * ladder of quantity and price tiers. On the first request, Page_Load loads the categories, and
 * when the query string id is an integer it also loads the stored promotion. BindData then puts
 * the tier table into ViewState["PanelView"], which every later postback reads and changes in
 * place. The tier buttons tag each row's _OP column with INS, UPD or DEL and give unsaved rows IDs
 * prefixed with "*", while InitGroupBuyCondition shows a filtered copy. btnAddSubmit_Click
 * validates the form, builds a GroupBuy with GetSource and passes it with the whole tier table to
 * InsertGroupBuy or UpdateGroupBuy.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Control;
using BrineRio.Config;

namespace BrineRio.Admin
{
    public partial class Promotions_GroupBuy_Operate : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Casts the request's profile to DefaultProfile, so the cast throws if the configured
        /// profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }
        /// <summary>
        /// Exposes the HttpApplication serving the current request, taken from the page's Context.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// 请求参数id
        /// </summary>
        private string strRequestID = "";
        #region 页面事件
        /// <summary>
        /// BODY ONLOAD
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Setup runs only on the first request, because on postbacks the tier table and the
            // field values come back from ViewState, and running it again would throw away unsaved
            // tier edits.
            if (!IsPostBack)
            {
                string VirtualPath = "";
                // The configured virtual path goes into the picture button's client script, after
                // the editor's ID, as the second argument of OpenDialogPageForFckEdit.
                BrineRio.Config.BaseConfigInfo mc = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig();
                VirtualPath = mc.VirtualPath;   
                //编辑器打开服务器图片对话框
                btnSelectPicture.Attributes.Add("onclick", "return OpenDialogPageForFckEdit('" + txtContent.ID + "', '" + VirtualPath + "');");
                //加载商品分类
                DataTable dt = DatabaseProvider.GetInstance().GetCategoryAll();
                dt = utils.OrderData(dt, false, false);
                // Category 0 is passed as the selection, so a category row is preselected only if
                // its id is 0.
                ChangeDDLShowType(ddlCategoryIdFit, dt, 0);
                lkReturn.NavigateUrl = Resources.PageFlow.Promotions_GroupBuy_Operate_Return;
                // BindData fills this key again; if its condition query throws, the key stays null
                // and the tier grid is left unbound.
                this.ViewState["PanelView"] = null;
                BindData();
                // Must run after BindData, because it renders the table that BindData stored.
                InitGroupBuyCondition();    //初始化价格区间显示
            }
        }
        /// <summary>
        /// 绑定页面数据
        /// </summary>
        private void BindData()
        {
            try
            {
                // An empty IsEdit means add mode. It becomes "0" only once a stored promotion has
                // loaded, and btnAddSubmit_Click reads it to choose between insert and update.
                IsEdit.Value = "";
                try 
                {
                    // When the id parameter is absent the indexer returns null and ToString
                    // throws, and the catch turns that into add mode.
                    strRequestID = Request.QueryString["id"].ToString();
                }
                catch 
                {
                    strRequestID = "";
                }
                if (utils.IsInt32(strRequestID))
                {
                    // Row 0 is read directly. If the search returns no rows, the outer catch
                    // clears strRequestID, so the page shows in add mode with no tier table
                    // stored.
                    DataTable dtable = DatabaseProvider.GetInstance().GetGroupBuySearch(Convert.ToInt32(strRequestID), "", "", "", "", "", "", "");
                    txtName.Text = dtable.Rows[0]["Name"].ToString();
                    imgSrcDetail.Value = dtable.Rows[0]["SrcDetail"].ToString();
                    imgSrcList.Value = dtable.Rows[0]["SrcList"].ToString();
                    txtPrice.Value = dtable.Rows[0]["Price"].ToString();
                    txtMarketPrice.Value = dtable.Rows[0]["MarketPrice"].ToString();
                    txtProductName.Text = dtable.Rows[0]["ProductName"].ToString();
                    // Must come after txtProductName is filled, because InitProductList filters
                    // products by that text before it selects the stored ProductID.
                    InitProductList(dtable.Rows[0]["ProductID"].ToString());
                    // Dates are shown as yyyy-MM-dd with no time; GetSource later stretches the
                    // end date to the last second of that day.
                    txtStartDate.Text = Convert.ToDateTime(dtable.Rows[0]["StartDate"]).ToString("yyyy-MM-dd");
                    txtEndDate.Text = Convert.ToDateTime(dtable.Rows[0]["EndDate"]).ToString("yyyy-MM-dd");
                    txtMaxCount.Value = dtable.Rows[0]["MaxCount"].ToString();
                    txtStorage.Value = dtable.Rows[0]["Storage"].ToString();
                    txtNeedPrice.Value = dtable.Rows[0]["NeedPrice"].ToString();
                    txtScore.Value = dtable.Rows[0]["Score"].ToString();
                    txtContent.Text = dtable.Rows[0]["Content"].ToString();
                    IsEdit.Value = "0";
                }
                else
                {
                    // A new promotion defaults to a window from today to one month later.
                    // AddMonths keeps the day number and clamps it to the length of the target
                    // month.
                    txtStartDate.Text = DateTime.Today.ToString("yyyy-MM-dd");
                    txtEndDate.Text = DateTime.Today.AddMonths(1).ToString("yyyy-MM-dd");
                }
                try
                {
                    // An empty id becomes "0", so the condition query also runs for a new
                    // promotion. The table it returns is the working tier table, and new INS rows
                    // are built from its columns.
                    if (strRequestID.Length==0) strRequestID="0";
                    DataTable dt=DatabaseProvider.GetInstance().GetGroupBuyCondition(strRequestID);
                    // Every tier handler reads this table's ID, Count, Price and _OP columns, and
                    // the save step sends it whole.
                    this.ViewState["PanelView"] = dt;
                }
                catch
                {
                    utils.JsAlert(Resources.Resource.NoData);
                }

            }
            catch
            {
                strRequestID = "";
            }
            // The add and edit captions follow IsEdit, so exactly one of the two labels is shown.
            lblAdd.Visible = IsEdit.Value.Length == 0;
            lblEdit.Visible = IsEdit.Value.Length != 0;
            // In edit mode EditID holds the numeric id; in add mode it holds "0" because of the
            // substitution above. btnAddSubmit_Click passes it to UpdateGroupBuy.
            this.EditID.Value = strRequestID;
        }
        /// <summary>
        /// 初始化商品列表(根据商品名称对商品列表进行模糊查询)
        /// </summary>
        /// <param name="SelectID">初始化选中项ID</param>
        private void InitProductList(string SelectID)
        {
            // The list is filtered by whatever text txtProductName holds when this runs.
            string productName=this.txtProductName.Text.Trim();
            try
            {
                ListItem li = null;
                // The prompt item's value is -1, which btnAddSubmit_Click rejects as "no product
                // chosen".
                ControlOperate.InitDropDownList(ddlProduct, Resources.Resource.PleaseSelect, "-1");
                DataTable dt = DatabaseProvider.GetInstance().GetProductSearch(productName, "", "", "", "", "", "", "", "", "", "", "");
                foreach (DataRow dr in dt.Rows)
                {
                    li = new ListItem();
                    li.Text = dr["Name"].ToString();
                    li.Value = dr["ID"].ToString();
                    ddlProduct.Items.Add(li);
                }
                // If SelectID is not among the matching products, setting SelectedValue throws and
                // the catch reports a product-list failure.
                if (SelectID.Length != 0)
                    ddlProduct.SelectedValue = SelectID;   //初始化选中项ID
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrInitProductFail);
            }
        }
        /// <summary>
        /// 商品分类选择下接框显示分类方式调整
        /// </summary>
        /// <param name="ddl"></param>
        /// <param name="dt"></param>
        /// <param name="categoryid"></param>
        private void ChangeDDLShowType(System.Web.UI.WebControls.DropDownList ddl, DataTable dt, int categoryid)
        {
            //绑定数据
            ddl.DataSource = dt;
            // The field names are lowercase, matching the columns of the category table.
            ddl.DataTextField = "name";
            ddl.DataValueField = "id";
            ddl.DataBind();

            // Item i is styled from dt.Rows[i], which relies on DataBind creating one item per
            // row, in table order.
            for (int i = 0; i < ddl.Items.Count; i++)
            {
                // A level-n row gets n-1 "┉" marks and then a leading "┝". For example, level 3
                // shows "┝┉┉Name", level 1 shows "┝Name" and level 0 stays bare.
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                {
                    for (int j = 1; j < int.Parse(dt.Rows[i]["level"].ToString()); j++)
                    {
                        ddl.Items[i].Text = "┉" + ddl.Items[i].Text;
                    }
                }
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 0)
                {
                    ddl.Items[i].Text = "┝" + ddl.Items[i].Text;
                }
                // Selects the item whose id equals categoryid; the Items loop ties item positions
                // to row positions.
                if (int.Parse(ddl.Items[i].Value) == categoryid)
                {
                    ddl.SelectedIndex = i;
                }
            }
            // The prompt is inserted only after the loop so that the item and row indexes above
            // stay aligned; its value is "0".
            ddl.Items.Insert(0, Resources.Resource.PleaseSelect);
            ddl.Items[0].Value = "0";
        }
        /// <summary>
        /// 点中搜索按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnProduct_Click(object sender, System.EventArgs e)
        {
            //参数
            string SearchKey = utils.CheckStr(txtSearchFitName.Text);
            // When the prompt is still chosen, "0" is passed as the category.
            string categoryid = ddlCategoryIdFit.SelectedValue;
            //获取商品列表
            DataView dv = DatabaseProvider.GetInstance().GetProductSearch(SearchKey, "", categoryid, "", "", "", "", "", "", "", "", "", "", "").DefaultView;
            //将数据源传入列表控件
            ddlProduct.DataSource = dv;
            // Rebinding replaces all of ddlProduct's items with the search result, including the
            // -1 prompt that InitProductList added.
            ddlProduct.DataTextField = "name";
            ddlProduct.DataValueField = "id";
            ddlProduct.DataBind();
        }
        protected void rblIsShowPic_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value "1" enables the product picker and any other value disables it; GetSource
            // sets ProductID only in the "1" case.
            bool ischecked = rblIsShowPic.SelectedValue == "1" ? true : false;
            ddlProduct.Enabled = ischecked;
            txtProductName.Enabled = ischecked;
            btnProduct.Enabled = ischecked;
        }
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(Resources.PageFlow.Promotions_GroupBuy_Operate_Return);
        }
        #region 团购设置
        /// <summary>
        /// 初始化数量价格阶梯
        /// </summary>
        private void InitGroupBuyCondition()
        {
            // Binds a copy, so rows marked DEL are hidden from the grid but stay in the ViewState
            // table that the save step sends.
            DataTable dt = (DataTable)this.ViewState["PanelView"];
            if (dt != null)
            {
                dt = dt.Copy();
                // Walks backwards so that RemoveAt does not shift rows that have not been visited
                // yet.
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    if (dt.Rows[i]["_OP"].ToString() == "DEL") dt.Rows.RemoveAt(i);
                }
                this.GridViewShow.DataSource = dt.DefaultView;
                this.GridViewShow.DataBind();
            }
        }

        protected void btnAdd1_Click(object sender, EventArgs e)
        {
            // The mode flag that btnSetPrice_Click reads to decide whether to add a row or change
            // one.
            this.PanelOperate.Value = "INS";
            this.pnlOperate.Visible = true;
        }
        protected void btnEdit1_Click(object sender, EventArgs e)
        {
            // CheckedIDS holds the selected tier ID posted from the client. It is matched as text
            // against the ID column, so "*"-prefixed unsaved rows match too.
            string KeyID=this.CheckedIDS.Value;
            DataTable theSource = (DataTable)(this.ViewState["PanelView"]);
            this.pnlOperate.Visible = true;
            try
            {
                // Without a table the panel stays open and the mode flag keeps its old value.
                if (theSource == null) return;
                foreach (DataRow r in theSource.Rows)
                {
                    if (r["ID"].ToString() == KeyID)
                    {
                        this.txtBuyCount.Value = r["Count"].ToString();
                        this.txtBuyPrice.Value = r["Price"].ToString();
                        break;
                    }
                }
                // The mode switches to UPD even when no row matched KeyID, in which case the
                // inputs keep their previous values.
                this.PanelOperate.Value = "UPD";
            }
            catch
            {
                // Any failure while reading the row closes the panel again.
                this.pnlOperate.Visible = false;
            }
        }
        protected void btnDel_Click(object sender, System.EventArgs e)
        {
            string KeyID = "";  //主键ID临时变量
            string KeyOP = "";  //主键操作临时变量
            int M, N;              //循环变量
            DataTable theSource = null;
            //接受前台传来的ID串
            string IDS = this.CheckedIDS.Value;
            // The client sends a comma-separated list such as "3,*5".
            string[] sArray = IDS.Split(new Char[] { ',' });
            this.PanelOperate.Value = "DEL";
            // 判断数据表集合是否为空
            theSource = (DataTable)(this.ViewState["PanelView"]);
            if (theSource != null)
            {
                // Runs backwards because matching rows may be removed inside the loop.
                for (M = theSource.Rows.Count - 1; M >= 0; M--)
                {
                    KeyID = theSource.Rows[M]["ID"].ToString();
                    KeyOP = theSource.Rows[M]["_OP"].ToString();
                    for (N = 0; N < sArray.Length; N++)
                    {
                        // N stops before sArray.Length only when this row's ID is in the selected
                        // list.
                        if (KeyID == sArray[N]) break;
                    }
                    if (N < sArray.Length)
                    {
                        // Rows with a "*" ID were never saved, so they are dropped. Stored rows
                        // are kept and marked DEL, so the table passed at save still carries them.
                        if (theSource.Rows[M]["ID"].ToString().Substring(0, 1) == "*")
                            theSource.Rows.RemoveAt(M);
                        else
                            theSource.Rows[M]["_OP"] = "DEL";
                    }
                }
            }
            // Rebinding shows the grid without the dropped rows and the rows now marked DEL.
            InitGroupBuyCondition();
            this.pnlOperate.Visible = false;
        }
        protected void btnSetPrice_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Keeps a tier's price within the group price and its count within MaxCount. The
                // empty catch means unparsable values skip these two checks and fall through to
                // the TryParse test below.
                if (Convert.ToDecimal(txtBuyPrice.Value) > Convert.ToDecimal(this.txtPrice.Value))
                {
                    utils.JsAlert("享受价格不能大于团购价！");
                    return;
                }
                if (Convert.ToInt32(this.txtBuyCount.Value) > Convert.ToInt32(this.txtMaxCount.Value))
                {
                    utils.JsAlert("价格阶梯数量不能大于限购数量！");
                    return;
                }
            }
            catch
            { }

            DataTable theSource = null;
            // In UPD mode this is still the row ID chosen in btnEdit1_Click, and it is used to
            // exclude that row from the duplicate checks.
            string EditID = this.CheckedIDS.Value.Trim();

            theSource = (DataTable)(this.ViewState["PanelView"]);
            if (theSource == null) return;
            // A blank or non-numeric count or storage value is rejected with the same message.
            int buyCount, storage;
            // A tier's count must not exceed storage; for example, storage 100 and count 120 are
            // rejected.
            if (!int.TryParse(this.txtBuyCount.Value, out buyCount) || !int.TryParse(this.txtStorage.Value, out storage) || buyCount > storage)
            {
                utils.JsAlert(Resources.Resource.MsgErr_Promotions_GroupBuy_Operate_04);
            }
            else
            {
                if (this.PanelOperate.Value == "INS")
                {
                    // 判断ID集合中是否存在与传来的ID，如存在则返回
                    string strID = "";
                    DataRow newRow = null;
                    foreach (DataRow r in theSource.Rows)
                    {
                        // Duplicates are found by comparing the stored value's text with the typed
                        // text, so a count or price already used by any row, including rows marked
                        // DEL, blocks the insert.
                        if (r["Count"].ToString() == this.txtBuyCount.Value)
                        {
                            utils.JsAlert(Resources.Resource.ThisConditionIsExists);
                            return;
                        }
                        if (r["Price"].ToString() == this.txtBuyPrice.Value)
                        {
                            utils.JsAlert("价格不能重复输入！");
                            return;
                        }
                    }
                    // GetVrMaxId ignores the "*" prefix, so rows "3" and "*4" give "*5", and an
                    // empty table gives "*1".
                    strID = Convert.ToString(GetVrMaxId(theSource, "ID") + 1);
                    newRow = theSource.NewRow();
                    newRow["ID"] = "*" + strID;
                    newRow["Price"] = Convert.ToDecimal(this.txtBuyPrice.Value);
                    newRow["Count"] = Convert.ToUInt32(this.txtBuyCount.Value);
                    newRow["_OP"] = "INS";
                    theSource.Rows.Add(newRow);
                }
                else if (this.PanelOperate.Value == "UPD")
                {
                    foreach (DataRow r in theSource.Rows)
                    {
                        // The row being edited is skipped, so keeping its own count or price is
                        // not treated as a duplicate.
                        if (r["Count"].ToString() == this.txtBuyCount.Value && r["ID"].ToString() != EditID)
                        {
                            utils.JsAlert(Resources.Resource.ThisConditionIsExists);
                            return;
                        }
                        if (r["Price"].ToString() == this.txtBuyPrice.Value && r["ID"].ToString() != EditID)
                        {
                            utils.JsAlert("价格不能重复输入！");
                            return;
                        }
                    }
                    if (this.txtBuyPrice.Value == "1")
                    {
                        utils.JsAlert("价格填写错误！");
                        return;
                    }
                    foreach (DataRow r in theSource.Rows)
                    {
                        //匹配ID列
                        if (r["ID"].ToString() == EditID)
                        {
                            r["Price"] = Convert.ToDecimal(this.txtBuyPrice.Value);
                            r["Count"] = Convert.ToUInt32(this.txtBuyCount.Value);
                            // Unsaved "*" rows keep _OP INS, so they are still inserted at save;
                            // only stored rows become UPD.
                            if (r["ID"].ToString().Substring(0, 1) != "*")
                            {
                                r["_OP"] = "UPD";
                            }
                        }
                    }
                }
                // Rebinds from the changed table and closes the entry panel only after a
                // successful add or update.
                InitGroupBuyCondition();
                this.pnlOperate.Visible = false;
            }
        }
        #endregion
        #endregion

        #region 保存修改
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run in order and stop at the first failure, each with its own alert.
                if (string.IsNullOrEmpty(txtStartDate.Text))
                {
                    utils.JsAlert("团购开始时间不能为空！");
                    return;
                }
                if (string.IsNullOrEmpty(txtEndDate.Text))
                {
                    utils.JsAlert("团购结束时间不能为空！");
                    return;
                }
                // Read before the checks, because the tier-count test below needs it.
                DataTable dt = (DataTable)this.ViewState["PanelView"];
                if (ddlProduct.SelectedValue == "-1")
                {
                    utils.JsAlert("请选择商品！");
                    return;
                }
                // Convert.ToInt32 throws on blank or non-numeric storage or max count, and the
                // outer catch then shows the generic failure message.
                if (Convert.ToInt32(txtStorage.Value) < Convert.ToInt32(txtMaxCount.Value))
                {
                    // Points ActCtrl at the field the message is about before the alert.
                    ActCtrl.ControlID = txtMaxCount.ID;
                    utils.JsAlert(Resources.Resource.MsgErr_Promotions_GroupBuy_Operate_01);  //限购数量不能大于库存量！
                    return;
                }
                if (Convert.ToInt32(txtMaxCount.Value) <= 0)
                {
                    ActCtrl.ControlID = txtMaxCount.ID;
                    utils.JsAlert(Resources.Resource.MsgErr_Promotions_GroupBuy_Operate_05);
                    return;
                }
                // Rows marked DEL still count here, because the ViewState table keeps them.
                if (dt == null || dt.Rows.Count == 0)
                {
                    ActCtrl.ControlID = btnAdd1.ID;
                    utils.JsAlert(Resources.Resource.MsgErr_Promotions_GroupBuy_Operate_02);  //为确保本次活动成功，请设置价格阶梯！
                    return;
                }
                // The two dates are compared as whole days, so a start and end on the same day
                // pass.
                if (Convert.ToDateTime(txtEndDate.Text) < Convert.ToDateTime(txtStartDate.Text))
                {
                    ActCtrl.ControlID = txtEndDate.ID;
                    utils.JsAlert(Resources.Resource.MsgErr_Promotions_GroupBuy_Operate_03);  //结束时间不能小于开始时间！
                    return;
                }
                // IsEdit, set in BindData, chooses the path: empty means insert and any value
                // means update.
                if (IsEdit.Value.Length == 0)
                {
                    DatabaseProvider.GetInstance().InsertGroupBuy(GetSource(), dt);
                    RecordAdminLogForAdd();
                    utils.ShowSuccess(Resources.Resource.GoOnADD, "Promotions_GroupBuy_Operate.aspx", Resources.Resource.ReturnList, Resources.PageFlow.Promotions_GroupBuy_Operate_Return);
                }
                else
                {
                    // EditID holds the id that BindData loaded.
                    string ID = EditID.Value;
                    DatabaseProvider.GetInstance().UpdateGroupBuy(GetSource(), dt, ID);
                    RecordAdminLog("Add", "ID={" + ID + "}");
                    // The success prompt offers a link back to this page with the same id for
                    // further editing.
                    utils.ShowSuccess(Resources.Resource.GoOnEdit, "Promotions_GroupBuy_Operate.aspx?id=" + ID, Resources.Resource.ReturnList, Resources.PageFlow.Promotions_GroupBuy_Operate_Return);
                }
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }
        /// <summary>
        /// 赋值
        /// </summary>
        private GroupBuy GetSource()
        {
            GroupBuy readSource = new GroupBuy();
            readSource.Name = txtName.Text.Trim();
            readSource.SrcList = imgSrcList.Value;
            readSource.SrcDetail = imgSrcDetail.Value;
            // Convert.ToDecimal throws on a blank price, and btnAddSubmit_Click's catch reports
            // it.
            readSource.Price = Convert.ToDecimal(txtPrice.Value);
            readSource.MarketPrice = Convert.ToDecimal(txtMarketPrice.Value);
            // ProductID is filled only when the picker option "1" is chosen; otherwise it keeps
            // GroupBuy's default.
            readSource.IsShowPro =  Convert.ToInt32(rblIsShowPic.SelectedValue);
            if (readSource.IsShowPro == 1)
                readSource.ProductID = Convert.ToInt32(ddlProduct.SelectedValue);
            readSource.StartDate = Convert.ToDateTime(txtStartDate.Text);
            // The entered day at midnight plus 24 hours minus one second gives 23:59:59 of that
            // day, so the last day is included.
            readSource.EndDate = Convert.ToDateTime(txtEndDate.Text).AddHours(24).AddSeconds(-1);  //结束时间加23：59：59
            readSource.MaxCount = Convert.ToInt32(txtMaxCount.Value);
            readSource.Storage = Convert.ToInt32(txtStorage.Value);
            readSource.NeedPrice = Convert.ToDecimal(txtNeedPrice.Value);
            //程序暂只支持取整
            readSource.Score = Convert.ToInt32(txtScore.Value.Split('.')[0]);
            readSource.Content = txtContent.Text.Trim();
            return readSource;
        }
        #endregion
        /// <summary>
        /// 取最大ID
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="IDFiled">字段名</param>
        /// <returns></returns>
        private long GetVrMaxId(DataTable dt, string IDFiled)
        {
            // Starting at 0 means an empty table returns 0 and the first new row gets "*1".
            long lngID = 0;
            long lngSID=0;;
            foreach (DataRow r in dt.Rows)
            {
                // Each value is parsed with Convert.ToInt32 after the "*" is stripped, so an ID
                // beyond the int range throws even though the result is a long.
                lngSID = Convert.ToInt32(r[IDFiled].ToString().Replace("*", ""));
                if (lngSID > lngID) lngID = lngSID;
            }
            return lngID;
        }
    }
}
