/*
 * Drives the admin form for adding, copying or editing one product. On the first GET it reads the
 * `id` and `act` query values, builds the cascading category picker, the history list from the
 * HistoryCategory cookie and the lookup lists. For an existing product it also fills every field
 * from the database; for a new one it prepares defaults such as a date-based number and the next
 * sort value. A category must be picked before the product area is shown. Postback handlers hold
 * related products, fittings, articles and extension categories in list boxes until Add or Edit
 * writes the product row and then rebuilds its variants, member prices, properties, images and
 * link rows.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Xml;
using BrineRio.Common;
using BrineRio.Data;
using System.Collections.Generic;

namespace BrineRio.Admin
{
    public partial class Product_Product_Operate : BrineRio.Web.UI.AdminPage, System.Web.SessionState.IRequiresSessionState
   
    {
        #region 页面变量

        /// <summary>
        /// 页面中需要使用到的字符串
        /// 在页面中使用生产的JS脚本时用到
        /// </summary>
        public string id = string.Empty;
        /// <summary>
        /// Script call written into the page to open a tab. It is always of the form
        /// "change_option(11,n);", where n comes from tabID on the first load or the TabId form
        /// field on postback, and falls back to 1.
        /// </summary>
        public string jsstr = string.Empty;
        /// <summary>
        /// Filled only on postback with an IsDefault call. The RadionID form value is passed
        /// through HttpUtility.JavaScriptStringEncode before it is put inside the single-quoted
        /// argument.
        /// </summary>
        public string DefaultStr = string.Empty;
        /// <summary>
        /// The act query value, or "" when absent. "change" and "score" each hide one row and
        /// reveal another in Page_Load, force IsChangedBuy or IsChanged to 1 in Getinfo, and pick
        /// the manage page used in the success links.
        /// </summary>
        private string act = string.Empty;
        /// <summary>
        /// VirtualPath followed by "weblogin" when the configured Language is "MsSql", otherwise by
        /// the Language value itself. It is rebuilt on every request.
        /// </summary>
        protected string adminPath = string.Empty;
        /// <summary>
        /// Set to true only by bindTrueProduct, when the product being edited already has variant
        /// rows. It stays false for new products and for products without variants.
        /// </summary>
        protected bool hasTrue=false;
        /// <summary>
        /// VirtualPath from the real base config, read again on every request.
        /// </summary>
        public string BaseConfigPath;
        /// <summary>
        /// The HistoryCategory cookie, shared by Page_Load, ShowProductArea and
        /// btnClearCookies_Click. Its value is either empty or a comma-wrapped id list such as
        /// ",12,40,".
        /// </summary>
        public HttpCookie cookie;
        /// <summary>
        /// Parts of CC_Config.config split on '$'. Only index 1 is read: "1" makes btn_CC visible,
        /// so the file must contain at least one '$'. Filled on the first GET only.
        /// </summary>
        public string[] ccUID;
        /// <summary>
        /// Physical path of CC_Config.config, resolved relative to this page's folder.
        /// </summary>
        public string ccConfigPath;
        #endregion

        #region 页面事件函数

        /// <summary>
        /// 页面初始化，同时判断是否登录
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The base page's login check runs before any query value, cookie or database read is
            // used.
            base.IsLogin();
            BrineRio.Config.BaseConfigInfo config = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig();
            this.BaseConfigPath = config.VirtualPath;
            this.adminPath = this.BaseConfigPath + ((config.Language == "MsSql") ? "weblogin" : config.Language);
            // "0" means a new product; any other value is treated as an existing product id.
            // BindData indexes the first row of the result, so an unknown id fails there.
            id = Request.QueryString["id"] == null ? "0" : Request.QueryString["id"];
            act = Request.QueryString["act"] == null ? "" : Request.QueryString["act"];

            // Read on every request, postbacks included, because ShowProductArea and
            // btnClearCookies_Click change this same object and add it back to the response.
            cookie = Request.Cookies["HistoryCategory"];
            if (cookie == null)
            {
                cookie = new HttpCookie("HistoryCategory");
                cookie.Value = "";
                // A newly created empty history cookie lasts one day. ShowProductArea re-adds the
                // same object, keeping whatever expiry it carries.
                cookie.Expires = DateTime.Now.AddDays(1);
                Response.Cookies.Add(cookie);
            }
            // Everything in this branch runs only on the first GET. List contents, selections and
            // hidden values then come back from view state on postbacks.
            if (!IsPostBack)
            {
                this.ccConfigPath = Server.MapPath("../config/CC_Config.config");
                // ReadAllText takes the whole file as UTF-8. The parts array is used only for the
                // flag at index 1.
                this.ccUID = File.ReadAllText(ccConfigPath,Encoding.UTF8).Split('$');
                if (ccUID[1].Equals("1")) btn_CC.Visible = true;
                this.BindCategoryData();
                if (cookie.Value != "")
                {
                    // The first and last characters are cut off before splitting. For example
                    // ",12,40," becomes "12,40", which splits into ["12","40"]. Each id other than
                    // "0" is added with its full category path as text, at position i, so the list
                    // keeps the cookie's order.
                    string[] cookievalue = cookie.Value.Substring(1, cookie.Value.Length - 2).Split(',');
                    for (int i = 0; i < cookievalue.Length; i++)
                    {
                        if (cookievalue[i] != "0")
                        {
                            System.Web.UI.WebControls.ListItem listitem = new System.Web.UI.WebControls.ListItem();
                            listitem.Text = GetCategoryName(cookievalue[i]);
                            listitem.Value = cookievalue[i];
                            ddlHistoryCategory.Items.Insert(i, listitem);
                        }
                    }
                    // The history drop-down, its label and both buttons are shown only when the
                    // cookie holds something.
                    btnHistoryConfirm.Visible = true;
                    btnClearCookies.Visible = true;
                    ddlHistoryCategory.Visible = true;
                    lblHistoryCategory.Visible = true;
                }
                // Edit path: BindData loads the record, then ChangeControlStatus swaps the Add
                // controls for the Edit controls. The else branch prepares an empty form instead.
                if (id != "0")
                {
                    this.BindData();
                    this.ChangeControlStatus();
                }
                else
                {
                    // Units use the name column as both text and value, with "0" as the
                    // please-select value.
                    DataView dvUnit = DatabaseProvider.GetInstance().GetUnit().DefaultView;
                    utils.BindSelect(ddlStorageUnit, dvUnit, Resources.Resource.PleaseSelect, "0", "name", "name");

                    // A categoryid in the query skips the category step. The product area opens at
                    // once for that category, with its brand, fitting-type and property lists.
                    if (Request.QueryString["categoryid"] != "" && Request.QueryString["categoryid"] != null)
                    {
                        HiddenCategoryID.Value = Request.QueryString["categoryid"];
                        lblCategoryName.Text = GetCategoryName(Request.QueryString["categoryid"]);
                        ProductArea.Visible = true;
                        CategoryArea.Visible = false;
                        BindBrandProType(HiddenCategoryID.Value);
                    }
                    else
                    {
                        // An empty DataView gives the brand and fitting-type lists only the
                        // please-select item with value "0". ShowProductArea or
                        // btnHistoryConfirm_Click fills them later through BindBrandProType.
                        DataView dv = new DataView();
                        //绑定品牌、类型
                        utils.BindSelect(ddlBrandId, dv, Resources.Resource.PleaseSelect, "0");
                        utils.BindSelect(ddlFitType, dv, Resources.Resource.PleaseSelect, "0");
                    }
                    //绑定搜索关联产品下拉列表
                    DataTable dt = DatabaseProvider.GetInstance().GetCategoryAll();
                    // The same ordered category table feeds the related-product search, the
                    // fitting search and the extension-category list box. ChangeDDLShowType and
                    // ChangeLBShowType indent each item by that row's level.
                    dt = utils.OrderData(dt, false, false);
                    ChangeDDLShowType(ddlCategoryID_R, dt, 0);
                    //绑定搜索配件的下拉列表
                    ChangeDDLShowType(ddlCategoryIdFit, dt, 0);
                    //绑定扩展类目绑定listbox
                    ChangeLBShowType(lbNonExtendCategory, dt);
                    //绑定搜索关联文章下拉列表
                    DataTable dtarticle = DatabaseProvider.GetInstance().GetArticleCategoryAll(-1);
                    dtarticle = utils.OrderData(dtarticle, false, false);
                    //绑定会员价格
                    DataTable dtUser = DatabaseProvider.GetInstance().GetUserGroupAll();
                    // The grid is bound to user groups plus an empty Price column, so a new
                    // product shows one price row per group. btnAdd_Click later reads the
                    // MemberLevelPrice text box of each row.
                    dtUser.Columns.Add("Price", typeof(string));
                    GridViewUserGroup.DataSource = dtUser.DefaultView;
                    GridViewUserGroup.DataBind();

                    //设置默认排序值
                    this.txtOrderId.Text = (DbHelper.GetMaxID("OrderId", "Web_Product") + 1).ToString();
                    DataView dvType = DatabaseProvider.GetInstance().GetProductType().DefaultView;
                    // Product types are bound with "" as the please-select value and "0" requested
                    // as the selection. Getinfo maps "" back to type 0.
                    utils.BindSelect(ddlProductType, dvType, Resources.Resource.PleaseSelect, "", "Name", "Id", "0");
                    //获得默认的商品编号
                    this.txtNumber.Text = GetProductrNumberByDate();
                    // The number dialog gets category "0" on a new product; BindData passes the
                    // real category id instead.
                    btnEditNumber.Attributes.Add("onclick", "OpenDialogProductNumber('txtNumber','0')");
                }
                // Both "" and a missing tabID give "1", and a non-numeric value falls back to 1
                // after TryParse. For example tabID=3 yields "change_option(11,3);".
                string str = Request.QueryString["tabID"] == "" ? "1" : Request.QueryString["tabID"];
                str = str == null ? "1" : str;
                int tabId;
                if (!int.TryParse(str, out tabId)) tabId = 1;
                jsstr = "change_option(11," + tabId + ");";

                // The client confirm cancels the postback when the user declines the
                // CategoryInfoLost warning.
                btnEditCategory.Attributes.Add("OnClick", "if(confirm('" + Resources.Resource.CategoryInfoLost + "')){return true;}else{return false;}");

                // Runs last on the first load, so the config file can hide rows that the binding
                // above has just made visible.
                ChangeHtmlControlStatus();
            }
            else
            {
                // On postback the active tab comes from the TabId form field rather than the
                // query, with the same fallback to 1.
                string str = Request.Form["TabId"] == "" ? "1" : Request.Form["TabId"];
                str = str == null ? "1" : str;
                int tabId;
                if (!int.TryParse(str, out tabId)) tabId = 1;
                jsstr = "change_option(11," + tabId + ");";
                DefaultStr = "IsDefault('" + HttpUtility.JavaScriptStringEncode(Request.Form["RadionID"]) + "')"; 
            }
            //绑定标签
            System.Web.UI.HtmlControls.HtmlInputButton btn;
            // Tag buttons are dynamic controls, so they are built on every request, postbacks
            // included. Each gets the ID "tagButton" plus the tag id and calls SetTag with its own
            // caption when clicked.
            DataTable tagTable = DatabaseProvider.GetInstance().GetTagsAll();
            foreach (DataRow tag in tagTable.Rows)
            {
                btn = new System.Web.UI.HtmlControls.HtmlInputButton();
                btn.ID = "tagButton" + tag["id"].ToString();
                btn.Attributes.Add("value",tag["Name"].ToString());
                btn.Attributes.Add("onclick", "SetTag(this,this.value)");
                btn.Attributes.Add("style", "margin-right:2px;cursor:hand;");
                TagPanel.Controls.Add(btn);
            }
            // "change" hides trChangeProduct and reveals trIsChangedBuy by removing its inline
            // style. "score" does the same for trScoreChange and trIsChanged.
            if (act == "change")
            {
                trChangeProduct.Visible = false;
                trIsChangedBuy.Attributes.Remove("style");
            }
            else if (act == "score")
            {
                trScoreChange.Visible = false;
                trIsChanged.Attributes.Remove("style");
            }
        }
         
             

        #endregion

        #region 初始化数据
        /// <summary>
        /// 根据分类ID绑定分类数据
        /// </summary>
        /// <param name="id"></param>
        private void BindCategoryDateById(string id)
        {
            // When the category is not found, family stays empty and splits to a single element.
            // Then only the first menu column is bound, with this id.
            string family = string.Empty;
            DataTable dtCategory = DatabaseProvider.GetInstance().GetCategoryById(id);
            if (dtCategory.Rows.Count != 0)
            {
                family = dtCategory.Rows[0]["family"].ToString();
            }

            // For a family value such as ",3,8," the split gives ["","3","8",""]. The loop binds
            // "3" at level 0 and "8" at level 1. The id itself is then marked at level 2 (Length -
            // 2), which rebuilds the selection path column by column.
            string[] familys = family.Split(',');
            if (familys.Length == 1)
            {
                BindCategoryMenu(id, "0", "0");
            }
            else
            {
                for (int i = 1; i < familys.Length - 1; i++)
                {
                    BindCategoryMenu(familys[i], (i - 1).ToString(), "0");
                }
                BindCategoryMenu(id, (familys.Length - 2).ToString(), "0");
            }
            // The hidden id is what ShowProductArea and Getinfo read as the chosen category.
            HiddenCategoryID.Value = id;
        }

        /// <summary>
        /// 绑定分类菜单
        /// </summary>
        private void BindCategoryData()
        {
            //绑定一级分类
            DataTable dt = DatabaseProvider.GetInstance().GetMaxCategoryLevel();
            // Each item of rpCategory is one menu column, holding a level field and a CategoryList
            // repeater. The number of items is the number of rows GetMaxCategoryLevel returns.
            rpCategory.DataSource = dt;
            rpCategory.DataBind();

            //绑定第一个下拉菜单
            for (int i = 0; i < rpCategory.Items.Count; i++)
            {
                HiddenField hli = (HiddenField)rpCategory.Items[i].FindControl("level");
                // A column's level is its index, not a data value. BindCategoryMenu compares
                // against it to decide which column to mark, fill or clear.
                hli.Value = i.ToString();
                // Only the first column is filled here, with the children of parent "0". Deeper
                // columns stay empty until LinkClick calls BindCategoryMenu.
                if (hli.Value == "0")
                {
                    Repeater rp = (Repeater)rpCategory.Items[i].FindControl("CategoryList");
                    dt = DatabaseProvider.GetInstance().GetCategoryAllChild("0");
                    dt = CheckIsChild(dt);
                    rp.DataSource = dt;
                    rp.DataBind();
                    for (int j = 0; j < rp.Items.Count; j++)
                    {
                        HiddenField hidvalue = (HiddenField)rp.Items[j].FindControl("value");
                        HiddenField hidlevel = (HiddenField)rp.Items[j].FindControl("level");
                        HiddenField hidchildcount = (HiddenField)rp.Items[j].FindControl("childcount");
                        HtmlGenericControl divli = (HtmlGenericControl)rp.Items[j].FindControl("CateLi"); 
                        // Repeater item j is paired with table row j, so these hidden fields carry
                        // that row's id, level and childcount. LinkClick reads them back.
                        hidvalue.Value = dt.Rows[j]["id"].ToString();
                        hidlevel.Value = dt.Rows[j]["level"].ToString();
                        hidchildcount.Value = dt.Rows[j]["childcount"].ToString();
                    }
                }
            }
        }
        #endregion

        #region 步骤显示

        /// <summary>
        /// Moves from the category step to the product step and records the chosen category in the
        /// history cookie. The category is not checked here; CategorySubmit is enabled only for
        /// leaf categories in BindCategoryMenu.
        /// </summary>
        protected void ShowProductArea(object sender, EventArgs e)
        {
            ProductArea.Visible = true;
            CategoryArea.Visible = false;
            txtContent.Text = FckHidden.Value;//重新绑定FCK的值，解决FCK不能保持原始HTML的BUG

            lblCategoryName.Text = GetCategoryName(HiddenCategoryID.Value);

            // An empty cookie becomes ",12," for category 12. Otherwise the id is appended only
            // when ",12," is not already present, giving for example ",40,12,". The commas on both
            // sides keep 2 from matching inside 12.
            string value = cookie.Value;

            if (value == "")
            {
                cookie.Value = "," + HiddenCategoryID.Value + ",";
            }
            else
            {
                if (cookie.Value.IndexOf("," + HiddenCategoryID.Value + ",") == -1)
                {
                    cookie.Value = cookie.Value + HiddenCategoryID.Value + ",";
                }
            }
            // The changed cookie has to be added to the response again, or the browser keeps the
            // old value.
            Response.Cookies.Add(cookie);

            BindBrandProType(HiddenCategoryID.Value);
        }
        #endregion

        #region 分类显示
        //绑定分类菜单事件
        protected void LinkClick(object sender, EventArgs e)
        {            
            // The sender's parent is its repeater item, so FindControl returns the hidden fields
            // of the clicked entry only.
            LinkButton cl = (LinkButton)sender;
            HiddenField hl = (HiddenField)cl.Parent.FindControl("level");
            HiddenField hv = (HiddenField)cl.Parent.FindControl("value");
            HiddenField hc=(HiddenField)cl.Parent.FindControl("childcount");
            // The clicked id is stored even for categories that have children. Whether the user
            // can go on depends on CategorySubmit, which BindCategoryMenu enables only when
            // childcount is "0".
            HiddenCategoryID.Value = hv.Value;
            BindCategoryMenu(hv.Value, hl.Value,hc.Value);
        }

        //绑定分类菜单
        private void BindCategoryMenu(string id, string level, string childcount)
        {
            // Each column is handled by comparing its level with the clicked level. Equal marks
            // the clicked entry, one deeper is filled with the clicked category's children, and
            // anything deeper is emptied. For a click at level 1 on id 8, column 1 marks 8, column
            // 2 lists the children of 8 and columns 3 onward are cleared.
            for (int i = 0; i < rpCategory.Items.Count; i++)
            {
                HiddenField hli = (HiddenField)rpCategory.Items[i].FindControl("level");
                // Both level strings must be integers, or int.Parse throws.
                if (int.Parse(level) == int.Parse(hli.Value))
                {
                    Repeater Rp = (Repeater)rpCategory.Items[i].FindControl("CategoryList");
                    for (int j = 0; j < Rp.Items.Count; j++)
                    {
                        HtmlGenericControl divli = (HtmlGenericControl)Rp.Items[j].FindControl("CateLi");
                        // "Selected" is stripped from every entry of the column and then prefixed
                        // only to the matching one, so exactly one entry per column carries it.
                        divli.Attributes["class"]=divli.Attributes["class"].Replace("Selected","");
                        // The submit button is set inside the per-entry loop, so clicking in a
                        // column with no entries leaves it as it was.
                        if (childcount == "0")
                        {
                            CategorySubmit.Enabled = true;
                        }
                        else
                        {
                            CategorySubmit.Enabled = false;
                        }
                        HiddenField hidvalue = (HiddenField)Rp.Items[j].FindControl("value");
                        if (hidvalue.Value == id)
                        {
                            divli.Attributes["class"] = "Selected" + divli.Attributes["class"].ToString();

                        }
                    }
                }
                // Children are loaded only into the next column, and CheckIsChild sets their
                // keywords value before binding.
                if (int.Parse(level) + 1 == int.Parse(hli.Value))
                {
                    Repeater Rp = (Repeater)rpCategory.Items[i].FindControl("CategoryList");
                    DataTable dt = DatabaseProvider.GetInstance().GetCategoryAllChild(id);
                    Rp.DataSource = CheckIsChild(dt);
                    Rp.DataBind();
                }
                // Columns deeper than the next one are bound to an empty table, so no stale
                // choices from an earlier path stay on screen.
                if (int.Parse(level) + 1 < int.Parse(hli.Value))
                {
                    Repeater Rp = (Repeater)rpCategory.Items[i].FindControl("CategoryList");
                    Rp.DataSource = new DataTable();
                    Rp.DataBind();
                }
            }
        }

        //在分类列表的动态栏位中绑定关键字方便应用CSS
        private DataTable CheckIsChild(DataTable dt)
        {


            // The keywords column is reused as a CSS hook. It becomes " IsFather", with a leading
            // space so it can be appended to a class, when ChildCount is not "0", and ""
            // otherwise. The rows are changed in place and the same table is returned.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["ChildCount"].ToString() == "0")
                {
                    dt.Rows[i]["keywords"] = "";


                }

                else
                {
                    dt.Rows[i]["keywords"] = " IsFather";
                }

            }
            return dt;
        }
        #endregion

        #region 绑定数据

        //绑定数据
        private void BindData()
        {
            // The product must exist, because the next line reads its first row without a check.
            DataTable dt = DatabaseProvider.GetInstance().GetProductByID(id);
            BindCategoryDateById(dt.Rows[0]["Categoryid"].ToString());//绑定类别数据

            #region 绑定文本框
            // Each text box is filled from the column named by its ID without the "txt" prefix.
            // For example txtSeoTitle reads SeoTitle, so a text box added here needs a column with
            // the matching name.
            TextBox[] t = new TextBox[]{
                        txtName,txtShortName,txtStorage,txtNumber,txtOrderId,txtHitCount,
                        txtScore,txtBuyNum,txtShortContent,txtMemberPrice,
                        txtAlertCount,txtPresentPrice,txtChangeScore,txtNeedPrice,
                        txtContent,txtSeoTitle,txtVideoName,txtVideoUrl,txtVideoWidth,txtVideoHeight,txtSeoKeyWords,txtSeoDescription,
                        txtUnit,txtTags
                        };

            foreach (TextBox ti in t)
            {
                ti.Text = dt.Rows[0][ti.ID.Replace("txt", "")].ToString();
            }
            #endregion

            //绑定重量
            txtProductWeight.Text = dt.Rows[0]["Weight"].ToString();
            //绑定市场价
            txtProductMarketPrice.Text = dt.Rows[0]["MarketPrice"].ToString();
            // The hidden field keeps the raw HTML content, and ShowProductArea copies it back into
            // txtContent.
            FckHidden.Value = dt.Rows[0]["Content"].ToString();

            //绑定单选按钮组
            RadioButtonList[] rbl = new RadioButtonList[] { rblIsAlert, rblIsVirtual, rblIsChangedBuy, rblIsChanged, rblIsPresent };
            foreach (RadioButtonList li in rbl)
            {
                // The stored value is used as the item index. A stored IsAlert of 1 selects
                // Items[1], so each column must hold 0 or 1 for a two-item list.
                int i = int.Parse(dt.Rows[0][li.ID.Replace("rbl", "")].ToString());
                li.Items[i].Selected = true;
                // The row named like the list with "tr" in place of "rbl" is looked up on the
                // page. When one exists it is revealed if the second item is selected, and lists
                // without a row are skipped.
                HtmlTableRow htr = (HtmlTableRow)this.Page.FindControl(li.ID.Replace("rbl", "tr"));
                if (htr!=null) ChangeTrStatus(htr, li);                   
            }
            //绑定库存并且添加库存日志
            txtStorage.Visible = false;
            // The stock level is shown read-only. Changes go through the stock-log dialog opened
            // by btnAddStorage, which receives this product id.
            lblStorageCount.Visible = true;
            lblStorageCount.Text = dt.Rows[0]["Storage"].ToString();
            btnAddStorage.Visible = true;
            btnAddStorage.Attributes.Add("Onclick", "window.open('Product_StockLog_Operate_Dialog.aspx?window=close&productid=" + id + "','','width=460,height=320,top=280,left=400')");

            //绑定复选框
            CheckBox[] cb = new CheckBox[] { cbIsHot, cbIsNew, cbIsRecommond, cbIsSpecialOffer, cbIsOnSale };
            // A check box is ticked only when its column, named by the ID without "cb", is exactly
            // "1".
            foreach (CheckBox unit in cb)
            {
                if (dt.Rows[0][unit.ID.Replace("cb", "")].ToString() == "1")
                    unit.Checked = true;
                else
                    unit.Checked = false;
            }

            // Virtual products hide the stock button and the weight row.
            if(dt.Rows[0]["IsVirtual"].ToString()=="1")
            {
                btnAddStorage.Attributes.Add("style", "display:none;");
                trWeight.Attributes.Add("style", "display:none;");
            }

            //绑定单位
            DataView dvUnit = DatabaseProvider.GetInstance().GetUnit().DefaultView;
            utils.BindSelect(ddlStorageUnit, dvUnit, Resources.Resource.PleaseSelect, "0", "name", "name");

            //绑定搜索关联产品下拉列表
            DataTable dtSearchRelated = DatabaseProvider.GetInstance().GetCategoryAll();

            dtSearchRelated = utils.OrderData(dtSearchRelated, false, false);
            //绑定属性下拉列表
            DataTable BrandType = DatabaseProvider.GetInstance().GetCategoryById(dt.Rows[0]["Categoryid"].ToString());

            // Binds the property list for the category's type. The call further down with the
            // product's own typeid binds it again, so the product's type decides what is finally
            // shown.
            if (BrandType != null && BrandType.Rows.Count > 0)
            {
                BindProperyList(DatabaseProvider.GetInstance().GetCategoryById(dt.Rows[0]["Categoryid"].ToString()).Rows[0]["typeid"].ToString());
            }
            //绑定搜索关联产品下拉列表
            ChangeDDLShowType(ddlCategoryID_R, dtSearchRelated, 0);
            //绑定搜索配件的下拉列表
            ChangeDDLShowType(ddlCategoryIdFit, dtSearchRelated, 0);
            //绑定扩展类目绑定listbox
            ChangeLBShowType(lbNonExtendCategory, dtSearchRelated);
            //绑定搜索关联文章下拉列表
            DataTable dtarticle = DatabaseProvider.GetInstance().GetArticleCategoryAll(-1);
            dtarticle = utils.OrderData(dtarticle, false, false);
            ChangeDDLShowType(ddlArticleCategoryID, dtarticle, 0);
            //绑定品牌、类型
            BindBrandProType(dt.Rows[0]["CategoryId"].ToString(), dt.Rows[0]["BrandId"].ToString());

            //绑定会员价格
            dvUnit = DatabaseProvider.GetInstance().GetPriceByProductId(id).DefaultView;
            GridViewUserGroup.DataSource = dvUnit;
            GridViewUserGroup.DataBind();

            //绑定自定义属性价格
            dvUnit = DatabaseProvider.GetInstance().GetPropertyByProductId(id).DefaultView;
            GridViewSelfProperty.DataSource = dvUnit;
            GridViewSelfProperty.DataBind();
            //绑定多图
            bindPic(id);
            //绑定规格

            bindTrueProduct(id);

            //绑定配件
            dvUnit = DatabaseProvider.GetInstance().GetFittingByProductId(id).DefaultView;
            BindValue(lbFitting, dvUnit, FormatFittingShowValue);

            //绑定关联类型
            dvUnit = DatabaseProvider.GetInstance().GetProductType().DefaultView;
            utils.BindSelect(ddlProductType, dvUnit, Resources.Resource.PleaseSelect, "", "Name", "Id", dt.Rows[0]["typeid"].ToString());
            // Rebinds the property repeater for the product's own type, overriding the
            // category-based binding above.
            BindProperyList(dt.Rows[0]["typeid"].ToString());
            //绑定关联产品
            dvUnit = DatabaseProvider.GetInstance().GetProductLinkByProductId(id).DefaultView;
            BindValue(lbRelatedProduct, dvUnit, FormatProductLinkShowValue);
            //绑定相关文章
            dvUnit = DatabaseProvider.GetInstance().GetProductArticleByProductId(id).DefaultView;
            BindValue(lbRelatedArticle, dvUnit, FormatProductArticleShowValue);
            //绑定扩展类目
            dvUnit = DatabaseProvider.GetInstance().GetCategoryById("0" + dt.Rows[0]["CategoryExtend"].ToString() + "0").DefaultView;
            // The query id is the stored CategoryExtend wrapped in "0" at both ends. For example
            // ",5,9," becomes "0,5,9,0", and an empty list stored as "," becomes "0,0".
            BindExtendCategory(lbExtendCategory, dvUnit);


            // The auto-compute check box is set from isautocount only when the product has no
            // variants. When the flag is off, the row's inline style is removed so it shows.
            if (!DatabaseProvider.GetInstance().HasTrueProduct(id))
            {
                if (dt.Rows[0]["isautocount"].ToString() == "1")
                    cbAutoComputerMemPrice.Checked = true;
                else
                {
                    cbAutoComputerMemPrice.Checked = false;
                    trAutoComputerMemPrice.Attributes.Remove("style");
                }
            }
            HiddenCategoryID.Value = dt.Rows[0]["CategoryID"].ToString();
            lblCategoryName.Text = GetCategoryName(HiddenCategoryID.Value);
            ProductArea.Visible = true;
            CategoryArea.Visible = false;
            // The number dialog gets the product's own category id here, where a new product gets
            // "0".
            btnEditNumber.Attributes.Add("onclick", "OpenDialogProductNumber('txtNumber','" + dt.Rows[0]["CategoryID"].ToString() + "')");
        }
        #endregion

        #region 控制控件显示与否。
        /// <summary>
        /// 根据是添加还是编辑操作来控制按钮是否显示
        /// </summary>
        private void ChangeControlStatus()
        {

            // Edit mode swaps the Add button and label for the Edit ones and shows trIsPresent.
            // With copy=1 the Add controls come back, so saving inserts a new product from the
            // loaded values.
            btnAdd.Visible = false;
            btnEdit.Visible = true;
            lblAdd.Visible = false;
            lblEdit.Visible = true;
            trIsPresent.Visible = true;
            if (utils.BrineRioRequest("copy") != null && utils.BrineRioRequest("copy").Equals("1"))//如果是复制操作
            {
                btnAdd.Visible = true;
                btnEdit.Visible = false;
                lblAdd.Visible = true;
                lblEdit.Visible = false;
            }
        }
        /// <summary>
        /// Returns to the category step. The confirm attached in Page_Load runs first on the
        /// client.
        /// </summary>
        protected void btnEditCategory_Click(object sender, EventArgs e)
        {
            ProductArea.Visible = false;
            CategoryArea.Visible = true;
        }
        /// <summary>
        /// Rebinds the property repeater when another product type is chosen. Values typed for the
        /// previous type are lost, because the repeater is rebound.
        /// </summary>
        protected void ddlProductType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindProperyList(ddlProductType.SelectedValue);
        }
        /// <summary>
        /// 绑定属性下拉菜单
        /// </summary>
        /// <param name="categoryid"></param>
        private void BindBrandProType( string categoryid)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetCategoryById(categoryid);
            // Type "0" is used when the category row is not found.
            string typeid = "0";
            if (dt.Rows.Count != 0)
            {
                typeid = dt.Rows[0]["TypeId"].ToString();
                if (dt.Rows[0]["level"].ToString() != "0")
                {
                    // For a category below the top level, brands are looked up by the top
                    // ancestor: the Family value ",3,8," splits to "" and "3", and index 1 gives
                    // "3".
                    categoryid = dt.Rows[0]["Family"].ToString().Split(',')[1];
                }
            }
            //绑定品牌
            DataView dv = DatabaseProvider.GetInstance().GetBrandCategoryByBrandId(categoryid, "category").DefaultView;

            // Brand entries use name as text and brandid as value, with "0" for please-select.
            // Getinfo parses that value as the product's BrandID.
            utils.BindSelect(ddlBrandId, dv, Resources.Resource.PleaseSelect, "0", "name", "brandid");

            //绑定配件类型
            dv = DatabaseProvider.GetInstance().GetFittingTypeByTypeId("").DefaultView;
            utils.BindSelect(ddlFitType, dv, Resources.Resource.PleaseSelect, "0");
            // Only this overload binds the property list. The two-argument overload leaves that to
            // its caller, and BindData does it separately.
            BindProperyList(typeid);
        }

        /// <summary>
        /// Same lookups as the single-argument overload, but it preselects the stored brand and
        /// does not touch the property list.
        /// </summary>
        private void BindBrandProType(string categoryid, string brandid)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetCategoryById(categoryid);
            string typeid = "0";
            if (dt.Rows.Count != 0)
            {
                typeid = dt.Rows[0]["TypeId"].ToString();
                if (dt.Rows[0]["level"].ToString() != "0")
                {
                    categoryid = dt.Rows[0]["Family"].ToString().Split(',')[1];
                }
            }
            //绑定品牌
            DataView dv = DatabaseProvider.GetInstance().GetBrandCategoryByBrandId(categoryid, "category").DefaultView;

            utils.BindSelect(ddlBrandId, dv, Resources.Resource.PleaseSelect, "0", "name", "brandid", brandid);

            //绑定配件类型
            dv = DatabaseProvider.GetInstance().GetFittingTypeByTypeId("").DefaultView;
            utils.BindSelect(ddlFitType, dv, Resources.Resource.PleaseSelect, "0",brandid);           
        }
        /// <summary>
        /// 绑定属性菜单
        /// </summary>
        /// <param name="typeid"></param>
        private void BindProperyList(string typeid)
        {
            // An empty type id becomes "0" before the query.
            typeid = typeid == "" ? "0" : typeid;
            DataTable dt = DatabaseProvider.GetInstance().GetPropertyByTypeId(typeid);
            // The property row and the custom-property table are shown only when the type has
            // properties. Otherwise both are hidden.
            if (dt.Rows.Count > 0)
            {
                rptProperty.DataSource = dt;
                rptProperty.DataBind();
                trProperty.Visible = true;
                tbSelfProperty.Visible = true;
            }
            else
            {
                trProperty.Visible = false;
                tbSelfProperty.Visible = false;
            }
        }

        #endregion

        #region 属性列表

        protected void rptProperty_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry none of these controls and are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Label lbPID = (Label)e.Item.FindControl("lbPID");
                Label lbInputType = (Label)e.Item.FindControl("lbInputType");
                TextBox txtRptValue = (TextBox)e.Item.FindControl("txtRptValue");
                DropDownList ddlRptValue = (DropDownList)e.Item.FindControl("ddlRptValue");

                // Input type "0" means a free-text property, shown in the text box. Any other type
                // hides the text box and lists that property's values in the drop-down.
                if (lbInputType.Text == "0")
                    ddlRptValue.Visible = false;
                else
                {
                    txtRptValue.Visible = false;
                    DataTable dt = DatabaseProvider.GetInstance().GetPropertyValueByPropertyID(lbPID.Text);
                    ddlRptValue.DataSource = dt;
                    ddlRptValue.DataBind();
                }
                // Existing products get their saved values back. Text properties come from
                // GetPropertyValuePlus, and drop-down items are selected when their value equals a
                // ValueID in the product's value rows.
                if (id != "0")
                {
                    if (lbInputType.Text == "0")
                        txtRptValue.Text = DatabaseProvider.GetInstance().GetPropertyValuePlus(id, lbPID.Text);
                    else
                    {
                        foreach (ListItem li in ddlRptValue.Items)
                        {
                            DataTable dt = DatabaseProvider.GetInstance().GetProductValueByProductID(id);

                            string s = "";

                            foreach (DataRow dr in dt.Rows)
                            {
                                if (li.Value == dr["ValueID"].ToString())
                                    li.Selected = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites a product's property values from the repeater. Both value tables are cleared
        /// first, so a property left empty on the form is removed from the product.
        /// </summary>
        private void ProcessPropertyList(string productid)
        {
            DatabaseProvider.GetInstance().DeleteProductValue(productid);
            DatabaseProvider.GetInstance().DeletePorpertyValuePlus(productid);
            foreach (RepeaterItem item in rptProperty.Items)
            {
                DropDownList ddlRptValue = (DropDownList)item.FindControl("ddlRptValue");
                TextBox txtRptValue = (TextBox)item.FindControl("txtRptValue");

                // A drop-down selection is stored as a value row with IsSelect 1. Typed text is
                // trimmed and stored separately, against the property id held in lbPID.
                if (ddlRptValue.SelectedValue.Length > 0)
                {
                    BrineRio.Entity.ProductValue pv = new BrineRio.Entity.ProductValue();
                    pv.ProductID = int.Parse(productid);
                    pv.ValueID = int.Parse(ddlRptValue.SelectedValue);
                    pv.IsSelect = 1;
                    DatabaseProvider.GetInstance().InsertProductValue(pv);
                }
                if (txtRptValue.Text.Length > 0)
                {
                    Label lbPID = (Label)item.FindControl("lbPID");
                    DatabaseProvider.GetInstance().InsertProperyValuePlus(lbPID.Text, productid, BrineRio.Common.utils.CheckStr(txtRptValue.Text.Trim()));
                }
            }
        }
        #endregion

        #region 自定义属性价格

        /// <summary>
        /// Opens the custom-property editor in add mode; btnSelfPropertyAdd_T_Click does the
        /// saving.
        /// </summary>
        protected void btnSelfPropertyAdd_Click(object sender, EventArgs e)
        {
            divSelfProperty.Visible = true;
            btnSelfPropertyAdd_T.Visible = true;
            btnSelfPropertyEdit_T.Visible = false;
        }
        protected void btnSelfPropertyEdit_Click(object sender, EventArgs e)
        {
            divSelfProperty.Visible = true;
            btnSelfPropertyAdd_T.Visible = false;
            btnSelfPropertyEdit_T.Visible = true;
            // A new product has no database rows yet, so the entry is read from the ViewState
            // table by the id in CheckedIDS. For an existing product it comes from
            // Web_ProductProperty.
            if (id == "0")
            {
                DataTable dt = (DataTable)this.ViewState["SelfProperty"];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    if (CheckedIDS.Value.ToString() == dr["Id"].ToString())
                    {
                        txtSelfProperty.Text = dr["Name"].ToString();
                        txtSelfPropertyValue.Text = dr["Value"].ToString();
                    }
                }

            }
            else
            {
                DataTable dt = DatabaseProvider.GetInstance().GetTabRecordById("Web_ProductProperty", "id", CheckedIDS.Value.ToString());
                txtSelfProperty.Text = dt.Rows[0]["Name"].ToString();
                txtSelfPropertyValue.Text = dt.Rows[0]["Value"].ToString();
            }
        }
        protected void btnSelfPropertyDel_Click(object sender, EventArgs e)
        {
            //如果是编辑操作则使数据库表为最新状态
            if (id == "0")
            {
                // New product: the row whose Id matches CheckedIDS is dropped from the ViewState
                // table. Ids are unique in that table, so at most one row goes.
                DataTable dt = (DataTable)this.ViewState["SelfProperty"];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    if (CheckedIDS.Value.ToString() == dr["Id"].ToString())
                    {
                        dt.Rows.RemoveAt(i);
                    }
                }
                GridViewSelfProperty.DataSource = dt.DefaultView;
                GridViewSelfProperty.DataBind();

                // The changed table is stored again, so btnAdd_Click later saves only the
                // remaining rows.
                this.ViewState["SelfProperty"] = dt;
            }
            else
            {
                // Existing product: the row is deleted at once and the grid is rebound from
                // Web_ProductProperty, so there is no pending state to save.
                string Id = CheckedIDS.Value;
                DatabaseProvider.GetInstance().DeleteTabRecordById("Web_ProductProperty", Id);

                DataTable dt = DatabaseProvider.GetInstance().GetTabRecordById("Web_ProductProperty", "ProductId", id);
                GridViewSelfProperty.DataSource = dt.DefaultView;
                GridViewSelfProperty.DataBind();
            }
        }
        protected void btnSelfPropertyAdd_T_Click(object sender, EventArgs e)
        {

            // Both name and value are required. If either is empty, only the help label is shown
            // and nothing is saved.
            if (txtSelfProperty.Text != "" && txtSelfPropertyValue.Text != "")
            {
                lblPropertyHelp.Visible = false;                
                if (id == "0")
                {
                    // The first entry on a new product creates the three-column table with Id "1".
                    // Later entries take the highest Id plus one, so ids "1", "2" and "4" lead to
                    // "5".
                    if (this.ViewState["SelfProperty"] == null)
                    {
                        DataTable dt = new DataTable();
                        dt.Columns.Add("Id", typeof(String));
                        dt.Columns.Add("Name", typeof(String));
                        dt.Columns.Add("Value", typeof(String));
                        DataRow dr = dt.NewRow();
                        dr["Id"] = "1";
                        dr["Name"] = utils.CheckStr(txtSelfProperty.Text);
                        dr["Value"] = utils.CheckStr(txtSelfPropertyValue.Text.ToString());
                        dt.Rows.Add(dr);
                        // The table lives in ViewState across postbacks until btnAdd_Click passes
                        // it to InsertPropertyByProductId along with the new product id.
                        this.ViewState["SelfProperty"] = dt;

                    }
                    else
                    {
                        // The table taken from ViewState is the same object that is stored there,
                        // so rows added to it are kept without storing it again.
                        DataTable dt = (DataTable)this.ViewState["SelfProperty"];
                        DataRow dr = dt.NewRow();
                        dr["Id"] = (GetDataTableMaxId(dt) + 1).ToString();
                        dr["Name"] = txtSelfProperty.Text.ToString();
                        dr["Value"] = txtSelfPropertyValue.Text.ToString();
                        dt.Rows.Add(dr);
                    }
                    GridViewSelfProperty.DataSource = ((DataTable)this.ViewState["SelfProperty"]).DefaultView;
                    GridViewSelfProperty.DataBind();
                }
                else
                {
                    // An existing product saves the property at once with IsInOrder 0 and rebinds
                    // the grid from the database.
                    string name = utils.CheckStr(txtSelfProperty.Text);
                    string value = utils.CheckStr(txtSelfPropertyValue.Text);

                    BrineRio.Entity.ProductProperty pp = new BrineRio.Entity.ProductProperty();
                    pp.Name = name;
                    pp.Value = value;
                    pp.IsInOrder = 0;
                    pp.ProductID = int.Parse(id);
                    DatabaseProvider.GetInstance().InsertPropertyByProductId(pp);
                    DataTable dt = DatabaseProvider.GetInstance().GetTabRecordById("Web_ProductProperty", "ProductId", id);
                    GridViewSelfProperty.DataSource = dt.DefaultView;
                    GridViewSelfProperty.DataBind();
                }
                txtSelfProperty.Text = "";
                txtSelfPropertyValue.Text = "";
            }
            else lblPropertyHelp.Visible = true;
        }
        protected void btnSelfPropertyEdit_T_Click(object sender, EventArgs e)
        {
            // Same empty-field rule as adding. On success the editor panel is also hidden.
            if (txtSelfProperty.Text != "" && txtSelfPropertyValue.Text != "")
            {
                lblPropertyHelp.Visible = false;
                if (id == "0")
                {
                    DataTable dt = (DataTable)this.ViewState["SelfProperty"];
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow dr = dt.Rows[i];
                        if (CheckedIDS.Value.ToString() == dr["Id"].ToString())
                        {
                            // Only the row whose Id equals CheckedIDS is changed; the Id itself
                            // stays the same.
                            dr.BeginEdit();
                            dr["Name"] = txtSelfProperty.Text.ToString();
                            dr["Value"] = txtSelfPropertyValue.Text.ToString();
                            dr.EndEdit();
                        }
                    }
                    GridViewSelfProperty.DataSource = dt.DefaultView;
                    GridViewSelfProperty.DataBind();
                }
                else
                {
                    string name = txtSelfProperty.Text;
                    string value = txtSelfPropertyValue.Text;

                    BrineRio.Entity.ProductProperty pp = new BrineRio.Entity.ProductProperty();
                    pp.Name = name;
                    pp.Value = value;
                    pp.IsInOrder = 0;
                    // The database row is chosen by the id in CheckedIDS, and IsInOrder is reset
                    // to 0.
                    DatabaseProvider.GetInstance().EditPropertyByProductId(pp, CheckedIDS.Value);
                    DataTable dt = DatabaseProvider.GetInstance().GetTabRecordById("Web_ProductProperty", "productid", id);
                    GridViewSelfProperty.DataSource = dt.DefaultView;
                    GridViewSelfProperty.DataBind();
                }
                txtSelfProperty.Text = "";
                txtSelfPropertyValue.Text = "";
                divSelfProperty.Visible = false;
            }
            else lblPropertyHelp.Visible = true;
        }
        #endregion

        #region 图片上传操作
        /// <summary>
        /// Lowercases the whole path and inserts "_tmp" before a .jpg, .gif or .png extension. For
        /// example "Up/A.JPG" becomes "up/a_tmp.jpg". Other extensions are only lowercased.
        /// </summary>
        private string rpImgName(string s)
        {
            return s.ToLower().Replace(".jpg", "_tmp.jpg").Replace(".gif", "_tmp.gif").Replace(".png", "_tmp.png");
        }
        /// <summary>
        /// 多图操作
        /// </summary>
        /// <param name="id"></param>
        private void bindPic(string id)
        {
            // The add-mode picture literal is hidden; the edit literals below take its place.
            ltlAddMulti.Visible = false;

            // The first element is written to image_default, which ProcessProductImg parses as an
            // integer id. The second goes to image_default_src and the lazy-load lsrc attribute of
            // the main image.
            string[] deft = DatabaseProvider.GetInstance().GetProductDefaultPic(int.Parse(id));
            string multiPic = string.Empty;
            if (deft.Length > 0)
            {
                multiPic = "<input type=\"hidden\" name=\"image_default\" value=\"" + deft[0] + "\">";
                multiPic += "<input type=\"hidden\" name=\"image_default_src\" value=\"" + deft[1] + "\">";
                multiPic += "<img id=\"mainImg\" src=\"images/product/loading.gif\" lsrc=\"" + deft[1] + "\" style=\"margin-top: 94px;margin-left:129px;\">";
            }
            else multiPic += "<div class=\"notice\" style=\"margin:0 auto\">您还没有设置默认商品图片.</div>";
            // With no default picture, a notice is shown in place of the hidden fields and the
            // main image.
            this.ltlEditMulti.Text = multiPic;

            DataTable dt = DatabaseProvider.GetInstance().GetMultiPic(int.Parse(id));
            string multiPics = string.Empty;
            // Every picture posts a hidden input named image_file. Same-named fields arrive
            // comma-joined in Request.Form, and ProcessProductImg passes that joined string on as
            // one value.
            foreach (DataRow dr in dt.Rows)
            {
                multiPics += "<div class=\"gpic-box\">";
                // The thumbnail of the default picture gets the "current" class; clicking a
                // thumbnail passes its id and src to picEdit.setDefault.
                multiPics += "<span onclick=\"picEdit.setDefault('" + dr["id"] + "','" + dr["src"] + "')\" class=\"" + (Convert.ToBoolean(dr["IsDefault"]) ? "current" : "") + "\">";
                multiPics += "<img height=\"50\" width=\"50\" src=\"" + utils.gettmpimg(dr["src"].ToString(), -1, -1) + "\" sn=\"_img_" + dr["id"] + "\" style=\"margin-top: 1px;\"></span>";
                multiPics += "<input type=\"hidden\" value=\"" + dr["id"] + "\" name=\"image_file\">";
                multiPics += "<div class=\"gpic-btn-bar\"><span title=\"查看路径\" onclick=\"picEdit.viewSource({source:'" + dr["src"] + "',small:'" + rpImgName(dr["src"].ToString()) + "'})\" class=\"gpic-btn-view\"><i>查看路径</i></span>";
                multiPics += "|<span title=\"删除图片\" onclick=\"picEdit.del(" + dr["id"] + ",this)\" class=\"gpic-btn-delete\"><i>删除图片</i></span></div></div>";
            }
            this.ltlEditMultiList.Text = multiPics;
        }
        #endregion

        #region 关联相关产品
        protected void btnSearchRP_Click(object sender, EventArgs e)
        {
            // Only the name and category filters of GetProductSearch are used; every other
            // argument is empty.
            string searchname = utils.CheckStr(txtSearchName.Text);
            string searchcategoryid = ddlCategoryID_R.SelectedValue;
            DataView dt = DatabaseProvider.GetInstance().GetProductSearch(searchname, "", searchcategoryid, "", "", "", "", "", "", "", "", "", "", "").DefaultView;
            lbNonRelatedProduct.DataSource = dt;
            lbNonRelatedProduct.DataTextField = "name";
            lbNonRelatedProduct.DataValueField = "id";
            lbNonRelatedProduct.DataBind();
        }

        protected void btnADDRelatedProduct_Click(object sender, EventArgs e)
        {
            string returnname = string.Empty;
            int type = 0;
            // The first radio item gives link type 0 with the single label; any other selection
            // gives type 1 with the cross label.
            if (rblRelatedType.Items[0].Selected)
            {
                type = 0;
                returnname = Resources.Resource.RelatedBySingle;
            }
            else
            {
                type = 1;
                returnname = Resources.Resource.RelatedByCross;
            }
            //增加列表增加
            for (int i = 0; i < lbNonRelatedProduct.Items.Count; i++)
            {
                if (lbNonRelatedProduct.Items[i].Selected)
                {
                    // A product already in the list is skipped even if another type is chosen,
                    // because CheckLBValueExist compares only the id before '│'.
                    if (CheckLBValueExist(lbRelatedProduct, lbNonRelatedProduct.Items[i].Value))
                    {
                        ListItem li = new ListItem();
                        li.Text = lbNonRelatedProduct.Items[i].Text + "---" + returnname;
                        // Stored as "productId│type", for example "57│1", which
                        // ProcessRelatedProduct splits back into LinkTo and IsSingle.
                        li.Value = lbNonRelatedProduct.Items[i].Value + "│" + type;
                        lbRelatedProduct.Items.Add(li);
                    }
                }
            }
        }

        protected void btnDelRelatedProduct_Click(object sender, EventArgs e)
        {
            int liCount = lbRelatedProduct.Items.Count;
            if (liCount != -1)
            {
                //循环移除
                for (int i = lbRelatedProduct.Items.Count - 1; i >= 0; i--)
                {
                    // The loop runs from the end, so removing an item does not shift the indexes
                    // still to be visited.
                    if (lbRelatedProduct.Items[i].Selected)
                    {
                        lbRelatedProduct.Items.Remove(lbRelatedProduct.Items[i]);
                    }
                }
            }
        }
        #endregion

        #region 关联文章类目操作

        protected void btnSearchRA_Click(object sender, EventArgs e)
        {
            string title = utils.CheckStr(txtSearchTitle.Text);
            string categoryid=ddlArticleCategoryID.SelectedValue;
            // "0" is the please-select value and becomes "" before the search is run.
            categoryid =  categoryid=="0"?"":categoryid ;
            DataView dt = DatabaseProvider.GetInstance().GetArticleSearch(title, categoryid).DefaultView;
            lbNonRelatedArticle.DataSource = dt;
            lbNonRelatedArticle.DataTextField = "title";
            lbNonRelatedArticle.DataValueField = "id";
            lbNonRelatedArticle.DataBind();
        }

        protected void btnADDRealtedArticle_Click(object sender, EventArgs e)
        {
            //增加
            for (int i = 0; i < lbNonRelatedArticle.Items.Count; i++)
            {
                if (lbNonRelatedArticle.Items[i].Selected)
                {
                    // Articles are stored by plain id, so CheckArticle can compare the whole
                    // value.
                    if (CheckArticle(lbRelatedArticle, lbNonRelatedArticle.Items[i].Value))
                    {
                        ListItem li = new ListItem();
                        li.Text = lbNonRelatedArticle.Items[i].Text;
                        li.Value = lbNonRelatedArticle.Items[i].Value;
                        lbRelatedArticle.Items.Add(li);
                    }
                }
            }
        }

        protected void btnDelRealtedArticle_Click(object sender, EventArgs e)
        {
            int liCount = lbRelatedArticle.Items.Count;
            if (liCount != -1)
            {
                for (int i = lbRelatedArticle.Items.Count - 1; i >= 0; i--)
                {
                    if (lbRelatedArticle.Items[i].Selected)
                    {
                        lbRelatedArticle.Items.Remove(lbRelatedArticle.Items[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when no item in the list has the given value, comparing trimmed strings
        /// exactly. The extension-category handler uses it too.
        /// </summary>
        private bool CheckArticle(System.Web.UI.WebControls.ListBox lb, string textname)
        {
            bool Flag = true;
            for (int i = 0; i < lb.Items.Count; i++)
            {
                if (lb.Items[i].Value.Trim() == textname.Trim().Trim())
                {
                    Flag = false;
                    break;
                }
            }
            return Flag;
        }
        #endregion

        #region 扩展操作

        protected void btnADDExtendCategory_Click(object sender, EventArgs e)
        {
            //增加列表增加
            for (int i = 0; i < lbNonExtendCategory.Items.Count; i++)
            {
                if (lbNonExtendCategory.Items[i].Selected)
                {
                    // A selected category is added only when CheckIsLastClass returns "0" for it.
                    // Otherwise it is skipped without any message.
                    if (DatabaseProvider.GetInstance().CheckIsLastClass(lbNonExtendCategory.Items[i].Value) == "0")
                    {
                        if (CheckArticle(lbExtendCategory, lbNonExtendCategory.Items[i].Value))
                        {
                            ListItem li = new ListItem();
                            li.Text = lbNonExtendCategory.Items[i].Text;
                            li.Value = lbNonExtendCategory.Items[i].Value;
                            lbExtendCategory.Items.Add(li);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected extension categories. Getinfo later rebuilds CategoryExtend from
        /// whatever remains in the list.
        /// </summary>
        protected void btnDelExtendCategory_Click(object sender, EventArgs e)
        {
            int liCount = lbExtendCategory.Items.Count;
            if (liCount != -1)
            {
                //循环移除
                for (int i = lbExtendCategory.Items.Count - 1; i >= 0; i--)
                {
                    if (lbExtendCategory.Items[i].Selected)
                    {
                        lbExtendCategory.Items.Remove(lbExtendCategory.Items[i]);

                    }
                }
            }
        }
        #endregion

        #region 配件操作
        protected void btnSearchFit_Click(object sender, EventArgs e)
        {
            string searchname = utils.CheckStr(txtSearchFitName.Text);
            string searchcategoryid = ddlCategoryIdFit.SelectedValue;
            // Uses the same search as related products, filtered only by name and category.
            DataView dt = DatabaseProvider.GetInstance().GetProductSearch(searchname, "", searchcategoryid, "", "", "", "", "", "", "", "", "", "", "").DefaultView;
            lbNonFitting.DataSource = dt;
            lbNonFitting.DataTextField = "name";
            lbNonFitting.DataValueField = "id";
            lbNonFitting.DataBind();
        }

        protected void btnADDFitting_Click(object sender, EventArgs e)
        {
            // An empty price stops the add with an alert. A fitting type must also be chosen, or
            // only the help label is shown.
            if (!string.IsNullOrEmpty(txtFittingPrice.Text.Trim()))
            {
                //判断必需配件，处理必需冲突
                string isDefault = string.Empty, defaultvalue = string.Empty;
                if (ddlFitType.SelectedValue == "0")
                {
                    lblFittingHelp.Visible = true;
                }
                else
                {
                    lblFittingHelp.Visible = false;
                    // A required fitting gets isNeed "1" and a "---" plus Default suffix on its
                    // text; otherwise isNeed is "0".
                    if (cbDefault.Checked)
                    {
                        isDefault = "1";
                        defaultvalue = "---" + Resources.Resource.Default;
                    }
                    else isDefault = "0";

                    for (int i = 0; i < lbNonFitting.Items.Count; i++)
                    {
                        if (lbNonFitting.Items[i].Selected)
                        {
                            // A product already listed as a fitting is not added again, whatever
                            // its type or price.
                            if (CheckLBValueExist(lbFitting, lbNonFitting.Items[i].Value))
                            {
                                ListItem li = new ListItem();
                                li.Text = lbNonFitting.Items[i].Text + "---" + ddlFitType.SelectedItem + "---" + txtFittingPrice.Text + defaultvalue;
                                // Four '│'-separated parts: fitting id, type id, price and isNeed,
                                // for example "57│3│12.50│1". ProcessProductFitting parses them in
                                // this order.
                                li.Value = lbNonFitting.Items[i].Value + "│" + ddlFitType.SelectedValue + "│" + txtFittingPrice.Text + "│" + isDefault;
                                lbFitting.Items.Add(li);
                            }
                        }
                    }
                }
            }
            else
            {
                utils.JsAlert("配件的价格不能为空！");
            }
        }

        /// <summary>
        /// Removes the selected fittings from the list; the database changes only when the product
        /// is saved.
        /// </summary>
        protected void btnDelFitting_Click(object sender, EventArgs e)
        {
            DelListBoxItems(lbFitting);
        }

        protected void lbNonFitting_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This local id hides the page field; it is the selected candidate's product id.
            string id = lbNonFitting.SelectedValue;
            DataTable dt = DatabaseProvider.GetInstance().GetTabRecordById("web_product", "id", id);
            // The price box is pre-filled with the candidate's memberprice.
            txtFittingPrice.Text = dt.Rows[0]["memberprice"].ToString();
        }

        protected void lbFitting_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the whole text of the selected fitting, which can be longer than the list
            // shows.
            lblShowInfo.Text = lbFitting.Items[lbFitting.SelectedIndex].Text;
            lblShowInfo.Visible = true;
        }
        #endregion

        #region 关于规格的方法

        /// <summary>
        /// 生成货品
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        private string processTrueProduct(int productId)
        {
            // "" when the copy query value is absent.
            string copy = Request.QueryString["copy"]==null?"":Request.QueryString["copy"].ToString();
            //判断是否为规格商品，如果不是则生成一个默认规格
            if (Request.Form["spec-item"] == null)
            {
                // No spec-item check boxes were posted, so the product is saved as a single
                // variant. A new or copied product gets a default variant. An existing product
                // that has variants has them deleted and replaced by one default. Otherwise its
                // default variant is updated.
                if (id == "0" || copy == "1")
                    return addTrueProduct(productId);
                else if (DatabaseProvider.GetInstance().HasTrueProduct(id))
                {
                    // Every variant row of the product is removed before the single default is
                    // added.
                    DatabaseProvider.GetInstance().DeleteTrueProducts(id);
                    return addTrueProduct(productId);
                }
                else
                    return editTrueProduct(productId);
            }
            else
            {
                //先将该商品的所有规格价格删除，在重新添加
                DatabaseProvider.GetInstance().DeletePriceByProductId(productId.ToString());
                //记录关联图片规格的ID
                string[] specvalueids = Request.Form["txtSpec"].ToString().Split(',');
                // Each spec value id posted in txtSpec has its own txtSpecImgs-<id> field of
                // product image ids. For example txtSpec "4,7" with txtSpecImgs-4 "11,12" links
                // values 4 to images 11 and 12.
                foreach (string specvalueid in specvalueids)
                {
                    // Empty parts, such as a value with no images, are skipped by the length check
                    // below.
                    string[] productimgids = Request.Form["txtSpecImgs-" + specvalueid].ToString().Split(',');
                    foreach (string productimgid in productimgids)
                    {
                        if (productimgid.Length > 0)
                        {
                            BrineRio.Entity.SpecValueImg svi = new BrineRio.Entity.SpecValueImg();
                            svi.ProductID = productId;
                            svi.ProductImgID = int.Parse(productimgid);
                            svi.SpecValueID = int.Parse(specvalueid);
                            DatabaseProvider.GetInstance().InsertConSpecImg(svi);
                        }
                    }
                }


                // These fields are parallel arrays. Index i of each one belongs to the same
                // variant row, because every row of the table from bindTrueProduct posts one input
                // of each name, in table order.
                string[] spec = Request.Form["txtSpecs"].Split(',');

                // Looked up by name in Request.Form, which matches keys without regard to case.
                string[] barcode = Request.Form["txtBarCode"].ToString().Split(',');
                string[] store = Request.Form["txtStore"].ToString().Split(',');

                // Each entry holds that row's member prices as "groupId:price" pairs joined by
                // ';'.
                string[] memberprice = Request.Form["txtmPrice"].ToString().Split(',');
                string[] price = Request.Form["txtPrice"].ToString().Split(',');
                string[] cost = Request.Form["txtCost"].ToString().Split(',');
                string[] marketprice = Request.Form["txtMarketPrice"].ToString().Split(',');

                string[] weight = Request.Form["txtWeight"].ToString().Split(',');
                string[] storeplace = Request.Form["txtStorePlace"].ToString().Split(',');

                // Parses one "{specid:2;specvalueid:4;specvalue:Red}" token. Group 1 is the spec
                // id, group 2 the value id and group 3 the value text.
                Regex regex = new Regex(@"{specid:([^\:]*)\;specvalueid:([^\:]*)\;specvalue:([^\:]*)}", RegexOptions.IgnoreCase);
                string spectext = string.Empty;
                //得到表单中的规格串
                for (int i = 0; i < spec.Length; i++)
                {
                    // A row posts tokens joined by '|'. Their value ids are collected into
                    // "[4,9]", and spectext becomes, for example, "[4,9][5,9]" for two rows.
                    string[] specs = spec[i].Split('|');
                    string val = string.Empty;
                    foreach (string s in specs)
                    {
                        MatchCollection mc = regex.Matches(s);
                        val += mc[0].Groups[2].ToString() + ",";
                    }
                    // Cuts the trailing comma, so the bracketed form matches the pdtSpec column
                    // exactly.
                    val = val.Substring(0, val.Length - 1);
                    spectext += "[" + val + "]";
                }
                //得到已存在的货品
                string deled = string.Empty;

                // Maps each stored variant id to its "[pdtSpec]" form. A stored variant whose
                // bracketed spec is missing from spectext, for example "[6,9]", is queued for
                // deletion.
                Dictionary<int, string> dics = new Dictionary<int, string>();
                DataTable oldTable = DatabaseProvider.GetInstance().GetTrueProduct(productId.ToString());
                foreach (DataRow dr in oldTable.Rows)
                {
                    // Dictionary.Add would throw on a repeated id, so each id is expected once in
                    // the variant table.
                    dics.Add(Convert.ToInt32(dr["id"]), "[" + dr["pdtSpec"].ToString() + "]");
                    //spec里面不存在该项则会在数据库中删除
                    if (spectext.IndexOf("[" + dr["pdtSpec"].ToString() + "]") == -1) deled += dr["id"].ToString() + ",";
                }

                // Becomes true once any row has been inserted or updated. If none has, the
                // fallback after the loop saves a default variant.
                bool flag = false;
                for (int i = 0; i < spec.Length; i++)
                {

                    string trueProductIds = string.Empty;
                    string desc = string.Empty;
                    string[] specs = spec[i].Split('|');
                    foreach (string s in specs)
                    {
                        MatchCollection mc = regex.Matches(s);
                        trueProductIds += mc[0].Groups[2].ToString() + ",";
                        desc += mc[0].Groups[3].ToString() + "、";
                    }
                    // Trailing separators are cut: value ids become "4,9" for PdtSpec, and texts
                    // are joined with "、" for PdtDesc.
                    trueProductIds = trueProductIds.Substring(0, trueProductIds.Length - 1);
                    desc = desc.Substring(0, desc.Length - 1);
                    //如果商品条码、库存、价格、重量不存在则不添加该规格的货品
                    if (barcode[i].Length > 0 && store[i].Length > 0 && price[i].Length > 0 && weight[i].Length > 0 && marketprice[i].Length>0)
                    {
                        // Reached only when barcode, stock, price, weight and market price are all
                        // non-empty for this row. Cost is parsed unconditionally, so it must hold
                        // a number.
                        flag = true;
                        BrineRio.Entity.TrueProduct tp = new BrineRio.Entity.TrueProduct();
                        tp.ProductID = productId;
                        tp.Barcode = barcode[i];
                        tp.Price = decimal.Parse(price[i]);
                        tp.Cost = decimal.Parse(cost[i]);
                        tp.MarketPrice = decimal.Parse(marketprice[i].Length == 0 ? "0" : marketprice[i]);
                        tp.Weight = decimal.Parse(weight[i]);
                        tp.Store = int.Parse(store[i]);
                        tp.StorePlace = storeplace[i];
                        tp.PdtSpec = trueProductIds;
                        tp.PdtDesc = desc;

                        int trueProductid = 0;
                        
                        // A stored variant with the identical bracketed spec is updated in place
                        // and keeps its id. Otherwise a new row is inserted, and its id is read
                        // from the first cell of the result.
                        string trueId = getKey("[" + trueProductIds + "]", dics);
                        if (trueId.Length == 0)
                        {
                            DataTable dtId = DatabaseProvider.GetInstance().InsertTrueProduct(tp);
                            if (dtId.Rows.Count > 0) trueProductid = int.Parse(dtId.Rows[0][0].ToString());
                        }
                        else
                        {
                            DatabaseProvider.GetInstance().UpdateTrueProduct(int.Parse(trueId), tp);
                            trueProductid = int.Parse(trueId);
                        }
                        foreach (string sItem in specs)
                        {
                            MatchCollection mc = regex.Matches(sItem);
                            BrineRio.Entity.ProductSpec ps = new BrineRio.Entity.ProductSpec();
                            ps.ProductID = productId;
                            ps.TrueProductID = trueProductid;
                            ps.SpecID = int.Parse(mc[0].Groups[1].ToString());
                            ps.SpecValueID = int.Parse(mc[0].Groups[2].ToString());
                            ps.SpecValue = mc[0].Groups[3].ToString();
                            // Spec links are written only for newly inserted variants; an updated
                            // variant keeps its existing links.
                            if (trueId.Length == 0)
                                DatabaseProvider.GetInstance().InsertConProductSpec(ps);
                        }
                        // For example "1:9.50;2:8.00" inserts two prices for this variant, for
                        // groups 1 and 2. Each pair must contain ':'.
                        if (memberprice[i].Length > 0)//会员价
                        {
                            string[] memberprices = memberprice[i].Split(';');
                            foreach (string mp in memberprices)
                            {
                                string groupid = mp.Split(':')[0];
                                string pval = mp.Split(':')[1];
                                BrineRio.Entity.Price newPrice = new BrineRio.Entity.Price();
                                newPrice.GroupID = int.Parse(groupid);
                                newPrice.ProductID = productId;
                                newPrice.TrueProductID = trueProductid;
                                newPrice._Price = decimal.Parse(pval);
                                DatabaseProvider.GetInstance().InsertPrice(newPrice);
                            }
                        }
                    }
                    else
                    {
                        // A row left incomplete on the form that matches a stored variant is
                        // deleted as well, not kept unchanged.
                        string trueId = getKey("[" + trueProductIds + "]", dics);
                        if (trueId.Length > 0)
                            deled += trueId + ",";
                    }
                }
                //如果该商品的所有规格的库存价格重量都不存在则生成一个默认规格
                if (deled.Length > 0) DatabaseProvider.GetInstance().DeleteTrueProduct(deled.Substring(0, deled.Length - 1));
                // When no row was complete, the same rules as the no-spec branch produce a single
                // default variant and return its id.
                if (!flag)
                {
                    if (id == "0" || copy == "1")
                        return addTrueProduct(productId);
                    else if (DatabaseProvider.GetInstance().HasTrueProduct(id))
                    {
                        DatabaseProvider.GetInstance().DeleteTrueProducts(id);
                        return addTrueProduct(productId);
                    }
                    else
                        return editTrueProduct(productId);
                }
                // "" tells the callers that variants were saved with their own prices. They then
                // update the product's storage instead of running ProcessMemberPrice.
                return "";
            }
        }

        private string getKey(string value, Dictionary<int, string> dic)
        {
            // Linear search returning the first key whose value equals the given string, or ""
            // when none does.
            foreach (KeyValuePair<int, string> kvp in dic)
            {
                if (kvp.Value.ToString()==value)
                {
                    int   key = kvp.Key;
                    return key.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// 生成默认货品
        /// </summary>
        /// <returns></returns>
        private string addTrueProduct(int productId)
        {
            // Returns the new variant id from the first cell of the result, or "" when no row
            // comes back.
            DataTable dt = DatabaseProvider.GetInstance().InsertTrueProduct(GetTrueInfo(productId));
            if (dt.Rows.Count > 0)
                return dt.Rows[0][0].ToString();
            return "";
        }

        /// <summary>
        /// Updates the product's single default variant, using an overload that takes no variant
        /// id, and returns the first cell of the result or "".
        /// </summary>
        private string editTrueProduct(int productId)
        {
            DataTable dt = DatabaseProvider.GetInstance().UpdateTrueProduct(GetTrueInfo(productId));
            if (dt.Rows.Count > 0)
                return dt.Rows[0][0].ToString();
            return "";
        }

        private BrineRio.Entity.TrueProduct GetTrueInfo(int productId)
        {
            // The product fields are read again from the form through Getinfo, so the default
            // variant follows what was just entered.
            BrineRio.Entity.Product pro = Getinfo();
            BrineRio.Entity.TrueProduct tp = new BrineRio.Entity.TrueProduct();
            tp.ProductID = productId;
            // The barcode is the product number with "-1" appended, for example "P100" becomes
            // "P100-1". Price comes from the member price box, cost is 0 and there is no spec.
            tp.Barcode = pro.Number + "-1";
            tp.Price = pro.MemberPrice;
            tp.Cost = new decimal(0);
            tp.MarketPrice = pro.MarketPrice;
            tp.Weight = pro.Weight;
            tp.Store = pro.Storage;
            tp.StorePlace = "";
            tp.PdtSpec = "";
            tp.PdtDesc = "";
            return tp;
        }
        /// <summary>
        /// 绑定规格
        /// </summary>
        /// <param name="id"></param>
        private void bindTrueProduct(string id)
        {
            // Does nothing for products without variants, which leaves both spec literals empty.
            if (DatabaseProvider.GetInstance().HasTrueProduct(id))
            {
                hasTrue = true;
                specBtn.Value = "重新设置规格";

                //隐藏会员价格栏位
                trMemberPrice.Style.Add("display", "none");
                // The member price, stock and weight rows are hidden because each variant carries
                // these values in the table built below.
                trStock.Style.Add("display", "none");
                trWeight.Style.Add("display", "none");

                //填充规格表
                string spechtml = string.Empty;
                // One block per spec the product uses. It lists every value of that spec as a
                // spec-item check box, checked when the product uses it, and a hidden table of the
                // used values.
                DataTable dt1 = DatabaseProvider.GetInstance().GetConProductSpec(id);
                foreach (DataRow dr in dt1.Rows)
                {
                    //规格
                    string speciffiId = dr["id"].ToString();

                    //填充handle
                    spechtml += "<tr class='spec-menu' specid='" + speciffiId + "' name='" + dr["name"].ToString() + "'>";
                    spechtml += "<td align='right' style='width: 20%; height: 26px; padding-top: 6px; vertical-align: top;'>" + dr["name"].ToString() + "：&nbsp;</td>";
                    spechtml += "<td align='left' style='background-color: #FFFFFF'>";
                    // 规格值集合
                    ArrayList spfSpecVId = new ArrayList();
                    ArrayList spfSpecValue = new ArrayList();
                    ArrayList spfSrcImg = new ArrayList();
                    // The three lists are filled in step, so index i in each refers to the same
                    // used spec value.
                    DataTable dt2 = DatabaseProvider.GetInstance().GetConProductSpecValue(id, speciffiId);
                    foreach (DataRow dr2 in dt2.Rows)
                    {
                        spfSpecVId.Add(dr2["SpecValueID"].ToString());//规格值ID 
                        spfSpecValue.Add(dr2["SpecValue"]);//规格值名称
                        spfSrcImg.Add(dr2["Src"]);//规格值图片
                    }
                    spechtml += "<ul>";
                    //根据name获取specValue
                    DataTable dt3 = DatabaseProvider.GetInstance().GetSpecValueBySpecId(speciffiId);
                    foreach (DataRow dr3 in dt3.Rows)
                    {
                        string specValueID = dr3["id"].ToString();
                        spechtml += "<li>";
                        // A value with an image carries a src attribute and is shown as a 20×20
                        // image; a value without one is shown as a text label.
                        string dr_src = dr3["Src"].ToString().Length > 0 ? "src='../" + dr3["Src"].ToString() + "'" : "";
                        string chkValue = "";
                        if (spfSpecVId.IndexOf(dr3["id"].ToString()) != -1) chkValue = "checked";
                        spechtml += "<input type='checkbox' " + dr_src + " dsc='" + dr3["Value"].ToString() + "' value='" + specValueID + "' class='spec-item' id='item-" + specValueID + "' name='spec-item' " + chkValue + "/>";
                        spechtml += (dr3["src"].ToString().Length > 0 ? "<img src='../" + dr3["Src"].ToString() + "' width='20' height='20' alt='" + dr3["Value"].ToString() + "'/>" : "<label for='item-" + specValueID + "' title='" + dr3["Value"].ToString() + "'>" + dr3["Value"].ToString() + "</label>");
                        spechtml += "</li>";
                    }
                    spechtml += "</ul>";
                    spechtml += "<img tbeImgId='tbe-img-" + speciffiId + "' src='images/product/picchan.png' class='show-tbeImg-Btn' title='设置多图'/>";
                    // The image-link table is built only when the spec has used values. Each row
                    // posts txtSpec and txtSpecImgs-<id>, which processTrueProduct reads back.
                    if (spfSpecVId.Count > 0)
                    {
                        spechtml += "<div>";
                        spechtml += "<table cellspacing='0' cellpadding='0' border='0' style='display:none;' id='tbe-img-" + speciffiId + "' class='tb-img tb-color'>";
                        spechtml += "<thead>";
                        spechtml += "<tr><th>规格值关联多图<br><span style='color:#999'>前台点击该规格值时将显示设置的图片</span></th></tr>";
                        spechtml += "</thead>";
                        spechtml += "<tbody>";
                        for (int i = 0; i < spfSpecVId.Count; i++)
                        {
                            string spfSpecViId = spfSpecVId[i].ToString();
                            string spfSpecViV = spfSrcImg[i].ToString().Length > 0 ? "<img src='../" + spfSrcImg[i].ToString() + "' width='16' height='16' alt='" + spfSpecValue[i].ToString() + "' />" : spfSpecValue[i].ToString();
                            spechtml += "<tr id='tbe-img-item-" + spfSpecViId + "'>";
                            spechtml += "<td class='td-img'>";
                            spechtml += "<span>" + spfSpecViV + "</span>&nbsp;";
                            spechtml += "<input type='hidden' value='" + spfSpecViId + "' name='txtSpec'>";
                            //根据规格值ID添加多图的FOREACH
                            string specImgs = string.Empty;
                            // Images already linked to this value are shown as thumbnails, and
                            // their ids are joined with commas into the hidden field.
                            DataTable dtt = DatabaseProvider.GetInstance().GetConSpecImg(id, spfSpecViId);
                            foreach (DataRow drr in dtt.Rows)
                            {
                                spechtml += "<img border='0' src='" + utils.gettmpimg(drr["src"].ToString(), -1, -1) + "' style='width: 22px; height: 22px;'>";
                                specImgs += drr["ProductImgID"].ToString() + ",";
                            }
                            specImgs = specImgs.Length == 0 ? "" : specImgs.Substring(0, specImgs.Length - 1);
                            spechtml += "<input type='hidden' value='" + specImgs + "' name='txtSpecImgs-" + spfSpecViId + "'>";
                            spechtml += "<button class='sel-img-btn'>选择</button>";
                            spechtml += "</td>";
                            spechtml += "</tr>";
                        }
                        spechtml += "</tbody>";
                        spechtml += "</table>";
                        spechtml += "</div>";
                    }
                    spechtml += "</td>";
                    spechtml += "</tr>";
                }

                //规格商品表
                DataTable dt = DatabaseProvider.GetInstance().GetTrueProduct(id);
                string productHtml = string.Empty;
                // Variant table: the header comes from the first variant's spec ids, then there is
                // one row per variant with the inputs processTrueProduct reads.
                productHtml += "<table cellspacing='0' cellpadding='0' border='0' class='tb-color'>";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    //规格商品的规格ID数组
                    string[] specValues = dr["pdtSpec"].ToString().Split(',');
                    // The column headers use the first variant's spec ids, so all variants are
                    // expected to share the same specs in the same order.
                    if (i == 0)//处理表头
                    {
                        productHtml += "<thead>";
                        productHtml += "<tr>";
                        foreach (string sv in specValues)
                        {
                            DataTable spValueTable = DatabaseProvider.GetInstance().GetNameBySpecId(sv);
                            if (spValueTable.Rows.Count > 0)
                                productHtml += "<th>" + spValueTable.Rows[0]["Name"].ToString() + "</th>";
                            else productHtml += "<th></th>";
                        }
                       
                        productHtml += "<th><i>*</i>货号 <img src='images/key_down.gif' alt='同步货号' class='syn-bar-btn'></th>";
                        productHtml += "<th><i>*</i>库存 <img src='images/key_down.gif' alt='同步库存' class='syn-st-btn'></th>";
                        productHtml += "<th><i>*</i>销售价 <img src='images/key_down.gif' alt='同步销售价' class='syn-p-btn'></th>";
                        productHtml += "<th>成本价</th>";
                        productHtml += "<th><i>*</i>市场价 <img src='images/key_down.gif' alt='同步市场价' class='syn-mp-btn'></th>";
                        productHtml += "<th><i>*</i>重量 <img src='images/key_down.gif' alt='同步重量' class='syn-w-btn'></th>";
                        productHtml += "<th>货位</th>";
                        productHtml += "<th>移除</th>";
                        productHtml += "</tr>";
                        productHtml += "</thead>";
                    }

                    productHtml += "<tr>";
                    string spvHidden = string.Empty;
                    // Each spec value id adds a cell and a token to spvHidden. The token uses the
                    // ID of the row returned for that value as its spec id.
                    foreach (string sv in specValues)
                    {
                        DataTable spValueTable = DatabaseProvider.GetInstance().GetNameBySpecId(sv);
                        string spvValue = string.Empty;
                        if (spValueTable.Rows.Count > 0)
                        {
                            DataRow sprdr = spValueTable.Rows[0];
                            if (sprdr["Src"].ToString().Length > 0)
                                spvValue = "<img src='../" + sprdr["Src"].ToString() + "' width='16' height='16' alt='" + sprdr["Value"].ToString() + "' />";
                            else spvValue = sprdr["Value"].ToString();

                            // Built in the same "{specid:..;specvalueid:..;specvalue:..}" format
                            // that the regex in processTrueProduct parses, with tokens joined by
                            // '|'.
                            spvHidden += "{specid:" + sprdr["ID"].ToString() + ";specvalueid:" + sv + ";specvalue:" + sprdr["Value"].ToString() + "}|";
                            productHtml += "<td>" + spvValue + "</td>";
                        }
                        else
                        {
                            // A value id that returns no row posts zeros for all three parts.
                            spvHidden += "{specid:0;specvalueid:0;specvalue:0}|";
                            productHtml += "<td></td>";
                        }

                    }
                    // Cuts the trailing '|' so splitting on '|' gives only whole tokens.
                    spvHidden = spvHidden.Substring(0, spvHidden.Length - 1);
                    //表示商品的规格
                    productHtml += "<input type='hidden' value='" + spvHidden + "' name='txtSpecs' />";
                    // Spec ids "4,9" become "4-9", which makes input ids such as "-price-4-9" for
                    // the client scripts.
                    string divJoinStr = dr["pdtSpec"].ToString().Replace(',', '-');
                    //规格输入栏
                    productHtml += "<td><input name='txtBarcode' type='text' size='14' id='-bar-" + divJoinStr + "' value='" + dr["BarCode"].ToString() + "'/></td>";
                    productHtml += "<td><input name='txtStore' type='text' size='6' id='-store-" + divJoinStr + "' value='" + dr["Store"].ToString() + "'/></td>";
                    //设置会员价
                    string memberHtml = string.Empty;
                    DataTable mp = DatabaseProvider.GetInstance().GetPriceByTrueProductID(id, dr["ID"].ToString());
                    foreach (DataRow mpr in mp.Rows)
                    {
                        // Written as "groupId:price" pairs joined by ';', the format
                        // processTrueProduct splits when saving.
                        memberHtml += mpr["GroupID"].ToString() + ":" + mpr["Price"].ToString() + ";";
                    }
                    memberHtml = memberHtml.Length == 0 ? "" : memberHtml.Substring(0, memberHtml.Length - 1);
                    string memberInputHtml = "<input type='hidden' name='txtmPrice' id='-member-price-" + divJoinStr + "' value='" + memberHtml + "'/>";
                    productHtml += "<td><input name='txtPrice' type='text' size='5' id='-price-" + divJoinStr + "' value='" + dr["Price"].ToString() + "'/>&nbsp;" + memberInputHtml + "<button class='sel-p-btn' mbpid='-member-price-" + divJoinStr + "'>会员价</button></td>";

                    productHtml += "<td><input name='txtCost' type='text' size='6' id='-cost-" + divJoinStr + "' value='" + dr["Cost"].ToString() + "'/></td>";
                    productHtml += "<td><input name='txtMarketPrice' type='text' size='6' id='-marketprice-" + divJoinStr + "' value='" + dr["MarketPrice"].ToString() + "'/></td>";
                    productHtml += "<td><input name='txtWeight' type='text' size='6' id='-weight-" + divJoinStr + "' value='" + dr["Weight"].ToString() + "'/></td>";
                    productHtml += "<td><input name='txtStorePlace' type='text' size='10' id='-storeplace-" + divJoinStr + "' value='" + dr["StorePlace"].ToString() + "'/></td>";
                    productHtml += "<td><img src='images/product/icon_delete.gif' style='cursor:pointer;' onclick='Product.delSpecItem(this)'></td>";
                    productHtml += "</tr>";
                }
                productHtml += "</table>";

                // Both literals are set only here, so a product without variants shows neither
                // spec area.
                this.ltlEditSpecs.Text = spechtml;
                this.ltlSpecsProduct.Text = productHtml;

            }
        }

        /// <summary>
        /// 编辑真实商品
        /// </summary>
        /// <param name="id"></param>
        private void editTrueProducts(string id)
        {
            // Spec-image links are cleared first, because processTrueProduct only inserts them.
            DatabaseProvider.GetInstance().DeleteConSpecImg(id);
            string productid = processTrueProduct(int.Parse(id));
            // An empty result means per-variant data was saved, so only the product's storage is
            // updated. A variant id means a single variant, so member prices are written from the
            // grid.
            if (productid.Length == 0)
                DatabaseProvider.GetInstance().UpdateProductStorage(id);
            if (productid.Length > 0)
                ProcessMemberPrice(this.GridViewUserGroup, id, productid, cbAutoComputerMemPrice.Checked, decimal.Parse(txtMemberPrice.Text));
        }
        private int GetDataTableMaxId(DataTable dt)
        {
            // Returns the largest Id in the table, or 0 when the table is empty. Every Id must
            // parse as an integer.
            int maxId = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (int.Parse(dt.Rows[i]["Id"].ToString()) > maxId)
                    maxId = int.Parse(dt.Rows[i]["Id"].ToString());
            }
            return maxId;
        }
        #endregion

        #region 前台方法区

        private string GetProductrNumberByDate()
        {
            string strN = "";
            // Two-digit year, month, day and hour. For 15 March 2024 at 09h this gives "24031509".
            strN = DateTime.Now.Year.ToString().Substring(2, 2) + DateTime.Now.Month.ToString().PadLeft(2, '0') + DateTime.Now.Day.ToString().PadLeft(2, '0');
            strN += DateTime.Now.Hour.ToString().PadLeft(2, '0');

            // The seed comes from the clock ticks, truncated to int by the unchecked cast.
            Random random = new Random(unchecked((int)DateTime.Now.Ticks));

            // Four zero-padded digits from 0 to 9998, because Next's upper bound is excluded.
            // Random 37 gives "240315090037".
            strN += random.Next(0, 9999).ToString().PadLeft(4, '0');
            return strN;
        }
        /// <summary>
        /// 下拉绑定数据格式化绑定
        /// </summary>
        private void ChangeDDLShowType(System.Web.UI.WebControls.DropDownList ddl, System.Data.DataTable dt, int categoryid)
        {
            // Items are paired with table rows by index, so the placeholder is inserted only after
            // the loop.
            ddl.DataSource = dt;
            ddl.DataTextField = "name";
            ddl.DataValueField = "id";
            ddl.DataBind();
            for (int i = 0; i < ddl.Items.Count; i++)
            {
                // Level 2 gets one "┉" before "┝", and level 3 gets two. Level 1 gets only "┝" and
                // level 0 gets no prefix.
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
                // The item whose value equals categoryid is selected; every value must parse as an
                // integer.
                if (int.Parse(ddl.Items[i].Value) == categoryid)
                {
                    ddl.SelectedIndex = i;
                }

            }
            // The please-select item goes first with value "0", which the search handlers treat as
            // no category.
            ddl.Items.Insert(0, Resources.Resource.PleaseSelect);
            ddl.Items[0].Value = "0";
        }
        /// <summary>
        /// listbox绑定数据格式化绑定
        /// </summary>
        private void ChangeLBShowType(System.Web.UI.WebControls.ListBox lb, System.Data.DataTable dt)
        {
            lb.DataSource = dt;
            lb.DataTextField = "name";
            lb.DataValueField = "id";
            lb.DataBind();
            // Same level-based prefixes as the drop-down version, with no placeholder item.
            for (int i = 0; i < lb.Items.Count; i++)
            {
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                {
                    for (int j = 1; j < int.Parse(dt.Rows[i]["level"].ToString()); j++)
                    {
                        lb.Items[i].Text = "┉" + lb.Items[i].Text;
                    }
                }
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 0)
                {
                    lb.Items[i].Text = "┝" + lb.Items[i].Text;
                }
            }
        }
        /// <summary>
        /// TABLE表的改变事件
        /// </summary>
        private void ChangeTrStatus(System.Web.UI.HtmlControls.HtmlTableRow htr, System.Web.UI.WebControls.RadioButtonList rbl)
        {
            // The row is revealed, by removing its inline style, only when the second item is
            // selected. Otherwise it is left as it is.
            if (rbl.Items[1].Selected)
                htr.Attributes.Remove("style");
        }
        /// <summary>
        /// 检查列表中的数值是否存在
        /// </summary>
        private bool CheckLBValueExist(System.Web.UI.WebControls.ListBox lb, string value)
        {
            // Returns true when the value is absent. Only the part before the first '│' of each
            // item is compared, so "57│1" matches "57".
            bool Flag = true;
            for (int i = 0; i < lb.Items.Count; i++)
            {
                if (lb.Items[i].Value.Trim().Split('│')[0].Trim() == value.Trim().Trim())
                {
                    Flag = false;
                    break;
                }
            }
            return Flag;
        }

        /// <summary>
        /// 删除列表中选中的项
        /// </summary>
        /// <param name="lb"></param>
        private void DelListBoxItems(System.Web.UI.WebControls.ListBox lb)
        {
            int liCount = lb.Items.Count;
            if (liCount != -1)
            {
                //循环移除
                for (int i = lb.Items.Count - 1; i >= 0; i--)
                {
                    // Runs backward so removing an item does not shift the indexes still to be
                    // checked.
                    if (lb.Items[i].Selected)
                    {
                        lb.Items.Remove(lb.Items[i]);

                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected item's Value when returnflag is "0" and its Text otherwise, or ""
        /// when nothing is selected.
        /// </summary>
        private string GetRBLSelectedValue(System.Web.UI.WebControls.RadioButtonList rbl, string returnflag)
        {
            string returnvalue = string.Empty;
            for (int i = 0; i < rbl.Items.Count; i++)
            {
                if (rbl.Items[i].Selected)
                {
                    if (returnflag == "0")
                        returnvalue = rbl.Items[i].Value;
                    else returnvalue = rbl.Items[i].Text;
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// "1" when checked and "0" when not; Getinfo parses the result as an int.
        /// </summary>
        private string GetCBCheckedValue(System.Web.UI.WebControls.CheckBox cb)
        {
            string cbvalue = string.Empty;
            if (cb.Checked)
            {
                cbvalue = "1";
            }
            else
            {
                cbvalue = "0";
            }
            return cbvalue;
        }

        /// <summary>
        /// The same, returning the caller's own strings for the checked and unchecked states.
        /// </summary>
        private string GetCBCheckedValue(System.Web.UI.WebControls.CheckBox cb, string selectedvalue, string unselectedvalue)
        {
            string cbvalue = string.Empty;
            if (cb.Checked)
            {
                cbvalue = selectedvalue;
            }
            else
            {
                cbvalue = unselectedvalue;
            }
            return cbvalue;
        }
        /// <summary>
        /// 例如配件绑定
        /// </summary>
        /// <param name="lb"></param>
        /// <param name="dv"></param>
        /// <param name="FormatDv"></param>
        private void BindValue(System.Web.UI.WebControls.ListBox lb, System.Data.DataView dv,FormatShow FormatDv)
        {
            // The formatter writes into the name and value columns of the view's table before
            // binding, and the list binds to those two columns.
            dv = FormatDv(dv);
            lb.DataSource = dv;
            lb.DataTextField = "name";
            lb.DataValueField = "value";
            lb.DataBind();
        }

        /// <summary>
        /// Signature shared by the three Format methods passed to BindValue.
        /// </summary>
        public delegate DataView FormatShow(DataView dv);

        /// <summary>
        /// 扩展类目
        /// </summary>
        /// <param name="lb"></param>
        /// <param name="dv"></param>
        private void BindExtendCategory(System.Web.UI.WebControls.ListBox lb, System.Data.DataView dv)
        {
            // Unlike BindValue, the list is bound to the rows' own name and id columns, with no
            // formatter.
            lb.DataSource = dv;
            lb.DataTextField = "name";
            lb.DataValueField = "id";
            lb.DataBind();
        }
        /// <summary>
        /// 格式化数据，配件绑定处理提示显示状态
        /// </summary>
        /// <param name="dv"></param>
        /// <returns></returns>
        private DataView FormatFittingShowValue(DataView dv)
        {
            for (int i = 0; i < dv.Table.Rows.Count; i++)
            {
                // The text joins product name, type name, price and the raw isneed value with
                // "---".
                dv.Table.Rows[i]["name"] = dv.Table.Rows[i]["productname"].ToString() + "---" + dv.Table.Rows[i]["typename"].ToString() + "---" + dv.Table.Rows[i]["price"].ToString() + "---" + dv.Table.Rows[i]["isneed"].ToString();
                // The value uses the same four-part '│' layout as btnADDFitting_Click, so loaded
                // and newly added fittings are saved the same way.
                dv.Table.Rows[i]["value"] = dv.Table.Rows[i]["fittingid"].ToString() + "│" + dv.Table.Rows[i]["fittingtypeid"].ToString() + "│" + dv.Table.Rows[i]["price"].ToString() + "│" + dv.Table.Rows[i]["isneed"].ToString();
            }
            return dv;
        }

        /// <summary>
        /// 格式化数据，关联产品绑定处理提示显示状态
        /// </summary>
        /// <param name="dv"></param>
        /// <returns></returns>
        private DataView FormatProductLinkShowValue(DataView dv)
        {
            string returnvalue = string.Empty;
            for (int i = 0; i < dv.Table.Rows.Count; i++)
            {
                // IsSingle "0" shows the single label and any other value the cross label,
                // matching the types chosen in btnADDRelatedProduct_Click.
                if (dv.Table.Rows[i]["issingle"].ToString() == "0")
                    returnvalue = Resources.Resource.RelatedBySingle;
                else
                    returnvalue = Resources.Resource.RelatedByCross;
                dv.Table.Rows[i]["name"] = dv.Table.Rows[i]["productname"].ToString() + "---" + returnvalue;
                // The value "LinkTo│IsSingle" has the same shape that ProcessRelatedProduct
                // splits.
                dv.Table.Rows[i]["value"] = dv.Table.Rows[i]["LinkTo"].ToString() + "│" + dv.Table.Rows[i]["IsSingle"].ToString();
            }
            return dv;
        }

        /// <summary>
        /// 格式化数据，关联文章绑定处理提示显示状态
        /// </summary>
        /// <param name="dv"></param>
        /// <returns></returns>
        private DataView FormatProductArticleShowValue(DataView dv)
        {
            string returnvalue = string.Empty;
            for (int i = 0; i < dv.Table.Rows.Count; i++)
            {
                // Related articles keep the plain article id as value, which ProcessRelatedArticle
                // parses directly.
                dv.Table.Rows[i]["name"] = dv.Table.Rows[i]["articlename"].ToString();
                dv.Table.Rows[i]["value"] = dv.Table.Rows[i]["articleid"].ToString();
            }
            return dv;
        }
        /// <summary>
        /// 获得分类名称
        /// </summary>
        /// <param name="classid"></param>
        /// <returns></returns>
        private string GetCategoryName(string classid)
        {
            // The names of the returned rows are joined in order with " > ". Rows "A", "B", "C"
            // give "A > B > C", and no rows give "".
            DataTable dt = DatabaseProvider.GetInstance().GetProductCategory(classid);
            string name = string.Empty;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                name = name == "" ? dt.Rows[i]["Name"].ToString() : name + " > " + dt.Rows[i]["Name"].ToString();
            }
            return name;
        }

        #endregion

        #region 数据操作函数入口

        /// <summary>
        /// 执行添加操作
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // An empty pid means a new product, so any existing row with the same number or sort
            // value blocks the insert.
            string msg=  IsExistProductNumberOrOrderId(txtNumber.Text.Trim(), txtOrderId.Text.Trim(), string.Empty);
            if (!string.IsNullOrEmpty(msg))
            {
                utils.JsAlert(msg);
                return;
            }
            //添加商品
            DataTable dt = DatabaseProvider.GetInstance().InsertProduct(Getinfo());
            //添加商品数据后直接
            string productId = dt.Rows[0]["ProductId"].ToString();
            // When member prices are entered by hand, each grid row must hold a decimal or an
            // alert is shown. The product row has already been inserted by then.
            if (!cbAutoComputerMemPrice.Checked)
            {
                foreach (GridViewRow gv in GridViewUserGroup.Rows)
                {
                    TextBox txt = gv.FindControl("MemberLevelPrice") as TextBox;
                    if (!utils.IsDecimal(txt.Text))
                    {
                        utils.JsAlert(Resources.Resource.PleaseInputMemberPrice);
                        return;
                    }
                }
            }
            // Variants are created next. A non-empty result is the single variant's id and sends
            // the grid prices to that variant. An empty result means per-variant data, so only
            // storage is refreshed.
            string trueId = processTrueProduct(int.Parse(productId));
            if (trueId.Length == 0)//单一商品才修改库存
                DatabaseProvider.GetInstance().UpdateProductStorage(productId);
            //添加会员价处理
            if (trueId.Length > 0)
                ProcessMemberPrice(GridViewUserGroup, productId, trueId, cbAutoComputerMemPrice.Checked, decimal.Parse(txtMemberPrice.Text));
            //添加自定义属性
            ProcessPropertyList(productId);
            //添加自定义属性价格
            DatabaseProvider.GetInstance().InsertPropertyByProductId((DataTable)this.ViewState["SelfProperty"], productId);
            //添加商品相关图片：默认图，多图
            ProcessProductImg(productId, "add");
            //添加配件
            ProcessProductFitting(lbFitting, productId);
            //添加关联产品
            ProcessRelatedProduct(lbRelatedProduct, productId);
            //添加相关文章
            ProcessRelatedArticle(lbRelatedArticle, productId);
            //记录操作日志
            RecordAdminLog("Add", "ID={" + productId + "}");
            // Comma-separated label and URL pairs for ShowSuccess. {Href} is replaced below with
            // the add URL for the current act. The second pair reopens the form in the same
            // category.
            string url = Resources.Resource.GoOnADD + ",{Href}," +
                Resources.Resource.GoOnADDSeamCategory + ",Product_Product_Operate.aspx?categoryid=" + HiddenCategoryID.Value + "," +
                Resources.Resource.ReturnList + ",";
            // "change" and "score" products return to their own manage pages and keep act in the
            // add-again link.
            if (Request.QueryString["act"] == "change")
            {
                url += "Product_ProductChange_Manage.aspx";
                url = url.Replace("{Href}", "Product_Product_Operate.aspx?act=change");
            }
            else if (Request.QueryString["act"] == "score")
            {
                url += "Product_ProductScore_Manage.aspx";
                url = url.Replace("{Href}", "Product_Product_Operate.aspx?act=score");
            }
            else
            {
                url += "Product_Product_Manage.aspx";
                url = url.Replace("{Href}", "Product_Product_Operate.aspx");
            }
            // Virtual products get one more pair linking to the card page for the new id.
            if (rblIsVirtual.SelectedValue == "1")
            {
                url += "," + Resources.Resource.AddVitrualGoods + ",Product_VirtualCard_Manage.aspx?productid=" + productId;
            }
            // Because the string is split on commas, no label or URL in it may contain a comma.
            utils.ShowSuccess(url.Split(','));
        }

        /// <summary>
        /// 执行编辑操作
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The current id is passed, so the product's own number and sort value do not count as
            // duplicates.
            string msg = IsExistProductNumberOrOrderId(txtNumber.Text.Trim(), txtOrderId.Text.Trim(), id);
            if (!string.IsNullOrEmpty(msg))
            {
                utils.JsAlert(msg);
                return;
            }
            //修改商品表信息
            DatabaseProvider.GetInstance().EditProduct(Getinfo(), id);
            //修改会员价处理
            if (!cbAutoComputerMemPrice.Checked)
            {
                // The same check of manual member prices as on add; it runs after EditProduct has
                // already saved the product row.
                foreach (GridViewRow gv in GridViewUserGroup.Rows)
                {
                    TextBox txt = gv.FindControl("MemberLevelPrice") as TextBox;
                    if (!utils.IsDecimal(txt.Text))
                    {
                        utils.JsAlert(Resources.Resource.PleaseInputMemberPrice);
                        return;
                    }
                }
            }
            // Variants are saved before the images, fittings, links, articles and properties.
            // Custom properties are not saved here, because edit mode writes them to the database
            // as they are entered.
            editTrueProducts(id);


            //修改商品相关图片：默认图，多图
            ProcessProductImg(id, "edit");
            //添加配件
            ProcessProductFitting(lbFitting, id);
            //添加关联产品
            ProcessRelatedProduct(lbRelatedProduct, id);
            //添加相关文章
            ProcessRelatedArticle(lbRelatedArticle, id);
            //添加自定义属性
            ProcessPropertyList(id);
            //记录操作日志
            RecordAdminLog("Edit", "ID={" + id + "}");

            // Both the edit-again link and the list link keep act, and the edit link also carries
            // the product id.
            string url = Resources.Resource.GoOnEdit + ",{Href}," + Resources.Resource.ReturnList + ",";
            if (Request.QueryString["act"] == "change")
            {
                url += "Product_ProductChange_Manage.aspx";
                url = url.Replace("{Href}", "Product_Product_Operate.aspx?act=change&id=" + id);
            }
            else if (Request.QueryString["act"] == "score")
            {
                url += "Product_ProductScore_Manage.aspx";
                url = url.Replace("{Href}", "Product_Product_Operate.aspx?act=score&id=" + id);
            }
            else
            {
                url += "Product_Product_Manage.aspx";
                url = url.Replace("{Href}", "Product_Product_Operate.aspx?id=" + id);
            }
            // Virtual products again get a link to the card page.
            if (rblIsVirtual.SelectedValue == "1")
            {
                url += "," + Resources.Resource.AddVitrualGoods + ",Product_VirtualCard_Manage.aspx?productid=" + id;
            }
            utils.ShowSuccess(url.Split(','));
        }

        /// <summary>
        /// 配件操作
        /// </summary>
        /// <param name="lb"></param>
        /// <param name="productid"></param>
        private void ProcessProductFitting(System.Web.UI.WebControls.ListBox lb, string productid)
        {
            // All fittings of the product are deleted, then one row is inserted per list item.
            // Each item value must have four '│' parts with numeric id, type, price and flag.
            DatabaseProvider.GetInstance().DeleteFittingByProductId(productid);
            for (int i = 0; i < lb.Items.Count; i++)
            {
                string[] fityty = lb.Items[i].Value.Split('│');
                BrineRio.Entity.Fitting fitting = new BrineRio.Entity.Fitting();
                fitting.ProductID = int.Parse(productid);
                fitting.FittingID = int.Parse(fityty[0]);
                fitting.FittingTypeID = int.Parse(fityty[1]);
                fitting.Price = decimal.Parse(fityty[2]);
                fitting.IsNeed = int.Parse(fityty[3]);
                DatabaseProvider.GetInstance().InsertProductFitting(fitting);
            }
        }
        /// <summary>
        /// 关联产品操作
        /// </summary>
        /// <param name="lb"></param>
        /// <param name="productid"></param>
        private void ProcessRelatedProduct(System.Web.UI.WebControls.ListBox lb, string productid)
        {
            // Links are replaced the same way; each item needs a numeric target and link type.
            DatabaseProvider.GetInstance().DeleteProductLinkByProductId(productid);
            //增加关联产品关联
            for (int i = 0; i < lb.Items.Count; i++)
            {
                string[] linkinfo = lb.Items[i].Value.Split('│');
                BrineRio.Entity.ProductLink productlink = new BrineRio.Entity.ProductLink();
                productlink.LinkTo = int.Parse(linkinfo[0]);
                productlink.IsSingle = int.Parse(linkinfo[1]);
                productlink.ProductID = int.Parse(productid);
                DatabaseProvider.GetInstance().InsertProductLink(productlink);
            }
        }
        /// <summary>
        /// 关联文章操作
        /// </summary>
        /// <param name="lb"></param>
        /// <param name="productid"></param>
        private void ProcessRelatedArticle(System.Web.UI.WebControls.ListBox lb, string productid)
        {
            // Article links are cleared and inserted again from the plain article ids in the list.
            DatabaseProvider.GetInstance().DeleteProductArticleByProductId(productid);
            for (int i = 0; i < lb.Items.Count; i++)
            {
                BrineRio.Entity.ProductArticle particle = new BrineRio.Entity.ProductArticle();
                particle.ArticleID = int.Parse(lb.Items[i].Value);
                particle.ProductID = int.Parse(productid);
                DatabaseProvider.GetInstance().InsertProductArticle(particle);
            }
        }

        /// <summary>
        /// 扩展类目操作
        /// </summary>
        /// <param name="lb"></param>
        /// <returns></returns>
        private string ProcessExtendClass(System.Web.UI.WebControls.ListBox lb)
        {
            string returnvalue = string.Empty;
            for (int i = 0; i < lb.Items.Count; i++)
            {
                // Each value is prefixed with a comma and one comma closes the string. Items 5 and
                // 9 give ",5,9,", and an empty list gives ",".
                returnvalue = returnvalue + "," + lb.Items[i].Value;
            }
            returnvalue += ",";
            return returnvalue;
        }

        /// <summary>
        /// 会员价邦定操作
        /// </summary>
        /// <param name="gv"></param>
        /// <param name="productid"></param>
        /// <param name="trueId"></param>
        /// <param name="isautocomputer"></param>
        /// <param name="_price"></param>
        private void ProcessMemberPrice(System.Web.UI.WebControls.GridView gv, string productid,string trueId, bool isautocomputer, decimal _price)
        {
            // All prices for the product are deleted first, so auto-computed pricing leaves no
            // stored member prices.
            DatabaseProvider.GetInstance().DeletePriceByProductId(productid);
            if (isautocomputer)
            {
                return;
            }
            else
            {
                for (int i = 0; i < gv.Rows.Count; i++)
                {
                    BrineRio.Entity.Price p = new BrineRio.Entity.Price();
                    p.ProductID = int.Parse(productid);
                    // The group id is read from the text of the row's first cell, and the price
                    // from its MemberLevelPrice box. Both must parse after ClearTag.
                    p.GroupID = int.Parse(utils.ClearTag(gv.Rows[i].Cells[0].Text.ToString()));
                    p._Price = decimal.Parse(utils.ClearTag(((TextBox)gv.Rows[i].FindControl("MemberLevelPrice")).Text));
                    p.TrueProductID = int.Parse(trueId);
                    DatabaseProvider.GetInstance().InsertPrice(p);
                }
            }
        }
        /// <summary>
        /// 关联商品图片操作
        /// </summary>
        /// <param name="productid"></param>
        /// <param name="flag"></param>
        private void ProcessProductImg(string productid, string flag)
        {
            // Nothing happens when no image_file field is posted. The default picture is then also
            // left as it was.
            if (productid.Length > 0 && Request.Form["image_file"] != null)
            {
                string imgs = Request.Form["image_file"].ToString();

                // "add" inserts the joined image ids for a new product; any other flag updates the
                // existing set.
                if (flag == "add")
                    DatabaseProvider.GetInstance().InsertMultiPic(int.Parse(productid), imgs);
                else
                    DatabaseProvider.GetInstance().UpdateMultiPic(int.Parse(productid), imgs);

                // The posted image_default becomes the default picture id, or 0 when the field is
                // absent.
                DatabaseProvider.GetInstance().SetProductDefaultPic(int.Parse(productid), Request.Form["image_default"] != null ? Convert.ToInt32(Request.Form["image_default"]) : 0);
            }
        }
        /// <summary>
        /// 获得分类表
        /// </summary>
        /// <param name="categoryid"></param>
        private DataTable GetProductCategoryInfo(string categoryid)
        {
            return DatabaseProvider.GetInstance().GetCategoryById(categoryid);
        }
        /// <summary>
        /// 获得提交此页面所有的数据
        /// </summary>
        private BrineRio.Entity.Product Getinfo()
        {
            // A new Guid is made on every call, and GetTrueInfo calls this method again.
            Guid guid = Guid.NewGuid();
            DataTable dtCategory = GetProductCategoryInfo(HiddenCategoryID.Value);
            string family = string.Empty;
            string name = string.Empty;
            // Without a category row, name and family stay empty, and the family then becomes only
            // the chosen id.
            if (dtCategory.Rows.Count > 0)
            {
                name = dtCategory.Rows[0]["name"].ToString();
                family = dtCategory.Rows[0]["Family"].ToString();
            }
            BrineRio.Entity.Product p = new BrineRio.Entity.Product();
            p.Name = utils.CheckStr(txtName.Text);
            // An empty number box gets a freshly generated date-based number.
            p.Number = utils.CheckStr(txtNumber.Text == "" ? GetProductrNumberByDate() : txtNumber.Text);
            p.ShortName = utils.CheckStr(txtShortName.Text);
            p.Storage = int.Parse(txtStorage.Text=="" ? "0" : txtStorage.Text);
            p.Unit = utils.CheckStr(txtUnit.Text);
            p.Weight = decimal.Parse(txtProductWeight.Text == "" ? "0" : txtProductWeight.Text);
            // An empty sort box gets the next value above the current maximum, as on the first
            // load.
            p.OrderID =int.Parse(txtOrderId.Text == "" ? (DbHelper.GetMaxID("OrderId", "Web_Product") + 1).ToString() : txtOrderId.Text);
            p.HitCount = int.Parse(txtHitCount.Text == "" ? "0" : txtHitCount.Text);
            p.Score = int.Parse(txtScore.Text == "" ? "0" : txtScore.Text);
            // Empty boxes mostly default to 0, but a missing buy quantity defaults to 1.
            p.BuyNum = int.Parse(txtBuyNum.Text == "" ? "1" : txtBuyNum.Text);
            p.ShortContent =utils.CheckStr(txtShortContent.Text);
            p.CategoryID = int.Parse(HiddenCategoryID.Value);
            // Family ",3," and category 8 give ",3,,8,", which the replace turns into ",3,8,". An
            // empty family gives ",8,".
            p.CategoryFamily = (family + "," + HiddenCategoryID.Value + ",").Replace(",,", ",");
            // Single quotes in the category and brand names are doubled before storing.
            p.CategoryName = name.Replace("'", "''");
            p.BrandID = int.Parse(ddlBrandId.SelectedValue);
            // Brand "0" means no brand and an empty name. Any other value must match a brand row.
            p.BrandName = ddlBrandId.SelectedValue == "0" ? "" : DatabaseProvider.GetInstance().GetBrandById(ddlBrandId.SelectedValue).Rows[0]["name"].ToString();
            p.BrandName = p.BrandName.ToString().Replace("'", "''");
            p.MarketPrice = decimal.Parse(txtProductMarketPrice.Text);
            p.MemberPrice = decimal.Parse(txtMemberPrice.Text);
            p.VideoUrl = utils.CheckStr(txtVideoUrl.Text);
            p.VideoName = utils.CheckStr(txtVideoName.Text);
            p.VideoWidth = int.Parse(txtVideoWidth.Text);
            p.VideoHeight = int.Parse(txtVideoHeight.Text);
            p.SrcDetail = Request.Form["image_default_src"] != null ? Request.Form["image_default_src"].ToString() : "";
            p.SrcList = "";
            p.Content = utils.CheckStr(txtContent.Text);
            // The SEO title falls back to the product name when left empty.
            p.SeoTitle = utils.CheckStr(txtSeoTitle.Text == "" ? txtName.Text : txtSeoTitle.Text);
            p.SeoKeywords = utils.CheckStr(txtSeoKeyWords.Text);
            p.SeoDescription = utils.CheckStr(txtSeoDescription.Text);
            // The extension categories are stored in the ",5,9," form that BindData reads back.
            p.CategoryExtend = ProcessExtendClass(lbExtendCategory);
            if (cbAutoComputerMemPrice.Checked)
                p.IsAutoCount = 1;
            else p.IsAutoCount = 0;
            // The type's please-select value "" is stored as 0.
            p.TypeID = int.Parse(ddlProductType.SelectedValue == "" ? "0" : ddlProductType.SelectedValue);
            p.AlertCount = int.Parse(txtAlertCount.Text == "" ? "0" : txtAlertCount.Text);
            p.PresentPrice = decimal.Parse(txtPresentPrice.Text == "" ? "0" : txtPresentPrice.Text);
            p.NeedPrice = decimal.Parse(txtNeedPrice.Text == "" ? "0" : txtNeedPrice.Text);
            p.ChangeScore = int.Parse(txtChangeScore.Text == "" ? "0" : txtChangeScore.Text);
            p.Tags =utils.CheckStr(txtTags.Text);
            p.Date = DateTime.Now;
            p.ModifyDate = DateTime.Now;
            p.GUID = guid;
            p.IsOnSale = int.Parse(GetCBCheckedValue(cbIsOnSale));
            p.IsRecommond = int.Parse(GetCBCheckedValue(cbIsRecommond));
            p.IsNew = int.Parse(GetCBCheckedValue(cbIsNew));
            p.IsHot = int.Parse(GetCBCheckedValue(cbIsHot));
            p.IsSpecialOffer = int.Parse(GetCBCheckedValue(cbIsSpecialOffer));
            p.IsAlert = int.Parse(GetRBLSelectedValue(rblIsAlert, "0"));
            p.IsVirtual = int.Parse(GetRBLSelectedValue(rblIsVirtual, "0"));
            // Products opened with act=change are always saved as changed-buy, whatever the radio
            // list says; act=score does the same for IsChanged.
            if (act == "change")
                p.IsChangedBuy = 1;
            else
                p.IsChangedBuy = int.Parse(GetRBLSelectedValue(rblIsChangedBuy, "0"));
            if (act == "score")
                p.IsChanged = 1;
            else
                p.IsChanged = int.Parse(GetRBLSelectedValue(rblIsChanged, "0"));
            p.IsPresent = int.Parse(GetRBLSelectedValue(rblIsPresent, "0"));
            return p;
        }
        #endregion

        #region 历史分类操作


        protected void btnClearCookies_Click(object sender, EventArgs e)
        {
            // A past expiry makes the browser drop the history cookie.
            cookie.Expires = DateTime.Now.AddDays(-1);
            Response.Cookies.Add(cookie);
            btnHistoryConfirm.Visible = false;
            btnClearCookies.Visible = false;
            ddlHistoryCategory.Visible = false;
            lblHistoryCategory.Visible = false;
        }
        /// <summary>
        /// Skips the category menu by using a category from the history list. Unlike
        /// ShowProductArea it does not change the cookie.
        /// </summary>
        protected void btnHistoryConfirm_Click(object sender, EventArgs e)
        {
            HiddenCategoryID.Value = ddlHistoryCategory.SelectedValue;
            ProductArea.Visible = true;
            CategoryArea.Visible = false;
            lblCategoryName.Text = GetCategoryName(HiddenCategoryID.Value);
            BindBrandProType(HiddenCategoryID.Value);
        }
        #endregion

        #region 新的权限系统
        //用于初始化每个表单控件的显示特性
        private void ChangeHtmlControlStatus()
        {
            // The config lists controls with ControlName, Type, Add and Edit attributes. Those
            // marked "False" for the current mode are hidden.
            XmlDocument xml = new XmlDocument();
            // With no resolver, no external DTDs or entities are fetched while the file loads.
            xml.XmlResolver = null;
            String xmlPath = Server.MapPath("../Config/ProductOperate.config");

            String xmlNode = "ProductOperate";
            xml.Load(xmlPath);
            XmlNode rootnode = xml.SelectSingleNode(xmlNode);
            // Every direct child of the root must carry all four attributes, or reading one of
            // them throws.
            for (int i = 0; i < rootnode.ChildNodes.Count; i++)
            {
                string controlName = rootnode.ChildNodes[i].Attributes["ControlName"].Value;
                string type = rootnode.ChildNodes[i].Attributes["Type"].Value;
                string NodeValue = string.Empty;

                if (id == "0")
                    NodeValue = rootnode.ChildNodes[i].Attributes["Add"].Value;
                else
                    NodeValue = rootnode.ChildNodes[i].Attributes["Edit"].Value;

                // Only the exact string "False" hides a control; any other value leaves it as it
                // is.
                if (NodeValue == "False")
                {
                    // "Table" entries are cast to table rows; all others to generic HTML controls.
                    // Each ControlName must exist on the page.
                    if (type == "Table")
                    {
                        HtmlTableRow tr = (HtmlTableRow)this.Page.FindControl(controlName);
                        tr.Visible = false;
                    }
                    else
                    {
                        HtmlGenericControl div = (HtmlGenericControl)this.Page.FindControl(controlName);
                        div.Visible = false;
                    }
                }
            }
            string tr1;
            string tr2;

            // The Add attribute applies when id is "0" and Edit applies otherwise, the same rule
            // as in the loop.
            if (id == "0")
            {
                tr1 = xml.SelectSingleNode("ProductOperate/Product[@ControlName='trProperty']").Attributes["Add"].Value;
                tr2 = xml.SelectSingleNode("ProductOperate/Product[@ControlName='trMemberPrice']").Attributes["Add"].Value;
            }
            else
            {
                tr1 = xml.SelectSingleNode("ProductOperate/Product[@ControlName='trProperty']").Attributes["Edit"].Value;
                tr2 = xml.SelectSingleNode("ProductOperate/Product[@ControlName='trMemberPrice']").Attributes["Edit"].Value;
            }
            // current2 is hidden only when both the property row and the member-price row are
            // switched off for this mode.
            if (tr1 == "False" && tr2 == "False")
                current2.Visible = false;
        }
        #endregion

        #region private function
        /// <summary>
        /// 检查商品编号和商品排序是否存在
        /// pid 为0时添加验证
        /// pid不为0时修改验证
        /// </summary>
        /// <param name="number"></param>
        /// <param name="OrderId"></param>
        /// <param name="pid"></param>
        private string IsExistProductNumberOrOrderId(string number, string OrderId, string pid)
        {
            // Compares the given number and sort value against every product row, returning ""
            // when neither is taken.
            bool number1 = false, orderid1 = false;

            DataTable dt = DatabaseProvider.GetInstance().GetProductAll();
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // On add every row counts. On edit the row with this pid is ignored, so saving
                    // a product unchanged does not report its own values.
                    if (string.IsNullOrEmpty(pid))
                    {
                        if (Convert.ToString(dr["Number"]) == number)
                        {
                            number1 = true;
                        }
                        if (Convert.ToString(dr["OrderID"]) == OrderId)
                        {
                            orderid1 = true;
                        }
                    }
                    else
                    {
                        if (Convert.ToString(dr["Number"]) == number && Convert.ToString(dr["ID"]) != pid)
                        {
                            number1 = true;
                        }
                        if (Convert.ToString(dr["OrderID"]) == OrderId && Convert.ToString(dr["ID"]) != pid)
                        {
                            orderid1 = true;
                        }
                    }
                }
            }

            // Each duplicate adds its own part. Both together give the number message followed by
            // the sort message, separated by spaces.
            string msg = string.Empty;
            if (number1)
            {
                msg = msg + "商品编号:" + number + " 已存在！";
            }
            if (orderid1)
            {
                msg = msg + "  商品排序:" + OrderId + " 已存在！";
            }
            return msg;


        }
        #endregion
    }
}
