<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Data_Database_Restore" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>数据库恢复</title>
	<script type="text/javascript">
	// 按卷链逐卷恢复：?ChcekBakFile 数出卷数，?RestoreData 执行一卷并返回 "错误$下一卷$序号"
	function Ask(url, done) {
		var x = new XMLHttpRequest();
		x.open("GET", url + "&t=" + new Date().getTime(), true);
		x.onreadystatechange = function () { if (x.readyState == 4) done(x.responseText.split("<!DOCTYPE")[0]); }; // Mono 有时在 Response.End 后仍输出整页
		x.send(null);
	}
	function Show(s) { document.getElementById("RestoreMsg").innerHTML += s + "<br/>"; }
	function CheckBakFile() {
		var f = document.getElementById("filename").value;
		Ask("Data_Database_Restore.aspx?ChcekBakFile=true&filename=" + encodeURIComponent(f), function (n) {
			if (n == "0") { Show("备份卷不完整，无法恢复。"); document.getElementById("btnBeginRestore").disabled = true; }
			else Show("共 " + (parseInt(n) + 1) + " 个备份卷，点击“开始恢复”。");
		});
	}
	function BeginRestore() {
		document.getElementById("btnBeginRestore").disabled = true;
		RestoreFile(document.getElementById("filename").value);
	}
	function RestoreFile(f) {
		Show("正在恢复 " + f + " ...");
		Ask("Data_Database_Restore.aspx?RestoreData=true&filename=" + encodeURIComponent(f), function (r) {
			var p = r.split("$");
			if (p.length < 3) { Show("恢复出错：" + r); return; }
			if (p.slice(0, p.length - 2).join("$") != "") Show(p.slice(0, p.length - 2).join("$"));
			if (p[p.length - 2] == "End") Show("恢复完成！");
			else RestoreFile(p[p.length - 2]);
		});
	}
	</script>
</head>
<body style="font-size:12px" onload="<%= startcheck %>">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div id="search" runat="server" style="padding:6px">
			<asp:LinkButton ID="btnRestore" runat="server" Text="恢复" OnClick="btnRestore_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
			（恢复时选卷头）
		</div>
		<div id="ShowBakFileList" runat="server">
			<cc1:BrineRioGridView ID="GridViewShow" runat="server" DataKeyNames="ID" EmptyDataText="没有备份文件">
				<Columns>
					<asp:TemplateField HeaderText="选择">
						<ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate>
					</asp:TemplateField>
					<asp:BoundField DataField="Name" HeaderText="文件名" />
					<asp:BoundField DataField="Notice" HeaderText="说明" />
					<asp:BoundField DataField="Date" HeaderText="时间" />
					<asp:BoundField DataField="Size" HeaderText="大小(KB)" />
				</Columns>
			</cc1:BrineRioGridView>
		</div>
		<div id="ShowRestore" runat="server" visible="false" style="padding:6px">
			<input type="hidden" id="filename" runat="server" />
			<input type="button" id="btnBeginRestore" runat="server" value="开始恢复" onclick="BeginRestore()" />
			<div id="RestoreMsg" style="padding:6px"></div>
		</div>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
