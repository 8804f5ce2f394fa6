/*
 * Holds one role record: ID, Name, a Short string, a Creator string, a CreateDate and an IsDel int
 * flag. All properties are direct accessors and the six-argument constructor sets every field.
 * CreateDate is not filled in automatically, so callers supply it.
 */
using System;

namespace BrineRio.Entity
{
    /// <summary>
    /// 角色实体类
    /// </summary>
    public class Role
    {

        /// <summary>
        /// A non-nullable DateTime. After the parameterless constructor it reads DateTime.MinValue
        /// until a date is assigned.
        /// </summary>
        private System.DateTime createDateField;

        private string creatorField;

        private int iDField;

        private string nameField;

        private string shortField;

        private int isDelField;

        public Role()
        {
        }

        public Role(System.DateTime createDate, string creator, int iD, string name, string @short, int isDel)
        {
            this.createDateField = createDate;
            this.creatorField = creator;
            this.iDField = iD;
            this.nameField = name;
            this.shortField = @short;
            this.isDelField = isDel;
        }

        public System.DateTime CreateDate
        {
            get
            {
                return this.createDateField;
            }
            set
            {
                this.createDateField = value;
            }
        }

        public string Creator
        {
            get
            {
                return this.creatorField;
            }
            set
            {
                this.creatorField = value;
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

        public string Short
        {
            get
            {
                return this.shortField;
            }
            set
            {
                this.shortField = value;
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
    }
}
