/*
 * A GridView subclass that keeps a copy of its bound table in ViewState and does its own sorting,
 * paging, deleting and row moving on that copy rather than on the caller's data source. Each
 * DataBind raises DataBound, which stores the bound DataView's table and sort string. The sort
 * handler, the paging handlers, ReBind, DeleteDataViewById and MoveDate read that copy back,
 * change or re-sort it, and bind it again. Sort column, direction and page index also live in
 * ViewState, so ReBind can restore them after the cached rows change. RowCreated rebuilds the
 * pager with custom links and a page selector, and in MultiEditMode it replaces each data row's
 * cells with labels, text boxes or drop-down lists.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Drawing;

namespace BrineRio.Control
{
    /// <summary>
    /// 带数据缓存、排序、分页和多行编辑的GridView控件
    /// </summary>  
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:BrineRioGridView runat=server></{0}:BrineRioGridView>")]
    public class BrineRioGridView : System.Web.UI.WebControls.GridView, INamingContainer
    {

        #region 内部变量
        /// <summary>
        /// Built once in the constructor from the page name, this.ID and TableName as they stand at
        /// that point. Later changes to ID or TableName do not rebuild it unless CacheName is set
        /// directly.
        /// </summary>
        private string m_CacheName = string.Empty;
        private string m_TableName = string.Empty;
        /// <summary>
        /// Comma-separated column names whose cells render as read-only labels in multi-edit mode.
        /// CheckIsLabel matches whole entries and ignores case.
        /// </summary>
        private string m_LabelArray = string.Empty;
        /// <summary>
        /// Comma-separated column names shown as drop-down lists in multi-edit mode. A name's
        /// position in this list is the index of the table in m_DropDownListData that feeds it, so
        /// "Type,Brand" maps Brand to Tables[1].
        /// </summary>
        private string m_DropDownListArray = string.Empty;
        /// <summary>
        /// Each table here supplies one drop-down list and must have "id" and "name" columns, which
        /// become the item values and texts.
        /// </summary>
        private DataSet m_DropDownListData = new DataSet();
        /// <summary>
        /// When true, RowCreated replaces the bound cells of each data row with controls built from
        /// the table's columns.
        /// </summary>
        private bool m_MultiEditMode = false;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public BrineRioGridView()
        {
            this.CssClass = "datalist";
            this.ShowHeader = true;
            this.AutoGenerateColumns = false;
            this.AllowSorting = true;
            this.PageSize = 15;
            this.BorderWidth = 0;
            this.Width = Unit.Parse("100%");

            this.HeaderStyle.CssClass = "category";
            this.PagerSettings.Mode = PagerButtons.NumericFirstLast;
            this.AllowPaging = true;
            this.AllowSorting = true;
            this.GridLines = GridLines.None;
            this.RowCreated += new GridViewRowEventHandler(this.GridViewShow_RowCreated);
            this.Sorting += new GridViewSortEventHandler(BrineRioGridView_Sorting);
            
            // DataBound fires after every DataBind outside design mode, including the ones this
            // class makes itself, so the ViewState copy follows the last view that was bound.
            this.DataBound += new EventHandler(BrineRioGridView_DataBound);
            this.PageIndexChanging+=new GridViewPageEventHandler(BrineRioGridView_PageIndexChanging);

            // Initial sort state: with " DESC" stored, the first header click flips it to " ASC".
            // Directions carry a leading space because SortGridview appends them straight onto the
            // column name.
            this.ViewState["Sort"] = " DESC";
            this.ViewState["SortExpression"] = "OrderID";
            this.ViewState["PageIndex"] = "0";

            //缓存数据的唯一标识 TableCache_页面名称_控件ID_表名称
            if (!this.DesignMode)
            {
                try
                {
                    // If GetWebPageName throws, the catch falls back to a name made from the table
                    // name alone.
                    string pagename = BrineRio.Common.utils.GetWebPageName();
                    CacheName = "TableCache_" + pagename + "_" + this.ID + "_" + TableName;
                }
                catch
                {
                    CacheName = "TableCache_" + TableName;
                }
            }
            else
            {
                CacheName = "TableCache_" + TableName;
            }

        }
        #region 属性

        /// <summary>
        /// 缓存数据的名称
        /// </summary>
        public string CacheName
        {
            get
            {
                return this.m_CacheName;
            }
            set
            {
                this.m_CacheName = value;
            }
        }
        /// <summary>
        /// 表名称
        /// </summary>
        public string TableName
        {
            get
            {
                return this.m_TableName;
            }
            set
            {
                this.m_TableName = value;
            }
        }


        /// <summary>
        /// 非修改列 类型是文本框的
        /// </summary>
        public string LabelArray
        {
            get
            {
                return this.m_LabelArray;
            }
            set
            {
                this.m_LabelArray = value;
            }
        }
        /// <summary>
        /// 列 类型是列表框的
        /// </summary>
        public string DropDownListArray
        {
            get
            {
                return this.m_DropDownListArray;
            }
            set
            {
                this.m_DropDownListArray = value;
            }
        }

        public DataSet DropDownListData
        {
            get
            {
                return this.m_DropDownListData;
            }
            set
            {
                this.m_DropDownListData = value;
            }
        }

        /// <summary>
        /// 是否开启多行编辑模式
        /// </summary>
        public bool MultiEditMode
        {
            get
            {
                return this.m_MultiEditMode;
            }
            set
            {
                this.m_MultiEditMode = value;
            }
        }

        #endregion

        void BrineRioGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //获得绑定的数据源
                DataView dv = (DataView)this.DataSource;

                for (int i = 0; i < e.Row.Cells.Count; i++)
                {
                    if (e.Row.Cells[i].Text == "")
                    {
                        continue;
                    }
                    e.Row.Cells[i].Text = "<span onmouseover=\"RowCanNotSelected(this)\" onmouseout=\"RowCanSelected(this)\">" + e.Row.Cells[i].Text + "</span>";
                    e.Row.Cells[i].Attributes.Add("style", "cursor:pointer");
                }
            }
        }

        /// <summary>
        /// Returns the default view of the table stored in ViewState["CacheData"]. When nothing is
        /// stored, the cast gives null and the DefaultView access throws, so the catch returns an
        /// empty DataView with no table. Callers therefore never receive null.
        /// </summary>
        private DataView GetCache()
        {
            try
            {
                DataTable tablecache;
                // This entry is written by BindData and rewritten by DeleteDataViewById and
                // MoveDate.
                tablecache = (DataTable)this.ViewState["CacheData"];
                return tablecache.DefaultView;
            }
            catch
            {
                return new DataView();
            }
        }

        /// <summary>
        /// Returns the same view as GetCache with the sort string saved by BindData applied again.
        /// A missing CacheSort entry throws inside the try and leaves the view in its current
        /// order.
        /// </summary>
        private DataView GetSortedCache()
        {
            DataView view = GetCache();
            try
            {
                view.Sort = this.ViewState["CacheSort"].ToString();
            }
            catch
            {
            }
            return view;
        }

        /// <summary>
        /// 渲染GridView
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(HtmlTextWriter writer)
        {
            // In design mode the base GridView draws itself. At run time an empty grid or an empty
            // cached view is replaced by RenderEmptyContent.
            if (!this.DesignMode)
            {
                DataView tabledata = new DataView();
                tabledata = GetCache();
                // Rows.Count is checked first, so a grid whose current page has no rows shows the
                // empty layout even when the cached table still holds data.
                if (this.Rows.Count == 0)
                {
                    RenderEmptyContent(writer);
                }
                else if (tabledata == null)
                {
                    RenderEmptyContent(writer);
                }
                else if (tabledata.Count == 0)
                {
                    RenderEmptyContent(writer);
                }
                else
                {
                    base.Render(writer);
                }
            }
            else
            {
                base.Render(writer);
            }
        }

        /// <summary>
        /// 没有数据时渲染表头和空数据提示
        /// </summary>
        /// <param name="writer"></param>
        protected virtual void RenderEmptyContent(HtmlTextWriter writer)
        {
            // Writes a plain table: one header cell per entry in Columns, a 140px spacer row, a
            // centred row with EmptyDataText, and a second spacer row. For example, three columns
            // give colspan="3" on the three body rows.
            if (!this.DesignMode)
            {
                StringBuilder sb = new StringBuilder();
                int colcount = 0;
                sb.Append("<table cellpadding=\"0\" cellspacing=\"0\" width=\"" + this.Width + "\" height=\"" + this.Height + "\">");
                sb.Append("<tr class=\"category\" style=\"color:#000000;height:18px;\">");
                foreach (DataControlField field in this.Columns)
                {
                    // HeaderText goes in as it is, so any sort arrow image added by
                    // ChangeHeaderText appears here too.
                    sb.Append("<th scope=\"col\" width=\"" + field.ItemStyle.Width.ToString() + "\">" + field.HeaderText + "&nbsp;</th>");
                    colcount++;
                }
                sb.Append("</tr>");
                sb.Append("<tr>");
                sb.Append("<td colspan=\"" + colcount.ToString() + "\" height=\"140\"></td>");
                sb.Append("</tr>");
                sb.Append("<tr>");
                sb.Append("<td colspan=\"" + colcount.ToString() + "\" align=\"center\" style=\"border:none;\"><strong style=\"font-size:14px;color:#009900;\">" + this.EmptyDataText + "</strong></td>");
                sb.Append("</tr>");
                sb.Append("<tr>");
                sb.Append("<td colspan=\"" + colcount.ToString() + "\" height=\"140\"></td>");
                sb.Append("</tr>");
                sb.Append("</table>");
                // The markup is emitted through a LiteralControl rendered straight to the writer,
                // in place of the base GridView output.
                LiteralControl lc = new LiteralControl(sb.ToString());
                lc.RenderControl(writer);
            }
        }

        /// <summary>
        /// Saving the table here lets later sorting, paging and deleting work on postbacks where no
        /// DataSource is assigned.
        /// </summary>
        private void BrineRioGridView_DataBound(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                BindData();
            }
        }

        /// <summary>
        /// 重新绑定，在排序和删除以后
        /// </summary>
        public void ReBind()
        {
            // Rebuilds the grid from the cached table using the sort column, direction and page
            // index kept in ViewState. It is meant for use after the cached rows have changed, for
            // example through DeleteDataView or MoveDate.
            DataView SortDataView = GetCache();

            try
            {
                // Example: SortExpression "OrderID" and Sort " DESC" sort by OrderID descending.
                // If either entry is missing, the catch leaves the view in its current order.
                SortDataView.Sort = this.ViewState["SortExpression"].ToString() + " " + this.ViewState["Sort"].ToString();
            }
            catch
            {
            }

            this.DataSource = SortDataView;
            // ViewState["PageIndex"] may hold a string (from the constructor) or an int (from the
            // paging handlers), so it is turned into text before parsing. It is set before
            // DataBind so the right page is bound.
            this.PageIndex = int.Parse(this.ViewState["PageIndex"].ToString());
            // This DataBind raises DataBound, which writes the re-sorted view back to ViewState.
            this.DataBind();

        }

        /// <summary>
        /// 重新设置ViewState的页码
        /// 用在渲染的时候
        /// </summary>
        /// <param name="index">页码，页码从0开始</param>
        public void SetViewStatePageIndex(int index)
        {
            // Stores the index that ReBind will restore. It does not change PageIndex until ReBind
            // runs.
            this.ViewState["PageIndex"] = index;
        }

        /// <summary>
        /// 删除时，选中的ID是以逗号连接起来的
        /// </summary>
        /// <param name="ids"></param>
        public void DeleteDataView(string ids)
        {
            // Example: "3,7" deletes the row with ID 3 and then the row with ID 7. An ID that is
            // not found deletes nothing.
            string[] idstring = ids.Split(',');
            for (int i = 0; i < idstring.Length; i++)
            {
                DeleteDataViewById(idstring[i]);
            }
        }

        /// <summary>
        /// 移动数据
        /// </summary>
        /// <param name="id">要移动的ID</param>
        /// <param name="direct">方向 up down</param>
        /// <param name="changestr">记录改变了操作的字符串</param>
        public void MoveDate(string id,string direct,ref string changestr)
        {
            // Reads ViewState directly rather than through GetCache, so the cached table must
            // exist here. A missing entry leaves tablecache null, and the DefaultView access
            // throws.
            DataTable tablecache;
            tablecache = (DataTable)this.ViewState["CacheData"];

            DataView dataview = tablecache.DefaultView;

            

            // Rows are searched in the default view's current order, so "up" and "down" mean
            // neighbours as the view is sorted, not as the rows were inserted.
            for (int i = 0; i < dataview.Count; i++)
            {
                if (id == dataview[i]["ID"].ToString())
                {
                    // The swap is skipped at the last row for "down" and at the first row for
                    // "up". The loop still stops at the matched row, and changestr keeps its
                    // incoming value.
                    if (direct == "down" && i + 1 < dataview.Count)
                    {
                        string tempstrdown = string.Empty;
                        string tempstrup = string.Empty;
                        //获取要交换的两行
                        tempstrdown = dataview[i]["OrderID"].ToString();
                        tempstrup = dataview[i + 1]["OrderID"].ToString();
                        //执行交换
                        DataRowView drv1 = dataview[i];
                        DataRowView drv2 = dataview[i + 1];

                        // Example: a row with ID 4 and OrderID 5 moving down past a row with ID 9
                        // and OrderID 6 leaves ID 4 at 6 and ID 9 at 5. changestr becomes
                        // "4,6,9,5", in the form id, new OrderID, id, new OrderID.
                        drv1["OrderID"] = tempstrup;
                        drv2["OrderID"] = tempstrdown;

                        //修改表中数据
                        //改变的字符串
                        changestr=drv1["id"].ToString() + "," + tempstrup + "," + drv2["id"].ToString() + "," + tempstrdown;

                    }
                    else if (direct == "up" && i > 0)
                    {
                        string tempstrdown = string.Empty;
                        string tempstrup = string.Empty;
                        //获取要交换的两行
                        tempstrdown = dataview[i]["OrderID"].ToString();
                        // Same swap with the previous row. changestr lists the moved row first and
                        // its upper neighbour second.
                        tempstrup = dataview[i - 1]["OrderID"].ToString();
                        //执行交换
                        DataRowView drv1 = dataview[i];
                        DataRowView drv2 = dataview[i - 1];

                        drv1["OrderID"] = tempstrup;
                        drv2["OrderID"] = tempstrdown;

                        //修改表中数据
                        //改变的字符串
                        changestr = drv1["id"].ToString() + "," + tempstrup + "," + drv2["id"].ToString() + "," + tempstrdown;

                       

                    }
                    break;
                } 

            }
           
            // Writes the table back so the change survives the next postback. The grid is not
            // rebound here; ReBind shows the new order.
            this.ViewState["CacheData"] = dataview.Table;
        }

        /// <summary>
        /// 按ID删除数据视图中的行,并保存视图
        /// </summary>
        public void DeleteDataViewById(string id)
        {
            // Goes through GetCache, so a missing cache yields an empty view and the loop does
            // nothing.
            DataView dv = this.GetCache();
            try
            {
                for (int i = 0; i < dv.Count; i++)
                {
                    if (id == dv[i]["ID"].ToString())
                    {
                        // DataView.Delete takes the row out of the current view. The break ends
                        // the search at the first matching ID, so duplicate IDs lose only one row
                        // per call.
                        dv.Delete(i);
                        break;
                    }
                }
            }
            catch
            {
            }
            // Any exception during the search is swallowed, and the table is saved back whether or
            // not it changed. If the cache was missing, dv.Table is null and that null is stored.
            this.ViewState["CacheData"] = dv.Table;
        }

        /// <summary>
        /// Paging posts back without a DataSource, so the new page is bound from the cached table
        /// with its saved sort string applied.
        /// </summary>
        private void BrineRioGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.PageIndex = e.NewPageIndex;

            // Kept in ViewState so that ReBind returns to this page later.
            this.ViewState["PageIndex"] = e.NewPageIndex;
            DataView SortDataView = GetSortedCache();

            if (SortDataView != null)
            {
                this.DataSource = SortDataView;
                this.DataBind();
            }
            else
            {
                this.DataSource = this.DataSource;
                this.DataBind();
            }

             // If the hosting page has a HiddenField with ID "PageIndex", it receives the new
             // zero-based index. When FindControl returns null, nothing is updated.
             HiddenField currPageIndex = (HiddenField)this.Page.FindControl("PageIndex");
            if (currPageIndex != null)
            {
                currPageIndex.Value = PageIndex.ToString();
            }
        }

        /// <summary>
        /// Expects DataSource to be a DataView: any other source type fails the cast, and a null
        /// source makes dv.Table throw. It stores the view's table and sort string, which GetCache
        /// and GetSortedCache read later.
        /// </summary>
        private void BindData()
        {
            DataView dv = (DataView)this.DataSource;
          
            this.ViewState["CacheData"] = dv.Table;
            this.ViewState["CacheSort"] = dv.Sort;
        }

        /// <summary>
        /// Each header click toggles the stored direction no matter which column was clicked, so
        /// moving from one column to another also flips ASC and DESC.
        /// </summary>
        private void BrineRioGridView_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e)
        {
            string newSortExpression = e.SortExpression;            //排序的列
            this.ViewState["SortExpression"] = newSortExpression;
           
            if (this.ViewState["Sort"].ToString() == " ASC")
                this.ViewState["Sort"] = " DESC";
            else
                this.ViewState["Sort"] = " ASC";


            // Passes the stored direction with its leading space, which SortGridview appends to
            // the column name.
            SortGridview(newSortExpression, this.ViewState["Sort"].ToString());
        }

        /// <summary>
        /// Example: "Price" and " ASC" give the DataView sort string "Price ASC".
        /// </summary>
        private void SortGridview(string SortExpression, string SortDirection)
        {
            //根据指定的列和排序方向对GridView进行排序
            string strSortExp = SortExpression + SortDirection;//初始化排序的字符串
            // Header arrows are changed before DataBind so the rebound header shows the new
            // marker.
            ChangeHeaderText(SortExpression, SortDirection);

            DataView SortDataView = GetCache();
            if (SortDataView != null)
            {
                // Sets Sort on the cached table's default view. The DataBind that follows triggers
                // DataBound, which saves this string as CacheSort for later paging.
                SortDataView.Sort = strSortExp;
                this.DataSource = SortDataView;
                this.DataBind();
            }
           
        }

        #region 改变显示列名称，并加入图标
        /// <summary>
        /// Only columns whose runtime type is exactly BoundField take part. Template fields, other
        /// field types and subclasses of BoundField keep their header text.
        /// </summary>
        private void ChangeHeaderText(string SortExpression, string SortDirection)
        {
            for (int Index = 0; Index < this.Columns.Count; Index++)
            {
                if (this.Columns[Index].GetType() == typeof(BoundField))
                {
                    // Both arrow images are first stripped from every bound column, so only the
                    // sorted column carries one.
                    this.Columns[Index].HeaderText = this.Columns[Index].HeaderText.Replace(" <img src='images/arrowdown.gif'>", "");
                    this.Columns[Index].HeaderText = this.Columns[Index].HeaderText.Replace(" <img src='images/arrowup.gif'>", "");

                    if (this.Columns[Index].SortExpression == SortExpression)
                    {
                        // Ascending order shows arrowdown.gif and descending order shows
                        // arrowup.gif.
                        if (SortDirection == " ASC")
                        {
                            this.Columns[Index].HeaderText += " <img src='images/arrowdown.gif'>";

                        }
                        else
                        {
                            this.Columns[Index].HeaderText += " <img src='images/arrowup.gif'>";
                        }
                    }

                }

            }
        }
        #endregion


     
        /// <summary>
        /// Returns, as text, the case-insensitive position of a column name in DropDownListArray,
        /// or "-1" when the column gets no drop-down. Example: with "Type,Brand", "brand" gives
        /// "1".
        /// </summary>
        private string GetArrayIndex(string columnname)
        {
            string[] drop=DropDownListArray.Split(',');
            for (int i = 0; i < drop.Length; i++)
            {
                if (columnname.ToLower() == drop[i].ToLower())
                {
                    return i.ToString();
                }
            }

            return "-1";
        }

        

        private bool CheckIsLabel(string columnname)
        {
            // Wrapping both sides in commas makes only whole entries match: column "价" is not
            // found in ",名称,价格,", while "价格" is.
            columnname = "," + columnname + ",";
            
            if (("," + LabelArray.ToLower() + ",").IndexOf(columnname.ToLower()) != -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs for every row the grid creates, both during data binding and when rows are rebuilt
        /// from ViewState on postback.
        /// </summary>
        public void GridViewShow_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // These attributes name client-side script functions called from the rendered
                // markup. The row id is the row's zero-based index on the current page, which
                // CheckByRowID also receives.
                e.Row.Attributes.Add("onmouseover", "ShowSelect(this,0)");
                e.Row.Attributes.Add("onmouseout", "ShowSelect(this,1)");
                e.Row.Attributes.Add("id", e.Row.RowIndex.ToString());

                e.Row.Attributes.Add("onclick", "CheckByRowID(" + e.Row.RowIndex.ToString() + ")");

                e.Row.Attributes.Add("IsSelected", "0");
                if (!this.DesignMode)
                {

                    // On first binding, DataSource is the view being bound; on postback it is null
                    // and the sorted cache stands in. Row data is found by absolute position:
                    // PageIndex 2, PageSize 15 and RowIndex 4 read view row 34. Existing cells are
                    // cleared and one cell is built per DataTable column, not per entry in
                    // Columns, so the table's columns decide the layout.
                    if (this.MultiEditMode == true)
                    {
                        //获取绑定控件的数据源，从而准高每行每列的绑定数据
                        DataView dataSource = (DataView)this.DataSource ?? GetSortedCache();
                        //当前行在视图中对应的数据
                        DataRowView rowData = dataSource[this.PageIndex * this.PageSize + e.Row.RowIndex];
                        //清除绑定列
                        e.Row.Controls.Clear();

                        //逐列生成行数据
                        for (int i = 0; i < dataSource.Table.Columns.Count; i++)
                        {
                            //新建单元格控件
                            TableCell tc = new TableCell();
                            // Each control created below takes the column name as its ID, so a
                            // posted value can be found by that name inside its row.
                            tc.Style.Add("padding", "2px");
                            //获取当前列的列名

                            string columnname = dataSource.Table.Columns[i].ColumnName.ToString();

                            //根据当前列列名获取是否映射下拉框的索引
                            string droplistindex = GetArrayIndex(columnname);

                            //防止修改ID
                            if (i == 0)
                            {
                                // The first cell also carries a HiddenField "HiddenID" holding the
                                // row's id value. If the row has no id column, the exception is
                                // swallowed and no hidden field is added.
                                try
                                {
                                    HiddenField hidid = new HiddenField();
                                    hidid.ID = "HiddenID";
                                    hidid.Value = rowData["id"].ToString();
                                    //添加文本框到单元格中
                                    tc.Controls.Add(hidid);
                                }
                                catch
                                {
                                }
                            }

                            //如果这列不需要下拉框
                            if (droplistindex == "-1")
                            {
                                //检手是否合并非修改列
                                if (CheckIsLabel(columnname))
                                {
                                    // Read-only columns whose names contain 图片预览 show an icon
                                    // whose mouse-over tip shows the image from GetTmpImg. That
                                    // path passes through NewBrineRioGridView.EncodeTipPath before
                                    // it goes into the script string.
                                    if (columnname.ToLower().IndexOf("图片预览") != -1)
                                    {
                                        LiteralControl lt = new LiteralControl("<div style='width:60px'><img src=\"images/icon-viewpic.gif\" onMouseOver=\"javascript:ddrivetip('<img src=&quot;../" + NewBrineRioGridView.EncodeTipPath(GetTmpImg(rowData[i].ToString())) + "&quot;>','#ffffff',100)\" onMouseOut=\"hideddrivetip()\" /></div>");
                                        tc.Controls.Add(lt);
                                    }
                                    else
                                    {
                                        Label lbl = new Label();
                                        // The 名称 column becomes a link to product.aspx that opens
                                        // in a new window. The id is URL-encoded and then
                                        // HTML-encoded, and the name is HTML-encoded for both the
                                        // link text and the title.
                                        if (columnname.ToLower() == "名称")
                                        {
                                            string productName = HttpUtility.HtmlEncode(rowData[i].ToString());
                                            string productId = HttpUtility.HtmlEncode(HttpUtility.UrlEncode(rowData["id"].ToString()));
                                            lbl.Text = "<a href=\"../product.aspx?id=" + productId + "\" title=\"" + productName + "\" target=\"_blank\">" + productName + "</a>";
                                        }
                                        else
                                        {
                                            // Other read-only values are HTML-encoded before
                                            // display, so characters such as < show as text.
                                            lbl.Text = HttpUtility.HtmlEncode(rowData[i].ToString());
                                        }
                                        
                                        lbl.ID = columnname;
                                        tc.Controls.Add(lbl);
                                    }
                                }
                                else
                                {
                                    // Editable columns get an 80px TextBox filled with the raw
                                    // cell value.
                                    TextBox tb = new TextBox();
                                    tb.ID = columnname;
                                    tb.Text = rowData[i].ToString();
                                    tb.Width = 80;
                                    tc.Controls.Add(tb);
                                    // Columns whose names contain 商品图片 also get a button that
                                    // calls OpenDialog with the text box's client id.
                                    if (columnname.ToLower().IndexOf("商品图片") != -1)
                                    {

                                        HtmlInputButton imgbut = new HtmlInputButton();
                                        imgbut.Value = "选择图片";
                                        imgbut.Attributes["class"] = "button";
                                        // The id is built from the fixed prefix
                                        // GridViewProduct_ctl, the row index plus 2 padded to two
                                        // digits, and the column name. Row 0 of column 商品图片 gives
                                        // GridViewProduct_ctl02_商品图片, which has to equal the text
                                        // box's rendered id.
                                        imgbut.Attributes["onclick"] = "OpenDialog('GridViewProduct_ctl" + (e.Row.RowIndex + 2).ToString().PadLeft (2,'0') + "_" + columnname + "')";
                                        tc.Controls.Add(imgbut);
                                    }
                                }
                            }
                            else
                            {
                                //如果这行需要显示成下拉框

                                //默认选择项
                                int selectindex = 0;
                                DropDownList drop = new DropDownList();
                                drop.ID = columnname;
                                // The index picks the table at the same position as the column
                                // name in DropDownListArray. A missing table throws here.
                                drop.DataSource = DropDownListData.Tables[int.Parse(droplistindex)];
                                drop.DataTextField = "name";
                                drop.DataValueField = "id";
                                drop.DataBind();
                                //循环检查绑定是否正确
                                for (int d = 0; d < drop.Items.Count; d++)
                                {
                                    // The last item whose trimmed value equals the trimmed cell
                                    // value wins. With no match, the first item stays selected.
                                    if (drop.Items[d].Value.Trim() == rowData[i].ToString().Trim())
                                    {
                                        selectindex = d;
                                    }
                                }
                                drop.SelectedIndex = selectindex;
                                tc.Controls.Add(drop);
                            }


                            // The new cell is added in table-column order in place of the cleared
                            // ones.
                            e.Row.Controls.Add(tc);
                        }


                    }
                }
            }

            // "Pager" is the enum name for pager rows. The default pager content is wiped and
            // rebuilt each time this row is created.
            if (e.Row.RowType.ToString() == "Pager")
            {
                TableCell cell = (TableCell)e.Row.Controls[0];

                
                cell.HorizontalAlign = HorizontalAlign.Left;
                cell.VerticalAlign = VerticalAlign.Bottom;
                cell.Text = "";
                // PageIndex is zero-based, so it is shown plus one: PageIndex 0 of 4 pages reads
                // "共 4 页, 当前第 1 页".
                cell.Controls.Add(new LiteralControl("<div style=\"padding:10px 10px 30px; text-align:right; color:#000000\"><font color=black>共 "+this.PageCount+" 页, 当前第 "+(PageIndex+1).ToString ()+" 页 &nbsp;&nbsp;"));
                cell.Controls.Add(new LiteralControl("[ "));
                //构造“首页”功能链接 
                LinkButton btnFirst = new LinkButton();
                btnFirst.Text = "首页";
                btnFirst.ToolTip = "转到第一页";
                btnFirst.CommandName = "Page"; //导航使用
                // GridView treats a "Page" command with a numeric argument as a one-based page
                // number, so "1" is the first page.
                btnFirst.CommandArgument = "1"; //导航使用
                btnFirst.ForeColor = System.Drawing.Color.Black;
                cell.Controls.Add(btnFirst);
                cell.Controls.Add(new LiteralControl(" | "));

                //构造“上一页”功能链接 
                LinkButton btnPrevious = new LinkButton();
                btnPrevious.Text = "上一页";
                btnPrevious.ToolTip = "上一页";
                btnPrevious.CommandName = "Page"; //导航使用
                // The current zero-based index equals the previous page's one-based number: on
                // PageIndex 2 (page 3), the argument "2" goes to page 2.
                btnPrevious.CommandArgument = PageIndex.ToString(); //导航使用
                btnPrevious.ForeColor = System.Drawing.Color.Black;
                if (PageIndex == 0)
                {
                    btnPrevious.Enabled = false; //当前为第一页
                }
                cell.Controls.Add(btnPrevious);
                cell.Controls.Add(new LiteralControl(" | "));


                //构造“下一页”功能链接 
                LinkButton btnNext = new LinkButton();
                btnNext.Text = "下一页";
                btnNext.ToolTip = "下一页";
                btnNext.CommandName = "Page"; //导航使用
                // PageIndex + 2 is the next page's one-based number, so PageIndex 2 gives "4". The
                // link is disabled on the last page, where PageIndex equals PageCount - 1.
                btnNext.CommandArgument = (PageIndex + 2).ToString(); //导航使用
                btnNext.ForeColor = System.Drawing.Color.Black;
                if (PageIndex == PageCount - 1)
                {
                    btnNext.Enabled = false; //当前为最后一页
                }

                cell.Controls.Add(btnNext);
                cell.Controls.Add(new LiteralControl(" | "));

                //构造“末页”功能链接 
                LinkButton btnLast = new LinkButton();
                btnLast.Text = "末页";
                btnLast.ToolTip = "转到最后一页";
                btnLast.CommandName = "Page"; //导航使用
                // PageCount read as a one-based number is the last page. The first and last links
                // are never disabled.
                btnLast.CommandArgument = PageCount.ToString(); //导航使用
                btnLast.ForeColor = System.Drawing.Color.Black;
                cell.Controls.Add(btnLast);

                cell.Controls.Add(new LiteralControl(" ] 页数:"));

                DropDownList list;
                list = new DropDownList();
                list.ID = "selectpage";
                list.CssClass = "input3b";
                // Adds one item per page with text "n / total" and one-based value n, and
                // preselects the item at PageIndex.
                for (int i = 0; i < PageCount; i++)
                {
                    //添加下拉的项目
                    list.Items.Add(new ListItem((i + 1).ToString () + " / " +PageCount.ToString (), (i + 1).ToString()));
                    if (i == this.PageIndex)
                    {
                        //如果是当前页
                        list.Items[i].Selected = true;
                    }
                }
                list.AutoPostBack = true;
                // The handler is attached each time the pager row is created, which also happens
                // on postback, so the AutoPostBack change reaches list_SelectedIndexChanged.
                list.SelectedIndexChanged += new EventHandler(list_SelectedIndexChanged);
                cell.Controls.Add(list);

                cell.Controls.Add(new LiteralControl("</div>"));
            }
        }

        
        /// <summary>
        /// 获取临时图片
        /// </summary>
        /// <param name="img">替换的图片</param>
        public static string GetTmpImg(string img)
        {
            // Inserts "_tmp" before the extension: "a.jpg" gives "a_tmp.jpg". Only the first two
            // dot-separated parts are kept, so "a.b.jpg" gives "a_tmp.b". A name without a dot
            // comes back unchanged.
            string[] imgsplit = img.Split('.');
            if (imgsplit.Length > 1)
                return imgsplit[0] + "_tmp." + imgsplit[1];
            else
                return imgsplit[0];
        }

        public void list_SelectedIndexChanged(object sender, EventArgs e)
        {
            HiddenField currPageIndex = (HiddenField)this.Page.FindControl("PageIndex");

            // Reads the selector from BottomPagerRow, where RowCreated placed it. The selected
            // item's zero-based index becomes the page index, so "3 / 5" selects PageIndex 2.
            DropDownList list = (DropDownList)BottomPagerRow.FindControl("selectpage");
            PageIndex = list.SelectedIndex;
            this.ViewState["PageIndex"] = PageIndex;

            // Binds the view from GetCache. Its DataBind triggers DataBound, which stores the
            // table again.
            DataView SortDataView = GetCache();

            if (SortDataView != null)
            {
                this.DataSource = SortDataView;
                this.DataBind();
            }

            // Updates the page's optional "PageIndex" hidden field, as the pager-link handler
            // does.
            if (currPageIndex != null)
            {
                currPageIndex.Value = PageIndex.ToString();
            }
        }

        /// <summary>
        /// 设置新排序的方法
        /// </summary>
        public string NewSortDirection
        {
            set
            {
                // A space is prefixed so the stored value has the " ASC" or " DESC" form that the
                // sort handler compares against: "ASC" becomes " ASC". It takes effect at the next
                // ReBind or header click.
                this.ViewState["Sort"] = " " + value;
            }

        }

        /// <summary>
        /// 设置新排序的字段
        /// </summary>
        public string NewSortExpression
        {
            set
            {
                // Read by ReBind. The sort handler overwrites it on each header click.
                this.ViewState["SortExpression"] = value;
            }
        }

    }
}
