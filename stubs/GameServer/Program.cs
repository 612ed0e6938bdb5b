// Stand-in for the game's server: HTTP on 127.0.0.1 only, the client's transport (msgpack+zlib+URL-safe Base64, or form/JSON) and the header envelope.
using System.Buffers;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json;
using MessagePack;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

/// <summary>
/// Serves each request in a fixed order of lookups: MapCsv, then DungeonRooms, then Api.File for
/// any path holding "resources/" or whose "area/action" route (the last two segments) Api.Known
/// rejects, answering 404 when Api.File has nothing. Other paths are Api calls: a request with a
/// "param" field is read as URL-safe Base64, then zlib, then msgpack, and answered the same way;
/// one without it is read as form fields and answered as JSON. Api.File and Api.Call run under one
/// lock, so requests reach Api one at a time. A request that cannot be decoded is still answered,
/// with Api.Call's error reply.
/// </summary>
static class Program
{
    static readonly object Lock = new();

    static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        string data = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data.json");
        Api.Load(File.ReadAllText(data));
        var b = WebApplication.CreateEmptyBuilder(new WebApplicationOptions());
        b.WebHost.UseKestrelCore().ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
        var app = b.Build();
        app.Run(Handle);
        try { app.StartAsync().Wait(); }
        catch (Exception e) { Console.Error.WriteLine($"game server stand-in: cannot listen on 127.0.0.1:{port}: {e.GetBaseException().Message}"); return 1; }
        var url = app.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.Server.IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
        Console.WriteLine($"game server stand-in listening on {url.TrimEnd('/')}/");
        Console.Out.Flush();
        // Stops on SIGTERM/Ctrl+C, or on a line "quit" on standard input.
        new Thread(() => { while (Console.ReadLine() is string l) if (l.Trim() == "quit") { app.StopAsync().Wait(); return; } }) { IsBackground = true }.Start();
        app.WaitForShutdownAsync().Wait();
        return 0;
    }

    static async Task Handle(HttpContext ctx)
    {
        var path = ctx.Request.Path.Value!.TrimStart('/');
        byte[] body;
        string type = "text/plain; charset=utf-8";
        int code = 200;
        var ri = path.IndexOf("resources/");
        if (MapCsv.File(path) is byte[] map) body = map;
        else if (DungeonRooms.File(path) is byte[] room) body = room;
        else if (ri >= 0 || !Api.Known(Route(path)))
        {
            // The resource host and the app host's pages: what the stand-in holds, else 404.
            var file = ri >= 0 ? path[ri..] : path;
            string? text;
            lock (Lock) text = Api.File(file);
            if (text == null) code = 404;
            else if (ri < 0 && !file.StartsWith("thumbnail/")) type = "text/html; charset=utf-8";
            body = Encoding.UTF8.GetBytes(text ?? "not found");
        }
        else
        {
            var form = ctx.Request.HasFormContentType ? (await ctx.Request.ReadFormAsync()).ToDictionary(k => k.Key, k => k.Value.Count > 0 ? k.Value[^1]! : "")
                : QueryHelpers.ParseQuery(await new StreamReader(ctx.Request.Body).ReadToEndAsync()).ToDictionary(k => k.Key, k => k.Value.Count > 0 ? k.Value[^1]! : "");
            bool bin = form.ContainsKey("param");
            string text;
            lock (Lock)
            {
                Dictionary<string, object?> res;
                try { res = Api.Call(Route(path), bin ? (Rec)Unpack(Unzip(FromB64(form["param"])))! : new Rec(form.ToDictionary(k => k.Key, k => (object?)k.Value)), $"http://{ctx.Request.Host}/"); }
                catch (Exception e) { res = Api.Call("", new Rec(), "", $"unreadable request: {e.Message}"); }
                text = bin ? ToB64(Zip(Pack(res))) : JsonSerializer.Serialize(res, JsonOpt);
            }
            body = Encoding.UTF8.GetBytes(text);
        }
        ctx.Response.StatusCode = code;
        ctx.Response.ContentType = type;
        ctx.Response.ContentLength = body.Length;
        await ctx.Response.Body.WriteAsync(body);
    }

    // "area/action" from the last two segments of the path (the host may carry a path of its own).
    static string Route(string path)
    {
        var s = path.Trim('/').Split('/');
        return s.Length >= 2 ? s[^2] + "/" + s[^1] : path;
    }

    static readonly JsonSerializerOptions JsonOpt = new() { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    static byte[] FromB64(string s) => Convert.FromBase64String(s.Replace('-', '+').Replace('_', '/').Replace(' ', '+'));
    static string ToB64(byte[] b) => Convert.ToBase64String(b).Replace('+', '-').Replace('/', '_');

    static byte[] Zip(byte[] b)
    {
        var ms = new MemoryStream();
        using (var z = new ZLibStream(ms, CompressionLevel.Optimal)) z.Write(b);
        return ms.ToArray();
    }

    static byte[] Unzip(byte[] b)
    {
        var ms = new MemoryStream();
        using (var z = new ZLibStream(new MemoryStream(b), CompressionMode.Decompress)) z.CopyTo(ms);
        return ms.ToArray();
    }

    static object? Unpack(byte[] b)
    {
        var r = new MessagePackReader(b);
        return Read(ref r);
    }

    static object? Read(ref MessagePackReader r)
    {
        switch (r.NextMessagePackType)
        {
            case MessagePackType.Nil: r.ReadNil(); return null;
            case MessagePackType.Boolean: return r.ReadBoolean() ? 1L : 0L;
            case MessagePackType.Integer: return r.ReadInt64();
            case MessagePackType.Float: return r.ReadDouble();
            case MessagePackType.String: return r.ReadString();
            case MessagePackType.Binary: return Encoding.UTF8.GetString(r.ReadBytes()!.Value.ToArray());
            case MessagePackType.Array:
                var n = r.ReadArrayHeader();
                var l = new List<object?>();
                for (int i = 0; i < n; i++) l.Add(Read(ref r));
                return l;
            case MessagePackType.Map:
                var m = r.ReadMapHeader();
                var d = new Rec();
                for (int i = 0; i < m; i++) { var k = Read(ref r)?.ToString() ?? ""; d[k] = Read(ref r); }
                return d;
            default: r.Skip(); return null;
        }
    }

    static byte[] Pack(object? o)
    {
        var buf = new ArrayBufferWriter<byte>();
        var w = new MessagePackWriter(buf) { OldSpec = true };
        Write(ref w, o);
        w.Flush();
        return buf.WrittenSpan.ToArray();
    }

    static void Write(ref MessagePackWriter w, object? o)
    {
        switch (o)
        {
            case null: w.WriteNil(); break;
            case string s: w.Write(s); break;
            case bool v: w.Write(v ? 1 : 0); break;
            case long v: w.Write(v); break;
            case int v: w.Write(v); break;
            case double v: if (v == Math.Floor(v) && Math.Abs(v) < 9e15) w.Write((long)v); else w.Write(v); break;
            case IDictionary<string, object?> d:
                w.WriteMapHeader(d.Count);
                foreach (var kv in d) { w.Write(kv.Key); Write(ref w, kv.Value); }
                break;
            case System.Collections.IEnumerable e:
                var l = e.Cast<object?>().ToList();
                w.WriteArrayHeader(l.Count);
                foreach (var x in l) Write(ref w, x);
                break;
            default: w.Write(o.ToString()); break;
        }
    }
}
