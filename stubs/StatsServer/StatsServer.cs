// Stand-in for the game's statistics server (not the real one): listens on 127.0.0.1 only, prints the
// fields of each posted form and answers with a short text made from what it received.
// dotnet run --project stubs/StatsServer -- PORT
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public static class StatsServer
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		HttpListener listener = Start(port, Console.WriteLine);
		Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
		Task.Delay(-1).Wait();
		listener.Stop();
	}

	public static HttpListener Start(int port, Action<string> print)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				Answer(context, print);
			}
		});
		return listener;
	}

	static void Answer(HttpListenerContext context, Action<string> print)
	{
		string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
		var fields = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
			.Select(pair => pair.Split('=', 2))
			.Select(kv => (name: WebUtility.UrlDecode(kv[0]), value: kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : string.Empty))
			.ToList();
		print(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
		foreach (var (name, value) in fields)
			print("  " + name + " = " + value);
		string Field(string name) => fields.FirstOrDefault(f => f.name == name).value ?? "?";
		string answer = context.Request.HttpMethod != "POST" ? "POST a form"
			: "recibido " + Field("escena") + " " + Field("nivel") + ": " + Field("puntaje") + " puntos, " + Field("estrellas") + " estrellas";
		byte[] bytes = Encoding.UTF8.GetBytes(answer);
		context.Response.StatusCode = context.Request.HttpMethod == "POST" ? 200 : 405;
		context.Response.ContentType = "text/plain; charset=utf-8";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
