/*
 * Holds one property definition tied to a TypeID: its ID, Name, OrderID, an InputType code,
 * IsSearch and IsSelect flags, and a Value string. Properties are pass-throughs over private
 * fields and the eight-argument constructor sets each one. Clone returns a copy that can be
 * changed separately.
 */
namespace BrineRio.Entity
{
    /// <summary>
    /// 类型属性
    /// </summary>
    public class Property
    {

        private int iDField;

        /// <summary>
        /// An int code that this class neither defines nor restricts. Any integer is accepted.
        /// </summary>
        private int inputTypeField;

        private int isSearchField;

        private int isSelectField;

        private string nameField;

        private int orderIDField;

        private int typeIDField;

        private string valueField;

        public Property()
        {
        }

        /// <summary>
        /// Makes a shallow copy via MemberwiseClone. All fields are ints or immutable strings, so
        /// the copy can be changed without altering the original.
        /// </summary>
        public Property Clone()
        {
            return (Property)this.MemberwiseClone();
        }

        /// <summary>
        /// Six of the eight parameters are int (iD, inputType, isSearch, isSelect, orderID,
        /// typeID), so arguments must match this list exactly; a swap still compiles. The parameter
        /// named value is an ordinary parameter here.
        /// </summary>
        public Property(int iD, int inputType, int isSearch, int isSelect, string name, int orderID, int typeID, string value)
        {
            this.iDField = iD;
            this.inputTypeField = inputType;
            this.isSearchField = isSearch;
            this.isSelectField = isSelect;
            this.nameField = name;
            this.orderIDField = orderID;
            this.typeIDField = typeID;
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

        public int InputType
        {
            get
            {
                return this.inputTypeField;
            }
            set
            {
                this.inputTypeField = value;
            }
        }

        public int IsSearch
        {
            get
            {
                return this.isSearchField;
            }
            set
            {
                this.isSearchField = value;
            }
        }

        public int IsSelect
        {
            get
            {
                return this.isSelectField;
            }
            set
            {
                this.isSelectField = value;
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

        public int OrderID
        {
            get
            {
                return this.orderIDField;
            }
            set
            {
                this.orderIDField = value;
            }
        }

        public int TypeID
        {
            get
            {
                return this.typeIDField;
            }
            set
            {
                this.typeIDField = value;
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
