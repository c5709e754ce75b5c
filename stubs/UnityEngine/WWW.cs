// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP request with form posts and extra
// headers. The WWW_REDIRECT setting ("from|to") points an address the game names at another one.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();
		public void AddField(string i_name, string i_value) { _fields.Add(new KeyValuePair<string, string>(i_name, i_value)); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data { get { return new FormUrlEncodedContent(_fields).ReadAsByteArrayAsync().Result; } }
	}

	public class WWW
	{
		static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task _task;
		public string error;
		public string text;

		public WWW(string i_url, WWWForm i_form) : this(i_url, i_form.data, i_form.headers) { }
		public WWW(string i_url, byte[] i_postData, Dictionary<string, string> i_headers)
		{
			_task = Send(Redirect(i_url), i_postData, i_headers);
		}

		static string Redirect(string i_url)
		{
			string[] map = (Environment.GetEnvironmentVariable("WWW_REDIRECT") ?? string.Empty).Split('|');
			return map.Length == 2 && i_url.StartsWith(map[0]) ? map[1] + i_url.Substring(map[0].Length) : i_url;
		}

		async Task Send(string i_url, byte[] i_postData, Dictionary<string, string> i_headers)
		{
			try
			{
				// Always sends a POST, unlike Unity's WWW, which sends a GET when the post data is
				// null; here null post data throws in ByteArrayContent and ends up only as the
				// error text.
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, i_url) { Content = new ByteArrayContent(i_postData) };
				foreach(var h in i_headers)
					if(h.Key == "Content-Type") request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				HttpResponseMessage response = await _client.SendAsync(request).ConfigureAwait(false);
				text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				if(!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch(Exception ex) { error = ex.Message; }
		}

		public bool isDone { get { return _task.IsCompleted; } }
		/// <summary>Frames wait for the reply, so a run repeats whatever the network's speed.</summary>
		internal void Wait() { _task.Wait(TimeSpan.FromSeconds(15)); }
	}
}
