/*
 * Keeps two text settings in one config file, stored as a single UTF-8 string split on '$': the
 * first segment fills txtPath and the second fills txtStyle. Page_Load resolves the path and reads
 * the file on every request, so kftconfigcontent is ready for both BindData and btnAdd_Click.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Entity;
using System.IO;
using Resources;

namespace BrineRio.Admin
{
    public partial class System_Union_Operate : BrineRio.Web.UI.AdminPage
    {
        private string[] kftconfigcontent;
        private string kftconfigpath;

        protected void Page_Load(object sender, EventArgs e)
        {
            kftconfigpath = Server.MapPath("../config/UnionConfig.config");

            // A missing file is created as "$$", which splits into three empty segments, so
            // indexes 0 and 1 exist on first use.
            if(!File.Exists(kftconfigpath))
                File.WriteAllText(kftconfigpath, "$$", System.Text.Encoding.UTF8);

            kftconfigcontent = File.ReadAllText(kftconfigpath, System.Text.Encoding.UTF8).Split('$');

            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            txtPath.Text = kftconfigcontent[0];
            txtStyle.Text = kftconfigcontent[1];
        }

        protected void btnAdd_Click(System.Object sender, System.EventArgs e)
        {
            // The two values are joined with '$', the separator Page_Load splits on, so the path
            // lands at index 0 and the style at index 1 on the next read.
            string strnewconfig = txtPath.Text + "$" + txtStyle.Text;

            File.WriteAllText(kftconfigpath, strnewconfig, System.Text.Encoding.UTF8);

            utils.ShowSuccess(Resources.Resource.Return, "System_Union_Operate.aspx");
        }
    }
}
