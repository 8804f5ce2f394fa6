/*
 * Runs the admin page that adds or edits one greeting card promotion, and a numeric id in the
 * query string switches it to edit mode. On the first request, BindData fills the form from the
 * stored record and copies the id into the CheckedIDS hidden field. The add or edit handler then
 * builds a GreetingCard from the form through GetSource, writes it through DatabaseProvider,
 * records an admin log entry and shows a success message with links. Any failure in that save path
 * ends in the generic failure alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Web.UI;
using BrineRio.Entity;
using BrineRio.Control;
using BrineRio.Common;
using BrineRio.Data;
namespace BrineRio.Admin
{
    /// <summary>
    /// 后台贺卡促销添加/修改界面
    /// 实现将SQL相关信息插入到存储过程后达到对贺卡促销增减改操作
    /// </summary>
    public class Promotions_GreetingCard_Operate : AdminPage
    {
        /// <summary>
        /// Set only while BindData runs on the first request; a new page object starts with it
        /// empty, so postback handlers read the id from CheckedIDS instead.
        /// </summary>
        private string strRequestID = "";
        //返回页面
        const string strReturnPage = "Promotions_GreetingCard_Manage.aspx";
        const string strAddPage = "Promotions_GreetingCard_Operate.aspx";
        /// <summary>
        /// The "{0}" is replaced with the edited record's id in btnEdit_Click, so the continue link
        /// reopens the same record.
        /// </summary>
        const string strEditPage = "Promotions_GreetingCard_Operate.aspx?id={0}";

        protected Label lblAdd;
        protected Label lblEdit;
        protected HtmlAnchor btnReturn;
        protected Label Label1;
        protected TextBox txtName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Label Label2;
        protected ImageBox imgSrcDetail;
        protected Label Label3;
        protected ImageBox imgSrcList;
        protected HelpCtrl HelpCtrl1;
        protected Label Label9;
        protected NumberBox txtPrice;
        protected HelpCtrl HelpCtrl2;
        protected Label Label11;
        protected NumberBox txtFreePrice;
        protected Label Label12;
        protected TextBox txtDescription;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator revDescription;
        protected Button btnAdd;
        protected Button btnEdit;
        protected HtmlInputReset iptReset;
        protected Button Button1;
        protected HtmlTable OperateTable;
        protected Panel PanelShow;
        protected UserControl PageBottom1;
        protected HiddenField CheckedIDS;
        protected HiddenField IsEdit;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected HtmlForm form1;

        /// <summary>
        /// 页面加载时触发
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //　初始化添加和修改控件的显隐
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                // Runs on every request, postbacks included, so only one of the two save buttons
                // is ever shown; any non-empty id counts here, numeric or not.
                btnAdd.Visible = false;
            }
            else
            {
                btnEdit.Visible = false;
            }
            //　设置返回按钮
            btnReturn.HRef = strReturnPage;
            // Filling the form only on the first request keeps the values the user typed from
            // being overwritten before a click handler reads them.
            if (!(Page.IsPostBack))
            {
                //绑定数据库数据
                BindData();
            }
        }
        /// <summary>
        /// 绑定数据库数据
        /// </summary>
        private void BindData()
        {
            try
            {
                IsEdit.Value = "";
                // With no id in the query string the indexer yields null and ToString throws; the
                // catch leaves strRequestID empty and the page stays in add mode.
                strRequestID = Request.QueryString["id"].ToString();
                if ((utils.IsInt32(strRequestID)))
                {
                    // Only the first row of the search result is read; if the id matches no
                    // record, Rows[0] throws, IsEdit stays empty and the add label is shown.
                    DataTable dt = DatabaseProvider.GetInstance().GetGreetingCardSearch(Convert.ToInt32(strRequestID), "");
                    txtName.Text = dt.Rows[0]["Name"].ToString();
                    imgSrcDetail.Value = dt.Rows[0]["SrcDetail"].ToString();
                    imgSrcList.Value = dt.Rows[0]["SrcList"].ToString();
                    txtPrice.Value = dt.Rows[0]["Price"].ToString();
                    txtFreePrice.Value = dt.Rows[0]["FreePrice"].ToString();
                    txtDescription.Text = dt.Rows[0]["Description"].ToString();
                    // Any non-empty IsEdit means edit mode; the label lines below test only its
                    // length.
                    IsEdit.Value = "0";
                }
            }
            catch
            {
                strRequestID = "";
            }
            lblAdd.Visible = (IsEdit.Value.Length == 0);
            lblEdit.Visible = (IsEdit.Value.Length != 0);
            // Keeps the id in a hidden field so btnEdit_Click can still find it after the
            // postback.
            CheckedIDS.Value = strRequestID;
        }
        /// <summary>
        /// 点击确定按钮时执行
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // GetSource runs inside the try, so a price that fails to parse lands in the catch
                // and shows the failure alert.
                DatabaseProvider.GetInstance().InsertGreetingCard(GetSource());
                RecordAdminLogForAdd();
                string[] arr = { Resources.Resource.GoOnADD, strAddPage, Resources.Resource.ReturnList, strReturnPage };
                utils.ShowSuccess(arr);
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }
        /// <summary>
        /// 点击修改按钮时执行
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                string _selItem = CheckedIDS.Value;
                DatabaseProvider.GetInstance().UpdateGreetingCard(GetSource(), _selItem);
                RecordAdminLogForAdd();
                // Example: editing id 7 gives the continue link
                // "Promotions_GreetingCard_Operate.aspx?id=7".
                string[] arr = { Resources.Resource.GoOnEdit, strEditPage.Replace("{0}", _selItem), Resources.Resource.ReturnList, strReturnPage };
                utils.ShowSuccess(arr);
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }
        /// <summary>
        /// 点击返回按钮时执行
        /// </summary>
        /// <param name="sender">控件参数</param>
        /// <param name="e">事件参数</param>
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(strReturnPage);
        }
        /// <summary>
        /// 获取贺卡促销数据并赋值给Obj
        /// </summary>
        /// <returns>返回贺卡促销数据</returns>
        private GreetingCard GetSource()
        {
            GreetingCard gc = new GreetingCard();
            gc.Name = txtName.Text.Trim();
            gc.SrcList = imgSrcList.Value;
            gc.SrcDetail = imgSrcDetail.Value;
            // Convert.ToDecimal throws on text that is not a number, an empty box included, and
            // the calling handler's catch turns that into the failure alert.
            gc.Price = Convert.ToDecimal(txtPrice.Value);
            gc.FreePrice = Convert.ToDecimal(txtFreePrice.Value);
            gc.Description = txtDescription.Text.Trim();
            return gc;
        }
    }
}
