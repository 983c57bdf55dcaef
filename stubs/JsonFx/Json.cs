// Stand-in for the JsonFx library: JsonReader and JsonWriter hand on to System.Text.Json, public
// fields included and enums as numbers, as the game's data files are written. Not JsonFx's code.
using System.Text.Json;

namespace JsonFx.Json
{
	public static class JsonReader
	{
		static readonly JsonSerializerOptions mOptions = new JsonSerializerOptions { IncludeFields = true };
		public static T Deserialize<T>(string value) { return JsonSerializer.Deserialize<T>(value, mOptions); }
	}

	public static class JsonWriter
	{
		static readonly JsonSerializerOptions mOptions = new JsonSerializerOptions { IncludeFields = true };
		public static string Serialize(object value) { return JsonSerializer.Serialize(value, mOptions); }
	}
}
