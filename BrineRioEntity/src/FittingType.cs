/*
 * Holds a fitting type's ID, IsSingle value, name and TypeID, with a Clone helper for copying.
 */
namespace BrineRio.Entity
{
	public class FittingType
	{
		private int iDField;
		private int isSingleField;
		private string nameField;
		private int typeIDField;

		public FittingType()
		{
		}
        
        /// <summary>
        /// MemberwiseClone makes a shallow copy; since every field is an int or an immutable
        /// string, changing the copy's properties never alters the original.
        /// </summary>
        public FittingType Clone()
        {
            return (FittingType)MemberwiseClone();
        }

		public FittingType(int iD, int isSingle, string name, int typeID)
		{
			this.iDField = iD;
			this.isSingleField = isSingle;
			this.nameField = name;
			this.typeIDField = typeID;
		}

        public int ID
		{
			get { return this.iDField; }
			set { this.iDField = value; }
		}

        public int IsSingle
		{
			get { return this.isSingleField; }
			set { this.isSingleField = value; }
		}

        public string Name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}

        public int TypeID
		{
			get { return this.typeIDField; }
			set { this.typeIDField = value; }
		}
	}
}
