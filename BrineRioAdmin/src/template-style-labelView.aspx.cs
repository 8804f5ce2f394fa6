/*
 * Checks the admin login, then reads an HTML snippet from the selected template's Style folder and
 * shows its text in a label, refusing any file outside that folder.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using BrineRio.Data;
using BrineRio.Common;
public partial class weblogin_Template_LabelView_Dialog : System.Web.UI.Page
{
    public string path = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        new BrineRio.Web.UI.AdminPage().IsLogin();
        this.path = DatabaseProvider.GetInstance().GetSelectedTemplate();
        BindData();
    }

    private void BindData()
    {
        string txt = utils.BrineRioRequest("txt");
        string type = utils.BrineRioRequest("path");
        // The trailing separator makes the prefix test below reject sibling folders such as
        // "Style2".
        string styleDir = Path.GetFullPath(Server.MapPath("../template/" + path + "/Style/"));
        if (!styleDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            styleDir += Path.DirectorySeparatorChar;
        }
        string filepath = Path.GetFullPath(Server.MapPath("../template/" + path + "/Style/" + type + "/" + txt + ".html"));
        // GetFullPath resolves ".." in the txt or path values, so a file outside Style is caught
        // here and the label is left unset.
        if (!filepath.StartsWith(styleDir, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }
        lbContent.Text = File.ReadAllText(filepath);
    }
}
