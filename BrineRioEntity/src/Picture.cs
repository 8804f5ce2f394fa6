/*
 * Holds one record with a category ID, a date, a name, a description and a src string, set either
 * through the six-argument constructor or property by property.
 */
using System;
namespace BrineRio.Entity
{
	/// <summary>
	///Picture实体类
	/// </summary>
	public class Picture
	{
		public Picture()
		{}
		#region Model
        private int categoryIDField;
        /// <summary>
        /// Non-nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        private System.DateTime dateField;
        private string descriptionField;
        private int iDField;
        private string nameField;
        private string srcField;

        /// <summary>
        /// Assigns all six fields as passed; the category ID is not checked against any
        /// PictureCategory.
        /// </summary>
        public Picture(int categoryID, DateTime date, string description, int iD, string name, string src)
        {
            this.categoryIDField = categoryID;
            this.dateField = date;
            this.descriptionField = description;
            this.iDField = iD;
            this.nameField = name;
            this.srcField = src;
        }
        public int CategoryID
        {
            get { return categoryIDField; }
            set { categoryIDField = value; }
        }
        public System.DateTime Date
        {
            get { return dateField; }
            set { dateField = value; }
        }
        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }
        public int ID
        {
            get { return iDField; }
            set { iDField = value; }
        }
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }
        public string Src
        {
            get { return srcField; }
            set { srcField = value; }
        }
		#endregion Model

	}
}
