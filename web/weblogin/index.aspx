<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>后台管理</title>
	<style type="text/css">
		body { margin:0; font-size:12px; }
		#menu { position:absolute; left:0; top:62px; bottom:0; width:170px; overflow:auto; background:#f3f7fd; border-right:1px solid #c5d5ea; }
		#menu h4 { margin:0; padding:5px 8px; background:#dbe7f8; cursor:pointer; }
		#menu a { display:block; padding:2px 16px; }
		#top { position:absolute; left:0; top:0; width:100%; height:62px; border:0; }
		#main { position:absolute; left:171px; top:62px; right:0; bottom:0; border:0; }
	</style>
</head>
<body>
	<iframe id="top" name="topFrame" src="top.aspx" frameborder="0" scrolling="no"></iframe>
	<div id="menu">
		<h4 onclick="var d=this.nextSibling.nextSibling;d.style.display=d.style.display=='none'?'':'none'">商品管理</h4>
		<div>
			<a href="Product_Browser_List.aspx" target="main">浏览记录</a>
			<a href="Product_MultiEditProduct_List.aspx" target="main">批量修改商品</a>
			<a href="Product_MultiUpLoad_Operate.aspx" target="main">批量上传商品</a>
			<a href="Product_OutStock_Manage.aspx" target="main">缺货登记管理</a>
			<a href="Product_Ask_Manage.aspx" target="main">商品咨询管理</a>
			<a href="Product_ShippingAdvice_Manage.aspx" target="main">发货通知管理</a>
			<a href="Product_ProductChange_Manage.aspx" target="main">换购商品管理</a>
			<a href="Product_ProductScore_Manage.aspx" target="main">积分商品管理</a>
			<a href="Product_ProductType_Manage.aspx" target="main">商品类型管理</a>
			<a href="Product_Product_Manage.aspx" target="main">商品列表</a>
			<a href="Product_Product_Operate.aspx" target="main">添加商品</a>
			<a href="Product_Rule_Manage.aspx" target="main">商品规则管理</a>
			<a href="Product_Shortcut_Manage.aspx" target="main">快捷方式管理</a>
			<a href="Product_Specification_Manage.aspx" target="main">商品规格管理</a>
			<a href="Product_StockLog_Manage.aspx" target="main">库存记录管理</a>
			<a href="Product_VirtualCard_Manage.aspx" target="main">虚拟卡管理</a>
		</div>
		<h4 onclick="var d=this.nextSibling.nextSibling;d.style.display=d.style.display=='none'?'':'none'">订单管理</h4>
		<div>
			<a href="Order_Order_Add_User.aspx" target="main">添加订单</a>
			<a href="Order_Order_Dly_Manage.aspx" target="main">快递单管理</a>
			<a href="Order_Order_Manage.aspx" target="main">订单列表</a>
			<a href="Order_Order_Printer_Manage.aspx" target="main">打印模板管理</a>
			<a href="Order_RefundOrder.aspx" target="main">退款订单</a>
		</div>
		<h4 onclick="var d=this.nextSibling.nextSibling;d.style.display=d.style.display=='none'?'':'none'">会员管理</h4>
		<div>
			<a href="User_GBook_Manage.aspx" target="main">留言管理</a>
			<a href="User_PriceCard_Manage.aspx" target="main">充值卡管理</a>
			<a href="User_RegFields_Manage.aspx" target="main">注册字段管理</a>
			<a href="User_ShopCard_Manage.aspx" target="main">购物卡管理</a>
			<a href="User_UserCard_Manage.aspx" target="main">会员卡管理</a>
			<a href="User_UserGroup_Manage.aspx" target="main">会员组管理</a>
		</div>
		<h4 onclick="var d=this.nextSibling.nextSibling;d.style.display=d.style.display=='none'?'':'none'">促销管理</h4>
		<div>
			<a href="Promotions_Activity_Manage.aspx" target="main">促销活动管理</a>
			<a href="Promotions_Binding_Manage.aspx" target="main">捆绑销售管理</a>
			<a href="Promotions_Coupon_Manage.aspx" target="main">优惠券管理</a>
			<a href="Promotions_GreetingCard_Manage.aspx" target="main">贺卡管理</a>
			<a href="Promotions_GroupBuy_Manage.aspx" target="main">团购管理</a>
			<a href="Promotions_Guide_Manage.aspx" target="main">导购管理</a>
			<a href="Promotions_IndianaJones_Manage.aspx" target="main">夺宝管理</a>
			<a href="Promotions_ProductPackage_Manage.aspx" target="main">商品包装管理</a>
			<a href="Promotions_WholeSale_Manage.aspx" target="main">批发管理</a>
		</div>
		<h4 onclick="var d=this.nextSibling.nextSibling;d.style.display=d.style.display=='none'?'':'none'">文章管理</h4>
		<div>
			<a href="Article_ArticleCategory_Manage.aspx" target="main">文章分类管理</a>
			<a href="Article_ArticleReview_Manage.aspx" target="main">文章评论管理</a>
			<a href="Article_Article_Manage.aspx" target="main">文章列表</a>
			<a href="Document_Category_Manage.aspx" target="main">附件分类管理</a>
			<a href="Document_Document_Manage.aspx" target="main">附件管理</a>
		</div>
		<h4 onclick="var d=this.nextSibling.nextSibling;d.style.display=d.style.display=='none'?'':'none'">模板管理</h4>
		<div>
			<a href="Template_Css_Manage.aspx" target="main">样式表管理</a>
			<a href="Template_Lable_Category_Manage.aspx" target="main">标签分类管理</a>
			<a href="Template_Lable_Manage.aspx" target="main">标签管理</a>
			<a href="Template_Page_Manage.aspx" target="main">页面管理</a>
			<a href="Template_PictureCategory_Manage.aspx" target="main">图片分类管理</a>
			<a href="Template_PictureSize_Manage.aspx" target="main">图片尺寸管理</a>
			<a href="Template_Picture_Manage.aspx" target="main">图片管理</a>
			<a href="Template_Style_Manage.aspx" target="main">样式管理</a>
			<a href="Template_Template_Manage.aspx" target="main">模板列表</a>
		</div>
		<h4 onclick="var d=this.nextSibling.nextSibling;d.style.display=d.style.display=='none'?'':'none'">邮件管理</h4>
		<div>
			<a href="Email_EmailCategory_Manage.aspx" target="main">邮件分类管理</a>
			<a href="Email_EmailContent_Manage.aspx" target="main">邮件内容管理</a>
			<a href="Email_EmailGroup_Manage.aspx" target="main">邮件组管理</a>
			<a href="Email_EmailVariableField_Manage.aspx" target="main">邮件变量字段管理</a>
			<a href="Email_EmailVariableTable_Manage.aspx" target="main">邮件变量表管理</a>
			<a href="Email_GroupSend_Operate.aspx" target="main">邮件群发</a>
			<a href="Email_Subscription_Manage.aspx" target="main">邮件订阅管理</a>
		</div>
		<h4 onclick="var d=this.nextSibling.nextSibling;d.style.display=d.style.display=='none'?'':'none'">统计报表</h4>
		<div>
			<a href="Report_Delivery_Count.aspx" target="main">配送方式统计</a>
			<a href="Report_MemberCount_Count.aspx" target="main">会员数量统计</a>
			<a href="Report_Member_Count.aspx" target="main">会员统计</a>
			<a href="Report_Member_Manage.aspx" target="main">会员报表</a>
			<a href="Report_Order_Count.aspx" target="main">订单统计</a>
			<a href="Report_Payment_Count.aspx" target="main">支付方式统计</a>
			<a href="Report_Product_Count.aspx" target="main">商品统计</a>
			<a href="Report_Product_Manage.aspx" target="main">商品报表</a>
			<a href="Report_Sale_Count.aspx" target="main">销售统计</a>
			<a href="Report_Sale_Manage.aspx" target="main">销售报表</a>
		</div>
		<h4 onclick="var d=this.nextSibling.nextSibling;d.style.display=d.style.display=='none'?'':'none'">系统设置</h4>
		<div>
			<a href="Data_DataBase_Backup.aspx" target="main">数据库备份</a>
			<a href="Data_DataBase_Repair.aspx" target="main">数据库修复</a>
			<a href="Data_Database_Restore.aspx" target="main">数据库恢复</a>
			<a href="Html_Html_ClearCache.aspx" target="main">清除静态缓存</a>
			<a href="Html_Html_ModeSet.aspx" target="main">访问模式设置</a>
			<a href="Kft_Kft_Api.aspx" target="main">客服通接口</a>
			<a href="System_Api_Operate.aspx" target="main">接口设置</a>
			<a href="System_Area_Manage.aspx" target="main">地区管理</a>
			<a href="System_CC_Operate.aspx" target="main">呼叫中心设置</a>
			<a href="System_Cache_Clear.aspx" target="main">清除缓存</a>
			<a href="System_Config_Operate.aspx" target="main">网站设置</a>
			<a href="System_DeliveryArea_Manage.aspx" target="main">配送地区管理</a>
			<a href="System_Delivery_Manage.aspx" target="main">配送方式管理</a>
			<a href="System_EmailConfig_Manage.aspx" target="main">邮件服务器管理</a>
			<a href="System_HelpCategory_Manage.aspx" target="main">帮助分类管理</a>
			<a href="System_Help_Manage.aspx" target="main">帮助管理</a>
			<a href="System_Link_Manage.aspx" target="main">链接管理</a>
			<a href="System_Notice_Manage.aspx" target="main">公告管理</a>
			<a href="System_Payment_Manage.aspx" target="main">支付方式管理</a>
			<a href="System_SearchKey_Manage.aspx" target="main">搜索关键字管理</a>
			<a href="System_SiteMap_Operate.aspx" target="main">站点地图</a>
			<a href="System_Union_Operate.aspx" target="main">联盟设置</a>
			<a href="System_WDGJApi_Operate.aspx" target="main">网店管家接口</a>
			<a href="System_Wss_Api.aspx" target="main">网站服务接口</a>
		</div>
		<h4 onclick="var d=this.nextSibling.nextSibling;d.style.display=d.style.display=='none'?'':'none'">权限管理</h4>
		<div>
			<a href="Tool_AdminDesktop_Operate.aspx" target="main">我的桌面</a>
			<a href="Tool_AdminLog_Manage.aspx" target="main">操作日志管理</a>
			<a href="Tool_AdminRole_Manage.aspx" target="main">管理员角色管理</a>
			<a href="Tool_Admin_Manage.aspx" target="main">管理员管理</a>
			<a href="Tool_ChangePassword_Manage.aspx" target="main">修改密码</a>
			<a href="Tool_Department_Manage.aspx" target="main">部门管理</a>
			<a href="Tool_DeptAdmin_Manage.aspx" target="main">部门管理员管理</a>
			<a href="Tool_Kft_CreateCode.aspx" target="main">客服代码</a>
			<a href="Tool_PageControlPower_Manage.aspx" target="main">控件权限管理</a>
			<a href="Tool_PageControl_Manage.aspx" target="main">页面控件管理</a>
			<a href="Tool_PageHelp_Manage.aspx" target="main">页面帮助管理</a>
			<a href="Tool_PagePower_Manage.aspx" target="main">页面权限管理</a>
			<a href="Tool_Page_Manage.aspx" target="main">页面管理</a>
			<a href="Tool_Role_Manage.aspx" target="main">角色管理</a>
		</div>
		<h4 onclick="var d=this.nextSibling.nextSibling;d.style.display=d.style.display=='none'?'':'none'">其他管理</h4>
		<div>
			<a href="Advertisement_AdsCategory_Manage.aspx" target="main">广告分类管理</a>
			<a href="Advertisement_Ads_Manage.aspx" target="main">广告管理</a>
			<a href="Other_BlackIP_Manage.aspx" target="main">IP黑名单管理</a>
			<a href="Other_MenuCategory_Manage.aspx" target="main">菜单分类管理</a>
			<a href="Other_Menu_Manage.aspx" target="main">菜单管理</a>
			<a href="Other_OnlineTool_Manage.aspx" target="main">在线客服管理</a>
			<a href="Other_Space_View.aspx" target="main">空间占用</a>
			<a href="Other_Vote_Manage.aspx" target="main">投票管理</a>
			<a href="Others_Msg_Manage.aspx" target="main">站内消息管理</a>
			<a href="Picture_Category_Manage.aspx" target="main">图片分类管理</a>
			<a href="Picture_Picture_Manage.aspx" target="main">图片管理</a>
			<a href="TelphoneRecord_TelRecord_Manage.aspx" target="main">电话记录管理</a>
		</div>
	</div>
	<iframe id="main" name="main" src="show.aspx" frameborder="0" style="width:calc(100% - 171px);height:calc(100% - 62px)"></iframe>
</body>
</html>
