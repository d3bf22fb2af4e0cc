// Stand-in for the game's servers (config.example, promo.example, pns.example): one small HTTP
// server on 127.0.0.1, reached through the http_proxy setting (absolute or origin-form requests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class GameServers
{
	// What GET /games/init answers.
	public static int InterstitialFreq = 3;
	public static string ClickUrl = "http://promo.example/click";
	public static bool HasPromo = true, Fail;
	public const string ImageUrl = "http://promo.example/promo.png";
	// Requests seen, as "GET host/path?query", and the bodies plus queries POSTed to /android_devices/add.
	public static List<string> Requests = new List<string>();
	public static List<Dictionary<string, string>> Registrations = new List<Dictionary<string, string>>();
	static Dictionary<string, int> hits = new Dictionary<string, int>();

	static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR42mP4DwABAQEAHLCMmQAAAABJRU5ErkJggg==");

	// Kept outside static fields so the server outlives the per-test reset.
	public static int Port { get { return AppDomain.CurrentDomain.GetData("GameServers.Port") as int? ?? 0; } }

	public static int Hits(string path) { lock (hits) return hits.TryGetValue(path, out int n) ? n : 0; }

	public static void Start()
	{
		lock (AppDomain.CurrentDomain)
		{
			if (Port == 0)
			{
				var l = new TcpListener(IPAddress.Loopback, 0);
				l.Start();
				AppDomain.CurrentDomain.SetData("GameServers.Port", ((IPEndPoint)l.LocalEndpoint).Port);
				new Thread(() => { while (true) { var c = l.AcceptTcpClient(); Task.Run(() => Serve(c)); } }) { IsBackground = true }.Start();
			}
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
		}
	}

	static void Serve(TcpClient c)
	{
		using (c)
		try
		{
			var s = c.GetStream();
			string[] line = ReadLine(s).Split(' ');
			string host = "localhost", h;
			int length = 0;
			while ((h = ReadLine(s)) != "")
			{
				int i = h.IndexOf(':');
				string k = h.Substring(0, i).Trim().ToLowerInvariant(), v = h.Substring(i + 1).Trim();
				if (k == "host") host = v;
				if (k == "content-length") length = int.Parse(v);
			}
			var body = new byte[length];
			for (int n = 0; n < length;) n += s.Read(body, n, length - n);
			var url = new Uri(line[1].StartsWith("/") ? "http://" + host + line[1] : line[1]);
			lock (hits)
			{
				Requests.Add(line[0] + " " + url.Host + url.PathAndQuery);
				hits[url.AbsolutePath] = Hits(url.AbsolutePath) + 1;
			}
			int code = 200;
			string type = "application/json";
			byte[] answer = new byte[0];
			if (line[0] == "GET" && url.AbsolutePath == "/games/init")
			{
				if (Fail) code = 500;
				else answer = Encoding.UTF8.GetBytes("{\"result\": {\"interstitial_freq \": " + InterstitialFreq + (HasPromo
					? ", \"ingame_promo\": {\"image_url\": \"" + ImageUrl + "\", \"click_url\": \"" + ClickUrl + "\"}" : "") + "}}");
			}
			else if (line[0] == "GET" && url.AbsoluteUri == ImageUrl) { type = "image/png"; answer = Png; }
			else if (line[0] == "POST" && url.AbsolutePath == "/android_devices/add")
			{
				var r = new Dictionary<string, string>();
				foreach (var q in (url.Query + "&" + Encoding.UTF8.GetString(body)).Split('&', '?'))
					if (q.Contains("=")) r[Uri.UnescapeDataString(q.Split('=')[0])] = Uri.UnescapeDataString(q.Substring(q.IndexOf('=') + 1));
				lock (hits) Registrations.Add(r);
			}
			else code = 404;
			var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + code + (code == 200 ? " OK" : code == 404 ? " Not Found" : " Internal Server Error")
				+ "\r\nContent-Type: " + type + "\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
			s.Write(head, 0, head.Length);
			s.Write(answer, 0, answer.Length);
		}
		catch (Exception) { }
	}

	static string ReadLine(Stream s)
	{
		var b = new StringBuilder();
		for (int ch; (ch = s.ReadByte()) != '\n';)
		{
			if (ch < 0) throw new EndOfStreamException();
			if (ch != '\r') b.Append((char)ch);
		}
		return b.ToString();
	}
}
