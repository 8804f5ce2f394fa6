using System;

namespace BrineRio.Entity
{
	/// <summary>
	///UserAddress数据实体类
	/// </summary>
    [Serializable()]
    public class UserAddress
	{
		#region Model
		/// <summary>
		/// There is no parameterised constructor. Every property is set one at a time and stays
		/// null, or 0 for Id, until then.
		/// </summary>
		private string _address;
		private string _email;
		private int _id;
		private string _moblie;
		private string _name;
		private string _nickname;
		/// <summary>
		/// A string here but an Int32 on User. Copying from here into User.PostCode needs a parse
		/// that drops leading zeros.
		/// </summary>
		private string _postcode;
		private string _tel;
		private string _username;
        private string _areaName;
		#endregion Model
        /// <summary>
        /// 用户发货地址
        /// </summary>
        public UserAddress()
		{}
		
		/// <summary>
		/// 地址
		/// </summary>
		public string Address
		{
			set{ _address=value;}
			get{return _address;}
		}
		/// <summary>
		/// 电邮地址
		/// </summary>
		public string Email
		{
			set{ _email=value;}
			get{return _email;}
		}
		/// <summary>
		/// ID
		/// </summary>
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 手机
		/// </summary>
		public string Moblie
		{
			set{ _moblie=value;}
			get{return _moblie;}
		}
		/// <summary>
		/// 姓名
		/// </summary>
		public string Name
		{
			set{ _name=value;}
			get{return _name;}
		}
		/// <summary>
		/// 别名
		/// </summary>
		public string NickName
		{
			set{ _nickname=value;}
			get{return _nickname;}
		}
		/// <summary>
		/// 邮政编码
		/// </summary>
		public string PostCode
		{
			set{ _postcode=value;}
			get{return _postcode;}
		}
		/// <summary>
		/// 地址电话
		/// </summary>
		public string Tel
		{
			set{ _tel=value;}
			get{return _tel;}
		}
		/// <summary>
		/// 用户名称
		/// </summary>
		public string UserName
		{
			set{ _username=value;}
			get{return _username;}
		}
        /// <summary>
        /// 地区
        /// </summary>
		public string AreaName
		{
            set { _areaName = value; }
            get { return _areaName; }
		}
		/// <summary>
		/// 地址标志
		/// </summary>
		public string Flag { get; set; }
		/// <summary>
		/// 最佳送货时间
		/// </summary>
		public string BestTime { get; set; }
		/// <summary>
		/// 是否默认地址（1 为默认）
		/// </summary>
		public int IsDefault { get; set; }
	}
}
