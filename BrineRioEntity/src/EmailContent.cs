/*
 * Holds an email template record: body, title, description, owning category id, its own id and an
 * IsAct value, with no behaviour beyond storing them.
 */
namespace BrineRio.Entity
{
	public class EmailContent
	{
		private string contentField;
		private string descriptionField;
		private int emailCategoryIDField;
		private int idField;
		private int isActField;
		private string titleField;

		public EmailContent()
		{
		}

		/// <summary>
		/// content and description are both strings, so passing them swapped still compiles; values
		/// go into their fields unchanged.
		/// </summary>
		public EmailContent(string content, string description, int emailCategoryID, int id, int isAct, string title)
		{
			this.contentField = content;
			this.descriptionField = description;
			this.emailCategoryIDField = emailCategoryID;
			this.idField = id;
			this.isActField = isAct;
			this.titleField = title;
		}

		public string Content { 
			get { return this.contentField; } 
			set { this.contentField = value; }
		}

		public string Description
		{
			get { return this.descriptionField; }
			set { this.descriptionField = value; }
		}

		/// <summary>
		/// Refers to a category by its integer id only; no EmailCategory object is held or looked
		/// up.
		/// </summary>
		public int EmailCategoryID
		{
			get { return this.emailCategoryIDField; }
			set { this.emailCategoryIDField = value; }
		}
		
		public int Id { 
			get { return this.idField; } 
			set { this.idField = value; }
		}
		
		public int IsAct { 
			get { return this.isActField; } 
			set { this.isActField = value; }
		}

		public string Title
		{
			get { return this.titleField; }
			set { this.titleField = value; }
		}
	}
}
