// Part of a stand-in of the Unity 3.5 engine: Resources (data files as TextAssets, blank placeholders for art), TextAsset, AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public byte[] bytes => data;
		public string text => Decode(data);
		public override string ToString() => text;
		/// <summary>UTF-8, a byte order mark dropped.</summary>
		internal static string Decode(byte[] b)
		{
			int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, skip, b.Length - skip);
		}
	}

	public static class Resources
	{
		static readonly string[] dataExtensions = { ".xml", ".txt", ".json", ".bytes" };
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, null);
		/// <summary>
		/// A data file under Host.DataFolder (path + .xml, .txt, .json or .bytes; letter case ignored as Unity does) is a TextAsset.
		/// Anything else is art that is not here: a blank object of the asked type; asked for no type, a prefab
		/// (a path naming a prefab) or else a texture. A TextAsset with no data file is null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			if (type != null && !typeof(Object).IsAssignableFrom(type) || path.Contains("://")) return null;
			string key = path + "|" + type;
			if (loaded.TryGetValue(key, out var cached) && cached) return cached;
			Object res = null;
			if (type == null || type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = DataFile(path);
				if (file != null) res = new TextAsset { data = File.ReadAllBytes(file), objName = Path.GetFileName(path) };
			}
			if (res == null && type != typeof(TextAsset))
			{
				if (type == null || type == typeof(Object))
					type = path.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 || Host.Prefabs.ContainsKey(path) ? typeof(GameObject) : typeof(Texture2D);
				res = type == typeof(GameObject) ? GameObject.Placeholder(Path.GetFileName(path), null) : Engine.Placeholder(type, Path.GetFileName(path), null);
				if (res is GameObject g && Host.Prefabs.TryGetValue(path, out var build)) build(g);
			}
			if (res != null) loaded[key] = res;
			return res;
		}
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };

		static string DataFile(string path)
		{
			string root = Host.DataFolder;
			if (root == null || !Directory.Exists(root)) return null;
			string[] parts = path.Replace('\\', '/').Split('/');
			string dir = root;
			for (int i = 0; i < parts.Length - 1 && dir != null; i++) dir = Entry(dir, parts[i], true);
			if (dir == null) return null;
			foreach (string ext in dataExtensions)
			{
				string f = Entry(dir, parts[parts.Length - 1] + ext, false);
				if (f != null) return f;
			}
			return null;
		}
		static string Entry(string dir, string name, bool isDir)
		{
			string exact = Path.Combine(dir, name);
			if (isDir ? Directory.Exists(exact) : File.Exists(exact)) return exact;
			foreach (string e in isDir ? Directory.GetDirectories(dir) : Directory.GetFiles(dir))
				if (string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase)) return e;
			return null;
		}
		internal static void Reset() => loaded.Clear();
	}

	/// <summary>A downloaded bundle: its main asset is a blank prefab, since the art is not here.</summary>
	public sealed class AssetBundle : Object
	{
		public Object mainAsset { get; internal set; }
		public Object Load(string name) => Load(name, typeof(GameObject));
		public Object Load(string name, Type type) => type == typeof(GameObject) ? GameObject.Placeholder(name, null) : Engine.Placeholder(type, name, null);
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) DestroyImmediate(mainAsset);
			destroyed = true;
		}
	}
}
