/*
 * Holds one group-buy offer: name, content, creation date, start and end dates, linked ProductID,
 * market price, price and NeedPrice, score, Storage, MaxCount, IsShowPro and IsSuccess values,
 * SrcList and SrcDetail strings and OrderID. Everything is plain get/set storage, and Clone
 * produces an independent copy.
 */
using System;

namespace BrineRio.Entity
{
	public class GroupBuy
	{
		private string contentField;
		private System.DateTime dateField;
		private System.DateTime endDateField;
		private int iDField;
		private int isShowProField;
		private int isSuccessField;
		private decimal marketPriceField;
		private int maxCountField;
		private string nameField;
		private decimal needPriceField;
		/// <summary>
		/// Backs the Price property; the constructor's parameter is also named Price, the same as
		/// the property, so inside the constructor that name refers to the parameter.
		/// </summary>
		private decimal PriceField;
		private int orderIDField;
		private int productIDField;
		private int scoreField;
		private string srcDetailField;
		private string srcListField;
		private System.DateTime startDateField;
		private int storageField;

		public GroupBuy()
		{
		}

        /// <summary>
        /// MemberwiseClone copies every field; since only value types and strings are stored, edits
        /// to the copy stay in the copy.
        /// </summary>
        public GroupBuy Clone()
        {
            return (GroupBuy)MemberwiseClone();
        }

		/// <summary>
		/// Eighteen arguments: three DateTime (date, endDate, startDate), three decimal
		/// (marketPrice, needPrice, Price), eight int and four string, so same-typed values can be
		/// swapped without a compile error.
		/// </summary>
		public GroupBuy(string content, System.DateTime date, System.DateTime endDate, int iD, int isShowPro, int isSuccess, decimal marketPrice, int maxCount, string name, decimal needPrice, decimal Price, int orderID, int productID, int score, string srcDetail, string srcList, System.DateTime startDate, int storage)
		{
			this.contentField = content;
			this.dateField = date;
			this.endDateField = endDate;
			this.iDField = iD;
			this.isShowProField = isShowPro;
			this.isSuccessField = isSuccess;
			this.marketPriceField = marketPrice;
			this.maxCountField = maxCount;
			this.nameField = name;
			this.needPriceField = needPrice;
			// Assigns the Price parameter to the field directly, bypassing the Price property
			// setter; both have the same effect here.
			this.PriceField = Price;
			this.orderIDField = orderID;
			this.productIDField = productID;
			this.scoreField = score;
			this.srcDetailField = srcDetail;
			this.srcListField = srcList;
			this.startDateField = startDate;
			this.storageField = storage;
		}

		public string Content { 
			get { return this.contentField; } 
			set { this.contentField = value; }
		}
		
		public System.DateTime Date { 
			get { return this.dateField; } 
			set { this.dateField = value; }
		}
		
		/// <summary>
		/// StartDate and EndDate are stored independently; nothing here checks that EndDate comes
		/// after StartDate.
		/// </summary>
		public System.DateTime EndDate { 
			get { return this.endDateField; } 
			set { this.endDateField = value; }
		}
		
		public int ID { 
			get { return this.iDField; } 
			set { this.iDField = value; }
		}
		
		public int IsShowPro { 
			get { return this.isShowProField; } 
			set { this.isShowProField = value; }
		}
		
		public int IsSuccess { 
			get { return this.isSuccessField; } 
			set { this.isSuccessField = value; }
		}
		
		public decimal MarketPrice { 
			get { return this.marketPriceField; } 
			set { this.marketPriceField = value; }
		}
		
		/// <summary>
		/// MaxCount and Storage are separate ints; neither limits the other within this class.
		/// </summary>
		public int MaxCount { 
			get { return this.maxCountField; } 
			set { this.maxCountField = value; }
		}

		public string Name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}
		
		public decimal NeedPrice { 
			get { return this.needPriceField; } 
			set { this.needPriceField = value; }
		}
		
		public decimal Price { 
			get { return this.PriceField; } 
			set { this.PriceField = value; }
		}
		
		public int OrderID { 
			get { return this.orderIDField; } 
			set { this.orderIDField = value; }
		}
		
		public int ProductID { 
			get { return this.productIDField; } 
			set { this.productIDField = value; }
		}
		
		public int Score { 
			get { return this.scoreField; } 
			set { this.scoreField = value; }
		}
		
		public string SrcDetail { 
			get { return this.srcDetailField; } 
			set { this.srcDetailField = value; }
		}
		
		public string SrcList { 
			get { return this.srcListField; } 
			set { this.srcListField = value; }
		}
		
		public System.DateTime StartDate { 
			get { return this.startDateField; } 
			set { this.startDateField = value; }
		}
		
		public int Storage { 
			get { return this.storageField; } 
			set { this.storageField = value; }
		}
	}
}
