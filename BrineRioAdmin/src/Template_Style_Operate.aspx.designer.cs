namespace BrineRio.Admin
{
    public partial class Template_Style_Operate
    {
        protected global::System.Web.UI.WebControls.LinkButton btnAdd;
        protected global::System.Web.UI.WebControls.LinkButton btnEdit;
        protected global::System.Web.UI.WebControls.Button button_as;
        protected global::System.Web.UI.WebControls.Button button_bs;
        protected global::System.Web.UI.WebControls.Button button_ds;
        protected global::System.Web.UI.WebControls.Button button_fs;
        protected global::System.Web.UI.WebControls.Button button_gs;
        protected global::System.Web.UI.WebControls.Button button_hs;
        protected global::System.Web.UI.WebControls.Button button_ls;
        protected global::System.Web.UI.WebControls.Button button_ms;
        protected global::System.Web.UI.WebControls.Button button_ns;
        protected global::System.Web.UI.WebControls.Button button_pub;
        protected global::System.Web.UI.WebControls.Button button_ss;
        protected global::System.Web.UI.WebControls.Button button_ys;
        protected global::System.Web.UI.WebControls.DropDownList ddlStyleCategory;
        protected global::System.Web.UI.WebControls.TextBox fckcontent;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
    }
}
