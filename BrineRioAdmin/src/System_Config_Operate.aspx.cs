/*
 * Backs an admin page that edits the site-wide BaseConfig. BindData reads it through
 * DatabaseProvider and fills the text boxes and list controls, and btnSubmit_Click builds a new
 * BaseConfig from the same controls, writes it back and rebinds. List-valued settings travel as
 * BaseConfigNode objects, converted by the InitListControl and UpdateListControl overloads. The
 * page also stores an uploaded certificate at a fixed path, saves an optional watermark image once
 * it decodes as an image matching its extension, and lets drptype switch one shared set of size
 * boxes between image and text watermark settings. Controls are filled only on the first request,
 * so postbacks keep the user's edits.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Resources;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.EmailSend;
using BrineRio.Email;

namespace BrineRio.Admin
{
    public partial class System_Config_Operate : AdminPage
    {
        /// <summary>
        /// Holds the config most recently read by BindData or drptype_SelectedIndexChanged;
        /// btnSubmit_Click builds its own new object instead of editing this one.
        /// </summary>
        private BaseConfig src = null;
        /// <summary>
        /// Fixed server-relative target for the uploaded certificate; any upload overwrites it,
        /// whatever the uploaded file's own name.
        /// </summary>
        const string certFile = "../cert/bazx.cert";
        const string certFileName = "bazx.cert";
        /// <summary>
        /// Folder that must exist for certificate uploads; its absence is reported and the upload
        /// control is disabled.
        /// </summary>
        const string certPath = "../cert/";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request matters: rebinding on postback would overwrite the
            // user's entries with stored values before the click handlers read them.
            if (!IsPostBack)
            {
                ArrayList list = getfont();
                // Walks the font list backwards, so the dropdown shows the installed families in
                // reverse order.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    DropDownList2.Items.Add(list[i].ToString());
                }

                // Runs after the fonts are added, because BindData selects the stored font by its
                // text in DropDownList2.
                BindData();
            }
        }

        /// <summary>
        /// Fills a list from a node's Items: each key becomes the visible text and each value the
        /// submitted value. Clearing first keeps a second BindData after a save from duplicating
        /// entries. A non-empty stored Value must match one of the item values, or ASP.NET's
        /// SelectedValue setter throws; an empty Value falls back to the first item.
        /// </summary>
        private void InitListControl(DropDownList control, BaseConfigNode src)
        {
            control.Items.Clear();
            foreach (KeyValuePair<string, string> kvp in src.Items)
            {
                ListItem newliObj = new ListItem(kvp.Key, kvp.Value);
                newliObj.Attributes.Add("class", "checkbox");
                control.Items.Add(newliObj);
            }
            if (src.Value != "")
            {
                control.SelectedValue = src.Value;
            }
            else
            {
                control.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same filling rule as the DropDownList overload, applied to a RadioButtonList.
        /// </summary>
        private void InitListControl(RadioButtonList control, BaseConfigNode src)
        {
            control.Items.Clear();
            foreach (KeyValuePair<string, string> kvp in src.Items)
            {
                ListItem newliObj = new ListItem(kvp.Key, kvp.Value);
                //加入 checkbox样式
                newliObj.Attributes.Add("class", "checkbox");
                control.Items.Add(newliObj);
            }
            if (src.Value != "")
            {
                control.SelectedValue = src.Value;
            }
            else
            {
                control.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same filling rule for a CheckBoxList; setting SelectedValue marks only the single item
        /// with that value.
        /// </summary>
        private void InitListControl(CheckBoxList control, BaseConfigNode src)
        {
            control.Items.Clear();
            foreach (KeyValuePair<string, string> kvp in src.Items)
            {
                ListItem newliObj = new ListItem(kvp.Key, kvp.Value);
                //加入 checkbox样式
                newliObj.Attributes.Add("class", "checkbox");
                control.Items.Add(newliObj);
            }
            if (src.Value != "")
            {
                control.SelectedValue = src.Value;
            }
            else
            {
                control.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Converts the control's choice back into a new BaseConfigNode that carries only Value,
        /// not the Items list. With nothing selected, the first item's value is used, which mirrors
        /// InitListControl's default of index 0. An empty list makes Items[0] throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void UpdateListControl(out BaseConfigNode src, CheckBoxList control)
        {
            src = new BaseConfigNode();
            if (control.SelectedValue != "")
            {
                src.Value = control.SelectedValue;
            }
            else
            {
                src.Value = control.Items[0].Value;
            }
        }

        /// <summary>
        /// RadioButtonList version of the same selection-to-node rule.
        /// </summary>
        private void UpdateListControl(out BaseConfigNode src, RadioButtonList control)
        {
            src = new BaseConfigNode();
            if (control.SelectedValue != "")
            {
                src.Value = control.SelectedValue;
            }
            else
            {
                src.Value = control.Items[0].Value;
            }
        }

        /// <summary>
        /// DropDownList version of the same selection-to-node rule.
        /// </summary>
        private void UpdateListControl(out BaseConfigNode src, DropDownList control)
        {
            src = new BaseConfigNode();
            if (control.SelectedValue != "")
            {
                src.Value = control.SelectedValue;
            }
            else
            {
                src.Value = control.Items[0].Value;
            }
        }

        /// <summary>
        /// Reads the stored config and pushes each setting into its control, then reports whether
        /// the certificate file exists.
        /// </summary>
        private void BindData()
        {
            src = DatabaseProvider.GetInstance().ReadBaseConfig();

            txtWebName.Text = src.WebName;
            txtWebUrl.Text = src.WebUrl;
            txtWebTitle.Text = src.WebTitle;
            txtLogo.Value = src.Logo;
            txtLogoUrl.Text = src.LogoUrl;
            txtSiteKeywords.Text = src.SiteKeywords;
            txtSiteDescption.Text = src.SiteDescption;
            fckCopyRight.Text = src.SiteCopyRight;
            fckProtocol.Text = src.Protocol;
            InitListControl(ddlLanguage, src.Language);
            InitListControl(rblIsClose, src.IsClose);
            txtCloseContent.Text = src.CloseContent;
            txtICPCard_Number.Text = src.ICPCard_Number;

            try
            {
                lblICPFileStatus.ForeColor = Color.Red;
                fupICPCard_File.Enabled = true;
                // The checks are ordered: a missing folder disables the upload control, because
                // saving into it would fail; a missing file only marks it as not uploaded;
                // otherwise the label turns green.
                if (!Directory.Exists(Server.MapPath(certPath)))
                {
                    lblICPFileStatus.Text = "cert文件夹不存在, 请确保域名下有该文件夹.";
                    fupICPCard_File.Enabled = false;
                }
                else if (!File.Exists(Server.MapPath(certFile)))
                {
                    lblICPFileStatus.Text = "未上传";
                }
                else
                {
                    lblICPFileStatus.Text = "已上传";
                    lblICPFileStatus.ForeColor = Color.Green;
                }
            }
            catch (Exception ex) { lblICPFileStatus.Text = ex.ToString(); }

            InitListControl(rblIsOrderLogin, src.IsOrderLogin);
            InitListControl(rblIsReviewCheck, src.IsReviewCheck);
            InitListControl(rblIsArticleReviewCheck, src.IsArticleReviewCheck);
            InitListControl(rblIsNetbookCheck, src.IsNetbookCheck);

            InitListControl(rblOrderPrice_IsOrderScore, src.OrderPrice_IsOrderScore);
            txtOrderPrice_OrderPrice.Text = src.OrderPrice_OrderPrice;
            InitListControl(ddlScoreToPrice, src.ScoreToPrice);
            txtIntroducerBonus.Text = src.IntroducerBonus;
            txtScoreToPricePrecent.Text = src.ScoreToPricePrecent;
            txtRegBonus.Text = src.RegBonus;
            txtOrderTax.Text = src.OrderTax;

            txtGoodsDefaultPicture.Value = src.GoodsDefaultPicture;
            txtConsumptionScoreName.Text = src.ConsumptionScoreName;
            txtBuyCardName.Text = src.BuyCardName;
            txtJsContent.Text = src.JsContent;
            txtWelcomeText.Text = src.WelcomeText;
            InitListControl(ddlUploadFileSize, src.UploadFileSize);
            InitListControl(rblReWriteState, src.ReWriteState);
            InitListControl(rblBuyState, src.BuyState);

            InitListControl(rblSafeCode_Enable, src.SafeCode_Enable);
            txtSafeCode_Number.Text = src.SafeCode_Number;
            InitListControl(rblSafeCode_ProductReview, src.SafeCode_ProductReview);
            InitListControl(rblSafeCode_ArticleReview, src.SafeCode_ArticleReview);
            InitListControl(rblSafeCode_Message, src.SafeCode_Message);
            InitListControl(rblSafeCode_Login, src.SafeCode_Login);
            InitListControl(rblSafeCode_Reg, src.SafeCode_Reg);

            InitListControl(rblCanOutOfStock, src.CanOutOfStock);
            InitListControl(rblCanReg, src.CanReg);
            txtCloseRegContent.Text = src.CloseRegContent;
            InitListControl(rblSendEMail, src.SendEMail);
            InitListControl(ddlReturnAfterReg, src.ReturnAfterReg);
            InitListControl(ddlCanGetCard, src.CanGetCard);
            InitListControl(rblCanSafeCart, src.CanSafeCart);
            InitListControl(rblCanGetTickets, src.CanGetTickets);

            InitListControl(rblUseSorce_Flag, src.UseSorce_Flag);
            txtUseSorce_MinPrice.Text = src.UseSorce_MinPrice;
            txtUseSorce_Precent.Text = src.UseSorce_Precent;



            InitListControl(rblWhenOrderOperate_OutOfStock, src.WhenOrderOperate_OutOfStock);
            InitListControl(rblWhenOrderOperate_Finish, src.WhenOrderOperate_Finish);
            InitListControl(rblWhenOrderOperate_ConfimOK, src.WhenOrderOperate_ConfimOK);
            InitListControl(rblWhenOrderOperate_Shipments, src.WhenOrderOperate_Shipments);
            InitListControl(rblWhenOrderOperate_Cancel, src.WhenOrderOperate_Cancel);
            InitListControl(rblWhenOrderOperate_SetInvalid, src.WhenOrderOperate_SetInvalid);

            txtTicket_MinPrice.Text = src.Ticket_MinPrice;

            InitListControl(rblByStockTiming, src.ByStockTiming); //限时抢购库存判断


            //图片水印效果
            txtwidth.Text = src.Imagewidth;
            txtheith.Text = src.ImageHeigth;
            txtdegree.Text = src.ImageDegree;

            //小图尺寸
            txtWatermarkwidth.Text = src.ImageWatermarkWidth;
            txtWatermarkheith.Text = src.ImageWatermarkheight;
            TextBox4.Text = src.ImageColor;
            InitListControl(drpPosition, src.ImageType);

            // Keeps the stored watermark image name so a save without a new upload can write the
            // same name back.
            HiddenField1.Value = src.ImageName;

            //文字水印效果


            TextBox1.Text = src.WritingText;
            TextBox2.Text = src.WritingImageColor;
            TextBox3.Text = src.WritingFontSize;
            InitListControl(DropDownList1, src.WritingType);

            // Matches by display text, because DropDownList2 holds font names as text; if the
            // stored font is not installed, the dropdown keeps its default selection.
            ListItem fontItem = DropDownList2.Items.FindByText(src.Writingfont);
            if (fontItem != null)
            {
                DropDownList2.ClearSelection();
                fontItem.Selected = true;
            }

        }

        /// <summary>
        /// Every setting is read from the form into a new BaseConfig, so a control that is not read
        /// here leaves its field at whatever BaseConfig's constructor gives. One BaseConfigNode
        /// variable is reused: each UpdateListControl call replaces it with a new node before it is
        /// assigned, so no two settings share a node.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            BaseConfigNode baseConfigNode = null;
            BaseConfig setbaseconfig = new BaseConfig();

            setbaseconfig.WebName = txtWebName.Text;
            setbaseconfig.WebUrl = txtWebUrl.Text;
            setbaseconfig.WebTitle = txtWebTitle.Text;
            setbaseconfig.Logo = txtLogo.Value;
            setbaseconfig.LogoUrl = txtLogoUrl.Text;
            setbaseconfig.SiteKeywords = txtSiteKeywords.Text;
            setbaseconfig.SiteDescption = txtSiteDescption.Text;
            setbaseconfig.SiteCopyRight = fckCopyRight.Text;
            setbaseconfig.Protocol = fckProtocol.Text;

            UpdateListControl(out baseConfigNode, ddlLanguage);
            setbaseconfig.Language = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblIsClose);
            setbaseconfig.IsClose = baseConfigNode;
            setbaseconfig.CloseContent = txtCloseContent.Text;
            setbaseconfig.ICPCard_Number = txtICPCard_Number.Text;
            // Stores only the file name currently chosen in the certificate upload control; the
            // file itself is saved by btnUpLoadCert_Click.
            setbaseconfig.ICPCard_File = fupICPCard_File.FileName;
            UpdateListControl(out baseConfigNode, rblIsOrderLogin);
            setbaseconfig.IsOrderLogin = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblIsReviewCheck);
            setbaseconfig.IsReviewCheck = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblIsArticleReviewCheck);
            setbaseconfig.IsArticleReviewCheck = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblIsNetbookCheck);
            setbaseconfig.IsNetbookCheck = baseConfigNode;

            UpdateListControl(out baseConfigNode, rblOrderPrice_IsOrderScore);
            setbaseconfig.OrderPrice_IsOrderScore = baseConfigNode;
            setbaseconfig.OrderPrice_OrderPrice = txtOrderPrice_OrderPrice.Text;
            UpdateListControl(out baseConfigNode, ddlScoreToPrice);
            setbaseconfig.ScoreToPrice = baseConfigNode;
            setbaseconfig.IntroducerBonus = txtIntroducerBonus.Text;
            setbaseconfig.ScoreToPricePrecent = txtScoreToPricePrecent.Text;
            setbaseconfig.RegBonus = txtRegBonus.Text;
            setbaseconfig.OrderTax = txtOrderTax.Text;

            setbaseconfig.GoodsDefaultPicture = txtGoodsDefaultPicture.Value;
            setbaseconfig.ConsumptionScoreName = txtConsumptionScoreName.Text;
            setbaseconfig.BuyCardName = txtBuyCardName.Text;
            setbaseconfig.JsContent = txtJsContent.Text;
            setbaseconfig.WelcomeText = txtWelcomeText.Text;
            UpdateListControl(out baseConfigNode, ddlUploadFileSize);
            setbaseconfig.UploadFileSize = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblReWriteState);
            setbaseconfig.ReWriteState = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblBuyState);
            setbaseconfig.BuyState = baseConfigNode;

            UpdateListControl(out baseConfigNode, rblSafeCode_Enable);
            setbaseconfig.SafeCode_Enable = baseConfigNode;
            setbaseconfig.SafeCode_Number = txtSafeCode_Number.Text;
            UpdateListControl(out baseConfigNode, rblSafeCode_ProductReview);
            setbaseconfig.SafeCode_ProductReview = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblSafeCode_ArticleReview);
            setbaseconfig.SafeCode_ArticleReview = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblSafeCode_Message);
            setbaseconfig.SafeCode_Message = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblSafeCode_Login);
            setbaseconfig.SafeCode_Login = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblSafeCode_Reg);
            setbaseconfig.SafeCode_Reg = baseConfigNode;

            UpdateListControl(out baseConfigNode, rblCanOutOfStock);
            setbaseconfig.CanOutOfStock = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblCanReg);
            setbaseconfig.CanReg = baseConfigNode;
            // Unlike most text settings here, this one is trimmed before it is stored.
            setbaseconfig.CloseRegContent = this.txtCloseRegContent.Text.Trim();
            UpdateListControl(out baseConfigNode, rblSendEMail);
            setbaseconfig.SendEMail = baseConfigNode;
            UpdateListControl(out baseConfigNode, ddlReturnAfterReg);
            setbaseconfig.ReturnAfterReg = baseConfigNode;
            UpdateListControl(out baseConfigNode, ddlCanGetCard);
            setbaseconfig.CanGetCard = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblCanSafeCart);
            setbaseconfig.CanSafeCart = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblCanGetTickets);
            setbaseconfig.CanGetTickets = baseConfigNode;

            UpdateListControl(out baseConfigNode, rblUseSorce_Flag);
            setbaseconfig.UseSorce_Flag = baseConfigNode;
            setbaseconfig.UseSorce_MinPrice = txtUseSorce_MinPrice.Text;
            setbaseconfig.UseSorce_Precent = txtUseSorce_Precent.Text;

            UpdateListControl(out baseConfigNode, rblWhenOrderOperate_OutOfStock);
            setbaseconfig.WhenOrderOperate_OutOfStock = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblWhenOrderOperate_Finish);
            setbaseconfig.WhenOrderOperate_Finish = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblWhenOrderOperate_ConfimOK);
            setbaseconfig.WhenOrderOperate_ConfimOK = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblWhenOrderOperate_Shipments);
            setbaseconfig.WhenOrderOperate_Shipments = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblWhenOrderOperate_Cancel);
            setbaseconfig.WhenOrderOperate_Cancel = baseConfigNode;
            UpdateListControl(out baseConfigNode, rblWhenOrderOperate_SetInvalid);
            setbaseconfig.WhenOrderOperate_SetInvalid = baseConfigNode;

            setbaseconfig.Ticket_MinPrice = txtTicket_MinPrice.Text;
            UpdateListControl(out baseConfigNode, rblByStockTiming);
            setbaseconfig.ByStockTiming = baseConfigNode;




            //水印效果后台代码



            decimal degree = 0;
            int waterwidth = 0;//水印图片大小
            int waterheith = 0;//水印图片大小

            string textcolor = string.Empty;
            int imagewidth = 0;
            int imageheight = 0;



            //存入水印图片  如果有图片则保存没有则为空或以前的
            string strname = string.Empty;
            // An uploaded file is saved under its own file name in the picture folder only if
            // IsImageFile accepts it; on rejection the alert is queued, strname stays empty and
            // the save continues with the previous image name.
            if (this.FileUpload1.FileName != "")
            {
                // Path.GetFileName drops any directory part the browser sent with the name, so
                // only the bare name is joined to the folder.
                string uploadName = Path.GetFileName(this.FileUpload1.FileName);
                if (IsImageFile(FileUpload1.PostedFile.InputStream, uploadName))
                {
                    strname = uploadName;
                    FileUpload1.SaveAs(Server.MapPath("../UploadFile/Picture/" + uploadName));
                }
                else
                {
                    utils.JsAlert("请上传图片文件");
                }
            }
            // The parses run in order inside one try, so the first bad entry skips all later ones,
            // which stay 0. Example: width "12a" throws, so width, height, opacity and both
            // watermark sizes are saved as 0 even if they were valid. Execution continues after
            // the alert, so those zeros are written.
            try
            {
                if (txtwidth.Text != "")
                {
                    imagewidth = Convert.ToInt32(txtwidth.Text.Trim());
                }
                if (txtheith.Text != "")
                {
                    imageheight = Convert.ToInt32(txtheith.Text.Trim());
                }
                if (txtdegree.Text != "")
                {
                    degree = Convert.ToDecimal(txtdegree.Text.Trim());
                }
                if (txtWatermarkwidth.Text != "")
                {
                    waterwidth = Convert.ToInt32(txtWatermarkwidth.Text.Trim());//保存图片大小
                }
                if (txtWatermarkheith.Text != "")
                {
                    waterheith = Convert.ToInt32(txtWatermarkheith.Text.Trim());//保存图片大小
                }
            }
            catch
            {
                utils.JsAlert("请输入正确的数据");
            }
            if (TextBox4.Text != "")
            {
                textcolor = TextBox4.Text.Trim();
            }

            setbaseconfig.ImageDegree = degree.ToString();//透明度
            setbaseconfig.ImageWatermarkWidth = waterwidth.ToString();

            setbaseconfig.ImageWatermarkheight = waterheith.ToString();//改变大小

            UpdateListControl(out baseConfigNode, drpPosition);
            setbaseconfig.ImageType = baseConfigNode;

            setbaseconfig.ImageColor = textcolor.ToString();
            setbaseconfig.Imagewidth = imagewidth.ToString();
            setbaseconfig.ImageHeigth = imageheight.ToString();
            // Both conditions test for an empty name: with no accepted upload the hidden field's
            // earlier name is kept, otherwise the new file's name replaces it.
            if (strname == "" || strname == string.Empty)
            {
                setbaseconfig.ImageName = this.HiddenField1.Value;
            }
            else
            {
                setbaseconfig.ImageName = strname.ToString();
            }

            //文字效果

            string txtstrContent = string.Empty;
            string txtcolor = string.Empty;
            int txtsize = 0;

            int txtwide = 0;
            int txttall = 0;
            string picname = string.Empty;


            // Takes only the name of an image accepted in this request, so without a new upload
            // the text watermark's image name is saved as empty.
            picname = strname;
            try
            {

                // The text watermark width and height come from the same two boxes as the image
                // watermark size, so after a save both settings hold the same numbers.
                if (txtwidth.Text != "")
                {
                    txtwide = Convert.ToInt32(txtwidth.Text.Trim());
                }
                if (txtheith.Text != "")
                {

                    txttall = Convert.ToInt32(txtheith.Text.Trim());
                }
                if (TextBox1.Text != "")
                {
                    txtstrContent = TextBox1.Text.Trim();
                }
                if (TextBox2.Text != "")
                {
                    txtcolor = TextBox2.Text.Trim();
                }
                else
                {
                    txtcolor = string.Empty;
                }
                if (TextBox3.Text != "")
                {
                    txtsize = Convert.ToInt32(TextBox3.Text.Trim());
                }
            }
            catch
            {
                utils.JsAlert("请输入正确的数据");
            }

            setbaseconfig.WritingText = txtstrContent;
            setbaseconfig.WritingImageColor = txtcolor;
            setbaseconfig.WritingFontSize = txtsize.ToString();
            UpdateListControl(out baseConfigNode, DropDownList1);
            setbaseconfig.WritingType = baseConfigNode;
            setbaseconfig.WritingImageheigth = txttall.ToString();
            setbaseconfig.WritingImageWidth = txtwide.ToString();
            setbaseconfig.WritingImagename = picname.ToString();


            //文字内置
            setbaseconfig.Writingfont = this.DropDownList2.SelectedItem.Text;



            try
            {
                // Copies the chosen default goods picture over UploadFile/default.jpg, replacing
                // any earlier copy; a missing or unreadable source is ignored and does not stop
                // the save.
                File.Copy(Server.MapPath("../" + setbaseconfig.GoodsDefaultPicture), Server.MapPath("../UploadFile/default.jpg"), true);
            }
            catch (Exception) { }
            try
            {
                // The config is written before rebinding, so the page then reads back what was
                // just stored; any write error goes to the error page instead of the success
                // message.
                DatabaseProvider.GetInstance().WriteBaseConfig(setbaseconfig);
                BindData();
                utils.ShowSuccess(Resource.Return, "System_Config_Operate.aspx");
            }
            catch (Exception ex)
            {
                utils.ShowErrorPage(ex);
            }
        }
        /// <summary>
        /// Saves the chosen file over the fixed certificate path, then re-runs the same status
        /// checks as BindData. If the cert folder is missing, SaveAs throws and the outer catch
        /// shows the exception text in an alert. Only the branch that finds the file adds the
        /// success alert that returns to this page.
        /// </summary>
        protected void btnUpLoadCert_Click(object sender, EventArgs e)
        {
            try
            {
                // The empty-name check returns before any disk access, so pressing the button with
                // no file chosen changes nothing.
                if (fupICPCard_File.FileName.Trim() == "")
                {
                    utils.JsAlert("请先选持一个文件!");
                    return;
                }
                fupICPCard_File.SaveAs(Server.MapPath(certFile));
                try
                {
                    lblICPFileStatus.ForeColor = Color.Red;
                    fupICPCard_File.Enabled = true;
                    if (!Directory.Exists(Server.MapPath(certPath)))
                    {
                        lblICPFileStatus.Text = "cert文件夹不存在, 请确保域名下有该文件夹.";
                        fupICPCard_File.Enabled = false;
                    }
                    else if (!File.Exists(Server.MapPath(certFile)))
                    {
                        lblICPFileStatus.Text = "未上传";
                    }
                    else
                    {
                        lblICPFileStatus.Text = "已上传";
                        lblICPFileStatus.ForeColor = Color.Green;
                        utils.JsAlert("上传成功！", "System_Config_Operate.aspx");
                    }
                }
                catch (Exception ex) { lblICPFileStatus.Text = ex.ToString(); }
            }
            catch (Exception ex)
            {
                utils.JsAlert(ex.ToString());
            }
        }
        //三目块绑定事件
        protected void drptype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads the config again instead of using the src field, since fields are not kept
            // across postbacks. The image-effect choice shows TABLE2 and loads image watermark
            // values into the shared boxes; any other choice shows TABLE3 and loads the text
            // watermark values into them.
            src = DatabaseProvider.GetInstance().ReadBaseConfig();
            //绑定第一个模块
            if (drptype.SelectedItem.Text == "图片效果")
            {
                this.TABLE2.Visible = true;
                this.TABLE3.Visible = false;

                txtwidth.Text = src.Imagewidth;
                txtheith.Text = src.ImageHeigth;
                txtdegree.Text = src.ImageDegree;
                txtWatermarkwidth.Text = src.ImageWatermarkWidth;
                txtWatermarkheith.Text = src.ImageWatermarkheight;
                TextBox4.Text = src.ImageColor;
                InitListControl(drpPosition, src.ImageType);//drpPosition
                // Both branches register a startup script under the same empty key, which emits a
                // client-side change_option(5) call after the page loads.
                ClientScript.RegisterStartupScript(GetType(), "", "<script>change_option(5)</script>");

            }
            else
            {
                this.TABLE2.Visible = false;
                this.TABLE3.Visible = true;
                txtwidth.Text = src.WritingImageWidth;
                txtheith.Text = src.WritingImageheigth;
                TextBox1.Text = src.WritingText;
                TextBox2.Text = src.WritingImageColor;
                TextBox3.Text = src.WritingFontSize;
                InitListControl(DropDownList1, src.WritingType);
                ClientScript.RegisterStartupScript(GetType(), "", "<script>change_option(5)</script>");
            }



        }
        /// <summary>
        /// Accepts a file only if it has an extension, decodes with System.Drawing, and the
        /// matching GDI+ decoder lists that extension. Example: decoder patterns "*.JPG;*.JPEG"
        /// split and lose the star to give ".JPG" and ".JPEG", which match ".jpg" ignoring case;
        /// JPEG bytes named "a.png" are rejected. A decode failure returns false.
        /// </summary>
        private static bool IsImageFile(Stream stream, string fileName)
        {
            string ext = Path.GetExtension(fileName);
            if (string.IsNullOrEmpty(ext)) return false;
            try
            {
                // Image.FromStream throws ArgumentException for data it cannot decode; the empty
                // catch below turns that into a false result.
                using (System.Drawing.Image img = System.Drawing.Image.FromStream(stream))
                {
                    foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
                    {
                        // Only the decoder whose format GUID equals the decoded image's RawFormat
                        // is checked; decoders without an extension list are skipped.
                        if (codec.FormatID != img.RawFormat.Guid || codec.FilenameExtension == null) continue;
                        foreach (string pattern in codec.FilenameExtension.Split(';'))
                        {
                            if (string.Equals(pattern.Trim().TrimStart('*'), ext, StringComparison.OrdinalIgnoreCase)) return true;
                        }
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                // Rewinds the upload stream even when true is returned, so later readers such as
                // the save start at the first byte.
                if (stream.CanSeek) stream.Position = 0;
            }
            return false;
        }

        //颜色代码转换为Color类型
        public Color GenerateColor(string colorstring)
        {
            if (colorstring.StartsWith("#")) colorstring = colorstring.TrimStart(new char[] { '#' });
            if (colorstring.Length != 6) throw new ArgumentException("非法的颜色代码", "colorstring");
            int color = 0;
            try
            {
                color = Convert.ToInt32(colorstring, 16);
            }
            catch (OverflowException ex)
            {
                throw new ArgumentException("非法的颜色代码", "colorstring", ex);
            }
            return Color.FromArgb(255, Color.FromArgb(color));
        }

        /// <summary>
        /// Lists the names of installed font families on the server that support the Regular style,
        /// in the order InstalledFontCollection returns them; families without a regular face are
        /// skipped.
        /// </summary>
        public ArrayList getfont()
        {

            ArrayList font = new ArrayList();
            InstalledFontCollection insFont = new InstalledFontCollection();
            System.Drawing.FontFamily[] fontFamilies = insFont.Families;

            for (int i = 0; i < fontFamilies.Length; i++)
            {

                System.Drawing.FontFamily ff = fontFamilies[i];

                if (ff.IsStyleAvailable(System.Drawing.FontStyle.Regular))
                {

                    font.Add(ff.Name);

                }
            }
            return font;
        }

    }
}
