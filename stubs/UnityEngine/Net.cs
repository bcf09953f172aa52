// Stand-in for the Unity engine's WWW and WWWForm (UnityEngine): a real HTTP request, a POST when
// there is a form. The game's server address 203.0.113.10 is replaced by GAME_SERVER (host:port,
// default 127.0.0.1:8765), where stubs/GameServer answers, so no run goes to the address in the code.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> request;

		public WWW(string url) : this(url, (HttpContent)null) { }

		public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData)) { }

		public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields)) { }

		WWW(string url, HttpContent content)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1:8765";
			url = url.Replace("203.0.113.10", server);
			request = Task.Run(async () =>
			{
				HttpResponseMessage response = content == null ? await client.GetAsync(url) : await client.PostAsync(url, content);
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsByteArrayAsync();
			});
		}

		/// <summary>The player asks on the first frame after a coroutine yields it: it waits there for the answer (the request times out).</summary>
		internal bool isDone { get { return ((IAsyncResult)request).AsyncWaitHandle.WaitOne(); } }

		public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }

		public string text { get { return request.IsCompletedSuccessfully ? System.Text.Encoding.UTF8.GetString(request.Result) : ""; } }

		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				if (request.IsCompletedSuccessfully) t.LoadImage(request.Result);
				return t;
			}
		}
	}
}
