/*
 * Manages the list of online tools: after the IsLogin check it binds them to a grid on first load,
 * sends add and edit to the Other_OnlineTool_Operate page, deletes the ids in CheckedIDS and logs
 * that, and moves a selected row up or down. Moving goes through the grid's MoveDate, which fills
 * an id string that MoveDataByStr then saves for the Web_OnlineTool table. After a move, the page
 * index and the checked row are restored from hidden fields and ViewState.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Control;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

using Resources;

namespace BrineRio.Admin
{
	/// <summary>
	/// 鍦ㄧ嚎宸ュ叿
	/// </summary>
	public partial class Other_OnlineTool_Manage : AdminPage
	{
		#region OnLoad 鍔犺浇

		protected System.Web.Profile.DefaultProfile Profile
		{
			get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
		}
		
		protected System.Web.HttpApplication ApplicationInstance
		{
			get{return Context.ApplicationInstance;}
		}
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 鍦ㄨ繖閲岄」鍐呭鍟婏紒
			IsLogin();   //鍒ゆ柇鐢ㄦ埛鏄惁宸茬粡鐧诲綍锛堢鐞嗗憳鐧诲綍
			if (!IsPostBack)
			{
				BindData();
			}
		}
    
		
		#endregion

		#region GridView 鍒楄〃澶勭悊

		private void BindData()
		{
            DataView dv = DatabaseProvider.GetInstance().GetOnlineTool().DefaultView;
            
			GridViewShow.DataSource = dv;
			GridViewShow.DataBind();
		}

		protected void btnAdd_Click(object sender, EventArgs e)
		{
            Response.Redirect("Other_OnlineTool_Operate.aspx");
		}

        protected void btnEdit_Click(object sender, EventArgs e)
        {

            Response.Redirect("Other_OnlineTool_Operate.aspx?id=" + CheckedIDS.Value);
        }

		protected void btnDel_Click(object sender, EventArgs e)
		{
            string str = CheckedIDS.Value;
			DatabaseProvider.GetInstance().DeleteOnlineTool(str);
			RecordAdminLog("Del", "ID={" + str + "}");
			BindData();
		}

		
		/// <summary>
		/// Only the exact string "0" maps to Resource.No; any other value, including an empty
		/// string, maps to Resource.Yes.
		/// </summary>
		public string FormatStatus(string status)
		{
			string JS = string.Empty;
			if(status == "0")
				JS = Resource.No;
			else
				JS = Resource.Yes;
			return JS;

		}


		protected void btnUp_Click(object sender, EventArgs e)
		{
			SaveOrderChange("up");
		}

		protected void btnDown_Click(object sender, EventArgs e)
		{
			SaveOrderChange("down");
		}

		private void SaveOrderChange(string direct)
		{
			// Kept in ViewState so the same row can be checked again after the grid is rebound
			// below.
			this.ViewState["CheckedID"] = CheckedIDS.Value;
			string lstID=string.Empty;
			try
			{
				GridViewShow.SetViewStatePageIndex(int.Parse(PageIndex.Value));
				GridViewShow.MoveDate(CheckedIDS.Value,direct,ref lstID);
				GridViewShow.ReBind();
			}
			catch {}
			BindData();
			DatabaseProvider.GetInstance().MoveDataByStr(lstID, "Web_OnlineTool");
			GridViewShow.PageIndex=int.Parse(PageIndex.Value);
			// Zero-based index of the last page, e.g. PageCount 3 gives "2".
			MaxPageIndex.Value=(GridViewShow.PageCount-1).ToString();
			if(this.ViewState["CheckedID"]!=null)
			{
				for(int i=0;i<GridViewShow.Rows.Count;i++)
				{
					HtmlInputCheckBox C=(HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
					if(C.Value==ViewState["CheckedID"].ToString())
					{
						C.Checked=true;
					}
				}				
			}
		}
		#endregion
	}
}
