<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Article_Article_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>文章</title>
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
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加文章" /><asp:Label ID="lblEdit" runat="server" Text="编辑文章" />
			<asp:HyperLink ID="lkReturn" runat="server" Text="返回列表" Font-Size="12px" /></h3>
		<div><asp:Label ID="tab01" runat="server" Text="基本信息" Font-Bold="true" /></div>
		<div id="content1" runat="server">
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr>
				<td align="right"><asp:Label ID="Label1" runat="server" Text="标题" /></td>
				<td><asp:TextBox ID="txtTitle" runat="server" Columns="50" MaxLength="100" />
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="标题" Text="文章的标题" />
					<cc2:RequiredFieldValidator ID="rfvTitle" runat="server" ControlToValidate="txtTitle" ErrorMessage="请输入标题" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label4" runat="server" Text="分类" /></td>
				<td><asp:DropDownList ID="ddlCategory" runat="server" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlCategory" ErrorMessage="请选择分类" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label5" runat="server" Text="作者" /></td>
				<td><asp:TextBox ID="txtAuther" runat="server" />
					<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="作者" Text="可不填" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label6" runat="server" Text="来源" /></td>
				<td><asp:TextBox ID="txtSource" runat="server" />
					<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="来源" Text="可不填" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label7" runat="server" Text="标题图片" /></td>
				<td><cc1:ImageBox ID="imgSrcList" runat="server" BoxWidth="260px" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label8" runat="server" Text="关键字" /></td>
				<td><asp:TextBox ID="txtKeywords" runat="server" Columns="50" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtKeywords" ErrorMessage="请输入关键字" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="revKeywords" runat="server" ControlToValidate="txtKeywords" ValidationExpression="^[\s\S]{0,200}$" ErrorMessage="不能超过200字" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label9" runat="server" Text="描述" /></td>
				<td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="2" Columns="50" />
					<cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Header="描述" Text="网页的描述" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtDescription" ErrorMessage="请输入描述" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="revDescription" runat="server" ControlToValidate="txtDescription" ValidationExpression="^[\s\S]{0,500}$" ErrorMessage="不能超过500字" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label10" runat="server" Text="摘要" /></td>
				<td><asp:TextBox ID="txtArticleReview" runat="server" TextMode="MultiLine" Rows="3" Columns="50" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtArticleReview" ErrorMessage="请输入摘要" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="revArticleReview" runat="server" ControlToValidate="txtArticleReview" ValidationExpression="^[\s\S]{0,500}$" ErrorMessage="不能超过500字" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right" valign="top"><asp:Label ID="Label11" runat="server" Text="内容" /></td>
				<td><button id="btnSelectPicture" runat="server" type="button">插入图片</button>
					<cc1:FCKeditor ID="fckContent" runat="server" Width="700" Height="300" /></td>
			</tr>
			<tr>
				<td align="right" valign="top"><asp:Label ID="Label22" runat="server" Text="附件" /></td>
				<td><asp:Label ID="Label16" runat="server" Text="勾选要随文章显示的附件（附件分类“文章附件”）" />
					<cc1:BrineRioGridView ID="gvsAttachment" runat="server" DataKeyNames="ID" EmptyDataText="没有附件" Width="500px">
						<Columns>
							<asp:TemplateField HeaderText="选择">
								<ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate>
							</asp:TemplateField>
							<asp:BoundField DataField="ID" HeaderText="编号" />
							<asp:BoundField DataField="Name" HeaderText="名称" />
							<asp:BoundField DataField="Src" HeaderText="文件" />
						</Columns>
					</cc1:BrineRioGridView>
					<asp:LinkButton ID="btnAddMorePic" runat="server" Text="填写附件" OnClick="btnAddMorePic_Click" CausesValidation="false" />
					<asp:LinkButton ID="btnDel" runat="server" Text="移除附件" OnClick="btnDel_Click" CausesValidation="false" />
					<div id="divMorePic" runat="server" visible="false">
						<asp:Label ID="lblSrcDescription" runat="server" Text="附件名称" /> <asp:TextBox ID="txtSrcDescription" runat="server" />
						<asp:Label ID="lblSrc" runat="server" Text="附件编号" /> <asp:TextBox ID="txtSrc" runat="server" Width="60" />
						<asp:Button ID="Button1" runat="server" Text="上传附件" OnClientClick="window.open('Document_Document_Manage_Category.aspx','doc','width=760,height=560,scrollbars=yes');return false;" />
						<asp:Button ID="btnAddMorePic_T" runat="server" Text="加入" OnClick="btnAddMorePic_T_Click" CausesValidation="false" />
						<asp:Button ID="btnEditMorePic_T" runat="server" Text="修改" OnClick="btnEditMorePic_Click" CausesValidation="false" />
						<asp:Label ID="lblMorePicHelp" runat="server" Text="请填写附件编号" ForeColor="Red" Visible="false" />
					</div></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label12" runat="server" Text="浏览权限" /></td>
				<td><asp:CheckBoxList ID="cblUserGroup" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label14" runat="server" Text="排序" /></td>
				<td><cc1:NumberBox ID="txtOrderID" runat="server" Width="60" />
					<cc1:HelpCtrl ID="HelpCtrl5" runat="server" ImageURL="images/help.gif" Header="排序" Text="数字大的排前面" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label15" runat="server" Text="属性" /></td>
				<td><asp:CheckBoxList ID="cblArticlePropertyCode" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
					<asp:CheckBox ID="chkIsShow" runat="server" Text="显示" Checked="true" />
					<asp:CheckBox ID="chkIsTop" runat="server" Text="置顶" />
					<asp:CheckBox ID="chkIsImageArticle" runat="server" Text="图片文章" />
					<asp:CheckBox ID="cbkIsCommet" runat="server" Text="允许评论" Checked="true" /></td>
			</tr>
		</table>
		</div>
		<div><asp:Label ID="tab02" runat="server" Text="关联商品" Font-Bold="true" /></div>
		<div id="content2" runat="server">
			<cc1:HelpCtrl ID="HelpCtrl6" runat="server" ImageURL="images/help.gif" Header="关联商品" Text="文章页显示的商品" />
			<asp:Label ID="Label18" runat="server" Text="选择商品" />
			<cc1:SelectListBox ID="slbProduct" runat="server" Width="560px" CategoryHeaderText="商品分类：" SrcHeaderText="可选商品" DescHeaderText="已选商品" />
		</div>
		<div><asp:Label ID="tab03" runat="server" Text="关联文章" Font-Bold="true" /></div>
		<div id="content3" runat="server">
			<cc1:HelpCtrl ID="HelpCtrl7" runat="server" ImageURL="images/help.gif" Header="关联文章" Text="文章页显示的相关文章" />
			<asp:Label ID="Label20" runat="server" Text="单向关联" /> <asp:CheckBox ID="chkIsSingle" runat="server" />
			<cc1:SelectListBox ID="slbArticle" runat="server" Width="560px" CategoryHeaderText="文章分类：" SrcHeaderText="可选文章" DescHeaderText="已选文章" />
		</div>
		<div style="padding:6px 0 0 100px">
			<asp:Button ID="btnAdd" runat="server" Text="保存" OnClick="btnAdd_Click" />
			<input id="iptReset" type="reset" value="重置" runat="server" />
			<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" />
		</div>
		<asp:HiddenField ID="OldOrderID" runat="server" />
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="RequestID" runat="server" />
		<asp:HiddenField ID="IsEdit" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
