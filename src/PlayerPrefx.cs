/*
 * Each bool is one character, so {true, false, true} saves as "101" and reads back as long as the
 * saved text. A missing key yields defaultSize copies of defaultValue, and SetBool saves a
 * one-element array.
 */
using System.Linq;
using UnityEngine;

// Keeps bools in PlayerPrefs as strings of 0s and 1s.
public class PlayerPrefx
{
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		string saved = PlayerPrefs.GetString(key, null);
		if (saved == null)
			return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
		return saved.Select(c => c == '1').ToArray();
	}

	public static void SetBoolArray(string key, bool[] values)
	{
		PlayerPrefs.SetString(key, string.Concat(values.Select(v => v ? '1' : '0')));
	}

	public static void SetBool(string key, bool value)
	{
		SetBoolArray(key, new[] { value });
	}
}
