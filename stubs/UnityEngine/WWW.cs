// Stand-in for the Unity engine: WWW and WWWForm over .NET's HttpClient (http_proxy is honoured).
// A request completes at the start of the frame after it was made (Engine.Frame waits for it), so runs repeat.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public class WWW : IDisposable
    {
        static HttpClient s_Client;
        static readonly List<WWW> s_Pending = new List<WWW>();

        readonly Task m_Task;
        volatile bool m_Finished;
        bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public string url { get; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" }) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (s_Client == null)
                s_Client = new HttpClient(new HttpClientHandler { UseProxy = true, Proxy = HttpClient.DefaultProxy }) { Timeout = TimeSpan.FromSeconds(15) };
            var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                req.Content = new ByteArrayContent(postData);
                foreach (var h in headers ?? new Dictionary<string, string>())
                    if (!req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            lock (s_Pending) s_Pending.Add(this);
            m_Task = Task.Run(() => Send(req));
        }

        async Task Send(HttpRequestMessage req)
        {
            try
            {
                using var resp = await s_Client.SendAsync(req).ConfigureAwait(false);
                m_Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                // Only resp.Headers are copied, so content headers such as Content-Type and
                // Content-Length never appear here, unlike Unity, whose responseHeaders include
                // them.
                foreach (var h in resp.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                if (!resp.IsSuccessStatusCode) m_Error = $"{(int)resp.StatusCode} {resp.ReasonPhrase}";
            }
            catch (Exception e) { m_Error = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message; }
            finally { m_Finished = true; }
        }

        public bool isDone => m_Done;
        /// <summary>
        /// Progress jumps straight from 0 to 1, where Unity reports download progress in between.
        /// </summary>
        public float progress => m_Done ? 1f : 0f;
        public string error => m_Done ? m_Error : null;
        public byte[] bytes => m_Done ? m_Bytes : new byte[0];
        public string text
        {
            get
            {
                if (!m_Done) return "";
                var s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
        public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
        /// <summary>
        /// Dispose does nothing in this stub, whereas Unity's aborts the request; here the task
        /// keeps running and stays pending.
        /// </summary>
        public void Dispose() { }

        // Waits for the requests in flight (up to the timeout) and marks the finished ones done.
        internal static void WaitPending(TimeSpan timeout)
        {
            WWW[] pending;
            lock (s_Pending) pending = s_Pending.ToArray();
            if (pending.Length == 0) return;
            var tasks = Array.ConvertAll(pending, w => w.m_Task);
            Task.WaitAll(tasks, timeout);
            lock (s_Pending)
                foreach (var w in pending)
                    if (w.m_Finished) { w.m_Done = true; s_Pending.Remove(w); }
        }
    }
}
