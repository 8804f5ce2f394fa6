<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Html_Html_OneKeyPublic" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>一键发布</title>
	<script type="text/javascript">
	// ?Count 排出发布队列并返回页面数，?Start 开始发布；按所选内容发布时 ?module2 排队，?StartModulePublic 开始；?StartCount 返回已发布数
	var total = 0, last = -1, same = 0, page = "Html_Html_OneKeyPublic.aspx";
	function Ask(url, body, done) {
		var x = new XMLHttpRequest();
		x.open(body == null ? "GET" : "POST", url + "&t=" + new Date().getTime(), true);
		if (body != null) x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
		x.onreadystatechange = function () { if (x.readyState == 4) done(x.responseText); };
		x.send(body);
	}
	function Show(s) { document.getElementById("PublicMsg").innerHTML = s; }
	function Begin(n) {
		total = parseInt(n); last = -1; same = 0;
		document.getElementById("btnCreate").disabled = true;
		if (document.getElementById("btnGoOn") != null) document.getElementById("btnGoOn").disabled = true;
		Show("共 " + total + " 个页面，正在发布...");
	}
	function StartPublic(goon) {
		Show("正在统计要发布的页面...");
		Ask(page + "?Count=true" + (goon ? "&goon=true" : ""), null, function (n) { Begin(n); Ask(page + "?Start=true", null, Watch); });
	}
	function ModulePublicData() {
		var f = ["Action", "CategoryID", "TopCount", "StartID", "EndID", "StartDate", "EndDate"], body = [];
		for (var i = 0; i < f.length; i++) body.push(f[i] + "=" + encodeURIComponent(document.getElementById(f[i]).value));
		Show("正在统计要发布的页面...");
		Ask(page + "?module2=true", body.join("&"), function (n) {
			Begin(n);
			Ask(page + "?StartModulePublic=true&action=" + encodeURIComponent(document.getElementById("Action").value), null, Watch);
		});
	}
	function Watch() {
		Ask(page + "?StartCount=true", null, function (n) {
			n = parseInt(n);
			if (n >= total) { Show("发布完成，共发布 " + n + " 个页面。"); return; }
			same = n == last ? same + 1 : 0; last = n;
			if (same > 30) { Show("发布停止，已发布 " + n + " / " + total + " 个页面，可以点“继续发布”。"); return; }
			Show("已发布 " + n + " / " + total + " 个页面...");
			setTimeout(Watch, 1000);
		});
	}
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<table cellpadding="4">
			<tr>
				<td><asp:Label ID="lblTitleAdd" runat="server" Text="一键发布" Font-Bold="true" />
					<asp:Label ID="lblPublicNotice" runat="server" Text="发布整个网站的静态页面" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="Status" runat="server" Visible="false" ForeColor="Red" Text="上次的发布还有 {$i} 个页面没有完成。" /></td>
			</tr>
			<tr>
				<td><input type="button" id="btnCreate" runat="server" value="开始发布" onclick="StartPublic(false)" />
					<input type="button" id="btnGoOn" runat="server" value="继续发布" onclick="StartPublic(true)" visible="false" /></td>
			</tr>
			<tr>
				<td><div id="PublicMsg"></div></td>
			</tr>
		</table>
		<input type="hidden" id="Action" runat="server" />
		<input type="hidden" id="CategoryID" runat="server" />
		<input type="hidden" id="TopCount" runat="server" />
		<input type="hidden" id="StartID" runat="server" />
		<input type="hidden" id="EndID" runat="server" />
		<input type="hidden" id="StartDate" runat="server" />
		<input type="hidden" id="EndDate" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
