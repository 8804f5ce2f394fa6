/*
 * Holds one administrator log entry: the AdminID, time, client IP, record text and type, stored as
 * given through get/set properties. The file has no using directive, so DateTime is written out as
 * System.DateTime.
 */
namespace BrineRio.Entity
{
	/// <summary>
	/// 管理员操作日志
	/// </summary>
	public class AdminLog
	{
		public AdminLog()
		{
		}
		/// <summary>
		/// Assigns the six arguments straight to fields. AdminID is only an int here, and no link
		/// to an Admin object is checked.
		/// </summary>
		public AdminLog(int adminID, System.DateTime date, int iD, string iP, string record, string type)
		{
			this.adminIDField = adminID;
			this.dateField = date;
			this.iDField = iD;
			this.iPField = iP;
			this.recordField = record;
			this.typeField = type;
		}

		private int adminIDField;

		private System.DateTime dateField;

		private int iDField;

		private string iPField;

		private string recordField;

		private string typeField;

		public int AdminID
		{
			get
			{
				return this.adminIDField;
			}
			set
			{
				this.adminIDField = value;
			}
		}

		public System.DateTime Date
		{
			get
			{
				return this.dateField;
			}
			set
			{
				this.dateField = value;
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

		public string IP
		{
			get
			{
				return this.iPField;
			}
			set
			{
				this.iPField = value;
			}
		}

		public string Record
		{
			get
			{
				return this.recordField;
			}
			set
			{
				this.recordField = value;
			}
		}

		public string Type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}
	}
}
