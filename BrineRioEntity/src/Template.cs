/*
 * Keeps one template record: eleven private fields behind read/write properties and a constructor
 * that sets all of them. Number, Size and Version are kept as strings, so no numeric parsing,
 * comparison or ordering happens here, and sorting them as text puts "10" before "9". The date is
 * non-nullable and reads DateTime.MinValue until set.
 */
using System;

namespace BrineRio.Entity
{
	/// <summary>
	/// Template数据实体类
	/// </summary>
    [Serializable()]
    public class Template
	{
		#region Model
		private string _author;
		private DateTime _date;
		private int _id;
		/// <summary>
		/// Int32 activation flag; this class does not restrict it to particular values.
		/// </summary>
		private int _isact;
		private string _name;
		private string _number;
		private string _path;
		/// <summary>
		/// Stored as text, so any unit or format it carries is exactly what the caller wrote.
		/// </summary>
		private string _size;
		private string _src;
		private string _type;
		private string _version;
		#endregion Model

        /// <summary>
        /// 模板
        /// </summary>
        public Template()
		{}
		#region Model
		/// <summary>
		/// Eight of the eleven arguments are strings, so a positional slip among them compiles
		/// unnoticed and stores a value under the wrong property.
		/// </summary>
		public Template(string author,System.DateTime date,int iD,int isAct,string name,string number,string path,string size,string src,string type,string version)
		{
			this._author = author;
			this._date = date;
			this._id = iD;
			this._isact = isAct;
			this._name = name;
			this._number = number;
			this._path = path;
			this._size = size;
			this._src = src;
			this._type = type;
			this._version = version;
		}

		/// <summary>
		/// 作者
		/// </summary>
		public string Author
		{
			set{ _author=value;}
			get{return _author;}
		}
		/// <summary>
		/// 日期
		/// </summary>
		public DateTime Date
		{
			set{ _date=value;}
			get{return _date;}
		}
		/// <summary>
		/// 模板ID
		/// </summary>
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 激活状态
		/// </summary>
		public int IsAct
		{
			set{ _isact=value;}
			get{return _isact;}
		}
		/// <summary>
		/// 模板名称
		/// </summary>
		public string Name
		{
			set{ _name=value;}
			get{return _name;}
		}
		/// <summary>
		/// 模板编号
		/// </summary>
		public string Number
		{
			set{ _number=value;}
			get{return _number;}
		}
		/// <summary>
		/// 模板路径
		/// </summary>
		public string Path
		{
			set{ _path=value;}
			get{return _path;}
		}
		/// <summary>
		/// 模板大小
		/// </summary>
		public string Size
		{
			set{ _size=value;}
			get{return _size;}
		}
		/// <summary>
		/// 模板来源
		/// </summary>
		public string Src
		{
			set{ _src=value;}
			get{return _src;}
		}
		/// <summary>
		/// 模板类型
		/// </summary>
		public string Type
		{
			set{ _type=value;}
			get{return _type;}
		}
		/// <summary>
		/// 模板版本
		/// </summary>
		public string Version
		{
			set{ _version=value;}
			get{return _version;}
		}
		#endregion Model

	}
}
