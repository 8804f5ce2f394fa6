/*
 * Edits the receiver details of an existing order. On first load, the order number comes from the
 * "id" query value and is kept in the hidden field CheckedIDS, because the OrderNumber field is
 * reset on every request. DataView fills the text boxes from the order row, and btnSelect can
 * overwrite them from a saved user address. Next writes the fields through UpdateOrderBasicInfo,
 * logs the edit and opens the order view; Prev opens the view without saving.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;


namespace BrineRio.Admin
{
    public partial class Order_Order_Edit_RecvInfo : global::BrineRio.Web.UI.AdminPage
    {
        #region 参数声明

        private string strManagePage = "Order_Order_Manage.aspx";

        private string OrderNumber = "";

        #endregion

        #region 页面载入函数

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                try
                {
                    // Single quotes are stripped from the number. A missing id throws here and
                    // shows the failure message with a link back to the list.
                    OrderNumber = Page.Request["id"].Replace("'", "");

                    CheckedIDS.Value = OrderNumber;

                    InitUserAddress();


                    DataView();
                }
                catch
                {
                    string[] strMenu = { Resources.Resource.ReturnList, strManagePage };

                    utils.ShowFail(strMenu, "没有有效的订单可以操作！");
                }
            }
            else
                OrderNumber = CheckedIDS.Value.Trim();
        }
        #endregion

        private void DataView()
        {

            // If no row is found, the fields stay empty.
            DataTable dt = DatabaseProvider.GetInstance().GetOrderByNumber(OrderNumber);

            if (dt != null && dt.Rows.Count > 0)
            {
                //收货人信息

                txtName.Text = dt.Rows[0]["ReceiveName"].ToString();

                // Setting SelectedValue to a value not in the list throws, and the Page_Load catch
                // then shows the failure message.
                rblNickName.SelectedValue = dt.Rows[0]["ReceiveSex"].ToString();

                txtEmail.Text = dt.Rows[0]["SendEmail"].ToString();

                txtAddress.Text = dt.Rows[0]["ReceiveAddress"].ToString();

                txtPostCode.Text = dt.Rows[0]["ReceivePostCode"].ToString();

                txtTel.Text = dt.Rows[0]["ReceiveTel"].ToString();

                txtMoblie.Text = dt.Rows[0]["ReceiveMobile"].ToString();

                txtFlag.Text = dt.Rows[0]["Building"].ToString();
            }
        }

        private void InitUserAddress()
        {
        }

        #region 通用代码

        private void GetCache()
        {
            try
            {
            }
            catch
            {
                RetrunManage();
            }
        }

        private void RetrunManage()
        {
            try
            {
                try
                {
                    Response.Cookies.Remove("Order_Order_Add");
                }
                catch { }

                try
                {
                    Response.Cookies.Remove("Order_Order_AddCart");
                }
                catch { }

                Response.Redirect(strManagePage);
            }
            catch (Exception err)
            {
                utils.ShowErrorPage(err);
            }
        }

        /// <summary>
        /// Builds a new Order that carries only these receiver fields and saves it against
        /// OrderNumber. It then logs the edit with the number wrapped in braces.
        /// </summary>
        private void UpdateDate()
        {
            Entity.Order src = new Entity.Order();
            src.ReceiveName = this.txtName.Text;
            src.SendEmail = this.txtEmail.Text.Trim();
            src.ReceiveAddress = this.txtAddress.Text.Trim();
            src.ReceivePostCode = this.txtPostCode.Text.Trim();
            src.ReceiveTel = this.txtTel.Text.Trim();
            src.ReceiveMobile = this.txtMoblie.Text.Trim();
            src.Building = this.txtFlag.Text.Trim();
            DatabaseProvider.GetInstance().UpdateOrderBasicInfo(OrderNumber, src);
            base.RecordAdminLog("Edit", "OrderNumber={" + OrderNumber + "}");
        }

        #endregion

        #region 事件代码
        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            // Saves first, so the view page opened next shows the new details.
            UpdateDate();
            Response.Redirect("Order_Order_View.aspx?id=" + OrderNumber);
        }

        protected void btnPrevPage_Click(object sender, EventArgs e)
        {
            Response.Redirect("Order_Order_View.aspx?id=" + OrderNumber);
        }

        protected void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty or non-numeric selection throws in Convert.ToInt32; the empty catch
                // leaves the fields unchanged.
                DataTable dt = DatabaseProvider.GetInstance().GetUserAddressById(Convert.ToInt32(ddlUserAdress.SelectedValue));

                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];

                    // The address table uses different column names from the order row read in
                    // DataView, so each field is mapped here by hand.
                    txtName.Text = dr["Name"].ToString();

                    rblNickName.SelectedValue = dr["NickName"].ToString();

                    txtEmail.Text = dr["Email"].ToString();

                    txtAddress.Text = dr["Address"].ToString();

                    txtPostCode.Text = dr["PostCode"].ToString();

                    txtTel.Text = dr["Tel"].ToString();

                    txtMoblie.Text = dr["Moblie"].ToString();

                    txtFlag.Text = dr["Flag"].ToString();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
