/*
 * Describes one member registration field: ten private fields behind read/write properties and a
 * constructor that sets all ten. InputType, IsNeed, IsShow, IsSystem and OrderID are int?, so each
 * can be null as well as any integer, and code reading them must decide what null means, for
 * example with GetValueOrDefault(), which turns null into 0. The ID, by contrast, is a plain int.
 */
using System;

namespace BrineRio.Entity
{
    /// <summary>
    /// UserRegFields数据实体类
    /// </summary>
    [Serializable()]
    public class UserRegFields
    {
        #region Model
        private string _description;
        private string _fieldname;
        private int _id;
        /// <summary>
        /// Nullable; the parameterless constructor leaves this and the other int? fields null, not
        /// 0, so IsNeed == 1 on a fresh object is false and IsNeed.Value throws
        /// InvalidOperationException.
        /// </summary>
        private int? _inputtype;
        private string _inputvalue;
        private int? _isneed;
        private int? _isshow;
        private int? _issystem;
        private string _keyword;
        private int? _orderid;
        #endregion Model

        /// <summary>
        /// 会员注册字段
        /// </summary>
        public UserRegFields()
        { }

        #region Model
        /// <summary>
        /// The nullable parameters accept plain int arguments through implicit conversion, so
        /// callers may pass either a number or null.
        /// </summary>
        public UserRegFields(string description, string fieldName, int iD, System.Nullable<int> inputType, string inputValue, System.Nullable<int> isNeed, System.Nullable<int> isShow, System.Nullable<int> isSystem, string keyword, System.Nullable<int> orderID)
        {
            this._description = description;
            this._fieldname = fieldName;
            this._id = iD;
            this._inputtype = inputType;
            this._inputvalue = inputValue;
            this._isneed = isNeed;
            this._isshow = isShow;
            this._issystem = isSystem;
            this._keyword = keyword;
            this._orderid = orderID;
        }
        /// <summary>
        /// 字段解释
        /// </summary>
        public string Description
        {
            set { _description = value; }
            get { return _description; }
        }
        /// <summary>
        /// 字段名称
        /// </summary>
        public string FieldName
        {
            set { _fieldname = value; }
            get { return _fieldname; }
        }
        /// <summary>
        /// 会员注册字段
        /// </summary>
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 字段表现形式
        /// </summary>
        public int? InputType
        {
            set { _inputtype = value; }
            get { return _inputtype; }
        }
        /// <summary>
        /// 输入筛选值
        /// </summary>
        public string InputValue
        {
            set { _inputvalue = value; }
            get { return _inputvalue; }
        }
        /// <summary>
        /// 必填字段
        /// </summary>
        public int? IsNeed
        {
            set { _isneed = value; }
            get { return _isneed; }
        }
        /// <summary>
        /// 是否显示
        /// </summary>
        public int? IsShow
        {
            set { _isshow = value; }
            get { return _isshow; }
        }
        /// <summary>
        /// 是否系统字段
        /// </summary>
        public int? IsSystem
        {
            set { _issystem = value; }
            get { return _issystem; }
        }
        /// <summary>
        /// 字段关键词\分隔
        /// </summary>
        public string Keyword
        {
            set { _keyword = value; }
            get { return _keyword; }
        }
        /// <summary>
        /// 排序序号
        /// </summary>
        public int? OrderID
        {
            // The sort position may be null; lifted comparisons such as < return false when either
            // side is null, so code ordering by it must place nulls explicitly.
            set { _orderid = value; }
            get { return _orderid; }
        }
        #endregion Model
    }
}
