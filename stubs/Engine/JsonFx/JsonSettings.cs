// Stand-in for JsonFx.Json 1.4's member and type rules, as Newtonsoft.Json settings shared by JsonReader and JsonWriter.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	internal static class JsonSettings
	{
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new Members(),
			Converters = { new StringEnumConverter(), new Untyped() },
			DateParseHandling = DateParseHandling.None,
			FloatParseHandling = FloatParseHandling.Double,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
		};

		// Public instance fields, and public properties with both a getter and a setter (the setter
		// may be non-public): what JsonFx reads and writes.
		sealed class Members : DefaultContractResolver
		{
			public Members()
			{
				IgnoreSerializableAttribute = true;
				IgnoreSerializableInterface = true;
			}

			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<MemberInfo> members = new List<MemberInfo>();
				foreach (PropertyInfo property in objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
					{
						members.Add(property);
					}
				}
				foreach (FieldInfo field in objectType.GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					members.Add(field);
				}
				return members;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				FieldInfo field = member as FieldInfo;
				property.Readable = true;
				property.Writable = field == null || !field.IsInitOnly;
				return property;
			}
		}

		// A member typed object gets what an untyped read gives.
		sealed class Untyped : JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return objectType == typeof(object);
			}

			public override bool CanWrite
			{
				get { return false; }
			}

			public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				return JsonReader.ReadUntyped(reader);
			}

			public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}
		}
	}
}
