/*
 * Pairs an ArticleID with a ProductID and an OrderID, as three int properties over private fields.
 * The three-argument constructor fills all of them, while the parameterless one leaves each at 0.
 * No member checks or relates the values.
 */
namespace BrineRio.Entity
{
    public class ProductArticle
    {

        private int articleIDField;

        private int orderIDField;

        private int productIDField;

        public ProductArticle() {
        }

        public ProductArticle(int articleID, int orderID, int productID) {
            this.articleIDField = articleID;
            this.orderIDField = orderID;
            this.productIDField = productID;
        }

        public int ArticleID {
            get {
                return this.articleIDField;
            }
            set {
                this.articleIDField = value;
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

        public int ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
    }
}
