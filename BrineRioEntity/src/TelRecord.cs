/*
 * Keeps one telephone record as a data object with ten private fields, each behind a read/write
 * property, and a constructor that sets all ten. ListenUser, TelUser and UserName are plain
 * user-name strings that the class stores without checking. The date is non-nullable, so a record
 * whose date was never set reads DateTime.MinValue.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// TelRecord数据实体类
	/// </summary>
    [Serializable()]
    public class TelRecord
	{
		#region Model
		private string _content;
		private DateTime _date;
		/// <summary>
		/// Int32 processing status; the class attaches no meaning to particular values.
		/// </summary>
		private int _dealstatus;
		private int _id;
		private string _listenuser;
		private string _remark;
		private string _telephone;
		private string _telTitle;
		private string _teluser;
		private string _username;
		#endregion Model

        /// <summary>
        /// 电话记录
        /// </summary>
        public TelRecord()
		{}
		#region Model
		/// <summary>
		/// Seven of the ten parameters are strings, so their positions must follow the declared
		/// order exactly; a swap compiles and stores a value under the wrong property.
		/// </summary>
		public TelRecord(string content,System.DateTime date,int dealStatus,int iD,string listenUser,string remark,string telephone,string telTitle,string telUser,string userName)
		{
			this._content = content;
			this._date = date;
			this._dealstatus = dealStatus;
			this._id = iD;
			this._listenuser = listenUser;
			this._remark = remark;
			this._telephone = telephone;
			this._telTitle = telTitle;
			this._teluser = telUser;
			this._username = userName;
		}

		/// <summary>
		/// 内容
		/// </summary>
		public string Content
		{
			set{ _content=value;}
			get{return _content;}
		}
		/// <summary>
		/// 时间
		/// </summary>
		public DateTime Date
		{
			set{ _date=value;}
			get{return _date;}
		}
		/// <summary>
		/// 处理状态
		/// </summary>
		public int DealStatus
		{
			set{ _dealstatus=value;}
			get{return _dealstatus;}
		}
		/// <summary>
		/// 电话记录
		/// </summary>
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 监听人
		/// </summary>
		public string ListenUser
		{
			set{ _listenuser=value;}
			get{return _listenuser;}
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		/// <summary>
		/// 电话号码
		/// </summary>
		public string Telephone
		{
			set{ _telephone=value;}
			get{return _telephone;}
		}
		/// <summary>
		/// 电话标题
		/// </summary>
		public string TelTitle
		{
			set{ _telTitle=value;}
			get{return _telTitle;}
		}
		/// <summary>
		/// 处理人
		/// </summary>
		public string TelUser
		{
			set{ _teluser=value;}
			get{return _teluser;}
		}
		/// <summary>
		/// 被监听人
		/// </summary>
		public string UserName
		{
			set{ _username=value;}
			get{return _username;}
		}
		#endregion Model

	}
}
