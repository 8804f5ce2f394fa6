<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Picture_Select_Dialog" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>选择图片</title>
	<script type="text/javascript">
	// 选定的图片（编号||地址$$...）交给打开本窗口的页面
	function InitPicture(values) {
		if (window.opener && window.opener.InitPicture) window.opener.InitPicture(values);
		window.close();
	}
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<div style="padding:6px">
			名称 <asp:TextBox ID="txtName" runat="server" Width="120" />
			分类 <asp:DropDownList ID="listCategory" runat="server" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
		</div>
		<asp:DataList ID="GridViewShow" runat="server" RepeatColumns="6" RepeatDirection="Horizontal" CellPadding="4">
			<ItemTemplate>
				<div style="text-align:center;width:110px">
					<img src='../<%# Eval("Src") %>' width="100" height="100" alt="" /><br />
					<input type="checkbox" id="cbxImg" runat="server" value='<%# Eval("Src") %>' /><%# Server.HtmlEncode(Eval("Name").ToString()) %>
				</div>
			</ItemTemplate>
		</asp:DataList>
		<div style="padding:6px">
			第 <asp:Label ID="lbpage" runat="server" Text="1" /> / <asp:Label ID="lbmaxpage" runat="server" Text="1" /> 页
			<asp:LinkButton ID="lbtnIndex" runat="server" Text="首页" OnClick="lbtnIndex_Click" />
			<asp:LinkButton ID="lbtnLast" runat="server" Text="上一页" OnClick="lbtnLast_Click" Enabled="false" />
			<asp:LinkButton ID="lbtnNext" runat="server" Text="下一页" OnClick="lbtnNext_Click" />
			<asp:LinkButton ID="lbtnEnd" runat="server" Text="末页" OnClick="lbtnEnd_Click" />
			<asp:DropDownList ID="ddlPageSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSelect_SelectedIndexChanged" />
			<asp:Button ID="Button1" runat="server" Text="确定" OnClick="Button1_Click" />
		</div>
	</form>
</body>
</html>
