/*
 * Lists, searches, adds, edits and deletes email variable records in a grid, with one panel of
 * input controls serving both add and edit. The grid selection arrives through the CheckedIDS
 * hidden field, which edit, delete and edit submit read as the record ID, or ID list for delete.
 * The add and edit buttons only reveal the panel and pick which submit button shows. Each submit
 * checks the OrderID with IsExistOrderId, builds an entity with GetSource, writes it, hides the
 * panel, rebinds the full list and logs the action.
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
using BrineRio.Template;
using Resources;

namespace BrineRio.Admin
{
    public class Email_EmailVariableTable_Manage : BrineRio.Web.UI.AdminPage, System.Web.SessionState.IRequiresSessionState
    {
        protected ManageHeader PageHead;
        protected Label lblAdminName;
        protected TextBox txtName;
        protected Label Label1;
        protected DropDownList ddlCanDel;
        protected Button btnSearch;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected Label lblName;
        protected TextBox txtNameAdd;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvName;
        protected Label lblTrueName;
        protected TextBox txtDescriptionAdd;
        protected Label lblTel;
        protected BrineRio.Control.NumberBox txtOrderIDAdd;
        protected Label lblIsLockAdd;
        protected DropDownList ddlCanDelAdd;
        protected Button btnAddSubmit;
        protected Button btnEditSubmit;
        protected HtmlInputReset iptReset;
        protected Panel PanelShow;
        protected UserControl PageBottom1;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected HtmlForm form1;

        /// <summary>
        /// The unfiltered list is bound only on first load; the handlers rebind themselves after a
        /// change.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {            
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            // The same search call takes -1, an empty name and -1 here, a name and CanDel filter
            // in btnSearch_Click, and an ID in btnEdit_Click.
            DataView dv = DatabaseProvider.GetInstance().GetEmailVariableTableSearch(-1, "", -1).DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();

        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            //不能加IsPostBack
            PanelShow.Visible = false;
            try
            {
                // If the drop-down value is not an integer or the query throws, the empty catch
                // leaves the grid as it was.
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetEmailVariableTableSearch(-1, txtName.Text.Trim(),Convert.ToInt32(ddlCanDel.SelectedValue)).DefaultView;
                GridViewShow.DataBind();
            }
            catch { }
        }

        /// <summary>
        /// 是否可修改/删除
        /// </summary>
        public string FormatCanDel(string strFlag)
        {
            // "0" and "1" map to resource texts; any other value, including an empty one, gives an
            // empty string.
            if (strFlag == "0") return Resource.CanNotDel;
            else if (strFlag == "1") return Resource.CanDel;
            else return "";
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // The fields are not cleared here, so they keep whatever values they last held.
            PanelShow.Visible = true;
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = true;
            btnAddSubmit.Visible = false;
            btnEditSubmit.Visible = true;
            try
            {
                // CheckedIDS must hold one numeric ID; a list, an empty value or no matching row
                // throws, and the catch leaves the panel open with its earlier values.
                DataTable dt = DatabaseProvider.GetInstance().GetEmailVariableTableSearch(Convert.ToInt64(CheckedIDS.Value), "", -1);               
                txtNameAdd.Text = dt.Rows[0]["Name"].ToString();
                txtDescriptionAdd.Text = dt.Rows[0]["Description"].ToString();
                txtOrderIDAdd.Value = dt.Rows[0]["OrderID"].ToString();                
                ddlCanDelAdd.SelectedValue = dt.Rows[0]["CanDel"].ToString();
            }
            catch { }
        }
        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                PanelShow.Visible = false;
                // CheckedIDS may carry several IDs; the raw string goes to the delete call and the
                // log unchanged.
                string ids = CheckedIDS.Value;
                DatabaseProvider.GetInstance().DeleteEmailVariableTable(ids);
                BindData();
                RecordAdminLog("Del", "ID={" + ids + "}");
            }
            catch { }
        }

        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                string msg = IsExistOrderId(txtOrderIDAdd.Value, string.Empty);
                if (!string.IsNullOrEmpty(msg))
                {
                    utils.JsAlert(msg);
                    return;
                }
                // GetSource throws on a non-integer OrderID, and the catch then leaves the panel
                // open with no message.
                DatabaseProvider.GetInstance().InsertEmailVariableTable(GetSource());
                PanelShow.Visible = false;
                BindData();
                RecordAdminLogForAdd();
            }
            catch
            {
            }
        }

        /// <summary>
        /// No try/catch surrounds this handler, so a non-integer OrderID or a failing update
        /// propagates out of the page.
        /// </summary>
        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            string id = CheckedIDS.Value;
            // Passing the current ID excludes the edited record itself, so saving it with an
            // unchanged OrderID is allowed.
            string msg = IsExistOrderId(txtOrderIDAdd.Value, CheckedIDS.Value);
            if (!string.IsNullOrEmpty(msg))
            {
                utils.JsAlert(msg);
                return;
            }
            DatabaseProvider.GetInstance().UpdateEmailVariableTable(id, GetSource());
            PanelShow.Visible = false;
            BindData();
            RecordAdminLog("Edit", "ID={" + id + "}");
        }

        /// <summary>
        /// No ID is set here; the edit path passes it to UpdateEmailVariableTable separately.
        /// </summary>
        private EmailVariableTable GetSource()
        {
            EmailVariableTable m_Source = new EmailVariableTable();
            m_Source.Name = txtNameAdd.Text.Trim();
            m_Source.Description = txtDescriptionAdd.Text.Trim();
            // An empty box makes Convert.ToInt32 throw FormatException.
            m_Source.OrderID = Convert.ToInt32(txtOrderIDAdd.Value);
            m_Source.CanDel = Convert.ToInt32(ddlCanDelAdd.SelectedValue);
            return m_Source;
        }

        /// <summary>
        /// Returns an empty string when OrderId is free, otherwise a message naming it. With bid
        /// empty any row matches; with bid "5" and OrderId "3", row (ID 5, OrderID 3) is ignored
        /// but (ID 7, OrderID 3) sets the flag. Values are compared as strings, so "03" does not
        /// match a stored 3.
        /// </summary>
        private string IsExistOrderId(string OrderId, string bid)
        {
            bool flag = false;
            string strSql = "select ID,orderid from Web_EmailVariableTable";
            DataTable dt = DbHelper.ExecuteDataTable(strSql);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (string.IsNullOrEmpty(bid))
                    {
                        if (Convert.ToString(dr["OrderID"]) == OrderId)
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        if (Convert.ToString(dr["OrderID"]) == OrderId && Convert.ToString(dr["ID"]) != bid)
                        {
                            flag = true;
                        }
                    }
                }
            }
            string msg = string.Empty;
            if (flag) { msg += "  邮件变量排序:" + OrderId + " 已存在！"; }

            return msg;
        }
    }
}
