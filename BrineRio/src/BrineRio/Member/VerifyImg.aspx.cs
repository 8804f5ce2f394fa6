/*
 * Serves a four-digit verification image as a GIF. A cryptographically random number is stored in
 * the server cache under a fresh GUID key, and that key is sent to the client in the
 * VerifyCodeArticle cookie. Each digit's GIF from images/number is drawn into a white 54×20 bitmap
 * as one of four slices of varying width. The composite is then bent by a sine wave before its
 * bytes are written to the response.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Security.Cryptography;

using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Member
{
    /// <summary>
    /// 文章页面验证码
    /// </summary>
    public partial class VerifyImg :System.Web.UI.Page
    {
        private static double PI = 3.1415926535897932;
        private static double PI2 = 6.283185307179586;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.CreateVerifyImg();
        }
        /// <summary>
        /// 创建验证图片
        /// </summary>
        private void CreateVerifyImg()
        {
            // GetSecureNumber excludes its upper bound, so this yields 1111 to 9998. The value
            // always has four digits, which the four Substring calls below rely on.
            int codeSeed = GetSecureNumber(1111, 9999);

            string rndstr = codeSeed.ToString();

            // Only the GUID key goes to the client; the digits stay in the server cache.
            SetVerifyCookie(rndstr);

            // Each digit picks a file by name: digit 7 loads ../images/number/7.gif, resolved
            // relative to this page.
            Image Img1 = Image.FromFile(Server.MapPath("../images/number/" + rndstr.Substring(0, 1) + ".gif"));
            Image Img2 = Image.FromFile(Server.MapPath("../images/number/" + rndstr.Substring(1, 1) + ".gif"));
            Image Img3 = Image.FromFile(Server.MapPath("../images/number/" + rndstr.Substring(2, 1) + ".gif"));
            Image Img4 = Image.FromFile(Server.MapPath("../images/number/" + rndstr.Substring(3, 1) + ".gif"));
            int intWidth = 54;
            int intHeight = 20;
            Bitmap bmp = new Bitmap(intWidth, intHeight);
            Graphics graph = Graphics.FromImage(bmp);
            SolidBrush solidBrush = new SolidBrush(Color.White);
            graph.FillRectangle(solidBrush, 0, 0, intWidth, intHeight);
            // Three widths come from GetRandomNumber (11 to 15 each), and the fourth takes
            // whatever remains of 54, so it falls between 54−45=9 and 54−33=21. The four slices
            // therefore tile the whole width.
            int[] rndWidths = GetRndWidth(intWidth);
            graph.DrawImage(Img1, 0, 0, rndWidths[0], intHeight);
            graph.DrawImage(Img2, rndWidths[0], 0, rndWidths[1], intHeight);
            graph.DrawImage(Img3, rndWidths[0] + rndWidths[1], 0, rndWidths[2], intHeight);
            graph.DrawImage(Img4, rndWidths[0] + rndWidths[1] + rndWidths[2], 0, rndWidths[3], intHeight);
            Random newRandom = new Random();
            // Random.Next excludes its upper bound, so both the wave amplitude and the phase are 2
            // or 3.
            bmp = TwistImage(bmp, true, newRandom.Next(2, 4), newRandom.Next(2, 4));
            MemoryStream ms = new MemoryStream();
            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
            Response.ClearContent();
            Response.ContentType = "image/Gif";
            Response.BinaryWrite(ms.ToArray());
            solidBrush.Dispose();
            graph.Dispose();
            bmp.Dispose();
        }

        /// <summary>
        /// 获取安全随机数
        /// </summary>
        private int GetSecureNumber(int minValue, int maxValue)
        {
            byte[] buffer = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(buffer);
            }
            // The unsigned 32-bit value modulo the span lands in [minValue, maxValue). For 1111
            // and 9999 the span is 8888, so a raw value of 17777 gives 1111 + 8889 % 8888 = 1112.
            return minValue + (int)(BitConverter.ToUInt32(buffer, 0) % (uint)(maxValue - minValue));
        }

        /// <summary>
        /// 获取宽度
        /// </summary>
        /// <param name="width"></param>
        /// <returns></returns>
        private int[] GetRndWidth(int width)
        {
            int[] iWidths = new int[4];
            iWidths[0] = GetRandomNumber();
            iWidths[1] = GetRandomNumber();
            iWidths[2] = GetRandomNumber();
            iWidths[3] = width - iWidths[0] - iWidths[1] - iWidths[2];

            return iWidths;
        }

        /// <summary>
        /// 实现扭曲效果。
        /// </summary>
        /// <param name="srcBmp">原始的位图。</param>
        /// <param name="bXDir">扭曲的方向。</param>
        /// <param name="dMultValue">扭曲的强度。</param>
        /// <param name="dPhase">相位角。</param>
        /// <returns>经过扭曲的位图。</returns>
        public Bitmap TwistImage(Bitmap srcBmp, bool bXDir, double dMultValue, double dPhase)
        {
            // The destination starts pure white, so spots that no source pixel maps onto stay
            // white, and pixels shifted past an edge are dropped.
            System.Drawing.Bitmap destBmp = new Bitmap(srcBmp.Width, srcBmp.Height);
            Graphics graph = Graphics.FromImage(destBmp);
            graph.FillRectangle(new SolidBrush(System.Drawing.Color.White), 0, 0, destBmp.Width, destBmp.Height);
            
            graph.Dispose();

            double dBaseAxisLen = bXDir ? (double)destBmp.Height : (double)destBmp.Width;

            for (int i = 0; i < destBmp.Width; i++)
            {
                for (int j = 0; j < destBmp.Height; j++)
                {
                    double dx = 0;
                    // The sine input covers one full period across the base axis. With bXDir true,
                    // height 20, row 5, phase 2 and multiplier 3: dx = 2π·5/20 + 2 ≈ 3.571 and sin
                    // ≈ −0.416. Times 3 that is −1.25, which truncates to −1, so that row moves
                    // one column left.
                    dx = bXDir ? (PI2 * (double)j) / dBaseAxisLen : (PI2 * (double)i) / dBaseAxisLen;
                    dx += dPhase;
                    double dy = Math.Sin(dx);

                    int nOldX = 0;
                    int nOldY = 0;
                    // Only one coordinate moves. With bXDir the column shifts by an amount that
                    // varies per row; otherwise the row shifts by an amount that varies per
                    // column.
                    nOldX = bXDir ? i + (int)(dy * dMultValue) : i;
                    nOldY = bXDir ? j : j + (int)(dy * dMultValue);

                    System.Drawing.Color color = srcBmp.GetPixel(i, j);
                    if (nOldX >= 0 && nOldX < destBmp.Width
                     && nOldY >= 0 && nOldY < destBmp.Height)
                    {
                        destBmp.SetPixel(nOldX, nOldY, color);
                    }
                }
            }
            return destBmp;
        }

        /// <summary>
        /// Returns 11 to 15, because Next excludes 16.
        /// </summary>
        private int GetRandomNumber()
        {
            Random ran = new Random();
            return ran.Next(11, 16);
        }

        private void SetVerifyCookie(string rndstr)
        {   
            string currentURL = string.Empty;
            currentURL = BrineRio.Common.utils.GetTrueUrl();
            if (currentURL.ToLower().IndexOf("http://localhost") == -1 && currentURL.ToLower().IndexOf("http://127.0.0.1") == -1)
            {
                HttpContext.Current.Response.Cookies["VerifyCodeArticle"].Domain = currentURL.ToLower().Replace("http://", "").Replace("www.", "");
            }
            string key = Guid.NewGuid().ToString("N");
            // The cached code expires 20 minutes after creation whether or not it is used, while
            // the cookie holding the key lasts 20 years. After those 20 minutes the key has no
            // cached code behind it.
            HttpRuntime.Cache.Insert("VerifyCodeArticle" + key, rndstr, null, DateTime.Now.AddMinutes(20), System.Web.Caching.Cache.NoSlidingExpiration);
            HttpContext.Current.Response.Cookies["VerifyCodeArticle"].Value = key;
            HttpContext.Current.Response.Cookies["VerifyCodeArticle"].Expires = DateTime.Now.AddYears(20);
        }
    }
    
}
