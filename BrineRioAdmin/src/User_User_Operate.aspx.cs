/*
 * Admin page that creates a member account or edits an existing one. On first load it fills the
 * area picker and group list. It then either loads the user named by the integer "id" query value
 * into the form, or sets up a blank add form whose group is worked out for it. Across postbacks,
 * the IsEdit hidden field carries add or edit mode and CheckedIDS carries the user ID;
 * btnAddSubmit_Click reads both, validates, builds a User entity through GetSource, and inserts or
 * updates it. Group choice switches between a computed label (txtUserGroup with BtnEspecially) and
 * a manual dropdown (ddlUserGroup with btnGeneral), and GetSource reads whichever is visible.
 * Custom registration fields are rendered as raw HTML inputs by BindUserField and read back from
 * the posted form by GetUserFields as a brace-wrapped name:'value' string.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Resources;
using Sample.Web.UI.Compatibility;
using System.Web.SessionState;
using System.Web.Profile;
using BrineRio.Common;
using BrineRio.Control;
using BrineRio.Data;
using BrineRio.Config.Provider;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    /// <summary>
    /// 添加修改会员用户的实现类
    /// </summary>
    public class User_User_Operate : AdminPage, IRequiresSessionState
    {
        #region 属性
        /// <summary>
        /// 基本配置
        /// </summary>
        public BrineRio.Config.BaseConfigInfo BaseConfig;
        #endregion

        #region 控件
        protected Label lblAdd;
        protected Label lblEdit;
        protected HelpCtrl HelpCtrl1;
        protected Label Label1;
        protected TextBox txtName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvUserName;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator3;
        protected HelpCtrl HelpCtrl2;
        protected Label Label2;
        protected TextBox txtEMail;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvEmail;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected HelpCtrl HelpCtrl3;
        protected Label Label3;
        protected TextBox txtPass1;
        protected Label Label4;
        protected TextBox txtPass2;
        protected HelpCtrl HelpCtrl4;
        protected Label Label5;
        protected DropDownList ddlUserGroup;
        protected Button btnGeneral;
        protected Label txtUserGroup;
        protected Button BtnEspecially;
        protected HtmlTableRow trUserGroup;
        protected Label Label18;
        protected Label lbUserConsume;
        protected HtmlAnchor UserLink;
        protected Label Label6;
        protected RadioButtonList rblSex;
        protected Label Label7;
        protected TextBox txtBirthDay;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator revBrithDay;
        protected HelpCtrl HelpCtrl5;
        protected Label Label8;
        protected NumberBox txtCredit;
        protected Label Label9;
        protected NumberBox txtIdentityCard;
        protected Label Label10;
        protected TextBox txtTrueName;
        protected Label Label11;
        protected TextBox txtAddress;
        protected Label Label12;
        protected NumberBox txtPostCode;
        protected Label Label13;
        protected AreaBox txtArea;
        protected Label Label14;
        protected TextBox txtTel;
        protected Label Label15;
        protected TextBox txtPhone;
        protected Label Label16;
        protected TextBox txtQQ;
        protected HelpCtrl HelpCtrl6;
        protected Label Label17;
        protected DropDownList ddlIsLock;
        /// <summary>
        /// Bound by BindUserField to a table whose Name, keyword and Value columns hold the field
        /// label, the input name and ready-made HTML for the input.
        /// </summary>
        protected Repeater rptUserFields;
        protected Button btnAddSubmit;
        protected HtmlInputReset iptReset;
        protected Button btnReturn;
        protected Panel PanelShow;
        protected System.Web.UI.UserControl PageBottom1;
        /// <summary>
        /// Holds the requested user ID, or empty when adding, so the submit handler can still see
        /// it after a postback resets strRequestID.
        /// </summary>
        protected HiddenField CheckedIDS;
        /// <summary>
        /// "1" in edit mode and empty in add mode; set by BindData and read by btnAddSubmit_Click.
        /// </summary>
        protected HiddenField IsEdit;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected HtmlForm form1;
        #endregion

        #region 属性
        /// <summary>
        /// ID
        /// </summary>
        private string strRequestID = "";
        /// <summary>
        /// 添加会员页面
        /// </summary>
        private string strAddPage = "User_User_Operate.aspx";
        /// <summary>
        /// 修改会员页面
        /// </summary>
        private string strEditPage =
            "User_User_Operate.aspx?id={0}";

        #endregion

        #region 页面事件
        /// <summary>
        /// Runs on every request; BaseConfig is loaded before the postback check because the submit
        /// handler later reads BaseConfig.VirtualPath.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            BaseConfig = BaseConfigInfoProvider.GetRealBaseConfig();
            // On postback the controls get their values back from view state, so returning here
            // keeps the administrator's edits from being overwritten by a rebind.
            if (IsPostBack)
            {

                return;
            }
            else
            {
                // The area source and group items are filled first so that BindData can set AreaID
                // and SelectedValue against data that already exists.
                InitListControl();
                InitUserGroup();
                BindData();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // Recomputed at the end from IsEdit; the initial value is not used.
            bool isAdd = true;
            IsEdit.Value = "";
            // Only an id that passes IsInt32 puts the page in edit mode, e.g. "12" edits user 12
            // while "" or "abc" falls through to the add branch.
            strRequestID = utils.BrineRioRequest("id");
            if (utils.IsInt32(strRequestID))
            {
                // Searches by ID alone, with empty strings and -1 meaning no filter on the other
                // criteria; Rows[0] is read without a count check, so the ID must match an
                // existing user.
                DataTable dtUser = DatabaseProvider.GetInstance().GetUserSearch(Convert.ToInt64(strRequestID), "", "", -1, -1, "", "", "", "", "", "", -1);

                txtName.Text = dtUser.Rows[0]["Name"].ToString();
                txtEMail.Text = dtUser.Rows[0]["EMail"].ToString();
                // The user's current group is looked up by name; when one is found it is both
                // selected in the dropdown and shown in the label.
                DataTable dt = DatabaseProvider.GetInstance().GetUserGroupInfo(txtName.Text);
                if (!(dt == null || dt.Rows.Count <= 0))
                {
                    ddlUserGroup.SelectedValue = dt.Rows[0]["ID"].ToString();
                    txtUserGroup.Text = dt.Rows[0]["Name"].ToString();
                }
                rblSex.SelectedValue = dtUser.Rows[0]["Sex"].ToString();
                txtBirthDay.Text = dtUser.Rows[0]["BirthDay"].ToString();
                txtCredit.Value = dtUser.Rows[0]["Credit"].ToString();
                txtIdentityCard.Value = dtUser.Rows[0]["IdentityCard"].ToString();
                txtTrueName.Text = dtUser.Rows[0]["TrueName"].ToString();
                txtAddress.Text = dtUser.Rows[0]["Address"].ToString();
                txtPostCode.Value = dtUser.Rows[0]["PostCode"].ToString();
                // AreaID is stored as text and converted, so the column must hold an integer.
                txtArea.AreaID = Convert.ToInt32(dtUser.Rows[0]["AreaID"].ToString());
                txtTel.Text = dtUser.Rows[0]["Telephone"].ToString();
                txtPhone.Text = dtUser.Rows[0]["Phone"].ToString();
                txtQQ.Text = dtUser.Rows[0]["QQ"].ToString();
                ddlIsLock.SelectedValue = dtUser.Rows[0]["IsLock"].ToString();
                // When the group's MinScore is 0 or more, the shown group is recomputed from the
                // user's order total. GetUserGroupName(sum) gives the matching group, "默认会员组" is
                // the fallback, and the form is switched to label mode. With a negative MinScore,
                // or no group row, the dropdown state is left as it is.
                if (dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0]["MinScore"].ToString()) >= 0)
                {
                    string sum = DatabaseProvider.GetInstance().GetOrderTotalByUserName(txtName.Text);
                    // A missing total (null or "") is treated as "0" before the group lookup.
                    if (sum == null || sum == "")
                    {
                        sum = "0";
                    }
                    DataTable dt1 = DatabaseProvider.GetInstance().GetUserGroupName(sum);
                    if (dt1.Rows.Count != 0)
                    {
                        txtUserGroup.Text = dt1.Rows[0]["Name"].ToString();
                    }
                    else
                    {
                        txtUserGroup.Text = "默认会员组";
                    }
                    ddlUserGroup.Visible = false;
                    btnGeneral.Visible = false;
                    txtUserGroup.Visible = true;
                    BtnEspecially.Visible = true;

                }
                // Marks edit mode for later postbacks; the add branch leaves it empty.
                IsEdit.Value = "1";
                // Both the order total and the custom fields are keyed by the user name, not by
                // the ID.
                BindUserConsume(txtName.Text);

                BindUserField(txtName.Text);
            }
            else
            {
                // -1 is the area value for a new user.
                txtArea.AreaID = -1;
                setUsualUser();
            }

            // The name box is enabled only when adding. Edit-time saves of custom fields are keyed
            // by txtName.Text, so a changed name would no longer match the stored row.
            isAdd = (IsEdit.Value.Length == 0);
            txtName.Enabled = isAdd;
            lblAdd.Visible = isAdd;
            lblEdit.Visible = !isAdd;
            // Copies the ID into a hidden field because strRequestID is only filled during this
            // first-load bind.
            CheckedIDS.Value = strRequestID;
        }

        /// <summary>
        /// 绑定用户自定义字段
        /// </summary>
        /// <param name="userName"></param>
        private void BindUserField(string userName)
        {
            //获取字段列表
            DataTable dtFields = DatabaseProvider.GetInstance().GetIndexuserregfields();
            // With no field definitions the repeater is not bound at all.
            if (dtFields.Rows.Count == 0)
                return;

            // The user's stored custom values come back as one string; v stays empty when the user
            // has none.
            DataTable dtValues = DatabaseProvider.GetInstance().GetUserFieldsByUserName(userName);
            string v = string.Empty;
            if (dtValues.Rows.Count != 0)
                v = dtValues.Rows[0]["Fields"].ToString();

            DataTable dt = new DataTable("UserFields");
            bool isRet = false;
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Value", typeof(string));
            dt.Columns.Add("keyword", typeof(string));
            // Captures name:'value' pairs from the format GetUserFields writes. For example,
            // "{Hobby:'chess',City:'Rome'}" yields (Hobby, chess) and (City, Rome). Names stop at
            // ':', ',' or '{', and values cannot contain an apostrophe.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"([^:,\{]*):'([^']*)'");
            System.Text.RegularExpressions.MatchCollection mc = r.Matches(v);
            for (int i = 0; i < dtFields.Rows.Count; i++)
            {
                // Keeps only fields whose IsSystem is "0" or DBNull; any other value skips the
                // field.
                if (!(dtFields.Rows[i]["IsSystem"].ToString() != "0" && dtFields.Rows[i]["IsSystem"] != DBNull.Value))
                {
                    DataRow row = dt.NewRow();
                    row["Name"] = dtFields.Rows[i]["FieldName"].ToString();
                    row["keyword"] = dtFields.Rows[i]["keyword"].ToString();
                    // InputType "0" is a single-line text box prefilled with the stored value.
                    if (dtFields.Rows[i]["InputType"].ToString() == "0")
                    {
                        isRet = false;
                        for (int j = 0; j < mc.Count; j++)
                        {
                            if (dtFields.Rows[i]["FieldName"].ToString() == mc[j].Groups[1].ToString())
                            {
                                // The stored value is HTML-encoded before going into the value
                                // attribute; if the name matches more than once, the last match
                                // wins.
                                row["Value"] = "<input name=\"" + dtFields.Rows[i]["keyword"].ToString() + "\" type=\"text\" value='" + System.Web.HttpUtility.HtmlEncode(mc[j].Groups[2].ToString()) + "' style=\"width:250px;\" />";
                                isRet = true;
                            }
                        }
                        // No stored value gives an empty text box.
                        if (!isRet)
                        {
                            row["Value"] = "<input name=\"" + dtFields.Rows[i]["keyword"].ToString() + "\" type=\"text\" value='' style=\"width:250px;\" />";
                        }
                    }
                    else if (dtFields.Rows[i]["InputType"].ToString() == "2")
                    {
                        // InputType "2" renders radio buttons, one per '|'-separated option in
                        // InputValue.
                        isRet = false;
                        for (int j = 0; j < mc.Count; j++)
                        {
                            if (dtFields.Rows[i]["FieldName"].ToString() == mc[j].Groups[1].ToString())
                            {
                                // For example, InputValue "Male|Female" with a stored "Female"
                                // checks the second button only.
                                string[] t = dtFields.Rows[i]["InputValue"].ToString().Split('|');
                                for (int k = 0; k < t.Length; k++)
                                {
                                    if (t[k] == mc[j].Groups[2].ToString())
                                    {
                                        // row["Value"] starts as DBNull, whose string form is
                                        // empty, so the first concatenation yields just this
                                        // input. Later options are appended after it.
                                        row["Value"] = row["Value"] + "<input name=\"" + dtFields.Rows[i]["keyword"].ToString() + "\" class=radio type=radio value='" + t[k] + "' checked />" + t[k] + " ";
                                        isRet = true;
                                    }
                                    else
                                    {
                                        row["Value"] = row["Value"] + "<input name=\"" + dtFields.Rows[i]["keyword"].ToString() + "\" class=radio type=radio value='" + t[k] + "' />" + t[k] + " ";
                                        isRet = true;
                                    }
                                }
                            }
                        }
                        // When the user has no stored value, the first option is checked by
                        // default.
                        if (!isRet)
                        {
                            string[] t1 = dtFields.Rows[i]["InputValue"].ToString().Split('|');
                            for (int j = 0; j < t1.Length; j++)
                            {
                                if (j == 0)
                                {
                                    row["Value"] = row["Value"] + "<input name=\"" + dtFields.Rows[i]["keyword"].ToString() + "\" class=radio type=radio value='" + t1[j] + "' checked />" + t1[j] + " ";
                                }
                                else
                                {
                                    row["Value"] = row["Value"] + "<input name=\"" + dtFields.Rows[i]["keyword"].ToString() + "\" class=radio type=radio value='" + t1[j] + "' />" + t1[j] + " ";
                                }
                            }
                        }
                    }
                    else if (dtFields.Rows[i]["InputType"].ToString() == "3")
                    {
                        // InputType "3" renders checkboxes; the stored value is a comma-joined
                        // list of the ticked options.
                        isRet = false;
                        for (int j = 0; j < mc.Count; j++)
                        {
                            if (dtFields.Rows[i]["FieldName"].ToString() == mc[j].Groups[1].ToString())
                            {
                                string[] t1 = dtFields.Rows[i]["InputValue"].ToString().Split('|');
                                for (int k = 0; k < t1.Length; k++)
                                {
                                    // Both sides are wrapped in commas so that whole options
                                    // match. For example, "Red" is found in ",Red,Blue," but not
                                    // in ",DarkRed,".
                                    if (("," + mc[j].Groups[2].ToString() + ",").IndexOf("," + t1[k] + ",") != -1)
                                    {
                                        row["Value"] = row["Value"] + "<input name=\"" + dtFields.Rows[i]["keyword"].ToString() + "\" class=radio type=checkbox value='" + t1[k] + "' checked />" + t1[k] + " ";
                                        isRet = true;
                                    }
                                    else
                                    {
                                        row["Value"] = row["Value"] + "<input name=\"" + dtFields.Rows[i]["keyword"].ToString() + "\" class=radio type=checkbox value='" + t1[k] + "' />" + t1[k] + " ";
                                        isRet = true;
                                    }
                                }
                            }
                        }
                        // Without a stored value no checkbox is ticked.
                        if (!isRet)
                        {
                            string[] t1 = dtFields.Rows[i]["InputValue"].ToString().Split('|');
                            for (int j = 0; j < t1.Length; j++)
                            {
                                row["Value"] = row["Value"] + "<input name=\"" + dtFields.Rows[i]["keyword"].ToString() + "\" class=radio type=checkbox value='" + t1[j] + "' />" + t1[j] + " ";
                            }
                        }
                    }
                    else if (dtFields.Rows[i]["InputType"].ToString() == "4")
                    {
                        // InputType "4" renders a select list, with the same comma matching used
                        // to mark selected options.
                        isRet = false;
                        for (int j = 0; j < mc.Count; j++)
                        {
                            if (dtFields.Rows[i]["FieldName"].ToString() == mc[j].Groups[1].ToString())
                            {
                                string[] t1 = dtFields.Rows[i]["InputValue"].ToString().Split('|');
                                // Value is reset to the opening select tag here, so a repeated
                                // match rebuilds the list rather than appending a second one.
                                row["Value"] = "<select name=\"" + dtFields.Rows[i]["keyword"].ToString() + "\">";
                                for (int k = 0; k < t1.Length; k++)
                                {
                                    if (("," + mc[j].Groups[2].ToString() + ",").IndexOf("," + t1[k] + ",") != -1)
                                    {
                                        row["Value"] = row["Value"] + "<option value='" + t1[k] + "' selected >" + t1[k] + "</option>";
                                        isRet = true;
                                    }
                                    else
                                    {
                                        row["Value"] = row["Value"] + "<option value='" + t1[k] + "' >" + t1[k] + "</option>";
                                        isRet = true;
                                    }
                                }
                                row["Value"] = row["Value"] + "</select>";
                            }
                        }
                        // Without a stored value no option carries selected, so the browser shows
                        // the first one.
                        if (!isRet)
                        {
                            string[] t1 = dtFields.Rows[i]["InputValue"].ToString().Split('|');
                            row["Value"] = "<select name=\"" + dtFields.Rows[i]["keyword"].ToString() + "\">";
                            for (int j = 0; j < t1.Length; j++)
                            {
                                row["Value"] = row["Value"] + "<option value='" + t1[j] + "'>" + t1[j] + "</option>";
                            }
                            row["Value"] = row["Value"] + "</select>";
                        }
                    }

                    // Rows for other InputType values are still added, with Value left DBNull,
                    // which renders as an empty cell.
                    dt.Rows.Add(row);

                }

            }

            rptUserFields.DataSource = dt;
            rptUserFields.DataBind();
        }

        /// <summary>
        /// 绑定用户订单统计
        /// </summary>
        /// <param name="userName"></param>
        private void BindUserConsume(string userName)
        {
            // Only an empty string is replaced with "0" here; a null total is passed through to
            // the label unchanged.
            string sum = DatabaseProvider.GetInstance().GetOrderTotalByUserName(userName);
            if (sum == "")
            {
                sum = "0";
            }
            lbUserConsume.Text = sum;
            // Links to the order list filtered by this user name and statusid 5; UrlEncode keeps
            // names with spaces or symbols intact in the query.
            UserLink.HRef = "Order_Order_Manage.aspx?username=" + Server.UrlEncode(userName) + "&statusid=5";
        }

        #endregion

        #region 方法
        /// <summary>
        /// 初始化列表控件
        /// </summary>
        private void InitListControl()
        {
            // Any failure is swallowed, so the page still loads with an unfilled area picker.
            try
            {
                DataTable dt = DatabaseProvider.GetInstance().GetAreaAll();
                // Tells the AreaBox which columns give the label, the key and the parent key used
                // to build its hierarchy.
                txtArea.TextField = "Name";
                txtArea.ValueField = "ID";
                txtArea.ParentField = "HeadID";
                // A null or empty result gives the picker a null source instead of an empty table.
                if (dt == null || dt.Rows.Count <= 0)
                {
                    txtArea.DataSource = null;
                }
                else
                {
                    txtArea.DataSource = dt;
                }
            }
            catch { }
        }
        /// <summary>
        /// 初始化会员等级
        /// </summary>
        private void InitUserGroup()
        {

            // Errors are swallowed and leave the dropdown empty; GetSource then alerts about the
            // missing group when it is in dropdown mode.
            try
            {
                ListItem il = null;
                DataTable dt = DatabaseProvider.GetInstance().GetUserGroup();
                // Cleared first so the items come only from this query.
                ddlUserGroup.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    il = new ListItem();
                    il.Text = dr["Name"].ToString();
                    il.Value = dr["ID"].ToString();
                    // Groups flagged IsDefault "1" start selected for a new user.
                    if (dr["IsDefault"].ToString() == "1")
                    {
                        il.Selected = true;
                    }
                    ddlUserGroup.Items.Add(il);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            // An empty IsEdit means add mode.
            if (IsEdit.Value.Length == 0)
            {
                // In add mode, both the trimmed name and the trimmed email must not already exist
                // in Web_User; each failed check alerts and stops before any write.
                if (DatabaseProvider.GetInstance().CheckNameExits("Web_User", "Name", txtName.Text.Trim()))
                {

                    utils.JsAlert(Resource.UserIsExist);
                    return;
                }
                if (DatabaseProvider.GetInstance().CheckNameExits("Web_User", "Email", txtEMail.Text.Trim()))
                {
                    utils.JsAlert(Resource.EmailIsExist);
                    return;
                }
                // A password is required when adding, and both boxes must match.
                if (txtPass1.Text == "" || txtPass2.Text == "")
                {
                    utils.JsAlert(Resource.PleaseInputPassword);
                    return;
                }
                if (txtPass1.Text != txtPass2.Text)
                {
                    utils.JsAlert(Resource.PasswordError);
                    return;
                }
                // The entity is built by GetSource; after the insert, an admin log is written and
                // the success page offers "add another" and "return to list" links.
                DatabaseProvider.GetInstance().InsertUser(GetSource());
                RecordAdminLogForAdd();
                string[] aa = new string[] { Resource.GoOnADD, strAddPage, Resource.ReturnList, PageFlow.User_User_Operate_Return };
                utils.ShowSuccess(aa);
            }
            else
            {
                // In edit mode, the email must not belong to any other user name; both inputs pass
                // through CheckStr before being placed in the query.
                if ((DbHelper.ExecuteString("SELECT Email FROM Web_User WHERE Email='" + utils.CheckStr(txtEMail.Text.Trim()) + "' AND Name<>'" + utils.CheckStr(txtName.Text.Trim()) + "'").Length) > 0)
                {
                    utils.JsAlert(Resource.EmailIsExist);
                    return;
                }
                // The ID comes from the hidden field filled during the first load.
                string Userid = CheckedIDS.Value;

                // Passwords are optional when editing; only if either box is filled must the two
                // match.
                if (txtPass1.Text != "" || txtPass2.Text != "")
                {
                    if (txtPass1.Text != txtPass2.Text)
                    {
                        utils.JsAlert(Resource.PasswordError);
                        return;
                    }
                }

                // The custom fields are written after the user row, updating the existing fields
                // row for this name or inserting one when none exists.
                DatabaseProvider.GetInstance().UpdateUser(GetSource(), Userid);
                if (DatabaseProvider.GetInstance().CheckUserFieldExits(txtName.Text))
                {
                    DatabaseProvider.GetInstance().UpdateUserFieldsByUserName(txtName.Text, utils.CheckStr(GetUserFields()));
                }
                else
                {
                    DatabaseProvider.GetInstance().InsertNewUserFields(txtName.Text, utils.CheckStr(GetUserFields()));
                }

                // The log entry records the edited ID in the form ID={n}.
                RecordAdminLog("Edit", "ID={" + Userid + "}");
                // When a new password was entered, control leaves this page: it redirects to the
                // InfoCenter API with the user name and the MD5 of the trimmed new password, and
                // no success page is shown.
                if (txtPass1.Text != "" || txtPass2.Text != "")
                {
                    // The name is re-read from the database by ID, with 0 used when the hidden ID
                    // is not an integer.
                    string UserName = DbHelper.ExecuteString("SELECT [Name] FROM Web_User WHERE ID = " + (utils.IsInt32(Userid) ? Userid : "0"));
                    // ic_url is the weblogin page for this user, passed URL-encoded to the API as
                    // a return address.
                    string ic_url = BaseConfig.VirtualPath + "weblogin/User_User_Operate.aspx?id=" + Userid;
                    // ic_code is a hash computed through utils.MD5 and sent along with the
                    // request.
                    string ic_code = utils.MD5("INFOCENTER_SECRET_PLACEHOLDER");
                    string myUrl = utils.GetTrueUrl() +
                        BaseConfig.VirtualPath +
                        "member/InfoCenter/InfoCenterApi.aspx?action=updatepwd&ic_app=BrineRio&ic_key=User&username=" + System.Web.HttpUtility.UrlEncode(UserName) +
                        "&password=" + utils.MD5(txtPass1.Text.Trim()) +
                        "&ic_code=" + ic_code + "&ic_url=" + System.Web.HttpUtility.UrlEncode(ic_url);
                    Response.Redirect(myUrl);
                    Response.End();
                }
                else
                {
                    // Without a password change, the success page links back to this page for the
                    // same ID, built by replacing {0} in strEditPage.
                    string[] aa = new string[] { Resource.GoOnEdit, strEditPage.Replace("{0}", Userid), Resource.ReturnList, PageFlow.User_User_Operate_Return };
                    utils.ShowSuccess(aa);
                }
            }
        }

        /// <summary>
        /// 获取自定义字段值
        /// </summary>
        private string GetUserFields()
        {
            string ks = string.Empty, vs = string.Empty;
            // userFields holds the comma-separated names of the posted inputs and userFieldsName
            // the matching field names, paired by position; userFieldsName must have at least as
            // many entries.
            if (Request.Form["userFields"] != null)
            {
                ks = Request.Form["userFields"].ToString();
                vs = Request.Form["userFieldsName"].ToString();
            }
            // For example, userFields "f1,f2" and userFieldsName "Hobby,City" with f1=chess and
            // f2=Rome give "{Hobby:'chess',City:'Rome'}", the format BindUserField parses.
            string[] aks = ks.Split(',');
            string[] avs = vs.Split(',');
            string uf = string.Empty;
            uf = "{";
            // If userFields was not posted, Split("") returns one empty entry, so the loop runs
            // once and the result is "{:''}".
            for (int i = 0; i < aks.Length; i++)
            {
                if (i == 0)
                {
                    // Request.Form joins repeated names with commas, which is how ticked
                    // checkboxes reach the comma list that BindUserField matches.
                    uf += avs[i] + ":'" + Request.Form[aks[i]] + "'";
                }
                else
                {
                    uf += "," + avs[i] + ":'" + Request.Form[aks[i]] + "'";
                }
            }
            uf += "}";

            return uf;
        }
        /// <summary>
        /// 返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // Leaves without saving.
            Response.Redirect(PageFlow.User_User_Operate_Return);
        }
        /// <summary>
        /// 获得所需数据实体
        /// </summary>
        private BrineRio.Entity.User GetSource()
        {
            BrineRio.Entity.User userInfo = new BrineRio.Entity.User();
            // In label mode, the group is found by its displayed name; if no row matches, GroupID
            // keeps its default value.
            if (!ddlUserGroup.Visible)
            {
                DataTable dt = DatabaseProvider.GetInstance().GetUserGroupID(txtUserGroup.Text);
                if (dt.Rows.Count > 0)
                {
                    userInfo.GroupID = Convert.ToInt32(dt.Rows[0]["ID"].ToString());
                }
            }
            // In dropdown mode, the selected item's value is used instead.
            if (!txtUserGroup.Visible)
            {
                if (ddlUserGroup.Items.Count == 0)
                {
                    // With no groups loaded, it alerts and returns at once, leaving every other
                    // property unset; the caller still goes on to insert or update with it.
                    utils.JsAlert("请选择会员等级！");
                    return userInfo;
                }
                userInfo.GroupID = Convert.ToInt32(ddlUserGroup.SelectedItem.Value);
            }

            userInfo.Name = txtName.Text.Trim();
            userInfo.Email = txtEMail.Text.Trim();
            // The password is trimmed here, and trimmed again when hashed for the InfoCenter
            // redirect.
            userInfo.Password = txtPass1.Text.Trim();
            userInfo.Sex = Convert.ToInt32(rblSex.SelectedValue);
            userInfo.BirthDay = txtBirthDay.Text.Trim();
            // Credit, PostCode and the selected sex and lock values go through Convert.ToInt32, so
            // empty or non-numeric text throws FormatException.
            userInfo.Credit = Convert.ToInt32(txtCredit.Value);
            userInfo.IdentityCard = txtIdentityCard.Value.Trim();
            userInfo.TrueName = txtTrueName.Text.Trim();
            userInfo.Address = txtAddress.Text.Trim();
            userInfo.PostCode = Convert.ToInt32(txtPostCode.Value);
            userInfo.AreaID = txtArea.AreaID;
            userInfo.Telephone = txtTel.Text.Trim();
            userInfo.Phone = txtPhone.Text.Trim();
            userInfo.QQ = txtQQ.Text.Trim();
            userInfo.IsLock = Convert.ToInt32(ddlIsLock.SelectedValue);

            return userInfo;
        }
        /// <summary>
        /// 特殊会员等级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnEspecially_Click(object sender, EventArgs e)
        {
            // Switches to manual mode: the dropdown and the "general" button are shown, and the
            // computed label is hidden.
            ddlUserGroup.Visible = true;
            btnGeneral.Visible = true;
            txtUserGroup.Visible = false;
            BtnEspecially.Visible = false;
        }
        /// <summary>
        /// 会员等级改为普通会员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnGeneral_Click(object sender, EventArgs e)
        {
            // Mirrors setUsualUser. When the AddUser cookie is "1", the parameterless
            // GetUserGroupName supplies the name. Otherwise the group comes from the order total
            // for txtName.Text, with the parameterless lookup as fallback.
            string isAdd = string.Empty;
            if (Request.Cookies["AddUser"] == null)
            {
                isAdd = "";
            }
            else
            {
                isAdd = Request.Cookies["AddUser"].Value;
            }
            if (isAdd == "1")
            {
                string name = DatabaseProvider.GetInstance().GetUserGroupName();
                txtUserGroup.Text = name;
            }
            else
            {
                string sum = DatabaseProvider.GetInstance().GetOrderTotalByUserName(txtName.Text);
                if (sum == null || sum == "")
                {
                    sum = "0";
                }
                DataTable dt1 = DatabaseProvider.GetInstance().GetUserGroupName(sum);
                if (dt1 != null && dt1.Rows.Count > 0)
                {
                    txtUserGroup.Text = dt1.Rows[0]["Name"].ToString();
                }
                else
                {
                    string name = DatabaseProvider.GetInstance().GetUserGroupName();
                    txtUserGroup.Text = name;
                }
            }
            // Returns to label mode, which GetSource reads by group name.
            ddlUserGroup.Visible = false;
            btnGeneral.Visible = false;
            txtUserGroup.Visible = true;
            BtnEspecially.Visible = true;
        }
        /// <summary>
        /// Used on first load in add mode, where txtName.Text is still empty, so the order total is
        /// looked up for an empty name unless the AddUser cookie is "1".
        /// </summary>
        private void setUsualUser()
        {
            string isAdd = string.Empty;
            if (Request.Cookies["AddUser"] == null)
            {
                isAdd = "";
            }
            else
            {
                isAdd = Request.Cookies["AddUser"].Value;
            }
            if (isAdd == "1")
            {
                string name = DatabaseProvider.GetInstance().GetUserGroupName();
                txtUserGroup.Text = name;
            }
            else
            {
                string sum = DatabaseProvider.GetInstance().GetOrderTotalByUserName(txtName.Text);
                if (sum == null || sum == "")
                {
                    sum = "0";
                }
                DataTable dt1 = DatabaseProvider.GetInstance().GetUserGroupName(sum);
                if (dt1 != null && dt1.Rows.Count > 0)
                {
                    txtUserGroup.Text = dt1.Rows[0]["Name"].ToString();
                }
                else
                {
                    string name = DatabaseProvider.GetInstance().GetUserGroupName();
                    txtUserGroup.Text = name;
                }
            }
            // Leaves the page in label mode, so a new user's group comes from this computed name
            // unless the administrator presses BtnEspecially.
            ddlUserGroup.Visible = false;
            btnGeneral.Visible = false;
            txtUserGroup.Visible = true;
            BtnEspecially.Visible = true;
        }
        #endregion
        #region Web Definition
        /// <summary>
        /// Gives typed access to the request's profile by casting Context.Profile.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Exposes the HttpApplication handling the current request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        #endregion
    }
}
