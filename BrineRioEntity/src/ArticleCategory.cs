/*
 * Holds one article category with its name, English name, description, hierarchy fields and search
 * key. Descripion is a second property over the same description field, so reads and writes
 * through either name see one value. Clone gives a shallow copy that can be edited separately.
 */
namespace BrineRio.Entity
{
	/// <summary>
	/// 文档分类表
	/// </summary>
	public class ArticleCategory
	{
		public ArticleCategory()
		{
		}
		
		/// <summary>
		/// 对象克隆
		/// </summary>
		public ArticleCategory Clone()
		{
			// Makes a shallow copy. All fields are strings or numbers, so the copy shares no
			// mutable state with the original.
			return (ArticleCategory)this.MemberwiseClone();
		}

		/// <summary>
		/// The iD argument is a long while headID stays an int. englishname sits right after name
		/// and both are strings, so swapping them compiles silently.
		/// </summary>
		public ArticleCategory(string description, string family, int headID, long iD, int level, string name,string englishname, int orderID, string searchKey)
		{
			this.descriptionField = description;
			this.familyField = family;
			this.headIDField = headID;
			this.iDField = iD;
			this.levelField = level;
			this.nameField = name;
			this.englishNameField = englishname;
			this.orderIDField = orderID;
			this.searchKeyField = searchKey;
		}

		private string descriptionField;

		private string familyField;

		private int headIDField;

        /// <summary>
        /// A long here, while HeadID, and the IDs in the other entities shown, are ints.
        /// </summary>
        private long iDField;

		private int levelField;

		private string nameField;

		private string englishNameField;

		private int orderIDField;

		private string searchKeyField;

		public string Description
		{
			get
			{
				return this.descriptionField;
			}
			set
			{
				this.descriptionField = value;
			}
		}

		/// <summary>
		/// 同 Description（Access 数据层用此拼写）
		/// </summary>
		public string Descripion
		{
			// Goes through Description rather than the field, so both property names always read
			// and write one stored value.
			get { return this.Description; }
			set { this.Description = value; }
		}

		public string Family
		{
			get
			{
				return this.familyField;
			}
			set
			{
				this.familyField = value;
			}
		}

		public int HeadID
		{
			get
			{
				return this.headIDField;
			}
			set
			{
				this.headIDField = value;
			}
		}

        public long ID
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

		public int Level
		{
			get
			{
				return this.levelField;
			}
			set
			{
				this.levelField = value;
			}
		}

		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		public string EnglishName
		{
			get
			{
				return this.englishNameField;
			}
			set
			{
				this.englishNameField = value;
			}
		}

		public int OrderID
		{
			get
			{
				return this.orderIDField;
			}
			set
			{
				this.orderIDField = value;
			}
		}

		public string SearchKey
		{
			get
			{
				return this.searchKeyField;
			}
			set
			{
				this.searchKeyField = value;
			}
		}
	}
}
