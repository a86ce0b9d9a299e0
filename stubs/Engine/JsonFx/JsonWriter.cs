// Stand-in for JsonFx.Json 1.4 (JsonWriter), over Newtonsoft.Json: writes public fields and properties that have a getter and a setter, enums by name, nulls as null.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, JsonSettings.Settings);
		}
	}
}
