// Stand-in for the NGUI UI plug-in: Localization, a key to text table loaded from a TextAsset (Load, Get).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	/// <summary>
	/// Replaces the table with the asset's lines "KEY = value": the key is the text before the
	/// first '=', key and value are trimmed, "\n" in a value becomes a line break; blank lines,
	/// lines starting with "//" and lines without '=' are skipped. A repeated key keeps its last value.
	/// </summary>
	public static void Load(TextAsset asset)
	{
		if (asset == null) throw new ArgumentNullException("asset");
		Dictionary<string, string> dict = new Dictionary<string, string>();
		string[] lines = (asset.text ?? "").Split('\n');
		foreach (string raw in lines)
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			string key = line.Substring(0, eq).Trim();
			if (key.Length == 0) continue;
			dict[key] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		mDictionary = dict;
	}

	/// <summary>
	/// The text for the key, or the key itself when it is not in the table.
	/// </summary>
	public static string Get(string key)
	{
		if (key == null) return null;
		string val;
		return mDictionary.TryGetValue(key, out val) ? val : key;
	}
}
