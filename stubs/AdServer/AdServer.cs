// Stand-in for the house-ad server that houseadnew asks for banners (ads.example). A plain HTTP server on
// 127.0.0.1 that the start sets as the game's HTTP proxy, so it answers the game's requests for that host.
// It hands out its ads in turn: a banner request answers "ad<n>-vg-<click address>-vg-<image address>",
// the click address with givelink=1 answers the ad's link, and the image is a blank 1x1 PNG placeholder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public static class AdServer
{
	static readonly string[] links = { "http://ads.example/apps/ambulance", "http://ads.example/apps/parking" };
	static readonly byte[] blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg==");
	static int served;

	public static void Main(string[] args)
	{
		Console.WriteLine("ad server on 127.0.0.1:" + Start(args.Length > 0 ? int.Parse(args[0]) : 0));
		Thread.Sleep(Timeout.Infinite);
	}

	// Listens on 127.0.0.1 only; port 0 takes a free one. Returns the port.
	public static int Start(int port)
	{
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(() =>
		{
			while (true)
				using (TcpClient client = listener.AcceptTcpClient())
					try { Serve(client.GetStream()); }
					catch (Exception e) { Console.WriteLine("ad server: " + e.Message); }
		}) { IsBackground = true }.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	// A proxied request names the whole address; a direct one only the path.
	static void Serve(Stream stream)
	{
		var reader = new StreamReader(stream);
		string line = reader.ReadLine();
		if (string.IsNullOrWhiteSpace(line)) return; // the start's readiness probe
		string[] request = line.Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		var uri = new Uri(new Uri("http://ads.example/"), request[1]);
		var query = HttpUtility.ParseQueryString(uri.Query);
		string status = "200 OK", type = "text/plain";
		byte[] body;
		if (uri.AbsolutePath == "/md.request.php")
		{
			int ad = served++ % links.Length;
			body = Encoding.UTF8.GetBytes("ad" + ad + "-vg-http://ads.example/click.php?ad=" + ad + "-vg-http://ads.example/banner.png");
		}
		else if (uri.AbsolutePath == "/click.php" && query["givelink"] == "1" && int.TryParse(query["ad"], out int ad) && ad >= 0 && ad < links.Length)
			body = Encoding.UTF8.GetBytes(links[ad]);
		else if (uri.AbsolutePath == "/banner.png")
		{
			body = blank;
			type = "image/png";
		}
		else
		{
			status = "404 Not Found";
			body = Encoding.UTF8.GetBytes("not found");
		}
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(body, 0, body.Length);
	}
}
