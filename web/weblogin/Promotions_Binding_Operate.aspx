<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_Binding_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>捆绑销售</title>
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
		<asp:ScriptManager ID="scriptManager" runat="server" />
		<h3><asp:Label ID="lblTitleAdd" runat="server" Text="添加捆绑销售" /><asp:Label ID="lblTitleEdit" runat="server" Text="修改捆绑销售" Visible="false" />
			<a href="Promotions_Binding_Manage.aspx" style="font-size:12px">返回列表</a></h3>
		<b>捆绑的商品（至少两种）</b>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" DataKeyNames="ProductID" EmptyDataText="还没有商品" OnRowDeleting="GridViewShow_RowDeleting">
			<Columns>
				<asp:BoundField DataField="ProductName" HeaderText="商品" />
				<asp:BoundField DataField="ProductCount" HeaderText="数量" />
				<asp:CommandField ShowDeleteButton="true" DeleteText="移除" />
			</Columns>
		</cc1:BrineRioGridView>
		<table id="Table1" runat="server" cellpadding="4">
			<tr><td align="right"><asp:Label ID="Label19" runat="server" Text="查找商品：" /></td>
				<td><asp:TextBox ID="txtSearchFitName" runat="server" /> <asp:DropDownList ID="ddlCategoryIdFit" runat="server" />
					<asp:Button ID="btnProductSearch" runat="server" Text="查找" OnClick="btnProductSearch_Click" CausesValidation="false" />
					<asp:TextBox ID="txtProductName" runat="server" Visible="false" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label4" runat="server" Text="商品：" /></td>
				<td><asp:DropDownList ID="ddlProduct" runat="server" />
					<cc2:RequiredFieldValidator ID="rfvProduct" runat="server" ControlToValidate="ddlProduct" ErrorMessage="请选择商品" Display="Dynamic" ForeColor="Red" ValidationGroup="product" />
					<asp:Label ID="lblCount" runat="server" Text="数量" /> <asp:TextBox ID="txtCount" runat="server" Width="40" Text="1" />
					<cc2:RequiredFieldValidator ID="rfvCount" runat="server" ControlToValidate="txtCount" ErrorMessage="请输入数量" Display="Dynamic" ForeColor="Red" ValidationGroup="product" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtCount" ValidationExpression="^[1-9]\d*$" ErrorMessage="数量要大于0" Display="Dynamic" ForeColor="Red" ValidationGroup="product" />
					<asp:Button ID="btnAddProduct" runat="server" Text="加入" OnClick="btnAddProduct_Click" ValidationGroup="product" /></td></tr>
		</table>
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr><td align="right"><asp:Label ID="lblBindingName" runat="server" Text="名称：" /></td>
				<td><asp:TextBox ID="txtBindingName" runat="server" Width="240" />
					<cc2:RequiredFieldValidator ID="rfvBindingName" runat="server" ControlToValidate="txtBindingName" ErrorMessage="请输入名称" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right"><asp:Label ID="lblUnit" runat="server" Text="单位：" /></td><td><asp:TextBox ID="txtUnit" runat="server" Width="60" Text="套" /></td></tr>
			<tr><td align="right"><asp:Label ID="lblContent" runat="server" Text="简介：" /></td>
				<td><asp:TextBox ID="txtContent" runat="server" Width="360" />
					<input id="btnSelectSrcDetail" runat="server" type="button" value="选择图片" visible="false" /></td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="lblContentDetail" runat="server" Text="详细说明：" /></td>
				<td><input id="btnSelectPicture" runat="server" type="button" value="插入图片" />
					<cc1:FCKeditor ID="txtContentDetail" runat="server" Width="600" Height="240" /></td></tr>
			<tr><td align="right"><asp:Label ID="lblMarketPrice" runat="server" Text="市场价：" /></td>
				<td><asp:TextBox ID="txtMarketPrice" runat="server" Width="80" />
					<cc2:RequiredFieldValidator ID="rfvMarketPrice" runat="server" ControlToValidate="txtMarketPrice" ErrorMessage="请输入市场价" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="txtMarketPrice" ValidationExpression="^\d+(\.\d+)?$" ErrorMessage="请输入数字" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right"><asp:Label ID="lblMemberPrice" runat="server" Text="会员价：" /></td>
				<td><asp:TextBox ID="txtMemberPrice" runat="server" Width="80" />
					<cc2:RequiredFieldValidator ID="rfvMemberPrice" runat="server" ControlToValidate="txtMemberPrice" ErrorMessage="请输入会员价" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtMemberPrice" ValidationExpression="^\d+(\.\d+)?$" ErrorMessage="请输入数字" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right"><asp:Label ID="lblOrderId" runat="server" Text="排序：" /></td>
				<td><asp:TextBox ID="txtOrderId" runat="server" Width="60" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtOrderId" ErrorMessage="请输入排序" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtOrderId" ValidationExpression="^\d+$" ErrorMessage="请输入数字" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right"><asp:Label ID="lblIsOnSale" runat="server" Text="上架：" /></td><td><asp:CheckBox ID="cbIsOnSale" runat="server" Checked="true" /></td></tr>
			<tr><td align="right"><asp:Label ID="lblScore" runat="server" Text="积分：" /></td>
				<td><asp:TextBox ID="txtScore" runat="server" Width="60" Text="0" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtScore" ErrorMessage="请输入积分" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtScore" ValidationExpression="^\d+$" ErrorMessage="请输入数字" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="保存" OnClick="btnAdd_Click" />
					<asp:Button ID="btnEdit" runat="server" Text="保存修改" OnClick="btnEdit_Click" Visible="false" />
					<input id="iptReset" type="reset" value="重置" runat="server" />
					<input id="Button3" runat="server" type="button" value="返回" onclick="location.href='Promotions_Binding_Manage.aspx'" /></td></tr>
		</table>
		<asp:HiddenField ID="TheDate" runat="server" />
		<asp:HiddenField ID="TheUnionID" runat="server" />
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<asp:HiddenField ID="OldOrderStatus" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<cc1:ActiveControl ID="ActiveControl" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
