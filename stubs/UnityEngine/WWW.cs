// Stand-in for Unity's WWW and WWWForm: real HTTP GET / form POST through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        readonly Task task;
        byte[] data = new byte[0];
        string err;

        public WWW(string url) : this(url, (HttpContent)null) { }
        public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields)) { }

        WWW(string url, HttpContent content)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage r = content == null ? await client.GetAsync(url) : await client.PostAsync(url, content);
                    data = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e)
                {
                    err = e.Message;
                }
            });
        }

        internal void WaitDone() { task.Wait(); }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? err : null; } }
        public string text { get { return isDone ? Encoding.UTF8.GetString(data).TrimStart('\uFEFF') : ""; } }
        /// <summary>
        /// Does nothing here; Unity's Dispose also aborts a request still in flight.
        /// </summary>
        public void Dispose() { }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }
}
