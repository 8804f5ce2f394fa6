<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_SiteMap_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>站点地图</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblAdd" runat="server" Text="生成站点地图（sitemaptmp.xml）" Font-Bold="true"></asp:Label>
		<table cellpadding="4">
			<tr><td align="right"><asp:Label ID="lblIndex" runat="server" Text="首页："></asp:Label></td><td>优先级 <asp:DropDownList ID="ddlIndex" runat="server"><asp:ListItem>1.0</asp:ListItem><asp:ListItem>0.9</asp:ListItem><asp:ListItem>0.8</asp:ListItem><asp:ListItem>0.7</asp:ListItem><asp:ListItem>0.6</asp:ListItem><asp:ListItem Selected="True">0.5</asp:ListItem><asp:ListItem>0.4</asp:ListItem><asp:ListItem>0.3</asp:ListItem><asp:ListItem>0.2</asp:ListItem><asp:ListItem>0.1</asp:ListItem></asp:DropDownList> 更新频率 <asp:DropDownList ID="ddlIndexAction" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right"><asp:Label ID="lblCategory" runat="server" Text="商品分类："></asp:Label></td><td>优先级 <asp:DropDownList ID="ddlCategory" runat="server"><asp:ListItem>1.0</asp:ListItem><asp:ListItem>0.9</asp:ListItem><asp:ListItem>0.8</asp:ListItem><asp:ListItem>0.7</asp:ListItem><asp:ListItem>0.6</asp:ListItem><asp:ListItem Selected="True">0.5</asp:ListItem><asp:ListItem>0.4</asp:ListItem><asp:ListItem>0.3</asp:ListItem><asp:ListItem>0.2</asp:ListItem><asp:ListItem>0.1</asp:ListItem></asp:DropDownList> 更新频率 <asp:DropDownList ID="ddlCategoryAction" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right"><asp:Label ID="Label1" runat="server" Text="商品："></asp:Label></td><td>优先级 <asp:DropDownList ID="ddlProduct" runat="server"><asp:ListItem>1.0</asp:ListItem><asp:ListItem>0.9</asp:ListItem><asp:ListItem>0.8</asp:ListItem><asp:ListItem>0.7</asp:ListItem><asp:ListItem>0.6</asp:ListItem><asp:ListItem Selected="True">0.5</asp:ListItem><asp:ListItem>0.4</asp:ListItem><asp:ListItem>0.3</asp:ListItem><asp:ListItem>0.2</asp:ListItem><asp:ListItem>0.1</asp:ListItem></asp:DropDownList> 更新频率 <asp:DropDownList ID="ddlProductAction" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right"><asp:Label ID="Label2" runat="server" Text="文章分类："></asp:Label></td><td>优先级 <asp:DropDownList ID="ddlArticleCategory" runat="server"><asp:ListItem>1.0</asp:ListItem><asp:ListItem>0.9</asp:ListItem><asp:ListItem>0.8</asp:ListItem><asp:ListItem>0.7</asp:ListItem><asp:ListItem>0.6</asp:ListItem><asp:ListItem Selected="True">0.5</asp:ListItem><asp:ListItem>0.4</asp:ListItem><asp:ListItem>0.3</asp:ListItem><asp:ListItem>0.2</asp:ListItem><asp:ListItem>0.1</asp:ListItem></asp:DropDownList> 更新频率 <asp:DropDownList ID="ddlArticleCategoryAction" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right"><asp:Label ID="Label3" runat="server" Text="文章："></asp:Label></td><td>优先级 <asp:DropDownList ID="ddlArticle" runat="server"><asp:ListItem>1.0</asp:ListItem><asp:ListItem>0.9</asp:ListItem><asp:ListItem>0.8</asp:ListItem><asp:ListItem>0.7</asp:ListItem><asp:ListItem>0.6</asp:ListItem><asp:ListItem Selected="True">0.5</asp:ListItem><asp:ListItem>0.4</asp:ListItem><asp:ListItem>0.3</asp:ListItem><asp:ListItem>0.2</asp:ListItem><asp:ListItem>0.1</asp:ListItem></asp:DropDownList> 更新频率 <asp:DropDownList ID="ddlArticleAction" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right"><asp:Label ID="Label4" runat="server" Text="其他页面："></asp:Label></td><td>优先级 <asp:DropDownList ID="ddlOther" runat="server"><asp:ListItem>1.0</asp:ListItem><asp:ListItem>0.9</asp:ListItem><asp:ListItem>0.8</asp:ListItem><asp:ListItem>0.7</asp:ListItem><asp:ListItem>0.6</asp:ListItem><asp:ListItem Selected="True">0.5</asp:ListItem><asp:ListItem>0.4</asp:ListItem><asp:ListItem>0.3</asp:ListItem><asp:ListItem>0.2</asp:ListItem><asp:ListItem>0.1</asp:ListItem></asp:DropDownList> 更新频率 <asp:DropDownList ID="ddlOtherAction" runat="server"></asp:DropDownList></td></tr>
			<tr><td></td><td><asp:Button ID="btnCreate" runat="server" Text="生成" OnClick="btnAdd_Click" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label5" runat="server" Text="结果："></asp:Label></td><td><asp:Label ID="lblShowResult" runat="server" Visible="false"></asp:Label></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
