/*
 * Admin page for the advertisements of the selected template: it lists and searches them, and
 * publishes or withdraws checked ones through advertisement classes found as
 * BrineRio.Advertisement.*.dll files in the bin folder. Each request stores the selected template
 * name in path, which the list, the search and the output folder ../template/{path}/Show all
 * depend on. GetAdvertisementDll turns a DLL file name into the key for
 * AdvertisementFactory.GetInstance, and that instance's Name() is matched against an ad's AdsType
 * column to pick the class. Publishing saves IsAct 1, rewrites the ad's links with ChangeUri and
 * has the class create the output. Withdrawing saves IsAct 0 and calls the class with empty
 * content.
 */
using System;
using System.IO;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Text.RegularExpressions;

using BrineRio.Web.UI;

using BrineRio.Data;
using BrineRio.Common;

using BrineRio.Advertisement;
using BrineRio.Entity;
using BrineRio.Control;
using BrineRio.Config;

namespace BrineRio.Admin
{
    public partial class Advertisement_Ads_Manage : AdminPage
    {
        /// <summary>
        /// 模板名
        /// </summary>
        public string path = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();

            // Read on every request, postbacks included, because the search, publish and withdraw
            // handlers all use path while BindData no longer runs on postbacks.
            path = DatabaseProvider.GetInstance().GetSelectedTemplate();

            if (!Page.IsPostBack)
            {
                BindData();
            }
        }
        /// <summary>
        /// Fills three controls in order: the category filter from level "0" categories, the grid
        /// with the current template's ads, and the type filter built from the DLLs in bin. Because
        /// the catch is empty, an exception at any step leaves the later controls unbound and shows
        /// no message.
        /// </summary>
        private void BindData()
        {
            try
            {
                //绑定广告类型数据
                DataView dv = DatabaseProvider.GetInstance().GetAdsCategoryByLevel("0").DefaultView;
                utils.BindSelect(ddlCategory, dv, Resources.Resource.SelectAll, "");

                // 绑定广告列表
                dv = DatabaseProvider.GetInstance().GetAdsByTplName(path).DefaultView;
                GridViewShow.DataSource = dv;
                GridViewShow.DataBind();

                // 绑定广告类型
                string[] files = Directory.GetFiles(Server.MapPath("../bin")); // 获得"bin"文件夹下的文件
                string advertisementStr = string.Empty;
                DataTable data = new DataTable();
                
                data.Columns.Add("Name", typeof(string));
                data.Columns.Add("GetQuery", typeof(string));

                // Every file in bin is tried, and GetAdvertisementDll returns "" for names outside
                // the pattern, e.g. BrineRio.Advertisement.Banner.dll gives Banner while any other
                // file is skipped.
                for (int i = 0; i < files.Length; i++)
                {
                    advertisementStr = GetAdvertisementDll(files[i]);
                    if (advertisementStr != "")
                    {
                        DataRow dr = data.NewRow();
                        // Name() here is the same text the publish and withdraw handlers later
                        // compare with an ad's AdsType column.
                        dr["Name"] = AdvertisementFactory.GetInstance(advertisementStr).Name();
                        dr["GetQuery"] = AdvertisementFactory.GetInstance(advertisementStr).GetQuery();
                        data.Rows.Add(dr);
                    }

                }

                dv = data.DefaultView;
                // The Name column serves as both text and value, so the search passes an
                // advertisement class's Name() from ddlAdsType, not its DLL key.
                utils.BindSelect(ddlAdsType, dv, Resources.Resource.SelectAll, "", "name", "name");
            }
            catch
            { }
        }

        #region 取得并返回 addsType 类 。

        /// <summary>
        /// 取得并返回 addsType 类 。
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private string GetAdvertisementDll(string p)
        {
            // The capture is the dot-free part between "BrineRio.Advertisement." and ".dll", e.g.
            // C:\site\bin\BrineRio.Advertisement.Flash.dll gives Flash. When the path does not
            // match, group 1 is empty, so "" comes back and callers treat it as not an
            // advertisement DLL.
            Match m = Regex.Match(p, @"BrineRio\.Advertisement\.([^\.]*)\.dll");
            if (m.Groups.Count != 0)
            {
                return m.Groups[1].ToString();
            }
            else
            {
                return "";
            }


        }


        #endregion

        #region 获取开关状态
        /// <summary>
        /// 获取开关状态
        /// </summary>
        public static string IsOpen(string flag)
        {
            // Only the exact string "1" gives the green on markup; any other value, null or "0"
            // included, gives the red off markup.
            if (flag == "1")
            {
                return "<font color=green>开启</font>";
            }
            else
            {
                return "<font color=red>关闭</font>";
            }
        }
        #endregion

        #region 搜索
        /// <summary>
        /// 搜索
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            //广告类型
            string Category = ddlCategory.SelectedValue;

            //广告名称
            string Name = utils.CheckStr(txtName.Text);

            //广告标识
            string Mark = ddlAdsType.SelectedValue;

            //启用
            string IsAct = ddlIsAct.SelectedValue;

            //调用数据库提供者操作数据库
            DataView dv = DatabaseProvider.GetInstance().GetAdsSearch(Category, Name, Mark, IsAct, path).DefaultView;

            //显示数据
            GridViewShow.DataSource = dv;
            // The search result replaces the grid's data. Passing path keeps results within the
            // current template, and the filters' selected values go to GetAdsSearch unchanged.
            GridViewShow.DataBind();
        }
        #endregion

        #region 添加操作
        /// <summary>
        /// 添加操作
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Advertisement_Ads_Operate.aspx");
        }

        #endregion

        #region 编辑操作
        /// <summary>
        /// 编辑操作
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The whole CheckedIDS value becomes the id parameter, so an empty selection yields an
            // empty id.
            Response.Redirect("Advertisement_Ads_Operate.aspx?id=" + CheckedIDS.Value);
        }
        #endregion

        #region 删除操作
        /// <summary>
        /// 删除操作
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ids = CheckedIDS.Value;

            //删除
            DatabaseProvider.GetInstance().DeleteAds(ids);
            RecordAdminLog("Del", "ID={" + utils.left(ids, 70) + "}");
            // Reloads everything from the database, both drop-downs included, rather than only
            // removing rows from the grid.
            BindData();
        }
        #endregion

        #region 投放广告
        protected void LinkButton3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Publishes each checked row. The DLL scan is done once before the row loop. A row whose
        /// trimmed AdsType matches no class Name() is skipped, and if several classes match, the
        /// last one wins. Any exception ends the loop. Rows handled before it stay saved and
        /// published, and the failure alert is shown instead of the success one.
        /// </summary>
        protected void LinkButton3_Click1(object sender, EventArgs e)
        {
            int ads_id = 0;
            // This value is forced into every saved entity, marking the ad as enabled.
            int IsAct = 1;

            string Info = "";
            string addType_className = "";
            string fileAdType = "";
            string mark = "";

            string[] files = null;
            string[] addsType_Array = null; // 用于存储dll中 addsType 
            string[] adsType_All = null; // 数据库中 adsType 字段数据
            
            try
            {

                // 获得根目录下bin文件夹中dll文件名 
                files = Directory.GetFiles(Server.MapPath("../bin"), "BrineRio.Advertisement.*.dll");
                
                // The two arrays are sized alike, so index i links DLL key addsType_Array[i] to
                // display name adsType_All[i], with "" where no key was found.
                addsType_Array = new string[files.Length]; // 用于保存所有的addType类。
                adsType_All = new string[files.Length]; // 用于保存数据库中的adType类型。

                for (int i = 0; i < files.Length; i++)
                {
                    // 存储dll类名
                    addsType_Array[i] = GetAdvertisementDll(files[i]);
                    // 存储数据库中平台类名
                    if (addsType_Array[i].Trim() != "")
                    {
                        adsType_All[i] = AdvertisementFactory.GetInstance(addsType_Array[i]).Name();
                    }
                    else
                    {
                        adsType_All[i] = "";
                    }
                }

                for (int i = 0; i < GridViewShow.Rows.Count; i++) 
                {
                    // Each row carries an HtmlInputCheckBox named CheckBoxID, and DataKeys[i]
                    // gives that row's ID, so the grid's data key must parse as an int.
                    if(((HtmlInputCheckBox)(GridViewShow.Rows[i].FindControl("CheckBoxID"))).Checked == true)
                    {
                        // 获取选中行的 ID 值 并投放广告
                        ads_id = int.Parse(GridViewShow.DataKeys[i].Value.ToString()); // 获取选中行 ID 
                        DataTable Tdata = DatabaseProvider.GetInstance().GetAdsById(ads_id); // 根据 ID 获取数据库信息

                        if (Tdata.Rows.Count > 0)
                        {
                            // 获取数据库中 ID 值为 ads_id 的广告为哪类广告
                            fileAdType = "";
                            for (int j = 0; j < adsType_All.Length; j++)
                            {
                                if (adsType_All[j] != "")
                                {
                                    // 比较这个类型是否相同
                                    if(adsType_All[j] == Tdata.Rows[0]["AdsType"].ToString().Trim())
                                    {
                                        fileAdType = addsType_Array[j]; // 获得广告类型Class
                                    }
                                }


                            }
                            // No advertisement class claims this AdsType, so nothing is saved or
                            // published for this row.
                            if (fileAdType.Trim() == "")
                                continue;

                        }


                        Ads entity = new Ads();
                        // Built from the loaded row with IsAct set to 1; its Mark, size and
                        // QueryArray feed the output call below.
                        entity = GetInfo(Tdata, IsAct);
                        // 在数据库中更新数据
                        DatabaseProvider.GetInstance().UpdateAds(ads_id, GetInfo(Tdata, IsAct));
                        

                        mark = entity.Mark;
                        
                        Info = utils.CheckStr(entity.QueryArray);

                        // ChangeUri swaps each link in the list for a click-count address that
                        // carries this ad's mark.
                        Info = ChangeUri(Info, mark);
                        
                        //投放该广告
                        AdvertisementFactory.GetInstance(fileAdType).CreateAdvertisement(entity.PicWidth.ToString(), entity.PicHeight.ToString(), Server.MapPath("../template/" + path + "/Show"), entity.Mark, Info);
                    }

                }

                //刷新数据
                BindData();
                // Reached only when every checked row went through without an exception; the grid
                // is reloaded so the new IsAct values show.
                Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('操作成功')</script>");

            }
            catch {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('操作失败')</script>");
            }
        }

        /// <summary>
        /// The table overloads read row 0, or the row at index, and delegate to the DataRow
        /// version.
        /// </summary>
        private Ads GetInfo(DataTable dt, int IsAct)
        {
            return GetInfo(dt.Rows[0], IsAct);
        }

        private Ads GetInfo(DataTable dt, int IsAct, int index)
        {
            return GetInfo(dt.Rows[index], IsAct);
        }

        /// <summary>
        /// 获取广告信息
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private Ads GetInfo(DataRow dr, int IsAct)
        {
            // Copies each column by name. CategoryID, PicWidth and PicHeight go through int.Parse
            // and the dates through DateTime.Parse, so an empty or malformed value throws, and the
            // calling handlers report that as a failed operation. IsAct comes from the argument,
            // not the row.
            Ads entity = new Ads();

            entity.Mark = dr["Mark"].ToString();
            entity.CategoryID = int.Parse(dr["CategoryID"].ToString());
            entity.Name = dr["Name"].ToString();
            entity.PicWidth = int.Parse(dr["PicWidth"].ToString());
            entity.PicHeight = int.Parse(dr["PicHeight"].ToString());
            entity.Remark = dr["Remark"].ToString();
            entity.StartDate = DateTime.Parse(dr["StartDate"].ToString());
            entity.EndDate = DateTime.Parse(dr["EndDate"].ToString());
            entity.IsAct = IsAct;
            entity.AdsType = dr["AdsType"].ToString();
            entity.QueryArray = dr["QueryArray"].ToString();
            entity.TemplatePath = dr["TemplatePath"].ToString();

            return entity;
        }

        /// <summary>
        /// 数据整理函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="mark"></param>
        /// <returns></returns>
        private string ChangeUri(string info, string mark)
        {
            string Info = info;
            string[] Info_array = null; // 用于存储临时截取的广告连接
            string newUri = "";
            try
            {
                // The list is comma-separated. With exactly four entries only entry 2 is a link,
                // e.g. a,b,c,d has c replaced. Any other count is read in groups of three with the
                // link second, so for five or six entries positions 1 and 4 are replaced.
                Info_array = info.Split(',');
                newUri = BaseConfigs.GetVirtualPath;

                if(Info_array.Length == 4)
                {
                    //处理 Uri
                    newUri += Resources.PageFlow.Advertisement_Ads_ClickCount;
                    // The new link is the virtual path plus the click-count page template, with
                    // {1} set to the Base64 of the old link and {0} set to the ad's mark.
                    newUri = newUri.Replace("{1}", utils.EncodeBase64(Info_array[2]));
                    newUri = newUri.Replace("{0}", mark);
                    Info_array[2] = newUri;
                }
                else
                {
                    for (int i = 0; i + 1 < Info_array.Length; i += 3)
                    {
                        // Reset for each group; otherwise each new link would be appended to the
                        // previous one.
                        newUri = BaseConfigs.GetVirtualPath;

                        //处理 Uri
                        newUri += Resources.PageFlow.Advertisement_Ads_ClickCount;
                        newUri = newUri.Replace("{1}", utils.EncodeBase64(Info_array[i + 1])); // 取得待处理 URi
                        newUri = newUri.Replace("{0}", mark);
                        Info_array[i + 1] = newUri;
                    }
                }


                // The entries, replaced or not, are joined back with commas in their original
                // order.
                Info = "";
                for (int i = 0; i < Info_array.Length; i++)
                {
                    if (Info != "")
                        Info += ",";
                    Info += Info_array[i];
                }
            }
            catch {
                // Any exception, such as a null input, returns the original text unchanged.
                Info = info;
            }


            return Info;

        }
        #endregion

        #region 反投放广告

        /// <summary>
        /// Withdraws each checked row. It follows the same flow as publishing but saves IsAct 0,
        /// skips ChangeUri and passes an empty content string to CreateAdvertisement for the ad's
        /// mark. The bin folder is rescanned for every checked row, and each class's Name() is
        /// compared with the trimmed AdsType, the last match winning.
        /// </summary>
        protected void LinkButton4_Click(object sender, EventArgs e)
        {
            int ads_id = 0;
            int IsAct = 0;
            try
            {
                for (int i = 0; i < GridViewShow.Rows.Count; i++)
                {
                    if (((HtmlInputCheckBox)(GridViewShow.Rows[i].FindControl("CheckBoxID"))).Checked == true)
                    {
                        // 获取选中行的 ID 值
                        ads_id = int.Parse(GridViewShow.DataKeys[i].Value.ToString()); // 获取选中行 ID 
                        DataTable Tdata = DatabaseProvider.GetInstance().GetAdsById(ads_id); // 根据 ID 获取数据库信息

                        string[] files = null;
                        string addsType_str = "";
                        string fileAdType = "";

                        if (Tdata.Rows.Count > 0)
                        {
                            // 获取数据库中 ID 值为 ads_id 的广告为哪类广告
                            files = Directory.GetFiles(Server.MapPath("../bin"));
                            addsType_str = "";
                            for (int j = 0; j < files.Length; j++)
                            {
                                addsType_str = GetAdvertisementDll(files[j]);
                                if (addsType_str != "")
                                {
                                    // 比较这个类型是否相同
                                    if (AdvertisementFactory.GetInstance(addsType_str).Name().Trim() == Tdata.Rows[0]["AdsType"].ToString().Trim())
                                    {
                                        fileAdType = addsType_str;
                                    }
                                }
                            }
                        }


                        Ads entity = new Ads();
                        entity = GetInfo(Tdata, IsAct);

                        // 在数据库中更新数据
                        DatabaseProvider.GetInstance().UpdateAds(ads_id, entity);


                        String mark = entity.Mark;
                        String Info = "";

                        //根据Mark投放这个广告
                        AdvertisementFactory.GetInstance(fileAdType).CreateAdvertisement(entity.PicWidth.ToString(), entity.PicHeight.ToString(), Server.MapPath("../template/" + path + "/Show"), entity.Mark, Info);
                    }
                }

                //刷新数据
                BindData();
                Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('操作成功')</script>");

            }
            catch (Exception ex)
            {
                // Unlike the publish handler, the failure alert includes the exception message.
                Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('操作失败" + ex.Message + "')</script>");
            }
        }
        #endregion
    }
}
