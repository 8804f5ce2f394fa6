/*
 * Holds one delivery option's record as plain fields behind get/set properties, with no validation
 * or behaviour of its own. Callers either use the empty constructor and then fill properties one
 * by one, or pass every value except Expand to the nine-argument constructor; Expand can only be
 * set through its property.
 */
using System;

namespace BrineRio.Entity
{
	public class Delivery
	{
		private string authorField;
		private string descriptionField;
		private string dllNameField;
		private decimal freightField;
		private int isACTField;
		private int isCODField;
		private string nameField;
		private int orderIDField;
		private string versionField;
		private string expand;

		public Delivery()
		{
		}

		/// <summary>
		/// Each argument is stored unchanged in its matching field; isACT and isCOD are both int,
		/// so passing them in swapped order still compiles.
		/// </summary>
		public Delivery(string author, string description, string dllName, decimal freight, int isACT, int isCOD, string name, int orderID, string version)
		{
			this.authorField = author;
			this.descriptionField = description;
			this.dllNameField = dllName;
			this.freightField = freight;
			this.isACTField = isACT;
			this.isCODField = isCOD;
			this.nameField = name;
			this.orderIDField = orderID;
			this.versionField = version;
		}

		public string Author { 
			get { return this.authorField; } 
			set { this.authorField = value; }
		}
		
		public string Description { 
			get { return this.descriptionField; } 
			set { this.descriptionField = value; }
		}
		
		public string DllName { 
			get { return this.dllNameField; } 
			set { this.dllNameField = value; }
		}
		
		public decimal Freight { 
			get { return this.freightField; } 
			set { this.freightField = value; }
		}
		
		public int IsACT { 
			get { return this.isACTField; } 
			set { this.isACTField = value; }
		}
		
		public int IsCOD { 
			get { return this.isCODField; } 
			set { this.isCODField = value; }
		}
		
		public string Name { 
			get { return this.nameField; } 
			set { this.nameField = value; }
		}
		
		public int OrderID { 
			get { return this.orderIDField; } 
			set { this.orderIDField = value; }
		}
		
		public string Version { 
			get { return this.versionField; } 
			set { this.versionField = value; }
		}

		/// <summary>
		/// Neither constructor touches this field, so it stays null until the property is assigned.
		/// </summary>
		public string Expand
		{
			get { return this.expand; }
			set { this.expand = value; }
		}
	}
}
