namespace BrineRio.Admin
{
	public partial class Advertisement_Ads_Operate_DialogView
	{
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
	}
}
