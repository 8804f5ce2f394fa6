/*
 * Searches loose stones (class luozuan) and renders one page of 20 results as HTML table rows in
 * contents. The constructor reads price, weight, shape, color, clarity, cut and order from the
 * request and runs SelectProductproperty. It then takes the slice of rows for the current
 * pageindex and fetches each stone again by ID. Color, clarity and cut are checked once more
 * against the fetched properties before a row is written. Each row links to the product page and
 * on to custom.aspx. zuanshitotal exposes the total number of matches before paging.
 */
using System;
using System.Data;
using System.Globalization;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
namespace BrineRio.Web
{
    public class luozuan : BrineRio.Web.UI.TplPage
    {
        /// <summary>
        /// Each property gets its own LEFT JOIN on Web_PropertyView by Name, so one row per product
        /// carries zsxz (钻石形状), jd, color and qg as columns. DISTINCT collapses repeated
        /// combinations, and WHERE 1 = 1 lets every filter below be appended with AND.
        /// </summary>
        public DataTable SelectProductproperty(string PropertyName, string sprice, string eprice, string skl, string ekl, string order, string color, string jd, string qg)
        {
            string strsql = "SELECT * FROM "; // 开始
            strsql += "(select DISTINCT P.id AS ProductID,p.MemberPrice,p.Weight,pv.Value AS zsxz,pv1.Value AS jd,pv2.Value AS color,pv3.Value AS qg from web_product P ";
            strsql += "LEFT JOIN Web_PropertyView pv ON pv.ProductID = P.ID AND pv.Name = '钻石形状' ";
            strsql += "LEFT JOIN Web_PropertyView pv1 ON pv1.ProductID = P.ID AND pv1.Name = '净度' ";
            strsql += "LEFT JOIN Web_PropertyView pv2 ON pv2.ProductID = P.ID AND pv2.Name = '颜色' ";
            strsql += "LEFT JOIN Web_PropertyView pv3 ON pv3.ProductID = P.ID AND pv3.Name = '切工') AS NewTable WHERE 1 = 1";
            // A numeric bound is added only when it parses under the invariant culture, and it is
            // written back in that culture. So "1,500.5" becomes 1500.5 in the SQL, while text
            // that does not parse, such as "abc", just drops that bound instead of failing.
            decimal number;
            // 价格
            if (sprice != "" && decimal.TryParse(sprice, NumberStyles.Number, CultureInfo.InvariantCulture, out number)) strsql = strsql + " AND MemberPrice >= " + number.ToString(CultureInfo.InvariantCulture);
            if (eprice != "" && decimal.TryParse(eprice, NumberStyles.Number, CultureInfo.InvariantCulture, out number)) strsql = strsql + " AND MemberPrice <= " + number.ToString(CultureInfo.InvariantCulture);
            // 克拉
            if (skl != "" && decimal.TryParse(skl, NumberStyles.Number, CultureInfo.InvariantCulture, out number)) strsql = strsql + " AND Weight >= " + number.ToString(CultureInfo.InvariantCulture);
            if (ekl != "" && decimal.TryParse(ekl, NumberStyles.Number, CultureInfo.InvariantCulture, out number)) strsql = strsql + " AND Weight <= " + number.ToString(CultureInfo.InvariantCulture);

            // CHARINDEX tests the column against a comma list. With a parameter of "D,E" the
            // pattern ',D,E,' contains ',E,', so a value of E passes, but "DE" fails because
            // ',DE,' is not in it. Single quotes are doubled so the value stays inside the SQL
            // string literal.
            if (PropertyName != "") strsql = strsql + " AND CHARINDEX(',' + zsxz + ',', '," + PropertyName.Replace("'", "''") + ",') > 0";
            // 颜色
            if (color != "") strsql = strsql + " AND CHARINDEX(',' + color + ',', '," + color.Replace("'", "''") + ",') > 0";
            // 净度
            if (jd != "") strsql = strsql + " AND CHARINDEX(',' + jd + ',', '," + jd.Replace("'", "''") + ",') > 0";
            // 切工
            if (qg != "") strsql = strsql + " AND CHARINDEX(',' + qg + ',', '," + qg.Replace("'", "''") + ",') > 0";
            

            // 会员价
            if (order == "asc")
            {
                // An ORDER BY is added only for exactly "asc" or "desc". With any other value the
                // database decides the row order, and that order also decides which rows fall on
                // each page.
                strsql = strsql + " ORDER BY MemberPrice ASC";
            }
            else if (order == "desc")
            {
                strsql = strsql + " ORDER BY MemberPrice DESC";
            }
            return DbHelper.ExecuteDataTable(strsql);
        }

        public string productproperty = string.Empty;
        public string propertyArr = string.Empty;
        public string propertyArrTotal = string.Empty;
        public string contents = string.Empty;
        public string sprice = string.Empty;
        public string eprice = string.Empty;
        public string skl = string.Empty;
        public string ekl = string.Empty;
        public string qg = string.Empty;
        public string color = string.Empty;
        public string jd = string.Empty;
        public string localurl = string.Empty; // 搜索条件
        public string zuanshitotal = string.Empty;
        public string order = string.Empty;
        public luozuan()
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
            // The query already filters color, jd and qg, and the row loop below checks them again
            // against each stone's own properties.
            DataTable dt = SelectProductproperty(productproperty, sprice, eprice, skl, ekl, order, color, jd, qg);
            // localurl keeps shape, price and weight only; color, clarity, cut and order are not
            // carried into it.
            localurl = "/luozuan.aspx?radiobutton=" + productproperty + "&sprice=" + sprice + "&eprice=" + eprice + "&skl=" + skl + "&ekl=" + ekl; // 搜索条件

            int torate = 0;
            zuanshitotal = dt.Rows.Count.ToString();
            // pageindex is inherited from the base page and is treated as 1-based, with 20 rows
            // per page.
            int thpage = 20; // 每页件数
            int rate = 0; // 要显示几个钻石

            // rate is the exclusive end index, min(20 × pageindex, total). With 45 matches,
            // pageindex 1 covers rows 0–19 and pageindex 3 covers rows 40–44. Pageindex 4 starts
            // at 60, past the end at 45, so the loop does not run and contents stays empty.
            if (thpage * pageindex > int.Parse(zuanshitotal))
            {
                rate = int.Parse(zuanshitotal);
            }
            else
            {
                rate = thpage * pageindex;
            }

            if (dt.Rows.Count > 0)
            {
                for (int i = thpage * (pageindex - 1); i < rate; i++)
                {
                    propertyArr = propertyArr + dt.Rows[i]["ProductID"].ToString() + ",";
                }
            }
            //拆分字符串为数组
            if (propertyArr != "")
            {
                // The trailing comma is removed so Split yields only real IDs.
                propertyArr = propertyArr.Substring(0, propertyArr.Length - 1);
                string[] propertyArray = propertyArr.Split(',');
                //循环组成表格
                for (int i = 0; i < propertyArray.Length; i++)
                {
                    // The stone is fetched again by ID. Number, Weight and prices come from its
                    // first row, and the named properties are looked up through Select on the Name
                    // column.
                    DataTable giftDt = DatabaseProvider.GetInstance().SelectProductByID(propertyArray[i]);
                    //判断是否存在信息
                    if (giftDt.Rows.Count > 0)
                    {
                        string tempStr = string.Empty;
                        tempStr += "<tr>";
                        //编号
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
                        // 颜色
                        toArray = giftDt.Select("Name='颜色'");
                        if (toArray.Length > 0)
                        {
                            // Both sides are wrapped in commas, so only whole list items match:
                            // "D,E" keeps a stone colored E but not one colored DE. A stone
                            // lacking the property is dropped whenever that filter is set. A
                            // dropped stone is not replaced from the next page, so a page can show
                            // fewer than 20 rows.
                            if (color != "" && ("," + color + ",").IndexOf("," + toArray[0]["Value"].ToString() + ",") == -1)
                            {
                                continue;
                            }
                            tempStr += "<td>" + toArray[0]["Value"].ToString() + "</td>";
                        }
                        else
                        {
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
                            if (jd != "" && ("," + jd + ",").IndexOf("," + toArray[0]["Value"].ToString() + ",") == -1)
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
                            if (qg != "" && ("," + qg + ",").IndexOf("," + toArray[0]["Value"].ToString() + ",") == -1)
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
                        torate = torate + 1;
                        //市场价
                        tempStr += "<td>" + giftDt.Rows[0]["MarketPrice"].ToString() + "</td>";
                        //会员价
                        tempStr += "<td>" + giftDt.Rows[0]["MemberPrice"].ToString() + "</td>";
                        //是否收藏
                        tempStr += "<td><label>";
                        tempStr += "<input type='checkbox' name='compareid' value='" + propertyArray[i] + "' />";
                        tempStr += "</label></td>";
                        //查看大图
                        tempStr += "<td><label>";
                        tempStr += "<a href=\"/product.aspx?id=" + propertyArray[i] + "\" target=_blank><img src=\"images/luozuan/cart_1.gif\" border=0 /></a>";
                        tempStr += "</label></td>";
                        //下一步
                        tempStr += "<td><label>";
                        // EscapeDataString percent-encodes the shape for the query string. The
                        // Replace turns any remaining apostrophe into %27 so it cannot end the
                        // single-quoted URL inside the onclick handler.
                        tempStr += "<img src=\"images/luozuan/cart_2.gif\" style=\"cursor:pointer;\" onclick=\"window.location.href='/custom.aspx?radiobutton=" + Uri.EscapeDataString(productproperty).Replace("'", "%27") + "&ProductID=" + propertyArray[i] + "'\" />";
                        tempStr += "</label></td>";
                        tempStr += "</tr>";
                        contents += tempStr;
                    }
                }
            }
        }

        // 搜索符合的钻石
        private DataTable SearchConvert(DataTable dt)
        {
            DataView DV = dt.DefaultView;
            string sprice = utils.BrineRioRequest("sprice");
            string eprice = utils.BrineRioRequest("eprice");
            // 价格
            if (sprice != "") DV.RowFilter = "MemberPrice >= " + sprice;
            if (eprice != "") DV.RowFilter = "MemberPrice <= " + eprice;

            return DV.Table;
        }
    }

}
