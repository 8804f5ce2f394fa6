/*
 * Holds a department record: creation time, creator, ID, IsDel value, and full and short name,
 * stored without validation.
 */
using System;

namespace BrineRio.Entity
{
	public class Department
	{
		private System.DateTime createDateField;
		private string creatorField;
		private int iDField;
		private int isDelField;
		private string nameField;
		private string shortNameField;

		/// <summary>
		/// With this constructor CreateDate stays at DateTime.MinValue, the struct's default, and
		/// the strings stay null.
		/// </summary>
		public Department()
		{
		}

		/// <summary>
		/// Copies each argument into its field with no checks.
		/// </summary>
		public Department(System.DateTime createDate, string creator, int iD, int isDel, string name, string shortName)
		{
			this.createDateField = createDate;
			this.creatorField = creator;
			this.iDField = iD;
			this.isDelField = isDel;
			this.nameField = name;
			this.shortNameField = shortName;
		}

		public System.DateTime CreateDate { 
			get { return this.createDateField; } 
			set { this.createDateField = value; }
		}
		
		public string Creator { 
			get { return this.creatorField; } 
			set { this.creatorField = value; }
		}
		
		public int ID { 
			get { return this.iDField; } 
			set { this.iDField = value; }
		}
		
		/// <summary>
		/// Stored as an int, so any integer value is accepted; nothing here limits it.
		/// </summary>
		public int IsDel { 
			get { return this.isDelField; } 
			set { this.isDelField = value; }
		}

		public string Name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}

		public string ShortName
		{
			get { return this.shortNameField; }
			set { this.shortNameField = value; }
		}
	}
}
