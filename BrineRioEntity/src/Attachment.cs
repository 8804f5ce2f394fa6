/*
 * Holds one attachment record: its CategoryID, time, description, name and Src path. These are
 * exposed through unchecked get/set properties and can be set all at once by the six-argument
 * constructor.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// 文档附件
	/// </summary>
	public class Attachment
	{
		public Attachment()
		{
		}

		/// <summary>
		/// categoryID and iD are both ints, and description, name and src are all strings, so their
		/// positions must be kept.
		/// </summary>
		public Attachment(int categoryID, System.DateTime date, string description, int iD, string name, string src)
		{
			this.categoryIDField = categoryID;
			this.dateField = date;
			this.descriptionField = description;
			this.iDField = iD;
			this.nameField = name;
			this.srcField = src;
		}

		private int categoryIDField;

		private System.DateTime dateField;

		private string descriptionField;

		private int iDField;

		private string nameField;

		private string srcField;

		public int CategoryID
		{
			get
			{
				return this.categoryIDField;
			}
			set
			{
				this.categoryIDField = value;
			}
		}

		public System.DateTime Date
		{
			get
			{
				return this.dateField;
			}
			set
			{
				this.dateField = value;
			}
		}

		public string Description
		{
			get
			{
				return this.descriptionField;
			}
			set
			{
				this.descriptionField = value;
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

		public string Src
		{
			get
			{
				return this.srcField;
			}
			set
			{
				this.srcField = value;
			}
		}
	}
}
