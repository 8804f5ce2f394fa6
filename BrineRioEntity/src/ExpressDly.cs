namespace BrineRio.Entity
{
	/// <summary>
	/// Record for a shipping point. Unlike most records here, it has only a parameterless
	/// constructor.
	/// </summary>
	public class ExpressDly
	{
		//发货点
		private int iDField;
		//订货点名称
		private string dlyNameField;
		//联系人
		private string sendNameField;
		//地区
		private int areaIdField;
		//邮编
		private string zipCodeField;
		//地址
		private string addressField;
		//手机
		private string mobileField;
		//电话
		private string phoneField;
		//备注
		private string remarkField;
		//是否默认
		private int isDefaultField;

		/// <summary>
		/// All fields start at their defaults: ids and IsDefault 0, strings null.
		/// </summary>
		public ExpressDly()
        {
        }

		//发货点 set get
		public int ID
		{
			get { return this.iDField; }
			set { this.iDField = value; }
		}

		//订货点名称 set get
		public string DlyName
		{
			get { return this.dlyNameField; }
			set { this.dlyNameField = value; }
		}

		//联系人 set get
		public string SendName
		{
			get { return this.sendNameField; }
			set { this.sendNameField = value; }
		}

		//地区 set get
		public int AreaId
		{
			// Stored as an int id rather than as an area name.
			get { return this.areaIdField; }
			set { this.areaIdField = value; }
		}

		//邮编 set get
		public string ZipCode
		{
			get { return this.zipCodeField; }
			set { this.zipCodeField = value; }
		}

		//地址 set get
		public string Address
		{
			get { return this.addressField; }
			set { this.addressField = value; }
		}

		//手机
		public string Mobile
		{
			get { return this.mobileField; }
			set { this.mobileField = value; }
		}

		//电话
		public string Phone
		{
			get { return this.phoneField; }
			set { this.phoneField = value; }
		}

		//备注 set get
		public string Remark
		{
			get { return this.remarkField; }
			set { this.remarkField = value; }
		}

		//是否默认 set get
		public int IsDefault
		{
			get { return this.isDefaultField; }
			set { this.isDefaultField = value; }
		}
	}
}
