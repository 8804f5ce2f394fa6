/*
 * Receives one uploaded picture in the "Filedata" form field and answers with a plain success
 * text. The "sys" query value picks the mode: "1" saves into a date-named folder under
 * UploadFile/Picture and records the picture through DatabaseProvider. Any other value saves the
 * file into the selected template's Images folder, in the subfolder named by "f". Only gif and jpg
 * extensions are stored. An "iCount" cookie counts system uploads and adds a suffix to their
 * names.
 */
namespace BrineRio.Admin
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using BrineRio.Common;
    using BrineRio.Entity;
    using BrineRio.Config;
    using BrineRio.Config.Provider;
    using Resources;
    using BrineRio.Data;
    using BrineRio.Control;

    public class Template_Picture_Upload_Dialog : BrineRio.Web.UI.AdminPage, IRequiresSessionState
    {
	    protected new System.Web.Profile.DefaultProfile Profile
	    {
		    get
		    {
		        return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
		    }
	    }
	    protected System.Web.HttpApplication ApplicationInstance
	    {
		    get
		    {
		        return this.Context.ApplicationInstance;
		    }
	    }
        #region Page_Load
        //声明变量
        private string path = string.Empty; //模板路径
        /// <summary>
        /// Subfolder under the template's Images folder, taken from the "f" query value and
        /// defaulting to "TempFolder".
        /// </summary>
        public string FolderName = string.Empty;//文件夹
        public string sys = string.Empty;
        public string url = string.Empty;
        /// <summary>
		/// 页面加载,初始化页面数据绑定
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, EventArgs e)
		{
            sys = utils.BrineRioRequest("sys");
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate (); //模板路径
            FolderName=Request.QueryString["f"]==null?"TempFolder":Request.QueryString["f"].ToString();

            if (Request.Cookies["iCount"]==null)
            {
                Response.Cookies["iCount"].Value="0";
            }

            // When a file is stored, Response.End stops the request, so url is only set when no
            // file or an empty file was posted.
            if (sys == "1")
            {
                MulitiUploadSystem();
                url = "../Picture_Picture_Manage.aspx";
            }
            else
            {
                MulitiUpload();
                url = "../Template_Picture_Manage.aspx";
            }
        }
        #endregion
        #region 上传图片
        private void MulitiUploadSystem()
        {
            if (Request.Files["Filedata"]!=null)
            {
                if (Request.Files["Filedata"].ContentLength == 0)
                    return;

                string filename = Request.Files["Filedata"].FileName;
                string[] newPics = filename.Split('.');
                // The extension is the text after the last dot, lowercased: "photo.JPG" gives
                // "jpg"; a name with no dot is taken whole. Other types are not stored, but the
                // same success text is still written.
                string imgName = newPics[newPics.Length - 1].ToLower();
                if (imgName == "gif" || imgName == "jpg")
                {
                    // 取得图片基本信息
                    BrineRio.Entity.Picture info = GetInfo();

                    // 1-系统图片
                    string filevalue =  "UploadFile/Picture/";
                    // Month and day are not zero-padded in the folder name; the folder is created
                    // on first use.
                    string subDir = filevalue + DateTime.Now.ToString("yyyy-M-d")+"/";
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(Server.MapPath("../../"+subDir));
                    if (!di.Exists)
                    {
                        di.Create();
                    }

                    info.Src=utils.UploadPicture(Request.Files,subDir,2);
                    DatabaseProvider.GetInstance().InsertPicture(info);
                }
                Response.Write("上传成功！");
                Response.End();
            }
		}
        /// <summary>
        /// 文件模式
        /// </summary>
        private void MulitiUpload()
        {
            if (Request.Files["Filedata"] != null)
            {
                if (Request.Files["Filedata"].ContentLength == 0)
                    return;

                string filename = Request.Files["Filedata"].FileName;
                string[] newPics = filename.Split('.');
                string imgName = newPics[newPics.Length - 1].ToLower();
                if (imgName == "gif" || imgName == "jpg")
                {
                    HttpPostedFile postedFile = Request.Files["Filedata"];
                    // imagesDir ends in exactly one separator, so the prefix test cannot match a
                    // sibling folder such as "Images2"; a target that resolves outside Images is
                    // not saved.
                    string imagesDir = Path.GetFullPath(Server.MapPath("../../Template/" + path + "/Images/")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    string target = Path.GetFullPath(Server.MapPath("../../Template/" + path + "/Images/" + FolderName + "/" + Request.Files["Filedata"].FileName));
                    if (target.StartsWith(imagesDir, StringComparison.OrdinalIgnoreCase))
                    {
                        postedFile.SaveAs(target);
                    }
                }
                Response.Write("上传成功！");
                Response.End();
            }
        }
        #endregion
        #region 获取基本信息
        /// <summary>
        /// 获取基本信息
        /// </summary>
        /// <returns></returns>
		private BrineRio.Entity.Picture GetInfo()
		{
			// Name is strname plus "_" plus the counter, e.g. "logo_3"; the counter is then raised
			// in the response cookie. int.Parse throws if categoryid is missing or not a number.
			BrineRio.Entity.Picture info = new BrineRio.Entity.Picture();	
			info.Name=utils.CheckStr(Request.QueryString["strname"]+"_"+Request.Cookies["iCount"].Value);
            info.Description = utils.CheckStr(Request.QueryString["description"]);
            info.CategoryID = int.Parse(Request.QueryString["categoryid"]);

            Response.Cookies["iCount"].Value = (int.Parse(Request.Cookies["iCount"].Value) + 1).ToString();
			return info;
		}
        #endregion
    }
}
