/*
 * Shows an article category (class articlelist). It loads the category for cid, sets the title to
 * "category name | site title", replaces keywords and description when the category has non-empty
 * ones, and builds the path for articlelist.aspx.
 */
using System;
using System.Data;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Web
{
    public class articlelist : BrineRio.Web.UI.TplPage
    {
        public string cid;
        public string titlewebname = string.Empty;
        public articlelist()
        {
            // shoptitle is copied before BindData overwrites it. Unlike the help page, no "Powered
            // by" suffix is appended.
            titlewebname = shoptitle;
            cid = base.cid.ToString();

            BindData(cid);
        }
        /// <summary>
        /// 绑定分类信息
        /// </summary>
        /// <param name="id">编号</param>
        public void BindData(string id)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetIndexarticlecategorydetail(id, "name$searchkey$description");
            if (dt.Rows.Count != 0)
            {

                shoptitle = dt.Rows[0]["name"] + " | " + titlewebname;
                keywords = (dt.Rows[0]["searchkey"] != DBNull.Value && dt.Rows[0]["searchkey"].ToString() != "") ? dt.Rows[0]["searchkey"].ToString() : keywords;
                description = (dt.Rows[0]["description"] != DBNull.Value && dt.Rows[0]["description"].ToString() != "") ? dt.Rows[0]["description"].ToString() : description;
            }
            InitPathStr(id, "", "articlelist.aspx");
        }
    }

}
