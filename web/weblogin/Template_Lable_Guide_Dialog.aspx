<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Lable_Guide_Dialog" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>导购列表标签</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b><%: TitleName %></b></p>
		<table cellpadding="3">
			<tr><td>标签</td><td><select id="LabelName"><option value="DS=readguide">导购列表</option></select></td></tr>
			<tr><td>调用数量</td><td><input type="text" lab="Loop" value="<%: Count %>" /></td></tr>
			<tr><td>引用样式</td><td><select lab="引用样式" v="<%: StyleName %>"><asp:Repeater ID="MallsTyleOptions" runat="server"><ItemTemplate><option value='<%# Eval("Name") %>'><%# Eval("Name") %></option></ItemTemplate></asp:Repeater></select></td></tr>
			<tr><td>输出格式</td><td><select lab="输出格式" v="<%: OutStyle %>"><option value="out_Table">表格</option><option value="out_Div">DIV</option><option value="out_Ul">列表(ul)</option><option value="out_None">不加格式</option></select></td></tr>
			<tr><td>标签样式(CSS类)</td><td><input type="text" lab="标签样式" value="<%: LabelCss %>" /></td></tr>
			<tr><td>排列列数</td><td><input type="text" lab="排列列数" value="<%: TableCount %>" /></td></tr>
			<tr><td>标题字数</td><td><input type="text" lab="标题数" value="<%: TitleLength %>" /></td></tr>
			<tr><td>简介字数</td><td><input type="text" lab="简介长度" value="<%: ShortContentLength %>" /></td></tr>
			<tr><td>日期格式</td><td><input type="text" lab="日期格式" value="<%: DateFormat %>" /> 如 YY04-MM-DD</td></tr>
			<tr><td>缩略图宽*高</td><td><input type="text" lab="缩略图宽高" value="<%: ImgLength %>" /></td></tr>
			<tr><td>标签宽度</td><td><input type="text" lab="标签宽度" value="<%: TableWidth %>" /></td></tr>
			<tr><td>排列字段</td><td><input type="text" lab="排列字段" value="<%: OrderField %>" /></td></tr>
			<tr><td>排列方式</td><td><select lab="排列方式" v="<%: OrderDirection %>"><option value="">默认</option><option value="DESC">从大到小</option><option value="ASC">从小到大</option></select></td></tr>
			<tr><td>开始序号</td><td><input type="text" lab="导购开始序号" value="<%: StartNum %>" /></td></tr>
			<tr><td>导购类型</td><td><input type="text" lab="导购类型" value="<%: TypeIndex %>" /></td></tr>
			<tr><td>打开窗口</td><td><select lab="打开窗口" v="<%: IsNewWindow %>"><option value="1">新窗口</option><option value="0">本窗口</option></select></td></tr>
			<tr><td>分页</td><td><select lab="分页样式" v="<%: PageSyle %>"><option value="">不分页</option><option value="1">分页</option></select></td></tr>
			<tr><td></td><td><input type="button" value="<%: ButtonValue %>" onclick="BuildLabel()" /> <input type="button" value="关闭" onclick="window.close()" /></td></tr>
			<tr><td>生成的标签</td><td><textarea id="LabelText" cols="70" rows="3"></textarea></td></tr>
		</table>
		<script type="text/javascript"><%= LabelType %></script>
	</form>
</body>
</html>
