/*
 * Describes one image record: its own ID, a ProductID, a ProductDetailID, an OrderID, a Src
 * string, a Title and an IsDefault flag. Each property is a direct pass-through to its field.
 */
namespace BrineRio.Entity
{
    public class ProductImg
    {

        private int iDField;

        private int orderIDField;

        private int productDetailIDField;

        private int productIDField;

        private string srcField;

        private string titleField;

        /// <summary>
        /// The six-argument constructor does not set this. An image built that way reports
        /// IsDefault as 0 until the property is assigned.
        /// </summary>
        private int isDefaultField;

        public ProductImg() {
        }

        /// <summary>
        /// The four leading parameters (iD, orderID, productDetailID, productID) are all int, so a
        /// positional swap compiles and stores values in the wrong fields.
        /// </summary>
        public ProductImg(int iD, int orderID, int productDetailID, int productID, string src, string title) {
            this.iDField = iD;
            this.orderIDField = orderID;
            this.productDetailIDField = productDetailID;
            this.productIDField = productID;
            this.srcField = src;
            this.titleField = title;
        }

        public int ID
        {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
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

        public int ProductDetailID {
            get {
                return this.productDetailIDField;
            }
            set {
                this.productDetailIDField = value;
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

        public string Src {
            get {
                return this.srcField;
            }
            set {
                this.srcField = value;
            }
        }

        public string Title
        {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }

        public int IsDefault
        {
            get {
                return this.isDefaultField;
            }
            set {
                this.isDefaultField = value;
            }
        }
    }
}
