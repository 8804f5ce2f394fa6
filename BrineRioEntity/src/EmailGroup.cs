/*
 * Same shape as EmailCategory: description, id and name stored as plain properties with no logic.
 */
namespace BrineRio.Entity
{
	public class EmailGroup
	{
		private string descriptionField;
		private int idField;
		private string nameField;

		/// <summary>
		/// Leaves id at 0 and both strings null.
		/// </summary>
		public EmailGroup()
		{
		}

		/// <summary>
		/// Each argument is stored as given; null strings are accepted.
		/// </summary>
		public EmailGroup(string description, int id, string name)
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
