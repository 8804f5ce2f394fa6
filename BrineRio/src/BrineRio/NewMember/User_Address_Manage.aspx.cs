/*
 * Lists the member's saved addresses ten to a page. It deletes them either one at a time through a
 * DelId query value or in bulk through ticked checkboxes. On the first request, InitPage performs
 * any DelId delete, then counts, builds page links, clamps the page index and calls BindRepeat.
 * BindRepeat adds a display column for the default flag and a per-row delete link built from the
 * current URL. Both delete paths check IDs against GetOwnAddressIds, which loads every address ID
 * the member owns, before calling DelForID.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.NewMember
{
    public class User_Address_Manage : BrineRio.Web.UI.MemberPage
    {
        protected Button BtnDelete2;
        protected Repeater rpAddressList;
        protected Button BtnDelete;
        protected PageList PageList1;
        protected Label lblDelete;
        protected Label lblParam;

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            BtnDelete.Attributes.Add("onclick", "return confirm('" + this.lblDelete.Text + "')");
            // The second button's prompt appends a question mark to the label text, unlike the
            // first button's.
            BtnDelete2.Attributes.Add("onclick", "return confirm('" + this.lblDelete.Text + "?')");

            bool blHaveParam = true;
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                if (!utils.IsInt32(Request.QueryString["pageIndex"]))
                {
                    blHaveParam = false;
                }
            }

            if (!blHaveParam)
            {
                utils.JsAlert(transJsContent(this.lblParam.Text));
            }
            else
            {
                if (!IsPostBack)
                {
                    InitPage();
                }
            }
        }

        private void InitPage()
        {
            try
            {
                // The delete runs before counting, so the count, links and list already reflect
                // it. DelId must be a non-empty integer found among the member's own address IDs,
                // otherwise it is ignored. Reloading a URL whose address is already gone no longer
                // matches an owned ID, so DelForID is not called again.
                if (!string.IsNullOrEmpty(Request.QueryString["DelId"]) && utils.IsInt32(Request.QueryString["DelId"])
                    && GetOwnAddressIds().Contains(Request.QueryString["DelId"]))
                {
                    DatabaseProvider.GetInstance().DelForID("Web_UserAddress", Request.QueryString["DelId"].ToString());
                }

                int pageSize = 10;
                int recordCount = DatabaseProvider.GetInstance().GetUserAddressCountByUserName(this.LoginID);
                int pageCount = 1;
                // Ceiling division with a floor of one: 11 addresses give 11/10 + 1 = 2 pages, 0
                // give 1.
                if (recordCount > pageSize)
                {
                    if (recordCount % pageSize == 0)
                    {
                        pageCount = recordCount / pageSize;
                    }
                    else
                    {
                        pageCount = recordCount / pageSize + 1;
                    }
                }
                List<string> pageLinkList = new List<string>();
                for (int i = 0; i < pageCount; i++)
                {
                    pageLinkList.Add("User_Address_Manage.aspx?pageIndex=" + Convert.ToString(i + 1));
                }
                PageList1.PageLinkList = pageLinkList;
                PageList1.RecordCount = recordCount;

                int pageIndex = 1;
                if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
                {
                    // A pageIndex above the page count is lowered to the last page, for example
                    // after a delete shrinks the list.
                    pageIndex = Convert.ToInt32(Request.QueryString["pageIndex"]);
                    if (pageIndex > pageCount)
                    {
                        pageIndex = pageCount;
                    }
                }
                PageList1.PageIndex = pageIndex;

                BindRepeat(this.LoginID, pageIndex, pageSize);
            }
            catch
            {
            }
        }

        private void BindRepeat(string userName, int pageIndex, int pageSize)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetUserAddressPageByUserName(userName, pageIndex, pageSize);
            if (dt != null)
            {
                // Two string columns are added to the fetched table for the repeater: Default
                // holds the shown flag text and DelLinkUrl holds the per-row delete link.
                dt.Columns.Add(new DataColumn("Default"));
                    dt.Columns.Add(new DataColumn("DelLinkUrl"));

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // IsDefault is compared as text, so only a value converting to "1" shows "是".
                    // Any other value, including DBNull (which converts to an empty string), shows
                    // "否".
                    if (Convert.ToString(dt.Rows[i]["IsDefault"]) == "1")
                    {
                        dt.Rows[i]["Default"] = "是";
                    }
                    else
                    {
                        dt.Rows[i]["Default"] = "否";
                    }

                    // Without DelId in the URL, the link appends "&DelId=" when pageIndex is
                    // present and "?DelId=" otherwise. For example, "...Manage.aspx?pageIndex=2"
                    // with Id 15 becomes "...?pageIndex=2&DelId=15".
                    if (!Request.Url.AbsoluteUri.Contains("DelId="))
                    {
                        if (Request.Url.AbsoluteUri.Contains("pageIndex="))
                        {
                            dt.Rows[i]["DelLinkUrl"] = Request.Url.AbsoluteUri + "&DelId=" + Convert.ToString(dt.Rows[i]["Id"]);
                        }
                        else
                        {
                            dt.Rows[i]["DelLinkUrl"] = Request.Url.AbsoluteUri + "?DelId=" + Convert.ToString(dt.Rows[i]["Id"]);
                        }
                    }
                    else
                    {
                        // With DelId already present, everything after the last '=' is replaced by
                        // this row's Id. This relies on DelId being the final parameter, as the
                        // links built above place it: "...&DelId=15" becomes "...&DelId=22" for
                        // row 22.
                        string strOldString = Request.Url.AbsoluteUri.Substring(0, Request.Url.AbsoluteUri.LastIndexOf('=') + 1);

                        dt.Rows[i]["DelLinkUrl"] = strOldString + Convert.ToString(dt.Rows[i]["Id"]);
                    }
                }

                rpAddressList.DataSource = dt.DefaultView;
                rpAddressList.DataBind();
            }
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            string ids = string.Empty;
            // Owned IDs are loaded once, and each ticked ID must match one exactly as a string
            // before it joins the comma list.
            List<string> ownIds = GetOwnAddressIds();
            foreach (string str in Selected)
            {
                if (ownIds.Contains(str))
                {
                    ids += str + ",";
                }
            }
            ids = ids.TrimEnd(',');

            if (!string.IsNullOrEmpty(ids))
            {
                DatabaseProvider.GetInstance().DelForID("Web_UserAddress", ids);
                // The reload keeps the current query string, so a DelId still in the URL is
                // checked again by InitPage and skipped once that address is gone.
                Response.Redirect(Request.Url.AbsoluteUri);
            }
        }

        /// <summary>
        /// Reads every address the member has by requesting page 1 with the page size set to the
        /// total count. A count of zero or less returns an empty list without that second query.
        /// IDs are kept as strings so they compare directly with query and hidden-field values.
        /// </summary>
        private List<string> GetOwnAddressIds()
        {
            List<string> ownIds = new List<string>();
            int count = DatabaseProvider.GetInstance().GetUserAddressCountByUserName(this.LoginID);
            if (count <= 0)
            {
                return ownIds;
            }
            DataTable dt = DatabaseProvider.GetInstance().GetUserAddressPageByUserName(this.LoginID, 1, count);
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    ownIds.Add(Convert.ToString(row["Id"]));
                }
            }
            return ownIds;
        }

        /// <summary>
        /// 返回选中的ID集合
        /// </summary>
        public List<string> Selected
        {
            get
            {
                // Ticked items are collected only when both the chkChoose checkbox and the
                // CheckBoxID hidden field are found. The text is returned unchecked; callers
                // filter it against owned IDs.
                List<string> ArrayList = new List<string>();

                foreach (RepeaterItem ri in rpAddressList.Items)
                {
                    CheckBox c = ri.FindControl("chkChoose") as CheckBox;
                    if (c != null && c.Checked)
                    {
                        HiddenField hf = ri.FindControl("CheckBoxID") as HiddenField;
                        if (hf != null)
                        {
                            string id = Convert.ToString(hf.Value);
                            ArrayList.Add(id);
                        }
                    }
                }
                return ArrayList;
            }
        }
    }
}
