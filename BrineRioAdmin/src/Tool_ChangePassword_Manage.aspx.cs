/*
 * Lets the logged-in admin change their own password. On submit, custom validators check the old
 * password against the stored MD5 hash, require both new fields and require them to match. The
 * trimmed new password's MD5 is then saved through the database provider. On success the browser
 * is redirected to the InfoCenter API with the user name, the new hash and a code hashed from a
 * fixed key, so that side can update its copy.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public partial class Tool_ChangePassword_Manage : BrineRio.Web.UI.AdminPage
    {
        #region
        /// <summary>
        /// 页面启动初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            string  webpagename = utils.GetWebPageName();
            string CC = utils.MD5("INFOCENTER_KEY_PLACEHOLDER");
            string  webpage = "weblogin/show.aspx";


            // ValidateSubmit runs the validators itself, and a failed check returns before any
            // database write.
            if (!ValidateSubmit())
                return;
            
            // The hash is built from the trimmed new password, so leading or trailing spaces typed
            // in the box are not part of it.
            int retValue = BrineRio.Data.DatabaseProvider.GetInstance().ChangeAdminPassword(LoginID, BrineRio.Common.utils.MD5(txtPass01.Text.Trim()));//修改密码
            if (retValue > 0)
            {
                // The password value is already an MD5 hash and is appended unencoded; the user
                // name and return page are URL-encoded.
                string url = utils.GetTrueUrl() + "/member/InfoCenter/InfoCenterApi.aspx?action=updatepwd&ic_app=BrineRio&ic_key=User&ic_code=" + CC + "&username=" + HttpUtility.UrlEncode(LoginID) + "&password=" + BrineRio.Common.utils.MD5(txtPass01.Text.Trim()) + "&ic_url=" + HttpUtility.UrlEncode(webpage);
                System.Web.HttpContext.Current.Response.Redirect(url);
                System.Web.HttpContext.Current.Response.End();
            }
            else
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }



        }
        /// <summary>
        /// 提交前验证
        /// </summary>
        /// <returns></returns>
        private bool ValidateSubmit()
        {
            // Runs each CustomValidator placed directly in PanelShow and ANDs their results, so
            // one failure fails the submit while every validator still sets its message.
            bool ret = true;
            System.Web.UI.WebControls.CustomValidator cv = null;
            foreach (System.Web.UI.Control c in PanelShow.Controls)
            {
                if (c is System.Web.UI.WebControls.CustomValidator)
                {
                    cv = (System.Web.UI.WebControls.CustomValidator)c;
                    cv.Validate();
                    ret &= cv.IsValid;
                }
            }

            // If either new-password validator failed, the mismatch validator is marked valid so
            // its message is not shown too; ret was computed earlier and stays false.
            if (!(cvPass01.IsValid && cvPass02.IsValid))
            {
                cvPassEquls.IsValid = true;
            }
            return ret;
        }

        /// <summary>
        /// 自定义验证密码是否相等
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void cvPassEquls_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            // An exact, untrimmed comparison: "abc" and "abc " count as different even though both
            // would be saved with the same hash.
            args.IsValid = txtPass01.Text == txtPass02.Text;
        }
        /// <summary>
        /// 验证旧密码
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void ValidateTextBox(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            System.Web.UI.WebControls.CustomValidator cv = source as System.Web.UI.WebControls.CustomValidator;
            if (txtOldPass.Text.Length == 0)
            {
                args.IsValid = false;
                cv.Text = "必须输入旧密码!";
                return;
            }

            try
            {
                DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetAdminByName(LoginID);
                // Exactly one row for LoginID is required; no row or several rows are reported as
                // a missing or logged-out user.
                if (dt != null && dt.Rows.Count == 1)
                {
                    DataRow dr = dt.Rows[0];
                    // The old password is hashed untrimmed, unlike the new one, and compared as a
                    // string with the stored Pass column.
                    if (dr["Pass"].ToString() != BrineRio.Common.utils.MD5(txtOldPass.Text))
                    {
                        cv.Text = "输入的密码不正确.";
                        args.IsValid = false;
                    }
                    else
                    {
                        args.IsValid = true;
                        cv.Text = "";
                    }
                }
                else
                {
                    args.IsValid = false;
                    cv.Text = "用户名不存在或已经登出系统!";
                }
            }
            catch (Exception ex)
            {
                // Any lookup failure marks the field invalid and shows the exception message as
                // the validator text.
                args.IsValid = false;
                cv.Text = ex.Message;
            }
        }
        /// <summary>
        /// 验证密码
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void ValidatePass(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            // Passes any non-empty value of the bound control.
            args.IsValid = args.Value.Length > 0;
        }
        #endregion
    }
}
