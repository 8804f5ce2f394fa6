/*
 * Admin list page for articles. On the first load it fills the category and article-property
 * filters and binds Web_Article to GridViewShow through the inherited BindPageData. Searching
 * builds a SQL condition string from the filter controls and rebinds against Web_ArticleView. The
 * toolbar buttons act on the ID held in the CheckedIDS hidden field: edit and reply redirect
 * elsewhere, delete removes the article and rebinds from the first page, and up/down reorder rows
 * and save the new order. The property table is kept in ViewState so that FormatState can turn
 * stored codes into names on later postbacks.
 */
using System;
using System.Data;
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
    /// <summary>
    /// Code-behind for the manage page; ASP.NET wires the protected control fields by ID, and
    /// IRequiresSessionState gives the handler read/write session access.
    /// </summary>
    public class Article_Article_Manage : AdminPage, System.Web.SessionState.IRequiresSessionState
    {
        protected ManageHeader PageHead;
        protected Label lblRoleName;
        protected TextBox txtTitle;
        protected Label Label1;
        protected TextBox txtAuther;
        protected Label Label4;
        protected DropDownList ddlCategoryName;
        protected Label Label6;
        protected DropDownList ddlType;
        protected Label lblIsDel;
        protected DropDownList ddlIsShow;
        protected Label Label2;
        protected DropDownList ddlIsTop;
        protected Label Label3;
        protected DropDownList ddlIsReply;
        protected Label Label5;
        protected DropDownList ddlArticleProperty;
        protected Label Label7;
        protected TextBox txtStartDate;
        protected TextBox txtEndDate;
        protected Button btnSearch;
        protected Label lblSelectAll;
        protected LinkButton btnAdd;
        protected LinkButton AddLink;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected LinkButton btnUp;
        protected LinkButton btnDown;
        protected LinkButton btnReply;
        protected BrineRio.Control.NewBrineRioGridView GridViewShow;
        /// <summary>
        /// Holds the selected row ID; btnEdit_Click converts it with Convert.ToInt64, so it must be
        /// one number there, while delete and reply pass the raw string on.
        /// </summary>
        protected HiddenField CheckedIDS;
        /// <summary>
        /// Current grid page as text; SaveOrderChange parses it with Int32.Parse, so a non-numeric
        /// value throws.
        /// </summary>
        protected HiddenField PageIndex;
        /// <summary>
        /// Written by SaveOrderChange as the last zero-based page index, so a grid with 3 pages
        /// gives "2".
        /// </summary>
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected BrineRio.Control.ClientScriptBox ClientScriptBox;
        protected UserControl PageBottom;
        protected HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Runs only on the first request, because on postbacks the dropdown items and the
            // ViewState table come back from view state, and refilling them would clear the user's
            // selections.
            if (!IsPostBack)
            {
                InitCategory();
                // The property table is stored in ViewState before BindData runs, so FormatState
                // can resolve codes during this first binding as well.
                InitArticleProperty();
                BindData();
            }
        }

        private void BindData()
        {
            // Unfiltered first listing: every column of Web_Article, newest ID first, with no
            // condition.
            string strCondition = string.Empty;

            string strSearchColumn = "*";
            string strSortExp = "ORDER BY ID DESC";
            strCondition = "";
            BindPageData(strSearchColumn, GridViewShow, strCondition, strSortExp, "Web_Article");
        }

        private void InitCategory()
        {
            // This query runs outside the try, so a failure here propagates; failures inside the
            // try are swallowed and can leave the list partly filled.
            DataTable dtTemp = DatabaseProvider.GetInstance().GetArticleCategoryAll(-1);
            ListItem li = new ListItem();
            try
            {
                ddlCategoryName.Items.Clear();
                // The value "-1" is the no-filter marker that btnSearch_Click skips; this item is
                // selected by default.
                li.Value = "-1";
                li.Text = "全部";
                li.Selected = true;
                ddlCategoryName.Items.Add(li);
                // The rows are reshaped by utils helpers before the loop reads the ID and Name
                // columns from the result.
                dtTemp = utils.OrderData(dtTemp, true, true);
                dtTemp = utils.ResetDataName(dtTemp);
                foreach (DataRow dr in dtTemp.Rows)
                {
                    li = new ListItem();
                    li.Value = dr["ID"].ToString();
                    li.Text = dr["Name"].ToString().Trim();
                    ddlCategoryName.Items.Add(li);
                }
            }
            catch { }
        }

        private void InitArticleProperty()
        {
            DataTable dtTemp = DatabaseProvider.GetInstance().GetMenuSearch("ArticleProperty");
            ListItem li = new ListItem();
            // Stored before the try, so FormatState keeps the table even if filling the dropdown
            // fails.
            ViewState["ArticleProperty"] = dtTemp;
            try
            {
                ddlArticleProperty.Items.Clear();
                li.Value = "-1";
                li.Text = "全部";
                li.Selected = true;
                ddlArticleProperty.Items.Add(li);
                foreach (DataRow dr in dtTemp.Rows)
                {
                    li = new ListItem();
                    // Items carry the property Code rather than an ID, so the search filter and
                    // FormatState both match on codes.
                    li.Value = dr["Code"].ToString();
                    li.Text = dr["Name"].ToString().Trim();
                    ddlArticleProperty.Items.Add(li);
                }
            }
            catch { }
        }

        /// <summary>
        /// Turns a comma-separated code list into names joined by "|"; with rows A→News and C→Top,
        /// "A,C" gives "News|Top". Only the key "ArticlePropertyCode" is handled; any other key, a
        /// blank flag, or a missing or empty ViewState table gives "". A null strFlag throws at
        /// Trim.
        /// </summary>
        public string FormatState(string strKey, string strFlag)
        {
            string strReturn = "";
            DataTable myDataTable = null;

            switch (strKey)
            {
                case "ArticlePropertyCode":
                    if (strFlag.Trim() != "")
                    {
                        myDataTable = (ViewState["ArticleProperty"] != null) ? (DataTable)ViewState["ArticleProperty"] : null;

                        if (myDataTable != null && myDataTable.Rows.Count > 0)
                        {
                            // Names follow the order of codes in strFlag, codes with no matching
                            // row are skipped, and a repeated code repeats its name.
                            string[] chkAry = strFlag.Split(',');

                            for (int i = 0; i < chkAry.Length; i++)
                            {
                                string strValue = chkAry[i];

                                foreach (DataRow dr in myDataTable.Rows)
                                {
                                    // Both sides are trimmed, so "A, C" matches the same rows as
                                    // "A,C"; break keeps only the first matching row for each
                                    // code.
                                    if (strValue.Trim() == dr["Code"].ToString().Trim())
                                    {
                                        if (strReturn.Length > 0) strReturn += "|";
                                        strReturn += dr["Name"].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        strReturn = "";
                    }
                    break;
                default:
                    strReturn = "";
                    break;
            }

            return strReturn;
        }

        protected void btnSearch_Click(object sender, System.EventArgs e)
        {
            string strTitle = utils.CheckStr(txtTitle.Text);
            string strAuther = utils.CheckStr(txtAuther.Text);
            string strCategoryName = ddlCategoryName.SelectedValue;
            string strType = utils.CheckStr(ddlType.SelectedValue);
            string strIsShow = ddlIsShow.SelectedValue;
            string strIsTop = ddlIsTop.SelectedValue;
            string strIsReply = ddlIsReply.SelectedValue;
            string strArticleProperty = ddlArticleProperty.SelectedValue;
            string dtStartTime = txtStartDate.Text;
            string dtEndTime = txtEndDate.Text;
            DateTime startDate;
            DateTime endDate;
            string strCondition = string.Empty;
            // Starting from "1=1" lets every filter below append its clause with AND, whether or
            // not any clause came before it.
            strCondition = "1=1";
            if (strTitle != "") strCondition += " AND Title LIKE '%" + strTitle + "%'";
            // Matches articles filed directly under the category, or whose CategoryFamily contains
            // ",ID", so that subcategory articles are included; for ID 5 the search text is ",5".
            if (strCategoryName != "" && strCategoryName != "-1" && utils.IsInt32(strCategoryName)) strCondition += " AND (CategoryID = '" + strCategoryName + "' OR CHARINDEX(',"+strCategoryName+"', CategoryFamily) > 0 )";
            // Wrapping both the code and the column in commas makes code 3 match ",1,3,7," but not
            // ",13,"; single quotes in the code are doubled.
            if (strArticleProperty != "-1") strCondition += "AND CHARINDEX('," + strArticleProperty.Replace("'", "''") + ",', ',' + ArticlePropertyCode + ',') > 0";
            if (strType != "" && strType != "-1" && utils.IsInt32(strType)) strCondition += " AND Type = " + strType + " ";

            if (strAuther != "") strCondition += " AND Auther LIKE '%" + strAuther + "%' ";
            // For these flags, -1 means any value, and the value is only spliced into the
            // condition after IsInt32 accepts it.
            if (strIsShow != "-1" && utils.IsInt32(strIsShow)) strCondition += " AND IsShow = " + strIsShow + " ";
            if (strIsTop != "-1" && utils.IsInt32(strIsTop)) strCondition += " AND IsTop = " + strIsTop + " ";
            if (strIsReply != "-1" && utils.IsInt32(strIsReply)) strCondition += " AND IsComments = " + strIsReply + " ";
            // DATEDIFF in days from the article date to the start date is <= 0 when the article
            // falls on or after that day; the time of day is dropped by the yyyy-MM-dd format, and
            // unparsable text adds no filter.
            if (dtStartTime != "" && DateTime.TryParse(dtStartTime, out startDate)) strCondition += "AND DATEDIFF(d,date,'" + startDate.ToString("yyyy-MM-dd") + "') <= 0";
            // The end bound is inclusive of the whole end day, by the same day-level comparison in
            // the other direction.
            if (dtEndTime != "" && DateTime.TryParse(dtEndTime, out endDate)) strCondition += "AND DATEDIFF(d,date,'" + endDate.ToString("yyyy-MM-dd") + "') >= 0";
            string strSearchColumn = string.Empty;
            // Explicit column list from the view, the same list btnDel_Click uses when it rebinds.
            strSearchColumn = "ID ,ShortContent,Content,Auther,Source,Hits,CategoryID,CategoryFamily,SrcList,IsShow,IsTop,IsComments,SearchKey,Date,Keywords "
                                   + ",Description,Title,Type,ArticleReview,ArticlePropertyCode,OrderID,catename,Url,IsImageArticle,UserGroupAttachementID,ReviewCount,CategoryName ";
            // OrderID comes first so the listing follows the order that the up/down buttons
            // change; ID breaks ties, newest first.
            string strSortExp = "ORDER BY OrderID DESC, ID DESC";
            strCondition = strCondition;
            BindPageData(strSearchColumn, GridViewShow, strCondition, strSortExp, "Web_ArticleView");
        }

        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("Article_Article_Operate.aspx");
        }

        protected void AddLink_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("Article_Article_OperateLink.aspx");
        }

        /// <summary>
        /// Chooses the editor by the stored Type: "0" opens the standard editor, and any other
        /// value opens the link editor.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty or non-numeric CheckedIDS makes Convert.ToInt64 throw, and the empty
                // catch then leaves the page unchanged.
                DataTable dt = DatabaseProvider.GetInstance().GetArticleAll(Convert.ToInt64(CheckedIDS.Value), null, "", "");
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["Type"].ToString() == "0")
                    {
                        // Response.Redirect ends the request by aborting the thread; that
                        // exception is raised again after the empty catch, so the redirect still
                        // completes.
                        Response.Redirect("Article_Article_Operate.aspx?id=" + CheckedIDS.Value);
                    }
                    else
                    {
                        Response.Redirect("Article_Article_OperateLink.aspx?id=" + CheckedIDS.Value);
                    }

                }
                else
                {
                    utils.JsAlert("该文章已被删除！");
                }
                // Reached only when the article was not found, since both redirect branches end
                // the request.
                this.DataBind();
            }
            catch { }
        }

        protected void btnDel_Click(object sender, System.EventArgs e)
        {
            string id = CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteArticle(id);
            // Logged after the delete, with the raw ID text inside braces.
            RecordAdminLog("Del", "ID={" + id + "}");
            string strCondition = string.Empty;

            string strSearchColumn = "ID ,ShortContent,Content,Auther,Source,Hits,CategoryID,CategoryFamily,SrcList,IsShow,IsTop,IsComments,SearchKey,Date,Keywords "
                                   + ",Description,Title,Type,ArticleReview,ArticlePropertyCode,OrderID,catename,Url,IsImageArticle,UserGroupAttachementID,ReviewCount,CategoryName ";
            // The rebind drops any active search filters and sorts by OrderID alone.
            string strSortExp = "ORDER BY OrderID DESC";
            strCondition = "";
            // Resets to the first page, because after removing a row the current page may no
            // longer exist.
            GridViewShow.SetViewStatePageIndex(0);
            BindPageData(strSearchColumn, GridViewShow, strCondition, strSortExp, "Web_ArticleView");
        }

        protected void btnReply_Click(object sender, EventArgs e)
        {
            try
            {
                string strID = CheckedIDS.Value;
                // Opens the review list filtered to the selected article through the ArticleID
                // query value.
                Response.Redirect("Article_ArticleReview_Manage.aspx?ArticleID=" + strID);
            }
            catch { }
        }

        //移动上下级菜单
        protected void btnUp_Click(object sender, System.EventArgs e)
        {
            // Up and down share SaveOrderChange and differ only in the direction string.
            SaveOrderChange("up");
        }

        protected void btnDown_Click(object sender, System.EventArgs e)
        {
            SaveOrderChange("down");
        }
        /// <summary>
        /// 移动顺序
        /// </summary>
        /// <param name="direct"></param>
        private void SaveOrderChange(string direct)
        {
            string strOrder = "";
            // Saves the selected ID before the rebind rebuilds the rows, so its checkbox can be
            // ticked again afterwards.
            this.ViewState["CheckedID"] = CheckedIDS.Value;
            try
            {
                // Restores the user's page first, so the move applies to the rows they can see;
                // MoveDate fills strOrder with the new order.
                GridViewShow.SetViewStatePageIndex(Int32.Parse(PageIndex.Value));
                GridViewShow.MoveDate(CheckedIDS.Value, direct, ref strOrder);
                GridViewShow.ReBind();
            }
            catch { }
            // Runs even if the try failed, in which case strOrder is still "" when it is handed to
            // MoveDataByStr.
            DatabaseProvider.GetInstance().MoveDataByStr(strOrder, "Web_Article");
            // This parse sits outside the try, so a bad PageIndex value throws here.
            this.GridViewShow.PageIndex = Int32.Parse(PageIndex.Value);
            MaxPageIndex.Value = (GridViewShow.PageCount - 1).ToString();
            if (this.ViewState["CheckedID"] != null)
            {
                // Ticks again the row whose checkbox value equals the saved ID, so repeated
                // up/down clicks keep moving the same row; each row is cast to an
                // HtmlInputCheckBox named CheckBoxID.
                for (int i = 0; i < GridViewShow.Rows.Count; i++)
                {
                    HtmlInputCheckBox cbx = (HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
                    if (cbx.Value == this.ViewState["CheckedID"].ToString())
                    {
                        cbx.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// 根据页面表单控件取得对象属性
        /// </summary>
        /// <returns></returns>
        private Article GetSource()
        {
            // Builds an Article from the filter controls; each dropdown value goes through
            // Convert.ToInt32, so the "-1" marker becomes -1 and a blank value throws.
            BrineRio.Entity.Article model = new Article();
            model.Title = txtTitle.Text.Trim();
            model.CategoryID = Convert.ToInt32(ddlCategoryName.SelectedValue);
            model.ArticlePropertyCode = ddlArticleProperty.SelectedValue.Trim();
            model.Type = Convert.ToInt32(ddlType.SelectedValue);
            model.Auther = txtAuther.Text.Trim();
            model.IsShow = Convert.ToInt32(ddlIsShow.SelectedValue);
            model.IsTop = Convert.ToInt32(ddlIsTop.SelectedValue);
            model.IsComments = Convert.ToInt32(ddlIsReply.SelectedValue);
            return model;
        }
        /// <summary>
        /// Hides the inherited Profile to return Context.Profile cast to DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        /// <summary>
        /// Hides the inherited member and returns the HttpApplication from the current context.
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
    }
}
