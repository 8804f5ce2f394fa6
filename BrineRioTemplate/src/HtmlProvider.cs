/*
 * Renders pages of the running site into static HTML files. Create reads the current request's
 * scheme and host. CreateHtml then takes the rows from gethtmlover and hands each one to
 * CreateList, which fetches the row's url over HTTP and saves the page under the html folder;
 * CreateHtml then marks the row with UpdateHtml. Before saving, CreateList passes each page
 * through AspxToHtml, which rewrites links using the rules in config/role.xml. Every step reads
 * HttpContext.Current, so it must run inside a web request, and VirtualPath should be set before
 * Create.
 */
using System;
using System.IO;
using System.Web;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Net;
using System.Text;
using System.Xml;
using System.Data;
using BrineRio.Data;

namespace BrineRio.Template
{
    // 生成静态页面的类
    public class HtmlProvider
    {
        private string m_weburl = string.Empty;
        private string m_path = string.Empty;
        private string m_virtualpath = string.Empty;  //虚拟路径
        private string m_tpl = string.Empty;
        /// <summary>
        /// 构造函数
        /// </summary>
        public HtmlProvider()
        {
        }

        /// <summary>
        /// 创建静态页面
        /// </summary>
        public void Create()
        {
            // Groups[0] is the whole match, so the trailing slash is kept.
            m_weburl = System.Text.RegularExpressions.Regex.Match(System.Web.HttpContext.Current.Request.Url.ToString(), "https?:\\/\\/([^\\/]*)\\/").Groups[0].ToString();
            m_path = System.Web.HttpContext.Current.Server.MapPath("/" + m_virtualpath+"html/");
            CreateHtml();
        }

        //查询需要生成静态页面的记录----2008/3/7 加入文件替换
        private void CreateHtml()
        {
            string urls = m_weburl;
            string s = m_virtualpath + "/";
            DataTable htmls = null;
            int num = 0; //每次生成页面个数
            int r = 1500; //查询次数
            IDataProvider db =DatabaseProvider.GetInstance();
            htmls = db.gethtmlover();

            // Physical site folder; pages go to its html subfolder, and if that folder is missing
            // the write fails and the row is skipped.
            string filename = HttpContext.Current.Server.MapPath("/" + m_virtualpath);
            //生成页面
            foreach (DataRow dr in htmls.Rows)
            {
                // A failed fetch or write skips the row without calling UpdateHtml, so the row
                // stays pending and does not count toward the limit.
                if (!CreateList(m_weburl+m_virtualpath + dr["url"].ToString(), filename + "html/" + dr["html"].ToString())) continue;
                if (dr["url"].ToString() == ("index.aspx"))
                {
                    // The home page is also copied to the site root, overwriting any earlier copy
                    // there.
                    File.Copy(filename + "html/" + dr["html"].ToString(), filename + dr["html"].ToString(), true);

                }
                //生成后，把数据的html字段设置为创建的html文件名
                db.UpdateHtml(dr["id"].ToString());
                
                num++;
                // At most r (1500) pages are written per call; the loop ends once that count is
                // reached.
                if (num >= r)
                {
                    if (db.gethtmlcount() == 0)
                    {
                        break;
                    }
                    break;
                }
            }

        }


        /// <summary>
        /// 生成HTML
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="fna">文件名</param>
        /// <returns></returns>
        private bool CreateList(string url, string fna)
        {
            bool b;
            string strHtml;
            StreamReader read = null;
            StreamWriter write = null;
            // Reading and writing both use UTF-8, so a page sent in another charset is still
            // decoded as UTF-8.
            Encoding encodingType = Encoding.GetEncoding("utf-8");
            WebRequest request = null;
            WebResponse response = null;
            //创建对本地页面的请求
            request = WebRequest.Create(url);
            try
            {
                //接受对本地页面请求的回应
                response = request.GetResponse();
                //读取这个回应的内容
                read = new StreamReader(response.GetResponseStream(), encodingType);
                //将读取到的内容存储到一个字符串中！
                strHtml = read.ReadToEnd();
            }
            catch (Exception ee)
            {
                // A failed fetch leaves the target file untouched and reports failure.
                strHtml = "";
                if (read != null) read.Close();
                if (response != null) response.Close();
                return false;
            }

            // Links are rewritten before the file is opened, so an exception from AspxToHtml, such
            // as an unreadable role.xml, leaves CreateList instead of returning false.
            strHtml = AspxToHtml(strHtml);
            // The target file is overwritten rather than appended to.
            try
            {
                // 创建一个htm文件
                write = new StreamWriter(fna, false, encodingType);
                // 写入
                write.Write(strHtml);
                write.Flush();
                b = true;
            }
            catch (Exception ew)
            {
                b = false;
            }
            finally
            {
                // 关闭连接
                if (read != null) read.Close();
                if (response != null) response.Close();
                if (write != null) write.Close();
            }
            return b;
        }

        /// <summary>
        /// 改变静态页面中的连接地址
        /// </summary>
        /// <param name="strHtml">静态页面内容</param>
        /// <returns>改变后的静态页面内容</returns>
        //文件替换代码段
        public string AspxToHtml(string strHtml)
        {
            // Recomputed here because AspxToHtml is public and may be called without Create; this
            // also resets m_path to the site root, without html/.
            m_weburl = System.Text.RegularExpressions.Regex.Match(System.Web.HttpContext.Current.Request.Url.ToString(), "https?:\\/\\/([^\\/]*)\\/").Groups[0].ToString();
            m_path = System.Web.HttpContext.Current.Server.MapPath("/" + m_virtualpath);

            XmlDocument doc = new XmlDocument() ;
            doc.Load(m_path+"config/role.xml"); 
            // Index 1 takes the document's second node, which is the root element when one node,
            // such as the XML declaration, comes before it.
            XmlNode node = doc.ChildNodes[1];

            for(int j=0;j<node.ChildNodes.Count;j++)
            {
                // In each rule, child 0 selects the mode, child 3 holds the search text or pattern
                // and child 4 the replacement file name; rules run in file order, each on the
                // output of the one before.
                if(node.ChildNodes[j].ChildNodes[0].InnerText=="none")
                {
                    // Every literal occurrence is replaced, e.g. "index.aspx" with target
                    // "index.html" becomes "html/index.html".
                    strHtml = strHtml.Replace(node.ChildNodes[j].ChildNodes[3].InnerText,"html/"+node.ChildNodes[j].ChildNodes[4].InnerText);
                }
                else
                {
                    // Each match is replaced at its own position, and group 1 fills {0} in the
                    // target, for example "list.aspx?id=5" with "list_{0}.html" gives "html/list_5.html".
                    string target = node.ChildNodes[j].ChildNodes[4].InnerText;
                    // If the pattern has no capture group, Groups[1] is empty and {0} is filled
                    // with an empty string.
                    strHtml = new Regex(""+node.ChildNodes[j].ChildNodes[3].InnerText).Replace(strHtml, delegate(Match ma) { return "html/"+ string.Format(target, ma.Groups[1].ToString()); });
                }
            }

            return strHtml;
        }

        /// <summary>
        /// 获取或设置虚拟路径
        /// </summary>
        public string VirtualPath
        {
            get { return m_virtualpath; }
            set { m_virtualpath = value; }
        }
        /// <summary>
        /// 获取或未名模板名
        /// </summary>
        public string Tpl
        {
            get { return m_tpl; }
            set { m_tpl = value; }
        }
    }
}
