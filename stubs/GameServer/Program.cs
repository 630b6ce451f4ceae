// Stand-in of the game's backend server (a game's server is not rebuilt; this lets the code run): a small
// HTTP program on 127.0.0.1 that answers every endpoint lookup key of the eight endpoint settings files
// (URL = base URL + "/<lookupKey>", dispatched on the last path segment) with the JSON fields the endpoint
// controllers read, keeping each player's state in memory and computing each answer from the request.
// A refused request or an unknown access token gets {"error": "..."} (HTTP 200), the shape the
// controllers check. GET "/" answers the connectivity probe; GET "/img/<name>" and "/picture/<id>" (the sign-in
// stand-in's picture addresses) serve a tiny PNG.
// Usage: GameServer <port> | --port <port> [--data <folder>] [--exit-on-stdin-close]. With --data the state is
// kept in <folder>/server-state.json, so a relaunch continues it. Stops on SIGTERM, Ctrl+C, or (with
// --exit-on-stdin-close) when standard input reaches end of file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace GameServer
{
	public static class Program
	{
		// A 1x1 transparent PNG, answered for every image URL the server hands out.
		static readonly byte[] Png = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		public static int Main(string[] args)
		{
			int port = 0;
			bool exitOnStdinClose = false;
			string file = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
				else if (args[i] == "--data" && i + 1 < args.Length) file = Path.Combine(args[++i], "server-state.json");
				else if (args[i] == "--exit-on-stdin-close") exitOnStdinClose = true;
				else if (int.TryParse(args[i], out int p)) port = p;
			}
			if (port <= 0)
			{
				Console.Error.WriteLine("usage: GameServer <port> | --port <port> [--data <folder>] [--exit-on-stdin-close]");
				return 2;
			}

			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();

			var server = new Server(State.Load(file), "http://127.0.0.1:" + port);
			var stop = new ManualResetEventSlim();
			using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); });
			using var intr = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.Set(); });
			if (exitOnStdinClose)
				new Thread(() => { try { while (Console.In.ReadLine() != null) { } } catch (IOException) { } stop.Set(); }) { IsBackground = true }.Start();

			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = listener.GetContext(); }
					catch (Exception) { break; }
					ThreadPool.QueueUserWorkItem(_ => Serve(server, ctx));
				}
			}) { IsBackground = true }.Start();

			Console.WriteLine("listening on http://127.0.0.1:" + port);
			Console.Out.Flush();
			stop.Wait();
			listener.Close();
			return 0;
		}

		static void Serve(Server server, HttpListenerContext ctx)
		{
			try
			{
				var req = ctx.Request;
				string path = req.Url.AbsolutePath.TrimEnd('/');
				byte[] body;
				string type = "application/json";
				int status = 200;
				if (path.StartsWith("/img/") || path.StartsWith("/picture/"))
				{
					body = Png;
					type = "image/png";
				}
				else if (path == "")
				{
					body = Encoding.UTF8.GetBytes("ok");
					type = "text/plain";
				}
				else
				{
					string key = path.Substring(path.LastIndexOf('/') + 1);
					var fields = ReadFields(req);
					object answer = server.Handle(key, fields, req.HttpMethod);
					if (answer == null)
					{
						status = 404;
						answer = new Dictionary<string, object> { { "error", "unknown endpoint " + key } };
					}
					body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
				}
				ctx.Response.StatusCode = status;
				ctx.Response.ContentType = type;
				ctx.Response.ContentLength64 = body.Length;
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.OutputStream.Close();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: " + e);
				try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
			}
		}

		// Query string, then the body: form-urlencoded, multipart/form-data or a JSON object; the
		// x-authorisation-token header and an access token header are kept as fields too.
		static Dictionary<string, string> ReadFields(HttpListenerRequest req)
		{
			var f = new Dictionary<string, string>();
			foreach (string k in req.QueryString.AllKeys)
				if (k != null) f[k] = req.QueryString[k];
			string text = "";
			if (req.HasEntityBody)
				using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
			string ct = req.ContentType ?? "";
			if (ct.StartsWith("multipart/form-data"))
			{
				string boundary = "--" + ct.Substring(ct.IndexOf("boundary=") + 9).Trim('"');
				foreach (string part in text.Split(boundary))
				{
					int sep = part.IndexOf("\r\n\r\n");
					int n = part.IndexOf("name=\"");
					if (sep < 0 || n < 0 || n > sep) continue;
					string name = part.Substring(n + 6, part.IndexOf('"', n + 6) - n - 6);
					string value = part.Substring(sep + 4);
					if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);
					f[name] = value;
				}
			}
			else if (text.TrimStart().StartsWith("{"))
			{
				foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, object>>(text))
					f[kv.Key] = kv.Value == null ? "" : kv.Value.ToString();
			}
			else if (text.Length > 0)
			{
				foreach (string pair in text.Split('&'))
				{
					if (pair.Length == 0) continue;
					int eq = pair.IndexOf('=');
					string k = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
					f[k] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
				}
			}
			string token = req.Headers["access_token"] ?? req.Headers["access-token"];
			if (token != null && !f.ContainsKey("access_token")) f["access_token"] = token;
			return f;
		}
	}
}
