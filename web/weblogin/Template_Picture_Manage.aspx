<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Picture_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>模板图片管理</title>
	<script type="text/javascript">
	// 勾选的图片文件名用逗号连起来放进 CheckedIDS
	function PickPic() {
		var ids = [], boxes = document.getElementsByName("pic");
		for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
		document.getElementById("CheckedIDS").value = ids.join(",");
	}
	</script>
</head>
<body style="font-size:12px">
	<form id="photoupload" runat="server" enctype="multipart/form-data">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:6px">
			<asp:Label ID="lblName" runat="server" Text="文件名" /> <asp:TextBox ID="txtName" runat="server" Width="100" />
			<asp:Label ID="lblCategory" runat="server" Text="图片类别" /> <asp:DropDownList ID="listCategory" runat="server" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="上传图片" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="替换" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnManage" runat="server" Text="图片类别" OnClick="btnManage_Click" /> <a href="Template_PictureSize_Manage.aspx">缩略图尺寸</a>
		</div>
		<asp:DataList ID="GridViewShow" runat="server" RepeatColumns="6" RepeatDirection="Horizontal" CellPadding="4">
			<ItemTemplate>
				<div style="text-align:center;width:110px">
					<img src='<%# "../template/" + path + "/Images/" + imagespath + "/" + Eval("Name") %>' width="100" height="100" alt="" /><br />
					<input type="checkbox" name="pic" value='<%# Eval("Name") %>' onclick="PickPic()" /><%# Eval("Name") %>
				</div>
			</ItemTemplate>
		</asp:DataList>
		<asp:Panel ID="AddField" runat="server" Visible="false" style="padding:6px;border-top:1px solid #ccc">
			<div id="AlphaField" runat="server" style="display:none">
				<table cellpadding="4">
					<tr><td><asp:Label ID="lblPictureCategory" runat="server" Text="图片类别" /></td><td><asp:DropDownList ID="listPictureCategory" runat="server" /></td></tr>
					<tr><td><asp:Label ID="Label1" runat="server" Text="原图片" /></td><td><asp:Label ID="lblOldSrc" runat="server" /></td></tr>
					<tr><td><asp:Label ID="lblSrc" runat="server" Text="图片" /></td>
						<td><input type="radio" name="UploadType" value="0" checked="checked" />本地图片 <asp:FileUpload ID="fileSrc" runat="server" />
							<input type="button" id="buttonPi" runat="server" value="批量上传" onclick="window.open('upload/Template_Picture_Upload_Dialog.aspx?f=' + encodeURIComponent(document.getElementById('listPictureCategory').value), 'up', 'width=460,height=300')" />
							<asp:Label ID="Label2" runat="server" Text="jpg、gif、png、bmp" /></td></tr>
					<tr><td></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="上传" OnClick="btnAddSubmit_Click" />
						<asp:Button ID="btnEditSubmit" runat="server" Text="替换" OnClick="btnEditSubmit_Click" />
						<input type="reset" id="iptReset" runat="server" value="重置" />
						<asp:Button ID="Btnrevoke" runat="server" Text="取消" OnClick="Btnrevoke_Click" /></td></tr>
				</table>
			</div>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
