/*
 * Loads the template converter by reflection from a class name; any failure shows an error page
 * and returns null.
 */
using System;

using System.Web;

using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Template
{
	///	<summary>
	///	转换类工厂
	/// </summary>
	public class ConvertTemplateFactory
	{
		public ConvertTemplateFactory()
		{
		}

		public static IConvertTemplate GetInstance()
		{
			string className = "New";
			try
			{
				// A type not found yields null, making CreateInstance throw into the catch.
				return (IConvertTemplate)(Activator.CreateInstance(Type.GetType(string.Format("BrineRio.Template.{0}.ConvertTemplate, BrineRio.Template.{0}",className),false,true)));
			}
			catch
			{
				utils.ShowErrorPage("请检查BIN文件夹下是否有V5Shop.Template." + className + ".dll这个文件");
				return null;
			}
		}
	}
}
