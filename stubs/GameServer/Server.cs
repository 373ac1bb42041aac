// Stand-in for the game's server and its file hosts: a small HTTP server on 127.0.0.1 that answers
// the client's packets (GET /?data=b0,b1,...), the patch files, the server-state XML and the notices.
// Requests may come in proxy form (absolute URI), so they are routed by path alone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public partial class Server : IDisposable
	{
		TcpListener m_pListener;
		Thread m_pThread;
		int m_iPort;
		Dictionary<int, Action<PacketIn, PacketOut>> m_pHandlers = new Dictionary<int, Action<PacketIn, PacketOut>>();

		public State State = new State();
		public string ServerStatus = "on";
		public string StartTime = "2000-01-01 00:00:00", EndTime = "2000-01-01 00:00:00";
		// The notice list the client shows (notice.xml rows: image file, link).
		public List<string[]> Notices = new List<string[]> { new[] { "notice1.png", "http://patch.example/" } };
		public string EdayNotice = "Event;eday.png";
		// Where the state is kept between runs (null: memory only); written after each packet.
		public string StateFile;
		static readonly System.Text.Json.JsonSerializerOptions s_pJson = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };

		public Server(int port = 0)
		{
			m_iPort = port;
			State.LoadTablesIfFound();
			RegisterAccount();
			RegisterCare();
			RegisterSocial();
		}

		public int Port { get { return m_iPort; } }
		public string Url { get { return "http://127.0.0.1:" + m_iPort + "/"; } }

		public void Start()
		{
			m_pListener = new TcpListener(IPAddress.Loopback, m_iPort);
			m_pListener.Start();
			m_iPort = ((IPEndPoint)m_pListener.LocalEndpoint).Port;
			m_pThread = new Thread(Accept) { IsBackground = true };
			m_pThread.Start();
		}

		public void Stop()
		{
			if (m_pListener != null) m_pListener.Stop();
			m_pListener = null;
		}

		public void Dispose() { Stop(); }

		void Accept()
		{
			var l = m_pListener;
			try
			{
				while (true)
				{
					var c = l.AcceptTcpClient();
					ThreadPool.QueueUserWorkItem(_ => Serve(c));
				}
			}
			catch (Exception) { }	// stopped
		}

		void Serve(TcpClient c)
		{
			using (c)
			{
				try
				{
					var s = c.GetStream();
					var head = new List<byte>();
					while (head.Count < 65536)
					{
						int b = s.ReadByte();
						if (b < 0) return;
						head.Add((byte)b);
						int n = head.Count;
						if (n >= 4 && head[n - 4] == '\r' && head[n - 3] == '\n' && head[n - 2] == '\r' && head[n - 1] == '\n') break;
					}
					var line = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n")[0].Split(' ');
					string type;
					int status = 200;
					byte[] body = Route(line.Length > 1 ? line[1] : "/", out type);
					if (body == null) { status = 404; body = new byte[0]; type = "text/plain"; }
					var hdr = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + type
						+ "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
					var all = Encoding.ASCII.GetBytes(hdr).Concat(body).ToArray();
					s.Write(all, 0, all.Length);
					s.Flush();
				}
				catch (Exception e) { Console.Error.WriteLine(e); }
			}
		}

		byte[] Route(string target, out string type)
		{
			if (!target.StartsWith("/")) target = new Uri(target).PathAndQuery;	// proxy form
			int q = target.IndexOf('?');
			string path = q < 0 ? target : target.Substring(0, q), query = q < 0 ? "" : target.Substring(q + 1);
			type = "text/plain";
			if (path == "/" || query.Contains("data="))
			{
				type = "application/octet-stream";
				var data = Uri.UnescapeDataString(query.Split('&').First(p => p.StartsWith("data=")).Substring(5));
				return Packet(data.Split(',').Where(x => x.Length > 0).Select(x => (byte)int.Parse(x)).ToArray());
			}
			if (path == "/serverstate.xml")
				return Encoding.ASCII.GetBytes("<Response><_startTime>" + StartTime + "</_startTime><_endTime>" + EndTime
					+ "</_endTime><_serverStatus>" + ServerStatus + "</_serverStatus></Response>");
			if (path == "/notice/notice.xml")
				return Encoding.UTF8.GetBytes("<notice>" + string.Concat(Notices.Select(n => "<row><img_url>" + n[0]
					+ "</img_url><move_url>" + n[1] + "</move_url></row>")) + "</notice>");
			if (path == "/notice/edaynotice.txt")
				return Encoding.UTF8.GetBytes(EdayNotice);
			if (path.StartsWith("/notice/"))
			{
				type = "image/png";
				return Png;
			}
			if (path == "/game/android/patchInfo.txt")
				return Encoding.ASCII.GetBytes(string.Concat(Bundles().Select(b => b + ",1," + (Bundle(b).Length / 1024 + 1) + "\n")));
			if (path.StartsWith("/game/android/") && Bundles().Contains(path.Substring(14)))
			{
				type = "application/octet-stream";
				return Bundle(path.Substring(14));
			}
			return null;
		}

		// A 1x1 PNG for the notice images.
		static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

		// The patch bundles ship as embedded resources "bundles/<file>/<asset path>" (from the bundles folder).
		static IEnumerable<string> Bundles()
		{
			return typeof(Server).Assembly.GetManifestResourceNames().Where(n => n.StartsWith("bundles/"))
				.Select(n => n.Split('/')[1]).Distinct().OrderBy(n => n, StringComparer.Ordinal);
		}

		// A bundle is a ZIP whose entries are its asset paths.
		static byte[] Bundle(string file)
		{
			var asm = typeof(Server).Assembly;
			var ms = new MemoryStream();
			using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
			{
				foreach (var n in asm.GetManifestResourceNames().Where(n => n.StartsWith("bundles/" + file + "/")))
				{
					using (var src = asm.GetManifestResourceStream(n))
					using (var dst = zip.CreateEntry(n.Substring(9 + file.Length)).Open())
						src.CopyTo(dst);
				}
			}
			return ms.ToArray();
		}

		// One packet: i16 size, u8 group, u8 msg, body -> the reply packet (msg + 1).
		public byte[] Packet(byte[] req)
		{
			if (req.Length < 4) return new PacketOut().I32(1).ToPacket(1, 1);
			byte group = req[2], msg = req[3];
			var o = new PacketOut();
			Action<PacketIn, PacketOut> h;
			lock (State)
			{
				if (m_pHandlers.TryGetValue(group * 256 + msg, out h)) h(new PacketIn(req, 4), o);
				else o.I32(1);
				if (StateFile != null) File.WriteAllText(StateFile, System.Text.Json.JsonSerializer.Serialize(State, s_pJson));
			}
			return o.ToPacket(group, (byte)(msg + 1));
		}

		void On(int group, int msg, Action<PacketIn, PacketOut> h) { m_pHandlers[group * 256 + msg] = h; }

		public static void Main(string[] args)
		{
			int port = 18080;
			var env = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (args.Length > 0) port = int.Parse(args[0]);
			else if (!string.IsNullOrEmpty(env)) port = int.Parse(env);
			var s = new Server(port);
			if (args.Length > 1)
			{
				s.StateFile = args[1];
				if (File.Exists(s.StateFile)) s.State = System.Text.Json.JsonSerializer.Deserialize<State>(File.ReadAllText(s.StateFile), s_pJson);
				s.State.LoadTablesIfFound();	// the tables as they are now
			}
			s.Start();
			Console.WriteLine("listening on " + s.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
