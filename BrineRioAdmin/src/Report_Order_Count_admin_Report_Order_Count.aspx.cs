/*
 * Prepares the order-count report page. On first load it lists years in the first drop-down,
 * selects the current year and calls DataBind. DataBind turns the year and month selections into
 * the public strings aaa and bbb, falling back to the current year or month when a list has no
 * selected value, and queries GetOrderTime with them. btnSearch_Click repeats this for a new
 * selection.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Web.UI;
using BrineRio.Control;

namespace BrineRio.Admin
{
    public class Report_Order_Count : AdminPage, IRequiresSessionState
    {
        protected HtmlHead Head1;
        protected ManageHeader PageHead;
        protected DropDownList DropDownList1;
        protected DropDownList DropDownList2;
        protected Button btnSearch;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom1;
        protected BrineRio.Control.ClientScriptBox ClientScriptBox;
        protected HtmlForm form1;

        public string aaa = string.Empty;
        public string bbb = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                ListItem item = null;
                int firstYear = 0x7d7;
                // i counts down from the number of years since firstYear to 0, so years are added
                // in ascending order ending at the current year. With two years elapsed, the items
                // are firstYear, firstYear+1 and the current year.
                for (int i = DateTime.Now.Year - firstYear; i >= 0; i--)
                {
                    item = new ListItem(((DateTime.Now.Year - i)).ToString(), ((DateTime.Now.Year - i)).ToString());
                    DropDownList1.Items.Add(item);
                }
                DropDownList1.SelectedValue = DateTime.Now.Year.ToString();
                this.DataBind();
            }
        }

        /// <summary>
        /// Declared without override, this hides the base DataBind, so calls made through this
        /// class, as in Page_Load and btnSearch_Click, run this method.
        /// </summary>
        public void DataBind()
        {
            aaa = DropDownList1.SelectedValue != "" ? DropDownList1.SelectedValue : DateTime.Now.Year.ToString();
            bbb = DropDownList2.SelectedValue != "" ? DropDownList2.SelectedValue : DateTime.Now.Month.ToString();
            DataTable time = DatabaseProvider.GetInstance().GetOrderTime(aaa, bbb);


        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataBind();
        }

    }
}
