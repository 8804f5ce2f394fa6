/*
 * Article home page; its constructor only calls InitPathStr with id "0" for articleindex.aspx.
 */
using System;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    /// <summary>
    /// 文章首页
    /// </summary>
    public class articleindex : TplPage
    {
        public articleindex()
        {
            this.InitPathStr("0", "", "articleindex.aspx");
        }
    }
}
