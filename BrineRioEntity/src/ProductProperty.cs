/*
 * Stores one Name/Value string pair tied to a ProductID, plus its own ID and an IsInOrder int
 * flag. All members are direct field accessors. Clone copies the whole record, and the
 * five-argument constructor sets every field.
 */
namespace BrineRio.Entity
{
    /// <summary>
    /// 商品属性
    /// </summary>
    public class ProductProperty
    {

        private int iDField;

        private int isInOrderField;

        private string nameField;

        private int productIDField;

        private string valueField;

        public ProductProperty()
        {
        }

        /// <summary>
        /// Makes a shallow copy via MemberwiseClone. The two string fields cannot be changed in
        /// place, so assigning Name or Value on the copy does not affect this object.
        /// </summary>
        public ProductProperty Clone()
        {
            return (ProductProperty)this.MemberwiseClone();
        }

        /// <summary>
        /// Here value is an ordinary parameter, not the setter keyword, and it is stored in
        /// valueField.
        /// </summary>
        public ProductProperty(int iD, int isInOrder, string name, int productID, string value)
        {
            this.iDField = iD;
            this.isInOrderField = isInOrder;
            this.nameField = name;
            this.productIDField = productID;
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

        public int IsInOrder
        {
            get
            {
                return this.isInOrderField;
            }
            set
            {
                this.isInOrderField = value;
            }
        }

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public int ProductID
        {
            get
            {
                return this.productIDField;
            }
            set
            {
                this.productIDField = value;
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
