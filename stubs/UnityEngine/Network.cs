// Stand-in for Unity's engine (not Unity): coroutine waits, and the network for real through .NET:
// WWW posts a form over HTTP, Ping sends an ICMP echo. Each finishes before its constructor returns.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value ?? string.Empty));
		public void AddField(string name, int value) => AddField(name, value.ToString());
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public string text { get; private set; } = string.Empty;
		public string error { get; private set; }
		public bool isDone { get; private set; }
		/// <summary>
		/// Progress is only 0 or 1 here, and the constructor always sets isDone, so any WWW that
		/// exists reports 1, unlike Unity, which reports the fraction downloaded so far.
		/// </summary>
		public float progress => isDone ? 1 : 0;

		public WWW(string url, WWWForm form)
		{
			try
			{
				using HttpResponseMessage answer = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				text = answer.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}
	}

	public class Ping
	{
		public bool isDone { get; private set; }

		public Ping(string address)
		{
			try
			{
				using System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
				isDone = ping.Send(address, 1000).Status == System.Net.NetworkInformation.IPStatus.Success;
			}
			catch (Exception)
			{
				isDone = false;
			}
		}
	}
}
