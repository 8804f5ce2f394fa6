/*
 * Helper for Web Forms controls; InitDropDownList resets a drop-down list to a single item.
 */
using System;
using System.Web.UI.WebControls;

namespace BrineRio.Common
{
	/// <summary>控件操作</summary>
	public static class ControlOperate
	{
		/// <summary>清空下拉框，只留首项 text/value</summary>
		public static void InitDropDownList(DropDownList ddl, string text, string value)
		{
			// Existing items are dropped first, so the given item ends up as the only one.
			ddl.Items.Clear();
			ddl.Items.Add(new ListItem(text, value));
		}
	}
}
