/*
 * Lists notices in a grid with search by title, author and date range, plus add, edit, delete and
 * move up or down. The sort order is kept in view state, so FormatSortStatus must run before any
 * BindData, which reads it. The search applies the same order to its own view. Delete and reorder
 * take the selected ids from the CheckedIDS hidden field, and reorder also restores the grid page
 * from PageIndex and checks the moved row again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Resources;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Config;

namespace BrineRio.Admin
{
    public partial class System_Notice_Manage : BrineRio.Web.UI.AdminPage
    {

        #region Page level event handler

        /// <summary>
        /// Page load event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            IsLogin();//check session


            if (!IsPostBack)
            {
                // This must run before BindData, whose ViewState reads would throw a
                // NullReferenceException without these keys; view state keeps them for later
                // postbacks.
                FormatSortStatus();
                BindData();
            }
        }
        #endregion

        #region Custom methods 绑定公告信息

        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetNoticeAll().DefaultView;
            GridViewShow.DataSource = dv;
            // Passes the stored sort to the grid instead of sorting the view itself, unlike
            // btnSearch_Click.
            GridViewShow.NewSortDirection = this.ViewState["Sort"].ToString();
            GridViewShow.NewSortExpression = this.ViewState["SortExpression"].ToString();
            GridViewShow.DataBind();
            
        }

        private void HiddenMoveButton(string commond)
        {
            if (commond == "hidden")
            {
                btnUp.Visible = false;
                btnDown.Visible = false;
            }
            else if (commond == "show")
            {
                btnUp.Visible = true;
                btnDown.Visible = true;
            }
        }

        private void SaveOrderChange(string direct)
        {
            // The selected id is kept so its row can be found and checked again after the rebind
            // below.
            this.ViewState["CheckedID"] = CheckedIDS.Value;

            DatabaseProvider.GetInstance().MoveData(CheckedIDS.Value, direct, "Web_Notice");
            // int.Parse throws if the PageIndex hidden field is empty or not a number.
            GridViewShow.PageIndex = int.Parse(PageIndex.Value);
            BindData();

            // Example: 4 pages stores "3", which is the last zero-based page index.
            MaxPageIndex.Value = (GridViewShow.PageCount - 1).ToString();

            if (this.ViewState["CheckedID"] != null)
            {
                for (int i = 0; i < GridViewShow.Rows.Count; i++)
                {
                    // The matching row is checked again and shaded so the moved notice stays
                    // visibly selected.
                    if (GridViewShow.Rows[i].Cells[1].Text == this.ViewState["CheckedID"].ToString())
                    {
                        HtmlInputCheckBox checkbox = (HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
                        checkbox.Checked = true;
                        GridViewShow.Rows[i].Style["background-color"] = "#F7F7F7";
                    }
                }
            }
        }

        //format sort  order
        private void FormatSortStatus()
        {
            // The default order is OrderID ascending; these keys stay in view state across
            // postbacks.
            this.ViewState["SortExpression"] = "OrderID";
            this.ViewState["Sort"] = "ASC";
        }

        //return the string if it is a valid date, otherwise an empty string
        private string IsDate(string str)
        {
            // Example: "abc" fails to parse and gives "". A parseable date is returned as the same
            // text, not reformatted.
            try
            {
                DateTime aa = DateTime.Parse(str);
                return str;
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region  Page level event handler
        protected void btnSearch_Click(object sender, System.EventArgs e)
        {
            string title = utils.CheckStr(txtTitle.Text);
            string author = utils.CheckStr(txtAuthor.Text);
            // Dates that do not parse become empty strings and are passed to the search in place
            // of the typed text.
            string startDate = IsDate(utils.CheckStr(txtStartDate.Text));
            string endDate = IsDate(utils.CheckStr(txtEndDate.Text));

            DataView dv = DatabaseProvider.GetInstance().GetNoticeSearch(title, author,startDate,endDate).DefaultView;
            // Example: with the default state this gives "OrderID ASC", which matches the order
            // BindData passes to the grid.
            dv.Sort = this.ViewState["SortExpression"].ToString() + " " + this.ViewState["Sort"].ToString();
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }


        /// <summary>
        /// Add the click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("System_Notice_Operate.aspx");
        }

        /// <summary>
        /// Modify button click event handler Edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("System_Notice_Operate.aspx?id=" + CheckedIDS.Value + ""); //Response.Redirect back to the edit page
        }

        /// <summary>
        /// Event handler to click the delete button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, System.EventArgs e)
        {
            string del_IDS = CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteNotice(del_IDS);
            RecordAdminLog("Del", "ID={" + del_IDS + "}");
            // The database delete and the log entry come first, then the grid is updated from the
            // same id string.
            GridViewShow.DeleteDataView(del_IDS);
            //重新绑定数据
            GridViewShow.ReBind();
        }

        /// <summary>
        ///  Move up / move down events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnUp_Click(object sender, System.EventArgs e)
        {
            SaveOrderChange("up");
        }

        protected void btnDown_Click(object sender, System.EventArgs e)
        {
            SaveOrderChange("down");
        }
        #endregion
    }
}
