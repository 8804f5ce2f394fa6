<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_GroupBuy_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>团购</title>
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
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加团购" /><asp:Label ID="lblEdit" runat="server" Text="修改团购" />
			<asp:HyperLink ID="lkReturn" runat="server" Text="返回列表" Font-Size="12px" /></h3>
		<asp:Panel ID="PanelShow" runat="server">
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr><td align="right"><asp:Label ID="Label1" runat="server" Text="名称：" /></td>
				<td><asp:TextBox ID="txtName" runat="server" Width="240" />
					<cc2:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" ErrorMessage="请输入团购名称" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label2" runat="server" Text="大图：" /></td><td><cc1:ImageBox ID="imgSrcDetail" runat="server" BoxWidth="260px" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label3" runat="server" Text="小图：" /></td><td><cc1:ImageBox ID="imgSrcList" runat="server" BoxWidth="260px" />
				<cc1:HelpCtrl ID="HelpCtrl6" runat="server" ImageURL="images/help.gif" Header="小图" Text="团购列表显示的图片" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label5" runat="server" Text="团购价：" /></td><td><cc1:NumberBox ID="txtPrice" runat="server" Width="80" /> 元
				<cc1:HelpCtrl ID="HelpCtrl7" runat="server" ImageURL="images/help.gif" Header="团购价" Text="没达到价格阶梯时的价格" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label14" runat="server" Text="市场价：" /></td><td><cc1:NumberBox ID="txtMarketPrice" runat="server" Width="80" /> 元</td></tr>
			<tr><td align="right"><asp:Label ID="Label13" runat="server" Text="关联商品：" /></td>
				<td><asp:RadioButtonList ID="rblIsShowPic" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rblIsShowPic_SelectedIndexChanged" CausesValidation="false">
					<asp:ListItem Value="1" Text="是" Selected="True" /><asp:ListItem Value="0" Text="否" /></asp:RadioButtonList></td></tr>
			<tr><td align="right"><asp:Label ID="Label19" runat="server" Text="查找商品：" /></td>
				<td><asp:TextBox ID="txtSearchFitName" runat="server" /> <asp:DropDownList ID="ddlCategoryIdFit" runat="server" />
					<asp:Button ID="btnProduct" runat="server" Text="查找" OnClick="btnProduct_Click" CausesValidation="false" />
					<asp:TextBox ID="txtProductName" runat="server" Visible="false" />
					<cc1:HelpCtrl ID="HelpCtrl8" runat="server" ImageURL="images/help.gif" Header="查找商品" Text="按名称和分类找商品" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label4" runat="server" Text="商品：" /></td>
				<td><asp:DropDownList ID="ddlProduct" runat="server"><asp:ListItem Value="-1" Text="请选择" /></asp:DropDownList>
					<cc1:HelpCtrl ID="HelpCtrl9" runat="server" ImageURL="images/help.gif" Header="商品" Text="团购的商品" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label6" runat="server" Text="开始时间：" /></td>
				<td><asp:TextBox ID="txtStartDate" runat="server" /> 如 2024-01-01
					<cc2:RegularExpressionValidator ID="revStartDate" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式不对" Display="Dynamic" ForeColor="Red" />
					<cc1:HelpCtrl ID="HelpCtrl10" runat="server" ImageURL="images/help.gif" Header="开始时间" Text="团购开始的日期" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label10" runat="server" Text="结束时间：" /></td>
				<td><asp:TextBox ID="txtEndDate" runat="server" />
					<cc2:RegularExpressionValidator ID="revEndDate" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式不对" Display="Dynamic" ForeColor="Red" />
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="结束时间" Text="到这天结束" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label7" runat="server" Text="库存：" /></td><td><cc1:NumberBox ID="txtStorage" runat="server" Width="80" Text="0" />
				<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="库存" Text="团购可卖的总数" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label8" runat="server" Text="限购数量：" /></td><td><cc1:NumberBox ID="txtMaxCount" runat="server" Width="80" Text="0" />
				<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="限购数量" Text="每人最多买的件数" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label9" runat="server" Text="预付款：" /></td><td><cc1:NumberBox ID="txtNeedPrice" runat="server" Width="80" Text="0" />
				<cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Header="预付款" Text="参团时先付的金额" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label11" runat="server" Text="积分：" /></td><td><cc1:NumberBox ID="txtScore" runat="server" Width="80" Text="0" />
				<cc1:HelpCtrl ID="HelpCtrl5" runat="server" ImageURL="images/help.gif" Header="积分" Text="买一件送的积分" /></td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="Label15" runat="server" Text="价格阶梯：" /></td>
				<td><asp:LinkButton ID="btnAdd1" runat="server" Text="添加" OnClick="btnAdd1_Click" CausesValidation="false" />
					<asp:LinkButton ID="btnEdit1" runat="server" Text="修改" OnClick="btnEdit1_Click" CausesValidation="false" OnClientClick="return CheckSelect();" />
					<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" CausesValidation="false" OnClientClick="return CheckSelect();" />
					<asp:Label ID="Label18" runat="server" Text="（买到数量就按对应价格）" />
					<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="还没有价格阶梯">
						<Columns>
							<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
							<asp:BoundField DataField="Count" HeaderText="数量" />
							<asp:BoundField DataField="Price" HeaderText="价格" />
						</Columns>
					</cc1:BrineRioGridView>
					<asp:Panel ID="pnlOperate" runat="server" Visible="false">
						<asp:Label ID="Label16" runat="server" Text="数量" /> <cc1:NumberBox ID="txtBuyCount" runat="server" Width="60" />
						<asp:Label ID="Label17" runat="server" Text="价格" /> <cc1:NumberBox ID="txtBuyPrice" runat="server" Width="60" />
						<asp:Button ID="btnSetPrice" runat="server" Text="确定" OnClick="btnSetPrice_Click" CausesValidation="false" />
					</asp:Panel></td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="Label12" runat="server" Text="团购说明：" /></td>
				<td><button id="btnSelectPicture" runat="server" type="button">插入图片</button>
					<cc1:FCKeditor ID="txtContent" runat="server" Width="600" Height="240" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="保存" OnClick="btnAddSubmit_Click" />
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
		<cc1:ActiveControl ID="ActCtrl" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
