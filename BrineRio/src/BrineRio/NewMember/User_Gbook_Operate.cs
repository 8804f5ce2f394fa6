/*
 * Lets a logged-in member write a guestbook message and save it. On the first request, InitMenuID
 * fills the category radio list and InitPage prefills the email box from the member's record and
 * binds the member's orders to a repeater. On submit, GetSource copies the form fields, the login
 * name and the client address into a Gbook, which is inserted before the page redirects to the
 * manage page. The return button goes straight to that page. Errors in these steps are caught with
 * no further action, so a failed insert leaves the user on this page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Entity;
using Sample.Web.UI.Compatibility;
using BrineRio.Control;
using Resources;
namespace BrineRio.NewMember
{
    /// <summary>
    /// 增加留言
    /// </summary>
    public partial class User_Gbook_Operate : BrineRio.Web.UI.MemberPage
    {
        #region 页面变量定义

        /// <summary>
        /// Both buttons send the user to this page, after saving or when leaving.
        /// </summary>
        private const string strReturnPage = "User_Gbook_Manage.aspx";

        #endregion

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks keep the list items and form values in view state, so this setup runs only
            // once; rebinding on a postback would reset the chosen category before btnEdit_Click
            // reads it.
            if (!Page.IsPostBack)
            {
                InitMenuID();
                InitPage();
            }
        }

        /// <summary>
        /// 初始页面基础数据
        /// </summary>
        private void InitPage()
        {
            try
            {
                #region 常规留言初始化
                DataTable dt = DatabaseProvider.GetInstance().GetUserByName(this.LoginID);
                // The email box stays empty when no row matches LoginID.
                if (dt.Rows.Count != 0)
                {
                    this.txtEmail.Text = dt.Rows[0]["email"].ToString();
                }
                #endregion
                
                #region  订单留言
                // 订单留言初始化
                dt = DatabaseProvider.GetInstance().GetOrderByUserName(username);
                this.rptMyOrder.DataSource = dt;
                this.rptMyOrder.DataBind();
                #endregion
            }
            catch
            { }
        }

        /// <summary>
        /// 获取留言分类
        /// </summary>
        private void InitMenuID()
        {
            try
            {
                #region 常规留言分类
                // The "all" entry with value -1 is added first, so it always sits at index 0,
                // ahead of the categories from the database.
                ListItem item = new ListItem();
                item.Text = lblAll.Text;
                item.Value = "-1";
                // Clearing first keeps the list from holding duplicate entries if this method runs
                // again.
                this.rblMenuID.Items.Clear();
                this.rblMenuID.Items.Add(item);
                DataTable dt = DatabaseProvider.GetInstance().GetMenuByCode("lylx");
                foreach (DataRow drItem in dt.Rows)
                {
                    item = new ListItem();
                    item.Text = drItem["Name"].ToString();
                    item.Value = drItem["Code"].ToString();
                    this.rblMenuID.Items.Add(item);
                }
                #endregion
            }
            catch
            { }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 留言
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Gbook info = null;
                info = GetSource();
                DatabaseProvider.GetInstance().InsertGbook(info);
                // This is only reached when InsertGbook did not throw, so the user is sent to the
                // manage page only after a save.
                Response.Redirect(strReturnPage);
            }
            catch
            { }
        }
        
        /// <summary>
        /// 返回
        /// </summary>
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(strReturnPage);
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 获取留言
        /// </summary>
        /// <returns></returns>
        private Gbook GetSource()
        {
            Gbook info = new Gbook();
            try
            {
                info.UserName = LoginID;
                info.Title = txtTitle.Text.Trim();
                // SelectedValue is an empty string when no item is picked, and "-1" when the "all"
                // entry is picked.
                info.MenuID = rblMenuID.SelectedValue;
                info.Content = txtContent.Text.Trim();
                info.Telephone = txtTelphone.Value.Trim();
                info.Email = txtEmail.Text.Trim();
                // The IP stored is the client address the request reports.
                info.IP = Page.Request.UserHostAddress;
                
            }
            catch
            { }
            // If reading a control throws partway, the partly filled Gbook is still returned and
            // inserted.
            return info;
        }
        #endregion
    }
}
