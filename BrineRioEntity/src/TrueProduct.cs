/*
 * Holds one record of product data as flat mutable state: two ids, barcode, title, BN, three
 * decimal amounts (Price, Cost, MarketPrice), name, weight and unit, a Store int with StorePlace,
 * several free-text fields, two timestamps, two integer flags and a property list string. The full
 * constructor fills every field except pdtSpecFiled, which is reachable only through PdtSpec, and
 * every property stores and returns its value unchanged.
 */
using System;

namespace BrineRio.Entity
{
    public class TrueProduct
    {
        private int iDField;
        private int productIDField;
        private string barcodeFiled;
        private string titleFiled;
        private string bNFiled;
        /// <summary>
        /// Money and weight use decimal, so values keep exact base-10 digits; no sign rule and no
        /// ordering between Price, Cost and MarketPrice is enforced.
        /// </summary>
        private decimal priceFiled;
        private decimal costFiled;
        private decimal MarketPriceFiled;
        private string nameFiled;
        private decimal weightFiled;
        private string unitFiled;
        /// <summary>
        /// Store is a plain int with no bound; negative values are stored as given.
        /// </summary>
        private int storeField;
        private string storePlaceFiled;
        private string freeZFiled;
        /// <summary>
        /// pdtSpecFiled is not a parameter of the full constructor, so after that constructor
        /// PdtSpec is null until it is assigned.
        /// </summary>
        private string pdtSpecFiled;
        private string pdtDescFiled;
        private string propsFiled;
        private DateTime updateTimeFiled;
        private DateTime lastModifyFiled;
        private int isDelFiled;
        private int isOnSaleFiled;
        private string propertyListFiled;

        /// <summary>
        /// Leaves strings null, numbers 0 and both DateTime fields at DateTime.MinValue.
        /// </summary>
        public TrueProduct()
        { }

        /// <summary>
        /// Takes 21 arguments and assigns them by position; many neighbours share a type (price,
        /// cost and marketPrice are all decimal; freeZ, pdtDesc and props are all string), so a
        /// call with two of them swapped still compiles and stores the values in the wrong fields.
        /// </summary>
        public TrueProduct(int iD, int productID, string barcode, string title, string bN, decimal price,
            decimal cost, decimal marketPrice, string name, decimal weight, string unit, int store, string storePlace,
            string freeZ, string pdtDesc, string props, DateTime updateTime, DateTime lastModify,
            int isDel, int isOnSale, string propertyList)
        {
            this.iDField = iD;
            this.productIDField = productID;
            this.barcodeFiled = barcode;
            this.titleFiled = title;
            this.bNFiled = bN;
            this.priceFiled = price;
            this.costFiled = cost;
            this.MarketPriceFiled = marketPrice;
            this.nameFiled = name;
            this.weightFiled = weight;
            this.unitFiled = unit;
            this.storeField = store;
            // Goes through the StorePlace setter rather than the field; that setter only assigns
            // storePlaceFiled, so the result is the same as the direct assignments around it.
            this.StorePlace = storePlace;
            this.freeZFiled = freeZ;
            this.pdtDescFiled = pdtDesc;
            this.propsFiled = props;
            this.updateTimeFiled = updateTime;
            this.lastModifyFiled = lastModify;
            this.isDelFiled = isDel;
            this.isOnSaleFiled = isOnSale;
            this.propertyListFiled = propertyList;
        }

        public int ID
        {
            get { return iDField; }
            set { iDField = value; }
        }
        public int ProductID
        {
            get { return productIDField; }
            set { productIDField = value; }
        }
        public string Barcode
        {
            get { return barcodeFiled; }
            set { barcodeFiled = value; }
        }
        public string Title
        {
            get { return titleFiled; }
            set { titleFiled = value; }
        }
        public string BN
        {
            get { return bNFiled; }
            set { bNFiled = value; }
        }
        public decimal Price
        {
            get { return priceFiled; }
            set { priceFiled = value; }
        }
        public decimal Cost
        {
            get { return costFiled; }
            set { costFiled = value; }
        }
        public decimal MarketPrice
        {
            get { return MarketPriceFiled; }
            set { MarketPriceFiled = value; }
        }
        public string Name
        {
            get { return nameFiled; }
            set { nameFiled = value; }
        }
        public decimal Weight
        {
            get { return weightFiled; }
            set { weightFiled = value; }
        }
        public string Unit
        {
            get { return unitFiled; }
            set { unitFiled = value; }
        }
        public int Store
        {
            get { return storeField; }
            set { storeField = value; }
        }
        public string StorePlace
        {
            get { return this.storePlaceFiled; }
            set { storePlaceFiled = value; }
        }
        public string FreeZ
        {
            get { return freeZFiled; }
            set { freeZFiled = value; }
        }
        public string PdtSpec
        {
            get { return pdtSpecFiled; }
            set { pdtSpecFiled = value; }
        }
        public string PdtDesc
        {
            get { return pdtDescFiled; }
            set { pdtDescFiled = value; }
        }
        public string Props
        {
            get { return propsFiled; }
            set { propsFiled = value; }
        }
        public DateTime UpdateTime
        {
            get { return updateTimeFiled; }
            set { updateTimeFiled = value; }
        }
        /// <summary>
        /// UpdateTime and LastModify are separate fields; nothing here ties one to the other or
        /// stamps either one automatically.
        /// </summary>
        public DateTime LastModify
        {
            get { return lastModifyFiled; }
            set { lastModifyFiled = value; }
        }
        /// <summary>
        /// IsDel and IsOnSale are ints, not bools, and accept any value.
        /// </summary>
        public int IsDel
        {
            get { return isDelFiled; }
            set { isDelFiled = value; }
        }
        public int IsOnSale
        {
            get { return isOnSaleFiled; }
            set { isOnSaleFiled = value; }
        }
        public string PropertyList
        {
            get { return propertyListFiled; }
            set { propertyListFiled = value; }
        }

    }
}
