/*
 * Stores one rule as a Name and a Value string, with an ID and an int Categoryid. The class only
 * holds the strings; it does not parse or evaluate Value.
 */
namespace BrineRio.Entity
{
    /// <summary>
    /// 规则计算
    /// </summary>
    public class Rule
    {

        private int categoryidField;

        private int iDField;

        private string nameField;

        private string valueField;

        public Rule()
        {
        }

        public Rule(int categoryid, int iD, string name, string value)
        {
            this.categoryidField = categoryid;
            this.iDField = iD;
            this.nameField = name;
            this.valueField = value;
        }

        /// <summary>
        /// Spelled Categoryid with a lower-case i, unlike the ID-style names elsewhere. Code that
        /// looks members up by name must use this exact spelling.
        /// </summary>
        public int Categoryid
        {
            get
            {
                return this.categoryidField;
            }
            set
            {
                this.categoryidField = value;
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

        /// <summary>
        /// 字段名称
        /// </summary>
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
        /// 规则值
        /// </summary>
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
