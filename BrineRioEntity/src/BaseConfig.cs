/*
 * Holds site-wide settings as one object: site identity, order, review and registration switches,
 * mail triggers, and thumbnail and watermark options. It has no logic of its own; callers set the
 * properties and other code reads them. Each property typed BaseConfigNode has a null backing
 * field and a getter that returns a new default BaseConfigNode whenever that field is null, so
 * readers never get null from those properties. The thumbnail and watermark text settings use
 * fields that start as String.Empty. Every other string property is an auto-property that starts
 * as null. Amounts, rates and sizes such as OrderPrice_OrderPrice, ScoreToPricePrecent and
 * UseSorce_Precent are stored as text, and nothing here parses or range-checks them.
 */
using System;

namespace BrineRio.Entity
{
    public class BaseConfig
    {
        /// <summary>
        /// Sets nothing itself. Each node field starts null, each field-backed image and watermark
        /// string starts as String.Empty through its initialiser, and every auto-property, WebName
        /// among them, starts null.
        /// </summary>
        public BaseConfig()
        {
        }

        #region basicInfo 

        /// <summary>
        /// The auto-properties in this region have no fallback, so each reads null until assigned.
        /// Code that concatenates, trims or compares them must allow for null.
        /// </summary>
        public string WebName{ get; set; }

        public string WebUrl { get; set; }

        public string WebTitle { get; set; }

        public string Logo { get; set; }

        public string LogoUrl { get; set; }

        public string SiteKeywords { get; set; }

        public string SiteDescption { get; set; }

        public string SiteCopyRight { get; set; }

        /// <summary>
        /// Kept exactly as assigned; nothing here checks or normalises the text.
        /// </summary>
        public string Protocol { get; set; }

        /// <summary>
        /// Stays null until a node is assigned. The getter below hides that null from readers.
        /// </summary>
        private BaseConfigNode language = null;
        public BaseConfigNode Language
        {
            // While the field is null, each read builds a new BaseConfigNode and does not store
            // it. Two reads therefore return different objects, and changes made to a returned
            // default are lost on the next read. To keep a node, build it and assign it through
            // the setter; after that, the same object is returned on every read.
            get { return language == null ? new BaseConfigNode() : language; }
            // Accepts null. Assigning null brings the fallback back, so later reads again get a
            // new default node.
            set { language = value; }
        }

        private BaseConfigNode isClose = null;
        public BaseConfigNode IsClose
        {
            // Uses the same fallback as Language. If no node was ever assigned, callers get a
            // default node rather than null.
            get { return isClose == null ? new BaseConfigNode() : isClose; }
            set { isClose = value; }
        }

        /// <summary>
        /// This is a plain auto-property with no fallback, so it reads null until set, unlike the
        /// node settings around it.
        /// </summary>
        public string CloseContent { get; set; }

        /// <summary>
        /// Stored as text with no format check. Like ICPCard_File below it, it reads null until
        /// assigned.
        /// </summary>
        public string ICPCard_Number { get; set; }

        /// <summary>
        /// icp证照
        /// </summary>
        public string ICPCard_File { get; set; }

        #endregion

        #region orderSet

        /// <summary>
        /// Starts null. The getter turns that null into a new default node on each read and never
        /// writes it back here.
        /// </summary>
        private BaseConfigNode isOrderLogin = null;
        /// <summary>
        /// 游客能否下单
        /// </summary>
        public BaseConfigNode IsOrderLogin
        {
            // Same null-to-default fallback as Language. A node obtained while unset is a
            // throwaway copy, so configure this setting through the setter.
            get { return isOrderLogin == null ? new BaseConfigNode() : isOrderLogin; }
            set { isOrderLogin = value; }
        }

        /// <summary>
        /// Kept separate from isArticleReviewCheck, so the product and article review switches can
        /// differ.
        /// </summary>
        private BaseConfigNode isReviewCheck = null;
        /// <summary>
        /// 是否启用产品评论审核
        /// </summary>
        public BaseConfigNode IsReviewCheck
        {
            // Returns the stored node, or a new default one while the field is null.
            get { return isReviewCheck == null ? new BaseConfigNode() : isReviewCheck; }
            set { isReviewCheck = value; }
        }

        private BaseConfigNode isArticleReviewCheck = null;
        /// <summary>
        /// 文章评论审核
        /// </summary>
        public BaseConfigNode IsArticleReviewCheck
        {
            // Same pattern as IsReviewCheck. Each read while unset yields a distinct default
            // object.
            get { return isArticleReviewCheck == null ? new BaseConfigNode() : isArticleReviewCheck; }
            set { isArticleReviewCheck = value; }
        }

        private BaseConfigNode isNetbookCheck = null;
        /// <summary>
        /// 留言审核
        /// </summary>
        public BaseConfigNode IsNetbookCheck
        {
            // Same pattern; assigning null restores the default fallback.
            get { return isNetbookCheck == null ? new BaseConfigNode() : isNetbookCheck; }
            set { isNetbookCheck = value; }
        }

        /// <summary>
        /// Only this switch is a node. The OrderPrice_OrderPrice value declared after it is a
        /// string, so any numeric use must parse it and handle null or non-numeric text.
        /// </summary>
        private BaseConfigNode orderPrice_IsOrderScore = null;
        /// <summary>
        /// 用户能否使用订单运费 
        /// </summary>
        public BaseConfigNode OrderPrice_IsOrderScore
        {
            // Falls back to a new default node while unset, as the other node settings do.
            get { return orderPrice_IsOrderScore == null ? new BaseConfigNode() : orderPrice_IsOrderScore; }
            set { orderPrice_IsOrderScore = value; }
        }

        /// <summary>
        /// 满xx免运费
        /// </summary>
        public string OrderPrice_OrderPrice { get; set; }

        /// <summary>
        /// The bonus and rate values declared after this switch are all strings: IntroducerBonus,
        /// ScoreToPricePrecent, RegBonus and OrderTax. They reach callers unparsed, so null, empty
        /// or non-numeric text passes through unchanged.
        /// </summary>
        private BaseConfigNode scoreToPrice = null;
        /// <summary>
        /// 赠送积分规则开关 
        /// </summary>
        public BaseConfigNode ScoreToPrice
        {
            // Returns a new default node on each read until a node is assigned.
            get { return scoreToPrice == null ? new BaseConfigNode() : scoreToPrice; }
            set { scoreToPrice = value; }
        }

        /// <summary>
        /// 推荐人购物奖积分 
        /// </summary>
        public string IntroducerBonus { get; set; }
        /// <summary>
        /// 订单积分折换比率 
        /// </summary>
        public string ScoreToPricePrecent { get; set; }

        /// <summary>
        /// 注册会员赠送积分 
        /// </summary>
        public string RegBonus { get; set; }

        /// <summary>
        /// 获取订单最大税率 
        /// </summary>
        public string OrderTax { get; set; }

        /// <summary>
        /// 默认的商品图片 
        /// </summary>
        public string GoodsDefaultPicture { get; set; }
        /// <summary>
		/// 积分名称
		/// </summary>
		public string ConsumptionScoreName { get; set; }
        /// <summary>
        /// 点卡名称
        /// </summary>
        public string BuyCardName { get; set; }

        /// <summary>
        /// A size limit held as a BaseConfigNode rather than a number. How that node yields a size
        /// depends on BaseConfigNode itself.
        /// </summary>
        private BaseConfigNode uploadFileSize = null;
        /// <summary>
        /// 其它文件上传大小
        /// </summary>
        public BaseConfigNode UploadFileSize
        {
            // Same fallback as the other node settings. Reading it never returns null.
            get { return uploadFileSize == null ? new BaseConfigNode() : uploadFileSize; }
            set { uploadFileSize = value; }
        }

        /// <summary>
        /// Has the same fallback as every other node setting in this class.
        /// </summary>
        private BaseConfigNode reWriteState = null;
        public BaseConfigNode ReWriteState
        {
            // Returns the stored node, or a new default one while the field is null.
            get { return reWriteState == null ? new BaseConfigNode() : reWriteState; }
            set { reWriteState = value; }
        }


        /// <summary>
        /// Same null-field pattern. The field is only ever changed through the setter below.
        /// </summary>
        private BaseConfigNode buyState = null;
        /// <summary>
        /// 购买设置
        /// </summary>
        public BaseConfigNode BuyState
        {
            // A default node returned while unset is not kept, so later reads give another new
            // object.
            get { return buyState == null ? new BaseConfigNode() : buyState; }
            set { buyState = value; }
        }

        /// <summary>
        /// Each of the six SafeCode_ switches has its own field. Assigning one does not change the
        /// others, and each falls back to a default node on its own.
        /// </summary>
        private BaseConfigNode safeCode_Enable = null;
        /// <summary>
        /// V码启用设置
        /// </summary>
        public BaseConfigNode SafeCode_Enable
        {
            // Returns the stored node, or a new default one while unset.
            get { return safeCode_Enable == null ? new BaseConfigNode() : safeCode_Enable; }
            set { safeCode_Enable = value; }
        }

        private BaseConfigNode safeCode_ProductReview = null;
        /// <summary>
        /// V码产品评论开启
        /// </summary>
        public BaseConfigNode SafeCode_ProductReview
        {
            // Same fallback as SafeCode_Enable, read independently of it.
            get { return safeCode_ProductReview == null ? new BaseConfigNode() : safeCode_ProductReview; }
            set { safeCode_ProductReview = value; }
        }

        private BaseConfigNode safeCode_ArticleReview = null;
        /// <summary>
        /// V码文章评论开启
        /// </summary>
        public BaseConfigNode SafeCode_ArticleReview
        {
            // Same fallback; assigning null here restores the default for this switch only.
            get { return safeCode_ArticleReview == null ? new BaseConfigNode() : safeCode_ArticleReview; }
            set { safeCode_ArticleReview = value; }
        }

        private BaseConfigNode safeCode_Message = null;
        /// <summary>
        /// V码留言开启
        /// </summary>
        public BaseConfigNode SafeCode_Message
        {
            // Same per-switch fallback to a new default node.
            get { return safeCode_Message == null ? new BaseConfigNode() : safeCode_Message; }
            set { safeCode_Message = value; }
        }

        private BaseConfigNode safeCode_Login = null;
        /// <summary>
        /// v码登录开启
        /// </summary>
        public BaseConfigNode SafeCode_Login
        {
            // Same fallback to a new default node while the field is null.
            get { return safeCode_Login == null ? new BaseConfigNode() : safeCode_Login; }
            set { safeCode_Login = value; }
        }

        private BaseConfigNode safeCode_Reg = null;
        /// <summary>
        /// V码注册开启
        /// </summary>
        public BaseConfigNode SafeCode_Reg
        {
            // Same fallback. The SafeCode_Number setting declared after it is a plain string that
            // reads null until set.
            get { return safeCode_Reg == null ? new BaseConfigNode() : safeCode_Reg; }
            set { safeCode_Reg = value; }
        }

        /// <summary>
        /// 购买时默认为数量 
        /// </summary>
        public string SafeCode_Number { get; set; }

        /// <summary>
        /// No summary accompanies this setting, but it uses the same lazy default as the others.
        /// </summary>
        private BaseConfigNode canOutOfStock = null;
        public BaseConfigNode CanOutOfStock
        {
            // Returns a new default node on each read while unset.
            get { return canOutOfStock == null ? new BaseConfigNode() : canOutOfStock; }
            set { canOutOfStock = value; }
        }

        /// <summary>
        /// The matching CloseRegContent text is a plain auto-property and reads null until
        /// assigned.
        /// </summary>
        private BaseConfigNode canReg = null;
        /// <summary>
        /// 是否开放注册 
        /// </summary>
        public BaseConfigNode CanReg
        {
            // Same fallback to a new default node.
            get { return canReg == null ? new BaseConfigNode() : canReg; }
            set { canReg = value; }
        }

        /// <summary>
        /// 注册关闭原因 
        /// </summary>
        public string CloseRegContent { get; set; }

        /// <summary>
        /// Held as a node switch like the other registration settings.
        /// </summary>
        private BaseConfigNode sendEMail = null;
        /// <summary>
        /// 注册验证EMAIL 
        /// </summary>
        public BaseConfigNode SendEMail
        {
            // Returns the stored node or, while unset, a new default one.
            get { return sendEMail == null ? new BaseConfigNode() : sendEMail; }
            set { sendEMail = value; }
        }

        /// <summary>
        /// Independent of sendEMail; each switch has its own backing field.
        /// </summary>
        private BaseConfigNode returnAfterReg = null;
        /// <summary>
        /// 注册成功自动登陆 
        /// </summary>
        public BaseConfigNode ReturnAfterReg
        {
            // Same fallback pattern.
            get { return returnAfterReg == null ? new BaseConfigNode() : returnAfterReg; }
            set { returnAfterReg = value; }
        }

        /// <summary>
        /// Same null-field pattern as the other node settings.
        /// </summary>
        private BaseConfigNode canGetCard = null;
        /// <summary>
        /// 开启领点卡
        /// </summary>
        public BaseConfigNode CanGetCard
        {
            // Returns a new default node on each read until assigned.
            get { return canGetCard == null ? new BaseConfigNode() : canGetCard; }
            set { canGetCard = value; }
        }

        /// <summary>
        /// Stored separately from the other cart and order switches.
        /// </summary>
        private BaseConfigNode canSafeCart = null;
        /// <summary>
        /// 安全购物车开关 
        /// </summary>
        public BaseConfigNode CanSafeCart
        {
            // Same fallback pattern.
            get { return canSafeCart == null ? new BaseConfigNode() : canSafeCart; }
            set { canSafeCart = value; }
        }

        /// <summary>
        /// The Ticket_MinPrice amount declared further down is a separate string and is not tied to
        /// this switch in code.
        /// </summary>
        private BaseConfigNode canGetTickets = null;
        /// <summary>
        /// 抵用劵可用
        /// </summary>
        public BaseConfigNode CanGetTickets
        {
            // Same fallback to a new default node.
            get { return canGetTickets == null ? new BaseConfigNode() : canGetTickets; }
            set { canGetTickets = value; }
        }

        /// <summary>
        /// Only the on/off part is a node. UseSorce_MinPrice and UseSorce_Precent, declared after
        /// it, are strings, so any calculation must parse them first.
        /// </summary>
        private BaseConfigNode useSorce_Flag = null;
        /// <summary>
        /// 积分抵用开启
        /// </summary>
        public BaseConfigNode UseSorce_Flag
        {
            // Returns the stored node, or a new default one while unset.
            get { return useSorce_Flag == null ? new BaseConfigNode() : useSorce_Flag; }
            set { useSorce_Flag = value; }
        }

        /// <summary>
        /// 积分最小抵用金额
        /// </summary>
        public string UseSorce_MinPrice { get; set; }

        /// <summary>
        /// 积分抵用比率
        /// </summary>
        public string UseSorce_Precent { get; set; }

        /// <summary>
        /// Six WhenOrderOperate_ switches follow, each with its own field and its own fallback.
        /// Setting one leaves the rest at whatever they hold.
        /// </summary>
        private BaseConfigNode whenOrderOperate_OutOfStock = null;
        /// <summary>
        /// 缺货发送邮件
        /// </summary>
        public BaseConfigNode WhenOrderOperate_OutOfStock
        {
            // Returns the stored node, or a new default one while the field is null.
            get { return whenOrderOperate_OutOfStock == null ? new BaseConfigNode() : whenOrderOperate_OutOfStock; }
            set { whenOrderOperate_OutOfStock = value; }
        }

        private BaseConfigNode whenOrderOperate_Finish = null;
        /// <summary>
        /// 完成发送邮件 
        /// </summary>
        public BaseConfigNode WhenOrderOperate_Finish
        {
            // Same fallback as WhenOrderOperate_OutOfStock.
            get { return whenOrderOperate_Finish == null ? new BaseConfigNode() : whenOrderOperate_Finish; }
            set { whenOrderOperate_Finish = value; }
        }

        private BaseConfigNode whenOrderOperate_ConfimOK = null;
        /// <summary>
        /// 确认发送邮件 
        /// </summary>
        public BaseConfigNode WhenOrderOperate_ConfimOK
        {
            // Same fallback pattern.
            get { return whenOrderOperate_ConfimOK == null ? new BaseConfigNode() : whenOrderOperate_ConfimOK; }
            set { whenOrderOperate_ConfimOK = value; }
        }

        private BaseConfigNode whenOrderOperate_Shipments = null;
        /// <summary>
        /// 发货发送邮件 
        /// </summary>
        public BaseConfigNode WhenOrderOperate_Shipments
        {
            // Same fallback pattern.
            get { return whenOrderOperate_Shipments == null ? new BaseConfigNode() : whenOrderOperate_Shipments; }
            set { whenOrderOperate_Shipments = value; }
        }

        private BaseConfigNode whenOrderOperate_Cancel = null;
        /// <summary>
        /// 取消发送邮件 
        /// </summary>
        public BaseConfigNode WhenOrderOperate_Cancel
        {
            // Same fallback pattern.
            get { return whenOrderOperate_Cancel == null ? new BaseConfigNode() : whenOrderOperate_Cancel; }
            set { whenOrderOperate_Cancel = value; }
        }

        private BaseConfigNode whenOrderOperate_SetInvalid = null;
        /// <summary>
        /// 设为无效发送邮件 
        /// </summary>
        public BaseConfigNode WhenOrderOperate_SetInvalid
        {
            // The last of the six mail switches. Ticket_MinPrice, declared after it, is a plain
            // string with no fallback.
            get { return whenOrderOperate_SetInvalid == null ? new BaseConfigNode() : whenOrderOperate_SetInvalid; }
            set { whenOrderOperate_SetInvalid = value; }
        }

        /// <summary>
        /// 订单享受优惠券的最小订单金额
        /// </summary>
        public string Ticket_MinPrice { get; set; }

        /// <summary>
        /// Starts as String.Empty rather than null, so until set it reads as empty text, as do the
        /// other field-backed image and watermark strings. The setter still accepts null, and the
        /// getter then returns null.
        /// </summary>
        private string imageWidth = String.Empty;
        /// <summary>
        /// 缩略图的宽度
        /// </summary>
        public string Imagewidth
        {
            // Returns the field unchanged, with no trimming or numeric check. A value such as
            // "abc" is handed back as is.
            get { return imageWidth; }
            set { imageWidth = value; }
        }

        /// <summary>
        /// Same String.Empty start as imageWidth. Width and height are stored independently, and no
        /// aspect ratio is kept between them.
        /// </summary>
        private string imageHeigth = String.Empty;
        /// <summary>
        /// 缩略图高度
        /// </summary>
        public string ImageHeigth
        {
            // Plain pass-through of the stored text.
            get { return imageHeigth; }
            set { imageHeigth = value; }
        }

        /// <summary>
        /// Starts empty. The getter and setter do nothing beyond reading and writing the field.
        /// </summary>
        private string imageName = String.Empty;
        /// <summary>
        /// 缩略图的字符限制
        /// </summary>
        public string ImageName
        {
            get { return imageName; }
            set { imageName = value; }
        }

        /// <summary>
        /// Starts as String.Empty, separate from the thumbnail width above.
        /// </summary>
        private string imageWatermarkWidth = String.Empty;
        /// <summary>
        /// 水印的宽度
        /// </summary>
        public string ImageWatermarkWidth
        {
            get { return imageWatermarkWidth; }
            set { imageWatermarkWidth = value; }
        }

        /// <summary>
        /// Same empty-string start; the setter may still store null.
        /// </summary>
        private string imageWatermarkheight = String.Empty;
        /// <summary>
        /// 水印的高度
        /// </summary>
        public string ImageWatermarkheight
        {
            get { return imageWatermarkheight; }
            set { imageWatermarkheight = value; }
        }

        /// <summary>
        /// Held as text. Any numeric range must be enforced by the code that parses it.
        /// </summary>
        private string imageDegree = String.Empty;
        /// <summary>
        /// 水印的质量
        /// </summary>
        public string ImageDegree
        {
            get { return imageDegree; }
            set { imageDegree = value; }
        }

        /// <summary>
        /// Starts empty; the stored text is returned as is with no format check.
        /// </summary>
        private string imageColor = String.Empty;
        /// <summary>
        /// 图片遮盖层颜色 
        /// </summary>
        public string ImageColor
        {
            get { return imageColor; }
            set { imageColor = value; }
        }

        /// <summary>
        /// Unlike the string settings around it, this is a node with the null fallback. While unset
        /// it reads as a new default node, not as empty text.
        /// </summary>
        private BaseConfigNode imageType = null;
        /// <summary>
        /// 生成图所需要的类型 
        /// </summary>
        public BaseConfigNode ImageType
        {
            // Returns the stored node, or a new default one while the field is null.
            get { return imageType == null ? new BaseConfigNode() : imageType; }
            set { imageType = value; }
        }

        /// <summary>
        /// Starts as String.Empty, separate from the thumbnail width fields above.
        /// </summary>
        private string writingImageWidth = String.Empty;
        /// <summary>
        ///  水印输出的宽度 
        /// </summary>
        public string WritingImageWidth
        {
            get { return writingImageWidth; }
            set { writingImageWidth = value; }
        }

        /// <summary>
        /// Same empty-string start and plain pass-through.
        /// </summary>
        private string writingImageheigth = String.Empty;
        /// <summary>
        /// 水印输出的高度 
        /// </summary>
        public string WritingImageheigth
        {
            get { return writingImageheigth; }
            set { writingImageheigth = value; }
        }

        /// <summary>
        /// Stored and returned unchanged.
        /// </summary>
        private string writingImagename = String.Empty;
        /// <summary>
        /// 水印图的名称 
        /// </summary>
        public string WritingImagename
        {
            get { return writingImagename; }
            set { writingImagename = value; }
        }

        /// <summary>
        /// Starts empty, so unset watermark text reads "" rather than null.
        /// </summary>
        private string writingText = String.Empty;
        /// <summary>
        /// 水印文字 
        /// </summary>
        public string WritingText
        {
            get { return writingText; }
            set { writingText = value; }
        }

        /// <summary>
        /// A font size kept as text, so callers must parse it and handle empty or non-numeric
        /// values.
        /// </summary>
        private string writingFontSize = String.Empty;
        /// <summary>
        /// 水印字体大小 
        /// </summary>
        public string WritingFontSize
        {
            get { return writingFontSize; }
            set { writingFontSize = value; }
        }


        /// <summary>
        /// Separate from imageColor; the two colour settings are stored independently.
        /// </summary>
        private string writingImageColor = String.Empty;
        /// <summary>
        /// 水印文字颜色 
        /// </summary>
        public string WritingImageColor
        {
            get { return writingImageColor; }
            set { writingImageColor = value; }
        }

        /// <summary>
        /// A node with the same lazy default as ImageType, unlike the watermark strings around it.
        /// </summary>
        private BaseConfigNode writingType = null;
        /// <summary>
        /// 生成水印所需要的类型 
        /// </summary>
        public BaseConfigNode WritingType
        {
            // Returns a new default node on each read while unset.
            get { return writingType == null ? new BaseConfigNode() : writingType; }
            set { writingType = value; }
        }

        /// <summary>
        /// Starts as String.Empty and returns the stored text unchanged.
        /// </summary>
        private string writingfont = String.Empty;
        /// <summary>
        /// 水印文字的字体 
        /// </summary>
        public string Writingfont
        {
            get { return writingfont; }
            set { writingfont = value; }
        }


        /// <summary>
        /// An auto-property, so it reads null until set, unlike the field-backed strings above that
        /// start empty.
        /// </summary>
        public string JsContent { get; set; }

        /// <summary>
        /// 欢迎信息
        /// </summary>
        public string WelcomeText { get; set; }



        #region 一些启用选项
        /// <summary>
        /// Sits in its own nested region but follows the same null-field pattern as every other
        /// node setting.
        /// </summary>
        private BaseConfigNode byStockTiming = null;
        /// <summary>
        /// 积分购商品抵用开启 
        /// </summary>
        public BaseConfigNode ByStockTiming
        {
            // Returns the stored node, or a new default one while the field is null.
            get { return byStockTiming == null ? new BaseConfigNode() : byStockTiming; }
            set { byStockTiming = value; }
        }
        #endregion

        #endregion
    }
}
