/*
 * Web control that shows an IPv4 address as four text inputs and keeps it as one dotted string in
 * ViewState. Rendering writes inputs named UniqueID_0 to UniqueID_3. On postback the IP getter
 * reads those same form fields back, normalises them with Join and stores the result, so reading
 * IP is what moves posted values into ViewState.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BrineRio.Control
{
    /// <summary>
    /// 简介：IP地址输入控件，四个小文本框各填一段（0-255）。
    /// 用法：<ServerControl:IpBox id="txtIp" runat="server"></ServerControl:IpBox>
    /// 属性：IP 输入的地址，如 "192.168.0.1"；未填的段按 0 计，全部未填时为 "0.0.0.0"
    /// </summary>
    [ToolboxData("<{0}:IpBox runat=server></{0}:IpBox>"),
    DefaultProperty("IP"),
    ValidationProperty("IP")]
    public class IpBox : System.Web.UI.WebControls.WebControl
    {
        public IpBox() : base(HtmlTextWriterTag.Span)
        {
        }

        /// <summary>
        /// 获取或设置IP地址.
        /// </summary>
        [Bindable(true),
        Category("Appearance"),
        DefaultValue("0.0.0.0"),
        Description("获取或设置IP地址.")]
        public string IP
        {
            get
            {
                // The _0 field is missing when the inputs weren't posted, for example when they
                // were rendered disabled, since browsers don't submit disabled inputs; the stored
                // ViewState value is kept then.
                if (this.Page != null && this.Page.IsPostBack && HttpContext.Current.Request.Form[this.UniqueID + "_0"] != null)
                {
                    string[] parts = new string[4];
                    for (int i = 0; i < 4; i++)
                    {
                        parts[i] = HttpContext.Current.Request.Form[this.UniqueID + "_" + i];
                    }
                    ViewState["IP"] = Join(parts);
                }
                string s = (string)ViewState["IP"];
                return s == null ? "0.0.0.0" : s;
            }
            set
            {
                ViewState["IP"] = Join((value == null ? "" : value).Split('.'));
            }
        }

        /// <summary>
        /// 把各段拼成地址：每段取 0-255 的整数，不是数字的段按 0 计
        /// </summary>
        private static string Join(string[] parts)
        {
            string[] result = new string[4];
            for (int i = 0; i < 4; i++)
            {
                int n = 0;
                if (i < parts.Length && parts[i] != null && int.TryParse(parts[i].Trim(), out n) && n >= 0 && n <= 255)
                    result[i] = n.ToString();
                else
                    result[i] = "0";
            }
            return string.Join(".", result);
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            if (DesignMode)
            {
                output.Write(this.ID);
                return;
            }
            // ip always has four parts here, since it comes from Join or from the default.
            string ip = this.IP;
            string[] parts = ip.Split('.');
            for (int i = 0; i < 4; i++)
            {
                if (i > 0)
                    output.Write(".");
                output.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                output.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID + "_" + i);
                output.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_" + i);
                output.AddAttribute(HtmlTextWriterAttribute.Size, "3");
                output.AddAttribute(HtmlTextWriterAttribute.Maxlength, "3");
                output.AddAttribute(HtmlTextWriterAttribute.Value, ip == "0.0.0.0" ? "" : parts[i]);
                if (!this.Enabled)
                    output.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                output.RenderBeginTag(HtmlTextWriterTag.Input);
                output.RenderEndTag();
            }
        }
    }
}
