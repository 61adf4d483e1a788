// Replacement for MiniJSON (JSON text helpers), written from its callers in this game; Newtonsoft.Json does the work.
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class MiniJSON
{
	public static string jsonEncode(object value) { return JsonConvert.SerializeObject(value); }

	/// <summary>The JSON array in the text as an ArrayList of plain values; null for empty or unreadable text.</summary>
	public static ArrayList arrayListFromJson(this string json)
	{
		if (string.IsNullOrEmpty(json)) return null;
		try { return (ArrayList)Plain(JArray.Parse(json)); }
		catch (JsonException) { return null; }
	}

	static object Plain(JToken token)
	{
		if (token is JArray)
		{
			ArrayList list = new ArrayList();
			foreach (JToken item in token) list.Add(Plain(item));
			return list;
		}
		return ((JValue)token).Value;
	}
}
