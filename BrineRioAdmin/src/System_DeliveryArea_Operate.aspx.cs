/*
 * Adds or edits a delivery area for the delivery method named by the "dllname" query string; a
 * non-"0" "id" switches the page to edit mode. Page_Load reads both keys and binds the saved
 * record and the top-level areas on the first request only. On every request it rebuilds the
 * dynamic "query" input rows. Four cascading list boxes narrow areas by parent ID, and the hidden
 * LevelID records which level changed last so the move button copies from that list into AreaList.
 * Add and Edit check the posted query values, build a DeliveryArea from the form plus the
 * comma-joined AreaList values, save it, log it and show success links.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Delivery;
using BrineRio.Common;
using BrineRio.Entity;

namespace BrineRio.Admin
{
    public class System_DeliveryArea_Operate : Web.UI.AdminPage 
    {
        protected Label lblList;
        protected Label lblTitle;
        protected Label lblDelivery;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected Label Label1;
        protected TextBox txtName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected Label Label2;
        protected TextBox txtDescription;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected BrineRio.Control.HelpCtrl HelpCtrl2;
        protected Label Label3;
        protected ListBox Area_1;
        protected ListBox Area_2;
        protected ListBox Area_3;
        protected ListBox Area_4;
        protected Button btnMoveRight;
        protected Button btnMoveLeft;
        protected ListBox AreaList;
        protected Button btnAdd;
        protected Button btnEdit;
        protected HtmlInputReset iptReset;
        protected HtmlTable OperateTable;
        protected HiddenField LevelID;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        /// <summary>
        /// Key handed to DeliveryFactory; for custom methods it is collapsed to "CUSTOM", and
        /// GetInfo or btnEdit_Click later set it back to the full key held in customName.
        /// </summary>
        public string DllName = string.Empty;
        protected string dll = string.Empty;
        /// <summary>
        /// Stays empty unless the dllname value contains "CUSTOM", so the customName.Contains
        /// checks act as the custom-method switch.
        /// </summary>
        public string customName = string.Empty;
        /// <summary>
        /// "0" means add mode; any other value is a delivery area ID to edit.
        /// </summary>
        string id = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();

            // A missing key becomes an empty string, which never matches the CUSTOM checks.
            DllName = dll = Request.QueryString["dllname"] == null ? "" : Request.QueryString["dllname"];
            id = Request.QueryString["id"] == null ? "0" : Request.QueryString["id"];
            // Every dllname containing "CUSTOM" shares one "CUSTOM" delivery implementation, while
            // the full key is kept to look up its own database row.
            if (DllName.Contains("CUSTOM"))
            {
                this.customName = DllName;
                DllName = "CUSTOM";
            }
            if (!IsPostBack)
            {
                BindData();
                BindAreaData();
            }
            // These two run on postbacks too, because the query rows are built as raw HTML
            // controls that view state does not restore, so they must be rebuilt on every request.
            FormatStatus();
            BindAddData();
        }

        private void BindAddData()
        {
            // Null only on the first request, where it becomes ""; afterwards it holds the posted
            // "query" field, which ASP.NET returns comma-joined when several inputs share that
            // name.
            ViewState["QueryArray"] = ViewState["QueryArray"]==null ? "" : Request.Form["query"];

            int count = 0;
            IDelivery delivery = DeliveryFactory.GetInstance(DllName);
            DataTable dt = null;
            if (customName.Contains("CUSTOM"))
            {
                dt = DatabaseProvider.GetInstance().GetDeliveryByDllName(customName);
                // Custom methods take their display name from the first matching database row
                // rather than from the delivery class.
                lblDelivery.Text = dt.Rows[0]["Name"].ToString();
            }
            else
                lblDelivery.Text = delivery.Name();
            string queryarray = String.Empty;

            if (id != "0")
            {
                DataTable dt2 = DatabaseProvider.GetInstance().GetDeliveryAreaById(id);
                queryarray = dt2.Rows[0]["QueryArray"].ToString();

            }
            // Posted values win over stored ones, so after any postback the inputs keep what the
            // user last typed rather than the saved record.
            if (Request.QueryString.Count > 0 && (ViewState["QueryArray"] != null && ViewState["QueryArray"].ToString() != "" ))
            {
                queryarray = ViewState["QueryArray"].ToString();
            } 
            string[] value;
            value = queryarray.Split(',');
            // The delivery class supplies the comma-separated labels, one input row per label.
            string[] name = delivery.GetQuery().Split(',');

            // A method with no query labels gets no rows; the row loop below is skipped.
            if (delivery.GetQuery() == "")
            {
                return;
            }

            // For custom methods the values come from the method's Expand column instead, and
            // value[2] decides below whether they are editable.
            if (customName.Contains("CUSTOM") && dt.Rows.Count > 0)
            {
                value = dt.Rows[0]["Expand"].ToString().Split(',');
            }

            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();

            for (count = 0; count < name.Length; count++)
            {
                tr = new HtmlTableRow();
                td = new HtmlTableCell();
                td.InnerHtml = name[count] + "：";
                td.Align = "right";

                tr.Cells.Add(td);
                td = new HtmlTableCell();

                // Custom rows read value[7 - count], so the first label shows the eighth Expand
                // entry, the second the seventh, and labels past the eighth show "0".
                if (customName.Contains("CUSTOM"))
                {
                    if (value[2].Equals("1"))
                    {
                        td.InnerHtml = "<input type='input' name='query' value='" + HttpUtility.HtmlEncode(count > 7 ? "0" : value[7 - count]) + "'>";
                    }
                    else
                    {
                        // Read-only variant: the value is shown as text and still posted through a
                        // hidden "query" input, so the posted list keeps one entry per label.
                        td.InnerHtml = "" + HttpUtility.HtmlEncode(count > 7 ? "0" : value[7 - count]) + "<input type='hidden' name='query' value='" + HttpUtility.HtmlEncode(count > 7 ? "0" : value[7 - count]) + "'>";
                    }
                }
                else
                {
                    if (queryarray != "")
                    {
                        // Values are paired in reverse: with labels "A,B" and stored "5,7", label
                        // A (count 0) reads value[1]=7 and B reads value[0]=5; labels beyond the
                        // stored count get "0".
                        td.InnerHtml = "<input type='input' name='query' value='" + HttpUtility.HtmlEncode(count < value.Length ? value[value.Length - 1 - count] : "0") + "'>";
                    }
                    else
                    {
                        // Add mode with nothing posted shows empty inputs.
                        td.InnerHtml = "<input type='input' name='query' value=''>";
                    }
                }

                tr.Cells.Add(td);
                // Each row is inserted at index 4, pushing earlier rows down, so labels render in
                // reverse order; that is why the posted values are read back-to-front above.
                OperateTable.Controls.AddAt(4, tr);

            }
        }

        /// <summary>
        /// Only level 1 is loaded up front; the lower levels are filled by the selection handlers.
        /// </summary>
        private void BindAreaData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetAreaByLevel("1").DefaultView;
            Area_1.DataSource = dv;
            Area_1.DataTextField = "Name";
            Area_1.DataValueField = "id";
            Area_1.DataBind();

        }

        private void FormatStatus()
        {
            if (id != "0")
            {
                btnAdd.Visible = false;
                btnEdit.Visible = true;
            }
        }

        /// <summary>
        /// AreaLevel must be "1" to "4" so that "Area_" + AreaLevel names one of the four list
        /// boxes.
        /// </summary>
        private void BindListData(string AreaLevel, DataView dv)
        {
            ListBox objList = (ListBox)this.Page.FindControl("Area_" + AreaLevel);
            objList.DataSource = dv;
            objList.DataTextField = "Name";
            objList.DataValueField = "id";
            objList.DataBind();

        }

        private void BindData()
        {
            IDelivery delivery = DeliveryFactory.GetInstance(DllName);
            if (customName.Contains("CUSTOM"))
            {
                lblDelivery.Text = DatabaseProvider.GetInstance().GetDeliveryByDllName(customName).Rows[0]["Name"].ToString();
            }
            else
                lblDelivery.Text = delivery.Name();
            if (id != "0")
            {
                DataTable dt2 = DatabaseProvider.GetInstance().GetDeliveryAreaById(id);
                txtName.Text = dt2.Rows[0]["name"].ToString();
                txtDescription.Text = dt2.Rows[0]["Description"].ToString();
                // In edit mode the right-hand list starts with the areas already linked to this
                // delivery area.
                dt2 = DatabaseProvider.GetInstance().GetDeliveryAreaList(id);
                AreaList.DataSource = dt2;
                AreaList.DataTextField = "name";
                AreaList.DataValueField = "id";
                AreaList.DataBind();
            }
        }

        /// <summary>
        /// Returns the values of the selected items in list order, or an empty list when none are
        /// selected.
        /// </summary>
        private List<string> GetAreaSelectedItem(ListBox objList)
        {
            List<string> arr = new List<string>();
            foreach (ListItem objItem in objList.Items)
            {
                if (objItem.Selected == true)
                {
                    arr.Add(objItem.Value);
                }
            }
            return arr;
        }

        protected void Area_1_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> SelectedItem = null;
            DataTable dt = null;
            SelectedItem = GetAreaSelectedItem(Area_1);
            // Child areas are shown only when exactly one parent is selected; none or several
            // clears every lower level so no stale children remain.
            if (SelectedItem.Count == 1)
            {
                dt = DatabaseProvider.GetInstance().GetAreaByHeadIDs(SelectedItem);
                BindListData("2", dt.DefaultView);
                BindListData("3", new DataView());
                BindListData("4", new DataView());

            }
            else
            {
                BindListData("2", new DataView());
                BindListData("3", new DataView());
                BindListData("4", new DataView());
            }
            // Records the level so btnMoveRight_Click reads from this list.
            LevelID.Value = "1";
        }

        protected void Area_2_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> SelectedItem = null;
            DataTable dt = null;
            SelectedItem = GetAreaSelectedItem(Area_2);
            if (SelectedItem.Count == 1)
            {
                dt = DatabaseProvider.GetInstance().GetAreaByHeadIDs(SelectedItem);
                BindListData("3", dt.DefaultView);
                BindListData("4", new DataView());

            }
            else
            {
                BindListData("3", new DataView());
                BindListData("4", new DataView());
            }
            LevelID.Value = "2";
        }

        protected void Area_3_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> SelectedItem = null;
            DataTable dt = null;
            SelectedItem = GetAreaSelectedItem(Area_3);
            if (SelectedItem.Count == 1)
            {
                dt = DatabaseProvider.GetInstance().GetAreaByHeadIDs(SelectedItem);
                BindListData("4", dt.DefaultView);
            }
            else
            {
                BindListData("4", new DataView());
            }
            // Level 4 has no children, so selecting there only updates LevelID below.
            LevelID.Value = "3";
        }


        protected void Area_4_SelectedIndexChanged(object sender, EventArgs e)
        {
            LevelID.Value = "4";
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Each comma-separated posted query value must pass utils.IsDecimal or nothing is
            // saved.
            if (!CheckInputType(utils.BrineRioRequest("query", "1", "0")))
            {
                utils.JsAlert(Resources.Resource.IsInt32);
                return;
            }
            DatabaseProvider.GetInstance().InsertDeliveryArea(GetInfo(), GetAreaStr());
            // The new row's ID is fetched after the insert so the log entry can name it.
            base.RecordAdminLog("Add", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_DeliveryArea") + "}");
            // Entries pair up as label then link: continue adding, then return to the list.
            string[] strValue = new string[4];
            strValue[0] = Resources.Resource.GoOnADD;
            // GetInfo has already swapped DllName back to the full custom key, so these links
            // reopen the same custom method.
            strValue[1] = "System_DeliveryArea_Operate.aspx?dllname=" + DllName;
            strValue[2] = Resources.Resource.ReturnList;
            strValue[3] = "System_DeliveryArea_Manage.aspx?dllname=" + DllName;
            utils.ShowSuccess(strValue);

        }

        /// <summary>
        /// Joins every AreaList value, selected or not: items with values 3 and 8 give "3,8", and
        /// an empty list gives "".
        /// </summary>
        private string GetAreaStr()
        {
            string AreaStr = string.Empty;
            for (int i = 0; i < AreaList.Items.Count; i++)
            {
                if (i == 0)
                {
                    AreaStr = AreaList.Items[i].Value;
                }
                else
                {
                    AreaStr += "," + AreaList.Items[i].Value;
                }
            }
            return AreaStr;
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (!CheckInputType(utils.BrineRioRequest("query", "1", "0")))
            {
                utils.JsAlert(Resources.Resource.IsInt32);
                return;
            }
            DatabaseProvider.GetInstance().UpdateDeliveryArea(id, GetInfo(), GetAreaStr());
            base.RecordAdminLog("Edit", "ID={" + id + "}");
            // Restores the full custom key so the follow-up links keep pointing at the same custom
            // method.
            if (customName.Contains("CUSTOM"))
            {
                DllName = this.customName;
            }
            string[] strValue = new string[4];
            strValue[0] = Resources.Resource.GoOnEdit;
            strValue[1] = "System_DeliveryArea_Operate.aspx?dllname=" + DllName + "&id=" + id;
            strValue[2] = Resources.Resource.ReturnList;
            strValue[3] = "System_DeliveryArea_Manage.aspx?dllname=" + DllName;
            utils.ShowSuccess(strValue);
        }

        /// <summary>
        /// Returns false at the first part that is not a decimal, and true only when every part
        /// passes.
        /// </summary>
        private bool CheckInputType(string input)
        {
            string[] arrInput;
            arrInput = input.Split(',');

            for (int i = 0; i < arrInput.Length; i++)
            {
                if (!utils.IsDecimal(arrInput[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Besides building the entity, this overwrites DllName with the custom key, so code
        /// running after it sees the full key.
        /// </summary>
        private DeliveryArea GetInfo()
        {

            DeliveryArea objInfo = new DeliveryArea();

            objInfo.QueryArray = utils.CheckStr(utils.BrineRioRequest("query", "1", "0"));

            objInfo.Name = utils.CheckStr(txtName.Text);
            objInfo.Description = utils.CheckStr(txtDescription.Text);

            if (customName.Contains("CUSTOM"))
            {
                DllName = customName;
            }
            objInfo.DeliveryKey = DllName;

            return objInfo;
        }

        /// <summary>
        /// Copies the selected items of the list named by LevelID into AreaList, skipping values
        /// already present so no area is linked twice.
        /// </summary>
        protected void btnMoveRight_Click(object sender, EventArgs e)
        {
            ListBox objList = (ListBox)this.Page.FindControl("Area_" + LevelID.Value);
            foreach (ListItem objItem in objList.Items)
            {
                if (objItem.Selected == true)
                {
                    if (IsInList(AreaList, objItem.Value) == false)
                    {
                        AreaList.Items.Add(new ListItem(objItem.Text, objItem.Value));
                        // Re-enables removal because AreaList now holds at least one item.
                        btnMoveLeft.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan comparing item values only; text is ignored.
        /// </summary>
        private bool IsInList(ListBox AreaList, string p)
        {
            for (int i = 0; i < AreaList.Items.Count; i++)
            {
                if (p == AreaList.Items[i].Value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes only the single item at SelectedIndex and does nothing when nothing is selected.
        /// </summary>
        protected void btnMoveLeft_Click(object sender, EventArgs e)
        {
            int i = AreaList.SelectedIndex;
            if (i < 0)
            {
                return;
            }
            AreaList.Items.RemoveAt(i);

            if (AreaList.Items.Count > 0)
            {
                // Keeps a selection for the next removal: deleting index 2 selects the new index
                // 1, and deleting index 0 selects the item that moved into index 0.
                if (i == 0)
                {
                    AreaList.Items[0].Selected = true;
                }
                else
                {
                    AreaList.Items[i - 1].Selected = true;
                }
            }
            else
            {
                // With the list empty there is nothing left to remove.
                btnMoveLeft.Enabled = false;
            }
        }

        /// <summary>
        /// Enables or disables both move buttons together.
        /// </summary>
        private void ChangeButtonStatus(bool Status)
        {
            btnMoveLeft.Enabled = Status;
            btnMoveRight.Enabled = Status;
        }
    }
}
