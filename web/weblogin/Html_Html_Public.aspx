<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Html_Html_Public" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>发布静态页</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<div style="padding:6px">
			<asp:Label ID="lblAdd" runat="server" Text="发布静态页" Font-Bold="true" />&nbsp;&nbsp;
			<asp:LinkButton ID="btnIndex" runat="server" Text="首页" OnClick="btnIndex_Click" CausesValidation="false" /> |
			<asp:LinkButton ID="btnProduct" runat="server" Text="商品" OnClick="btnProduct_Click" CausesValidation="false" /> |
			<asp:LinkButton ID="btnArticle" runat="server" Text="文章" OnClick="btnArticle_Click" CausesValidation="false" /> |
			<asp:LinkButton ID="btnOther" runat="server" Text="其他" OnClick="btnOther_Click" CausesValidation="false" /> |
			<asp:LinkButton ID="OnekeyPublic" runat="server" Text="一键发布" OnClick="OnekeyPublic_Click" CausesValidation="false" />
		</div>
		<div id="index" runat="server">
			<table cellpadding="4">
				<tr>
					<td><asp:Label ID="lblPublicIndex" runat="server" Text="选择要发布的页面" /></td>
					<td><asp:ListBox ID="lbPubList" runat="server" SelectionMode="Multiple" Rows="8" Width="200" />
						<asp:Label ID="lblHelpNotice" runat="server" Text="按住 Ctrl 可多选" /></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:Button ID="btnPublicIndex" runat="server" Text="发布所选页面" OnClick="btnPublicIndex_Click" CausesValidation="false" /></td>
				</tr>
			</table>
		</div>
		<div id="product" runat="server" visible="false">
			<table cellpadding="4">
				<tr><td colspan="2"><asp:Label ID="Label10" runat="server" Text="商品页" Font-Bold="true" /></td></tr>
				<tr>
					<td><asp:Label ID="Label1" runat="server" Text="全部商品" /></td>
					<td><asp:Button ID="btnProductAll" runat="server" Text="发布" OnClick="btnProductAll_Click" CausesValidation="false" /></td>
				</tr>
				<tr>
					<td><asp:Label ID="Label2" runat="server" Text="最新商品个数" /></td>
					<td><asp:TextBox ID="txtTopCount" runat="server" Width="60" />
						<asp:Button ID="btnTopCount" runat="server" Text="发布" OnClick="btnTopCount_Click" CausesValidation="false" /></td>
				</tr>
				<tr>
					<td><asp:Label ID="Label7" runat="server" Text="商品ID从" /></td>
					<td><asp:TextBox ID="txtStartID" runat="server" Width="60" /> 至 <asp:TextBox ID="txtEndID" runat="server" Width="60" />
						<asp:Button ID="btnIDProduct" runat="server" Text="发布" OnClick="btnIDProduct_Click" CausesValidation="false" /></td>
				</tr>
				<tr>
					<td><asp:Label ID="Label8" runat="server" Text="上架日期从" /></td>
					<td><asp:TextBox ID="txtStartDate" runat="server" Width="90" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtStartDate" ValidationGroup="ProductDate" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入开始日期" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtStartDate" ValidationGroup="ProductDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01" />
						至 <asp:TextBox ID="txtEndDate" runat="server" Width="90" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtEndDate" ValidationGroup="ProductDate" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入结束日期" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtEndDate" ValidationGroup="ProductDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-12-31" />
						<asp:Button ID="btnProductDatePublic" runat="server" Text="发布" OnClick="btnProductDatePublic_Click" ValidationGroup="ProductDate" /></td>
				</tr>
				<tr>
					<td><asp:Label ID="Label9" runat="server" Text="按分类" /></td>
					<td><asp:ListBox ID="lbProductCategory" runat="server" SelectionMode="Multiple" Rows="6" Width="200" />
						<asp:Button ID="btnListProdcut" runat="server" Text="发布" OnClick="btnListProdcut_Click" CausesValidation="false" /></td>
				</tr>
				<tr><td colspan="2"><asp:Label ID="Label11" runat="server" Text="商品分类页" Font-Bold="true" /></td></tr>
				<tr>
					<td><asp:Label ID="Label12" runat="server" Text="全部分类" /></td>
					<td><asp:Button ID="btnCategoryAll" runat="server" Text="发布" OnClick="btnCategoryAll_Click" CausesValidation="false" /></td>
				</tr>
				<tr>
					<td><asp:Label ID="Label14" runat="server" Text="指定分类" /></td>
					<td><asp:ListBox ID="lbCategory" runat="server" SelectionMode="Multiple" Rows="6" Width="200" />
						<asp:Button ID="btnListCategory" runat="server" Text="发布" OnClick="btnListCategory_Click" CausesValidation="false" /></td>
				</tr>
			</table>
		</div>
		<div id="article" runat="server" visible="false">
			<table cellpadding="4">
				<tr><td colspan="2"><asp:Label ID="Label3" runat="server" Text="文章页" Font-Bold="true" /></td></tr>
				<tr>
					<td><asp:Label ID="Label4" runat="server" Text="全部文章" /></td>
					<td><asp:Button ID="btnArticleAll" runat="server" Text="发布" OnClick="btnArticleAll_Click" CausesValidation="false" /></td>
				</tr>
				<tr>
					<td><asp:Label ID="Label13" runat="server" Text="最新文章篇数" /></td>
					<td><asp:TextBox ID="txtArticleTopCount" runat="server" Width="60" />
						<asp:Button ID="btnArticleTopCount" runat="server" Text="发布" OnClick="btnArticleTopCount_Click" CausesValidation="false" /></td>
				</tr>
				<tr>
					<td><asp:Label ID="Label15" runat="server" Text="文章ID从" /></td>
					<td><asp:TextBox ID="txtArticleStartID" runat="server" Width="60" /> 至 <asp:TextBox ID="txtArticleEndID" runat="server" Width="60" />
						<asp:Button ID="btnArticleIDArticle" runat="server" Text="发布" OnClick="btnIDArticle_Click" CausesValidation="false" /></td>
				</tr>
				<tr>
					<td><asp:Label ID="Label16" runat="server" Text="发表日期从" /></td>
					<td><asp:TextBox ID="txtArticleStartDate" runat="server" Width="90" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtArticleStartDate" ValidationGroup="ArticleDate" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入开始日期" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtArticleStartDate" ValidationGroup="ArticleDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01" />
						至 <asp:TextBox ID="txtArticleEndDate" runat="server" Width="90" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtArticleEndDate" ValidationGroup="ArticleDate" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入结束日期" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtArticleEndDate" ValidationGroup="ArticleDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-12-31" />
						<asp:Button ID="btnArticleDatePublic" runat="server" Text="发布" OnClick="btnArticleDatePublic_Click" ValidationGroup="ArticleDate" /></td>
				</tr>
				<tr>
					<td><asp:Label ID="Label17" runat="server" Text="按分类" /></td>
					<td><asp:ListBox ID="lbArticleCategoryList" runat="server" SelectionMode="Multiple" Rows="6" Width="200" />
						<asp:Button ID="btnListArticle" runat="server" Text="发布" OnClick="btnListArticle_Click" CausesValidation="false" /></td>
				</tr>
				<tr><td colspan="2"><asp:Label ID="Label18" runat="server" Text="文章分类页" Font-Bold="true" /></td></tr>
				<tr>
					<td><asp:Label ID="Label19" runat="server" Text="全部文章分类" /></td>
					<td><asp:Button ID="btnAllArticleCategory" runat="server" Text="发布" OnClick="btnAllArticleCategory_Click" CausesValidation="false" /></td>
				</tr>
				<tr>
					<td><asp:Label ID="Label20" runat="server" Text="指定文章分类" /></td>
					<td><asp:ListBox ID="lbArticleCategory" runat="server" SelectionMode="Multiple" Rows="6" Width="200" />
						<asp:Button ID="btnListArticleCategory" runat="server" Text="发布" OnClick="btnListArticleCategory_Click" CausesValidation="false" /></td>
				</tr>
			</table>
		</div>
		<div id="other" runat="server" visible="false">
			<table cellpadding="4">
				<tr><td><asp:Label ID="Label5" runat="server" Text="全部品牌" /></td><td><asp:Button ID="btnBrand" runat="server" Text="发布" OnClick="btnBrand_Click" CausesValidation="false" /></td></tr>
				<tr><td><asp:Label ID="Label6" runat="server" Text="全部帮助分类" /></td><td><asp:Button ID="btnHelpCategory" runat="server" Text="发布" OnClick="btnHelpCategory_Click" CausesValidation="false" /></td></tr>
				<tr><td><asp:Label ID="Label21" runat="server" Text="全部帮助" /></td><td><asp:Button ID="btnHelp" runat="server" Text="发布" OnClick="btnHelp_Click" CausesValidation="false" /></td></tr>
				<tr><td><asp:Label ID="Label22" runat="server" Text="全部活动" /></td><td><asp:Button ID="btnAct" runat="server" Text="发布" OnClick="btnAct_Click" CausesValidation="false" /></td></tr>
				<tr><td><asp:Label ID="Label23" runat="server" Text="全部团购" /></td><td><asp:Button ID="btnGroupBuy" runat="server" Text="发布" OnClick="btnGroupBuy_Click" CausesValidation="false" /></td></tr>
				<tr><td><asp:Label ID="Label24" runat="server" Text="全部夺宝骑兵" /></td><td><asp:Button ID="btnSnatch" runat="server" Text="发布" OnClick="btnSnatch_Click" CausesValidation="false" /></td></tr>
				<tr><td><asp:Label ID="Label25" runat="server" Text="全部公告" /></td><td><asp:Button ID="btnNotice" runat="server" Text="发布" OnClick="btnNotice_Click" CausesValidation="false" /></td></tr>
				<tr><td><asp:Label ID="Label26" runat="server" Text="全部信息页" /></td><td><asp:Button ID="btnInfo" runat="server" Text="发布" OnClick="btnInfo_Click" CausesValidation="false" /></td></tr>
				<tr><td><asp:Label ID="Label27" runat="server" Text="全部导购" /></td><td><asp:Button ID="btnGuide" runat="server" Text="发布" OnClick="btnGuide_Click" CausesValidation="false" /></td></tr>
			</table>
		</div>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
