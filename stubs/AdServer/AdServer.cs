// Stand-in for the cross-promotion banner's ad server, not that server: serves ads.json and the blank
// placeholder images beside it on 127.0.0.1, on the port given as the first argument (8000 by default).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class AdServer {
	static void Main(string[] args) {
		int port = args.Length > 0 ? int.Parse(args[0]) : 8000;
		Start(port);
		Console.WriteLine("ad server on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	public static void Start(int port) {
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(() => {
			while (true) {
				Answer(listener.GetContext());
			}
		}) { IsBackground = true }.Start();
	}

	static void Answer(HttpListenerContext context) {
		string path = context.Request.Url.AbsolutePath, file = Path.Combine(AppContext.BaseDirectory, Path.GetFileName(path));
		byte[] body = null;
		if (path == "/get_ad_data") {
			var ads = JsonSerializer.Deserialize<JsonElement[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ads.json")));
			var other = ads.Where(ad => ad.GetProperty("title").GetString() != context.Request.QueryString["title"]);
			body = other.Any() ? JsonSerializer.SerializeToUtf8Bytes(other.First())
				: Encoding.UTF8.GetBytes("{\"v_image_name\":\"\",\"h_image_name\":\"\",\"android_url\":\"\",\"ios_url\":\"\",\"title\":\"\"}");
		} else if (path.StartsWith("/get_ad_image/") && file.EndsWith(".png") && File.Exists(file)) {
			body = File.ReadAllBytes(file);
		}
		context.Response.StatusCode = body == null ? 404 : 200;
		context.Response.OutputStream.Write(body ?? new byte[0]);
		context.Response.Close();
	}
}
