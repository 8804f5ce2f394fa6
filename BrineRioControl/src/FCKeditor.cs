/*
 * Replaces the TextBox's own markup with a client-side FCKeditor instance placed in a resizable
 * div. Render writes a hidden input holding the current content, a script that creates the editor
 * from it under this control's ID, and grow and shrink functions with their buttons. The edited
 * content comes back in the form field named by the ID, which the Text getter reads on postback.
 * Width, Height and FullPage are kept in plain fields rather than view state, so they hold only
 * what is set during the current request.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

namespace BrineRio.Control
{
    [DefaultProperty("Text"), ToolboxData("<{0}:FCKeditor runat=server></{0}:FCKeditor>")]
    
    public class FCKeditor : System.Web.UI.WebControls.TextBox, INamingContainer
    {

        private Unit m_width;
        private Unit m_height;
        /// <summary>
        /// Records whether Text was assigned during this request. Render uses its emptiness to
        /// choose between the posted content and base.Text.
        /// </summary>
        private string text = string.Empty;
        /// <summary>
        /// When true, the Text getter returns base.Text on postback instead of the posted field
        /// with its quotes doubled.
        /// </summary>
        public bool isLanguage = false;
        private string m_fullpage = "";

        public FCKeditor()
        {
            // The default size is 800 by 300, converted implicitly to pixel Units.
            m_width = 800;
            m_height = 300;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // In the designer nothing is written. Base rendering is never called, so TextBox's own
            // textarea is not produced in any mode.
            if (!DesignMode)
            {
                StringBuilder headerHtml = new StringBuilder();
                // Only Unit.Value is used, and it is always treated as px, so a Width of 50%
                // renders as 50px.
                headerHtml.Append("<div id='tempDiv_" + this.ID + "' style='width:" + this.Width.Value + "px; height:" + this.Height.Value + "px;'>");

                // After a postback with no Text assigned this request, the posted editor content
                // is carried forward, HTML-encoded for the attribute, or an empty value is written
                // if nothing was posted. Otherwise base.Text is used.
                if (Page.IsPostBack && text == "")
                {
                    if (System.Web.HttpContext.Current.Request.Form[this.ID] != null)
                    {
                        headerHtml.Append("<input type='hidden' value=\"" + System.Web.HttpUtility.HtmlEncode(System.Web.HttpContext.Current.Request.Form[this.ID].ToString()) + "\" id='temp_" + this.ID + "'>");
                    }
                    else
                    {
                        headerHtml.Append("<input type='hidden' value=\"\" id='temp_" + this.ID + "'>");
                    }
                }
                else
                {
                    headerHtml.Append("<input type='hidden' value=\"" + System.Web.HttpUtility.HtmlEncode(base.Text) + "\" id='temp_" + this.ID + "'>");
                }
                
                headerHtml.Append("<script type=\"text/javascript\">");

                headerHtml.Append("var oFCKeditor = new FCKeditor('" + this.ID + "');");
                // The editor loads its files from the relative path editor/ and fills the div, so
                // the div's size governs the editor's size.
                headerHtml.Append("oFCKeditor.BasePath\t= \"editor/\" ;");
                headerHtml.Append("oFCKeditor.Height = '100%';");
                headerHtml.Append("oFCKeditor.Width = '100%';");

                // FullPage is matched against the exact lowercase string "true". Any other text
                // leaves the option unset.
                if (FullPage == "true")
                    headerHtml.Append("oFCKeditor.Config['FullPage'] = true;");

                headerHtml.Append("if(document.getElementById('temp_" + this.ID + "'))");
                // The initial content comes from the hidden input rather than being written into
                // the script, so markup in it needs only attribute encoding.
                headerHtml.Append("oFCKeditor.Value = document.getElementById('temp_" + this.ID + "').value;");

                // The per-instance width and height variables have the ID appended to their names,
                // so several editors on one page keep separate sizes. This means the ID must also
                // be usable inside a script identifier.
                headerHtml.Append("oFCKeditor.Create('" + this.ID + "');" +
                                  " var width" + this.ID + " = " + Width.Value + ";" +
                                  " var height" + this.ID + " = " + Height.Value + ";"
                                  );

                headerHtml.Append("function highEditor" + this.ID + "(){" +
                                      " var oEditor = document.getElementById('tempDiv_" + this.ID + "');" +
                                      " height" + this.ID + " += 50; " +
                                      "oEditor.style.height=height" + this.ID + "; }");
                // Each click changes the div's height by 50px, and shrinking stops with an alert
                // once the height is below 200. Starting from 300, shrink clicks give 250, 200 and
                // 150, then stop.
                headerHtml.Append(
                    "function lowEditor" + this.ID + "(){" +
                        " var oEditor = document.getElementById('tempDiv_" + this.ID + "');" +
                        " if(height" + this.ID + "<200){alert('不能再小'); return;}" +
                        " height" + this.ID + " -= 50; " +
                        "oEditor.style.height=height" + this.ID + "; }");

                headerHtml.Append("</script>");

                headerHtml.Append("</div>");

                // The +/- image buttons resolve images/+.png and images/-.png relative to the
                // page.
                headerHtml.Append("<a onclick='highEditor" + this.ID + "()' style='cursor:pointer'><img src='images/+.png' border=0></a>");
                headerHtml.Append("&nbsp;<a onclick='lowEditor" + this.ID + "()' style='cursor:pointer'><img src='images/-.png' border=0></a>");

                LiteralControl headerControl = new LiteralControl(headerHtml.ToString());

                headerControl.RenderControl(writer);
            }
        }


        /// <summary>
        /// 输入的内容
        /// </summary>
        [DefaultValue(""), 
        Description("ＦＣＫ控件中输入的内容．")]
        public override string Text
        {
            get
            {
                // Before a postback this returns an empty string, even after the setter has run.
                // On postback it returns the posted field named by the ID with each single quote
                // doubled (it's becomes it''s), or base.Text when isLanguage is set.
                if (Page.IsPostBack == true)
                {
                    if (System.Web.HttpContext.Current.Request.Form[this.ID] != null)
                    {
                        if (!isLanguage)
                            return System.Web.HttpContext.Current.Request.Form[this.ID].ToString().Replace("'", "''");
                        else
                            return base.Text;
                    }
                    else
                        return "";
                }
                else
                    return "";
            }
            set
            {
                // Keeps the value in both base.Text, which Render writes into the hidden input,
                // and text, which marks that a value was set.
                base.Text = value;
                text = value;
            }
        }

        /// <summary>
        /// These overrides bypass the control's style storage; the size lives only in the backing
        /// fields.
        /// </summary>
        public override Unit Width
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value;
            }
        }


        public override Unit Height
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
            }
        }

        [Description("定义是否加入HTML模式"),
        DefaultValue("")]
        public String FullPage
        {
            get
            {
                return m_fullpage;
            }
            set
            {
                m_fullpage = value;
            }
        }
    }
}
