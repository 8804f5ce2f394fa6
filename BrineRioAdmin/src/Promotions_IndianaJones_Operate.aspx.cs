/*
 * Lets an admin create or edit a snatch deal that is tied to one product. On first load, BindData
 * fills the form from GetSnatchSearch and calls InitProductList. InitProductList fills ddlProduct
 * from a product-name search and keeps each listed product's market price in view state.
 * btnProduct_Click reruns that search. The add and edit handlers reject the "-1" placeholder,
 * build a Snatch through GetSource, insert it or update the id kept in CheckedIDS, log the change
 * and show a success page.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Control;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Config;
using BrineRio.Config.Provider;

namespace BrineRio.Admin
{
    public partial class Promotions_IndianaJones_Operate : BrineRio.Web.UI.AdminPage
    {
        //商品市场价格
        private System.Collections.Hashtable ProductMarketPrice
        {
            // When view state has no entry, a new empty table is returned, so callers never get
            // null. Changes to that new table are kept only if it is assigned back through the
            // setter.
            get
            {
                System.Collections.Hashtable hstCurrentKeySerialNum = null;
                if ((ViewState["MarketPrice"]) != null)
                {
                    hstCurrentKeySerialNum = (System.Collections.Hashtable)ViewState["MarketPrice"];
                }
                else
                {
                    hstCurrentKeySerialNum = new Hashtable();
                }
                return hstCurrentKeySerialNum;
            }
            // Keys are product id strings and values are market prices as strings, both copied
            // from the search rows in InitProductList.
            set { ViewState["MarketPrice"] = value; }
        }
        /// <summary>
        /// Filled from the query string only during BindData; the handlers read the id back from
        /// CheckedIDS on postback.
        /// </summary>
        private string strRequestID = "";
        /// <summary>
        /// Used as the return link on both success pages and by btnReturn_Click.
        /// </summary>
        private const string strReturnPage = "Promotions_IndianaJones_Manage.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The id being present in the query string decides which button is shown: add for a
            // new deal, edit for an existing one.
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
                btnAdd.Visible = false;//编辑的时候 隐藏addhao
            else
                btnEdit.Visible = false;
            if (!Page.IsPostBack)
            {
                string strVirtualPath = "";
                BaseConfigInfo baseConfig = BaseConfigInfoProvider.GetRealBaseConfig();
                strVirtualPath = baseConfig.VirtualPath;
                BindData();
            }
        }
        private void BindData()
        {
            try
            {
                // IsEdit becomes "0" only after every field has loaded, so an exception partway
                // through leaves add mode while fields filled so far stay on the form.
                IsEdit.Value = "";
                // A missing "id" throws, and the catch leaves the page in add mode with an empty
                // CheckedIDS.
                strRequestID = Request.QueryString["id"].ToString();
                // A non-integer id skips loading, yet CheckedIDS still receives it and Page_Load
                // still shows the edit button, because that check only looks for a non-empty id.
                if (BrineRio.Common.utils.IsInt32(strRequestID))
                {
                    // Rows[0] assumes the id matched a row; an empty result throws into the catch
                    // below.
                    System.Data.DataTable dtSource = DatabaseProvider.GetInstance().GetSnatchSearch(Convert.ToInt32(strRequestID), "", "", "", "", "", "");
                    txtName.Text = dtSource.Rows[0]["Name"].ToString();
                    imgSrcDetail.Value = dtSource.Rows[0]["SrcDetail"].ToString();
                    imgSrcList.Value = dtSource.Rows[0]["SrcList"].ToString();
                    // The product name must be set before InitProductList, because that method
                    // filters the product search by this text.
                    txtProductName.Text = dtSource.Rows[0]["ProductName"].ToString();
                    // If the name search no longer returns the stored ProductID, setting
                    // SelectedValue fails inside InitProductList, which shows its own alert, skips
                    // saving the price table and lets BindData continue.
                    InitProductList(dtSource.Rows[0]["ProductID"].ToString());
                    // Times are kept to the second here, unlike the date-only activity page.
                    txtStartDate.Text = Convert.ToDateTime(dtSource.Rows[0]["StartDate"]).ToString("yyyy-MM-dd HH:mm:ss");
                    txtEndDate.Text = Convert.ToDateTime(dtSource.Rows[0]["EndDate"]).ToString("yyyy-MM-dd HH:mm:ss");
                    txtMinPrice.Value = dtSource.Rows[0]["MinPrice"].ToString();
                    txtMaxPrice.Value = dtSource.Rows[0]["MaxPrice"].ToString();
                    txtFinalMaxPrice.Value = dtSource.Rows[0]["FinalMaxPrice"].ToString();
                    txtScore.Value = dtSource.Rows[0]["Score"].ToString();
                    txtDescription.Text = dtSource.Rows[0]["Description"].ToString();
                    IsEdit.Value = "0";
                }
            }
            catch
            {
                strRequestID = "";
            }
            // The labels follow IsEdit while the buttons follow only the query string, so a failed
            // load can show the add label next to the edit button.
            lblAdd.Visible = (IsEdit.Value.Length == 0);
            lblEdit.Visible = !(IsEdit.Value.Length == 0);
            CheckedIDS.Value = strRequestID;
        }

        /// <summary>
        /// 根据商品名称查询商品信息
        /// </summary>
        private void InitProductList(string SelectID)
        {
            string _ProductName = txtProductName.Text;
            try
            {
                ListItem li = null;
                // Built fresh, so the stored table holds prices for the listed products only and
                // replaces the old table in one step.
                System.Collections.Hashtable htl = new System.Collections.Hashtable();
                // The "-1" value given here is the one the add and edit handlers treat as no
                // product chosen.
                ControlOperate.InitDropDownList(ddlProduct, Resources.Resource.PleaseSelect, "-1");
                DataTable dt = DatabaseProvider.GetInstance().GetProductSearch(_ProductName, "", "", "", "", "", "", "", "", "", "", "");
                foreach (DataRow dr in dt.Rows)
                {
                    li = new ListItem();
                    li.Text = dr["Name"].ToString();
                    li.Value = dr["ID"].ToString();
                    ddlProduct.Items.Add(li);
                    // A duplicate product id would make Hashtable.Add throw, which ends the loop
                    // early.
                    htl.Add(li.Value, dr["MarketPrice"].ToString());

                }
                // BindData passes the saved product id; btnProduct_Click passes "-1" to return to
                // the placeholder.
                if (SelectID.Length != 0)
                    ddlProduct.SelectedValue = SelectID;
                // Reached only when the loop and the selection succeed; after an exception the
                // previous view-state table stays in place.
                ProductMarketPrice = htl;
            }
            catch
            {
                BrineRio.Common.utils.JsAlert(Resources.Resource.MsgErrInitProductFail);
            }
        }

        protected void btnProduct_Click(object sender, EventArgs e)
        {
            // Passing "-1" reselects the placeholder after a new search.
            InitProductList("-1");
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {

                // The value "-1" is the placeholder, so it counts as no product chosen.
                if (ddlProduct.SelectedValue == "-1")
                {
                    BrineRio.Common.utils.JsAlert(Resources.Resource.PleaseSelectProduct);
                    return;
                }
                // GetSource parses dates, prices and score first, so any bad input throws into the
                // catch and nothing is inserted.
                DatabaseProvider.GetInstance().InsertSnatch(GetSource());
                // Unlike the edit handler, this log call passes no id.
                RecordAdminLogForAdd();
                BrineRio.Common.utils.ShowSuccess(Resources.Resource.GoOnADD, "Promotions_IndianaJones_Operate.aspx", Resources.Resource.ReturnList, strReturnPage);
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (ddlProduct.SelectedValue == "-1")
                {
                    utils.JsAlert(Resources.Resource.PleaseSelectProduct);
                    return;
                }
                // The id comes from CheckedIDS, set on first load. An empty or non-numeric value
                // makes Convert.ToInt64 throw, and the catch shows the failure alert.
                string intID = CheckedIDS.Value;
                DatabaseProvider.GetInstance().UpdateSnatch(GetSource(), Convert.ToInt64(intID));
                base.RecordAdminLog("Edit", "ID={" + intID + "}");
                // The success page offers a link back to this page with the same id for further
                // edits.
                utils.ShowSuccess(Resources.Resource.GoOnEdit, "Promotions_IndianaJones_Operate.aspx?id=" + intID, Resources.Resource.ReturnList, strReturnPage);
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(strReturnPage);
        }

        /// <summary>
        /// 获取夺宝实例
        /// </summary>
        private Snatch GetSource()
        {
            Snatch objSource = new Snatch();
            objSource.Name = txtName.Text.Trim();
            objSource.SrcList = imgSrcList.Value;
            objSource.SrcDetail = imgSrcDetail.Value;
            // Safe to parse because both handlers have already rejected the "-1" placeholder.
            objSource.ProductID = Convert.ToInt32(ddlProduct.SelectedValue);
            objSource.StartDate = Convert.ToDateTime(txtStartDate.Text);
            objSource.EndDate = Convert.ToDateTime(txtEndDate.Text);
            // Prices are rounded to 2 decimals through double; for example, 12.345 gives 12.35 or
            // 12.34 depending on how the double stores it.
            objSource.MinPrice = Convert.ToDecimal(Math.Round(Convert.ToDouble(txtMinPrice.Value), 2));
            objSource.MaxPrice = Convert.ToDecimal(Math.Round(Convert.ToDouble(txtMaxPrice.Value), 2));
            string _ProductName = txtProductName.Text;
            // The market price belongs to the product selected in ddlProduct. When that product
            // is not found, the price is 0.
            DataTable dtPro = DatabaseProvider.GetInstance().GetProductSearch(_ProductName, "", "", "", "", "", "", "", "", "", "", "");
            // The lookup is keyed by the selected product's id string, matching the keys written
            // in InitProductList.
            System.Collections.Hashtable htlPrice = ProductMarketPrice;
            objSource.MaxketPrice = new Decimal(0);
            // The fallback search uses whatever is in txtProductName now. If the user changed that
            // text without searching again, the selected id may be missing from dtPro, so the
            // price stays 0.
            if (htlPrice.ContainsKey(ddlProduct.SelectedValue))
            {
                // For example, a stored "199.00" becomes 199.00m.
                objSource.MaxketPrice = Convert.ToDecimal(htlPrice[ddlProduct.SelectedValue].ToString());
            }
            else
            {
                foreach (DataRow drPro in dtPro.Rows)
                {
                    if (drPro["ID"].ToString() == ddlProduct.SelectedValue)
                    {
                        objSource.MaxketPrice = Convert.ToDecimal(drPro["MarketPrice"].ToString());
                        break;
                    }
                }
            }
            // Rounded the same way as MinPrice and MaxPrice.
            objSource.FinalMaxPrice = Convert.ToDecimal(Math.Round(Convert.ToDouble(txtFinalMaxPrice.Value), 2));
            // Everything after the first '.' is dropped, so "12.9" becomes 12. A blank value
            // throws.
            objSource.Score = Convert.ToInt32(txtScore.Value.Split('.')[0]);
            objSource.Description = txtDescription.Text.Trim();
            return objSource;
        }
    }
}
