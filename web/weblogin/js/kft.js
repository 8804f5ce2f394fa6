// 客服通后台代码(kftcode.js)的脚本：显示浮动层 Layer1(用户信息)、Layer2(订单/浏览轨迹)，处理其中的连接
// basekfturl 由 kftcode.js 先写出，是网站根地址（以 / 结尾）

function kftLayer(id) {
	var layer = document.getElementById(id);
	if (layer != null) layer.style.display = "block";
	return layer;
}

// 刷新用户信息：在 showUserDiv 写出来访页面和当前页面
function reGet() {
	kftLayer("Layer1");
	document.getElementById("showUserDiv").innerHTML = "来访页面：" + (document.referrer || "无") + "<br />当前页面：" + location.href;
}

// 生成我的链接：在 showUserDiv 写出网站地址，供复制
function createLink() {
	kftLayer("Layer1");
	document.getElementById("showUserDiv").innerHTML = "我的链接：<br /><input type='text' style='width:160px' value='" + basekfturl + "' onclick='this.select()' />";
}

// 切换 showMergeDiv 的内容：0 顾客订单，1 浏览轨迹
function chgSpan(n) {
	kftLayer("Layer2");
	var pages = ["weblogin/Order_Order_Manage.aspx", "weblogin/Product_Browser_List.aspx"];
	document.getElementById("showMergeDiv").innerHTML = "<iframe src='" + basekfturl + pages[n] + "' width='100%' height='93' frameborder='0'></iframe>";
}

kftLayer("Layer1");
kftLayer("Layer2");
reGet();
