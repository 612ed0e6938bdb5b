// Stand-in for the UniWeb HTTP client plug-in (namespace HTTP: Request, Response): real HTTP over HttpClient, asynchronous, the caller polls isDone; every URL goes through UnityEngine.EngineHost.RedirectUrl first.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using UnityEngine;

namespace HTTP
{
	public class Response
	{
		public int status;
		/// <summary>Response and content headers by name (any case).</summary>
		public readonly Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
		public byte[] Bytes;

		/// <summary>The body as UTF-8 text.</summary>
		public string Text { get { return Bytes == null ? null : Encoding.UTF8.GetString(Bytes); } }
	}

	public class Request
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.None, UseCookies = false });

		readonly string method = "GET";
		readonly string uri;
		readonly byte[] bytes;
		readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		/// <summary>Ask for a gzip body (decoded on arrival).</summary>
		public bool acceptGzip = true;

		volatile bool done;
		volatile Response resp;
		volatile Exception error;

		public bool isDone { get { return done; } set { done = value; } }
		public Response response { get { return resp; } }
		public Exception exception { get { return error; } }

		public Request() { }

		public Request(string method, string uri)
		{
			this.method = method;
			this.uri = uri;
		}

		/// <summary>The form gives the body (form.data) and its headers (Content-Type...).</summary>
		public Request(string method, string uri, WWWForm form) : this(method, uri)
		{
			if (form == null) return;
			bytes = form.data;
			var fh = form.headers;
			if (fh != null) foreach (var kv in fh) headers[kv.Key] = kv.Value;
		}

		/// <summary>Starts the request; isDone turns true when the response (or an exception) is there.</summary>
		public void Send()
		{
			done = false;
			resp = null;
			error = null;
			string url;
			try
			{
				url = EngineHost.RedirectUrl(uri);
			}
			catch (Exception e)
			{
				error = e;
				done = true;
				return;
			}
			EngineHost.WaitBeforeNextFrame(System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					using (var msg = new HttpRequestMessage(new HttpMethod(method), url))
					{
						bool withBody = bytes != null && method != "GET" && method != "HEAD";
						if (withBody) msg.Content = new ByteArrayContent(bytes);
						foreach (var kv in headers)
						{
							if (kv.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
							{
								if (withBody) msg.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
							}
							else msg.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
						}
						if (acceptGzip) msg.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
						using (var r = await client.SendAsync(msg).ConfigureAwait(false))
						{
							var res = new Response();
							res.status = (int)r.StatusCode;
							byte[] body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
							AddHeaders(res, r.Headers);
							AddHeaders(res, r.Content.Headers);
							List<string> enc;
							if (res.headers.TryGetValue("Content-Encoding", out enc) && enc.Contains("gzip"))
								body = Gunzip(body);
							res.Bytes = body;
							resp = res;
						}
					}
				}
				catch (Exception e)
				{
					error = e;
				}
				done = true;
			}));
		}

		static void AddHeaders(Response res, HttpHeaders h)
		{
			foreach (var kv in h)
			{
				List<string> l;
				if (!res.headers.TryGetValue(kv.Key, out l)) res.headers[kv.Key] = l = new List<string>();
				l.AddRange(kv.Value);
			}
		}

		static byte[] Gunzip(byte[] data)
		{
			using (var src = new System.IO.MemoryStream(data))
			using (var gz = new System.IO.Compression.GZipStream(src, System.IO.Compression.CompressionMode.Decompress))
			using (var dst = new System.IO.MemoryStream())
			{
				gz.CopyTo(dst);
				return dst.ToArray();
			}
		}
	}
}
