/*
 * Stores a numeric id and three strings (ShotCut, IsUsed, IsDefault) behind pass-through
 * properties; IsUsed and IsDefault are strings, so callers compare text rather than booleans.
 */
namespace BrineRio.Entity 
{
	public class ProductShopCut
	{
		public ProductShopCut()
		{}

		private int  _ID;
        private string _shotCut;
        private string _isUsed;
        private string _isDefault;
		public int ID
		{
			get{ return _ID; }
			set{ _ID=value; }
		}
		public string ShotCut
		{
			get{return _shotCut ; }
			set{_shotCut =value;}
		}
		public string IsUsed 
		{
			get{return _isUsed ; }
			set{_isUsed =value;}
		}
		public string IsDefault
		{
			get{return _isDefault ; }
			set{_isDefault=value;}
		}
	}
}
