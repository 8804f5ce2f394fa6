/*
 * Turns a payment plugin name into an IPayment instance, and gives plugins the site's virtual
 * path, normalised so it always ends in a slash (a null setting gives "/").
 */
using System;
using System.Reflection;
using BrineRio.Config;

namespace BrineRio.Payment
{
	/// <summary>
	/// 按插件名（Web_Payment.DllName，如 TenpayNew）从网站 bin 目录载入 BrineRio.Payment.{名}.dll，
	/// 创建其中的 BrineRio.Payment.{名}.Payment
	/// </summary>
	public static class PaymentFactory
	{
		public static IPayment GetInstance(string name)
		{
			string assemblyName = "BrineRio.Payment." + (name ?? "").Trim();
			// Type lookup is case-sensitive. A missing type, or one that does not implement
			// IPayment, gives null, which is reported below as a TypeLoadException.
			IPayment payment = Assembly.Load(assemblyName).CreateInstance(assemblyName + ".Payment", false) as IPayment;
			if (payment == null)
				throw new TypeLoadException(assemblyName + ".Payment");
			return payment;
		}

		/// <summary>
		/// 站点虚拟路径（BrineRio.Config 的 VirtualPath，以 / 结尾），插件用它拼回调地址和图片地址
		/// </summary>
		public static string GetVirtualPath()
		{
			string path = BaseConfigs.GetVirtualPath ?? "/";
			return path.EndsWith("/") ? path : path + "/";
		}
	}
}
