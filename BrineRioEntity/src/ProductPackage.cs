/*
 * Holds one package record: Name and Description, two Src strings, a Price and a FreePrice, a
 * Date, an OrderID and an IsDel flag. It can be filled through setters after the parameterless
 * constructor, or all at once through the ten-argument constructor. Clone produces a copy that can
 * be edited separately. All properties are pass-throughs with no checks.
 */
using System;

namespace BrineRio.Entity
{
    public class ProductPackage
    {

        /// <summary>
        /// A non-nullable DateTime. A package built with the parameterless constructor reports
        /// DateTime.MinValue until Date is set.
        /// </summary>
        private System.DateTime dateField;

        private string descriptionField;

        /// <summary>
        /// Price and FreePrice are independent decimals. Neither is derived from, or checked
        /// against, the other.
        /// </summary>
        private decimal freePriceField;

        private int iDField;

        private int isDelField;

        private string nameField;

        private int orderIDField;

        private decimal priceField;

        private string srcDetailField;

        private string srcListField;

        public ProductPackage()
        {
        }

        /// <summary>
        /// Makes a shallow copy through MemberwiseClone. Every field is a value type or an
        /// immutable string, so changing the clone's properties leaves the original as it was.
        /// </summary>
        public ProductPackage Clone()
        {
            return (ProductPackage)this.MemberwiseClone();
        }

        /// <summary>
        /// Parameters follow the alphabetical field order, so iD comes fourth rather than first.
        /// All ten arguments are copied in unchanged.
        /// </summary>
        public ProductPackage(System.DateTime date, string description, decimal freePrice, int iD, int isDel, string name, int orderID, decimal price, string srcDetail, string srcList)
        {
            this.dateField = date;
            this.descriptionField = description;
            this.freePriceField = freePrice;
            this.iDField = iD;
            this.isDelField = isDel;
            this.nameField = name;
            this.orderIDField = orderID;
            this.priceField = price;
            this.srcDetailField = srcDetail;
            this.srcListField = srcList;
        }

        public System.DateTime Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        public decimal FreePrice
        {
            get
            {
                return this.freePriceField;
            }
            set
            {
                this.freePriceField = value;
            }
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

        public int IsDel
        {
            get
            {
                return this.isDelField;
            }
            set
            {
                this.isDelField = value;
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

        public decimal Price
        {
            get
            {
                return this.priceField;
            }
            set
            {
                this.priceField = value;
            }
        }

        public string SrcDetail
        {
            get
            {
                return this.srcDetailField;
            }
            set
            {
                this.srcDetailField = value;
            }
        }

        public string SrcList
        {
            get
            {
                return this.srcListField;
            }
            set
            {
                this.srcListField = value;
            }
        }
    }
}
