/*
 * Holds one member's order choices as a flat mutable record: delivery and payment choices, a fee,
 * packaging and greeting-card options, and invoice details. Each option pairs an int flag with a
 * related id or text (IsPackage with PackageId, IsGreeting with GreetingId and GtRemark, IsInvoice
 * with InvoiceHead and InvoicePrice), but nothing here keeps a pair consistent, so a caller can
 * set an id while its flag is 0. Every property stores and returns its value unchanged.
 */
namespace BrineRio.Entity
{
    public class UserOrderInfo
    {
        #region "字段"
        // 自动编号:
        private int idField;
        // 会员名:
        private string usernameField;
        // 物流方式:
        private string deliveryField;
        // 物流费用:
        private string feeField;
        // 支付方式:
        private string paymentField;
        // 是否包装:
        private int isPackageField;
        // 包装方式:
        private int packageIdField;
        // 是否贺卡:
        private int isGreetingField;
        // 贺卡方式:
        private int greetingIdField;
        // 贺卡备注:
        private string gtRemarkField;
        // 是否开发票:
        private int isInvoiceField;
        // 发票抬头:
        private string invoiceHeadField;
        // 增值税金额:
        private string invoicePriceField;
        #endregion

        #region "公开属性"

        /// <summary>
        /// 自动编号:
        /// </summary>
        public int Id
        {
            // Id starts at 0 on a new instance; the class has only the default constructor, so
            // every value is filled through properties.
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <summary>
        /// 会员名:
        /// </summary>
        public string UserName
        {
            // The property is UserName while its field is usernameField; the casing differs only
            // in the field name.
            get
            {
                return this.usernameField;
            }
            set
            {
                this.usernameField = value;
            }
        }

        /// <summary>
        /// 物流方式:
        /// </summary>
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

        /// <summary>
        /// 物流费用:
        /// </summary>
        public string Fee
        {
            // Fee is a string, not a number; callers must parse it before any arithmetic, and
            // malformed text is stored without complaint.
            get
            {
                return this.feeField;
            }
            set
            {
                this.feeField = value;
            }
        }

        /// <summary>
        /// 支付方式:
        /// </summary>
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
        /// 是否包装:
        /// </summary>
        public int IsPackage
        {
            // An int flag with no range check; any value is accepted, not only 0 and 1.
            get
            {
                return this.isPackageField;
            }
            set
            {
                this.isPackageField = value;
            }
        }

        /// <summary>
        /// 包装方式:
        /// </summary>
        public int PackageId
        {
            // PackageId is kept whatever IsPackage holds, so a reader has to check the flag to
            // know whether the id applies.
            get
            {
                return this.packageIdField;
            }
            set
            {
                this.packageIdField = value;
            }
        }

        /// <summary>
        /// 是否贺卡:
        /// </summary>
        public int IsGreeting
        {
            get
            {
                return this.isGreetingField;
            }
            set
            {
                this.isGreetingField = value;
            }
        }

        /// <summary>
        /// 贺卡方式:
        /// </summary>
        public int GreetingId
        {
            get
            {
                return this.greetingIdField;
            }
            set
            {
                this.greetingIdField = value;
            }
        }

        /// <summary>
        /// 贺卡备注:
        /// </summary>
        public string GtRemark
        {
            // GtRemark is independent of IsGreeting and GreetingId; clearing the flag does not
            // clear the remark.
            get
            {
                return this.gtRemarkField;
            }
            set
            {
                this.gtRemarkField = value;
            }
        }

        /// <summary>
        /// 是否开发票:
        /// </summary>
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

        /// <summary>
        /// 发票抬头:
        /// </summary>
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

        /// <summary>
        /// 增值税金额:
        /// </summary>
        public string InvoicePrice
        {
            // InvoicePrice is a string like Fee, so an amount such as "12.50" must be parsed by
            // the caller; nothing here checks it against IsInvoice.
            get
            {
                return this.invoicePriceField;
            }
            set
            {
                this.invoicePriceField = value;
            }
        }
        #endregion
    }
}
