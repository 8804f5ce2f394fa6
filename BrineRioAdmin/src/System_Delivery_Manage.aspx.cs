/*
 * Lists the delivery methods the admin can manage by merging custom methods stored in the database
 * with delivery plugin assemblies found in the bin folder. The admin can install, remove,
 * configure and edit these methods. BindData runs on every Page_Load, including postbacks, so the
 * grid is rebuilt before any button handler reads the checked row from CheckedIDS. A plugin row
 * takes its values from the database when an installed record exists, and from the plugin itself
 * through DeliveryFactory when not. Handlers that change data redirect afterwards, so the list is
 * rebuilt on the next request.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using System.IO;
    using System.Text.RegularExpressions;
    using BrineRio.Common;
    using BrineRio.Data;
    using BrineRio.Delivery;
    using BrineRio.Entity;
    using BrineRio.Web.UI;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class System_Delivery_Manage : AdminPage,IRequiresSessionState
    {
		protected ManageHeader ManageHeader1;
		protected System.Web.UI.WebControls.LinkButton btnAdd;
		protected System.Web.UI.WebControls.LinkButton btnUnload;
		protected System.Web.UI.WebControls.LinkButton btnAllocatesRegion;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton btnSelfPropertyEdit;
		protected BrineRio.Control.BrineRioGridView GridViewShow;
		protected System.Web.UI.WebControls.HiddenField CheckedIDS;
		protected System.Web.UI.WebControls.HiddenField PageIndex;
		protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
		protected System.Web.UI.UserControl Alert;
		protected System.Web.UI.UserControl PageBottom1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {           
            BindData();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // Every file in the bin folder one level above this page is scanned; files that are
            // not plugins are filtered out later through GetDeliveryDll.
            string[] dlls = Directory.GetFiles(Server.MapPath("../bin"));
            string strDllName = string.Empty;

            // All columns are strings because they hold display text, including the yes/no labels
            // and the HTML status marker.
            DataTable DeliveryTable = new DataTable();
            DeliveryTable.Columns.Add("DllName", typeof(string));
            DeliveryTable.Columns.Add("Name", typeof(string));
            DeliveryTable.Columns.Add("Description", typeof(string));
            DeliveryTable.Columns.Add("Freight", typeof(string));
            DeliveryTable.Columns.Add("IsCOD", typeof(string));
            DeliveryTable.Columns.Add("IsACT", typeof(string));
            DeliveryTable.Columns.Add("Version", typeof(string));
            DeliveryTable.Columns.Add("Author", typeof(string));
            // The view is taken before any rows are added. A DataTable's DefaultView reflects rows
            // added later, so binding dv shows them all.
            DataView dv = DeliveryTable.DefaultView;

            //加入自定义快递公司
            DataTable customDelivery=DatabaseProvider.GetInstance().GetCustomDelivery();
            // Custom delivery methods are added first and always marked installed, so they appear
            // at the top of the grid.
            if(customDelivery.Rows.Count>0)
            {
                foreach(DataRow dr in customDelivery.Rows)
                {
                    DataRow ndr = DeliveryTable.NewRow();
                    ndr["DllName"] = dr["DllName"].ToString();
                    ndr["Name"] = dr["Name"].ToString();
                    ndr["Description"] = dr["Description"].ToString();
                    ndr["Freight"] = dr["Freight"].ToString();
                    // Only an IsCOD value of "1" shows as yes; anything else, including a database
                    // null, shows as no.
                    if (dr["IsCOD"].ToString() == "1")
                    {
                        ndr["IsCOD"] = "是";
                    }
                    else
                    {
                        ndr["IsCOD"] = "否";
                    }
                    ndr["IsACT"] = "<b><font color=green>已安装</font></b>";
                    ndr["Version"] = dr["Version"].ToString();
                    ndr["Author"] = dr["Author"].ToString();
                    DeliveryTable.Rows.Add(ndr);

                }
            }

            //获取已安装的快递公司
            DataTable allDelivery = DatabaseProvider.GetInstance().GetDeliveryAll();
            int i = -1;
            for (int j = 0; j < dlls.Length; j++)
            {
                // For example, ".../bin/BrineRio.Delivery.Post.dll" gives "Post", and a matching
                // record in allDelivery gives its row index; files that do not match give "".
                strDllName = GetDeliveryDll(dlls[j]);
                i = GetDeliveryRowIndex(allDelivery, strDllName);
                // Files that are not delivery plugins are skipped, as are plugin names containing
                // "Custom", so custom methods come only from the database rows added above.
                if (strDllName != "" && !strDllName.Contains("Custom"))
                {
                    // Not installed: name, description, version and author come from the plugin
                    // instance, with freight "0" and COD set to no.
                    if (i == -1)//没有安装
                    {
                        DataRow dr = DeliveryTable.NewRow();
                        dr["DllName"] = strDllName;
                        dr["Name"] = DeliveryFactory.GetInstance(strDllName).Name();
                        dr["Description"] = DeliveryFactory.GetInstance(strDllName).Description();
                        dr["Freight"] = "0";
                        dr["IsCOD"] = "否";
                        dr["IsACT"] = "未安装";
                        dr["Version"] = DeliveryFactory.GetInstance(strDllName).Version();
                        dr["Author"] = DeliveryFactory.GetInstance(strDllName).Author();
                        DeliveryTable.Rows.Add(dr);
                    }
                    else//已经安装
                    {
                        // Installed: the stored record is used, so values saved in the database
                        // are shown instead of the plugin's own metadata.
                        DataRow dr = DeliveryTable.NewRow();
                        dr["DllName"] = strDllName;
                        dr["Name"] = allDelivery.Rows[i]["Name"].ToString();
                        dr["Description"] = allDelivery.Rows[i]["Description"].ToString();
                        dr["Freight"] = allDelivery.Rows[i]["Freight"].ToString();
                        if (allDelivery.Rows[i]["IsCOD"].ToString() == "1")
                        {
                            dr["IsCOD"] = "是";
                        }
                        else
                        {
                            dr["IsCOD"] = "否";
                        }
                        dr["IsACT"] = "<b><font color=green>已安装</font></b>";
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
        ///  在已安装的列表中查找是否存在该快递插件
        /// </summary>
        /// <param name="table"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private int GetDeliveryRowIndex(DataTable table, string name)
        {
            // Linear search on trimmed names that returns the first matching row index, or -1 when
            // none match. If a name appears twice, the earlier row is returned.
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
        /// 截取快递配件的名称
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private string GetDeliveryDll(string p)
        {
            // The capture cannot contain dots, so "BrineRio.Delivery.Post.dll" yields "Post",
            // while "BrineRio.Delivery.dll" or a name with an extra dotted part does not match.
            // When the match fails, group 1 is empty, so "" is returned.
            Match m = Regex.Match(p, @"BrineRio\.Delivery\.([^\.]*)\.dll");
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
            // CheckNameExits looks for dllName in the DllName column of Web_Delivery. An existing
            // record only raises an alert, so this button never inserts the same plugin twice.
            if (DatabaseProvider.GetInstance().CheckNameExits("Web_Delivery", "DllName", dllName))
            {
                utils.JsAlert("该配送方式已安装");
            }
            else 
            {
                DatabaseProvider.GetInstance().InsertDelivery(GetInfo());
                // After installing, the admin goes straight to the area page for this plugin.
                // Query string keys are matched without regard to case, so "DllName" is read there
                // as "dllname".
                Response.Redirect("System_DeliveryArea_Manage.aspx?DllName=" + dllName);
            }
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string dllName = CheckedIDS.Value;
            // Area management opens only for installed methods; otherwise the admin is told to
            // install first.
            if (DatabaseProvider.GetInstance().CheckNameExits("Web_Delivery", "DllName", dllName))
            {
                Response.Redirect("System_DeliveryArea_Manage.aspx?DllName=" + CheckedIDS.Value);
            }
            else
            {
                utils.JsAlert("请先安装该配送方式");
            }
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            // Deletes the record named by the checked value, then reloads so the plugin shows as
            // not installed again.
            DatabaseProvider.GetInstance().DeleteDelivery(CheckedIDS.Value);
            Response.Redirect("System_Delivery_Manage.aspx");
        }

        /// <summary>
        /// 获取快递方式的信息
        /// </summary>
        /// <returns></returns>
        private Delivery GetInfo()
        {
            // Plugin metadata comes from DeliveryFactory. Zero freight, COD off and active are
            // fixed defaults for a fresh install.
            Delivery deliveryInfo = new Delivery();
            string DllName = CheckedIDS.Value;
            deliveryInfo.DllName = DllName;
            deliveryInfo.Name = DeliveryFactory.GetInstance(DllName).Name();
            deliveryInfo.Description = DeliveryFactory.GetInstance(DllName).Description();
            deliveryInfo.Freight = 0;
            deliveryInfo.IsCOD = 0;
            deliveryInfo.IsACT = 1;
            deliveryInfo.Version = DeliveryFactory.GetInstance(DllName).Version();
            deliveryInfo.Author = DeliveryFactory.GetInstance(DllName).Author();
            return deliveryInfo;
        }

        protected void btnCOD_Click(object sender, EventArgs e)
        {
            // Passes the checked value to SetCodDelivery and reloads the list so the COD column
            // shows the change.
            DatabaseProvider.GetInstance().SetCodDelivery(CheckedIDS.Value);
            Response.Redirect("System_Delivery_Manage.aspx");
        }

        protected void btnAddDefined_Click(object sender, EventArgs e)
        {
            Response.Redirect("System_Delivery_Defined.aspx");
        }

        protected void btnSelfPropertyEdit_Click(object sender, EventArgs e)
        {
            // Every "0," in the checked value is removed before it is passed on; for example,
            // "0,MyExpress" becomes "MyExpress".
            Response.Redirect("System_Delivery_Defined.aspx?dllName=" + CheckedIDS.Value.Replace("0,", string.Empty));
        }
    }
}
