/*
 * Holds one price-change record with a date, an IP string, a decimal amount, an order number and a
 * remark. It points at an order only through the OrderNumber string, not an object reference, and
 * unlike Order it is not marked Serializable.
 */
using System;
namespace BrineRio.Entity
{
    ///<summary>
    ///定单改价日志实体类
    ///</summary>
	public  class OrderPriceModifytLog
	{
		public OrderPriceModifytLog()
		{}

        /// <summary>
        /// Non-nullable, so an unset record date reads as DateTime.MinValue.
        /// </summary>
        private System.DateTime dateField;

        private int iDField;

        private string iPField;

        /// <summary>
        /// A decimal stored as given; the class does not apply it to any Order.
        /// </summary>
        private decimal modifyPriceField;

        /// <summary>
        /// Matches an order only by string value; nothing here checks that the order exists.
        /// </summary>
        private string orderNumberField;

        private string remarkField;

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

        public string IP
        {
            get
            {
                return this.iPField;
            }
            set
            {
                this.iPField = value;
            }
        }

        public decimal ModifyPrice
        {
            get
            {
                return this.modifyPriceField;
            }
            set
            {
                this.modifyPriceField = value;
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
	}
}
