/*
 * Shows the delivery areas defined for one delivery plugin, chosen by the "dllname" query string,
 * and sends the admin to the page that adds or edits them. Page_Load reads that name into DllName
 * on every request before any button handler runs, so the add, edit and search handlers all work
 * from the current query string. The drop-down lists the delivery methods from GetDeliveryAll.
 * Picking one and searching reloads this page with a new "dllname". Delete removes the checked
 * area in the database and then from the grid, without a full rebind.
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
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Web.UI;
    using BrineRio.Delivery;
    using System.Web.SessionState;

    public class System_DeliveryArea_Manage : AdminPage,IRequiresSessionState
	{
	    protected ManageHeader ManageHeader1;
	    protected System.Web.UI.WebControls.DropDownList listDelivery;
	     protected System.Web.UI.WebControls.Button btnSearch;
	    protected System.Web.UI.WebControls.LinkButton btnAdd;
	    protected System.Web.UI.WebControls.LinkButton btnEdit;
	    protected System.Web.UI.WebControls.LinkButton btnDel;
	    protected Control.BrineRioGridView GridViewShow;
	    protected System.Web.UI.WebControls.HiddenField CheckedIDS;
	    protected System.Web.UI.WebControls.HiddenField PageIndex;
	    protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
	    protected System.Web.UI.UserControl Alert;
	    protected System.Web.UI.UserControl PageBottom1;
	    protected System.Web.UI.HtmlControls.HtmlForm form1;
	   
        /// <summary>
        /// 当前安装的插件名
        /// </summary>
        private string DllName = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            //判断用户有没有登录管理后台
            IsLogin();

            // A missing "dllname" becomes "", and that empty value is what turns the add button
            // off below.
            DllName = Request.QueryString["dllname"] == null ? "" : Request.QueryString["dllname"];
            //没有安装不能逛
            if (DllName == "")
                btnAdd.Enabled = false;

            //如果不是第一次打开      
            if (!IsPostBack)
            {
                // On postbacks the drop-down and grid are not rebound, so the user's selection
                // survives until the search redirect.
                BindData();
            }
        }

        /// <summary>
        /// Joins the "name" column of every area row returned for the id with commas. For example,
        /// rows "North" and "South" give "North,South", and an empty table gives "".
        /// </summary>
        public string GetAreaList(string id)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetDeliveryAreaList(id);
            string str = string.Empty;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i == 0)
                {
                    str = dt.Rows[i]["name"].ToString();
                }
                else
                {
                    str += "," + dt.Rows[i]["name"].ToString();
                }
            }
            return str;
        }
                        
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            //绑定配送方式名称至下拉框
            DataView dv = DatabaseProvider.GetInstance().GetDeliveryAll().DefaultView;
            listDelivery.DataSource = dv;
            listDelivery.DataTextField = "Name";
            listDelivery.DataValueField = "DllName";
            listDelivery.DataBind();
            //选中当前配送方式
            for (int i = 0; i < listDelivery.Items.Count; i++)
            {
                // If no item matches DllName, for example when it is "", the drop-down keeps its
                // default first selection.
                if (listDelivery.Items[i].Value == DllName)
                {
                    listDelivery.SelectedIndex = i;
                }
            }

            //绑定当前配送方式
            dv = DatabaseProvider.GetInstance().GetDeliveryAreaByDllName(DllName).DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("System_DeliveryArea_Operate.aspx?dllname=" + DllName);
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The value held in CheckedIDS is passed on unchanged as the area id, together with
            // the current DllName.
            Response.Redirect("System_DeliveryArea_Operate.aspx?dllname=" + DllName + "&id=" + CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            string id = CheckedIDS.Value;
            // The database row is deleted and logged first. The grid then drops the same id from
            // its data view and rebinds itself, so the list updates without calling BindData
            // again.
            DatabaseProvider.GetInstance().DeleteDeliveryArea(id);
            RecordAdminLog("Del", "ID={" + id + "}");
            GridViewShow.DeleteDataView(id);
            GridViewShow.ReBind();  
        }

        /// <summary>
        /// 获取快递方式的信息
        /// </summary>
        /// <returns></returns>
        private Delivery GetInfo()
        {
            // Builds a Delivery entity for the plugin named in CheckedIDS. Name, description,
            // version and author are read from the plugin through DeliveryFactory, with fixed
            // defaults of zero freight, no COD and active.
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



        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Redirecting instead of rebinding puts the chosen DllName into the query string,
            // where Page_Load picks it up on the next request.
            Response.Redirect("System_DeliveryArea_Manage.aspx?dllname=" + listDelivery.SelectedValue);
        }
	}
}
