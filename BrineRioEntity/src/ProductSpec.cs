/*
 * Holds four integer ids (ProductID, TrueProductID, SpecValueID, SpecID) and a SpecValue string;
 * either construct it empty and set properties one by one, or pass all five values at once to the
 * second constructor.
 */
namespace BrineRio.Entity
{
	public class ProductSpec
	{

		private int productIDField;
		private int trueProductIDField;
		private int specValueIDFiled;
		private int specIDFiled;
		private string specValueFiled;

		public ProductSpec()
		{}

		/// <summary>
		/// Copies arguments to fields in the order given; swapping two of the four int arguments
		/// still compiles, since all the ids share one type.
		/// </summary>
		public ProductSpec(int productID,int trueProductID,int specValueID,int specID,string specValue)
		{
			this.productIDField = productID;
			this.trueProductIDField = trueProductID;
			this.specValueIDFiled = specValueID;
			this.specIDFiled = specID;
			this.specValueFiled = specValue;
		}

		public int ProductID
		{
			get{return productIDField;}
			set{ productIDField = value;}
		}
		public int TrueProductID
		{
			get{return trueProductIDField;}
			set{ trueProductIDField = value;}
		}
		public int SpecValueID
		{
			get{return specValueIDFiled;}
			set{ specValueIDFiled = value;}
		}
		public int SpecID
		{
			get{return specIDFiled;}
			set{ specIDFiled = value;}
		}
		public string	SpecValue
		{
			get{return specValueFiled;}
			set{ specValueFiled = value;}
		}
    }
}
