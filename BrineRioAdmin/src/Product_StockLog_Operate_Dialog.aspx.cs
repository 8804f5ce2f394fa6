 /*
  * Dialog that records one stock movement for the product named in the productid query string. On
  * the first request it selects the second direction item, fills the count from the Count query
  * value, and lists the product's variants with barcode, spec and stock. Adding builds a StockLog
  * from those controls, inserts it and logs the new row's id. When window=close is in the query
  * string, it also shows a message, reloads the opener and closes itself.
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
 using BrineRio.Entity;
 
 namespace BrineRio.Admin
 {
 	public class Product_StockLog_Operate_Dialog : BrineRio.Web.UI.AdminPage
 	{
         protected Label lblAdd;
         protected Label Label1;
         protected DropDownList ddlSpecList;
         protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
         protected Label lblIsOut;
         protected DropDownList ddlIsOut;
         protected Label lblCount;
         protected TextBox txtCount;
         protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator5;
         protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
         protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
         protected Button btnAdd;
         protected HtmlInputReset iptReset;
         protected UserControl PageBottom1;
         protected HtmlForm form1;
 
 	    #region 页首申明,页面加载
         private string productid = string.Empty;
         protected void Page_Load(object sender, EventArgs e)
         {
             IsLogin();
             // A missing productid becomes "0", which skips the variant list; GetInfo later parses
             // it as product 0.
             this.productid = ((Request.QueryString["productid"] == null) ? "0" : Request.QueryString["productid"]);
             if (!IsPostBack)
             {
                 DataView dv = new DataView();
                 if (this.productid != "0")
                 {
                     dv = DatabaseProvider.GetInstance().GetProductByID(this.productid).DefaultView;
                     ddlIsOut.SelectedIndex = 1;
                     txtCount.Text = Request.QueryString["Count"];
                     bindSpec(this.productid);
                 }
             }
         }
         #endregion
         private void bindSpec(string id)
         {
             // The variant list is cleared before refilling, so calling this again does not
             // duplicate entries.
             DataTable dt = DatabaseProvider.GetInstance().GetTrueProduct(id);
             ddlSpecList.Items.Clear();
             foreach (DataRow dr in dt.Rows)
             {
                 ListItem li = new ListItem();
                 // The spec description is added only when PdtSpec is non-empty. Each item value
                 // is the variant row Id, which GetInfo stores as TrueProductId.
                 if (dr["PdtSpec"].ToString().Length > 0)
                     li.Text = dr["BarCode"].ToString() + "  规格:" + dr["PdtDesc"].ToString() + "  库存:" + dr["Store"].ToString() + "件";
                 else
                     li.Text = dr["BarCode"].ToString() + "  库存:" + dr["Store"].ToString() + "件";
                 li.Value = dr["Id"].ToString();
                 ddlSpecList.Items.Add(li);
             }
         }
         #region 添加按钮事件
         protected void btnAdd_Click(object sender, EventArgs e)
         {
             DatabaseProvider.GetInstance().InsertStockLog(GetInfo());
             
             // GetInsertID is called after the insert so it can report the id of the row just
             // added to Web_StockLog.
             RecordAdminLog("Add", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_StockLog") + "}");
             if (Request.QueryString["window"] == "close")
             {
                 // Without window=close the insert still happens, but no confirmation script is
                 // written.
                 Response.Write("<script>alert('" + Resources.Resource.AddStockSuccess + "');opener.location.reload();window.close();</script>");
             }
         }
         #endregion
 
         #region 将数据实体类初始化
         private StockLog GetInfo()
         {
             // Every int.Parse throws on empty or non-numeric input, so a variant must be selected
             // and the count must be a whole number. The user is the logged-in admin, and the time
             // is the server's local time.
             StockLog sl = new StockLog();
             sl.ProductID = int.Parse(this.productid);
             sl.TrueProductId = int.Parse(ddlSpecList.SelectedValue);
             sl.Count = int.Parse(txtCount.Text);
             sl.IsOut = int.Parse(ddlIsOut.SelectedValue);
             sl.UserName = LoginID;
             sl.date = DateTime.Now;
             return sl;
         }
         #endregion
     }
 }
