/*
 * Holds one template record as plain mutable state: an integer id, a name, a background string
 * with its width and height, an item-content string and an integer IsAct value. Each get/set
 * property stores and returns its backing field unchanged, with no checks on any value.
 */
namespace BrineRio.Entity
{
    public class ExpressTemplate
    {
        private int tempId;
        private string name;
        private string backGround;
        private int backGroundWidth;
        private int backGroundHeight;
        private string itemContent;
        /// <summary>
        /// Plain int with no range enforced; a new instance starts at 0, as do the other int
        /// fields, so a zero width or height is accepted as given.
        /// </summary>
        private int isAct;

        public int TempID
        {
			get{ return tempId; }
			set{ tempId=value; }
		}

		public string Name
		{
            get { return name; }
            set { name = value; }
		}
        public string BackGround
        {
            get { return backGround; }
            set { backGround = value; }
        }
        public int BackGroundWidth
        {
            get { return backGroundWidth; }
            set { backGroundWidth = value; }
        }
        public int BackGroundHeight
        {
            get { return backGroundHeight; }
            set { backGroundHeight = value; }
        }
        public string ItemContent
        {
            get { return itemContent; }
            set { itemContent = value; }
        }
        public int IsAct
		{
            get { return isAct; }
            set { isAct=value; }
		}        
    }
}
