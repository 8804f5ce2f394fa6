/*
 * Renders a help image whose Title attribute packs a header, colored body text and a hideselects
 * flag into bracketed fields. OnPreRender passes the page, the control's type and the key
 * Control_HelpCtrl to ControlCommon.ResgiterJavascript, and this runs before RenderContents writes
 * the image. Settings are kept in ViewState, so they survive postbacks. When unset, ImageURL and
 * FontColor read as empty strings, while Header and Text read as a single space.
 */
#region Using namespace

using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

#endregion

namespace BrineRio.Control
{
    /// <summary>
    /// 显示帮助的文件名，以图片作为目标，标题等由控件指定
    /// </summary>
    [ToolboxData("<{0}:HelpCtrl runat=\"server\" ImageURL=\"images/help.gif\" Header=\"No Head Name;\" FontColor=\"red\" Text=\"\"></{0}:HelpCtrl>")]
    public class HelpCtrl : WebControl
    {
        /// <summary>
        /// 显示小图标路径，默认是images/help.gif
        /// </summary>
        [Bindable(true), DefaultValue("images/help.gif"), Category("Appearance"), Description("控件内等级显示用的图片路径."), Localizable(true)]
        public string ImageURL
        {
            // An unset value yields "", not images/help.gif, because the DefaultValue attribute
            // only guides the designer and never assigns a value.
            get
            {
                string strValue = "";
                if (ViewState["ImageURL"] != null)
                    strValue = (string)ViewState["ImageURL"];
                return strValue;
            }
            set
            {
                ViewState["ImageURL"] = value;
            }
        }
        /// <summary>
        /// 显示文本字符串显示颜色
        /// </summary>
        [Bindable(true), DefaultValue("red"), Category("Appearance"), Description("控件内等级显示用的FontColor."), Localizable(true)]
        public string FontColor
        {
            get
            {
                string strValue = "";
                if (ViewState["FontColor"] != null)
                    strValue = (string)ViewState["FontColor"];
                return strValue;
            }
            set
            {
                ViewState["FontColor"] = value;
            }
        }

        /// <summary>
        /// 文本显示标题
        /// </summary>
        [Bindable(true), DefaultValue(""), Category("Appearance"), Description("控件内等级显示用的Header."), Localizable(true)]
        public string Header
        {
            get
            {
                string strValue = "";
                // An unset header becomes a single space, so the Title reads header=[ ] rather
                // than header=[].
                if (ViewState["_Header"] != null)
                {
                    strValue = (string)ViewState["_Header"];
                }
                else
                    strValue = " ";
                return strValue;
            }
            set
            {
                ViewState["_Header"] = value;
            }
        }
        [Bindable(true), DefaultValue(true), Category("Appearance"), Description("控件内等级显示用的HideSelects."), Localizable(true)]
        public bool HideSelects
        {
            // The getter returns true whatever was assigned, and rendering writes hideselects=[on]
            // as a literal regardless of this property.
            get
            {
                return true;
            }
            set
            {
                ViewState["_hideselects"] = value;
            }
        }

        /// <summary>
        /// 显示的文本标题
        /// </summary>
        [Bindable(true), DefaultValue(""), Category("Appearance"), Description("控件内等级显示用的Text."), Localizable(true)]
        public string Text
        {
            get
            {
                // As with Header, an unset value reads as a single space, which gives body=[<font
                // color='red'> </font>] when FontColor is red.
                string strValue = "";
                if (ViewState["Text"] != null)
                {
                    strValue = (string)ViewState["Text"];
                }
                else
                    strValue = " ";
                return strValue;
            }
            set
            {
                ViewState["Text"] = value;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // This runs during pre-render, so the call is made before RenderContents writes the
            // image.
            ControlCommon.ResgiterJavascript(this.Page, this.GetType(), "Control_HelpCtrl");
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            string imgsrc = ImageURL;
            HtmlImage image = null;

            try
            {
                if (DesignMode == false)
                {
                    // When Visible is false, this method writes nothing.
                    if (Visible == true)
                    {
                        image = new HtmlImage();
                        image.Src = imgsrc;
                        // For Header "Tip", FontColor "red" and Text "Save", the Title is
                        // header=[Tip] hideselects=[on]body=[<font color='red'>Save</font>] with
                        // no space before body and a trailing space. Values are concatenated
                        // unchanged.
                        image.Attributes.Add("Title", "header=[" + Header + "] hideselects=[on]body=[<font color='" + FontColor + "'>" + Text + "</font>] ");
                        image.RenderControl(output);
                    }
                }
                else
                {

                    // The designer path draws the bare image with no Title and skips the Visible
                    // check.
                    image = new HtmlImage();
                    image.Src = imgsrc;
                    image.RenderControl(output);
                }
            }
            catch (Exception ex)
            {
                // On failure the exception text is written in place of the image.
                output.Write(ex.ToString());
            }
        }
    }
}
