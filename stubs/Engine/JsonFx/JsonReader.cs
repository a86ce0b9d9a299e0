// Stand-in for JsonFx.Json 1.4 (JsonReader), over Newtonsoft.Json: typed reads fill public fields and settable properties; untyped reads give Dictionary<string,object>, typed arrays, int/long/double.
using System;
using System.Collections.Generic;
using System.Numerics;
using Newtonsoft.Json;
using NJ = Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		string input;

		public JsonReader(string input)
		{
			this.input = input;
		}

		public object Deserialize()
		{
			return Deserialize(input);
		}

		public static object Deserialize(string value)
		{
			using (JsonTextReader reader = Open(value))
			{
				return reader.Read() ? ReadUntyped(reader) : null;
			}
		}

		public static object Deserialize(string value, Type type)
		{
			if (type == typeof(object))
			{
				return Deserialize(value);
			}
			using (JsonTextReader reader = Open(value))
			{
				return JsonSerializer.Create(JsonSettings.Settings).Deserialize(reader, type);
			}
		}

		public static T Deserialize<T>(string value)
		{
			return (T)Deserialize(value, typeof(T));
		}

		static JsonTextReader Open(string value)
		{
			JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(value ?? ""));
			reader.DateParseHandling = DateParseHandling.None;
			reader.FloatParseHandling = FloatParseHandling.Double;
			return reader;
		}

		// Reads the value at the reader's current token, leaving the reader on its last token.
		internal static object ReadUntyped(NJ.JsonReader reader)
		{
			while (reader.TokenType == JsonToken.Comment)
			{
				reader.Read();
			}
			switch (reader.TokenType)
			{
				case JsonToken.StartObject:
					Dictionary<string, object> members = new Dictionary<string, object>();
					while (reader.Read() && reader.TokenType != JsonToken.EndObject)
					{
						if (reader.TokenType == JsonToken.Comment)
						{
							continue;
						}
						string name = (string)reader.Value;
						reader.Read();
						members[name] = ReadUntyped(reader);
					}
					return members;
				case JsonToken.StartArray:
					List<object> items = new List<object>();
					while (reader.Read() && reader.TokenType != JsonToken.EndArray)
					{
						if (reader.TokenType != JsonToken.Comment)
						{
							items.Add(ReadUntyped(reader));
						}
					}
					return ToArray(items);
				case JsonToken.Integer:
					if (reader.Value is BigInteger)
					{
						return (double)(BigInteger)reader.Value;
					}
					long number = (long)reader.Value;
					if (number >= int.MinValue && number <= int.MaxValue)
					{
						return (int)number;
					}
					return number;
				case JsonToken.Float:
					return Convert.ToDouble(reader.Value);
				case JsonToken.Null:
				case JsonToken.Undefined:
					return null;
				default:
					return reader.Value;
			}
		}

		// An array whose items share one type becomes an array of that type (int[], string[],
		// Dictionary<string,object>[], int[][] ...); empty or mixed arrays become object[].
		static object ToArray(List<object> items)
		{
			Type itemType = null;
			bool hasNull = false;
			foreach (object item in items)
			{
				if (item == null)
				{
					hasNull = true;
				}
				else if (itemType == null)
				{
					itemType = item.GetType();
				}
				else if (itemType != item.GetType())
				{
					return items.ToArray();
				}
			}
			if (itemType == null || (hasNull && itemType.IsValueType))
			{
				return items.ToArray();
			}
			Array array = Array.CreateInstance(itemType, items.Count);
			for (int i = 0; i < items.Count; i++)
			{
				array.SetValue(items[i], i);
			}
			return array;
		}
	}
}
