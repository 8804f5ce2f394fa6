/*
 * Builds Jet SQL statements for product reviews and replies, product questions, shortcut records,
 * info and recharge rows, areas, articles, help categories, coupons, email logs and snatch bids,
 * and passes each to DbHelper to run. Arguments are joined into the statement text: numbers mostly
 * go through SqlNumber or NumList, column names through SqlColumn, and text through EscapeSqlText
 * (utils.CheckStr in one place). Each method returns DbHelper's scalar string, affected-row count
 * or DataTable. Two methods run a second statement: GetProductAsk looks up the next question ID,
 * and UpdateProductShopCut clears IsDefault before its update.
 */
using System;
using System.Data;
using BrineRio.Common;
using BrineRio.Entity;

namespace BrineRio.Data.Access
{
    /// <summary>
    /// 商品评论与咨询、快捷方式、资讯与其他零散查询（Jet SQL）
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        #region 商品评论
        /// <summary>
        /// Counts passed, undeleted review rows whose ReviewTo equals the given ID, not the rows of
        /// a product; GetIndexproductreviewcount below counts a product's top-level rows instead.
        /// </summary>
        public string GetReviewCount(string id)
        {
            return DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_ProductReview WHERE ReviewTo = " + SqlNumber(id) + " AND IsPass = 1 AND IsDel = 0");
        }

        /// <summary>
        /// Keeps only rows with ReviewTo = 0, so rows pointing at another review through ReviewTo
        /// are not counted for the product.
        /// </summary>
        public string GetIndexproductreviewcount(string id)
        {
            return DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_ProductReview WHERE ProductID = " + SqlNumber(id) + " AND ReviewTo = 0 AND IsPass = 1 AND IsDel = 0");
        }

        /// <summary>
        /// 点击评论有用 +1
        /// </summary>
        public int AddProductReivewGoodCount(string id)
        {
            // Returns the affected row count, so 0 means no review had this ID.
            return DbHelper.ExecuteNonQuery("UPDATE Web_ProductReview SET GoodCount = GoodCount + 1 WHERE ID = " + SqlNumber(id));
        }

        /// <summary>
        /// 点击评论没用 +1
        /// </summary>
        public int AddProductReivewBadCount(string id)
        {
            // IIF(ISNULL(BadCount), 0, BadCount) treats a null BadCount as 0, so the first click
            // stores 1 instead of leaving the column null.
            return DbHelper.ExecuteNonQuery("UPDATE Web_ProductReview SET BadCount = IIF(ISNULL(BadCount), 0, BadCount) + 1 WHERE ID = " + SqlNumber(id));
        }

        /// <summary>
        /// 会员买过且已完成订单的此商品数
        /// </summary>
        public DataTable UserProductReview(string proID, string userName)
        {
            // Joins order lines to their order by order number and counts this member's lines for
            // the product whose order has StatusID 5; the count comes back as a one-row,
            // one-column DataTable, so callers read Rows[0][0].
            return DbHelper.ExecuteDataTable("SELECT COUNT(*) FROM Web_OrderProduct P INNER JOIN Web_Order O ON P.OrderNumber = O.[Number] WHERE P.UserName = '" + EscapeSqlText(userName)
                + "' AND P.ProductID = " + SqlNumber(proID) + " AND O.StatusID = 5");
        }

        public int AddProductReview(ProductReview review)
        {
            // Date is set by Jet's Now() rather than taken from the entity; ReviewTo, IsPass and
            // IsDel are not written, so they take the table defaults, and the counts above skip
            // the row until IsPass is 1.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductReview (ProductID, [Date], UserName, Star, Title, [Content], IP) VALUES (" + review.ProductID + ", Now(), '"
                + EscapeSqlText(review.UserName) + "', " + review.Star + ", '" + EscapeSqlText(review.Title) + "', '" + EscapeSqlText(review.Content) + "', '" + EscapeSqlText(review.IP) + "')");
        }

        /// <summary>
        /// 评论的某个计数列 +1
        /// </summary>
        public int ProductViewPlease(string colname, string reviewID)
        {
            // colname is replaced by SqlColumn's result before it is used three times as an
            // identifier; the ISNULL guard makes a null counter start at 0, as in
            // AddProductReivewBadCount.
            colname = SqlColumn(colname);
            return DbHelper.ExecuteNonQuery("UPDATE Web_ProductReview SET " + colname + " = IIF(ISNULL(" + colname + "), 0, " + colname + ") + 1 WHERE ID = " + SqlNumber(reviewID));
        }

        /// <summary>
        /// 回复评论
        /// </summary>
        public int ProductReviewTo(ProductReview review)
        {
            // Writes to Web_ProductReviewReply with review.ReviewTo as ReplyTo, so a reply made
            // here does not change the Web_ProductReview counts above.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductReviewReply (ReplyTo, UserName, [Content], [Date], IP) VALUES (" + review.ReviewTo + ", '" + EscapeSqlText(review.UserName) + "', '"
                + EscapeSqlText(review.Content) + "', Now(), '" + EscapeSqlText(review.IP) + "')");
        }
        #endregion

        #region 商品咨询
        public string GetProductAskCount(string id)
        {
            // Counts only undeleted questions that have an answer; IsRemark = 1 is the flag
            // EiditProductAsk sets.
            return DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_ProductAsk WHERE ProductID = " + SqlNumber(id) + " AND IsRemark = 1 AND IsDel = 0");
        }

        /// <summary>
        /// 商品咨询（不分页）；只取一条时 NextID 为下一条（编号更小）的编号
        /// </summary>
        public DataTable GetProductAsk(string proID, string askID)
        {
            // Kept in a variable so the next-ID lookup below filters deleted rows the same way.
            string where = " WHERE a.IsDel = 0";
            // NextID is selected as a constant 0 so the DataTable has a column to fill in later.
            string sql = "SELECT a.ID, a.[Type], a.ProductID, a.[Date], a.UserName, a.[Content], a.IP, a.Remark, a.RemarkDate, a.IsRemark, IIF(ISNULL(a.IsDel), 0, a.IsDel) AS IsDel,"
                + " p.ShortName AS ProductName, 0 AS NextID FROM Web_ProductAsk a LEFT JOIN Web_Product p ON a.ProductID = p.ID" + where;
            // An empty string means no filter for that argument; with both empty every undeleted
            // question is returned, newest first.
            if (askID != "") sql += " AND a.ID = " + SqlNumber(askID);
            if (proID != "") sql += " AND a.ProductID = " + SqlNumber(proID);
            DataTable data = DbHelper.ExecuteDataTable(sql + " ORDER BY a.ID DESC");
            // Runs only when one question was asked for and found: for askID 42 with undeleted IDs
            // 40, 41 and 42, NextID becomes 41. The lookup ignores proID, so the next question may
            // belong to another product; with no smaller ID NextID stays 0.
            if (askID != "" && data.Rows.Count == 1)
            {
                DataTable nextID = DbHelper.ExecuteDataTable("SELECT TOP 1 a.ID FROM Web_ProductAsk a" + where + " AND a.ID < " + SqlNumber(askID) + " ORDER BY a.ID DESC");
                if (nextID.Rows.Count != 0)
                    data.Rows[0]["NextID"] = nextID.Rows[0]["ID"];
            }
            return data;
        }

        /// <summary>
        /// 回复咨询
        /// </summary>
        public int EiditProductAsk(ProductAsk ask)
        {
            // Stores the answer, stamps RemarkDate and sets IsRemark, which makes the question
            // count in GetProductAskCount.
            return DbHelper.ExecuteNonQuery("UPDATE Web_ProductAsk SET Remark = '" + EscapeSqlText(ask.Remark) + "', RemarkDate = Now(), IsRemark = 1 WHERE ID = " + ask.ID);
        }

        public int AddProductASk(ProductAsk ask)
        {
            // Type is stored as an empty string and Pleased and Displeased start at 0, which
            // UpPleased depends on because it adds 1 with no null guard; IsRemark is not set, so
            // the question is not counted until answered.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductAsk ([Type], ProductID, UserName, [Content], Pleased, Displeased) VALUES ('', " + ask.ProductID + ", '"
                + EscapeSqlText(ask.UserName) + "', '" + EscapeSqlText(ask.Content) + "', 0, 0)");
        }

        /// <summary>
        /// 咨询的满意或不满意数 +1
        /// </summary>
        public int UpPleased(string aID, string col)
        {
            col = SqlColumn(col);
            // Has no ISNULL guard, unlike ProductViewPlease, so the chosen column must already
            // hold a number.
            return DbHelper.ExecuteNonQuery("UPDATE Web_ProductAsk SET " + col + " = " + col + " + 1 WHERE ID = " + SqlNumber(aID));
        }
        #endregion

        #region 商品快捷方式
        /// <summary>
        /// 快捷方式：USED 取在用的，空串取全部，否则按编号
        /// </summary>
        public DataTable GetProductShopCut(string scutID)
        {
            string sql = "SELECT * FROM Web_ProductShotCut";
            // "USED" is checked before the empty string, so it acts as a keyword and never as an
            // ID; calling Equals on a null scutID throws.
            if (scutID.Equals("USED"))
                sql += " WHERE IsUsed = 1";
            else if (!scutID.Equals(string.Empty))
                sql += " WHERE ID = " + SqlNumber(scutID);
            return DbHelper.ExecuteDataTable(sql);
        }

        public int AddProductShopCut(ProductShopCut scut)
        {
            // Adding a row with IsDefault 1 leaves other defaults in place; only
            // UpdateProductShopCut clears them.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_ProductShotCut (ShotCut, IsUsed, IsDefault) VALUES ('" + EscapeSqlText(scut.ShotCut) + "', " + SqlNumber(scut.IsUsed) + ", " + SqlNumber(scut.IsDefault) + ")");
        }

        /// <summary>
        /// 修改快捷方式；设为默认时先停用其他的
        /// </summary>
        public int UpdateProductShopCut(ProductShopCut scut)
        {
            // When IsDefault equals "1" every row, this one included, is set to 0 first, and the
            // next statement writes this row's IsDefault; the two statements run separately, so if
            // the second fails no row is left as default.
            if (scut.IsDefault.Equals("1"))
                DbHelper.ExecuteNonQuery("UPDATE Web_ProductShotCut SET IsDefault = 0");
            return DbHelper.ExecuteNonQuery("UPDATE Web_ProductShotCut SET ShotCut = '" + EscapeSqlText(scut.ShotCut) + "', [Date] = Now(), IsUsed = " + SqlNumber(scut.IsUsed)
                + ", IsDefault = " + SqlNumber(scut.IsDefault) + " WHERE ID = " + scut.ID);
        }

        public int DelProductShopCut(string id)
        {
            // id passes through NumList into an IN (...) list, so one call can delete several
            // rows.
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_ProductShotCut WHERE ID IN (" + NumList(id) + ")");
        }
        #endregion

        #region 资讯与信息充值
        public DataTable GetInfo()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Info ORDER BY OrderID DESC");
        }

        public DataTable GetIndexinfodetail(string wd, string FieldList)
        {
            // Square brackets are stripped from wd before escaping, and $ in FieldList becomes a
            // comma: "Title$Content" selects Title, Content.
            wd = wd.Replace("[", "").Replace("]", "");
            FieldList = FieldList.Replace("$", ",");
            return DbHelper.ExecuteDataTable("SELECT " + FieldList + " FROM Web_Info WHERE byname = '" + EscapeSqlText(wd) + "'");
        }

        public DataTable GetIndexgetIsOk(string tyle)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_InfoUrTyle WHERE Tyle = " + SqlNumber(tyle));
        }

        public int SelectFromInfoRecharge(string price, string PostTyle, string OrderNumber, int tyle)
        {
            // tyle is an int and is appended as is; SelectNumberEDMInfo reads back only rows
            // stored with tyle 1.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_InfoRecharge (InfoMoney, InfoPostType, InfoNumer, InfoTyle) VALUES ('" + EscapeSqlText(price) + "', '" + EscapeSqlText(PostTyle) + "', '"
                + EscapeSqlText(OrderNumber) + "', " + tyle + ")");
        }

        public DataTable SelectNumberEDMInfo(string OrderNumber)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_InfoRecharge WHERE InfoNumer = '" + EscapeSqlText(OrderNumber) + "' AND InfoTyle = 1");
        }
        #endregion

        #region 其他
        public DataTable GetLanguageAll()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_LanguageType ORDER BY LangType ASC");
        }

        public DataTable GetAreaByID(int id)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_Area WHERE ID = " + id);
        }

        /// <summary>
        /// 某级别的地区，headid 不为空时只取其下级
        /// </summary>
        public DataTable GetIndexarealevel(string headid, string level)
        {
            // level and headid both pass through NumList; an empty headid returns every area of
            // that level, sorted by OrderID, then ID.
            string sql = "SELECT ID, [Name] FROM Web_Area WHERE [Level] = " + NumList(level);
            if (headid != "")
                sql += " AND HeadID = " + NumList(headid);
            return DbHelper.ExecuteDataTable(sql + " ORDER BY OrderID, ID");
        }

        /// <summary>
        /// 获得最大的文章顺序号 +1（没有文章时为 0）
        /// </summary>
        public int GetArticleTopOrder()
        {
            DataTable tmp = DbHelper.ExecuteDataTable("SELECT TOP 1 OrderID FROM Web_Article ORDER BY OrderID DESC");
            // With OrderIDs 3 and 7 this returns 8; an empty table gives 0, not 1.
            return tmp.Rows.Count > 0 ? Convert.ToInt32(tmp.Rows[0][0]) + 1 : 0;
        }

        /// <summary>
        /// 帮助所属的帮助分类
        /// </summary>
        public DataTable GetHelpInfoByID(string id)
        {
            // The subquery finds the help item's CategoryID, so the result is that category's row,
            // or no rows for an unknown help ID.
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_HelpCategory WHERE ID = (SELECT CategoryID FROM Web_Help WHERE ID = " + SqlNumber(id) + ")");
        }

        public DataTable GetCouponAll(string ids, string username)
        {
            // Returns only user-coupon rows that are in the ID list and belong to username; the
            // coupon columns come first, then the selected user-coupon columns.
            return DbHelper.ExecuteDataTable("SELECT c.*, u.[Number], u.UserName, u.IsActive, u.IsDistribution, u.IsDel FROM Web_Coupon c INNER JOIN Web_UserCoupon u ON c.ID = u.CouponID WHERE u.ID IN ("
                + NumList(ids) + ") AND UserName = '" + utils.CheckStr(username) + "'");
        }

        public DataTable GetEmailContentSearch(string ids)
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_EmailContent WHERE ID = " + NumList(ids));
        }

        public int InsertEmailLog(EmailLog info)
        {
            // Date is taken from the entity as text rather than Now(), so its format is whatever
            // the caller supplies.
            return DbHelper.ExecuteNonQuery("INSERT INTO Web_EmailLog (UserName, SendCategory, EmailTitle, EmailContent, SendObject, SendObjectEmail, [Date], SendType, SendStatus) VALUES ('"
                + EscapeSqlText(info.UserName) + "','" + EscapeSqlText(info.SendCategory) + "','" + EscapeSqlText(info.EmailTitle) + "','" + EscapeSqlText(info.EmailContent) + "','"
                + EscapeSqlText(info.SendObject) + "','" + EscapeSqlText(info.SendObjectEmail) + "','" + EscapeSqlText(info.Date) + "','" + EscapeSqlText(info.SendType) + "','" + EscapeSqlText(info.SendStatus) + "')");
        }

        public DataTable GetEmailLog()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_EmailLog ORDER BY ID DESC");
        }

        public int DeleteEmailLog(string ids)
        {
            return DbHelper.ExecuteNonQuery("DELETE FROM Web_EmailLog WHERE ID IN (" + NumList(ids) + ")");
        }

        public DataTable GetSubscriptionCategory()
        {
            return DbHelper.ExecuteDataTable("SELECT * FROM Web_SubscriptionCategory ORDER BY ID DESC");
        }

        /// <summary>
        /// 会员在夺宝活动中以某价格出价的次数
        /// </summary>
        public string GetSnatchCountById(string username, string price, string id)
        {
            // Counts this member's bids at exactly this price in one snatch.
            return DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_SnatchLog WHERE UserName = '" + EscapeSqlText(username) + "' AND Price = " + SqlNumber(price) + " AND SnatchID = " + SqlNumber(id));
        }

        /// <summary>
        /// 夺宝中标记录：只有一人出过的价格中最低的那条
        /// </summary>
        public DataTable GetSnatchWinRecord(string id)
        {
            // id is converted once and reused in both the subquery and the outer filter.
            id = SqlNumber(id);
            // The subquery keeps prices bid exactly once in this snatch, and the outer filter
            // stops equal prices from other snatches from matching. Bids 1, 1, 2, 3 leave prices 2
            // and 3, so the price 2 row wins; if every price was bid more than once the table is
            // empty.
            return DbHelper.ExecuteDataTable("SELECT TOP 1 * FROM Web_SnatchLog WHERE Price IN (SELECT Price FROM Web_SnatchLog WHERE SnatchID = " + id
                + " GROUP BY Price HAVING COUNT(Price) = 1) AND SnatchID = " + id + " ORDER BY Price ASC");
        }
        #endregion
    }
}
