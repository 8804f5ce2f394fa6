/*
 * Holds one attachment category. Its fields and constructor order match AdsCategory exactly
 * (Description, Family, HeadID, ID, Level, Name, OrderID), and nothing checks these values against
 * one another.
 */
namespace BrineRio.Entity
{
	/// <summary>
	/// 文档附件分类
	/// </summary>
	public class AttachmentCategory
	{
		public AttachmentCategory()
		{
		}
		/// <summary>
		/// Arguments follow alphabetical field order. The four ints headID, iD, level and orderID
		/// are easy to transpose without a compile error.
		/// </summary>
		public AttachmentCategory(string description, string family, int headID, int iD, int level, string name, int orderID)
		{
			this.descriptionField = description;
			this.familyField = family;
			this.headIDField = headID;
			this.iDField = iD;
			this.levelField = level;
			this.nameField = name;
			this.orderIDField = orderID;
		}

		private string descriptionField;

		private string familyField;

		private int headIDField;

		private int iDField;

		private int levelField;

		private string nameField;

		private int orderIDField;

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

		public string Family
		{
			get
			{
				return this.familyField;
			}
			set
			{
				this.familyField = value;
			}
		}

		public int HeadID
		{
			get
			{
				return this.headIDField;
			}
			set
			{
				this.headIDField = value;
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

		public int Level
		{
			get
			{
				return this.levelField;
			}
			set
			{
				this.levelField = value;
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

		public int OrderID
		{
			get
			{
				return this.orderIDField;
			}
			set
			{
				this.orderIDField = value;
			}
		}
	}
}
