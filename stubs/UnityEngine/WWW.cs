// Stand-in for UnityEngine.WWW: an HTTP GET (or a form POST) run in the background.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;
		string body = "", failure;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			Task.Run(() => Fetch(url, form));
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage reply = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				string text = await reply.Content.ReadAsStringAsync();
				if (!reply.IsSuccessStatusCode)
					failure = (int)reply.StatusCode + " " + reply.ReasonPhrase;
				body = text;
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			done = true;
		}

		public bool isDone
		{
			get { return done; }
		}

		public string text
		{
			get { return done ? body : ""; }
		}

		public string error
		{
			get { return done ? failure : null; }
		}

		/// <summary>
		/// Spaces become %20 here, while Unity's EscapeURL writes them as plus signs.
		/// </summary>
		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s);
		}
	}
}
