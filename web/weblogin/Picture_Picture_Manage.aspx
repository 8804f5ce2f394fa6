<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Picture_Picture_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>图片管理</title>
	<script type="text/javascript">
	// 上传到选中的分类，图片名为 名称_序号
	function OpenUpload() {
		var c = document.getElementById('ddlCategory').value;
		if (c == '') { alert('请选择分类！'); return; }
		window.open('upload/Template_Picture_Upload_Dialog.aspx?sys=1&categoryid=' + c + '&strname=' + encodeURIComponent(document.getElementById('txtName').value), 'up', 'width=460,height=300');
	}
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:6px">
			分类 <asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged" />
			名称 <asp:TextBox ID="txtName" runat="server" Width="100" />
			<input type="button" value="上传图片" onclick="OpenUpload()" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有图片">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="图片"><ItemTemplate><img src='../<%# Eval("Src") %>' width="60" height="60" alt="" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="Src" HeaderText="地址" />
				<asp:BoundField DataField="Date" HeaderText="日期" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
