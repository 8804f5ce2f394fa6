/*
 * Holds three integer ids (ProductImgID, SpecValueID, ProductID) with pass-through properties,
 * built either empty or from all three values at once.
 */
namespace BrineRio.Entity
{
    public class SpecValueImg
    {
        private int productImgIDField;
        private int specValueIDField;
        private int productIDField;

        public SpecValueImg()
        { }

        /// <summary>
        /// Arguments map in order to image id, spec value id, product id; all are ints, so a
        /// misordered call still compiles.
        /// </summary>
        public SpecValueImg(int productImgID, int specValueID, int productID)
        {
            this.productImgIDField = productImgID;
            this.specValueIDField = specValueID;
            this.productIDField = productID;
        }

        public int ProductImgID
        {
            get { return productImgIDField; }
            set { productImgIDField = value; }
        }
        public int SpecValueID
        {
            get { return specValueIDField; }
            set { specValueIDField = value; }
        }
        public int ProductID
        {
            get { return productIDField; }
            set { productIDField = value; }
        }
    }
}
