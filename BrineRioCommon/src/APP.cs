using System;

namespace BrineRio.Common
{
	public static class APP
	{
		/// <summary>库存变动类型：出库记为 IsOut = 1</summary>
		public enum StockType { OUTSTOCK = 1 }
	}
}
