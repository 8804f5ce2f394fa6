/*
 * Carries one review record: UserName and IP strings, Title, Content, a Star value and a Date. It
 * also holds a Remark with its own RemarkDate, a ProductID, a ReviewTo int and three int flags,
 * IsDel, IsPass and IsRemark. Every property is a plain get/set over its field, and the
 * fourteen-argument constructor fills them all. No member validates or links the values, so, for
 * example, setting Remark does not change IsRemark or RemarkDate.
 */
using System;

namespace BrineRio.Entity
{
    public class ProductReview
    {

        private string contentField;

        private System.DateTime dateField;

        private int iDField;

        /// <summary>
        /// Kept as free text. The class does not parse or check it as an address.
        /// </summary>
        private string iPField;

        private int isDelField;

        private int isPassField;

        private int isRemarkField;

        private int productIDField;

        private string remarkField;

        /// <summary>
        /// A non-nullable DateTime, so it always holds some date. With the parameterless
        /// constructor that date is DateTime.MinValue until RemarkDate is assigned.
        /// </summary>
        private System.DateTime remarkDateField;

        private int reviewToField;

        /// <summary>
        /// A plain int with no range check, so any value is stored as given.
        /// </summary>
        private int starField;

        private string titleField;

        private string userNameField;

        public ProductReview() {
        }

        /// <summary>
        /// Arguments are copied in the order of the parameter list. date and remarkDate are both
        /// DateTime, and isDel, isPass, isRemark and productID are consecutive ints, so positional
        /// swaps compile without error.
        /// </summary>
        public ProductReview(string content, System.DateTime date, int iD, string iP, int isDel, int isPass, int isRemark, int productID, string remark, System.DateTime remarkDate, int reviewTo, int star, string title, string userName) {
            this.contentField = content;
            this.dateField = date;
            this.iDField = iD;
            this.iPField = iP;
            this.isDelField = isDel;
            this.isPassField = isPass;
            this.isRemarkField = isRemark;
            this.productIDField = productID;
            this.remarkField = remark;
            this.remarkDateField = remarkDate;
            this.reviewToField = reviewTo;
            this.starField = star;
            this.titleField = title;
            this.userNameField = userName;
        }

        public string Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }

        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }

        public int ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }

        public string IP {
            get
            {
                return this.iPField;
            }
            set
            {
                this.iPField = value;
            }
        }

        /// <summary>
        /// 状态：0未删除，1已删除，2已回收
        /// </summary>
        public int IsDel {
            get {
                return this.isDelField;
            }
            set {
                this.isDelField = value;
            }
        }

        /// <summary>
        /// 是否已审核
        /// </summary>
        public int IsPass {
            get {
                return this.isPassField;
            }
            set {
                this.isPassField = value;
            }
        }

        public int IsRemark {
            get {
                return this.isRemarkField;
            }
            set {
                this.isRemarkField = value;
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

        public string Remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }

        public System.DateTime RemarkDate {
            get {
                return this.remarkDateField;
            }
            set {
                this.remarkDateField = value;
            }
        }

        public int ReviewTo {
            get {
                return this.reviewToField;
            }
            set {
                this.reviewToField = value;
            }
        }

        public int Star {
            get {
                return this.starField;
            }
            set {
                this.starField = value;
            }
        }

        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }

        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
    }
}
