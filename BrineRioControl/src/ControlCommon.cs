/*
 * Shared static helpers for the controls: turning a UnitType into its CSS suffix, registering a
 * control's embedded script file, and copying inline style entries from one collection to another.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BrineRio.Control
{
    static public class ControlCommon
    {
        #region 单位换算函数组
            /// <summary>
            /// 根据传入的类型，获取单位更主的名称
            /// </summary>
            /// <param name="ut"></param>
            /// <returns></returns>
            public static String GetUnitTypeName(UnitType ut)
            {
                string result = "";

                // Indexed by the enum's numeric value, so UnitType.Pixel (1) gives "px" and
                // UnitType.Percentage (7) gives "%". Any value outside 0 to 9 lands in the catch
                // and yields an empty string.
                string[] UnitArray = new string[] { "", "px", "pt", "pc", "in", "mm", "cm", "%", "em", "ex" };

                try
                {
                    result = UnitArray[System.Convert.ToInt32(ut)];
                }
                catch
                {
                    result = "";
                }

                return result;
            }

            /// <summary>
            /// 注册JavaScript文件(JavaScript须作为资源嵌入程序集中)
            /// </summary>
            /// <param name="pg">Page</param>
            /// <param name="tp">ControlType</param>
            /// <param name="Filename">FileName</param>
            public static void ResgiterJavascript(Page pg, Type tp, String Filename)
            {
                // Any failure is swallowed, leaving the page without the script include and
                // without an error.
                try
                {
                    //指定特殊要求的JavaScript文件
                    if (!pg.ClientScript.IsClientScriptIncludeRegistered("BrineRio_" + Filename))
                    {
                        pg.ClientScript.RegisterClientScriptInclude(
                            "BrineRio_" + Filename, pg.ClientScript.GetWebResourceUrl(tp, "BrineRio.Control." + Filename + ".js"));
                    }

                }
                catch
                {
                }
            }
        #endregion

        #region 拷贝样式文件处理
            public static void CopyStyle(CssStyleCollection Desc, CssStyleCollection Src)
            {
                // Every entry of Src is copied into Desc, replacing a value already there under
                // the same key and adding it otherwise. Entries found only in Desc are kept.
                foreach (String key in Src.Keys)
                {
                    if (Desc[key] != null)
                    {
                        Desc[key] = Src[key];
                    }
                    else
                    {
                        Desc.Add(key, Src[key]);
                    }
                }
            }
        #endregion
            
    }
}
