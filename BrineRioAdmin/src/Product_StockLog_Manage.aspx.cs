 /*
  * Stock movement log page. On the first request it binds every log entry to the grid and fills
  * the in/out filter. Search rebinds the grid with GetStockLogSearch results for the name, date
  * range and direction. Delete removes the selected entries from the database and from the grid's
  * own view, then rebinds. FormatIsOut turns the stored direction into a localized label for the
  * grid.
  */
 using System;
 using System.Data;
 using System.Web;
 using System.Web.Security;
 using System.Web.UI;
 using System.Web.UI.WebControls;
 using System.Web.UI.WebControls.WebParts;
 using System.Web.UI.HtmlControls;
 using BrineRio.Common;
 using BrineRio.Data;
 
 namespace BrineRio.Admin
 {
 	public class Product_StockLog_Manage : BrineRio.Web.UI.AdminPage
 	{
         protected HtmlHead Head1;
         protected ManageHeader ManageHeader1;
         protected Label lblName;
         protected TextBox txtName;
         protected Label lblDate;
         protected TextBox txtStartDate;
         protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
         protected TextBox txtEndDate;
         protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
         protected Label lblIsOut;
         protected DropDownList ddlIsOut;
         protected Button btnSearch;
         protected LinkButton btnAdd;
         protected LinkButton btnDel;
         protected BrineRio.Control.BrineRioGridView GridViewShow;
         protected HiddenField CheckedIDS;
         protected HiddenField PageIndex;
         protected HiddenField MaxPageIndex;
         protected UserControl Alert;
         protected UserControl PageBottom1;
         protected HtmlForm form1;
 
 	    #region 页首申明,页面加载
         /// <summary>
         /// Lists are built only on the first request because BindDDL inserts items, so a rebuild
         /// on postback would duplicate them.
         /// </summary>
         protected void Page_Load(object sender, EventArgs e)
         {
             IsLogin();
             if (!IsPostBack)
             {
                 BindData();
             }
         }
         #endregion
 
 		
         private void BindData()
         {   
             DataView DataViewShow = DatabaseProvider.GetInstance().GetStockLog().DefaultView;
 
             GridViewShow.DataSource = DataViewShow;
             GridViewShow.DataBind();
 
             //绑定查询部分
             BindDDL(ddlIsOut, 0, Resources.Resource.SelectAll, "-1", true);
             // The select-all entry inserted at index 0 uses "-1" rather than an empty value. 0
             // means stock in and 1 means stock out, the same codes FormatIsOut reads.
             BindDDL(ddlIsOut, 1, Resources.Resource.InStock, "0", false);
             BindDDL(ddlIsOut, 2, Resources.Resource.OutStock, "1", false);
         }
 
         #region 绑定搜索下拉列表
         /// <summary>
         /// Inserts at the given position, so callers must add items in ascending index order or
         /// Insert throws.
         /// </summary>
         private void BindDDL(DropDownList ddl, int ddlindex, string ddlText, string ddlValue, bool ddlselectstatus)
         {
             ddl.Items.Insert(ddlindex, ddlText);
             ddl.Items[ddlindex].Value = ddlValue;
             if (ddlselectstatus)
                 ddl.SelectedIndex = ddlindex;
         }
         #endregion
 
 		#region 添加按钮事件
         protected void btnAdd_Click(object sender, EventArgs e)
         {
         	Response.Redirect("Product_StockLog_Operate.aspx");
         }
         #endregion
 
         #region 删除按钮事件
         protected void btnDel_Click(object sender, EventArgs e)
         {
             string ID = CheckedIDS.Value;
             DatabaseProvider.GetInstance().DeleteStockLog(ID);
             base.RecordAdminLog("Del", "ID={" + ID + "}");
             // The grid is rebound from its own current view rather than by calling GetStockLog
             // again, so the rows shown stay based on the last load or search.
             GridViewShow.DeleteDataView(ID);
             GridViewShow.ReBind();
         }
         #endregion
         
         /// <summary>
         /// 根据查询关键字出查询结果
         /// </summary>
         #region 查询关键字的实现
         protected void btnSearch_Click(object sender, EventArgs e)
         {
             // Only the name goes through CheckStr; the dates and the direction value ("-1" for
             // all) are passed as entered.
             string name = BrineRio.Common.utils.CheckStr(txtName.Text);
             string startDate = txtStartDate.Text;
             string endDate = txtEndDate.Text;
             string isOut = ddlIsOut.SelectedValue;
 
             DataView DataViewShow = DatabaseProvider.GetInstance().GetStockLogSearch(name,startDate,endDate, isOut).DefaultView;
 
             GridViewShow.DataSource = DataViewShow;
             GridViewShow.DataBind();
         }
         #endregion
         #region 格式化进出货情况
         /// <summary>
         /// 格式化进出货情况
         /// </summary>
         /// <param name="status">状态 0-入货 1-出货</param>
         public string FormatIsOut(string status)
         {
             string s = string.Empty;
             // Only "0" reads as stock in; every other value, including empty, shows stock out.
             if (status == "0")
                 s = Resources.Resource.InStock;
             else
                 s = Resources.Resource.OutStock;
             return s;
         }
         #endregion
     }
 }
