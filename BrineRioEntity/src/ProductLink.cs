/*
 * Pairs a ProductID with a LinkTo value, an OrderID and an IsSingle flag. All four are int
 * properties that read or write their private fields directly.
 */
namespace BrineRio.Entity
{
    public class ProductLink
    {

        private int linkToField;

        private int orderIDField;

        private int productIDField;

        private int isSingleField;

        public ProductLink() {
        }

        /// <summary>
        /// All four parameters are int, so their order alone decides which field each value lands
        /// in. The order is linkTo, orderID, productID, isSingle.
        /// </summary>
        public ProductLink(int linkTo, int orderID, int productID, int isSingle) {
            this.linkToField = linkTo;
            this.orderIDField = orderID;
            this.productIDField = productID;
            this.isSingleField = isSingle;
        }

        public int LinkTo {
            get {
                return this.linkToField;
            }
            set {
                this.linkToField = value;
            }
        }

        public int OrderID {
            get {
                return this.orderIDField;
            }
            set {
                this.orderIDField = value;
            }
        }

        public int ProductID
        {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }

        public int IsSingle {
            get {
                return this.isSingleField;
            }
            set {
                this.isSingleField = value;
            }
        }
    }
}
