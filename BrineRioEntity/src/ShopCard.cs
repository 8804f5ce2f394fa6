/*
 * Holds one card record: Number and Password strings, decimal Price and CardPrise, an int
 * Discount, and two nullable dates, Date and EndDate. It also holds DispenseCount, DispenseOrder
 * and DistributeStatus ints, UserName and AdminName strings, and IsDel and IsLock flags. Unlike
 * most classes here it has only a parameterless constructor, so every value is set through
 * properties. Nothing is validated or derived; for example, setting EndDate to a past date does
 * not change IsLock or IsDel.
 */
using System;

namespace BrineRio.Entity
{
    /// <summary>
    /// 优惠卡
    /// </summary>
    public class ShopCard
    {

        private string adminNameField;

        /// <summary>
        /// Spelled Prise, and kept separate from priceField. Neither decimal is computed from the
        /// other or from Discount.
        /// </summary>
        private decimal cardPriseField;

        private Nullable<System.DateTime> dateField;

        /// <summary>
        /// An int with no range check. The class never applies it to Price or CardPrise; that is
        /// left to callers.
        /// </summary>
        private int discountField;

        private int dispenseCountField;

        private int dispenseOrderField;

        /// <summary>
        /// A plain int. The setter accepts any value, not only the ones listed on the
        /// DistributeStatus property.
        /// </summary>
        private int distributeStatusField;

        /// <summary>
        /// Nullable, so a card may carry no end date. Nothing here compares it with the current
        /// time or with Date.
        /// </summary>
        private Nullable<System.DateTime> endDateField;

        private int idField;

        private int isDelField;

        private int isLockField;

        private string numberField;

        private string passwordField;

        private decimal priceField;

        private string userNameField;

        /// <summary>
        /// The only constructor. All ints and decimals start at 0, and the strings and both
        /// nullable dates start at null.
        /// </summary>
        public ShopCard()
        {
        }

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
        /// 购买抵扣总额
        /// </summary>
        public decimal CardPrise
        {
            get
            {
                return this.cardPriseField;
            }
            set
            {
                this.cardPriseField = value;
            }
        }

        public Nullable<System.DateTime> Date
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

        /// <summary>
        /// 优惠卡折扣
        /// </summary>
        public int Discount
        {
            get
            {
                return this.discountField;
            }
            set
            {
                this.discountField = value;
            }
        }

        /// <summary>
        /// 优惠卡发放次数，在哪个订单里可以用
        /// </summary>
        public int DispenseCount
        {
            get
            {
                return this.dispenseCountField;
            }
            set
            {
                this.dispenseCountField = value;
            }
        }

        /// <summary>
        /// 订单可发放优惠卡个数，在哪个订单里可以送优惠卡
        /// </summary>
        public int DispenseOrder
        {
            get
            {
                return this.dispenseOrderField;
            }
            set
            {
                this.dispenseOrderField = value;
            }
        }

        /// <summary>
        /// 发放状态：0未发放,1已发放,2申请发放
        /// </summary>
        public int DistributeStatus
        {
            get
            {
                return this.distributeStatusField;
            }
            set
            {
                this.distributeStatusField = value;
            }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public Nullable<System.DateTime> EndDate
        {
            get
            {
                return this.endDateField;
            }
            set
            {
                this.endDateField = value;
            }
        }

        /// <summary>
        /// Named Id rather than ID as in the other classes of this namespace. Code that looks
        /// members up by name must use this spelling.
        /// </summary>
        public int Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <summary>
        /// 是否已经删除
        /// </summary>
        public int IsDel
        {
            get
            {
                return this.isDelField;
            }
            set
            {
                this.isDelField = value;
            }
        }

        /// <summary>
        /// 是否已经合并到用户表
        /// </summary>
        public int IsLock
        {
            get
            {
                return this.isLockField;
            }
            set
            {
                this.isLockField = value;
            }
        }

        /// <summary>
        /// 优惠卡卡号
        /// </summary>
        public string Number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                this.numberField = value;
            }
        }

        /// <summary>
        /// 优惠卡密码
        /// </summary>
        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        /// <summary>
        /// 优惠卡这一行的价格
        /// </summary>
        public decimal Price
        {
            get
            {
                return this.priceField;
            }
            set
            {
                this.priceField = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }
    }
}
