// Stand-in for the Unity engine (UnityEngine.Networking.UnityWebRequest): the engine can't be had here; real HTTP, to this machine only.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] m_data;
        public byte[] data { get { return m_data; } }
        public string text
        {
            get
            {
                if (m_data == null) return null;
                int start = m_data.Length >= 3 && m_data[0] == 0xEF && m_data[1] == 0xBB && m_data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_data, start, m_data.Length - start);
            }
        }
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler : IDisposable
    {
        internal byte[] m_data;
        public byte[] data { get { return m_data; } }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_data = data; }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbDELETE = "DELETE", kHttpVerbHEAD = "HEAD";

        readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();
        HttpResult m_result;
        UnityWebRequestAsyncOperation m_op;

        public UnityWebRequest() { method = "GET"; }
        public UnityWebRequest(string url) : this() { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public int timeout { get; set; }
        public bool chunkedTransfer { get; set; }
        public bool useHttpContinue { get; set; }
        public int redirectLimit { get; set; } = 32;
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, "DELETE"); }
        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, "HEAD"); }
        public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, "PUT", new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData)); }
        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData ?? "")); }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(formData == null ? null : formData.data));
            if (formData != null) foreach (KeyValuePair<string, string> h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
            return r;
        }
        public static UnityWebRequest Post(string uri, string postData)
        {
            // postData goes out as its raw UTF-8 bytes, while Unity URL-encodes postData before
            // sending it.
            UnityWebRequest r = new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")));
            r.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            return r;
        }
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            WWWForm f = new WWWForm();
            if (formFields != null) foreach (KeyValuePair<string, string> kv in formFields) f.AddField(kv.Key, kv.Value);
            return Post(uri, f);
        }

        public static string EscapeURL(string s) { return WWW.EscapeURL(s); }
        public static string UnEscapeURL(string s) { return WWW.UnEscapeURL(s); }

        public void SetRequestHeader(string name, string value) { m_headers[name] = value; }
        public string GetRequestHeader(string name) { string v; return m_headers.TryGetValue(name, out v) ? v : null; }
        public string GetResponseHeader(string name)
        {
            string v;
            return m_result != null && m_result.headers.TryGetValue(name, out v) ? v : null;
        }
        public Dictionary<string, string> GetResponseHeaders() { return m_result == null ? null : new Dictionary<string, string>(m_result.headers); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_op != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
            m_op = new UnityWebRequestAsyncOperation { webRequest = this };
            byte[] body = uploadHandler != null ? uploadHandler.data : null;
            if (uploadHandler != null && uploadHandler.contentType != null && !m_headers.ContainsKey("Content-Type"))
                m_headers["Content-Type"] = uploadHandler.contentType;
            // Only method, url, body, headers and timeout reach Http.Send; redirectLimit,
            // chunkedTransfer and useHttpContinue are kept but not passed on, while Unity applies
            // redirectLimit to the transfer.
            Http.Send(method ?? "GET", url, body, new Dictionary<string, string>(m_headers), timeout, Complete);
            return m_op;
        }
        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        void Complete(HttpResult r)
        {
            m_result = r;
            if (downloadHandler != null) { downloadHandler.m_data = r.body; downloadHandler.isDone = true; }
            m_op.m_progress = 1f;
            m_op.m_isDone = true;
        }

        /// <summary>
        /// Does nothing here; in Unity, Abort stops a request in progress, which then ends with an
        /// error.
        /// </summary>
        public void Abort() { }

        public bool isDone { get { return m_op != null && m_op.isDone; } }
        /// <summary>
        /// Goes straight from 0 to 1 once Complete has run; Unity reports partial progress while
        /// data moves.
        /// </summary>
        public float downloadProgress { get { return isDone ? 1f : (m_op == null ? -1f : 0f); } }
        public float uploadProgress { get { return isDone ? 1f : (m_op == null ? -1f : 0f); } }
        public ulong downloadedBytes { get { return m_result != null && m_result.body != null ? (ulong)m_result.body.Length : 0UL; } }
        public long responseCode { get { return m_result == null ? -1 : m_result.status; } }
        public bool isNetworkError { get { return m_result != null && m_result.networkError != null; } }
        public bool isHttpError { get { return m_result != null && m_result.networkError == null && m_result.status >= 400; } }
        public bool isError { get { return isNetworkError || isHttpError; } }
        public string error
        {
            get
            {
                if (m_result == null) return null;
                if (m_result.networkError != null) return m_result.networkError;
                if (m_result.status >= 400) return "HTTP/1.1 " + m_result.status + " " + m_result.reason;
                return null;
            }
        }

        /// <summary>
        /// Empty in this stub; Unity's Dispose frees the request's native resources and, when
        /// disposeDownloadHandlerOnDispose is true, the download handler too.
        /// </summary>
        public void Dispose() { }
    }
}
