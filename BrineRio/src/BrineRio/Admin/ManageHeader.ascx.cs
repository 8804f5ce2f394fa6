/*
 * Shows the second-level admin menu for the current page. On load it looks up the page's file name
 * to get its first-level menu id and title, then binds the repeater to the second-level entries
 * for that id and the signed-in admin. If the lookup fails or finds no row, the defaults of id "1"
 * and the system-settings title stay in place.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    using BrineRio;
    using BrineRio.Web.UI;
    using BrineRio.Common;
    using BrineRio.Data;

    public class ManageHeader : System.Web.UI.UserControl
    {
        private string m_pageid = "1";
        private string m_pagename = "系统设置";
        protected Repeater rp;

        /// <summary>
        /// Casts the context profile to DefaultProfile; the cast throws if the configured profile
        /// is of another type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                DataTable tmp = new DataTable();
                string pname = utils.GetWebPageName();
                tmp = DatabaseProvider.GetInstance().GetPageID(pname);
                // Only the first matching row is used.
                if (tmp.Rows.Count > 0)
                {
                    this.m_pageid = tmp.Rows[0]["FirstID"].ToString();
                    this.m_pagename = tmp.Rows[0]["Name"].ToString();
                }
            }
            catch
            { 
            }
            this.BindData();
        }

        private void BindData()
        {
            try
            {
                AdminPage adminpage = Page as AdminPage;
                DataTable mydt = null;
                // The menu is bound only when the host page is an AdminPage, since the entries
                // depend on its LoginID; otherwise the repeater stays empty.
                if (adminpage !=null)
                {
                    mydt = DatabaseProvider.GetInstance().GetPageSecond(this.PageID, adminpage.LoginID);
                    this.rp.DataSource = mydt.DefaultView;
                    this.rp.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Any data or binding error sends the user to the error page with the full
                // exception text.
                utils.ShowErrorPage(ex.ToString());
            }
        }

        /// <summary>
        /// The setter lets a host page set the menu id directly; Page_Load still overwrites it when
        /// the page lookup finds a row.
        /// </summary>
        public string PageID
        {
            get { return this.m_pageid; }
            set { this.m_pageid = value; }
        }

        public string PageName
        {
            get { return this.m_pagename; }
            set { this.m_pagename = value; }
        }
    }

}
