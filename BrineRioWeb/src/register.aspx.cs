/*
 * Handles member registration. The same page serves the form, HTML fragments for area dropdowns, a
 * user-name availability check and the final sign-up. The constructor does the routing: it stops
 * early when registration is closed, answers action=area requests with a select element, and
 * returns on GET. On POST it picks a handler from the value of the first posted form field. The
 * sign-up handler validates input and inserts the user, then logs them in, stores custom fields,
 * grants bonus points, sends mail, issues a member card and redirects. Handlers share the request
 * through HttpContext and the config field loaded in the constructor.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.Common;
using System.Collections.Specialized;
using BrineRio.EmailSend;
using System.Text;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace BrineRio.Web
{
    public class register : TplPage
    {
        public BaseConfig config;
        public string url = string.Empty;
        public string u = string.Empty;
        /// <summary>
        /// These hold the path and the '$'-separated contents of config/ApiConfig.config. They are
        /// filled only after a successful insert, to decide whether to redirect to the InfoCenter
        /// login.
        /// </summary>
        private string kftconfigpath = string.Empty;
        private string[] kftconfigcontent;

        public register()
        {
            this.config = DatabaseProvider.GetInstance().ReadBaseConfig();
            // CanReg "1" closes registration: the configured message is written and the response
            // ends before any other request handling.
            if (this.config.CanReg.Value == "1")
            {
                HttpContext.Current.Response.Write(this.config.CloseRegContent);
                HttpContext.Current.Response.End();
                return;
            }

            this.url = utils.BrineRioRequest("url");
            this.u = utils.BrineRioRequest("u");

            #region Post
            string tmpOP = "";
            FromLoad frmLoad = null;

            string act = utils.BrineRioRequest("action");
            string id = utils.BrineRioRequest("id");
            string level = utils.BrineRioRequest("level");
            // The area request does not need POST. It is answered with a select fragment for the
            // children of id at the given level, and the response then ends.
            if (act == "area")
            {
                #region JS取数据方式
                DataTable areadt = DatabaseProvider.GetInstance().GetIndexareasearch(id, level);
                OutPutArea(areadt, level);
                HttpContext.Current.Response.End();
                #endregion
            }
            if (HttpContext.Current.Request.HttpMethod != "POST")
                return;
            if (HttpContext.Current.Request.Form.Count > 0)
            {
                //0.Check
                tmpOP = HttpContext.Current.Request.Form[0];
                // The value, not the name, of the first form field selects the handler.
                // OP_Register signs up, OP_VaildUID checks a name, and anything else gets an error
                // text, so the form must post that field first.
                switch (tmpOP)
                {
                    case "OP_Register":
                        frmLoad = new FromLoad(frmRegister_OnLoad);
                        break;
                    case "OP_VaildUID":
                        frmLoad = new FromLoad(VaildUID_OnLoad);
                        break;
                    default:
                        frmLoad = new FromLoad(Other_OnPost);
                        break;
                }
                // Each handler receives the posted form as sender and null event args.
                if (frmLoad != null)
                    frmLoad(HttpContext.Current.Request.Form, null);
            }
            #endregion

        }


        /// <summary>
        /// Emits a select named txtAreaID_{level} whose onchange calls changecat with the same
        /// level; e.g. level "2" yields txtAreaID_2, a name the sign-up handler reads back. An
        /// empty table or a non-numeric level writes nothing, so the caller ends the response with
        /// an empty body.
        /// </summary>
        private void OutPutArea(DataTable dt, string level)
        {
            StringBuilder ret = new StringBuilder();
            if (dt.Rows.Count == 0)
                return;
            int levelNum;
            if (!int.TryParse(level, out levelNum))
                return;
            ret.Append(@"<select class=""input7"" name=""txtAreaID_" + levelNum + @""" height=""100"" onchange=""changecat(this," + levelNum + @")"">");
            ret.Append(@"<option value=""0"">-请选择-</option>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ret.Append(@"<option value=""" + dt.Rows[i]["id"].ToString() + @""">" + dt.Rows[i]["name"].ToString() + @"</option>");
            }
            ret.Append("</select>");
            HttpContext.Current.Response.Write(ret.ToString());
        }

        protected void frmRegister_OnLoad(NameValueCollection sender, EventArgs e)
        {
            string code1 = utils.BrineRioRequest("verify", "1");
            string url = utils.BrineRioRequest("url");
            string code2;
            // The captcha is checked only when SafeCode_Reg is "0". The posted verify value must
            // then equal utils.GetVerifyCode().
            if (config.SafeCode_Reg.Value == "0")
            {
                code2 = utils.GetVerifyCode();

                if (code1 != code2)
                {
                    utils.JsAlert("验证码不正确！");
                    return;
                }
            }

            int areaid = 0;
            User newUser = new User();

            newUser.Name = utils.BrineRioRequest("txtUID", "1", "").ToString();
            // VaildUserID returns true when the name is free, so false here means the name is
            // taken or the lookup failed. This check runs before the length check.
            if (!VaildUserID(newUser.Name))
            {
                utils.JsAlert("对不起，用户名已存在。\\n请使用别的用户名！");
                return;
            }
            if (newUser.Name.Length < 2)
            {
                utils.JsAlert("用户名小于2个字符！");
                return;
            }
            #region 验证Email
            newUser.Email = utils.BrineRioRequest("txtEmail", "1", "").ToString();
            if (DatabaseProvider.GetInstance().CheckNameExits("Web_User", "Email", newUser.Email))
            {
                utils.JsAlert("对不起，该EMAIL已存在。\\n请使用别的EMAIL！");
                return;
            }
            #endregion

            #region 验证手机号
            // The phone is checked for uniqueness only when verifyPhone is "1". Single quotes are
            // doubled before the value goes into the SQL literal, and the returned count text must
            // parse as an int.
            string verifyPhone = utils.BrineRioRequest("verifyPhone", "1", "0");
            if (verifyPhone == "1")
            {
                newUser.Phone = utils.BrineRioRequest("field_15281", "1", "").ToString();
                string count = DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_User WHERE Phone = '" + (newUser.Phone ?? "").Replace("'", "''") + "'");
                if (int.Parse(count) > 0)
                {
                    utils.JsAlert("对不起，该手机号已存在。\\n请使用别的手机号！");
                    return;
                }
            }
            #endregion



            newUser.Password = utils.BrineRioRequest("txtPass01", "1", "").ToString();
            if (newUser.Password.Length < 6)
            {
                utils.JsAlert("密码至少输入6个字符！");
                return;
            }
            newUser.CommendUser = utils.BrineRioRequest("txtCommendUser", "1", "").ToString();
            // Here the sense is reversed: if VaildUserID reports a non-empty recommender's name as
            // free, no such user exists, so registration stops.
            if (!string.IsNullOrEmpty(newUser.CommendUser) && VaildUserID(newUser.CommendUser))
            {
                utils.JsAlert("对不起，推荐人不存在。\\n请填写正确的用户名！");
                return;
            }
            newUser.Sex = Convert.ToInt32(utils.BrineRioRequest("rblSex", "1", "0"));

            newUser.TrueName = utils.BrineRioRequest("txtTrueName", "1", "").ToString();

            newUser.IdentityCard = utils.BrineRioRequest("txtIdentityCard", "1", "").ToString();

            //判断注册地区终级ID
            areaid = int.Parse(utils.BrineRioRequest("txtAreaID_4", "1", "0").ToString());//得到街道地区的ID(最底层),注册资料中是显示第4层下拉列表
            //如果街道(最底层街道)地区值为0
            if (areaid == 0)
            {
                //得到区镇(第3层街道)地区的ID
                areaid = int.Parse(utils.BrineRioRequest("txtAreaID_3", "1", "0").ToString());
                if (areaid == 0)
                {
                    //得到市(第2层街道)地区的ID
                    areaid = int.Parse(utils.BrineRioRequest("txtAreaID_2", "1", "0").ToString());
                    if (areaid == 0)
                    {
                        if (utils.BrineRioRequest("txtAreaID_1", "1", "0").ToString() == "")
                        {
                            areaid = 0;
                        }
                        else
                        {
                            //得到省(第1层街道)地区的ID
                            areaid = int.Parse(utils.BrineRioRequest("txtAreaID_1", "1", "0").ToString());
                        }
                    }
                }
            }
            // The deepest non-zero level wins. With txtAreaID_4 = 0, txtAreaID_3 = 0 and
            // txtAreaID_2 = 35, the user gets area 35. An empty txtAreaID_1 gives 0, and any
            // non-numeric level value makes int.Parse throw.
            newUser.AreaID = areaid;

            newUser.Address = utils.BrineRioRequest("txtAddress", "1", "").ToString();
            newUser.Telephone = utils.BrineRioRequest("txtTelephone", "1", "").ToString();

            newUser.QQ = utils.BrineRioRequest("txtQQ", "1", "").ToString();
            newUser.Question = utils.BrineRioRequest("txtQuestion", "1", "").ToString();
            newUser.Answer = utils.BrineRioRequest("txtAnswer", "1", "").ToString();

            newUser.CommendUser = utils.BrineRioRequest("txtCommendUser", "1", "").ToString();

            // The group is the first row flagged IsDefault = 1. Failing that, it is the group with
            // the lowest ID, or 0 when no groups exist.
            DataTable dtdefault = DbHelper.ExecuteDataTable("SELECT * FROM Web_UserGroup WHERE IsDefault = 1");
            if (dtdefault.Rows.Count == 0)
            {
                DataTable dtany = DbHelper.ExecuteDataTable("SELECT TOP 1 * FROM Web_UserGroup ORDER BY ID ASC");
                if (dtany.Rows.Count == 0)
                {
                    newUser.GroupID = 0;
                }
                else
                {
                    newUser.GroupID = int.Parse(dtany.Rows[0]["ID"].ToString());
                }
            }
            else
            {
                newUser.GroupID = int.Parse(dtdefault.Rows[0]["ID"].ToString());
            }

            // An InsertUser result of -1 is treated as success. Login, custom fields, bonuses,
            // mail, card and redirect all run only on this branch.
            if (DatabaseProvider.GetInstance().InsertUser(newUser) == -1)
            {
                this.Login(newUser.Name);
                this.InsertUserRegFields(newUser.Name);  //注册下来后保存用户自定义字段
                // Config is read again after the insert, and the bonus, mail, card and redirect
                // settings below come from this copy.
                this.config = DatabaseProvider.GetInstance().ReadBaseConfig();


                //查看开发通配置文件对象是否存在
                this.kftconfigpath = Server.MapPath(BaseConfig.VirtualPath + "config/ApiConfig.config");
                this.kftconfigcontent = new string[3];
                bool isallowedkftuser = true;
                // The InfoCenter redirect is enabled only when the file exists and its third
                // '$'-separated segment is exactly "1".
                if (File.Exists(kftconfigpath))
                {
                    this.kftconfigcontent = File.ReadAllText(kftconfigpath, Encoding.UTF8).Split('$');
                    if (this.kftconfigcontent[2] == "1")
                    {
                        isallowedkftuser = true;
                    }
                    else
                    {
                        isallowedkftuser = false;
                    }
                }
                else
                {
                    isallowedkftuser = false;
                }





                // RegBonus and IntroducerBonus must parse as ints. Each bonus is added only when
                // it is greater than zero, and the second goes to the recommender name.
                if (int.Parse(this.config.RegBonus) > 0)
                {
                    DatabaseProvider.GetInstance().AddUserScore(newUser.Name, this.config.RegBonus, "会员注册送积分", "会员注册送积分");
                }
                if (int.Parse(this.config.IntroducerBonus) > 0)
                {
                    DatabaseProvider.GetInstance().AddUserScore(newUser.CommendUser, this.config.IntroducerBonus, "推荐会员送积分", "推荐会员送积分");
                }
                if (config.SendEMail.Value == "0")
                {
                    // Mail is sent only when SendEMail is "0", with the user name and "1" as
                    // content arguments. Any exception is swallowed, so registration still
                    // completes.
                    try
                    {
                        ISendProvider isp = MailSend.GetInstance("Member");
                        isp.ProcessMailContent(new string[] { newUser.Name, "1" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                    }
                    catch
                    {
                    }
                }

                if (config.CanGetCard.Value == "0")//如果开启会员卡注册生成会员卡
                {
                    string v_cardnumber = string.Empty;
                    string v_cardpassword = string.Empty;

                    // The card number and password come back through the ref arguments. They are
                    // delivered to the new member as an internal message built by GetMsgInfo.
                    DatabaseProvider.GetInstance().InsertNewRegUserCard(newUser.Name, ref v_cardnumber, ref v_cardpassword);
                    DatabaseProvider.GetInstance().InsertUserMsg(GetMsgInfo(newUser.Name, v_cardnumber, v_cardpassword));

                }

                string tmpReturnAfterReg = this.config.ReturnAfterReg.Value;
                string redirectUrl = string.Empty;

                string returnUrl = utils.BrineRioRequest("url", "1");
                // The user's row is updated with the page's guid before either redirect.
                DatabaseProvider.GetInstance().UpdateUserGuid(newUser.Name, this.guid);
                // With InfoCenter enabled, the browser goes to InfoCenterApi.aspx with
                // action=login and the posted username and password. The request also carries an
                // email of username plus "@mail.example", ic_code set to the MD5 of a fixed key
                // string, and ic_url pointing at index.aspx. Username, password, email and ic_url
                // are URL-encoded.
                if (isallowedkftuser)
                {
                    string kftusername = utils.BrineRioRequest("username", "1");
                    string kftpassword = utils.BrineRioRequest("password", "1");
                    string kftemail = kftusername + "@mail.example";
                    string keycode = utils.MD5("YOUR_INFOCENTER_KEY");



                    url = utils.GetTrueUrl() + BaseConfig.VirtualPath + "member/InfoCenter/InfoCenterApi.aspx?action=login&ic_app=BrineRio&ic_key=User&ic_code=" + keycode
+ "&username=" + HttpUtility.UrlEncode(kftusername) + "&password=" + HttpUtility.UrlEncode(kftpassword) + "&email=" + HttpUtility.UrlEncode(kftemail) + "&ic_url=" + HttpUtility.UrlEncode(BaseConfig.VirtualPath + "index.aspx");
                    HttpContext.Current.Response.Redirect(url);
                    HttpContext.Current.Response.End();
                }
                else
                {


                    // ReturnAfterReg "0" selects the member center, "1" the home page and "2" the
                    // posted url; any other value leaves redirectUrl empty.
                    switch (tmpReturnAfterReg)
                    {
                        case "0": //default会员中心
                            redirectUrl = BaseConfig.VirtualPath + "member/index.aspx";
                            break;
                        case "1": //首页
                            redirectUrl = BaseConfig.VirtualPath + "index.aspx";
                            break;
                        case "2": //指定页面
                            redirectUrl = returnUrl;
                            break;
                    }
                    HttpContext.Current.Response.Redirect(BaseConfig.VirtualPath + "registerok.aspx");
                }
            }
            else
            {
                utils.JsAlert("注册失败！请重新再试一次！");
                return;
            }
        }

        /// <summary>
        /// Stores the values of non-system registration fields as object-literal text, e.g. fields
        /// hobby and job posted as reading and teacher give {hobby:'reading',job:'teacher'}. The
        /// key is the row's FieldName and the value is read from the form under the row's keyword.
        /// The counter i tracks included fields so that only the second and later ones get a
        /// leading comma. With no custom fields the text is {}.
        /// </summary>
        private void InsertUserRegFields(string userName)
        {
            int i = 0;
            string fieldJsonArray = string.Empty;
            DataTable dt = DatabaseProvider.GetInstance().GetIndexuserregfields();
            fieldJsonArray = @"{";
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                if (dt.Rows[j]["IsSystem"].ToString() != "1")
                {
                    if (i == 0)
                    {
                        fieldJsonArray = fieldJsonArray + dt.Rows[j]["FieldName"].ToString() + @":'" + HttpContext.Current.Request.Form[dt.Rows[j]["keyword"].ToString()] + @"'";
                    }
                    else
                    {
                        fieldJsonArray = fieldJsonArray + @"," + dt.Rows[j]["FieldName"].ToString() + @":'" + HttpContext.Current.Request.Form[dt.Rows[j]["keyword"].ToString()] + @"'";
                    }
                    i++;
                }
            }
            fieldJsonArray = fieldJsonArray + @"}";

            DatabaseProvider.GetInstance().InsertNewUserFields(utils.CheckStr(userName), utils.CheckStr(fieldJsonArray));

        }

        private void ApiAct()
        {
        }


        private void RegDZ()
        {
        }

        //注册信息送会员卡信息
        private UserMsg GetMsgInfo(string username, string number, string password)
        {
            UserMsg msg = new UserMsg();
            msg.Title = "您注册赠送的会员卡号和密码";
            msg.Content = this.MakeContent(number, password);
            msg.SendName = "系统自动";
            msg.MsgTo = username;
            return msg;
        }

        /// <summary>
        /// Performs a GET on url and reads the body as UTF-8. Errors from GetResponse or from
        /// reading yield an empty string. WebRequest.Create sits outside the try, so a malformed
        /// url throws to the caller.
        /// </summary>
        private string GetRequestText(string url)
        {
            string result;
            StreamReader _stream = null;
            StreamWriter _streamwriter = null;
            Encoding encoding = Encoding.GetEncoding("utf-8");
            System.Net.WebRequest _request = null;
            System.Net.WebResponse _response = null;
            _request = System.Net.WebRequest.Create(url);
            try
            {
                _response = _request.GetResponse();
                _stream = new StreamReader(_response.GetResponseStream(), encoding);
                result = _stream.ReadToEnd();
            }
            catch (Exception)
            {
                result = "";
            }
            return result;
        }


        private string MakeContent(string cardnumber, string cardpassword)
        {
            return "您的会员卡号是：" + cardnumber + "， 您的密码是：" + cardpassword;

        }

        #region Primary

        /// <summary>
        /// This is the shared signature for the POST handlers chosen in the constructor.
        /// </summary>
        private delegate void FromLoad(NameValueCollection sender, EventArgs e);

        /// <summary>
        /// Replies with plain text: "-1" when the name is free, "0" when it is taken, or the
        /// exception message. The finally block writes the reply and ends the response on every
        /// path.
        /// </summary>
        protected void VaildUID_OnLoad(NameValueCollection sender, EventArgs e)
        {
            string ret = "";
            string chkuid = "";
            try
            {
                chkuid = utils.BrineRioRequest("txtUID", "1", "").ToString();
                if (VaildUserID(chkuid))
                {
                    ret = "-1";
                }
                else
                {
                    ret = "0";
                }
            }
            catch (Exception ex)
            {
                ret = ex.Message;
            }
            finally
            {
                HttpContext.Current.Response.Write(ret);
                HttpContext.Current.Response.End();
            }
        }


        /// <summary>
        /// Handles an unrecognised first form value by writing the error text and ending the
        /// response.
        /// </summary>
        protected void Other_OnPost(NameValueCollection sender, EventArgs e)
        {
            HttpContext.Current.Response.Write("<font color=\"red\">101 Unknow Post Data!</font>");
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// Returns true only when the lookup gives null or no rows, meaning the name is unused. An
        /// existing user or an exception from the lookup both give false, so a database error reads
        /// as a taken name.
        /// </summary>
        private bool VaildUserID(string strName)
        {
            bool flag = false;
            try
            {
                DataTable dt = DatabaseProvider.GetInstance().GetUserByName(strName);
                if (dt == null || dt.Rows.Count <= 0)
                {
                    flag = true;
                }
            }
            catch
            {
            }
            return flag;
        }

        #endregion

    }
}
