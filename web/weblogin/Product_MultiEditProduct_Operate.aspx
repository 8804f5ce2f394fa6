<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="BrineRio.Admin.Product_MultiEditProduct_Operate" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>批量修改商品</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="批量修改商品"></asp:Label></h3>
		<%-- 提交时按表单项的顺序读值：第一项是 __VIEWSTATE，接着是各商品(或各项目)的输入框，最后 6 项是下面的隐藏项和按钮 --%>
		<div id="divMultiMode" runat="server">
			<table id="table1" runat="server"><tr><td>
				<cc1:BrineRioGridView ID="GridViewProduct" runat="server" AutoGenerateColumns="true" AllowPaging="false" AllowSorting="false"></cc1:BrineRioGridView>
			</td></tr></table>
		</div>
		<div id="divSingleMode" runat="server" visible="false">
			<p><asp:Label ID="lblProduct" runat="server" Text="要修改的商品："></asp:Label><asp:Label ID="lblProductList" runat="server"></asp:Label><asp:Label ID="lblIdList" runat="server" Visible="false"></asp:Label></p>
			<table id="table2" runat="server"><tr><td><table cellpadding="4">
				<asp:Repeater ID="rptProduct" runat="server" OnItemDataBound="rptProduct_ItemDataBound">
					<ItemTemplate>
						<tr><td><%# Eval("TxtName") %><asp:Label ID="Name" runat="server" Text='<%# Eval("Name") %>' Visible="false"></asp:Label></td>
							<td id="tdColumn" runat="server"><input id="btnSelectSrcDetail" type="button" runat="server" value="选择图片" visible="false" /></td></tr>
					</ItemTemplate>
				</asp:Repeater>
			</table></td></tr></table>
		</div>
		<input type="hidden" name="ids" value="<%= HttpUtility.HtmlAttributeEncode(ids) %>" />
		<input type="hidden" name="number" value="<%= HttpUtility.HtmlAttributeEncode(numbers) %>" />
		<input type="hidden" name="edittype" value="<%= HttpUtility.HtmlAttributeEncode(edittype) %>" />
		<input type="hidden" name="filed" value="<%= HttpUtility.HtmlAttributeEncode(nameFileds) %>" />
		<input type="hidden" name="datafiled" value="<%= HttpUtility.HtmlAttributeEncode(dataFileds) %>" />
		<asp:Button ID="btnEdit" runat="server" Text="保存修改" OnClick="btnEdit_Click" />
	</form>
</body>
</html>
