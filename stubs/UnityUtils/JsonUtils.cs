// Stand-in for the maker's shared library UnityUtils (not available here): JSON for the
// data-contract records, handed on to Newtonsoft.Json (which honours DataContract/DataMember).
// Unity's value types (Vector3, Quaternion, ...) are written as their fields (x, y, z, w).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityUtils;

public static class JsonUtils
{
	private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new UnityFieldsResolver() };

	public static string SerializeToJson(object value)
	{
		return JsonConvert.SerializeObject(value, Settings);
	}

	public static T DeserializeJson<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json, Settings);
	}

	public static List<T> DeserializeJsonList<T>(string json)
	{
		return JsonConvert.DeserializeObject<List<T>>(json, Settings);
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

	private class UnityFieldsResolver : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type objectType)
		{
			if (objectType.IsValueType && objectType.Namespace == "UnityEngine")
				return new List<MemberInfo>(objectType.GetFields(BindingFlags.Public | BindingFlags.Instance));
			return base.GetSerializableMembers(objectType);
		}
	}
}
