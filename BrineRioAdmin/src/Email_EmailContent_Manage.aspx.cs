/*
 * Shows all e-mail contents in a grid with a category filter, and supports search, add and edit
 * through the operate page, and deletion of the checked rows. Deletion skips any id that has a
 * Content entry in ../Config/EmailContent.config, so those contents stay; only the remaining ids
 * are deleted and logged. FormartStatus is a public helper that turns a status code into a display
 * label.
 */
#region Using Directives
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
#endregion

using BrineRio.Common;

using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Template;
using BrineRio.EmailSend;


/// <summary>
/// 邮件的所有内容显示
/// 点击增加，跳转到邮件内容增加编辑操作界面
/// 提供邮件的编辑与删除功能
/// </summary>

namespace BrineRio.Admin
{
	/// <summary>
	/// 邮件内容管理页面类
	/// </summary>
	public partial class Email_EmailContent_Manage: BrineRio.Web.UI.AdminPage
	{		
	
		#region Page_Load
		/// <summary>
		/// Page_Load
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			base.IsLogin();
			if(!this.IsPostBack)
			{
				this.BindData();
			}
		}
		#endregion

		#region BindData
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			DataView dv = DatabaseProvider.GetInstance().GetEmailContent().DefaultView;
			this.GridViewShow.DataSource = dv;
			this.GridViewShow.DataBind();						

			dv = DatabaseProvider.GetInstance().GetEmailCategory().DefaultView;
			
			// The category list gets a leading '全部' item with value 0, which btnSearch passes on
			// as the category id when no category is picked.
			utils.BindSelect(ddlCategoryId, dv, "全部", "0");
		}
		#endregion

		#region btnAdd_Click
		protected void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Email_EmailContent_Operate.aspx");
		}
		#endregion

		#region btnEdit_Click
		protected void btnEdit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Email_EmailContent_Operate.aspx?id=" + this.CheckedIDS.Value);
		}
		#endregion

		#region btnDel_Click
		protected void btnDel_Click(object sender, System.EventArgs e)
		{
			string IDS = this.CheckedIDS.Value;
			// CheckedIDS holds comma-separated ids, so '3,7,12' gives three entries; an empty
			// value gives a single empty entry.
			string[] ContentIDs = IDS.Split(',');
			
			//判断是否包含默认内容,有默认内容不删除 
			string physicalPath = Server.MapPath("../Config/EmailContent.config");
			
			XmlDocument doc = new XmlDocument();
			doc.Load(physicalPath);

			string EmailContentString = "";

			for(int i =0;i < ContentIDs.Length; i++)
			{
						
				// The id is trimmed for the lookup, but the untrimmed value goes into the delete
				// list. For example, with ids '3,7' and a Content entry with Id='7' in the config,
				// the list becomes '3'.
				XmlNode node = doc.SelectSingleNode("EmailContent/Content[@Id='"+ContentIDs[i].Trim()+"']");
				if(node == null)
					EmailContentString = (EmailContentString == "")? ContentIDs[i] : EmailContentString + "," + ContentIDs[i] ;			

			}

			// An empty list, from no selection or from only configured ids, skips both the delete
			// and the log entry, but the grid is still rebound.
			if(EmailContentString != "")
			{
				DatabaseProvider.GetInstance().DeleteEmailContent(EmailContentString);
				this.RecordAdminLog("Del","ID={"+EmailContentString+"}");  //记录日志
			}			
			
			this.BindData();				
		}
		#endregion

		#region btnSearch_Click
		protected void btnSearch_Click(object sender, System.EventArgs e)
		{
			string title = utils.CheckStr(this.txtTitle.Text);
			string categoryId = this.ddlCategoryId.SelectedValue;

			DataView dv = DatabaseProvider.GetInstance().GetEmailContentSearch(title,categoryId).DefaultView;
			GridViewShow.DataSource = dv;
			GridViewShow.DataBind();
		}
		#endregion

		#region FormartStatus
		/// <summary>
		/// Only the exact string '1' maps to '已启用'; any other value, including null or empty, gives
		/// '未启用'.
		/// </summary>
		public string FormartStatus(string status)
		{
			string statusResult = string.Empty;

			if(status == "1")
			{
				statusResult = "已启用";
				return statusResult;
			}
			else
			{
				statusResult = "未启用" ;
				return statusResult;
			}
				
		}
		#endregion
	}
}
