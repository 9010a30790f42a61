// Stand-in for JsonFx (JsonFx.Json.JsonReader/JsonWriter), not the real library: hands on to Newtonsoft.Json,
// which reads and writes the game's data classes by their public fields and properties.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public static class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value);
		}
	}

	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}
}
