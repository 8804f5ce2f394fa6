/*
 * Lets an admin add points to one user's score or take points away, and lists that user's score
 * log. On first load BindData reads the user id from the query string, looks the user up with
 * GetUserSearch, shows the name and current score, and binds GetUserScoreLog to the grid. If the
 * id is not an integer, the submit button is disabled. On submit, btnAddSubmit_Click reads the
 * amount, the current score shown on the page and the direction chosen in ddlIsOut ("1" means
 * subtract), checks them, and calls OperateUserScoreLog. After that call succeeds it records an
 * admin log entry and alerts success with a link back to the user list.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using BrineRio.Common;
    using BrineRio.Web.UI;

    public partial class User_UserScore_Operate : BrineRio.Web.UI.AdminPage,IRequiresSessionState
    {
        /// <summary>
        /// Set only inside BindData, which runs on the first GET; each request uses a new page
        /// instance, so on postbacks this field is back to "".
        /// </summary>
        private string strRequestID = "";
        /// <summary>
        /// Both the success alert and the return button send the user to this page.
        /// </summary>
        private string strReturnPage = "User_User_Manage.aspx";

        /// <summary>
        /// Label 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblPageTitle;

        /// <summary>
        /// Label1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label1;

        /// <summary>
        /// lblName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblName;

        /// <summary>
        /// Label5 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label5;

        /// <summary>
        /// txtOldScore 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label txtOldScore;

        /// <summary>
        /// Label6 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label6;

        /// <summary>
        /// ddlIsOut 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlIsOut;

        /// <summary>
        /// txtScore 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BrineRio.Control.NumberBox txtScore;

        /// <summary>
        /// Label7 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label7;

        /// <summary>
        /// txtDescription 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtDescription;

        /// <summary>
        /// revDescription 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator revDescription;

        /// <summary>
        /// Label8 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label8;

        /// <summary>
        /// GridViewShow 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;

        /// <summary>
        /// btnAddSubmit 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnAddSubmit;

        /// <summary>
        /// iptReset 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputReset iptReset;

        /// <summary>
        /// btnReturn 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnReturn;

        /// <summary>
        /// PanelShow 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Panel PanelShow;

        /// <summary>
        /// PageBottom1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.UserControl PageBottom1;

        /// <summary>
        /// CheckedIDS 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;

        /// <summary>
        /// PageIndex 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField PageIndex;

        /// <summary>
        /// MaxPageIndex 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;

        /// <summary>
        /// Alert 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.UserControl Alert;

        /// <summary>
        /// form1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;


        /// <summary>
        /// Gives the request's profile as DefaultProfile, hiding the inherited Profile property;
        /// the cast throws if the configured profile is of another type.
        /// </summary>
        new protected DefaultProfile Profile
        {
            get { return ((DefaultProfile)(this.Context.Profile)); }
        }

        /// <summary>
        /// Shortcut to the HttpApplication that is serving the current request.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// The user data and the log are loaded only on the first GET; on postback the submit
        /// handler uses the name and score labels filled at that point.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack == false)
            {
                BindData();
            }
        }

        private void BindData() 
        {
            try
            {


                // A missing "id" key gives null, so ToString throws and control goes to the catch
                // below.
                strRequestID = Request.QueryString["id"].ToString();
                if (utils.IsInt32(strRequestID))
                {
                    // Looks the user up by the parsed id, passing empty strings and -1 for all of
                    // the other parameters.
                    DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetUserSearch(Convert.ToInt32(strRequestID), 
                                                                                            "", 
                                                                                            "", 
                                                                                            -1, 
                                                                                            -1, 
                                                                                            "", 
                                                                                            "",
                                                                                            "", 
                                                                                            "",
                                                                                            "", 
                                                                                            "", 
                                                                                            -1);
                    // If no row is found, the name and score stay blank and the submit button
                    // stays enabled; a later submit then fails to convert the empty score text and
                    // shows MsgErrOperateFail.
                    if (dt.Rows.Count > 0) 
                    {
                        lblName.Text = dt.Rows[0]["Name"].ToString();
                        // The submit handler reads the current score back from this label, so the
                        // check that blocks taking away more than the user has depends on this
                        // text.
                        txtOldScore.Text = dt.Rows[0]["Score"].ToString();

                        // The grid shows this user's score log; GetUserScoreLog is passed the id
                        // and an empty string.
                        GridViewShow.DataSource = BrineRio.Data.DatabaseProvider.GetInstance().GetUserScoreLog(Convert.ToInt32(strRequestID), "").DefaultView;
                        GridViewShow.DataBind();

                    }
                }
                else
                {
                    // An id that is not an integer disables submitting, so no score change can be
                    // made for it.
                    btnAddSubmit.Enabled = false;
                }
            }
            catch
            {
                // Any failure during loading clears the id, and the empty value is what gets
                // written to CheckedIDS.
                strRequestID = "";
            }
            CheckedIDS.Value = strRequestID;
        }

        /// <summary>
        /// 添加
        /// </summary>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                string strScoreLogType = "";
                // Convert.ToInt32 throws on input that is not a number; the catch then shows
                // MsgErrOperateFail.
                int intScore = Convert.ToInt32(txtScore.Value);
                int intOldScore = Convert.ToInt32(txtOldScore.Text.Trim());            
                // Only the value "1" means subtract; every other selected value is treated as
                // adding points.
                bool isOut = ddlIsOut.SelectedValue == "1";
                // Zero or negative amounts are rejected for both directions.
                if (intScore <= 0)
                {
                    utils.JsAlert(Resources.Resource.PleaseInputOperateScore);
                    return;
                }
                // Only subtraction is capped by the current score: with 50 points, subtracting 80
                // is rejected, subtracting 50 is allowed and leaves 0, and adding 80 has no cap.
                if (intScore > intOldScore && isOut == true)
                {
                    utils.JsAlert(Resources.Resource.MsgErrScoreEnough);
                    return;
                }
                // The log entry's type text is chosen from the direction: AdminSubScore for
                // subtracting and AdminAddScore for adding.
                if (isOut == true)
                    strScoreLogType = Resources.Resource.AdminSubScore;
                else
                    strScoreLogType = Resources.Resource.AdminAddScore;
                // The user is identified by the displayed name, not by the id. The direction is
                // passed as the integer from ddlIsOut, with the amount, the old score, the log
                // type and the trimmed description.
                BrineRio.Data.DatabaseProvider.GetInstance().OperateUserScoreLog(lblName.Text.Trim(), Convert.ToInt32(ddlIsOut.SelectedValue), Convert.ToInt32(txtScore.Value), Convert.ToInt32(txtOldScore.Text.Trim()), strScoreLogType, txtDescription.Text.Trim());
                // The admin log is written only after OperateUserScoreLog returns; if that call
                // throws, neither the log entry nor the success alert happens.
                this.RecordAdminLogForAdd();
                utils.JsAlert(Resources.Resource.OperateSuccess, strReturnPage);
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }

        /// <summary>
        /// 跳转
        /// </summary>
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Goes back to the user list without saving anything.
            Response.Redirect(strReturnPage);
        }
    }
}
