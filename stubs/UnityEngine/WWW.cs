// Stand-in for Unity's WWW and WWWForm: each request is made at once, synchronously, over HttpClient.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false }) { Timeout = TimeSpan.FromSeconds(30) };
		static readonly string[] skipped = { "Host", "Connection", "Accept-Encoding", "Content-Length", "Keep-Alive", "Transfer-Encoding", "Proxy-Connection" };

		public string url { get; }
		/// <summary>
		/// Always true, the constructor having waited for the reply; Unity's WWW turns true only
		/// when its download ends.
		/// </summary>
		public bool isDone { get; } = true;
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return Texture2D.FromPng(bytes); } }

		public WWW (string url) : this(url, null, null) { }
		public WWW (string url, WWWForm form) : this(url, form.data, null) { }

		public WWW (string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			try {
				// Without network the device's request fails.
				if (!EngineHost.reachable)
					throw new HttpRequestException("Network is unreachable");
				var uri = new Uri(url);
				// GAME_WWW, when set, replaces the URL's scheme, host and port, keeping path and
				// query; Unity sends to the URL as given.
				var setting = Environment.GetEnvironmentVariable("GAME_WWW");
				if (!string.IsNullOrEmpty(setting)) {
					var b = new Uri(setting);
					uri = new UriBuilder(uri) { Scheme = b.Scheme, Host = b.Host, Port = b.Port }.Uri;
				}
				var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
				string contentType = "application/x-www-form-urlencoded";
				if (headers != null)
					foreach (DictionaryEntry h in headers) {
						string k = h.Key.ToString(), v = h.Value?.ToString() ?? "";
						if (skipped.Any(s => s.Equals(k, StringComparison.OrdinalIgnoreCase))) continue;
						if (k.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = v;
						else req.Headers.TryAddWithoutValidation(k, v);
					}
				if (postData != null) {
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
				}
				using var resp = client.Send(req);
				var ms = new MemoryStream();
				resp.Content.ReadAsStream().CopyTo(ms);
				bytes = ms.ToArray();
				responseHeaders["STATUS"] = "HTTP/" + resp.Version.ToString(2) + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
				foreach (var h in resp.Headers.Concat(resp.Content.Headers))
					responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
		}
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField (string fieldName, string value) { fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value)); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
	}
}
