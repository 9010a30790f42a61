// Stand-in for Unity's engine (Unity is not rebuilt): WWW does the real HTTP GET (or POST with a WWWForm) when it
// is created, so a coroutine yielding it resumes on the next frame with text, error and texture ready.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly string url;
		readonly byte[] bytes = new byte[0];
		Texture2D tex;

		public string text { get; } = "";
		public string error { get; }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				var response = form == null ? http.GetAsync(url).GetAwaiter().GetResult()
					: http.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				text = Encoding.UTF8.GetString(bytes);
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}

		// A blank placeholder of the PNG's size (read from its header), else Unity's 8x8 "no image" texture.
		public Texture2D texture
		{
			get
			{
				if (tex != null) return tex;
				bool png = bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
				tex = png ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(8, 8);
				tex.name = url;
				return tex;
			}
		}
		int BigEndian(int i) { return bytes[i] << 24 | bytes[i + 1] << 16 | bytes[i + 2] << 8 | bytes[i + 3]; }
	}
}
