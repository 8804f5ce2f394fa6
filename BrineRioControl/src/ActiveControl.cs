/*
 * Emits a client script that selects the contents of another element on the page, found by the id
 * kept in ControlID. The property lives in ViewState so it survives postbacks. RenderContents
 * writes the script inside the control's own tag, and in the designer it writes only the control's
 * ID as a placeholder.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BrineRio.Control
{
    [ToolboxData("<{0}:ActiveControl runat=server />")]
    public class ActiveControl : System.Web.UI.WebControls.WebControl  
    {
        #region 标记
            /// <summary>
            /// Stored in ViewState under "ControlID". A read returns String.Empty rather than null
            /// when the property was never set.
            /// </summary>
            [System.ComponentModel.Localizable(true)]
            [System.ComponentModel.Bindable(true)]
            [System.ComponentModel.Category("Appearance")]
            [System.ComponentModel.DefaultValue("")]
            /// <summary>
            /// 获取或设置要激活的控件的ID.
            /// </summary>
            /// <remarks>
            /// Note:
            /// 将个属性书写在标记中,为了让外部可以访问这个属性.
            /// 可能需要引用System.ComponentModel命名空间
            /// </remarks>
            public string ControlID
            {
                get
                {
                    //状态值是保存以后返回的一个值.
                    String s = (String)ViewState["ControlID"];
                    return ((s == null) ? String.Empty : s);
                }
                set
                {
                    ViewState["ControlID"] = value;
                }
            }
            #endregion

        #region 输出控件
            // 这个方法控制用户在服务器上看到的界面内容.
            protected override void RenderContents(HtmlTextWriter output)
            {
                string sText = "";
                try
                {
                    // In the designer no script is emitted, so the design surface shows the
                    // control's ID instead.
                    if (DesignMode)
                        sText = ID;
                    else
                        if ( ControlID != null)
                        {
                            sText = "\n";
                            sText += "<script language=\"javascript\" type=\"text/javascript\">\n";
                            // ControlID is written verbatim inside a double-quoted script string,
                            // so it must be the target element's client-side id. The null test
                            // lets the page run when no such element exists.
                            sText += "if (document.getElementById(\"" + ControlID + "\") != null)\n";
                            sText += "{\n";
                            sText += "    document.getElementById(\"" + ControlID + "\").select();\n";
                            sText += "}\n";
                            sText += "</script>\n";
                        }

                    output.Write(sText);
                }
                catch (System.Exception ex)
                {
                    // Any exception while building the markup is written into the page as text in
                    // place of the script.
                    output.Write(ex.ToString());
                }
            }

        
            #endregion
     }
}
