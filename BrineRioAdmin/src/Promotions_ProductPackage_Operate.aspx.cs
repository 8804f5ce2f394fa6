/*
 * Adds or edits one product package. Whether an id query value is present decides the mode on
 * every request, by hiding either the add or the edit button. On first load, BindData fills the
 * form from the stored package and copies the id into the CheckedIDS hidden field, which is where
 * btnEdit_Click reads it on postback. Both save handlers build the entity with GetSource, record
 * an admin log and show a success page with links to continue or return to the list.
 */
using System;
using System.Data;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;
using BrineRio.Entity;
using BrineRio.Control;

namespace BrineRio.Admin
{
    public partial class Promotions_ProductPackage_Operate : AdminPage
    {
        private const string strReturnPage = "Promotions_ProductPackage_Manage.aspx";
        /// <summary>
        /// Set only within a single request; the id survives postbacks through CheckedIDS instead.
        /// </summary>
        private string strRequestID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the IsPostBack check, so the button choice also holds on postbacks.
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
                btnAdd.Visible = false;
            else
                btnEdit.Visible = false;
            lkReturn.NavigateUrl = strReturnPage;

            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            try
            {
                // IsEdit starts empty and becomes "0" only once a package row is loaded; the
                // labels below test only its length.
                IsEdit.Value = "";
                // With no id in the query string this line throws, and the catch leaves
                // strRequestID empty, so the form shows in add mode.
                strRequestID = Request.QueryString["id"].ToString();
                if (utils.IsInt32(strRequestID))
                {
                    DataTable dt = DatabaseProvider.GetInstance().GetProductPackageSearch(Convert.ToInt32(strRequestID),"");
                    // Only row 0 is read. An id that matches no package throws here, and the catch
                    // resets the id, leaving a blank form in add mode.
                    txtName.Text = dt.Rows[0]["Name"].ToString();                    
                    imgSrcDetail.Value = dt.Rows[0]["SrcDetail"].ToString();
                    imgSrcList.Value = dt.Rows[0]["SrcList"].ToString();
                    txtPrice.Value = dt.Rows[0]["Price"].ToString();
                    txtFreePrice.Value = dt.Rows[0]["FreePrice"].ToString();
                    txtDescription.Text = dt.Rows[0]["Description"].ToString();
                    IsEdit.Value = "0";
                }
            }
            catch { strRequestID = ""; }
            lblAdd.Visible = (IsEdit.Value.Length == 0);
            lblEdit.Visible = (IsEdit.Value.Length != 0);
            // A blank hidden value makes btnEdit_Click fail its Int32 check and show the error
            // alert.
            CheckedIDS.Value = strRequestID;
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                DatabaseProvider.GetInstance().InsertProductPackage(GetSource());
                this.RecordAdminLogForAdd();
                utils.ShowSuccess(new string[] { 
                        Resources.Resource.GoOnADD,"Promotions_ProductPackage_Operate.aspx",
                        Resources.Resource.ReturnList,strReturnPage
                });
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
                string strID = CheckedIDS.Value;
                // A non-Int32 ID throws here and jumps to the catch, so no update runs.
                if (!utils.IsInt32(strID))
                    throw new ArgumentException("id");
                DatabaseProvider.GetInstance().UpdateProductPackage(GetSource(), strID);
                RecordAdminLog("Edit", "ID={" + strID + "}");
                utils.ShowSuccess(new string[] { 
                        Resources.Resource.GoOnEdit,"Promotions_ProductPackage_Operate.aspx?id="+strID ,
                        Resources.Resource.ReturnList,strReturnPage
                });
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
        /// Builds the entity from the form fields. Convert.ToDecimal throws on non-numeric price
        /// text, and whichever save handler called this catches it and reports a failed operation.
        /// </summary>
        private ProductPackage GetSource()
        {
            ProductPackage objResource = new ProductPackage();
            
            objResource.Name = txtName.Text.Trim();
            objResource.SrcList = imgSrcList.Value;
            objResource.SrcDetail = imgSrcDetail.Value;
            objResource.Price = Convert.ToDecimal(txtPrice.Value);
            objResource.FreePrice = Convert.ToDecimal(txtFreePrice.Value);
            objResource.Description = txtDescription.Text.Trim();
            return objResource;
        }
    }
}
