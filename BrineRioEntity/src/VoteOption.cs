/*
 * Keeps one survey option: five private fields behind read/write properties, a full constructor
 * and a shallow Clone. VoteID is a plain integer that nothing here checks against any Vote, and
 * Count is a stored tally that this class never increments.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// VoteOption数据实体类
    /// 可以理解为问卷调查中的问题选项
	/// </summary>
    [Serializable()]
    public class VoteOption
	{
		#region Model

        #region 构造方法
        /// <summary>
        /// 投票选项
        /// </summary>
        public VoteOption()
		{}

		#region Model
		/// <summary>
		/// count, id, orderID and voteID are all int, so swapping id and voteID compiles and stores
		/// each under the other's property.
		/// </summary>
		public VoteOption(int count,int id,string name,int orderID,int voteID)
		{
			this._count = count;
			this._id = id;
			this._name = name;
			this._orderid = orderID;
			this._voteid = voteID;
		}

		#endregion Model
		/// <summary>
		/// 票数
		/// </summary>
		public int Count
		{
			set
			{
				_count=value;
			}
			get
			{
				return _count;
			}

		}
		private int _count;
		private string _name;
		private int _voteid;
		private int _id;
		private int _orderid;

		/// <summary>
		/// 投票选项
		/// </summary>
		public int Id
		{
			set
			{
				_id=value;
			}
			get
			{
				return _id;
			}

		}
		/// <summary>
		/// 服务选项
		/// </summary>
		public string Name
		{
			set
			{
				_name=value;
			}
			get
			{
				return _name;
			}

		}
		/// <summary>
		/// 服务选项排序
		/// </summary>
		public int OrderID
		{
			set
			{
				_orderid=value;
			}
			get
			{
				return _orderid;
			}

		}
		/// <summary>
		/// 投票
		/// </summary>
		public int VoteID
		{
			set
			{
				_voteid=value;
			}
			get
			{
				return _voteid;
			}

		}

		#endregion Model

        /// <summary>
        /// 克隆一个新的VoteOption 对象
        /// </summary>
        /// <returns></returns>
        public VoteOption Clone()
        {
            // With one string and four ints, the copy shares nothing that a setter on it could
            // change in the original.
            return (VoteOption)this.MemberwiseClone();
        }
        #endregion
	}
}
