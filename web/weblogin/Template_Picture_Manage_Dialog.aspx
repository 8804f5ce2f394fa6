<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Picture_Manage_Dialog" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>选择模板图片</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
	<script type="text/javascript">
	function PickPic() {
		var ids = [], boxes = document.getElementsByName("pic");
		for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
		document.getElementById("CheckedIDS").value = ids.join(",");
	}
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server" enctype="multipart/form-data">
		<div style="padding:6px">
			<asp:Label ID="lblName" runat="server" Text="文件名" /> <asp:TextBox ID="txtName" runat="server" Width="100" />
			<asp:Label ID="lblCategory" runat="server" Text="类别" /> <asp:DropDownList ID="listCategory" runat="server" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
			<asp:LinkButton ID="btnAdd" runat="server" Text="上传" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnManage" runat="server" Text="图片类别" OnClick="btnManage_Click" />
		</div>
		<p>点图片把它插到编辑内容里。</p>
		<asp:DataList ID="GridViewShow" runat="server" RepeatColumns="5" RepeatDirection="Horizontal" CellPadding="4">
			<ItemTemplate>
				<div style="text-align:center;width:110px">
					<img src='<%# "../template/" + path + "/Images/" + imagespath + "/" + Eval("Name") %>' width="100" height="100" alt=""
						onclick="InsertField('<img src=&quot;[$syspath]template/<%# path %>/Images/<%# imagespath %>/<%# Eval("Name") %>&quot; />')" style="cursor:pointer" /><br />
					<input type="checkbox" name="pic" value='<%# Eval("Name") %>' onclick="PickPic()" /><%# Eval("Name") %>
				</div>
			</ItemTemplate>
		</asp:DataList>
		<asp:Panel ID="AddField" runat="server" Visible="false" style="padding:6px">
			<asp:Label ID="lblPictureCategory" runat="server" Text="类别" /> <asp:DropDownList ID="listPictureCategory" runat="server" />
			<asp:Label ID="lblSrc" runat="server" Text="图片" /> <asp:FileUpload ID="fileSrc" runat="server" />
			<asp:Button ID="btnAddSubmit" runat="server" Text="上传" OnClick="btnAddSubmitDialog_Click" />
			<input type="reset" id="iptReset" runat="server" value="重置" />
			<asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
	</form>
</body>
</html>
