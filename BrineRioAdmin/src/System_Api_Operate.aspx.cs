/*
 * Edits four API settings kept in one UTF-8 text file as '$'-separated fields. Page_Load checks
 * the admin login, creates the file if it is missing, and reads and splits it on every request. On
 * the first GET, BindData copies the fields into the form. The save button joins the form values
 * back in the same order and overwrites the file.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public class System_Api_Operate : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected Label lblKftApi;
        protected Label lblPath;
        protected TextBox txtPath;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Label lblCount;
        protected TextBox txtCount;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected Label lblStyle;
        protected TextBox txtStyle;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator5;
        protected Label lblIsUse;
        protected HtmlInputCheckBox cbIsUsed;
        protected Button btnAdd;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        /// <summary>
        /// Fields by position: 0 count, 1 style, 2 in-use flag, 3 path.
        /// </summary>
        string[] kftconfigcontent;
        string kftconfigpath;
        protected void Page_Load(object sender, EventArgs e)
        {
            new BrineRio.Web.UI.AdminPage().IsLogin();
            // The path is resolved from this page's folder to the config folder one level up.
            kftconfigpath = Server.MapPath("../config/ApiConfig.config");
            if (!System.IO.File.Exists(kftconfigpath))
            {
                // "$$$" splits into four empty strings, so BindData can read indices 0 to 3 on a
                // fresh file.
                System.IO.File.WriteAllText(kftconfigpath, "$$$", Encoding.UTF8);
                
            }
            // This runs on postbacks too, because btnAdd_Click needs kftconfigpath set here.
            kftconfigcontent = File.ReadAllText(kftconfigpath, Encoding.UTF8).Split('$');
            // Binding only on the first load keeps the user's posted values from being replaced
            // before the click handler reads them.
            if (!IsPostBack)
            {

                BindData();

            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            this.txtCount.Text = kftconfigcontent[0];
            this.txtStyle.Text = kftconfigcontent[1];
            // Any value other than "1", including an empty one, leaves the box unchecked.
            if (kftconfigcontent[2] == "1")
            {
                this.cbIsUsed.Checked = true;
            }
            else
            {
                this.cbIsUsed.Checked = false;
            }
            this.txtPath.Text = kftconfigcontent[3];
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // The order must match BindData's indices: count "10", style "2", checked and path
            // "/api" give "10$2$1$/api".
            string content = this.txtCount.Text + "$" + this.txtStyle.Text + "$";
            if(this.cbIsUsed.Checked)
            {
                content += "1";
            }
            else
            {
                content += "0";
            }
            content = content + "$" + this.txtPath.Text;
            System.IO.File.WriteAllText(kftconfigpath, content, Encoding.UTF8);
            utils.ShowSuccess(Resources.Resource.Return, "System_Api_Operate.aspx");
        }
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
    }
}
