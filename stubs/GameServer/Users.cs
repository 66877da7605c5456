// Stand-in for the game's server: the users it keeps (POST /api/users, PUT /api/users/{id}).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Users
	{
		class User
		{
			public string id;
			public string support;
			public string device;
			public string bucket;
			public string fbAuid;
			public JsonNode deviceProperties;
			public bool awarded;
			// The player record as the app last sent it (coins, credits, level, experience, keys, no_ads, ...).
			public JsonObject progress = new JsonObject();
		}

		readonly ServerData serverData;
		readonly Dictionary<string, User> byId = new Dictionary<string, User>();
		readonly Dictionary<string, User> byDevice = new Dictionary<string, User>();
		int nextId = 1001;

		public Users(ServerData serverData)
		{
			this.serverData = serverData;
		}

		/// <summary>
		/// POST /api/users: registers the device and gives it a new id. A device that registers again (its first answer was
		/// lost) gets its existing id back.
		/// </summary>
		public JsonObject Create(JsonObject body)
		{
			string device = Json.Text(body["device"]);
			User user;
			if (device == null || !byDevice.TryGetValue(device, out user))
			{
				user = NewUser((nextId++).ToString());
				user.device = device;
				if (device != null)
				{
					byDevice[device] = user;
				}
			}
			Keep(user, body);
			return Answer(user, body["versions"] as JsonObject);
		}

		/// <summary>
		/// PUT /api/users/{id}: keeps the user it was sent and returns it. An id it does not hold yet is kept as sent.
		/// </summary>
		public JsonObject Update(string id, JsonObject body)
		{
			User user;
			if (!byId.TryGetValue(id, out user))
			{
				user = NewUser(id);
			}
			Keep(user, body);
			JsonObject sent = body["user"] as JsonObject;
			if (sent != null)
			{
				foreach (KeyValuePair<string, JsonNode> field in sent)
				{
					if (field.Key == "id" || field.Key == "support")
					{
						continue;
					}
					user.progress[field.Key] = field.Value == null ? null : field.Value.DeepClone();
				}
			}
			return Answer(user, body["versions"] as JsonObject);
		}

		User NewUser(string id)
		{
			User user = new User();
			user.id = id;
			user.support = "S" + id;
			byId[id] = user;
			return user;
		}

		static void Keep(User user, JsonObject body)
		{
			if (body["bucket"] != null)
			{
				user.bucket = Json.Text(body["bucket"]);
			}
			if (body["fb_auid"] != null)
			{
				user.fbAuid = Json.Text(body["fb_auid"]);
			}
			if (body["device_properties"] != null)
			{
				user.deviceProperties = body["device_properties"].DeepClone();
			}
		}

		/// <summary>
		/// {"meta":{"versions":{...}}, "data":{...}, "user":{"id", "support", the fields last sent, and in the user's first
		/// answer the pending awards}}. The app never acknowledges an award, so each is sent once.
		/// </summary>
		JsonObject Answer(User user, JsonObject clientVersions)
		{
			DateTime now = DateTime.UtcNow;
			JsonObject answerUser = new JsonObject();
			answerUser["id"] = user.id;
			answerUser["support"] = user.support;
			foreach (KeyValuePair<string, JsonNode> field in user.progress)
			{
				answerUser[field.Key] = field.Value == null ? null : field.Value.DeepClone();
			}
			if (!user.awarded)
			{
				answerUser["awards"] = serverData.Awards.DeepClone();
				user.awarded = true;
			}
			return new JsonObject
			{
				["meta"] = new JsonObject { ["versions"] = serverData.Versions(now) },
				["data"] = serverData.Data(clientVersions, now),
				["user"] = answerUser
			};
		}
	}
}
