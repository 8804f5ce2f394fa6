<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_Guide_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>导购</title>
	<script type="text/javascript" src="editor/fckeditor.js"></script>
	<script type="text/javascript">
	// 插入图片：打开图片库，选中的图片以 img 标签加到编辑框内容后面
	var editorField = "", editorPath = "/";
	function OpenDialogPageForFckEdit(f, vpath) { editorField = f; editorPath = vpath; window.open("Picture_Select_Dialog.aspx", "picture", "width=760,height=560,scrollbars=yes"); return false; }
	function InitPicture(values) {
		var items = values.split("$$");
		for (var i = 0; i < items.length; i++)
			if (items[i] != "") document.getElementById(editorField).value += '<img src="' + editorPath + items[i].split("||")[1] + '" />';
	}
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加导购" /><asp:Label ID="lblEdit" runat="server" Text="修改导购" />
			<asp:HyperLink ID="lkReturn" runat="server" Text="返回列表" Font-Size="12px" /></h3>
		<asp:Panel ID="PanelShow" runat="server">
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr><td align="right"><asp:Label ID="Label1" runat="server" Text="名称：" /></td>
				<td><asp:TextBox ID="txtName" runat="server" Width="240" />
					<cc2:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" ErrorMessage="请输入导购名称" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label4" runat="server" Text="排序：" /></td><td><cc1:NumberBox ID="txtOrderID" runat="server" Width="60" Text="0" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label2" runat="server" Text="大图：" /></td><td><cc1:ImageBox ID="imgSrcDetail" runat="server" BoxWidth="260px" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label3" runat="server" Text="小图：" /></td><td><cc1:ImageBox ID="imgSrcList" runat="server" BoxWidth="260px" />
				<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="小图" Text="导购列表显示的图片" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label9" runat="server" Text="关键字：" /></td><td><asp:TextBox ID="txtSearchKey" runat="server" Width="240" />
				<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="关键字" Text="网页的关键字" /></td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="Label11" runat="server" Text="推荐商品：" /></td><td><cc1:SelectListBox ID="slbProductId" runat="server" Width="560px" CategoryHeaderText="商品分类：" SrcHeaderText="可选商品" DescHeaderText="已选商品" /></td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="Label12" runat="server" Text="导购内容：" /></td>
				<td><button id="btnSelectPicture" runat="server" type="button">插入图片</button>
					<cc1:FCKeditor ID="txtContent" runat="server" Width="600" Height="240" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="保存" OnClick="btnAddSubmit_Click" />
					<input id="iptReset" type="reset" value="重置" runat="server" />
					<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td></tr>
		</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="IsEdit" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
