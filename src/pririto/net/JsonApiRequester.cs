using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MiniJSON;
using UnityEngine;

namespace pririto.net
{
	/// <summary>
	/// JSON calls to the game server. Each call runs as a coroutine on the App object and ends with
	/// exactly one callback: the full request URL (serverUrl + path), then the parsed response, or
	/// null when the request failed or the body was not a JSON object.
	/// </summary>
	public class JsonApiRequester
	{
		private string serverUrl;
		private bool logServer;

		// serverUrl is scheme://host[:port] with no trailing slash and no path: StorageManager
		// reads the resource name at index 4 of the URL split on '/'.
		public JsonApiRequester(string serverUrl, bool logServer)
		{
			this.serverUrl = serverUrl;
			this.logServer = logServer;
		}

		public bool Reachable()
		{
			return Application.internetReachability != NetworkReachability.NotReachable && !string.IsNullOrEmpty(serverUrl);
		}

		public void DoPost(string path, Dictionary<string, object> parameters, Action<string, Dictionary<string, object>> callback)
		{
			send("POST", path, parameters ?? new Dictionary<string, object>(), callback);
		}

		/// <summary>
		/// WWW can only GET and POST, so a PUT goes out as a POST carrying "_method": "PUT".
		/// </summary>
		public void DoPut(string path, Dictionary<string, object> parameters, Action<string, Dictionary<string, object>> callback)
		{
			if (parameters == null)
			{
				parameters = new Dictionary<string, object>();
			}
			// Set by index: StorageManager has already added the key.
			parameters["_method"] = "PUT";
			send("PUT", path, parameters, callback);
		}

		public void DoGet(string path, Action<string, Dictionary<string, object>> callback)
		{
			send("GET", path, null, callback);
		}

		private void send(string method, string path, Dictionary<string, object> parameters, Action<string, Dictionary<string, object>> callback)
		{
			string url = serverUrl + path;
			string body = parameters != null ? Json.Serialize(parameters) : null;
			if (logServer)
			{
				Debug.Log("JsonApiRequester: " + method + " " + url + (body != null ? " " + body : string.Empty));
			}

			// done[0] is set as the callback is called, so a failed start never calls it twice.
			bool[] done = new bool[1];
			try
			{
				App.GetMainGameComponent().StartCoroutine(request(url, body, callback, done));
			}
			catch (Exception e)
			{
				// No object to run the request on, or an unusable URL: it fails at once, still
				// with its one callback.
				Debug.LogWarning("JsonApiRequester: could not start " + url + ": " + e.Message);
				if (!done[0])
				{
					finish(url, null, callback, done);
				}
			}
		}

		private IEnumerator request(string url, string body, Action<string, Dictionary<string, object>> callback, bool[] done)
		{
			WWW www;
			if (body == null)
			{
				www = new WWW(url);
			}
			else
			{
				Dictionary<string, string> headers = new Dictionary<string, string>();
				headers["Content-Type"] = "application/json";
				www = new WWW(url, Encoding.UTF8.GetBytes(body), headers);
			}
			yield return www;

			Dictionary<string, object> response = null;
			if (!string.IsNullOrEmpty(www.error))
			{
				if (logServer)
				{
					Debug.Log("JsonApiRequester: " + url + " failed: " + www.error);
				}
			}
			else
			{
				string text = www.text;
				if (logServer)
				{
					Debug.Log("JsonApiRequester: " + url + " answered: " + text);
				}
				try
				{
					response = Json.Deserialize(text) as Dictionary<string, object>;
				}
				catch (Exception e)
				{
					Debug.LogWarning("JsonApiRequester: unreadable response from " + url + ": " + e.Message);
				}
			}
			finish(url, response, callback, done);
		}

		private void finish(string url, Dictionary<string, object> response, Action<string, Dictionary<string, object>> callback, bool[] done)
		{
			done[0] = true;
			if (callback != null)
			{
				callback(url, response);
			}
		}
	}
}
