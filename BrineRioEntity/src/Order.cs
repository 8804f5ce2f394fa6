/*
 * Holds one order as a serializable set of private fields, each read and written through a plain
 * get/set property with no checks, conversions or computed values. No field is derived from
 * another: amounts such as Price, Fee, PriceModify, the coupon and score prices and the package
 * and card prices are stored independently, so any total must be worked out by the code that fills
 * or reads the object. After the parameterless constructor, strings are null, numbers and Is…
 * flags are 0, and Date and ReceiveDate hold DateTime.MinValue until a caller assigns them.
 * Because the class carries the Serializable attribute, its private fields make up its serialized
 * form.
 */
using System;
namespace BrineRio.Entity
{
    ///<summary>
    ///定单实体类
    ///</summary>
	[Serializable]
	public  class Order
	{
		/// <summary>
		/// Assigns nothing, so every field keeps its type's default until a caller sets it through
		/// the properties one at a time.
		/// </summary>
		public Order()
		{}


        /// <summary>
        /// Each private field below backs exactly one public property further down. Field-based
        /// serializers that honour the Serializable attribute store these fields by name, so
        /// renaming one changes the serialized shape even when the property name stays the same.
        /// </summary>
        private string adminRemarkField;

        private string buildingField;

        /// <summary>
        /// A plain DateTime, not Nullable&lt;DateTime&gt; as in OutStock, so an order date that was
        /// never set reads as DateTime.MinValue rather than null.
        /// </summary>
        private System.DateTime dateField;

        private string deliveryField;

        /// <summary>
        /// Stored next to the Delivery text but not tied to it; changing one leaves the other as it
        /// was, so a caller updating the delivery choice must set both.
        /// </summary>
        private int deliveryIDField;

        private string deliveryExtendField;

        /// <summary>
        /// Money values in this class are decimal, which keeps base-ten amounts exact: adding 0.10
        /// ten times gives exactly 1.00, with no binary rounding drift.
        /// </summary>
        private decimal feeField;

        /// <summary>
        /// The card's ID, price and text are three separate fields; setting GreetingCardID neither
        /// loads nor clears the price or text.
        /// </summary>
        private int greetingCardIDField;

        private decimal greetingCardPriceField;

        /// <summary>
        /// Backs the GreetingCardInfomation property; the two names are spelled differently, so a
        /// text search for one will not find the other.
        /// </summary>
        private string greetingCardInfomaionField;

        private int areaIDField;

        private int groupBuyIDField;

        private string invoiceHeadField;

        private decimal invoicePriceField;

        private string invoiceTypeField;

        /// <summary>
        /// The Is… fields are int, not bool, so any integer can be stored; the class gives meaning
        /// only to the shared default of 0.
        /// </summary>
        private int isCancelField;

        private int isDelField;
        /// <summary>
        /// The only field here with an explicit initializer; 0 is also the value an int gets by
        /// default, so a new order starts with IsOut equal to the other flags.
        /// </summary>
        private int isOut=0;

        private int isInvoiceField;

        private int isUserCancelField;

        private string numberField;

        private string paymentField;

        /// <summary>
        /// Price and PriceModify sit side by side, but no member applies the modification to the
        /// price; each keeps whatever value was last assigned.
        /// </summary>
        private decimal priceField;

        private decimal priceModifyField;

        /// <summary>
        /// As with the greeting card, the package ID and package price are independent and must be
        /// kept in step by the caller.
        /// </summary>
        private int productPackageIDField;

        private decimal productPackagePriceField;

        private string providerExtendField;

        private string receiveAreaField;

        private string receiveAddressField;

        private System.DateTime receiveDateField;

        private string receiveMobileField;

        private string receiveNameField;

        private string receivePostCodeField;

        /// <summary>
        /// Stored as an int with no range check, so any integer is accepted.
        /// </summary>
        private int receiveSexField;

        private string receiveTelField;

        private string remarkField;

        private string sendEmailField;

        private string sendMobileField;

        private string sendNameField;

        private string sendTelField;

        /// <summary>
        /// A bare int; nothing here limits it to a known set of values or checks the order of
        /// changes.
        /// </summary>
        private int statusIDField;

        private string userNameField;

        /// <summary>
        /// A coupon is held as a string number plus a decimal amount in CouponTradePrice; the class
        /// does not check that they match.
        /// </summary>
        private string couponNumberField;

        private decimal couponTradePriceField;

        /// <summary>
        /// NewProductPrice, OldProductPrice and OriginalPrice are three independent decimals, and
        /// none is computed from another.
        /// </summary>
        private decimal newProductPriceField;

        private decimal oldProductPriceField;

        private decimal originalPriceField;

        private decimal scoreTradePriceField;

        /// <summary>
        /// UsedScore and Score are separate ints with no link between them and no lower bound, so
        /// negative values are stored as given.
        /// </summary>
        private int usedScoreField;

        private int scoreField;

        /// <summary>
        /// Like every property in the class, a direct pass-through to its field: no trimming,
        /// validation or null check, so null and empty strings are stored exactly as passed.
        /// </summary>
        public string AdminRemark
        {
            get
            {
                return this.adminRemarkField;
            }
            set
            {
                this.adminRemarkField = value;
            }
        }

        public string Building
        {
            get
            {
                return this.buildingField;
            }
            set
            {
                this.buildingField = value;
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue until set, because the backing field is a non-nullable
        /// DateTime.
        /// </summary>
        public System.DateTime Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        public string Delivery
        {
            get
            {
                return this.deliveryField;
            }
            set
            {
                this.deliveryField = value;
            }
        }

        public int DeliveryID
        {
            get
            {
                return this.deliveryIDField;
            }
            set
            {
                this.deliveryIDField = value;
            }
        }

        public string DeliveryExtend
        {
            get
            {
                return this.deliveryExtendField;
            }
            set
            {
                this.deliveryExtendField = value;
            }
        }

        public decimal Fee
        {
            get
            {
                return this.feeField;
            }
            set
            {
                this.feeField = value;
            }
        }

        public int GreetingCardID
        {
            get
            {
                return this.greetingCardIDField;
            }
            set
            {
                this.greetingCardIDField = value;
            }
        }

        public decimal GreetingCardPrice
        {
            get
            {
                return this.greetingCardPriceField;
            }
            set
            {
                this.greetingCardPriceField = value;
            }
        }

        /// <summary>
        /// Reads and writes greetingCardInfomaionField.
        /// </summary>
        public string GreetingCardInfomation
        {
            get
            {
                return this.greetingCardInfomaionField;
            }
            set
            {
                this.greetingCardInfomaionField = value;
            }
        }

        public int AreaID
        {
            get
            {
                return this.areaIDField;
            }
            set
            {
                this.areaIDField = value;
            }
        }

        public int GroupBuyID
        {
            get
            {
                return this.groupBuyIDField;
            }
            set
            {
                this.groupBuyIDField = value;
            }
        }

        public string InvoiceHead
        {
            get
            {
                return this.invoiceHeadField;
            }
            set
            {
                this.invoiceHeadField = value;
            }
        }

        public decimal InvoicePrice
        {
            get
            {
                return this.invoicePriceField;
            }
            set
            {
                this.invoicePriceField = value;
            }
        }

        public string InvoiceType
        {
            get
            {
                return this.invoiceTypeField;
            }
            set
            {
                this.invoiceTypeField = value;
            }
        }

        /// <summary>
        /// Accepts any int; none of the flag setters limits values to 0 and 1.
        /// </summary>
        public int IsCancel
        {
            get
            {
                return this.isCancelField;
            }
            set
            {
                this.isCancelField = value;
            }
        }

        public int IsDel
        {
            get
            {
                return this.isDelField;
            }
            set
            {
                this.isDelField = value;
            }
        }

        /// <summary>
        /// The only flag whose field has an explicit initializer; it still reads 0 on a new object,
        /// the same as the others.
        /// </summary>
        public int IsOut
        {
            get
            {
                return this.isOut;
            }
            set
            {
                this.isOut = value;
            }
        }

        public int IsInvoice
        {
            get
            {
                return this.isInvoiceField;
            }
            set
            {
                this.isInvoiceField = value;
            }
        }

        public int IsUserCancel
        {
            get
            {
                return this.isUserCancelField;
            }
            set
            {
                this.isUserCancelField = value;
            }
        }

        public string Number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                this.numberField = value;
            }
        }

        public string Payment
        {
            get
            {
                return this.paymentField;
            }
            set
            {
                this.paymentField = value;
            }
        }

        /// <summary>
        /// Stores the value as given; neither PriceModify, Fee nor any discount is applied on read.
        /// </summary>
        public decimal Price
        {
            get
            {
                return this.priceField;
            }
            set
            {
                this.priceField = value;
            }
        }

        public decimal PriceModify
        {
            get
            {
                return this.priceModifyField;
            }
            set
            {
                this.priceModifyField = value;
            }
        }

        public int ProductPackageID
        {
            get
            {
                return this.productPackageIDField;
            }
            set
            {
                this.productPackageIDField = value;
            }
        }

        public decimal ProductPackagePrice
        {
            get
            {
                return this.productPackagePriceField;
            }
            set
            {
                this.productPackagePriceField = value;
            }
        }

        public string ProviderExtend
        {
            get
            {
                return this.providerExtendField;
            }
            set
            {
                this.providerExtendField = value;
            }
        }

        public string ReceiveArea
        {
            get
            {
                return this.receiveAreaField;
            }
            set
            {
                this.receiveAreaField = value;
            }
        }

        public string ReceiveAddress
        {
            get
            {
                return this.receiveAddressField;
            }
            set
            {
                this.receiveAddressField = value;
            }
        }

        /// <summary>
        /// Like Date, returns DateTime.MinValue when never set.
        /// </summary>
        public System.DateTime ReceiveDate
        {
            get
            {
                return this.receiveDateField;
            }
            set
            {
                this.receiveDateField = value;
            }
        }

        public string ReceiveMobile
        {
            get
            {
                return this.receiveMobileField;
            }
            set
            {
                this.receiveMobileField = value;
            }
        }

        public string ReceiveName
        {
            get
            {
                return this.receiveNameField;
            }
            set
            {
                this.receiveNameField = value;
            }
        }

        public string ReceivePostCode
        {
            get
            {
                return this.receivePostCodeField;
            }
            set
            {
                this.receivePostCodeField = value;
            }
        }

        public int ReceiveSex
        {
            get
            {
                return this.receiveSexField;
            }
            set
            {
                this.receiveSexField = value;
            }
        }

        public string ReceiveTel
        {
            get
            {
                return this.receiveTelField;
            }
            set
            {
                this.receiveTelField = value;
            }
        }

        public string Remark
        {
            get
            {
                return this.remarkField;
            }
            set
            {
                this.remarkField = value;
            }
        }

        public string SendEmail
        {
            get
            {
                return this.sendEmailField;
            }
            set
            {
                this.sendEmailField = value;
            }
        }

        public string SendMobile
        {
            get
            {
                return this.sendMobileField;
            }
            set
            {
                this.sendMobileField = value;
            }
        }

        public string SendName
        {
            get
            {
                return this.sendNameField;
            }
            set
            {
                this.sendNameField = value;
            }
        }

        public string SendTel
        {
            get
            {
                return this.sendTelField;
            }
            set
            {
                this.sendTelField = value;
            }
        }

        /// <summary>
        /// Whatever int is assigned last is kept; setting it does not touch IsCancel, IsDel or
        /// other flags.
        /// </summary>
        public int StatusID
        {
            get
            {
                return this.statusIDField;
            }
            set
            {
                this.statusIDField = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }

        public string CouponNumber
        {
            get
            {
                return this.couponNumberField;
            }
            set
            {
                this.couponNumberField = value;
            }
        }

        public decimal CouponTradePrice
        {
            get
            {
                return this.couponTradePriceField;
            }
            set
            {
                this.couponTradePriceField = value;
            }
        }

        public decimal NewProductPrice
        {
            get
            {
                return this.newProductPriceField;
            }
            set
            {
                this.newProductPriceField = value;
            }
        }

        public decimal OldProductPrice
        {
            get
            {
                return this.oldProductPriceField;
            }
            set
            {
                this.oldProductPriceField = value;
            }
        }

        public decimal OriginalPrice
        {
            get
            {
                return this.originalPriceField;
            }
            set
            {
                this.originalPriceField = value;
            }
        }

        public decimal ScoreTradePrice
        {
            get
            {
                return this.scoreTradePriceField;
            }
            set
            {
                this.scoreTradePriceField = value;
            }
        }

        /// <summary>
        /// Spending score is not tracked here: changing UsedScore leaves Score unchanged.
        /// </summary>
        public int UsedScore
        {
            get
            {
                return this.usedScoreField;
            }
            set
            {
                this.usedScoreField = value;
            }
        }

        public int Score
        {
            get
            {
                return this.scoreField;
            }
            set
            {
                this.scoreField = value;
            }
        }
	}
}
