/*
 * Creates or edits one guide record and the list of products linked to it. On first load,
 * Page_Load points the picture button at the content editor, and BindData fills the form when the
 * "id" query value is an integer. InitProductList then loads categories and products into the
 * selector. BindData leaves the IsEdit hidden field empty for a new record or sets it to "0" for
 * an edit, and copies the id into CheckedIDS. On submit, btnAddSubmit_Click reads those two hidden
 * fields to choose insert or update, and builds the entity with GetSource.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


using Sample.Web.UI.Compatibility;
using BrineRio.Common;
using BrineRio.Control;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Config.Provider;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
	public class Promotions_Guide_Operate : AdminPage
	{
		protected System.Web.UI.WebControls.Label lblAdd;
		protected System.Web.UI.WebControls.Label lblEdit;
		protected System.Web.UI.WebControls.HyperLink lkReturn;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvName;
		protected System.Web.UI.WebControls.Label Label4;
		protected BrineRio.Control.NumberBox txtOrderID;
		protected System.Web.UI.WebControls.Label Label2;
		protected BrineRio.Control.ImageBox imgSrcDetail;
		protected System.Web.UI.WebControls.Label Label3;
		protected BrineRio.Control.ImageBox imgSrcList;
		protected BrineRio.Control.HelpCtrl HelpCtrl1;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtSearchKey;
		protected BrineRio.Control.HelpCtrl HelpCtrl3;
		protected System.Web.UI.WebControls.Label Label11;
		protected BrineRio.Control.SelectListBox slbProductId;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.HtmlControls.HtmlButton btnSelectPicture;
		protected BrineRio.Control.FCKeditor txtContent;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.HtmlControls.HtmlTable OperateTable;
		protected System.Web.UI.WebControls.Panel PanelShow;
		protected System.Web.UI.UserControl PageBottom;
		protected System.Web.UI.WebControls.HiddenField CheckedIDS;
		protected System.Web.UI.WebControls.HiddenField IsEdit;
		protected System.Web.UI.WebControls.HiddenField PageIndex;
		protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
		protected System.Web.UI.UserControl Alert;
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// This is set on every request, postbacks included, so the return link always has its
			// target.
			lkReturn.NavigateUrl = Resources.PageFlow.Promotions_Guide_Manage_Return;

			if (!IsPostBack)
			{
				string virtualPath = "";
				BrineRio.Config.BaseConfigInfo baseConfigInfo = BaseConfigInfoProvider.GetRealBaseConfig();
				virtualPath = baseConfigInfo.VirtualPath;

				// The dialog script gets the editor's control ID and the virtual path from the
				// base config, so it can write the chosen picture into the editor.
				this.btnSelectPicture.Attributes.Add("onclick", "return OpenDialogPageForFckEdit('" + this.txtContent.ID + "', '" + virtualPath + "');");
				
				BindData();

				InitProductList();
			}
		}

        #region 自定义方法

        /// <summary>
        /// ASP.NET builds a new page object for each request, so this value is lost between
        /// requests; submit reads the id back from CheckedIDS instead.
        /// </summary>
        string strRequestID = "";

		private void BindData()
		{
			try
			{
				IsEdit.Value = "";

				// If the query string has no "id", QueryString returns null and ToString throws.
				// The catch then clears strRequestID and the page opens in add mode.
				strRequestID = Request.QueryString["id"].ToString();

				if (utils.IsInt32(strRequestID))
				{
					DataTable dt = DatabaseProvider.GetInstance().GetGuideSearch(
						Convert.ToInt32(strRequestID), "");

					// This expects the search to return at least one row; an empty table throws
					// here, and the catch leaves the page in add mode.
					this.txtName.Text = dt.Rows[0]["Name"].ToString();
					this.imgSrcDetail.Value = dt.Rows[0]["SrcDetail"].ToString();
					this.imgSrcList.Value = dt.Rows[0]["SrcList"].ToString();
					this.txtContent.Text = dt.Rows[0]["Content"].ToString();
					this.txtOrderID.Value = dt.Rows[0]["OrderID"].ToString();
					this.txtSearchKey.Text = dt.Rows[0]["SearchKey"].ToString();

					//产品
					dt = DatabaseProvider.GetInstance().GetGuideProductByID(strRequestID, "");
					// The linked product IDs are joined with commas: rows 3, 7 and 9 give "3,7,9",
					// the format SelectItems takes.
					string strProductID = "";
				    foreach(DataRow dr in dt.Rows)
				    {
                        if (strProductID.Length > 0) strProductID += ",";
                        strProductID += dr["ProductID"].ToString();
				    }
					this.slbProductId.SelectItems = strProductID;

					// Only the length of IsEdit is checked later, so any non-empty value means
					// edit mode.
					IsEdit.Value = "0";
				}
			}
			catch
			{
                strRequestID = "";
			}

			lblAdd.Visible = IsEdit.Value.Length == 0;			
			lblEdit.Visible = IsEdit.Value.Length != 0;
			// CheckedIDS carries the record id to the submit postback; it is empty in add mode.
			CheckedIDS.Value = strRequestID;
		}

		private void InitProductList()
		{
			DataTable category = DatabaseProvider.GetInstance().GetCategoryAll();
			DataTable product = DatabaseProvider.GetInstance().GetProductAll();
			category = utils.OrderData(category, true, true);

			category = utils.ResetDataName(category);

			// Categories bind by their Name and ID columns, and products by Name and ID;
			// CategoryIDField names the product column CategoryID.
			this.slbProductId.CategoryTextField = "Name";
			this.slbProductId.CategoryValueField = "ID";
			this.slbProductId.TextField = "Name";
			this.slbProductId.ValueField = "ID";
			this.slbProductId.CategoryIDField = "CategoryID";
			this.slbProductId.CategorySrc = category;
			this.slbProductId.DataSrc = product;
		}

		/// <summary>
		/// Returns true for null or empty input, and for a comma list whose non-blank trimmed items
		/// all pass IsInt32. Blank entries are skipped, so "3, 7,,9" passes and "3,x" fails.
		/// </summary>
		private static bool IsIDList(string ids)
		{
			if (string.IsNullOrEmpty(ids)) return true;
			foreach (string id in ids.Split(','))
			{
				string item = id.Trim();
				if (item.Length > 0 && !utils.IsInt32(item)) return false;
			}
			return true;
		}
		#endregion

		#region 提交按钮连接
		protected void btnAddSubmit_Click(object sender, System.EventArgs e)
		{
			try
			{
                string productID = slbProductId.SelectItems;
				// The selector's value is checked before it reaches insert or update.
				if (!IsIDList(productID))
				{
					utils.JsAlert(Resources.Resource.MsgErrOperateFail);
					return;
				}
				// A bad order number makes GetSource throw; the catch below turns that into the
				// failure alert.
				Guide source = GetSource();

				if (IsEdit.Value.Length == 0)
				{
                    DatabaseProvider.GetInstance().InsertGuide(source, productID);
					RecordAdminLogForAdd();
					utils.ShowSuccess(
						Resources.Resource.GoOnADD, "Promotions_Guide_Operate.aspx",
						Resources.Resource.ReturnList, Resources.PageFlow.Promotions_Guide_Manage_Return
					);
				}
				else
				{
					// The id is checked again because hidden field values are posted back from the
					// browser.
					string strTableID = CheckedIDS.Value.Trim();
					if (!utils.IsInt32(strTableID))
					{
						utils.JsAlert(Resources.Resource.MsgErrOperateFail);
						return;
					}

                    DatabaseProvider.GetInstance().UpdateGuide(source, strTableID, productID);
					RecordAdminLog("Edit", "ID={" + strTableID + "}");
					// The continue link reopens this page with the same id, so it loads again in
					// edit mode.
					utils.ShowSuccess(
						Resources.Resource.GoOnEdit, "Promotions_Guide_Operate.aspx?id=" + strTableID,
						Resources.Resource.ReturnList, Resources.PageFlow.Promotions_Guide_Manage_Return
					);
				}
			}
			catch
			{
				utils.JsAlert(Resources.Resource.MsgErrOperateFail);
			}
		}
		#endregion

		#region 返回按钮连接
		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect(Resources.PageFlow.Promotions_Guide_Manage_Return);
		}
		#endregion

		#region 操作 - 获取信息实体
		private BrineRio.Entity.Guide GetSource()
		{
			BrineRio.Entity.Guide source = new BrineRio.Entity.Guide();

			source.Name = txtName.Text.Trim();
			source.SrcList = imgSrcList.Value;
			source.SrcDetail = imgSrcDetail.Value;
			// A value that does not convert throws here, which the caller reports as a failed
			// operation.
			source.OrderID = Convert.ToInt32(txtOrderID.Value);
            source.SearchKey = txtSearchKey.Text.Trim();
            
			source.Content = txtContent.Text.Trim();
			return source;
		}
		#endregion
	}
}
