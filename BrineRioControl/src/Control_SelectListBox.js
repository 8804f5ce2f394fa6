// 选择列表框(SelectListBox)：左边列出所选分类（勾选“显示子分类内容”时连同它的下级分类）里还没选的项，
// 添加/删除把项在左右两边之间移动；右边各项的编号用逗号连起来写入 hid01，所选分类写入 hid02。
// 各函数的参数依次为：子分类勾选框、分类列表、左边列表、右边列表、hid01、hid02、
// hid03（数据：名称þ编号þ分类编号，记录之间以ÿ分隔）、hid04（分类数据，分类列表的各项已带上级串 Family）。
function SelectListBox_CategoryChange(chk, category, src, desc, hid01, hid02, hid03, hid04) {
	var categoryList = document.getElementById(category);
	var id = categoryList.value;
	var ids = "," + id + ",";
	if (document.getElementById(chk).checked) {
		for (var i = 0; i < categoryList.options.length; i++) {
			if ((categoryList.options[i].getAttribute("Family") || "").indexOf("," + id + ",") >= 0)
				ids += categoryList.options[i].value + ",";
		}
	}
	var chosen = "," + document.getElementById(hid01).value + ",";
	var srcList = document.getElementById(src);
	srcList.options.length = 0;
	var records = document.getElementById(hid03).value.split("\u00ff");
	for (var r = 0; r < records.length; r++) {
		var f = records[r].split("\u00fe");
		if (f.length > 2 && ids.indexOf("," + f[2] + ",") >= 0 && chosen.indexOf("," + f[1] + ",") < 0) {
			var option = new Option(f[0], f[1]);
			option.setAttribute("CategoryID", f[2]);
			srcList.options.add(option);
		}
	}
	document.getElementById(hid02).value = id;
	return true;
}

// 右边列表各项的编号写入 hid01
function SelectListBox_Save(desc, hid01) {
	var descList = document.getElementById(desc);
	var ids = [];
	for (var i = 0; i < descList.options.length; i++) ids.push(descList.options[i].value);
	document.getElementById(hid01).value = ids.join(",");
}

// 左边选中的项（all 为 true 时全部）移到右边
function SelectListBox_Add(src, desc, hid01, all) {
	var srcList = document.getElementById(src);
	var descList = document.getElementById(desc);
	for (var i = 0; i < srcList.options.length; ) {
		var option = srcList.options[i];
		if (all || option.selected) {
			option.selected = false;
			descList.appendChild(option);
		}
		else
			i++;
	}
	SelectListBox_Save(desc, hid01);
}

// 右边选中的项（all 为 true 时全部）去掉，左边按所选分类重列
function SelectListBox_Remove(chk, category, src, desc, hid01, hid02, hid03, hid04, all) {
	var descList = document.getElementById(desc);
	for (var i = descList.options.length - 1; i >= 0; i--) {
		if (all || descList.options[i].selected) descList.remove(i);
	}
	SelectListBox_Save(desc, hid01);
	SelectListBox_CategoryChange(chk, category, src, desc, hid01, hid02, hid03, hid04);
}

function SelectListBox_btnAdd_Click(chk, category, src, desc, hid01, hid02, hid03, hid04) {
	SelectListBox_Add(src, desc, hid01, false);
	return false;
}

function SelectListBox_btnAddAll_Click(chk, category, src, desc, hid01, hid02, hid03, hid04) {
	SelectListBox_Add(src, desc, hid01, true);
	return false;
}

function SelectListBox_btnRemove_Click(chk, category, src, desc, hid01, hid02, hid03, hid04) {
	SelectListBox_Remove(chk, category, src, desc, hid01, hid02, hid03, hid04, false);
	return false;
}

function SelectListBox_btnRemoveAll_Click(chk, category, src, desc, hid01, hid02, hid03, hid04) {
	SelectListBox_Remove(chk, category, src, desc, hid01, hid02, hid03, hid04, true);
	return false;
}
