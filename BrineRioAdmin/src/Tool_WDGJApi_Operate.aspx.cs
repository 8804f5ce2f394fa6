/*
 * Keeps a code and an on/off flag as "code$flag" in a config file, seeding it with "$$" when it is
 * absent, loads them into the form on first view and rewrites the file when the button is clicked.
 */
using System;
using System.IO;
using System.Text;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public partial class System_WDGJApi_Operate : System.Web.UI.Page
    {
        string[] wdgjContent;
        string wdgjPath;
        protected void Page_Load(object sender, EventArgs e)
        {
            new BrineRio.Web.UI.AdminPage().IsLogin();
            wdgjPath = Server.MapPath("../config/WDGJ_Config.config");
            if (!File.Exists(wdgjPath))
            {
                File.WriteAllText(wdgjPath, "$$", Encoding.UTF8);
            }
            // Index 0 is the code and index 1 the flag; a '$' typed into the code would shift
            // both.
            wdgjContent = File.ReadAllText(wdgjPath, Encoding.UTF8).Split(new char[] { '$' });
            if (!IsPostBack)
            {
                BindData();
            }
        }
        private void BindData()
        {
            if (wdgjContent[1].Equals("1"))
            {
                cbIsUsed.Checked = true;
            }
            txtWDGJCode.Text = wdgjContent[0];
        }
        protected void btnReg_Click(object sender, EventArgs e)
        {
            // Rebuilds the whole file, so a seeded empty third part is dropped after the first
            // save.
            string content = txtWDGJCode.Text + "$" + (cbIsUsed.Checked ? "1" : "0");
            File.WriteAllText(wdgjPath, content, Encoding.UTF8);

            utils.ShowSuccess(Resources.Resource.Return, "System_WDGJApi_Operate.aspx");
        }
    }
}
