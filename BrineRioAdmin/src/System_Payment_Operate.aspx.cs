/*
 * Edits an installed payment plugin: its display name, its description, and the values of the
 * configuration parameters the plugin declares through GetQuery. On the first request, BindData
 * loads the stored record and keeps its comma-separated parameter values in view state.
 * BindAddData then runs on every request and rebuilds one plain HTML input per parameter, all
 * named "query", so the browser posts them back as one comma-joined form value. Saving reads that
 * value together with the two text boxes and writes them back with UpdatePayment.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace BrineRio.Admin
{
    using BrineRio.Common;
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Payment;
    using BrineRio.Web.UI;
    using System.Web.SessionState;

    public class System_Payment_Operate : AdminPage,IRequiresSessionState
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Label lblList;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.Label lbldefault;
        protected System.Web.UI.WebControls.Label lbldefaultcontent;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.Button btnEdit;
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected System.Web.UI.HtmlControls.HtmlTable OperateTable;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        //设置页面级变量
        public string DllName = string.Empty;
        private string id = string.Empty;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            //判断用户有没有登录管理后台
            IsLogin();

            //设置页面级值为空
            ViewState["QueryArrayTmp"] = "";
            DllName = Request.QueryString["dllname"] == null ? "" : Request.QueryString["dllname"];
            id = Request.QueryString["id"] == null ? "0" : Request.QueryString["id"];

            //流程控制
            if (!IsPostBack)
            {
                //如果不是添加
                if (DllName != "")
                {
                    //绑定支付方式
                    BindData();
                }
            }
            // Runs on every request and after BindData, because the parameter rows are added in
            // code and are not kept across postbacks. On a first load it uses the QueryArrayTmp
            // value BindData just set; Page_Load otherwise resets that value to "" on each
            // request.
            BindAddData();
        }

        /// <summary>
        /// 绑定输入框
        /// </summary>
        private void BindAddData()
        {
            // On the first request the key is missing, so the stored values from QueryArrayTmp are
            // used. On a postback, view state restores the key, and the posted "query" field (the
            // browser's comma-joined input values) takes over.
            ViewState["QueryArray"] = (ViewState["QueryArray"] == null) ? ViewState["QueryArrayTmp"] : Request.Form["query"];
            BrineRio.Payment.IPayment payment = PaymentFactory.GetInstance(DllName);
            string QueryArray = string.Empty;
            if (ViewState["QueryArray"].ToString() != "")
            {
                QueryArray = ViewState["QueryArray"].ToString();
            }
            string[] inputValue = QueryArray.Split(',');
            //获取支付方式的入配置参数表，每个参数之间用逗号隔开
            string[] nameQuery = payment.GetQuery().Split(',');
            //参数名和表单的名字一一对应
            HtmlTableRow row = new HtmlTableRow();
            HtmlTableCell cell = new HtmlTableCell();
            //循环遍历表单的每个参数
            for (int i = 0; i < nameQuery.Length; i++)
            {

                row = new HtmlTableRow();
                cell = new HtmlTableCell();
                cell.InnerHtml = nameQuery[i] + "：";
                cell.Align = "right";
                row.Cells.Add(cell);
                cell = new HtmlTableCell();
                //判断是否是修改
                if (QueryArray != "")
                {
                    // Values are read from the end because each row is inserted at the same
                    // position, so rows appear, and are posted, in reverse order of the names.
                    // With names "A,B" the page shows B then A and posts "vB,vA", so A (i=0) reads
                    // inputValue[1], which is "vA". This needs as many values as names. The value
                    // is HTML-encoded and apostrophes are escaped because the attribute is
                    // single-quoted.
                    cell.InnerHtml = "<input type='input' name='query' id='input_"+i.ToString()+"' value='" + HttpUtility.HtmlEncode(inputValue[inputValue.Length-1-i]).Replace("'", "&#39;") + "'>";
                }
                else
                {
                    cell.InnerHtml = "<input type='input' name='query' id='input_" + i.ToString() + "' value=''>";
                }
                //如果输入的参数名称里包含图片则加入选择图片对话窗
                if (nameQuery[i].IndexOf("图片") != -1)
                {
                    // Only names containing "图片" get this button; the id input_i lets OpenDialog
                    // fill this row's input.
                    cell.InnerHtml += " <input type=\"button\" value=\"选择图片\" onclick=\"OpenDialog('input_" + i.ToString() + "')\" class=\"button\" />";
                }
                row.Cells.Add(cell);
                // Index 3 keeps the table's first three rows above the parameter rows.
                OperateTable.Controls.AddAt(3, row);
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // Fields are read from Rows[0], so the plugin must already have a stored record; the
            // manage page checks this before linking here.
            BrineRio.Payment.IPayment payment = PaymentFactory.GetInstance(DllName);
            //绿定支付方式
            DataTable PaymentTable = DatabaseProvider.GetInstance().GetPaymentByName(DllName);
            txtName.Text = PaymentTable.Rows[0]["name"].ToString();
            txtDescription.Text = PaymentTable.Rows[0]["Description"].ToString();
            lbldefaultcontent.Text = PaymentTable.Rows[0]["DefaultDescription"].ToString();
            //绑定参数
            ViewState["QueryArrayTmp"] = PaymentTable.Rows[0]["QueryArray"].ToString();
            // Swaps the buttons so a loaded record is saved through btnEdit.
            btnEdit.Visible = true;
            btnAdd.Visible = false;
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Performs the same update as btnEdit, but without logging or a success message.
            DatabaseProvider.GetInstance().UpdatePayment(DllName, GetInfo());
        }

        /// <summary>
        /// 获取地区
        /// </summary>
        private string GetAreaStr()
        {
            return "";
        }
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // After saving and logging, ShowSuccess gets label and address pairs: one to keep
            // editing this plugin, one to return to the list.
            DatabaseProvider.GetInstance().UpdatePayment(DllName, GetInfo());
            RecordAdminLog("Edit", "DllName={" + DllName + "}");
            utils.ShowSuccess(new string[] { Resources.Resource.GoOnEdit, "System_Payment_Operate.aspx?DllName=" + DllName, Resources.Resource.ReturnList, "System_Payment_Manage.aspx" });
        }

        /// <summary>
        /// 获取支付方式信息，用以插入数据库
        /// </summary>
        /// <returns></returns>
        private Payment GetInfo()
        {
            //获取文本框的值
            Payment PaymentInfo = new Payment();
            // QueryArray takes the posted "query" value, in the reversed row order that
            // BindAddData reads back. Only Name, Description and QueryArray are filled.
            PaymentInfo.QueryArray =utils.CheckStr( utils.BrineRioRequest("query", "1"));
            PaymentInfo.Name = utils.CheckStr(txtName.Text);
            PaymentInfo.Description = utils.CheckStr(txtDescription.Text);
            return PaymentInfo;
        }
    }
}
