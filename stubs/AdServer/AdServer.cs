// Stand-in for the game's remote ad server (plain stand-in, service not rebuilt): a local HTTP server on 127.0.0.1
// at a free port that answers each route with a JSON file from a folder and prints each log request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Torronor
{
	/// <summary>
	/// A route "/NAME/" (e.g. /getGameInfo/?gameId=1, GET or POST) answers the text of dir/NAME.json, an empty body
	/// when that file is missing; "{base}" in it is replaced by the base url, so ad image urls can point here.
	/// Other paths serve dir's files as they are (404 when missing). Each /addLogs/ request is printed.
	/// </summary>
	public static class AdServer
	{
		static TcpListener listener;
		static string root;
		static string baseUrl;

		/// <summary>Starts serving dir; returns the base url (no trailing slash) for HTTPClientMain.url.</summary>
		public static string Start(string dir)
		{
			Stop();
			root = Path.GetFullPath(dir);
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			baseUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
			TcpListener l = listener;
			new Thread(() => Accept(l)) { IsBackground = true }.Start();
			return baseUrl;
		}

		public static void Stop()
		{
			if (listener != null)
				listener.Stop();
			listener = null;
		}

		static void Accept(TcpListener l)
		{
			while (true)
			{
				TcpClient client;
				try { client = l.AcceptTcpClient(); }
				catch (Exception) { return; }
				Task.Run(() => Handle(client));
			}
		}

		static void Handle(TcpClient client)
		{
			using (client)
			{
				try
				{
					NetworkStream s = client.GetStream();
					s.ReadTimeout = 5000;
					// Head: bytes up to the blank line; then Content-Length bytes of body.
					List<byte> head = new List<byte>();
					while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n'
						|| head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n')
					{
						int b = s.ReadByte();
						if (b < 0) return;
						head.Add((byte)b);
					}
					string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
					int length = 0;
					foreach (string line in lines)
						if (line.StartsWith("content-length:", StringComparison.OrdinalIgnoreCase))
							length = int.Parse(line.Substring(15).Trim());
					byte[] body = new byte[length];
					for (int read = 0; read < length; )
					{
						int n = s.Read(body, read, length - read);
						if (n <= 0) return;
						read += n;
					}

					string target = lines[0].Split(' ')[1];
					int q = target.IndexOf('?');
					string path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
					string query = q < 0 ? "" : target.Substring(q + 1);
					Answer(s, path, query, Encoding.UTF8.GetString(body));
				}
				catch (Exception e)
				{
					Engine.Log("AdServer error " + e.Message);
				}
			}
		}

		static void Answer(Stream s, string path, string query, string form)
		{
			string name = path.Trim('/');
			if (path.EndsWith("/") && name.Length > 0 && name.IndexOf('/') < 0)
			{
				if (name == "addLogs")
				{
					string data = query + (query.Length > 0 && form.Length > 0 ? "&" : "") + form;
					Engine.Log("addLogs " + Uri.UnescapeDataString(data.Replace('+', ' ')));
				}
				string file = Path.Combine(root, name + ".json");
				string json = File.Exists(file) ? File.ReadAllText(file).Replace("{base}", baseUrl) : "";
				Send(s, "200 OK", "application/json", Encoding.UTF8.GetBytes(json));
				return;
			}
			string full = Path.GetFullPath(Path.Combine(root, name));
			if (full.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(full))
				Send(s, "200 OK", ContentType(full), File.ReadAllBytes(full));
			else
				Send(s, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("not found"));
		}

		static string ContentType(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png": return "image/png";
				case ".jpg": case ".jpeg": return "image/jpeg";
				case ".json": return "application/json";
				default: return "application/octet-stream";
			}
		}

		static void Send(Stream s, string status, string type, byte[] body)
		{
			string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length
				+ "\r\nConnection: close\r\n\r\n";
			byte[] h = Encoding.ASCII.GetBytes(head);
			s.Write(h, 0, h.Length);
			s.Write(body, 0, body.Length);
			s.Flush();
		}
	}
}
