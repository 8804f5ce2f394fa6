/*
 * Admin page for adding a new article or editing an existing one; a numeric id in the query string
 * selects edit mode. On the first request Page_Load fills the category, property, user-group,
 * product, related-article and attachment controls. BindData then copies the stored article into
 * those controls and records add or edit mode in the IsEdit and RequestID hidden fields. On
 * postback btnAdd_Click joins the selected items into comma-separated strings, builds an Article
 * through GetSource, checks the order number for duplicates, and inserts or updates through
 * DatabaseProvider. Other handlers keep a table of extra attachments in ViewState under the key
 * MorePic and rebind the attachment grid from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio;

namespace BrineRio.Admin
{
    /// <summary>
    /// 文章添加修改
    /// </summary>
    public partial class Article_Article_Operate : BrineRio.Web.UI.AdminPage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Holds the query-string id for the current request only, because a new page instance is
        /// created per request; BindData sets it to "" when loading fails, and its value reaches
        /// the postback through the RequestID hidden field.
        /// </summary>
        private string strRequestID = "";
        public string id = "0";

        #region 获取会话状态对象
        /// <summary>
        /// 获取会话状态
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Casts the context profile to DefaultProfile; the new modifier hides the base
                // Profile member, so code in this class gets this typed view.
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Returns the HttpApplication instance serving the current request.
                return this.Context.ApplicationInstance;
            }
        }

        #endregion

        #region 生成相应的代码
        protected System.Web.UI.WebControls.Label lblAdd;
        protected System.Web.UI.WebControls.Label lblEdit;
        protected System.Web.UI.WebControls.HyperLink lkReturn;
        protected System.Web.UI.WebControls.Label tab01;
        protected System.Web.UI.WebControls.Label tab02;
        protected System.Web.UI.WebControls.Label tab03;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvTitle;

        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.DropDownList ddlCategory;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.TextBox txtAuther;
        protected BrineRio.Control.HelpCtrl HelpCtrl2;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.TextBox txtSource;
        protected BrineRio.Control.HelpCtrl HelpCtrl3;
        protected System.Web.UI.WebControls.Label Label7;
        protected BrineRio.Control.ImageBox imgSrcList;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.TextBox txtKeywords;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator revKeywords;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator3;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator revDescription;
        protected BrineRio.Control.HelpCtrl HelpCtrl4;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.TextBox txtArticleReview;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator4;

        protected Sample.Web.UI.Compatibility.RegularExpressionValidator revArticleReview;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.HtmlControls.HtmlButton btnSelectPicture;
        protected BrineRio.Control.FCKeditor fckContent;
        protected System.Web.UI.WebControls.Label Label22;
        protected System.Web.UI.WebControls.Label Label16;
        protected BrineRio.Control.BrineRioGridView gvsAttachment;
        protected System.Web.UI.WebControls.LinkButton btnAddMorePic;
        protected System.Web.UI.WebControls.LinkButton btnDel;
        protected System.Web.UI.WebControls.Label lblSrcDescription;
        protected System.Web.UI.WebControls.TextBox txtSrcDescription;
        protected System.Web.UI.WebControls.Label lblSrc;
        protected System.Web.UI.WebControls.TextBox txtSrc;


        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button btnAddMorePic_T;
        protected System.Web.UI.WebControls.Button btnEditMorePic_T;
        protected System.Web.UI.WebControls.Label lblMorePicHelp;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divMorePic;

        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.CheckBoxList cblUserGroup;
        protected System.Web.UI.WebControls.Label Label14;
        protected BrineRio.Control.NumberBox txtOrderID;
        protected BrineRio.Control.HelpCtrl HelpCtrl5;
        protected System.Web.UI.WebControls.Label Label15;
        protected System.Web.UI.WebControls.CheckBoxList cblArticlePropertyCode;

        protected System.Web.UI.WebControls.CheckBox chkIsShow;
        protected System.Web.UI.WebControls.CheckBox chkIsTop;
        protected System.Web.UI.WebControls.CheckBox chkIsImageArticle;
        protected System.Web.UI.WebControls.CheckBox cbkIsCommet;

        //标签选择权
        protected System.Web.UI.HtmlControls.HtmlTable OperateTable;
        protected System.Web.UI.HtmlControls.HtmlGenericControl content1;
        protected BrineRio.Control.HelpCtrl HelpCtrl6;
        protected System.Web.UI.WebControls.Label Label18;
        protected BrineRio.Control.SelectListBox slbProduct;
        protected System.Web.UI.HtmlControls.HtmlGenericControl content2;
        protected BrineRio.Control.HelpCtrl HelpCtrl7;
        protected System.Web.UI.WebControls.Label Label20;
        protected System.Web.UI.WebControls.CheckBox chkIsSingle;
        protected BrineRio.Control.SelectListBox slbArticle;
        protected System.Web.UI.HtmlControls.HtmlGenericControl content3;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected System.Web.UI.WebControls.Button btnReturn;

        protected System.Web.UI.UserControl PageBottom;
        protected System.Web.UI.WebControls.HiddenField OldOrderID;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField RequestID;
        protected System.Web.UI.WebControls.HiddenField IsEdit;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;


        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        #endregion

        /// <summary>
        /// 页加载控制
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Lists and the form are filled only on the first GET; on postback the controls keep
            // their values and selections from view state, so refilling them here would lose the
            // user's edits.
            if (!IsPostBack)
            {
                //文件管理器初始化

                //获得根路径
                String virtualPath = "";
                // The site's virtual path is read from base config and handed to the client-side
                // picture dialog below.
                BaseConfigInfo baseConfig = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig();

                virtualPath = baseConfig.VirtualPath;


                // The returned value of the script function becomes the button's onclick result,
                // so a false return cancels the button's default action; the editor's control ID
                // tells the dialog which editor to insert into.
                btnSelectPicture.Attributes.Add("onclick", "return OpenDialogPageForFckEdit('" + this.fckContent.ID + "', '" + virtualPath + "');");
                // The return link and btnReturn_Click point at the same PageFlow resource.
                this.lkReturn.NavigateUrl = Resources.PageFlow.Article_Article_Operate_Return;
                //初始化各个列表

                txtOrderID.Value = (DatabaseProvider.GetInstance().GetArticleTopOrder() + 1).ToString();
                // All the Init calls must come before BindData, which checks grid rows and list
                // items and sets the drop-down's SelectedValue; if those controls were still
                // empty, the stored selections would have nothing to attach to.
                this.InitFiles();//初始化附属控件列表
                this.InitCategoryList();//初始化分类列表
                this.InitArticleCategory();//初始化文章属性
                this.InitProductCategory(); //初始化商品列表      
                this.InitSlbArticle(); //初始化关联文章
                this.InitUserGroup(); //初始化会员分组



                //绑定数据
                this.BindData();

            }
        }

        //初始化附属文件
        private void InitFiles()
        {
            try
            {
                // Every attachment is loaded; in edit mode BindData later ticks the ones linked to
                // the article.
                DataTable dtAttachment = DatabaseProvider.GetInstance().GetAttachmentAll();
                gvsAttachment.DataSource = dtAttachment.DefaultView;
                gvsAttachment.DataBind();
                // One more than the row count keeps every attachment on a single grid page, so
                // BindData and btnAdd_Click, which walk only gvsAttachment.Rows, see all of them.
                // Any exception in this method is swallowed and leaves the grid as it was.
                gvsAttachment.PageSize = dtAttachment.Rows.Count + 1;
            }
            catch
            {
            }
        }

        //初始化分类
        private void InitCategoryList()
        {
            // On any failure the drop-down stays as far as it got, and an empty category list
            // makes GetSource's Convert.ToInt32 of SelectedValue fail at save time.
            try
            {
                ListItem li = null;

                //  遍历数据
                DataTable dt = DatabaseProvider.GetInstance().GetArticleCategoryAll(-1L);
                dt = utils.OrderData(dt, true, true);//排序
                //修改必选项显示名称
                dt = utils.ResetDataName(dt);

                // Items are cleared first so that calling this again does not duplicate them.
                ddlCategory.Items.Clear();



                foreach (DataRow dr in dt.Rows)
                {
                    li = new ListItem();

                    // Each category row becomes an item whose value is its ID, which GetSource
                    // later converts to an int.
                    li.Text = dr["Name"].ToString();
                    li.Value = dr["ID"].ToString();

                    ddlCategory.Items.Add(li);
                }



            }
            catch
            {
            }
        }


        /// <summary>
        /// 初始化商品列表
        /// </summary>
        private void InitProductCategory()
        {
            // There is no try here, so a database failure leaves Page_Load and the page fails.
            DataTable dtCategoryAll = DatabaseProvider.GetInstance().GetCategoryAll();
            DataTable dtProductAll = DatabaseProvider.GetInstance().GetProductAll();
            dtCategoryAll = utils.OrderData(dtCategoryAll, true, true);
            dtCategoryAll = utils.ResetDataName(dtCategoryAll); ;
            slbProduct.CategoryTextField = "Name";
            slbProduct.CategoryValueField = "ID";
            slbProduct.TextField = "Name";
            slbProduct.ValueField = "ID";
            // CategoryIDField names the product column that ties each product row to a row of the
            // category table given as CategorySrc.
            slbProduct.CategoryIDField = "CategoryID";
            slbProduct.CategorySrc = dtCategoryAll;
            slbProduct.DataSrc = dtProductAll;


        }

        /// <summary>
        /// 初始化关联文章
        /// </summary>
        private void InitSlbArticle()
        {
            // Same setup as InitProductCategory, but items are articles shown by Title;
            // GetArticleAll is called with -1L here and with the request id in BindData.
            DataTable dtCategoryAll = DatabaseProvider.GetInstance().GetArticleCategoryAll(-1L);
            DataTable dtArticleAll = DatabaseProvider.GetInstance().GetArticleAll(-1L, null, "", "");
            dtCategoryAll = utils.OrderData(dtCategoryAll, true, true);
            dtCategoryAll = utils.ResetDataName(dtCategoryAll); ;
            slbArticle.CategoryTextField = "Name";
            slbArticle.CategoryValueField = "ID";
            slbArticle.TextField = "Title";
            slbArticle.ValueField = "ID";
            slbArticle.CategoryIDField = "CategoryID";
            slbArticle.CategorySrc = dtCategoryAll;
            slbArticle.DataSrc = dtArticleAll;


        }

        /// <summary>
        /// 初始化文章属性
        /// </summary>
        private void InitArticleCategory()
        {
            // Property items take their value from the Code column rather than ID; those codes are
            // what BindData matches against and GetSource joins into ArticlePropertyCode.
            try
            {
                ListItem li = null;

                //  遍历数据
                DataTable dt = DatabaseProvider.GetInstance().GetMenuSearch("ArticleProperty");

                // Cleared before filling so that the items are not duplicated.
                cblArticlePropertyCode.Items.Clear();



                foreach (DataRow dr in dt.Rows)
                {
                    li = new ListItem();

                    li.Text = dr["Name"].ToString();
                    li.Value = dr["Code"].ToString();
                    // The class attribute is rendered on each item for styling.
                    li.Attributes.Add("class", "checkbox");
                    cblArticlePropertyCode.Items.Add(li);
                }



            }
            catch
            {
            }
        }

        /// <summary>
        /// 显示会员组
        /// </summary>
        private void InitUserGroup()
        {
            // Group ids become item values, later joined into the usergroup string on save and
            // matched against UserGroupAttachementID when editing.
            try
            {
                ListItem li = null;

                //  遍历数据
                DataTable dt = DatabaseProvider.GetInstance().GetUserGroupAll();

                // Cleared before filling so that the items are not duplicated.
                cblUserGroup.Items.Clear();

                //取出数据库的会员组后将其直接插入到cblUserGroup中

                foreach (DataRow dr in dt.Rows)
                {
                    li = new ListItem();

                    li.Text = dr["Name"].ToString();
                    li.Value = dr["ID"].ToString();
                    li.Attributes.Add("class", "checkbox");
                    cblUserGroup.Items.Add(li);
                }

            }
            catch
            {
            }
        }


        //绑定新闻数据
        private void BindData()
        {

            // Any exception in this block, such as a missing id parameter or an id with no
            // matching row, lands in the catch below; IsEdit is still "" then, so the page falls
            // back to add mode.
            try
            {
                // IsEdit is reset first; it becomes "0" only when every required step of loading
                // the article succeeds.
                IsEdit.Value = "";  //页面初始化是，判断页面用于添加.还是POST回来用于修改
                // When the id parameter is absent, the indexer returns null and ToString throws,
                // which routes a plain /Article_Operate request into add mode.
                strRequestID = Request.QueryString["id"].ToString();

                // Only an id that utils.IsInt32 accepts loads an article; any other value skips
                // the block and leaves IsEdit empty, so the page stays in add mode while RequestID
                // still carries the raw text.
                if (utils.IsInt32(strRequestID))
                {

                    //修改记录获取权限
                    DataTable dtArticle = DatabaseProvider.GetInstance().GetArticleAll(Convert.ToInt64(strRequestID), null, "", "");
                    //初始化数据

                    DataRow drArticle = dtArticle.Rows[0];

                    txtTitle.Text = drArticle["Title"].ToString();
                    // Setting SelectedValue needs ddlCategory to be filled already, which
                    // Page_Load ensures by calling InitCategoryList first.
                    this.ddlCategory.SelectedValue = drArticle["CategoryID"].ToString();
                    this.txtAuther.Text = drArticle["Auther"].ToString();
                    this.txtSource.Text = drArticle["Source"].ToString();
                    this.imgSrcList.Value = drArticle["SrcList"].ToString();
                    this.txtKeywords.Text = drArticle["Keywords"].ToString();
                    this.txtDescription.Text = drArticle["Description"].ToString();
                    this.txtArticleReview.Text = drArticle["ArticleReview"].ToString();

                    //文本编辑器赋值
                    this.fckContent.Text = drArticle["Content"].ToString();

                    //初始化附属文件数据
                    try
                    {


                        // Attachment rows linked to this article are matched by ID against the
                        // checkbox values in the already bound grid; the inner break stops at the
                        // first match, and a failure only skips this tick-marking.
                        DataTable dt = DatabaseProvider.GetInstance().GetAttachmentAll(Convert.ToInt64(strRequestID));

                        foreach (DataRow dr in dt.Rows)
                        {
                            foreach (GridViewRow gvr in gvsAttachment.Rows)
                            {
                                HtmlInputCheckBox chk = gvr.Cells[0].FindControl("CheckBoxID") as HtmlInputCheckBox;
                                if (dr["ID"].ToString() == chk.Value)
                                {
                                    chk.Checked = true; //是否选中。
                                    break; //终止循环  遍历下一个数据
                                }
                            }
                        }
                    }
                    catch
                    {
                    }



                    //初始化会员分组数据
                    string[] UserGroupstring = drArticle["UserGroupAttachementID"].ToString().Split(',');//分割
                    // Stored groups are a comma-joined list; for "2,5", items with value 2 and 5
                    // get selected, and values with no matching item are ignored.
                    for (int i = 0; i < UserGroupstring.Length; i++)
                    {
                        string s = UserGroupstring[i];
                        if (s.Trim() != null)//检查一个字段是否有任何值
                        {
                            foreach (ListItem li in cblUserGroup.Items)
                            {

                                if (s.Trim() == li.Value.Trim())
                                {
                                    li.Selected = true; //是否选中。
                                    break; //终止循环  遍历下一个数据
                                }
                            }

                        }
                    }

                    // In edit mode the stored order number replaces the top+1 default set in
                    // Page_Load, and OldOrderID keeps the loaded value so that on save the
                    // duplicate check runs only when the number changed.
                    this.txtOrderID.Value = drArticle["OrderID"].ToString();
                    this.OldOrderID.Value = drArticle["OrderID"].ToString();

                    // Same matching as the user groups, against the Code values loaded by
                    // InitArticleCategory.
                    string[] ArticlePropertyCodeString = drArticle["ArticlePropertyCode"].ToString().Split(',');//分割
                    for (int i = 0; i < ArticlePropertyCodeString.Length; i++)
                    {
                        string s = ArticlePropertyCodeString[i];
                        //检查一个字段是否有任何值
                        if (s.Trim() != null)
                        {
                            foreach (ListItem li in cblArticlePropertyCode.Items)
                            {

                                if (s.Trim() == li.Value.Trim())
                                {
                                    li.Selected = true; //是否选中。
                                    break; //终止循环  遍历下一个数据
                                }
                            }

                        }
                    }


                    ////////////////////////////
                    //初始化新闻状态
                    ///////////////////////////
                    this.chkIsShow.Checked = (drArticle["IsShow"].ToString() == "1");
                    // Each flag is checked only when the stored value's text is exactly "1"; any
                    // other value, including an empty one, leaves the box unchecked.
                    this.chkIsTop.Checked = (drArticle["IsTop"].ToString() == "1");
                    this.chkIsImageArticle.Checked = (drArticle["IsImageArticle"].ToString() == "1");
                    this.cbkIsCommet.Checked = (drArticle["IsComments"].ToString() == "1");
                    ////////////////////////////
                    //绑定关联商品
                    ///////////////////////////

                    try
                    {

                        // Linked product IDs are joined with commas, e.g. rows 4 and 9 give "4,9";
                        // SelectItems is assigned only when at least one row exists.
                        String selectitems = "";
                        DataTable dtProduct = DatabaseProvider.GetInstance().GetArticleProduct(strRequestID);
                        foreach (DataRow dr in dtProduct.Rows)
                        {
                            if (selectitems != "")
                            {
                                selectitems += ",";
                            }
                            selectitems += dr["ID"].ToString();
                        }
                        if (selectitems != "")
                        {
                            slbProduct.SelectItems = selectitems;
                        }
                    }
                    catch
                    {
                    }

                    ////////////////////////////
                    //绑定关联文章
                    ///////////////////////////
                    try
                    {

                        // allSearch stays true only if no link row has IsSingle "0", and allLink
                        // stays true only if every row has "0".
                        Boolean allSearch = true;
                        Boolean allLink = true;
                        String selectitems = "";
                        String isSearch = "";
                        // Example: rows with IsSingle "1","1" give allSearch true and allLink
                        // false, so the box is checked; rows "1","0" give allSearch false and
                        // leave it unchecked; with no rows allLink stays true, which also leaves
                        // it unchecked.
                        DataTable dtLink = DatabaseProvider.GetInstance().GetArticleLink(strRequestID);
                        foreach (DataRow dr in dtLink.Rows)
                        {
                            if (selectitems != "")
                            {
                                selectitems += ",";
                            }
                            selectitems += dr["ID"].ToString();
                            isSearch = dr["IsSingle"].ToString();
                            if (isSearch == "0")
                            {
                                allSearch = false;
                            }
                            else
                            {
                                allLink = false;
                            }
                        }
                        if (selectitems != "")
                        {
                            slbArticle.SelectItems = selectitems;
                        }
                        //单选状态只包含一种情况即 单向关联
                        chkIsSingle.Checked = (allSearch == true && allLink == false);
                    }
                    catch
                    {
                    }

                    // "0" marks edit mode; because IsEdit is a hidden field, this value comes back
                    // on postback and steers btnAdd_Click to UpdateArticle.
                    IsEdit.Value = "0";
                }
            }
            catch
            {
                // Clearing the id here also clears RequestID below, so a failed load posts back
                // with no id to update.
                strRequestID = "";
            }


            //3.控制lblEdit 与 lblAdd 的显示
            lblAdd.Visible = (IsEdit.Value.Length == 0);//IsEdit.Equals("")为第一次加载   IsEdit.Value.Length==0为回传数据
            // Exactly one of the two labels is visible: add when IsEdit is empty, edit when it
            // holds "0".
            lblEdit.Visible = (!(IsEdit.Value.Length == 0));
            // The hidden field carries the id across the postback, because strRequestID does not
            // survive into the next request.
            RequestID.Value = strRequestID;
        }

        //提交表单按钮

        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            // All failures in this handler, including bad numbers caught in GetSource, go to
            // utils.ShowErrorPage.
            try
            {
                String isSearch = "";
                String files = "";
                String articlepropertycode = "";
                String usergroup = "";
                //会员分组
                foreach (ListItem li in cblUserGroup.Items)
                {
                    // Selected group values are joined with commas, e.g. items 2 and 5 give "2,5";
                    // with nothing selected the string stays empty.
                    if (li.Selected == true)
                    {
                        if (usergroup.Length > 0)
                        {
                            usergroup += ",";
                        }
                        usergroup += li.Value;
                    }
                }

                //0 为 单向关联
                //   1为相关检索
                if (chkIsSingle.Checked == true)
                {
                    //单个的文章关联的为1
                    isSearch = "1";
                }
                else
                {
                    // A checked chkIsSingle is sent as "1" and unchecked as "0"; BindData's
                    // allSearch/allLink test reads the stored IsSingle values back into the
                    // checkbox.
                    isSearch = "0";
                }

                //附属文件
                try
                {
                    // The text of the second cell of each checked grid row is joined with commas,
                    // e.g. checked rows showing 3 and 7 give "3,7"; if the lookup fails, the
                    // string collected so far is used.
                    foreach (GridViewRow dr in gvsAttachment.Rows)
                    {
                        HtmlInputCheckBox chk = dr.Cells[0].FindControl("CheckBoxID") as HtmlInputCheckBox;
                        if (chk.Checked == true)
                        {
                            if (files.Length > 0)
                            {
                                files += ",";
                            }
                            files += dr.Cells[1].Text.ToString();
                        }
                    }
                }
                catch
                {
                }

                // An empty IsEdit means add mode, as set by BindData on the first request.
                if (IsEdit.Value.Length == 0)
                { //如果没有记录添加记录

                    // On insert the order number must not already exist in Web_Article's OrderID
                    // column; if it does, an alert is shown and nothing is saved.
                    if (DatabaseProvider.GetInstance().CheckNameExits("Web_Article", "OrderID", this.txtOrderID.Value)) //查重
                    {
                        utils.JsAlert(Resources.Resource.OrderIDIsExist);
                        return;
                    }


                    // The entity from GetSource goes in together with the group, attachment,
                    // product and related-article id lists and the link flag.
                    DatabaseProvider.GetInstance().InsertArticle(GetSource(),
                        usergroup,
                        files,
                        slbProduct.SelectItems,
                        slbArticle.SelectItems,
                        isSearch);

                    //取出自动编号的编号
                    string strInsertID = DatabaseProvider.GetInstance().GetInsertID("Web_Article");
                    // GetInsertID returns the id that is written to the admin log.
                    base.RecordAdminLog("Add", "ID={" + strInsertID + "}");

                    utils.ShowSuccess(
                                      Resources.Resource.GoOnADD,
                                      Resources.PageFlow.Article_Article_Manage_AddPage,
                                      Resources.Resource.ReturnList,
                                      Resources.PageFlow.Article_Article_Operate_Return
                                      );

                }
                else
                {
                    // 编辑

                    if (OldOrderID.Value.Trim() != this.txtOrderID.Value.Trim())
                    {
                        // The check runs only when the order number differs from the loaded one;
                        // editing article 5 and keeping order number 5 skips it, so the article's
                        // own row does not count as a duplicate.
                        if (DatabaseProvider.GetInstance().CheckNameExits("Web_Article", "OrderID", this.txtOrderID.Value)) //查重
                        {
                            utils.JsAlert(Resources.Resource.OrderIDIsExist);
                            return;
                        }
                    }

                    // The target row comes from the RequestID hidden field, which BindData set
                    // from the query string.
                    DatabaseProvider.GetInstance().UpdateArticle(
                                                RequestID.Value.Trim(),
                                                GetSource(),
                                                usergroup,
                                                files,
                                                slbProduct.SelectItems,
                                                slbArticle.SelectItems,
                                                isSearch);

                    // The edit branch also writes its log entry with the id from GetInsertID and
                    // the action "Add".
                    string strInsertID = DatabaseProvider.GetInstance().GetInsertID("Web_Article");
                    base.RecordAdminLog("Add", "ID={" + strInsertID + "}");


                    // The "{0}" placeholder in the edit-page URL is replaced with the article id
                    // so that the continue link reopens the same article.
                    utils.ShowSuccess(
                            Resources.Resource.GoOnEdit,
                            Resources.PageFlow.Article_Article_Manage_EditPage.Replace("{0}", RequestID.Value),
                            Resources.Resource.ReturnList,
                            Resources.PageFlow.Article_Article_Operate_Return
                                );


                }
            }
            catch (Exception ex)
            {
                 utils.ShowErrorPage(ex);
            }

        }

        //返回列表
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Redirects to the same list URL used by lkReturn.
            Response.Redirect(Resources.PageFlow.Article_Article_Operate_Return);
        }

        /// <summary>
        /// Builds the article entity from the form; Convert.ToInt32 throws on an empty or
        /// non-numeric category or order number, and btnAdd_Click's catch handles that.
        /// </summary>
        private BrineRio.Entity.Article GetSource()
        {
            BrineRio.Entity.Article qs = new BrineRio.Entity.Article();
            qs.Title = this.txtTitle.Text;

            qs.CategoryID = Convert.ToInt32(this.ddlCategory.SelectedValue);

            //引人分类编号
            DataTable dtCategory = DatabaseProvider.GetInstance().GetArticleCategoryAll((long)qs.CategoryID);

            // Family and name start empty and are filled from the first row of the category
            // lookup; when no row comes back they stay "".
            qs.CategoryFamily = "";
            qs.catename = "";
            if (dtCategory != null && dtCategory.Rows.Count > 0)
            {
                qs.CategoryFamily = dtCategory.Rows[0]["Family"].ToString();
                qs.catename = dtCategory.Rows[0]["Name"].ToString();

            }



            qs.Auther = this.txtAuther.Text;
            qs.Source = this.txtSource.Text;
            qs.SrcList = this.imgSrcList.Value;
            qs.Keywords = this.txtKeywords.Text.Trim();
            qs.Description = this.txtDescription.Text.Trim();

            qs.ArticleReview = this.txtArticleReview.Text;
            qs.Content = this.fckContent.Text;

            qs.OrderID = Convert.ToInt32(this.txtOrderID.Value);


            //文章属性
            qs.ArticlePropertyCode = "";
            // Selected property codes are joined in list order, e.g. codes A and C give "A,C".
            foreach (ListItem li in cblArticlePropertyCode.Items)
            {
                if (li.Selected == true)
                {
                    if (qs.ArticlePropertyCode != "")
                    {
                        qs.ArticlePropertyCode += ",";
                    }
                    qs.ArticlePropertyCode += li.Value;
                }
            }

            // IsShow, IsTop and IsImageArticle are set only when checked; no branch here assigns
            // them when unchecked.
            if (chkIsShow.Checked)
                qs.IsShow = 1;

            if (chkIsTop.Checked)
                qs.IsTop = 1;

            if (chkIsImageArticle.Checked)
                qs.IsImageArticle = 1;
            //增加是否允许发表评论 cbkIsCommet
            if (cbkIsCommet.Checked)
                qs.IsComments = 1;
            else
                qs.IsComments = 0;//表示不允许
            // Type is always set to 0.
            qs.Type = 0;//增加文章类型,未使用的属性
            return qs;
        }


        //上传文件
        protected void btnAddMorePic_Click(object sender, System.EventArgs e)
        {
            // Shows the panel holding the inputs that btnAddMorePic_T_Click reads.
            this.divMorePic.Visible = true;  //显示 添加附属文件进程
        }

        //添加图片集
        protected void btnAddMorePic_T_Click(object sender, System.EventArgs e)
        {
            // Both the name and the src must be non-blank after trimming; otherwise an alert is
            // shown and the ViewState table is left unchanged.
            if (txtSrcDescription.Text.Trim() == String.Empty)
            {
                utils.JsAlert("附件名称不能为空！");

            }
            else if (txtSrc.Text.Trim() == String.Empty)
            {
                utils.JsAlert("附件编号不能为空！");
            }
            else
            {
                int IntRows = gvsAttachment.Rows.Count;
                int Id = int.Parse(IntRows.ToString());
                if (txtSrc.Text != "")    //检查字符是否为空
                {
                    lblMorePicHelp.Visible = false;

                    DataTable dt;
                    // The ViewState table is created on the first add with Id, Name and Src
                    // columns, all strings, and its first row gets Id "1".
                    if (this.ViewState["MorePic"] == null)
                    {
                        dt = new DataTable();
                        dt.Columns.Add(new DataColumn("Id", typeof(string)));
                        dt.Columns.Add(new DataColumn("Name", typeof(string)));
                        dt.Columns.Add(new DataColumn("Src", typeof(string)));
                        DataRow dr = dt.NewRow();
                        Id += 1;
                        dr["Id"] = "1";
                        dr["Name"] = utils.CheckStr(this.txtSrcDescription.Text);
                        dr["Src"] = utils.CheckStr(this.txtSrc.Text);
                        dt.Rows.Add(dr);
                        this.ViewState["MorePic"] = dt;

                    }
                    else
                    {
                        //排序编号
                        int j = 0;
                        //得到文件表
                        dt = (DataTable)this.ViewState["MorePic"];
                        //判断编号的最大值
                        foreach (DataRow row in dt.Rows)
                        {
                            // The next Id is the largest existing one plus one, so ids 1, 2 and 4
                            // give 5 and gaps left by btnDel_Click are never reused.
                            int i = System.Convert.ToInt32(row["Id"]);
                            if (i > j)
                            {
                                j = i;
                            }
                        }
                        DataRow dr2 = dt.NewRow();
                        j += 1;
                        dr2["Id"] = j.ToString();
                        dr2["Name"] = utils.CheckStr(this.txtSrcDescription.Text);
                        dr2["Src"] = utils.CheckStr(this.txtSrc.Text);
                        dt.Rows.Add(dr2);
                        this.ViewState["MorePic"] = dt;
                    }
                    // The large page size keeps every row on one page. The grid now binds to this
                    // ViewState table alone, replacing the rows loaded by InitFiles.
                    gvsAttachment.PageSize = 10000;
                    gvsAttachment.DataSource = dt.DefaultView;
                    gvsAttachment.DataBind();
                    // The inputs are cleared so the next attachment can be typed in.
                    txtSrcDescription.Text = "";
                    txtSrc.Text = "";
                }
                else lblMorePicHelp.Visible = true;


            }
        }

        /// <summary>
        /// 得到文档的最大编号
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private int GetDataTableMaxId(DataTable dt)
        {
            // Returns the largest Id as an int, or 0 for an empty table; int.Parse throws if an Id
            // isn't numeric.
            int maxID = 0;

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (int.Parse(dt.Rows[i]["Id"].ToString()) > maxID)
                    maxID = int.Parse(dt.Rows[i]["Id"].ToString());
            }
            return maxID;
        }

        //编辑附属文件
        protected void btnEditMorePic_Click(object sender, System.EventArgs e)
        {
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a MorePic table there is nothing to delete, so the grid is left as it
                // is.
                if (this.ViewState["MorePic"] != null)
                {
                    DataTable dt = (DataTable)this.ViewState["MorePic"];
                    // Single quotes are doubled so the value stays inside the DataTable.Select
                    // string literal; a value of 2 gives the filter Id= '2', and O'x gives Id=
                    // 'O''x'.
                    DataRow[] dr = dt.Select("Id= '" + CheckedIDS.Value.Replace("'", "''") + "'");
                    if (dr.Length > 0)
                    {
                        // Only the first matching row is removed, and the table is saved back to
                        // ViewState before rebinding; any exception is swallowed and leaves the
                        // grid unchanged.
                        dt.Rows.Remove(dr[0]);
                    }
                    this.ViewState["MorePic"] = dt;
                    gvsAttachment.DataSource = dt.DefaultView;
                    gvsAttachment.DataBind();
                }
            }
            catch
            { }
        }

    }
}
