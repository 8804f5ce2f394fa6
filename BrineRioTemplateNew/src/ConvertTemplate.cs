/*
 * Turns {Web:...} label tags in a template into template-engine markup: loop headers such as
 * <#loop ...#>, per-item HTML, and optional paging and scrolling script. ConvertTag starts the
 * pass. FindLabelByName finds each label, and LabelConvert reads its properties into a
 * LabelProperties object, loads the named style file, rewrites the style's field tags into array
 * lookups, and wraps the result in a loop header chosen by the Convert.xml Label's Type and
 * ArrayName. Style files can pull in other label files through {web_name} tags, which re-enter
 * FindLabelByName; the IsInclude counter records that nesting depth, selects deeper category
 * arrays and stops expanding at depth 4. TplName and TplPath must be set, as ConvertTag does,
 * before any file is read, because style and label paths are built from them through HttpContext.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;
using BrineRio.Config;
using BrineRio.Config.Provider;

namespace BrineRio.Template.New
{
    /// <summary>
    /// Instance fields carry state from one label to the next: TplName and TplPath locate files,
    /// IsInclude tracks include depth, and sortField, sortDirection and propertyTemp are written
    /// while each label is parsed.
    /// </summary>
    public class ConvertTemplate : IConvertTemplate
    {
        /// <summary>
        /// Both paths are relative to the application and are mapped and normalised by ReadXml on
        /// every read.
        /// </summary>
        private const string xmlPath = "config/Convert.xml";
        private const string propertyPath = "config/Property.xml";

        /// <summary>
        /// Set by GetPropertyInfo to the LabelProperties object of the label parsed last; later
        /// steps of that label's conversion go on to change this same object.
        /// </summary>
        private LabelProperties propertyTemp;
        private string tplNameField;

        public string TplName
        {
            get { return tplNameField; }
            set { tplNameField = value; }
        }
        private string tplPathField;
        public string TplPath
        {
            get { return tplPathField; }
            set { tplPathField = value; }
        }
        /// <summary>
        /// Include nesting depth. ConvertStyleByNode raises it by one around ReplaceIncludeLabel,
        /// which stops expanding at 4. GetCategorySearchStr and ReplaceIncludeLabel use the values
        /// 1 to 3 to pick the second-, third- or fourth-level category arrays.
        /// </summary>
        private int isIncludeField;

        private int IsInclude
        {
            get { return isIncludeField; }
            set { isIncludeField = value; }
        }

        /// <summary>
        /// Set to "0" by InitDefaultValue when a label gives SortField as "0"; GetProductSearchStr
        /// then uses the runtime sortfield and sortdirect variables for class lists.
        /// </summary>
        private string sortField = string.Empty;
        private string sortDirection = string.Empty;


        /// <summary>
        /// Stores the template name and path used by every later file lookup, then converts all
        /// {Web:...} labels in content in one pass. The Property.xml root is passed down so that
        /// LabelProperties names can be mapped to the texts used inside labels.
        /// </summary>
        public string ConvertTag(string content, string tplName, string tplPath)
        {
            this.TplName = tplName;
            this.TplPath = tplPath;

            /*
             * 1-1 先读取Convert.xml配置文件
             * 1-2 再查找另一个文件property.xml,将匹配到属性进行转换
             * 1-3 再用.REPLACE方法生成各种配置
             */

            XmlNode xmlRoot = this.ReadXml(xmlPath, "BrineRio");
            // Without Convert.xml, or without its BrineRio root, the template is returned
            // unchanged.
            if (xmlRoot == null)
            {
                return content;
            }

            XmlNode propertyRoot = this.ReadXml(propertyPath, "BrineRio");

            // The empty part key and label name are not used by FindLabelByName, which takes both
            // from each label it finds.
            content = this.FindLabelByName(content, "", "", propertyRoot);

            return content;
        }

        //根据Part转换内容
        private string PartConvert(string content, string partKey)
        {
            XmlNode xmlRoot = this.ReadXml(xmlPath, "BrineRio/Part[@Key='" + partKey + "']");
            XmlNode propertyRoot = this.ReadXml(propertyPath, "BrineRio");

            foreach (XmlNode n in xmlRoot.ChildNodes)
            {

                if (n.Attributes["Name"] != null)
                {
                    content = this.FindLabelByName(content, partKey, n.Attributes["Name"].Value, propertyRoot);
                }
            }

            return content;
        }

        //根据标签名称转换内容
        private string FindLabelByName(string content, string partKey, string labelName, XmlNode node)
        {
            // A label has the form {Web:PART=NAME┆properties}. Group 1 is the part key, group 2
            // the label name, and group 3 the property text, which may not contain braces. For
            // example, {Web:pro=classlist┆...} gives part key "pro" and label name "classlist".
            string pattern = @"\{Web:([^\=]*)=([^┆]*)┆([^\}\{]*)\}";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection mc = reg.Matches(content);
            string labelSource, labelStr;

            foreach (Match m in mc)
            {
                labelSource = m.Groups[0].Value;
                labelStr = LabelConvert(labelSource, m.Groups[1].Value, m.Groups[2].Value, node);
                // Matches are collected before any replacement, and Replace swaps every copy of
                // the exact label text. Identical labels are therefore all converted by the first
                // match; later matches of the same text are converted again but find nothing left
                // to replace.
                content = content.Replace(labelSource, labelStr);
            }
            return content;
        }

        //生成标签内容
        private string LabelConvert(string labelStr, string partKey, string labelName, XmlNode node)
        {
            string content = string.Empty;
            string fieldContent = string.Empty;
            string xmlPath = "config/Convert.xml";
            // Part keys are upper-cased and label names lower-cased before the lookup, so
            // Convert.xml must store them in those cases. With no matching Label the node is null,
            // and ConvertLabelToString returns an empty string.
            XmlNode labelNode = this.ReadXml(xmlPath, "BrineRio/Part[@Key='" + partKey.ToUpper() + "']/Label[@Name='" + labelName.ToLower() + "']");
            // node here is the Property.xml root, not the Label element.
            LabelProperties property = this.GetPropertyInfo(labelStr, node);
            string styleContent = this.GetStyleByName(property.OutStyle, partKey, labelStr);

            styleContent = this.SetStyleLimit(styleContent, property);

            // ConvertStyle fills fieldContent with the field list, such as [id]$[name]$[price],
            // that the loop header requests from the array.
            styleContent = this.ConvertStyle(styleContent, labelStr, partKey, labelName, ref fieldContent, labelNode);

            content = this.ConvertLabelToString(labelStr, labelName, styleContent, fieldContent, property, labelNode);

            return content.ToString();

        }

        /// <summary>
        /// 对输出的HTML样式进行限制
        /// </summary>
        /// <param name="resultStr"></param>
        /// <returns></returns>
        private string SetStyleLimit(string resultStr, LabelProperties property)
        {
            string[] imgSize = { "0", "0" };
            bool isConverImg = false;

            // An ImgWidth of "120*90" gives imgSize ["120","90"]. Without a "*" no resizing is
            // done, and the [$syspath] prefixes below are added instead.
            if (property.ImgWidth.IndexOf("*") != -1)
            {
                // Matches an img tag whose src is one character such as a quote, then {tag}, then
                // one other character; $1 keeps the attributes before src and $3 those after it.
                // For <img src='{pro:src}' alt=''/> and size 120*90 the result is <img
                // src='{gettmpimg({pro:src},120,90)}' width='120' height='90'  alt=''/>.
                string imgReg = "\\<img(.*?)src\\=[^\\{]\\{{1}([^\\<\\>'\" ]*)\\}{1}[^\\}](.*)\\/\\>";
                imgSize = property.ImgWidth.Split('*');
                if (System.Text.RegularExpressions.Regex.IsMatch(resultStr, imgReg))
                {
                    isConverImg = true;
                    resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, imgReg, "<img$1src='{gettmpimg({$2}," + imgSize[0] + "," + imgSize[1] + ")}' width='" + imgSize[0] + "' height='" + imgSize[1] + "' $3/>", RegexOptions.IgnoreCase);
                }
            }
            // Turns an href of [$syspath]{...:srcdetail} into a gettmpimg call with size 0,0. It
            // runs before the prefixes below are added, so it only matches prefixes already
            // written in the style.
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\<a href\\=\\\"\\[\\$syspath\\](\\{[^\\{\\}\\:]*\\:srcdetail\\})\\\"", "<a href='{gettmpimg($1,0,0)}'", RegexOptions.IgnoreCase);

            // Skipped once an image has been rewritten to gettmpimg, so in that case no src,
            // srclist or srcdetail tag is prefixed.
            if (!isConverImg)
            {
                resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:src\\}", "[$syspath]$0", RegexOptions.IgnoreCase);
                resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:srclist\\}", "[$syspath]$0", RegexOptions.IgnoreCase);
                resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:srcdetail\\}", "[$syspath]$0", RegexOptions.IgnoreCase);
            }

            // Each date-type tag becomes {ConvertDate({x:date},||"format"||)}. The inner tag is
            // left in place for ConvertStyle to turn into an array lookup.
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:date\\}", "{ConvertDate($0,||\"" + property.DateTimeFormat + "\"||)}", RegexOptions.IgnoreCase);
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:senddate\\}", "{ConvertDate($0,||\"" + property.DateTimeFormat + "\"||)}", RegexOptions.IgnoreCase);
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:startdate\\}", "{ConvertDate($0,||\"" + property.DateTimeFormat + "\"||)}", RegexOptions.IgnoreCase);
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:enddate\\}", "{ConvertDate($0,||\"" + property.DateTimeFormat + "\"||)}", RegexOptions.IgnoreCase);

            // Title and name tags are wrapped in left(...) with TitleCount as the second argument.
            // The third pattern also covers tags already in {array[name]} form.
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:title\\}", "{left($0," + property.TitleCount + ")}", RegexOptions.IgnoreCase);
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:name\\}", "{left($0," + property.TitleCount + ")}", RegexOptions.IgnoreCase);
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\[]*\\[name\\]\\}", "{left($0," + property.TitleCount + ")}", RegexOptions.IgnoreCase);
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:shortname\\}", "{left($0," + property.TitleCount + ")}", RegexOptions.IgnoreCase);
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:catename\\}", "{left($0," + property.TitleCount + ")}", RegexOptions.IgnoreCase);

            // Content tags take ShortContentCount as their limit instead of TitleCount.
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:shortcontent\\}", "{left($0," + property.ShortContentCount + ")}", RegexOptions.IgnoreCase);
            resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "\\{[^\\{\\}\\:]*\\:content\\}", "{left($0," + property.ShortContentCount + ")}", RegexOptions.IgnoreCase);

            // Only the exact value "1" adds target="_blank". The replacement applies to every "a
            // href=" in the style, including ones written by the steps above.
            if (property.IsNewWindow == "1")
            {
                resultStr = System.Text.RegularExpressions.Regex.Replace(resultStr, "a href\\=", "a target=\"_blank\" href=", RegexOptions.IgnoreCase);
            }

            return resultStr;
        }

        //根据XML结合具体样式得到结果
        private string ConvertLabelToString(string labelStr, string labelName, string styleContent, string fieldContent, LabelProperties property, XmlNode node)
        {
            if (node == null)
            {
                return "";
            }

            string loopType = node.Attributes["Type"].Value;
            string arrayName = node.Attributes["ArrayName"].Value;

            string loopStart = GetLoopStart(loopType, arrayName, fieldContent, property, node.Attributes["Name"].Value);
            // loopEnd closes the loop opened by loopStart; the paging rule below may put code in
            // front of it.
            string loopEnd = "\r\n<#/loop#>\r\n";

            // When paging is on, search arrays record the total row count in pagetotal from inside
            // the loop, where the current member record is available. The generated code sits just
            // before the closing <#/loop#>.
            if (property.PageStyle != "0" && (arrayName.ToLower() == "productsearch" || arrayName.ToLower() == "guidesearch" || arrayName.ToLower() == "brandsearch" || arrayName.ToLower() == "groupbuysearch" || arrayName.ToLower() == "snatchsearch" || arrayName.ToLower() == "noticesearch" || arrayName.ToLower() == "articlesearch"))
            {
                loopEnd = "\r\n<#cs#>pagetotal = int.Parse(" + arrayName + "_member[\"totalnum\"].ToString());<#/cs#>\r\n" + loopEnd;
            }

            string output = string.Empty;
            // PublicTag labels output the element's Tag attribute as is. Three label names get
            // fixed widgets, and every other label goes through the loop layout.
            if (loopType == "PublicTag")
            {
                output = node.Attributes["Tag"].Value;
            }
            else if (labelName.ToLower() == "userlogin")
            {
                output = GetUserloginStr(property);
            }
            else if (labelName.ToLower() == "readads")
            {
                output = GetAds(property);
            }
            else if (labelName.ToLower() == "onlinetoolfloat")
            {
                output = GetToolFloat();
            }
            else
            {
                output = outHtmlContent(loopStart, styleContent, loopEnd, property, arrayName);
            }

            return output;
        }

        /// <summary>
        /// The ad script is a .js file named after OutStyle in the template's Show folder, loaded
        /// relative to [$syspath].
        /// </summary>
        private string GetAds(LabelProperties property)
        {
            string result = string.Empty;
            result = @"<script language=""javascript"" src=""[$syspath]template/" + TplName + "/Show/" + property.OutStyle + @".js""></script>";
            return result;
        }

        private string GetToolFloat()
        {
            string result = string.Empty;
            result = @"<script src='[$syspath]js_floatqq.aspx'></script>";
            return result;
        }

        /// <summary>
        /// Both boxes are filled from style/pub: OutStyle for the first box and LoginOutStyle for
        /// the second. In the second, {base.CookieLoginIDTemp} is swapped for a script tag loading
        /// js_username.aspx.
        /// </summary>
        private string GetUserloginStr(LabelProperties property)
        {
            string result = string.Empty;
            // Both login boxes start hidden. The inline script shows blogin when the BrineRioUser
            // cookie is empty or missing, and alogin otherwise.
            result = "<div id=blogin style='display:none'>" + GetStyleByName(property.OutStyle, "pub", "") + "</div>\r\n";
            result += "<div id=alogin style='display:none'>" + GetStyleByName(property.LoginOutStyle, "pub", "").Replace("{base.CookieLoginIDTemp}", "<script language=\"javascript\" type=\"text/javascript\" src=\"[$syspath]js_username.aspx\"></script>") + "</div>\r\n";
            result += @"<script>var cookiename = getck('BrineRioUser'); if(cookiename == '' || cookiename == null){document.getElementById('blogin').style.display=''}else{document.getElementById('alogin').style.display=''} function getck(sname){var acookie=document.cookie.split('; ');for(var i=0;i<acookie.length;i++){var arr=acookie[i].split('=');if(sname==arr[0]){if(arr.length>1)return unescape(arr[1]);else return '';}}return '';}</script>";
            return result;
        }

        /// <summary>
        /// Wraps the item layout in the optional scrolling markup, with the pager inside that
        /// wrapper. OutFormat picks table, div, ul or bare output, and any other value falls back
        /// to the table layout.
        /// </summary>
        private string outHtmlContent(string loopStart, string styleContent, string loopEnd, LabelProperties property, string arrayName)
        {

            StringBuilder result = new StringBuilder();
            string jsViewStart = this.GetJsViewStartStr(property);
            string jsViewEnd = this.GetJsViewEndStr(property);

            result.Append(jsViewStart);

            switch (property.OutFormat)
            {
                case "out_Table":
                    result.Append(this.outTableHtml(loopStart, loopEnd, styleContent, property, arrayName));
                    break;
                case "out_Div":
                    result.Append(this.outDivHtml(loopStart, loopEnd, styleContent, property, arrayName));
                    break;
                case "out_Ul":
                    result.Append(this.outUlHtml(loopStart, loopEnd, styleContent, property, arrayName));
                    break;
                case "out_None":
                    result.Append(this.outNoneHtml(loopStart, loopEnd, styleContent, property, arrayName));
                    break;
                default:
                    result.Append(this.outTableHtml(loopStart, loopEnd, styleContent, property, arrayName));
                    break;
            }
            if (property.PageStyle != "0")
            {
                // The pager count is Loop with the ["+ and +"] splice markers removed. Loop "10"
                // gives 10, and the paging rewrite "["+pagenum+"]" gives pagenum.
                result.Append("<br clear=all>" + this.GetPagerHtml(property.Loop.Replace("[\"+","").Replace("+\"]","")).ToString());
            }
            result.Append(jsViewEnd);
            return result.ToString();
        }

        /// <summary>
        /// Opens one of three scrolling wrappers chosen by JsViewType: a marquee, a fixed-height
        /// box whose inner div newobj is moved by script, or a box with left and right buttons
        /// around movepart. GetJsViewEndStr must close the same one, and the element ids here are
        /// the ones its scripts look up. Any other value adds nothing.
        /// </summary>
        private string GetJsViewStartStr(LabelProperties property)
        {
            StringBuilder result = new StringBuilder();
            if (property.JsViewType == "默认滚动")
            {
                // The marquee takes its speed, direction and height straight from the label
                // properties.
                result.Append("<marquee  scrollamount=" + property.JsViewSpeed + " direction="+ property.JsViewDirection+" height='"+property.JsViewHeight+"' >");
            }
            if (property.JsViewType == "定时滚动")
            {
                result.Append("<div style=\"height:" + property.JsViewHeight + "px; overflow:hidden; float:left\"><div id=\"newobj\">");
            }
            else if (property.JsViewType == "手动滚动")
            {
                result.Append("<div class=\"div1mad\"><div class=\"div1madl\"><img id=\"leftbutton\" src=\"images/index/key_pre0.gif\" style=\"cursor:pointer;\" alt=\"点击左移\" onclick=\"MoveRight()\" /></div><div style=\"width:500px;float:left; overflow:hidden;\"><div class=\"div1madm\" id=\"movepart\">");
            }
            return result.ToString();
        }

        /// <summary>
        /// Closes the wrapper opened by GetJsViewStartStr and, for the two script-driven types,
        /// adds the script that moves it. For the marquee type it only closes the tag.
        /// </summary>
        private string GetJsViewEndStr(LabelProperties property)
        {
            StringBuilder result = new StringBuilder();
            if (property.JsViewType == "默认滚动")
            {
                result.Append("</marquee>");
            }
            else if (property.JsViewType == "定时滚动")
            {
                // speed1 is the smallest n with n*n >= 2*height, so the steps n, n-1, ..., 1 add
                // up to at least the height. Height 100 gives ceil(sqrt(200)) = 15, and
                // 15+14+...+1 = 120 >= 100. JsViewHeight must parse as an integer or int.Parse
                // throws.
                string speed1 = System.Math.Ceiling(System.Math.Sqrt(int.Parse(property.JsViewHeight) * 2)).ToString();
                result.Append("</div></div>");

                result.Append("<script language=\"javascript\" type=\"text/javascript\">\r\n");
                result.Append("var speed1 = " + speed1 + ";\r\n");
                result.Append("var start1 = 0;\r\n");
                result.Append("var end1 = -" + property.JsViewHeight + ";\r\n");
                result.Append("var totolnum = " + property.JsMoveNum + ";\r\n");
                result.Append("var per = -" + property.JsViewHeight + ";\r\n");
                // Appending 000 turns JsViewWait seconds into milliseconds, so 3 becomes 3000.
                result.Append("var timer = " + property.JsViewWait + "000;\r\n");
                // Each step moves the box up by speed1 and slows by one, repeating every 6 ms
                // until it passes end1; the box then snaps to end1, and the next target is one
                // height lower. Once end1 reaches JsMoveNum heights, the box jumps back to 0. With
                // JsMoveNum 3 it moves three times, then returns to the top.
                result.Append("function Moveup(){\r\n");
                result.Append("var obj1 = document.getElementById(\"newobj\");\r\n");
                result.Append("start1 = start1 - speed1\r\n");
                result.Append("speed1--;\r\n");
                result.Append("obj1.style.marginTop = start1 + \"px\";\r\n");
                result.Append("if(start1 > end1){\r\n");
                result.Append("setTimeout(\"Moveup()\",6);\r\n");
                result.Append("}else{\r\n");
                result.Append("if(totolnum*per == end1){\r\n");
                result.Append("obj1.style.marginTop = \"0px\";\r\n");
                result.Append("start1 = 0;\r\n");
                result.Append("end1 = per;\r\n");
                result.Append("}else{\r\n");
                result.Append("obj1.style.marginTop = end1 + \"px\";\r\n");
                result.Append("end1 = end1 + per;\r\n");
                result.Append("}\r\n");
                result.Append("speed1 = " + speed1 + ";\r\n");
                result.Append("setTimeout(\"Moveup()\",timer);\r\n");
                result.Append("}\r\n");
                result.Append("}\r\n");
                result.Append("setTimeout(\"Moveup()\",timer);\r\n");
                result.Append("</script>");
            }
            else if (property.JsViewType == "手动滚动")
            {
                // Each click moves movepart 125 px, starting at 16 px per 6 ms step and slowing by
                // one each step. index starts at 6, and CheckStatus allows six moves left before
                // MoveLeft stops; the button images are swapped at each end.
                result.Append("</div></div><div class=\"div1madr\"><img id=\"rightbutton\" src=\"images/index/key_next.gif\" style=\"cursor:pointer;\" alt=\"点击右移\" onclick=\"MoveLeft()\" /></div></div>");
                result.Append("<script language=\"javascript\">\r\n");
                result.Append("var left = 0;\r\n");
                result.Append("var start = 0;\r\n");
                result.Append("var end = 0;\r\n");
                result.Append("var obj = document.getElementById(\"movepart\");\r\n");
                result.Append("var speed = 20;\r\n");
                result.Append("var maxindex = 6;\r\n");
                result.Append("var index = 6;\r\n");
                result.Append("function MoveLeft(){\r\n");
                result.Append("if(CheckStatus(\"left\")){\r\n");
                result.Append("speed = 16;\r\n");
                result.Append("start = left;\r\n");
                result.Append("end = left - 125;\r\n");
                result.Append("Movel();\r\n");
                result.Append("left = left - 125;\r\n");
                result.Append("}\r\n");
                result.Append("}\r\n");
                result.Append("function MoveRight(){\r\n");
                result.Append("    if(CheckStatus(\"right\")){\r\n");
                result.Append("        speed = 16;\r\n");
                result.Append("        start = left;\r\n");
                result.Append("        end = left + 125;\r\n");
                result.Append("        Mover();\r\n");
                result.Append("        left = left + 125;\r\n");
                result.Append("    }\r\n");
                result.Append("}\r\n");
                result.Append("function CheckStatus(dir){\r\n");
                result.Append("    if(dir == \"left\"){\r\n");
                result.Append("        if(index > 0){\r\n");
                result.Append("            index--;\r\n");
                result.Append("            if(index == 0){\r\n");
                result.Append("                document.getElementById(\"rightbutton\").src = \"images/index/key_next0.gif\";\r\n");
                result.Append("            }else{\r\n");
                result.Append("                document.getElementById(\"leftbutton\").src = \"images/index/key_pre.gif\";\r\n");
                result.Append("            }\r\n");
                result.Append("            return true;\r\n");
                result.Append("        }else\r\n");
                result.Append("            return false;\r\n");
                result.Append("    }else if(dir == \"right\"){\r\n");
                result.Append("        if(index < maxindex){\r\n");
                result.Append("            index++;\r\n");
                result.Append("            if(index == maxindex){\r\n");
                result.Append("                document.getElementById(\"leftbutton\").src = \"images/index/key_pre0.gif\";\r\n");
                result.Append("            }else{\r\n");
                result.Append("                document.getElementById(\"rightbutton\").src = \"images/index/key_next.gif\";\r\n");
                result.Append("            }\r\n");
                result.Append("            return true;\r\n");
                result.Append("        }else\r\n");
                result.Append("            return false;\r\n");
                result.Append("    }\r\n");
                result.Append("}\r\n");
                result.Append("function Movel(){\r\n");
                result.Append("    start = start - speed\r\n");
                result.Append("    speed--;\r\n");
                result.Append("    obj.style.marginLeft = start + \"px\";\r\n");
                result.Append("    if(start > end)\r\n");
                result.Append("        setTimeout(\"Movel()\",6);\r\n");
                result.Append("}\r\n");
                result.Append("function Mover(){\r\n");
                result.Append("    start = start + speed\r\n");
                result.Append("    speed--;\r\n");
                result.Append("    obj.style.marginLeft = start + \"px\";\r\n");
                result.Append("    if(start < end)\r\n");
                result.Append("        setTimeout(\"Mover()\",6);\r\n");
                result.Append("}\r\n");
                result.Append("</script>\r\n");
                result.Append("}\r\n");
            }
            return result.ToString();
        }

        /// <summary>
        /// One table row holds RowNum cells. After each cell, when the loop counter
        /// arrayName__loop__id is a multiple of RowNum, the row is closed and a new one opened;
        /// with RowNum 4, breaks follow counters 4, 8 and so on. The loop markers sit inside the
        /// &lt;tr&gt;, so only the cells repeat.
        /// </summary>
        private string outTableHtml(string loopStart, string loopEnd, string styleContent, LabelProperties property, string arrayName)
        {
            StringBuilder result = new StringBuilder();

            // A TableWidth of "0" means full width; the new value is written back into the shared
            // property object.
            if (property.TableWidth == "0")
            {
                property.TableWidth = "100%";
            }

            string spiltStr;
            spiltStr = "\r\n<#if (" + arrayName + "__loop__id % " + property.RowNum + " == 0)#>\r\n</tr><tr>\r\n<#/if#>\r\n";

            result.Append("<table width=\"" + property.TableWidth + "\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"" + property.CssName + "\">");
            result.Append("<tr>");
            result.Append(loopStart);
            result.Append("<td>");
            result.Append(styleContent);
            result.Append("\r\n</td>");
            result.Append(spiltStr);
            result.Append(loopEnd);
            result.Append("</tr>");
            result.Append("</table>");

            return result.ToString();
        }

        /// <summary>
        /// Each item gets its own div with class CssName, and rows are not broken.
        /// </summary>
        private string outDivHtml(string loopStart, string loopEnd, string styleContent, LabelProperties property, string arrayName)
        {
            StringBuilder result = new StringBuilder();
            result.Append(loopStart);
            result.Append("<div class='" + property.CssName + "'>");
            result.Append(styleContent);
            result.Append("</div>");
            result.Append(loopEnd);

            return result.ToString();

        }

        /// <summary>
        /// Uses the same row breaking as the table layout, closing and reopening the ul every
        /// RowNum items.
        /// </summary>
        private string outUlHtml(string loopStart, string loopEnd, string styleContent, LabelProperties property, string arrayName)
        {
            StringBuilder result = new StringBuilder();

            string spiltStr;
            spiltStr = "\r\n<#if (" + arrayName + "__loop__id % " + property.RowNum + " == 0)#>\r\n</ul><ul>\r\n<#/if#>\r\n";
            result.Append("<ul>");
            result.Append(loopStart);
            result.Append("<li>");
            result.Append(styleContent);
            result.Append("</li>");
            result.Append(spiltStr);
            result.Append(loopEnd);
            result.Append("</ul>");

            return result.ToString();
        }

        /// <summary>
        /// Repeats the style content with no wrapper.
        /// </summary>
        private string outNoneHtml(string loopStart, string loopEnd, string styleContent, LabelProperties property, string arrayName)
        {
            StringBuilder result = new StringBuilder();
            result.Append(loopStart);
            result.Append(styleContent);
            result.Append(loopEnd);
            return result.ToString();
        }

        /// <summary>
        /// 得到循环头
        /// </summary>
        /// <param name="loopType"></param>
        /// <param name="fieldList"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        private string GetLoopStart(string loopType, string arrayName, string fieldList, LabelProperties property, string labelName)
        {
            string loopStart = string.Empty;
            string id = "[\"+cid+\"]";

            switch (loopType)
            {
                case "Special":
                    loopStart = GetSpecialHeader(loopType, arrayName, property, fieldList, labelName);
                    break;
                case "AutoList":
                    loopStart = "\r\n<#loop " + arrayName + "," + id + "," + fieldList + " " + property.Loop + "#>\r\n";
                    break;
                case "List":
                    loopStart = "\r\n<#loop " + arrayName + "," + fieldList + " " + property.Loop + "#>\r\n";
                    break;
                case "CountList":
                    // CountList passes Loop as both the requested count and the trailing count,
                    // and uses StartIndex as parsed.
                    loopStart = "\r\n<#loop " + arrayName + "," + property.Loop + "," + property.SortField + "," + property.SortDirection + "," + property.StartIndex + "," + fieldList + " " + property.Loop + "#>\r\n";
                    break;
                case "Detail":
                    // Detail loops always run once.
                    loopStart = "\r\n<#loop " + arrayName + "," + id + "," + fieldList + " 1#>\r\n";
                    break;
                case "Simple":
                    loopStart = "\r\n<#loop " + arrayName + "," + id + " " + property.Loop + "#>\r\n";
                    break;
                case "Search":
                    loopStart = "\r\n<#loop " + arrayName + "," + fieldList + ",[\"+wd+\"] " + property.Loop + "#>\r\n";
                    break;
                case "WordDetail":
                    loopStart = "\r\n<#loop " + arrayName + ",[\"+wd+\"]," + fieldList + " " + property.Loop + "#>\r\n";
                    break;
                case "Page":
                    loopStart = GetPageHeadStr(arrayName, id, fieldList, property);
                    break;
            }
            return loopStart;

        }

        /// <summary>
        /// 获取分类列表起始
        /// </summary>
        /// <param name="arrayName"></param>
        /// <param name="id"></param>
        /// <param name="fieldList"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        private string GetPageHeadStr(string arrayName, string id, string fieldList, LabelProperties property)
        {
            string result = string.Empty;
            if (property.PageStyle != "0")
            {
                string tempLoop = property.Loop;
                // Paging start offset: with Loop 10 and pageindex 3 the loop starts at (3-1)*10 =
                // 20. A zero or empty Loop uses the runtime pagenum for both offset and count.
                // The changes are written into the shared property object.
                property.StartIndex = "[\"+(pageindex-1)*" + property.Loop + "+\"]";
                if (tempLoop == "0" || tempLoop == "") { property.StartIndex = "[\"+(pageindex-1)*pagenum+\"]"; property.Loop = "[\"+pagenum+\"]"; }
            }
            result = "\r\n<#loop " + arrayName + "," + property.Loop + "," + property.SortField + "," + property.SortDirection + "," + property.StartIndex + "," + fieldList + " " + property.Loop + "#>\r\n";
            return result;
        }

        /// <summary>
        /// Produces template code for a pager over getpagecount(count); nothing is shown when there
        /// is only one page. First and previous are greyed images on page 1, and next and last are
        /// greyed on the final page. Page links are geturl("page") followed by the page number.
        /// </summary>
        private string GetPagerHtml(string count)
        {
            StringBuilder result = new StringBuilder();
            result.Append("\r\n<#cs#>getpagecount(" + count + ");<#/cs#>");
            result.Append("\r\n<#if pagecount > 1#>\r\n");
            result.Append("\r\n<#if pageindex == 1#>\r\n");
            result.Append("<div><img src='../public/images/page/key_pre2b.gif' border=0> ");
            result.Append("<img src='../public/images/page/key_pre1b.gif' border=0> ");
            result.Append("\r\n<#else#>\r\n");
            result.Append("<div><a href=\"{geturl(\"page\")}1\" style=\"color: #000000;\"><img src='../public/images/page/key_pre2.gif' border=0></a> ");
            result.Append("<a href=\"{geturl(\"page\")}{(pageindex-1)}\" style=\"color: #000000;\"><img src='../public/images/page/key_pre1.gif' border=0></a> ");
            result.Append("\r\n<#/if#>\r\n");
            // The window runs from 1 to 8 while pageindex is under 5, and from pageindex-4 to
            // pageindex+3 otherwise, so page 10 shows 6 to 13. The loop breaks once i reaches
            // pagecount, so the window never passes the last page.
            result.Append("<#for int i = (pageindex<5?1:pageindex-4); i < (pageindex<5?9:(pageindex+4)); i++#>");
            result.Append("\r\n<#if pageindex == i#>\r\n");
            result.Append("<b>{pageindex}</b>");
            result.Append("\r\n<#else#>\r\n");
            result.Append("<a href=\"{geturl(\"page\")}{i}\" style=\"color: #000000;\">{i}</a>");
            result.Append("\r\n<#/if#>\r\n");

            result.Append("\r\n<#if i >= pagecount#>\r\n");
            result.Append("\r\n<#cs#>break;<#/cs#>\r\n");
            result.Append("\r\n<#/if#>\r\n");
            result.Append("\r\n<#/for#>\r\n");

            result.Append("\r\n<#if pageindex == pagecount#>\r\n");
            result.Append("<font color=#999999 title=\"下一页\"><img src='../public/images/page/key_next1b.gif' border=0></font> ");
            result.Append("<font color=#999999 title=\"尾页\"><img src='../public/images/page/key_next2b.gif' border=0></font>");
            result.Append("\r\n<#else#>\r\n");
            result.Append("<a href=\"{geturl(\"page\")}{(pageindex+1)}\" style=\"color: #000000;\"><img src='../public/images/page/key_next1.gif' border=0></a> ");
            result.Append("<a href=\"{geturl(\"page\")}{pagecount}\" style=\"color: #000000;\" title=\"尾页\"><img src='../public/images/page/key_next2.gif' border=0></a>");
            result.Append("\r\n<#/if#>\r\n");

            result.Append("</div>");
            result.Append("\r\n<#/if#>\r\n");

            return result.ToString();
        }

        /// <summary>
        /// 生成循环头Special类型
        /// </summary>
        /// <param name="loopType"></param>
        /// <param name="arrayName"></param>
        /// <param name="property"></param>
        /// <param name="fieldList"></param>
        /// <returns></returns>
        private string GetSpecialHeader(string loopType, string arrayName, LabelProperties property, string fieldList, string labelName)
        {
            string headStr = string.Empty;

            arrayName = arrayName.ToLower();

            if (arrayName == "productsearch")
            {
                headStr = this.GetProductSearchStr(property, fieldList, labelName);
            }
            else if (arrayName == "noticesearch")
            {
                headStr = this.GetNoticeSearchStr(property, fieldList, labelName);
            }
            else if (arrayName == "brandsearch")
            {
                headStr = this.GetBrandSearchStr(property, fieldList, labelName);
            }
            else if (arrayName == "categorysearch")
            {
                headStr = this.GetCategorySearchStr(property, fieldList, labelName);
            }
            else if (arrayName == "articlesearch")
            {
                headStr = this.GetArticleSearchStr(property, fieldList, labelName);
            }
            else if (arrayName == "articlecategorysearch")
            {
                headStr = this.GetArticleCategorySearchStr(property, fieldList, labelName);
            }
            else if (arrayName == "keysearch")
            {
                headStr = this.GetKeySearchStr(property, fieldList, labelName);
            }
            return headStr;
        }

        /// <summary>
        /// The productkey label passes 0 as the first argument, and every other label passes 1;
        /// Loop is the only property used.
        /// </summary>
        private string GetKeySearchStr(LabelProperties property, string fieldList, string labelName)
        {
            string headStr = string.Empty;
            if (labelName.ToLower() == "productkey")
            {
                headStr = "\r\n<#loop keysearch,0 " + property.Loop + "#>\r\n";
            }
            else
            {
                headStr = "\r\n<#loop keysearch,1 " + property.Loop + "#>\r\n";
            }

            return headStr;
        }

        /// <summary>
        /// The arguments are count, 0, sort field, sort direction, start offset and field list.
        /// </summary>
        private string GetNoticeSearchStr(LabelProperties property, string fieldList, string labelName)
        {
            string headStr = string.Empty;
            if (property.PageStyle != "0")
            {
                string tempLoop = property.Loop;
                // Same paging rule as GetPageHeadStr: StartIndex is (pageindex-1)*Loop, and a zero
                // or empty Loop becomes the runtime pagenum for both.
                property.StartIndex = "[\"+(pageindex-1)*" + property.Loop + "+\"]";
                if (tempLoop == "0" || tempLoop == "") { property.StartIndex = "[\"+(pageindex-1)*pagenum+\"]"; property.Loop = "[\"+pagenum+\"]"; }
            }
            headStr = "\r\n<#loop noticesearch," + property.Loop + ",0," + property.SortField + "," + property.SortDirection + "," + property.StartIndex + "," + fieldList + " " + property.Loop + "#>\r\n";
            return headStr;
        }

        /// <summary>
        /// Auto "1" keeps the runtime cid; any other value fixes the loop to CategoryID.
        /// </summary>
        private string GetArticleCategorySearchStr(LabelProperties property, string fieldList, string labelName)
        {
            string headstr = string.Empty;
            string id = "[\"+cid+\"]";
            if (property.Auto != "1")
            {
                id = property.CategoryID;
            }

            if (IsInclude == 1)
            {
                headstr = "\r\n<#loop articlecategorysearch," + id + "," + property.Loop + "," + property.ChildCategoryID + "," + property.StartIndex + "," + fieldList + " " + property.Loop + "#>\r\n";
            }
            else
            {
                headstr = "\r\n<#loop articlecategorysearch," + id + "," + property.Loop + "," + property.ChildCategoryID + "," + property.StartIndex + "," + fieldList + " " + property.Loop + "#>\r\n";
            }


            return headstr;

        }

        /// <summary>
        /// Uses the paging rule of GetPageHeadStr and adds the runtime r value as a last argument.
        /// </summary>
        private string GetBrandSearchStr(LabelProperties property, string fieldList, string labelName)
        {
            string headStr = string.Empty;
            if (property.PageStyle != "0")
            {
                string tempLoop = property.Loop;
                property.StartIndex = "[\"+(pageindex-1)*" + property.Loop + "+\"]";
                if (tempLoop == "0" || tempLoop == "") { property.StartIndex = "[\"+(pageindex-1)*pagenum+\"]"; property.Loop = "[\"+pagenum+\"]"; }
            }

            headStr = "\r\n<#loop brandsearch," + property.Loop + "," + property.SortField + "," + property.SortDirection + "," + property.StartIndex + "," + fieldList + ",[\"+r+\"] " + property.Loop + "#>\r\n";

            return headStr;
        }

        /// <summary>
        /// The array depends on include depth: a category label inside one include level loops over
        /// categorysecondsearch, inside two over categorythirdsearch, and inside three over
        /// categoryfourthsearch; at the top level it loops over categorysearch. Auto "1" keeps the
        /// runtime cid, which ReplaceAutoID turns into the outer loop's current id inside includes.
        /// </summary>
        private string GetCategorySearchStr(LabelProperties property, string fieldList, string labelName)
        {
            string headstr = string.Empty;
            string id = "[\"+cid+\"]";
            if (property.Auto != "1")
            {
                id = property.CategoryID;
            }

            if (IsInclude == 1)
            {
                headstr = "\r\n<#loop categorysecondsearch," + id + "," + property.Loop + "," + property.ChildCategoryID + "," + property.StartIndex + "," + fieldList + " " + property.Loop + "#>\r\n";
            }
            else if (IsInclude == 2)
            {
                headstr = "\r\n<#loop categorythirdsearch," + id + "," + property.Loop + "," + property.ChildCategoryID + "," + property.StartIndex + "," + fieldList + " " + property.Loop + "#>\r\n";
            }
            else if (IsInclude == 3)
            {
                headstr = "\r\n<#loop categoryfourthsearch," + id + "," + property.Loop + "," + property.ChildCategoryID + "," + property.StartIndex + "," + fieldList + " " + property.Loop + "#>\r\n";
            }
            else
            {
                headstr = "\r\n<#loop categorysearch," + id + "," + property.Loop + "," + property.ChildCategoryID + "," + property.StartIndex + "," + fieldList + " " + property.Loop + "#>\r\n";
            }


            return headstr;

        }

        /// <summary>
        /// 获得文章列表头
        /// </summary>
        /// <param name="property"></param>
        /// <param name="fieldList"></param>
        /// <returns></returns>
        private string GetArticleSearchStr(LabelProperties property, string fieldList, string labelName)
        {
            string headstr = string.Empty;
            string id = "[\"+cid+\"]";
            if (property.CategoryID != "0")
            {
                id = property.CategoryID;
            }

            if (labelName.ToLower() == "article")
            {
                id = "0";
            }

            if (property.PageStyle != "0")
            {
                string tempLoop = property.Loop;
                property.StartIndex = "[\"+(pageindex-1)*" + property.Loop + "+\"]";
                if (tempLoop == "0" || tempLoop == "") { property.StartIndex = "[\"+(pageindex-1)*pagenum+\"]"; property.Loop = "[\"+pagenum+\"]"; }
            }

            headstr = "\r\n<#loop articlesearch," + id + "," + property.Loop + ",99999,0," + property.SortField + "," + property.SortDirection + "," + property.ChildCategoryID + ",[\"+wd+\"]," + property.StartIndex + "," + fieldList + "," + property.ArticleType + " " + property.Loop + "#>\r\n";
            return headstr;
        }

        /// <summary>
        /// 生成商品列表头
        /// </summary>
        /// <param name="property"></param>
        /// <param name="fieldList"></param>
        /// <returns></returns>
        private string GetProductSearchStr(LabelProperties property, string fieldList, string labelName)
        {
            string headstr;
            //大类商品标签
            string id = "[\"+cid+\"]";
            // classlist uses CategoryID when it is not "0"; classmalls uses it too, but falls back
            // to 0 rather than cid.
            if (labelName.ToLower() == "classlist")
            {
                if (property.CategoryID != "0")
                {
                    id = property.CategoryID;
                }
                else
                {
                    id = "[\"+cid+\"]";
                }
            }
            if (labelName.ToLower() == "classmalls")
            {
                if (property.CategoryID != "0")
                {
                    id = property.CategoryID;
                }
                else
                {
                    id = "0";
                }
            }
            //导素列表
            string guideid = "[0]";
            if (labelName.ToLower() == "classlistguide")
            {
                guideid = "[\"+cid+\"]";
                id = "0";
            }

            //品牌列表(从地址栏获取)
            string brandid = "[0]";
            if (labelName.ToLower() == "classlistbrand")
            {
                brandid = "[\"+cid+\"]";
                id = "0";
            }
            else
            {
                // Every label except classlistbrand takes brandid from the runtime brandid
                // variable.
                brandid = "[\"+brandid+\"]";
            }
            //促销列表
            string actid = "[0]";
            if (labelName.ToLower() == "classlistact")
            {
                actid = "[\"+cid+\"]";
                id = "0";
            }

            // Unlike the other builders, a Loop of "0" or "" becomes pagenum here even when paging
            // is off.
            string tempLoop = property.Loop;
            if (property.PageStyle != "0") property.StartIndex = "[\"+(pageindex-1)*" + property.Loop + "+\"]";
            //默认列表
            if (tempLoop == "0" || tempLoop == "") {
                property.StartIndex = "[\"+(pageindex-1)*pagenum+\"]";
                property.Loop = "[\"+pagenum+\"]";
            }
            //大类商品
            if (labelName.ToLower() == "classlist")
            {
                if (sortField == "0") property.SortField = "[\"+sortfield+\"]";
                if (sortField == "0") property.SortDirection = "[\"+sortdirect+\"]";
                if (property.Loop == "20") {
                    property.StartIndex = "[\"+(pageindex-1)*pagenum+\"]";
                    property.Loop = "[\"+pagenum+\"]";
                }
            }
            string keywordid = string.Empty;
            if (labelName.ToLower() == "classlist")
            {
                keywordid = "[\"+wd+\"]";
            }
            else
            {
                keywordid = "";
            }
            string outFormat = string.Empty;
            if (labelName.ToLower() == "classlist")
            {
                // This prefix runs before the loop: when ot is "-1", the runtime sort variables
                // are set to this label's sort field and direction.
                outFormat = "\r\n<#if ot == \"-1\"#>\r\n<#cs#>sortfield = ||\"" + property.SortField + "\"||;<#/cs#>\r\n<#cs#>sortdirect=||\"" + property.SortDirection + "\"||;<#/cs#>\r\n<#/if#>\r\n" + outFormat;
            }

            headstr = outFormat + "\r\n<#loop productsearch," + id + "," + property.Loop + ",0,0," + property.SortField + "," + property.SortDirection + "," + property.ChildCategoryID + ",0," + property.StartIndex + "," + fieldList + "," + property.ProductType + "," + keywordid + ",[\"+vid+\"],[\"+pid+\"]," + brandid + "," + actid + "," + guideid + ",[\"+startprice+\"],[\"+endprice+\"],[\"+shortname+\"] 999#>\r\n";
            return headstr;
        }

        #region 解析标签相关

        /// <summary>
        /// 根据提供的字符串截开，取出属性们
        /// </summary>
        /// <param name="styleContent">标签类型相关样式</param>
        /// <param name="partKey">标签类型标记</param>
        /// <param name="labelStr">标签字符串</param>
        /// <param name="fieldContent">用到的属性</param>
        /// <returns></returns>
        private string ConvertStyle(string styleContent, string labelStr, string partKey, string labelName, ref string fieldContent, XmlNode node)
        {
            if (node == null)
            {
                return styleContent;
            }

            fieldContent = "[id]";

            // partKey goes into the pattern as given, and a field may not contain ], { or }.
            // Matches are gathered once, from the starting text.
            string pattern = @"\{" + partKey + @"\:([^\]\{\}]*)\}";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection mc = reg.Matches(styleContent);
            string tag, key;

            foreach (Match m in mc)
            {
                tag = m.Groups[0].Value;
                key = m.Groups[1].Value;

                styleContent = this.ConvertStyleAll(styleContent, node, tag, key, ref fieldContent);

            }

            styleContent = this.ReplaceUselessTag(styleContent);
            return styleContent;
        }

        /// <summary>
        /// 转换样式中的具体标签
        /// </summary>
        /// <param name="styleContent"></param>
        /// <param name="node"></param>
        /// <param name="tag"></param>
        /// <param name="key"></param>
        /// <param name="fieldContent"></param>
        /// <returns></returns>
        private string ConvertStyleAll(string styleContent, XmlNode node, string tag, string key, ref string fieldContent)
        {
            string arrayName = node.Attributes["ArrayName"].Value;
            string publicName;
            XmlNode childNode, publicNode;

            if (node.Attributes["Public"] != null)
            {
                publicName = node.Attributes["Public"].Value;
                if (publicName != "")
                {
                    // The Public element is looked up among the Label's siblings in the same Part.
                    publicNode = node.ParentNode.SelectSingleNode("Public"
                        + "[@Name='" + publicName + "']");

                    if (publicNode != null)
                    {
                        foreach (XmlNode newChildNode in publicNode.ChildNodes)
                        {
                            childNode = newChildNode;
                            styleContent = this.ConvertStyleByNode(styleContent, publicNode, tag, key, ref fieldContent, arrayName);
                        }
                    }
                }
            }

            foreach (XmlNode newChildNode in node.ChildNodes)
            {
                childNode = newChildNode;

                styleContent = this.ConvertStyleByNode(styleContent, node, tag, key, ref fieldContent, arrayName);

            }

            return styleContent;
        }

        /// <summary>
        /// 根据不同的节点类型进行转换
        /// 此处用到递归
        /// </summary>
        /// <param name="styleContent"></param>
        /// <param name="node"></param>
        /// <param name="tag"></param>
        /// <param name="key"></param>
        /// <param name="fieldContent"></param>
        /// <param name="arrayName"></param>
        /// <returns></returns>
        private string ConvertStyleByNode(string styleContent, XmlNode node, string tag, string key, ref string fieldContent, string arrayName)
        {
            XmlNode specialNode = node.SelectSingleNode("Special"
                                            + "[@Tag='" + tag + "']");
            if (specialNode == null)
            {
                if (node.Attributes["StyleList"] != null)
                {
                    // Commas are added at both ends so that whole entries are matched: key "name"
                    // does not match an entry "shortname".
                    string styleList = "," + node.Attributes["StyleList"].Value + ",";

                    if (styleList.ToLower().IndexOf("," + key.ToLower() + ",") != -1)
                    {
                        styleContent = styleContent.Replace(tag, "{" + arrayName + "[" + key + "]}");
                        // The duplicate check is a case-insensitive substring test on [key], so
                        // each field is requested once.
                        if (fieldContent.ToLower().IndexOf("[" + key.ToLower() + "]") == -1) fieldContent = fieldContent + "$[" + key + "]";
                    }
                }
            }
            else
            {
                styleContent = styleContent.Replace(tag, specialNode.Attributes["To"].Value);
                styleContent = styleContent.Replace("ArrayName", arrayName);
                if (fieldContent.ToLower().IndexOf("[" + specialNode.Attributes["Field"].Value.ToLower() + "]") == -1) fieldContent = fieldContent + "$[" + specialNode.Attributes["Field"].Value.ToLower() + "]";
            }


            // Depth is raised only while includes are expanded, so nested label conversions see
            // it; the decrement restores it for the rest of this label.
            IsInclude = IsInclude + 1;
            styleContent = this.ReplaceIncludeLabel(styleContent, node, arrayName);
            IsInclude = IsInclude - 1;

            return styleContent;
        }

        /// <summary>
        /// 替换Include的标签
        /// </summary>
        /// <param name="styleContent"></param>
        /// <returns></returns>
        private string ReplaceIncludeLabel(string styleContent, XmlNode node, string arrayName)
        {
            if (IsInclude == 4)
            {
                return styleContent;
            }

            // The web_ prefix is matched case-sensitively, unlike the {Web:...} label pattern.
            MatchCollection mc = Regex.Matches(styleContent, @"\{web_([^\{\:\}]*)\}");
            string includeLabel, labelName, labelStr, labelKey;
            XmlNode propertyRoot;

            foreach (Match m in mc)
            {
                includeLabel = m.Groups[0].Value;
                labelName = m.Groups[1].Value;

                // The text after web_ becomes the file name, mapped under TplPath/TplName/label/.
                labelStr = HttpContext.Current.Server.MapPath(TplPath + @"/" + TplName + @"/label/" + labelName + @".html");
                if (File.Exists(labelStr) == true)
                {
                    if (node.ParentNode.Attributes["Key"] != null)
                    {
                        labelStr = File.ReadAllText(labelStr);
                        labelKey = node.ParentNode.Attributes["Key"].Value;

                        propertyRoot = this.ReadXml(propertyPath, "BrineRio");
                        labelStr = this.FindLabelByName(labelStr, "", "", propertyRoot);
                        // The included text refers to its parent's current item: every cid becomes
                        // arrayName_member["id"].
                        labelStr = this.ReplaceAutoID(labelStr, labelKey, arrayName);


                        // At depth 1, array names move down one level while _member references
                        // move up one. The second line restores the outer categorysearch_member
                        // written by ReplaceAutoID, then third- and fourth-level member names each
                        // step up. This order keeps any name from shifting twice: a third-level
                        // name renamed first would then be caught by the second-level rule.
                        if (IsInclude == 1)
                        {
                            labelStr = labelStr.Replace("categorysearch", "categorysecondsearch");
                            labelStr = labelStr.Replace("categorysecondsearch_member", "categorysearch_member");
                            labelStr = labelStr.Replace("categorythirdsearch_member", "categorysecondsearch_member");
                            labelStr = labelStr.Replace("categoryfourthsearch_member", "categorythirdsearch_member");

                        }
                        if (IsInclude == 2)
                        {
                            labelStr = labelStr.Replace("categorysearch", "categorythirdsearch");
                        }
                        if (IsInclude == 3)
                        {
                            labelStr = labelStr.Replace("categorysearch", "categoryfourthsearch");
                        }
                        styleContent = styleContent.Replace(includeLabel, labelStr);
                    }

                }
            }


            return styleContent;
        }

        /// <summary>
        /// 替换Include标签里的循环id
        /// </summary>
        /// <param name="styleContent"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private string ReplaceAutoID(string content, string key, string arrayName)
        {
            content = content.Replace("cid", arrayName + "_member[\"id\"]");

            return content;
        }

        /// <summary>
        /// 归并标签内部属性参数
        /// </summary>
        /// <param name="tagReg"></param>
        /// <returns></returns>
        private string ReplaceUselessTag(string styleContent)
        {
            string regStr = @"\{([^\:\{\}]*)\:([^\[\]\{\}\:]*)\}";
            Regex reg = new Regex(regStr, RegexOptions.IgnoreCase);
            MatchCollection mc = reg.Matches(styleContent);

            foreach (Match m in mc)
            {
                styleContent = styleContent.Replace(m.Groups[0].Value, "[" + m.Groups[1].Value + ":" + m.Groups[2].Value + "]");
            }

            return styleContent;
        }

        #endregion

        /// <summary>
        /// 根据模板名称得到模板路径内容
        /// </summary>
        /// <param name="styleName"></param>
        /// <returns></returns>
        private string GetStyleByName(string styleName, string partKey, string labelStr)
        {
            string result = string.Empty;

            string styleStr = HttpContext.Current.Server.MapPath(TplPath + @"/" + TplName + @"/style/" + partKey + @"/" + styleName + @".html");

            if (!File.Exists(styleStr))
            {
                result = styleName + "[该样式已被删除]";
            }
            else
            {
                result = File.ReadAllText(styleStr);
            }

            return result;
        }

        /// <summary>
        /// 根据样式字符串转变成属性对象
        /// </summary>
        /// <param name="labelStr"></param>
        /// <returns></returns>
        private LabelProperties GetPropertyInfo(string labelStr, XmlNode node)
        {
            LabelProperties property = new LabelProperties();
            Type propertyType = property.GetType();

            foreach (PropertyInfo info in propertyType.GetProperties())
            {
                string propertyName = this.GetPropertyName(node, info.Name);
                string value = this.GetPropertyValue(propertyName, labelStr);

                if (info.Name.ToLower() == "outstyle")
                {
                    if (value == "0")
                    {
                        value = this.GetPropertyValue("大类调用样式", labelStr);
                    }
                }

                if (info.Name.ToLower() == "shortcontentcount")
                {
                    if (value == "0")
                    {
                        value = this.GetPropertyValue("导航字数", labelStr);
                    }
                }
                if (info.Name.ToLower() == "rownum")
                {
                    if (value == "1")
                    {
                        value = this.GetPropertyValue("商品排列数", labelStr);
                    }
                }
                
                if (info.Name.ToLower() == "loop")
                {
                    if (value == "0")
                    {
                        value = this.GetPropertyValue("大类调用数量", labelStr);
                    }
                }
                info.SetValue(property, value, null);
            }
            //对象赋值，方便以后再变成属性
            this.propertyTemp = property;
            // propertyTemp and the returned value are the same object, so the defaults set next
            // show in both.
            property = this.InitDefaultValue(property);
            return property;
        }

        /// <summary>
        /// A SortField of "0" becomes id, and a SortDirection of "0" becomes DESC. The matching
        /// instance fields record that the default was used, and GetProductSearchStr reads
        /// sortField.
        /// </summary>
        private LabelProperties InitDefaultValue(LabelProperties property)
        {
            if (property.SortField == "0")
            {
                property.SortField = "id";
                sortField = "0";
            }
            if (property.SortDirection == "0")
            {
                property.SortDirection = "DESC";
                sortDirection = "0";
            }
            return property;
        }

        /// <summary>
        /// 每个属性在XML中所存对映属性名
        /// </summary>
        /// <param name="node"></param>
        /// <param name="keyStr"></param>
        /// <returns></returns>
        private string GetPropertyName(XmlNode node, string keyStr)
        {
            XmlNode cNode = node.SelectSingleNode("Property[@Key='" + keyStr + "']");

            string result = string.Empty;
            if (cNode != null)
            {
                result = cNode.Attributes["Name"].Value;
            }

            return result;
        }

        /// <summary>
        /// Reads name$value from the label, where the value runs to the next ┆ or }: a label
        /// containing X$10┆ gives "10" for X. A failed match reports a single group; the default is
        /// then "1" or "6" for names containing the two listed texts, and "0" otherwise.
        /// propertyName is used as a regex pattern.
        /// </summary>
        private string GetPropertyValue(string propertyName, string labelStr)
        {
            Match m = new Regex(propertyName + @"\$([^┆\}]*)", RegexOptions.IgnoreCase).Match(labelStr);

            if (m.Groups.Count == 1)
            {
                if (propertyName.IndexOf("列数") != -1)
                {
                    return "1";
                }
                else if (propertyName.IndexOf("循环次数") != -1)
                {
                    return "6";
                }
                else
                    return "0";
            }
            else
                return m.Groups[1].ToString();
        }

        /// <summary>
        /// 读取XMLPATH下查找XPATH内容
        /// </summary>
        /// <param name="path">XML文件相对路径</param>
        /// <param name="xpath">节点查找路径</param>
        /// <returns></returns>
        private XmlNode ReadXml(string path, string xpath)
        {
            BaseConfigInfo bcInfo = BaseConfigInfoProvider.GetRealBaseConfig();
            // Below the site root the mapped path is lower-cased, and "weblogin", "install" and the
            // configured language text are removed from it. Pages under those folders therefore
            // read the same config files.
            string root = HttpContext.Current.Server.MapPath("~/");
            path = root + HttpContext.Current.Server.MapPath(path).Substring(root.Length).ToLower().Replace("weblogin", "").Replace("install", "").Replace(bcInfo.Language.ToLower(), "");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            string xPath = xpath;

            if (File.Exists(path))
            {
                xmlDoc.Load(path);
                return xmlDoc.SelectSingleNode(xPath);
            }
            else
            {
                return null;
            }

        }


    }
}
