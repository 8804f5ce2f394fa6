/*
 * Handles the receiver-details step of the add-order flow. On every request GetCache rebuilds the
 * order and the cart from the same two cookies and redirects to the manage page if either is
 * missing or unreadable; the cart list is only checked here, never used further. On first load the
 * form is filled from the order's saved receiver fields, and a list of the member's saved
 * addresses is built, which btnSelect can copy into the form. Both navigation buttons copy the
 * form back into the order through UpdateDate, rewrite the order cookie and redirect.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using BrineRio.Entity;
    using BrineRio.Common;
    using BrineRio.Data;
    using BrineRio.Web.UI;
    /// <summary>
    /// Order_Order_Add_RecvInfo 的摘要说明。
    /// </summary>
    public class Order_Order_Add_RecvInfo : BrineRio.Web.UI.AdminPage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Label lblAdd;
        protected System.Web.UI.WebControls.Label lblUserAddress;
        protected System.Web.UI.WebControls.RadioButtonList ddlUserAdress;
        protected System.Web.UI.WebControls.Button btnSelect;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.RadioButtonList rblNickName;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.TextBox txtAddress;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.TextBox txtPostCode;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.TextBox txtTel;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.TextBox txtMoblie;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.TextBox txtFlag;
        protected System.Web.UI.WebControls.Button btnPrevPage;
        protected System.Web.UI.WebControls.Button btnNextPage;
        protected System.Web.UI.HtmlControls.HtmlGenericControl content1;
        protected System.Web.UI.UserControl PageBottom;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected BrineRio.Control.ActiveControl ActiveControl;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Order being built; its receiver fields fill the form and are overwritten from it before
        /// each navigation.
        /// </summary>
        Entity.Order src = null;
        System.Collections.Generic.List<Entity.Cart> ctl = null;
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }
        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Runs before postback handlers, so UpdateDate writes into the order from the incoming
            // cookie.
            this.GetCache();
            if(!Page.IsPostBack)
            {
                // The address list is built first, then DataView fills the form, so the form shows
                // the order's own saved values rather than a saved address.
                this.InitUserAddress();
                this.DataView();
            }
        }

        /// <summary>
        /// Fills the form from the order's receiver fields; txtFlag shows the Building value.
        /// </summary>
        private void DataView()
        {
            this.txtName.Text = src.ReceiveName;
            // The sex value must match one of the radio list's item values for the selection to
            // take.
            this.rblNickName.SelectedValue = src.ReceiveSex.ToString();
            this.txtEmail.Text = src.SendEmail;
            this.txtAddress.Text = src.ReceiveAddress;
            this.txtPostCode.Text = src.ReceivePostCode;
            this.txtTel.Text = src.ReceiveTel;
            this.txtMoblie.Text = src.ReceiveMobile;
            this.txtFlag.Text = src.Building;
        }

        /// <summary>
        /// 初始化用户地址
        /// </summary>
        private void InitUserAddress()
        {
            ListItem item = null;
            //判断用户是否是会员
            DataTable dt = DatabaseProvider.GetInstance().GetUserAddressByName(src.UserName);
            this.ddlUserAdress.Items.Clear();

            if (dt != null && dt.Rows.Count > 0)
            {                
                foreach (DataRow dr in dt.Rows)
                {
                    item = new ListItem();
                    item.Text = dr["Address"].ToString() + " " + dr["Name"].ToString();
                    item.Value = dr["ID"].ToString();
                    this.ddlUserAdress.Items.Add(item);
                }
                // The first address is preselected, and the picker label and select button are
                // shown only when at least one address exists.
                this.ddlUserAdress.SelectedIndex = 0;
                this.lblUserAddress.Visible = true;
                this.btnSelect.Visible = true;
            }
            else
            {
                this.lblUserAddress.Visible = false;
                this.btnSelect.Visible = false;
                this.btnSelect.Visible = false;
            }
        }

        /// <summary>
        /// 获取缓存
        /// </summary>
        private void GetCache()
        {
            try
            {
                //获取缓存
                this.src = (Entity.Order)utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAdd].Value);
                this.ctl = (System.Collections.Generic.List<Entity.Cart>)utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAddCart].Value);
                //清楚非法缓存
                if (this.src == null || this.ctl == null)
                {
                    this.RetrunManage();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Lets the ThreadAbortException from Response.Redirect in RetrunManage pass, so
                // the general catch does not redirect a second time.
                throw;
            }
            catch
            {
                this.RetrunManage();
            }
        }

        /// <summary>
        /// 返回管理界面
        /// </summary>
        private void RetrunManage()
        {
            // Removes both flow cookies from the outgoing response, ignoring errors from either
            // removal, then redirects; only errors other than the abort show the error page.
            try
            {              
                try
                {
                    Response.Cookies.Remove(Resources.Resource.OrderCookieAdd);
                }
                catch { }
                try
                {
                    Response.Cookies.Remove(Resources.Resource.OrderCookieAddCart);                    
                }
                catch { }
                Response.Redirect(Resources.PageFlow.Order_Order_Add_RecvInfo_Manage);
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch(Exception exp)
            {
                utils.ShowErrorPage(exp);
            }
        }

        /// <summary>
        /// Copies the form into the order; the name is stored as typed while the other text fields
        /// are trimmed, and the sex selection is parsed as Int32.
        /// </summary>
        private void UpdateDate()
        {
            src.ReceiveName = this.txtName.Text;
            src.ReceiveSex = Convert.ToInt32(this.rblNickName.SelectedValue);
            src.SendEmail = this.txtEmail.Text.Trim();
            src.ReceiveAddress = this.txtAddress.Text.Trim();
            src.ReceivePostCode = this.txtPostCode.Text.Trim();
            src.ReceiveTel = this.txtTel.Text.Trim();
            src.ReceiveMobile = this.txtMoblie.Text.Trim();
            src.Building = this.txtFlag.Text.Trim();
            
        }

        /// <summary>
        /// Saves the form into the order cookie, then moves to the next step.
        /// </summary>
        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            UpdateDate();
            HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAdd, utils.Serialize(this.src));
            Response.SetCookie(cookie);
            Response.Redirect(Resources.PageFlow.Order_Order_Add_RecvInfo_NextPage);
        }

        /// <summary>
        /// Also saves the form when going back, so edits are kept on a return visit.
        /// </summary>
        protected void btnPrevPage_Click(object sender, EventArgs e)
        {
            UpdateDate();
            HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAdd, utils.Serialize(this.src));
            Response.SetCookie(cookie);
            Response.Redirect(Resources.PageFlow.Order_Order_Add_RecvInfo_PrevPage);
        }

        protected void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // The selected address ID is parsed as Int32 and widened to long; any parse or
                // lookup error is swallowed and leaves the form as it was.
                DataTable dt = DatabaseProvider.GetInstance().GetUserAddressById((long)Convert.ToInt32(this.ddlUserAdress.SelectedValue));
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    // Columns are read by their stored names, such as NickName, Moblie and Flag;
                    // NickName becomes the sex radio selection.
                    this.txtName.Text = dr["Name"].ToString();
                    this.rblNickName.SelectedValue = dr["NickName"].ToString();
                    this.txtEmail.Text = dr["Email"].ToString();
                    this.txtAddress.Text = dr["Address"].ToString();
                    this.txtPostCode.Text = dr["PostCode"].ToString();
                    this.txtTel.Text = dr["Tel"].ToString();
                    this.txtMoblie.Text = dr["Moblie"].ToString();
                    this.txtFlag.Text = dr["Flag"].ToString();
                }
            }
            catch { }
        }
    }
}
