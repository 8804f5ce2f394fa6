/*
 * Keeps one site message: seven private fields behind read/write properties and a constructor that
 * sets all seven. MsgTo and SendName are plain strings, so nothing here checks that they name
 * existing users, and IsRead is an Int32 flag, not a bool.
 */
using System;

namespace BrineRio.Entity
{	
	/// <summary>
	///UserMsg数据实体类
	/// </summary>
    [Serializable()] 
    public class UserMsg
	{
		#region Model
		private string _content;
		/// <summary>
		/// Non-nullable; reads DateTime.MinValue if never set.
		/// </summary>
		private DateTime _date;
		private int _id;
		private int _isread;
		private string _msgto;
		private string _sendname;
		private string _title;
		#endregion Model

        #region 相关构造函数
        /// <summary>
        /// 站内信息
        /// </summary>
        public UserMsg()
        {}

        /// <summary>
        /// content, msgTo, sendName and title are all strings, so their positions must match
        /// exactly; swapping msgTo and sendName compiles and reverses who the message is from and
        /// to.
        /// </summary>
        public UserMsg(string content, System.DateTime date, Int32 iD, Int32 isRead, string msgTo, string sendName, string title)
        {
            this._content = content;
            this._date = date;
            this._id = iD;
            this._isread = isRead;
            this._msgto = msgTo;
            this._sendname = sendName;
            this._title = title;
        }
        #endregion


        #region 相关属性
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
		/// 站内信息
		/// </summary>
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 是否已读
		/// </summary>
		public int IsRead
		{
			set{ _isread=value;}
			get{return _isread;}
		}
		/// <summary>
		/// 消息接收人
		/// </summary>
		public string MsgTo
		{
			set{ _msgto=value;}
			get{return _msgto;}
		}
		/// <summary>
		/// 消息发送人
		/// </summary>
		public string SendName
		{
			set{ _sendname=value;}
			get{return _sendname;}
		}
		/// <summary>
		/// 标题
		/// </summary>
		public string Title
		{
			set{ _title=value;}
			get{return _title;}
		}
		#endregion Model
	}
}
