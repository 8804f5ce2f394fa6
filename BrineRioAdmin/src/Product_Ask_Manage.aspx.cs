/*
 * Lists product questions in a grid on the first request; the empty arguments are passed to
 * GetProductAsk unchanged, and nothing else is done on postback.
 */
using System;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    /// <summary>
    /// 商品咨询列表，点“回复”进入 Product_Ask_Operate
    /// </summary>
    public class Product_Ask_Manage : AdminPage
    {
        protected BrineRio.Control.BrineRioGridView GridViewShow;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            if (!IsPostBack)
            {
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetProductAsk(string.Empty, string.Empty).DefaultView;
                GridViewShow.DataBind();
            }
        }
    }
}
