/*
 * Text box for numbers: Value is the trimmed Text, and rendering adds a keyup script that strips
 * typed characters other than digits, '.' and '-'.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BrineRio.Control
{
    /// <summary>
    /// 简介：只能输入数字的文本框控件（数量、价格、排序号等）。
    /// 用法：<ServerControl:NumberBox id="txtOrderID" runat="server"></ServerControl:NumberBox>
    /// 属性：Value 输入的数字（字符串），验证控件也验证它
    /// </summary>
    [ToolboxData("<{0}:NumberBox runat=server></{0}:NumberBox>"),
    DefaultProperty("Value"),
    ValidationProperty("Value")]
    public class NumberBox : System.Web.UI.WebControls.TextBox
    {
        /// <summary>
        /// 获取或设置输入的数字.
        /// </summary>
        [Bindable(true),
        Category("Appearance"),
        DefaultValue(""),
        Description("获取或设置输入的数字.")]
        public string Value
        {
            get
            {
                // The value is only trimmed, so callers still parse it; e.g.
                // User_RegFields_Operate checks IsInt32 before converting.
                return this.Text.Trim();
            }
            set
            {
                this.Text = value;
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            //浏览器端只留下数字、小数点和负号
            if (this.Attributes["onkeyup"] == null)
            {
                // Skipped when the page sets its own onkeyup, so the page's handler is rendered
                // instead. The filter works on characters only, so "1.2.3" or "--5" stay as typed.
                writer.AddAttribute("onkeyup", "if(/[^0-9.\\-]/.test(this.value))this.value=this.value.replace(/[^0-9.\\-]/g,'');");
            }
            base.AddAttributesToRender(writer);
        }
    }
}
