/*
 * Creates a payment handler by loading a named assembly and instantiating a class from it as
 * IPayNow.
 */
using System;
using System.Reflection;

namespace BrineRio.Common
{
	/// <summary>按程序集名与类名创建的支付接口</summary>
	public interface IPayNow
	{
		void PayNow(string orderNumber, string amount);
	}

	/// <summary>支付工厂：从 bin 中按名称载入支付程序集</summary>
	public class AbstractPaymentFactory
	{
		public static IPayNow GetInstance(string assemblyName, string className)
		{
			// A missing class makes CreateInstance return null, which is returned as is; a class
			// not implementing IPayNow throws InvalidCastException.
			return (IPayNow)Assembly.Load(assemblyName).CreateInstance(className);
		}
	}
}
