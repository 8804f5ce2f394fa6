/*
 * Holds one advertisement statistics row, with AdsID, time, link and user name, as plain fields
 * behind unchecked get/set properties.
 */
namespace BrineRio.Entity
{
	/// <summary>
	/// 广告统计
	/// </summary>
	public class AdsStat
	{
		public AdsStat()
		{
		}
		/// <summary>
		/// AdsID and iD are both ints: the first argument is AdsID and the fourth is this row's own
		/// ID, so swapping them compiles silently.
		/// </summary>
		public AdsStat(int adsID, System.DateTime date, string href, int iD, string userName)
		{
			this.adsIDField = adsID;
			this.dateField = date;
			this.hrefField = href;
			this.iDField = iD;
			this.userNameField = userName;
		}

		private int adsIDField;

		private System.DateTime dateField;

		private string hrefField;

		private int iDField;

		private string userNameField;

		public int AdsID
		{
			get
			{
				return this.adsIDField;
			}
			set
			{
				this.adsIDField = value;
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
