using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

/// <summary>
/// JSON text to and from plain objects: objects are IDictionary (Dictionary&lt;string, object&gt;),
/// arrays List&lt;object&gt;, then string, double, bool and null.
/// </summary>
public static class BeltalixJson
{
	/// <summary>
	/// Parses the text; null when it is not valid JSON.
	/// </summary>
	public static object jsonDecode(string json)
	{
		try
		{
			using(JsonDocument document = JsonDocument.Parse(json))
				return Decode(document.RootElement);
		}
		catch(Exception)
		{
			return null;
		}
	}

	// Every number decodes as a double; the callers read none.
	static object Decode(JsonElement element)
	{
		switch(element.ValueKind)
		{
		case JsonValueKind.Object:
			Dictionary<string, object> table = new Dictionary<string, object>();
			foreach(JsonProperty property in element.EnumerateObject())
				table[property.Name] = Decode(property.Value);
			return table;
		case JsonValueKind.Array:
			List<object> list = new List<object>();
			foreach(JsonElement item in element.EnumerateArray())
				list.Add(Decode(item));
			return list;
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			return element.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}

	public static string jsonEncode(object json)
	{
		StringBuilder builder = new StringBuilder();
		Encode(json, builder);
		return builder.ToString();
	}

	static void Encode(object value, StringBuilder builder)
	{
		if(value == null)
		{
			builder.Append("null");
		}
		else if(value is string || value is char)
		{
			builder.Append(JsonSerializer.Serialize(value.ToString()));
		}
		else if(value is bool)
		{
			builder.Append((bool)value ? "true" : "false");
		}
		else if(value is IDictionary)
		{
			builder.Append('{');
			bool first = true;
			foreach(DictionaryEntry entry in (IDictionary)value)
			{
				if(!first)
					builder.Append(',');
				first = false;
				builder.Append(JsonSerializer.Serialize(entry.Key.ToString()));
				builder.Append(':');
				Encode(entry.Value, builder);
			}
			builder.Append('}');
		}
		else if(value is IEnumerable)
		{
			builder.Append('[');
			bool first = true;
			foreach(object item in (IEnumerable)value)
			{
				if(!first)
					builder.Append(',');
				first = false;
				Encode(item, builder);
			}
			builder.Append(']');
		}
		else if(value.GetType().IsPrimitive || value is decimal)
		{
			builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
		}
		else
		{
			// Anything else is written as its text.
			builder.Append(JsonSerializer.Serialize(value.ToString()));
		}
	}
}
