<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_Specification_Add" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>商品规格</title>
	<script type="text/javascript">
		function OpenDialog(id) { var v = prompt('图片地址(如 UploadFile/red.gif)', document.getElementById(id).value); if (v != null) document.getElementById(id).value = v; }
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加规格"></asp:Label><asp:Label ID="lblEdit" runat="server" Text="编辑规格" Visible="false"></asp:Label></h3>
		<table cellpadding="4">
			<tr><td><asp:Label ID="lblName" runat="server" Text="规格名称"></asp:Label></td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtName" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入规格名称"></cc2:RequiredFieldValidator></td></tr>
			<tr><td><asp:Label ID="lblRemark" runat="server" Text="备注"></asp:Label></td>
				<td><asp:TextBox ID="txtRemark" runat="server"></asp:TextBox></td></tr>
			<tr><td><asp:Label ID="lblShowType" runat="server" Text="显示方式"></asp:Label></td>
				<td><asp:RadioButtonList ID="rblShowType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rblShowType_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">文字</asp:ListItem><asp:ListItem Value="1">图片</asp:ListItem></asp:RadioButtonList></td></tr>
			<tr><td><asp:Label ID="lblOrderId" runat="server" Text="排序"></asp:Label></td>
				<td><asp:TextBox ID="txtOrderId" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtOrderId" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入排序"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtOrderId" ValidationExpression="^\d+$" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入整数"></cc2:RegularExpressionValidator></td></tr>
			<tr><td><asp:Label ID="Label1" runat="server" Text="规格值"></asp:Label></td>
				<td><asp:Label ID="LbSpecValue" runat="server" Text="值"></asp:Label> <asp:Label ID="LbSpecSrc" runat="server" Text="图片" Visible="false"></asp:Label>
					<asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Repeater1_ItemCommand">
						<ItemTemplate>
							<div><asp:Label ID="Label1" runat="server" Text='<%# Eval("SpecID") %>' Visible="false"></asp:Label><asp:Label ID="Label2" runat="server" Text='<%# Eval("ID") %>' Visible="false"></asp:Label>
								<asp:TextBox ID="TBSpecValue" runat="server" Text='<%# Eval("Value") %>'></asp:TextBox>
								<asp:TextBox ID="txtSrc" runat="server" Text='<%# Eval("Src") %>'></asp:TextBox><input id="btnSelectImage" type="button" runat="server" value="选择图片" />
								<asp:ImageButton ID="IBDel" runat="server" CommandName="del" ImageUrl="images/-.png" AlternateText="删除" CausesValidation="false" />
								<asp:ImageButton ID="IBValueDel" runat="server" CommandName="delSpecValue" ImageUrl="images/-.png" AlternateText="删除" Visible="false" CausesValidation="false" /></div>
						</ItemTemplate>
					</asp:Repeater>
					<asp:Button ID="btnAddSpecValue" runat="server" Text="添加规格值" OnClick="btnAddSpecValue_Click" CausesValidation="false" />
					<asp:Button ID="btnEditSpecValue" runat="server" Text="添加规格值" OnClick="btnEditSpecValue_Click" Visible="false" CausesValidation="false" /></td></tr>
			<tr><td></td><td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
				<asp:Button ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" Visible="false" />
				<input id="Button1" type="button" runat="server" value="返回" onclick="location.href='Product_Specification_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
