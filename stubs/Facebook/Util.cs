// Stand-in for the Facebook sample's Util helper, written from its callers: it reads the JSON that
// the scripts hand it (through Newtonsoft.Json) and builds the picture query. Global namespace, as
// its callers name it without a using.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public static class Util
{
	static object Plain(JToken token)
	{
		if (token is JObject)
		{
			Dictionary<string, object> map = new Dictionary<string, object>();
			foreach (JProperty p in ((JObject)token).Properties())
				map[p.Name] = Plain(p.Value);
			return map;
		}
		if (token is JArray)
		{
			List<object> list = new List<object>();
			foreach (JToken item in (JArray)token)
				list.Add(Plain(item));
			return list;
		}
		return ((JValue)token).Value;
	}

	/// <summary>The "data" list of a JSON object; empty when there is none.</summary>
	public static List<object> DeserializeScores(string response)
	{
		JToken data = string.IsNullOrEmpty(response) ? null : JObject.Parse(response)["data"];
		return data is JArray ? (List<object>)Plain(data) : new List<object>();
	}

	public static Dictionary<string, object> DeserializeJSONProfile_MAP(string response)
	{
		return (Dictionary<string, object>)Plain(JObject.Parse(response));
	}

	public static Dictionary<string, string> DeserializeJSONPostId(string response)
	{
		Dictionary<string, string> map = new Dictionary<string, string>();
		foreach (JProperty p in JObject.Parse(response).Properties())
			map[p.Name] = p.Value.ToString();
		return map;
	}

	public static string GetPictureURL(string facebookID, int width, int height)
	{
		return "/" + facebookID + "/picture?width=" + width + "&height=" + height;
	}
}
