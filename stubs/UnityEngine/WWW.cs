// Stand-in for UnityEngine's WWW and WWWForm over HttpClient. Every http request goes to the server that the
// setting GAME_SERVER names (default http://127.0.0.1:8080), its path kept, so no run calls an address the code names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        /// <summary>The request is made at once, so runs repeat; the coroutine that waits on it goes on the next frame.</summary>
        public bool isDone { get { return true; } }
        public Texture2D texture { get { return new Texture2D(1, 1); } }

        public static string ServerFor(string url)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server)) server = "http://127.0.0.1:8080";
            Uri u = new Uri(url);
            return server.TrimEnd('/') + u.PathAndQuery;
        }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                {
                    bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
                    return;
                }
                string target = ServerFor(url);
                HttpResponseMessage reply = form == null
                    ? client.GetAsync(target).GetAwaiter().GetResult()
                    : client.PostAsync(target, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
                bytes = reply.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e) when (e is HttpRequestException || e is IOException || e is System.Threading.Tasks.TaskCanceledException || e is UriFormatException || e is UnauthorizedAccessException)
            {
                error = e.Message;
            }
        }
        public void Dispose() { }
    }
}
