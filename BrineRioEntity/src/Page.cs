/*
 * Holds one record with a name, description, file path, icon string, three ordering IDs and a
 * delete flag, exposed through plain get/set properties. It is built either empty or through a
 * ten-argument constructor that fills every field except CategoryCode.
 */
namespace BrineRio.Entity
{
	/// <summary>
	///Page实体类
	/// </summary>
	public class Page
	{
		/// <summary>
		/// Leaves every string null and every int 0.
		/// </summary>
		public Page()
		{}
		#region Model
        private string descriptionField;
        private string filePathField;
        /// <summary>
        /// FirstID, SecondID and ThirdID are independent ints; nothing checks how they relate or
        /// that they are set together.
        /// </summary>
        private int firstIDField;
        private string icoField;
        private int iDField;
        private int isDelField;
        private string nameField;
        /// <summary>
        /// The only field the parameterized constructor does not assign, so it stays null until the
        /// CategoryCode property is set.
        /// </summary>
        private string categoryCodeField;
        private int orderIDField;
        private int secondIDField;
        private int thirdIDField;

        /// <summary>
        /// Copies its ten arguments into fields without checks; CategoryCode is not among them, so
        /// it must be set afterwards if needed.
        /// </summary>
        public Page(string description, string filePath, int firstID, string ico, int iD, int isDel, string name, int orderID, int secondID, int thirdID)
        {
            this.descriptionField = description;
            this.filePathField = filePath;
            this.firstIDField = firstID;
            this.icoField = ico;
            this.iDField = iD;
            this.isDelField = isDel;
            this.nameField = name;
            this.orderIDField = orderID;
            this.secondIDField = secondID;
            this.thirdIDField = thirdID;
        }
        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }
        public string FilePath
        {
            get { return filePathField; }
            set { filePathField = value; }
        }
        public int FirstID
        {
            get { return firstIDField; }
            set { firstIDField = value; }
        }
        public string Ico
        {
            get { return icoField; }
            set { icoField = value; }
        }
        public int ID
        {
            get { return iDField; }
            set { iDField = value; }
        }
        /// <summary>
        /// An int flag, not a bool; any value is stored.
        /// </summary>
        public int IsDel
        {
            get { return isDelField; }
            set { isDelField = value; }
        }
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }
        public string CategoryCode
        {
            get { return categoryCodeField; }
            set { categoryCodeField = value; }
        }
        public int OrderID
        {
            get { return orderIDField; }
            set { orderIDField = value; }
        }
        public int SecondID
        {
            get { return secondIDField; }
            set { secondIDField = value; }
        }
        public int ThirdID
        {
            get { return thirdIDField; }
            set { thirdIDField = value; }
        }
		#endregion Model

	}
}
