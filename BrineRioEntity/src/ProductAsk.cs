/*
 * Carries one product question entry as a settable record: ids, a type string, a date, the user
 * name, content, IP text, a remark with its own date, and two integer flags. Every property reads
 * and writes its backing field directly, with no validation and no defaults beyond the language's.
 */
using System;
namespace BrineRio.Entity
{
	public class ProductAsk
	{
		/// <summary>
		/// Leaves every field at its language default: strings null, ints 0, and both Date and
		/// RemarkDate at DateTime.MinValue, so an unset date reads as that minimum value rather
		/// than failing.
		/// </summary>
		public ProductAsk(){}

		private int _ID;
        private string _Type;
        private int _ProductID;
        private DateTime _Date;
        private string _UserName;
        private string _Content;
        private string _IP;
        private string _Remark;
        private DateTime _RemarkDate;
        /// <summary>
        /// IsRemark and IsDel are ints, not bools; any int is accepted, so what each value means is
        /// decided by the code that reads them.
        /// </summary>
        private int _IsRemark;
        private int _IsDel;

        public int ID
		{
			get{ return _ID; }
			set{ _ID=value; }
		}

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public int ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }

        public DateTime Date
        {
            get { return _Date; }
            set { _Date = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        public string IP
        {
            get { return _IP; }
            set { _IP = value; }
        }

        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }

        public DateTime RemarkDate
        {
            get { return _RemarkDate; }
            set { _RemarkDate = value; }
        }

        public int IsRemark
        {
            get { return _IsRemark; }
            set { _IsRemark = value; }
        }

        public int IsDel
        {
            get { return _IsDel; }
            set { _IsDel = value; }
        }

    }
}
