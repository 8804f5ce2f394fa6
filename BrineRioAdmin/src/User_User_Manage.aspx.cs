/*
 * Member list page that binds GridViewShow to GetUserSearch, filtered by the trimmed text of
 * txtName; it binds once on the first request and again on each search click.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using BrineRio.Data;
    using BrineRio.Web.UI;

    /// <summary>
    /// 会员列表：按会员名查找，每行链接到编辑、冻结、积分、地址和卡片页面
    /// </summary>
    public partial class User_User_Manage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            // The second search argument is always passed as an empty string here.
            DataTable dt = DatabaseProvider.GetInstance().GetUserSearch(txtName.Text.Trim(), "");
            GridViewShow.DataSource = dt.DefaultView;
            GridViewShow.DataBind();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            BindData();
        }
    }
}
