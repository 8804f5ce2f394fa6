/*
 * Serves the admin form for adding or editing an advertisement whose output is produced by a
 * plugin assembly found in the bin folder. Plugins are discovered by file name. Each plugin's Name
 * labels the type drop-down, while its GetQuery spec drives BindAddField, which injects rows of
 * inputs that are all posted under the name query. On save, ChangeUri rewrites the link entries of
 * the posted list into click-count URLs, and the matching plugin's CreateAdvertisement writes
 * output into the selected template's Show folder under a GUID mark. The record itself is stored
 * with the unrewritten list. Page_Load must run BindData before BindAddData, because BindData
 * fills adstype and queryvalue, which BindAddData reads.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.IO;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;

using BrineRio.Web.UI;

namespace BrineRio.Admin
{
	public partial class Advertisement_Ads_Operate : AdminPage
	{
	    private string id=string.Empty;
	    /// <summary>
	    /// Stored AdsType of the record being edited, set by BindData and matched against plugin
	    /// names in BindAddData.
	    /// </summary>
	    private string adstype=string.Empty;
	    /// <summary>
	    /// Field spec of the matching plugin, in the form count|label,label, found by BindAddData.
	    /// </summary>
	    private string queryarray=string.Empty;
        /// <summary>
        /// Stored comma-separated query values used to prefill the edit rows.
        /// </summary>
        private string queryvalue = string.Empty;
        /// <summary>
        /// Selected template name, read on every request; it picks the Show folder the output goes
        /// to and is saved as TemplatePath.
        /// </summary>
        public string path = string.Empty;
	    protected DefaultProfile Profile
	    {
	        get { return (DefaultProfile)Context.Profile; }
	    }
	    protected HttpApplication ApplicationInstance
	    {
	        get
	        {
	            return Context.ApplicationInstance;
	        }
	    }

		protected void Page_Load(object sender, EventArgs e)
		{
		    IsLogin();
			// A missing id becomes "0", meaning add mode for every later check.
			id = Request.QueryString["id"]==null?"0":Request.QueryString["id"];
			path=DatabaseProvider.GetInstance().GetSelectedTemplate();
			if(!IsPostBack)
			{
				if(id!="0")
				{
				    BindData();
					FormatStatus();
				}
				// Runs in both modes so the type list is filled; in edit mode it also rebuilds the
				// prefilled field rows.
				BindAddData();
			}
		}
	    
		//格式化状态
		private void FormatStatus()
		{
			btnAdd.Visible=false;
			btnEdit.Visible=true;
			// The type cannot change during edit; btnEdit resolves the plugin from the stored
			// AdsType instead.
			ddlAdsType.Enabled=false;
		}
		
		//编辑时绑定数据
		private void BindData()
		{
			DataTable tal=DatabaseProvider.GetInstance().GetAdsById(id);
			if(tal.Rows.Count!=0)
			{
			    txtName.Text=tal.Rows[0]["Name"].ToString();
			    txtCategoryID.Text=tal.Rows[0]["CategoryID"].ToString();
			    txtWidth.Text=tal.Rows[0]["PicWidth"].ToString();
			    txtHeight.Text=tal.Rows[0]["PicHeight"].ToString();
			    txtRemark.Text=tal.Rows[0]["Remark"].ToString();
			    txtStartDate.Text=tal.Rows[0]["StartDate"].ToString();
			    txtEndDate.Text=tal.Rows[0]["EndDate"].ToString();
			    txtMark.Text=tal.Rows[0]["Mark"].ToString();
			    if(tal.Rows[0]["IsAct"].ToString()=="1")cbIsAct.Checked=true;else cbIsAct.Checked=false;
			    adstype =tal.Rows[0]["AdsType"].ToString();
			    // ResetUri splits and rejoins the stored list on commas, so queryvalue carries the
			    // same values that BindAddField indexes into.
			    queryvalue= ResetUri(tal.Rows[0]["QueryArray"].ToString());
			}
			else
			{
				// An unknown id shows the failure page with a link back to add mode.
				utils.ShowFail(new string[]{ Resources.Resource.GoOnEdit,"Advertisement_Ads_Operate.aspx"},Resources.Resource.RecordNotExist);
			}
		}
		
	    private void BindAddData()
	    {
            //得到V5Shop.Advertisement.*.dll文件
            string[] files = Directory.GetFiles(Server.MapPath("../bin"));
            string dllname=string.Empty;
            //循环输入各个dll需要的html值和值得说明
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("GetQuery", typeof(string));
            // Each file whose name matches the plugin pattern adds one row; the factory is asked
            // twice per plugin, once for Name and once for GetQuery.
            for (int i = 0; i < files.Length; i++)
            {
                dllname=GetAdvertisementDll(files[i]);
                if (dllname != "")
                {
                    DataRow DR;
                    DR = table.NewRow();
                    DR["Name"] = BrineRio.Advertisement.AdvertisementFactory.GetInstance(dllname).Name();
                    DR["GetQuery"] = BrineRio.Advertisement.AdvertisementFactory.GetInstance(dllname).GetQuery();
                    table.Rows.Add(DR);
                    // Remembers the spec of the plugin whose Name equals the stored type; with
                    // duplicate names the last file wins.
                    if (DR["Name"].ToString() == adstype) { queryarray = DR["GetQuery"].ToString(); }
                }
            }
            
            DataView dataView=table.DefaultView;
            // Name and GetQuery serve as text and value. That is why the selection handler reads
            // the spec from SelectedValue, while the save handlers match SelectedItem.Text against
            // plugin names.
            utils.BindSelect(ddlAdsType, dataView, Resources.Resource.PleaseSelect, "0", "name", "GetQuery", queryarray);
	        if(id!="0")
	        {
	            BindAddField(queryarray,queryvalue);
	        }
	    }
	    
	    private string GetAdvertisementDll(string p)
	    {
	        // Group 1 is the segment between the prefix and .dll; for example
	        // BrineRio.Advertisement.Slide.dll gives Slide. A file that does not match yields an
	        // empty string, which the callers skip.
	        Match match =Regex.Match(p,@"BrineRio\.Advertisement\.([^\.]*)\.dll");
	        if(match.Groups.Count != 0)
	        {
	            return match.Groups[1].ToString();
	        }
	        else
	        {
	            return "";
	        }
	    }
        private string GetMatchString(string p,string format)
	    {
	        // Returns the first capture group of format found in p.
	        Match match =Regex.Match(p,format);
	        if(match.Groups.Count != 0)
	        {
	            return match.Groups[1].ToString();
	        }
	        else
	        {
	            return p;
	        }
	    }
	    private Ads GetInfo()
	    {
			Ads ads=new Ads();
			// int.Parse and DateTime.Parse throw on text that does not parse, so the form must
			// carry valid numbers and dates.
			ads.CategoryID=int.Parse(txtCategoryID.Text);
			ads.Name=txtName.Text;
			ads.PicWidth=int.Parse(txtWidth.Text);
			ads.PicHeight=int.Parse(txtHeight.Text);
			ads.Remark=txtRemark.Text;
			ads.StartDate=DateTime.Parse(txtStartDate.Text);
			ads.EndDate=DateTime.Parse(txtEndDate.Text);
			if(cbIsAct.Checked) ads.IsAct=1; else ads.IsAct=0;
			// AdsType stores the plugin's display name, the same text the save handlers match
			// against.
			ads.AdsType=ddlAdsType.SelectedItem.Text;
			// The raw posted list is stored, without the click-count links that ChangeUri builds
			// for the plugin.
			ads.QueryArray=utils.CheckStr(Request.Form["query"]);
			ads.TemplatePath=path;
	        return ads;
	    }
		//添加_Click
		protected void btnAdd_Click(object sender, EventArgs e)
		{
			// Category 0 skips the existence check.
			if(txtCategoryID.Text.Trim()!="0")
			{
				DataTable tal=DatabaseProvider.GetInstance().GetAdsCategoryById(txtCategoryID.Text.Trim());
				if(tal.Rows.Count==0)
				{
					utils.JsAlert("广告分类ID："+txtCategoryID.Text+" 不存在！");
					return;
				}
			}
            string[] files;
            string dllname = "";
			string dllnewname= "";
			string guid="";
			string query="";
			// A start after the end only alerts; no plugin output or record is written.
			if (Convert.ToDateTime(txtStartDate.Text) > Convert.ToDateTime(txtEndDate.Text))
			{
			    utils.JsAlert("开始时间不能大于结束时间！");
			}
			else
			{
            files = Directory.GetFiles(Server.MapPath("../bin"));
            // Finds the plugin whose trimmed Name equals the selected type text; if several match,
            // the last file wins.
            for (int i = 0; i < files.Length; i++)
            {
                dllname=GetAdvertisementDll(files[i]);
                if (dllname != "")
                {
                    if (BrineRio.Advertisement.AdvertisementFactory.GetInstance(dllname).Name().Trim()==ddlAdsType.SelectedItem.Text)
                    {
                        dllnewname=dllname;
                    }
                }
            }
            //开始添加程序
            guid=System.Guid.NewGuid().ToString();
            // The new GUID is passed to the plugin along with the Show folder path. It is embedded
            // by ChangeUri in each rewritten link and kept as the record's Mark.
            query = utils.CheckStr(Request.Form["query"]);
            query = ChangeUri(query,guid);
            BrineRio.Advertisement.AdvertisementFactory.GetInstance(dllnewname).CreateAdvertisement(
                txtWidth.Text
                ,txtHeight.Text
                ,Server.MapPath("../template/"+path+"/Show")
                ,guid
                ,query);
            
            BrineRio.Entity.Ads ads = new BrineRio.Entity.Ads();
            ads = GetInfo();
            // Mark ties the record to the generated output, so edits can regenerate it under the
            // same name.
            ads.Mark = guid;
            string sId;
			// Same OrderID rule as categories: "-32768" or empty becomes 0.
			sId=DatabaseProvider.GetInstance().GetInsertID("Web_Ads","OrderID");
			if (sId=="-32768"||sId=="")
			{
				sId="0";
			}
			ads.OrderID=System.Convert.ToInt32(sId);
			DatabaseProvider.GetInstance().InsertAds(ads);
            RecordAdminLog("Add","ID={"+DatabaseProvider.GetInstance().GetInsertID("Web_Ads")+"}");
            utils.ShowSuccess(new string[]{Resources.Resource.GoOnADD,"Advertisement_Ads_Operate.aspx",Resources.Resource.ReturnList,"Advertisement_Ads_Manage.aspx"});
			}
		}
		
		//编辑_Click
		protected void btnEdit_Click(object sender, EventArgs e)
		{
			if(txtCategoryID.Text.Trim()!="0")
			{
				DataTable tal=DatabaseProvider.GetInstance().GetAdsCategoryById(txtCategoryID.Text.Trim());
				if(tal.Rows.Count==0)
				{
					utils.JsAlert("广告分类ID："+txtCategoryID.Text+" 不存在！");
					return;
				}
			}
            string[] files;
            string dllname = "";
			string dllnewname= "";
			string guid="";
			string query="";
			if (Convert.ToDateTime(txtStartDate.Text) > Convert.ToDateTime(txtEndDate.Text))
			{
			    utils.JsAlert("开始时间不能大于结束时间！");
			}
			else
			{
			    // txtMark is combined with the Show folder path, so a name with path characters,
			    // or one that resolves outside the folder, is rejected before anything is written.
			    if (!IsFileInFolder(Server.MapPath("../template/"+path+"/Show"), txtMark.Text))
			    {
			        utils.JsAlert("广告标识无效！");
			        return;
			    }
			    // The plugin is chosen from the stored AdsType because ddlAdsType is disabled in
			    // edit mode.
			    DataTable table=DatabaseProvider.GetInstance().GetAdsById(id);
			    
			    if (table.Rows.Count!=0)
			    {
        			
                    files = Directory.GetFiles(Server.MapPath("../bin"));
                    dllname = "";
                    for (int i = 0; i < files.Length; i++)
                    {
                        dllname=GetAdvertisementDll(files[i]);
                        if (dllname != "")
                        {
                            if (BrineRio.Advertisement.AdvertisementFactory.GetInstance(dllname).Name().Trim()==table.Rows[0]["AdsType"].ToString().Trim())
                            {
                                dllnewname=dllname;
                            }
                        }
                    }
			    }
			    BrineRio.Entity.Ads ad = new BrineRio.Entity.Ads();
                ad = GetInfo();
                // The record is updated before the plugin regenerates its output.
                DatabaseProvider.GetInstance().UpdateAds(id,GetInfo());
                //开始修改程序
                guid=txtMark.Text.Trim();
                query = utils.CheckStr(Request.Form["query"]);
                query = ChangeUri(query,guid);
                BrineRio.Advertisement.AdvertisementFactory.GetInstance(dllnewname).CreateAdvertisement(
                    txtWidth.Text
                    ,txtHeight.Text
                    ,Server.MapPath("../template/"+path+"/Show")
                    ,txtMark.Text
                    ,query);

                RecordAdminLog("Edit","ID={"+id+"}");
                utils.ShowSuccess(new string[]{Resources.Resource.GoOnEdit,"Advertisement_Ads_Operate.aspx?id="+id,Resources.Resource.ReturnList,"Advertisement_Ads_Manage.aspx"});
    	    }
		}
        protected void ddlAdsType_SelectedIndexChanged(object sender, EventArgs e)
		{
		    // The selected value is the plugin's field spec. The placeholder value "0" gives a
		    // count of 0 and no labels, so no rows are added.
		    string str=ddlAdsType.SelectedValue;
            string[] files;
            files = Directory.GetFiles(Server.MapPath("../bin"));
            string dllname = "";
            string dllnewname = "";
            for (int i = 0; i < files.Length; i++)
            {
                dllname=GetAdvertisementDll(files[i]);
                if (dllname != "")
                {
                    if (BrineRio.Advertisement.AdvertisementFactory.GetInstance(dllname).Name().Trim()==ddlAdsType.SelectedItem.Text.Trim())
                    {
                        dllnewname=dllname;
                    }
                }
            }
            
            if (str != "")
            {
                BindAddField(str, "");
            }
		}
		private void BindAddField(string str,string strvalue)
		{
		    int fieldsLength = 0;
		    // str is count|label,label: the count gives image rows of picture, link and name
		    // inputs, and each label gives one text field.
		    string[] gSpec= str.Split('|');
		    // strvalue is the stored comma list; its layout puts the extra fields first, then
		    // three values per image row.
		    string[] value = strvalue.Split(',');
            fieldsLength = int.Parse(gSpec[0]);
            HtmlTableRow tr;
            HtmlTableCell td;
            int ijk = 0;
            int p;
            for (p = 0; p < fieldsLength; p++)
            {
                // The button's onclick targets txtPicture_p, so each row's picture input id must
                // keep that index.
                string SelectPicture = "<input type=\"button\" value=\""+Resources.Resource.SelectImage+"\" onclick=\"OpenDialogPage('txtPicture_" + p + "')\" class=\"button\"/>";
                tr = new HtmlTableRow();
                td = new HtmlTableCell();
                td.InnerHtml = Resources.Resource.ImageAddress;
				td.Align="right";
                tr.Cells.Add(td);
                td = new HtmlTableCell();
                if (id != "0")
                {
                    // With labels, image row p reads values p*3+1 to p*3+3, which assumes one
                    // leading extra value. For example, spec 2|Title reads Title from value[0] and
                    // the two rows from indexes 1-3 and 4-6. Without labels, row p reads p*3 to
                    // p*3+2.
                    if (gSpec.Length > 1 && gSpec[1]!="")
                    {
                        string ImageLink = "&nbsp; "+Resources.Resource.ImageLink+" <input name='query' value='" + value[p * 3 + 2] + "'>";
                        string ImageName = "&nbsp; "+Resources.Resource.ImageName+" <input name='query' value='" + value[p * 3 + 3] + "'>";
                        td.InnerHtml = "<input id='txtPicture_" + p + "' type='input' name='query' value='" + value[p * 3 + 1] + "'> " + SelectPicture + ImageLink + ImageName;
                    }
                    else
                    {
                        string ImageLink = "&nbsp; "+Resources.Resource.ImageLink+" <input name='query' value='" + value[p * 3 + 1] + "'>";
                        string ImageName = "&nbsp; "+Resources.Resource.ImageName+" <input name='query' value='" + value[p * 3 + 2] + "'>";
                        td.InnerHtml = "<input id='txtPicture_" + p + "' type='input' name='query' value='" + value[p * 3 + 0] + "'> " + SelectPicture + ImageLink + ImageName;
                    }
                }
                else 
                {
                    string ImageLink = "&nbsp; "+Resources.Resource.ImageLink+" <input name='query'>";
                    string ImageName = "&nbsp; "+Resources.Resource.ImageName+" <input name='query'>";
                    td.InnerHtml = "<input id='txtPicture_" + p + "' type='input' name='query' value=''> " + SelectPicture + ImageLink + ImageName;
                }
                tr.Cells.Add(td);
                // Rows go in at position 9 onward of OperateTable. Extra-field rows inserted later
                // at the same positions push the image rows below them, so the posted query list
                // arrives as extras first, then picture, link and name per row.
                OperateTable.Controls.AddAt(9 + p, tr);
                // ijk keeps the offset of the last image row's group. The extra fields come
                // first in the stored list.
                ijk = p * 3;
            }
            if (gSpec.Length > 1)
            {
                string[] addstr = gSpec[1].Split(',');
                if (gSpec[1].Trim() != "")
                {
                    for (p = 0; p < addstr.Length; p++)
                    {
                        tr = new HtmlTableRow();
                        td = new HtmlTableCell();
                        td.InnerHtml = addstr[p] + "：";
						td.Align="right";
                        tr.Cells.Add(td);
                        td = new HtmlTableCell();
                        if (id != "0")
                        {
                            // Extra field p reads value[p] from the start of the list.
                            td.InnerHtml = "<input type='input' name='query' value='" + value[p] + "'>";
                        }
                        else
                        {
                            td.InnerHtml = "<input type='input' name='query' value=''>";
                        }
                        tr.Cells.Add(td);
                        OperateTable.Controls.AddAt(9 + p, tr);
                    }
                }
            }
		}
		private string ChangeUri(string info, string mark)
		{
		    // Each link entry becomes the virtual path plus the Advertisement_Ads_ClickCount
		    // template, with {1} replaced by the Base64 of the original link and {0} by mark. Any
		    // exception returns info as given.
		    string str = info;
		    string[] value = null;
		    string newstr = "";
		    try
		    {
		        value=info.Split(',');
		        newstr=BrineRio.Config.BaseConfigs.GetVirtualPath;
		        
		        // Four values are read as one image group plus one extra field, and index 2 is the
		        // link. For longer lists, every third value after the leading extra fields is
		        // treated as a link.
		        if (value.Length == 4)
		        {
		            newstr += Resources.PageFlow.Advertisement_Ads_ClickCount;
                    newstr = newstr.Replace("{1}",utils.EncodeBase64(value[2]));
                    newstr = newstr.Replace("{0}",mark);
                    value[2] = newstr;
		        }
		        else if(value.Length > 4)
		        {
		            // Starting at Length%3 skips the leading extra fields. For example, 7 values
		            // (one extra, two images) rewrite indexes 2 and 5, and 6 values (no extras)
		            // rewrite 1 and 4.
		            for(int p=value.Length%3;p+1<value.Length;p+=3)
		            {
		                newstr=BrineRio.Config.BaseConfigs.GetVirtualPath;
	                    newstr += Resources.PageFlow.Advertisement_Ads_ClickCount;
                        newstr = newstr.Replace("{1}",utils.EncodeBase64(value[p+1]));
                        newstr = newstr.Replace("{0}",mark);
                        value[p+1] = newstr;
		            }
		        }
                // Rejoins the values, rewritten or not, in their original order.
                str="";
                for (int p = 0; p < value.Length; p++)
                {
                    if (str != "") str += ",";
                    str += value[p];
                }
            }
            catch
            {
                str=info;
            }
		    return str;
		}
		
		private bool IsFileInFolder(string folder, string name)
		{
		    // Empty names and names with invalid file-name characters, which include the directory
		    // separator, are rejected.
		    if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
		    {
		        return false;
		    }
		    // basePath ends in exactly one separator, so the prefix test cannot match a sibling
		    // folder such as Show2.
		    string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		    string fullPath = Path.GetFullPath(Path.Combine(basePath, name));
		    // The name must resolve strictly inside folder: ".." resolves to the parent and "." to
		    // the folder itself, and both fail. Whether the file exists is not checked.
		    return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) && fullPath.Length > basePath.Length;
		}
		
		private string ResetUri(string info)
		{
		    string str = info;
		    string[] value = null;
		    try
		    {
		        // Splits on commas and rejoins, so the result holds the same values; if anything
		        // throws, info is returned as given.
		        value=info.Split(',');
                str="";
                for (int p = 0; p < value.Length; p++)
                {
                    if (str != "") str += ",";
                    str += value[p];
                }
            }
            catch
            {
                str=info;
            }
		    return str;
		}
	}
}
