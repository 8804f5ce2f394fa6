/*
 * Holds an email category's description, id and name as plain get/set data with no logic.
 */
namespace BrineRio.Entity
{
	public class EmailCategory
	{
		private string descriptionField;
		private int idField;
		private string nameField;

		public EmailCategory()
		{
		}

		/// <summary>
		/// Arguments come in alphabetical order of their names (description, id, name), not id
		/// first; each is stored unchanged.
		/// </summary>
		public EmailCategory(string description, int id, string name)
		{
			this.descriptionField = description;
			this.idField = id;
			this.nameField = name;
		}

		public string Description { 
			get { return this.descriptionField; } 
			set { this.descriptionField = value; }
		}
		
		public int Id { 
			get { return this.idField; } 
			set { this.idField = value; }
		}

		public string Name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}
	}
}
