/*
 * Serves the admin form that adds or edits an ad category. A missing id query value means add
 * mode; any other id loads that category and swaps the Add button for Edit. Both click handlers
 * reject a parent ID other than 0 that has no matching category. They then build the entity in
 * GetInfo, which derives the tree level and ancestor path from the parent row, before saving,
 * logging and showing the success links.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
	public partial class Advertisement_AdsCategory_Operate : AdminPage
	{
	    protected DefaultProfile Profile
	    {
	        get { return (DefaultProfile)Context.Profile; }
	    }
	    protected HttpApplication ApplicationInstance
	    {
	        get
	        {
	            return Context.ApplicationInstance;
	        }
	    }
	    public string id="";
	
		protected void Page_Load(object sender, EventArgs e)
		{
			// A missing id becomes "0", which every later check treats as add mode.
			id = Request.QueryString["id"]==null?"0":Request.QueryString["id"];
			if(!IsPostBack)
			{
				if(id!="0")
				{
					BindData();
					// Only in edit mode: hides Add and shows Edit, so each mode posts to its own
					// handler.
					FormatStatus();
				}
			}
		}

		//格式化状态
		private void FormatStatus()
		{
			btnAdd.Visible=false;
			btnEdit.Visible=true;
		}
		
		//编辑时绑定数据
		private void BindData()
		{
			DataView dataView=DatabaseProvider.GetInstance().GetAdsCategoryById(id).DefaultView;
			txtName.Text=dataView[0]["Name"].ToString();
			txtHeadID.Text=dataView[0]["HeadID"].ToString();
			txtDescription.Text=dataView[0]["Description"].ToString();
		}
		
		//添加_Click
		protected void btnAdd_Click(object sender, EventArgs e)
		{
			// Parent 0 means top level and skips the existence check.
			if(txtHeadID.Text.Trim()!="0")
			{
				DataTable tal=DatabaseProvider.GetInstance().GetAdsCategoryById(txtHeadID.Text.Trim());
				if(tal.Rows.Count==0)
				{
					utils.JsAlert("上级类别ID："+txtHeadID.Text+" 不存在！");
					return;
				}
			}
			
			AdsCategory ads=GetInfo();
			string sId;
			// OrderID comes from GetInsertID on the OrderID column; a result of "-32768" or empty
			// is stored as 0.
			sId=DatabaseProvider.GetInstance().GetInsertID("Web_AdsCategory","OrderID");
			if (sId=="-32768"||sId=="")
			{
				sId="0";
			}
			ads.OrderID=System.Convert.ToInt32(sId);
			DatabaseProvider.GetInstance().InsertAdsCategory(ads);
			RecordAdminLog("Add","ID={"+DatabaseProvider.GetInstance().GetInsertID("Web_AdsCategory")+"}");
			utils.ShowSuccess(new string[]{Resources.Resource.GoOnADD,"Advertisement_AdsCategory_Operate.aspx",Resources.Resource.ReturnList,"Advertisement_AdsCategory_Manage.aspx"});
		}
		
		//编辑_Click
		protected void btnEdit_Click(object sender, EventArgs e)
		{
			if(txtHeadID.Text.Trim()!="0")
			{
				DataTable tal=DatabaseProvider.GetInstance().GetAdsCategoryById(txtHeadID.Text.Trim());
				if(tal.Rows.Count==0)
				{
					utils.JsAlert("上级类别ID："+txtHeadID.Text+" 不存在！");
					return;
				}
			}
			// Updates by the query-string id with level and family derived again from the current
			// parent, so moving a category recomputes its own path.
			DatabaseProvider.GetInstance().UpdateAdsCategory(id,GetInfo());
			RecordAdminLog("Edit","ID={"+id+"}");
			utils.ShowSuccess(new string[]{Resources.Resource.GoOnEdit,"Advertisement_AdsCategory_Operate.aspx?id="+id,Resources.Resource.ReturnList,"Advertisement_AdsCategory_Manage.aspx"});
		}
		
		//处理广告类别
		private AdsCategory GetInfo()
		{
		    // A top-level category keeps level 0 and an empty prefix; otherwise level is the
		    // parent's level plus one and the prefix is the parent's family. Example: a root saved
		    // with HeadID 0 gets Family "0,"; a child of root 5 then gets level 1 and Family
		    // "0,5,".
		    int _level=0;
		    string _family=string.Empty;
		    if(txtHeadID.Text.Trim()!="0")
		    {
		        DataTable HeadTable=DatabaseProvider.GetInstance().GetAdsCategoryById(txtHeadID.Text.Trim());
    		    if(HeadTable.Rows.Count>0)
		        {
		            _level=int.Parse(HeadTable.Rows[0]["level"].ToString())+1;
		            _family=HeadTable.Rows[0]["family"].ToString();
		        }
		    }
			AdsCategory ads = new AdsCategory();
			ads.Name=utils.CheckStr(txtName.Text);
			// int.Parse throws if the parent ID text is not an integer.
			ads.HeadID=int.Parse(txtHeadID.Text.Trim());
			ads.Level=_level;
			ads.Family=_family+txtHeadID.Text.Trim()+",";
			ads.Description=utils.CheckStr(txtDescription.Text);
			return ads;
		}
	}
}
