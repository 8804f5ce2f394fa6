/*
 * Links a fitting to a product with a fitting type, a price, and IsNeed and OrderID integers; it
 * holds data only, and no price calculation happens here.
 */
namespace BrineRio.Entity
{
	public class Fitting
	{
		private int fittingIDField;
		private int fittingTypeIDField;
		private int isNeedField;
		private int orderIDField;
		private decimal priceField;
		private int productIDField;

		public Fitting()
		{
		}

		/// <summary>
		/// Five of the six arguments are int and only price is decimal, so int arguments placed in
		/// the wrong slot still compile.
		/// </summary>
		public Fitting(int fittingID, int fittingTypeID, int isNeed, int orderID, decimal price, int productID)
		{
			this.fittingIDField = fittingID;
			this.fittingTypeIDField = fittingTypeID;
			this.isNeedField = isNeed;
			this.orderIDField = orderID;
			this.priceField = price;
			this.productIDField = productID;
		}

        public int FittingID
		{
			get { return this.fittingIDField; }
			set { this.fittingIDField = value; }
		}

        public int FittingTypeID
		{
			get { return this.fittingTypeIDField; }
			set { this.fittingTypeIDField = value; }
		}

        public int IsNeed
		{
			get { return this.isNeedField; }
			set { this.isNeedField = value; }
		}

        public int OrderID
		{
			get { return this.orderIDField; }
			set { this.orderIDField = value; }
		}

        /// <summary>
        /// Stored as decimal, which keeps exact base-10 amounts such as 19.99 without binary
        /// rounding.
        /// </summary>
        public decimal Price
		{
			get { return this.priceField; }
			set { this.priceField = value; }
		}

        public int ProductID
		{
			get { return this.productIDField; }
			set { this.productIDField = value; }
		}
	}
}
