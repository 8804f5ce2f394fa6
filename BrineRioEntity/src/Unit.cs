/*
 * Keeps one product unit (code, ID, name) with read/write properties, a three-argument constructor
 * and a shallow Clone.
 */
using System;

namespace BrineRio.Entity
{	
	/// <summary>
	///数据实体类
	/// </summary>
    [Serializable()] 
    public class Unit
	{
	    #region 相关字段
        private string codeField;
        private Int32 iDField;
        private string nameField;
	    #endregion

        #region 相关属性
        /// <summary>
        /// 克隆一个新的Unit 对象
        /// </summary>
        /// <returns></returns>
	    public Unit Clone()
	    {
	        // MemberwiseClone copies the two strings by reference and the Int32 by value; because
	        // setters replace references, changing the clone leaves the original unchanged.
	        return (Unit)this.MemberwiseClone();
	    }
        #endregion		     
        
        #region 构造函数
        /// <summary>
        /// 商品单位
        /// </summary>
        public Unit()
        {}
        
        /// <summary>
        /// code and name are both strings, so swapping them compiles and stores each under the
        /// other's property.
        /// </summary>
        public Unit(string code,  Int32 iD, string name)
        {
            this.codeField = code;
            this.iDField = iD;
            this.nameField = name;
        }        
        #endregion

        #region 相关属性
        /// <summary>
        /// 编号
        /// </summary>
        public string Code
        {
            get {return codeField;}
            set {codeField=value;}
        } 
        /// <summary>
        /// 单位
        /// </summary>
        public Int32 ID
        {
            get {return iDField;}
            set {iDField=value;}
        }      
        /// <summary>
        /// 单位名称
        /// </summary>
        public string Name
        {
            get {return nameField;}
            set {nameField=value;}
        }
        #endregion
	}
}
