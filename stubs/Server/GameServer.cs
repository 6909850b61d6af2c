// Stand-in for the game's server: an HttpListener on 127.0.0.1 at a free port. The root answers
// the examination request with the server's base URL, init_and.php serves the settings XML
// (settings.xml beside this file), and every other request is logged with its form fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServerStub
{
	public class GameServer : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();

		/// <summary>Every request but the examination, as "PATH?QUERY" then the form fields.</summary>
		public readonly List<string> Requests = new List<string>();

		public string BaseURL { get; private set; }

		/// <summary>The settings XML it serves: settings.xml, unless changed.</summary>
		public string Settings = DefaultSettings();

		public GameServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			BaseURL = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(BaseURL);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public static string DefaultSettings()
		{
			using (Stream s = typeof(GameServer).Assembly.GetManifestResourceStream("settings.xml"))
			using (var reader = new StreamReader(s))
			{
				return reader.ReadToEnd();
			}
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				string path = context.Request.Url.AbsolutePath.TrimStart('/');
				string answer = "OK";
				if (path == string.Empty)
				{
					answer = BaseURL;
				}
				else if (path == "init_and.php")
				{
					answer = Settings;
				}
				else
				{
					string form = new StreamReader(context.Request.InputStream).ReadToEnd();
					string line = path + context.Request.Url.Query + (form == string.Empty ? string.Empty : " " + WebUtility.UrlDecode(form));
					lock (Requests)
					{
						Requests.Add(line);
					}
					Console.WriteLine("Server: " + line);
				}
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
