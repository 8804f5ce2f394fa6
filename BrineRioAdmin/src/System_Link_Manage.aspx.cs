/*
 * Lists links in a grid with search, add, edit, delete and move up or down. The selected row ids
 * arrive in the CheckedIDS hidden field and the grid page in PageIndex. Add and edit redirect to
 * the operate page, while delete and reorder change the database and then refresh the grid. The
 * public formatting helpers turn stored codes into display text, image paths and a CSS display
 * value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Resources;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Config;

namespace BrineRio.Admin
{
    public partial class System_Link_Manage : BrineRio.Web.UI.AdminPage
    {
        #region Page level event handler

		/// <summary>
        /// 页面加载事件处理 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
            IsLogin();//check session

			if (!IsPostBack) 
			{
				BindData();
                // Each Insert at index 0 pushes the earlier items down, and Items[0].Value then
                // sets the new item's value. The final order is SelectAll ("2"), TypeText ("0"),
                // TypeImg ("1").
                ddlLinkTypeID.Items.Insert(0,Resources.Resource.TypeImg);
                ddlLinkTypeID.Items[0].Value = "1";
                ddlLinkTypeID.Items.Insert(0, Resources.Resource.TypeText);
                ddlLinkTypeID.Items[0].Value = "0";
                ddlLinkTypeID.Items.Insert(0, Resources.Resource.SelectAll);
                ddlLinkTypeID.Items[0].Value = "2";
			}
		}
		#endregion

        #region Custom methods 绑定友情链接信息

		private void BindData()
		{
			DataView dv = DatabaseProvider.GetInstance().GetLink().DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
		}

        /// <summary>
        /// 添加触发事件处理,Response.Redirect跳转到增加页面
        /// </summary>
        /// <param name="sender">添加按钮</param>
        /// <param name="e">和添加有关的事件参数</param>
		protected void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("System_Link_Operate.aspx" );
		}

		/// <summary>
        /// 修改触发事件处理，Response.Redirect修改页面(添加ID参数)
		/// </summary>
        /// <param name="sender">修改按钮</param>
        /// <param name="e">和修改有关的事件参数</param>
		protected void btnEdit_Click(object sender, System.EventArgs e)
		{
			// The whole CheckedIDS value is passed as id, so the edit page receives whatever
			// selection string that field holds.
			Response.Redirect("System_Link_Operate.aspx?id=" + CheckedIDS.Value.ToString() + ""); //跳转到修改页面
		}

		/// <summary>
        /// 点击删除按钮事件处理
		/// </summary>
        /// <param name="sender">删除按钮</param>
        /// <param name="e">和删除按钮单击有关的事件参数</param>
		protected void btnDel_Click(object sender, System.EventArgs e)
		{
			string del_IDS = CheckedIDS.Value.ToString();
			// Deletion, logging and the grid update all use the same id string, and GetLink is not
			// queried again here.
			DatabaseProvider.GetInstance().DeleteLink(del_IDS);
            RecordAdminLog("Del", "ID={" + del_IDS + "}");
            GridViewShow.DeleteDataView(del_IDS);
            //重新绑定数据
            GridViewShow.ReBind();
		}

		/// <summary>
        /// 移动上下触发的事件函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnUp_Click(object sender, System.EventArgs e) 
		{
			SaveOrderChange("up"); 
		}

		protected void btnDown_Click(object sender, System.EventArgs e) 
		{
			SaveOrderChange("down"); 
		}

		private void SaveOrderChange(string direct) 
		{
			// The selected id is kept so its row can be checked again after the grid is rebound,
			// because rebinding recreates the rows.
			this.ViewState["CheckedID"]  =  CheckedIDS.Value.ToString();

            DatabaseProvider.GetInstance().MoveData(CheckedIDS.Value.ToString(), direct, "Web_Link");
			// The page index comes from the hidden field so the grid stays on the page being
			// viewed; int.Parse throws if the field is empty.
			GridViewShow.PageIndex = int.Parse(PageIndex.Value.ToString());
			BindData();

			// Example: 3 pages stores "2", which is the last zero-based page index.
			MaxPageIndex.Value = (GridViewShow.PageCount - 1).ToString();

			if (this.ViewState["CheckedID"] !=  null) 
			{
				for (int i=0; i < GridViewShow.Rows.Count; i++) 
				{
					// Cell 1 is compared with the whole stored value, so only a single selected id
					// can match and be checked again.
					if (GridViewShow.Rows[i].Cells[1].Text == this.ViewState["CheckedID"].ToString()) 
					{
						HtmlInputCheckBox checkbox = (HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
						checkbox.Checked = true;
					}
				}
			}
		}
		#endregion

        protected void btnSearch_Click(object sender, System.EventArgs e)
        {
            string title = utils.CheckStr(txtName.Text);
            // For a DropDownList, Text is the selected value: "2" for all, "0" for text and "1"
            // for image.
            string linkType = ddlLinkTypeID.Text;
            DataView dv = DatabaseProvider.GetInstance().GetLinkSearch(title, linkType).DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        /// <summary>
        /// 根据status和formattag返回图片来源或链接类型的显示文字
        /// </summary>
        /// <param name="status">状态值</param>
        /// <param name="formattag">格式化类型</param>
        /// <returns></returns>
        public string FormartStatus(string status, string formattag)
        {
            string str = string.Empty;
            // formattag "0" chooses image-source wording and any other value chooses link-type
            // wording. Example: ("1","0") gives ImageRemote and ("1","5") gives TypeImg.
            if (formattag == "0")
            {
                if (status == "0")
                {
                    str = Resources.Resource.ImageLocal.ToString();
                    return str;
                }
                else
                {
                    str = Resources.Resource.ImageRemote.ToString();
                    return str;
                }
            }
            else
            {
                if (status == "0")
                {
                    str = Resources.Resource.TypeText.ToString();
                    return str;
                }
                else
                {
                    str = Resources.Resource.TypeImg.ToString();
                    return str;
                }
            }
        }

        /// <summary>
        /// 根据链接类型格式化图片地址
        /// </summary>
        /// <param name="LinkType"></param>
        /// <param name="Src"></param>
        /// <returns></returns>
        public string ForamtSrc(string LinkType, string Src)
        {
            string str = "";
            // Example: type "0" with "upload/a.gif" gives "../upload/a.gif". Type "1" returns the
            // source unchanged, and any other type gives an empty string.
            if (LinkType.Trim() == "0")
            {
                str = "../" + Src;
            }
            else if (LinkType.Trim() == "1")
            {
                str = Src;
            }
            else
            {
            }

            return str;
        }

        public string SetSrcVisible(string IsImgType)
        {
            // Only "1", after trimming, shows the element; every other value hides it.
            if (IsImgType.Trim() == "1")
            {
                return "display:block;";
            }
            else
            {
                return "display:none;";
            }
        }
    }
}
