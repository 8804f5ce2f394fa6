/*
 * A category record with an ID, a Name and an int Level, each behind a pass-through property that
 * stores values without checks.
 */
namespace BrineRio.Entity
{
    public class RuleCategory
    {

        private int iDField;

        private string nameField;

        private int LevelField;

        public RuleCategory()
        {
        }

        /// <summary>
        /// Inside this constructor the parameter Level hides the Level property. The last
        /// assignment therefore stores the argument into LevelField rather than reading the
        /// property.
        /// </summary>
        public RuleCategory(int iD, string name, int Level)
        {
            this.iDField = iD;
            this.nameField = name;
            this.LevelField = Level;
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
        /// 规则分类名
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

        public int Level {
            get
            {
                return this.LevelField;
            }
            set
            {
                this.LevelField = value;
            }
        }

    }
}
