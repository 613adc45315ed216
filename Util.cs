/*
 * Builds Facebook graph picture queries and reads graph JSON answers, parsed by MiniJSON, into
 * dictionaries and lists.
 */
using MiniJSON;
using System.Collections.Generic;

/// <summary>
/// Reads the Facebook graph's answers.
/// </summary>
public static class Util {

	public static string GetPictureURL(string facebookID, int width, int height){
		// For id 42 at 128 by 128, this gives "/42/picture?width=128&height=128", a path with no
		// host.
		return "/" + facebookID + "/picture?width=" + width + "&height=" + height;
	}

	/// <summary>
	/// The profile's text fields, e.g. "id" and "first_name".
	/// </summary>
	public static Dictionary<string, string> DeserializeJSONProfile(string response){
		Dictionary<string, object> responseObject = Json.Deserialize(response) as Dictionary<string, object>;
		Dictionary<string, string> profile = new Dictionary<string, string>();
		foreach(KeyValuePair<string, object> field in responseObject){
			// Only string values are kept. Numbers, nested objects such as friends, and nulls are
			// dropped.
			if(field.Value is string){
				profile[field.Key] = (string)field.Value;
			}
		}
		return profile;
	}

	public static List<object> DeserializeJSONFriends(string response){
		Dictionary<string, object> responseObject = Json.Deserialize(response) as Dictionary<string, object>;
		object friends;
		// An answer without a "friends" field gives an empty list. When the field is there, its
		// "data" list is returned as it is.
		if(responseObject.TryGetValue("friends", out friends)){
			return (List<object>)((Dictionary<string, object>)friends)["data"];
		}
		return new List<object>();
	}

	public static List<object> DeserializeScores(string response){
		Dictionary<string, object> responseObject = Json.Deserialize(response) as Dictionary<string, object>;
		// The answer must be an object with a "data" array, or the missing-key lookup or the cast
		// throws.
		return (List<object>)responseObject["data"];
	}
}
