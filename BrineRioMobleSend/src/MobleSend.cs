// Stands in for the SMS gateway service, which can't be had here: instead of handing the message to
// the gateway, it appends it as one line to temp/moblesend.log under the site root, where a run or a
// test can read what would have been sent.
using System;
using System.IO;
using System.Text;
using System.Web;

namespace BrineRio.MobleSend
{
	/// <summary>
	/// 手机短信发送
	/// </summary>
	public interface IMobleSend
	{
		/// <summary>values：用户名、短信类型（Web_InfoUrTyle.Tyle）、短信内容（InfoCont），其后是各类型的附加值</summary>
		void ProcessMobleContent(string[] values);
	}

	/// <summary>
	/// 按发送类别（Registration、Order ...）取得短信发送者
	/// </summary>
	public static class MobleSend
	{
		static readonly object locker = new object();

		public static IMobleSend GetInstance(string kind)
		{
			return new LogMobleSend(kind);
		}

		class LogMobleSend : IMobleSend
		{
			readonly string kind;

			public LogMobleSend(string kind)
			{
				this.kind = kind;
			}

			public void ProcessMobleContent(string[] values)
			{
				string folder = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "temp");
				string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + kind + "\t"
					+ string.Join("\t", Array.ConvertAll(values ?? new string[0], v => (v ?? "").Replace('\t', ' ').Replace("\r", "").Replace('\n', ' ')));
				lock (locker)
				{
					Directory.CreateDirectory(folder);
					File.AppendAllText(Path.Combine(folder, "moblesend.log"), line + Environment.NewLine, Encoding.UTF8);
				}
			}
		}
	}
}
