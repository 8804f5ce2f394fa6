/*
 * A plain record of brand data: company, texts, keywords, name, pinyin, image paths, title,
 * website, plus the integers ID, IsShow and OrderID. Each property reads and writes one private
 * field. Clone returns a field-by-field copy.
 */
namespace BrineRio.Entity
{
	public class Brand
	{
		private string _company;
		public string Company
		{
			get { return _company; }
			set { _company = value; }
		}

		private string _content;
		public string Content
		{
			get { return _content; }
			set { _content = value; }
		}

		private string _description;
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		private int _iD;
		public int ID
		{
			get { return _iD; }
			set { _iD = value; }
		}

		/// <summary>
		/// An int rather than a bool, so any value is stored; nothing maps it to true or false
		/// here.
		/// </summary>
		private int _isShow;
		public int IsShow
		{
			get { return _isShow; }
			set { _isShow = value; }
		}

		private string _keywords;
		public string Keywords
		{
			get { return _keywords; }
			set { _keywords = value; }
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

		private string _pinyin;
		public string Pinyin
		{
			get { return _pinyin; }
			set { _pinyin = value; }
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

		private string _title;
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		private string _website;
		public string Website
		{
			get { return _website; }
			set { _website = value; }
		}

		/// <summary>
		/// MemberwiseClone copies each field. All fields are ints or immutable strings, so later
		/// changes to the copy's properties never affect the original.
		/// </summary>
		public Brand Clone()
		{
			return (Brand)this.MemberwiseClone();
		}

		public Brand() { }

		/// <summary>
		/// All arguments are positional, and nine of them are strings. Swapping two string
		/// arguments still compiles and silently stores them in the wrong fields.
		/// </summary>
		public Brand(string company, string content, string description, int iD, int isShow, string keywords, string name, int orderID, string pinyin, string srcDetail, string srcList, string title, string website)
		{
			_company = company;
			_content = content;
			_description = description;
			_iD = iD;
			_isShow = isShow;
			_keywords = keywords;
			_name = name;
			_orderID = orderID;
			_pinyin = pinyin;
			_srcDetail = srcDetail;
			_srcList = srcList;
			_title = title;
			_website = website;
		}
	}
}
