// Stand-in for the game's servers: a small HTTP server bound to 127.0.0.1. The game reaches it through
// the HTTP_PROXY setting, so requests for the game's own hosts arrive here with their paths and queries.
// save.php keeps the support uploads per upload date, file and index and hands a save back by its
// inquiry code (the upload's date); regist.php always refuses, as a registration stand-in must.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StubServer
{
	public class StubServer
	{
		private TcpListener listener_;
		private Thread thread_;
		// date -> file -> index -> body
		private readonly Dictionary<string, Dictionary<string, SortedDictionary<int, byte[]>>> uploads_ = new Dictionary<string, Dictionary<string, SortedDictionary<int, byte[]>>>();
		private string lastSaveDate_;

		public int Port { get { return ((IPEndPoint)listener_.LocalEndpoint).Port; } }

		public void Start(int port)
		{
			listener_ = new TcpListener(IPAddress.Loopback, port);
			listener_.Start();
			thread_ = new Thread(Serve) { IsBackground = true };
			thread_.Start();
		}

		public void Stop()
		{
			listener_.Stop();
		}

		/// <summary>The stored body of one file of an upload, its parts joined in index order; null when none.</summary>
		public byte[] GetUpload(string date, string file)
		{
			lock (uploads_)
			{
				Dictionary<string, SortedDictionary<int, byte[]>> files;
				SortedDictionary<int, byte[]> parts;
				if (date == null || !uploads_.TryGetValue(date, out files) || !files.TryGetValue(file, out parts))
				{
					return null;
				}
				MemoryStream all = new MemoryStream();
				foreach (byte[] part in parts.Values)
				{
					all.Write(part, 0, part.Length);
				}
				return all.ToArray();
			}
		}

		public string LastSaveDate { get { lock (uploads_) { return lastSaveDate_; } } }

		private void Serve()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener_.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				using (client)
				{
					try
					{
						Handle(client.GetStream());
					}
					catch (IOException)
					{
					}
				}
			}
		}

		private void Handle(NetworkStream stream)
		{
			string requestLine = ReadLine(stream);
			int length = 0;
			string line;
			while ((line = ReadLine(stream)) != null && line.Length > 0)
			{
				if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
				{
					length = int.Parse(line.Substring(15).Trim());
				}
			}
			byte[] body = new byte[length];
			for (int read = 0; read < length;)
			{
				int n = stream.Read(body, read, length - read);
				if (n <= 0) break;
				read += n;
			}
			string[] parts = requestLine.Split(' ');
			string target = parts[1];
			// A proxied request names the whole URL; a direct one only the path.
			Uri uri = target.StartsWith("http") ? new Uri(target) : new Uri("http://localhost" + target);
			int status = 200;
			byte[] answer;
			if (uri.AbsolutePath.EndsWith("/save.php"))
			{
				answer = Save(Query(uri.Query), body);
			}
			else
			{
				// regist.php and anything else: refused.
				status = 403;
				answer = Encoding.UTF8.GetBytes("refused");
			}
			string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Forbidden") + "\r\nContent-Type: application/octet-stream\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes(head);
			stream.Write(headBytes, 0, headBytes.Length);
			stream.Write(answer, 0, answer.Length);
			stream.Flush();
		}

		private byte[] Save(Dictionary<string, string> q, byte[] body)
		{
			string load;
			if (!q.TryGetValue("load", out load))
			{
				string date = q["date"].Trim('(', ')');
				lock (uploads_)
				{
					Dictionary<string, SortedDictionary<int, byte[]>> files;
					if (!uploads_.TryGetValue(date, out files))
					{
						uploads_[date] = files = new Dictionary<string, SortedDictionary<int, byte[]>>();
					}
					SortedDictionary<int, byte[]> parts;
					if (!files.TryGetValue(q["file"], out parts))
					{
						files[q["file"]] = parts = new SortedDictionary<int, byte[]>();
					}
					parts[int.Parse(q["index"])] = body;
					if (q["file"] == "save")
					{
						lastSaveDate_ = date;
					}
				}
				return Encoding.UTF8.GetBytes("OK");
			}
			// "save.bin" is the newest upload; "<date>.bin" the upload of that date.
			string code = load.Substring(0, load.Length - ".bin".Length);
			byte[] data = GetUpload(code == "save" ? LastSaveDate : code, "save");
			if (data == null)
			{
				return Encoding.UTF8.GetBytes("NG\n-200\nno such data");
			}
			if (q.ContainsKey("size"))
			{
				return Encoding.UTF8.GetBytes(data.Length.ToString());
			}
			int pos = int.Parse(q["pos"]);
			int len = Math.Min(int.Parse(q["len"]), data.Length - pos);
			byte[] chunk = new byte[len];
			Array.Copy(data, pos, chunk, 0, len);
			return chunk;
		}

		private static Dictionary<string, string> Query(string query)
		{
			Dictionary<string, string> q = new Dictionary<string, string>();
			foreach (string pair in query.TrimStart('?').Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0)
				{
					q[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
				}
			}
			return q;
		}

		private static string ReadLine(Stream stream)
		{
			StringBuilder sb = new StringBuilder();
			int c;
			while ((c = stream.ReadByte()) != -1 && c != '\n')
			{
				if (c != '\r') sb.Append((char)c);
			}
			return c == -1 && sb.Length == 0 ? null : sb.ToString();
		}
	}
}
