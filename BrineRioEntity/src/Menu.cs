/*
 * Holds a menu entry with its own Code, a MenuCategoryCode, a name, an integer id, IsDel and
 * OrderID, all as plain get/set data.
 */
namespace BrineRio.Entity
{
	public class Menu
	{
		private string codeField;
		private int idField;
		private int isDelField;
		private string menuCategoryCodeField;
		private string nameField;
		private int orderIDField;

		public Menu()
		{
		}

		/// <summary>
		/// code, menuCategoryCode and name are strings, and id, isDel and orderID are ints; values
		/// within each group could be swapped without a compile error.
		/// </summary>
		public Menu(string code, int id, int isDel, string menuCategoryCode, string name, int orderID)
		{
			this.codeField = code;
			this.idField = id;
			this.isDelField = isDel;
			this.menuCategoryCodeField = menuCategoryCode;
			this.nameField = name;
			this.orderIDField = orderID;
		}

		public string Code { 
			get { return this.codeField; } 
			set { this.codeField = value; }
		}
		
		public int Id { 
			get { return this.idField; } 
			set { this.idField = value; }
		}
		
		public int IsDel { 
			get { return this.isDelField; } 
			set { this.isDelField = value; }
		}
		
		/// <summary>
		/// Holds a code string rather than an integer id.
		/// </summary>
		public string MenuCategoryCode { 
			get { return this.menuCategoryCodeField; } 
			set { this.menuCategoryCodeField = value; }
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
	}
}
