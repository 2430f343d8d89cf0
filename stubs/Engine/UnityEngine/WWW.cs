// Stands in for UnityEngine's WWW and WWWForm: real HTTP through HttpClient in the background; written from the game's callers.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Requests run on a background task through one shared HttpClient. LoadImageIntoTexture has an
	/// empty body, so, unlike Unity's WWW, it never puts the downloaded image into the texture.
	/// </summary>
	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public sealed class WWW : IDisposable
	{
		static HttpClient s_Client = new HttpClient();
		CancellationTokenSource m_Cancel = new CancellationTokenSource();
		volatile bool m_Done;
		string m_Error;
		byte[] m_Bytes;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = form == null ? await s_Client.GetAsync(url, m_Cancel.Token)
						: await s_Client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields), m_Cancel.Token);
					m_Bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { m_Error = e.Message; }
				m_Done = true;
			});
		}
		public bool isDone { get { return m_Done; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { m_Cancel.Cancel(); }
	}
}
