/*
 * Lists telephone records for admins, with a search bar, a status filter and buttons that hand
 * adding and editing to a separate operate page. IsLogin is called on every request before
 * anything else. The grid and status list are loaded on the first request. Search replaces the
 * grid source with GetTelRecordSearch results, while delete removes a record by the ID in
 * CheckedIDS, logs it and refreshes the grid. FormartStatus turns a stored status code into
 * display text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

//---类库引入
using BrineRio.Control;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
using Resources;
using BrineRio.Web.UI;


namespace BrineRio.Admin
{
    public class TelphoneRecord_TelRecord_Manage : AdminPage, IRequiresSessionState
    {
        protected ManageHeader ManageHeader1;
        protected Label lblTitle;
        protected TextBox txtTitle;
        protected Label lblName;
        protected TextBox txtName;
        protected Label lblTelphone;
        protected TextBox txtTelphone;
        protected Label lblDate;
        protected TextBox txtStartDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox txtEndDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected Label lblDealStauts;
        protected DropDownList ddlDeakStatus;
        protected Button btnSearch;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected BrineRioGridView GridViewShow;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.IsLogin();
            if (!IsPostBack)
            {
                // Binding only on the first request keeps the status list's selection across
                // postbacks; calling BindData again would rebuild the list and reset it to the all
                // item.
                BindData();

            }
        }

        /// <summary>
        /// 绑定电话记录信息表APP
        /// </summary>
        private void BindData()
        {
            DataView dvTelRecord = DatabaseProvider.GetInstance().GetTelRecord().DefaultView;
            GridViewShow.DataSource = dvTelRecord;
            GridViewShow.DataBind();

            // The view variable is reused for the status list, which is loaded from GetMenuByCode
            // with code "TelRecordStatus" and bound by its name and code columns.
            dvTelRecord = DatabaseProvider.GetInstance().GetMenuByCode("TelRecordStatus").DefaultView;
            ddlDeakStatus.DataSource = dvTelRecord;
            ddlDeakStatus.DataTextField = "name";
            ddlDeakStatus.DataValueField = "code";
            ddlDeakStatus.DataBind();
            // An all item is inserted first with value "4", which btnSearch_Click passes as the
            // status when no specific status is chosen.
            ddlDeakStatus.Items.Insert(0, Resources.Resource.SelectAll);
            ddlDeakStatus.Items[0].Value = "4";

        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Adding goes to the operate page with no id.
            Response.Redirect("TelphoneRecord_TelRecord_Operate.aspx");
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Editing passes the selected ID from CheckedIDS in the query string.
            this.Response.Redirect("TelphoneRecord_TelRecord_Operate.aspx?id=" + CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            // The ID string is passed unconverted to DeleteTelephoneRecor and to the log. The grid
            // is then updated through its own DeleteDataView and ReBind instead of BindData, so
            // the status list is not rebuilt.
            string strID = CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteTelephoneRecor(strID);
            RecordAdminLog("Del", "ID={" + strID + "}");
            GridViewShow.DeleteDataView(strID);
            GridViewShow.ReBind();
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {

            // Text inputs are passed as typed (the provider takes them as parameters), and the status is taken straight from the list.
            string strName = txtName.Text;
            string strContactPhone = txtTelphone.Text;
            string strStartTime = txtStartDate.Text;
            string strEndTime = txtEndDate.Text;
            string strTitle = txtTitle.Text;
            // Status is the list's value as a string, "4" when the all item is selected, and the
            // date texts are passed unparsed.
            string strStatus = ddlDeakStatus.SelectedValue.ToString();
            DataView dvTelRecord = DatabaseProvider.GetInstance().GetTelRecordSearch(strName, strContactPhone, strStartTime, strEndTime, strTitle, strStatus).DefaultView;
            GridViewShow.DataSource = dvTelRecord;
            GridViewShow.DataBind();

        }


        /// <summary>
        /// 格式化来电状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public string FormartStatus(string status)
        {
            // Only "0" and "1" map to their own texts; every other value, null or an empty string
            // included, gets DealStatus2.
            string statusResult = string.Empty;
            if (status == "0")
            {
                statusResult = Resource.DealStatus0.ToString();
                return statusResult;
            }
            else if (status == "1")
            {
                statusResult = Resource.DealStatus1.ToString();
                return statusResult;
            }
            else
            {
                statusResult = Resource.DealStatus2.ToString();
                return statusResult;
            }
        }
    }
}
