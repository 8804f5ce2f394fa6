/*
 * Serves an admin form that creates a product specification or edits one with its list of spec
 * values; an absent or "0" id query value means add mode. In add mode the value rows live only in
 * session: a SortedList of int keys under "spec", a key counter under "t", and a DataTable
 * snapshot of the repeater's text boxes under "SaveData", which bindhashtable merges back after
 * each add or delete. In edit mode row changes go straight to DatabaseProvider, and the repeater
 * is rebuilt from a "SaveSpecValueData" snapshot so unsaved text survives. After each rebind,
 * image-source visibility is reapplied and each row's image button is wired to OpenDialog.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using BrineRio.Common;
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Web.UI;

    /// <summary>
    /// Implements IRequiresSessionState so Session is available, which the add-mode handlers need
    /// because row state is carried between postbacks in session rather than in the database.
    /// </summary>
    public class Product_Specification_Add : AdminPage, IRequiresSessionState
    {
        protected HtmlForm form1;
        protected HtmlHead Head1;
        protected Label Label1;
        protected Label lblAdd;
        protected Label LbSpecSrc;
        protected Label LbSpecValue;
        protected Label lblEdit;
        protected Label lblName;
        protected Label lblOrderId;
        protected Label lblRemark;
        protected Label lblShowType;
        protected UserControl PageBottom1;
        protected RadioButtonList rblShowType;
        protected Repeater Repeater1;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator5;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Specification id from the query string, where "0" selects add mode. Page_Load sets it on
        /// every request before any event handler runs, so handlers such as btnEdit_Click can rely
        /// on it.
        /// </summary>
        public string id = string.Empty;
        /// <summary>
        /// Working copy of the session list of add-mode row keys; each key is an int from the "t"
        /// counter and each value is an empty string. SortedList orders by key and
        /// btnAddSpecValue_Click only hands out larger keys, so the newest row sorts last.
        /// </summary>
        protected SortedList ht = new System.Collections.SortedList();
        /// <summary>
        /// Row key counter for this request; it is seeded from Session["t"] when that value is
        /// present.
        /// </summary>
        private int i;
        /// <summary>
        /// Running number used to build each row's txtSrc client ID. It starts at 0 per request and
        /// is not reset between loops, so it matches item positions only while one wiring loop runs
        /// in a request.
        /// </summary>
        public int j = 0;
        protected TextBox txtName;
        protected TextBox txtOrderId;
        protected TextBox txtRemark;
        protected Button btnAdd;
        protected Button btnEdit;
        protected Button btnAddSpecValue;
        protected Button btnEditSpecValue;
        protected HtmlInputButton Button1;

        /// <summary>
        /// Rebuilds Repeater1 from the session key list, with method choosing how each key is
        /// matched to saved row text: "show" after a row is added, "del" after one is removed,
        /// "firstshow" on the first add-mode load. Every mode builds the columns SpecID, Value, Src
        /// and ID, and a fresh row uses the key for both SpecID and ID with an empty value. With no
        /// "spec" in session it binds an empty table.
        /// </summary>
        private void bindhashtable(string method)
        {
            DataTable table = new DataTable();
            DataColumn column = new DataColumn("SpecID");
            DataColumn column2 = new DataColumn("Value");
            DataColumn column3 = new DataColumn("Src");
            DataColumn column4 = new DataColumn("ID");
            table.Columns.Add(column);
            table.Columns.Add(column2);
            table.Columns.Add(column3);
            table.Columns.Add(column4);
            if (this.Session["spec"] != null)
            {
                this.ht = (SortedList)this.Session["spec"];
                if (this.ht.Count > 0)
                {
                    // 1-based position counter: "show" advances it inside its test, "firstshow"
                    // advances it separately, and "del" does not use it.
                    int num = 1;
                    int entryCount = this.ht.Count;
                    foreach (DictionaryEntry entry in this.ht)
                    {
                        if (method == "show")
                        {
                            // Only the last entry becomes a fresh row; earlier entries copy
                            // SaveData by position, which needs one saved row per earlier key in
                            // the same order. With keys 1, 2, 3: key 1 reads row 0, key 2 reads
                            // row 1, key 3 is new.
                            if (num++ == entryCount)
                            {
                                string entryValue = entry.Value.ToString();
                                DataRow row = table.NewRow();
                                row["SpecID"] = entry.Key.ToString();
                                row["Value"] = entryValue;
                                row["Src"] = entryValue;
                                row["ID"] = entry.Key.ToString();
                                table.Rows.Add(row);
                            }
                            else
                            {
                                DataTable savedData = (DataTable)this.Session["SaveData"];
                                DataRow row = table.NewRow();
                                row["SpecID"] = savedData.Rows[num - 2]["SpecID"];
                                row["Value"] = savedData.Rows[num - 2]["Value"];
                                row["Src"] = savedData.Rows[num - 2]["Src"];
                                row["ID"] = savedData.Rows[num - 2]["ID"];
                                table.Rows.Add(row);
                            }
                        }
                        // Keeps only saved rows whose ID equals a remaining key, so the removed
                        // key's row drops out while the others keep their typed text, in key
                        // order.
                        if (method == "del")
                        {
                            DataTable savedData = (DataTable)this.Session["SaveData"];
                            for (int i = 0; i < savedData.Rows.Count; i++)
                            {
                                if (entry.Key.ToString() == savedData.Rows[i]["ID"].ToString())
                                {
                                    DataRow row = table.NewRow();
                                    row["SpecID"] = savedData.Rows[i]["SpecID"];
                                    row["Value"] = savedData.Rows[i]["Value"];
                                    row["Src"] = savedData.Rows[i]["Src"];
                                    row["ID"] = savedData.Rows[i]["ID"];
                                    table.Rows.Add(row);
                                }
                            }
                        }
                        // After the increment, num-1 is this entry's 1-based position. A row is
                        // matched from SaveData by ID, and a fresh row is added when SaveData has
                        // fewer rows than that position. With 2 saved rows and keys 1, 2, 3, keys
                        // 1 and 2 are matched and key 3 gets a fresh row.
                        if (method == "firstshow")
                        {
                            num++;
                            if (this.Session["SaveData"] != null)
                            {
                                DataTable savedData = (DataTable)this.Session["SaveData"];
                                for (int j = 0; j < savedData.Rows.Count; j++)
                                {
                                    if (entry.Key.ToString() == savedData.Rows[j]["ID"].ToString())
                                    {
                                        DataRow row = table.NewRow();
                                        row["SpecID"] = savedData.Rows[j]["SpecID"];
                                        row["Value"] = savedData.Rows[j]["Value"];
                                        row["Src"] = savedData.Rows[j]["Src"];
                                        row["ID"] = savedData.Rows[j]["ID"];
                                        table.Rows.Add(row);
                                    }
                                }
                                if (savedData.Rows.Count < (num - 1))
                                {
                                    string entryValue = entry.Value.ToString();
                                    DataRow row = table.NewRow();
                                    row["SpecID"] = entry.Key.ToString();
                                    row["Value"] = entryValue;
                                    row["Src"] = entryValue;
                                    row["ID"] = entry.Key.ToString();
                                    table.Rows.Add(row);
                                }
                            }
                            else
                            {
                                // Without any snapshot, every key becomes a fresh empty row.
                                string entryValue = entry.Value.ToString();
                                DataRow row = table.NewRow();
                                row["SpecID"] = entry.Key.ToString();
                                row["Value"] = entryValue;
                                row["Src"] = entryValue;
                                row["ID"] = entry.Key.ToString();
                                table.Rows.Add(row);
                            }
                        }
                    }
                }
            }
            // Binding happens even when the table is empty, which clears the repeater.
            this.Repeater1.DataSource = table;
            this.Repeater1.DataBind();
            // Visibility and wiring come after DataBind, because that call creates the items whose
            // txtSrc and btnSelectImage controls are changed here.
            this.IsSpecSrc();
            for (int k = 0; k < this.Repeater1.Items.Count; k++)
            {
                string srcClientId = "";
                // Builds the row's txtSrc client ID as Repeater1_ctl plus a two-digit number: j=3
                // gives Repeater1_ctl03_txtSrc and j=12 gives Repeater1_ctl12_txtSrc. OpenDialog
                // receives this string as the target box's ID.
                if (this.j.ToString().Length == 1)
                {
                    srcClientId = "Repeater1_ctl0" + this.j.ToString() + "_txtSrc";
                }
                else
                {
                    srcClientId = "Repeater1_ctl" + this.j.ToString() + "_txtSrc";
                }
                ((HtmlInputButton)this.Repeater1.Items[k].FindControl("btnSelectImage")).Attributes.Add("onclick", "OpenDialog('" + srcClientId + "')");
                this.j++;
            }
        }

        /// <summary>
        /// Saves a new specification from the form, then each non-empty value row with its image
        /// source and order 0 under the new specification's id, read back through GetMaxId.
        /// Clearing "spec" afterwards stops the next add-mode load from showing these rows again.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            DatabaseProvider.GetInstance().InsertSpecification(this.GetInfo());
            int specId = this.GetMaxId();
            for (int i = 0; i < this.Repeater1.Items.Count; i++)
            {
                TextBox box = (TextBox)this.Repeater1.Items[i].FindControl("TBSpecValue");
                // Rows left blank are skipped rather than saved as empty values.
                if (box.Text.Length > 0)
                {
                    DatabaseProvider.GetInstance().InsertSpecValue(this.GetInfo(specId, box.Text, ((TextBox)this.Repeater1.Items[i].FindControl("txtSrc")).Text, 0));
                }
            }
            this.Session["spec"] = null;
            // The logged ID comes from GetInsertID for the Web_Specification table, separately
            // from the specId used above.
            base.RecordAdminLog("Add", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_Specification") + "}");
            utils.ShowSuccess(new string[] { Resources.Resource.GoOnADD, "Product_Specification_Add.aspx", Resources.Resource.ReturnList, "Product_Specification_Manage.aspx" });
        }

        /// <summary>
        /// Adds one blank row in add mode. The key is Session["t"] plus one, so keys keep rising
        /// across postbacks even though the field i restarts each request; for example t=3 yields
        /// key 4.
        /// </summary>
        protected void btnAddSpecValue_Click(object sender, EventArgs e)
        {
            if (this.Session["t"] != null)
            {
                this.i = Convert.ToInt32(this.Session["t"].ToString()) + 1;
            }
            else
            {
                this.i++;
            }
            this.Session["t"] = this.i;
            if (this.Session["spec"] != null)
            {
                this.ht = (SortedList)this.Session["spec"];
            }
            // SortedList.Add throws on a duplicate key; drawing each key from the rising counter
            // keeps them distinct.
            this.ht.Add(this.i, "");
            this.Session["spec"] = this.ht;
            // The snapshot must be taken before bindhashtable runs, while the repeater still holds
            // the old rows and their typed values.
            this.SaveData();
            this.bindhashtable("show");
        }

        /// <summary>
        /// Updates the specification, then writes every repeater row's value, changed or not, by
        /// the value id in Label2. An empty value is replaced with a fixed placeholder text before
        /// saving.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            DatabaseProvider.GetInstance().EditSpecification(this.GetInfo(), this.id);
            for (int i = 0; i < this.Repeater1.Items.Count; i++)
            {
                TextBox box = (TextBox)this.Repeater1.Items[i].FindControl("TBSpecValue");
                if (box.Text.Length == 0)
                {
                    box.Text = "无";
                }
                DatabaseProvider.GetInstance().EditSpecValue(this.GetInfo(int.Parse(this.id), box.Text, ((TextBox)this.Repeater1.Items[i].FindControl("txtSrc")).Text, 0), ((Label)this.Repeater1.Items[i].FindControl("Label2")).Text);
            }
            base.RecordAdminLog("Edit", "ID={" + this.id + "}");
            utils.ShowSuccess(new string[] { Resources.Resource.GoOnEdit, "Product_Specification_Add.aspx?id=" + this.id, Resources.Resource.ReturnList, "Product_Specification_Manage.aspx" });
        }

        /// <summary>
        /// Fills the form fields from the stored specification; when the id finds no row,
        /// utils.ShowFail is called with a return link to the product type list.
        /// </summary>
        private void BindData()
        {
            DataTable specificationById = DatabaseProvider.GetInstance().GetSpecificationById(this.id);
            if (specificationById.Rows.Count > 0)
            {
                this.txtName.Text = specificationById.Rows[0]["Name"].ToString();
                this.txtRemark.Text = specificationById.Rows[0]["Remark"].ToString();
                this.rblShowType.SelectedValue = specificationById.Rows[0]["ShowType"].ToString();
                this.txtOrderId.Text = specificationById.Rows[0]["OrderId"].ToString();
            }
            else
            {
                utils.ShowFail(new string[] { Resources.Resource.ReturnList, "Product_ProductType_Manage.aspx" });
            }
        }

        /// <summary>
        /// Binds the stored values of the specification being edited, wires each row's image button
        /// the same way bindhashtable does, applies the image column visibility and switches the
        /// row delete buttons through OperaterDel.
        /// </summary>
        private void BindSpecValue()
        {
            DataTable specValueBySpecId = DatabaseProvider.GetInstance().GetSpecValueBySpecId(this.id);
            this.Repeater1.DataSource = specValueBySpecId;
            this.Repeater1.DataBind();
            for (int i = 0; i < this.Repeater1.Items.Count; i++)
            {
                string srcClientId = "";
                if (this.j.ToString().Length == 1)
                {
                    srcClientId = "Repeater1_ctl0" + this.j.ToString() + "_txtSrc";
                }
                else
                {
                    srcClientId = "Repeater1_ctl" + this.j.ToString() + "_txtSrc";
                }
                ((HtmlInputButton)this.Repeater1.Items[i].FindControl("btnSelectImage")).Attributes.Add("onclick", "OpenDialog('" + srcClientId + "')");
                this.j++;
            }
            this.IsSpecSrc();
            this.OperaterDel();
        }

        /// <summary>
        /// Switches the page to edit mode: the edit button and label replace the add ones, and
        /// btnEditSpecValue, which inserts a value row in the database at once, replaces the
        /// session-based btnAddSpecValue.
        /// </summary>
        private void ChangeControlStatus()
        {
            this.btnAdd.Visible = false;
            this.btnEdit.Visible = true;
            this.lblAdd.Visible = false;
            this.lblEdit.Visible = true;
            this.btnAddSpecValue.Visible = false;
            this.btnEditSpecValue.Visible = true;
        }

        /// <summary>
        /// Prefills the order field with the stored maximum plus one, so a maximum of 7 gives 8. It
        /// expects at least one returned row with a numeric orderid; otherwise the row index or
        /// int.Parse throws.
        /// </summary>
        private void GetMaxOrderId()
        {
            DataTable specificationMaxOrderId = DatabaseProvider.GetInstance().GetSpecificationMaxOrderId();
            this.txtOrderId.Text = (int.Parse(specificationMaxOrderId.Rows[0]["orderid"].ToString()) + 1).ToString();
        }

        /// <summary>
        /// Returns the largest specification ID, which btnAdd_Click uses as the id of the
        /// specification it has just inserted.
        /// </summary>
        private int GetMaxId()
        {
            DataTable specificationMaxId = DatabaseProvider.GetInstance().GetSpecificationMaxId();
            return int.Parse(specificationMaxId.Rows[0]["ID"].ToString());
        }

        /// <summary>
        /// Builds a spec value entity, passing the value text and image source through
        /// utils.CheckStr before they reach the database layer.
        /// </summary>
        private BrineRio.Entity.SpecValue GetInfo(int id, string svalues, string src, int orderId)
        {
            BrineRio.Entity.SpecValue specValue = new BrineRio.Entity.SpecValue();
            specValue.SpecID = id;
            specValue.SpecValues = utils.CheckStr(svalues);
            specValue.Src = utils.CheckStr(src);
            specValue.OrderId = orderId;
            return specValue;
        }

        /// <summary>
        /// Builds the specification entity from the form. ShowType and OrderId go through
        /// int.Parse, so a blank or non-numeric order field throws FormatException here.
        /// </summary>
        private BrineRio.Entity.Specification GetInfo()
        {
            BrineRio.Entity.Specification specification = new BrineRio.Entity.Specification();
            specification.Name = utils.CheckStr(this.txtName.Text);
            specification.Remark = utils.CheckStr(this.txtRemark.Text);
            specification.ShowType = int.Parse(this.rblShowType.SelectedValue);
            specification.OrderId = int.Parse(this.txtOrderId.Text);
            return specification;
        }

        /// <summary>
        /// Shows the image source header, each row's txtSrc box and its select-image button when
        /// show type "1" is selected, and hides them for any other value. The binding paths call it
        /// after each DataBind so that newly created items get the current setting.
        /// </summary>
        private void IsSpecSrc()
        {
            int num;
            if (this.rblShowType.SelectedValue.Equals("1"))
            {
                this.LbSpecSrc.Visible = true;
                for (num = 0; num < this.Repeater1.Items.Count; num++)
                {
                    this.Repeater1.Items[num].FindControl("txtSrc").Visible = true;
                }
                for (num = 0; num < this.Repeater1.Items.Count; num++)
                {
                    this.Repeater1.Items[num].FindControl("btnSelectImage").Visible = true;
                }
            }
            else
            {
                this.LbSpecSrc.Visible = false;
                for (num = 0; num < this.Repeater1.Items.Count; num++)
                {
                    this.Repeater1.Items[num].FindControl("txtSrc").Visible = false;
                }
                for (num = 0; num < this.Repeater1.Items.Count; num++)
                {
                    this.Repeater1.Items[num].FindControl("btnSelectImage").Visible = false;
                }
            }
        }

        /// <summary>
        /// Hides each row's IBDel button and shows its IBValueDel button; the edit-mode paths call
        /// it after binding.
        /// </summary>
        private void OperaterDel()
        {
            for (int i = 0; i < this.Repeater1.Items.Count; i++)
            {
                this.Repeater1.Items[i].FindControl("IBDel").Visible = false;
                this.Repeater1.Items[i].FindControl("IBValueDel").Visible = true;
            }
        }

        /// <summary>
        /// Checks login first, then resolves id on every request so postback handlers can read it.
        /// Only the first load binds: a non-"0" id loads the stored specification and values and
        /// switches to edit mode, otherwise the order field is prefilled and any session rows are
        /// shown through bindhashtable("firstshow").
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            base.IsLogin();
            this.id = (base.Request.QueryString["id"] == null) ? "0" : base.Request.QueryString["id"];
            if (!base.IsPostBack)
            {
                if (this.id != "0")
                {
                    this.BindData();
                    this.BindSpecValue();
                    this.ChangeControlStatus();
                    this.OperaterDel();
                }
                else
                {
                    this.GetMaxOrderId();
                    this.bindhashtable("firstshow");
                }
            }
        }

        protected void rblShowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reapplies the image column visibility to the rows already in the repeater without
            // rebinding them.
            this.IsSpecSrc();
        }

        /// <summary>
        /// Handles the two row delete commands: "del" removes an unsaved add-mode row from session
        /// only, while "delSpecValue" deletes a stored value from the database and rebuilds the
        /// repeater so the other rows keep their unsaved edits.
        /// </summary>
        protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName.Equals("del"))
            {
                // The snapshot is taken before removal so the remaining rows' typed text can be
                // restored by ID in bindhashtable("del").
                this.SaveData();
                RepeaterItem namingContainer = (RepeaterItem)((ImageButton)e.CommandSource).NamingContainer;
                int itemIndex = namingContainer.ItemIndex;
                // The Label1 text is read back as the session key, matching fresh rows whose
                // SpecID is the key. It is converted to int because the keys were added as int
                // values and SortedList.Remove looks up the key by that value.
                int index = Convert.ToInt32(((Label)this.Repeater1.Items[itemIndex].FindControl("Label1")).Text);
                this.ht = (SortedList)this.Session["spec"];
                this.ht.Remove(index);
                this.Session["spec"] = this.ht;
                this.bindhashtable("del");
            }
            if (e.CommandName.Equals("delSpecValue"))
            {
                RepeaterItem namingContainer = (RepeaterItem)((ImageButton)e.CommandSource).NamingContainer;
                int itemIndex = namingContainer.ItemIndex;
                // Label2's text is used as the value id, the same mapping SaveSpecValueData uses
                // for its ID column.
                string id = ((Label)this.Repeater1.Items[itemIndex].FindControl("Label2")).Text;
                DatabaseProvider.GetInstance().DeleteOneSpecValue(id);
                // Re-reading after the delete gives the surviving value IDs in database order.
                DataTable specValueBySpecId = DatabaseProvider.GetInstance().GetSpecValueBySpecId(((Label)this.Repeater1.Items[itemIndex].FindControl("Label1")).Text);
                // The snapshot still contains the deleted row; the nested match below drops it
                // because its ID is no longer returned. With rows 5, 6, 7 and 6 deleted, rows 5
                // and 7 remain with whatever text was typed in them.
                this.SaveSpecValueData();
                DataTable savedData = (DataTable)this.Session["SaveSpecValueData"];
                DataTable table = new DataTable();
                DataColumn column = new DataColumn("SpecID");
                DataColumn column2 = new DataColumn("Value");
                DataColumn column3 = new DataColumn("Src");
                DataColumn column4 = new DataColumn("ID");
                table.Columns.Add(column);
                table.Columns.Add(column2);
                table.Columns.Add(column3);
                table.Columns.Add(column4);
                for (int j = 0; j < specValueBySpecId.Rows.Count; j++)
                {
                    for (int i = 0; i < savedData.Rows.Count; i++)
                    {
                        if (savedData.Rows[i]["ID"].ToString() == specValueBySpecId.Rows[j]["ID"].ToString())
                        {
                            DataRow row = table.NewRow();
                            row["SpecID"] = savedData.Rows[i]["SpecID"];
                            row["Value"] = savedData.Rows[i]["Value"];
                            row["Src"] = savedData.Rows[i]["Src"];
                            row["ID"] = savedData.Rows[i]["ID"];
                            table.Rows.Add(row);
                        }
                    }
                }
                this.Repeater1.DataSource = table;
                this.Repeater1.DataBind();
                // The rebuilt items again need visibility, delete button switching and dialog
                // wiring, as in BindSpecValue.
                this.IsSpecSrc();
                this.OperaterDel();
                for (int k = 0; k < this.Repeater1.Items.Count; k++)
                {
                    string srcClientId = "";
                    if (this.j.ToString().Length == 1)
                    {
                        srcClientId = "Repeater1_ctl0" + this.j.ToString() + "_txtSrc";
                    }
                    else
                    {
                        srcClientId = "Repeater1_ctl" + this.j.ToString() + "_txtSrc";
                    }
                    ((HtmlInputButton)this.Repeater1.Items[k].FindControl("btnSelectImage")).Attributes.Add("onclick", "OpenDialog('" + srcClientId + "')");
                    this.j++;
                }
            }
        }

        /// <summary>
        /// Adds a value row in edit mode by inserting a blank value in the database right away,
        /// then shows the current rows with their unsaved text followed by the new one, found as
        /// the highest value id for this specification.
        /// </summary>
        protected void btnEditSpecValue_Click(object sender, EventArgs e)
        {
            // The snapshot is taken before the repeater is rebound, so text typed in existing rows
            // is kept.
            this.SaveSpecValueData();
            DatabaseProvider.GetInstance().InsertSpecValue(this.GetInfo(int.Parse(this.id), string.Empty, string.Empty, 0));
            DataTable savedData = (DataTable)this.Session["SaveSpecValueData"];
            string id = DatabaseProvider.GetInstance().GetSpecValueMaxId(int.Parse(this.id)).Rows[0]["ID"].ToString();
            DataTable specValueById = DatabaseProvider.GetInstance().GetSpecValueById(id);
            DataTable table = new DataTable();
            DataColumn column = new DataColumn("SpecID");
            DataColumn column2 = new DataColumn("Value");
            DataColumn column3 = new DataColumn("Src");
            DataColumn column4 = new DataColumn("ID");
            table.Columns.Add(column);
            table.Columns.Add(column2);
            table.Columns.Add(column3);
            table.Columns.Add(column4);
            // The loop runs one step past the saved rows, and that last step appends the new
            // database row. With 2 saved rows, i=0 and i=1 copy them and i=2 appends the new
            // value.
            for (int i = 0; i <= savedData.Rows.Count; i++)
            {
                if (i >= savedData.Rows.Count)
                {
                    DataRow row = table.NewRow();
                    row["SpecID"] = specValueById.Rows[0]["SpecID"].ToString();
                    row["Value"] = specValueById.Rows[0]["Value"];
                    row["Src"] = specValueById.Rows[0]["Src"];
                    row["ID"] = specValueById.Rows[0]["ID"];
                    table.Rows.Add(row);
                }
                else
                {
                    DataRow row = table.NewRow();
                    row["SpecID"] = savedData.Rows[i]["SpecID"];
                    row["Value"] = savedData.Rows[i]["Value"];
                    row["Src"] = savedData.Rows[i]["Src"];
                    row["ID"] = savedData.Rows[i]["ID"];
                    table.Rows.Add(row);
                }
            }
            this.Repeater1.DataSource = table;
            this.Repeater1.DataBind();
            this.IsSpecSrc();
            this.OperaterDel();
            // The local j indexes the items while this.j numbers the client IDs; they are separate
            // variables.
            for (int j = 0; j < this.Repeater1.Items.Count; j++)
            {
                string srcClientId = "";
                if (this.j.ToString().Length == 1)
                {
                    srcClientId = "Repeater1_ctl0" + this.j.ToString() + "_txtSrc";
                }
                else
                {
                    srcClientId = "Repeater1_ctl" + this.j.ToString() + "_txtSrc";
                }
                ((HtmlInputButton)this.Repeater1.Items[j].FindControl("btnSelectImage")).Attributes.Add("onclick", "OpenDialog('" + srcClientId + "')");
                this.j++;
            }
        }

        /// <summary>
        /// Snapshots each repeater row's SpecID, value, image source and ID from its controls into
        /// Session["SaveData"], replacing any earlier snapshot; with no rows it stores an empty
        /// table.
        /// </summary>
        private void SaveData()
        {
            if (this.Repeater1.Items.Count >= 0)
            {
                DataTable table = new DataTable();
                DataColumn column = new DataColumn("SpecID");
                DataColumn column2 = new DataColumn("Value");
                DataColumn column3 = new DataColumn("Src");
                DataColumn column4 = new DataColumn("ID");
                table.Columns.Add(column);
                table.Columns.Add(column2);
                table.Columns.Add(column3);
                table.Columns.Add(column4);
                for (int i = 0; i < this.Repeater1.Items.Count; i++)
                {
                    DataRow row = table.NewRow();
                    row["SpecID"] = ((Label)this.Repeater1.Items[i].FindControl("Label1")).Text;
                    row["Value"] = ((TextBox)this.Repeater1.Items[i].FindControl("TBSpecValue")).Text;
                    row["Src"] = ((TextBox)this.Repeater1.Items[i].FindControl("txtSrc")).Text;
                    row["ID"] = ((Label)this.Repeater1.Items[i].FindControl("Label2")).Text;
                    table.Rows.Add(row);
                }
                this.Session["SaveData"] = table;
            }
        }

        /// <summary>
        /// Same snapshot as SaveData but stored under "SaveSpecValueData", which the edit-mode
        /// handlers read, keeping it apart from the add-mode snapshot.
        /// </summary>
        private void SaveSpecValueData()
        {
            DataTable table = new DataTable();
            DataColumn column = new DataColumn("SpecID");
            DataColumn column2 = new DataColumn("Value");
            DataColumn column3 = new DataColumn("Src");
            DataColumn column4 = new DataColumn("ID");
            table.Columns.Add(column);
            table.Columns.Add(column2);
            table.Columns.Add(column3);
            table.Columns.Add(column4);
            for (int i = 0; i < this.Repeater1.Items.Count; i++)
            {
                DataRow row = table.NewRow();
                row["SpecID"] = ((Label)this.Repeater1.Items[i].FindControl("Label1")).Text;
                row["Value"] = ((TextBox)this.Repeater1.Items[i].FindControl("TBSpecValue")).Text;
                row["Src"] = ((TextBox)this.Repeater1.Items[i].FindControl("txtSrc")).Text;
                row["ID"] = ((Label)this.Repeater1.Items[i].FindControl("Label2")).Text;
                table.Rows.Add(row);
            }
            this.Session["SaveSpecValueData"] = table;
        }
    }
}
