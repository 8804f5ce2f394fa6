/*
 * Holds one menu category as plain fields behind get/set properties, with two constructors;
 * nothing is validated, so null strings and any integer in Id or IsDel are stored as given.
 */
using System.Xml.Serialization;
namespace BrineRio.Entity
{
	#region	菜单分类信息
	public class MenuCategory
	{
		#region 默认构造方法
		public MenuCategory()
		{
		}
		#endregion
		#region 所有成员属性
		private string codeField;
		/// <summary>
		/// 代码
		/// </summary>
		public string Code
		{
			get { return codeField; }
			set { codeField = value; }
		}
		private int idField;
		/// <summary>
		/// 编号
		/// </summary>
		public int Id
		{
			get { return idField; }
			set { idField = value; }
		}
		private int isDelField;
		/// <summary>
		/// 是否删除
		/// </summary>
		public int IsDel
		{
			get { return isDelField; }
			set { isDelField = value; }
		}
		private string nameField;
		/// <summary>
		/// 名称
		/// </summary>
		public string Name
		{
			get { return nameField; }
			set { nameField = value; }
		}
		private string remarkField;
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			get { return remarkField; }
			set { remarkField = value; }
		}
		#endregion
		#region 全参数构造方法
		/// <summary>
		/// Takes arguments in the same order as the fields; code, name and remark are all strings,
		/// so passing them out of order still compiles and silently swaps their values.
		/// </summary>
		public MenuCategory(string code, int id, int isDel, string name, string remark)
		{
			this.codeField = code;
			this.idField = id;
			this.isDelField = isDel;
			this.nameField = name;
			this.remarkField = remark;
		}
		#endregion

	}
	#endregion
}
