/*
 * Lets an admin choose products and product fields for a batch edit, then hands the choice to
 * Product_MultiEditProduct_Operate.aspx. Products are chosen either by category and brand or by
 * typed product numbers. On the first request BindData fills the radio lists, the category tree,
 * an empty brand list and the field list from ProductDataDic.config; later postbacks rely on view
 * state. Changing the category rebinds brands and reloads the candidate list, and Add and Del move
 * items between the candidate and chosen lists. Confirm joins the chosen ids, or the typed
 * numbers, and the fields into comma-separated strings and posts them through a self-submitting
 * hidden form.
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
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using System.Data.SqlClient;

namespace BrineRio.Admin
{
    /// <summary>
    /// Admin page class; its protected fields are the page's controls, and only lbSelectProduct
    /// carries the chosen products from one postback to the next.
    /// </summary>
    public class Product_MultiEditProduct_List : AdminPage
    {
        protected HtmlHead Head1;
        protected Label lblAdd;
        protected Label lblSelectType;
        protected RadioButtonList rblSelectType;
        protected Label lblCategory;
        protected DropDownList ddlCategory;
        protected HtmlTableRow trCategory;
        protected Label lblBrand;
        protected DropDownList ddlBrand;
        protected HtmlTableRow trBrand;
        protected Label lblProductList;
        protected Label lblNonSelectProduct;
        protected ListBox lbNonSelectProduct;
        protected Button btnAdd;
        protected Button btnDel;
        protected Label lblSelectProduct;
        protected ListBox lbSelectProduct;
        protected HtmlTableRow trProductList;
        protected Label lblNumber;
        protected TextBox txtNumber;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected HtmlTableRow trNumber;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected Label lblAttribute;
        protected ListBox lbAttribute;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected BrineRio.Control.HelpCtrl HelpCtrl2;
        protected Label lblEditType;
        protected RadioButtonList rblEditType;
        protected Button btnConfirm;
        protected HtmlInputButton Button1;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs the base page's login check before any binding or event handling.
            IsLogin();
            if (!IsPostBack)
            {
                // Binds only on the first request; on postback the lists come back from view
                // state, and rebinding would clear the user's selections.
                BindData();
            }
        }

        /// <summary>
        /// 绑定页面数据
        /// </summary>
        private void BindData()
        {
            // BindRbl selects an item only when its index equals selectindex, so passing 0 here
            // preselects "by category/brand" and "multi edit".
            BindRbl(rblSelectType, 0, Resources.Resource.SelectByCategoryBrand, "0", 0);
            BindRbl(rblSelectType, 1, Resources.Resource.SelectByNumber, "1", 0);
            BindRbl(rblEditType, 0, Resources.Resource.EditByMulti, "0", 0);
            BindRbl(rblEditType, 1, Resources.Resource.EditBySingle, "1", 0);
            DataTable dt = DatabaseProvider.GetInstance().GetCategoryAll();
            dt = utils.OrderData(dt, false, false);
            ChangeDDLShowType(ddlCategory, dt);
            // An empty view leaves the brand list with only the placeholder until a category is
            // picked.
            DataView orderView = new DataView();
            utils.BindSelect(ddlBrand, orderView, Resources.Resource.PleaseSelect, "");
            ProductDataDictionary();
        }

        /// <summary>
        /// 添加 RadioButtonList选项
        /// </summary>
        /// <param name="rbl">要添加的radiobutton实体</param>
        /// <param name="index">索引</param>
        /// <param name="nameField">nameField</param>
        /// <param name="valueField">valueField</param>
        /// <param name="selectindex">selectindex</param>
        private void BindRbl(RadioButtonList rbl, int index, string nameField, string valueField, int selectindex)
        {
            ListItem item = new ListItem();
            item.Text = nameField;
            item.Value = valueField;
            // Callers add items in index order 0 then 1, so Insert acts as an append.
            rbl.Items.Insert(index, item);
            if (index == selectindex) rbl.SelectedIndex = selectindex;
        }

        /// <summary>
        /// rblSelectType_SelectedIndexChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void rblSelectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Value "0" shows the category, brand and product-list rows; any other value shows
            // only the number row.
            if (rblSelectType.SelectedValue == "0")
            {
                trNumber.Visible = false;
                trBrand.Visible = true;
                trCategory.Visible = true;
                trProductList.Visible = true;
            }
            else
            {
                trNumber.Visible = true;
                trBrand.Visible = false;
                trCategory.Visible = false;
                trProductList.Visible = false;
            }
        }

        /// <summary>
        /// ddlCategory_SelectedIndexChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            string categoryid = ddlCategory.SelectedValue;
            // The placeholder item's value is "", which is mapped to "0".
            if (categoryid == "")
            {
                categoryid = "0";
            }
            BindBrandProType(categoryid);//绑定相关的品牌和类型
            // SearchProduct reads ddlBrand after BindBrandProType has rebound it, so the search
            // uses the freshly bound brand list.
            SearchProduct();//搜索
        }

        protected void ddlBrand_SelectedIndexChanged(object sender, EventArgs e)
        {
            SearchProduct();//搜索
        }

        #region 绑定下拉列表

        private void BindBrandProType(string categoryid)
        {
            // Also guards callers that pass the placeholder's empty value.
            if (categoryid == "")
            {
                categoryid = "0";
            }
            DataTable orderitem = DatabaseProvider.GetInstance().GetCategoryById(categoryid);//得到栏目的ID
            string Brandid_1 = "0";
            if (orderitem.Rows.Count > 0)
            {
                Brandid_1 = orderitem.Rows[0]["TypeId"].ToString();//属性查询
                // For a category whose level is not "0", element 1 of the comma-split Family is
                // used for the brand lookup. For example, Family ",3,7," splits to "", "3", "7",
                // "", so brands are read for "3". Family must contain at least one comma.
                if (orderitem.Rows[0]["level"].ToString() != "0")
                {
                    string[] buy = orderitem.Rows[0]["Family"].ToString().Split(',');//分类查询
                    categoryid = buy[1];
                }
            }
            DataView mydataview1 = DatabaseProvider.GetInstance().GetBrandCategoryByBrandId(categoryid, "category").DefaultView;
            utils.BindSelect(ddlBrand, mydataview1, Resources.Resource.PleaseSelect, "", "name", "brandid");//下拉菜单的数据绑定
        }

        /// <summary>
        /// 树型结构的下拉类
        /// </summary>
        /// <param name="ddl">下拉列表名称</param>
        /// <param name="dt">数据表</param>
        private void ChangeDDLShowType(DropDownList ddl, DataTable dt)
        {
            ddl.DataSource = dt;
            ddl.DataTextField = "name";
            ddl.DataValueField = "id";
            ddl.DataBind();
            // Item i is matched to data row i, so the prefixes are added before the placeholder is
            // inserted at index 0.
            for (int i = 0; i < ddl.Items.Count; i++)
            {
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                {
                    // Level n gets n-1 "┉" marks, then a "┝" in front: level 3 gives "┝┉┉Name",
                    // level 1 gives "┝Name", and level 0 is left unchanged.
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
            // Inserted after the loop so the row indexes stay aligned; its value "" is what the
            // change handlers map to "0".
            ddl.Items.Insert(0, Resources.Resource.PleaseSelect);
            ddl.Items[0].Value = "";
        }

        #endregion

        #region 查询数据+添加数据

        //查询数据
        private void SearchProduct()
        {

            // Only the category and brand dropdown values are passed non-empty; every other search
            // argument is an empty string.
            string strName = "";
            string strNumber = "";
            string categoryid = ddlCategory.SelectedValue;
            string strBarCode = "";
            string strSpe = "";
            string strType = "";
            string brandid = ddlBrand.SelectedValue;
            string attributelike = "";
            string strClassValue = "";
            string strAttribute = "";
            string strClassField = "";
            string strBarCode2 = "";

            //绑定选中的产品列表
            DataView mydataview = DatabaseProvider.GetInstance().GetProductSearch(strName, strNumber, categoryid, strBarCode, strSpe, strType, brandid, attributelike, strClassValue, strAttribute, strClassField, strBarCode2).DefaultView;
            // Rebinding replaces the whole candidate list; lbSelectProduct is left as it is.
            lbNonSelectProduct.DataSource = mydataview;
            lbNonSelectProduct.DataTextField = "name";
            lbNonSelectProduct.DataValueField = "id";
            lbNonSelectProduct.DataBind();
        }

        //添加数据
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.lbNonSelectProduct.Items.Count; i++)
            {
                if (this.lbNonSelectProduct.Items[i].Selected)
                {
                    // CheckValueExist returns true when the id is not yet in lbSelectProduct, so
                    // only new ids are copied.
                    if (CheckValueExist(this.lbSelectProduct, lbNonSelectProduct.Items[i].Value))
                    {
                        // A new item is built so the product stays in the candidate list as well.
                        ListItem newitem = new ListItem();
                        newitem.Text = this.lbNonSelectProduct.Items[i].Text;
                        newitem.Value = lbNonSelectProduct.Items[i].Value;
                        this.lbSelectProduct.Items.Add(newitem);
                    }
                }
            }
        }

        #endregion
        protected void btnDel_Click(object sender, EventArgs e)
        {
            int end = this.lbSelectProduct.Items.Count;
            if (end != -1)
            {
                // Walks backwards so removing an item does not shift the indexes of items not yet
                // visited.
                for (int i = this.lbSelectProduct.Items.Count - 1; i >= 0; i--)
                {
                    if (this.lbSelectProduct.Items[i].Selected)
                    {
                        this.lbSelectProduct.Items.Remove(this.lbSelectProduct.Items[i]);
                    }
                }
            }
        }

        #region 判断数据是否存在+产品属性列表+修改数据按钮
        /// <summary>
        /// 判断数据是否存在
        /// </summary>
        /// <param name="lb">listbox名称</param>
        /// <param name="addValueFiled">添加的数据</param>
        private bool CheckValueExist(ListBox lb, string addValueFiled)
        {
            // True means "not found"; values are compared after trimming, and an empty list gives
            // true.
            bool check = true;
            for (int i = 0; i < lb.Items.Count; i++)
            {
                if (lb.Items[i].Value.Trim() == addValueFiled.Trim())
                {
                    check = false;
                    break;
                }
            }
            return check;
        }

        /// <summary>
        /// 产品属性列表
        /// </summary>
        private void ProductDataDictionary()
        {
            // The config file is resolved one directory above the page.
            string fileName = Server.MapPath("../ProductDataDic.config");
            XmlDocument xmlDoc = new XmlDocument();
            string attName = "ProductDataDic";

            xmlDoc.Load(fileName);
            // The root element is named ProductDataDic, and each of its child nodes is read for
            // the DataValueName, DataName and DataTextName attributes.
            XmlNode xn = xmlDoc.SelectSingleNode(attName);

            for (int i = 0; i < xn.ChildNodes.Count; i++)
            {
                ListItem strListItem = new ListItem();
                // Packs two attributes into one value joined by a comma; GetSelectDataDic splits
                // it back, so neither attribute may itself contain a comma.
                strListItem.Value = xn.ChildNodes[i].Attributes["DataValueName"].Value + "," + xn.ChildNodes[i].Attributes["DataName"].Value;
                strListItem.Text = xn.ChildNodes[i].Attributes["DataTextName"].Value;
                this.lbAttribute.Items.Add(strListItem);

            }
        }

        /// <summary>
        /// 修改数据按钮
        /// </summary>
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            string edittype = rblEditType.SelectedValue;
            string selecttype = rblSelectType.SelectedValue;
            // Returns, for example, "A,B&datafiled=X,Y" for two selected items valued "A,X" and
            // "B,Y".
            string datafile = GetSelectDataDic(lbAttribute);
            string url = string.Empty;
            url = "Product_MultiEditProduct_Operate.aspx";
            if (rblSelectType.SelectedValue == "0")//类目/品牌选择
            {
                //产品id数据
                string ids = GetSelectProductID(this.lbSelectProduct);
                // With an empty chosen list an alert is shown and nothing is posted.
                if (ids == "")
                {
                    utils.JsAlert(Resources.Resource.PleaseSelectProduct);
                }
                else
                {
                    //***********以post方式跳转至修改页面
                    string[] nameArray = { "edittype", "ids", "filed", "datafiled" };
                    // Part 0 before '&' gives the DataValueName list ("A,B"); part 1 with its
                    // prefix removed gives the DataName list ("X,Y").
                    string[] valueArray = { edittype, ids, datafile.Split('&')[0], datafile.Split('&')[1].Replace("datafiled=", "") };
                    PostData(url, nameArray, valueArray);
                }
            }
            else
            {
                //编号数据
                string ids = txtNumber.Text.Trim();
                // Turns one number per line into a comma list: "N1\r\n\r\nN2" loses its \r to
                // become "N1\n\nN2", then "N1,,N2", then "N1,N2".
                ids = utils.CheckStr("" + ids.Replace("\r", "").Replace("\n", ",").Replace(",,", ",") + "");

                //***********以post方式跳转至修改页面
                string[] nameArray = { "edittype", "number", "filed", "datafiled" };
                string[] valueArray = { edittype, ids, datafile.Split('&')[0], datafile.Split('&')[1].Replace("datafiled=", "") };
                PostData(url, nameArray, valueArray);
            }
        }

        /// <summary>
        /// PostData
        /// 从一个页面用post方式向另一个页面传递 直接使用了Response.Write方法
        /// </summary>
        /// <param name="url">跳转的url</param>
        /// <param name="nameArray">以post方式传递的参数数组(字段名)</param>
        /// <param name="valueArray">以post方式传递的参数数组(值)</param>
        private void PostData(string url, string[] nameArray, string[] valueArray)
        {
            // The handler's output replaces the page: a hidden form is written and submitted by
            // script in the browser.
            Response.Write("<form id='submitform' action='" + url + "' method=post>");
            for (int i = 0; i < nameArray.Length; i++)
            {
                // Names and values are HTML-attribute-encoded before they are written into the
                // inputs.
                Response.Write("<input type=hidden name=\"" + HttpUtility.HtmlAttributeEncode(nameArray[i]) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(valueArray[i]) + "\">");
            }
            Response.Write("</form>");
            Response.Write("<script>document.getElementById('submitform').submit();</script>");
            // Ends the response so the page's normal markup is not rendered after the form.
            Response.End();
        }

        /// <summary>
        /// 得到选中的Product_ID
        /// </summary>
        /// <param name="lb">lb</param>
        /// <returns>返回id字符</returns>
        private string GetSelectProductID(ListBox lb)
        {
            string str = "";
            for (int i = 0; i < lb.Items.Count; i++)
            {
                // Joins every item in the list, not only the highlighted ones, for example "5,9";
                // an empty list gives "".
                str = str == "" ? lb.Items[i].Value : str + "," + lb.Items[i].Value;
            }
            return str;
        }

        /// <summary>
        /// 得到链接的数据字典
        /// </summary>
        /// <param name="lb">lb</param>
        /// <returns>返回选择的集合</returns>
        private string GetSelectDataDic(ListBox lb)
        {
            string str = "";
            string str1 = "";
            for (int i = 0; i < lb.Items.Count; i++)
            {
                if (lb.Items[i].Selected)
                {
                    // Element 1 exists because ProductDataDictionary always joins two attributes
                    // with a comma.
                    string[] _select = lb.Items[i].Value.Split(',');
                    str = str == "" ? _select[0] : str + "," + _select[0];
                    str1 = str1 == "" ? _select[1] : str1 + "," + _select[1];
                }
            }
            // With nothing selected this returns "&datafiled=", so splitting on '&' still yields
            // two empty parts.
            return str + "&datafiled=" + str1;
        }

        #endregion

    }
}
