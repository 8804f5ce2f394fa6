/*
 * Shows the member's name, email and security question, and saves a new question and answer. On
 * first load, the user row for LoginID fills the labels and the answer box, and the stored
 * question is selected in a list built from a registration field. Saving calls UpdateUserAnswer
 * and, only if that does not throw, tries an optional SMS and an optional email. Each step appends
 * its label text to MsgSend, and one alert shows the combined message at the end.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using BrineRio.Common;


using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.MobleSend;
using BrineRio.EmailSend;



namespace BrineRio.NewMember
{
    public partial class User_Email_Manage : MemberPage
    {
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #region 页面初始化

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitPage();
            }
        }
        /// <summary>
        /// 初始化安全问题
        /// </summary>
        private void InitPage()
        {
            // Any exception during loading is swallowed, leaving the controls empty or partly
            // filled.
            try
            {
                DataTable dt = DatabaseProvider.GetInstance().GetUserByName(LoginID);

                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    lblName.Text = dr["Name"].ToString();
                    lblEmail.Text = dr["Email"].ToString();
                    txtAnswer.Text = dr["Answer"].ToString();
                    DataTable dtFieldInput = DatabaseProvider.GetInstance().GetUserRegFieldById("12");

                    if (dtFieldInput.Rows.Count != 0)
                    {
                        // InputValue holds the questions separated by '|', e.g. "A|B|C" gives
                        // three items; with no row, the list stays unbound and nothing is
                        // selected.
                        drpQuestion.DataSource = dtFieldInput.Rows[0]["InputValue"].ToString().Split('|');
                        drpQuestion.DataBind();
                    }
                    // Selection is by exact text match against the stored question, so a question
                    // no longer in the list leaves no item selected.
                    for (int i = 0; i < drpQuestion.Items.Count; i++)
                    {
                        if (drpQuestion.Items[i].Text == dr["Question"].ToString())
                        {
                            drpQuestion.Items[i].Selected = true;
                        }
                    }
                }
            }
            catch
            { }
        }



        #endregion 页面初始化




        #region 修改安全问题和答案（预留）

        protected void btnChgAnswer_Click(object sender, EventArgs e)
        {
            string reString = "";
            string MsgSend = "";
            string Question = string.Empty;
            bool isSucceed = true;
            // Success means only that no exception was thrown; the returned count is not checked.
            try
            {
                reString = txtAnswer.Text.Trim();
                Question = drpQuestion.SelectedItem.Text;
                int result = DatabaseProvider.GetInstance().UpdateUserAnswer(LoginID, reString, Question);
                MsgSend += transJsContent(lblSuccess.Text);
            }
            catch
            {
                isSucceed = false;
                MsgSend += transJsContent(lblFail.Text);
            }
            DataTable ddd;
            if (isSucceed)
            {
                //手机短信通知
                try
                {
                    // The SMS is sent only when the row's IsOk is "1"; any error here is swallowed
                    // and does not change isSucceed.
                    ddd = DatabaseProvider.GetInstance().GetIndexgetIsOk("18");
                    if (ddd != null && ddd.Rows.Count > 0)
                    {
                        if (ddd.Rows[0]["IsOk"].ToString() == "1")
                        {
                            IMobleSend send = MobleSend.MobleSend.GetInstance("Registration");
                            string[] strArr = { username, "18", ddd.Rows[0]["InfoCont"].ToString() };
                            send.ProcessMobleContent(strArr);
                        }
                    }
                }
                catch (Exception ms)
                {
                    ms.Message.ToString();
                }
                //邮箱
                try
                {
                    string s = string.Empty;
                    DataTable dt = DatabaseProvider.GetInstance().GetEmailContentSearch("2");
                    // Mail goes out only when IsAct is "1"; otherwise s stays empty and falls into
                    // the failure branch below, appending the mail-failure text.
                    if (dt != null && dt.Rows.Count > 0 && dt.Rows[0]["IsAct"].ToString() == "1")
                    {
                        ISendProvider isp = MailSend.GetInstance("Member");
                        string[] strArr = { LoginID, "2" };
                        s = isp.ProcessMailContent(strArr, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                    }
                    // "Success", "1" and "10" count as sent, and the raw result is appended after
                    // the sent text, e.g. the sent label followed by "1".
                    if (s == "Success" || s == "1" || s == "10") MsgSend = MsgSend + transJsContent(lblMailSend.Text) + s;
                    else
                    {
                        isSucceed = false;
                        MsgSend += transJsContent(lblMailFail.Text);
                    }
                }
                catch
                {
                    isSucceed = false;
                    MsgSend += transJsContent(lblMailFail.Text);
                }
            }
            GC.Collect();
            // One alert shows every part collected above, in the order the steps ran.
            utils.JsAlert(MsgSend);

        }




        #endregion



    }
}
