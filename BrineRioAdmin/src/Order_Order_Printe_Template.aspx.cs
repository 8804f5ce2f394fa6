/*
 * Lets an admin view and edit the order print template. On the first, non-postback request it
 * fills the text box from the "PrintTemplate" node. On save it loads BaseConfig.xml from the
 * configured virtual path, writes the text box into that node, saves the file and sends a script
 * that alerts success and reloads the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BrineRio.Admin
{
    /// <summary>
    /// 订单打印模板设置
    /// </summary>
    public class Order_Order_Printe_Template : System.Web.UI.Page
    {
        #region 页面控件的声明
        protected Label lblAdd;
        protected TextBox txtContent;
        protected Button btnAdd;
        protected UserControl PageBottom;
        protected HtmlForm form1;
        #endregion

        #region 字段
        #endregion

        #region 构造函数
        public Order_Order_Printe_Template()
        {
        }
        #endregion

        #region 属性

        /// <summary>
        /// 适配器
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // The "as" cast gives null instead of throwing when the context profile is not a
                // DefaultProfile.
                return Context.Profile as System.Web.Profile.DefaultProfile;
            }
        }
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
        #endregion
        //---------------------------------------------------------

        #region 函数

        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The login check runs on every request, postbacks included, before any data is bound.
            new BrineRio.Web.UI.AdminPage().IsLogin();
            // Binding only on the first request keeps the user's edited text from being
            // overwritten before btnAdd_Click reads it.
            if (!IsPostBack)
                bindData();
        }

        /// <summary>
        /// 保存模板
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
            string xmlPath = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "BaseConfig.xml";
            string systemPath = System.Web.HttpContext.Current.Server.MapPath(xmlPath);
            // This stays false if Load, WriteSingleNode or Save throws, so no success script is
            // sent after a failure.
            bool saved = false;
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(systemPath);
                // This changes only the in-memory document; nothing reaches disk until the Save on
                // the next line.
                BrineRio.Data.DatabaseProvider.GetInstance().WriteSingleNode(doc, "PrintTemplate", this.txtContent.Text);
                doc.Save(systemPath);
                saved = true;
            }
            catch (Exception ex)
            {
                BrineRio.Common.utils.ShowErrorPage(ex);
            }
            finally
            {
                // finally also runs after the catch, so this flag is what separates success from
                // failure here.
                if (saved)
                    Response.Write("<script>alert('模板保存成功');location.href='Order_Order_Printe_Template.aspx';</script>");
            }
        }

        /// <summary>
        /// 绑定
        /// </summary>
        private void bindData()
        {
            txtContent.Text = BrineRio.Data.DatabaseProvider.GetInstance().ReadSingleNode("PrintTemplate");
        }
        #endregion
    }
}
