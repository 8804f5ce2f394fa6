/*
 * Holds one article comment: the ArticleID it belongs to, the author's name and IP, a title,
 * content, a star value, a pass flag, and a remark with its own date. ReviewTo is an int stored
 * alongside these. All values go through unchecked get/set properties and are filled either after
 * the empty constructor or by the thirteen-argument one.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// 文档评论表
	/// </summary>
	public class ArticleReview
	{
		/// <summary>
		/// Date and RemarkDate start at DateTime.MinValue, ints at 0 and strings at null.
		/// </summary>
		public ArticleReview()
		{
		}
		/// <summary>
		/// Takes thirteen positional arguments in alphabetical order. date and remarkDate are both
		/// DateTime, and the ints articleID, iD, isPass, isRemark, reviewTo and star can be swapped
		/// without a compile error.
		/// </summary>
		public ArticleReview(int articleID, string content, System.DateTime date, int iD, string iP, int isPass, int isRemark, string remark, System.DateTime remarkDate, int reviewTo, int star, string title, string userName)
		{
			this.articleIDField = articleID;
			this.contentField = content;
			this.dateField = date;
			this.iDField = iD;
			this.iPField = iP;
			this.isPassField = isPass;
			this.isRemarkField = isRemark;
			this.remarkField = remark;
			this.remarkDateField = remarkDate;
			this.reviewToField = reviewTo;
			this.starField = star;
			this.titleField = title;
			this.userNameField = userName;
		}

		private int articleIDField;

		private string contentField;

		private System.DateTime dateField;

		private int iDField;

		private string iPField;

		private int isPassField;

		private int isRemarkField;

		private string remarkField;

		/// <summary>
		/// Separate from Date; setting Remark does not update it.
		/// </summary>
		private System.DateTime remarkDateField;

		private int reviewToField;

		/// <summary>
		/// Any int is accepted; no range is enforced for Star here.
		/// </summary>
		private int starField;

		private string titleField;

		private string userNameField;

		public int ArticleID
		{
			get
			{
				return this.articleIDField;
			}
			set
			{
				this.articleIDField = value;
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

		public string IP
		{
			get
			{
				return this.iPField;
			}
			set
			{
				this.iPField = value;
			}
		}

		public int IsPass
		{
			get
			{
				return this.isPassField;
			}
			set
			{
				this.isPassField = value;
			}
		}

		public int IsRemark
		{
			get
			{
				return this.isRemarkField;
			}
			set
			{
				this.isRemarkField = value;
			}
		}

		public string Remark
		{
			get
			{
				return this.remarkField;
			}
			set
			{
				this.remarkField = value;
			}
		}

		public System.DateTime RemarkDate
		{
			get
			{
				return this.remarkDateField;
			}
			set
			{
				this.remarkDateField = value;
			}
		}

		public int ReviewTo
		{
			get
			{
				return this.reviewToField;
			}
			set
			{
				this.reviewToField = value;
			}
		}

		public int Star
		{
			get
			{
				return this.starField;
			}
			set
			{
				this.starField = value;
			}
		}

		public string Title
		{
			get
			{
				return this.titleField;
			}
			set
			{
				this.titleField = value;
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
