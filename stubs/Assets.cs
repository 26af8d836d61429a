// Stand-in for the Unity engine's assets and saved settings: Resources (prefabs the host
// registers, then files under the Resources folder), TextAsset, Texture2D, Sprite, AudioClip and
// PlayerPrefs kept in a file that the host names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class TextAsset : Object
	{
		public byte[] bytes;
	}

	public sealed class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class Sprite : Object
	{
		Texture2D m_Texture;
		Rect m_Rect;
		Vector2 m_Pivot;

		public Rect rect { get { return m_Rect; } }
		float pixelsPerUnit { get { return 100f; } }

		/// <summary>
		/// The pivot is normalized; a rect outside the texture throws, as in Unity.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			if (rect.x < 0f || rect.y < 0f || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
				throw new ArgumentException("Could not create sprite (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") from a " + texture.width + "x" + texture.height + " texture.");
			Sprite sprite = new Sprite();
			sprite.m_Texture = texture;
			sprite.m_Rect = rect;
			sprite.m_Pivot = pivot;
			sprite.name = texture.name;
			return sprite;
		}

		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(m_Rect.width / pixelsPerUnit, m_Rect.height / pixelsPerUnit, 0f);
				return new Bounds(new Vector3((0.5f - m_Pivot.x) * size.x, (0.5f - m_Pivot.y) * size.y, 0f), size);
			}
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
		static Dictionary<string, string> s_Files;

		// The Resources folder beside the program.
		static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static void Reset()
		{
			s_Prefabs.Clear();
			s_Loaded.Clear();
			s_Files = null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		/// <summary>
		/// A registered prefab, else the file whose path without extension matches, case ignored.
		/// </summary>
		public static Object Load(string path)
		{
			if (path == null)
				return null;
			string key = path.ToLowerInvariant();
			GameObject prefab;
			if (s_Prefabs.TryGetValue(key, out prefab))
				return prefab;
			Object asset;
			if (s_Loaded.TryGetValue(key, out asset))
				return asset;
			if (s_Files == null)
			{
				s_Files = new Dictionary<string, string>();
				if (Directory.Exists(folder))
				{
					foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
					{
						string relative = Path.GetRelativePath(folder, file).Replace('\\', '/');
						s_Files[relative.Substring(0, relative.Length - Path.GetExtension(relative).Length).ToLowerInvariant()] = file;
					}
				}
			}
			string found;
			if (s_Files.TryGetValue(key, out found))
				asset = Read(found, path);
			s_Loaded[key] = asset;
			return asset;
		}

		static Object Read(string file, string path)
		{
			byte[] data = File.ReadAllBytes(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt":
				case ".csv":
				case ".bytes":
					TextAsset text = new TextAsset();
					text.bytes = data;
					text.name = Path.GetFileNameWithoutExtension(file);
					return text;
				case ".png":
					// The IHDR chunk holds the width and height, big-endian, at bytes 16 and 20.
					Texture2D texture = new Texture2D(BigEndian(data, 16), BigEndian(data, 20));
					texture.name = path;
					return texture;
				case ".wav":
					AudioClip clip = new AudioClip();
					clip.name = Path.GetFileNameWithoutExtension(file);
					return clip;
			}
			return null;
		}

		static int BigEndian(byte[] data, int at)
		{
			return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
		}
	}

	/// <summary>
	/// Saved settings, kept in the file the host names with UseFile: a line a key, "i", "f" or
	/// "s", the key, a tab and the value (the game's values hold no tabs or line breaks).
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_Path;

		internal static void Reset()
		{
			s_Values.Clear();
			s_Path = null;
		}

		public static void UseFile(string path)
		{
			s_Path = path;
			s_Values.Clear();
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (line.Length < 3 || tab < 0)
					continue;
				string key = line.Substring(2, tab - 2);
				string value = line.Substring(tab + 1);
				if (line[0] == 'i')
					s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (line[0] == 'f')
					s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else
					s_Values[key] = value;
			}
		}

		public static void Save()
		{
			if (s_Path == null)
				return;
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in s_Values)
			{
				string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(kind).Append(' ').Append(pair.Key).Append('\t').Append(value).Append('\n');
			}
			File.WriteAllText(s_Path, text.ToString());
		}

		// A missing key, or one of another kind, reads 0, 0 or "".
		public static int GetInt(string key)
		{
			object value;
			return s_Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static float GetFloat(string key)
		{
			object value;
			return s_Values.TryGetValue(key, out value) && value is float ? (float)value : 0f;
		}

		public static string GetString(string key)
		{
			object value;
			return s_Values.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
		}

		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value; }
	}
}
