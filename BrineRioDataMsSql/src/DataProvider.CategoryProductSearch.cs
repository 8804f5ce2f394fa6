/*
 * Builds SQL Server query text by string concatenation for search keywords, categories and
 * products, runs it through DbHelper and returns DataTables. Numeric inputs go through SqlInt or
 * SqlDecimal, which parse and reformat them. Text placed inside quoted literals goes through
 * EscapeSqlLiteral, which doubles single quotes. The two paged product searches build one shared
 * WHERE fragment, use it first in a COUNT(*) query and then in the row query, and copy the count
 * into an added TotalNum column on every row. Paging uses nested TOP subqueries, and
 * GetCategoryByIndex turns a 1-based child position into a category id for the category and
 * product searches.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web.Util;
using System.Text.RegularExpressions;
using System.Web;
using BrineRio.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using BrineRio.Common;


namespace BrineRio.Data.MsSql
{
    public partial class DataProvider:IDataProvider
    {
          /// <summary>
          /// Lists search keys with optional filters. An empty name or count skips that filter, and
          /// "2" for type or isshow means no filter on that column. SqlInt throws FormatException
          /// when count, type or isshow is not an integer, so such input never reaches the
          /// database.
          /// </summary>
          public virtual DataTable GetSearchKeySearch(string txtname, string txtcount, string ddltype, string ddlisshow)
          {
              // The LEFT JOIN keeps keys that have no matching menu row; for them TypeName is the
              // literal text 'ISNULL'. WHERE 1=1 lets every later filter start with AND.
              string SQLSelect = "SELECT p.*, ISNULL(c.name,'ISNULL') AS TypeName FROM Web_SearchKey p LEFT JOIN Web_Menu c ON c.code=p.type AND c.MenuCategoryCode='SearchType' WHERE 1=1 ";
              if (txtname != "")
              {
                  SQLSelect = SQLSelect + " AND p.Name like '%" + EscapeSqlLiteral(txtname) + "%'";
              }
              if (txtcount != "")
              {
                  SQLSelect = SQLSelect + " AND p.Count=" + SqlInt(txtcount);
              }
              if (ddltype != "2")
              {
                  SQLSelect = SQLSelect + " AND p.Type=" + SqlInt(ddltype);
              }
              if (ddlisshow != "2")
              {
                  SQLSelect = SQLSelect + " AND p.Isshow=" + SqlInt(ddlisshow);
              }
              // Newest keys come first, assuming id grows with insertion.
              SQLSelect += " ORDER BY p.id DESC ";
              return DbHelper.ExecuteDataTable(SQLSelect);

          }
          /// <summary>
          /// Sets IsShow on every key whose id is in a comma-separated list and returns the
          /// affected row count. SqlIntList rebuilds the list, so "3, 7,12" becomes "3,7,12". Any
          /// entry that is not an integer, including an empty ids string, throws before the update
          /// is sent.
          /// </summary>
          public virtual int UpdateSeachKeyIsShow(string ids, string isshow)
          {
              string SQLUpdate = "UPDATE Web_SearchKey SET IsShow = '" + EscapeSqlLiteral(isshow) + "'  WHERE id IN( " + SqlIntList(ids) + ")";
              return DbHelper.ExecuteNonQuery(SQLUpdate);
          }
          public virtual DataTable GetIndexkeysearch(string type)
          {
              // Name is selected a second time as EncodeName so the raw Name column stays intact
              // while the copy is replaced with its URL-encoded form below. Only visible keys of
              // the given type are returned, most-used first.
              string SQLSelect = "SELECT *,[name] AS EncodeName FROM Web_SearchKey WHERE IsShow=1 AND type = " + SqlInt(type) + " ORDER BY [Count] DESC";
              DataTable dtValue = DbHelper.ExecuteDataTable(SQLSelect);
              for (int i = 0; i < dtValue.Rows.Count; i++)
              {
                  // HttpUtility.UrlEncode turns spaces into '+', so "red shoe" becomes "red+shoe".
                  dtValue.Rows[i]["EncodeName"] = HttpUtility.UrlEncode(dtValue.Rows[i]["EncodeName"].ToString());
              }
              return dtValue;
          }
          /// <summary>
          /// Returns child categories of CategoryID, or of its N-th child when ChildCategoryID is a
          /// position. Count limits the rows, and StartNumber skips rows for paging.
          /// </summary>
          public virtual DataTable GetIndexcategorysearch(string CategoryID, string Count, string ChildCategoryID, string StartNumber, string FieldList)
          {
              StringBuilder sbSQLSelect = new StringBuilder();
              // FieldList uses '$' as its column separator, so "id$Name$OrderID" becomes
              // "id,Name,OrderID".
              FieldList = FieldList.Replace("$", ",");
              CategoryID = CategoryID.Replace("[", "").Replace("]","");
              if (StartNumber == "") StartNumber = "0";
              // An empty or "0" Count means no TOP limit.
              if (Count.Trim() == "" || Count.Trim() == "0") sbSQLSelect.Append("SELECT " + FieldList + " FROM Web_Category");
              else
                  sbSQLSelect.Append("SELECT TOP " + SqlInt(Count) + " " + FieldList + " FROM Web_Category");

              sbSQLSelect.Append(" WHERE 1=1");
              // When paging, the simple query is discarded. The inner query takes the first
              // StartNumber+Count ids in OrderID DESC order, and the middle query keeps the last
              // Count of those by sorting them ascending. For StartNumber=10 and Count=5, the
              // inner query takes 15 rows and the middle query keeps rows 11–15. Count must be
              // numeric here, or int.Parse throws.
              if (StartNumber != "0")
              {
                  sbSQLSelect = new StringBuilder();
                  sbSQLSelect.Append(" SELECT " + FieldList + " FROM Web_Category WHERE ID IN (");
                  sbSQLSelect.Append(" SELECT TOP " + SqlInt(Count) + " Tmp.id FROM (");
                  sbSQLSelect.Append(" SELECT TOP " + (int.Parse(StartNumber) + int.Parse(Count)) + " id ,OrderID AS OrderID FROM Web_Category WHERE 1=1");
              }

              if (CategoryID == "") CategoryID = "0";
              // A non-zero ChildCategoryID is a 1-based position among CategoryID's children. If
              // no child exists at that position, GetCategoryByIndex returns "0" and the filter
              // becomes HeadID = 0.
              if (ChildCategoryID == "0" || ChildCategoryID.Trim() == "")
              {
                  sbSQLSelect.Append(" AND HeadID = " + SqlInt(CategoryID) );
              }
              else
              {
                  CategoryID = GetCategoryByIndex(CategoryID, int.Parse(ChildCategoryID));
                  sbSQLSelect.Append(" AND HeadID = " + SqlInt(CategoryID));
              }
             

              if (StartNumber != "0")
              {
                  // Closes the derived table Tmp and then the ID IN list. The OrderID alias in the
                  // inner select is what Tmp.OrderID refers to.
                  sbSQLSelect.Append(" Order BY OrderID DESC) AS Tmp ");
                  sbSQLSelect.Append(" ORDER BY Tmp.OrderID");
                  sbSQLSelect.Append(" )");
              }

              // The final ordering applies to the outer select in both forms, so a page comes back
              // in OrderID DESC order.
              sbSQLSelect.Append(" ORDER BY OrderID DESC");


              return DbHelper.ExecuteDataTable(sbSQLSelect.ToString());
          }

          //根据类别获得分类
          public DataTable GetIndexcategorysearchtopsmalllike(string id)
          {
              id = id.Replace("[", "").Replace("]", "");
              // Children of the given head whose Name contains the fixed text. The next method
              // returns the complement, but a row with a NULL Name matches neither LIKE nor NOT
              // LIKE and appears in neither result.
              string SQLSelect = "SELECT * FROM Web_Category WHERE Name LIKE '%系列%' AND Headid = " + SqlInt(id) + " ORDER BY OrderID DESC, id DESC";
              return DbHelper.ExecuteDataTable(SQLSelect);
          }

          //根据类别获得分类
          public DataTable GetIndexcategorysearchtopsmallnolike(string id)
          {
              id = id.Replace("[", "").Replace("]", "");
              string SQLSelect = "SELECT * FROM Web_Category WHERE Name NOT LIKE '%系列%' AND Headid = " + SqlInt(id) + " ORDER BY OrderID DESC, id DESC";
              return DbHelper.ExecuteDataTable(SQLSelect);
          }

          //根据类别获得分类
          public DataTable GetIndexcategorysearchtop(string id)
          {
              id = id.Replace("[", "").Replace("]", "");
              // Returns at most the one category with this id. Brackets are stripped first so
              // "[12]" is accepted.
              string SQLSelect = "SELECT * FROM Web_Category WHERE ID = " + SqlInt(id);
              return DbHelper.ExecuteDataTable(SQLSelect);
          }

          
          //根据类别获得分类
          public virtual DataTable GetIndexcategorysearchsecond(string CategoryID)
          {
              CategoryID = CategoryID.Replace("[", "").Replace("]", "");
              string SQLSelect = "SELECT * FROM Web_Category WHERE headid = " + SqlInt(CategoryID) + " ORDER BY OrderID DESC";
              return DbHelper.ExecuteDataTable(SQLSelect);
          }


          //获取第二级栏目的文章
          public virtual DataTable GetIndexcategorysecondsearch(string CategoryID, string Count, string ChildCategoryID, string StartNumber, string FieldList)
          { 
                // The second-, third- and fourth-level methods pass all arguments through
                // unchanged and behave exactly like GetIndexcategorysearch.
                return GetIndexcategorysearch(CategoryID, Count, ChildCategoryID, StartNumber, FieldList);
          }
          //获取第三级栏目的文章
          public virtual DataTable GetIndexcategorythirdsearch(string CategoryID, string Count, string ChildCategoryID, string StartNumber, string FieldList)
          { 
                return GetIndexcategorysearch(CategoryID, Count, ChildCategoryID, StartNumber, FieldList);
          }
          //获取第四级栏目的文章
          public virtual DataTable GetIndexcategoryfourthsearch(string CategoryID, string Count, string ChildCategoryID, string StartNumber, string FieldList)
          {
                return GetIndexcategorysearch(CategoryID, Count, ChildCategoryID, StartNumber, FieldList);
          }

          /// <summary>
          /// Product search limited to items on sale, with Storage of at least 1 and a non-zero
          /// category, always sorted by OrderID descending. The returned rows carry the total match
          /// count in TotalNum.
          /// </summary>
          public virtual DataTable GetIndexebaoproductsearch(string CategoryID, string wd, string brandID, string startPrice, string endPrice, string StartNumber, string Count, string shortName)
          {
              string productIDField = string.Empty;
              StringBuilder sbSQLSelect = new StringBuilder();
              StringBuilder sbWhereSQLSelect = new StringBuilder();
              string OrderBy = string.Empty;
              string OrderBy1 = string.Empty;

              productIDField = "*";

              CategoryID = CategoryID.Replace("[", "").Replace("]", "");
              string Word = wd.Replace("[", "").Replace("]", "");
              // "||" in the brand value becomes a comma.
              string BrandName = brandID.Replace("[", "").Replace("]", "").Replace("||", ",");
              string PeiceA = startPrice.Replace("[", "").Replace("]", "");
              string PeiceB = endPrice.Replace("[", "").Replace("]", "");
              string ShortName = shortName.Replace("[", "").Replace("]", "");

              OrderBy = " OrderID DESC";
              // OrderBy1 and SortDirection1 fix the sort column and direction used by both the
              // paging subquery and the final ORDER BY.
              OrderBy1 = " OrderID";
              string SortDirection1 = " DESC";

              if (Count.Trim() == "" || Count.Trim() == "0") sbSQLSelect.Append("SELECT " + productIDField + " FROM Web_Product");
              else
                  sbSQLSelect.Append("SELECT TOP " + SqlInt(Count) + " " + productIDField + " FROM Web_Product");

              sbSQLSelect.Append(" WHERE 1=1");

              if (CategoryID == "") CategoryID = "0";

              // A product matches a category by its own CategoryID or by ",id," inside
              // CategoryFamily or CategoryExtend. For id 12, ",3,12," matches but ",112," does
              // not. A non-integer or "0" CategoryID adds no category filter.
              if (utils.IsInt32(CategoryID) && CategoryID != "0")
              {
                  sbWhereSQLSelect.Append(" AND (CategoryID = " + CategoryID);
                  sbWhereSQLSelect.Append(" OR CHARINDEX(',"+CategoryID+",', CategoryFamily) > 0");
                  sbWhereSQLSelect.Append(" OR CHARINDEX(',"+CategoryID+",', CategoryExtend) > 0)");
              }

              // Price bounds are added only when the text passes utils.IsDecimal, and "0" means no
              // bound.
              if (PeiceA != "" && PeiceA != "0" && utils.IsDecimal(PeiceA))
              {
                  sbWhereSQLSelect.Append(" AND MemberPrice >= " + PeiceA + "");
              }

              if (PeiceB != "" && PeiceB != "0" && utils.IsDecimal(PeiceB))
              {
                  sbWhereSQLSelect.Append(" AND MemberPrice <= " + PeiceB + "");
              }

              if (ShortName != "")
              {
                  sbWhereSQLSelect.Append(" AND shortName = '" + EscapeSqlLiteral(ShortName) + "'");
              }
              Word = Word.Trim();
              if (Word != "")
              {
                  // Each space-separated word must appear in Name or in the first 1000 characters
                  // of Content, because the CAST truncates. Doubled spaces produce empty words,
                  // whose LIKE '%%' term matches any non-null Name.
                  if (Word.IndexOf(" ") != -1)
                  {
                      string[] wordList = Word.Split(' ');

                      if (wordList.Length > 0)
                      {
                          sbWhereSQLSelect.Append(" AND ( 1 = 1");
                          for (int i = 0; i < wordList.Length; i++)
                          {
                              sbWhereSQLSelect.Append(" AND ([Name] LIKE '%" + EscapeSqlLiteral(wordList[i]) + "%' OR CAST(Content AS NVARCHAR(1000)) LIKE '%" + EscapeSqlLiteral(wordList[i]) + "%')");
                          }
                          sbWhereSQLSelect.Append(" )");
                      }
                  }
                  else
                  {
                      sbWhereSQLSelect.Append(" AND ([Name] LIKE '%" + EscapeSqlLiteral(Word) + "%' OR CAST(Content AS NVARCHAR(1000)) LIKE '%" + EscapeSqlLiteral(Word) + "%')");
                  }


              }
              else
              {
                  sbWhereSQLSelect.Append(" AND 1=1");
              }

              if (BrandName.Trim() != "")
              {
                  // "0" means no brand filter. Any other value must parse as an integer in SqlInt,
                  // or the call throws.
                  if (BrandName != "0")
                  {
                      sbWhereSQLSelect.Append(" AND BrandID = " + SqlInt(BrandName));
                  }
              }

              sbWhereSQLSelect.Append(" AND IsOnSale = 1");
              sbWhereSQLSelect.Append(" AND Storage >= 1");
              sbWhereSQLSelect.Append(" AND categoryID <> 0");

              // The count uses the same WHERE fragment, so TotalNum is the number of all matches,
              // not just the rows on this page.
              int count = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Product WHERE 1=1 " + sbWhereSQLSelect.ToString()));

              // The row count is trimmed so the middle TOP takes only rows that exist past the
              // offset. For StartNumber=20, Count=10 and 25 matches: top=30, Count=10-(30-25)=5,
              // giving rows 21–25. Without the trim, the tail of the 25 rows would be rows 16–25.
              if (StartNumber != "0")
              {
                  int top = int.Parse(StartNumber) + int.Parse(Count);
                  if (top > count)
                  {
                      Count = (int.Parse(Count) - (top - count)).ToString();
                  }
                  // When StartNumber is past the total, Count goes negative and is clamped to 0,
                  // so TOP 0 returns no rows.
                  if (int.Parse(Count) < 0) Count = "0";

                  sbSQLSelect = new StringBuilder();
                  sbSQLSelect.Append(" SELECT " + productIDField + " FROM Web_Product WHERE ID IN (");
                  sbSQLSelect.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                  sbSQLSelect.Append(" SELECT TOP " + top + " id ," + OrderBy1 + " AS OrderID FROM Web_Product WHERE 1=1");
                  sbSQLSelect.Append(sbWhereSQLSelect.ToString());
                  sbSQLSelect.Append(" Order BY " + OrderBy1 + " " + SortDirection1 + ") AS Tmp ");
                  sbSQLSelect.Append(" ORDER BY Tmp.OrderID");
                  sbSQLSelect.Append(" )");

              }
              else
              {
                  // Without paging, the fragment follows the first select's WHERE 1=1 directly.
                  sbSQLSelect.Append(sbWhereSQLSelect.ToString());
              }

              sbSQLSelect.Append(" ORDER BY " + OrderBy1 + " " + SortDirection1);

              DataTable dtValue = DbHelper.ExecuteDataTable(sbSQLSelect.ToString());
              // Every row gets the same total. An empty result has the column but no rows, so no
              // total can be read from it.
              dtValue.Columns.Add("TotalNum", typeof(int));
              for (int i = 0; i < dtValue.Rows.Count; i++)
              {
                  dtValue.Rows[i]["TotalNum"] = count.ToString();
              }

              return dtValue;
          }
          /// <summary>
          /// General product search. Multi-value inputs use "||" between entries, which becomes a
          /// comma, and all inputs lose square brackets. The paging and TotalNum steps follow the
          /// same pattern as GetIndexebaoproductsearch, but the sort column and direction come from
          /// the caller.
          /// </summary>
          public virtual DataTable GetIndexproductsearch(string CategoryID, string Count, string ShowDate, string IncludeChild, string SortField, string SortDirection,string ChildCategoryID,string IncludeExtent,string StartNumber,string FieldList,string TypeIndex,string Word,string vid,string pid,string BrandName,string BrandChildID,string guideChildID,string startPrice,string endPrice,string shortName)
          {
              StringBuilder sbSQLSelect = new StringBuilder();
              StringBuilder sbWhereSQLSelect = new StringBuilder();
              string OrderBy = string.Empty;
              FieldList = FieldList.Replace("$", ",");
              StartNumber = StartNumber.Replace("[", "").Replace("]", "");
              CategoryID = CategoryID.Replace("[", "").Replace("]", "");
              Word = Word.Replace("[", "").Replace("]", "");
              SortField = SortField.Replace("[", "").Replace("]", "");
              BrandName = BrandName.Replace("[", "").Replace("]", "");
              SortDirection = SortDirection.Replace("[", "").Replace("]", "");
              vid = vid.Replace("[", "").Replace("]", "").Replace("||", ",");
              pid = pid.Replace("[", "").Replace("]", "").Replace("||", ",");
              Count = Count.Replace("[", "").Replace("]", "").Replace("||", ",");
              BrandChildID = BrandChildID.Replace("[", "").Replace("]", "").Replace("||", ",");
              guideChildID = guideChildID.Replace("[", "").Replace("]", "").Replace("||", ",");
              startPrice = startPrice.Replace("[", "").Replace("]", "").Replace("||", ",");
              endPrice = endPrice.Replace("[", "").Replace("]", "").Replace("||", ",");
              shortName = shortName.Replace("[", "").Replace("]", "").Replace("||", ",");

              if (SortField.Trim() == "") SortField = "OrderID";
              if (SortDirection.Trim() == "") SortDirection = "DESC";
              // SortField falls back to OrderID unless it is letters, digits or underscores only.
              // SortDirection is forced to exactly ASC or DESC.
              if (!Regex.IsMatch(SortField.Trim(), @"^\w+$")) SortField = "OrderID";
              SortDirection = SortDirection.Trim().ToUpper() == "ASC" ? "ASC" : "DESC";


              // OrderBy holds the opposite direction for the middle paging query: empty, meaning
              // ascending, when the sort is DESC, and DESC otherwise. This lets the middle TOP
              // pick the tail of the inner rows.
              if (SortDirection.Trim() == "DESC") OrderBy = "";
              else OrderBy = "DESC";

              if (CategoryID == "") CategoryID = "0";
              if (StartNumber == "") StartNumber = "0";

              if (Count.Trim() == "") Count = "0";
              // A Count that is not an Int32 returns an empty DataTable with no columns, not even
              // TotalNum.
              if (!utils.IsInt32(Count)) return new DataTable();
             
              if (Count.Trim() == "" || Count.Trim() == "0") sbSQLSelect.Append("SELECT " + FieldList + " FROM Web_Product");
              else
                  sbSQLSelect.Append("SELECT TOP " + Count + " " + FieldList + " FROM Web_Product");

              sbSQLSelect.Append(" WHERE 1=1");

              if (ShowDate != "0" && ShowDate != "")
              {
                  // Keeps products whose Date is at most ShowDate day boundaries before today.
                  // Future dates give a negative difference and also pass.
                  sbWhereSQLSelect.Append(" AND DATEDIFF(day, Date, GETDATE()) <= " + SqlInt(ShowDate) + " ");
              }

              // The category filter applies when CategoryID is an integer and either a child
              // position is given or CategoryID is non-zero. If the position finds no child,
              // CategoryID becomes "0", which together with categoryID <> 0 matches no product.
              if (utils.IsInt32(CategoryID) && ((ChildCategoryID != "0" && ChildCategoryID.Trim() != "") || CategoryID != "0"))
              {

                  if (ChildCategoryID == "0" || ChildCategoryID.Trim() == "")
                  {
                      sbWhereSQLSelect.Append(" AND (CategoryID = " + CategoryID);
                  }
                  else
                  {
                      CategoryID = GetCategoryByIndex(CategoryID, int.Parse(ChildCategoryID));
                      sbWhereSQLSelect.Append(" AND (CategoryID = " + CategoryID);
                  }
                  sbWhereSQLSelect.Append(" OR CHARINDEX(',"+CategoryID+",', CategoryFamily) > 0");
                  sbWhereSQLSelect.Append(" OR CHARINDEX(',"+CategoryID+",', CategoryExtend) > 0)");
    
              }


              Word = Word.Trim();
              if (Word != "")
              {
                  // Because AND binds tighter than OR, the group matches when every word term
                  // matches or when Number contains the whole trimmed phrase.
                  sbWhereSQLSelect.Append("AND (1=1 ");
                  if (Word.IndexOf(" ") != -1)
                  {
                      string[] wordList = Word.Split(' ');

                      if (wordList.Length > 0)
                      {
                          sbWhereSQLSelect.Append(" AND ( 1 = 1");
                          for (int i = 0; i < wordList.Length; i++)
                          {
                              sbWhereSQLSelect.Append(" AND ([Name] LIKE '%" + EscapeSqlLiteral(wordList[i]) + "%' OR CAST(Content AS NVARCHAR(1000)) LIKE '%" + EscapeSqlLiteral(wordList[i]) + "%')");
                          }
                          sbWhereSQLSelect.Append(" )");
                      }
                  }
                  else
                  {
                      sbWhereSQLSelect.Append(" AND ([Name] LIKE '%" + EscapeSqlLiteral(Word) + "%' OR CAST(Content AS NVARCHAR(1000)) LIKE '%" + EscapeSqlLiteral(Word) + "%')");
                  }
                                   
                
                   sbWhereSQLSelect.Append(" OR [Number] LIKE '%" + EscapeSqlLiteral(Word) + "%'");
                   sbWhereSQLSelect.Append(")");
              }
              else
              {
                  sbWhereSQLSelect.Append(" AND 1=1");
              }

              if (BrandName.Trim() != "")
              {
                  int type;
                  // A numeric brand is normalized by TryParse, so " 07" becomes "7" and filters by
                  // BrandID, with "0" meaning no filter. Any other text is matched exactly against
                  // BrandName.
                  if (int.TryParse(BrandName, out type))
                  {
                      BrandName = type.ToString();
                      if (BrandName != "0")
                      {
                          sbWhereSQLSelect.Append(" AND BrandID = " + BrandName);
                      }
                  }
                  else
                  {
                      sbWhereSQLSelect.Append(" AND BrandName = '" + EscapeSqlLiteral(BrandName) + "'");
                  }
              }

              sbWhereSQLSelect.Append(" AND IsOnSale = 1");
              sbWhereSQLSelect.Append(" AND categoryID <> 0");
              
              // TypeIndex codes 1–6 require one flag column, 8 means out of stock and 9 means in
              // stock. Any other value, including 7 or empty, adds nothing.
              switch (TypeIndex)
              {
                  case "1":
                      sbWhereSQLSelect.Append(" AND IsRecommond = 1");
                      break;
                  case "2":
                      sbWhereSQLSelect.Append(" AND IsHot = 1");
                      break;
                  case "3":
                      sbWhereSQLSelect.Append(" AND IsSpecialOffer = 1");
                      break;
                  case "4":
                      sbWhereSQLSelect.Append(" AND IsNew = 1");
                      break;
                  case "5":
                      sbWhereSQLSelect.Append(" AND IsChangedBuy = 1");
                      break;
                  case "6":
                      sbWhereSQLSelect.Append(" AND IsChanged = 1");
                      break;
                  case "8":
                      sbWhereSQLSelect.Append(" AND Storage = 0");
                      break;
                  case "9":
                      sbWhereSQLSelect.Append(" AND Storage > 0");
                      break;
              }



              // vid and pid are parallel comma lists whose first entry is ignored. For vid "0,5,9"
              // and pid "0,2,3", a product must have both the pair (5,2) and the pair (9,3),
              // because each pair adds its own IN subquery. pid needs at least as many entries as
              // vid, or the index throws.
              if (vid != "0")
              {
                  string[] vvalue = vid.Split(',');
                  string[] pvalue = pid.Split(',');

                  for (int i = 1; i < vvalue.Length; i++)
                  {
                      sbWhereSQLSelect.Append(" AND ID IN");
                      sbWhereSQLSelect.Append(" (");
                      sbWhereSQLSelect.Append("      SELECT ProductID FROM Web_PropertyView WHERE (ValueID = " + SqlInt(vvalue[i]) + " AND Pid = " + SqlInt(pvalue[i]) + ")");
                      sbWhereSQLSelect.Append(" )");
                  }

              }

              // Restricts results to products linked to this activity id.
              if (BrandChildID != "0" && BrandChildID != "")
              {
                  sbWhereSQLSelect.Append(" AND ID IN ");
                  sbWhereSQLSelect.Append(" (");
                  sbWhereSQLSelect.Append("      SELECT ProductID FROM Web_ActivityProduct WHERE ActivityID = " + SqlInt(BrandChildID) + "");
                  sbWhereSQLSelect.Append(" )");
              }





              // Restricts results to products linked to this guide id.
              if (guideChildID != "0" && guideChildID != "")
              {
                  sbWhereSQLSelect.Append(" AND [ID] IN ");
                  sbWhereSQLSelect.Append(" (");
                  sbWhereSQLSelect.Append("      SELECT ProductID FROM Web_GuideProduct WHERE GuideID = " + SqlInt(guideChildID) + "");
                  sbWhereSQLSelect.Append(" )");
              }

              if (startPrice != "" && startPrice != "0" && utils.IsDecimal(startPrice))
              {
                  sbWhereSQLSelect.Append(" AND MemberPrice >= " + startPrice + "");
              }

              if (endPrice != "" && endPrice != "0" && utils.IsDecimal(endPrice))
              {
                  sbWhereSQLSelect.Append(" AND MemberPrice <= " + endPrice + "");
              }




              
              // A single shortName is matched exactly, with "0" or empty meaning no filter. A
              // comma list ignores its first entry, and every later entry is a specValueID that
              // the product must have in Con_ProductSpec.
              if (shortName.IndexOf(",") == -1)
              {
                  if (shortName != "0" && shortName != "")
                  {
                      sbWhereSQLSelect.Append(" AND shortName = '" + EscapeSqlLiteral(shortName) + "'");
                  }
              }
              else
              {
                  
                  string[] value = Regex.Split(shortName, ",");
                  
                  for (int i = 1; i < value.Length; i++)
                  {
                      sbWhereSQLSelect.Append(" AND [ID] IN ");
                      sbWhereSQLSelect.Append(" (");
                      sbWhereSQLSelect.Append("      SELECT ProductID FROM Con_ProductSpec WHERE specValueID = " + SqlInt(value[i]) + "");
                      sbWhereSQLSelect.Append(" )");  
                  }
              }





              int count = int.Parse(DbHelper.ExecuteString("SELECT COUNT(*) FROM Web_Product WHERE 1=1 " + sbWhereSQLSelect.ToString()));

              if (StartNumber != "0")
              {
                  int top = int.Parse(StartNumber) + int.Parse(Count);
                  if (top > count)
                  {
                      int stop = int.Parse(Count) - (top - count);
                      Count = stop.ToString();
                  }
                  if (int.Parse(Count) < 0) Count = "0";


                  sbSQLSelect = new StringBuilder();
                  sbSQLSelect.Append(" SELECT " + FieldList + " FROM Web_Product WHERE ID IN (");
                  sbSQLSelect.Append(" SELECT TOP " + Count + " Tmp.id FROM (");
                  // The chosen sort column is aliased as OrderID, so the middle query can sort by
                  // Tmp.OrderID whatever the column is.
                  sbSQLSelect.Append(" SELECT TOP " + top + " id ," + SortField + " AS OrderID FROM Web_Product WHERE 1=1");
                  sbSQLSelect.Append(sbWhereSQLSelect.ToString());
                  sbSQLSelect.Append(" Order BY " + SortField + " " + SortDirection + ") AS Tmp ");
                  sbSQLSelect.Append(" ORDER BY Tmp.OrderID " + OrderBy + "");
                  sbSQLSelect.Append(" )");
             
              }
              else
              {
                  sbSQLSelect.Append(sbWhereSQLSelect.ToString());
              }

              // SortField and SortDirection are already restricted above, so this clause always
              // names one column and ASC or DESC.
              sbSQLSelect.Append(" ORDER BY "+SortField+" " +SortDirection);

              DataTable dtValue = DbHelper.ExecuteDataTable(sbSQLSelect.ToString());
              dtValue.Columns.Add("TotalNum", typeof(int));
              for (int i = 0; i < dtValue.Rows.Count; i++)
              {
                  dtValue.Rows[i]["TotalNum"] = count.ToString();
              }

              return dtValue;
          }
          //获取类别详细信息
          public virtual DataTable GetIndexcategorydetail(string id, string FieldList)
          {
              string SQLSelect = string.Empty;
              // The null check runs before Replace, so a null id becomes "0" instead of throwing.
              if (id == "" || id == null) id = "0";
              FieldList = FieldList.Replace("$", ",");
              id = id.Replace("[", "").Replace("]", "");
              SQLSelect = "SELECT " + FieldList + " FROM Web_Category WHERE id=" + SqlInt(id);

              return DbHelper.ExecuteDataTable(SQLSelect);
          }

          /// <summary>
          /// Returns the id of the index-th child (1-based) of categoryid, with children ordered by
          /// OrderID descending. For children [40, 31, 27], index 2 gives "31". An index of 4 gives
          /// "0", and so does 0 or a negative index, because the loop never matches.
          /// </summary>
          protected string GetCategoryByIndex(string categoryid, int index)
          {
              string SQLSelect = "SELECT id FROM Web_Category WHERE headid = " + SqlInt(categoryid) + " ORDER BY OrderID DESC";
              DataTable dtValue = DbHelper.ExecuteDataTable(SQLSelect);
              int sum = dtValue.Rows.Count;
              if(sum < index){
                  return "0";
              }else{
                  for(int i= 0;i<sum;i++){
                      if(index -1 == i){
                          return dtValue.Rows[i][0].ToString();
                      }
                  }
                  return "0";
              }

          }

          public virtual DataTable GetProductAll()
          {
              string SQLSelect = "SELECT * FROM Web_Product ORDER BY OrderID DESC";
              return DbHelper.ExecuteDataTable(SQLSelect);
          }
          /// <summary>
          /// 获取分页数据表
          /// </summary>
          /// <param name="pageNum">页数</param>
          /// <param name="pageCount">每页大小</param>
          /// <param name="where">查询条件</param>
          /// <param name="orderBy">排序条件 e.g. [ORDER BY ID DESC]</param>
          /// <param name="fieldList">要取的字段列表</param>
          /// <param name="tableName">表名</param>
          /// <param name="totalNum">总记录数</param>
          /// <returns>分页数据</returns>
          public virtual DataTable GetPageData(int pageNum, int pageCount, string where, string orderBy, string fieldList, string tableName, ref int totalNum)
          {
              //为SQLServer2000设计的分页方案
              string SQL = string.Empty;

              // Pages are numbered from 1. orderBy must contain the ORDER BY keywords itself, and
              // totalNum is returned through the ref parameter.
              string SQLCount = string.Empty;
              int topMax = 0;
              int thisMaxNum = 0;
              topMax = pageCount * pageNum;
              if (fieldList == "")
              {
                  fieldList = "*";
              }
              // Wrapping the caller's condition in parentheses keeps an OR inside it from escaping
              // the AND.
              if (where != "")
              {
                  where = "AND (" + where + ")";
              }

              SQLCount = "SELECT COUNT(*) FROM " + tableName + " WHERE 1=1 " + where;
              totalNum = int.Parse(DbHelper.ExecuteString(SQLCount));
              // When the last page is partial, only the remaining rows are taken from the reversed
              // order and then re-sorted. With 23 rows, pageCount 10 and pageNum 3: topMax=30>23,
              // so thisMaxNum=23-20=3. For pageNum 5, thisMaxNum is negative and clamped to 0,
              // giving an empty page.
              if (pageCount * pageNum > totalNum)
              {
                  thisMaxNum = totalNum - pageCount * (pageNum - 1);
                  if (thisMaxNum < 0) thisMaxNum = 0;
                  // fieldList applies only to the innermost select, and the outer selects pass its
                  // columns through with *.
                  SQL = " SELECT * FROM (SELECT TOP " + thisMaxNum + " " + fieldList + " FROM " + tableName + " WHERE 1=1 " + where + "   " + ChangeOrderBy(orderBy) + ") AS Tmp_2 " + orderBy + "";

              }
              else
              {
                  // For a full page, the first topMax rows are taken in order, the last pageCount
                  // of them by reversing the order, and those are restored to the requested order.
                  // With pageNum 2 and pageCount 10, this gives rows 11–20.
                  SQL = " SELECT * FROM (SELECT TOP " + pageCount + " * FROM (     SELECT TOP " + topMax + " " + fieldList + " FROM " + tableName + " WHERE 1=1 " + where + "   " + orderBy + ") AS Tmp_1    " + ChangeOrderBy(orderBy) + ") AS Tmp_2 " + orderBy + "";
              }
              return DbHelper.ExecuteDataTable(SQL);
          }

          //返回总页数，给后台专用
          public virtual DataTable GetPageData1(int pageNum, int pageCount, string where, string orderBy, string fieldList, string tableName, ref int totalNum)
          {
              //为SQLServer2000设计的分页方案
              string SQL = string.Empty;

              string SQLCount = string.Empty;
              int topMax = 0;
              int thisMaxNum = 0;
              topMax = pageCount * pageNum;
              if (fieldList == "")
              {
                  fieldList = "*";
              }
              if (where != "")
              {
                  where = "AND (" + where + ")";
              }

              // Same count, page arithmetic and SQL shapes as GetPageData.
              SQLCount = "SELECT COUNT(*) FROM " + tableName + " WHERE 1=1 " + where;
              totalNum = int.Parse(DbHelper.ExecuteString(SQLCount));
              if (pageCount * pageNum > totalNum)
              {
                  thisMaxNum = totalNum - pageCount * (pageNum - 1);
                  if (thisMaxNum < 0) thisMaxNum = 0;
                  SQL = " SELECT * FROM (SELECT TOP " + thisMaxNum + " " + fieldList + " FROM " + tableName + " WHERE 1=1 " + where + "   " + ChangeOrderBy(orderBy) + ") AS Tmp_2 " + orderBy + "";

              }
              else
              {
                  SQL = " SELECT * FROM (SELECT TOP " + pageCount + " * FROM (     SELECT TOP " + topMax + " " + fieldList + " FROM " + tableName + " WHERE 1=1 " + where + "   " + orderBy + ") AS Tmp_1    " + ChangeOrderBy(orderBy) + ") AS Tmp_2 " + orderBy + "";
              }
              return DbHelper.ExecuteDataTable(SQL);
          }

          /// <summary>
          /// Reverses a sort direction for the paging subqueries. Text containing DESC is checked
          /// first and every DESC becomes ASC; otherwise ASC becomes DESC, and a clause with
          /// neither gets " DESC" appended. The result is upper-cased, so "order by id desc"
          /// becomes "ORDER BY ID ASC". An empty clause stays empty.
          /// </summary>
          private string ChangeOrderBy(string orderBy)
          {
              if (orderBy.ToUpper().IndexOf("DESC") != -1)
              {
                  orderBy = orderBy.ToUpper().Replace("DESC", "ASC");
              }
              else if (orderBy.ToUpper().IndexOf("ASC") != -1)
              {
                  orderBy = orderBy.ToUpper().Replace("ASC", "DESC");
              }
              else if (orderBy.Trim() != "")
              {
                  orderBy = orderBy + " DESC";
              }
              return orderBy;
          }
          //首页产品展示
          public virtual DataTable GetIndexproductall()
          {
              // The first 20 products by ascending OrderID.
              string SQLSelect = "SELECT TOP 20 * FROM Web_Product ORDER BY OrderID";
              return DbHelper.ExecuteDataTable(SQLSelect);

          }

          /// <summary>
          /// Filter search where every empty argument skips its condition. Unlike the index
          /// searches, it matches categories only through CategoryID and CategoryFamily, and its
          /// price bounds are strict.
          /// </summary>
          public virtual DataTable GetProductSearch(string Name, string Number, string Categoryid, string StartPrice, string EndPrice, string IsOnSale, string Brand, string Type, string IsNew, string IsRecommond, string IsSpecialOffer, string IsHot, string StartDate, string EndDate)
          {
              string SQLSelect = "SELECT * FROM Web_Product  WHERE 1=1 ";

              // When Name and Number carry the same text, one OR condition lets a single input
              // search both columns.
              if (Name != "" && Number != "" && Name == Number)
              {
                  SQLSelect = SQLSelect + " AND (Name LIKE '%" + EscapeSqlLiteral(Name) + "%' OR Number LIKE '%" + EscapeSqlLiteral(Name) + "%')";
              }
              else
              {
                  if (Name != "") SQLSelect = SQLSelect + " AND Name LIKE '%" + EscapeSqlLiteral(Name) + "%'";
                  if (Number != "") SQLSelect = SQLSelect + " AND Number LIKE '%" + EscapeSqlLiteral(Number) + "%'";
              }
              
              if (Categoryid != "" && Categoryid != "0")
              {
                  SQLSelect = SQLSelect + " AND (CategoryID = '" + EscapeSqlLiteral(Categoryid) + "' OR CHARINDEX(',"+ EscapeSqlLiteral(Categoryid) + ",', CategoryFamily) > 0)";
              }
              
              if (StartPrice != "") SQLSelect = SQLSelect + " AND MemberPrice > " + SqlDecimal(StartPrice) + "";
              if (EndPrice != "") SQLSelect = SQLSelect + " AND MemberPrice < " + SqlDecimal(EndPrice) + "";
              if (IsOnSale != "") SQLSelect = SQLSelect + " AND IsOnSale = " + SqlInt(IsOnSale) + "";
              if (Brand != "") SQLSelect = SQLSelect + " AND BrandID = " + SqlInt(Brand) + "";
              if (Type != "") SQLSelect = SQLSelect + " AND IsVirtual = " + SqlInt(Type) + "";
              if (IsNew != "") SQLSelect = SQLSelect + " AND IsNew = " + SqlInt(IsNew) + "";
              if (IsRecommond != "") SQLSelect = SQLSelect + " AND IsRecommond = " + SqlInt(IsRecommond) + "";
              if (IsSpecialOffer != "") SQLSelect = SQLSelect + " AND IsSpecialOffer = " + SqlInt(IsSpecialOffer) + "";
              if (IsHot != "") SQLSelect = SQLSelect + " AND IsHot = " + SqlInt(IsHot) + "";
              // DATEDIFF(d, date, StartDate) <= 0 keeps products dated on or after StartDate's
              // day. The EndDate test keeps those on or before EndDate's day.
              if (StartDate != "") SQLSelect = SQLSelect + "AND DATEDIFF(d,date,'" + EscapeSqlLiteral(StartDate) + "') <= 0";
              if (EndDate != "") SQLSelect = SQLSelect + "AND DATEDIFF(d,date,'" + EscapeSqlLiteral(EndDate) + "') >= 0";

              SQLSelect += " ORDER BY OrderID DESC";

              return DbHelper.ExecuteDataTable(SQLSelect);
          }

          private static string EscapeSqlLiteral(string value)
          {
              // Doubles each single quote, so O'Neil becomes O''Neil. A null value stays null.
              return value == null ? null : value.Replace("'", "''");
          }

          private static string SqlInt(string value)
          {
              // Parses the trimmed value as a long with the invariant culture and writes it back,
              // so " +042 " becomes "42". Empty or non-numeric text throws FormatException, values
              // beyond the long range throw OverflowException, and a null value fails at Trim.
              return long.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
          }

          private static string SqlIntList(string value)
          {
              // Every comma-separated entry must parse, so "1,,2" throws.
              return string.Join(",", value.Split(',').Select(v => SqlInt(v)));
          }

          private static string SqlDecimal(string value)
          {
              // NumberStyles.Float accepts a decimal point, a sign and an exponent but no
              // thousands separators. "1e3" is written back as "1000".
              return decimal.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
          }
    }
}
