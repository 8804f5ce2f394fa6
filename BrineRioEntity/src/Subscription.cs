/*
 * Keeps one mail subscription record: six private fields with read/write properties and a
 * constructor that sets all of them. SubscriptionCategoryID is a plain integer; nothing here
 * checks it against any SubscriptionCategory.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// Subscription数据实体类
	/// </summary>
    [Serializable()]
    public class Subscription
	{
		#region Model
		/// <summary>
		/// Nullable, so a subscription may carry no date; the parameterless constructor leaves it
		/// null.
		/// </summary>
		private Nullable<DateTime> _date;
		private string _email;
		private int _id;
		/// <summary>
		/// Int32 status with no meaning assigned to its values in this class.
		/// </summary>
		private int _status;
		private int _subscriptioncategoryid;
		private string _username;
		#endregion Model

        /// <summary>
        /// 订阅列表
        /// </summary>
        public Subscription()
		{}
		#region Model
		public Subscription(System.Nullable<System.DateTime> date,string email,int id,int status,int subscriptionCategoryID,string userName)
		{
			this._date = date;
			this._email = email;
			this._id = id;
			this._status = status;
			this._subscriptioncategoryid = subscriptionCategoryID;
			this._username = userName;
		}

		/// <summary>
		/// 订阅日期
		/// </summary>
		public Nullable<DateTime> Date
		{
			set{ _date=value;}
			get{return _date;}
		}
		/// <summary>
		/// 订阅电邮
		/// </summary>
		public string Email
		{
			set{ _email=value;}
			get{return _email;}
		}
		/// <summary>
		/// 订阅
		/// </summary>
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 订阅状态
		/// </summary>
		public int Status
		{
			set{ _status=value;}
			get{return _status;}
		}
		/// <summary>
		/// 类型ID
		/// </summary>
		public int SubscriptionCategoryID
		{
			set{ _subscriptioncategoryid=value;}
			get{return _subscriptioncategoryid;}
		}
		/// <summary>
		/// 订阅用户名
		/// </summary>
		public string UserName
		{
			set{ _username=value;}
			get{return _username;}
		}
		#endregion Model

	}
}
