<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Tool_PageControl_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>页面控件管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			<asp:Label ID="lblPageName" runat="server" Text="页面" /> <asp:DropDownList ID="ddlPageName" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem></asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" CausesValidation="false" />
		</div>
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
			<asp:LinkButton ID="btnDelStatus" runat="server" Text="删除" OnClick="btnDelStatus_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
			<asp:LinkButton ID="btnDel" runat="server" Text="彻底删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有页面控件">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' onclick="SetCheckedIDS()" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="PageName" HeaderText="页面" />
				<asp:BoundField DataField="FilePath" HeaderText="文件" />
				<asp:BoundField DataField="Name" HeaderText="控件名称" />
				<asp:BoundField DataField="ControlID" HeaderText="控件ID" />
				<asp:BoundField DataField="Type" HeaderText="类型" />
				<asp:TemplateField HeaderText="状态"><ItemTemplate><%# FormatDelState(Eval("IsDel").ToString()) %></ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="PanelShow" runat="server" Visible="false">
			<table cellpadding="4">
				<tr><td><asp:Label ID="lblPageNameAdd" runat="server" Text="页面" /></td>
					<td><asp:DropDownList ID="ddlPageNameAdd" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPageNameAdd_SelectedIndexChanged"><asp:ListItem Value="-1">请选择</asp:ListItem></asp:DropDownList>
						<cc2:CustomValidator ID="cvSex" runat="server" ControlToValidate="ddlPageNameAdd" OnServerValidate="ValidateDropDownList" Text="请选择页面" Display="Dynamic" ForeColor="Red" />
						<asp:Label ID="lblFileName" runat="server" /></td></tr>
				<tr><td><asp:Label ID="lblTypeAdd" runat="server" Text="类型" /></td>
					<td><asp:DropDownList ID="ddlTypeAdd" runat="server"><asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem>Button</asp:ListItem><asp:ListItem>LinkButton</asp:ListItem><asp:ListItem>ImageButton</asp:ListItem></asp:DropDownList>
						<cc2:CustomValidator ID="cvTypeAdd" runat="server" ControlToValidate="ddlTypeAdd" OnServerValidate="ValidateDropDownList" Text="请选择类型" Display="Dynamic" ForeColor="Red" /></td></tr>
				<tr><td><asp:Label ID="lblNameAdd" runat="server" Text="控件名称" /></td>
					<td><asp:TextBox ID="txtNameAdd" runat="server" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="txtNameAdd" Text="必须输入" Display="Dynamic" ForeColor="Red" />
						<asp:CustomValidator ID="cvNameAdd" runat="server" ControlToValidate="txtNameAdd" ValidateEmptyText="true" OnServerValidate="ValidateTextBox" Text="必须输入" Display="Dynamic" ForeColor="Red" EnableClientScript="false" /></td></tr>
				<tr><td><asp:Label ID="lblControlIDAdd" runat="server" Text="控件ID" /></td>
					<td><asp:TextBox ID="txtControlIDAdd" runat="server" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtControlIDAdd" Text="必须输入" Display="Dynamic" ForeColor="Red" />
						<asp:CustomValidator ID="cvControlIDAdd" runat="server" ControlToValidate="txtControlIDAdd" ValidateEmptyText="true" OnServerValidate="ValidateTextBox" Text="必须输入" Display="Dynamic" ForeColor="Red" EnableClientScript="false" /></td></tr>
				<tr><td><asp:Label ID="lblDescAdd" runat="server" Text="说明" /></td>
					<td><asp:TextBox ID="txtDescAdd" runat="server" Width="300" />
						<cc2:RegularExpressionValidator ID="revDescAdd" runat="server" ControlToValidate="txtDescAdd" ValidationExpression="[\s\S]{0,500}" Text="最多500字" Display="Dynamic" ForeColor="Red" /></td></tr>
				<tr><td></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="添加" OnClick="btnAddSubmit_Click" />
					<asp:Button ID="btnEditSubmit" runat="server" Text="保存" OnClick="btnEditSubmit_Click" />
					<input id="iptReset" runat="server" type="reset" value="重置" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
