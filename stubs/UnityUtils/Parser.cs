// Stand-in for the maker's shared library UnityUtils (not available here): tolerant conversion of
// loosely typed values (DataRow cells, Hashtable values, strings) with a default for null, DBNull,
// unparsable input and enum values that are not defined.
using System;
using System.Globalization;

public static class Parser
{
	public static T To<T>(object value)
	{
		return To(value, default(T));
	}

	public static T To<T>(this object value, T defaultValue)
	{
		if (value == null || value is DBNull)
			return defaultValue;
		if (value is T)
			return (T)value;
		Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
		try
		{
			object result = Convert(value, type);
			return result == null ? defaultValue : (T)result;
		}
		catch (FormatException)
		{
			return defaultValue;
		}
		catch (InvalidCastException)
		{
			return defaultValue;
		}
		catch (OverflowException)
		{
			return defaultValue;
		}
		catch (ArgumentException)
		{
			return defaultValue;
		}
	}

	private static object Convert(object value, Type type)
	{
		string text = value as string;
		if (type.IsEnum)
		{
			object number;
			if (text != null)
			{
				int parsed;
				if (int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
					number = parsed;
				else
					return Enum.Parse(type, text.Trim(), true);
			}
			else
			{
				number = System.Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture);
			}
			object member = Enum.ToObject(type, number);
			return Enum.IsDefined(type, member) ? member : null;
		}
		if (type == typeof(string))
			return System.Convert.ToString(value, CultureInfo.InvariantCulture);
		if (text != null)
		{
			text = text.Trim();
			if (type == typeof(bool))
			{
				int flag;
				if (int.TryParse(text, out flag))
					return flag != 0;
				return bool.Parse(text);
			}
			if (type == typeof(DateTime))
			{
				DateTime date;
				if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
					return date;
				return DateTime.Parse(text, CultureInfo.InvariantCulture);
			}
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}
}
