/*
 * Keeps one survey record: seven private fields behind read/write properties, a constructor that
 * sets all seven and a shallow Clone. The fields are declared after the constructor and the Count
 * property that use them, which C# allows because member order in a class does not matter.
 * StartDate and EndDate are nullable, so a survey may lack either bound; nothing here checks that
 * one precedes the other or compares them with the current time.
 */
using System;

namespace BrineRio.Entity
{
    /// <summary>
    /// Vote数据实体类
    /// </summary>
    [Serializable()]
    public class Vote
    {
        #region Model


        #region 构造方法
        /// <summary>
        /// 调查信息
        /// </summary>
        public Vote()
        { }

        #region Model
        /// <summary>
        /// Takes both dates as DateTime?, so null can be passed for a missing start or end.
        /// </summary>
        public Vote(int count, DateTime? endDate, int id, int isRadio, DateTime? startDate, string stat, string title)
        {
            this._count = count;
            this._enddate = endDate;
            this._id = id;
            this._isradio = isRadio;
            this._startdate = startDate;
            this._stat = stat;
            this._title = title;
        }

        #endregion Model
        /// <summary>
        /// 参与人数
        /// </summary>
        public int Count
        {
            set
            {
                _count = value;
            }
            get
            {
                return _count;
            }

        }
        /// <summary>
        /// A string, so the status is free text that the class does not restrict.
        /// </summary>
        private string _stat;
        private DateTime? _startdate;
        private int _isradio;
        private int _id;
        private DateTime? _enddate;
        private string _title;
        private int _count;

        /// <summary>
        /// 调查结束时间
        /// </summary>
        public DateTime? EndDate
        {
            set
            {
                _enddate = value;
            }
            get
            {
                return _enddate;
            }

        }
        /// <summary>
        /// 调查ID
        /// </summary>
        public int Id
        {
            set
            {
                _id = value;
            }
            get
            {
                return _id;
            }

        }
        /// <summary>
        /// 是否多选
        /// </summary>
        public int IsRadio
        {
            // Int32 flag; the class gives no meaning to particular values.
            set
            {
                _isradio = value;
            }
            get
            {
                return _isradio;
            }

        }
        /// <summary>
        /// 调查开始时间
        /// </summary>
        public DateTime? StartDate
        {
            set
            {
                _startdate = value;
            }
            get
            {
                return _startdate;
            }

        }
        /// <summary>
        /// 调查状态
        /// </summary>
        public string Stat
        {
            set
            {
                _stat = value;
            }
            get
            {
                return _stat;
            }

        }
        /// <summary>
        /// 调查标题
        /// </summary>
        public string Title
        {
            set
            {
                _title = value;
            }
            get
            {
                return _title;
            }

        }

        #endregion Model
        /// <summary>
        /// 克隆一个新的Vote 对象
        /// </summary>
        /// <returns></returns>
        public Vote Clone()
        {
            // Copies the nullable dates and integers by value and the strings by reference;
            // assigning a property on the copy leaves the original unchanged.
            return (Vote)this.MemberwiseClone();
        }
        #endregion

    }

}
