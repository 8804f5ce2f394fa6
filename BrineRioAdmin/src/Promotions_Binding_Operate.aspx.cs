/*
 * Lets an administrator create or edit a bundle sale and the products in it. The query-string id
 * picks the mode on every request: 0 means add, anything else means edit. In add mode, chosen
 * products build up in a DataTable kept in ViewState, and btnAdd_Click writes the sale and then
 * each product. In edit mode, each product add or delete goes straight to the database and the
 * grid is rebound from it, while btnEdit_Click updates only the sale's own fields. The category
 * drop-down is indented by tree level, and the product search fills ddlProduct, whose values hold
 * two ids joined by '|'.
 */
namespace BrineRio.Admin
{
    // Imports
    using System;
    using System.Web;
    using System.Linq;
    using System.Web.UI;
    using System.Data;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using BrineRio.Entity;
    using BrineRio.Control;
    using BrineRio.Config;
    using BrineRio.Data;
    using BrineRio.Common;
    using BrineRio.Web.UI;

    // Page class
    public class Promotions_Binding_Operate : AdminPage
    {
        /// <summary>
        /// Head control from the markup, matched to this field by its id.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        /// <summary>
        /// Script manager for the page's partial postbacks; ShowMessage registers its alert scripts
        /// through the ScriptManager class.
        /// </summary>
        protected System.Web.UI.ScriptManager scriptManager;
        /// <summary>
        /// lblTitleAdd 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblTitleAdd;
        /// <summary>
        /// lblTitleEdit 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblTitleEdit;
        /// <summary>
        /// GridViewShow 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        /// <summary>
        /// Label19 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label Label19;
        /// <summary>
        /// txtSearchFitName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtSearchFitName;
        /// <summary>
        /// ddlCategoryIdFit 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.DropDownList ddlCategoryIdFit;
        /// <summary>
        /// btnProductSearch 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Button btnProductSearch;
        /// <summary>
        /// txtProductName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtProductName;
        /// <summary>
        /// Label4 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label Label4;
        /// <summary>
        /// ddlProduct 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.DropDownList ddlProduct;
        /// <summary>
        /// rfvProduct 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvProduct;
        /// <summary>
        /// lblCount 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblCount;
        /// <summary>
        /// txtCount 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtCount;
        /// <summary>
        /// rfvCount 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvCount;
        /// <summary>
        /// RegularExpressionValidator3 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator3;
        /// <summary>
        /// btnAddProduct 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Button btnAddProduct;
        /// <summary>
        /// Table1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.HtmlControls.HtmlTable Table1;
        /// <summary>
        /// lblBindingName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblBindingName;
        /// <summary>
        /// txtBindingName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtBindingName;
        /// <summary>
        /// rfvBindingName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvBindingName;
        /// <summary>
        /// lblUnit 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblUnit;
        /// <summary>
        /// txtUnit 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtUnit;
        /// <summary>
        /// lblContent 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblContent;
        /// <summary>
        /// txtContent 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtContent;
        /// <summary>
        /// btnSelectSrcDetail 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectSrcDetail;
        /// <summary>
        /// lblContentDetail 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblContentDetail;
        /// <summary>
        /// btnSelectPicture 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.HtmlControls.HtmlInputButton btnSelectPicture;
        /// <summary>
        /// txtContentDetail 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected BrineRio.Control.FCKeditor txtContentDetail;
        /// <summary>
        /// lblMarketPrice 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblMarketPrice;
        /// <summary>
        /// txtMarketPrice 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtMarketPrice;
        /// <summary>
        /// rfvMarketPrice 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvMarketPrice;
        /// <summary>
        /// RegularExpressionValidator5 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator5;
        /// <summary>
        /// lblMemberPrice 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblMemberPrice;
        /// <summary>
        /// txtMemberPrice 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtMemberPrice;
        /// <summary>
        /// rfvMemberPrice 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvMemberPrice;
        /// <summary>
        /// RegularExpressionValidator4 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator4;
        /// <summary>
        /// lblOrderId 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblOrderId;
        /// <summary>
        /// txtOrderId 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtOrderId;
        /// <summary>
        /// RequiredFieldValidator2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        /// <summary>
        /// RegularExpressionValidator2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        /// <summary>
        /// lblIsOnSale 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblIsOnSale;
        /// <summary>
        /// cbIsOnSale 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.CheckBox cbIsOnSale;
        /// <summary>
        /// lblScore 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblScore;
        /// <summary>
        /// txtScore 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtScore;
        /// <summary>
        /// RequiredFieldValidator1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        /// <summary>
        /// RegularExpressionValidator1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        /// <summary>
        /// btnAdd 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Button btnAdd;
        /// <summary>
        /// btnEdit 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Button btnEdit;
        /// <summary>
        /// iptReset 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        /// <summary>
        /// Button3 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.HtmlControls.HtmlInputButton Button3;
        /// <summary>
        /// OperateTable 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.HtmlControls.HtmlTable OperateTable;
        /// <summary>
        /// PageBottom 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.UserControl PageBottom;
        /// <summary>
        /// TheDate 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField TheDate;
        /// <summary>
        /// TheUnionID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField TheUnionID;
        /// <summary>
        /// CheckedIDS 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        /// <summary>
        /// PageIndex 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        /// <summary>
        /// MaxPageIndex 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        /// <summary>
        /// OldOrderStatus 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField OldOrderStatus;
        /// <summary>
        /// Alert 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.UserControl Alert;
        /// <summary>
        /// ActiveControl 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected BrineRio.Control.ActiveControl ActiveControl;
        /// <summary>
        /// form1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// 站点虚拟路径
        /// </summary>
        protected string BaseConfigPath;

        /// <summary>
        /// 当前捆绑销售编号
        /// </summary>
        public int BindingID;

        /// <summary>
        /// 当前的Profile对像
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            // The 'as' cast gives null rather than throwing when the context profile is not a
            // DefaultProfile.
            get { return base.Context.Profile as System.Web.Profile.DefaultProfile; }
        }

        /// <summary>
        /// 当前Application的句柄
        /// </summary>
        protected new System.Web.HttpApplication ApplicationInstance
        {
            // Hides the inherited member with 'new' and returns the same application instance
            // taken from the current context.
            get { return base.Context.ApplicationInstance; }
        }

        /// <summary>
        /// 判断数据是否已更改的标识
        /// </summary>
        protected bool Midified
        {
            // Kept in ViewState, so the flag survives postbacks of this page but not a fresh
            // visit.
            get
            {
                // The key is missing until the setter runs once, so on a first request this is
                // null.
                object modified = this.ViewState["_Midified"];
                // A missing entry reads as false, which gives the property a default of false
                // without any initialisation.
                return ((modified != null) && ((bool)modified));
            }
            // The edit-mode branches of the product add and delete handlers set this to true.
            set
            {
                // Stored boxed in ViewState; the getter casts it back to bool.
                this.ViewState["_Midified"] = value;
            }
        }

        /// <summary>
        /// 绑定产品数据
        /// </summary>
        protected System.Data.DataTable GridViewDataSource
        {
            // Holds the products picked in add mode between postbacks; the DataTable is serialised
            // into view state, so it lives with the page and not with the session.
            get
            {
                // Null until the first product is added, and every caller checks for that before
                // using it.
                return this.ViewState["_GridViewDataSource"] as System.Data.DataTable;
            }
            // The add handler assigns a new table once; later rows are added to that same
            // instance.
            set
            {
                // Stored under a private key, separate from the one used by Midified.
                this.ViewState["_GridViewDataSource"] = value;
            }
        }

        /// <summary>
        /// 页面载入事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before config, query string or data access, on the first request and on every
            // postback.
            this.IsLogin();

            // Config is read again on each request; its VirtualPath is needed only for the picture
            // dialog script.
            BrineRio.Config.BaseConfigInfo configInfo = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig();
            // Passed as the second argument to OpenDialogPageForFckEdit in the onclick script
            // built below.
            BaseConfigPath = configInfo.VirtualPath;

            // 默认当前操作为添加(BindingID=0)
            bool result = int.TryParse(Request.QueryString["id"], out BindingID);
            // BindingID is parsed on every request, including postbacks, so the click handlers
            // always see the current mode. A missing or non-numeric id fails the parse, and so
            // does a value too large for int.
            if (!result)
            {
                // TryParse already leaves 0 on failure; this line states the add-mode default
                // outright. A negative id such as -5 parses and counts as edit mode.
                BindingID = 0;
            }

            // Form fields and lists are filled only on the first request; on postbacks their
            // values come back from view state and posted data.
            if (!IsPostBack)
            {
                // 如果BindingID<>0 则为编辑操作
                if (BindingID != 0)
                {
                    // Hides the add button and title and shows the edit ones.
                    ChangeControlStatus();
                    // Loads the saved sale into the form and its products into the grid.
                    FormatStatus();
                }
                else
                {
                    // Runs only in add mode and queries the highest orderid in Web_BindingSale.
                    object max = DbHelper.ExecuteString("SELECT MAX(orderid) FROM Web_BindingSale");
                }
                // Fills the category drop-down in both modes; later postbacks keep its items
                // through view state.
                BindData();

                // 把图片呼出按扭添加处理事件
                this.btnSelectPicture.Attributes.Add("onclick", "return OpenDialogPageForFckEdit('txtContentDetail', '" + BaseConfigPath + "');");
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // Gets every category; the rows must carry name, id and level columns for
            // ChangeDDLShowType.
            DataTable dt = DatabaseProvider.GetInstance().GetCategoryAll();
            // Reorders the categories with utils.OrderData, passing false for both flags.
            dt = utils.OrderData(dt, false, false);
            // Passing 0 as categoryid selects only an item whose id is 0.
            ChangeDDLShowType(ddlCategoryIdFit, dt, 0);
        }

        /// <summary>
        /// 格式化状态
        /// </summary>
        private void FormatStatus()
        {
            // The table must have at least one row; an unknown BindingID leaves it empty and the
            // Rows[0] reads below throw.
            DataTable dt = DatabaseProvider.GetInstance().GetBindingSaleByBindingID(BindingID);
            // Each field is copied as text, so a numeric or null column shows its string form;
            // DBNull gives an empty string.
            this.txtBindingName.Text = dt.Rows[0]["BindingName"].ToString();
            // Short content goes to a plain TextBox; the detail text goes to the editor control on
            // the next line.
            this.txtContent.Text = dt.Rows[0]["Content"].ToString();
            ((System.Web.UI.WebControls.TextBox)this.txtContentDetail).Text = dt.Rows[0]["ContentDetail"].ToString();
            // Prices are shown in the default string format of their stored type.
            this.txtMarketPrice.Text = dt.Rows[0]["MarketPrice"].ToString();
            // btnEdit_Click later parses this text with decimal.Parse, so the format shown must
            // parse back.
            this.txtMemberPrice.Text = dt.Rows[0]["MemberPrice"].ToString();
            // Direct cast: a DBNull or non-bool IsOnSale value throws InvalidCastException here.
            this.cbIsOnSale.Checked = (bool)dt.Rows[0]["IsOnSale"];
            // Shown as text; IsExistOrderId later compares it as a string against the other sales.
            this.txtOrderId.Text = dt.Rows[0]["OrderId"].ToString();
            // Unit text is saved back unchanged by btnEdit_Click.
            this.txtUnit.Text = dt.Rows[0]["Unit"].ToString();
            // Parsed back with int.Parse when the sale is saved.
            this.txtScore.Text = dt.Rows[0]["Score"].ToString();
            // In edit mode the grid always shows database rows, never the ViewState table.
            this.GridViewShow.DataSource = DatabaseProvider.GetInstance().GetAllBindingProductByBindingID(BindingID).DefaultView;
            // Binds once here; after each add or delete the handlers rebind from the database.
            this.GridViewShow.DataBind();
        }

        /// <summary>
        /// 更改控件状态
        /// </summary>
        private void ChangeControlStatus()
        {
            // Edit mode shows btnEdit, whose handler updates the existing sale, in place of
            // btnAdd, which inserts a new one.
            this.btnAdd.Visible = false;
            // Both buttons are declared in the markup; only their visibility changes here.
            this.btnEdit.Visible = true;
            // Title labels switch together with the buttons so the heading matches the action.
            this.lblTitleAdd.Visible = false;
            // This runs only on the first request; later postbacks keep these visibility settings
            // through view state.
            this.lblTitleEdit.Visible = true;
        }

        /// <summary>
        /// 搜索产品
        /// </summary>
        protected void btnProductSearch_Click(object sender, EventArgs e)
        {
            // The search text passes through utils.CheckStr before it reaches the data layer.
            string name = BrineRio.Common.utils.CheckStr(this.txtSearchFitName.Text);
            // The selected category is read here but not passed to the search call.
            string cid = this.ddlCategoryIdFit.SelectedValue;
            // Only the name is sent to GetTrueProductSearch.
            DataView dt = DatabaseProvider.GetInstance().GetTrueProductSearch(name).DefaultView;
            // The product list is rebuilt on every search; any earlier selection is lost.
            this.ddlProduct.DataSource = dt;
            // newname becomes the visible text, and that text is what btnAddProduct_Click stores
            // as ProductName.
            this.ddlProduct.DataTextField = "newname";
            // Each newid must hold a product id and a true-product id joined by '|', because
            // btnAddProduct_Click splits it that way.
            this.ddlProduct.DataValueField = "newid";
            // Items bound here persist through view state, so a later add postback sees the same
            // list.
            this.ddlProduct.DataBind();
        }

        /// <summary>
        /// 改变下拉菜单显示方式
        /// </summary>
        private void ChangeDDLShowType(DropDownList ddl, DataTable dt, int categoryid)
        {
            // Items are bound in table order, so item i and row i describe the same category in
            // the loop below.
            ddl.DataSource = dt;
            // name is the text that the loop then prefixes to show depth.
            ddl.DataTextField = "name";
            // Each value must parse as int, because the loop compares it with categoryid using
            // int.Parse.
            ddl.DataValueField = "id";
            // Binding first and decorating after means the prefixes change only item text, never
            // values.
            ddl.DataBind();

            // Assumes ddl.Items.Count equals dt.Rows.Count, which holds straight after DataBind.
            for (int i = 0; i < ddl.Items.Count; i++)
            {
                // level is read as text and parsed, so a null or non-numeric level throws
                // FormatException.
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                {
                    // Adds one '┉' for each level above 1. For example, level 3 runs j = 1 and 2,
                    // giving two marks.
                    for (int j = 1; j < (int.Parse(dt.Rows[i]["level"].ToString())); j++)
                    {
                        // Each pass prepends, so the marks build up in front of the name.
                        ddl.Items[i].Text = "┉" + ddl.Items[i].Text;
                    }
                }

                // Any level above 0 gets one '┝' in front of the dots: level 3 ends as "┝┉┉Name",
                // level 1 as "┝Name", and level 0 stays plain.
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 0)
                {
                    // Added after the dots so the branch mark stays leftmost.
                    ddl.Items[i].Text = "┝" + ddl.Items[i].Text;
                }

                // The last matching item wins if several values equal categoryid.
                if (int.Parse(ddl.Items[i].Value) == categoryid)
                {
                    // Selection is set before the placeholder is inserted at index 0.
                    ddl.SelectedIndex = i;
                }
            }
            // The placeholder item goes in after the loop so the row indices used above still line
            // up with dt.
            ddl.Items.Insert(0, "请选择");
            // A value of "0" marks "no category chosen".
            ddl.Items[0].Value = "0";
        }

        /// <summary>
        /// 添加产品到数据表中
        /// </summary>
        protected void btnAddProduct_Click(object sender, EventArgs e)
        {
            // With nothing selected SelectedValue is empty, and splitting it gives a single empty
            // element.
            string ids = this.ddlProduct.SelectedValue;
            // Index 0 is the product id and index 1 the true-product id, as packed into newid by
            // the search.
            string[] ProductArry = ids.Split('|');

            // Add mode keeps products in the ViewState table until the sale is submitted; edit
            // mode writes each one at once.
            if (BindingID == 0)
            {
                // The two ids together identify one entry in the bundle.
                int productid, trueProductID;
                // Both parts are tried before the int.Parse calls below.
                bool productResult = int.TryParse(ProductArry[0], out productid);
                // Each TryParse result is tested in the condition that follows.
                bool trueProductResult = int.TryParse(ProductArry[1], out trueProductID);
                // The message shows only when both parts fail to parse.
                if (!productResult && !trueProductResult)
                {
                    // The message goes out through ShowMessage as a startup alert.
                    ShowMessage("无效的产品选择");
                    // Leaves the table and grid unchanged.
                    return;
                }
                // Parsed again with int.Parse, which throws FormatException on a part that is not
                // a number.
                productid = int.Parse(ProductArry[0]);
                // These int values are what the duplicate check compares against.
                trueProductID = int.Parse(ProductArry[1]);

                // First product in add mode: creates the table that later postbacks read back from
                // view state.
                if (GridViewDataSource == null)
                {
                    // Column names must match the Rows reads in btnAdd_Click and the grid's bound
                    // fields.
                    DataTable dt;
                    dt = new DataTable();
                    // Placeholder column; the real sale id is supplied at submit time, not taken
                    // from here.
                    dt.Columns.Add("BindingID", typeof(int));
                    dt.Columns.Add("ProductID", typeof(int));
                    // Typed int, so the string assigned below is converted on assignment.
                    dt.Columns.Add("TrueProductID", typeof(int));
                    // Holds the list text so the grid can show a name without another query.
                    dt.Columns.Add("ProductName", typeof(string));
                    // Typed int: a count that cannot convert throws when assigned below.
                    dt.Columns.Add("ProductCount", typeof(int));
                    // Filled with the server time when the row is added.
                    dt.Columns.Add("CreationDate", typeof(DateTime));
                    // The setter stores the table in ViewState; rows added later go into this same
                    // table.
                    GridViewDataSource = dt;
                }
                else
                {
                    // Only runs when the table already exists, since a new one has no rows to
                    // compare.
                    foreach (DataRow row in GridViewDataSource.Rows)
                    {
                        // Stored values are boxed ints because the columns are typed int, so
                        // Equals against the parsed ints compares by value. For example, 12|40
                        // added twice matches on the second try.
                        if (row["ProductID"].Equals(productid) && row["TrueProductID"].Equals(trueProductID))
                        {
                            // Both ids must match; the same product id with a different
                            // true-product id counts as a new entry.
                            ShowMessage("该产品已存在");
                            // Stops before the row is created, so the table keeps one entry per id
                            // pair.
                            return;
                        }
                    }
                }
                // NewRow takes the table's schema but is not part of the table until Rows.Add.
                DataRow fRow = GridViewDataSource.NewRow();
                fRow["BindingID"] = 0;
                // Assigned as a string; the DataTable converts it to the int column type.
                fRow["ProductID"] = ProductArry[0];
                fRow["TrueProductID"] = ProductArry[1];
                // Stores the visible item text, including any formatting from newname.
                fRow["ProductName"] = this.ddlProduct.SelectedItem.Text;
                // The count text is converted to int on assignment; a value that cannot convert
                // throws here.
                fRow["ProductCount"] = this.txtCount.Text;
                // Records the server time at which the product was added to the pending list.
                fRow["CreationDate"] = System.DateTime.Now;
                // Adds the row to the ViewState table; it reaches the database only when
                // btnAdd_Click runs.
                GridViewDataSource.Rows.Add(fRow);

                // The grid is bound to the pending table, so what it shows matches what
                // btnAdd_Click will insert.
                GridViewShow.DataSource = GridViewDataSource.DefaultView;
                // Rebinding here makes the new row appear after this postback.
                GridViewShow.DataBind();
            }
            else
            {
                // Marks that the saved product list changed.
                Midified = true;
                // Writes the product at once with the count parsed by int.Parse, which throws
                // FormatException on text that is not a number. The returned value is stored but
                // not checked.
                int resultProduct = DatabaseProvider.GetInstance().InsertBindingProduct(BindingID, int.Parse(ProductArry[0]), int.Parse(this.txtCount.Text), int.Parse(ProductArry[1]));
                // Reloads from the database so the grid shows the saved state.
                this.GridViewShow.DataSource = DatabaseProvider.GetInstance().GetAllBindingProductByBindingID(BindingID).DefaultView;
                // Only the grid changes; the sale's own fields are saved by btnEdit_Click.
                this.GridViewShow.DataBind();
            }
        }

        /// <summary>
        /// 删除一条产品记录
        /// </summary>
        protected void GridViewShow_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Add mode deletes from the ViewState table; edit mode deletes from the database.
            if (BindingID == 0)
            {
                // A delete before any product was added has nothing to act on.
                if (GridViewDataSource == null)
                {
                    // Returns without rebinding, leaving the grid as it was.
                    return;
                }
                // Rows added with Rows.Add are in the Added state, so Delete removes them from the
                // table at once. e.RowIndex is taken as the table index, which holds while the
                // view has no sort or filter.
                GridViewDataSource.Rows[e.RowIndex].Delete();
                // Rebinds so the grid indices match the table again after the removal.
                GridViewShow.DataSource = GridViewDataSource.DefaultView;
                // After this bind, the grid's rows line up with the table's rows again.
                GridViewShow.DataBind();

            }
            else
            {

                // Marks that the saved product list changed.
                Midified = true;

                // The row's first data key, set in the grid markup, is parsed as the product id
                // and the row is deleted from the database at once.
                int result = DatabaseProvider.GetInstance().DeleteBindingProductByBindingIDAndProductID(BindingID, int.Parse(this.GridViewShow.DataKeys[e.RowIndex][0].ToString()));
                // Reloads from the database, so the grid drops the deleted product.
                this.GridViewShow.DataSource = DatabaseProvider.GetInstance().GetAllBindingProductByBindingID(BindingID).DefaultView;
                // Only the product list changes; the sale's own fields stay unsaved until
                // btnEdit_Click.
                this.GridViewShow.DataBind();
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            #region 检查市场价格与会员价格
            // Any parse error in this block is swallowed, so prices that do not parse skip the
            // comparison; decimal.Parse in the insert below then throws and the outer catch
            // reports it.
            try
            {
                // Convert.ToDecimal follows the current culture's number format.
                decimal market_price = System.Convert.ToDecimal(this.txtMarketPrice.Text);
                // Parsed the same way so both values compare on one scale.
                decimal member_price = System.Convert.ToDecimal(this.txtMemberPrice.Text);
                // For example, market 100 and member 120 stop the save; equal prices pass.
                if (member_price > market_price)
                {
                    // utils.JsAlert shows the alert text.
                    utils.JsAlert("会员价格不能大于市场价格！");
                    // Nothing has been written yet when this returns.
                    return;
                }
            }
            catch
            {
            }
            #endregion

            #region 检查排序编号是否已经存在
            // An empty bid means every existing sale counts as a clash.
            string result = IsExistOrderId(this.txtOrderId.Text, string.Empty);
            // An empty string means the order number is free.
            if (!string.IsNullOrEmpty(result))
            {
                // The returned message is shown as is.
                utils.JsAlert(result);
                // Stops before any insert.
                return;
            }
            #endregion

            // A bundle needs at least two pending products; a null table means none were added.
            if (GridViewDataSource == null || GridViewDataSource.Rows.Count < 2)
            {
                // Shown through ShowMessage as a startup alert.
                ShowMessage("请至少选择两条产品做捆绑销售");
                // Returns before the sale is inserted.
                return;
            }

            // One catch covers the sale insert, every product insert and all the parsing inside
            // them.
            try
            {
                // Prices and score are parsed here with decimal.Parse and int.Parse; a parse
                // failure lands in the catch. The new sale id is returned.
                int bindingID = DatabaseProvider.GetInstance().InsertBindingSale(this.txtBindingName.Text, this.txtContent.Text, ((System.Web.UI.WebControls.TextBox)this.txtContentDetail).Text, decimal.Parse(this.txtMarketPrice.Text), decimal.Parse(this.txtMemberPrice.Text), this.cbIsOnSale.Checked, this.txtOrderId.Text, this.txtUnit.Text, int.Parse(txtScore.Text));
                // A zero or negative id is treated as a failed insert.
                if (bindingID <= 0)
                {
                    // Reported through ShowMessage; none of the products are inserted.
                    ShowMessage("捆绑销售产品添加失败");
                    // Leaves the pending table in view state, so the form can be submitted again.
                    return;
                }
                // Rows are inserted one call at a time, in table order, under the new sale id.
                foreach (DataRow row in GridViewDataSource.Rows)
                {
                    // The values are read back as text and parsed, because the row fields come out
                    // as object.
                    DatabaseProvider.GetInstance().InsertBindingProduct(bindingID, int.Parse(row["ProductID"].ToString()), int.Parse(row["ProductCount"].ToString()), int.Parse(row["TrueProductID"].ToString()));
                }
            }
            catch (Exception)
            {
                // Covers parse failures and data-layer errors alike with one generic message.
                utils.JsAlert("添加失败,请检查是否有项目未填");
                // The success page below is shown only after every insert returns.
                return;
            }
            // utils.ShowSuccess gets two labels, each with a target: a history-back script and the
            // manage page.
            BrineRio.Common.utils.ShowSuccess("继续编辑", "javascript:history.go(-1);", "返回列表", "Promotions_Binding_Manage.aspx");
        }

        /// <summary>
        /// 编辑产品
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            #region 检查市场价格与会员价格
            // Same check as on insert: failed parses are swallowed and surface later in the
            // update's catch.
            try
            {
                // Convert.ToDecimal follows the current culture's number format.
                decimal market_price = System.Convert.ToDecimal(this.txtMarketPrice.Text);
                // Parsed the same way so both values compare on one scale.
                decimal member_price = System.Convert.ToDecimal(this.txtMemberPrice.Text);
                // A member price above the market price is refused.
                if (member_price > market_price)
                {
                    // Nothing is updated when this alert shows.
                    utils.JsAlert("会员价格不能大于市场价格！");
                    // Returns before the order number check.
                    return;
                }
            }
            catch
            {
            }
            #endregion

            #region 检查排序编号是否已经存在
            // Passing this sale's id skips its own row, so keeping the same order number does not
            // count as a clash.
            string result = IsExistOrderId(this.txtOrderId.Text, BindingID.ToString());
            // An empty string means the order number is free.
            if (!string.IsNullOrEmpty(result))
            {
                // The returned message is shown as is.
                utils.JsAlert(result);
                // Nothing is updated.
                return;
            }
            #endregion

            // Counts the rows the grid currently shows, which in edit mode were last loaded from
            // the database.
            if (GridViewShow.Rows.Count < 2)
            {
                // Shown through ShowMessage as a startup alert.
                ShowMessage("请至少选择两条产品做捆绑销售");
                // Returns without updating the sale.
                return;
            }

            // Only the sale's fields are written here; product changes were saved when they were
            // made.
            try
            {
                //update bindingsale  where id
                int bindingResult = DatabaseProvider.GetInstance().UpdateBindingSale(BindingID, this.txtBindingName.Text, this.txtContent.Text, ((System.Web.UI.WebControls.TextBox)this.txtContentDetail).Text, decimal.Parse(this.txtMarketPrice.Text), decimal.Parse(this.txtMemberPrice.Text), this.cbIsOnSale.Checked, this.txtOrderId.Text, this.txtUnit.Text, int.Parse(txtScore.Text));
            }
            catch (Exception ee)
            {
                // The exception's own text is shown; ShowMessage escapes its single quotes.
                ShowMessage(ee.Message);
                // The success page below is skipped.
                return;
            }
            // Same success page as on insert, with its own first label.
            BrineRio.Common.utils.ShowSuccess("继续添加", "javascript:history.go(-1);", "返回列表", "Promotions_Binding_Manage.aspx");
        }

        /// <summary>
        /// 统一消息提示
        /// </summary>
        protected void ShowMessage(string message)
        {
            // Single quotes are escaped so the text cannot end the JavaScript string: "it's"
            // becomes alert('it\'s'). The fixed key "alert" means a second message in the same
            // request is not added.
            ScriptManager.RegisterStartupScript(this, GetType(), "alert", string.Format("alert('{0}')", message.Replace("'", "\\'")), true);
        }

        /// <summary>
        /// 检查是否存在排序编号
        /// </summary>
        private string IsExistOrderId(string OrderId, string bid)
        {
            // Set by any clashing row; the loop does not stop early, but the result is the same.
            bool exists = false;
            // Reads every sale's id and order number; the filtering happens in memory below.
            string strSql = "select ID,orderid from Web_BindingSale";
            // A null result is treated as no clash.
            DataTable dt = BrineRio.Data.DbHelper.ExecuteDataTable(strSql);
            if (dt != null)
            {
                // Every existing sale is checked.
                foreach (DataRow row in dt.Rows)
                {
                    // An empty bid is the add-mode case.
                    if (string.IsNullOrEmpty(bid))
                    {
                        // Exact string compare: "05" and "5" do not match, and whitespace counts.
                        if (Convert.ToString(row["orderid"]) == OrderId)
                        {
                            // Any one match is enough to report a clash.
                            exists = true;
                        }
                    }
                    else
                    {
                        // In edit mode, a matching row counts only if its ID differs. For example,
                        // with a row of ID 3 and orderid 7, editing sale 3 with 7 passes, while
                        // adding a sale with 7 clashes.
                        if ((Convert.ToString(row["orderid"]) == OrderId) && (Convert.ToString(row["ID"]) != bid))
                        {
                            // Any one match is enough to report a clash.
                            exists = true;
                        }
                    }
                }
            }

            // Stays empty when there is no clash; callers test it with IsNullOrEmpty.
            string msg = string.Empty;
            if (exists)
            {
                // The message begins with two spaces and includes the order number that clashed.
                msg += "  捆绑销售产品排序:" + OrderId + " 已存在！";
            }
            // Returns the message, or an empty string when the order number is free.
            return msg;
        }

    }
}
