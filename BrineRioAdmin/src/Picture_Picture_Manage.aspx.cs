/*
 * Lists picture-library images, optionally filtered by the category dropdown. The list is bound
 * again after a category change and after a delete of the checked pictures.
 */
using System;
using System.Data;
using BrineRio.Common;
using BrineRio.Data;

namespace BrineRio.Admin
{
	/// <summary>
	/// 图片库：按分类列出图片，打开上传窗口（upload/Template_Picture_Upload_Dialog.aspx?sys=1），删除
	/// </summary>
	public partial class Picture_Picture_Manage : BrineRio.Web.UI.AdminPage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			if (!IsPostBack)
			{
				// The first item, "select all", has value "", which BindData reads as "no filter".
				utils.BindSelect(ddlCategory, DatabaseProvider.GetInstance().GetPictureCategoryAll().DefaultView, Resources.Resource.SelectAll, "");
				BindData();
			}
		}

		private void BindData()
		{
			// For example, "" loads every picture, and a category id such as "3" searches with an
			// empty name and that category.
			DataTable dt = ddlCategory.SelectedValue == "" ? DatabaseProvider.GetInstance().GetPictureAll() : DatabaseProvider.GetInstance().GetPictureSearch("", ddlCategory.SelectedValue);
			GridViewShow.DataSource = dt.DefaultView;
			GridViewShow.DataBind();
		}

		protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
		{
			BindData();
		}

		protected void btnDel_Click(object sender, EventArgs e)
		{
			// The checked-ID string is passed to the delete and to the log as received.
			DatabaseProvider.GetInstance().DeletePicture(CheckedIDS.Value);
			RecordAdminLog("Del", "ID={" + CheckedIDS.Value + "}");
			BindData();
		}
	}
}
