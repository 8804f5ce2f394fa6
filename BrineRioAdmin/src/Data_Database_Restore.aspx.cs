/*
 * Lists database backup files and restores from them. Page_Load reads the database kind, picks the
 * backup folder, and answers two query-string requests with plain text before ending the response.
 * ChcekBakFile counts a chain of volumes by following the file names written inside each one, and
 * RestoreData runs one volume's SQL and reports the next volume in the chain. Otherwise BindData
 * lists the folder in the grid, btnDel_Click deletes the checked files, and btnRestore_Click
 * either copies an Access backup over the data file or opens the restore panel for a head volume.
 * Each file name that comes from the request goes through GetBackupFilePath.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Data.SqlClient;
using System.Xml;
using System.Text.RegularExpressions;
using System.Web.Configuration;
using System.Security.Cryptography;
using BrineRio.Control;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Data_Database_Restore : System.Web.UI.Page
    {

        /// <summary>
        /// Absolute backup folder, set in Page_Load before any event handler runs.
        /// </summary>
        public string path = string.Empty;

        /// <summary>
        /// Holds the text "CheckBakFile()" once a head volume has been chosen for restore.
        /// </summary>
        public string startcheck = string.Empty;

        /// <summary>
        /// Dbtype text from BrineRio.Config; "Access" switches both the folder and the file-name
        /// suffix parsed in BindData and RestoreData.
        /// </summary>
        public string load = string.Empty;

        /// <summary>
        /// The explicit cast throws InvalidCastException if the request's profile is not a
        /// DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }


        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }


        protected void Page_Load(object sender, EventArgs e)
        {

            // This page derives from Page, not AdminPage, so an AdminPage instance is created only
            // to call IsLogin.
            AdminPage ap = new AdminPage();
            ap.IsLogin();

            load = AccessLoad();

            if (load == "Access")
            {
                path = Server.MapPath("../database/backup/");
            }
            else
            {
                path = Server.MapPath("../databak_fa1fb2/");
            }
            // Response.End stops the request here, so the later checks and the grid binding do not
            // run for these calls.
            if (Request.QueryString["ChcekBakFile"] == "true")
            {
                Response.Write(ChcekBakFile(0, Request.QueryString["filename"]));
                Response.End();
            }

            // 恢复数据
            if (Request.QueryString["RestoreData"] == "true")
            {
                Response.Write(RestoreData());
                Response.End();
            }

            // On postbacks the grid is not rebuilt here; btnDel_Click rebinds it itself.
            if (!IsPostBack)
            {
                BindData();
            }
        }


        /// <summary>
        /// Builds one grid row per file, with ID and Name both set to the bare file name and Size
        /// in whole kilobytes, for example 2500 bytes gives 2. Only numbered volumes get a Date, so
        /// head and tail rows have none. Rows are sorted by Name and then by Date, newest first.
        /// </summary>
        private void BindData()
        {

            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir.Exists)
            {
                string[] files = Directory.GetFiles(path);

                DataTable dt = new DataTable();
                dt.Columns.Add("Name");
                dt.Columns.Add("ID");
                dt.Columns.Add("Notice");
                dt.Columns.Add("Date");
                dt.Columns.Add("Size");

                foreach (string file in files)
                {
                    DataRow dr = dt.NewRow();
                    FileInfo fi = new FileInfo(file);
                    dr["ID"] = Path.GetFileName(file);
                    dr["Name"] = Path.GetFileName(file);

                    // The first line marks the volume as head, tail or a numbered volume.
                    // ReadAllLines on an empty file returns no lines; such a file gets no notice.
                    string[] lines = File.ReadAllLines(Path.GetFullPath(file));
                    string ss = lines.Length > 0 ? lines[0].ToString().Trim() : null;
                    if (ss == "--@Begin BackUp Data")
                        dr["Notice"] = "卷头";
                    else if (ss == "--@End BackUp Data")
                        dr["Notice"] = "卷尾";
                    else if (ss != null)
                    {
                        // For a numbered volume the third underscore-separated part of the name,
                        // after the suffix is removed, becomes the volume number; for example,
                        // a_b_3.txt gives 3. A name with fewer than three parts throws here.
                        if (load == "Access")
                        {
                            dr["Notice"] = "分卷" + Path.GetFileName(file).Replace(".config", "").Split('_')[2].ToString();
                            dr["Date"] = fi.CreationTime;

                        }
                        else
                        {
                            dr["Notice"] = "分卷" + Path.GetFileName(file).Replace(".txt", "").Split('_')[2].ToString();
                            dr["Date"] = fi.LastWriteTime;

                        }

                    }
                    dr["Size"] = fi.Length / 1024;
                    dt.Rows.Add(dr);
                }





                DataView dataSource = dt.DefaultView;
                dataSource.Sort = "Name , Date DESC";

                this.GridViewShow.DataSource = dataSource;
                this.GridViewShow.DataBind();
            }
        }


        /// <summary>
        /// 加载配置文件
        /// </summary>
        /// <returns></returns>
        private string AccessLoad()
        {


            // Returns the Dbtype element text from BrineRio.Config unchanged; a missing element
            // throws when InnerText is read.
            string xmlFile = Server.MapPath("../BrineRio.Config");

            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.Load(xmlFile);

            XmlNode xmlNode = null;

            xmlNode = xmlDoc.SelectSingleNode("BaseConfigInfo/Dbtype");
            string Dbtype = xmlNode.InnerText;

            return Dbtype;


        }

        /// <summary>
        /// CheckedIDS holds comma-separated file names. Names that GetBackupFilePath rejects are
        /// skipped, and File.Delete does not throw for a file that is already gone.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {

            string[] fileid = CheckedIDS.Value.Split(',');
            for (int i = 0; i < fileid.Length; i++)
            {
                string filePath = GetBackupFilePath(fileid[i].Trim());
                if (filePath == null)
                {
                    continue;
                }
                File.Delete(filePath);
            }
            this.BindData();
        }

        /// <summary>
        /// The whole CheckedIDS value is taken as one file name here. An Access backup is copied
        /// straight over the data file, with overwrite. For SQL Server only a head volume is
        /// accepted: its name goes to the hidden filename field, and the file list gives way to the
        /// restore panel.
        /// </summary>
        protected void btnRestore_Click(object sender, EventArgs e)
        {

            string[] filelist = null;
            string file = CheckedIDS.Value;
            string filePath = GetBackupFilePath(file);
            if (filePath == null)
            {
                return;
            }

            filelist = System.IO.File.ReadAllLines(filePath);

            if (filelist.Length > 0)
            {
                if (load == "Access")
                {
                    string mdbpath = Server.MapPath("../database/#v5shopdb.config");
                    string ConfigPath = filePath;
                    File.Copy(ConfigPath, mdbpath, true);
                    utils.ShowSuccess(Resources.Resource.ReturnList, "Data_DataBase_Restore.aspx");
                }
                else
                {
                    if (filelist[0] == "--@Begin BackUp Data")
                    {
                        this.filename.Value = file;
                        ShowRestore.Visible = true;
                        ShowBakFileList.Visible = false;
                        search.Visible = false;
                        startcheck = "CheckBakFile()";

                    }
                    else
                    {
                        utils.JsAlert("该备份卷不是卷头，无法恢复");

                    }
                }

            }
            else
            {
                utils.JsAlert("文件内容为空!");

            }
        }

        /// <summary>
        /// Walks the chain of volumes and returns how many steps it took. The head names the first
        /// volume on its second line, and every later volume names the next one on its first line,
        /// with the "--@" prefix removed. The walk stops at a volume whose first line is the end
        /// marker. For example, head, one volume and then the tail returns "2". A rejected or
        /// missing file returns "0".
        /// </summary>
        private string ChcekBakFile(int iCount, string filename)
        {

            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir.Exists)
            {

                string filePath = GetBackupFilePath(filename);
                if (filePath != null && File.Exists(filePath))
                {
                    string[] filelist = System.IO.File.ReadAllLines(filePath);

                    if (filelist.Length > 0)
                    {

                        if (filelist[0].ToString().Trim() == "--@End BackUp Data")
                            return iCount.ToString();

                        string mfilename;
                        if (iCount == 0)
                            mfilename = filelist[1].Replace("--@", "");
                        else
                            mfilename = filelist[0].Replace("--@", "");

                        iCount++;
                        return ChcekBakFile(iCount, mfilename);
                    }
                }
                else
                {
                    iCount = 0;
                    return "0";
                }

            }
            return iCount.ToString();
        }

        /// <summary>
        /// Runs the requested volume and returns its error text followed by a flag for the next
        /// step: "$&lt;next file&gt;$&lt;n&gt;" or, for the tail, "$End$&lt;n&gt;". Here n is the
        /// volume number from the file name plus one, so x_y_4.txt gives 5. The head's next name
        /// comes from its second line, any other volume's from its first. If the folder, the file
        /// or its content is missing, the result is an empty string.
        /// </summary>
        private string RestoreData()
        {

            string file = Request.QueryString["filename"];

            DirectoryInfo dir = new DirectoryInfo(path);
            string Flag = "";
            if (dir.Exists)
            {

                string filePath = GetBackupFilePath(file);
                if (filePath != null && File.Exists(filePath))
                {
                    string[] filelist = System.IO.File.ReadAllLines(filePath);
                    if (filelist.Length > 0)
                    {
                        string tagWord = string.Empty;

                        if (load == "Access")
                        {

                            tagWord = (int.Parse(file.ToLower().Replace(".config", "").Split('_')[2].ToString()) + 1).ToString();
                        }
                        else
                        {
                            tagWord = (int.Parse(file.ToLower().Replace(".txt", "").Split('_')[2].ToString()) + 1).ToString();

                        }
                        if (filelist[0].ToString().Trim() == "--@End BackUp Data")
                            Flag = "$End$" + tagWord;
                        else
                        {

                            Flag = "$" + filelist[0].Replace("--@", "").Trim() + "$" + tagWord;
                            if (filelist[0].ToString().Trim() == "--@Begin BackUp Data")
                            {
                                Flag = "$" + filelist[1].Replace("--@", "").Trim() + "$" + tagWord;
                            }

                        }
                        // Error messages from CreateDateBase come before the flag, so the response
                        // starts directly with "$" when every statement succeeded.
                        Flag = CreateDateBase(filePath) + Flag;

                    }
                }


            }
            return Flag;
        }




        /// <summary>
        /// Resolves a requested name against the backup folder. It returns null for empty names,
        /// for names that resolve outside the folder such as "..\web.config", and for names that
        /// resolve to the folder itself. Ending root with a separator stops a sibling folder whose
        /// name only starts with the same text from passing the prefix check. GetFullPath throws on
        /// characters that are invalid in a path.
        /// </summary>
        private string GetBackupFilePath(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            string root = Path.GetFullPath(path).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(root, name));
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase) || full.Length == root.Length)
            {
                return null;
            }
            return full;
        }

        /// <summary>
        /// Reads the whole volume, splits it on the same "\r \n" marker that separates statements,
        /// and runs every piece on one open connection, so session settings such as IDENTITY_INSERT
        /// carry over from piece to piece. All error messages are joined and returned.
        /// </summary>
        private string CreateDateBase(string sqlpath)
        {

            string path = sqlpath;
            string CreateSql = System.IO.File.ReadAllText(path);
            string[] split = Regex.Split(CreateSql, @"\r \n");
            string tag = string.Empty;
            SqlConnection myDbSqlConnection = new SqlConnection(GetContenctString());
            myDbSqlConnection.Open();
            for (int i = 0; i < split.Length; i++)
            {
                tag += ExecuteSql(split[i], myDbSqlConnection);
            }
            myDbSqlConnection.Close();

            return tag;

        }

        /// <summary>
        /// Blank pieces are skipped. Any failure is caught, written to the response with its SQL,
        /// and returned, so the restore goes on with the next statement.
        /// </summary>
        private string ExecuteSql(string sql, SqlConnection myDbSqlConnection)
        {
            string mag = string.Empty;
            if (sql.Trim() == "")
            {
                return mag;
            }
            try
            {

                SqlCommand cmd = new SqlCommand();

                cmd.Connection = myDbSqlConnection;
                cmd.CommandText = sql;

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                mag = ex.Message.ToString();
                HttpContext.Current.Response.Write(mag + "---" + sql + "<br>");

            }

            return mag;
        }

        /// <summary>
        /// Reads web.config directly: the defaultDatabase attribute of dataConfiguration names the
        /// connectionStrings entry whose connection string is returned. A missing node or attribute
        /// throws.
        /// </summary>
        private string GetContenctString()
        {

            string xmlFile = Server.MapPath("../web.config");

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(xmlFile);


            XmlNode xmlnode = xmldoc.SelectSingleNode("configuration/dataConfiguration");
            string dataConfiguration = xmlnode.Attributes["defaultDatabase"].Value;

            xmlnode = xmldoc.SelectSingleNode("configuration/connectionStrings/add[@name='" + dataConfiguration + "']");
            string cnnString = xmlnode.Attributes["connectionString"].Value;


            return cnnString;
        }

    }
}
