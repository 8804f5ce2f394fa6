namespace BrineRio.Admin
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using BrineRio.Entity;
    using BrineRio.Control;
    using BrineRio.Config;
    using BrineRio.Data;
    using BrineRio.Common;
    using BrineRio.Web.UI;

    /// <summary>
    /// Lists product packages, searches them by name, and deletes the ids checked in the grid.
    /// </summary>
    public class Promotions_ProductPackage_Manage : AdminPage
    {
        /// <summary>
        /// Add and edit use the same page. Edit adds "?id=" with the checked ids.
        /// </summary>
        private const string strAddPage = "Promotions_ProductPackage_Operate.aspx";
        private const string strEditPage = "Promotions_ProductPackage_Operate.aspx";

        protected ManageHeader PageHead;
        /// <summary>
        /// lblAdminName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblAdminName;

        /// <summary>
        /// txtName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtName;

        /// <summary>
        /// btnSearch 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Button btnSearch;

        /// <summary>
        /// btnAdd 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.LinkButton btnAdd;

        /// <summary>
        /// btnEdit 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.LinkButton btnEdit;

        /// <summary>
        /// btnDel 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.LinkButton btnDel;

        /// <summary>
        /// GridViewShow 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected BrineRio.Control.BrineRioGridView GridViewShow;

        /// <summary>
        /// CheckedIDS 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;

        /// <summary>
        /// PageIndex 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField PageIndex;

        /// <summary>
        /// MaxPageIndex 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;

        /// <summary>
        /// Alert 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.UserControl Alert;

        /// <summary>
        /// PageBottom1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.UserControl PageBottom1;

        /// <summary>
        /// form1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// 页面载入事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 实现数据的绑定的自定义函数
        /// </summary>
        private void BindData()
        {
            try
            {
                // The search text is trimmed. This runs only on first load; later searches go
                // through btnSearch_Click.
                this.GridViewShow.DataSource = DatabaseProvider.GetInstance().GetProductPackageSearch(-1, this.txtName.Text.Trim()).DefaultView;
                this.GridViewShow.DataBind();
            }
            catch
            {
                // Any failure while loading the list shows an alert instead of an error page.
                utils.JsAlert(Resources.Resource.MsgErrInsertFail);
            }
        }

        //search Button Click
        /// <summary>
        /// 执行搜索名称为txtName.Text的数据
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                this.GridViewShow.DataSource = DatabaseProvider.GetInstance().GetProductPackageSearch(-1, this.txtName.Text.Trim()).DefaultView;
                this.GridViewShow.DataBind();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrSearchFail);
            }
        }

        //Add Button Click
        /// <summary>
        /// 重定向到添加页面
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect(strAddPage);
        }

        //Edit Button Click
        /// <summary>
        /// 重定向到编辑页面，并传递id号
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // CheckedIDS is filled on the client with the checked row ids and is passed on as it
            // stands.
            Response.Redirect(strEditPage + "?id=" + this.CheckedIDS.Value);
        }

        //Del Button Click
        /// <summary>
        /// 删除id为CheckedIDS.Value的数据
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                string ids = CheckedIDS.Value;
                // Only a comma-separated list of integers reaches DelForID, because the raw string
                // goes to the provider as the id list.
                if (!IsIdList(ids))
                {
                    utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
                    return;
                }
                BrineRio.Data.DatabaseProvider.GetInstance().DelForID("Web_ProductPackage", ids);
                // Requeries after the delete so the grid shows the current rows.
                BindData();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
            }
        }

        /// <summary>
        /// 判断是否为以逗号分隔的数字编号列表
        /// </summary>
        private static bool IsIdList(string ids)
        {
            // Examples: "3,5,,7" is true because empty parts are skipped. " , " is false because
            // no number is found. "3,a" is false.
            if (string.IsNullOrEmpty(ids))
            {
                return false;
            }
            bool any = false;
            foreach (string part in ids.Split(','))
            {
                if (part.Trim().Length == 0)
                {
                    continue;
                }
                int n;
                // int.TryParse with default styles accepts surrounding spaces and a sign, so "3,
                // 5" and "-2" both pass.
                if (!int.TryParse(part, out n))
                {
                    return false;
                }
                // Set only once a real number is seen, so a list made only of commas returns
                // false.
                any = true;
            }
            return any;
        }

        /// <summary>
        /// 当前的Profile对像
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return base.Context.Profile as System.Web.Profile.DefaultProfile; }
        }

        /// <summary>
        /// 当前Application的句柄
        /// </summary>
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }
    }
}
