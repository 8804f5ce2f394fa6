/*
 * Adds or edits a shipping notice tied to an order. A non-"0" id in the query string loads the
 * notice and swaps the Add button and label for the Edit ones; otherwise the order dropdown is
 * filled from the OrderNumber query value or a keyword search, and choosing an order copies its
 * user name and recipient into the form. Both save buttons require a chosen order, build the
 * entity with GetInfo, write and log it, optionally send the shipping email, and then show success
 * links.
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
using BrineRio.Config;
using BrineRio.EmailSend;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public class Product_ShippingAdvice_Operate : AdminPage
    {
        protected Label lblAdd;
        protected Label lblEdit;
        protected Label lblKeyWords;
        protected TextBox txtKeyWords;
        protected Button btnSearch;
        protected Label lblShippingAdviceHelp1;
        protected Label lblOrderNumber;
        protected DropDownList ddlOrderNumber;
        protected Label lblUserName;
        protected TextBox txtUserName;
        protected Label lblSendName;
        protected TextBox txtSendName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected Label lblExpressCompany;
        protected TextBox txtExpressCompany;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator4;
        protected BrineRio.Control.HelpCtrl HelpCtrl2;
        protected Label lbltxtExpressNumber;
        protected TextBox txtExpressNumber;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator3;
        protected Label lblDealTime;
        protected TextBox txtSendDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected BrineRio.Control.HelpCtrl HelpCtrl3;
        protected Label lblIsShow;
        protected CheckBox cbIsShow;
        protected Label lblRemark;
        protected TextBox txtRemark;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected BrineRio.Control.HelpCtrl HelpCtrl4;
        protected Label lblEmailNotice;
        protected CheckBox cbEmailNotice;
        protected Label Label1;
        protected TextBox txtAddTime;
        protected Button btnAdd;
        protected Button btnEdit;
        protected HtmlInputReset iptReset;
        protected HtmlInputButton Button1;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        #region ---变量定义---
        /// <summary>
        /// Notice ID from the query string; "0" means add mode.
        /// </summary>
        string id = string.Empty;
        /// <summary>
        /// Order number from the query string, used to preselect an order when adding.
        /// </summary>
        string number = string.Empty;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            // Both are reread on every request, so btnEdit_Click still has the notice ID on
            // postback.
            id = Request.QueryString["id"] == null ? "0" : Request.QueryString["id"];
            number = Request.QueryString["OrderNumber"] == null ? "" : Request.QueryString["OrderNumber"];
            if (!IsPostBack)
            {


                // Any id other than "0", numeric or not, takes the edit path.
                if (id != "0")
                {
                    BindData();
                    ChangeControlStatus();
                }
                else
                {
                    DataView dv1;
                    if (number != "")
                    {                        
                        // Orders found for the given number fill the dropdown with that number
                        // preselected, and its user and recipient are copied in as if chosen by
                        // hand.
                        dv1 = DatabaseProvider.GetInstance().SearchOrder(number, "").DefaultView;
                        //绑定到编辑页
                        utils.BindSelect(ddlOrderNumber, dv1, Resources.Resource.PleaseSelect, "0", "Number", "Number", number);
                        BindUserData(number);
                    }
                    else
                    {
                        // With no order number the dropdown holds only the please-select entry
                        // with value "0", which both save buttons reject until a search fills it.
                        dv1 = new DataView();
                        utils.BindSelect(ddlOrderNumber, dv1, Resources.Resource.PleaseSelect, "0");
                    }

                }               

            }
        }

        private void BindData()
        {
            try
            {
                // Any exception while loading is swallowed, leaving the form partly filled.
                DataTable dt = DatabaseProvider.GetInstance().GetShippingAdviceByID(id);
                if (dt.Rows.Count != 0)
                {
                    txtUserName.Text = dt.Rows[0]["UserName"].ToString();
                    txtSendName.Text =dt.Rows[0]["TrueName"].ToString();
                    // The date is shown as text and parsed back by DateTime.Parse in GetInfo when
                    // saved.
                    txtSendDate.Text = dt.Rows[0]["SendDate"].ToString();      
                    txtRemark.Text = dt.Rows[0]["Remark"].ToString();
                    txtExpressCompany.Text = dt.Rows[0]["ExpressCompany"].ToString();
                    txtExpressNumber.Text = dt.Rows[0]["ExpressNumber"].ToString();
                    txtAddTime.Text = dt.Rows[0]["AddTime"].ToString();
                    // Only "0" unchecks IsShow; any other value leaves the checkbox as the markup
                    // set it.
                    if (dt.Rows[0]["IsShow"].ToString() == "0")
                        cbIsShow.Checked = false;
 
                    // The dropdown is limited to orders matching this notice's order number, with
                    // that number selected.
                    DataView dv1 = DatabaseProvider.GetInstance().SearchOrder(dt.Rows[0]["OrderNumber"].ToString(), "").DefaultView;
                    utils.BindSelect(ddlOrderNumber, dv1, Resources.Resource.PleaseSelect, "0", "Number", "Number", dt.Rows[0]["OrderNumber"].ToString());
                
                }
            }
            catch { }
        }
        /// <summary>
        ///  按钮的切换
        /// </summary>
        private void ChangeControlStatus()
        {
            btnAdd.Visible = false;
            btnEdit.Visible = true;
            lblAdd.Visible = false;
            lblEdit.Visible = true;
        }

        /// <summary>
        /// 绑定类别下拉列表
        /// </summary>
        private void BindDDL(DropDownList ddl, int ddlindex, string ddlText, string ddlValue, string selectedvalue)
        {
            ddl.Items.Insert(ddlindex, ddlText);
            ddl.Items[ddlindex].Value = ddlValue;
            if (ddlValue == selectedvalue)
            {
                ddl.SelectedIndex = ddlindex;
            }
        }

        #region ---关键词查询---
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // The keyword goes through utils.CheckStr, and the matching orders replace the
            // dropdown contents with no selected value passed.
            string strKeyWords =  utils.CheckStr(txtKeyWords.Text);
            DataView dv1 = DatabaseProvider.GetInstance().SearchOrder(strKeyWords, "").DefaultView;
            utils.BindSelect(ddlOrderNumber, dv1, Resources.Resource.PleaseSelect, "0", "Number", "Number");
        }
        #endregion

        protected void ddlOrderNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strNumber = ddlOrderNumber.SelectedValue;
            BindUserData(strNumber);            
        }

        /// <summary>
        /// Fills user name and recipient from the Web_Order row whose Number matches; "0", the
        /// please-select value, is ignored, single quotes are removed from the number before it
        /// goes into the query text, and any exception is swallowed.
        /// </summary>
        private void BindUserData(string strNumber)
        {
            try
            {
                if (strNumber != "0")
                { 
                    DataTable dt =null;
                    dt = DbHelper.ExecuteDataTable("SELECT * FROM Web_Order WHERE Number = '" + strNumber.Replace("'", "") + "'");
                    if (dt != null && dt.Rows.Count != 0)
                    {
                        txtUserName.Text= dt.Rows[0]["UserName"].ToString();
                        // The order's SendName lands in txtSendName, which GetInfo saves as
                        // TrueName.
                        txtSendName.Text =dt.Rows[0]["SendName"].ToString();
                        // Shows the current time only; GetInfo sets AddTime to DateTime.Now on its
                        // own and does not read this box.
                        txtAddTime.Text = DateTime.Now.ToString();     
                    }
                }

            }
            catch { }
        }
        #region ---增加---
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            if (ddlOrderNumber.SelectedValue == "0")
            {
                utils.JsAlert(Resources.Resource.PleaseSelectOrderNumber);
                return;
            }
            // GetInfo throws on an unparseable send date, and nothing here catches it.
            DatabaseProvider.GetInstance().InsertShippingAdvice(GetInfo());
            
            // The new notice's ID is fetched after the insert from Web_ShippingAdvice and is used
            // for both the log entry and the email.
            string newID = DatabaseProvider.GetInstance().GetInsertID("Web_ShippingAdvice");
            RecordAdminLog("Add", "ID={" + newID + "}");//记录日志
            if (cbEmailNotice.Checked)
            {
                //发送发货通知邮件
                ISendProvider isendpro = MailSend.GetInstance("OrderNotice");
                // The provider receives the notice ID plus the template code as a string array,
                // together with the default email configuration.
                isendpro.ProcessMailContent(new string[] { newID, "7" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());//7为发货模版类型
            }
            // Pairs of link text and page: continue adding on a fresh form, or return to the list.
            string[] strabc1 = new string[] { Resources.Resource.GoOnADD, "Product_ShippingAdvice_Operate.aspx", Resources.Resource.ReturnList,
            "Product_ShippingAdvice_Manage.aspx" };
            utils.ShowSuccess(strabc1);
            
        }
        #endregion
        #region ---修改---
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (ddlOrderNumber.SelectedValue == "0")
            {
                utils.JsAlert(Resources.Resource.PleaseSelectOrderNumber);
                return;
            }
            // Updates the notice named by the query-string id with the values now in the form.
            DatabaseProvider.GetInstance().EditShippingAdvice(GetInfo(), id);
            RecordAdminLog("Edit", "ID={" + id + "}");//记录日志
            if (cbEmailNotice.Checked)
            {
                //发送发货通知邮件
                ISendProvider isendpro = MailSend.GetInstance("OrderNotice");
                isendpro.ProcessMailContent(new string[] { id, "7"}, DatabaseProvider.GetInstance().GetEmailConfigDefault());//7为发货模版类型
            }
            // The continue link reopens this notice for editing.
            string[] strabc2 = new string[] { Resources.Resource.GoOnEdit, "Product_ShippingAdvice_Operate.aspx?id=" + id,Resources.Resource.ReturnList,"Product_ShippingAdvice_Manage.aspx" };
            utils.ShowSuccess(strabc2);
        }
        #endregion

        /// <summary>
        /// Builds the entity from the form for both add and edit: text fields go through
        /// utils.CheckStr, AddTime is the current time and IsRead is reset to 0 each time;
        /// DateTime.Parse throws FormatException on text it cannot read as a date.
        /// </summary>
        private ShippingAdvice GetInfo()
        {
            ShippingAdvice info = new ShippingAdvice();
            //上传值
            info.SendDate = DateTime.Parse(txtSendDate.Text);
            info.OrderNumber = ddlOrderNumber.SelectedValue;
            info.UserName = utils.CheckStr(txtUserName.Text);
            info.TrueName = utils.CheckStr(txtSendName.Text);  
            info.ExpressCompany = utils.CheckStr(txtExpressCompany.Text);
            info.ExpressNumber = utils.CheckStr(txtExpressNumber.Text);
            info.Remark = utils.CheckStr(txtRemark.Text);
            info.AddTime = DateTime.Now;
            if (cbIsShow.Checked)
                info.IsShow = 1;
            else
                info.IsShow = 0;
            info.IsRead = 0;      

            return info;
        }

    }
}
