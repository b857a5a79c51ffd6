// Stand-in for the version host that CheckVersion asks (not that server's code). It answers GET
// requests for any host name from the files under www/, on a loopback port, so that a client whose
// http_proxy points here reaches it with its fixed URL unchanged.
//
//   dotnet run --project stubs/VersionHost -- COMMAND [ARG...]
// starts the server on a free port and runs COMMAND with http_proxy set to it, ending with it.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class VersionHost
{
	public static int Main(string[] args)
	{
		int port = Start(Path.Combine(AppContext.BaseDirectory, "www"));
		ProcessStartInfo start = new ProcessStartInfo(args[0]);
		for (int i = 1; i < args.Length; i++)
			start.ArgumentList.Add(args[i]);
		start.Environment["http_proxy"] = "http://127.0.0.1:" + port;
		using (Process command = Process.Start(start))
		{
			command.WaitForExit();
			return command.ExitCode;
		}
	}

	/// <summary>
	/// Serves the folder on a free loopback port in the background and returns the port.
	/// </summary>
	public static int Start(string folder)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				TcpClient client = await listener.AcceptTcpClientAsync();
				_ = Task.Run(() => Answer(client, folder));
			}
		});
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	static void Answer(TcpClient client, string folder)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine()))
			{
			}
			// A proxy request names the whole URL; only its path counts.
			string path = request.Length > 1 ? request[1] : "/";
			if (Uri.IsWellFormedUriString(path, UriKind.Absolute))
				path = new Uri(path).AbsolutePath;
			string file = Path.GetFullPath(Path.Combine(folder, path.TrimStart('/')));
			bool found = request[0] == "GET" && file.StartsWith(Path.GetFullPath(folder)) && File.Exists(file);
			byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
			byte[] head = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}
}
