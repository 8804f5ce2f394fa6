/*
 * Implements part of the MS SQL data provider. Each method builds SQL text by joining its
 * arguments into the statement and passes it to DbHelper, which returns a DataTable for reads, a
 * row count for writes, or a single value from ExecuteString. The methods cover several areas: the
 * user's order info row, virtual card stock and sales kept in step with the Store counts in
 * Web_TrueProduct, company info articles and the templates in Web_InfoUrTyle, lookups by order
 * number or record id, recharge and mobile-send queues, and loading BaseConfig.xml into a
 * BaseConfig object. The only shared state the shown methods touch is strFilePath, which
 * ReadBaseConfig sets before it loads the file. Ids that are placed without quotes must already be
 * valid SQL number text, and several writes send two statements in one batch.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Xml;
using System.IO;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Config.Provider;
using BrineRio.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace BrineRio.Data.MsSql
{
    /// <summary>
    /// MsSql的数据访问接口实现
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region 获取及更新订单相关信息

        /// <summary>
        /// 清除用户购物车中的配送方式及所需费用
        /// </summary>
        /// <param name="username">用户名</param>
        public int ClearUserOrderInfo(string username)
        {
            // Clears Delivery to an empty string and Fee to 0 on the user's row. Single quotes in
            // the name are doubled first, so O'Neil is sent as 'O''Neil' and still matches. A null
            // username throws at Replace before any SQL is sent.
            return DbHelper.ExecuteNonQuery("UPDATE Web_UserOrderInfo SET Delivery='',Fee=0 WHERE UserName='" + username.Replace("'", "''") + "'");
        }

        /// <summary>
        /// 更新用户订单配送费用信息
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="fee">配送费用</param>
        public int UpdateUserOrderFee(string username, string fee)
        {
            // The fee goes in as quoted text, so SQL Server converts it to the Fee column's type.
            // A value that does not convert makes the statement fail.
            string sql = "UPDATE Web_UserOrderInfo SET Fee='" + fee + "' WHERE UserName='" + username + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 更新用户订单发票信息
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="price">发票金额</param>
        public int UpdateUserOrderInvPrice(string username, string price)
        {
            // Follows the same pattern as UpdateUserOrderFee but writes InvoicePrice. The price
            // text is converted by the server.
            string sql = "UPDATE Web_UserOrderInfo SET InvoicePrice='" + price + "' WHERE UserName='" + username + "'";
            return DbHelper.ExecuteNonQuery(sql);
        }

        #endregion
        #region 虚拟卡券管理

        public virtual DataTable GetVirtualCard(string productid)
        {
            // The LEFT JOIN keeps cards whose product row no longer exists; for those, ISNULL
            // turns productname into '' and isvirtual is null. WHERE 1=1 lets the optional filter
            // below start with AND.
            string sql = "SELECT p.*,ISNULL(c.name,'') AS productname, c.isvirtual FROM Web_VirtualCard p LEFT JOIN web_product c ON c.id=p.productid WHERE 1=1 ";
            // An empty productid skips the filter and returns every card. Any other value is added
            // without quotes, so it must be numeric text such as "12".
            if (productid != "")
            {
                sql += " AND p.productid=" + productid;
            }
            // Sorting by id DESC puts the most recently inserted cards first.
            sql += " ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable GetVirtualCardUnSold(string productid)
        {
            // Only cards with IsSold = 0 are returned. Once UpdateVirtualCardStatus writes a
            // nonzero IsSold, the card drops out of this list.
            string sql = "SELECT p.*,ISNULL(c.name,'') AS productname, c.isvirtual FROM Web_VirtualCard p LEFT JOIN web_product c ON c.id=p.productid WHERE 1=1 AND p.IsSold = 0";
            // Unlike GetVirtualCard there is no empty-string branch, so productid must be a
            // non-empty number here.
            sql += " AND p.productid=" + productid;
            sql += " ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable GetVirtualCardById(string id)
        {
            // The id is added unquoted. An id that matches nothing returns an empty table.
            string sql = "SELECT * FROM Web_VirtualCard WHERE id=" + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual int InsertVirtualCard(VirtualCard info)
        {
            // The card is inserted first, and then its product's Store in Web_TrueProduct is
            // raised by one in the same batch. Each new card adds one unit of stock.
            string sql = "INSERT INTO web_virtualcard(ProductID,Number,Password,IsSold,PrivateKey,Date) VALUES('" + info.ProductID + "','" + info.Number + "','" + info.Password + "','" + info.IsSold + "','" + info.PrivateKey + "','" + info.Date + "');";
            sql += "UPDATE Web_TrueProduct SET Store=Store+1 WHERE ProductId=" + info.ProductID;
            return DbHelper.ExecuteNonQuery(sql);
        }

        //编辑单条信息
        public virtual int EditVirtualCard(VirtualCard info, string id)
        {
            // Only ProductID, Number, Password and PrivateKey are changed, so the sale fields
            // OrderNumber, SoldDate and IsSold are left as they were.
            string sql = "UPDATE Web_VirtualCard SET ProductID='" + info.ProductID + "',Number='" + info.Number + "',Password='" + info.Password + "',PrivateKey='" + info.PrivateKey + "' WHERE id=" + id + ";";
            // Store is reset to Web_Product.Storage for the card's current product rather than
            // adjusted by one. If the edit moved the card to another product, only that new
            // product's Store is recomputed.
            sql += "UPDATE Web_TrueProduct SET Store = (SELECT Storage FROM Web_Product WHERE ID=" + info.ProductID + ") WHERE ProductID=" + info.ProductID;
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="ids">用“,”分隔开的记录编号</param>
        public virtual int DeleteVirtualCard(string ids)
        {
            // ToIdList turns the comma-separated ids into the IN list. The issold=0 condition
            // means sold cards are never removed: with ids "3,7" where card 7 is sold, only card 3
            // is deleted.
            string sql = "DELETE FROM web_virtualcard WHERE ID IN(" + ToIdList(ids) + ") AND issold=0;";
            // This second statement copies Storage into Store for every product that has a
            // Web_TrueProduct row, not only the products whose cards were deleted.
            sql += "UPDATE Web_TrueProduct SET Store = p.Storage FROM Web_TrueProduct t, Web_Product p WHERE t.ProductId = p.Id";
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 虚拟卡券产品成交
        /// <summary>
        /// 根据搜索条件返回虚拟卡券信息
        /// </summary>
        /// <param name="cardnum">虚拟卡券</param>
        /// <param name="ordernum">订单号</param>
        /// <param name="productname">产品名称</param>
        public virtual DataTable GetVirtualCardSearch(string cardnum, string ordernum, string productname)
        {
            // WHERE 1=1 lets each optional filter below be added with AND. When both filters are
            // empty, every card is returned, newest first.
            string sql = "SELECT p.*,ISNULL(c.name,'') AS productname FROM Web_VirtualCard p LEFT JOIN web_product c ON c.id=p.productid WHERE 1=1 ";
            if (ordernum != "")
            {
                // The order number is a substring match, so "123" also finds "A1234".
                sql = sql + " AND p.OrderNumber LIKE '%" + ordernum + "%'";
            }
            if (productname != "")
            {
                // The product name is matched through a subquery on Web_Product. A card is
                // returned if its product's name contains the text anywhere.
                sql = sql + " AND p.productid IN(SELECT id FROM Web_Product WHERE Name LIKE '%" + productname + "%')";
            }
            sql = sql + " ORDER BY p.id DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 根据虚拟卡券更新销售及订单信息
        /// </summary>
        public virtual int UpdateVirtualCardStatus(VirtualCard info)
        {
            // Writes the three sale fields for the card's ID. A nonzero IsSold here is what later
            // keeps the card out of GetVirtualCardUnSold and out of deletion by DeleteVirtualCard.
            string sql = "UPDATE Web_VirtualCard SET OrderNumber='" + info.OrderNumber + "',SoldDate='" + info.SoldDate + "',IsSold='" + info.IsSold + "' WHERE id=" + info.ID;
            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 虚拟卡券发货邮件
        public virtual DataTable GetVirtualByIDForMail(string id)
        {
            // The card's ordernumber is joined to Web_Order.number to get the buyer's email, name
            // and order date, and the product is joined for its name. Both joins are LEFT JOINs,
            // so a card with no order still returns a row, with those columns null.
            string sql = "SELECT p.*,c.date AS BuyDate,e.Name AS ProductName,c.sendemail AS Email,c.sendname AS TrueName FROM Web_VirtualCard p LEFT JOIN Web_Order c    ON p.ordernumber = c.number LEFT JOIN Web_Product e    ON p.productid=e.id WHERE p.id=" + id;
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 公司简介

        public virtual DataTable GetInfo()
        {
            // Sorting by OrderID DESC puts the entry with the highest sort number first.
            string sql = "SELECT * FROM Web_Info ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual int DeleteInfo(string ids)
        {
            // ids is a comma list placed directly into IN, for example "4,9". An empty string
            // gives "IN()", which SQL Server rejects.
            string sql = "DELETE FROM web_Info WHERE id IN(" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        public virtual DataTable GetInfoSearch(string txtTitle)
        {
            // WHERE 1=1 lets the optional title filter start with AND. An empty txtTitle returns
            // every entry.
            string sql = "SELECT * FROM Web_Info WHERE 1=1 ";
            if (txtTitle != "")
            {
                // The title is a substring match, with quotes doubled. Results are sorted by id
                // here, not by OrderID as in GetInfo.
                sql = sql + " AND title LIKE '%" + txtTitle.Replace("'", "''") + "%'";
            }
            sql = sql + " ORDER BY id DESC ";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual int InsertInfo(Info info)
        {
            // OrderID is written as quoted text and converted by the server to the column's type.
            string sql = "INSERT INTO Web_Info(Title, Content, OrderID,ByName,Category) VALUES ('" + info.Title + "','" + info.Content + "','" + info.OrderID + "','" + info.ByName + "','" + info.Category + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        public virtual int EditInfo(Info info, string id)
        {
            // All five fields are overwritten for the given id, so any field left empty in info is
            // stored as empty.
            string sql = "UPDATE Web_Info SET Title = '" + info.Title + "', Content = '" + info.Content + "', OrderID = '" + info.OrderID + "',ByName = '" + info.ByName + "',Category = '" + info.Category + "' WHERE id = " + id;
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 获取最大排序号
        /// </summary>
        public virtual DataTable GetInfoMaxOrderId()
        {

            // ISNULL makes an empty table return 0, so the result always has one row. With
            // OrderIDs 3 and 8 it returns 8, and a new entry given 9 would be listed first by
            // GetInfo.
            string sql = "SELECT ISNULL(MAX(OrderID),0) AS OrderID FROM Web_Info";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 返回一条单级数据
        /// </summary>
        /// <param name="id">编号</param>
        public virtual DataTable GetInfoById(string id)
        {
            // The id is added without quotes and must be numeric text.
            string sql = "SELECT * FROM Web_Info WHERE id=" + id;
            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 简介模版管理

        public virtual DataTable GetIndexinfodetail(string wd, string FieldList)
        {
            // Square brackets are removed from wd before it is bound as @ByName, so "[about]"
            // matches "about". FieldList uses $ as its column separator: "Title$Content" becomes
            // "Title,Content" in the select list.
            wd = wd.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            string sql = "SELECT " + FieldList + " FROM Web_Info WHERE byname = @ByName";
            return DbHelper.ExecuteDataTable(sql, new SqlParameter("@ByName", wd));
        }

        public virtual DataTable GetIndexinfosearch(string FieldList)
        {

            // The same $-to-comma conversion builds the column list, and rows come back with the
            // highest OrderID first.
            FieldList = FieldList.Replace("$", ",");
            string sql = "SELECT " + FieldList + " FROM Web_Info ORDER BY OrderID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }
        public virtual DataTable GetIndexgetIsOk(string tyle)
        {
            // tyle is added unquoted, so it is compared as a number.
            string sql = "SELECT * FROM Web_InfoUrTyle WHERE Tyle=" + tyle;
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable GetIndexgetinfoall()
        {
            string sql = "SELECT * FROM Web_InfoUrTyle";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable GetIndexgetinfoOne(string id)
        {
            string sql = "SELECT * FROM Web_InfoUrTyle WHERE id =" + id;
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual int UpdateInFoType(string str, string id)
        {
            // Replaces the whole InfoCont text of one template row.
            string sql = "UPDATE Web_InfoUrTyle SET InfoCont='" + str + "' WHERE id =" + id;
            return DbHelper.ExecuteNonQuery(sql);
        }

        public virtual int UpdateInFoTypeIsOk(string id)
        {
            // id is a comma list of templates to enable. Every other row is disabled first, and
            // then the listed rows are enabled.
            string isoksql = "UPDATE Web_InfoUrTyle SET IsOK = 1 WHERE id IN(" + id + ")";
            string sql = "UPDATE Web_InfoUrTyle SET IsOK=0 WHERE id NOT IN(" + id + ")";
            int notOkRows = DbHelper.ExecuteNonQuery(sql);
            int okRows = DbHelper.ExecuteNonQuery(isoksql);
            // The total counts only when the disabling step changed something. With ids 1, 2 and 3
            // in the table and id "2", it returns 2 + 1 = 3. If the list names every row, nothing
            // is disabled and 0 is returned even though rows were enabled.
            if (notOkRows > 0)
                return okRows + notOkRows;
            else
                return 0;
        }

        public virtual string SelectAdminPass(string pass)
        {
            // The argument is matched against the Name column, with quotes doubled, and the stored
            // Pass value of that row is returned.
            string sql = "SELECT Pass FROM Web_Admin WHERE Name='" + pass.Replace("'", "''") + "'";
            return DbHelper.ExecuteString(sql);
        }

        public virtual DataTable SelectIsOkInfo()
        {
            // Returns the Tyle and UrName of every enabled template.
            string sql = "SELECT Tyle,UrName FROM Web_InfoUrTyle WHERE IsOk=1";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual string SelectIsOkInfoCount(int Tyle)
        {
            // Tyle is an int, so it is joined as a plain number. Only an enabled template with
            // that Tyle yields its InfoCont.
            string sql = "SELECT InfoCont FROM Web_InfoUrTyle WHERE IsOk=1 AND Tyle=" + Tyle;
            return DbHelper.ExecuteString(sql);
        }
        #endregion

        #region 查询用户手机和产品图片

        public virtual DataTable SelectPayMentAll()
        {
            // Returns active payment rows whose Name contains the text 支付宝.
            string sql = "SELECT * FROM Web_Payment WHERE IsAct=1 AND [Name] LIKE '%支付宝%'";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable SelectUserAll(string UserName)
        {
            // Exact match on the user name, with quotes doubled, returning the whole Web_User row.
            string sql = "SELECT * FROM Web_User WHERE [Name] = '" + UserName.Replace("'", "''") + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual string SelectUserFromOrder(string Nun)
        {
            // Returns the ReceiveMobile of the order whose Number equals the given text.
            string sql = "SELECT ReceiveMobile FROM Web_Order WHERE [Number] = '" + Nun + "'";
            return DbHelper.ExecuteString(sql);
        }

        public virtual string SelectUserNameOrder(string Nun)
        {
            // Returns the UserName stored on the order with this number.
            string sql = "SELECT UserName FROM Web_Order WHERE [Number] = '" + Nun + "'";
            return DbHelper.ExecuteString(sql);
        }

        public virtual string SelectNameFromReview(string Nun)
        {
            // Returns the UserName of a product review. The id is passed as a quoted string and
            // converted by the server.
            string sql = "SELECT UserName FROM Web_ProductReview WHERE [ID] = '" + Nun + "'";
            return DbHelper.ExecuteString(sql);
        }

        public virtual string SelectNameFromAsk(string Nun)
        {
            // Returns the UserName of a product question, looked up the same way as reviews.
            string sql = "SELECT UserName FROM Web_ProductAsk WHERE [ID] = '" + Nun + "'";
            return DbHelper.ExecuteString(sql);
        }

        public virtual DataTable SelectAllFromOrder(string Nun)
        {
            // Returns the full order row or rows for this order number.
            string sql = "SELECT * FROM Web_Order WHERE [Number] = '" + Nun + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable SelectFromCard(string Nun)
        {
            // This lookup and the three after it add the id without quotes, so it must be numeric
            // text.
            string sql = "SELECT * FROM Web_Card WHERE [ID] = " + Nun;
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable SelectFromShopCard(string Nun)
        {
            string sql = "SELECT * FROM Web_ShopCard WHERE [ID] = " + Nun;
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable SelectFromUserCard(string Nun)
        {
            string sql = "SELECT * FROM Web_UserCard WHERE [ID] = " + Nun;
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable SelectFromUserCoupon(string Nun)
        {
            string sql = "SELECT * FROM Web_UserCoupon WHERE [ID] = " + Nun;
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable SelectAllFromReview(string Nun)
        {
            // This lookup and the four after it quote the id, which the server converts when it
            // compares it with the ID column.
            string sql = "SELECT * FROM Web_ProductReview WHERE [ID] = '" + Nun + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable SelectAllFromAsk(string Nun)
        {
            string sql = "SELECT * FROM Web_ProductAsk WHERE [ID] = '" + Nun + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable SelectAllFromBook(string Nun)
        {
            string sql = "SELECT * FROM Web_GBook WHERE [ID] = '" + Nun + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable SelectVirtualCard(string Nun)
        {
            string sql = "SELECT * FROM Web_VirtualCard WHERE [ID] = '" + Nun + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable SelectFromPro(string Nun)
        {
            string sql = "SELECT * FROM Web_Product WHERE [ID] = '" + Nun + "'";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual int SelectFromInfoRecharge(string price, string PostTyle, string OrderNumber, int tyle)
        {
            // Despite the name, this inserts a row. InfoTyle 0 marks rows read by
            // SelectNumberInfo, and 1 marks rows read by SelectNumberEDMInfo.
            string sql = "INSERT INTO Web_InfoRecharge(InfoMoney,InfoPostType,InfoNumer,InfoTyle) VALUES('" + price + "','" + PostTyle + "','" + OrderNumber + "'," + tyle + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        public virtual DataTable SelectNumberInfo(string OrderNumber)
        {

            // Returns only rows stored with InfoTyle 0 for this order number.
            string sql = "SELECT * FROM Web_InfoRecharge WHERE InfoNumer='" + OrderNumber + "' AND InfoTyle=0";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable SelectNumberEDMInfo(string OrderNumber)
        {
            // Returns only rows stored with InfoTyle 1 for this order number.
            string sql = "SELECT * FROM Web_InfoRecharge WHERE InfoNumer='" + OrderNumber + "' AND InfoTyle=1";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual int InsertMoblieConvert(string SendUserName, string SendConvert, string price, string SendUserUrl, string ToUser, string ToMoblie, int InfoEmail)
        {
            // Every text argument has its quotes doubled, and a null argument throws at Replace.
            // InfoEmail is an int added unquoted, and rows with 0 are the ones SelectAllRecharge
            // returns.
            string sql = "INSERT INTO Info_MoblieConvert(SendUserName,SendConvert,[Price],SendUserUrl,ToUser,ToMoblie,InfoEmail) VALUES('" + SendUserName.Replace("'", "''") + "','" + SendConvert.Replace("'", "''") + "','" + price.Replace("'", "''") + "','" + SendUserUrl.Replace("'", "''") + "','" + ToUser.Replace("'", "''") + "','" + ToMoblie.Replace("'", "''") + "'," + InfoEmail + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        public virtual DataTable SelectAllRecharge()
        {
            // Returns the queued Info_MoblieConvert rows whose InfoEmail is 0.
            string sql = "SELECT * FROM Info_MoblieConvert WHERE InfoEmail=0";
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual int DeleteRecharge(string ids)
        {
            // Removes rows from Info_MoblieConvert, the table filled by InsertMoblieConvert,
            // matching OrderID against the comma list.
            string sql = "DELETE FROM Info_MoblieConvert WHERE OrderID IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        public virtual int DeleteMoblieConvert(string ids)
        {
            // Removes rows from Web_InfoRecharge, the table filled by SelectFromInfoRecharge,
            // matching OrderID against the comma list.
            string sql = "DELETE FROM Web_InfoRecharge WHERE OrderID IN (" + ids + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        public virtual DataTable UserGroupMoblie(string des)
        {
            // Phone != '' also leaves out users whose Phone is NULL, because a comparison with
            // NULL is never true. The group id des is added unquoted.
            string sql = "SELECT * FROM Web_User WHERE Phone !='' AND GroupID=" + des;
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual DataTable ShopingAdsInfo(string OrderNumber)
        {
            // OrderNumber is placed without quotes, so it is read as a number, not as a string
            // literal.
            string sql = "SELECT * FROM Web_ShippingAdvice WHERE OrderNumber=" + OrderNumber;
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual string GetUserNameToName(string username)
        {
            // Returns the name itself when a user with that name exists, so the result works as an
            // existence check.
            string sql = "SELECT [NAME] FROM WEB_USER WHERE [NAME]='" + username + "'";
            return DbHelper.ExecuteString(sql);
        }

        public virtual DataTable GetOutStockInfo(string ids)
        {
            // The inner join drops out-stock rows whose product no longer exists. ids is compared
            // with a single ID using =, so it must hold one id.
            string sql = "SELECT Web_OutStock.*,Web_Product.[Name] as ProductName FROM Web_OutStock,Web_Product WHERE Web_OutStock.ProductID = Web_Product.ID AND Web_OutStock.ID = " + ids;
            return DbHelper.ExecuteDataTable(sql);
        }

        public virtual BaseConfig ReadBaseConfig()
        {
            // Sets the shared strFilePath field to the configured virtual path followed by
            // BaseConfig.xml. MapPath below resolves it, so this method must run inside a web
            // request that has an HttpContext.
            strFilePath =BaseConfigInfoProvider.GetRealBaseConfig().VirtualPath+"BaseConfig.xml";
            // The object is created before the try block so it can still be returned, partly
            // filled, if loading or reading fails.
            BaseConfig info = new BaseConfig();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(HttpContext.Current.Server.MapPath(strFilePath));
                #region 为BaseConfig赋值
                info.WebName = ReadSingleNode(doc, "WebName");
                info.WebUrl = ReadSingleNode(doc, "WebUrl");
                info.WebTitle = ReadSingleNode(doc, "WebTitle");
                info.Logo = ReadSingleNode(doc, "Logo");
                info.LogoUrl = ReadSingleNode(doc, "LogoUrl");
                info.SiteKeywords = ReadSingleNode(doc, "SiteKeywords");
                info.SiteDescption = ReadSingleNode(doc, "SiteDescption");
                info.SiteCopyRight = ReadInnerXML(doc, "SiteCopyRight");
                info.Protocol = ReadInnerXML(doc, "Protocol");
                info.Language = ReadMutiNode(doc, "Language");
                #region 系统控制
                info.IsClose = ReadMutiNode(doc, "IsClose");
                info.CloseContent = ReadSingleNode(doc, "CloseContent");
                // Keys with a slash, such as ICPCard/Number, pair a group element with its child,
                // and the matching property joins the two names with an underscore.
                info.ICPCard_Number = ReadSingleNode(doc, "ICPCard/Number");
                info.ICPCard_File = ReadSingleNode(doc, "ICPCard/File");
                info.IsOrderLogin = ReadMutiNode(doc, "IsOrderLogin");
                info.IsReviewCheck = ReadMutiNode(doc, "IsReviewCheck");
                info.IsArticleReviewCheck = ReadMutiNode(doc, "IsArticleReviewCheck");
                info.IsNetbookCheck = ReadMutiNode(doc, "IsNetbookCheck");
                info.OrderPrice_IsOrderScore = ReadMutiNode(doc, "OrderPrice/IsOrderScore");
                info.OrderPrice_OrderPrice = ReadSingleNode(doc, "OrderPrice/OrderPrice");
                info.ScoreToPrice = ReadMutiNode(doc, "ScoreToPrice");
                info.IntroducerBonus = ReadSingleNode(doc, "IntroducerBonus");
                info.ScoreToPricePrecent = ReadSingleNode(doc, "ScoreToPricePrecent");
                info.RegBonus = ReadSingleNode(doc, "RegBonus");
                info.OrderTax = ReadSingleNode(doc, "OrderTax");
                info.GoodsDefaultPicture = ReadSingleNode(doc, "GoodsDefaultPicture");
                info.ConsumptionScoreName = ReadSingleNode(doc, "ConsumptionScoreName");
                info.BuyCardName = ReadSingleNode(doc, "BuyCardName");
                info.JsContent = ReadSingleNode(doc, "JsContent");
                info.WelcomeText = ReadSingleNode(doc, "WelcomeText");
                #endregion
                info.UploadFileSize = ReadMutiNode(doc, "UploadFileSize");
                info.ReWriteState = ReadMutiNode(doc, "ReWriteState");
                info.BuyState = ReadMutiNode(doc, "BuyState");
                #region 验证码
                info.SafeCode_Enable = ReadMutiNode(doc, "SafeCode/Enable");
                info.SafeCode_Number = ReadSingleNode(doc, "SafeCode/Number");
                info.SafeCode_ProductReview = ReadMutiNode(doc, "SafeCode/ProductReview");
                info.SafeCode_ArticleReview = ReadMutiNode(doc, "SafeCode/ArticleReview");
                info.SafeCode_Message = ReadMutiNode(doc, "SafeCode/Message");
                info.SafeCode_Login = ReadMutiNode(doc, "SafeCode/Login");
                info.SafeCode_Reg = ReadMutiNode(doc, "SafeCode/Reg");
                #endregion
                info.CanOutOfStock = ReadMutiNode(doc, "CanOutOfStock");
                info.CanSafeCart = ReadMutiNode(doc, "CanSafeCart");
                info.CanReg = ReadMutiNode(doc, "CanReg");
                info.CloseRegContent = ReadInnerXML(doc, "CloseRegContent");
                info.SendEMail = ReadMutiNode(doc, "SendEMail");
                info.ReturnAfterReg = ReadMutiNode(doc, "ReturnAfterReg");
                info.CanGetCard = ReadMutiNode(doc, "CanGetCard");
                info.CanGetTickets = ReadMutiNode(doc, "CanGetTickets");
                #region 使用折扣限制
                info.UseSorce_Flag = ReadMutiNode(doc, "UseSorce/Flag");
                info.UseSorce_MinPrice = ReadSingleNode(doc, "UseSorce/MinPrice");
                info.UseSorce_Precent = ReadSingleNode(doc, "UseSorce/Precent");
                #endregion
                #region 订单操作限制
                info.WhenOrderOperate_OutOfStock = ReadMutiNode(doc, "WhenOrderOperate/OutOfStock");
                info.WhenOrderOperate_Finish = ReadMutiNode(doc, "WhenOrderOperate/Finish");
                info.WhenOrderOperate_ConfimOK = ReadMutiNode(doc, "WhenOrderOperate/ConfimOK");
                info.WhenOrderOperate_Shipments = ReadMutiNode(doc, "WhenOrderOperate/Shipments");
                info.WhenOrderOperate_Cancel = ReadMutiNode(doc, "WhenOrderOperate/Cancel");
                info.WhenOrderOperate_SetInvalid = ReadMutiNode(doc, "WhenOrderOperate/SetInvalid");
                #endregion
                info.Ticket_MinPrice = ReadSingleNode(doc, "Ticket/MinPrice");
                info.ByStockTiming = ReadMutiNode(doc, "ByStockTiming");
                #region 图片水印
                // Several element names differ in letter case from their properties, for example
                // Imageheigth for ImageHeigth. XML names are case-sensitive, so the file must use
                // exactly these spellings.
                info.Imagewidth = ReadSingleNode(doc, "Imageinfo/ImageWidth");
                info.ImageHeigth = ReadSingleNode(doc, "Imageinfo/Imageheigth");
                info.ImageName = ReadSingleNode(doc, "Imageinfo/Imagename");
                info.ImageWatermarkWidth = ReadSingleNode(doc, "Imageinfo/ImageWatermarkWidth");
                info.ImageWatermarkheight = ReadSingleNode(doc, "Imageinfo/ImageWatermarkheight");
                info.ImageDegree = ReadSingleNode(doc, "Imageinfo/Imagedegree");
                info.ImageColor = ReadSingleNode(doc, "Imageinfo/ImageColor");
                info.ImageType = ReadMutiNode(doc, "Imageinfo/Type");
                #endregion
                #region 文字水印
                // Text watermark settings, read in the same way from the Writinginfo group.
                info.WritingImageWidth = ReadSingleNode(doc, "Writinginfo/WritingImageWidth");
                info.WritingImageheigth = ReadSingleNode(doc, "Writinginfo/WritingImageheigth");
                info.WritingImagename = ReadSingleNode(doc, "Writinginfo/WritingImagename");
                info.WritingText = ReadSingleNode(doc, "Writinginfo/Text");
                info.WritingFontSize = ReadSingleNode(doc, "Writinginfo/FontSize");
                info.WritingImageColor = ReadSingleNode(doc, "Writinginfo/WritingImageColor");
                info.WritingType = ReadMutiNode(doc, "Writinginfo/WritingType");
                info.Writingfont = ReadSingleNode(doc, "Writinginfo/Writingfont");
                #endregion
                #endregion

            }
            catch (Exception e)
            {
                // Any failure, such as a missing file or no current HttpContext, goes to
                // utils.ShowErrorPage. Control then falls through and returns info with whatever
                // fields were set before the exception.
                utils.ShowErrorPage(e);
            }
            return info;
        }
        #endregion
    }
}
