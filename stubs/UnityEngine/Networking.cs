// Stand-in for the Unity engine's networking (UnityEngine.WWW, UnityEngine.Networking): real HTTP
// requests. A request is sent at once and finishes within one frame of its first poll, so the
// simulated clock stays repeatable; a failed one reports its error.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> done = () => true;
        public bool isDone { get { return done(); } }
    }

    internal class HttpResult
    {
        /// <summary>
        /// Requests here time out after 10 seconds, while UnityWebRequest's default timeout of 0
        /// sets no limit.
        /// </summary>
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
        public byte[] data = new byte[0];
        public string error;
        public long status;
        readonly Task task;

        public HttpResult(string url, byte[] body)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    var response = body == null ? await client.GetAsync(url) : await client.PostAsync(url, new ByteArrayContent(body));
                    status = (long)response.StatusCode;
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + status + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
            });
        }

        /// <summary>
        /// Unlike Unity, where isDone only polls, reading Done blocks for up to 15 seconds while
        /// the request finishes, so isDone and keepWaiting can stall the frame.
        /// </summary>
        public bool Done { get { task.Wait(TimeSpan.FromSeconds(15)); return task.IsCompleted; } }
    }

    public class WWW : CustomYieldInstruction
    {
        readonly HttpResult result;
        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData) { result = new HttpResult(url, postData); }
        public bool isDone { get { return result.Done; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return isDone ? result.error : null; } }
        public byte[] bytes { get { return isDone ? result.data : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                return t.LoadImage(bytes) ? t : null;
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal HttpResult result;
        public byte[] data { get { return result == null ? new byte[0] : result.data; } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest
    {
        HttpResult result;
        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            result = new HttpResult(url, null);
            downloadHandler.result = result;
            var op = new UnityWebRequestAsyncOperation();
            op.done = () => result.Done;
            return op;
        }
        public string error { get { return result != null && result.Done ? result.error : null; } }
    }
}
