// Stand-in for the Facebook SDK (sign-in and social graph): it signs in the data file's user, and
// FB.API answers a tenth of a second later from that JSON data file (the FACEBOOK_DATA_FILE setting;
// a small sample, graph.json, ships beside this file): the user with friends, the app's scores, a
// blank picture per known id. A query it doesn't know answers an error, and so does every query
// while the data file is missing, as when offline.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }

	public delegate void FacebookDelegate(FBResult result);

	public class FBResult
	{
		public string Error { get; internal set; }
		public string Text { get; internal set; }
		public Texture2D Texture { get; internal set; }
	}

	public static class FbDebug
	{
		public static void Log(string message) { Debug.Log(message); }
		public static void Error(string message) { Debug.LogError(message); }
	}

	public static class FB
	{
		public static bool IsLoggedIn { get; private set; }
		public static string UserId { get; private set; }

		public static void Login(string scope, FacebookDelegate callback)
		{
			Engine.Later(() =>
			{
				UserId = Facebook.Unity.GraphData.UserId;
				IsLoggedIn = UserId != null;
				Debug.Log("Facebook: " + (IsLoggedIn ? "signed in as " + UserId : "sign-in failed"));
				callback(new FBResult { Text = IsLoggedIn ? "{\"user_id\":\"" + UserId + "\"}" : null, Error = IsLoggedIn ? null : "no user" });
			});
		}

		public static void Logout()
		{
			IsLoggedIn = false;
			UserId = null;
			Debug.Log("Facebook: signed out");
		}

		public static void API(string query, HttpMethod method, FacebookDelegate callback)
		{
			Engine.Later(() => callback(IsLoggedIn ? Facebook.Unity.GraphData.Answer(query) : new FBResult { Error = "not signed in" }), 3);
		}

		public static void AppRequest(string message, string title)
		{
			Debug.Log("Facebook app request \"" + title + "\": " + message + " (to friends of " + UserId + ")");
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) { return global::MiniJSON.Json.Deserialize(json); }
	}
}

namespace Facebook.Unity
{
	// The social graph read from the data file.
	static class GraphData
	{
		static JsonNode Data
		{
			get
			{
				return JsonNode.Parse(File.ReadAllText(DataPath));
			}
		}

		static string DataPath { get { return Environment.GetEnvironmentVariable("FACEBOOK_DATA_FILE") ?? Path.Combine(AppContext.BaseDirectory, "graph.json"); } }

		internal static string UserId { get { return File.Exists(DataPath) ? (string)Data["me"]["id"] : null; } }

		internal static FBResult Answer(string query)
		{
			if (!File.Exists(DataPath))
				return new FBResult { Error = "network unreachable" };
			JsonNode data = Data;
			JsonNode me = data["me"];
			Match friends = Regex.Match(query, @"^/me\?fields=id,first_name,friends\.limit\((\d+)\)");
			if (friends.Success)
			{
				JsonArray list = new JsonArray();
				foreach (JsonNode f in me["friends"].AsArray())
					if (list.Count < int.Parse(friends.Groups[1].Value))
						list.Add(f.DeepClone());
				JsonObject answer = new JsonObject { ["id"] = me["id"].DeepClone(), ["first_name"] = me["first_name"].DeepClone(), ["friends"] = new JsonObject { ["data"] = list } };
				return new FBResult { Text = answer.ToJsonString() };
			}
			if (query.StartsWith("/app/scores?fields=score,user"))
				return new FBResult { Text = new JsonObject { ["data"] = data["scores"].DeepClone() }.ToJsonString() };
			Match picture = Regex.Match(query, @"^/([^/?]+)/picture");
			if (picture.Success)
			{
				string id = picture.Groups[1].Value == "me" ? (string)me["id"] : picture.Groups[1].Value;
				if (Known(data, id))
					return new FBResult { Texture = new Texture2D(1, 1) { name = "picture_" + id } };
			}
			return new FBResult { Error = "(#803) unsupported query " + query };
		}

		static bool Known(JsonNode data, string id)
		{
			if ((string)data["me"]["id"] == id)
				return true;
			foreach (JsonNode f in data["me"]["friends"].AsArray())
				if ((string)f["id"] == id)
					return true;
			foreach (JsonNode s in data["scores"].AsArray())
				if ((string)s["user"]["id"] == id)
					return true;
			return false;
		}
	}
}
