<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_WholeSale_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>批发</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加批发方案" /><asp:Label ID="lblEdit" runat="server" Text="修改批发方案" />
			<a href="Promotions_WholeSale_Manage.aspx" style="font-size:12px">返回列表</a></h3>
		<asp:Panel ID="PanelShow" runat="server">
		<table cellpadding="4">
			<tr><td align="right"><asp:Label ID="Label5" runat="server" Text="方式：" /></td>
				<td><asp:RadioButtonList ID="rblIsSingle" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rblIsSingle_SelectedIndexChanged" CausesValidation="false">
					<asp:ListItem Value="1" Text="按商品数量" Selected="True" /><asp:ListItem Value="0" Text="按订单" /></asp:RadioButtonList>
					<asp:Label ID="Label3" runat="server" Text="（换方式会清空折扣表）" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label1" runat="server" Text="名称：" /></td>
				<td><asp:TextBox ID="txtName" runat="server" Width="240" />
					<cc2:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" ErrorMessage="请输入名称" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label13" runat="server" Text="状态：" /></td>
				<td><asp:RadioButtonList ID="rblIsAct" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
					<asp:ListItem Value="1" Text="启用" Selected="True" /><asp:ListItem Value="0" Text="停用" /></asp:RadioButtonList></td></tr>
			<tr><td align="right"><asp:Label ID="Label6" runat="server" Text="会员组：" /></td>
				<td><asp:CheckBoxList ID="cblUserGroup_disable" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></td></tr>
			<tr id="trProduct" runat="server"><td align="right" valign="top"><asp:Label ID="Label2" runat="server" Text="商品：" /></td>
				<td><cc1:SelectListBox ID="slbProduct" runat="server" Width="560px" CategoryHeaderText="商品分类：" SrcHeaderText="可选商品" DescHeaderText="已选商品" /></td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="Label15" runat="server" Text="折扣表：" /></td>
				<td><asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" />
					<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" CausesValidation="false" OnClientClick="return CheckSelect();" />
					<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" CausesValidation="false" OnClientClick="return CheckSelect();" />
					<asp:Label ID="Label18" runat="server" Text="（折扣如 90 为九折）" />
					<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="还没有折扣">
						<Columns>
							<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
							<asp:BoundField DataField="Count" HeaderText="数量满" />
							<asp:BoundField DataField="Price" HeaderText="金额满" />
							<asp:BoundField DataField="Discount" HeaderText="折扣" />
						</Columns>
					</cc1:BrineRioGridView>
					<asp:Panel ID="pnlSingle" runat="server" Visible="false">
						<asp:Label ID="Label16" runat="server" Text="数量满" /> <cc1:NumberBox ID="txtCountSingle" runat="server" Width="60" />
						<asp:Label ID="Label17" runat="server" Text="折扣" /> <cc1:NumberBox ID="txtDisCountSingle" runat="server" Width="60" />
						<asp:Button ID="btnSetPriceSingle" runat="server" Text="确定" OnClick="btnSetPrice_Click" CausesValidation="false" />
					</asp:Panel>
					<asp:Panel ID="pnlMuti" runat="server" Visible="false">
						<asp:DropDownList ID="ddlTypeMuti" runat="server"><asp:ListItem Value="1" Text="数量满" /><asp:ListItem Value="0" Text="金额满" /></asp:DropDownList>
						<cc1:NumberBox ID="txtCountMuti" runat="server" Width="60" />
						<asp:Label ID="lblCountTitle" runat="server" Text="折扣" /> <cc1:NumberBox ID="txtDisCountMuti" runat="server" Width="60" />
						<asp:Button ID="btnSetPriceMuti" runat="server" Text="确定" OnClick="btnSetPrice_Click" CausesValidation="false" />
					</asp:Panel></td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="Label12" runat="server" Text="简介：" /></td>
				<td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="4" Columns="50" />
					<cc2:RegularExpressionValidator ID="revContent" runat="server" ControlToValidate="txtContent" ValidationExpression="^[\s\S]{0,500}$" ErrorMessage="不能超过500字" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnAddSubmit" runat="server" Text="保存" OnClick="btnAddSubmit_Click" />
					<input id="iptReset" type="reset" value="重置" runat="server" />
					<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td></tr>
		</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="EditID" runat="server" />
		<asp:HiddenField ID="IsEdit" runat="server" />
		<asp:HiddenField ID="PanelOperate" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
