// Stand-in for the game's server (the host 203.0.113.10 that the game's code names), the one page the
// game uses: /paopaolong/global/gift_exchange.php takes a gift code and the phone's id (form fields
// "code", "uuid") and answers "#" + JSON {result, type_id}, as GiftExchange.DecodeResult reads it.
// The codes are the table codes.txt beside it (code,type_id; type_id is a gift type of the game's
// document/playerInfo/duihuan_JL). A code is used once (remembered while the server runs).
// result: 0 granted, 1 unknown code, 2 no code or no phone id, 4 code already used.
// Start: dotnet run --project stubs/GameServer [host:port] (else GAME_SERVER, else 127.0.0.1:8765).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
	public sealed class GiftServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, int> codes;
		readonly HashSet<string> used = new HashSet<string>();

		public GiftServer(string hostPort, string codesFile)
		{
			codes = File.ReadAllLines(codesFile).Select(l => l.Split(',')).Where(p => p.Length == 2)
				.ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]));
			listener.Prefixes.Add("http://" + hostPort + "/");
			listener.Start();
			Task.Run(Serve);
		}

		async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				Answer(context);
			}
		}

		void Answer(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			response.KeepAlive = false;	//the listener drops a kept-alive connection after 15 s idle, under a request the client may be sending on it
			if (context.Request.Url.AbsolutePath != "/paopaolong/global/gift_exchange.php")
			{
				response.StatusCode = 404;
				response.Close();
				return;
			}
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			var form = HttpUtility.ParseQueryString(body);
			string code = form["code"], uuid = form["uuid"];
			int result, typeId = -1;
			lock (used)
			{
				if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty(uuid)) result = 2;
				else if (!codes.TryGetValue(code.Trim(), out typeId)) result = 1;
				else if (!used.Add(code.Trim())) result = 4;
				else result = 0;
			}
			if (result != 0) typeId = -1;
			Console.WriteLine("gift_exchange code=" + code + " uuid=" + uuid + ": " + result);
			byte[] answer = Encoding.UTF8.GetBytes("#{\"result\":" + result + ",\"type_id\":" + typeId + "}");
			response.ContentType = "text/plain; charset=utf-8";
			response.OutputStream.Write(answer, 0, answer.Length);
			response.Close();
		}

		public void Dispose() { listener.Close(); }

		public static void Main(string[] args)
		{
			string address = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1:8765";
			using (new GiftServer(address, Path.Combine(AppContext.BaseDirectory, "codes.txt")))
			{
				Console.WriteLine("game server stand-in on http://" + address + "/");
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
