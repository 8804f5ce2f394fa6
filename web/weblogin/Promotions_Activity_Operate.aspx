<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_Activity_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>促销活动</title>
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
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加活动" /><asp:Label ID="lblEdit" runat="server" Text="修改活动" />
			<asp:HyperLink ID="lkReturn" runat="server" Text="返回列表" Font-Size="12px" /></h3>
		<asp:Panel ID="PanelShow" runat="server">
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr><td align="right"><asp:Label ID="Label1" runat="server" Text="名称：" /></td>
				<td><asp:TextBox ID="txtName" runat="server" Width="240" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txtName" ErrorMessage="请输入活动名称" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label2" runat="server" Text="大图：" /></td><td><cc1:ImageBox ID="imgSrcDetail" runat="server" BoxWidth="260px" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label3" runat="server" Text="小图：" /></td><td><cc1:ImageBox ID="imgSrcList" runat="server" BoxWidth="260px" />
				<cc1:HelpCtrl ID="HelpCtrl9" runat="server" ImageURL="images/help.gif" Header="小图" Text="活动列表显示的图片" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label4" runat="server" Text="会员组：" /></td>
				<td><asp:CheckBoxList ID="cblUserGroup" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
					<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="会员组" Text="参加活动的会员组" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label6" runat="server" Text="开始时间：" /></td>
				<td><asp:TextBox ID="txtStartDate" runat="server" /> 如 2024-01-01
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtStartDate" ErrorMessage="请输入开始时间" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="revStartDate" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式不对" Display="Dynamic" ForeColor="Red" />
					<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="开始时间" Text="活动开始的日期" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label10" runat="server" Text="结束时间：" /></td>
				<td><asp:TextBox ID="txtEndDate" runat="server" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtEndDate" ErrorMessage="请输入结束时间" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="revEndDate" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式不对" Display="Dynamic" ForeColor="Red" />
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="结束时间" Text="过了这天活动自动结束" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label16" runat="server" Text="特定日期：" /></td>
				<td><asp:TextBox ID="txtSpecialDate" runat="server" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtSpecialDate" ValidationExpression="^[\d,\-]*$" ErrorMessage="只能填日期" Display="Dynamic" ForeColor="Red" />
					<cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Header="特定日期" Text="可不填" /></td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="Label9" runat="server" Text="依附商品：" /></td>
				<td><cc1:SelectListBox ID="sblProduct" runat="server" Width="560px" CategoryHeaderText="商品分类：" SrcHeaderText="可选商品" DescHeaderText="已选商品" />
					<cc1:HelpCtrl ID="HelpCtrl10" runat="server" ImageURL="images/help.gif" Header="依附商品" Text="买这些商品时参加活动" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label5" runat="server" Text="消费金额：" /></td>
				<td><cc1:NumberBox ID="txtBeginAmount" runat="server" Width="80" Text="0" /> 至 <cc1:NumberBox ID="txtEndAmount" runat="server" Width="80" Text="0" /> 元
					<cc1:HelpCtrl ID="HelpCtrl5" runat="server" ImageURL="images/help.gif" Header="消费金额" Text="订单金额在这个范围内参加活动" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label15" runat="server" Text="赠品数量：" /></td>
				<td><cc1:NumberBox ID="txtCount" runat="server" Width="80" Text="1" />
					<cc1:HelpCtrl ID="HelpCtrl6" runat="server" ImageURL="images/help.gif" Header="赠品数量" Text="每种赠品送的件数" /></td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="Label13" runat="server" Text="赠品：" /></td>
				<td><cc1:SelectListBox ID="sblGift" runat="server" Width="560px" CategoryHeaderText="商品分类：" SrcHeaderText="可选赠品" DescHeaderText="已选赠品" />
					<cc1:HelpCtrl ID="HelpCtrl7" runat="server" ImageURL="images/help.gif" Header="赠品" Text="活动送的商品" /></td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="Label14" runat="server" Text="送优惠券：" /></td>
				<td><asp:ListBox ID="lstCoupon" runat="server" Rows="4" AutoPostBack="true" OnSelectedIndexChanged="lstCoupon_SelectedIndexChanged" CausesValidation="false" />
					<asp:TextBox ID="TextBox1" runat="server" Width="60" />
					<cc1:HelpCtrl ID="HelpCtrl8" runat="server" ImageURL="images/help.gif" Header="送优惠券" Text="活动送的优惠券，清空则不送" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label11" runat="server" Text="送积分：" /></td>
				<td><cc1:NumberBox ID="txtScore" runat="server" Width="80" Text="0" /></td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="Label12" runat="server" Text="活动说明：" /></td>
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
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
