/*
 * Admin page that sends one chosen email to a chosen set of recipients, either at once or
 * scheduled for later. On the first request it fills the content dropdown and four recipient
 * lists, and builds the send-object radio list from the "SendObject" menu rows. Changing the radio
 * choice shows one recipient row, and picking a content loads its body into the editor. On send,
 * the radio value ("0" to "3") picks how recipients are collected. ProcessUserList then sends and
 * logs each one, or only logs it with the scheduled time. An admin log entry is written at the
 * end.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Threading;
using BrineRio.Web.UI;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.EmailSend;
namespace BrineRio.Admin
{
    /// <summary>
    /// Email_GroupSend_Operate 的摘要说明。
    /// </summary>
    public class Email_GroupSend_Operate : AdminPage, IRequiresSessionState
    {
        /// <summary>
        /// These protected fields are matched by ID to the controls declared in the page markup.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Label lblAdd;
        protected System.Web.UI.WebControls.Label lblSendObject;
        protected System.Web.UI.WebControls.RadioButtonList rblSendObject;
        protected System.Web.UI.WebControls.Label lblUserList;
        protected System.Web.UI.WebControls.ListBox lbUserList;
        protected System.Web.UI.WebControls.Button btnSelectAll;
        protected System.Web.UI.HtmlControls.HtmlTableRow trUserList;
        protected System.Web.UI.WebControls.Label lblEmailGroup;
        protected System.Web.UI.WebControls.ListBox lbEmailGroupList;
        protected System.Web.UI.HtmlControls.HtmlTableRow trEmailGroupList;
        protected System.Web.UI.WebControls.Label lblOrderUser;
        protected System.Web.UI.WebControls.ListBox lbOrderUser;
        protected System.Web.UI.HtmlControls.HtmlTableRow trOrderUser;
        protected System.Web.UI.WebControls.Label lblUserGroup;
        protected System.Web.UI.WebControls.ListBox lbUserGroup;
        protected System.Web.UI.HtmlControls.HtmlTableRow trUserGroup;
        protected System.Web.UI.WebControls.Label lblSelectContent;
        protected System.Web.UI.WebControls.DropDownList ddlSelectContent;
        protected System.Web.UI.WebControls.Label lblContent;
        protected BrineRio.Control.FCKeditor FCKContent;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected System.Web.UI.WebControls.Label lblTimeSend;
        protected System.Web.UI.WebControls.CheckBox cbIsTimeSend;
        protected BrineRio.Control.NumberBox intervalNum;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtSendTime;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.HtmlControls.HtmlTableRow trSendTime;
        protected System.Web.UI.WebControls.Button btnSend;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected System.Web.UI.UserControl PageBottom1;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// Hides the base Profile. The `as` cast returns null when the current profile is not a
        /// DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return Context.Profile as System.Web.Profile.DefaultProfile; }
        }
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            base.IsLogin();
            // Binding runs only on the first request; on postbacks the lists keep their items and
            // selections through view state, and rebinding here would clear the user's selections.
            if (!IsPostBack)
            {
                this.BindData();
                // The Code column becomes each radio item's value, and the handlers below compare
                // these values against "0" to "3".
                DataTable dt = DatabaseProvider.GetInstance().GetMenuByCode("SendObject");

                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    ListItem litem = new ListItem();
                    litem.Text = dt.Rows[i]["Name"].ToString();
                    litem.Value = dt.Rows[i]["Code"].ToString();

                    // Inserting at index i on a list that starts empty keeps the database row
                    // order.
                    rblSendObject.Items.Insert(i, litem);

                }
                // A selection made in code does not raise SelectedIndexChanged, so the initial
                // visibility of the recipient rows comes from the markup rather than from
                // rblSendObject_SelectedIndexChanged.
                rblSendObject.SelectedIndex = 0;
            }
        }
        private void BindData()
        {
            //email内容
            DataView dv = DatabaseProvider.GetInstance().GetEmailContent().DefaultView;
            // The placeholder has the value "0". The content handler ignores "0", and the subject
            // line is left empty for it.
            utils.BindSelect(this.ddlSelectContent, dv, Resources.Resource.PleaseSelect, "0", "title", "id");


            //用户列表
            dv = DatabaseProvider.GetInstance().GetUserAll().DefaultView;
            // Overwrites Name in the fetched table with "Name---TrueName---Email" (for example
            // "a---b---c@d"). btnSend_Click splits this display text back into its three parts.
            // This only lines up when none of the fields contains "---" or "│".
            for (int i = 0; i < dv.Table.Rows.Count; i++)
            {
                DataRow dr = dv.Table.Rows[i];
                dr["Name"] = dv.Table.Rows[i]["Name"].ToString() + "---" + dv.Table.Rows[i]["TrueName"].ToString() + "---" + dv.Table.Rows[i]["Email"].ToString();

            }
            this.lbUserList.DataSource = dv;
            this.lbUserList.DataTextField = "Name";
            // The item value is the email, but sending reads the parts from the item text, not
            // from this value.
            this.lbUserList.DataValueField = "Email";
            this.lbUserList.DataBind();

            //email组
            dv = DatabaseProvider.GetInstance().GetEmailGroup().DefaultView;
            this.lbEmailGroupList.DataSource = dv;
            this.lbEmailGroupList.DataTextField = "Name";
            // Group ids are later joined into a comma-separated list for GetUserByEmailGroupID.
            this.lbEmailGroupList.DataValueField = "id";
            this.lbEmailGroupList.DataBind();

            //user组
            dv = DatabaseProvider.GetInstance().GetUserGroupAll().DefaultView;
            this.lbUserGroup.DataSource = dv;
            this.lbUserGroup.DataTextField = "Name";
            this.lbUserGroup.DataValueField = "id";
            this.lbUserGroup.DataBind();

            //已订阅用户列表
            dv = DatabaseProvider.GetInstance().GetSubscription().DefaultView;
            // The filter limits which rows are bound to the list. The loop below still walks every
            // row of the underlying table, filtered out or not.
            dv.RowFilter=" Status=1";
            for (int i = 0; i < dv.Table.Rows.Count; i++)
            {
                DataRow dr = dv.Table.Rows[i];
                // Display text becomes "UserName---Email---Categoryname". When sending, part 0 is
                // used as the name and part 1 as the email.
                dr["Categoryname"] = dv.Table.Rows[i]["UserName"].ToString() + "---" + dv.Table.Rows[i]["Email"].ToString() + "---" + dv.Table.Rows[i]["Categoryname"].ToString();

            }
            this.lbOrderUser.DataSource = dv;
            this.lbOrderUser.DataTextField = "Categoryname";
            this.lbOrderUser.DataValueField = "Email";
            this.lbOrderUser.DataBind();


        }

        /// <summary>
        /// Each of the four known values shows exactly one recipient row and hides the other three.
        /// Any other value leaves visibility as it was.
        /// </summary>
        protected void rblSendObject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.rblSendObject.SelectedValue == "0")
            {
                this.trUserList.Visible = true;
                this.trUserGroup.Visible = false;
                this.trOrderUser.Visible = false;
                this.trEmailGroupList.Visible=false;

            }
            else if (this.rblSendObject.SelectedValue == "1")
            {

                this.trUserList.Visible = false;
                this.trEmailGroupList.Visible = true;
                this.trUserGroup.Visible = false;
                this.trOrderUser.Visible = false;
            }
            else if (this.rblSendObject.SelectedValue == "2")
            {

                this.trUserList.Visible = false;
                this.trEmailGroupList.Visible = false;
                this.trUserGroup.Visible = true;
                this.trOrderUser.Visible = false;

            }
            else if (this.rblSendObject.SelectedValue == "3")
            {
                this.trUserList.Visible = false;
                this.trEmailGroupList.Visible = false;
                this.trUserGroup.Visible = false;
                this.trOrderUser.Visible = true;
            }
        }

        protected void ddlSelectContent_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // "0" is the placeholder and leaves the editor alone. Any other choice replaces
            // whatever is in the editor with the stored body from the first returned row.
            if (this.ddlSelectContent.SelectedValue != "0")
            {
                DataTable dt = DatabaseProvider.GetInstance().GetEmailContentById(this.ddlSelectContent.SelectedValue);
                this.FCKContent.Text = dt.Rows[0]["Content"].ToString();
            }
        }

        /// <summary>
        /// The send-time row, and the time it holds, only matter while this box is checked.
        /// </summary>
        protected void cbIsTimeSend_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.cbIsTimeSend.Checked)
            {

                this.trSendTime.Visible = true;
            }
            else
            {
                this.trSendTime.Visible = false;
            }
        }

        /// <summary>
        /// Recipients are gathered according to the radio value, and ProcessUserList handles one
        /// recipient per call. A recipient whose send or log fails does not stop the loop.
        /// </summary>
        protected void btnSend_Click(object sender, System.EventArgs e)
        {

            if (this.cbIsTimeSend.Checked)
            {

                // A past time raises an alert and stops the handler, so nothing is sent or logged.
                if (DateTime.Parse(this.txtSendTime.Text) <= System.DateTime.Now)
                {
                    utils.JsAlert(Resources.Resource.NotExpTime);
                    return;
                }
            }
            // Value "0" sends to each selected item of the user list, using the parts packed into
            // the item text by BindData.
            if (this.rblSendObject.SelectedValue == "0")
            {

                for (int i = 0; i < this.lbUserList.Items.Count; i++)
                {
                    if (this.lbUserList.Items[i].Selected)
                    {
                        // Turns "---" into a single separator character so that one-character
                        // Split yields name, true name and email at indexes 0, 1 and 2.
                        string[] item = this.lbUserList.Items[i].Text.Replace("---", "│").Split('│');
                        ProcessUserList(item[0], item[1], item[2]);
                    }
                }
            }
            else if (this.rblSendObject.SelectedValue == "1")
            {
                string m_emailgroupID = "";
                for (int i = 0; i < this.lbEmailGroupList.Items.Count; i++)
                {

                    if (this.lbEmailGroupList.Items[i].Selected)
                    {
                        // Builds a comma-separated id list. For example, selecting groups 3 and 7
                        // gives "3,7". If nothing is selected the string stays empty.
                        m_emailgroupID =(m_emailgroupID==""?this.lbEmailGroupList.Items[i].Value: m_emailgroupID+","+this.lbEmailGroupList.Items[i].Value);
                        

                    }
                }

                // Each member row returned for the groups becomes one ProcessUserList call.
                DataTable dt = DatabaseProvider.GetInstance().GetUserByEmailGroupID(m_emailgroupID);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string m_name = dt.Rows[i]["Name"].ToString() ;
                    string m_truename = dt.Rows[i]["TrueName"].ToString();
                    string m_email = dt.Rows[i]["Email"].ToString();
                    ProcessUserList(m_name, m_truename, m_email);
                }
            }
            else if (this.rblSendObject.SelectedValue == "2")
            {
                string m_groupids = "";
                for (int i = 0; i < this.lbUserGroup.Items.Count; i++)
                {

                    if (this.lbUserGroup.Items[i].Selected)
                    {
                        m_groupids = (m_groupids == "" ? this.lbUserGroup.Items[i].Value : m_groupids + "," + this.lbUserGroup.Items[i].Value);
                        

                    }
                }
                
                // An empty first argument with the joined user-group ids fetches the users of
                // those groups.
                DataTable dt = DatabaseProvider.GetInstance().GetUserSearch("", m_groupids);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string m_name = dt.Rows[i]["Name"].ToString();
                    string m_truename = dt.Rows[i]["TrueName"].ToString();
                    string m_email = dt.Rows[i]["Email"].ToString();
                    ProcessUserList(m_name, m_truename, m_email);
                }
            }
            else if (this.rblSendObject.SelectedValue == "3")
            {
                for (int i = 0; i < this.lbOrderUser.Items.Count; i++)
                {
                    if (this.lbOrderUser.Items[i].Selected)
                    {
                        string[] item = this.lbOrderUser.Items[i].Text.Replace("---", "│").Split('│');
                        // Subscriber text has no true-name part. So the user name (part 0) goes
                        // into the true-name argument and the email is part 1. For example,
                        // "bob---b@x---News" gives name "", true name "bob", email "b@x".
                        string m_name ="";;
                        string m_truename = item[0];
                        string m_email = item[1];
                        ProcessUserList(m_name,m_truename,m_email);
                    }
                }
            }
            // Runs after every recipient has been handled, whatever the outcome for each one.
            utils.ShowSuccess(Resources.Resource.GoOnEdit, "Email_GroupSend_Operate.aspx", Resources.Resource.ReturnList, "Email_EmailLog_Manage.aspx");

            //记录日志
            this.RecordAdminLog("Send", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_EmailLog") + "}");
        }




        /// <summary>
        /// 发送订阅邮件
        /// </summary>
        private void ProcessUserList(string susernname, string sname, string semail)
        {
            // The subject is the selected content's title, or empty for the "0" placeholder. The
            // body is read from the editor, so edits made after loading a content are what get
            // sent.
            string memailtitle =(this.ddlSelectContent.SelectedValue == "0" ? "" : this.ddlSelectContent.SelectedItem.Text);
            string memailcontent =this.FCKContent.Text;

            string returnflag = "";
            string m_username = susernname;
            string m_sendobjectname = sname;
            string m_sendobjectemail = semail;


            // The log entity stores CheckStr-processed copies of the values, while the mail
            // provider below receives the raw title, content and names.
            Entity.EmailLog mEmailLogEntity = new Entity.EmailLog();
            mEmailLogEntity.EmailTitle = utils.CheckStr(memailtitle);
            mEmailLogEntity.EmailContent = utils.CheckStr(memailcontent);
            mEmailLogEntity.SendObject = utils.CheckStr(m_sendobjectname);
            mEmailLogEntity.SendObjectEmail = utils.CheckStr(m_sendobjectemail);
            mEmailLogEntity.UserName = utils.CheckStr(m_username);
            mEmailLogEntity.SendCategory = "Group";
            // Any exception, including a bad interval or send time, writes its message into the
            // response and skips this recipient's log row. The caller then goes on to the next
            // recipient.
            try
            {
                if (!this.cbIsTimeSend.Checked)
                {
                    // The interval is slept in milliseconds before every immediate send, all
                    // within the request. For example, 500 with 10 recipients adds 5 seconds. Zero
                    // or negative values skip the pause.
                    int m_intervalNum = Int32.Parse(this.intervalNum.Value);
                    if (m_intervalNum > 0) Thread.Sleep(m_intervalNum);

                    ISendProvider myInstance = MailSend.GetInstance("Group");
                    // Argument order passed to the provider: title, content, recipient email, user
                    // name, recipient name, category. The default email configuration is passed
                    // alongside.
                    returnflag = myInstance.ProcessMailContent(new string[] { memailtitle, memailcontent, m_sendobjectemail, m_username, m_sendobjectname, "Group" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                    // Only the exact string "Success" maps to status 1; any other result maps to
                    // 2. SendType 0 marks an immediate send stamped with the current time.
                    if (returnflag == "Success")
                        returnflag = "1"; else
                        returnflag = "2";

                    mEmailLogEntity.SendStatus = Int32.Parse(returnflag);
                    mEmailLogEntity.SendType = 0;
                    mEmailLogEntity.Date = System.DateTime.Now;
                }
                else
                {
                    // A scheduled entry sends nothing here. It is logged with status 0, SendType 1
                    // and the requested send time as its date.
                    mEmailLogEntity.SendStatus = 0;
                    mEmailLogEntity.SendType = 1;
                    mEmailLogEntity.Date = DateTime.Parse(this.txtSendTime.Text);
                }
                DatabaseProvider.GetInstance().InsertEmailLog(mEmailLogEntity);
            }
            catch (System.Exception ex)
            {
                Response.Write(ex.Message.ToString());
            }
        }
        /// <summary>
        /// Selects only the items of the user list; the other recipient lists are left unchanged.
        /// </summary>
        protected void btnSelectAll_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < this.lbUserList.Items.Count; i++)
            {
                    this.lbUserList.Items[i].Selected = true;

            }
        }


    }
}
