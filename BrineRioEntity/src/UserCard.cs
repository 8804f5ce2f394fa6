/*
 * Keeps one member card record: sixteen private fields with read/write properties and a
 * constructor that sets all sixteen in field order. The card carries two decimal amounts,
 * CardPrise and Price, stored independently; nothing here derives one from the other or from
 * Discount. DistributeStatus, IsDel and IsLock are plain Int32s with no meaning fixed in this
 * class. Date and EndDate are non-nullable, so values never assigned read DateTime.MinValue.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	///UserCard数据实体类
	/// </summary>
    [Serializable()]
    public class UserCard
	{

	    #region 相关字段
	    private string adminNameField;
	    private decimal cardPriseField;
	    private System.DateTime dateField;
	    /// <summary>
	    /// Int32, so a discount can only be a whole number; the scale it is measured on is not
	    /// fixed here.
	    /// </summary>
	    private Int32 discountField;
	    private Int32 dispenseCountField;
	    private Int32 dispenseOrderField;
	    private string distributeNameField;
	    private Int32 distributeStatusField;
	    /// <summary>
	    /// Nothing here compares this date with the current time; any expiry check is made by the
	    /// caller.
	    /// </summary>
	    private System.DateTime endDateField;
	    private Int32 iDField;
	    private Int32 isDelField;
	    private Int32 isLockField;
	    private string numberField;
	    private string passwordField;
	    private decimal priceField;
	    private string userNameField;
	    #endregion

        #region 构造函数

        /// <summary>
        /// 会员卡类别
        /// </summary>
        public UserCard()
        { }

	    /// <summary>
	    /// Takes sixteen positional arguments of mixed types, two of them decimals; passing
	    /// cardPrise and price in each other's places compiles and swaps the two amounts.
	    /// </summary>
	    public UserCard(string adminName, decimal cardPrise, System.DateTime date, Int32 discount, Int32 dispenseCount, Int32 dispenseOrder, string distributeName, Int32 distributeStatus, System.DateTime endDate, Int32 iD, Int32 isDel, Int32 isLock, string number, string password, decimal price, string userName)
	    {
	        this.adminNameField = adminName;
	        this.cardPriseField = cardPrise;
	        this.dateField = date;
	        this.discountField = discount;
	        this.dispenseCountField = dispenseCount;
	        this.dispenseOrderField = dispenseOrder;
	        this.distributeNameField = distributeName;
	        this.distributeStatusField = distributeStatus;
	        this.endDateField = endDate;
	        this.iDField = iD;
	        this.isDelField = isDel;
	        this.isLockField = isLock;
	        this.numberField = number;
	        this.passwordField = password;
	        this.priceField = price;
	        this.userNameField = userName;
	    }
        #endregion

        #region 相关属性
        /// <summary>
        /// 经办人
        /// </summary>
        public string AdminName
        {
            get
            {
                return this.adminNameField;
            }
            set
            {
                this.adminNameField = value;
            }
        }
		/// <summary>
		/// 会员价
		/// </summary>
		public decimal CardPrise
		{
			set{ cardPriseField=value;}
			get{return cardPriseField;}
		}
		/// <summary>
		/// 经办日期
		/// </summary>
		public System.DateTime Date
		{
			set{ dateField=value;}
			get{return dateField;}
		}
		/// <summary>
		/// 折扣
		/// </summary>
		public Int32 Discount
		{
			set{ discountField=value;}
			get{return discountField;}
		}
		/// <summary>
		/// 充值次数
		/// </summary>
		public Int32 DispenseCount
		{
			// Plain counter; nothing here increments it, so callers must set the new total
			// themselves.
			set{ dispenseCountField=value;}
			get{return dispenseCountField;}
		}
		/// <summary>
		/// 序数
		/// </summary>
		public Int32 DispenseOrder
		{
			set{ dispenseOrderField=value;}
			get{return dispenseOrderField;}
		}
		/// <summary>
		/// 分配人
		/// </summary>
		public string DistributeName
		{
			set{ distributeNameField=value;}
			get{return distributeNameField;}
		}
		/// <summary>
		/// 充值及消费状态
		/// </summary>
		public Int32 DistributeStatus
		{
			set{ distributeStatusField=value;}
			get{return distributeStatusField;}
		}
		/// <summary>
		/// 失效时间
		/// </summary>
		public System.DateTime EndDate
		{
			set{ endDateField=value;}
			get{return endDateField;}
		}
		/// <summary>
		/// Int32 key with no validation; a new object reads 0 until it is set.
		/// </summary>
		public Int32 ID
		{
			set{ iDField=value;}
			get{return iDField;}
		}
		/// <summary>
		/// 删除状态
		/// </summary>
		public Int32 IsDel
		{
			set{ isDelField=value;}
			get{return isDelField;}
		}
		/// <summary>
		/// 锁定状态
		/// </summary>
		public Int32 IsLock
		{
			set{ isLockField=value;}
			get{return isLockField;}
		}
		/// <summary>
		/// 会员卡号
		/// </summary>
		public string Number
		{
			set{ numberField=value;}
			get{return numberField;}
		}
		/// <summary>
		/// 密码
		/// </summary>
		public string Password
		{
			set{ passwordField=value;}
			get{return passwordField;}
		}
		/// <summary>
		/// 卡面值
		/// </summary>
		public decimal Price
		{
			set{ priceField=value;}
			get{return priceField;}
		}
		/// <summary>
		/// 服务端用户
		/// </summary>
		public string UserName
		{
			set{ userNameField=value;}
			get{return userNameField;}
		}
		#endregion
	}
}
