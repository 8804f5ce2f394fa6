/*
 * Lists the logged-in member's out-of-stock records ten to a page and deletes the ones the member
 * ticks. Page_Load attaches a confirm prompt to both delete buttons. It rejects a pageIndex query
 * value that is not an integer with an alert. On the first request it calls InitPage, which counts
 * the member's rows, builds one link per page for PageList1 and binds the requested page through
 * BindRepeat. On postback, BtnDelete_Click reads the ticked IDs from Selected, keeps those found
 * among the member's own rows, deletes them in one call and reloads the same URL.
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
    public class Product_OutStock_List : BrineRio.Web.UI.MemberPage
    {
        protected Button BtnDelete2;
        protected Repeater rpOutStockList;
        protected Button BtnDelete;
        protected PageList PageList1;
        protected Label lblDelete;
        protected Label lblParam;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The label text is placed inside single quotes in the script, so the markup decides
            // what the prompt says. If the browser confirm returns false, the postback does not
            // happen.
            BtnDelete.Attributes.Add("onclick", "return confirm('" + this.lblDelete.Text + "')");
            BtnDelete2.Attributes.Add("onclick", "return confirm('" + this.lblDelete.Text + "')");

            // A missing or empty pageIndex counts as valid and later defaults to page 1. Only a
            // value that is present but not an integer shows the alert, and then nothing is bound.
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
                // Binding only on the first request lets the repeater items and their checkboxes
                // come back from view state on postback, where Selected reads them.
                if (!IsPostBack)
                {
                    InitPage();
                }
            }
        }

        private void InitPage()
        {
            // Any exception while counting, paging or binding is swallowed, so the page renders
            // with an unbound list and no error message.
            try
            {
                int pageSize = 10;
                int recordCount = DatabaseProvider.GetInstance().GetOutStockCountByUserName(this.LoginID);
                int pageCount = 1;
                // pageCount is a ceiling division with a floor of one: 25 records give 25/10 + 1 =
                // 3 pages, 30 give exactly 3, and 0 still give 1 page.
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
                    pageLinkList.Add("Product_OutStock_List.aspx?pageIndex=" + Convert.ToString(i + 1));
                }
                PageList1.PageLinkList = pageLinkList;
                PageList1.RecordCount = recordCount;

                int pageIndex = 1;
                if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
                {
                    pageIndex = Convert.ToInt32(Request.QueryString["pageIndex"]);
                    // A pageIndex beyond the last page is clamped to it: with 3 pages, pageIndex=7
                    // shows page 3.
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
            DataTable dt = DatabaseProvider.GetInstance().GetOutStockPageByUserName(userName, pageIndex, pageSize);
            // A null table leaves the repeater untouched instead of bound to nothing.
            if (dt != null)
            {
                rpOutStockList.DataSource = dt.DefaultView;
                rpOutStockList.DataBind();
            }
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            string ids = string.Empty;
            int ownCount = DatabaseProvider.GetInstance().GetOutStockCountByUserName(this.LoginID);
            // The member's whole set is fetched as a single page whose size is the row count, so
            // every owned ID is available for the check below. With no rows, dtOwn stays null and
            // no selection passes.
            DataTable dtOwn = ownCount > 0 ? DatabaseProvider.GetInstance().GetOutStockPageByUserName(this.LoginID, 1, ownCount) : null;
            foreach (string str in Selected)
            {
                // IsInt32 runs first, so only numeric text reaches the DataTable filter
                // expression. An ID is kept only when one of the member's rows has it. Ticking 4
                // and 9 builds "4,9,".
                if (utils.IsInt32(str) && dtOwn != null && dtOwn.Select("ID = " + str).Length > 0) ids += str + ",";
            }
            ids = ids.TrimEnd(',');

            if (!string.IsNullOrEmpty(ids))
            {
                DatabaseProvider.GetInstance().DelForID("Web_OutStock", ids);
                // Redirecting to the same URL reloads the page as a fresh GET, so InitPage runs
                // again and rebinds without the deleted rows.
                Response.Redirect(Request.Url.AbsoluteUri);
            }
        }

        /// <summary>
        /// 返回选中的ID集合
        /// </summary>
        public List<string> Selected
        {
            get
            {
                // Each repeater item must hold a chkChoose checkbox and a CheckBoxID hidden field
                // carrying the row ID. Items missing either control are skipped. The hidden value
                // is returned as text without validation.
                List<string> ArrayList = new List<string>();

                foreach (RepeaterItem ri in rpOutStockList.Items)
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

        /// <summary>
        /// The explicit cast throws if the context's profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
    }
}
