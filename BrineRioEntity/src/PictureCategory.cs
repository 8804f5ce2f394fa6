/*
 * Holds one record with a name, description, family string, head ID, level and order value, filled
 * through a seven-argument constructor or through plain properties.
 */
namespace BrineRio.Entity
{
	/// <summary>
	///PictureCategory实体类
	/// </summary>
	public class PictureCategory
	{
		public PictureCategory()
		{}
		#region Model
        private string descriptionField;
        /// <summary>
        /// A plain string; the class does not parse it or check it against HeadID or Level.
        /// </summary>
        private string familyField;
        /// <summary>
        /// An int kept independent of ID; nothing stops it from equalling the record's own ID.
        /// </summary>
        private int headIDField;
        private int iDField;
        /// <summary>
        /// Any int is accepted; it is not computed from HeadID.
        /// </summary>
        private int levelField;
        private string nameField;
        private int orderIDField;

        /// <summary>
        /// Copies all seven arguments as given, with no validation.
        /// </summary>
        public PictureCategory(string description, string family, int headID, int iD, int level, string name, int orderID)
        {
            this.descriptionField = description;
            this.familyField = family;
            this.headIDField = headID;
            this.iDField = iD;
            this.levelField = level;
            this.nameField = name;
            this.orderIDField = orderID;
        }
        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }
        public string Family
        {
            get { return familyField; }
            set { familyField = value; }
        }
        public int HeadID
        {
            get { return headIDField; }
            set { headIDField = value; }
        }
        public int ID
        {
            get { return iDField; }
            set { iDField = value; }
        }
        public int Level
        {
            get { return levelField; }
            set { levelField = value; }
        }
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }
        public int OrderID
        {
            get { return orderIDField; }
            set { orderIDField = value; }
        }
		#endregion Model

	}
}
