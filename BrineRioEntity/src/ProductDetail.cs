/*
 * Holds one row of per-product detail data: an ID, the ProductID it belongs to, Number and
 * Propertys strings, a Storage count and two int flags, IsDefault and IsValid. Every property
 * returns or stores its private field, and the seven-argument constructor sets all of them at
 * once. Nothing here checks that only one detail per ProductID has IsDefault set, or that Storage
 * is non-negative.
 */
namespace BrineRio.Entity
{
    public class ProductDetail
    {

        private int iDField;

        private int isDefaultField;

        private int isValidField;

        private string numberField;

        private int productIDField;

        /// <summary>
        /// Kept as a single string. This class neither parses nor validates its contents.
        /// </summary>
        private string propertysField;

        private int storageField;

        public ProductDetail() {
        }

        /// <summary>
        /// Arguments map one to one onto the fields in declaration order. The first three (iD,
        /// isDefault, isValid) are all int, so swapping them compiles without warning.
        /// </summary>
        public ProductDetail(int iD, int isDefault, int isValid, string number, int productID, string propertys, int storage) {
            this.iDField = iD;
            this.isDefaultField = isDefault;
            this.isValidField = isValid;
            this.numberField = number;
            this.productIDField = productID;
            this.propertysField = propertys;
            this.storageField = storage;
        }

        public int ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }

        public int IsDefault {
            get {
                return this.isDefaultField;
            }
            set {
                this.isDefaultField = value;
            }
        }

        public int IsValid {
            get {
                return this.isValidField;
            }
            set {
                this.isValidField = value;
            }
        }

        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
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

        public string Propertys {
            get {
                return this.propertysField;
            }
            set {
                this.propertysField = value;
            }
        }

        public int Storage
        {
            get {
                return this.storageField;
            }
            set {
                this.storageField = value;
            }
        }
    }
}
