// SQL Server stand-in. Stands in for Microsoft SQL Server, which the shop reaches through Mono's managed
// SqlClient (Enterprise Library's Database in DbHelper/DBTran, SqlConnection in the installer and the
// restore page) and which cannot be had here. It listens on 127.0.0.1, speaks TDS 7.4 (Tds.cs), keeps each
// database (Initial Catalog / USE) in its own SQLite file in the data folder, turns the T-SQL it receives
// into SQLite SQL (Tsql.cs, Fn.cs) and answers with what SQLite computes from the data (Engine.cs).
// Start: dotnet SqlServer.dll --port 14330 --data <folder>; prints "listening on 127.0.0.1:PORT" when ready.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 14330; string data = "data";
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") port = int.Parse(args[++i]);
				else if (args[i] == "--data") data = args[++i];
			}
			data = Path.GetFullPath(data);
			Directory.CreateDirectory(data);
			SQLitePCL.Batteries_V2.Init();
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("listening on 127.0.0.1:" + port);
			Console.Out.Flush();
			while (true)
			{
				var c = listener.AcceptTcpClient();
				c.NoDelay = true;
				new Thread(() => new Session(c, data).Run()) { IsBackground = true }.Start();
			}
		}
	}
}
