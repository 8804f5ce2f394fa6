/*
 * Holds a guide article: name, content, date, search key, OrderID, and SrcList and SrcDetail
 * strings, with a Clone helper for copying.
 */
using System;

namespace BrineRio.Entity
{
	public class Guide
	{
		private string contentField;
		private System.DateTime dateField;
		private int iDField;
		private string nameField;
		private int orderIDField;
		private string searchKeyField;
		private string srcDetailField;
		private string srcListField;

		/// <summary>
		/// Date stays DateTime.MinValue until set, and the strings remain null.
		/// </summary>
		public Guide()
		{
		}

        /// <summary>
        /// Shallow copy through MemberwiseClone; all fields are DateTime, int or string, so setting
        /// properties on the copy leaves the source unchanged.
        /// </summary>
        public Guide Clone()
        {
            return (Guide)MemberwiseClone();
        }

		/// <summary>
		/// Five string arguments (content, name, searchKey, srcDetail, srcList) and two ints (iD,
		/// orderID) can each be misplaced within their type without a compile error.
		/// </summary>
		public Guide(string content, System.DateTime date, int iD, string name, int orderID, string searchKey, string srcDetail, string srcList)
		{
			this.contentField = content;
			this.dateField = date;
			this.iDField = iD;
			this.nameField = name;
			this.orderIDField = orderID;
			this.searchKeyField = searchKey;
			this.srcDetailField = srcDetail;
			this.srcListField = srcList;
		}

		public string Content { 
			get { return this.contentField; } 
			set { this.contentField = value; }
		}
		
		public System.DateTime Date { 
			get { return this.dateField; } 
			set { this.dateField = value; }
		}
		
		public int ID { 
			get { return this.iDField; } 
			set { this.iDField = value; }
		}

		public string Name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}
		
		public int OrderID { 
			get { return this.orderIDField; } 
			set { this.orderIDField = value; }
		}
		
		public string SearchKey { 
			get { return this.searchKeyField; } 
			set { this.searchKeyField = value; }
		}
		
		public string SrcDetail { 
			get { return this.srcDetailField; } 
			set { this.srcDetailField = value; }
		}
		
		public string SrcList { 
			get { return this.srcListField; } 
			set { this.srcListField = value; }
		}
	}
}
