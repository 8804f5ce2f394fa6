using System;
using System.Reflection;

namespace BrineRio.Delivery
{
	/// <summary>
	/// 按插件名（Web_Delivery.DllName，如 Self、Custom）从网站 bin 目录载入 BrineRio.Delivery.{名}.dll，
	/// 创建其中的 BrineRio.Delivery.{名}.Delivery；名不分大小写（自定义配送用 "CUSTOM" 载入 Custom 插件）
	/// </summary>
	public static class DeliveryFactory
	{
		public static IDelivery GetInstance(string name)
		{
			string assemblyName = "BrineRio.Delivery." + (name ?? "").Trim();
			IDelivery delivery = Assembly.Load(assemblyName).CreateInstance(assemblyName + ".Delivery", true) as IDelivery;
			if (delivery == null)
				throw new TypeLoadException(assemblyName + ".Delivery");
			return delivery;
		}
	}
}
