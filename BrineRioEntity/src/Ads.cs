/*
 * Holds one advertisement record: its placement CategoryID, link, image size, schedule, display
 * order and int flags, all as plain fields behind unchecked get/set properties. It can be built
 * empty and filled by property, or filled in one call by the nineteen-argument constructor.
 * Nothing ties StartDate to EndDate or keeps Hits or the picture sizes non-negative.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// 广告管理
	/// </summary>
	public class Ads
	{
		/// <summary>
		/// Leaves StartDate and EndDate at DateTime.MinValue, all ints at 0 and strings at null
		/// until they are set.
		/// </summary>
		public Ads()
		{
		}

		/// <summary>
		/// Arguments follow alphabetical order, with QueryArray appended last. picHeight comes
		/// before picWidth, so a call written width-then-height would swap the image size without a
		/// compile error.
		/// </summary>
		public Ads(string adsType,int categoryID,System.DateTime endDate,int hits,string href,string hrefNote,int iD,int isAct,int isDel,string mark,string name,int orderID,int picHeight,int picWidth,string remark,string src,System.DateTime startDate,string templatePath,string QueryArray)
		{
			this.adsTypeField = adsType;
			this.categoryIDField = categoryID;
			this.endDateField = endDate;
			this.hitsField = hits;
			this.hrefField = href;
			this.hrefNoteField = hrefNote;
			this.iDField = iD;
			this.isActField = isAct;
			this.isDelField = isDel;
			this.markField = mark;
			this.nameField = name;
			this.orderIDField = orderID;
			this.picHeightField = picHeight;
			this.picWidthField = picWidth;
			this.remarkField = remark;
			this.srcField = src;
			this.startDateField = startDate;
			this.templatePathField = templatePath;
            this.QueryArrayField = QueryArray;
		}

		private string adsTypeField;

		private int categoryIDField;

		private System.DateTime endDateField;

		private int hitsField;

		private string hrefField;

		private string hrefNoteField;

		private int iDField;

		private int isActField;

		private int isDelField;

		private string markField;

		private string nameField;

		private int orderIDField;

		private int picHeightField;

		private int picWidthField;

		private string remarkField;

		private string srcField;

		private System.DateTime startDateField;

		private string templatePathField;

        /// <summary>
        /// Named like a property but private. QueryArray is a single string, and this class does no
        /// splitting or parsing of it.
        /// </summary>
        private string QueryArrayField;

		public string AdsType
		{
			get
			{
				return this.adsTypeField;
			}
			set
			{
				this.adsTypeField = value;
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

		/// <summary>
		/// A plain int with a public setter; this class never changes it on its own.
		/// </summary>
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

		public string Href
		{
			get
			{
				return this.hrefField;
			}
			set
			{
				this.hrefField = value;
			}
		}

		public string HrefNote
		{
			get
			{
				return this.hrefNoteField;
			}
			set
			{
				this.hrefNoteField = value;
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

		public string Mark
		{
			get
			{
				return this.markField;
			}
			set
			{
				this.markField = value;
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

		public int PicHeight
		{
			get
			{
				return this.picHeightField;
			}
			set
			{
				this.picHeightField = value;
			}
		}

		public int PicWidth
		{
			get
			{
				return this.picWidthField;
			}
			set
			{
				this.picWidthField = value;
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

		public string TemplatePath
		{
			get
			{
				return this.templatePathField;
			}
			set
			{
				this.templatePathField = value;
			}
		}

        public string QueryArray
        {
            get { return QueryArrayField; }
            set { QueryArrayField = value; }
        }
	}
}
