/*
 * Describes one online tool as private fields behind get/set properties, filled either through the
 * parameterless constructor and setters or all at once through the six-argument constructor; no
 * value is checked on either path.
 */
using System.Xml.Serialization;

namespace BrineRio.Entity
{
    #region	在线工具
    public class OnlineTool
    {
        #region 默认构造方法
        public OnlineTool() { }
        #endregion
        #region 所有成员属性
        private int iDField;
        /// <summary>
        /// ID号
        /// </summary>
        public int ID
        {
            get { return iDField; }
            set { iDField = value; }
        }
        private int isActField;
        /// <summary>
        /// 是否有效
        /// </summary>
        public int IsAct
        {
            get { return isActField; }
            set { isActField = value; }
        }
        private string nameField;
        /// <summary>
        /// 工具名
        /// </summary>
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }
        private int orderIDField;
        /// <summary>
        /// 排序ID值
        /// </summary>
        public int OrderID
        {
            get { return orderIDField; }
            set { orderIDField = value; }
        }
        /// <summary>
        /// ToolNumber is a string, not an int like ID, so values with leading zeros or letters are
        /// kept exactly as assigned.
        /// </summary>
        private string toolNumberField;
        /// <summary>
        /// 工具ID
        /// </summary>
        public string ToolNumber
        {
            get { return toolNumberField; }
            set { toolNumberField = value; }
        }
        private string toolTypeField;
        /// <summary>
        /// 工具类型
        /// </summary>
        public string ToolType
        {
            get { return toolTypeField; }
            set { toolTypeField = value; }
        }
        #endregion
        #region 全参数构造方法
        /// <summary>
        /// Arguments follow the field order; name, toolNumber and toolType are strings and iD,
        /// isAct and orderID are ints, so swapping two arguments of the same type compiles and
        /// stores them in the wrong fields.
        /// </summary>
        public OnlineTool(int iD, int isAct, string name, int orderID, string toolNumber, string toolType)
        {
            this.iDField = iD;
            this.isActField = isAct;
            this.nameField = name;
            this.orderIDField = orderID;
            this.toolNumberField = toolNumber;
            this.toolTypeField = toolType;
        }
        #endregion
    }
    #endregion
}
