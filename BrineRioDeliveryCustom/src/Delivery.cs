/*
 * Works out an order's shipping fee from a comma-separated template and returns fixed details for
 * a custom delivery module. GetFreight parses the template on every call. A nonzero free-shipping
 * threshold met by the order total makes shipping free. Otherwise, weight up to the first weight
 * costs the first fee, and each started step beyond it adds the step fee.
 */
using System;
using BrineRio.Delivery;

namespace BrineRio.Delivery.Custom
{
    /// <summary>
    /// 模板运费计算
    /// </summary>
    public class Delivery : IDelivery
    {
        /// <summary>
        /// 获取运费，计算公式，基础重量消费=首重费用(元), 续重重量(千克)*续重费用(元)=续重总消费，基础重量消费+续重总消费=总消费运费
        /// </summary>
        /// <param name="Weight">商品重量</param>
        /// <param name="Amount">商品购买数量</param>
        /// <param name="TotalPrice">订单总金额</param>
        /// <param name="QueryArray">自定义查询字符串，此模块查询字符串格式为：首重重量,首重费用,续重重量,续重费用,满多少免运费</param>
        public string GetFreight(string Weight, string Amount, string TotalPrice, string QueryArray)
        {
            string _freight = "0";
            // Counts the started step units beyond the first weight. For example, weight 3.5 with
            // first weight 1 and step 1 leaves 2.5, which is not a whole step, so it truncates to
            // 2 and adds 1, giving 3.
            string extWeight = "0";

            // Indices are 0 first weight, 1 first fee, 2 step weight, 3 step fee, 4 threshold;
            // fewer than five fields throws, and a step weight of 0 throws on division.
            string[] temp = QueryArray.Split(',');
            // Only the literal text "0" turns the threshold off.
            if (!temp[4].ToString().Equals("0") && decimal.Parse(TotalPrice) >= decimal.Parse(temp[4]))
            {
                _freight = "0";
            }
            else
            {
                // 如果商品重量小于等于首重，则运费为首重费用
                if (decimal.Parse(Weight) <= decimal.Parse(temp[0]))
                {
                    // The first fee is returned as given, without rounding.
                    _freight = temp[1];
                }
                else
                {
                    // 计算续重重量
                    extWeight = (((decimal.Parse(Weight) - decimal.Parse(temp[0])) % decimal.Parse(temp[2]) == 0) ?
                                (decimal.Parse(Weight) - decimal.Parse(temp[0])) / decimal.Parse(temp[2])
                                :
                                Math.Truncate((decimal.Parse(Weight) - decimal.Parse(temp[0])) / decimal.Parse(temp[2])) + 1).ToString();
                    // 计算运费：续重重量*续重费用+首重费用
                    _freight = (decimal.Parse(extWeight) * decimal.Parse(temp[3]) + decimal.Parse(temp[1])).ToString();
                    // For example, 3 steps at 2.5 plus a first fee of 10 gives 17.5; Math.Round
                    // uses banker's rounding at midpoints.
                    _freight = Math.Round(decimal.Parse(_freight), 2).ToString();
                }
            }
            return _freight;
        }

        /// <summary>
        /// 配送网址的查询字符串
        /// </summary>
        /// <param name="OrderNumber">订单号</param>
        /// <returns>网址</returns>
        public string GetSearchStr(string OrderNumber)
        {
            // There is no tracking query for this module.
            return "";
        }

        /// <summary>
        /// 查询模块的附加选项格式
        /// </summary>
        public string GetQuery()
        {
            return "满多少免运费(元),续重费用(元),续重重量(千克),首重费用(元),首重重量(千克)";
        }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string Name()
        {
            return "";
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description()
        {
            return "";
        }

        /// <summary>
        /// 版本
        /// </summary>
        public string Version()
        {
            return "自定义";
        }

        /// <summary>
        /// 作者姓名
        /// </summary>
        public string Author()
        {
            return "自定义";
        }

        /// <summary>
        /// 连接网址
        /// </summary>
        public string Url()
        {
            return "";
        }

        /// <summary>
        /// 付款时，是否组件已经实现COD付款，true:已经实现 false:没有实现
        /// COD：Collect On delivery = 货到付款
        /// </summary>
        public bool IsCOD()
        {
            return false;
        }
    }
}
