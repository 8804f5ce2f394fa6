/*
 * Records a stock-in or stock-out entry for one product variant. With a productid query value, the
 * page preselects that product, hides the search rows, defaults the type to in-stock and fills the
 * count from the Count query value. Otherwise the user searches by name and picks a product, and
 * SpecList_Select loads its variants. On Add, GetInfo builds a StockLog from the controls, which
 * is inserted and logged. The page then either alerts, reloads the opener and closes the window
 * (window=close), or offers continue and return links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Sample.Web.UI.Compatibility;
using BrineRio.Web.UI;
using Resources;
using BrineRio.Control;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Config;

namespace BrineRio.Admin
{
    public partial class Product_StockLog_Operate : AdminPage
    {

        /// <summary>
        /// Set again from the query string on every request, because page fields do not survive
        /// postbacks; an empty string means no product was preset.
        /// </summary>
        String productid = String.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            // A missing query value becomes "", so the Length checks below can be used safely.
            productid = (Request.QueryString["productid"]==null ? "" : Request.QueryString["productid"]);
            if (!Page.IsPostBack)
            {
                //绑定库存类型
                BindDDL(ddlIsOut, 0, Resource.PleaseSelect, "", true);
                // Items go in at fixed positions 0–2; GetInfo parses the values "0" (in) and "1"
                // (out) into IsOut.
                BindDDL(ddlIsOut, 1, Resource.InStock, "0", false);
                BindDDL(ddlIsOut, 2, Resource.OutStock, "1", false);

                //绑定产品
                DataView dvProduct = new DataView();
                // Binds an empty view so the list holds only the placeholder until a search is run
                // or a product is preset.
                utils.BindSelect(ddlProductList, dvProduct, Resource.PleaseSelect, "");

                if (productid.Length > 0)
                {
                    //绑定产品
                    dvProduct = DatabaseProvider.GetInstance().GetProductByID(productid).DefaultView;
                    // Rebinds with the single preset product and selects it by productid.
                    utils.BindSelect(ddlProductList, dvProduct, Resource.PleaseSelect, "0", productid);
                    trSearchProduct.Visible = false;
                    selProduct.Visible = false;

                    //库存类型
                    ddlIsOut.SelectedIndex = 1;

                    //数量
                    txtCount.Text = Request.QueryString["Count"];

                    bindSpec(productid);
                }
            }
        }

        /// <summary>
        /// 绑定单个下拉列表
        /// </summary>
        /// <param name="ddl"></param>
        /// <param name="ddlindex"></param>
        /// <param name="ddlText"></param>
        /// <param name="ddlValue"></param>
        /// <param name="ddlselectstatus"></param>
        private void BindDDL(DropDownList ddl, int ddlindex, string ddlText, string ddlValue, bool ddlselectstatus)
        {
            // Insert(index, text) uses the text as the value as well, so the next line replaces
            // the value.
            ddl.Items.Insert(ddlindex, ddlText);
            ddl.Items[ddlindex].Value = ddlValue;
            if (ddlselectstatus)
                ddl.SelectedIndex = ddlindex;
        }


        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Only the product name narrows the search; every other filter passed below is empty.
            string searchKey = utils.CheckStr(txtSearchProductName.Text);

            string date1 = "";
            string date2 = "";
            string categoryPath = "";
            string supplierID = "";
            string searchField = "";
            string orderFlag = "";
            string ordertype = "";
            string specVal = "";
            string date3 = "";
            string date4 ="";
            string tags = "";
            DataView dvProduct = DatabaseProvider.GetInstance().GetProductSearch(searchKey, date1, date4, date2, categoryPath, supplierID, date3, searchField, orderFlag, ordertype, specVal, tags).DefaultView;

            utils.BindSelect(ddlProductList, dvProduct, Resource.PleaseSelect, "0");

        }


        protected void btnAdd_Click(object sender, EventArgs e)
        {
            //将盘点添加到数据库
            DatabaseProvider.GetInstance().InsertStockLog(GetInfo());
            // Reads the ID of the row just inserted into Web_StockLog so the log can name it.
            RecordAdminLog("Add", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_StockLog") + "}");

            if (Request.QueryString["window"] == "close")
            {
                Response.Write("<script>alert('" + Resource.AddStockSuccess + "');opener.location.reload();window.close();</script>");
            }
            else
            {
                // The continue link carries productid and Count, so the next entry opens with the
                // same preset.
                utils.ShowSuccess(Resource.GoOnADD, "Product_StockLog_Operate.aspx?productid=" + productid + "&Count=" + Request.QueryString["Count"], Resource.ReturnList, "Product_StockLog_Manage.aspx");
            }

        }

        protected void SpecList_Select(object sender, EventArgs e)
        {
            // Reloads the variant list for the product just chosen in the product list.
            bindSpec(ddlProductList.SelectedValue);
        }

        void bindSpec(String id)
        {
            // Cleared first, so choosing another product replaces the variants instead of adding
            // to them.
            ddlSpecList.Items.Clear();
            

            DataTable ds = DatabaseProvider.GetInstance().GetTrueProduct(id);
            foreach (DataRow dr in ds.Rows)
            {
                ListItem li = new ListItem();
                // The spec description is shown only when PdtSpec is non-empty; for example "B01
                // 库存:5件" when it is empty.
                if (dr["PdtSpec"].ToString().Length > 0)
                    li.Text = dr["BarCode"].ToString() + "  规格:" + dr["PdtDesc"].ToString() + "  库存:" + dr["Store"].ToString()+"件";
                else
                    li.Text = dr["BarCode"].ToString() + "  库存:" + dr["Store"].ToString() + "件";

                // GetInfo parses this row Id as TrueProductId.
                li.Value = dr["Id"].ToString();

                ddlSpecList.Items.Add(li);
            }


        }

        /// <summary>
        /// 读取信息
        /// </summary>
        /// <returns></returns>
        private StockLog GetInfo()
        {
            StockLog info = new StockLog();
            // A preset productid takes precedence over the list selection; each int.Parse below
            // throws if its control value is not numeric.
            if (productid.Length > 0)
                info.ProductID = int.Parse(productid);
            else
                info.ProductID = int.Parse(ddlProductList.SelectedValue);

            info.TrueProductId = int.Parse(ddlSpecList.SelectedValue);

            info.Count = int.Parse(txtCount.Text);
            info.IsOut = int.Parse(ddlIsOut.SelectedValue);
            // Stamped with the logged-in admin and the current server time.
            info.UserName = LoginID;
            info.date = DateTime.Now;
            
            return info;
        }

    }
}
