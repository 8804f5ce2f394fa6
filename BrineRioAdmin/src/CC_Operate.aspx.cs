/*
 * Stores an ID and an on/off flag as "ID$flag" in a config file, creating the file as "$$" when it
 * is missing, shows both values on first load and overwrites the file on save.
 */
using System;
using System.IO;
using System.Text;
using BrineRio.Common;
namespace BrineRio.Admin
{
    public partial class System_CC_Operate : System.Web.UI.Page
    {
        string[] ccContent;
        string ccPath;
        protected void Page_Load(object sender, EventArgs e)
        {
            new BrineRio.Web.UI.AdminPage().IsLogin();
            ccPath = Server.MapPath("../config/CC_Config.config");
            if (!File.Exists(ccPath))
            {
                File.WriteAllText(ccPath, "$$", Encoding.UTF8);
            }
            // Index 0 holds the ID and index 1 the flag; an ID containing '$' would shift these
            // parts.
            ccContent = File.ReadAllText(ccPath, Encoding.UTF8).Split(new char[] { '$' });
            if (!IsPostBack)
            {
                BindData();
            }
        }
        private void BindData()
        {
            if (ccContent[1].Equals("1"))
            {
                cbIsUsed.Checked = true;
            }

            txt_CCvmsID.Text = ccContent[0];
            
        }
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Only "1" checks the box when the file is read back.
            string content = txt_CCvmsID.Text+"$"+(cbIsUsed.Checked ? "1" : "0");
            File.WriteAllText(ccPath, content, Encoding.UTF8);

            utils.ShowSuccess(Resources.Resource.Return, "System_CC_Operate.aspx");
        }
    }
}
