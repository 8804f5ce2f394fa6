/*
 * Holds an info entry with a category, title, ByName string, content and OrderID, plus a Clone
 * helper.
 */
namespace BrineRio.Entity
{
	public class Info
	{
		private string byNameField;
		private int categoryField;
		private string contentField;
		private int iDField;
		private int orderIDField;
		private string titleField;

		public Info()
		{
		}

        /// <summary>
        /// Shallow copy via MemberwiseClone; since there are only int and string fields, the copy
        /// is independent once its properties are reassigned.
        /// </summary>
        public Info Clone()
        {
            return (Info)MemberwiseClone();
        }

		/// <summary>
		/// Unlike the field order, byName comes last in the parameter list; the assignments still
		/// match each parameter to its own field.
		/// </summary>
		public Info(int category, string content, int iD, int orderID, string title, string byName)
		{
			this.byNameField = byName;
			this.categoryField = category;
			this.contentField = content;
			this.iDField = iD;
			this.orderIDField = orderID;
			this.titleField = title;
		}

		public string ByName { 
			get { return this.byNameField; } 
			set { this.byNameField = value; }
		}
		
		public int Category { 
			get { return this.categoryField; } 
			set { this.categoryField = value; }
		}
		
		public string Content { 
			get { return this.contentField; } 
			set { this.contentField = value; }
		}
		
		public int ID { 
			get { return this.iDField; } 
			set { this.iDField = value; }
		}
		
		public int OrderID { 
			get { return this.orderIDField; } 
			set { this.orderIDField = value; }
		}
		
		public string Title { 
			get { return this.titleField; } 
			set { this.titleField = value; }
		}
	}
}
