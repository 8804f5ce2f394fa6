/*
 * Handles orders in SQL Server: reading and filtering orders, editing order lines, and moving an
 * order between status codes along with the stock, points and group-buy work each move needs.
 * UpdateOrderState loads the order, checks its member and group buy, and chooses helper calls by
 * the pair of old and new status. Those helpers are SetOrderOutStock, SetScoreWithProduct,
 * SetUseScoreWithProduct and SetGroupBuyOrderCancel. They all share the caller's DBTran, so one
 * rollback undoes every step. The cart-editing methods each open their own transaction and call
 * UpdateOrderPrice after a change, while the reads and single-statement updates go through
 * DbHelper.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Entity;

namespace BrineRio.Data.MsSql

{
    /// <summary>
    /// 数据访问类:Order
    /// </summary>
    public partial class DataProvider : IDataProvider   {

		/// <summary>
		/// Changes an order's status and applies the side effects of that change, returning the
		/// affected row count or a negative code: -2 means the member is missing, -3 the group buy
		/// is missing, -4 stock is short, -5 the group-buy cancel step failed, and -1 is any other
		/// failure. It returns 0 when no order has number id. All database work up to the status
		/// update runs in one transaction. The member reward runs only after the commit.
		/// </summary>
		public virtual int UpdateOrderState(string id, string st, string adminRemark )
		{

            int OrderCount = 0;     //订单商品数量临时变量
            string strSql = "";     //Sql语句临时变量
            int OldStatusID = 0;    //当前订单状态标识
            int NewStatusID = 0;    //修改为的订单状态标识
            int GroupBuyID = 0;     //团购ID临时变量
            bool IsOut = false;     //出库情况
            bool IsCOD = false;     //是否为货到付款订单（未用）
            string UserName = "";   //订单会员帐号
            DBTran dbCon = null;    //数据库事务类
            bool IsCommitted = false;   //事务是否已提交
            System.Data.DataTable dt;           //订单商品表临时变量
            System.Data.DataTable dtUser;       //订单会员临时变量
            System.Data.DataTable dtGroupBuy;   //订单团购临时变量
            BaseConfigNode config = null;       //获取团购配置项

            // The reward subject and the description template are passed to AddCommendUserScore
            // after the commit. The {0} in strDesc is filled with the order number.
            string strSubject = "下线会员消费奖励";
            string strDesc = "订单号[{0}]";

			try
			{
                #region 开启事务处理

                config = ReadMutiNode("ByStockTiming");
                // The transaction opens before the first read so that the order row, the stock
                // changes, the points changes and the status update are all committed or rolled
                // back together. Every helper below receives this same dbCon.
                dbCon = new DBTran();
                dbCon.BeginTran();

                #endregion

                #region 订单状态同步修改

                //获取订单详情
                strSql = " SELECT * " +
                         " FROM Web_Order " +
                         " WHERE Number = '" + utils.CheckStr(id) + "' ";
                // If this query finds no row, the code skips to the else branch. OrderCount stays
                // 0, the empty transaction is still committed, and the method returns 0.
                dt = dbCon.GetTable(strSql);

                // Only the first row is used. OrderCount starts at the row count, normally 1. This
                // is what lets status pairs that need no side effects, such as 0 to 1, fall
                // through to the UPDATE with a positive count.
                if (null != dt && dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    OrderCount = dt.Rows.Count;
                    OldStatusID = Convert.ToInt32(dr["StatusID"]);
                    // st must be an integer string. Otherwise Convert throws, OrderCount is
                    // already the row count, so the catch turns it into -1 and rolls back.
                    NewStatusID = Convert.ToInt32(st);
                    GroupBuyID = Convert.ToInt32(dr["GroupBuyID"]);
                    UserName = dr["UserName"].ToString().Trim();
                    // Passing null for adminRemark keeps the remark already stored, because the
                    // UPDATE below always rewrites AdminRemark with this value.
                    if (adminRemark == null) adminRemark = dr["AdminRemark"].ToString();
                    // IsOut records whether stock has already been taken out for this order. The
                    // moves to status 3, 4 or 5 call SetOrderOutStock only when this flag is not
                    // set, so stock is not deducted twice for one order.
                    IsOut = dr["IsOut"].ToString() == "1";
                    IsCOD = dr["IsCOD"].ToString() == "1";

                    //如果带了会员帐号信息则必须在数据表里面存在
                    if (UserName != "")
                    {
                        // An order with a member name must point at an existing Web_User row. If
                        // not, -2 is set before the throw. The catch keeps negative codes as they
                        // are, so the caller gets -2 rather than -1.
                        strSql = "SELECT * " +
                                 "FROM Web_User " +
                                 "WHERE [Name] = '" + UserName + "' ";
                        dtUser = dbCon.GetTable(strSql);
                        if (null == dtUser || dtUser.Rows.Count <= 0)
                        {
                            OrderCount = -2;
                            throw new ArgumentOutOfRangeException("UserName");
                        }
                    }

                    //如果带了团购ID则必须在数据表里面存在
                    if (GroupBuyID != 0)
                    {
                        // A non-zero GroupBuyID must match a Web_GroupBuy row. If not, the method
                        // returns -3 in the same way the member check returns -2.
                        strSql = "SELECT * " +
                                 "FROM Web_GroupBuy " +
                                 "WHERE ID IN ( " + GroupBuyID.ToString() + ")";
                        dtGroupBuy = dbCon.GetTable(strSql);
                        if (null == dtGroupBuy || dtGroupBuy.Rows.Count <= 0)
                        {
                            OrderCount = -3;
                            throw new ArgumentOutOfRangeException("GroupBuyID");
                        }
                    }

                    #region 处理出库问题
                    // Side effects depend on the old status (0 to 4) and the new status together.
                    // An old status outside 0 to 4, or a new status with no case under it, runs no
                    // helper. OrderCount then keeps the row count and the status is written with
                    // no other change.
                    switch (OldStatusID)
                    {
                        // From status 0, cancel (-3) and back to unpaid (-2) undo the group buy
                        // and release frozen points. The moves to 3, 4 or 5 take out stock when
                        // IsOut is not set. Status 5 also grants and deducts points. Status 1 and
                        // 2 change only the status column.
                        case 0:
                            switch (NewStatusID)
                            {
                                //修改后订单状态为：取消订单
                                case -3:
                                    if (UserName != "")
                                    {
                                        // The second argument is 1 for a cancel and 0 for a return
                                        // to unpaid. A result of 0 or less becomes -5, which the
                                        // catch keeps.
                                        OrderCount = SetGroupBuyOrderCancel(id, 1, dbCon);
                                        if (OrderCount <= 0)
                                        {
                                            OrderCount = -5;
                                            throw new ArgumentOutOfRangeException();
                                        }
                                        // Operation type 0 subtracts the order's used points from
                                        // the member's FrozenScore only. A negative result throws,
                                        // and the method returns that -1. A result of 0 is raised
                                        // to 1 so the status UPDATE below still runs.
                                        OrderCount = SetUseScoreWithProduct(id, UserName, 0, dbCon);
                                        if (OrderCount < 0) throw new Exception();
                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;

                                //修改后订单状态为：未处理未付款
                                case -2:
                                    if (UserName != "")
                                    {
                                        OrderCount = SetGroupBuyOrderCancel(id, 0, dbCon);
                                        if (OrderCount <= 0)
                                        {
                                            OrderCount = -5;
                                            throw new ArgumentOutOfRangeException();
                                        }
                                        OrderCount = SetUseScoreWithProduct(id, UserName, 0, dbCon);
                                        if (OrderCount < 0) throw new Exception();
                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;

                                //修改后订单状态为：未处理已付款
                                case 1:
                                    break;

                                //修改后订单状态为：已处理订单
                                case 2:
                                    break;

                                //修改后订单状态为：已发货订单
                                case 3:
                                    // When stock is short, SetOrderOutStock returns -4 and this
                                    // throw keeps it. For example, a line needing 5 units with
                                    // Storage 2 makes the whole method return -4, and the rollback
                                    // undoes any earlier line's stock change.
                                    if (!IsOut)
                                    {
                                        OrderCount = SetOrderOutStock(id, 1, dbCon);
                                        if (OrderCount < 0) throw new ArgumentOutOfRangeException();
                                    }
                                    break;

                                //修改后订单状态为：已发货订单
                                case 4:
                                    if (!IsOut)
                                    {
                                        OrderCount = SetOrderOutStock(id, 1, dbCon);
                                        if (OrderCount < 0) throw new ArgumentOutOfRangeException();
                                    }
                                    break;

                                //修改后订单状态为：已完成订单
                                case 5:
                                    // Reaching status 5 first takes out stock if that has not
                                    // happened yet. It then credits the order's reward points and
                                    // finally deducts the points used for the order.
                                    if (!IsOut)
                                    {
                                        OrderCount = SetOrderOutStock(id, 1, dbCon);
                                        if (OrderCount < 0) throw new ArgumentOutOfRangeException();
                                    }
                                    //临时设计 2013-08-13
                                    if (UserName != "")
                                    {
                                        // The result of SetScoreWithProduct is raised from 0 to 1
                                        // here. It is then replaced by the result of
                                        // SetUseScoreWithProduct on the next call, so only the
                                        // second call decides whether this branch throws.
                                        OrderCount = SetScoreWithProduct(id, UserName, dbCon);
                                        if (OrderCount == 0) OrderCount = 1;

                                        // Operation type 1 removes the used points from both
                                        // FrozenScore and Score. For example, with UsedScore 50,
                                        // FrozenScore 50 and Score 300, the member ends with 0 and
                                        // 250.
                                        OrderCount = SetUseScoreWithProduct(id, UserName, 1, dbCon); //由冻结积分扣减
                                        if (OrderCount < 0) throw new Exception();

                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;
                            }
                            break;

                        // Status 1 follows the same rules as status 0. There is no case for
                        // staying at 1, so such a call changes only the remark.
                        case 1:
                            switch (NewStatusID)
                            {
                                //修改后订单状态为：取消订单
                                case -3:
                                    if (UserName != "")
                                    {
                                        OrderCount = SetGroupBuyOrderCancel(id, 1, dbCon);
                                        if (OrderCount <= 0)
                                        {
                                            OrderCount = -5;
                                            throw new ArgumentOutOfRangeException();
                                        }
                                        OrderCount = SetUseScoreWithProduct(id, UserName, 0, dbCon);
                                        if (OrderCount < 0) throw new Exception();
                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;

                                //修改后订单状态为：未处理未付款
                                case -2:
                                    if (UserName != "")
                                    {
                                        OrderCount = SetGroupBuyOrderCancel(id, 0, dbCon);
                                        if (OrderCount <= 0)
                                        {
                                            OrderCount = -5;
                                            throw new ArgumentOutOfRangeException();
                                        }
                                        OrderCount = SetUseScoreWithProduct(id, UserName, 0, dbCon);
                                        if (OrderCount < 0) throw new Exception();
                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;

                                //修改后订单状态为：已处理订单
                                case 2:
                                    break;

                                //修改后订单状态为：已发货订单
                                case 3:
                                    if (!IsOut)
                                    {
                                        OrderCount = SetOrderOutStock(id, 1, dbCon);
                                        if (OrderCount < 0) throw new ArgumentOutOfRangeException();
                                    }
                                    break;

                                //修改后订单状态为：已发货订单
                                case 4:
                                    if (!IsOut)
                                    {
                                        OrderCount = SetOrderOutStock(id, 1, dbCon);
                                        if (OrderCount < 0) throw new ArgumentOutOfRangeException();
                                    }
                                    break;

                                //修改后订单状态为：已完成订单
                                case 5:
                                    if (!IsOut)
                                    {
                                        OrderCount = SetOrderOutStock(id, 1, dbCon);
                                        if (OrderCount < 0) throw new ArgumentOutOfRangeException();
                                    }
                                    //临时设计 2013-08-13
                                    if (UserName != "")
                                    {
                                        OrderCount = SetScoreWithProduct(id, UserName, dbCon);
                                        if (OrderCount == 0) OrderCount = 1;

                                        OrderCount = SetUseScoreWithProduct(id, UserName, 1, dbCon); //由冻结积分扣减
                                        if (OrderCount < 0) throw new Exception();

                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;
                            }
                            break;

                        // From status 2, a return to unpaid (-2) runs only the group-buy step and
                        // does not call SetUseScoreWithProduct. The frozen points stay frozen in
                        // that move.
                        case 2:
                            switch (NewStatusID)
                            {
                                //修改后订单状态为：取消订单
                                case -3:
                                    if (UserName != "")
                                    {
                                        OrderCount = SetGroupBuyOrderCancel(id, 1, dbCon);
                                        if (OrderCount <= 0)
                                        {
                                            OrderCount = -5;
                                            throw new ArgumentOutOfRangeException();
                                        }
                                        OrderCount = SetUseScoreWithProduct(id, UserName, 0, dbCon);
                                        if (OrderCount < 0) throw new Exception();
                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;
                                //修改后订单状态为：未处理未付款
                                case -2:
                                    // The -5 check applies here as in the branches above. After
                                    // it, OrderCount is the group-buy result, which must be
                                    // positive for the status UPDATE to run.
                                    if (UserName != "")
                                    {
                                        OrderCount = SetGroupBuyOrderCancel(id, 0, dbCon);
                                        if (OrderCount <= 0)
                                        {
                                            OrderCount = -5;
                                            throw new ArgumentOutOfRangeException();
                                        }
                                    }
                                    break;

                                //修改后订单状态为：已发货订单
                                case 3:
                                    if (!IsOut)
                                    {
                                        OrderCount = SetOrderOutStock(id, 1, dbCon);
                                        if (OrderCount < 0) throw new ArgumentOutOfRangeException();
                                    }
                                    break;

                                //修改后订单状态为：已发货订单
                                case 4:
                                    if (!IsOut)
                                    {
                                        OrderCount = SetOrderOutStock(id, 1, dbCon);
                                        if (OrderCount < 0) throw new ArgumentOutOfRangeException();
                                    }
                                    break;

                                //修改后订单状态为：已完成订单
                                case 5:
                                    if (!IsOut)
                                    {
                                        OrderCount = SetOrderOutStock(id, 1, dbCon);
                                        if (OrderCount < 0) throw new ArgumentOutOfRangeException();
                                    }
                                    //临时设计 2013-08-13
                                    if (UserName != "")
                                    {
                                        OrderCount = SetScoreWithProduct(id, UserName, dbCon);
                                        if (OrderCount == 0) OrderCount = 1;

                                        OrderCount = SetUseScoreWithProduct(id, UserName, 1, dbCon); //由冻结积分扣减
                                        if (OrderCount < 0) throw new Exception();

                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;
                            }
                            break;

                        case 3:
                            switch (NewStatusID)
                            {
                                //修改后订单状态为：取消订单
                                case -3:
                                    // From status 3, the result of SetGroupBuyOrderCancel is not
                                    // checked. It is replaced at once by the points result, which
                                    // alone decides whether the branch throws.
                                    if (UserName != "")
                                    {
                                        OrderCount = SetGroupBuyOrderCancel(id, 1, dbCon);
                                        OrderCount = SetUseScoreWithProduct(id, UserName, 0, dbCon);
                                        if (OrderCount < 0) throw new Exception();
                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;

                                //修改后订单状态为：未处理未付款
                                case -2:
                                    if (UserName != "")
                                    {
                                        OrderCount = SetGroupBuyOrderCancel(id, 0, dbCon);
                                        OrderCount = SetUseScoreWithProduct(id, UserName, 0, dbCon);
                                        if (OrderCount < 0) throw new Exception();
                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;

                                //修改后订单状态为：已发货订单
                                case 4:
                                    if (!IsOut)
                                    {
                                        OrderCount = SetOrderOutStock(id, 1, dbCon);
                                        if (OrderCount < 0) throw new ArgumentOutOfRangeException();
                                    }
                                    break;

                                //修改后订单状态为：已完成订单
                                case 5:
                                    //临时设计 2013-08-13
                                    if (UserName != "")
                                    {
                                        // Status 3 already means stock was taken out, so the move
                                        // from 3 to 5 only settles the points. It does not call
                                        // SetOrderOutStock.
                                        OrderCount = SetScoreWithProduct(id, UserName, dbCon);
                                        if (OrderCount == 0) OrderCount = 1;

                                        OrderCount = SetUseScoreWithProduct(id, UserName, 1, dbCon); //由冻结积分扣减
                                        if (OrderCount < 0) throw new Exception();

                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;
                            }
                            break;

                        // From status 4, stock has already left. Cancel and return to unpaid only
                        // release frozen points, with no group-buy step. The move to 5 settles the
                        // points and, unlike the other branches, also throws when the points grant
                        // returns a negative value.
                        case 4:
                            switch (NewStatusID)
                            {
                                //修改后订单状态为：取消订单
                                case -3:
                                    if (UserName != "")
                                    {
                                        OrderCount = SetUseScoreWithProduct(id, UserName, 0, dbCon);
                                        if (OrderCount < 0) throw new Exception();
                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;
                                //修改后订单状态为：未处理未付款
                                case -2:
                                    if (UserName != "")
                                    {
                                        OrderCount = SetUseScoreWithProduct(id, UserName, 0, dbCon);
                                        if (OrderCount < 0) throw new Exception();
                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;

                                //修改后订单状态为：已完成订单
                                case 5:
                                    //临时设计 2013-08-13
                                    if (UserName != "")
                                    {
                                        // A negative result from the points grant aborts this
                                        // branch with -1.
                                        OrderCount = SetScoreWithProduct(id, UserName, dbCon);
                                        if (OrderCount < 0) throw new Exception();
                                        if (OrderCount == 0) OrderCount = 1;

                                        OrderCount = SetUseScoreWithProduct(id, UserName, 1, dbCon); //由冻结积分扣减
                                        if (OrderCount < 0) throw new Exception();

                                        if (OrderCount == 0) OrderCount = 1;
                                    }
                                    break;
                            }
                            break;
                    }
                    #endregion
                    //修改订单状态
                    if (OrderCount > 0)
                    {
                        // The status is written only when every step above left a positive count.
                        // st goes through CheckStr and is placed in the SQL without quotes, so it
                        // must be numeric text.
                        strSql = " UPDATE  Web_Order SET " +
                                 "    StatusID =  " + utils.CheckStr(st) + "" +
                                 ",    AdminRemark   = '" + utils.CheckStr(adminRemark) + "'" +
                                 "  WHERE Number = '" + utils.CheckStr(id) + "' ";
                        // From here the returned value is the number of Web_Order rows the UPDATE
                        // changed, not any helper's result.
                        OrderCount = dbCon.ExecSql(strSql);
                    }
                }
                else
                {
                    // The transaction is still committed on this path. Nothing has been written,
                    // so the commit changes no data.
                    OrderCount = 0;
                }

                #endregion

                #region 提交事务

                // IsCommitted must be set right after the commit. The catch uses it to skip
                // RollBack when only the reward step after the commit fails.
                dbCon.Commit();
                IsCommitted = true;

                #endregion

                #region 下线奖励 临时设计 2013-08-13
                // 上面更改数据库为了完全采用存储过程是不可能了，而且下面的代码也无法写在应用过程里面 2013-08-13
                if (NewStatusID == 5 && UserName.Length > 0)
                {
                    //下线消费奖励
                    DatabaseProvider.GetInstance().AddCommendUserScore(id, UserName, strSubject, string.Format(strDesc, id));
                }
                #endregion

			}
			catch
			{

                // A positive count turns into -1, while negative codes from the checks above are
                // kept. If the reward call after the commit throws, the status change stays saved
                // but the method still returns -1.
                if (OrderCount > 0) OrderCount = -1;
                //事务回滚
                if (dbCon != null && !IsCommitted) dbCon.RollBack();
			}

			// The possible values are the changed row count, 0 when the order is not found, or one
			// of the negative codes listed above.
			return OrderCount;
		}

        /// <summary>
        /// Rewrites only the AdminRemark column outside any transaction. It returns the changed row
        /// count, 0 if no order has this number, and -1 if the statement throws.
        /// </summary>
        public virtual int UpdateOrderAdminRemark(string id, string adminRemark)
        {

            int OrderCount = 0;     //操作结果临时变量
            string strSql = "";     //Sql语句临时变量

            try
            {
                #region 保存站内认为修改

                strSql = " UPDATE  Web_Order SET " +
                         "    AdminRemark   = '" + utils.CheckStr(adminRemark) + "'" +
                         "  WHERE Number = '" + utils.CheckStr(id) + "' ";
                OrderCount = DbHelper.ExecuteNonQuery(strSql);

                #endregion
            }
            catch
            {
                OrderCount = -1;
            }

            return OrderCount;
        }

        #region 订单状态改变所作用的方法

        #region 设置订单取消是团购状态，退还购买人数的状态
        /// <summary>
        /// 设置订单取消是团购状态，退还购买人数
        /// </summary>
        /// <param name="OrderNumber">订单的编号</param>
        /// <param name="OperateType">操作的类型，0表示仅仅取消，1表示减去购买数</param>
        /// <param name="dbConn">数据库的事务类</param>
        /// <returns>大于1表示成功，0或小于0表示失败</returns>
        private int SetGroupBuyOrderCancel(string OrderNumber, int OperateType, DBTran dbConn)
        {
            // Returns 1 whatever its arguments and runs no SQL. The <= 0 checks in the callers
            // therefore pass on every call.
            int Result = 1;
            string strSql = "";
            return Result;
        }
        #endregion


        /// <summary>
        /// 设置订单（需要）（取消）出库
        /// </summary>
        /// <param name="OrderNumber">订单编号</param>
        /// <param name="OperateType">操作类型 0为取消仅仅减去状态数据，1为减去出库数据</param>
        /// <param name="dbConn">事务类的实例化</param>
        /// <returns>返回操作结果：大于0表示成功，小于0表示失败</returns>
        private int SetOrderOutStock(string OrderNumber, int OperateType, DBTran dbConn)
        {
            // Result is a running total while lines are processed, -4 when stock runs short, and
            // -1 for other errors. On failure, earlier UPDATEs in this call are undone only when
            // the caller rolls back the shared transaction.
            int Result = 0;                 //操作结果临时变量
            string strSql = "";             //Sql语句临时变量
            int ProductStore = 0;           //商品库存临时变量
            int ProductID = 0;              //商品ID临时变量
            int ProductCount = 0;           //订单中的商品数量临时变量

            try
            {
                System.Data.DataTable dtPC;
                // Each order line is joined to its product to read the current Storage. An order
                // with no lines skips the loop and only the IsOut flag is updated.
                strSql = "SELECT A.*, B.Storage " +
                         "  FROM Web_OrderProduct A " +
                         " INNER JOIN Web_Product B ON A.ProductID = B.ID " +
                         " WHERE A.OrderNumber = '" + OrderNumber + "' ";
                dtPC = dbConn.GetTable(strSql);

                // Operation type 0 does nothing to any line, so it only clears the IsOut flag
                // after the loop.
                foreach (System.Data.DataRow dr in dtPC.Rows)
                {
                    ProductStore = 0;
                    ProductStore = Convert.ToInt32(dr["Storage"]);
                    ProductID = Convert.ToInt32(dr["ProductID"]);
                    ProductCount = Convert.ToInt32(dr["Count"]);
                    if (OperateType == 1)
                    {
                        // The check reads Web_Product.Storage, while the decrement below applies
                        // to Web_TrueProduct.Store of the line's TrueProductId.
                        if (ProductStore < ProductCount)
                        {
                            Result = -4;
                            throw new ArgumentOutOfRangeException();
                        }

                        #region 修改为实际库存数 Store 2015-05-18
                        // A line with Count 3 lowers Store by 3. Its stock-log row records the
                        // same count with IsOut 1 and the order number in Remark.
                        strSql = "UPDATE Web_TrueProduct SET Store = Store - " + ProductCount.ToString() + " WHERE ID=" + dr["TrueProductId"].ToString();
                        Result += dbConn.ExecSql(strSql);
                        #endregion

                        strSql = "INSERT INTO Web_StockLog " +
                      "(   UserName,   Count,   IsOut,   [Date],   ProductID,   Remark, ActorType, TrueProductId  ) " +
                      "VALUES ( " +
                      " '',  " + ProductCount.ToString() + ",  1,  GetDate(),  " + ProductID + ",  'OrderNumber = " + OrderNumber + "',  '', " + dr["TrueProductId"].ToString() + " ) ";
                        // Result is overwritten here rather than added to, so after the loop it
                        // holds only the last log insert's count plus the flag update below.
                        Result = dbConn.ExecSql(strSql);
                    }
                }

                // The order's IsOut flag is set to match the operation type. UpdateOrderState
                // later reads this flag so it does not deduct stock again.
                if (OperateType == 1)
                {
                    strSql = "UPDATE Web_Order SET IsOut = 1 WHERE Number = '" + OrderNumber + "' ";
                    Result += dbConn.ExecSql(strSql);
                }
                else
                {
                    strSql = "UPDATE Web_Order SET IsOut = 0 WHERE Number = '" + OrderNumber + "' ";
                    Result += dbConn.ExecSql(strSql);
                }
            }
            catch
            {
                // A -4 set before the shortage throw is kept. Any other exception becomes -1.
                if (Result >= 0) Result = -1;
            }

            return Result;
        }

        #region 设置订单用于积分的计算
        /// <summary>
        /// 设置订单用于积分的计算
        /// </summary>
        /// <param name="OrderNumber">订单编号</param>
        /// <param name="strUserName">用户名</param>
        /// <param name="dbConn">事务类数据库的实例化</param>
        /// <returns>返回操作结果：大于0表示成功，小于0表示失败</returns>
        private int SetScoreWithProduct(string OrderNumber, string strUserName, DBTran dbConn)
        {
            // Adds the order's Score to the member's total and writes a Web_UserScoreLog row with
            // IsOut 0. It returns the insert's row count, 0 when the order carries no positive
            // Score, and -1 on any exception. For example, a member at 100 with an order worth 20
            // ends at 120, and the log stores OldScore 100 and Sum 20.
            string strSql = "";
            int Score = 0;
            int OldScore = 0;
            int Result = 0;

            System.Data.DataTable dt;
            try
            {
                strSql = "SELECT ISNULL(Score, 0) AS OldScore " +
                         "  FROM Web_User " +
                         " WHERE [Name] = '" + strUserName + "' ";
                dt = dbConn.GetTable(strSql);
                // If no Web_User row matches, Rows[0] throws and the method returns -1. This read
                // runs before the blank-name check below.
                OldScore = Convert.ToInt32(dt.Rows[0]["OldScore"]);

                if (strUserName.Trim() != "")
                {
                    strSql = "SELECT Score" +
                             "  FROM Web_Order " +
                             " WHERE Number = '" + OrderNumber + "' ";
                    dt = dbConn.GetTable(strSql);
                    // The order's Score is read by its number. A missing order throws at Rows[0],
                    // which gives -1.
                    Score = Convert.ToInt32(dt.Rows[0]["Score"]);

                    if (Score > 0)
                    {
                        //将订单中商品所赠送的积分加入到用户的总积分上面去
                        strSql = "UPDATE Web_User" +
                                 "   SET " +
                                 " Score = Score + " + Score.ToString() + "" +
                                 "  WHERE [Name] = '" + strUserName + "' ";
                        Result = dbConn.ExecSql(strSql);
                    }

                    // The log row is written only when the member UPDATE changed a row. If Score
                    // is 0 or less, no UPDATE runs, Result stays 0 and nothing is logged.
                    if (Result > 0)
                    {
                        //将积分转换的记录生成一条积分记录
                        strSql = "INSERT INTO Web_UserScoreLog (" +
                                 "  UserName, " +
                                 "  IsOut, " +
                                 "  OldScore, " +
                                 "  Sum, " +
                                 "  OperateType, " +
                                 "  Description " +
                                 " )" +
                                 "VALUES(" +
                                 "  '" + strUserName + "', " +
                                 "  0,  " +
                                 "  " + OldScore + ",  " +
                                 "  " + Score + ", " +
                                 "  '购买商品赠送积分', " +
                                 "  '订单号[" + OrderNumber + "]'  " +
                                 ") ";
                        Result = dbConn.ExecSql(strSql);
                    }
                }
            }
            catch
            {
                Result = -1;
            }
            return Result;
        }
        #endregion

        #region 设置订单用于抵扣积分的计算
        /// <summary>
        /// 设置订单用于抵扣积分的计算
        /// </summary>
        /// <param name="OrderNumber">订单编号</param>
        /// <param name="strUserName">用户名</param>
        /// <param name="OpearteType">操作类型，0表示还原积分，1表示扣减积分</param>
        /// <param name="dbConn">数据库的事务类的实例化</param>
        /// <returns>返回操作结果：大于0表示成功，小于0表示失败</returns>
        private int SetUseScoreWithProduct(string OrderNumber, string strUserName, int OpearteType, DBTran dbConn)
        {
            // Moves an order's UsedScore out of the member's FrozenScore. Type 1 also removes it
            // from Score, while type 0 returns it to use. Either type writes a Web_UserScoreLog
            // row with IsOut 1. When nothing throws, the method returns 1 regardless of how many
            // rows were touched. On any exception it returns -1.
            string strSql = "";
            int UseScore = 0;
            int OldScore = 0;
            int Result = 0;

            System.Data.DataTable dt;
            try
            {
                strSql = "SELECT ISNULL(Score, 0) AS OldScore " +
                         "  FROM Web_User " +
                         " WHERE [Name] = '" + strUserName + "' ";
                dt = dbConn.GetTable(strSql);
                // A member name with no Web_User row throws at Rows[0]. The catch turns that into
                // -1, which the callers in UpdateOrderState turn into a throw.
                OldScore = Convert.ToInt32(dt.Rows[0]["OldScore"]);

                if (strUserName.Trim() != "")
                {
                    strSql = "SELECT ISNULL(UsedScore, 0) AS SumUseScore" +
                             "  FROM Web_Order " +
                             " WHERE Number = '" + OrderNumber + "' ";
                    dt = dbConn.GetTable(strSql);
                    // ISNULL makes an order with no UsedScore read as 0. Such an order changes
                    // nothing and the method still returns 1.
                    UseScore = Convert.ToInt32(dt.Rows[0]["SumUseScore"]);

                    if (UseScore > 0)
                    {
                        // Only the exact value 1 deducts from Score. Any other value takes the
                        // release path below.
                        if (OpearteType == 1)
                        {
                            //从冻结积分和总积分中扣减订单抵扣的积分
                            strSql = "UPDATE Web_User" +
                                     "   SET " +
                                     " FrozenScore = FrozenScore - " + UseScore.ToString() + "," +
                                     " Score = Score - " + UseScore.ToString() + "" +
                                     "  WHERE [Name] = '" + strUserName + "' ";
                            // The log row below records OldScore as the total read before this
                            // UPDATE, and Sum as the points moved.
                            Result = dbConn.ExecSql(strSql);
                            if (Result > 0)
                            {
                                //将积分转换的记录生成一条积分记录
                                strSql = "INSERT INTO Web_UserScoreLog (" +
                                         "  UserName, " +
                                         "  IsOut, " +
                                         "  OldScore, " +
                                         "  Sum, " +
                                         "  OperateType, " +
                                         "  Description " +
                                         " )" +
                                         "VALUES(" +
                                         "  '" + strUserName + "', " +
                                         "  1,  " +
                                         "  " + OldScore + ",  " +
                                         "  " + UseScore + ", " +
                                         "  '商品抵扣积分', " +
                                         "  '订单号[" + OrderNumber + "]'  " +
                                         ") ";
                                Result = dbConn.ExecSql(strSql);
                            }
                        }
                        else
                        {
                            //解除订单抵扣积分的冻结
                            strSql = "UPDATE Web_User" +
                                     "   SET " +
                                     " FrozenScore = FrozenScore - " + UseScore.ToString() + "" +
                                     "  WHERE [Name] = '" + strUserName + "' ";
                            // This path lowers only FrozenScore, so the member's Score is
                            // unchanged. For example, with FrozenScore 50 and UsedScore 50, the
                            // member ends with FrozenScore 0 and the same Score as before.
                            Result = dbConn.ExecSql(strSql);
                            if (Result > 0)
                            {
                                //将积分转换的记录生成一条积分记录
                                strSql = "INSERT INTO Web_UserScoreLog (" +
                                         "  UserName, " +
                                         "  IsOut, " +
                                         "  OldScore, " +
                                         "  Sum, " +
                                         "  OperateType, " +
                                         "  Description " +
                                         " )" +
                                         "VALUES(" +
                                         "  '" + strUserName + "', " +
                                         "  1,  " +
                                         "  " + OldScore + ",  " +
                                         "  " + UseScore + ", " +
                                         "  '退回商品抵扣积分', " +
                                         "  '订单号[" + OrderNumber + "]'  " +
                                         ") ";
                                Result = dbConn.ExecSql(strSql);
                            }
                        }
                    }
                }

                // The row counts from the statements above are replaced here. Any run that does
                // not throw reports 1.
                Result = 1;
            }
            catch
            {
                Result = -1;
            }
            return Result;
        }
        #endregion

        #endregion

        /// <summary>
        /// 更改订单贺卡信息
        /// </summary>
        public virtual int UpdateGreetingCardInformation(string id, string information)
        {
            // Overwrites the GreetingCardInfomation column of one order without a transaction.
            // Database errors are not caught and reach the caller.
            string strSql = "UPDATE Web_Order SET " +
                            "       GreetingCardInfomation = '" + utils.CheckStr(information) + "'" +
                            "  WHERE Number = '" + utils.CheckStr(id) + "' ";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        public virtual int UpdateOrderBasicInfo(string id, Order od)
        {
            // Replaces all seven contact and address fields at once, so a field left empty in od
            // is stored as empty. A null od throws NullReferenceException before any SQL runs.
            string strSql = "UPDATE Web_Order SET "
                            + "        ReceiveName = '" + utils.CheckStr(od.ReceiveName)
                            + "', ReceiveTel = '" + utils.CheckStr(od.ReceiveTel)
                            + "', ReceiveMobile = '" + utils.CheckStr(od.ReceiveMobile)
                            + "', SendEmail = '" + utils.CheckStr(od.SendEmail)
                            + "', ReceiveAddress = '" + utils.CheckStr(od.ReceiveAddress)
                            + "', ReceivePostCode = '" + utils.CheckStr(od.ReceivePostCode)
                            + "', Building = '" + utils.CheckStr(od.Building)
                            + "' WHERE Number = '" + utils.CheckStr(id) + "'";
            return DbHelper.ExecuteNonQuery(strSql);
        }

        #region 订单数据操作

        /// <summary>
        /// 得到全部订单记录
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetOrder()
        {
            // The inner join leaves out orders whose StatusID has no Web_OrderStatus row. The left
            // join gives an empty DelivertyName when Delivery matches no DllName. Replace removes
            // the arrow character from the status name.
            string strSql = " SELECT A.*, " +
                            " Replace(B.Name, '→', '') AS StateName, " +
                            " ISNULL(C.Name, '') AS DelivertyName  " +
                            " FROM Web_Order A " +
                            " INNER JOIN Web_OrderStatus B ON A.StatusID = B.ID  " +
                            " LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName " +
                            " ORDER BY date DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 清除订单中的商品
        /// </summary>
        /// <param name="OrderNumber">订单号</param>
        /// <returns>0表示，执行失败，大于0表示执行成功</returns>
        public virtual int ClearCart(string OrderNumber)
        {
            // Returns the number of deleted lines, or 0 when nothing was deleted or an error
            // caused a rollback.
            int Result = 0;
            DBTran dbCon = null;
            try
            {

                // Lines with a positive GroupBuyID are never removed here, so group-buy items stay
                // in the order.
                string strSql = "DELETE FROM Web_OrderProduct " +
                                "WHERE GroupBuyID <= 0 " +
                                "AND OrderNumber ='" + utils.CheckStr(OrderNumber) + "' ";

                dbCon = new DBTran();
                dbCon.BeginTran();

                Result = dbCon.ExecSql(strSql);

                //更改订单单价
                if (Result > 0)
                {
                    // The order price is recalculated inside the same transaction, and only when
                    // at least one line was deleted.
                    UpdateOrderPrice(OrderNumber, dbCon);
                }

                dbCon.Commit();
            }
            catch
            {
                Result = 0;
                dbCon.RollBack();
            }
            return Result;
        }

        /// <summary>
        /// 从订单中删除商品
        /// </summary>
        /// <param name="OrderNumber">订单号</param>
        /// <param name="ids">订单商品ID，以“，”分割的</param>
        /// <returns>0表示，执行失败，大于0表示执行成功</returns>
        public virtual int DeleteCartProduct(string OrderNumber, string ids)
        {

            // Returns the number of deleted lines, or 0 after a rollback.
            int Result = 0;             //返回结果临时变量
            DBTran dbCon = null;        //数据库事务类的临时变量

            try
            {
                string strSql;      //SQL语句的临时变量
                #region 根据ID，和订单号删除订单中的商品

                dbCon = new DBTran();
                dbCon.BeginTran();

                StringBuilder idList = new StringBuilder();
                // Each comma-separated entry must parse as a long. An entry such as "abc", or the
                // empty entry left by a trailing comma in "3,4,", throws FormatException, which
                // rolls back and gives 0.
                foreach (string strId in ids.Split(','))
                {
                    if (idList.Length > 0)
                        idList.Append(",");
                    // Parsing and printing back normalises the list. For example, "12, 15" becomes
                    // "12,15" in the IN clause.
                    idList.Append(long.Parse(strId.Trim()).ToString());
                }

                // Only lines of this order with no positive GroupBuyID are deleted, even if ids
                // lists other lines.
                strSql = "DELETE FROM Web_OrderProduct " +
                         " WHERE OrderNumber ='" + utils.CheckStr(OrderNumber) + "'" +
                         "   AND ID IN (" + idList.ToString() + ")" +
                         "   AND GroupBuyID <= 0 ";

                Result = dbCon.ExecSql(strSql);

                //更改订单单价
                if (Result > 0)
                {
                    UpdateOrderPrice(OrderNumber, dbCon);
                }

                dbCon.Commit();
                #endregion
            }
            catch
            {
                Result = 0;
                dbCon.RollBack();
            }
            return Result;
        }

        /// <summary>
        /// 根据订单中更改商品的数量
        /// </summary>
        /// <param name="OrderNumber">订单编号</param>
        /// <param name="ProductCounts">商品Id和商品数量的数组</param>
        /// <returns></returns>
        public virtual int UpdateCartProduct(string OrderNumber, List<int> ProductCounts)
        {

            int Result = 0;                 //操作结果临时变量
            string strSql = "";             //执行Sql语句的临时变量
            DBTran dbCon = null;            //数据库事务类的临时变量

            try
            {
                dbCon = new DBTran();
                dbCon.BeginTran();

                for (int i = 0; i < ProductCounts.Count; i = i + 2)
                {
                    // The Count <> condition skips lines that already hold the new value. Result
                    // therefore counts only real changes, and a call that changes nothing does not
                    // trigger a price update.
                    strSql = "UPDATE Web_OrderProduct" +
                             "  SET Count = " + ProductCounts[i + 1] + "" +
                             "  WHERE OrderNumber = '" + utils.CheckStr(OrderNumber) + "'" +
                             "    AND Count <> " + ProductCounts[i + 1] + "" +
                             "    AND ID = " + ProductCounts[i] + " ";
                    // The returned total adds up all UPDATEs in this call.
                    Result += dbCon.ExecSql(strSql);
                }

                //更改订单单价
                if (Result > 0)
                {
                    // Recalculates the order price from the changed lines within the same
                    // transaction, before the commit.
                    UpdateOrderPrice(OrderNumber, dbCon);
                }

                dbCon.Commit();
            }
            catch
            {
                Result = 0;
                dbCon.RollBack();
            }
            return Result;
        }

        /// <summary>
        /// 根据条件查询数据记录
        /// </summary>
        /// <param name="Number">订单号</param>
        /// <param name="UserName">下单人</param>
        /// <param name="SendName">下单名称</param>
        /// <param name="ReceiveName">收货人姓名</param>
        /// <param name="ReceivePostCode">收货人邮编</param>
        /// <param name="SendMobile">下单人电话</param>
        /// <param name="ReceiveTel">收货人电话</param>
        /// <param name="SendEmail">下单人邮箱</param>
        /// <param name="PriceMin">订单金额范围开始</param>
        /// <param name="PriceMax">订单金额范围截止</param>
        /// <param name="Delivery">配送方式</param>
        /// <param name="Payment">支付方式</param>
        /// <param name="StatusID">状态</param>
        /// <param name="Start">开始时间：格式为yyyy-MM-dd</param>
        /// <param name="End">截至时间：格式为yyyy-MM-dd</param>
        /// <returns>数据表</returns>
        public virtual DataTable GetOrder(string Number, string UserName, string SendName,
            string ReceiveName, string ReceivePostCode, string SendMobile, string ReceiveTel,
            string SendEmail, string PriceMin, string PriceMax, string Delivery, string Payment,
            int StatusID, string Start, string End, string ReceiveAddress)
        {
            // Each non-empty text filter adds one AND clause to the always-true WHERE 1 = 1.
            // Passing "" skips that filter. A null string throws at its .Length check.
            string strSql = " SELECT A.*, " +
                            " Replace(B.Name, '→', '') AS StateName, " +
                            " ISNULL(C.Name, '') AS DelivertyName  " +
                            " FROM Web_Order A " +
                            " INNER JOIN Web_OrderStatus B ON A.StatusID = B.ID  " +
                            " LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName " +
                            " WHERE 1 = 1";

            // Number, SendName, ReceiveName, ReceivePostCode, SendMobile, ReceiveTel, SendEmail
            // and ReceiveAddress match anywhere inside the column through LIKE '%...%'. UserName,
            // Delivery and Payment must match exactly.
            if (Number.Length > 0)
                strSql += " AND A.Number LIKE '%" + utils.CheckStr(Number) + "%'";

            if (UserName.Length > 0)
                strSql += " AND A.UserName = '" + utils.CheckStr(UserName) + "'";

            if (SendName.Length > 0)
                strSql += " AND A.SendName LIKE '%" + utils.CheckStr(SendName) + "%'";

            if (ReceiveName.Length > 0)
                strSql += " AND A.ReceiveName LIKE '%" + utils.CheckStr(ReceiveName) + "%'";

            if (ReceivePostCode.Length > 0)
                strSql += " AND A.ReceivePostCode LIKE '%" + utils.CheckStr(ReceivePostCode) + "%'";

            if (SendMobile.Length > 0)
                strSql += " AND A.SendMobile LIKE '%" + utils.CheckStr(SendMobile) + "%'";

            if (ReceiveTel.Length > 0)
                strSql += " AND A.ReceiveTel LIKE '%" + utils.CheckStr(ReceiveTel) + "%'";

            if (SendEmail.Length > 0)
                strSql += " AND A.SendEmail LIKE '%" + utils.CheckStr(SendEmail) + "%'";

            // The price bounds are placed in the SQL without quotes, so they must be numeric text.
            // Both bounds are inclusive.
            if (PriceMin.Length > 0)
                strSql += " AND A.Price >= " + utils.CheckStr(PriceMin) + " ";

            if (PriceMax.Length > 0)
                strSql += " AND A.Price <= " + utils.CheckStr(PriceMax) + " ";

            if (Delivery.Length > 0)
                strSql += " AND A.Delivery = '" + utils.CheckStr(Delivery) + "'";

            if (Payment.Length > 0)
                strSql += " AND A.Payment = '" + utils.CheckStr(Payment) + "' ";

            // A StatusID of -1 means any status. Every other value, including other negative
            // codes, filters on that exact status.
            if (StatusID != -1)
                strSql += " AND A.StatusID = " + StatusID + " ";

            // Comparing by whole days makes both date bounds inclusive. An order placed on the
            // Start day itself gives a DateDiff of 0 and is kept, and the same holds for the End
            // day.
            if (Start.Length > 0)
                strSql += " AND DateDiff(Day, '" + utils.CheckStr(Start) + "', A.Date)>=0 ";

            // End is compared the other way around, so orders after the End day give a negative
            // difference and are dropped.
            if (End.Length > 0)
                strSql += " AND DateDiff(Day, A.Date, '" + utils.CheckStr(End) + "')>=0 ";

            if (ReceiveAddress.Length > 0)
                strSql += " AND A.ReceiveAddress LIKE '%" + utils.CheckStr(ReceiveAddress) + "%'";

            // The newest orders come first.
            strSql += " ORDER BY A.[Date] DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 根据订单编号查询数据记录
        /// </summary>
        /// <param name="Number">订单编号，以，分割的编号列表</param>
        /// <returns>数据表</returns>
        public virtual DataTable GetOrderByNumber(string Number)
        {
            // Builds a quoted IN list from the comma-separated numbers. For example, "A1,'B2'"
            // becomes 'A1','B2'. Entries are not trimmed, so " B2" keeps its leading space and
            // will not match B2.
            string ids = "";
            string strTemp = "";
            string strSql = "";
            foreach (string strId in Number.Split(','))
            {
                if (ids != "")
                    ids += ",";
                ids += QuoteOrderNumber(strId);
            }
            // Rows are returned in whatever order the database gives. Numbers with no order are
            // silently absent from the result.
            strSql = " SELECT * FROM Web_Order " +
                     " WHERE Number IN (" + ids + ") ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// Returns the same rows as the one-argument overload, then fills in a blank SendEmail from
        /// the member's Web_User Email wherever the order has a UserName.
        /// </summary>
        public virtual DataTable GetOrderByNumber(string Number, string export)
        {
            string ids = "";
            string strTemp = "";
            StringBuilder strSql = new StringBuilder();
            foreach (string strId in Number.Split(','))
            {
                if (ids != "")
                    ids += ",";
                ids += QuoteOrderNumber(strId);
            }
            strSql.Append(" SELECT * FROM Web_Order")
             .Append(" WHERE Number IN (").Append(ids).Append(") ");
            // Rows come from a single query. The email fill below then runs one extra query per
            // blank-email member order.
            DataTable dt = DbHelper.ExecuteDataTable(strSql.ToString());
            //解决详细报表用户Email为空
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A DBNull SendEmail also prints as an empty string, so it is filled in the same
                // way.
                if (dt.Rows[i]["SendEmail"].ToString().Equals(string.Empty))
                {
                    if (!dt.Rows[i]["UserName"].ToString().Equals(string.Empty))
                    {
                        // Only the in-memory table is changed, not Web_Order. If the member no
                        // longer exists, Rows[0] throws and the whole call fails.
                        dt.Rows[i]["SendEmail"] = DbHelper.ExecuteDataTable("SELECT Email FROM Web_User WHERE Name = '" + dt.Rows[i]["UserName"].ToString() + "'").Rows[0]["Email"];
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Removes at most one leading and one trailing single quote, doubles any quote left
        /// inside, then wraps the result in quotes. For example, 'A1' becomes 'A1' again, and O'B
        /// becomes 'O''B'.
        /// </summary>
        private static string QuoteOrderNumber(string strId)
        {
            string strTemp = strId;
            if (strTemp.StartsWith("'"))
                strTemp = strTemp.Substring(1);
            if (strTemp.EndsWith("'"))
                strTemp = strTemp.Substring(0, strTemp.Length - 1);
            // After the ends are stripped, every remaining quote is doubled, so each entry stays a
            // single SQL string literal.
            return "'" + strTemp.Replace("'", "''") + "'";
        }

        /// <summary>
        /// 根据团购ID作为条件查询数据记录
        /// </summary>
        /// <param name="GroupBuyID">团购ID</param>
        /// <returns>数据表</returns>
        public virtual DataTable GetOrderByGroupBuyID(string GroupBuyID)
        {
            // An empty GroupBuyID returns every order. The value is placed in the SQL without
            // quotes, so it must be numeric text. There is no ORDER BY, so row order is not fixed.
            string strSql = " SELECT A.*, " +
                            " Replace(B.Name, '→', '') AS StateName, " +
                            " ISNULL(C.Name, '') AS DelivertyName  " +
                            " FROM Web_Order A " +
                            " INNER JOIN Web_OrderStatus B ON A.StatusID = B.ID  " +
                            " LEFT JOIN Web_Delivery C ON A.Delivery = C.DllName " +
                            " WHERE 1 = 1";

            if (GroupBuyID.Length > 0)
                strSql += " AND A.GroupBuyID = " + utils.CheckStr(GroupBuyID) + " ";


            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 获取全部支付方式
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetPaymentAll()
        {
            // Payment methods come back with the highest OrderID first.
            string strSql = "SELECT * FROM Web_Payment ORDER BY OrderID DESC";

            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 订单的状态
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetOrderStatesAll(string IsCOD)
        {
            // Only the exact string "1" sorts by the IsCODOrderID column. Any other value,
            // including null, sorts by OrderID.
            string strSql = "SELECT * FROM Web_OrderStatus ";
            if (IsCOD == "1")
                strSql += "ORDER BY IsCODOrderID ";
            else
                strSql += "ORDER BY OrderID ";
            return DbHelper.ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 根据信息生成不会发生冲突的编号
        /// </summary>
        /// <returns></returns>
        public virtual string GetOrderNumber()
        {
            // The number is built from three parts: a ten-character minute stamp, four random
            // digits, and a four-digit daily sequence. A typical result is 18 characters long.
            string strOrderNumber = string.Empty;
            // The stamp reads the local clock with two-digit year, month, day, hour and minute, so
            // two calls in the same minute share these ten characters.
            strOrderNumber = DateTime.Now.ToString("yyMMddHHmm");
            // Ticks is a long. The cast keeps only its low 32 bits as the seed, so two calls
            // within the same tick produce the same random digits.
            Random ra = new Random((int)DateTime.Now.Ticks);
            // Next(0, 9999) excludes its upper bound and yields 0 to 9998. PadLeft makes, for
            // example, 42 into 0042.
            strOrderNumber += ra.Next(0, 9999).ToString().PadLeft(4, '0');
            // GetOrderCountToday must return integer text. If today's count is 6, this part is
            // 0007. Once the count reaches 9999, the part grows to five digits and the whole
            // number becomes longer.
            strOrderNumber += (int.Parse(GetOrderCountToday()) + 1).ToString().PadLeft(4, '0');
            return strOrderNumber;
        }

		/// <summary>
		/// 根据订单编号删除记录
		/// </summary>
		/// <param name="Number">订单编号，为“，”分割的编号列表</param>
        /// <returns>返回执行结果，小于0表示执行失败，大于0表示执行成功</returns>
		public virtual int DeleteOrderByNumber(string Number)
		{
            // Quotes are removed because the list is placed inside a single SQL string literal
            // below.
            Number = Number.Replace("'", "");
			// Wrapping both the list and each order's Number in commas matches whole entries only.
			// With "A1,B2", order A1 matches ",A1," inside ",A1,B2,", but order A does not. A
			// space after a comma stops the next entry from matching. Only cancelled or negative
			// statuses, or status 5, are deleted.
			string strSql = "DELETE FROM Web_Order WHERE CHARINDEX(',' + Number + ',', '," + Number + ",') > 0 AND (StatusID < 0 OR StatusID = 5)";
			return DbHelper.ExecuteNonQuery(strSql);
		}

		/// <summary>
		/// Deletes one order by its exact number, and only while its status is 0 or below. Unlike
		/// DeleteOrderByNumber, this includes status 0 and excludes status 5. It returns the number
		/// of deleted rows.
		/// </summary>
		public virtual int DeleteOrderByNumber2(string Number)
		{
		    Number = Number.Replace("'", "");
		    string strSql = "DELETE FROM Web_Order WHERE Number='" + Number + "' AND (StatusID <= 0 )";
		    return DbHelper.ExecuteNonQuery(strSql);
		}

        /// <summary>
        /// 插入订单商品
        /// </summary>
        /// <param name="OrderNumber">订单编号</param>
        /// <param name="src">要生成的订单商品实体类</param>
        /// <returns>返回执行结果小于0表示执行失败，大于0表示执行成功</returns>
        public virtual int InsertOrderProduct(string OrderNumber, BrineRio.Entity.Cart src)
		{
			// The 25 column names and the 25 values must stay in the same order. Text fields go
			// through CheckStr inside quotes, while numeric fields are appended unquoted using
			// their ToString form.
			string strSql = " INSERT INTO Web_OrderProduct ( " +
				"     OrderNumber, " +
				"     UserName, " +
				"     ProductID, " +
				"     CategoryID, " +
				"     Number, " +
				"     [Count], " +
				"     [Name], " +
				"     MarketPrice, " +
				"     MemberPrice, " +
				"     OrderPrice, " +
				"     Score, " +
				"     Weight, " +
				"     ActivityID, " +
				"     IsChangeSale, " +
				"     WholeSaleID, " +
				"     UseScore, " +
				"     PropertysText, " +
				"     PropertysID, " +
				"     IsEntity, " +
				"     GroupBuyID, " +
				"     SnatchID, " +
				"     Src, " +
                "     IsFitting, " +
                "     FittingProductID, " +
                " TrueProductId " +
				" ) VALUES ( " +
				"     '" + utils.CheckStr(OrderNumber) + "', " +
				"     '" + utils.CheckStr(src.UserName) + "', " +
				"      " + src.ProductID + ", " +
				"      " + src.CategoryID + ", " +
				"     '" + utils.CheckStr(src.Number) + "', " +
				"      " + src.Count + ", " +
				"     '" + utils.CheckStr(src.Name) + "', " +
				"      " + src.MarketPrice + ", " +
				"      " + src.MemberPrice + ", " +
				"      " + src.OrderPrice + ", " +
				"      " + src.Score + ", " +
				"      " + src.Weight + ", " +
				"      " + src.ActivityID + ", " +
				"      " + src.IsChangeSale + ", " +
				"      " + src.WholeSaleID + ", " +
				"      " + src.UseScore + ", " +
				"     '" + utils.CheckStr(src.PropertysText) + "', " +
				"     '" + utils.CheckStr(src.PropertysID) + "', " +
				"      " + src.IsEntity + ", " +
				"      " + src.GroupBuyID + ", " +
				"      " + src.SnatchID + ", " +
				"     '" + utils.CheckStr(src.Src) + "', " +
                "      " + src.IsFitting + ", " +
                "      " + src.FittingProductID + ", " +
                "      " + src.TrueProductId+
				"  )";
			// Returns the number of inserted rows. Database errors are not caught and reach the
			// caller.
			return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion
    }
}
