/*
 * Builds and sends templated mails. MailSend.GetInstance wraps a send kind in a Provider, whose
 * ProcessMailContent loads the mail content row. It then gathers one variable dictionary per
 * recipient row for that kind, with keys such as "Web_Order.Number" plus Mail.* extras. Fill
 * replaces the {Table.Column} placeholders in the title and body, and Send delivers an HTML
 * message using the first config row. Errors come back as strings rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using BrineRio.Common;
using BrineRio.Data;

namespace BrineRio.EmailSend
{
	/// <summary>
	/// 邮件发送
	/// </summary>
	public interface ISendProvider
	{
		/// <summary>
		/// 取出邮件内容（Web_EmailContent）填入变量后，用邮件设置（Web_EmailConfig 中启用的一行）经 SMTP 发出；
		/// 成功返回 "Success"，否则返回原因
		/// </summary>
		string ProcessMailContent(string[] values, DataTable config);
	}

	/// <summary>
	/// 按发送类别取得邮件发送者。各类别的 values：
	/// Order {订单号(可逗号分隔), 内容ID}；Member {会员名, 内容ID[, 新密码]}；OrderNotice {发货单ID, 内容ID}；
	/// Subscription {订阅ID, 内容ID}；VirtualCard {虚拟卡ID, 内容ID}；Product {商品ID, 收件地址, 推荐人, 留言, 内容ID}；
	/// Group {标题, 内容, 收件地址, 会员名, 姓名, "Group"}（直接发送给出的标题和内容）。
	/// 内容和标题中的变量写作 {表名.字段名}（如 {Web_Order.Number}、{Web_User.Name}），取自该邮件对应的数据行；
	/// 另有 {Mail.Password}、{Mail.FromName}、{Mail.Message}、{Mail.CardNumber}、{Mail.CardPassword}、{Mail.Date}
	/// </summary>
	public static class MailSend
	{
		public static ISendProvider GetInstance(string kind)
		{
			return new Provider(kind);
		}

		class Provider : ISendProvider
		{
			readonly string kind;

			public Provider(string kind)
			{
				this.kind = kind;
			}

			public string ProcessMailContent(string[] values, DataTable config)
			{
				try
				{
					// Only the first config row is used by every send.
					if (config == null || config.Rows.Count == 0) return "NoConfig";
					// Group mails skip the database: the title, body and address come from values,
					// and the only row variables are the three user fields set here.
					if (kind == "Group")
					{
						Dictionary<string, string> v = NewVars();
						v["Web_User.Name"] = values[3];
						v["Web_User.TrueName"] = values[4];
						v["Web_User.Email"] = values[2];
						return Send(config.Rows[0], values[2], Fill(values[0], v, false), Fill(values[1], v, true));
					}

					IDataProvider db = DatabaseProvider.GetInstance();
					// Product passes the content ID as its fifth value; every other kind passes it
					// second.
					DataTable content = db.GetEmailContentSearch(kind == "Product" ? values[4] : values[1]);
					// Content whose IsAct is anything other than "1" counts as missing.
					if (content.Rows.Count == 0 || content.Rows[0]["IsAct"].ToString() != "1") return "NoContent";
					// Stays "NoRecipient" when no row gives a non-blank address. Send either
					// returns "Success" or throws, and a throw ends the loop through the catch
					// below.
					string result = "NoRecipient";
					foreach (Dictionary<string, string> v in Collect(db, values))
					{
						string to = v["Mail.To"];
						if (to.Trim() != "")
							result = Send(config.Rows[0], to, Fill(content.Rows[0]["Title"].ToString(), v, false), Fill(content.Rows[0]["Content"].ToString(), v, true));
					}
					return result;
				}
				catch (Exception ex)
				{
					return ex.Message;
				}
			}

			/// <summary>每封邮件的变量（含收件地址 Mail.To）</summary>
			List<Dictionary<string, string>> Collect(IDataProvider db, string[] values)
			{
				List<Dictionary<string, string>> mails = new List<Dictionary<string, string>>();
				DataTable rows;
				// Any kind not listed here, Order included, falls back to an order lookup by
				// values[0].
				switch (kind)
				{
					case "Member":
						rows = db.GetUserByName(values[0]);
						break;
					case "OrderNotice":
						rows = db.GetShippingAdviceByID(values[0]);
						break;
					case "Subscription":
						rows = db.GetSubscriptionByID(values[0]);
						break;
					case "VirtualCard":
						rows = db.GetVirtualCardById(values[0]);
						break;
					case "Product":
						rows = db.GetProductByID(values[0]);
						break;
					default:
						rows = db.GetOrderByNumber(values[0]);
						break;
				}
				// Each returned row becomes one mail, so several rows send several messages built
				// from the same content.
				foreach (DataRow row in rows.Rows)
				{
					Dictionary<string, string> v = NewVars();
					string to = "";
					switch (kind)
					{
						case "Member":
							Add(v, "Web_User", row);
							to = v["Web_User.Email"];
							// The optional third value fills {Mail.Password}; without it, Fill
							// leaves that placeholder in the text unchanged.
							if (values.Length > 2) v["Mail.Password"] = values[2];
							break;
						case "OrderNotice":
							Add(v, "Web_ShippingAdvice", row);
							to = AddOrder(db, v, row["OrderNumber"].ToString());
							// A non-empty Email column on the shipping advice overrides the
							// address taken from the order.
							if (row.Table.Columns.Contains("Email") && row["Email"].ToString() != "") to = row["Email"].ToString();
							break;
						case "Subscription":
							Add(v, "Web_Subscription", row);
							to = v["Web_Subscription.Email"];
							break;
						case "VirtualCard":
							Add(v, "Web_VirtualCard", row);
							// The cipher is made from this row's own PrivateKey, so a new one is
							// created per row.
							Rijndael_ cipher = EncrpytFactory.CreateInstance(row["PrivateKey"].ToString());
							v["Mail.CardNumber"] = cipher.Decrypt(row["Number"].ToString());
							v["Mail.CardPassword"] = cipher.Decrypt(row["Password"].ToString());
							to = AddOrder(db, v, row["OrderNumber"].ToString());
							break;
						case "Product":
							Add(v, "Web_Product", row);
							v["Mail.FromName"] = values[2];
							v["Mail.Message"] = values[3];
							// Goes to the address given in values[1], not to a stored one.
							to = values[1];
							break;
						default:
							to = AddOrder(db, v, row);
							break;
					}
					v["Mail.To"] = to;
					mails.Add(v);
				}
				return mails;
			}

			/// <summary>加入订单及其会员的变量，返回订单的收件地址（没有时用会员的邮箱）</summary>
			static string AddOrder(IDataProvider db, Dictionary<string, string> v, string number)
			{
				DataTable order = db.GetOrderByNumber(number);
				// A missing order gives an empty address, so ProcessMailContent skips that mail.
				return order.Rows.Count == 0 ? "" : AddOrder(db, v, order.Rows[0]);
			}

			static string AddOrder(IDataProvider db, Dictionary<string, string> v, DataRow order)
			{
				Add(v, "Web_Order", order);
				DataTable user = db.GetUserByName(order["UserName"].ToString());
				if (user.Rows.Count > 0) Add(v, "Web_User", user.Rows[0]);
				string to;
				// Prefers the order's SendEmail, then the user's Email; with neither, the result
				// is "".
				v.TryGetValue("Web_Order.SendEmail", out to);
				if (string.IsNullOrEmpty(to)) v.TryGetValue("Web_User.Email", out to);
				return to ?? "";
			}

			static Dictionary<string, string> NewVars()
			{
				// Case-insensitive keys let {web_order.number} match the column stored as
				// Web_Order.Number.
				Dictionary<string, string> v = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				v["Mail.Date"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
				return v;
			}

			static void Add(Dictionary<string, string> v, string table, DataRow row)
			{
				foreach (DataColumn column in row.Table.Columns)
					v[table + "." + column.ColumnName] = row[column] == DBNull.Value ? "" : row[column].ToString();
			}

			static string Fill(string text, Dictionary<string, string> v, bool html)
			{
				// Matches only names with exactly one dot between word characters; an unknown name
				// stays as written.
				return Regex.Replace(text ?? "", @"\{(\w+\.\w+)\}", m =>
				{
					string value;
					if (!v.TryGetValue(m.Groups[1].Value, out value)) return m.Value;
					// Values are HTML-encoded only in the body, which is sent as HTML; subject
					// values go in raw.
					return html ? HttpUtility.HtmlEncode(value) : value;
				});
			}

			/// <summary>按邮件设置经 SMTP 发送一封 HTML 邮件</summary>
			static string Send(DataRow config, string to, string subject, string body)
			{
				string from = config["RevertEmail"].ToString().Trim();
				string login = config["LoginID"].ToString().Trim();
				if (from == "") from = login;
				Encoding encoding = Encoding.UTF8;
				// An encoding name that GetEncoding rejects with ArgumentException leaves UTF-8 in
				// place.
				try { if (config["Code"].ToString().Trim() != "") encoding = Encoding.GetEncoding(config["Code"].ToString().Trim()); }
				catch (ArgumentException) { }
				int port;
				// A blank, non-numeric, zero or negative port becomes 25.
				if (!int.TryParse(config["Port"].ToString(), out port) || port <= 0) port = 25;

				using (MailMessage message = new MailMessage(new MailAddress(from, config["Name"].ToString(), encoding), new MailAddress(to.Trim())))
				using (SmtpClient client = new SmtpClient(config["Smtp"].ToString().Trim(), port))
				{
					// Carriage returns are dropped and line feeds become spaces, so "A\r\nB"
					// becomes "A B".
					message.Subject = subject.Replace("\r", "").Replace("\n", " ");
					message.Body = body;
					message.IsBodyHtml = true;
					message.SubjectEncoding = message.BodyEncoding = encoding;
					if (login != "")
						client.Credentials = new NetworkCredential(login, config["LoginPass"].ToString());
					client.Send(message);
				}
				return "Success";
			}
		}
	}
}
