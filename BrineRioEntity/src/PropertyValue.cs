/*
 * Holds one string Value linked to a PropertyID, with its own ID. The three-argument constructor
 * sets all fields, and each property reads or writes its field directly without checks.
 */
namespace BrineRio.Entity
{
    /// <summary>
    /// 类型属性预设值
    /// </summary>
    public class PropertyValue
    {

        private int iDField;

        private int propertyIDField;

        private string valueField;

        public PropertyValue()
        {
        }

        /// <summary>
        /// value here is a normal parameter, not the setter's implicit value, and it is copied to
        /// valueField.
        /// </summary>
        public PropertyValue(int iD, int propertyID, string value)
        {
            this.iDField = iD;
            this.propertyIDField = propertyID;
            this.valueField = value;
        }

        public int ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
            }
        }

        public int PropertyID
        {
            get
            {
                return this.propertyIDField;
            }
            set
            {
                this.propertyIDField = value;
            }
        }

        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
