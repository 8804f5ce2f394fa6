/*
 * Repairs the configured database from the admin page. For an Access database it compacts the data
 * file through the JRO COM engine. For SQL Server it reads RepairList.config and restores missing
 * identity columns and primary keys. btnRepair_Click drives the flow: AccessLoad picks the branch,
 * then for each configured table a catalog query checks the table, with getSqlVersion choosing
 * between the sys.* views and the older sys* tables, and AddIdentity or AddTablePK is called when
 * the check finds nothing. AddIdentity rebuilds a table through a Tmp_ copy whose column layout
 * comes from GetFieldByTableName, and every repair made is counted for the result label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.IO;
using System.Data.SqlClient;
using BrineRio.Web.UI;
using System.Runtime.InteropServices;
using BrineRio.Data;
using System.Reflection;

namespace BrineRio.Admin
{
    public partial class Data_DataBase_Repair : AdminPage
    {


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


        /// <summary>
        /// Nothing is prepared on load; all the work happens in btnRepair_Click.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

      
        /// <summary>
        /// 加载配置文件
        /// </summary>
        /// <returns></returns>
        private string AccessLoad()
        {


            // Returns the text of the Dbtype element in BrineRio.Config one directory above the
            // page, unchanged, so callers compare it exactly, for example with "Access". If the
            // element is missing, SelectSingleNode returns null and reading InnerText throws.
            string xmlFile = Server.MapPath("../BrineRio.Config");

            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.Load(xmlFile);

            XmlNode xmlNode = null;

            xmlNode = xmlDoc.SelectSingleNode("BaseConfigInfo/Dbtype");
            string Dbtype = xmlNode.InnerText;

            return Dbtype;


        }

        /// <summary>
        /// 修复数据库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRepair_Click(object sender, EventArgs e)
        {

            // Access databases are only compacted; the identity and key checks below run only for
            // SQL Server. The success text is set once CompactAccessDB returns without throwing.
            if ( AccessLoad() == "Access")
            {
                this.CompactAccessDB();
                this.lblRepair.Text = "数据库修复成功！";
                return;
            }


           
            // iBool counts the repairs made by both loops and decides which message is shown at
            // the end.
            string sSql = string.Empty;
            int iBool = 0;
            //循环检查自增主键
            XmlDocument doc = new XmlDocument();
            // RepairList.config lists tables under BrineRio/Primary for identity columns and under
            // BrineRio/Key for primary keys. Entries without both a Name and a Column attribute
            // are skipped.
            string xmlFile = Server.MapPath("../config/RepairList.config");
            doc.Load(xmlFile);
            if (doc == null) { return; }
            // Each child of BrineRio/Primary names a table and the column that must be an identity
            // column.
            XmlNode baseNode = doc.SelectSingleNode("BrineRio/Primary");
            foreach (XmlNode node in baseNode.ChildNodes)
            {
                if (node.Attributes["Name"] != null && node.Attributes["Column"] != null)
                {
                    string name = node.Attributes["Name"].Value;
                    string column = node.Attributes["Column"].Value;

                    // getSqlVersion is queried again on every entry. A version string containing
                    // "2005" selects the sys.columns view with is_identity; any other string falls
                    // back to syscolumns, where a status of exactly 0x80 is taken as an identity
                    // column.
                    if (getSqlVersion().IndexOf("2005") != -1)
                    {

                        sSql = @"  SELECT     COUNT(*) ";
                        sSql += @" FROM       sys.columns ";
                        sSql += @" WHERE      object_id = object_id('" + name + @"') AND name = '" + column + @"' AND is_identity = 1";

                    }
                    else
                        sSql = @"select count(*) from syscolumns where id=object_id(N'" + name + @"') and status=0x80 and name='" + column + "'";


                    // ExecuteString returns the count as text, so only the exact string "0"
                    // triggers a repair.
                    string s = DbHelper.ExecuteString(sSql);

                    if (s == "0")
                    {

                        // AddIdentity rebuilds the whole table, so each repair copies all of the
                        // table's rows once.
                        AddIdentity(name, column);
                        iBool++;
                    }
                }
            }




            //循环检查是否具有主键约束
            baseNode = doc.SelectSingleNode("BrineRio/Key");
            // Each child of BrineRio/Key names a table that must have a primary key, and the
            // column to build one on.
            foreach (XmlNode node in baseNode.ChildNodes)
            {
                if (node.Attributes["Name"] != null && node.Attributes["Column"] != null)
                {
                    string name = node.Attributes["Name"].Value;
                    string column = node.Attributes["Column"].Value;



                    if (getSqlVersion().IndexOf("2005") != -1)
                    {

                        // Both branches accept any primary key on the table, whatever its name.
                        sSql = @" SELECT COUNT(*) FROM sys.all_objects WHERE type='pk' AND parent_object_id = object_id(N'" + name + "')";
                    }
                    else
                        sSql = @"select count(*) from sysobjects where xtype='PK' and parent_obj=object_id(N'" + name + @"')";



                    string s = DbHelper.ExecuteString(sSql);

                    if (s == "0")
                    {

                        // Runs only when the catalog shows no primary key at all on the table.
                        AddTablePK(name, column);
                        iBool++;
                    }
                }
            }



            // For example, two identity repairs and one key repair leave iBool at 3, and the
            // message reports three errors fixed.
            if (iBool > 0)
            {
                lblRepair.Text = "数据库修复成功，共修复了" + iBool + "个错误！";
            }
            else
            {
                lblRepair.Text = "数据库修复成功，没有检查到错误！";
            }
        }

        /// <summary>
        /// 压缩AccessDB数据库
        /// </summary>
        public void CompactAccessDB()
        {

            // Compacts into temp.db beside the data file, then deletes the original and moves the
            // copy into its place. The delete has to come first because File.Move throws if the
            // destination exists. If CompactDatabase throws, neither file operation runs and the
            // original file stays in place.
            string dp = string.Empty;

            string DataSource = Server.MapPath("../database/#v5shopdb.config");
            dp = Server.MapPath("../database/temp.db");
            
            string Connstr = "Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source = " + DataSource;
            // The engine is late-bound by ProgID, so the JRO COM component must be registered on
            // the server; an unregistered ProgID gives a null Type and CreateInstance throws.
            object objJetEngine = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
            // The first argument opens the source file and the second describes the destination;
            // Engine Type=5 asks Jet for its 4.x file format.
            object[] objArgs = new object[] { Connstr, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dp + ";Jet OLEDB:Engine Type=5" };
            objJetEngine.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, objJetEngine, objArgs);
            File.Delete(DataSource);
            File.Move(dp, DataSource);
            // Releases the COM reference at once instead of waiting for the garbage collector to
            // free the runtime wrapper.
            Marshal.ReleaseComObject(objJetEngine);//释放掉objJetEngine
            objJetEngine = null;
        }

        /// <summary>
        /// 添加表主键
        /// </summary>
        /// <param name="name"></param>
        /// <param name="column"></param>
        private void AddTablePK(string name, string column)
        {
            // Adds the key with a single ALTER TABLE; SQL Server rejects it when the column allows
            // NULLs or holds duplicate values.
            string sSql = string.Empty;

            // The constraint is named PK_<table>; for example, table Orders gives PK_Orders.
            sSql = "ALTER TABLE " + name + " ADD CONSTRAINT PK_" + name + " PRIMARY KEY (" + column + ")";
            DbHelper.ExecuteNonQuery(sSql);

        }
        /// <summary>
        /// 创建主键自增字段
        /// </summary>
        /// <param name="name"></param>
        /// <param name="column"></param>
        private void AddIdentity(string name, string column)
        {
            // Rebuilds the table with the given column as IDENTITY(1,1). Tmpstr collects the
            // script that is run: it drops any existing Tmp_<name>, creates Tmp_<name> with the
            // same columns, adds the defaults, copies every row with IDENTITY_INSERT on, drops the
            // original and renames the copy. The pieces are separated by a "\r \n" marker so that
            // the final loop can run them one by one.
            StringBuilder str = new StringBuilder();
            StringBuilder Tmpstr = new StringBuilder();
            StringBuilder Alterstr = new StringBuilder();
            StringBuilder ConverColumn = new StringBuilder();
            StringBuilder O_DefaultStr = new StringBuilder();
            StringBuilder Tmp_DeaultStr = new StringBuilder();
            bool isBool = false;
            DataTable tbColumn = null;
            DataTable tbData = null;
            DataTable tbIndex = null;
            int k = 0, j = 0, l = 0;
            isBool = false;
            Tmpstr.Remove(0, Tmpstr.Length);
            ConverColumn.Remove(0, ConverColumn.Length);
            O_DefaultStr.Remove(0, O_DefaultStr.Length);
            Tmp_DeaultStr.Remove(0, Tmp_DeaultStr.Length);
            // Dropping any existing Tmp_<name> first keeps the CREATE TABLE below from failing on
            // a name clash.
            Tmpstr.Append("IF EXISTS (SELECT * FROM sysobjects WHERE id = object_id(N'[dbo].[Tmp_" + name + "]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) DROP TABLE [dbo].[Tmp_" + name + "] \r \n");



            // j holds the column count, and k counts columns written so far, so a comma goes
            // between columns but not after the last one.
            tbColumn = GetFieldByTableName(name);
            j = tbColumn.Rows.Count;
            k = 0;
            str.Append("CREATE TABLE dbo." + name + "(");
            Tmpstr.Append("CREATE TABLE dbo.Tmp_" + name + "(");
            foreach (DataRow dr in tbColumn.Rows)
            {

                // Only char, varchar, nchar, nvarchar, binary and varbinary get a length. Every
                // other type is written by name alone.
                if (dr["type"].ToString() != "char" && dr["type"].ToString() != "varchar" && dr["type"].ToString() != "nvarchar" && dr["type"].ToString() != "nchar" && dr["type"].ToString() != "binary" && dr["type"].ToString() != "varbinary")
                {

                    str.Append("[" + dr["name"] + "] [" + dr["type"] + "]");
                    Tmpstr.Append("[" + dr["name"] + "] [" + dr["type"] + "]");
                }
                else
                {

                    // A length of -1 is how the catalog reports the (MAX) forms such as
                    // varchar(max) and nvarchar(max).
                    if (int.Parse(dr["length"].ToString()) == -1)
                    {

                        str.Append("[" + dr["name"] + "] [" + dr["type"] + "] (MAX) ");
                        Tmpstr.Append("[" + dr["name"] + "] [" + dr["type"] + "] (MAX) ");
                    }
                    else
                    {
                        // The catalog length is in bytes, so nchar and nvarchar are halved to
                        // characters; for example, nvarchar(50) reports 100 and is written back as
                        // (50).
                        str.Append("[" + dr["name"] + "] [" + dr["type"] + "] (" + (dr["type"].ToString() == "nchar" || dr["type"].ToString() == "nvarchar" ? int.Parse(dr["length"].ToString()) / 2 : int.Parse(dr["length"].ToString())) + ") ");
                        Tmpstr.Append("[" + dr["name"] + "] [" + dr["type"] + "] (" + (dr["type"].ToString() == "nchar" || dr["type"].ToString() == "nvarchar" ? int.Parse(dr["length"].ToString()) / 2 : int.Parse(dr["length"].ToString())) + ") ");
                    }
                }
                // ConverColumn builds the bracketed column list used on both sides of the INSERT
                // ... SELECT; an explicit list is required while IDENTITY_INSERT is on.
                ConverColumn.Append("[" + dr["name"] + "]");




                // Decimal and numeric get their precision and scale after the type name, for
                // example [decimal] (18,2).
                if (dr["type"].ToString() == "decimal" || dr["type"].ToString() == "numeric")
                {

                    str.Append(" (" + dr["precision"].ToString() + "," + dr["scale"].ToString() + ")");
                    Tmpstr.Append(" (" + dr["precision"].ToString() + "," + dr["scale"].ToString() + ")");


                }

                // The value is compared with the text forms of a bit value, "True", and of an
                // integer, "1".
                if (dr["is_nullable"].ToString() == "True" || dr["is_nullable"].ToString() == "1")
                {
                    str.Append(" NULL");
                    Tmpstr.Append(" NULL");
                }
                else
                {

                    str.Append(" NOT NULL");
                    Tmpstr.Append(" NOT NULL");
                }

                // The target column, and any column already marked identity, gets IDENTITY(1,1) in
                // the copy only.
                if (dr["is_identity"].ToString() == "True" || dr["name"].ToString() == column)
                {
                    isBool = true;
                    Tmpstr.Append(" IDENTITY (1, 1)");
                }
                // For example, with three columns commas follow the first and second columns, and
                // k reaches j on the third.
                k++;
                if (k != j)
                {
                    str.Append(",");
                    Tmpstr.Append(",");
                    ConverColumn.Append(",");
                }

                // Each column default is recreated as a named constraint. On the copy, column
                // Price of table Orders gives DF_Tmp_Orders_Price, and the name keeps the Tmp_
                // prefix after the rename at the end.
                if (dr["definition"] != DBNull.Value)
                {
                    O_DefaultStr.Append("ALTER TABLE dbo." + name + " ADD CONSTRAINT DF_" + name + "_" + dr["name"] + " DEFAULT " + dr["definition"].ToString() + " FOR [" + dr["name"] + "]\r \n");
                    Tmp_DeaultStr.Append("ALTER TABLE dbo.Tmp_" + name + " ADD CONSTRAINT DF_Tmp_" + name + "_" + dr["name"] + " DEFAULT " + dr["definition"].ToString() + " FOR [" + dr["name"] + "]\r \n");
                }
            }
            // Both CREATE TABLE statements place the table on the PRIMARY filegroup and end with
            // the statement marker.
            str.Append(")  ON [PRIMARY] \r \n");
            Tmpstr.Append(")  ON [PRIMARY] \r \n");
            str.Append(O_DefaultStr.ToString());
            //获取数据
            tbData = GetAllDataByTableName(name);
            j = tbColumn.Rows.Count;




            foreach (DataRow dr in tbData.Rows)
            {
                str.Append("INSERT INTO " + name);
                str.Append(" VALUES (");
                l = 0;
                foreach (DataRow rd in tbColumn.Rows)
                {
                    l++;
                    if (l != j)
                    {
                        if (dr[rd["name"].ToString()] == DBNull.Value)
                        {
                            str.Append("NULL,");
                        }
                        else
                        {
                            str.Append("'" + dr[rd["name"].ToString()].ToString().Replace("'", "''") + "',");
                        }


                    }
                    else
                    {
                        if (dr[rd["name"].ToString()] == DBNull.Value)
                        {
                            str.Append("NULL");
                        }
                        else
                        {
                            str.Append("'" + dr[rd["name"].ToString()].ToString().Replace("'", "''") + "'");
                        }

                    }


                }
                str.Append(")\r \n");

            }



            str.Append(Tmpstr.ToString());
            str.Append(Tmp_DeaultStr.ToString());
            // The default constraints follow the CREATE TABLE, so they attach to a copy that
            // already exists.
            Tmpstr.Append(Tmp_DeaultStr.ToString());
            // IDENTITY_INSERT must be on for the copy to supply explicit identity values, which
            // keeps existing key values. This piece has no marker, so it runs in the same command
            // as the copy statement that follows.
            Tmpstr.Append("SET IDENTITY_INSERT dbo.Tmp_" + name + " ON ");
            // IF EXISTS skips the copy for an empty table, and TABLOCKX with HOLDLOCK keeps the
            // source exclusively locked while its rows are read.
            Tmpstr.Append("IF EXISTS(SELECT * FROM dbo." + name + ") EXEC('INSERT INTO dbo.Tmp_" + name + " (" + ConverColumn.ToString() + ") SELECT " + ConverColumn.ToString() + " FROM dbo." + name + " WITH (HOLDLOCK TABLOCKX)')\r \n");
            Tmpstr.Append("SET IDENTITY_INSERT dbo.Tmp_" + name + " OFF\r \n");
            Tmpstr.Append("DROP TABLE dbo." + name + "\r \n");
            // sp_rename gives the copy the original table name; it is the last piece and ends
            // without a marker.
            Tmpstr.Append("EXECUTE sp_rename N'dbo.Tmp_" + name + "', N'" + name + "', 'OBJECT'");

          

            str.Append("\r \n\r \n");

            // The pattern is carriage return, space, newline. Splitting on it yields the drop, the
            // create, each default, the ON-plus-copy command, OFF, the drop of the original and
            // the rename.
            string[] split = Regex.Split(Tmpstr.ToString(), @"\r \n");

            for (int i = 0; i < split.Length; i++)
            {
                // The pieces run in script order, so the original table is dropped only after the
                // copy command has run.
                DbHelper.ExecuteNonQuery(split[i]);
            }

        }

        /// <summary>
        /// 获取表结构信息
        /// </summary>
        /// <param name="tablename"></param>
        /// <returns></returns>
        private DataTable GetFieldByTableName(string tablename)
        {

            string sSql;
            // Both branches return one row per column in column order with the same column names,
            // which AddIdentity reads: name, type, length, is_nullable, precision, scale,
            // is_identity and definition (the default expression). The older branch reads the
            // default text from syscomments and reports is_nullable and is_identity as integers.
            if (getSqlVersion().IndexOf("2005") != -1)
            {

                sSql = @"SELECT     col.name, col.column_id, st.name AS type, col.max_length AS length, col.is_nullable,col.[precision], col.scale, col.is_identity, defCst.definition";
                sSql += @" FROM         sys.columns AS col LEFT OUTER JOIN";
                sSql += @" sys.types AS st ON st.user_type_id = col.user_type_id LEFT OUTER JOIN";
                sSql += @" sys.types AS bt ON bt.user_type_id = col.system_type_id LEFT OUTER JOIN";
                sSql += @" sys.objects AS robj ON robj.object_id = col.rule_object_id AND robj.type = 'R' LEFT OUTER JOIN";
                sSql += @" sys.objects AS dobj ON dobj.object_id = col.default_object_id AND dobj.type = 'D' LEFT OUTER JOIN";
                sSql += @" sys.default_constraints AS defCst ON defCst.parent_object_id = col.object_id AND defCst.parent_column_id = col.column_id LEFT OUTER JOIN";
                sSql += @" sys.identity_columns AS idc ON idc.object_id = col.object_id AND idc.column_id = col.column_id LEFT OUTER JOIN";
                sSql += @" sys.computed_columns AS cmc ON cmc.object_id = col.object_id AND cmc.column_id = col.column_id LEFT OUTER JOIN";
                sSql += @" sys.fulltext_index_columns AS ftc ON ftc.object_id = col.object_id AND ftc.column_id = col.column_id LEFT OUTER JOIN";
                sSql += @" sys.xml_schema_collections AS xmlcoll ON xmlcoll.xml_collection_id = col.xml_collection_id";
                // This branch matches the table only in the dbo schema; the older branch matches
                // the name among all user tables.
                sSql += @" WHERE     (col.object_id = OBJECT_ID(N'dbo." + tablename + "'))";
                sSql += @" ORDER BY col.column_id";


            }
            else
                sSql = "SELECT a.name,a.colorder,b.name as type,a.length,a.isnullable as is_nullable,COLUMNPROPERTY(a.id,a.name,'PRECISION') as [precision],COLUMNPROPERTY(a.id,a.name,'Scale') as scale,"
                          + "COLUMNPROPERTY(   a.id,a.name,'IsIdentity') as is_identity,"
                          + "e.text as definition  "
                          +

                          "FROM   syscolumns   a   "
                          + "left   join   systypes   b   on   a.xtype=b.xusertype   "
                          +
                          "inner   join   sysobjects   d   on   a.id=d.id     and   d.xtype='U'   and     d.name<>'dtproperties'   "
                          +
                          "left   join   syscomments   e   on   a.cdefault=e.id   "
                          +
                          "where   d.name='" + tablename + "' "
                          +

                          "order by a.colorder";

            return DbHelper.ExecuteDataTable(sSql);

        }
        /// <summary>
        /// Reads every row of the table with SELECT *; the table name is placed into the statement
        /// as given.
        /// </summary>
        private DataTable GetAllDataByTableName(string tablename)
        {
            string sSql = "SELECT * FROM " + tablename;
            return DbHelper.ExecuteDataTable(sSql);

        }
        /// <summary>
        /// 获取SQL版本
        /// </summary>
        /// <returns></returns>
        private string getSqlVersion()
        {

            // Returns the @@Version text, or an empty string when no row comes back. Callers only
            // search it for "2005", so an empty string takes the older-catalog branch.
            DataTable tbV = DbHelper.ExecuteDataTable("select @@Version as ver");
            if (tbV.Rows.Count > 0)
            {
                return tbV.Rows[0]["ver"].ToString();
            }
            else
            {
                return "";
            }
        }


    }
}
