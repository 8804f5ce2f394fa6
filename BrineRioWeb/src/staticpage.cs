/*
 * Static info page driven by query parameters. When a dllname is given, it looks up that payment
 * method's display name. Otherwise GetHelp builds a help sidebar as HTML in helps: a <dt> heading
 * for the requested entry, then one linked <dd> per entry found by searching on that heading's ID.
 */
using System;
using System.Data;
using System.Web;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Data;
namespace BrineRio.Web
{
    public class staticpage : BrineRio.Web.UI.TplPage
    {
        public string cid;
        public string helps = string.Empty;
        public string hid = string.Empty;
        public string price;
        public string dllname;
        public string payname;
        public staticpage()
        {
            // id, price and dllname all default to "0" when not supplied.
            this.cid = utils.BrineRioRequest("id", "0", "");
            this.price = utils.BrineRioRequest("price", "0", "");

            this.dllname = utils.BrineRioRequest("dllname", "0", "");
            this.payname = "";
            // The help sidebar is built only when dllname is empty, so a payment page never fills
            // helps.
            if (this.dllname != "")
            {
                DataTable dt = DatabaseProvider.GetInstance().GetPaymentByName(dllname);
                // payname stays empty when no payment row matches the name.
                if (dt != null && dt.Rows.Count != 0)
                {
                    this.payname = dt.Rows[0]["Name"].ToString();
                }
            }
            else
            {
                this.GetHelp();
            }
        }
        /// <summary>
        /// Appends to helps, so calling it twice duplicates the markup. It does nothing when id is
        /// null or empty.
        /// </summary>
        public void GetHelp()
        {
            string firstid = string.Empty;
            this.hid = utils.BrineRioRequest("id");
            if ((this.hid != null) && !this.hid.Equals(string.Empty))
            {
                DataTable helpname = DatabaseProvider.GetInstance().GetHelpInfoByID(this.hid);
                if (helpname.Rows.Count > 0)
                {
                    this.helps = this.helps + "<dt>" + helpname.Rows[0]["Name"].ToString() + "</dt>";
                    // firstid stays empty when the id matches nothing, and the search below still
                    // runs with that empty value.
                    firstid = helpname.Rows[0]["ID"].ToString();
                }
                helpname = DatabaseProvider.GetInstance().GetIndexhelpsearchbyid(firstid, "*");
                if (helpname.Rows.Count > 0)
                {
                    foreach (DataRow row in helpname.Rows)
                    {
                        // The entry whose ID equals the requested id gets class "left_bg"; all
                        // others get "left_bg2". Names and titles are inserted as they are.
                        this.helps = this.helps + "<dd class=\"" + (this.hid.Equals(row["ID"].ToString()) ? "left_bg" : "left_bg2") + "\"><a href=\"../../help.aspx?id=" + row["ID"].ToString() + "\" name=\"help_about\">" + row["Title"].ToString() + "</a></dd>";
                    }
                }
            }

        }
    }
}
