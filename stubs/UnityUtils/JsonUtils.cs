// Stand-in for the maker's shared library UnityUtils (not available here): JSON for the
// data-contract records, handed on to Newtonsoft.Json (which honours DataContract/DataMember).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityUtils;

public static class JsonUtils
{
	public static string SerializeToJson(object value)
	{
		return JsonConvert.SerializeObject(value);
	}

	public static T DeserializeJson<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json);
	}

	public static List<T> DeserializeJsonList<T>(string json)
	{
		return JsonConvert.DeserializeObject<List<T>>(json);
	}

	/// <summary>
	/// A reply that cannot be read becomes a record carrying the error, so callers check HasError.
	/// </summary>
	public static T DeserializeJsonBase<T>(string json) where T : JsonBase, new()
	{
		try
		{
			T result = JsonConvert.DeserializeObject<T>(json);
			if (result != null)
				return result;
			return new T { Error = "Empty response" };
		}
		catch (JsonException e)
		{
			return new T { Error = e.Message };
		}
	}
}
