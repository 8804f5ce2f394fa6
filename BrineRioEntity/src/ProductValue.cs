/*
 * Associates a ProductID with a ValueID and an IsSelect int flag, all held in private int fields
 * behind pass-through properties. The constructor takes isSelect, productID, valueID in that
 * order. Since all three are int, swapping them compiles silently.
 */
namespace BrineRio.Entity
{
    public class ProductValue
    {

        private int isSelectField;

        private int productIDField;

        private int valueIDField;

        public ProductValue() {
        }

        public ProductValue(int isSelect, int productID, int valueID) {
            this.isSelectField = isSelect;
            this.productIDField = productID;
            this.valueIDField = valueID;
        }

        public int IsSelect {
            get {
                return this.isSelectField;
            }
            set {
                this.isSelectField = value;
            }
        }

        public int ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }

        public int ValueID
        {
            get {
                return this.valueIDField;
            }
            set {
                this.valueIDField = value;
            }
        }
    }
}
