/*
 * Backs up the site database from an admin page, either by copying the Access database file or by
 * generating a T-SQL script for SQL Server. A click reads the database type from the site config.
 * For SQL Server it first completes the file-name template set at page load with a random tag.
 * Then backup() walks every user table, reads its column metadata and all its rows, and emits DROP
 * and CREATE statements, default constraints and INSERTs, plus a rebuild through a Tmp_ table when
 * the table has an identity column. The script is split into numbered volumes of roughly 200000
 * characters. Each volume starts with a --@ line naming the next one; the first also carries a
 * begin marker and the last an end marker. The click handler then lists links to the volumes named
 * in strfilenamearr and zips the backup directory for download.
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
using System.IO;
using System.Web.SessionState;
using System.Text;
using BrineRio.Common;
namespace BrineRio.Admin
{
    /// <summary>
    /// Instance fields carry state from the click handler into backup(): strtmpname must be set
    /// before backup() runs, and strfilenamearr is read after it returns.
    /// </summary>
    public class Data_DataBase_Backup : BrineRio.Web.UI.AdminPage, IRequiresSessionState
    {
        protected ManageHeader ManageHeader1;
        protected Button btnBackUp;
        protected Label lblResult;
        protected Label lblBakText2;
        protected Label lblBakText;
        protected System.Web.UI.UserControl PageBottom1;
        protected HtmlForm form1;

        public StringBuilder templateBuilder;
        /// <summary>
        /// Comma-separated volume file names written by backup(), such as "x_0.txt,x_1.txt"; the
        /// click handler splits it to build one link per volume.
        /// </summary>
        public string strfilenamearr;
        /// <summary>
        /// Volume name template that still holds the {i} placeholder, which backup() replaces with
        /// each volume number.
        /// </summary>
        public string strtmpname;
        #region 页面加载处理
        protected void Page_Load(object sender, EventArgs e)
        {
            // Sets the name template on every request, before any click handler runs. {RoundNum}
            // is filled at click time and {i} once per volume, and the date part is six digits in
            // yyMMdd form.
            filename = "backup" + DateTime.Now.ToString("yyMMdd") + "_{RoundNum}_{i}.txt";
        }
        #endregion
        #region  备份函数
        /// <summary>
        /// 备份函数
        /// </summary>
        public void backup()
        {
            // createTable collects the script text for the current volume; the other builders hold
            // per-table pieces and are cleared at the start of each table.
            StringBuilder createTable = new StringBuilder();
            StringBuilder createTmpTable = new StringBuilder();
            StringBuilder createField = new StringBuilder();
            StringBuilder createPrimarykey = new StringBuilder();
            StringBuilder createRelationship = new StringBuilder();
            StringBuilder createIndex = new StringBuilder();
            // Set when any column of the current table is an identity column; it decides whether
            // the Tmp_ rebuild is emitted after that table's INSERTs.
            bool isInPrimarykey = false;
            DataTable tableList = null;
            DataTable fieldList = null;
            DataTable valueList = null;
            int fieldCount = 0;
            int rowCount = 0;
            int dataCount = 0;
            tableList = GetAllTable();
            foreach (DataRow table in tableList.Rows)
            {
                isInPrimarykey = false;
                createTmpTable.Remove(0, createTmpTable.Length);
                createField.Remove(0, createField.Length);
                createPrimarykey.Remove(0, createPrimarykey.Length);
                createRelationship.Remove(0, createRelationship.Length);
                createIndex.Remove(0, createIndex.Length);
                // Drops an existing user table of the same name first, so the script can run
                // against a database that already holds it.
                createTable.Append("IF EXISTS (SELECT * FROM sysobjects WHERE id = object_id(N'[dbo].[" + table["name"].ToString() + "]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) DROP TABLE [dbo].[" + table["name"].ToString() + "] \r \n");
                fieldList = GetFieldByTableName(table["name"].ToString());
                // dataCount is the column count, used so that the last column gets no trailing
                // comma.
                dataCount = fieldList.Rows.Count;
                fieldCount = 0;
                createTable.Append("CREATE TABLE dbo." + table["name"].ToString() + "(");
                // The Tmp_ copy gets the same columns and also the IDENTITY property. The main
                // table is created without it, so the INSERTs below can supply identity values
                // directly.
                createTmpTable.Append("CREATE TABLE dbo.Tmp_" + table["name"].ToString() + "(");
                foreach (DataRow field in fieldList.Rows)
                {
                    if (field["type"].ToString() == "nvarchar" || field["type"].ToString() == "nchar")
                    {
                        // max_length is in bytes and is -1 for MAX. Unicode types use two bytes
                        // per character, so 100 bytes becomes nvarchar(50).
                        if (int.Parse(field["length"].ToString()) == -1)
                        {
                            createTable.Append("[" + field["name"] + "] [" + field["type"] + "] (MAX) ");
                            createTmpTable.Append("[" + field["name"] + "] [" + field["type"] + "] (MAX) ");
                        }
                        else
                        {
                            createTable.Append("[" + field["name"] + "] [" + field["type"] + "] (" + int.Parse(field["length"].ToString()) / 2 + ") ");
                            createTmpTable.Append("[" + field["name"] + "] [" + field["type"] + "] (" + int.Parse(field["length"].ToString()) / 2 + ") ");
                        }
                    }
                    else if (field["type"].ToString() == "varchar" || field["type"].ToString() == "char" || field["type"].ToString() == "varbinary" || field["type"].ToString() == "binary")
                    {
                        // For single-byte and binary types the byte length is the declared length,
                        // so 20 gives varchar(20), while -1 gives MAX.
                        string len = int.Parse(field["length"].ToString()) == -1 ? "MAX" : field["length"].ToString();
                        createTable.Append("[" + field["name"] + "] [" + field["type"] + "] (" + len + ")");
                        createTmpTable.Append("[" + field["name"] + "] [" + field["type"] + "] (" + len + ")");
                    }
                    else
                    {
                        // Other types get no length here; decimal precision and scale are added
                        // just below, giving for example "[price] [decimal]  (18,2)".
                        createTable.Append("[" + field["name"] + "] [" + field["type"] + "] ");
                        createTmpTable.Append("[" + field["name"] + "] [" + field["type"] + "] ");
                    }
                    // Bracketed column list, used later to copy rows from the table into Tmp_ in
                    // matching order.
                    createField.Append("[" + field["name"] + "]");

                    if (field["type"].ToString() == "decimal")
                    {
                        createTable.Append(" (" + field["precision"].ToString() + "," + field["scale"].ToString() + ")");
                        createTmpTable.Append(" (" + field["precision"].ToString() + "," + field["scale"].ToString() + ")");
                    }
                    if (Convert.ToBoolean(field["is_nullable"]))
                    {
                        createTable.Append(" NULL");
                        createTmpTable.Append(" NULL");
                    }
                    else
                    {
                        createTable.Append(" NOT NULL");
                        createTmpTable.Append(" NOT NULL");
                    }
                    // In the Tmp_ table the identity always gets seed 1 and increment 1, whatever
                    // the source column used.
                    if (Convert.ToBoolean(field["is_identity"]))
                    {
                        isInPrimarykey = true;
                        createTmpTable.Append(" IDENTITY (1, 1)");
                    }
                    fieldCount++;
                    // With 3 columns, commas follow only the first and second, so the list ends
                    // cleanly at the ")" added after the loop.
                    if (fieldCount != dataCount)
                    {
                        createTable.Append(",");
                        createTmpTable.Append(",");
                        createField.Append(",");
                    }
                    // definition is DBNull when the column has no default, because the metadata
                    // query left-joins the default source. Constraints are named
                    // DF_<table>_<column> on the main table and DF_Tmp_<table>_<column> on the
                    // copy, so both sets can exist while the two tables coexist.
                    if (field["definition"] != DBNull.Value)
                    {
                        createIndex.Append("ALTER TABLE dbo." + table["name"].ToString() + " ADD CONSTRAINT DF_" + table["name"].ToString() + "_" + field["name"] + " DEFAULT " + field["definition"].ToString() + " FOR [" + field["name"] + "]\r \n");
                        createRelationship.Append("ALTER TABLE dbo.Tmp_" + table["name"].ToString() + " ADD CONSTRAINT DF_Tmp_" + table["name"].ToString() + "_" + field["name"] + " DEFAULT " + field["definition"].ToString() + " FOR [" + field["name"] + "]\r \n");
                    }
                }
                createTable.Append(")  ON [PRIMARY] \r \n");
                createTmpTable.Append(")  ON [PRIMARY] \r \n");
                // Default constraints are attached right after CREATE TABLE and before any INSERT.
                createTable.Append(createIndex.ToString());
                // Loads the whole table into memory at once.
                valueList = GetAllDataByTableName(table["name"].ToString());
                dataCount = fieldList.Rows.Count;
                foreach (DataRow value in valueList.Rows)
                {
                    // The INSERT has no column list, so values must follow column order. Both the
                    // CREATE TABLE and this loop walk fieldList in the order the metadata query
                    // sorted it.
                    createTable.Append("INSERT INTO " + table["name"].ToString());
                    createTable.Append(" VALUES (");
                    rowCount = 0;
                    foreach (DataRow field in fieldList.Rows)
                    {
                        rowCount++;
                        // The last column, where rowCount equals dataCount, gets no trailing
                        // comma.
                        if (rowCount != dataCount)
                        {
                            //对null值的处理。如果是null则不加上单引号（否则导出的数据字段中为字符串null）
                            if (value[field["name"].ToString()] == DBNull.Value)
                            {
                                createTable.Append("NULL" + ",");
                            }
                            else
                            {
                                // Every non-null value is written as a quoted string with embedded
                                // quotes doubled, for example O'Neil becomes 'O''Neil'; byte arrays
                                // are written as hex literals.
                                createTable.Append(SqlValue(value[field["name"].ToString()]) + ",");
                            }
                        }
                        else
                        {
                            // Same null and value handling as above, without the comma.
                            if (value[field["name"].ToString()] == DBNull.Value)
                            {
                                createTable.Append("NULL");
                            }
                            else
                            {
                                createTable.Append(SqlValue(value[field["name"].ToString()]));
                            }
                        }
                    }
                    createTable.Append(")\r \n");

                    // The size check runs only after a complete INSERT row. A volume therefore
                    // ends on a statement boundary, but it can run past 200000 characters by one
                    // row plus any table schema text appended since the last check.
                    if (createTable.Length > 200000)
                    {
                        // old holds the name the previous volume pointed to, which is the file
                        // this volume must be written under.
                        string tmp = tmpfilename;
                        string old = tmpnextfilename;
                        tmpfilename = strtmpname.Replace("{i}", iCount.ToString());
                        tmpnextfilename = strtmpname.Replace("{i}", (iCount + 1).ToString());
                        // First flush: writes _0 with the begin marker and a --@ line naming _1,
                        // and starts the list as "_0,_1".
                        if (iCount == 0)
                        {
                            string wholehtml = "--@" + tmpnextfilename + "\n" + createTable.ToString();
                            wholehtml = "--@Begin BackUp Data\n" + wholehtml;
                            System.IO.File.WriteAllText(System.Web.HttpContext.Current.Server.MapPath("../databak_fa1fb2/" + tmpfilename), wholehtml);
                            createTable = new StringBuilder();
                            strfilenamearr = tmpfilename + "," + tmpnextfilename;
                        }
                        else
                        {
                            // Later flushes: with iCount 1, old is _1 as named by _0, so this
                            // writes _1 headed by a pointer to _2 and appends _2 to the list.
                            strfilenamearr = strfilenamearr + "," + tmpnextfilename;
                            string wholehtml = "--@" + tmpnextfilename + "\n" + createTable.ToString();
                            System.IO.File.WriteAllText(System.Web.HttpContext.Current.Server.MapPath("../databak_fa1fb2/" + old), wholehtml);
                            createTable = new StringBuilder();
                        }
                        // iCount counts flushed volumes; after two flushes, the remaining text
                        // goes to _2.
                        iCount = iCount + 1;
                    }
                }
                // For identity tables, the rows inserted above are moved into Tmp_ with
                // IDENTITY_INSERT on, so their identity values are kept. The original is then
                // dropped and Tmp_ renamed to the table name, leaving a table that has the
                // identity property.
                if (isInPrimarykey)
                {
                    createTable.Append(createTmpTable.ToString());
                    createTable.Append(createRelationship.ToString());
                    createTable.Append("SET IDENTITY_INSERT dbo.Tmp_" + table["name"].ToString() + " ON\r \n");
                    // The copy runs only if the original has rows; TABLOCKX with HOLDLOCK holds an
                    // exclusive table lock for that statement.
                    createTable.Append("IF EXISTS(SELECT * FROM dbo." + table["name"].ToString() + ") EXEC('INSERT INTO dbo.Tmp_" + table["name"].ToString() + " (" + createField.ToString() + ") SELECT " + createField.ToString() + " FROM dbo." + table["name"].ToString() + " WITH (HOLDLOCK TABLOCKX)')\r \n");
                    createTable.Append("SET IDENTITY_INSERT dbo.Tmp_" + table["name"].ToString() + " OFF\r \n");
                    createTable.Append("DROP TABLE dbo." + table["name"].ToString() + "\r \n");
                    createTable.Append("EXECUTE sp_rename N'dbo.Tmp_" + table["name"].ToString() + "', N'" + table["name"].ToString() + "', 'OBJECT' \r \n");
                }
                createTable.Append("\r \n\r \n");
            }
            // With no flush at all, the whole script goes into the head _0 and an empty tail _1
            // ends the chain.
            if (iCount == 0)
            {
                // 只有一卷时也写成卷头 _0 加卷尾 _1，恢复页只接受卷头
                tmpnextfilename = strtmpname.Replace("{i}", "1");
                // Starts the list as "_0,_1", matching the two files written here and below.
                strfilenamearr = strtmpname.Replace("{i}", "0") + "," + tmpnextfilename;
                System.IO.File.WriteAllText(System.Web.HttpContext.Current.Server.MapPath("../databak_fa1fb2/" + strtmpname.Replace("{i}", "0")), "--@Begin BackUp Data\n--@" + tmpnextfilename + "\n" + createTable.ToString());
                createTable = new StringBuilder();
            }
            // The last volume is whatever the chain last pointed to, such as _2 after two flushes,
            // and it starts with the end marker.
            string whole =  "--@End BackUp Data\n" +   createTable.ToString();
            System.IO.File.WriteAllText(System.Web.HttpContext.Current.Server.MapPath("../databak_fa1fb2/" + tmpnextfilename), whole);
            //清理内存
            createTable = null;
            createTmpTable = null;
            createField = null;
            createPrimarykey = null;
            createRelationship = null;
            GC.Collect();
        }
        #endregion
        public int iCount = 0;
        public string RoundNum = string.Empty;
        public string filename = string.Empty;
        public string tmpfilename = string.Empty;
        public string tmpnextfilename = string.Empty;

        #region 用ms自带的函数进行空还创建测试。
        /// <summary>
        /// Creates a fixed two-column table dbo.Table_1 through DbHelper; SQL Server rejects this
        /// if that table already exists.
        /// </summary>
        private void Create()
        {
            string sql = "CREATE TABLE dbo.Table_1";
            sql += "(";
            sql += "id int NULL,";
            sql += "name nchar(10) NULL";
            sql += ")  ON [PRIMARY]";
            DbHelper.ExecuteNonQuery(sql);
        }

        private DataTable GetAllTable()
        {
            string sql;
            // A version string containing "2005" takes a query that also excludes sysdiagrams. Any
            // other string, including an empty one, takes the older xtype query.
            if (getSqlVersion().IndexOf("2005") != -1)
            {
                sql = "SELECT name FROM sysobjects WHERE (type = 'U') AND name <> 'sysdiagrams'";
            }
            else
            { 
                sql = "select name from sysobjects where xtype='u' and status>=0";
            }

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Returns one row per column with the names backup() reads: name, type, length,
        /// is_nullable, precision, scale, is_identity and definition. Both branches alias to these
        /// names and sort by column position.
        /// </summary>
        private DataTable GetFieldByTableName(string tablename)
        {
            string sql;
            // Calls getSqlVersion again, so each table costs an extra @@Version query.
            if (getSqlVersion().IndexOf("2005") != -1)
            {
                sql = "SELECT     col.name, col.column_id, st.name AS type, col.max_length AS length, col.is_nullable,col.[precision], col.scale, col.is_identity, defCst.definition";
                sql += " FROM         sys.columns AS col LEFT OUTER JOIN";
                sql += " sys.types AS st ON st.user_type_id = col.user_type_id LEFT OUTER JOIN";
                sql += " sys.types AS bt ON bt.user_type_id = col.system_type_id LEFT OUTER JOIN";
                sql += " sys.objects AS robj ON robj.object_id = col.rule_object_id AND robj.type = 'R' LEFT OUTER JOIN";
                sql += " sys.objects AS dobj ON dobj.object_id = col.default_object_id AND dobj.type = 'D' LEFT OUTER JOIN";
                // This join supplies definition, or NULL for columns without a default constraint.
                sql += " sys.default_constraints AS defCst ON defCst.parent_object_id = col.object_id AND defCst.parent_column_id = col.column_id LEFT OUTER JOIN";
                sql += " sys.identity_columns AS idc ON idc.object_id = col.object_id AND idc.column_id = col.column_id LEFT OUTER JOIN";
                sql += " sys.computed_columns AS cmc ON cmc.object_id = col.object_id AND cmc.column_id = col.column_id LEFT OUTER JOIN";
                sql += " sys.fulltext_index_columns AS ftc ON ftc.object_id = col.object_id AND ftc.column_id = col.column_id LEFT OUTER JOIN";
                sql += " sys.xml_schema_collections AS xmlcoll ON xmlcoll.xml_collection_id = col.xml_collection_id";
                // The name goes inside a string literal, so apostrophes are doubled.
                sql += " WHERE     (col.object_id = OBJECT_ID(N'dbo." + tablename.Replace("'", "''") + "'))";
                sql += " ORDER BY col.column_id";
            }
            else
            {
                // On this path, precision, scale and identity come from COLUMNPROPERTY, and the
                // default text comes from syscomments through cdefault.
                sql = "SELECT a.name,a.colorder,b.name as type,a.length,a.isnullable as is_nullable,COLUMNPROPERTY(a.id,a.name,'PRECISION') as [precision],COLUMNPROPERTY(a.id,a.name,'Scale') as scale,COLUMNPROPERTY(   a.id,a.name,'IsIdentity') as is_identity,e.text as definition  ";
                sql += "FROM   syscolumns   a   ";
                sql += "left   join   systypes   b   on   a.xtype=b.xusertype   ";
                sql += "inner   join   sysobjects   d   on   a.id=d.id     and   d.xtype='U'   and     d.name<>'dtproperties'   ";
                sql += "left   join   syscomments   e   on   a.cdefault=e.id   ";
                sql += "left   join   sysproperties   g   on   a.id=g.id   and   a.colid=g.smallid       ";
                sql += "left   join   sysproperties   f   on   d.id=f.id   and   f.smallid=0   ";
                sql += "where   d.name='" + tablename.Replace("'", "''") + "' ";
                sql += "order by a.colorder";
            }
            return DbHelper.ExecuteDataTable(sql);
        }

        private DataTable GetAllDataByTableName(string tablename)
        {
            // The name is bracketed and any ] doubled, so a]b becomes [a]]b].
            string sql = "SELECT * FROM [" + tablename.Replace("]", "]]") + "]";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Turns a non-null column value into a SQL literal; the caller handles DBNull before
        /// calling.
        /// </summary>
        private static string SqlValue(object v)
        {
            byte[] bytes = v as byte[];
            if (bytes != null)
            {
                // Bytes 0A and FF give the BitConverter text "0A-FF" and the literal 0x0AFF.
                return "0x" + BitConverter.ToString(bytes).Replace("-", "");
            }
            // Other values use their default ToString text, so dates and numbers appear inside
            // quotes in the server's current culture format.
            return "'" + v.ToString().Replace("'", "''") + "'";
        }
        #endregion
        #region 复制Acess备份文件
        /// <summary>
        /// 复制Acess备份文件
        /// </summary>
        private void AccessBaseCopy()
        {
            // Random.Next excludes the upper bound, so Num ranges from 1000 to 9998.
            Random ran = new Random();
            int Num = ran.Next(1000, 9999);
            string Bkfilename = "Access_" + DateTime.Now.ToString("yyyyMMdd") + "_" + Num + ".config";
            string source = Server.MapPath("../database/#v5shopdb.config");
            string dest = Server.MapPath("../database/backup/") + Bkfilename;
            // Overwrite is true, so a name clash with an earlier copy from the same day replaces
            // that copy.
            System.IO.File.Copy(source, dest, true);
            // Shows a success message with a link back to this page.
            BrineRio.Common.utils.ShowSuccess(Resources.Resource.ReturnList, "Data_DataBase_Backup.aspx");
        }

        /// <summary>
        /// 读取配置文件判断是否为Access数据库
        /// </summary>
        private string AccessLoad()
        {
            // Reads the Dbtype element under BaseConfigInfo in the site config. If that node is
            // missing, xNode is null and the InnerText access throws.
            string xmlFile = Server.MapPath("../BrineRio.Config");
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            // With no resolver, external resources referenced from the XML are not fetched while
            // loading.
            xml.XmlResolver = null;
            xml.Load(xmlFile);
            System.Xml.XmlNode xNode;
            xNode = xml.SelectSingleNode("BaseConfigInfo/Dbtype");
            return xNode.InnerText;
        }
        #endregion

        protected void btnBackUp_Click(object sender, EventArgs e)
        {
            string type = string.Empty;
            type = AccessLoad();
            // Only the exact text "Access" selects the file copy; any other value takes the SQL
            // Server path.
            if (type == "Access")
            {
                // Creates the backup folder if it is missing, before the copy.
                string Bkpath = Server.MapPath("../database/backup");
                bool uploadExist = System.IO.Directory.Exists(Bkpath);
                if (!uploadExist)
                {
                    System.IO.Directory.CreateDirectory(Bkpath);
                }
                AccessBaseCopy();
            }
            else
            {
                /***下面是MSSQLSERVER的备份代码******/
                lblResult.Text = "";
                // Fills {RoundNum} with nine random characters seeded by the current second,
                // leaving {i} for backup().
                strtmpname = filename.Replace("{RoundNum}", GetRandNum(DateTime.Now.Second).ToString());
                // CreateDirectory does nothing if the folder exists; it must exist before backup()
                // writes volumes there.
                System.IO.Directory.CreateDirectory(Server.MapPath("../databak_fa1fb2/"));
                backup();
                lblResult.Visible = true;
                lblResult.Text = lblBakText2.Text;
                // Builds one link per volume in chain order, each labelled with lblBakText
                // followed by its index from 0.
                string[] tmpfilename = strfilenamearr.Split(',');
                int i = 0;
                while (i < tmpfilename.Length)
                {
                    lblResult.Text += lblBakText.Text.Trim() + i + "：<a href=../databak_fa1fb2/" + tmpfilename[i] + " target=_blank>" + tmpfilename[i] + "</a><br/>";
                    i = i + 1;
                }
                //增加一个备份包的连接
                string rarname = string.Empty;
                // The zip name drops the "_{i}.txt" suffix, giving backup<yyMMdd>_<tag>_bak.zip
                // under the temp folder.
                rarname = "../temp/" + strtmpname.Replace("_{i}.txt", "") + "_bak.zip";
                // Zips the whole backup directory into that temp path, then a download link is
                // added below the volume links.
                ZipClass.Zip(System.Web.HttpContext.Current.Server.MapPath("../databak_fa1fb2/"), System.Web.HttpContext.Current.Server.MapPath(rarname), "");
                lblResult.Text += "<br><br><a href='" + rarname + "' target='_blank' style='font-size:16px;font-weight:bold;'>备份压缩包下载</a>";
            }
        }
        #region 获得随机数
        /// <summary>
        /// 获得随机数
        /// </summary>
        /// <param name="seed"></param>
        /// <returns></returns>
        private string GetRandNum(int seed)
        {
            // Builds a nine-character tag from cryptographic random bytes, offset by the seed.
            string R_Num = string.Empty;
            System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create();
            byte[] buffer = new byte[4];
            for (int i = 0; i < 9; i++)
            {
                rng.GetBytes(buffer);
                // Masking off the sign bit makes num non-negative.
                int num = BitConverter.ToInt32(buffer, 0) & int.MaxValue;
                char code;
                // An even num gives a digit from (num - seed) % 10, an odd one a letter from (num
                // - seed) % 26, lowercased. For example, num 1234 with seed 4 gives '0', and num
                // 27 with seed 0 gives 'b'.
                if (num % 2 == 0) code = (char)('0' + (char)(((num - seed) % 10)));
                else code = (char)('A' + (char)(((num - seed) % 26)));
                R_Num += code.ToString().ToLower();
            }
            return R_Num;
        }
        #endregion
        /// <summary>
        /// 获取数据库版本
        /// </summary>
        /// <returns></returns>
        private string getSqlVersion()
        {
            // Returns the @@Version text, or an empty string when no row comes back. GetAllTable
            // and GetFieldByTableName treat an empty string as the non-2005 path.
            DataTable dt = DbHelper.ExecuteDataTable("select @@Version as ver");//获得数据库版本信息
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["ver"].ToString();//返回数据库版本值
            }
            else
            {
                return "";
            }
        }
    }
}
