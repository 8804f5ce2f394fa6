/*
 * Product guide page. The constructor saves the site title and copies the inherited cid into a
 * hiding string field. BindData then puts the guide's name before the title when a row exists, for
 * example "Shoes | Store".
 */
using System;
using System.Data;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    /// <summary>
    /// 商品导购
    /// </summary>
    public class guide : TplPage
    {
        public string cid = string.Empty;
        public string titlewebname = string.Empty;
        public guide()
        {
            // Saved first, because BindData overwrites shoptitle.
            this.titlewebname = this.shoptitle;
            this.cid = base.cid.ToString();
            this.BindData(this.cid);
        }
        public void BindData(string id)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetIndexguidedetail(id, "name");
            if (dt.Rows.Count != 0)
            {
                this.shoptitle = dt.Rows[0]["name"] + " | " + this.titlewebname;
            }
            this.InitPathStr(id, "", "guide.aspx");
        }
    }
}
