using System;
using System.Web;

namespace BrineRio.Delivery.Self
{
    /// <summary>
    /// Pickup plugin for the IDelivery contract: no freight, no tracking, cash on delivery allowed;
    /// the host reads its name, description, version and author for the list of delivery methods.
    /// </summary>
    public class Delivery:IDelivery
    {
        /// <summary>
        /// 获取运费
        /// </summary>
        public string GetFreight(string Weight, string Amount, string TotalPrice, string QueryArray)
        {
            // Always zero; weight, amount, total and query are ignored.
            return "0";
        }

        /// <summary>
        /// 搜索查询字符串
        /// </summary>
        public string GetSearchStr(string OrderNumber)
        {
            return "";
        }

        /// <summary>
        /// 物流查询链接
        /// </summary>
        public string GetQuery()
        {
            return "";
        }

        /// <summary>
        /// 物流方式名
        /// </summary>
        public string Name()
        {
            // The trailing space is part of the returned name, so any comparison against this
            // exact string must include it.
            return "上门自提 ";
        }
        
        /// <summary>
        /// 物流方式描述
        /// </summary>
        public string Description()
        {
            return "客户上门自提服务";

        }
        /// <summary>
        /// 版本
        /// </summary>
        public string Version()
        {
            return "1.0.0";
        }

        /// <summary>
        /// 作者
        /// </summary>
        public string Author()
        {
            return "BrineRio Team";
        }
        /// <summary>
        /// 统一连接
        /// </summary>
        public string Url()
        {
            return "";
        }
        /// <summary>
        /// 是否支持货到付款
        /// </summary>
        public bool IsCOD()
        {
            // Pickup accepts payment at handover.
            return true;
        }
    }
}
