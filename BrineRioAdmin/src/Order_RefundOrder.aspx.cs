/*
 * Shows rows from GetRefundOrder in GridViewShow, lets the user filter them by number, and opens
 * one in the order view page. The first request binds the unfiltered rows, and btnSearch_Click
 * rebinds them with a number filter. Both add an ID column built from Number. btnView_Click splits
 * the pipe-separated CheckedIDS value and redirects with its first two parts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI; 

namespace BrineRio.Admin
{
    public partial class Order_RefundOrder : AdminPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Event Handlers
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Postbacks skip this, so the grid keeps whatever it was last bound to.
            if (!IsPostBack)
            {
                DataView();

            }
        }

        private void DataView()
        {
            try
            {
                DataTable RefundOrderList = DatabaseProvider.GetInstance().GetRefundOrder(null);
                RefundOrderList.Columns.Add("ID", "".GetType());
                if (RefundOrderList.Rows.Count > 0)
                {
                    foreach (DataRow dr in RefundOrderList.Rows)
                        dr["ID"] = "'" + dr["Number"].ToString() + "'"; 
                }
                this.GridViewShow.DataSource = RefundOrderList.DefaultView;
                this.GridViewShow.DataBind();
            }
            catch (Exception ex)
            {
                utils.ShowErrorPage(ex);
            }
        }
        #endregion

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                string number = string.Empty;
                // Single quotes are removed before the query, so a'b is searched as ab; a blank
                // box sends an empty string, not null.
                number = txtNumber.Text.Trim().Replace("'", "");
                DataTable RefundOrderList = DatabaseProvider.GetInstance().GetRefundOrder(number);
                RefundOrderList.Columns.Add("ID", "".GetType());
                if (RefundOrderList.Rows.Count > 0)
                {
                    foreach (DataRow dr in RefundOrderList.Rows)
                        dr["ID"] = "'" + dr["Number"].ToString() + "'";
                }

                this.GridViewShow.DataSource = RefundOrderList.DefaultView;
                this.GridViewShow.DataBind();
            }
            catch (Exception ex)
            {
                utils.ShowErrorPage(ex); 
            }
        }


        protected void btnView_Click(object sender, EventArgs e)
        {
            string selids = this.CheckedIDS.Value;
            string[] arrSelID = selids.Split('|');
            // An empty value splits into one empty part and stops here.
            if (arrSelID.Length < 2)
                return;
            // For example, 12|34 gives id=12&rfid=34, and any parts after the second are ignored.
            this.Response.Redirect(string.Format("Order_Order_View.aspx?id={0}&rfid={1}", arrSelID[0], arrSelID[1]));
        }
    }
}
