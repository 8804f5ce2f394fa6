<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_Config_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>网站设置</title>
	<script type="text/javascript">function change_option(n) { }</script>
	<script type="text/javascript" src="editor/fckeditor.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server" enctype="multipart/form-data">
		<b>网站设置</b>
		<table cellpadding="4">
			<tr><td colspan="2" style="background:#dbe7f8"><b>基本信息</b></td></tr>
			<tr><td align="right" width="160">网站名称：</td><td><asp:TextBox ID="txtWebName" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">网站地址：</td><td><asp:TextBox ID="txtWebUrl" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">网页标题：</td><td><asp:TextBox ID="txtWebTitle" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">网站标志：</td><td><cc1:ImageBox ID="txtLogo" runat="server" BoxWidth="300px"></cc1:ImageBox></td></tr>
			<tr><td align="right" width="160">标志链接：</td><td><asp:TextBox ID="txtLogoUrl" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">关键字：</td><td><asp:TextBox ID="txtSiteKeywords" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">网站描述：</td><td><asp:TextBox ID="txtSiteDescption" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">版权信息：</td><td><cc1:FCKeditor ID="fckCopyRight" runat="server" Width="560" Height="120"></cc1:FCKeditor></td></tr>
			<tr><td align="right" width="160">注册协议：</td><td><cc1:FCKeditor ID="fckProtocol" runat="server" Width="560" Height="120"></cc1:FCKeditor></td></tr>
			<tr><td align="right" width="160">语言：</td><td><asp:DropDownList ID="ddlLanguage" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right" width="160">网站状态：</td><td><asp:RadioButtonList ID="rblIsClose" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">关闭说明：</td><td><asp:TextBox ID="txtCloseContent" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">ICP备案号：</td><td><asp:TextBox ID="txtICPCard_Number" runat="server" Width="200"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">ICP证书文件：</td><td><asp:FileUpload ID="fupICPCard_File" runat="server" /> <asp:Button ID="btnUpLoadCert" runat="server" Text="上传" OnClick="btnUpLoadCert_Click" CausesValidation="false" /> <asp:Label ID="lblICPFileStatus" runat="server"></asp:Label></td></tr>
			<tr><td colspan="2" style="background:#dbe7f8"><b>订单与积分</b></td></tr>
			<tr><td align="right" width="160">购物是否登录：</td><td><asp:RadioButtonList ID="rblIsOrderLogin" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">商品评论审核：</td><td><asp:RadioButtonList ID="rblIsReviewCheck" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">文章评论审核：</td><td><asp:RadioButtonList ID="rblIsArticleReviewCheck" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">留言审核：</td><td><asp:RadioButtonList ID="rblIsNetbookCheck" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">订单送积分：</td><td><asp:RadioButtonList ID="rblOrderPrice_IsOrderScore" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">积分比例(元/分)：</td><td><asp:TextBox ID="txtOrderPrice_OrderPrice" runat="server" Width="80"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">积分换钱：</td><td><asp:DropDownList ID="ddlScoreToPrice" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right" width="160">推荐人奖励积分：</td><td><asp:TextBox ID="txtIntroducerBonus" runat="server" Width="80"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">积分换钱比例：</td><td><asp:TextBox ID="txtScoreToPricePrecent" runat="server" Width="80"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">注册奖励积分：</td><td><asp:TextBox ID="txtRegBonus" runat="server" Width="80"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">税率(%)：</td><td><asp:TextBox ID="txtOrderTax" runat="server" Width="80"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">商品默认图片：</td><td><cc1:ImageBox ID="txtGoodsDefaultPicture" runat="server" BoxWidth="300px"></cc1:ImageBox></td></tr>
			<tr><td align="right" width="160">消费积分名称：</td><td><asp:TextBox ID="txtConsumptionScoreName" runat="server" Width="120"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">购物卡名称：</td><td><asp:TextBox ID="txtBuyCardName" runat="server" Width="120"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">统计代码：</td><td><asp:TextBox ID="txtJsContent" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">欢迎词：</td><td><asp:TextBox ID="txtWelcomeText" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">上传文件大小：</td><td><asp:DropDownList ID="ddlUploadFileSize" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right" width="160">URL重写：</td><td><asp:RadioButtonList ID="rblReWriteState" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">购买状态：</td><td><asp:RadioButtonList ID="rblBuyState" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">使用积分：</td><td><asp:RadioButtonList ID="rblUseSorce_Flag" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">使用积分最低金额：</td><td><asp:TextBox ID="txtUseSorce_MinPrice" runat="server" Width="80"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">积分抵用比例：</td><td><asp:TextBox ID="txtUseSorce_Precent" runat="server" Width="80"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">优惠券最低金额：</td><td><asp:TextBox ID="txtTicket_MinPrice" runat="server" Width="80"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">限时抢购按库存：</td><td><asp:RadioButtonList ID="rblByStockTiming" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">缺货时：</td><td><asp:RadioButtonList ID="rblWhenOrderOperate_OutOfStock" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">订单完成时：</td><td><asp:RadioButtonList ID="rblWhenOrderOperate_Finish" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">订单确认时：</td><td><asp:RadioButtonList ID="rblWhenOrderOperate_ConfimOK" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">订单发货时：</td><td><asp:RadioButtonList ID="rblWhenOrderOperate_Shipments" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">订单取消时：</td><td><asp:RadioButtonList ID="rblWhenOrderOperate_Cancel" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">订单作废时：</td><td><asp:RadioButtonList ID="rblWhenOrderOperate_SetInvalid" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td colspan="2" style="background:#dbe7f8"><b>验证码与注册</b></td></tr>
			<tr><td align="right" width="160">验证码：</td><td><asp:RadioButtonList ID="rblSafeCode_Enable" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">验证码位数：</td><td><asp:TextBox ID="txtSafeCode_Number" runat="server" Width="80"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">商品评论验证码：</td><td><asp:RadioButtonList ID="rblSafeCode_ProductReview" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">文章评论验证码：</td><td><asp:RadioButtonList ID="rblSafeCode_ArticleReview" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">留言验证码：</td><td><asp:RadioButtonList ID="rblSafeCode_Message" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">登录验证码：</td><td><asp:RadioButtonList ID="rblSafeCode_Login" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">注册验证码：</td><td><asp:RadioButtonList ID="rblSafeCode_Reg" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">缺货登记：</td><td><asp:RadioButtonList ID="rblCanOutOfStock" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">开放注册：</td><td><asp:RadioButtonList ID="rblCanReg" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">关闭注册说明：</td><td><asp:TextBox ID="txtCloseRegContent" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
			<tr><td align="right" width="160">注册发邮件：</td><td><asp:RadioButtonList ID="rblSendEMail" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">注册后转到：</td><td><asp:DropDownList ID="ddlReturnAfterReg" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right" width="160">可领会员卡：</td><td><asp:DropDownList ID="ddlCanGetCard" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right" width="160">登录后购物车：</td><td><asp:RadioButtonList ID="rblCanSafeCart" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td align="right" width="160">可领优惠券：</td><td><asp:RadioButtonList ID="rblCanGetTickets" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td colspan="2" style="background:#dbe7f8"><b>图片水印</b></td></tr>
			<tr><td align="right" width="160">水印方式：</td><td><asp:DropDownList ID="drptype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drptype_SelectedIndexChanged"><asp:ListItem>图片效果</asp:ListItem><asp:ListItem>文字效果</asp:ListItem></asp:DropDownList></td></tr>
			<tr><td align="right" width="160">水印区域宽×高：</td><td><asp:TextBox ID="txtwidth" runat="server" Width="60"></asp:TextBox> × <asp:TextBox ID="txtheith" runat="server" Width="60"></asp:TextBox></td></tr>
			<tr><td colspan="2">
				<table id="TABLE2" runat="server" cellpadding="4">
					<tr><td align="right" width="150">透明度：</td><td><asp:TextBox ID="txtdegree" runat="server" Width="60"></asp:TextBox></td></tr>
					<tr><td align="right">小图宽×高：</td><td><asp:TextBox ID="txtWatermarkwidth" runat="server" Width="60"></asp:TextBox> × <asp:TextBox ID="txtWatermarkheith" runat="server" Width="60"></asp:TextBox></td></tr>
					<tr><td align="right">背景色：</td><td><asp:TextBox ID="TextBox4" runat="server" Width="80"></asp:TextBox></td></tr>
					<tr><td align="right">位置：</td><td><asp:DropDownList ID="drpPosition" runat="server"></asp:DropDownList></td></tr>
					<tr><td align="right">水印图片：</td><td><asp:FileUpload ID="FileUpload1" runat="server" /><asp:HiddenField ID="HiddenField1" runat="server" /></td></tr>
				</table>
				<table id="TABLE3" runat="server" cellpadding="4" visible="false">
					<tr><td align="right" width="150">文字：</td><td><asp:TextBox ID="TextBox1" runat="server"></asp:TextBox></td></tr>
					<tr><td align="right">颜色：</td><td><asp:TextBox ID="TextBox2" runat="server" Width="80"></asp:TextBox></td></tr>
					<tr><td align="right">字号：</td><td><asp:TextBox ID="TextBox3" runat="server" Width="60"></asp:TextBox></td></tr>
					<tr><td align="right">位置：</td><td><asp:DropDownList ID="DropDownList1" runat="server"></asp:DropDownList></td></tr>
					<tr><td align="right">字体：</td><td><asp:DropDownList ID="DropDownList2" runat="server"></asp:DropDownList></td></tr>
				</table>
			</td></tr>
			<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="保存设置" OnClick="btnSubmit_Click" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
