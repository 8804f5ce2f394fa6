<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Advertisement_Ads_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>广告管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			分类 <asp:DropDownList ID="ddlCategory" runat="server" />
			名称 <asp:TextBox ID="txtName" runat="server" Width="100" />
			类型 <asp:DropDownList ID="ddlAdsType" runat="server" />
			状态 <asp:DropDownList ID="ddlIsAct" runat="server">
				<asp:ListItem Value="">全部</asp:ListItem>
				<asp:ListItem Value="1">开启</asp:ListItem>
				<asp:ListItem Value="0">关闭</asp:ListItem>
			</asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="LinkButton3" runat="server" Text="投放" OnClick="LinkButton3_Click1" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="LinkButton4" runat="server" Text="停止投放" OnClick="LinkButton4_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" DataKeyNames="ID" EmptyDataText="没有广告">
			<Columns>
				<asp:TemplateField HeaderText="选择">
					<ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("Mark") %>' /></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="CateName" HeaderText="分类" />
				<asp:BoundField DataField="AdsType" HeaderText="类型" />
				<asp:TemplateField HeaderText="尺寸">
					<ItemTemplate><%# Eval("PicWidth") %> x <%# Eval("PicHeight") %></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="StartDate" HeaderText="开始时间" DataFormatString="{0:yyyy-MM-dd}" />
				<asp:BoundField DataField="EndDate" HeaderText="结束时间" DataFormatString="{0:yyyy-MM-dd}" />
				<asp:TemplateField HeaderText="状态">
					<ItemTemplate><%# IsOpen(Eval("IsAct").ToString()) %></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="Hits" HeaderText="点击数" />
				<asp:TemplateField HeaderText="调用标识">
					<ItemTemplate><%# Eval("Mark") %> <a href='Advertisement_Ads_Operate_DialogView.aspx?mark=<%# Eval("Mark") %>' target="_blank">预览</a></ItemTemplate>
				</asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
