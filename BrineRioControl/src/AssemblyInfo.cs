using System.Web.UI;

// 控件的客户端脚本（嵌入的资源，见 ControlCommon.ResgiterJavascript）
[assembly: WebResource("BrineRio.Control.Control_AreaBox.js", "text/javascript")]
[assembly: WebResource("BrineRio.Control.Control_HelpCtrl.js", "text/javascript")]
[assembly: WebResource("BrineRio.Control.Control_ImageBox.js", "text/javascript")]
[assembly: WebResource("BrineRio.Control.Control_SelectListBox.js", "text/javascript")]
