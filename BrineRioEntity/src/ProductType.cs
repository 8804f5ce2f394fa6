/*
 * A small record with an ID, a Name and an OrderId. The three-argument constructor sets all of
 * them, and each property reads or writes its field directly. OrderId is spelled with a lower-case
 * d, unlike OrderID in the other classes of this namespace, so name-based lookups must match it
 * exactly.
 */
namespace BrineRio.Entity
{
    public class ProductType
    {

        private int iDField;

        private string nameField;

        private int orderIdField;

        public ProductType() {
        }

        public ProductType(int iD, string name, int orderId) {
            this.iDField = iD;
            this.nameField = name;
            this.orderIdField = orderId;
        }

        public int ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId {
            get {
                return this.orderIdField;
            }
            set {
                this.orderIdField = value;
            }
        }
    }
}
