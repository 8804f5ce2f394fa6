<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Tool_Page_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>页面管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			<asp:Label ID="lblFirstID" runat="server" Text="模块" /> <asp:DropDownList ID="ddlFirstID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFirstID_SelectedIndexChanged" />
			<asp:Label ID="lblSecondID" runat="server" Text="二级" /> <asp:DropDownList ID="ddlSecondID" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem></asp:DropDownList>
			<asp:Label ID="lblIsDel" runat="server" Text="删除" /> <asp:DropDownList ID="ddlIsDel" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">已删除</asp:ListItem></asp:DropDownList>
			<asp:Label ID="lblName" runat="server" Text="名称" /> <asp:TextBox ID="txtName" runat="server" Width="100" />
			<asp:Label ID="lblFilePath" runat="server" Text="文件" /> <asp:TextBox ID="txtFilePath" runat="server" Width="140" />
			<asp:Label ID="Label1" runat="server" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" CausesValidation="false" />
		</div>
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
			<asp:LinkButton ID="btnDelStatus" runat="server" Text="删除" OnClick="btnDelStatus_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
			<asp:LinkButton ID="btnDel" runat="server" Text="彻底删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有页面">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' onclick="SetCheckedIDS()" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="FilePath" HeaderText="文件" />
				<asp:BoundField DataField="FirstID" HeaderText="模块" />
				<asp:BoundField DataField="SecondID" HeaderText="二级" />
				<asp:BoundField DataField="ThirdID" HeaderText="三级" />
				<asp:BoundField DataField="CategoryName" HeaderText="分类" />
				<asp:BoundField DataField="OrderID" HeaderText="序号" />
				<asp:TemplateField HeaderText="状态"><ItemTemplate><%# FormatDelState(Eval("IsDel").ToString()) %></ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="PanelShow" runat="server" Visible="false">
			<table cellpadding="4">
				<tr><td><asp:Label ID="lblFirstIDAdd" runat="server" Text="模块" /></td>
					<td><asp:DropDownList ID="ddlFirstIDAdd" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFirstIDAdd_SelectedIndexChanged" /></td></tr>
				<tr id="trSecondID" runat="server" visible="false"><td><asp:Label ID="lblSecondIDAdd" runat="server" Text="二级" /></td>
					<td><asp:DropDownList ID="ddlSecondIDAdd" runat="server"><asp:ListItem Value="0">二级菜单</asp:ListItem></asp:DropDownList>
						三级 <asp:TextBox ID="txtThirdID" runat="server" Width="40" Text="0" /></td></tr>
				<tr><td><asp:Label ID="lblCategoryCode" runat="server" Text="分类" /></td>
					<td><asp:DropDownList ID="ddlCategoryCode" runat="server" /></td></tr>
				<tr><td><asp:Label ID="lblIcoAdd" runat="server" Text="图标" /></td>
					<td><asp:TextBox ID="txtIcoAdd" runat="server" /></td></tr>
				<tr><td><asp:Label ID="lblNameAdd" runat="server" Text="名称" /></td>
					<td><asp:TextBox ID="txtNameAdd" runat="server" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="txtNameAdd" Text="必须输入" Display="Dynamic" ForeColor="Red" />
						<asp:CustomValidator ID="cvNameAdd" runat="server" ControlToValidate="txtNameAdd" ValidateEmptyText="true" OnServerValidate="ValidateTextBox" Text="必须输入" Display="Dynamic" ForeColor="Red" EnableClientScript="false" /></td></tr>
				<tr><td><asp:Label ID="lblDescriptionAdd" runat="server" Text="说明" /></td>
					<td><asp:TextBox ID="txtDescriptionAdd" runat="server" Width="300" /></td></tr>
				<tr><td><asp:Label ID="lblFilePathAdd" runat="server" Text="文件" /></td>
					<td><asp:TextBox ID="txtFilePathAdd" runat="server" Width="300" /></td></tr>
				<tr><td>序号</td>
					<td><cc1:NumberBox ID="txtOrderIDAdd" runat="server" />
						<asp:CustomValidator ID="cvOrderIDAdd" runat="server" ControlToValidate="txtOrderIDAdd" ValidateEmptyText="true" OnServerValidate="ValidateNumberBox" Display="Dynamic" ForeColor="Red" EnableClientScript="false" /></td></tr>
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
