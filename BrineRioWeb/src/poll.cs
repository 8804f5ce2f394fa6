/*
 * Handles vote submissions when act is "poll". It requires both a pid and a vid, then checks the
 * vid against a comma-joined list kept in the "vid" cookie. Only for an unseen vid does it update
 * the cookies and call RecordPoll, which rereads the request and increments the count for each
 * selected option.
 */
using System;
using System.Web;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    /// <summary>
    /// poll 的摘要说明
    /// </summary>
    public class poll : TplPage
    {

        public poll()
        {
            string act = utils.BrineRioRequest("act", "1");
            string vid = utils.BrineRioRequest("vid", "1");
            string pid = utils.BrineRioRequest("pid", "1");
            string isPoll = string.Empty;

            isPoll = HttpContext.Current.Request.Cookies["isPoll"] == null ? "" : HttpContext.Current.Request.Cookies["isPoll"].Value;
            string vids = HttpContext.Current.Request.Cookies["vid"] == null ? "" : HttpContext.Current.Request.Cookies["vid"].Value;
            if (act == "poll")
            {
                if (pid == "" || vid == "")
                {
                    utils.JsAlert("请选择您要投票的选项！");
                }
                else if ((vids + ",").IndexOf("," + vid + ",") == -1)
                {
                    HttpContext.Current.Response.Cookies["isPoll"].Value = "1";
                    // Appends the new id, so the list grows from ",3" to ",3,12".
                    HttpContext.Current.Response.Cookies["vid"].Value = vids + "," + vid;

                    this.RecordPoll();
                    utils.JsAlert("投票成功，谢谢您的支持！");
                }
                else
                {
                    utils.JsAlert("你已经投过票了，请不要重复投票！");
                }
            }

        }

        private void RecordPoll()
        {
            string pid = utils.BrineRioRequest("pid", "1");
            string vid = utils.BrineRioRequest("vid", "1");
            // The same empty check as in the constructor, because this method reads the parameters
            // itself.
            if (pid == "" || vid == "")
            {
                utils.JsAlert("请选择您要投票的选项！");
            }
            else if (pid.IndexOf(",") == -1)
            {
                DatabaseProvider.GetInstance().UpdateVoteCount(vid, pid);
                DatabaseProvider.GetInstance().UpdateVoteTotalCount(vid);
            }
            else
            {
                // Several options arrive comma-separated. Each option raises its own count, and
                // the total for vid rises once per option, so pid "4,5" adds 2 to the total.
                string[] ss = pid.Split(',');
                for (int i = 0; i < ss.Length; i++)
                {
                    DatabaseProvider.GetInstance().UpdateVoteCount(vid, ss[i]);
                    DatabaseProvider.GetInstance().UpdateVoteTotalCount(vid);
                }
            }
        }
    }
}
