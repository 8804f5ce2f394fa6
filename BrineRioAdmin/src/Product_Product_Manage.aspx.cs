/*
 * Back-office product list page. On the first request it fills a paged grid from Web_Product,
 * sorted by OrderID descending, and fills the search and bulk-property drop-down lists. Later
 * postbacks rebuild the grid with a WHERE fragment made from the search controls, delete the
 * selected products together with their image files, move one product up or down, or set one
 * yes/no flag on several products at once. The selection arrives in the CheckedIDS hidden field,
 * and PageIndex/MaxPageIndex carry the grid's paging position across postbacks. The database type
 * read from the config file decides which SQL functions the category and date filters use.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Admin
{
	public class Product_Product_Manage : BrineRio.Web.UI.AdminPage
	{
        /// <summary>
        /// Each protected control field is wired to the server control in the markup with the same
        /// ID, so renaming a control there means renaming the field here.
        /// </summary>
        protected HtmlHead Head1;
        protected ScriptManager ScriptManager1;
        protected ManageHeader ManageHeader1;
        protected Label lblName;
        protected TextBox txtName;
        protected Label lblNumber;
        protected TextBox txtNumber;
        protected Label lblCategoryId;
        protected DropDownList ddlCategoryId;
        protected Label Label1;
        protected DropDownList ddlTags;
        protected Label lblPrice;
        protected TextBox txtPriceStart;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox txtPriceEnd;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected Label lblStatus;
        protected DropDownList ddlStatus;
        protected Label lblVirtual;
        protected DropDownList ddlVirtual;
        protected Label lblIsPresent;
        protected DropDownList ddlIsPresent;
        protected Label lblIsRecommend;
        protected DropDownList ddlIsRecommend;
        protected Label lblIsNew;
        protected DropDownList ddlIsNew;
        protected Label lblIsSpecialOffer;
        protected DropDownList ddlIsSpecialOffer;
        protected Label lblIsHot;
        protected DropDownList ddlIsHot;
        protected Label lblBrandId;
        protected DropDownList ddlBrandId;
        protected Label lblAddTime;
        protected TextBox txtStartDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator3;
        protected TextBox txtEndDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator4;
        protected Button Button1;
        protected LinkButton btnAdd;
        protected LinkButton btnCopy;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected LinkButton btnUp;
        protected LinkButton btnDown;
        protected LinkButton btnAddVirutalCard;
        protected LinkButton btnRelatedProduct;
        protected LinkButton btnRelatedArticle;
        protected DropDownList ddlPorperytyType;
        protected Button btnExecute;
        protected BrineRio.Control.NewBrineRioGridView GridViewShow;
        protected HiddenField MaxPageIndex;
        protected HiddenField PageIndex;
        protected HiddenField CheckedIDS;
        protected UserControl Alert;
        protected HiddenField SearchRecord;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

	    #region 页首申明,页面加载
        /// <summary>
        /// IsLogin runs on every request before anything else. The lists are built only on the
        /// first request because BindDDL inserts items rather than replacing them, so repeating it
        /// on a postback would duplicate entries and reset the posted selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            if (!IsPostBack)
            {
                BindData();
            }
        }
        #endregion
		/// <summary>
		/// Inserts "_tmp" before the extension: "a.jpg" gives "a_tmp.jpg". The name is split on
		/// every dot and only the first two pieces are kept, so "a.b.jpg" gives "a_tmp.b". A name
		/// with no dot comes back unchanged.
		/// </summary>
		public static string GetTmpImg(string img)
		{
			string[] str =img.Split('.');
			if (str.Length > 1)
				return str[0] + "_tmp." + str[1];
			else
				return str[0];
		}
		
        /// <summary>
        /// First-request fill: binds the first page of products, then the category tree, the
        /// tri-state filters, brands, tags and the bulk property list. In each filter list an empty
        /// value means no filter, and "1"/"0" are the column values that btnSearch_Click compares
        /// against.
        /// </summary>
        private void BindData()
        {   
            string queryCondition = string.Empty;
            string ordering = string.Empty;

            // The same column list and ordering are repeated in btnDel_Click and btnSearch_Click,
            // so a change here has to be made in all three places to keep the grid consistent.
            string showFieldList = "ID,Name,Storage,MemberPrice,CategoryId,CategoryName,ReviewCount,BuyCount,CollectCount,HitCount,IsOnSale";
            showFieldList += ",IsVirtual,IsRecommond,IsSpecialOffer,IsNew,IsHot,OrderID,Number,SrcDetail";
            ordering = "ORDER BY OrderID DESC";

            queryCondition = "";
            
            // With isalert=1 in the query string, only products flagged for alerting whose Storage
            // has fallen to or below AlertCount are shown. Any other value leaves the condition
            // empty, so every product is listed.
            string isAlert = BrineRio.Common.utils.BrineRioRequest("isalert");//库存报警
            if (isAlert == "1")
            {
                queryCondition = "IsAlert = 1 AND Storage <= AlertCount";
            }

            base.BindPageData(showFieldList, GridViewShow, queryCondition, ordering, "Web_Product");
            //绑定部分下拉列表
            DataTable dt_category = DatabaseProvider.GetInstance().GetCategoryAll();
            //将数据表的数据初步整理 重点注意 排除小于0无子分类的分类信息
            dt_category = utils.OrderData(dt_category, false,false);

            // Passing 0 as the preselected id means no real category is selected at first. The
            // helper then adds a leading select-all entry with an empty value, which
            // btnSearch_Click treats as no category filter.
            ChangeDDLShowType(ddlCategoryId, dt_category, 0);
            // Index 0 is the selected select-all entry with an empty value. Calls must go in
            // ascending index order, because each insert position assumes the earlier items
            // already exist.
            BindDDL(ddlStatus, 0, Resources.Resource.SelectAll, "", true);
            BindDDL(ddlStatus, 1, Resources.Resource.StatusOfOnLine, "1", false);
            BindDDL(ddlStatus, 2, Resources.Resource.StatusOfOfferLine, "0", false);

            BindDDL(ddlVirtual, 0, Resources.Resource.SelectAll, "", true);
            BindDDL(ddlVirtual, 1, Resources.Resource.VirtualGoods, "1", false);
            BindDDL(ddlVirtual, 2, Resources.Resource.EntityGoods, "0", false);

            BindDDL(ddlIsRecommend, 0, Resources.Resource.SelectAll, "", true);
            // The yes/no filters list No before Yes, while status and virtual put the "1" entry
            // first. btnSearch_Click reads the values, not the positions, so the order only
            // affects display.
            BindDDL(ddlIsRecommend, 1, Resources.Resource.No, "0", false);
            BindDDL(ddlIsRecommend, 2, Resources.Resource.Yes, "1", false);

            BindDDL(ddlIsNew, 0, Resources.Resource.SelectAll, "", true);
            BindDDL(ddlIsNew, 1, Resources.Resource.No, "0", false);
            BindDDL(ddlIsNew, 2, Resources.Resource.Yes, "1", false);

            BindDDL(ddlIsSpecialOffer, 0, Resources.Resource.SelectAll, "", true);
            BindDDL(ddlIsSpecialOffer, 1, Resources.Resource.No, "0", false);
            BindDDL(ddlIsSpecialOffer, 2, Resources.Resource.Yes, "1", false);

            BindDDL(ddlIsHot, 0, Resources.Resource.SelectAll, "", true);
            BindDDL(ddlIsHot, 1, Resources.Resource.No, "0", false);
            BindDDL(ddlIsHot, 2, Resources.Resource.Yes, "1", false);
            // 绑定品牌
            DataTable dt_brand = DatabaseProvider.GetInstance().GetBrandAll();
            BrineRio.Common.utils.BindSelect(ddlBrandId, dt_brand.DefaultView, Resources.Resource.SelectAll, "");

            // The category variable is reused to hold the tag table. Tags bind Name as both text
            // and value, so the search matches the tag text itself with LIKE.
            dt_category = DatabaseProvider.GetInstance().GetTagsAll();
            BrineRio.Common.utils.BindSelect(ddlTags, dt_category.DefaultView, Resources.Resource.SelectAll, "", "Name", "Name");

            //绑定属性设置
            string[] ddlPropertyTypes = { "0,"+Resources.Resource.PleaseSelect, "IsOnSale-1," + Resources.Resource.IsOnSale, "IsRecommond-1," + Resources.Resource.IsRecommend, "IsNew-1," + Resources.Resource.IsNew, "IsSpecialOffer-1," + Resources.Resource.IsSpecialOffer, "IsHot-1," + Resources.Resource.IsHot, "0,------", "IsOnSale-0," + Resources.Resource.UnIsOnSale, "IsRecommond-0," + Resources.Resource.UnIsRecommend, "IsNew-0," + Resources.Resource.UnIsNew, "IsSpecialOffer-0," + Resources.Resource.UnIsSpecialOffer, "IsHot-0," + Resources.Resource.UnIsHot };

            // Each entry is "value,text". A value such as "IsHot-1" names a column and the value
            // btnExecute_Click writes to it, while "0" marks the prompt and the separator line,
            // which btnExecute_Click rejects. Only the piece after the first comma is shown, so
            // the text part must not contain a comma.
            for (int i = 0; i < ddlPropertyTypes.Length; i++)
            {
                ListItem ListItem = new ListItem();
                ListItem.Text = ddlPropertyTypes[i].Split(',')[1];
                ListItem.Value = ddlPropertyTypes[i].Split(',')[0];
                ddlPorperytyType.Items.Insert(i, ListItem);
            }
        }
        
        #region 绑定搜索下拉列表
        /// <summary>
        /// Inserts one item at the given position with its own text and value, and selects it when
        /// asked. Insert throws if the position is past the current item count, which is why
        /// callers add items in index order.
        /// </summary>
        private void BindDDL(DropDownList ddl, int ddlindex, string ddlText, string ddlValue, bool ddlselectstatus)
        {
            ddl.Items.Insert(ddlindex, ddlText);
            ddl.Items[ddlindex].Value = ddlValue;
            if (ddlselectstatus)
                ddl.SelectedIndex = ddlindex;
        }
        #endregion
        
        #region 转化成树型下拉列表的辅助函数
        /// <summary>
        /// 将级次转化成树型显示
        /// </summary>
        /// <param name="ddl">要绑定的数据列表</param>
        /// <param name="dt">数据表</param>
        /// <param name="categoryid">默认项</param>
        private void ChangeDDLShowType(DropDownList ddl, DataTable dt, int categoryid)
        {			            
             // The list is bound straight to the category table, so item i matches row i. The loop
             // below relies on that pairing to read each item's level.
             ddl.DataSource = dt;
             ddl.DataTextField = "name";
             ddl.DataValueField = "id";
             ddl.DataBind();

            // Indents each item by its level. A level-3 item gets "┉" twice (for j = 1 and 2) and
            // then "┝", giving "┝┉┉Name"; level 1 gets only "┝", and level 0 gets no prefix. The
            // item whose id equals categoryid becomes selected, and every id must parse as an
            // integer or int.Parse throws.
            for (int i = 0; i < ddl.Items.Count ; i++)
            {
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
                if (int.Parse(ddl.Items[i].Value) == categoryid)
                {
                    ddl.SelectedIndex = i;
                }   
            }
            // The select-all entry is added only after the loop, so the item/row index pairing
            // used above stays aligned.
            ddl.Items.Insert(0, Resources.Resource.SelectAll);
            ddl.Items[0].Value = "";
        }

        #endregion

        #region 按钮事件
        #region 添加按钮事件
        protected void btnAdd_Click(object sender, EventArgs e)
        {
        	Response.Redirect("Product_Product_Operate.aspx");
        }
        #endregion

        protected void btnCopy_Click(object sender, EventArgs e)
        {
            // Copy opens the same page as edit with copy=1 added, passing the raw CheckedIDS value
            // as the id.
            Response.Redirect("Product_Product_Operate.aspx?id=" + CheckedIDS.Value+"&copy=1");
        }
        protected void btnEdit_Click(object sender, EventArgs e)
        {
        	Response.Redirect("Product_Product_Operate.aspx?id=" + CheckedIDS.Value);
        }
        #region 删除按钮事件
        /// <summary>
        /// The image list is read while the product still exists, before DeleteProduct runs. After
        /// that the matching files are removed, the action is logged, DeleteTrueProducts runs for
        /// the same ids, and the grid is rebound.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ID = CheckedIDS.Value;
            DataTable dt = DatabaseProvider.GetInstance().GetProductImgSrcList(ID);

            #region 删除数据
            DatabaseProvider.GetInstance().DeleteProduct(ID);
            #endregion

            #region 删除图片部分
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Turns a stored path into a file pattern for the picture folder.
                // "UploadFile/Picture/a.jpg" is lowercased, becomes "uploadfile/picture/a*.jpg",
                // and then "a*.jpg". That pattern also matches derived names such as "a_tmp.jpg"
                // from GetTmpImg.
                string src = dt.Rows[i]["Src"].ToString().ToLower().Replace(".", "*.").Replace("uploadfile/picture/", "");
                // MapPath resolves relative to this page, so the picture folder sits one level
                // above it.
                string[] _files = System.IO.Directory.GetFiles(Server.MapPath("../UploadFile/Picture"), src);
                for (int j = 0; j < _files.Length; j++)
                {
                    string fileName = _files[j];
                    System.IO.File.Delete(fileName);
                }
            }
            #endregion

            base.RecordAdminLog("Del", "ID={" + ID + "}");

            DatabaseProvider.GetInstance().DeleteTrueProducts(ID);

            //重新查询数据重新绑定
            string queryCondition = string.Empty;
            string ordering = string.Empty;

            string showFieldList = "ID,Name,Storage,MemberPrice,CategoryId,CategoryName,ReviewCount,BuyCount,CollectCount,HitCount,IsOnSale";
            showFieldList += ",IsVirtual,IsRecommond,IsSpecialOffer,IsNew,IsHot,OrderID,Number,SrcDetail";
            ordering = "ORDER BY OrderID DESC";

            queryCondition = "";
            
            // This rebind uses only the isalert condition, as BindData does, so any search filters
            // entered earlier are not carried over.
            string isAlert = BrineRio.Common.utils.BrineRioRequest("isalert");//库存报警
            if (isAlert == "1")
            {
                queryCondition = "IsAlert = 1 AND Storage <= AlertCount";
            }

            base.BindPageData(showFieldList, GridViewShow, queryCondition, ordering, "Web_Product");
        }
        #endregion

        //绑定商品部分
        #region 商品的上下移调整顺序       
        protected void btnUp_Click(object sender, EventArgs e)
        {
            // The direction string "up" or "down" is passed to the grid's MoveDate through
            // SaveOrderChange.
            SaveOrderChange("up");
        }

        protected void btnDown_Click(object sender, EventArgs e)
        {
            SaveOrderChange("down");
        }
        #endregion

        #region 添加虚拟卡
        protected void btnAddVirutalCard_Click(object sender, EventArgs e)
        {
            // Reads the first row for the selected id, so CheckedIDS must hold one existing
            // product or Rows[0] throws. Only when IsVirtual is "1" does the page go to card
            // management; otherwise an alert is shown.
            string IsVirtual = DatabaseProvider.GetInstance().GetProductByID(CheckedIDS.Value).Rows[0]["IsVirtual"].ToString();
            if (IsVirtual == "1")
            {
                Response.Redirect("Product_VirtualCard_Manage.aspx?productid=" + CheckedIDS.Value);
            }
            else
            {
                BrineRio.Common.utils.JsAlert(Resources.Resource.ADDVritualCardFail);
            }
        }
        #endregion

        #region 关联商品
        protected void btnRelatedProduct_Click(object sender, EventArgs e)
        {
            Response.Redirect("Product_Product_Operate.aspx?id=" + CheckedIDS.Value + "&tabID=8");
        }
        #endregion
        #region 关联文章
        protected void btnRelatedArticle_Click(object sender, EventArgs e)
        {
            Response.Redirect("Product_Product_Operate.aspx?id=" + CheckedIDS.Value + "&tabID=9");
        }
        #endregion
        
        #region 属性设置
        /// <summary>
        /// Applies one flag to every selected product, then updates the visible rows in place
        /// instead of querying again.
        /// </summary>
        protected void btnExecute_Click(object sender, EventArgs e)
        {
            if (ddlPorperytyType.SelectedValue == "0")
            {
                BrineRio.Common.utils.JsAlert(Resources.Resource.PleaseSelect);
                return;
            }
            // A value such as "IsHot-0" splits into the column "IsHot" and the value "0".
            string sPropertyField = ddlPorperytyType.SelectedValue.Split('-')[0];
            string nPropertyValue = ddlPorperytyType.SelectedValue.Split('-')[1];
            // Padding both ends with 0 lets every selected id be found as ",id," by the IndexOf
            // test below, including the first and last. For the selection "5,7", IDS is "0,5,7,0"
            // and the row with id 7 matches ",7,".
            string IDS = "0," + CheckedIDS.Value + ",0";
            //根据以上信息设置属性
            DatabaseProvider.GetInstance().UpdateProductPropertyByID(IDS, nPropertyValue, sPropertyField);
            RecordAdminLog("Edit", "ID={" + IDS + "}");
            //****动态更改被设置商品的数值***//
            for (int i = 0; i < GridViewShow.Rows.Count; i++)//遍历GridView的每一行
            {                   
                //两句代码绑定被修改的值和ID
                Label lbl = (Label)GridViewShow.Rows[i].FindControl(sPropertyField);
                Label lblID = (Label)GridViewShow.Rows[i].FindControl("ID");
                //取出当前行ID
                HtmlInputCheckBox CheckBoxID = (HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
               
                // Rows outside the selection keep their labels. Each row template needs a Label
                // whose ID equals the column name, such as IsHot, or lbl is null when a matching
                // row is updated.
                if (IDS.IndexOf("," + CheckBoxID.Value + ",") != -1)//如果ID匹配选中的ID数组
                {
                    // These are the same symbols FormatProductProperty emits, so updated rows look
                    // the same as freshly bound ones.
                    if (nPropertyValue == "1")//如果设置值为1则对应的标签显示为打对勾 否则显示为打X
                        lbl.Text = "√";
                    else
                        lbl.Text = "×";
                }
            }

        }
        #endregion
        #endregion

        #region 保存商品排序
        /// <summary>
        /// Moves the selected product one place in the OrderID ordering. It restores the grid page
        /// from PageIndex, lets MoveDate put the changed order into strAllID, rebinds, writes
        /// strAllID to Web_Product, and then restores the page count and the moved row's checkbox.
        /// ViewState keeps the selected id across the rebind.
        /// </summary>
        private void SaveOrderChange(string direct)
        {
            //GridViewShow.PageIndex 不是那个当前页面显示的那个Gridview的 PageIndex
            //取不到数据
            //而是一个默认从0开始的ID
            ViewState["CheckedID"] = CheckedIDS.Value;
            string strAllID = string.Empty;
                                   
            //问题出在Gridview的控件值会被前端后置事件清空
            //重新赋值！
            try
            {
                // PageIndex.Value must parse as an integer. If it does not, the exception skips
                // the move and strAllID stays empty when it is passed to MoveDataByStr.
                GridViewShow.SetViewStatePageIndex(int.Parse(PageIndex.Value));
                //修改对应移动的项的OrderID
                GridViewShow.MoveDate(CheckedIDS.Value, direct, ref strAllID);                
                
                GridViewShow.ReBind();
            }
            catch
            {

            }

            //将要修改的字符串数组放入数据库
            BrineRio.Data.DatabaseProvider.GetInstance().MoveDataByStr(strAllID, "Web_Product");
            
            //问题的解决在于前端循环置空对后置事件对Gridview值的影响
            try
            {
                GridViewShow.PageIndex = int.Parse(PageIndex.Value);
                // MaxPageIndex holds the last zero-based page: with 4 pages it becomes "3".
                MaxPageIndex.Value = (GridViewShow.PageCount - 1).ToString();

                //重新选中之前选中的记录
                if (this.ViewState["CheckedID"] != null)
                {
                    for (int i = 0; i < GridViewShow.Rows.Count; i++)
                    {
                        //取出当前行ID
                        HtmlInputCheckBox CheckBoxID = (HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
                        // A row is ticked again only when CheckedIDS holds a single id, because
                        // each checkbox value is one id.
                        if (CheckBoxID.Value == this.ViewState["CheckedID"].ToString())
                        {
                            CheckBoxID.Checked = true;
                        }
                    }
                }
            }
            catch 
            {
            }
        }
        #endregion      

        #region 格式化格式
        /// <summary>
        /// 格式化商品属性输出信息
        /// </summary>
        /// <param name="Status">状态 1 是 0 否</param>
        public string FormatProductProperty(string Status)
        {
            // Only the exact string "1" shows a tick; "0", empty or any other value shows a cross.
            string s = string.Empty;
            if (Status == "1")
                s = "√";
            else
                s = "×";
            return s;
        }
        #endregion
        #region 查询关键字的实现
        /// <summary>
        /// Builds a WHERE fragment starting from "1=1", so that every filter can be appended as "
        /// AND ...". An empty drop-down value skips its filter. The result replaces the isalert
        /// condition and uses the same columns and ordering as BindData.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string name = BrineRio.Common.utils.CheckStr(txtName.Text);
            string number = BrineRio.Common.utils.CheckStr(txtNumber.Text);
            string price_start = BrineRio.Common.utils.CheckStr(txtPriceStart.Text);
            string price_end = BrineRio.Common.utils.CheckStr(txtPriceEnd.Text);
            string categoryId = ddlCategoryId.SelectedValue;
            string tagsName = BrineRio.Common.utils.CheckStr(ddlTags.SelectedValue);
            string brandId = ddlBrandId.SelectedValue;

            string onSale = ddlStatus.SelectedValue;
            string isVirtual = ddlVirtual.SelectedValue;
            string isNew = ddlIsNew.SelectedValue;
            string isHot = ddlIsHot.SelectedValue;
            string isRecommond = ddlIsRecommend.SelectedValue;
            string isSpecialOffer = ddlIsSpecialOffer.SelectedValue;
            string startDate = txtStartDate.Text.Replace("'", "''");
            string endDate = txtEndDate.Text.Replace("'", "''");

            decimal priceValue;
            // Only a leading sign and a '.' decimal point are allowed: "12.50" passes, while
            // "1,200" and "1e3" fail and clear that bound.
            System.Globalization.NumberStyles priceStyle = System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign;
            if (!decimal.TryParse(price_start, priceStyle, System.Globalization.CultureInfo.InvariantCulture, out priceValue))
                price_start = "";
            if (!decimal.TryParse(price_end, priceStyle, System.Globalization.CultureInfo.InvariantCulture, out priceValue))
                price_end = "";

            string isVirtuals = ddlVirtual.SelectedValue;
            string isPresent = ddlIsPresent.SelectedValue;
            //绑定SQL，SelectCondition查询和排序条件联合体，对与分页函数是必须的
            string selectCondiction = string.Empty;
            string ConnectionDB = string.Empty;
            // The configured database type picks the SQL dialect for the category and date clauses
            // below.
            ConnectionDB = AccessLoad();
            selectCondiction = "1=1";
            

            // When the name and number boxes hold the same text, one OR clause searches both
            // columns; "ab" in both gives (Name LIKE '%ab%' OR Number LIKE '%ab%'). Otherwise each
            // non-empty box adds its own AND clause.
            if (name != "" && number != "" && name == number)//如果同时按名称和编号查询
                selectCondiction = selectCondiction + "" + " AND (Name LIKE '%" + name + "%' OR Number LIKE '%" + name + "%')";
            else
            {
                if (name != "")//仅仅只按名称查询
                    selectCondiction = selectCondiction + "" + " AND Name LIKE '%" + name + "%'";
                if (number != "")//仅仅只按编号查询
                    selectCondiction = selectCondiction + "" + " AND Number LIKE '%" + number + "%'";
            }
            
            if (ConnectionDB == "Access")
            {
                // A product matches if it is in the category itself or if its CategoryFamily or
                // CategoryExtend list contains ",<id>"; for id 12 the search is for ",12". Only
                // the Access and MsSql types add this clause.
                if (categoryId != "" && categoryId != "0")//是访问Access数据库并且选择的类别ID
                {
                    selectCondiction = selectCondiction + "" + " AND (CategoryID = " + categoryId + " OR INSTR(CategoryFamily ,'," + categoryId + "') > 0  OR INSTR(CategoryExtend,'," + categoryId + "' ) > 0)";
                }
            }
            if (ConnectionDB == "MsSql")//是访问MsSql数据库并且选择的类别ID
            {
                if (categoryId != "" && categoryId != "0")
                {
                    selectCondiction = selectCondiction + "" + " AND (CategoryID = '" + categoryId + "' OR CHARINDEX(',"+categoryId+"', CategoryFamily) > 0 OR CHARINDEX(',"+categoryId+"',CategoryExtend ) > 0 )";
                }
            }

            if (tagsName.Length > 0)
            {
                selectCondiction = selectCondiction + "" + " AND Tags LIKE '%" + tagsName + "%'";
            }

            // Both price bounds are exclusive: a start of 10 and an end of 20 keep only prices
            // strictly between them.
            if (price_start != "")
                selectCondiction = selectCondiction + " AND MemberPrice > " + price_start + "";
            if (price_end != "")
                selectCondiction = selectCondiction + " AND MemberPrice < " + price_end + "";
            // The flag filters compare each column with the raw drop-down value, "1" or "0".
            if (onSale != "")
                selectCondiction = selectCondiction + " AND IsOnSale = " + onSale + "";
            if (brandId != "")
                selectCondiction = selectCondiction + " AND BrandID = " + brandId + "";
            if (isNew != "")
                selectCondiction = selectCondiction + " AND IsNew = " + isNew + "";
            if (isRecommond != "")
                selectCondiction = selectCondiction + " AND IsRecommond = " + isRecommond + "";
            if (isSpecialOffer != "")
                selectCondiction = selectCondiction + " AND IsSpecialOffer = " + isSpecialOffer + "";
            if (isHot != "")
                selectCondiction = selectCondiction + " AND IsHot = " + isHot + "";
            if (isVirtuals != "")
                selectCondiction = selectCondiction + " AND IsVirtual = " + isVirtuals + " ";
            if (isPresent != "")
                selectCondiction = selectCondiction + " AND IsPresent = " + isPresent + " ";
            //加入时间范围查询
            if (ConnectionDB == "Access")
            {
                // DATEDIFF in days from the row date to the start date must be <= 0, so rows on or
                // after the start day are kept. The end test uses >= 0, so both ends of the range
                // are inclusive by day.
                if (startDate != "")
                    selectCondiction = selectCondiction + "AND DATEDIFF('d',date,'" + startDate + "') <= 0";//Access的DateDiff函数                

                if (endDate != "")
                    selectCondiction = selectCondiction + "AND DATEDIFF('d',date,'" + endDate + "') >= 0";//Access的DateDiff函数
            }
            else
            {
                // Every type other than Access, not only MsSql, uses the unquoted d form here.
                if (startDate != "")
                    selectCondiction = selectCondiction + "AND DATEDIFF(d,date,'" + startDate + "') <= 0";//MsSql的DateDiff函数
                if (endDate != "")
                    selectCondiction = selectCondiction + "AND DATEDIFF(d,date,'" + endDate + "') >= 0";//MsSql的DateDiff函数

            }


            string queryCondition = string.Empty;
            string ordering = string.Empty;

            string showFieldList = "ID,Name,Storage,MemberPrice,CategoryId,CategoryName,ReviewCount,BuyCount,CollectCount,HitCount,IsOnSale";
            showFieldList += ",IsVirtual,IsRecommond,IsSpecialOffer,IsNew,IsHot,OrderID,Number,SrcDetail";
            ordering = "ORDER BY OrderID DESC";

            queryCondition = selectCondiction;
           
            base.BindPageData(showFieldList, GridViewShow, queryCondition, ordering, "Web_Product");
        }
        #endregion
        /// <summary>
        /// 查看V5Shop.Config文件中的访数据库
        /// </summary>
        /// <returns>返回数是一个string，是你的数据库访问方式，是Access与MsSql的</returns>
        private string AccessLoad()
        {
            // Reads the Dbtype element under BaseConfigInfo from the config file one folder above
            // this page. XmlResolver is set to null so no external resources named in the file are
            // fetched. If the node is missing, SelectSingleNode returns null and InnerText throws.
            string ConfigPath = Server.MapPath("../BrineRio.Config");
            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            xd.XmlResolver = null;
            xd.Load(ConfigPath);
            // 根据给定的 XPath 表达式选择单个节点。
            System.Xml.XmlNode xn = null;
            xn = xd.SelectSingleNode("BaseConfigInfo/Dbtype");
            return xn.InnerText;

        }
	}
}
