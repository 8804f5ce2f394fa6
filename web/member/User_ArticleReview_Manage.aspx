<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_ArticleReview_Manage" Title="文章评论" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>我的文章评论</h3>
	<p><asp:Button ID="BtnDelete2" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" /></p>
	<table border="1" cellspacing="0">
		<tr><th>选择</th><th>文章</th><th>标题</th><th>时间</th><th>回复</th><th>操作</th></tr>
		<asp:Repeater ID="rpArticleReviewList" runat="server">
			<ItemTemplate>
				<tr>
					<td><asp:CheckBox ID="chkChoose" runat="server" /><asp:HiddenField ID="CheckBoxID" runat="server" Value='<%# Eval("ID") %>' /></td>
					<td><a href="../article.aspx?id=<%# Eval("ArticleID") %>"><%# Eval("ArticleName") %></a></td><td><%# Eval("Title") %></td><td><%# Eval("Date") %></td>
					<td><%# Convert.ToString(Eval("IsRemark")) == "1" ? "已回复" : "未回复" %></td><td><a href="User_ArticleReview_View.aspx?id=<%# Eval("ID") %>">查看</a></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<asp:Button ID="BtnDelete" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" />
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的评论吗" Visible="false"></asp:Label>
</asp:Content>
