/*
 * Holds a help entry: category id, title, description, content, template string, search key, hit
 * count and OrderID, stored as plain properties, with Clone for an independent copy.
 */
namespace BrineRio.Entity
{
	public class Help
	{
		private int categoryIDField;
		private string contentField;
		private string descriptionField;
		private int hitsField;
		private int iDField;
		private int orderIDField;
		private string searchKeyField;
		private string templateField;
		private string titleField;

		public Help()
		{
		}

        /// <summary>
        /// MemberwiseClone copies each int and string field; because strings are immutable, later
        /// edits to either object do not show in the other.
        /// </summary>
        public Help Clone()
        {
            return (Help)MemberwiseClone();
        }

		/// <summary>
		/// Four ints (categoryID, hits, iD, orderID) and five strings are taken in alphabetical
		/// order of name and stored without checks.
		/// </summary>
		public Help(int categoryID, string content, string description, int hits, int iD, int orderID, string searchKey, string template, string title)
		{
			this.categoryIDField = categoryID;
			this.contentField = content;
			this.descriptionField = description;
			this.hitsField = hits;
			this.iDField = iD;
			this.orderIDField = orderID;
			this.searchKeyField = searchKey;
			this.templateField = template;
			this.titleField = title;
		}

		public int CategoryID { 
			get { return this.categoryIDField; } 
			set { this.categoryIDField = value; }
		}
		
		public string Content { 
			get { return this.contentField; } 
			set { this.contentField = value; }
		}
		
		public string Description { 
			get { return this.descriptionField; } 
			set { this.descriptionField = value; }
		}
		
		/// <summary>
		/// Stored only; this class never increments the count, so any change comes from setting the
		/// property.
		/// </summary>
		public int Hits { 
			get { return this.hitsField; } 
			set { this.hitsField = value; }
		}
		
		public int ID { 
			get { return this.iDField; } 
			set { this.iDField = value; }
		}
		
		public int OrderID { 
			get { return this.orderIDField; } 
			set { this.orderIDField = value; }
		}
		
		public string SearchKey { 
			get { return this.searchKeyField; } 
			set { this.searchKeyField = value; }
		}
		
		public string Template { 
			get { return this.templateField; } 
			set { this.templateField = value; }
		}
		
		public string Title { 
			get { return this.titleField; } 
			set { this.titleField = value; }
		}
	}
}
