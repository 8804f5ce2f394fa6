/*
 * Keeps one wholesale record: six private fields behind read/write properties and a constructor
 * that sets all six. IsAct and IsSingle are Int32 flags with no meaning fixed here. Date is
 * non-nullable, so a record never given a date reads DateTime.MinValue.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// 数据实体类
	/// </summary>
    [Serializable()]
    public class WholeSale
	{
        #region 相关字段
        private System.DateTime dateField;
        private string descriptionField;
        private Int32 idField;
        private Int32 isActField;
        private Int32 isSingleField;
        private string nameField;
        #endregion

		/// <summary>
        /// 批发
        /// </summary>
		public WholeSale()
        {}

        #region 构造函数
        /// <summary>
        /// description and name are both strings, and id, isAct and isSingle are all Int32, so
        /// swaps within either group compile unnoticed.
        /// </summary>
        public WholeSale(System.DateTime date, string description, Int32 id, Int32 isAct, Int32 isSingle, string name)
        {
            this.dateField = date;
            this.descriptionField = description;
            this.idField = id;
            this.isActField = isAct;
            this.isSingleField = isSingle;
            this.nameField = name;
        }
        #endregion

        #region 相关属性
		/// <summary>
		/// 时间日期
		/// </summary>
		public System.DateTime Date
		{
			set{ dateField=value;}
			get{return dateField;}
		}
		/// <summary>
		/// 描述
		/// </summary>
        public string Description
        {
            set { descriptionField = value; }
            get { return descriptionField; }
        }
		/// <summary>
		/// ID
		/// </summary>
        public Int32 Id
        {
            set { idField = value; }
            get { return idField; }
        }
		/// <summary>
		/// 激活状态
		/// </summary>
        public Int32 IsAct
        {
            set { isActField = value; }
            get { return isActField; }
        }
		/// <summary>
		/// 单件集体状态
		/// </summary>
        public Int32 IsSingle
        {
            // Stored as given; setting it changes no other field.
            set { isSingleField = value; }
            get { return isSingleField; }
        }
		/// <summary>
		/// 名称
		/// </summary>
        public string Name
        {
            set { nameField = value; }
            get { return nameField; }
        }
        #endregion
	}
}
