// Stand-in for the Unity engine: web requests (WWW, WWWForm) and the phone keyboard (TouchScreenKeyboard).
// The setting UNITY_WWW_HOST (host:port) sends every request to http://that-host with the same path.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}

	// posts for real and is done before the constructor returns
	public class WWW
	{
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url, WWWForm form)
		{
			string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
			if (!string.IsNullOrEmpty(host)) url = "http://" + host + new Uri(url).PathAndQuery;
			try
			{
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				{
					HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
					text = response.Content.ReadAsStringAsync().Result;
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}

	public enum TouchScreenKeyboardType { Default, NamePhonePad }

	// stays active until the host types a line, then is done with that text
	public class TouchScreenKeyboard
	{
		private static TouchScreenKeyboard open;
		public bool active { get; private set; }
		public bool done { get; private set; }
		public string text { get; private set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection)
		{
			return open = new TouchScreenKeyboard { text = text ?? "", active = true };
		}

		public static bool Type(string line)
		{
			if (open == null) return false;
			open.text = line;
			open.active = false;
			open.done = true;
			open = null;
			return true;
		}
	}
}
