/*
 * Holds one record with a string control ID, a name, a description, a type string, a page ID and a
 * delete flag. Values are copied in unchecked, either through the seven-argument constructor or
 * one property at a time.
 */
using System;
namespace BrineRio.Entity
{
	/// <summary>
	///PageControl实体类
	/// </summary>
	public class PageControl
	{
		public PageControl()
		{}
		#region Model
        /// <summary>
        /// A string, separate from the int ID below; the two are not kept in step.
        /// </summary>
        private string controlIDField;
        private string descriptionField;
        private int iDField;
        private int isDelField;
        private string nameField;
        /// <summary>
        /// An int stored as given; nothing checks it against any Page.
        /// </summary>
        private int pageIDField;
        private string typeField;

        /// <summary>
        /// Assigns all seven fields with no validation, so null strings stay null.
        /// </summary>
        public PageControl(string controlID, string description, int iD, int isDel, string name, int pageID, string type)
        {
            this.controlIDField = controlID;
            this.descriptionField = description;
            this.iDField = iD;
            this.isDelField = isDel;
            this.nameField = name;
            this.pageIDField = pageID;
            this.typeField = type;
        }
        public string ControlID
        {
            get { return controlIDField; }
            set { controlIDField = value; }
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
        public int PageID
        {
            get { return pageIDField; }
            set { pageIDField = value; }
        }
        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }
		#endregion Model

	}
}
