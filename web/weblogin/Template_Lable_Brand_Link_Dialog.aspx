<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Lable_Brand_Link_Dialog" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>优惠券常规标签</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b><%: TitleName %></b></p>
		<table cellpadding="3">
			<tr><td>标签</td><td><select id="LabelName"><option value="YS=readcoupon">优惠券列表</option></select></td></tr>
			<tr><td>调用数量</td><td><input type="text" lab="Loop" value="10" /></td></tr>
			<tr><td>引用样式</td><td><select lab="引用样式"><asp:Repeater ID="MallsTyleOptions" runat="server"><ItemTemplate><option value='<%# Eval("Name") %>'><%# Eval("Name") %></option></ItemTemplate></asp:Repeater></select></td></tr>
			<tr><td>输出格式</td><td><select lab="输出格式"><option value="out_Table">表格</option><option value="out_Div">DIV</option><option value="out_Ul">列表(ul)</option><option value="out_None">不加格式</option></select></td></tr>
			<tr><td></td><td><input type="button" value="<%: ButtonValue %>" onclick="BuildLabel()" /> <input type="button" value="关闭" onclick="window.close()" /></td></tr>
			<tr><td>生成的标签</td><td><textarea id="LabelText" cols="70" rows="3"></textarea></td></tr>
		</table>
	</form>
</body>
</html>
