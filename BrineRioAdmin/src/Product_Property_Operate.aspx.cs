/*
 * Adds or edits a product property under a product type, where an id of "0" means add mode. A
 * property is typed in by hand (InputType 0) or chosen from a list of values (InputType 1). In add
 * mode, list values are collected in a DataTable kept in ViewState["PropertyValue"] with local
 * sequential Ids. They are written to the database only after InsertProperty returns the new
 * PropertyId. In edit mode, each value add, edit or delete goes straight to the database and the
 * grid is reloaded from it. Grid row selection arrives through the CheckedIDS hidden field.
 */
using System;
using System.Data;


using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
namespace BrineRio.Admin
{
    public partial class Product_Property_Operate : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// This is read from the query string on every request and is "0" when absent, which
        /// selects add mode in every handler.
        /// </summary>
        public string id = string.Empty;
        /// <summary>
        /// This is the product type to preselect and to carry in the success links. It is "0" when
        /// absent, which matches the placeholder value.
        /// </summary>
        public string typeid = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();           
            // Both values are read before the IsPostBack check because the postback handlers
            // branch on id.
            id = Request.QueryString["id"] == null ? "0" : Request.QueryString["id"];
            typeid = Request.QueryString["typeid"] == null ? "0" : Request.QueryString["typeid"];
            if (!IsPostBack)
            {
                if (id != "0")
                {
                    BindData();
                    ChangeControlStatus();
                }
                else
                {
                    // The radio items are created in code in both branches. Their values "0" and
                    // "1" match the InputType that GetInfo writes.
                    rblInputType.Items.Insert(0, Resources.Resource.InputByHand);
                    rblInputType.Items[0].Value = "0";
                    rblInputType.Items.Insert(1, Resources.Resource.InputBySelect);
                    rblInputType.Items[1].Value = "1";                    
                    GetMaxOrderId();

                }
                DataTable dt = DatabaseProvider.GetInstance().GetProductType();
                // "0" is the placeholder value, and btnAdd_Click and btnEdit_Click reject it.
                utils.BindSelect(ddlPropertyId, dt.DefaultView, Resources.Resource.PleaseSelect, "0", typeid);              
            }
        }
        /// <summary>
        /// Loads the first row of GetPropertyById, so it throws if the id matches no row. IsSearch
        /// "0" unchecks the box and any other value checks it. InputType "1" shows the value area
        /// with the stored values, and a value other than "0" or "1" selects no radio item.
        /// </summary>
        private void BindData()
        {
            DataTable dt;
            dt = DatabaseProvider.GetInstance().GetPropertyById(id);
            txtName.Text = dt.Rows[0]["name"].ToString();
            txtOrderId.Text = dt.Rows[0]["OrderId"].ToString();
            rblInputType.Items.Insert(0, Resources.Resource.InputByHand);
            rblInputType.Items[0].Value = "0";
            rblInputType.Items.Insert(1, Resources.Resource.InputBySelect);
            rblInputType.Items[1].Value = "1";

            if (dt.Rows[0]["IsSearch"].ToString() == "0")
            {
                cbSearch_disable.Checked = false;
            }
            else
            {
                cbSearch_disable.Checked = true;
            }

            if (dt.Rows[0]["InputType"].ToString() == "0")
                rblInputType.Items[0].Selected = true;
            else if (dt.Rows[0]["InputType"].ToString() == "1")
            {
                rblInputType.Items[1].Selected = true;
                AreaPropertyValue.Visible = true;
                dt = DatabaseProvider.GetInstance().GetPropertyValueByPropertyID(id);
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
                
            }
        }

        private void ChangeControlStatus()
        {
            btnAdd.Visible = false;
            btnEdit.Visible = true;

            lblAdd.Visible = false;
            lblEdit.Visible = true;
        }
        private void GetMaxOrderId()
        {
            int MaxId = DbHelper.GetMaxID("OrderId", "Web_Property");
            // This suggests the next order number, e.g. a max of 7 gives "8".
            txtOrderId.Text = (MaxId + 1).ToString();
        }
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // The type and the input type must both be chosen before anything is written.
            if (ddlPropertyId.SelectedValue.ToString().Trim() == "0")
            {
                utils.JsAlert(Resources.Resource.PleaseSelectProperty);
                return;
            }
            if (!rblInputType.Items[0].Selected && !rblInputType.Items[1].Selected)
            {
                utils.JsAlert(Resources.Resource.PleaseSelectInputType);
                return;
            }
            DataTable PropertyDataRow = DatabaseProvider.GetInstance().InsertProperty(GetInfo());
            // InsertProperty returns a table whose first row carries the new PropertyId, which the
            // list values are then attached to.
            string propertid = PropertyDataRow.Rows[0]["PropertyId"].ToString();
            if (rblInputType.Items[1].Selected)
            {
                // For select input, each staged value is inserted under the new id. The local Ids
                // are dropped and each Value is passed through CheckStr here, since it was not
                // when staged.
                if (this.ViewState["PropertyValue"] != null)
                {
                    PropertyDataRow = (DataTable)this.ViewState["PropertyValue"];
                    for (int i = 0; i < PropertyDataRow.Rows.Count; i++)
                    {
                        PropertyValue propertyValue = new PropertyValue();
                        propertyValue.PropertyID = int.Parse(propertid);
                        propertyValue.Value = utils.CheckStr(PropertyDataRow.Rows[i]["Value"].ToString());
                        DatabaseProvider.GetInstance().InsertPropertyValue(propertyValue);
                    }
                }               
            }
            RecordAdminLog("Add", "ID={" + propertid + "}");
            // Offers "add another" for the same type or a return to that type's list.
            utils.ShowSuccess(Resources.Resource.GoOnADD, "Product_Property_Operate.aspx?typeid=" + typeid, Resources.Resource.ReturnList, "Product_Property_Manage.aspx?id="+typeid);
        }
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (ddlPropertyId.SelectedValue.ToString().Trim() == "0")
            {
                utils.JsAlert(Resources.Resource.PleaseSelectProperty);
                return;
            }
            if (!rblInputType.Items[0].Selected && !rblInputType.Items[1].Selected)
            {
                utils.JsAlert(Resources.Resource.PleaseSelectInputType);
                return;
            }
            int propertyId;
            // If id does not parse, propertyId stays 0.
            int.TryParse(id, out propertyId);
            // The table cleared depends on the chosen input type. With hand input,
            // Web_PropertyValue rows for this property are removed, so switching to hand input
            // discards the value list.
            if (rblInputType.Items[1].Selected)
            {
                DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductValuePlus WHERE PropertyID = " + propertyId);
            }
            else
            {
                DbHelper.ExecuteNonQuery("DELETE FROM Web_PropertyValue WHERE PropertyID = " + propertyId);
            }
            DatabaseProvider.GetInstance().EditProperty(GetInfo(), id);
            RecordAdminLog("Edit", "ID={" + id + "}");
            utils.ShowSuccess(Resources.Resource.GoOnEdit, "Product_Property_Operate.aspx?typeid=" + typeid + "&id=" + id, Resources.Resource.ReturnList, "Product_Property_Manage.aspx?id=" + typeid);
            
        }

        protected void btnPropertyValueAdd_Click(object sender, EventArgs e)
        {
            btnPropertyValueAdd.Visible = true;
            btnPropertyValueEdit.Visible = false;
            // An empty value is rejected before the Add/Edit buttons are touched further.
            if (txtPropertyValue.Text == "")
            {            
                utils.JsAlert(Resources.Resource.PleaseInputVoteTitle);
                return;
            }

            DataTable dtPropertyValues = DatabaseProvider.GetInstance().GetPropertyValueByPropertyID(id);

            // The text is compared by exact string equality against values already stored for this
            // id.
            if (dtPropertyValues.Rows.Count != 0)
            {
                for (int i = 0; i < dtPropertyValues.Rows.Count; i++)
                {
                    if (dtPropertyValues.Rows[i]["Value"].ToString() == txtPropertyValue.Text)
                    {
                        utils.JsAlert("不能输入相同的属性值！");
                        return;
                    }
                }
            }
            if (id == "0")
            {
                // The first staged value creates the table with Id "1".
                if (this.ViewState["PropertyValue"] == null)
                {
                    DataTable dt = new DataTable();                    
                    dt.Columns.Add("Id", typeof(string));
                    dt.Columns.Add("Value", typeof(string));
                    DataRow row = dt.NewRow();
                    row["Id"] = "1";
                    row["Value"] = txtPropertyValue.Text;
                    dt.Rows.Add(row);
                    this.ViewState["PropertyValue"] = dt;
                }
                else
                {                    
                    DataTable dt = (DataTable)this.ViewState["PropertyValue"];

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (txtPropertyValue.Text == dt.Rows[i]["Value"].ToString())
                        {
                            utils.JsAlert("不能输入重复值！");
                            return;
                        }
                    }

                    DataRow row = dt.NewRow();
                    // A new Id is one past the largest existing Id, e.g. Ids 1, 2 and 4 give 5, so
                    // Ids stay unique after deletions.
                    row["Id"] = (GetDataTableMaxId(dt) + 1).ToString();
                    row["Value"] = txtPropertyValue.Text.ToString();             
                    dt.Rows.Add(row);
                }               
                GridViewShow.DataSource = ((DataTable)this.ViewState["PropertyValue"]).DefaultView;
                GridViewShow.DataBind();

                txtPropertyValue.Text = "";

            }
            else
            {
                // In edit mode, the value is inserted at once and the grid is reloaded from the
                // database.
                PropertyValue pv = new PropertyValue();
                pv.Value = utils.CheckStr(txtPropertyValue.Text);
                pv.PropertyID = int.Parse(id);
                DatabaseProvider.GetInstance().InsertPropertyValue(pv);

                DataTable dt2 = DatabaseProvider.GetInstance().GetPropertyValueByPropertyID(id);
                GridViewShow.DataSource = dt2.DefaultView;
                GridViewShow.DataBind();

                txtPropertyValue.Text = "";
            }
        }
        
        protected void btnPropertyValueEdit_Click(object sender, EventArgs e)
        {           
            if (txtPropertyValue.Text == "")
            {
                utils.JsAlert(Resources.Resource.PleaseInputVoteTitle);
                return;
            }
            // The buttons return to add state only after a non-empty value passes the check.
            btnPropertyValueAdd.Visible = true;
            btnPropertyValueEdit.Visible = false;
            if(id == "0")
            {
               DataTable dt = (DataTable)this.ViewState["PropertyValue"];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
                    // Only the staged row whose Id equals CheckedIDS is changed, and its text is
                    // not passed through CheckStr here.
                    if (CheckedIDS.Value.ToString() == row["Id"].ToString())
                    {
                        row.BeginEdit();
                        row["Value"] = txtPropertyValue.Text.ToString();
                        row.EndEdit();
                    }
                }
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();

                txtPropertyValue.Text = "";
            }
            else
            {
                PropertyValue pv = new PropertyValue();
                pv.Value = utils.CheckStr(txtPropertyValue.Text);
                // In edit mode, CheckedIDS is the database id of the value row.
                DatabaseProvider.GetInstance().EditPropertyValue(pv, CheckedIDS.Value);

                DataTable dt2 = DatabaseProvider.GetInstance().GetPropertyValueByPropertyID(id);

                GridViewShow.DataSource = dt2.DefaultView;
                GridViewShow.DataBind();

                txtPropertyValue.Text = "";
            }
             
        }

        /// <summary>
        /// Shows the value area ready for a new value.
        /// </summary>
        protected void lbADD_Click(object sender, EventArgs e)
        {
            AreaPropertyValue.Visible = true;
            btnPropertyValueAdd.Visible = true;
            btnPropertyValueEdit.Visible = false;
        }

        /// <summary>
        /// Copies the selected value into the text box and switches to the edit button. In add mode
        /// it reads from the staged table, and in edit mode from the first row of
        /// GetPropertyValueById.
        /// </summary>
        protected void lbEdit_Click(object sender, EventArgs e)
        {
            AreaPropertyValue.Visible = true;
            btnPropertyValueAdd.Visible = false;
            btnPropertyValueEdit.Visible = true;
            if(id == "0")
            {
                DataTable dt = (DataTable)this.ViewState["PropertyValue"];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
                    if (CheckedIDS.Value.ToString() == row["Id"].ToString())
                    {
                        txtPropertyValue.Text = row["Value"].ToString();
                    }
                }
            }
            else
            {
                DataTable dt = DatabaseProvider.GetInstance().GetPropertyValueById(CheckedIDS.Value.ToString());
                txtPropertyValue.Text = dt.Rows[0]["Value"].ToString();
            }
            
        }

        protected void lbDel_Click(object sender, EventArgs e)
        {
            if(id == "0")
            {
                // The table cast from ViewState is the same object stored there, so removing a row
                // changes the staged list directly.
                DataTable dt = (DataTable)this.ViewState["PropertyValue"];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
                    if (CheckedIDS.Value.ToString() == row["Id"].ToString())
                    {
                        dt.Rows.RemoveAt(i);
                    }
                }

                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();

                this.ViewState["VoteOption"] = dt;
            }
            else
            {
                string columnnIDValue = CheckedIDS.Value;
                // In edit mode, the selected value is deleted in the database and the grid is
                // reloaded.
                DatabaseProvider.GetInstance().DeletePropertyValue(columnnIDValue);

                DataTable dt = DatabaseProvider.GetInstance().GetPropertyValueByPropertyID(id);
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
            
        }
        /// <summary>
        /// Returns the largest Id as an int, or 0 for an empty table. int.Parse throws on a
        /// non-numeric Id.
        /// </summary>
        private int GetDataTableMaxId(DataTable dt)
        {
            int MaxId = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (int.Parse(dt.Rows[i]["Id"].ToString()) > MaxId)
                    MaxId = int.Parse(dt.Rows[i]["Id"].ToString());
            }
            return MaxId;
        }


        protected void rblInputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Hand input hides the value area, and select input shows it.
            if (rblInputType.Items[0].Selected)
                AreaPropertyValue.Visible = false;
            else
            {
                AreaPropertyValue.Visible = true;
                if (Response.Cookies["ADD"].Value == "0")
                {
                    DataTable dt = DatabaseProvider.GetInstance().GetPropertyValueByPropertyID(id);
                    GridViewShow.DataSource = dt.DefaultView;
                    GridViewShow.DataBind();
                    txtPropertyValue.Text = "";
                }
            }
            
        }

        /// <summary>
        /// Builds the entity from the form, with Name passed through CheckStr. int.Parse on the
        /// dropdown value and on txtOrderId throws on non-numeric text. InputType is 1 whenever the
        /// first radio item is not selected. IsSelect is written as 0 in every case.
        /// </summary>
        private Property GetInfo()
        {
            Property property = new Property();
            property.Name = utils.CheckStr(txtName.Text);
            property.TypeID = int.Parse(ddlPropertyId.Text);
            property.OrderID = int.Parse(txtOrderId.Text);
            if (rblInputType.Items[0].Selected)
                property.InputType = 0;
            else
                property.InputType = 1;
            if (cbSearch_disable.Checked)
                property.IsSearch = 1;
            else
                property.IsSearch = 0;
            property.IsSelect = 0;
            return property;
        }       

       
    }
}
