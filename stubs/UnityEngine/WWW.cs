// Stand-in for the Unity engine: WWW, real HTTP through one shared HttpClient (GET, or POST when there is a body).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		static int pending;

		volatile bool finished;
		string failure;
		byte[] body = new byte[0];

		internal static bool AnyPending
		{
			get { return Volatile.Read(ref pending) > 0; }
		}

		public WWW(string url) : this(url, null, (Dictionary<string, string>)null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			}
			catch (Exception e)
			{
				failure = e.Message;
				finished = true;
				return;
			}
			string contentType = "application/x-www-form-urlencoded";
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
					else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
			}
			Interlocked.Increment(ref pending);
			System.Threading.Tasks.Task.Run(() => Send(request));
		}

		async System.Threading.Tasks.Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			finally
			{
				request.Dispose();
				finished = true;
				Interlocked.Decrement(ref pending);
			}
		}

		public bool isDone
		{
			get { return finished; }
		}

		public string error
		{
			get { return finished ? failure : null; }
		}

		public byte[] bytes
		{
			get { return finished ? body : new byte[0]; }
		}

		public string text
		{
			get { return finished ? Encoding.UTF8.GetString(body) : ""; }
		}

		public AssetBundle assetBundle
		{
			get
			{
				// Reads the body as an image and wraps it as mainAsset; Unity would parse real
				// asset bundle data.
				if (!finished || failure != null || body.Length == 0) return null;
				Texture2D image = new Texture2D(2, 2);
				if (!image.LoadImage(body)) return null;
				return new AssetBundle { mainAsset = image };
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			// The version is ignored and nothing is cached; Unity keeps downloads in a cache keyed
			// by version.
			return new WWW(url);
		}

		public static string EscapeURL(string s)
		{
			if (s == null) return null;
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
					sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(((int)b).ToString("x2"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Empty, unlike Unity, where Dispose aborts an unfinished request and frees it.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
