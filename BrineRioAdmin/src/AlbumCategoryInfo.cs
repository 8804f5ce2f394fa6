/*
 * Declares enums for watermark kinds and corner positions. Each "New" enum repeats its
 * counterpart's member names with the same numeric values, so casting between a pair by value
 * keeps the same name.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Printing;

using System.Web.Mail;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Web.SessionState;

using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public enum WaterMarkType
    {
        TextMark = 0,
    }

    public enum WaterMarkTypeNew
    {
        TextMark = 0,
    }
    public enum WaterMarkPosition
    {
        /// <summary>
        /// Values run 0 to 3 in the order left-top, left-bottom, right-top, right-bottom, so a
        /// stored value of 2 maps to the right-top corner.
        /// </summary>
        WMP_Left_Top = 0,
        WMP_Left_Bottom = 1,
        WMP_Right_Top = 2,
        WMP_Right_Bottom = 3
    }
    public enum WatermarkPositionNew
    {
        WMP_Left_Top = 0,
        WMP_Left_Bottom = 1,
        WMP_Right_Top = 2,
        WMP_Right_Bottom = 3
    }
}
