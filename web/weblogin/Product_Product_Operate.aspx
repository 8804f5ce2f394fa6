<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="BrineRio.Admin.Product_Product_Operate" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>商品编辑</title>
	<style type="text/css">
		.cate li { list-style:none; } .cate ul { float:left; width:160px; margin:0 6px; padding:4px; border:1px solid #ccc; min-height:120px; }
		li.Selected, li[class^=Selected] { background:#d5e4f7; } .IsFather a { font-weight:bold; }
		h4 { margin:12px 0 4px; border-bottom:1px solid #c5d5ea; }
	</style>
	<script type="text/javascript">
		var I = "<" + "input"; // 拼接，使页面源码中没有脚本里的表单项
		function OpenDialogProductNumber(box, cid) { window.open('Product_ProductNumber_Manage_Dialog.aspx?box=' + box + '&categoryid=' + cid, '', 'width=460,height=320'); }
		function SetTag(btn, v) { var t = document.getElementById('txtTags'); t.value = t.value == '' ? v : t.value + ',' + v; }
		// 图片选择框(Picture_Select_Dialog)回调：values 为 "编号||路径$$..."
		function InitPicture(values) {
			var list = document.getElementById('picList'), items = values.split('$$');
			for (var i = 0; i < items.length; i++) {
				if (items[i] == '') continue;
				var p = items[i].split('||');
				list.innerHTML += '<span>' + I + ' type="hidden" name="image_file" value="' + p[0] + '" /><img src="../' + p[1] + '" width="50" height="50" onclick="SetDefault(\'' + p[0] + '\',\'' + p[1] + '\')" title="设为默认图片" /></span> ';
				if (document.getElementsByName('image_default').length == 0) SetDefault(p[0], p[1]);
			}
		}
		function SetDefault(id, src) {
			var d = document.getElementById('picDefault');
			d.innerHTML = I + ' type="hidden" name="image_default" value="' + id + '" />' + I + ' type="hidden" name="image_default_src" value="' + src + '" />默认图片：<img src="../' + src + '" width="80" />';
		}
		// 规格：按选中的规格值生成货品行(每个规格取一值的组合)
		function BuildSpecs() {
			var groups = {}, order = [], boxes = document.getElementsByName('spec-pick'), h = '';
			for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) {
				h += I + ' type="hidden" name="spec-item" value="' + boxes[i].value + '" />' + I + ' type="hidden" name="txtSpec" value="' + boxes[i].value + '" />' + I + ' type="hidden" name="txtSpecImgs-' + boxes[i].value + '" value="" />';
				var s = boxes[i].getAttribute('specid');
				if (!groups[s]) { groups[s] = []; order.push(s); }
				groups[s].push('{specid:' + s + ';specvalueid:' + boxes[i].value + ';specvalue:' + boxes[i].getAttribute('dsc') + '}');
			}
			var rows = [''];
			for (var g = 0; g < order.length; g++) {
				var next = [];
				for (var r = 0; r < rows.length; r++) for (var v = 0; v < groups[order[g]].length; v++) next.push(rows[r] == '' ? groups[order[g]][v] : rows[r] + '|' + groups[order[g]][v]);
				rows = next;
			}
			h += '<table><tr><th>规格</th><th>货号</th><th>库存</th><th>销售价</th><th>成本价</th><th>市场价</th><th>重量</th><th>货位</th></tr>';
			for (var r = 0; r < rows.length && order.length > 0; r++) {
				var no = document.getElementById('txtNumber').value + '-' + (r + 1);
				h += '<tr><td>' + rows[r].replace(/\{specid:\d+;specvalueid:\d+;specvalue:([^}]*)\}/g, '$1 ') + I + ' type="hidden" name="txtSpecs" value="' + rows[r] + '" />' + I + ' type="hidden" name="txtmPrice" value="" /></td>'
					+ '<td>' + I + ' name="txtBarCode" size="12" value="' + no + '" /></td><td>' + I + ' name="txtStore" size="5" value="0" /></td><td>' + I + ' name="txtPrice" size="6" /></td>'
					+ '<td>' + I + ' name="txtCost" size="6" value="0" /></td><td>' + I + ' name="txtMarketPrice" size="6" /></td><td>' + I + ' name="txtWeight" size="5" value="0" /></td><td>' + I + ' name="txtStorePlace" size="8" /></td></tr>';
			}
			document.getElementById('specProducts').innerHTML = h + '</table>';
		}
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加商品"></asp:Label><asp:Label ID="lblEdit" runat="server" Text="编辑商品" Visible="false"></asp:Label></h3>
		<asp:HiddenField ID="HiddenCategoryID" runat="server" Value="0" />
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="FckHidden" runat="server" />
		<asp:PlaceHolder ID="CategoryArea" runat="server">
			<p>第一步：选择商品分类（选到末级分类后点“下一步”）</p>
			<p><asp:Label ID="lblHistoryCategory" runat="server" Text="最近使用的分类：" Visible="false"></asp:Label>
				<asp:DropDownList ID="ddlHistoryCategory" runat="server" Visible="false"></asp:DropDownList>
				<asp:Button ID="btnHistoryConfirm" runat="server" Text="使用此分类" Visible="false" OnClick="btnHistoryConfirm_Click" CausesValidation="false" />
				<asp:Button ID="btnClearCookies" runat="server" Text="清除记录" Visible="false" OnClick="btnClearCookies_Click" CausesValidation="false" /></p>
			<div class="cate">
				<asp:Repeater ID="rpCategory" runat="server">
					<ItemTemplate>
						<asp:HiddenField ID="level" runat="server" />
						<ul>
							<asp:Repeater ID="CategoryList" runat="server">
								<ItemTemplate>
									<li id="CateLi" runat="server" class='<%# "cate" + Eval("keywords") %>'>
										<asp:HiddenField ID="value" runat="server" Value='<%# Eval("ID") %>' /><asp:HiddenField ID="level" runat="server" Value='<%# Eval("Level") %>' /><asp:HiddenField ID="childcount" runat="server" Value='<%# Eval("ChildCount") %>' />
										<asp:LinkButton ID="lbtnCategory" runat="server" Text='<%# Eval("Name") %>' OnClick="LinkClick" CausesValidation="false" />
									</li>
								</ItemTemplate>
							</asp:Repeater>
						</ul>
					</ItemTemplate>
				</asp:Repeater>
			</div>
			<p style="clear:both"><asp:Button ID="CategorySubmit" runat="server" Text="下一步" Enabled="false" OnClick="ShowProductArea" CausesValidation="false" /></p>
		</asp:PlaceHolder>
		<asp:PlaceHolder ID="ProductArea" runat="server" Visible="false">
			<h4>基本信息</h4>
			<table cellpadding="3">
				<tr><td>商品分类</td><td><asp:Label ID="lblCategoryName" runat="server"></asp:Label>
					<asp:Button ID="btnEditCategory" runat="server" Text="修改分类" OnClick="btnEditCategory_Click" CausesValidation="false" /></td></tr>
				<tr><td>商品名称</td><td><asp:TextBox ID="txtName" runat="server" Width="300"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入商品名称"></cc2:RequiredFieldValidator></td></tr>
				<tr><td>简称</td><td><asp:TextBox ID="txtShortName" runat="server"></asp:TextBox></td></tr>
				<tr><td>商品编号</td><td><asp:TextBox ID="txtNumber" runat="server"></asp:TextBox>
					<asp:Button ID="btnEditNumber" runat="server" Text="生成编号" CausesValidation="false" /></td></tr>
				<tr><td>排序</td><td><asp:TextBox ID="txtOrderId" runat="server"></asp:TextBox></td></tr>
				<tr><td>品牌</td><td><asp:DropDownList ID="ddlBrandId" runat="server"></asp:DropDownList></td></tr>
				<tr><td>单位</td><td><asp:TextBox ID="txtUnit" runat="server"></asp:TextBox>
					<asp:DropDownList ID="ddlStorageUnit" runat="server" onchange="document.getElementById('txtUnit').value=this.value"></asp:DropDownList></td></tr>
				<tr><td>市场价</td><td><asp:TextBox ID="txtProductMarketPrice" runat="server" Text="0"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="rfvMarketPrice" runat="server" ControlToValidate="txtProductMarketPrice" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入市场价"></cc2:RequiredFieldValidator></td></tr>
				<tr id="trMemberPrice" runat="server"><td>销售价</td><td><asp:TextBox ID="txtMemberPrice" runat="server" Text="0"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="rfvMemberPrice" runat="server" ControlToValidate="txtMemberPrice" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入销售价"></cc2:RequiredFieldValidator></td></tr>
				<tr id="trStock" runat="server"><td>库存</td><td><asp:TextBox ID="txtStorage" runat="server" Text="0"></asp:TextBox>
					<asp:Label ID="lblStorageCount" runat="server" Visible="false"></asp:Label>
					<asp:Button ID="btnAddStorage" runat="server" Text="出入库" Visible="false" CausesValidation="false" /></td></tr>
				<tr><td>库存报警</td><td><asp:RadioButtonList ID="rblIsAlert" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList>
					报警数量 <asp:TextBox ID="txtAlertCount" runat="server" Text="0" Width="60"></asp:TextBox></td></tr>
				<tr id="trWeight" runat="server"><td>重量(克)</td><td><asp:TextBox ID="txtProductWeight" runat="server" Text="0"></asp:TextBox></td></tr>
				<tr><td>虚拟商品</td><td><asp:RadioButtonList ID="rblIsVirtual" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
				<tr><td>赠送积分</td><td><asp:TextBox ID="txtScore" runat="server" Text="0"></asp:TextBox></td></tr>
				<tr><td>起购数量</td><td><asp:TextBox ID="txtBuyNum" runat="server" Text="1"></asp:TextBox></td></tr>
				<tr><td>点击数</td><td><asp:TextBox ID="txtHitCount" runat="server" Text="0"></asp:TextBox></td></tr>
				<tr><td>状态</td><td><asp:CheckBox ID="cbIsOnSale" runat="server" Text="上架" Checked="true" />
					<asp:CheckBox ID="cbIsRecommond" runat="server" Text="推荐" /> <asp:CheckBox ID="cbIsNew" runat="server" Text="新品" />
					<asp:CheckBox ID="cbIsHot" runat="server" Text="热卖" /> <asp:CheckBox ID="cbIsSpecialOffer" runat="server" Text="特价" /></td></tr>
				<tr><td>是否赠品</td><td><asp:RadioButtonList ID="rblIsPresent" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
				<tr id="trIsPresent" runat="server" visible="false"><td>赠品需购满</td><td><asp:TextBox ID="txtPresentPrice" runat="server" Text="0"></asp:TextBox></td></tr>
				<tr id="trChangeProduct" runat="server"><td>换购商品</td><td><asp:RadioButtonList ID="rblIsChangedBuy" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
				<tr id="trIsChangedBuy" runat="server"><td>换购需购满</td><td><asp:TextBox ID="txtNeedPrice" runat="server" Text="0"></asp:TextBox></td></tr>
				<tr id="trScoreChange" runat="server"><td>积分兑换</td><td><asp:RadioButtonList ID="rblIsChanged" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
				<tr id="trIsChanged" runat="server"><td>兑换积分</td><td><asp:TextBox ID="txtChangeScore" runat="server" Text="0"></asp:TextBox></td></tr>
				<tr id="trTags" runat="server"><td>标签</td><td><asp:TextBox ID="txtTags" runat="server"></asp:TextBox> <asp:Panel ID="TagPanel" runat="server" style="display:inline"></asp:Panel></td></tr>
				<tr><td>简介</td><td><asp:TextBox ID="txtShortContent" runat="server" TextMode="MultiLine" Rows="2" Width="400"></asp:TextBox></td></tr>
				<tr><td>详细介绍</td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="8" Width="500"></asp:TextBox></td></tr>
			</table>
			<h4>图片</h4>
			<p><input type="button" value="选择图片" onclick="window.open('Picture_Select_Dialog.aspx','','width=700,height=500,scrollbars=yes')" />
				<asp:Button ID="btn_CC" runat="server" Text="上传视频" Visible="false" OnClientClick="return false;" CausesValidation="false" /></p>
			<div id="picDefault"><asp:Literal ID="ltlAddMulti" runat="server"></asp:Literal><asp:Literal ID="ltlEditMulti" runat="server"></asp:Literal></div>
			<div id="picList"><asp:Literal ID="ltlEditMultiList" runat="server"></asp:Literal></div>
			<h4><span id="current2" runat="server">会员价与属性</span></h4>
			<table cellpadding="3">
				<tr><td>会员价</td><td><asp:CheckBox ID="cbAutoComputerMemPrice" runat="server" Text="按会员组折扣自动计算" Checked="true" /></td></tr>
				<tr id="trAutoComputerMemPrice" runat="server"><td></td><td>
					<asp:GridView ID="GridViewUserGroup" runat="server" AutoGenerateColumns="false">
						<Columns>
							<asp:BoundField DataField="ID" HeaderText="编号" />
							<asp:BoundField DataField="Name" HeaderText="会员组" />
							<asp:TemplateField HeaderText="价格"><ItemTemplate><asp:TextBox ID="MemberLevelPrice" runat="server" Text='<%# Eval("Price") %>' Width="80"></asp:TextBox></ItemTemplate></asp:TemplateField>
						</Columns>
					</asp:GridView></td></tr>
				<tr><td>商品类型</td><td><asp:DropDownList ID="ddlProductType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProductType_SelectedIndexChanged" CausesValidation="false"></asp:DropDownList></td></tr>
				<tr id="trProperty" runat="server"><td>属性</td><td>
					<asp:Repeater ID="rptProperty" runat="server" OnItemDataBound="rptProperty_ItemDataBound">
						<ItemTemplate>
							<div><%# Eval("Name") %>：<asp:Label ID="lbPID" runat="server" Text='<%# Eval("ID") %>' Visible="false"></asp:Label><asp:Label ID="lbInputType" runat="server" Text='<%# Eval("InputType") %>' Visible="false"></asp:Label>
								<asp:TextBox ID="txtRptValue" runat="server"></asp:TextBox><asp:DropDownList ID="ddlRptValue" runat="server" DataTextField="Value" DataValueField="ID"></asp:DropDownList></div>
						</ItemTemplate>
					</asp:Repeater></td></tr>
			</table>
			<asp:PlaceHolder ID="tbSelfProperty" runat="server">
				<p>自定义属性：
					<asp:Button ID="btnSelfPropertyAdd" runat="server" Text="添加" OnClick="btnSelfPropertyAdd_Click" CausesValidation="false" />
					<asp:Button ID="btnSelfPropertyEdit" runat="server" Text="编辑" OnClick="btnSelfPropertyEdit_Click" CausesValidation="false" />
					<asp:Button ID="btnSelfPropertyDel" runat="server" Text="删除" OnClick="btnSelfPropertyDel_Click" CausesValidation="false" /></p>
				<asp:GridView ID="GridViewSelfProperty" runat="server" AutoGenerateColumns="false">
					<Columns>
						<asp:TemplateField><ItemTemplate><input type="radio" name="selfprop" value='<%# Eval("Id") %>' onclick="document.getElementById('CheckedIDS').value=this.value" /></ItemTemplate></asp:TemplateField>
						<asp:BoundField DataField="Name" HeaderText="属性名" />
						<asp:BoundField DataField="Value" HeaderText="属性值" />
					</Columns>
				</asp:GridView>
				<div id="divSelfProperty" runat="server" visible="false">
					名称 <asp:TextBox ID="txtSelfProperty" runat="server"></asp:TextBox> 值 <asp:TextBox ID="txtSelfPropertyValue" runat="server"></asp:TextBox>
					<asp:Button ID="btnSelfPropertyAdd_T" runat="server" Text="确定添加" OnClick="btnSelfPropertyAdd_T_Click" CausesValidation="false" />
					<asp:Button ID="btnSelfPropertyEdit_T" runat="server" Text="确定修改" OnClick="btnSelfPropertyEdit_T_Click" CausesValidation="false" />
					<asp:Label ID="lblPropertyHelp" runat="server" Text="名称和值都不能为空" ForeColor="Red" Visible="false"></asp:Label>
				</div>
			</asp:PlaceHolder>
			<h4>规格</h4>
			<div>
				<% foreach (System.Data.DataRow s in BrineRio.Data.DatabaseProvider.GetInstance().GetSpecification().Rows) { %>
				<div><%= HttpUtility.HtmlEncode(s["Name"]) %>：
					<% foreach (System.Data.DataRow v in BrineRio.Data.DatabaseProvider.GetInstance().GetSpecValueBySpecId(s["ID"].ToString()).Rows) { %>
					<label><input type="checkbox" name="spec-pick" specid="<%= s["ID"] %>" value="<%= v["ID"] %>" dsc="<%= HttpUtility.HtmlAttributeEncode(v["Value"].ToString()) %>" /><%= HttpUtility.HtmlEncode(v["Value"]) %></label>
					<% } %></div>
				<% } %>
				<input id="specBtn" type="button" runat="server" value="生成货品" onclick="BuildSpecs()" />
				<asp:Literal ID="ltlEditSpecs" runat="server"></asp:Literal>
				<div id="specProducts"><asp:Literal ID="ltlSpecsProduct" runat="server"></asp:Literal></div>
			</div>
			<h4>关联商品、文章、扩展分类、配件</h4>
			<table cellpadding="3">
				<tr><td>关联商品</td><td><asp:TextBox ID="txtSearchName" runat="server"></asp:TextBox><asp:DropDownList ID="ddlCategoryID_R" runat="server"></asp:DropDownList>
					<asp:Button ID="btnSearchRP" runat="server" Text="搜索" OnClick="btnSearchRP_Click" CausesValidation="false" /><br />
					<asp:ListBox ID="lbNonRelatedProduct" runat="server" SelectionMode="Multiple" Rows="5" Width="200"></asp:ListBox>
					<asp:RadioButtonList ID="rblRelatedType" runat="server" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">单向</asp:ListItem><asp:ListItem Value="1">双向</asp:ListItem></asp:RadioButtonList>
					<asp:Button ID="btnADDRelatedProduct" runat="server" Text="&gt;&gt;" OnClick="btnADDRelatedProduct_Click" CausesValidation="false" />
					<asp:Button ID="btnDelRelatedProduct" runat="server" Text="&lt;&lt;" OnClick="btnDelRelatedProduct_Click" CausesValidation="false" />
					<asp:ListBox ID="lbRelatedProduct" runat="server" SelectionMode="Multiple" Rows="5" Width="200"></asp:ListBox></td></tr>
				<tr><td>相关文章</td><td><asp:TextBox ID="txtSearchTitle" runat="server"></asp:TextBox><asp:DropDownList ID="ddlArticleCategoryID" runat="server"></asp:DropDownList>
					<asp:Button ID="btnSearchRA" runat="server" Text="搜索" OnClick="btnSearchRA_Click" CausesValidation="false" /><br />
					<asp:ListBox ID="lbNonRelatedArticle" runat="server" SelectionMode="Multiple" Rows="5" Width="200"></asp:ListBox>
					<asp:Button ID="btnADDRealtedArticle" runat="server" Text="&gt;&gt;" OnClick="btnADDRealtedArticle_Click" CausesValidation="false" />
					<asp:Button ID="btnDelRealtedArticle" runat="server" Text="&lt;&lt;" OnClick="btnDelRealtedArticle_Click" CausesValidation="false" />
					<asp:ListBox ID="lbRelatedArticle" runat="server" SelectionMode="Multiple" Rows="5" Width="200"></asp:ListBox></td></tr>
				<tr><td>扩展分类</td><td>
					<asp:ListBox ID="lbNonExtendCategory" runat="server" SelectionMode="Multiple" Rows="5" Width="200"></asp:ListBox>
					<asp:Button ID="btnADDExtendCategory" runat="server" Text="&gt;&gt;" OnClick="btnADDExtendCategory_Click" CausesValidation="false" />
					<asp:Button ID="btnDelExtendCategory" runat="server" Text="&lt;&lt;" OnClick="btnDelExtendCategory_Click" CausesValidation="false" />
					<asp:ListBox ID="lbExtendCategory" runat="server" SelectionMode="Multiple" Rows="5" Width="200"></asp:ListBox></td></tr>
				<tr><td>配件</td><td><asp:TextBox ID="txtSearchFitName" runat="server"></asp:TextBox><asp:DropDownList ID="ddlCategoryIdFit" runat="server"></asp:DropDownList>
					<asp:Button ID="btnSearchFit" runat="server" Text="搜索" OnClick="btnSearchFit_Click" CausesValidation="false" /><br />
					<asp:ListBox ID="lbNonFitting" runat="server" Rows="5" Width="200" AutoPostBack="true" OnSelectedIndexChanged="lbNonFitting_SelectedIndexChanged" CausesValidation="false"></asp:ListBox>
					类型 <asp:DropDownList ID="ddlFitType" runat="server"></asp:DropDownList> 价格 <asp:TextBox ID="txtFittingPrice" runat="server" Width="60"></asp:TextBox>
					<asp:CheckBox ID="cbDefault" runat="server" Text="必选" />
					<asp:Button ID="btnADDFitting" runat="server" Text="&gt;&gt;" OnClick="btnADDFitting_Click" CausesValidation="false" />
					<asp:Button ID="btnDelFitting" runat="server" Text="&lt;&lt;" OnClick="btnDelFitting_Click" CausesValidation="false" />
					<asp:ListBox ID="lbFitting" runat="server" Rows="5" Width="260" AutoPostBack="true" OnSelectedIndexChanged="lbFitting_SelectedIndexChanged" CausesValidation="false"></asp:ListBox>
					<asp:Label ID="lblFittingHelp" runat="server" Text="请选择配件类型" ForeColor="Red" Visible="false"></asp:Label>
					<asp:Label ID="lblShowInfo" runat="server" Visible="false"></asp:Label></td></tr>
			</table>
			<h4>视频与SEO</h4>
			<table cellpadding="3">
				<tr id="trVideo" runat="server"><td>视频</td><td>名称 <asp:TextBox ID="txtVideoName" runat="server"></asp:TextBox> 地址 <asp:TextBox ID="txtVideoUrl" runat="server"></asp:TextBox>
					宽 <asp:TextBox ID="txtVideoWidth" runat="server" Text="0" Width="40"></asp:TextBox> 高 <asp:TextBox ID="txtVideoHeight" runat="server" Text="0" Width="40"></asp:TextBox></td></tr>
				<tr><td>SEO标题</td><td><asp:TextBox ID="txtSeoTitle" runat="server" Width="300"></asp:TextBox></td></tr>
				<tr><td>SEO关键字</td><td><asp:TextBox ID="txtSeoKeyWords" runat="server" Width="300"></asp:TextBox></td></tr>
				<tr><td>SEO描述</td><td><asp:TextBox ID="txtSeoDescription" runat="server" TextMode="MultiLine" Rows="2" Width="300"></asp:TextBox></td></tr>
			</table>
			<p><asp:LinkButton ID="btnAdd" runat="server" Text="[ 添加商品 ]" OnClick="btnAdd_Click" />
				<asp:LinkButton ID="btnEdit" runat="server" Text="[ 保存修改 ]" OnClick="btnEdit_Click" Visible="false" /></p>
		</asp:PlaceHolder>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
		<script type="text/javascript">
			// 这两个按钮只打开对话框，不提交表单
			var ids = ['btnEditNumber', 'btnAddStorage'];
			for (var i = 0; i < ids.length; i++) { var o = document.getElementById(ids[i]); if (o) o.addEventListener('click', function (e) { e.preventDefault(); }); }
			var bs = document.getElementsByTagName('button');
			for (var i = 0; i < bs.length; i++) bs[i].onclick = function () { return false; };
			// 编辑时已有图片、货品行的操作
			var picEdit = {
				setDefault: SetDefault,
				viewSource: function (o) { alert(o.source); },
				del: function (id, el) { var box = el.parentNode.parentNode; box.parentNode.removeChild(box); }
			};
			var Product = { delSpecItem: function (img) { var tr = img.parentNode.parentNode; tr.parentNode.removeChild(tr); } };
		</script>
	</form>
</body>
</html>
