/*
 * Describes one variable field tied to an email variable table through EmailVariableTableID, with
 * a CanDel value, name, Descripation text and an OrderID; plain get/set storage only.
 */
namespace BrineRio.Entity
{
	public class EmailVariableField
	{
		private int canDelField;
		private string descripationField;
		private int emailVariableTableIDField;
		private int iDField;
		private string nameField;
		private int orderIDField;

		public EmailVariableField()
		{
		}

		/// <summary>
		/// Arguments follow the field names alphabetically; canDel, emailVariableTableID, iD and
		/// orderID are all int, so mixing them up is not caught by the compiler.
		/// </summary>
		public EmailVariableField(int canDel, string descripation, int emailVariableTableID, int iD, string name, int orderID)
		{
			this.canDelField = canDel;
			this.descripationField = descripation;
			this.emailVariableTableIDField = emailVariableTableID;
			this.iDField = iD;
			this.nameField = name;
			this.orderIDField = orderID;
		}

		public int CanDel { 
			get { return this.canDelField; } 
			set { this.canDelField = value; }
		}
		
		public string Descripation { 
			get { return this.descripationField; } 
			set { this.descripationField = value; }
		}
		
		public int EmailVariableTableID { 
			get { return this.emailVariableTableIDField; } 
			set { this.emailVariableTableIDField = value; }
		}
		
		public int ID { 
			get { return this.iDField; } 
			set { this.iDField = value; }
		}
		
		public string Name { 
			get { return this.nameField; } 
			set { this.nameField = value; }
		}
		
		public int OrderID { 
			get { return this.orderIDField; } 
			set { this.orderIDField = value; }
		}
	}
}
