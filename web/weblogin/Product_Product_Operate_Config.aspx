<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_Product_Operate_Config" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>商品编辑设置</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<asp:Label ID="lblHelpNotice" runat="server" Text="勾选的项目在添加、编辑商品时显示。"></asp:Label>
		<table cellpadding="4">
			<tr><th>项目</th><th>添加时显示</th><th>编辑时显示</th></tr>
			<asp:Repeater ID="rptProductConfig" runat="server">
				<ItemTemplate>
					<tr><td><%# Eval("Name") %></td>
						<td><input type="checkbox" name="CheckBoxID_Add_<%# Eval("ControlName") %>" value='<%# Eval("Add") %>' /></td>
						<td><input type="checkbox" name="CheckBoxID_Edit_<%# Eval("ControlName") %>" value='<%# Eval("Edit") %>' /></td></tr>
				</ItemTemplate>
			</asp:Repeater>
		</table>
		<asp:Button ID="btnConfirm" runat="server" Text="保存" OnClick="btnConfirm_Click" />
		<asp:Label ID="lblShowSuccess" runat="server" Text="保存成功！" ForeColor="Green" Visible="false"></asp:Label>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
