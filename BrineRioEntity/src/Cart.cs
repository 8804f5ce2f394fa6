/*
 * A serializable record for one cart line. It holds product and category ids, name and number,
 * property ids and text, counts, prices, score values, weight, and ids for the activity, group
 * buy, snatch, wholesale and fitting product. There is no logic: each property reads and writes
 * one private field, and the only constructor sets nothing. Totals, scores and ids are stored as
 * given, so whoever fills a Cart must keep related values consistent.
 */
using System;

namespace BrineRio.Entity
{
    /// <summary>
    /// Every field is a value type or a string, and those types are serializable, so the whole
    /// object can be serialized as a unit.
    /// </summary>
    [Serializable]
    public class Cart
    {
        /// <summary>
        /// The id fields default to 0 and accept any int.
        /// </summary>
        private int activityIDField;

        private int categoryIDField;

        private string categoryNameField;

        private int countField;

        /// <summary>
        /// A non-nullable DateTime, so an unset Date reads as DateTime.MinValue rather than null.
        /// </summary>
        private System.DateTime dateField;

        private int fittingProductIDField;

        private int groupBuyIDField;

        /// <summary>
        /// Held as a string, not System.Guid, so its format is never checked.
        /// </summary>
        private string gUIDField;

        private int iDField;

        private int isChangeSaleField;

        private int isEntityField;

        private int isFittingField;

        /// <summary>
        /// IsScore, Score and UseScore are stored independently; changing one never adjusts
        /// another.
        /// </summary>
        private int isScoreField;

        /// <summary>
        /// The price fields default to 0 and are not linked. A line with Count 3 and MemberPrice 10
        /// does not get TotlePrice 30 by itself; the caller must set it.
        /// </summary>
        private decimal marketPriceField;

        private decimal memberPriceField;

        private decimal totlePriceField;

        private string nameField;

        private string numberField;

        private decimal orderPriceField;

        private int productIDField;

        /// <summary>
        /// The property ids and their display text are separate strings, and nothing keeps them in
        /// step.
        /// </summary>
        private string propertysIDField;

        private string propertysTextField;

        private int scoreField;

        private int snatchIDField;

        private string srcField;

        private string userNameField;

        private int useScoreField;

        /// <summary>
        /// A decimal that starts at 0 and is not scaled by Count here.
        /// </summary>
        private decimal weightField;

        private int wholeSaleIDField;
        /// <summary>
        /// A separate int from productIDField. Setting one never updates the other.
        /// </summary>
        private int trueProductIdField;

        /// <summary>
        /// Sets nothing: strings start null, numbers start at 0, and Date starts at
        /// DateTime.MinValue.
        /// </summary>
        public Cart()
        {
        }

        public int ActivityID
        {
            get
            {
                return activityIDField;
            }
            set
            {
                activityIDField = value;
            }
        }

        public int CategoryID
        {
            get
            {
                return categoryIDField;
            }
            set
            {
                categoryIDField = value;
            }
        }

        public string CategoryName
        {
            get
            {
                return categoryNameField;
            }
            set
            {
                categoryNameField = value;
            }
        }

        public int Count
        {
            get
            {
                return countField;
            }
            set
            {
                countField = value;
            }
        }

        public System.DateTime Date
        {
            get
            {
                return dateField;
            }
            set
            {
                dateField = value;
            }
        }

        public int FittingProductID
        {
            get
            {
                return fittingProductIDField;
            }
            set
            {
                fittingProductIDField = value;
            }
        }

        public int GroupBuyID
        {
            get
            {
                return groupBuyIDField;
            }
            set
            {
                groupBuyIDField = value;
            }
        }

        public string GUID
        {
            get
            {
                return gUIDField;
            }
            set
            {
                gUIDField = value;
            }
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

        public int IsChangeSale
        {
            get
            {
                return isChangeSaleField;
            }
            set
            {
                isChangeSaleField = value;
            }
        }

        public int IsEntity
        {
            get
            {
                return isEntityField;
            }
            set
            {
                isEntityField = value;
            }
        }

        public int IsFitting
        {
            get
            {
                return isFittingField;
            }
            set
            {
                isFittingField = value;
            }
        }

        public int IsScore
        {
            get
            {
                return isScoreField;
            }
            set
            {
                isScoreField = value;
            }
        }

        public decimal MarketPrice
        {
            get
            {
                return marketPriceField;
            }
            set
            {
                marketPriceField = value;
            }
        }

        public decimal MemberPrice
        {
            get
            {
                return memberPriceField;
            }
            set
            {
                memberPriceField = value;
            }
        }

        /// <summary>
        /// A stored value, not computed from Count and the unit prices.
        /// </summary>
        public decimal TotlePrice
        {
            get
            {
                return totlePriceField;
            }
            set
            {
                totlePriceField = value;
            }
        }

        public string Name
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

        public string Number
        {
            get
            {
                return numberField;
            }
            set
            {
                numberField = value;
            }
        }

        public decimal OrderPrice
        {
            get
            {
                return orderPriceField;
            }
            set
            {
                orderPriceField = value;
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

        public string PropertysID
        {
            get
            {
                return propertysIDField;
            }
            set
            {
                propertysIDField = value;
            }
        }

        public string PropertysText
        {
            get
            {
                return propertysTextField;
            }
            set
            {
                propertysTextField = value;
            }
        }

        public int Score
        {
            get
            {
                return scoreField;
            }
            set
            {
                scoreField = value;
            }
        }

        public int SnatchID
        {
            get
            {
                return snatchIDField;
            }
            set
            {
                snatchIDField = value;
            }
        }

        public string Src
        {
            get
            {
                return srcField;
            }
            set
            {
                srcField = value;
            }
        }

        public string UserName
        {
            get
            {
                return userNameField;
            }
            set
            {
                userNameField = value;
            }
        }

        public int UseScore
        {
            get
            {
                return useScoreField;
            }
            set
            {
                useScoreField = value;
            }
        }

        public decimal Weight
        {
            get
            {
                return weightField;
            }
            set
            {
                weightField = value;
            }
        }

        public int WholeSaleID
        {
            get
            {
                return wholeSaleIDField;
            }
            set
            {
                wholeSaleIDField = value;
            }
        }
        
        /// <summary>
        /// Independent of ProductID. Both can hold different ids at the same time.
        /// </summary>
        public int TrueProductId
        {
            get
            {
                return trueProductIdField;
            }
            set
            {
                trueProductIdField = value;
            }
        }
        
    }
}
