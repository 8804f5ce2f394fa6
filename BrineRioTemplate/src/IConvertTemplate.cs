using System.Web;



namespace BrineRio.Template
{
	///	<summary>
	///	转换会员模板类
	/// </summary>
	public interface IConvertTemplate
	{
		///	<summary>
		///	转换会员模板
		/// </summary>
		string ConvertTag(string content,string tplname,string tplpath);
	}
}
