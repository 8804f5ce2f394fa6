using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// User数据实体类
	/// </summary>
    [Serializable()]
    public class User
	{
		#region Model
		/// <summary>
		/// There is no parameterised constructor. new User() leaves every string null, every number
		/// 0, and LoginDate and RegDate at DateTime.MinValue.
		/// </summary>
		private string _address;
		private string _answer;
		private int _areaid;
		/// <summary>
		/// Held as a string, not a DateTime, so no date format is enforced.
		/// </summary>
		private string _birthday;
		private string _commenduser;
		private int _credit;
		private string _email;
		private decimal _frozendeposit;
		private int _frozenscore;
		private int _groupid;
		private int _id;
		private string _identitycard;
        /// <summary>
        /// 0 未锁定 ；1 已锁定
        /// </summary>
		private int _islock;
		private DateTime _logindate;
		private string _loginip;
		private int _logintimes;
		private string _name;
		private string _password;
		private string _phone;
		/// <summary>
		/// Stored as Int32, so a code with a leading zero cannot round-trip: parsing "010010" gives
		/// 10010. UserAddress keeps its post code as a string.
		/// </summary>
		private int _postcode;
		private string _qq;
		private string _question;
		private DateTime _regdate;
        /// <summary>
        /// 用户积分 
        /// </summary>
		private int _score;
		/// <summary>
		/// Score, ScoreUsed and FrozenScore are separate counters. No member derives one from
		/// another; each is set on its own.
		/// </summary>
		private int _scoreused;
        /// <summary>
        /// 性别(0表示女，1表示男，3表示保密)
        /// </summary>
		private int _sex;
		private string _telephone;
		private string _truename;
		#endregion Model

        /// <summary>
        /// 用户
        /// </summary>
        public User()
		{}
	
		/// <summary>
		/// 联系人地址
		/// </summary>
		public string Address
		{
			set{ _address=value;}
			get{return _address;}
		}
		/// <summary>
		/// 提示问题的答案
		/// </summary>
		public string Answer
		{
			set{ _answer=value;}
			get{return _answer;}
		}
		/// <summary>
		/// 省份ID
		/// </summary>
		public int AreaID
		{
			set{ _areaid=value;}
			get{return _areaid;}
		}
		/// <summary>
		/// 联系人出生日期
		/// </summary>
		public string BirthDay
		{
			set{ _birthday=value;}
			get{return _birthday;}
		}
		/// <summary>
		/// 推荐人用户名
		/// </summary>
		public string CommendUser
		{
			set{ _commenduser=value;}
			get{return _commenduser;}
		}
		/// <summary>
		/// 用户的信用
		/// </summary>
		public int Credit
		{
			set{ _credit=value;}
			get{return _credit;}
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
		/// 冻结金额
		/// </summary>
		public decimal FrozenDeposit
		{
			set{ _frozendeposit=value;}
			get{return _frozendeposit;}
		}
		/// <summary>
		/// 冻结积分
		/// </summary>
		public int FrozenScore
		{
			set{ _frozenscore=value;}
			get{return _frozenscore;}
		}
		/// <summary>
		/// 所属用户组
		/// </summary>
		public int GroupID
		{
			set{ _groupid=value;}
			get{return _groupid;}
		}
		/// <summary>
		/// 会员编号
		/// </summary>
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 联系人身份证
		/// </summary>
		public string IdentityCard
		{
			set{ _identitycard=value;}
			get{return _identitycard;}
		}
		/// <summary>
		/// 0 未锁定 ；1 已锁定
		/// </summary>
		public int IsLock
		{
			set{ _islock=value;}
			get{return _islock;}
		}
		/// <summary>
		/// 登录时间
		/// </summary>
		public DateTime LoginDate
		{
			set{ _logindate=value;}
			get{return _logindate;}
		}
		/// <summary>
		/// 登录IP
		/// </summary>
		public string LoginIP
		{
			set{ _loginip=value;}
			get{return _loginip;}
		}
		/// <summary>
		/// 登录次数
		/// </summary>
		public int LoginTimes
		{
			set{ _logintimes=value;}
			get{return _logintimes;}
		}
		/// <summary>
		/// 会员用户名
		/// </summary>
		public string Name
		{
			set{ _name=value;}
			get{return _name;}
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
		/// 联系人手机
		/// </summary>
		public string Phone
		{
			set{ _phone=value;}
			get{return _phone;}
		}
		/// <summary>
		/// 联系人邮编
		/// </summary>
		public int PostCode
		{
			set{ _postcode=value;}
			get{return _postcode;}
		}
		/// <summary>
		/// 联系人QQ
		/// </summary>
		public string QQ
		{
			set{ _qq=value;}
			get{return _qq;}
		}
		/// <summary>
		/// 提示问题
		/// </summary>
		public string Question
		{
			set{ _question=value;}
			get{return _question;}
		}
		/// <summary>
		/// 注册日期
		/// </summary>
		public DateTime RegDate
		{
			set{ _regdate=value;}
			get{return _regdate;}
		}
		/// <summary>
		/// 用户积分 
		/// </summary>
		public int Score
		{
			set{ _score=value;}
			get{return _score;}
		}
		/// <summary>
		/// 已使用的积分
		/// </summary>
		public int ScoreUsed
		{
			set{ _scoreused=value;}
			get{return _scoreused;}
		}
		/// <summary>
		/// 性别(0表示女，1表示男，3表示保密)
		/// </summary>
		public int Sex
		{
			set{ _sex=value;}
			get{return _sex;}
		}
		/// <summary>
		/// 联系人电话
		/// </summary>
		public string Telephone
		{
			set{ _telephone=value;}
			get{return _telephone;}
		}
		/// <summary>
		/// 真实姓名
		/// </summary>
		public string TrueName
		{
			set{ _truename=value;}
			get{return _truename;}
		}
	}
}
