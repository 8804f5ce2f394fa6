/*
 * Lists the member's site messages on four tabs chosen by the Status query value, with paging and
 * multi-select deletion. Page_Load validates Status and pageIndex. On the first request,
 * InitPage(string) counts matching messages, builds one link per page for PageList1 and calls
 * BindRepeat for the requested page. BindRepeat fetches that page and adds a CssClass column from
 * IsRead before binding rpUserMessage. On postback the Selected property reads the ticked rows
 * back from the repeater for BtnDelete_Click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.NewMember
{
    public partial class User_Message_Manage : MemberPage
    {
        public string status = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            status = Request.QueryString["Status"] == null ? "" : Request.QueryString["Status"];

            bool ismath = true;
            // Empty Status and empty pageIndex are both allowed; only a non-empty value that is
            // not an Int32 blocks the page with the lblParam alert.
            if (!string.IsNullOrEmpty(status))
            {
                if (!utils.IsInt32(status))
                {
                    ismath = false;
                }
            }
          
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                if (!utils.IsInt32(Request.QueryString["pageIndex"]))
                {
                    ismath = false;
                }
            }
            if (!ismath)
            {
                utils.JsAlert(transJsContent(lblParam.Text));
            }
            else
            {

                // The confirm handlers are attached on every request, postbacks included, and
                // return false to cancel the delete when the user declines.
                BtnDelete.Attributes.Add("onclick", "return confirm('" + lblDelete.Text + "')");
                BtnDelete2.Attributes.Add("onclick", "return confirm('" + lblDelete.Text + "')");


                if (!IsPostBack)
                    InitPage(status);
            }


        }

        /// <summary>
        /// Resets all four tabs to the unselected style and binds every message for the login in
        /// one unpaged list.
        /// </summary>
        private void InitPage()
        {


            divMsgAll.Attributes["class"] = "normalArea";
            divMsg0.Attributes["class"] = "normalArea";
            divMsg1.Attributes["class"] = "normalArea";
            divMsg2.Attributes["class"] = "normalArea";

            DataView IList = DatabaseProvider.GetInstance().GetIndexSendMessage(this.LoginID).DefaultView;

            this.rpUserMessage.DataSource = IList;
            this.rpUserMessage.DataBind();


        }

        private void InitPage(string strStatus)
        {
            int pageSize = 10;
            int recordCount = 0;

            // Empty status counts messages with the login as the second argument and no status
            // filter, 0 and 1 pass that status through, and 2 puts the login in the first argument
            // instead. Any other integer, such as 5, matches no branch: recordCount stays 0, no
            // tab is highlighted and one empty page is shown.
            if (string.IsNullOrEmpty(strStatus))
            {
                Title = transJsContent("站内短信");
                divMsgAll.Attributes["class"] = "selectedArea";
                recordCount = DatabaseProvider.GetInstance().GetIndexSendMessageCountBySendName("",this.LoginID, "");
            }
            else if (strStatus == "0")
            {
                Title = transJsContent("未读短信");
                divMsg0.Attributes["class"] = "selectedArea";
                recordCount = DatabaseProvider.GetInstance().GetIndexSendMessageCountBySendName("",this.LoginID, "0");
            }
            else if (strStatus == "1")
            {
                Title = transJsContent("已读短信");
                divMsg1.Attributes["class"] = "selectedArea";
                recordCount = DatabaseProvider.GetInstance().GetIndexSendMessageCountBySendName("",this.LoginID, "1");
            }
            else if (strStatus == "2")
            {
                Title = transJsContent("已发短信");
                divMsg2.Attributes["class"] = "selectedArea";
                recordCount = DatabaseProvider.GetInstance().GetIndexSendMessageCountBySendName(this.LoginID, "", "");
            }

            // Ceiling division with a minimum of one page: 25 records give 25 % 10 = 5, so 2 + 1 =
            // 3 pages; 20 records give exactly 2; 0 records still give 1.
            int pageCount = 1;
            if (recordCount > pageSize)
            {
                if ((recordCount % pageSize) == 0)
                    pageCount = recordCount / pageSize;
                else
                    pageCount = (recordCount / pageSize) + 1;
            }

            //生成分页的HTML语句，并赋值
            List<string> linkList = new List<string>();
            // Each link carries the current Status so paging stays on the same tab; the
            // all-messages tab omits it.
            for (int i = 0; i < pageCount; i++)
            {
                if (string.IsNullOrEmpty(strStatus))
                {
                    linkList.Add("User_Message_Manage.aspx?pageIndex=" + Convert.ToString(i + 1));
                }
                else
                {
                    linkList.Add("User_Message_Manage.aspx?Status=" + strStatus + "&pageIndex=" + Convert.ToString(i + 1));
                }
            }
            this.PageList1.PageLinkList = linkList;
            this.PageList1.RecordCount = recordCount;

            //获取URL传递的需要访问的页码
            int pageIndex = 1;
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                pageIndex = Convert.ToInt32(Request.QueryString["pageIndex"]);
                // Only the upper bound is clamped; a pageIndex of 0 or below reaches BindRepeat
                // unchanged.
                if (pageIndex > pageCount)
                    pageIndex = pageCount;
            }

            this.PageList1.PageIndex = pageIndex;

            //绑定数据
            BindRepeat(this.LoginID, strStatus,pageIndex, pageSize);
        }

        private void BindRepeat(string userName, string strStatus,int pageIndex, int pageSize)
        {
            DataTable IList = new DataTable();
            // These branches mirror those in InitPage(string), so the page contents match the
            // count used for the links. For an unmatched status, the new columnless DataTable is
            // bound with no rows.
            if (string.IsNullOrEmpty(strStatus))
            {
                IList = DatabaseProvider.GetInstance().GetIndexSendMessagePageBySendName("",this.LoginID,  "", pageIndex, pageSize);
            }
            else if (strStatus == "0")
            {
                divMsg0.Attributes["class"] = "selectedArea";
                IList = DatabaseProvider.GetInstance().GetIndexSendMessagePageBySendName( "", this.LoginID, "0", pageIndex, pageSize);
            }
            else if (strStatus == "1")
            {
                divMsg1.Attributes["class"] = "selectedArea";
                IList = DatabaseProvider.GetInstance().GetIndexSendMessagePageBySendName("", this.LoginID, "1", pageIndex, pageSize);
            }
            else if (strStatus == "2")
            {
                IList = DatabaseProvider.GetInstance().GetIndexSendMessagePageBySendName(this.LoginID, "", "", pageIndex, pageSize);
            }

            if (IList != null)
            {
                // Rows with IsRead equal to 1 get the class bold1 and all others get bold, so each
                // bound row carries its own style name.
                IList.Columns.Add(new DataColumn("CssClass"));
                for (int i = 0; i < IList.Rows.Count; i++)
                {
                    if (Convert.ToString(IList.Rows[i]["IsRead"]) == "1")
                    {
                        IList.Rows[i]["CssClass"] = "bold1";
                    }
                    else
                    {
                        IList.Rows[i]["CssClass"] = "bold";
                    }
                }

                this.rpUserMessage.DataSource = IList.DefaultView;
                this.rpUserMessage.DataBind();
            }
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            string delID = string.Empty;
            // Builds a comma-separated list such as 3,7,12 from the selected ids; with nothing
            // ticked the string stays empty and no delete runs.
            foreach (string id in this.Selected)
            {
                delID += id + ",";
            }
            delID = delID.TrimEnd(',');
            if (!string.IsNullOrEmpty(delID))
            {
                DatabaseProvider.GetInstance().DeleteIndexUserMsg( delID,"");
                // Reloading the same URL keeps the current Status and pageIndex and rebinds from
                // the database.
                Response.Redirect(Request.Url.AbsoluteUri);
            }
        }

        /// <summary>
        /// Walks the repeater rows and collects the CheckBoxID hidden value of each ticked
        /// chkChoose box. Any value utils.IsInt32 rejects is skipped, so only integer ids reach the
        /// delete.
        /// </summary>
        public List<string> Selected
        {
            get
            {
                List<string> list = new List<string>();
                foreach (RepeaterItem item in this.rpUserMessage.Items)
                {
                    CheckBox chkObj = item.FindControl("chkChoose") as CheckBox;
                    if (chkObj != null)
                    {
                        if (chkObj.Checked)
                        {
                            //有选择
                            HiddenField boxID = item.FindControl("CheckBoxID") as HiddenField;
                            if (boxID != null)
                            {
                                string what = Convert.ToString(boxID.Value);
                                if (utils.IsInt32(what))
                                    list.Add(what);
                            }
                        }
                    }

                }
                return list;

            }
        }


        protected void btnSend_Click(object sender, EventArgs e)
        {
            Response.Redirect("User_Message_Operate.aspx");
        }
    }
}
