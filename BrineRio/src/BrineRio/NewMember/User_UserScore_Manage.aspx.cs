/*
 * Shows the member's score balance and a short list of products, and converts score into prepaid
 * balance at a configured rate. Page_Load reloads the base configuration on every request before
 * any click handler runs. InitPage fills the score labels that btnChange_Click later checks
 * against and passes to SetScoreToPrice. After a conversion, InitPage runs again to show the new
 * balances.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.Common;

namespace BrineRio.NewMember
{
    public partial class User_UserScore_Manage : MemberPage
    {
       public BaseConfig config = new BaseConfig();
        protected void Page_Load(object sender, EventArgs e)
        {
            config = DatabaseProvider.GetInstance().ReadBaseConfig();
            // Both the text change and the button click call the client-side txtScore_OnChange
            // with the score box's client id.
            txtScore.Attributes.Add("onchange", "txtScore_OnChange('" + txtScore.ClientID + "', 0)");
            btnChange.Attributes.Add("onclick", "txtScore_OnChange('" + txtScore.ClientID + "', 0)");
            if (!IsPostBack)
                InitPage();
        }

        private void InitPage()
        {

            try
            {               
                    //查找用户积分信息

                    DataTable dt = DatabaseProvider.GetInstance().GetUserByName(base.LoginID);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        this.lblScore.Text = dr["Score"].ToString();    //全部积分
                        this.lblUseSorcePrecent.Text = DatabaseProvider.GetInstance().ReadSingleNode("ScoreToPricePrecent");    //每点积分对换预存款数额
                        this.lblFrozenScore.Text = dr["FrozenScore"].ToString(); //冻结积分
                        // Usable score is total minus frozen, for example 500 - 120 = 380.
                        this.lblCanUseScore.Text = (Convert.ToInt32(dr["Score"]) - Convert.ToInt32(dr["FrozenScore"])).ToString();  //可用积分
                    }
                    //查询可兑换的商品
                    DataTable dtLike = DatabaseProvider.GetInstance().GetProductSearch("", "", "", "", "", "1", "", "", "", "", "", "", "1");

                    if (dtLike != null)
                    {
                        // Keeps at most the first eight products; rows are removed from the end
                        // backwards so the remaining indexes stay valid.
                        if (dtLike.Rows.Count > 8)
                        {
                            for (int i = dtLike.Rows.Count - 1; i >= 8; i--)
                            {                               
                                    dtLike.Rows.RemoveAt(i);
                            }
                            dtLike.AcceptChanges();
                        }
                    }

                    // If the search returned null, DefaultView throws here and the catch ends
                    // InitPage with only the score labels filled.
                    RpLike.DataSource = dtLike.DefaultView;
                    RpLike.DataBind();
               
                    // A ScoreToPrice value of 1 hides the conversion area, the same value
                    // btnChange_Click rejects.
                    if (config.ScoreToPrice.Value == "1")
                        changeArea.Visible = false;
            }
            catch 
            {
                return;
            }
        }

        /// <summary>
        /// 积分兑换预存款处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnChange_Click(object sender, EventArgs e)
        {
            // Checks run in order: feature setting, card lock, a positive integer, enough usable
            // score, then a whole multiple of the rate.
            if (config.ScoreToPrice.Value == "1")
            {
                utils.JsAlert("未开启积分兑换功能或系统参数[积分对换预存款比例]配置错误，请与管理员联系！");
                return;
            }
            if (DatabaseProvider.GetInstance().CheckUserCardIsLock("",  "",this.LoginID))
            {
                utils.JsAlert("会员卡已被锁定，无法进行兑换操作！");
                return;
            }
            int score;
            if (!int.TryParse(this.txtScore.Text, out score) || score <= 0)
            {
                utils.JsAlert("输入积分的必须大于0的！");
                return;
            }

            // The usable figure comes from lblCanUseScore as set by the last InitPage, not from a
            // fresh database read.
            if (Convert.ToInt32(this.txtScore.Text) > Convert.ToInt32(this.lblCanUseScore.Text))
            {
                utils.JsAlert("对不起， 您可用积分不足!");

                return;
            }

            // With a rate of 100, entering 250 leaves 50 and is rejected, while 300 passes.
            if (Convert.ToInt32(txtScore.Text) % Convert.ToInt32(lblUseSorcePrecent.Text) != 0)
            {
                utils.JsAlert("转换的积分必须是" + lblUseSorcePrecent.Text + "的整数倍。");
                return;
            }
            int i = DatabaseProvider.GetInstance().SetScoreToPrice(base.LoginID, Convert.ToInt32(txtScore.Text), Convert.ToInt32(lblScore.Text), Convert.ToInt32(lblUseSorcePrecent.Text));
                   InitPage();   
        }
    }
}
