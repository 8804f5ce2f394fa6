namespace Resources
{
    /// <summary>
    /// 全局资源 Resource.resx 的强类型类（提示信息、下拉项文字等）
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resource
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resource()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new System.Resources.ResourceManager("Resources.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static string G(string name) { return ResourceManager.GetString(name, resourceCulture); }

        public static string AddStockSuccess { get { return G("AddStockSuccess"); } }
        public static string AddVitrualGoods { get { return G("AddVitrualGoods"); } }
        public static string ADDVritualCardFail { get { return G("ADDVritualCardFail"); } }
        public static string AdminAddScore { get { return G("AdminAddScore"); } }
        public static string AdminSubScore { get { return G("AdminSubScore"); } }
        public static string AllSpaceSize { get { return G("AllSpaceSize"); } }
        public static string AnExceptFileType { get { return G("AnExceptFileType"); } }
        public static string AnExceptXLSFileType { get { return G("AnExceptXLSFileType"); } }
        public static string ArticleRemarkError { get { return G("ArticleRemarkError"); } }
        public static string CanDel { get { return G("CanDel"); } }
        public static string CanNotDel { get { return G("CanNotDel"); } }
        public static string CanNotSelectBrand { get { return G("CanNotSelectBrand"); } }
        public static string CanntDeleteCurrentUser { get { return G("CanntDeleteCurrentUser"); } }
        public static string CategoryInfoLost { get { return G("CategoryInfoLost"); } }
        public static string CodeBig5 { get { return G("CodeBig5"); } }
        public static string CodeGb2312 { get { return G("CodeGb2312"); } }
        public static string CodeUTF8 { get { return G("CodeUTF8"); } }
        public static string CountMoreThenZero { get { return G("CountMoreThenZero"); } }
        public static string CreateByRandDate { get { return G("CreateByRandDate"); } }
        public static string CreateByRule { get { return G("CreateByRule"); } }
        public static string CreateGroupBuyError { get { return G("CreateGroupBuyError"); } }
        public static string CreateGroupBuyNoOrderSuccess { get { return G("CreateGroupBuyNoOrderSuccess"); } }
        public static string CreateGroupBuyOrderSuccess { get { return G("CreateGroupBuyOrderSuccess"); } }
        public static string CreateOrderError { get { return G("CreateOrderError"); } }
        public static string DealStatus0 { get { return G("DealStatus0"); } }
        public static string DealStatus1 { get { return G("DealStatus1"); } }
        public static string DealStatus2 { get { return G("DealStatus2"); } }
        public static string Default { get { return G("Default"); } }
        public static string DeleteCacheFolderFail { get { return G("DeleteCacheFolderFail"); } }
        public static string DeleteTplFolder { get { return G("DeleteTplFolder"); } }
        public static string DisEnableToEdit { get { return G("DisEnableToEdit"); } }
        public static string DistributeFail { get { return G("DistributeFail"); } }
        public static string DistributeStatus_0 { get { return G("DistributeStatus_0"); } }
        public static string DistributeStatus_1 { get { return G("DistributeStatus_1"); } }
        public static string DownloadTplPackage { get { return G("DownloadTplPackage"); } }
        public static string DropdownList_ALL { get { return G("DropdownList_ALL"); } }
        public static string EditByMulti { get { return G("EditByMulti"); } }
        public static string EditBySingle { get { return G("EditBySingle"); } }
        public static string EmailIsExist { get { return G("EmailIsExist"); } }
        public static string EmptyFileContent { get { return G("EmptyFileContent"); } }
        public static string EntityGoods { get { return G("EntityGoods"); } }
        public static string ErrMsgChangeOrderStatus_0 { get { return G("ErrMsgChangeOrderStatus_0"); } }
        public static string ErrMsgChangeOrderStatus_1 { get { return G("ErrMsgChangeOrderStatus_1"); } }
        public static string ErrMsgChangeOrderStatus_2 { get { return G("ErrMsgChangeOrderStatus_2"); } }
        public static string ErrMsgChangeOrderStatus_3 { get { return G("ErrMsgChangeOrderStatus_3"); } }
        public static string ErrMsgChangeOrderStatus_4 { get { return G("ErrMsgChangeOrderStatus_4"); } }
        public static string ErrPriceCardPassword { get { return G("ErrPriceCardPassword"); } }
        public static string FirstMenu { get { return G("FirstMenu"); } }
        public static string FromOrderIsNotExist { get { return G("FromOrderIsNotExist"); } }
        public static string FrozenDepositIsZero { get { return G("FrozenDepositIsZero"); } }
        public static string FrozenScoreIsZero { get { return G("FrozenScoreIsZero"); } }
        public static string GoOnADD { get { return G("GoOnADD"); } }
        public static string GoOnADDSeamCategory { get { return G("GoOnADDSeamCategory"); } }
        public static string GoOnEdit { get { return G("GoOnEdit"); } }
        public static string GoOnMultiUpload { get { return G("GoOnMultiUpload"); } }
        public static string GoOnViewOrder { get { return G("GoOnViewOrder"); } }
        public static string HasBeenSelectedGoodsAddToCart { get { return G("HasBeenSelectedGoodsAddToCart"); } }
        public static string ImageAddress { get { return G("ImageAddress"); } }
        public static string ImageLink { get { return G("ImageLink"); } }
        public static string ImageLocal { get { return G("ImageLocal"); } }
        public static string ImageName { get { return G("ImageName"); } }
        public static string ImageRemote { get { return G("ImageRemote"); } }
        public static string InputByHand { get { return G("InputByHand"); } }
        public static string InputBySelect { get { return G("InputBySelect"); } }
        public static string InStock { get { return G("InStock"); } }
        public static string InvalidShopCard { get { return G("InvalidShopCard"); } }
        public static string InvalidUserCard { get { return G("InvalidUserCard"); } }
        public static string IsActive_0 { get { return G("IsActive_0"); } }
        public static string IsActive_1 { get { return G("IsActive_1"); } }
        public static string IsDefault_0 { get { return G("IsDefault_0"); } }
        public static string IsDefault_1 { get { return G("IsDefault_1"); } }
        public static string IsDel_0 { get { return G("IsDel_0"); } }
        public static string IsDel_1 { get { return G("IsDel_1"); } }
        public static string IsDelNo { get { return G("IsDelNo"); } }
        public static string IsDelYes { get { return G("IsDelYes"); } }
        public static string IsDistribution_0 { get { return G("IsDistribution_0"); } }
        public static string IsDistribution_1 { get { return G("IsDistribution_1"); } }
        public static string IsHot { get { return G("IsHot"); } }
        public static string IsInt32 { get { return G("IsInt32"); } }
        public static string IsLock_0 { get { return G("IsLock_0"); } }
        public static string IsLock_1 { get { return G("IsLock_1"); } }
        public static string IsNew { get { return G("IsNew"); } }
        public static string IsOnSale { get { return G("IsOnSale"); } }
        public static string IsPass_0 { get { return G("IsPass_0"); } }
        public static string IsPass_1 { get { return G("IsPass_1"); } }
        public static string IsRechargeStatus_0 { get { return G("IsRechargeStatus_0"); } }
        public static string IsRechargeStatus_1 { get { return G("IsRechargeStatus_1"); } }
        public static string IsRecommend { get { return G("IsRecommend"); } }
        public static string IsRemark_0 { get { return G("IsRemark_0"); } }
        public static string IsRemark_1 { get { return G("IsRemark_1"); } }
        public static string IsSale_0 { get { return G("IsSale_0"); } }
        public static string IsSale_1 { get { return G("IsSale_1"); } }
        public static string IsSex_0 { get { return G("IsSex_0"); } }
        public static string IsSex_1 { get { return G("IsSex_1"); } }
        public static string IsSex_2 { get { return G("IsSex_2"); } }
        public static string IsShowNo { get { return G("IsShowNo"); } }
        public static string IsShowYes { get { return G("IsShowYes"); } }
        public static string IsSpecialOffer { get { return G("IsSpecialOffer"); } }
        public static string IsUsed_0 { get { return G("IsUsed_0"); } }
        public static string IsUsed_1 { get { return G("IsUsed_1"); } }
        public static string IsUsedNo { get { return G("IsUsedNo"); } }
        public static string IsUsedYes { get { return G("IsUsedYes"); } }
        public static string IsValidate_0 { get { return G("IsValidate_0"); } }
        public static string IsValidate_1 { get { return G("IsValidate_1"); } }
        public static string LoadTplSuccess { get { return G("LoadTplSuccess"); } }
        public static string MergeOrderSuccess { get { return G("MergeOrderSuccess"); } }
        public static string MinusPriceMoreThenZero { get { return G("MinusPriceMoreThenZero"); } }
        public static string MsgErr_Promotions_GroupBuy_Operate_01 { get { return G("MsgErr_Promotions_GroupBuy_Operate_01"); } }
        public static string MsgErr_Promotions_GroupBuy_Operate_02 { get { return G("MsgErr_Promotions_GroupBuy_Operate_02"); } }
        public static string MsgErr_Promotions_GroupBuy_Operate_03 { get { return G("MsgErr_Promotions_GroupBuy_Operate_03"); } }
        public static string MsgErr_Promotions_GroupBuy_Operate_04 { get { return G("MsgErr_Promotions_GroupBuy_Operate_04"); } }
        public static string MsgErr_Promotions_GroupBuy_Operate_05 { get { return G("MsgErr_Promotions_GroupBuy_Operate_05"); } }
        public static string MsgErrCreateCardFail_AllIsExits { get { return G("MsgErrCreateCardFail_AllIsExits"); } }
        public static string MsgErrCreateCardFail_SomeIsExits { get { return G("MsgErrCreateCardFail_SomeIsExits"); } }
        public static string MsgErrCreateCardSuccess { get { return G("MsgErrCreateCardSuccess"); } }
        public static string MsgErrCreateFail { get { return G("MsgErrCreateFail"); } }
        public static string MsgErrDeleteFail { get { return G("MsgErrDeleteFail"); } }
        public static string MsgErrDeletePriceCardFail { get { return G("MsgErrDeletePriceCardFail"); } }
        public static string MsgErrDeleteShopCardFail { get { return G("MsgErrDeleteShopCardFail"); } }
        public static string MsgErrInitFail { get { return G("MsgErrInitFail"); } }
        public static string MsgErrInitProductFail { get { return G("MsgErrInitProductFail"); } }
        public static string MsgErrInsertFail { get { return G("MsgErrInsertFail"); } }
        public static string MsgErrLockFail { get { return G("MsgErrLockFail"); } }
        public static string MsgErrOperateFail { get { return G("MsgErrOperateFail"); } }
        public static string MsgErrOutputFail { get { return G("MsgErrOutputFail"); } }
        public static string MsgErrPriceMaxMustNumber { get { return G("MsgErrPriceMaxMustNumber"); } }
        public static string MsgErrPriceMinMustNumber { get { return G("MsgErrPriceMinMustNumber"); } }
        public static string MsgErrScoreEnough { get { return G("MsgErrScoreEnough"); } }
        public static string MsgErrSearchFail { get { return G("MsgErrSearchFail"); } }
        public static string MsgErrThisPriceCardIsOverTime { get { return G("MsgErrThisPriceCardIsOverTime"); } }
        public static string MsgErrThisShopCardIsOverTime { get { return G("MsgErrThisShopCardIsOverTime"); } }
        public static string MsgErrUnLockFail { get { return G("MsgErrUnLockFail"); } }
        public static string MsgErrUpdateFail { get { return G("MsgErrUpdateFail"); } }
        public static string MsgPasswordErr { get { return G("MsgPasswordErr"); } }
        public static string MsgSafeCodeErr { get { return G("MsgSafeCodeErr"); } }
        public static string MsgUserIsDel { get { return G("MsgUserIsDel"); } }
        public static string MsgUserIsLock { get { return G("MsgUserIsLock"); } }
        public static string MsgUserNoExits { get { return G("MsgUserNoExits"); } }
        public static string MsgVerifyCodeErr { get { return G("MsgVerifyCodeErr"); } }
        public static string MustInput { get { return G("MustInput"); } }
        public static string NameCannotRepeat { get { return G("NameCannotRepeat"); } }
        public static string No { get { return G("No"); } }
        public static string NoActiveOrder { get { return G("NoActiveOrder"); } }
        public static string NoData { get { return G("NoData"); } }
        public static string NoGreetingCard { get { return G("NoGreetingCard"); } }
        public static string NonameUser { get { return G("NonameUser"); } }
        public static string NoProductPackage { get { return G("NoProductPackage"); } }
        public static string NotExpTime { get { return G("NotExpTime"); } }
        public static string NoUserInfomation { get { return G("NoUserInfomation"); } }
        public static string NumberCannotRepeat { get { return G("NumberCannotRepeat"); } }
        public static string OnlyDeleteFinishOrCancelOrder { get { return G("OnlyDeleteFinishOrCancelOrder"); } }
        public static string OperateSuccess { get { return G("OperateSuccess"); } }
        public static string OrderCookieAdd { get { return G("OrderCookieAdd"); } }
        public static string OrderCookieAddCart { get { return G("OrderCookieAddCart"); } }
        public static string OrderIDIsExist { get { return G("OrderIDIsExist"); } }
        public static string OrderMsgBuyCountMustInputNumber { get { return G("OrderMsgBuyCountMustInputNumber"); } }
        public static string OrderMustInvoice { get { return G("OrderMustInvoice"); } }
        public static string OrderMustNotInvoice { get { return G("OrderMustNotInvoice"); } }
        public static string OrderUserDataRow { get { return G("OrderUserDataRow"); } }
        public static string OrderUserHeadRow { get { return G("OrderUserHeadRow"); } }
        public static string OutStock { get { return G("OutStock"); } }
        public static string PasswordError { get { return G("PasswordError"); } }
        public static string PleaseInputCardPrice { get { return G("PleaseInputCardPrice"); } }
        public static string PleaseInputFrozenDeposit { get { return G("PleaseInputFrozenDeposit"); } }
        public static string PleaseInputFrozenScore { get { return G("PleaseInputFrozenScore"); } }
        public static string PleaseInputMemberPrice { get { return G("PleaseInputMemberPrice"); } }
        public static string PleaseInputOperateScore { get { return G("PleaseInputOperateScore"); } }
        public static string PleaseInputPassword { get { return G("PleaseInputPassword"); } }
        public static string PleaseInputVoteTitle { get { return G("PleaseInputVoteTitle"); } }
        public static string PleaseSelect { get { return G("PleaseSelect"); } }
        public static string PleaseSelectEmailSendType { get { return G("PleaseSelectEmailSendType"); } }
        public static string PleaseSelectInputType { get { return G("PleaseSelectInputType"); } }
        public static string PleaseSelectOrderNumber { get { return G("PleaseSelectOrderNumber"); } }
        public static string PleaseSelectOrderStatus { get { return G("PleaseSelectOrderStatus"); } }
        public static string PleaseSelectProduct { get { return G("PleaseSelectProduct"); } }
        public static string PleaseSelectProperty { get { return G("PleaseSelectProperty"); } }
        public static string PriceCard { get { return G("PriceCard"); } }
        public static string ProductName { get { return G("ProductName"); } }
        public static string ProductNumber { get { return G("ProductNumber"); } }
        public static string ProductSrcDetail { get { return G("ProductSrcDetail"); } }
        public static string RecordNotExist { get { return G("RecordNotExist"); } }
        public static string RelatedByCross { get { return G("RelatedByCross"); } }
        public static string RelatedBySingle { get { return G("RelatedBySingle"); } }
        public static string Return { get { return G("Return"); } }
        public static string ReturnList { get { return G("ReturnList"); } }
        public static string RoleCodeIsExits { get { return G("RoleCodeIsExits"); } }
        public static string RoleNameIsExits { get { return G("RoleNameIsExits"); } }
        public static string SaleStatus_0 { get { return G("SaleStatus_0"); } }
        public static string SaleStatus_1 { get { return G("SaleStatus_1"); } }
        public static string SecondMenu { get { return G("SecondMenu"); } }
        public static string SelectAll { get { return G("SelectAll"); } }
        public static string SelectByCategoryBrand { get { return G("SelectByCategoryBrand"); } }
        public static string SelectByMulti { get { return G("SelectByMulti"); } }
        public static string SelectByNumber { get { return G("SelectByNumber"); } }
        public static string SelectBySingle { get { return G("SelectBySingle"); } }
        public static string SelectedGoodsAddToCartSuccess { get { return G("SelectedGoodsAddToCartSuccess"); } }
        public static string SelectedGoodsIsExits { get { return G("SelectedGoodsIsExits"); } }
        public static string SelectImage { get { return G("SelectImage"); } }
        public static string SendMailSuccess { get { return G("SendMailSuccess"); } }
        public static string Sex_0 { get { return G("Sex_0"); } }
        public static string Sex_1 { get { return G("Sex_1"); } }
        public static string Sex_2 { get { return G("Sex_2"); } }
        public static string ShopCard { get { return G("ShopCard"); } }
        public static string StatusOfOfferLine { get { return G("StatusOfOfferLine"); } }
        public static string StatusOfOnLine { get { return G("StatusOfOnLine"); } }
        public static string StorageNotEnough { get { return G("StorageNotEnough"); } }
        public static string SystemError { get { return G("SystemError"); } }
        public static string ThisConditionIsExists { get { return G("ThisConditionIsExists"); } }
        public static string ThisGroupBuyCanNotEdit { get { return G("ThisGroupBuyCanNotEdit"); } }
        public static string ToOrderIsDiffUserToFromOrder { get { return G("ToOrderIsDiffUserToFromOrder"); } }
        public static string ToOrderIsNotExist { get { return G("ToOrderIsNotExist"); } }
        public static string ToOrderIsSeamToFromOrder { get { return G("ToOrderIsSeamToFromOrder"); } }
        public static string TypeImg { get { return G("TypeImg"); } }
        public static string TypeText { get { return G("TypeText"); } }
        public static string UnExceptFileType { get { return G("UnExceptFileType"); } }
        public static string UnIsHot { get { return G("UnIsHot"); } }
        public static string UnIsNew { get { return G("UnIsNew"); } }
        public static string UnIsOnSale { get { return G("UnIsOnSale"); } }
        public static string UnIsRecommend { get { return G("UnIsRecommend"); } }
        public static string UnIsSpecialOffer { get { return G("UnIsSpecialOffer"); } }
        public static string UnSupportDll { get { return G("UnSupportDll"); } }
        public static string UpdateGettingCardInfoError { get { return G("UpdateGettingCardInfoError"); } }
        public static string UpdateGettingCardInfoSuccess { get { return G("UpdateGettingCardInfoSuccess"); } }
        public static string UserCard { get { return G("UserCard"); } }
        public static string UserIsExist { get { return G("UserIsExist"); } }
        public static string UserIsNotExits { get { return G("UserIsNotExits"); } }
        public static string UserMsgPriceCardContent { get { return G("UserMsgPriceCardContent"); } }
        public static string UserMsgPriceCardTitle { get { return G("UserMsgPriceCardTitle"); } }
        public static string UserMsgShopCardContent { get { return G("UserMsgShopCardContent"); } }
        public static string UserMsgShopCardTitle { get { return G("UserMsgShopCardTitle"); } }
        public static string UserMsgUserCardContent { get { return G("UserMsgUserCardContent"); } }
        public static string UserMsgUserCardTitle { get { return G("UserMsgUserCardTitle"); } }
        public static string VirtualGoods { get { return G("VirtualGoods"); } }
        public static string WindowLocationSet { get { return G("WindowLocationSet"); } }
        public static string Yes { get { return G("Yes"); } }
    }
}
