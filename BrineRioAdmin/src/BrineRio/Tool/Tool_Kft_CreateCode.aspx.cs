/*
 * Writes and shows a generated JavaScript embed file. On every request, Page_Load calls BindData,
 * which checks whether weblogin/js/kftcode.js exists on disk and, if so, shows the script tag for
 * copying. Button1_Click rebuilds that file from a fixed template of document.write calls, with
 * the site's base URL filled in. The file is the only state the two paths share, and Page_Load
 * runs before the click handler. So on the postback that first writes the file, the panel only
 * appears on the next request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BrineRio.Data;
using BrineRio.Common;
using System.IO;

namespace BrineRio.Tool
{
    public partial class Tool_Kft_CreateCode : BrineRio.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, so after a click the panel reflects whether the file existed
            // before the click handler ran.
            BindData();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            string path = string.Empty;
            string strText = string.Empty;
            path = Server.MapPath("../weblogin/js/kftcode.js");
            // Panel1 is only made visible here; when the file is missing nothing is changed, and
            // the panel keeps its markup default.
            if (File.Exists(path))
            {
                strText = File.ReadAllText(path);
                Panel1.Visible = true;
                // Puts the script tag inside a textarea, so the browser shows it as copyable text
                // instead of running it.
                lbScript.Text = "<textarea rows=4 cols=95><script src=\""+utils.GetTrueUrl()+"/weblogin/js/kftcode.js\" language=\"javascript\"></script></textarea>";
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Each "{0}" is a literal marker for string.Replace, not string.Format; every
            // occurrence gets the base URL.
            string msg = "document.write(\"<link href='{0}weblogin/js/kft.css' rel='stylesheet' type='text/css'>\");";
            msg += "\r\ndocument.write(\"<div id='Layer1' style='display: none;'>\");";
            msg += "\r\ndocument.write(\"<div style='background:url({0}weblogin/js/right-1.gif); width:180px; height:24px; text-align:right; padding:55px 10px 0 0; font-size:12px;'><a href='javascript:reGet()'>刷新用户信息</a>    <a href='javascript:createLink()'>生成我的链接</a></div>\");";
            msg += "\r\ndocument.write(\"<div class='right_1' id='showUserDiv'>\");";
            msg += "\r\ndocument.write(\"</div>\");";
            msg += "\r\ndocument.write(\"<div style='background:url({0}weblogin/js/right-3.gif); width:190px; height:44px'></div>\");";
            msg += "\r\ndocument.write(\"</div>\");";
            msg += "\r\ndocument.write(\"<div id='Layer2' style='display: none;border-left:1px #6F90CA solid; border-right:1px #6F90CA solid; border-bottom:1px #6F90CA solid; padding:7px; width:944px; background-color:#FFFFFF'>\");";
            msg += "\r\ndocument.write(\"<div style='float:left; width:94px; height:95px'>\");";
            msg += "\r\ndocument.write(\"<div class='foot_1'>\");";
            msg += "\r\ndocument.write(\"<ul>\");";
            msg += "\r\ndocument.write(\"<li><a href='javascript:chgSpan(0)'>顾客订单</a></li>\");";
            msg += "\r\ndocument.write(\"<li><a href='javascript:chgSpan(1)'>浏览轨迹</a></li>\");";
            msg += "\r\ndocument.write(\"<li><a href='http://kf.example/setting/chat_msg_list.php?arg=demoaccount' target='_blank'>聊天记录</a></li>\");";
            msg += "\r\ndocument.write(\"</ul>\");";
            msg += "\r\ndocument.write(\"</div>\");";
            msg += "\r\ndocument.write(\"<div style='width:94px; height:17px; background:url({0}weblogin/js/foot_1.gif) no-repeat; font-size:12px; padding-top:12px'><a href='{0}weblogin/Order_Order_Add_User.aspx' target='_blank'>快速订单</a></div>\");";
            msg += "\r\ndocument.write(\"</div>\");";
            msg += "\r\ndocument.write(\"<div style='border:1px #6F90CA solid; margin-left:5px; float:left; width:844px; height:93px; display:inline'>\");";
            msg += "\r\ndocument.write(\"<div class='foot_2' id='showMergeDiv'>\");";
            msg += "\r\ndocument.write(\"</div>\");";
            msg += "\r\ndocument.write(\"</div>\");";
            msg += "\r\ndocument.write(\"</div>\");";
            // basekfturl is written before kft.js is included, because document.write output runs
            // in order and the variable must exist when kft.js loads.
            msg += "\r\ndocument.write(\"<script type='text/javascript'>var basekfturl = '{0}';</script>\");";
            msg += "\r\ndocument.write(\"<script src='{0}weblogin/js/kft.js' type='text/javascript'></script>\");";
            // If the base URL is B, "{0}weblogin/js/kft.css" becomes "B/weblogin/js/kft.css".
            msg = msg.Replace("{0}", utils.GetTrueUrl()+"/");
            // Overwrites any existing file at the same path that BindData reads.
            File.WriteAllText(Server.MapPath("../weblogin/js/kftcode.js"), msg);
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
        }
    }
}
