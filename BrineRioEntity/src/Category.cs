/*
 * A plain category record with texts, keywords and integer values such as HeadID, Level, OrderID
 * and TypeID. Each property reads and writes one private field. Clone returns a field-by-field
 * copy, and the full constructor fills every field at once.
 */
namespace BrineRio.Entity
{
	public class Category
	{
		private string _description;
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		private string _family;
		public string Family
		{
			get { return _family; }
			set { _family = value; }
		}

		/// <summary>
		/// HeadID and Level are plain ints. Nothing here checks them against other categories.
		/// </summary>
		private int _headID;
		public int HeadID
		{
			get { return _headID; }
			set { _headID = value; }
		}

		private int _iD;
		public int ID
		{
			get { return _iD; }
			set { _iD = value; }
		}

		private string _keywords;
		public string Keywords
		{
			get { return _keywords; }
			set { _keywords = value; }
		}

		private int _level;
		public int Level
		{
			get { return _level; }
			set { _level = value; }
		}

		private string _name;
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		private int _orderID;
		public int OrderID
		{
			get { return _orderID; }
			set { _orderID = value; }
		}

		private string _title;
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		private int _typeID;
		public int TypeID
		{
			get { return _typeID; }
			set { _typeID = value; }
		}

		private int _isShow;
		public int IsShow
		{
			get { return _isShow; }
			set { _isShow = value; }
		}

		private string _srcDetail;
		public string SrcDetail
		{
			get { return _srcDetail; }
			set { _srcDetail = value; }
		}

		private string _srcList;
		public string SrcList
		{
			get { return _srcList; }
			set { _srcList = value; }
		}

		/// <summary>
		/// MemberwiseClone copies each field. All fields are ints or immutable strings, so the copy
		/// can be changed without touching the original.
		/// </summary>
		public Category Clone()
		{
			return (Category)this.MemberwiseClone();
		}

		public Category() { }

		/// <summary>
		/// The parameters IsShow, SrcDetail and SrcList share their properties' names, so in this
		/// body those names mean the parameters. Their values go straight into the backing fields.
		/// </summary>
		public Category(string description, string family, int headID, int iD, string keywords, int level, string name, int orderID, string title, int typeID, int IsShow, string SrcDetail, string SrcList)
		{
			_description = description;
			_family = family;
			_headID = headID;
			_iD = iD;
			_keywords = keywords;
			_level = level;
			_name = name;
			_orderID = orderID;
			_title = title;
			_typeID = typeID;
			_isShow = IsShow;
			_srcDetail = SrcDetail;
			_srcList = SrcList;
		}
	}
}
