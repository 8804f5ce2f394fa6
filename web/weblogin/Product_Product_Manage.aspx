<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_Product_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>商品列表</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<table cellpadding="3">
			<tr><td><asp:Label ID="lblName" runat="server" Text="名称"></asp:Label></td><td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td>
				<td><asp:Label ID="lblNumber" runat="server" Text="编号"></asp:Label></td><td><asp:TextBox ID="txtNumber" runat="server"></asp:TextBox></td>
				<td><asp:Label ID="lblCategoryId" runat="server" Text="分类"></asp:Label></td><td><asp:DropDownList ID="ddlCategoryId" runat="server"></asp:DropDownList></td>
				<td><asp:Label ID="Label1" runat="server" Text="标签"></asp:Label></td><td><asp:DropDownList ID="ddlTags" runat="server"></asp:DropDownList></td></tr>
			<tr><td><asp:Label ID="lblPrice" runat="server" Text="价格"></asp:Label></td>
				<td colspan="3"><asp:TextBox ID="txtPriceStart" runat="server" Width="60"></asp:TextBox>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtPriceStart" ValidationExpression="^\d+(\.\d+)?$" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入数字"></cc2:RegularExpressionValidator>
					- <asp:TextBox ID="txtPriceEnd" runat="server" Width="60"></asp:TextBox>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtPriceEnd" ValidationExpression="^\d+(\.\d+)?$" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入数字"></cc2:RegularExpressionValidator></td>
				<td><asp:Label ID="lblStatus" runat="server" Text="上架"></asp:Label></td><td><asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList></td>
				<td><asp:Label ID="lblVirtual" runat="server" Text="虚拟"></asp:Label></td><td><asp:DropDownList ID="ddlVirtual" runat="server"></asp:DropDownList></td></tr>
			<tr><td><asp:Label ID="lblIsPresent" runat="server" Text="赠品"></asp:Label></td><td><asp:DropDownList ID="ddlIsPresent" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td>
				<td><asp:Label ID="lblIsRecommend" runat="server" Text="推荐"></asp:Label></td><td><asp:DropDownList ID="ddlIsRecommend" runat="server"></asp:DropDownList></td>
				<td><asp:Label ID="lblIsNew" runat="server" Text="新品"></asp:Label></td><td><asp:DropDownList ID="ddlIsNew" runat="server"></asp:DropDownList></td>
				<td><asp:Label ID="lblIsSpecialOffer" runat="server" Text="特价"></asp:Label></td><td><asp:DropDownList ID="ddlIsSpecialOffer" runat="server"></asp:DropDownList></td></tr>
			<tr><td><asp:Label ID="lblIsHot" runat="server" Text="热卖"></asp:Label></td><td><asp:DropDownList ID="ddlIsHot" runat="server"></asp:DropDownList></td>
				<td><asp:Label ID="lblBrandId" runat="server" Text="品牌"></asp:Label></td><td><asp:DropDownList ID="ddlBrandId" runat="server"></asp:DropDownList></td>
				<td><asp:Label ID="lblAddTime" runat="server" Text="添加时间"></asp:Label></td>
				<td colspan="3"><asp:TextBox ID="txtStartDate" runat="server" Width="80"></asp:TextBox>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01"></cc2:RegularExpressionValidator>
					- <asp:TextBox ID="txtEndDate" runat="server" Width="80"></asp:TextBox>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01"></cc2:RegularExpressionValidator>
					<asp:Button ID="Button1" runat="server" Text="搜索" OnClick="btnSearch_Click" /></td></tr>
		</table>
		<p><asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" /> |
			<asp:LinkButton ID="btnCopy" runat="server" Text="复制" OnClick="btnCopy_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnUp" runat="server" Text="上移" OnClick="btnUp_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnDown" runat="server" Text="下移" OnClick="btnDown_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnAddVirutalCard" runat="server" Text="添加虚拟卡" OnClick="btnAddVirutalCard_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnRelatedProduct" runat="server" Text="关联商品" OnClick="btnRelatedProduct_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnRelatedArticle" runat="server" Text="相关文章" OnClick="btnRelatedArticle_Click" OnClientClick="return CheckSelect()" CausesValidation="false" />
			&nbsp; 设置属性 <asp:DropDownList ID="ddlPorperytyType" runat="server"></asp:DropDownList>
			<asp:Button ID="btnExecute" runat="server" Text="执行" OnClick="btnExecute_Click" CausesValidation="false" /></p>
		<cc1:NewBrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有商品">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="编号"><ItemTemplate><asp:Label ID="ID" runat="server" Text='<%# Eval("ID") %>'></asp:Label></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Number" HeaderText="商品编号" />
				<asp:TemplateField HeaderText="名称"><ItemTemplate><a href='../product.aspx?id=<%# Eval("ID") %>' target="_blank"><%# Eval("Name") %></a></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="CategoryName" HeaderText="分类" />
				<asp:BoundField DataField="MemberPrice" HeaderText="价格" DataFormatString="{0:0.00}" />
				<asp:BoundField DataField="Storage" HeaderText="库存" />
				<asp:TemplateField HeaderText="上架"><ItemTemplate><asp:Label ID="IsOnSale" runat="server" Text='<%# FormatProductProperty(Eval("IsOnSale").ToString()) %>'></asp:Label></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="推荐"><ItemTemplate><asp:Label ID="IsRecommond" runat="server" Text='<%# FormatProductProperty(Eval("IsRecommond").ToString()) %>'></asp:Label></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="新品"><ItemTemplate><asp:Label ID="IsNew" runat="server" Text='<%# FormatProductProperty(Eval("IsNew").ToString()) %>'></asp:Label></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="特价"><ItemTemplate><asp:Label ID="IsSpecialOffer" runat="server" Text='<%# FormatProductProperty(Eval("IsSpecialOffer").ToString()) %>'></asp:Label></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="热卖"><ItemTemplate><asp:Label ID="IsHot" runat="server" Text='<%# FormatProductProperty(Eval("IsHot").ToString()) %>'></asp:Label></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="OrderID" HeaderText="排序" />
			</Columns>
		</cc1:NewBrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="SearchRecord" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
