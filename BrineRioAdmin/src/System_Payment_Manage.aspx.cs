/*
 * Lists payment plugin assemblies found in the bin folder with their install state, and lets the
 * admin install, uninstall or open the settings page for one. BindData runs on every Page_Load,
 * including postbacks. It scans file names, looks each plugin up in the payment table and builds
 * display rows. The handlers then act on the plugin name held in CheckedIDS. Installing copies the
 * plugin's metadata through PaymentFactory into a new record. Install and uninstall are both
 * written to the admin log before the page reloads itself.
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
    using System.IO;
    using System.Text.RegularExpressions;
    using BrineRio.Common;
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Payment;
    using BrineRio.Web.UI;
    using System.Web.SessionState;

    public class System_Payment_Manage : AdminPage,IRequiresSessionState
	{
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected ManageHeader ManageHeader1;
		protected System.Web.UI.WebControls.LinkButton btnAdd;
		protected System.Web.UI.WebControls.LinkButton btnDel;
		protected System.Web.UI.WebControls.LinkButton btnEdit;
		protected Control.BrineRioGridView GridViewShow;
		protected System.Web.UI.WebControls.HiddenField CheckedIDS;
		protected System.Web.UI.WebControls.HiddenField PageIndex;
		protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
		protected System.Web.UI.UserControl Alert;
		protected System.Web.UI.UserControl PageBottom1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
	
        protected void Page_Load(object sender, EventArgs e)
        {
            //绑定数据
            BindData();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
                       
            // Scans all files in ../bin; only names matching the payment pattern in GetDeliveryDll
            // become rows.
            string[] dlls = Directory.GetFiles(Server.MapPath("../bin"));
            string strDllName = string.Empty;

            // This table holds payment rows; DefaultDescription is the extra column compared with
            // the delivery list.
            DataTable DeliveryTable = new DataTable();
            DeliveryTable.Columns.Add("DllName", typeof(string));
            DeliveryTable.Columns.Add("Name", typeof(string));
            DeliveryTable.Columns.Add("Description", typeof(string));
            DeliveryTable.Columns.Add("DefaultDescription", typeof(string));
            DeliveryTable.Columns.Add("IsACT", typeof(string));
            DeliveryTable.Columns.Add("Version", typeof(string));

            DeliveryTable.Columns.Add("Author", typeof(string));
            // dv is the table's default view, so rows added below still show when it is bound.
            DataView dv = DeliveryTable.DefaultView;
            //获取支付方式表
            DataTable allDelivery = DatabaseProvider.GetInstance().GetPaymentAll();
            int i = -1;
            for (int j = 0; j < dlls.Length; j++)
            {
                strDllName = GetDeliveryDll(dlls[j]);
                i = GetDeliveryRowIndex(allDelivery, strDllName);
                // There are no custom entries and no "Custom" filter here: every matching plugin
                // file gets a row.
                if (strDllName != "")
                {
                    // Not installed: all text comes from the plugin instance, shown with a red
                    // "not installed" marker.
                    if (i == -1)//没有安装
                    {
                        DataRow dr = DeliveryTable.NewRow();
                        dr["DllName"] = strDllName;
                        dr["Name"] = PaymentFactory.GetInstance(strDllName).Name();
                        dr["Description"] = PaymentFactory.GetInstance(strDllName).Description();
                        dr["DefaultDescription"] = PaymentFactory.GetInstance(strDllName).DefaultDescription();
                        dr["IsACT"] = "<font color=red>未安装</font>";
                        dr["Version"] = PaymentFactory.GetInstance(strDllName).Version();
                        dr["Author"] = PaymentFactory.GetInstance(strDllName).Author();
                        DeliveryTable.Rows.Add(dr);
                    }
                    else//已经安装
                    {
                        // Installed: the stored record's values are shown, so edits saved on the
                        // settings page appear here instead of the plugin defaults.
                        DataRow dr = DeliveryTable.NewRow();
                        dr["DllName"] = strDllName;
                        dr["Name"] = allDelivery.Rows[i]["Name"].ToString();
                        dr["Description"] = allDelivery.Rows[i]["Description"].ToString();
                        dr["DefaultDescription"] = allDelivery.Rows[i]["DefaultDescription"].ToString();
                        dr["IsACT"] = "<font color=green>已安装</font>";
                        dr["Version"] = allDelivery.Rows[i]["Version"].ToString();
                        dr["Author"] = allDelivery.Rows[i]["Author"].ToString();
                        DeliveryTable.Rows.Add(dr);
                    }
                }
            }

            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        /// <summary>
        ///  在已安装的列表中查找是否存在该支付插件
        /// </summary>
        /// <param name="table"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private int GetDeliveryRowIndex(DataTable table, string name)
        {
            // Returns the index of the first row whose trimmed DllName equals the trimmed name, or
            // -1. For example, "Bank " matches a stored "Bank".
            for (int j = 0; j < table.Rows.Count; j++)
            {
                if (name.Trim() == table.Rows[j]["DllName"].ToString().Trim())
                {
                    return j;
                }
            }
            return -1;
        }

        /// <summary>
        /// 截取支付配件的名称
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private string GetDeliveryDll(string p)
        {
            // For example, "BrineRio.Payment.Bank.dll" yields "Bank". The capture cannot contain
            // dots, and a failed match leaves group 1 empty, so "" is returned.
            Match m = Regex.Match(p, @"BrineRio\.Payment\.([^\.]*)\.dll");
            if (m.Groups.Count != 0)
            {
                return m.Groups[1].ToString();
            }
            else
            {
                return "";
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            string dllName = CheckedIDS.Value;
            // An existing record in Web_Payment only raises an alert. Otherwise the record is
            // inserted and logged, and the list reloads to show it as installed.
            if (DatabaseProvider.GetInstance().CheckNameExits("Web_Payment", "DllName", dllName))
            {
                utils.JsAlert("该支付方式已安装");
            }
            else
            {
                DatabaseProvider.GetInstance().InsertPayment(GetInfo());
                RecordAdminLog("Install", "DllName={" + CheckedIDS.Value + "}");
                Response.Redirect("System_Payment_Manage.aspx");
            }
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string dllName = CheckedIDS.Value;
            // Settings open only for an installed plugin, because the operate page reads the
            // stored record's first row.
            if (DatabaseProvider.GetInstance().CheckNameExits("Web_Payment", "DllName", dllName))
            {
                Response.Redirect("System_Payment_Operate.aspx?DllName=" + CheckedIDS.Value);
            }
            else
            {
                utils.JsAlert("请先安装该支付方式");
            }
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            // Deletes the record, logs the same name as uninstalled, then reloads the list.
            DatabaseProvider.GetInstance().DeletePayment(CheckedIDS.Value);
            RecordAdminLog("UnInstall", "DllName={" + CheckedIDS.Value + "}");
            Response.Redirect("System_Payment_Manage.aspx");
        }

        /// <summary>
        /// 获取支付方式的信息
        /// </summary>
        /// <returns></returns>
        private Payment GetInfo()
        {
            // IsAct is set to 1 so a new install is active. The other values mirror the plugin's
            // metadata, and QueryArray is not assigned here.
            Payment paymentInfo = new Payment();
            string DllName = CheckedIDS.Value;
            paymentInfo.DllName = DllName;
            paymentInfo.Name = PaymentFactory.GetInstance(DllName).Name();
            paymentInfo.Description = PaymentFactory.GetInstance(DllName).Description();
            paymentInfo.DefaultDescription = PaymentFactory.GetInstance(DllName).DefaultDescription();
            paymentInfo.IsAct = 1;
            paymentInfo.Version = PaymentFactory.GetInstance(DllName).Version();
            paymentInfo.Author = PaymentFactory.GetInstance(DllName).Author();
            return paymentInfo;
        }
    }
}
