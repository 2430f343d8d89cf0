using UnityEngine;
using System.Collections;

namespace DalvaTra
{
	// Sends key/values to the scoreboard backend (url/action) and keeps what came back.
	public class AVPHPRequest
	{
		string m_URL;
		WWWForm m_Form = new WWWForm();

		public WWW DownloadData;
		public bool DidErrorOccur;
		public string Error;

		public AVPHPRequest(string url, string action)
		{
			m_URL = url + "/" + action;
		}

		public void AddKeyValue(string key, string value)
		{
			m_Form.AddField(key, value ?? string.Empty);
		}

		// Sends the key/values as a form (POST); every caller passes true for post.
		public IEnumerator PerformRequest(bool post)
		{
			WWW www = new WWW(m_URL, m_Form);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				DidErrorOccur = true;
				Error = www.error;
			}
			else if (string.IsNullOrEmpty(www.text))
			{
				DidErrorOccur = true;
				Error = "no data";
			}
			else
				DownloadData = www;
		}
	}
}
