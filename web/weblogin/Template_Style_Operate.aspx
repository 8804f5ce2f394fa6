<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Operate" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>标签样式</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>标签样式</b> 保存在 template/当前模板/style/类别/样式名.html，标签里用 引用样式$样式名 引用。</p>
		<table cellpadding="4">
			<tr>
				<td>样式类别</td>
				<td><asp:DropDownList ID="ddlStyleCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStyleCategory_SelectedIndexChanged" /></td>
			</tr>
			<tr>
				<td>样式名</td>
				<td><asp:TextBox ID="txtTitle" runat="server" /></td>
			</tr>
			<tr>
				<td>插入字段</td>
				<td><asp:Button ID="button_ms" runat="server" Text="商品字段" OnClientClick="return OpenLabel('Template_Style_MallLink_Dialog.aspx');" />
					<asp:Button ID="button_as" runat="server" Text="文章字段" OnClientClick="return OpenLabel('Template_Style_Article_Dialog.aspx');" />
					<asp:Button ID="button_ns" runat="server" Text="公告字段" OnClientClick="return OpenLabel('Template_Style_Notice_Dialog.aspx');" />
					<asp:Button ID="button_bs" runat="server" Text="品牌字段" OnClientClick="return OpenLabel('Template_Style_Brand_Dialog.aspx');" />
					<asp:Button ID="button_ds" runat="server" Text="导购字段" OnClientClick="return OpenLabel('Template_Style_Guide_Dialog.aspx');" />
					<asp:Button ID="button_ls" runat="server" Text="礼品字段" OnClientClick="return OpenLabel('Template_Style_Gift_Dialog.aspx');" />
					<asp:Button ID="button_gs" runat="server" Text="团购字段" OnClientClick="return OpenLabel('Template_Style_Group_Dialog.aspx');" />
					<asp:Button ID="button_ss" runat="server" Text="夺宝奇兵字段" OnClientClick="return OpenLabel('Template_Style_Snatch_Dialog.aspx');" />
					<asp:Button ID="button_hs" runat="server" Text="活动字段" OnClientClick="return OpenLabel('Template_Style_Activity_Dialog.aspx');" />
					<asp:Button ID="button_fs" runat="server" Text="留言字段" OnClientClick="return OpenLabel('Template_Style_Feeling_Dialog.aspx');" />
					<asp:Button ID="button_ys" runat="server" Text="优惠券字段" OnClientClick="return OpenLabel('Template_Style_Coupon_Dialog.aspx');" />
					<asp:Button ID="button_pub" runat="server" Text="综合类字段" OnClientClick="return OpenLabel('Template_Style_Public_Dialog.aspx');" />
					<input type="button" value="通用片段" onclick="OpenLabel('Template_Style_Common_Dialog.aspx')" />
					<input type="button" value="表单片段" onclick="OpenLabel('Template_Style_FormInfo_Dialog.aspx')" /></td>
			</tr>
			<tr>
				<td>样式内容</td>
				<td><asp:TextBox ID="fckcontent" runat="server" TextMode="MultiLine" Columns="100" Rows="20" /></td>
			</tr>
			<tr>
				<td></td>
				<td><asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
					<asp:LinkButton ID="btnEdit" runat="server" Text="保存修改" OnClick="btnEdit_Click" Visible="false" />
					<a href="Template_Style_Manage.aspx">返回列表</a></td>
			</tr>
		</table>
	</form>
</body>
</html>
