/*
 * Renders a row of cascading drop-down lists for picking one node of a tree of areas. Each node
 * carries text, value, parent, level and a family string that RenderContents splits on commas. The
 * DataSource setter flattens a table into a delimited string in a hidden field, and the getter
 * rebuilds a table from that string, preferring the posted copy. RenderContents reads that table
 * and AreaID, builds one select per level, preselects the chosen path and emits three hidden
 * fields whose ids are handed to the client-side AreaBox_SelectChange handler.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using BrineRio.Common;

namespace BrineRio.Control
{
    [ToolboxData("<{0}:AreaBox Runat=\"server\" />")]
    public class AreaBox : System.Web.UI.WebControls.WebControl
    {
        /// <summary>
        /// Fixed column names for the level and family columns. Unlike the three configurable
        /// fields, these must exist under exactly these names in the table the DataSource setter
        /// reads.
        /// </summary>
        private const string LevelField = "Level";
        private const string FamilyField = "Family";
        /// <summary>
        /// Separators of the serialised data. EndField ends every field, including the last one of
        /// a record, and EndRecord joins records, so field text must not contain either character.
        /// </summary>
        private const char EndField = 'þ';
        private const char EndRecord = 'ÿ';

        #region 内部成员变量
            /// <summary>
            /// Hidden field 01 carries the serialised tree, 02 the number of levels and 03 the
            /// selected AreaID. They are never added to Controls: RenderContents gives them IDs and
            /// renders them by hand, and the getters read them back from Request.Form under those
            /// same IDs.
            /// </summary>
            HiddenField _ThisHidden01 = new HiddenField();
            HiddenField _ThisHidden02 = new HiddenField();
            HiddenField _ThisHidden03 = new HiddenField();
            /// <summary>
            /// Filled with one select per level during RenderContents, then rendered in order as
            /// cells of a single table row.
            /// </summary>
            List<HtmlSelect> _ThisSelect = new List<HtmlSelect>();
        #endregion

        #region 外部属性信息
            [Category("Appearance")]
            [Bindable(true)]
            [DefaultValue("")]
            [Localizable(true)]
            [Description("设置或获取 绑定[值]的字段名．")]
            public string ValueField
            {
                // An unset field name reads as an empty string. The values in this column must be
                // integer text, since GetCurRow converts them with Convert.ToInt32.
                get
                {
                    String sValueField = (String)ViewState["ValueField"];
                    return ((sValueField == null) ? "" : sValueField);
                }
                set
                {
                    this.ViewState["ValueField"] = value;
                }
            }

            [Bindable(true)]
            [Category("Appearance")]
            [DefaultValue("")]
            [Localizable(true)]
            [Description("设置或获取 绑定[显示内容]的字段名．")]
            public string TextField
            {
                get
                {
                    String sTextField = (String)ViewState["TextField"];
                    return ((sTextField == null) ? "" : sTextField);
                }
                set
                {
                    this.ViewState["TextField"] = value;
                }
            }
            
            /// <summary>
            /// Parent values are compared both as integers and as strings against the parts of the
            /// family path, so they must be plain integer text with no padding.
            /// </summary>
            [Description("设置或获取 绑定[父结点]的字段名．")]
            [DefaultValue("")]
            [Localizable(true)]
            [Bindable(true)]
            [Category("Appearance")]
            public string ParentField
            {
                get
                {
                    String sParentField = (String)ViewState["ParentField"];
                    return ((sParentField == null) ? "" : sParentField);
                }
                set
                {
                    this.ViewState["ParentField"] = value;
                }
            }
        

        #endregion

        #region HTML 对象生成函数
            // 获取%Value%的值在%strList%列表中是否存在
            //     存在: true
            //     不存在: false
            private bool CheckInList(String strValue, String strList)
            {
                // Exact, case-sensitive match against each comma-separated piece. For example, "3"
                // is found in "1,3,5" but not in "1,33".
                foreach (string value in strList.Split(','))
                    if (strValue.Equals(value))
                        return true;
                return false;
            }
            //根据传入的html字符串,构造对象
            private Literal HtmlTag(String sHtml)
            {
                  // Wraps raw markup in a Literal so it can be placed into a control tree as-is.
                  Literal l = new Literal();
                  l.Text = sHtml;
                  return l;
            }
            

            //获取数据源的最大的等级
            private int GetMaxLevel(DataTable src)
            {
                // Returns the highest level plus one, which is the number of select boxes to
                // build. Levels 0, 1 and 2 give 3, and an empty table gives 0.
                int nMaxlevel = 0;
                foreach (DataRow item in src.Rows)
                {
                    int nLevel = (Convert.ToInt32( item[LevelField] )) + 1;
                    if ( nLevel > nMaxlevel)
                        nMaxlevel = nLevel;
                }

                return nMaxlevel;
            }


            //获取当前行的数据
            private DataRow GetCurRow(DataTable src, int SelID )
            {
                DataRow CurRow = null;

                // Scans every row without stopping, so if several rows share SelID the last one
                // wins. Returns null when none matches.
                foreach (DataRow item in src.Rows)
                {
                    int iValue = Convert.ToInt32(item[ValueField]);
                    if ( iValue == SelID )
                        CurRow = item;
                }

                return CurRow;              
            }
            
        #endregion    
        
        #region 设置或获取绑定的数据
            [Bindable(true)]
            [Localizable(true)]
            [Description("设定或获取要绑定的［主数据源］．")]
            [Category("Appearance")]
            [DefaultValue("")]
            public DataTable DataSource
            {
                get
                {
                    // Each read builds a new five-column table whose columns all hold strings,
                    // named by TextField, ValueField, ParentField, Level and Family.
                    string sData = "";    //定义输入的值
                    DataTable Src = new DataTable();

                    string StrText = "";
                    string StrValue = "";
                    string StrParent = "";
                    string StrLevel = "";
                    string StrFamily = ""; 
                    
                    //创建表结构
                    Src.Columns.Add(TextField,StrText.GetType());
                    Src.Columns.Add(ValueField, StrValue.GetType());
                    Src.Columns.Add(ParentField, StrParent.GetType());
                    Src.Columns.Add(LevelField, StrLevel.GetType());
                    Src.Columns.Add(FamilyField, StrFamily.GetType());
                    
                    // On postback the posted hidden field takes precedence and is copied back into
                    // _ThisHidden01, so it is rendered again. Otherwise, or if the field was not
                    // posted, the value set earlier in this request is used.
                    if (Page.IsPostBack)
                    {
                        sData = HttpContext.Current.Request.Form[this.UniqueID + "_hid01"];
                        if (sData != null)
                            _ThisHidden01.Value = sData;
                        else
                            sData = _ThisHidden01.Value;
                    }
                    else
                        sData = _ThisHidden01.Value;
                    
                        
                    
                    if ( sData.Length != 0)
                    {
                        // Each record must split into at least five pieces, or indexing throws. A
                        // record of North, 3, 0, 0 and "," each followed by EndField splits into
                        // six pieces, and the empty sixth piece is ignored.
                        foreach (string RecordList in sData.Split(EndRecord))
                        {
                            StrText = RecordList.Split(EndField)[0];
                            StrValue = RecordList.Split(EndField)[1];
                            StrParent = RecordList.Split(EndField)[2];
                            StrLevel = RecordList.Split(EndField)[3];
                            StrFamily = RecordList.Split(EndField)[4];

                            Src.Rows.Add(StrText, StrValue, StrParent, StrLevel, StrFamily);


                        }
                    }
                    

                    return Src;
                }
                set
                {
                    // Serialises the table returned by utils.OrderData(value, true, true), in that
                    // table's row order, into _ThisHidden01. Nothing else keeps the table, so the
                    // getter sees only what this string holds.
                    String sData = "";
                    if (value != null)
                    { 
                        //对数据进行处理
                        DataTable Tmp = utils.OrderData(value, true, true);

                        // Level is stored one lower than in the source. A source level of 1
                        // becomes 0, which places the row in the first select box.
                        foreach (DataRow item in Tmp.Rows)
                        {
                            if ( sData.Length > 0)
                                sData += EndRecord;
                            sData = sData + item[TextField].ToString() 
                                          + EndField
                                          + item[ValueField].ToString() 
                                          + EndField
                                          + item[ParentField].ToString() 
                                          + EndField
                                          + (Convert.ToInt32( item[LevelField] )-1).ToString() 
                                          + EndField
                                          + item[FamilyField].ToString()
                                          + EndField;
                        }
                    }
                    else
                    {
                        // With null, a single placeholder record is stored with value -1, parent
                        // 0, level 0 and family ",". GetMaxLevel then returns 1, so one select is
                        // rendered.
                        sData = "请选择" + EndField + "-1" + EndField + "0" + EndField + "0" + EndField + "," + EndField;
                    }

                    //给隐藏控件赋值
                     _ThisHidden01.Value = sData;
                }
            }

            [Category("Appearance")]
            [Bindable(true)]
            [Description("设定或获取被选中的［AreaID］．")]
            [Localizable(true)]
            [DefaultValue(-1)]
            public int AreaID
            {
                get
                {
                    // On postback the posted _hid03 value wins and is copied into the hidden
                    // field. Convert.ToInt32 turns a missing field into 0 and throws on
                    // non-numeric text. Otherwise the value given to the setter is parsed.
                    int nValue = -1;
                    if (Page.IsPostBack)
                    {
                        nValue = Convert.ToInt32(HttpContext.Current.Request.Form[this.UniqueID + "_hid03"]);
                        _ThisHidden03.Value = nValue.ToString();
                    }
                    else
                        nValue = Convert.ToInt32( _ThisHidden03.Value);

                    return nValue;
                }
                set
                {
                    _ThisHidden03.Value = value.ToString();
                }
            }
        #endregion



        #region Http 处理事件
            /// <summary>
            /// 加载所需的JavaScript
            /// </summary>
            /// <param name="e"></param>
            protected override void OnPreRender(EventArgs e)
            {
                // Registers the embedded Control_AreaBox script once per page before rendering, so
                // the include is in place when the select boxes are written.
                base.OnPreRender(e);
                
                ControlCommon.ResgiterJavascript(this.Page, this.GetType(), "Control_AreaBox");
            }
            
            // 这个方法控制用户在服务器上看到的界面内容.
            protected override void RenderContents(HtmlTextWriter output)
            {
                try
                {
                    // 数据源
                    DataTable Src = null;
                    DataRow TmpRow = null;
                    int nMaxlevel = 0;
                    int i = 0;
                    String Family = "";

                    //默认值. 
                    string[] TmpValue = {"0"};

                    // In the designer, a single dummy select stands in for the bound lists.
                    if (DesignMode)
                    {
                        //先放一个假的数据下去
                        HtmlSelect TmpSel = new HtmlSelect();
                        ListItem li = new ListItem();
                        li.Text = "数据绑定";
                        TmpSel.Items.Add(li);
                        TmpSel.RenderControl(output);

                    }
                    else 
                    {
                        // The IDs are fixed before anything else is built, because the onchange
                        // handler strings and the form keys read by DataSource and AreaID are all
                        // built from these names.
                        _ThisHidden01.ID = this.UniqueID + "_hid01";
                        _ThisHidden02.ID = this.UniqueID + "_hid02";
                        _ThisHidden03.ID = this.UniqueID + "_hid03";

                        Src = this.DataSource;

                        if ((Src != null) && (Src.Rows.Count > 0))
                        {
                            nMaxlevel = GetMaxLevel(Src);

                            TmpRow = GetCurRow(Src, this.AreaID);
                            if (TmpRow != null)
                            {
                                // Builds the selected path from "0" (the root parent), the row's
                                // Family text and AreaID. If area 12 has Family ",3,", this gives
                                // "0,3,12". If some row has 12 as its parent, ",-1" is appended so
                                // one more level is shown with nothing selected.
                                Family = "0" + TmpRow[FamilyField].ToString() + AreaID;
                                foreach (DataRow item in Src.Rows)
                                {
                                    if (Convert.ToInt32(item[ParentField]) == AreaID)
                                    {
                                        Family += ",-1";
                                        break;
                                    }
                                }
                            }
                            else
                                Family = "0," + AreaID;

                            // TmpValue[i] is the parent whose children fill box i, and
                            // TmpValue[i+1] is the child to select in it. With "0,3,12,-1", boxes
                            // 0 to 2 show the children of 0, 3 and 12, with 3 and 12 selected in
                            // the first two.
                            TmpValue = Family.Split(',');

                            // The level count reaches the client in _ThisHidden02, and it is
                            // written only when the table has rows. With no rows nMaxlevel stays 0
                            // and no boxes are built.
                            _ThisHidden02.Value = nMaxlevel.ToString();
                        }

                        //故村坝提取出来后进行显示.
                        for ( i = 0; i < nMaxlevel;i++ )
                        { 
                            ListItem li;
                            HtmlSelect Curbox = new HtmlSelect();
                            // Box ids are UniqueID + "_Sel_" + level, the same prefix and index
                            // that are passed to the client handler.
                            Curbox.ID = this.UniqueID + "_Sel_" + i.ToString();
                            li = new ListItem();
                            li.Text = "请选择";
                            li.Value = "-1";
                            // Every box starts with a placeholder item of value -1, which is shown
                            // when no data item is marked selected.
                            Curbox.Items.Add(li);

                            // Boxes at or beyond the last path entry are still emitted, but hidden
                            // with an inline style and holding only the placeholder.
                            if ( i >= (TmpValue.Length-1))
                            {
                                Curbox.Attributes.Add("Style", "display:none;");
                            }
                            else
                            {
                                foreach (DataRow item in Src.Rows)
                                {

                                    // A row goes into box i only if its level is i and its parent
                                    // text equals TmpValue[i]. The parent comparison is on
                                    // strings.
                                    if (i == Convert.ToInt32(item[LevelField]))
                                    {
                                        if (TmpValue[i] == item[ParentField].ToString())
                                        {
                                            li = new ListItem();

                                            li.Text = item[TextField].ToString();
                                            li.Value = item[ValueField].ToString();

                                            if (li.Value == TmpValue[i + 1])
                                            {
                                                li.Selected = true;
                                            }
                                            Curbox.Items.Add(li);
                                        }

                                    }
                                }
                            }

                            // The handler receives the select-id prefix, this box's level and the
                            // ids of the three hidden fields.
                            Curbox.Attributes.Add("onchange",
                                                  "return AreaBox_SelectChange('" + this.UniqueID + "_Sel_','" + i + "', '" + 
                                                                                     _ThisHidden01.ID + "', '" + 
                                                                                     _ThisHidden02.ID + "', '" + 
                                                                                     _ThisHidden03.ID + "');");

                            _ThisSelect.Add(Curbox);
                        }

                        // The hidden fields are written before, and outside, the table of selects.
                        _ThisHidden01.RenderControl(output);
                        _ThisHidden02.RenderControl(output);
                        _ThisHidden03.RenderControl(output);

                        output.Write("<table border=\"0px\" cellpadding=\"0\" cellspacing=\"0\">\n");
                            output.Write("<tr>\n");
                                foreach (HtmlSelect item in _ThisSelect)
                                {
                                    output.Write("<td>");
                                    item.RenderControl(output);
                                    output.Write("</td>");
                                }
                            output.Write("</tr>\n");
                        output.Write("</table>\n");
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception during rendering is written into the page as text instead of
                    // the control's markup.
                    output.Write(ex.ToString());
                }
            }
        #endregion
    }
}
