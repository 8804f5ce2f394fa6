/*
 * Shows a logged-in admin a paged picture list of 18 per page, which can be filtered by name and
 * category, and lets them pick pictures from it. Page_Load checks the login and, on first load
 * only, fills the category list, binds the requested page and builds the page dropdown. BindData
 * queries the database again on each call, stores the page count in lbmaxpage and binds one page
 * through a PagedDataSource. The navigation handlers then keep lbpage, the Previous/Next buttons
 * and the dropdown in step with that page. Button1_Click finds or creates an image row for each
 * checked picture and passes the "id||url$$" pairs to the client-side InitPicture function.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Drawing.Imaging;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
namespace BrineRio.Admin
{
    public partial class Picture_Select_Dialog : System.Web.UI.Page
    {
        public string pageid = string.Empty;
        /// <summary>
        /// Pictures per page; BindDropDownList, CheckPageStatus and BindData all divide by it, so
        /// changing it changes every page count.
        /// </summary>
        public int pagesize = 18;
        public int maxpage = 1;
        public string clearjs = string.Empty;
        public string imagespath = string.Empty;
        System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
        private BaseConfig bcf = null;
        /// <summary>
        /// Holds the most recently loaded view; BindData reassigns it, so a dv.Count read after
        /// BindData counts BindData's result.
        /// </summary>
        private DataView dv;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            new BrineRio.Web.UI.AdminPage().IsLogin();
            // BindData later parses pageid with int.Parse, so it must hold a whole number.
            pageid = utils.BrineRioRequest("page", "1", "1");
            if (!IsPostBack)
            {
                dv = DatabaseProvider.GetInstance().GetPictureCategoryAll().DefaultView;
                utils.BindSelect(listCategory, dv, Resources.Resource.SelectAll, "");
                // BindData replaces this view, so the dropdown below is sized from BindData's
                // query.
                dv = DatabaseProvider.GetInstance().GetPictureAll().DefaultView;
                BindData(pageid);
                BindDropDownList(dv.Count);
            }
        }
        //确定索引下选中值
        private void BindDropDownListNow()
        {
            // Selects the item whose index is lbpage minus one, e.g. lbpage "3" selects index 2.
            for (int i = 0; i <= ddlPageSelect.Items.Count; i++)
            {
                if (i == (int.Parse(lbpage.Text) - 1))
                {
                    ddlPageSelect.SelectedIndex = i;
                }
            }
        }

        //绑定下拉框值
        private void BindDropDownList(int totalnum)
        {
            int s = 0;
            // Rounds the page count up: 37 pictures give 37/18 + 1 = 3 items ("1 / 3" to "3 / 3"),
            // 36 give exactly 2, and 0 give no items.
            if (totalnum % pagesize == 0)
            {
                s = totalnum / pagesize;
            }
            else
            {
                s = totalnum / pagesize + 1;
            }
            ddlPageSelect.Items.Clear();
            for (int i = 0; i < s; i++)
            {
                this.ddlPageSelect.Items.Add(new ListItem((i + 1).ToString() + " / " + s.ToString(), (i + 1).ToString()));
            }
        }

        //判断最大页数
        private void CheckPageStatus(int totalnum)
        {
            // Uses the same rounding as BindDropDownList; the handlers compare lbmaxpage as text
            // against page strings.
            if (totalnum % pagesize == 0)
            {
                maxpage = totalnum / pagesize;
            }
            else
            {
                maxpage = totalnum / pagesize + 1;
            }
            lbmaxpage.Text = maxpage.ToString();
        }

        //绑定列表数据
        private void BindData(string pageid)
        {
            // Searches when there is a name or a category value other than "0"; otherwise loads
            // all pictures.
            if (txtName.Text != "" || listCategory.SelectedValue != "0")
                dv = DatabaseProvider.GetInstance().GetPictureSearch(txtName.Text, listCategory.SelectedValue).DefaultView;
            else
                dv = DatabaseProvider.GetInstance().GetPictureAll().DefaultView;
            CheckPageStatus(dv.Count);
            System.Web.UI.WebControls.PagedDataSource pds = new System.Web.UI.WebControls.PagedDataSource();
            pds.DataSource = dv;
            pds.AllowPaging = true;
            pds.PageSize = pagesize;
            // PagedDataSource pages are zero-based, so page "2" shows rows 18 to 35.
            pds.CurrentPageIndex = int.Parse(pageid) - 1;
            this.GridViewShow.DataSource = pds;
            this.GridViewShow.DataBind();

        }

        /// <summary>
        /// Splits on every dot and keeps only the first two parts: "a/b.jpg" becomes "a/b_tmp.jpg",
        /// "a.b.jpg" becomes "a_tmp.b", and a name with no dot comes back unchanged.
        /// </summary>
        public static string GetTmpImg(string img)
        {
            string[] s = (img).Split('.');
            if (s.Length > 1)
                return s[0] + "_tmp." + s[1];
            else
                return s[0];
        }

        /// <summary>
        /// Follows the same splitting as GetTmpImg but adds "_mark".
        /// </summary>
        public static string GetMarkImg(string img)
        {
            string[] s = (img).Split('.');
            if (s.Length > 1)
                return s[0] + "_mark." + s[1];
            else
                return s[0];
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string name = utils.CheckStr(txtName.Text);
            string cateID = listCategory.SelectedValue.ToString();
            // Rebinds the page held in pageid, as read in Page_Load.
            lbtnLast.Enabled = false;
            lbtnNext.Enabled = true;
            dv = DatabaseProvider.GetInstance().GetPictureSearch(name, cateID).DefaultView;
            BindData(pageid);
            lbpage.Text = pageid;
            // dv now holds BindData's view, so Next is disabled when every result fits on one
            // page.
            if (dv.Count <= pagesize)
            {
                lbtnNext.Enabled = false;
            }
            BindDropDownList(dv.Count);
        }

        protected void lbtnIndex_Click(object sender, EventArgs e)
        {
            BindData("1");
            lbtnLast.Enabled = false;
            lbtnNext.Enabled = true;
            lbpage.Text = "1";
            // BindData has just refreshed lbmaxpage, so this check sees the current page count.
            if (lbmaxpage.Text.Equals("1"))
            {
                lbtnNext.Enabled = false;
            }
            BindDropDownListNow();
        }

        protected void lbtnLast_Click(object sender, EventArgs e)
        {
            // The previous page is worked out from lbpage's text.
            pageid = (int.Parse(lbpage.Text) - 1).ToString();
            BindData(pageid);
            lbpage.Text = pageid;
            if (pageid.Equals("1"))
            {
                lbtnLast.Enabled = false;
            }
            lbtnNext.Enabled = true;
            BindDropDownListNow();
        }

        protected void lbtnNext_Click(object sender, EventArgs e)
        {
            pageid = (int.Parse(lbpage.Text) + 1).ToString();
            BindData(pageid);
            lbpage.Text = pageid;
            // Compares the page numbers as strings, e.g. "3" == "3".
            if (pageid == lbmaxpage.Text)
            {
                lbtnNext.Enabled = false;
            }
            lbtnLast.Enabled = true;
            BindDropDownListNow();
        }

        protected void lbtnEnd_Click(object sender, EventArgs e)
        {
            // Goes to the last page as counted by the previous bind; BindData then counts again.
            BindData(lbmaxpage.Text);
            lbtnLast.Enabled = true;
            lbtnNext.Enabled = false;
            if (lbmaxpage.Text.Equals("1"))
            {
                lbtnLast.Enabled = false;
            }
            lbpage.Text = lbmaxpage.Text.ToString();
            BindDropDownListNow();
        }

        protected void ddlPageSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values are one-based page numbers.
            BindData(ddlPageSelect.SelectedValue);
            string page = ddlPageSelect.SelectedValue;
            lbpage.Text = ddlPageSelect.SelectedValue;
            if (page == "1")
            {
                lbtnLast.Enabled = false;
            }
            else
                lbtnLast.Enabled = true;
            if (page == lbmaxpage.Text)
                lbtnNext.Enabled = false;
            else
                lbtnNext.Enabled = true;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string values = string.Empty;
            foreach (DataListItem item in this.GridViewShow.Items)
            {
                // Each DataList row is expected to hold a checkbox "cbxImg" whose Value is the
                // image URL.
                HtmlInputCheckBox cbx = (HtmlInputCheckBox)item.FindControl("cbxImg");
                if (cbx.Checked)
                {
                    string imgUrl = cbx.Value.ToLower();
                    // Finds an existing row by Src without regard to case; single quotes are
                    // doubled to keep the SQL literal intact.
                    string id = DbHelper.ExecuteString("SELECT ID FROM Web_ProductImg WHERE LOWER(Src)='" + imgUrl.Replace("'", "''") + "'");
                    if (id.Length == 0)
                    {
                        // If no row exists, inserts one with ProductId 0 and reads the new
                        // identity from the same batch.
                        DataTable dt = DbHelper.ExecuteDataTable("INSERT INTO Web_ProductImg (Src,ProductId) VALUES ('" + cbx.Value.Replace("'", "''") + "',0);SELECT @@IDENTITY AS ID");
                        if (dt.Rows.Count > 0)
                            id = dt.Rows[0][0].ToString();
                    }
                    // Adds "id||url$$" for each selection; if the insert returns no row, the id
                    // part stays empty.
                    values = values + id + "||" + cbx.Value + "$$";
                }
            }
            // The InitPicture call is registered only when at least one picture was checked; the
            // list is JavaScript-encoded for the quoted argument.
            if (values.Length > 0)
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "imgScript", "InitPicture('" + HttpUtility.JavaScriptStringEncode(values) + "')", true);
        }
    }
}
