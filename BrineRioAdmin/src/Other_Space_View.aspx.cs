/*
 * Shows how much disk space each folder one level above this page uses, as a size label and a bar
 * width scaled against the total, for a logged-in administrator. ReadSpaceUse builds a
 * three-column table (Name, Width, Size) with one row per subfolder and a final total row, then
 * binds it to a repeater on first load only.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Common;
using BrineRio.Web.UI;
using System.IO;
using BrineRio.Data;

namespace BrineRio.Admin
{
    public partial class Other_Space_View : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();

            if (!IsPostBack)
            {
                ReadSpaceUse();
            }
        }
        private void ReadSpaceUse()
        {
            string defaultPath = Server.MapPath("../");
            DirectoryInfo directory = new DirectoryInfo(defaultPath);
            // FolderSize is treated as a byte count, as the KB and MB labels below show, so
            // allSize holds whole kilobytes.
            long allSize = utils.FolderSize(defaultPath) / 1024;
            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("Width");
            dt.Columns.Add("Size");
            DirectoryInfo[] one = directory.GetDirectories();
            for (int i = 0; i < one.Length; i++)
            {
                DirectoryInfo di = one[i];

                long dirSize = utils.FolderSize(Server.MapPath("../" + di.Name));
                // Bars are scaled so the full total is 500 units, with integer truncation:
                // 2,097,152 bytes out of 8192 KB gives 2097152*500/1024/8192 = 125.
                long width = dirSize * 500 / 1024 / allSize;

                string Width = width.ToString();
                string Size = string.Empty;
                // Sizes under 1 MB are shown in whole KB and larger ones in whole MB, both
                // truncated: 1,572,864 bytes is 1536 KB and is shown as "1MB".
                if ((dirSize / 1024 / 1024) < 1)
                {
                    Size = (dirSize / 1024).ToString() + "KB";
                }
                else
                {
                    // width is reused here only to hold the MB figure; the bar value was already
                    // copied into Width above.
                    width = dirSize / 1024 / 1024;
                    Size = width.ToString() + "MB"; ;
                }
                DataRow dr = dt.NewRow();
                dr["Name"] = di.Name;
                dr["Width"] = Width;
                dr["Size"] = Size;
                dt.Rows.Add(dr);
            }

            // The total row is added last with a full-length bar of 500, and its size is allSize
            // in whole MB.
            DataRow drTotal = dt.NewRow();
            drTotal["Name"] = Resources.Resource.AllSpaceSize;
            drTotal["Width"] = "500";
            drTotal["Size"] = (allSize / 1024).ToString() + "MB";
            dt.Rows.Add(drTotal);

            this.rptSpaceSize.DataSource = dt;
            this.rptSpaceSize.DataBind();
        }
    }
}
