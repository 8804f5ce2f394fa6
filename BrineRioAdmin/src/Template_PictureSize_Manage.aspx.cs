/*
 * Manages the thumbnail sizes kept as Size elements with a value attribute in the selected
 * template's ImgSize.xml, and generates or deletes thumbnails for images under UploadFile/Picture.
 * Page_Load resolves the template into path before any handler runs. CheckIsCreate then serves the
 * act=CreatePicture requests that drive generation across several page loads. Root images are
 * handled ten per request by CreateFolderPicBase, which keeps the remaining names in
 * UploadFile/filelist.txt; when that list empties it redirects to oneFolder=2, and subfolders are
 * then handled one per request. Each of these responses writes script from OutJs or OutJsBase that
 * reloads the page after two seconds, and sizes come from the CheckedIDS hidden field, or from the
 * size query value when that field holds "0".
 */
using System;
using System.Data;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Entity;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;

namespace BrineRio.Admin
{
    public partial class Template_PictureSize_Manage : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Name of the selected template folder; every ImgSize.xml path is built from it, so
        /// Page_Load must set it before CheckIsCreate or any click handler reads it.
        /// </summary>
        private string path=string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            path = DatabaseProvider.GetInstance().GetSelectedTemplate();

            // Runs on every request, postback or not, because the chained generation steps arrive
            // as plain requests carrying act=CreatePicture; in the branches that finish with
            // Response.End or a redirect, BindData is not reached.
            CheckIsCreate();
            if (!IsPostBack)
            {
                // The grid is filled only on first load; the handlers that change ImgSize.xml
                // redirect back here, which produces a fresh first load.
                BindData();
            }
        }

        private void CheckIsCreate()
        {
            // act selects generation; oneFolder picks the mode: 1 batches the root folder's own
            // images, 2 starts on the subfolders, and any other value continues at the subfolder
            // named by path.
            string act = utils.BrineRioRequest("act");
            string oneFolder = utils.BrineRioRequest("oneFolder");
            string folderName = utils.BrineRioRequest("path");
            string size = utils.BrineRioRequest("size");
            if (act == "CreatePicture")
            {
                if (oneFolder == "1")//只生成头部一个文件夹
                {
                    DirectoryInfo root = new DirectoryInfo(Server.MapPath("../UploadFile/Picture"));
                    CreateFolderPicBase(root);
                }
                else if (oneFolder == "2")//生成所有的文件夹
                {
                    DirectoryInfo root = new DirectoryInfo(Server.MapPath("../UploadFile/Picture/"));
                    if (root.Exists)//如果文丹夹存储
                    {
                        DirectoryInfo[] dris = root.GetDirectories();
                        for (int i = 0; i < dris.Length; i++)
                        {
                            // Response.End stops the request, so only dris[0] is processed here;
                            // the link and script then send the next request to dris[1] through
                            // the path mode below.
                            CreateFolderPic(dris[i]);

                            OutJs();

                            if (dris.Length != 1)
                            {
                                Response.Write("<div style='padding-top:160px;' align='center'> <b>" + dris[i].Name + " 文件夹下的图片缩略图生成成功！</b><br> <a href='Template_PictureSize_Manage.aspx?act=CreatePicture&path=" + dris[i + 1].Name + "&size=" + System.Web.HttpUtility.UrlEncode(size) + "'>点击此处继续发布</a> 或者等待2秒自动继续发布</div> <script>folderName = '" + dris[i + 1].Name + "'; size='" + System.Web.HttpUtility.JavaScriptStringEncode(size) + "'; goOnAct();</script>");
                                Response.End();
                            }
                            else
                            {
                                Response.Write("<div style='padding-top:160px;' align='center'> <b>" + dris[i].Name + " 文件夹下的图片缩略图生成成功！全部缩略图生成完毕！</b> <br> <a href='Template_PictureSize_Manage.aspx'>返回列表</a> </script>");
                                Response.End();
                            }
                        }
                    }
                }
                else//生成指定文件夹
                {
                    DirectoryInfo root = new DirectoryInfo(Server.MapPath("../UploadFile/Picture/" + folderName));
                    if (root.Exists)//如果文丹夹存储
                    {
                        // Looking the named folder up among its siblings gives its index, so i + 1
                        // is the next folder in GetDirectories order; folders are visited one per
                        // request in that order until the last one prints the completion message.
                        DirectoryInfo[] dris = root.Parent.GetDirectories();
                        //查找当前文件夹下表
                        for (int i = 0; i < dris.Length; i++)
                        {
                            if (dris[i].Name == folderName)
                            {
                                CreateFolderPic(dris[i]);

                                OutJs();
                                if (i == dris.Length - 1)
                                {
                                    Response.Write("<div style='padding-top:160px;' align='center'> <b>" + dris[i].Name + " 文件夹下的图片缩略图生成成功！全部缩略图生成完毕！</b> <br> <a href='Template_PictureSize_Manage.aspx'>返回列表</a> </script>");

                                }
                                else
                                {
                                    Response.Write("<div style='padding-top:160px;' align='center'> <b>" + dris[i].Name + " 文件夹下的图片缩略图生成成功！</b><br> <a href='Template_PictureSize_Manage.aspx?act=CreatePicture&path=" + dris[i + 1].Name + "&size=" + System.Web.HttpUtility.UrlEncode(size) + "'>点击此处继续发布</a> 或者等待2秒自动继续发布</div> <script>folderName = '" + dris[i + 1].Name + "'; size='" + System.Web.HttpUtility.JavaScriptStringEncode(size) + "'; goOnAct();</script>");
                                }
                                Response.End();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the Size entries of ImgSize.xml into a one-column table bound to GridViewShow,
        /// last entry first: with children 100*80 then 200*150, the grid shows 200*150 then 100*80.
        /// </summary>
        private void BindData()
        {
            string path2 = Server.MapPath("../Template/" + path + "/ImgSize.xml");
            DataTable dt = new DataTable("TplTable");
            dt.Columns.Add("value", typeof(string));

            XmlDocument xmlDoc = new XmlDocument();

            string rootname = "Picture";

            if (!File.Exists(path2))
            {
                // A missing file is created with an empty Picture root and the grid stays unbound
                // on this load; the add, edit and delete handlers load this file and expect it to
                // exist.
                File.WriteAllText(path2, "<?xml version=\"1.0\" encoding=\"utf-8\"?><" + rootname + "></" + rootname + ">");
            }
            else
            {
                xmlDoc.Load(path2);

                XmlNode root = xmlDoc.SelectSingleNode(rootname);

                for (int i = 0; i < root.ChildNodes.Count; i++)
                {
                    DataRow dr = dt.NewRow();

                    // Each child is expected to carry a value attribute holding a width*height
                    // entry such as 200*150.
                    dr["value"] = root.ChildNodes[root.ChildNodes.Count - i - 1].SelectSingleNode("@value").Value;

                    dt.Rows.Add(dr);

                    dt.AcceptChanges();

                }

                DataView adsdv = dt.DefaultView;
                GridViewShow.DataSource = adsdv;
                GridViewShow.DataBind();
            }

        }
        /// <summary>
        /// Shows the entry panel in add mode; add and edit share txtName and differ only in which
        /// submit button is visible.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            AddField.Visible = true;
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;
            txtName.Text = "";
        }

        /// <summary>
        /// CheckedIDS holds the selected values separated by commas. Matches are collected with a
        /// trailing '|', so the split leaves an empty last element that the loop stops before: for
        /// "100*80,200*150" cids becomes "100*80|200*150|" and two nodes are removed.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string file = Server.MapPath("../Template/" + path + "/ImgSize.xml");
            XmlDocument xmlDoc = new XmlDocument();
            string rootname = "Picture";
            string cids = string.Empty;
            xmlDoc.Load(file);
            XmlNode root = xmlDoc.SelectSingleNode(rootname);

            foreach (XmlNode xn in root)
            {
                if (Array.IndexOf(CheckedIDS.Value.Split(','), xn.SelectSingleNode("@value").Value) != -1)
                {
                    cids += xn.SelectSingleNode("@value").Value + "|";
                }
            }
            string[] id = cids.Split('|');
            for (int i = 0; i < id.Length - 1; i++)
            {
                // Each id removes the first Size element with that value; if two entries share a
                // value, both are collected and each pass removes the first remaining one.
                xmlDoc.SelectSingleNode(rootname).RemoveChild(xmlDoc.SelectSingleNode(rootname + "/Size[@value='" + id[i] + "']"));
            }
            xmlDoc.Save(file);
            Response.Redirect("Template_PictureSize_Manage.aspx");
        }

        /// <summary>
        /// Passes the selected values on to Template_Picture_Manage.aspx as its id query value.
        /// </summary>
        protected void btnManage_Click(object sender, EventArgs e)
        {
            Response.Redirect("Template_Picture_Manage.aspx?id=" + CheckedIDS.Value);
        }

        /// <summary>
        /// Appends a new Size element with txtName's text as its value; no duplicate check is made
        /// here, so the same size can be added twice.
        /// </summary>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            string file = Server.MapPath("../Template/" + path + "/ImgSize.xml");
            XmlDocument xmlDoc = new XmlDocument();
            string rootname = "Picture";

            xmlDoc.Load(file);

            XmlNode root = xmlDoc.SelectSingleNode(rootname);

            XmlElement el = xmlDoc.CreateElement("Size");

            el.SetAttribute("value", txtName.Text);

            root.AppendChild(el);

            xmlDoc.Save(file);

            Response.Redirect("Template_PictureSize_Manage.aspx");
        }

        /// <summary>
        /// CheckedIDS.Value is both shown for editing and kept as the old value that
        /// btnEditSubmit_Click matches against, so it must still hold the selection when the edit
        /// is submitted.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            txtName.Text = CheckedIDS.Value;
            btnEditSubmit.Visible = true;
            btnAddSubmit.Visible = false;
            AddField.Visible = true;
        }


        /// <summary>
        /// Deletes generated files in UploadFile/Picture and then in each direct subfolder.
        /// Groups.Count is 1 when a pattern does not match, so a count other than 1 means the name
        /// matched a generated pattern and the file is removed, while the originals are kept.
        /// </summary>
        protected void btnDelAll_Click(object sender, EventArgs e)
        {
            DirectoryInfo Root = new DirectoryInfo(Server.MapPath("../UploadFile/Picture"));

            if (Root.Exists)
            {
                FileSystemInfo[] fileAndDir = Root.GetFileSystemInfos();
                for (int i = 0; i < fileAndDir.Length; i++)
                {
                    // At the root, only sized names like 12_200-150.jpg and mark names like
                    // 12_mark.jpg are removed; _tmp files are left here, unlike in
                    // DeleteFolderPic.
                    if ((Regex.Match(fileAndDir[i].Name, @"([0-9]*)_([0-9]*)-([0-9]*)\.([^\.]*)").Groups.Count != 1) || (Regex.Match(fileAndDir[i].Name, @"([0-9]*)_mark\.([^\.]*)").Groups.Count != 1))
                    {
                        File.Delete(Server.MapPath("../UploadFile/Picture/" + fileAndDir[i].Name));
                    }
                }
                DirectoryInfo[] dris = Root.GetDirectories();
                for (int i = 0; i < dris.Length; i++)
                {
                    DeleteFolderPic(dris[i]);
                }
            }

            utils.JsAlert("图片缩略图清理成功！");

        }

        /// <summary>
        /// Removes sized, _tmp and _mark files from one subfolder. The delete path is rebuilt from
        /// the folder name, so it only reaches folders that sit directly under UploadFile/Picture.
        /// </summary>
        private void DeleteFolderPic(DirectoryInfo dr)
        {
            FileSystemInfo[] fileAndDir = dr.GetFileSystemInfos();
            for (int i = 0; i < fileAndDir.Length; i++)
            {
                if ((Regex.Match(fileAndDir[i].Name, @"([0-9]*)_([0-9]*)-([0-9]*)\.([^\.]*)").Groups.Count != 1) || (Regex.Match(fileAndDir[i].Name, @"([0-9]*)_tmp\.([^\.]*)").Groups.Count != 1) || (Regex.Match(fileAndDir[i].Name, @"([0-9]*)_mark\.([^\.]*)").Groups.Count != 1))
                {
                    File.Delete(Server.MapPath("../UploadFile/Picture/" + dr.Name + "/" + fileAndDir[i].Name));
                }
            }
        }

        protected void btnCreateAll_Click(object sender, EventArgs e)
        {
            string isover = utils.BrineRioRequest("isover");

            DirectoryInfo Root = new DirectoryInfo(Server.MapPath("../UploadFile/Picture"));
            // CreateFolderPicBase ends the response itself, either with a redirect once its list
            // is empty or after writing the batch progress page.
            CreateFolderPicBase(Root);

            if (Root.Exists)//如果文丹夹存储
            {
                DirectoryInfo[] dris = Root.GetDirectories();
                for (int i = 0; i < dris.Length; i++)
                {
                    CreateFolderPic(dris[i]);

                    OutJs();

                    Response.Write("<div style='padding-top:160px;' align='center'> <b>" + dris[i].Name + " 文件夹下的图片缩略图生成成功！</b><br> <a href='Template_PictureSize_Manage.aspx?act=CreatePicture&path=" + dris[i + 1].Name + "&size=" + System.Web.HttpUtility.UrlEncode(CheckedIDS.Value) + "'>点击此处继续发布</a> 或者等待2秒自动继续发布</div> <script>folderName = '" + dris[i + 1].Name + "'; size='" + System.Web.HttpUtility.JavaScriptStringEncode(CheckedIDS.Value) + "'; goOnAct();</script>");
                    Response.End();
                }
            }
        }

        /// <summary>
        /// Writes the helper script for subfolder mode: goOnAct waits 2000 ms, then Redirect loads
        /// the page with the folderName and size that the caller's inline script assigns after this
        /// block.
        /// </summary>
        private void OutJs()
        {
            string jsStr = string.Empty;

            jsStr = "      <script type=\"text/javascript\" language=\"javascript\">";
            jsStr += "          var folderName = \"\";";
            jsStr += "          var size = \"\";";
            jsStr += "                      ";
            jsStr += "          function goOnAct(){ ";
            jsStr += "                setTimeout('Redirect()', 2000);";
            jsStr += "            }";
            jsStr += "            ";
            jsStr += "            function Redirect(){ ";

            jsStr += "                var url = \"Template_PictureSize_Manage.aspx?act=CreatePicture&path=\" + folderName + \"&size=\" + size;";

            jsStr += "                window.location.href = url;";
            jsStr += "            }";
            jsStr += "        </script>";


            Response.Write(jsStr);
        }

        /// <summary>
        /// Same helper for root batches; it sends oneFolder=1 together with old, so the total shown
        /// in the progress stays fixed across batches.
        /// </summary>
        private void OutJsBase()
        {
            string jsStr = string.Empty;

            jsStr = "      <script type=\"text/javascript\" language=\"javascript\">";
            jsStr += "          var folderName = \"\";";
            jsStr += "          var size = \"\";";
            jsStr += "          var old = \"\";";
            jsStr += "                      ";
            jsStr += "          function goOnAct(){ ";
            jsStr += "                setTimeout('Redirect()', 2000);";
            jsStr += "            }";
            jsStr += "            ";
            jsStr += "            function Redirect(){ ";

            jsStr += "                var url = \"Template_PictureSize_Manage.aspx?act=CreatePicture&oneFolder=1&old=\"+old+\"&size=\" + size;";

            jsStr += "                window.location.href = url;";
            jsStr += "            }";
            jsStr += "        </script>";


            Response.Write(jsStr);
        }

        /// <summary>
        ///  生成指定文件夹下的图片
        /// </summary>
        private void CreateFolderPic(DirectoryInfo dir)
        {

            // When CheckedIDS holds "0", this query value supplies the size list, which is how the
            // chained requests carry the sizes forward.
            string size = utils.BrineRioRequest("size");


            FileSystemInfo[] fileAndDir = dir.GetFileSystemInfos();
            for (int i = 0; i < fileAndDir.Length; i++)
            {
                // Skips files that are themselves output: names matching the sized, _tmp or _mark
                // patterns, where a Groups.Count of 1 means no match. Only names containing .gif
                // or .jpg go on.
                if (((Regex.Match(fileAndDir[i].Name, @"([0-9]*)_([0-9]*)-([0-9]*)\.([^\.]*)").Groups.Count == 1) && (Regex.Match(fileAndDir[i].Name, @"([0-9]*)_tmp\.([^\.]*)").Groups.Count == 1)) && (Regex.Match(fileAndDir[i].Name, @"([0-9]*)_mark\.([^\.]*)").Groups.Count == 1))
                {
                    if (fileAndDir[i].Name.ToLower().IndexOf(".gif") != -1 || fileAndDir[i].Name.ToLower().IndexOf(".jpg") != -1)
                    {
                        string file = System.Web.HttpContext.Current.Server.MapPath("../Template/" + path + "/ImgSize.xml");

                        string filetype = "";
                        string fileName = fileAndDir[i].Name;

                        if (fileAndDir[i].Name.ToLower().IndexOf(".gif") != -1)
                        {
                            filetype = ".gif";
                        }
                        else
                        {
                            filetype = ".jpg";
                        }


                        // The extension is stripped from a lowercased copy, so output names are
                        // lowercase: Photo.JPG gives photo, and size 200*150 writes
                        // photo_200-150.jpg beside it.
                        fileName = fileName.ToLower().Replace(filetype, "");
                        string cids = string.Empty;
                        if (CheckedIDS.Value == "0")
                        {
                            if (size == "")
                            {
                                // With no sizes at all, the whole folder is abandoned rather than
                                // just this file, so no _tmp previews are made either.
                                return;
                            }
                            else
                            {
                                cids = size;
                            }
                        }
                        else
                        {
                            cids = CheckedIDS.Value;
                        }
                        string[] id1 = cids.Split(',');

                        for (int j = 0; j < id1.Length; j++)
                        {
                            // Each entry is width*height. A malformed entry throws inside the try
                            // below, and only that size is skipped.
                            string[] id2 = id1[j].Split('*');

                            try
                            {
                                // Reading the whole file as text serves only as a non-empty check
                                // before MakeThumbnail; an empty or unreadable file produces
                                // nothing.
                                if (File.ReadAllText(Server.MapPath("../UploadFile/Picture/" + dir.Name + "/" + fileName + filetype)) != "")
                                {
                                    utils.MakeThumbnail("../UploadFile/Picture/" + dir.Name + "/" + fileName + filetype, "../UploadFile/Picture/" + dir.Name + "/" + fileName + "_" + id2[0] + "-" + id2[1] + filetype, int.Parse(id2[0]), int.Parse(id2[1]), "Cut");
                                }
                            }
                            catch
                            {
                            }


                        }
                        try
                        {
                            if (File.ReadAllText(Server.MapPath("../UploadFile/Picture/" + dir.Name + "/" + fileName + filetype)) != "")
                            {
                                // Every processed image also gets an 88 by 88 _tmp preview, made
                                // regardless of the chosen sizes.
                                utils.MakeThumbnail("../UploadFile/Picture/" + dir.Name + "/" + fileName + filetype, "../UploadFile/Picture/" + dir.Name + "/" + fileName + "_tmp" + filetype, 88, 88, "Cut");
                            }
                        }
                        catch
                        {
                        }

                    }
                }
            }

        }


        /// <summary>
        /// Handles the root folder's own images ten per request. The first call lists qualifying
        /// names into filelist.txt as ",a.jpg,b.gif"; later calls read that list, make thumbnails
        /// for up to ten names, and take them out of the file, then either chain to the next batch
        /// or delete the file and move to subfolder mode.
        /// </summary>
        private void CreateFolderPicBase(DirectoryInfo dir)
        {
            string size = utils.BrineRioRequest("size");
            // size1 is the size list carried to the next request when the size query value is
            // empty.
            string size1 = CheckedIDS.Value == "0" ? size : CheckedIDS.Value;
            FileSystemInfo[] fileAndDir = dir.GetFileSystemInfos();
            string writestr = string.Empty;
            string fileListPath = Server.MapPath("../UploadFile/filelist.txt");
            //除去指定文件
            if (!File.Exists(fileListPath) || (File.ReadAllText(fileListPath) == ""))
            {
                for (int i = 0; i < fileAndDir.Length; i++)
                {
                    if (fileAndDir[i].Name.ToLower().IndexOf(".gif") != -1 || fileAndDir[i].Name.ToLower().IndexOf(".jpg") != -1)
                    {
                        if ((Regex.Match(fileAndDir[i].Name, @"([0-9]*)_([0-9]*)-([0-9]*)\.([^\.]*)").Groups.Count == 1) && (Regex.Match(fileAndDir[i].Name, @"([0-9]*)_tmp\.([^\.]*)").Groups.Count == 1) && (Regex.Match(fileAndDir[i].Name, @"([0-9]*)_mark\.([^\.]*)").Groups.Count == 1))
                        {
                            {
                                writestr += "," + fileAndDir[i].Name;
                            }
                        }
                    }
                }

                // An empty folder writes an empty list, so the following steps find nothing to
                // process and the file is deleted at the end.
                File.WriteAllText(fileListPath, writestr);
            }
            else
            {
                writestr = File.ReadAllText(fileListPath);
            }

            // Every name is stored with a leading comma, so element 0 is always empty and the loop
            // starts at 1; len counts that empty element too.
            string[] dris = writestr.Split(',');
            int len = dris.Length;
            int maxCount = 10;//设置批处理数量

            int times = 0;
            // old is the total passed back by each chained request through the link and the
            // OutJsBase script, and it feeds the progress figure below.
            string old = utils.BrineRioRequest("old", "0", dris.Length.ToString());

            // writestr is reused to collect the names handled in this batch, in the same
            // comma-prefixed form as the list file.
            writestr = "";
            for (int i = 1; i < dris.Length; i++)
            {

                if ((Regex.Match(dris[i], @"([0-9]*)_([0-9]*)-([0-9]*)\.([^\.]*)").Groups.Count == 1) && (Regex.Match(dris[i], @"([0-9]*)_tmp\.([^\.]*)").Groups.Count == 1) && (Regex.Match(dris[i], @"([0-9]*)_mark\.([^\.]*)").Groups.Count == 1))
                {
                    if (dris[i].ToLower().IndexOf(".gif") != -1 || dris[i].ToLower().IndexOf(".jpg") != -1)
                    {


                        string file = System.Web.HttpContext.Current.Server.MapPath("../Template/" + path + "/ImgSize.xml");

                        string filetype = "";
                        string fileName = dris[i];

                        if (dris[i].ToLower().IndexOf(".gif") != -1)
                        {
                            filetype = ".gif";
                        }
                        else
                        {
                            filetype = ".jpg";
                        }


                        fileName = fileName.ToLower().Replace(filetype, "");
                        string cids = string.Empty;
                        if (CheckedIDS.Value == "0")
                        {
                            if (size == "")
                            {
                                // An empty size list ends the method before the list file is
                                // updated or any response is written, so the same names stay
                                // queued.
                                return;
                            }
                            else
                            {
                                cids = size;
                            }
                        }
                        else
                        {
                            cids = CheckedIDS.Value;
                        }
                        size1 = cids;
                        string[] id1 = cids.Split(',');

                        for (int j = 0; j < id1.Length; j++)
                        {
                            string[] id2 = id1[j].Split('*');
                            // Unlike CreateFolderPic, there is no try here, so a bad size entry or
                            // an unreadable file raises out of the request.
                            if (File.ReadAllText(Server.MapPath("../UploadFile/Picture/" + fileName + filetype)) != "")
                            {
                                string f = "../UploadFile/Picture/" + fileName + filetype;
                                utils.MakeThumbnail(f, "../UploadFile/Picture//" + fileName + "_" + id2[0] + "-" + id2[1] + filetype, int.Parse(id2[0]), int.Parse(id2[1]), "Cut");
                            }
                        }

                        if (File.ReadAllText(Server.MapPath("../UploadFile/Picture/" + fileName + filetype)) != "")
                            utils.MakeThumbnail("../UploadFile/Picture/" + fileName + filetype, "../UploadFile/Picture/" + fileName + "_tmp" + filetype, 88, 88, "Cut");

                        // Each qualifying name counts toward the batch of ten, whether or not its
                        // thumbnails were written.
                        writestr += "," + dris[i];
                        times++;
                        if (times >= maxCount)
                        {
                            break;
                        }
                    }
                }
            }

            if (size == "")
            {
                size = size1;
            }


            string newCh = File.ReadAllText(fileListPath);
            if (writestr.Trim() != "")
            {
                // The handled names are taken out as one substring: with the list
                // ",a.jpg,b.jpg,c.jpg" and the batch ",a.jpg,b.jpg", the file keeps ",c.jpg".
                newCh = newCh.Replace(writestr, "");
            }
            File.WriteAllText(fileListPath, newCh);
            if (newCh == "")
            {
                File.Delete(fileListPath);
                // Once the list is used up, the subfolder pass starts, with size passed along in
                // the query.
                Response.Redirect("Template_PictureSize_Manage.aspx?act=CreatePicture&oneFolder=2&size=" + size + "");
            }
            else
            {
                OutJsBase();
            }
            // Progress is old - len + maxCount: if old and len are both 26, the page shows 10/26,
            // and after ten names are gone len is 16 and it shows 20/26.
            Response.Write("<div style='padding-top:160px;' align='center'> <b>图片缩略图生成成功，进度 <span style='color:red'>" + (int.Parse(old) - len + maxCount).ToString() + "/" + System.Web.HttpUtility.HtmlEncode(old) + "</span> ！</b><br> <a href='Template_PictureSize_Manage.aspx?act=CreatePicture&oneFolder=1&old=" + System.Web.HttpUtility.UrlEncode(old.ToString()) + "&size=" + System.Web.HttpUtility.UrlEncode(size) + "'>点击此处继续发布</a> 或者等待2秒自动继续发布</div> <script>var size = '" + System.Web.HttpUtility.JavaScriptStringEncode(size) + "'; var old = '" + System.Web.HttpUtility.JavaScriptStringEncode(old.ToString()) + "'; goOnAct();</script>");
            Response.End();

        }

        /// <summary>
        /// Renames every Size entry whose value equals the previously selected value to txtName's
        /// text; if none matches, the file is saved unchanged.
        /// </summary>
        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {

            string file = Server.MapPath("../Template/" + path + "/ImgSize.xml");
            XmlDocument xmlDoc = new XmlDocument();
            string rootname = "Picture";

            xmlDoc.Load(file);

            XmlNode root = xmlDoc.SelectSingleNode(rootname);

            foreach (XmlNode nodenew in root.SelectNodes("Size"))
            {
                if (CheckedIDS.Value == nodenew.Attributes["value"].Value)
                {
                    nodenew.Attributes["value"].Value = txtName.Text;
                }
            }
            xmlDoc.Save(file);

            Response.Redirect("Template_PictureSize_Manage.aspx");

        }

        /// <summary>
        /// Builds a PictureCategory whose Name is txtName's text passed through utils.CheckStr.
        /// </summary>
        private PictureCategory GetInfo()
        {
            PictureCategory n = new PictureCategory();
            n.Name = utils.CheckStr(txtName.Text);


            return n;
        }
    }
}
