// Stand-in for the game's web services (access token, QR code, contact forms), on 127.0.0.1.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using QRCoder;

namespace WebServices
{
	public class WebService
	{
		readonly HttpListener listener = new HttpListener();
		readonly ConcurrentDictionary<string, string> sessions = new ConcurrentDictionary<string, string>();
		public int Port { get; private set; }

		public static WebService Start(int port)
		{
			var ws = new WebService { Port = port };
			ws.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			ws.listener.Start();
			new Thread(ws.Loop) { IsBackground = true, Name = "WebService" }.Start();
			return ws;
		}

		public void Stop()
		{
			try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; }
				Task.Run(() => Handle(ctx));
			}
		}

		static string NewId() => Guid.NewGuid().ToString("N");

		void Handle(HttpListenerContext ctx)
		{
			var req = ctx.Request; var res = ctx.Response;
			string path = req.Url.AbsolutePath;
			int status;
			try { status = Serve(req, res, path); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); status = 500; }
			Console.WriteLine(req.HttpMethod + " " + path + " " + status);
			try { if (status != 200) res.StatusCode = status; } catch (Exception) { }
			try { res.Close(); } catch (Exception) { }
		}

		int Serve(HttpListenerRequest req, HttpListenerResponse res, string path)
		{
			switch (path)
			{
				case "/e2/ws/accessToken":
					if (string.IsNullOrEmpty(req.Headers["appId"]) || string.IsNullOrEmpty(req.Headers["secret"]))
						return 401;
					string token = NewId(), session = NewId();
					sessions[token] = session;
					res.Headers.Add("Set-Cookie", "session=" + session + "; Path=/");
					return Write(res, 200, "application/json", Encoding.UTF8.GetBytes("{\"token\": \"" + token + "\"}"));
				case "/e2/ws/generateQRCode":
					string t = req.Headers["token"];
					if (t == null || !sessions.TryGetValue(t, out string s) || !HasSession(req.Headers["Cookie"], s))
						return 401;
					string id = req.QueryString["id"];
					if (string.IsNullOrEmpty(id)) return 400;
					using (var gen = new QRCodeGenerator())
					using (var data = gen.CreateQrCode(id, QRCodeGenerator.ECCLevel.Q))
						return Write(res, 200, "image/png", new PngByteQRCode(data).GetGraphic(4));
				case "/navy/careers/interface/register.ashx":
				case "/navy/careers/sendmail.asp":
					string body = "";
					if (req.HasEntityBody)
						using (var r = new StreamReader(req.InputStream, req.ContentEncoding ?? Encoding.UTF8))
							body = r.ReadToEnd();
					var form = HttpUtility.ParseQueryString(body);
					string name = Path.GetFileName(path);
					foreach (string key in form.AllKeys)
						Console.WriteLine(name + ": " + key + "=" + form[key]);
					res.Headers.Add("Set-Cookie", "session=" + NewId() + "; Path=/");
					return Write(res, 200, "text/plain", Encoding.UTF8.GetBytes("OK"));
				default:
					return 404;
			}
		}

		// The game sends back the whole Set-Cookie value as its Cookie header.
		static bool HasSession(string cookie, string session)
		{
			if (string.IsNullOrEmpty(cookie)) return false;
			foreach (string part in cookie.Split(';', ','))
				if (part.Trim() == "session=" + session) return true;
			return false;
		}

		static int Write(HttpListenerResponse res, int status, string type, byte[] body)
		{
			res.StatusCode = status;
			res.ContentType = type;
			res.ContentLength64 = body.Length;
			res.OutputStream.Write(body, 0, body.Length);
			return status;
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			var ws = WebService.Start(port);
			Console.WriteLine("Web services on http://127.0.0.1:" + port);
			var done = new ManualResetEventSlim();
			Console.CancelKeyPress += (o, e) => { e.Cancel = true; done.Set(); };
			new Thread(() => { Console.In.ReadToEnd(); done.Set(); }) { IsBackground = true }.Start();
			done.Wait();
			ws.Stop();
		}
	}
}
