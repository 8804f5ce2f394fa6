/*
 * Lists loose stones that can be combined with one chosen product. The constructor reads the
 * product (ProductID) and the stone search criteria from the request. It asks the data provider
 * for stone IDs matching shape, price range, weight range and order, then loads each stone and
 * appends one HTML table row per match to contents. Color, clarity and cut are checked in memory
 * while the rows are built, not in the query. InitProductDetail must run before localurl and the
 * row links are built, because it is what sets id.
 */
using System;
using System.Data;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
namespace BrineRio.Web
{
    public class custom : BrineRio.Web.UI.TplPage
    {
        public string productproperty = string.Empty;
        public string id = string.Empty;
        public string propertyArr = string.Empty;
        public string contents = string.Empty;
        public string sprice = string.Empty;
        public string eprice = string.Empty;
        public string skl = string.Empty;
        public string ekl = string.Empty;
        public string qg = string.Empty;
        public string color = string.Empty;
        public string jd = string.Empty;
        public string productprice = string.Empty;
        public string productname = string.Empty;
        public string productpic = string.Empty;
        public string order = string.Empty;
        public string localurl = string.Empty; // 搜索条件
        public custom()
        {
            productproperty = utils.BrineRioRequest("radiobutton", "0");
            sprice = utils.BrineRioRequest("sprice");
            eprice = utils.BrineRioRequest("eprice");
            skl = utils.BrineRioRequest("skl");
            ekl = utils.BrineRioRequest("ekl");
            qg = utils.BrineRioRequest("qg");
            color = utils.BrineRioRequest("color");
            jd = utils.BrineRioRequest("jd");
            order = utils.BrineRioRequest("order", "0", "desc");
            InitProductDetail();

            // Only shape, price, weight and order reach the query; color, jd and qg are applied
            // per stone in the loop below.
            DataTable dt = DatabaseProvider.GetInstance().SelectProductproperty(productproperty, sprice, eprice, skl, ekl, order);
            // localurl carries the product id and the shape, price and weight criteria, but not
            // color, clarity, cut or order.
            localurl = "/custom.aspx?ProductID=" + id + "&radiobutton=" + productproperty + "&sprice=" + sprice + "&eprice=" + eprice + "&skl=" + skl + "&ekl=" + ekl; // 搜索条件
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // IDs build up as "12,15,20," and the trailing comma is cut off before
                    // splitting. An empty result leaves propertyArr empty, so no rows are
                    // rendered.
                    propertyArr = propertyArr + dt.Rows[i]["ProductID"].ToString() + ",";
                }
            }

            //拆分字符串为数组
            if (propertyArr != "")
            {
                propertyArr = propertyArr.Substring(0, propertyArr.Length - 1);

                string[] propertyArray = propertyArr.Split(',');
                //循环组成表格
                for (int i = 0; i < propertyArray.Length; i++)
                {
                    // Each stone is fetched again by ID. Product columns such as Number, Weight
                    // and prices are read from the first row, and property values are found by
                    // their Name column with DataTable.Select. A stone with no rows is skipped.
                    DataTable giftDt = DatabaseProvider.GetInstance().SelectProductByID(propertyArray[i]);
                    //判断是否存在信息
                    if (giftDt.Rows.Count > 0)
                    {
                        string tempStr = string.Empty;
                        tempStr += "<tr>";
                        tempStr += "<td>" + giftDt.Rows[0]["Number"].ToString() + "</td>";
                        //证书
                        DataRow[] toArray = giftDt.Select("Name='证书'");
                        if (toArray.Length > 0)
                        {
                            tempStr += "<td>" + toArray[0]["Value"].ToString() + "</td>";
                        }
                        else
                        {
                            tempStr += "<td></td>";
                        }
                        //克拉
                        tempStr += "<td>" + giftDt.Rows[0]["Weight"].ToString() + "</td>";
                        //颜色
                        toArray = giftDt.Select("Name='颜色'");
                        if (toArray.Length > 0)
                        {
                            // Matching here is a plain substring test: the stone is kept when its
                            // value occurs anywhere in the color parameter. For example, color
                            // "D,E" keeps a stone whose 颜色 is "E". The continue discards the
                            // half-built tempStr, so a rejected stone adds nothing to contents.
                            if (color != "" && color.IndexOf(toArray[0]["Value"].ToString()) == -1)
                            {
                                continue;
                            }
                            tempStr += "<td>" + toArray[0]["Value"].ToString() + "</td>";
                        }
                        else
                        {
                            // When a color filter is set, a stone with no 颜色 property at all is
                            // dropped. With no filter it gets an empty cell.
                            if (color != "")
                            {
                                continue;
                            }
                            tempStr += "<td></td>";
                        }
                        //净度
                        toArray = giftDt.Select("Name='净度'");
                        if (toArray.Length > 0)
                        {
                            // Clarity uses the same substring rule against jd, and it also drops
                            // stones lacking 净度 while a jd filter is set.
                            if (jd != "" && jd.IndexOf(toArray[0]["Value"].ToString()) == -1)
                            {
                                continue;
                            }
                            tempStr += "<td>" + toArray[0]["Value"].ToString() + "</td>";
                        }
                        else
                        {
                            if (jd != "")
                            {
                                continue;
                            }
                            tempStr += "<td></td>";
                        }
                        //切工
                        toArray = giftDt.Select("Name='切工'");
                        if (toArray.Length > 0)
                        {
                            // Cut uses the same rule against qg and the 切工 property.
                            if (qg != "" && qg.IndexOf(toArray[0]["Value"].ToString()) == -1)
                            {
                                continue;
                            }
                            tempStr += "<td>" + toArray[0]["Value"].ToString() + "</td>";
                        }
                        else
                        {
                            if (qg != "")
                            {
                                continue;
                            }
                            tempStr += "<td></td>";
                        }
                        //市场价
                        tempStr += "<td>" + giftDt.Rows[0]["MarketPrice"].ToString() + "</td>";
                        //会员价
                        tempStr += "<td>" + giftDt.Rows[0]["MemberPrice"].ToString() + "</td>";
                        //是否收藏
                        tempStr += "<td><label>";
                        // The checkbox value is the stone ID, so a compare form posting compareid
                        // receives the ticked stone IDs.
                        tempStr += "<input type='checkbox' name='compareid' value='" + propertyArray[i] + "' />";
                        tempStr += "</label></td>";
                        //查看大图
                        tempStr += "<td><label>";
                        tempStr += "<a href=\"/product.aspx?id=" + propertyArray[i] + "\" target=_blank><img src=\"images/luozuan/cart_1.gif\" border=0 /></a>";
                        tempStr += "</label></td>";
                        //下一步
                        tempStr += "<td><label>";
                        // The next step passes both IDs in a single ProductID value joined by a
                        // comma. For example, product 8 with stone 42 gives
                        // /custom_2.aspx?ProductID=8,42.
                        tempStr += "<img src=\"images/luozuan/cart_2.gif\" style=\"cursor:pointer;\" onclick=\"window.location.href='/custom_2.aspx?ProductID=" + id + "," + propertyArray[i] + "'\" />";
                        tempStr += "</label></td>";
                        tempStr += "</tr>";
                        contents += tempStr;
                    }
                }
            }
        }
        // 获取产品
        private void InitProductDetail()
        {
            // id is set here rather than in the constructor, which is why the constructor calls
            // this method before building localurl and the row links.
            id = utils.BrineRioRequest("ProductID", "0");
            DataTable productdt = DatabaseProvider.GetInstance().GetIndexproductdetail(id, "*");

            // If the product is not found, productname, productprice and productpic stay empty
            // strings.
            if (productdt.Rows.Count != 0)
            {
                productname = productdt.Rows[0]["Name"].ToString();
                productprice = productdt.Rows[0]["MemberPrice"].ToString();
                productpic = productdt.Rows[0]["Srcdetail"].ToString();
            }
        }
    }

}
