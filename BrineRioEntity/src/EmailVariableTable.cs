/*
 * Holds one email variable table entry: CanDel, description, ID, name and OrderID.
 * EmailVariableField carries an EmailVariableTableID integer, but this class holds no collection
 * of fields.
 */
namespace BrineRio.Entity
{
	public class EmailVariableTable
	{
		private int canDelField;
		private string descriptionField;
		private int iDField;
		private string nameField;
		private int orderIDField;

		public EmailVariableTable()
		{
		}

		/// <summary>
		/// The three int parameters (canDel, iD, orderID) are interleaved with the strings; each is
		/// stored unchanged.
		/// </summary>
		public EmailVariableTable(int canDel, string description, int iD, string name, int orderID)
		{
			this.canDelField = canDel;
			this.descriptionField = description;
			this.iDField = iD;
			this.nameField = name;
			this.orderIDField = orderID;
		}

		public int CanDel { 
			get { return this.canDelField; } 
			set { this.canDelField = value; }
		}
		
		public string Description { 
			get { return this.descriptionField; } 
			set { this.descriptionField = value; }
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
