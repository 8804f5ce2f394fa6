// 模板标签公用脚本。
// 编辑页（页面、标签、样式）：OpenLabel 打开标签/样式对话框，对话框把结果交给 InsertLabel 插到编辑框光标处。
// 标签对话框：BuildLabel 把带 lab 属性的输入拼成 {Web:部分=名称┆设置$值┆...}（名称取自 LabelName 的值“部分=名称”）。

// 编辑页上的“插入标签”下拉框
function LabelMenu() {
	var d = ["Public_Dialog", "通用标签", "Category_Dialog", "商品分类列表", "Category_Link_Dialog", "商品分类常规", "Malls_Dialog", "商品列表",
		"Malls_Link_Dialog", "商品常规", "Brand_Dialog_New", "品牌列表", "Brand_Link_Dialog_New", "品牌常规", "Brand_Dialog", "优惠券列表",
		"Brand_Link_Dialog", "优惠券常规", "Article_Dialog", "文章列表", "Article_Link_Dialog", "文章常规", "ArticleCategory_Dialog", "文章分类列表",
		"ArticleCategory_Link_Dialog", "文章分类常规", "Notice_Dialog", "公告列表", "Notice_Link_Dialog", "公告常规", "Guide_Dialog", "导购列表",
		"Guide_Link_Dialog", "导购常规", "Activity_Dialog", "活动列表", "Activity_Link_Dialog", "活动常规", "Group_Dialog", "团购列表",
		"Group_Link_Dialog", "团购常规", "Snatch_Dialog", "夺宝奇兵列表", "Snatch_Link_Dialog", "夺宝奇兵常规", "Ads", "广告"];
	var h = "<select onchange=\"if(this.value)OpenLabel(this.value);this.selectedIndex=0\"><option value=\"\">插入标签...</option>";
	for (var i = 0; i < d.length; i += 2) h += "<option value=\"Template_Lable_" + d[i] + ".aspx\">" + d[i + 1] + "</option>";
	document.write(h + "</select>");
}

function OpenLabel(url) {
	window.open(url, "label", "width=680,height=600,scrollbars=yes,resizable=yes");
	return false;
}

// 编辑页里的标签按钮：按部分打开对应对话框，并带上原标签以便修改
function SelectLabel(label) {
	var m = /^\{Web:([^=]*)=/i.exec(label), part = m ? m[1].toUpperCase() : "PUB";
	var pages = { MS: "Template_Lable_Malls_Dialog", AS: "Template_Lable_Article_Dialog", NS: "Template_Lable_Notice_Dialog",
		BS: "Template_Lable_Brand_Dialog_New", HS: "Template_Lable_Activity_Dialog", GS: "Template_Lable_Group_Dialog",
		SS: "Template_Lable_Snatch_Dialog", DS: "Template_Lable_Guide_Dialog", YS: "Template_Lable_Brand_Dialog" };
	return OpenLabel((pages[part] || "Template_Lable_Public_Dialog") + ".aspx?t=" + encodeURIComponent(label));
}

function InsertLabel(text) {
	var box = document.getElementById("fckcontent");
	if (box == null) return;
	if (typeof box.selectionStart == "number") {
		var at = box.selectionStart;
		box.value = box.value.substring(0, at) + text + box.value.substring(box.selectionEnd);
		box.selectionStart = box.selectionEnd = at + text.length;
	}
	else box.value += text;
	box.focus();
}

// 对话框：拼出标签，放进 LabelText，再交给打开本窗口的编辑页
function BuildLabel() {
	var label = "{Web:" + document.getElementById("LabelName").value, all = document.getElementsByTagName("*");
	for (var i = 0; i < all.length; i++) {
		var p = all[i].getAttribute("lab");
		if (p == null || all[i].disabled) continue;
		var v = all[i].type == "checkbox" ? (all[i].checked ? "1" : "0") : all[i].value.replace(/[┆\{\}]/g, "");
		if (v != "") label += "┆" + p + "$" + v;
	}
	label += "}";
	if (label.indexOf("┆") == -1) label = label.replace("}", "┆}");
	document.getElementById("LabelText").value = label;
	if (window.opener && window.opener.InsertLabel) window.opener.InsertLabel(label);
	return false;
}

// 样式对话框：字段按钮把 {部分:字段} 交给编辑页
function InsertField(text) {
	if (window.opener && window.opener.InsertLabel) window.opener.InsertLabel(text);
	else prompt("复制下面的字段", text);
	return false;
}

// 后台 LabelType 给出的标签类型（第几项）
function showtab(n) { SelectType(n); }
function showHiddenField(n) { SelectType(n); }
function SelectType(n) {
	var s = document.getElementById("LabelName");
	if (s != null && n > 0 && n <= s.options.length) s.selectedIndex = n - 1;
}

// 打开时：下拉框按 v 属性选中原值，分类按 categoryv；有原标签（地址里的 t）时选中它的名称
window.onload = function () {
	var sel = document.getElementsByTagName("select");
	for (var i = 0; i < sel.length; i++) {
		var v = sel[i].getAttribute("v");
		if (v) sel[i].value = v;
	}
	var c = document.getElementById("category"), cv = document.getElementById("categoryv");
	if (c && cv) {
		c.disabled = cv.value == "" || cv.value == "0";
		if (!c.disabled) { c.value = cv.value; document.getElementById("usecategory").checked = true; }
	}
	var m = /[?&]t=([^&]*)/.exec(location.search), s = document.getElementById("LabelName");
	if (m && s) {
		var t = /^\{Web:([^=]*=[^┆]*)/i.exec(decodeURIComponent(m[1].replace(/\+/g, " ")));
		for (var j = 0; t && j < s.options.length; j++)
			if (s.options[j].value.toLowerCase() == t[1].toLowerCase()) s.selectedIndex = j;
		var box = document.getElementById("LabelText");
		if (box) box.value = decodeURIComponent(m[1].replace(/\+/g, " "));
	}
};
