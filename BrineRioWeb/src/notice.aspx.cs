/*
 * Shows one notice. The constructor saves the site title, takes the base cid as a string and calls
 * BindData. BindData loads the title and SEO fields, overrides the page title, keywords and
 * description where they are present, calls InitPathStr and records a hit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.Common;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace BrineRio.Web
{
    public class notice : TplPage
    {
        public string cid = string.Empty;
        public string titlewebname = string.Empty; //网站公用标题
        public notice()
        {
            // This is saved before BindData replaces shoptitle, so the fallback title still uses
            // the original site name.
            this.titlewebname = this.shoptitle;
            this.cid = base.cid.ToString();
           
            this.BindData(this.cid);
        }

        #region 读取列表


        public void BindData(string id)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetIndexnoticedetail(id, "title$seotitle$seokeywords$seodescription");

            if (dt.Rows.Count != 0)
            {
                // A null or empty seotitle falls back to the title, " | " and the site name; for
                // example, "Sale" and "Shop" give "Sale | Shop".
                string extrainfo5 = (dt.Rows[0]["seotitle"] == DBNull.Value || dt.Rows[0]["seotitle"].ToString() == "") ? dt.Rows[0]["title"].ToString() + " | " + this.titlewebname : dt.Rows[0]["seotitle"].ToString(); 
                this.keywords = (dt.Rows[0]["seokeywords"] == DBNull.Value || dt.Rows[0]["seokeywords"].ToString() == "") ? this.keywords : dt.Rows[0]["seokeywords"].ToString();
                this.description = (dt.Rows[0]["seodescription"] == DBNull.Value || dt.Rows[0]["seodescription"].ToString() == "") ? this.description : dt.Rows[0]["seodescription"].ToString();
                this.shoptitle = extrainfo5 + " - Powered by BrineRio";
            }

            this.InitPathStr(id, "", "notice.aspx");
            // The hit is counted for this.cid rather than id; both are the same when called from
            // the constructor.
            DatabaseProvider.GetInstance().RecordNoticeHits(this.cid);     //资讯浏览量+1
        }
        #endregion

       
    }
}
