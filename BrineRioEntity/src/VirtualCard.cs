/*
 * Keeps one virtual card record: ten private fields behind read/write properties and a constructor
 * that sets all ten. The creation Date is non-nullable while SoldDate is nullable, so an unsold
 * card can have no sale date. Nothing here keeps SoldDate and IsSold consistent with each other,
 * or ties OrderNumber to either.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	///VirtualCard数据实体类
	/// </summary>
    [Serializable()]
    public class VirtualCard
	{
		#region Model
		private DateTime _date;
		private string _extend;
		private int _id;
		/// <summary>
		/// Int32 sale status; the class gives no meaning to particular values.
		/// </summary>
		private int _issold;
		private string _number;
		private string _ordernumber;
		private string _password;
		private string _privatekey;
		private int _productid;
		/// <summary>
		/// Null until set; the parameterless constructor leaves it null, unlike Date, which reads
		/// DateTime.MinValue.
		/// </summary>
		private Nullable<DateTime> _solddate;
		#endregion Model

        /// <summary>
        /// 信息卡
        /// </summary>
        public VirtualCard()
		{}
		#region Model
		/// <summary>
		/// number, orderNumber, password and privateKey are consecutive strings, so a positional
		/// slip among them compiles and stores a value under the wrong property.
		/// </summary>
		public VirtualCard(System.DateTime date,string extend,int iD,int isSold,string number,string orderNumber,string password,string privateKey,int productID,System.Nullable<System.DateTime> soldDate)
		{
			this._date = date;
			this._extend = extend;
			this._id = iD;
			this._issold = isSold;
			this._number = number;
			this._ordernumber = orderNumber;
			this._password = password;
			this._privatekey = privateKey;
			this._productid = productID;
			this._solddate = soldDate;
		}

		/// <summary>
		/// 信息卡生成日期
		/// </summary>
		public DateTime Date
		{
			set{ _date=value;}
			get{return _date;}
		}
		/// <summary>
		/// 附加文本
		/// </summary>
		public string Extend
		{
			set{ _extend=value;}
			get{return _extend;}
		}
		/// <summary>
		/// 信息卡ID
		/// </summary>
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 出售状态
		/// </summary>
		public int IsSold
		{
			set{ _issold=value;}
			get{return _issold;}
		}
		/// <summary>
		/// 卡号
		/// </summary>
		public string Number
		{
			set{ _number=value;}
			get{return _number;}
		}
		/// <summary>
		/// 订单号
		/// </summary>
		public string OrderNumber
		{
			set{ _ordernumber=value;}
			get{return _ordernumber;}
		}
		/// <summary>
		/// 密码
		/// </summary>
		public string Password
		{
			set{ _password=value;}
			get{return _password;}
		}
		/// <summary>
		/// 信息卡私钥
		/// </summary>
		public string PrivateKey
		{
			set{ _privatekey=value;}
			get{return _privatekey;}
		}
		/// <summary>
		/// 绑定商品ID
		/// </summary>
		public int ProductID
		{
			set{ _productid=value;}
			get{return _productid;}
		}
		/// <summary>
		/// 售出日期
		/// </summary>
		public Nullable<DateTime> SoldDate
		{
			set{ _solddate=value;}
			get{return _solddate;}
		}
		#endregion Model

	}
}
