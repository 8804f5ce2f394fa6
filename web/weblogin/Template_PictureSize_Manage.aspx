<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_PictureSize_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>缩略图尺寸</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<p>商品图片（UploadFile/Picture）按勾选的尺寸生成缩略图 图片名_宽-高。</p>
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加尺寸" OnClick="btnAdd_Click" CausesValidation="false" />
			<asp:LinkButton ID="LinkButton2" runat="server" Text="修改" OnClick="btnEdit_Click" CausesValidation="false" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" CausesValidation="false" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="LinkButton1" runat="server" Text="生成缩略图" OnClick="btnCreateAll_Click" CausesValidation="false" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="LinkButton3" runat="server" Text="清除缩略图" OnClick="btnDelAll_Click" CausesValidation="false" OnClientClick="return confirm('确定清除全部缩略图吗？');" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有尺寸">
			<Columns>
				<asp:TemplateField HeaderText="选择">
					<ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("value") %>' /></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="value" HeaderText="宽*高" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="AddField" runat="server" Visible="false" style="padding:6px">
			<asp:Label ID="lblName" runat="server" Text="宽*高" /> <asp:TextBox ID="txtName" runat="server" />
			<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" Display="Dynamic" ForeColor="Red" Text="请输入尺寸" />
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtName" ValidationExpression="^\d+\*\d+$" Display="Dynamic" ForeColor="Red" Text="格式如 120*120" />
			<asp:Button ID="btnAddSubmit" runat="server" Text="添加" OnClick="btnAddSubmit_Click" />
			<asp:Button ID="btnEditSubmit" runat="server" Text="保存" OnClick="btnEditSubmit_Click" />
			<input type="reset" id="iptReset" runat="server" value="重置" />
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" Value="0" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
