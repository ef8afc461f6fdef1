// Stand-in for Unity's engine API: WWW, an HTTP GET sent to the loopback server that WWW.ServerAddress names.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        // Replaces the scheme, host and port of every URL; with no address set, no request leaves.
        public static string ServerAddress = Environment.GetEnvironmentVariable("WWW_SERVER");
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<(byte[] body, string error)> task;
        Texture2D tex;

        public WWW(string url) { task = Get(url, ServerAddress); }

        static async Task<(byte[], string)> Get(string url, string server)
        {
            if (string.IsNullOrEmpty(server)) return (new byte[0], "WWW.ServerAddress is not set");
            try
            {
                int scheme = url.IndexOf("://"), start = scheme < 0 ? 0 : url.IndexOfAny(new[] { '/', '?' }, scheme + 3);
                using (var r = await client.GetAsync(server.TrimEnd('/') + Encode(start < 0 ? "/" : url.Substring(start))).ConfigureAwait(false))
                {
                    var body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
                }
            }
            catch (Exception e) { return (new byte[0], e.Message); }
        }

        // Spaces, quotes and other characters a URL may not hold are sent percent-encoded.
        static string Encode(string s)
        {
            var sb = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(s))
                sb.Append(b > 32 && b < 127 && "\"'#<>\\^`{|}".IndexOf((char)b) < 0 ? ((char)b).ToString() : "%" + b.ToString("X2"));
            return sb.ToString();
        }

        public bool isDone => task.IsCompleted;
        internal bool Wait() { task.Wait(); return true; }
        public byte[] bytes => isDone ? task.Result.body : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public string error => isDone ? task.Result.error : null;

        // Width and height come from the PNG header; anything else gives Unity's 8x8 placeholder.
        public Texture2D texture
        {
            get
            {
                if (tex is object || !isDone) return tex ?? new Texture2D(8, 8);
                var b = bytes;
                return tex = b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G'
                    ? new Texture2D(Int(b, 16), Int(b, 20)) : new Texture2D(8, 8);
            }
        }

        static int Int(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
        public void Dispose() { }
    }
}
