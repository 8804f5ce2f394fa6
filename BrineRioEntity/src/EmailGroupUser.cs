/*
 * Links a user name to an email group by the group's integer id; two plain fields and no logic.
 */
namespace BrineRio.Entity
{
	public class EmailGroupUser
	{
		private int groupIDField;
		private string userNameField;

		public EmailGroupUser()
		{
		}

		/// <summary>
		/// Stores both values unchanged.
		/// </summary>
		public EmailGroupUser(int groupID, string userName)
		{
			this.groupIDField = groupID;
			this.userNameField = userName;
		}

		public int GroupID { 
			get { return this.groupIDField; } 
			set { this.groupIDField = value; }
		}
		
		public string UserName { 
			get { return this.userNameField; } 
			set { this.userNameField = value; }
		}
	}
}
