/*
 * Holds one record of name, author, version, descriptions, a DLL name, a source string, a query
 * string, an order value and an active flag, with plain get/set properties. It is filled either
 * empty and then set per property, or through an eleven-argument constructor that assigns every
 * field.
 */
using System;
namespace BrineRio.Entity
{
	/// <summary>
	///Payment实体类
	/// </summary>
	public class Payment
	{
		public Payment()
		{}
		#region Model
        private string authorField;
        private string descriptionField;
        /// <summary>
        /// Kept apart from descriptionField; nothing falls back from one to the other when a value
        /// is null or empty.
        /// </summary>
        private string defaultdescriptionField;
        private string dllNameField;
        private int idField;
        /// <summary>
        /// An int flag stored as passed, with no range check.
        /// </summary>
        private int isActField;
        private string nameField;
        private int orderIDField;
        /// <summary>
        /// Stored as one string; the class does not split or parse it.
        /// </summary>
        private string queryArrayField;
        private string srcField;
        private string versionField;

        /// <summary>
        /// Copies all eleven arguments without checks. description and defaultdescription are
        /// adjacent string parameters, as are several others, so swapping them compiles and stores
        /// the values in the wrong fields.
        /// </summary>
        public Payment(string author, string description,string defaultdescription, string dllName, int id, int isAct, string name, int orderID, string queryArray, string src, string version)
        {
            this.authorField = author;
            this.descriptionField = description;
            this.defaultdescriptionField = defaultdescription;
            this.dllNameField = dllName;
            this.idField = id;
            this.isActField = isAct;
            this.nameField = name;
            this.orderIDField = orderID;
            this.queryArrayField = queryArray;
            this.srcField = src;
            this.versionField = version;
        }
        public string Author
        {
            get { return authorField; }
            set { authorField = value; }
        }
        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }
        public string DefaultDescription
        {
            get { return defaultdescriptionField; }
            set { defaultdescriptionField = value; }
        }
        public string DllName
        {
            get { return dllNameField; }
            set { dllNameField = value; }
        }
        /// <summary>
        /// Named in lowercase, unlike the ID property on the other entities, so callers and any
        /// name-based mapping must use id.
        /// </summary>
        public int id
        {
            get { return idField; }
            set { idField = value; }
        }
        public int IsAct
        {
            get { return isActField; }
            set { isActField = value; }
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
        public string QueryArray
        {
            get { return queryArrayField; }
            set { queryArrayField = value; }
        }
        public string Src
        {
            get { return srcField; }
            set { srcField = value; }
        }
        public string Version
        {
            get { return versionField; }
            set { versionField = value; }
        }
		#endregion Model

	}
}
