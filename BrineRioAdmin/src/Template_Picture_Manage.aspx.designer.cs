namespace BrineRio.Admin
{
    public partial class Template_Picture_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl AlphaField;
        protected ManageHeader ManageHeader1;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.Label lblCategory;
        protected global::System.Web.UI.WebControls.DropDownList listCategory;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.LinkButton btnAdd;
        protected global::System.Web.UI.WebControls.LinkButton btnEdit;
        protected global::System.Web.UI.WebControls.LinkButton btnDel;
        protected global::System.Web.UI.WebControls.DataList GridViewShow;
        protected global::System.Web.UI.WebControls.Label lblPictureCategory;
        protected global::System.Web.UI.WebControls.DropDownList listPictureCategory;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label lblSrc;
        protected global::System.Web.UI.WebControls.Label lblOldSrc;
        protected global::System.Web.UI.WebControls.FileUpload fileSrc;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton buttonPi;
        protected global::System.Web.UI.WebControls.Button btnAddSubmit;
        protected global::System.Web.UI.WebControls.Button Btnrevoke;
        protected global::System.Web.UI.WebControls.Button btnEditSubmit;
        protected global::System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected global::System.Web.UI.WebControls.Panel AddField;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField PageIndex;
        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected global::System.Web.UI.UserControl Alert;
        protected global::System.Web.UI.UserControl PageBottom1;
        protected global::System.Web.UI.HtmlControls.HtmlForm photoupload;
    }
}
