/*
 * A record of one coupon entry: ids, user name, number, used, deleted and active flags, order
 * number, dates, image source, two decimal amounts and a count. Each property reads and writes one
 * private field with no checks. Clone returns a field-by-field copy that shares nothing mutable
 * with the original.
 */
using System;

namespace BrineRio.Entity
{
    public class CouponView
    {
        private int idField;

        private int couponIDField;

        private string userNameField;

        private string numberField;

        /// <summary>
        /// IsUsed, IsDel and IsActive are ints that default to 0, and any value is accepted.
        /// </summary>
        private int isUsedField;

        private string orderNumberField;

        /// <summary>
        /// Date is a non-nullable DateTime and reads DateTime.MinValue until set. StartDate and
        /// EndDate are nullable and read null until set.
        /// </summary>
        private System.DateTime dateField;

        private string nameField;

        private Nullable<System.DateTime> startDateField;

        private Nullable<System.DateTime> endDateField;

        private int isDelField;

        private int isActiveField;

        private string srcField;

        /// <summary>
        /// NeedPrice and MinusPrice are independent decimals that start at 0. Neither is checked
        /// against the other.
        /// </summary>
        private decimal needPriceField;

        private decimal minusPriceField;

        /// <summary>
        /// A plain int that defaults to 0 and is never changed by the other properties.
        /// </summary>
        private int countField;

        /// <summary>
        /// The only constructor. It sets nothing, so every value is filled through the properties.
        /// </summary>
        public CouponView()
        {
        }

        /// <summary>
        /// MemberwiseClone copies every field. All are value types or immutable strings, so later
        /// changes to the copy leave the original unchanged.
        /// </summary>
        public CouponView Clone()
        {
            return (CouponView)this.MemberwiseClone();
        }

        public int Id
        {
            get
            {
                return idField;
            }
            set
            {
                idField = value;
            }
        }

        public int CouponID
        {
            get
            {
                return couponIDField;
            }
            set
            {
                couponIDField = value;
            }
        }

        public string UserName
        {
            get
            {
                return userNameField;
            }
            set
            {
                userNameField = value;
            }
        }

        public string Number
        {
            get
            {
                return numberField;
            }
            set
            {
                numberField = value;
            }
        }

        public int IsUsed
        {
            get
            {
                return isUsedField;
            }
            set
            {
                isUsedField = value;
            }
        }

        public string OrderNumber
        {
            get
            {
                return orderNumberField;
            }
            set
            {
                orderNumberField = value;
            }
        }

        public System.DateTime Date
        {
            get
            {
                return dateField;
            }
            set
            {
                dateField = value;
            }
        }

        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }

        public Nullable<System.DateTime> StartDate
        {
            get
            {
                return startDateField;
            }
            set
            {
                startDateField = value;
            }
        }

        public Nullable<System.DateTime> EndDate
        {
            get
            {
                return endDateField;
            }
            set
            {
                endDateField = value;
            }
        }

        public int IsDel
        {
            get
            {
                return isDelField;
            }
            set
            {
                isDelField = value;
            }
        }

        public int IsActive
        {
            get
            {
                return isActiveField;
            }
            set
            {
                isActiveField = value;
            }
        }

        public string Src
        {
            get
            {
                return srcField;
            }
            set
            {
                srcField = value;
            }
        }

        public decimal NeedPrice
        {
            get
            {
                return needPriceField;
            }
            set
            {
                needPriceField = value;
            }
        }

        public decimal MinusPrice
        {
            get
            {
                return minusPriceField;
            }
            set
            {
                minusPriceField = value;
            }
        }

        public int Count
        {
            get
            {
                return countField;
            }
            set
            {
                countField = value;
            }
        }

    }
}
