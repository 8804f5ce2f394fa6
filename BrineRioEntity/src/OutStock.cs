/*
 * Holds one record of contact details, a product ID, a count and processing fields, filled either
 * property by property after the empty constructor or all at once through the nineteen-argument
 * constructor. Its three dates are Nullable<DateTime>, so a missing date is null, not
 * DateTime.MinValue. The Is… values are ints stored exactly as passed, and no member derives one
 * value from another.
 */
using System;
namespace BrineRio.Entity
{
	/// <summary>
	///OutStock实体类
	/// </summary>
	public class OutStock
	{
		/// <summary>
		/// Leaves strings null, ints 0 and the three nullable dates null.
		/// </summary>
		public OutStock()
		{}
		#region Model

        private string addressField;
        private int countField;
        /// <summary>
        /// Date, DealDate and LatestDate are nullable, so callers must check HasValue or compare
        /// with null before reading .Value, which throws when empty.
        /// </summary>
        private System.Nullable<DateTime> dateField;
        private System.Nullable<DateTime> dealDateField;
        private string dealNameField;
        private string dealRemarkField;
        private string emailField;
        private int iDField;
        /// <summary>
        /// The four Is… fields are plain ints; nothing limits them to 0 or 1 or links IsDeal to the
        /// deal fields.
        /// </summary>
        private int isDealField;
        private int isSendByEmailField;
        private int isSendByMessageField;
        private int isSendByMobileField;
        private System.Nullable<DateTime> latestDateField;
        private string mobileField;
        private int productIDField;
        private string remarkField;
        private string telephoneField;
        private string trueNameField;
        private string userNameField;

        /// <summary>
        /// Arguments are copied to fields in the order given, with no checks. Several neighbours
        /// share a type, such as the four ints isDeal, isSendByEmail, isSendByMessage and
        /// isSendByMobile, so swapping two of them compiles and silently stores the wrong values.
        /// </summary>
        public OutStock(string address, int count, System.Nullable<DateTime> date, System.Nullable<DateTime> dealDate, string dealName, string dealRemark, string email, int iD, int isDeal, int isSendByEmail, int isSendByMessage, int isSendByMobile, System.Nullable<DateTime> latestDate, string mobile, int productID, string remark, string telephone, string trueName, string userName)
        {
            this.addressField = address;
            // Any int is accepted, including zero and negatives.
            this.countField = count;
            this.dateField = date;
            this.dealDateField = dealDate;
            this.dealNameField = dealName;
            this.dealRemarkField = dealRemark;
            this.emailField = email;
            this.iDField = iD;
            this.isDealField = isDeal;
            this.isSendByEmailField = isSendByEmail;
            this.isSendByMessageField = isSendByMessage;
            this.isSendByMobileField = isSendByMobile;
            this.latestDateField = latestDate;
            this.mobileField = mobile;
            this.productIDField = productID;
            this.remarkField = remark;
            this.telephoneField = telephone;
            this.trueNameField = trueName;
            this.userNameField = userName;
        }
        public string Address
        {
            get { return addressField; }
            set { addressField = value; }
        }
        public int Count
        {
            get { return countField; }
            set { countField = value; }
        }
        /// <summary>
        /// Returns null when no date was given.
        /// </summary>
        public System.Nullable<DateTime> Date
        {
            get { return dateField; }
            set { dateField = value; }
        }
        /// <summary>
        /// Holds a value independently of IsDeal; setting one does not change the other.
        /// </summary>
        public System.Nullable<DateTime> DealDate
        {
            get { return dealDateField; }
            set { dealDateField = value; }
        }
        public string DealName
        {
            get { return dealNameField; }
            set { dealNameField = value; }
        }
        public string DealRemark
        {
            get { return dealRemarkField; }
            set { dealRemarkField = value; }
        }
        public string Email
        {
            get { return emailField; }
            set { emailField = value; }
        }
        public int ID
        {
            get { return iDField; }
            set { iDField = value; }
        }
        /// <summary>
        /// Any integer is stored; 0 is the default after the empty constructor.
        /// </summary>
        public int IsDeal
        {
            get { return isDealField; }
            set { isDealField = value; }
        }
        public int IsSendByEmail
        {
            get { return isSendByEmailField; }
            set { isSendByEmailField = value; }
        }
        public int IsSendByMessage
        {
            get { return isSendByMessageField; }
            set { isSendByMessageField = value; }
        }
        public int IsSendByMobile
        {
            get { return isSendByMobileField; }
            set { isSendByMobileField = value; }
        }
        /// <summary>
        /// Nullable like the other two dates, and not compared with them, so any order among the
        /// three is accepted.
        /// </summary>
        public System.Nullable<DateTime> LatestDate
        {
            get { return latestDateField; }
            set { latestDateField = value; }
        }
        public string Mobile
        {
            get { return mobileField; }
            set { mobileField = value; }
        }
        /// <summary>
        /// A bare int with no check that the product exists.
        /// </summary>
        public int ProductID
        {
            get { return productIDField; }
            set { productIDField = value; }
        }
        public string Remark
        {
            get { return remarkField; }
            set { remarkField = value; }
        }
        public string Telephone
        {
            get { return telephoneField; }
            set { telephoneField = value; }
        }
        public string TrueName
        {
            get { return trueNameField; }
            set { trueNameField = value; }
        }
        public string UserName
        {
            get { return userNameField; }
            set { userNameField = value; }
        }
		#endregion Model

	}
}
