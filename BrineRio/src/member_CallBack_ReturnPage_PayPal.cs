/*
 * Lets a buyer confirm payment for a stored order and then marks that order paid. On the first
 * request Page_Load keeps the order number from the query string in view state, takes the order's
 * price from the database, and pre-fills the amount field and a generated card number.
 * btnSubmit_Click reads both values back from view state and rejects an amount below the order
 * price. It then updates the order state, runs the order mail template when it is active, and
 * redirects to the order detail page. GenerateCreditCardNumber builds a Luhn-valid number for the
 * card type selected in the drop-down.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.EmailSend;
using Random = System.Random;

public partial class member_CallBack_ReturnPage_PayPal : System.Web.UI.Page
{
    /// <summary>
    /// ASP.NET fills these fields with the markup's server controls that have the same IDs.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputText firstName;
    protected System.Web.UI.HtmlControls.HtmlInputText lastName;
    protected System.Web.UI.WebControls.DropDownList creditCardType;
    protected System.Web.UI.HtmlControls.HtmlInputText creditCardNumber;
    protected System.Web.UI.HtmlControls.HtmlSelect expdate_month;
    protected System.Web.UI.HtmlControls.HtmlSelect expdate_year;
    protected System.Web.UI.HtmlControls.HtmlInputText cvv2Number;
    protected System.Web.UI.HtmlControls.HtmlInputText address1;
    protected System.Web.UI.HtmlControls.HtmlInputText address2;
    protected System.Web.UI.HtmlControls.HtmlInputText city;
    protected System.Web.UI.HtmlControls.HtmlSelect state;
    protected System.Web.UI.HtmlControls.HtmlInputText zip;
    protected System.Web.UI.HtmlControls.HtmlInputText amount;
    protected System.Web.UI.HtmlControls.HtmlSelect currency;
    protected System.Web.UI.WebControls.Button btnSubmit;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Filled on every first load, before the order is looked up, from the drop-down's
            // initially selected type.
            creditCardNumber.Value = GenerateCreditCardNumber(creditCardType.SelectedItem.Value);
            if (!string.IsNullOrEmpty(Request.QueryString["number"]))
            {
                ViewState["number"] = Request.QueryString["number"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["number"]))
            {
                // 金额取自所存订单的总价，不取地址栏的 price
                DataTable dtOrder = DatabaseProvider.GetInstance().GetOrderByNumber(Request.QueryString["number"]);
                // When the order cannot be found, an empty price is stored, and the later submit
                // then fails when it parses the amount.
                ViewState["price"] = dtOrder != null && dtOrder.Rows.Count > 0 ? dtOrder.Rows[0]["Price"].ToString() : "";
                amount.Value = Convert.ToString(ViewState["price"]);
            }
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Without an order number from the first load, the click does nothing.
        if (ViewState["number"] != null)
        {
            string ordernumber = Convert.ToString(ViewState["number"]);
            string ordertotalprice = Convert.ToString(ViewState["price"]);

            try
            {
                // An empty or non-numeric amount or stored price throws inside this try and ends
                // with the amount alert; "" for either value cannot be converted.
                decimal paytotal = Convert.ToDecimal(amount.Value);

                // Paying more than the order total is accepted; 99.50 against a total of 100 is
                // rejected.
                if (paytotal < Convert.ToDecimal(ordertotalprice))
                {
                    BrineRio.Common.utils.JsAlert("支付不能小于订单总金额！");
                    return;
                }
            }
            catch
            {
                BrineRio.Common.utils.JsAlert("金额不正确！");
                return;
            }

            // Reached only after the amount check passes; the order gets state "1" with the PayPal
            // success note.
            DatabaseProvider.GetInstance().UpdateOrderState(ordernumber, "1", "PayPal支付成功！");

            // Mail runs only when template "12" exists and its IsAct is "1"; any mail error is
            // caught, so the redirect still happens.
            try
            {
                DataTable dtEmail = DatabaseProvider.GetInstance().GetEmailContentSearch("12");
                string contentText = string.Empty;

                if (dtEmail != null && dtEmail.Rows.Count > 0 && dtEmail.Rows[0]["IsAct"].ToString() == "1")
                {
                    ISendProvider mail = MailSend.GetInstance("Order");
                    contentText = mail.ProcessMailContent(new string[] { ordernumber, "12" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                }
            }
            catch
            {
            }

            Response.Redirect("../../orderdetail.aspx?id=" + ordernumber);
        }
    }

    public string GenerateCreditCardNumber(string cardType)
    {
        // The array always has 16 slots; length decides how many of them are filled and checked.
        int[] digits = new int[16];
        int length = 16;

        // Set up the card prefix.
        int n = 0;

        Random random = new Random();

        // Sets the prefix for the named type and advances n past it; an unknown type leaves no
        // prefix and makes every position random.
        switch (cardType)
        {
            case "Visa":
                digits[n++] = 4;
                break;
            case "Discover":
                digits[n++] = 6;
                digits[n++] = 0;
                digits[n++] = 1;
                digits[n++] = 1;
                break;
            case "MasterCard":
                digits[n++] = 5;
                // The second digit is 1 to 5, since Floor(NextDouble() * 5) is 0 to 4.
                digits[n++] = (int)(Math.Floor(random.NextDouble() * 5) + 1);
                break;
            case "Amex":
                digits[n++] = 3;
                digits[n++] = (random.Next(2) == 1) ? 7 : 4;
                length = 15;
                break;
        }

        // Generate the digits.
        for (int i = n; i < length - 1; i++)
            digits[i] = (int)Math.Floor(random.NextDouble() * 10);

        // Calculate the checksum.
        int checkSum = 0;

        for (int i = 0; i < length - 1; i++)
        {
            int digit = digits[i];

            // Doubles every second digit counting leftward from the check digit: for length 16 the
            // even indexes 0 to 14, for length 15 the odd indexes 1 to 13.
            if ((i & 1) == (length & 1))
                digit *= 2;

            // A doubled 7 becomes 14, then 14 - 9 = 5, the same as adding its two digits.
            if (digit > 9)
                digit -= 9;

            checkSum += digit;
        }

        // Calculate the check digit.
        int[] checkDigits = new int[] { 0, 9, 8, 7, 6, 5, 4, 3, 2, 1 };
        // The table equals (10 - checkSum % 10) % 10, so the full sum becomes a multiple of 10: a
        // checkSum of 67 gives index 7 and digit 3, and 67 + 3 = 70.
        digits[length - 1] = checkDigits[checkSum % 10];

        string cardNumber = string.Empty;
        // Concatenates every entry of the 16-slot array in order.
        foreach (int digit in digits)
        {
            cardNumber += digit;
        }

        return cardNumber;
    }

    /// <summary>
    /// Gives typed access to the request's profile; the cast throws if the configured profile is
    /// not a DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
}
