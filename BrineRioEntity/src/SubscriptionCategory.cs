/*
 * Keeps one subscription category, with Id, Name and Description behind read/write properties, all
 * settable at once through the three-argument constructor.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// SubscriptionCategory数据实体类
	/// </summary>
    [Serializable()]
    public class SubscriptionCategory
	{
		#region Model
		private string _description;
		private int _id;
		private string _name;
		#endregion Model

        /// <summary>
        /// 订阅类型
        /// </summary>
        public SubscriptionCategory()
		{}
		#region Model
		/// <summary>
		/// description and name are both strings, so swapping them compiles and silently stores
		/// each in the other's field.
		/// </summary>
		public SubscriptionCategory(string description,int id,string name)
		{
			this._description = description;
			this._id = id;
			this._name = name;
		}

		/// <summary>
		/// 描述
		/// </summary>
		public string Description
		{
			set{ _description=value;}
			get{return _description;}
		}
		/// <summary>
		/// 订阅类型
		/// </summary>
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 名称
		/// </summary>
		public string Name
		{
			set{ _name=value;}
			get{return _name;}
		}
		#endregion Model

	}
}
