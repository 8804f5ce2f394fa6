/*
 * Most methods here build a SQL statement by joining literal SQL with values passed through
 * SqlText, SqlNumber, utils.CheckStr or the local SqlIdList helper, run it through DbHelper, and
 * return either a DataTable or an affected-row count. The areas covered are price cards, admin
 * dashboard counts, custom registration fields, auto price card tiers, product specification
 * lookups, attachment documents with their categories, and shopping cart rows. The cart bundle
 * methods build on the single-product cart methods. Adding a bundle inserts one cart row per
 * bundled product through InsertCartById and then a Web_CartBinding row; removing one deletes the
 * product rows through DeleteCartById before the binding row. Many product and spec lookups strip
 * square brackets from their id arguments before placing them in the query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;

namespace BrineRio.Data.MsSql
{
    public partial class DataProvider: IDataProvider
    {
        #region 用工具批量产生点卡
        /// <summary>
        /// 批量生成点卡
        /// </summary>
        /// <returns></returns>
        public virtual int InsertPriceCard(List<string> CardList, Card src)
        {
            // Each card runs in its own transaction, so a failing card is rolled back on its own
            // and the loop goes on. count adds up the rows actually inserted: for example, 10 card
            // numbers with one failed insert return 9.
            int count = 0;
            string sql = "";
            string CardPw = "";
            string CardKey = "";
            RijndaelCipher myRijndael = new RijndaelCipher("");

            DBTran jytran = null;

            try
            {
                //当前点卡ID 最大值
                int startID = GetMaxID("PriceCard");
                // startID is read once before the loop, so every card inserted in one call is
                // written with the same DispenseOrder value.
                for (int i = 0; i < CardList.Count; i++)
                {
                    try
                    {
                        jytran = new DBTran();
                        jytran.BeginTran();

                        // The plain password is Genercard.RndString(6), upper-cased. It is then
                        // encrypted with a key made from the MD5 of the card number, so each
                        // stored password is tied to its own card number.
                        CardPw = Genercard.RndString(6).ToUpper();
                        CardKey = utils.MD5(utils.CheckStr(CardList[i]));

                        // The same cipher object is reused for every card, so the key must be
                        // reassigned to the current card's hash before Encrypt on each pass.
                        myRijndael.Key = CardKey;
                        CardPw = myRijndael.Encrypt(CardPw);

                        sql = @"INSERT INTO Web_Card (  Number              ,  Password            ,  Price               ,  AdminName           ,  EndDate             ,  DispenseOrder       ,  DispenseCount          ) VALUES ("
                            + "  '" + utils.CheckStr(CardList[i]) + "',  '" + SqlText(CardPw) + "',   " + src.Price
                            + ",  '" + utils.CheckStr(src.AdminName) + "',  '" + SqlText(src.EndDate) + "',   " + startID + ",   " + src.DispenseCount + "  )";


                        count += jytran.ExecSql(sql);

                        jytran.Commit();
                    }
                    catch
                    {
                        // Only this card's transaction is rolled back. The exception is swallowed
                        // and the loop moves to the next number, so a failure shows only as a
                        // lower return count.
                        jytran.RollBack();
                    }
                }

                return count;
            }
            catch
            {
                // Reached when something outside the per-card try throws, such as GetMaxID. If
                // that happens after some cards were committed, those rows stay in the table even
                // though 0 is returned.
                return 0;
            }
        }
        #endregion

        #region 充值点卡并未分配到用户
        /// <summary>
        /// 分配充值点卡到某用户
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="uid"></param>
        /// <returns></returns>
        public virtual int SetCardToUser(string ids, string uid)
        {
            string sql = "";
            try
            {
                // Only cards still at SaleStatus 0 are set to SaleStatus 1 and given the user
                // name, so cards already assigned are neither changed nor counted. For example,
                // ids "4,5,6" where 5 is already sold returns 2.
                sql = @"UPDATE Web_Card SET        UserName   = '" + utils.CheckStr(uid)
                            + @"',        SaleStatus = 1  WHERE ID IN (" + SqlIdList(ids) + ")    AND SaleStatus = 0 ";

                return DbHelper.ExecuteNonQuery(sql);
            }
            catch
            {
                // Any exception is reported as 0, which looks the same as no unsold card matching.
                return 0;
            }
        }

        #endregion

        #region 检查点卡是否未用的并且有效的通知卡
        /// <summary>
        /// 检查点卡是否未用的并且有效的通知卡
        /// </summary>
        /// <returns></returns>
        public virtual int CheckPriceCardEndDate(string id, string Number, string UserName)
        {
            string sql = "";
            DataTable dt = null;

            // Starts from cards whose EndDate is still in the future. Each non-blank argument
            // narrows the match, and blank ones are skipped. All three arguments must be non-null
            // because each is trimmed.
            sql = @"SELECT * FROM Web_Card WHERE EndDate > GetDate() ";

            if (id.Trim() != "")
                sql = sql + " AND ID IN (" + SqlIdList(id) + ") ";
            if (Number.Trim() != "")
                sql = sql + " AND Number = '" + SqlText(Number.Trim()) + "' ";
            if (UserName.Trim() != "")
                sql = sql + " AND UserName = '" + SqlText(UserName.Trim()) + "' ";

            dt = DbHelper.ExecuteDataTable(sql);

            // The result is inverted: 0 means at least one unexpired card matched, and 1 means
            // none did. For example, the number of an expired card returns 1, and three blank
            // filters return 0 whenever any unexpired card exists.
            if (dt != null && dt.Rows.Count > 0)
                return 0;
            else
                return 1;
        }
        #endregion

        #region 删除点卡
        /// <summary>
        /// 删除点卡
        /// </summary>
        /// <returns></returns>
        public virtual int DeletePriceCard(string ids)
        {
            // Among the given ids, a card is deleted only if it has expired, is still unsold, or
            // is sold with RechargeStatus 1. A sold, unexpired card with any other RechargeStatus
            // is kept. The return is the number of rows actually removed.
            string sql = @"DELETE FROM Web_Card 
                            WHERE ID IN ("+SqlIdList(ids)+@")
                                AND (
                                        EndDate < GetDate() 
                                     OR SaleStatus = 0 
                                     OR (SaleStatus = 1 AND RechargeStatus = 1) 
                                  )";

            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 管理员首页_注册会员总数
        /// <summary>
        /// 注册会员总数
        /// </summary>
        /// <returns></returns>
        public virtual string GetUserCount()
        {
            string sql = "SELECT COUNT(*) FROM Web_User";

            // The count comes back as the string produced by DbHelper.ExecuteString; callers must
            // parse it if they need a number.
            return DbHelper.ExecuteString(sql);
        }

        #endregion

        #region 管理员首页_今日注册会员数
        /// <summary>
        /// 今日注册会员数
        /// </summary>
        /// <returns></returns>
        public virtual string GetUserCountToday()
        {
            // A DATEDIFF of 0 days means RegDate falls on the server's current calendar date. A
            // registration at 00:05 counts all day, until the next midnight.
            string sql = "SELECT COUNT(*) FROM Web_User WHERE DATEDIFF(d,RegDate,GETDATE()) = 0";

            return DbHelper.ExecuteString(sql);
        }

        #endregion

        #region 管理员首页_查看未审核的留言数
        /// <summary>
        /// 未审核的留言数
        /// </summary>
        /// <returns></returns>
        public virtual string GetUnpassGbookCount()
        {
            string sql = "SELECT COUNT(*) FROM Web_Gbook WHERE IsPass = 0";

            return DbHelper.ExecuteString(sql);
        }
        #endregion

        #region 会员管理
        /// <summary>
        /// 保存会员的最近登录IP地址
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="IP"></param>
        /// <returns></returns>
        public virtual int UpdateUserLastIP(string UserName, string IP)
        {
            string sql;
            // Sets LoginIP on every row whose Name matches and returns the number of rows updated,
            // which is 0 for an unknown user name.
            sql = "UPDATE Web_User SET LoginIP='" + SqlText(IP) + "' WHERE [Name]='" + SqlText(UserName) + "'";

            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 会员自定义注册信息
        /// <summary>
        /// 取得注册字段内容
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetUserRegFields()
        {
            string sql = string.Empty;
            DataTable ds = new DataTable();

            sql = "SELECT * FROM Web_UserRegFields ORDER BY OrderID ASC";

            ds = DbHelper.ExecuteDataTable(sql);

            return ds;
        }
        #endregion

        #region 增加一个新的自定义注册信息
        /// <summary>
        /// 增加一个新的自定义注册信息
        /// </summary>
        /// <returns></returns>
        public virtual int InsertNewUserRegFields(UserRegFields info)
        {
            // The keyword is "field_" followed by random.Next(0, 99999), which ranges from 0 to
            // 99998, for example field_4821. The generator is seeded from the current tick count.
            Random random = new System.Random(unchecked((int)DateTime.Now.Ticks));
            string sql = string.Empty;

            // Every value, including IsNeed, IsShow and OrderID, is written as a quoted string
            // literal, so SQL Server does the conversion to the column types.
            sql = @"INSERT INTO Web_UserRegFields (  FieldName,  keyword,  Description,  IsNeed,  InputType,  InputValue,  IsShow,  OrderID  )"
                + @"VALUES(  '" + utils.CheckStr(info.FieldName) + "',  'field_" + random.Next(0, 99999) + "',  '" + utils.CheckStr(info.Description) + "',  '" + SqlText(info.IsNeed) + "',  '"
                + SqlText(info.InputType) + "',  '" + utils.CheckStr(info.InputValue) + "',  '" + SqlText(info.IsShow) + "',  '" + SqlText(info.OrderID) + "'   ) ";

            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 更新单条自定义注册信息
        /// <summary>
        /// 更新单条自定义注册信息
        /// </summary>
        /// <returns></returns>
        public virtual int UpdateNewUserRegFields(string id, UserRegFields info)
        {
            string sql = string.Empty;

            // keyword is not in the SET list, so the value generated at insert stays fixed through
            // updates. id goes through SqlNumber and is not quoted.
            sql = @"UPDATE Web_UserRegFields SET  FieldName        = '" + utils.CheckStr(info.FieldName) + "',  Description    =  '" + utils.CheckStr(info.Description) + "',"
                + @"  IsNeed    =  '" + SqlText(info.IsNeed) + "',  InputType         = '" + SqlText(info.InputType) + "',  InputValue       =  '" + utils.CheckStr(info.InputValue) + "',"
                + @"  IsShow   =  '" + SqlText(info.IsShow) + "',  OrderID =  '" + SqlText(info.OrderID) + "'  WHERE ID = " + SqlNumber(id) + " ";

            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 通过ID取相应的自定义注册字段
        /// <summary>
        /// 通过ID取相应的自定义注册字段
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetUserRegFieldById(string id)
        {
            string sql = string.Empty;

            sql = "SELECT * FROM Web_UserRegFields WHERE id = " + SqlNumber(id);

            return DbHelper.ExecuteDataTable(sql);
        }

        #endregion

        #region 删除自定义注册字段
        /// <summary>
        /// 删除自定义注册字段
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int DeleteUserFields(string ids)
        {
            string sql = string.Empty;

            // ids is a comma-separated list such as "2,5,9", expanded by SqlIdList. The return is
            // the number of fields removed.
            sql = "DELETE FROM Web_UserRegFields WHERE id IN (" + SqlIdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 会员自动生成点卡
        /// <summary>
        /// 取得会员自动生成点卡
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetUserAutoPriceCard()
        {
            string sql = string.Empty;

            sql = "SELECT * FROM Web_AutoPriceCard ORDER BY Price";

            return DbHelper.ExecuteDataTable(sql);
        }

        #endregion

        #region 根据ID取相应的自动生成点卡
        /// <summary>
        /// 根据ID取相应的自动生成点卡
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetUserAutoPriceCardById(string id)
        {
            string sql = string.Empty;

            sql = "SELECT * FROM Web_AutoPriceCard WHERE ID = " + SqlNumber(id);

            return DbHelper.ExecuteDataTable(sql);
        }
        #endregion

        #region 删除会员自动生成点卡
        /// <summary>
        /// 删除会员自动生成点卡
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int DeleteUserAutoPriceCard(string ids)
        {
            string sql = string.Empty;

            sql = "DELETE FROM Web_AutoPriceCard WHERE id IN (" + SqlIdList(ids) + ")";

            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 增加一个新的自动生成点卡
        /// <summary>
        /// 增加一个新的自动生成点卡
        /// </summary>
        /// <returns></returns>
        public virtual int InsertNewUserAutoPriceCard(string price, string buyMoney)
        {
            string sql = string.Empty;

            // price and buyMoney are inserted as quoted strings; no numeric parsing happens in
            // this method.
            sql = @"INSERT INTO Web_AutoPriceCard (  price,  buyMoney  )"
                + @"VALUES(  '" + SqlText(price) + "',  '" + SqlText(buyMoney) + "'   ) ";

            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 更新单条自动生成点卡
        /// <summary>
        /// 更新单条自动生成点卡
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual int UpdateUserAutoPriceCard(string id, string price, string buyMoney)
        {
            string sql = string.Empty;

            sql = @"UPDATE Web_AutoPriceCard SET  price       =  '" + SqlText(price) + "',  buyMoney    =  '" + SqlText(buyMoney) + "'"
                + @"  WHERE ID    = " + SqlNumber(id) + " ";

            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        /// <summary>
        /// 商品的规格类型
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndexproductspec(string id)
        {
            // Square brackets are stripped first, so an id passed as "[12]" is queried as 12.
            // DISTINCT over specid, name and OrderID collapses the per-value rows of
            // Con_ProductSpec to one row per specification, highest OrderID first.
            id = id.Replace("[", "").Replace("]", "");

            string strSql = "SELECT DISTINCT specid,name,OrderID FROM Con_ProductSpec a INNER JOIN Web_Specification b ON b.ID = a.specID WHERE ProductID = " + SqlNumber(id) + " ORDER BY OrderID DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 真实商品的规格类型
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndextrueproductspec(string id)
        {
            id = id.Replace("[", "").Replace("]", "");

            // Unlike GetIndexproductspec, this filters by TrueProductID and returns every
            // Con_ProductSpec column without DISTINCT, giving one row per spec link of that true
            // product.
            string strSql = "SELECT a.* FROM Con_ProductSpec a INNER JOIN Web_Specification b ON b.ID = a.specID WHERE TrueProductID = " + SqlNumber(id) + " ORDER BY OrderID DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 商品的规格类型属性
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndexproductspecvalue(string productid, string specid)
        {
            productid = productid.Replace("[", "").Replace("]", "");
            specid = specid.Replace("[", "").Replace("]", "");

            // Returns the distinct values of one specification across all Con_ProductSpec rows of
            // a product. For example, productid 12 and specid 3 list each value of spec 3 used by
            // product 12, with its src.
            string strSql ="SELECT DISTINCT specvalueid,value,src,OrderID FROM Con_ProductSpec a INNER JOIN Web_SpecValue b ON b.ID = a.specValueID WHERE ProductID = " + SqlNumber(productid) + " AND a.SpecID = " + SqlNumber(specid) + " ORDER BY OrderID DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 真实商品的规格类型属性
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndextrueproductspecvalue(string trueproductid)
        {
            trueproductid = trueproductid.Replace("[", "").Replace("]", "");

            // There is no DISTINCT here, so each Con_ProductSpec link of the true product gives
            // one SpecvalueID row.
            string strSql = "SELECT SpecvalueID FROM Con_ProductSpec WHERE trueProductID = " + SqlNumber(trueproductid);

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 商品的规格类型属性
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndexdistspecvalue(string id)
        {
            id = id.Replace("[", "").Replace("]", "");
            // Lists each spec value used anywhere under the product once, whichever true product
            // it belongs to.
            string strSql = "SELECT DISTINCT SpecvalueID FROM Con_ProductSpec WHERE ProductID = " + SqlNumber(id);

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 商品规格对应的真实商品
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndexdistspecvalueproduct(string id, string pid)
        {
            id = id.Replace("[", "").Replace("]", "");
            pid = pid.Replace("[", "").Replace("]", "");

            // Maps a chosen spec value back to the trueproductid rows of the product that carry
            // it. Several rows come back when more than one true product shares the value.
            string strSql = "SELECT trueproductid FROM Con_ProductSpec WHERE specvalueid = " + SqlNumber(id) + " AND ProductID = " + SqlNumber(pid);

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 商品规格对应的商品图
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndexdistspecvalueimg(string id, string pid)
        {
            id = id.Replace("[", "").Replace("]", "");
            pid = pid.Replace("[", "").Replace("]", "");

            // Looks up the product image ids linked to one spec value of one product in
            // Con_SpecValueImg.
            string strSql = "SELECT productimgid FROM Con_SpecValueImg WHERE specvalueid = " + SqlNumber(id) + " AND ProductID = " + SqlNumber(pid);

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 真实产品信息_关联product，用于构造组合商品链接
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndextrueproduct(string id)
        {
            id = id.Replace("[", "").Replace("]", "");

            // Adds buynum from the parent Web_Product row to every Web_TrueProduct row of the
            // product.
            string sql = "SELECT T.*, P.buynum FROM Web_TrueProduct T INNER JOIN Web_Product P ON P.ID = T.ProductID WHERE ProductID = " + SqlNumber(id);

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 真实产品信息_关联product，用于构造组合商品链接
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndextrueproductuser(string id, string username)
        {
            string sql = string.Empty;
            string groupid = string.Empty;

            id = id.Replace("[", "").Replace("]", "");
            // The user name is stripped of square brackets in the same way as the ids before it is
            // used for the group lookup.
            username = username.Replace("[", "").Replace("]", "");

            DataTable groupinfo = GetUserGroupInfo(username);

            // With no group row for the user, the plain variant price T.Price is returned through
            // T.*. Otherwise a group-specific price can replace it.
            if (groupinfo.Rows.Count == 0)
            {
                sql = "SELECT T.*, P.buynum FROM Web_TrueProduct T INNER JOIN Web_Product P ON P.ID = T.ProductID WHERE ProductID = " + SqlNumber(id);
            }
            else
            {
                // Only the first group row's ID is used.
                groupid = groupinfo.Rows[0]["ID"].ToString();

                // The columns are listed one by one so that Price can be replaced by
                // ISNULL(PR.Price, T.Price). If a Web_Price row exists for this variant and group,
                // for example 88.00 against a base of 99.00, 88.00 is returned; otherwise the base
                // price is.
                sql = "SELECT   T.[ID]" +
                    "         ,T.[ProductID]" +
                    "         ,T.[Barcode]" +
                    "         ,T.[Title]" +
                    "         ,T.[BN]" +
                    "         ,T.[Cost]" +
                    "         ,T.[MarketPrice]" +
                    "         ,T.[Name]" +
                    "         ,T.[Weight]  " +
                    "         ,T.[Unit]" +
                    "         ,T.[Store]" +
                    "         ,T.[StorePlace]" +
                    "         ,T.[FreeZ]" +
                    "         ,T.[PdtSpec]" +
                    "         ,T.[PdtDesc]" +
                    "         ,T.[Props]" +
                    "         ,T.[UpdateTime]" +
                    "         ,T.[LastModify]" +
                    "         ,T.[IsDel]" +
                    "         ,T.[IsOnSale]" +
                    "         ,T.[PropertyList], P.buynum, ISNULL(PR.Price, T.Price) AS Price " +
                    " FROM Web_TrueProduct T INNER JOIN Web_Product P ON P.ID = T.ProductID " +
                    "   LEFT JOIN Web_Price PR ON PR.TrueProductID = T.ID AND PR.GroupID = " + SqlNumber(groupid) +
                    "  WHERE T.ProductID =" + SqlNumber(id);
            }
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 真实产品信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndextrueproductdetail(string id)
        {
            id = id.Replace("[", "").Replace("]", "");

            string sql = "SELECT * FROM Web_TrueProduct WHERE ID = " + SqlNumber(id);

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 产品分类，过滤已有规格属性
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndexcategoryspec(string id, string spec)
        {
            id = id.Replace("[", "").Replace("]", "");
            // spec arrives as a bracketed list separated by "||", for example "[3]||[7]". It
            // becomes "3,7" for the NOT IN filter, so the specifications already chosen are left
            // out.
            spec = spec.Replace("[", "").Replace("]", "").Replace("||", ",");

            // CategoryFamily is searched for the id wrapped in commas, so id 5 matches ",1,5," but
            // not ",15,". This only finds the first or last entry if CategoryFamily has commas
            // around every entry.
            string sql = @"SELECT DISTINCT SpecID, s.Name 
  FROM Con_ProductSpec ps 
   INNER JOIN Web_Product p 
   ON p.ID = ps.ProductID 
   INNER JOIN Web_Specification s 
   ON s.ID = ps.SpecID 
   WHERE CHARINDEX(',"+SqlText(id)+@",', CategoryFamily) > 0
   AND SpecID NOT IN (" + SqlIdList(spec) + @")";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 产品分类下的规格属性值
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndexcategoryspecvalue(string id, string specid)
        {
            id = id.Replace("[", "").Replace("]", "");
            specid = specid.Replace("[", "").Replace("]", "");

            // Uses the same comma-wrapped category match as GetIndexcategoryspec, limited to the
            // values of one SpecID and listed once each.
            string sql = @"SELECT DISTINCT SpecValueID, s.Value, s.src 
  FROM Con_ProductSpec ps 
   INNER JOIN Web_Product p
   ON p.ID = ps.ProductID 
   INNER JOIN Web_SpecValue s
   ON s.ID = ps.SpecValueID 
   WHERE CHARINDEX('," + SqlText(id) + @",', CategoryFamily) > 0
   AND ps.SpecID = " + SqlNumber(specid);

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 产品所有属性值
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndexspecvalue(string specid)
        {
            specid = specid.Replace("[", "").Replace("]", "");

            string sql = "SELECT * FROM Web_SpecValue WHERE SpecID = " + SqlNumber(specid);

            return DbHelper.ExecuteDataTable(sql);
        }

        #region 文档管理
        /// <summary>
        /// 取得所有文档
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetDocumentAll()
        {
            // The LEFT JOIN keeps documents whose CategoryID has no matching category; for those
            // rows CategoryName is null.
            string sql = "SELECT p.*,pc.Name AS CategoryName FROM Web_Attachment p LEFT JOIN Web_AttachmentCategory pc ON pc.ID = p.CategoryID ORDER BY p.ID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 添加一个文档
        /// </summary>
        /// <returns></returns>
        public virtual int InsertDocument(Attachment info)
        {
            // CategoryID is stored as a quoted string, like the text fields.
            string sql = "INSERT INTO Web_Attachment (Name, Description, Src, CategoryID) VALUES ('"
                        + SqlText(info.Name) + "','"
                        + SqlText(info.Description) + "','"
                        + SqlText(info.Src) + "','" + SqlText(info.CategoryID) + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 更新一个文档的信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public virtual int UpdateDocument(string id, Attachment info)
        {
            // When info.Src is empty, the Src assignment is left out of SET, so editing a document
            // without a new file keeps its stored path. For example, Src "" produces SET Name =
            // ..., Description = ..., CategoryID = ....
            string sql = "UPDATE Web_Attachment SET Name = '"
                                + SqlText(info.Name) + "',"
                                + "Description = '" + SqlText(info.Description) + "',"
                                + (info.Src == "" ? "" : "Src = '" + SqlText(info.Src) + "',")
                                + "CategoryID = '" + SqlText(info.CategoryID) + "'"
                                + " WHERE id = " + SqlNumber(id);
            return DbHelper.ExecuteNonQuery(sql);

        }
        /// <summary>
        /// 删除文档
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int DeleteDocument(string ids)
        {
            string sql = "DELETE FROM Web_Attachment WHERE id IN (" + SqlIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 取得所有文档分类
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetDocumentCategoryAll()
        {
            string sql = "SELECT * FROM Web_AttachmentCategory ORDER BY ID DESC";
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 取得一个文档分类
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetDocumentCategoryById(string id)
        {
            string sql = "SELECT * FROM Web_AttachmentCategory WHERE id =" + SqlNumber(id);
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 添加一个文档分类
        /// </summary>
        /// <returns></returns>
        public virtual int InsertDocumentCategory(AttachmentCategory info)
        {
            string sql = "INSERT INTO Web_AttachmentCategory (Name, Description) VALUES ('"
                        + SqlText(info.Name) + "','"
                        + SqlText(info.Description) + "')";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 更新一个文档分类的信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public virtual int UpdateDocumentCategory(string id, AttachmentCategory info)
        {
            string sql = "UPDATE Web_AttachmentCategory SET Name = '"
                                + SqlText(info.Name) + "',"
                                + "Description = '" + SqlText(info.Description) + "'"
                                + " WHERE id = " + SqlNumber(id);
            return DbHelper.ExecuteNonQuery(sql);

        }
        /// <summary>
        /// 删除文档分类
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public virtual int DeleteDocumentCategory(string ids)
        {
            // Only category rows are removed. Documents pointing at these ids are not changed by
            // this statement, and afterwards they show a null CategoryName in the LEFT JOIN
            // queries.
            string sql = "DELETE FROM Web_AttachmentCategory WHERE id IN (" + SqlIdList(ids) + ")";
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 查询符合条件的文档列表
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetDocumentSearch(string Name, string CategoryID)
        {
            // WHERE 1=1 lets each optional filter be appended with AND. An empty Name or
            // CategoryID skips that filter, so both empty return every document. Name is matched
            // as a substring with LIKE '%...%'.
            string sql = "SELECT a.*,c.Name AS CategoryName FROM Web_Attachment a LEFT JOIN Web_AttachmentCategory c ON c.ID = a.CategoryID WHERE 1=1";
            if (Name != "")
                sql = sql + " AND a.Name LIKE '%" + SqlText(Name) + "%'";
            if (CategoryID != "")
                sql = sql + " AND a.CategoryID = " + SqlNumber(CategoryID) + "";
            sql += " ORDER BY a.id DESC";

            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 通过ID读取一个文档
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetDocumentById(string id)
        {
            string sql = "SELECT * FROM Web_Attachment WHERE id =" + SqlNumber(id);
            return DbHelper.ExecuteDataTable(sql);
        }

        #endregion

        /// <summary>
        /// 会员表达加入商品【废弃】
        /// </summary>
        public virtual int InsertCartById(string id, string guid, string count, string username, string prop, string propname, string isfitting, string fittingproductid, string ispresent, string isscore)
        {
            // Each shorter overload forwards with a default for the next parameter: trueprice "",
            // then snatchid "0", bindingId "", and trueproductid "", ending at the full version.
            return InsertCartById(id, guid, count, username, prop, propname, isfitting, fittingproductid, ispresent, isscore, "");
        }

        /// <summary>
        /// 会员表达加入商品【废弃2】
        /// </summary>
        public virtual int InsertCartById(string id, string guid, string count, string username, string prop, string propname, string isfitting, string fittingproductid, string ispresent, string isscore, string trueprice)
        {
            // snatchid defaults to "0", the one value the full version treats as no snatch item.
            return InsertCartById(id, guid, count, username, prop, propname, isfitting, fittingproductid, ispresent, isscore, trueprice, "0");
        }
        
        /// <summary>
        /// 会员表达加入商品【废弃3】
        /// </summary>
        public virtual int InsertCartById(string id, string guid, string count, string username, string prop, string propname, string isfitting, string fittingproductid, string ispresent, string isscore, string trueprice, string snatchid)
        {
            // An empty bindingId makes the full version insert an ordinary, unbundled cart row.
            return InsertCartById(id, guid, count, username, prop, propname, isfitting, fittingproductid, ispresent, isscore, trueprice, snatchid, string.Empty);
        }

        /// <summary>
        /// 会员表达加入商品【废弃4】
        /// </summary>
        public virtual int InsertCartById(string id, string guid, string count, string username, string prop, string propname, string isfitting, string fittingproductid, string ispresent, string isscore, string trueprice, string snatchid, string bindingId)
        {
            // An empty trueproductid makes the full version look one up from the product id.
            return InsertCartById(id, guid, count, username, prop, propname, isfitting, fittingproductid, ispresent, isscore, trueprice, snatchid, bindingId, string.Empty);
        }


        /// <summary>
        /// 会员表达加入商品 返回影响的记录数
        /// </summary>
        /// <param name="id"></param>
        /// <param name="username">用户名</param>
        /// <param name="count">添加数量</param>
        /// <param name="prop">相对于products.propertys 的propid</param>
        /// <param name="propname">扩展属性名</param>
        /// <param name="isfitting">是否为配件</param>
        /// <param name="fittingproductid">如果isfitting=True, 指定是哪种商品的配件， isfitting=False 时为0</param>
        /// <param name="ispresent">是否为换购商品</param>
        /// <param name="isscore">是否积分换购商品</param>
        public virtual int InsertCartById(string id, string guid, string count, string username, string prop, string propname, string isfitting, string fittingproductid, string ispresent, string isscore, string trueprice, string snatchid, string bindingId, string trueproductid)
        {
            // isentity starts at 1 and becomes 0 for a product flagged IsVirtual. ChangeScore
            // stays 0 and Score keeps the product's value unless the row is a score exchange.
            string isentity = "1";
            string ChangeScore = "0";
            string Score = "0";
            propname = utils.CheckStr(propname);
            // The LEFT JOIN to Web_Fitting supplies F.Price only for the pair of fittingproductid
            // and this product. Later code reads columns by position (1 to 3 in the bundle branch,
            // 4 Number, 5 CategoryID, 6 SrcDetail), so the SELECT list order must not change.
            string sql = "SELECT P.Name, P.MarketPrice, P.MemberPrice, P.Weight, P.Number, P.CategoryID, P.SrcDetail, P.PresentPrice, F.Price, P.ChangeScore, P.Score, P.IsVirtual FROM Web_Product P LEFT JOIN Web_Fitting F ON F.FittingID = P.ID AND F.ProductID = " + SqlNumber(fittingproductid) + " WHERE P.id = " + SqlNumber(id);
            DataTable pinfo = DbHelper.ExecuteDataTable(sql);

            if (pinfo.Rows.Count != 0)
            {
                string name = utils.CheckStr(pinfo.Rows[0]["Name"].ToString());
                string Number = string.Empty;
                Number = pinfo.Rows[0][4].ToString();
                // price starts as the caller's trueprice and may be replaced below. The three
                // flags are checked in order and the last one set wins: ispresent and isscore both
                // "1" give a name ending "(换购)(积分换购)" and a price of 0.00.
                string price = trueprice;
                Score = pinfo.Rows[0]["Score"].ToString();

                if (ispresent == "1")
                {
                    name += "(换购)";
                    price = pinfo.Rows[0]["PresentPrice"].ToString();
                }

                if (isfitting == "1")
                {
                    name += "(配件)";
                    price = pinfo.Rows[0]["Price"].ToString();
                }

                // A score exchange costs no money: price becomes 0.00, the earned Score is
                // cleared, and UseScore receives the product's ChangeScore.
                if (isscore == "1")
                {
                    name += "(积分换购)";
                    price = "0.00";
                    Score = "0";
                    ChangeScore = pinfo.Rows[0]["ChangeScore"].ToString();
                }

                // Any snatchid other than "0" adds the marker, including an empty string.
                if (snatchid!="0")
                {
                    name += "(夺宝奇兵)";
                }


                if (pinfo.Rows[0]["IsVirtual"].ToString() == "1")
                {
                    isentity = "0";
                }

                string weight = string.Empty;
                string memberprice = string.Empty;
                string marketprice = string.Empty;

                // When no true product is given, one is looked up from the product id. If that
                // also yields an empty string, an unbundled row keeps the product's Number and
                // gets blank weight, market price and member price.
                if (trueproductid.Length == 0) trueproductid = DatabaseProvider.GetInstance().GetTrueIdByProductId(id);

                if (trueproductid.Length > 0)
                {
                    sql = "SELECT * FROM Web_TrueProduct WHERE id = " + SqlNumber(trueproductid);
                    DataTable ttruepro = DbHelper.ExecuteDataTable(sql);
                    // A matching Web_TrueProduct row replaces propname with PdtDesc and Number
                    // with BarCode, and supplies weight and prices. Its Price fills OrderPrice
                    // only when nothing earlier set a price: trueprice "" with no flags takes the
                    // variant Price.
                    if (ttruepro.Rows.Count != 0)
                    {
                        propname = utils.CheckStr(ttruepro.Rows[0]["PdtDesc"].ToString());
                        Number = ttruepro.Rows[0]["BarCode"].ToString();
                        weight = ttruepro.Rows[0]["weight"].ToString();
                        if (price.Length == 0) price = ttruepro.Rows[0]["Price"].ToString();
                        marketprice = ttruepro.Rows[0]["MarketPrice"].ToString();
                        memberprice = ttruepro.Rows[0]["Price"].ToString();
                    }
                }

                // Without a binding id, the row takes weight and prices from the true product and
                // records trueproductid. With one, MarketPrice, MemberPrice, Weight and Number
                // come from the Web_Product row by position, and no trueproductid is stored.
                if (String.IsNullOrEmpty(bindingId))
                {
                    sql = @" INSERT INTO Web_Cart  ( productid, guid, count, username, Name, MarketPrice, MemberPrice, Weight, Number, CategoryID, Src, propertysText, propertysid, OrderPrice, IsFitting, FittingProductID, IsChangeSale, IsScore, UseScore, snatchid, Score, isentity, trueproductid)"
                            + @" VALUES ( '" + SqlText(id) + "','" + SqlText(guid) + "','" + SqlText(count) + "','" + SqlText(username) + "','" + name + "','" + SqlText(marketprice) + "','" + SqlText(memberprice) + "','" + SqlText(weight) + "','" + SqlText(Number) + "', '" + SqlText(pinfo.Rows[0][5].ToString()) + "','" + SqlText(pinfo.Rows[0][6].ToString())
                            + "', '" + propname + "', '" + SqlText(prop) + "', '" + SqlText(price) + "', '" + SqlText(isfitting) + "', '" + SqlText(fittingproductid) + "', '" + SqlText(ispresent) + "', '" + SqlText(isscore) + "',  '" + SqlText(ChangeScore) + "', '" + SqlText(snatchid) + "', '" + SqlText(Score) + "', '" + SqlText(isentity) + "', '" + SqlText(trueproductid) + "')";
                }
                else
                {
                    sql = @" INSERT INTO Web_Cart  ( productid, guid, BindingID, count, username, Name, MarketPrice, MemberPrice, Weight, Number, CategoryID, Src, propertysText, propertysid, OrderPrice, IsFitting, FittingProductID, IsChangeSale, IsScore, UseScore, snatchid, Score, isentity)"
                            + @" VALUES ( '" + SqlText(id) + "','" + SqlText(guid) + "','" + SqlText(bindingId) + "','" + SqlText(count) + "','" + SqlText(username) + "','" + name + "','" + SqlText(pinfo.Rows[0][1].ToString()) + "','" + SqlText(pinfo.Rows[0][2].ToString()) + "','" + SqlText(pinfo.Rows[0][3].ToString()) + "', '" + SqlText(pinfo.Rows[0][4].ToString()) + "','" + SqlText(pinfo.Rows[0][5].ToString()) + "','" + SqlText(pinfo.Rows[0][6].ToString())
                            + "', '" + propname + "', '" + SqlText(prop) + "', '" + SqlText(price) + "', '" + SqlText(isfitting) + "', '" + SqlText(fittingproductid) + "', '" + SqlText(ispresent) + "', '" + SqlText(isscore) + "',  '" + SqlText(ChangeScore) + "', '" + SqlText(snatchid) + "', '" + SqlText(Score) + "', '" + SqlText(isentity) + "')";
                }


                // Returns the number of rows inserted, normally 1.
                return DbHelper.ExecuteNonQuery(sql);
            }
            else
            {
                return 1;//表示商品已被删除，所以返回1
            }
        }

        /// <summary>
        /// 所有购物车中的绑定商品
        /// </summary>
        public virtual DataTable GetIndexcartbindingproduct(string bindingid, string guid)
        {
            // Lists every cart row of one bundle within one cart guid.
            string sql = string.Format("select * from Web_Cart where BindingID={0} and guid='{1}'", SqlNumber(bindingid), SqlText(guid));
            return DbHelper.ExecuteDataTable(sql);
        }


        /// <summary>
        /// 会员所属的购物车绑定商品
        /// </summary>
        public virtual DataTable GetIndexcartbindingbyusername(string username)
        {
            username = username.Replace("[", "").Replace("]","");
            // Returns binding rows joined to their sale definition. A binding is kept only if its
            // cart still holds at least one row of that binding for this user.
            string sql = string.Format(@"select * from Web_CartBinding cb INNER JOIN Web_BindingSale b ON b.id = cb.BindingID where exists (select top 1 * from Web_Cart c where c.BindingID=cb.BindingID AND c.GUID=cb.CartGuid and c.UserName='{0}')", SqlText(username));
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 会员所属的购物车绑定商品
        /// </summary>
        public virtual DataTable GetIndexcartbinding(string bindingid, string guid, string username)
        {
            username = username.Replace("[", "").Replace("]", "");
            // The format arguments are in a different order from their use in the query: {0} is
            // the user name, {1} the binding id, and {2} the cart guid.
            string sql = string.Format(@"select * from Web_CartBinding cb INNER JOIN Web_BindingSale b ON b.id = cb.BindingID where bindingid={1} and cartguid='{2}' and exists (select top 1 * from Web_Cart c where c.BindingID=cb.BindingID AND c.GUID=cb.CartGuid and c.UserName='{0}')", SqlText(username), SqlNumber(bindingid), SqlText(guid));
            return DbHelper.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 更新购物车绑定商品
        /// </summary>
        public virtual int UpdateCateBindingByBindingId(string bidningid, string guid, int count)
        {
            // Recomputes the bundle totals from the new count rather than adding to them. For
            // example, count 3 with MemberPrice 40 gives SaleCount 3 and OrderPrice 120, and Score
            // becomes 3 times b.Score. The product rows in Web_Cart are not changed by this
            // statement.
            string sql = string.Format("update cb set SaleCount={0}, OrderPrice={0} * MemberPrice, cb.Score={0} * b.Score from Web_CartBinding cb inner join Web_BindingSale b on b.id=cb.bindingid where cb.BindingID='{1}' and cb.CartGuid='{2}'", count, (bidningid ?? string.Empty).Replace("'", "''"), (guid ?? string.Empty).Replace("'", "''"));
            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 增加绑定购物车
        /// </summary>
        public virtual int InsertCartBindingByBindingId(string bindingId, string guid, int count, string username, string prop, string propname, string isfitting, string fittingproductid, string ispresent, string isscore)
        {
            // Both the bundle's product list and its sale definition must return rows; otherwise
            // nothing is inserted and 0 is returned.
            DataTable prinfo = GetIndexbindingproductbybindingid(bindingId);
            DataTable bsinfo = GetBindingSaleByBindingId(bindingId);
            if (prinfo != null && bsinfo != null && prinfo.Rows.Count > 0 && bsinfo.Rows.Count > 0)
            {
                string sql = string.Empty;

                foreach (DataRow pr in prinfo.Rows)
                {
                    // Each bundled product is added as its own cart row with quantity count times
                    // ProductCount: 2 bundles of a product with ProductCount 3 give 6. Passing
                    // bindingId sends it into the bundle branch of InsertCartById. Their return
                    // values are ignored.
                    InsertCartById(pr["ID"].ToString(), guid, (count * int.Parse(pr["ProductCount"].ToString())).ToString(), username, prop, propname, isfitting, fittingproductid, ispresent, isscore, string.Empty, "0", bindingId);
                }
                // The binding row stores totals for the whole bundle: OrderPrice is MemberPrice
                // times count and Score is Score times count, so 59.90 and 2 give 119.80. The
                // method returns only this insert's row count.
                sql = "insert into Web_CartBinding (BindingID, CartGuid, BindingName, SaleCount, OrderPrice, Score) values ('" + SqlText(bindingId) + "','" + SqlText(guid) + "', '" + SqlText(bsinfo.Rows[0]["BindingName"].ToString()) + "'," + count + ", " + decimal.Parse(bsinfo.Rows[0]["MemberPrice"].ToString()) * count + ", " + int.Parse(bsinfo.Rows[0]["Score"].ToString()) * count + ")";
                return DbHelper.ExecuteNonQuery(sql);
            }
            else
            {
                return 0;
            }
            
        }

        /// <summary>
        /// 删除绑定商品
        /// </summary>
        public virtual int DeleteCartBindingByBindingId(string bindingid, string guid, string username)
        {
            // Each bundled product's cart row is removed through DeleteCartById before the
            // Web_CartBinding row is deleted. If the bundle lists no products, neither step runs
            // and 0 is returned.
            DataTable prinfo = GetIndexbindingproductbybindingid(bindingid);
            if (prinfo != null && prinfo.Rows.Count > 0)
            {
                string sql = string.Empty;

                foreach (DataRow pr in prinfo.Rows)
                {
                    DeleteCartById(pr["ID"].ToString(), guid, username);
                }

                sql = "delete from Web_CartBinding where BindingID=" + SqlNumber(bindingid) + " and CartGuid='" + (guid ?? string.Empty).Replace("'", "''") + "'";
                return DbHelper.ExecuteNonQuery(sql);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 会员购物车更新数量
        /// </summary>
        /// <param name="id"></param>
        /// <param name="guid"></param>
        /// <param name="count"></param>
        /// <param name="prop">相对于products.propertys 的propid</param>
        public virtual int UpdateCartById(string id, string guid, string count, string prop, string fittingproductid)
        {
            // Adds count to the stored quantity instead of setting it, so count 2 on a row holding
            // 3 leaves 5. Only unbundled rows (bindingid null or 0) that are not score exchanges
            // and match product, guid, properties and fitting are changed. A result of 0 means no
            // such row exists.
            string sql = "UPDATE Web_Cart SET count = count + " + SqlNumber(count) + " WHERE (bindingid IS NULL OR bindingid = 0) and productid = " + SqlNumber(id) + " AND guid = '" + SqlText(guid) + "' AND propertysid = '" + SqlText(prop) + "' AND fittingproductid = " + SqlNumber(fittingproductid) + " AND isscore = 0";

            return DbHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Splits a comma-separated id list, passes each element through SqlNumber, and rejoins the
        /// results for an IN (...) clause. For example, "1,2,3" is rebuilt element by element; no
        /// element is dropped, and order and duplicates are kept.
        /// </summary>
        private static string SqlIdList(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = SqlNumber(parts[i]);
            return string.Join(",", parts);
        }
    }
}
