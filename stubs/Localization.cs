// Replacement for NGUI's static Localization class: LoadCSV reads "KEY,text" lines (a text with
// a comma is quoted, "" stands for a quote); Get returns the text, or the key when it is missing.
using System.Collections.Generic;
using System.Text;

public static class Localization
{
	static Dictionary<string, string> s_Texts = new Dictionary<string, string>();

	internal static void Reset()
	{
		s_Texts.Clear();
	}

	public static bool LoadCSV(byte[] bytes, bool merge)
	{
		if (!merge)
			s_Texts.Clear();
		string text = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			int comma = line.IndexOf(',');
			if (comma <= 0)
				continue;
			string value = line.Substring(comma + 1);
			if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
				value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
			s_Texts[line.Substring(0, comma).Trim()] = value;
		}
		return true;
	}

	public static string Get(string key)
	{
		string value;
		return s_Texts.TryGetValue(key, out value) ? value : key;
	}
}
