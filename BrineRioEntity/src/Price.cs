/*
 * Holds a decimal price with a group ID, a product ID and a TrueProductID. The three-argument
 * constructor leaves TrueProductID at 0.
 */
namespace BrineRio.Entity
{
	/// <summary>
	///Price实体类
	/// </summary>
	public class Price
	{
		public Price()
		{}
		#region Model
        private int groupIDField;
        private decimal priceField;
        private int productIDField;
        /// <summary>
        /// Not assigned by the parameterized constructor, so it reads 0 unless set through
        /// TrueProductID.
        /// </summary>
        private int trueProductIDField;

        public Price(int groupID, decimal price, int productID)
        {
            this.groupIDField = groupID;
            this.priceField = price;
            this.productIDField = productID;
        }
        public int GroupID
        {
            get { return groupIDField; }
            set { groupIDField = value; }
        }
        /// <summary>
        /// C# forbids a member with the same name as its enclosing type, so this property cannot be
        /// called Price; it reads and writes priceField.
        /// </summary>
        public decimal _Price
        {
            get { return priceField; }
            set { priceField = value; }
        }
        public int ProductID
        {
            get { return productIDField; }
            set { productIDField = value; }
        }
        public int TrueProductID
        {
            get { return trueProductIDField; }
            set { trueProductIDField = value; }
        }
		#endregion Model

	}
}
