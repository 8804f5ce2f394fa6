/*
 * Serves the admin form that adds or edits one article category, choosing the mode from whether
 * the query string carries an id. On first load BindData fills the fields from the stored row and
 * copies the id into the CheckedIDS hidden field, which is how the edit handler finds its target
 * on postback. Both save handlers first run IsExistOrderId to reject a sort order that another
 * category already uses. They then build the entity from the form with GetSource, write it, log
 * the action and show a success page with continue and return links; any exception goes to the
 * error page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Resources;
using BrineRio.Common;

using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
namespace BrineRio.Admin
{
    public class Article_ArticleCategory_Operate : AdminPage, System.Web.SessionState.IRequiresSessionState
    {
        protected Label lblAdd;
        protected Label lblEdit;
        protected HyperLink lkReturn;
        protected Label Label1;
        protected TextBox txtName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator cvNameAdd;
        protected Label Label2;
        protected TextBox txtEnglishName;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected Label Label3;
        protected TextBox txtHeadID;
        protected HiddenField hftxtHeadID;
        protected HtmlTableRow trHeadID;
        protected Label Label4;
        protected TextBox txtSearchKey;
        protected Label Label5;
        protected TextBox txtDescription;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator revDescription;
        protected Label Label6;
        protected TextBox txtOrderID;
        protected Button btnAdd;
        protected Button btnEdit;
        protected HtmlInputReset iptReset;
        protected Button btnReturn;
        protected HtmlTable OperateTable;
        protected Panel PanelShow;
        protected UserControl PageBottom1;
        protected HiddenField CheckedIDS;
        protected HiddenField IsEdit;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected HtmlForm form1;

        /// <summary>
        /// Request id as text; only BindData assigns it, so on a postback this field keeps its
        /// empty initial value.
        /// </summary>
        string strRequestID = "";
        /// <summary>
        /// Parent id of the edited row, filled in BindData during the first load only.
        /// </summary>
        public string headid = string.Empty;
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        ///  页面首次加载时
        ///  如果是编辑，进行默认数据绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Add mode when the id parameter is missing or empty, and only the matching submit
            // button stays visible; this runs on every request, so the choice also holds on
            // postbacks.
            bool IsAddStatus = string.IsNullOrEmpty(Request.QueryString["id"]);
            if (IsAddStatus)
                btnEdit.Visible = false;
            else
                btnAdd.Visible = false;
            lkReturn.NavigateUrl = PageFlow.Article_ArticleCategory_Operate_Return;   
            // Fields are filled only on the first GET; refilling them on a postback would
            // overwrite what the user typed before the click handler reads it.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        ///  要修改的文章分类信息绑定
        /// </summary>
        private void BindData()
        {
            DataTable myDataTable = null;
            try
            {
                // Cleared first so that any failure below leaves the page in add mode; it becomes
                // "0" only after every field has been filled.
                IsEdit.Value = "";
                // With no id parameter this throws, and the catch resets the id to empty, which is
                // how add mode reaches the label logic below.
                strRequestID = Request.QueryString["id"].ToString();
                if (utils.IsInt32(strRequestID))
                {
                    // Rows[0] is read without a count check, so an id with no matching row throws
                    // and falls into the catch just like a missing id.
                    myDataTable = DatabaseProvider.GetInstance().GetArticleCategoryAll(Convert.ToInt64(strRequestID));
                    headid = myDataTable.Rows[0]["HeadId"].ToString();
                    // Looks up the parent by HeadId; when no row comes back the category is top
                    // level, so the fixed top-level label is shown instead of a parent name.
                    DataTable dtTemp = DatabaseProvider.GetInstance().GetArticleCategoryAll(Convert.ToInt64(headid));
                    if (dtTemp.Rows.Count == 0)
                    {
                        txtHeadID.Text = "一级分类";
                    }
                    else
                    {
                        txtHeadID.Text = dtTemp.Rows[0]["name"].ToString();
                    }

                    txtName.Text = myDataTable.Rows[0]["Name"].ToString();
                    txtEnglishName.Text = myDataTable.Rows[0]["EnglishName"].ToString();
                    // The parent id goes into the hidden field while the textbox shows only the
                    // name; GetSource reads the parent from this hidden value.
                    hftxtHeadID.Value = myDataTable.Rows[0]["HeadID"].ToString();
                    txtSearchKey.Text = myDataTable.Rows[0]["SearchKey"].ToString();
                    txtDescription.Text = myDataTable.Rows[0]["Description"].ToString(); ;
                    txtOrderID.Text = myDataTable.Rows[0]["OrderID"].ToString();
                    IsEdit.Value = "0";
                }
            }
            catch
            {
                strRequestID = "";
            }


            // Exactly one title is shown: add when IsEdit is empty, edit when it holds "0".
            lblAdd.Visible = IsEdit.Value.Length == 0;
            lblEdit.Visible = !(IsEdit.Value.Length == 0);
            // Keeps the id (empty in add mode) across the postback for btnEdit_Click.
            CheckedIDS.Value = strRequestID;
        }

        /// <summary>
        /// 点击新增按钮，新增文章分类信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty second argument excludes no row, so any category already using this
                // order number blocks the insert.
                string resultValue = IsExistOrderId(txtOrderID.Text, string.Empty);
                if (!string.IsNullOrEmpty(resultValue))
                {
                    utils.JsAlert(resultValue);
                    return;
                }
                // GetSource converts the order text with Convert.ToInt32, so non-numeric input
                // throws here and ends on the error page.
                DatabaseProvider.GetInstance().InsertArticleCategory(GetSource());
                // Fetches the id of the new row right after the insert so it can go into the admin
                // log.
                string intID = DatabaseProvider.GetInstance().GetInsertID("Web_ArticleCategory");
                RecordAdminLog("Add", "ID={" + intID + "}");
                utils.ShowSuccess(new string[]{
                                                Resource.GoOnADD,
                                                PageFlow.Article_ArticleCategory_Manage_AddPage,
                                                Resource.ReturnList,
                                                PageFlow.Article_ArticleCategory_Operate_Return
                                               });
            }
            catch (Exception ex)
            {
                utils.ShowErrorPage(ex);
            }
        }

        /// <summary>
        /// 点击编辑按钮，修改文章分类信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing the current id excludes the category's own row, so saving without
                // changing its order number is allowed.
                string resultValue = IsExistOrderId(txtOrderID.Text, CheckedIDS.Value.Trim());
                if (!string.IsNullOrEmpty(resultValue))
                {
                    utils.JsAlert(resultValue);
                    return;
                }
                DatabaseProvider.GetInstance().UpdateArticleCategory(CheckedIDS.Value.Trim(), GetSource());
                RecordAdminLog("Edit", "ID={" + CheckedIDS.Value.Trim() + "}");

                // The {0} placeholder in the edit-page link is replaced with the current id, so
                // continuing reopens the same category.
                utils.ShowSuccess(new string[]{
                                                Resource.GoOnEdit,
                                                PageFlow.Article_ArticleCategory_Manage_EditPage.Replace("{0}", CheckedIDS.Value.Trim()),
                                                Resource.ReturnList,
                                                PageFlow.Article_ArticleCategory_Operate_Return
                                               });
            }
            catch (Exception ex)
            {
                utils.ShowErrorPage(ex);
            }
        }

        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            Response.Redirect(PageFlow.Article_ArticleCategory_Operate_Return);
        }

        /// <summary>
        /// 根据页面表单控件取得对象属性
        /// </summary>
        /// <returns></returns>
        private ArticleCategory GetSource()
        {
            ArticleCategory model = new ArticleCategory();
            model.Name = txtName.Text.Trim();
            model.EnglishName = txtEnglishName.Text.Trim();
            model.Description = txtDescription.Text.Trim();
            model.SearchKey = txtSearchKey.Text.Trim();
            // On a postback strRequestID still holds its empty initial value, so this branch runs
            // for both add and edit.
            if (strRequestID != "0")
            {
                // A missing or non-numeric parent id stores 0 as the parent.
                if (utils.IsInt32(hftxtHeadID.Value))
                {
                    model.HeadID = Convert.ToInt32(hftxtHeadID.Value);
                }
                else
                {
                    model.HeadID = 0;
                }
            }
            // Text such as "abc" or an empty box throws FormatException here, which the calling
            // handler catches.
            model.OrderID = Convert.ToInt32(txtOrderID.Text);
            return model;
        }

        protected void txtHeadId_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 文章分类排序判断
        /// </summary>
        /// <param name="OrderId"></param>
        private string IsExistOrderId(string OrderId, string bid)
        {
            bool flag = false;
            string strSql = "select ID,orderid from Web_ArticleCategory";//查询分类信息
            DataTable dtTemp = DbHelper.ExecuteDataTable(strSql);

            // A null table counts as no rows, so the check passes.
            if (dtTemp != null)
            {
                foreach (DataRow dr in dtTemp.Rows)
                {
                    if (string.IsNullOrEmpty(bid))
                    {
                        //新增
                        if (Convert.ToString(dr["OrderID"]) == OrderId)
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        //修改
                        if (Convert.ToString(dr["OrderID"]) == OrderId && Convert.ToString(dr["ID"]) != bid)
                        {
                            flag = true;
                        }
                    }
                }
            }

            string strReturn = string.Empty;
            if (flag)
            {
                strReturn += "  文章分类排序:" + OrderId + " 已存在！";
            }
            return strReturn;
        }
    }
}
