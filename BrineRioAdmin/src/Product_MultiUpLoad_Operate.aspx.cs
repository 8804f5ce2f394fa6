/*
 * Imports products in bulk from an uploaded CSV file. The first request fills the category tree
 * and an empty brand list, and a category change rebinds the brands. btnAdd saves the upload to a
 * temp file, parses it into a DataTable, keeps that table in ViewState, shows it in
 * GridViewProduct and deletes the file. btnInputRecord then rebuilds a Product for each grid row,
 * inserts it and marks the row √ or ×, copies new products into Web_TrueProduct and clears the
 * stored table. btnAdd must therefore run before btnInputRecord.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    /// <summary>
    /// Admin page class; ViewState["Product"] is the state shared between the preview postback and
    /// the import postback.
    /// </summary>
    public class Product_MultiUpLoad_Operate : AdminPage
    {
        protected HtmlHead Head1;
        protected Label lblAdd;
        protected Label lblCategory;
        protected DropDownList ddlCategory;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Label lblBrand;
        protected DropDownList ddlBrand;
        protected Label lblUpDataFile;
        protected FileUpload fuProduct;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected Label lblCsvDown;
        protected Button btnAdd;
        protected HtmlTable OperateTable;
        protected Label lblCategoryName;
        protected Label lblCategoryInfo;
        protected Label lblBrandName;
        protected Label lblBrandInfo;
        protected GridView GridViewProduct;
        protected Button btnInputRecord;
        protected HtmlGenericControl tabShowRecord;
        protected HtmlGenericControl divJs;
        protected HtmlForm form1;

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs the base page's login check before binding.
            IsLogin();
            // Dropdowns are bound once; later postbacks keep their items and selections in view
            // state.
            if (!IsPostBack)
            {
                //添加栏目类型
                DataTable dt = DatabaseProvider.GetInstance().GetCategoryAll();
                dt = utils.OrderData(dt, false, false);
                ChangeDDLShowType(ddlCategory, dt);

                DataView orderView = new DataView();
                utils.BindSelect(ddlBrand, orderView, Resources.Resource.PleaseSelect, "");

            }
        }

        /// <summary>
        /// 添加
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {

            // Switches from the upload form to the preview table.
            OperateTable.Visible = false;
            tabShowRecord.Visible = true;
            divJs.Visible = false;

            lblCategoryInfo.Text = ddlCategory.SelectedItem.Text;
            // A brand whose text is still the literal 请选择 is shown as 0.
            lblBrandInfo.Text = ddlBrand.SelectedItem.Text == "请选择" ? "0" : ddlBrand.SelectedItem.Text;
            string FileName = fuProduct.PostedFile.FileName;
            string[] fileArr = FileName.Split('.');
            // The extension is the text after the last dot, lowercased, so "a.CSV" gives "csv"; a
            // name with no dot is taken whole.
            string fileType = fileArr[fileArr.Length - 1].ToLower();
            // Month and day are not zero-padded, and uploads on the same day reuse one file name.
            string newFileName = "Product" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + ".csv";

            //回传文件不能为空
            if (fuProduct.PostedFile.ContentLength > 0)
            {
                //判断是不是用csv格式上传
                if (fileType == "csv")
                {
                    // The file is saved, then parsed from the same path.
                    fuProduct.PostedFile.SaveAs(System.Web.HttpContext.Current.Server.MapPath("../temp/tmpProduct/" + newFileName));
                    ShowProductData(CsvToDataTable(Server.MapPath("../temp/tmpProduct/" + newFileName)));
                    //删除临时文件
                    try
                    {
                        // The file is emptied, then deleted; any error is ignored so the preview
                        // still shows.
                        File.WriteAllText(Server.MapPath("../temp/tmpProduct/" + newFileName), "");
                        File.Delete(Server.MapPath("../temp/tmpProduct/" + newFileName));
                    }
                    catch { }
                }
                else
                {
                    // A non-CSV upload gets an alert and the page reloads.
                    Response.Write("<script>alert('" + Resources.Resource.AnExceptXLSFileType + "');window.location.href='Product_MultiUpLoad_Operate.aspx';</script>");
                }
            }
            else
            {
                utils.JsAlert("请选择上传文件");
            }
        }

        /// <summary>
        /// 读取CSV文件
        /// </summary>
        /// <param name="strFileName">绝对路径</param>
        private DataTable CsvToDataTable(string strFileName)
        {
            int columns = 0; //定义列的个数
            int rows = 0; //定义行的个数
            bool firstline = true; //定义是否是CSV的第一行

            // 创建表对象
            DataTable dt = new DataTable("CsvProduct");
            // Encoding.Default is the system's ANSI code page on .NET Framework.
            StreamReader sr = new StreamReader(strFileName, Encoding.Default);
            string strLine;

            //逐行读取CSV
            while ((strLine = sr.ReadLine()) != null)
            {
                // Each line is split on every comma; quotes get no special handling.
                string[] aryLine = strLine.Split(',');

                if (firstline)
                {
                    firstline = false;
                    // The column count is fixed by the header line; extra fields on later lines
                    // are dropped.
                    columns = aryLine.Length;
                    //第一行英文名称为每一列创建列名          
                    dt.Columns.Add("ID");
                    for (int i = 0; i < aryLine.Length; i++)
                    {
                        DataColumn dc = new DataColumn(aryLine[i]);
                        dt.Columns.Add(dc);
                    }
                }
                // The header line itself also becomes a data row, with ID 0.
                DataRow dr = dt.NewRow();
                //循环每一列
                for (int j = 0; j < columns; j++)//从第二列开始
                {
                    // A line shorter than the header throws here, and the missing cells are set to
                    // "1": with a 5-column header, a 3-field line gets "1" in columns 4 and 5.
                    try
                    {
                        dr[j + 1] = aryLine[j];
                    }
                    catch
                    {
                        dr[j + 1] = "1";
                    }
                }
                // ID is the zero-based line number, counting the header.
                dr[0] = rows;
                dt.Rows.Add(dr);
                rows++;
            }
            sr.Close();
            return dt;
        }

        /// <summary>
        /// 展示数据
        /// </summary>
        /// <param name="dt">数据表</param>
        private void ShowProductData(DataTable dt)
        {
            // Keeps the table in ViewState so the import postback can read it back.
            ViewState["Product"] = dt;
            GridViewProduct.DataSource = dt.DefaultView;
            GridViewProduct.DataBind();

        }

        protected void btnInputRecord_Click(object sender, EventArgs e)
        {
            // Nothing runs when the stored value is reported empty, for example after an import
            // has already cleared it.
            if (utils.IsNull(ViewState["Product"]) == "")
            {
                //如果为null则不执行
            }
            else
            {
                InsertProductRecord();

                RecordAdminLog("Multi", "ID={}");
                string[] toBody = { Resources.Resource.GoOnMultiUpload, "Product_MultiUpLoad_Operate.aspx", Resources.Resource.ReturnList, "Product_Product_Manage.aspx" };
                utils.ShowSuccess(toBody);
            }
        }

        /// <summary>
        /// 批量添加在线产品
        /// </summary>
        private void InsertProductRecord()
        {
            // Table row i and grid row i are read with the same index i, so the grid must list the
            // rows in table order.
            DataTable dt2 = (DataTable)ViewState["Product"];
            for (int i = 2; i < GridViewProduct.Rows.Count; i++)
            {
                //修改选择器ID
                Label lblID = (Label)GridViewProduct.Rows[i].FindControl("ID");
                //插入数据到数据库
                Product product = new Product();
                Guid strGUID = System.Guid.NewGuid();
                product.Name = utils.left(utils.CheckStr(GetValue(dt2, i, "Name")), 50);
                product.Number = utils.left(utils.CheckStr(GetValue(dt2, i, "Number")), 100);
                product.ShortName = utils.left(utils.CheckStr(GetValue(dt2, i, "ShortName")), 20);
                // Text columns use the three-argument GetValue, so a missing column gives "".
                product.Unit = utils.CheckStr(GetValue(dt2, i, "Unit"));
                product.ShortContent = utils.CheckStr(GetValue(dt2, i, "ShortContent"));
                product.SrcDetail = utils.CheckStr(GetValue(dt2, i, "SrcDetail"));
                product.SrcList = utils.CheckStr(GetValue(dt2, i, "SrcList"));
                product.Content = utils.CheckStr(GetValue(dt2, i, "Content"));
                product.SeoTitle = utils.CheckStr(GetValue(dt2, i, "SeoTitle"));
                product.SeoKeywords = utils.CheckStr(GetValue(dt2, i, "SeoKeywords"));
                product.SeoDescription = utils.CheckStr(GetValue(dt2, i, "SeoDescription"));
                product.VideoUrl = utils.CheckStr(GetValue(dt2, i, "VideoUrl"));
                product.VideoName = utils.CheckStr(GetValue(dt2, i, "VideoName"));
                // The first value that fails to parse skips all later numeric fields and
                // CategoryID. The row is then not inserted and is marked ×.
                try
                {
                    //数字列
                    product.Weight = decimal.Parse(GetValue(dt2, i, "Weight", ""));//重量
                    // Numeric columns use the four-argument GetValue, which turns an empty or
                    // missing cell into "0"; only non-numeric text throws.
                    product.MarketPrice = decimal.Parse(utils.CheckStr(GetValue(dt2, i, "MarketPrice", "")));
                    product.MemberPrice = decimal.Parse(utils.CheckStr(GetValue(dt2, i, "MemberPrice", "")));
                    product.PresentPrice = decimal.Parse(utils.CheckStr(GetValue(dt2, i, "PresentPrice", "")));
                    product.NeedPrice = decimal.Parse(utils.CheckStr(GetValue(dt2, i, "NeedPrice", "")));
                    product.Storage = int.Parse(GetValue(dt2, i, "Storage", ""));
                    product.OrderID = int.Parse(GetValue(dt2, i, "OrderID", ""));
                    // HitCount is filled from the ReviewCount column.
                    product.HitCount = int.Parse(GetValue(dt2, i, "ReviewCount", ""));
                    product.Score = int.Parse(GetValue(dt2, i, "Score", ""));
                    product.BuyNum = int.Parse(GetValue(dt2, i, "BuyNum", ""));
                    product.VideoWidth = int.Parse(GetValue(dt2, i, "VideoWidth", ""));
                    product.VideoHeight = int.Parse(GetValue(dt2, i, "VideoHeight", ""));
                    product.AlertCount = int.Parse(GetValue(dt2, i, "AlertCount", ""));

                    product.IsOnSale = int.Parse(GetValue(dt2, i, "IsOnSale", ""));
                    product.IsRecommond = int.Parse(GetValue(dt2, i, "IsRecommond", ""));
                    product.IsNew = int.Parse(GetValue(dt2, i, "IsNew", ""));
                    product.IsHot = int.Parse(GetValue(dt2, i, "IsHot", ""));
                    product.IsSpecialOffer = int.Parse(GetValue(dt2, i, "IsSpecialOffer", ""));
                    product.IsAlert = int.Parse(GetValue(dt2, i, "IsAlert", ""));
                    product.IsVirtual = int.Parse(GetValue(dt2, i, "IsVirtual", ""));
                    product.IsChangedBuy = int.Parse(GetValue(dt2, i, "IsChangedBuy", ""));
                    product.IsChanged = int.Parse(GetValue(dt2, i, "IsChanged", ""));
                    product.IsPresent = int.Parse(GetValue(dt2, i, "IsPresent",""));

                    // The category placeholder's value "" fails to parse, so without a category
                    // every row is marked ×.
                    product.CategoryID = int.Parse(ddlCategory.SelectedValue);
                }
                catch
                {
                    if (lblID != null) lblID.Text = "×";
                    continue;
                }
                //产品栏目
                product.CategoryFamily = (DatabaseProvider.GetInstance().GetCategoryById(ddlCategory.SelectedValue).Rows[0]["Family"].ToString() + "," + ddlCategory.SelectedValue + ",").Replace(",,", ",");
                product.CategoryName = utils.CheckStr(ddlCategory.SelectedItem.Text.ToString());

                // The brand placeholder's value "" is stored as BrandID 0.
                if (ddlBrand.SelectedValue != "")
                    product.BrandID = int.Parse(ddlBrand.SelectedValue);
                else
                {
                    product.BrandID = 0;
                }
                product.BrandName = utils.CheckStr(ddlBrand.SelectedItem.Text.ToString());
                product.Date = DateTime.Now;
                product.ModifyDate = DateTime.Now;
                product.GUID = strGUID;
                product.IsAutoCount = 0;//批量添加默认为不自动计算库存
                // A failed insert marks the row × and the loop goes on with the next row.
                if (lblID != null)
                {
                    try
                    {
                        DatabaseProvider.GetInstance().InsertProduct(product);
                        lblID.Text = "√"; //添加成功后 修改显示状态
                    }
                    catch
                    {
                        lblID.Text = "×";//添加不成功后 修改显示状态
                    }
                }
            }

            //插入真实产品表            
            DbHelper.ExecuteNonQuery("INSERT INTO Web_TrueProduct (ProductID,BarCode,Price,MarketPrice,Weight,Store) SELECT ID,Number,MemberPrice,MarketPrice,Weight,Storage FROM Web_Product WHERE ID NOT IN (SELECT ProductID FROM Web_TrueProduct)");
            // Clearing the stored table makes a second click skip the import, and the copy into
            // Web_TrueProduct above only adds products whose ID is not yet there.
            ViewState["Product"] = "";
        }

        /// <summary>
        /// 得到索引中的值
        /// </summary>
        /// <param name="dt2">数据表</param>
        /// <param name="dtindex">匹配索引</param>
        /// <param name="nameFiled">列名称</param>
        /// <returns>返回结果</returns>
        private string GetValue(DataTable dt2, int dtindex, string nameFiled)
        {
            // Any error, such as a missing column or a row index out of range, gives "".
            string str = string.Empty;
            try
            {
                str = dt2.Rows[dtindex][nameFiled].ToString();
            }
            catch
            {
                str = "";
            }
            return str;
        }

        /// <summary>
        /// 得到索引中的值
        /// </summary>
        /// <param name="dt2">数据表</param>
        /// <param name="dtindex">匹配索引</param>
        /// <param name="nameFiled">列名称</param>
        /// <param name="strFlag">为空返回0</param>
        /// <returns>返回结果</returns>
        private string GetValue(DataTable dt2, int dtindex, string nameFiled, string strFlag)
        {
            // An empty cell, a missing column or a bad row index all give "0", so decimal.Parse
            // and int.Parse see zero rather than "".
            string str = string.Empty;
            try
            {
                str = dt2.Rows[dtindex][nameFiled].ToString();
                if (str == "") str = "0";
            }
            catch
            {
                str = "0";
            }
            return str;
        }

        protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The placeholder's value "" is mapped to "0" inside BindBrandProType.
            string categoryid = ddlCategory.SelectedValue;//产品栏目类型ID
            BindBrandProType(categoryid);//绑定相关的品牌和类型
        }

        #region 绑定下拉菜单
        /// <summary>
        /// 绑定品牌 类型列表 
        /// </summary>
        /// <param name="categoryid">栏目ID</param>
        private void BindBrandProType(string categoryid)
        {
            if (categoryid == "")
            {
                categoryid = "0";
            }
            DataTable orderitem = DatabaseProvider.GetInstance().GetCategoryById(categoryid);
            string typeId = "0";
            if (orderitem.Rows.Count > 0)
            {
                typeId = orderitem.Rows[0]["TypeId"].ToString();
                // For a category whose level is not "0", element 1 of the comma-split Family is
                // used: Family ",3,7," gives "3".
                if (orderitem.Rows[0]["level"].ToString() != "0")
                {
                    string[] buy = orderitem.Rows[0]["Family"].ToString().Split(',');//分类查询
                    categoryid = buy[1];
                }
            }
            // Falls back to "0" when that Family element is empty.
            if (categoryid == "")
            {
                categoryid = "0";
            }
            DataView mydataview1 = DatabaseProvider.GetInstance().GetBrandCategoryByBrandId(categoryid, "category").DefaultView;
            utils.BindSelect(ddlBrand, mydataview1, Resources.Resource.PleaseSelect, "", "name", "brandid");//下拉菜单的数据绑定
        }

        /// <summary>
        /// 树型结构
        /// </summary>
        /// <param name="ddl">下拉列表名称</param>
        /// <param name="dt">数据表</param>
        private void ChangeDDLShowType(DropDownList ddl, DataTable dt)
        {
            // Binds the categories, then prefixes each item according to its level as a tree:
            // level 2 gives "┝┉Name".
            ddl.DataSource = dt;
            ddl.DataTextField = "name";
            ddl.DataValueField = "id";
            ddl.DataBind();
            for (int i = 0; i < ddl.Items.Count; i++)
            {
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                {
                    for (int j = 1; j < int.Parse(dt.Rows[i]["level"].ToString()); j++)
                    {
                        ddl.Items[i].Text = "┉" + ddl.Items[i].Text;
                    }
                }
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 0)
                {
                    ddl.Items[i].Text = "┝" + ddl.Items[i].Text;
                }

            }
            ddl.Items.Insert(0, Resources.Resource.PleaseSelect);
            // The placeholder's empty value is what makes int.Parse fail at import time when no
            // category is chosen.
            ddl.Items[0].Value = "";
        }
        #endregion
    }
}
