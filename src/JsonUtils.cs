/*
 * Thin wrappers around JsonFx and Unity Resources that turn JSON text, read either from a string
 * or from a TextAsset, into typed objects, and objects back into JSON strings.
 */
using JsonFx.Json;
using UnityEngine;

public class JsonUtils
{
	public JsonUtils()
	{
	}

	public static T ParserDataFromTxtFile<T>(string from_file_txt)
	{
		// If no TextAsset exists at this Resources path, the as cast yields null and reading text
		// throws.
		TextAsset text_asset = Resources.Load(from_file_txt, typeof(TextAsset)) as TextAsset;
		return JsonReader.Deserialize<T>(text_asset.text);
	}
	
	public static string ExportDataString<T>(T inputDataObj)
	{
		return JsonWriter.Serialize(inputDataObj);
	}
	
	public static T ParserDataFromJsonString<T>(string json)
	{
		return JsonReader.Deserialize<T>(json);
	}
	
	public static string ParserContentDataToText(string txtFile)
	{
		TextAsset text_asset = Resources.Load(txtFile, typeof(TextAsset)) as TextAsset;
		return text_asset.text;
	}
}
