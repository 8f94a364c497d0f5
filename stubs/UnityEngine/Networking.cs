// Stand-in for the Unity engine's web requests (UnityEngine.Networking.UnityWebRequest, WWWForm): real
// HTTP, sent when the game asks, with every request's host replaced by the setting GAME_SERVER
// (default http://127.0.0.1:5080, the game-server stand-in), so nothing leaves the machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        readonly WWWForm form;

        public bool useHttpContinue = true;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        UnityWebRequest(string url, WWWForm form)
        {
            this.url = url;
            this.form = form;
        }

        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, formData);

        /// <summary>The address the request really goes to: the game's path on the GAME_SERVER host.</summary>
        public static string Redirect(string uri)
        {
            var original = new Uri(uri);
            string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080";
            return server.TrimEnd('/') + original.PathAndQuery;
        }

        /// <summary>Sends at once and waits for the answer, so the coroutine that yields it resumes on the next frame.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                var content = new FormUrlEncodedContent(form?.fields ?? new List<KeyValuePair<string, string>>());
                HttpResponseMessage response = client.PostAsync(Redirect(url), content).GetAwaiter().GetResult();
                responseCode = (long)response.StatusCode;
                downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                isNetworkError = true;
                error = "Cannot connect to destination host";
            }
            return new UnityWebRequestAsyncOperation { webRequest = this, isDone = true };
        }

        public void Dispose() { }
    }
}
