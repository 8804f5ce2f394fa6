/*
 * Shows the shipping advice list, binding it once on the first request from the search query with
 * all seven filter arguments empty.
 */
using System;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    /// <summary>
    /// 发货通知列表，添加与编辑在 Product_ShippingAdvice_Operate
    /// </summary>
    public class Product_ShippingAdvice_Manage : AdminPage
    {
        protected BrineRio.Control.BrineRioGridView GridViewShow;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            if (!IsPostBack)
            {
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetShippingAdviceSearch("", "", "", "", "", "", "").DefaultView;
                GridViewShow.DataBind();
            }
        }
    }
}
