<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_Ask_Operate" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>回复商品咨询</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Panel ID="PanelShow" runat="server">
			<h3><asp:Label ID="lblAdd" runat="server" Text="回复商品咨询"></asp:Label></h3>
			<table cellpadding="4">
				<tr><td><asp:Label ID="Label1" runat="server" Text="商品"></asp:Label></td><td><asp:Label ID="lblProductName" runat="server"></asp:Label></td></tr>
				<tr><td><asp:Label ID="Label2" runat="server" Text="咨询内容"></asp:Label></td><td><asp:Label ID="lblContent" runat="server"></asp:Label></td></tr>
				<tr><td><asp:Label ID="Label3" runat="server" Text="回复"></asp:Label></td>
					<td><asp:RadioButtonList ID="rblMess" runat="server" RepeatLayout="Flow" onclick="var r=this.getElementsByTagName('input');for(var i=0;i<r.length;i++)if(r[i].checked)document.getElementById('txtRemark').value=r[i].value;"></asp:RadioButtonList><br />
						<asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" Rows="4" Width="400"></asp:TextBox>
						<cc2:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txtRemark" ValidateEmptyText="true" ClientValidationFunction="CheckRemark" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入回复内容"></cc2:CustomValidator></td></tr>
				<tr><td></td><td><asp:CheckBox ID="cb_IsMail" runat="server" Text="同时发站内信通知会员" /></td></tr>
				<tr><td></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="回复" OnClick="btnAddSubmit_Click" />
					<asp:Button ID="btnNext" runat="server" Text="回复并处理下一条" OnClick="btnNext_Click" />
					<input id="iptReset" type="reset" value="重置" />
					<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="NextID" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="Alert" runat="server" />
		<asp:HiddenField ID="AskUserName" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
		<script type="text/javascript">function CheckRemark(s, a) { a.IsValid = a.Value.replace(/\s/g, '') != ''; }</script>
	</form>
</body>
</html>
