/*
 * Year selector for the sales report. On first load the dropdown is filled with years from 2007 to
 * the current year, and the current year is preselected. DataBind runs then and on each search: it
 * stores the chosen year in aaa and fetches that year's order data from DatabaseProvider.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Resources;

using BrineRio.Common;
using BrineRio.Web.UI;
using BrineRio.Data;

namespace BrineRio.Admin
{
    /// <summary>
    /// 饼状图，年销售分布报表展示
    /// </summary>
    public partial class Report_Sale_Manage : BrineRio.Web.UI.AdminPage
    {
        public string aaa = string.Empty;
        public string bbb = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            bool loadFlag = IsPostBack;
            if (loadFlag == false)
            {
                ListItem li = null;
                int startDate = 2007;
                // dr counts down, so the years are added in ascending order: for current year Y,
                // dr runs from Y-2007 down to 0, giving 2007 through Y.
                for (int dr = DateTime.Now.Year - startDate; dr >= 0; dr--)
                {
                    li = new ListItem((DateTime.Now.Year - dr).ToString(), DateTime.Now.Year - dr + "");
                    DropDownList1.Items.Add(li);

                }
                DropDownList1.SelectedValue = DateTime.Now.Year.ToString();
                DataBind();
            }
        }

        /// <summary>
        /// This parameterless DataBind hides Control.DataBind, so the calls in this class run it
        /// instead of binding the page's controls.
        /// </summary>
        public void DataBind()
        {
            // Falls back to the current year when nothing is selected.
            aaa = DropDownList1.SelectedValue != "" ? DropDownList1.SelectedValue : DateTime.Now.Year.ToString();
            DataTable dt = DatabaseProvider.GetInstance().GetOrderProductTime(aaa);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataBind();
        }
    }
}
