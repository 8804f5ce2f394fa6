/*
 * Keeps one snatch-sale log entry: eight private fields with read/write properties and a
 * constructor that sets all of them, with no Clone. Price is a double, while Snatch keeps its
 * prices as decimal, so comparing a logged Price with a Snatch price needs an explicit conversion.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	///SnatchLog数据实体类
	/// </summary>
    [Serializable()]
    public class SnatchLog
	{
		#region Model
		private int _count;
		private DateTime _date;
		private string _email;
		private int _id;
		/// <summary>
		/// A double, unlike the decimal prices in Snatch; converting a decimal to double can change
		/// its trailing digits, for example amounts like 0.1 have no exact double form.
		/// </summary>
		private double _price;
		private int _score;
		private int _snatchid;
		private string _username;
		#endregion Model

        /// <summary>
        /// 抢购日志
        /// </summary>
        public SnatchLog()
		{}
		#region Model
		/// <summary>
		/// Each argument maps one to one onto the field of the same position in declaration order.
		/// </summary>
		public SnatchLog(int count,System.DateTime date,string email,int id,double price,int score,int snatchID,string userName)
		{
			this._count = count;
			this._date = date;
			this._email = email;
			this._id = id;
			this._price = price;
			this._score = score;
			this._snatchid = snatchID;
			this._username = userName;
		}

		/// <summary>
		/// 抢购数量
		/// </summary>
		public int Count
		{
			set{ _count=value;}
			get{return _count;}
		}
		/// <summary>
		///抢购时间
		/// </summary>
		public DateTime Date
		{
			set{ _date=value;}
			get{return _date;}
		}
		/// <summary>
		/// 邮箱
		/// </summary>
		public string Email
		{
			set{ _email=value;}
			get{return _email;}
		}
		/// <summary>
		/// 抢购日志
		/// </summary>
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 出价
		/// </summary>
		public double Price
		{
			set{ _price=value;}
			get{return _price;}
		}
		/// <summary>
		/// 抢购积分
		/// </summary>
		public int Score
		{
			set{ _score=value;}
			get{return _score;}
		}
		/// <summary>
		/// 商品ID
		/// </summary>
		public int SnatchID
		{
			set{ _snatchid=value;}
			get{return _snatchid;}
		}
		/// <summary>
		/// 用户名称
		/// </summary>
		public string UserName
		{
			set{ _username=value;}
			get{return _username;}
		}
		#endregion Model

	}
}
