// Stand-in for the Unity engine's WWW and WWWForm: hands on to .NET's HttpClient and really fetches or posts.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW : IDisposable
    {
        /// <summary>
        /// Every request here gives up after ten seconds, unlike Unity's WWW, which sets no
        /// time-out of its own.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        /// <summary>Every request started, so that the host can let them finish before the program ends.</summary>
        internal static readonly List<Task> started = new List<Task>();
        readonly Task task;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(url, form);
            started.Add(task);
        }

        async Task Fetch(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null
                    ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string url { get; private set; }
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// This does nothing, so a request keeps running, unlike Unity, where disposing a WWW
        /// aborts its download.
        /// </summary>
        public void Dispose() { }
    }
}
