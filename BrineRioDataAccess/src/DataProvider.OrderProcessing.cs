/*
 * Implements order-related data access for the DataProvider partial class against an Access-style
 * database, building SQL text by concatenation with values first passed through utils.CheckStr or
 * int.Parse. UpdateOrderState is the hub of the file. It opens one DBTran transaction, reads the
 * order, and checks that the member and group-buy rows exist. Then, by old and new status, it
 * calls the private helpers SetGroupBuyOrderCancel, SetOrderOutStock, SetScoreWithProduct and
 * SetUseScoreWithProduct on that same transaction, writes the new status and commits. The helpers
 * catch their own exceptions and report failure through negative return codes, which the caller
 * turns into a throw so the whole transaction rolls back. The other methods are single statements
 * run through DbHelper: price and remark updates, member-group price lookups, and paged reads of
 * guide and product rows whose field lists go through QuoteFieldList.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;

using BrineRio.Entity;
using BrineRio.Config;
using BrineRio.Common;
using BrineRio.Data;


namespace BrineRio.Data.Access
{
	/// <summary>
	/// 数据库操作类
	/// </summary>
	public partial class DataProvider : IDataProvider
	{

        #region 共用方法


        /// <summary>
        /// 获取主键
        /// </summary>
        /// <returns></returns>
        public string GetInsertID()
        {
            // Reads the last identity value and returns it as text. When the query yields no row,
            // returns null or throws, the result is the fixed fallback string -32768, so callers
            // must test for that value instead of catching an exception.
            string SQLStr = "";
            string newid = "";
            DataTable dt=null;
            try
            {
                // IIF(ISNULL(...)) is the Access form of a null test: when @@identity is null the
                // query still returns one row, holding -32768 instead of a null cell.
                SQLStr = "SELECT IIF(ISNULL(@@identity), -32768,@@identity) AS MaxID";
                dt = DbHelper.ExecuteDataTable(SQLStr);
                if ((dt != null) && (dt.Rows.Count > 0))
                {
                    // ToString keeps the identity as text, so an identity of 57 comes back as
                    // "57".
                    newid = dt.Rows[0]["MaxID"].ToString();
                }
                else
                {
                    newid = "-32768";
                }
            }
            catch
            {
                // Any exception, such as a failing connection, gives the same fallback as an empty
                // result.
                newid = "-32768";
            }
            return newid;
        }

        /// <summary>
        /// 用于备份表结构的SQL语句
        ///  该方法用于特殊用途，别动。
        /// </summary>
        /// <param name="uid">用户名</param>
        /// <param name="pwd">密码</param>
        /// <param name="sql">SQL</param>
        /// <returns>DataTable</returns>
        public DataTable GetTable(string uid, string pwd, string sql)
        {
            // Runs the caller's sql only after a Web_Admin row matches both name and password. A
            // failed match returns null, and so does any exception, so null alone does not tell a
            // bad login from a failing query.
            try
            {
                string SQLStr;
                DataTable dt;
                // Both credentials pass through utils.CheckStr before they are placed inside the
                // quoted literals; the sql argument itself is passed on unchanged.
                SQLStr = "SELECT * FROM Web_Admin WHERE [Name] = '" + utils.CheckStr(uid) + "' AND [Pass] = '" + utils.CheckStr(pwd) + "' ";
                dt = DbHelper.ExecuteDataTable(SQLStr);
                if ((dt != null) && (dt.Rows.Count > 0))
                {
                    // A second call runs the caller's statement, and its table is returned as is.
                    return DbHelper.ExecuteDataTable(sql);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                // Exceptions from either the login query or the caller's query end here.
                return null;
            }
        }

        /// <summary>
        /// 用于备份表结构的SQL语句
        /// </summary>
        /// <param name="uid">用户名</param>
        /// <param name="pwd">密码</param>
        /// <param name="sql">SQL</param>
        /// <returns>操作变动行数</returns>
        public int ExecSql(string uid, string pwd, string sql)
        {
            // Uses the same credential gate as GetTable, but for statements that change data. It
            // returns the affected-row count on success, -2 when no Web_Admin row matches, and -1
            // on any exception, so callers can tell the two failures apart.
            try
            {
                string SQLStr;
                DataTable dt;
                SQLStr = "SELECT * FROM Web_Admin WHERE [Name] = '" + utils.CheckStr(uid) + "' AND [Pass] = '" + utils.CheckStr(pwd) + "' ";
                dt = DbHelper.ExecuteDataTable(SQLStr);
                if ((dt != null) && (dt.Rows.Count > 0))
                {
                    // The return value is whatever row count DbHelper reports for the caller's
                    // statement.
                    return DbHelper.ExecuteNonQuery(sql);
                }
                else
                {
                    // -2 is returned only for a failed match; the catch below covers exceptions in
                    // either query.
                    return -2;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 替换掉 字符串列 中的 字符串
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="FiledName">列名</param>
        /// <param name="oldValue">要被替换掉的值</param>
        /// <param name="newValue">要与之换的值</param>
        /// <returns>返回替换掉后的DataTable，如果出错，返回null</returns>
        public  DataTable Replace(DataTable dt, string FiledName, string oldValue, string newValue)
        {
            // Edits the rows of dt in place and then returns a copy, so the table the caller
            // passed in is changed too. A null table, an unknown column name or an empty oldValue
            // (which String.Replace rejects) all end in the catch and give null.
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // ToString turns DBNull into an empty string, so a null cell is written back
                    // as an empty string; for example "a-b" with oldValue "-" and newValue "/"
                    // becomes "a/b".
                    dr[FiledName] = dr[FiledName].ToString().Replace(oldValue, newValue);
                }
                
                // The copy holds its own rows, so later edits to the returned table do not reach
                // dt.
                return  dt.Copy();
            }
            catch
            {
                return null;
            }
        }
        #endregion

		#region 订单处理
		/// <summary>
        /// 修改订单价格
        /// </summary>
        /// <param name="id">订单号</param>
        /// <param name="price">订单价格</param>
        /// <param name="remark">备注</param>
        /// <returns>-1 正确 0失败</returns>
        public int UpdateOrderPrice(string id, decimal price, string remark)
        {
            // Changes the stored price and writes a Web_OrderPriceModifytLog row in one
            // transaction; an order number that matches no row ends in the catch.
            int result = 0;
            
            decimal OldPrice = 0;
            string SQLStr = "";

            string strIP = "";
            string strSysUser = "";

            // Declared outside the try so the catch can roll back the same transaction.
            DBTran conn = null;
            DataTable dt = null;
            try
            {
                // The price update and the log insert share one DBTran, so a failure in either
                // leaves neither written.
                conn = new DBTran();
                conn.BeginTran();

                //修改订单表
                SQLStr = "UPDATE Web_Order SET " +
                             "  [Price] = " + price +
                             " WHERE Number = '" + utils.CheckStr(id) + "' ";

                // ExecSql returns the affected-row count; zero means no order has that Number.
                result = conn.ExecSql(SQLStr);

                if (result <= 0)
                {
                    // Thrown only to reach the catch, which rolls back and reports failure.
                    throw new System.ArgumentOutOfRangeException();
                }
                else
                {
                    // The client IP from utils.GetTrueIp is stored in the log row next to the new
                    // price and remark.
                    strIP = utils.GetTrueIp().Trim();

                    //记录修改订单操作历史
                    SQLStr = "INSERT INTO Web_OrderPriceModifytLog (" +
                                "  OrderNumber," +
                                "  ModifyPrice," +
                                "  [IP]," +
                                "  [Remark]" +
                                "  ) VALUES (" +
                                "  '" + utils.CheckStr(id) + "', " +
                                "  " + price + ", " +
                                "  '" + strIP + "'," +
                                "  '" + utils.CheckStr(remark) + "'" +
                                "  ) ";
                    // The insert's row count is not checked; only an exception here undoes the
                    // price change.
                    conn.ExecSql(SQLStr);
                }

                conn.Commit();
                
                // Reached only after Commit succeeds, so the price and its log row are both
                // stored.
                return -1;
            }
            catch
            {
                // Rollback runs for any exception, including the deliberate one for an unknown
                // order number.
                conn.RollBack();
                return 0;
            }


        }
        
        /// <summary>
        /// 获取 订单价格修改日志记录 
        /// </summary>
        /// <returns>订单价格修改日志记录 </returns>
        public DataTable GetOrderPriceModifytLog(string OrderNumber)
        {
            // Returns raw log rows with every column; no ordering is applied.
            string SQLStr = "";

            // WHERE 1=1 lets the optional filter be appended with AND without checking whether a
            // WHERE already exists.
            SQLStr = "SELECT * " +
            "  FROM Web_OrderPriceModifytLog " +
            " WHERE 1=1 ";

            // An empty OrderNumber returns every log row; any other value filters to that one
            // order.
            if (OrderNumber != "")
                SQLStr = SQLStr + " AND OrderNumber = '" + utils.CheckStr(OrderNumber) + "' "; 

            // Runs outside any transaction and without a try block, so database errors reach the
            // caller.
            return DbHelper.ExecuteDataTable(SQLStr);
        }

               
        /// <summary>
        /// 修改订单状态
        /// （根据状态作相应操作，如增加用户积分、减少用户积分、减少商品库存、增加商品库存、更新抢购订单数量等）
        /// </summary>
        /// <param name="id">订单号</param>
        /// <param name="st">订单状态</param>
        /// <param name="adminRemark">管理员对订单的备注</param>
        /// <returns>操作变动行数 返回 -1 则表示出错  返回 -2 则表示会员不存在  返回 -3 则表示抢购产品不存在</returns>
        public int UpdateOrderState(string id, string st, string adminRemark)
        {
            // result doubles as the return code. It starts as the number of order rows read, is
            // overwritten by each helper call, and finally becomes the row count of the status
            // update. The negative codes -2 (member missing), -3 (group-buy item missing), -4
            // (short stock, passed up from SetOrderOutStock) and -5 (group-buy cancel failed) are
            // set before a throw and survive the catch, while other failures become -1.
            int result = 0;
            string SQLStr = "";
            int oldstatus = 0;

            int StatusID = 0;

            int groupbuyid = 0;


            bool blIsOut = false;
            bool blCOD = false;
            string UserName = "";

            DBTran conn = null;
            BaseConfigNode node = null;
            DataTable dt = null;
            DataTable dtUserInfo = null;
            DataTable dtGroupbuyInfo = null;
            try
            {
                

                // 获取配置文件配置的项
                node = ReadMutiNode("ByStockTiming");
                

                // Every read and write below, including those inside the helpers, goes through
                // this one transaction, so the final Commit or RollBack covers stock, score and
                // status changes together.
                conn = new DBTran();
                conn.BeginTran();

                // The order is read through the same transaction that makes the updates, so
                // StatusID and IsOut come from the connection that changes them.
                SQLStr = " SELECT * FROM Web_Order WHERE [Number] = '" + utils.CheckStr(id) + "' ";
                dt = conn.GetTable(SQLStr);

                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    // Seeds result with a positive value so that transitions with no side effects
                    // still reach the status update below.
                    result = dt.Rows.Count;//更新成功的行数目


                    oldstatus = Convert.ToInt32(dr["StatusID"]);//原订单状态
                    // Convert.ToInt32 throws on a non-numeric st; result is already positive at
                    // that point, so the catch turns it into -1.
                    StatusID = Convert.ToInt32(st);//要变成的订单状态

                    groupbuyid = Convert.ToInt32(dr["GroupBuyID"]);//抢购ID
                    UserName = dr["UserName"].ToString().Trim();

                    // A null adminRemark keeps the stored remark, because the final update always
                    // rewrites AdminRemark.
                    if (adminRemark == null)
                        adminRemark = dr["AdminRemark"].ToString();


                    // Only a stored value of 1 counts as true; any other value, including an empty
                    // cell, counts as false.
                    blIsOut = (dr["IsOut"].ToString() == "1");//订单商品是否已经出库
                    blCOD = (dr["IsCOD"].ToString() == "1");//此订单是否是货到付款
                    //订单状态说明：
                    //-3： 缺货取消
                    //-2： 客户取消
                    // 0： 未处理
                    // 1： 已经处理
                    // 2： 等待发货
                    // 3： 已经发货
                    // 4： 完成交易
                    // 5： 退货


                    //会员订单，必须会员存在
                    if (UserName != "")
                    {
                        // For a member order whose user row no longer exists, the whole change
                        // fails with -2 and nothing is written.
                        SQLStr = "SELECT * FROM Web_User WHERE [Name] = '" + UserName + "' ";
                        dtUserInfo = conn.GetTable(SQLStr);
                        if (dtUserInfo == null || dtUserInfo.Rows.Count <= 0)
                        {
                            // Set before throwing, because the catch only rewrites positive
                            // values; the method then returns -2.
                            result = -2;
                            throw new System.ArgumentOutOfRangeException("UserName");
                        }
                    }

                    //判断订单是否是抢购产品为抢购订单，必须管理管理中心的抢购产品存在
                    if (groupbuyid != 0)
                    {
                        // groupbuyid is an int, so the IN list always holds exactly one number.
                        SQLStr = "SELECT * FROM Web_GroupBuy WHERE [ID] IN ( " + groupbuyid.ToString() + ")";
                        dtGroupbuyInfo = conn.GetTable(SQLStr);
                        if (dtGroupbuyInfo == null || dtGroupbuyInfo.Rows.Count <= 0)
                        {
                            // Set before throwing so the rollback path returns -3.
                            result = -3;
                            throw new System.ArgumentOutOfRangeException("GroupBuyID");
                        }
                    }
                    //----------------------------------------
                    //-3 缺货取消
                    //-2 客户取消
                    // 0 未处理
                    // 1 已经处理
                    // 2 等待发货
                    // 3 已经发货
                    // 4 交易完成
                    // 5 退货


                    //缺货取消 (-3 )
                    //客户取消 (-2)
                    // 未处理订单  ( 0 )
                    switch (oldstatus)
                    {
                        // The outer switch picks the current status and the inner one the target.
                        // A pair with no case, such as a status set to itself or any change from
                        // -3, -2 or 5, runs no helper and goes straight to the status update with
                        // result still positive.
                        case 0://未处理订单
                            switch (StatusID)
                            {
                                // Cancelling an unprocessed member order calls
                                // SetGroupBuyOrderCancel with type 1 (out of stock), then
                                // SetUseScoreWithProduct with type 0, which takes the order's
                                // UsedScore off FrozenScore. A guest order, with an empty
                                // UserName, only changes status.
                                case -3://缺货取消
                                    if (UserName != "")
                                    {
                                        //用户订单
                                        //被缺货取消后，库存不增加，抢购数量减少
                                        result = SetGroupBuyOrderCancel(id, 1, conn);
                                        // A non-positive result becomes -5 followed by a throw, so
                                        // the catch rolls back and keeps -5.
                                        if (result <= 0)
                                        {
                                            result = -5;
                                            throw new System.ArgumentOutOfRangeException();
                                        }

                                        // Type 0 releases the frozen score without touching Score;
                                        // a negative result means the helper caught an exception.
                                        result = SetUseScoreWithProduct(id, UserName, 0, conn);
                                        if (result < 0) throw new Exception();
                                        // Zero is mapped to 1 so the status update below still
                                        // runs; a negative result has already thrown.
                                        if (result == 0) result = 1;
                                    }
                                    
                                    
                        

                                    break;
                                // Works like the -3 case, but passes cancel type 0 (customer
                                // cancel).
                                case -2://客户取消
                                    if (UserName != "")
                                    {
                                        //用户订单
                                        //被客户取消后，库存不增加，抢购数量减少
                                        result = SetGroupBuyOrderCancel(id, 0, conn);
                                        if (result <= 0)
                                        {
                                            result = -5;
                                            throw new System.ArgumentOutOfRangeException();
                                        }

                                        result = SetUseScoreWithProduct(id, UserName, 0, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;
                                    }
                                    

                                    break;
                                // Statuses 1 and 2 only mark progress: no stock or score changes,
                                // just the status update.
                                case 1://已经处理
                                    //订单工作赠送积分没有增加，只是表示已经处理

                                    break;
                                case 2://等待发货
                                    //订单工作赠送积分没有增加，只是表示已经处理

                                    break;
                                // IsOut guards against taking stock twice. Stock leaves only on
                                // the first move into 3, 4 or 5 while the order's flag is still
                                // unset.
                                case 3://已经发货
                                    //如果商品还没有出库
                                    if (!blIsOut)
                                    {
                                        //未发货的情况下，变成已经发货，减少库存，增加已售数量

                                        result = SetOrderOutStock(id, 1, conn);
                                        // SetOrderOutStock returns -4 for short stock or -1 for
                                        // other errors. Either value is below zero, so the catch
                                        // keeps it as the method's result.
                                        if (result < 0) throw new System.ArgumentOutOfRangeException();
                                    }
                                    break;
                                // Completing an order straight from status 0 ships its stock if
                                // that has not happened yet.
                                case 4://交易完成
                                    if (!blIsOut)
                                    {
                                        //未发货的情况下，变成已经发货，减少库存，增加已售数量

                                        result = SetOrderOutStock(id, 1, conn);
                                        if (result < 0) throw new System.ArgumentOutOfRangeException();
                                    }

                                    break;

                                // A return from an unprocessed order first ships the stock out if
                                // needed. For members it then adds the product score and settles
                                // the used score with type 1, which removes UsedScore from both
                                // FrozenScore and Score.
                                case 5://退货
                                    if (!blIsOut)
                                    {
                                        //未发货的情况下，变成已经发货，减少库存，增加已售数量
                                        result = SetOrderOutStock(id, 1, conn);
                                        if (result < 0) throw new System.ArgumentOutOfRangeException();
                                    }

                                    //赠送的积分不收回，只是不增加


                                    if (UserName != "")
                                    {
                                        //自动赠送积分
                                        result = SetScoreWithProduct(id, UserName, conn);
                                        // A zero from SetScoreWithProduct, for example when the
                                        // products carry no score, is mapped to 1.
                                        if (result == 0) result = 1;
                                      

                                        // Type 1 takes the used score out of Score as well as
                                        // FrozenScore.
                                        result = SetUseScoreWithProduct(id, UserName, 1, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;
                                    }

                                    
                                    break;

                            }
                            break;
                        // Status 1 follows the same rules as status 0 for every target it handles.
                        case 1://已经处理
                            switch (StatusID)
                            {
                                case -3://缺货取消
                                    if (UserName != "")
                                    {
                                        //用户订单

                                        //被缺货取消后，库存不增加，抢购数量减少
                                        result = SetGroupBuyOrderCancel(id, 1, conn);
                                        if (result <= 0)
                                        {
                                            result = -5;
                                            throw new System.ArgumentOutOfRangeException();
                                        }

                                        result = SetUseScoreWithProduct(id, UserName, 0, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;
                                    }

                                    
                                    break;
                                case -2://客户取消
                                    //订单工作赠送积分没有增加，只是表示已经处理
                                    if (UserName != "")
                                    {
                                        //用户订单

                                        //被用户取消后，库存不增加，抢购数量减少
                                        result = SetGroupBuyOrderCancel(id, 0, conn);
                                        if (result <= 0)
                                        {
                                            result = -5;
                                            throw new System.ArgumentOutOfRangeException();
                                        }

                                        result = SetUseScoreWithProduct(id, UserName, 0, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;
                                    }

                                    break;
                                case 2://等待发货
                                    //订单工作赠送积分没有增加，只是表示已经处理
                                    break;
                                case 3://已经发货
                                    //如果商品还没有出库
                                    if (!blIsOut)
                                    {
                                        //未发货的情况下，变成已经发货，减少库存，增加已售数量
                                        result = SetOrderOutStock(id, 1, conn);
                                        if (result < 0) throw new System.ArgumentOutOfRangeException();
                                    }
                                    break;

                                case 4://交易完成
                                    if (!blIsOut)
                                    {
                                        //未发货的情况下，变成已经发货，减少库存，增加已售数量
                                        result = SetOrderOutStock(id, 1, conn);
                                        if (result < 0) throw new System.ArgumentOutOfRangeException();
                                    }
                                    
                                    break;
                                case 5://退货
                                    if (!blIsOut)
                                    {
                                        //未发货的情况下，变成已经发货，减少库存，增加已售数量

                                        result = SetOrderOutStock(id, 1, conn);
                                        if (result < 0) throw new System.ArgumentOutOfRangeException();
                                    }


                                    if (UserName != "")
                                    {
                                        //会员产品积分，赠送的积分不收回，只是不增加
                                        result = SetScoreWithProduct(id, UserName, conn);
                                        if (result == 0) result = 1;

                                        result = SetUseScoreWithProduct(id, UserName, 1, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;

                                    }
                                    
                                    break;
                            }
                            break;
                        // Moving from status 2 follows the rules of status 0 and 1, except in the
                        // customer-cancel case.
                        case 2://等待发货
                            switch (StatusID)
                            {

                                case -3://缺货取消
                                    if (UserName != "")
                                    {
                                        //用户订单

                                        //被缺货取消后，库存不增加，抢购数量减少
                                        result = SetGroupBuyOrderCancel(id, 1, conn);
                                        if (result <= 0)
                                        {
                                            result = -5;
                                            throw new System.ArgumentOutOfRangeException();
                                        }

                                        result = SetUseScoreWithProduct(id, UserName, 0, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;
                                    }

                                    break;
                                // From status 2, the customer-cancel case only calls
                                // SetGroupBuyOrderCancel and does not call SetUseScoreWithProduct,
                                // unlike the out-of-stock case.
                                case -2://客户取消
                                    if (UserName != "")
                                    {
                                        //用户订单

                                        //被用户取消后，库存不增加，抢购数量减少
                                        result = SetGroupBuyOrderCancel(id, 0, conn);
                                        if (result <= 0)
                                        {
                                            result = -5;
                                            throw new System.ArgumentOutOfRangeException();
                                        }
                                    }
                                    break;

                                case 3://已经发货
                                    //如果商品还没有出库
                                    if (!blIsOut)
                                    {
                                        //未发货的情况下，变成已经发货，减少库存，增加已售数量

                                        result = SetOrderOutStock(id, 1, conn);
                                        if (result < 0) throw new System.ArgumentOutOfRangeException();
                                    }
                                    break;
                                case 4://交易完成
                                    if (!blIsOut)
                                    {
                                        //未发货的情况下，变成已经发货，减少库存，增加已售数量

                                        result = SetOrderOutStock(id, 1, conn);
                                        if (result < 0) throw new System.ArgumentOutOfRangeException();
                                    }
                                    
                                    break;
                                case 5://退货
                                    if (!blIsOut)
                                    {
                                        //未发货的情况下，变成已经发货，减少库存，增加已售数量

                                        result = SetOrderOutStock(id, 1, conn);
                                        if (result < 0) throw new System.ArgumentOutOfRangeException();
                                    }

                                    if (UserName != "")
                                    {
                                        //会员产品积分，赠送的积分不收回，只是不增加
                                        result = SetScoreWithProduct(id, UserName, conn);
                                        if (result == 0) result = 1;

                                        result = SetUseScoreWithProduct(id, UserName, 1, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;

                                    }

                                    
                                    break;
                            }
                            break;
                        // Once shipped, the order's stock has already left. Cancelling from here
                        // calls SetGroupBuyOrderCancel without checking its result, settles the
                        // used score with type 0, and calls no stock helper.
                        case 3://已经发货
                            switch (StatusID)
                            {
                                case -3://缺货取消
                                    if (UserName != "")
                                    {
                                        //用户订单，赠送增加的积分收回
                                        result = SetGroupBuyOrderCancel(id, 1, conn);

                                        result = SetUseScoreWithProduct(id, UserName, 0, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;
                                    }
                                    break;
                                case -2://客户取消
                                    if (UserName != "")
                                    {
                                        //用户订单，赠送增加的积分收回
                                        result = SetGroupBuyOrderCancel(id, 0, conn);
                                        result = SetUseScoreWithProduct(id, UserName, 0, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;

                                    }
                                    break;
                                case 4://交易完成
                                    if (!blIsOut)
                                    {
                                        //未发货的情况下，变成已经发货，减少库存，增加已售数量
                                        result = SetOrderOutStock(id, 1, conn);
                                        if (result < 0) throw new System.ArgumentOutOfRangeException();
                                    }
                                    break;
                                // A return after shipping does not touch stock; members get the
                                // same score and used-score steps as in the other return cases.
                                case 5://退货
                                    if (UserName != "")
                                    {
                                        //会员产品积分，赠送的积分不收回，只是不增加
                                        result = SetScoreWithProduct(id, UserName, conn);
                                        if (result == 0) result = 1;

                                        result = SetUseScoreWithProduct(id, UserName, 1, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;
                                    }
                                    break;
                            }
                            break;
                        // From a completed order only the cancels and the return are handled. None
                        // of them touches stock, and only the move to 5 checks SetScoreWithProduct
                        // for a negative result.
                        case 4://交易完成
                            switch (StatusID)
                            {
                                case -2://客户取消
                                    if (UserName != "")
                                    {
                                        //取消交易，赠送增加的积分收回
                                        result = SetUseScoreWithProduct(id, UserName, 0, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;
                                    }
                                    break;
                                case -3://缺货取消
                                    if (UserName != "")
                                    {
                                        //取消交易，赠送增加的积分收回
                                        result = SetUseScoreWithProduct(id, UserName, 0, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;
                                    }
                                    break;
                                case 5://退货
                                    if (UserName != "")
                                    {
                                        //会员产品积分，赠送的积分不收回，只是会增加一条退货积分记录
                                        result = SetScoreWithProduct(id, UserName, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;

                                        result = SetUseScoreWithProduct(id, UserName, 1, conn);
                                        if (result < 0) throw new Exception();
                                        if (result == 0) result = 1;
                                    }
                                    break;
                            }
                            break;
                    }

                    // Every path that did not throw reaches this with result > 0, including
                    // transitions with no side effects. st already parsed as an int above, so it
                    // is a number when written unquoted.
                    if (result > 0)
                    {
                        SQLStr = " UPDATE  Web_Order " +
                                    " SET " +
                                    "    StatusID =  " + BrineRio.Common.utils.CheckStr(st) + "," +
                                    "    AdminRemark  = '" + BrineRio.Common.utils.CheckStr(adminRemark) + "' " +
                                    " WHERE [Number] = '" + BrineRio.Common.utils.CheckStr(id) + "' ";

                        // The final return value is the row count of this update, not of the
                        // helper calls.
                        result = conn.ExecSql(SQLStr);

                    }
                }
                else
                {
                    // An unknown order number commits an empty transaction and returns 0.
                    result = 0;//订单不存在
                }

               

                // Commit comes only after the status update, so helper changes and the new status
                // become visible together.
                conn.Commit();//所有数据操作完成------------------------------------
                
            }
            catch
            {
                // Only positive values become -1; the specific negative codes set before a throw
                // are kept.
                if (result > 0) result = -1;
                conn.RollBack();
            }

           

            // Possible results: the update's row count, 0 for an unknown order, or a negative
            // code.
            return result;
        }

        /// <summary>
        /// 修改订单的管理员备注
        /// </summary>
        /// <param name="id">订单号</param>
        /// <param name="adminRemark">管理员备注</param>
        /// <returns>操作变动行数 ,如果返回 小于 0 ， 那么出现了异常 </returns>
        public int UpdateOrderAdminRemark(string id, string adminRemark)
        {
            // Runs outside any transaction. It returns the number of orders whose remark changed,
            // 0 for an unknown number, and -1 on an exception.
            int result = 0;
            string SQLStr = "";

            try
            {

                SQLStr = " UPDATE  Web_Order " +
                         " SET " +
                         "    AdminRemark   = '" + BrineRio.Common.utils.CheckStr(adminRemark) + "' " +
                         " WHERE [Number] = '" + BrineRio.Common.utils.CheckStr(id) + "' ";



                // The remark change is a single statement, so no DBTran is used.
                result = DbHelper.ExecuteNonQuery(SQLStr);

                
            }
            catch
            {
                result = -1; ;
            }

            return result;

        }

        

        /// <summary>
        /// 设置是否抢购订单取消
        /// </summary>
        /// <param name="OrderNumber"></param>
        /// <param name="OperateType">操作类型 1缺货取消  0客户取消</param>
        /// <param name="dbConn"></param>
        /// <returns>大于0成功</returns>
        private int SetGroupBuyOrderCancel(string OrderNumber, int OperateType, DBTran dbConn)
        {
            // Returns 1 for any arguments without running a statement, so the result checks in
            // UpdateOrderState always see a positive value from this call.
            int result = 1;
            string SQLStr = "";
            
           





            return result;
        }

        /// <summary>
        /// 订单出库入库，加库存和减库存
        /// </summary>
        /// <param name="OrderNumber"></param>
        /// <param name="OperateType">出库：1 ，退回商品产品库存：0</param>
        /// <param name="dbConn"></param>
        /// <returns>大于0 成功</returns>
        private int SetOrderOutStock(string OrderNumber, int OperateType, DBTran dbConn)
        {
            // Joins the order's lines with their products to get current Storage, moves stock and
            // writes a Web_StockLog row for each line, then sets the order's IsOut flag. It
            // catches its own exceptions and does not roll back. The caller must treat a negative
            // return as failure and roll back the shared transaction, which also undoes any lines
            // already processed.
            int result = 0;


            string SQLStr = "";
            int storage = 0;
            int productID = 0;
            int productCount = 0;
            


            try
            {
                 DataTable dt=null;

                // Cleaned once here and reused in every statement below.
                OrderNumber = utils.CheckStr(OrderNumber);

                // 商品订单中的商品列表
                SQLStr = "SELECT A.*, B.Storage" +
                            "   FROM (Web_OrderProduct A " +
                            "   INNER JOIN Web_Product B ON A.ProductID = B.ID ) " +
                            " WHERE A.OrderNumber = '" + OrderNumber + "' ";

                // If this returns null, the loop throws and the method returns -1.
                dt = dbConn.GetTable(SQLStr);

                // An order with no lines skips the loop and only sets IsOut.
                foreach (DataRow dr in dt.Rows)
                {
                    productID = 0;
                    storage = 0;
                    productCount = 0;

                    storage = Convert.ToInt32(dr["Storage"]);//商品当前库存
                    productID = Convert.ToInt32(dr["ProductID"]);//产品ID
                    // Convert.ToInt32 throws on a null Count, which ends in -1.
                    productCount = Convert.ToInt32(dr["Count"]);//订单中产品订购数量

                    if (OperateType == 1)
                    {
                        //订单商品出库，产品库存减少，已售商品数增加，更新出库状态更产品记录出库日志
                        if (storage < productCount)
                        {
                            // Short stock, for example Storage 2 with Count 3, stops the whole
                            // call with -4. The catch keeps -4 because it only rewrites
                            // non-negative values.
                            result = -4;
                            throw new System.ArgumentOutOfRangeException();

                        }

                        // 对产品表库存变动。
                        SQLStr = "UPDATE Web_Product SET Storage = Storage - " + productCount.ToString() + " WHERE [ID] = " + productID.ToString();
                        // The stock update's count is added here, but the log insert below
                        // overwrites result, so after each line result is the insert's row count.
                        result += dbConn.ExecSql(SQLStr);


                        //产品出库记录
                        SQLStr = "INSERT INTO Web_StockLog ( UserName, [Count], IsOut, [Date], ProductID, [Remark], ActorType  ) VALUES (  '', " +
                            "  " + productCount.ToString() + ",  1,  NOW(),  " + productID + ",  'OrderNumber = " + OrderNumber + "',  ''  )";

                        // For two lines where each statement touches one row, result goes 1, 1,
                        // then 2, 1, and the IsOut update adds 1 for a final 2.
                        result = dbConn.ExecSql(SQLStr);
                    }
                    else
                    {
                        //取消订单，产品库存增加，产品订的商品数减少，更新出库状态更产品记录出库日志
                       
                        // 对产品表库存变动。
                        SQLStr = "UPDATE Web_Product SET Storage = Storage + " + productCount.ToString() + " WHERE ID = " + productID.ToString();
                        // In this branch the log insert is not assigned, so result sums the stock
                        // updates: two lines give 2, and the IsOut update makes 3.
                        result += dbConn.ExecSql(SQLStr);

                        //产品出库记录
                        SQLStr = "INSERT INTO Web_StockLog ( UserName, [Count], IsOut, [Date], ProductID, [Remark], ActorType  ) VALUES (  '', " +
                            "  " + productCount.ToString() + ",  0,  NOW(),  " + productID + ",  'OrderNumber = " + OrderNumber + "',  ''  )";

                        dbConn.ExecSql(SQLStr);
                    }

                }

                // IsOut is set after the loop, so it changes only when every line went through
                // without throwing.
                if (OperateType == 1)
                {
                    //更新订单表出库状态为已经出库
                    SQLStr = "UPDATE Web_Order SET IsOut = 1 WHERE [Number] = '" + OrderNumber + "' ";
                    result += dbConn.ExecSql(SQLStr);
                }
                else
                {
                    // 更新订单表出库状态为未出库
                    SQLStr = "UPDATE Web_Order SET IsOut = 0 WHERE [Number] = '" + OrderNumber + "' ";
                    result += dbConn.ExecSql(SQLStr);
                }
            }
            catch
            {
                // Non-negative values, including the partial counts built above, become -1; a -4
                // set before the throw is kept.
                if (result >= 0) result = -1;
            }

            return result;
        }

        /// <summary>
        /// 会员产品购买后，计算购买产品积分，并给此会员增加积分
        /// </summary>
        /// <param name="OrderNumber"></param>
        /// <param name="strUserName"></param>
        /// <returns>大于0 成功</returns>
        private int SetScoreWithProduct(string OrderNumber, string strUserName, DBTran dbConn)
        {

            // Adds the order's total product score to the member and logs it with IsOut 0. It
            // returns the log insert's row count, 0 when the total is 0 or the user update touched
            // no row, and -1 on any exception, such as no Web_User row for the name.
            string SQLStr = "";
            int sumscore = 0;//累计得分
            int oldscore = 0;//原积分
            int result = 0;

            DataTable dt = null;


            try
            {
                OrderNumber = utils.CheckStr(OrderNumber);

                // 此用户原积分
                SQLStr = "SELECT IIF(ISNULL([Score]), 0,[Score]) AS OldScore FROM Web_User WHERE [Name] = '" + strUserName + "' ";
                // The current score is read first so the log can show the value before the change.
                dt = dbConn.GetTable(SQLStr);
                // Rows[0] throws when no user matches, so the method returns -1 before any change.
                oldscore = Convert.ToInt32(dt.Rows[0]["OldScore"]);



                // 累积此订单产品的总得分
                if (strUserName.Trim() != "")
                {
                    // The total is Score × Count over the order's lines; for example lines (5, 2)
                    // and (3, 1) give 13. IIF turns the null sum of an order with no lines into 0.
                    SQLStr = "SELECT IIF(ISNULL(Sum([Score] * [Count])), 0,SUM(Score*[Count])) AS SumCount " +
                             "  FROM Web_OrderProduct " +
                             " WHERE OrderNumber = '" + OrderNumber + "' ";
                    dt = dbConn.GetTable(SQLStr);
                    sumscore = Convert.ToInt32(dt.Rows[0]["SumCount"]);

                    // A zero total writes nothing and leaves result at 0, which callers map to 1.
                    if (sumscore > 0)
                    {
                        //给此用户加分
                        SQLStr = "UPDATE Web_User SET " +
                                    " Score = Score + " + sumscore.ToString() +
                                    "  WHERE [Name] = '" + strUserName + "' ";
                        result = dbConn.ExecSql(SQLStr);
                    }

                    // The log row is written only if the user update touched a row.
                    if (result > 0)
                    {
                        //增加用户积分日志
                        SQLStr = "INSERT INTO Web_UserScoreLog (" +
                                    "  UserName," +
                                    "  IsOut," +
                                    "  OldScore," +
                                    "  [Sum]," +
                                    "  OperateType," +
                                    "  Description" +
                                    "  )VALUES(" +
                                    "  '" + strUserName + "', " +
                                    "  0, " +
                                    "  " + oldscore + ", " +
                                    "  " + sumscore + ", " +
                                    "  '购买商品赠送积分', " +
                                    "  '订单号[" + OrderNumber + "]' " +
                                    "  ) ";
                        // The log keeps the score before the change and the amount added, so the
                        // new score is OldScore + Sum.
                        result = dbConn.ExecSql(SQLStr);
                    }
                }
            }
            catch
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// 相关订单独使用的积分
        ///  操作类型 
        ///         1表示 减少冻结积分,并减少有效积分  --一般是表示交易成功完成
        ///         0表示 减少冻结积分 增加有效积分  --一般是表示交易取消回滚
        /// </summary>
        /// <param name="OrderNumber"></param>
        /// <param name="strUserName"></param>
        /// <param name="OpearteType">1表示 减少冻结积分,并减少有效积分   0表示 减少冻结积分 增加有效积分 </param>
        /// <returns>大于0 成功</returns>
        private int SetUseScoreWithProduct(string OrderNumber, string strUserName, int OpearteType, DBTran dbConn)
        {

            // Settles the score the order used (Web_Order.UsedScore), which was frozen on the
            // member. Type 1 removes it from FrozenScore and Score; any other type removes it only
            // from FrozenScore. It returns 1 whenever no exception was thrown, whatever the
            // statements affected, and -1 otherwise.
            string SQLStr = "";
            int UseScore = 0;//原用于冻结的积分
            int oldscore = 0;//原积分
            int result = 0;

            DataTable dt = null;


            try
            {
                OrderNumber = utils.CheckStr(OrderNumber);

                // 此用户原积分
                SQLStr = "SELECT IIF(ISNULL([Score]), 0,[Score]) AS OldScore FROM Web_User WHERE [Name] = '" + strUserName + "' ";
                dt = dbConn.GetTable(SQLStr);
                // Rows[0] throws when no user matches, which ends in -1. Type 0 does not change
                // Score, so for type 0 the logged OldScore equals the current score.
                oldscore = Convert.ToInt32(dt.Rows[0]["OldScore"]);



                // 此订单使用的积分
                if (strUserName.Trim() != "")
                {
                    SQLStr = "SELECT IIF(ISNULL(UsedScore), 0,UsedScore) AS SumUseScore" +
                             "   FROM Web_Order " +
                             "  WHERE [Number] = '" + OrderNumber + "' ";
                    dt = dbConn.GetTable(SQLStr);
                    // Rows[0] throws when the order number matches nothing, which also ends in -1.
                    UseScore = Convert.ToInt32(dt.Rows[0]["SumUseScore"]);

                    // An order that used no score makes no change and still returns 1.
                    if (UseScore > 0)
                    {
                        //扣减此用户的冻结积分
                        if (OpearteType == 1)
                        {
                            // With Score 500, FrozenScore 100 and UsedScore 100, type 1 leaves
                            // Score 400 and FrozenScore 0.
                            SQLStr = "UPDATE Web_User SET " +
                                        " FrozenScore = FrozenScore - " + UseScore.ToString() + ", " +
                                        " [Score] = [Score] - " + UseScore.ToString() +
                                        "  WHERE [Name] = '" + strUserName + "' ";
                            result = dbConn.ExecSql(SQLStr);

                            if (result > 0)
                            {
                                //增加用户积分日志
                                SQLStr = "INSERT INTO Web_UserScoreLog (" +
                                            "  UserName," +
                                            "  IsOut," +
                                            "  OldScore," +
                                            "  [Sum]," +
                                            "  OperateType," +
                                            "  Description" +
                                            "  )VALUES(" +
                                            "  '" + strUserName + "', " +
                                            "  1, " +
                                            "  " + oldscore + ", " +
                                            "  " + UseScore + ", " +
                                            "  '商品抵扣积分', " +
                                            "  '订单号[" + OrderNumber + "]' " +
                                            "  ) ";
                                result = dbConn.ExecSql(SQLStr);
                            }
                        }
                        else
                        {
                            // Any type other than 1 leaves Score untouched: with Score 500,
                            // FrozenScore 100 and UsedScore 100 the user ends at Score 500 and
                            // FrozenScore 0.
                            SQLStr = "UPDATE Web_User SET " +
                                        " FrozenScore = FrozenScore - " + UseScore.ToString() +
                                        "  WHERE [Name] = '" + strUserName + "' ";
                            result = dbConn.ExecSql(SQLStr);

                            // As in the type-1 branch, the log row depends on the user update
                            // touching a row.
                            if (result > 0)
                            {
                                //增加用户积分日志
                                SQLStr = "INSERT INTO Web_UserScoreLog (" +
                                            "  UserName," +
                                            "  IsOut," +
                                            "  OldScore," +
                                            "  [Sum]," +
                                            "  OperateType," +
                                            "  Description" +
                                            "  )VALUES(" +
                                            "  '" + strUserName + "', " +
                                            "  1, " +
                                            "  " + oldscore + ", " +
                                            "  " + UseScore + ", " +
                                            "  '退回商品抵扣积分', " +
                                            "  '订单号[" + OrderNumber + "]' " +
                                            "  ) ";
                                // Both branches log IsOut 1 with the same amount; only the
                                // description text differs.
                                result = dbConn.ExecSql(SQLStr);
                            }
                        }
                    }


                }

                // Overwrites any row count from above, so success is always reported as 1.
                result = 1;
            }
            catch
            {
                result = -1;
            }

            return result;
        }


        #endregion

		#region 订单信息
		/// <summary>
        /// 更新贺卡语
        /// (如果想要采用 Base64 之类加密，藕断金额，只位空白，请自行在业务层执行转换)
        /// </summary>
        /// <param name="id">订单号</param>
        /// <param name="information">贺卡语 HTML</param>
        /// <returns>int</returns>
        public int UpdateGreetingCardInformation(string id, string information) 
        {
            // Stores the card text as given, after CheckStr; any encoding is left to the caller.
            // There is no try block, so database errors reach the caller, and the return value is
            // the number of orders updated.
            string SQLStr;

            SQLStr = "UPDATE Web_Order SET " +
                        "        GreetingCardInfomation = '" +  utils.CheckStr(information)  + "'" +
                        "  WHERE [Number] = '" + utils.CheckStr(id) + "' ";
            
            // An unknown order number gives 0.
            return DbHelper.ExecuteNonQuery(SQLStr);
        }
        

		#endregion
        
        #region  Web_Price价格管理

        /// <summary>
        /// 获取产品的会员价
        /// </summary>
        /// <param name="ProductID">产品ID</param>
        /// <param name="Username">用户名</param>
        /// <returns></returns>
        public decimal GetMemberPrice(int ProductID, string Username)
        {
            // Returns -1 when the product ID matches no row. Otherwise it returns the group's
            // price for the product from Web_Price, or, when no such price exists, the product's
            // MemberPrice scaled by the group's disCount percentage.
            decimal price = -1;

            string strSQL = "";
            DataTable dt = null;
            string strUserName = "";
            string strUserID = "";
            string strGroupID = "";
            string strGroupName = "";
            string dic = "";

            // The user's row supplies the group ID, which then selects the group name and
            // discount; these values are placed into the query text below.
            DataTable userinfo = DbHelper.ExecuteDataTable("SELECT * FROM Web_User WHERE Name = '" + utils.CheckStr(Username) + "'");
            if (userinfo.Rows.Count != 0)
            { 
                strUserName = userinfo.Rows[0]["Name"].ToString();
                strUserID = userinfo.Rows[0]["ID"].ToString();
                strGroupID = userinfo.Rows[0]["GroupID"].ToString();
                strGroupName = DbHelper.ExecuteString("SELECT Name FROM Web_UserGroup WHERE ID = " + strGroupID);
                dic = DbHelper.ExecuteString("SELECT disCount FROM Web_UserGroup WHERE ID = " + strGroupID);
            }


            // The subquery limits Web_Price to the user's group before the LEFT JOIN, so a product
            // with no group price still returns one row with a null D.Price. disCount acts as a
            // percentage: MemberPrice 200 with disCount 90 gives 200 * 90 / 100 = 180.
            strSQL = "SELECT A.[ID] AS ProductID, A.[Name] AS ProductName "  +
            "        ," +  strGroupID  + " AS GroupID,   '" +  strGroupName  + "' AS GroupName   " +
            "        ," +  strUserID  + " AS UserID,    '" +  strUserName  + "' AS UserName    " +
            "        ,IIF(ISNULL(D.[Price]), A.MemberPrice * " +  dic  + "/ 100,D.[Price]) AS UserPrice " +
            "   FROM (Web_Product A LEFT JOIN (SELECT ProductID, [Price] FROM Web_Price WHERE GroupID = " +  strGroupID  + ") D ON D.ProductID = A.ID) " +
            " WHERE A.ID = " +  ProductID  + " ";

            // The query filters on one product ID, so at most one row is expected.
            dt = DbHelper.ExecuteDataTable(strSQL);

            if( dt!= null &&dt.Rows.Count > 0)
            {
                // Only the first row is read, and its UserPrice is converted to decimal.
                price = Convert.ToDecimal(dt.Rows[0]["UserPrice"]); 
            }

            return price;


        }

        #endregion

        #region 信息查看
        /// <summary>
        /// 获取信息查看列表
        /// </summary>
        /// <param name="Count">获取条数</param>
        /// <param name="SortField">排序字段</param>
        /// <param name="SortDirection">排序方向</param>
        /// <param name="StartNumber">起始条数</param>
        /// <param name="FieldList">字段列表</param>
        /// <returns>返回datatable</returns>
        public DataTable GetIndexguidesearch(string Count, string SortField, string SortDirection, string StartNumber, string FieldList)
        {
            // Reads a page of Web_Guide rows. StartNumber and Count pick the window, SortField and
            // SortDirection the order, and FieldList the columns, with $ as the separator. Every
            // returned row gets a TotalNum column holding the count of all guide rows, for paging
            // in the caller.
            string SQLStr = string.Empty;
            System.Text.StringBuilder SqlString = new System.Text.StringBuilder();
            System.Text.StringBuilder WhereString = new System.Text.StringBuilder();

            string DataString = string.Empty;
            string NoDataString = string.Empty;

            // $ stands in for commas in the incoming list; for example "ID$Title" becomes
            // "[ID],[Title]".
            FieldList = QuoteFieldList(FieldList.Replace("$", ","));//字段
            StartNumber = StartNumber.Replace("[", "").Replace("]", "");//起始行数
            // int.Parse throws on a non-numeric start, and the round trip strips spaces and
            // leading zeros, so " 020" becomes "20".
            StartNumber = int.Parse(StartNumber.Trim()).ToString();
            if (Count.Trim() != "") Count = int.Parse(Count.Trim()).ToString();

            // "0" is the placeholder for the defaults OrderID and DESC.
            if (SortField.Trim() == "0") SortField = "OrderID";//排序字段
            if (SortDirection.Trim() == "0") SortDirection = "DESC";//排序方向
            SortField = QuoteFieldList(SortField);
            // Any direction other than ASC, in any letter case, becomes DESC.
            SortDirection = (SortDirection.Trim().ToUpper() == "ASC") ? "ASC" : "DESC";

            // DataString holds the opposite direction for the middle query of the paging window;
            // an empty string means the default ascending order.
            if (SortDirection.Trim() == "DESC") DataString = ""; else DataString = "DESC";
            //----------------

            if (StartNumber == "0") StartNumber = "0";
            //----------------
            if (Count.Trim() == "" || Count.Trim() == "0") SqlString.Append("SELECT " + FieldList + " FROM Web_Guide");
            else SqlString.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Guide");


            // WHERE 1=1 lets WhereString, which starts with AND, be appended directly.
            SqlString.Append(" WHERE 1=1");
            // WhereString is still empty here, so the total counts the whole table. It runs before
            // paging because it is needed to shorten the last page.
            int DataTotalNumber = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Guide WHERE 1=1 " + WhereString.ToString()));

            // Paging uses TOP in three steps: take the first Start + Count rows in the requested
            // order, keep the last Count of those by reversing the order, then return those IDs in
            // the requested order. Count must be numeric here, otherwise int.Parse throws.
            if (StartNumber != "0")
            {
                int StartNumber_Limit = int.Parse(StartNumber) + int.Parse(Count);
                if (StartNumber_Limit > DataTotalNumber)
                {
                    // The last page is shortened to the rows that exist. Start 20, Count 10 and a
                    // total of 25 give a limit of 30, so Count becomes 10 - 5 = 5 and the page is
                    // rows 21 to 25.
                    Count = (int.Parse(Count) - (StartNumber_Limit - DataTotalNumber)).ToString();
                }
                // A start past the end gives a negative count, which is clamped to 0.
                if (int.Parse(Count) < 0) Count = "0";
                SqlString = new System.Text.StringBuilder();
                SqlString.Append(" SELECT " + FieldList + " FROM Web_Guide WHERE ID IN (");
                SqlString.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                SqlString.Append(" SELECT TOP " + StartNumber_Limit + " id ," + SortField + " AS OrderID FROM Web_Guide WHERE 1=1");
                SqlString.Append(WhereString.ToString());
                SqlString.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                SqlString.Append(" ORDER BY Tmp.OrderID " + DataString + "");
                SqlString.Append(" )");
            }
            else
            {
                SqlString.Append(WhereString.ToString());
            }
            // Appended in both branches; in the paging branch it orders the outer query after the
            // ID filter.
            SqlString.Append(" ORDER BY " + SortField + " " + SortDirection + "");
            DataTable dt = DbHelper.ExecuteDataTable(ConvertReplace(SqlString.ToString()));
            // The total is added as an int column on each row, and the DataTable converts the
            // assigned string to int.
            dt.Columns.Add("TotalNum", typeof(int));
            for (int z = 0; z < dt.Rows.Count; z++)
            {
                dt.Rows[z]["TotalNum"] = DataTotalNumber.ToString();
            }
            return dt;
        }
        
        /// <summary>
        /// 获取感受产品
        /// </summary>
        /// <param name="id">感受ID</param>
        /// <param name="FieldList">字段列表</param>
        /// <returns>返回datatable</returns>
        public DataTable GetIndexguidepro(string id, string FieldList)
        {
            // Returns the Web_Product rows linked to one guide through Web_GuideProduct, with the
            // chosen fields, ordered by OrderID descending.
            string SQLStr = string.Empty;
            System.Text.StringBuilder SqlString = new System.Text.StringBuilder();
            System.Text.StringBuilder WhereString = new System.Text.StringBuilder();

            string DataString = string.Empty;
            string NoDataString = string.Empty;

            FieldList = QuoteFieldList(FieldList.Replace("$", ","));//字段
            id = id.Replace("[", "").Replace("]", "");//ID
            // Parsing the ID as int leaves only a number in the query and throws FormatException
            // on any other text.
            id = int.Parse(id.Trim()).ToString();

            // Sort, start and count are fixed here, so StartNumber stays "0" and the query is
            // built by the else branch below.
            string SortField = "OrderID";
            string SortDirection = "DESC";
            string StartNumber = "0";
            string Count = ""; 

            StartNumber = StartNumber.Replace("[", "").Replace("]", "");//起始行数

            if (SortField.Trim() == "0") SortField = "OrderID";//排序字段
            if (SortDirection.Trim() == "0") SortDirection = "DESC";//排序方向

            if (SortDirection.Trim() == "DESC") DataString = ""; else DataString = "DESC";
            //----------------

            if (StartNumber == "0") StartNumber = "0";
            //----------------
            if (Count.Trim() == "" || Count.Trim() == "0") SqlString.Append("SELECT " + FieldList + " FROM Web_Product");
            else SqlString.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Product");


            SqlString.Append(" WHERE 1=1");
            bool isonlyone = false;

            // The guide filter matches product IDs through the link table.
            WhereString.Append(" AND [id] IN (SELECT productid FROM Web_GuideProduct WHERE GuideID = " + id + ") ");

            if (StartNumber != "0")
            {
                int DataTotalNumber = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Product WHERE 1=1 " + WhereString.ToString()));
                int StartNumber_Limit = int.Parse(StartNumber) + int.Parse(Count);
                if (StartNumber_Limit > DataTotalNumber)
                {
                    Count = (int.Parse(Count) - (StartNumber_Limit - DataTotalNumber)).ToString();
                }
                if (int.Parse(Count) < 0) Count = "0";
                SqlString = new System.Text.StringBuilder();
                SqlString.Append(" SELECT " + FieldList + " FROM Web_Product WHERE ID IN (");
                SqlString.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                SqlString.Append(" SELECT TOP " + StartNumber_Limit + " id ," + SortField + " AS OrderID FROM Web_Product WHERE 1=1");
                SqlString.Append(WhereString.ToString());
                SqlString.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                SqlString.Append(" ORDER BY Tmp.OrderID " + DataString + "");
                SqlString.Append(" )");
            }
            else
            {
                SqlString.Append(WhereString.ToString());
            }
            // SortField is not passed through QuoteFieldList here, so the order column is written
            // as plain OrderID.
            SqlString.Append(" ORDER BY " + SortField + " " + SortDirection + ""); 
            // Runs without a try block, so query errors reach the caller.
            return DbHelper.ExecuteDataTable(SqlString.ToString());
        }


        /// <summary>
        /// 获取感受内容
        /// </summary>
        /// <param name="id">感受ID</param>
        /// <param name="FieldList">字段列表</param>
        /// <returns>返回datatable</returns>
        public DataTable GetIndexguidedetail(string id, string FieldList)
        {
            // Returns the chosen fields of the one Web_Guide row whose id matches; an unknown id
            // gives an empty table.
            string SQLStr = string.Empty;

            FieldList = QuoteFieldList(FieldList.Replace("$", ","));//字段
            id = id.Replace("[", "").Replace("]", "");//ID 
            // int.Parse throws on non-numeric text, so only a number reaches the query.
            id = int.Parse(id.Trim()).ToString();


            // FieldList is already bracketed and id already parsed above, so both are in their
            // final form here.
            SQLStr = "SELECT " + FieldList + " FROM Web_Guide WHERE [id]=" + id;
            return DbHelper.ExecuteDataTable(SQLStr); 

            
        }

        /// <summary>
        /// 将逗号分隔的字段列表中的每个字段名用方括号括起
        /// </summary>
        /// <param name="fieldList">字段列表</param>
        /// <returns>字段列表</returns>
        private static string QuoteFieldList(string fieldList)
        {
            // Every entry except "*" becomes one bracketed identifier after any brackets inside it
            // are removed; for example "id, [Title],*" becomes "[id],[Title],*". A dotted name or
            // an expression is bracketed whole, so it is read as a single column name.
            string[] fields = fieldList.Split(',');
            for (int i = 0; i < fields.Length; i++)
            {
                string field = fields[i].Trim();
                // An empty entry, such as one left by a trailing comma, becomes "[]".
                if (field != "*")
                    field = "[" + field.Replace("[", "").Replace("]", "") + "]";
                fields[i] = field;
            }
            return string.Join(",", fields);
        }
        #endregion
    }
}
