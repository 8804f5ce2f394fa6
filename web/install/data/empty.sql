-- 商城数据库脚本：建表、视图、函数、存储过程及初始数据（空数据）
CREATE TABLE [dbo].[Con_ProductSpec] (
	[ProductID] int NULL DEFAULT (0),
	[SpecID] int NULL DEFAULT (0),
	[SpecValue] nvarchar(200) NULL,
	[specValueID] int NULL DEFAULT (0),
	[TrueProductID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Con_SpecValueImg] (
	[ProductID] int NULL DEFAULT (0),
	[ProductImgID] int NULL DEFAULT (0),
	[SpecValueID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Info_MoblieConvert] (
	[InfoEmail] int NULL DEFAULT (0),
	[OrderID] int NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0),
	[SendConvert] nvarchar(1000) NULL,
	[SendUserName] nvarchar(200) NULL,
	[SendUserUrl] nvarchar(500) NULL,
	[ToMoblie] nvarchar(200) NULL,
	[ToUser] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Activity] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[BeginAmount] decimal(18,2) NULL DEFAULT (0),
	[BonusCard] int NULL DEFAULT (0),
	[BonusGift] int NULL DEFAULT (0),
	[BonusScore] int NULL DEFAULT (0),
	[Content] ntext NULL,
	[Count] int NULL DEFAULT (0),
	[Date] datetime NULL DEFAULT (GETDATE()),
	[EndAmount] decimal(18,2) NULL DEFAULT (0),
	[EndDate] datetime NULL,
	[IsAct] int NULL DEFAULT (0),
	[IsBindProduct] int NULL DEFAULT (0),
	[IsFinish] int NULL DEFAULT (0),
	[name] nvarchar(200) NULL,
	[NeedPrice] decimal(18,2) NULL DEFAULT (0),
	[OrderID] int NULL DEFAULT (0),
	[Score] int NULL DEFAULT (0),
	[SpecialDate] nvarchar(200) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	[StartDate] datetime NULL,
	[Type] nvarchar(200) NULL,
	[UserGroupName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_ActivityCoupon] (
	[ActivityID] int NULL DEFAULT (0),
	[CouponID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ActivityGift] (
	[ActivityID] int NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ActivityGroup] (
	[ActivityID] int NULL DEFAULT (0),
	[GroupID] int NULL DEFAULT (0),
	[UserGroupID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ActivityProduct] (
	[ActivityID] int NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Admin] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AddDate] datetime NULL DEFAULT (GETDATE()),
	[Age] int NULL DEFAULT (0),
	[Creator] nvarchar(200) NULL,
	[DeptID] int NULL DEFAULT (0),
	[Email] nvarchar(200) NULL,
	[IsDel] int NULL DEFAULT (0),
	[IsLock] int NULL DEFAULT (0),
	[LastLoginDate] datetime NULL,
	[LastLoginIP] nvarchar(100) NULL,
	[LoginDate] datetime NULL DEFAULT (GETDATE()),
	[LoginIP] nvarchar(100) NULL,
	[LoginTimes] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[Number] nvarchar(100) NULL,
	[Pass] nvarchar(100) NULL,
	[Sex] int NULL DEFAULT (0),
	[Tel] nvarchar(100) NULL,
	[TrueName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_AdminDesktop] (
	[AdminName] nvarchar(200) NULL,
	[PageID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_AdminLog] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AdminID] int NULL DEFAULT (0),
	[date] datetime NULL DEFAULT (GETDATE()),
	[Ip] nvarchar(100) NULL,
	[Page] nvarchar(200) NULL,
	[Record] ntext NULL,
	[Type] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_AdminRole] (
	[AdminID] int NULL DEFAULT (0),
	[RoleID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Ads] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AdsType] nvarchar(200) NULL,
	[CategoryID] int NULL DEFAULT (0),
	[EndDate] datetime NULL,
	[Hits] int NULL DEFAULT (0),
	[Href] nvarchar(500) NULL,
	[HrefNote] nvarchar(200) NULL,
	[IsAct] int NULL DEFAULT (0),
	[IsDel] int NULL DEFAULT (0),
	[Mark] nvarchar(200) NULL,
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[PicHeight] int NULL DEFAULT (0),
	[PicWidth] int NULL DEFAULT (0),
	[QueryArray] ntext NULL,
	[Remark] ntext NULL,
	[Src] nvarchar(500) NULL,
	[StartDate] datetime NULL,
	[TemplatePath] nvarchar(500) NULL
) 
CREATE TABLE [dbo].[Web_AdsCategory] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] nvarchar(1000) NULL,
	[Family] nvarchar(1000) NULL,
	[HeadID] int NULL DEFAULT (0),
	[Level] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Area] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Family] nvarchar(1000) NULL,
	[HeadID] int NULL DEFAULT (0),
	[Level] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Article] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[articleattachmenturl] nvarchar(500) NULL,
	[ArticlePropertyCode] nvarchar(1000) NULL,
	[ArticleReview] nvarchar(200) NULL,
	[Auther] nvarchar(200) NULL,
	[CategoryFamily] nvarchar(1000) NULL,
	[categoryid] int NULL DEFAULT (0),
	[catename] nvarchar(200) NULL,
	[Content] ntext NULL,
	[DATE] datetime NULL DEFAULT (GETDATE()),
	[Description] ntext NULL,
	[Hits] int NULL DEFAULT (0),
	[IsComments] int NULL DEFAULT (0),
	[IsImageArticle] int NULL DEFAULT (0),
	[IsReply] int NULL DEFAULT (0),
	[IsShow] int NULL DEFAULT (0),
	[IsTop] int NULL DEFAULT (0),
	[Keywords] ntext NULL,
	[OrderID] int NULL DEFAULT (0),
	[SearchKey] nvarchar(1000) NULL,
	[ShortContent] ntext NULL,
	[Source] nvarchar(200) NULL,
	[SrcList] nvarchar(500) NULL,
	[Title] nvarchar(200) NULL,
	[Type] int NULL DEFAULT (0),
	[Url] nvarchar(500) NULL,
	[UserGroupAttachementID] nvarchar(1000) NULL
) 
CREATE TABLE [dbo].[Web_ArticleAttachment] (
	[ArticleID] int NULL DEFAULT (0),
	[AttachmentID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ArticleCategory] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] nvarchar(1000) NULL,
	[EnglishName] nvarchar(200) NULL,
	[Family] nvarchar(1000) NULL,
	[HeadID] int NULL DEFAULT (0),
	[Level] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[SearchKey] nvarchar(1000) NULL
) 
CREATE TABLE [dbo].[Web_ArticleLink] (
	[ArticleID] int NULL DEFAULT (0),
	[IsSingle] int NULL DEFAULT (0),
	[LinkTo] nvarchar(500) NULL
) 
CREATE TABLE [dbo].[Web_ArticleProduct] (
	[ArticleID] int NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ArticleReview] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ArticleID] int NULL DEFAULT (0),
	[Content] ntext NULL,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[IP] nvarchar(100) NULL,
	[IsPass] int NULL DEFAULT (0),
	[IsRemark] int NULL DEFAULT (0),
	[Remark] ntext NULL,
	[RemarkDate] datetime NULL DEFAULT (GETDATE()),
	[ReviewTo] int NULL DEFAULT (0),
	[Star] int NULL DEFAULT (0),
	[Title] nvarchar(200) NULL,
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Attachment] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CategoryID] int NULL DEFAULT (0),
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Description] ntext NULL,
	[Name] nvarchar(200) NULL,
	[Src] nvarchar(500) NULL
) 
CREATE TABLE [dbo].[Web_AttachmentCategory] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] ntext NULL,
	[Family] nvarchar(1000) NULL,
	[HeadID] int NULL DEFAULT (0),
	[Level] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_AutoPriceCard] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[buyMoney] decimal(18,2) NULL DEFAULT (0),
	[price] decimal(18,2) NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_BaseConfig] (
	[logo] nvarchar(500) NULL,
	[seodescription] ntext NULL,
	[seokeywords] ntext NULL,
	[seotitle] ntext NULL
) 
CREATE TABLE [dbo].[Web_Binding_Product] (
	[BindingID] int NULL DEFAULT (0),
	[ProductCount] int NULL DEFAULT (0),
	[productid] int NULL DEFAULT (0),
	[TrueProductID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_BindingSale] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[BindingName] nvarchar(200) NULL,
	[Content] nvarchar(1000) NULL,
	[ContentDetail] nvarchar(1000) NULL,
	[IsDel] int NULL DEFAULT (0),
	[IsOnSale] bit NULL DEFAULT (0),
	[marketprice] decimal(18,2) NULL DEFAULT (0),
	[memberprice] decimal(18,2) NULL DEFAULT (0),
	[orderid] int NULL DEFAULT (0),
	[Score] int NULL DEFAULT (0),
	[Unit] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_BlackIP] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Content] ntext NULL,
	[End] nvarchar(200) NULL,
	[EndTime] datetime NULL,
	[Start] nvarchar(200) NULL,
	[StartTime] datetime NULL
) 
CREATE TABLE [dbo].[Web_BlackIPUser] (
	[BlackIPId] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL,
	[UserType] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Brand] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Company] nvarchar(200) NULL,
	[Content] ntext NULL,
	[Description] ntext NULL,
	[IsShow] int NULL DEFAULT (0),
	[Keywords] ntext NULL,
	[name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[pinyin] nvarchar(200) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	[title] nvarchar(200) NULL,
	[Website] nvarchar(500) NULL
) 
CREATE TABLE [dbo].[Web_BrandCategory] (
	[brandid] int NULL DEFAULT (0),
	[categoryid] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Card] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AdminName] nvarchar(200) NULL,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[DispenseCount] int NULL DEFAULT (0),
	[DispenseOrder] int NULL DEFAULT (0),
	[EndDate] datetime NULL,
	[IsDel] int NULL DEFAULT (0),
	[IsSale] int NULL DEFAULT (0),
	[IsValidate] int NULL DEFAULT (0),
	[Number] nvarchar(100) NULL,
	[Password] nvarchar(100) NULL,
	[Price] decimal(18,2) NULL DEFAULT (0),
	[RechargeDate] datetime NULL,
	[RechargeStatus] int NULL DEFAULT (0),
	[SaleStatus] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Cart] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ActivityID] int NULL DEFAULT (0),
	[BindingID] int NULL DEFAULT (0),
	[CategoryID] int NULL DEFAULT (0),
	[CategoryName] nvarchar(200) NULL,
	[count] int NULL DEFAULT (0),
	[Date] datetime NULL DEFAULT (GETDATE()),
	[FittingProductID] int NULL DEFAULT (0),
	[GroupBuyID] int NULL DEFAULT (0),
	[guid] nvarchar(100) NULL,
	[IsChangeSale] int NULL DEFAULT (0),
	[isentity] int NULL DEFAULT (0),
	[IsFitting] int NULL DEFAULT (0),
	[IsScore] int NULL DEFAULT (0),
	[MarketPrice] decimal(18,2) NULL DEFAULT (0),
	[MemberPrice] decimal(18,2) NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[Number] nvarchar(100) NULL,
	[OrderPrice] decimal(18,2) NULL DEFAULT (0),
	[productid] int NULL DEFAULT (0),
	[propertysid] nvarchar(1000) NULL,
	[propertysText] nvarchar(1000) NULL,
	[Score] int NULL DEFAULT (0),
	[snatchid] int NULL DEFAULT (0),
	[Src] nvarchar(500) NULL,
	[TotlePrice] decimal(18,2) NULL DEFAULT (0),
	[trueproductid] int NULL DEFAULT (0),
	[username] nvarchar(200) NULL,
	[UseScore] int NULL DEFAULT (0),
	[Weight] decimal(18,2) NULL DEFAULT (0),
	[WholeSaleID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_CartBinding] (
	[BindingID] nvarchar(100) NULL,
	[BindingName] nvarchar(200) NULL,
	[CartGuid] nvarchar(100) NULL,
	[OrderPrice] decimal(18,2) NULL DEFAULT (0),
	[salecount] int NULL DEFAULT (0),
	[score] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Category] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[description] ntext NULL,
	[Family] nvarchar(1000) NULL,
	[HeadID] int NULL DEFAULT (0),
	[IsShow] int NULL DEFAULT (0),
	[keywords] ntext NULL,
	[Level] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	[title] nvarchar(200) NULL,
	[TypeID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Coupon] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Count] int NULL DEFAULT (0),
	[EndDate] datetime NULL,
	[IsDel] int NULL DEFAULT (0),
	[MinusPrice] decimal(18,2) NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[NeedPrice] decimal(18,2) NULL DEFAULT (0),
	[OrderID] int NULL DEFAULT (0),
	[Src] nvarchar(500) NULL,
	[StartDate] datetime NULL
) 
CREATE TABLE [dbo].[Web_CouponGroup] (
	[CouponID] int NULL DEFAULT (0),
	[GroupID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_CouponProduct] (
	[CouponID] int NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Delivery] (
	[Author] nvarchar(200) NULL,
	[Description] nvarchar(1000) NULL,
	[DllName] nvarchar(100) NULL,
	[Expand] nvarchar(1000) NULL,
	[Freight] decimal(18,2) NULL DEFAULT (0),
	[IsACT] int NULL DEFAULT (0),
	[IsCOD] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[Number] nvarchar(100) NULL,
	[OrderID] int NULL DEFAULT (0),
	[Version] nvarchar(100) NULL
) 
CREATE TABLE [dbo].[Web_DeliveryArea] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DeliveryKey] nvarchar(200) NULL,
	[Description] ntext NULL,
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[QueryArray] nvarchar(1000) NULL
) 
CREATE TABLE [dbo].[Web_DeliveryAreaList] (
	[AreaID] int NULL DEFAULT (0),
	[DeliveryAreaID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Department] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CreateDate] datetime NULL DEFAULT (GETDATE()),
	[Creator] nvarchar(200) NULL,
	[IsDel] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[ShortName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_EmailCategory] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] ntext NULL,
	[name] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_EmailConfig] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Code] nvarchar(100) NULL,
	[IsDel] int NULL DEFAULT (0),
	[IsUsed] int NULL DEFAULT (0),
	[LoginID] nvarchar(200) NULL,
	[LoginPass] nvarchar(100) NULL,
	[Name] nvarchar(200) NULL,
	[Port] int NULL DEFAULT (0),
	[RevertEmail] nvarchar(200) NULL,
	[SendType] nvarchar(200) NULL,
	[Serer] nvarchar(200) NULL,
	[Smtp] nvarchar(500) NULL
) 
CREATE TABLE [dbo].[Web_EmailContent] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Content] ntext NULL,
	[Description] ntext NULL,
	[EmailCategoryID] int NULL DEFAULT (0),
	[IsAct] int NULL DEFAULT (0),
	[Title] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_EmailGroup] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] ntext NULL,
	[Name] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_EmailGroupUser] (
	[groupid] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_EmailLog] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[date] datetime NULL DEFAULT (GETDATE()),
	[EmailContent] ntext NULL,
	[EmailTitle] nvarchar(200) NULL,
	[SendCategory] nvarchar(200) NULL,
	[SendObject] nvarchar(200) NULL,
	[SendObjectEmail] nvarchar(200) NULL,
	[SendStatus] int NULL DEFAULT (0),
	[SendType] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_EmailSendSet] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[EmailName] nvarchar(200) NULL,
	[EmailPass] nvarchar(200) NULL,
	[IsOpen] int NULL DEFAULT (0),
	[IsType] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_EmailVariableField] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CanDel] int NULL DEFAULT (0),
	[Descripation] nvarchar(200) NULL,
	[EmailVariableTableID] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_EmailVariableTable] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CanDel] int NULL DEFAULT (0),
	[Description] ntext NULL,
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Express] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[BackGround] nvarchar(500) NULL,
	[BackGroundHeight] int NULL DEFAULT (0),
	[BackGroundWidth] int NULL DEFAULT (0),
	[IsAct] int NULL DEFAULT (0),
	[ItemContent] ntext NULL,
	[Name] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_ExpressDly] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Address] nvarchar(1000) NULL,
	[AreaId] int NULL DEFAULT (0),
	[DlyName] nvarchar(200) NULL,
	[IsDefault] int NULL DEFAULT (0),
	[Mobile] nvarchar(100) NULL,
	[Phone] nvarchar(100) NULL,
	[Remark] ntext NULL,
	[SendName] nvarchar(200) NULL,
	[ZipCode] nvarchar(100) NULL
) 
CREATE TABLE [dbo].[Web_Fitting] (
	[ChangeScore] int NULL DEFAULT (0),
	[FittingID] int NULL DEFAULT (0),
	[FittingTypeID] int NULL DEFAULT (0),
	[IsNeed] int NULL DEFAULT (0),
	[IsVirtual] int NULL DEFAULT (0),
	[MemberPrice] decimal(18,2) NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[PresentPrice] decimal(18,2) NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0),
	[Score] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_FittingType] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[IsSingle] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[TypeID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_FrozenLog] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Causation] nvarchar(1000) NULL,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[FrozenDeposit] decimal(18,2) NULL DEFAULT (0),
	[FrozenScore] int NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0),
	[Score] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_GBook] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Content] ntext NULL,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Email] nvarchar(200) NULL,
	[IP] nvarchar(100) NULL,
	[IsHidden] int NULL DEFAULT (0),
	[IsPass] int NULL DEFAULT (0),
	[IsRemark] int NULL DEFAULT (0),
	[MenuID] nvarchar(50) NULL,
	[Remark] ntext NULL,
	[RemarkDate] datetime NULL DEFAULT (GETDATE()),
	[Telephone] nvarchar(100) NULL,
	[Title] nvarchar(200) NULL,
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_GreetingCard] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Description] ntext NULL,
	[FreePrice] decimal(18,2) NULL DEFAULT (0),
	[IsDel] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0),
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL
) 
CREATE TABLE [dbo].[Web_GroupBuy] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[BuyCount] int NULL DEFAULT (0),
	[Content] ntext NULL,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[EndDate] datetime NULL,
	[HitCount] int NULL DEFAULT (0),
	[IsOrder] int NULL DEFAULT (0),
	[IsShowPro] int NULL DEFAULT (0),
	[IsSuccess] int NULL DEFAULT (0),
	[MarketPrice] decimal(18,2) NULL DEFAULT (0),
	[MaxCount] int NULL DEFAULT (0),
	[name] nvarchar(200) NULL,
	[NeedPrice] decimal(18,2) NULL DEFAULT (0),
	[OrderID] int NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0),
	[Score] int NULL DEFAULT (0),
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	[StartDate] datetime NULL,
	[Storage] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_GroupBuyCondition] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Count] int NULL DEFAULT (0),
	[GroupBuyID] int NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_GroupBuyLog] (
	[Count] int NULL DEFAULT (0),
	[Delivery] nvarchar(200) NULL,
	[Fee] decimal(18,2) NULL DEFAULT (0),
	[GroupBuyID] int NULL DEFAULT (0),
	[Payment] nvarchar(200) NULL,
	[ReceiveAddress] nvarchar(1000) NULL,
	[ReceiveDate] datetime NULL DEFAULT (GETDATE()),
	[ReceiveMobile] nvarchar(200) NULL,
	[ReceiveName] nvarchar(200) NULL,
	[ReceivePostCode] nvarchar(200) NULL,
	[ReceiveSex] int NULL DEFAULT (0),
	[ReceiveTel] nvarchar(200) NULL,
	[Remark] ntext NULL,
	[SendEmail] nvarchar(200) NULL,
	[SendMobile] nvarchar(200) NULL,
	[SendName] nvarchar(200) NULL,
	[SendTel] nvarchar(200) NULL,
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Guide] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Content] ntext NULL,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[SearchKey] nvarchar(1000) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL
) 
CREATE TABLE [dbo].[Web_GuideProduct] (
	[GuideID] int NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Help] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[categoryid] int NULL DEFAULT (0),
	[Content] ntext NULL,
	[Description] ntext NULL,
	[Hits] int NULL DEFAULT (0),
	[OrderID] int NULL DEFAULT (0),
	[SearchKey] nvarchar(1000) NULL,
	[Template] nvarchar(200) NULL,
	[title] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_HelpCategory] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] ntext NULL,
	[Family] nvarchar(1000) NULL,
	[HeadID] int NULL DEFAULT (0),
	[Level] int NULL DEFAULT (0),
	[name] nvarchar(200) NULL,
	[orderid] int NULL DEFAULT (0),
	[SearchKey] nvarchar(1000) NULL,
	[SeoDescription] ntext NULL,
	[SeoKeywords] ntext NULL,
	[seotitle] ntext NULL,
	[Template] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[web_html] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DataID] nvarchar(200) NULL,
	[html] ntext NULL,
	[isover] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[PageID] int NULL DEFAULT (0),
	[url] nvarchar(500) NULL
) 
CREATE TABLE [dbo].[Web_IDMaster] (
	[Code] nvarchar(100) NULL,
	[MaxID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Info] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[byname] nvarchar(200) NULL,
	[Category] int NULL DEFAULT (0),
	[Content] ntext NULL,
	[OrderID] int NULL DEFAULT (0),
	[title] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_InfoRecharge] (
	[InfoMoney] decimal(18,2) NULL DEFAULT (0),
	[InfoNumer] nvarchar(200) NULL,
	[InfoPostType] nvarchar(200) NULL,
	[InfoTyle] int NULL DEFAULT (0),
	[OrderID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_InfoUrTyle] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[InfoCont] nvarchar(1000) NULL,
	[IsOk] int NULL DEFAULT (0),
	[Tyle] int NULL DEFAULT (0),
	[UrName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_LanguageType] (
	[IsDefault] int NULL DEFAULT (0),
	[LangType] nvarchar(50) NULL,
	[LanguageName] nvarchar(200) NULL,
	[Rate] decimal(18,4) NULL DEFAULT (1),
	[TemplateName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Link] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] ntext NULL,
	[Href] nvarchar(500) NULL,
	[ImgType] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[orderid] int NULL DEFAULT (0),
	[Remark] ntext NULL,
	[Src] nvarchar(500) NULL,
	[Type] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Menu] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Code] nvarchar(50) NULL,
	[IsDel] int NULL DEFAULT (0),
	[MenuCategoryCode] nvarchar(50) NULL,
	[Name] nvarchar(200) NULL,
	[Orderid] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_MenuCategory] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Code] nvarchar(50) NULL,
	[IsDel] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[Remark] ntext NULL
) 
CREATE TABLE [dbo].[Web_Notice] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Author] nvarchar(200) NULL,
	[Content] ntext NULL,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Description] ntext NULL,
	[Hits] int NULL DEFAULT (0),
	[IsShow] int NULL DEFAULT (0),
	[orderid] int NULL DEFAULT (0),
	[seodescription] ntext NULL,
	[seokeywords] ntext NULL,
	[seotitle] ntext NULL,
	[title] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_OnlineTool] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[IsAct] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[ToolNumber] nvarchar(200) NULL,
	[ToolType] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Order] (
	[AdminRemark] ntext NULL,
	[alipay_trade_no] nvarchar(200) NULL,
	[AreaID] int NULL DEFAULT (0),
	[ba] nvarchar(200) NULL,
	[Building] nvarchar(200) NULL,
	[CouponNumber] nvarchar(200) NULL,
	[CouponTradePrice] decimal(18,2) NULL DEFAULT (0),
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Delivery] nvarchar(100) NULL,
	[DeliveryExtend] nvarchar(1000) NULL,
	[DeliveryID] int NULL DEFAULT (0),
	[Fee] decimal(18,2) NULL DEFAULT (0),
	[GreetingCardID] int NULL DEFAULT (0),
	[GreetingCardInfomation] nvarchar(1000) NULL,
	[GreetingCardPrice] decimal(18,2) NULL DEFAULT (0),
	[GroupBuyID] int NULL DEFAULT (0),
	[InvoiceHead] nvarchar(200) NULL,
	[InvoicePrice] decimal(18,2) NULL DEFAULT (0),
	[InvoiceType] nvarchar(200) NULL,
	[IsCancel] int NULL DEFAULT (0),
	[IsCOD] int NULL DEFAULT (0),
	[IsDel] int NULL DEFAULT (0),
	[IsInvoice] int NULL DEFAULT (0),
	[IsOut] int NULL DEFAULT (0),
	[IsUserCancel] int NULL DEFAULT (0),
	[NewProductPrice] decimal(18,2) NULL DEFAULT (0),
	[Number] nvarchar(100) NULL,
	[OldProductPrice] decimal(18,2) NULL DEFAULT (0),
	[OriginalPrice] decimal(18,2) NULL DEFAULT (0),
	[Payment] nvarchar(100) NULL,
	[PaymentPrice] decimal(18,2) NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0),
	[PriceModify] decimal(18,2) NULL DEFAULT (0),
	[ProductPackageID] int NULL DEFAULT (0),
	[ProductPackagePrice] decimal(18,2) NULL DEFAULT (0),
	[ProviderExtend] nvarchar(1000) NULL,
	[ReceiveAddress] nvarchar(1000) NULL,
	[ReceiveArea] nvarchar(200) NULL,
	[ReceiveDate] datetime NULL DEFAULT (GETDATE()),
	[ReceiveMobile] nvarchar(200) NULL,
	[ReceiveName] nvarchar(200) NULL,
	[ReceivePostCode] nvarchar(200) NULL,
	[ReceiveSex] int NULL DEFAULT (0),
	[ReceiveTel] nvarchar(200) NULL,
	[Remark] ntext NULL,
	[SafePrice] decimal(18,2) NULL DEFAULT (0),
	[Score] int NULL DEFAULT (0),
	[ScoreTradePrice] decimal(18,2) NULL DEFAULT (0),
	[SendEmail] nvarchar(200) NULL,
	[SendMobile] nvarchar(200) NULL,
	[SendName] nvarchar(200) NULL,
	[SendTel] nvarchar(200) NULL,
	[StatusID] int NULL DEFAULT (0),
	[UsedScore] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL,
	[UserRemark] ntext NULL
) 
CREATE TABLE [dbo].[Web_OrderInvoice] (
	[CreationDate] datetime NULL DEFAULT (GETDATE()),
	[InvoiceNumber] nvarchar(200) NULL,
	[OrderNumber] nvarchar(100) NULL,
	[StatusID] int NULL DEFAULT (0),
	[TransferOrderNumber] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_OrderPriceModifytLog] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[IP] nvarchar(100) NULL,
	[ModifyPrice] decimal(18,2) NULL DEFAULT (0),
	[OrderNumber] nvarchar(100) NULL,
	[Remark] ntext NULL
) 
CREATE TABLE [dbo].[Web_OrderProduct] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ActivityID] int NULL DEFAULT (0),
	[CategoryID] int NULL DEFAULT (0),
	[Count] int NULL DEFAULT (0),
	[Date] datetime NULL DEFAULT (GETDATE()),
	[FittingProductID] int NULL DEFAULT (0),
	[GroupBuyID] int NULL DEFAULT (0),
	[IsChangeSale] int NULL DEFAULT (0),
	[IsEntity] int NULL DEFAULT (0),
	[IsFitting] int NULL DEFAULT (0),
	[IsReview] int NULL DEFAULT (0),
	[MarketPrice] decimal(18,2) NULL DEFAULT (0),
	[MemberPrice] decimal(18,2) NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[Number] nvarchar(100) NULL,
	[OrderNumber] nvarchar(100) NULL,
	[OrderPrice] decimal(18,2) NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0),
	[PropertysID] nvarchar(1000) NULL,
	[PropertysText] nvarchar(1000) NULL,
	[Score] int NULL DEFAULT (0),
	[SnatchID] int NULL DEFAULT (0),
	[Src] nvarchar(500) NULL,
	[TrueProductId] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL,
	[UseScore] int NULL DEFAULT (0),
	[Weight] decimal(18,2) NULL DEFAULT (0),
	[WholeSaleID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_OrderRefund] (
	[CreationDate] datetime NULL DEFAULT (GETDATE()),
	[OrderNumber] nvarchar(100) NULL,
	[RefundDescription] nvarchar(1000) NULL,
	[RefundNumber] nvarchar(200) NULL,
	[RefundUserName] nvarchar(200) NULL,
	[TransferOrderNumber] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_OrderStatus] (
	[ID] int NOT NULL PRIMARY KEY,
	[IsCODOrderID] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_OutStock] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Address] nvarchar(1000) NULL,
	[Count] int NULL DEFAULT (0),
	[date] datetime NULL DEFAULT (GETDATE()),
	[DealDate] datetime NULL,
	[DealName] nvarchar(200) NULL,
	[DealRemark] ntext NULL,
	[Email] nvarchar(200) NULL,
	[IsDeal] int NULL DEFAULT (0),
	[IsSendByEmail] int NULL DEFAULT (0),
	[IsSendByMessage] int NULL DEFAULT (0),
	[IsSendByMobile] int NULL DEFAULT (0),
	[LatestDate] datetime NULL,
	[Mobile] nvarchar(100) NULL,
	[productid] int NULL DEFAULT (0),
	[Remark] ntext NULL,
	[Telephone] nvarchar(100) NULL,
	[TrueName] nvarchar(200) NULL,
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Page] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CategoryCode] nvarchar(50) NULL,
	[Description] nvarchar(1000) NULL,
	[FilePath] nvarchar(500) NULL,
	[FirstID] int NULL DEFAULT (0),
	[Ico] nvarchar(500) NULL,
	[IsDel] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[SecondID] int NULL DEFAULT (0),
	[ThirdID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_PageControl] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ControlID] nvarchar(200) NULL,
	[Description] nvarchar(1000) NULL,
	[IsDel] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[PageID] int NULL DEFAULT (0),
	[Type] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_PageControlPower] (
	[ControlID] nvarchar(200) NULL,
	[IsEnable] int NULL DEFAULT (0),
	[IsVisible] int NULL DEFAULT (0),
	[PageControlID] int NULL DEFAULT (0),
	[PageId] int NULL DEFAULT (0),
	[RoleID] int NULL DEFAULT (0),
	[Type] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_PageHelp] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Content] ntext NULL,
	[Language] nvarchar(50) NULL,
	[PageId] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_PagePower] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[PageID] int NULL DEFAULT (0),
	[RoleID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Payment] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Author] nvarchar(200) NULL,
	[DefaultDescription] ntext NULL,
	[Description] ntext NULL,
	[DllName] nvarchar(100) NULL,
	[IsACT] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[QueryArray] ntext NULL,
	[Src] nvarchar(500) NULL,
	[Version] nvarchar(100) NULL
) 
CREATE TABLE [dbo].[Web_Picture] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CategoryID] int NULL DEFAULT (0),
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Description] ntext NULL,
	[Name] nvarchar(200) NULL,
	[Src] nvarchar(500) NULL
) 
CREATE TABLE [dbo].[Web_PictureCategory] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] ntext NULL,
	[Family] nvarchar(1000) NULL,
	[HeadID] int NULL DEFAULT (0),
	[Level] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Price] (
	[GroupID] int NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0),
	[TrueProductId] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_PriceDetail] (
	[GroupId] int NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0),
	[ProductDetailID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Product] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AlertCount] int NULL DEFAULT (0),
	[BadReview] int NULL DEFAULT (0),
	[BrandID] int NULL DEFAULT (0),
	[BrandName] nvarchar(200) NULL,
	[BuyCount] int NULL DEFAULT (0),
	[buynum] int NULL DEFAULT (0),
	[CategoryExtend] nvarchar(1000) NULL,
	[CategoryFamily] nvarchar(1000) NULL,
	[categoryid] int NULL DEFAULT (0),
	[CategoryName] nvarchar(200) NULL,
	[ChangeScore] int NULL DEFAULT (0),
	[CollectCount] int NULL DEFAULT (0),
	[Content] ntext NULL,
	[CostPrice] decimal(18,2) NULL DEFAULT (0),
	[date] datetime NULL DEFAULT (GETDATE()),
	[Extend] nvarchar(200) NULL,
	[GoodPercent] int NULL DEFAULT (0),
	[GoodReview] int NULL DEFAULT (0),
	[GUID] nvarchar(100) NULL,
	[HitCount] int NULL DEFAULT (0),
	[IsAlert] int NULL DEFAULT (0),
	[IsAutoCount] int NULL DEFAULT (0),
	[IsChanged] int NULL DEFAULT (0),
	[IsChangedBuy] int NULL DEFAULT (0),
	[IsDel] int NULL DEFAULT (0),
	[IsHot] int NULL DEFAULT (0),
	[IsNew] int NULL DEFAULT (0),
	[IsOnSale] int NULL DEFAULT (0),
	[ispresent] int NULL DEFAULT (0),
	[IsRecommond] int NULL DEFAULT (0),
	[IsSpecialOffer] int NULL DEFAULT (0),
	[IsVirtual] int NULL DEFAULT (0),
	[MarketPrice] decimal(18,2) NULL DEFAULT (0),
	[MemberPrice] decimal(18,2) NULL DEFAULT (0),
	[ModifyDate] datetime NULL DEFAULT (GETDATE()),
	[Name] nvarchar(200) NULL,
	[NeedPrice] decimal(18,2) NULL DEFAULT (0),
	[Number] nvarchar(100) NULL,
	[OrderID] int NULL DEFAULT (0),
	[PresentPrice] decimal(18,2) NULL DEFAULT (0),
	[Provider] nvarchar(200) NULL,
	[Remark] ntext NULL,
	[ReviewCount] int NULL DEFAULT (0),
	[Score] int NULL DEFAULT (0),
	[SearchKey] nvarchar(1000) NULL,
	[seodescription] ntext NULL,
	[seokeywords] ntext NULL,
	[seotitle] ntext NULL,
	[ShopID] int NULL DEFAULT (0),
	[ShortContent] ntext NULL,
	[shortName] nvarchar(200) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	[StarCount] int NULL DEFAULT (0),
	[Storage] int NULL DEFAULT (0),
	[Tags] nvarchar(1000) NULL,
	[TypeID] int NULL DEFAULT (0),
	[Unit] nvarchar(200) NULL,
	[VideoHeight] int NULL DEFAULT (0),
	[VideoName] nvarchar(200) NULL,
	[VideoUrl] nvarchar(200) NULL,
	[VideoWidth] int NULL DEFAULT (0),
	[Weight] decimal(18,2) NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ProductArticle] (
	[ArticleID] int NULL DEFAULT (0),
	[OrderID] int NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ProductAsk] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Content] ntext NULL,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[IP] nvarchar(100) NULL,
	[IsDel] int NULL DEFAULT (0),
	[IsRemark] int NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0),
	[Remark] ntext NULL,
	[RemarkDate] datetime NULL DEFAULT (GETDATE()),
	[Type] nvarchar(200) NULL,
	[UserName] nvarchar(200) NULL,
	[Pleased] int NULL DEFAULT (0),
	[Displeased] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ProductDetail] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[IsDefault] int NULL DEFAULT (0),
	[isvalid] int NULL DEFAULT (0),
	[Number] nvarchar(100) NULL,
	[productid] int NULL DEFAULT (0),
	[Propertys] nvarchar(1000) NULL,
	[Storage] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ProductImg] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[isDefault] int NULL DEFAULT (0),
	[OrderID] int NULL DEFAULT (0),
	[ProductDetailID] int NULL DEFAULT (0),
	[productid] int NULL DEFAULT (0),
	[Src] nvarchar(500) NULL,
	[Title] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[web_productlink] (
	[IsSingle] int NULL DEFAULT (0),
	[linkto] int NULL DEFAULT (0),
	[OrderID] int NULL DEFAULT (0),
	[productid] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ProductPackage] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Description] ntext NULL,
	[FreePrice] decimal(18,2) NULL DEFAULT (0),
	[IsDel] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0),
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL
) 
CREATE TABLE [dbo].[Web_ProductProperty] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[IsInOrder] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[ProductID] int NULL DEFAULT (0),
	[value] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_ProductReview] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[badcount] int NULL DEFAULT (0),
	[Content] ntext NULL,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[goodcount] int NULL DEFAULT (0),
	[IP] nvarchar(100) NULL,
	[IsDel] int NULL DEFAULT (0),
	[IsPass] int NULL DEFAULT (0),
	[IsRemark] int NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0),
	[Remark] ntext NULL,
	[RemarkDate] datetime NULL DEFAULT (GETDATE()),
	[reviewcount] int NULL DEFAULT (0),
	[ReviewTo] int NULL DEFAULT (0),
	[Star] int NULL DEFAULT (0),
	[Title] nvarchar(200) NULL,
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_ProductReviewReply] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[IsDel] int NULL DEFAULT (0),
	[IsPass] int NULL DEFAULT (0),
	[ReplyTo] int NULL DEFAULT (0),
	[UserName] nvarchar(50) NULL,
	[Content] ntext NULL,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[IP] nvarchar(100) NULL
) 
CREATE TABLE [dbo].[Web_ProductShotCut] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[IsDefault] int NULL DEFAULT (0),
	[IsUsed] int NULL DEFAULT (0),
	[ShotCut] nvarchar(200) NULL,
	[Date] datetime NULL DEFAULT (GETDATE())
) 
CREATE TABLE [dbo].[Web_ProductThanksgiver] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[IsPass] int NULL DEFAULT (0),
	[IsRecommand] int NULL DEFAULT (0),
	[IsScore] int NULL DEFAULT (0),
	[productid] int NULL DEFAULT (0),
	[Score] int NULL DEFAULT (0),
	[Username] nvarchar(200) NULL,
	[value] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_ProductType] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[name] nvarchar(200) NULL,
	[orderid] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ProductValue] (
	[IsSelect] int NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0),
	[ValueID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ProductValuePlus] (
	[productid] int NULL DEFAULT (0),
	[propertyID] int NULL DEFAULT (0),
	[Value] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_ProductView] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[FromID] int NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Property] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[InputType] int NULL DEFAULT (0),
	[IsSearch] int NULL DEFAULT (0),
	[IsSelect] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderID] int NULL DEFAULT (0),
	[TypeID] int NULL DEFAULT (0),
	[Value] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_PropertyValue] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[propertyID] int NULL DEFAULT (0),
	[Value] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Role] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CreateDate] datetime NULL DEFAULT (GETDATE()),
	[Creator] nvarchar(200) NULL,
	[IsDel] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[Short] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Rule] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[categoryid] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[Value] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_RuleCategory] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Level] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_ScoreRole] (
	[ExpireDate] datetime NULL,
	[GradeIndex] int NULL DEFAULT (0),
	[GradeName] nvarchar(200) NULL,
	[ScoreRate] decimal(18,4) NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_SearchKey] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Count] int NULL DEFAULT (0),
	[IsDel] int NULL DEFAULT (0),
	[IsShow] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[Type] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_ShippingAdvice] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AddTime] datetime NULL DEFAULT (GETDATE()),
	[ExpressCompany] nvarchar(200) NULL,
	[ExpressNumber] nvarchar(200) NULL,
	[IsDel] int NULL DEFAULT (0),
	[IsRead] int NULL DEFAULT (0),
	[IsShow] int NULL DEFAULT (0),
	[OrderNumber] nvarchar(100) NULL,
	[Remark] ntext NULL,
	[SendDate] datetime NULL,
	[TrueName] nvarchar(200) NULL,
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_ShopCard] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AdminName] nvarchar(200) NULL,
	[CardPrise] decimal(18,2) NULL DEFAULT (0),
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Discount] int NULL DEFAULT (0),
	[DispenseCount] int NULL DEFAULT (0),
	[DispenseOrder] int NULL DEFAULT (0),
	[DistributeStatus] int NULL DEFAULT (0),
	[EndDate] datetime NULL,
	[IsDel] int NULL DEFAULT (0),
	[IsLock] int NULL DEFAULT (0),
	[Number] nvarchar(100) NULL,
	[Password] nvarchar(100) NULL,
	[Price] decimal(18,2) NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_ShopCardLog] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Number] nvarchar(100) NULL,
	[Order] int NULL DEFAULT (0),
	[OrderNumber] nvarchar(100) NULL,
	[Price] decimal(18,2) NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Snatch] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] ntext NULL,
	[EndDate] datetime NULL,
	[FinalMaxPrice] decimal(18,2) NULL DEFAULT (0),
	[FinalPrice] decimal(18,2) NULL DEFAULT (0),
	[IsDel] int NULL DEFAULT (0),
	[MarketPrice] decimal(18,2) NULL DEFAULT (0),
	[MaxketPrice] decimal(18,2) NULL DEFAULT (0),
	[MaxPrice] decimal(18,2) NULL DEFAULT (0),
	[MinPrice] decimal(18,2) NULL DEFAULT (0),
	[name] nvarchar(200) NULL,
	[ProductID] int NULL DEFAULT (0),
	[score] int NULL DEFAULT (0),
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	[StartDate] datetime NULL
) 
CREATE TABLE [dbo].[Web_SnatchLog] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Count] int NULL DEFAULT (0),
	[date] datetime NULL DEFAULT (GETDATE()),
	[email] nvarchar(200) NULL,
	[Price] float NULL DEFAULT (0),
	[score] int NULL DEFAULT (0),
	[SnatchID] int NULL DEFAULT (0),
	[username] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Specification] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(200) NULL,
	[orderid] int NULL DEFAULT (0),
	[Remark] ntext NULL,
	[ShowMode] int NULL DEFAULT (0),
	[ShowType] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_SpecValue] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[OrderId] int NULL DEFAULT (0),
	[SpecID] int NULL DEFAULT (0),
	[SpecValues] nvarchar(1000) NULL,
	[Src] nvarchar(500) NULL,
	[Value] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_StockLog] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ActorType] nvarchar(200) NULL,
	[Count] int NULL DEFAULT (0),
	[Date] datetime NULL DEFAULT (GETDATE()),
	[IsOut] int NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0),
	[Remark] ntext NULL,
	[TrueProductId] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_Subscription] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Email] nvarchar(200) NULL,
	[Status] int NULL DEFAULT (0),
	[Subscriptioncategoryid] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_SubscriptionCategory] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] ntext NULL,
	[name] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_TelRecord] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Content] ntext NULL,
	[date] datetime NULL DEFAULT (GETDATE()),
	[DealStatus] int NULL DEFAULT (0),
	[ListenUser] nvarchar(200) NULL,
	[Remark] ntext NULL,
	[Telephone] nvarchar(100) NULL,
	[TelTitle] nvarchar(200) NULL,
	[TelUser] nvarchar(200) NULL,
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[web_template] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Author] nvarchar(200) NULL,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[IsAct] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[Number] nvarchar(100) NULL,
	[Path] nvarchar(500) NULL,
	[Size] nvarchar(100) NULL,
	[Src] nvarchar(500) NULL,
	[Type] nvarchar(200) NULL,
	[Version] nvarchar(100) NULL
) 
CREATE TABLE [dbo].[Web_TrueProduct] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[BarCode] nvarchar(100) NULL,
	[BN] nvarchar(100) NULL,
	[Cost] decimal(18,2) NULL DEFAULT (0),
	[FreeZ] nvarchar(200) NULL,
	[IsDel] int NULL DEFAULT (0),
	[IsOnSale] int NULL DEFAULT (0),
	[LastModify] datetime NULL DEFAULT (GETDATE()),
	[MarketPrice] decimal(18,2) NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[PdtDesc] nvarchar(1000) NULL,
	[PdtSpec] nvarchar(1000) NULL,
	[Price] decimal(18,2) NULL DEFAULT (0),
	[ProductID] int NULL DEFAULT (0),
	[PropertyList] nvarchar(1000) NULL,
	[Props] nvarchar(1000) NULL,
	[Store] int NULL DEFAULT (0),
	[StorePlace] nvarchar(200) NULL,
	[Title] nvarchar(200) NULL,
	[Unit] nvarchar(200) NULL,
	[UpdateTime] datetime NULL DEFAULT (GETDATE()),
	[Weight] decimal(18,2) NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Unit] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Code] nvarchar(100) NULL,
	[Name] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_User] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Address] nvarchar(1000) NULL,
	[Answer] nvarchar(200) NULL,
	[AreaID] int NULL DEFAULT (0),
	[BirthDay] nvarchar(200) NULL,
	[CommendUser] nvarchar(200) NULL,
	[Credit] int NULL DEFAULT (0),
	[Email] nvarchar(200) NULL,
	[FrozenDeposit] decimal(18,2) NULL DEFAULT (0),
	[FrozenScore] int NULL DEFAULT (0),
	[GroupID] int NULL DEFAULT (0),
	[Guid] nvarchar(100) NULL,
	[IdentityCard] nvarchar(200) NULL,
	[IsLock] int NULL DEFAULT (0),
	[LoginDate] datetime NULL DEFAULT (GETDATE()),
	[LoginIP] nvarchar(100) NULL,
	[LoginTimes] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[Password] nvarchar(100) NULL,
	[Phone] nvarchar(100) NULL,
	[PostCode] int NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0),
	[QQ] nvarchar(100) NULL,
	[Question] nvarchar(200) NULL,
	[RegDate] datetime NULL DEFAULT (GETDATE()),
	[Score] int NULL DEFAULT (0),
	[ScoreUsed] int NULL DEFAULT (0),
	[Sex] int NULL DEFAULT (0),
	[Telephone] nvarchar(100) NULL,
	[TrueName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_UserAddress] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Address] nvarchar(1000) NULL,
	[AreaName] nvarchar(200) NULL,
	[BestTime] nvarchar(100) NULL,
	[Email] nvarchar(200) NULL,
	[Flag] nvarchar(200) NULL,
	[IsDefault] int NULL DEFAULT (0),
	[Moblie] nvarchar(100) NULL,
	[Name] nvarchar(200) NULL,
	[NickName] nvarchar(200) NULL,
	[PostCode] nvarchar(100) NULL,
	[Tel] nvarchar(100) NULL,
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_UserCard] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AdminName] nvarchar(200) NULL,
	[CardPrise] decimal(18,2) NULL DEFAULT (0),
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Discount] int NULL DEFAULT (0),
	[DispenseCount] int NULL DEFAULT (0),
	[DispenseOrder] int NULL DEFAULT (0),
	[DistributeName] nvarchar(200) NULL,
	[DistributeStatus] int NULL DEFAULT (0),
	[EndDate] datetime NULL,
	[IsDel] int NULL DEFAULT (0),
	[IsLock] int NULL DEFAULT (0),
	[Number] nvarchar(100) NULL,
	[Password] nvarchar(100) NULL,
	[Price] decimal(18,2) NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_UserCardLog] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Number] nvarchar(100) NULL,
	[OrderNumber] nvarchar(100) NULL,
	[Price] decimal(18,2) NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_UserCollect] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[ProductID] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_UserCoupon] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[CouponID] int NULL DEFAULT (0),
	[Date] datetime NULL DEFAULT (GETDATE()),
	[IsActive] int NULL DEFAULT (0),
	[IsDel] int NULL DEFAULT (0),
	[IsDistribution] int NULL DEFAULT (0),
	[IsUsed] int NULL DEFAULT (0),
	[Number] nvarchar(100) NULL,
	[OrderNumber] nvarchar(100) NULL,
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_UserCurrentAddr] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Address] nvarchar(1000) NULL,
	[AreaName] nvarchar(200) NULL,
	[Email] nvarchar(200) NULL,
	[Moblie] nvarchar(100) NULL,
	[Name] nvarchar(200) NULL,
	[NickName] nvarchar(200) NULL,
	[PostCode] nvarchar(100) NULL,
	[Tel] nvarchar(100) NULL,
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_UserFields] (
	[fields] nvarchar(1000) NULL,
	[username] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_UserGroup] (
	[ID] int NOT NULL PRIMARY KEY,
	[Discount] int NULL DEFAULT (100),
	[Ico] nvarchar(500) NULL,
	[IsDefault] int NULL DEFAULT (0),
	[IsShowPrice] int NULL DEFAULT (0),
	[IsSpecial] int NULL DEFAULT (0),
	[Level] int NULL DEFAULT (0),
	[MaxScore] int NULL DEFAULT (0),
	[MinScore] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[Src] nvarchar(500) NULL
) 
CREATE TABLE [dbo].[Web_UserMsg] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Content] ntext NULL,
	[date] datetime NULL DEFAULT (GETDATE()),
	[IsDel] int NULL DEFAULT (0),
	[isread] int NULL DEFAULT (0),
	[IsSendBack] int NULL DEFAULT (0),
	[MsgTo] nvarchar(200) NULL,
	[SendName] nvarchar(200) NULL,
	[Title] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_UserOrderInfo] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Delivery] nvarchar(200) NULL,
	[Fee] nvarchar(50) NULL,
	[GreetingId] int NULL DEFAULT (0),
	[GtRemark] ntext NULL,
	[InvoiceHead] nvarchar(200) NULL,
	[InvoicePrice] nvarchar(50) NULL,
	[IsGreeting] int NULL DEFAULT (0),
	[IsInvoice] int NULL DEFAULT (0),
	[IsPackage] int NULL DEFAULT (0),
	[PackageId] int NULL DEFAULT (0),
	[Payment] nvarchar(200) NULL,
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_UserRegFields] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] ntext NULL,
	[FieldName] nvarchar(200) NULL,
	[InputType] int NULL DEFAULT (0),
	[InputValue] nvarchar(1000) NULL,
	[IsNeed] int NULL DEFAULT (0),
	[IsShow] int NULL DEFAULT (0),
	[IsSystem] int NULL DEFAULT (0),
	[keyword] nvarchar(100) NULL,
	[OrderID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_UserScoreBuyLog] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Price] decimal(18,2) NULL DEFAULT (0),
	[Score] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_UserScoreLog] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Description] ntext NULL,
	[IsOut] int NULL DEFAULT (0),
	[OldScore] int NULL DEFAULT (0),
	[OperateType] nvarchar(200) NULL,
	[Sum] int NULL DEFAULT (0),
	[UserName] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_VirtualCard] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Extend] nvarchar(200) NULL,
	[IsSold] int NULL DEFAULT (0),
	[Number] nvarchar(100) NULL,
	[OrderNumber] nvarchar(100) NULL,
	[Password] nvarchar(100) NULL,
	[PrivateKey] nvarchar(200) NULL,
	[productid] int NULL DEFAULT (0),
	[SoldDate] datetime NULL
) 
CREATE TABLE [dbo].[Web_Vote] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Count] int NULL DEFAULT (0),
	[EndDate] datetime NULL,
	[IsRadio] int NULL DEFAULT (0),
	[StartDate] datetime NULL,
	[Stat] nvarchar(1000) NULL,
	[Title] nvarchar(200) NULL,
	[votecontent] ntext NULL
) 
CREATE TABLE [dbo].[Web_VoteOption] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Count] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL,
	[OrderId] int NULL DEFAULT (0),
	[VoteId] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_WholeSale] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Date] datetime NULL DEFAULT (GETDATE()),
	[Description] nvarchar(1000) NULL,
	[IsAct] int NULL DEFAULT (0),
	[IsSingle] int NULL DEFAULT (0),
	[Name] nvarchar(200) NULL
) 
CREATE TABLE [dbo].[Web_WholeSaleProduct] (
	[ProductID] int NULL DEFAULT (0),
	[WholeSaleID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_WholeSaleProject] (
	[ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Count] int NULL DEFAULT (0),
	[Discount] decimal(18,4) NULL DEFAULT (0),
	[Price] decimal(18,2) NULL DEFAULT (0),
	[WholeSaleID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_WholeSaleUserGroup] (
	[UserGroupID] int NULL DEFAULT (0),
	[WholeSaleID] int NULL DEFAULT (0)
) 
CREATE TABLE [dbo].[Web_Activity_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[BeginAmount] nvarchar(200) NULL,
	[Content] ntext NULL,
	[EndAmount] nvarchar(200) NULL,
	[name] nvarchar(200) NULL,
	[SpecialDate] nvarchar(200) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	[Type] nvarchar(200) NULL,
	[UserGroupName] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Article_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[articleattachmenturl] nvarchar(500) NULL,
	[ArticlePropertyCode] nvarchar(1000) NULL,
	[ArticleReview] nvarchar(200) NULL,
	[Auther] nvarchar(200) NULL,
	[CategoryFamily] nvarchar(1000) NULL,
	[catename] nvarchar(200) NULL,
	[Content] ntext NULL,
	[Description] ntext NULL,
	[Keywords] ntext NULL,
	[SearchKey] nvarchar(1000) NULL,
	[ShortContent] ntext NULL,
	[Source] nvarchar(200) NULL,
	[SrcList] nvarchar(500) NULL,
	[Title] nvarchar(200) NULL,
	[Url] nvarchar(500) NULL,
	[UserGroupAttachementID] nvarchar(1000) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_ArticleCategory_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Description] nvarchar(1000) NULL,
	[EnglishName] nvarchar(200) NULL,
	[Family] nvarchar(1000) NULL,
	[Name] nvarchar(200) NULL,
	[SearchKey] nvarchar(1000) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Brand_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Company] nvarchar(200) NULL,
	[Content] ntext NULL,
	[Description] ntext NULL,
	[Keywords] ntext NULL,
	[name] nvarchar(200) NULL,
	[pinyin] nvarchar(200) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	[title] nvarchar(200) NULL,
	[Website] nvarchar(500) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Category_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[description] ntext NULL,
	[Family] nvarchar(1000) NULL,
	[keywords] ntext NULL,
	[Name] nvarchar(200) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	[title] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Coupon_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Name] nvarchar(200) NULL,
	[Src] nvarchar(500) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_FittingType_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Name] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_GreetingCard_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Description] ntext NULL,
	[Name] nvarchar(200) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_GroupBuy_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Content] ntext NULL,
	[name] nvarchar(200) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Guide_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Content] ntext NULL,
	[name] nvarchar(200) NULL,
	[SearchKey] nvarchar(1000) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Help_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Content] ntext NULL,
	[Description] ntext NULL,
	[SearchKey] nvarchar(1000) NULL,
	[Template] nvarchar(200) NULL,
	[title] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_HelpCategory_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Description] ntext NULL,
	[Family] nvarchar(1000) NULL,
	[name] nvarchar(200) NULL,
	[SearchKey] nvarchar(1000) NULL,
	[SeoDescription] ntext NULL,
	[SeoKeywords] ntext NULL,
	[seotitle] ntext NULL,
	[Template] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Info_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[byname] nvarchar(200) NULL,
	[Content] ntext NULL,
	[title] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Notice_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Author] nvarchar(200) NULL,
	[Content] ntext NULL,
	[Description] ntext NULL,
	[seodescription] ntext NULL,
	[seokeywords] ntext NULL,
	[seotitle] ntext NULL,
	[title] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Product_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[BrandName] nvarchar(200) NULL,
	[CategoryExtend] nvarchar(1000) NULL,
	[CategoryFamily] nvarchar(1000) NULL,
	[CategoryName] nvarchar(200) NULL,
	[Content] ntext NULL,
	[Extend] nvarchar(200) NULL,
	[GUID] nvarchar(100) NULL,
	[Name] nvarchar(200) NULL,
	[Number] nvarchar(100) NULL,
	[Provider] nvarchar(200) NULL,
	[Remark] ntext NULL,
	[SearchKey] nvarchar(1000) NULL,
	[seodescription] ntext NULL,
	[seokeywords] ntext NULL,
	[seotitle] ntext NULL,
	[ShortContent] ntext NULL,
	[shortName] nvarchar(200) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	[Tags] nvarchar(1000) NULL,
	[Unit] nvarchar(200) NULL,
	[VideoName] nvarchar(200) NULL,
	[VideoUrl] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_ProductPackage_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Description] ntext NULL,
	[Name] nvarchar(200) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_ProductProperty_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Name] nvarchar(200) NULL,
	[value] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Property_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Name] nvarchar(200) NULL,
	[Value] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Snatch_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Description] ntext NULL,
	[name] nvarchar(200) NULL,
	[SrcDetail] ntext NULL,
	[SrcList] nvarchar(500) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Unit_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Code] nvarchar(100) NULL,
	[Name] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_Vote_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Stat] nvarchar(1000) NULL,
	[Title] nvarchar(200) NULL,
	[votecontent] ntext NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE TABLE [dbo].[Web_VoteOption_Language] (
	[ID] int NOT NULL,
	[LangType] nvarchar(50) NOT NULL,
	[Name] nvarchar(200) NULL,
	PRIMARY KEY ([ID], [LangType])
) 
CREATE VIEW [dbo].[Web_AdminPageRoleView]
AS
SELECT P.[ID] AS [PageID], P.[Name] AS [PageName], P.[FilePath], P.[FirstID], P.[SecondID], P.[ThirdID],
	P.[OrderID], P.[CategoryCode], P.[Ico], P.[Description], P.[IsDel],
	R.[RoleID], A.[ID] AS [AdminID], A.[Name] AS [Name]
FROM Web_Page P
	INNER JOIN Web_PagePower R ON R.[PageID] = P.[ID]
	INNER JOIN Web_AdminRole AR ON AR.[RoleID] = R.[RoleID]
	INNER JOIN Web_Admin A ON A.[ID] = AR.[AdminID]
WHERE P.[IsDel] = 0 
CREATE VIEW [dbo].[Web_ArticleView]
AS
SELECT A.[id] AS [ID], A.[ArticlePropertyCode], A.[ArticleReview], A.[articleattachmenturl], A.[Auther],
	A.[CategoryFamily], A.[categoryid] AS [CategoryID], C.[Name] AS [CategoryName], A.[catename],
	A.[Content], A.[DATE] AS [Date], A.[Description], A.[Hits], A.[IsComments], A.[IsImageArticle],
	A.[IsReply], A.[IsShow], A.[IsTop], A.[Keywords], A.[OrderID],
	(SELECT COUNT(*) FROM Web_ArticleReview R WHERE R.[ArticleID] = A.[id]) AS [ReviewCount],
	A.[SearchKey], A.[ShortContent], A.[Source], A.[SrcList], A.[Title], A.[Type], A.[Url],
	A.[UserGroupAttachementID]
FROM Web_Article A
	LEFT JOIN Web_ArticleCategory C ON C.[id] = A.[categoryid] 
CREATE VIEW [dbo].[Web_CouponView]
AS
SELECT U.[ID], U.[CouponID], U.[UserName], U.[Number], U.[IsUsed], U.[OrderNumber], U.[Date],
	U.[IsDel], U.[IsActive], U.[IsDistribution], C.[Name], C.[StartDate], C.[EndDate], C.[Src],
	C.[NeedPrice], C.[MinusPrice], C.[Count]
FROM Web_UserCoupon U
	INNER JOIN Web_Coupon C ON C.[ID] = U.[CouponID] 
CREATE VIEW [dbo].[Web_DeliveryView]
AS
SELECT COUNT(*) AS [Num], ISNULL(D.[Name], O.[Delivery]) AS [Name], O.[Delivery]
FROM Web_Order O
	LEFT JOIN Web_Delivery D ON D.[DllName] = O.[Delivery]
GROUP BY O.[Delivery], D.[Name] 
CREATE VIEW [dbo].[Web_OrderView]
AS
SELECT O.*, S.[Name] AS [StatusName], D.[Name] AS [DeliveryName], P.[Name] AS [PaymentName]
FROM Web_Order O
	LEFT JOIN Web_OrderStatus S ON S.[ID] = O.[StatusID]
	LEFT JOIN Web_Delivery D ON D.[DllName] = O.[Delivery]
	LEFT JOIN Web_Payment P ON P.[DllName] = O.[Payment] 
CREATE VIEW [dbo].[Web_PaymentView]
AS
SELECT COUNT(*) AS [Num], ISNULL(P.[Name], O.[Payment]) AS [Name], O.[Payment]
FROM Web_Order O
	LEFT JOIN Web_Payment P ON P.[DllName] = O.[Payment]
GROUP BY O.[Payment], P.[Name] 
CREATE VIEW [dbo].[Web_PropertyView]
AS
SELECT PV.[ProductID], PV.[ValueID], V.[Value], P.[ID] AS [Pid], P.[Name]
FROM Web_ProductValue PV
	INNER JOIN Web_PropertyValue V ON V.[ID] = PV.[ValueID]
	INNER JOIN Web_Property P ON P.[ID] = V.[propertyID] 
CREATE FUNCTION [dbo].[GetAreaByID] (@AreaID int)
RETURNS nvarchar(800)
AS
BEGIN
	RETURN (SELECT ISNULL(D.[Name], '') + ISNULL(C.[Name], '') + ISNULL(B.[Name], '') + A.[Name]
		FROM Web_Area A
			LEFT JOIN Web_Area B ON B.[ID] = A.[HeadID]
			LEFT JOIN Web_Area C ON C.[ID] = B.[HeadID]
			LEFT JOIN Web_Area D ON D.[ID] = C.[HeadID]
		WHERE A.[ID] = @AreaID)
END 
CREATE PROCEDURE [dbo].[AddCommendUserScore]
	@OrderNumber nvarchar(100),
	@UserName nvarchar(200),
	@OperateType nvarchar(200),
	@Description nvarchar(1000)
AS
BEGIN
	INSERT INTO Web_UserScoreLog ([UserName], [IsOut], [OldScore], [Sum], [OperateType], [Description])
	SELECT C.[Name], 0, C.[Score], CAST(O.[NewProductPrice] * R.[ScoreRate] AS int), @OperateType, @Description
	FROM Web_User U
		INNER JOIN Web_User C ON C.[Name] = U.[CommendUser]
		INNER JOIN Web_Order O ON O.[Number] = @OrderNumber
		INNER JOIN Web_ScoreRole R ON R.[GradeIndex] = (SELECT MIN([GradeIndex]) FROM Web_ScoreRole WHERE [ExpireDate] IS NULL OR [ExpireDate] > GETDATE())
	WHERE U.[Name] = @UserName
	UPDATE Web_User SET [Score] = [Score] + ISNULL((SELECT CAST(O.[NewProductPrice] * R.[ScoreRate] AS int)
		FROM Web_Order O, Web_ScoreRole R
		WHERE O.[Number] = @OrderNumber
			AND R.[GradeIndex] = (SELECT MIN([GradeIndex]) FROM Web_ScoreRole WHERE [ExpireDate] IS NULL OR [ExpireDate] > GETDATE())), 0)
	WHERE [Name] = (SELECT [CommendUser] FROM Web_User WHERE [Name] = @UserName)
END 
INSERT INTO [dbo].[Web_Department] ([Name], [ShortName], [IsDel], [Creator], [CreateDate]) VALUES (N'总部', N'总部', 0, N'system', GETDATE()) 
INSERT INTO [dbo].[Web_Admin] ([Name], [Pass], [TrueName], [Email], [Number], [Tel], [Sex], [Age], [DeptID], [IsLock], [IsDel], [Creator], [AddDate], [LoginDate], [LoginTimes], [LoginIP]) VALUES (N'admin', N'21232F297A57A5A743894A0E4A801FC3', N'管理员', N'admin@example.com', N'001', N'', 1, 0, 1, 0, 0, N'system', GETDATE(), GETDATE(), 0, N'127.0.0.1') 
INSERT INTO [dbo].[Web_Role] ([Name], [Short], [IsDel], [Creator], [CreateDate]) VALUES (N'超级管理员', N'超级管理员', 0, N'system', GETDATE()) 
INSERT INTO [dbo].[Web_AdminRole] ([AdminID], [RoleID]) VALUES (1, 1) 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品管理', N'', 1, N'MenuPage', 0, 1, 0, 0, N'', N'') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'浏览记录', N'', 1, N'MenuPage', 0, 1, 1, 0, N'', N'Product_Browser_List.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'批量修改商品', N'', 2, N'MenuPage', 0, 1, 2, 0, N'', N'Product_MultiEditProduct_List.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'批量上传商品', N'', 3, N'MenuPage', 0, 1, 3, 0, N'', N'Product_MultiUpLoad_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'缺货登记管理', N'', 4, N'MenuPage', 0, 1, 4, 0, N'', N'Product_OutStock_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'换购商品管理', N'', 5, N'MenuPage', 0, 1, 5, 0, N'', N'Product_ProductChange_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'积分商品管理', N'', 6, N'MenuPage', 0, 1, 6, 0, N'', N'Product_ProductScore_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品类型管理', N'', 7, N'MenuPage', 0, 1, 7, 0, N'', N'Product_ProductType_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品列表', N'', 8, N'MenuPage', 0, 1, 8, 0, N'', N'Product_Product_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'添加商品', N'', 9, N'MenuPage', 0, 1, 9, 0, N'', N'Product_Product_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品规则管理', N'', 10, N'MenuPage', 0, 1, 10, 0, N'', N'Product_Rule_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'快捷方式管理', N'', 11, N'MenuPage', 0, 1, 11, 0, N'', N'Product_Shortcut_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品规格管理', N'', 12, N'MenuPage', 0, 1, 12, 0, N'', N'Product_Specification_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'库存记录管理', N'', 13, N'MenuPage', 0, 1, 13, 0, N'', N'Product_StockLog_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'虚拟卡管理', N'', 14, N'MenuPage', 0, 1, 14, 0, N'', N'Product_VirtualCard_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品咨询管理', N'', 1, N'FlowPage', 0, 1, 1, 1, N'', N'Product_Ask_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品咨询编辑', N'', 2, N'FlowPage', 0, 1, 1, 2, N'', N'Product_Ask_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品分类管理', N'', 3, N'FlowPage', 0, 1, 1, 3, N'', N'Product_Category_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品分类编辑', N'', 4, N'FlowPage', 0, 1, 1, 4, N'', N'Product_Category_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'配件类型管理', N'', 5, N'FlowPage', 0, 1, 1, 5, N'', N'Product_FittingType_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'配件类型编辑', N'', 6, N'FlowPage', 0, 1, 1, 6, N'', N'Product_FittingType_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'批量修改商品编辑', N'', 1, N'FlowPage', 0, 1, 2, 1, N'', N'Product_MultiEditProduct_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'缺货登记编辑', N'', 1, N'FlowPage', 0, 1, 4, 1, N'', N'Product_OutStock_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品分类管理对话框', N'', 7, N'FlowPage', 0, 1, 1, 7, N'', N'Product_ProductCategory_Manage_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品编号管理对话框', N'', 8, N'FlowPage', 0, 1, 1, 8, N'', N'Product_ProductNumber_Manage_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品类型编辑', N'', 1, N'FlowPage', 0, 1, 7, 1, N'', N'Product_ProductType_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品编辑设置', N'', 1, N'FlowPage', 0, 1, 9, 1, N'', N'Product_Product_Operate_Config.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品属性管理', N'', 9, N'FlowPage', 0, 1, 1, 9, N'', N'Product_Property_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品属性编辑', N'', 10, N'FlowPage', 0, 1, 1, 10, N'', N'Product_Property_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'发货通知管理', N'', 11, N'FlowPage', 0, 1, 1, 11, N'', N'Product_ShippingAdvice_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'发货通知编辑', N'', 12, N'FlowPage', 0, 1, 1, 12, N'', N'Product_ShippingAdvice_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品规格添加', N'', 1, N'FlowPage', 0, 1, 12, 1, N'', N'Product_Specification_Add.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'库存记录编辑', N'', 1, N'FlowPage', 0, 1, 13, 1, N'', N'Product_StockLog_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'库存记录编辑对话框', N'', 2, N'FlowPage', 0, 1, 13, 2, N'', N'Product_StockLog_Operate_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单管理', N'', 2, N'MenuPage', 0, 2, 0, 0, N'', N'') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'添加订单', N'', 1, N'MenuPage', 0, 2, 1, 0, N'', N'Order_Order_Add_User.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'快递单管理', N'', 2, N'MenuPage', 0, 2, 2, 0, N'', N'Order_Order_Dly_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单列表', N'', 3, N'MenuPage', 0, 2, 3, 0, N'', N'Order_Order_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'打印模板管理', N'', 4, N'MenuPage', 0, 2, 4, 0, N'', N'Order_Order_Printer_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'退款订单', N'', 5, N'MenuPage', 0, 2, 5, 0, N'', N'Order_RefundOrder.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单添加商品', N'', 1, N'FlowPage', 0, 2, 1, 1, N'', N'Order_Order_Add_Cart.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单添加配送方式', N'', 2, N'FlowPage', 0, 2, 1, 2, N'', N'Order_Order_Add_Delivery.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单添加完成', N'', 3, N'FlowPage', 0, 2, 1, 3, N'', N'Order_Order_Add_Finish.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单添加贺卡', N'', 4, N'FlowPage', 0, 2, 1, 4, N'', N'Order_Order_Add_GreetingCard.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单添加其他信息', N'', 5, N'FlowPage', 0, 2, 1, 5, N'', N'Order_Order_Add_Others.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单添加包装', N'', 6, N'FlowPage', 0, 2, 1, 6, N'', N'Order_Order_Add_Package.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单添加支付方式', N'', 7, N'FlowPage', 0, 2, 1, 7, N'', N'Order_Order_Add_Payment.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单添加商品', N'', 8, N'FlowPage', 0, 2, 1, 8, N'', N'Order_Order_Add_Product.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单添加收货信息', N'', 9, N'FlowPage', 0, 2, 1, 9, N'', N'Order_Order_Add_RecvInfo.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单快递单编辑', N'', 1, N'FlowPage', 0, 2, 2, 1, N'', N'Order_Order_Dly_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单修改商品', N'', 10, N'FlowPage', 0, 2, 1, 10, N'', N'Order_Order_Edit_Cart.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单修改配送方式', N'', 11, N'FlowPage', 0, 2, 1, 11, N'', N'Order_Order_Edit_Delivery.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单修改完成', N'', 12, N'FlowPage', 0, 2, 1, 12, N'', N'Order_Order_Edit_Finish.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单修改贺卡', N'', 13, N'FlowPage', 0, 2, 1, 13, N'', N'Order_Order_Edit_GreetingCard.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单修改其他信息', N'', 14, N'FlowPage', 0, 2, 1, 14, N'', N'Order_Order_Edit_Others.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单修改包装', N'', 15, N'FlowPage', 0, 2, 1, 15, N'', N'Order_Order_Edit_Package.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单修改支付方式', N'', 16, N'FlowPage', 0, 2, 1, 16, N'', N'Order_Order_Edit_Payment.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单修改商品', N'', 17, N'FlowPage', 0, 2, 1, 17, N'', N'Order_Order_Edit_Product.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单修改收货信息', N'', 18, N'FlowPage', 0, 2, 1, 18, N'', N'Order_Order_Edit_RecvInfo.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单导出', N'', 19, N'FlowPage', 0, 2, 1, 19, N'', N'Order_Order_Export.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单合并', N'', 20, N'FlowPage', 0, 2, 1, 20, N'', N'Order_Order_Merge.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单打印', N'', 21, N'FlowPage', 0, 2, 1, 21, N'', N'Order_Order_Print.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单打印快递单', N'', 22, N'FlowPage', 0, 2, 1, 22, N'', N'Order_Order_Print_Express.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单打印模板', N'', 23, N'FlowPage', 0, 2, 1, 23, N'', N'Order_Order_Printe_Template.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单打印模板编辑', N'', 1, N'FlowPage', 0, 2, 4, 1, N'', N'Order_Order_Printer_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单查看', N'', 24, N'FlowPage', 0, 2, 1, 24, N'', N'Order_Order_View.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单查看对话框', N'', 25, N'FlowPage', 0, 2, 1, 25, N'', N'Order_Order_View_Dailog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单查看对话框新版', N'', 26, N'FlowPage', 0, 2, 1, 26, N'', N'Order_Order_View_Dailog_New.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'会员管理', N'', 3, N'MenuPage', 0, 3, 0, 0, N'', N'') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'留言管理', N'', 1, N'MenuPage', 0, 3, 1, 0, N'', N'User_GBook_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'充值卡管理', N'', 2, N'MenuPage', 0, 3, 2, 0, N'', N'User_PriceCard_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'注册字段管理', N'', 3, N'MenuPage', 0, 3, 3, 0, N'', N'User_RegFields_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'购物卡管理', N'', 4, N'MenuPage', 0, 3, 4, 0, N'', N'User_ShopCard_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'会员卡管理', N'', 5, N'MenuPage', 0, 3, 5, 0, N'', N'User_UserCard_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'会员组管理', N'', 6, N'MenuPage', 0, 3, 6, 0, N'', N'User_UserGroup_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'冻结编辑', N'', 1, N'FlowPage', 0, 3, 1, 1, N'', N'User_Freeze_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'注册字段编辑', N'', 1, N'FlowPage', 0, 3, 3, 1, N'', N'User_RegFields_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'购物卡记录查看', N'', 2, N'FlowPage', 0, 3, 1, 2, N'', N'User_ShopCardLog_View.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'收货地址列表', N'', 3, N'FlowPage', 0, 3, 1, 3, N'', N'User_UserAddress_List.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'会员卡记录查看', N'', 4, N'FlowPage', 0, 3, 1, 4, N'', N'User_UserCardLog_View.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'留言回复', N'', 5, N'FlowPage', 0, 3, 1, 5, N'', N'User_Gbook_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'会员卡编辑', N'', 1, N'FlowPage', 0, 3, 5, 1, N'', N'User_UserCard_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'会员组编辑', N'', 1, N'FlowPage', 0, 3, 6, 1, N'', N'User_UserGroup_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'积分编辑', N'', 5, N'FlowPage', 0, 3, 1, 5, N'', N'User_UserScore_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'会员列表', N'', 6, N'FlowPage', 0, 3, 1, 6, N'', N'User_User_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'会员编辑', N'', 7, N'FlowPage', 0, 3, 1, 7, N'', N'User_User_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'促销管理', N'', 4, N'MenuPage', 0, 4, 0, 0, N'', N'') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'促销活动管理', N'', 1, N'MenuPage', 0, 4, 1, 0, N'', N'Promotions_Activity_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'捆绑销售管理', N'', 2, N'MenuPage', 0, 4, 2, 0, N'', N'Promotions_Binding_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'优惠券管理', N'', 3, N'MenuPage', 0, 4, 3, 0, N'', N'Promotions_Coupon_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'贺卡管理', N'', 4, N'MenuPage', 0, 4, 4, 0, N'', N'Promotions_GreetingCard_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'团购管理', N'', 5, N'MenuPage', 0, 4, 5, 0, N'', N'Promotions_GroupBuy_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'导购管理', N'', 6, N'MenuPage', 0, 4, 6, 0, N'', N'Promotions_Guide_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'夺宝管理', N'', 7, N'MenuPage', 0, 4, 7, 0, N'', N'Promotions_IndianaJones_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品包装管理', N'', 8, N'MenuPage', 0, 4, 8, 0, N'', N'Promotions_ProductPackage_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'批发管理', N'', 9, N'MenuPage', 0, 4, 9, 0, N'', N'Promotions_WholeSale_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'促销活动编辑', N'', 1, N'FlowPage', 0, 4, 1, 1, N'', N'Promotions_Activity_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'捆绑销售编辑', N'', 1, N'FlowPage', 0, 4, 2, 1, N'', N'Promotions_Binding_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'优惠券编辑', N'', 1, N'FlowPage', 0, 4, 3, 1, N'', N'Promotions_Coupon_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'优惠券查看', N'', 2, N'FlowPage', 0, 4, 3, 2, N'', N'Promotions_Coupon_View.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'贺卡编辑', N'', 1, N'FlowPage', 0, 4, 4, 1, N'', N'Promotions_GreetingCard_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'团购详情', N'', 1, N'FlowPage', 0, 4, 5, 1, N'', N'Promotions_GroupBuy_Detail.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'团购编辑', N'', 2, N'FlowPage', 0, 4, 5, 2, N'', N'Promotions_GroupBuy_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'团购购买记录', N'', 3, N'FlowPage', 0, 4, 5, 3, N'', N'Promotions_GroupBuy_ViewBuyLog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'导购编辑', N'', 1, N'FlowPage', 0, 4, 6, 1, N'', N'Promotions_Guide_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'夺宝对话框', N'', 1, N'FlowPage', 0, 4, 7, 1, N'', N'Promotions_IndianaJones_Dailog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'夺宝编辑', N'', 2, N'FlowPage', 0, 4, 7, 2, N'', N'Promotions_IndianaJones_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品包装编辑', N'', 1, N'FlowPage', 0, 4, 8, 1, N'', N'Promotions_ProductPackage_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'批发编辑', N'', 1, N'FlowPage', 0, 4, 9, 1, N'', N'Promotions_WholeSale_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'文章管理', N'', 5, N'MenuPage', 0, 5, 0, 0, N'', N'') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'文章分类管理', N'', 1, N'MenuPage', 0, 5, 1, 0, N'', N'Article_ArticleCategory_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'文章评论管理', N'', 2, N'MenuPage', 0, 5, 2, 0, N'', N'Article_ArticleReview_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'文章列表', N'', 3, N'MenuPage', 0, 5, 3, 0, N'', N'Article_Article_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'附件分类管理', N'', 4, N'MenuPage', 0, 5, 4, 0, N'', N'Document_Category_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'附件管理', N'', 5, N'MenuPage', 0, 5, 5, 0, N'', N'Document_Document_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'文章分类管理对话框', N'', 1, N'FlowPage', 0, 5, 1, 1, N'', N'Article_ArticleCategory_Manage_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'文章分类编辑', N'', 2, N'FlowPage', 0, 5, 1, 2, N'', N'Article_ArticleCategory_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'文章评论编辑', N'', 1, N'FlowPage', 0, 5, 2, 1, N'', N'Article_ArticleReview_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'文章编辑', N'', 1, N'FlowPage', 0, 5, 3, 1, N'', N'Article_Article_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'文章链接编辑', N'', 2, N'FlowPage', 0, 5, 3, 2, N'', N'Article_Article_OperateLink.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'附件管理分类', N'', 1, N'FlowPage', 0, 5, 5, 1, N'', N'Document_Document_Manage_Category.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'模板管理', N'', 6, N'MenuPage', 0, 6, 0, 0, N'', N'') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式表管理', N'', 1, N'MenuPage', 0, 6, 1, 0, N'', N'Template_Css_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签分类管理', N'', 2, N'MenuPage', 0, 6, 2, 0, N'', N'Template_Lable_Category_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签管理', N'', 3, N'MenuPage', 0, 6, 3, 0, N'', N'Template_Lable_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'页面管理', N'', 4, N'MenuPage', 0, 6, 4, 0, N'', N'Template_Page_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'图片分类管理', N'', 5, N'MenuPage', 0, 6, 5, 0, N'', N'Template_PictureCategory_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'图片尺寸管理', N'', 6, N'MenuPage', 0, 6, 6, 0, N'', N'Template_PictureSize_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'图片管理', N'', 7, N'MenuPage', 0, 6, 7, 0, N'', N'Template_Picture_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式管理', N'', 8, N'MenuPage', 0, 6, 8, 0, N'', N'Template_Style_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'模板列表', N'', 9, N'MenuPage', 0, 6, 9, 0, N'', N'Template_Template_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式表编辑', N'', 1, N'FlowPage', 0, 6, 1, 1, N'', N'Template_Css_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签预览对话框', N'', 2, N'FlowPage', 0, 6, 1, 2, N'', N'Template_LabelView_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签促销活动对话框', N'', 1, N'FlowPage', 0, 6, 2, 1, N'', N'Template_Lable_Activity_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签促销活动链接对话框', N'', 2, N'FlowPage', 0, 6, 2, 2, N'', N'Template_Lable_Activity_Link_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签广告', N'', 3, N'FlowPage', 0, 6, 2, 3, N'', N'Template_Lable_Ads.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签文章分类对话框', N'', 4, N'FlowPage', 0, 6, 2, 4, N'', N'Template_Lable_ArticleCategory_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签文章分类链接对话框', N'', 5, N'FlowPage', 0, 6, 2, 5, N'', N'Template_Lable_ArticleCategory_Link_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签文章对话框', N'', 6, N'FlowPage', 0, 6, 2, 6, N'', N'Template_Lable_Article_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签文章链接对话框', N'', 7, N'FlowPage', 0, 6, 2, 7, N'', N'Template_Lable_Article_Link_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签品牌对话框', N'', 8, N'FlowPage', 0, 6, 2, 8, N'', N'Template_Lable_Brand_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签品牌对话框新版', N'', 9, N'FlowPage', 0, 6, 2, 9, N'', N'Template_Lable_Brand_Dialog_New.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签品牌链接对话框', N'', 10, N'FlowPage', 0, 6, 2, 10, N'', N'Template_Lable_Brand_Link_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签品牌链接对话框新版', N'', 11, N'FlowPage', 0, 6, 2, 11, N'', N'Template_Lable_Brand_Link_Dialog_New.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签分类对话框', N'', 12, N'FlowPage', 0, 6, 2, 12, N'', N'Template_Lable_Category_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签分类链接对话框', N'', 13, N'FlowPage', 0, 6, 2, 13, N'', N'Template_Lable_Category_Link_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签团购对话框', N'', 14, N'FlowPage', 0, 6, 2, 14, N'', N'Template_Lable_Group_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签团购链接对话框', N'', 15, N'FlowPage', 0, 6, 2, 15, N'', N'Template_Lable_Group_Link_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签导购对话框', N'', 16, N'FlowPage', 0, 6, 2, 16, N'', N'Template_Lable_Guide_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签导购链接对话框', N'', 17, N'FlowPage', 0, 6, 2, 17, N'', N'Template_Lable_Guide_Link_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签商城对话框', N'', 18, N'FlowPage', 0, 6, 2, 18, N'', N'Template_Lable_Malls_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签商城链接对话框', N'', 19, N'FlowPage', 0, 6, 2, 19, N'', N'Template_Lable_Malls_Link_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签公告对话框', N'', 20, N'FlowPage', 0, 6, 2, 20, N'', N'Template_Lable_Notice_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签公告链接对话框', N'', 21, N'FlowPage', 0, 6, 2, 21, N'', N'Template_Lable_Notice_Link_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签编辑', N'', 22, N'FlowPage', 0, 6, 2, 22, N'', N'Template_Lable_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签发布对话框', N'', 23, N'FlowPage', 0, 6, 2, 23, N'', N'Template_Lable_Public_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签夺宝对话框', N'', 24, N'FlowPage', 0, 6, 2, 24, N'', N'Template_Lable_Snatch_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'标签夺宝链接对话框', N'', 25, N'FlowPage', 0, 6, 2, 25, N'', N'Template_Lable_Snatch_Link_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'页面编辑', N'', 1, N'FlowPage', 0, 6, 4, 1, N'', N'Template_Page_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'图片管理对话框', N'', 1, N'FlowPage', 0, 6, 7, 1, N'', N'Template_Picture_Manage_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'图片上传对话框', N'', 2, N'FlowPage', 0, 6, 7, 2, N'', N'Template_Picture_Upload_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式促销活动对话框', N'', 1, N'FlowPage', 0, 6, 8, 1, N'', N'Template_Style_Activity_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式文章对话框', N'', 2, N'FlowPage', 0, 6, 8, 2, N'', N'Template_Style_Article_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式品牌对话框', N'', 3, N'FlowPage', 0, 6, 8, 3, N'', N'Template_Style_Brand_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式通用对话框', N'', 4, N'FlowPage', 0, 6, 8, 4, N'', N'Template_Style_Common_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式优惠券对话框', N'', 5, N'FlowPage', 0, 6, 8, 5, N'', N'Template_Style_Coupon_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式心情对话框', N'', 6, N'FlowPage', 0, 6, 8, 6, N'', N'Template_Style_Feeling_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式表单对话框', N'', 7, N'FlowPage', 0, 6, 8, 7, N'', N'Template_Style_FormInfo_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式赠品对话框', N'', 8, N'FlowPage', 0, 6, 8, 8, N'', N'Template_Style_Gift_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式团购对话框', N'', 9, N'FlowPage', 0, 6, 8, 9, N'', N'Template_Style_Group_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式导购对话框', N'', 10, N'FlowPage', 0, 6, 8, 10, N'', N'Template_Style_Guide_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式商城链接对话框', N'', 11, N'FlowPage', 0, 6, 8, 11, N'', N'Template_Style_MallLink_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式管理对话框', N'', 12, N'FlowPage', 0, 6, 8, 12, N'', N'Template_Style_Manage_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式公告对话框', N'', 13, N'FlowPage', 0, 6, 8, 13, N'', N'Template_Style_Notice_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式编辑', N'', 14, N'FlowPage', 0, 6, 8, 14, N'', N'Template_Style_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式发布对话框', N'', 15, N'FlowPage', 0, 6, 8, 15, N'', N'Template_Style_Public_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'样式夺宝对话框', N'', 16, N'FlowPage', 0, 6, 8, 16, N'', N'Template_Style_Snatch_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'模板编辑', N'', 1, N'FlowPage', 0, 6, 9, 1, N'', N'Template_Template_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件管理', N'', 7, N'MenuPage', 0, 7, 0, 0, N'', N'') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件分类管理', N'', 1, N'MenuPage', 0, 7, 1, 0, N'', N'Email_EmailCategory_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件内容管理', N'', 2, N'MenuPage', 0, 7, 2, 0, N'', N'Email_EmailContent_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件组管理', N'', 3, N'MenuPage', 0, 7, 3, 0, N'', N'Email_EmailGroup_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件变量字段管理', N'', 4, N'MenuPage', 0, 7, 4, 0, N'', N'Email_EmailVariableField_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件变量表管理', N'', 5, N'MenuPage', 0, 7, 5, 0, N'', N'Email_EmailVariableTable_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件群发', N'', 6, N'MenuPage', 0, 7, 6, 0, N'', N'Email_GroupSend_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件订阅管理', N'', 7, N'MenuPage', 0, 7, 7, 0, N'', N'Email_Subscription_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件分类编辑', N'', 1, N'FlowPage', 0, 7, 1, 1, N'', N'Email_EmailCategory_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件内容编辑', N'', 1, N'FlowPage', 0, 7, 2, 1, N'', N'Email_EmailContent_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件组成员编辑', N'', 2, N'FlowPage', 0, 7, 1, 2, N'', N'Email_EmailGroupUser_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件组编辑', N'', 1, N'FlowPage', 0, 7, 3, 1, N'', N'Email_EmailGroup_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件日志管理', N'', 3, N'FlowPage', 0, 7, 1, 3, N'', N'Email_EmailLog_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'统计报表', N'', 8, N'MenuPage', 0, 8, 0, 0, N'', N'') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'配送方式统计', N'', 1, N'MenuPage', 0, 8, 1, 0, N'', N'Report_Delivery_Count.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'会员数量统计', N'', 2, N'MenuPage', 0, 8, 2, 0, N'', N'Report_MemberCount_Count.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'会员统计', N'', 3, N'MenuPage', 0, 8, 3, 0, N'', N'Report_Member_Count.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'会员报表', N'', 4, N'MenuPage', 0, 8, 4, 0, N'', N'Report_Member_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单统计', N'', 5, N'MenuPage', 0, 8, 5, 0, N'', N'Report_Order_Count.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'订单报表', N'', 6, N'MenuPage', 0, 8, 6, 0, N'', N'Report_Order_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'支付方式统计', N'', 7, N'MenuPage', 0, 8, 7, 0, N'', N'Report_Payment_Count.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品统计', N'', 8, N'MenuPage', 0, 8, 8, 0, N'', N'Report_Product_Count.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'商品报表', N'', 9, N'MenuPage', 0, 8, 9, 0, N'', N'Report_Product_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'销售统计', N'', 10, N'MenuPage', 0, 8, 10, 0, N'', N'Report_Sale_Count.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'销售日期统计', N'', 11, N'MenuPage', 0, 8, 11, 0, N'', N'Report_Sale_Date.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'销售报表', N'', 12, N'MenuPage', 0, 8, 12, 0, N'', N'Report_Sale_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'配送方式导出', N'', 1, N'FlowPage', 0, 8, 1, 1, N'', N'Report_Delivery_Export.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'支付方式导出', N'', 1, N'FlowPage', 0, 8, 7, 1, N'', N'Report_Payment_Export.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'系统设置', N'', 9, N'MenuPage', 0, 9, 0, 0, N'', N'') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'数据库备份', N'', 1, N'MenuPage', 0, 9, 1, 0, N'', N'Data_DataBase_Backup.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'数据库修复', N'', 2, N'MenuPage', 0, 9, 2, 0, N'', N'Data_DataBase_Repair.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'数据库恢复', N'', 3, N'MenuPage', 0, 9, 3, 0, N'', N'Data_Database_Restore.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'清除静态缓存', N'', 4, N'MenuPage', 0, 9, 4, 0, N'', N'Html_Html_ClearCache.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'访问模式设置', N'', 5, N'MenuPage', 0, 9, 5, 0, N'', N'Html_Html_ModeSet.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'客服通接口', N'', 6, N'MenuPage', 0, 9, 6, 0, N'', N'Kft_Kft_Api.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'接口设置', N'', 7, N'MenuPage', 0, 9, 7, 0, N'', N'System_Api_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'地区管理', N'', 8, N'MenuPage', 0, 9, 8, 0, N'', N'System_Area_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'呼叫中心设置', N'', 9, N'MenuPage', 0, 9, 9, 0, N'', N'System_CC_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'清除缓存', N'', 10, N'MenuPage', 0, 9, 10, 0, N'', N'System_Cache_Clear.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'网站设置', N'', 11, N'MenuPage', 0, 9, 11, 0, N'', N'System_Config_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'配送地区管理', N'', 12, N'MenuPage', 0, 9, 12, 0, N'', N'System_DeliveryArea_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'配送方式管理', N'', 13, N'MenuPage', 0, 9, 13, 0, N'', N'System_Delivery_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件服务器管理', N'', 14, N'MenuPage', 0, 9, 14, 0, N'', N'System_EmailConfig_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'帮助分类管理', N'', 15, N'MenuPage', 0, 9, 15, 0, N'', N'System_HelpCategory_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'帮助管理', N'', 16, N'MenuPage', 0, 9, 16, 0, N'', N'System_Help_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'链接管理', N'', 17, N'MenuPage', 0, 9, 17, 0, N'', N'System_Link_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'公告管理', N'', 18, N'MenuPage', 0, 9, 18, 0, N'', N'System_Notice_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'支付方式管理', N'', 19, N'MenuPage', 0, 9, 19, 0, N'', N'System_Payment_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'搜索关键字管理', N'', 20, N'MenuPage', 0, 9, 20, 0, N'', N'System_SearchKey_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'站点地图', N'', 21, N'MenuPage', 0, 9, 21, 0, N'', N'System_SiteMap_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'联盟设置', N'', 22, N'MenuPage', 0, 9, 22, 0, N'', N'System_Union_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'网店管家接口', N'', 23, N'MenuPage', 0, 9, 23, 0, N'', N'System_WDGJApi_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'网站服务接口', N'', 24, N'MenuPage', 0, 9, 24, 0, N'', N'System_Wss_Api.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'一键发布', N'', 1, N'FlowPage', 0, 9, 4, 1, N'', N'Html_Html_OneKeyPublic.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'发布静态页', N'', 2, N'FlowPage', 0, 9, 4, 2, N'', N'Html_Html_Public.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'配送地区编辑', N'', 1, N'FlowPage', 0, 9, 12, 1, N'', N'System_DeliveryArea_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'配送方式自定义', N'', 1, N'FlowPage', 0, 9, 13, 1, N'', N'System_Delivery_Defined.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'邮件服务器编辑', N'', 1, N'FlowPage', 0, 9, 14, 1, N'', N'System_EmailConfig_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'帮助分类编辑', N'', 1, N'FlowPage', 0, 9, 15, 1, N'', N'System_HelpCategory_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'帮助编辑', N'', 1, N'FlowPage', 0, 9, 16, 1, N'', N'System_Help_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'静态页编辑', N'', 1, N'FlowPage', 0, 9, 7, 1, N'', N'System_Html_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'链接编辑', N'', 1, N'FlowPage', 0, 9, 17, 1, N'', N'System_Link_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'公告编辑', N'', 1, N'FlowPage', 0, 9, 18, 1, N'', N'System_Notice_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'支付方式编辑', N'', 1, N'FlowPage', 0, 9, 19, 1, N'', N'System_Payment_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'搜索关键字编辑', N'', 1, N'FlowPage', 0, 9, 20, 1, N'', N'System_SearchKey_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'权限管理', N'', 10, N'MenuPage', 0, 10, 0, 0, N'', N'') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'我的桌面', N'', 1, N'MenuPage', 0, 10, 1, 0, N'', N'Tool_AdminDesktop_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'操作日志管理', N'', 2, N'MenuPage', 0, 10, 2, 0, N'', N'Tool_AdminLog_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'管理员角色管理', N'', 3, N'MenuPage', 0, 10, 3, 0, N'', N'Tool_AdminRole_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'管理员管理', N'', 4, N'MenuPage', 0, 10, 4, 0, N'', N'Tool_Admin_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'修改密码', N'', 5, N'MenuPage', 0, 10, 5, 0, N'', N'Tool_ChangePassword_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'部门管理', N'', 6, N'MenuPage', 0, 10, 6, 0, N'', N'Tool_Department_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'部门管理员管理', N'', 7, N'MenuPage', 0, 10, 7, 0, N'', N'Tool_DeptAdmin_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'客服代码', N'', 8, N'MenuPage', 0, 10, 8, 0, N'', N'Tool_Kft_CreateCode.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'控件权限管理', N'', 9, N'MenuPage', 0, 10, 9, 0, N'', N'Tool_PageControlPower_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'页面控件管理', N'', 10, N'MenuPage', 0, 10, 10, 0, N'', N'Tool_PageControl_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'页面帮助管理', N'', 11, N'MenuPage', 0, 10, 11, 0, N'', N'Tool_PageHelp_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'页面权限管理', N'', 12, N'MenuPage', 0, 10, 12, 0, N'', N'Tool_PagePower_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'页面管理', N'', 13, N'MenuPage', 0, 10, 13, 0, N'', N'Tool_Page_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'角色管理', N'', 14, N'MenuPage', 0, 10, 14, 0, N'', N'Tool_Role_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'登录', N'', 1, N'FlowPage', 0, 10, 1, 1, N'', N'Login.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'顶部导航', N'', 2, N'FlowPage', 0, 10, 1, 2, N'', N'top.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'其他管理', N'', 11, N'MenuPage', 0, 11, 0, 0, N'', N'') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'广告分类管理', N'', 1, N'MenuPage', 0, 11, 1, 0, N'', N'Advertisement_AdsCategory_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'广告管理', N'', 2, N'MenuPage', 0, 11, 2, 0, N'', N'Advertisement_Ads_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'IP黑名单管理', N'', 3, N'MenuPage', 0, 11, 3, 0, N'', N'Other_BlackIP_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'菜单分类管理', N'', 4, N'MenuPage', 0, 11, 4, 0, N'', N'Other_MenuCategory_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'菜单管理', N'', 5, N'MenuPage', 0, 11, 5, 0, N'', N'Other_Menu_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'在线客服管理', N'', 6, N'MenuPage', 0, 11, 6, 0, N'', N'Other_OnlineTool_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'空间占用', N'', 7, N'MenuPage', 0, 11, 7, 0, N'', N'Other_Space_View.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'投票管理', N'', 8, N'MenuPage', 0, 11, 8, 0, N'', N'Other_Vote_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'站内消息管理', N'', 9, N'MenuPage', 0, 11, 9, 0, N'', N'Others_Msg_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'图片分类管理', N'', 10, N'MenuPage', 0, 11, 10, 0, N'', N'Picture_Category_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'电话记录管理', N'', 11, N'MenuPage', 0, 11, 11, 0, N'', N'TelphoneRecord_TelRecord_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'广告分类管理对话框', N'', 1, N'FlowPage', 0, 11, 1, 1, N'', N'Advertisement_AdsCategory_Manage_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'广告分类编辑', N'', 2, N'FlowPage', 0, 11, 1, 2, N'', N'Advertisement_AdsCategory_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'广告编辑', N'', 1, N'FlowPage', 0, 11, 2, 1, N'', N'Advertisement_Ads_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'广告编辑预览', N'', 2, N'FlowPage', 0, 11, 2, 2, N'', N'Advertisement_Ads_Operate_DialogView.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'IP黑名单编辑', N'', 1, N'FlowPage', 0, 11, 3, 1, N'', N'Other_BlackIP_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'在线客服编辑', N'', 1, N'FlowPage', 0, 11, 6, 1, N'', N'Other_OnlineTool_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'投票编辑', N'', 1, N'FlowPage', 0, 11, 8, 1, N'', N'Other_Vote_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'站内消息编辑', N'', 1, N'FlowPage', 0, 11, 9, 1, N'', N'Others_Msg_Operate.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'图片管理', N'', 1, N'FlowPage', 0, 11, 10, 1, N'', N'Picture_Picture_Manage.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'选择对话框', N'', 2, N'FlowPage', 0, 11, 10, 2, N'', N'Picture_Select_Dialog.aspx') 
INSERT INTO [dbo].[Web_Page] ([Name], [Ico], [OrderID], [CategoryCode], [IsDel], [FirstID], [SecondID], [ThirdID], [Description], [FilePath]) VALUES (N'电话记录编辑', N'', 1, N'FlowPage', 0, 11, 11, 1, N'', N'TelphoneRecord_TelRecord_Operate.aspx') 
INSERT INTO [dbo].[Web_PagePower] ([PageID], [RoleID]) SELECT [ID], 1 FROM [dbo].[Web_Page] 
INSERT INTO [dbo].[web_template] ([Name], [Path], [Src], [Author], [Number], [Version], [IsAct], [Date], [Size], [Type]) VALUES (N'默认模板', N'default', N'template/default/preview.jpg', N'BrineRio', N'001', N'1.0', 1, GETDATE(), N'', N'') 
INSERT INTO [dbo].[Web_UserGroup] ([ID], [Name], [Discount], [MinScore], [MaxScore], [Ico], [Level], [IsDefault], [Src], [IsShowPrice], [IsSpecial]) VALUES (1, N'普通会员', 100, 0, 999, N'', 1, 1, N'', 1, 0) 
INSERT INTO [dbo].[Web_UserGroup] ([ID], [Name], [Discount], [MinScore], [MaxScore], [Ico], [Level], [IsDefault], [Src], [IsShowPrice], [IsSpecial]) VALUES (2, N'高级会员', 95, 1000, 999999, N'', 2, 0, N'', 1, 0) 
INSERT INTO [dbo].[Web_InfoUrTyle] ([Tyle], [IsOk], [InfoCont]) VALUES (2, 0, N'您的密码已修改') 
INSERT INTO [dbo].[Web_InfoUrTyle] ([Tyle], [IsOk], [InfoCont]) VALUES (5, 0, N'您已用会员卡支付订单') 
INSERT INTO [dbo].[Web_InfoUrTyle] ([Tyle], [IsOk], [InfoCont]) VALUES (18, 0, N'您的电子邮件已修改') 
INSERT INTO [dbo].[Web_Info] ([byname], [title], [Content], [OrderID], [Category]) VALUES (N'about', N'关于我们', N'<p>本店是一家网上商城，所售商品均为正品，支持在线支付和上门自提。</p>', 2, 0) 
INSERT INTO [dbo].[Web_Info] ([byname], [title], [Content], [OrderID], [Category]) VALUES (N'contact', N'联系我们', N'<p>客服电话：400-000-0000（每天 9:00-18:00）<br />电子邮件：service@example.com</p>', 1, 0) 
INSERT INTO [dbo].[Web_LanguageType] ([LangType], [LanguageName], [TemplateName], [Rate], [IsDefault]) VALUES (N'cn', N'简体中文', N'default', 1, 1) 
INSERT INTO [dbo].[Web_EmailCategory] ([name], [Description]) VALUES (N'会员邮件', N'会员相关的邮件') 
INSERT INTO [dbo].[Web_EmailCategory] ([name], [Description]) VALUES (N'订单邮件', N'订单相关的邮件') 
INSERT INTO [dbo].[Web_EmailCategory] ([name], [Description]) VALUES (N'系统邮件', N'其他系统邮件') 
INSERT INTO [dbo].[Web_EmailConfig] ([Smtp], [SendType], [Port], [Name], [LoginID], [LoginPass], [RevertEmail], [Code], [IsDel], [IsUsed], [Serer]) VALUES (N'127.0.0.1', N'NetMail', 25, N'shop@example.com', N'shop@example.com', N'', N'shop@example.com', N'utf-8', 0, 1, N'') 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'注册成功通知', N'{Web_User.Name}，您好！欢迎您注册成为本店会员。', N'注册成功通知', 1, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'邮箱修改通知', N'{Web_User.Name}，您好！您的邮箱已修改为 {Web_User.Email}。', N'邮箱修改通知', 1, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'好友推荐商品', N'您的好友 {Mail.FromName} 向您推荐了一件商品：{Web_Product.Name}。留言：{Mail.Message}', N'好友推荐商品', 3, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'找回密码', N'{Web_User.Name}，您好！您的新密码是：{Mail.Password}。', N'找回密码', 1, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'订单提交成功', N'您的订单 {Web_Order.Number} 已提交，我们会尽快处理。', N'订单提交成功', 2, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'订单已付款', N'您的订单 {Web_Order.Number} 已付款。', N'订单已付款', 2, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'订单已发货', N'您的订单 {Web_Order.Number} 已发货，请注意查收。', N'订单已发货', 2, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'订单已完成', N'您的订单 {Web_Order.Number} 已完成，感谢您的惠顾。', N'订单已完成', 2, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'订阅确认', N'感谢您订阅本店资讯。', N'订阅确认', 3, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'虚拟卡发货', N'您购买的虚拟卡：卡号 {Mail.CardNumber}，密码 {Mail.CardPassword}。', N'虚拟卡发货', 2, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'订单已取消', N'您的订单 {Web_Order.Number} 已取消。', N'订单已取消', 2, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'会员卡支付通知', N'您的订单 {Web_Order.Number} 已用会员卡支付。', N'会员卡支付通知', 2, 1) 
INSERT INTO [dbo].[Web_EmailContent] ([Title], [Content], [Description], [EmailCategoryID], [IsAct]) VALUES (N'到货通知', N'您登记的商品 {Web_Product.Name} 已到货。', N'到货通知', 3, 1) 
INSERT INTO [dbo].[Web_EmailVariableTable] ([Name], [Description], [CanDel], [OrderID]) VALUES (N'Web_User', N'会员信息', 0, 1) 
INSERT INTO [dbo].[Web_EmailVariableTable] ([Name], [Description], [CanDel], [OrderID]) VALUES (N'Web_Order', N'订单信息', 0, 2) 
INSERT INTO [dbo].[Web_EmailVariableField] ([Name], [Descripation], [EmailVariableTableID], [OrderID], [CanDel]) VALUES (N'Name', N'会员名', 1, 1, 0) 
INSERT INTO [dbo].[Web_EmailVariableField] ([Name], [Descripation], [EmailVariableTableID], [OrderID], [CanDel]) VALUES (N'Email', N'邮箱', 1, 2, 0) 
INSERT INTO [dbo].[Web_EmailVariableField] ([Name], [Descripation], [EmailVariableTableID], [OrderID], [CanDel]) VALUES (N'TrueName', N'真实姓名', 1, 3, 0) 
INSERT INTO [dbo].[Web_EmailVariableField] ([Name], [Descripation], [EmailVariableTableID], [OrderID], [CanDel]) VALUES (N'Number', N'订单号', 2, 4, 0) 
INSERT INTO [dbo].[Web_EmailVariableField] ([Name], [Descripation], [EmailVariableTableID], [OrderID], [CanDel]) VALUES (N'Price', N'订单金额', 2, 5, 0) 
INSERT INTO [dbo].[Web_EmailVariableField] ([Name], [Descripation], [EmailVariableTableID], [OrderID], [CanDel]) VALUES (N'ReceiveName', N'收货人', 2, 6, 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'页面分类', N'PageCategory', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'菜单页面', N'MenuPage', 1, N'PageCategory', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'流程页面', N'FlowPage', 2, N'PageCategory', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'搜索类型', N'SearchType', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'商品搜索', N'0', 1, N'SearchType', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'文章搜索', N'1', 2, N'SearchType', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'订阅状态', N'SubscriptionStatus', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'未确认', N'0', 1, N'SubscriptionStatus', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'已确认', N'1', 2, N'SubscriptionStatus', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'留言类型', N'lylx', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'商品咨询', N'1', 1, N'lylx', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'售后服务', N'2', 2, N'lylx', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'投诉建议', N'3', 3, N'lylx', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'邮件编码', N'EmailCode', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'简体中文（GB2312）', N'gb2312', 1, N'EmailCode', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'国际编码（UTF-8）', N'utf-8', 2, N'EmailCode', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'邮件发送方式', N'fsfs', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'NetMail 组件', N'NetMail', 1, N'fsfs', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'JMail 组件', N'Jmail', 2, N'fsfs', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'群发对象', N'SendObject', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'会员', N'0', 1, N'SendObject', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'邮件组', N'1', 2, N'SendObject', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'会员组', N'2', 3, N'SendObject', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'下单会员', N'3', 4, N'SendObject', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'更新频率', N'Refer', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'随时', N'always', 1, N'Refer', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'每小时', N'hourly', 2, N'Refer', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'每天', N'daily', 3, N'Refer', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'每周', N'weekly', 4, N'Refer', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'每月', N'monthly', 5, N'Refer', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'每年', N'yearly', 6, N'Refer', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'从不', N'never', 7, N'Refer', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'访问模式', N'SiteMode', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'动态模式', N'aspx', 1, N'SiteMode', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'静态模式', N'html', 2, N'SiteMode', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'伪静态模式', N'rewrite', 3, N'SiteMode', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'性别', N'Sex', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'保密', N'0', 1, N'Sex', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'男', N'1', 2, N'Sex', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'女', N'2', 3, N'Sex', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'处理状态', N'TelRecordStatus', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'未处理', N'0', 1, N'TelRecordStatus', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'处理中', N'1', 2, N'TelRecordStatus', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'已处理', N'2', 3, N'TelRecordStatus', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'延期时间', N'UserCardOverTime', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'一个月', N'1', 1, N'UserCardOverTime', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'三个月', N'3', 2, N'UserCardOverTime', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'六个月', N'6', 3, N'UserCardOverTime', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'一年', N'12', 4, N'UserCardOverTime', 0) 
INSERT INTO [dbo].[Web_MenuCategory] ([Name], [Code], [Remark], [IsDel]) VALUES (N'客服类型', N'OnlineTool', N'', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'QQ', N'qq', 1, N'OnlineTool', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'MSN', N'msn', 2, N'OnlineTool', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'旺旺', N'ww', 3, N'OnlineTool', 0) 
INSERT INTO [dbo].[Web_Menu] ([Name], [Code], [Orderid], [MenuCategoryCode], [IsDel]) VALUES (N'Skype', N'skype', 4, N'OnlineTool', 0) 
INSERT INTO [dbo].[Web_OrderStatus] ([ID], [Name], [OrderID], [IsCODOrderID]) VALUES (0, N'等待处理', 1, 1) 
INSERT INTO [dbo].[Web_OrderStatus] ([ID], [Name], [OrderID], [IsCODOrderID]) VALUES (1, N'已付款', 2, 5) 
INSERT INTO [dbo].[Web_OrderStatus] ([ID], [Name], [OrderID], [IsCODOrderID]) VALUES (2, N'已确认', 3, 2) 
INSERT INTO [dbo].[Web_OrderStatus] ([ID], [Name], [OrderID], [IsCODOrderID]) VALUES (3, N'已发货', 4, 3) 
INSERT INTO [dbo].[Web_OrderStatus] ([ID], [Name], [OrderID], [IsCODOrderID]) VALUES (4, N'已收货', 5, 4) 
INSERT INTO [dbo].[Web_OrderStatus] ([ID], [Name], [OrderID], [IsCODOrderID]) VALUES (5, N'已完成', 6, 6) 
INSERT INTO [dbo].[Web_OrderStatus] ([ID], [Name], [OrderID], [IsCODOrderID]) VALUES (-2, N'已作废', 7, 7) 
INSERT INTO [dbo].[Web_OrderStatus] ([ID], [Name], [OrderID], [IsCODOrderID]) VALUES (-3, N'已取消', 8, 8) 
INSERT INTO [dbo].[Web_OrderStatus] ([ID], [Name], [OrderID], [IsCODOrderID]) VALUES (-4, N'已退款', 9, 9) 
INSERT INTO [dbo].[Web_Payment] ([DllName], [Name], [Description], [DefaultDescription], [IsACT], [Version], [Author], [QueryArray], [OrderID], [Src]) VALUES (N'TenpayNew', N'财付通在线支付', N'使用财付通在线支付。', N'使用财付通在线支付。', 1, N'V3.0', N'BrineRio Team', N'1900000109,0123456789abcdef,images/tenpay.gif', 1, N'') 
INSERT INTO [dbo].[Web_Delivery] ([DllName], [Name], [Description], [Freight], [IsCOD], [IsACT], [Version], [Author], [Expand], [OrderID], [Number]) VALUES (N'Self', N'上门自提', N'客户上门自提服务', 0, 1, 1, N'1.0.0', N'BrineRio Team', N'', 1, N'') 
INSERT INTO [dbo].[Web_DeliveryArea] ([DeliveryKey], [Name], [Description], [QueryArray], [OrderID]) VALUES (N'Self', N'全国', N'全国各地', N'', 1) 
INSERT INTO [dbo].[Web_DeliveryAreaList] ([AreaID], [DeliveryAreaID]) VALUES (0, 1) 
SET IDENTITY_INSERT [dbo].[Web_AttachmentCategory] ON 
INSERT INTO [dbo].[Web_AttachmentCategory] ([ID], [Name], [Description], [HeadID], [Level], [OrderID], [Family]) VALUES (13, N'文章附件', N'文章的附件', 0, 0, 13, N'') 
SET IDENTITY_INSERT [dbo].[Web_AttachmentCategory] OFF 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'北京', 0, 1, 1, N',') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'上海', 0, 1, 2, N',') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'广东省', 0, 1, 3, N',') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'浙江省', 0, 1, 4, N',') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'北京市', 1, 2, 5, N',1,') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'上海市', 2, 2, 6, N',2,') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'广州市', 3, 2, 7, N',3,') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'深圳市', 3, 2, 8, N',3,') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'杭州市', 4, 2, 9, N',4,') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'东城区', 5, 3, 10, N',1,5,') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'朝阳区', 5, 3, 11, N',1,5,') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'浦东新区', 6, 3, 12, N',2,6,') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'天河区', 7, 3, 13, N',3,7,') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'南山区', 8, 3, 14, N',3,8,') 
INSERT INTO [dbo].[Web_Area] ([Name], [HeadID], [Level], [OrderID], [Family]) VALUES (N'西湖区', 9, 3, 15, N',4,9,') 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'会员名', N'txtUID', N'会员名', 2, 0, N'', 1, 1, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'密码', N'txtPass01', N'密码', 2, 0, N'', 1, 2, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'确认密码', N'txtPass02', N'确认密码', 2, 0, N'', 1, 3, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'电子邮件', N'txtEmail', N'电子邮件', 2, 0, N'', 1, 4, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'真实姓名', N'txtTrueName', N'真实姓名', 0, 0, N'', 1, 5, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'身份证号', N'txtIdentityCard', N'身份证号', 0, 0, N'', 0, 6, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'推荐人', N'txtCommendUser', N'推荐人', 0, 0, N'', 1, 7, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'所在地区', N'txtAreaID', N'所在地区', 0, 0, N'', 1, 8, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'详细地址', N'txtAddress', N'详细地址', 0, 0, N'', 1, 9, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'联系电话', N'txtTelephone', N'联系电话', 0, 0, N'', 1, 10, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'QQ', N'txtQQ', N'QQ', 0, 0, N'', 1, 11, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'密码提示问题', N'txtQuestion', N'密码提示问题', 0, 1, N'我的生日是？|我母亲的名字？|我的小学名称？', 1, 12, 1) 
INSERT INTO [dbo].[Web_UserRegFields] ([FieldName], [keyword], [Description], [IsNeed], [InputType], [InputValue], [IsShow], [OrderID], [IsSystem]) VALUES (N'密码提示答案', N'txtAnswer', N'密码提示答案', 0, 0, N'', 1, 13, 1) 
INSERT INTO [dbo].[Web_AdsCategory] ([Name], [Description], [HeadID], [Level], [OrderID], [Family]) VALUES (N'首页广告', N'首页广告位', 0, 0, 1, N'') 
INSERT INTO [dbo].[Web_SubscriptionCategory] ([name], [Description]) VALUES (N'商城资讯', N'商城新品与活动') 
INSERT INTO [dbo].[Web_Unit] ([Code], [Name]) VALUES (N'jian', N'件') 
INSERT INTO [dbo].[Web_Unit] ([Code], [Name]) VALUES (N'ge', N'个') 
INSERT INTO [dbo].[Web_Unit] ([Code], [Name]) VALUES (N'tai', N'台') 
INSERT INTO [dbo].[Web_RuleCategory] ([Level], [Name]) VALUES (1, N'前缀') 
INSERT INTO [dbo].[Web_RuleCategory] ([Level], [Name]) VALUES (2, N'类别') 
INSERT INTO [dbo].[Web_BaseConfig] ([logo], [seotitle], [seokeywords], [seodescription]) VALUES (N'images/logo.gif', N'网上商城', N'网上商城', N'网上商城') 
