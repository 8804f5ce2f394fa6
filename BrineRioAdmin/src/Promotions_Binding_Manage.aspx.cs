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
    /// Lists bundles, sends add and edit to Promotions_Binding_Operate.aspx, and deletes the
    /// checked bundles.
    /// </summary>
    public class Promotions_Binding_Manage : AdminPage
    {
        /// <summary>
        /// scriptManager 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.ScriptManager scriptManager;
        /// <summary>
        /// lblAdd 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblAdd;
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
        /// UpdatePanel2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.UpdatePanel UpdatePanel2;
        /// <summary>
        /// content1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.HtmlControls.HtmlGenericControl content1;
        /// <summary>
        /// PageBottom 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.UserControl PageBottom;
        /// <summary>
        /// TheDate 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField TheDate;
        /// <summary>
        /// TheUnionID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField TheUnionID;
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
        /// OldOrderStatus 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.HiddenField OldOrderStatus;
        /// <summary>
        /// Alert 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.UserControl Alert;
        /// <summary>
        /// ActiveControl 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected BrineRio.Control.ActiveControl ActiveControl;
        /// <summary>
        /// form1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return base.Context.Profile as System.Web.Profile.DefaultProfile; }
        }

        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }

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
            // Loaded only on first request. Later changes to the grid go through DeleteDataView
            // and ReBind.
            this.GridViewShow.DataSource = DatabaseProvider.GetInstance().GetAllBindingSale().DefaultView;
            this.GridViewShow.DataBind();
        }

        //Add Button Click
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Promotions_Binding_Operate.aspx");
        }

        //Edit Button Click
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string ids = CheckedIDS.Value;
            // The operate page parses id with TryParse, so an empty or multi-id value opens it in
            // add mode.
            Response.Redirect("Promotions_Binding_Operate.aspx?id=" + CheckedIDS.Value);
        }

        //Del Button Click  
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ids = CheckedIDS.Value;
            // An invalid or empty selection returns silently, without a message.
            if (!IsIdList(ids))
            {
                return;
            }
            // The checked ids are sent to the provider as the same comma-separated string.
            DatabaseProvider.GetInstance().DeleteBindingSaleByBindingID(ids);

            // Removes the deleted ids from the grid's current view and rebinds it, without
            // requerying the database.
            GridViewShow.DeleteDataView(ids);
            this.GridViewShow.ReBind();
        }

        /// <summary>
        /// 判断是否为以逗号分隔的数字编号列表
        /// </summary>
        private static bool IsIdList(string ids)
        {
            // Examples: "4,9" is true, "" is false, ",," is false, and "4;9" is false because it
            // is not split on ';'.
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
                // Default integer parsing accepts surrounding spaces and a leading sign, so " 7"
                // passes.
                if (!int.TryParse(part, out n))
                {
                    return false;
                }
                // Only a part that parses sets this, so a string of commas alone is rejected.
                any = true;
            }
            return any;
        }

    }
}
