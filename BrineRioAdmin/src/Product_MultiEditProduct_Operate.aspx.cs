/*
 * Lets an admin change fields on several products at once, in one of two modes chosen by the
 * posted edittype. Page_Load reads the posted ids, numbers, field list and mode, loads each
 * field's data type from ProductDataDic.config, and on first request fetches the products. Mode
 * "1" shows one shared input per field through a repeater whose controls are built in
 * rptProduct_ItemDataBound; any other mode shows a grid with one row per product. On the edit
 * button the posted form values are read back by position, turned into "field='value'" lists and
 * passed to EditProductByMulti with the target ids. Drop-down choices come from public methods of
 * this class named in the config and called by reflection.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Reflection;
using System.Text.RegularExpressions;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Web.UI;
using BrineRio.Control;

namespace BrineRio.Admin
{
    public class Product_MultiEditProduct_Operate : AdminPage
    {
        /// <summary>
        /// Raw posted values, filled in Page_Load on every request; each falls back to an empty
        /// string when its form key is absent.
        /// </summary>
        public string ids = string.Empty;
        public string nameFileds = string.Empty;
        public string numbers = string.Empty;
        public string ddlFields = string.Empty;
        public string edittype = string.Empty;
        public string dataFileds = string.Empty;
        public string dataTypeValueList = string.Empty;
        private short shrTabindex = 0;
        /// <summary>
        /// Field names from the posted "filed" value; both save paths index form entries by
        /// position in this array.
        /// </summary>
        private string[] nameFieldsArr;
        private string[] dataFiledsArr;
        /// <summary>
        /// Config types for the selected fields, in config file order rather than posted order;
        /// EditProductRecord reads it by the same position j as nameFieldsArr, so the two line up
        /// only when both orders agree.
        /// </summary>
        private string[] dataTypeArr;

        protected HtmlHead Head1;
        protected Label lblAdd;
        protected BrineRioGridView GridViewProduct;
        protected HtmlTable table1;
        protected HtmlGenericControl divMultiMode;
        protected Label lblProduct;
        protected Label lblProductList;
        protected Label lblIdList;
        protected Repeater rptProduct;
        protected HtmlTable table2;
        protected HtmlGenericControl divSingleMode;
        protected Button btnEdit;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            // The null fallbacks mean the later Split and string concatenation never see null.
            ids = Request.Form["ids"] == null ? "" : Request.Form["ids"];
            numbers = Request.Form["number"] == null ? "" : Request.Form["number"];
            edittype = Request.Form["edittype"] == null ? "" : Request.Form["edittype"];
            nameFileds = Request.Form["filed"] == null ? "" : Request.Form["filed"];
            // An empty field list still splits into one empty element, which IsSafeFieldNames
            // rejects.
            nameFieldsArr = nameFileds.Split(',');
            dataFileds = Request.Form["datafiled"] == null ? "" : Request.Form["datafiled"];
            dataFiledsArr = nameFileds.Split(',');
            // Runs on postbacks too, because btnEdit_Click needs dataTypeArr.
            LoadDataType();

            if (!IsPostBack)
            {
                // Fixed leading columns ending in a comma so the posted fields append directly;
                // e.g. dataFileds "price,stock" yields "id,name AS …,number AS …,srcdetail AS
                // …,price,stock".
                string datafield = "id,name AS " + Resources.Resource.ProductName + ",number AS " + Resources.Resource.ProductNumber + ",srcdetail AS " + Resources.Resource.ProductSrcDetail + ",";
                // Accepts comma-separated identifiers, each optionally followed by " AS alias":
                // "price,stock AS qty" passes, "price;x" fails. An empty value also matches, since
                // the group may repeat zero times.
                if (!Regex.IsMatch(dataFileds, @"^([A-Za-z_]\w*( AS \w+)?(,|$))*$"))
                {
                    utils.JsAlert("输入了不合法的数据");
                    return;
                }
                DataTable dt = DatabaseProvider.GetInstance().GetProductByMultiEdit(datafield + dataFileds, ids, numbers, edittype);
                // With no rows neither panel is changed.
                if (dt.Rows.Count != 0)
                {
                    if (edittype == "1")
                    {
                        divMultiMode.Visible = false;
                        divSingleMode.Visible = true;
                        lblProductList.Text = GetProductNameList(dt);
                        ShowProductData();
                    }
                    else
                    {
                        // Grid width grows 80 per selected field; e.g. five fields give "400".
                        table1.Width = (nameFileds.Split(',').Length * 80).ToString();
                        // Must run before ShowProductData, which reads the ddlFields it fills.
                        DataSet dsDic = GetDateSetFromDataDic();
                        ShowProductData(dt, dsDic);
                        divSingleMode.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// 加载数据类型
        /// </summary>
        private void LoadDataType()
        {
            string configPath = Server.MapPath("../ProductDataDic.config");
            XmlDocument doc = new XmlDocument();
            string strSelectXmlNode = "ProductDataDic";
            doc.Load(configPath);
            XmlNode objNode = doc.SelectSingleNode(strSelectXmlNode);
            string dataType = string.Empty;

            // Wrapping both sides in commas makes IndexOf match whole names only: ",price,stock,"
            // contains ",price," but not ",pri,".
            string filedsStr = "," + nameFileds + ",";
            int type = 0;
            // Matching types are joined with commas in config order; the counter keeps a leading
            // comma off the first one.
            for (int i = 0; i < objNode.ChildNodes.Count; i++)
            {
                string name = "," + objNode.ChildNodes[i].Attributes["DataValueName"].Value + ",";
                if (filedsStr.IndexOf(name) != -1)
                {
                    if (type == 0)
                    {
                        dataType += objNode.ChildNodes[i].Attributes["DataTypeValue"].Value;
                    }
                    else
                    {
                        dataType += "," + objNode.ChildNodes[i].Attributes["DataTypeValue"].Value;
                    }
                    type++;
                }
            }
            // If no entry matches, this yields a single empty string.
            dataTypeArr = dataType.Split(',');
        }

        /// <summary>
        /// Uses the edittype posted with this request to pick the save path, then hides that mode's
        /// panel, writes the admin log and shows the follow-up links.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (edittype == "1")
            {
                ProcessRPTBySingleMode();
                divSingleMode.Visible = false;
            }
            else
            {
                EditProductRecord();
                divMultiMode.Visible = false;
            }
            RecordAdminLog("Multi", "ID=" + "{}");
            utils.ShowSuccess(Resources.Resource.GoOnEdit, "Product_MultiEditProduct_List.aspx", Resources.Resource.ReturnList, "Product_Product_Manage.aspx");
        }

        /// <summary>
        /// Binds the grid for multi-row editing; LabelArray lists the four leading columns, and the
        /// drop-down settings carry what GetDateSetFromDataDic collected.
        /// </summary>
        private void ShowProductData(DataTable dt,DataSet ds)
        {
            GridViewProduct.DataSource = dt.DefaultView;
            GridViewProduct.MultiEditMode = true;
            GridViewProduct.LabelArray = "id," + Resources.Resource.ProductName + "," + Resources.Resource.ProductNumber + "," + Resources.Resource.ProductSrcDetail + "";
            GridViewProduct.DropDownListArray = ddlFields;
            GridViewProduct.DropDownListData = ds;
            GridViewProduct.DataBind();
        }

        /// <summary>
        /// 根据配置信息取值
        /// </summary>
        private DataSet GetDateSetFromDataDic()
        {
            string configPath = Server.MapPath("../ProductDataDic.config");
            XmlDocument doc = new XmlDocument();
            string strSelectXmlNode = "ProductDataDic";
            doc.Load(configPath);
            XmlNode objNode = doc.SelectSingleNode(strSelectXmlNode);
            DataSet ds = new DataSet();
            string filedsStr = "," + nameFileds + ",";
            for (int i = 0; i < objNode.ChildNodes.Count; i++)
            {
                string valueName = objNode.ChildNodes[i].Attributes["DataValueName"].Value;
                string dataType = objNode.ChildNodes[i].Attributes["DataType"].Value;
                string dataSource = objNode.ChildNodes[i].Attributes["DataSource"].Value;
                string dataText = objNode.ChildNodes[i].Attributes["DataTextName"].Value;
                string dataTypeTxt = objNode.ChildNodes[i].Attributes["DataTypeValue"].Value;
                // Unlike LoadDataType, the name is not wrapped in commas, so a config entry also
                // matches when it is part of a longer posted field name; e.g. "price" is found in
                // ",saleprice,".
                if (filedsStr.IndexOf(valueName) != -1 )
                {
                    // Builds a list that starts with a comma, e.g. ",int,decimal".
                    dataTypeValueList = dataTypeValueList + "," + dataTypeTxt;
                    if (dataType == "DropDownList")
                    {
                        ddlFields = ddlFields == "" ? dataText : ddlFields + "," + dataText;
                        // DataSource names a public method of this class such as YesOrNo,
                        // GetCategory or GetBrand; GetObject calls it and the result is cast to
                        // DataTable.
                        DataTable objdata = (DataTable)GetObject(dataSource);
                        // Named after the config index, so the third config entry gives "table2".
                        objdata.TableName = "table" + i.ToString();
                        ds.Tables.Add(objdata.Copy());
                    }
                }
            }
            return ds;
        }

        private void EditProductRecord()
        {
            DataView dt = (DataView)GridViewProduct.DataSource;
            string ids = "";
            string sql = "";
            if (!IsSafeFieldNames(nameFieldsArr))
            {
                utils.JsAlert("输入了不合法的数据");
                return;
            }
            // Each product takes nameFieldsArr.Length + 1 consecutive form entries from index 1,
            // and the last six entries are skipped; e.g. with three fields i is 1, 5, 9: id at
            // Form[1], values at Form[2..4].
            for (int i = 1; i < Request.Form.Count - 6; i = i + nameFieldsArr.Length + 1)
            {
                sql = "";
                for (int j = 0; j < nameFieldsArr.Length; j++)
                {
                    // The first position supplies the row's id; its value still comes from i + j +
                    // 1 like every other field.
                    if (j == 0)
                    {
                        ids = Request.Form[i + j];
                    }
                    else
                    {
                        // Only fields after the first are type-checked; the parsed number is
                        // discarded. A failure alerts and returns, so rows already saved in
                        // earlier iterations stay updated.
                        try
                        {
                            if (dataTypeArr[j] == "int")
                            {
                                int.Parse(Request.Form[i + j + 1].ToString());
                            }
                            else if (dataTypeArr[j] == "decimal")
                            {
                                decimal.Parse(Request.Form[i + j + 1].ToString());
                            }
                        }
                        catch (Exception er)
                        {
                            utils.JsAlert("输入了不合法的数据--" + er.Message + "-" + dataTypeArr[j] + "-" + Request.Form[i + j + 1].ToString());
                            return;
                        }
                    }
                    // Joins "name='value'" pairs with commas; e.g. fields a,b with values x,y give
                    // "a='x',b='y'".
                    sql = sql == "" ? nameFieldsArr[j] + "='" + utils.CheckStr(Request.Form[i + j + 1]) + "'" : sql + "," + nameFieldsArr[j] + "='" + utils.CheckStr(Request.Form[i + j + 1]) + "'";
                }
                // One update per product row, keyed by that row's id.
                DatabaseProvider.GetInstance().EditProductByMulti(sql, ids);
            }
        }

        /// <summary>
        /// True only when every name is a letter or underscore followed by letters, digits or
        /// underscores: "price_2" passes, "price AS p" fails. A null array or any null name gives
        /// false; an empty array gives true.
        /// </summary>
        private static bool IsSafeFieldNames(string[] names)
        {
            if (names == null)
            {
                return false;
            }
            foreach (string name in names)
            {
                if (name == null || !Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Collects the IDs into lblIdList, which ProcessRPTBySingleMode later uses as its targets,
        /// then reloads names from Web_Product and inserts "&lt;/br&gt;" after every fifth name;
        /// e.g. seven products give five names, a break, then two.
        /// </summary>
        private string GetProductNameList(DataTable dt)
        {
            string productList = "";
            int lineNum = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Appends to whatever text the label already holds.
                lblIdList.Text = lblIdList.Text == "" ? dt.Rows[i]["ID"].ToString() : lblIdList.Text + "," + dt.Rows[i]["ID"].ToString();
            }
            dt = DatabaseProvider.GetInstance().GetTabRecordById("Web_Product", "ID", lblIdList.Text);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (lineNum == 5)
                {
                    lineNum = 0;
                    productList += "</br>";
                }
                productList = productList == "" ? dt.Rows[i]["Name"].ToString() + "  " : productList + "   " + dt.Rows[i]["Name"].ToString() + "&nbsp&nbsp&nbsp|&nbsp&nbsp&nbsp";
                lineNum++;
            }
            return productList;
        }

        /// <summary>
        /// Builds one row per config entry whose key is in the posted fields (whole-name match),
        /// holding the key and its display text in config order, and binds the repeater, which
        /// raises rptProduct_ItemDataBound for each row.
        /// </summary>
        private void ShowProductData()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("TxtName");
            string configPath = Server.MapPath("../ProductDataDic.config");
            XmlDocument doc = new XmlDocument();
            string strSelectXmlNode = "ProductDataDic";
            doc.Load(configPath);
            XmlNode objNode = doc.SelectSingleNode(strSelectXmlNode);
            DataSet ds = new DataSet();
            string filedsStr = "," + nameFileds + ",";
            for (int i = 0; i < objNode.ChildNodes.Count; i++)
            {
                string valueName = objNode.ChildNodes[i].Attributes["DataValueName"].Value;
                string dataText = objNode.ChildNodes[i].Attributes["DataTextName"].Value;
                if (filedsStr.IndexOf("," + valueName + ",") != -1)
                {
                    DataRow dr = dt.NewRow();
                    dr["Name"] = valueName;
                    dr["TxtName"] = dataText;
                    dt.Rows.Add(dr);
                }
            }
            rptProduct.DataSource = dt;
            rptProduct.DataBind();
            shrTabindex = 0;
        }

        /// <summary>
        /// Reloads the config on every call and returns one attribute of the Dic element whose
        /// DataValueName equals id; with no match objNode is null and reading Attributes throws
        /// NullReferenceException.
        /// </summary>
        private string GetDataType(string id,string attriname)
        {
            string configPath = Server.MapPath("../ProductDataDic.config");
            XmlDocument doc = new XmlDocument();
            doc.Load(configPath);
            XmlNode objNode = doc.SelectSingleNode("/ProductDataDic/Dic[@DataValueName='" + id + "']");
            return objNode.Attributes[attriname].Value ;
        }

        private void ProcessRPTBySingleMode()
        {
            DataView dt = (DataView)GridViewProduct.DataSource;
            string ids = "";
            string sql = "";
            ids = lblIdList.Text;
            if (!IsSafeFieldNames(nameFieldsArr))
            {
                utils.JsAlert("输入了不合法的数据");
                return;
            }
            // Assumes the field inputs are the first posted entries in field order and the last
            // six are not fields; e.g. two fields and nine entries give i = 1, 2 and
            // "price='…',stock='…'".
            for (int i = 1; i < Request.Form.Count - 6; i++)
            {
                sql = sql == "" ? nameFieldsArr[i-1] + "='" + utils.CheckStr(Request.Form[i]) + "'" : sql + "," + utils.CheckStr(nameFieldsArr[i - 1]) + "='" + utils.CheckStr(Request.Form[i]) + "'";
            }
            // One update applies the same assignments to every id in lblIdList.
            DatabaseProvider.GetInstance().EditProductByMulti(sql, ids);
        }

        /// <summary>
        /// Public so GetObject's Type.GetMethod can find it by name; ID 1 is Yes and ID 0 is No.
        /// </summary>
        public DataTable YesOrNo()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("ID");
            DataRow dr = dt.NewRow();
            dr["ID"] = 1;
            dr["Name"] = Resources.Resource.Yes;
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["ID"] = 0;
            dr["Name"] = Resources.Resource.No;
            dt.Rows.Add(dr);
            return dt;
        }

        /// <summary>
        /// Orders the categories through utils.OrderData, then prefixes names by level for display
        /// in a drop-down.
        /// </summary>
        public DataTable GetCategory()
        {
            DataTable dt = DatabaseProvider.GetInstance().GetCategoryAll();
            dt = ChangeDtShowType(utils.OrderData(dt, false, false));
            return dt;
        }

        public DataTable GetBrand()
        {
            return DatabaseProvider.GetInstance().GetBrandAll();
        }

        /// <summary>
        /// A level L above 1 gets L-1 "┉" marks and then a leading "┝"; level 1 gets "┝" only;
        /// level 0 is unchanged. E.g. "Shoes" at level 3 becomes "┝┉┉Shoes".
        /// </summary>
        private DataTable ChangeDtShowType(DataTable dt)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                {
                    for (int j = 1; j < int.Parse(dt.Rows[i]["level"].ToString()); j++)
                    {
                        dt.Rows[i]["name"] = "┉" + dt.Rows[i]["name"].ToString();
                    }
                }
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 0)
                {
                    dt.Rows[i]["name"] = "┝" + dt.Rows[i]["name"].ToString();
                }
            }
            return dt;
        }

        /// <summary>
        /// Text fields get a 150-wide TextBox whose ID is the field key, and srcdetail also reveals
        /// its select button; DropDownList fields get a list bound to the configured method's name
        /// and id columns. Any other type adds no control.
        /// </summary>
        protected void rptProduct_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
           if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Label objNameKey = (Label)e.Item.FindControl("Name");
                string objNameType = GetDataType(objNameKey.Text, "DataType");
                HtmlTableCell tdCell = (HtmlTableCell)e.Item.FindControl("tdColumn");
                if (objNameType == "Text")
                {
                    TextBox txt = new TextBox();
                    txt.ID = objNameKey.Text;
                    txt.Text = "";
                    txt.Width = 150;
                    tdCell.Controls.Add(txt);
                    if (objNameKey.Text.ToLower() == "srcdetail")
                    {
                        HtmlInputButton btn = (HtmlInputButton)e.Item.FindControl("btnSelectSrcDetail");
                        btn.Visible = true;
                    }
                }
                else if (objNameType == "DropDownList")
                {
                    string objdatasource = GetDataType(objNameKey.Text, "DataSource");
                    DataTable dt = (DataTable)GetObject(objdatasource);
                    DropDownList ddl = new DropDownList();
                    ddl.TabIndex = -1;
                    ddl.ID = objNameKey.Text;
                    ddl.DataSource = dt;
                    ddl.DataTextField = "name";
                    ddl.DataValueField = "id";
                    ddl.DataBind();
                    tdCell.Controls.Add(ddl);
                }
            }
        }

        /// <summary>
        /// Calls a public parameterless instance method by name on a new page instance, not the
        /// current one, so it sees none of this request's state; an unknown name makes GetMethod
        /// return null and Invoke throw.
        /// </summary>
        private Object GetObject(string methodname)
        {
            Object objObj = new Product_MultiEditProduct_Operate();
            Type objType = objObj.GetType();
            MethodInfo objMethod = objType.GetMethod(methodname);
            return objMethod.Invoke(objObj, null);
        }
    }
}
