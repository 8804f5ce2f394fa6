/*
 * A small record pairing a name and a decimal price with its own ID and a ProductID. Each property
 * reads and writes one field with no checks.
 */
namespace BrineRio.Entity
{
    public class Cost
    {
        private int iDField;

        private string nameField;

        private decimal priceField;

        private int productIDField;

        public Cost()
        {
        }

        /// <summary>
        /// Copies the four arguments into their fields as given, with no checks.
        /// </summary>
        public Cost(int iD, string name, decimal price, int productID)
        {
            iDField = iD;
            nameField = name;
            priceField = price;
            productIDField = productID;
        }

        public int ID
        {
            get
            {
                return iDField;
            }
            set
            {
                iDField = value;
            }
        }

        /// <summary>
        /// The properties name and price are lowercase, so callers must use them exactly as
        /// written. They read and write nameField and priceField directly.
        /// </summary>
        public string name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }

        public decimal price
        {
            get
            {
                return priceField;
            }
            set
            {
                priceField = value;
            }
        }

        public int ProductID
        {
            get
            {
                return productIDField;
            }
            set
            {
                productIDField = value;
            }
        }
    }
}
