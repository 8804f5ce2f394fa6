<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Advertisement_Ads_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>广告</title>
	<script type="text/javascript">
	// 广告图片：打开图片库选择，选中的图片地址填入 f 输入框
	var pictureField = "";
	function OpenDialogPage(f) { pictureField = f; window.open("Picture_Select_Dialog.aspx", "picture", "width=760,height=560,scrollbars=yes"); }
	function InitPicture(values) { var v = values.split("$$")[0].split("||"); document.getElementById(pictureField).value = v[1]; }
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblTitleAdd" runat="server" Text="广告" /><asp:Label ID="lblTitleEdit" runat="server" Text="编辑广告" Visible="false" /></h3>
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr>
				<td align="right"><asp:Label ID="lblName" runat="server" Text="广告分类编号" /></td>
				<td><asp:TextBox ID="txtCategoryID" runat="server" Text="0" Width="60" />
					<input type="button" value="选择" onclick="window.open('Advertisement_AdsCategory_Manage_Dialog.aspx?f=txtCategoryID','adscate','width=600,height=400')" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtCategoryID" ErrorMessage="请输入广告分类编号" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtCategoryID" ValidationExpression="^\d+$" ErrorMessage="编号只能是数字" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label1" runat="server" Text="广告名称" /></td>
				<td><asp:TextBox ID="txtName" runat="server" MaxLength="50" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtName" ErrorMessage="请输入广告名称" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="lblWidth" runat="server" Text="宽度" /></td>
				<td><asp:TextBox ID="txtWidth" runat="server" Width="60" /> 像素
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txtWidth" ErrorMessage="请输入宽度" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtWidth" ValidationExpression="^\d+$" ErrorMessage="宽度只能是数字" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="lblHeight" runat="server" Text="高度" /></td>
				<td><asp:TextBox ID="txtHeight" runat="server" Width="60" /> 像素
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtHeight" ErrorMessage="请输入高度" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtHeight" ValidationExpression="^\d+$" ErrorMessage="高度只能是数字" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="lblMark" runat="server" Text="备注" /></td>
				<td><asp:TextBox ID="txtRemark" runat="server" Columns="40" />
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="备注" Text="只给管理员看的说明" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtRemark" ValidationExpression="^[\s\S]{0,200}$" ErrorMessage="备注不能超过200字" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label7" runat="server" Text="开始时间" /></td>
				<td><asp:TextBox ID="txtStartDate" runat="server" Width="140" />
					<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="开始时间" Text="格式如 2024-01-01" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="txtStartDate" ErrorMessage="请输入开始时间" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="revEndDate" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^[0-9/: -]+$" ErrorMessage="日期格式不对" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label8" runat="server" Text="结束时间" /></td>
				<td><asp:TextBox ID="txtEndDate" runat="server" Width="140" />
					<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="结束时间" Text="格式如 2024-12-31" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="txtEndDate" ErrorMessage="请输入结束时间" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^[0-9/: -]+$" ErrorMessage="日期格式不对" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label9" runat="server" Text="启用" /></td>
				<td><asp:CheckBox ID="cbIsAct" runat="server" Checked="true" />
					<asp:Label ID="Label10" runat="server" Text="调用标识" /> <asp:TextBox ID="txtMark" runat="server" ReadOnly="true" Width="260" />
					<asp:Label ID="Label4" runat="server" Text="(保存后生成)" />
					<cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Header="调用标识" Text="模板中用 readads 标签引用它" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label2" runat="server" Text="广告类型" /></td>
				<td><asp:DropDownList ID="ddlAdsType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAdsType_SelectedIndexChanged" CausesValidation="false" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddlAdsType" InitialValue="0" ErrorMessage="请选择广告类型" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
		</table>
		<div style="padding:4px 0 0 120px">
			<asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:Button ID="btnEdit" runat="server" Text="保存" OnClick="btnEdit_Click" Visible="false" />
			<input id="iptReset" type="reset" value="重置" runat="server" />
			<input id="Button1" type="button" value="返回" runat="server" onclick="location.href='Advertisement_Ads_Manage.aspx'" />
		</div>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
