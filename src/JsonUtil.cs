/*
 * Wraps JsonFx's static JsonWriter and JsonReader so callers can turn an object into a JSON
 * string, and turn a JSON string back into type T.
 */
using UnityEngine;

using JsonFx.Json;

public class JsonUtil
{

	/// <summary>
	/// Json字符串流转换
	/// </summary>
	/// <param name="objectValue">T型对象</param>
	/// <returns>json字符串</returns>
	public static string GetSerialize<T>(T objectValue){
		
		return JsonWriter.Serialize(objectValue);
	}
	
	
	
	public static T GetDeserialize<T>(string jsonString){
		
		return JsonReader.Deserialize<T>(jsonString);
		
	}
}
