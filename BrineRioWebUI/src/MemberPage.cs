using System;
using System.Web;
using System.Xml;
using BrineRio.Config.Provider;
using BrineRio.Data;
using BrineRio.Entity;
using System.Text.RegularExpressions;
using BrineRio.Config;
using BrineRio.Common;

namespace BrineRio.Web.UI
{
    public class MemberPage : TplPage
    {
        public string copyright = string.Empty;
        public MemberPage()
        {
            CheckLogin();
            BaseConfig config = DatabaseProvider.GetInstance().ReadBaseConfig();
            copyright = config.SiteCopyRight;
        }

        //添加  翻译Js
        public string transJsContent(string content)
        {
            if (BaseConfigInfoProvider.GetRealBaseConfig().MultiLang == "1")
            {
                //获得JS文件名称
                string name = string.Empty;

                // Takes the first matching segment of the URL, so .../order.aspx?id=1 gives
                // order.aspx; the unescaped dot matches any character.
                Regex r = new Regex(@"/(\w+.aspx)");
                Match m = r.Match(Request.Url.AbsoluteUri);
                if (m.Success)
                {
                    name = m.Groups[1].Value;
                }

                //获取XMLl文件路径
                string language = "en";
                string path = string.Empty;
                
                language = Language.GetCurrentLanguageType(string.Empty);
                if (language == string.Empty)
                {
                    language = LanguageConfigHelper.DefaultLanguage;
                }


                // Only en and cn map to a file; any other language leaves path empty, so the
                // existence check below throws.
                if (language.Length > 0)
                {
                    if (language.ToLower() == "en")
                        path = "../config/Lang/MembertransferEn.xml";
                    else if (language.ToLower() == "cn")
                        path = "../config/Lang/MembertransferCn.xml";


                    if (System.IO.File.Exists(Server.MapPath(path)) == false)
                        throw new Exception("XML File Not Exist");

                    XmlDocument xdoc = new XmlDocument();
                    // With no resolver, external entities and DTDs named in the file are not
                    // fetched.
                    xdoc.XmlResolver = null;
                    xdoc.Load(Server.MapPath(path));
                    XmlNode xns = xdoc.SelectSingleNode("//page[@name='" + name + "']");
                    if (xns != null)
                    {
                        foreach (XmlNode xn in xns.ChildNodes)//查找并替换
                        {
                            // The first child whose key matches wins; a child without a key
                            // attribute makes this line throw.
                            if (content == xn.Attributes["key"].Value)
                            {
                                content = xn.Attributes["value"].Value;
                                break;
                            }
                        }
                    }
                }
            }
            return content;
        }
    }
}
