/*
 * Adds or edits a custom delivery method. Without a dllName query value the page is in add mode;
 * with one, BindData fills the form from the stored record and locks the short-name box. GetInfo
 * packs the settings into an eight-part comma-separated Expand string in fixed order: rbl_Type
 * value, money, rbl_AreFeeType value, first weight, its fee, second weight, its fee and max money.
 * BindData reads those parts back by the same positions. DllName is stored with a "CUSTOM_"
 * prefix, which is stripped for display.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Web.UI;
using BrineRio.Control;

namespace BrineRio.Admin
{
    public class System_Delivery_Defined : AdminPage
    {
        /// <summary>
        /// Set only on the first request from the query string; a postback starts with it empty, so
        /// the edit handler works from tb_DllName instead.
        /// </summary>
        string dllName = string.Empty;

        protected Label lblList;
        protected HelpCtrl HelpCtrl1;
        protected Label Label1;
        protected TextBox tb_Name;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator3;
        protected HelpCtrl HelpCtrl6;
        protected Label Label6;
        protected TextBox tb_DllName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator15;
        protected HelpCtrl HelpCtrl2;
        protected Label Label2;
        protected RadioButtonList rbl_Type;
        protected TextBox tb_Money;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected HtmlTableRow tr1;
        protected HelpCtrl HelpCtrl3;
        protected Label Label3;
        protected RadioButtonList rbl_AreFeeType;
        protected HtmlTableRow tr2;
        protected HelpCtrl HelpCtrl4;
        protected Label Label4;
        protected TextBox tb_FirstWeight;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected TextBox tb_FirstWeightFee;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator4;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator3;
        protected TextBox tb_SecondWeight;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator5;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator5;
        protected TextBox tb_SecondWeightFee;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator6;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator4;
        protected TextBox tb_MaxMoney;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator7;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator6;
        protected HtmlTableRow tr3;
        protected HelpCtrl HelpCtrl5;
        protected Label Label5;
        protected TextBox tb_Description;
        protected Button btn_Add;
        protected Button btn_Edit;
        protected Button btn_Back;
        protected HtmlTable OperateTable;
        protected UserControl PageBottom1;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected HtmlForm form1;

        #region 页面载入事件
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // Default money value, overwritten by BindData when a stored record has Expand
                // data.
                tb_Money.Text = "0";
                // Query presence alone is not enough; dllName must be among the request values.
                if (Request.QueryString.Count > 0 && Request["dllName"] != null)
                {
                    dllName = Request["dllName"].ToString();
                    BindData();
                    tb_DllName.Enabled = false;
                    btn_Add.Visible = false;
                    btn_Edit.Visible = true;
                }
                else
                {
                    btn_Add.Visible = true;
                    btn_Edit.Visible = false;
                }
            }
        }
        #endregion
        #region 是否为算币配送方式选择事件
        /// <summary>
        /// 为否，隐藏金额设置行；为是，显示金额设置行.
        /// </summary>
        protected void rbl_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads the raw posted value; any value other than "0", including a missing one, shows
            // tr1.
            if (Request.Form["rbl_Type"] == "0")
            {
                tr1.Visible = false;
            }
            else
            {
                tr1.Visible = true;
            }
        }
        #endregion
        #region 运金额方式事件
        protected void rbl_AreFeeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 shows tr2 and hides tr3; any other index does the reverse, matching what
            // BindData sets.
            if (rbl_AreFeeType.SelectedIndex.Equals(1))
            {
                tr2.Visible = true;
                tr3.Visible = false;
            }
            else
            {
                tr2.Visible = false;
                tr3.Visible = true;
            }
        }
        #endregion
        #region 添加事件
        protected void btn_Add_Click(object sender, EventArgs e)
        {
            int r = 0;
            // Doubling single quotes keeps the typed name inside the SQL string literal.
            DataTable dt = DbHelper.ExecuteDataTable("select  * from web_delivery where Name='" + tb_Name.Text.Replace("'", "''") + "'");
            if (dt != null && dt.Rows.Count > 0)
            {
                utils.JsAlert("该配送方式名称已存在!");
                return;
            }
            // Spaces are removed for this lookup only; e.g. "my ship" is checked as
            // "CUSTOM_myship", while GetInfo stores the text unchanged.
            DataTable deDt = DatabaseProvider.GetInstance().GetDeliveryAreaByDllName("CUSTOM_" + tb_DllName.Text.Replace(" ", string.Empty));
            if (deDt.Rows.Count > 0)
            {
                utils.JsAlert("该配送方式简称已存在!");
                return;
            }
            else
            {
                // Success is shown only when the insert reports affected rows; otherwise the page
                // stays silent.
                r = DatabaseProvider.GetInstance().InsertDelivery(GetInfo());
                if (r > 0)
                {
                    utils.ShowSuccess("继续添加", "javascript:history.go(-1);", "返回列表", "System_Delivery_Manage.aspx");
                }
            }
        }
        #endregion
        #region 编辑事件
        protected void btn_Edit_Click(object sender, EventArgs e)
        {
            Entity.Delivery d = GetInfo();
            // Excluding the record's own DllName lets an edit keep its current name without being
            // flagged as a duplicate.
            DataTable dt = DbHelper.ExecuteDataTable("select  * from web_delivery where Name='" + tb_Name.Text.Replace("'", "''") + "' and DllName<>'" + d.DllName.Replace("'", "''") + "'");
            if (dt != null && dt.Rows.Count > 0)
            {
                utils.JsAlert("该配送方式名称已存在!");
                return;
            }
            int r = DatabaseProvider.GetInstance().UpdateDelivery("CUSTOM_" + tb_DllName.Text, d);
            string strQuery = string.Empty;
            // Keeps Expand parts from index 3 on, each followed by a comma; e.g.
            // "1,10,0,1,8,1,5,100" gives "1,8,1,5,100,".
            for (int i = 3; i < d.Expand.Split(',').Length; i++)
            {
                strQuery += d.Expand.Split(',')[i] + ",";
            }
            if (r > 0)
            {
                // The area query is updated only after the delivery update changed rows; the
                // counts are added before the success check.
                r += DatabaseProvider.GetInstance().UpdateDeliveryAreaQuery(d.DllName, strQuery);
                if (r > 0)
                {
                    utils.ShowSuccess("继续编辑", "javascript:history.go(-1);", "返回列表", "System_Delivery_Manage.aspx");
                }
            }
        }
        #endregion
        #region 绑定
        protected void BindData()
        {
            // Looks up the full stored name, prefix included, taken from the query string.
            DataTable dt = DatabaseProvider.GetInstance().GetDeliveryByDllName(dllName);
            if (dt.Rows.Count > 0)
            {
                tb_Name.Text = dt.Rows[0]["Name"].ToString();
                tb_DllName.Text = dt.Rows[0]["DllName"].ToString().Replace("CUSTOM_", string.Empty);
                tb_Description.Text = dt.Rows[0]["Description"].ToString();
                // An empty Expand leaves the defaults; otherwise at least eight parts are required
                // or indexing throws IndexOutOfRangeException.
                if (!dt.Rows[0]["Expand"].ToString().Equals(string.Empty))
                {
                    string[] strExpand = dt.Rows[0]["Expand"].ToString().Split(',');
                    // A first part of "0" selects index 0 and hides tr1; any other value selects
                    // index 1.
                    if (strExpand[0].Equals("0"))
                    {
                        rbl_Type.SelectedIndex = 0;
                        tr1.Visible = false;
                    }
                    else
                    {
                        rbl_Type.SelectedIndex = 1;
                        tr1.Visible = true;
                    }
                    tb_Money.Text = strExpand[1];
                    if (strExpand[2].Equals("1"))
                    {
                        rbl_AreFeeType.SelectedIndex = 1;
                        tr2.Visible = true;
                        tr3.Visible = false;
                    }
                    else
                    {
                        rbl_AreFeeType.SelectedIndex = 0;
                        tr2.Visible = false;
                        tr3.Visible = true;
                    }
                    tb_FirstWeight.Text = strExpand[3];
                    tb_FirstWeightFee.Text = strExpand[4];
                    tb_SecondWeight.Text = strExpand[5];
                    tb_SecondWeightFee.Text = strExpand[6];
                    tb_MaxMoney.Text = strExpand[7];
                }
            }
        }
        #endregion
        #region 获取数据
        /// <summary>
        /// Author and Version come from the custom delivery class, Freight is fixed at 0 and IsACT
        /// at 1; IsCOD takes the list index while Expand's first part takes its value.
        /// </summary>
        protected BrineRio.Entity.Delivery GetInfo()
        {
            Entity.Delivery d = new Entity.Delivery();
            BrineRio.Delivery.Custom.Delivery custom = new BrineRio.Delivery.Custom.Delivery();
            d.DllName = "CUSTOM_" + tb_DllName.Text;
            d.Name = tb_Name.Text;
            d.Author = custom.Author();
            d.Description = tb_Description.Text;
            d.Freight =Convert.ToDecimal(0);
            d.IsCOD = rbl_Type.SelectedIndex;
            d.Version =custom.Version();
            d.IsACT = 1;
            // E.g. values 1, 10, 0, 1, 8, 1, 5, 100 give "1,10,0,1,8,1,5,100", the order BindData
            // and btn_Edit_Click index by.
            d.Expand = rbl_Type.SelectedValue + "," + tb_Money.Text + "," + rbl_AreFeeType.SelectedValue + "," + tb_FirstWeight.Text + "," + tb_FirstWeightFee.Text + "," + tb_SecondWeight.Text + "," + tb_SecondWeightFee.Text + "," + tb_MaxMoney.Text;
            return d;
        }
        #endregion

        #region 取消事件
        protected void btn_Back_Click(object sender, EventArgs e)
        {
            // Leaves without saving.
            Response.Redirect("System_Delivery_Manage.aspx");
        }
        #endregion
    }
}
