/*
 * Renders a paged, sortable ASP.NET grid whose rows come from a one-page database query, and keeps
 * the last bound view in an Enterprise Library cache. The hosting page sets TableName, Where,
 * FieldList and the sort defaults, which are mirrored into ViewState. Paging and sorting events
 * call DatabaseProvider.GetPageData for one page and bind its DefaultView, and the DataBound
 * handler then stores that view under CacheName. Render, ReBind, MoveDate and the delete methods
 * read or rewrite that cached view, so a bind has to happen before they run. RowCreated replaces
 * the pager with a custom one and, in MultiEditMode, rebuilds each data row as TextBox, Label or
 * DropDownList cells.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using System.Drawing;
using System.Collections.Generic;
using BrineRio.Data;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace BrineRio.Control
{
    /// <summary>
    /// INamingContainer makes the IDs of controls created inside this grid get this control's ID as
    /// a prefix.
    /// </summary>
    [
    DefaultProperty("Text"),
    ToolboxData("<{0}:NewBrineRioGridView runat=server></{0}:NewBrineRioGridView>")
    ]
    public class NewBrineRioGridView : System.Web.UI.WebControls.GridView, INamingContainer
    {
        /// <summary>
        /// 总数据记录条数
        /// </summary>
        private int m_totalNum;
        
        /// <summary>
        /// 总分页条数
        /// </summary>
        private int pageCount = 0;

        /// <summary>
        /// 数据源缓存名称
        /// </summary>
        private string m_CacheName = string.Empty;

        /// <summary>
        /// 表名
        /// </summary>
        private string m_TableName = string.Empty;

        /// <summary>
        /// 标签的列名
        /// </summary>
        private string m_LabelArray = string.Empty;

        /// <summary>
        /// 下拉框的列名
        /// </summary>
        private string m_DropDownListArray = string.Empty;

        /// <summary>
        /// 下拉框的数据源
        /// </summary>
        private DataSet m_DropDownListData = new DataSet();

        /// <summary>
        /// 多选模式
        /// </summary>
        private bool m_MultiEditMode = false;

        /// <summary>
        /// 查询阿的字段列表
        /// </summary>
        private string m_FieldList = string.Empty;

        /// <summary>
        /// 数据筛选条件
        /// </summary>
        private string m_Where = string.Empty;

        /// <summary>
        /// Sets display defaults and registers the handlers that drive paging, sorting, caching and
        /// the custom pager.
        /// </summary>
        public NewBrineRioGridView()
        {
            this.CssClass = "datalist";
            ShowHeader = true;
            AutoGenerateColumns = false;
            AllowSorting = true;
            PageSize = 15;
            this.BorderWidth = 0;
            this.Width = System.Web.UI.WebControls.Unit.Parse("100%");

            HeaderStyle.CssClass = "category";
            PagerSettings.Mode = PagerButtons.NumericFirstLast;
            AllowPaging = true;
            AllowSorting = true;
            GridLines = GridLines.None;
           
            //注册事件
            RowCreated += new GridViewRowEventHandler(GridViewShow_RowCreated);
            PreRender += new EventHandler(BrineRioGridView_PreRender);
            Sorting += new GridViewSortEventHandler(BrineRioGridView_Sorting);
            DataBound += new EventHandler(BrineRioGridView_DataBound);
            PageIndexChanging += new GridViewPageEventHandler(BrineRioGridView_PageIndexChanging);

            // Seeds ViewState so the ToString calls in PageReBindData, ReBind and the pager do not
            // meet null for these keys. TableName gets no default, so it must be set before any
            // page query runs.
            ViewState["Where"] = "";
            ViewState["FieldList"] = "";

            // Sort direction is stored with a leading space (" DESC") because SortGridview appends
            // it directly after the sort expression and the Sorting handler compares it literally.
            ViewState["Sort"] = " DESC";
            ViewState["SortExpression"] = "OrderID";
            ViewState["PageIndex"] = "0";

            // The cache-name prefix comes from the current page name. If that lookup throws, or in
            // design mode, TableName is used instead, and it is still empty here because
            // properties are assigned after construction.
            if (!DesignMode)
            {
                try
                {
                    string pagename = BrineRio.Common.utils.GetWebPageName();
                    CacheName = "TableCache_" + pagename;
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

        /// <summary>
        /// 翻页前呈现
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrineRioGridView_PreRender(object sender, EventArgs e)
        {
            // Forces the bottom pager row visible so the summary and page selector built in
            // RowCreated still show when the grid would otherwise hide the pager.
            GridView gv = (GridView)sender;
            GridViewRow DataPagerRow = gv.BottomPagerRow; 
            if (DataPagerRow != null)
            {
                DataPagerRow.Visible = true;
            }            
        }

        private void BrineRioGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Wraps each non-empty data cell's text in a span with mouse handlers and gives the
            // cell a pointer cursor.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataView dv = (DataView)DataSource;
                int start, end;
                start = 1;
                end = 0;
                for (int i = end; i < e.Row.Cells.Count; i++)
                {
                    if (e.Row.Cells[i].Text == "")
                        continue;

                    e.Row.Cells[i].Text = "<span onmouseover=\"RowCanNotSelected(this)\" onmouseout=\"RowCanSelected(this)\">" + e.Row.Cells[i].Text + "</span>";
                    e.Row.Cells[i].Attributes.Add("style", "cursor:pointer");
                }
            }
        }
        /// <summary>
        /// 新加总页数属性
        /// </summary>
        public override int PageCount
        {
            // Returns the count computed when the pager row was created; it stays 0 until then.
            get
            {
                return pageCount;
            }
        }


        private DataView GetCache()
        {
            // Returns the view cached under CacheName, or null when the cache holds no entry for
            // that key.
            CacheManager cache = CacheFactory.GetCacheManager();
            return (DataView)cache.GetData(CacheName);
        }

        /// <summary>
        /// 呈现数据
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Outside design mode, the grid body is rendered only when there are rows and the
            // cached view exists and is non-empty. In every other case the placeholder table from
            // RenderEmptyContent is written instead.
            if (this.DesignMode == false)
            {
                DataView dv = new DataView();
                dv = GetCache();
                if (Rows.Count == 0)
                {
                    RenderEmptyContent(writer);
                }
                else if (dv == null)
                {
                    RenderEmptyContent(writer);
                }
                else if (dv.Count == 0)
                {
                    RenderEmptyContent(writer);
                }
                else
                    base.Render(writer);
            }
            else
            {
                base.Render(writer);
            }

        }

        /// <summary>
        /// 无数据时展示的页面
        /// </summary>
        /// <param name="writer"></param>
        protected virtual void RenderEmptyContent(HtmlTextWriter writer)
        {
            if (this.DesignMode == false)
            {

                // Builds a table with one header cell per column, using HeaderText and
                // ItemStyle.Width, then a 140-pixel spacer row, the EmptyDataText row and another
                // spacer. Each of these rows spans j columns, for example colspan 4 for a grid
                // with four columns.
                StringBuilder sb = new StringBuilder();
                int j = 0;
                sb.Append("<table cellpadding=\"0\" cellspacing=\"0\" width=\"" + this.Width + "\" height=\"" + this.Height + "\">");
                sb.Append("<tr class=\"category\" style=\"color:#000000;height:18px;\">");
                foreach (DataControlField dc in Columns)
                {
                    if (j == 0)
                        sb.Append("<th scope=\"col\" width=\"" + dc.ItemStyle.Width + "\">" + dc.HeaderText + "&nbsp;</th>");
                    else
                        sb.Append("<th scope=\"col\" width=\"" + dc.ItemStyle.Width + "\">" + dc.HeaderText + "&nbsp;</th>");
                    j++;
                }
                sb.Append("</tr>");
                sb.Append("<tr>");
                sb.Append("<td colspan=\"" + j.ToString() + "\" height=\"140\"></td>");
                sb.Append("</tr>");
                sb.Append("<tr>");

                sb.Append("<td colspan=\"" + j.ToString() + "\" align=\"center\" style=\"border:none;\"><strong style=\"font-size:14px;color:#009900;\">" + EmptyDataText + "</strong></td>");
                sb.Append("</tr>");
                sb.Append("<tr>");
                sb.Append("<td colspan=\"" + j.ToString() + "\" height=\"140\"></td>");
                sb.Append("</tr>");
                sb.Append("</table>");
                LiteralControl lc = new LiteralControl(sb.ToString());
                lc.RenderControl(writer);
            }
        }
        #region 定制方法
        /// <summary>
        /// 重新绑定数据
        /// </summary>
        public void ReBind()
        {
            // Rebinds from the cached view rather than the database, restoring the sort and page
            // index saved in ViewState; call SetViewStatePageIndex first to choose the page.
            DataView dv = GetCache();
            // If applying the sort fails, for example on a null view or a column the view lacks,
            // the exception is swallowed and the view is bound as it is.
            try
            {
                // With the defaults this gives "OrderID" + " " + " DESC", that is "OrderID  DESC".
                dv.Sort = this.ViewState["SortExpression"].ToString() + " " + this.ViewState["Sort"].ToString();
            }
            catch { }
            this.DataSource = dv;
            this.PageIndex = int.Parse(this.ViewState["PageIndex"].ToString());
            this.DataBind();
        }

        /// <summary>
        ///  根据WebPage分页，设定PageIndex,主要用于页面包含该控件时。
        /// </summary>
        /// <param name="index">Pageindex值</param>
        public void SetViewStatePageIndex(int index)
        {
            // Stores the zero-based index that ReBind and the pager branch of RowCreated read
            // back.
            this.ViewState["PageIndex"] = index;
        }

        /// <summary>
        /// 更新数据源
        /// </summary>
        /// <param name="ids"></param>
        public void DeleteDataView(string ids)
        {
            // Splits on commas and deletes each id from the cached view. The total in ViewState
            // drops by the number of ids passed, so "3,7" lowers it by 2 whether or not each id
            // was found.
            string[] arr = ids.Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                DeleteDataViewById(arr[i]);
            }
            this.ViewState["totalNum"] = System.Convert.ToInt32(this.ViewState["totalNum"]) - arr.Length;
        }

        /// <summary>
        /// 更新数据记录顺序
        /// </summary>
        /// <param name="id"></param>
        /// <param name="direct"></param>
        public void MoveDate(string id, string direct, ref string changestr)
        {
            // Swaps the OrderID of the row whose ID equals id with its neighbour in the cached
            // view's current order, and reports both changes in changestr as
            // "id,newOrder,id,newOrder". Example: row id 5 with OrderID 3 and the next row id 8
            // with OrderID 4, moved "down", get 4 and 3, and changestr is "5,4,8,3".
            CacheManager cache = CacheFactory.GetCacheManager();
            DataView dv = (DataView)cache.GetData(CacheName);
            // The cached view has to exist; with no entry, dv is null and reading Count throws.
            for (int i = 0; i < dv.Count; i++)
            {
                if (id == dv[i]["ID"].ToString())
                {
                    // Moving down from the last row or up from the first changes nothing and
                    // leaves changestr as it was passed in.
                    if (direct == "down" && i + 1 < dv.Count)
                    {
                        string orderid, orderid2;
                        orderid = string.Empty;
                        orderid2 = string.Empty;
                        orderid = dv[i]["OrderID"].ToString();
                        orderid2 = dv[i + 1]["OrderID"].ToString();
                        // Both row views are captured before either write, so the swap still
                        // targets the original pair even if the view re-sorts after the first
                        // assignment.
                        DataRowView dr1 = dv[i];
                        DataRowView dr2 = dv[i + 1];
                        dr1["OrderID"] = orderid2;
                        dr2["OrderID"] = orderid;

                        changestr = dr1["id"].ToString() + "," + orderid2 + "," + dr2["id"].ToString() + "," + orderid;
                    }
                    else if (direct == "up" && i > 0)
                    {
                        string orderid, orderid2;
                        orderid = string.Empty;
                        orderid2 = string.Empty;
                        orderid = dv[i]["OrderID"].ToString();
                        orderid2 = dv[i - 1]["OrderID"].ToString();
                        DataRowView dr1 = dv[i];
                        DataRowView dr2 = dv[i - 1];
                        dr1["OrderID"] = orderid2;
                        dr2["OrderID"] = orderid;

                        changestr = dr1["id"].ToString() + "," + orderid2 + "," + dr2["id"].ToString() + "," + orderid;
                    }
                    break;
                }
            }
            // Removes and then re-adds the entry so the cache holds the modified view.
            cache.Remove(CacheName);
            cache.Add(CacheName, dv);
        }

        /// <summary>
        /// 从数据源中删除记录
        /// </summary>
        /// <param name="id"></param>
        public void DeleteDataViewById(string id)
        {
            // Deletes only the first row whose ID matches. Any exception during the search,
            // including one from a missing cached view, is swallowed, and the view is re-added as
            // it stands.
            CacheManager cache = CacheFactory.GetCacheManager();
            DataView dv = (DataView)cache.GetData(CacheName);
            try
            {
                for (int i = 0; i < dv.Count; i++)
                {
                    if (id == dv[i]["ID"].ToString())
                    {
                        dv.Delete(i);
                        break;
                    }
                }
            }
            catch { }
            cache.Add(CacheName, dv);
        }

        /// <summary>
        /// 分页操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrineRioGridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // NewPageIndex is zero-based. It is saved to ViewState before the requery so the pager
            // rebuilt in RowCreated shows the same page.
            this.PageIndex = e.NewPageIndex;
            this.ViewState["PageIndex"] = e.NewPageIndex;
            PageReBindData();

            // A page-level HiddenField with ID "PageIndex", if the page has one, receives the new
            // index.
            HiddenField hfdPageindex = (HiddenField)Page.FindControl("PageIndex");
            if (hfdPageindex != null)
            {
                hfdPageindex.Value = PageIndex.ToString(); //隐藏域赋值
            }
        }

        private void PageReBindData()
        {
            string FieldList = string.Empty;
            int outTotalNum = 0;
            FieldList = this.ViewState["FieldList"].ToString();
            // Queries only the current page. The provider gets a one-based page number (PageIndex
            // 2 becomes 3), PageSize, the Where text, an ORDER BY built from the saved sort, and
            // the field list and table name from ViewState. It returns the full row count through
            // outTotalNum.
            DataTable dt = DatabaseProvider.GetInstance().GetPageData(PageIndex + 1, PageSize, this.ViewState["Where"].ToString(), "ORDER BY " + this.ViewState["SortExpression"].ToString() + " " + this.ViewState["Sort"].ToString(), FieldList, this.ViewState["TableName"].ToString(), ref outTotalNum);
            // The TotalNum setter already writes ViewState["totalNum"], which the pager reads to
            // compute the page count.
            TotalNum = outTotalNum;
            this.ViewState["totalNum"] = TotalNum;
            this.DataSource = dt.DefaultView;
            this.DataBind();
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrineRioGridView_DataBound(object sender, EventArgs e)
        {
            if (this.DesignMode == false)
            {
                // Caches the view that was just bound, replacing the previous entry. DataSource
                // must be a DataView or null here because of the cast, and every bind done in this
                // class supplies one.
                CacheManager cache = CacheFactory.GetCacheManager();
                DataView dv = (DataView)this.DataSource;
                cache.Remove(CacheName);
                cache.Add(CacheName, dv);
            }
        }

        /// <summary>
        /// 绑定列排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrineRioGridView_Sorting(object sender, GridViewSortEventArgs e)
        {
            string SortExpression = e.SortExpression;
            // Accepts only a sort expression declared on one of the grid's columns, since the
            // expression is later concatenated into the ORDER BY text; any other expression
            // cancels the sort.
            if (!IsColumnSortExpression(SortExpression))
            {
                e.Cancel = true;
                return;
            }
            ViewState["SortExpression"] = SortExpression;

            // The direction toggles whichever column was clicked: from the default " DESC" the
            // first click sorts ascending and the next one descending.
            if (this.ViewState["Sort"].ToString() == " ASC")
                this.ViewState["Sort"] = " DESC";
            else
                this.ViewState["Sort"] = " ASC";

            SortGridview(SortExpression, this.ViewState["Sort"].ToString());
        }

        private bool IsColumnSortExpression(string sortExpression)
        {
            // Uses an exact, case-sensitive match against each column's SortExpression; null or
            // empty never matches.
            if (string.IsNullOrEmpty(sortExpression))
                return false;
            foreach (DataControlField field in Columns)
            {
                if (field.SortExpression == sortExpression)
                    return true;
            }
            return false;
        }

        private void SortGridview(string SortExpression, string SortDirection)
        {
            // SortDirection already starts with a space, so "Name" + " ASC" gives "Name ASC".
            string SortStr = SortExpression + SortDirection;
            ChangeHeaderText(SortExpression, SortDirection);

            string FieldList = string.Empty;
            int outTotalNum = 0;
            // Reads the FieldList property, which holds a value only when it was set during the
            // current request, whereas PageReBindData reads the ViewState copy.
            FieldList = this.FieldList;
            // Sorting always reloads the first page, and PageIndex is reset to 0 to match.
            DataTable dt = DatabaseProvider.GetInstance().GetPageData(1, PageSize, this.ViewState["Where"].ToString(), "ORDER BY " + SortStr, FieldList, this.ViewState["TableName"].ToString(), ref outTotalNum);
            PageIndex = 0;
            this.ViewState["PageIndex"] = PageIndex;
            TotalNum = outTotalNum;
            // This key is "TotalNum", which differs from the "totalNum" that the pager reads; the
            // TotalNum setter on the line above has already updated "totalNum".
            this.ViewState["TotalNum"] = TotalNum;
            this.DataSource = dt.DefaultView;
            DataBind();
        }

        /// <summary>
        /// 改变列显示排序
        /// </summary>
        /// <param name="SortExpression"></param>
        /// <param name="SortDirection"></param>
        private void ChangeHeaderText(string SortExpression, string SortDirection)
        {
            // Only columns whose type is exactly BoundField get an arrow, so subclasses are
            // skipped. Both arrow markups are first stripped from every such header, so at most
            // one column shows an arrow.
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].GetType() == typeof(BoundField))
                {
                    Columns[i].HeaderText = Columns[i].HeaderText.Replace(" <img src='images/arrowdown.gif'>", "");
                    Columns[i].HeaderText = Columns[i].HeaderText.Replace(" <img src='images/arrowup.gif'>", "");
                    if (Columns[i].SortExpression == SortExpression)
                    {
                        if (SortDirection == " DESC")
                        {
                            Columns[i].HeaderText += " <img src='images/arrowdown.gif'>";
                        }
                        else
                        {
                            Columns[i].HeaderText += " <img src='images/arrowup.gif'>";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获得列名在指定数据源的数据列表下标
        /// </summary>
        /// <param name="columnname"></param>
        /// <returns></returns>
        private string GetArrayIndex(string columnname)
        {
            // Returns, as a string, the zero-based position of columnname in the comma-separated
            // DropDownListArray, compared case-insensitively; "TypeID" in "brand,typeid" gives
            // "1". A result of "-1" means the column is not a drop-down, and any other value
            // selects the matching table in DropDownListData.
            string[] aDropDownListArray = this.DropDownListArray.Split(',');
            for (int i = 0; i < aDropDownListArray.Length; i++)
            {
                if (columnname.ToLower() == aDropDownListArray[i].ToLower())
                {
                    return i.ToString();
                }
            }
            return "-1";
        }

        /// <summary>
        /// 检查是否为标签列
        /// </summary>
        /// <param name="columnname"></param>
        /// <returns></returns>
        private bool CheckIsLabel(string columnname)
        {
            // Both the name and LabelArray are wrapped in commas so only whole entries match: with
            // "title,price", "title" matches but "tit" does not. Case is ignored, but spaces
            // around entries are not trimmed.
            columnname = "," + columnname + ",";
            if (("," + LabelArray.ToLower() + ",").IndexOf(columnname.ToLower()) != -1)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 行创建事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void GridViewShow_RowCreated(object sender, GridViewRowEventArgs e)
        {
            #region 处理数据行
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row gets client-side hover and click handlers, an id equal to its row
                // index and an IsSelected flag of "0" for the page's script.
                e.Row.Attributes.Add("onmouseover", "ShowSelect(this,0)");
                e.Row.Attributes.Add("onmouseout", "ShowSelect(this,1)");
                e.Row.Attributes.Add("id", e.Row.RowIndex.ToString());
                e.Row.Attributes.Add("onclick", "CheckByRowID(" + e.Row.RowIndex.ToString() + ")");
                e.Row.Attributes.Add("IsSelected", "0");
                if (DesignMode == false)
                {
                    // In MultiEditMode the generated cells are discarded and one cell is built per
                    // column of the underlying DataTable, with values read from
                    // dv.Table.Rows[RowIndex]. LabelArray, DropDownListArray, DropDownListData and
                    // MultiEditMode are not kept in ViewState, so the page must set them on every
                    // request before rows are created.
                    if (MultiEditMode)
                    {
                        // During a bind DataSource is the view being bound; when it is null, the
                        // cached view is used, and that entry then has to exist.
                        DataView dv = DataSource != null ? (DataView)DataSource : GetCache();
                        e.Row.Controls.Clear();
                        for (int j = 0; j < dv.Table.Columns.Count; j++)
                        {
                            TableCell lt = new TableCell();
                            lt.Style.Add("padding", "2px");
                            string DataBindFieldName = dv.Table.Columns[j].ColumnName;
                            string ArrayIndex = GetArrayIndex(DataBindFieldName);
                            // The first cell also carries a HiddenField "HiddenID" holding the
                            // row's id; if the row or the id column is missing, the exception is
                            // swallowed and no hidden field is added.
                            if (j == 0)
                            {
                                try
                                {
                                    HiddenField hf = new HiddenField();
                                    hf.ID = "HiddenID";
                                    hf.Value = dv.Table.Rows[e.Row.RowIndex]["id"].ToString();
                                    lt.Controls.Add(hf);
                                }
                                catch
                                {
                                }
                            }
                            // Columns not listed as drop-downs become a Label when listed in
                            // LabelArray, and a TextBox otherwise.
                            if (ArrayIndex == "-1")
                            {
                                if (CheckIsLabel(DataBindFieldName))
                                {

                                    // A label column whose name contains "图片预览" shows an icon. Its
                                    // hover tip displays the path from GetTmpImg, escaped by
                                    // EncodeTipPath for the script string inside the attribute.
                                    if ((DataBindFieldName.ToLower().IndexOf("图片预览") != -1))
                                    {
                                        LiteralControl pic = new LiteralControl("<div style='width:60px'><img src=\"images/icon-viewpic.gif\" onMouseOver=\"javascript:ddrivetip('<img src=&quot;../" + EncodeTipPath(GetTmpImg(dv.Table.Rows[e.Row.RowIndex][j].ToString())) + "&quot;>','#ffffff',100)\" onMouseOut=\"hideddrivetip()\" /></div>");
                                        lt.Controls.Add(pic);
                                    }
                                    else
                                    {
                                        Label tbx = new Label();
                                        // For the column named "名称", the label becomes a link to
                                        // ../product.aspx carrying the row id. Its title is the
                                        // full encoded value, with single quotes as &#39; for the
                                        // quoted attribute, and its text is the value passed
                                        // through utils.left with 12, followed by "..".
                                        if (DataBindFieldName.ToLower() == "名称")
                                        {
                                            tbx.Width = 150;
                                            tbx.Text = "<a href='../product.aspx?id=" + dv.Table.Rows[e.Row.RowIndex]["id"].ToString() + "' title='" + HttpUtility.HtmlEncode(dv.Table.Rows[e.Row.RowIndex][j].ToString()).Replace("'", "&#39;") +"' target='_blank'>" + HttpUtility.HtmlEncode(utils.left(dv.Table.Rows[e.Row.RowIndex][j].ToString(), 12)) + "..</a>";
                                        }
                                        else
                                        {
                                            tbx.Text = HttpUtility.HtmlEncode(dv.Table.Rows[e.Row.RowIndex][j].ToString());
                                        }
                                        // The control ID is the column name; the same ID repeats
                                        // in every row and is scoped by each row's naming
                                        // container.
                                        tbx.ID = DataBindFieldName;
                                        lt.Controls.Add(tbx);
                                    }
                                }
                                else
                                {
                                    TextBox tbx = new TextBox();
                                    tbx.ID = DataBindFieldName;
                                    tbx.Text = dv.Table.Rows[e.Row.RowIndex][j].ToString();
                                    tbx.Width = 80;
                                    lt.Controls.Add(tbx);
                                    // Columns whose name contains "商品图片" also get a button that
                                    // calls OpenDialog with an id built from the row index plus 2,
                                    // padded to two digits. For example, RowIndex 0 and a column
                                    // named Pic give "GridViewProduct_ctl02_Pic".
                                    if (DataBindFieldName.ToLower().IndexOf("商品图片") != -1)
                                    {
                                        HtmlInputButton hibtn = new HtmlInputButton();
                                        hibtn.Value = "选择图片";
                                        hibtn.Attributes["class"] = "button";
                                        hibtn.Attributes["onclick"] = "OpenDialog('GridViewProduct_ctl" + (e.Row.RowIndex + 2).ToString().PadLeft(2, '0') + "_" + DataBindFieldName + "')";
                                        lt.Controls.Add(hibtn);
                                    }
                                }
                            }
                            else
                            {
                                // The drop-down binds the "name" and "id" columns of the table
                                // chosen by GetArrayIndex. The item whose trimmed value equals the
                                // cell's trimmed value is selected, with the last match winning;
                                // if nothing matches, the first item stays selected.
                                int selectedindex = 0;
                                DropDownList ddl = new DropDownList();
                                ddl.ID = DataBindFieldName;
                                ddl.DataSource = DropDownListData.Tables[int.Parse(ArrayIndex)];
                                ddl.DataTextField = "name";
                                ddl.DataValueField = "id";
                                ddl.DataBind();

                                for (int i = 0; i < ddl.Items.Count; i++)
                                {
                                    if (ddl.Items[i].Value.Trim() == dv.Table.Rows[e.Row.RowIndex][j].ToString().Trim())
                                    {
                                        selectedindex = i;
                                    }
                                }
                                ddl.SelectedIndex = selectedindex;
                                lt.Controls.Add(ddl);
                            }

                            e.Row.Controls.Add(lt);
                        }
                    }
                }
            }
            #endregion

            #region PageIndex初始设定
            // The pager row is rebuilt by hand: its first cell is emptied and filled with a
            // summary, first, previous, next and last links, and a page selector.
            if (e.Row.RowType.ToString() == "Pager")
            {
                // PageIndex is restored from ViewState, and the total is taken from
                // ViewState["totalNum"] when present, because m_totalNum does not survive a
                // postback.
                PageIndex = int.Parse(this.ViewState["PageIndex"].ToString());
                int totalnun = TotalNum;

                if (this.ViewState["totalNum"] != null)
                {
                    totalnun = int.Parse(this.ViewState["totalNum"].ToString());
                }
                // The page count rounds up: 31 rows at PageSize 15 gives 2 with remainder 1, so 3
                // pages, while 30 rows gives exactly 2.
                if (totalnun % PageSize == 0)
                {
                    pageCount = totalnun / PageSize;
                }
                else
                {
                    pageCount = totalnun / PageSize + 1;
                }
                TableCell cell = (TableCell)e.Row.Controls[0];
                cell.HorizontalAlign = HorizontalAlign.Left;
                cell.VerticalAlign = VerticalAlign.Bottom;
                cell.Text = "";
                cell.Controls.Add(new LiteralControl("<div style=\"padding:10px 10px 30px; text-align:right; color:#000000\"><font color=black>共有 " + totalnun + " 条数据，每页 " + PageSize + " 条数据，共 " + pageCount + " 页，当前第 " + (PageIndex + 1).ToString() + " 页 &nbsp;&nbsp;"));
                cell.Controls.Add(new LiteralControl("[ "));
                LinkButton lbfirst = new LinkButton();
                lbfirst.Text = "首页";
                lbfirst.ToolTip = "转到第一页";
                // Each link uses the GridView "Page" command with a one-based page number, which
                // GridView turns into PageIndexChanging; "1" is the first page.
                lbfirst.CommandName = "Page";
                lbfirst.CommandArgument = "1";
                lbfirst.ForeColor = Color.Black;

                cell.Controls.Add(lbfirst);
                cell.Controls.Add(new LiteralControl(" | "));
                LinkButton lbprevious = new LinkButton();
                lbprevious.Text = "上一页";
                lbprevious.ToolTip = "上一页";
                lbprevious.CommandName = "Page";
                // Previous passes PageIndex itself as the one-based number: on index 2 (page 3)
                // the argument "2" moves to index 1.
                lbprevious.CommandArgument = PageIndex.ToString();
                lbprevious.ForeColor = Color.Black;
                if (PageIndex == 0)
                {
                    lbprevious.Enabled = false;
                }
                cell.Controls.Add(lbprevious);
                cell.Controls.Add(new LiteralControl(" | "));
                LinkButton lbnext = new LinkButton();
                lbnext.Text = "下一页";
                lbnext.ToolTip = "下一页";
                lbnext.CommandName = "Page";
                // Next passes PageIndex + 2, so on index 0 the argument "2" moves to index 1; the
                // link is disabled on index pageCount - 1.
                lbnext.CommandArgument = (PageIndex + 2).ToString();
                lbnext.ForeColor = Color.Black;
                if (PageIndex == pageCount - 1)
                {
                    lbnext.Enabled = false;
                }
                cell.Controls.Add(lbnext);
                cell.Controls.Add(new LiteralControl(" | "));

                LinkButton lbLast = new LinkButton();
                lbLast.Text = "末页";
                lbLast.ToolTip = "转到最后一页";
                lbLast.CommandName = "Page";
                // Last passes pageCount, the one-based number of the final page.
                lbLast.CommandArgument = pageCount.ToString();
                lbLast.ForeColor = Color.Black;
                cell.Controls.Add(lbLast);
                cell.Controls.Add(new LiteralControl(" ] 页数:"));
                DropDownList list = new DropDownList();
                list.ID = "selectpage";
                list.CssClass = "input3b";

                // Item values are one-based page numbers, but the change handler uses
                // SelectedIndex, which is zero-based. The item for the current page is
                // preselected.
                for (int i = 0; i < pageCount; i++)
                {
                    list.Items.Add(new ListItem((i + 1).ToString() + " / " + pageCount.ToString(), (i + 1).ToString()));
                    if (i == PageIndex)
                    {
                        list.Items[i].Selected = true;
                    }
                }
                // The list posts back on change, and list_SelectedIndexChanged finds it again by
                // the ID "selectpage".
                list.AutoPostBack = true;
                list.SelectedIndexChanged += new EventHandler(list_SelectedIndexChanged);
                cell.Controls.Add(list);

                cell.Controls.Add(new LiteralControl("</div>"));

            }

            #endregion 
        }
        /// <summary>
        /// 获取缩略图
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static string GetTmpImg(string img)
        {
            // Inserts "_tmp" before the extension using only the first two dot-separated parts.
            // "a.jpg" gives "a_tmp.jpg", "a.b.jpg" gives "a_tmp.b", and a name without a dot is
            // returned unchanged.
            string[] arrImg = img.Split('.');
            if (arrImg.Length > 1) return arrImg[0] + "_tmp." + arrImg[1];
            else return arrImg[0];
        }

        internal static string EncodeTipPath(string path)
        {
            // Encodes in layers for a JavaScript string inside an HTML attribute: it HTML-encodes
            // the path, escapes backslashes and single quotes for the script string, then
            // attribute-encodes the result.
            string s = HttpUtility.HtmlEncode(path).Replace("\\", "\\\\").Replace("'", "\\'");
            return HttpUtility.HtmlAttributeEncode(s);
        }
        /// <summary>
        /// 选择分页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void list_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Finds the selector by ID in the bottom pager row and uses its zero-based
            // SelectedIndex as the page. The page is then requeried as in PageIndexChanging and
            // copied to the page's "PageIndex" hidden field when one exists.
            HiddenField hfdPageindex = (HiddenField)Page.FindControl("PageIndex");
            DropDownList listpage = (DropDownList)BottomPagerRow.FindControl("selectpage");
            PageIndex = listpage.SelectedIndex;
            this.ViewState["PageIndex"] = PageIndex;
            PageReBindData();
            if (hfdPageindex != null)
            {
                hfdPageindex.Value = PageIndex.ToString(); //隐藏域赋值
            }
        }

        /// <summary>
        /// 默认的排序属性
        /// </summary>
        public string NewSortDirection
        {
            set
            {
                // Prefixes a space to match the " ASC"/" DESC" form held in ViewState, so pass
                // "ASC" or "DESC" without a space.
                this.ViewState["Sort"] = " " + value;
            }
        }

        /// <summary>
        /// 默认的排序列
        /// </summary>
        public string NewSortExpression
        {
            set
            {
                // Sets the initial ORDER BY column; unlike a clicked sort expression, it is not
                // checked against the grid's columns.
                this.ViewState["SortExpression"] = value;
            }

        }
        #endregion

        #region 属性
        /// <summary>
        /// 新加缓存属性
        /// </summary>
        public string CacheName
        {
            get
            {
                // The key joins the prefix, the control ID, the ViewState TableName and a GUID
                // created on first read and kept in ViewState. As a result it stays stable across
                // postbacks of one page and differs between separate page loads and between grids.
                if (this.ViewState["CacheKey"] == null)
                    this.ViewState["CacheKey"] = Guid.NewGuid().ToString("N");
                return m_CacheName + "_" + this.ID + "_" + this.ViewState["TableName"] + "_" + this.ViewState["CacheKey"].ToString();
            }
            set
            {
                m_CacheName = value;
            }
        }

        /// <summary>
        /// 总数据记录条数属性
        /// </summary>
        public int TotalNum
        {
            get
            {
                return m_totalNum;
            }
            // Also mirrors the value to ViewState["totalNum"], which the pager reads after a
            // postback.
            set
            {
                m_totalNum = value;
                this.ViewState["totalNum"] = value;
            }
        }

        /// <summary>
        /// 表名属性
        /// </summary>
        public string TableName
        {
            get
            {
                return m_TableName;
            }
            // Queries and CacheName read the ViewState copy rather than the field, so the table
            // name survives postbacks.
            set
            {
                m_TableName = value;
                this.ViewState["TableName"] = value;
            }
        }

        /// <summary>
        /// 标签列属性
        /// </summary>
        public string LabelArray
        {
            get
            {
                return m_LabelArray;
            }
            // Holds comma-separated column names shown read-only in MultiEditMode; see
            // CheckIsLabel for how entries match.
            set
            {
                m_LabelArray = value;
            }
        }

        /// <summary>
        /// 下拉框列名属性
        /// </summary>
        public string DropDownListArray
        {
            get
            {
                return m_DropDownListArray;
            }
            // Holds comma-separated column names, whose positions must match the table order in
            // DropDownListData.
            set
            {
                m_DropDownListArray = value;
            }
        }

        /// <summary>
        /// 下拉框数据源属性
        /// </summary>
        public DataSet DropDownListData
        {
            get
            {
                return m_DropDownListData;
            }
            // Each table used by a drop-down must have "id" and "name" columns.
            set
            {
                m_DropDownListData = value;
            }
        }

        /// <summary>
        /// 多选属性
        /// </summary>
        public bool MultiEditMode
        {
            get
            {
                return m_MultiEditMode;
            }
            set
            {
                m_MultiEditMode = value;
            }
        }

        /// <summary>
        /// 查询输出列表属性
        /// </summary>
        public string FieldList
        {
            get
            {
                return m_FieldList;
            }
            // Mirrored to ViewState so PageReBindData can send it on later postbacks.
            set
            {
                m_FieldList = value;
                this.ViewState["FieldList"] = value;
            }
        }

        /// <summary>
        /// 数据筛选条件属性
        /// </summary>
        public string Where
        {
            get
            {
                return m_Where;
            }
            // Passed as-is to GetPageData as the filter text; the ViewState copy is the one used
            // on postbacks.
            set
            {
                m_Where = value;
                this.ViewState["Where"] = value;
            }
        }
        #endregion
    }


}
