/*
 * Renders a two-list picker. A category dropdown filters a multi-select source list, four buttons
 * move items to a multi-select destination list, and a checkbox toggles child-category display.
 * All data round-trips through four hidden fields: a comma list of chosen values, the chosen
 * category ID, and the main and category tables flattened into strings by the DataSrc and
 * CategorySrc setters. On postback the property getters take the posted form values first, so
 * changes made in the browser by the SelectListBox_ script functions become the server's view.
 * RenderContents builds the whole table on each render by calling InitRow01, InitRow02 and
 * InitRow03 in that order, then AddEventHandle, which wires each client handler with the same
 * eight element IDs.
 */
using System;
using System.Data;
using System.Web;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

namespace BrineRio.Control
{
    /// <summary>
    /// The toolbox markup gives a 200px by 200px size; InitRow03 derives the widths of the two list
    /// columns from Width.
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:SelectListBox Runat=\"server\" Width=\"200px\" Height=\"200px\" />")]
    public class SelectListBox : WebControl
    {
        #region 构造函数

        /// <summary>
        /// Seeds the three header texts in ViewState with a placeholder, so the header getters
        /// return it until a page assigns its own text; the null checks keep any value already
        /// present.
        /// </summary>
        public SelectListBox()
        {
            if (this.ViewState["CategoryHeaderText"] == null)
                this.ViewState["CategoryHeaderText"] = "未设定：";
            if (this.ViewState["SrcHeaderText"] == null)
                this.ViewState["SrcHeaderText"] = "未设定";
            if (this.ViewState["DescHeaderText"] == null)
                this.ViewState["DescHeaderText"] = "未设定";
        }

        #endregion

        #region 变量
        /// <summary>
        /// Attribute name that InitRow03 writes onto every list item to carry its row's category
        /// ID; it is spelled as it stands, and the markup uses exactly this text.
        /// </summary>
        const string CategoryIDFiledName = "CategoryID";

        /// <summary>
        /// EndField and EndRecord name the separators that the properties below write and read.
        /// </summary>
        const char EndField = (char)254;
        /// <summary>
        /// Records are joined with EndRecord and fields within a record with EndField, so neither
        /// character may appear in bound text, value, category or family data, or reading back
        /// splits in the wrong place.
        /// </summary>
        const char EndRecord = (char)255;

        /// <summary>
        /// Holds the comma-separated list of selected values that SelectItems exposes and
        /// CheckInList searches.
        /// </summary>
        private HiddenField _ThisHidden01 = new HiddenField();
        /// <summary>
        /// Holds the selected category ID behind SelectCategoryID.
        /// </summary>
        private HiddenField _ThisHidden02 = new HiddenField();
        /// <summary>
        /// Holds the main data as flattened by the DataSrc setter.
        /// </summary>
        private HiddenField _ThisHidden03 = new HiddenField();
        /// <summary>
        /// Holds the category data as flattened by the CategorySrc setter.
        /// </summary>
        private HiddenField _ThisHidden04 = new HiddenField();

        /// <summary>
        /// 回发时取表单中隐藏域的值并写回隐藏域；该值未回发时保留隐藏域原值
        /// </summary>
        private string ReadPosted(HiddenField field, string suffix)
        {
            // The form key is the control ID plus the suffix, so each suffix passed here must
            // match the one RenderContents gives the same field.
            string s = HttpContext.Current.Request.Form[this.ID + suffix];
            // Writing the posted value back means the field renders it again, carrying
            // browser-side changes into the next round trip.
            if (s != null)
                field.Value = s;
            return field.Value;
        }

        Label _CategoryTitle = new Label();
        HtmlSelect _ThisCategory = new HtmlSelect();

        Label _SrcTitle = new Label();
        Label _DescTitle = new Label();
        HtmlSelect _ThisSrc = new HtmlSelect();
        HtmlSelect _ThisDesc = new HtmlSelect();

        /// <summary>
        /// InitRow methods reuse _Tr for the row each is building. _MasterTable stays null until
        /// RenderContents creates it, so the InitRow methods only work after that.
        /// </summary>
        HtmlTableRow _Tr = null;
        HtmlTable _MasterTable = null;

        HtmlInputButton _btnAdd = new HtmlInputButton();
        HtmlInputButton _btnAddAll = new HtmlInputButton();
        HtmlInputButton _btnRemove = new HtmlInputButton();
        HtmlInputButton _btnRemoveAll = new HtmlInputButton();
        HtmlInputCheckBox _chkShowTreeChild = new HtmlInputCheckBox();

        #endregion

        #region Javascript代码

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Runs before RenderContents, so whatever is registered here under the
            // Control_SelectListBox key is in place before the markup that calls the
            // SelectListBox_ functions is written.
            ControlCommon.ResgiterJavascript(this.Page, GetType(), "Control_SelectListBox");
        }
                
        /// <summary>
        /// Returns true when strValue equals one entry of the comma-separated strList exactly;
        /// entries are not trimmed, so "12" matches "3,12,40" but not "3, 12,40".
        /// </summary>
        private bool CheckInList(string strValue, string strList)
        {
            string strOfField = strList;
            string[] arrStr = strOfField.Split(',');
            string s;

            // The guard tests SelectItems rather than strList. With nothing selected, splitting ""
            // would yield one empty entry, and a row whose value is empty would count as selected;
            // this returns false instead.
            if (this.SelectItems.Length != 0)
            {
                foreach (string str in arrStr)
                {
                    s = str;
                    if (strValue.Equals(s))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps raw markup in a Literal so it can sit between controls; InitRow03 uses it for the
        /// line breaks between the buttons.
        /// </summary>
        private Literal HtmlTag(string sHtml)
        {
            Literal literal = new Literal();
            literal.Text = sHtml;
            return literal;
        }

        #endregion

        #region 属性设置

        /// <summary>
        /// 设定或获取被选中的［ＩＤ列表］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取被选中的［ＩＤ列表］．")
        ]
        public string SelectItems
        {
            get
            {
                string s = "";
                // Before the first postback the field holds only what the setter stored; after
                // that, the posted form value wins so moves made in the browser are seen.
                if (this.Page.IsPostBack)
                { 
                    s = ReadPosted(this._ThisHidden01, "_hid01");
                }
                else
                {
                    s = this._ThisHidden01.Value;
                }
                // This null check guards the branches that read the HiddenField value.
                return s == null ? "" : s;
            }
            set
            {
                this._ThisHidden01.Value = value;
            }
        }

        /// <summary>
        /// 设定或获取被选中的［分类ＩＤ］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取被选中的［分类ＩＤ］．")
        ]
        public string SelectCategoryID
        {
            get
            {
                string s = "";
                // Same postback rule as SelectItems, reading the _hid02 form value.
                if (this.Page.IsPostBack)
                {
                    s = ReadPosted(this._ThisHidden02, "_hid02");
                }
                else
                {
                    s = this._ThisHidden02.Value;
                }
                return s == null ? "" : s;
            }
            set
            {
                this._ThisHidden02.Value = value;
            }
        }

        /// <summary>
        /// 设定或获取要绑定的［分类数据源］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取要绑定的［分类数据源］．")
        ]
        public DataTable CategorySrc
        {
            get
            {
                string s = "";
                DataTable dt = new DataTable();
                string text = "";
                string val = "";
                string family = "";

                // The table is rebuilt from the hidden string on every get. Its columns are named
                // by CategoryTextField and CategoryValueField, plus a fixed Family column;
                // DataTable rejects duplicate column names, so neither field may be named Family
                // or equal the other.
                dt.Columns.Add(this.CategoryTextField, text.GetType());
                dt.Columns.Add(this.CategoryValueField, val.GetType());
                dt.Columns.Add("Family", family.GetType());
                string str;
                if (this.Page.IsPostBack)
                {
                    s = ReadPosted(this._ThisHidden04, "_hid04");
                }
                else
                {
                    s = this._ThisHidden04.Value;
                }
                // An empty string yields a table with the three columns and no rows.
                if (s.Length != 0)
                {
                    foreach (string record in s.Split(new char[] { EndRecord }))
                    {
                        str = record;
                        text = str.Split(new char[] { EndField })[0];
                        val = str.Split(new char[] { EndField })[1];
                        // The third field is read only while ShowTreeChild is true; if a record
                        // lacks it, the catch leaves Family empty instead of throwing.
                        try
                        {
                            if (this.ShowTreeChild)
                                family = str.Split(new char[] { EndField })[2];
                            else
                                family = "";
                        }
                        catch
                        {
                            family = "";
                        }
                        dt.Rows.Add(new object[] { text, val, family });
                    }
                }
                return dt;
            }
            set
            {
                string s = "";
                // A null table stores an empty string, which the getter reads back as an empty
                // table.
                if (value != null)
                {
                    foreach (DataRow dr in value.Rows)
                    {
                        // EndRecord goes between records, not after the last, so reading back
                        // splits into exactly one part per row.
                        if (s.Length > 0) s += EndRecord;
                        // The second EndField is always written, so every record has three fields
                        // even when Family is left out. Family is written only if ShowTreeChild is
                        // already true when this setter runs, so set ShowTreeChild first.
                        s += dr[this.CategoryTextField].ToString() + EndField + dr[this.CategoryValueField].ToString() + EndField;
                        if(this.ShowTreeChild)
                            s+= dr["Family"].ToString() ;
                        else
                            s += "";
                    }
                }
                this._ThisHidden04.Value = s;
            }
        }
        
        /// <summary>
        /// 设定或获取要绑定的［主数据源］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取要绑定的［主数据源］．")
        ]
        public DataTable DataSrc
        {
            get
            {
                string s = "";
                DataTable dt = new DataTable();
                string text = "";
                string val = "";
                string categoryid = "";

                // Columns take their names from TextField, ValueField and CategoryIDField, which
                // must be set and distinct before this runs.
                dt.Columns.Add(this.TextField, text.GetType());
                dt.Columns.Add(this.ValueField, val.GetType());
                dt.Columns.Add(this.CategoryIDField, categoryid.GetType());
                string str;
                if (this.Page.IsPostBack)
                {
                    s = ReadPosted(this._ThisHidden03, "_hid03");
                }
                else
                {
                    s = this._ThisHidden03.Value;
                }
                if (s.Length != 0)
                {
                    foreach (string record in s.Split(new char[] { EndRecord }))
                    {
                        str = record;
                        text = str.Split(new char[] { EndField })[0];
                        val = str.Split(new char[] { EndField })[1];
                        // Indexes 0 to 2 expect the three fields the setter writes for every
                        // record.
                        categoryid = str.Split(new char[] { EndField })[2];

                        dt.Rows.Add(new object[] { text, val, categoryid});
                    }
                }
                return dt;
            }
            set
            {
                string s = "";
                if (value != null)
                {
                    foreach (DataRow dr in value.Rows)
                    {
                        if (s.Length > 0) s += EndRecord;
                        // A row with text "Apple", value "5" and category "2" becomes "Apple",
                        // EndField, "5", EndField, "2", with EndRecord placed before each
                        // following row.
                        s += dr[this.TextField].ToString() + EndField + dr[this.ValueField].ToString()
                            + EndField + dr[this.CategoryIDField].ToString();
                    }
                }
                this._ThisHidden03.Value = s;
            }
        }

        /// <summary>
        /// 设定或获取［分类标题］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取［分类标题］．")
        ]
        public string CategoryHeaderText
        {
            get
            {
                string text = (string)this.ViewState["CategoryHeaderText"];
                return text == null ? "" : text;
            }
            set
            {
                this.ViewState["CategoryHeaderText"] = value;
            }
        }

        /// <summary>
        /// 设定或获取分类列表中［显示内容］要绑定的数据字段．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取分类列表中［显示内容］要绑定的数据字段．")
        ]
        public string CategoryTextField
        {
            get
            {
                // Returns null when never set. The CategorySrc accessors and InitRow01 use this as
                // a column name, so it must be set before binding or rendering.
                String s = (String)ViewState["CategoryTextField"];
                return(s);
            }
            set
            {
                ViewState["CategoryTextField"] = value;
            }
        }

        /// <summary>
        /// 设定或获取分类列表中文本显示项对应的［值］要绑定的数据字段．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取分类列表中文本显示项对应的［值］要绑定的数据字段．")
        ]
        public string CategoryValueField
        {
            get
            {
                // Returns null when never set; it names the category value column, so it must be
                // set before binding or rendering.
                String s = (String)ViewState["CategoryValueField"];
                return(s);
            }
            set
            {
                ViewState["CategoryValueField"] = value;
            }
        }

        /// <summary>
        /// 设定或获取主数据源中［显示内容］要绑定的数据字段．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取主数据源中［显示内容］要绑定的数据字段．")
        ]
        public string TextField
        {
            get
            {
                // Returns null when never set; it names the main text column used by DataSrc and
                // InitRow03.
                String s = (String)ViewState["TextField"];
                return(s);
            }
            set
            {
                ViewState["TextField"] = value;
            }
        }

        /// <summary>
        /// 设定或获取主数据源中显示内容对应的［值］要绑定的数据字段．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取主数据源中显示内容对应的［值］要绑定的数据字段．")
        ]
        public string ValueField
        {
            get
            {
                // Returns null when never set; it names the main value column that InitRow03
                // checks against SelectItems.
                String s = (String)ViewState["ValueField"];
                return(s);
            }
            set
            {
                ViewState["ValueField"] = value;
            }
        }

        /// <summary>
        /// 设定或获取主数据源中显示内容对应的［分类ＩＤ］要绑定的数据字段．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取主数据源中显示内容对应的［分类ＩＤ］要绑定的数据字段．")
        ]
        public string CategoryIDField
        {
            get
            {
                // Returns null when never set; it names the column InitRow03 compares with
                // SelectCategoryID.
                String s = (String)ViewState["CategoryIDField"];
                return(s);
            }
            set
            {
                ViewState["CategoryIDField"] = value;
            }
        }

        /// <summary>
        /// 设定或获取［来源列表的标题］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取［来源列表的标题］．")
        ]
        public string SrcHeaderText
        {
            get
            {
                string text = (string)this.ViewState["SrcHeaderText"];
                return text == null ? "" : text;
            }
            set
            {
                this.ViewState["SrcHeaderText"] = value;
            }
        }

        /// <summary>
        /// 设定或获取［目标列表的标题］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        DefaultValue(""),
        Description("设定或获取［目标列表的标题］．")
        ]
        public string DescHeaderText
        {
            get
            {
                string text = (string)this.ViewState["DescHeaderText"];
                return text == null ? "" : text;
            }
            set
            {
                this.ViewState["DescHeaderText"] = value;
            }
        }

        /// <summary>
        /// 设定或获取［按钮的样式］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        Description("设定或获取［按钮的样式］．")
        ]
        public string ButtonStyle
        {
            get
            {
                string s = null;
                // Falls back to an 80px width only when nothing is stored; an explicit empty
                // string is kept, and InitRow03 then adds no style to the buttons.
                if (ViewState["ButtonStyle"] == null)
                    s = "Width:80px;";
                else
                    s = (String)ViewState["ButtonStyle"];
                return (s);
            }
            set
            {
                ViewState["ButtonStyle"] = value;
            }
        }

        /// <summary>
        /// 设定或获取［按钮的样式类］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        Description("设定或获取［按钮的样式类］．")
        ]
        public string ButtonCssClass
        {
            get
            {
                // Defaults to "button"; an explicit empty string leaves the class off all four
                // buttons.
                string s = ViewState["ButtonCssClass"] == null ? "button"
                    : (String)ViewState["ButtonCssClass"];
                return (s);
            }
            set
            {
                ViewState["ButtonCssClass"] = value;
            }
        }

        /// <summary>
        /// 设定或获取［来源列表的样式］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        Description("设定或获取［来源列表的样式］．")
        ]
        public string SrcStyle
        {
            get
            {
                // When this is empty, InitRow03 falls back to a 100% width style for the source
                // list.
                string s = ViewState["SrcStyle"] == null ? ""
                    : (String)ViewState["SrcStyle"];
                return (s);
            }
            set
            {
                ViewState["SrcStyle"] = value;
            }
        }

        /// <summary>
        /// 设定或获取［来源列表的样式类］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        Description("设定或获取［来源列表的样式类］．")
        ]
        public string SrcCssClass
        {
            get
            {
                string s = ViewState["SrcCssClass"] == null ? ""
                    : (String)ViewState["SrcCssClass"];
                return (s);
            }
            set
            {
                ViewState["SrcCssClass"] = value;
            }
        }

        /// <summary>
        /// 设定或获取［目标列表的样式］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        Description("设定或获取［目标列表的样式］．")
        ]
        public string DescStyle
        {
            get
            {
                // When this is empty, InitRow03 falls back to a 100% width style for the
                // destination list.
                string s = ViewState["DescStyle"] == null ? ""
                    : (String)ViewState["DescStyle"];
                return (s);
            }
            set
            {
                ViewState["DescStyle"] = value;
            }
        }

        /// <summary>
        /// 设定或获取［目标列表的样式类］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        Description("设定或获取［目标列表的样式类］．")
        ]
        public string DescCssClass
        {
            get
            {
                string s = ViewState["DescCssClass"] == null ? ""
                    : (String)ViewState["DescCssClass"];
                return (s);
            }
            set
            {
                ViewState["DescCssClass"] = value;
            }
        }

        /// <summary>
        /// 设定或获取［是否显示子类别样式类］．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        Description("设定或获取［是否显示子类别样式类］．")
        ]
        public string ShowTreeChildCssClass
        {
            get
            {
                // Defaults to "checkbox"; an explicit empty string leaves the class off the
                // checkbox.
                string s = ViewState["ShowTreeChildCssClass"] == null ? "checkbox"
                    : (String)ViewState["ShowTreeChildCssClass"];
                return (s);
            }
            set
            {
                ViewState["ShowTreeChildCssClass"] = value;
            }
        }

        /// <summary>
        /// 设定或获取是否显示子类选择框．
        /// </summary>
        [
        Category("Appearance"),
        Bindable(true),
        Localizable(true),
        Description("设定或获取是否显示子类选择框．")
        ]
        public bool ShowTreeChild
        {
            get
            {
                // Defaults to true when never set. It decides whether CategorySrc keeps the Family
                // field and whether InitRow01 shows the child checkbox.
                bool s = true;
                if (ViewState["ShowTreeChild"] == null)
                    s = true;
                else
                    s = (bool)ViewState["ShowTreeChild"];
                return (s);
            }
            set
            {
                ViewState["ShowTreeChild"] = value;
            }
        }
                
        #endregion

        #region HTML柱布局处理

        /// <summary>
        /// 初始化第一行的区域
        /// </summary>
        private void InitRow01()
        {
            HtmlTableCell td = null;
            Label lb = new Label();

            _CategoryTitle.Text = CategoryHeaderText;
            ListItem li = new ListItem();


            // These suffixes match the IDs that AddEventHandle passes to the client functions.
            _ThisCategory.ID = this.ID + "_ctl01";
            _chkShowTreeChild.ID = this.ID + "_chk01";

            // At design time the list holds only a single placeholder item with value -1.
            if (this.DesignMode)
            {
                _ThisCategory.Items.Clear();
                li.Text = "数据绑定";
                li.Value = "-1";
                _ThisCategory.Items.Add(li);
            }
            else
            {
                // The prompt item with value -1 always comes first, ahead of every bound category.
                li.Text = "请选择";
                li.Value = "-1";
                _ThisCategory.Items.Add(li);
                if (CategorySrc != null)
                {
                    // CategorySrc is parsed from the hidden string on each access, so this loop
                    // works on a freshly built table.
                    foreach (DataRow dr in CategorySrc.Rows)
                    {
                        li = new ListItem();
                        li.Text = dr[this.CategoryTextField].ToString();
                        li.Value = dr[this.CategoryValueField].ToString();
                        // The Family attribute is added only while ShowTreeChild is true, matching
                        // when CategorySrc fills that column.
                        if (this.ShowTreeChild)
                            li.Attributes.Add("Family", dr["Family"].ToString());
                        // Marks the item whose value equals SelectCategoryID exactly, so the
                        // chosen category stays selected across a round trip.
                        if (this.SelectCategoryID == li.Value) li.Selected = true;
                        _ThisCategory.Items.Add(li);
                    }
                }
            }
            // With child display off, the checkbox is hidden by style and unchecked and its label
            // is made invisible. The checkbox still stays in the markup and is still wired by
            // AddEventHandle.
            if (!this.ShowTreeChild)
            {
                _chkShowTreeChild.Attributes.Add("Style", "display:none;");
                _chkShowTreeChild.Checked = false;
                lb.Visible = false;
            }
            if (this.ShowTreeChildCssClass != "")
            {
                _chkShowTreeChild.Attributes.Add("Class", this.ShowTreeChildCssClass);
            }

            // All four hidden fields sit in this first cell, which spans the three columns of the
            // rows below.
            td = new HtmlTableCell();
            td.ColSpan = 3;
            td.Controls.Add(this._ThisHidden01);
            td.Controls.Add(this._ThisHidden02);
            td.Controls.Add(this._ThisHidden03);
            td.Controls.Add(this._ThisHidden04);
            td.Controls.Add(_CategoryTitle);
            td.Controls.Add(_ThisCategory);
            td.Controls.Add(_chkShowTreeChild);
            lb.Text = "显示子分类内容";
            td.Controls.Add(lb);
            _Tr = new HtmlTableRow();
            _Tr.Cells.Add(td);
            _MasterTable.Rows.Add(_Tr);
        }

        /// <summary>
        /// 初始化第二行的区域
        /// </summary>
        private void InitRow02()
        {
            HtmlTableCell td = null;
            HtmlTableCell td1 = null;
            HtmlTableCell td2 = null;

            _SrcTitle.Text = SrcHeaderText;
            _DescTitle.Text = DescHeaderText;

            // Title row: the middle cell stays empty, so the two titles sit over the two lists and
            // the button column is left blank.
            td = new HtmlTableCell();
            td.Controls.Add(_SrcTitle);

            td1 = new HtmlTableCell();

            td2 = new HtmlTableCell();
            td2.Controls.Add(_DescTitle);
            
             _Tr = new HtmlTableRow();
            _Tr.Cells.Add(td);
            _Tr.Cells.Add(td1);
            _Tr.Cells.Add(td2);

            _MasterTable.Rows.Add(_Tr);
        }

        /// <summary>
        /// 初始化第三行的区域
        /// </summary>
        private void InitRow03()
        {
            HtmlTableCell td = null;
            HtmlTableCell td1 = null;
            HtmlTableCell td2 = null;
            ListItem li = null;

            // These suffixes must match the IDs that AddEventHandle passes to the client
            // functions.
            _ThisSrc.ID = this.ID + "_ctl02";
            _ThisDesc.ID = this.ID + "_ctl03";

            // Both lists allow multiple selection and show eight rows.
            _ThisSrc.Multiple = true;
            _ThisDesc.Multiple = true;
            _ThisSrc.Size = 8;
            _ThisDesc.Size = 8;
            if (SrcStyle != "")
                _ThisSrc.Attributes.Add("Style", SrcStyle);
            else
                _ThisSrc.Attributes.Add("Style", "Width:100%;");
            if (SrcCssClass != "")
                _ThisSrc.Attributes.Add("class", SrcCssClass);
            if (DescStyle != "")
                _ThisDesc.Attributes.Add("Style", DescStyle);
            else
                _ThisDesc.Attributes.Add("Style", "Width:100%;");
            if (DescCssClass != "")
                _ThisDesc.Attributes.Add("class", DescCssClass);

            if (this.DesignMode)
            {
                _ThisSrc.Items.Clear();
                li = new ListItem();
                li.Text = "数据绑定";
                li.Value = "-1";
                _ThisSrc.Items.Add(li);

                _ThisDesc.Items.Clear();
                li = new ListItem();
                li.Text = "数据绑定";
                li.Value = "-1";
                _ThisDesc.Items.Add(li);
            }
            else
            {
                if (this.DataSrc != null)
                {
                    // Each row goes to at most one list. Rows whose value is in SelectItems go to
                    // the destination whatever their category; other rows go to the source only if
                    // their trimmed category ID equals SelectCategoryID. With SelectItems "5,7"
                    // and category "2", row (A,5,3) goes right, (B,6,2) goes left and (C,8,3)
                    // appears in neither list.
                    foreach (DataRow dr in this.DataSrc.Rows)
                    {
                        if (this.CheckInList(dr[this.ValueField].ToString(), this.SelectItems))
                        {
                            li = new ListItem();
                            li.Text = dr[this.TextField].ToString();
                            li.Value = dr[this.ValueField].ToString();
                            // Items in both lists carry their row's category ID under the
                            // CategoryIDFiledName attribute.
                            li.Attributes.Add(CategoryIDFiledName, dr[this.CategoryIDField].ToString());
                            _ThisDesc.Items.Add(li);
                        }
                        else
                        {
                            if (dr[this.CategoryIDField].ToString().Trim() == this.SelectCategoryID.Trim())
                            {
                                li = new ListItem();
                                li.Text = dr[this.TextField].ToString();
                                li.Value = dr[this.ValueField].ToString();
                                li.Attributes.Add(CategoryIDFiledName, dr[this.CategoryIDField].ToString());
                                _ThisSrc.Items.Add(li);
                            }
                        }
                    }
                }
            }

            // Button IDs follow the same pattern of control ID plus suffix as the other parts.
            this._btnAdd.ID = this.ID + "_btnAdd";
            this._btnAddAll.ID = this.ID + "_btnAddAll";
            this._btnRemove.ID = this.ID + "_btnRemove";
            this._btnRemoveAll.ID = this.ID + "_btnRemoveAll";

            this._btnAdd.Value = " 添  加 > ";
            this._btnAddAll.Value = "全部添加>>";
            this._btnRemove.Value = " < 删  除 ";
            this._btnRemoveAll.Value = "<<全部删除";

            // An empty ButtonStyle or ButtonCssClass leaves that attribute off all four buttons.
            if (this.ButtonStyle != "")
            {
                this._btnAdd.Attributes.Add("style", this.ButtonStyle);
                this._btnAddAll.Attributes.Add("style", this.ButtonStyle);
                this._btnRemove.Attributes.Add("style", this.ButtonStyle);
                this._btnRemoveAll.Attributes.Add("style", this.ButtonStyle);
            }

            if (this.ButtonCssClass != "")
            {
                this._btnAdd.Attributes.Add("class", this.ButtonCssClass);
                this._btnAddAll.Attributes.Add("class", this.ButtonCssClass);
                this._btnRemove.Attributes.Add("class", this.ButtonCssClass);
                this._btnRemoveAll.Attributes.Add("class", this.ButtonCssClass);
            }

            td = new HtmlTableCell();
            // Each list column gets half of what remains after 100 units are set aside for the
            // buttons, taking Width.Value as pixels whatever its unit: the toolbox default of
            // 200px gives 50px per list.
            td.Width = (((this.Width.Value-100)/2)+"px");
            td.Controls.Add(_ThisSrc);

            td1 = new HtmlTableCell();
            td1.Align = "center";
            td1.Controls.Add(_btnAdd);
            td1.Controls.Add(HtmlTag("<br>"));
            td1.Controls.Add(_btnAddAll);
            td1.Controls.Add(HtmlTag("<br>"));
            td1.Controls.Add(_btnRemove);
            td1.Controls.Add(HtmlTag("<br>"));
            td1.Controls.Add(_btnRemoveAll);
            
            td2 = new HtmlTableCell();
            td2.Width = (((this.Width.Value - 100) / 2) + "px");
            td2.Controls.Add(_ThisDesc);
                        
            _Tr = new HtmlTableRow();
            _Tr.Height = "100%";
            _Tr.Cells.Add(td);
            _Tr.Cells.Add(td1);
            _Tr.Cells.Add(td2);

            _MasterTable.Rows.Add(_Tr);
        }

        /// <summary>
        /// 增加事件
        /// </summary>
        private void AddEventHandle()
        {
            // Builds one JavaScript argument list of eight quoted element IDs in a fixed order:
            // the checkbox, the category list, the source list, the destination list, then hidden
            // fields 01 to 04. Every handler gets this same list, so a suffix change must be made
            // both here and where that element's ID is set.
            string objs = "'"+this.ID + "_chk01', '" + this.ID + "_ctl01', '"
                + this.ID + "_ctl02', '" + this.ID + "_ctl03', '"
                + this.ID + "_hid01', '" + this.ID + "_hid02', '"
                + this.ID + "_hid03', '" + this.ID + "_hid04'";
            // The category list's onchange and the checkbox's onclick call the same function.
            string setFunction = "return SelectListBox_CategoryChange({0});".Replace("{0}", objs);
            this._ThisCategory.Attributes.Add("onchange", setFunction);
            this._chkShowTreeChild.Attributes.Add("onclick", setFunction);

            // Each button's onclick returns the result of its own SelectListBox_ function.
            setFunction = "return SelectListBox_btnAdd_Click({0});".Replace("{0}", objs);
            this._btnAdd.Attributes.Add("onclick", setFunction);

            setFunction = "return SelectListBox_btnAddAll_Click({0});".Replace("{0}", objs);
            this._btnAddAll.Attributes.Add("onclick", setFunction);

            setFunction = "return SelectListBox_btnRemove_Click({0});".Replace("{0}", objs);
            this._btnRemove.Attributes.Add("onclick", setFunction);

            setFunction = "return SelectListBox_btnRemoveAll_Click({0});".Replace("{0}", objs);
            this._btnRemoveAll.Attributes.Add("onclick", setFunction);
        }
        #endregion
        
        #region Html输出
        protected override void RenderContents(HtmlTextWriter output)
        {
            try
            {
                
                // The whole table is built afresh during rendering and rendered directly rather
                // than added to the control tree. Every child ID is the control's ID plus a
                // suffix, so two instances on a page need distinct IDs.
                _MasterTable = new HtmlTable();
                _MasterTable.ID = this.ID+"_tblMain";
                // Hidden field IDs are assigned here, before InitRow01 places the fields in the
                // first cell; their suffixes match the ones ReadPosted is called with.
                _ThisHidden01.ID = this.ID + "_hid01";
                _ThisHidden02.ID = this.ID + "_hid02";
                _ThisHidden03.ID = this.ID + "_hid03";
                _ThisHidden04.ID = this.ID + "_hid04";
                // Row order on the page follows call order, because each call appends its row to
                // _MasterTable.
                InitRow01();
                InitRow02();
                InitRow03();

                // Wiring only sets attributes on controls already built, so it must come before
                // RenderControl.
                AddEventHandle();

                // Table size comes from the control's Width and Height, each value joined with the
                // unit name ControlCommon.GetUnitTypeName gives for its unit type.
                _MasterTable.Width = Width.Value + ControlCommon.GetUnitTypeName(Width.Type);
                _MasterTable.Height = Height.Value + ControlCommon.GetUnitTypeName(Height.Type);
                _MasterTable.CellPadding = 0;
                _MasterTable.CellSpacing = 1;

                // Carries the control's own Style and CssClass over to the table.
                ControlCommon.CopyStyle(_MasterTable.Style, Style);
                if (CssClass != null && CssClass != "")
                {
                    _MasterTable.Attributes.Add("class", CssClass);
                }
                _MasterTable.RenderControl(output);
                output.WriteLine();
            }
            catch (Exception ex)
            {
                // Any exception while building or rendering is written into the page as text
                // instead of propagating.
                output.Write(ex.ToString());
            }

        }

        #endregion
    }

}
