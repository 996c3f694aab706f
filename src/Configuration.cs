using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Component of the "Configuration/Configuration" prefab. Its values are the KEY=value lines of the
/// Settings text resource, read on first use.
/// </summary>
public class Configuration : MonoBehaviour
{
	private Dictionary<string, string> arrValues;

	public string getString(string pKey)
	{
		if(arrValues == null)
		{
			arrValues = new Dictionary<string, string>();
			TextAsset settings = Resources.Load("Settings", typeof(TextAsset)) as TextAsset;
			foreach(string line in settings.text.Split('\n'))
			{
				int iEquals = line.IndexOf('=');
				if(iEquals > 0)
					arrValues[line.Substring(0, iEquals).Trim()] = line.Substring(iEquals + 1).Trim();
			}
		}
		string value;
		return arrValues.TryGetValue(pKey, out value) ? value : string.Empty;
	}

	public bool getBool(string pKey)
	{
		return getString(pKey).ToLower() == "true";
	}
}
