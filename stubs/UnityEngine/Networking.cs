// Stand-in for UnityEngine.Networking: UnityWebRequest over HttpClient. The raw upload body is
// sent even on GET, as the game's server expects; error, result and responseCode follow Unity's.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        internal byte[] data;
        public void Dispose() { }
    }
    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }
    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public void Dispose() { }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone { get { return task.IsCompleted; } }
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public string error { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get { return result == Result.ConnectionError; } }

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }
        public static UnityWebRequest Post(string uri, string postData)
        {
            // Unity's overload sets Content-Type to application/x-www-form-urlencoded; this stub
            // escapes the string with Uri.EscapeDataString and sets no header, so Send labels the
            // body application/octet-stream unless the caller sets one.
            return new UnityWebRequest(uri, "POST")
            {
                uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData))),
                downloadHandler = new DownloadHandlerBuffer()
            };
        }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Interlocked.Increment(ref StandIn.Player.pendingRequests);
            return new UnityWebRequestAsyncOperation { webRequest = this, task = Task.Run(Send) };
        }

        private async Task Send()
        {
            try
            {
                var msg = new HttpRequestMessage(new HttpMethod(method), url);
                msg.Headers.ConnectionClose = true;   // a request a connection: nothing pooled outlives its server
                string contentType = null;
                foreach (var h in headers)
                {
                    if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                    else msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                if (uploadHandler?.data != null)
                {
                    msg.Content = new ByteArrayContent(uploadHandler.data);
                    msg.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/octet-stream");
                }
                using var cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
                using var response = await client.SendAsync(msg, cts.Token);
                responseCode = (long)response.StatusCode;
                var body = await response.Content.ReadAsByteArrayAsync();
                if (downloadHandler != null) downloadHandler.bytes = body;
                if (response.IsSuccessStatusCode) result = Result.Success;
                else { result = Result.ProtocolError; error = $"HTTP/1.1 {responseCode} {response.ReasonPhrase}"; }
            }
            catch (OperationCanceledException) { result = Result.ConnectionError; error = "Request timeout"; }
            catch (HttpRequestException) { result = Result.ConnectionError; error = "Cannot connect to destination host"; }
            finally
            {
                isDone = true;
                Interlocked.Decrement(ref StandIn.Player.pendingRequests);
            }
        }

        /// <summary>
        /// Does nothing in this stub; Unity's Dispose releases the request and, by default, also
        /// disposes its upload and download handlers.
        /// </summary>
        public void Dispose() { }
    }
}
