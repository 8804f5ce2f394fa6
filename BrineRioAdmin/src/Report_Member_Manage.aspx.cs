/*
 * Shows user names from the data provider in a grid, numbered from 1 in the order the provider
 * returns them. DataView appends an integer "paihang" column for that number and puts a fixed
 * Chinese label in place of blank names. Any exception goes to the shared error page. The output
 * button redirects to the delivery export page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Web.UI;
using BrineRio.Data;

namespace BrineRio.Admin
{
    public partial class Report_Member_Manage : AdminPage
    {
        /// <summary>
        /// 页面在加载的过程中被触发执行。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DataView();
            }
        }

        #region DataView 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void DataView()
        {
            try
            {
                DataTable dt = DatabaseProvider.GetInstance().GetUserName();
                DataColumn newRecord = new DataColumn();
                // An Int32 column makes the numbers bind and sort as integers rather than text.
                newRecord.DataType = System.Type.GetType("System.Int32");
                newRecord.ColumnName = "paihang";
                dt.Columns.Add(newRecord);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Removing spaces first means a name made only of spaces counts as blank; a
                    // DBNull value also converts to an empty string.
                    if (dt.Rows[i]["UserName"].ToString().Replace(" ", "") == "")
                    {
                        dt.Rows[i]["UserName"] = "未注册用户";


                    }
                    // The number follows row order from the provider; nothing is sorted here.
                    dt.Rows[i]["paihang"] = i + 1;
                }

                GridViewShow.DataSource = dt.DefaultView;

                GridViewShow.DataBind();
            }
            catch (Exception ex)
            {
                // Any failure in the query or the binding lands on the error page instead of a
                // partial grid.
                utils.ShowErrorPage(ex);
            }
        }
        #endregion
        protected void btnOutput_Click(object sender, EventArgs e)
        {
            try
            {
                string strids = CheckedIDS.Value;
                Response.Redirect("Report_Delivery_Export.aspx");
            }
            catch
            {
            }
        }
    }
}
