/*
 * SckMail sends one message over SMTP. The caller sets the host, port and optional login as
 * properties, then calls SendMail. Any exception from building or sending the message is caught
 * and its text is put in ErrorMessage, so callers check that string instead of catching.
 * MailEntity has no members.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace BrineRio.Email
{
	/// <summary>
	/// 邮件信息（后台发送测试邮件时传递）
	/// </summary>
	public class MailEntity
	{
	}

	/// <summary>
	/// 经 SMTP 发送邮件；失败时不抛出异常，原因放在 ErrorMessage
	/// </summary>
	public class SckMail
	{
		public enum Prioritys { High, Normal, Low }

		public string SmtpHost { get; set; }
		public int Port { get; set; } = 25;
		public string Username { get; set; }
		public string Password { get; set; }
		public string ErrorMessage { get; set; } = "";

		/// <summary>
		/// 发送一封邮件；cc 不为空时抄送到该地址
		/// </summary>
		public void SendMail(string from, string fromName, string to, string toName, Prioritys priority, bool html, string cc, string subject, string body)
		{
			// Cleared first so that an error left from an earlier call cannot be mistaken for the
			// result of this one.
			ErrorMessage = "";
			try
			{
				using (MailMessage message = new MailMessage(new MailAddress(from, fromName, Encoding.UTF8), new MailAddress(to, toName, Encoding.UTF8)))
				using (SmtpClient client = new SmtpClient(SmtpHost, Port))
				{
					if (!string.IsNullOrEmpty(cc)) message.CC.Add(cc);
					message.Subject = subject;
					message.Body = body;
					message.IsBodyHtml = html;
					message.SubjectEncoding = message.BodyEncoding = Encoding.UTF8;
					// Any priority other than High or Low maps to MailPriority.Normal.
					message.Priority = priority == Prioritys.High ? MailPriority.High : priority == Prioritys.Low ? MailPriority.Low : MailPriority.Normal;
					// The client gets credentials only when a user name is set.
					if (!string.IsNullOrEmpty(Username))
						client.Credentials = new NetworkCredential(Username, Password);
					client.Send(message);
				}
			}
			catch (Exception ex)
			{
				ErrorMessage = ex.Message;
			}
		}
	}
}
