/*
 * Static helpers that pair two arrays into a dictionary and turn a dictionary into a query string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
namespace Torronor{
public class HTTPData {


	public static Dictionary<string,string> CreateData(string[] keys,string[] values)
	{
		// Arrays of different lengths give an empty dictionary. Duplicate keys make Add throw.
		if(keys.Length < values.Length || keys.Length > values.Length)
		{
			return new Dictionary<string, string>();
		}else
		{
			Dictionary<string,string> data = new Dictionary<string, string>();
			for(int i=0;i<keys.Length;i++)
			{
				data.Add(keys[i],values[i]);

			}
			return data;

		}



	}

	public static string GenerateURL(Dictionary<string,string> data)
	{
		// {a:1, b:2} becomes "?a=1&b=2", and an empty dictionary gives "?".
		return "?" + string.Join("&", data.Select(x => x.Key + "=" + x.Value).ToArray());
	}




}
}
