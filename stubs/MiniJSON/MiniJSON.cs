// Stand-in for the MiniJSON script (not available here): JSON text to Hashtable, ArrayList, double, string,
// bool or null, the parsing handed on to Newtonsoft.Json.
using System.Collections;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class MiniJSON
{
	/// <summary>
	/// Objects become Hashtables, arrays ArrayLists, numbers doubles; text that is not JSON gives null.
	/// </summary>
	public static object jsonDecode(string json)
	{
		if (json == null)
		{
			return null;
		}
		try
		{
			using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
			{
				return ToPlain(JToken.ReadFrom(reader));
			}
		}
		catch (JsonReaderException)
		{
			return null;
		}
	}

	private static object ToPlain(JToken token)
	{
		switch (token.Type)
		{
			case JTokenType.Object:
				var table = new Hashtable();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					table[property.Name] = ToPlain(property.Value);
				}
				return table;
			case JTokenType.Array:
				var list = new ArrayList();
				foreach (JToken item in token)
				{
					list.Add(ToPlain(item));
				}
				return list;
			case JTokenType.Integer:
			case JTokenType.Float:
				return System.Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture);
			case JTokenType.String:
				return (string)token;
			case JTokenType.Boolean:
				return (bool)token;
			case JTokenType.Null:
			case JTokenType.Undefined:
				return null;
			default:
				return token.ToString();
		}
	}
}
