/*
 * A plain record for a card: its number, password, price, dates, and integer status and count
 * values. It has only a parameterless constructor, so every value is set through its property, and
 * each property reads and writes one private field with no checks.
 */
using System;

namespace BrineRio.Entity
{
    public class Card
    {
        private string adminNameField;

        /// <summary>
        /// Null means the date was never set. Unlike the int fields, these two dates do not default
        /// to a real value.
        /// </summary>
        private Nullable<System.DateTime> dateField;

        /// <summary>
        /// The int counters and flags default to 0 and accept any value, negatives included.
        /// </summary>
        private int dispenseCountField;

        private int dispenseOrderField;

        private Nullable<System.DateTime> endDateField;

        private int idField;

        /// <summary>
        /// The flags IsDel, IsSale and IsValidate are ints, not bools. Nothing restricts them to 0
        /// or 1.
        /// </summary>
        private int isDelField;

        private int isSaleField;

        private int isValidateField;

        private string numberField;

        private string passwordField;

        /// <summary>
        /// A decimal that starts at 0. No range or rounding is applied when it is set.
        /// </summary>
        private decimal priceField;

        /// <summary>
        /// Kept separate from saleStatusField, so the two statuses can change independently.
        /// </summary>
        private int rechargeStatusField;

        private int saleStatusField;

        private string userNameField;

        /// <summary>
        /// The only constructor. It sets nothing, so strings start null, ints and Price start at 0,
        /// and the dates start null.
        /// </summary>
        public Card()
        {
        }

        public string AdminName
        {
            get
            {
                return adminNameField;
            }
            set
            {
                adminNameField = value;
            }
        }

        public Nullable<System.DateTime> Date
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

        public int DispenseCount
        {
            get
            {
                return dispenseCountField;
            }
            set
            {
                dispenseCountField = value;
            }
        }

        public int DispenseOrder
        {
            get
            {
                return dispenseOrderField;
            }
            set
            {
                dispenseOrderField = value;
            }
        }

        /// <summary>
        /// Nothing here checks that EndDate falls after Date.
        /// </summary>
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

        public int IsSale
        {
            get
            {
                return isSaleField;
            }
            set
            {
                isSaleField = value;
            }
        }

        public int IsValidate
        {
            get
            {
                return isValidateField;
            }
            set
            {
                isValidateField = value;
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

        public string Password
        {
            get
            {
                return passwordField;
            }
            set
            {
                passwordField = value;
            }
        }

        public decimal Price
        {
            get
            {
                return priceField;
            }
            set
            {
                priceField = value;
            }
        }

        public int RechargeStatus
        {
            get
            {
                return rechargeStatusField;
            }
            set
            {
                rechargeStatusField = value;
            }
        }

        public int SaleStatus
        {
            get
            {
                return saleStatusField;
            }
            set
            {
                saleStatusField = value;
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
    }
}
