/*
 * Keeps one member group: eleven private fields with read/write properties and a constructor that
 * sets all of them. MinScore and MaxScore are independent Int32s; nothing here checks that
 * MinScore is at most MaxScore, or matches any score against them. IsDefault, IsShowPrice and
 * IsSpecial are Int32 flags rather than bool, so any integer can be stored. Discount is an Int32
 * too, so a fractional discount cannot be expressed.
 */
using System;

namespace BrineRio.Entity
{	
	/// <summary>
	/// 会员用户组
	/// </summary>
    [Serializable()] 
    public class UserGroup
	{
	    #region 相关字段
        private Int32 discountField;
        private string icoField;
        private Int32 iDField;
        /// <summary>
        /// Nothing here keeps this flag set on only one group; that rule, if wanted, is up to
        /// whatever stores groups.
        /// </summary>
        private Int32 isDefaultField;
        private Int32 isShowPriceField;
        private Int32 isSpecialField;
        private Int32 levelField;
        /// <summary>
        /// Stored independently of minScoreField; a group built with MaxScore below MinScore is
        /// accepted as is.
        /// </summary>
        private Int32 maxScoreField;
        private Int32 minScoreField;
        private string nameField;
        private string srcField;
	    #endregion

        #region 构造函数

	    /// <summary>
	    /// Leaves the strings null and every Int32 0.
	    /// </summary>
	    public UserGroup()
	    {}
	    
	    /// <summary>
	    /// Parameters follow the alphabetical field order, so maxScore comes before minScore;
	    /// passing (100, 500) meaning min then max stores MaxScore 100 and MinScore 500.
	    /// </summary>
	    public UserGroup(Int32 discount, string ico, Int32 iD, Int32 isDefault, Int32 isShowPrice, Int32 isSpecial, Int32 level, Int32 maxScore, Int32 minScore, string name, string src)
        {
            this.discountField = discount;
            this.icoField = ico;
            this.iDField = iD;
            this.isDefaultField = isDefault;
            this.isShowPriceField = isShowPrice;
            this.isSpecialField = isSpecial;
            this.levelField = level;
            this.maxScoreField = maxScore;
            this.minScoreField = minScore;
            this.nameField = name;
            this.srcField = src;
        }
        #endregion

        #region 相关属性
        /// <summary>
        /// 用户组折扣
        /// </summary>
        public Int32 Discount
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
        /// 用户组图标
        /// </summary>
        public string Ico
        {
            get
            {
                return this.icoField;
            }
            set
            {
                this.icoField = value;
            }
        }
        /// <summary>
        /// 用户组
        /// </summary>
        public Int32 ID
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
        /// <summary>
        /// 是否默认组
        /// </summary>
        public Int32 IsDefault
        {
            get
            {
                return this.isDefaultField;
            }
            set
            {
                this.isDefaultField = value;
            }
        }
        public Int32 IsShowPrice
        {
            get
            {
                return this.isShowPriceField;
            }
            set
            {
                this.isShowPriceField = value;
            }
        }
        public Int32 IsSpecial
        {
            get
            {
                return this.isSpecialField;
            }
            set
            {
                this.isSpecialField = value;
            }
        }
        /// <summary>
        /// Plain Int32; the class does not relate it to MinScore or MaxScore.
        /// </summary>
        public Int32 Level
        {
            get
            {
                return this.levelField;
            }
            set
            {
                this.levelField = value;
            }
        }
        public Int32 MaxScore
        {
            get
            {
                return this.maxScoreField;
            }
            set
            {
                this.maxScoreField = value;
            }
        }
        public Int32 MinScore
        {
            get
            {
                return this.minScoreField;
            }
            set
            {
                this.minScoreField = value;
            }
        }
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        public string Src
        {
            get
            {
                return this.srcField;
            }
            set
            {
                this.srcField = value;
            }
        }
	    #endregion
	}
}
