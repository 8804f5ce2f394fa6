/*
 * Holds one link entry: Href, Src with an ImgType code, name, description, remark, a Type value
 * and OrderID, stored as plain properties without checks.
 */
using System;

namespace BrineRio.Entity
{
	public class Link
	{
		private string descriptionField;
		private string hrefField;
		private int idField;
		private int imgTypeField;
		private string nameField;
		private int orderIDField;
		private string remarkField;
		private string srcField;
		private int typeField;

		/// <summary>
		/// All ints start at 0 and all strings at null.
		/// </summary>
		public Link()
		{
		}

		/// <summary>
		/// Arguments follow alphabetical name order; id, imgType, orderID and type are all int and
		/// could be misplaced without a compile error.
		/// </summary>
		public Link(string description, string href, int id, int imgType, string name, int orderID, string remark, string src, int type)
		{
			this.descriptionField = description;
			this.hrefField = href;
			this.idField = id;
			this.imgTypeField = imgType;
			this.nameField = name;
			this.orderIDField = orderID;
			this.remarkField = remark;
			this.srcField = src;
			this.typeField = type;
		}

		public string Description { 
			get { return this.descriptionField; } 
			set { this.descriptionField = value; }
		}
		
		/// <summary>
		/// Stored as a raw string; no URL parsing or validation happens here.
		/// </summary>
		public string Href { 
			get { return this.hrefField; } 
			set { this.hrefField = value; }
		}
		
		public int Id { 
			get { return this.idField; } 
			set { this.idField = value; }
		}
		
		public int ImgType { 
			get { return this.imgTypeField; } 
			set { this.imgTypeField = value; }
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
		
		public string Remark { 
			get { return this.remarkField; } 
			set { this.remarkField = value; }
		}
		
		public string Src { 
			get { return this.srcField; } 
			set { this.srcField = value; }
		}
		
		/// <summary>
		/// Separate from ImgType; the class sets each one independently.
		/// </summary>
		public int Type { 
			get { return this.typeField; } 
			set { this.typeField = value; }
		}
	}
}
