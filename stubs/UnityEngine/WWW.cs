// Stand-in for the Unity engine: WWW and WWWForm. A request is made at once, with real HTTP
// (a form is posted url-encoded, raw bytes as they are); file:// URLs and paths are read from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

		public string url;
		public byte[] bytes = new byte[0];
		public string error;
		/// <summary>
		/// isDone is always true here because the constructor finishes the whole request before it
		/// returns. In Unity the request runs in the background, and isDone stays false until it
		/// ends.
		/// </summary>
		public bool isDone { get { return true; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public int size { get { return bytes.Length; } }

		public WWW(string url) : this(url, (HttpContent)null) { }

		public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields)) { }

		public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData)) { }

		private WWW(string url, HttpContent content)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("file://") || !url.Contains("://"))
				{
					bytes = File.ReadAllBytes(Uri.UnescapeDataString(url.StartsWith("file://") ? url.Substring(7) : url));
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = content };
				HttpResponseMessage response = client.Send(request);
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		public void Dispose() { }
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}
}
