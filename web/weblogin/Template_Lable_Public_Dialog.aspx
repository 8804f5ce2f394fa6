<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Lable_Public_Dialog" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>通用标签</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b><%: TitleName %></b></p>
		<table cellpadding="3">
			<tr><td>标签</td><td><select id="LabelName"><option value="PUB=shippingadvice">发货通知</option><option value="PUB=imglink">图片链接</option><option value="PUB=wordlink">文字链接</option><option value="PUB=poll">投票</option><option value="PUB=onlinetool">在线客服</option><option value="MS=productkey">商品关键字</option><option value="PUB=articlekey">文章关键字</option><option value="PUB=infosearch">信息搜索</option><option value="PUB=infodetail">信息详细</option><option value="PUB=helpcate">帮助分类</option><option value="PUB=helplist">帮助列表</option><option value="PUB=readhelp">帮助详细</option><option value="PUB=gbook">留言</option><option value="PUB=kft">客服通</option><option value="PUB=kftbutton">客服通按钮</option><option value="PUB=webname">网站名称</option><option value="PUB=userlogin">会员登录</option><option value="PUB=onlinetoolfloat">浮动客服</option><option value="PUB=shoptitle">页面标题</option><option value="PUB=keywords">关键字</option><option value="PUB=description">网站描述</option><option value="PUB=logo">网站标志</option><option value="PUB=pathstr">当前位置</option><option value="PUB=copyright">版权信息</option><option value="PUB=icp">备案号</option><option value="PUB=jscontent">统计代码</option></select></td></tr>
			<tr><td>调用数量</td><td><input type="text" lab="Loop" value="<%: Count %>" /></td></tr>
			<tr><td>引用样式</td><td><select lab="引用样式" v="<%: StyleName %>"><asp:Repeater ID="MallsTyleOptions" runat="server"><ItemTemplate><option value='<%# Eval("Name") %>'><%# Eval("Name") %></option></ItemTemplate></asp:Repeater></select></td></tr>
			<tr><td>登录后引用样式</td><td><select lab="登陆后引用样式" v="<%: StyleNameAfter %>"><asp:Repeater ID="MallsDataOptions" runat="server"><ItemTemplate><option value='<%# Eval("Name") %>'><%# Eval("Name") %></option></ItemTemplate></asp:Repeater></select></td></tr>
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
			<tr><td>开始序号</td><td><input type="text" lab="开始序号" value="<%: StartNum %>" /></td></tr>
			<tr><td>分类类型</td><td><input type="text" lab="分类类型" value="<%: TypeIndex %>" /></td></tr>
			<tr><td>打开窗口</td><td><select lab="打开窗口" v="<%: IsNewWindow %>"><option value="1">新窗口</option><option value="0">本窗口</option></select></td></tr>
			<tr><td>分页</td><td><select lab="分页样式" v="<%: PageSyle %>"><option value="">不分页</option><option value="1">分页</option></select></td></tr>
			<tr><td></td><td><input type="button" value="<%: ButtonValue %>" onclick="BuildLabel()" /> <input type="button" value="关闭" onclick="window.close()" /></td></tr>
			<tr><td>生成的标签</td><td><textarea id="LabelText" cols="70" rows="3"></textarea></td></tr>
		</table>
		<script type="text/javascript"><%= LabelType %></script>
	</form>
</body>
</html>
