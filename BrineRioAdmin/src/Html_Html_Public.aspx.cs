/*
 * Launches static HTML generation from the admin site. On load it checks the site's view mode in a
 * config file. On the first request it fills an index-page list from an XML config and four
 * category list boxes from the database. Each publish button builds a query string and redirects
 * to Html_Html_OneKeyPublic.aspx, which does the generating; the query string names an action and
 * may add a comma-separated ID list, a count, an ID range or a date range. Four tab buttons switch
 * which of the index, product, article and other panels is shown.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;
using System.Data;

namespace BrineRio.Admin
{
    public partial class Html_Html_Public : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Reads ViewMode under BaseConfigInfo from BrineRio.Config one directory up. Any value
        /// other than html, in any letter case, raises a JavaScript alert, but loading goes on and
        /// the lists are still bound.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string path= Server.MapPath("../BrineRio.Config");
            XmlDocument xLoader = new XmlDocument();
            xLoader.Load(path);
            string value = xLoader.SelectSingleNode("BaseConfigInfo/ViewMode").InnerText;
            if (value.ToLower() != "html")
            {
                BrineRio.Common.utils.JsAlert("站点模式必须为静态HTML模式才能发布");
            }
            // Binding only on the first request keeps postbacks from rebuilding the lists, which
            // would clear the selections before the click handlers read them.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// The index list is filled first. Then product categories and article categories are each
        /// fetched once and bound to two list boxes apiece: one for list pages by category and one
        /// for the category pages themselves.
        /// </summary>
        private void BindData()
        {
            PubIndexList();
            DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetCategoryAll();
            // ChangeDDLShowType pairs list items with table rows by index, so the reordered table
            // must be the one passed to it.
            dt = BrineRio.Common.utils.OrderData(dt, false, false);
            ChangeDDLShowType(lbProductCategory, dt);
            ChangeDDLShowType(lbCategory, dt);

            dt = BrineRio.Data.DatabaseProvider.GetInstance().GetRecordByTabName("ArticleCategory");
            dt = BrineRio.Common.utils.OrderData(dt, false, false);
            ChangeDDLShowType(lbArticleCategoryList, dt);
            ChangeDDLShowType(lbArticleCategory, dt);
        }
        /// <summary>
        /// Redirects with no query string, unlike the section buttons below, which all add
        /// module=true and an action.
        /// </summary>
        protected void OnekeyPublic_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx");
        }

        #region Index
        /// <summary>
        /// Collects the values of every selected index entry into one comma-separated string and
        /// hands it to the one-key page with action=index.
        /// </summary>
        protected void btnPublicIndex_Click(object sender, EventArgs e)
        {
            String NameList = "";
            for (int i = 0; i < lbPubList.Items.Count; i++)
            {
                if (lbPubList.Items[i].Selected)
                {
                    // The first selected value starts the string and later ones follow a comma, so
                    // selecting 3 and 7 gives "3,7". With nothing selected, the parameter is sent
                    // empty.
                    NameList = (NameList == "") ? lbPubList.Items[i].Value : NameList + "," + lbPubList.Items[i].Value;
                }
            }
            // The values are the UrlName attributes loaded by PubIndexList, although the parameter
            // is named CategoryID.
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=index&CategoryID=" + NameList);
        }
        #endregion

        #region Product
        protected void btnProductAll_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=ProductAll");
        }

        protected void btnTopCount_Click(object sender, EventArgs e)
        {
            // The count is appended exactly as typed, with no parsing on this page.
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=topproduct&topcount=" + txtTopCount.Text); ;
        }
        protected void btnIDProduct_Click(object sender, EventArgs e)
        {
            // Both range ends are passed as the raw text box contents for the target page to
            // interpret.
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=idproduct&startid=" + txtStartID.Text + "&endid=" + txtEndID.Text); ;

        }
        protected void btnProductDatePublic_Click(object sender, EventArgs e)
        {
            // The two dates go into the query string as typed, so their format is whatever the
            // user entered.
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=dateproduct&startdate=" + txtStartDate.Text+ "&enddate=" + txtEndDate.Text); ;
        }
        /// <summary>
        /// Uses the same comma-joining of selected values as the index button, here with product
        /// category IDs from lbProductCategory.
        /// </summary>
        protected void btnListProdcut_Click(object sender, EventArgs e)
        {
            String NameList = "";
            for (int i = 0; i < lbProductCategory.Items.Count; i++)
            {
                if (lbProductCategory.Items[i].Selected)
                {
                    NameList = (NameList == "") ? lbProductCategory.Items[i].Value : NameList + "," + lbProductCategory.Items[i].Value;
                }
            }
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=listproduct&categoryid=" + NameList);

        }
        #endregion

        #region ProductCategory
        protected void btnCategoryAll_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=categoryall");
        }
        /// <summary>
        /// Joins the selected product category IDs and requests their category pages rather than
        /// their product lists.
        /// </summary>
        protected void btnListCategory_Click(object sender, EventArgs e)
        {
            String NameList = "";
            for (int i = 0; i < lbCategory.Items.Count; i++)
            {
                if (lbCategory.Items[i].Selected)
                {
                    NameList = (NameList == "") ? lbCategory.Items[i].Value : NameList + "," + lbCategory.Items[i].Value;
                }
            }
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=listcategory&categoryid=" + NameList);
        }
        #endregion

        #region ArticleList
        protected void btnArticleAll_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=ArticleAll");
        }
        /// <summary>
        /// Mirrors the product top-count button with the article text box and action=toparticle.
        /// </summary>
        protected void btnArticleTopCount_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=toparticle&topcount=" + txtArticleTopCount.Text); ;
        }
        protected void btnIDArticle_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=idarticle&startid=" + txtArticleStartID.Text + "&endid=" + txtArticleEndID.Text); ;

        }
        protected void btnArticleDatePublic_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=datearticle&startdate=" + txtArticleStartDate.Text + "&enddate=" + txtArticleEndDate.Text); ;
        }
        /// <summary>
        /// Joins the selected article category IDs from lbArticleCategoryList into the listarticle
        /// request.
        /// </summary>
        protected void btnListArticle_Click(object sender, EventArgs e)
        {
            String NameList = "";
            for (int i = 0; i < lbArticleCategoryList.Items.Count; i++)
            {
                if (lbArticleCategoryList.Items[i].Selected)
                {
                    NameList = (NameList == "") ? lbArticleCategoryList.Items[i].Value : NameList + "," + lbArticleCategoryList.Items[i].Value;
                }
            }
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=listarticle&categoryid=" + NameList);

        }
        #endregion

        #region ArticleCategory
        protected void btnAllArticleCategory_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=ArticleCategoryAll");
        }
        /// <summary>
        /// Requests category pages for the selected article categories, joined the same way as
        /// above.
        /// </summary>
        protected void btnListArticleCategory_Click(object sender, EventArgs e)
        {
            String NameList = "";
            for (int i = 0; i < lbArticleCategory.Items.Count; i++)
            {
                if (lbArticleCategory.Items[i].Selected)
                {
                    NameList = (NameList == "") ? lbArticleCategory.Items[i].Value : NameList + "," + lbArticleCategory.Items[i].Value;
                }
            }
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=listarticlecategory&categoryid=" + NameList);
        }
        #endregion

        #region Other
        /// <summary>
        /// Each button in this region asks the one-key page to generate all pages of one content
        /// type, with no other parameters.
        /// </summary>
        protected void btnBrand_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=BrandAll");
        }
        protected void btnHelpCategory_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=HelpCategoryAll");
        }
        protected void btnHelp_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=HelpAll");
        }
        protected void btnAct_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=ActAll");
        }
        protected void btnGroupBuy_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=GroupBuyAll");
        }
        protected void btnSnatch_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=SnatchAll");
        }
        protected void btnNotice_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=NoticeAll");
        }
        protected void btnInfo_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=InfoAll");
        }
        protected void btnGuide_Click(object sender, EventArgs e)
        {
            Response.Redirect("Html_Html_OneKeyPublic.aspx?module=true&action=GuideAll");
        }
        #endregion

        #region index Product Article  Other
        /// <summary>
        /// These four handlers work as tabs: each makes exactly one of the four panels visible and
        /// hides the other three.
        /// </summary>
        protected void btnIndex_Click(object sender, EventArgs e)
        {
            index.Visible = true;
            product.Visible = false;
            article.Visible = false;
            other.Visible = false;
        }

        protected void btnProduct_Click(object sender, EventArgs e)
        {
            index.Visible = false;
            product.Visible = true;
            article.Visible = false;
            other.Visible = false;
        }

        protected void btnArticle_Click(object sender, EventArgs e)
        {
            index.Visible = false;
            product.Visible = false;
            article.Visible = true;
            other.Visible = false;
        }

        protected void btnOther_Click(object sender, EventArgs e)
        {
            index.Visible = false;
            product.Visible = false;
            article.Visible = false;
            other.Visible = true;
        }
        #endregion

        #region 首页发布选项设置
        /// <summary>
        /// Loads PublicIndex.config from the Config folder one level up and adds one list item per
        /// child of the PublicIndex root.
        /// </summary>
        private void PubIndexList()
        {
            string configpath = Server.MapPath("../Config/PublicIndex.config");
            XmlDocument xdoc = new XmlDocument();
            string element = "PublicIndex";
            xdoc.Load(configpath);
            XmlNode rootNode = xdoc.SelectSingleNode(element);
            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {
                ListItem li = new ListItem();
                // Each child must carry both UrlName and TextName attributes. The value becomes
                // part of the query string built by btnPublicIndex_Click, and the text is what the
                // user sees.
                li.Value = rootNode.ChildNodes[i].Attributes["UrlName"].Value;
                li.Text = rootNode.ChildNodes[i].Attributes["TextName"].Value;
                lbPubList.Items.Add(li);
            }
        }
        #endregion

        #region 改变下拉框显示方式
        /// <summary>
        /// Binds the table's name and id columns to the list box, then prefixes each item's text
        /// according to the row's level column so the hierarchy shows as indentation.
        /// </summary>
        private void ChangeDDLShowType(ListBox lb, DataTable dt)
        {
            lb.DataSource = dt;
            lb.DataTextField = "name";
            lb.DataValueField = "id";
            lb.DataBind();
            // DataBind creates one item per row in row order, so item i and row i describe the
            // same category.
            for (int i = 0; i < lb.Items.Count; i++)
            {
                // For a level of 3, the inner loop runs twice and prepends two dotted marks. The
                // branch mark is then prepended in front of them, giving "┝┉┉Name".
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                {
                    for (int j = 1; j < int.Parse(dt.Rows[i]["level"].ToString()); j++)
                    {
                        lb.Items[i].Text = "┉" + lb.Items[i].Text;
                    }

                }
                // Level 1 gets only the branch mark. Level 0 or below keeps its plain name.
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 0)
                {
                    lb.Items[i].Text = "┝" + lb.Items[i].Text;
                }
            }
        }
        #endregion
    }
}
