// Stand-in for the Unity engine (WWW, WWWForm and the shared HTTP transport): the engine can't be had here; real HTTP, to this machine only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    // One finished transfer.
    internal sealed class HttpResult
    {
        public long status;
        public string reason = "";
        public byte[] body = new byte[0];
        public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string networkError;   // set when nothing came back
    }

    // Sends on a background task; the result is handed to the caller at the start of the next frame.
    internal static class Http
    {
        static readonly HttpClient s_client = new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = true, UseCookies = false })
        { Timeout = TimeSpan.FromSeconds(60) };

        internal static void Send(string method, string url, byte[] body, IDictionary<string, string> headers, int timeoutSeconds, Action<HttpResult> done)
        {
            string target;
            try { target = Target(url); }
            catch (Exception e)
            {
                done(new HttpResult { networkError = e.Message });
                return;
            }
            Task<HttpResult> task = target.StartsWith("file://", StringComparison.Ordinal)
                ? Task.Run(() => ReadFile(target))
                : Task.Run(() => Transfer(method, target, body, headers, timeoutSeconds));
            Engine.AddTransfer(task, done);
        }

        // file paths and file:// URLs are read from disk; http(s) goes through EngineHost.RedirectUrl.
        static string Target(string url)
        {
            if (string.IsNullOrEmpty(url)) throw new ArgumentException("empty URL");
            if (url.StartsWith("jar:", StringComparison.Ordinal)) url = url.Substring(4);
            if (url.StartsWith("/", StringComparison.Ordinal) || (url.Length > 2 && url[1] == ':' && (url[2] == '\\' || url[2] == '/')))
                return "file://" + url;
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                return "file://" + new Uri(url).LocalPath;
            Uri u;
            if (!Uri.TryCreate(url, UriKind.Absolute, out u) || (u.Scheme != "http" && u.Scheme != "https"))
                throw new ArgumentException("unsupported URL: " + url);
            string redirected = EngineHost.RedirectUrl(url);
            Uri r = new Uri(redirected);
            if (!r.IsLoopback) throw new InvalidOperationException("no network here: " + r.Host + " is not this machine");
            return redirected;
        }

        static HttpResult ReadFile(string target)
        {
            string path = target.Substring("file://".Length);
            HttpResult r = new HttpResult();
            if (!File.Exists(path)) { r.networkError = "Couldn't open file " + path; return r; }
            r.status = 200; r.reason = "OK";
            r.body = File.ReadAllBytes(path);
            return r;
        }

        static HttpResult Transfer(string method, string url, byte[] body, IDictionary<string, string> headers, int timeoutSeconds)
        {
            HttpResult r = new HttpResult();
            try
            {
                using (HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), url))
                {
                    string contentType = null;
                    if (headers != null)
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { contentType = h.Value; continue; }
                            if (string.Equals(h.Key, "Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                            req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    if (body != null)
                    {
                        req.Content = new ByteArrayContent(body);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                    }
                    using (CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60)))
                    using (HttpResponseMessage resp = s_client.SendAsync(req, cts.Token).GetAwaiter().GetResult())
                    {
                        r.status = (long)resp.StatusCode;
                        r.reason = resp.ReasonPhrase ?? "";
                        r.body = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        r.headers["STATUS"] = "HTTP/1.1 " + r.status + " " + r.reason;
                    }
                }
            }
            catch (OperationCanceledException) { r.networkError = "Request timeout"; }
            catch (Exception e) { r.networkError = "Cannot connect to destination host: " + (e.InnerException ?? e).Message; }
            return r;
        }
    }

    public sealed class WWWForm
    {
        readonly List<string> m_names = new List<string>();
        readonly List<byte[]> m_values = new List<byte[]>();
        readonly List<string> m_fileNames = new List<string>();
        readonly List<string> m_types = new List<string>();
        readonly string m_boundary = "----form" + Guid.NewGuid().ToString("N").Substring(0, 24);
        bool m_containsFiles;

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e)
        {
            m_names.Add(fieldName); m_values.Add(e.GetBytes(value ?? "")); m_fileNames.Add(null); m_types.Add("text/plain; charset=\"" + e.WebName + "\"");
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_containsFiles = true;
            m_names.Add(fieldName); m_values.Add(contents ?? new byte[0]);
            m_fileNames.Add(fileName ?? fieldName + ".dat"); m_types.Add(mimeType ?? "application/octet-stream");
        }

        // As in the engine, every read gives a new dictionary.
        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = m_containsFiles ? "multipart/form-data; boundary=\"" + m_boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                if (!m_containsFiles)
                {
                    for (int i = 0; i < m_names.Count; i++)
                    {
                        if (i > 0) ms.WriteByte((byte)'&');
                        Write(ms, WWW.EscapeURL(m_names[i]) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(m_values[i])));
                    }
                    return ms.ToArray();
                }
                for (int i = 0; i < m_names.Count; i++)
                {
                    Write(ms, "--" + m_boundary + "\r\n");
                    Write(ms, "Content-Type: " + m_types[i] + "\r\n");
                    Write(ms, "Content-disposition: form-data; name=\"" + m_names[i] + "\"" + (m_fileNames[i] != null ? "; filename=\"" + m_fileNames[i] + "\"" : "") + "\r\n\r\n");
                    ms.Write(m_values[i], 0, m_values[i].Length);
                    Write(ms, "\r\n");
                }
                Write(ms, "--" + m_boundary + "--\r\n");
                return ms.ToArray();
            }
        }

        static void Write(MemoryStream ms, string s) { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
    }

    public class WWW : IDisposable
    {
        readonly string m_url;
        HttpResult m_result;
        bool m_done;
        bool m_disposed;
        bool m_wantBundle;
        AssetBundle m_bundle;
        Texture2D m_texture;

        public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
        public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDict(headers)) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_url = url;
            Http.Send(postData == null ? "GET" : "POST", url, postData, headers, 0, Complete);
        }

        static Dictionary<string, string> ToDict(Hashtable h)
        {
            if (h == null) return null;
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (DictionaryEntry e in h) d[e.Key.ToString()] = e.Value == null ? "" : e.Value.ToString();
            return d;
        }

        void Complete(HttpResult r) { m_result = r; m_done = true; }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return LoadFromCacheOrDownload(url, version, 0u); }
        /// <summary>
        /// The version and crc are ignored and nothing is cached, so each call downloads again;
        /// Unity keeps the bundle in its cache under that version and loads it from there on later
        /// calls with the same version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            WWW w = new WWW(url);
            w.m_wantBundle = true;
            return w;
        }

        public string url { get { return m_url; } }
        public bool isDone { get { return m_done; } }
        /// <summary>
        /// Only 0 or 1 in this stub, where Unity reports the fraction done so far while the
        /// transfer is still running.
        /// </summary>
        public float progress { get { return m_done ? 1f : 0f; } }
        public float uploadProgress { get { return m_done ? 1f : 0f; } }
        /// <summary>
        /// Stays 0 until the transfer has finished, where Unity counts the bytes as they arrive.
        /// </summary>
        public int bytesDownloaded { get { return m_done && m_result.body != null ? m_result.body.Length : 0; } }
        public int size { get { return bytesDownloaded; } }

        public string error
        {
            get
            {
                if (!m_done) return null;
                if (m_result.networkError != null) return m_result.networkError;
                if (m_result.status >= 400) return m_result.status + " " + m_result.reason;
                return null;
            }
        }

        public byte[] bytes { get { return m_done && m_result.body != null ? m_result.body : new byte[0]; } }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, start, b.Length - start);
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return m_done ? new Dictionary<string, string>(m_result.headers) : new Dictionary<string, string>(); }
        }

        public Texture2D texture
        {
            get
            {
                if (m_texture == null) { m_texture = new Texture2D(2, 2); m_texture.LoadImage(bytes); }
                return m_texture;
            }
        }
        /// <summary>
        /// Gives the same readable texture as texture, where Unity gives a texture whose pixel data
        /// is not kept readable from scripts.
        /// </summary>
        public Texture2D textureNonReadable { get { return texture; } }
        public void LoadImageIntoTexture(Texture2D tex) { if (tex != null) tex.LoadImage(bytes); }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_bundle == null && m_done && error == null)
                {
                    m_bundle = AssetBundle.LoadFromMemory(bytes);
                    if (m_bundle != null) m_bundle.name = Path.GetFileNameWithoutExtension(new Uri(m_url).AbsolutePath);
                }
                return m_bundle;
            }
        }

        /// <summary>
        /// Only sets a flag, so the transfer keeps running and Complete still stores its result;
        /// Unity's Dispose aborts a download that is still in progress.
        /// </summary>
        public void Dispose() { m_disposed = true; }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            StringBuilder sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            return e.GetString(WebUtility.UrlDecodeToBytes(Encoding.ASCII.GetBytes(s), 0, Encoding.ASCII.GetByteCount(s)));
        }
    }
}
