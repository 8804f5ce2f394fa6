/*
 * Edits a small settings file, kft.config, found one folder above the page. It holds three
 * '$'-separated fields: a count, a style and a "1"/"0" enabled flag. Every request creates the
 * file with "$$" if it is missing, then reads and splits it. The first request copies the fields
 * into the form, and saving rewrites the whole file from the form.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.IO;
using System.Text;
using BrineRio.Web.UI;
using BrineRio.Common;
using BrineRio.Data;

namespace BrineRio.Admin
{
    /// <summary>
    /// Kft_Kft_Api 的摘要说明。
    /// </summary>
    public class Kft_Kft_Api : AdminPage, IRequiresSessionState
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Label lblKftApi;
        protected System.Web.UI.WebControls.Label lblCount;
        protected System.Web.UI.WebControls.TextBox txtCount;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.Label lblStyle;
        protected System.Web.UI.WebControls.TextBox txtStyle;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator5;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.Label lblIsUse;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox cbIsUsed;

        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// Holds the split fields: index 0 is the count, 1 the style, 2 the enabled flag.
        /// </summary>
        private string[] kftconfigcontent;
       
      

        private string kftconfigpath;

        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return Context.Profile as System.Web.Profile.DefaultProfile; }
        }
       
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            kftconfigpath = Server.MapPath("../kft.config");
            base.IsLogin();
            // The seed "$$" splits into three empty strings, so indexes 0 to 2 exist on a fresh
            // file.
            if (!File.Exists(kftconfigpath))
            {
                File.WriteAllText(kftconfigpath, "$$", System.Text.Encoding.UTF8);

            }
            // Reread on every request, postbacks included. A field containing '$' would shift the
            // later fields when the file is read back.
            this.kftconfigcontent = File.ReadAllText(kftconfigpath, System.Text.Encoding.UTF8).Split('$');

              

            if (!IsPostBack)
            {
                this.BindData();
            }
        }


        private void BindData()
        {
            this.txtCount.Text = kftconfigcontent[0];
            this.txtStyle.Text = kftconfigcontent[1];
            // Only the exact text "1" counts as enabled.
            if (kftconfigcontent[2] == "1")
            {
                this.cbIsUsed.Checked = true;
            }
            else
            {
                this.cbIsUsed.Checked = false;
            }
        }

        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Fields are written in the same order they are read. For example, count "5", style
            // "2" and checked give "5$2$1".
            string configcontent = this.txtCount.Text + "$" + this.txtStyle.Text+"$";
            if (this.cbIsUsed.Checked)
            {
                configcontent += "1";
            }
            else
            {
                configcontent += "0";
            }
            // Replaces the whole file, so the next request reads back exactly these three fields.
            File.WriteAllText(kftconfigpath, configcontent, System.Text.Encoding.UTF8);

            utils.ShowSuccess(Resources.Resource.Return, "Kft_Kft_Api.aspx");
        }
    }
}
