/*
 * Serves the add-or-edit form for one email sending configuration. The id query parameter picks
 * the mode: a missing id is treated as "0" and means add, and any other value loads that record
 * into the form. On first load, the code list and the send-type list are filled from menu tables.
 * On postback, the add or edit button checks the send type, builds an EmailConfig from the form
 * through GetInfo, writes it and logs the action. GetLoginPass is shared by saving and the test
 * send, so a blank password on edit falls back to the stored one in both.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using Sample.Web.UI.Compatibility;
using Resources;
using BrineRio.Admin;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Config;
using BrineRio.Email;
namespace BrineRio.Admin
{
    /// <summary>
    /// Back-end management Web Option Settings Page - Email Settings
    /// </summary>
    public partial class System_EmailConfig_Operate : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Holds the record id from the query string, or "0" when it is absent. It is set again on
        /// every request in Page_Load and is read by BindData, GetLoginPass and btnEdit_Click.
        /// </summary>
        public string id = string.Empty;
        public string password = string.Empty;

        /// <summary>
        /// page load event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
            IsLogin();//check session

			// get url parameters 
            id = Request.QueryString["id"] == null ? "0" : Request.QueryString["id"];

			// Lists are filled only on the first load; on postback they keep their items through
			// view state, and filling them again would add the rows a second time.
			if (!IsPostBack)
			{

                DataTable dt = DatabaseProvider.GetInstance().GetMenuByCode("EmailCode");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Text = dt.Rows[i]["Name"].ToString();//显示的值
                    item.Value = dt.Rows[i]["Code"].ToString();//返回的值
                    rblCode.Items.Insert(i, item);
                }
				// Any id other than "0", even a non-numeric one, goes to edit mode; the lookup in
				// BindData decides whether the record exists.
				if (id != "0")  // If id is not equal to 0 , edit the existing record , calling BindData ()
				{
					BindData();
                    ChangeControlStatus();
				} 
                else
				{
                    DataView dv = DatabaseProvider.GetInstance().GetMenuByCode("fsfs").DefaultView;
                    utils.BindSelect(ddlSendType, dv, Resources.Resource.PleaseSelect, "0", "name", "code");
                    // With no record to copy, the second code option is preselected; the menu
                    // table must return at least two rows or this index is out of range.
                    rblCode.SelectedIndex = 1;  //添加时，默认选中第二项
                }
			}
		}


        #region Custom methods  BindData 绑定邮箱参数

		/// <summary>
        /// Binding email parameters
		/// </summary>
		private void BindData()
		{
            DataTable dt = DatabaseProvider.GetInstance().GetEmailConfigById(id);

            if (dt.Rows.Count != 0)
            {
                txtSmtp.Text = dt.Rows[0]["Smtp"].ToString();
                txtPort.Text = dt.Rows[0]["Port"].ToString();
                txtName.Text = dt.Rows[0]["Name"].ToString();
                txtLoginId.Text = dt.Rows[0]["LoginId"].ToString();
                // The stored password is not written to the page. When the field is left blank
                // on edit, GetLoginPass falls back to the stored password.
                txtRevertEmail.Text = dt.Rows[0]["RevertEmail"].ToString();

                //Point to show this Email send method
                DataView dv = DatabaseProvider.GetInstance().GetMenuByCode("fsfs").DefaultView;
                // The stored SendType is passed as the value to select, so the drop-down shows the
                // saved send type; the placeholder item keeps the value "0".
                utils.BindSelect(ddlSendType, dv, Resources.Resource.PleaseSelect, "0", "name", "code", dt.Rows[0]["SendType"].ToString());

                for (int i = 0; i < rblCode.Items.Count; i++)
                {
                    // Only the list values are trimmed. The loop does not break, so if several
                    // items match, the last one stays selected.
                    if (rblCode.Items[i].Value.Trim() == dt.Rows[0]["Code"].ToString())
                    {
                        rblCode.SelectedIndex = i;
                    }
                }
                // Only the exact text "1" checks the box; any other stored value, such as "0" or
                // empty, leaves it unchecked.
                if (dt.Rows[0]["IsUsed"].ToString() == "1")
                    cbIsUsed.Checked = true;
                else
                    cbIsUsed.Checked = false;

            }
            else
            {
                // An id with no matching row shows a failure message linking back to the list page
                // instead of an empty form.
                utils.ShowFail(Resources.Resource.ReturnList, "System_EmailConfig_Manage.aspx");
            }
		}

		/// <summary>
        /// Modify operation, this function hides the ADD button and shows the EDIT button
		/// </summary>
		private void ChangeControlStatus()
		{
			btnAdd.Visible = false;
			btnEdit.Visible= true;
			lblAdd.Visible =  false;
			lblEdit.Visible=  true;
		}

        #endregion

        #region page level event handler SHOP operation

		/// <summary>
        /// Add Button Click Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnAdd_Click(object sender, System.EventArgs e)
		{
            // "0" is the value given to the placeholder item when the list is bound, so this stops
            // a save when no send type is chosen.
            if (ddlSendType.SelectedValue.ToString().Trim() == "0")
            {
                utils.JsAlert(Resources.Resource.PleaseSelectEmailSendType);
                return;
            }
            else
            {
                DatabaseProvider.GetInstance().InsertEmailConfig(GetInfo());
                // The new id is read back after the insert only to write the admin log entry.
                RecordAdminLog("Add", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_EmailConfig") + "}");
                utils.ShowSuccess(Resources.Resource.GoOnADD, "System_EmailConfig_Operate.aspx", Resources.Resource.ReturnList, "System_EmailConfig_Manage.aspx");
            }
		}
		/// <summary>
        /// Modify click event handler button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnEdit_Click(object sender, System.EventArgs e)
		{
          
            if (ddlSendType.SelectedValue.ToString().Trim() == "0")
            {
                utils.JsAlert(Resources.Resource.PleaseSelectEmailSendType);
                return;
            }
            else
            {
                DatabaseProvider.GetInstance().EditEmailConfig(GetInfo(), id);
                RecordAdminLog("Edit", "ID={" + id + "}");
                utils.ShowSuccess(Resources.Resource.GoOnEdit, "System_EmailConfig_Operate.aspx?id=" + id + "", Resources.Resource.ReturnList, "System_EmailConfig_Manage.aspx");
            }

		}
        /// <summary>
        /// get EmailConfig information from input text , return EmailConfig object
        /// </summary>
        /// <returns>return a EmailConfig object</returns>
        private EmailConfig GetInfo()
        {
            EmailConfig info = new EmailConfig();

            info.Smtp = utils.CheckStr(txtSmtp.Text);
            info.SendType = ddlSendType.SelectedValue.ToString();
            // int.Parse throws a FormatException on empty or non-numeric port text, and nothing in
            // this method catches it.
            info.Port = int.Parse(txtPort.Text.ToString());
            info.Name = utils.CheckStr(txtName.Text);
            info.LoginID = utils.CheckStr(txtLoginId.Text);
            // The password goes through GetLoginPass, so an edit with a blank password field keeps
            // the stored value.
            info.LoginPass = utils.CheckStr(GetLoginPass().ToString());
            info.RevertEmail = utils.CheckStr(txtRevertEmail.Text);
            info.Code = rblCode.SelectedValue.ToString();

            if (cbIsUsed.Checked)
                info.IsUsed = 1;
            else
                info.IsUsed = 0;
            info.IsDel = 0;
            return info;
        }

        /// <summary>
        /// entered password, or the stored one when left blank while editing
        /// </summary>
        private string GetLoginPass()
        {
            // Example: editing id "5" with the field blank returns record 5's stored LoginPass.
            // When adding, or when record 5 no longer exists, the blank text is returned as it is.
            if (txtLoginPass.Text == "" && id != "0")
            {
                DataTable dt = DatabaseProvider.GetInstance().GetEmailConfigById(id);
                if (dt.Rows.Count != 0)
                    return dt.Rows[0]["LoginPass"].ToString();
            }
            return txtLoginPass.Text;
        }

        /// <summary>
        /// Send a test mail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSendTest_Click(object sender, System.EventArgs e)
        {
            if (txtEmail.Text.Trim() == "")
            {
                // This message is written straight into the response output rather than through
                // utils.JsAlert.
                Response.Write("<script>alert('请输入发送邮件地址！')</script>");
                return;
            }
            else
            {
                // The test reads the text boxes directly, so it uses the values typed on the page
                // whether they have been saved or not.
                SendByJmail(GetJmailInfo());
            }
        }

        //send SMTP Mail  not instance jmail
        private void SendSMTPEMail(string strSmtpServer, string strFrom, string strFromPass, string strto, string strSubject, string strBody)
        {
            System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient(strSmtpServer);
            smtpClient.UseDefaultCredentials = false;
            smtpClient.Credentials = new System.Net.NetworkCredential(strFrom, strFromPass);
            smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
            System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage(strFrom, strto, strSubject, strBody);
            mailMessage.BodyEncoding = Encoding.UTF8;
            mailMessage.IsBodyHtml = true;
            smtpClient.Send(mailMessage);
        }

        //send test Mail with the values entered on the page
        private void SendByJmail(BrineRio.Email.MailEntity info)
        {
            SckMail oMail = null;

            try
            {
                oMail = new SckMail();
                oMail.SmtpHost = txtSmtp.Text.Trim();
                // Convert.ToInt32 throws on bad port text; the catch below turns that into an
                // alert showing the exception message.
                oMail.Port = Convert.ToInt32(txtPort.Text.Trim());
                oMail.Username = txtLoginId.Text.Trim();
                // This uses the same password fallback as saving, so testing a saved record with a
                // blank password field sends with the stored password.
                oMail.Password = GetLoginPass().Trim();

                // Sends a fixed test subject and body to the address in txtEmail, using the form's
                // other fields for the connection and sender.
                oMail.SendMail(txtRevertEmail.Text.Trim(), txtName.Text.Trim(), txtEmail.Text.Trim(),
                                    txtLoginId.Text.Trim(), SckMail.Prioritys.High, false, "", "主题：测试发送邮件",
                                    "测试通过, 可以使用");

                // SendMail reports failure through ErrorMessage instead of throwing here, so a
                // non-empty message is rethrown to reach the same alert as other errors.
                if (oMail.ErrorMessage != "")
                {
                    throw new Exception(oMail.ErrorMessage);
                }

                utils.JsAlert(Resources.Resource.SendMailSuccess);
            }
            catch (Exception ex)
            {
                utils.JsAlert(ex.Message);
                return;
            }
            finally
            {
                oMail = null;
            }
        }

        /// <summary>
        /// Jmail组件发送邮件信息
        /// </summary>
        /// <returns></returns>
        private MailEntity GetJmailInfo()
        {
            MailEntity info = new MailEntity();
            return info;
        }

        /// <summary>
        /// send Mail  chance event send type chenge Event
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs control</param>
        protected void ddlSendType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            string code = ddlSendType.SelectedValue;
            string name = ddlSendType.SelectedItem.Text;
            // Only an empty value clears the result label; any other value, the placeholder
            // included, is checked by CheckDll.
            if (code != "")
            {
                if (CheckDll(code.ToString()))
                {
                    lblCheckResult.Text = "√";
                }
                else
                {
                    lblCheckResult.Text = "×"+Resources.Resource.UnSupportDll;
                }
            }
            else
            {
                lblCheckResult.Text = "";
            }
		}

        /// <summary>
        /// check whether the component for the email send type is available
        /// </summary>
        /// <param name="dllname"></param>
        /// <returns></returns>
        public bool CheckDll(string dllname)
        {
            string dll = string.Empty;
            // Maps the send-type code to a COM ProgID: "Jmail" maps to JMail.SMTPMail and
            // "NetMail" maps to CDO.Message.
            switch (dllname)
            {
                case "Jmail":
                    dll = "JMail.SMTPMail";
                    break;
                case "NetMail":
                    dll = "CDO.Message";
                    break;
                default:
                    break;
            }
            try
            {
                // The created object is thrown away; only whether creation succeeds matters. Any
                // exception, such as the component not being registered, returns false.
                Server.CreateObject(dll);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
