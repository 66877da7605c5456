// Stand-in for the game's server: an HttpListener on 127.0.0.1 that answers the app's user, club, event and scrapbook image calls.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Program
	{
		// Usage: GameServer [port [data folder]]   (default 8765 and its own data/). Runs until killed.
		public static int Main(string[] args)
		{
			int port = 8765;
			if (args.Length > 0 && !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: GameServer [port [data folder]]");
				return 2;
			}

			// Each run keeps its own stores, so one process can run several servers (the tests do).
			ServerData serverData = new ServerData(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data"));
			Users users = new Users(serverData);
			Clubs clubs = new Clubs();
			Events events = new Events();

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			try
			{
				listener.Start();
			}
			catch (HttpListenerException e)
			{
				Console.Error.WriteLine("GameServer: cannot listen on 127.0.0.1:" + port + ": " + e.Message);
				return 1;
			}
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");

			// One request at a time, so the stores need no locks.
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (HttpListenerException)
				{
					break;
				}
				Handle(context, users, clubs, events);
			}
			return 0;
		}

		static void Handle(HttpListenerContext context, Users users, Clubs clubs, Events events)
		{
			HttpListenerRequest request = context.Request;
			string method = request.HttpMethod;
			string path = request.Url.AbsolutePath;
			string[] parts = path.Trim('/').Split('/');
			int status = 200;
			string note = string.Empty;

			try
			{
				JsonObject body = null;
				if (request.HasEntityBody)
				{
					body = ReadBody(request);
					// The app can only POST: a body field "_method" (or the override header) names the real verb.
					string overrideMethod = null;
					if (body != null && body["_method"] != null)
					{
						overrideMethod = Json.Text(body["_method"]);
					}
					else if (request.Headers["X-HTTP-Method-Override"] != null)
					{
						overrideMethod = request.Headers["X-HTTP-Method-Override"];
					}
					if (method == "POST" && overrideMethod != null)
					{
						method = overrideMethod.ToUpperInvariant();
					}
				}

				if (parts.Length == 3 && parts[0] == "system" && parts[1] == "scrapbooks" && parts[2].EndsWith(".png") && method == "GET")
				{
					note = "blank png " + parts[2];
					WriteBytes(context.Response, 200, "image/png", BlankPng.Bytes);
					Console.WriteLine(method + " " + path + " -> 200 " + note);
					return;
				}

				JsonObject answer = null;
				if (parts.Length >= 2 && parts[0] == "api")
				{
					string resource = parts[1];
					string id = parts.Length >= 3 ? Uri.UnescapeDataString(parts[2]) : null;
					if (resource == "users" && id == null && method == "POST")
					{
						answer = users.Create(body ?? new JsonObject());
						note = "new user " + answer["user"]["id"];
					}
					else if (resource == "users" && id != null && method == "PUT")
					{
						answer = users.Update(id, body ?? new JsonObject());
						note = "user " + id;
					}
					else if (resource == "clubs" && id != null && method == "PUT")
					{
						answer = clubs.Sync(id, body ?? new JsonObject());
						note = "club " + answer["name"] + " score " + answer["score"];
					}
					else if (resource == "clubs" && id != null && method == "GET")
					{
						answer = clubs.Get(id);
						note = "club " + answer["name"] + " rank " + answer["leaderboard_rank"];
					}
					else if (resource == "events" && id == null && method == "POST")
					{
						answer = events.Add(body ?? new JsonObject());
						note = "events " + answer["received"];
					}
				}

				if (answer == null)
				{
					status = 404;
					answer = new JsonObject { ["success"] = false, ["error"] = "no such call: " + method + " " + path };
				}
				WriteJson(context.Response, status, answer);
			}
			catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
			{
				status = 400;
				note = e.Message;
				WriteJson(context.Response, status, new JsonObject { ["success"] = false, ["error"] = e.Message });
			}
			catch (Exception e)
			{
				status = 500;
				note = e.GetType().Name + ": " + e.Message;
				WriteJson(context.Response, status, new JsonObject { ["success"] = false, ["error"] = e.Message });
			}
			Console.WriteLine(method + " " + path + " -> " + status + " " + note);
		}

		/// <summary>
		/// The body must be a JSON object; an empty body reads as none.
		/// </summary>
		static JsonObject ReadBody(HttpListenerRequest request)
		{
			string text;
			using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
			{
				text = reader.ReadToEnd();
			}
			if (string.IsNullOrWhiteSpace(text))
			{
				return null;
			}
			JsonNode node = JsonNode.Parse(text);
			JsonObject obj = node as JsonObject;
			if (obj == null)
			{
				throw new FormatException("the request body is not a JSON object");
			}
			return obj;
		}

		static void WriteJson(HttpListenerResponse response, int status, JsonObject answer)
		{
			WriteBytes(response, status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(answer.ToJsonString()));
		}

		static void WriteBytes(HttpListenerResponse response, int status, string contentType, byte[] bytes)
		{
			response.StatusCode = status;
			response.ContentType = contentType;
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.OutputStream.Close();
		}
	}
}
