/*
 * Shows one user's card balance, score and frozen amounts, and lets an operator raise or lower the
 * frozen deposit or frozen score. On first load the request's user id goes into the hidden
 * CheckedIDS field, and BindData reads it back to fill the labels and the frozen-record grid. Each
 * button checks the entered amount against the values shown in those labels, builds a FrozenLog
 * through GetSource, saves it with SetUserFrozen, records an admin log and rebinds. The labels
 * therefore carry the user's current figures from one postback to the next.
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
using BrineRio.Entity;
using BrineRio.Data;

namespace BrineRio.Admin
{
    public partial class User_Freeze_Operate : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Lives only for one request; CheckedIDS is the copy that survives postbacks.
        /// </summary>
        private string strRequestID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                this.strRequestID = utils.BrineRioRequest("id");
                // A non-numeric id leaves CheckedIDS empty, so the Convert.ToInt32 in BindData
                // throws and the catch there shows the alert.
                if (utils.IsInt32(strRequestID) == true)
                {
                    CheckedIDS.Value = strRequestID;
                }
                this.BindData();
            }
        }

        private void BindData()
        {
            try
            {
                this.strRequestID = CheckedIDS.Value;
                // Only the id is passed; every other filter is left at an empty string or -1.
                DataTable ObjDS = DatabaseProvider.GetInstance().GetUserSearch(Convert.ToInt32(this.strRequestID), "", "", -1, -1, "", "", "", "", "", "", -1);
                // With no matching row the labels keep their old text and the grid is not rebound.
                if (ObjDS.Rows.Count > 0)
                {
                    lblName.Text = ObjDS.Rows[0]["Name"].ToString();
                    lblPrice.Text = ObjDS.Rows[0]["CardPrise"].ToString();
                    txtScore.Text = ObjDS.Rows[0]["Score"].ToString();
                    lblFrozenDeposit.Text = ObjDS.Rows[0]["FrozenDeposit"].ToString();
                    lblFrozenScore.Text = ObjDS.Rows[0]["FrozenScore"].ToString();
                    GridViewShow.DataSource = DatabaseProvider.GetInstance().GetFrozenSearch(this.strRequestID).DefaultView;
                    GridViewShow.DataBind();
                }
            }
            catch
            {
                // Any failure while loading, including a bad id, shows this alert with the user
                // management page as its target.
                utils.JsAlert(Resources.Resource.UserIsNotExits, "User_User_Manage.aspx");
            }
        }

        protected void btnFrozenDeposit_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs before the positive-amount check, so an amount over the balance gets this
                // message first.
                if (Convert.ToDecimal(txtFrozenDeposit.Value) > Convert.ToDecimal(lblPrice.Text))
                {
                    utils.JsAlert("冻结金额大于卡内余额");
                    return;
                }
                // Any conversion failure here or below falls into the empty catch, so the click
                // ends with no message.
                if (Convert.ToInt32(txtFrozenDeposit.Value) <= 0)
                {
                    utils.JsAlert(Resources.Resource.PleaseInputFrozenDeposit);
                    return;
                }
                // A dropdown value of "-1" means unfreeze, which is refused while nothing is
                // frozen.
                if (ddlFrozenDeposit.SelectedValue == "-1" && Convert.ToDecimal(lblFrozenDeposit.Text) <= 0)
                {
                    utils.JsAlert(Resources.Resource.FrozenDepositIsZero);
                    return;
                }
               
                FrozenLog source = GetSource(1);
                DatabaseProvider.GetInstance().SetUserFrozen(source);
                this.RecordAdminLogForAdd();
                
                this.BindData();
            }
            catch
            {
            }
        }

        protected void btnFrozenScore_Click(object sender, EventArgs e)
        {
            try
            {
                if (Convert.ToInt32(txtFrozenScore.Value) > Convert.ToInt32(txtScore.Text))
                {
                    utils.JsAlert("冻结积分大于当前积分");
                    return;
                }
                if (Convert.ToInt32(txtFrozenScore.Value) <= 0)
                {
                    utils.JsAlert(Resources.Resource.PleaseInputFrozenScore);
                    return;
                }
               
                // Same unfreeze guard as the deposit button, applied to the frozen score.
                if (ddlFrozenScore.SelectedValue == "-1" && Convert.ToDecimal(lblFrozenScore.Text) <= 0)
                {
                    utils.JsAlert(Resources.Resource.FrozenScoreIsZero);
                    return;
                }
                FrozenLog source = this.GetSource(2);
                DatabaseProvider.GetInstance().SetUserFrozen(source);
                this.RecordAdminLogForAdd();
               
                this.BindData();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Flag 1 builds the deposit change and flag 2 the score change. The new frozen total is
        /// the current one plus the dropdown value times the entered amount.
        /// </summary>
        private FrozenLog GetSource(int flag)
        {
            FrozenLog model = new FrozenLog();
            model.Id = Convert.ToInt32(CheckedIDS.Value);
            model.UserName = lblName.Text;
            switch (flag)
            {
                case 1:
                    model.Price = Convert.ToDecimal(lblPrice.Text);
                    // For example, frozen 50 with "-1" and 80 entered gives 50 - 80 = -30, which
                    // the next line clamps to 0.
                    model.FrozenDeposit = Convert.ToDecimal(lblFrozenDeposit.Text) + Convert.ToInt32(ddlFrozenDeposit.SelectedValue) * Convert.ToDecimal(txtFrozenDeposit.Value);
                    if (model.FrozenDeposit < 0) model.FrozenDeposit = 0;
                    model.Score = Convert.ToInt32(lblFrozenScore.Text);
                    model.FrozenScore = 0;
                    model.Causation = "冻结资金";
                    break;
                case 2:
                    model.Price = Convert.ToDecimal(lblFrozenScore.Text);
                    model.FrozenDeposit = 0;
                    model.Score = Convert.ToInt32(txtScore.Text);
                    model.FrozenScore = Convert.ToInt32(lblFrozenScore.Text) + Convert.ToInt32(ddlFrozenScore.SelectedValue) * Convert.ToInt32(txtFrozenScore.Value);
                    if (model.FrozenScore < 0) model.FrozenScore = 0;
                    model.Causation = "冻结积分";
                    break;
            }
            // The operator's trimmed reason is appended directly after the fixed prefix, with no
            // separator.
            model.Causation += txtCausation.Text.Trim();
            return model;
        }
    }
}
