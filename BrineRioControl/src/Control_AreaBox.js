// 地区选择框(AreaBox)：选中一级地区后，把它的下级地区填入下一个列表（没有下级时不显示），
// 再往下的列表清空并隐藏；选中的地区编号写入 hid03（选“请选择”时为上一级的编号，都没选为 -1）。
// hid01 为地区数据：名称þ编号þ上级编号þ级别(从 0 起)þ上级串þ，记录之间以ÿ分隔；hid02 为列表个数。
// 控件在母版页内时各元素的 id 与 name 不同，这里按 name 取。
function AreaBox_Get(name) {
	return document.getElementsByName(name)[0] || document.getElementById(name);
}

function AreaBox_SelectChange(selPrefix, level, hid01, hid02, hid03) {
	var count = parseInt(AreaBox_Get(hid02).value, 10);
	var i = parseInt(level, 10);
	var value = AreaBox_Get(selPrefix + i).value;
	for (var n = i + 1; n < count; n++) {
		var sel = AreaBox_Get(selPrefix + n);
		sel.options.length = 1;
		sel.style.display = "none";
	}
	if (value != "-1" && i + 1 < count) {
		var next = AreaBox_Get(selPrefix + (i + 1));
		var records = AreaBox_Get(hid01).value.split("\u00ff");
		for (var r = 0; r < records.length; r++) {
			var f = records[r].split("\u00fe");
			if (f.length > 3 && f[2] == value && f[3] == String(i + 1))
				next.options.add(new Option(f[0], f[1]));
		}
		if (next.options.length > 1) next.style.display = "";
	}
	AreaBox_Get(hid03).value = value != "-1" ? value : (i > 0 ? AreaBox_Get(selPrefix + (i - 1)).value : "-1");
	return true;
}
