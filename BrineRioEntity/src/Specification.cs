/*
 * Holds a specification's id, name, remark, two integer settings (ShowType and ShowMode) and an
 * OrderId, each behind a pass-through property; the second constructor fills all six at once, the
 * first leaves strings null and ints 0.
 */
namespace BrineRio.Entity
{
    public class Specification
    {
        private int iDField;
        private string nameField;
        private string remarkFiled;
        private int showTypeFiled;
        /// <summary>
        /// This backing field is public, so code may read or change it directly as well as through
        /// ShowMode; both paths touch the same storage, and a write through either one is seen by
        /// the other.
        /// </summary>
        public int showModeFiled;
        private int orderIdField;

        public Specification()
        { }

        /// <summary>
        /// Argument order is id, name, remark, showType, showMode, orderId; the trailing ints can
        /// be swapped without a compile error, as can name and remark.
        /// </summary>
        public Specification(int iD, string name, string remark, int showType, int showMode, int orderId)
        {
            this.iDField = iD;
            this.nameField = name;
            this.remarkFiled = remark;
            this.showTypeFiled = showType;
            this.showModeFiled = showMode;
            this.orderIdField = orderId;
        }

        public int ID
        {
            get { return iDField; }
            set { iDField = value; }
        }
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }
        public string Remark
        {
            get { return remarkFiled; }
            set { remarkFiled = value; }
        }
        public int ShowType
        {
            get { return showTypeFiled; }
            set { showTypeFiled = value; }
        }
        public int ShowMode
        {
            get { return showModeFiled; }
            set { showModeFiled = value; }
        }
        public int OrderId
        {
            get { return orderIdField; }
            set { orderIdField = value; }
        }
    }
}
