// 图片框(ImageBox)：文本框里的图片地址（相对网站根目录）写入隐藏域 hid01（服务器从这里读），预览图跟着换；
// “选择图片”打开图片库 Picture_Select_Dialog.aspx，选中的第一张图片填入文本框。
// 文本框、预览图的 id 由隐藏域的 id 换掉结尾得到：_hid01 → _ctl01、_ctl01View。
function ImageBox_Sync(hidId) {
	var hid = document.getElementById(hidId);
	var text = document.getElementById(hidId.replace(/_hid01$/, "_ctl01"));
	var view = document.getElementById(hidId.replace(/_hid01$/, "_ctl01View"));
	// 预览图的地址为网站根路径 + 图片地址，根路径在第一次改动前取出
	if (view.imageBoxRoot == null) {
		var src = view.getAttribute("src") || "";
		view.imageBoxRoot = src.substr(0, src.length - hid.value.length);
	}
	hid.value = text.value;
	view.src = view.imageBoxRoot + text.value;
	return true;
}

function ImageBox_OnFocus(hidId) {
	return ImageBox_Sync(hidId);
}

function ImageBox_OnFocusOut(hidId) {
	return ImageBox_Sync(hidId);
}

function ImageBox_OnChange(hidId) {
	return ImageBox_Sync(hidId);
}

// 按键时文本框的值还没变，按完再写一次
function ImageBox_OnKeyDown(hidId) {
	window.setTimeout(function () { ImageBox_Sync(hidId); }, 0);
	return ImageBox_Sync(hidId);
}

// 图片库选好后调用打开者的 InitPicture(“编号||地址$$...”)：选图期间换成填这个图片框的，
// 图片库关掉后页面自己的 InitPicture（如编辑器插入图片）放回去
function ImageBoxButton_Click(textId, hidId) {
	var pageInitPicture = window.InitPicture;
	var initPicture = function (values) {
		window.InitPicture = pageInitPicture;
		var picture = values.split("$$")[0].split("||");
		if (picture.length > 1) {
			document.getElementById(textId).value = picture[1];
			ImageBox_Sync(hidId);
		}
	};
	window.InitPicture = initPicture;
	var dialog = window.open("Picture_Select_Dialog.aspx", "ImageBox", "width=760,height=560,scrollbars=yes");
	var timer = window.setInterval(function () {
		if (dialog == null || dialog.closed) {
			window.clearInterval(timer);
			if (window.InitPicture == initPicture) window.InitPicture = pageInitPicture;
		}
	}, 500);
}
