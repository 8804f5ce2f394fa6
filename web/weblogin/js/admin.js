// 后台公用脚本：列表控件(BrineRioGridView/NewBrineRioGridView)行的选中、图片提示
var rowCanSelect = true;

// 鼠标移入(0)/移出(1)时给行加/去底色，选中的行保持底色
function ShowSelect(row, state) {
	if (row.getAttribute("IsSelected") == "1") return;
	row.style.backgroundColor = state == 0 ? "#eef3fb" : "";
}

// 单元格内的连接等不触发整行选中
function RowCanNotSelected(o) { rowCanSelect = false; }
function RowCanSelected(o) { rowCanSelect = true; }

// 点击行：切换该行的选择框，把所有选中的值用逗号连起来写入 CheckedIDS
function CheckByRowID(id) {
	if (!rowCanSelect) return;
	var row = document.getElementById(id);
	if (row == null) return;
	var boxes = row.getElementsByTagName("input");
	for (var i = 0; i < boxes.length; i++) {
		if (boxes[i].type == "checkbox" || boxes[i].type == "radio") {
			if (window.event && (window.event.target || window.event.srcElement) == boxes[i]) break;
			boxes[i].checked = !boxes[i].checked;
			break;
		}
	}
	SetCheckedIDS();
}

function SetCheckedIDS() {
	var ids = [];
	var boxes = document.getElementsByTagName("input");
	for (var i = 0; i < boxes.length; i++) {
		var tr = boxes[i].parentNode;
		while (tr != null && tr.tagName != "TR") tr = tr.parentNode;
		if ((boxes[i].type == "checkbox" || boxes[i].type == "radio") && tr != null && tr.getAttribute("IsSelected") != null) {
			tr.setAttribute("IsSelected", boxes[i].checked ? "1" : "0");
			tr.style.backgroundColor = boxes[i].checked ? "#d5e4f7" : "";
			if (boxes[i].checked) ids.push(boxes[i].value);
		}
	}
	var h = document.getElementById("CheckedIDS");
	if (h != null) h.value = ids.join(",");
}

// 删除等操作前检查是否已选中记录
function CheckSelect() {
	var h = document.getElementById("CheckedIDS");
	if (h == null || h.value == "") { alert("请先选择记录！"); return false; }
	return confirm("确定要执行此操作吗？");
}

// 列表中商品图片的浮动提示
function ddrivetip(html, color, width) {
	var d = document.getElementById("dhtmltooltip");
	if (d == null) {
		d = document.createElement("div");
		d.id = "dhtmltooltip";
		d.style.position = "absolute";
		d.style.border = "1px solid #999";
		document.body.appendChild(d);
		document.onmousemove = function (e) {
			e = e || window.event;
			d.style.left = (e.clientX + document.documentElement.scrollLeft + 12) + "px";
			d.style.top = (e.clientY + document.documentElement.scrollTop + 12) + "px";
		};
	}
	d.innerHTML = html;
	d.style.backgroundColor = color;
	d.style.width = width + "px";
	d.style.display = "block";
}

function hideddrivetip() {
	var d = document.getElementById("dhtmltooltip");
	if (d != null) d.style.display = "none";
}
