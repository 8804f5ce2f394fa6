/*
 * Builds SQL text by string concatenation and runs it through DbHelper or DBTran. It covers votes
 * and their options, templates, rules and rule categories, payment methods, and member data:
 * users, delivery addresses, favorites, guestbook entries, card logs, score exchange, prepaid
 * cards, coupons and group buys. Numeric identifiers that arrive as strings pass through
 * ToSqlInteger or ToSqlIntegerList, which parse and re-emit them so only digits and an optional
 * minus sign reach the SQL, while most text values go through utils.CheckStr before being quoted.
 * Most methods run one statement and return a DataTable or an affected-row count. A few run
 * several statements in a fixed order, such as removing votes before their options, or clearing a
 * member's other default addresses inside one DBTran before writing the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;
using System.Data.SqlClient;

namespace BrineRio.Data.Access
{
	/// <summary>
	/// 数据库访问操作类
	/// </summary>
	public partial class DataProvider : IDataProvider 
	{
		
		private const string strRoot = "/BaseConfig/";

        /// <summary>
        /// Parses the value as a 64-bit integer with invariant culture and returns its canonical
        /// text, so " 042 " becomes "42", "+5" becomes "5" and "-7" stays "-7". Null, empty,
        /// non-numeric input such as "3;x" or "1e3", and numbers beyond the long range make
        /// TryParse fail, which throws ArgumentException before any SQL is built.
        /// </summary>
        private static string ToSqlInteger(string value)
        {
            long number;
            if (value == null || !long.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                throw new ArgumentException("Invalid numeric identifier.");
            return number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Splits on commas and normalizes each piece with ToSqlInteger, so "3, 5" becomes "3,5". A
        /// single bad element rejects the whole list, and empty pieces also throw: "", "1,,2" and a
        /// trailing comma as in "1,2," all end in ArgumentException.
        /// </summary>
        private static string ToSqlIntegerList(string values)
        {
            if (values == null)
                throw new ArgumentException("Invalid numeric identifier list.");
            string[] parts = values.Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = ToSqlInteger(parts[i]);
            return string.Join(",", parts);
        }

        //---------------------------------------投票模块开始


        #region 获取投票列表
        /// <summary>
        /// 获取投票列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetVote()
        {
            // Returns every vote row, newest id first.
            string strSql = "SELECT * FROM Web_Vote  ORDER BY [id] DESC";
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        public DataTable GetVoteSearch(string txtName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #region 根据ID获取投票内容
        /// <summary>
        /// 根据ID 获取投票内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetVoteById(string id)
        {
            // An id that ToSqlInteger rejects throws before the query runs; a valid id with no row
            // yields an empty table.
            string strSql = "SELECT * FROM Web_Vote WHERE [id]=" + ToSqlInteger(id);
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 修改投票
        /// <summary>
        /// 根据问卷调查的ID修改问卷调查
        /// </summary>
        /// <param name="info"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public int EditVote(Vote info, string id)
        {
            // Only Title goes through CheckStr. StartDate, EndDate and IsRadio are written using
            // their default string conversion between quotes, so the database must accept that
            // text for those columns.
            string strSql = "UPDATE Web_Vote SET [Title] = '" 
                + utils.CheckStr(info.Title) + "', StartDate = '" 
                + info.StartDate + "',EndDate = '" 
                + info.EndDate + "', IsRadio = '" 
                + info.IsRadio + "' WHERE [id] = " 
                + ToSqlInteger(id);
            // Returns the affected row count, which is 0 when no vote has that id.
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 删除投票
        /// <summary>
        /// 删除投票
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DeleteVote(string ids)
        {
            int flag = 0;
            // The list is normalized once so that both DELETE statements below use exactly the
            // same ids.
            ids = ToSqlIntegerList(ids);
            string strSql = "DELETE FROM web_Vote WHERE [id] IN(" + ids + ") ";
            flag = DbHelper.ExecuteNonQuery(strSql);
            // Options are removed only when at least one vote row was deleted. The method then
            // returns the option count, not the vote count, so deleting a vote that had no options
            // still returns 0.
            if (flag > 0)
            {
                strSql = "DELETE FROM web_VoteOption WHERE Voteid IN(" + ids + ")";
                return DbHelper.ExecuteNonQuery(strSql);
            }
            return 0;
        }
        #endregion

        public DataTable GetVoteMaxOrderId()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #region 添加投票
        /// <summary>
        /// 添加投票
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public DataTable InsertVote(Vote info)
        {
            int flag = 0;
            // Title is passed through CheckStr, while the dates, Count and IsRadio are embedded
            // through their default string form inside quotes.
            string strSql = "INSERT INTO Web_Vote([Title], StartDate, " +
                "EndDate, [Count], IsRadio) VALUES ('" +
                utils.CheckStr(info.Title)
                + "','" + info.StartDate
                + "','" + info.EndDate
                + "','" + info.Count
                + "','" + info.IsRadio
                + "')";

            //执行添加
            flag = DbHelper.ExecuteNonQuery(strSql);

            //获取ID
            if (flag > 0)
            {
                // Returns a one-row table whose VoteId column holds the largest ID in Web_Vote at
                // the moment of this query, which callers take as the id of the row just inserted.
                strSql = " SELECT TOP 1 ID AS VoteId FROM Web_Vote ORDER BY ID DESC";
                return DbHelper.ExecuteDataTable(strSql);
            }
            return null;
        }
        #endregion

        #region 添加投票选项
        public int InsertVoteOptionByVoteId(string voteid, string name, string count,
                        string orderid)
        {
            // All four values, including the numeric-looking voteid, count and orderid, go through
            // CheckStr and are quoted as text rather than parsed by ToSqlInteger.
            string strSql = "INSERT INTO Web_VoteOption([Name], [VoteId], [Count], OrderId )" +
                " VALUES ('" + utils.CheckStr(name) + "','"
                + utils.CheckStr(voteid) + "','"
                + utils.CheckStr(count) + "','"
                + utils.CheckStr(orderid) + "')";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 获取投票选项
        public DataTable GetVoteOptionByVoteId(string voteid)
        {
            // Options come back in OrderId order, and an invalid voteid throws before querying.
            string strSql = "SELECT * FROM Web_VoteOption WHERE VoteId=" + ToSqlInteger(voteid) + "  ORDER BY Orderid";
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 根据ID获取投票选项
        public DataTable GetVoteOptionById(string id)
        {
            string strSql = "SELECT * FROM Web_VoteOption WHERE [id]=" + ToSqlInteger(id);
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 删除投票选项
        public int DeleteVoteOption(string ids)
        {
            // Every id in the comma list is validated, and any bad element rejects the whole
            // delete.
            string strSql = "DELETE FROM web_VoteOption WHERE [Id] IN(" + ToSqlIntegerList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 修改投票选项
        public int EditVoteOption(string ids, string name, string count, string orderid)
        {
            // Despite its name, ids must be a single id: ToSqlInteger rejects commas, so "1,2"
            // throws. Name, Count and OrderId are all written as quoted text.
            string strSql = "UPDATE Web_VoteOption SET [Name] = '"
                            + utils.CheckStr(name) + "', [Count] = '"
                            + utils.CheckStr(count) + "',OrderId = '"
                            + utils.CheckStr(orderid) + "'  WHERE [id] = "
                            + ToSqlInteger(ids);
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 
        public DataTable GetIndexvotedetail(string id)
        {
            // Square brackets are stripped before parsing, so "[12]" becomes "12". A null id
            // throws NullReferenceException at Replace.
            id = id.Replace("[", "").Replace("]", "");
            string strSql = "SELECT * FROM Web_Vote WHERE id = " + ToSqlInteger(id);
            DataTable dt = DbHelper.ExecuteDataTable(strSql);
            return dt;
        }
        #endregion

        #region 根据选项显示投票
        /// <summary>
        /// 根据选项显示投票
        /// </summary>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetIndexvotesearch(string FieldList)
        {
            // A "$" in FieldList stands for a column separator, so "id$title" becomes "id,title".
            // The list is placed in the SELECT as given, followed by isradio, and NOW() limits the
            // rows to votes whose start and end dates surround the current time.
            FieldList = FieldList.Replace("$", ",");
            string strSql = "SELECT " + FieldList + ",isradio FROM Web_Vote WHERE StartDate < NOW() AND EndDate > NOW() ORDER BY id DESC";
            DataTable dt = DbHelper.ExecuteDataTable(strSql);

            //添加一个新列，用来显示html信息
            dt.Columns.Add("votecontent", typeof(string));

            for (int x = 0; x < dt.Rows.Count; x++)//循环行数
            {
                //判断显示出控件是多选还是单选
                string strright = string.Empty;
                // An IsRadio value of exactly "1" gives radio buttons; any other value, including
                // null, gives checkboxes.
                if (dt.Rows[x]["IsRadio"].ToString() == "1")
                    strright = "radio";
                else
                    strright = "checkbox";

                //投票选项数据
                DataTable itemdt = DatabaseProvider.GetInstance().GetIndexvoteoptionsearch("*");
                for (int y = 0; y < itemdt.Rows.Count; y++)
                {
                    // Compares the two ids as strings, so both columns must render the same text
                    // for a match.
                    if ((itemdt.Rows[y]["voteid"].ToString()) == (dt.Rows[x]["id"].ToString()))
                    {
                        // For an option with id 5, orderid 2 and name Yes on a radio vote, this
                        // appends: input type radio, name pid, id vote_5, value 5, then "2. ",
                        // then a label for vote_5 containing Yes, then a line break. Each option
                        // appends one such block in ORDERID order.
                        dt.Rows[x]["votecontent"] =
                            dt.Rows[x]["votecontent"] + "<input type=\"" + strright + "\" name=\"pid\" id=\"vote_" + itemdt.Rows[y]["id"].ToString()
                            + "\" value=\"" + itemdt.Rows[y]["id"].ToString() + "\" />"
                            + itemdt.Rows[y]["orderid"].ToString() + ". <label for=\"vote_" + itemdt.Rows[y]["id"].ToString() + "\">"
                            + itemdt.Rows[y]["name"].ToString() + "</label> <br>";
                    }
                }
            }
            return dt;
        } 
        #endregion

        #region 根据选项得到投票选项数据
        /// <summary>
        /// 根据选项得到投票选项数据
        /// </summary>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetIndexvoteoptionsearch(string FieldList)
        {
            // Applies the same "$" to comma replacement as GetIndexvotesearch, and returns options
            // in ascending ORDERID order.
            FieldList = FieldList.Replace("$", ",");
            string strSql = "SELECT " + FieldList + " FROM Web_VoteOption ORDER BY ORDERID ASC";
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 更新投票选项的数量
        /// <summary>
        /// 更新投票选项的数量
        /// </summary>
        /// <param name="voteid"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public int UpdateVoteCount(string voteid, string id)
        {
            // Increments an option only when both its voteid and its id match, so a mismatched
            // pair changes 0 rows.
            string strSql = "UPDATE Web_VoteOption SET [Count] = [Count] + 1 WHERE voteid = " + ToSqlInteger(voteid)
                            + " AND [id] = " + ToSqlInteger(id);
            return DbHelper.ExecuteNonQuery(strSql);
        } 
        #endregion

        #region 增加投票总数
        /// <summary>
        /// 增加投票总数
        /// </summary>
        /// <param name="voteid"></param>
        /// <returns></returns>
        public int UpdateVoteTotalCount(string voteid)
        {
            // Increments the vote's total counter; callers pair it with UpdateVoteCount to keep
            // the total and the per-option counts in step.
            string strSql = "UPDATE Web_Vote SET [Count] = [Count] + 1 WHERE [id] = " + ToSqlInteger(voteid);
            return DbHelper.ExecuteNonQuery(strSql);
        } 
        #endregion


        

        //--------------------------------------投票结束



        //---------------------------------------模版开始

        #region 模版得到相应的模版数据


        /// <summary>
        /// 得到模版列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetTemplateAll()
        {
            // Returns all template rows without any ordering.
            string strSql = "SELECT * FROM web_template";
            return DbHelper.ExecuteDataTable(strSql);
        } 
        #endregion

        #region 添加模版
        /// <summary>
        /// 添加模版
        /// </summary>
        /// <param name="info">Template</param>
        /// <returns></returns>
        public int InsertTemplate(Template info)
        {
            // Name, Path and Author go through CheckStr, while Src, Number, Version and IsAct are
            // embedded through their default string form inside quotes.
            string strSql = "INSERT INTO web_template ([Name], [Path], [Src], [Author], [Number], [Version], IsAct ) VALUES ('"
                + utils.CheckStr(info.Name) + "','"
                + utils.CheckStr(info.Path) + "','"
                + info.Src + "','"
                + utils.CheckStr(info.Author) + "','"
                + info.Number + "','"
                + info.Version + "','"
                + info.IsAct + "')";
            return DbHelper.ExecuteNonQuery(strSql);
        } 
        #endregion

        #region 根据ID获取模版
        /// <summary>
        /// 根据ID获取模版
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetTemplateById(string id)
        {
            string strSql = "SELECT * FROM web_template WHERE [id] = " + ToSqlInteger(id);
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 根据ID删除模版
        /// <summary>
        /// 根据ID删除模版
        /// </summary>
        /// <param name="ids">ID字符串</param>
        /// <returns></returns>
        public int DeleteTemplate(string ids)
        {
            // The list is normalized by ToSqlIntegerList, and an empty or malformed list throws
            // before anything is deleted.
            string strSql = "DELETE FROM web_template WHERE [id] IN (" + ToSqlIntegerList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 重设所有模版
        /// <summary>
        /// 重设所有模版
        /// </summary>
        /// <returns></returns>
        public int ResetTemplateAll()
        {
            // Clears IsAct on every template. Calling this before LoadTemplateById leaves only the
            // chosen row active, provided that id exists.
            string strSql = "UPDATE web_template SET IsAct = 0";
            return DbHelper.ExecuteNonQuery(strSql);
        } 
        #endregion

        #region 根据ID启用模版
        /// <summary>
        /// 根据ID启用模版
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int LoadTemplateById(string id)
        {
            // Sets only the given row active and leaves the others unchanged, so on its own it can
            // leave several rows active.
            string strSql = "UPDATE web_template SET IsAct = 1 WHERE id = " + ToSqlInteger(id);
            return DbHelper.ExecuteNonQuery(strSql);
        } 
        #endregion

        #region 获取选择的模版
        public string GetSelectedTemplate()
        {
            // Reads Path from the active row. If no row or several rows have IsAct = 1, the result
            // depends on DbHelper.ExecuteString and the database.
            string strSql = "SELECT Path FROM web_template WHERE IsAct = 1";
            return DbHelper.ExecuteString(strSql);
        }
        #endregion

        #region 获取相应的规则 
        /// <summary>
        /// 获取相应的规则
        /// </summary>
        /// <param name="categoryid"></param>
        /// <returns></returns>
        public DataTable GetRule(string categoryid)
        {
            // The LEFT JOIN keeps rules whose category row is missing, and the IIF(ISNULL(...))
            // expression turns their absent category name into an empty string.
            string strSql = "SELECT p.*, IIF(ISNULL(c.[name]),'',c.[name]) AS categoryname "+
                "FROM Web_Rule p "+
                "LEFT JOIN web_rulecategory c ON p.categoryid=c.id "+
               "WHERE categoryid=" + ToSqlInteger(categoryid);
            return DbHelper.ExecuteDataTable(strSql);
        } 
        #endregion

        public DataTable GetRuleSearch(string txtName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #region 根据ID 获取相应的规则 
        /// <summary>
        /// 根据ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetRuleById(string id)
        {
            // An id that ToSqlInteger rejects throws; a valid id with no match returns an empty
            // table.
            string strSql = "SELECT * FROM Web_Rule WHERE id=" + ToSqlInteger(id);
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 插入相应的规则
        public int InsertRule(BrineRio.Entity.Rule info)
        {
            // Name and Value go through CheckStr, while Categoryid is embedded through its default
            // string form in quotes.
            string strSql = "INSERT INTO Web_Rule([Name], Categoryid, [Value]) VALUES ('"
                            + utils.CheckStr(info.Name) + "','"
                            + info.Categoryid + "','"
                            + utils.CheckStr(info.Value) + "')";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 根据 id 编辑规则
        public int EditRule(BrineRio.Entity.Rule info, string id)
        {
            // Only Name and Value change; the rule's category is left as it was.
            string strSql = "UPDATE Web_Rule SET [Name] = '"
                            + utils.CheckStr(info.Name) + "', [Value] = '"
                            + utils.CheckStr(info.Value) + "'  WHERE id = "
                            + ToSqlInteger(id);
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 根据ids 删除规则
        public int DeleteRule(string ids)
        {
            // Rules are deleted by id here, whereas DeleteRuleCategory deletes them by category.
            string strSql = "DELETE FROM web_rule WHERE [id] in(" + ToSqlIntegerList(ids) + ")";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        public DataTable GetRuleMaxOrderId()
        {
            throw new Exception("The method or operation is not implemented.");
        }


        #region 规则类别列表
        /// <summary>
        /// 规则类别列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetRuleCategory()
        {
            // Returns every rule category without any ordering.
            string strSql = "SELECT * FROM Web_RuleCategory";
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 根据规则类别Id得到规则类别

        public DataTable GetRuleCategoryById(string id)
        {
            // An invalid id throws before querying.
            string strSql = "SELECT * FROM web_rulecategory WHERE [id]=" + ToSqlInteger(id);
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 添加类别
        /// <summary>
        /// 添加类别
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int InsertRuleCategory(RuleCategory info)
        {
            // Level is embedded through its default string form in quotes, and only Name goes
            // through CheckStr.
            string strSql = "INSERT INTO Web_RuleCategory([Name], [Level]) VALUES ('"
                            + utils.CheckStr(info.Name) + "','"
                            + info.Level + "')";

            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 通过Id编辑类别
        /// <summary>
        /// 通过ID编辑类别
        /// </summary>
        /// <param name="info"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public int EditRuleCategory(RuleCategory info, string id)
        {
            // Only the name is updated; Level stays unchanged.
            string strSql = "UPDATE Web_RuleCategory SET [Name] = '"
                            + utils.CheckStr(info.Name) + "'  WHERE [id] = "
                            + ToSqlInteger(id);
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 删除类别
        /// <summary>
        /// 级联删除类别和规则
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DeleteRuleCategory(string ids)
        {
            int flag = 0;

            // The list is normalized once and reused by both statements, so the rules and their
            // categories match the same ids.
            ids = ToSqlIntegerList(ids);

            // Rules are removed before their categories. The two statements are separate DbHelper
            // calls, so rules deleted here stay deleted if the second call throws.
            string strSql = "DELETE FROM web_rule WHERE categoryid in(" + ids + ")";

            flag = DbHelper.ExecuteNonQuery(strSql);

            strSql = " DELETE FROM web_rulecategory where [id] in(" + ids + ")";

            // Returns the sum of both counts: for example, 3 rules plus 1 category gives 4.
            flag += DbHelper.ExecuteNonQuery(strSql);

            return flag;
        }
        #endregion
        //---------------------------------模版结束


        //-----------------------------------支付模块开始

        //得到支付列表
        public DataTable GetIndexpaymentsearch()
        {
            // Returns every payment row without any filter.
            string strSql = "SELECT * FROM Web_Payment";
            return DbHelper.ExecuteDataTable(strSql);
        }//结束
        //----------------------------------------支付方式开始

       //注:i_Payment_Admin_Delete·[后台 Pay]·删除支付接口
       #region 删除支付方式
       public int DeletePayment(string dllname)
       {
           // Payment methods are keyed by DllName here, not by id, so every row sharing that
           // DllName is removed.
           string strSql = "DELETE FROM Web_Payment WHERE dllname = '" + utils.CheckStr(dllname) + "'";
           return DbHelper.ExecuteNonQuery(strSql);
       }
       #endregion

       #region 添加支付
       public int InsertPayment(Payment info)
       {
           // Every text column goes through CheckStr except IsAct and Version, which are embedded
           // through their default string form.
           string strSql = "INSERT INTO Web_Payment (DllName, [Name], Description, DefaultDescription, IsACT, Version, [Author]) VALUES ('" 
                                + utils.CheckStr(info.DllName) + "','"
                                + utils.CheckStr(info.Name) + "','"
                                + utils.CheckStr(info.Description) + "','"
                                + utils.CheckStr(info.DefaultDescription) + "','"
                                + info.IsAct + "','"
                                + info.Version + "','"
                                + utils.CheckStr(info.Author) + "')";
           return DbHelper.ExecuteNonQuery(strSql);
       }
       #endregion

       #region 根据名称获取支付方式

       public DataTable GetPaymentByName(string dllname)
       {
           // Looks the payment up by DllName; an unknown name returns an empty table.
           string strSql = "SELECT * FROM Web_Payment WHERE dllname = '" + utils.CheckStr(dllname) + "'";
           return DbHelper.ExecuteDataTable(strSql);
       } 
       #endregion

       #region 更新支付方式

       public int UpdatePayment(string dllname, Payment info)
       {
           // Only Name, Description and QueryArray change, and the row is located by DllName.
           string strSql = "UPDATE Web_Payment SET [Name] = '"
                            + info.Name + "',Description = '"
                            + info.Description + "',QueryArray = '"
                            + info.QueryArray + "'  WHERE DllName = '"
                            + utils.CheckStr(dllname) + "'";
           return DbHelper.ExecuteNonQuery(strSql);
       }
       #endregion

       #region 得到单个支付信息

       public DataTable PaymentByName(string id)
       {
           // Despite the method name, this filters on [id]. The id is quoted as text after
           // CheckStr rather than parsed by ToSqlInteger.
           string strSql = "SELECT * FROM Web_Payment WHERE [id] = '" + utils.CheckStr(id) + "'";
           return DbHelper.ExecuteDataTable(strSql);
       } 
       #endregion


        #region 单个用户详细资料获取 (查看邮箱和相对应的用户组）
        public DataTable GetUserByName(string Name)
        {
            // Because of the INNER JOIN, a user whose GroupID has no matching Web_UserGroup row is
            // not returned at all. GroupName and Discount come from the group row.
            string strSql =
                "SELECT A.*, " +
                "       B.[Name] AS GroupName,        B.Discount AS Discount   " +
                "FROM (Web_User A  " +
                "INNER JOIN Web_UserGroup B ON A.GroupID = B.ID ) " +
                "WHERE A.[Name] = '" + utils.CheckStr(Name) + "' ";
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 普通会员修改密码
        public int UpdateUserPass(string Name, string Password)
        {
            // Returns the affected row count, which is 0 when no user has that name.
            string strSql =
                " UPDATE Web_User SET " +
                "         [Password] = '" + utils.CheckStr(Password) + "'" +
                " WHERE [Name] = '" + utils.CheckStr(Name) + "' ";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 修改用户密码提问和答案

        public int UpdateUserAnswer(string Name, string Answer,string Question)
        {
            // Answer and Question are updated together in one statement for the named user.
            string strSql =
                " UPDATE Web_User SET " +
                "         [Answer] = '" + utils.CheckStr(Answer) + "' ," +
                "        [Question]='" + utils.CheckStr(Question) + "' " +
                " WHERE [Name] = '" + utils.CheckStr(Name) + "' ";
            return DbHelper.ExecuteNonQuery(strSql);
        }
        #endregion

        #region 会员修改资料（验证）
        public int UpdateUserByName(User src, string Name)
        {
            string strSql = "";

            // Sex, AreaID and PostCode are written without quotes, so their string forms must be
            // valid numeric literals. The remaining fields are quoted after CheckStr.
            strSql =
                "UPDATE Web_User SET " +
                "  [Email]        = '" + utils.CheckStr(src.Email) + "'," +
                "  [Sex]          =  " + src.Sex + "," +
                "  [BirthDay]     = '" + utils.CheckStr(src.BirthDay) + "'," +
                "  IdentityCard  = '" + utils.CheckStr(src.IdentityCard) + "'," +
                "  TrueName      = '" + utils.CheckStr(src.TrueName) + "'," +
                "  AreaID        =  " + src.AreaID + "," +
                "  [Address]       = '" + utils.CheckStr(src.Address) + "'," +
                "  [PostCode]      =  " + src.PostCode + "," +
                "  [Telephone]     = '" + utils.CheckStr(src.Telephone) + "'," +
                "  [Phone]         = '" + utils.CheckStr(src.Phone) + "'," +
                "  [QQ]            = '" + utils.CheckStr(src.QQ) + "'" +
                "  WHERE [Name]  = '" + utils.CheckStr(Name) + "' ";

            return DbHelper.ExecuteNonQuery(strSql);
        } 
        #endregion

        #region 单个用户配送地址详细资料获取
        public DataTable GetUserAddressById(long id)
        {
            // The id is a long, so it is embedded directly without ToSqlInteger.
            string strSql =
                "SELECT * FROM Web_UserAddress  " +
                "WHERE [ID] = " + id ;
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 会员修改默认配送地址(验证)
        public int UpdateUserAddress(UserAddress src, long id)
        {
            string strSql = "";
            //设置为默认地址的会员的配送地址，只能有一个为默认地址

            DBTran tran = null;
            // Both statements run on one DBTran. On success it commits and returns -1; on any
            // exception it rolls back, shows the error page and returns 0.
            try
            {
                tran = new DBTran();
                // When this address becomes the default, all of the user's addresses are cleared
                // first. The UPDATE below then sets IsDefault back to 1 on this row, so at most
                // one default remains for that UserName.
                if (src.IsDefault == 1)
                {
                    strSql =
                        " UPDATE Web_UserAddress SET IsDefault = 0 " +
                        " WHERE UserName = '" + utils.CheckStr(src.UserName) + "' ";

                    tran.ExecSql(strSql);
                }
                //修改用户的配送地址
                strSql =
                    " UPDATE Web_UserAddress SET " +
                    "  UserName  = '" + utils.CheckStr(src.UserName) + "'," +
                    "  [Name]      = '" + utils.CheckStr(src.Name) + "'," +
                    "  NickName  = '" + utils.CheckStr(src.NickName) + "'," +
                    "  [Email]     = '" + utils.CheckStr(src.Email) + "'," +
                    "  [Address]   = '" + utils.CheckStr(src.Address) + "'," +
                    "  [PostCode]  = '" + utils.CheckStr(src.PostCode) + "'," +
                    "  [Tel]       = '" + utils.CheckStr(src.Tel) + "'," +
                    "  [Moblie]   = '" + utils.CheckStr(src.Moblie) + "'," +
                    "  [Flag]      = '" + utils.CheckStr(src.Flag) + "'," +
                    "  [BestTime]  = '" + utils.CheckStr(src.BestTime) + "'," +
                    "  IsDefault =  " + src.IsDefault +
                    "  WHERE [ID] = " + id;

                // Runs after the clearing statement, because running it first would let the clear
                // reset this row's IsDefault as well.
                tran.ExecSql(strSql);

                tran.Commit();
                return -1;
            }
            catch (Exception ex)
            {
                tran.RollBack();
                utils.ShowErrorPage("执行SQL语句时出错，下面为具体错误信息：\r\n" + ex.ToString());
                return 0;
            }
        } 
        #endregion

        #region 会员添加相应的配送地址
        public int InsertUserAddress(UserAddress src)
        {
            string strSql = "";
            //设置为默认地址的会员的配送地址，只能有一个为默认地址
            DBTran tran = null;
            try
            {
                tran = new DBTran();
                // Clears the user's existing default first, so the new row can become their only
                // default.
                if (src.IsDefault == 1)
                {
                    strSql =
                        " UPDATE Web_UserAddress SET IsDefault = 0 " +
                        " WHERE UserName = '" + utils.CheckStr(src.UserName) + "' ";

                    tran.ExecSql(strSql);
                }

                // An empty NickName is stored as "0"; a null NickName does not equal "" and is
                // left as is. These adjustments are written back into src.
                if (src.NickName == "")
                {
                    src.NickName = "0";
                }
                // Any IsDefault value other than 1 is normalized to 0, so a value of 2 is stored
                // as 0.
                if (src.IsDefault != 1)
                {
                    src.IsDefault = 0;

                }
                //插入用户收货地址
                strSql =
                    " INSERT INTO Web_UserAddress ( " +
                    "  UserName, " +
                    "  [Name], " +
                    "  NickName, " +
                    "  [Email], " +
                    "  [Address], " +
                    "  [PostCode], " +
                    "  [Tel], " +
                    "  [Moblie], " +
                    "  [Flag], " +
                    "  [BestTime], " +
                    "  IsDefault " +
                    " ) VALUES ( " +
                    "  '" + utils.CheckStr(src.UserName) + "', " +
                    "  '" + utils.CheckStr(src.Name) + "',  " +
                    "   '" + utils.CheckStr(src.NickName) + "', " +
                    "  '" + utils.CheckStr(src.Email) + "', " +
                    "  '" + utils.CheckStr(src.Address) + "', " +
                    "  '" + utils.CheckStr(src.PostCode) + "', " +
                    "  '" + utils.CheckStr(src.Tel) + "', " +
                    "  '" + utils.CheckStr(src.Moblie) + "', " +
                    "  '" + utils.CheckStr(src.Flag) + "', " +
                    "  '" + utils.CheckStr(src.BestTime) + "',  " +
                    "   " + src.IsDefault + " " +
                    " ) ";

                tran.ExecSql(strSql);

                tran.Commit();
                // Returns -1 after commit, matching UpdateUserAddress; 0 means the transaction was
                // rolled back.
                return -1;
            }
            catch (Exception ex)
            {
                tran.RollBack();
                utils.ShowErrorPage("执行SQL语句时出错，下面为具体错误信息：\r\n" + ex.ToString());
                return 0;
            }
        }
        #endregion

        #region 会员收藏信息 
        public DataTable GetUserCollect(long id, string ProductName, string UserName)
        {
            // The placeholder {ProductName} is replaced after the optional id clause is appended.
            // Replace works anywhere in the string, so it is found regardless of that clause.
            string strSql =
                " SELECT A.*, B.[Name] AS ProductName, B.SrcDetail As [Src] " +
                "   FROM (Web_UserCollect A  " +
                "  INNER JOIN Web_Product B ON A.ProductID = B.ID ) " + 
                " WHERE 1=1 {ProductName}";

            // -1 means no id filter. For example, id -1, ProductName "" and UserName "bob" give:
            // WHERE 1=1 AND A.UserName = 'bob'.
            if (id != -1)
            {
                strSql += " AND A.ID = " + id + " ";
            }
            // A non-empty ProductName becomes a substring LIKE match on the product name. A null
            // ProductName or UserName throws at Length.
            if (ProductName.Length > 0)
                strSql = strSql.Replace("{ProductName}", " AND B.[Name] LIKE '%" + utils.CheckStr(ProductName) + "%' ");
            else
                strSql = strSql.Replace("{ProductName}", "");

            if (UserName.Length > 0)
                strSql = strSql + " AND A.UserName = '" + utils.CheckStr(UserName) + "' ";
            return DbHelper.ExecuteDataTable(strSql);
            
        } 
        #endregion

        #region 添加留言
        public int InsertGbook(Gbook src)
        {
            // MenuID and IP are stored as quoted text after CheckStr, like the other columns.
            string strSql =
                 " INSERT INTO Web_GBook ( " +
                 "  UserName, " +
                 "  [Title], " +
                 "  [Content], " +
                 "  MenuID, " +
                 "  [Email], " +
                 "  [Telephone], " +
                 "  [IP] " +
                 " ) VALUES ( " +
                 "  '" + utils.CheckStr(src.UserName) + "', " +
                 "  '" + utils.CheckStr(src.Title) + "', " +
                 "  '" + utils.CheckStr(src.Content) + "', " +
                 "  '" + utils.CheckStr(src.MenuID) + "', " +
                 "  '" + utils.CheckStr(src.Email) + "', " +
                 "  '" + utils.CheckStr(src.Telephone) + "', " +
                 "  '" + utils.CheckStr(src.IP) + "' " +
                 " ) ";
            return DbHelper.ExecuteNonQuery(strSql);
        } 
        #endregion

        #region 
        //返回该表中的所有信息
        /// <summary>
        /// 根据用户名字和卡的编号查看会员余额变化日志
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Number"></param>
        /// <returns></returns>
        public DataTable GetShopCardLog(string UserName, string Number)
        {
            // WHERE 1=1 lets each optional filter start with AND. An empty string skips its
            // filter, and both empty return the whole log.
            string strSql = "SELECT * FROM Web_ShopCardLog WHERE 1=1";
            if (UserName.Length > 0)
                strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName) + "' ";
            if (Number.Length > 0)
                strSql = strSql + " AND [Number] = '" + utils.CheckStr(Number) + "' ";
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region
        public DataTable GetShopCardLogById(string id)
        {
            // An invalid id throws before querying.
            string strSql = "SELECT * FROM Web_ShopCardLog WHERE [id]=" + ToSqlInteger(id);
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 获取会员卡的记录
        public DataTable GetUserCardLog(string Number, string UserName)
        {
            // Same optional-filter pattern as GetShopCardLog; null arguments throw at Length.
            string strSql =
                " SELECT * FROM Web_UserCardLog WHERE 1=1 ";
            if (Number.Length > 0)
                strSql = strSql + " AND [Number] = '" + utils.CheckStr(Number) + "' ";
            if (UserName.Length > 0)
                strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName) + "' ";
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 修改会员卡密码
        public int UserCardChangePass(string Number, string Password)
        {
            string key = "";
            string PWD = "";
            string sql = "";
            RijndaelCipher ry = new RijndaelCipher("");

            // The cipher key is set from utils.MD5 of the card number before Encrypt, so the
            // encryption depends on the card number. The encrypted text, not Password, is what
            // gets stored.
            key = utils.MD5(Number);

            ry.Key = key;
            PWD = ry.Encrypt(Password);

            sql =
                " UPDATE Web_UserCard SET " +
                "        [Password] = '" + PWD + "'" +
                "  WHERE [Number] = '" + utils.CheckStr(Number) + "' ";

            return DbHelper.ExecuteNonQuery(sql);
        }
        #endregion

        #region 检索会员卡是否是已锁定的
        /// <summary>
        /// Returns true when no unlocked card matches the filters, which covers a locked card and
        /// also no card at all. Blank filters are skipped, so with all three blank it returns true
        /// only when there is no unlocked card in the table.
        /// </summary>
        public bool CheckUserCardIsLock(string id, string Number, string UserName)
        {
            string strSql = "";
            System.Data.DataTable dt = null;
            try
            {
                strSql =
                    "SELECT * FROM Web_UserCard WHERE IsLock = 0 ";
                if (id.Trim() != "")
                    strSql = strSql + " AND [ID] = " + ToSqlInteger(id) + " ";
                if (Number.Trim() != "")
                    strSql = strSql + " AND [Number] = '" + utils.CheckStr(Number.Trim()) + "' ";
                if (UserName.Trim() != "")
                    strSql = strSql + " AND UserName = '" + utils.CheckStr(UserName.Trim()) + "' ";
                dt = DbHelper.ExecuteDataTable(strSql);

                // A null table falls through to false, just as any match does.
                if (dt != null && dt.Rows.Count <= 0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 积分兑换预存款
        public int SetScoreToPrice(string username, int Score, int OldScore, int Precent)
        {
            string sql = "";
            List<string> SQList = new List<String>();
            try
            {
                // Moves Score from the user's available score into ScoreUsed.
                sql =
                    "UPDATE Web_User SET" +
                    "        [Score]     = [Score] - " + Score + "," +
                    "        ScoreUsed = ScoreUsed + " + Score + "" +
                    "  WHERE Name = '" + utils.CheckStr(username) + "' ";
                SQList.Add(sql);

                // Score / Precent is integer division: Score 250 with Precent 100 credits 2 and
                // discards the remainder. A Precent of 0 throws while the string is being built,
                // before any statement runs, and the catch returns 0.
                sql =
                    "UPDATE Web_UserCard SET" +
                    "        CardPrise = CardPrise + " + Score / Precent + "" +
                    "  WHERE UserName = '" + utils.CheckStr(username) + "' ";
                SQList.Add(sql);

                // OldScore is only written into the log row and is not checked against the user's
                // current score.
                sql =
                    "INSERT Web_UserScoreLog ( " +
                    "  UserName, IsOut, OldScore, [Sum], OperateType, Description " +
                    " ) VALUES ( " +
                    "  '" + utils.CheckStr(username) + "', 1, " + OldScore + ", " + Score + ", " +
                    " '会员积分兑换预存款。', '会员中心-用户操作') ";
                SQList.Add(sql);

                sql =
                    "INSERT Web_UserScoreBuyLog ( " +
                    "  UserName, [Score], [Price] " +
                    " ) VALUES ( " +
                    "  '" + utils.CheckStr(username) + "', " + Score + ", " + Score / Precent + " " +
                    " ) ";
                SQList.Add(sql);
                // All four statements are passed together to ExcuteTransactionSql in the order
                // they were added.
                DbHelper.ExcuteTransactionSql(SQList);
                // On success the result comes from UpdateUserGroupWithScore for the same user, not
                // from the statements above.
                return UpdateUserGroupWithScore(username);
            }
            catch
            {
                return 0;
            }
        }
        #endregion

        #region 获取积分兑换预存款记录
        /// <summary>
        /// 积分兑换预存款记录
        /// </summary>
        /// <param name="Username"></param>
        /// <returns></returns>
        public DataTable GetScoreBuyLog(string Username)
        {
            // Returns every exchange record for the user without any ordering.
            string strSql =
                "SELECT * FROM Web_UserScoreBuyLog WHERE UserName = '" + utils.CheckStr(Username) + "' ";
            
            return DbHelper.ExecuteDataTable(strSql);
        }
        #endregion

        #region 绑定用户卡
        public int SetPriceCardToUserCard(string PriceCardNumber, decimal Price, string UserCardNumber)
        {
            DBTran tran = new DBTran();
            string strSql = "";
            try
            {
                tran.BeginTran();
                // The RechargeStatus = 0 condition lets a prepaid card be consumed only once. A
                // second call finds status 1, affects 0 rows and rolls back.
                strSql =
                    "UPDATE Web_Card SET" +
                    "        RechargeStatus = 1," +
                    "        RechargeDate = NOW()" +
                    "  WHERE Number = '" + utils.CheckStr(PriceCardNumber) + "' " +
                    "   AND RechargeStatus = 0 ";

                int result = tran.ExecSql(strSql);
                // The user card is credited only after the prepaid card was marked used in the
                // same transaction. -1 means success, and 0 means the prepaid card was missing,
                // already used, or the transaction failed.
                if (result > 0)
                {
                    strSql =
                        "UPDATE Web_UserCard SET" +
                        "        CardPrise = CardPrise + " + Price.ToString() + "" +
                        "  WHERE Number = '" + utils.CheckStr(UserCardNumber) + "' ";
                    tran.ExecSql(strSql);
                    tran.Commit();
                    return -1;
                }
                else
                {
                    tran.RollBack();
                    return 0;
                }
            }
            catch
            {
                tran.RollBack();
                return 0;
            }
            finally
            {
                tran = null;
                GC.Collect();
            }
        }
        #endregion

        #region 检查预存卡是否表可用
        public int CheckPriceCard(string ids)
        {
            // Returns 1 when a card with this number exists and is already recharged, and 0
            // otherwise, including when the number is unknown.
            string strSql =
                "SELECT *   FROM Web_Card WHERE" +
                "        RechargeStatus = 1" +
                "    AND [Number] = '" + utils.CheckStr(ids) + "'";
            DataTable dt = DbHelper.ExecuteDataTable(strSql);
            if (dt != null && dt.Rows.Count > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }

        }
        #endregion

        #region 检查预存卡是否存在
        public int CheckPriceCardDate(string ids)
        {
            // Unlike CheckPriceCard, this ignores RechargeStatus and returns 1 whenever any card
            // with this number exists.
            string strSql =
                "SELECT *   FROM Web_Card WHERE" +
                "        1 = 1" +
                "    AND [Number] = '" + utils.CheckStr(ids) + "'";
            DataTable dt = DbHelper.ExecuteDataTable(strSql);
            if (dt != null && dt.Rows.Count > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }

        }
        #endregion

        public int BindCouponUser(string Number, string Username)
        {
            // Binds the coupon only when it is active and has no owner, treating a null UserName
            // as empty. 0 rows affected means it was already bound, inactive or unknown.
            string strSql =
                "UPDATE Web_UserCoupon SET" +
                "        UserName = '" + utils.CheckStr(Username) + "'" +
                "  WHERE IIF(ISNULL(UserName), '',UserName) = ''" +
                "    AND IsActive = 1" +
                "    AND [Number] = '" + utils.CheckStr(Number) + "' ";
             return DbHelper.ExecuteNonQuery(strSql);
        }

        #region 团购折扣信息
        public DataTable GetGroupBuyByUsername(long id, string Username)
        {
            string strSql = "";
            // The LEFT JOIN repeats a group buy once per matching log row. Filtering on C.Username
            // drops group buys that have no log row for that user.
            strSql =
                "SELECT B.ID AS ProductID, B.[Name] As ProductName, C.UserName AS UserName,"+
                "        A.*" +
                "   FROM (Web_GroupBuy A" +
                "  INNER JOIN Web_Product B ON A.ProductID = B.ID)" +
                "   LEFT JOIN Web_GroupBuyLog C ON A.ID = C.GroupBuyID" +
                "  WHERE 1 = 1 ";
            // -1 means no id filter, so id -1 with an empty Username returns every group buy
            // joined to its product.
            if (id != -1)
                strSql = strSql + " AND A.[ID] = " + id.ToString() + " ";
            if (Username != "")
                strSql = strSql + " AND C.Username = '" + utils.CheckStr(Username) + "' ";
            
            return DbHelper.ExecuteDataTable(strSql);
        } 
        #endregion
    }
}
