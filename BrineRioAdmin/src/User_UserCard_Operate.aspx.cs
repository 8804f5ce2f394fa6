/*
 * Lets an admin create a batch of cards of one of three kinds (UserCard, PriceCard or ShopCard),
 * chosen by the "id" query value. On first load BindData sets the page title and the return link
 * for that kind, fills default values into the form, and saves the kind in the CheckedIDS hidden
 * field so the postback knows which branch to take. On submit, btnAddSubmit_Click gets a list of
 * card numbers from Genercard.GetCard and checks the price by kind. It builds the matching entity
 * with GetUserCard, GetPriceCard or GetShopCard and hands the list and entity to the data
 * provider. The number of rows the provider reports picks the alert script written into JsAlert,
 * which also sends the browser to the return link.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Collections.Generic;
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

    public partial class User_UserCard_Operate : BrineRio.Web.UI.AdminPage,IRequiresSessionState
    {
        /// <summary>
        /// Label 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblPageTitle01;

        /// <summary>
        /// Label 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblPageTitle02;

        /// <summary>
        /// Label6 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label6;

        /// <summary>
        /// btnRetrun 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnRetrun;

        /// <summary>
        /// Label1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label1;

        /// <summary>
        /// txtPrice 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BrineRio.Control.NumberBox txtPrice;

        /// <summary>
        /// Label2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label2;

        /// <summary>
        /// txtDispenseCount 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BrineRio.Control.NumberBox txtDispenseCount;

        /// <summary>
        /// HelpCtrl1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BrineRio.Control.HelpCtrl HelpCtrl1;

        /// <summary>
        /// Label3 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label3;

        /// <summary>
        /// txtEndDate 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;

        /// <summary>
        /// revEndDate 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator revEndDate;

        /// <summary>
        /// HelpCtrl3 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BrineRio.Control.HelpCtrl HelpCtrl3;

        /// <summary>
        /// Label4 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label4;

        /// <summary>
        /// txtNum01 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtNum01;

        /// <summary>
        /// txtNum02 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtNum02;

        /// <summary>
        /// txtNum03 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtNum03;

        /// <summary>
        /// txtNum04 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtNum04;

        /// <summary>
        /// HelpCtrl2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BrineRio.Control.HelpCtrl HelpCtrl2;

        /// <summary>
        /// Label9 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label9;

        /// <summary>
        /// txtDispenseOrder 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtDispenseOrder;

        /// <summary>
        /// Label5 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label5;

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
        /// JsAlert 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BrineRio.Control.ClientScriptBox JsAlert;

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
        /// Form defaults are set only on the first GET, so a postback keeps the values the user
        /// typed and the kind stored in CheckedIDS.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack == false)
            {
                BindData();
            }
        }

        /// <summary>
        /// Reads the card kind from the query string and prepares the form for it; whatever id is
        /// read here ends up in CheckedIDS for the submit handler.
        /// </summary>
        private void BindData() 
        {
            // Starts empty so that, if reading the query string throws, CheckedIDS is still set to
            // an empty string below.
            string id="";
            try
            {
                // A missing "id" key gives null, so ToString throws; control goes to the empty
                // catch, the defaults below are skipped, and id stays "".
                id =Request.QueryString["id"].ToString();
                if (id == "PriceCard")
                {
                    lblPageTitle02.Text = Resources.Resource.PriceCard.ToString();
                    btnRetrun.HRef = "User_PriceCard_Manage.aspx";
                }
                else if (id == "ShopCard")
                {
                    lblPageTitle02.Text = Resources.Resource.ShopCard.ToString();
                    btnRetrun.HRef = "User_ShopCard_Manage.aspx";
                }
                else if (id == "UserCard")
                {
                    // Only the UserCard kind gets a starting price of 0, which fits the submit
                    // check that lets UserCard through at 0 but needs PriceCard and ShopCard above
                    // 0.
                    txtPrice.Value = "0";
                    lblPageTitle02.Text = Resources.Resource.UserCard.ToString();
                    btnRetrun.HRef = "User_UserCard_Manage.aspx";
                }
                else
                {
                    // For any unknown kind the return link is empty; on submit none of the insert
                    // branches runs, so RecordCount stays 0 and the all-exist message is shown.
                    btnRetrun.HRef = "";
                }
                // The default end date is one year from today, written as yyyy-MM-dd so that
                // GetUserCard and the other builders can turn it back into a DateTime with
                // Convert.ToDateTime.
                txtEndDate.Text = System.DateTime.Now.AddYears(1).ToString("yyyy-MM-dd");
                // The first two number fields are filled by Genercard.RndNum(4); the same four
                // fields are passed to Genercard.GetCard on submit.
                txtNum01.Text = Genercard.RndNum(4);
                txtNum02.Text = Genercard.RndNum(4);
                // The third and fourth fields start at "1".
                txtNum03.Text = "1";
                txtNum04.Text = "1";
            }
            catch
            { 
            }

            // Stores the kind in a hidden field so it is posted back with the form;
            // btnAddSubmit_Click branches on this value and not on the query string.
            CheckedIDS.Value = id;
        }

        /// <summary>
        /// 加载当前状态值
        /// </summary>
        public string FormatLockState(string strFlag)
        {
            // Maps "0" and "1" to their resource texts; any other value, null included, gives an
            // empty string.
            if (strFlag == "0")
                return Resources.Resource.IsRemark_0;
            if (strFlag == "1")
                return Resources.Resource.IsRemark_1;
            return "";
        }

        /// <summary>
        /// 添加
        /// </summary>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            // Any exception below, such as a FormatException from a non-numeric price or end date,
            // ends in the catch, which shows MsgErrOperateFail.
            try
            {
                // RecordCount receives the number of rows the provider reports; intCardCount is
                // the number requested, and the two are compared after the insert.
                int RecordCount = 0;
                int intCardCount = 0;
                // If the count is not an Int32, intCardCount stays 0 and is passed to GetCard as
                // is; only a parsed value below 1 is rejected here.
                if (utils.IsInt32(txtDispenseCount.Value))
                {
                    intCardCount = Convert.ToInt32(txtDispenseCount.Value);
                    if (intCardCount < 1)
                    {
                        utils.JsAlert("发放数量不能小于1");
                        return;
                    }
                }        
                // The requested count and the four number fields go to GetCard; the list it
                // returns is what gets inserted.
                List<string> li = Genercard.GetCard(intCardCount, txtNum01.Text.Trim(), txtNum02.Text.Trim(), txtNum03.Text.Trim(), txtNum04.Text.Trim());
                // An empty list ends the handler without any alert.
                if (li.Count <= 0)
                    return;
                // Branches on the kind saved during the first load; each branch checks the price
                // and then calls its own insert method with the list and the entity built from the
                // form.
                if (CheckedIDS.Value == "UserCard")
                {
                    // UserCard accepts a price of 0 and rejects only negative prices.
                    if (Convert.ToDecimal(txtPrice.Value) < 0)
                    {
                        JsAlert.ScriptText = "alert('" + Resources.Resource.PleaseInputCardPrice + "');";
                        return;
                    }
                    RecordCount = BrineRio.Data.DatabaseProvider.GetInstance().InsertUserCard(li, this.GetUserCard());

                }
                else if (CheckedIDS.Value == "PriceCard")
                {
                    // PriceCard needs a price above 0, so 0 is rejected here.
                    if (Convert.ToDecimal(txtPrice.Value) <= 0)
                    {
                        JsAlert.ScriptText = "alert('" + Resources.Resource.PleaseInputCardPrice + "');";
                        return;
                    }
                    RecordCount = BrineRio.Data.DatabaseProvider.GetInstance().InsertPriceCard(li,this.GetPriceCard());
                }
                else if (CheckedIDS.Value == "ShopCard")
                {
                    // ShopCard needs a price above 0, in the same way as PriceCard.
                    if (Convert.ToDecimal(txtPrice.Value) <= 0)
                    {
                        JsAlert.ScriptText = "alert('" + Resources.Resource.PleaseInputCardPrice + "');";
                        return;
                    }
                    RecordCount = BrineRio.Data.DatabaseProvider.GetInstance().InsertShopCard(li, this.GetShopCard());
                }
                // Zero rows inserted shows the all-exist message and leaves the user on the page
                // without redirecting.
                if (RecordCount == 0)
                {
                    JsAlert.ScriptText = "alert('" + Resources.Resource.MsgErrCreateCardFail_AllIsExits + "');";
                    return;
                }
                else if (RecordCount < intCardCount)
                {
                    // A partial insert fills {0} with the number actually stored: if 10 were
                    // requested and 7 stored, the message gets "7". The next lines add a redirect
                    // to the return link.
                    JsAlert.ScriptText = "alert('"+Resources.Resource.MsgErrCreateCardFail_SomeIsExits.Replace("{0}", RecordCount.ToString())+"');";
                    JsAlert.ScriptText += "\n";
                    // The redirect target is btnRetrun.HRef, which was set during the first load;
                    // this depends on the anchor's HRef still being present on postback.
                    JsAlert.ScriptText += Resources.Resource.WindowLocationSet.Replace("{0}", btnRetrun.HRef);
                    return;
                }
                else
                {
                    // Every requested card was stored, so a success alert is shown and the browser
                    // is sent to the same return link.
                    JsAlert.ScriptText = "alert('" + Resources.Resource.MsgErrCreateCardSuccess + "');";
                    JsAlert.ScriptText += "\n";
                    JsAlert.ScriptText += Resources.Resource.WindowLocationSet.Replace("{0}", btnRetrun.HRef);
                    return;
                }
            }
            catch
            {
                JsAlert.ScriptText = "alert('" + Resources.Resource.MsgErrOperateFail + "');";
                return;
            }
        }

        /// <summary>
        /// 跳转
        /// </summary>
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Redirects to the list page that matches the card kind, using the HRef set in
            // BindData.
            Response.Redirect(btnRetrun.HRef);
        }

        /// <summary>
        /// Builds the UserCard entity from the form. The dispense count is parsed in the same way
        /// as in the submit handler and falls back to 0 if it is not an Int32.
        /// </summary>
        private BrineRio.Entity.UserCard GetUserCard()
        {
            BrineRio.Entity.UserCard model = new BrineRio.Entity.UserCard();
            int intDispenseCount = 0;
            if (BrineRio.Common.utils.IsInt32(txtDispenseCount.Value))
                intDispenseCount = Convert.ToInt32(txtDispenseCount.Value);
            // Convert.ToDecimal throws on text that is not a number; btnAddSubmit_Click has
            // already converted the same value, so a bad price fails there first.
            model.Price = Convert.ToDecimal(txtPrice.Value.Trim());
            model.DispenseCount = intDispenseCount;
            // LoginID records which admin created the batch.
            model.AdminName = LoginID;
            // CardPrise is given the same value as Price.
            model.CardPrise = model.Price;
            // The trimmed end-date text must parse as a date; if it does not, Convert.ToDateTime
            // throws and the caller's catch shows the failure alert.
            model.EndDate = Convert.ToDateTime(txtEndDate.Text.Trim());

            return model;
        }

        /// <summary>
        /// Builds the Card entity that is passed to InsertPriceCard, filling the same fields as
        /// GetUserCard apart from CardPrise.
        /// </summary>
        private BrineRio.Entity.Card GetPriceCard()
        {
            BrineRio.Entity.Card model = new BrineRio.Entity.Card();
            int intDispenseCount = 0;
            if (BrineRio.Common.utils.IsInt32(txtDispenseCount.Value))
                intDispenseCount = Convert.ToInt32(txtDispenseCount.Value);
            model.Price = Convert.ToDecimal(txtPrice.Value.Trim());
            model.DispenseCount = intDispenseCount;
            model.AdminName = LoginID;
            model.Price = model.Price;
            model.EndDate = Convert.ToDateTime(txtEndDate.Text.Trim());
            return model;
        }

        /// <summary>
        /// Builds the ShopCard entity that is passed to InsertShopCard; its fields are filled in
        /// the same way as in GetUserCard, with CardPrise copied from Price.
        /// </summary>
        private BrineRio.Entity.ShopCard GetShopCard()
        {
           BrineRio.Entity.ShopCard model = new BrineRio.Entity.ShopCard();
            int intDispenseCount = 0;
            if (BrineRio.Common.utils.IsInt32(txtDispenseCount.Value))
                intDispenseCount = Convert.ToInt32(txtDispenseCount.Value);
            model.Price = Convert.ToDecimal(txtPrice.Value.Trim());
            model.DispenseCount = intDispenseCount;
            model.AdminName = LoginID;
            model.CardPrise = model.Price;
            model.EndDate = Convert.ToDateTime(txtEndDate.Text.Trim());
            return model;
        }
    }
}
