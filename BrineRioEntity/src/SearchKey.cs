/*
 * Holds one keyword entry: its Name, a Count, an int Type and two int flags, IsDel and IsShow.
 * Every property reads or writes its field with no checks, and the six-argument constructor sets
 * them all.
 */
using System;

namespace BrineRio.Entity
{
    /// <summary>
    /// 搜索关键词
    /// </summary>
    public class SearchKey
    {

        /// <summary>
        /// Count is a plain settable int that the class never increments. Callers that track usage
        /// must read it, add to it and write it back themselves.
        /// </summary>
        private int countField;

        private int iDField;

        private int isDelField;

        private int isShowField;

        private string nameField;

        private int typeField;

        public SearchKey() {
        }

        /// <summary>
        /// Every parameter except name is int, and count, iD, isDel and isShow come first. Swapping
        /// any of these compiles silently, so the listed order must be kept.
        /// </summary>
        public SearchKey(int count, int iD, int isDel, int isShow, string name, int type) {
            this.countField = count;
            this.iDField = iD;
            this.isDelField = isDel;
            this.isShowField = isShow;
            this.nameField = name;
            this.typeField = type;
        }

        public int Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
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

        public int IsDel {
            get {
                return this.isDelField;
            }
            set {
                this.isDelField = value;
            }
        }

        public int IsShow {
            get {
                return this.isShowField;
            }
            set {
                this.isShowField = value;
            }
        }

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public int Type
        {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
}
