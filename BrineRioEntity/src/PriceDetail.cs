/*
 * Holds a group ID, a decimal price and a product detail ID, and has only the empty constructor,
 * so every value is set through its properties.
 */
namespace BrineRio.Entity
{
	/// <summary>
	///PriceDetail实体类
	/// </summary>
	public class PriceDetail
	{
		/// <summary>
		/// Leaves both IDs at 0 and Price at 0m.
		/// </summary>
		public PriceDetail()
		{}
		#region Model
        private int groupIDField;
        private decimal priceField;
        private int productDetailIDField;
        public int GroupID
        {
            get { return groupIDField; }
            set { groupIDField = value; }
        }
        public decimal Price
        {
            get { return priceField; }
            set { priceField = value; }
        }
        public int ProductDetailID
        {
            get { return productDetailIDField; }
            set { productDetailIDField = value; }
        }
		#endregion Model

	}
}
