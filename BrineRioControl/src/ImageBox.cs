/*
 * A WebControl that renders a hidden field, a text box, a select button and a preview image for
 * choosing an image path. The chosen path travels in the hidden field: on postback the Value
 * getter reads it back once from the request form, using the same ID that RenderContents gives the
 * field. Caption, width and thumbnail flag live in ViewState, while Value is kept only in the
 * hidden field. Client event handlers on the text box and button receive the hidden field's ID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace BrineRio.Control
{
    /// <summary>
    /// 简介：这是一个能通过Web图片浏览器文本框控件。通过设置ShowSelect属性可以显示是否同时显示缩略图。
    /// 用法：<ServerControl:ImageBox id="ImageBox1" runat="server" ShowSelect="false" BoxWidth="300px"></ServerControl:ImageBox>
    /// 属性：ShowSelect 是否显示选择后的图片
    /// BoxWidth 文本输入框的宽度
    /// </summary>
    [ToolboxData("<{0}:ImageBox runat=server ShowSelect=\"false\" BoxWidth=\"300px\"></{0}:ImageBox>"),
    DefaultProperty("Value")]
    public class ImageBox : System.Web.UI.WebControls.WebControl
    {
        /// <summary>
		/// 存储选择本地文件路径的控件
		/// </summary>
		private HiddenField _ThisHidden01 = new HiddenField();

		/// <summary>
		/// 是否已读取回发的值或已设置值
		/// </summary>
		private bool _ValueLoaded = false;


		/// <summary>
		/// 初始化ImageBox类
		/// </summary>
		public ImageBox()
        {

        }

        /// <summary>
		/// 获取或设置选择按钮的标题.
		/// </summary>
		[Bindable(true),
		Category("Appearance"),
		DefaultValue(""),
		Localizable(true),
		Description("获取或设置选择按钮的标题.")]
		public string Text
		{
			get
			{
				string ss = (string)ViewState["Text"];
				// With nothing stored in ViewState, a fixed default caption is returned, so the
				// button is never blank.
				return ss == null ? "选择图片" : ss;
			}
			set
			{
				ViewState["Text"] = value;
			}
		}
		/// <summary>
		/// 获取或设置控件中图片的URL.
		/// </summary>
		[Bindable(true),
		Category("Appearance"),
		DefaultValue(""),
		Localizable(true),
		Description("获取或设置控件中图片的URL.")]
		public string Value
		{
            get
            {
                string ss = "";
				// The form is read only on the first get of a postback. After that, or after code
				// has assigned Value, the field's current content wins, so a value set in code is
				// not overwritten by the posted one.
				if(this.Page.IsPostBack && !_ValueLoaded)
				{
					// The key ID + "_hid01" matches the ID the hidden field gets in
					// RenderContents.
					string posted = System.Web.HttpContext.Current.Request.Form[this.ID + "_hid01"];
					// If the key is absent from the form, the field keeps its existing value, but
					// the flag is still set so the form is not read again.
					if (posted != null)
					{
						_ThisHidden01.Value = posted;
					}
					_ValueLoaded = true;
					ss = _ThisHidden01.Value;
				}
                else
                {
                    ss = _ThisHidden01.Value;
                }

                // Null becomes an empty string, so callers such as RenderContents can take Length
                // safely.
                return ss == null ? "" : ss;
            }
			set
			{
				_ThisHidden01.Value = value;
				// Setting the flag here stops a later postback read from replacing the assigned
				// value.
				_ValueLoaded = true;
			}
		}

		/// <summary>
		/// 获取或设置控件中输入框的宽度.
		/// </summary>
		[Bindable(true),
		Category("Appearance"),
		DefaultValue(""),
		Localizable(true),
		Description("获取或设置控件中输入框的宽度.")]
		public string BoxWidth
		{
			get
			{
                string ss = (string)ViewState["BoxWidth"];
				
				// This may return null. RenderContents checks for null and blank before using it.
				return ss;
			}
			set
			{
				ViewState["BoxWidth"] = value;
			}
		}
		/// <summary>
		/// 获取或设置是否显示缩略图.
		/// </summary>
		[Bindable(true),
		Category("Appearance"),
		DefaultValue(false),
		Localizable(true),
		Description("获取或设置是否显示缩略图.")]
		public bool ShowSelect
        {
            get
            {
                // Unset defaults to false, which hides the preview image.
                bool b = false;
                if(ViewState["ShowSelect"] != null)
                {
                    b = (bool)ViewState["ShowSelect"];
                }
                return b;
            }
            set
            {
                ViewState["ShowSelect"] = value;
            }
        }

        /// <summary>
        /// 注册客户端脚本
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(System.EventArgs e)
        {
            
            base.OnPreRender(e);
            // The script is registered under the key "Control_ImageBox" for this control type.
            ControlCommon.ResgiterJavascript(this.Page, this.GetType(), "Control_ImageBox");
        }

        /// <summary>
        /// 呈现主体
        /// </summary>
        /// <param name="output"></param>
        protected override void RenderContents(HtmlTextWriter  output)
        {
            // The child controls are built fresh on each render and are not added to Controls, so
            // only their markup exists.
            System.Web.UI.HtmlControls.HtmlInputText _Text01 = new System.Web.UI.HtmlControls.HtmlInputText();
            System.Web.UI.HtmlControls.HtmlInputButton _FileButton01 = new System.Web.UI.HtmlControls.HtmlInputButton();
            System.Web.UI.HtmlControls.HtmlImage _HtmlImage01 = new System.Web.UI.HtmlControls.HtmlImage();



            _ThisHidden01.ID = this.ID + "_hid01";
            // Calling the Value getter here also performs the one-time postback read.
            _ThisHidden01.Value = this.Value;


            _Text01.ID = this.ID + "_ctl01";
            _Text01.Value = this.Value;
            if ((BoxWidth != null) && (BoxWidth.Trim() != ""))
            {
                // A freshly created input has no width style, so normally the Add branch runs.
                if (_Text01.Style["Width"] != null)
                {
                    _Text01.Style["Width"] = BoxWidth;
                }
                else
                {
                    _Text01.Style.Add("Width", BoxWidth);
                }
            }
            // Each text box handler gets the hidden field's ID, so client code can keep the posted
            // value in step with what is typed.
            _Text01.Attributes.Add("onfocus", "return ImageBox_OnFocus('" + _ThisHidden01.ID + "');");
            _Text01.Attributes.Add("onfocusout", "return ImageBox_OnFocusOut('" + _ThisHidden01.ID + "');");
            _Text01.Attributes.Add("onchange", "return ImageBox_OnChange('" + _ThisHidden01.ID + "');");
            _Text01.Attributes.Add("onkeydown", "return ImageBox_OnKeyDown('" + _ThisHidden01.ID + "');");
            
            
            _FileButton01.ID = this.ID + "_ctl02";
            _FileButton01.Value = this.Text;
            _FileButton01.Attributes.Add("class", "button");
            _FileButton01.Attributes.Add("onclick", "ImageBoxButton_Click('" 
                                                        + _Text01.ID
                                                        + "', '"
                                                        + _ThisHidden01.ID
                                                        + "');");
            
            _HtmlImage01.ID = this.ID + "_ctl01View";
            _HtmlImage01.Src = this.Value;
            // The image is hidden when thumbnails are off or no path is set, yet it is still
            // rendered.
            if (!ShowSelect || this.Value.Length <= 0)
            {
                _HtmlImage01.Attributes.Add("Style", "display:none;");
            }

            _ThisHidden01.RenderControl(output);
            _Text01.RenderControl(output);
            _FileButton01.RenderControl(output);

            output.Write("<br>");
            
            if (!this.DesignMode)
            {
                // Outside design mode the base virtual path is prefixed to Value. For example,
                // "/site/" plus "img/a.jpg" gives "/site/img/a.jpg", while the designer keeps the
                // bare value.
                _HtmlImage01.Src = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + this.Value;
            }

            _HtmlImage01.RenderControl(output);
        }
    }
}
