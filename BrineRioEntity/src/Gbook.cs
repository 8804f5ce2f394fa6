/*
 * Holds one message entry with its author's name, email, telephone and IP, a title, content and
 * date, a separate remark with its own date, and integer IsHidden, IsPass and IsRemark values;
 * every member is plain get/set storage.
 */
using System;

namespace BrineRio.Entity
{
	public class Gbook
	{
		private string contentField;
		private System.DateTime dateField;
		private string emailField;
		private int iDField;
		private string iPField;
		private int isHiddenField;
		private int isPassField;
		private int isRemarkField;
		private string menuIDField;
		private string remarkField;
		private System.DateTime remarkDateField;
		private string telephoneField;
		private string titleField;
		private string userNameField;

		/// <summary>
		/// Both Date and RemarkDate start at DateTime.MinValue here, so an entry with no remark
		/// still carries that default date.
		/// </summary>
		public Gbook()
		{
		}

		/// <summary>
		/// Fourteen arguments in alphabetical order of name, with adjacent strings (remark,
		/// telephone, title, userName) and ints (isHidden, isPass, isRemark) that compile in any
		/// order among themselves.
		/// </summary>
		public Gbook(string content, System.DateTime date, string email, int iD, string iP, int isHidden, int isPass, int isRemark, string menuID, string remark, System.DateTime remarkDate, string telephone, string title, string userName)
		{
			this.contentField = content;
			this.dateField = date;
			this.emailField = email;
			this.iDField = iD;
			this.iPField = iP;
			this.isHiddenField = isHidden;
			this.isPassField = isPass;
			this.isRemarkField = isRemark;
			this.menuIDField = menuID;
			this.remarkField = remark;
			this.remarkDateField = remarkDate;
			this.telephoneField = telephone;
			this.titleField = title;
			this.userNameField = userName;
		}

		public string Content { 
			get { return this.contentField; } 
			set { this.contentField = value; }
		}
		
		public System.DateTime Date { 
			get { return this.dateField; } 
			set { this.dateField = value; }
		}
		
		public string Email { 
			get { return this.emailField; } 
			set { this.emailField = value; }
		}
		
		public int ID { 
			get { return this.iDField; } 
			set { this.iDField = value; }
		}
		
		/// <summary>
		/// Stored as text exactly as given; no address format is checked.
		/// </summary>
		public string IP { 
			get { return this.iPField; } 
			set { this.iPField = value; }
		}
		
		public int IsHidden { 
			get { return this.isHiddenField; } 
			set { this.isHiddenField = value; }
		}
		
		public int IsPass { 
			get { return this.isPassField; } 
			set { this.isPassField = value; }
		}
		
		/// <summary>
		/// Set independently of Remark and RemarkDate; the class does not keep them in step.
		/// </summary>
		public int IsRemark { 
			get { return this.isRemarkField; } 
			set { this.isRemarkField = value; }
		}
		
		/// <summary>
		/// A string, unlike the int ID of the entry itself, so no numeric parsing happens here.
		/// </summary>
		public string MenuID { 
			get { return this.menuIDField; } 
			set { this.menuIDField = value; }
		}
		
		public string Remark { 
			get { return this.remarkField; } 
			set { this.remarkField = value; }
		}
		
		public System.DateTime RemarkDate { 
			get { return this.remarkDateField; } 
			set { this.remarkDateField = value; }
		}
		
		public string Telephone { 
			get { return this.telephoneField; } 
			set { this.telephoneField = value; }
		}
		
		public string Title { 
			get { return this.titleField; } 
			set { this.titleField = value; }
		}
		
		public string UserName { 
			get { return this.userNameField; } 
			set { this.userNameField = value; }
		}
	}
}
