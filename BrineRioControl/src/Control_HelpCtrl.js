// 帮助图标(HelpCtrl)：title 为 "header=[标题] hideselects=[on]body=[说明]" 的元素，鼠标移上时在旁边
// 显示标题和说明（说明可带 HTML），移开时隐藏；浏览器自带的 title 提示去掉。
var HelpCtrl_Tip = null;

function HelpCtrl_Part(title, name) {
	var m = new RegExp(name + "=\\[([^\\]]*)\\]").exec(title);
	return m ? m[1] : "";
}

function HelpCtrl_Target(e) {
	var el = e.target || e.srcElement;
	var title = el.getAttribute ? el.getAttribute("title") : null;
	if (title != null && title.indexOf("header=[") == 0) {
		el.helpCtrlTitle = title;
		el.removeAttribute("title");
	}
	return el.helpCtrlTitle == null ? null : el;
}

function HelpCtrl_Move(e) {
	if (HelpCtrl_Tip == null || HelpCtrl_Tip.style.display == "none") return;
	HelpCtrl_Tip.style.left = (e.pageX + 12) + "px";
	HelpCtrl_Tip.style.top = (e.pageY + 12) + "px";
}

function HelpCtrl_Over(e) {
	var el = HelpCtrl_Target(e);
	if (el == null) return;
	if (HelpCtrl_Tip == null) {
		HelpCtrl_Tip = document.createElement("div");
		HelpCtrl_Tip.style.cssText = "position:absolute;z-index:1000;max-width:300px;border:1px solid #999;background:#ffffe1;font-size:12px;";
		document.body.appendChild(HelpCtrl_Tip);
	}
	HelpCtrl_Tip.innerHTML = "<div style=\"background:#e8e8e8;padding:2px 4px;font-weight:bold\">" + HelpCtrl_Part(el.helpCtrlTitle, "header")
		+ "</div><div style=\"padding:4px\">" + HelpCtrl_Part(el.helpCtrlTitle, "body") + "</div>";
	HelpCtrl_Tip.style.display = "";
	HelpCtrl_Move(e);
}

function HelpCtrl_Out(e) {
	if (HelpCtrl_Tip != null && HelpCtrl_Target(e) != null) HelpCtrl_Tip.style.display = "none";
}

document.addEventListener("mouseover", HelpCtrl_Over, false);
document.addEventListener("mousemove", HelpCtrl_Move, false);
document.addEventListener("mouseout", HelpCtrl_Out, false);
