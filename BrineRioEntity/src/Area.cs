/*
 * Holds one area record with Family, HeadID, Level, Name and OrderID, all stored unchecked. Its
 * fields match AdsCategory's apart from Description.
 */
namespace BrineRio.Entity
{
	/// <summary>
	/// 地区
	/// </summary>
	public class Area
	{
		public Area()
		{
		}
		/// <summary>
		/// headID, iD, level and orderID are all positional ints, so mixing them up compiles
		/// silently. No consistency between HeadID and Level is enforced.
		/// </summary>
		public Area(string family, int headID, int iD, int level, string name, int orderID)
		{
			this.familyField = family;
			this.headIDField = headID;
			this.iDField = iD;
			this.levelField = level;
			this.nameField = name;
			this.orderIDField = orderID;
		}

		private string familyField;

		private int headIDField;

		private int iDField;

		private int levelField;

		private string nameField;

		private int orderIDField;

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
