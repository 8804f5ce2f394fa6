/*
 * Holds one administrator record as plain fields behind get/set properties with no validation. It
 * is filled either after the empty constructor or through the sixteen-argument one. Unlike
 * Activity and Article it has no Clone method, so copying one means building a new instance and
 * setting each value.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// 管理员表
	/// </summary>
	public class Admin
	{
		/// <summary>
		/// Ints default to 0, strings to null, and AddDate and LoginDate to DateTime.MinValue.
		/// </summary>
		public Admin()
		{
		}
		/// <summary>
		/// Takes sixteen positional arguments in alphabetical order, except Creator, which comes
		/// last. Misordering two arguments of the same type compiles without error.
		/// </summary>
		public Admin(System.DateTime addDate, int age, int deptID, string email, int iD, int isDel, int isLock, System.DateTime loginDate, string loginIP, string name, string number, string pass, int sex, string tel, string trueName,string Creator)
		{
			this.addDateField = addDate;
			this.ageField = age;
			this.deptIDField = deptID;
			this.emailField = email;
			this.iDField = iD;
			this.isDelField = isDel;
			this.isLockField = isLock;
			this.loginDateField = loginDate;
			this.loginIPField = loginIP;
			this.nameField = name;
			this.numberField = number;
			this.passField = pass;
            this.sexField = sex;
			this.telField = tel;
			this.trueNameField = trueName;
			this.creatorField = Creator;
		}

		private System.DateTime addDateField;

		private int ageField;

		private int deptIDField;

		private string emailField;

		private int iDField;

		/// <summary>
		/// IsDel, IsLock and Sex are ints, and any value is accepted.
		/// </summary>
		private int isDelField;

		private int isLockField;

		private System.DateTime loginDateField;

		private string loginIPField;

		private string nameField;

		private string numberField;

		/// <summary>
		/// Holds whatever string is passed in; this class applies no transformation to it.
		/// </summary>
		private string passField;

		private int sexField;

		private string telField;

		private string trueNameField;

		private string creatorField;

		public System.DateTime AddDate
		{
			get
			{
				return this.addDateField;
			}
			set
			{
				this.addDateField = value;
			}
		}

		public int Age
		{
			get
			{
				return this.ageField;
			}
			set
			{
				this.ageField = value;
			}
		}

		public int DeptID
		{
			get
			{
				return this.deptIDField;
			}
			set
			{
				this.deptIDField = value;
			}
		}

		public string Email
		{
			get
			{
				return this.emailField;
			}
			set
			{
				this.emailField = value;
			}
		}

		public int ID
		{
			get
			{
				return this.iDField;
			}
			set
			{
				this.iDField = value;
			}
		}

		public int IsDel
		{
			get
			{
				return this.isDelField;
			}
			set
			{
				this.isDelField = value;
			}
		}

		public int IsLock
		{
			get
			{
				return this.isLockField;
			}
			set
			{
				this.isLockField = value;
			}
		}

		public System.DateTime LoginDate
		{
			get
			{
				return this.loginDateField;
			}
			set
			{
				this.loginDateField = value;
			}
		}

		public string LoginIP
		{
			get
			{
				return this.loginIPField;
			}
			set
			{
				this.loginIPField = value;
			}
		}

		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		public string Number
		{
			get
			{
				return this.numberField;
			}
			set
			{
				this.numberField = value;
			}
		}

		public string Pass
		{
			get
			{
				return this.passField;
			}
			set
			{
				this.passField = value;
			}
		}

		public int Sex
		{
			get
			{
				return this.sexField;
			}
			set
			{
				this.sexField = value;
			}
		}

		public string Tel
		{
			get
			{
				return this.telField;
			}
			set
			{
				this.telField = value;
			}
		}

		public string TrueName
		{
			get
			{
				return this.trueNameField;
			}
			set
			{
				this.trueNameField = value;
			}
		}

		public string Creator
		{
			get
			{
				return this.creatorField;
			}
			set
			{
				this.creatorField = value;
			}
		}
	}
}
