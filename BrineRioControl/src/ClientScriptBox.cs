/*
 * Writes the ScriptText value into a client-side script block when the page renders, and writes
 * the control ID instead when shown in the designer. The text is held in a plain field rather than
 * view state, so it must be set again on each request.
 */
#region Using References
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
#endregion

namespace BrineRio.Control
{
    [ToolboxData("<{0}:ClientScriptBox runat=server />")]
    public class ClientScriptBox : WebControl
    {
        private string strScriptText = "";

        [
            Bindable(true),
            Category("Appearance"),
            Localizable(true),
            DefaultValue("")]
        public string ScriptText {
            get {
                return strScriptText;
            }
            set {
                strScriptText = value;
            }
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            string strHtml = "";
            try {
                // In the designer only the control ID is written, and no script is emitted.
                if (DesignMode == true) {
                    strHtml = this.ID;
                }
                else {
                    // Empty text leaves strHtml empty, so the write below outputs nothing.
                    if (strScriptText != "") {
                        strHtml = "\n";
                        strHtml += "<script language=\"javascript\" type=\"text/javascript\">\n";
                        // The text goes between the tags unchanged, and a newline follows so that
                        // the closing tag starts on its own line.
                        strHtml = strHtml + strScriptText + "\n";
                        strHtml += "</script>\n";
                    }
                }
                output.Write(strHtml);
            }
            catch (Exception ex) {
                output.Write(ex.ToString());
            }
        }
    }
}
