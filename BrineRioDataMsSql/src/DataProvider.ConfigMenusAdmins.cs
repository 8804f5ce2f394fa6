/*
 * Stores the site's base settings in an XML file and runs the SQL behind the admin back end: the
 * page menu tree, page and control permission checks, and department, administrator and page
 * records. WriteBaseConfig and the public Read overloads build the file path from the configured
 * virtual path plus BaseConfig.xml and map it through the current HTTP request. Every config key
 * is an XPath under the /BaseConfig root, and the stored text goes through utils.EncodeBase64 on
 * write and utils.DecodeBase64 on read. Most config helpers catch their own exceptions, so a
 * missing node or a failed load shows up as an empty string or a skipped write rather than an
 * error. The database methods build SQL text by concatenation, passing most text values through
 * utils.CheckStr and id lists through SafeIdList, and hand it to DbHelper.
 */
using System;
using System.Web;
using System.Data;
using System.Xml;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using BrineRio.Common;

namespace BrineRio.Data.MsSql
{
    /// <summary>
    ///Module：MSSQL 数据
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region DataServices 组件 - 基础框架 - 网站的配置管理

        /// <summary>
        /// 节点路径
        /// </summary>
        private const string strRoot = "/BaseConfig/";
        
        /// <summary>
        /// Virtual path of the config file. WriteBaseConfig and each public Read overload recompute
        /// it just before loading; as an instance field it keeps whatever value the last of those
        /// calls on this provider set.
        /// </summary>
        private string strFilePath;

        /// <summary>
        /// 插入配置
        /// </summary>
        public virtual int WriteBaseConfig(BrineRio.Entity.BaseConfig src)
        {
            // The path lookup and MapPath run before the try, so a failure there propagates to the
            // caller instead of returning 0.
            string strFile = "";
            // 配置文件相对路径
            strFilePath = Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "BaseConfig.xml";
            // 配置文件绝对路径
            strFile = HttpContext.Current.Server.MapPath(strFilePath);

            // Only Load and Save failures reach this catch. The Write helpers swallow their own
            // errors, so a setting whose node is missing from the file is skipped and the method
            // still returns -1; a successful save returns -1 and a caught failure 0.
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(strFile);

                //基本信息
                this.WriteSingleNode(xDoc, "WebName", src.WebName);
                this.WriteSingleNode(xDoc, "WebUrl", src.WebUrl);
                this.WriteSingleNode(xDoc, "WebTitle", src.WebTitle);
                this.WriteSingleNode(xDoc, "Logo", src.Logo);
                this.WriteSingleNode(xDoc, "LogoUrl", src.LogoUrl);
                this.WriteSingleNode(xDoc, "SiteKeywords", src.SiteKeywords);
                this.WriteSingleNode(xDoc, "SiteDescption", src.SiteDescption);
                this.WriteInnerXML(xDoc, "SiteCopyRight", src.SiteCopyRight);
                this.WriteInnerXML(xDoc, "Protocol", src.Protocol);
                this.WriteMutiNode(xDoc, "Language", src.Language);

                this.WriteMutiNode(xDoc, "IsClose", src.IsClose);
                this.WriteSingleNode(xDoc, "CloseContent", src.CloseContent);

                // Slash-separated keys address nested elements: ICPCard/Number becomes the XPath
                // /BaseConfig/ICPCard/Number.
                this.WriteSingleNode(xDoc, "ICPCard/Number", src.ICPCard_Number);
                this.WriteSingleNode(xDoc, "ICPCard/File", src.ICPCard_File);

                this.WriteMutiNode(xDoc, "IsOrderLogin", src.IsOrderLogin);
                this.WriteMutiNode(xDoc, "IsReviewCheck", src.IsReviewCheck);
                this.WriteMutiNode(xDoc, "IsArticleReviewCheck", src.IsArticleReviewCheck);
                this.WriteMutiNode(xDoc, "IsNetbookCheck", src.IsNetbookCheck);
                this.WriteMutiNode(xDoc, "OrderPrice/IsOrderScore", src.OrderPrice_IsOrderScore);
                this.WriteSingleNode(xDoc, "OrderPrice/OrderPrice", src.OrderPrice_OrderPrice);
                this.WriteMutiNode(xDoc, "ScoreToPrice", src.ScoreToPrice);
                this.WriteSingleNode(xDoc, "IntroducerBonus", src.IntroducerBonus);
                this.WriteSingleNode(xDoc, "ScoreToPricePrecent", src.ScoreToPricePrecent);
                this.WriteSingleNode(xDoc, "RegBonus", src.RegBonus);
                this.WriteSingleNode(xDoc, "OrderTax", src.OrderTax);
                this.WriteSingleNode(xDoc, "GoodsDefaultPicture", src.GoodsDefaultPicture);
                this.WriteSingleNode(xDoc, "ConsumptionScoreName", src.ConsumptionScoreName);
                this.WriteSingleNode(xDoc, "BuyCardName", src.BuyCardName);
                this.WriteSingleNode(xDoc, "JsContent", src.JsContent);
                this.WriteSingleNode(xDoc, "WelcomeText", src.WelcomeText);
                this.WriteMutiNode(xDoc, "UploadFileSize", src.UploadFileSize);

                this.WriteMutiNode(xDoc, "ReWriteState", src.ReWriteState);
                this.WriteMutiNode(xDoc, "BuyState", src.BuyState);
                this.WriteMutiNode(xDoc, "SafeCode/Enable", src.SafeCode_Enable);
                this.WriteSingleNode(xDoc, "SafeCode/Number", src.SafeCode_Number);
                this.WriteMutiNode(xDoc, "SafeCode/ProductReview", src.SafeCode_ProductReview);
                this.WriteMutiNode(xDoc, "SafeCode/ArticleReview", src.SafeCode_ArticleReview);
                this.WriteMutiNode(xDoc, "SafeCode/Message", src.SafeCode_Message);
                this.WriteMutiNode(xDoc, "SafeCode/Login", src.SafeCode_Login);
                this.WriteMutiNode(xDoc, "SafeCode/Reg", src.SafeCode_Reg);
                // 顾客 [注册]设置
                this.WriteMutiNode(xDoc, "CanOutOfStock", src.CanOutOfStock);
                this.WriteMutiNode(xDoc, "CanReg", src.CanReg);
                this.WriteInnerXML(xDoc, "CloseRegContent", src.CloseRegContent);

                this.WriteMutiNode(xDoc, "SendEMail", src.SendEMail);
                this.WriteMutiNode(xDoc, "ReturnAfterReg", src.ReturnAfterReg);
                this.WriteMutiNode(xDoc, "CanGetCard", src.CanGetCard);
                this.WriteMutiNode(xDoc, "CanSafeCart", src.CanSafeCart);
                this.WriteMutiNode(xDoc, "CanGetTickets", src.CanGetTickets);
                // 顾客 值金额转积分
                this.WriteMutiNode(xDoc, "UseSorce/Flag", src.UseSorce_Flag);
                this.WriteSingleNode(xDoc, "UseSorce/MinPrice", src.UseSorce_MinPrice);
                this.WriteSingleNode(xDoc, "UseSorce/Precent", src.UseSorce_Precent);
                // 订单 订单 -> 操作
                this.WriteMutiNode(xDoc, "WhenOrderOperate/OutOfStock", src.WhenOrderOperate_OutOfStock);
                this.WriteMutiNode(xDoc, "WhenOrderOperate/Finish", src.WhenOrderOperate_Finish);
                this.WriteMutiNode(xDoc, "WhenOrderOperate/ConfimOK", src.WhenOrderOperate_ConfimOK);
                this.WriteMutiNode(xDoc, "WhenOrderOperate/Shipments", src.WhenOrderOperate_Shipments);
                this.WriteMutiNode(xDoc, "WhenOrderOperate/Cancel", src.WhenOrderOperate_Cancel);
                this.WriteMutiNode(xDoc, "WhenOrderOperate/SetInvalid", src.WhenOrderOperate_SetInvalid);
                // 订单 设置 -> 兑换参数 
                this.WriteSingleNode(xDoc, "Ticket/MinPrice", src.Ticket_MinPrice);
                this.WriteMutiNode(xDoc, "ByStockTiming", src.ByStockTiming);

                // 功能性配置 -> 图片参数
                this.WriteSingleNode(xDoc, "Imageinfo/ImageWidth", src.Imagewidth);
                this.WriteSingleNode(xDoc, "Imageinfo/Imageheigth", src.ImageHeigth);
                this.WriteSingleNode(xDoc, "Imageinfo/Imagename", src.ImageName);
                this.WriteSingleNode(xDoc, "Imageinfo/ImageWatermarkWidth", src.ImageWatermarkWidth);
                this.WriteSingleNode(xDoc, "Imageinfo/ImageWatermarkheight", src.ImageWatermarkheight);
                this.WriteSingleNode(xDoc, "Imageinfo/Imagedegree", src.ImageDegree);
                this.WriteSingleNode(xDoc, "Imageinfo/ImageColor", src.ImageColor);
                this.WriteMutiNode(xDoc, "Imageinfo/Type", src.ImageType);

                // 功能性配置 -> 水印参数
                this.WriteSingleNode(xDoc, "Writinginfo/WritingImageWidth", src.WritingImageWidth);
                this.WriteSingleNode(xDoc, "Writinginfo/WritingImageheigth", src.WritingImageheigth);
                this.WriteSingleNode(xDoc, "Writinginfo/WritingImagename", src.WritingImagename);
                this.WriteSingleNode(xDoc, "Writinginfo/Text", src.WritingText);
                this.WriteSingleNode(xDoc, "Writinginfo/FontSize", src.WritingFontSize);
                this.WriteSingleNode(xDoc, "Writinginfo/WritingImageColor", src.WritingImageColor);
                this.WriteMutiNode(xDoc, "Writinginfo/WritingType", src.WritingType);
                this.WriteSingleNode(xDoc, "Writinginfo/Writingfont", src.Writingfont);


                // Save rewrites the whole file from the in-memory document, including nodes this
                // method did not touch.
                xDoc.Save(strFile);
                return -1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 节点写入
        /// </summary>
        public virtual void WriteSingleNode(XmlDocument xmlDoc, string Key, string Value)
        {
            // SelectSingleNode returns null when the path matches nothing. The resulting exception
            // on InnerText is caught and ignored, so an unknown key leaves the document unchanged
            // and gives the caller no signal.
            try
            {
                // strRoot is absolute, so the lookup starts at the document root even though it is
                // called on DocumentElement; the root element must therefore be BaseConfig.
                XmlNode xmlNode = xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key);
                xmlNode.InnerText = utils.EncodeBase64(Value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the same lookup as WriteSingleNode but assigns InnerXml, which parses the encoded
        /// value as markup. If that value is not a well-formed fragment, the exception is swallowed
        /// and the node keeps its old content.
        /// </summary>
        private void WriteInnerXML(XmlDocument xmlDoc, string Key, string Value)
        {
            try
            {
                XmlNode xmlNode = xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key);
                xmlNode.InnerXml = utils.EncodeBase64(Value);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Multi-choice settings keep their options as Status children and the current choice in a
        /// SelectedIndex child. Only SelectedIndex is rewritten, from src.Value, so the option list
        /// in the file stays as it is. A null src or a missing node is absorbed by the catch.
        /// </summary>
        private void WriteMutiNode(XmlDocument xmlDoc, string Key, BrineRio.Entity.BaseConfigNode src)
        {
            try
            {
                XmlNode xmlNode = xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key + "/SelectedIndex");
                xmlNode.InnerText = utils.EncodeBase64(src.Value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads from a document that is already loaded, so a caller can take several values from
        /// one load. Returns an empty string when the node is missing or decoding throws.
        /// </summary>
        private string ReadSingleNode(XmlDocument xmlDoc, string Key)
        {
            try
            {
                string result = xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key).InnerText;
                result = utils.DecodeBase64(result);
                return result;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Loads and parses the file again on every call. Any failure (path lookup, load, missing
        /// node or decoding) returns an empty string, which callers cannot tell apart from a value
        /// that decodes to empty.
        /// </summary>
        public virtual string ReadSingleNode(string Key)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                strFilePath = Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "BaseConfig.xml";
                xmlDoc.Load(HttpContext.Current.Server.MapPath(strFilePath));

                string result = xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key).InnerText;
                result = utils.DecodeBase64(result);
                return result;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reads InnerXml rather than InnerText, pairing with WriteInnerXML, so entity references
        /// stay as markup instead of being resolved before decoding.
        /// </summary>
        private string ReadInnerXML(XmlDocument xmlDoc, string Key)
        {
            try
            {
                string result = xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key).InnerXml;
                result = utils.DecodeBase64(result);
                return result;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// File-loading version of the InnerXml read. Like the other public overloads, it returns
        /// an empty string on any failure.
        /// </summary>
        public virtual string ReadInnerXML(string Key)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                strFilePath = Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "BaseConfig.xml";
                xmlDoc.Load(HttpContext.Current.Server.MapPath(strFilePath));

                string result = xmlDoc.DocumentElement.SelectSingleNode(strRoot + Key).InnerXml;
                result = utils.DecodeBase64(result);
                return result;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Builds a BaseConfigNode from a loaded document. Name is the key and Value is the decoded
        /// SelectedIndex text. Items gets one entry per Status child, using the element text as
        /// name and its value attribute as value. The Status entries are not passed through
        /// DecodeBase64.
        /// </summary>
        private BrineRio.Entity.BaseConfigNode ReadMutiNode(XmlDocument xmlDoc, string Key)
        {
            string strPath = strRoot + Key;
            BrineRio.Entity.BaseConfigNode sNode = new BrineRio.Entity.BaseConfigNode();
            XmlNode xmlNode = xmlDoc.DocumentElement;
            XmlNodeList xmlValues = xmlNode.SelectNodes(strPath + "/Status");

            // A missing SelectedIndex only blanks Value; the Status list below is still collected.
            try
            {
                sNode.Name = Key;
                sNode.Value = xmlNode.SelectSingleNode(strPath + "/SelectedIndex").InnerText;
                sNode.Value = utils.DecodeBase64(sNode.Value);
            }
            catch
            {
                sNode.Value = "";
            }

            string value,
                   name;

            // This loop is outside the try, so a Status element without a value attribute throws a
            // NullReferenceException to the caller instead of being absorbed.
            foreach (XmlNode node in xmlValues)
            {
                name = node.InnerText;
                value = node.Attributes["value"].Value;
                sNode.Items.Add(name, value);
            }

            return sNode;
        }
        /// <summary>
        /// Loads the file itself and does everything inside one try. If SelectedIndex is missing,
        /// nothing after it runs and Items stays empty. If a later Status lacks its value
        /// attribute, Value is reset to empty but the items added before it remain.
        /// </summary>
        public virtual BrineRio.Entity.BaseConfigNode ReadMutiNode(string Key)
        {
            string value = "";
            string name = "";
            string strPath = strRoot + Key;
            XmlDocument xmlDoc = new XmlDocument();
            BrineRio.Entity.BaseConfigNode sNode = new BrineRio.Entity.BaseConfigNode();

            try
            {
                strFilePath = Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath + "BaseConfig.xml";
                xmlDoc.Load(HttpContext.Current.Server.MapPath(strFilePath));

                XmlNode xmlNode = xmlDoc.DocumentElement;
                sNode.Name = Key;
                sNode.Value = xmlNode.SelectSingleNode(strPath + "/SelectedIndex").InnerText;
                sNode.Value = utils.DecodeBase64(sNode.Value);

                XmlNodeList xmlValues = xmlNode.SelectNodes(strPath + "/Status");

                foreach (XmlNode node in xmlValues)
                {
                    name = node.InnerText;
                    value = node.Attributes["value"].Value;
                    sNode.Items.Add(name, value);
                }
            }
            catch
            {
                sNode.Value = "";
            }

            return sNode;
        }

        /// <summary>
        /// 只保留数字、逗号和空格的编号列表
        /// </summary>
        private static string SafeIdList(string ids)
        {
            // Removes every character other than digits, commas and spaces, and turns null into an
            // empty string; for example "3,5;x" becomes "3,5". Callers paste the result straight
            // into IN (...) or = comparisons, so the input must contain at least one digit or the
            // SQL is left without an operand.
            return Regex.Replace(ids ?? "", "[^0-9, ]", "");
        }

        #endregion

                        #region DataServices 组件 - 基础框架 - 网页的权限管理

        /// <summary>
        /// 取网页列表[第一级列表]
        /// </summary>
        public virtual DataTable GetPageFirst()
        {
            // Pages form a three-level tree keyed by FirstID, SecondID and ThirdID. A top-level
            // page has both lower ids at zero; this returns every such page regardless of
            // category.
            string sql = "SELECT * "
                       + "FROM Web_Page "
                       + "WHERE SecondID = 0 "
                       + "  AND ThirdID = 0 "
                       + "ORDER BY FirstID, SecondID, OrderID";

            return DbHelper.ExecuteDataTable(sql);
        }
        /// <summary>
        /// Applies the same top-level filter, but reads from Web_AdminPageRoleView for one
        /// administrator, matched on the view's Name column, and keeps only the MenuPage category.
        /// Rows come back as the view yields them, without DISTINCT.
        /// </summary>
        public virtual DataTable GetPageFrist(string AdminID)
        {
            DataTable dtRetn = null;

            string sql = "SELECT * "
                       + "FROM Web_AdminPageRoleView  "
                       + "WHERE SecondID = 0 "
                       + "  AND ThirdID = 0 "
                       + "  AND Name = '" + utils.CheckStr(AdminID) + "'"
                       + "  AND CategoryCode = 'MenuPage'  "
                       + "ORDER BY FirstID, SecondID, OrderID";

            dtRetn = DbHelper.ExecuteDataTable(sql);

            return dtRetn;
        }

        /// <summary>
        /// 取网页列表[第一级列表]
        /// </summary>
        public virtual DataTable GetFirstPageWithLeft(string AdminID)
        {
            DataTable dtRetn = null;

            // DISTINCT over these four columns collapses view rows that share them, so each
            // reachable top-level page appears once. Sorting is by OrderID first, whereas
            // GetPageFrist sorts by FirstID.
            string sql = "SELECT DISTINCT PageID,PageName,FirstID,OrderID "
                       + "FROM Web_AdminPageRoleView  "
                       + "WHERE SecondID = 0 "
                       + "  AND ThirdID = 0 "
                       + "  AND Name = '" + utils.CheckStr(AdminID) + "'"
                       + "  AND CategoryCode = 'MenuPage'  "
                       + "ORDER BY OrderID, FirstID";

            dtRetn = DbHelper.ExecuteDataTable(sql);

            return dtRetn;
        }

        /// <summary>
        /// 取菜单页面列表[第一级列表]
        /// </summary>
        public virtual DataTable GetMenuPageFirst()
        {
            // Unlike GetPageFirst, keeps only MenuPage rows. It applies no per-administrator
            // filter.
            string sql = "SELECT * "
                       + "FROM Web_Page "
                       + "WHERE SecondID = 0 "
                       + "  AND ThirdID = 0 "
                       + "  AND CategoryCode = 'MenuPage' "
                       + "ORDER BY FirstID, SecondID, OrderID";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取网页列表[第二级列表]
        /// </summary>
        public virtual DataTable GetPageSecond(string id)
        {
            // Returns the second-level pages under one top-level group: SecondID non-zero, ThirdID
            // zero, and FirstID taken from id after SafeIdList. For example, id "4" yields the
            // children of group 4.
            string sql = "SELECT * "
                       + "FROM Web_Page "
                       + "WHERE FirstID = " + SafeIdList(id) + " "
                       + "  AND SecondID <> 0 "
                       + "  AND ThirdID = 0 "
                       + "ORDER BY SecondID, OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取得[第二级列表]
        /// </summary>
        public virtual DataTable GetPageSecondByName(string AdminId)
        {
            // Returns second-level menu pages for one administrator across all top-level groups,
            // since no FirstID condition is applied.
            string sql = "SELECT * "
                       + "FROM Web_AdminPageRoleView  "
                       + "WHERE SecondID <> 0 "
                       + "  AND ThirdID = 0 "
                       + "  AND Name = '" + utils.CheckStr(AdminId) + "'"
                       + "  AND CategoryCode = 'MenuPage'  "
                       + "ORDER BY SecondID, OrderID";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取网页列表[第二级列表]
        /// </summary>
        public virtual DataTable GetPageSecond(string id, string AdminId)
        {
            // Combines the two filters above: one group's second-level menu pages, limited to
            // those present in the named administrator's view rows.
            string sql = "SELECT * "
                       + "FROM Web_AdminPageRoleView  "
                       + "WHERE FirstID = " + SafeIdList(id) + " "
                       + "  AND SecondID <> 0 "
                       + "  AND ThirdID = 0 "
                       + "  AND Name = '" + utils.CheckStr(AdminId) + "'"
                       + "  AND CategoryCode = 'MenuPage'  "
                       + "ORDER BY SecondID, OrderID";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取网页列表[第二级列表]
        /// </summary>
        public virtual DataTable GetSecondPageWithLeft(string id, string AdminID)
        {
            // Same filters as GetPageSecond(id, AdminId), but with DISTINCT over the listed
            // columns, which include FilePath. Results are ordered by OrderID before SecondID.
            string sql = "SELECT DISTINCT PageID,PageName,FirstID,SecondID,OrderID,FilePath "
                       + "FROM Web_AdminPageRoleView  "
                       + "WHERE FirstID = " + SafeIdList(id) + " "
                       + "  AND SecondID <> 0 "
                       + "  AND ThirdID = 0 "
                       + "  AND Name = '" + utils.CheckStr(AdminID) + "'"
                       + "  AND CategoryCode = 'MenuPage'  "
                       + "ORDER BY OrderID, SecondID";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取得[第二级列表]
        /// </summary>
        public virtual DataTable GetMenuPageSecond(string id)
        {
            // Returns the second level of one group, limited to MenuPage and read from Web_Page
            // with no administrator filter.
            string sql = "SELECT * "
                       + "FROM Web_Page "
                       + "WHERE FirstID = " + SafeIdList(id) + " "
                       + "  AND SecondID <> 0 "
                       + "  AND ThirdID = 0 "
                       + "  AND CategoryCode = 'MenuPage' "
                       + "ORDER BY SecondID, OrderID";

            return DbHelper.ExecuteDataTable(sql);
        }

                #region 页面权限验证

            /// <summary>
            /// 权限验证 -  页面
            /// </summary>
            public virtual bool GetPageRole(string PageName, string AdminID)
            {
                // Access needs two grants. The first query checks that one of the admin's roles
                // has power on a top-level page of the requested page's group (B shares A's
                // FirstID and has SecondID zero). The second checks for a role with power on the
                // requested page itself. A page in group 4 is allowed only if both are granted.
                DataTable dtRetn = null;

                // Any exception, including a database error, is reported as no access.
                try
                {
                    string sql = "SELECT B.ID AS PageID, B.Name AS PageName,B.FilePath, "
                               + "       D.*, E.ID AS AdminID, E.Name AS AdminName  " + "\n"
                               + "FROM Web_Page A " + "\n"
                               + " INNER JOIN Web_Page B ON A.FirstID = B.FirstID AND B.SecondID = 0" + "\n"
                               + " INNER JOIN Web_PagePower C ON B.ID = C.PageID " + "\n"
                               + " INNER JOIN Web_AdminRole D ON C.RoleID = D.RoleID " + "\n"
                               + " INNER JOIN Web_Admin E ON D.AdminID = E.ID AND E.Name = '" + utils.CheckStr(AdminID) + "' " + "\n"
                               + "WHERE A.FilePath = '" + utils.CheckStr(PageName) + "'";

                    dtRetn = DbHelper.ExecuteDataTable(sql);

                    if (dtRetn == null || dtRetn.Rows.Count <= 0)
                    {
                        return false;
                    }

                    // Runs only after the group check found rows. For a page that is itself
                    // top-level, A can also match as B, so one grant on it satisfies both queries.
                    sql = " SELECT A.ID AS PageID, A.Name AS PageName,A.FilePath, "
                        + "        C.*, D.ID AS AdminID, D.Name AS AdminName  " + "\n"
                        + "FROM Web_Page A " + "\n"
                        + " INNER JOIN Web_PagePower B ON A.ID = B.PageID " + "\n"
                        + " INNER JOIN Web_AdminRole C ON B.RoleID = C.RoleID" + "\n"
                        + " INNER JOIN Web_Admin D ON C.AdminID = D.ID AND D.Name = '" + utils.CheckStr(AdminID) + "' " + "\n"
                        + "WHERE A.FilePath = '" + utils.CheckStr(PageName) + "' ";
                     dtRetn = DbHelper.ExecuteDataTable(sql);

                    if (dtRetn == null || dtRetn.Rows.Count <= 0)
                    {
                        return false;
                    }

                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// 权限验证 -  管理员 -  页面
            /// </summary>
            public virtual DataTable GetPageControlRole(string PageName, string AdminID)
            {
                // Lists the controls on the page whose FilePath equals PageName that the named
                // admin may use. Each control is joined through Web_PageControlPower to a role
                // that must exist in Web_Role and be assigned to the admin, so a control granted
                // through two of the admin's roles yields two rows. An empty table means no
                // control is granted.
                string sql = " SELECT A.ID AS PageControlID ,  "
                           + "        A.NAME AS ControlName ,  "
                           + "        B.ID AS PageID ,  "
                           + "        B.NAME AS PageName ,  "
                           + "        B.FILEPATH AS FilePath ,  "
                           + "        C.* ,  "
                           + "        F.ID AS AdminID ,  "
                           + "        F.NAME AS [Name]  " + "\n"
                           + "FROM Web_PageControl A  " + "\n"
                           + " INNER JOIN Web_Page B ON A.PageID = B.ID AND B.FilePath = '" + utils.CheckStr(PageName) + "'  " + "\n"
                           + " INNER JOIN Web_PageControlPower C ON A.ID = C.PageControlID  " + "\n"
                           + " INNER JOIN Web_Role D ON C.RoleID = D.ID  " + "\n"
                           + " INNER JOIN Web_AdminRole E ON D.ID = E.RoleID  " + "\n"
                           + " INNER JOIN Web_Admin F ON E.AdminID = F.ID AND F.Name = '" + utils.CheckStr(AdminID) + "' ";

                return DbHelper.ExecuteDataTable(sql);
            }

                #endregion

                #region 島各署

            /// <summary>
            /// Returns every department, soft-deleted ones included, highest id first.
            /// </summary>
            public virtual DataTable GetDepartmentAll()
            {
            string sql = "SELECT ID, Name, ShortName, CreateDate, IsDel, Creator  "
                       + "FROM Web_Department "
                       + "ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(sql);
            }

            /// <summary>
            /// shortName filters by substring only when it is non-empty. isDel filters only when it
            /// is 0 or 1, so any other value, such as -1, returns both live and deleted
            /// departments.
            /// </summary>
            public virtual DataTable GetDepartmentSearch(string shortName, int isDel)
            {
            string sql = "SELECT ID, Name, ShortName, CreateDate, IsDel, Creator  "
                       + "FROM Web_Department where 1=1 ";

            if (shortName != string.Empty)
            {
                sql += " AND ShortName LIKE '%" + utils.CheckStr(shortName) + "%' ";
            }

            if (isDel == 0 || isDel == 1)
            {
                sql += " AND isDel=" + isDel + " ";
            }

            sql += " ORDER BY ID DESC ";

            return DbHelper.ExecuteDataTable(sql);
            }
            /// <summary>
            /// Soft delete: sets IsDel to 1 for every id in the comma list and leaves the rows in
            /// place. Returns the count from ExecuteNonQuery.
            /// </summary>
            public virtual int DeleteDepartmentStatus(string id)
            {
            string sql = "UPDATE Web_Department SET IsDel = 1 "
                       + "WHERE id  IN( " + SafeIdList(utils.CheckStr(id)) + ")";

            return DbHelper.ExecuteNonQuery(sql);
        }

            /// <summary>
            /// Hard delete in two statements, in this order: administrators in these departments
            /// are first moved to DeptID 0, then the departments are removed, so no admin row
            /// points at a removed id. Both statements go to DbHelper.ExcuteTransactionSql
            /// together. The result is -1 when that call returns and 0 when it throws, not a row
            /// count.
            /// </summary>
            public virtual int DeleteDepartment(string ids)
            {
                string sql = "";
                List<string> arrList = new List<string>();

                sql = "UPDATE Web_Admin SET "
                    + "       DeptID = 0 "
                    + "WHERE DeptID IN (" + SafeIdList(utils.CheckStr(ids)) + ")";
                arrList.Add(sql);

                sql = "DELETE FROM Web_Department "
                    + "WHERE id IN (" + SafeIdList(utils.CheckStr(ids)) + ")";
                arrList.Add(sql);

                try
                {
                    DbHelper.ExcuteTransactionSql(arrList);
                    return -1;
                }
                catch
                {
                    return 0;
                }
            }

            /// <summary>
            /// CreateDate and IsDel are concatenated in their string form without utils.CheckStr;
            /// the text fields pass through it.
            /// </summary>
            public virtual int InsertDepartment(Entity.Department department)
            {
            string sql = "INSERT INTO Web_Department("
                       + "        Name,"
                       + "        ShortName,"
                       + "        CreateDate,"
                       + "        IsDel,"
                       + "       Creator"
                       + "  ) VALUES ("
                       + "  '" + utils.CheckStr(department.Name) + "', "
                       + "  '" + utils.CheckStr(department.ShortName) + "', "
                       + "  '" + department.CreateDate + "', "
                       + "  " + department.IsDel + ", "
                       + "  '" + utils.CheckStr(department.Creator) + "' )";

            return DbHelper.ExecuteNonQuery(sql);
            }
            /// <summary>
            /// Expects a single numeric id, because the SafeIdList result is compared with = rather
            /// than used in IN.
            /// </summary>
            public virtual DataTable GetDepartmentById(string id)
            {
            string sql = "SELECT * FROM Web_Department WHERE id =" + SafeIdList(id);
            return DbHelper.ExecuteDataTable(sql);
            }
            /// <summary>
            /// Changes only Name and ShortName; CreateDate, IsDel and Creator keep their stored
            /// values.
            /// </summary>
            public virtual int UpdateDepartment(string id, Entity.Department department)
            {
            string sql = "UPDATE Web_Department SET "
                       + "        Name = '" + utils.CheckStr(department.Name) + "',"
                       + "        ShortName = '" + utils.CheckStr(department.ShortName) + "'"
                       + "  WHERE id = " + SafeIdList(id);

            return DbHelper.ExecuteNonQuery(sql);
            }

                #endregion

                #region 甘壓埔

            /// <summary>
            /// The LEFT JOIN keeps admins whose DeptID has no department row, such as the 0 set by
            /// DeleteDepartment, with null department columns. Number is renamed No, and the
            /// department's IsDel and Creator become B_IsDel and B_Creator so they do not clash
            /// with the admin's own columns.
            /// </summary>
            public virtual DataTable GetAdminAll()
            {
                string sql = "";
                sql += "SELECT A.ID, A.Name, A.Pass, A.DeptID, A.AddDate, A.LoginDate, A.LoginIP, A.TrueName, ";
                sql += "       A.Number AS No, A.Sex, A.Age, A.Email, A.Tel, A.IsLock, A.IsDel, A.Creator, ";
                sql += "       B.Name AS DeptName, B.ShortName, B.CreateDate, B.IsDel AS B_IsDel, B.Creator AS B_Creator ";
                sql += "  FROM Web_Admin AS A LEFT JOIN ";
                sql += "       Web_Department AS B ON A.DeptID = B.ID ";
                sql += " ORDER BY A.ID DESC";

                return DbHelper.ExecuteDataTable(sql);
            }


            /// <summary>
            /// Each numeric filter is skipped when it is -1, and strName when it is empty; strName
            /// must not be null because its Length is read directly. For example, (-1, "li", 3, 0,
            /// -1) finds live admins of department 3 whose name contains li, locked or not.
            /// </summary>
            public virtual DataTable GetAdminSearch(long id, string strName, int DeptId, int IsDel, int IsLock)
            {
                string sql = "";
                sql += "SELECT A.ID, A.Name, A.Pass, A.DeptID, A.AddDate, A.LoginDate, A.LoginIP, A.TrueName, ";
                sql += "       A.Number As No, A.Sex, A.Age, A.Email, A.Tel, A.IsLock, A.IsDel, A.Creator, ";
                sql += "       B.Name AS DeptName, B.ShortName, B.CreateDate, B.IsDel AS B_IsDel, B.Creator AS B_Creator ";
                sql += "  FROM Web_Admin AS A LEFT JOIN ";
                sql += "       Web_Department AS B ON A.DeptID = B.ID ";
                sql += " WHERE 1 = 1 ";
                if (id != -1)
                {
                    sql += " AND A.ID = " + id + " ";
                }
                if (strName.Length != 0)
                {
                    sql += " AND A.Name LIKE '%" + utils.CheckStr(strName) + "%' ";
                }
                if (DeptId != -1)
                {
                    sql += " AND A.DeptID = " + DeptId + " ";
                }
                if (IsLock != -1)
                {
                    sql += " AND A.IsLock = " + IsLock + " ";
                }
                if (IsDel != -1)
                {
                    sql += " AND A.IsDel = " + IsDel + " ";
                }
                sql += " ORDER BY A.ID DESC ";

                return DbHelper.ExecuteDataTable(sql);
            }

            /// <summary>
            /// Matches the login name exactly and returns every column of Web_Admin, Pass included.
            /// </summary>
            public virtual DataTable GetAdminByName(string uid)
            {
                string sql = "SELECT * FROM Web_Admin "
                           + " WHERE [Name] = '" + utils.CheckStr(uid) + "' ";
                return DbHelper.ExecuteDataTable(sql);
            }

            /// <summary>
            /// Pass is stored exactly as passed in, and numeric fields go in without quotes.
            /// Returns the affected row count.
            /// </summary>
            public virtual int InsertAdmin(Entity.Admin admin)
            {
                string sql = "";
                sql = "INSERT INTO Web_Admin("
                    + "Name, Pass, DeptID, TrueName, Number, Sex, Age, Email, Tel, IsLock, IsDel, Creator "
                    + ") VALUES ( '" + utils.CheckStr(admin.Name) + "',  '" + utils.CheckStr(admin.Pass) + "',  "
                    + "" + admin.DeptID + ",  '" + utils.CheckStr(admin.TrueName) + "',  '" + utils.CheckStr(admin.Number) + "',  "
                    + "" + admin.Sex + ",  " + admin.Age + ",  '" + utils.CheckStr(admin.Email) + "',  '" + utils.CheckStr(admin.Tel) + "',  "
                    + "" + admin.IsLock + ",  " + admin.IsDel + ",  '" + utils.CheckStr(admin.Creator) + "' )";

                return DbHelper.ExecuteNonQuery(sql);
            }

            /// <summary>
            /// Role links are deleted first so no Web_AdminRole row is left for a deleted admin.
            /// Both statements exclude the smallest ID in Web_Admin, so that admin survives even if
            /// listed: with ids "1,2,3" and smallest ID 1, only 2 and 3 are removed. Returns -1 or
            /// 0 as DeleteDepartment does.
            /// </summary>
            public virtual int DeleteAdmin(string ids)
            {
                List<string> arrList = new List<string>();

                arrList.Add("DELETE FROM Web_AdminRole WHERE AdminID IN (" + SafeIdList(ids) + ") AND AdminID NOT IN (SELECT MIN(ID) FROM Web_Admin)");
                arrList.Add("DELETE FROM Web_Admin WHERE ID IN (" + SafeIdList(ids) + ") AND ID NOT IN (SELECT MIN(ID) FROM Web_Admin)");

                try
                {
                    DbHelper.ExcuteTransactionSql(arrList);
                    return -1;
                }
                catch
                {
                    return 0;
                }
            }

            /// <summary>
            /// Soft delete that skips ID 1 by literal value, not the smallest ID used by
            /// DeleteAdmin. The two rules pick the same row only while ID 1 exists.
            /// </summary>
            public virtual int DeleteAdminStatus(string ids)
            {
                string sql = "UPDATE Web_Admin SET IsDel = 1 "
                           + "WHERE ID IN (" + SafeIdList(ids) + ") AND ID > 1";

                return DbHelper.ExecuteNonQuery(sql);
            }

            /// <summary>
            /// admin.Pass must not be null, since its Length decides the password clause. The WHERE
            /// uses =, so ids should hold a single id.
            /// </summary>
            public virtual int UpdateAdmin(string ids, Entity.Admin admin)
            {
                string sql = "";

                sql = "UPDATE Web_Admin SET "
                    + "       Name     = '" + utils.CheckStr(admin.Name) + "',"
                    + "<_Password>"
                    + "       DeptID   =  " + admin.DeptID + ","
                    + "       TrueName = '" + utils.CheckStr(admin.TrueName) + "',"
                    + "       Number   = '" + utils.CheckStr(admin.Number) + "',"
                    + "       Sex      =  " + admin.Sex + ","
                    + "       Age      =  " + admin.Age + ","
                    + "       Email    = '" + utils.CheckStr(admin.Email) + "',"
                    + "       Tel      = '" + utils.CheckStr(admin.Tel) + "',"
                    + "       IsLock   =  " + admin.IsLock + ","
                    + "       IsDel    =  " + admin.IsDel + ","
                    + "       Creator  = '" + utils.CheckStr(admin.Creator) + "' "
                    + " WHERE id = " + SafeIdList(ids) + "";

                // The <_Password> marker keeps the SET list valid either way. An empty Pass
                // removes the marker and leaves the stored password unchanged; otherwise it
                // becomes a Pass assignment whose trailing comma precedes DeptID.
                if (admin.Pass.Length == 0)
                    sql = sql.Replace("<_Password>", "");
                else
                    sql = sql.Replace("<_Password>", "Pass = '" + utils.CheckStr(admin.Pass) + "', ");

                return DbHelper.ExecuteNonQuery(sql);
            }

            /// <summary>
            /// Matches on login Name rather than ID, so every row with that name receives the new
            /// password. The value is stored as given.
            /// </summary>
            public virtual int ChangeAdminPassword(string Uid, string Password)
            {
                string sql = "UPDATE Web_Admin SET "
                           + " Pass = '" + utils.CheckStr(Password) + "' "
                           + " WHERE Name = '" + utils.CheckStr(Uid) + "' ";

                return DbHelper.ExecuteNonQuery(sql);
            }

            #endregion

                #region 所欺壓埔

            /// <summary>
            /// Category names come from Web_Menu rows whose MenuCategoryCode is PageCategory. The
            /// LEFT JOIN keeps pages with no such row, with CategoryName null.
            /// </summary>
            public virtual DataTable GetPageAll()
            {
            string sql = "SELECT A.*, B.Name AS CategoryName "
                       + "FROM Web_Page A "
                       + "LEFT JOIN Web_Menu B "
                       + "         ON A.CategoryCode = B.Code "
                       + "        AND B.MenuCategoryCode = 'PageCategory' "
                       + "ORDER BY A.FirstID, A.SecondID, A.OrderID";

            return DbHelper.ExecuteDataTable(sql);
            }

            /// <summary>
            /// The strFilePath parameter hides the config-path field of the same name, so this
            /// method never reads or changes that field. Numeric filters are skipped at -1 and text
            /// filters when empty; strName and strFilePath must not be null.
            /// </summary>
            public virtual DataTable GetPageSearch(long id, int FirstID, int SecondID, int IsDel, string strName, string strFilePath)
            {
                string sql = "";
                sql += "SELECT A.*, B.Name AS CategoryName ";
                sql += "FROM Web_Page A ";
                sql += "LEFT JOIN Web_Menu B ";
                sql += "         ON A.CategoryCode = B.Code ";
                sql += "        AND B.MenuCategoryCode = 'PageCategory' ";
                sql += "WHERE 1 = 1 ";

                if (id != -1)
                {
                    sql += " AND A.ID = " + id + " ";
                }
                if (FirstID != -1)
                {
                    sql += " AND A.FirstID = " + FirstID + " ";
                }
                if (SecondID != -1)
                {
                    sql += " AND A.SecondID = " + SecondID + " ";
                }
                if (IsDel != -1)
                {
                    sql += " AND A.IsDel = " + IsDel + " ";
                }
                if (strName.Length != 0)
                {
                    sql += " AND A.Name LIKE '%" + utils.CheckStr(strName) + "%' ";
                }
                if (strFilePath.Length != 0)
                {
                    sql += " AND A.FilePath LIKE '%" + utils.CheckStr(strFilePath) + "%' ";
                }
                sql += " ORDER BY A.FirstID, A.SecondID, A.OrderID";

                return DbHelper.ExecuteDataTable(sql);
            }
        #endregion

        #endregion

    }
}
