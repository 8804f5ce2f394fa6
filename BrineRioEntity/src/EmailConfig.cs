/*
 * Stores one mail-sending configuration: login name and password, server and SMTP strings, port,
 * reply address, send type, code, name, and IsDel and IsUsed integers, all as plain fields behind
 * get/set properties. Nothing here opens a connection or checks a value.
 */
namespace BrineRio.Entity
{
	public class EmailConfig
	{
		private string codeField;
		private int idField;
		private int isDelField;
		private int isUsedField;
		private string loginIDField;
		private string loginPassField;
		private string nameField;
		private int portField;
		private string revertEmailField;
		private string sendTypeField;
		private string sererField;
		private string smtpField;

		public EmailConfig()
		{
		}

		/// <summary>
		/// Twelve arguments in alphabetical order of name; code, loginID, loginPass, name,
		/// revertEmail, sendType, serer and smtp are all strings, so a misplaced string argument
		/// still compiles and lands in the wrong field.
		/// </summary>
		public EmailConfig(string code, int id, int isDel, int isUsed, string loginID, string loginPass, string name, int port, string revertEmail, string sendType, string serer, string smtp)
		{
			this.codeField = code;
			this.idField = id;
			this.isDelField = isDel;
			this.isUsedField = isUsed;
			this.loginIDField = loginID;
			this.loginPassField = loginPass;
			this.nameField = name;
			this.portField = port;
			this.revertEmailField = revertEmail;
			this.sendTypeField = sendType;
			this.sererField = serer;
			this.smtpField = smtp;
		}

		public string Code { 
			get { return this.codeField; } 
			set { this.codeField = value; }
		}
		
		public int Id { 
			get { return this.idField; } 
			set { this.idField = value; }
		}
		
		/// <summary>
		/// IsDel and IsUsed are separate ints set independently; the class does not tie one to the
		/// other.
		/// </summary>
		public int IsDel { 
			get { return this.isDelField; } 
			set { this.isDelField = value; }
		}
		
		public int IsUsed { 
			get { return this.isUsedField; } 
			set { this.isUsedField = value; }
		}
		
		public string LoginID { 
			get { return this.loginIDField; } 
			set { this.loginIDField = value; }
		}
		
		/// <summary>
		/// Kept as a plain string with no transformation; the getter returns exactly what was set.
		/// </summary>
		public string LoginPass { 
			get { return this.loginPassField; } 
			set { this.loginPassField = value; }
		}

		public string Name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}
		
		/// <summary>
		/// Any int is accepted, including values outside the 0 to 65535 TCP port range; nothing in
		/// this class constrains it.
		/// </summary>
		public int Port { 
			get { return this.portField; } 
			set { this.portField = value; }
		}
		
		public string RevertEmail { 
			get { return this.revertEmailField; } 
			set { this.revertEmailField = value; }
		}
		
		public string SendType { 
			get { return this.sendTypeField; } 
			set { this.sendTypeField = value; }
		}
		
		public string Serer { 
			get { return this.sererField; } 
			set { this.sererField = value; }
		}
		
		public string Smtp { 
			get { return this.smtpField; } 
			set { this.smtpField = value; }
		}
	}
}
