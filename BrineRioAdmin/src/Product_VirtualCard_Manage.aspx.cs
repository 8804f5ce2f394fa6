/*
 * Code-behind for an admin page that lists, searches, adds, edits and deletes virtual cards, each
 * a number and password pair tied to a product. Each card's number and password are encrypted with
 * an encryptor built from a random per-card key, and that key is stored in the card's PrivateKey
 * column. The list and search paths decrypt Number with each row's own key before binding the
 * grid. Cards are added either from the two text boxes through GetInfo, or from an uploaded text
 * file with one "number,password" per line. Both add paths compare against decrypted stored
 * numbers before inserting. Edit and delete act on the id held in the CheckedIDS hidden field, and
 * each change is logged through RecordAdminLog before the grid is rebound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using BrineRio.Control;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
using Resources;

namespace BrineRio.Admin
{
    public partial class Product_VirtualCard_Manage : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Re-read from the query string on every request and empty when absent. It scopes BindData
        /// and the duplicate checks in btnAddT_Click. btnEdit_Click overwrites it only for the
        /// request it runs in.
        /// </summary>
        private string productid = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.IsLogin();
            productid = Request.QueryString["productid"] == null ? "" : Request.QueryString["productid"];
            if (!IsPostBack)
            {
                // A productid in the URL opens the add panel at once, hides the product search row
                // and binds the dropdown from GetProductByID with that id preselected.
                if (productid != "")
                {
                    ShowADD.Visible = true;
                    trSearchProduct.Visible = false;
                    DataView dv = DatabaseProvider.GetInstance().GetProductByID(productid).DefaultView;
                    utils.BindSelect(ddlProductID, dv, Resources.Resource.PleaseSelect, "0", productid);
                }
                // Runs only on first load; each postback handler rebinds the grid itself.
                this.BindData();
            }
        }

        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetVirtualCard(productid).DefaultView;
            // Rows are overwritten in the DataTable with plaintext, so the grid shows decrypted
            // numbers, each decoded with its own row's PrivateKey.
            for (int i = 0; i < dv.Table.Rows.Count; i++)
            {
                dv.Table.Rows[i]["Number"] = this.DecodeCard(dv.Table.Rows[i]["PrivateKey"].ToString().Trim(), dv.Table.Rows[i]["Number"].ToString().Trim());
            }
            this.GridViewShow.DataSource = dv;
            this.GridViewShow.DataBind();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            ShowADD.Visible = true;
            btnAddT.Visible = true;
            btnEditT.Visible = false;
            trSearchProduct.Visible = true;
            cbFileUp.Visible = true;
            // An empty view leaves the dropdown without products until btnSearchProduct_Click
            // fills it.
            DataView dv = new DataView();
            utils.BindSelect(ddlProductID, dv, Resources.Resource.PleaseSelect, "0");
            txtCardNumber.Text = "";
            txtCardPassWord.Text = "";
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Only row 0 of the result is read. A card whose IsSold is "1" is refused before the
            // form is shown.
            DataTable dt = DatabaseProvider.GetInstance().GetVirtualCardById(CheckedIDS.Value);
            if (dt.Rows[0]["IsSold"].ToString() == "1")
            {
                utils.JsAlert(Resources.Resource.DisEnableToEdit);
                return;
            }
            ShowADD.Visible = true;
            btnAddT.Visible = false;
            btnEditT.Visible = true;
            trFileUp.Visible = false;
            trNumber.Visible = true;
            trPassword.Visible = true;
            cbFileUp.Visible = false;
            txtCardNumber.Text = this.DecodeCard(dt.Rows[0]["PrivateKey"].ToString(), dt.Rows[0]["Number"].ToString());
            txtCardPassWord.Attributes.Add("Value", this.DecodeCard(dt.Rows[0]["PrivateKey"].ToString(), dt.Rows[0]["PassWord"].ToString()));
            // Reloading the dropdown from the card's own ProductID preselects that card's product.
            productid = dt.Rows[0]["ProductID"].ToString();
            DataView dv = DatabaseProvider.GetInstance().GetProductByID(productid).DefaultView;
            utils.BindSelect(ddlProductID, dv, Resources.Resource.PleaseSelect, "0", productid);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            // The same CheckedIDS value is passed to the delete and written into the log entry.
            DatabaseProvider.GetInstance().DeleteVirtualCard(CheckedIDS.Value);
            this.RecordAdminLog("Del", "ID={" + CheckedIDS.Value + "}");

            this.BindData();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string number = utils.CheckStr(txtSearchCardNum.Text);
            string orderid = utils.CheckStr(txtOrderNum.Text);
            string productname = utils.CheckStr(txtSearchProductName.Text);

            DataView dv = DatabaseProvider.GetInstance().GetVirtualCardSearch(number, orderid, productname).DefaultView;
            // Number is decrypted before filtering because the stored column holds ciphertext.
            for (int i = 0; i < dv.Table.Rows.Count;i++)
            {
                dv.Table.Rows[i]["Number"] = this.DecodeCard(dv.Table.Rows[i]["PrivateKey"].ToString().Trim(), dv.Table.Rows[i]["Number"].ToString().Trim());
            }
            // The filter runs on plaintext numbers and matches substrings; for example, "123"
            // keeps a card numbered "991234".
            if (number != "")
            {
                dv.RowFilter = "number LIKE '%" + number + "%'";
            }

            this.GridViewShow.DataSource = dv;
            this.GridViewShow.DataBind();
        }

        protected void btnSearchProduct_Click(object sender, EventArgs e)
        {
            string name = utils.CheckStr(txtProductName.Text);
            // Only products flagged on sale are searched by name; every other criterion is passed
            // empty.
            string isOnSale = "1";

            DataView dv = DatabaseProvider.GetInstance().GetProductSearch(name, "", "", "", "", "", "", isOnSale, "", "", "", "").DefaultView;

            utils.BindSelect(ddlProductID, dv, Resources.Resource.PleaseSelect, "0", productid);
        }

        protected void btnAddT_Click(object sender, EventArgs e)
        {
            // "0" is the placeholder value bound by BindSelect, so no real product is chosen.
            if (ddlProductID.SelectedValue == "0")
            {
                utils.JsAlert(Resources.Resource.PleaseSelectProduct);
                return;
            }

            if (cbFileUp.Checked == true)
            {
                string contentType = fuCardNumber.PostedFile.ContentType;
                // The file must be non-empty and report text/plain; that content type comes from
                // the browser's upload.
                if (fuCardNumber.PostedFile.ContentLength > 0)
                {
                    if (contentType == "text/plain")
                    {
                        try
                        {
                            string filecontent;
                            // With BOM detection on, a byte-order mark overrides the UTF-8 default
                            // and is not left in the text.
                            using (System.IO.StreamReader reader = new System.IO.StreamReader(fuCardNumber.PostedFile.InputStream, Encoding.UTF8, true))
                            {
                                filecontent = reader.ReadToEnd();
                            }
                            // Lines are split on both '\r' and '\n' and empty lines are dropped,
                            // so CRLF endings and a trailing newline leave no stray characters.
                            // A line without a comma makes str[1]
                            // throw. The catch then shows the format alert, and lines already
                            // inserted stay in the database.
                            string[] strallCard = filecontent.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                            // The first pass only checks for duplicates. Each clash raises an
                            // alert with the 1-based line position (i + 1), and any clash sets
                            // exists.
                            bool exists = false;
                            for (int i = 0; i < strallCard.Length; i++)
                            {
                                string[] str = strallCard[i].Split(',');
                                //对卡号一样的判断
                                DataView dv = DatabaseProvider.GetInstance().GetVirtualCard(productid).DefaultView;
                                for (int k = 0; k < dv.Table.Rows.Count; k++)
                                {
                                    dv.Table.Rows[k]["Number"] = this.DecodeCard(dv.Table.Rows[k]["PrivateKey"].ToString().Trim(), dv.Table.Rows[k]["Number"].ToString().Trim());
                                    if (dv.Table.Rows[k]["Number"].ToString().Trim() == str[0])
                                    {
                                        utils.JsAlert(("第"+ (i + 1) +"个卡号已存在！"));
                                        exists = true;
                                    }
                                }
                            }

                            // Because of !exists, one duplicate anywhere in the file means no line
                            // is inserted.
                            for (int i = 0; !exists && i < strallCard.Length; i++)
                            {
                                string[] str = strallCard[i].Split(',');
                                BrineRio.Entity.VirtualCard info = new VirtualCard();
                        		// Each card gets its own key, padded to at least four digits; for
                        		// example, 42 becomes "0042", while 12345678 stays as it is.
                        		string number = NextRandom(99999999).ToString().PadLeft(4,'0');
                                // The key is stored unencrypted in PrivateKey so DecodeCard can
                                // rebuild the same encryptor later.
                                info.Number = utils.CheckStr(this.EncodeCard(number,str[0]));
                                info.Password = utils.CheckStr(this.EncodeCard(number,str[1]));
                                info.Date = DateTime.Now;
                                info.IsSold = 0;
                                info.PrivateKey = number;
                                info.ProductID = int.Parse(ddlProductID.SelectedValue);
                                DatabaseProvider.GetInstance().InsertVirtualCard(info);
                                
                            }
                        }
                        catch
                        {
                            utils.JsAlert("上传格式不正确！");
                        }
                        //添加后台日志记录
                        this.RecordAdminLog("Multi", "ID={}");
                    }
                    else
                    {
                        utils.JsAlert(Resources.Resource.AnExceptFileType);
                    }
                }
                else
                {
                    utils.JsAlert(Resources.Resource.EmptyFileContent);
                }
            }
            else
            {
                //对卡号一样的判断
                DataView dv = DatabaseProvider.GetInstance().GetVirtualCard(productid).DefaultView;
                for (int k = 0; k < dv.Table.Rows.Count; k++)
                {
                    dv.Table.Rows[k]["Number"] = this.DecodeCard(dv.Table.Rows[k]["PrivateKey"].ToString().Trim(), dv.Table.Rows[k]["Number"].ToString().Trim());
                    if (dv.Table.Rows[k]["Number"].ToString().Trim() == txtCardNumber.Text.Trim())
                    {
                        utils.JsAlert("该卡号已存在！");
                        return;
                    }
                }

                //插入卡号
                DatabaseProvider.GetInstance().InsertVirtualCard(this.GetInfo());
                this.RecordAdminLog("Add", "ID={" + DatabaseProvider.GetInstance().GetInsertID("Web_TelRecord") + "}");

                txtCardNumber.Text = "";
                txtCardPassWord.Text = "";
            }

            // Reached by every branch except the early returns, so alerts still come back with a
            // fresh grid.
            this.BindData();
        }


        protected void btnEditT_Click(object sender, EventArgs e)
        {
            if (ddlProductID.SelectedValue == "0")
            {
                utils.JsAlert(Resources.Resource.PleaseSelectProduct);
                return;
            }
            // GetInfo creates a new key, so an edit re-encrypts both number and password and
            // replaces PrivateKey.
            DatabaseProvider.GetInstance().EditVirtualCard(this.GetInfo(),CheckedIDS.Value);
            this.RecordAdminLog("Edit", "ID={" + CheckedIDS.Value + "}");

            this.BindData();
            txtCardNumber.Text = "";
            txtCardPassWord.Text = "";
            ShowADD.Visible = false;
        }

        //所有插入代码
        private BrineRio.Entity.VirtualCard GetInfo()
        {
            // Number and password share one fresh key. CheckStr is applied to the ciphertext, not
            // to the typed text.
            BrineRio.Entity.VirtualCard info = new BrineRio.Entity.VirtualCard();
            int iResult = NextRandom(99999999);
            string number = iResult.ToString().PadLeft(4, '0');
            info.Number = utils.CheckStr(this.EncodeCard(number, txtCardNumber.Text));
            info.Password = utils.CheckStr(this.EncodeCard(number, txtCardPassWord.Text));
            info.Date = DateTime.Now;
            info.IsSold = 0;
            info.PrivateKey = number;
            info.ProductID = int.Parse(ddlProductID.SelectedValue);
            return info;
        }
        //生成随机私钥
        private static int NextRandom(int maxValue)
        {
            // Four bytes from the cryptographic RNG are read as an unsigned 32-bit value and
            // reduced modulo maxValue, giving 0 to maxValue-1; for example, 100000005 % 99999999 =
            // 6. maxValue must be positive, since zero would divide by zero.
            byte[] bytes = new byte[4];
            new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(bytes);
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxValue);
        }
        //解密方法
        private string DecodeCard(string SelfKey, string number)
        {
            // The key string given to the factory must match between EncodeCard and DecodeCard, or
            // decryption will not recover the text.
            IEncryptKey instance = BrineRio.Common.EncrpytFactory.CreateInstance(SelfKey);
            return instance.Decrypt(number);
        }
        //加密方法
        private string EncodeCard(string SelfKey, string number)
        {
            IEncryptKey instance = BrineRio.Common.EncrpytFactory.CreateInstance(SelfKey);
            return instance.Encrypt(number);
        }
        //返回已售否
        public string IsSolded(string strIsSold)
        {
            string result = string.Empty;
            // Only "0" maps to No; anything else, including empty, maps to Yes.
            if (strIsSold == "0") result = Resources.Resource.No;
            else result = Resources.Resource.Yes;
            return result;
        }
        //是否cb选中
        protected void cbFileUp_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box shows the file upload row and hides the number and password rows;
            // unchecking does the reverse.
            if (cbFileUp.Checked == true)
            {
                trFileUp.Visible = true;
                trNumber.Visible = false;
                trPassword.Visible = false;
            }
            else
            {
                trFileUp.Visible = false;
                trNumber.Visible = true;
                trPassword.Visible = true;
            }
        }
    }
}
