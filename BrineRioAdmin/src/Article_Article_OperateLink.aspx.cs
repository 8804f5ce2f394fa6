/*
 * Adds or edits a link-type article in one form. On the first request the category drop-down and
 * property check boxes are filled from the database. If the "id" query value is an integer,
 * BindData then loads that article into the controls and sets IsEdit to "0"; an empty IsEdit means
 * add mode. Because strRequestID is set only during BindData, the hidden fields IsEdit, CheckedIDS
 * and OldOrderID carry the mode, article id and original order value across the postback. On
 * submit the order value is checked for uniqueness, GetSource builds an Article from the controls,
 * and the article is inserted or updated, logged and confirmed with follow-up links.
 */
#region Using directives

using System;
using System.Data;
using System.Resources;
using System.Security.Permissions;
using System.Web;
using System.Web.Management;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using BrineRio;
using BrineRio.Web.UI;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
#endregion 

namespace BrineRio.Admin
{
    public class Article_Article_OperateLink : AdminPage, IRequiresSessionState
    {
        #region 自定义属性

        /// <summary>
        /// 请求过来的目标ID
        /// </summary>
        string strRequestID = "";


        #endregion

        #region 页面控件

        protected System.Web.UI.WebControls.Label lblAdd;
        protected System.Web.UI.WebControls.Label lblEdit;
        protected System.Web.UI.WebControls.HyperLink lkReturn;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvTitle;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox txtUrl;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvUrl;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.DropDownList ddlCategory;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.TextBox txtAuther;
        protected BrineRio.Control.HelpCtrl HelpCtrl3;
        protected System.Web.UI.WebControls.Label Label7;
        protected BrineRio.Control.ImageBox imgSrcList;
        protected BrineRio.Control.HelpCtrl HelpCtrl4;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.TextBox txtArticleReview;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator revArticleReview;
        protected System.Web.UI.WebControls.Label Label14;
        protected BrineRio.Control.NumberBox txtOrderID;
        protected System.Web.UI.WebControls.Label Label15;
        protected System.Web.UI.WebControls.CheckBoxList cblArticlePropertyCode;
        protected System.Web.UI.WebControls.CheckBox chkIsShow;
        protected System.Web.UI.WebControls.CheckBox chkIsTop;
        protected System.Web.UI.WebControls.Button btnAddSubmit;
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Panel PanelShow;
        protected System.Web.UI.UserControl PageBottom;
        /// <summary>
        /// Order value as loaded for editing, kept so submit can skip the uniqueness check when the
        /// order is unchanged.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField OldOrderID;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        /// <summary>
        /// Empty means add mode; BindData sets "0" after an article loads, which marks edit mode.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField IsEdit;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        #endregion

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        #region Page_Load 页面加载

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included.
            lkReturn.NavigateUrl = Resources.PageFlow.Article_Article_OperateLink_ManagePage;
            if (!this.IsPostBack)
            {
                //绑定数据
                InitCategoryList();
                // Both lists must be filled before BindData, which selects the stored category and
                // ticks the stored property codes within them.
                InitArticleCategory();
                BindData();
            }
        }

        private void InitCategoryList()
        {
            // Any failure is swallowed and leaves the drop-down unfilled.
            try
            {
                DataTable dt = DatabaseProvider.GetInstance().GetArticleCategoryAll(-1);
                dt = utils.OrderData(dt, true, true);
                dt = utils.ResetDataName(dt);
                ddlCategory.DataSource = dt.DefaultView;
                ddlCategory.DataTextField = "Name";
                ddlCategory.DataValueField = "ID";
                ddlCategory.DataBind();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 绑定文章属性
        /// </summary>
        private void InitArticleCategory()
        {
            try
            {
                ListItem item = null;
                // Each returned row becomes one check box, showing its Name and carrying its Code
                // as the value.
                DataTable dt = DatabaseProvider.GetInstance().GetMenuSearch("ArticleProperty");
                cblArticlePropertyCode.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    item = new ListItem();
                    item.Text = dr["Name"].ToString();
                    item.Value = dr["Code"].ToString();
                    item.Attributes.Add("class", "checkbox");
                    cblArticlePropertyCode.Items.Add(item);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            try
            {
                // Starts in add mode; only a fully loaded article switches to edit.
                IsEdit.Value = "";
                // With no "id" in the query string, ToString on the null value throws and the
                // catch leaves strRequestID empty, so the page stays in add mode.
                strRequestID = Request.QueryString["id"].ToString();
                if (utils.IsInt32(strRequestID))
                {
                    DataTable dt = DatabaseProvider.GetInstance().GetArticleAll(Convert.ToInt64(strRequestID), null, "", "");
                    // If no row is returned, Rows[0] throws and the catch keeps add mode with an
                    // empty id.
                    DataRow dr = dt.Rows[0];
                    txtTitle.Text = dr["Title"].ToString();
                    txtUrl.Text = dr["Url"].ToString();
                    ddlCategory.SelectedValue = dr["CategoryID"].ToString();
                    txtAuther.Text = dr["Auther"].ToString();
                    imgSrcList.Value = dr["SrcList"].ToString();
                    txtArticleReview.Text = dr["ArticleReview"].ToString();
                    txtOrderID.Value = dr["OrderID"].ToString();
                    OldOrderID.Value = dr["OrderID"].ToString();
                    // Stored codes are comma-separated; e.g. "a,c" ticks the items whose trimmed
                    // values are "a" and "c", and codes with no matching item are ignored.
                    string[] arrArticlePropertyCode = dr["ArticlePropertyCode"].ToString().Split(',');
                    for (int i = 0; i < arrArticlePropertyCode.Length; i++)
                    {
                        string strArticlePropertyCode = arrArticlePropertyCode[i];
                        if (strArticlePropertyCode.Trim() != null)
                        {
                            foreach (ListItem item in cblArticlePropertyCode.Items)
                            {
                                if (strArticlePropertyCode.Trim() == item.Value.Trim())
                                {
                                    item.Selected = true;
                                    break;
                                }
                            }
                        }
                    }


                    // The flags are stored as "1" when set; any other value leaves the box
                    // unchecked.
                    chkIsShow.Checked = dr["IsShow"].ToString() == "1";
                    chkIsTop.Checked = dr["IsTop"].ToString() == "1";
                    IsEdit.Value = "0";
                }
            }
            catch
            {
                strRequestID = "";
            }
            // Exactly one of the two headings shows: the add label when IsEdit is empty, the edit
            // label otherwise.
            lblAdd.Visible = IsEdit.Value.Length == 0;
            lblEdit.Visible = IsEdit.Value.Length != 0;
            // The id is kept in a hidden field because submit runs on a postback, where BindData
            // does not run and strRequestID is empty.
            CheckedIDS.Value = strRequestID;
        }

        #endregion

        #region btnAddSubmit_Click

        /// <summary>
        /// 提交 增加或更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsEdit.Value.Length == 0)
                {
                    // True means another article already uses this order value, so an alert is
                    // shown and nothing is saved.
                    if (DatabaseProvider.GetInstance().CheckNameExits("Web_Article", "OrderID", txtOrderID.Value) == true)//判断该排序是否已经存在
                    {
                        utils.JsAlert(Resources.Resource.OrderIDIsExist);
                        return;
                    }
                    DatabaseProvider.GetInstance().InsertArticle(GetSource());
                    // The new id is read back after the insert only so it can go into the log
                    // entry.
                    string strArticleID = DatabaseProvider.GetInstance().GetInsertID("Web_Article");
                    RecordAdminLog("Add", "ID={" + strArticleID + "}");
                    utils.ShowSuccess(Resources.Resource.GoOnADD, Resources.PageFlow.Article_Article_Manage_AddLinkPage,
                        Resources.Resource.ReturnList, Resources.PageFlow.Article_Article_Operate_Return
                        );
                }
                else
                {
                    // The uniqueness check runs only when the order changed; otherwise the article
                    // would collide with its own existing row.
                    if (OldOrderID.Value.Trim() != txtOrderID.Value.Trim())
                    {
                        if (DatabaseProvider.GetInstance().CheckNameExits("Web_Article", "OrderID", txtOrderID.Value) == true) //判断该排序是否已经存在
                        {
                            utils.JsAlert(Resources.Resource.OrderIDIsExist);
                            return;
                        }
                    }
                    // Edit mode needs an integer id from the hidden field; without one, the update
                    // is silently skipped.
                    if (!utils.IsInt32(CheckedIDS.Value))
                    {
                        return;
                    }
                    DatabaseProvider.GetInstance().UpdateArticle(CheckedIDS.Value, GetSource());
                    RecordAdminLog("Edit", "ID={" + CheckedIDS.Value + "}");
                    // The "continue editing" link points back to this article through the edit
                    // page template's {0} placeholder.
                    utils.ShowSuccess(Resources.Resource.GoOnEdit, Resources.PageFlow.Article_Article_Manage_EditPage.Replace("{0}", CheckedIDS.Value),
                        Resources.Resource.ReturnList, Resources.PageFlow.Article_Article_Operate_Return
                        );
                }
            }
            catch
            { }
        }

        #endregion

        /// <summary>
        /// 返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(Resources.PageFlow.Article_Article_OperateLink_ManagePage);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        private Article GetSource()
        {
            // Collects every form value into a new Article; conversion failures throw to the
            // caller, whose catch swallows them.
            Article article = new Article();
            article.Title = txtTitle.Text;
            article.Url = txtUrl.Text;
            // Source is set to the same value as Url.
            article.Source = article.Url;
            article.CategoryID = Convert.ToInt32(ddlCategory.SelectedValue);
            // The selected category's Family and Name are copied onto the article; both stay empty
            // if no category row is found.
            DataTable dt = DatabaseProvider.GetInstance().GetArticleCategoryAll(article.CategoryID);
            article.CategoryFamily = "";
            article.catename = "";
            if (dt != null && dt.Rows.Count > 0)
            {
                article.CategoryFamily = dt.Rows[0]["Family"].ToString();
                article.catename = dt.Rows[0]["Name"].ToString();
            }
            article.Auther = txtAuther.Text;
            article.SrcList = imgSrcList.Value;
            article.ArticleReview = txtArticleReview.Text;
            article.OrderID = Convert.ToInt32(txtOrderID.Value);
            article.ArticlePropertyCode = "";
            foreach(ListItem item in cblArticlePropertyCode.Items)
            {
                if(item.Selected)
                {
                     // Selected codes are joined with commas in list order, e.g. "a" and "c" give
                     // "a,c", the format BindData splits when loading.
                     if (article.ArticlePropertyCode != "") article.ArticlePropertyCode += ",";
                   article.ArticlePropertyCode +=item.Value;
                }

            }
            // Only checked boxes assign 1; unchecked ones leave IsShow and IsTop at the Article
            // default.
            if (chkIsShow.Checked) article.IsShow = 1;
            if (chkIsTop.Checked) article.IsTop = 1;
            // Every article saved from this page gets Type 1.
            article.Type = 1;
            return article;
        }
    }
}
