/*
 * Holds a greeting card item with name, description, date, SrcList and SrcDetail strings, Price
 * and FreePrice, OrderID and IsDel, plus a Clone helper.
 */
using System;

namespace BrineRio.Entity
{
	public class GreetingCard
	{
		private System.DateTime dateField;
		private string descriptionField;
		private decimal freePriceField;
		private int iDField;
		private int isDelField;
		private string nameField;
		private int orderIDField;
		private decimal priceField;
		private string srcDetailField;
		private string srcListField;

		/// <summary>
		/// Price and FreePrice start at 0m and Date at DateTime.MinValue.
		/// </summary>
		public GreetingCard()
		{
		}

        /// <summary>
        /// Shallow copy via MemberwiseClone; the fields are DateTime, decimal, int or string, none
        /// of them mutable through a shared reference, so the clone can be edited without touching
        /// the original.
        /// </summary>
        public GreetingCard Clone()
        {
            return (GreetingCard)MemberwiseClone();
        }

		/// <summary>
		/// The two decimal arguments sit apart (freePrice third, price eighth), while srcDetail and
		/// srcList are adjacent strings and easy to swap unnoticed.
		/// </summary>
		public GreetingCard(System.DateTime date, string description, decimal freePrice, int iD, int isDel, string name, int orderID, decimal price, string srcDetail, string srcList)
		{
			this.dateField = date;
			this.descriptionField = description;
			this.freePriceField = freePrice;
			this.iDField = iD;
			this.isDelField = isDel;
			this.nameField = name;
			this.orderIDField = orderID;
			this.priceField = price;
			this.srcDetailField = srcDetail;
			this.srcListField = srcList;
		}

		public System.DateTime Date { 
			get { return this.dateField; } 
			set { this.dateField = value; }
		}
		
		public string Description { 
			get { return this.descriptionField; } 
			set { this.descriptionField = value; }
		}
		
		/// <summary>
		/// Independent of Price; no relationship between the two amounts is checked here.
		/// </summary>
		public decimal FreePrice { 
			get { return this.freePriceField; } 
			set { this.freePriceField = value; }
		}
		
		public int ID { 
			get { return this.iDField; } 
			set { this.iDField = value; }
		}
		
		public int IsDel { 
			get { return this.isDelField; } 
			set { this.isDelField = value; }
		}

		public string Name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}
		
		public int OrderID { 
			get { return this.orderIDField; } 
			set { this.orderIDField = value; }
		}
		
		public decimal Price { 
			get { return this.priceField; } 
			set { this.priceField = value; }
		}
		
		public string SrcDetail { 
			get { return this.srcDetailField; } 
			set { this.srcDetailField = value; }
		}
		
		public string SrcList { 
			get { return this.srcListField; } 
			set { this.srcListField = value; }
		}
	}
}
