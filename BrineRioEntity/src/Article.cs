/*
 * Holds one article record: text fields such as title, content, short content, keywords and
 * description, plus category data, counters and int flags, each exposed through an unchecked
 * get/set property. Unlike most entities here it has no all-fields constructor, so instances are
 * built empty and filled property by property. Clone produces a copy that callers can change
 * without affecting the original.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// 文档表
	/// </summary>
	public class Article
	{
		/// <summary>
		/// All 25 fields start at their defaults: strings null, ints 0 and Date at
		/// DateTime.MinValue.
		/// </summary>
		public Article()
		{
		}
		
		/// <summary>
		/// 对象克隆
		/// </summary>
		public Article Clone()
		{
			// Makes a shallow copy. Every field is a string, int or DateTime, so the copy's
			// properties can be reassigned freely without touching the source.
			return (Article)this.MemberwiseClone();
		}

		private string articlePropertyCodeField;

		/// <summary>
		/// A plain string field, not the ArticleReview class defined alongside; this class does no
		/// conversion between the two.
		/// </summary>
		private string articleReviewField;

		private string autherField;

		private string categoryFamilyField;

		private int categoryIDField;

		/// <summary>
		/// Backs the lowercase catename property. It is a separately stored value and is not
		/// derived from CategoryID.
		/// </summary>
		private string catenameField;

        private string contentField;

        private System.DateTime dateField;

        private string descriptionField;

        private int hitsField;

        private int iDField;

        /// <summary>
        /// IsComments, IsImageArticle, IsReply, IsShow and IsTop are int flags, and any int is
        /// accepted.
        /// </summary>
        private int isCommentsField;

        private int isImageArticleField;

        private int isReplyField;

        private int isShowField;

        private int isTopField;

        private string keywordsField;

        private int orderIDField;

        private string searchKeyField;

        /// <summary>
        /// Stored independently of Content; nothing here derives one from the other.
        /// </summary>
        private string shortContentField;

        private string sourceField;

        private string srcListField;

        private string titleField;

        /// <summary>
        /// An int here, whereas Activity.Type is a string.
        /// </summary>
        private int typeField;

        private string urlField;

		public string ArticlePropertyCode
		{
			get
			{
				return this.articlePropertyCodeField;
			}
			set
			{
				this.articlePropertyCodeField = value;
			}
		}

		public string ArticleReview
		{
			get
			{
				return this.articleReviewField;
			}
			set
			{
				this.articleReviewField = value;
			}
		}

		public string Auther
		{
			get
			{
				return this.autherField;
			}
			set
			{
				this.autherField = value;
			}
		}

		public string CategoryFamily
		{
			get
			{
				return this.categoryFamilyField;
			}
			set
			{
				this.categoryFamilyField = value;
			}
		}

		public int CategoryID
		{
			get
			{
				return this.categoryIDField;
			}
			set
			{
				this.categoryIDField = value;
			}
		}

        /// <summary>
        /// 栏目名称
        /// </summary>
		public string catename
		{
			get
			{
				return this.catenameField;
			}
			set
			{
				this.catenameField = value;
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

		public string Description
		{
			get
			{
				return this.descriptionField;
			}
			set
			{
				this.descriptionField = value;
			}
		}

		public int Hits
		{
			get
			{
				return this.hitsField;
			}
			set
			{
				this.hitsField = value;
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

		public int IsComments
		{
			get
			{
				return this.isCommentsField;
			}
			set
			{
				this.isCommentsField = value;
			}
		}

		public int IsImageArticle
		{
			get
			{
				return this.isImageArticleField;
			}
			set
			{
				this.isImageArticleField = value;
			}
		}

		public int IsReply
		{
			get
			{
				return this.isReplyField;
			}
			set
			{
				this.isReplyField = value;
			}
		}

		public int IsShow
		{
			get
			{
				return this.isShowField;
			}
			set
			{
				this.isShowField = value;
			}
		}

		public int IsTop
		{
			get
			{
				return this.isTopField;
			}
			set
			{
				this.isTopField = value;
			}
		}

		public string Keywords
		{
			get
			{
				return this.keywordsField;
			}
			set
			{
				this.keywordsField = value;
			}
		}

		public int OrderID
		{
			get
			{
				return this.orderIDField;
			}
			set
			{
				this.orderIDField = value;
			}
		}

		public string SearchKey
		{
			get
			{
				return this.searchKeyField;
			}
			set
			{
				this.searchKeyField = value;
			}
		}

		public string ShortContent
		{
			get
			{
				return this.shortContentField;
			}
			set
			{
				this.shortContentField = value;
			}
		}

		public string Source
		{
			get
			{
				return this.sourceField;
			}
			set
			{
				this.sourceField = value;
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

		public int Type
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

		public string Url
		{
			get
			{
				return this.urlField;
			}
			set
			{
				this.urlField = value;
			}
		}
	}
}
