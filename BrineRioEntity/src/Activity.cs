/*
 * Holds one promotion record as a plain bag of values: each private field sits behind a get/set
 * property with no checks, so any value, including null strings or out-of-range numbers, is stored
 * exactly as given. An instance is filled either property by property after the empty constructor
 * or all at once by the twenty-argument constructor. Clone gives a copy that can be edited without
 * touching the original's fields.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// 优惠活动管理类
	/// </summary>	
	public class Activity
	{
		/// <summary>
		/// Leaves every field at its type default: ints 0, NeedPrice 0m, strings null, and Date,
		/// StartDate and EndDate at DateTime.MinValue. Callers that set properties one by one must
		/// fill the dates themselves.
		/// </summary>
		public Activity()
		{
		}
		/// <summary>
		/// 对象克隆
		/// </summary>
		public Activity Clone()
		{
			// MemberwiseClone makes a shallow copy. Every field here is a value type or an
			// immutable string, so setting a property on the copy never changes the original, and
			// BeginAmount and EndAmount are copied too.
			return (Activity)this.MemberwiseClone();
		}

		/// <summary>
		/// Arguments are positional, with nine int and seven string parameters in alphabetical name
		/// order, so swapping two of the same type still compiles. BeginAmount and EndAmount are
		/// not among them and stay null after this constructor.
		/// </summary>
		public Activity(int bonusCard, int bonusGift, int bonusScore, string content, int count, System.DateTime date, System.DateTime endDate, int iD, int isAct, int isBindProduct, int isFinish, string name, decimal needPrice, int score, string specialDate, string srcDetail, string srcList, System.DateTime startDate, string type, string userGroupName)
		{
			this.bonusCardField = bonusCard;
			this.bonusGiftField = bonusGift;
			this.bonusScoreField = bonusScore;
			this.contentField = content;
			this.countField = count;
			this.dateField = date;
			this.endDateField = endDate;
			this.iDField = iD;
			this.isActField = isAct;
			this.isBindProductField = isBindProduct;
			this.isFinishField = isFinish;
			this.nameField = name;
			this.needPriceField = needPrice;
			this.scoreField = score;
			this.specialDateField = specialDate;
			this.srcDetailField = srcDetail;
			this.srcListField = srcList;
			this.startDateField = startDate;
			this.typeField = type;
			this.userGroupNameField = userGroupName;
		}

		private int bonusCardField;

		private int bonusGiftField;

		private int bonusScoreField;

		private string contentField;

		private int countField;

		private System.DateTime dateField;

		private System.DateTime endDateField;

		private int iDField;

		private int isActField;

		private int isBindProductField;

		private int isFinishField;

		private string nameField;

		private decimal needPriceField;

		private int scoreField;

		private string specialDateField;

		private string srcDetailField;

		private string srcListField;

		private System.DateTime startDateField;

		private string typeField;

		private string userGroupNameField;
        /// <summary>
        /// Set only through BeginAmount. It is held as a string, so this class does no numeric
        /// parsing and no check against endAmount.
        /// </summary>
        private string beginAmount;
        private string endAmount;

		public int BonusCard
		{
			get
			{
				return this.bonusCardField;
			}
			set
			{
				this.bonusCardField = value;
			}
		}

		public int BonusGift
		{
			get
			{
				return this.bonusGiftField;
			}
			set
			{
				this.bonusGiftField = value;
			}
		}

		public int BonusScore
		{
			get
			{
				return this.bonusScoreField;
			}
			set
			{
				this.bonusScoreField = value;
			}
		}

		public string Content
		{
			get
			{
				return this.contentField;
			}
			set
			{
				this.contentField = value;
			}
		}

		public int Count
		{
			get
			{
				return this.countField;
			}
			set
			{
				this.countField = value;
			}
		}

		public System.DateTime Date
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

		public System.DateTime EndDate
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

		public int ID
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
		/// IsAct, IsBindProduct and IsFinish are ints rather than bools, and any int value is
		/// accepted.
		/// </summary>
		public int IsAct
		{
			get
			{
				return this.isActField;
			}
			set
			{
				this.isActField = value;
			}
		}

		public int IsBindProduct
		{
			get
			{
				return this.isBindProductField;
			}
			set
			{
				this.isBindProductField = value;
			}
		}

		public int IsFinish
		{
			get
			{
				return this.isFinishField;
			}
			set
			{
				this.isFinishField = value;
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

		/// <summary>
		/// Decimal, unlike the string-typed BeginAmount and EndAmount, so arithmetic on it needs no
		/// parsing.
		/// </summary>
		public decimal NeedPrice
		{
			get
			{
				return this.needPriceField;
			}
			set
			{
				this.needPriceField = value;
			}
		}

		public int Score
		{
			get
			{
				return this.scoreField;
			}
			set
			{
				this.scoreField = value;
			}
		}

		/// <summary>
		/// A string, separate from the three DateTime fields; no format is enforced here.
		/// </summary>
		public string SpecialDate
		{
			get
			{
				return this.specialDateField;
			}
			set
			{
				this.specialDateField = value;
			}
		}

		public string SrcDetail
		{
			get
			{
				return this.srcDetailField;
			}
			set
			{
				this.srcDetailField = value;
			}
		}

		public string SrcList
		{
			get
			{
				return this.srcListField;
			}
			set
			{
				this.srcListField = value;
			}
		}

		public System.DateTime StartDate
		{
			get
			{
				return this.startDateField;
			}
			set
			{
				this.startDateField = value;
			}
		}

		public string Type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}

		public string UserGroupName
		{
			get
			{
				return this.userGroupNameField;
			}
			set
			{
				this.userGroupNameField = value;
			}
		}

        /// <summary>
        /// Passes straight through to beginAmount. Clone copies it, but the full constructor never
        /// sets it.
        /// </summary>
        public string BeginAmount
        {
            get { return beginAmount; }
            set { beginAmount = value; }
        }

        public string EndAmount
        {
            get { return endAmount; }
            set { endAmount = value; }
        }
    }
}
