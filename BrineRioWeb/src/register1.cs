/*
 * Page class that adds nothing to its TplPage base.
 */
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    public class register1 : TplPage
    {
        /// <summary>
        /// Body is empty; only TplPage's parameterless constructor runs.
        /// </summary>
        public register1()
        {
        }
    }
}
