// Stand-in of the Unity engine (not rebuilt here): WWW and WWWForm, doing the real HTTP request with HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string>(); } }
		public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool done;
		byte[] body = new byte[0];
		string err;

		public WWW(string url) : this(url, null, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form, null, null) { }
		public WWW(string url, byte[] postData) : this(url, null, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, null, postData, headers) { }

		WWW(string url, WWWForm form, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (url != null && url.StartsWith("file://"))
			{
				try { body = System.IO.File.ReadAllBytes(new Uri(url).LocalPath); }
				catch (Exception e) { err = e.Message; }
				done = true;
				return;
			}
			Interlocked.Increment(ref Engine.requestsInFlight);
			Task.Run(async () =>
			{
				try
				{
					var req = new HttpRequestMessage(form == null && postData == null ? HttpMethod.Get : HttpMethod.Post, url);
					if (form != null) req.Content = new FormUrlEncodedContent(form.fields);
					else if (postData != null) req.Content = new ByteArrayContent(postData);
					if (headers != null)
						foreach (var h in headers)
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
							{
								req.Content.Headers.Remove(h.Key);
								req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
					using (HttpResponseMessage res = await client.SendAsync(req))
					{
						body = await res.Content.ReadAsByteArrayAsync();
						if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				}
				catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
				finally
				{
					done = true;
					Interlocked.Decrement(ref Engine.requestsInFlight);
				}
			});
		}

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done ? body : new byte[0]; } }
		public string text { get { return done ? System.Text.Encoding.UTF8.GetString(body) : ""; } }
		public Texture2D texture { get { var t = new Texture2D(2, 2) { objName = url }; t.LoadImage(bytes); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		public void Dispose() { }
	}
}
