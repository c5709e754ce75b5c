/*
 * Converts a string-keyed dictionary to JSON text and back through JsonFx's static JsonWriter and
 * JsonReader calls.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class MyJson
{
	public MyJson ()
	{
	}


	// json 형태의 문자열로 바꿔줌
	public static string Write(Dictionary<string, object> dic)
	{
		return JsonWriter.Serialize(dic);
	}

	public static Dictionary<string, object> Read(string json)
	{
		return JsonReader.Deserialize<Dictionary<string, object>>(json);
	}
}
