/*
 * Generates a product code inside a dialog and hands it to client script. Each rule category from
 * the database becomes a dropdown in pRule, rebuilt on every request so posted selections survive
 * postbacks. On confirm, rule mode joins the chosen values into a prefix and appends a six-digit
 * sequence that follows the number the database returns for that prefix, while date mode uses the
 * current time plus a random number. A non-empty result goes into CheckBoxID and sets jsstr; an
 * empty one shows the error row.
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
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    /// <summary>
    /// 生成产品编码
    /// </summary>
    public class Product_ProductNumber_Manage_Dialog : AdminPage
    {
        protected Label lblEdit;
        protected Label lblType;
        protected DropDownList ddlRuleType;
        protected Label lblRule;
        protected Panel pRule;
        protected HtmlTableRow pRule1;
        protected Label lblErrShow;
        protected HtmlTableRow trErrShow;
        protected HtmlInputCheckBox CheckBoxID;
        protected HiddenField CheckedIDS;
        protected Button btnConfirm;
        protected HtmlTable table00;
        protected UserControl PageBottom1;
        protected HtmlForm form1;
        /// <summary>
        /// Passed to GetProductNumByNumber along with the prefix; it is never changed from "0"
        /// here.
        /// </summary>
        public string id = "0";
        public string jsstr = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            IsLogin();
            if (!IsPostBack)
            {
                BindData();
            }
            // Runs on every request, postbacks included, because the dropdowns are created in code
            // and must exist in pRule before btnConfirm_Click reads them.
            BindProductRule();
        }

        private void BindData()
        {
            BindRuleType();
        }

        /// <summary>
        /// Builds a 12-character code: two-digit year, zero-padded month, day and hour, then a
        /// random number from 0 to 9998 padded to four digits, e.g. 42 becomes "0042".
        /// </summary>
        private string GetProductrNumberByDate()
        {
            string productrnumber = "";
            productrnumber = DateTime.Now.Year.ToString().Substring(2, 2) + DateTime.Now.Month.ToString().PadLeft(2, '0') + DateTime.Now.Day.ToString().PadLeft(2, '0');
            productrnumber += DateTime.Now.Hour.ToString().PadLeft(2, '0');
            Random random = new Random((int)DateTime.Now.Ticks);
            productrnumber += random.Next(0, 9999).ToString().PadLeft(4, '0');
            return productrnumber;
        }

        /// <summary>
        /// 获取商品编码
        /// </summary>
        /// <returns></returns>
        private string GetProductNumberByRule()
        {
            // Example: selections "A" and "01" give the prefix "A01"; if the database returns "41"
            // the sequence becomes "000042" and the code "A01000042", while a non-integer result
            // such as an empty one starts at "000001". With no selections it returns "" so the
            // caller shows the error row.
            string strumer = "";
            //最新生成的商品编码
            string productnumbermax = "";
            string productnumber = "";


            strumer = GetDropdownListValue(productnumber);

            if (strumer == "") return "";
            productnumbermax = DatabaseProvider.GetInstance().GetProductNumByNumber(strumer, strumer.Length, id);
            //相同编码中存在最新数据
            if (utils.IsInt32(productnumbermax))
            {
                productnumbermax = Convert.ToString(Convert.ToInt32(productnumbermax) + 1);
            }
            else
            {
                productnumbermax = "1";
            }

            //不超出规则范围
            productnumbermax = productnumbermax.PadLeft(6, '0');
            //结果

            productnumber = strumer + productnumbermax;
            return productnumber;

        }


        /// <summary>
        /// Appends the selected value of each DropDownList directly inside pRule, in the order they
        /// were added, skipping "0", the please-select value; with no selections the input is
        /// returned unchanged.
        /// </summary>
        public string GetDropdownListValue(string productnumber)
        {
            foreach (System.Web.UI.Control control in pRule.Controls)
            {
                if (control.GetType().ToString() == "System.Web.UI.WebControls.DropDownList")
                {
                    DropDownList ddl = (System.Web.UI.WebControls.DropDownList)control;
                    if (ddl.SelectedValue != "0")
                        productnumber += ddl.SelectedValue;
                }
            }
            return productnumber;
        }


        #region 绑定规则

        protected void ddlRuleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlRuleType.SelectedValue == "0")
                pRule1.Visible = true;
            else
                pRule1.Visible = false;
        }

        /// <summary>
        /// Bound only on the first request; value "0" means rule mode and "1" date mode, which
        /// btnConfirm_Click and ddlRuleType_SelectedIndexChanged test.
        /// </summary>
        private void BindRuleType()
        {
            ddlRuleType.Items.Insert(0, Resources.Resource.CreateByRule);
            ddlRuleType.Items[0].Value = "0";
            ddlRuleType.Items.Insert(1, Resources.Resource.CreateByRandDate);
            ddlRuleType.Items[1].Value = "1";
            ddlRuleType.SelectedIndex = 0;
        }

        /// <summary>
        /// 绑定编码规则
        /// </summary>
        private void BindProductRule()
        {

            DataTable RuleCategory = DatabaseProvider.GetInstance().GetRuleCategory();
            
            for (int i = 0; i < RuleCategory.Rows.Count; i++)
            {
                //动态创建Dropdownlist
                DropDownList ddlrule = new DropDownList();
                // The index-based ID is also the key used to read this dropdown's posted choice
                // from Request.Form, so each dropdown keeps its selection across postbacks as long
                // as the categories come back in the same order.
                ddlrule.ID = "ddlrule" + i;
                string autoid = RuleCategory.Rows[i]["id"].ToString();
                string selectvalue = Request.Form["ddlrule" + i] == null ? "0" : Request.Form["ddlrule" + i];

                DataView dv1 = DatabaseProvider.GetInstance().GetRule(autoid).DefaultView;
                // Each option shows name and value, e.g. name "Red" with value "R" is displayed as
                // "Red---R".
                dv1=FormatShowValue(dv1);
                utils.BindSelect(ddlrule, dv1, Resources.Resource.PleaseSelect, "0", "name", "value", selectvalue);
                
                pRule.Controls.Add(ddlrule);

            }

        }

        /// <summary>
        /// Changes the name column of the view's underlying table in place and returns the same
        /// view.
        /// </summary>
        private DataView FormatShowValue(DataView dv)
        {
            for (int i = 0; i < dv.Table.Rows.Count; i++) 
            { 
                dv.Table.Rows[i]["name"]=dv.Table.Rows[i]["name"].ToString()+"---"+dv.Table.Rows[i]["value"].ToString(); 
            }
            return dv;
        }
        #endregion

        

        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            if (ddlRuleType.SelectedValue == "0")
            {
                CheckBoxID.Value = GetProductNumberByRule();
            }
            else
                CheckBoxID.Value = GetProductrNumberByDate();
            // jsstr is set only when a code was produced; an empty code, possible only in rule
            // mode, shows the error row instead.
            if (CheckBoxID.Value != "")
            {
                trErrShow.Visible = false;
                jsstr = "ttest();";
            }
            else
            {
                trErrShow.Visible = true;
            }
        }
    }
}
