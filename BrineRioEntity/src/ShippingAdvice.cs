/*
 * Holds one shipping notice: OrderNumber, ExpressCompany and ExpressNumber strings, TrueName,
 * UserName and a Remark. It also has int flags IsDel, IsRead and IsShow, and two nullable
 * timestamps, SendDate and AddTime. Properties pass values straight through to their fields. The
 * eleven-argument constructor sets everything except AddTime.
 */
using System;

namespace BrineRio.Entity
{
    /// <summary>
    /// 发货通知实体类
    /// </summary>
    public class ShippingAdvice
    {

        private string expressCompanyField;

        private string expressNumberField;

        private int iDField;

        private int isDelField;

        /// <summary>
        /// IsRead, IsShow and IsDel are independent ints. The class does not tie them together, so,
        /// for example, setting IsDel leaves IsShow unchanged.
        /// </summary>
        private int isReadField;

        private int isShowField;

        private string orderNumberField;

        private string remarkField;

        /// <summary>
        /// Nullable&lt;DateTime&gt;, so null represents having no value. A newly created object
        /// starts with null here rather than DateTime.MinValue.
        /// </summary>
        private Nullable<System.DateTime> sendDateField;

        private string trueNameField;

        private string userNameField;

        /// <summary>
        /// No constructor has a parameter for this, so AddTime is null after either constructor
        /// until it is set through the property.
        /// </summary>
        private Nullable<System.DateTime> addTimeField;

        public ShippingAdvice()
        {
        }

        /// <summary>
        /// Copies its arguments unchanged, and sendDate may be null. iD, isDel, isRead and isShow
        /// are four consecutive int parameters, so swapping them compiles.
        /// </summary>
        public ShippingAdvice(string expressCompany, string expressNumber, int iD, int isDel, int isRead, int isShow, string orderNumber, string remark, Nullable<System.DateTime> sendDate, string trueName, string userName)
        {
            this.expressCompanyField = expressCompany;
            this.expressNumberField = expressNumber;
            this.iDField = iD;
            this.isDelField = isDel;
            this.isReadField = isRead;
            this.isShowField = isShow;
            this.orderNumberField = orderNumber;
            this.remarkField = remark;
            this.sendDateField = sendDate;
            this.trueNameField = trueName;
            this.userNameField = userName;
        }

        public string ExpressCompany
        {
            get
            {
                return this.expressCompanyField;
            }
            set
            {
                this.expressCompanyField = value;
            }
        }

        public string ExpressNumber
        {
            get
            {
                return this.expressNumberField;
            }
            set
            {
                this.expressNumberField = value;
            }
        }

        public int ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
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

        public int IsRead
        {
            get
            {
                return this.isReadField;
            }
            set
            {
                this.isReadField = value;
            }
        }

        public int IsShow
        {
            get
            {
                return this.isShowField;
            }
            set
            {
                this.isShowField = value;
            }
        }

        public string OrderNumber
        {
            get
            {
                return this.orderNumberField;
            }
            set
            {
                this.orderNumberField = value;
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

        /// <summary>
        /// Callers must check HasValue before reading .Value, because reading Value on a null
        /// Nullable&lt;DateTime&gt; throws InvalidOperationException.
        /// </summary>
        public Nullable<System.DateTime> SendDate
        {
            get
            {
                return this.sendDateField;
            }
            set
            {
                this.sendDateField = value;
            }
        }

        public string TrueName
        {
            get
            {
                return this.trueNameField;
            }
            set
            {
                this.trueNameField = value;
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

        public Nullable<System.DateTime> AddTime
        {
            get
            {
                return this.addTimeField;
            }
            set
            {
                this.addTimeField = value;
            }
        }
    }
}
