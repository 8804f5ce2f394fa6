/**
* Product_Ask_Operate.cs
* 
* 功 能： 商品咨询编辑
* 类 名：Product_Ask_Operate
* 
* 
**/
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Web.UI;


namespace BrineRio.Admin
{
    /// <summary>
    /// Admin page for answering one product question: it loads the question named by the id query
    /// value, shows the list of preset replies and lets the admin write a reply into Remark, then
    /// saves it, optionally messages the asker, and goes back to the list or on to the next
    /// question.
    /// </summary>
    public class Product_Ask_Operate : AdminPage
    {
        /// <summary>
        /// Target of the redirect when no id is given, of the Return button and of the success link
        /// after a save.
        /// </summary>
        private const string strReturnPage = "Product_Ask_Manage.aspx";
        /// <summary>
        /// This same page; btnNext_Click appends ?id= and the next question's ID to reopen it with
        /// that question.
        /// </summary>
        private const string strAddPage = "Product_Ask_Operate.aspx";
        protected Label lblAdd;
        protected Label Label1;
        protected Label lblProductName;
        protected Label Label2;
        protected Label lblContent;
        protected Label Label3;
        protected TextBox txtRemark;
        protected Sample.Web.UI.Compatibility.CustomValidator CustomValidator1;
        protected CheckBox cb_IsMail;
        protected RadioButtonList rblMess;
        protected Button btnAddSubmit;
        protected HtmlInputReset iptReset;
        protected Button btnReturn;
        protected Button btnNext;
        protected Panel PanelShow;
        protected UserControl PageBottom1;
        protected HiddenField CheckedIDS;
        /// <summary>
        /// Holds the following question's ID from the loaded row; empty or "0" tells btnNext_Click
        /// there is none.
        /// </summary>
        protected HiddenField NextID;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected HiddenField Alert;
        protected HiddenField AskUserName;
        protected HtmlForm form1;
        string strRequestID = "";//编辑id
        DataTable dt = null;//编辑ID


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }

        }

        private void BindData()
        {
            // Response.Redirect(url) ends the response, so with a missing or empty id nothing
            // below runs.
            strRequestID = utils.BrineRioRequest("id");
            if ((strRequestID == null) || (strRequestID.Equals(string.Empty)))
            {
                Response.Redirect(strReturnPage);
            }
            // A non-numeric id skips loading the question and leaves the hidden fields empty, but
            // the preset replies are still bound.
            if (utils.IsInt32(strRequestID))
            {
                dt = DatabaseProvider.GetInstance().GetProductAsk(string.Empty, strRequestID);
                if (dt.Rows.Count != 0)
                {
                    lblContent.Text = dt.Rows[0]["Content"].ToString();
                    txtRemark.Text = dt.Rows[0]["Remark"].ToString();
                    NextID.Value = dt.Rows[0]["NextID"].ToString();
                    lblProductName.Text = dt.Rows[0]["ProductName"].ToString();
                    CheckedIDS.Value = dt.Rows[0]["ID"].ToString();
                    AskUserName.Value = dt.Rows[0]["UserName"].ToString();
                }
            }
            // dt is reused for the preset replies; each text serves as both item text and value,
            // and when several rows have IsDefault "1" the last one stays selected.
            dt = DatabaseProvider.GetInstance().GetProductShopCut("USED");
            foreach (DataRow dr in dt.Rows)
            {
                ListItem li = new ListItem();
                li.Text = dr["ShotCut"].ToString();
                li.Value = dr["ShotCut"].ToString();
                rblMess.Items.Add(li);
                if (dr["IsDefault"].ToString().Equals("1"))
                {
                    rblMess.SelectedValue = dr["ShotCut"].ToString();
                }
            }
        }


        #region ---保存---

        /// <summary>
        /// 保存咨询结果
        /// </summary>
        /// <returns></returns>
        private int SaveAsk()
        {
            string ids = CheckedIDS.Value.Trim();            
            ProductAsk model = new ProductAsk();
            // Convert.ToInt32 throws on an empty or non-numeric CheckedIDS, which is what it holds
            // when BindData found no question.
            model.ID = Convert.ToInt32(CheckedIDS.Value);
            model.Remark = txtRemark.Text.Trim();
            // The message is inserted before the reply is saved, so it is sent even when the save
            // returns 0.
            if (cb_IsMail.Checked)
            {
                //发送站内信息
                UserMsg uE = new UserMsg();
                uE = GetInfo();
                uE.MsgTo = AskUserName.Value;
                int id = DatabaseProvider.GetInstance().InsertUserMsg(uE);
            }

            return DatabaseProvider.GetInstance().EiditProductAsk(model); 
        }

        /// <summary>
        /// The admin log is written whatever the result; an exception thrown by the save, such as
        /// the ID conversion failing, becomes the insert-failure alert instead.
        /// </summary>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                int result = SaveAsk();
                base.RecordAdminLogForAdd();
                if (result != 0) { utils.ShowSuccess(new string[] { Resources.Resource.ReturnList, strReturnPage }); }
            }
            catch
            { utils.JsAlert(Resources.Resource.MsgErrInsertFail); }
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(strReturnPage);
        }

        /// <summary>
        /// Only a positive save result continues; the redirect reloads this page as a first
        /// request, so BindData loads the next question.
        /// </summary>
        protected void btnNext_Click(object sender, EventArgs e)
        {

            if (SaveAsk() > 0)
            {
                base.RecordAdminLogForAdd();
                if (string.IsNullOrEmpty(NextID.Value) || NextID.Value.Equals("0"))
                {
                    utils.JsAlert("当前已经是最后一项！");
                }
                else
                {
                    Response.Redirect(strAddPage + "?id=" + NextID.Value);
                }
            }
        }

        #endregion

        #region 客服回复站内信
        /// <summary>
        /// Builds the on-site message from the labels and the reply box as they stand on postback;
        /// the sender is the logged-in admin's LoginID.
        /// </summary>
        private UserMsg GetInfo()
        {
            UserMsg info = new UserMsg();
            info.Title = utils.CheckStr("您的咨询回复");
            info.Content = utils.CheckStr("尊敬的会员：<br/>您好！您提交的关于" + lblProductName.Text + "的咨询管理员已经回复。<br/>" + lblContent.Text + "<br/> 管理员回复为：" + txtRemark.Text + "");
            info.SendName = LoginID;


            return info;
        }
        #endregion


    }
}
