/*
 * Records one email log entry: date, recipient object and its address, title, body, category, user
 * name, and integer status and type codes, each stored as a plain field behind a get/set property
 * with no logic.
 */
using System;

namespace BrineRio.Entity
{
	public class EmailLog
	{
		private System.DateTime dateField;
		private string emailContentField;
		private string emailTitleField;
		private int idField;
		private string sendCategoryField;
		private string sendObjectField;
		private string sendObjectEmailField;
		private int sendStatusField;
		private int sendTypeField;
		private string userNameField;

		/// <summary>
		/// Date stays DateTime.MinValue and every string stays null until assigned.
		/// </summary>
		public EmailLog()
		{
		}

		/// <summary>
		/// Ten arguments in alphabetical order of name; sendCategory, sendObject and
		/// sendObjectEmail are adjacent strings, so an ordering slip compiles silently.
		/// </summary>
		public EmailLog(System.DateTime date, string emailContent, string emailTitle, int id, string sendCategory, string sendObject, string sendObjectEmail, int sendStatus, int sendType, string userName)
		{
			this.dateField = date;
			this.emailContentField = emailContent;
			this.emailTitleField = emailTitle;
			this.idField = id;
			this.sendCategoryField = sendCategory;
			this.sendObjectField = sendObject;
			this.sendObjectEmailField = sendObjectEmail;
			this.sendStatusField = sendStatus;
			this.sendTypeField = sendType;
			this.userNameField = userName;
		}

		public System.DateTime Date { 
			get { return this.dateField; } 
			set { this.dateField = value; }
		}
		
		/// <summary>
		/// Holds text, not an EmailContent object; the property merely shares its name with the
		/// EmailContent class in this namespace.
		/// </summary>
		public string EmailContent { 
			get { return this.emailContentField; } 
			set { this.emailContentField = value; }
		}
		
		public string EmailTitle { 
			get { return this.emailTitleField; } 
			set { this.emailTitleField = value; }
		}
		
		public int Id { 
			get { return this.idField; } 
			set { this.idField = value; }
		}
		
		public string SendCategory { 
			get { return this.sendCategoryField; } 
			set { this.sendCategoryField = value; }
		}
		
		public string SendObject { 
			get { return this.sendObjectField; } 
			set { this.sendObjectField = value; }
		}
		
		public string SendObjectEmail { 
			get { return this.sendObjectEmailField; } 
			set { this.sendObjectEmailField = value; }
		}
		
		public int SendStatus { 
			get { return this.sendStatusField; } 
			set { this.sendStatusField = value; }
		}
		
		/// <summary>
		/// An int here, while EmailConfig.SendType is a string, so the two values are not
		/// interchangeable without conversion.
		/// </summary>
		public int SendType { 
			get { return this.sendTypeField; } 
			set { this.sendTypeField = value; }
		}
		
		public string UserName { 
			get { return this.userNameField; } 
			set { this.userNameField = value; }
		}
	}
}
