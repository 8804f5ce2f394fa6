<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_Shortcut_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>咨询回复快捷语</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<p><asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" /> |
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="还没有快捷语">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="ShotCut" HeaderText="快捷语" />
				<asp:TemplateField HeaderText="状态"><ItemTemplate><%# FormatIsRemarkState(Eval("IsUsed").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="默认"><ItemTemplate><%# Eval("IsDefault").ToString() == "1" ? "是" : "" %></ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4">
				<tr><td>启用</td><td><asp:RadioButtonList ID="rblIsUsed" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">启用</asp:ListItem><asp:ListItem Value="0">不启用</asp:ListItem></asp:RadioButtonList>
					<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Text="启用的快捷语在回复咨询时可选" /></td></tr>
				<tr><td>默认</td><td><asp:RadioButtonList ID="rblIsDefault" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList>
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="回复咨询时默认选中" /></td></tr>
				<tr><td>快捷语</td><td><asp:TextBox ID="txtShotCut" runat="server" TextMode="MultiLine" Rows="3" Width="300"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtShotCut" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入快捷语"></cc2:RequiredFieldValidator></td></tr>
				<tr><td></td><td><asp:Button ID="btnSub" runat="server" Text="添加" OnClick="btnSub_Click" />
					<asp:Button ID="btnUpdate" runat="server" Text="修改" OnClick="btnUpdate_Click" Visible="false" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
