/*
 * Shows a level as a row of repeated images: Value copies of the image at ImageURL, with both
 * properties kept in ViewState.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BrineRio.Control
{
    [DefaultProperty("Value"),ToolboxData("<{0}:LevelCtrl runat=server></{0}:LevelCtrl>")]
    public class LevelCtrl : System.Web.UI.WebControls.WebControl
    {
        [Bindable(true),
        Category("Appearance"),
        DefaultValue(0),
        Localizable(true),
        Description("设置或获取控件的值.")]
        public int Value
        {
            get
            {
                int iValue = 0;
                // The designer always shows 5 images. At run time an unset value reads as 0, so
                // nothing renders.
                if (DesignMode)
                {
                    iValue = 5;
                }
                else 
                {
                    if (ViewState["Value"] != null)
                    {
                        iValue =(int)ViewState["Value"];
                    }
                }


                return iValue;
            }
            set
            {
                ViewState["Value"]=value;
            }
        }

        [Bindable(true),
        Category("Appearance"),
        DefaultValue("0"),
        Localizable(true),
        Description("控件内等级显示用的图片.")]
        public string ImageURL
        {
            get
            {
                // An unset ImageURL reads as an empty string.
                string sValue = "";
                if (ViewState["ImageURL"] != null)
                {
                    sValue = (string) ViewState["ImageURL"];
                }

                return sValue;
            }
            set
            {
                ViewState["ImageURL"] = value;
            }
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            // ImageURL is read once, so every image shares the same source.
            string SrcURL = ImageURL;
            HtmlImage img = null;
           

            try
            {
                // One image is rendered per unit of Value, so Value 3 gives three identical
                // images. Zero or a negative value renders nothing.
                for (int cur = 0; cur < Value; cur++)
                {
                    img = new HtmlImage();
                    img.Src = SrcURL;
                    img.RenderControl(output);
                }

            }
            catch (System.Exception ex)
            {
                // Any exception is written into the page as text instead of the images.
                output.Write(ex.ToString());
            }  
        }//end function

    }
}
