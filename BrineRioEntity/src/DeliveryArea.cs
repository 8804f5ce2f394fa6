/*
 * Carries one delivery-area row as six plain fields exposed through get/set properties, with no
 * checks on what is stored.
 */
namespace BrineRio.Entity
{
	public class DeliveryArea
	{
		private string deliveryKeyField;
		private string descriptionField;
		private int iDField;
		private string nameField;
		private int orderIDField;
		private string queryArrayField;

		/// <summary>
		/// Leaves the strings null and the integers ID and OrderID at 0 until the properties are
		/// assigned.
		/// </summary>
		public DeliveryArea()
		{
		}

		/// <summary>
		/// iD and orderID are both int, so the compiler cannot catch them passed in the wrong
		/// order; each argument goes straight into its field.
		/// </summary>
		public DeliveryArea(string deliveryKey, string description, int iD, string name, int orderID, string queryArray)
		{
			this.deliveryKeyField = deliveryKey;
			this.descriptionField = description;
			this.iDField = iD;
			this.nameField = name;
			this.orderIDField = orderID;
			this.queryArrayField = queryArray;
		}

		public string DeliveryKey { 
			get { return this.deliveryKeyField; } 
			set { this.deliveryKeyField = value; }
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
		
		public string QueryArray { 
			get { return this.queryArrayField; } 
			set { this.queryArrayField = value; }
		}
	}
}
