// Stand-in for the cross-promotion web server: on loopback only, a blank PNG icon at /icon?app=... and a small page at /?app=...
// It answers proxy-style requests (absolute URLs) too, so a run reaches it with http_proxy=http://127.0.0.1:PORT.
// Usage: dotnet run --project stubs/PromoServer -- [PORT]   (default 8642)
using System;
using System.Net;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class PromoServer
{
	// A 1x1 transparent PNG.
	static readonly byte[] Icon = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

	// Requests received so far (the tests count them).
	public static int Requests;

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
		WebApplication app = Start(port);
		Console.WriteLine("Promotion server on 127.0.0.1:" + port + "; point http_proxy=http://127.0.0.1:" + port + " at it (Ctrl+C stops it)");
		app.WaitForShutdown();
	}

	public static WebApplication Start(int port)
	{
		WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
		builder.Logging.ClearProviders();
		builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
		WebApplication app = builder.Build();
		app.Use((HttpContext c, RequestDelegate next) => { Interlocked.Increment(ref Requests); Console.WriteLine(c.Request.Method + " " + c.Request.Path + c.Request.QueryString); return next(c); });
		app.MapGet("/icon", (HttpContext c) => Results.Bytes(Icon, "image/png"));
		app.MapGet("/", (HttpContext c) => Results.Content("<html><head><title>" + c.Request.Query["app"] + "</title></head><body>More games</body></html>", "text/html"));
		app.Start();
		return app;
	}
}
