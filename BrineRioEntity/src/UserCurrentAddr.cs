/*
 * Holds one member address entry as plain mutable state: area name, detailed address, email, id,
 * mobile, name, nick name, post code, landline and user name. Each property returns and assigns
 * its backing field through this, with no trimming, format checks or required fields, so any
 * string, null or empty included, is stored as given.
 */
namespace BrineRio.Entity
{
    public class UserCurrentAddr
    {
        #region "字段"
        // 所属地区:
        private string areaNameField;
        // 详细地址:
        private string addressField;
        // 电子邮箱:
        private string emailField;
        // 自动编号:
        private int idField;
        // 手机:
        private string moblieField;
        // 姓名:
        private string nameField;
        // 昵称:
        private string nickNameField;
        // 邮编:
        private string postCodeField;
        // 固定电话:
        private string telField;
        // 会员名:
        private string userNameField;

        #endregion

        #region "公开属性"
        public string AreaName
        {
            get
            {
                return this.areaNameField;
            }
            set
            {
                this.areaNameField = value;
            }
        }

        public string Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        /// <summary>
        /// Email is stored as an arbitrary string; nothing here checks its format.
        /// </summary>
        public string Email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }

        /// <summary>
        /// Id is the only int property and starts at 0 on a new instance; all the other properties
        /// are strings that start as null.
        /// </summary>
        public int Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <summary>
        /// The property keeps the spelling Moblie, so code that refers to it must use that exact
        /// name.
        /// </summary>
        public string Moblie
        {
            get
            {
                return this.moblieField;
            }
            set
            {
                this.moblieField = value;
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

        public string NickName
        {
            get
            {
                return this.nickNameField;
            }
            set
            {
                this.nickNameField = value;
            }
        }

        /// <summary>
        /// PostCode is a string, so leading zeros survive and no numeric check is made.
        /// </summary>
        public string PostCode
        {
            get
            {
                return this.postCodeField;
            }
            set
            {
                this.postCodeField = value;
            }
        }

        /// <summary>
        /// Tel and Moblie are separate fields; neither is required, and both, one or neither may be
        /// set.
        /// </summary>
        public string Tel
        {
            get
            {
                return this.telField;
            }
            set
            {
                this.telField = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }
        #endregion
    }
}
