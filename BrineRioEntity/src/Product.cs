/*
 * Holds one product record as plain data: each private field backs one public property whose
 * getter returns it and whose setter stores the given value unchanged, with no checks. An object
 * is filled in one of two ways: through the parameterless constructor and then the setters, or all
 * at once through the long constructor, whose parameters follow the field declaration order. Clone
 * gives a copy that can be edited without touching the source. No property reads or updates
 * another, so values can be assigned in any order.
 */
using System;

namespace BrineRio.Entity
{
    public class Product
    {

        /// <summary>
        /// The counters and is-prefixed fields in this class are plain int. No setter limits them,
        /// so negative or out-of-range numbers are kept exactly as given.
        /// </summary>
        private int alertCountField;

        private int badReviewField;

        private int brandIDField;

        private string brandNameField;

        private int buyCountField;

        private int buyNumField;

        private string categoryExtendField;

        private string categoryFamilyField;

        private int categoryIDField;

        private string categoryNameField;

        private int changeScoreField;

        private int collectCountField;

        /// <summary>
        /// String fields hold null until they are set, both after the parameterless constructor and
        /// when the full constructor is passed null. No property turns null into an empty string,
        /// so readers must handle null.
        /// </summary>
        private string contentField;

        /// <summary>
        /// The price fields and weightField use decimal, which keeps base-10 amounts exact. For
        /// example, 0.1m + 0.2m is exactly 0.3m, whereas with double the same sum is not exactly
        /// 0.3.
        /// </summary>
        private decimal costPriceField;

        /// <summary>
        /// DateTime is a value type, so this can never be null. After the parameterless constructor
        /// it reads DateTime.MinValue until Date is assigned.
        /// </summary>
        private System.DateTime dateField;

        private string extendField;

        private int goodPercentField;

        private int goodReviewField;

        /// <summary>
        /// Guid is a value type, so it cannot be null. The parameterless constructor leaves it at
        /// its default until GUID is set.
        /// </summary>
        private System.Guid gUIDField;

        private int hitCountField;

        private int iDField;

        /// <summary>
        /// The is-prefixed fields from here to isSpecialOfferField are int rather than bool, so
        /// callers compare numbers. Nothing here checks that only 0 or 1 is stored.
        /// </summary>
        private int isAlertField;

        private int isAutoCountField;

        private int isChangedField;

        private int isChangedBuyField;

        private int isDelField;

        /// <summary>
        /// This sits out of alphabetical order, between isDelField and isHotField. The full
        /// constructor takes its argument in the same position, right after isDel, so positional
        /// calls must follow this order.
        /// </summary>
        private int isVirtualField;

        private int isHotField;

        private int isNewField;

        private int isOnSaleField;

        private int isPresentField;

        private int isRecommondField;

        private int isSpecialOfferField;

        private decimal marketPriceField;

        private decimal memberPriceField;

        /// <summary>
        /// Nothing in this class updates this when other properties change. Callers that want it
        /// current must set ModifyDate themselves.
        /// </summary>
        private System.DateTime modifyDateField;

        private string nameField;

        private decimal needPriceField;

        private string numberField;

        private int orderIDField;

        private decimal presentPriceField;

        private string providerField;

        private string remarkField;

        /// <summary>
        /// The review figures (badReview, goodReview, reviewCount) and goodPercent are stored
        /// separately. The class never computes one from another, so callers must keep them
        /// consistent.
        /// </summary>
        private int reviewCountField;

        private int scoreField;

        private string searchKeyField;

        private string seoDescriptionField;

        private string seoKeywordsField;

        private string seoTitleField;

        private int shopIDField;

        private string shortContentField;

        private string shortNameField;

        private string srcDetailField;

        private string srcListField;

        private int starCountField;

        /// <summary>
        /// A plain int with no lower bound, so a negative number is stored as is.
        /// </summary>
        private int storageField;

        private string unitField;

        /// <summary>
        /// Video width and height are separate ints set independently. No aspect ratio or range is
        /// kept between them.
        /// </summary>
        private int videoHeightField;

        private string videoNameField;

        private string videoUrlField;

        private int videoWidthField;

        private decimal weightField;

        /// <summary>
        /// Unlike the fields above, this and tags lack the Field suffix. They are still plain
        /// backing fields, for TypeID and Tags.
        /// </summary>
        private int typeID;

        /// <summary>
        /// The full constructor has no parameter for this. It therefore stays null after either
        /// constructor until Tags is assigned.
        /// </summary>
        private string tags;

        /// <summary>
        /// Leaves every field at its default: 0 for numbers, null for strings and DateTime.MinValue
        /// for dates. Use it when the object is filled property by property.
        /// </summary>
        public Product()
        {
        }

        /// <summary>
        /// Returns a shallow field-by-field copy made by MemberwiseClone. The cast is needed
        /// because MemberwiseClone returns object. Every field is a value type (int, decimal,
        /// DateTime, Guid) or an immutable string, so setting a property on the copy never changes
        /// the original.
        /// </summary>
        public Product Clone()
        {
            return (Product)this.MemberwiseClone();
        }

        /// <summary>
        /// Copies each argument into its field with no checks or conversions. Arguments are
        /// positional and many neighbours share a type. For example, isAlert through isSpecialOffer
        /// are twelve ints in a row, so swapping two of them still compiles and silently stores
        /// values in the wrong fields; named arguments avoid that. Tags is not among the
        /// parameters.
        /// </summary>
        public Product(int alertCount, int badReview, int brandID, string brandName, int buyCount, int buyNum, string categoryExtend, string categoryFamily, int categoryID, string categoryName, int changeScore, int collectCount, string content, decimal costPrice, System.DateTime date, string extend, int goodPercent, int goodReview, System.Guid gUID, int hitCount, int iD, int isAlert, int isAutoCount, int isChanged, int isChangedBuy, int isDel, int isVirtual, int isHot, int isNew, int isOnSale, int isPresent, int isRecommond, int isSpecialOffer, decimal marketPrice, decimal memberPrice, System.DateTime modifyDate, string name, decimal needPrice, string number, int orderID, decimal presentPrice, string provider, string remark, int reviewCount, int score, string searchKey, string seoDescription, string seoKeywords, string seoTitle, int shopID, string shortContent, string shortName, string srcDetail, string srcList, int starCount, int storage, string unit, int videoHeight, string videoName, string videoUrl, int videoWidth, decimal weight, int typeId)
        {
            this.alertCountField = alertCount;
            this.badReviewField = badReview;
            this.brandIDField = brandID;
            this.brandNameField = brandName;
            this.buyCountField = buyCount;
            this.buyNumField = buyNum;
            this.categoryExtendField = categoryExtend;
            this.categoryFamilyField = categoryFamily;
            this.categoryIDField = categoryID;
            this.categoryNameField = categoryName;
            this.changeScoreField = changeScore;
            this.collectCountField = collectCount;
            this.contentField = content;
            this.costPriceField = costPrice;
            this.dateField = date;
            this.extendField = extend;
            this.goodPercentField = goodPercent;
            this.goodReviewField = goodReview;
            this.gUIDField = gUID;
            this.hitCountField = hitCount;
            this.iDField = iD;
            this.isAlertField = isAlert;
            this.isAutoCountField = isAutoCount;
            this.isChangedField = isChanged;
            this.isChangedBuyField = isChangedBuy;
            this.isDelField = isDel;
            this.isVirtualField = isVirtual;
            this.isHotField = isHot;
            this.isNewField = isNew;
            this.isOnSaleField = isOnSale;
            this.isPresentField = isPresent;
            this.isRecommondField = isRecommond;
            this.isSpecialOfferField = isSpecialOffer;
            this.marketPriceField = marketPrice;
            this.memberPriceField = memberPrice;
            this.modifyDateField = modifyDate;
            this.nameField = name;
            this.needPriceField = needPrice;
            this.numberField = number;
            this.orderIDField = orderID;
            this.presentPriceField = presentPrice;
            this.providerField = provider;
            this.remarkField = remark;
            this.reviewCountField = reviewCount;
            this.scoreField = score;
            this.searchKeyField = searchKey;
            this.seoDescriptionField = seoDescription;
            this.seoKeywordsField = seoKeywords;
            this.seoTitleField = seoTitle;
            this.shopIDField = shopID;
            this.shortContentField = shortContent;
            this.shortNameField = shortName;
            this.srcDetailField = srcDetail;
            this.srcListField = srcList;
            this.starCountField = starCount;
            this.storageField = storage;
            this.unitField = unit;
            this.videoHeightField = videoHeight;
            this.videoNameField = videoName;
            this.videoUrlField = videoUrl;
            this.videoWidthField = videoWidth;
            this.weightField = weight;
            // Unlike the other assignments, this one goes through the TypeID property. Its setter
            // only stores the value in typeID, so the result is the same as a direct field write.
            this.TypeID = typeId;
        }

        /// <summary>
        /// Each property below is a pass-through: get returns its field and set stores the value
        /// unchanged. Reading a property back therefore gives the last value written to it.
        /// </summary>
        public int AlertCount
        {
            get
            {
                return this.alertCountField;
            }
            set
            {
                this.alertCountField = value;
            }
        }

        public int BadReview
        {
            get
            {
                return this.badReviewField;
            }
            set
            {
                this.badReviewField = value;
            }
        }

        public int BrandID
        {
            get
            {
                return this.brandIDField;
            }
            set
            {
                this.brandIDField = value;
            }
        }

        public string BrandName
        {
            get
            {
                return this.brandNameField;
            }
            set
            {
                this.brandNameField = value;
            }
        }

        public int BuyCount
        {
            get
            {
                return this.buyCountField;
            }
            set
            {
                this.buyCountField = value;
            }
        }

        public int BuyNum
        {
            get
            {
                return this.buyNumField;
            }
            set
            {
                this.buyNumField = value;
            }
        }

        public string CategoryExtend
        {
            get
            {
                return this.categoryExtendField;
            }
            set
            {
                this.categoryExtendField = value;
            }
        }

        public string CategoryFamily
        {
            get
            {
                return this.categoryFamilyField;
            }
            set
            {
                this.categoryFamilyField = value;
            }
        }

        public int CategoryID
        {
            get
            {
                return this.categoryIDField;
            }
            set
            {
                this.categoryIDField = value;
            }
        }

        public string CategoryName
        {
            get
            {
                return this.categoryNameField;
            }
            set
            {
                this.categoryNameField = value;
            }
        }

        public int ChangeScore
        {
            get
            {
                return this.changeScoreField;
            }
            set
            {
                this.changeScoreField = value;
            }
        }

        public int CollectCount
        {
            get
            {
                return this.collectCountField;
            }
            set
            {
                this.collectCountField = value;
            }
        }

        public string Content
        {
            get
            {
                return this.contentField;
            }
            set
            {
                this.contentField = value;
            }
        }

        public decimal CostPrice
        {
            get
            {
                return this.costPriceField;
            }
            set
            {
                this.costPriceField = value;
            }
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

        public string Extend
        {
            get
            {
                return this.extendField;
            }
            set
            {
                this.extendField = value;
            }
        }

        public int GoodPercent
        {
            get
            {
                return this.goodPercentField;
            }
            set
            {
                this.goodPercentField = value;
            }
        }

        public int GoodReview
        {
            get
            {
                return this.goodReviewField;
            }
            set
            {
                this.goodReviewField = value;
            }
        }

        /// <summary>
        /// Stored independently of ID. Setting one never changes the other, so the two identifiers
        /// must be kept in step by the caller.
        /// </summary>
        public System.Guid GUID
        {
            get
            {
                return this.gUIDField;
            }
            set
            {
                this.gUIDField = value;
            }
        }

        public int HitCount
        {
            get
            {
                return this.hitCountField;
            }
            set
            {
                this.hitCountField = value;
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

        public int IsAlert
        {
            get
            {
                return this.isAlertField;
            }
            set
            {
                this.isAlertField = value;
            }
        }

        public int IsAutoCount
        {
            get
            {
                return this.isAutoCountField;
            }
            set
            {
                this.isAutoCountField = value;
            }
        }

        public int IsChanged
        {
            get
            {
                return this.isChangedField;
            }
            set
            {
                this.isChangedField = value;
            }
        }

        public int IsChangedBuy
        {
            get
            {
                return this.isChangedBuyField;
            }
            set
            {
                this.isChangedBuyField = value;
            }
        }

        /// <summary>
        /// Setting this only changes the number. The class does not remove, hide or otherwise react
        /// to it.
        /// </summary>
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


        public int IsVirtual
        {
            get
            {
                return this.isVirtualField;
            }
            set
            {
                this.isVirtualField = value;
            }
        }

        public int IsHot
        {
            get
            {
                return this.isHotField;
            }
            set
            {
                this.isHotField = value;
            }
        }

        public int IsNew
        {
            get
            {
                return this.isNewField;
            }
            set
            {
                this.isNewField = value;
            }
        }

        public int IsOnSale
        {
            get
            {
                return this.isOnSaleField;
            }
            set
            {
                this.isOnSaleField = value;
            }
        }

        public int IsPresent
        {
            get
            {
                return this.isPresentField;
            }
            set
            {
                this.isPresentField = value;
            }
        }

        public int IsRecommond
        {
            get
            {
                return this.isRecommondField;
            }
            set
            {
                this.isRecommondField = value;
            }
        }

        public int IsSpecialOffer
        {
            get
            {
                return this.isSpecialOfferField;
            }
            set
            {
                this.isSpecialOfferField = value;
            }
        }

        /// <summary>
        /// Independent of CostPrice, MemberPrice, NeedPrice and PresentPrice. None of these is
        /// derived from another here, so each must be set on its own.
        /// </summary>
        public decimal MarketPrice
        {
            get
            {
                return this.marketPriceField;
            }
            set
            {
                this.marketPriceField = value;
            }
        }

        public decimal MemberPrice
        {
            get
            {
                return this.memberPriceField;
            }
            set
            {
                this.memberPriceField = value;
            }
        }

        public System.DateTime ModifyDate
        {
            get
            {
                return this.modifyDateField;
            }
            set
            {
                this.modifyDateField = value;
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

        /// <summary>
        /// 商品满金额免会员打折
        /// </summary>
        public decimal NeedPrice
        {
            get
            {
                return this.needPriceField;
            }
            set
            {
                this.needPriceField = value;
            }
        }

        public string Number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                this.numberField = value;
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

        public decimal PresentPrice
        {
            get
            {
                return this.presentPriceField;
            }
            set
            {
                this.presentPriceField = value;
            }
        }

        public string Provider
        {
            get
            {
                return this.providerField;
            }
            set
            {
                this.providerField = value;
            }
        }

        public string Remark
        {
            get
            {
                return this.remarkField;
            }
            set
            {
                this.remarkField = value;
            }
        }

        public int ReviewCount
        {
            get
            {
                return this.reviewCountField;
            }
            set
            {
                this.reviewCountField = value;
            }
        }

        public int Score
        {
            get
            {
                return this.scoreField;
            }
            set
            {
                this.scoreField = value;
            }
        }

        public string SearchKey
        {
            get
            {
                return this.searchKeyField;
            }
            set
            {
                this.searchKeyField = value;
            }
        }

        public string SeoDescription
        {
            get
            {
                return this.seoDescriptionField;
            }
            set
            {
                this.seoDescriptionField = value;
            }
        }

        public string SeoKeywords
        {
            get
            {
                return this.seoKeywordsField;
            }
            set
            {
                this.seoKeywordsField = value;
            }
        }

        public string SeoTitle
        {
            get
            {
                return this.seoTitleField;
            }
            set
            {
                this.seoTitleField = value;
            }
        }

        public int ShopID
        {
            get
            {
                return this.shopIDField;
            }
            set
            {
                this.shopIDField = value;
            }
        }

        public string ShortContent
        {
            get
            {
                return this.shortContentField;
            }
            set
            {
                this.shortContentField = value;
            }
        }

        public string ShortName
        {
            get
            {
                return this.shortNameField;
            }
            set
            {
                this.shortNameField = value;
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

        public int StarCount
        {
            get
            {
                return this.starCountField;
            }
            set
            {
                this.starCountField = value;
            }
        }

        public int Storage
        {
            get
            {
                return this.storageField;
            }
            set
            {
                this.storageField = value;
            }
        }

        public string Unit
        {
            get
            {
                return this.unitField;
            }
            set
            {
                this.unitField = value;
            }
        }

        public int VideoHeight
        {
            get
            {
                return this.videoHeightField;
            }
            set
            {
                this.videoHeightField = value;
            }
        }

        public string VideoName
        {
            get
            {
                return this.videoNameField;
            }
            set
            {
                this.videoNameField = value;
            }
        }

        public string VideoUrl
        {
            get
            {
                return this.videoUrlField;
            }
            set
            {
                this.videoUrlField = value;
            }
        }

        public int VideoWidth
        {
            get
            {
                return this.videoWidthField;
            }
            set
            {
                this.videoWidthField = value;
            }
        }

        public decimal Weight
        {
            get
            {
                return this.weightField;
            }
            set
            {
                this.weightField = value;
            }
        }

        public int TypeID
        {
            get
            {
                return this.typeID;
            }
            set
            {
                this.typeID = value;
            }
        }

        public string Tags
        {
            get
            {
                return this.tags;
            }
            set
            {
                this.tags = value;
            }
        }
    }
}
